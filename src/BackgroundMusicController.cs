/*
 * Keeps one music object alive across scene loads: the first instance claims the static slot and
 * calls DontDestroyOnLoad, and any later copy destroys itself before reading settings. Both flags
 * default to on when PlayerPrefs has no saved key. EnableSound saves the toggle's state and passes
 * it to OnSoundEnableEvent subscribers. EnableMusic saves its state and starts or stops the
 * AudioSource at once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persistent music player that also holds the sound and music settings, saved in PlayerPrefs.
/// </summary>
public class BackgroundMusicController : MonoBehaviour
{
	public static BackgroundMusicController instance;
	public bool enableSound;
	public bool enableMusic;

	public event System.Action<bool> OnSoundEnableEvent;

	private AudioSource music;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		enableSound = PlayerPrefs.GetInt("enableSound", 1) == 1;
		enableMusic = PlayerPrefs.GetInt("enableMusic", 1) == 1;
		music = GetComponent<AudioSource>();
	}

	void Start()
	{
		if (enableMusic)
		{
			music.Play();
		}
	}

	public void EnableSound(Toggle toggle)
	{
		enableSound = toggle.isOn;
		PlayerPrefs.SetInt("enableSound", enableSound ? 1 : 0);
		PlayerPrefs.Save();
		if (OnSoundEnableEvent != null)
		{
			OnSoundEnableEvent(enableSound);
		}
	}

	public void EnableMusic(Toggle toggle)
	{
		enableMusic = toggle.isOn;
		PlayerPrefs.SetInt("enableMusic", enableMusic ? 1 : 0);
		PlayerPrefs.Save();
		if (enableMusic)
		{
			music.Play();
		}
		else
		{
			music.Stop();
		}
	}
}
