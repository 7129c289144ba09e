using UnityEngine;

/// <summary>
/// Sends the head's trigger contacts on to the player controller.
/// </summary>
public class PlayerHeadController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other) {
		playerController.OnHeadTriggerEnter2D (this, other);
	}
	public PlayerController playerController;
}
