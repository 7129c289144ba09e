/*
 * Throws a boss knife at a target and brings it back, spinning the inner sprite the whole time.
 * Throw detaches the knife and sets the phase to "start". The next Update launches the outbound
 * tweens, and onCompleteThrow starts the return. onCompleteReturn then clears the phase, and 0.1 s
 * later ResetPosition reattaches the knife and restores its transforms.
 */
using UnityEngine;

public class LeftBossKnifeController : MonoBehaviour
{

	private bool isThrowing = false;
	private EnemyBossController owner;
	private Transform parent;
	private GameObject child;
	private GameObject childChild;
	private Vector3 originPos;
	private Vector3 originScale;
	private Vector3 originAngle;
	private Vector3 targetPos;
	/// <summary>
	/// Moves none → start → throwing → throwed → none.
	/// </summary>
	private string throwPhase = "none";
	private float throwTime = 1f;
	private float angle;
	private float throwHeight = 5f;
	private int type;

	void Start()
	{
		// Start must have run before Throw, since ResetPosition and the return use these values.
		originPos = transform.localPosition;
		originScale = transform.localScale;
		parent = transform.parent;
		child = transform.GetChild(0).gameObject;
		childChild = child.transform.GetChild(0).gameObject;
	}

	public void Throw(int type, EnemyBossController owner, Vector3 targetPos)
	{
		this.owner = owner;
		this.targetPos = targetPos;
		throwPhase = "start";
		this.type = type;
		// Detaching lets the world-space tweens run without following the boss.
		transform.parent = null;
		transform.eulerAngles = new Vector3(0, 0, 0);
	}

	void onCompleteThrow()
	{
		throwPhase = "throwed";
		if (type == 2)
		{
			// Type 2 adds a hop up and back in two quarter-throwTime steps during the
			// half-throwTime return.
			iTween.MoveBy(child, iTween.Hash("y", throwHeight, "time", throwTime / 4, "easeType", iTween.EaseType.easeOutQuad));
			iTween.MoveBy(child, iTween.Hash("y", -throwHeight, "time", throwTime / 4, "delay", throwTime / 4, "easeType", iTween.EaseType.easeInCubic));
		}
		// The return target is the parent's current world position for the original local offset,
		// taken when the return starts.
		iTween.MoveTo(gameObject, iTween.Hash("position", parent.TransformPoint(originPos), "time", throwTime / 2, "easeType", iTween.EaseType.linear, "oncomplete", "onCompleteReturn", "oncompletetarget", gameObject));
	}
	
	public void ResetPosition()
	{
		Debug.Log("ResetPosition in Left");
		transform.parent = parent;
		transform.localPosition = originPos;
		child.transform.localPosition = new Vector3(0, 0, 0);
		transform.localEulerAngles  = new Vector3(0, 0, 0);
		childChild.transform.localPosition = new Vector3(0, 0, 0);
		childChild.transform.localEulerAngles = new Vector3(0, 0, 0);
		transform.localScale = originScale;
	}

	void onCompleteReturn()
	{
		throwPhase = "none";
		Invoke("ResetPosition", 0.1f);
	}

	void Update()
	{
		// The tweens are launched once and the phase moves on at once, so they are not restarted
		// every frame.
		if (throwPhase.Equals("start"))
		{
			// The sprite dips throwHeight down over the first half of the flight and rises back
			// over the second.
			iTween.MoveBy(child, iTween.Hash("y", -throwHeight, "time", throwTime / 2, "easeType", iTween.EaseType.easeOutQuad));
			iTween.MoveBy(child, iTween.Hash("y", throwHeight, "time", throwTime / 2, "delay", throwTime / 2, "easeType", iTween.EaseType.easeInCubic));
			Debug.Log("Boss Knife move to " + GameManager.instance.PlayerController.gameObject.transform.position);
			iTween.MoveTo(gameObject, iTween.Hash("position", targetPos, "time", throwTime, "easeType", iTween.EaseType.linear, "oncomplete", "onCompleteThrow", "oncompletetarget", gameObject));
			throwPhase = "throwing";
		}
		else if (throwPhase.Equals("throwing") || throwPhase.Equals("throwed"))
		{
			// At 2000 degrees per second, this is about 33 degrees per frame at 60 fps; angle
			// carries over between throws.
			angle = angle + 2000f * Time.deltaTime;
			childChild.transform.localEulerAngles = new Vector3(0, 0, angle);
		}
		else if (throwPhase.Equals("none"))
		{
		}
	}

}
