using UnityEngine;

/// <summary>
/// Boss that throws its two knives at the player in turn. TestAnimationStateEvent on its idle state
/// clears IsAttacking, which allows the next throw.
/// </summary>
public class EnemyBossController : EnemyController
{
	public bool IsAttacking;
	public LeftBossKnifeController LeftKnife;
	public RightBossKnifeController RightKnife;

	private bool throwRight = false;

	// Update is called once per frame
	public override void Update()
	{
		// Like the monk, the boss leaves out the shared contact kill (its knives kill); the shared
		// countdown and removal run once its health is gone.
		if (healthPoint <= 0)
		{
			base.Update();
		}
		if (healthPoint > 0 && !GameManager.instance.PlayerController.IsDead() && !IsAttacking)
		{
			IsAttacking = true;
			animator.SetTrigger("attack");
			Vector3 target = GameManager.instance.PlayerController.transform.position;
			if (throwRight)
			{
				RightKnife.Throw(Random.Range(1, 3), this, target);
			}
			else
			{
				LeftKnife.Throw(Random.Range(1, 3), this, target);
			}
			throwRight = !throwRight;
		}
	}
}
