using UnityEngine;
using UnityEngine.UI;
using System;
using System.Timers;

public class ShotCircleController : MonoBehaviour {

	private float removeTime = 0.1f;
	private bool collided = false;

	private Renderer bloodRenderer;
	private SpriteRenderer[] renderers;	
	private CircleCollider2D circleCollider;
	private BoxCollider2D boxCollider;
	private BodyPartMaskController bodyPartMaskReference;
	private Vector2[] boxCorners = new Vector2[4];
	private Vector2[] circleCorners = new Vector2[4];
	private GameObject bloodEject;
	private SpriteRenderer spriteRenderer;
	private SpriteRenderer childSpriteRenderer;
	private Rigidbody2D rigidBody;
	private float damage;
	private float strength;
	private bool hideBloodSprite;

	public int gunType;

	private Material defaultMaterial = null;

	// Use this for initialization
	void Start () {			
	}
	
	public void Init (float damage, float strength, int gunType) {
		this.damage = damage;
		this.strength = strength;
		this.gunType = gunType;

		if (gunType == PlayerController.GUN_SHOTGUN) {
			transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		} else {
			transform.localScale = new Vector3 (0.2f, 0.2f, 0.2f);
		}
		collided = false;

		if (defaultMaterial == null) {
			defaultMaterial = new Material (Shader.Find ("Sprites/Default"));
		}

		if (spriteRenderer == null) {
			spriteRenderer = GetComponent<SpriteRenderer> ();
		}

		if (childSpriteRenderer == null) {
			childSpriteRenderer = transform.GetChild (0).GetComponent<SpriteRenderer> ();
		}

		bloodRenderer = spriteRenderer;	

		Invoke ("Remove", removeTime);

		if (renderers == null) {
			renderers = gameObject.GetComponentsInChildren<SpriteRenderer> ();
		}
		foreach (Renderer r in renderers) {
			r.enabled = false;
		}

		if (circleCollider == null) {
			circleCollider = GetComponent<CircleCollider2D> ();
		}
		circleCollider.enabled = true;

		if (boxCollider == null) {
			boxCollider = transform.GetChild (0).GetComponent<BoxCollider2D> ();
		}
		boxCollider.enabled = true;

		boxCorners [0] = new Vector2 (boxCollider.bounds.center.x - boxCollider.bounds.size.x * 0.5f, boxCollider.bounds.center.y - boxCollider.bounds.size.y * 0.5f);
		boxCorners [1] = new Vector2 (boxCollider.bounds.center.x - boxCollider.bounds.size.x * 0.5f, boxCollider.bounds.center.y + boxCollider.bounds.size.y * 0.5f);
		boxCorners [2] = new Vector2 (boxCollider.bounds.center.x + boxCollider.bounds.size.x * 0.5f, boxCollider.bounds.center.y - boxCollider.bounds.size.y * 0.5f);
		boxCorners [3] = new Vector2 (boxCollider.bounds.center.x + boxCollider.bounds.size.x * 0.5f, boxCollider.bounds.center.y + boxCollider.bounds.size.y * 0.5f);

		circleCorners [0] = new Vector2 (circleCollider.bounds.center.x - circleCollider.bounds.size.x * 0.5f, circleCollider.bounds.center.y - circleCollider.bounds.size.y * 0.5f);
		circleCorners [1] = new Vector2 (circleCollider.bounds.center.x - circleCollider.bounds.size.x * 0.5f, circleCollider.bounds.center.y + circleCollider.bounds.size.y * 0.5f);
		circleCorners [2] = new Vector2 (circleCollider.bounds.center.x + circleCollider.bounds.size.x * 0.5f, circleCollider.bounds.center.y - circleCollider.bounds.size.y * 0.5f);
		circleCorners [3] = new Vector2 (circleCollider.bounds.center.x + circleCollider.bounds.size.x * 0.5f, circleCollider.bounds.center.y + circleCollider.bounds.size.y * 0.5f);

		SpriteMaskingPart maskingPart = this.GetComponent<SpriteMaskingPart>();

		if (maskingPart != null)
			Destroy(maskingPart);

		hideBloodSprite = false;

		if (rigidBody == null) {
			rigidBody = GetComponent<Rigidbody2D> ();
		}
		rigidBody.WakeUp ();
	}

	public void SetBloodEject (GameObject blood) {
		bloodEject = blood;
	}

	private void Remove () {
		if (!collided) {
			this.gameObject.SetActive (false);
		}
	}

	void FixedUpdate () {
	}

	// Detect Collisions between the GameObjects with Colliders attached
	void OnTriggerEnter2D(Collider2D collider)
	{
		
		BodyPartMaskController bpController = collider.gameObject.GetComponent<BodyPartMaskController> ();
		if (collider.name.Equals ("BloodBox")) {
			Debug.Log ("Shot 0");
			hideBloodSprite = true;
			childSpriteRenderer.enabled = false;
			boxCollider.enabled = false;
		}
		else if (collider.tag.Equals("Body") && bpController && bpController.GetEnemyController() != null)
		{
			Debug.Log("Shot 1");
			bool isHead = bpController.IsHeadPart;
			int point = 0;
			if (isHead) {
				damage *= 2;
				point = 100;
			} else {
				point = 10;
			}
			if (bpController.GetEnemyController ().healthPoint > 0) {
				GameManager.instance.PlayerController.hitSound.Play ();
			} else {
				point = 1;
			}
			GameManager.instance.Score += point;
			GameManager.instance.ScoreText.text = "Score: " + GameManager.instance.Score;
			GameManager.instance.ScoreAnimator.SetTrigger("increase1");

			bpController.ShakeBodyPart(gunType);

			//if blood has its own mask						
			if (bpController.invertedMask != null) {				
				this.gameObject.AddComponent<SpriteMaskingPart>();
				circleCollider.enabled = false;
				rigidBody.Sleep ();
			
				SpriteMaskingComponent maskingComp = SpriteMask.getMaskingComponent(this.transform.GetChild(0));
				Destroy(maskingComp);	
				
				Renderer renderer = SpriteMask.getRenderer(this.transform.GetChild(0));
				Material[] mats = renderer.sharedMaterials;

				for (int j = 0; j < mats.Length; j++)
				{
					mats[j] = defaultMaterial;
				}
                #if (UNITY_WP8 || UNITY_WP8_1) && !UNITY_EDITOR
				var renderer_ = renderer as UnityEngine.Renderer;
				var m = renderer_ as MeshRenderer;
				if (m != null) {
					m.SetMaterialArray (mats);
				}
				var m2 = renderer_ as UnityEngine.SkinnedMeshRenderer;
				if (m2 != null) {
					m2.SetMaterialArray (mats);
				}
                #else					
                renderer.sharedMaterial = defaultMaterial;				
                #endif

                transform.parent = collider.transform;

                bodyPartMaskReference = bpController;
                if (bpController != null)
                {					
                    bpController.GetSpriteMask().updateSprites(this.transform.GetChild(0));				
					bpController.GetInvertedSpriteMask().updateSprites(this.transform);
				}				

				spriteRenderer.sortingOrder = bpController.GetInvertedMaskRenderer().sortingOrder - 1;
				childSpriteRenderer.sortingOrder = bpController.GetInvertedMaskRenderer().sortingOrder + 1;
				
				collided = true;

				if (!hideBloodSprite) {							
					if (collider.OverlapPoint (boxCorners [0]) && collider.OverlapPoint (boxCorners [1]) && collider.OverlapPoint (boxCorners [2]) &&
					   collider.OverlapPoint (boxCorners [3])) {
						//re-enable renderers
						foreach (Renderer r in renderers) {
							r.enabled = true;
						}
					} else {
						//this bullet out-ranged the box collider
						transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
						spriteRenderer.enabled = true;
						childSpriteRenderer.enabled = true;
						if (gunType == PlayerController.GUN_SHOTGUN) {
							
						} else {
							childSpriteRenderer.enabled = false;
							boxCollider.enabled = false;
						}
					}
				} else {
					spriteRenderer.enabled = true;
					if (gunType == PlayerController.GUN_SHOTGUN) {
						if (bpController.IsUpperPart) {
							if (bpController.CanCreateHole () && collider.OverlapPoint (circleCorners [0]) && collider.OverlapPoint (circleCorners [1]) && collider.OverlapPoint (circleCorners [2]) &&
							    collider.OverlapPoint (circleCorners [3])) {
								spriteRenderer.sortingOrder = bpController.GetInvertedMaskRenderer ().sortingOrder - 3;
								bpController.CreateHole ();
							}
						}
						else {
							spriteRenderer.sortingOrder = bpController.GetInvertedMaskRenderer ().sortingOrder - 3;
						}
					}
				}				
				
				bpController.GetEnemyController().Hit(this, damage, strength);
				bloodEject.SetActive(true);
				bloodEject.transform.position = this.transform.position;
			}			
			else	// Normal way
			{
				Debug.Log("Shot 2");
				if (gunType != PlayerController.GUN_SHOTGUN) {					
					collided = true;
					transform.parent = collider.transform;
					spriteRenderer.enabled = false;
					childSpriteRenderer.enabled = true;
					circleCollider.enabled = false;
					boxCollider.enabled = false;
					bpController.GetEnemyController ().Hit (this, damage, strength);
					bloodEject.SetActive (true);
					bloodEject.transform.position = this.transform.position;
				} else {					
					Remove ();
					spriteRenderer.enabled = false;
					childSpriteRenderer.enabled = false;
					collided = false;
					circleCollider.enabled = false;
					boxCollider.enabled = false;
					bpController.GetEnemyController ().Hit (this, damage, strength);
					bloodEject.SetActive (true);
					bloodEject.transform.position = this.transform.position;
				}
			}
			
			
		}
		else if (!collider.name.Equals ("ShotCirclePref1")){			
			Debug.Log("Shot 3");
		}
	}
}
