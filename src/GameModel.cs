/*
 * Event model that broadcasts EVENT_GAME_COMPLETE to its listeners whenever DispatchGame is
 * called.
 */
using UnityEngine;
using UnionAssets.FLE;

//
// GameModel
// ゲームのボリュウムをここで決めたゲームを終了と判定する
//
public class GameModel : BaseSingletonEventModelMonoBehaviour<GameModel>
{
	public const string EVENT_GAME_COMPLETE = "EVENT_GAME_COMPLETE";



	public void DispatchGame ()
	{
		this.dispatch(EVENT_GAME_COMPLETE);
	}


}
