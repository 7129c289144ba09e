/*
 * Mutes or unmutes the AudioSource on each direct child to follow
 * BackgroundMusicController.instance's sound setting, subscribing to its change event on Start and
 * unsubscribing on OnDestroy.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		BackgroundMusicController.instance.OnSoundEnableEvent += Instance_OnSoundEnableEvent;
		// Applies the current setting at once instead of waiting for a change event.
		Instance_OnSoundEnableEvent (BackgroundMusicController.instance.enableSound);
	}

	void Instance_OnSoundEnableEvent (bool enable)
	{
		if (this.gameObject != null)
		{
			foreach (Transform child in this.transform)
			{
				AudioSource audio = child.GetComponent<AudioSource>();
				audio.mute = !enable;
			}
		}
	}
	
	void OnDestroy () {
		BackgroundMusicController.instance.OnSoundEnableEvent -= Instance_OnSoundEnableEvent;
	}

	void FixedUpdate () {
	
	}
}
