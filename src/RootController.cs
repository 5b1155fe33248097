/*
 * Starts the fireworks point when AnimationFinish is called; from then on it launches a shell
 * every four seconds.
 */
using UnityEngine;

/// <summary>
/// rootのコントロール
/// </summary>
public class RootController : MonoBehaviour
{
  [SerializeField]
  private ShotController _shotController;

  [SerializeField]
  private HanabiPointController _hanabiPointController;

  public void AnimationFinish () 
  {
    _hanabiPointController.OnPlay ();
  }
}
