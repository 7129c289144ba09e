/*
 * A witch enemy whose catch aims at the player's neck circle. When base Update sets phase 1,
 * SetupPhase1 runs once and tweens Wrist there over 2 s, moving Wrist under the body's own parent.
 * Each frame the body keeps its start offset from the wrist on both x and y. EndPhase1 hides the
 * player's head and sets the animator's killPlayer flag but leaves phase at 1, so the body keeps
 * following the wrist.
 */
using UnityEngine;

public class EnemyWitchController1 : EnemyController
{
	public GameObject Wrist;
	private GameObject Target;
	public AudioSource cutHeadSound;

	private bool setupPhase1 = false;
	private Vector2 differentPos;

	// Use this for initialization
	public override void Start()
	{
		base.Start();
		Target = GameManager.instance.PlayerController.neckCircle;
		differentPos = new Vector2 (transform.position.x - Wrist.transform.position.x, transform.position.y - Wrist.transform.position.y);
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
			transform.position = new Vector3(Wrist.transform.position.x + differentPos.x, Wrist.transform.position.y + differentPos.y, transform.position.z);
		}
	}

	void EndPhase1()
	{
		// deadType is not set in this class's Start, so it keeps the value on the component.
		GameManager.instance.PlayerController.HidePlayerHead(deadType);
		animator.SetBool("killPlayer", true);
		Debug.Log("endPhase1");
	}

	public override void TriggerPlayDeadType()
	{
		GameManager.instance.PlayerController.PlayerPlayDeadType(this);
	}

	void SetupPhase1()
	{
		iTween.MoveTo(Wrist, iTween.Hash(
			"position", Target.transform.position,
			"time", 2,
			"easeType", iTween.EaseType.linear,
			"delay", 0.1f,
			"oncomplete", "EndPhase1",
			"oncompletetarget", gameObject));
		// Making Wrist a sibling of the body stops the body, which is placed from the wrist, from
		// also carrying it.
		Wrist.transform.parent = transform.parent;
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
