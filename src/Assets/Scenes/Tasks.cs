using System;
using UnityEngine;

// Tasks: the task banner (0 close, 1 collect or skip by ad, 2 its label, 3..5 texts, 6 the coins, 10 the
// prize) that TaskButton opens; the bottle counts for the bottle tasks.
public partial class Scene
{
	// the coin prize of tasks 1..18
	static readonly int[] TaskPrizes = { 50, 100, 40, 60, 80, 120, 200, 100, 150, 200, 60, 100, 150, 60, 80, 100, 250, 300 };

	static void Tasks()
	{
		var task = mainMenu.transform.Find("TaskButton").GetComponent<TaskButton>();
		task.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "done" };
		Banner("Task", out GameObject banner);
		var close = Button<CancelTask>("CancelTask", banner, Circle, SR);
		var collect = Button<CollectWatchTask>("CollectWatchTask", banner, Box, SR);
		collect.taskButton = task.gameObject;
		// The array itself is shared, not copied, so a change through taskValue also changes
		// TaskPrizes. Task 1 is at index 0.
		collect.taskValue = TaskPrizes;
		Label("Label", banner, "");
		Label("Title", banner, "");
		Label("Mission", banner, "");
		Label("Text", banner, "");
		var coins = Obj("Coins", banner, Anim, SR).GetComponent<Animator>();
		// The coins' Animator starts off.
		coins.enabled = false;
		// Parts 7..9 fill the gap so that Prize lands at child 10.
		for (int i = 7; i < 10; i++) Obj("Part" + i, banner, SR);
		Label("Prize", banner, "");
		task.taskBanner = banner;
		task.coinsImage = close.coinsImage = coins;
		// The bottle reports to the same task button for the bottle tasks.
		mainMenu.transform.Find("Bottle").Find("BottleButton").GetComponent<BottleButton>().taskButton = task.gameObject;
	}
}
