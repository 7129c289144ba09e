/*
 * Trigger zone that loads SceneToLoad through GameManager when an object named with "PlayerParent"
 * enters.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{

	public string SceneToLoad;

	void Start()
	{
	}

	void Update()
	{
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.Contains("PlayerParent"))
		{
			GameManager.instance.LoadScene(SceneToLoad);
		}
	}

}
