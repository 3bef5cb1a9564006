/// <summary>
/// Declaration order gives the values 0 to 5, from 0 upward as LvlDesigner's tooltip says.
/// </summary>
public enum DifficultyLevel
{
	UNUSED,
	TRIVIAL,
	EASY,
	NORMAL,
	HARD,
	VHARD
}
