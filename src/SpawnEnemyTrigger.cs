using UnityEngine;

public class SpawnEnemyTrigger : MonoBehaviour {

	public GameObject[] enemies;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other) { 
		// Check to see if the tag on the collider is equal to Player
		if (other.tag.Equals("Player")) {
			foreach (GameObject enemy in enemies) {
				// Skips unassigned or destroyed entries, which Unity's object check treats as
				// false.
				if (enemy) {
					enemy.SetActive (true);
				}
			}
		}
	}
}
