/*
 * Tracks unscaled frame time: UpdateDeltaTime, called once or more per frame, stores the real time
 * elapsed since the last new frame, so deltaTime ignores Time.timeScale.
 */
using UnityEngine;

/*
使用時はScript Execution Order を-30に
Edit->ProjectSetting->ScriptExcution
Plus ボタン　＋クラス選択　-30に
*/

public static class RealTimeUtil
{
	static float fLastTime;
	static float fDeltaTime;
	static int iLastFrame = 0;

	public static void StartDeltaTime()
	{
		fLastTime = Time.realtimeSinceStartup;
		iLastFrame = Time.frameCount;
	}

	public static void UpdateDeltaTime()
	{
		var frameCount = Time.frameCount;

		// Repeat calls within one frame leave the stored value unchanged.
		if (frameCount != iLastFrame)
		{
			var time = Time.realtimeSinceStartup;
			fDeltaTime = time - fLastTime;
			fLastTime = time;

			iLastFrame = frameCount;
		}
	}

	public static float deltaTime
	{
		get{ return fDeltaTime; }
	}
}
