/*
 * Shows a stored coin count as text and plays a typeface animation when the coin value changes.
 * Initialize and SetCoin both only store the value, and Update writes it to the text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinView : BaseView<CoinView> {

    /// <summary>
    /// コイン値表示用のUIテキスト
    /// </summary>
    public Text coinValueText;

    public TypefaceAnimator coinAnimation;

    int _beforCoin;
    int _coin;

    void Start() {
    }

    void Update() {

        // 変更されていたら再生
        if(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.GivingCoinValue != _beforCoin) {
            Play();
        }

        coinValueText.text = _coin.ToString();

        _beforCoin = _coin;

    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="coin"></param>
    public void Initialize(int coin) {
        _coin = coin;
    }

    /// <summary>
    /// コインを設定
    /// </summary>
    /// <param name="coin"></param>
    public void SetCoin(int coin) {
        _coin = coin;
    }

    /// <summary>
    /// アニメーションを再生
    /// </summary>
    void Play() {
        coinAnimation.Play();
    }
}
