/*
 * Shows one character card in two steps that must run in order. SetData stores the master DTO,
 * looks up its skill and the user's ownership, and chooses the portrait sprite. PlayAnimation then
 * writes the texts, rarity markers and shared frame from that stored state. Unowned characters get
 * a shadow sprite, question-mark texts and no rarity markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterUIController : BaseControllerMonoBehaviour
{
	// マスタキャラクターDto
	private MasterCharacterDto _masterCharacterDto;

	// マスタキャラクタースキルDto
	private MasterCharacterSkillDto _masterCharacterSkillDto;

	// キャラクター名
	[SerializeField]
	private Text _characterNameText;

	// キャラクター説明
	[SerializeField]
	private Text _characterDescriptionText;

	// スキル名
	[SerializeField]
	private Text _skillNameText;

	// スキル説明
	[SerializeField]
	private Text _skillDescriptionText;

	// キャラクターイメージ
	private Image _characterImage;

	// キャラクターレア表示
	[SerializeField]
	private GameObject[] rareList;

	// 所持しているか？
	private bool _possession;

	/// <summary>
	/// Awake.
	/// </summary>
	private void Awake()
	{
		// The Image is fetched in Awake, so SetData works even when it is called before this
		// object's Start.
		_characterImage = GetComponent<Image>();
	}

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
	/// セットデータ。
	/// </summary>
	public void SetData(MasterCharacterDto masterCharacterDto)
    {
		_masterCharacterDto = masterCharacterDto;
		// The skill is looked up whether or not the character is owned, but PlayAnimation reads it
		// only for owned ones.
		_masterCharacterSkillDto = DaoFactory.GetMasterCharacterSkillDao().GetMasterCharacterSkillDtoById(_masterCharacterDto.skillId);

		// 所持しているか
		UserCharacterDto userCharacterDto = BaseModel<UserModel>.Instance.GetUserCharacterDtoByCharacterId(_masterCharacterDto.id);
		if (null == userCharacterDto)
		{
			// 所持していない
			_characterImage.sprite = SingletonMonoBehaviourFast<GameResourceManager>.Instance.GetResource("Images/Character/Common/CharaGirlLShadow");
			_possession = false;
		}
		else
		{
			// 所持している
			_characterImage.sprite = SingletonMonoBehaviourFast<GameResourceManager>.Instance.GetResource(_masterCharacterDto.largeSizeFilePath);
			_possession = true;
		}
    }

	/// <summary>
	/// All markers are hidden first, then the first rareCount are shown; a rarity of 3 shows
	/// entries 0 to 2. rareCount must not exceed rareList.Length, or the indexing throws.
	/// </summary>
	private void _SetRare( int rareCount) {
	
		// 無効化する
		foreach(GameObject s in rareList){
			s.SetActive(false);
		}

		// 表示
		for(int i = 0 ; i < rareCount; i++) {
			rareList[i].SetActive(true);
		}
	
	}

	public void PlayAnimation()
	{
		// 所持していない
		if (_possession == false)
		{
			_characterNameText.text = "???????";
			_characterDescriptionText.text = "???????";
			_skillNameText.text = "???????";
			_skillDescriptionText.text = "???????";
			_SetRare(0);
			// The frame follows rarity even for unowned characters, so it reveals the tier while
			// the markers stay hidden.
			FrameController.Instance.SetFrame(_masterCharacterDto.rarityId);
		}
		// 所持している
		else
		{
			_characterNameText.text = _masterCharacterDto.characterName;
			_characterDescriptionText.text = _masterCharacterDto.description;
			_skillNameText.text = _masterCharacterSkillDto.skillName;
			_skillDescriptionText.text = _masterCharacterSkillDto.description;
			_SetRare(_masterCharacterDto.rarityId);
			FrameController.Instance.SetFrame(_masterCharacterDto.rarityId);
		}

	}
}
