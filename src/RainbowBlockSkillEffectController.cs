/*
 * Spawns a random number of rainbow blocks for the selected character's skill and then removes
 * itself. Start fixes the count, and RainbowStart instantiates that many RainbowBlock prefabs at
 * this position and triggers the fade-out 1.2 seconds later. FadeOutFinish then resumes the game
 * model and destroys the effect.
 */
using System;
using UnityEngine;

public class RainbowBlockSkillEffectController : BaseMonoBehaviour
{
  private int _blockCount;

  /// <summary>
  /// Start this instance.
  /// </summary>
  private void Start ()
  {
    // The +1 makes the upper bound inclusive, so equal skill values always give exactly that
    // count.
    _blockCount = UnityEngine.Random.Range((int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue, (int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue2 + 1);
  }

  /// <summary>
  /// Update this instance.
  /// </summary>
  private void Update ()
  {
  }
  public void RainbowStart ()
  {
    for (int n = 0; n < _blockCount; n++)
    {
      Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.RainbowBlock, transform.position, Quaternion.identity);
    }

    Invoke("FadeOut", 1.2f);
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
