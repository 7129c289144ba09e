using UnityEngine;

/// <summary>
/// Animation event receiver that forwards the hand grab and death trigger to the controller in its
/// parents.
/// </summary>
public class EnemyVestManSubscript1 : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	public void TriggerPlayDeadType()
	{
		GetComponentInParent<EnemyController>().TriggerPlayDeadType();
	}

	public void TriggerGraspPlayerHand()
	{
		GetComponentInParent<EnemyVestManController1>().GetPlayerHand();
	}
	// Update is called once per frame
	void Update()
	{
		
	}
}
