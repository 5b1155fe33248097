/// ---------------------------------------------
/// ゲーム選択画面コントローラ.
/// </summary>
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲーム選択コントローラ.
/// </summary>
public class HomeSelectController : BaseSingletonEventControllerMonoBehaviour<HomeSelectController>
{
	// キャラクター選択アニメーションコントローラ.
	[SerializeField]
	public Animator _selectCharacterAnimation;

	// ゲームスタートボタン.
	[SerializeField]
	private Button _gameStartButton;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start ()
	{
		// ホーム用BGM
		if ("home" != SoundSystemManager.GetActiveBgmKey())
		{
			// The track is loaded and played only when "home" is not already the active key, so it
			// is not restarted if it is already running.
			SoundSystemManager.LoadBgm("home", "Bgm/famipop2");
			SoundSystemManager.PlayBgm("home");
		}
	}
	
	/// <summary>
	/// Update is called once per frame. 
	/// </summary>
	private void Update ()
	{}

    /// <summary>
    /// タップ.
    /// </summary>
    public void OnChnageGameStar()
	{
		// アニメーションが再生されていない時は処理しない
		if(!_selectCharacterAnimation.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CharacterHomeUIIdle")){
			// Taps are ignored unless layer 0 of the selection animator is in its idle state.
			return;
		}

		// システム情報にキャラクターID登録
		SingletonMonoBehaviourFast<GameSystemManager>.Instance.SelectCharacterId = CharacterHomeUIController.Instance.FocusMasterCharacterDto.id;
		// 未使用だった場合終了。
		if (BaseModel<UserModel>.Instance.GetUserCharacterDtoByCharacterId(CharacterHomeUIController.Instance.FocusMasterCharacterDto.id) == null)
		{
			// The id was already written to GameSystemManager above, so an unowned focus still
			// updates SelectCharacterId but does not load the Main scene.
			return;
		}

		LogUtil.Log("characterId :" + SingletonMonoBehaviourFast<GameSystemManager>.Instance.SelectCharacterId, LogUtil.COLORTYPE.MIDORI);

		// ゲーム画面へシーン移動
		SingletonMonoBehaviourFast<FadeController>.Instance.LoadLevel("Main", FadeController.TYPE_EMT);
	}

	/// <summary>
	/// ミッションボタンクリック
	/// </summary>
	public void OnChangeMissionStart()
	{
		// The Mission and Gacha handlers both change scene through FadeController with TYPE_EMT.
		SingletonMonoBehaviourFast<FadeController>.Instance.LoadLevel("Mission", FadeController.TYPE_EMT);
	}

    /// <summary>
    /// 宝箱ボタンクリック.
    /// </summary>
    public void OnChangeGachaStart()
    {
        SingletonMonoBehaviourFast<FadeController>.Instance.LoadLevel("Gacha", FadeController.TYPE_EMT);
    }

	/// <summary>
	/// ボタンクリック
	/// </summary>
	public void OnButtonSound()
	{
		SoundSystemManager.PlaySe("button", -1);
	}

	/// <summary>
	/// バー読み込み完了後、ゲームスタートじゃないの処理を有効にする.
	/// </summary>
	public void OnStartButtonEnable()
	{
		// CharacterHomeUIController calls these two methods, enabling the button for owned
		// characters and disabling it at startup and when an animation starts.
		_gameStartButton.interactable = true;
	}

	/// <summary>
	/// バロード中の、ゲームスタートじゃない時の処理を無効にする.
	/// </summary>
	public void OnStartButtonDisable()
	{
		_gameStartButton.interactable = false;
	}
}
