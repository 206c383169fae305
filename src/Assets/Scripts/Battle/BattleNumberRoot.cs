/*
 * Animates one digit image from a motion preset. Create assigns the sprite, hides it and records
 * the starting position. PlayMotionSet applies the curves' start values and arms playback.
 * PlayMotion, called every frame by the owner, advances normalized progress and evaluates the
 * position, alpha and scale curves until progress reaches 1. It then hides the image and calls
 * PlayEnd once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 戦闘中の各桁ごとに数値を操作するスクリプト
/// </summary>
public class BattleNumberRoot : MonoBehaviour
{
    /// <summary>
    /// 初期化されたか？
    /// </summary>
    bool IsInit;

    /// <summary>
    /// 再生中か？
    /// </summary>
    bool IsPlaying;

    /// <summary>
    /// 終了したか
    /// </summary>
    bool IsEnded;

    /// <summary>
    /// 再生時間
    /// </summary>
    float PlayTime;

    /// <summary>
    /// ポップアップ中の時間
    /// </summary>
    float EndTime;

    /// <summary>
    /// モーションコントローラー
    /// </summary>
    BattleNumberMotionCtrl MotionCtrl;

    /// <summary>
    /// 終了時に呼ばれる関数
    /// </summary>
    public Action<BattleNumberRoot> PlayEnd;

    /// <summary>
    /// ポジションの初期座標
    /// </summary>
    Vector2 BasePosition = new Vector2();

    /// <summary>
    /// Cached on first access by SelfRect and SelfImage.
    /// </summary>
    RectTransform ___selfRect;
    Image ___selfImage;

    /// <summary>
    /// コンポーネントのロード
    /// </summary>
    RectTransform SelfRect
    {
        get
        {
            if (___selfRect == null)
            {
                ___selfRect = this.gameObject.GetComponent<RectTransform>();
            }
            return ___selfRect;
        }
    }

    /// <summary>
    /// コンポーネントのロード
    /// </summary>
    Image SelfImage
    {
        get
        {
            if (___selfImage == null)
            {
                ___selfImage = this.gameObject.GetComponent<Image>();
            }
            return ___selfImage;
        }
    }

    /// <summary>
    /// Slot index in the owner's list; -1 until Create sets it. It is passed back to the owner
    /// through PlayEnd.
    /// </summary>
    public int ListIndex
    {
        get; set;
    }

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        IsInit = false;
        IsPlaying = false;
        IsEnded = false;
        ListIndex = -1;
    }

    /// <summary>
    /// 生成
    /// </summary>
    /// <param name="_ctrl"></param>
    /// <param name="_sprite"></param>
    /// <param name="_index"></param>
    public void Create(BattleNumberMotionCtrl _ctrl, Sprite _sprite, int _index)
    {
        if (IsInit == false)
        {
            IsInit = true;
        }

        // Resets the played state so the root can be reused for another number. Without clearing
        // IsEnded here, PlayMotion would do nothing after an earlier run.
        MotionCtrl = _ctrl;
        IsPlaying = false;
        IsEnded = false;
        ListIndex = _index;

        // The motion offsets are added to this value, so the caller positions the root before
        // calling Create.
        BasePosition = SelfRect.anchoredPosition;

        // 画像を渡す
        SelfImage.sprite = _sprite;
        // Alpha 0 keeps the digit hidden while it waits for PlayMotionSet.
        SelfImage.color = new Color(1f, 1f, 1f, 0f);
    }

    /// <summary>
    /// アニメーションの初期化
    /// </summary>
    public void PlayMotionSet()
    {
        // Returns without restarting when already playing, so a second call cannot reset progress.
        if (IsPlaying == true)
        {
            return;
        }

        IsPlaying = true;

        PlayTime = MotionCtrl.PlayTime;

        EndTime = 0f;

        // 透明度の処理
        if (MotionCtrl.IsAlphaUse == true)
        {
            SelfImage.color = new Color(1f, 1f, 1f, MotionCtrl.AlphaCurve.Evaluate(0f));
        }
        else
        {
            SelfImage.color = new Color(1f, 1f, 1f, 1f);
        }

        // サイズの処理
        SelfRect.sizeDelta = new Vector2(MotionCtrl.SizeWidth, MotionCtrl.SizeHeight);

        // スケールの処理
        if (MotionCtrl.IsScaleUse == true)
        {
            SelfRect.localScale = new Vector3(MotionCtrl.ScaleXCurve.Evaluate(0f), MotionCtrl.ScaleYCurve.Evaluate(0f), 1f);
        }
        else
        {
            SelfRect.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// 強制停止処理
    /// </summary>
    public void StopMotion()
    {
        // After this, PlayMotion returns before reaching the end branch, so PlayEnd is not called.
        IsPlaying = false;
    }

    /// <summary>
    /// アニメーションの再生
    /// </summary>
    public void PlayMotion()
    {
        if (IsPlaying == false)
        {
            return;
        }

        if (IsEnded == true)
        {
            return;
        }

        // 終了時間加算
        EndTime += Time.deltaTime / PlayTime;
        // Progress grows by deltaTime / PlayTime each frame. With PlayTime 0.5 at 60 fps, each
        // frame adds about 0.033, so the curves run from 0 to 1 in about 30 frames. Clamping keeps
        // the curve input within 0 to 1 after an overshoot.
        float tmpEndTime = Mathf.Clamp(EndTime, 0f, 1f);

        // 終点の加算処理
        SelfRect.anchoredPosition = new Vector2(BasePosition.x + (MotionCtrl.MoveXDiff * MotionCtrl.MoveXCurve.Evaluate(tmpEndTime)),
                    BasePosition.y + (MotionCtrl.MoveYDiff * MotionCtrl.MoveYCurve.Evaluate(tmpEndTime)));

        // 透明度の減算の処理
        if (MotionCtrl.IsAlphaUse == true)
        {
            SelfImage.color = new Color(1f, 1f, 1f, MotionCtrl.AlphaCurve.Evaluate(tmpEndTime));
        }

        // サイズの処理
        if (MotionCtrl.IsScaleUse == true)
        {
            SelfRect.localScale = new Vector3(MotionCtrl.ScaleXCurve.Evaluate(tmpEndTime), MotionCtrl.ScaleYCurve.Evaluate(tmpEndTime), 1f);
        }

        // The threshold just under 1 absorbs float error in the summed progress.
        if (tmpEndTime > 0.9999f)
        {
            IsPlaying = false;
            IsEnded = true;

            SelfImage.color = new Color(1f, 1f, 1f, 0f);

            // アクションがnullではないなら
            if (PlayEnd != null)
            {
                PlayEnd(this);
                // Cleared after the call so the end is reported only once.
                PlayEnd = null;
            }
        }
    }
}
