/*
 * Each time the animator state is entered, sets "idleIndex" to a random whole number from 0 to 4.
 */
using UnityEngine;

public class RandomizeIdles : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetInteger("idleIndex", Random.Range(0, 5));
    }
}
