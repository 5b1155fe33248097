/*
 * Catches blocks that fall into the dead zone during play and starts the kill camera sequence on
 * them. Play and Stop switch between GAME and IDLE, and triggers outside GAME are ignored.
 */
using UnityEngine;

public class DeadZoneController : BaseSingletonEventControllerMonoBehaviour<DeadZoneController>
{
	enum State
	{
		IDLE,
		GAME,
	}

	readonly StateMachine<State> stateMachine = new StateMachine<State>();

	#region MONO_BEHAVIOUR_METHOD

	protected override void Awake()
	{
		base.Awake();

		stateMachine.Add(State.IDLE);
		stateMachine.Add(State.GAME);

		stateMachine.SetState(State.IDLE);
	}

	#endregion MONO_BEHAVIOUR_METHOD

	void Start()
	{
	}

	void Update()
	{
		stateMachine.Update();
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (State.GAME != stateMachine.GetStateKey())
		{
			return;
		}

        // Only objects tagged Block count. The block becomes the kill camera's target before
        // PuzzleSystemManager switches to its kill camera update.
        if ("Block" == col.gameObject.tag)
        {
            KillCameraController.Instance.SetTargetGameObject(col.gameObject);
            SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.OnChangeUpdateKillCamera();
		}
	}

    public void OnDeadGameObject(GameObject targetObject)
    {
        LimitLifeModel.Instance.DecrementLife(1);
    }

	#region PUBLIC_METHOD

	public void Play()
	{
		stateMachine.SetState(State.GAME);
	}

	public void Stop()
	{
		stateMachine.SetState(State.IDLE);
	}

	#endregion PUBLIC_METHOD
}
