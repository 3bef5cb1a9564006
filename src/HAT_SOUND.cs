/// <summary>
/// The one sound a hat has; OPERA is 0.
/// </summary>
public enum HAT_SOUND
{
	OPERA
}
