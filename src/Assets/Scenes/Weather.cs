using System;
using UnityEngine;

// The red-envelope event: its banner (0 close, 1 play, 2..6 the parts each opener shows, 7 title, 8 the
// event's timer) that the red envelope opens, and the weather button during the event climate.
public partial class Scene
{
	static void Weather()
	{
		Banner("Event", out GameObject banner);
		Button<CancelEventBanner>("CancelEventBanner", banner, Circle, SR);
		Obj("Play", banner, Box, SR);
		// These five parts take children 2..6, as listed above.
		foreach (var part in new[] { "TimeOver", "TimeOverText", "Rules", "EventText", "WaitText" }) Obj(part, banner, SR);
		Label("Title", banner, "Water fest!");
		// The timer ends up at child 8, after Title.
		var timer = Label("Timer", banner, "");
		// The weather button takes the banner's transform, while the red envelope takes the
		// GameObject.
		weatherButton.GetComponent<WeatherButton>().soccerEventBanner = banner.transform;
		climateLogic.timerTextEventBanner = timer;
		var red = mainMenu.transform.Find("RedEnvelope").Find("RedEnvelopeButton").GetComponent<RedEnvelopeButton>();
		red.soccerEventBanner = banner;
		red.settingsButton = mainMenu.transform.Find("SettingsButton").GetComponent<CircleCollider2D>();
	}
}
