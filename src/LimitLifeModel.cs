/*
 * Lowers the shared LimitLife on PuzzleSystemManager by any amount. GameOverLifeLimit dispatches
 * GAME_OVER only when life is zero or below.
 */
using UnityEngine;
using UnionAssets.FLE;

public class LimitLifeModel : BaseSingletonEventModelMonoBehaviour<LimitLifeModel>
{
	public const string GAME_OVER = "gameover";

	public override void Initialize ()
	{

	}
	public void DecrementLife (int decrementValue)
	{
		PuzzleSystemManager.Instance.LimitLife -= decrementValue;
	}

	public void GameOverLifeLimit ()
	{
		LogUtil.Log ("LifeModelのGameOverMethd"+PuzzleSystemManager.Instance.LimitLife);
		if (PuzzleSystemManager.Instance.LimitLife <= 0) {
			dispatch (GAME_OVER);
		}
	}
}
