/*
 * Animator state behaviour that calls ReadyController.AnimationComplete when its state exits.
 */
using UnityEngine;

public class ReadyAnimationPlayStateMachine : StateMachineBehaviour {
  public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    SingletonMonoBehaviourFast<ReadyController>.Instance.AnimationComplete();
  }
}
