/*
 * Holds the player progress record saved by GameUserDataManager: coin balance, best and total
 * scores, per-skill use and cleared-block counters, play count, best combo and selected character.
 * Every counter starts at 0, and selectCharacterId starts at 1. On a first run GameUserDataManager
 * overwrites gameMoney with InitializeConst.gameMoney.
 */
using UnityEngine;

public class UserDto
{
    // お金
    public int gameMoney = 0;

    // ハイスコア
    public int bestScore = 0;

    // ボム使用総数
    public int totalBombSkillCount = 0;

    // 色変更使用総数
    public int totalColorChangeSkillCount = 0;

    // カット使用総数
    public int totalDeleteLineSkillCount = 0;

    // でかブロック使用総数
    public int totalBigBlockSkillCount = 0;

    // レインボー使用総数
    public int totalRainbowBlockSkillCount = 0;

    // ボム使用総消去数
    public int totalBombSkillEraserBlockCount = 0;

    // 色変更使用総消去数
    public int totalColorChangeSkillEraserBlockCount = 0;

    // カット使用総消去数
    public int totalDeleteLineSkillEraserBlockCount = 0;

    // でかブロック使用総消去数
    public int totalBigBlockSkillEraserBlockCount = 0;

    // レインボー使用総消去数
    public int totalRainbowBlockSkillEraserBlockCount = 0;

    // スコア総数
    public int totalScore = 0;

    // 獲得コイン最大数
    public int bestGameMoney = 0;

    // 獲得コイン総数
    public int totalGameMoney = 0;

    // 消去ブロック最大総数
    public int bestEraserBlock = 0;

    // 消去ブロック総数
    public int totalEraserBlock = 0;

    // 使用キャラクター
    public int selectCharacterId = 1;

    // 総プレイ回数
    public int totalPlay = 0;

    // 最大コンボ数
    public int bestMaxCombo = 0;
}
