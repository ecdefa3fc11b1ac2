using UnityEngine;

/// <summary>
/// Game-wide state the scripts share: the play step, saved progress, party and enemy slots,
/// battle flags and screen flags.
/// </summary>
public static class GlobalParam {

	public enum STEP { TITLE, GAME, SKILLPLAY, GAMECLEAR, GAMEOVER, TURTREAL }

	public enum LANGAGE { JP, EN }

	public static STEP nowStep;
	public static STEP nextStep;
	public static LANGAGE langage;

	// Party
	public static int partyNum = 5;
	public static GameObject[] LivePlayerObj = new GameObject[5];
	public static GameObject[] LiveEnemyObj = new GameObject[5];
	public static long[] EnemyHPDamage = new long[5];

	// Saved progress
	public static long HaveExp;
	public static long haveGold;
	public static int[] PlayerLV = new int[5];
	public static int MissionID;
	public static int SPDansionFloor;

	// GetState results: ATK, DEF, HP, interval x100
	public static long[,] playerState = new long[5, 4];
	public static long[,] FixState = new long[5, 4];
	public static int[] playerSkillState = new int[5];

	// Bonuses
	public static int expUp;
	public static int goldUp;
	public static int dropParUp;
	public static int[] skillParUp = new int[5];
	public static int[] skillPowerUp = new int[5];

	// Battle
	public static bool DansionFlg;
	public static bool SPDansionFlg;
	public static bool BossApperFlg;
	public static bool SPDansionBossFlg;
	public static bool demonKingFlg;
	public static bool LastDropFlg;
	public static int enemyNum;
	public static int PlayerDeadNum;

	// Screens and services
	public static bool windowOpenFlg;
	public static bool PlayerStateWindowShowFlg;
	public static bool ShopReroadFlg;
	public static bool effectOffFlg;
	public static bool expTimeCheckFlg;
	public static bool audioFlg;
	public static bool singInFlg;
	public static bool tyutorealFlg;
	public static int tyutrealNum;
}
