/// <summary>
/// Reads and updates the player's data held by GameUserDataManager: the user record, the config
/// record and the owned-character list. A mission reward either adds a character not yet owned or
/// adds game money, and returns a duplicate, success or failed code. SetResultUserData folds one
/// game into best and total values, adds skill counts by the character's skill type, saves, and
/// reports whether the score beat the stored best. Only positive money changes also raise
/// totalGameMoney. SetUserConfigDtoByUserName and SetUserCharacterHomeSelectCharacter change memory
/// only, so a later save call persists them.
/// </summary>
public class UserModel : BaseModel<UserModel> {
	public UserModel() {
	}

	public int SetMissionReceived(MasterMissionDto masterMissionDto) {
		
		LogUtil.Log(masterMissionDto.status);

		// 報酬受取済みであれば更新しない
		if (Common.MISSION_STATUS_ALREADY_RECEIVED == masterMissionDto.status) {
			return Common.RECEIVED_RESULT_TYPE_DUPRICATE;
		}

		switch (masterMissionDto.givingItemTypeId) {
			// キャラクタ
			case Common.GIVING_ITEM_TYPE_CHARACTER:
				// すでに保有していればNG
				UserCharacterDto userCharacterDto = GetUserCharacterDtoByCharacterId(masterMissionDto.givingItemId);
				if (null != userCharacterDto) {
					return Common.RECEIVED_RESULT_TYPE_DUPRICATE;
				}
			
				// 新規登録
				InserUserCharacterDto(masterMissionDto.givingItemId);
				return Common.RECEIVED_RESULT_TYPE_SUCCESS;

			// ジェム
			case Common.GIVING_ITEM_TYPE_COIN:
				UpdateGameMoney(masterMissionDto.amount);
				return Common.RECEIVED_RESULT_TYPE_SUCCESS;
			
			// ここには来ない
			default:
				return Common.RECEIVED_RESULT_TYPE_FAILED;
		}
	}

	public UserCharacterDto GetUserCharacterDtoByCharacterId(int characterId) {
		return DaoFactory.GetUserCharacterDao().GetUserCharacterDtoByCharacterId(characterId);
	}

	public void InserUserCharacterDto(int characterId) {
		UserCharacterDto userCharacterDto = new UserCharacterDto();
		userCharacterDto.characterId = characterId;
		GameUserDataManager.Instance.UserCharacterDtoList.Add(userCharacterDto);
		GameUserDataManager.Instance.SaveUserCharacterDtoList();
	}

	public UserDto GetUserDto() {
		return GameUserDataManager.Instance.UserDto;
	}

	public void UpdateGameMoney(int gameMoney) {
		_UpdateGameMoney(gameMoney);
		GameUserDataManager.Instance.SaveUserDto();
	}

	public bool SetResultUserData(int gameMoney, int score, int totalEraserBlock, int maxCombo, MasterCharacterDto masterCharacterDto, int skillBootCount, int skillEraserBlockCount) {
		bool newRecordFlag = false;
		// 最高スコアの時は新記録フラグをたてる
		if (GameUserDataManager.Instance.UserDto.bestScore < score) {
			GameUserDataManager.Instance.UserDto.bestScore = score;
			newRecordFlag = true;
		}
		
		// ジェムの更新
		_UpdateGameMoney(gameMoney);

		// プレーカウントの更新
		_UpdateTotalPlay(1);

		// スコアの更新
		_UpdateTotalScore(score);

		// 最高ジェムの更新
		if (GameUserDataManager.Instance.UserDto.bestGameMoney <= gameMoney) {
			GameUserDataManager.Instance.UserDto.bestGameMoney = gameMoney;
		}

		// 最大コンボ数の更新
		if (GameUserDataManager.Instance.UserDto.bestMaxCombo <= maxCombo) {
			GameUserDataManager.Instance.UserDto.bestMaxCombo = maxCombo;
		}

		// ブロック消し累計数
		if (GameUserDataManager.Instance.UserDto.bestEraserBlock <= totalEraserBlock) {
			GameUserDataManager.Instance.UserDto.bestEraserBlock = totalEraserBlock;
		}
		GameUserDataManager.Instance.UserDto.totalEraserBlock += totalEraserBlock;

		// スキル種類ごとの累計使用数を加算対象とする
		switch (masterCharacterDto.skillId) {
			case Common.SKILL_ID_BOMB:
				GameUserDataManager.Instance.UserDto.totalBombSkillCount += skillBootCount;
				GameUserDataManager.Instance.UserDto.totalBombSkillEraserBlockCount += skillEraserBlockCount;
				break;
			case Common.SKILL_ID_COLOR_CHANGE:
				GameUserDataManager.Instance.UserDto.totalColorChangeSkillCount += skillBootCount;
				break;
			case Common.SKILL_ID_DELETE_LINE:
				GameUserDataManager.Instance.UserDto.totalDeleteLineSkillCount += skillBootCount;
				GameUserDataManager.Instance.UserDto.totalDeleteLineSkillEraserBlockCount += skillEraserBlockCount;
				break;
			case Common.SKILL_ID_BIG_BLOCK:
				GameUserDataManager.Instance.UserDto.totalBigBlockSkillCount += skillBootCount;
				break;
			case Common.SKILL_ID_RAINBOW_BLOCK:
				GameUserDataManager.Instance.UserDto.totalRainbowBlockSkillCount += skillBootCount;
				break;
		}

		// 保存
		_UpdateUser();

		return newRecordFlag;
	}

	public int GetBestScoreValue() {
		return GameUserDataManager.Instance.UserDto.bestScore;
	}
	
	public UserConfigDto GetUserConfigDto() {
		return GameUserDataManager.Instance.UserConfigDto;
	}

	public void SetUserConfigDtoBySe(float volume) {
		GameUserDataManager.Instance.UserConfigDto.seVolume = volume;

		// 保存
		GameUserDataManager.Instance.SaveUserConfigDto();
	}

	public void SetUserConfigDtoByBgm(float volume) {
		GameUserDataManager.Instance.UserConfigDto.bgmVolume = volume;

		// 保存
		GameUserDataManager.Instance.SaveUserConfigDto();
	}

	public void SetUserConfigDtoByUserName(string userName) {
		GameUserDataManager.Instance.UserConfigDto.userName = userName;
	}

	public int SetUserConfigDtoByTotalHomeCharacterExplosion() {
		GameUserDataManager.Instance.UserConfigDto.totalHomeBlockExplosionCount++;

		// 保存
		GameUserDataManager.Instance.SaveUserConfigDto();

		return GameUserDataManager.Instance.UserConfigDto.totalHomeBlockExplosionCount;
	}
	
	public int SetUserConfigDtoByTotalMoviePlayCount() {
		GameUserDataManager.Instance.UserConfigDto.totalMoviePlayCount++;

		// 保存
		GameUserDataManager.Instance.SaveUserConfigDto();

		return GameUserDataManager.Instance.UserConfigDto.totalMoviePlayCount;
	}
	

	public void SetUserConfigDtoByAll() {
		// 保存
		GameUserDataManager.Instance.SaveUserConfigDto();
	}

	public void SetUserCharacterHomeSelectCharacter(int selectCharacterId) {
		
		if (null == BaseModel<CharacterModel>.Instance.GetMasterCharacterDtoById(selectCharacterId)) {
			LogUtil.Log("該当しないキャラクタIDです。");
			return;
		}
		
		GameUserDataManager.Instance.UserDto.selectCharacterId = selectCharacterId;
	}

	private void _UpdateGameMoney(int amount) {
		GameUserDataManager.Instance.UserDto.gameMoney += amount;
		if (0 < amount) {
			GameUserDataManager.Instance.UserDto.totalGameMoney += amount;
		}
	}

	private void _UpdateTotalPlay(int totalPlay) {
		GameUserDataManager.Instance.UserDto.totalPlay += totalPlay;
	}
	
	public void _UpdateTotalScore(int score) {
		GameUserDataManager.Instance.UserDto.totalScore += score;
	}

	private void _UpdateUser() {
		GameUserDataManager.Instance.SaveUserDto();
	}

	public UserMissionDto GetUserMissionDtoByMissionId(int missionId) {
		return DaoFactory.GetUserMissionrDao().GetUserMissionDtoByMissionId(missionId);
	}


	public void SetUserFuel() {
		_UpdateGameMoney(10000);
		_UpdateUser();
	}

	public void SetAllUserFuel() {
		
		GameUserDataManager.Instance.UserCharacterDtoList.Clear();
		var list = BaseModel<CharacterModel>.Instance.GetAllMasterCharacterDtoList();
		foreach (var masterCharacterDto in list) {
			UserCharacterDto userCharacterDto = new UserCharacterDto();
			userCharacterDto.characterId = masterCharacterDto.id;
			GameUserDataManager.Instance.UserCharacterDtoList.Add(userCharacterDto);
		}

		GameUserDataManager.Instance.SaveUserCharacterDtoList();
	}
	
	public void SetFuelPlay() {
		_UpdateTotalPlay(1);
		_UpdateUser();
	}

	public void SetFuelScore() {
		_UpdateTotalScore(10000000);
		_UpdateUser();
	}
	
	public void SetFuelMission(int gameMoney, int maxCombo, int totalEraserBlock, int bombSkillBootCount, int bombSkillEraserBlockCount, int colorSkillBootCount, int deleteSkillBootCount, int deleteSkillEraserBlockCount, int bigSkillBootCount, int skillBootCount, int rainbowSkillBootCount) {

		GameUserDataManager.Instance.UserDto.bestGameMoney = gameMoney;
		GameUserDataManager.Instance.UserDto.bestMaxCombo = maxCombo;
		GameUserDataManager.Instance.UserDto.bestEraserBlock = totalEraserBlock;
		GameUserDataManager.Instance.UserDto.totalEraserBlock += totalEraserBlock;

		GameUserDataManager.Instance.UserDto.totalBombSkillCount += bombSkillBootCount;
		GameUserDataManager.Instance.UserDto.totalBombSkillEraserBlockCount += bombSkillEraserBlockCount;
		GameUserDataManager.Instance.UserDto.totalColorChangeSkillCount += colorSkillBootCount;
		GameUserDataManager.Instance.UserDto.totalDeleteLineSkillCount += deleteSkillBootCount;
		GameUserDataManager.Instance.UserDto.totalDeleteLineSkillEraserBlockCount += deleteSkillEraserBlockCount;
		GameUserDataManager.Instance.UserDto.totalBigBlockSkillCount += bigSkillBootCount;
		GameUserDataManager.Instance.UserDto.totalRainbowBlockSkillCount += rainbowSkillBootCount;

		_UpdateUser();
	}
}
