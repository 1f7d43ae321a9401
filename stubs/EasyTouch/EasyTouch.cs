// Stands in for the EasyTouch plug-in: touch and swipe events, raised by the stand-in touch screen (UnityEngine.Player).
using System;
using UnityEngine;

public class EasyTouch
{
	public enum SwipeDirection { Left, Right, Up, Down }

	public static event Action<Gesture> On_TouchStart, On_TouchDown, On_TouchUp, On_SwipeEnd;
	static bool on = true;

	public static void SetEnabled(bool enable) { on = enable; }

	internal static void Reset()
	{
		On_TouchStart = On_TouchDown = On_TouchUp = On_SwipeEnd = null;
		on = true;
	}

	internal enum Kind { Start, Down, Up, SwipeEnd }

	internal static void Raise(Kind kind, Gesture gesture)
	{
		if (!on) return;
		var h = kind == Kind.Start ? On_TouchStart : kind == Kind.Down ? On_TouchDown : kind == Kind.Up ? On_TouchUp : On_SwipeEnd;
		try { h?.Invoke(gesture); }
		catch (Exception e) { Player.LogException(e); }
	}
}

public class Gesture
{
	public GameObject pickObject;
	public int fingerIndex;
	public int touchCount = 1;
	// screen position in pixels
	public Vector2 position;
	public EasyTouch.SwipeDirection swipe;

	// the touch in the world: z is the distance from the camera (or the world z when worldZ is set)
	public Vector3 GetTouchToWordlPoint(float z, bool worldZ = false, Camera cam = null)
	{
		return Player.ScreenToWorld(position, z, worldZ, cam);
	}
}
