/*
 * Handlers on a child of the punching enemy. One forwards TriggerPlayDeadType to the parent
 * EnemyController. The others change the heart and hand sorting orders, turn on the player's blood
 * effects 3 and 4, and play the parent's grasp-heart sound.
 */
using UnityEngine;

public class EnemyOnePunchSubscript1 : MonoBehaviour
{
	public SpriteRenderer HeartRenderer;
	public SpriteRenderer HandRenderer;

	// Use this for initialization
	void Start()
	{
	}

	public void TriggerPlayDeadType()
	{
		GetComponentInParent<EnemyController>().TriggerPlayDeadType();
	}

	public void TriggerChangeOrderLayer()
	{
		HeartRenderer.sortingOrder = 20;
		GameManager.instance.PlayerController.bloodEffect4.SetActive(true);
	}

	public void TriggerChangeHandOrderLayer()
	{
		HandRenderer.sortingOrder = 0;
		GetComponentInParent<EnemyOnePunchManController1>().PlayGraspHeartSound();
	}

	public void TriggerChangeBloodEffect()
	{
		GameManager.instance.PlayerController.bloodEffect3.SetActive(true);
	}
	// Update is called once per frame
	void Update()
	{
		
	}
}
