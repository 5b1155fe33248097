/*
 * Shows a best score. Initialize or SetBestScore only store the value, and Update copies it into
 * the text every frame, so a new value appears on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestScoreView : BaseView<BestScoreView> {
	[SerializeField]
	private Text _bestScore;

	private int _bestScoreValue = 0;

	public BestScoreView() {
	}

	private void Start() {
	}
	
	private void Update() {
		_bestScore.text = _bestScoreValue.ToString();
	}

	public void Initialize(int bestScoreValue) {
		_bestScoreValue = bestScoreValue;
	}

	public void SetBestScore(int bestScoreValue) {
		_bestScoreValue = bestScoreValue;
	}
}
