using UnityEngine;

/// <summary>
/// Starts the game when this scene loads; GameManager.instance must already exist.
/// </summary>
public class Scene1Start : MonoBehaviour {

	void Awake() {

	}
	// Use this for initialization
	void Start () {
		GameManager.instance.StartGame ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
