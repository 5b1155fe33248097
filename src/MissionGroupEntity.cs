/*
 * Serializable asset of named sheets of mission group rows, each an id with a group name and
 * description.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionGroupEntity : ScriptableObject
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
		public string missionGroupName;
		public string description;
	}
}
