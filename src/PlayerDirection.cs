/// <summary>
/// Declaration order gives FORWARD 0, BACKWARD 1 and STOP 2.
/// </summary>
public enum PlayerDirection
{
	FORWARD,
	BACKWARD,
	STOP
}
