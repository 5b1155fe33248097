using UnityEngine;

public class BigBlockAnimationController : BaseMonoBehaviour
{
    /// <summary>
    /// Initializes a new instance of the <see cref="BigBlockAnimationController"/> class.
    /// </summary>
	public BigBlockAnimationController()
	{
	}

	public void OnAnimationFinish()
	{
		// Forwards the animation-end event to the BigBlockController on the parent; this requires
		// the parent to have one.
		transform.parent.GetComponent<BigBlockController>().OnAnimationFinish();
	}
}
