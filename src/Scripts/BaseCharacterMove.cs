/*
 * Holds a character's movement settings on a Unity component: a move switch, a configured speed,
 * and a current speed. RunMoveSpeed sets the current speed to the configured speed or to zero, and
 * GetMoveSpeedNotInit gives the speed that movement code should use.
 */
using UnityEngine;
using CreativeSpore.RpgMapEditor;

[System.Serializable]
/// <summary>
/// キャラの移動クラス
/// 移動に関する項目の設定がメインになる
/// </summary>
public class BaseCharacterMove : MonoBehaviour
{
    [SerializeField]
    [Tooltip("移動するかどうかの判定です。\nチェックをはずすと移動しません。")]
    /// <summary>
    /// キャラの移動判定
    /// </summary>
    protected bool isMove = true;
    [SerializeField]
    [Range(0, 10)]
    [Tooltip("移動速度です。")]
    /// <summary>
    /// キャラの移動速度
    /// </summary>
    protected float speed = 0.8f;

    /// <summary>
    /// キャラの現在の移動速度
    /// </summary>
    protected float nowSpeed = 0;

    #region GetterSetter
    
    /// <summary>
    /// キャラの移動判定
    /// </summary>
    public bool IsMove
    {
        get { return isMove; }
        set { isMove = value; }
    }

    /// <summary>
    /// キャラの移動速度
    /// </summary>
    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }
    
    /// <summary>
    /// キャラの現在の移動速度
    /// </summary>
    public float NowSpeed
    {
        get { return nowSpeed; }
        set { nowSpeed = value; }
    }
    #endregion

    #region Method

    // キャラの移動速度を最新に更新するメソッド
    public virtual void RunMoveSpeed(bool _isMove)
    {
        // 移動開始
        if (_isMove)
        {
            NowSpeed = Speed;
        }
        // 移動終了
        else
        {
            NowSpeed = 0;
        }
    }

    // 移動速度を取得するメソッド
    // 移動処理で使う
    public virtual float GetMoveSpeedNotInit()
    {
        // Returns 0 whenever IsMove is off. Otherwise a positive NowSpeed is used, and Speed is
        // the fallback. For example, with Speed 0.8 and RunMoveSpeed never called, NowSpeed stays
        // 0, so this still returns 0.8.
        if (!IsMove)
        {
            return 0;
        }
        if (NowSpeed > 0)
        {
            return NowSpeed;
        }
        return Speed;
    }

    #endregion
}
