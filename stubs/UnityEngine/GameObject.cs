// Stand-in for the Unity engine: game objects with their components, activity, messages and the
// life-cycle calls that the player loop (Engine) makes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool selfActive = true;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return selfActive; }
			internal set { selfActive = value; }
		}

		public bool active
		{
			get { return activeInHierarchy; }
		}

		public bool activeInHierarchy
		{
			get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			selfActive = value;
			if (activeInHierarchy) {
				AwakeHierarchy();
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			if (activeInHierarchy && part is MonoBehaviour) {
				((MonoBehaviour)(Component)part).RunAwake();
			}
			return part;
		}

		public T GetComponent<T>()
		{
			foreach (Component part in components) {
				if (part is T) {
					return (T)(object)part;
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the method of that name, public or private, on every behaviour of this object if
		/// it is active. A method with one parameter gets the value, one with none is called without.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component part in components.ToArray()) {
					if (part is MonoBehaviour && ((MonoBehaviour)part).Call(methodName, value)) {
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Runs Awake for every behaviour in the active hierarchy that has not had it yet.
		/// </summary>
		internal void AwakeHierarchy()
		{
			if (Engine.building || !activeInHierarchy) {
				return;
			}
			foreach (Component part in components.ToArray()) {
				if (part is MonoBehaviour) {
					((MonoBehaviour)part).RunAwake();
				}
			}
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.AwakeHierarchy();
			}
		}

		internal void DestroyHierarchy()
		{
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.DestroyHierarchy();
			}
			transform.SetParentLocal(null);
			foreach (Component part in components) {
				part.destroyed = true;
			}
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}
}
