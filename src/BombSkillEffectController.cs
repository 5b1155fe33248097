/*
 * Spawns a random number of bomb blocks for the selected character's skill and then removes
 * itself. Start fixes the count, and StartBomb instantiates that many BombBlock prefabs at this
 * position and triggers the fade-out two seconds later. FadeOutFinish then resumes the game model
 * and destroys the effect.
 */
using System;
using UnityEngine;

public class BombSkillEffectController : BaseMonoBehaviour
{
  private int _bombCount;

  /// <summary>
  /// Start this instance.
  /// </summary>
  private void Start ()
  {
    // The +1 makes skillValue2 inclusive, because integer Random.Range excludes its upper bound.
    _bombCount = UnityEngine.Random.Range((int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue, (int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue2 + 1);
  }

  /// <summary>
  /// Update this instance.
  /// </summary>
  private void Update ()
  {
  }
  public void StartBomb ()
  {
    for (int n = 0; n < _bombCount; n++)
    {
      Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.BombBlock, transform.position, Quaternion.identity);
    }
    Invoke("FadeOut", 2f);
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
