// Stand-in for the Unity engine (AnimationCurve): a plain replacement written from the callers in src/.
// Evaluate is Hermite interpolation between keys by their tangents; an empty curve gives 0.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) { m_Keys = keys ?? new Keyframe[0]; Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }

		public Keyframe[] keys { get { return (Keyframe[])m_Keys.Clone(); } set { m_Keys = value ?? new Keyframe[0]; Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); } }

		/// <summary>
		/// Times before the first key or after the last always clamp to the end values here;
		/// Unity's curve instead honours preWrapMode and postWrapMode (loop, ping-pong), which this
		/// stub lacks.
		/// </summary>
		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0) { return 0f; }
			if (time <= m_Keys[0].time) { return m_Keys[0].value; }
			Keyframe last = m_Keys[m_Keys.Length - 1];
			if (time >= last.time) { return last.value; }
			for (int i = 0; i < m_Keys.Length - 1; i++) {
				Keyframe a = m_Keys[i], b = m_Keys[i + 1];
				if (time > b.time) { continue; }
				float dt = b.time - a.time;
				if (dt <= 0f) { return b.value; }
				float t = (time - a.time) / dt;
				if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) { return a.value; }
				float t2 = t * t, t3 = t2 * t;
				return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
					+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return last.value;
		}
	}
}
