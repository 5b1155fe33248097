using UnityEngine;

/// <summary>
/// コントローラー継承クラス
/// </summary>
public class BaseControllerMonoBehaviour : BaseMonoBehaviour
{

	void Start()
	{
		// Initialize is not virtual, so a subclass method named Initialize is not reached from
		// here.
		Initialize ();
	}
	
	void Update()
	{
	
	}

	/// <summary>
	/// 継承先で必ず初期化をかける
	/// </summary>
	protected void Initialize()
	{
		
	}
}
