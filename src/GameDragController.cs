/*
 * Turns EasyTouch swipe gestures into drag events about blocks for this controller's listeners. A
 * swipe start or move that lands on a Block-tagged collider dispatches DRAG_START or DRAG_ADD with
 * the block and its screen position. A swipe end dispatches DRAG_END with no data. All three are
 * dropped unless Play has put the state machine in GAME.
 */
using UnityEngine;

public class GameDragController : BaseSingletonEventControllerMonoBehaviour<GameDragController>
{
	enum State
	{
		IDLE,
		GAME,
	}

	readonly StateMachine<State> stateMachine = new StateMachine<State>();
	public const string DRAG_START = "drag_start";
	public const string DRAG_ADD = "drag_add";
	public const string DRAG_END = "drag_end";

	#region MONO_BEHAVIOUR_METHOD

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps a disabled controller from
		// receiving gestures. OnDestroy unsubscribes again as well.
		EasyTouch.On_SwipeStart += OnDraggingStart;
		EasyTouch.On_Swipe += OnDragging;
		EasyTouch.On_SwipeEnd += OnDraggingEnd;
		
	}

	void OnDisable()
	{
		EasyTouch.On_SwipeStart -= OnDraggingStart;
		EasyTouch.On_Swipe -= OnDragging;
		EasyTouch.On_SwipeEnd -= OnDraggingEnd;
	}

	protected override void OnDestroy()
	{
		EasyTouch.On_SwipeStart -= OnDraggingStart;
		EasyTouch.On_Swipe -= OnDragging;
		EasyTouch.On_SwipeEnd -= OnDraggingEnd;
	}

	protected override void Awake()
	{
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

	void OnDraggingStart(Gesture dragInfo)
	{
		var go = _GetRayExistBlock(dragInfo);
		if (null == go)
		{
			return;
		}

		// The block's centre, not the touch point, is converted to screen coordinates, and only x
		// and y go into the DTO.
		Vector3 worldToScreenPointObjectPosition = Camera.main.WorldToScreenPoint(go.transform.position);
		var dragBlockInfo = new DragBlockDto(go, new Vector2(worldToScreenPointObjectPosition.x, worldToScreenPointObjectPosition.y));

		dispatch(GameDragController.DRAG_START, dragBlockInfo);
	}

	void OnDragging(Gesture dragInfo)
	{
		var go = _GetRayExistBlock(dragInfo);
		if (null == go)
		{
			return;
		}

		Vector3 worldToScreenPointObjectPosition = Camera.main.WorldToScreenPoint(go.transform.position);
		var dragBlockInfo = new DragBlockDto(go, new Vector2(worldToScreenPointObjectPosition.x, worldToScreenPointObjectPosition.y));

		dispatch(GameDragController.DRAG_ADD, dragBlockInfo);
	}

	void OnDraggingEnd(Gesture dragInfo)
	{
		if (State.GAME != stateMachine.GetStateKey())
		{
			return;
		}

		// DRAG_END carries no block, so it fires even when the swipe ends away from every block.
		dispatch(GameDragController.DRAG_END);
	}

	//Rayが発射された先に、ブロックがあるかどうかを見る
	GameObject _GetRayExistBlock(Gesture dragInfo)
	{
		var inputPosition = dragInfo.position;
		if (State.GAME != stateMachine.GetStateKey())
		{
			return null;
		}

		// Camera.main is null when no camera is tagged MainCamera, and the screen-to-world
		// conversion below needs one.
		if(null == Camera.main)
		{
			return null;
		}
		
		Vector2 worldPosition = Camera.main.ScreenToWorldPoint(inputPosition);
		// A raycast with a zero direction only reports colliders at this point.
		RaycastHit2D hit = Physics2D.Raycast(worldPosition, Vector2.zero);
		if (!hit)
		{
			return null;
		}
		
		// The hit only counts when the point lies inside the collider's axis-aligned bounds.
		if (!hit.collider.bounds.Contains(worldPosition))
		{
			return null;
		}
		
		if ("Block" != hit.collider.gameObject.tag)
		{
			return null;
		}

		return hit.collider.gameObject;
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
