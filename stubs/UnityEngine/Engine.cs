// Stand-in for the Unity engine (not the engine): the frame that Unity runs, as one call for the
// start. Unity has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Set by Application.Quit: the running game ends after the frame.
		/// </summary>
		public static bool quitRequested { get; internal set; }

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		/// <summary>
		/// Empties the scene, for a new game in the same process.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			nextFrame.Clear();
			Camera.mainCamera = null;
			Advertisements.Advertisement.Banner.shown = false;
			quitRequested = false;
			Input.Clear();
		}

		/// <summary>
		/// What was left for this frame runs first; then Start on each behaviour newly active in
		/// hierarchy, every Start before any Update; then Update on each behaviour that was active
		/// when the frame began and still is; then the coroutines. The frame's input is cleared last.
		/// </summary>
		public static void RunFrame()
		{
			try
			{
				Action[] due = nextFrame.ToArray();
				nextFrame.Clear();
				foreach (Action action in due) { action(); }

				List<MonoBehaviour> live = new List<MonoBehaviour>();
				foreach (GameObject obj in objects.ToArray())
				{
					if (!obj.activeInHierarchy) { continue; }
					foreach (Component component in obj.Components)
					{
						if (component is MonoBehaviour behaviour) { live.Add(behaviour); }
					}
				}
				foreach (MonoBehaviour behaviour in live)
				{
					if (!behaviour.started) { behaviour.started = true; Call(behaviour, "Start"); }
				}
				foreach (MonoBehaviour behaviour in live)
				{
					if (behaviour.gameObject.activeInHierarchy) { Call(behaviour, "Update"); }
				}

				IEnumerator[] routines = coroutines.ToArray();
				coroutines.Clear();
				foreach (IEnumerator routine in routines)
				{
					if (routine.MoveNext()) { coroutines.Add(routine); }
				}
			}
			finally
			{
				Input.EndFrame();
			}
		}

		private static void Call(MonoBehaviour behaviour, string name)
		{
			Type type = behaviour.GetType();
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
				methods[key] = method;
			}
			if (method != null) { method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null); }
		}
	}
}
