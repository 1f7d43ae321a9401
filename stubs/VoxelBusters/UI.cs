// Stands in for VoxelBusters Native Plugins: native alert dialogs, printed and answered by the `press` command.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public class UI
	{
		public delegate void AlertDialogCompletion(string _buttonPressed);

		static string[] openButtons;
		static AlertDialogCompletion openCompletion;

		public void ShowAlertDialogWithSingleButton(string title, string message, string buttonTitle, AlertDialogCompletion onComplete)
		{
			ShowAlertDialogWithMultipleButtons(title, message, new string[] { buttonTitle }, onComplete);
		}

		public void ShowAlertDialogWithMultipleButtons(string title, string message, string[] buttonTitles, AlertDialogCompletion onComplete)
		{
			openButtons = buttonTitles ?? new string[0];
			openCompletion = onComplete;
			Player.Print("dialog \"" + title + "\": " + message + " [" + string.Join("] [", openButtons) + "]");
		}

		// Answers the open dialog with that button; returns null, or why it could not.
		internal static string Press(string button)
		{
			if (openButtons == null)
				return "no dialog open";
			string pressed = Array.Find(openButtons, b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
			if (pressed == null)
				return "no button " + button + " (buttons: " + string.Join(", ", openButtons) + ")";
			AlertDialogCompletion completion = openCompletion;
			openButtons = null;
			openCompletion = null;
			if (completion != null)
				completion(pressed);
			return null;
		}
	}
}
