/// <summary>
/// Mission, enemy and special-dungeon stat tables.
/// </summary>
public static class GameData {

	// regular enemies before boss, boss id, idle EXP base, guard max, guard min, idle gold base
	public static int[,] MissionData = {
		{5, 9, 500, 300, 40, 300},
		{6, 10, 1500, 700, 80, 600},
		{8, 11, 4000, 1600, 160, 1200}
	};

	// ATK, DEF, HP, interval x100, unused, EXP, gold, effect id, unused, drop chance /10000, skill id
	public static int[,] enemyParam = {
		{9, 3, 45, 220, 0, 2, 3, 0, 0, 300, -1},
		{10, 4, 55, 240, 0, 3, 5, 1, 0, 300, 15},
		{11, 5, 65, 250, 0, 4, 6, 2, 0, 300, -1},
		{27, 10, 150, 200, 0, 8, 10, 1, 0, 300, -1},
		{30, 12, 180, 230, 0, 10, 14, 2, 0, 300, 16},
		{34, 14, 210, 250, 0, 12, 18, 3, 0, 300, -1},
		{80, 30, 450, 190, 0, 25, 30, 2, 0, 300, -1},
		{90, 36, 540, 220, 0, 30, 40, 3, 0, 300, 17},
		{100, 42, 630, 240, 0, 36, 50, 0, 0, 300, -1},
		{55, 18, 3000, 180, 0, 50, 30, 3, 0, 3000, 47},
		{165, 54, 9000, 180, 0, 300, 80, 2, 0, 3000, 48},
		{500, 160, 27000, 170, 0, 1500, 200, 3, 0, 3000, 49}
	};

	// ATK, DEF, HP, EXP factors, interval x100, effect id
	public static float[,] enemyStatsType = {
		{1.0f, 1.0f, 1.0f, 1.0f, 200, 0},
		{1.2f, 0.8f, 0.9f, 1.1f, 180, 1},
		{0.8f, 1.3f, 1.2f, 1.2f, 240, 2},
		{1.1f, 0.9f, 0.8f, 0.9f, 150, 3}
	};

	// ATK, DEF, HP, EXP factors, interval x100, effect id
	public static float[,] bossStatsType = {
		{1.2f, 1.2f, 1.3f, 1.2f, 200, 1},
		{1.4f, 1.1f, 1.2f, 1.3f, 190, 2},
		{1.3f, 1.3f, 1.4f, 1.3f, 210, 3},
		{1.5f, 1.2f, 1.3f, 1.4f, 220, 0},
		{1.2f, 1.6f, 1.5f, 1.4f, 240, 3},
		{1.6f, 1.2f, 1.3f, 1.5f, 170, 0},
		{1.5f, 1.4f, 1.5f, 1.5f, 200, 2},
		{1.7f, 1.3f, 1.4f, 1.6f, 190, 1},
		{1.6f, 1.5f, 1.7f, 1.7f, 210, 1},
		{1.8f, 1.6f, 1.6f, 1.8f, 180, 3},
		{2.0f, 1.8f, 2.0f, 2.0f, 170, 0},
		{3.0f, 2.5f, 3.0f, 3.0f, 150, 3}
	};
}
