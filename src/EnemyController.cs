/*
 * Moves an enemy along x each frame, applies bullet hits, and kills the player on contact. Update
 * drives a phase integer that it copies to the animator: 0 while walking, 1 after catching the
 * player, -1 after a fatal hit, and -2 once the destroy countdown runs out. At -2 it plays a
 * sound, hides attached shot circles and schedules DestroyThis. Hit records every shot circle in a
 * shared list for RemoveShotCircles and lowers healthPoint, which Update reads. Start must run
 * before Update, because Update uses animator and collider2d.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyController : MonoBehaviour
{
	public float movingSpeedX;
	public float healthPoint;

	protected Animator animator;
	protected Collider2D collider2d;

	// Index for dying animation (see animator controller)
	public int deadType;
	// -1: hit by bullet, 1: hit player
	protected int phase;

	/// <summary>
	/// Working speed copied from movingSpeedX in Start and set to 0 on death or on catching the
	/// player; movingSpeedX keeps its value and still sets the knockback direction in Hit.
	/// </summary>
	protected float currentMovingSpeedX;
	protected bool playedSound = false;
	private int count = 0;
	private bool isDestroyed = false;

	/// <summary>
	/// Counts down only once health is at or below zero, and Hit adds 0.4 for each hit after death,
	/// so five more hits delay removal by 2 seconds.
	/// </summary>
	protected float currentDestroyTimeCount = DESTROY_TIME;

	protected List<ShotCircleController> listShotCircles = new List<ShotCircleController>();

	public const float DESTROY_TIME = 5.0f;

	// Use this for initialization
	public virtual void Start()
	{
		animator = GetComponentInChildren<Animator>();
		collider2d = GetComponent<BoxCollider2D>();

		currentMovingSpeedX = movingSpeedX;
	}

	public virtual void TriggerPlayDeadType()
	{
	}

	public virtual void Hit(ShotCircleController shot, float damage, float strength)
	{
		listShotCircles.Add(shot);
		if (!GameManager.instance.PlayerController.IsDead())
		{
			// Enemy deal with bullet collider here.
			healthPoint -= damage;
			// Knockback pushes against movingSpeedX: a positive speed gives -1, and zero or
			// negative gives +1. For example, strength 10 at 60 fps moves x by about 0.17.
			float impactDir = movingSpeedX > 0 ? -1 : 1;
			float modifiedStrength = strength * impactDir;
			transform.position = new Vector3(transform.position.x + modifiedStrength * Time.deltaTime, transform.position.y, transform.position.z);
			if (healthPoint <= 0)
			{
				gameObject.layer = LayerMask.NameToLayer("Fatality");
				currentMovingSpeedX = 0;
				collider2d.isTrigger = false;
				phase = -1;
			}
		}
		// This check sits outside the player-alive test, so hits after death still extend the
		// countdown even when the player is dead.
		if (healthPoint <= 0)
		{
			currentDestroyTimeCount += 0.4f;
		}
	}

	// Update is called once per frame
	public virtual void Update()
	{
		transform.position = new Vector3(transform.position.x + currentMovingSpeedX * Time.deltaTime, transform.position.y, transform.position.z);
		if (phase == 0 && healthPoint > 0)
		{
			if (!GameManager.instance.PlayerController.IsDead())
			{
				// Contact means the enemy's left edge has passed the player's right edge.
				if (collider2d.bounds.min.x < GameManager.instance.PlayerController.GetCollider2D().bounds.max.x)
				{
					float posX = GameManager.instance.PlayerController.GetCollider2D().bounds.max.x;
					// Places the enemy's collider so its left edge sits at the player's right
					// edge: centre = x + offset.x = posX + half width.
					float modifiedPosX = posX + collider2d.bounds.size.x * 0.5f - collider2d.offset.x;

					transform.position = new Vector3(modifiedPosX, transform.position.y, transform.position.z);
					currentMovingSpeedX = 0;
					phase = 1;
					GameManager.instance.PlayerController.PlayerDeadNow();

					// Moves the player the other way so the player's collider's right edge meets
					// the enemy's left edge.
					posX = collider2d.bounds.min.x;
					modifiedPosX = posX - GameManager.instance.PlayerController.GetCollider2D().bounds.size.x * 0.5f - GameManager.instance.PlayerController.GetCollider2D().offset.x;

					GameManager.instance.PlayerController.transform.position = new Vector3(modifiedPosX, GameManager.instance.PlayerController.transform.position.y, GameManager.instance.PlayerController.transform.position.z);
				}
			}
		}
		else if (phase == -2)
		{
			// Runs on every frame while phase stays -2, so DestroyThis is scheduled many times;
			// isDestroyed makes only the first call deactivate the object.
			Invoke("DestroyThis", 2.0f);
		}
		if (healthPoint <= 0)
		{
			currentDestroyTimeCount -= Time.deltaTime;
			// playedSound limits this block to one run; the 0.1 threshold ends the countdown just
			// short of zero.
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
	}

	public void RemoveShotCircles()
	{
		foreach (ShotCircleController circle in listShotCircles)
		{
			circle.gameObject.SetActive(false);
			circle.gameObject.transform.parent = null;
		}
	}

	public void DestroyThis()
	{
		if (!isDestroyed)
		{
			isDestroyed = true;
			gameObject.SetActive(false);
		}
	}

	public virtual void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag.Equals("Player"))
		{
			Debug.Log("OnTriggerEnter2D in base");
		}
	}

	public virtual void OnWristTriggerEnter2D(WristController wrist, Collider2D other)
	{
	}
}
