/*
 * Sets a character's current speed each time it is called: while moving, the speed is scaled by a
 * curve sampled over time since the move began and clamped to a min/max range, and stopping resets
 * it. The getter falls back to SpeedMin before a positive speed exists.
 */
using System;
using UnityEngine;
using UserScene;
using UserMap;
using Spine.Unity;

/// <summary>
/// キャラクター移動情報管理クラス（カスタム）
/// </summary>
[Serializable]
public class CharacterMoveCustom : BaseCharacterMove
{
    [SerializeField, Range(0.0f, 10.0f), Tooltip("移動速度の最大値です。")]
    float speedMax = 0.8f;
    public float SpeedMax { get { return speedMax; } set { speedMax = value; } }

    [SerializeField, Range(0.0f, 10.0f), Tooltip("移動速度の最小値です。")]
    float speedMin = 0.8f;
    public float SpeedMin { get { return speedMin; } set { speedMin = value; } }

    [SerializeField, Tooltip("移動速度の加速・減速管理カーブです。")]
    AnimationCurve speedCurve = new AnimationCurve();
    public AnimationCurve SpeedCurve { get { return speedCurve; } set { speedCurve = value; } }

    [SerializeField, Range(0.0f, 10.0f), Tooltip("SpeedCurveの長さです（s）。")]
    float speedCurveLength = 1.0f;
    public float SpeedCurveLength { get { return speedCurveLength; } set { speedCurveLength = value; } }

    /// <summary>
    /// Time.time when the current move started; -1 marks no move in progress, so the next move
    /// restarts the curve.
    /// </summary>
    private float SpeedCurveTime { get; set; }

    /// <summary>
    /// 移動速度加速・減速します
    /// </summary>
    public override void RunMoveSpeed(bool _isMove)
    {
        if (_isMove)
        {
            if (SpeedCurveTime < 0.0f)
            {
                SpeedCurveTime = Time.time;
            }
            // Example: 0.5 s after start with SpeedCurveLength 2, the curve is sampled at 0.25 and
            // multiplied by Speed.
            NowSpeed = Speed * SpeedCurve.Evaluate((Time.time - SpeedCurveTime) / SpeedCurveLength);    // カーブの設定で加速・減速する値を変更
            // With the default 0.8/0.8 bounds, NowSpeed is fixed at 0.8 whatever the curve gives.
            NowSpeed = Mathf.Clamp(NowSpeed, SpeedMin, SpeedMax);
        }
        else
        {
            NowSpeed = 0.0f;
            SpeedCurveTime = -1.0f;
        }
    }

    /// <summary>
    /// 移動速度を取得します IsMoveでない場合は0を返します InitCharaMove未呼出時対応に使用出来ます
    /// </summary>
    public override float GetMoveSpeedNotInit()
    {
        if (IsMove == false)
        {
            return 0.0f;
        }

        if (NowSpeed > 0.0f)
        {
            return NowSpeed;
        }

        // Moving, but no positive speed has been computed yet, so SpeedMin is returned.
        return SpeedMin;
    }
}
