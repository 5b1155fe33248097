/*
 * Wraps the user character list so it is serialized and saved as one value.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveUserCharacter {

    public List<UserCharacterDto> userCharacterDtoList; 
}
