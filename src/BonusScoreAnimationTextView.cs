/*
 * Passes the end of the bonus score animation to the ResultView singleton so that it can continue.
 */
using UnityEngine;

public class BonusScoreAnimationTextView : BaseView<BonusScoreAnimationTextView> {

    /// <summary>
    /// アニメーション再生終了
    /// ボーナスを加算してアニメーションを開始する
    /// </summary>
    public void OnCompleteAnimation() {
        BaseView<ResultView>.Instance.OnBonusScoreMoveAnimationFinish();
    }
}
