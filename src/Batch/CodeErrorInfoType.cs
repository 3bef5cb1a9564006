namespace Batch
{
	/// <summary>
	/// Only used as the type of CodeErrorInfo.Type; the code names no member, so it has none and an
	/// unset type is its default 0.
	/// </summary>
	public enum CodeErrorInfoType
	{
	}
}
