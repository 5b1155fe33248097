/*
 * Spawns a random number of big blocks for the selected character's skill and then removes itself.
 * Start fixes the count, and BigStart instantiates that many BigBlock prefabs at this object's
 * position and schedules FadeOut three seconds later. FadeOutFinish then hands control back to the
 * game model and destroys the effect.
 */
using System;
using UnityEngine;

public class BigBlockSkillEffectController : BaseMonoBehaviour
{
  private int _blockCount;

  /// <summary>
  /// Start this instance.
  /// </summary>
  private void Start ()
  {
    // Integer Random.Range excludes its upper bound, so the +1 lets skillValue2 itself be drawn:
    // skillValue 2 and skillValue2 4 give 2, 3 or 4.
    _blockCount = UnityEngine.Random.Range((int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue, (int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue2 + 1);
  }

  /// <summary>
  /// Update this instance.
  /// </summary>
  private void Update ()
  {
  }
  private void BigStart ()
  {
    for (int n = 0; n < _blockCount; n++)
    {
      Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.BigBlock, transform.position, Quaternion.identity);
    }
    Invoke("FadeOut", 3f);
  }

  /// <summary>
  /// FadeOut this instance.
  /// </summary>
  private void FadeOut ()
  {
    GetComponent<Animator>().SetTrigger("IsFadeOut");
  }

  /// <summary>
  /// FadeOuts the finish.
  /// </summary>
  public void FadeOutFinish ()
  {
    BaseSingletonEventModelMonoBehaviour<GameModel>.Instance.DispatchGame();
    Destroy(gameObject);
  }
}
