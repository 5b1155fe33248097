using UnityEngine;
using System.Collections;

/// <summary>
/// SNSサービス管理
/// </summary>
public class SocialNetworkingServiceController : SingletonMonoBehaviourFast<SocialNetworkingServiceController>
{

	[SerializeField]
	private DialogController		_snsDialog;
	
	/// <summary>
	/// The field is static, so the authentication state is kept for the rest of the process, past
	/// this component's lifetime.
	/// </summary>
	private static bool	IsTwitterAuntifivated = false;

	protected override void Awake()
	{
		base.Awake();

	}
	
	void Start()
	{
		// Handlers are subscribed before Init is called, so an event raised while Init runs still
		// reaches them.
		SPTwitter.instance.addEventListener("twitter_inited", OnTwitterInit);

		SPTwitter.instance.addEventListener("authentication_succeeded", OnTwitterAuth);
		
		SPTwitter.instance.addEventListener("post_succeeded", OnTwitterPost);
		SPTwitter.instance.addEventListener("post_failed", OnTwitterPostFailed);
		
		SPTwitter.instance.addEventListener("user_data_loaded", OnTwitterUserDataLoaded);
		SPTwitter.instance.addEventListener("user_data_failed_to_load", OnTwitterUserDataLoadFailed);
   
		SPTwitter.instance.Init();
	}
	
	void Update()
	{
		
	}
	
	void FixedUpdate()
	{
	}
	
	public void OnTwitterShare()
	{
		if (IsTwitterAuntifivated == false)
		{
			// Authentication is only started here; the post below is scheduled 1 second later
			// whether or not authentication has finished.
			SPTwitter.instance.AuthenticateUser();
		}
		
		//スクリーンショットを取る為、エンドオブフレーム迄1秒待ってからShoot
		Invoke( "TwitterPostScreenshotTask", 1f );
	}
	
	/// <summary>
	/// Invoke looks this method up by its name string, so renaming it breaks the call without a
	/// compile error.
	/// </summary>
	void TwitterPostScreenshotTask() 
	{
		StartCoroutine(PostScreenshot());
   	}
	
	private IEnumerator PostScreenshot() 
	{
		//全てのカメラ、GUIが描画された後に撮影するので、
		//撮影処理はWaitForEndOfFrameの後に記述します。
		yield return new WaitForEndOfFrame();
		
		//スクリーンショットを取得します。
		//画面のサイズを変数に格納
		int width = Screen.width;
		// The texture is sized to the whole screen, and ReadPixels copies the frame rendered at
		// WaitForEndOfFrame.
		int height = Screen.height;
		//空のテクスチャを生成
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		//画面をテクスチャに格納
		tex.ReadPixels ( new Rect(0, 0, width, height), 0, 0);
		//テクスチャを適用
		tex.Apply ();
		
		// The captured texture is passed with the message, and the coroutine then destroys it.
		SPTwitter.instance.Post("男を大掃除　#男男そうじ　iOS:https://apps.example/ios/app　Android:https://apps.example/android/app", tex);
		
		//不要になったら
		Destroy (tex);
	}
	
	public void OnLineShare()
	{
		UpdateLineShare();
	}
	
	/// <summary>
	/// ラインの共有用
	/// </summary>
	void UpdateLineShare()
	{
		var text = "不要な男は男男(おお)そうじ！なぞってつなげる『本格落ちものパズルアプリ　男男そうじ！！』　iOS:https://apps.example/ios/app　Android: https://apps.example/android/app";
		string type = "text"; // "text", "image", "video".
		
		// The message is put into the URL exactly as written, and Application.OpenURL passes the
		// URL to the platform to open.
		var urlStr = string.Format("line://msg/{0}/{1}", type, text);
		Application.OpenURL(urlStr);
	} 

	/// <summary>
	/// Twitterのユーザーの情報の接続が失敗した時のメソッド
	/// </summary>
	void OnTwitterUserDataLoadFailed()
	{

	}

	/// <summary>
	/// Twitterのユーザーの情報の接続がうまくいったときにメソッド
	/// </summary>
	void OnTwitterUserDataLoaded()
	{
		SPTwitter.instance.userInfo.LoadProfileImage();
        SPTwitter.instance.userInfo.LoadBackgroundImage();
	}
	
	void OnTwitterPost()
	{
		// The dialog opens only on a successful post; a failed post does nothing.
		_snsDialog.OnOpen();
	}
	
	void OnTwitterPostFailed()
	{
		
	}

	/// <summary>
	/// Twitterを使えるか
	/// </summary>
	void OnTwitterInit()
	{
		// Users already authenticated at init get the flag set without being asked to authenticate
		// again.
		if(SPTwitter.instance.IsAuthed)
		{
			OnTwitterAuth();
		}
	}
	
	/// <summary>
	/// Twitterが使えるようになった時に呼ばれるメソッド
	/// </summary>
	void OnTwitterAuth()
	{
		IsTwitterAuntifivated = true;
	}
}
