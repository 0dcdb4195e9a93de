// Stand-in for the Unity engine (not Unity itself): objects, components, messages and the
// transform hierarchy, as far as the scripts in src/ and the host in example/ use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object {
		string own;
		internal bool gone;
		public virtual string name { get { return own; } set { own = value; } }

		/// <summary>A destroyed object compares equal to null and tests false.</summary>
		public static bool operator ==(Object a, Object b) {
			bool an = a is null || a.gone, bn = b is null || b.gone;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// This gives the bare name, while Unity's ToString adds the type in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Clones the whole hierarchy; references inside it point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var made = new List<Component>();
			// Only a GameObject can be cloned here, since a Component passed in fails this cast;
			// Unity's Instantiate also accepts a component, clones its GameObject and returns the
			// copy of that component.
			GameObject copy = Clone((GameObject)original, null, map, made);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in made) {
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(c);
						Object found;
						if (v is Object o && map.TryGetValue(o, out found)) {
							f.SetValue(c, found);
						} else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
							var b = (Array)a.Clone();
							for (int i = 0; i < b.Length; i++)
								if (b.GetValue(i) is Object e && map.TryGetValue(e, out found)) b.SetValue(found, i);
							f.SetValue(c, b);
						}
					}
				}
			}
			foreach (Component c in made) Host.Awake(c);
			return copy;
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made) {
			var go = new GameObject(src.name) { tag = src.tag, self = src.self };
			Transform t = go.transform, s = src.transform;
			map[src] = go;
			map[s] = t;
			t.lp = s.lp; t.lr = s.lr; t.ls = s.ls;
			if (parent != null) { t.p = parent; parent.kids.Add(t); }
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				Component k = c.Copy();
				k.gameObject = go;
				go.comps.Add(k);
				map[c] = k;
				made.Add(k);
			}
			foreach (Transform kid in s.kids) Clone(kid.gameObject, t, map, made);
			return go;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { if (o != null) Host.doomed.Add(o); }

		public static void DontDestroyOnLoad(Object o) {
			var go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Component {
			return Host.Behaviours<T>().FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type) {
			Component[] found = Host.Behaviours<Component>().Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> comps = new List<Component>();
		internal bool self = true, prefab, keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			all.Add(this);
		}

		public bool active { get { return self; } set { self = value; } }
		public bool activeInHierarchy { get { return self && (transform.p == null || transform.p.gameObject.activeInHierarchy); } }
		/// <summary>In a running scene: not destroyed, not held as a prefab, active in the hierarchy.</summary>
		internal bool live { get { return !gone && !transform.root.gameObject.prefab && activeInHierarchy; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActiveRecursively(bool state) {
			self = state;
			foreach (Transform kid in transform.kids) kid.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			comps.Add(c);
			Host.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)comps.FirstOrDefault(c => c is T && !c.gone);
		}

		public Component GetComponent(string type) {
			return comps.FirstOrDefault(c => c.GetType().Name == type && !c.gone);
		}

		public static GameObject Find(string name) {
			// Only a whole-name match is found here: a name containing "/" is not read as a
			// hierarchy path, as it is by Unity's GameObject.Find.
			return all.FirstOrDefault(g => g.live && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return all.Where(g => g.live && g.tag == tag).ToArray();
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }

		/// <summary>
		/// Calls the method of that name on every behaviour, when it takes no parameter or one that
		/// fits the value; a method returning IEnumerator starts as a coroutine.
		/// </summary>
		public void SendMessage(string method, object value, SendMessageOptions options) {
			bool received = false;
			if (live) {
				foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToArray()) {
					MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (m == null || b.gone) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length > 1 || ps.Length == 1 && (value == null ? ps[0].ParameterType.IsValueType : !ps[0].ParameterType.IsInstanceOfType(value))) continue;
					received = true;
					object r = Host.Invoke(b, m, ps.Length == 0 ? null : new[] { value });
					if (r is IEnumerator e) b.StartCoroutine(e);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		/// <summary>
		/// MemberwiseClone copies every field, private and unserialized ones too, and leaves
		/// reference fields such as lists shared with the original. Unity's Instantiate copies only
		/// serialized fields and gives the clone its own lists.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine) {
			// Nothing is returned here, while Unity's StartCoroutine returns a Coroutine that can
			// be yielded on or stopped.
			var r = new Host.Routine { owner = this, steps = routine };
			if (r.Step()) Host.routines.Add(r);
		}

		public void StopAllCoroutines() {
			foreach (Host.Routine r in Host.routines) if (r.owner == this) r.dead = true;
		}

		internal override Component Copy() {
			var c = (MonoBehaviour)base.Copy();
			c.started = false;
			return c;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class Transform : Component {
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Transform root { get { return p == null ? this : p.root; } }
		public int childCount { get { return kids.Count; } }
		public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }

		public Vector3 position {
			get { return p == null ? lp : p.TransformPoint(lp); }
			set { lp = p == null ? value : p.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return p == null ? lr : p.rotation * lr; }
			set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}

		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return p; }
			set {
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (p != null) p.kids.Remove(this);
				p = value;
				if (p != null) p.kids.Add(this);
				position = pos;
				rotation = rot;
				ls = p == null ? scale : Div(scale, p.lossyScale);
			}
		}

		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		public Vector3 TransformPoint(Vector3 v) {
			Vector3 w = lp + lr * Vector3.Scale(ls, v);
			return p == null ? w : p.TransformPoint(w);
		}

		public Vector3 InverseTransformPoint(Vector3 v) {
			if (p != null) v = p.InverseTransformPoint(v);
			return Div(Quaternion.Inverse(lr) * (v - lp), ls);
		}

		public Transform GetChild(int index) { return kids[index]; }
		public Transform FindChild(string name) { return kids.FirstOrDefault(k => k.name == name); }

		public void DetachChildren() { foreach (Transform k in kids.ToArray()) k.parent = null; }

		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space space) { position += space == Space.World ? v : rotation * v; }

		public void Rotate(Vector3 euler) { lr = lr * Quaternion.Euler(euler.x, euler.y, euler.z); }
	}
}
