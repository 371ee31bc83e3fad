/*
 * Hides the animated GameObject once the Animator leaves whichever state this behaviour is
 * attached to.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyStateBehaviour : StateMachineBehaviour
{

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SetActive(false);
    }
}
