/*
 * Holds player settings saved by GameUserDataManager. These initializers are what a first run gets
 * with no config save: volumes at 1.0 and counters at 0.
 */
using UnityEngine;

public class UserConfigDto
{
    // SEボリューム
    public float seVolume = 1.0f;

    // BGMボリューム
    public float bgmVolume = 1.0f;

    //ニックネーム
    public string userName = Common.USER_BASE_NAME;

    // ホーム画面に降ってくるブロックの破壊した総数（予測不昇格ント率対策）
    // ホームに降ってくるブロックが無くなった場合の救出措置
    public int totalHomeBlockExplosionCount = 0;
    // 動画が見れれた回数
    public int totalMoviePlayCount = 0;
}
