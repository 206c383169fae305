/*
 * Shows a damage number as sprite digits. CreateImage splits the value into decimal digits, makes
 * the battle damage canvas fully opaque, and hides every Digit_ child under Parent. It then shows
 * one child per digit, using a sprite from the array picked by the kind constant, and asks
 * UIManager to fade the canvas to 0 over DrawTime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberImageCreate : MonoBehaviour
{
    /// <summary>
    /// 数字の最大値
    /// </summary>
    private const int NUMBER_MAX = 10;

    /// <summary>
    /// 数字画像へのパス
    /// </summary>
    private const string PARENT_PATH = "Parent";
    /// <summary>
    /// Digit children are found by name as Parent/Digit_0, Parent/Digit_1 and so on, and Digit_0
    /// holds the ones digit.
    /// </summary>
    private const string DIGIT_PATH = PARENT_PATH + "/Digit_";

    /// <summary>
    /// Kind values for CreateImage and GetDamageSprite, each selecting one of the three sprite
    /// arrays below.
    /// </summary>
    public const int NORMAL_DAMAGE = 0;
    public const int HEAL_DAMAGE = 1;
    public const int CRITICAL_DAMAGE = 2;

    #region 変数
    [SerializeField, Range(1, 10), Tooltip("ダメージ種類の数を設定してください。\n画像の種類の数になります。")]
    int damageCount = 3;
    [SerializeField, Range(1, 20), Tooltip("使用できる桁数を設定してください。\n設定した数分Parent以下のDigitが必要になります")]
    int digitCount = 9;
    [SerializeField, Range(0, 3), Tooltip("表示時間を設定してください。")]
    float drawTime = 0.8f;

    /// <summary>
    /// Each sprite array is indexed by digit value 0 to 9, so it needs NUMBER_MAX entries.
    /// </summary>
    [SerializeField, Tooltip("使用するダメージSpriteを設定してください。")]
    public Sprite[] normalDamageSprite = new Sprite[NUMBER_MAX];

    [SerializeField, Tooltip("使用するダメージSpriteを設定してください。")]
    public Sprite[] healDamageSprite = new Sprite[NUMBER_MAX];

    [SerializeField, Tooltip("使用するダメージSpriteを設定してください。")]
    public Sprite[] criticalDamageSprite = new Sprite[NUMBER_MAX];
    #endregion

    #region プロパティ
    /// <summary>
    /// 表示するダメージの種類の数
    /// </summary>
    public int DamageCount
    {
        get { return damageCount; }
        set { damageCount = value; }
    }
    /// <summary>
    /// 設定できる桁数
    /// </summary>
    public int DigitCount { get { return digitCount; } }

    /// <summary>
    /// 表示する時間
    /// </summary>
    public float DrawTime { get { return drawTime; } }

    /// <summary>
    /// 現在の表示している時間
    /// </summary>
    float NowDrawTime
    {
        get;
        set;
    }

    /// <summary>
    /// 現在表示しているか
    /// </summary>
    bool IsDraw
    {
        get;
        set;
    }
    #endregion

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Init()
    {
        NowDrawTime = 0;
        IsDraw = false;
    }

    /// <summary>
    /// 数字画像の表示を切り替える
    /// </summary>
    void SetDigitImageActive(bool _isActive)
    {
        // Needs a Digit_i child for every i below digitCount, since the result of Find is used
        // directly.
        for (int i = 0; i < digitCount; i++)
        {
            transform.Find(DIGIT_PATH + i.ToString()).gameObject.SetActive(_isActive);
        }
    }

    /// <summary>
    /// 指定した種類(回復や通常など)の数字を出す
    /// </summary>
    Sprite GetDamageSprite(int _kind, int _num)
    {
        switch (_kind)
        {
            case NORMAL_DAMAGE:
                return normalDamageSprite[_num];
            case HEAL_DAMAGE:
                return healDamageSprite[_num];
            case CRITICAL_DAMAGE:
                return criticalDamageSprite[_num];
        }

        // Kinds other than the three constants yield a null sprite.
        return null;
    }

    /// <summary>
    /// 数値をもとに数字を生成する
    /// </summary>
    public void CreateImage(int _kind,int _damage)
    {
        //桁を出すためにIntを1文字ずつ配列に格納しなおす
        int _workDamage = _damage;
        List<int> _damageNumList = new List<int>();

        // Digits are collected least significant first: 305 gives [5, 0, 3], shown in Digit_0,
        // Digit_1 and Digit_2. A damage of 0 skips the loop, so no digit is shown.
        while(_workDamage != 0)
        {
            //1の位を求める
            _damage = _workDamage % NUMBER_MAX;

            //桁数を減らす
            _workDamage = _workDamage / NUMBER_MAX;

            //格納する
            _damageNumList.Add(_damage);
        }

        SingletonMonoBehaviour<UIManager>.Instance.SetUIAlpha(UserUI.eUIKind.Canvas_Battle_Damage,1);

        // All digits are hidden first, so a shorter number does not leave digits from a longer
        // earlier one visible.
        SetDigitImageActive(false);

        //UIを生成する
        for (int i = 0; i < _damageNumList.Count; i++)
        {
            GameObject _obj = transform.Find(DIGIT_PATH + i.ToString()).gameObject;
            _obj.SetActive(true);
            _obj.GetComponent<Image>().sprite = GetDamageSprite(_kind, _damageNumList[i]);
        }

        // The fade starts right after alpha was set to 1, so each call restarts the display from
        // fully visible.
        SingletonMonoBehaviour<UIManager>.Instance.SetUIFade(UserUI.eUIKind.Canvas_Battle_Damage,DrawTime,0);
    }
}
