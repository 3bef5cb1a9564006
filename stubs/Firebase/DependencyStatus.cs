// Plain stand-in for the Firebase Unity SDK, not the real library.
namespace Firebase
{
	public enum DependencyStatus
	{
		Available
	}
}
