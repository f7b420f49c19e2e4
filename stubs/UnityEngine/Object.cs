// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and the attributes the scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		// A destroyed object tests as null and false, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Engine.Clone(src, position, rotation);
			// The returned component is the first of the original's type on the copy. On an object
			// holding two scripts of one type, this may differ from what Unity returns, which is
			// the copy of the very component passed in.
			return original is GameObject ? (Object)copy : copy.GetComponent(original.GetType());
		}
		public static Object Instantiate(Object original) {
			Transform t = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		// Takes effect at the end of the frame, as in Unity.
		public static void Destroy(Object obj) {
			if (obj) Engine.destroyQueue.Add(obj);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefab;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			isPrefab = Engine.buildingPrefab;
			if (!isPrefab) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		// Each object has its own flag, as in Unity 3: a parent's flag does not hide its children.
		public bool active {
			get { return activeSelf; }
			set { SetActive(value); }
		}
		public void SetActive(bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			if (value) Engine.Activated(this); else Engine.Deactivated(this);
		}
		public void SetActiveRecursively(bool value) {
			SetActive(value);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(value);
		}
		internal bool inScene { get { return !isPrefab && !destroyed; } }

		public bool CompareTag(string t) { return tag == t; }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}
		/// <summary>
		/// Inactive objects are searched too, both the starting one and its children. Unity's
		/// GetComponentInChildren only returns components on active objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class {
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}
		public Component[] GetComponentsInChildren(Type type) {
			List<Component> found = new List<Component>();
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Engine.FindType(type)); }
		public Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public void SendMessage(string method) { Engine.Send(this, method, null, false); }
		public void SendMessage(string method, object value) { Engine.Send(this, method, value, true); }

		// Unity 3 semantics: only objects whose own flag is on are found.
		public static GameObject Find(string name) {
			// A name containing '/' is compared whole here. Unity's GameObject.Find treats it as a
			// path through the hierarchy.
			return Engine.objects.FirstOrDefault(o => o.activeSelf && !o.destroyed && o.name == name);
		}
		public static GameObject FindWithTag(string tag) {
			// A tag that is not defined gives null here, since no tag list exists, unlike Unity,
			// which throws.
			return Engine.objects.FirstOrDefault(o => o.activeSelf && !o.destroyed && o.tag == tag);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => o.activeSelf && !o.destroyed && o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public Light light { get { return go.GetComponent<Light>(); } }
		public GUITexture guiTexture { get { return go.GetComponent<GUITexture>(); } }

		public bool CompareTag(string t) { return go.tag == t; }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }

		// A copy for Instantiate; engine components copy their state, scripts their serialised fields.
		internal virtual Component CloneFor(GameObject owner, Func<object, object> map) {
			Component c = (Component)MemberwiseClone();
			c.go = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour && gameObject != null) Engine.EnabledChanged((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal readonly List<Engine.Routine> routines = new List<Engine.Routine>();

		public bool useGUILayout { get; set; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }

		internal override Component CloneFor(GameObject owner, Func<object, object> map) {
			// A new instance keeps its own initial values; Engine.Clone then copies the serialised fields.
			MonoBehaviour c = (MonoBehaviour)Activator.CreateInstance(GetType());
			c.gameObject = owner;
			c.enabled = enabled;
			return c;
		}
	}

	public sealed class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentT; }
			set {
				// The world position and rotation are kept, as in Unity.
				Vector3 p = position;
				Quaternion r = rotation;
				if ((object)parentT != null) parentT.children.Remove(this);
				parentT = value;
				if ((object)value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Matrix4x4 localToWorldMatrix {
			get {
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return (object)parentT == null ? local : parentT.localToWorldMatrix * local;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position {
			get { return (object)parentT == null ? localPosition : parentT.localToWorldMatrix.MultiplyPoint(localPosition); }
			set { localPosition = (object)parentT == null ? value : parentT.worldToLocalMatrix.MultiplyPoint(value); }
		}
		public Quaternion rotation {
			get { return (object)parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 d) { Translate(d, Space.Self); }
		public void Translate(Vector3 d, Space space) { position += space == Space.Self ? TransformDirection(d) : d; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space space) { Translate(new Vector3(x, y, z), space); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point) {
			Vector3 d = point - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
		}

		// A child by name, or by a path of names separated by '/'.
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}


		internal override Component CloneFor(GameObject owner, Func<object, object> map) {
			throw new InvalidOperationException("a Transform is copied with its object");
		}
	}

	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menu) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
