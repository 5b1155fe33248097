/*
 * Gates the gacha play button. Awake hides the notice text, and SetGachaPlayDisable shows the
 * notice and makes the button non-interactable; nothing here turns either back.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaPlayView : BaseView<GachaPlayView> {
	[SerializeField]
	private Text _gachaPlayText;
	[SerializeField]
	private Button _gachaPlayButton;
	
	public GachaPlayView() {
	}

	protected override void Awake() {
		base.Awake();
		_gachaPlayText.enabled = false;
	}

	private void Start() {
	}
	
	private void Update() {
	}

	public void SetGachaPlayDisable() {
		_gachaPlayText.enabled = true;
		_gachaPlayButton.interactable = false;
	}
}
