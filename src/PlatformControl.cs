/*
 * Bridges Unity and the native ad SDK. SDKCallBack maps a numeric code to an ad type and sends it
 * to the current Android activity. Native replies arrive through AndroidCallUnity or IOSCallBack
 * and go to the sdkCallBack or nativeCallBack delegates. Reward requests are limited by a
 * 15-second cooldown kept in adTime and the static isVideoPlay flag.
 */
using UnityEngine;
using System;

public class PlatformControl : MonoBehaviour
{
    public ADSDKDelegate sdkCallBack; //广告回调
    public NATIVESDKDelegate nativeCallBack; //原生回调
    public static int GuideValue = -1;
    public static string channel;

    private float adTime;
    private static bool isVideoPlay; //是否视频已被播放过

    public static PlatformControl Instance { get; private set; }

    /// <summary>
    /// Any later copy is destroyed immediately, so Instance stays the first one, which is kept
    /// across scene loads.
    /// </summary>
    private void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        UnityCallAndroid(ADTYPE.CHANNEL);
        adTime = Time.time;
        // Setting the flag lets the first reward request through without waiting for the cooldown.
        isVideoPlay = true;
    }

    //回调
    public delegate void ADSDKDelegate(bool result);
    /// <summary>
    /// No-op handler matching ADSDKDelegate, usable when a caller needs no result.
    /// </summary>
    public void nullCallBack(bool result) { }

    public delegate void NATIVESDKDelegate(string result);

    /// <summary>
    /// 获取安卓类的方法
    /// </summary>
    /// 
    public AndroidJavaObject GetAndroidObject()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo;
    }

    /// <summary>
    /// 调用SDK
    /// </summary>
    /// <param name="args"></param>
    public void SDKCallBack(params object[] args)
    {
        // Only args[0] is read, and it must be a boxed int; zero matches no branch and sends
        // nothing.
        if ((int)args[0] == 999)
            UnityCallAndroid(ADTYPE.BANNER);
        else if ((int)args[0] == 100)
            UnityCallAndroid(ADTYPE.NATIVE);
        else if ((int)args[0] == 200)
            UnityCallAndroid(ADTYPE.NATIVECLICK);
        else if ((int)args[0] < 0)
        {
            if (channel != "agg")
            {
                // For example, a success at t=100 followed by a request at t=110 sends NONE, while
                // a request at t=116 sends REWARD. The agg channel skips this check.
                if (Time.time - adTime >= 15 || isVideoPlay)
                {
                    isVideoPlay = true;
                    UnityCallAndroid(ADTYPE.REWARD);
                }
                else
                    UnityCallAndroid(ADTYPE.NONE);
            }
            else
                UnityCallAndroid(ADTYPE.REWARD);
        }
        else if ((int)args[0] > 0)
        {
            if ((int)args[0] == 666)
                UnityCallAndroid(ADTYPE.FULLSCREEN);
            else
                UnityCallAndroid(ADTYPE.INTER);
        }
    }

    /// <summary>
    /// Unity调用安卓方法
    /// </summary>
    /// <param name="args"></param>
    public void UnityCallAndroid(params object[] args)
    {
        GetAndroidObject().Call("UnityCallAndroid", args[0].ToString());
    }

    /// <summary>
    /// 安卓回调Unity
    /// </summary>
    /// <param name="value"></param>
    public void AndroidCallUnity(string value)
    {
        // The text before the first underscore selects the branch; the channel case needs a second
        // token.
        string[] values = value.Split('_');
        switch (values[0])
        {
            case "channel":
                channel = values[1];
                break;
            case "CLICK":
                nativeCallBack(value);
                break;
            case "1":
                sdkCallBack(true);
                // Clearing the flag and stamping adTime starts the cooldown checked in
                // SDKCallBack.
                if (isVideoPlay)
                {
                    isVideoPlay = false;
                    adTime = Time.time;
                }
                break;
            case "0":
                sdkCallBack(false);
                // Failure clears the flag but leaves adTime unchanged, so the cooldown still
                // counts from the last success.
                if (isVideoPlay)
                {
                    isVideoPlay = false;
                }
                break;
            case "2": //原生弹窗结算页
                nativeCallBack(value);
                break;
            default:
                nativeCallBack(value);
                break;
        }
    }

    public void IOSCallBack(string value)
    {
        string[] values = value.Split(',');
        // The second comma-separated field must parse as an int; values other than 1 or 0 invoke
        // no callback.
        int result = int.Parse(values[1]);
        if (result == 1)
        {
            sdkCallBack(true);
        }
        else if (result == 0)
        {
            sdkCallBack(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
