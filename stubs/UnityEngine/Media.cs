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

		public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }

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
			set { SetFirst(value); }
		}

		public Material[] materials
		{
			get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
			set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])mats.Clone(); }
			set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Transform rootBone;
		public Mesh sharedMesh;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public bool useWorldSpace = true;

		public int positionCount { get { return positions.Length; } }

		public void SetVertexCount(int count)
		{
			var a = new Vector3[Math.Max(0, count)];
			Array.Copy(positions, a, Math.Min(a.Length, positions.Length));
			positions = a;
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0) throw new IndexOutOfRangeException();
			var a = new Vector3[Math.Max(positions.Length, index + 1)];
			Array.Copy(positions, a, positions.Length);
			a[index] = position;
			positions = a;
		}

		public Vector3 GetPosition(int index) { return positions[index]; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f, startWidth = 1f, endWidth = 1f;
		public bool autodestruct;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		public int maximumLOD = -1;

		public bool isSupported { get { return true; } }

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
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public void SetColor(string propertyName, Color value) { Props["c" + propertyName] = value; }
		public Color GetColor(string propertyName) { return Get("c" + propertyName, default(Color)); }
		public void SetFloat(string propertyName, float value) { Props["f" + propertyName] = value; }
		public float GetFloat(string propertyName) { return Get("f" + propertyName, 0f); }
		public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
		public void SetVector(string propertyName, Vector4 value) { Props["v" + propertyName] = value; }
		public Vector4 GetVector(string propertyName) { return Get("v" + propertyName, default(Vector4)); }
		public void SetTexture(string propertyName, Texture value) { Props["t" + propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>("t" + propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 value) { Props["o" + propertyName] = value; }
		public Vector2 GetTextureOffset(string propertyName) { return Get("o" + propertyName, Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 value) { Props["s" + propertyName] = value; }
		public Vector2 GetTextureScale(string propertyName) { return Get("s" + propertyName, Vector2.one); }

		public bool HasProperty(string propertyName)
		{
			if (propertyName == "_Color" || propertyName == "_MainTex") return true;
			var p = Props;
			return p.ContainsKey("c" + propertyName) || p.ContainsKey("f" + propertyName)
				|| p.ContainsKey("v" + propertyName) || p.ContainsKey("t" + propertyName);
		}
	}

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
		public TextureWrapMode wrapMode;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		int pixelsOf;
		public TextureFormat format = TextureFormat.ARGB32;
		public bool mipmap = true;
		public byte[] imageBytes;

		public Texture2D(int width, int height) { w = width; h = height; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width; h = height; this.format = format; this.mipmap = mipmap;
		}

		// Sized to width*height; a copied Texture2D object gets its own buffer on first use.
		Color[] Pixels
		{
			get
			{
				int n = Math.Max(0, w) * Math.Max(0, h);
				if (pixels == null || pixels.Length != n || pixelsOf != GetInstanceID())
				{
					var a = new Color[n];
					if (pixels != null) Array.Copy(pixels, a, Math.Min(n, pixels.Length));
					pixels = a;
					pixelsOf = GetInstanceID();
				}
				return pixels;
			}
		}

		int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat) { x = ((x % w) + w) % w; y = ((y % h) + h) % h; }
			else { x = Math.Min(Math.Max(x, 0), w - 1); y = Math.Min(Math.Max(y, 0), h - 1); }
			return y * w + x;
		}

		public void SetPixel(int x, int y, Color color) { if (w > 0 && h > 0) Pixels[Index(x, y)] = color; }
		public Color GetPixel(int x, int y) { return w > 0 && h > 0 ? Pixels[Index(x, y)] : default(Color); }

		public void SetPixels(Color[] colors)
		{
			var p = Pixels;
			Array.Copy(colors, p, Math.Min(colors.Length, p.Length));
		}

		public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }

		// Keeps the bytes; a PNG also gives its width and height.
		public bool LoadImage(byte[] data)
		{
			imageBytes = data;
			if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				pixels = null;
			}
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTextureFormat format;
		bool created;

		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			w = width; h = height; this.depth = depth; this.format = format;
		}

		public bool Create() { created = true; return true; }
		public void Release() { created = false; }
		public bool IsCreated() { return created; }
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
		public int vertexCount { get { return verts.Length; } }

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

	public class Font : Object
	{
		public Material material;
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float characterSize = 1f;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public int cullingMask = -1;
	}

	// ---------------------------------------------------------------- particles

	public class ParticleSystem : Component
	{
		bool playing, paused;
		public bool playOnAwake = true, loop = true, enableEmission = true;
		public float duration = 5f, time, startDelay, startSize = 1f, startSpeed = 5f, startLifetime = 5f;
		public float emissionRate = 10f, playbackSpeed = 1f, gravityModifier, startRotation;
		public Color startColor = Color.white;
		public int maxParticles = 1000;

		public bool isPlaying { get { return playing; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing && !paused; } }
		public int particleCount { get { return 0; } }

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

		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			foreach (var p in Family(withChildren))
				if (p.playing) { p.playing = false; p.paused = true; }
		}

		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }

		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { return Family(withChildren).Any(p => p.playing || p.paused); }

		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (var p in Family(withChildren))
			{
				if (restart) p.time = 0f;
				p.playing = true;
				p.Advance(t);
				if (p.playing) { p.playing = false; p.paused = true; }
			}
		}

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
			if (playing && !paused) Advance(dt * playbackSpeed);
		}
	}

	// ---------------------------------------------------------------- animation

	public class AnimationClip : Object
	{
		public float length;
		public float frameRate = 60f;
		public WrapMode wrapMode;
		public bool legacy = true;
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f, time, weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;

		public float length { get { return clip != null ? clip.length : 0f; } }

		public float normalizedTime
		{
			get { float l = length; return l > 0f ? time / l : 0f; }
			set { time = value * length; }
		}

		public float normalizedSpeed
		{
			get { float l = length; return l > 0f ? speed / l : 0f; }
			set { speed = value * length; }
		}

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		int statesOf;
		WrapMode mode;
		public AnimationClip clip;
		public bool playAutomatically = true;
		public bool animatePhysics;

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

		public bool IsPlaying(string name)
		{
			var s = this[name];
			return s != null && s.enabled;
		}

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
			s.wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : mode;
		}

		public void RemoveClip(string clipName) { States.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip clip) { States.RemoveAll(s => s.clip == clip); }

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
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			var s = this[animation];
			if (s != null) { s.enabled = true; s.weight = targetWeight; }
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

		public void Sample() { }

		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

		// For the frame loop: advances playing states by dt; a non-looping one stops after its clip length.
		internal void Tick(float dt)
		{
			if (!(dt > 0f) || !enabled) return;
			foreach (var s in States)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				var wm = s.wrapMode != WrapMode.Default ? s.wrapMode
					: s.clip != null && s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : mode;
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
		public int samples, frequency = 44100, channels = 1;
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop, mute, playOnAwake = true;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			if (clip == null) return;
			if (!paused) time = 0f;
			playing = true; paused = false;
		}

		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { }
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
		public static float volume = 1f;
		public static bool pause;
	}

	// ---------------------------------------------------------------- camera

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public bool orthographic;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		float fixedAspect;
		bool aspectSet;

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
		public static Camera[] allCameras { get { return Live().OrderBy(c => c.depth).ToArray(); } }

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
				if (aspectSet) return fixedAspect;
				var r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
			set { fixedAspect = value; aspectSet = true; }
		}

		public void ResetAspect() { aspectSet = false; }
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

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = orthographic ? orthographicSize : position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float hw = hh * aspect;
			var l = new Vector3((position.x * 2f - 1f) * hw, (position.y * 2f - 1f) * hh, position.z);
			return Position + Rotation * l;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			var r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			var r = pixelRect;
			return new Vector3(position.x * r.width + r.x, position.y * r.height + r.y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		public Ray ViewportPointToRay(Vector3 position)
		{
			var origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			var dir = orthographic ? Rotation * Vector3.forward : (origin - Position).normalized;
			return new Ray(origin, dir);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}

	// ---------------------------------------------------------------- GUI and gizmos

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText = true;
		public float fixedWidth, fixedHeight;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name; normal = other.normal; hover = other.hover; active = other.active;
			font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle();
		public GUIStyle textField = new GUIStyle(), toggle = new GUIStyle(), window = new GUIStyle();
	}

	public static class GUI
	{
		static GUISkin currentSkin;
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true, changed;
		public static int depth;

		public static GUISkin skin
		{
			get { return currentSkin ?? (currentSkin = new GUISkin()); }
			set { currentSkin = value; }
		}

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, Texture image) { }
		public static void Label(Rect position, GUIContent content) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static bool Button(Rect position, GUIContent content) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return false; }
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, Texture image) { }
		public static void Box(Rect position, GUIContent content) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(Texture image, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return false; }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		Material mat;
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Vector2 pixelOffset;
		public Color color = Color.white;

		public Material material
		{
			get { return mat ?? (mat = new Material { name = "Font Material" }); }
			set { mat = value; }
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	// ---------------------------------------------------------------- enums

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }
	public enum LightType { Spot, Directional, Point, Area }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}
