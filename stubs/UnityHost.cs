// Stand-in for the Unity player loop, scene loading (UnityEngine.SceneManagement) and PlayerPrefs,
// plus Host: the one class through which the host program (the example) and the tests drive it.
// Not Unity: a plain stand-in that keeps objects, runs their messages on a 0.02 s frame clock and
// stores what is set.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static string pendingScene;
		static bool inFrame;
		internal static string activeScene = "";

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Registers a scene builder; the order of registration is the build order.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.RemoveAll(s => s.name == name);
			scenes.Add((name, build));
		}

		internal static string SceneName(int buildIndex) => scenes[buildIndex].name;

		/// <summary>An object outside the scene, to be cloned by Instantiate.</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			GameObject go = GameObject.Raw(name, components.Contains(typeof(RectTransform)));
			go.prefab = true;
			foreach (Type type in components)
			{
				if (!typeof(Transform).IsAssignableFrom(type)) go.AddComponent(type);
			}
			return go;
		}

		/// <summary>The enabled components of type T on active objects, in creation order.</summary>
		public static IEnumerable<T> Components<T>() => Engine.ActiveComponents().OfType<T>();

		/// <summary>Every stored PlayerPrefs key with its value, sorted by key.</summary>
		public static IEnumerable<KeyValuePair<string, object>> Prefs() => PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal);

		/// <summary>Destroys everything and clears invokes, coroutines, loads and the clock (frames go on counting).</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToList())
			{
				if (go && go.transform.parent == null) Engine.Destroy(go);
			}
			Engine.objects.Clear();
			Engine.invokes.Clear();
			Engine.destroys.Clear();
			Engine.coroutines.Clear();
			loads.Clear();
			pendingScene = null;
			activeScene = "";
			Time.now = 0;
			QuitRequested = false;
			Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
			AudioListener.volume = 1f;
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		static IEnumerable<MonoBehaviour> Running() =>
			Engine.ActiveComponents().OfType<MonoBehaviour>().Where(mb => mb.started).ToList();

		static bool Alive(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

		static void Frame()
		{
			inFrame = true;
			Time.frameCount++;
			Time.now += Time.FrameTime;
			try
			{
				List<MonoBehaviour> fresh;
				while ((fresh = Engine.ActiveComponents().OfType<MonoBehaviour>().Where(mb => !mb.started && mb.awoken).ToList()).Count > 0)
				{
					foreach (MonoBehaviour mb in fresh)
					{
						if (mb.started || !Alive(mb)) continue;
						mb.started = true;
						Engine.Send(mb, "Start");
					}
				}
				foreach (MonoBehaviour mb in Running()) if (Alive(mb)) Engine.Send(mb, "FixedUpdate");
				foreach (Rigidbody body in Components<Rigidbody>().Where(b => !b.isKinematic).ToList())
				{
					Vector3 p = body.transform.position + body.velocity * Time.FrameTime;
					if (p.y < 0f) p.y = 0f;
					body.transform.position = p;
				}
				foreach (MonoBehaviour mb in Running()) if (Alive(mb)) Engine.Send(mb, "Update");
				RunDue();
				foreach (AsyncOperation load in loads.ToList())
				{
					load.progress = Math.Min(0.9f, load.progress + 0.1f);
					if (load.progress >= 0.9f - 1e-4f && load.allowSceneActivation)
					{
						loads.Remove(load);
						load.progress = 1f;
						pendingScene = load.scene;
					}
				}
			}
			finally
			{
				inFrame = false;
			}
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		static bool Due(double due) => due <= Time.now + 1e-6;

		static void RunDue()
		{
			foreach (Engine.Pending call in Engine.invokes.Where(c => Due(c.due)).OrderBy(c => c.due).ToList())
			{
				Engine.invokes.Remove(call);
				if (call.owner) Engine.Send(call.owner, call.method);
			}
			foreach (Engine.Pending call in Engine.destroys.Where(c => Due(c.due)).ToList())
			{
				Engine.destroys.Remove(call);
				Engine.Destroy(call.target);
			}
			foreach (Coroutine co in Engine.coroutines.ToList())
			{
				if (!co.owner || !co.owner.gameObject.activeInHierarchy)
				{
					Engine.coroutines.Remove(co);
				}
				else if (co.frame < Time.frameCount && Due(co.until) && !Engine.Step(co))
				{
					Engine.coroutines.Remove(co);
				}
			}
		}

		internal static void LoadScene(string name)
		{
			if (inFrame) pendingScene = name;
			else Load(name);
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation load = new AsyncOperation { scene = name };
			loads.Add(load);
			return load;
		}

		/// <summary>Drops every object not kept, builds the scene, then wakes its active objects.</summary>
		static void Load(string name)
		{
			Action build = scenes.First(s => s.name == name).build;
			List<GameObject> roots = Engine.objects.Where(o => Engine.IsLive(o) && o.transform.parent == null && !o.kept).ToList();
			foreach (GameObject go in roots) if (go.activeInHierarchy) Engine.Deactivate(go);
			foreach (GameObject go in roots) Engine.Destroy(go);
			activeScene = name;
			Engine.loading = true;
			try
			{
				build();
			}
			finally
			{
				Engine.loading = false;
			}
			foreach (GameObject go in Engine.objects.ToList())
			{
				if (Engine.IsLive(go) && go.activeInHierarchy) Engine.ActivateSelf(go);
			}
		}
	}

	public class AsyncOperation
	{
		internal string scene;

		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Loads at the end of the running frame (at once outside a frame).</summary>
		public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);

		public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(Host.SceneName(sceneBuildIndex));

		public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadSceneAsync(sceneName);

		public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
	}
}
