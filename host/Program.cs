// The start: does Unity's part for the game's scripts. It builds the scene, loads it, runs frames
// at a fixed step and takes typed commands from standard input, one a line, until quit or the end
// of input. PlayerPrefs live in the file that PLAYERPREFS_FILE names (playerprefs.json here by default).
using System;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using Spine.Unity.Modules;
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
					Click(string.Join(" ", words, 1, words.Length - 1));
					break;
				case "type":
					InputField field = Shown<InputField>(words[1]);
					if (field != null)
					{
						field.text = string.Join(" ", words, 2, words.Length - 2);
						field.onEndEdit.Invoke(field.text);
					}
					break;
				case "event":
					SkeletonAnimation skeleton = Shown<SkeletonAnimation>(words[1]);
					if (skeleton != null)
						skeleton.RaiseEvent(words[2]);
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
						Show(g);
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

	/// <summary>Prints what the object shows: its text, another object's sprite or its skeleton's skin and pose; and a button, marked while it cannot be pressed.</summary>
	static void Show(GameObject g)
	{
		Text text = g.GetComponent<Text>();
		Image image = g.GetComponent<Image>();
		SkeletonAnimation animation = g.GetComponent<SkeletonAnimation>();
		SkeletonGraphic graphic = g.GetComponent<SkeletonGraphic>();
		SkeletonGhost ghost = g.GetComponent<SkeletonGhost>();
		Selectable button = g.GetComponent<Selectable>();
		string shown = null;
		if (text != null)
			shown = ": " + text.text.Replace("\n", " / ");
		else if (image != null && image.sprite != null && image.sprite.name != g.name)
			shown = ": [" + image.sprite.name + "]";
		else if (animation != null)
			shown = ": skin " + (animation.skeleton.Skin ?? "none") + ", " + (animation.state.GetCurrent(0)?.AnimationName ?? "no animation") + (ghost == null ? "" : ghost.ghostingEnabled ? ", ghosting" : ", not ghosting");
		else if (graphic != null)
			shown = ": skin " + (graphic.Skeleton.Skin ?? "none");
		else if (button != null)
			shown = "";
		if (shown != null)
			Console.WriteLine(g.name + shown + (button != null && !button.interactable ? " (cannot be pressed)" : ""));
	}

	/// <summary>The active object of that name holding the component, or null once the error is printed.</summary>
	static T Shown<T>(string name) where T : Component
	{
		GameObject[] named = Engine.Objects.Where(o => o.name == name && o.GetComponent<T>() != null).ToArray();
		GameObject shown = named.FirstOrDefault(o => o.activeInHierarchy);
		if (shown != null)
			return shown.GetComponent<T>();
		Console.WriteLine("error: " + (named.Length == 0 ? "no " + typeof(T).Name + " " + name : name + " is hidden"));
		return null;
	}

	/// <summary>click &lt;button&gt;: presses the named button, as a finger on it would, while it is shown and can be pressed. Names may hold spaces.</summary>
	static void Click(string name)
	{
		Button button = Shown<Button>(name);
		if (button == null)
			return;
		if (!button.interactable)
		{
			Console.WriteLine("error: " + name + " cannot be pressed");
			return;
		}
		try
		{
			button.onClick.Invoke();
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
	}
}
