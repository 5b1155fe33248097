/*
 * Runs the combo timer as a two-state machine that is updated every frame. BeginCombo counts a hit
 * and either enters COMBO, whose setup sets Combo to 1, or, when already in COMBO, restarts the
 * chain window through SetChain. While in COMBO, the elapsed time grows only during the GAME state
 * of SelectCharacterController, and MaxCombo follows Combo. A warning animation plays once the
 * window is half used. Reaching the end of the window returns to IDLE, which resets Combo to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : BaseSingletonEventControllerMonoBehaviour<ScoreController>
{
  public Text test;
  [SerializeField]
  private Animator _anm;

  private float _comboInterVal;

  private float _comboMaxInterVal;

  private float _comboWarningInterVal;

  private bool _comboWarningInterValFlag;

  /// <summary>
  /// ステートマシン
  /// </summary>
  private readonly StateMachine<State> stateMachine = new StateMachine<State>();

  /// <summary>
  /// ステート
  /// </summary>
  private enum State
  {
    IDLE,
    COMBO
  }

  /// <summary>
  /// Start this instance.
  /// </summary>
  private void Start ()
  {
    stateMachine.Add(State.IDLE, InitializeIdle, UpdateIdle);
    stateMachine.Add(State.COMBO, InitializeCombo, UpdateCombo);

    // 実際の開始はIDLEから
    stateMachine.SetState(State.IDLE);
  }

  /// <summary>
  /// Update this instance.
  /// </summary>
  private void Update ()
  {
    stateMachine.Update();
  }

  /// <summary>
  /// ----- IDLE -----
  /// </summary>
  private void InitializeIdle ()
  {
    SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Combo = 0;

    _comboMaxInterVal = 0;
    _comboMaxInterVal = 0;
  }
  /// <summary>
  /// アップデート
  /// </summary>
  private void UpdateIdle ()
  {
  }

  /// <summary>
  /// ----- COMBO -----
  /// </summary>
  private void InitializeCombo ()
  {
    SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Combo = 1;

    SetChain();
  }
  private void UpdateCombo ()
  {
    if (BaseSingletonEventControllerMonoBehaviour<SelectCharacterController>.Instance.GetActiveStateKey() == SelectCharacterController.State.GAME)
    {
      // Outside the GAME state the timer is frozen, so the window cannot run out while the game is
      // in any other state.
      _comboInterVal += Time.deltaTime;
    }

    // Shows the remaining time: a 4-second window displays 2.5 after 1.5 seconds.
    test.text = (_comboMaxInterVal - _comboInterVal).ToString();

    if (SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.MaxCombo < SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Combo)
    {
      SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.MaxCombo = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Combo;
    }

    // Warning演出
    if (!_comboWarningInterValFlag && _comboInterVal >= _comboWarningInterVal)
    {
      _anm.Play("ComboValueWarning");
      _comboWarningInterValFlag = true;
    }

    // Because the check is >=, a window of 0 ends the combo on its first update.
    if (_comboInterVal >= _comboMaxInterVal)
    {
      stateMachine.SetState(State.IDLE);
    }
  }
  public void BeginCombo ()
  {
    SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Combo++;

    _anm.Play("ComboValueIdle");
    _comboWarningInterValFlag = false;

    if (stateMachine.GetStateKey() == State.COMBO)
    {
      SetChain();
    }
    else
    {
      stateMachine.SetState(State.COMBO);
    }
  }

  /// <summary>
  /// Restarts the elapsed time and clears the warning without changing Combo or the window length.
  /// </summary>
  public void SetComboInterValReset ()
  {
      _anm.Play("ComboValueIdle");
      _comboWarningInterValFlag = false;
      _comboInterVal = 0f;
  }
  private void SetChain ()
  {
    _comboMaxInterVal = BaseModel<ComboModel>.Instance.GetActiveMaxInterVal(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Combo);
    // The warning threshold is half the window, so a 4-second window warns after 2 seconds.
    _comboWarningInterVal = _comboMaxInterVal * 0.5f;

    _comboInterVal = 0;
  }
}
