using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the host does, on PlayerPrefs of its own, with no saved progress.</summary>
public abstract class GameTest : IDisposable
{
	protected static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		File.Delete(PrefsFile);
		Program.Start();
	}

	/// <summary>Runs host commands, one a line, and returns what they printed; an error the host prints or a script throws fails the test.</summary>
	protected static string Run(params string[] commands)
	{
		string printed = "";
		foreach (string command in commands)
		{
			printed += Printed(command);
			Assert.DoesNotContain("error:", printed);
			Assert.Empty(Engine.Errors);
		}
		return printed;
	}

	/// <summary>Runs a host command that must be refused with an error, as a press of a hidden or locked button is.</summary>
	protected static void Refused(string command)
	{
		Assert.Contains("error:", Printed(command));
	}

	static string Printed(string command)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Program.Command(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	/// <summary>From the main menu through the shop and the select screen into a match.</summary>
	protected static void Play()
	{
		Run("click PlayButton", "click ContinueButton", "click PlayGameButton");
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public void Dispose()
	{
		File.Delete(PrefsFile);
	}
}
