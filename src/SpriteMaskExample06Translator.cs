/*
 * Swings target around its starting local position by sin(time)·(max-min), so it moves ±(max-min),
 * not between min and max.
 */
using UnityEngine;

public class SpriteMaskExample06Translator : MonoBehaviour
{
	public Transform target;
	public Vector2 min;
	public Vector2 max;
	
	private Vector2 basePosition;
	private Vector2 deltaPosition;
	
	void Start()
	{
		basePosition=target.localPosition;
		deltaPosition=max-min;
	}
	
	void Update()
	{
		float a=Mathf.Sin(Time.time);
		Vector2 delta=deltaPosition;
		delta.Scale(new Vector2(a,a));
		// Assigning a Vector2 sets local z to 0.
		target.localPosition=basePosition+delta;
	}
}
