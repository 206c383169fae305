/*
 * Keeps one interstitial ad loaded through Google Mobile Ads and shows it when asked, through
 * static methods on the singleton. Start turns processing on and makes the first request. Each
 * close destroys the ad and requests another, so the next one loads in the background.
 * DisplayInterstitial forwards to the instance, which shows the ad if it has loaded and runs the
 * caller's callback in either case. IsNowInterstitialShow goes up when an ad is shown and back
 * down when a new request starts or the ad closes.
 */
using UnityEngine;
using UserLibrary;
using System;
using GoogleMobileAds.Api;

public class AdMobManager : SingletonMonoBehaviour<AdMobManager>
{
    #region パブリック定数宣言

    /// <summary>クラスを呼び出したオブジェクト名</summary>
    public const string OBJECT_NAME = "admob";

    /// <summary>インタースティシャルの本番ID(AndroidOS)</summary>
    private const string INTERSTITIAL_ID_ANDROID = "ca-app-pub-0000000000000000/0000000000";

    /// <summary>インタースティシャルの本テストID</summary>
    private const string INTERSTITIAL_ID_TEST = "ca-app-pub-3940256099942544/1033173712";

    #endregion

    #region プライベートメンバー変数宣言

    /// <summary>AdMobの表示を行うか</summary>
    private bool IsProc = false;

    /// <summary>インタースティシャル広告本体</summary>
    private InterstitialAd _interstitial = null;

    /// <summary>表示後のメソッド呼び出し</summary>
    private Action callback = null;

    /// <summary>インタースティシャルが表示されているかどうか</summary>
    private bool IsNowInterstitialShow = false;
    #endregion

    #region プライベートメソッド宣言

    private void Awake()
    {
        // Runs the singleton base class's instance check before Start uses this object.
        CheckInstance();
    }

    private void Start()
    {
        CheckCanAdMob();
        RequestInterstitial();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    private void Initialize()
    {
        IsNowInterstitialShow = false;
    }

    /// <summary>
    /// AdMobの実行が可能か判定する
    /// </summary>
    private void CheckCanAdMob()
    {
        // IsProc always ends as true, so after Start both RequestInterstitial and
        // displayInterstitial go past their IsCheckProc guard.
        IsProc = false;
        IsProc = true;
    }

    /// <summary>
    /// AdMobの実行が可能かどうかを返す
    /// </summary>
    private bool IsCheckProc()
    {
        return IsProc;
    }

    #endregion

    #region パブリックメソッド宣言

    /// <summary>
    /// インタースティシャルを要求する
    /// </summary>
    public void RequestInterstitial()
    {
        //未初期化処理等が行われていなければ処理は行わない
        if (!IsCheckProc()) return;

        //現在の端末でインタースティシャルが配置されているか
        string unitId = GetInterstitialID();
        // An empty unit ID ends the request before any ad object is made; the shown
        // GetInterstitialID always returns the test unit constant.
        if (string.IsNullOrEmpty(unitId)) return;

        if (_interstitial != null) _interstitial.Destroy();//新たな読み込みを行う場合はDestroyしなければならない
        _interstitial = new InterstitialAd(unitId);

        //表示中フラグの初期化
        IsNowInterstitialShow = false;

        //インタースティシャルを閉じたとき、Destroyして次のインタースティシャルをロードしておく(Removeは不要)
        _interstitial.OnAdClosed += (object sender, EventArgs args) =>
        {
            // The closed ad is destroyed before RequestInterstitial builds a new InterstitialAd
            // and replaces the field.
            _interstitial.Destroy();
            RequestInterstitial();//念のためロードを行って、インタースティシャルが切れないようにしておく

            //表示中フラグを折る
            IsNowInterstitialShow = false;
        };

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        _interstitial.LoadAd(request);
    }

    /// <summary>
    /// インタースティシャルのIDを返す
    /// </summary>
    private string GetInterstitialID()
    {
        return INTERSTITIAL_ID_TEST;
    }

    /// <summary>
    /// インタースティシャルを表示する
    /// </summary>
    public static void DisplayInterstitial(Action _cb = null)
    {
        Instance.displayInterstitial(_cb);
    }

    /// <summary>
    /// ミニインタースティシャルが表示されてるかどうか
    /// </summary>
    public static bool IsNowInterstitialDisplay()
    {
        // Lets callers tell whether an ad is still on screen, because the callback passed to
        // DisplayInterstitial runs before the ad closes.
        return Instance.IsNowInterstitialShow;
    }

    /// <summary>
    /// インタースティシャルを表示する
    /// </summary>
    private void displayInterstitial(Action _cb = null)
    {
        //初期化処理が行われていなければ処理は行わない
        if (!IsCheckProc()) return;

        this.callback = _cb;
        // If the ad has not loaded yet, nothing is shown, but the callback still runs, so the
        // caller's flow carries on without an ad.
        if (_interstitial.IsLoaded())
        {
            //Loadが成功していた場合は表示を開始する
            //インタースティシャル表示中フラグを立てる
            IsNowInterstitialShow = true;
            // Show returns at once and the callback runs right after it, not when the ad is
            // closed.
            _interstitial.Show();

            //呼び出し元の指定メソッドを引数付きで引数分行う
            if (callback != null) callback();
        }
        else
        {
            //呼び出し元の指定メソッドを引数付きで引数分行う
            if (callback != null) callback();
        }
    }

    #endregion
}
