/*
 * Turns a lifted finger into a bomb detonation. While enabled it listens to EasyTouch touch-up
 * events, and only between Play and Stop does it map the touch into world space, find a
 * BombBlock-tagged collider under it, start a combo and break that bomb.
 */
using UnityEngine;

public class BombBlockTouchController : BaseSingletonEventControllerMonoBehaviour<BombBlockTouchController>
{
    #region Run Command
    ////////////////////
    // Run Command
    ////////////////////
    
    
    void OnEnable()
    {
        // A bomb breaks when the finger is lifted.
        EasyTouch.On_TouchUp += OnTouchUp;     
    }
    
    void OnDisable()
    {
        EasyTouch.On_TouchUp -= OnTouchUp;      
    }
    
    #endregion
    
    #region Event Function
    ////////////////////
    // Event Function
    ////////////////////

    protected override void OnDestroy()
    {
		// Unsubscribed in both OnDisable and OnDestroy, so the static event stops calling this
		// controller once it is disabled or destroyed.
		EasyTouch.On_TouchUp -= OnTouchUp;       
	}
    
    #endregion
    
    #region Private Function
    ////////////////////
    // Game Life Cycle(Private)
    ////////////////////

    protected override void Awake()
	{
		base.Awake();
		stateMachine.Add(State.IDLE, null, null, null);
		stateMachine.Add(State.GAME, null, null, null);
		stateMachine.SetState(State.IDLE);
	}


	private void Start()
	{
	}
	
	private void Update()
	{
	}

    ////////////////////
    // Public Function
    ////////////////////
    
	private void OnTouchUp(Gesture gesture)
	{
        Vector2 fingerPosition = gesture.position;
		
		// Touches are ignored in IDLE, which is the state from Awake until Play is called.
		if( State.GAME != stateMachine.GetStateKey() )
			return;

        if(null == Camera.main)
        {
            return;
        }

        Vector2 pos = Camera.main.ScreenToWorldPoint(fingerPosition);
        // A zero-length ray works as a point test for colliders at pos, and the bounds check below
        // confirms that the point lies inside the hit collider.
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);

       if(!hit)
       {
           return;
       }
       if( !hit.collider.bounds.Contains(pos) )
       {
           return;
       }
       if ("BombBlock" != hit.collider.gameObject.tag) {
           return;
       }


		BaseSingletonEventControllerMonoBehaviour<ScoreController>.Instance.BeginCombo ();


		hit.collider.gameObject.GetComponent<BombBlockController>().Break();

	}

	
	private enum State
	{
		IDLE,
		GAME
	}
	readonly StateMachine<State> stateMachine = new StateMachine<State>();
	
	public void Play( ){
		stateMachine.SetState(State.GAME);
	}
	
	public void Stop( ){
		stateMachine.SetState(State.IDLE);
	}
	
	#endregion
}
