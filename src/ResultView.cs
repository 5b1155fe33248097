/*
 * Plays the result screen's score sequence as a StateMachine driven by its Update. OnPlay counts
 * the main score up from 0. Outside calls to OnBonusScoreAnimationFinish,
 * OnBonusScoreMoveAnimationFinish and OnBestScoreFinish move it through the bonus display, the
 * bonus move and the best-score animation. The setters must run before OnPlay, because each state
 * reads the stored values when it is entered.
 */
using UnityEngine;
using UnityEngine.UI;
using UnionAssets.FLE;

public class ResultView : BaseView<ResultView>
{
    enum State
    {
        IDLE,
        SCORE,
        BONUS_SCORE_ADDITIONAL,
        BONUS_SCORE_ACTIVE_SCORE_ADDITIONAL,
        ACTIVE_SCORE_ADDITIONAL_BONUS_SCORE,
        BEST_SCORE_ANIMATION,
        BEFORE_BEST_SCORE,
    }

    [SerializeField]
    private GameObject _frame;

    public Text　bestScoreValueText;
    public TypefaceAnimator　bestScoreValueTextAnim;
    private int _bestScoreValue;

    [SerializeField]
    private Text　_bonusScoreValueText;

    [SerializeField]
    private TypefaceAnimator　_bonusScoreValueTextAnim;

    private int _bonusScore;

    [SerializeField]
    private Text　_additionalBonusScoreValueText;

    [SerializeField]
    private Animator　_additionalBonusScoreValueTextAnimator;

    private bool _bestScoreFlag;

    [SerializeField]
    private Animator　_bestScoreAnimation;

    [SerializeField]
    private Text _activeScoreValueText;

    private int _setActiveScoreValue;

    [SerializeField]
    private Text　_coinValueText;
    private int _coinValue;

    StateMachine<State> stateMachine = new StateMachine<State>();

    /// <summary>
    /// Every state must be added before SetState. Dictionary.Add in StateMachine throws on a
    /// duplicate key, so this code must run only once.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        stateMachine.Add(State.IDLE, InitializeIdle, UpdateIdle, null);
        stateMachine.Add(State.SCORE, InitializeScore);
        stateMachine.Add(State.BONUS_SCORE_ADDITIONAL, InitializeBonusScore);
        stateMachine.Add(State.BONUS_SCORE_ACTIVE_SCORE_ADDITIONAL, InitializeBonusScoreToActiveScoreAdditional);
        stateMachine.Add(State.ACTIVE_SCORE_ADDITIONAL_BONUS_SCORE, InitializeAdditionalBonusScoreActiveScore);
        stateMachine.Add(State.BEST_SCORE_ANIMATION, InitializeBestScore);
        stateMachine.Add(State.BEFORE_BEST_SCORE, InitializeBeforeBestScore);

        stateMachine.SetState(State.IDLE);
    }

    void InitializeIdle()
    {
        _frame.SetActive(true);
    }

    void UpdateIdle()
    {

    }

    //スコア移動
    void InitializeScore()
    {
        // Counts the shared TextCountUpEffectView from 0 up to the active score over one second.
        // ONCOMPLETE then moves to the bonus step.
        TextCountUpEffectView.Instance.Play(0, _setActiveScoreValue, 1.0f);
        TextCountUpEffectView.Instance.addEventListener(TextCountUpEffectView.ONCOMPLETE, OnScoreAnimationFinish);
    }

    //ボーナススコアのスコアアニメーション
    void InitializeBonusScore()
    {
        _bonusScoreValueText.text = _bonusScore.ToString();
        _bonusScoreValueTextAnim.Play();
    }
    //ボーナススコアから追加ボーナススコアに移動
    void InitializeBonusScoreToActiveScoreAdditional()
    {
        // The bonus text is copied as it is, so it shows the value that InitializeBonusScore
        // wrote.
        _additionalBonusScoreValueText.text = _bonusScoreValueText.text;
        _additionalBonusScoreValueTextAnimator.SetTrigger("IsPlay");
    }

    //追加ボーナススコアから追加を総スコアに移動し、足し算。
    void InitializeAdditionalBonusScoreActiveScore()
    {
        // Continues the count from the active score, for example 1200 plus a bonus of 300 counts
        // from 1200 to 1500.
        TextCountUpEffectView.Instance.Play(_setActiveScoreValue, _setActiveScoreValue + _bonusScore, 1.0f);
        TextCountUpEffectView.Instance.addEventListener(TextCountUpEffectView.ONCOMPLETE, OnAdditionalScoreAnimationFinish);
    }

    //追加後を総スコアのアニメーション
    void InitializeBestScore()
    {
        _bestScoreAnimation.SetTrigger("IsBestScore");
    }

    void InitializeBeforeBestScore()
    {
        // Shows the combined total, 1500 in the example above, rather than _bestScoreValue.
        bestScoreValueText.text = (_setActiveScoreValue + _bonusScore).ToString();                                      
        bestScoreValueTextAnim.Play();
    }


    void OnScoreAnimationFinish(CEvent data)
    {
        // The listener is removed first, so the second count-up's ONCOMPLETE does not send the
        // sequence back into the bonus step.
        TextCountUpEffectView.Instance.removeEventListener(TextCountUpEffectView.ONCOMPLETE, OnScoreAnimationFinish);
        stateMachine.SetState(State.BONUS_SCORE_ADDITIONAL);
    }

    public void OnBonusScoreAnimationFinish()
    {
        stateMachine.SetState(State.BONUS_SCORE_ACTIVE_SCORE_ADDITIONAL);
    }

    public void OnBonusScoreMoveAnimationFinish()
    {
        stateMachine.SetState(State.ACTIVE_SCORE_ADDITIONAL_BONUS_SCORE);
    }
    void OnAdditionalScoreAnimationFinish(CEvent data)
    {
        // Without the best-score flag the sequence stays in ACTIVE_SCORE_ADDITIONAL_BONUS_SCORE
        // and nothing else happens.
        if (_bestScoreFlag)
        {
            stateMachine.SetState(State.BEST_SCORE_ANIMATION);
            SoundSystemManager.PlaySe("bestScore");
            return;
        }
    }

    public void OnBestScoreFinish()
    {
        stateMachine.SetState(State.BEFORE_BEST_SCORE);
    }
    /// <summary>
    /// Starts the sequence; SetActiveScoreValue and SetBonusScore must already have been called.
    /// </summary>
    public void OnPlay()
    {
        stateMachine.SetState(State.SCORE);
    }

    void Start()
    {
        _bonusScoreValueText.text = "0";
        // _bestScoreValue reaches the text only here, so Initialize or SetBestScoreValue has an
        // effect only when called before Start.
        bestScoreValueText.text = _bestScoreValue.ToString();
        _additionalBonusScoreValueText.text = string.Empty;
    }
    void Update()
    {
        stateMachine.Update();
    }

    public void Initialize(int bestScoreValue)
    {
        _bestScoreValue = bestScoreValue;
    }

    public void SetBestScoreValue(int bestScoreValue)
    {
        _bestScoreValue = bestScoreValue;
    }
    public void SetBonusScore(int bonusScore)
    {
        _bonusScore = bonusScore;
    }
    public void SetActiveScoreValue(int activeScoreValue)
    {
        _setActiveScoreValue = activeScoreValue;
    }
    public void SetBestScoreFlag(bool bestScoreFlag)
    {
        _bestScoreFlag = bestScoreFlag;
    }
    public void SetGivingCoin(int coin)
    {
        // Unlike the other setters, this one updates its text right away.
        _coinValue = coin;
        _coinValueText.text = _coinValue.ToString();
    }
}
