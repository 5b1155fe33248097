/*
 * When OnShake is called, shakes the frame and jolts settled blocks, unless time runs slower than
 * normal. It plays a sound, shakes waku, and pushes a random share of fixed, non-rising blocks
 * upward and sometimes sideways. It then clears every drawn line.
 */
using UnityEngine;

public class WakuController : MonoBehaviour
{
  public GameObject waku;

  /// <summary>
  /// Start this instance.
  /// </summary>
  private void Start ()
  {
  }

  /// <summary>
  /// Update this instance.
  /// </summary>
  private void Update ()
  {
  }
  public void OnShake ()
  {
    if (1f > Time.timeScale)
    {
      return;
    }

    SoundSystemManager.PlaySe("dustbox", -1);
    iTween.ShakePosition(waku,iTween.Hash("x", -0.5,"y", -0.5));

    GameObject[] objects = GameObject.FindGameObjectsWithTag("Block");
    
    foreach (GameObject go in objects)
    {
      // Random.Range(0, 3) yields 0, 1 or 2, so about one block in three is left alone.
      if (UnityEngine.Random.Range(0, 3) == 0)
      {
        continue;
      }

      if (null == go.GetComponent<PolygonCollider2D>())
      {
        continue;
      }

      if (!go.GetComponent<BlockController>().FixedFlag)
      {
        continue;
      }

      Rigidbody2D rig = go.GetComponent<Rigidbody2D>();

      if (0f < rig.velocity.y)
      {
        continue;
      }

      rig.AddForce(Vector2.up * 100f * Common.BASE_FORCE_WITH_SHAKE);

      if (UnityEngine.Random.Range(0, 2) == 0)
      {
        rig.AddForce(Vector2.right * 60f * Common.BASE_FORCE_WITH_SHAKE);
      }
      // The two sideways pushes are drawn independently; when both happen they cancel, leaving
      // only the upward push.
      if (UnityEngine.Random.Range(0, 2) == 0)
      {
        rig.AddForce(Vector2.left * 60f * Common.BASE_FORCE_WITH_SHAKE);
      }
    }

    BaseModel<DrawLineModel>.Instance.DrawAllClear();
  }
}
