/// <summary>
/// Columns of the stat tables and buff slots: attack and defense.
/// </summary>
public enum EnemyState {
	ATK = 0,
	DEF = 1,
}
