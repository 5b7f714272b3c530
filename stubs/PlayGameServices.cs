// Stand-in for Prime31's Google Play Games plugin: a plain sign-in stand-in written for this project.
// authenticate() signs in on the next frame; the show/submit/unlock calls only print what they were asked.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;

		public static void init(string clientId, bool option1, bool option2, bool option3)
		{
			Debug.Log("PlayGameServices: init " + clientId);
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		// As with the real service, the answer comes after the call returns: here, on the next frame.
		public static void authenticate()
		{
			new GameObject("PlayGamesSignIn").AddComponent<SignInReply>();
		}

		class SignInReply : MonoBehaviour
		{
			void Update()
			{
				signedIn = true;
				Debug.Log("PlayGameServices: signed in");
				GPGManager.RaiseAuthenticationSucceeded("player");
				Destroy(gameObject);
			}
		}

		// Also the host's and tests' reset.
		public static void signOut()
		{
			signedIn = false;
			Debug.Log("PlayGameServices: signed out");
		}

		public static void showLeaderboards()
		{
			Debug.Log("PlayGameServices: show leaderboards");
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Debug.Log("PlayGameServices: show leaderboard " + leaderboardId);
		}

		public static void submitScore(string leaderboardId, long score, string tag)
		{
			Debug.Log("PlayGameServices: submit score " + score + " to " + leaderboardId);
		}

		public static void showAchievements()
		{
			Debug.Log("PlayGameServices: show achievements");
		}

		public static void unlockAchievement(string achievementId, bool showNotification)
		{
			Debug.Log("PlayGameServices: unlock achievement " + achievementId);
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
#pragma warning disable CS0067 // never raised: signing in always succeeds here
		public static event Action<string> authenticationFailedEvent;
#pragma warning restore CS0067

		internal static void RaiseAuthenticationSucceeded(string playerId)
		{
			if (authenticationSucceededEvent != null)
				authenticationSucceededEvent(playerId);
		}
	}

	public static class Utils
	{
		// Prints the object, or each item of a list; plain objects show their public fields.
		public static void logObject(object obj)
		{
			if (obj is IEnumerable list && !(obj is string))
			{
				int count = 0;
				foreach (object item in list)
				{
					Debug.Log(Describe(item));
					count++;
				}
				if (count == 0)
					Debug.Log("(empty list)");
				return;
			}
			Debug.Log(Describe(obj));
		}

		static string Describe(object obj)
		{
			if (obj == null)
				return "null";
			FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
			if (obj is string || fields.Length == 0)
				return obj.ToString();
			string[] parts = Array.ConvertAll(fields, f => f.Name + " = " + f.GetValue(obj));
			return obj.GetType().Name + " { " + string.Join(", ", parts) + " }";
		}
	}
}
