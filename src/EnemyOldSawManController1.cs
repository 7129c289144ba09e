/*
 * A saw-wielding enemy built on the base walk-and-catch logic. When base Update sets phase 1,
 * SetupPhase1 runs once: it tweens WristCircle to the player's hand circle over 0.5 s and
 * unparents it. Each frame in phase 1 the body keeps the x offset from the wrist that was taken in
 * Start. The tween's oncomplete, EndPhase1, sets phase 2, which stops this following.
 */
using UnityEngine;

public class EnemyOldSawManController1 : EnemyController
{
	public GameObject WristCircle;
	public GameObject LowerRightHandCircle;
	private GameObject Target;
	public AudioSource cutHeadSound;

	private bool setupPhase1 = false;
	private Vector2 differentPos;

	// Use this for initialization
	public override void Start()
	{
		base.Start();
		Target = GameManager.instance.PlayerController.handCircle;
		// The offset is body minus wrist, but Update reuses only its x, so the body trails the
		// wrist sideways and keeps its own height.
		differentPos = new Vector2 (transform.position.x - WristCircle.transform.position.x, transform.position.y - WristCircle.transform.position.y);
		this.deadType = 4;
	}

	// Update is called once per frame
	public override void Update()
	{
		base.Update();
		if (phase == 1)
		{
			if (!setupPhase1)
			{
				setupPhase1 = true;
				SetupPhase1();
			}
			transform.position = new Vector3(WristCircle.transform.position.x + differentPos.x, transform.position.y, transform.position.z);
		}
	}

	void EndPhase1()
	{
		Debug.Log("endPhase1");
		this.phase = 2;
	}

	public override void TriggerPlayDeadType()
	{
		GameManager.instance.PlayerController.PlayerPlayDeadType(this);
	}

	void SetupPhase1()
	{
		iTween.MoveTo(WristCircle, iTween.Hash(
			"position", Target.transform.position,
			"time", 0.5f,
			"easeType", iTween.EaseType.linear,
			"delay", 0.1f,
			"oncomplete", "EndPhase1",
			"oncompletetarget", gameObject));
		// Unparenting stops the body from dragging the wrist, since the body itself is placed from
		// the wrist each frame.
		WristCircle.transform.parent = null;
	}

	void EndKillingAction()
	{
		GameManager.instance.PlayerController.PlayDeadAnimation();
	}

	void PlayCutHeadSound()
	{
		Instantiate(cutHeadSound, Vector3.zero, Quaternion.identity);
	}

	public override void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag.Equals("Player"))
		{
			Debug.Log("Now start dead action");
		}
		else if (other.gameObject.tag.Equals("Head"))
		{
		}
	}

	public override void OnWristTriggerEnter2D(WristController wrist, Collider2D other)
	{
	}
}
