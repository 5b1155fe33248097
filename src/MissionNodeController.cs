/*
 * Fills one mission row and decides which end state it shows. Initialize stores the DTO, writes
 * the description, then calls SetMissionValue, which writes current and target progress from
 * GameUserDataManager's user data. That call may raise the DTO's status to achieved, or to already
 * received when the user's mission record says so. Initialize then hides the reward text, label
 * and both buttons, and reveals only the set that matches the final status. OnReceive passes the
 * cached id to MissionListController.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionNodeController : BaseMonoBehaviour
{
	// 説明
	[SerializeField]
	private Text _description;

	// 現在値
	[SerializeField]
	private Text _activeValue;

	// 最大値
	[SerializeField]
	private Text _maxValue;

	// 名称
	[SerializeField]
	private GameObject _givingItem;

	// 名称ラベル
	[SerializeField]
	private GameObject _givingItemLabel;

	// 受け取りボタン
	[SerializeField]
	private GameObject _givingButton;

	// 受け取り完了テキスト
	[SerializeField]
	private GameObject _givingFinishButton;
	/// <summary>
	/// ミッションのDto.
	/// </summary>
	private MasterMissionDto _masterMissionDto;

	/// <summary>
	/// ミッションのコード.
	/// </summary>
	private int _missionId;
	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start ()
	{
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update ()
	{
	}

	/// <summary>
	/// Initialize the specified masterMissionDto.
	/// </summary>
	/// <param name="masterMissionDto">Master mission dto.</param>
	public void Initialize(MasterMissionDto masterMissionDto) {

		// The id is cached separately because OnReceive sends only this id.
		_masterMissionDto = masterMissionDto;
		_missionId = _masterMissionDto.id;

		// 説明
		_description.text = _masterMissionDto.description;

		// 進捗状況
		SetMissionValue();

		// 特典詳細の設定
		if (_masterMissionDto.givingItemTypeId == Common.MISSION_GIVING_ITEM_TYPE_CHARACTER)
		{
			// キャラクター
			MasterCharacterDto masterCharacterDto = BaseModel<CharacterModel>.Instance.GetMasterCharacterDtoById(_masterMissionDto.givingItemId);
			// The reward text is filled in even when the status later leaves it hidden.
			_givingItem.GetComponent<Text>().text = masterCharacterDto.characterName;
		}
		else
		{
			// キャラクター以外
			_givingItem.GetComponent<Text>().text = Common.MISSION_GIVING_ITEM_GAME_MONEY_STRING;
		}

		// 特典
		_givingItem.SetActive(false);

		// ボタン
		_givingButton.SetActive(false);
		// 終了
		_givingFinishButton.SetActive(false);

		// ラベル
		_givingItemLabel.SetActive(false);

		// 特典詳細
		switch (_masterMissionDto.status)
		{
		// Because SetMissionValue ran before this switch, the status here already includes the
		// upgrades to achieved or already received. A status that matches no case leaves all four
		// elements hidden.
		case Common.MISSION_STATUS_NOT_ACHIEVED:
			// 未達成

			// 特典の表示
			_givingItem.SetActive(true);
			// ラベルの表示
			_givingItemLabel.SetActive(true);
            break;

		case Common.MISSION_STATUS_ACHIEVEMENT:
			// 受け取りボタンの表示
			_givingButton.SetActive(true);
			break;

		case Common.MISSION_STATUS_ALREADY_RECEIVED:
			//終了した
			_givingFinishButton.SetActive(true);
			break;
		}

	}

	/// <summary>
	/// 受け取りボタン押下.
	/// </summary>
   public void OnReceive()
	{
		// リストコントローラの報酬ミッションGUIを処理 
		MissionListController.Instance.OnMissionGivingItemReceved(_missionId);
	}

	/// <summary>
	/// 進捗を取得
	/// </summary>
	public void SetMissionValue()
	{
		// ユーザー情報を取得
		UserDto userDto = GameUserDataManager.Instance.UserDto;

		// ミッショングループIDによって分岐
		switch (_masterMissionDto.missionGroupId)
		{
		// Each case shows one user stat against its target and marks the mission achieved once the
		// stat reaches the target. For example, totalPlay 12 with conditionValue 10 shows "12" and
		// "10" and marks it achieved, while 9 leaves the status as it was. No case ever lowers the
		// status, and an unknown group id leaves both texts unchanged.
		case Common.MISSION_GROUP_ID_TOTAL_PLAY_COUNT:
			// ゲーム回数
			_activeValue.text = userDto.totalPlay.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.totalPlay >= _masterMissionDto.conditionValue)
			{
				// 条件達成
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;

		case Common.MISSION_GROUP_ID_PLAY_SCORE:
			// ハイスコア
			_activeValue.text = userDto.bestScore.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.bestScore >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_TOTAL_SCORE:
			// 累計スコア
			_activeValue.text = userDto.totalScore.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.totalScore >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_PLAY_GAME_MONEY:
			// ハイゲームマネー
			_activeValue.text = userDto.bestGameMoney.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.bestGameMoney >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_TOTAL_GAME_MONEY:
			// 累計ゲームマネー
			_activeValue.text = userDto.totalGameMoney.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.totalGameMoney >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_MAX_COMBO_COUNT:
			// ハイ連鎖数
			_activeValue.text = userDto.bestMaxCombo.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.bestMaxCombo >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_PLAY_BLOCK_DELETE_COUNT:
			// ハイ消しブロック数
			_activeValue.text = userDto.bestEraserBlock.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.bestEraserBlock >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_TOTAL_BLOCK_DELETE_COUNT:
			// 累計消しブロック数
			_activeValue.text = userDto.totalEraserBlock.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.totalEraserBlock >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		// The skill-based groups from here on compare against conditionValue2 rather than
		// conditionValue.
		case Common.MISSION_GROUP_ID_TOTAL_BOMB_SKILL_USE_COUNT:
			// スキル：ボム使用回数
			_activeValue.text = userDto.totalBombSkillCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalBombSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_TOTAL_BOMB_SKILL_BLOCK_DELETE_COUNT:
			// スキル：ボム累計消しブロック数
			_activeValue.text = userDto.totalBombSkillEraserBlockCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalBombSkillEraserBlockCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_TOTAL_COLOR_CHANGE_SKILL_USE_COUNT:
			// スキル：しずく使用回数
			_activeValue.text = userDto.totalColorChangeSkillCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalColorChangeSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_TOTAL_BIG_BLOCK_SKILL_USE_COUNT:
			// スキル：かたまり使用回数
			_activeValue.text = userDto.totalBigBlockSkillCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalBigBlockSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_TOTAL_DELETE_LINE_SKILL_USE_COUNT:
			// スキル：点撃ち使用回数
			_activeValue.text = userDto.totalDeleteLineSkillCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalDeleteLineSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_TOTAL_DELETE_LINE_SKILL_BLOCK_DELETE_COUNT:
			// スキル：点撃ち累計消しブロック数
			_activeValue.text = userDto.totalDeleteLineSkillEraserBlockCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalDeleteLineSkillEraserBlockCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		case Common.MISSION_GROUP_ID_TOTAL_RAINBOW_SKILL_USE_COUNT:
			// スキル：レインボー使用回数
			_activeValue.text = userDto.totalRainbowBlockSkillCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalRainbowBlockSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ACHIEVEMENT;
			}
			break;
		}

		// 受け取り済みかをチェック
		UserMissionDto userMissionDto = BaseModel<UserModel>.Instance.GetUserMissionDtoByMissionId(_missionId);
		// This check runs last so that a received record overrides an achieved result. A missing
		// record, or one with any other status, leaves the status from the switch in place.
		if (userMissionDto != null)
		{
			if (userMissionDto.status == Common.MISSION_STATUS_ALREADY_RECEIVED)
			{
				_masterMissionDto.status = Common.MISSION_STATUS_ALREADY_RECEIVED;
			}
		}
	}
}
