/*
 * Animator state behaviour that tells the CharacterHomeUIController singleton the left swipe
 * finished when its state exits.
 */
using UnityEngine;

public class CharacterHomeUILeftSwipeChangeStateMachine : StateMachineBehaviour {
  public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    BaseSingletonEventControllerMonoBehaviour<CharacterHomeUIController>.Instance.LeftSwipeFinish();
  }
}
