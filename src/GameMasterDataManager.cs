/*
 * Loads the game's master tables from assets under the Resources path ExcelData into lists of
 * ScriptableObject rows, and keeps one copy alive across scene loads. Awake fills every table
 * except the mission group list. Each getter rebuilds its list when the field is null, so readers
 * such as MasterRespawnDao can ask through Instance at any time. Each Generate method reads only
 * the first sheet of its asset, makes one DTO per row and passes the row to that DTO's Initialize.
 * Calling a Generate method again replaces the field with a new list, and callers holding the old
 * list keep the previous objects.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameMasterDataManager : SingletonMonoBehaviourFast<GameMasterDataManager>
{
    /// <summary>
    /// Serialized fields show in the Unity inspector, but the Generate methods overwrite these
    /// lists at runtime.
    /// </summary>
    [SerializeField]
    private List<MasterCharacterDto> _masterCharacterDtoList;

    [SerializeField]
    private List<MasterCharacterSkillDto> _masterCharacterSkillDtoList;

    [SerializeField]
    private List<MasterMissionDto> _masterMissionDtoList;

    /// <summary>
    /// Nothing in this class fills this list, so it holds only what was serialized on the object.
    /// </summary>
    [SerializeField]
    private List<MasterMissionGroupDto> _masterMissionGroupDtoList;

    [SerializeField]
    private List<MasterGachaDto> _masterGachaDtoList;

    [SerializeField]
    private List<MasterRespawnDto> _masterRespawnDtoList;

    [SerializeField]
    private List<MasterComboDto> _masterComboDtoList;

    /// <summary>
    /// The duplicate check must come first. A second manager is destroyed and returns before any
    /// loading, so only the object Instance refers to reads the assets and survives scene loads.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);

        // Each Generate call touches only its own field and asset, so the order of these calls
        // does not change what gets loaded.
        GenerateCharacterDtoList();
        GenerateCharacterSkillDtoList();

        GenerateMissionDtoList();

        GenerateGachaDtoList();

        GenerateMasterRespwanDtoList();

        GenerateMasterComboDtoList();
    }

    public List<MasterCharacterDto> MasterCharacterDtoList
    {
        get
        {
            // Fallback for a read that comes before Awake has run or after the field was cleared;
            // the rebuilt list replaces the field.
            if (_masterCharacterDtoList == null)
            {
                GenerateCharacterDtoList();
            }
            return _masterCharacterDtoList;
        }
    }

    public List<MasterCharacterSkillDto> MasterCharacterSkillDtoList
    {
        get
        {
            if (_masterCharacterSkillDtoList == null)
            {
                GenerateCharacterSkillDtoList();
            }
            return _masterCharacterSkillDtoList;
        }
    }

    public List<MasterMissionDto> MasterMissionDtoList
    {
        get
        {
            if (_masterMissionDtoList == null)
            {
                GenerateMissionDtoList();
            }
            return _masterMissionDtoList;
        }
        // The setter swaps the whole list, and assigning null makes the next get reload from the
        // Mission asset.
        set
        {
        	_masterMissionDtoList = value;
		}
    }

    public List<MasterMissionGroupDto> MasterMissionGroupDtoList
    {
        // This getter has no rebuild step, unlike the others, so a null field is returned as null.
        get
        {
            return _masterMissionGroupDtoList;
        }
    }


    public List<MasterGachaDto> MasterGachaDtoList
    {
        get
        {
            if (_masterGachaDtoList == null)
            {
                GenerateGachaDtoList();
            }
            return _masterGachaDtoList;
        }
    }

    public List<MasterRespawnDto> MasterRespawnDtoList
    {
        get
        {
            if (_masterRespawnDtoList == null)
            {
                GenerateMasterRespwanDtoList();
            }
            return _masterRespawnDtoList;
        }
    }

    public List<MasterComboDto> MasterComboDtoList
    {
        get
        {
            if (_masterComboDtoList == null)
            {
                GenerateMasterComboDtoList();
            }
            return _masterComboDtoList;
        }
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public List<MasterCharacterDto> GenerateCharacterDtoList()
    {

        // リスト生成開始
        _masterCharacterDtoList = new List<MasterCharacterDto>();

        // Excelファイルの情報取得
        CharacterEntity excelData = Resources.Load<CharacterEntity>("ExcelData/Character");

        // Only sheets[0] is read. The asset must exist at ExcelData/Character, because
        // Resources.Load returns null when it is missing and reading sheets then throws. An empty
        // sheet gives an empty list.
        foreach (var excelDto in excelData.sheets[0].list)
        {
            // Rows are ScriptableObjects, so they are made with CreateInstance instead of new,
            // then filled by Initialize.
            MasterCharacterDto masterCharacterDto = ScriptableObject.CreateInstance<MasterCharacterDto>();
            masterCharacterDto.Initialize(excelDto);
            _masterCharacterDtoList.Add(masterCharacterDto);
        }
        return _masterCharacterDtoList;
    }

    public List<MasterCharacterSkillDto> GenerateCharacterSkillDtoList()
    {

        // リスト生成開始
        _masterCharacterSkillDtoList = new List<MasterCharacterSkillDto>();

        // Excelファイルの情報取得
        CharacterSkillEntity excelData = Resources.Load<CharacterSkillEntity>("ExcelData/CharacterSkill");

        // Same first-sheet rule as the character table; the asset at ExcelData/CharacterSkill must
        // exist.
        foreach (var excelDto in excelData.sheets[0].list)
        {
            MasterCharacterSkillDto masterCharacterSkillDto = ScriptableObject.CreateInstance<MasterCharacterSkillDto>();
            masterCharacterSkillDto.Initialize(excelDto);
            _masterCharacterSkillDtoList.Add(masterCharacterSkillDto);
        }
        return _masterCharacterSkillDtoList;
    }

    public List<MasterMissionDto> GenerateMissionDtoList()
    {

        // リスト生成開始
        _masterMissionDtoList = new List<MasterMissionDto>();

        // Excelファイルの情報取得
        MissionEntity excelData = Resources.Load<MissionEntity>("ExcelData/Mission");

        // The mission list rebuilt here is the one the MasterMissionDtoList setter can replace.
        foreach (var excelDto in excelData.sheets[0].list)
        {
            MasterMissionDto masterMissionDto = ScriptableObject.CreateInstance<MasterMissionDto>();
            masterMissionDto.Initialize(excelDto);
            _masterMissionDtoList.Add(masterMissionDto);
        }
        return _masterMissionDtoList;
    }

    public List<MasterGachaDto> GenerateGachaDtoList()
    {

        // リスト生成開始
        _masterGachaDtoList = new List<MasterGachaDto>();

        // Excelファイルの情報取得
        GachaEntity excelData = Resources.Load<GachaEntity>("ExcelData/Gacha");

        // Needs the asset at ExcelData/Gacha; each row becomes one MasterGachaDto in sheet order.
        foreach (var excelDto in excelData.sheets[0].list)
        {
            MasterGachaDto gachaDto = ScriptableObject.CreateInstance<MasterGachaDto>();
            gachaDto.Initialize(excelDto);
            _masterGachaDtoList.Add(gachaDto);
        }
        return _masterGachaDtoList;
    }

	public List<MasterRespawnDto> GenerateMasterRespwanDtoList()
	{

		// リスト生成開始
		_masterRespawnDtoList = new List<MasterRespawnDto> ();

		// Excelファイルの情報取得
		RespawnEntity excelData = Resources.Load<RespawnEntity> ("ExcelData/Respawn");

		// Sheet row order becomes list order, and MasterRespawnDao's first-match lookup depends on
		// that order.
		foreach (var excelDto in excelData.sheets [0].list) {
			MasterRespawnDto masterRespawn = ScriptableObject.CreateInstance<MasterRespawnDto> ();
			masterRespawn.Initialize (excelDto);
			_masterRespawnDtoList.Add (masterRespawn);
		}
		return _masterRespawnDtoList;
	}

    public List<MasterComboDto> GenerateMasterComboDtoList()
    {

        // リスト生成開始
        _masterComboDtoList = new List<MasterComboDto>();

        // Excelファイルの情報取得
        ComboEntity excelData = Resources.Load<ComboEntity>("ExcelData/Combo");

        // Needs the asset at ExcelData/Combo; rows are copied in sheet order with no filtering.
        foreach (var excelDto in excelData.sheets[0].list)
        {
            MasterComboDto masterComboDto = ScriptableObject.CreateInstance<MasterComboDto>();
            masterComboDto.Initialize(excelDto);
            _masterComboDtoList.Add(masterComboDto);
        }
        return _masterComboDtoList;
    }
}
