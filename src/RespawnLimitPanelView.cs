/*
 * Shows a panel with a bar that tracks a time limit, and fades it out through an Animator trigger.
 * The panel stays hidden from Start until Initialize.
 */
using UnityEngine;

public class RespawnLimitPanelView : BaseView<RespawnLimitPanelView> {

    [SerializeField]
    GameObject _panel;

    [SerializeField]
    EnergyBar _seekBar;

    Animator _anm;

    float _timeLimit;

	void Start () {
        _panel.SetActive(false);

        _anm = GetComponent<Animator>();
    }
	
	void Update () {
        // The time is scaled by ten and truncated, so 2.57 seconds gives 25.
        _seekBar.valueCurrent = (int)(_timeLimit * 10);
	}

    public void Initialize() {
        _panel.SetActive(true);
    }

    public void SetTime(float time) {
        _timeLimit = time;
    }

    public void FinishAnimation() {
        _anm.SetTrigger("IsFadeOut");
    }
}
