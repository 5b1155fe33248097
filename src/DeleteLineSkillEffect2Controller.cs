/*
 * Line-clearing skill effect that hides the character animation while it plays. Start fades that
 * character out, picks a small, middle or large animation from skillValue 1, 2 or 3, and shows the
 * selected character's middle-size sprite. AnimationChangeColor then clears the blocks inside the
 * rectangle for that size through Break. AnimationComplete resumes the game model and destroys the
 * effect, and CharacterComeBack fades the character back in.
 */
using UnityEngine;

public class DeleteLineSkillEffect2Controller : BaseMonoBehaviour
{
  [SerializeField]
  private SpriteRenderer _character;

  public Vector2 vector2;

  public Vector2 smallLeftTop;

  public Vector2 smallRightBottom;

  public Vector2 middleLeftTop;

  public Vector2 middleRightBottom;

  public Vector2 largeLeftTop;

  public Vector2 largeRightBottom;

  private void Start ()
  { 
    BaseSingletonEventControllerMonoBehaviour<CharacterAnimationPointController>.Instance.FadeOut ();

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

    _character.sprite = SingletonMonoBehaviourFast<GameResourceManager>.Instance.GetResource(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.middleSizeFilePath);
  }

  private void Update ()
  {
  }

  private void AnimationChangeColor () 
  {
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
    // The two points are opposite world-space corners, and every collider overlapping the
    // rectangle between them is returned.
    Collider2D[] colliderTargets = Physics2D.OverlapAreaAll (pointA, pointB);

    int deadCount = 0;
    float sleepTime = 0;

    foreach (Collider2D col in colliderTargets) 
    { 
      if("Block" != col.gameObject.tag)
      {
        continue;
      }

      // Each block's death is delayed 0.08 seconds more than the one before it: the first dies at
      // 0, the second at 0.08, the third at 0.16.
      col.gameObject.GetComponent<BlockController>().Death(Common.BLOCK_TYPE_NORMAL, sleepTime, "ade");
      deadCount += 1;
      sleepTime += 0.08f;
    }
    // The coin and score models receive the same count, including zero when no block was hit.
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
    
  public void CharacterComeBack () 
  {
    BaseSingletonEventControllerMonoBehaviour<CharacterAnimationPointController>.Instance.FadeIn ();
  }
}
