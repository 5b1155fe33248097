using UnityEngine;
using System;
using System.Collections.Generic;

public class GachaModel : BaseModel<GachaModel>
{
	public override void Initialize ()
	{
	}

	/// <summary>
	/// ガチャ回せるかチェック
	/// </summary>
	public bool IsGachaPlay ()
	{
		UserDto userDto = UserModel.Instance.GetUserDto ();
		LogUtil.Log(Common.GACHA_PLAY_GAMEMONEY +" <= "+ userDto.gameMoney);
		// One draw costs 10000 coins. Exactly 10000 is enough.
		if (Common.GACHA_PLAY_GAMEMONEY <= userDto.gameMoney) {
			return true;
		}else{
			LogUtil.Log("コインが足りていません。");
			return false;
		}
	}

	/// <summary>
	/// ガチャ結果を取得
	/// </summary>
	public MasterGachaDto GetGachaResult ()
	{
		List<MasterGachaDto> masterGachaDtoList = this.GetAllMasterGachaDtoList ();

		int rateTotal = 0;
		foreach (var masterGachaDto in masterGachaDtoList) {
			rateTotal += masterGachaDto.rate;
		}

		// The int Range has an exclusive upper bound, so this draws from 0 to rateTotal-1. With
		// rates 3 and 2 (total 5), 0–2 picks the first entry and 3–4 picks the second. It returns
		// null only when the list is empty or every rate is 0.
		int drawnRate = UnityEngine.Random.Range (0, rateTotal);
		rateTotal = 0;
		foreach (var masterGachaDto in masterGachaDtoList) {
			rateTotal += masterGachaDto.rate;
			if (drawnRate < rateTotal) {
				return masterGachaDto;
			}
		}
		return null;
	}

	/// <summary>
	/// オール抽選一覧を取得
	/// </summary>
	public List<MasterGachaDto> GetAllMasterGachaDtoList ()
	{
		return SingletonMonoBehaviourFast<GameMasterDataManager>.Instance.MasterGachaDtoList;
	}
}
