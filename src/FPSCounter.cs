/*
 * Counts frames and, once per game-time second, shows the count as FPS in a Text, then resets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour {
	public int frameCount=0;
	private float nextTime;
	public Text text;

	void Start () {
		nextTime = Time.time + 1.0f;
	}

	void Update () {
		frameCount += 1;
		if (Time.time >= nextTime) {
			text.text = "FPS:" + frameCount;
			frameCount = 0; 
			nextTime += 1.0f;
		}
	}
}
