/*
 * Breaks each registered body part loose as a physics object when the player dies. Dead types 7
 * and 8 do it at once and type 6 after two seconds. A BossKnife trigger kills the player, does it
 * at once and plays dead type 8 one second later.
 */
using UnityEngine;
public class PlayerBodyPartController : MonoBehaviour {
	bool isAddedEffect;
	// Use this for initialization
	void Start () {
		GameManager.instance.PlayerController.listBodyParts.Add(this);
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.instance.PlayerController.IsDead()) {
			if (GameManager.instance.PlayerController.deadType == 7
				||GameManager.instance.PlayerController.deadType == 8) {
				if (isAddedEffect==false) {
					// isAddedEffect makes the break-apart run once per part, whichever path
					// reaches it first.
					isAddedEffect = true;
					runEffect6 ();
				}
			}
			else if (GameManager.instance.PlayerController.deadType == 6) {
				if (isAddedEffect==false) {
					isAddedEffect = true;
					Invoke("runEffect6", 2.0f);
				}
			}
		}
	}

	public void AddBloodEffect(GameObject prefab) {
		Instantiate (prefab, transform.position, Quaternion.identity);
	}

	void runEffect6() {
		Rigidbody2D rigid =  gameObject.AddComponent<Rigidbody2D>();
		rigid.interpolation = RigidbodyInterpolation2D.Interpolate;
		rigid.angularDrag = 1.0f;
		GetComponent<Collider2D>().isTrigger = false;
		// Switching off the shared animator keeps it from overriding the positions the new
		// rigidbodies produce.
		GameManager.instance.PlayerController.animator.enabled = false;
	}
	void delayDead() {
		GameManager.instance.PlayerController.PlayerPlayDeadType(8);
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag.Equals("BossKnife")) {
			if (isAddedEffect==false) {
				if (GameManager.instance.PlayerController.IsDead()==false) {
					isAddedEffect = true;
					GameManager.instance.PlayerController.PlayerDeadNow();
					runEffect6();
					Invoke("delayDead", 1.0f);
				}
			}
		}
	}
}
