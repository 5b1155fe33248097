/*
 * Serializable asset of named sheets of respawn rows, each with an id, a name, a respawnScond
 * value and a totalRemoveCount.
 */
using System.Collections.Generic;
using UnityEngine;

public class RespawnEntity : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet> ();

	[System.Serializable]
	public class Sheet
	{
		public string name = string.Empty;
		public List<Param> list = new List<Param> ();
	}
	[System.Serializable]
	public class Param
	{
		public int id;
		public string respawnName;
		public float respawnScond;
		public int totalRemoveCount;
	}
}
