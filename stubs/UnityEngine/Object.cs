// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): only what the game's scripts call, written from their needs, not engine code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool IsDestroyed => destroyed;

		static bool IsNull(Object o) => o is null || o.IsDestroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// The original is cast to GameObject, so passing a component fails here. Unity's
			// Instantiate accepts components too.
			GameObject copy = ((GameObject)original).Copy();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Wake(copy);
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => Host.Live().SelectMany(o => o.GetComponents<T>()).ToArray();

		public static void Destroy(Object obj) { if (!IsNull(obj)) Host.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			// This marks the root of whatever object is passed in. Unity only honours
			// DontDestroyOnLoad on root objects and warns for any other object.
			go.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		internal bool kept, template;

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool active { get => activeSelf; set => SetActive(value); }
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.template;

		public void SetActive(bool value) {
			activeSelf = value;
			if (value) Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() where T : class {
			if (destroyed) throw new InvalidOperationException("The object of type GameObject has been destroyed but you are still trying to access it.");
			return Components.OfType<T>().FirstOrDefault();
		}
		public Component GetComponent(string type) => Components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() where T : class => Components.OfType<T>().ToArray();
		internal IEnumerable<Component> Components => components.Where(c => !c.destroyed);

		/// <summary>
		/// This matches only the exact name of an active object. Unity's GameObject.Find also
		/// accepts slash-separated paths.
		/// </summary>
		public static GameObject Find(string name) => Host.Live().FirstOrDefault(o => o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Host.Live().FirstOrDefault(o => o.tag == tag);

		internal GameObject Copy() {
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(map, null);
			foreach (Component c in map.Values.OfType<Component>()) c.Remap(map);
			return copy;
		}

		GameObject CopyTree(Dictionary<Object, Object> map, Transform parent) {
			var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localScale = transform.localScale;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			foreach (Component c in components.Skip(1)) {
				Component cc = c.CopyFor(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.CopyTree(map, copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool IsDestroyed => destroyed || (gameObject is not null && gameObject.destroyed);

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() where T : class => gameObject.GetComponents<T>();
		public T[] GetComponentsInChildren<T>() where T : class =>
			GetComponents<T>().Concat(transform.children.Where(t => t.gameObject.activeSelf).SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();

		internal Component CopyFor(GameObject go) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			c.OnCopied();
			return c;
		}
		internal virtual void OnCopied() { }

		// Fields that point inside the copied hierarchy are pointed at the copy's own parts.
		internal void Remap(Dictionary<Object, Object> map) {
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(this) is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(this, copy);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal override void OnCopied() { awoken = started = false; }

		public void StartCoroutine(IEnumerator routine) { Host.StartRoutine(this, routine); }
		public void StopCoroutine(string methodName) { Host.routines.ForEach(r => { if (r.owner == this && r.body.GetType().Name.StartsWith("<" + methodName + ">")) r.stopped = true; }); }
		public void StopAllCoroutines() { Host.routines.ForEach(r => { if (r.owner == this) r.stopped = true; }); }
		public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 localPosition { get => local; set => local = value; }
		internal Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position {
			get => parentTransform is null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local);
			set {
				if (parentTransform is null) { local = value; return; }
				Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
				local = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform root => parentTransform is null ? this : parentTransform.root;

		/// <summary>
		/// This searches direct children by exact name only. Unity's Transform.Find also follows
		/// slash-separated paths into grandchildren.
		/// </summary>
		public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);

		public void Translate(Vector3 translation) { position = position + translation; }
	}
}
