// Stand-in for the Unity engine: renderers, materials, textures, meshes, particles, animation, audio,
// camera and GUI placeholders. Written for this project; nothing is drawn or played. Each object keeps
// what is set on it and answers it back; the camera does real projection math from its transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// ---------------------------------------------------------------- renderers, materials, meshes

	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;

		// Like Unity: reading `material(s)` gives this renderer its own copy of each shared material.
		Material Own(int i)
		{
			var m = mats[i];
			if (m == null || ReferenceEquals(m.owner, this)) return m;
			var copy = new Material(m);
			copy.name = m.name + " (Instance)";
			copy.owner = this;
			var a = (Material[])mats.Clone();
			a[i] = copy;
			mats = a;
			return copy;
		}

		void SetFirst(Material value)
		{
			var a = mats.Length == 0 ? new Material[1] : (Material[])mats.Clone();
			a[0] = value;
			mats = a;
		}

		public Material material
		{
			get { return mats.Length == 0 ? null : Own(0); }
			set { SetFirst(value); }
		}

		public Material sharedMaterial
		{
			get { return mats.Length == 0 ? null : mats[0]; }
		}

		public Material[] materials
		{
			get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
			set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public float startWidth = 1f, endWidth = 1f;

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0) throw new IndexOutOfRangeException();
			var a = new Vector3[Math.Max(positions.Length, index + 1)];
			Array.Copy(positions, a, positions.Length);
			a[index] = position;
			positions = a;
		}

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!found.TryGetValue(name, out s) || s == null) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		internal Renderer owner;
		Dictionary<string, object> props;
		int propsOf;
		public Shader shader;
		public int renderQueue = 2000;

		public Material() { }

		public Material(Shader shader)
		{
			this.shader = shader;
			if (shader != null) name = shader.name;
			SetColor("_Color", Color.white);
		}

		public Material(Material source)
		{
			if (source == null) return;
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			props = new Dictionary<string, object>(source.Props);
			propsOf = GetInstanceID();
		}

		// A copied Material object (e.g. by Instantiate) gets its own property table on first use.
		Dictionary<string, object> Props
		{
			get
			{
				if (propsOf != GetInstanceID())
				{
					props = props == null ? new Dictionary<string, object>() : new Dictionary<string, object>(props);
					propsOf = GetInstanceID();
				}
				return props;
			}
		}

		T Get<T>(string key, T fallback)
		{
			object v;
			return Props.TryGetValue(key, out v) ? (T)v : fallback;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		public void SetColor(string propertyName, Color value) { Props["c" + propertyName] = value; }
		public Color GetColor(string propertyName) { return Get("c" + propertyName, default(Color)); }
		public void SetFloat(string propertyName, float value) { Props["f" + propertyName] = value; }
		public void SetTexture(string propertyName, Texture value) { Props["t" + propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>("t" + propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 value) { Props["o" + propertyName] = value; }
		public Vector2 GetTextureOffset(string propertyName) { return Get("o" + propertyName, Vector2.zero); }
	}

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }

		// A PNG gives its width and height.
		public bool LoadImage(byte[] data)
		{
			if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			// This stub always returns true and only reads a PNG's width and height, leaving no
			// pixels; Unity decodes the image data and returns false when it cannot load it.
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// Depth and format are ignored in this stub, which keeps only the size; Unity uses them to
		/// set up the texture's depth buffer and pixel format.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			w = width; h = height;
		}
	}

	public sealed class Mesh : Object
	{
		internal Object owner;
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0], uvs2 = new Vector2[0];
		Color[] cols = new Color[0];
		int[][] subs = { new int[0] };
		public Bounds bounds;

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		// Arrays are copied in and out, as in Unity, so mesh copies never share them.
		public Vector3[] vertices { get { return Copy(verts); } set { verts = Copy(value); } }
		public Vector3[] normals { get { return Copy(norms); } set { norms = Copy(value); } }
		public Vector2[] uv { get { return Copy(uvs); } set { uvs = Copy(value); } }
		public Vector2[] uv2 { get { return Copy(uvs2); } set { uvs2 = Copy(value); } }
		public Color[] colors { get { return Copy(cols); } set { cols = Copy(value); } }

		public int[] triangles
		{
			get { return subs.SelectMany(s => s).ToArray(); }
			set { subs = new[] { Copy(value) }; }
		}

		public int subMeshCount
		{
			get { return subs.Length; }
			set
			{
				var a = new int[Math.Max(0, value)][];
				for (int i = 0; i < a.Length; i++) a[i] = i < subs.Length ? subs[i] : new int[0];
				subs = a;
			}
		}

		public void SetTriangles(int[] triangles, int submesh)
		{
			if (submesh >= subs.Length) subMeshCount = submesh + 1;
			var a = (int[][])subs.Clone();
			a[submesh] = Copy(triangles);
			subs = a;
		}

		public int[] GetTriangles(int submesh) { return Copy(subs[submesh]); }

		public void Clear() { Clear(true); }

		/// <summary>
		/// This stub ignores keepVertexLayout and always empties every array, the submeshes and the
		/// bounds; in Unity the flag decides whether the vertex attribute layout is kept.
		/// </summary>
		public void Clear(bool keepVertexLayout)
		{
			verts = new Vector3[0]; norms = new Vector3[0]; uvs = new Vector2[0]; uvs2 = new Vector2[0];
			cols = new Color[0]; subs = new[] { new int[0] };
			bounds = new Bounds(Vector3.zero, Vector3.zero);
		}

		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Vector3 min = verts[0], max = verts[0];
			foreach (var v in verts)
			{
				min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
				max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		public void RecalculateNormals()
		{
			var n = new Vector3[verts.Length];
			foreach (var t in subs)
				for (int i = 0; i + 2 < t.Length; i += 3)
				{
					int a = t[i], b = t[i + 1], c = t[i + 2];
					if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
					var f = Vector3.Cross(verts[b] - verts[a], verts[c] - verts[a]);
					n[a] += f; n[b] += f; n[c] += f;
				}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			norms = n;
		}

		/// <summary>
		/// This stub has an empty body; Unity reorders the mesh's triangles and vertices here for
		/// faster rendering.
		/// </summary>
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		// Like Unity: reading `mesh` gives this filter its own copy of a shared mesh.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null) { sharedMesh = new Mesh(); sharedMesh.owner = this; }
				else if (!ReferenceEquals(sharedMesh.owner, this))
				{
					var m = new Mesh();
					m.name = sharedMesh.name + " Instance";
					m.vertices = sharedMesh.vertices; m.normals = sharedMesh.normals;
					m.uv = sharedMesh.uv; m.uv2 = sharedMesh.uv2; m.colors = sharedMesh.colors;
					m.subMeshCount = sharedMesh.subMeshCount;
					for (int i = 0; i < m.subMeshCount; i++) m.SetTriangles(sharedMesh.GetTriangles(i), i);
					m.bounds = sharedMesh.bounds;
					m.owner = this;
					sharedMesh = m;
				}
				return sharedMesh;
			}
			set
			{
				sharedMesh = value;
				if (value != null && value.owner == null) value.owner = this;
			}
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	// ---------------------------------------------------------------- particles

	public class ParticleSystem : Component
	{
		bool playing, paused;
		public bool playOnAwake = true, loop = true;
		public float duration = 5f, time, startLifetime = 5f;

		public bool isStopped { get { return !playing && !paused; } }

		IEnumerable<ParticleSystem> Family(bool withChildren)
		{
			yield return this;
			if (!withChildren || gameObject == null) yield break;
			foreach (var p in GetComponentsInChildren<ParticleSystem>(true))
				if (!ReferenceEquals(p, this)) yield return p;
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (var p in Family(withChildren))
			{
				if (p.isStopped) p.time = 0f;
				p.playing = true; p.paused = false;
			}
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (var p in Family(withChildren)) p.playing = p.paused = false; }

		/// <summary>
		/// This stub has an empty body, as it keeps no particles; Unity removes the system's live
		/// particles here.
		/// </summary>
		public void Clear() { }

		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { return Family(withChildren).Any(p => p.playing || p.paused); }

		// A non-looping system stops once `time` reaches `duration`.
		void Advance(float dt)
		{
			if (!(dt > 0f)) return;
			time += dt;
			if (duration <= 0f) return;
			if (loop) time %= duration;
			else if (time >= duration) { time = duration; playing = paused = false; }
		}

		// For the frame loop: advances a playing system by dt seconds.
		internal void Tick(float dt)
		{
			if (playing && !paused) Advance(dt);
		}
	}

	// ---------------------------------------------------------------- animation

	public class AnimationClip : Object
	{
		public float length;
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f, time;
		public bool enabled;
		public WrapMode wrapMode;

		public float length { get { return clip != null ? clip.length : 0f; } }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		int statesOf;
		WrapMode mode;
		public AnimationClip clip;

		// A copied Animation object gets its own states on first use.
		List<AnimationState> States
		{
			get
			{
				if (statesOf != GetInstanceID())
				{
					states = states == null ? new List<AnimationState>() : states.Select(s => s.Copy()).ToList();
					statesOf = GetInstanceID();
				}
				return states;
			}
		}

		public WrapMode wrapMode
		{
			get { return mode; }
			set { mode = value; foreach (var s in States) s.wrapMode = value; }
		}

		public AnimationState this[string name] { get { return States.FirstOrDefault(s => s.name == name); } }

		public bool isPlaying { get { return States.Any(s => s.enabled); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null || newName == null) return;
			var s = this[newName];
			if (s == null)
			{
				s = new AnimationState { name = newName };
				States.Add(s);
			}
			s.clip = clip;
			s.wrapMode = mode;
		}

		public AnimationClip GetClip(string name)
		{
			var s = this[name];
			return s != null ? s.clip : null;
		}

		public int GetClipCount() { return States.Count; }

		AnimationState DefaultState()
		{
			if (clip == null) return null;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			return this[clip.name];
		}

		public bool Play() { return Play(PlayMode.StopSameLayer); }

		public bool Play(PlayMode mode)
		{
			var s = DefaultState();
			return s != null && Play(s.name, mode);
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			var s = this[animation];
			if (s == null) return false;
			foreach (var o in States)
				if (o != s) { o.enabled = false; o.time = 0f; }	// all states are on one layer here
			s.enabled = true;
			return true;
		}

		public void Stop() { foreach (var s in States) { s.enabled = false; s.time = 0f; } }

		public void Stop(string name)
		{
			var s = this[name];
			if (s != null) { s.enabled = false; s.time = 0f; }
		}

		public void Rewind() { foreach (var s in States) s.time = 0f; }

		public void Rewind(string name)
		{
			var s = this[name];
			if (s != null) s.time = 0f;
		}

		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

		// For the frame loop: advances playing states by dt; a non-looping one stops after its clip length.
		internal void Tick(float dt)
		{
			if (!(dt > 0f) || !enabled) return;
			foreach (var s in States)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				var wm = s.wrapMode != WrapMode.Default ? s.wrapMode : mode;
				if (wm == WrapMode.Loop || wm == WrapMode.PingPong) continue;
				if (wm == WrapMode.ClampForever) s.time = Math.Max(0f, Math.Min(s.time, s.length));
				else if (s.time >= s.length || s.time < 0f) { s.enabled = false; s.time = 0f; }
			}
		}
	}

	// ---------------------------------------------------------------- audio

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop, playOnAwake = true;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			if (clip == null) return;
			if (!paused) time = 0f;
			playing = true; paused = false;
		}

		/// <summary>
		/// This stub has an empty body, so neither the clip nor the volume scale has any effect;
		/// Unity plays the clip once, scaled by volumeScale, without changing clip or isPlaying.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { playing = paused = false; time = 0f; }
		public void Pause() { if (playing) { playing = false; paused = true; } }

		// For the frame loop: a non-looping source stops once its clip length has played.
		internal void Tick(float dt)
		{
			if (!playing || !(dt > 0f)) return;
			float len = clip != null ? clip.length : 0f;
			time += dt * Math.Abs(pitch);
			if (loop) { if (len > 0f) time %= len; }
			else if (time >= len) Stop();
		}
	}

	public class AudioListener : Behaviour
	{
	}

	// ---------------------------------------------------------------- camera

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		static IEnumerable<Camera> Live()
		{
			foreach (var o in FindObjectsOfType(typeof(Camera)))
			{
				var c = o as Camera;
				if (c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy) yield return c;
			}
		}

		public static Camera main { get { return Live().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
		public static Camera mainCamera { get { return main; } }

		public Rect pixelRect
		{
			get
			{
				float W = targetTexture != null ? targetTexture.width : Screen.width;
				float H = targetTexture != null ? targetTexture.height : Screen.height;
				return new Rect(rect.x * W, rect.y * H, rect.width * W, rect.height * H);
			}
		}

		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float GetScreenWidth() { return Screen.width; }
		public float GetScreenHeight() { return Screen.height; }

		public float aspect
		{
			get
			{
				var r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		/// <summary>
		/// This stub has an empty body, so nothing reaches targetTexture or the screen; Unity
		/// renders the camera's view here.
		/// </summary>
		public void Render() { }

		Vector3 Position { get { return gameObject != null ? transform.position : Vector3.zero; } }
		Quaternion Rotation { get { return gameObject != null ? transform.rotation : Quaternion.identity; } }

		// Camera space here has +z forward (scale is ignored, as Unity's view matrix does).
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var l = Quaternion.Inverse(Rotation) * (position - Position);
			float hh = orthographic ? orthographicSize : l.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float hw = hh * aspect;
			return new Vector3(0.5f + 0.5f * l.x / hw, 0.5f + 0.5f * l.y / hh, l.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			var r = pixelRect;
			return new Vector3(position.x * r.width + r.x, position.y * r.height + r.y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
	}

	// ---------------------------------------------------------------- GUI and gizmos

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { }
		/// <summary>
		/// This stub always returns false; Unity draws the button and returns true on the frame it
		/// is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		Material mat;
		public string text = "";

		public Material material
		{
			get { return mat ?? (mat = new Material { name = "Font Material" }); }
			set { mat = value; }
		}
	}

	// ---------------------------------------------------------------- enums

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum RenderTextureFormat { ARGB32 = 0 }
}
