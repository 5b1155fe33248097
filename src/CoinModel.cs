/*
 * Adds coins earned during play to the shared GivingCoinValue on PuzzleSystemManager. A cleared
 * chain earns a combo bonus and, if long enough, a chain bonus. Bomb kills and the dead-line count
 * earn their own bonuses. Each amount is floored to an int before it is added.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinModel : BaseModel<CoinModel>
{
	public void SetChainCoin (List<DragBlockDto> blockData)
	{
		int chainCount = blockData.Count;
		// Every chain earns the combo bonus, including short ones, because it is added before the
		// length check. For example, 5 blocks at combo 2 with a base value of 4 give floor(10 / 4)
		// = 2 coins.
		PuzzleSystemManager.Instance.GivingCoinValue += (int)System.Math.Floor (chainCount * PuzzleSystemManager.Instance.Combo / Common.GIVING_COIN_COMBO_BASE_VALUE);
		LogUtil.Log ("コンボ付与 :(" + chainCount + " * " + PuzzleSystemManager.Instance.Combo +") / "+Common.GIVING_COIN_COMBO_BASE_VALUE+" = "+(int)System.Math.Floor (chainCount * PuzzleSystemManager.Instance.Combo / Common.GIVING_COIN_COMBO_BASE_VALUE));

		// Chains shorter than GIVING_COIN_CHAIN_COUNT stop here and earn only the combo bonus.
		if(Common.GIVING_COIN_CHAIN_COUNT > chainCount){
			return;
		}
		float chainCoin = 0;
		foreach (var dragBlockDto in blockData) {
			chainCoin += dragBlockDto.BlockController.blockBaseCoinValue;
		}
		LogUtil.Log (" チェインスコア：" + chainCoin * PuzzleSystemManager.Instance.SelectMasterCharacterDto.baseCoin +" = "+chainCoin+" * "+PuzzleSystemManager.Instance.SelectMasterCharacterDto.baseCoin);
		// The chain's summed block base coins are scaled by the selected character's baseCoin,
		// then by the chain coefficient, and floored.
		chainCoin *= PuzzleSystemManager.Instance.SelectMasterCharacterDto.baseCoin;
		PuzzleSystemManager.Instance.GivingCoinValue += (int)System.Math.Floor(Common.GIVING_COIN_CHAIN_BASE_COEFFICIENT * chainCoin);
		LogUtil.Log(" 結果："+((int)System.Math.Floor(Common.GIVING_COIN_CHAIN_BASE_COEFFICIENT * chainCoin))+" = "+Common.GIVING_COIN_CHAIN_BASE_COEFFICIENT+" * "+chainCoin);
	}

	public void SetBombCoin (int bombDeadCount)
	{
		PuzzleSystemManager.Instance.GivingCoinValue += (int)System.Math.Floor (bombDeadCount * Common.GIVING_COIN_BOMB_COEFFICIENT);
	}

	public void SetDeadLine (int deadLineCount)
	{
		PuzzleSystemManager.Instance.GivingCoinValue += (int)System.Math.Floor (deadLineCount * Common.GIVING_COIN_DEADLINE_COEFFICIENT);
	}
}
