// Stand-in for Unity's object model (UnityEngine): only the members the game's scripts, the
// replacements in stubs/ and the example use. Nothing is drawn; Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return Host.Copy(original, null); }
		/// <summary>
		/// The rotation argument is ignored and the clone gets a local rotation of zero, unlike
		/// Unity, which applies the given rotation.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Host.Copy(original, position); }
		public static void Destroy(Object obj) { if (obj) Host.destroyQueue.Add(obj); }
		public static void Destroy(Object obj, float t) { Host.destroyLater.Add((obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj) { GameObject go = obj as GameObject ?? ((Component)obj).gameObject; go.transform.root.gameObject.keep = true; }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf_ = true, prefab, keep;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)AddComponent(types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform));
			Host.objects.Add(this);
			foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(t);
		}

		internal bool inScene { get { return !prefab && !destroyed; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy { get { return activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			activeSelf_ = value;
			// Deactivating sends no OnDisable and activating sends no OnEnable, though Unity sends
			// both.
			if (value) Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (transform != null && Host.copying == 0 && !Host.building && inScene && activeInHierarchy) Host.Awake(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		/// <summary>
		/// Components on inactive children are returned too, while Unity's GetComponentsInChildren
		/// and GetComponentInChildren skip inactive GameObjects by default.
		/// </summary>
		public T[] GetComponentsInChildren<T>() { return transform.Subtree().SelectMany(t => t.gameObject.components).OfType<T>().ToArray(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			// Only a plain name is matched, while Unity also accepts a path with slashes.
			return Host.objects.FirstOrDefault(g => g.inScene && g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		[NonSerialized] internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Timed(this, methodName, null, Time.time + time)); }
		public void StartCoroutine(IEnumerator routine) { Host.Resume(new Host.Timed(this, null, routine, 0)); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform parent_;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent { get { return parent_; } set { SetParent(value); } }
		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only direct children are matched by plain name, while Unity also accepts a path with
		/// slashes.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		internal IEnumerable<Transform> Subtree() { return new[] { this }.Concat(children.ToList().SelectMany(c => c.Subtree())); }

		/// <summary>Like Unity, a new parent keeps the world position, rotation and scale.</summary>
		public void SetParent(Transform p)
		{
			Vector3 pos = position, scale = lossyScale;
			float angle = eulerAngles.z;
			if (parent_ != null) parent_.children.Remove(this);
			parent_ = p;
			if (p != null) p.children.Add(this);
			position = pos;
			eulerAngles = new Vector3(0, 0, angle);
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}

		static float Div(float a, float b) { return b == 0 ? a : a / b; }
		static Vector3 Turn(Vector3 v, float degrees)
		{
			float r = degrees * Mathf.PI / 180f, c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}
		/// <summary>
		/// Only the z angle is kept, so x and y always read 0, and Rotate drops its x and y
		/// arguments; Unity keeps a full three-axis rotation.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return new Vector3(0, 0, ((localEulerAngles.z + (parent_ == null ? 0 : parent_.eulerAngles.z)) % 360 + 360) % 360); }
			set { localEulerAngles = new Vector3(0, 0, value.z - (parent_ == null ? 0 : parent_.eulerAngles.z)); }
		}
		public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }

		public void Rotate(float x, float y, float z) { localEulerAngles = new Vector3(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z + z); }
		public Vector3 TransformVector(Vector3 v) { v = Turn(Vector3.Scale(v, localScale), localEulerAngles.z); return parent_ == null ? v : parent_.TransformVector(v); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformPoint(Vector3 p)
		{
			p = Turn(Vector3.Scale(p, localScale), localEulerAngles.z) + localPosition;
			return parent_ == null ? p : parent_.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parent_ != null) p = parent_.InverseTransformPoint(p);
			p = Turn(p - localPosition, -localEulerAngles.z);
			return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect;
	}
}
