/*
 * Shows game money. Initialize or SetGameMoney store the value, and Update rewrites the text from
 * it each frame, so changes appear without another call.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMoneyView : BaseView<GameMoneyView> {
	[SerializeField]
	private Text _gameMoney;

	private int _gameMoneyValue = 0;

	public GameMoneyView() {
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
