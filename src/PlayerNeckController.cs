using UnityEngine;

/// <summary>
/// Holds a reference to the player; its trigger handler does nothing.
/// </summary>
public class PlayerNeckController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other) {
	}
	public PlayerController playerController;
}
