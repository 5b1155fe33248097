/*
 * Runs one puzzle session as a scene singleton. It holds the per-game counters and the current
 * drag chain that the models read and write, and it drives play through a state machine: ready,
 * game, skill effect, kill camera, continue, game over and result. Awake registers the states,
 * picks four distinct block sprites, wires the game-complete and game-over events, and loads
 * sounds. Start initialises the models and enters READY. Each state's entry method starts or stops
 * the controllers for that phase, and the public On* methods are the transitions that other code
 * calls.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class PuzzleSystemManager : SingletonMonoBehaviourFast<PuzzleSystemManager>
{

	public Sprite[] blockSprites;

	/// <summary>
	/// Life count that LimitLifeModel.DecrementLife lowers. Continuing sets it back to 1.
	/// </summary>
	[SerializeField] private int _limitLife;
	private int _score;
	private int _combo;
	private int _maxCombo;
	private int _skillBootCount;
	private int _skillEraserBlockCount;
	/// <summary>
	/// The drag chain shared with DrawLineModel. The property has no setter and the field is not
	/// reassigned here, so callers always get this same list.
	/// </summary>
	private List<DragBlockDto> _blockData = new List<DragBlockDto> ();
	private MasterCharacterDto _selectMasterCharacterDto;
	private MasterCharacterSkillDto _selectMasterCharacterSkillDto;
	private int _totalBlockClearNumber;
	private int _skillValue;
	private int _givingCoinValue;

	/// <summary>
	/// Counter behind GetBlockUniqueNumber. That method returns the current value and then
	/// increments it, so numbers start at 0 and each call gets the next one.
	/// </summary>
	private int _blockUniqueNumber;
	private int _continueCount;

	private int _seVanishId;

	[SerializeField] private DialogController _untiyAdsDialog;

	private enum State {
		READY,
		GAME,
		SKILL_EFFECT,
		KILL_CAMERA,
		CONTINUE,
		GAME_OVER,
		RESULT
	}
	private readonly StateMachine<State> stateMachine = new StateMachine<State>();



	/// <summary>
	/// Maps each picked sprite index to its sprite. Awake fills it with four entries.
	/// </summary>
	[SerializeField] public Dictionary<int, Sprite> fixedBlockSpriteList = new Dictionary<int, Sprite>();


	public int LimitLife {
		get { return this._limitLife; }
		set { this._limitLife = value; }
	}
	public int Score {
		get { return this._score; }
		set { this._score = value; }
	}
	public int Combo {
		get { return this._combo; }
		set { this._combo = value; }
	}
	public int MaxCombo {
		get { return this._maxCombo; }
		set { this._maxCombo = value; }
	}
	public int SkillBootCount {
		get { return this._skillBootCount; }
		set { this._skillBootCount = value; }
	}
	public int SkillEraserBlockCount {
		get { return this._skillEraserBlockCount; }
		set { this._skillEraserBlockCount = value; }
	}
	public List<DragBlockDto> BlockData {
		get { return this._blockData; }
	}
	/// <summary>
	/// Loaded on first read from the character DAO using GameSystemManager.SelectCharacterId, then
	/// cached. A null lookup result is not cached, so the lookup repeats on each later read.
	/// </summary>
	public MasterCharacterDto SelectMasterCharacterDto {
		get {
			if (null == this._selectMasterCharacterDto) {
				LogUtil.Log("characterId :"+GameSystemManager.Instance.SelectCharacterId);
				this._selectMasterCharacterDto = DaoFactory.GetMasterCharacterDao ().GetMasterCharacterDtoById (GameSystemManager.Instance.SelectCharacterId);
			}
			return this._selectMasterCharacterDto;
		}
	}
	/// <summary>
	/// Also loaded on first read and cached. It reads SelectMasterCharacterDto for the skillId, so
	/// it loads the character first if that is not yet loaded.
	/// </summary>
	public MasterCharacterSkillDto SelectMasterCharacterSkillDto {
		get {
			if (null == this._selectMasterCharacterSkillDto) {
				this._selectMasterCharacterSkillDto = DaoFactory.GetMasterCharacterSkillDao ().GetMasterCharacterSkillDtoById (this.SelectMasterCharacterDto.skillId);
			}
			return this._selectMasterCharacterSkillDto;
		}
	}
	public int TotalBlockClearNumber {
		get { return this._totalBlockClearNumber; }
		set { this._totalBlockClearNumber = value; }
	}
	public int SkillValue {
		get { return this._skillValue; }
		set { this._skillValue = value; }
	}
	public int GivingCoinValue {
		get { return this._givingCoinValue; }
		set { this._givingCoinValue = value; }
	}
	public int GetBlockUniqueNumber ()
	{
		return this._blockUniqueNumber++;
	}

	public int ContinueCount {
		get { return this._continueCount; }
		set { this._continueCount = value; }
	}


	protected override void Awake ()
	{
		base.Awake ();
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		//ステート管理のクラス
		//初期化用の読み込みのStateです;
		this.stateMachine.Add(State.READY, this.InitializeReady);
		//ゲームプレイStateです;
		this.stateMachine.Add(State.GAME, this.InitializeGame);
		//スキル演出のStateです;
		this.stateMachine.Add(State.SKILL_EFFECT, this.InitializeSkillEffect);
		//キルカメラのStateです;
		this.stateMachine.Add(State.KILL_CAMERA, this.InitializeKillCamera, null, this.FinishKillCamera);
		//コンティニュー判定をするStateです;
		this.stateMachine.Add(State.CONTINUE, this.InitializeContinue);
		//ゲームオーバー処理のStateです;
		this.stateMachine.Add(State.GAME_OVER, this.InitializeGameOver);
		//ゲームのスコ-アを出すStateです;
		this.stateMachine.Add(State.RESULT, this.InitializeResult);


		// Draws random indexes until four distinct ones are picked and retries on repeats.
		// blockSprites needs at least four entries, or the loop cannot finish.
		List<int> pickedSpriteIndexes = new List<int>();

		while(true){
			int spriteIndex = UnityEngine.Random.Range(0,blockSprites.Length);
			if (pickedSpriteIndexes.Contains(spriteIndex)) {
				continue;
			}
			pickedSpriteIndexes.Add(spriteIndex);
			fixedBlockSpriteList.Add(spriteIndex,blockSprites[spriteIndex]);


			if(4<=pickedSpriteIndexes.Count){
				break;
			}
		}

		// Clearing before adding leaves this manager's handler as the only listener for each event
		// after Awake, whatever was registered before.
		GameModel.Instance.clearEvents ();
		GameModel.Instance.addEventListener (GameModel.EVENT_GAME_COMPLETE, OnChangeUpdateGame);
		LimitLifeModel.Instance.clearEvents ();
		LimitLifeModel.Instance.addEventListener (LimitLifeModel.GAME_OVER, OnChangeUpdateContinue);


		//BGMの読み込み
		SoundSystemManager.LoadBgm ("game", "Bgm/famipop3");
		//SEの読み込み
		SoundSystemManager.LoadSe("bestScore","Se/bestscore");
		SoundSystemManager.LoadSe("dustbox","Se/SeGomi");
		SoundSystemManager.LoadSe("vanish", "Minato/B_01_dame_kyou_02");
		SoundSystemManager.LoadSe("uwaaaaa", "Minato/23_nekketsu_down");
		SoundSystemManager.LoadSe("ade", "Minato/ade");
		SoundSystemManager.LoadSe("biguwa", "Minato/uwa__uwa_uwa__");
		SoundSystemManager.LoadSe ("gameOver", "Se/JingleGameOver");
		SoundSystemManager.LoadSe ("allright", "Minato/gameOver");
		SoundSystemManager.LoadSe ("readyGo", "Minato/readyGo");
	}
	void Start ()
	{
		// The models register their listeners here, after Awake. Only then does the game enter
		// READY.
		DrawLineModel.Instance.Initialize ();
		ScoreModel.Instance.Initialize ();
		LimitLifeModel.Instance.Initialize ();

		//BGMの再生
		SoundSystemManager.PlayBgm ("game");

		this.stateMachine.SetState (State.READY);
	}

	void Update ()
	{
		this.stateMachine.Update ();
	}
	//StateUpdateMethod
	void InitializeReady()
	{
		//演出の長さを計算し音源の再生時間ごとに合わせてます
		//それをInvokeで実行しています
		Invoke("ReadySe",0.5f);

		ReadyController.Instance.Play();
	}
	/// <summary>
	/// InitializeReady calls this by name through Invoke, 0.5 seconds after READY begins. Renaming
	/// it breaks the delayed start sound.
	/// </summary>
	void ReadySe(){
		SoundSystemManager.PlaySe ("readyGo",4);
	}

	/// <summary>
	/// GAME entry starts respawn, the dead zone, dragging, the character and bomb touches, and
	/// enables the skill button.
	/// </summary>
	void InitializeGame() {
		RespawnPointController.Instance.Play();
		DeadZoneController.Instance.Play ();

		GameDragController.Instance.Play ();

		SelectCharacterController.Instance.Play ();
		BombBlockTouchController.Instance.Play ();
		SelectCharacterController.Instance.SkillButtonActive ();

	}

	/// <summary>
	/// SKILL_EFFECT pauses respawn, dragging and bomb touches but leaves the dead zone running
	/// while the skill plays.
	/// </summary>
	void InitializeSkillEffect()
	{
		RespawnPointController.Instance.Stop ();
		GameDragController.Instance.Stop ();
		BombBlockTouchController.Instance.Stop ();

		SelectCharacterController.Instance.SkillEffectPlay ();
	}

	/// <summary>
	/// KILL_CAMERA disables the skill button on entry, and FinishKillCamera turns it back on.
	/// </summary>
	void InitializeKillCamera()
	{
		SelectCharacterController.Instance.SkillButtonNonActive ();

		RespawnPointController.Instance.Stop();
		GameDragController.Instance.Stop ();
		BombBlockTouchController.Instance.Stop ();

		KillCameraController.Instance.Play ();
	}
	void FinishKillCamera ()
	{
		SelectCharacterController.Instance.SkillButtonActive ();
	}

	void InitializeContinue()
	{
		RespawnPointController.Instance.Stop();
		GameDragController.Instance.Stop ();
		BombBlockTouchController.Instance.Stop ();

		ContinueController.Instance.Play();
	}

	/// <summary>
	/// GAME_OVER stops every gameplay controller, including the dead zone and character, before
	/// showing the game-over screen.
	/// </summary>
	void InitializeGameOver()
	{
		GameDragController.Instance.Stop ();
		RespawnPointController.Instance.Stop();
		DeadZoneController.Instance.Stop ();
		SelectCharacterController.Instance.Stop ();
		BombBlockTouchController.Instance.Stop ();

		LogUtil.Log ("InitGameOver");
		GameOverController.Instance.Play();
	}

	void InitializeResult()
	{
		// Any chain left on screen is cleared before the result screen shows.
		DrawLineModel.Instance.DrawAllClear ();
		GameOverController.Instance.Stop();
		ResultController.Instance.Play();
	}

	/// <summary>
	/// キルカメラ行動Method
	/// </summary>
	public void OnChangeUpdateKillCamera()
	{
		this.stateMachine.SetState (State.KILL_CAMERA);
	}

	/// <summary>
	/// ゲームに行くMethod
	/// </summary>
	public void OnContinueComplete ()
	{
		// A continue restores exactly one life, notifies the respawn controller, and re-enters
		// GAME through the same handler that EVENT_GAME_COMPLETE uses.
		this.LimitLife = 1;
		RespawnPointController.Instance.SetContinue ();
		OnChangeUpdateGame ();
	}

	protected void OnChangeUpdateGame()
	{
		// The chain is cleared before GAME is entered so that a drag from before the pause does
		// not carry over.
		DrawLineModel.Instance.DrawAllClear ();
		this.stateMachine.SetState (State.GAME);
	}

	/// <summary>
	/// コンティニュー判定MethodMethod
	/// </summary>
	public	void OnChangeUpdateContinue()
	{
		LogUtil.Log ("残りのコンティニュー回数は？:"+PuzzleSystemManager.Instance.ContinueCount);
		LogUtil.Log ("定数:"+Common.CONTINUE_POSSIBLE_COUNT);
		// Once ContinueCount reaches CONTINUE_POSSIBLE_COUNT, the game goes straight to GAME_OVER.
		// For example, a count of 1 against a limit of 1 ends the game. This method does not
		// increment ContinueCount itself.
		if (Common.CONTINUE_POSSIBLE_COUNT <= PuzzleSystemManager.Instance.ContinueCount) {
			this.OnChangeUpdateGameOver ();
			return;
		}
		this.stateMachine.SetState (State.CONTINUE);
	}

	/// <summary>
	/// ゲームオーバーMethod
	/// </summary>
	public void OnChangeUpdateGameOver()
	{
		this.stateMachine.SetState (State.GAME_OVER);
	}

	/// <summary>
	/// ゲーム終了Method
	/// </summary>
	public void OnChangeUpdateResult()
	{
		this.stateMachine.SetState (State.RESULT);
	}

	/// <summary>
	/// スキル演出MethodMethod
	/// </summary>
	public void OnSkillEffectBegin()
	{
		// The skill starts only with a full gauge and only from GAME. Presses in any other state
		// are ignored.
		if (!SkillModel.Instance.IsMaxSkillGauge()){
			return;
		}
		if (this.stateMachine.GetStateKey () != State.GAME){
			return;
		}
		this.stateMachine.SetState (State.SKILL_EFFECT);
	}

	public void OnRetry()
	{
		FadeController.Instance.LoadLevel("Main",FadeController.TYPE_EMT);
	}

	public void OnHome()
	{
		FadeController.Instance.LoadLevel("Home",FadeController.TYPE_EMT);
	}

	public void OnUnityAds()
	{
		// Nothing happens when no ad is ready. Only a Finished result sends the movie-play ranking
		// and grants the reward, and any other result grants nothing.
		if (Advertisement.IsReady ()) {
			ShowOptions so = new ShowOptions ();
			so.resultCallback = result => {
				LogUtil.Log("OnClickComplete"+result);
				switch (result)
				{
				case ShowResult.Finished: 
					SingletonMonoBehaviourFast<LobiManager>.Instance.
						SendRanking(Common.LOBI_TOTAL_MOVIE_PLAY_COUNT_ID
							,UserModel.Instance.SetUserConfigDtoByTotalMoviePlayCount());

					this.OnUnityAdsCompleteDialog ();
					break;
				}
			};
			Advertisement.Show (null, so);
			return;
		}
	}
	public void OnUnityAdsCompleteDialog()
	{
		// Disables the result screen's ad option, grants UNITY_ADS_GIVING_GAME_MONEY to the user
		// and opens the reward dialog.
		ResultController.Instance.OnUnityAdsDisable ();
		UserModel.Instance.UpdateGameMoney (Common.UNITY_ADS_GIVING_GAME_MONEY);
		_untiyAdsDialog.OnOpen ();
	}

	/// <summary>
	/// OnTestGamePlay runs the continue check directly. OnTestSkillMax fills the skill gauge to the
	/// character's skillGaugeValue.
	/// </summary>
	public void OnTestGamePlay(){
		OnChangeUpdateContinue ();
	}
	public void OnTestSkillMax(){
		PuzzleSystemManager.Instance.SkillValue = PuzzleSystemManager.Instance.SelectMasterCharacterDto.skillGaugeValue;
	}
}
