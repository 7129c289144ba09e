using UnityEngine;
using System.Collections;

public class TestAnimationStateEvent : StateMachineBehaviour
{
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Needs an EnemyBossController on this object or a parent; entering this state clears its
		// attack flag.
		EnemyBossController boss = animator.gameObject.GetComponentInParent<EnemyBossController> ();
		boss.IsAttacking = false;
		Debug.Log ("OnStateEnter");
	}

	IEnumerator resetPos(float delay, Animator animator) {
		yield return new WaitForSeconds (delay);
		EnemyBossController boss = animator.gameObject.GetComponentInParent<EnemyBossController> ();
		boss.LeftKnife.ResetPosition ();
		boss.RightKnife.ResetPosition ();
	}
}
