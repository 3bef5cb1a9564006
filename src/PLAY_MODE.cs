/// <summary>
/// endless and challenge are 0 and 1; the four level modes start at 4, because ModeController
/// indexes its arrays of four by (int)type - 4.
/// </summary>
public enum PLAY_MODE
{
	endless,
	challenge,
	practice = 4,
	avoid_red = 5,
	stay_in_white = 6,
	stay_in_green = 7
}
