/*
 * Animates a Text component counting from one integer to another over a set time. The count
 * advances by Time.deltaTime and ends by dispatching ONCOMPLETE. Play sets the start value, the
 * difference and the duration, and restarts the clock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnionAssets.FLE;

/// <summary>
/// TextのStar～Endを指定値で演出をするVIew
/// </summary>
public class TextCountUpEffectView : BaseView<TextCountUpEffectView> 
{
    public const string ONCOMPLETE = "oncomplete";

    private Text text;

    private int startValue;

    private float	difference;

    private float elapsedTime;

    private float time;

    private bool isPlay;

    protected override void Awake()
    {
        base.Awake();

        text = GetComponent<Text>();
    }

    void Start()
    {

    }

    void Update()
    {
        if (isPlay)
        {
            //Timeがオーバーしないようにとめる
            elapsedTime += Time.deltaTime;
            // Elapsed time is capped at the duration, so the last value shown is exactly the end
            // value. ONCOMPLETE is dispatched before the last value is written to the text. For
            // example, Play(0, 500, 1.0f) shows 250 at 0.5 seconds, because the fraction of the
            // difference is truncated to an int.
            if (elapsedTime >= time)
            {
                elapsedTime = time;

                isPlay = false;

                dispatch(ONCOMPLETE);
            }
            //加算するスコアを求める
            var countScore = startValue + (int) (difference * (elapsedTime / time));
            //テキストに反映
            text.text = countScore.ToString();
        }
    }

    /// <summary>
    /// 演出を再生
    /// </summary>
    /// <param name="startValue">Start value.</param>
    /// <param name="endValue">End value.</param>
    /// <param name="time">Time.</param>
    public void Play(int startValue, int endValue, float time)
    {
        //引数をメンバ変数にセット
        this.startValue = startValue;
        // The difference is stored as a float so that it can be scaled by the elapsed fraction. A
        // negative difference counts downward.
        difference = endValue - startValue;
        this.time = time;

        isPlay = true;

        //演出時間をリセット
        elapsedTime = 0;

        //テキストをスタートに
        text.text = string.Empty + startValue;


    }
}
