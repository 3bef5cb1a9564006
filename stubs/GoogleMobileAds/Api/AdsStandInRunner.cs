// Plain stand-in for the Google Mobile Ads Unity plugin, not the real library.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Raises the stand-in's ad events on later frames, never inside the call that caused them, as
	/// the real plugin does. Lives on a hidden "AdsStandIn" object made on first use.
	/// </summary>
	internal class AdsStandInRunner : MonoBehaviour
	{
		private static AdsStandInRunner _instance;

		// An action waits in _queued until the runner's next Update moves it to _due, and runs on
		// the Update after that: always a later frame, whether it was queued before or after the
		// runner's Update of the current frame. One queued from a running action runs next frame.
		private List<Action> _queued = new List<Action>();
		private List<Action> _due = new List<Action>();

		public static void Later(Action action)
		{
			if (_instance == null)
			{
				_instance = new GameObject("AdsStandIn").AddComponent<AdsStandInRunner>();
			}
			_instance._queued.Add(action);
		}

		private void Update()
		{
			List<Action> due = _due;
			_due = new List<Action>();
			foreach (Action action in due)
			{
				action();
			}
			_due.AddRange(_queued);
			_queued.Clear();
		}
	}
}
