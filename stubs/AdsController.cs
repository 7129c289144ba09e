// Stand-in for the ad service: it only logs what it is asked for.
using UnityEngine;

public class AdsController : MonoBehaviour
{
	public static AdsController instance;

	void Awake()
	{
		instance = this;
	}

	public void HideTopBanner()
	{
		Debug.Log("AdsController: HideTopBanner asked for");
	}

	public void showFulLBanner()
	{
		Debug.Log("AdsController: showFulLBanner asked for");
	}
}
