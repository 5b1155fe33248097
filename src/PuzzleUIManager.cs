/*
 * Empty scene singleton with no members of its own.
 */
using UnityEngine;

public class PuzzleUIManager : SingletonMonoBehaviourFast<PuzzleUIManager>
{

}
