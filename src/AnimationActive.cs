using UnityEngine;

public class AnimationActive : MonoBehaviour
{
	/// <summary>
	/// Initializes a new instance of the <see cref="AnimationActive"/> class.
	/// </summary>
	public AnimationActive()
	{
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Called from an animation event. It hides the object when the clip ends.
	/// </summary>
	public void AnimationFinish() {
		gameObject.SetActive(false);
	}
}
