// Stand-in for the WebMediator web-view plug-in, written for this project: there is no web view here,
// so a page that is shown is closed at once by the user, and the view answers "/close" (never a
// billing success: a payment page never completes).
using System.Collections.Generic;

public class WebMediatorMessage
{
	public string path;
}

public static class WebMediator
{
	static bool visible;
	static string url;
	static readonly Queue<WebMediatorMessage> messages = new Queue<WebMediatorMessage>();

	public static void Install() { }

	public static void LoadUrl(string address) { url = address; }

	/// <summary>
	/// Empty here, while the plug-in sets the margins of its native view.
	/// </summary>
	public static void SetMargin(int top, int left, int right, int bottom) { }

	public static void Show()
	{
		visible = true;
		UnityEngine.Debug.Log("[WebMediator] " + url);
		messages.Enqueue(new WebMediatorMessage { path = "/close" });
	}

	public static void Hide() { visible = false; }

	public static bool IsVisible() { return visible; }

	public static WebMediatorMessage PollMessage() { return messages.Count > 0 ? messages.Dequeue() : null; }
}
