// Plain stand-in for VoxelBusters Native Plugins, not the real library.
namespace VoxelBusters.NativePlugins
{
	public class ShareSheet
	{
		public string Text { get; set; }
	}
}
