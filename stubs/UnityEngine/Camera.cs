// Stand-in for the Unity engine (Camera, Screen, RectTransformUtility): a plain replacement written from the
// callers in src/. Cameras are orthographic and map viewport, screen and world points by their size, position
// and rotation; the screen is 640 x 960 unless the host sets it.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;

		/// <summary>The enabled camera tagged MainCamera, else the first enabled camera.</summary>
		public static Camera main
		{
			get {
				Camera first = null;
				foreach (Object o in Engine.FindAll(typeof(Camera), false)) {
					var cam = (Camera)o;
					if (!cam.isActiveAndEnabled) { continue; }
					if (cam.CompareTag("MainCamera")) { return cam; }
					if (first == null) { first = cam; }
				}
				return first;
			}
		}

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		static float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = m_OrthographicSize * 2f;
			var local = new Vector3((position.x - 0.5f) * h * aspect, (position.y - 0.5f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			float h = m_OrthographicSize * 2f;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x / (h * aspect) + 0.5f, local.y / h + 0.5f, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 960;
		internal static Rect? s_SafeArea;

		/// <summary>The part of the screen clear of notches: the whole screen unless the host says otherwise.</summary>
		public static Rect safeArea { get { return s_SafeArea ?? new Rect(0f, 0f, width, height); } }
	}

	public static class RectTransformUtility
	{
		/// <summary>A world point seen by the camera, or the point itself for an overlay canvas (no camera).</summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null) { return new Vector2(worldPoint.x, worldPoint.y); }
			Vector3 v = cam.WorldToViewportPoint(worldPoint);
			return new Vector2(v.x * Screen.width, v.y * Screen.height);
		}
	}
}
