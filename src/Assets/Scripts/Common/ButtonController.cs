/*
 * Base for scene buttons. It holds inspector settings for type, group, unique type, choice number
 * and sound, plus a multicast click action. Start registers the button with UIManager. ClickButton
 * runs the action, then DeriveClickButton for subclasses, then PlaySe, and does nothing when no
 * action is set.
 */
using System;
using UnityEngine;
using UserLibrary;

/// <summary>
/// シーン内に作成されたボタンのスクリプト
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class ButtonController : MonoBehaviour
{
    /// <summary>
    /// ボタンの種類
    /// </summary>
    [SerializeField]
    [Tooltip("ボタンの種類を選択してください")]
    private UserUI.eButtonType actionType;
    /// <summary>
    /// ボタンの所属するグループ番号
    /// </summary>
    [SerializeField]
    [Tooltip("ボタンの所属するグループ番号を設定してください。\n同じ階層に同じ種類のボタンが複数ある場合は、\nグループ単位で処理が判定されます。\n必要なければ初期値で問題ありません。")]
    [Range(0, 100)]
    private int groupNumber;

    /// <summary>
    /// ボタンの種類
    /// </summary>
    [SerializeField]
    [Tooltip("ボタンの種類を設定してください。\nNone は初期値なので使用できません。")]
    private UserUI.eButtonUniquType uniqueType;

    /// <summary>
    /// スタックを戻した時にSEを発生させるかどうか
    /// </summary>
    [SerializeField]
    private bool isEventCanselSE;

    /// <summary>
    /// ボタンの押下で発生する処理
    /// </summary>
    private Action buttonEvent;

    /// <summary>
    /// ボタンの選択番号
    /// 初期値は -1
    /// </summary>
    [SerializeField]
    [Tooltip("ボタンを選択肢として使用する場合、\n何番目の選択肢なのか設定してください。\n-1は初期値なので使用できません。")]
    [Range(-1, 9999)]
    private int selectNumber = -1;

    /// <summary>
    /// Defaults to true, so a button plays the click sound unless this is turned off.
    /// </summary>
    [SerializeField]
    [Tooltip("ボタンを押した時にSEを鳴らすかどうかの判定です。")]
    private bool isPlaySe = true;


    /// <summary>
    /// ボタンカテゴリ
    /// </summary>
    public UserUI.eButtonType ActionType
    {
        get { return actionType; }
        set { actionType = value; }
    }
    /// <summary>
    /// ボタンのグループナンバー
    /// </summary>
    public int GroupNumber
    {
        get { return groupNumber; }
        set { groupNumber = value; }
    }

    /// <summary>
    /// 選択のナンバー
    /// </summary>
    public int SelectNumber
    {
        get { return selectNumber; }
        set { selectNumber = value; }
    }

    /// <summary>
    /// UI 専用のスタック戻る処理
    /// </summary>
    public UserUI.eButtonUniquType UniqueType
    {
        get { return uniqueType; }
        set { uniqueType = value; }
    }

    /// <summary>
    /// ボタンを押下した時にSEを鳴らすかどうか
    /// </summary>
    public bool IsPlaySe
    {
        get { return isPlaySe; }
        set { isPlaySe = value; }
    }

    /// <summary>
    /// スタックを戻した時に行うかどうか
    /// </summary>
    public bool IsEventCanselSE { get { return isEventCanselSE; } }

    /// <summary>
    /// ボタンの押下で発生する処理
    /// </summary>
    public Action ButtonEvent
    {
        get { return buttonEvent; }
    }

    /// <summary>
    /// 押下時に発生する処理を設定する
    /// </summary>
    /// <param name="_event"> 押下時に発生する処理 </param>
    public void SetButtonEvent(Action _event)
    {
        // Replaces every existing handler; AddButtonEvent keeps the existing ones.
        buttonEvent = _event;
    }

    /// <summary>
    /// イベントを追加する場合はこちら
    /// </summary>
    /// <param name="_event"></param>
    public void AddButtonEvent(Action _event)
    {
        // Delegate combination also works when the field is null, so this can add the first
        // handler.
        buttonEvent += _event;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected virtual void Start()
    {
        // Subclasses that replace Start call base.Start to keep this registration, as
        // ButtonAnimation does.
        SingletonMonoBehaviour<UIManager>.Instance.SetButtonAction(this);
    }

    /// <summary>
    /// ボタン押下時に鳴らすSE
    /// </summary>
    public virtual void PlaySe()
    {
        //SEを鳴らさない設定の場合は処理を行わない
        if (!IsPlaySe)
        {
            return;
        }

        // With IsEventCanselSE set, the sound is suppressed while a GMessage is active or while
        // the field scene reports a cancel in progress. The field check is skipped when no field
        // scene is returned.
        if (IsEventCanselSE)
        {
            if (SingletonMonoBehaviour<GMessage>.Instance.IsActive)
            {
                return;
            }

            FieldScene fieldScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
            if (fieldScene != null && fieldScene.IsCheckCanselProc())
            {
                return;
            }
        }

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(SingletonMonoBehaviour<SeList>.Instance.ButtonDefault.GetName(), 0.0f);
    }

    /// <summary>
    /// ボタンを派生させた場合の処理を追加する場合
    /// </summary>
    protected virtual void DeriveClickButton()
    { }

    /// <summary>
    /// ボタンを押した時の処理
    /// </summary>
    public void ClickButton()
    {
        // The derived hook and the sound run only after the event, so a button with no event stays
        // silent.
        if (ButtonEvent != null)
        {
            //ボタン押下時の処理を呼ぶ
            ButtonEvent();
            //派生先で行う処理を呼ぶ
            DeriveClickButton();
            //ボタンを押した時のSE
            PlaySe();
        }
    }
}
