/*
 * Sets the same normalized anchors as the base class. It also shrinks each panel's X and Y scale
 * by the share of the height that lies outside the area, below and above it.
 */
using UnityEngine;

public class SetCanvasBounds_ScallY : SetCanvasBounds
{
  protected override void UppdateTargetPanels( Rect _area, float _w, float _h )
  {
    if( null == m_TargetPanels || 0 >= m_TargetPanels.Length ) {
      return;
    }

    Vector2 safeAreaMin = _area.position;
    Vector2 safeAreaMax = ( _area.position + _area.size );
    safeAreaMin.x /= _w;
    safeAreaMin.y /= _h;
    safeAreaMax.x /= _w;
    safeAreaMax.y /= _h;

    for( int i = 0, max_value = m_TargetPanels.Length; i < max_value; i++ ) {
      m_TargetPanels[i].anchorMin = safeAreaMin;
      m_TargetPanels[i].anchorMax = safeAreaMax;
      Vector3 scale = m_TargetPanels[i].localScale;
      // For example, with anchors from y 0.05 to 0.95, 0.1 is subtracted, so a scale of 1 becomes
      // 0.9. The full-display area from Awake subtracts 0.
      scale.x -= safeAreaMin.y + ( 1.0f - safeAreaMax.y );
      scale.y -= safeAreaMin.y + ( 1.0f - safeAreaMax.y );
      m_TargetPanels[i].localScale = scale;
    }
  }
}
