using UnityEngine;

public class LogUtil
{

	/// <summary>
	/// Syslog-style severities, where a lower number is more severe.
	/// </summary>
	public const int EMERG = 0;   /* system is unusable */
	public const int ALERT = 1;   /* action must be taken immediately */
	public const int CRIT = 2;   /* critical conditions */
	public const int ERR = 3;   /* error conditions */
	public const int WARN = 4;   /* warning conditions */
	public const int NOTICE = 5;   /* normal but signification condition */
	public const int INFO = 6;   /* informational */
	public const int DEBUG = 7;   /* debug-level messages */

	// 出力対象のログレベル
	private static int logLevel = EMERG;
	
	public static void SetLogLevel(int llogLevel)
	{
	}

	/// <summary>
	/// 情報の出力（デバッグ用）
	/// </summary>
	public static void Log(object text, int ll=EMERG)
	{
		// Prints when ll is at or below logLevel. With logLevel at EMERG, only level 0 messages
		// are printed.
		if(logLevel >=  ll)
		{
			Debug.Log(text);
		}
	}

	public enum COLORTYPE { MIDORI }

	public static void Log(object text, COLORTYPE color)
	{
		Log(text);
	}

	/// <summary>
	/// 警告の出力（デバッグ時のみ）
	/// </summary>
	public  static void LogWarning(string text, int ll=DEBUG)
	{
		if(logLevel >= ll)
		{
			Debug.LogWarning(text);
		}
	}
}

public class LogType
{
	public const int debug = LogUtil.DEBUG;
}
