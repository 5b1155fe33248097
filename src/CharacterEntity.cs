/*
 * Serializable asset holding character rows grouped into named sheets; each Param carries a
 * character's scores, skill settings, coin values and prefab and image paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterEntity : ScriptableObject
{
	/// <summary>
	/// Each sheet pairs a name with its list of rows.
	/// </summary>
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
		public int rarityId;
		public float bonusScore;
		public int skillId;
		public float skillValue;
		public float skillValue2;
		public float baseScore;
		public float baseCoin;
		public string description;
		public string prefabName;
		public string middleSizeFilePath;
		public string largeSizeFilePath;
		public int sortNumber;
		public int skillGaugeValue;
		public float skillCoinCorrectionValue;
	}
}
