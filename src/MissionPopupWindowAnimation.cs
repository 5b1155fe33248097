/*
 * Passes the end of an animation on to the MissionPopupWindowView on the parent object, which then
 * deactivates the popup window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionPopupWindowAnimation : BaseMonoBehaviour {
	public MissionPopupWindowAnimation() {
	}

	public void OnAnimationFinish() {
		gameObject.transform.parent.gameObject.GetComponent<MissionPopupWindowView>().FadeOutAnimation();
	}
}
