/*
 * A monk enemy that wanders inside the right half of the camera view and launches timed fireball
 * and lightning attacks instead of walking at the player. Its Update replaces the base version: it
 * repeats the base death countdown and adds a falling Rigidbody2D once on death. Wandering
 * switches between "towarded", which picks a target, and "towarding", which tweens there; the
 * tween's oncomplete, onMovingTowarded, switches it back. Every 3 seconds it rolls an attack and
 * starts a coroutine that spawns it after a delay.
 */
using UnityEngine;
using System.Collections;

public class EnemyMonkController1 : EnemyController
{
	public GameObject LowerRightHandCircle;
	public GameObject fireBasePrefab;
	public GameObject lightningPrefab;
	public GameObject auraEffect;
	private GameObject Target;
	public AudioSource cutHeadSound;
	private AudioSource monkSound;

	private bool setupPhase1 = false;
	private Vector2 differentPos;
	private string movingPhase = "towarded";
	// top 1.2, bottom - 1.75
	private float fireTopYPosition;
	private float fireBotYPosition;

	private Vector3 towardPosition;

	private float timeCount;
	private int attack;

	private bool isAddedRigidBody = false;

	// Use this for initialization
	public override void Start()
	{
		base.Start();
		Target = GameManager.instance.PlayerController.handCircle;
		monkSound = GetComponent<AudioSource>();
		this.deadType = 6;
		fireTopYPosition = 1.2f;
		fireBotYPosition = -1.75f;
	}

	/// <summary>
	/// Shotgun shots deal 1.5 times damage here, e.g. 10 becomes 15, before the shared hit
	/// handling runs.
	/// </summary>
	public override void Hit(ShotCircleController shot, float damage, float strength)
	{
		if (shot.gunType == PlayerController.GUN_SHOTGUN)
		{
			damage = damage * 1.5f;
		}

		base.Hit(shot, damage, strength);
	}

	public void onMovingTowarded()
	{
		movingPhase = "towarded";
	}

	// Update is called once per frame
	public override void Update()
	{
		// The death countdown is repeated here because base.Update is never called.
		if (this.healthPoint <= 0)
		{
			if (!isAddedRigidBody)
			{
				// Die Now
				monkSound.Stop();
				isAddedRigidBody = true;
				this.collider2d.enabled = true;
				this.collider2d.isTrigger = false;

				// Added once on death so the body falls with gravityScale 5. The collider is made
				// solid and reshaped to height 1.3 at offset y 0.2, and any running iTween move on
				// the object is stopped.
				Rigidbody2D body = gameObject.AddComponent<Rigidbody2D>();
				body.interpolation = RigidbodyInterpolation2D.Interpolate;
				body.gravityScale = 5;
				this.collider2d.offset = new Vector2(this.collider2d.offset.x, 0.2f);
				(this.collider2d as BoxCollider2D).size = new Vector2((this.collider2d as BoxCollider2D).size.x, 1.3f);
				iTween.Stop(gameObject);
				Destroy(auraEffect);
			}

			currentDestroyTimeCount -= Time.deltaTime;
			if ((currentDestroyTimeCount < 0.1) && (!playedSound))
			{
				phase = -2;

				GameManager.instance.EnemyDestroySound.Play();
				playedSound = true;
				Debug.Log("Play destroy sound");
				RemoveShotCircles();
			}
		}

		animator.SetInteger("phase", phase);
		// The animator receives phase 1 for this frame, then phase returns to 0 so wandering and
		// attacks go on.
		if (phase == 1)
		{
			phase = 0;
		}
		// Phase 0 is the only active state. After a fatal hit, Hit sets -1, so wandering and
		// attacks stop until the countdown sets -2.
		if (phase == 0)
		{
			if (movingPhase.Equals("towarded"))
			{
				// The integer Random.Range gives 0 to 9, so each frame has a 30% chance of trying
				// to pick a new spot.
				if (Random.Range(0, 10) < 3)
				{
					// Tries up to 10 random points for one in the right half of the camera view;
					// when none lands there the monk keeps its spot and picks again later.
					for (int tries = 0; tries < 10; tries++)
					{
						towardPosition = transform.position + new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), 0);
						Vector3 viewMin = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
						Vector3 viewMax = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
						Vector3 viewCentre = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
						if (towardPosition.x < viewCentre.x || towardPosition.y < viewMin.y ||
							towardPosition.x > viewMax.x || towardPosition.y > viewMax.y)
							continue;
						movingPhase = "towarding";
						break;
					}
				}
			}
			else if (movingPhase.Equals("towarding"))
			{
				// Called on every frame in "towarding" until the tween's oncomplete runs
				// onMovingTowarded and resets the state to "towarded".
				iTween.MoveTo(gameObject, 
					iTween.Hash("position", towardPosition,
					"time", 2f,
					"easeType", iTween.EaseType.easeOutQuad,
					"delay", 0.1f,
					"oncomplete", "onMovingTowarded",
					"oncompletetarget", gameObject));
			}

			timeCount += Time.deltaTime;
			// Subtracting 3 instead of zeroing keeps the remainder; 3.02 leaves 0.02 toward the
			// next roll.
			if (timeCount > 3f)
			{
				timeCount -= 3f;
				// 30% chance of lightning (3); the other 70% is split by a 0-or-1 roll, about 35%
				// each for the top (1) and bottom (2) fireball.
				if (Random.Range(0, 10) < 3)
				{
					attack = 3;
				}
				else if (Random.Range(0, 2) == 0)
				{
					attack = 1;
				}
				else
				{
					attack = 2;
				}

				if (attack == 1)
				{
					animator.SetInteger("attack", attack);

					// The fireball starts at the monk's x but at a fixed lane height: 1.2 for top,
					// -1.75 for bottom.
					StartCoroutine(AttackFireBall(true, new Vector3(transform.position.x, fireTopYPosition, 0)));
				}
				else if (attack == 2)
				{
					animator.SetInteger("attack", attack);

					StartCoroutine(AttackFireBall(false, new Vector3(transform.position.x, fireBotYPosition, 0)));
				}
				else if (attack == 3)
				{
					animator.SetInteger("attack", attack);
					// Aims at the player's x at roll time, at fixed y 0.63; the lightning appears
					// there 2 seconds later.
					StartCoroutine(AttackLightning(new Vector3(GameManager.instance.PlayerController.transform.position.x, 0.63f, 0)));
				}
			}
		}
		else if (phase == -2)
		{
			Invoke("DestroyThis", 2f);
		}
	}

	public void resetAttack()
	{
		animator.SetInteger("attack", 0);
	}

	IEnumerator AttackFireBall(bool isTop, Vector3 pos)
	{
		yield return new WaitForSeconds(0.6f);

		GameObject obj = Instantiate(fireBasePrefab, pos, Quaternion.identity);
		obj.GetComponent<FireBallController>().Init(isTop);
	}

	IEnumerator AttackLightning(Vector3 position)
	{
		yield return new WaitForSeconds(2f);
		Instantiate(lightningPrefab, position, Quaternion.identity);
	}

	void EndPhase1()
	{
		Debug.Log("endPhase1");
		this.phase = 2;
	}

	/// <summary>
	/// Moves the player's leftLowerHand under LowerRightHandCircle with zero local position and a
	/// 100° z rotation, so the hand then moves with that circle.
	/// </summary>
	public override void TriggerPlayDeadType()
	{
		GameManager.instance.PlayerController.PlayerPlayDeadType(this);
		GameManager.instance.PlayerController.leftLowerHand.transform.parent = LowerRightHandCircle.transform;
		GameManager.instance.PlayerController.leftLowerHand.transform.localPosition = new Vector3(0, 0, 0);
		GameManager.instance.PlayerController.leftLowerHand.transform.localEulerAngles = new Vector3(0, 0, 100);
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
