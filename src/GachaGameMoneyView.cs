/*
 * Shows an amount of game money. Initialize or SetGameMoney only store the number, and Update
 * writes it into the text field every frame, so the display follows the latest value.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaGameMoneyView : BaseView<GachaGameMoneyView> {
	[SerializeField]
	private Text _gameMoney;

	private int _gameMoneyValue = 0;

	public GachaGameMoneyView() {
	}

	private void Start() {
	}
	
	private void Update() {
		_gameMoney.text = _gameMoneyValue.ToString();
	}

	public void Initialize(int gameMoneyValue) {
		_gameMoneyValue = gameMoneyValue;
	}

	public void SetGameMoney(int gameMoneyValue) {
		_gameMoneyValue = gameMoneyValue;
	}
}
