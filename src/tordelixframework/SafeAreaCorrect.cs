/*
 * Moves this object's RectTransform once in Awake, and only when Util.CheckUseSafeArea returns
 * true.
 */
using UnityEngine;

public class SafeAreaCorrect : MonoBehaviour {

  [SerializeField]
  private bool            m_UseSetPosition = false;
  [SerializeField]
  private bool            m_UseAddPosition = false;
  [SerializeField]
  private Vector2         m_SetPosition = Vector2.zero;
  [SerializeField]
  private Vector2         m_AddPosition = Vector2.zero;

  //==============================================================================
  void Awake() {

    if ( false == Util.CheckUseSafeArea() ) {
      return;
    }

    // The explicit cast throws if this object's transform is not a RectTransform.
    RectTransform targetRectTransform = (RectTransform) gameObject.transform;
    if ( true == m_UseSetPosition ) {
      // 置き換え
      targetRectTransform.anchoredPosition = m_SetPosition;
    }
    // With both flags on, the offset applies after the replacement: set (0,50) plus add (0,-20)
    // gives (0,30).
    if ( true == m_UseAddPosition ) {
      // 加算
      targetRectTransform.anchoredPosition += m_AddPosition;
    }
  }
}
