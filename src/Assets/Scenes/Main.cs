using System;
using UnityEngine;

// The start: the scene builder is scene 0; the player reads the typed commands from standard input.
public partial class Scene
{
	static void Main()
	{
		Player.Register(0, Build);
		Player.Run(Console.In);
	}
}
