// Plain stand-in for the Firebase Unity SDK, not the real library.
using System.Threading.Tasks;

namespace Firebase
{
	/// <summary>
	/// Its dependencies are always Available, so there is never anything to fix.
	/// </summary>
	public class FirebaseApp
	{
		public static DependencyStatus CheckDependencies()
		{
			return DependencyStatus.Available;
		}

		public static Task FixDependenciesAsync()
		{
			return Task.CompletedTask;
		}
	}
}
