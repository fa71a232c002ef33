// Stand-in for the Unity engine's player loop: the host side that runs frames and clears the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public static class Host
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static double time;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double due;
		}

		/// <summary>
		/// One frame of Time.deltaTime: Start for new components, the physics step, Update, due Invoke
		/// calls and coroutines, LateUpdate, then pending Destroy. The input set for it is cleared.
		/// </summary>
		public static void Frame()
		{
			time += Time.deltaTime;
			foreach(MonoBehaviour behaviour in Active<MonoBehaviour>().ToList())
				if(!behaviour.started && Runs(behaviour))
				{
					behaviour.started = true;
					behaviour.Send("Start");
				}
			Physics2D.Step();
			Send("Update");
			foreach(var call in invokes.Where(c => c.due <= time + 1e-6).ToList())
			{
				invokes.Remove(call);
				if(!call.owner.gameObject.destroyed)
					call.owner.Send(call.method);
			}
			foreach(Routine routine in routines.Where(r => r.due <= time + 1e-6).ToList())
				if(routines.Contains(routine))
					Advance(routine);
			Send("LateUpdate");
			foreach(GameObject gameObject in doomed)
				Remove(gameObject);
			doomed.Clear();
			Input.mouseButton = Input.mouseButtonDown = false;
			Input.keyDown = KeyCode.None;
		}

		/// <summary>
		/// Empties the scene and the engine's state, so that a new scene starts afresh.
		/// </summary>
		public static void Clear()
		{
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			invokes.Clear();
			Physics2D.touching.Clear();
			Social.reported.Clear();
			time = 0;
		}

		internal static IEnumerable<T> Active<T>()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());
		}

		static bool Runs(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void Send(string message)
		{
			foreach(MonoBehaviour behaviour in Active<MonoBehaviour>().ToList())
				if(behaviour.started && Runs(behaviour))
					behaviour.Send(message);
		}

		static void Remove(GameObject gameObject)
		{
			gameObject.transform.parent = null;
			foreach(Transform child in gameObject.transform.children.ToList())
				Remove(child.gameObject);
			gameObject.destroyed = true;
			objects.Remove(gameObject);
		}

		/// <summary>
		/// Runs a coroutine to its next yield: WaitForSeconds waits that long, anything else a frame.
		/// A coroutine ends with its object's deactivation.
		/// </summary>
		internal static void Advance(Routine routine)
		{
			if(!routine.owner.gameObject.activeInHierarchy || !routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.due = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if(!methods.TryGetValue((type, name), out MethodInfo method))
				methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method;
		}
	}
}
