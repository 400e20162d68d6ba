// Stand-in for the Unity engine: the player loop. The host registers a builder for each scene,
// loads one, and runs frames of a fixed 0.1 s: pending Starts, Updates, coroutines, then a
// pending scene change or quit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameStep = 0.1f;

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		internal static string pendingScene;
		internal static AsyncOperation pendingAsync;
		internal static string pendingAsyncScene;
		internal static int frameCount;

		public static string sceneName { get; private set; }

		public static bool quitRequested { get; internal set; }

		/// <summary>
		/// Every object of the current scene, in the order they were made.
		/// </summary>
		public static IList<GameObject> Objects
		{
			get { return objects.AsReadOnly(); }
		}

		public static void RegisterScene(string name, Action builder)
		{
			builders[name] = builder;
		}

		internal static bool HasScene(string name)
		{
			if (!builders.ContainsKey(name)) {
				Debug.Log("Scene '" + name + "' is not in this build");
			}
			return builders.ContainsKey(name);
		}

		/// <summary>
		/// Clears the old scene and builds the new one. Awake waits until the builder returns,
		/// then runs for every active behaviour.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject item in objects.ToArray()) {
				if (item.transform.parent == null) {
					Object.Destroy(item);
				}
			}
			coroutines.Clear();
			pendingScene = null;
			pendingAsync = null;
			sceneName = name;
			building = true;
			try {
				builders[name]();
			} finally {
				building = false;
			}
			foreach (GameObject item in objects.ToArray()) {
				if (item.transform.parent == null) {
					item.AwakeHierarchy();
				}
			}
		}

		/// <summary>
		/// Forgets the scene, the time and the input, so that a new game starts from nothing but
		/// the saved preferences.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			builders.Clear();
			pendingScene = null;
			pendingAsync = null;
			sceneName = null;
			quitRequested = false;
			frameCount = 0;
			Time.time = 0f;
			Input.EndFrame();
			Screen.Restore();
		}

		public static void Frame()
		{
			frameCount++;
			Time.time += frameStep;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject item in objects.ToArray()) {
				foreach (Component part in item.components.ToArray()) {
					if (part is MonoBehaviour && item.activeInHierarchy) {
						behaviours.Add((MonoBehaviour)part);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour != null && !behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.RunStart();
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour != null && behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.Call("Update", null);
				}
			}
			foreach (Coroutine running in coroutines.ToArray()) {
				if (!running.Alive) {
					coroutines.Remove(running);
				} else if (running.Ready && !running.Step()) {
					coroutines.Remove(running);
				}
			}
			Input.EndFrame();
			if (pendingAsync != null) {
				pendingAsync.progress = Math.Min(1f, pendingAsync.progress + 0.25f);
				if (pendingAsync.progress >= 1f) {
					pendingAsync.isDone = true;
					pendingScene = pendingAsyncScene;
				}
			}
			if (pendingScene != null) {
				LoadScene(pendingScene);
			}
		}
	}
}
