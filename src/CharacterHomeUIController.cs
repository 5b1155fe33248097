/*
 * Drives the home screen's character carousel: one focused character with left and right
 * neighbours looked up by sort number, moved by drags or arrow buttons. Awake puts a state machine
 * in IDLE and attaches InitializeGame to GAME, and Play switches to GAME. Input handlers do
 * nothing until then, or while the selection animator is mid-animation, and they only set animator
 * triggers. LeftSwipeFinish and RightSwipeFinish rotate the three DTOs, refill the vacated side
 * and refresh text, bar and character art through _ForcusAnimation. The two max flags are set
 * whenever a neighbour lookup returns null; they block swipes toward that end and hide that arrow.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class CharacterHomeUIController : BaseSingletonEventControllerMonoBehaviour<CharacterHomeUIController>, IBeginDragHandler, IEndDragHandler, IDragHandler, IDropHandler
{
	// アニメーションコントローラ.
	private Animator _animator;

	// キャラクター名テキスト
	[SerializeField]
	private TypefaceAnimator _characterName;

	// キャラクター説明テキスト
	[SerializeField]
	private TypefaceAnimator _characterDescription;

	// スキル名テキスト
	[SerializeField]
	private TypefaceAnimator _skillName;

	// スキル説明テキスト
	[SerializeField]
	private TypefaceAnimator _skillDescription;

	// 左矢印
	[SerializeField]
	private GameObject _leftArrow;

	// 右矢印
	[SerializeField]
	private GameObject _rightArrow;

	// 位置
	private Vector2 _startPosition;

	// キャラクター選択アニメーションコントローラ.
	[SerializeField]
	public Animator _selectCharacterAnimation;

	// キャラクターリスト.
	[SerializeField]
	private GameObject _characterList;

	// キャラクター選択状態管理ステートマシン.
	private readonly StateMachine<State> stateMachine = new StateMachine<State>();

	// フォーカスキャラクターマスタDto
	private MasterCharacterDto _focusMasterCharacterDto;

	// 左キャラクターマスタDto
	private MasterCharacterDto _leftMasterCharacterDto;

	// 右キャラクターマスタDto
	private MasterCharacterDto _rightMasterCharacterDto;

	// フォーカスキャラクターUIコントローラ.
	[SerializeField]
	private CharacterUIController _focusCharacterUIController;

	// 左キャラクターUIコントローラ.
	[SerializeField]
	private CharacterUIController _leftCharacterUIController; 

	// 右キャラクターUIコントローラ.
	[SerializeField]
	private CharacterUIController _rightCharacterUIController; 

	// 初期は左矢印、右矢印表示をなしにする
	private bool _initFlag = true;

	// 右MAXフラグ
	private bool _rightMaxFlag;

	// 左MAXフラグ
	private bool _leftMaxFlag;

	/// <summary>
	/// IDLE is selected here so that every input handler, each of which requires GAME, stays inert
	/// until Play is called.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		stateMachine.Add(State.IDLE);
		stateMachine.Add(State.GAME, InitializeGame);
		stateMachine.SetState(State.IDLE);
	}
		
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		// The swipe triggers go to this Animator, so it must be fetched before any input arrives.
		// The start button stays disabled until InitializeGame or OnAnimationFinish finds that the
		// user owns the focused character.
		_animator = GetComponent<Animator>();

		// disableに
		HomeSelectController.Instance.OnStartButtonDisable();

    }
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update ()
	{
		// Arrow visibility is derived again every frame from the max flags, so the arrows follow
		// any flag change on the next frame. Both flags start false, so both arrows show until
		// InitializeGame sets them.
		stateMachine.Update();

		// MAX
		if (_leftMaxFlag)
		{
			_leftArrow.SetActive(false);
		}
		else
		{
			_leftArrow.SetActive(true);
		}
		// MAX
		if (_rightMaxFlag)
		{
			_rightArrow.SetActive(false);
		}
		else
		{
			_rightArrow.SetActive(true);
		}
	}

	/// <summary>
	/// 	スタートボタンがクリックされた時。
	/// </summary>
	public void Play()
	{
		stateMachine.SetState(State.GAME);
	}

	/// <summary>
	/// オブジェクトのドラッグ開始時に呼び出される
	/// </summary>
	/// <param name="eventData">イベント</param>
	public void OnBeginDrag(PointerEventData eventData)
	{
		// Both guards must pass: the GAME state, and layer 0 of the selection animator sitting in
		// Base Layer.CharacterHomeUIIdle. Input that arrives during a swipe animation is dropped
		// rather than queued, and when this handler returns early, _startPosition keeps its value
		// from the previous drag.
		if (stateMachine.GetStateKey() != State.GAME)
		{
			return;
		}

		if (!_selectCharacterAnimation.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CharacterHomeUIIdle"))
		{
			return;
		}

		//マウスの座標をとっておく
		_startPosition = eventData.position;
	}

	/// <summary>
	/// オブジェクトのドラッグ終了時に呼び出される
	/// </summary> 
	/// <param name="eventData">イベント</param>
	public void OnEndDrag(PointerEventData eventData)
	{
		if (stateMachine.GetStateKey() != State.GAME)
		{
			return;
		}

		if (!_selectCharacterAnimation.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CharacterHomeUIIdle"))
		{
			return;
		}

		// A drag to the right, or one of zero distance, brings in the left neighbour via
		// IsRightSwipe. For example, a start x of 300 and an end x of 120 fires IsLeftSwipe
		// instead, unless _rightMaxFlag is set.
		if (_startPosition.x <= eventData.position.x)
		{
			if (!_leftMaxFlag)
			{
				_animator.SetTrigger("IsRightSwipe");
			}
		}
		else
		{
			if (!_rightMaxFlag)
			{
				_animator.SetTrigger("IsLeftSwipe");
			}
		}
	}

	/// <summary>
	/// 左ボタンクリック.
	/// </summary>
	public void OnButtonLeft()
	{
		if (stateMachine.GetStateKey() != State.GAME)
		{
			return;
		}

		if (!_selectCharacterAnimation.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CharacterHomeUIIdle"))
		{
			return;
		}

		// The left button behaves like a rightward drag: IsRightSwipe brings the left neighbour
		// into focus.
		if (!_leftMaxFlag)
		{
			_animator.SetTrigger("IsRightSwipe");
		}
	}

	/// <summary>
	/// 右ボタンクリック.
	/// </summary>
	public void OnButtonRight()
	{
		if (stateMachine.GetStateKey() != State.GAME)
		{
			return;
		}

		if (!_selectCharacterAnimation.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CharacterHomeUIIdle"))
		{
			return;
		}

		// The right button behaves like a leftward drag, firing IsLeftSwipe only while a right
		// neighbour exists.
		if (!_rightMaxFlag)
		{
			_animator.SetTrigger("IsLeftSwipe");
		}
	}

	/// <summary>
	/// オブジェクトのドラッグ中に呼び出される
	/// </summary>
	/// <param name="eventData">イベント</param>
	public void OnDrag(PointerEventData eventData)
	{

	}

	/// <summary>
	/// オブジェクトにドロップした時に呼び出される
	/// </summary>
	/// <param name="eventData">イベント</param>
    public void OnDrop(PointerEventData eventData)
    {

    }

	/// <summary>
	/// Gets フォーカスマスタキャラクターDto
	/// </summary>
	public MasterCharacterDto FocusMasterCharacterDto
	{
		// This stays null until InitializeGame runs. HomeSelectController reads its id when the
		// start button is pressed.
		get { return _focusMasterCharacterDto; }
	}

	/// <summary>
	/// ゲーム選択の初期化.
	/// </summary>
	public void InitializeGame()
	{
		// セレクトされたキャラクターを表示
		_focusMasterCharacterDto = DaoFactory.GetMasterCharacterDao().GetMasterCharacterDtoById(BaseModel<UserModel>.Instance.GetUserDto().selectCharacterId);
		// The focus comes from the user's saved selectCharacterId, and the next line writes the
		// same id back as the home selection.
		_focusCharacterUIController.SetData(_focusMasterCharacterDto);
		BaseModel<UserModel>.Instance.SetUserCharacterHomeSelectCharacter(_focusMasterCharacterDto.id);
		if (BaseModel<UserModel>.Instance.GetUserCharacterDtoByCharacterId(_focusMasterCharacterDto.id) != null)
		{
			HomeSelectController.Instance.OnStartButtonEnable();
		}

		// 左が先頭か？
		_leftMasterCharacterDto = DaoFactory.GetMasterCharacterDao().GetMasterCharacterDtoBySortNumberDescLastRow(_focusMasterCharacterDto.sortNumber - 1);
		// A null result from the lookup at sortNumber - 1 marks the left end. The flag stays true,
		// the left controller keeps whatever data it had, and Update hides the left arrow.
		_leftMaxFlag = true;
		if (null != _leftMasterCharacterDto)
		{
			_leftMaxFlag = false;
			_leftCharacterUIController.SetData(_leftMasterCharacterDto);
		}

		// 右が終わりか？
		_rightMasterCharacterDto = DaoFactory.GetMasterCharacterDao().GetMasterCharacterDtoBySortNumberAscFirstRow(_focusMasterCharacterDto.sortNumber + 1);
		// This mirrors the left side, with the lookup at sortNumber + 1.
		_rightMaxFlag = true;
		if (null != _rightMasterCharacterDto)
		{
			_rightMaxFlag = false;
			_rightCharacterUIController.SetData(_rightMasterCharacterDto);
		}

		// アニメーション
		_ForcusAnimation();

		// フォーカスキャラクターの発射準備ができた
		OnAnimationFinish();

		// バーとキャラクターアニメーションのセット
		BaseSingletonEventControllerMonoBehaviour<BarController>.Instance.SetBar(_focusMasterCharacterDto.sortNumber);
		// On this first call, _ForcusAnimation skips the character art because _initFlag is still
		// true, so the sprite is set and played here directly for an owned character. The bar was
		// already set inside _ForcusAnimation as well.
		if (BaseModel<UserModel>.Instance.GetUserCharacterDtoByCharacterId(_focusMasterCharacterDto.id) != null)
		{
			CharacterAnimationRootController.Instance.SetSprite(_focusMasterCharacterDto.middleSizeFilePath);
			CharacterAnimationRootController.Instance.Play();
		}
    }

	/// <summary>
	/// 左スワイプ終了時に実行する.
	/// </summary>
	public void LeftSwipeFinish()
	{
		// データセットし更新する
		_leftMaxFlag = false;
		// The left side rotates one place. With sort numbers 3, 4 and 5 focused on 4, left becomes
		// 4, focus becomes 5, and right is looked up from 6. The old right DTO is taken as the new
		// focus, and the handlers fire IsLeftSwipe only while _rightMaxFlag is false.
		_leftMasterCharacterDto = _focusMasterCharacterDto;
		_leftCharacterUIController.SetData(_leftMasterCharacterDto);

		_focusMasterCharacterDto = _rightMasterCharacterDto;
		_focusCharacterUIController.SetData(_focusMasterCharacterDto);
		BaseModel<UserModel>.Instance.SetUserCharacterHomeSelectCharacter(_focusMasterCharacterDto.id);

		// Only the vacated right slot needs a lookup, and it is made from the new focus's sort
		// number. The left side now holds a known DTO, so its flag was cleared above.
		_rightMasterCharacterDto = DaoFactory.GetMasterCharacterDao().GetMasterCharacterDtoBySortNumberAscFirstRow(_focusMasterCharacterDto.sortNumber + 1);
		_rightMaxFlag = true;
		if (null != _rightMasterCharacterDto)
		{
			_rightMaxFlag = false;
			_rightCharacterUIController.SetData(_rightMasterCharacterDto);
		}

		// アニメーション
		_ForcusAnimation();
	}

	/// <summary>
	/// 右スワイプ終了時に実行する.
	/// </summary>
	public void RightSwipeFinish()
	{
		// データセットし更新する
		_rightMaxFlag = false;
		// This mirrors LeftSwipeFinish. With 3, 4 and 5 focused on 4, right becomes 4, focus
		// becomes 3, and left is looked up from 2.
		_rightMasterCharacterDto = _focusMasterCharacterDto;
		_rightCharacterUIController.SetData(_rightMasterCharacterDto);

		_focusMasterCharacterDto = _leftMasterCharacterDto;
		_focusCharacterUIController.SetData(_focusMasterCharacterDto);
		BaseModel<UserModel>.Instance.SetUserCharacterHomeSelectCharacter(_focusMasterCharacterDto.id);

		_leftMasterCharacterDto = DaoFactory.GetMasterCharacterDao().GetMasterCharacterDtoBySortNumberDescLastRow(_focusMasterCharacterDto.sortNumber - 1);
		_leftMaxFlag = true;
		if (null != _leftMasterCharacterDto)
		{
			_leftMaxFlag = false;
			_leftCharacterUIController.SetData(_leftMasterCharacterDto);
		}

		// アニメーション
		_ForcusAnimation();
	}

	/// <summary>
	/// フォーカスキャラクターのアニメーション.
	/// </summary>
	private void _ForcusAnimation()
	{
		// The focus controller writes its texts and rarity from the ownership state captured in
		// its last SetData. The four text animators then replay.
		_focusCharacterUIController.PlayAnimation();
		_characterName.Play();
		_characterDescription.Play();
		_skillName.Play();
		_skillDescription.Play();

		// カードのセット
		BaseSingletonEventControllerMonoBehaviour<BarController>.Instance.SetBar(_focusMasterCharacterDto.sortNumber);

		// キャラクターアニメーションセット
		if (!_initFlag && BaseModel<UserModel>.Instance.GetUserCharacterDtoByCharacterId(_focusMasterCharacterDto.id) != null)
		{
			// The art block is skipped on the first call and for unowned characters. The first
			// owned character after that sets the sprite and plays it, and any later one goes
			// through FadeOut with the new path.
			if(CharacterAnimationRootController.Instance.IsSetSprite == false){
				CharacterAnimationRootController.Instance.SetSprite(_focusMasterCharacterDto.middleSizeFilePath);
				CharacterAnimationRootController.Instance.Play();
			}else{
				CharacterAnimationRootController.Instance.FadeOut(_focusMasterCharacterDto.middleSizeFilePath);
			}
		}
		// This is cleared after every call, so only the very first call skips the art.
		_initFlag = false;
	}

	/// <summary>
	/// フォーカスキャラクターの発射準備ができた時実行する
	/// </summary>
	public void OnAnimationFinish()
	{
		// タップ、スライドを有効にする
		if (BaseModel<UserModel>.Instance.GetUserCharacterDtoByCharacterId(_focusMasterCharacterDto.id) != null)
		{
			// This only ever enables the start button. Disabling it is left to OnAnimationStart.
			HomeSelectController.Instance.OnStartButtonEnable();
		}
	}

	/// <summary>
	/// アニメーションが始まったら実行する
	/// </summary>
	public void OnAnimationStart()
	{
		// タップ、スライドを無効にする
		HomeSelectController.Instance.OnStartButtonDisable();
	}

	/// <summary>
	/// ステート
	/// </summary>
	private enum State
	{
		/// <summary>
		/// IDLE has no callback attached, while GAME carries InitializeGame.
		/// </summary>
		IDLE,
		GAME
	}
}
