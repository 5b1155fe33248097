/*
 * Builds the mission list screen and handles reward claims. Awake attaches InitializeMissionList
 * to the MISSION_LIST state. BeginMissionList and OnClose switch to that state, which clears the
 * list and rebuilds one node per mission. A node's receive button calls
 * OnMissionGivingItemReceved, which checks the condition, records the reward through the user
 * model, shows a popup on success and only then marks the mission finished. OnClose hides the
 * popup and rebuilds the list so the nodes reflect the claim.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミッションリストを表示するクラス.
/// </summary>
public class MissionListController : BaseSingletonEventControllerMonoBehaviour<MissionListController>
{
	/// <summary>
	/// ミッションリスト
	/// </summary>
	[SerializeField]
	private GameObject _missionList;

	/// <summary>
	/// ステートマッシン.
	/// </summary>
	private readonly StateMachine<State> stateMachine = new StateMachine<State>();

	protected override void Awake() {
		base.Awake();
		stateMachine.Add(State.IDLE);
		stateMachine.Add(State.MISSION_LIST, InitializeMissionList);
		stateMachine.SetState(State.IDLE);
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		// Like the home screen, this plays the home track only when it is not already the active
		// key.
		if ("home" != SoundSystemManager.GetActiveBgmKey())
		{
			SoundSystemManager.LoadBgm("home", "Bgm/famipop2");
			SoundSystemManager.PlayBgm("home");
		}
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update ()
	{
		stateMachine.Update();
	}

	/// <summary>
	/// Initializes the mission list.
	/// </summary>
	private void InitializeMissionList()
	{
		// すべてのミッション
		List<MasterMissionDto> masterMissionDtoList = BaseModel<MissionModel>.Instance.GetAllMissionDtoListByMissionGroup();

		// 子を削除する
		foreach (Transform n in _missionList.transform)
		{
			// Unity defers Destroy to the end of the frame, so the old nodes still exist while the
			// new ones are added, and they disappear afterwards.
			GameObject.Destroy(n.gameObject);
		}

		// ミッションのノードをクローンして最上位に設置する
		foreach (MasterMissionDto masterMissionDto in masterMissionDtoList)
		{
			// Each node is parented with worldPositionStays false, so its layout comes from the
			// list rather than this object's position. Nodes appear in the order the model returns
			// the missions.
			GameObject missionNode = (GameObject)Instantiate(SingletonMonoBehaviourFast<GameResourceManager>.Instance.GetResourcePrefab(Common.MISSION_NODE_PREFAB_PATH), this.transform.position, Quaternion.identity);
			missionNode.GetComponent<MissionNodeController>().Initialize(masterMissionDto);
			missionNode.transform.SetParent(_missionList.transform, false);
		}
	}

	/// <summary>
	/// Begins the mission list.
	/// </summary>
	public void BeginMissionList()
	{
		// ミッションリスト準備
		stateMachine.SetState(State.MISSION_LIST);
	}

	/// <summary>
	/// Ons mission giving item receved.
	/// </summary>
	public void OnMissionGivingItemReceved(int missionId)
	{
		// SE再生
		SoundSystemManager.PlaySe("button", -1);

		// ミッションが達成済みならミッション成立処理へ
		MasterMissionDto masterMissionDto = BaseModel<MissionModel>.Instance.GetMasterMissionDtoById(missionId);
		// If the condition is not met, the method logs and returns, and nothing beyond the button
		// sound plays.
		if (!BaseModel<MissionModel>.Instance.CheckMissionCondition(masterMissionDto))
		{
			LogUtil.Log("mission failed", LogUtil.COLORTYPE.MIDORI);
			return;
		}

		// ミッション賞品取得処理
		switch (BaseModel<UserModel>.Instance.SetMissionReceived(masterMissionDto))
		{
		// Only character rewards pass a middleSizeFilePath to the popup, and every other reward
		// type passes null.
		case Common.RECEIVED_RESULT_TYPE_SUCCESS:
			// キャラクター
			string middleSizeFilePath = null;
			if (masterMissionDto.givingItemTypeId == Common.MISSION_GIVING_ITEM_TYPE_CHARACTER)
			{
				middleSizeFilePath = BaseModel<CharacterModel>.Instance.GetMasterCharacterDtoById(masterMissionDto.givingItemId).middleSizeFilePath;
			}

			// ウィンドウビューセット
			MissionPopupWindowView.Instance.InitializeSet(masterMissionDto.givingItemDescription, middleSizeFilePath);
			MissionPopupWindowView.Instance.FadeIn();

			LogUtil.Log("mission success", LogUtil.COLORTYPE.MIDORI);
			break;

		// The duplicate and failed results return before the mission is marked finished. A result
		// that matches none of the three cases falls through to the marking below, as a success
		// does.
		case Common.RECEIVED_RESULT_TYPE_DUPRICATE:
			LogUtil.Log("mission dupri", LogUtil.COLORTYPE.MIDORI);
			return;

		case Common.RECEIVED_RESULT_TYPE_FAILED:
			LogUtil.Log("mission failed2", LogUtil.COLORTYPE.MIDORI);
			return;
		}

		// ミッションステータスを完了
		// ミッション終了済みの削除してDBに保存
		BaseModel<MissionModel>.Instance.SetUserMissionDto(masterMissionDto.id);

		// SE再生
		SoundSystemManager.PlaySe("missionclear", -1);
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void OnClose()
	{
		// Switching back to MISSION_LIST rebuilds every node, so the claimed mission picks up its
		// new status.
		MissionPopupWindowView.Instance.FadeOut();
		stateMachine.SetState(State.MISSION_LIST);
	}

	/// <summary>
	/// SE確認用
	/// </summary>
	public void OnButtonSound()
	{
		SoundSystemManager.PlaySe("button", -1);
	}
	/// <summary>
	/// ステート
	/// </summary>
	private enum State
	{
		IDLE,
		MISSION_LIST
	}
}
