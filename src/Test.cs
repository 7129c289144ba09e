using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D coll) {
		Debug.Log ("Colllide");
	}

	/// <summary>
	/// Logs only; fires for any collider entering this trigger.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll) { 
		Debug.Log ("Trigger");
	}
}
