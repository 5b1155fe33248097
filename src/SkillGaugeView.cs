using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Update pushes the stored value to the bar every frame, so SetSkill takes effect on the next
/// frame.
/// </summary>
public class SkillGaugeView : BaseView<SkillGaugeView>
{

    private int _maxSkillGaugeValue;

	private int _skillGaugeValue;

    [SerializeField]
    private EnergyBar _skillGauge;

    void Start()
    {
    }

    void Update()
    {
        _skillGauge.valueCurrent = _skillGaugeValue;

    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="skillGaugeValue">Skill gauge value.</param>
    /// <param name="maxSkillGaugeValue">Max skill gauge value.</param>
	public void Initialize(int skillGaugeValue,int maxSkillGaugeValue)
	{
		_skillGaugeValue	= skillGaugeValue;
        _maxSkillGaugeValue = maxSkillGaugeValue;
        // The bar's maximum is set only here. SetSkill never changes it.
        _skillGauge.valueMax = _maxSkillGaugeValue;
	}

    /// <summary>
    /// スキルのセット
    /// </summary>
    /// <param name="skillGaugeValue">Skill gauge value.</param>
    public void SetSkill(int skillGaugeValue)
    {
        _skillGaugeValue = skillGaugeValue;
    }
	
}
