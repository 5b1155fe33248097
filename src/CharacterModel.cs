/*
 * Passes character master lookups, one by id or the whole list, straight to the character master
 * DAO, with no caching or change to the results.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterModel : BaseModel<CharacterModel>
{
	public override void Initialize ()
	{
	}

	public MasterCharacterDto GetMasterCharacterDtoById (int characterId)
	{
		return DaoFactory.GetMasterCharacterDao ().GetMasterCharacterDtoById (characterId);
	}

	public List<MasterCharacterDto> GetAllMasterCharacterDtoList ()
	{
		return DaoFactory.GetMasterCharacterDao ().GetAllMasterCharacterDtoList ();
	}
}
