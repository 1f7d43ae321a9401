// Stands in for VoxelBusters Native Plugins: native alert dialogs, printed and answered by the `press` command.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public class UI
	{
		public delegate void AlertDialogCompletion(string _buttonPressed);

		class Dialog
		{
			internal string line;
			internal string[] buttons;
			internal AlertDialogCompletion onComplete;
		}

		// Open dialogs, the newest on top.
		static readonly List<Dialog> open = new List<Dialog>();

		public void ShowAlertDialogWithSingleButton(string title, string message, string buttonTitle, AlertDialogCompletion onComplete)
		{
			ShowAlertDialogWithMultipleButtons(title, message, new string[] { buttonTitle }, onComplete);
		}

		public void ShowAlertDialogWithMultipleButtons(string title, string message, string[] buttonTitles, AlertDialogCompletion onComplete)
		{
			Dialog dialog = new Dialog { buttons = buttonTitles, onComplete = onComplete };
			dialog.line = "dialog \"" + title + "\": " + message + " [" + string.Join("] [", buttonTitles) + "]";
			open.Add(dialog);
			Player.Print(dialog.line);
		}

		// Answers the dialog on top with that button; returns null, or why it could not.
		internal static string Press(string button)
		{
			if (open.Count == 0)
				return "no dialog open";
			Dialog dialog = open[open.Count - 1];
			string pressed = Array.Find(dialog.buttons, b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
			if (pressed == null)
				return "no button " + button + " in " + dialog.line;
			open.Remove(dialog);
			if (open.Count > 0)
				Player.Print(open[open.Count - 1].line);
			if (dialog.onComplete != null)
				dialog.onComplete(pressed);
			return null;
		}
	}
}
