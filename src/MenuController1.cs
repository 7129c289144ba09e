/*
 * Main-menu buttons. Each action plays the select sound and sets isPlaying, which blocks the other
 * buttons. The options, more-games and exit actions run after a 1 s Invoke so the sound is heard
 * first. InstantAction starts loading the first level at once. GoOptions switches to group2 and
 * unlocks MenuController2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController1 : MonoBehaviour
{

	public GameObject group1;
	public GameObject group2;
    public AudioSource SelectSound;

	/// <summary>
	/// Set by PlaySelectSound and cleared only by the delayed actions or ShowMenu.
	/// </summary>
	private bool isPlaying = false;

	void Start()
	{
	}
		
	public void LoadScene1()
	{
        SceneManager.LoadSceneAsync("InGame-Scene1");
	}

	public void LoadScene2()
	{
        SceneManager.LoadSceneAsync("InGame-Scene2");
    }

	public void LoadScene3()
	{
        SceneManager.LoadSceneAsync("InGame-Scene3");
    }

	public void ShowMenu()
	{
		isPlaying = false;
	}

	void LoadInGame()
	{
		SceneManager.LoadSceneAsync("InGame-Scene1");
		isPlaying = false;
    }

	void GoOptions()
	{
		group1.SetActive(false);
		group2.SetActive(true);
		// A MenuController2 must be on the same object.
		GetComponent<MenuController2>().ShowMenu();
		isPlaying = false;
	}

    void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=SampleStudio");
		isPlaying = false;
    }

	void ExitGame()
	{
		Application.Quit();
		isPlaying = false;
	}

    void PlaySelectSound()
	{
        SelectSound.Play();
		isPlaying = true;
    }

    public void LikeFacebookPage()
	{
		Application.OpenURL("https://www.facebook.com/samplestudio/");
	}

    public void InstantAction()
	{
		if (!isPlaying)
		{
			// LoadInGame clears the lock, but PlaySelectSound sets it again, so it stays set while
			// the scene loads.
			LoadInGame();
			PlaySelectSound();
		}
	}

    public void MenuOptions()
	{
		if (!isPlaying)
		{
			Invoke("GoOptions", 1f);
			PlaySelectSound();
		}
    }

    public void PlayMoreGames()
	{
		if (!isPlaying)
		{
			Invoke("MoreGames", 1f);
			PlaySelectSound();
		}
    }

	public void Exit()
	{
		if (!isPlaying)
		{
			Invoke("ExitGame", 1f);
			PlaySelectSound();
		}
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
            LoadScene1();
		}
	}

}
