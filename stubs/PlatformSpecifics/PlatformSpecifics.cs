// Stands in for the Multi-Platform ToolKit's PlatformSpecifics and Platforms: per-platform local positions held in the
// component, applied for the platform the game runs on.
using System.Collections.Generic;
using UnityEngine;

public static class Platforms
{
	public static RuntimePlatform platform { get { return Application.platform; } }
}

public class PlatformSpecifics : MonoBehaviour
{
	public Dictionary<RuntimePlatform, Vector3> localPositions = new Dictionary<RuntimePlatform, Vector3>();

	public void ApplyLocalPosition(RuntimePlatform platform)
	{
		Vector3 position;
		if (localPositions.TryGetValue(platform, out position)) transform.localPosition = position;
	}

	// the only specifics held are the positions
	public void ApplySpecifics(RuntimePlatform platform) { ApplyLocalPosition(platform); }
}
