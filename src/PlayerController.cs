/*
 * Drives the player character. Each frame Update reads keyboard and mouse on desktop, or touches
 * and button flags on mobile, then sets moveVector, jumps, aims the hand and fires through
 * createShotObject. That method takes circles from a pool and limits the rate per weapon.
 * FixedUpdate turns moveVector into a horizontal force. Guns are unlocked into listGuns by trigger
 * pickups and selected with switchGun. PlayerDeadNow stops input handling, and PlayerPlayDeadType
 * sets the animator's dead type, sprays blood from every registered body part for types 7 and 8,
 * and asks GameManager to restart once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using EZObjectPools;

public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Dead-type values passed to the animator; HidePlayerHead acts only on DEAD_CUT_HEAD.
	/// </summary>
	public const int DEAD_CUT_HEAD=1;
	public const int DEAD_CUT_UPPER_BODY=2;
	/// <summary>
	/// Gun ids used as keys by listGuns, switchGun, GetDamage and GetFireRate.
	/// </summary>
	public const int GUN_PISTOL=0;
	public const int GUN_MP5=1;
	public const int GUN_SHOTGUN=2;
	private float damage = 30.0f;
	private float strength = 1.0f;
	/// <summary>
	/// FixedUpdate multiplies this by moveVector and fixedDeltaTime, so at a 0.02 s step full input
	/// adds 16 units of force per physics step.
	/// </summary>
	private float movingSpeed = 800.0f;
	/// <summary>
	/// Unlocked gun ids; pickups append with Add, and switchGun ignores any id not in this list.
	/// </summary>
	[HideInInspector]public List<int> listGuns = new List<int>();

	public Transform leftHand;
	public Animator leftHandParent;
	public GameObject pistolShotCirclePref;
	public GameObject shotGunShotCirclePref;
	public GameObject neckCircle;
	public GameObject handCircle;
	public GameObject leftLowerHand;
	public GameObject headCircle;
	public GameObject headPosition;
	public GameObject headTop;
	public GameObject headBot;
	public GameObject eyeCircle;
	public GameObject upperBody;
    public GameObject largeBloodPrefab;
	public Collider2D headCollider;
	public GameObject bloodEffect1;
	public GameObject bloodEffect2;
	public GameObject bloodEffect3;
	public GameObject bloodEffect4;
	public GameObject bloodEffect5;
	public GameObject bloodEffect6;
	public GameObject bloodEffect7;
	public GameObject bloodEffect8;
	public GameObject gunPistol;
	public GameObject gunMp5;
	public GameObject gunShotGun;
	Animator gunPistolAnimator;
	Animator gunMp5Animator;
	Animator gunShotGunAnimator;
	public bool isInBossArea;
	/// <summary>
	/// Filled by each PlayerBodyPartController in its Start; PlayerPlayDeadType walks it to spawn
	/// blood.
	/// </summary>
	[HideInInspector]public List<PlayerBodyPartController> listBodyParts = new List<PlayerBodyPartController>();
	bool isShooting;
	public AudioSource deagleSound;
	public AudioSource mp5Sound;
	public AudioSource shotgunSound;
	public AudioSource hitSound;
	int countCircle;
	public EZObjectPool pistolShotCirclePool;
	// Use this for initialization
	void Start () {
		// Five shot circles are preallocated; createShotObject sets up a shot only when
		// TryGetNextObject returns one.
		pistolShotCirclePool = EZObjectPool.CreateObjectPool(pistolShotCirclePref, "shotCirclePool", 5, true, true, true);
		Debug.Log("PlayerController instantiate new pool" + pistolShotCirclePool);

		// The animator sits on the first child, so the child order under this object matters.
		animator = transform.GetChild(0).GetComponent<Animator> ();
		collider2d = GetComponent<BoxCollider2D> ();
		rigidBody = GetComponent<Rigidbody2D> ();
		thisTransform = transform;
		bloodSound = GetComponent<AudioSource> ();
		// The player survives scene loads, and restart reuses this object.
		DontDestroyOnLoad(gameObject);
		gunPistolAnimator = gunPistol.GetComponent<Animator> ();
		gunMp5Animator = gunMp5.GetComponent<Animator> ();
		gunShotGunAnimator = gunShotGun.GetComponent<Animator> ();

		// The pistol is unlocked at start and, being the only gun, becomes the active one.
		listGuns.Add(GUN_PISTOL);
		if (listGuns.Count==1) {
			switchGun(GUN_PISTOL);
		}
	}
	/// <summary>
	/// Hides the player, then after half a second restartDelay reactivates it, builds a new shot
	/// pool and moves it to the camera controller's start position.
	/// </summary>
	public void restart() {
		gameObject.SetActive (false);
		Invoke ("restartDelay", 0.5F);
	}
	private void restartDelay() {
		gameObject.SetActive (true);
		pistolShotCirclePool = EZObjectPool.CreateObjectPool(pistolShotCirclePref, "shotCirclePool", 5, true, true, true);
		transform.position = Camera.main.GetComponent<MyCameraController> ().StartPosition.position;
	}
	/// <summary>
	/// Damage per shot by gun id: 30 for the pistol and MP5, 170 for the shotgun, 10 for any other
	/// id.
	/// </summary>
	private float GetDamage(int currentWeapon) {
		if (currentWeapon==GUN_PISTOL) {
			return 30;
		}
		else if (currentWeapon==GUN_MP5) {
			return 30;
		}
		else if (currentWeapon==GUN_SHOTGUN) {
			return 170;
		}
		return 10;
	}
	/// <summary>
	/// Minimum seconds between shots; an id outside the three guns gets 10 s.
	/// </summary>
	private float GetFireRate(int currentWeapon) {
		if (currentWeapon==GUN_PISTOL) {
			return 0.1f;
		}
		else if (currentWeapon==GUN_MP5) {
			return 0.1f;
		}
		else if (currentWeapon==GUN_SHOTGUN) {
			return 0.5f;
		}
		return 10;
	}

	/// <summary>
	/// Debug overlay, drawn only while GameManager.ShowGui is true: button flags and shooting state
	/// at the bottom right, touch count and the second touch's phase at the top right.
	/// </summary>
	void OnGUI() {
		
		if (GameManager.instance.ShowGui == true) {
			int w = Screen.width, h = Screen.height;
			GUIStyle style = new GUIStyle ();
			Rect rect = new Rect (0, 0, w, h);
			style.alignment = TextAnchor.LowerRight;
			// Text scales with screen height; for example, 1080 px gives 1080 * 2 / 30 = 72 px.
			style.fontSize = h * 2 / 30;
			style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
			string text = string.Format ("leftdown: {0:s}, rightdown: {1:s}, isShooting {2:s}", leftDown, rightDown, isShooting);
			GUI.Label (rect, text, style);

			// touches
			rect = new Rect (0, 0, w, h);
			style = new GUIStyle ();
			style.alignment = TextAnchor.UpperRight;
			style.fontSize = h * 2 / 30;
			style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
			string touchText = string.Empty;
			if (Input.touchCount > 1) {
				touchText = Input.touches[1].phase.ToString ();
			}
			text = string.Format ("touchCount: {0:0}, phase1:{1:s}", Input.touchCount, touchText);
			GUI.Label (rect, text, style);
		}
	}
	/// <summary>
	/// Converts the button's local rect corner and size into world space and tests the point
	/// against that rect, so the point must be in the same space as the canvas's world coordinates.
	/// </summary>
	public static bool isPointerOver(RectTransform button, Vector2 point) {

		Vector3 buttonPos = button.TransformPoint(button.rect.x, button.rect.y, 0f);
		Vector3 buttonSize = button.TransformVector(button.rect.size);

		return new Rect(buttonPos.x, buttonPos.y, buttonSize.x, buttonSize.y).Contains(point);
	}
	/// <summary>
	/// Records the type and shows only the matching gun object, but only when the gun is in
	/// listGuns.
	/// </summary>
	public void switchGun(int type) {
		if (listGuns.Contains(type)) {
			currentGunType = type;
			gunPistol.SetActive (GUN_PISTOL == type);
			gunMp5.SetActive (GUN_MP5 == type);
			gunShotGun.SetActive (GUN_SHOTGUN == type);
			switch (type) {
			case GUN_PISTOL:
				gunPistol.SetActive (true);
				break;
			case GUN_MP5:
				gunMp5.SetActive (true);
				break;
			case GUN_SHOTGUN:
				gunShotGun.SetActive (true);
				break;
			}
		}
	}
	// Update is called once per frame
	void Update () {
		Vector2 mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		// Input is read only while alive; after death the else branch holds the body still and
		// clears every shooting flag.
		if (isDead == false) {
			rotateHand = false;
			if (GameManager.instance.IsMobilePlatform() == false) {
				if (isPointerOver (GameManager.instance.PanelButton, Input.mousePosition)) {
					Debug.Log ("click over button panel");
				}
				if (Input.GetKeyDown (KeyCode.Alpha1)) {
					this.switchGun(GUN_PISTOL);
				} else if (Input.GetKeyDown (KeyCode.Alpha2)) {
					this.switchGun(GUN_MP5);
				} else if (Input.GetKeyDown (KeyCode.Alpha3)) {
					this.switchGun(GUN_SHOTGUN);
				}
				// The jump repeats while the key is held but is gated by isJumping, which clears
				// only on touching a collider tagged ground.
				if (Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.W)) {
					if (isJumping == false) {
						isJumping = true;
						animator.SetBool ("jumping", true);
						rigidBody.AddForce (new Vector2 (0.0f, 800.0f));
						animator.SetInteger ("stand", 2);
					}
				}
				if (Input.GetKeyUp (KeyCode.DownArrow) || Input.GetKeyUp (KeyCode.S)) {
					animator.SetInteger ("stand", 0);
				}
                rotateHand = true;
				aimPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
                // The MP5 fires while the button is held, and the other guns only on the frame of
                // the press; createShotObject still enforces the fire rate.
                if (currentGunType == PlayerController.GUN_MP5) {
                    if (Input.GetMouseButton (0)) {
                        createShotObject (Camera.main.ScreenToWorldPoint (Input.mousePosition));
                    } else {
                        isShooting = false;
                    }
                } else {
                    if (Input.GetMouseButtonDown (0)) {
                        createShotObject (Camera.main.ScreenToWorldPoint (Input.mousePosition));
                    } else {
                        isShooting = false;
                    }
                }
				// Crouching zeroes horizontal input; releasing the key resets stand to 0 above.
				if (Input.GetKey (KeyCode.DownArrow) || Input.GetKey (KeyCode.S)) {
					animator.SetInteger ("stand", 1);
					moveVector = 0.0f;
				} else {
					moveVector = Input.GetAxis ("Horizontal");
				}
			} else {
				// Mobile input comes from the public leftDown, rightDown, upDown and downDown
				// flags rather than the keyboard.
				Debug.Log ("leftDown" + leftDown + ",rightDown " + rightDown);
				if (downDown) {
					animator.SetInteger ("stand", 1);
					moveVector = 0.0f;
                    if (InstructionFirstTime.instance) {                        
                        StartCoroutine(InstructionFirstTime.instance.ChangeToStep3 ());
                    }
				} else {
						animator.SetInteger ("stand", 0);
						// Right wins when both directions are held; once movedLeft and movedRight
						// are both set, the tutorial advances with ChangeToStep1.
						if (rightDown) {
							moveVector = 1.0f;
							movedLeft = true;
						} else if (leftDown) {
							moveVector = -1.0f;
							movedRight = true;
						} else {
							moveVector = 0.0f;
						}
                        if (movedLeft && movedRight) {
                            if (InstructionFirstTime.instance) {                        
                                StartCoroutine(InstructionFirstTime.instance.ChangeToStep1 ());
                            }
                        }
				}
				if (upDown && isJumping == false) {
					isJumping = true;
					animator.SetBool ("jumping", true);
					// Zeroing velocity before the impulse gives every jump the same height,
					// whatever the fall speed was.
					rigidBody.velocity = new Vector2 (0f, 0f);
					rigidBody.AddForce (new Vector2 (0.0f, 800.0f));
					animator.SetInteger ("stand", 2);
                    if (InstructionFirstTime.instance) {
                        StartCoroutine(InstructionFirstTime.instance.ChangeToStep2 ());
                    }
				}
				bool isTouchOverButtonPanel = false;
                bool isFiring = false;
				// Each touch outside the button panel aims and may fire; a touch on the panel only
				// marks that the panel is being held.
				foreach (Touch finger in Input.touches) {
					if (isPointerOver (GameManager.instance.PanelButton, finger.position) == false) {
                        if (currentGunType == PlayerController.GUN_MP5) {
                            isFiring = true;
                            createShotObject (Camera.main.ScreenToWorldPoint (finger.position));
                        } else {
                            if (finger.phase == TouchPhase.Began) {
                                isFiring = true;
                                createShotObject (Camera.main.ScreenToWorldPoint (finger.position));
                            } else {
                                isShooting = false;
                            }
                        }
						aimPoint = Camera.main.ScreenToWorldPoint (finger.position);
						rotateHand = true;
					} else {
						isTouchOverButtonPanel = true;
					}
				}
                if (!isFiring) {
                    isShooting = false;
                }
				// With no finger on the button panel, the button flags are cleared, so movement
				// and crouching stop.
				if (!isTouchOverButtonPanel) {
					leftDown = rightDown = downDown = false;
				}

			} 
			if (rotateHand) {
				float dx = aimPoint.x - leftHand.position.x;
				float dy = aimPoint.y - leftHand.position.y;
				// Hand angle in degrees toward the aim point; for example, dx = 1 and dy = 1 gives
				// 45.
				float angle = Mathf.Atan2 (dy, dx) * 180 / Mathf.PI;
				leftHand.eulerAngles = new Vector3 (0, 0, angle);
			}
			// The shotgun has its own arm parameter, and the other one is forced false so only one
			// arm animation plays.
			if (currentGunType==GUN_SHOTGUN) {
				leftHandParent.SetBool ("isShootingShotgun", isShooting);
				leftHandParent.SetBool ("isShooting", false);
			} else {
				leftHandParent.SetBool ("isShootingShotgun", false);
				leftHandParent.SetBool ("isShooting", isShooting);
			}
			// Only the animator of the gun currently active in the hierarchy is updated.
			if (gunPistolAnimator.gameObject.activeInHierarchy) {
				gunPistolAnimator.SetBool ("isShooting", isShooting);
			}
			if (gunMp5Animator.gameObject.activeInHierarchy) {
				gunMp5Animator.SetBool ("isShooting", isShooting);
			}
			if (gunShotGunAnimator.gameObject.activeInHierarchy) {
				gunShotGunAnimator.SetBool ("isShooting", isShooting);
			}
			animator.SetFloat ("movingSpeed", moveVector);
		} else {
			moveVector = 0.0f;
			rigidBody.velocity = new Vector2 (0f, 0f);
			// A large gravity scale makes the dead body drop fast, while velocity is zeroed every
			// frame.
			rigidBody.gravityScale = 50f;
			leftHandParent.SetBool ("isShootingShotgun", false);
			leftHandParent.SetBool ("isShooting", false);
			gunPistolAnimator.SetBool ("isShooting", false);
			gunMp5Animator.SetBool ("isShooting", false);
			gunShotGunAnimator.SetBool ("isShooting", false);
		}
	}

	/// <summary>
	/// Walking force is applied only when not jumping, so in the air the body keeps its momentum.
	/// </summary>
	void FixedUpdate() {
		if (isJumping==false) {
			rigidBody.AddForce (new Vector2 (moveVector * movingSpeed * Time.fixedDeltaTime, 0.0f));
		}
	}

	public bool IsDead() {		
		return isDead;
	}
	public Collider2D GetCollider2D() {
		return collider2d;
	}
	private void createShotObject(Vector2 pos) {
		// Rate limit: with the shotgun's 0.5 s, a shot at 1.0 s followed by a tap at 1.2 s gives
		// 0.2 < 0.5, so the tap is ignored.
		if (Time.time - lastTimeFired >= GetFireRate (currentGunType)) {
			isShooting = true;
			lastTimeFired = Time.time;
			GameObject obj;
			// The circle is placed at z = -1; lastTimeFired and isShooting are already updated
			// even if the pool returns nothing.
			if (pistolShotCirclePool.TryGetNextObject (new Vector3 (pos.x, pos.y, -1f), Quaternion.identity, out obj)) {
				ShotCircleController shotCircleController = obj.GetComponent<ShotCircleController> ();
				GameManager.instance.touchCircle.transform.position = pos;
				GameManager.instance.touchCircleRenderer.color = new Color (1, 1, 1, 0.8f);
				shotCircleController.Init (GetDamage (currentGunType), this.strength, currentGunType);


	
				// The shared blood-eject sprite is flipped when the target is at or to the left of
				// the player.
				bool targetOnLeft = pos.x - thisTransform.position.x <= 0;
				shotCircleController.SetBloodEject (GameManager.instance.bloodEject);
				GameManager.instance.bloodEject.GetComponent<SpriteRenderer> ().flipX = targetOnLeft;
				countCircle++;
				SpriteRenderer spriteRenderer = obj.GetComponent<SpriteRenderer> ();
				spriteRenderer.sortingLayerName = "Body";
				if (currentGunType == PlayerController.GUN_PISTOL) {
					deagleSound.Play ();
				} else if (currentGunType == PlayerController.GUN_MP5) {
					// Each MP5 shot clones the audio source so rapid shots overlap; each clone is
					// destroyed after its clip length.
					AudioSource newSound = Instantiate(mp5Sound, transform.position, Quaternion.identity); 
					newSound.Play(); 
					Destroy(newSound.gameObject, newSound.clip.length);
				} else if (currentGunType == PlayerController.GUN_SHOTGUN) {
					shotgunSound.Play ();
				}

                if (InstructionFirstTime.instance) {                        
                    InstructionFirstTime.instance.HideShootInstruction ();
                }
			}
		}

	}
	public void HidePlayerHead(int deadType) {
		if (deadType==DEAD_CUT_HEAD) {
			headCollider.gameObject.SetActive (false);
		}
	}
	public void OnHeadTriggerEnter2D(PlayerHeadController head, Collider2D other) {
	}
	public void PlayDeadAnimation() {
		this.animator.SetInteger ("deadType", this.deadType);
	}
	/// <summary>
	/// Marks the player dead so Update stops reading input; deadType itself is set by
	/// PlayerPlayDeadType.
	/// </summary>
	public void PlayerDeadNow() {
		this.rigidBody.velocity = new Vector2 (0.0f, 0.0f);
		this.isDead = true;
		this.animator.SetBool ("isDead", this.isDead);
		this.leftHand.eulerAngles = new Vector3 (0, 0, 0);
	}
	public void PlayerPlayDeadType(EnemyController controller) {
		PlayerPlayDeadType (controller.deadType);
	}
	/// <summary>
	/// Non-positive types are logged and not applied, yet the restart below is still requested.
	/// </summary>
	public void PlayerPlayDeadType(int deadType) {
		if (deadType<=0) {
			Debug.LogError ("Error unkown deadType");
		} else {
			this.deadType = deadType;
			this.animator.SetInteger ("deadType", this.deadType);
			switch (deadType) {
			case 7:
			case 8:
				{
					// Types 7 and 8 spawn a large blood prefab at every registered body part and
					// play the blood sound once.
					foreach (PlayerBodyPartController part in listBodyParts) {
						part.AddBloodEffect (largeBloodPrefab);
					}
					bloodSound.Play ();
				}
				break;
			}
		}
		// restartSceneAfterDead makes GameManager.RestartDelay run only once, however often this
		// method is called.
		if (!restartSceneAfterDead) {
			restartSceneAfterDead = true;
			GameManager.instance.RestartDelay ();
		}
	}
		void OnCollisionEnter2D(Collision2D other) {
			// Landing on a ground-tagged collider re-enables jumping and walking force.
			if (other.gameObject.tag.Equals ("ground")) {
				isJumping = false;
				animator.SetBool ("jumping", false);
			}
		}
	void OnTriggerEnter2D(Collider2D other) {
        // Pickups are matched by object name; the gun is unlocked and equipped, then the pickup is
        // hidden and reported to GameManager.
        if (other.name.Equals("GunMp5")) {
			listGuns.Add (GUN_MP5);
			switchGun (GUN_MP5);
			other.gameObject.SetActive (false);
			GameManager.instance.AddGun (GUN_MP5);
		} else if (other.name.Equals("GunShotGun")) {
			listGuns.Add(GUN_SHOTGUN);
			switchGun (GUN_SHOTGUN);
			other.gameObject.SetActive (false);
			GameManager.instance.AddGun (GUN_SHOTGUN);
		}
	}
	public bool rotateHand;
	public bool isJumping;
	public int currentGunType;
	float lastTimeFired;
	public bool touchUI;
	bool restartSceneAfterDead;
	bool movedLeft;
	bool movedRight;
	bool jumped;
	bool crouched;
	/// <summary>
	/// Button state for the mobile branch of Update; cleared there whenever no touch is over the
	/// button panel.
	/// </summary>
	public bool leftDown;
	public bool rightDown;
	public bool upDown;
	public bool downDown;
    bool isDead;
	/// <summary>
	/// Set by PlayerPlayDeadType and read by PlayerBodyPartController to choose how each part
	/// breaks apart.
	/// </summary>
	[HideInInspector]public int deadType;
	float moveVector;
	public AudioSource dragonDeadthSound;
	[HideInInspector] public Animator animator;
	Collider2D collider2d;
	//gravity stuff 
	Rigidbody2D rigidBody;
	//cache our transform
	Transform thisTransform;
	AudioSource bloodSound;
	Vector3 aimPoint;
}
