// Stand-in for the Unity engine (UnityEngine.UI graphics: Graphic, Image, Text): a plain replacement written from
// the callers in src/. Values are kept; nothing is drawn. Text's preferred size is worked out from its lines
// and font size.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0, UpperCenter = 1, UpperRight = 2,
		MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
		LowerLeft = 6, LowerCenter = 7, LowerRight = 8,
	}
}

namespace UnityEngine.UI
{
	public class Graphic : EventSystems.UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual void SetNativeSize() { }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

		/// <summary>The sprite's size in pixels.</summary>
		public override void SetNativeSize()
		{
			if (m_Sprite == null || rectTransform == null) { return; }
			rectTransform.sizeDelta = m_Sprite.rect.size;
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = string.Empty;
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }

		/// <summary>The longest line: a full-width character is as wide as the font size, a half-width one half.</summary>
		public float preferredWidth
		{
			get {
				float max = 0f;
				foreach (string line in m_Text.Split('\n')) {
					float w = 0f;
					foreach (char c in line) { w += c < 0x80 || (c >= 0xFF61 && c <= 0xFF9F) ? 0.5f : 1f; }
					max = Mathf.Max(max, w * m_FontSize);
				}
				return max;
			}
		}

		/// <summary>Lines times font size.</summary>
		public float preferredHeight { get { return m_Text.Split('\n').Length * m_FontSize; } }
	}
}
