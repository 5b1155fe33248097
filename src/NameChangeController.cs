using UnityEngine;
using UnityEngine.UI;

public class NameChangeController : BaseSingletonEventControllerMonoBehaviour<NameChangeController>
{

	// 名前変更ダイアログパネル
	[SerializeField]
	private GameObject _nameChangeDialogPanel;

	// 名前変更ダイアログパネルバック
	[SerializeField]
	private GameObject _nameChangeDialogPanelBg;

	// テキストフィールド
	[SerializeField]
	private Text _nameTextField;

	// OKボタン
	[SerializeField]
	private Button _okButton;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start ()
	{
		// なにか一文字以上入力しないと、OKを押せない
		_okButton.interactable = false;
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update ()
	{

		// なにか一文字以上入力しないと、OKを押せない
		if (1 <= _nameTextField.text.Length)
		{
			// The button is only ever switched on here. Clearing the field afterwards leaves it
			// on, and UpdateName checks for empty input again.
			_okButton.interactable = true;
        }
    }

	/// <summary>
	/// 名前の変更ダイアログを表示
	/// </summary>
	public void OnViewNameChangeDialog()
	{
		// 名前の変更ダイアログを表示
		GetComponent<Animator>().SetTrigger("IsFadeIn");
	}

	/// <summary>
	/// 更新ボタン押下
	/// </summary>
	public void UpdateName()
	{
		// 入力された名前取得して空なら更新しない
		string userName = _nameTextField.text;
		if (string.IsNullOrEmpty(userName))
		{
			// The dialog stays open when the input is empty.
			return;
		}

		// Lobiへユーザー名更新
		SingletonMonoBehaviourFast<LobiManager>.Instance.UpdateUserName(userName);

		// 名前の変更ダイアログを非表示
		GetComponent<Animator>().SetTrigger("IsFadeOut");
	}

	/// <summary>
	/// フェードアウトアニメーションが完了した時に実行する
	/// </summary>
	public void OnFadeOutAnimationFinish()
	{
		// ランキングのビューを更新する
		HomeSystemManager.Instance.ViewUpdateLobiRanking();
	}
	/// <summary>
	/// Closes the dialog without saving, and plays the same fade-out as a successful update.
	/// </summary>
	public void OnClose()
	{
		// 名前の変更ダイアログを非表示
		GetComponent<Animator>().SetTrigger("IsFadeOut");
	}
}
