/*
 * Builds a drag chain of blocks from the drag controller's start, add and end events. The chain is
 * kept in PuzzleSystemManager.BlockData, and each entry is mirrored as a point of the line in
 * DrawLineView. Initialize must run before dragging so that the three listeners exist. A block
 * joins when it matches the colour of the current block, lies within reach and is not already
 * chained. Dragging back onto the previous block undoes one step. On drag end, a valid chain of
 * three or more blocks is destroyed and scored, and anything else is cleared.
 */
using UnityEngine;
using System;


/// <summary>
/// 引いた線を計算するためのクラス
/// </summary>
public class DrawLineModel : BaseModel<DrawLineModel>
{
	/// <summary>
	/// _activeBlockData is the last block in the chain. _beforeBlockData is the block before it and
	/// is used to detect a drag back.
	/// </summary>
	public DragBlockDto _activeBlockData;
	public DragBlockDto _beforeBlockData;

	public override void Initialize(){
		GameDragController.Instance.addEventListener("drag_start", DrawStart);
		GameDragController.Instance.addEventListener("drag_add", DrawAdd);
		GameDragController.Instance.addEventListener ("drag_end", DrawEnd);
	}

	public void DrawStart(UnionAssets.FLE.CEvent ce)
	{
		// A chain left over from an earlier drag has its markers turned off and is emptied before
		// the new drag starts.
		if (0 < PuzzleSystemManager.Instance.BlockData.Count) {
			this.ClearLogic ();
		}
		DragBlockDto model = (DragBlockDto)ce.data; 
		if(this.CheckBlockNumber(model)){return;}

		DrawLineView.Instance.SetLine ();

		this._activeBlockData = null;
		this._beforeBlockData = null;

		DrawLineView.Instance.AdditionalLine (model.Position);
		// pointKey is the block's index in the line. The undo path in DrawAdd also uses it as the
		// block's index in BlockData.
		model.pointKey = DrawLineView.Instance.GetTotalLineCount ()-1;
		PuzzleSystemManager.Instance.BlockData.Add (model);

		this._activeBlockData = model;
		this._activeBlockData.BlockController.StartHitEffect ();
		DrawLineView.Instance.BeginDraw ();

		SoundSystemManager.PlayChain ();
	}

	public void DrawAdd(UnionAssets.FLE.CEvent ce)
	{
		DragBlockDto model = (DragBlockDto)ce.data;
		// If there is no active block, or the active or new block object has gone, the whole chain
		// is emptied without turning markers off.
		if (null == this._activeBlockData) {
			this.DrawClear ();
			return;
		}

		if (null == this._activeBlockData.Block) {
			this.DrawClear ();
			return;
		}
		// The rainbow sprite number on either side matches any colour. Otherwise the colours must
		// be equal.
		if(this._activeBlockData.SpriteNumber != model.SpriteNumber){
			if(model.SpriteNumber != Common.RAINBOW_SPRITE_NUMBER){
				if(this._activeBlockData.SpriteNumber != Common.RAINBOW_SPRITE_NUMBER){
					return;
				}
			}
		}


		// Reach is the larger of the two blocks' Distance values, and the new block is rejected
		// when the centres are that far apart or farther. For example, Distance values 1.2 and 1.5
		// with centres 1.4 apart give a reach of 1.5, which is greater than 1.4, so the block can
		// join.
		float reach = this._activeBlockData.Distance;

		if (reach <= model.Distance) {
			reach = model.Distance;
		}

		if (null == model.Block) {
			this.DrawClear ();
			return;
		}


		float blockDistance = Vector2.Distance (_activeBlockData.Block.transform.position, model.Block.transform.position);
		if (reach <= blockDistance) {
			return;
		}

		if (this._activeBlockData.BlockNumber == model.BlockNumber) {
			return;
		}
		// Dragging onto the previous block removes the active block from the line and from
		// BlockData, then steps both references back by pointKey. With chain A0, B1, C2, dragging
		// back to B leaves A0, B1, with B active and A before. The pointKey > 0 guard keeps the
		// lookup below from reaching index -1.
		if (null != this._beforeBlockData && this._beforeBlockData.BlockNumber == model.BlockNumber) {
			if (0 < this._beforeBlockData.pointKey) {
				this._activeBlockData.BlockController.OffMaker ();
				DrawLineView.Instance.RemoveLine (this._activeBlockData.pointKey);
				PuzzleSystemManager.Instance.BlockData.RemoveAt (this._activeBlockData.pointKey);
				this._activeBlockData = PuzzleSystemManager.Instance.BlockData[this._activeBlockData.pointKey-1];
				this._beforeBlockData = PuzzleSystemManager.Instance.BlockData[this._beforeBlockData.pointKey-1];
			}
			return;
		}
		// Any other block already in the chain is ignored.
		if(this.CheckBlockNumber(model)){return;}

		DrawLineView.Instance.AdditionalLine(model.Position);
		model.pointKey = DrawLineView.Instance.GetTotalLineCount ()-1;
		PuzzleSystemManager.Instance.BlockData.Add (model);
		this._beforeBlockData = this._activeBlockData;
		this._activeBlockData = model;
		this._activeBlockData.BlockController.StartHitEffect ();

		SoundSystemManager.PlayChain ();
	}
	/// <summary>
	/// Linear scan of BlockData that returns true when a block with the same BlockNumber is already
	/// chained.
	/// </summary>
	public bool CheckBlockNumber(DragBlockDto dbd){
		foreach(var model in PuzzleSystemManager.Instance.BlockData){
			if (dbd.BlockNumber == model.BlockNumber) {
				return true;
			}
		}
		return false;
	}



	/// <summary>
	/// ドラッグ終了したら判定し,消滅するか,もとに戻す
	/// </summary>
	/// <param name="ce">Ce.</param>
	public void DrawEnd(UnionAssets.FLE.CEvent ce)
	{
		// Any adjacent pair of non-rainbow blocks with different sprites cancels the whole chain
		// without scoring.
		DragBlockDto beforeModel = null;
		foreach(var model in PuzzleSystemManager.Instance.BlockData){
			if(null != beforeModel
				&& Common.BLOCK_TYPE_RAINBOW != beforeModel.BlockController.blockType //3は虹色ブロック
				&& Common.BLOCK_TYPE_RAINBOW != model.BlockController.blockType
				&& beforeModel.SpriteNumber != model.SpriteNumber){
				ClearLogic();
				return;
			}
			beforeModel = model;
		}

		// Only chains of three or more are destroyed and scored. Shorter chains fall through to
		// ClearLogic.
		if(3 <= PuzzleSystemManager.Instance.BlockData.Count) {
			
			bool isBlockBig = false;
			bool isBlockRainbow = false;
			foreach (var model in PuzzleSystemManager.Instance.BlockData) {
				switch (model.BlockController.blockType) {
				case Common.BLOCK_TYPE_BIG:
					isBlockBig = true;
					break;
				case Common.BLOCK_TYPE_RAINBOW:
					isBlockRainbow = true;
					break;
				}
			}
			// Explosion type: normal by default, big if the chain holds a big block, rainbow if it
			// holds a rainbow.
			// Rainbow wins when both are present.
			int explosionBlockType = Common.BLOCK_TYPE_NORMAL;
			if (isBlockBig) {
				explosionBlockType = Common.BLOCK_TYPE_BIG;
			}
			if (isBlockRainbow) {
				explosionBlockType = Common.BLOCK_TYPE_RAINBOW;
			}
			// Blocks die in chain order. Each one is DEAD_DELAY_TIME later than the one before,
			// and the first dies at delay 0.
			float deathDelay = 0;
			foreach (var model in PuzzleSystemManager.Instance.BlockData) {
				model.BlockController.Death (explosionBlockType,deathDelay);
				deathDelay += Common.DEAD_DELAY_TIME;
			}

			BaseSingletonEventControllerMonoBehaviour<ScoreController>.Instance.BeginCombo ();

			//chainCoin処理
			CoinModel.Instance.SetChainCoin(PuzzleSystemManager.Instance.BlockData);
			// Coins and score are computed from BlockData before ClearLogic below empties it.
			ScoreModel.Instance.AdditionalScore (PuzzleSystemManager.Instance.BlockData, PuzzleSystemManager.Instance.Combo);

		}

		ClearLogic ();
	}

	/// <summary>
	/// Turns off every chained block's marker and then empties the chain. DrawClear on its own
	/// empties the chain without touching markers.
	/// </summary>
	private void ClearLogic(){
		foreach (var model in PuzzleSystemManager.Instance.BlockData) {
			model.BlockController.OffMaker ();
		}
		this.DrawClear ();
	}
	private void DrawClear(){
		PuzzleSystemManager.Instance.BlockData.Clear();
		DrawLineView.Instance.DrawClear ();
	}

	/// <summary>
	/// Works like ClearLogic but skips null entries and entries without a BlockController.
	/// PuzzleSystemManager calls it when entering GAME and RESULT.
	/// </summary>
	public void DrawAllClear(){
		foreach (var model in PuzzleSystemManager.Instance.BlockData) {
			if (null == model) {
				continue;
			}
			if (null == model.BlockController){
				continue;
			}
			model.BlockController.OffMaker ();
		}
		this.DrawClear();
	}
}
