/*
 * Persistent singleton that carries the run's state (lives, score, owned guns, current gun) across
 * scene loads and forwards UI input to the current PlayerController. Awake keeps the first
 * instance and its Canvas alive across loads and sets the platform flags. StartGame spawns the
 * green or red player prefab at the camera's start point and copies the saved guns into it.
 * LoadScene saves the player's guns, destroys the player and reloads. RestartDelay runs a death
 * sequence that fades a full-screen rectangle in over 6 s, after which oncomplete either resets
 * the whole run or shows the replay button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{

	/// <summary>
	/// Set by the first Awake; later copies destroy themselves, so every static caller reaches the
	/// first instance.
	/// </summary>
	public static GameManager instance;
	/// <summary>
	/// RestartDelay takes one away on each death while it is above 0 and ends the run only when it
	/// is already 0. Starting from 3, the fourth death is game over.
	/// </summary>
	public int Lives = 3;

	public PlayerController PlayerController;
	public GameObject PlayerGreenPrefab;
	public GameObject PlayerRedPrefab;
	public AudioSource EnemyDestroySound;
	public GameObject Background;
	public bool ShowGui;
	public RectTransform PanelButton;
	public GameObject bloodEject;
	public Transform touchCircle;
	public SpriteRenderer touchCircleRenderer;
	public GameObject SmallRectanglePrefab;
	public GameObject SmallRectangleRedPrefab;
	public GameObject ReplayButton;
	public GameObject GameOver;
	public RectTransform DownButton;
	public AudioSource SelectSound;
	public GameObject Canvas;
	public int Score = 0;
    public Text ScoreText;
	public Animator ScoreAnimator;
	public bool isMobilePlatform = false;
	public bool isGreenStyle = false;
	public GameObject GunPistolIcon;
	public GameObject GunMp5Icon;
	public GameObject GunShotgunIcon;

	/// <summary>
	/// The overlay from the latest RestartDelay; the tween callbacks do nothing once it has been
	/// destroyed, for example by a scene load.
	/// </summary>
	private SpriteRenderer smallRectangle;
	private bool isGameOver = false;
	/// <summary>
	/// Guns kept across scene loads, without the pistol, and appended to the new player's list by
	/// StartGame.
	/// </summary>
	private List<int> listGuns = new List<int>();
	private int currentGun = PlayerController.GUN_PISTOL;


	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			// Returning here keeps the duplicate from marking objects persistent or running Setup.
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		// The Canvas is a separate object, so it must be marked on its own to survive loads.
		DontDestroyOnLoad(Canvas);

		Setup();
	} 

	void Start()
	{
		// Replaces the inspector values with children looked up by name; a missing "BloodEject"
		// child makes the .gameObject access throw.
		bloodEject = transform.Find("BloodEject").gameObject;
		touchCircle = transform.Find("TouchCircle");
		touchCircleRenderer = touchCircle.GetComponent<SpriteRenderer>();
		if (AdsController.instance)
		{
			AdsController.instance.HideTopBanner();
		}
	}

	/// <summary>
	/// Shows the Mp5 or Shotgun icon as owned by setting its alpha to 1. Other
	/// values are ignored.
	/// </summary>
	public void AddGun(int gun)
	{
		if (gun == PlayerController.GUN_MP5)
		{
			GunMp5Icon.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 1f);
		}
		else if (gun == PlayerController.GUN_SHOTGUN)
		{
			GunShotgunIcon.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 1f);
		}
	}

	public void SwitchGun(int gun)
	{
		instance.PlayerController.switchGun(gun);
	}

	public void StartGame()
	{
		Canvas.SetActive(true);
		GameObject result = null;
		if (instance.isGreenStyle)
		{
			// Camera.main must carry a MyCameraController whose StartPosition is set.
			result = Instantiate(instance.PlayerGreenPrefab, Camera.main.GetComponent<MyCameraController>().StartPosition.position, Quaternion.identity);
		}
		else
		{
			result = Instantiate(instance.PlayerRedPrefab, Camera.main.GetComponent<MyCameraController>().StartPosition.position, Quaternion.identity);
		}
		instance.PlayerController = result.GetComponent<PlayerController>();
		// Appends to whatever list the fresh prefab already holds, then selects the gun that was
		// active before the load.
		instance.PlayerController.listGuns.AddRange(listGuns);
		instance.PlayerController.switchGun(currentGun);
	}

	private void Setup()
	{
		// Desktop players, WebGL and the Windows editor count as non-mobile; any other platform,
		// the macOS editor included, counts as mobile.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WebGLPlayer || Application.platform == RuntimePlatform.LinuxPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			isMobilePlatform = false;
		}
		else
		{
			isMobilePlatform = true;
		}

		// iPhone, macOS player and tvOS get the red style; every other platform, editors included,
		// gets green.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
		{
			isGreenStyle = false;
		}
		else
		{
			isGreenStyle = true;
		}		
	}

	public bool IsMobilePlatform()
	{
		return isMobilePlatform;
	}
	
	public void RestartDelay()
	{
		if (Lives > 0)
		{
			Lives -= 1;
			isGameOver = false;
		} 
		else
		{
			isGameOver = true;
			GameOver.SetActive(true);
		}
		
		// Roughly half of deaths show a full-screen ad, and only when an AdsController exists.
		if (Random.Range(0, 2) == 0 && AdsController.instance)
		{
			AdsController.instance.showFulLBanner();
		}

		// With orthographicSize 5 and aspect 16/9, the height is 10 and the width about 17.78
		// world units.
		float cameraHeight = 2f * Camera.main.orthographicSize;
		float cameraWidth = cameraHeight * Camera.main.aspect;
		GameObject newGameObj = null;
		if (isGameOver)
		{
			// Centred on the camera at z = 1, red when the run is over.
			newGameObj = Instantiate(SmallRectangleRedPrefab, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 1f), Quaternion.identity);
		}
		else
		{
			newGameObj = Instantiate(SmallRectanglePrefab, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 1f), Quaternion.identity);
		}
		smallRectangle = newGameObj.GetComponent<SpriteRenderer>();
		float actualScaleX = ScaleSameWidthAs(newGameObj.GetComponent<SpriteRenderer>(), cameraWidth);
		float actualScaleY = ScaleSameHeightAs(newGameObj.GetComponent<SpriteRenderer>(), cameraHeight);
		newGameObj.transform.localScale = new Vector3(actualScaleX, actualScaleY, 1f);

		// Tweens the overlay alpha from 0 to 0.8 over 6 s. Each step calls tweenOnUpdateCallBack
		// and the end calls oncomplete.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 0.8f, "time", 6.0f, "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "oncomplete", "oncomplete", "easetype", iTween.EaseType.easeInOutQuad));
	}

	public void RestartDelayNoEffect()
	{
		if (InstructionFirstTime.instance)
		{
			InstructionFirstTime.instance.ChangeDirectlyToEnd();
		}

		if (!SelectSound.isPlaying)
		{
			SelectSound.Play();
		}
		// The 1 s delay lets the select sound play before the scene changes.
		StartCoroutine(LoadScene(SceneManager.GetActiveScene().name, 1f));
	}

	public void Restart()
	{
		LoadScene(SceneManager.GetActiveScene().name);
	}

	void oncomplete()
	{
		if (smallRectangle)
		{
			if (isGameOver)
			{
				ResetGame();
			}
			else
			{
				ReplayButton.SetActive(true);
			}
		}
	}

	void tweenOnUpdateCallBack(float newValue)
	{
		if (smallRectangle)
		{
			smallRectangle.color = new Color(smallRectangle.color.r, smallRectangle.color.g, smallRectangle.color.b, newValue);
			// Re-centred every step so the overlay follows the camera.
			smallRectangle.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 1f);
			if (!isGameOver)
			{
				// Any press during the fade shows the replay button early, but only while the run
				// is not over.
				if (Input.GetMouseButton(0) || Input.touchCount > 0)
				{
					ReplayButton.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// bounds already include the current scale, so the result is scaled in proportion. For
	/// example, bounds 2 wide at scale 1 with a target of 17.78 gives 8.89. Zero-width bounds
	/// produce infinity.
	/// </summary>
	public static float ScaleSameWidthAs(SpriteRenderer objectA, float targetSize)
	{
		float sizeA = objectA.bounds.size.x;
		float scaleA = objectA.gameObject.transform.localScale.x;
		scaleA = (targetSize * scaleA) / sizeA;
		return scaleA;
	}

	public static float ScaleSameHeightAs(SpriteRenderer objectA, float targetSize)
	{
		float sizeA = objectA.bounds.size.y;
		float scaleA = objectA.gameObject.transform.localScale.y;
		scaleA = (targetSize * scaleA) / sizeA;
		return scaleA;
	}

	IEnumerator LoadScene(string sceneName, float delay)
	{
		yield return new WaitForSeconds(delay);
		LoadScene(sceneName);
		// Runs after the load, so the persistent replay button is hidden in the new scene.
		ReplayButton.SetActive(false);
	}

	public void ResetGame()
	{
		listGuns.Clear();
		Lives = 3;
		currentGun = PlayerController.GUN_PISTOL;
		Score = 0;
		ScoreText.text = "Score: 0";
		GameOver.SetActive(false);
		// Unlike LoadScene, nothing from the player is saved, and play restarts from the first
		// level.
		Destroy(instance.PlayerController.gameObject);
		SceneManager.LoadScene("InGame-Scene1");
		GunMp5Icon.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 0f);
		GunShotgunIcon.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 0f);
    }

	/// <summary>
	/// Saves the player's guns and current gun before the player object is destroyed, so StartGame
	/// can restore them after the load. The pistol is removed from the saved list.
	/// </summary>
	public void LoadScene(string sceneName)
	{
		// Shares the player's List object rather than copying it, so the Remove below also changes
		// the player's list before it is destroyed.
		listGuns = instance.PlayerController.listGuns;
		currentGun = instance.PlayerController.currentGunType;
		listGuns.Remove(PlayerController.GUN_PISTOL);
		Destroy(instance.PlayerController.gameObject);
		SceneManager.LoadScene(sceneName);
	}




	public void OnRightButtonDown()
	{
		// These down/up handlers only set flags on the current player, which reads them itself.
		instance.PlayerController.rightDown = true;
	}

	public void OnLeftButtonDown()
	{
		instance.PlayerController.leftDown = true;
	}

	public void OnUpButtonDown()
	{
		instance.PlayerController.upDown = true;
	}

	public void OnDownButtonDown()
	{
		instance.PlayerController.downDown = true;
	}

	public void OnRightButtonUp()
	{
		instance.PlayerController.rightDown = false;
	}

	public void OnLeftButtonUp()
	{
		instance.PlayerController.leftDown = false;
	}

	public void OnUpButtonUp()
	{
		instance.PlayerController.upDown = false;
	}

	public void OnDownButtonUp()
	{
		instance.PlayerController.downDown = false;
	}



	public void Test()
	{
		Debug.Log("Test test test");
	}

	public void SpawnEnemy(GameObject enemyPrefab)
	{
		// Enemies appear at the right edge of the view, at a fixed height of -0.4.
		Vector3 viewTopRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
		Instantiate(enemyPrefab, new Vector3(viewTopRight.x, -0.4f, 0), Quaternion.identity);
	}

	void Update()
	{
		Touch[] touches = Input.touches;
		foreach (Touch touch in touches)
		{
			// Any touch outside the down button clears downDown, even while another touch is still
			// on the button.
			if (!PlayerController.isPointerOver(DownButton, touch.position))
			{
				instance.PlayerController.downDown = false;
			}
		}
	}
}
