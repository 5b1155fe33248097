/*
 * Plays the gacha machine animation when GachaController dispatches GACHA_PLAY. Play, ignored
 * unless the state is IDLE, keeps the event's GachaPlayEventDto and fires the IsPlay trigger;
 * BallEffect pushes tagged balls at random, and FinishAnimation shows the result object and starts
 * GachaResultAnimationController, which reads the kept DTO.
 */
using UnityEngine;
using UnionAssets.FLE;

public class GachaAnimationController : BaseSingletonEventControllerMonoBehaviour<GachaAnimationController> {
  [SerializeField]
  private GameObject _gachaBall;
  private GameObject[] _ballList;

  /// <summary>
  /// Public so GachaResultAnimationController.Play can read the pulled character and its status.
  /// </summary>
  public GachaPlayEventDto gachaPlayEventDto = null;
  [SerializeField]
  private GameObject _gachaResult = null;

  enum State {
    IDLE,
    PLAY,
  }

  private readonly StateMachine<State> stateMachine = new StateMachine<State>();   

  // Use this for initialization
  void Start () {
    _ballList = GameObject.FindGameObjectsWithTag("Ball");

    stateMachine.Add(State.IDLE);
    stateMachine.Add(State.PLAY);
    stateMachine.SetState(State.IDLE);

    _gachaResult.SetActive(false);

    BaseSingletonEventControllerMonoBehaviour<GachaController>.Instance.addEventListener(GachaController.GACHA_PLAY, Play);
	}
	
	// Update is called once per frame
  void Update() {
    stateMachine.Update();
	}

  public void Play(CEvent cevent) {
    if (stateMachine.GetStateKey() != State.IDLE) {
      return;
    }
	  
    gachaPlayEventDto = (GachaPlayEventDto)cevent.data;
    GetComponent<Animator>().SetTrigger("IsPlay");
  }

  public void BallEffect() {
    SoundSystemManager.PlaySe("gacha");

    foreach (var ball in _ballList) {
      // Skips a ball on a roll of 0 (1 in 3, max exclusive); kept balls get an upward push plus
      // right and left pushes at 1 in 2 each, cancelling when both apply.
      if (Random.Range(0, 3) == 0) {
        continue;
      }

      ball.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 30000f);
      if (Random.Range(0, 2) == 0) {
        ball.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 30000f);
      }
      if (Random.Range(0, 2) == 0) {
        ball.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 30000f);
      }
    }
  }

  public void FinishAnimation() {
    _gachaResult.SetActive(true);
    BaseSingletonEventControllerMonoBehaviour<GachaResultAnimationController>.Instance.Play();
  }
}
