/*
 * Adds fixed offsets to this object's RectTransform in Awake, only when Util.CheckiPhoneX returns
 * true. Each enabled flag adds its value to the anchored Y position, the sizeDelta width or the
 * sizeDelta height. The values add to what the layout already holds and never replace it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class iPhoneXCorrect : MonoBehaviour
{
  [SerializeField]
  private bool m_useAnchorPosY = false;
  [SerializeField]
  private float m_anchorPosY;
  [SerializeField]
  private bool m_useSizeDeltaW = false;
  [SerializeField]
  private float m_sizeDeltaW;
  [SerializeField]
  private bool m_useSizeDeltaH = false;
  [SerializeField]
  private float m_sizeDeltaH;

  private void Awake() {
    // The check runs once and gates all three adjustments, so when it is false nothing changes.
    bool checkiPhoneX = Util.CheckiPhoneX();
    RectTransform rect_transform = ( RectTransform )gameObject.transform;
    if( true == m_useAnchorPosY && true == checkiPhoneX ) {
      Vector2 anchor_pos = rect_transform.anchoredPosition;
      anchor_pos.y += m_anchorPosY;
      rect_transform.anchoredPosition = anchor_pos;
    }
    if( true == m_useSizeDeltaW && true == checkiPhoneX ) {
      Vector2 size = rect_transform.sizeDelta;
      size.x += m_sizeDeltaW;
      rect_transform.sizeDelta = size;
    }
    if( true == m_useSizeDeltaH && true == checkiPhoneX ) {
      Vector2 size = rect_transform.sizeDelta;
      size.y += m_sizeDeltaH;
      rect_transform.sizeDelta = size;
    }
  }
}
