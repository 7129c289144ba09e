// Small working replacement for the asset-store sprite mask package, written from its callers; it belongs with the renderer stand-in: nothing is drawn.
using UnityEngine;

public class SpriteMaskingComponent : MonoBehaviour
{
}

public class SpriteMask : SpriteMaskingComponent
{
	public static SpriteMaskingComponent getMaskingComponent(Transform t)
	{
		return t.GetComponent<SpriteMaskingComponent>();
	}

	public static Renderer getRenderer(Transform t)
	{
		return t.GetComponent<Renderer>();
	}

	// Puts every renderer under t under this mask.
	public void updateSprites(Transform t)
	{
		foreach (Renderer r in t.GetComponentsInChildren<Renderer>())
		{
			SpriteMaskingPart part = r.GetComponent<SpriteMaskingPart>();
			if (part == null)
				part = r.gameObject.AddComponent<SpriteMaskingPart>();
			part.mask = this;
		}
	}
}

public class SpriteMaskingPart : SpriteMaskingComponent
{
	public SpriteMask mask;
}
