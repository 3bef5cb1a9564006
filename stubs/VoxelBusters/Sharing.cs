// Plain stand-in for VoxelBusters Native Plugins, not the real library.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public enum eShareResult
	{
		CLOSED
	}

	/// <summary>
	/// Opens no sheet: ShowView prints the text it would share and reports the sheet closed.
	/// </summary>
	public class Sharing
	{
		public delegate void SharingCompletion(eShareResult result);

		public void ShowView(ShareSheet shareView, SharingCompletion onCompletion)
		{
			Debug.Log("[share] " + shareView.Text);
			if (onCompletion != null) onCompletion(eShareResult.CLOSED);
		}
	}
}
