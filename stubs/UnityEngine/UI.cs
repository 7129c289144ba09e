// Stand-in for Unity's UI, events, event system and scene manager (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement): plain data; the
// host delivers presses and value changes.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent<T>
	{
		List<Action<T>> listeners = new List<Action<T>>();
		public void AddListener(Action<T> call) { listeners.Add(call); }
		public void Invoke(T arg) { foreach (Action<T> call in listeners.ToArray()) call(arg); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
		public UnityEngine.Events.UnityEvent<bool> onValueChanged = new UnityEngine.Events.UnityEvent<bool>();
	}

	public class Dropdown : Behaviour
	{
		public int value;
		public UnityEngine.Events.UnityEvent<int> onValueChanged = new UnityEngine.Events.UnityEvent<int>();
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public class EventTrigger
	{
		public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData>
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name;
	}

	/// <summary>A load takes effect at the end of the frame; the host builds the scene in sceneLoaded.</summary>
	public static class SceneManager
	{
		static string active = "";
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene { name = active }; }
		public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
		/// <summary>
		/// Unity's LoadSceneAsync returns an AsyncOperation. This one returns nothing and queues
		/// the same end-of-frame load as LoadScene.
		/// </summary>
		public static void LoadSceneAsync(string sceneName) { Host.pendingScene = sceneName; }

		internal static void Loaded(string sceneName)
		{
			active = sceneName;
			// The mode is always Single here, because neither load takes a mode, unlike Unity's
			// overloads.
			if (sceneLoaded != null) sceneLoaded(new Scene { name = sceneName }, LoadSceneMode.Single);
		}

		internal static void Clear()
		{
			active = "";
			sceneLoaded = null;
		}
	}
}
