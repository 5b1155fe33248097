using UnityEngine;
using Kayac.Lobi.SDK;


public class LobiManager : SingletonMonoBehaviourFast<LobiManager>
{
	/// <summary>
	/// 初期化.
	/// </summary>
	protected override void Awake ()
	{
		// 基底クラスの初期化
		base.Awake ();
		
		// シーンを跨いでも削除されないようにする
		// 基底クラスの定義
		if (this != SingletonMonoBehaviourFast<LobiManager>.Instance) {
			Destroy (this.gameObject);
			return;
		}
		
		// シーンを跨いでも削除されないようにする
		DontDestroyOnLoad (this.gameObject);
	}

	void Start()
	{
		// Sign-up runs at every start using the saved user name, and its result is ignored by the
		// empty callback.
		SighUp(BaseModel<UserModel>.Instance.GetUserConfigDto().userName);
	}
	
	/// <summary>
	/// サインアップ処理
	/// </summary>
	/// <param name="userName"></param>
	public void SighUp(string userName)
	{
		LobiCoreAPIBridge.SignupWithBaseName(name, "SignupWithBaseNameCallback", userName);
	}
	
	/// <summary>
	/// ログインかどうかのboolの返し
	/// </summary>
	/// <param name="userName"></param>
	/// <returns></returns>
	public bool IsSignUp(string userName = null)
	{
		// The userName argument is not used; only the SDK sign-in state decides the result.
		if (!LobiCoreBridge.IsSignedIn())
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// サインアップのコールバック
	/// </summary>
	/// <param name="message"></param>
	void SignupWithBaseNameCallback(string message)
	{
	}

	/// <summary>
	/// スコア送信(ゲームからの送信)
	/// </summary>
	/// <param name="score"></param>
	public void SendRanking(string rankingName, int score)
	{
		if (LobiCoreBridge.IsSignedIn())
		{
			LobiRankingAPIBridge.SendRanking(name, "SendRankingCallback", rankingName, score);
		}
		else
		{
			// When the user is not signed in, the score is dropped and only a sign-up is started,
			// so the caller has to send it again later.
			SighUp(BaseModel<UserModel>.Instance.GetUserConfigDto().userName);
		}
	}
	
	/// <summary>
	/// 送信コールバック
	/// </summary>
	/// <param name="message"></param>
	void SendRankingCallback(string message)
	{

	}

	/// <summary>
	/// ランキング取得
	/// </summary>
	/// <param name="gameObjectName"></param>
	/// <param name="rankingName"></param>
	public void GetRanking(string gameObjectName, string callBackMethodName, string rankingName)
	{
		// The result comes from all rankings with the cursor on the player's own entry, and the
		// last two arguments are both 1.
		LobiRankingAPIBridge.GetRanking (gameObjectName, callBackMethodName, rankingName,
		                                LobiRankingAPIBridge.RankingRange.All,
		                                LobiRankingAPIBridge.RankingCursorOrigin.Self,
		                                1, 1);
	}
	
	/// <summary>
	/// Lobi側のユーザー名の変更
	/// </summary>
	/// <param name="userName"></param>
	public void UpdateUserName(string userName)
	{
		// The name is saved locally only when the user is already signed in; otherwise the call
		// does nothing at all.
		if (!IsSignUp(userName))
		{
			return;
		}
		else
		{
			//ユーザー名のセット
			BaseModel<UserModel>.Instance.SetUserConfigDtoByUserName(userName);
			
			//LobiAPIに送信
			LobiCoreAPIBridge.UpdateUserName(name, "ChangeNameCallback", userName);
		}
	}
	
	/// <summary>
	/// ユーザー名の変更
	/// </summary>
	/// <param name="message"></param>
	void ChangeNameCallback(string message)
	{
		//Configの送信
		BaseModel<UserModel>.Instance.SetUserConfigDtoByAll();
	}
}
