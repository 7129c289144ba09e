/*
 * Squashes target sinusoidally: x scale 1-a, y scale 1+a, a within ±0.2.
 */
using UnityEngine;

public class SpriteMaskExample06Scaller : MonoBehaviour
{
	public Transform target;
	
	void Update()
	{
		float a=0.2f*Mathf.Sin(Time.time);
		target.localScale=new Vector3(1-a,1+a,0);
	}
}
