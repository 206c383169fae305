/*
 * Keeps a scrolling minimap in step with the camera and player. Set must be called first: it sizes
 * the map image from a sprite, links the camera and player transforms, and spawns icons for
 * unopened treasures and gates. LateUpdate then re-runs the camera and player updates only when
 * their local positions change, or when CharacterManager raises IsMinimapUpdate. UpdateCamera
 * slides the map image so its top-left corner follows the camera's share of the tracking rect,
 * then shifts it back when an edge pulls inside the mask's edge, remembering that shift in
 * CorrectX/CorrectY. UpdatePlayer places the player icon from the same proportions, and
 * DestroyMinimapIcon removes one icon when its object goes away.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MinimapController : MonoBehaviour
{
    /// <summary>
    /// 初期化されているか
    /// </summary>
    private bool IsSet;
    /// <summary>
    /// カメラのコントローラ
    /// </summary>
    private MoveCamera CameraCtrl;
    /// <summary>
    /// カメラのTransform
    /// </summary>
    private Transform TargetCamera;
    /// <summary>
    /// プレイヤーのTransform
    /// </summary>
    private Transform TargetPlayer;

    /// <summary>
    /// プレイヤーのアイコン
    /// </summary>
    [SerializeField]
    private Image PlayerImage;

    /// <summary>
    /// ミニマップの画像
    /// </summary>
    [SerializeField]
    private Image SelfImage;
    /// <summary>
    /// 宝箱や門のアイコンの複製元
    /// </summary>
    [SerializeField]
    private Image OtherIcon;

    /// <summary>
    /// ミニマップの拡大率
    /// </summary>
    [SerializeField]
    public float MinimapScale = 10;

    /// <summary>
    /// 前回に更新したカメラの座標(カメラの移動を見る)
    /// </summary>
    private Vector3 PrevCameraPos = new Vector3();

    /// <summary>
    /// 前回に更新したプレイヤーの座標(プレイヤーの移動を見る)
    /// </summary>
    private Vector3 PrevPlayerPos = new Vector3();

    /// <summary>
    /// Parallel lists: IconList holds the spawned icon clones and IconObjList holds the treasure or
    /// gate transform each one marks, at the same index. DestroyMinimapIcon relies on that pairing.
    /// </summary>
    List<Transform> IconList = new List<Transform>();
    List<Transform> IconObjList = new List<Transform>();
    RectTransform SelfMask;
    /// <summary>
    /// Offset applied by the last clamp in UpdateCamera to both the map and the player icon. The
    /// next UpdateCamera subtracts it first, so corrections do not pile up.
    /// </summary>
    float CorrectX = 0;
    float CorrectY = 0;

    /// <summary>
    /// Until this runs, IsSet stays false and LateUpdate does nothing. Calling it again destroys
    /// the icons from the previous call and rebuilds them.
    /// </summary>
    public void Set(Sprite _sprite,Transform _camera, Transform _player)
    {
        IsSet = true;
        SelfImage.sprite = _sprite;
        SelfImage.SetNativeSize();
        SelfImage.rectTransform.sizeDelta = new Vector2(
                SelfImage.sprite.rect.width * MinimapScale, SelfImage.sprite.rect.height * MinimapScale);

        SelfMask = (RectTransform)SelfImage.transform.parent;

        // When the scaled map is smaller than its parent mask on either axis, both sides are
        // scaled by the larger ratio so the map covers the mask and keeps its aspect. For example,
        // a 400x300 mask and a 200x200 map give ratios 2 and 1.5, so the map becomes 400x400.
        if (SelfMask.sizeDelta.x> SelfImage.rectTransform.sizeDelta.x
            || SelfMask.sizeDelta.y > SelfImage.rectTransform.sizeDelta.y)
        {
            float xRat = SelfMask.sizeDelta.x / SelfImage.rectTransform.sizeDelta.x;
            float yRat = SelfMask.sizeDelta.y / SelfImage.rectTransform.sizeDelta.y;
            float rat = xRat > yRat ? xRat :yRat;
            SelfImage.rectTransform.sizeDelta = new Vector2(
                    SelfImage.rectTransform.sizeDelta.x * rat, SelfImage.rectTransform.sizeDelta.y * rat);
        }

        CameraCtrl = _camera.gameObject.GetComponent<MoveCamera>();
        TargetCamera = _camera;
        PrevCameraPos = TargetCamera.localPosition;
        TargetPlayer = _player;
        PrevPlayerPos = TargetPlayer.localPosition;

        // Icons from an earlier Set are destroyed so repeated calls do not leave stale markers.
        foreach (Transform icon in IconList)
        {
            Destroy(icon.gameObject);
        }
        IconList.Clear();
        IconObjList.Clear();

        FieldScene fs = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);

        OriginalTexture res = SingletonMonoBehaviour<OriginalTexture>.Instance;

        // World width and height of the map (tile count times cell size), used to turn an object's
        // local position into a fraction of the map image.
        float gapX = fs.MapData.MapTileWidth * fs.MapData.CellSize.x;
        float gapY = fs.MapData.MapTileHeight * fs.MapData.CellSize.y;
        // Pass 0 handles treasures and pass 1 handles gates. A pass is skipped when
        // CharacterManager reports none alive, and objects already opened get no icon.
        for (int type = 0; type < 2; type++)
        {
            switch (type)
            {
                case 0:
                    if (!CharacterManager.Instance.IsTreasureAlive) { continue; }
                    break;
                case 1:
                    if (!CharacterManager.Instance.IsGateAlive) { continue; }
                    break;
            }

            NonPlayerController[] controllers = null;
            switch (type)
            {
                case 0:
                     controllers = fs.NpcParent.GetComponentsInChildren<TreasureController>();
                    break;
                case 1:
                    controllers = fs.NpcParent.GetComponentsInChildren<GateController>();
                    break;
            }            
           
            if(controllers == null) { continue; }
            int len = controllers.Length;
            for(int loop = 0; loop < len;loop++)
            {
                switch (type)
                {
                    case 0:
                        if (controllers[loop].IsCheckOpenTreasure()) { continue; }
                        break;
                    case 1:
                        if (controllers[loop].IsCheckOpenGate()) { continue; }
                        break;
                }

                // Each icon is a clone of OtherIcon under the same parent, switched active.
                GameObject temp = Instantiate(OtherIcon.gameObject, OtherIcon.transform.parent);
                temp.gameObject.SetActive(true);

                // Both lists are appended together to keep their indices paired. The icon's
                // position is the object's share of the world size scaled to the map image: an
                // object at x 32 on a 320-wide map over a 1000-wide image sits at x 100.
                IconList.Add(temp.transform);
                IconObjList.Add(controllers[loop].transform);

                ((RectTransform)temp.transform).anchoredPosition = new Vector2(
                        controllers[loop].transform.localPosition.x / gapX * SelfImage.rectTransform.sizeDelta.x,
                        controllers[loop].transform.localPosition.y / gapY * SelfImage.rectTransform.sizeDelta.y);

                switch (type)
                {
                    case 0:
                        // Treasures pick between two sprites by IsCheckTreasureHero, while gates
                        // always use one.
                        if (controllers[loop].IsCheckTreasureHero())
                        {
                            temp.GetComponent<Image>().sprite = res.MapIconSprite[5];
                        }
                        else
                        {
                            temp.GetComponent<Image>().sprite = res.MapIconSprite[4];
                        }
                        break;
                    case 1:
                        temp.GetComponent<Image>().sprite = res.MapIconSprite[3];
                        break;
                }
            }
        }

        // Both updates run once here, so the map and player icon start in place without waiting
        // for a position change.
        UpdateCamera();
        UpdatePlayer();
    }

    void LateUpdate()
    {
        if (!IsSet) { return; }

        // The IsMinimapUpdate flag is consumed here (reset to false) and forces both updates this
        // frame even if nothing moved.
        bool isForce = false;
        if (CharacterManager.Instance.IsMinimapUpdate)
        {
            CharacterManager.Instance.IsMinimapUpdate = false;
            isForce = true;
        }

        if (isForce || PrevCameraPos != TargetCamera.localPosition)
        {
            UpdateCamera();
        }

        // UpdateCamera also stores the current player position in PrevPlayerPos. So in a frame
        // where the camera update ran, this check passes only when forced.
        if (isForce || PrevPlayerPos != TargetPlayer.localPosition)
        {
            UpdatePlayer();
        }
    }

    /// <summary>
    /// カメラの位置に合わせてミニマップを更新する
    /// </summary>
    private void UpdateCamera()
    {
        // The previous clamp offset is undone on both the map and the player icon, so the position
        // below starts from the unclamped state.
        SelfImage.rectTransform.anchoredPosition
                = new Vector2(SelfImage.rectTransform.anchoredPosition.x - CorrectX, SelfImage.rectTransform.anchoredPosition.y - CorrectY);
        PlayerImage.rectTransform.anchoredPosition
                = new Vector2(PlayerImage.rectTransform.anchoredPosition.x - CorrectX, PlayerImage.rectTransform.anchoredPosition.y - CorrectY);

        Rect _workRect = CameraCtrl.TrakingRect;
        Rect _newRect = CameraCtrl.GetCameraRect();

        // Camera centre as a fraction of the tracking rect's far edge (x + width, y + height),
        // then negated. The map is placed so its left edge lands at -width × fraction and its top
        // edge at -height × fraction.
        float _percentageX = _newRect.center.x / (_workRect.x + _workRect.width);
        float _percentageY = _newRect.center.y / (_workRect.y + _workRect.height);

        //前後が逆のため
        _percentageX *= -1;
        _percentageY *= -1;

        //移動した割合の座標
        float _newPointX = SelfImage.rectTransform.sizeDelta.x * _percentageX;
        float _newPointY = SelfImage.rectTransform.sizeDelta.y * _percentageY;

        //現在の左上の座標
        float _oldPointX = SelfImage.rectTransform.anchoredPosition.x - SelfImage.rectTransform.sizeDelta.x / 2;
        float _oldPointY = SelfImage.rectTransform.anchoredPosition.y + SelfImage.rectTransform.sizeDelta.y / 2;

        // Moving by (new minus old edge) puts the left edge exactly at _newPointX and the top edge
        // at _newPointY. For example, with width 1000, tracking x 0 and width 100, and camera
        // centre x 25: the fraction is -0.25, the left edge goes to -250, and the centre ends at
        // 250.
        SelfImage.rectTransform.anchoredPosition = new Vector2(SelfImage.rectTransform.anchoredPosition.x + (_newPointX - _oldPointX), SelfImage.rectTransform.anchoredPosition.y + (_newPointY - _oldPointY));

        CorrectX = 0;
        CorrectY = 0;

        //現在の端の座標と枠の端の座標を出す
        float _point = SelfImage.rectTransform.anchoredPosition.x - SelfImage.rectTransform.sizeDelta.x / 2;
        float _basePoint = SelfMask.anchoredPosition.x - SelfMask.sizeDelta.x / 2;

        //自身の端の座標は、基準座標より中心に寄っているか
        if (_point > _basePoint)
        {
            CorrectX = _basePoint - _point ;
        }
        else
        {
            _point = SelfImage.rectTransform.anchoredPosition.x + SelfImage.rectTransform.sizeDelta.x / 2;
            _basePoint = SelfMask.anchoredPosition.x + SelfMask.sizeDelta.x / 2;
            if (_point < _basePoint)
            {
                CorrectX = _basePoint - _point;
            }
        }

        // Same clamp vertically, checking the bottom edge first and then the top edge.
        _point = SelfImage.rectTransform.anchoredPosition.y - SelfImage.rectTransform.sizeDelta.y / 2;
        _basePoint = SelfMask.anchoredPosition.y - SelfMask.sizeDelta.y / 2;
        if (_point > _basePoint)
        {
            CorrectY = _basePoint - _point;
        }
        else
        {
            _point = SelfImage.rectTransform.anchoredPosition.y + SelfImage.rectTransform.sizeDelta.y / 2;
            _basePoint = SelfMask.anchoredPosition.y + SelfMask.sizeDelta.y / 2;
            if (_point < _basePoint)
            {
                CorrectY = _basePoint - _point;
            }
        }


        // The offset is applied to the player icon as well, so it stays over the same spot of the
        // map, and it is kept in CorrectX/CorrectY for the next call to undo.
        if (CorrectX != 0 || CorrectY != 0)
        {
            SelfImage.rectTransform.anchoredPosition =
                    new Vector2(SelfImage.rectTransform.anchoredPosition.x + CorrectX, SelfImage.rectTransform.anchoredPosition.y + CorrectY);
            PlayerImage.rectTransform.anchoredPosition =
                    new Vector2(PlayerImage.rectTransform.anchoredPosition.x + CorrectX,
                        PlayerImage.rectTransform.anchoredPosition.y + CorrectY);
        }


        PrevCameraPos = TargetCamera.localPosition;
        PrevPlayerPos = TargetPlayer.localPosition;
    }

    /// <summary>
    /// プレイヤーの位置を更新する
    /// </summary>
    private void UpdatePlayer()
    {
        Rect _workRect = CameraCtrl.TrakingRect;
        Rect _newRect = CameraCtrl.GetCameraRect();
        // Only the rect's centre is used, so moving it onto the player's position reuses the
        // camera formula for the player.
        _newRect.center = TargetPlayer.localPosition;

        float _percentageX = _newRect.center.x / (_workRect.x + _workRect.width);
        float _percentageY = _newRect.center.y / (_workRect.y + _workRect.height);

        //前後が逆のため
        _percentageX *= -1;
        _percentageY *= -1;

        float _newPointX = SelfImage.rectTransform.sizeDelta.x * _percentageX;
        float _newPointY = SelfImage.rectTransform.sizeDelta.y * _percentageY;

        float _oldPointX = SelfImage.rectTransform.anchoredPosition.x - SelfImage.rectTransform.sizeDelta.x / 2;
        float _oldPointY = SelfImage.rectTransform.anchoredPosition.y + SelfImage.rectTransform.sizeDelta.y / 2;

        // This works out to left edge + width × (player x / (x + width)) and top edge + height ×
        // (player y / (y + height)). That is the player's share of the tracking rect, measured
        // from the map's current corner.
        PlayerImage.rectTransform.anchoredPosition = new Vector2(0 - (_newPointX - _oldPointX), 0 - (_newPointY - _oldPointY));

        PrevPlayerPos = TargetPlayer.localPosition;
    }

    /// <summary>
    /// Objects that have no icon are ignored. The index is looked up once, so the same slot is
    /// removed from both parallel lists and the matching icon is destroyed.
    /// </summary>
    public void DestroyMinimapIcon(Transform _obj)
    {
        int index = IconObjList.IndexOf(_obj);
        if(index < 0) { return; }

        IconObjList.RemoveAt(index);
        Destroy(IconList[index].gameObject);
        IconList.RemoveAt(index);
    }
}
