// The host's part: registers the scenes, loads the menu, then runs one command a line from standard
// input (see README) until the input ends or the game quits.
using System;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		SceneManager.LoadScene("MenuScene");
		string line;
		// The quit flag is checked before each read, so once a command makes the game quit, the
		// remaining input lines are left unread.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Blank or all-space lines are skipped without an echo, which also guarantees that Run
			// gets at least one word.
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line);
			try
			{
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				// A failure in one command, such as a missing word or an unparsable number, is
				// printed, and the next line still runs.
				Console.WriteLine("Exception: " + e);
			}
		}
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				Host.Run(float.Parse(words[1]));
				break;
			case "send":
				// Words from the fourth on are rejoined with single spaces: "send Dog Say good
				// boy" passes "good boy". With only three words the argument is null.
				Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
				break;
			case "joystick":
				TCKJoystick.Instance.mf_VerticalVal = float.Parse(words[1]);
				TCKJoystick.Instance.mf_HorizontalVal = float.Parse(words[2]);
				break;
			case "press":
				TCKInput.Press(words[1]);
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>SendMessage, with the argument converted to the receiving method's parameter type (a Vector3 written x,y,z).</summary>
	static void Send(string objectName, string method, string argument)
	{
		GameObject target = GameObject.Find(objectName);
		if (!target)
		{
			Console.WriteLine("No active object " + objectName);
			return;
		}
		object value = argument;
		// The parameter type comes from the first component whose method of that name takes
		// exactly one parameter. When none does, it stays null and the text goes as a string.
		Type parameter = target.GetComponents<MonoBehaviour>()
			.Select(mb => mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.FirstOrDefault(m => m != null && m.GetParameters().Length == 1)?.GetParameters()[0].ParameterType;
		// For example, "1,2,3" becomes Vector3(1, 2, 3).
		if (argument != null && parameter == typeof(Vector3))
		{
			float[] xyz = argument.Split(',').Select(float.Parse).ToArray();
			value = new Vector3(xyz[0], xyz[1], xyz[2]);
		}
		else if (argument != null && parameter != null && parameter != typeof(string))
			value = parameter.IsEnum ? Enum.Parse(parameter, argument) : Convert.ChangeType(argument, parameter);
		target.SendMessage(method, value);
	}

	static void Show()
	{
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
		Console.WriteLine("menu " + StaticVariables.mMenuState);
		Console.WriteLine("game " + StaticVariables.mGameState);
		foreach (Component label in Host.Components<Component>().Where(c => c is Text || c is TextMesh))
			Console.WriteLine("text " + label.name + ": " + (label is Text text ? text.text : ((TextMesh)label).text));
		foreach (var pref in Host.Prefs())
			Console.WriteLine("pref " + pref.Key + ": " + pref.Value);
	}
}
