/*
 * Sets the sound and music toggles from BackgroundMusicController's flags at Start, then forwards
 * toggle changes to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSoundToggleController : MonoBehaviour
{

	public Toggle SoundToggle;
	public Toggle MusicToggle;

	void Start()
	{
		// Setting isOn raises onValueChanged when the value differs, so any handler wired to it
		// runs here too.
		SoundToggle.isOn = BackgroundMusicController.instance.enableSound;
		MusicToggle.isOn = BackgroundMusicController.instance.enableMusic;
	}

	public void EnableSound(Toggle toggle)
	{
		BackgroundMusicController.instance.EnableSound(toggle);
	}

	public void EnableMusic(Toggle toggle)
	{
		BackgroundMusicController.instance.EnableMusic(toggle);
	}

	void Update()
	{
	}

}
