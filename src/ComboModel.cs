/*
 * Returns the maxInterVal of the combo master row for the given combo, or 0 when no row matches.
 */
using UnityEngine;

/// <summary>
/// 連続して成功するとコンボとして加算するModelのクラス
/// </summary>
public class ComboModel : BaseModel<ComboModel>
{
	public float GetActiveMaxInterVal (int combo)
	{
		MasterComboDto masterComboDto = 
			DaoFactory.GetMasterComboDao ().GetMasterComboDtoByActiveCombo (combo);



		if (null != masterComboDto) {
			return masterComboDto.maxInterVal;
		} 
		return 0;
	}
}
