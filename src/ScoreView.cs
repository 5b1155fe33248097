using UnityEngine;
using UnityEngine.UI;

public class ScoreView : BaseView<ScoreView>
{

    public Text	scoreValueText;
    public TypefaceAnimator scoreAnimation;

    private int _beforScore;
    private int _score;


    void Start()
    {
      
    }


    /// <summary>
    /// _beforScore holds last frame's shown value, so the animation plays whenever the shown
    /// score differs from it.
    /// </summary>
    void Update()
    {
        if(_score != _beforScore)
        {
            Play();
        }

        scoreValueText.text = _score.ToString();

        _beforScore = _score;

    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="score">Score.</param>
    public void Initialize(int score)
    {
        _score = score;
    }

    /// <summary>
    /// スコアセット
    /// </summary>
    /// <param name="score">Score.</param>
    public void SetScore(int score)
    {
        _score = score;
    }

    /// <summary>
    /// 演出
    /// </summary>
    void Play()
    {
        scoreAnimation.Play();
    }
}
