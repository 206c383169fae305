/*
 * Plays a Unity Ads rewarded video and grants hero points when it is watched to the end. ShowAds
 * checks readiness, disables the UI event system, resets the result flags, stores the success
 * action and passes HandleShowResult as the result callback. HandleShowResult records the outcome,
 * plays a sound effect with a localized system message and, on Finished, adds GetPointValue to
 * HeroPoint, runs the success action and autosaves. It then re-enables the event system.
 * IsAdsSuccess reports success only once playback has ended.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using static LocaleTextNames;

public class UnityAds : SingletonMonoBehaviour<UnityAds>
{
    /// <summary>クラスを呼び出したオブジェクト名</summary>
    public const string OBJECT_NAME = "UnityAdsObject";

    /// <summary>テストモードか</summary>
    private const bool TEST_MODE = true;

    /// <summary>AndroidのゲームID</summary>
    private const string ANDROID_GAME_ID = "YOUR_ANDROID_GAME_ID";

    /// <summary>iOSのゲームID</summary>
    private const string IOS_GAME_ID = "YOUR_IOS_GAME_ID";

    /// <summary>AndroidのアドID</summary>
    private const string ANDROID_ADS_ID = "rewardedVideo";

    /// <summary>iOSのアドID</summary>
    private const string IOS_ADS_ID = "rewardedVideo";

    /// <summary>初期化済みか</summary>
    private bool IsInit = false;

    /// <summary>Adsが流れている最中か</summary>
    private bool IsPlaying = false;

    /// <summary>Adsが流れ終わっているか</summary>
    private bool IsEnded = false;

    /// <summary>Adsが見終わったか</summary>
    private bool IsSuccess = false;

    /// <summary>Adsがスキップされたか</summary>
    private bool IsSkiped = false;

    /// <summary>Adsが失敗したか</summary>
    private bool IsFailed = false;

    /// <summary>広告成功時に行われる処理</summary>
    private System.Action SuccessAction = null;

    /// <summary>広告を見た時にもらえるポイント数</summary>
    [SerializeField]
    private int GetPointValue = 1;

    private string GetGameID()
    {
        return string.Empty;
    }

    private string GetPlacementID()
    {
        return string.Empty;
    }

    private void Awake()
    {
    }

    private void Start()
    {

    }

    /// <summary>
    /// 広告が見れる状態か
    /// </summary>
    private bool CanAdsShow()
    {
        // Showing needs IsInit set, no video already playing, and Advertisement.IsReady returning
        // true.
        if (!IsInit)
        {
            return false;
        }

        if (IsPlaying)
        {
            return false;
        }

        return Advertisement.IsReady();
    }

    /// <summary>
    /// 広告を開始する
    /// </summary>
    /// <param name="_successAction">広告成功時に行われるメソッド</param>
    public void ShowAds(System.Action _successAction = null)
    {
        if (!CanAdsShow())
        {
            // When no ad can play, the player gets the cancel sound and the "not loaded" message,
            // and no state changes.
            ShowSystemMessage(SingletonMonoBehaviour<SeList>.Instance.CanselSe.GetName(), GetLocaleText(eText_Etc.UnityNetNotLoad));
            return;
        }

        // Input is blocked for the whole video and only re-enabled in HandleShowResult, so it
        // stays off until the ad reports a result.
        SingletonMonoBehaviour<UIManager>.Instance.EventSystemDisable();
        InitShowBefore();
        SuccessAction = _successAction;
        // The outcome comes back through resultCallback, so the work after the video happens in
        // HandleShowResult and not here.
        ShowOptions options = new ShowOptions() { resultCallback = HandleShowResult };
        Advertisement.Show(GetPlacementID(), options);
    }

    /// <summary>
    /// 再生の前の初期化
    /// </summary>
    public void InitShowBefore()
    {
        IsPlaying = true;
        IsEnded = false;
        IsSuccess = false;
        IsSkiped = false;
        IsFailed = false;
    }

    /// <summary>
    /// 広告消化後に実行するメソッド
    /// </summary>
    /// <param name="_result"></param>
    private void HandleShowResult(ShowResult _result)
    {
        // The flags are set before the switch, so IsAdsSuccess already returns true while
        // SuccessAction runs in the Finished case.
        IsPlaying = false;
        IsEnded = true;
        switch (_result)
        {
            case ShowResult.Finished:
                OriginalGameData ogd = SingletonMonoBehaviour<OriginalGameData>.Instance;
                //広告視聴完了を記録して、ヒーローポイントを付与
                IsSuccess = true;
                ShowSystemMessage(SingletonMonoBehaviour<SeList>.Instance.ButtonDefault.GetName(), GetLocaleText(eText_Etc.UnityNetSuccess));
                // Points are added before the success action and the autosave, so the save
                // includes them.
                ogd.HeroPoint += GetPointValue;
                //広告成功時に設定されたメソッドを呼び出す
                if (SuccessAction != null) SuccessAction();
                // Autosaves to the OverWrite8 slot after the success action, so anything the
                // action changed is saved too.
                ogd.ProcAutoSave(eSaveDataSlot.OverWrite8, eAutoSaveType.UnityNetSuccess);
                break;
            case ShowResult.Skipped:
                //広告スキップを記録して、失敗時のメッセージを出す
                IsSkiped = true;
                ShowSystemMessage(SingletonMonoBehaviour<SeList>.Instance.CanselSe.GetName(), GetLocaleText(eText_Etc.UnityNetSkip));
                break;
            case ShowResult.Failed:
                //広告失敗を記録して、失敗時のメッセージを出す
                IsFailed = true;
                ShowSystemMessage(SingletonMonoBehaviour<SeList>.Instance.CanselSe.GetName(), GetLocaleText(eText_Etc.UnityNetFail));
                break;
        }
        // Runs after every result, undoing the EventSystemDisable done in ShowAds.
        SingletonMonoBehaviour<UIManager>.Instance.EventSystemEnable();
    }

    /// <summary>
    /// LocaleTextNamesから取ったメッセージを出す
    /// </summary>
    /// <param name="_seName">鳴らしたいSE名</param>
    /// <param name="_str">メッセージ</param>
    private void ShowSystemMessage(string _seName, string _str)
    {
        SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.SetSystemMessage(false, _str, true, 0f, 0, -1);
        // Plays the sound effect immediately, alongside the system message.
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(_seName, 0f);
    }

    /// <summary>
    /// 広告を見終わっているか
    /// </summary>
    public bool IsAdsSuccess()
    {
        // For example, during playback this returns false, and after a Skipped result IsEnded is
        // true but IsSuccess is false, so it still returns false.
        if (IsPlaying) return false;
        if (!IsEnded) return false;
        return IsSuccess;
    }
}
