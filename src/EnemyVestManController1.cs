/*
 * An enemy with the shared wrist catch: when base Update sets phase 1, SetupPhase1 runs once to
 * tween WristCircle to the player's hand circle over 0.5 s and unparent it. The body follows the
 * wrist's x, and EndPhase1 sets phase 2. GetPlayerHand attaches the player's leftLowerHand to
 * LowerRightHandCircle, shows two blood effects and plays this object's AudioSource.
 */
using UnityEngine;

public class EnemyVestManController1 : EnemyController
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
		differentPos = new Vector2 (transform.position.x - WristCircle.transform.position.x, transform.position.y - WristCircle.transform.position.y);
		// Index 3 is the same deadType the punching enemy uses.
		this.deadType = 3;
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
			// Only x follows the wrist; y stays where base Update left it.
			transform.position = new Vector3(WristCircle.transform.position.x + differentPos.x, transform.position.y, transform.position.z);
		}
	}

	void EndPhase1()
	{
		Debug.Log("endPhase1");
		this.phase = 2;
	}

	public void GetPlayerHand()
	{
		// Reparenting and then zeroing localPosition pins the hand to the circle's origin. The
		// 100° local z rotation turns it relative to the circle, and it then moves with
		// LowerRightHandCircle.
		GameManager.instance.PlayerController.leftLowerHand.transform.parent = LowerRightHandCircle.transform;
		GameManager.instance.PlayerController.leftLowerHand.transform.localPosition = new Vector3(0, 0, 0);
		GameManager.instance.PlayerController.leftLowerHand.transform.localEulerAngles = new Vector3(0, 0, 100);
		GameManager.instance.PlayerController.bloodEffect1.SetActive(true);
		GameManager.instance.PlayerController.bloodEffect2.SetActive(true);
		GetComponent<AudioSource>().Play();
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
