/*
 * Sizes an orthographic camera so a 640x960 design area fills the screen without black bars, and
 * derives the orthographic size from the resulting virtual height and Zoom. Awake computes the
 * virtual size and the base and current sizes. Start caches the Camera and recomputes the virtual
 * size. Update reapplies the size and the half and padding values whenever Zoom differs from the
 * last frame, while SetZoomFade and SetRotation are coroutines that animate zoom and z rotation
 * over time.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// カメラを動かす基礎クラス
/// </summary>
[DisallowMultipleComponent]
public class BaseCamera : MonoBehaviour
{

    #region 定数宣言

    /// <summary> ゲーム画面の 内接 仮想幅 (もしくはゲーム画面の高さを基準としている場合は 拡張 仮想幅) </summary>
    public const float INSCRIBED_VIRTUAL_WIDTH = 640f;

    /// <summary> ゲーム画面の 内接 仮想高さ (もしくはゲーム画面の幅を基準としている場合は 拡張 仮想高さ) </summary>
    public const float INSCRIBED_VIRTUAL_HEIGHT = 960f;

    /// <summary>1Unit当たりのピクセル数</summary>
    public const float PIXELS_PER_UNIT = 100f;

    #endregion

    #region メンバー変数

    /// <summary> カメラを動かすもの </summary>
    protected Camera cameraObject = null;

    /// <summary>前のフレーム時点でのズーム値</summary>
    private float PrevFrameZoom = -1f;

    #region private

    /// <summary>
    /// Read by Awake for the initial size; later changes take effect in the next Update.
    /// </summary>
    [SerializeField]
    [Range(0f, 10f)]
    [Tooltip("ズーム値を設定してください。\n値を大きくするとよりズームされます。")]
    private float zoom = 1.0f;

    #endregion

    #endregion

    #region プロパティ

    /// <summary>ズーム率</summary>
    public float Zoom
    {
        get { return zoom; }
        set { zoom = value; }
    }

    /// <summary> カメラを動かすもの </summary>
    public Camera CameraObject
    {
        get { return cameraObject; }
        protected set { cameraObject = value; }
    }

    /// <summary> プロジェクト上のゲーム画面の仮想幅 </summary>
    protected float VirtualWidth { get; set; }

    /// <summary> プロジェクト上のゲーム画面の仮想高さ </summary>
    protected float VirtualHeight { get; set; }

    /// <summary> プロジェクト上の画面左端から画面右端までの距離 </summary>
    protected float HalfWidth { get; set; }

    /// <summary> プロジェクト上の画面下端から画面上端までの距離 </summary>
    protected float HalfHeight { get; set; }

    /// <summary> 内接矩形の範囲外の幅 (言い換えるとデバイスのアスペクト比が内接よりも縦長の場合の余り幅) </summary>
    protected float PadW { get; set; }

    /// <summary> 内接矩形の範囲外の高さ (言い換えるとデバイスのアスペクト比が内接よりも横長の場合の余り高さ) </summary>
    protected float PadH { get; set; }

    /// <summary> 画面右端から画面左端までの距離(幅)とゲーム画面の仮想幅の比 </summary>
    protected float WidthRatio { get; set; }

    /// <summary> 画面下端から画面上端までの距離(高さ)とゲーム画面のの比 </summary>
    protected float HeightRatio { get; set; }

    /// <summary> CameraのOrthographicSizeの初期値 </summary>
    private float BaseOrthographicSize { get; set; }

    /// <summary> CameraのOrthographicSizeの現在値 </summary>
    private float NowOrthographicSize { get; set; }
    #endregion

    private void Awake()
    {
        SetVirtualSize();
        // Size at zoom 1: for a 1080x1920 screen the virtual height is about 1137.8, giving 1137.8
        // / 2 / 100 ≈ 5.69.
        BaseOrthographicSize = VirtualHeight / 2 / PIXELS_PER_UNIT;
        // Higher zoom gives a smaller size; zoom 2 halves it to about 2.84 in that example.
        NowOrthographicSize = VirtualHeight / (2f * Zoom) / PIXELS_PER_UNIT;
    }

    /// <summary>
    /// 最初のフレーム更新の前に1回呼び出す
    /// </summary>
    protected virtual void Start()
    {
        // --------------------
        // デバイスのアスペクト比に基づくゲーム画面の仮想幅・仮想高さを、プロジェクト上の仮想の幅・高さとして見立てて扱う。
        cameraObject = GetComponent<Camera>();
        SetVirtualSize();
    }

    /// <summary>
    /// フレーム更新ごとに呼ぶ
    /// </summary>
    protected virtual void Update()
    {
        // PrevFrameZoom starts at -1, outside the inspector range, so the first Update applies the
        // size and sets the half and padding values unless Zoom is itself -1.
        if (Zoom == PrevFrameZoom) { return; }
        PrevFrameZoom = Zoom;
        NowOrthographicSize = VirtualHeight / (2f * Zoom) / PIXELS_PER_UNIT;
        cameraObject.orthographicSize = NowOrthographicSize;
        HalfWidth = VirtualWidth / 2f;
        HalfHeight = VirtualHeight / 2f;
        // Extra space beyond the 640x960 rectangle on each side; with a 640x1137.8 virtual size
        // PadW is 0 and PadH is about 88.9.
        PadW = (VirtualWidth - INSCRIBED_VIRTUAL_WIDTH) / 2f;
        PadH = (VirtualHeight - INSCRIBED_VIRTUAL_HEIGHT) / 2f;
    }

    /// <summary>
    /// 内接矩形よりも横長の場合は幅を、内接矩形よりも縦長の場合は高さを、UnityポジションのX・Yを調整し
    /// 正規位置として設定する
    /// </summary>
    private void SetVirtualSize()
    {
        // デバイスの現状アスペクト比に対してのカメラの現状アスペクト比で表す。即ちそれが私たちのプロジェクト上の仮想的なアスペクト比である。
        WidthRatio = Screen.width / INSCRIBED_VIRTUAL_WIDTH;
        HeightRatio = Screen.height / INSCRIBED_VIRTUAL_HEIGHT;

        // 黒枠ができないように、大きい方に合わせて仮想幅・仮想高さを作る
        if (WidthRatio < HeightRatio)
        {
            // 高さを基準としているゲームで、拡張範囲が横の場合
            VirtualWidth = INSCRIBED_VIRTUAL_WIDTH;
            // Width is the limiting side (1080/640 = 1.6875 < 1920/960 = 2.0), so width stays 640
            // and height grows: 1920 / 1.6875 ≈ 1137.8.
            VirtualHeight = Screen.height / WidthRatio;
        }
        else if (HeightRatio < WidthRatio)
        {
            // 幅を基準としているゲームで、拡張範囲が縦の場合
            VirtualWidth = Screen.width / HeightRatio;
            // Height is the limiting side, so height stays 960 and the width is widened instead.
            VirtualHeight = INSCRIBED_VIRTUAL_HEIGHT;
        }
        else
        {
            VirtualWidth = INSCRIBED_VIRTUAL_WIDTH;
            VirtualHeight = INSCRIBED_VIRTUAL_HEIGHT;
        }
    }

    /// <summary>
    /// 画面左端のｘ座標を返す
    /// </summary>
    /// <returns>画面左端のｘ座標</returns>
    public int GetOrgX()
    {
        // Expands to -VirtualWidth/2 + (VirtualWidth - 640)/2, which is -320 for any screen once
        // Update has run; before that both values are 0 and it returns 0.
        return (int)(-HalfWidth + PadW);
    }

    /// <summary>
    /// 画面左端のｙ座標を返す
    /// </summary>
    /// <returns>画面左端のｙ座標</returns>
    public int GetOrgY()
    {
        // Likewise -480 after Update, for example -568.9 + 88.9 with a virtual height of 1137.8.
        return (int)(-HalfHeight + PadH);
    }

    /// <summary>
    /// 初期サイズに対する現在のカメラサイズの倍率を求める
    /// </summary>
    /// <returns>倍率</returns>
    public float GetZoomRate()
    {
        // Values below 1 mean zoomed in; zoom 2 gives 0.5.
        return NowOrthographicSize / BaseOrthographicSize;
    }

    /// <summary>
    /// ズームを変更する
    /// </summary>
    /// <param name="_zoom"></param>
    public void SetZoom(float _zoom)
    {
        Zoom = _zoom;
        NowOrthographicSize = VirtualHeight / (2f * Zoom) / PIXELS_PER_UNIT;
        // Only the camera is updated here; Update then sees the changed Zoom and refreshes the
        // half and padding values. Needs Start to have cached the camera.
        cameraObject.orthographicSize = NowOrthographicSize;
    }

    /// <summary>
    /// ズームを変更する
    /// </summary>
    /// <param name="_zoom"></param>
    /// <param name="_time"></param>
    /// <param name="_action">終了時に行われるメソッド</param>
    public IEnumerator SetZoomFade(float _zoom, float _time, Action _action)
    {
        float m_endTime = Time.timeSinceLevelLoad + _time;
        float m_prevZoom = Zoom;
        // A non-positive _time skips the loop and jumps straight to the target.
        while (_time > 0 && Time.timeSinceLevelLoad <= m_endTime)
        {
            // The fraction is the elapsed share of _time: with _time 2 and 0.5 seconds gone it is
            // 0.25, a quarter of the way from the starting zoom.
            SetZoom(Mathf.Lerp(m_prevZoom,_zoom,(_time - (m_endTime - Time.timeSinceLevelLoad)) / _time));
            yield return null;
        }
        // Sets the exact target after the last frame, then invokes the optional callback.
        SetZoom(_zoom);
        if (_action != null) _action();
        yield break;
    }

    /// <summary>
    /// カメラを指定時間で回転させる
    /// </summary>
    /// <param name="_count">回転数（1なら360で1周、-1なら反対）</param>
    public IEnumerator SetRotation(int _count, float _time)
    {
        if (_count == 0) yield break;

        float m_endTime = Time.timeSinceLevelLoad + _time;
        Vector3 m_init = transform.localEulerAngles;
        Vector3 m_target = m_init;
        // A count of 2 adds 720 degrees; -1 turns once the other way.
        m_target.z += (360 * _count);

        while (Time.timeSinceLevelLoad <= m_endTime)
        {
            transform.localEulerAngles = Vector3.Lerp(m_init, m_target, (_time - (m_endTime - Time.timeSinceLevelLoad)) / _time);
            yield return null;
        }
        // The target differs from the start by whole turns, so restoring the starting angles gives
        // the same visible orientation as the target.
        transform.localEulerAngles = m_init;
        yield break;
    }
}
