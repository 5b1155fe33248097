/*
 * Passes the animation's finish call up to the BombBlockController on the parent object, which
 * must have one.
 */
using UnityEngine;

public class BombBlockAnimationController : BaseMonoBehaviour
{
	#region Current Function
	////////////////////
	// Current Function
	////////////////////
	
	public void OnAnimationFinish()
	{
		transform.parent.GetComponent<BombBlockController>().OnAnimationFinish();
	}
	
	#endregion
}
