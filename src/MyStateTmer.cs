/*
 * When its animator state exits, finds the object named RewardedVideo and declines the video offer
 * through OnNo.
 */
using UnityEngine;

public class MyStateTmer : StateMachineBehaviour
{   
   override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject.Find("RewardedVideo").GetComponent<RewardedVideoManger>().OnNo();
    }
}
