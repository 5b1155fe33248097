/*
 * Runs the in-game skill UI for the selected character. It initializes the gauge, score and combo
 * views, loads the sound effects for the selected skill, and in GAME refreshes all views each
 * frame and offers the skill button once the gauge is full. SkillEffectPlay switches to
 * SKILL_EFFECT, which hides the button, plays the sounds and spawns the prefab for the selected
 * skill id. Play and Stop switch between GAME and IDLE. The button shows only with a full gauge,
 * in GAME, and while SkillButtonNonActive has not cleared the flag.
 */
using UnityEngine;

public class SelectCharacterController : BaseSingletonEventControllerMonoBehaviour<SelectCharacterController>
{
	#region Private Variable Field
	////////////////////
	// Private Variable Field
	////////////////////

	[SerializeField]
	private GameObject skillButton;

	readonly StateMachine<State> stateMachine = new StateMachine<State>();
	/// <summary>
	/// Starts true; SkillButtonNonActive clears it and SkillButtonActive sets it again. It gates
	/// only showing the button, not hiding it.
	/// </summary>
	private bool _skilButtonActiveFlag = true; 
	
	public enum State
	{
		IDLE,
		GAME,
        SKILL_EFFECT
	}
	
    #endregion
    
    #region Get Function
	////////////////////
	// Get Function
	////////////////////
	
	public State GetActiveStateKey()
	{
		return stateMachine.GetStateKey();
	}
	
	#endregion


    #region Run Command
    ////////////////////
    // Run Command
    ////////////////////
    
	protected override void Awake()
	{
		base.Awake();
		stateMachine.Add(State.IDLE, OnStateIdleInitialized, OnStateIdleProcessing, null);
		stateMachine.Add(State.GAME, OnStateGameInitialized, OnStateGameProcessing, OnStateGameFinalized);
		stateMachine.Add(State.SKILL_EFFECT, OnStateSkillEffectInitialized , null, null);
		// The button is hidden from the start; only SkillEButton shows it.
		stateMachine.SetState(State.IDLE);
        skillButton.SetActive( false );
	}
	
	private void Start()
	{
		
		BaseView<SkillGaugeView>.Instance.Initialize( 0 , SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillGaugeValue );
		BaseView<ScoreView>.Instance.Initialize( 0 );
		BaseView<ComboView>.Instance.Initialize( 0 );

        // Every listed skill loads a "skill" sound, and only delete line and rainbow block also
        // load "skillmu"; an unknown id loads nothing.
        switch( SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterSkillDto.id)
		{
			case Common.SKILL_ID_BOMB:
				SoundSystemManager.LoadSe("skill", "Se/SeBomb");
			break;

			case Common.SKILL_ID_COLOR_CHANGE:
				SoundSystemManager.LoadSe("skill", "Se/SeVanishColor");
			break;
			
			case Common.SKILL_ID_DELETE_LINE:
				SoundSystemManager.LoadSe("skillmu", "Talnobex/monster_before");
				SoundSystemManager.LoadSe("skill", "Se/SeVanishColor");
			break;
			
			case Common.SKILL_ID_BIG_BLOCK:
				SoundSystemManager.LoadSe("skill", "Se/SeBig");
			break;
			
			case Common.SKILL_ID_RAINBOW_BLOCK:
				SoundSystemManager.LoadSe("skillmu", "Talnobex/tokutohime");
				SoundSystemManager.LoadSe("skill", "Se/SeRainbow");
			break;
		}
	}
	
	
	private void Update()
	{
		stateMachine.Update();
	}

    #endregion

    #region Event Function
    /////////////////////
    // Event Function
    /////////////////////
	private void OnStateIdleInitialized()
	{
	}

	private void OnStateIdleProcessing()
	{
	}

	private void OnStateGameInitialized()
	{

		// Entering GAME empties the skill value and hides the button, so the gauge view starts
		// from zero each time Play is called.
		SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SkillValue = 0;
		skillButton.SetActive( false );
		
	}

	private void OnStateGameProcessing()
	{
		_SetView();
	}
	
	private void OnStateGameFinalized()
	{
		_SetView();
	}

    /// <summary>
    /// SKILL_EFFECT has no per-frame handler, so the views stop refreshing and the button stays
    /// hidden until Play returns to GAME.
    /// </summary>
    private void OnStateSkillEffectInitialized()
    {
        skillButton.SetActive( false );
    	SoundSystemManager.PlaySe( "skillmu" , 5);
		
        MasterCharacterSkillDto selectSkillDto = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterSkillDto;
		
		// The combo interval reset and the boot count happen before any prefab spawns. The id then
		// picks one of five prefabs; an unknown id spawns none but still plays both sounds.
		BaseSingletonEventControllerMonoBehaviour<ScoreController>.Instance.SetComboInterValReset ();
		
		SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SkillBootCount++	;

		switch( selectSkillDto.id)
		{
			case Common.SKILL_ID_BOMB:
                BeginBombSkillEffect();
			break;

			case Common.SKILL_ID_COLOR_CHANGE:
                BeginColorChangeSkillEffect();
			break;
			
			case Common.SKILL_ID_DELETE_LINE:
                BeginDeleteLineSkillEffect();
			break;
			
			case Common.SKILL_ID_BIG_BLOCK:
                BeginBigBlockSkillEffect();
			break;
			
			case Common.SKILL_ID_RAINBOW_BLOCK:
                BeginRainbowBlockSkillEffect();
			break;
		}
		
        SoundSystemManager.PlaySe( "skill" , 2);
    }
	
    private void BeginBombSkillEffect() {
        Instantiate( ( GameObject )Resources.Load( "Prefabs/Skill/Bomb" ),new Vector3( 0 , 0, 0 ),Quaternion.identity );
    }
    private void BeginColorChangeSkillEffect() {
        Instantiate( ( GameObject )Resources.Load( "Prefabs/Skill/ChangeColor" ),new Vector3( 0 , 0, 0 ),Quaternion.identity );
    }
    private void BeginDeleteLineSkillEffect() {
        // The delete-line effect is placed two units below the origin, while the other skill
        // prefabs spawn at the origin.
        Instantiate( ( GameObject )Resources.Load( "Prefabs/3710Effect/Skill/DeleteLineRoot" ),new Vector3( 0 , -2 , 0 ),Quaternion.identity );
    }
    private void BeginBigBlockSkillEffect() {
        Instantiate( ( GameObject )Resources.Load( "Prefabs/Skill/BigBlock" ),new Vector3(0 , 0 , 0 ),Quaternion.identity );
    }
    private void BeginRainbowBlockSkillEffect() {
        Instantiate( ( GameObject )Resources.Load( "Prefabs/Skill/RainbowBlock" ),new Vector3( 0 , 0 , 0 ),Quaternion.identity );
    }

    #endregion

    #region Public Function
    ////////////////////
    // Public Function
    ////////////////////
	public void Play( ){
		stateMachine.SetState(State.GAME);
	}
	
	public void Stop( ){
		stateMachine.SetState(State.IDLE);
	}

    public void SkillEffectPlay() {
        stateMachine.SetState( State.SKILL_EFFECT );
    }

    #endregion

	#region Private Function
	////////////////////
	// Sub Functions(Private)
	////////////////////
	private void _SetView()
	{	
		BaseView<LimitLifeView>.Instance.SetLimitLife(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.LimitLife);

		BaseView<ScoreView>.Instance.SetScore ( SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Score );
		
		BaseView<ComboView>.Instance.SetCombo(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Combo );

		BaseView<SkillGaugeView>.Instance.SetSkill ( SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SkillValue );

        BaseView<CoinView>.Instance.SetCoin(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.GivingCoinValue );

		SkillEButton();
	}
	
    #endregion
	#region Skill E
	////////////////////
	// Skill E
	////////////////////
	
    /// スキルボタン
	public void SkillEButton()
	{
		
		// Returns without hiding, so a button already shown stays visible while the gauge is below
		// max until something else hides it.
		if( !BaseSingletonEventModelMonoBehaviour<SkillModel>.Instance.IsMaxSkillGauge()) {
			return;
		}

		if( State.GAME != stateMachine.GetStateKey() )
			return;
		
		// 起動中以外は押せる
		if(_skilButtonActiveFlag)
			skillButton.SetActive( true );
	}

	// ボタンが押せない状態にする
	public void SkillButtonNonActive()
	{
		_skilButtonActiveFlag = false;
		skillButton.SetActive( false );
	}

	// ボタンが押せるようにする
	public void SkillButtonActive()
	{
		// Only lifts the block; the button itself reappears on the next SkillEButton call with a
		// full gauge in GAME.
		_skilButtonActiveFlag = true;
	}
	
	#endregion
}
