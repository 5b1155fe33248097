/*
 * Pauses the game by setting timeScale to 0 and showing the pause panel. From the paused state it
 * can resume, reload Main or load Home through FadeController. Each action checks the state first,
 * so Pause works only from IDLE and the other three only from PAUSE. Update also refreshes
 * RealTimeUtil every frame.
 */
using UnityEngine;

public class PauseController : BaseSingletonEventControllerMonoBehaviour<PauseController>
{
    enum State
    {
        IDLE,
        PAUSE,
    }

    readonly StateMachine<State> stateMachine = new StateMachine<State>();

    #region MONO_BEHAVIOUR_METHOD

    void Start()
    {
        RealTimeUtil.StartDeltaTime();

        stateMachine.Add(State.IDLE);
        stateMachine.Add(State.PAUSE, null, UpdatePause);

        stateMachine.SetState(State.IDLE);

        _pausePanel.SetActive(false);
    }

    #endregion MONO_BEHAVIOUR_METHOD

    #region OVERRIDE

    [SerializeField] Animator _animator;
    [SerializeField] GameObject _pausePanel;

    #endregion OVERRIDE

    void Update()
    {
        RealTimeUtil.UpdateDeltaTime();
        stateMachine.Update();
    }

    public void UpdatePause()
    {
    }

    public void Pause()
    {
        if (State.IDLE != stateMachine.GetStateKey())
        {
            return;
        }

        _pausePanel.SetActive(true);
        Time.timeScale = 0;
        stateMachine.SetState(State.PAUSE);
    }

    public void Resume()
    {
        if (State.PAUSE != stateMachine.GetStateKey())
        {
            return;
        }

        // Restoring timeScale undoes the freeze applied by Pause.
        Time.timeScale = 1.0f;
        _pausePanel.SetActive(false);
        stateMachine.SetState(State.IDLE);

        //描画中の線オブジェクトを破棄
        DrawLineModel.Instance.DrawAllClear();
    }

    public void Retry()
    {
        if (State.PAUSE != stateMachine.GetStateKey())
        {
            return;
        }

        // timeScale is global and carries over into the loaded scene, so it is reset to 1 before
        // leaving. Otherwise the new scene would start frozen.
        Time.timeScale = 1.0f;
        SingletonMonoBehaviourFast<FadeController>.Instance.LoadLevel("Main", FadeController.TYPE_EMT);
    }

    public void Home()
    {
        if (State.PAUSE != stateMachine.GetStateKey())
        {
            return;
        }

        // Same reset as in Retry, for the same reason.
        Time.timeScale = 1.0f;
        SingletonMonoBehaviourFast<FadeController>.Instance.LoadLevel("Home", FadeController.TYPE_EMT);
    }
}
