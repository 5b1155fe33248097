/*
 * Plays a slow-motion close-up on a block that fell into the dead zone, then returns to the main
 * camera and costs a life. Play swaps to the kill camera, slows time to 0.2 and enters START. For
 * one second of scaled time, START drifts the camera toward the target set by SetTargetGameObject
 * and narrows its field of view. END restores normal time and moves the camera back to the start
 * object with iTween, widening the view on each update. The completion handler swaps the cameras
 * back and notifies DeadZoneController and LimitLifeModel.
 */
using UnityEngine;

public class KillCameraController : BaseSingletonEventControllerMonoBehaviour<KillCameraController>
{
	enum State
	{
		IDLE,
        START,
        WAIT,
        END
	}

	public const string EVENT_KILL_COMPLETE = "EVENT_KILL_COMPLETE";

	readonly StateMachine<State> stateMachine = new StateMachine<State>();

	#region MONO_BEHAVIOUR_METHOD

	protected override void Awake()
	{
		base.Awake();

		stateMachine.Add(State.IDLE);
		stateMachine.Add(State.START, 
                         InitStart, 
                         UpdateStart);
        stateMachine.Add(State.END,
                         InitEnd);

		stateMachine.SetState(State.IDLE);

        _killCameraObject = _killCamera.GetComponent<Camera>();
	}

    #endregion MONO_BEHAVIOUR_METHOD

	#region OVERRIDE

	[SerializeField] GameObject _mainCamera;
	[SerializeField] GameObject _killCamera;
	//Camera型のゲームオブジェクト
	Camera _killCameraObject;

	[SerializeField] GameObject _startGameObject;
	[SerializeField] GameObject _targetGameObject;

	[SerializeField] GameObject _deadZone;

	bool _lookFlag = false;
	float _defaultFieldOfView = 0.0f;
	float _maxVal = 1.0f;
	float _intVal = 0.0f;

	#endregion OVERRIDE

	void Start()
	{
	}

	void Update()
	{
        stateMachine.Update();
	}

	public void SetTargetGameObject(GameObject targetGameObject = null)
	{
		_targetGameObject = targetGameObject;
	}

	public void Play()
	{
		// _lookFlag blocks a second Play until EndAnimationCompleteHandler clears it, so further
		// dead-zone hits during the sequence are ignored.
		if (_lookFlag)
		{
			return;
		}
		_lookFlag = true;

		_mainCamera.SetActive(false);
		_killCamera.SetActive(true);

		_deadZone.SetActive(false);
        
        //すべてのTimeScaleを下げる
		Time.timeScale = 0.2f;

		stateMachine.SetState(State.START);

		// UpdateHandler widens the view back to this recorded starting value.
		_defaultFieldOfView = _killCameraObject.fieldOfView;
	}

	#region STATE

	void InitStart()
	{
		_intVal = 0.0f;
		_maxVal = 1.0f;
	}

	void UpdateStart()
	{
		// Time.deltaTime is scaled by the 0.2 timeScale, so START lasts about 1.0 / 0.2 = 5 real
		// seconds.
		_intVal += Time.deltaTime;

		if (_maxVal <= _intVal)
		{
            // The state switches to END, but the rest of this frame still moves the camera.
            stateMachine.SetState(State.END);
		}

		if(null == _targetGameObject)
		{
			return;
		}

		// Each frame closes 1% of the gap: a target 50 units away moves the camera 0.5 units.
		_killCamera.transform.position += (_targetGameObject.transform.position - _killCamera.transform.position) / 100f;
		_killCamera.transform.position = new Vector3(_killCamera.transform.position.x,
		                                             _killCamera.transform.position.y,
		                                             -10.0f);

		// The distance includes the z gap to the target. For a target at z 0, the camera sits 10
		// away on z, so 10.1 only passes within about 1.42 units on x and y (the square root of
		// 10.1² − 10²).
		if (10.1f >= Vector3.Distance(_targetGameObject.transform.position, _killCamera.transform.position))
		{
			_killCameraObject.fieldOfView -= 0.5f;
			if (30.0f >= _killCameraObject.fieldOfView)
			{
				_killCameraObject.fieldOfView = 30.0f;
			}
		}
	}

	void InitEnd()
	{
		Time.timeScale = 1.0f;

		iTween.MoveTo(_killCamera, iTween.Hash(
			"x", _startGameObject.transform.position.x, //座標x
			"y", _startGameObject.transform.position.y, //座標y
			"time", 1.0f, //移動時間
			"onCompletetarget", gameObject, //完了後の呼び出しオブジェクト
			"oncomplete", "EndAnimationCompleteHandler", //完了後の呼び出しメソッド
			"onupdatetarget", gameObject, //更新時の呼び出しオブジェクト
			"onupdate", "UpdateHandler" //更新時の呼び出しメソッド
		));
	}

	void UpdateHandler()
	{
		_killCameraObject.fieldOfView += 0.5f;
		if (_defaultFieldOfView <= _killCameraObject.fieldOfView)
		{
			_killCameraObject.fieldOfView = _defaultFieldOfView;
		}
	}

	void EndAnimationCompleteHandler()
	{
		_mainCamera.SetActive(true);
		_killCamera.SetActive(false);

		_lookFlag = false;

		DeadZoneController.Instance.OnDeadGameObject(_targetGameObject);

        LogUtil.Log("EndAnimationCompleteHandler", LogType.debug);

        LimitLifeModel.Instance.GameOverLifeLimit();
	}

	#endregion STATE
}
