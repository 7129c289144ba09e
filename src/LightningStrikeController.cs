/*
 * Lightning hitbox that kills the player on contact only during its first 0.5 s, after which its
 * collider is turned off.
 */
using UnityEngine;

public class LightningStrikeController : MonoBehaviour
{

	void Start()
	{
		Invoke("DisableCollider", 0.5f);
	}

	void DisableCollider()
	{
		GetComponent<Collider2D>().enabled = false;
	}

	void Update()
	{
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag.Equals("Player"))
		{
			GameManager.instance.PlayerController.PlayerDeadNow();
			GameManager.instance.PlayerController.PlayerPlayDeadType(7);
		}
	}

}
