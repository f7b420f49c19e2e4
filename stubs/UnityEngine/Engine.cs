// Stand-in for the Unity engine's player loop: the scene's objects, the messages it sends by name, coroutines, deferred destruction and level loads.
// The host (the start, or a test) drives it: it sets the frame time, feeds touches, runs frames and builds the scenes it knows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool buildingPrefab;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Action> later = new List<Action>();

		/// <summary>Seconds per frame before Time.timeScale.</summary>
		public static float frameTime = 1f / 30f;
		/// <summary>Called after a level load with its build index and name, to create what the host knows of that scene.</summary>
		public static Action<int, string> sceneBuilder;
		/// <summary>Exceptions thrown by scripts' messages; Unity logs them and goes on, and so does this loop.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Empties the scene and resets time, input, logs and the level, for a new run or test.</summary>
		public static void Reset() {
			objects.Clear();
			destroyQueue.Clear();
			routines.Clear();
			later.Clear();
			errors.Clear();
			Time.Reset();
			Input.touches.Clear();
			Debug.log.Clear();
			GUI.boxes.Clear();
			Application.Reset();
			PlayerPrefs.Reload();
		}

		/// <summary>A prefab: an object outside the scene, whose scripts wake only in its copies.</summary>
		public static GameObject Prefab(string name) {
			buildingPrefab = true;
			try { return new GameObject(name); } finally { buildingPrefab = false; }
		}

		public static void Run(int frames) {
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame() {
			Time.Advance(frameTime);
			GUI.boxes.Clear();
			bool more = true;
			while (more) {
				more = false;
				foreach (MonoBehaviour mb in Live()) {
					if (mb.started || !mb.enabled) continue;
					mb.started = true;
					more = true;
					Call(mb, "Start");
				}
			}
			Action[] due = later.ToArray();
			later.Clear();
			foreach (Action a in due) a();
			Physics.Step();
			foreach (MonoBehaviour mb in Live()) if (mb.started && mb.enabled && Alive(mb)) Call(mb, "Update");
			foreach (Routine r in routines.ToArray()) if (r.Ready()) r.Step();
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeSelf || go.destroyed) continue;
				foreach (Component c in go.components.ToArray()) {
					if (c is Animation) ((Animation)c).Advance(Time.deltaTime);
					if (c is AudioSource) ((AudioSource)c).Advance(frameTime);
				}
			}
			foreach (GameObject go in objects.ToArray()) {
				Renderer r = go.GetComponent<Renderer>();
				if (r == null) continue;
				// Visibility here follows only the object's own active flag and the renderer's
				// enabled flag. Unity sends OnBecameVisible and OnBecameInvisible when a renderer
				// enters or leaves a camera's view, and this loop never checks that.
				bool visible = go.activeSelf && r.enabled;
				if (visible == r.wasVisible) continue;
				r.wasVisible = visible;
				Broadcast(go, visible ? "OnBecameVisible" : "OnBecameInvisible");
			}
			// OnGUI runs once per frame here, after the visibility messages. Unity calls it at
			// least twice per frame, for layout and repaint, and again for each input event, so
			// GUI code that counts its calls behaves differently.
			foreach (MonoBehaviour mb in Live()) if (mb.started && mb.enabled && Alive(mb)) Call(mb, "OnGUI");
			EndOfFrame();
		}

		internal static void EndOfFrame() {
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			Application.LoadPending();
		}

		/// <summary>For outside code that answers on a later frame: runs the action at the next frame, before Update.</summary>
		public static void Later(Action action) { later.Add(action); }

		/// <summary>What a tapped button does: calls the handler by name on an object's scripts, private ones included.</summary>
		public static void Tap(string objectName, string method, object arg = null) {
			GameObject go = GameObject.Find(objectName);
			if (go == null) { Debug.LogError("Tap: no active object named " + objectName); return; }
			Send(go, method, arg, arg != null);
		}

		static IEnumerable<MonoBehaviour> Live() {
			foreach (GameObject go in objects.ToArray()) {
				if (!go.activeSelf || go.destroyed) continue;
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.awoken && !mb.destroyed) yield return mb;
				}
			}
		}
		static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeSelf && !mb.gameObject.destroyed; }

		// ---- lifecycle ----

		internal static void Added(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && c.gameObject.inScene && c.gameObject.activeSelf) Wake(mb);
		}
		internal static void Activated(GameObject go) {
			if (!go.inScene) return;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (!mb.awoken) Wake(mb);
				else if (mb.enabled) Call(mb, "OnEnable");
			}
		}
		internal static void Deactivated(GameObject go) {
			if (!go.inScene) return;
			Physics.Forget(go);
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.awoken) continue;
				routines.RemoveAll(r => r.owner == mb);
				if (mb.enabled) Call(mb, "OnDisable");
			}
		}
		internal static void EnabledChanged(MonoBehaviour mb) {
			if (!mb.awoken || !mb.gameObject.inScene || !mb.gameObject.activeSelf) return;
			Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
		}
		static void Wake(MonoBehaviour mb) {
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && Alive(mb)) Call(mb, "OnEnable");
		}

		/// <summary>
		/// Neither path sends OnDestroy to any script, whereas Unity calls OnDestroy on each
		/// MonoBehaviour it destroys. Only OnDisable reaches the script here.
		/// </summary>
		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (o is GameObject) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (go.activeSelf) Deactivated(go);
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			} else {
				Component c = (Component)o;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && mb.enabled && c.gameObject.activeSelf) Call(mb, "OnDisable");
				if (mb != null) routines.RemoveAll(r => r.owner == mb);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Removes every object of the scene, as a level load does.</summary>
		internal static void ClearScene() {
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			routines.Clear();
		}

		// ---- copies ----

		internal static GameObject Clone(GameObject src, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, null, map);
			Func<object, object> remap = null;
			remap = v => {
				Object uo = v as Object;
				if (uo != null) return map.ContainsKey(uo) ? map[uo] : uo;
				Array arr = v as Array;
				if (arr != null) {
					Array a2 = (Array)arr.Clone();
					for (int i = 0; i < a2.Length; i++) a2.SetValue(remap(a2.GetValue(i)), i);
					return a2;
				}
				// Values that are neither engine objects nor arrays come back as they are. So a
				// list or a [Serializable] class field ends up shared between the original and the
				// copy, and an array is copied one level only. Unity's Instantiate makes an
				// independent deep copy of such data.
				return v;
			};
			List<KeyValuePair<Component, Component>> pending = new List<KeyValuePair<Component, Component>>();
			foreach (KeyValuePair<Object, Object> pair in map.ToArray()) {
				GameObject from = pair.Key as GameObject;
				if (from == null) continue;
				GameObject to = (GameObject)pair.Value;
				foreach (Component c in from.components) {
					if (c is Transform || c.destroyed) continue;
					Component cc = c.CloneFor(to, remap);
					map[c] = cc;
					to.components.Add(cc);
					pending.Add(new KeyValuePair<Component, Component>(c, cc));
				}
			}
			// The scripts' fields are copied once every component has its counterpart.
			foreach (KeyValuePair<Component, Component> p in pending) {
				if (!(p.Value is MonoBehaviour)) continue;
				for (Type t = p.Key.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Serialized(f)) f.SetValue(p.Value, remap(f.GetValue(p.Key)));
			}
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map) {
				GameObject to = pair.Value as GameObject;
				if (to != null && to.activeSelf) Activated(to);
			}
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(parent == null ? src.name + "(Clone)" : src.name);
			go.tag = src.tag;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform, s = src.transform;
			if (parent != null) {
				t.parent = parent;
				t.localPosition = s.localPosition;
				t.localRotation = s.localRotation;
			}
			t.localScale = s.localScale;
			foreach (Transform child in s.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		// Unity's serialisation rule: public or [SerializeField] fields of plain data, engine objects, arrays and [Serializable] classes.
		internal static bool Serialized(FieldInfo f) {
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Any struct passes the IsValueType test, so user structs without [Serializable] are
			// copied too, which Unity's serialiser does not do.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Method(Type type, string name, int args) {
			string k = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (methods.TryGetValue(k, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[k] = m;
		}

		internal static bool Call(MonoBehaviour mb, string name, params object[] args) {
			MethodInfo m = Method(mb.GetType(), name, args.Length);
			if (m == null) return false;
			try {
				object result = m.Invoke(mb, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartRoutine(mb, routine);
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException ?? e;
				errors.Add(inner);
				Debug.LogError(inner.GetType().Name + " in " + mb.GetType().Name + "." + name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
			return true;
		}

		internal static void Broadcast(GameObject go, string name, params object[] args) {
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed) Call(mb, name, args);
			}
		}

		internal static void Send(GameObject go, string method, object value, bool hasValue) {
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				received |= hasValue ? Call(mb, method, value) : Call(mb, method) || Call(mb, method, new object[] { null });
			}
			if (!received) Debug.LogError("SendMessage " + method + " has no receiver on " + go.name);
		}

		internal static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			throw new ArgumentException("no component type named " + name);
		}

		// ---- coroutines ----

		internal sealed class Routine {
			internal MonoBehaviour owner;
			readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			object waitFor;
			float until;
			internal bool done;
			internal Coroutine handle = new Coroutine();

			internal Routine(MonoBehaviour owner, IEnumerator body) { this.owner = owner; stack.Push(body); }

			internal bool Ready() {
				if (done) return false;
				if (waitFor is WaitForSeconds) return Time.time >= until;
				if (waitFor is WWW) return ((WWW)waitFor).isDone;
				if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
				if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
				return true;
			}

			internal void Step() {
				while (stack.Count > 0) {
					bool more;
					try {
						more = stack.Peek().MoveNext();
					} catch (Exception e) {
						errors.Add(e);
						Debug.LogError(e.GetType().Name + " in a coroutine of " + owner.GetType().Name + ": " + e.Message);
						stack.Clear();
						break;
					}
					if (!more) { stack.Pop(); continue; }
					waitFor = stack.Peek().Current;
					if (waitFor is IEnumerator) { stack.Push((IEnumerator)waitFor); waitFor = null; continue; }
					if (waitFor is WaitForSeconds) until = Time.time + ((WaitForSeconds)waitFor).seconds;
					return;
				}
				done = handle.done = true;
				routines.Remove(this);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine(owner, body);
			routines.Add(r);
			r.Step();
			return r.handle;
		}
	}

	public sealed class Coroutine {
		internal bool done;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
