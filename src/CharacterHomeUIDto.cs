/*
 * Pairs a character UI GameObject with an integer key; both fields start unset.
 */
using UnityEngine;

public class CharacterHomeUIDto
{
    public GameObject characterUi;
    public int key;
    public CharacterHomeUIDto()
    {

    }
}
