/*
 * Shows the "Android" objects with a "Green Avocado" subtitle when GameManager uses the green
 * style, and the "iOS" set with "Red Blood" otherwise. GameManager.instance must exist by Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuGraphicsController : MonoBehaviour
{

	public GameObject BackgroundImageAndroid;
	public GameObject BackgroundImageiOS;
	public GameObject SnowAndroid;
	public GameObject SnowiOS;
	public GameObject LikeAndroid;
	public GameObject LikeiOS;
	public UnityEngine.UI.Text SubTitleText;

	void Start()
	{
		if (!GameManager.instance.isGreenStyle)
		{
			BackgroundImageiOS.SetActive(true);
			SnowiOS.SetActive(true);
			LikeiOS.SetActive(true);

			BackgroundImageAndroid.SetActive(false);
			SnowAndroid.SetActive(false);
			LikeAndroid.SetActive(false);

			SubTitleText.text = "Red Blood";
		}
		else
		{
			BackgroundImageiOS.SetActive(false);
			SnowiOS.SetActive(false);
			LikeiOS.SetActive(false);

			BackgroundImageAndroid.SetActive(true);
			SnowAndroid.SetActive(true);
			LikeAndroid.SetActive(true);

			SubTitleText.text = "Green Avocado";
		}
	}

	void setLowGraphic()
	{
		Debug.Log("setLowGraphic");
		// Passing true applies the expensive quality changes immediately.
		QualitySettings.SetQualityLevel(0, true);
	}

	void setMediumGraphic()
	{
		Debug.Log("setMediumGraphic");
		QualitySettings.SetQualityLevel(3, true);
	}

	void setUltraGraphic()
	{
		Debug.Log("setUltraGraphic");
		QualitySettings.SetQualityLevel(5, true);
	}

	public void OnGraphicsChanged(UnityEngine.UI.Dropdown dd)
	{
		// Dropdown indexes 0, 1 and 2 map to quality levels 0, 3 and 5; any other index changes
		// nothing.
		switch (dd.value)
		{
			case 0:
				setLowGraphic();
				break;
			case 1:
				setMediumGraphic();
				break;
			case 2:
				setUltraGraphic();
				break;
		}
	}
}
