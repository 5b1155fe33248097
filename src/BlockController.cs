/*
 * Drives an ordinary puzzle block through its life. It starts weightless as a trigger and slides
 * right in MOVE until the character's trigger switches it to BLOCK, where gravity, a solid
 * collider and a random push take over. Contact with objects tagged Block or Waku marks it fixed,
 * and fixed blocks raise the music pitch in the PitchWaku and PitchPinchWaku zones. Death turns
 * physics off, optionally after a delay, then plays an animation, a sound and an explosion chosen
 * by type before handing the object to RespawnPointController. Setup runs from Unity's Awake and
 * Start or from the pool's OnFastInstantiate, and flags keep each step to once per life.
 */
using UnityEngine;
using System;
using System.Linq;
/// <summary>
/// <para>ブロックのステート</para>
/// </summary>
public class BlockController : BaseMonoBehaviour, IFastPoolItem 
{
	protected enum State
	{
		MOVE,	//動く
		BLOCK,	//固定されるまで

	}
	///////////////////////////////////////////
	//画像
	///////////////////////////////////////////
	public Sprite[] sprites;
	public int spriteNumber;
	public int blockNumber;
	public float blockBaseCoinValue;
	public float blockBaseScore;
	///////////////////////////////////////////
	//フィールド
	///////////////////////////////////////////	
	
	protected readonly StateMachine<State> stateMachine = new StateMachine<State>();

	/// <summary>
	/// <para>ブロック</para>
	/// </summary>
    public float distance = 1.0F;
	/// <summary>
	/// blockType is this block's own kind, while _explosionBlockType is the kind passed to Death;
	/// only the latter picks the explosion in DeathAnimation.
	/// </summary>
	public int blockType = Common.BLOCK_TYPE_NORMAL;
	protected int _explosionBlockType = Common.BLOCK_TYPE_NORMAL;
	public string seString = "vanish";
	
	////////////////////
	// Component
	////////////////////

	[SerializeField]
	protected SpriteRenderer _spriteRenderer;
	
	[SerializeField]
	protected Animator _spriteAnm;
	
	[SerializeField]
	private GameObject _maker;

	[SerializeField]
	private GameObject _makerCoin;

	// 固定フラグを外部から取得する用
	public bool FixedFlag {get {return _fixedFlag;}}
	
	////////////////////
	// Game Life Cycle
	////////////////////
	private bool _fixedFlag;
	private bool _awakeFlag;	//Awakeした時のフラグ
	private bool _startFlag;	//Startした時のフラグ
	
	
	
	///////////////////////////////////////////
	//処理
	///////////////////////////////////////////
	
	#region Private Function
	////////////////////
	// Game Life Function(Private)
	////////////////////
	protected virtual void Awake(){

		if (!_awakeFlag) {
			AwakeLogic();
		}

	}
	void Start(){

		if (!_startFlag) {
			StartLogic();
		}
		
	}

	/// <summary>
	/// Zero gravity and a trigger collider keep a new block from falling or pushing other bodies
	/// until InitializeBlock turns both on.
	/// </summary>
	protected virtual void AwakeLogic()
	{
		// 最初は動かさない
		GetComponent<Rigidbody2D>().gravityScale = 0.0f; 
		
		GetComponent<PolygonCollider2D>().isTrigger = true;

		blockType = Common.BLOCK_TYPE_NORMAL;
		
		blockBaseCoinValue = Common.BLOCK_TYPE_BASE_COIN_VALUE_NORMAL;
		blockBaseScore = Common.BLOCK_TYPE_BASE_SCORE_VALUE_NORMAL;
		distance = Common.BLOCK_DISTANCE;
		//エフェクトオフ
		_maker.SetActive(false);
		_makerCoin.SetActive(false);
		_awakeFlag = true;
	}



	/// <summary>
	/// OnFastDestroy clears the state machine before reuse, so these states are added to an empty
	/// machine each life. The base block then starts in MOVE, unlike the subclasses, which enter
	/// BLOCK at once.
	/// </summary>
	protected virtual void StartLogic()
	{
		//ステート管理
		stateMachine.Add(BlockController.State.MOVE,null,UpdateMove,null);
		stateMachine.Add(BlockController.State.BLOCK,InitializeBlock,null,null);
		//移動開始
		stateMachine.SetState(BlockController.State.MOVE);

		//ランダムなスプライトで作る
		int spriteNo = UnityEngine.Random.Range(0,SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.fixedBlockSpriteList.Count);


		
		
		spriteNumber = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.fixedBlockSpriteList.ElementAt(spriteNo).Key;
		_spriteRenderer.sprite = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.fixedBlockSpriteList.ElementAt(spriteNo).Value;



		blockNumber = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.GetBlockUniqueNumber();
		
		
		// Cleared here so a reused block is unfixed again and, together with the cleared
		// _pitchWakuFlag, can set off the yellow-zone pitch change again.
		_fixedFlag = false;
		_startFlag = true;
	}	
	
	#region IPoolEvent
	////////////////////
	// IPoolEvent
	////////////////////
	public void OnFastInstantiate()
	{
		if (!_awakeFlag) {
			AwakeLogic();
		}
		if (!_startFlag) {
			StartLogic();
		}
		
	}

	public void OnFastDestroy()
	{
		// Restores full white color and the collider that Death disabled, so a reused block looks
		// and collides as a fresh one.
		stateMachine.Clear();
		_spriteRenderer.color = new Color(1.0f,1.0f,1.0f,1.0f);

		GetComponent<PolygonCollider2D>().enabled = true;
		
		_awakeFlag = false;
		_startFlag = false;
		_pitchWakuFlag = false;
	}

	#endregion IPoolEvent
	
	////////////////////
	// Game Life Cycle
	////////////////////
	
	void Update(){
		//ステートアップデート
		stateMachine.Update();
	}

	void UpdateMove(){
		//移動
		transform.position += Vector3.right * 5.0f * Time.deltaTime;
	}

	/// <summary>
	/// <para>固定される前のブロックを初期化する</para>
	/// </summary>
	void InitializeBlock(){

		seString = "vanish";

		//重力オンー
		GetComponent<Rigidbody2D>().gravityScale = Common.BLOCK_DEFAULT_GRAVITY_SCALE;	
		GetComponent<PolygonCollider2D>().isTrigger = false;
		
		transform.GetComponent<Rigidbody2D>().AddForce (Vector2.up*Common.ADD_FORCE_BLOCK_ATTACK);
		transform.GetComponent<Rigidbody2D>().AddForce (Vector2.right*UnityEngine.Random.Range(Common.ADD_FORCE_LEFT_BLOCK_ATTACK,Common.ADD_FORCE_RIGHT_BLOCK_ATTACK));
	}

	/// <summary>
	/// <para>ブロックが死ぬ時呼び出される</para>
	/// </summary>
	public virtual void Death(int lblockType = Common.BLOCK_TYPE_NORMAL,float delayTime = 0f,string lseString = null)
    {

        BaseSingletonEventModelMonoBehaviour<SkillModel>.Instance.SetBlockCount();

		_explosionBlockType = lblockType;
		// These happen at once even when the animation is delayed, so a doomed block stops
		// colliding and no longer gains fall speed while it waits.
		GetComponent<PolygonCollider2D>().enabled = false;	//当たり判定を消す
		GetComponent<Rigidbody2D>().gravityScale = 0;	//重力をなくす
		
		if( lseString != null )
			seString = lseString;

        // A zero or negative delay plays at once; otherwise Invoke calls DeathAnimation by name
        // later. For example, a delay of 0.2 starts the animation 0.2 s after this call.
        if (delayTime <= 0f)
        {
            DeathAnimation();
            return;
        }

        this.Invoke("DeathAnimation", delayTime);
    }

	/// <summary>
	/// <para>消滅アニメーション</para>
	/// </summary>
    public virtual void DeathAnimation()
    {

        _spriteAnm.SetTrigger("IsDead");
		SoundSystemManager.PlaySe( seString );

        // Each listed type spawns its explosion and calls DeadDestroy 0.3 s later, which runs a
        // subclass override where one exists. A type that is not listed gets only the animation
        // and the sound.
        switch (_explosionBlockType)
        {
            case Common.BLOCK_TYPE_NORMAL:
                Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.AirExplosionPrefab, transform.position, Quaternion.identity);
                this.Invoke("DeadDestroy", 0.3f);
                break;

			case Common.BLOCK_TYPE_BIG:
                Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.BigExplosionPrefab, transform.position, Quaternion.identity);
                this.Invoke("DeadDestroy", 0.3f);
                break;

            case Common.BLOCK_TYPE_RAINBOW:
                Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.RainbowExplosionPrefab, transform.position, Quaternion.identity);
                this.Invoke("DeadDestroy", 0.3f);
                break;

            case Common.BLOCK_TYPE_BOMB:
                Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.BombExplosionPrefab, transform.position, Quaternion.identity);
                this.Invoke("DeadDestroy", 0.3f);
                break;
			case Common.BLOCK_TYPE_LAST:
				Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.LastExplosionPrefab, transform.position, Quaternion.identity);
				
				// The fragment prefab's children are pushed alternately. sign starts at -1 and
				// flips before use, so the children get +x, -x, +x and so on, each force between
				// 222 and 444 in both x and y.
				GameObject kakera = (GameObject)Instantiate(_explosionPrefab,transform.position , Quaternion.identity);
				int sign = -1;
				foreach( Transform child in kakera.transform )
				{
					sign*=-1;
					child.gameObject.GetComponent<Rigidbody2D>().AddForce (new Vector2(UnityEngine.Random.Range(222.0f,444.0f)*sign,UnityEngine.Random.Range(222.0f,444.0f) ));
				}
				// This type hands the object to RespawnPointController at once rather than after
				// 0.3 s.
				SingletonMonoBehaviourFast<RespawnPointController>.Instance.BlockDestroy(gameObject);
				break;        
        }

    }

	protected virtual void DeadDestroy()
	{
		// Base blocks are passed to RespawnPointController here; BigBlockController and
		// RainbowBlockController override this with Destroy.
		SingletonMonoBehaviourFast<RespawnPointController>.Instance.BlockDestroy(gameObject);
	}

	/// <summary>
	/// <para>基盤より下に落ちるとき</para>
	/// </summary>
	public virtual void DeadLineDeath()
    {
		
		Death();
    }

	/// <summary>
	/// <para>何かに当たったとき呼び出される</para>
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){

		// A match on the character's name starts the launch: the block moves to the ForwardBlock
		// sorting layer, and the switch to BLOCK gives it gravity and the push.
		if ("GirlCharacter" == col.gameObject.name) {
			
			_spriteRenderer.sortingLayerName = "ForwardBlock";
			stateMachine.SetState(BlockController.State.BLOCK);
			
			return;
		}
		//色変えブロックに移動
		if ("ChangeColor" == col.gameObject.tag) {
			//色変え

			sprites = SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.blockSprites;
			Instantiate(SingletonMonoBehaviourFast<PrefabsManager>.Instance.ChangeColorExplosionPrefab, transform.position, Quaternion.identity);
			
			// Sprites are fetched from PuzzleSystemManager on each contact. skillValue2 values 1
			// to 8 pick index 0 to 7 (8 gives sprites[7]); other values keep the current color.
			switch( (int)SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.skillValue2 ) {
			
			case 1:
				spriteNumber = 0;

				_spriteRenderer.sprite = sprites[0];
				break;
			
			case 2:
				spriteNumber = 1;

				_spriteRenderer.sprite = sprites[1];
				break;
			
			case 3:
				spriteNumber = 2;

				_spriteRenderer.sprite = sprites[2];
				break;
			
			case 4:
				spriteNumber = 3;

				_spriteRenderer.sprite = sprites[3];
				break;
			
			case 5:
				spriteNumber = 4;

				_spriteRenderer.sprite = sprites[4];
				break;
			
			case 6:
				spriteNumber = 5;

				_spriteRenderer.sprite = sprites[5];
				break;
			
			case 7:
				spriteNumber = 6;

				_spriteRenderer.sprite = sprites[6];
				break;
			
			case 8:
				spriteNumber = 7;

				_spriteRenderer.sprite = sprites[7];
				break;
			}
		}

		// 固定されるブロックが黄色ゾーンに入ったら
		if (!_pitchWakuFlag ) {
			// Only the first fixed block that enters the yellow zone raises the pitch, and only
			// once per block life. _pitchWakuFlag is cleared on pool return.
			if (_fixedFlag && "PitchWaku" == col.gameObject.name) {

				SoundSystemManager.SetPitchBgm (1.2f);
				_pitchWakuFlag = true;

			}
		}

		// 固定されるブロックが赤ゾーンに入ったら
		if ( _fixedFlag ) {
			// Unlike the yellow zone, this has no once-only flag, so every fixed block entering
			// the red zone sets the pitch to 1.5 again.
			if ("PitchPinchWaku" == col.gameObject.name) {
				SoundSystemManager.SetPitchBgm (1.5f);
			}
		}

	}
	
	/// <summary>
	/// <para>何かに当たったとき呼び出される</para>
	/// </summary>
	void OnCollisionEnter2D(Collision2D col){

		// Checked before the fixed test, so even a fixed block touching Dai dies at once with the
		// last-block explosion, the fragment burst and the "uwaaaaa" sound.
		if ("Dai" == col.gameObject.tag) {
			Death(Common.BLOCK_TYPE_LAST,0f,"uwaaaaa");
		}
		
		//すでに固定されてたら何もしない
		if (_fixedFlag) {
			return;
		}
		
		//土管と壁に当たったら固定する
		if ("Block" == col.gameObject.tag || "Waku" == col.gameObject.tag) {
			_fixedFlag = true;
		}

		
	}


	#endregion

	// いまだにわからん感をどうにかしたいのでブロックの上に丸をつける
	// コインブロックならコイン丸
	public void OnMaker(bool coinMakerFlag = false) 
	{
		// Coin blocks show only the coin marker and return early, leaving the plain marker as it
		// was.
		if(coinMakerFlag)
		{
			_makerCoin.SetActive(true);
			return;
		}
		_maker.SetActive(true);
	}

	// それを消す
	public void OffMaker()
	{
		_maker.SetActive(false);
		_makerCoin.SetActive(false);
	}

	// ブロックがキャラクターに当たった時の表現
	public void StartHitEffect()
	{
		_spriteAnm.SetTrigger("IsHit");
	}
	
    #region Private Field
	////////////////////
	// Private Field
	////////////////////

	[SerializeField]
	private GameObject _explosionPrefab;	//破片

	private bool _pitchWakuFlag = false;

    #endregion
}
