/// <summary>
/// Tracks the skill gauge in PuzzleSystemManager. Each SetBlockCount call adds one cleared block
/// and one gauge point, and IsMaxSkillGauge reports whether the gauge has reached the selected
/// character's skillGaugeValue.
/// </summary>
public class SkillModel : BaseSingletonEventModelMonoBehaviour<SkillModel> {
	public SkillModel() {
	}

	public override void Initialize() {
	}

	public bool IsMaxSkillGauge() {
		if (PuzzleSystemManager.Instance.SkillValue >= PuzzleSystemManager.Instance.SelectMasterCharacterDto.skillGaugeValue) {
			return true;
		}
		return false;
	}

	public void SetBlockCount() {
		PuzzleSystemManager.Instance.TotalBlockClearNumber += 1;
		PuzzleSystemManager.Instance.SkillValue += 1;
	}
}
