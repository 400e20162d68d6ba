// Stand-in for the Unity engine: components and behaviours. MonoBehaviour finds its Awake, Start
// and Update by name, as Unity does, and runs coroutines through the player loop (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Lookups by type, name and whether a value is given; Update is looked up every frame.
		static readonly Dictionary<(Type, string, bool), MethodInfo> found = new Dictionary<(Type, string, bool), MethodInfo>();

		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine running = new Coroutine(this, routine);
			if (running.Step()) {
				Engine.coroutines.Add(running);
			}
			return running;
		}

		internal void RunAwake()
		{
			if (!awoken) {
				awoken = true;
				Call("Awake", null);
			}
		}

		internal void RunStart()
		{
			started = true;
			Call("Start", null);
		}

		/// <summary>
		/// Calls the named method if this behaviour has one; a method with one parameter gets the
		/// value. Returns whether there was such a method.
		/// </summary>
		internal bool Call(string methodName, object value)
		{
			MethodInfo chosen = Find(GetType(), methodName, value != null);
			if (chosen == null) {
				return false;
			}
			try {
				chosen.Invoke(this, chosen.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (Exception error) {
				// As in Unity, a script's exception is logged and the game goes on.
				Debug.Log(error.InnerException ?? error);
			}
			return true;
		}

		/// <summary>
		/// The method of that name with no parameter or one; where both exist, the one that fits
		/// whether a value is given.
		/// </summary>
		static MethodInfo Find(Type owner, string methodName, bool hasValue)
		{
			MethodInfo chosen;
			if (found.TryGetValue((owner, methodName, hasValue), out chosen)) {
				return chosen;
			}
			for (Type type = owner; type != typeof(MonoBehaviour) && chosen == null; type = type.BaseType) {
				foreach (MethodInfo method in type.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)) {
					int count = method.GetParameters().Length;
					if (method.Name == methodName && count < 2 && (chosen == null || count == (hasValue ? 1 : 0))) {
						chosen = method;
					}
				}
			}
			found[(owner, methodName, hasValue)] = chosen;
			return chosen;
		}
	}

	/// <summary>
	/// A running coroutine: waits on null (one frame), WaitForSeconds (game time),
	/// AsyncOperation (until done) or another coroutine.
	/// </summary>
	public class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object waitFor;
		float waitUntil;
		int stepFrame;
		internal bool finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Alive
		{
			get { return owner != null && owner.gameObject.activeInHierarchy; }
		}

		internal bool Ready
		{
			get {
				if (Engine.frameCount == stepFrame) {
					return false;
				}
				if (waitFor is AsyncOperation) {
					return ((AsyncOperation)waitFor).isDone;
				}
				if (waitFor is Coroutine) {
					return ((Coroutine)waitFor).finished;
				}
				return Time.time >= waitUntil - 0.0001f;
			}
		}

		/// <summary>
		/// Runs to the next yield; false once the routine has ended.
		/// </summary>
		internal bool Step()
		{
			bool more = false;
			try {
				more = routine.MoveNext();
			} catch (Exception error) {
				Debug.Log(error);
			}
			if (!more) {
				finished = true;
				return false;
			}
			waitFor = routine.Current;
			stepFrame = Engine.frameCount;
			waitUntil = Time.time + (waitFor is WaitForSeconds ? ((WaitForSeconds)waitFor).seconds : 0f);
			return true;
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress { get; internal set; }

		public bool isDone { get; internal set; }
	}
}
