// Plain stand-in for the Google Mobile Ads Unity plugin, not the real library.
using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The reward of a watched video; the game reads nothing from it.
	/// </summary>
	public class Reward : EventArgs
	{
	}
}
