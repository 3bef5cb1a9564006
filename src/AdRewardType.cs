/// <summary>
/// What a watched rewarded video pays for; NULL when nothing is pending.
/// </summary>
public enum AdRewardType
{
	NULL,
	SAVEME,
	BOOST,
	GETREWARD
}
