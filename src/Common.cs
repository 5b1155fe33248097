/*
 * Holds only compile-time constants shared by the game: skill, colour, block-type and mission IDs,
 * score and coin coefficients, save keys, ranking IDs, physics tuning and share text. None of it
 * has state or behaviour. Other code compares against these numeric codes, so save data, mission
 * definitions and gameplay all depend on them, and changing one value changes every place that
 * uses it.
 */
using UnityEngine;

public class Common {

	/*スキル情報*/
	public const int SKILL_ID_BOMB = 1;
	/// <summary>
	/// Skill IDs run 1 to 5 with no gaps, and zero is not a skill.
	/// </summary>
	public const int SKILL_ID_COLOR_CHANGE = 2;
	public const int SKILL_ID_DELETE_LINE = 3;
	public const int SKILL_ID_BIG_BLOCK = 4;
	public const int SKILL_ID_RAINBOW_BLOCK = 5;

	/*スキル定数定義*/
	public const int CHANGE_COLOR_SIZE_SMALL = 1;
	/// <summary>
	/// The sizes go from small (1) to large (3), so a higher number means a larger size.
	/// </summary>
	public const int CHANGE_COLOR_SIZE_MIDDLE = 2;
	public const int CHANGE_COLOR_SIZE_LARGE = 3;

	/*ブロック色定義*/
	public const int BLOCK_COLOR_TYPE_RED = 1; //赤色
	/// <summary>
	/// Colour codes run 1 to 8, and none of them is zero.
	/// </summary>
	public const int BLOCK_COLOR_TYPE_BLUE = 2; //青色
	public const int BLOCK_COLOR_TYPE_YELLO = 3; //黄色
	public const int BLOCK_COLOR_TYPE_GREEN = 4; //緑色
	public const int BLOCK_COLOR_TYPE_VIOLET = 5; //紫色
	public const int BLOCK_COLOR_TYPE_WHITE_GRAY = 6; //白灰
	public const int BLOCK_COLOR_TYPE_GRAY = 7; //灰色
	public const int BLOCK_COLOR_TYPE_BLACK_GRAY = 8; //黒灰

	//爆弾ボーナススコア
	public const float BASE_BOMB_SCORE = 100.0f;

	//Deadライン越えよる減算スコア係数
	public const float DEAD_LINE_SCORE_COEFFICIENT = 100.0f;
 
	//プレイヤーデータ保存パス
	public const string USER_DTO_PATH = "userSave";

	//プレイヤー設定データ保存パス
	public const string USER_CONFIG_DTO_PATH = "userConfigSave";

	//キャラ管理配置
	public const string USER_CHARACTER_PATH = "userCharacterPath";

	//ミッション管理配置
	public const string USER_MISSION_PATH = "userMissionPath";

	//ミッションステータス
	public const int MISSION_STATUS_NOT_ACHIEVED = 1;
	/// <summary>
	/// Mission status codes in order: not achieved (1), achieved (2), reward already received (3).
	/// </summary>
	public const int MISSION_STATUS_ACHIEVEMENT = 2;
	public const int MISSION_STATUS_ALREADY_RECEIVED = 3;

	//ミッションノードパス
	public const string MISSION_NODE_PREFAB_PATH = "Prefabs/Mission/Node";

	//付与アイテムタイプ
	public const int GIVING_ITEM_TYPE_CHARACTER = 1;
	public const int GIVING_ITEM_TYPE_COIN = 2;

	//受け取り結果
	public const int RECEIVED_RESULT_TYPE_SUCCESS = 1;
	public const int RECEIVED_RESULT_TYPE_DUPRICATE = 2;
	public const int RECEIVED_RESULT_TYPE_FAILED = 3;

	//ガチャ
	public const int GACHA_PLAY_GAMEMONEY = 10000;
	/// <summary>
	/// A gacha play costs 10000 game money. The two status codes mark a granted item as new or as a
	/// duplicate.
	/// </summary>
	public const int GACHA_GIVING_ITEM_STATUS_NEW = 1;
	public const int GACHA_GIVING_ITEM_STATUS_DUPRICATE = 2;

	//スキル
	public const int RAINBOW_SPRITE_NUMBER = 9999;

	//ミッショングループタイプ定義
	public const int MISSION_GROUP_ID_TOTAL_PLAY_COUNT = 1;
	/// <summary>
	/// Mission group IDs 1 to 15 are all distinct, one for each counted statistic.
	/// </summary>
	public const int MISSION_GROUP_ID_PLAY_SCORE = 2;
	public const int MISSION_GROUP_ID_TOTAL_SCORE = 3;
	public const int MISSION_GROUP_ID_PLAY_GAME_MONEY = 4;
	public const int MISSION_GROUP_ID_TOTAL_GAME_MONEY = 5;
	public const int MISSION_GROUP_ID_MAX_COMBO_COUNT = 6;
	public const int MISSION_GROUP_ID_PLAY_BLOCK_DELETE_COUNT = 7;
	public const int MISSION_GROUP_ID_TOTAL_BLOCK_DELETE_COUNT = 8;
	public const int MISSION_GROUP_ID_TOTAL_BOMB_SKILL_USE_COUNT = 9;
	public const int MISSION_GROUP_ID_TOTAL_BOMB_SKILL_BLOCK_DELETE_COUNT = 10;
	public const int MISSION_GROUP_ID_TOTAL_COLOR_CHANGE_SKILL_USE_COUNT = 11;
	public const int MISSION_GROUP_ID_TOTAL_BIG_BLOCK_SKILL_USE_COUNT = 12;
	public const int MISSION_GROUP_ID_TOTAL_DELETE_LINE_SKILL_USE_COUNT = 13;
	public const int MISSION_GROUP_ID_TOTAL_DELETE_LINE_SKILL_BLOCK_DELETE_COUNT = 14;
	public const int MISSION_GROUP_ID_TOTAL_RAINBOW_SKILL_USE_COUNT = 15;

	//付与チェイン回数
	public const int GIVING_COIN_CHAIN_COUNT = 4;
	public const int GIVING_SCORE_CHAIN_COUNT = 3;

	//付与係数
	public const float GIVING_COIN_CHAIN_BASE_COEFFICIENT = 1.0f;
	public const float GIVING_COIN_COMBO_BASE_VALUE = 20.0f;
	/// <summary>
	/// A factor of 1.0 leaves a value unchanged, while the bomb factor of 0.7 lowers it by 30%. For
	/// example, 100 coins becomes 70.
	/// </summary>
	public const float GIVING_COIN_BOMB_COEFFICIENT = 0.7f;
	public const float GIVING_COIN_DEADLINE_COEFFICIENT = 1.0f;

	//広告ゲームマネー付与値
	public const int UNITY_ADS_GIVING_GAME_MONEY = 800;

	//広告表示プレイ間隔
	public const int UNITY_ADS_DISPLAY_PLAY_COUNT = 4;
	/// <summary>
	/// Base coin value for each block type: a big block is worth 5 and a rainbow block 3, against 1
	/// for a normal block. The score values below use the same numbers.
	/// </summary>
	public const float BLOCK_TYPE_BASE_COIN_VALUE_NORMAL = 1.0f;
	public const float BLOCK_TYPE_BASE_COIN_VALUE_BIG = 5.0f;
	public const float BLOCK_TYPE_BASE_COIN_VALUE_RAINBOW = 3.0f;

	public const float BLOCK_TYPE_BASE_SCORE_VALUE_NORMAL = 1.0f;
	public const float BLOCK_TYPE_BASE_SCORE_VALUE_BIG = 5.0f;
	public const float BLOCK_TYPE_BASE_SCORE_VALUE_RAINBOW = 3.0f;

	//ブロックタイプ
	public const int BLOCK_TYPE_NORMAL = 1;
	/// <summary>
	/// Block type codes are 1, 2, 3 and 5, and 4 is not used. BLOCK_TYPE_COUNT (4) is the number of
	/// these codes, not the largest code. BLOCK_TYPE_LAST (999) is outside this set.
	/// </summary>
	public const int BLOCK_TYPE_BIG = 2;
	public const int BLOCK_TYPE_RAINBOW = 3;
	public const int BLOCK_TYPE_BOMB = 5;
	public const int BLOCK_TYPE_LAST = 999;
	public const int BLOCK_TYPE_COUNT = 4;

	//ミッションへの与えるものタイプ
	public const int MISSION_GIVING_ITEM_TYPE_CHARACTER = 1;
	/// <summary>
	/// Value 1 here is the same as GIVING_ITEM_TYPE_CHARACTER. Value 2 here names an item, while
	/// GIVING_ITEM_TYPE_COIN is also 2, so the two sets of codes mean different things.
	/// </summary>
	public const int MISSION_GIVING_ITEM_TYPE_ITEM = 2;
	public const string MISSION_GIVING_ITEM_GAME_MONEY_STRING = "コイン";

	public const int UNKOWN_SCORE_VALUE = 100;

	//背景ランダム出現可能性
	public const int RANDOM_BACKGOURND_POSSIBILITY = 4;

	//ユーザヘッダー
	public const string USER_BASE_NAME = "姫No.";

	//ランキング
	public const string LOBI_BESTS_CORE_ID = "bestscore";

	//ホームキャラ爆発掃除回数
	public const string LOBI_HOME_CHARACTER_EXPLOSION_COUNT_ID = "homecharacterexpcnt";

	//映え動画ムービー再生回数
	public const string LOBI_TOTAL_MOVIE_PLAY_COUNT_ID = "movieplaycount";

	//おちもの物
	//ブロックとブロックの距離(小数を同士を足しても誤差が出ないようにするため)
	//全てのゲームサイズに対応する
	public const float BLOCK_DISTANCE = 1.7f;

	//掃除中の落下遅延
	public const float DEAD_DELAY_TIME = 0.05f;

	//攻撃時の力
	public const float ADD_FORCE_BLOCK_ATTACK = 15000.0f;
	/// <summary>
	/// Attack forces: a main push of 15000 and side pushes of -1000 and -13000. The shake base
	/// force is 100.
	/// </summary>
	public const float ADD_FORCE_LEFT_BLOCK_ATTACK = -1000.0f;
	public const float ADD_FORCE_RIGHT_BLOCK_ATTACK = -13000.0f; 
	public const float BASE_FORCE_WITH_SHAKE = 100.0f;

	//コンティニュー復活値
	public const float CONTINUE_RESPAWN_INTERVAL_TIME = 10.0f;

	//コンティニュー可能回数
	public const int CONTINUE_POSSIBLE_COUNT = 1;


	//通常ブロック落下時の重力
	public const float BLOCK_DEFAULT_GRAVITY_SCALE = 1.3f;

	//大ブロック落下時の重力
	public const float BIG_BLOCK_DEFAULT_GRAVITY_SCALE = 1.3f; 

	//爆弾爆発範囲
	public const float BLOCK_BOMB_COLLIDER_CIRCLE = 1.0f;

	//twitter用投稿文章
	public const string TWITTER_MESSAGE = "男を大掃除　#男男そうじ　iOS:https://itunes.apple.com/jp/app/idYOUR_APP_STORE_ID　Android:https://play.google.com/store/apps/details?id=com.example.oosouji";
	public const string LINE_MESSAGE = "不要な男は男男(おお)そうじ！なぞってつなげる『本格落ちものパズルアプリ　男男そうじ！！』　iOS:https://itunes.apple.com/jp/app/idYOUR_APP_STORE_ID　Android: https://play.google.com/store/apps/details?id=com.example.oosouji";
	/// <summary>
	/// Title and message of the dialog shown when posting to LINE fails.
	/// </summary>
	public const string LINE_DIALOG_TITLE = "Lineへの投稿";
	public const string LINE_DIALOG_DESCRIPTION = "Lineへの投稿に失敗しました。";

	/// <summary>
	/// Each platform has its own version string, and the two are currently the same.
	/// </summary>
	public const string IOS_VERSION = "1.1.2";
	public const string ANDROID_VERSION = "1.1.2";
}
