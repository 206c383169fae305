// Stand-in for the Unity engine (Input, Touch, TouchPhase): a plain replacement written from the callers in src/.
// The host sets buttons and axes by their Input Manager names and one touch; at the start of each frame the
// state is taken over, so a button is "down" in the first frame it is held and "up" in the frame after its
// release, and the touch goes Began, Moved/Stationary, Ended. The mouse follows the touch, as on a device.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// what the host holds now (set between frames)
		static readonly HashSet<string> s_HostButtons = new HashSet<string>();
		static readonly Dictionary<string, float> s_HostAxes = new Dictionary<string, float>();
		static Vector2? s_HostTouch;

		// the state of the running frame
		static readonly HashSet<string> s_Held = new HashSet<string>();
		static readonly HashSet<string> s_Down = new HashSet<string>();
		static readonly HashSet<string> s_Up = new HashSet<string>();
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static bool s_TouchActive;
		static Touch s_Touch;
		static Vector3 s_MousePosition;

		internal static void SetButton(string name, bool held)
		{
			if (held) { s_HostButtons.Add(name); } else { s_HostButtons.Remove(name); }
		}

		internal static void SetAxis(string name, float value) { s_HostAxes[name] = value; }

		internal static void SetTouch(Vector2? position) { s_HostTouch = position; }

		/// <summary>
		/// A tap (the host's click): the touch and the mouse are pressed at the point now, between frames, and the next
		/// frame reports the release (Ended, mouse button up) there, as a device reports a quick tap.
		/// </summary>
		internal static void Tap(Vector2 position)
		{
			s_Touch = new Touch { fingerId = 0, position = position, phase = TouchPhase.Began };
			s_TouchActive = true;
			s_MousePosition = new Vector3(position.x, position.y, 0f);
		}

		internal static void Reset()
		{
			s_HostButtons.Clear(); s_HostAxes.Clear(); s_HostTouch = null;
			s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_Axes.Clear();
			s_TouchActive = false; s_Touch = default(Touch); s_MousePosition = Vector3.zero;
		}

		/// <summary>Takes over what the host holds, at the start of a frame.</summary>
		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (string b in s_HostButtons) { if (!s_Held.Contains(b)) { s_Down.Add(b); } }
			foreach (string b in s_Held) { if (!s_HostButtons.Contains(b)) { s_Up.Add(b); } }
			s_Held.Clear();
			s_Held.UnionWith(s_HostButtons);
			s_Axes.Clear();
			foreach (var a in s_HostAxes) { s_Axes[a.Key] = a.Value; }

			if (s_HostTouch.HasValue) {
				Vector2 p = s_HostTouch.Value;
				bool began = !s_TouchActive || s_Touch.phase == TouchPhase.Ended;
				s_Touch = new Touch {
					fingerId = 0, position = p,
					phase = began ? TouchPhase.Began : p != s_Touch.position ? TouchPhase.Moved : TouchPhase.Stationary,
				};
				s_TouchActive = true;
				s_MousePosition = new Vector3(p.x, p.y, 0f);
			} else if (s_TouchActive && s_Touch.phase != TouchPhase.Ended) {
				s_Touch.phase = TouchPhase.Ended;
			} else {
				s_TouchActive = false;
			}
		}

		// ---- buttons and axes (Input Manager names)

		public static bool GetButtonDown(string buttonName) { return s_Down.Contains(buttonName); }
		public static float GetAxisRaw(string axisName) { return s_Axes.TryGetValue(axisName, out float v) ? v : 0f; }

		/// <summary>The host's pad: the key and axis commands come from it.</summary>
		public static string[] GetJoystickNames() { return new[] { "Host Pad" }; }

		// ---- touch and mouse

		public static int touchCount { get { return s_TouchActive ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (!s_TouchActive || index != 0) { throw new System.ArgumentException("Index out of bounds."); }
			return s_Touch;
		}

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_TouchActive && s_Touch.phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_TouchActive && s_Touch.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_TouchActive && s_Touch.phase == TouchPhase.Ended; }
	}
}
