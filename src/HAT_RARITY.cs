/// <summary>
/// Declaration order gives EPIC 0, RARE 1 and UNCOMMON 2.
/// </summary>
public enum HAT_RARITY
{
	EPIC,
	RARE,
	UNCOMMON
}
