// Plain stand-in for VoxelBusters Native Plugins, not the real library. The game names these
// namespaces only in usings, so they are empty.
namespace VoxelBusters.NativePlugins.Common { }
namespace VoxelBusters.NativePlugins.Utility { }
namespace VoxelBusters.Utility { }
