/*
 * Shows the game over panel with its animation and sound when Play is called. Once
 * AnimationComplete reports the end of the animation, it moves PuzzleSystemManager on to the
 * result phase. Entering GAME_OVER stops the BGM and plays two sound effects, and Stop returns to
 * IDLE without hiding the panel.
 */
using UnityEngine;

public class GameOverController : SingletonMonoBehaviourFast<GameOverController>
{
	enum State
	{
		IDLE,
		GAME_OVER,
	}

	readonly StateMachine<State> stateMachine = new StateMachine<State>();
	
	#region MONO_BEHAVIOUR_METHOD
	
	protected override void Awake()
	{
		base.Awake();
		
		stateMachine.Add(State.IDLE);
		stateMachine.Add(State.GAME_OVER, 
		                 InitializeGameOver,
		                 UpdateGameOver);
		
		stateMachine.SetState(State.IDLE);
		
		_gameOverPanel.SetActive(false);
	}
	
	#endregion MONO_BEHAVIOUR_METHOD
	
	#region OVERRIDE
	
	[SerializeField] GameObject _gameOverPanel;
	
	#endregion OVERRIDE
	
	void Start()
	{
	}
	
	void Update()
	{
		stateMachine.Update();
	}

	void InitializeGameOver()
	{
		_gameOverPanel.SetActive(true);
		_gameOverPanel.GetComponent<Animator>().SetTrigger("IsPlay");

		#region SE_BGM_SETTING
		SoundSystemManager.StopBgm();
		SoundSystemManager.PlaySe ("gameOver", -1);
		SoundSystemManager.PlaySe ("allright", 5);
		#endregion SE_BGM_SETTING
	}
	
	void UpdateGameOver()
	{
	}
	
	#region PUBLIC_METHOD
	
	public void Play()
	{
        LogUtil.Log("GameOverコント再生", LogType.debug);
		stateMachine.SetState(State.GAME_OVER);
	}
	
	public void Stop()
	{
		stateMachine.SetState(State.IDLE);
	}
	
	#endregion PUBLIC_METHOD

	/// <summary>
	/// This hides the panel itself, and the state machine stays in GAME_OVER until Stop is called.
	/// </summary>
	public void AnimationComplete()
	{
		_gameOverPanel.SetActive(false);
		SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.OnChangeUpdateResult();
	}
}
