/*
 * Holds the player's progress counters, settings, character records and mission records in one
 * instance that survives scene loads. Each getter loads its data on first read. When ES2.Exists
 * returns false for the path it builds defaults; otherwise it loads the stored string with the
 * "?encrypt=true" suffix and turns it into objects with JsonUtil. The matching Save method
 * serializes the field as it stands and stores it back. A change made through a getter's returned
 * object is persisted only when that Save method is called. The character and mission lists travel
 * inside the SaveUserCharacter and SaveUserMission wrapper objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUserDataManager : SingletonMonoBehaviourFast<GameUserDataManager>
{

    /// <summary>
    /// Null until UserDto is first read or set. SaveUserDto serializes this field directly, so read
    /// or set UserDto before saving or the save is given null.
    /// </summary>
    private UserDto _userDto;

    private UserConfigDto _userConfigDto;

    private List<UserCharacterDto> _userCharacterDtoList;

    private List<UserMissionDto> _userMissionDtoList;

    [SerializeField]
    private SaveUserCharacter _saveUserCharacter = new SaveUserCharacter();

    private SaveUserMission _saveUserMission = new SaveUserMission();

    protected override void Awake()
    {
        base.Awake();
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }


    /// <summary>
    /// ユーザーセーブ
    /// </summary>
    public UserDto UserDto
    {
        get
        {
            if (_userDto == null)
            {
                if (!ES2.Exists(Common.USER_DTO_PATH))
                {
                    _userDto = new UserDto();
                    // A first run gets a fresh UserDto whose gameMoney comes from InitializeConst;
                    // nothing is stored until SaveUserDto runs.
                    _userDto.gameMoney = InitializeConst.gameMoney;
                }
                else
                {
                    string saveData = ES2.Load<string>(Common.USER_DTO_PATH + "?encrypt=true");
                    _userDto = JsonUtil.GetDeserialize<UserDto>(saveData);
                }
            }
            return _userDto;
        }
        set
        {
            _userDto = value;
        }
    }

    /// <summary>
    /// セーブ
    /// </summary>
    public void SaveUserDto() {
		string saveData = JsonUtil.GetSerialize<UserDto>(_userDto);
        // Logs the full serialized string before storing it.
        LogUtil.Log(saveData);
        ES2.Save<string>(saveData, Common.USER_DTO_PATH + "?encrypt=true");
    }

    /// <summary>
    /// ユーザー設定セーブ
    /// </summary>
    public UserConfigDto UserConfigDto
    {
        get
        {
            if (_userConfigDto == null)
            {
                if (!ES2.Exists(Common.USER_CONFIG_DTO_PATH))
                {
                    // Defaults come from UserConfigDto's field initializers, such as volumes of
                    // 1.0.
                    _userConfigDto = new UserConfigDto();
                }
                else
                {
                    string saveData = ES2.Load<string>(Common.USER_CONFIG_DTO_PATH + "?encrypt=true");
                    _userConfigDto = JsonUtil.GetDeserialize<UserConfigDto>(saveData);
                }
            }
            return _userConfigDto;
        }
        set
        {
            _userConfigDto = value;
        }
    }

    /// <summary>
    /// セーブ
    /// </summary>
    public void SaveUserConfigDto()
    {
        // Uses the field, not the property, so UserConfigDto must have been read or set first.
        string saveData = JsonUtil.GetSerialize<UserConfigDto>(_userConfigDto);
        ES2.Save<string>(saveData, Common.USER_CONFIG_DTO_PATH + "?encrypt=true");
    }


    /// <summary>
    /// キャラクタ登録済みのリスト
    /// </summary>
    public List<UserCharacterDto> UserCharacterDtoList
    {
        get
        {
            if (_userCharacterDtoList == null)
            {
                if (!ES2.Exists(Common.USER_CHARACTER_PATH))
                {
                    _userCharacterDtoList = new List<UserCharacterDto>();

                    // With no save, the list starts with one record whose ID is
                    // InitializeConst.characterId, so it is not empty on a first run.
                    UserCharacterDto userCharacterDto = new UserCharacterDto();
                    userCharacterDto.characterId = InitializeConst.characterId;
                    _userCharacterDtoList.Add(userCharacterDto);
                }
                else
                {
                    string saveData = ES2.Load<string>(Common.USER_CHARACTER_PATH + "?encrypt=true");
                    // The loaded wrapper replaces _saveUserCharacter, and the getter hands out the
                    // wrapper's own list, so edits to the returned list are what the save writes.
                    _saveUserCharacter = JsonUtil.GetDeserialize<SaveUserCharacter>(saveData);
                    _userCharacterDtoList = _saveUserCharacter.userCharacterDtoList;
                }
            }
            return _userCharacterDtoList;
        }
        set
        {
            // Replaces the list without saving; call SaveUserCharacterDtoList to persist it.
            _userCharacterDtoList = value;
        }
    }

    /// <summary>
    /// リストセーブ
    /// </summary>
    public void SaveUserCharacterDtoList()
    {
        // Reads the field, not the property, so the list must already have been loaded or set. It
        // is put back into the wrapper before serializing.
        _saveUserCharacter.userCharacterDtoList = _userCharacterDtoList;
        string saveData = JsonUtil.GetSerialize<SaveUserCharacter>(_saveUserCharacter);
        ES2.Save<string>(saveData, Common.USER_CHARACTER_PATH + "?encrypt=true");
    }

    /// <summary>
    /// 指令済みリストの取得
    /// </summary>
    public List<UserMissionDto> UserMissionDtoList
    {
        get
        {
            if (_userMissionDtoList == null)
            {
                if (!ES2.Exists(Common.USER_MISSION_PATH))
                {
                    // No save means no mission records yet, so the list starts empty.
                    _userMissionDtoList = new List<UserMissionDto>();
                }
                else
                {
                    string saveData = ES2.Load<string>(Common.USER_MISSION_PATH + "?encrypt=true");
                    _saveUserMission = JsonUtil.GetDeserialize<SaveUserMission>(saveData);
                    _userMissionDtoList = _saveUserMission.userMissionDtoList;
                }
            }
            return _userMissionDtoList;
        }
        set
        {
            _userMissionDtoList = value;
        }
    }

    /// <summary>
    /// リストセーブ
    /// </summary>
    public void SaveUserMissionDtoList()
    {
        // Same rule as the character save: the field must already be loaded, which
        // UserMissionDao.InsertUserMissionDto ensures by reading the property first.
        _saveUserMission.userMissionDtoList = _userMissionDtoList;

        string saveData = JsonUtil.GetSerialize<SaveUserMission>(_saveUserMission);
        ES2.Save<string>(saveData, Common.USER_MISSION_PATH + "?encrypt=true");
    }
}
