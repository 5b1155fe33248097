/*
 * Spawns pooled blocks at this object's position at an interval that depends on how many blocks
 * have been cleared. While in GAME, UpdateGame adds up time. Each time the interval is reached, it
 * takes a block from FastPool, looks the interval up again from BlockModel if the clear count
 * changed, and restarts the timer. SetContinue sets one interval of
 * Common.CONTINUE_RESPAWN_INTERVAL_TIME and drives RespawnLimitPanelView's countdown until the
 * next spawn.
 */
using UnityEngine;

public class RespawnPointController : SingletonMonoBehaviourFast<RespawnPointController>
{
	enum State
	{
		IDLE,
		GAME,
	}

	readonly StateMachine<State> stateMachine = new StateMachine<State>();
	float _maxVal = 0.5f;
	float _interVal = 0.0f;

	GameObject _blockPrefab;
	int _beforeTotalBlockNumber = 0;

    //コンティニュー時にブロック数を減らすためのフラグ
    bool _isContinueFlag = false;

	#region MONO_BEHAVIOUR_METHOD

	void Start()
	{
		stateMachine.Add(State.IDLE);
		stateMachine.Add(State.GAME,
		                 InitializeGame,
		                 UpdateGame);

		stateMachine.SetState(State.IDLE);

		_blockPrefab = Resources.Load("Prefabs/Block/Block") as GameObject;
		_maxVal = BlockModel.Instance.GetIntervalRespawnScond(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.TotalBlockClearNumber);
	}

	void Update()
	{
		stateMachine.Update();
	}

	#endregion MONO_BEHAVIOUR_METHOD

	void InitializeGame()
	{
	}

	void UpdateGame()
	{
		_interVal += Time.deltaTime;

        if(_isContinueFlag)
        {
            // The panel shows the time left: with a 3-second continue interval and 1.2 s elapsed,
            // it shows 1.8.
            RespawnLimitPanelView.Instance.SetTime(Common.CONTINUE_RESPAWN_INTERVAL_TIME - _interVal);
        }

		if (_interVal >= _maxVal)
		{
			FastPool fastPool= FastPoolManager.GetPool(_blockPrefab,true);

			fastPool.FastInstantiate(transform.position, Quaternion.identity,null);

			// The interval is looked up again only when the clear count has changed since the
			// previous spawn.
			if (_beforeTotalBlockNumber != SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.TotalBlockClearNumber)
			{
				_maxVal = BlockModel.Instance.GetIntervalRespawnScond(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.TotalBlockClearNumber);
			}

			_beforeTotalBlockNumber = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.TotalBlockClearNumber;

			_interVal = 0.0f;

            if(_isContinueFlag)
            {
                RespawnLimitPanelView.Instance.FinishAnimation();
                _isContinueFlag = false;
            }
		}
	}

	#region METHOD

	public void Play()
	{
		stateMachine.SetState(State.GAME);
	}

	public void Stop()
	{
		stateMachine.SetState(State.IDLE);
	}

    public void SetContinue()
    {
        _maxVal = Common.CONTINUE_RESPAWN_INTERVAL_TIME;
        // Resetting _interVal makes the continue interval count from this call.
        _interVal = 0.0f;
        _isContinueFlag = true;
    }

	public void BlockDestroy(GameObject block)
	{
		// The block goes back to the pool keyed by _blockPrefab, the same pool the spawns come
		// from.
		FastPool fastPool= FastPoolManager.GetPool(_blockPrefab,true);
		fastPool.FastDestroy(block);
	}

	#endregion METHOD
}
