/// <summary>
/// Declaration order gives the values 0 and 1.
/// </summary>
public enum NOTIFICATION_TYPE
{
	GIFT,
	DAILY
}
