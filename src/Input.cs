using UnityEngine;

/// <summary>
/// Takes the place of UnityEngine.Input for every script. While the native side shows an ad it
/// turns user interaction off, and the polls answer false until it is turned on again.
/// </summary>
public class Input : MonoBehaviour
{
	private static bool userInteraction = true;

	public static void TurnOffUserInteraction()
	{
		userInteraction = false;
	}

	public static void TurnOnUserInteraction()
	{
		userInteraction = true;
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return userInteraction && UnityEngine.Input.GetKeyDown(key);
	}

	public static bool GetMouseButtonDown(int button)
	{
		return userInteraction && UnityEngine.Input.GetMouseButtonDown(button);
	}
}
