/*
 * Runs the mission list screen through a one-state machine. Start registers the list initializer,
 * enters that state and loads the mission-clear jingle under the key "missionclear". Update ticks
 * the machine every frame, and the back button fades out to the Home scene.
 */
using UnityEngine;

/// <summary>
/// ミッションリストのスタンドアロン。
/// </summary>
public class MissionSystemManager : SingletonMonoBehaviourFast<MissionSystemManager> {

    private enum State {
        MISSION_LIST,
    }

    /// <summary>
    /// ステートマシン。
    /// </summary>
    private readonly StateMachine<State> stateMachine = new StateMachine<State>();

    /// <summary>
    /// The state is registered before SetState so that it already has its initializer attached when
    /// it is entered.
    /// </summary>
    private void Start() {
        // ステートマシンの初期状態を指定する。
        stateMachine.Add(State.MISSION_LIST, InitializeMissionList);

        // ステートを設定。
        stateMachine.SetState(State.MISSION_LIST);

		// SEのロード
		SoundSystemManager.LoadSe ("missionclear", "Se/JingleMission");
    }

    /// <summary>
    /// 更新.
    /// </summary>
    private void Update() {
        // ステートマシンを更新
        stateMachine.Update();
    }


    /// <summary>
    /// ミッションリストの初期化処理
    /// </summary>
    private void InitializeMissionList() {
        // ミッションリストをスクロールさせるメソッドを読み込む
        BaseSingletonEventControllerMonoBehaviour<MissionListController>.Instance.BeginMissionList();
    }
    
    /// <summary>
    /// ホームに戻るボタンのクリックイベント
    /// </summary>
    public void OnBackHome()
    {
        // フェードアウト後のロードレベルの値を代入
        FadeController.Instance.LoadLevel("Home", FadeController.TYPE_EMT);
    }
}
