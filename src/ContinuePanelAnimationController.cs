/*
 * Passes the end of the continue panel's animation on to ContinueController, which hides the
 * panel.
 */
using UnityEngine;

public class ContinuePanelAnimationController : BaseSingletonEventControllerMonoBehaviour<ContinuePanelAnimationController>
{
    //アニメーションが終了したタイミングで呼ばれるメソッド
    public void AnimationFinish()
    {
        ContinueController.Instance.OnContinueAnimationFinish();
    }
}
