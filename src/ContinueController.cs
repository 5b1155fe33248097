/*
 * Runs the countdown offered after a loss and the ad flow that grants a continue. Play enters
 * CONTNUE, which shows the panel, adds one to PuzzleSystemManager.ContinueCount and restarts a
 * ten-second timer. Update drives the state machine, so the timer ticks every frame, and when it
 * reaches zero GameOver is called. Stop instead shows an ad if one is ready; a finished view, or
 * no ad but a network connection, swaps in the resume button and text. Resume then fades the panel
 * out, re-enables the dead zone and hands control back to PuzzleSystemManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ContinueController : BaseSingletonEventControllerMonoBehaviour<ContinueController>
{
	enum State
	{
		IDLE,
		CONTNUE,
		CONTNUE_COMPLETE,
	}

	/// <summary>
	/// CONTNUE_COMPLETE has an empty initializer and no update, so it only parks the machine while
	/// the resume button waits for a tap.
	/// </summary>
	readonly StateMachine<State> stateMachine = new StateMachine<State>();

	#region OVERRIDE

	[SerializeField] float _timeLimit = 10.0f;

	[SerializeField] GameObject _continuePanel;
	[SerializeField] EnergyBar _seekBar;

	[SerializeField] GameObject _continueButton;
	[SerializeField] GameObject _gameOverButton;
	[SerializeField] GameObject _resumeButton;

	[SerializeField] GameObject _deadZone;

	[SerializeField] GameObject _continueText;
	[SerializeField] GameObject _resumeText;

	#endregion OVERRIDE

	#region MONO_BEHAVIOUR_METHOD

	protected override void Awake()
	{
		base.Awake();

		stateMachine.Add(State.IDLE);
		stateMachine.Add(State.CONTNUE,
		                 InitializeContinue,
		                 UpdateContinue);
		stateMachine.Add(State.CONTNUE_COMPLETE,
		                 InitializeContinueComplete);

		stateMachine.SetState(State.IDLE);

		_continuePanel.SetActive(false);
		_resumeButton.SetActive(false);
		_continueText.SetActive(true);
		_resumeText.SetActive(false);
	}

	#endregion MONO_BEHAVIOUR_METHOD

	#region METHOD

	public void InitializeContinue()
	{
		_continuePanel.SetActive(true);

		SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.ContinueCount += 1;

		Time.timeScale = 1.0f;

		// Every entry resets the timer to ten seconds, so the inspector value of _timeLimit is
		// replaced before UpdateContinue ever reads it.
		_timeLimit = 10.0f;
	}

	void UpdateContinue()
	{
		RealTimeUtil.UpdateDeltaTime();
		// The bar gets tenths of a second as an integer: 7.25 s left gives 72. It is set before
		// the subtraction, so it shows the time left at the start of this frame.
		_seekBar.valueCurrent = (int)(_timeLimit * 10.0f);
		_timeLimit -= RealTimeUtil.deltaTime;

		// Clamping to zero keeps the bar from going negative, and leaving CONTNUE first stops
		// UpdateContinue from calling GameOver a second time.
		if (0 >= _timeLimit)
		{
			_timeLimit = 0.0f;
			_seekBar.valueCurrent = 0;
			stateMachine.SetState(State.IDLE);

            LogUtil.Log("ContinueContのGameOverメソッド", LogType.debug);
			GameOver();
		}
	}

	void InitializeContinueComplete()
	{
	}

	#endregion METHOD

	#region PUBLIC_METHOD

	public void Play()
	{
		stateMachine.SetState(State.CONTNUE);
	}

	public void Stop()
	{
		// The countdown is stopped first, so the timer cannot run out into GameOver while the ad
		// is playing.
		stateMachine.SetState(State.IDLE);

		if (Advertisement.IsReady() == true)
		{
			var options = new ShowOptions();

			options.resultCallback = result =>
			{
				// Only a finished view grants the continue. Skipped or failed results fall through
				// the switch and leave the panel in IDLE with its original buttons.
				switch (result)
				{
					case ShowResult.Finished: 
						
						//動画再生回数デイリー送信（広告動画が終了して報酬を渡したとき）
						SingletonMonoBehaviourFast<LobiManager>.Instance.SendRanking(
							Common.LOBI_TOTAL_MOVIE_PLAY_COUNT_ID,
							BaseModel<UserModel>.Instance.SetUserConfigDtoByTotalMoviePlayCount()
						);

						BaseView<RespawnLimitPanelView>.Instance.Initialize();
						stateMachine.SetState(State.CONTNUE_COMPLETE);
						_continueButton.SetActive(false);
						_gameOverButton.SetActive(false);
						_resumeButton.SetActive(true);

						_continueText.SetActive(false);
						_resumeText.SetActive(true);

						break;
				}
			};
			Advertisement.Show(null, options);
		}
		else
		{
			//インターネットに接続できる場合
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				// With no ad ready but a network connection, the continue is granted directly with
				// the same UI swap as a finished ad. With no connection, nothing changes.
				BaseView<RespawnLimitPanelView>.Instance.Initialize();
				stateMachine.SetState(State.CONTNUE_COMPLETE);
				_continueButton.SetActive(false);
				_gameOverButton.SetActive(false);
				_resumeButton.SetActive(true);

				_continueText.SetActive(false);
				_resumeText.SetActive(true);
			}
		}
	}

	public void Resume()
	{
		_resumeText.GetComponent<Text>().text = "動画視聴ありがとうございます！\nSTARTをタップすると続きからプレイできます!";

		// When the fade-out ends, ContinuePanelAnimationController calls
		// OnContinueAnimationFinish, which hides the panel.
		_continuePanel.GetComponent<Animator>().SetTrigger("IsFadeOut");
		_deadZone.SetActive(true);

		Time.timeScale = 1.0f;
		SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.OnContinueComplete();
	}

	public void GameOver()
	{
		stateMachine.SetState(State.IDLE);
		_continuePanel.SetActive(false);
		Time.timeScale = 1.0f;
		SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.OnChangeUpdateGameOver();
	}

	#endregion PUBLIC_METHOD

	void Update()
	{
		stateMachine.Update();
	}

	public void OnContinueAnimationFinish()
	{
		_continuePanel.SetActive(false);
	}
}
