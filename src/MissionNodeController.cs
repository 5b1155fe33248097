using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the mission list: the description, progress numbers, and reward state.
/// </summary>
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

		_masterMissionDto = masterMissionDto;
		// The id is kept apart from the dto so that OnReceive passes only the id back to the list
		// controller.
		_missionId = _masterMissionDto.id;

		// 説明
		_description.text = _masterMissionDto.description;

		// 進捗状況
		SetMissionValue();

		// 特典詳細の設定
		if (_masterMissionDto.givingItemTypeId == 1)
		{
			// キャラクター
			MasterCharacterDto cdto = BaseModel<CharacterModel>.Instance.GetMasterCharacterDtoById(_masterMissionDto.givingItemId);
			// A character reward shows that character's name; any other reward type is shown as
			// coins.
			_givingItem.GetComponent<Text>().text = cdto.characterName;
		}
		else
		{
			// キャラクター以外
			_givingItem.GetComponent<Text>().text = "コイン";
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
		// Status 1 means not yet met: the reward and its label are shown, with no button.
		case 1:
			// 未達成

			// 特典の表示
			_givingItem.SetActive(true);
			// ラベルの表示
			_givingItemLabel.SetActive(true);
            break;

		// Status 2 means the condition is met and the claim button is shown.
		case 2:
			// 受け取りボタンの表示
			_givingButton.SetActive(true);
			break;

		// Status 3 means the reward has been received and the finished marker is shown.
		case 3:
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
		case 1:
			// ゲーム回数
			_activeValue.text = userDto.totalPlay.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.totalPlay >= _masterMissionDto.conditionValue)
			{
				// 条件達成
				_masterMissionDto.status = 2;
			}
			break;

		case 2:
			// ハイスコア
			_activeValue.text = userDto.bestScore.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.bestScore >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 3:
			// 累計スコア
			_activeValue.text = userDto.totalScore.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.totalScore >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 4:
			// ハイゲームマネー
			_activeValue.text = userDto.bestGameMoney.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.bestGameMoney >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 5:
			// 累計ゲームマネー
			_activeValue.text = userDto.totalGameMoney.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.totalGameMoney >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 6:
			// ハイ連鎖数
			_activeValue.text = userDto.bestMaxCombo.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.bestMaxCombo >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 7:
			// ハイ消しブロック数
			_activeValue.text = userDto.bestEraserBlock.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.bestEraserBlock >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 8:
			// 累計消しブロック数
			_activeValue.text = userDto.totalEraserBlock.ToString();
			_maxValue.text = _masterMissionDto.conditionValue.ToString();
			if (userDto.totalEraserBlock >= _masterMissionDto.conditionValue)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 9:
			// スキル：ボム使用回数
			_activeValue.text = userDto.totalBombSkillCount.ToString();
			// Groups 9 to 15 (skill counts) compare against conditionValue2, not conditionValue.
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalBombSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 10:
			// スキル：ボム累計消しブロック数
			_activeValue.text = userDto.totalBombSkillEraserBlockCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalBombSkillEraserBlockCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 11:
			// スキル：しずく使用回数
			_activeValue.text = userDto.totalColorChangeSkillCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalColorChangeSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 12:
			// スキル：かたまり使用回数
			_activeValue.text = userDto.totalBigBlockSkillCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalBigBlockSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 13:
			// スキル：点撃ち使用回数
			_activeValue.text = userDto.totalDeleteLineSkillCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalDeleteLineSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 14:
			// スキル：点撃ち累計消しブロック数
			_activeValue.text = userDto.totalDeleteLineSkillEraserBlockCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalDeleteLineSkillEraserBlockCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = 2;
			}
			break;
		case 15:
			// スキル：レインボー使用回数
			_activeValue.text = userDto.totalRainbowBlockSkillCount.ToString();
			_maxValue.text = _masterMissionDto.conditionValue2.ToString();
			if (userDto.totalRainbowBlockSkillCount >= _masterMissionDto.conditionValue2)
			{
				_masterMissionDto.status = 2;
			}
			break;
		}

		// 受け取り済みかをチェック
		UserMissionDto userMissionDto = BaseModel<UserModel>.Instance.GetUserMissionDtoByMissionId(_missionId);
		// A received record overrides the progress check, so a claimed mission shows 3 even after
		// its count is met again.
		if (userMissionDto != null)
		{
			if (userMissionDto.status == 3)
			{
				_masterMissionDto.status = 3;
			}
		}
	}
}
