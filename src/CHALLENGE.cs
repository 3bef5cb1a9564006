/// <summary>
/// Starts at 1: the daily challenge is saved as a 1-based number (white area, green area, red area,
/// laps, dash) and GameStateManager casts that number straight to CHALLENGE.
/// </summary>
public enum CHALLENGE
{
	area_const = 1,
	area_moving = 2,
	burn_aree = 3,
	do_laps = 4,
	dash = 5
}
