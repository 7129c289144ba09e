using UnityEngine;

/// <summary>
/// This component does nothing each frame.
/// </summary>
public class SawController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
