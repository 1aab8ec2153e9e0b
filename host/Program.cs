// The start: does Unity's part for the game's scripts. It builds the scene, loads it, runs frames
// at a fixed step and takes typed commands from standard input, one a line, until quit or the end
// of input. PlayerPrefs live in the file that PLAYERPREFS_FILE names (playerprefs.json here by default).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			if (!Command(line))
				return;
		}
		Command("quit");
	}

	/// <summary>Reads the saved PlayerPrefs, builds and loads the scene, and runs its first frame.</summary>
	public static void Start()
	{
		PlayerPrefs.Load();
		Scene.Build();
		Engine.LoadScene();
		Engine.Step();
	}

	/// <summary>Runs one typed command; false once the game is left.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		try
		{
			switch (words[0])
			{
				case "click":
					Click(words);
					break;
				case "tap":
					Engine.Touch(new Vector2(Number(words[1]), Number(words[2])));
					Engine.Step();
					break;
				case "key":
					Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					Engine.Step();
					break;
				case "wait":
					Engine.Run(Number(words[1]));
					break;
				case "show":
					foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy))
					{
						Text text = g.GetComponent<Text>();
						Image image = g.GetComponent<Image>();
						if (text != null)
							Console.WriteLine(g.name + ": " + text.text.Replace("\n", " / "));
						else if (image != null && image.sprite != null && image.sprite.name != g.name)
							Console.WriteLine(g.name + ": [" + image.sprite.name + "]");
					}
					break;
				case "prefs":
					foreach (var pref in PlayerPrefs.All())
						Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
					break;
				case "objects":
					foreach (GameObject g in GameObject.FindGameObjectsWithTag(words[1]))
						Console.WriteLine(g.name + " at " + g.transform.position + " layer " + g.layer);
					break;
				case "quit":
					Engine.Quit();
					return false;
				default:
					Console.WriteLine("error: no such command: " + words[0]);
					break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Console.WriteLine("error: " + line + ": " + e.Message);
		}
		return true;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>click &lt;object&gt; &lt;method&gt; [argument]: a UI button calling that public method on a component of the named active object. Object names may hold spaces.</summary>
	static void Click(string[] words)
	{
		for (int i = 2; i < words.Length; i++)
		{
			GameObject target = GameObject.Find(string.Join(" ", words, 1, i - 1));
			if (target == null)
				continue;
			string argument = i + 1 < words.Length ? string.Join(" ", words, i + 1, words.Length - i - 1) : null;
			foreach (Component c in target.GetComponents<Component>())
			{
				MethodInfo method = c.GetType().GetMethod(words[i], BindingFlags.Instance | BindingFlags.Public);
				if (method == null || method.GetParameters().Length != (argument == null ? 0 : 1))
					continue;
				object[] args = argument == null ? new object[0] : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
				try
				{
					method.Invoke(c, args);
				}
				catch (TargetInvocationException e)
				{
					Console.WriteLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
				}
				return;
			}
			Console.WriteLine("error: " + target.name + " has no method " + words[i]);
			return;
		}
		Console.WriteLine("error: no active object " + (words.Length > 1 ? words[1] : "") + "...");
	}
}
