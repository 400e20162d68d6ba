// Stand-in for the Unity engine: mouse and keyboard state, set by the host for one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape, Return, S, LeftControl, RightControl }

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static bool buttonDown;
		internal static bool buttonUp;

		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }

		/// <summary>
		/// Host side: keys pressed (and held) during the next frame.
		/// </summary>
		public static void PressKeys(params KeyCode[] keys)
		{
			held.UnionWith(keys);
			pressed.UnionWith(keys);
		}

		/// <summary>
		/// Host side: the left button goes down (true) or up (false) during the next frame.
		/// </summary>
		public static void PressMouse(bool down)
		{
			buttonDown = down;
			buttonUp = !down;
		}

		internal static void EndFrame()
		{
			held.Clear();
			pressed.Clear();
			buttonDown = false;
			buttonUp = false;
		}
	}
}
