/*
 * Builds the result screen when Play enters RESULT. It shows the panel, computes a bonus score,
 * fills ResultView and saves the run into UserModel. If the save reports a new best, it sends the
 * score through LobiManager's ranking and flags it on the view. When totalPlay is a multiple of
 * UNITY_ADS_DISPLAY_PLAY_COUNT and an ad is ready, the ad button and its balloon replace the off
 * graphic. Update does not drive the state machine, so UpdateResult is not run from here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ResultController : SingletonMonoBehaviourFast<ResultController>
{
	enum State
	{
		IDLE,
		RESULT,
	}

	readonly StateMachine<State> stateMachine = new StateMachine<State>();
	
	#region MONO_BEHAVIOUR_METHOD
	
	protected override void Awake()
	{
		base.Awake();
		
		stateMachine.Add(State.IDLE);
		stateMachine.Add(State.RESULT, 
		                 InitializeResult, 
		                 UpdateResult);
		
		stateMachine.SetState(State.IDLE);
		
		_resultPanel.SetActive(false);

        // The ad button and balloon start hidden with the off graphic shown. OnUnityAdsDisable
        // hides them again but does not re-show the off graphic.
        _unityAds.SetActive(false);
        _unityAdsFukidasi.SetActive(false);
        _unityAdsOff.SetActive(true);

    }
	
	#endregion MONO_BEHAVIOUR_METHOD
	
	#region OVERRIDE
	
	[SerializeField] GameObject _resultPanel;

    [SerializeField] GameObject _unityAds;
    [SerializeField] GameObject _unityAdsFukidasi;
    [SerializeField] GameObject _unityAdsOff;

    void OnSignupCallback()
    {
    }

	#endregion OVERRIDE

    void Start()
	{
	}
	
	void Update()
	{
	}
	
	public void InitializeResult()
	{
		_resultPanel.SetActive(true);
		// Animator を取得して アニメーションを再生する
		_resultPanel.GetComponent<Animator>().SetTrigger("IsPlay");
		
		// ボーナススコアを取得
		int bonusScore = ScoreModel.Instance.GetBonusScore(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Score, 
            SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto.bonusScore);
		ResultView.Instance.SetBonusScore(bonusScore);
		
		ResultView.Instance.SetBestScoreValue(UserModel.Instance.GetBestScoreValue());
		ResultView.Instance.SetGivingCoin(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.GivingCoinValue);
		
		#region USER_DATA
		//unity内の値をユーザーデータに入れる
		if (UserModel.Instance.SetResultUserData(
			SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.GivingCoinValue, 
			SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Score + bonusScore, 
			SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.TotalBlockClearNumber, 
			SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.MaxCombo, 
			SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SelectMasterCharacterDto,
			SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SkillBootCount,
			SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.SkillEraserBlockCount)
		    )
        {
            //ベストスコア送信
            SingletonMonoBehaviourFast<LobiManager>.Instance.SendRanking(
				Common.LOBI_BESTS_CORE_ID, 
				SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Score + bonusScore
			);

            //新記録のフラグをセットします。
            ResultView.Instance.SetBestScoreFlag(true);
        }
		#endregion USER_DATA
		
		ResultView.Instance.SetActiveScoreValue(SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.Score);

        LogUtil.Log("user total play is" + BaseModel<UserModel>.Instance.GetUserDto().totalPlay, LogType.debug);

        // The ad is offered only on plays that are multiples of the constant, e.g. plays 5 and 10
        // for a value of 5; a totalPlay of 0 also passes.
        if (BaseModel<UserModel>.Instance.GetUserDto().totalPlay % Common.UNITY_ADS_DISPLAY_PLAY_COUNT == 0)
        {
            //動画広告の場所
            if (Advertisement.IsReady())
            {
                _unityAdsOff.SetActive(false);

                _unityAdsFukidasi.SetActive(true);
                _unityAds.SetActive(true);
            }
        }

		// OnPlay runs last, after every value on the view has been set.
		ResultView.Instance.OnPlay();
	}

    public void OnUnityAdsDisable()
    {
        _unityAdsFukidasi.SetActive(false);
        _unityAds.SetActive(false);
    }

    public void UpdateResult()
	{
	}
	
	public void Play()
	{
		stateMachine.SetState(State.RESULT);
	}
}
