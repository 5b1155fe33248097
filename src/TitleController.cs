/*
 * Runs the title screen. Start loads and plays the title BGM, OnHome plays the button sound and
 * fades to the Home scene, and any object that collides with this object is destroyed.
 */
using UnityEngine;

public class TitleController : MonoBehaviour
{
  /// <summary>
  /// Start this instance.
  /// </summary>
  private void Start ()
  {
    SoundSystemManager.LoadBgm("sarutin", "Minato/short_song_minami_kirakira");
    SoundSystemManager.PlayBgm("sarutin");
  }

  /// <summary>
  /// Update this instance.
  /// </summary>
  private void Update ()
  {
  }
  public void OnHome()
  {
    SoundSystemManager.PlaySe("button", -1);
    SingletonMonoBehaviourFast<FadeController>.Instance.LoadLevel("Home", FadeController.TYPE_BLACK);
  }
  private void OnCollisionEnter2D(Collision2D col)
  {
    Destroy(col.gameObject);
  }
}
