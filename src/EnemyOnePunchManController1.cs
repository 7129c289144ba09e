/*
 * A punching enemy with the shared wrist catch: when base Update sets phase 1, WristCircle is
 * tweened to the player's hand circle over 0.5 s, the body follows the wrist's x, and EndPhase1
 * sets phase 2. In phase 0 it also gives the animator a "random" integer of 1 or 2 while the
 * player touches outside the button panel or holds the left mouse button. Otherwise the value is
 * 0.
 */
using UnityEngine;

public class EnemyOnePunchManController1 : EnemyController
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
			transform.position = new Vector3(WristCircle.transform.position.x + differentPos.x, transform.position.y, transform.position.z);
		}

		// On mobile, phases other than 0 leave "random" unchanged, while on desktop the else
		// branch resets it to 0.
		if (GameManager.instance.isMobilePlatform)
		{
			if (this.phase == 0)
			{
				bool pressed = false;
				foreach (Touch t in Input.touches)
				{
					// A touch counts only when it is not over PanelButton, and one such touch is
					// enough.
					if (!PlayerController.isPointerOver(GameManager.instance.PanelButton, t.position))
					{
						pressed = true;
					}
				}
				if (pressed)
				{
					// The integer Random.Range excludes the upper bound, so this gives 1 or 2,
					// rolled again on every frame the press lasts.
					animator.SetInteger("random", Random.Range(1, 3));
				}
				else
				{
					animator.SetInteger("random", 0);
				}
			}
		}
		else if (this.phase == 0 && Input.GetMouseButton(0))
		{
			animator.SetInteger("random", Random.Range(1, 3));
		}
		else
		{
			animator.SetInteger("random", 0);
		}

	}

	void EndPhase1()
	{
		Debug.Log("endPhase1");
		this.phase = 2;
	}

	public void PlayGraspHeartSound()
	{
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
