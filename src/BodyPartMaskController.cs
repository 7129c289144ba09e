using UnityEngine;

/// <summary>
/// On each enemy body part: tells shots which part was hit, gives the part's masks, and nudges the
/// part when shot.
/// </summary>
public class BodyPartMaskController : MonoBehaviour
{
	public bool IsHeadPart;
	public bool IsUpperPart;
	// The blood mask of this part; null where it has none.
	public SpriteMask invertedMask;

	private bool hasHole = false;

	public EnemyController GetEnemyController()
	{
		return GetComponentInParent<EnemyController>();
	}

	public SpriteMask GetSpriteMask()
	{
		return GetComponent<SpriteMask>();
	}

	public SpriteMask GetInvertedSpriteMask()
	{
		return invertedMask;
	}

	public SpriteRenderer GetInvertedMaskRenderer()
	{
		return invertedMask.GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Moves the part a little along x and back; the shotgun pushes it farther.
	/// </summary>
	public void ShakeBodyPart(int gunType)
	{
		float x = gunType == PlayerController.GUN_SHOTGUN ? 0.1f : 0.03f;
		iTween.MoveBy(gameObject, iTween.Hash("x", x, "time", 0.05f, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveBy(gameObject, iTween.Hash("x", -x, "time", 0.05f, "delay", 0.05f, "easetype", iTween.EaseType.easeInOutQuad));
	}

	// Only one shotgun hole is made per part.
	public bool CanCreateHole()
	{
		return !hasHole;
	}

	public void CreateHole()
	{
		hasHole = true;
	}
}
