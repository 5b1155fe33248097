/*
 * Serializable asset of named sheets of gacha rows, each linking a character id to a rate value.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaEntity : ScriptableObject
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
		public int characterId;
		public int rate;
	}
}
