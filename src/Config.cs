/*
 * Static values shared across scenes: scene numbers, game mode, prices, per-session flags and a
 * few fixed level patterns, which code elsewhere reads and writes directly.
 */
using UnityEngine;

public sealed class Config
{
	// 判断菜单是否可以点击
	public static bool bTouch = true;

	/**----define Param ----**/

	// 场景编号
	public static readonly int LEVEL_MENU = 1;

	public static readonly int LEVEL_GAME = 2;

	// 控制
	public static readonly int OPEN = 0;  // 打开
	public static readonly int CLOSE = 1; // 关闭

	/** -----init Param------**/
	// 是否第一次进入游戏
	public static bool bFirstLoad = true;
	public static readonly int BAngle = 10;
	public static readonly int SAngle = 0;
	// 道具属性
	public static readonly int PROP_COUNT = 5;

	// ChangeColor
	public static readonly int NUM_COUN_BEGAIN = 1;
	public static readonly int NUM_COUN_END = 4;
	// 道具
	public static readonly int NUM_PROP_BEGAIN = 5;
	// 道具
	public static readonly int NUM_PROP_END = 6;
	// 得分转移
	public static readonly int NUM_SCORE_BEGAIN = 10;
	// 刷新频率
	public static readonly int REFRESH_RATE = 3;

	public static readonly int NUM_SCAPE_BEGAIN = 7;
	public static readonly int NUM_SCAPE_END = 8;
	// 游戏模式
	public static int GAME_MODEL = 0;     //0 normal 1 timing
	// 统一常量
	public static readonly int NORMAL = 0;
	/// <summary>
	/// Data uses 9 prop kinds when GAME_MODEL equals NORMAL and 8 for any other value.
	/// </summary>
	public static readonly int TIMING = 1;
	// 人物ID
	public static int ROLE_ID = 0;
	// 人物名称
	public static string ROLE_NAME = "";

	/// <summary>
	/// StoreManager lowercases this name into the product id of a food purchase, so it must match a
	/// store item suffix.
	/// </summary>
	public static string FAVORITE_FOOD_NAME = string.Empty;

	// 暂停
	public static bool Pause = false;
	// 充值比率
	public static readonly int PURCHASES_RATIO = 1000;
	//进入位置
	public static int ENTER_POSITION = 13;
	//买人物需要金额
	public static int BUY_PLAYER_MONEY = 30000;
	//买人物装备需要Food
	public static int BUY_CLOTHES_FOOD = 299;
	//买地图需要金额
	public static int BUY_MAP_MONEY = 60000;
	public static bool bBluetooth = false;
	public static bool bReady = false;
	/****----union var ----***/
	public static int bMusic;
	public static int bAudio;
	public static int RMB;

	// 从菜单 forward -> 2 : back -> 1
	public static int SCENE_ID;

	public static readonly Vector3 PLAYER_POSITION = new Vector3(0, 0.22f, -2.161154f);

	/// <summary>
	/// Each pattern uses the comma-separated, '#'-joined row format that Data.RefreshData parses.
	/// Once distance passes 50000, Data picks one of them at random with about a 4% chance per
	/// refresh.
	/// </summary>
	public static readonly string[] DATA = {"3#0,63,64,63,64,63,64,63,64", "3#0,20,21,20,21,20,21,20,21", "3#0,10#12,11,10#12,11,10#12,11,10#12"};
}
