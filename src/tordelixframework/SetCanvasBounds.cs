/*
 * Sets each target panel's anchors to a rectangle given in display units, dividing it by the
 * display size from Util. Awake builds that rectangle from the full display size, so the panels
 * stretch over their whole parent. Subclasses can change how panels are updated by overriding
 * UppdateTargetPanels.
 */
using UnityEngine;

public class SetCanvasBounds : MonoBehaviour
{
  [SerializeField]
  protected RectTransform[] m_TargetPanels;
  Rect m_last_safe_area = new Rect(0, 0, 0, 0);

  // 初期化
  void Awake()
  {
    ApplySafeArea(GetSafeArea());
  }

  /// <summary>
  /// The rectangle starts at (0,0) and spans the full display width and height.
  /// </summary>
  Rect GetSafeArea()
  {
    float x = 0;
    float y = 0;
    float w = Util.GetPlayDisplaySizeW();
    float h = Util.GetPlayDisplaySizeH();
    return new Rect(x, y, w, h);
  }

  void ApplySafeArea(Rect _area)
  {
    float ws = Util.GetPlayDisplaySizeW();
    float hs = Util.GetPlayDisplaySizeH();

    UppdateTargetPanels(_area, ws, hs);

    m_last_safe_area = _area;
  }

  protected virtual void UppdateTargetPanels( Rect _area, float _w, float _h )
  {
    // A null or empty array leaves every panel unchanged.
    if( null == m_TargetPanels || 0 >= m_TargetPanels.Length ) {
      return;
    }

    // For example, (0,0,1080,1920) divided by 1080 by 1920 gives anchorMin (0,0) and anchorMax
    // (1,1).
    Vector2 min = _area.position;
    Vector2 max = _area.position + _area.size;
    min.x /= _w;
    min.y /= _h;
    max.x /= _w;
    max.y /= _h;

    for( int i = 0, max_value = m_TargetPanels.Length; i < max_value; i++ ) {
      m_TargetPanels[i].anchorMin = min;
      m_TargetPanels[i].anchorMax = max;
    }
  }
}
