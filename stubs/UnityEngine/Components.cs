// Stand-in for Unity's plain data components (UnityEngine): animator parameters, sounds that
// only log, renderers of a blank 1 x 1 unit placeholder sprite; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();

		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) ? (T)v : default(T); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public bool GetBool(string name) { return Get<bool>(name); }
		public int GetInteger(string name) { return Get<int>(name); }
		public float GetFloat(string name) { return Get<float>(name); }
	}

	public struct AnimatorStateInfo
	{
	}

	public class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip is one second long here; in Unity the length comes from the audio data and
		/// cannot be set.
		/// </summary>
		public float length = 1f;
	}

	/// <summary>Play logs the object's name; a clip counts as playing for its length unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public bool mute, loop;
		public AudioClip clip = new AudioClip();
		bool playing;
		float playedAt;

		public bool isPlaying { get { return playing && (loop || Time.time < playedAt + clip.length); } }
		public void Play()
		{
			playing = true;
			playedAt = Time.time;
			Debug.Log("Sound " + name + (mute ? " (muted)" : ""));
		}
		public void Stop() { playing = false; }
	}

	public class Shader
	{
		public string name;
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Renderer : Behaviour
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material[] sharedMaterials = { new Material(Shader.Find("Sprites/Default")) };
		public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials = new[] { value }; } }
		/// <summary>
		/// Bounds here are a unit box scaled by the transform, while Unity computes them from the
		/// sprite or mesh that is drawn.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public bool flipX;
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
