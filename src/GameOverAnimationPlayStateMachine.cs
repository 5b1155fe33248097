/*
 * Animator state behaviour that calls GameOverController.AnimationComplete when its state exits.
 */
using UnityEngine;

public class GameOverAnimationPlayStateMachine : StateMachineBehaviour {
  public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    SingletonMonoBehaviourFast<GameOverController>.Instance.AnimationComplete();
  }
}
