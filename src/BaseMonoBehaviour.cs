using UnityEngine;

/// <summary>
/// Common base of the game's behaviours. It adds no messages of its own.
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour
{
}
