// Stands in for VoxelBusters Native Plugins: the share sheet, printing what would be shared.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public enum eShareResult { CLOSED }

	public class ShareSheet
	{
		public string Text;
		internal Texture2D image;

		public void AttachImage(Texture2D _texture)
		{
			image = _texture;
		}
	}

	public class Sharing
	{
		public delegate void SharingCompletion(eShareResult _result);

		public void ShowView(ShareSheet _shareSheet, SharingCompletion _onCompletion)
		{
			Player.Print("share: " + _shareSheet.Text + (_shareSheet.image != null ? " + image " + _shareSheet.image.name : ""));
			// Always reports CLOSED through Player.Post, whatever was shared; the plugin reports
			// what the share sheet did.
			Player.Post(() => _onCompletion(eShareResult.CLOSED));
		}
	}
}
