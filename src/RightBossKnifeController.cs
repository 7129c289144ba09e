/*
 * Animates a boss knife thrown at a target and brought back. Throw detaches the knife and sets the
 * phase to start. Update then launches iTween moves, with a vertical arc on the child, and the
 * completion callbacks return the knife to its original local position under its parent. The
 * grandchild spins while the knife is out.
 */
using UnityEngine;
using System.Collections;

public class RightBossKnifeController : MonoBehaviour {
	bool isThrowing;
	EnemyBossController owner;
	Transform parent;
	string throwPhase = "none";
	GameObject child;
	GameObject childChild;
	float throwTime = 1.0f;
	float throwHeight = 5.0f;
	Vector3 originPos;
	Vector3 originScale;
	Vector3 targetPos;
	float angle;
	int type;
	// Use this for initialization
	void Awake () {
		originPos = transform.localPosition;
		parent = transform.parent;
		child = transform.GetChild(0).gameObject;
		childChild = child.transform.GetChild (0).gameObject;
		originScale = transform.localScale;
	}
	/// <summary>
	/// Only records the request; the tweens start on the next Update, which reads throwPhase.
	/// </summary>
	public void Throw(int type, EnemyBossController owner, Vector3 targetPos) {
		this.owner = owner;
		this.type = type;
		throwPhase = "start";
		this.targetPos = targetPos;

		transform.SetParent (null);
		transform.eulerAngles = new Vector3 (0f, 0f, 0f);
	}
	IEnumerator updatePosition(Vector3 position) {
		yield return new WaitForSeconds (2.0f);
		transform.position = position;
	}
	void onCompleteThrow() {
		throwPhase = "throwed";
		if (type==2) {
			iTween.MoveBy (child, iTween.Hash ("y", -throwHeight, "time", throwTime/4, "easeType", iTween.EaseType.easeOutQuad));
			iTween.MoveBy (child, iTween.Hash ("y", throwHeight, "time", throwTime/4, "delay", throwTime/4, "easeType", iTween.EaseType.easeInCubic));
		}
		// The return takes throwTime/2; for type 2 the child dips and rises back in 0.25 s each
		// when throwTime is 1.
		iTween.MoveTo(gameObject, iTween.Hash("position", parent.TransformPoint(originPos), "time", throwTime/2, "easeType", iTween.EaseType.linear, "oncomplete", "onCompleteReturn", "oncompletetarget", gameObject));
	}

	public void ResetPosition() {
		Debug.Log ("ResetPosition in Right");
		transform.parent = parent;
		transform.localPosition = originPos;
		transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		child.transform.localPosition = new Vector3 (0f, 0f, 0f);
		childChild.transform.localPosition = new Vector3 (0f, 0f, 0f);
		childChild.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		transform.localScale = originScale;
	}

	void onCompleteReturn() {
		throwPhase = "none";
		Invoke ("ResetPosition", 0.1f);
	}
	// Update is called once per frame
	void Update () {
		if (throwPhase.Equals ("start")) {
			// With throwTime 1 and throwHeight 5, the child peaks 5 units up at 0.5 s and comes
			// back down just as the knife reaches targetPos at 1 s.
			iTween.MoveBy (child, iTween.Hash ("y", throwHeight, "time", throwTime/2, "easeType", iTween.EaseType.easeOutQuad));
			iTween.MoveBy (child, iTween.Hash ("y", -throwHeight, "time", throwTime/2, "delay", throwTime/2, "easeType", iTween.EaseType.easeInCubic));
			Debug.Log ("Knife target pos " + targetPos);
			iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", throwTime, "easeType", iTween.EaseType.linear, "oncomplete", "onCompleteThrow", "oncompletetarget", gameObject));
			// Moving to throwing right away keeps the next Update from stacking the tweens again.
			throwPhase = "throwing";
		} else if (throwPhase.Equals ("throwing") || throwPhase.Equals("throwed")) {
			// Spins the grandchild at 2000 degrees per second while the knife is out;
			// ResetPosition zeroes its rotation.
			angle += 2000 * Time.deltaTime;
			childChild.transform.localEulerAngles = new Vector3(0, 0, angle);
		}
	}
}
