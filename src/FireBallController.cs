/*
 * A fireball that is pushed along x by a force until it hits the player. It is then carried to the
 * player's x and held there, and after a delay it kills the player with dead type 6 and is pushed
 * up or down. The spawner calls Init to set the lane, and OnTriggerEnter2D switches it to the hit
 * state.
 */
using UnityEngine;

public class FireBallController : MonoBehaviour
{
	public ParticleSystem fireMid;
	public float speedX;
	private Rigidbody2D rigidBody;
	private bool isTop;
	private bool isHitPlayer = false;
	private bool allowBurn = false;
	private bool soundPlayed = false;
	// Use this for initialization
	void Start()
	{
		rigidBody = GetComponent<Rigidbody2D>();	
	}

	public void Init(bool isTop)
	{
		this.isTop = isTop;
	}
	private void AllowBurnTrue()
	{
		this.allowBurn = true;
	}
	// Update is called once per frame
	void Update()
	{
		if (!isHitPlayer)
		{
			if (isTop)
			{
				// Top-lane fireballs get 1.3 times the force; speedX 100 gives 130 × deltaTime.
				rigidBody.AddForce(new Vector2(speedX * 1.3f * Time.deltaTime, 0));
			} else
			{
				rigidBody.AddForce(new Vector2(speedX * Time.deltaTime, 0));
			}
		}
		else
		{
			this.fireMid.startSize = 2f;
			// After the hit the ball keeps pushing at double force until its x is at or below the
			// player's, then snaps to it.
			if (transform.position.x <= GameManager.instance.PlayerController.transform.position.x)
			{
				transform.position = new Vector3(GameManager.instance.PlayerController.transform.position.x, transform.position.y, 0);	 
				// Scheduled again on every frame in this state, so allowBurn becomes true 2
				// seconds after the first frame that reaches the player.
				Invoke("AllowBurnTrue", 2f);
				if (allowBurn)
				{
					// Runs on every frame once burning; soundPlayed makes the death sound play
					// only once.
					GameManager.instance.PlayerController.PlayerPlayDeadType(6);
					if (isTop)
					{
						// Top fireballs are pushed down and bottom ones up.
						rigidBody.AddForce(new Vector2(0, -1600.0f * Time.deltaTime));
					}
					else
					{
						rigidBody.AddForce(new Vector2(0, 1600.0f * Time.deltaTime));
					}
					if (!soundPlayed)
					{
						soundPlayed = true;
						GameManager.instance.PlayerController.dragonDeadthSound.Play();
					}
				}
			} else {
				rigidBody.AddForce(new Vector2(speedX * 2f * Time.deltaTime, 0));
			}
		}
		Vector3 minPos = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
		if (transform.position.x < minPos.x)
		{
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// The IsDead check stops a second contact from killing the player again.
		if (other.tag.Equals("Player") && other && !GameManager.instance.PlayerController.IsDead())
		{
			GameManager.instance.PlayerController.PlayerDeadNow();
			isHitPlayer = true;
		}
	}
}
