/*
 * Shows one ranking entry. SetRankingView writes the name, the rank with a 位 suffix and the score,
 * then starts a coroutine that downloads the icon URL with WWW and builds a sprite from the
 * texture. RankingClear puts dash placeholders in the texts but leaves the icon as it is.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RankingView : MonoBehaviour {
	[SerializeField]
	private Text _name;
	[SerializeField]
	private Text _rankNumber;
	[SerializeField]
	private Text _score;
	[SerializeField]
	private Image _icon;

	private WWW _www;

	private string _iconUrl = string.Empty;
	
	public RankingView() {
	}

	private void Start() {
		// デフォルト値
		_name.text = string.Empty;
		_rankNumber.text = "位";
		_score.text = string.Empty;
	}
	
	private void Update() {
	}

	public void SetRankingView(string name, int rankNumber, int score, string iconUrl) {
		_name.text = name;
		_rankNumber.text = rankNumber.ToString() + "位";
		_score.text = score.ToString();
		_iconUrl = iconUrl;

		// The coroutine reads _iconUrl before its first yield, so a later call does not change a
		// request already started.
		StartCoroutine(ImageWWWStart());
	}

	private IEnumerator ImageWWWStart() {
		WWW www = new WWW (_iconUrl);
		yield return www;

		// The pivot Vector2.zero puts the sprite's origin at its bottom-left corner.
		_icon.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
		www.Dispose();
	}

	public void RankingClear() {
		_score.text = "--------------------------------------------";
		_rankNumber.text = "--";
		_name.text = "--";
	}
}
