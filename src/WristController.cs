using UnityEngine;

/// <summary>
/// Passes wrist trigger contacts to the enemy controller set in the inspector.
/// </summary>
public class WristController : MonoBehaviour
{
	public EnemyController enemyController1;
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		enemyController1.OnWristTriggerEnter2D(this, other);
	}
}
