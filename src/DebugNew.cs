using UnityEngine;

/// <summary>
/// The game's logging, handed on to Unity's console.
/// </summary>
public static class DebugNew
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
