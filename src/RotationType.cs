/// <summary>
/// Declaration order gives the values 0 to 5, the order of LvlDesigner's tooltip; level data
/// stores these numbers, so the order must not change.
/// </summary>
public enum RotationType
{
	NONE,
	CLOCKWISE,
	FOLLOWPLAYER,
	LOOKATPLAYER,
	CRAZY,
	ALTERNATING
}
