// Stand-in for the Unity engine (UnityEngine.UI selectables: Selectable, ColorBlock, Button, Slider, CanvasScaler): a
// plain replacement written from the callers in src/. Values are kept; a click or pointer event that the host
// delivers (UnityEngine.StandIn.Engine.Click) reaches Button.onClick when the button is interactable, and a press
// on a Slider sets the value at the pointer.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>The tints of a selectable's states (only the disabled one is read here).</summary>
	[Serializable]
	public struct ColorBlock
	{
		[SerializeField] Color m_DisabledColor;

		public Color disabledColor { get { return m_DisabledColor; } set { m_DisabledColor = value; } }

		internal static ColorBlock Default { get { return new ColorBlock { m_DisabledColor = new Color32(200, 200, 200, 128) }; } }
	}

	public class Selectable : EventSystems.UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] ColorBlock m_Colors = ColorBlock.Default;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public ColorBlock colors { get { return m_Colors; } set { m_Colors = value; } }

		/// <summary>Its own flag and every enabled CanvasGroup above it.</summary>
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) { return false; }
			for (Transform t = transform; t != null; t = t.parent) {
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>()) {
					if (g.enabled && !g.interactable) { return false; }
				}
			}
			return true;
		}
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		internal void Press()
		{
			if (!isActiveAndEnabled || !IsInteractable()) { return; }
			m_OnClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] float m_Value;
		SliderEvent m_OnValueChanged = new SliderEvent();

		/// <summary>Kept within min..max (rounded for whole numbers); a change calls onValueChanged.</summary>
		public float value
		{
			get { return m_Value; }
			set {
				float v = Mathf.Clamp(value, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
				if (m_WholeNumbers) { v = Mathf.Round(v); }
				if (v == m_Value) { return; }
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		/// <summary>A press moves the handle to the pointer: the value at its place along the slider (left to right).</summary>
		internal void PointerDown(Vector2 screenPoint)
		{
			if (!isActiveAndEnabled || !IsInteractable()) { return; }
			var rect = (RectTransform)transform;
			float width = rect.sizeDelta.x * transform.lossyScale.x;
			if (width <= 0f) { return; }
			float left = transform.position.x - rect.pivot.x * width;
			value = Mathf.Lerp(m_MinValue, m_MaxValue, (screenPoint.x - left) / width);
		}
	}

	public class CanvasScaler : EventSystems.UIBehaviour
	{
		[SerializeField] Vector2 m_ReferenceResolution = new Vector2(800f, 600f);

		public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
	}
}
