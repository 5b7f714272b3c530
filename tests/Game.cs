// Test helper: starts the game as the example does and reads what a player would see.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	/// <summary>A fresh start: no objects, no prefs, the statics as at launch, then the menu.</summary>
	public static void Start()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		typeof(StaticVariables).TypeInitializer.Invoke(null, null);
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
}
