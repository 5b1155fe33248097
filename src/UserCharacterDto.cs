/*
 * Holds one user character record, identified only by its character ID.
 */
using UnityEngine;

public class UserCharacterDto
{
    public int characterId;

    public UserCharacterDto()
    {

    }
}
