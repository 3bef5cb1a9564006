// Plain stand-in for the Firebase Unity SDK (Analytics), not the real library.
using UnityEngine;

namespace Firebase.Analytics
{
	/// <summary>
	/// Sends nothing: each logged event prints "[analytics] " and its name and parameter.
	/// </summary>
	public static class FirebaseAnalytics
	{
		public const string ParameterValue = "value";
		public const string UserPropertySignUpMethod = "sign_up_method";

		public static void LogEvent(string name, string parameterName, int parameterValue)
		{
			Debug.Log("[analytics] " + name + " " + parameterName + "=" + parameterValue);
		}

		public static void SetAnalyticsCollectionEnabled(bool enabled)
		{
		}

		public static void SetUserProperty(string name, string property)
		{
		}
	}
}
