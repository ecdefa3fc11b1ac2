/// <summary>
/// Item stats, names and the shop list.
/// </summary>
public static class DropItemData {

	// type (0 ATK, 1 DEF, 2 HP, 4 EXP), value, price in gold
	public static int[,] ItemState = {
		{0, 3, 100},
		{1, 2, 150},
		{2, 15, 200},
		{0, 10, 350},
		{2, 60, 500},
		{4, 100, 200}
	};

	// Japanese item names
	public static string[] ItemNameJP = {"力の種", "守りの種", "命の種", "力の腕輪", "命の首飾り", "経験の書"};

	// English item names
	public static string[] ItemNameEn = {"Power Seed", "Guard Seed", "Life Seed", "Power Bracelet", "Life Pendant", "Book of Wisdom"};

	// Japanese item descriptions
	public static string[] ItemTextJP = {
		"全員の攻撃力が3上がる。",
		"全員の防御力が2上がる。",
		"全員の最大HPが15上がる。",
		"全員の攻撃力が10上がる。",
		"全員の最大HPが60上がる。",
		"買うと経験値を100得る。"
	};

	// English item descriptions
	public static string[] ItemTextEn = {
		"Raises every member's ATK by 3.",
		"Raises every member's DEF by 2.",
		"Raises every member's max HP by 15.",
		"Raises every member's ATK by 10.",
		"Raises every member's max HP by 60.",
		"Grants 100 EXP when bought."
	};

	// item id, first area (mission) where the shop lists it
	public static int[,] ShopItem = {
		{0, 0},
		{1, 0},
		{2, 0},
		{3, 1},
		{4, 2},
		{5, 0}
	};
}
