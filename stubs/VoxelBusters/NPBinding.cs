// Plain stand-in for VoxelBusters Native Plugins, not the real library.
namespace VoxelBusters.NativePlugins
{
	public class NPBinding
	{
		private static readonly Sharing _sharing = new Sharing();

		public static Sharing Sharing
		{
			get { return _sharing; }
		}
	}
}
