/*
 * Shows the ready panel and plays its IsPlay animation when Play is called. AnimationComplete
 * hides the panel and starts the game through GameModel.DispatchGame.
 */
using UnityEngine;

public class ReadyController : SingletonMonoBehaviourFast<ReadyController>
{
	enum State
	{
		IDLE,
		READY,
	}

	readonly StateMachine<State> stateMachine = new StateMachine<State>();

	#region MONO_BEHAVIOUR_METHOD

	protected override void Awake()
	{
		base.Awake();

		stateMachine.Add(State.IDLE);
		stateMachine.Add(State.READY, 
		                 InitializeReady, 
		                 UpdateReady);

		stateMachine.SetState(State.IDLE);

		// The panel starts hidden and is only shown by InitializeReady.
		_readyPanel.SetActive(false);
	}

	#endregion MONO_BEHAVIOUR_METHOD

	#region OVERRIDE

	[SerializeField] GameObject _readyPanel;

	#endregion OVERRIDE

	#region STATE_MACHINE_PRIVATE_METHOD

	private ReadyAnimationPlayStateMachine readyAnimationPlayStateMachine;
	#endregion STATE_MACHINE_PRIVATE_METHOD

	void Start()
	{
	}

	void Update()
	{
		stateMachine.Update();
	}

	void InitializeReady()
	{
		_readyPanel.SetActive(true);
		// Animator を取得して アニメーションを再生する
		_readyPanel.GetComponent<Animator>().SetTrigger("IsPlay");
	}

	void UpdateReady()
	{
	}

	public void Play()
	{
		stateMachine.SetState(State.READY);
	}

	public void AnimationComplete()
	{
		// Only the panel is hidden here; the state machine stays in READY.
		_readyPanel.SetActive(false);
		GameModel.Instance.DispatchGame();
	}
}
