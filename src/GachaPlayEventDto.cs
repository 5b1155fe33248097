/*
 * Holds a character ID and an integer status for a gacha play event, both unset at construction.
 */
using UnityEngine;

public class GachaPlayEventDto
{
    public int characterId;
    public int status;
    public GachaPlayEventDto()
    {
    }
}
