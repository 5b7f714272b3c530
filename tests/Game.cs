// Test helper: starts the game as the example does and reads what a player would see.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	// StaticVariables as at launch, put back by Start.
	static readonly (FieldInfo field, object value)[] launch = typeof(StaticVariables)
		.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

	/// <summary>A fresh start: no objects, no prefs, the statics as at launch, then the menu.</summary>
	public static void Start()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		foreach ((FieldInfo field, object value) in launch) field.SetValue(null, value);
		GoogleIAB.paidForTests = false;
		Prime31.PlayGameServices.signOut();
		Scenes.Register();
		SceneManager.LoadScene("MenuScene");
	}

	/// <summary>Starts the game, then plays the given stage's level scene.</summary>
	public static void StartLevel(int stage, string scene)
	{
		Start();
		Host.Run(2);
		StaticVariables._iCurrentLevel = stage;
		SceneManager.LoadScene(scene);
		Host.Run(0.3f);
	}

	public static void Send(string name, string method, object value = null) => GameObject.Find(name).SendMessage(method, value);

	public static GameObject Find(string name) => GameObject.Find(name);

	public static bool Active(string name) => GameObject.Find(name) != null;

	public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

	public static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>What the stand-ins print while the action runs (their only observable effect).</summary>
	public static string Printed(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}
}
