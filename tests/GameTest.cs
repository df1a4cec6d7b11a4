using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh through the example, with empty records, and runs its commands.
/// </summary>
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		GlobalVariables.gamePaused = false;
		GlobalVariables.startInterstitialShow = false;
		Input.TurnOnUserInteraction();
		Example.Boot();
	}

	/// <summary>
	/// Runs the commands and returns all that was printed since the last call.
	/// </summary>
	protected string Play(params string[] commands)
	{
		foreach (string command in commands)
			Example.Run(command);
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	protected string ToLevel(params string[] commands)
	{
		Play("wait 6", "click PlayButton");
		return Play(commands);
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
