// Stand-in for the Unity engine: the player loop that the host and the tests drive (Step), with the
// scripts' lifecycle, messages, coroutines, Invoke, Destroy, Instantiate, scenes and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Internal
{
	public static class Player
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static bool cloning, inFrame;
		static int pendingLevel = -1;
		static AsyncOperation pendingOperation;

		internal static bool BuildingAsset;

		/// <summary>Exceptions thrown by scripts; the loop logs them and goes on, as the engine does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time, rate;
		}

		// ---- frame loop ----

		public static void Step(float seconds)
		{
			inFrame = true;
			Time.Advance(seconds);
			RunStarts();
			Time.fixedAccumulator += Time.deltaTime;
			while (Time.fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				Time.fixedAccumulator -= Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
			}
			// Triggers are checked once per Step, even when the loop above ran zero or several
			// fixed steps; Unity runs physics and its trigger messages inside each fixed step.
			Physics.Simulate();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines(false);
			Broadcast("LateUpdate");
			TickMedia(Time.deltaTime);
			RunCoroutines(true);
			RunDestroys();
			inFrame = false;
			if (pendingLevel >= 0) DoLoadLevel();
			Input.EndFrame();
		}

		public static void Run(float seconds, float step = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-5f; t += step) Step(step);
		}

		/// <summary>Destroys every object and forgets the loop's state (tests start from here).</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray()) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); colliders.Clear(); pendingStart.Clear();
			coroutines.Clear(); invokes.Clear(); destroys.Clear(); Exceptions.Clear();
			pendingLevel = -1;
			Time.Reset();
			Input.EndFrame();
			Application.loadedLevelName = "";
			Application.isQuitting = false;
		}

		static void Broadcast(string method)
		{
			foreach (var mb in behaviours.ToArray())
			{
				if (mb.destroyed || !mb.started || !mb.running) continue;
				var m = FindMethod(mb.GetType(), method);
				if (m != null) Call(mb, m, null);
			}
		}

		static void TickMedia(float dt)
		{
			foreach (var go in Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray())
				{
					if (c is ParticleSystem) ((ParticleSystem)c).Tick(dt);
					else if (c is Animation) ((Animation)c).Tick(dt);
					else if (c is AudioSource) ((AudioSource)c).Tick(dt);
				}
			}
		}

		static void PlayOnAwake(Component c)
		{
			var particles = c as ParticleSystem;
			if (particles != null && particles.playOnAwake) particles.Play();
			var sound = c as AudioSource;
			if (sound != null && sound.playOnAwake && sound.clip != null) sound.Play();
			var animation = c as Animation;
			// Any Animation that has a clip starts playing here, since this stub has no
			// playAutomatically flag; in Unity, an Animation with playAutomatically off does not
			// start.
			if (animation != null && animation.clip != null) animation.Play();
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (var mb in pendingStart.ToArray())
				{
					if (mb.destroyed) { pendingStart.Remove(mb); continue; }
					if (!mb.running) continue;
					pendingStart.Remove(mb);
					mb.started = true;
					any = true;
					var m = FindMethod(mb.GetType(), "Start");
					if (m != null) Call(mb, m, null);
				}
			}
		}

		// ---- objects and lifecycle ----

		internal static void Register(GameObject go)
		{
			if (go.isAsset) return;
			go.registered = true;
			objects.Add(go);
		}

		internal static GameObject[] Live() { return objects.Where(o => !o.destroyed).ToArray(); }

		internal static IEnumerable<GameObject> Roots() { return Live().Where(g => g.transform.parent == null); }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (var go in Live())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (var c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		internal static void ComponentAdded(Component c)
		{
			var col = c as Collider;
			if (col != null && !c.go.isAsset) colliders.Add(col);
			if (!cloning && !c.go.isAsset && c.go.registered && c.go.activeInHierarchy) PlayOnAwake(c);
			var mb = c as MonoBehaviour;
			if (mb == null || c.go.isAsset) return;
			behaviours.Add(mb);
			if (!cloning && c.go.registered && c.go.activeInHierarchy) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				pendingStart.Add(mb);
				CallByName(mb, "Awake");
			}
			if (mb.enabledFlag && !mb.running && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.running = true;
				CallByName(mb, "OnEnable");
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (!mb.running) return;
			mb.running = false;
			CallByName(mb, "OnDisable");
		}

		internal static void ChangeActivation(GameObject root, Action change)
		{
			var nodes = root.SelfAndDescendants().ToList();
			var before = nodes.Select(n => n.activeInHierarchy).ToList();
			change();
			for (int i = 0; i < nodes.Count; i++)
			{
				bool now = nodes[i].activeInHierarchy;
				if (now != before[i]) NodeActivation(nodes[i], now);
			}
		}

		static void NodeActivation(GameObject go, bool active)
		{
			if (!go.registered || go.destroyed) return;
			if (active) foreach (var c in go.components.ToArray()) PlayOnAwake(c);
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.destroyed) continue;
				if (active) Wake(mb);
				else
				{
					Sleep(mb);
					StopCoroutines(mb, c => true);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || !mb.go.registered || mb.destroyed || !mb.go.activeInHierarchy) return;
			if (mb.enabledFlag) Wake(mb);
			else Sleep(mb);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys()
		{
			foreach (var d in destroys.ToArray())
			{
				if (d.Value > Time.time + 1e-6f) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			objects.RemoveAll(o => o.destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				var nodes = go.SelfAndDescendants().ToList();
				foreach (var n in nodes)
					foreach (var c in n.components.ToArray()) DestroyComponent(c);
				foreach (var n in nodes) n.destroyed = true;
				var p = go.transform.parentTransform;
				if (p != null) p.children.Remove(go.transform);
				return;
			}
			var comp = obj as Component;
			// Destroying a Transform here destroys its whole GameObject, unlike Unity, which
			// refuses and logs an error telling the caller to destroy the GameObject instead.
			if (comp is Transform) { DestroyNow(comp.go); return; }
			if (comp != null) { DestroyComponent(comp); comp.go.components.Remove(comp); return; }
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				Sleep(mb);
				if (mb.awoken) CallByName(mb, "OnDestroy");
				StopCoroutines(mb, x => true);
				CancelInvokes(mb, null);
			}
			c.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original.destroyed) throw new MissingReferenceException("The object of type '" + original.GetType().Name + "' has been destroyed but you are still trying to access it.");
			var comp = original as Component;
			var go = original as GameObject ?? (comp != null ? comp.go : null);
			if (go == null)
			{
				// Objects that are not GameObjects or components get a shallow memberwise copy, so
				// their arrays, lists and other reference fields stay shared with the original;
				// Unity's Instantiate copies serialized fields by value.
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.instanceId = new Object().instanceId;
				copy.objectName = original.objectName + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceComparer.Instance);
			bool wasAsset = BuildingAsset, wasCloning = cloning;
			BuildingAsset = false;
			cloning = true;
			GameObject root;
			try
			{
				root = CopyTree(go, null, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			finally
			{
				BuildingAsset = wasAsset;
				cloning = wasCloning;
			}
			root.objectName = go.objectName + "(Clone)";
			root.transform.position = position ?? go.transform.position;
			root.transform.rotation = rotation ?? go.transform.rotation;
			root.transform.localScale = go.transform.localScale;
			foreach (var n in root.SelfAndDescendants().ToList())
				if (n.activeInHierarchy) NodeActivation(n, true);
			return comp != null ? (Object)map[comp] : root;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(original.objectName, true);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.selfActive = original.selfActive;
			map[original] = copy;
			map[original.transform] = copy.transform;
			var t = copy.transform;
			t.localPosition = original.transform.localPosition;
			t.localRotation = original.transform.localRotation;
			t.localScale = original.transform.localScale;
			if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
			foreach (var c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = copy;
				copy.components.Add(nc);
				map[c] = nc;
				ComponentAdded(nc);
			}
			foreach (var child in original.transform.children) CopyTree(child.go, t, map);
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (var type = source.GetType(); type != null && type != typeof(object) && type != typeof(Component)
				&& type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				bool engine = type.Namespace != null && type.Namespace.StartsWith("UnityEngine");
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !Serialized(f)) continue;
					object value;
					if (MapValue(f.GetValue(source), map, engine, out value)) f.SetValue(target, value);
				}
			}
			var behaviour = source as Behaviour;
			if (behaviour != null) ((Behaviour)target).enabledFlag = behaviour.enabledFlag;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static bool MapValue(object value, Dictionary<object, object> map, bool engine, out object result)
		{
			result = value;
			if (value == null || value is string || value.GetType().IsValueType) return true;
			object mapped;
			if (map.TryGetValue(value, out mapped)) { result = mapped; return true; }
			if (value is Object) return true;
			var type = value.GetType();
			var array = value as Array;
			if (array != null)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object e;
					if (MapValue(array.GetValue(i), map, engine, out e)) copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value)
				{
					object e;
					list.Add(MapValue(item, map, engine, out e) ? e : null);
				}
				result = list;
				return true;
			}
			if (engine && value is IDictionary)
			{
				var dict = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry entry in (IDictionary)value) dict[entry.Key] = entry.Value;
				result = dict;
				return true;
			}
			if (type.IsSerializable && !(value is Delegate) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				var copy = Activator.CreateInstance(type);
				// Registering the copy before its fields are filled means that two fields pointing
				// to one plain serializable object still share a single copy, and cycles end;
				// Unity's serializer, without SerializeReference, copies each such reference on
				// its own.
				map[value] = copy;
				for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v;
						if (Serialized(f) && MapValue(f.GetValue(value), map, false, out v)) f.SetValue(copy, v);
					}
				result = copy;
				return true;
			}
			return engine;
		}

		sealed class ReferenceComparer : IEqualityComparer<object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		static void CallByName(MonoBehaviour mb, string name)
		{
			var m = FindMethod(mb.GetType(), name);
			if (m != null) Call(mb, m, null);
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object arg)
		{
			object[] args = null;
			var ps = m.GetParameters();
			if (ps.Length == 1)
			{
				var pt = ps[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible && typeof(IConvertible).IsAssignableFrom(pt))
					arg = pt.IsEnum ? Enum.ToObject(pt, arg) : Convert.ChangeType(arg, pt);
				if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
				args = new[] { arg };
			}
			try
			{
				var result = m.Invoke(mb, args);
				var routine = result as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Exceptions.Add(e.InnerException);
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (go.destroyed || !go.activeInHierarchy) return false;
			bool found = false;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.destroyed) continue;
				var m = FindMethod(mb.GetType(), name);
				if (m == null) continue;
				found = true;
				Call(mb, m, value);
			}
			return found;
		}

		/// <summary>Sends a message to every live script (as the engine does with OnLevelWasLoaded).</summary>
		public static void SendToAll(string name, object value)
		{
			foreach (var root in Roots().ToArray()) Send(root, name, value);
			foreach (var go in Live()) if (go.transform.parent != null) Send(go, name, value);
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Exceptions.Add(e);
				Debug.LogException(e);
				more = false;
			}
			if (!more) { c.done = true; return; }
			c.wait = c.routine.Current;
			c.yieldFrame = Time.frameCount;
			var seconds = c.wait as WaitForSeconds;
			if (seconds != null) c.resumeAt = Time.time + seconds.seconds;
			var nested = c.wait as IEnumerator;
			if (nested != null) c.wait = StartCoroutine(c.owner, nested);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			var w = c.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f && Time.frameCount > c.yieldFrame;
			var other = w as Coroutine;
			if (other != null) return other.done;
			var www = w as WWW;
			if (www != null) return www.isDone;
			var op = w as AsyncOperation;
			if (op != null) return op.isDone;
			return Time.frameCount > c.yieldFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c, endOfFrame)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines)
				if (c.owner == owner && which(c)) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.time - 1e-5f || !invokes.Contains(i)) continue;
				if (i.rate < 0f) invokes.Remove(i);
				else i.time += Mathf.Max(i.rate, 1e-4f);
				CallByName(i.owner, i.method);
			}
		}

		// ---- scenes and prefabs ----

		public static void RegisterScene(string name, Action build)
		{
			scenes.RemoveAll(s => s.Key == name);
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static AsyncOperation LoadLevel(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			return LoadLevel(index);
		}

		internal static AsyncOperation LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			pendingLevel = index;
			pendingOperation = new AsyncOperation();
			var op = pendingOperation;
			if (!inFrame) DoLoadLevel();
			return op;
		}

		static void DoLoadLevel()
		{
			int index = pendingLevel;
			var op = pendingOperation;
			pendingLevel = -1;
			foreach (var root in Roots().ToArray())
				if (!root.keep) DestroyNow(root);
			RunDestroys();
			Application.loadedLevelName = scenes[index].Key;
			Debug.Log("[scene] " + scenes[index].Key);
			scenes[index].Value();
			op.isDone = true;
			SendToAll("OnLevelWasLoaded", index);
		}

		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			prefabBuilders[path] = build;
			prefabs.Remove(path);
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab;
			Func<GameObject> build;
			if (!prefabBuilders.TryGetValue(path, out build)) return null;
			bool was = BuildingAsset;
			BuildingAsset = true;
			try { prefab = build(); }
			finally { BuildingAsset = was; }
			prefabs[path] = prefab;
			return prefab;
		}
	}
}

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object wait;
		internal float resumeAt;
		internal int yieldFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
