using UnityEngine;

public class SpriteMaskExample07DestroyBlood : MonoBehaviour
{

	private float startTime;
	
	public SpriteRenderer sr;
	// Use this for initialization
	void Start ()
	{
		startTime=Time.time;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Fades over 3 seconds: at 1.5 s alpha is 0.5, after 3 s destroyed.
		float delta=(Time.time-startTime)/3;
		
		if(delta>1)
		{
			enabled=false;
			Destroy(gameObject);
		}
		else
		{
			sr.color=new Color(1,1,1,1-delta);
		}
	}
}
