// Stand-in for the Unity player loop: the host (the example, or a test) calls Frame() once per
// frame. It sends the scripts' messages by name, runs Invoke and coroutines, copies objects for
// Instantiate, destroys at the end of the frame and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal class Timed
		{
			public MonoBehaviour owner; public string method; public IEnumerator routine; public float due; public int frame;
			public Timed(MonoBehaviour owner, string method, IEnumerator routine, float due) { this.owner = owner; this.method = method; this.routine = routine; this.due = due; frame = frames; }
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<(Object obj, float due)> destroyLater = new List<(Object, float)>();
		internal static List<Timed> invokes = new List<Timed>(), routines = new List<Timed>();
		internal static bool building;
		internal static int copying, frames;
		internal static string pendingScene;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Clears every object, timer, input and setting, so a host can start afresh.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); destroyQueue.Clear(); destroyLater.Clear(); invokes.Clear(); routines.Clear();
			frames = 0; Time.time = 0; pendingScene = null;
			SceneManager.Clear(); Physics2D.contacts.Clear(); GUI.labels.Clear();
			Input.heldKeys.Clear(); Input.mouseHeld = false; Input.touches = new Touch[0]; Input.EndFrame();
			PlayerPrefs.prefs = null;
		}

		/// <summary>Takes the object and its children out of the scene, as a prefab asset.</summary>
		public static void MakePrefab(GameObject go)
		{
			foreach (Transform t in go.transform.Subtree()) t.gameObject.prefab = true;
		}

		public static void Frame()
		{
			StartPending();
			// FixedUpdate runs exactly once per frame here, because both time steps are 0.02
			// seconds; Unity runs it zero or more times per frame as real time allows.
			Broadcast("FixedUpdate");
			Physics2D.Step();
			StartPending();
			Broadcast("Update");
			foreach (Timed t in invokes.Where(t => t.due <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(t);
				if (t.owner) Call(t.owner, t.method, null, false);
			}
			foreach (Timed t in routines.Where(t => t.frame < frames && t.due <= Time.time + 1e-4f).ToList())
			{
				routines.Remove(t);
				if (t.owner && t.owner.gameObject.activeInHierarchy) Resume(t);
			}
			GUI.labels.Clear();
			Broadcast("OnGUI");
			foreach (var d in destroyLater.Where(d => d.due <= Time.time + 1e-4f).ToList()) { destroyLater.Remove(d); Object.Destroy(d.obj); }
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			Input.EndFrame();
			frames++;
			Time.time += Time.deltaTime;
			if (pendingScene != null) LoadNow();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()
				.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);
		}

		static void StartPending()
		{
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start", null, false);
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Live().Where(b => b.started)) Call(b, message, null, false);
		}

		internal static void Resume(Timed t)
		{
			try
			{
				if (!t.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return;
			}
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			// Only WaitForSeconds adds a delay, and every other yielded value resumes a frame
			// later; Unity also honours yields such as WaitUntil or WaitForFixedUpdate.
			t.due = Time.time + (wait == null ? 0 : wait.seconds);
			t.frame = frames;
			routines.Add(t);
		}

		/// <summary>
		/// Only Awake is sent; OnEnable, which Unity sends right after Awake, is never called here.
		/// </summary>
		internal static void Awake(Component c)
		{
			c.awoken = true;
			if (c is MonoBehaviour) Call((MonoBehaviour)c, "Awake", null, false);
		}

		/// <summary>Runs Awake on the components under go that are now active and not yet awake.</summary>
		internal static void Wake(GameObject go)
		{
			if (building || copying > 0 || !go.inScene) return;
			foreach (Transform t in go.transform.Subtree())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToList())
						if (!c.awoken) Awake(c);
		}

		/// <summary>Calls a message by name on one component, private methods and overrides included.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value, bool hasValue)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1 && hasValue)
				args[0] = value is IConvertible && !ps[0].ParameterType.IsInstanceOfType(value) ? Convert.ChangeType(value, ps[0].ParameterType) : value;
			try
			{
				m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue)
		{
			if (!go.inScene || !go.activeInHierarchy) return;
			bool found = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				found |= Call(b, name, value, hasValue);
			if (!found) Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent here, unlike Unity, which sends OnDestroy to
		/// destroyed scripts that had been active.
		/// </summary>
		static void DestroyNow(Object o)
		{
			Component c = o as Component;
			if (c != null)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			GameObject go = (GameObject)o;
			foreach (Transform t in go.transform.Subtree())
			{
				t.gameObject.destroyed = true;
				foreach (Component x in t.gameObject.components) x.destroyed = true;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.RemoveAll(g => g.destroyed);
		}

		static void LoadNow()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.Where(g => g.inScene && g.transform.parent == null && !g.keep).ToList())
				DestroyNow(go);
			building = true;
			try
			{
				SceneManager.Loaded(name);
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.Where(g => g.inScene && g.transform.parent == null).ToList()) Wake(go);
		}

		/// <summary>
		/// Instantiate: copies the object with its children and components. Field values are copied;
		/// references into the original point into the copy, and lists and arrays are copied.
		/// </summary>
		internal static T Copy<T>(T original, Vector3? position) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			copying++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				// Private fields and dictionaries are copied as well, which Unity leaves at their
				// defaults in a clone, because Unity copies only serialized fields.
				foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
								f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
			}
			finally
			{
				copying--;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.localEulerAngles = position == null ? source.transform.eulerAngles : Vector3.zero;
			copy.transform.localScale = source.transform.lossyScale;
			Wake(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform.GetType());
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf_ = source.activeSelf_;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			if (source.transform is RectTransform) ((RectTransform)copy.transform).rect = ((RectTransform)source.transform).rect;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children.ToList())
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object m) ? m : o;
			Array array = value as Array;
			if (array != null)
			{
				Array a = (Array)array.Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Map(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object x in (IList)value) list.Add(Map(x, map));
				return list;
			}
			if (value is IDictionary && value.GetType().IsGenericType)
			{
				IDictionary dict = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in (IDictionary)value) dict[e.Key] = e.Value;
				return dict;
			}
			// Other references, such as instances of [Serializable] classes, stay shared with the
			// original, while Unity gives the clone its own copy.
			return value;
		}
	}
}
