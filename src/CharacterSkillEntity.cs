/*
 * Serializable asset of named sheets of skill rows, each with an id, display text, a resource name
 * and a base skill coin value.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterSkillEntity : ScriptableObject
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
		public string name;
		public string description;
		public string resourceName;
		public int skillCoinBaseValue;
	}
}
