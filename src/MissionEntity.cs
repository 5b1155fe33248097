/*
 * Serializable asset of named sheets of mission rows; each row places a mission in a group with an
 * order number and holds condition values and the item type, id and amount given.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionEntity : ScriptableObject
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
		public int missionGroupId;
		public int orderNumber;
		public string missionName;
		public string description;
		public int givingItemTypeId;
		public int givingItemId;
		public int amount;
		public int conditionValue;
		public int conditionValue2;
		public string givingItemDescription;
	}
}
