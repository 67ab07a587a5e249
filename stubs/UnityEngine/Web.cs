// Stand-in for the Unity engine: WWW and WWWForm doing real HTTP with HttpClient, and
// AndroidJavaClass/AndroidJavaObject answering as on a desktop (nothing Java is there: plain objects
// whose calls do nothing), but for the activity's calls, which reach the Google billing stand-in (stubs/GoogleBilling).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var f in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<HttpResponseMessage> request;
		byte[] body;
		string failure;


		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				message.Content = new ByteArrayContent(postData);
				message.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (var h in headers)
					if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
					{
						message.Content.Headers.Remove(h.Key);
						message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
			try { request = client.SendAsync(message); }
			catch (Exception e) { failure = e.Message; }
		}

		// as in the engine, a request is done at the earliest in the frame after the one that made it
		readonly int madeInFrame = Time.frameCount;

		public bool isDone { get { return (request == null || request.IsCompleted) && Time.frameCount > madeInFrame; } }

		void Finish()
		{
			if (body != null || failure != null) return;
			try
			{
				var response = request.GetAwaiter().GetResult();
				body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = (e.InnerException ?? e).Message;
				body = new byte[0];
			}
		}

		public string error { get { Finish(); return failure; } }
		public byte[] bytes { get { Finish(); return body ?? new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return System.Net.WebUtility.UrlDecode(s); }

		public void Dispose() { }
	}

	public class AndroidJavaObject : IDisposable
	{
		// the player's activity (UnityPlayer.currentActivity): its calls go to the billing stand-in, the one Java part here
		const string Activity = "com.unity3d.player.UnityPlayer.currentActivity";
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Call(string methodName, params object[] args) { if (className == Activity) global::GoogleBillingPlugin.Call(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		// a device without a push registration has an empty GCM registration id
		public T CallStatic<T>(string methodName, params object[] args) { return methodName == "getGCMRegId" ? (T)(object)string.Empty : default(T); }
		// a static object field is a plain Java object that answers calls (the player's activity among them)
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(T);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
