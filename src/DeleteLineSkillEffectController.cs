/*
 * Line-clearing skill effect in three sizes, chosen by the selected character's skillValue of 1, 2
 * or 3. Start sets the animator trigger for that size. AnimationChangeColor passes the corner pair
 * of the same size to Break, which kills every Block-tagged collider in that rectangle and reports
 * the count. AnimationComplete then resumes the game model and destroys the effect.
 */
using UnityEngine;

public class DeleteLineSkillEffectController : BaseMonoBehaviour
{
  [SerializeField]
  private GameObject smallCollider;

  [SerializeField]
  private GameObject middleCollider;

  [SerializeField]
  private GameObject largeCollider;

  public Vector2 vector2;

  public Vector2 smallLeftTop;

  public Vector2 smallRightBottom;

  public Vector2 middleLeftTop;

  public Vector2 middleRightBottom;

  public Vector2 largeLeftTop;

  public Vector2 largeRightBottom;

  private void Start ()
  { 
    switch ((int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue)
    {
      case 1:
        GetComponent<Animator>().SetTrigger("IsSmall");
        break;
      case 2:
        GetComponent<Animator>().SetTrigger("IsMiddle");
        break;
      case 3:
        GetComponent<Animator>().SetTrigger("IsLarge");
        break;
    }
  }

  private void Update ()
  {
  }

  private void AnimationChangeColor () 
  {
    // A skillValue outside 1 to 3 clears nothing.
    switch ((int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue)
    {
      case 1:
        Break(smallLeftTop, smallRightBottom);
        break;
      case 2:
        Break(middleLeftTop, middleRightBottom);
        break;
      case 3:
        Break(largeLeftTop, largeRightBottom);
        break;
    }
  }

  public void Break (Vector2 pointA, Vector2 pointB) 
  {
    Collider2D[] colliderTargets = Physics2D.OverlapAreaAll (pointA, pointB);

    int deadCount = 0;
    float sleepTime = 0;

    foreach (Collider2D col in colliderTargets) 
    { 
      // Only objects tagged Block are counted; any other overlapped collider is skipped and does
      // not add to the delay of the next death.
      if("Block" != col.gameObject.tag)
      {
        continue;
      }

      col.gameObject.GetComponent<BlockController>().Death(Common.BLOCK_TYPE_NORMAL, sleepTime, "ade");
      deadCount += 1;
      // The deaths are staggered, so three blocks die after 0, 0.08 and 0.16 seconds.
      sleepTime += 0.08f;
    }
    BaseModel<CoinModel>.Instance.SetDeadLine(deadCount);
    BaseModel<ScoreModel>.Instance.AdditionalDeadLineScore(deadCount);
    // ライン消しの元を取得するため
    SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SkillEraserBlockCount += deadCount;
  }

  private void AnimationComplete ()
  {
    BaseSingletonEventModelMonoBehaviour<GameModel>.Instance.DispatchGame ();
    Destroy(gameObject);
  }
}
