using UnityEngine;

/// <summary>
/// ルール説明パネルコントローラ.
/// </summary>
public class RuleController : BaseSingletonEventControllerMonoBehaviour<RuleController>
{

	// ルール説明のパネル
	[SerializeField]
	private GameObject _rulePanel;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start ()
	{
		// 非表示にしておく
		_rulePanel.SetActive(false);
	}

	// Update is called once per frame
	private void Update ()
	{
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	public void OnFadeIn()
	{
		// The panel is activated before the trigger fires, so the animator runs on an active
		// object.
		_rulePanel.SetActive(true);
		GetComponent<Animator>().SetTrigger("IsFadeIn");
    }

	/// <summary>
	/// フェードアウト
	/// </summary>
	public void OnFadeOut()
	{
		GetComponent<Animator>().SetTrigger("IsFadeOut");
	}
}
