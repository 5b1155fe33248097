/*
 * Serializable asset of named sheets of combo rows, each giving a combo count, its name and a
 * maximum interval value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComboEntity : ScriptableObject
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
		public string comboName;
		public int combo;
		public float maxInterVal;
	}
}
