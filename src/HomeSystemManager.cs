using UnityEngine;
using Kayac.Lobi.SDK;

/// <summary>
/// ホーム画面のスタンドアロン.
/// </summary>
public class HomeSystemManager : SingletonMonoBehaviourFast<HomeSystemManager> {

    private enum State
    {
        GAME,
    }
    
    private readonly StateMachine<State> stateMachine = new StateMachine<State>();
    
    /// <summary>
    /// クレジットボード.
    /// </summary>
    [SerializeField]
    private GameObject _credit = null;

    /// <summary>
    /// ミッション用:総ゲーム獲得ゲーム内通貨.
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _gameMoney = 0;
    
    /// <summary>
    /// ミッション用:1ターンで取得した最大連鎖数
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _maxCombo = 0;

    /// <summary>
    /// ミッション用:総制限時間内で消したブロックの合計
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _totalEraserBlock = 0;
    
    /// <summary>
    /// ミッション用:爆弾スキルを発動させた回数
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _bombSkillBootCount = 0;
    
    /// <summary>
    /// ミッション用:爆弾を使って消したブロックの合計
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _bombSkillEraserBlockCount = 0;
    
    /// <summary>
    /// ミッション用:カラースキルを発動させた回数
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _colorSkillBootCount = 0;
    
    /// <summary>
    /// ミッション用:削除スキルを使った回数
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _deleteSkillBootCount = 0;
    
    /// <summary>
    /// ミッション用:削除スキルを使って消したブロックの合計
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _deleteSkillEraserBlockCount = 0;
    
    /// <summary>
    /// ミッション用 ビッグスキルを使った回数
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _bigSkillBootCount = 0;
    
    /// <summary>
    /// ミッション用::スキルを発動させた回数
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _skillBootCount = 0;
    
    /// <summary>
    /// ミッション用:レインボー
    /// </summary>
    [SerializeField, Range(0, 300000)]
    private int _rainbowSkillBootCount = 0;

    /// <summary>
    /// The state must be registered here in Awake, before Start calls SetState.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        
        // 状態を登録
        stateMachine.Add(State.GAME, InitializeGame);
    }

    private void Start()
    {
        stateMachine.SetState(State.GAME);
        
        // ゲーム内通過の取得と取得した値の設定処理
        BaseView<GameMoneyView>.Instance.SetGameMoney(BaseModel<UserModel>.Instance.GetUserDto().gameMoney);

        // Lobiランキング取得
        LobiManager.Instance.GetRanking(name, "GetRankingCallback", Common.LOBI_BESTS_CORE_ID);
    }

    private void Update()
    {
        stateMachine.Update();
    }
    
    /// <summary>
    /// ゲーム状態にした時の初期化処理
    /// </summary>
    private void InitializeGame()
    {
        // ゲーム状態のキャラクターの動きの処理
        BaseSingletonEventControllerMonoBehaviour<CharacterHomeUIController>.Instance.Play();
    }
    
    /// <summary>
    /// ルールを表示するボタンのクリックイベント
    /// </summary>
    public void OnRule()
    {
        // ルールを表示するウィンドウを表示する処理を行う
        BaseSingletonEventControllerMonoBehaviour<RuleController>.Instance.OnFadeIn();
    }
    
    /// <summary>
    /// オプションのボタンクリックイベント
    /// </summary>
    public void OnOption()
    {
        // オプションウィンドウを表示する
        BaseSingletonEventControllerMonoBehaviour<OptionController>.Instance.OnFadeIn();
    }
    
    /// <summary>
    /// クレジット表記のボタンのクリックイベント
    /// </summary>
    public void OnCredit()
    {
        // クレジット表記ウィンドウを出す
        _credit.GetComponent<Animator>().SetTrigger("IsFadeIn");
    }
    
    /// <summary>
    /// クレジット表記の閉じるボタンクリックイベント
    /// </summary>
    public void OnCreditClose()
    {
        // クレジット表記ウィンドウを消す
        _credit.GetComponent<Animator>().SetTrigger("IsFadeOut");
    }
    
    /// <summary>
    /// リストに表示しているボタンのクリックイベント or エネルギーの回復条件を
    /// 満たしていない際に一定間隔で動いているクリックイベント
    /// </summary>
    /// <description>エネルギー増やす処理</description>
    public void OnFuel()
    {
        // UserModel の方でエネルギー回復間隔の条件を満たしていない場合は
        // ポップアップ表示。条件を満たしていたらエネルギー増加処理
        BaseModel<UserModel>.Instance.SetUserFuel();
    }
    
    /// <summary>
    /// Lobiランキングボタンのクリックイベント
    /// </summary>
    public void LobiRanking()
    {
        // Lobiランキングを表示する
        LobiRankingBridge.PresentRanking();
    }
    
    /// <summary>
    /// ランキング取得コールバック
    /// </summary>
    /// <param name="message"></param>
    void GetRankingCallback(string message)
    {
        // ランキングの表示処理
        JSONObject obj = new JSONObject(message).GetField("result");
        // Only the "result" field of the message is serialized again and turned into the DTO. If
        // that field is missing, the list is left as it was.
        if (null == obj) {
            return;
        }
        GetRankingDto dto = JsonUtil.GetDeserialize<GetRankingDto>(obj.ToString());
        BaseView<RankingListView>.Instance.SetRankingListView(dto);
    }
    
    /// <summary>
    /// 遷移してきた際の再取得
    /// </summary>
    public void ViewUpdateLobiRanking()
    {
        // This makes the same request as Start, to refresh the list when the screen is entered
        // again.
        LobiManager.Instance.GetRanking(name, "GetRankingCallback", Common.LOBI_BESTS_CORE_ID);
    }
    
    /// <summary>
    /// ガソリン全部回復するデバッグ用
    /// </summary>
    public void OnAllFuel()
    {
        // ガソリン全部回復する処理
        BaseModel<UserModel>.Instance.SetAllUserFuel();
    }
    
    /// <summary>
    /// ガソリンを消費し、ゲームを開始する処理
    /// </summary>
    public void OnFuelPlay()
    {
        // EventController の方でフェードアウト処理が行われ、終了後ガソリンを
        // フェーズ間隔の時間ごとに 1 ずつ回復させる
        BaseModel<UserModel>.Instance.SetFuelPlay();
    }
    
    /// <summary>
    /// ガソリンを消費して、スコアでのフィード通過の獲得処理
    /// </summary>
    public void OnFuelScore()
    {
        // EventController の方でフェードアウト処理が行われ、終了後ガソリンを
        // フェーズ間隔の時間ごとに 1 ずつ回復させる
        BaseModel<UserModel>.Instance.SetFuelScore();
    }
    
    /// <summary>
    /// ミッションでのゲーム内通過獲得処理
    /// </summary>
    public void OnFuelMission()
    {
        // ミッションでのゲーム内通貨獲得とガソリンとミッションの条件を満たしているかの
        // 処理
        BaseModel<UserModel>.Instance.SetFuelMission(_gameMoney, _maxCombo, _totalEraserBlock, 
                                                     _bombSkillBootCount, _bombSkillEraserBlockCount, 
                                                     _colorSkillBootCount, 
                                                     _deleteSkillBootCount, _deleteSkillEraserBlockCount,
                                                     _bigSkillBootCount, _skillBootCount, 
                                                     _rainbowSkillBootCount);
    }
}
