/*
 * Static helper that draws an axis-aligned rectangle outline on the z = 0 plane with
 * Debug.DrawLine.
 */
using UnityEngine;

public static class DebugUtil
{
	/// <summary>
	/// 四角形をデバッグ表示する
	/// </summary>
	/// <param name="pointA">長方形の座標1</param>
	/// <param name="pointB">長方形の座標2</param>
	/// <param name="col">表示色</param>
	public static void DrawRect(Vector2 pointA, Vector2 pointB, Color col)
	{
		// pointA and pointB are opposite corners, and the four lines run A to (B.x, A.y) to B to
		// (A.x, B.y) and back to A.
		Debug.DrawLine(new Vector3(pointA.x, pointA.y, 0.0f), new Vector3(pointB.x, pointA.y, 0.0f), col);
		Debug.DrawLine(new Vector3(pointB.x, pointA.y, 0.0f), new Vector3(pointB.x, pointB.y, 0.0f), col);
		Debug.DrawLine(new Vector3(pointB.x, pointB.y, 0.0f), new Vector3(pointA.x, pointB.y, 0.0f), col);
		Debug.DrawLine(new Vector3(pointA.x, pointB.y, 0.0f), new Vector3(pointA.x, pointA.y, 0.0f), col);
	}
}
