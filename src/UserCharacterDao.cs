/*
 * Looks up the player's character records held by GameUserDataManager.
 */
using UnityEngine;
using System.Linq;

public class UserCharacterDao : BaseDao {

    public UserCharacterDao()
    {

    }

    public UserCharacterDto GetUserCharacterDtoByCharacterId(int characterId)
    {
        // Returns the first record with the given characterId, or null; reading the list also
        // loads it on first use.
        return SingletonMonoBehaviourFast<GameUserDataManager>.Instance.UserCharacterDtoList.Where(userCharacterDto => userCharacterDto.characterId == characterId).FirstOrDefault();
    }

}
