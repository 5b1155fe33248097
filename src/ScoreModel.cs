/*
 * Computes score increases and adds them to PuzzleSystemManager.Instance.Score: for a chained
 * block group with a combo bonus, for bombs, and per dead-line count. GetBonusScore returns a
 * percentage bonus to the caller instead. Initialize hooks three GameDragController drag events to
 * empty handlers.
 */
using System;
using UnionAssets.FLE;
using System.Collections.Generic;

public class ScoreModel : BaseModel<ScoreModel> {
	public ScoreModel() {
	}

	public override void Initialize() {
		GameDragController.Instance.addEventListener("drag_start", DrawStart);
		GameDragController.Instance.addEventListener("drag_add", DrawAdd);
		GameDragController.Instance.addEventListener("drag_end", DrawEnd);
	}

	// 加点対象のブロック配列を追加コンボ値とともに引数で取る
	public void AdditionalScore(List<DragBlockDto> blockData, int combo) {
		if (Common.GIVING_SCORE_CHAIN_COUNT > blockData.Count) {
			return;
		}

		// ブロックの基礎点合計
		float totalBlockBaseScore = 0f;
		foreach (DragBlockDto dragBlockDto in blockData) {
			totalBlockBaseScore += dragBlockDto.BlockController.blockBaseScore;
		}

		// ```
		// 消せるブロック数3行以上の場合は () -3 × 100 × 基礎点（1以上）
		// + (() -1)+() -2...最後は＋(+1)
		// ```
		totalBlockBaseScore -= Common.GIVING_SCORE_CHAIN_COUNT;

		float scoreTotal = 0;
		// For example, a block score sum of 5, a threshold of 3 and baseScore 1 run i = 0 to 2,
		// giving 100 + 200 + 300 = 600.
		for(int i = 0; i <= totalBlockBaseScore; i++) {
			scoreTotal += (PuzzleSystemManager.Instance.SelectMasterCharacterDto.baseScore + i) * 100;
		}
		// ```
		// (コンボ数値-1)/100 × それまでに積み上げた点値
		// ```
		int comboScore = (int)System.Math.Floor(scoreTotal * ((combo - 1f) / 100f));

		LogUtil.Log("comboScore:" + comboScore);

		// ゲーム情報に対し加算点を追加
		PuzzleSystemManager.Instance.Score += (int)Math.Floor(scoreTotal) + comboScore;
	}

	// 加点対象のボムの数を引数で取る
	public void AdditionalBombScore(int deathCount) {
		// ``` 
		// 1つの場合は + 100 * 1
		// 2つの場合は + 100 * ( 2 * 1 )
		// 3つの場合は + 100 * ( 3 * 1 ) + ( 3 - 1 )[前の爆弾の加算値] * 1
		// 4つの場合は... + 100 * ( 4 * 1 ) + ( 4 - 1 )[前の爆弾の加算値] * 2 ... 
		// ``` 
		int addBombCount = 0; 
		for(int i = 0; i < deathCount; i++) {
			// This builds the triangular number 1 + 2 + ... + deathCount, so 3 bombs give 6 times
			// BASE_BOMB_SCORE; a zero or negative count adds nothing.
			addBombCount = addBombCount + (i + 1);
		}
        PuzzleSystemManager.Instance.Score += (int)System.Math.Floor(Common.BASE_BOMB_SCORE * addBombCount);
	}

	// 加点対象の残し数を引数で取る
	public void AdditionalDeadLineScore(int deathCount) {
		PuzzleSystemManager.Instance.Score += (int)System.Math.Floor(Common.DEAD_LINE_SCORE_COEFFICIENT * deathCount);
	}

	// スコアの加点配車の上昇値を考慮した加点分を算出
	public int GetBonusScore(int score, float bonusScore) {
		if (0 >= score) {
			return 0;
		}
		if (0.0f >= bonusScore) {
			return 0;
		}
		LogUtil.Log("(スコア:" + score + " / 100 ) × ボーナススコア:" + bonusScore + " = " + (int)System.Math.Floor(score / 100f * bonusScore));
		// For example, score 1234 with bonus 10 gives floor(12.34 × 10) = 123.
		return (int)System.Math.Floor(score / 100f * bonusScore);
	}

	public void DrawStart(CEvent ce) {
	}

	public void DrawAdd(CEvent ce) {
	}

	public void DrawEnd(CEvent ce) {
	}
}
