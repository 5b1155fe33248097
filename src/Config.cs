/*
 * Config singleton component that adds no members to its SingletonMonoBehaviourFast base.
 */
using UnityEngine;

public class Config : SingletonMonoBehaviourFast<Config> {
}
