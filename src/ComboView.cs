/*
 * Shows the current combo count with a "combo" label and plays a flashing animation when the count
 * changes. Initialize and SetCombo only store the value, and Update renders it and compares it
 * with the previous frame's value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboView : BaseView<ComboView> {

    /// <summary>
    /// コンボ値表示用のUIテキスト
    /// </summary>
    public Text scoreValueText;

    /// <summary>
    /// コンボ値点滅再生アニメーション用のUIテキスト
    /// </summary>
    public TypefaceAnimator scoreValueTextTypeFace;

    /// <summary>
    /// コンボ文字列
    /// </summary>
    public Text scoreValueTextComboString;

    int _comboValue;
    int _beforeComboValue;

    void Start() {
    }

    void Update() {

        // A combo of zero or less clears both texts, so no count and no label are shown.
        if(0 >= _comboValue) {
            scoreValueText.text = string.Empty;
            scoreValueTextComboString.text = string.Empty;
        }
        else {
            scoreValueText.text = _comboValue.ToString();
            scoreValueTextComboString.text = "combo";
        }

        // 変更されていたら再生
        if(_comboValue != _beforeComboValue) {
            scoreValueTextTypeFace.Play();
        }

        _beforeComboValue = _comboValue;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="comboValue"></param>
    public void Initialize(int comboValue) {
        _comboValue = comboValue;
    }

    /// <summary>
    /// コンボ値を設定
    /// </summary>
    /// <param name="comboValue"></param>
    public void SetCombo(int comboValue) {
        _comboValue = comboValue;
    }
}
