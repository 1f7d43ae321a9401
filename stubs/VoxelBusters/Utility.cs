// Stands in for VoxelBusters Native Plugins: device utilities (the app icon's badge number).
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public class Utility
	{
		public void SetApplicationIconBadgeNumber(int _badgeNumber)
		{
			Player.Print("badge " + _badgeNumber);
		}
	}
}
