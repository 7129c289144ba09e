/*
 * Options-menu back button, locked by isPlaying like the main menu. GoBack swaps the groups back
 * after 1 s and unlocks MenuController1.
 */
using UnityEngine;

public class MenuController2 : MonoBehaviour
{

	public GameObject group1;
	public GameObject group2;
	public AudioSource SelectSound;

	private bool isPlaying = false;

	void Start()
	{
	}

	public void ShowMenu()
	{
		isPlaying = false;
	}

	void GoBack()
	{
		group1.SetActive(true);
		group2.SetActive(false);
		GetComponent<MenuController1>().ShowMenu();
		isPlaying = false;
	}

	void PlaySelectSound()
	{
		SelectSound.Play();
		isPlaying = true;
	}

	public void MenuGoBack()
	{
		if (!isPlaying)
		{
			Invoke("GoBack", 1f);
			PlaySelectSound();
		}
	}

	void Update()
	{
	}
}
