using UnityEngine;
using UnityEngine.UI;

public class LimitLifeView : BaseView<LimitLifeView> {

    /// <summary>
    /// ライフ値
    /// </summary>
    int _limitLife;

    public Text limitValueText;

    [SerializeField]
    EnergyBar _life;

    void Start() {
    }

    void Update() {
        // Refreshed every frame from the last value set, so Initialize and SetLimitLife only store
        // it.
        _life.valueCurrent = _limitLife;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="limitLife"></param>
    public void Initialize(int limitLife) {
        _limitLife = limitLife;
    }

    /// <summary>
    /// ライフ値を設定
    /// </summary>
    /// <param name="limitLife"></param>
    public void SetLimitLife(int limitLife) {
        _limitLife = limitLife;
    }
}
