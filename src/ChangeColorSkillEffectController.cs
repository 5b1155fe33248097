/*
 * Plays a skill effect in one of three sizes, chosen by the selected character's skillValue. Start
 * sets the animator trigger for that size, AnimationChangeColor later enables the collider object
 * of the same size, and AnimationComplete resumes the game model and destroys the effect. Both
 * switches read skillValue again, so the trigger and the collider always match in size. Any other
 * value sets no trigger and enables no collider.
 */
using UnityEngine;

public class ChangeColorSkillEffectController : BaseMonoBehaviour
{
  [SerializeField]
  private GameObject smallCollider;

  [SerializeField]
  private GameObject middleCollider;

  [SerializeField]
  private GameObject largeCollider;

  /// <summary>
  /// Start this instance.
  /// </summary>
  private void Start ()
  {
    // skillValue is cast to int so it can be matched against the Common size constants.
    switch ((int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue)
    {
      case Common.CHANGE_COLOR_SIZE_SMALL:
        LogUtil.Log("小さい演出");
        GetComponent<Animator>().SetTrigger("IsSmall");
        break;
      case Common.CHANGE_COLOR_SIZE_MIDDLE:
        LogUtil.Log("中演出");
        GetComponent<Animator>().SetTrigger("IsMiddle");
        break;
      case Common.CHANGE_COLOR_SIZE_LARGE:
        LogUtil.Log("大きい演出");
        GetComponent<Animator>().SetTrigger("IsLarge");
        break;
    }
  }

  /// <summary>
  /// Update this instance.
  /// </summary>
  private void Update ()
  {
  }
  private void AnimationChangeColor ()
  {
    switch ((int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue)
    {
      case Common.CHANGE_COLOR_SIZE_SMALL:
        LogUtil.Log("小さいコリジョン");
        smallCollider.SetActive(true);
        break;
      case Common.CHANGE_COLOR_SIZE_MIDDLE:
        LogUtil.Log("中コリジョン");
        middleCollider.SetActive(true);
        break;
      case Common.CHANGE_COLOR_SIZE_LARGE:
        LogUtil.Log("大きいコリジョン");
        largeCollider.SetActive(true);
        break;
    }
  }
  private void AnimationComplete ()
  {
    BaseSingletonEventModelMonoBehaviour<GameModel>.Instance.DispatchGame();
    Destroy(gameObject);
  }
}
