/*
 * Moves the camera after a target transform in LateUpdate using SmoothDamp, and can keep the view
 * inside the tile map. The goal position is the camera position plus the offset from the world
 * point at the viewport centre to the target. TrakingRect is built from AutoTileMap's size and
 * position on first access and built again after ResetCamera clears its flag. GetCameraRect caches
 * the view's corner world points and recomputes them only when Zoom changes. Zoom and CameraObject
 * come from BaseCamera.
 */
using System;
using UnityEngine;
using CreativeSpore.RpgMapEditor;

/// <summary>
/// カメラを動かすクラス
/// </summary>
[DisallowMultipleComponent]
public class MoveCamera : BaseCamera
{
    /// <summary>
    /// Holds the follow settings edited in the inspector; MoveCamera reads them through
    /// TrakingSetting.
    /// </summary>
    [Serializable]
    public class CameraTracking
    {

        [SerializeField]
        [Tooltip("カメラを追尾させる対象を設定してください。")]
        private Transform targetObject;

        [SerializeField]
        [Range(0f, 10f)]
        [Tooltip("カメラを遅らせて追尾させる速度です。")]
        private float lateSpeed = 0f;

        [SerializeField]
        [Tooltip("カメラを対象に追尾させて動かすかどうかの判定です。")]
        private bool isMove = true;

        [SerializeField]
        [Tooltip("設定された範囲の中にカメラを収めるかどうかの判定です。\nチェックを入れるとマップの端でカメラの追尾が止まります。")]
        private bool isKeepInside = true;

        #region プロパティ

        /// <summary>カメラを動かすかどうか</summary>
        public bool IsMove
        {
            get { return isMove; }
            set { isMove = value; }
        }

        /// <summary>カメラが追尾する対象</summary>
        public Transform TargetObject
        {
            get { return targetObject; }
            set { targetObject = value; }
        }

        /// <summary>カメラの追尾速度</summary>
        public float LateSpeed
        {
            get { return lateSpeed; }
            set { lateSpeed = value; }
        }

        /// <summary>マップの端にカメラを追尾させるかどうか</summary>
        public bool IsKeepInside
        {
            get { return isKeepInside; }
            // The setter is private, so code outside the class can only read this flag; it is set
            // through the serialized field.
            private set { isKeepInside = value; }
        }
        #endregion
    }

	#region パブリック変数宣言

    /// <summary>TrakingRectで設定した矩形を1度だけ取得したか判定するフラグ</summary>
    public bool IsTrakingRectCreate = false;

    /// <summary>現在、計算上のフレームのターゲット位置</summary>
    public Vector3 RealPos;

    #endregion

    #region プライベート変数宣言

    [SerializeField]
    [Tooltip("カメラの追尾設定です。")]
    private CameraTracking trakingSetting = new CameraTracking();

    /// <summary>カメラの追尾速度の現在値</summary>
    private Vector3 trakingSpeed = Vector3.zero;

    /// <summary>マップの端を判定するのに使用する矩形</summary>
    private Rect trakingRect = new Rect();

    /// <summary>ズーム変動前判定用</summary>
    private float PrevZoom = -1f;

    /// <summary>カメラビューの左下位置ワールド座標</summary>
	private Vector3 RectLeftBottom = Vector3.zero;

    /// <summary>カメラビューの右上位置ワールド座標</summary>
	private Vector3 RectRightTop = Vector3.zero;

	#endregion

	#region プロパティ

	/// <summary>
	/// カメラの追尾設定
	/// </summary>
    public CameraTracking TrakingSetting
    {
        get { return trakingSetting; }
    }

    /// <summary>カメラの追尾速度の現在値</summary>
	public Vector3 TrakingSpeed { get { return trakingSpeed; } set { trakingSpeed = value; } }

    /// <summary>マップの端を判定するのに使用する矩形</summary>
	public Rect TrakingRect
	{
		get
        {
			if (!IsTrakingRectCreate)
            {
				IsTrakingRectCreate = true;
				// Map width in world units is tiles times cell size, for example 20 tiles of 0.32
				// gives 6.4.
				trakingRect.width = AutoTileMap.Instance.MapTileWidth * AutoTileMap.Instance.CellSize.x;
				trakingRect.height = AutoTileMap.Instance.MapTileHeight * AutoTileMap.Instance.CellSize.y;
				// The map transform's position becomes the rect origin, which RunTraking treats as
				// the top edge by subtracting the height.
				trakingRect.x = AutoTileMap.Instance.transform.position.x;
				trakingRect.y = AutoTileMap.Instance.transform.position.y;
            }
			return trakingRect;
        }
    }

	#endregion

	/// <summary>
	/// カメラの位置を調整し直す
	/// </summary>
	public void ResetCamera(Vector3 _pos)
	{
		// Forces TrakingRect to be rebuilt from AutoTileMap on its next access.
		IsTrakingRectCreate = false;
		// Only x and y move; the camera keeps its current local z depth.
		transform.position = new Vector3(_pos.x, _pos.y, transform.localPosition.z);
	}

    /// <summary>
    /// 最初のフレーム更新の前に1回呼び出す
    /// </summary>
    protected override void Start()
	{
		base.Start();
		Vector3 _ = new Vector3();
		// Snaps straight onto the target at start, so the first frames do not glide in from the
		// scene position.
		if (IsTargetTrakingVector(ref _)) transform.position = _;
	}

    /// <summary>
    /// フレーム更新ごとに呼ぶ
    /// </summary>
	protected override void Update()
    {
		base.Update();
	}

    /// <summary>
    /// Update後の1回呼び出す
    /// </summary>
	private void LateUpdate()
	{
		RunTraking();
	}


	/// <summary>
	/// カメラビューの1枠が画面上のどのサイズかを返す
	/// </summary>
	public Rect GetCameraRect()
	{
		Rect _ = new Rect();
		// PrevZoom starts at -1, so the first call computes the corners. Later calls reuse them,
		// and only the centre follows the current position.
		if (PrevZoom != Zoom)
		{
			PrevZoom = Zoom;
			// The negated local z is used as the viewport depth, so the corners are measured on
			// the plane at that distance in front of the camera.
			RectLeftBottom = CameraObject.ViewportToWorldPoint(new Vector3(0, 0, transform.localPosition.z * -1));
			RectRightTop = CameraObject.ViewportToWorldPoint(new Vector3(1, 1, transform.localPosition.z * -1));
		}
		_.width = (RectRightTop.x - RectLeftBottom.x);
		_.height = (RectRightTop.y - RectLeftBottom.y);
		_.center = transform.position;
		return _;
	}

	/// <summary>
	/// 移動の計算を行い、カメラ移動を適用させる
	/// </summary>
	private void RunTraking()
	{
		Vector3 _ = new Vector3();
        if (!IsTargetTrakingVector(ref _)) return;
        // LateSpeed is the SmoothDamp smooth time, and trakingSpeed carries the velocity between
        // frames; smaller values reach the goal sooner.
        transform.position = Vector3.SmoothDamp(transform.position, _, ref trakingSpeed, TrakingSetting.LateSpeed);
        if (!TrakingSetting.IsKeepInside) return;

		Rect camera = GetCameraRect();
		Vector3 m = Vector3.zero;
		Rect rect = TrakingRect;
		// Moves the rect's origin from the map's top edge to its bottom so the Rect min/max
		// comparisons below line up.
		rect.y -= rect.height;
		// Each value is how far the view crosses that map edge, signed to push it back. For
		// example, rect.x 0 and camera.x -1 give left 1, moving the camera right by 1.
		float left = camera.x < rect.x ? rect.x - camera.x : 0f;
		float right = camera.xMax > rect.xMax ? rect.xMax - camera.xMax : 0f;
		float down = camera.y < rect.y ? rect.y - camera.y : 0f;
		float up = camera.yMax > rect.yMax ? rect.yMax - camera.yMax : 0f;

		// If the view sticks out on both sides, because it is wider than the map, it is centred on
		// the map. Otherwise at most one side is non-zero and the sum pushes it back inside.
		m.x = (left != 0f && right != 0f) ? rect.center.x - transform.position.x : left + right;
		m.y = (down != 0f && up != 0f) ? rect.center.y - transform.position.y : up + down;
		transform.position += m;
	}

    /// <summary>
    /// 追尾対象に合わせたカメラの目標位置を求める
    /// </summary>
    /// <returns>追尾を行うか</returns>
    private bool IsTargetTrakingVector(ref Vector3 _value)
    {
        if (!TrakingSetting.IsMove) return false;
        if (TrakingSetting.TargetObject == null) return false;

        //画面中央から追尾対象までの距離
        Vector3 _vp = CameraObject.WorldToViewportPoint(TrakingSetting.TargetObject.position);
        // The offset goes from the world point at the viewport centre to the target, taken at the
        // target's own viewport depth so perspective does not change it.
        Vector3 _h = TrakingSetting.TargetObject.position - CameraObject.ViewportToWorldPoint(new Vector3(.5f, .5f, _vp.z));
        _value = transform.position + _h;
        return true;
    }
}
