/*
 * Follows the player horizontally, easing toward a point 3 units ahead. The x position is clamped
 * so the view stays between the right edge of BeginScene and the left edge of EndScene.
 * setMinXAndY raises the left limit and pans there over 2 s, and Update stops moving the camera
 * until that pan completes.
 */
using UnityEngine;

public class MyCameraController : MonoBehaviour
{
	
	public float xMargin = 1.5f;
	public float yMargin = 1.5f;
	public float xSmooth = 1.5f;
	public float ySmooth = 1.5f;
	public Transform StartPosition;

	private Vector2 maxXAndY;
	private Vector2 minXAndY;
	private bool isBlockingCamera = false;

	void Awake()
	{
		// Objects named "BeginScene" and "EndScene", each with a BoxCollider2D, must be in the
		// scene.
		float beginSceneMaxX = GameObject.Find("BeginScene").GetComponent<BoxCollider2D>().bounds.max.x;
		float endSceneMinX = GameObject.Find("EndScene").GetComponent<BoxCollider2D>().bounds.min.x;
		float cameraHeight = 2f * GetComponent<Camera>().orthographicSize;
		float cameraWidth = cameraHeight * GetComponent<Camera>().aspect;

		// The centre stays half a view width inside the edge. For example, an edge at 0 with a
		// 17.78-wide view gives a minimum x of 8.89.
		minXAndY.x = beginSceneMaxX + cameraWidth * 0.5f;
		maxXAndY.x = endSceneMinX - cameraWidth * 0.5f;
	} 

	public void setMinXAndY(Vector2 v)
	{
		minXAndY = v;
		isBlockingCamera = true;
		// Only v.x affects the camera, both as the new left limit and as the pan target.
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.position.x, "to", v.x, "time", 2.0f, "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "oncomplete", "oncomplete", "easetype", iTween.EaseType.linear));
	}

	void oncomplete()
	{
		isBlockingCamera = false;
	}

	void tweenOnUpdateCallBack(float newValue)
	{
		transform.position = new Vector3(newValue, transform.position.y, transform.position.z);
	}

	void Start()
	{
	}

	bool CheckXMargin()
	{
		return Mathf.Abs(transform.position.x - GameManager.instance.PlayerController.transform.position.x) > xMargin;
	}

	bool CheckYMargin()
	{
		return Mathf.Abs(transform.position.y - GameManager.instance.PlayerController.transform.position.y) > yMargin;
	}

	void Update()
	{
		float targetX = transform.position.x;
		float targetY = transform.position.y;

		if (GameManager.instance.PlayerController && GameManager.instance.PlayerController.gameObject.activeInHierarchy)
		{
			// Aims 3 units ahead of the player; the smoothing step scales with the frame time.
			targetX = Mathf.Lerp(transform.position.x, GameManager.instance.PlayerController.transform.position.x + 3f, xSmooth * Time.deltaTime);
		}

		targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);

		// While the pan tween runs, the follow target is computed but not applied.
		if (!isBlockingCamera)
		{
			transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
		}
	}

}
