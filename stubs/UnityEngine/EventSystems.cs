// Stand-in for the Unity engine (UnityEngine.EventSystems): a plain replacement written from the callers in src/.
// EventSystem.current is the first enabled EventSystem, as in Unity; while there is none, the pointer events that
// the host delivers (UnityEngine.StandIn.Engine.Click / Pointer) are dropped.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

		public static EventSystem current { get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; } }

		internal static void Reset() { s_EventSystems.Clear(); }

		protected virtual void OnEnable() { s_EventSystems.Add(this); }
		protected virtual void OnDisable() { s_EventSystems.Remove(this); }
	}

	public abstract class AbstractEventData { }

	public class BaseEventData : AbstractEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	/// <summary>A pointer event; where it happened on the screen.</summary>
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
	}

	public enum EventTriggerType
	{
		PointerEnter = 0,
		PointerExit = 1,
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4,
		Drag = 5,
		Drop = 6,
		Scroll = 7,
		UpdateSelected = 8,
		Select = 9,
		Deselect = 10,
		Move = 11,
		InitializePotentialDrag = 12,
		BeginDrag = 13,
		EndDrag = 14,
		Submit = 15,
		Cancel = 16,
	}

	/// <summary>Calls its entries' callbacks for the pointer events that reach its GameObject.</summary>
	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[NonSerialized] List<Entry> m_Delegates = new List<Entry>();

		public List<Entry> triggers { get { return m_Delegates; } set { m_Delegates = value; } }

		internal void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry e in m_Delegates.ToArray()) {
				if (e.eventID == id && e.callback != null) { e.callback.Invoke(eventData); }
			}
		}
	}
}
