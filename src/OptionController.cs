/// ---------------------------------------------
/// オプション画面コントローラ.
/// </summary>
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// オプションコントローラ.
/// </summary>
public class OptionController : BaseSingletonEventControllerMonoBehaviour<OptionController>
{

	/// <summary>
	/// コントローラ
	/// </summary>
	[SerializeField]
	private Animator _anm;

	/// <summary>
	/// バックグラウンドパネル.
	/// </summary>
	[SerializeField]
	private GameObject _backPanel;

	/// <summary>
	/// オプションパネル.
	/// </summary>
	[SerializeField]
	private GameObject _optionPanel;

	// バージョン表示テストフィールド
	[SerializeField]
	public Text _versionText;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start ()
	{
		// 非表示にしておく
		_backPanel.SetActive(false);
		_optionPanel.SetActive(false);

		// The version text is a literal and must be changed by hand for each release.
		_versionText.text = "1.1.2";

    }

	/// <summary>
	/// フェードイン
	/// </summary>
	public void OnFadeIn()
	{
		_backPanel.SetActive(true);
		_optionPanel.SetActive(true);

		// オンにする
		_anm.enabled = true;

		// フェードインアニメーション実行
		_anm.SetTrigger("IsFadeIn");
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	public void OnFadeOut()
	{
		// オンにする
		GetComponent<Animator>().enabled = true;

		// フェードアウトアニメーション実行
		_anm.SetTrigger("IsFadeOut");
	}

	/// <summary>
	/// アニメーションが完了した時に実行する
	/// </summary>
	public void OnAnimationFinish()
	{
		// 非表示にしておく
		_backPanel.SetActive(false);
		// Called by the fade-out clip. It hides both panels and switches the animator off until
		// the next fade.
		_optionPanel.SetActive(false);

		// オフにする
		_anm.enabled = false;
	}

	/// <summary>
	/// フェードインアニメーションが完了した時
	/// </summary>
	public void OnFadeInAnimationFinish()
	{
		// オフにする
		_anm.enabled = false;
	}

}
