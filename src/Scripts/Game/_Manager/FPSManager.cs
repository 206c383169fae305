using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// FPS 管理用クラス.
/// </summary>
[DisallowMultipleComponent]
public class FPSManager : SingletonMonoBehaviour< FPSManager >
{
	/// <summary>
	/// FPS を表示するかどうか.
	/// </summary>
	[SerializeField]
	public bool IsFpsShow;
	/// <summary>
	/// FPS のテキスト.
	/// </summary>
	[SerializeField]
	private Text FpsText;
	
	
	
	// FrameRate の同期タイプ(enum)
	public enum eSyncType
	{
		NonSync,
		Sync,
		HalfSync,
	}
	
	
	/// <summary>
	/// FPS の計測を行うかどうか.
	/// </summary>
	[SerializeField]
	[Tooltip("FPSの計測を行うかどうかの判定です。")]
	private bool	isEnable = true;
	
	/// <summary>
	/// FPS の計測を行うかどうか.
	/// </summary>
	public bool IsEnable
	{
		get { return isEnable; }
		set { isEnable = value; }
	}
	
	
	
	
	/// <summary>
	/// FrameRate の同期の設定.
	/// </summary>
	[SerializeField]
	[ContextMenuItem( "Update", "UpdateFrameRateSyncCount" )]
	[Tooltip("FrameRateの同期設定を選択してください。\nNonSync：設定したFPS値を使用\nSync：ディスプレイの更新に合わせる（60FPS？）\nHalfSync：ディスプレイの更新の半分の値を使用（30FPS？）\nプレイ中に値を変更した場合は、\n右クリックから Update を選択してください。")]
	private FPSManager.eSyncType frameRateSyncType = FPSManager.eSyncType.Sync;
	
	/// <summary>
	/// FrameRate の同期の設定 の取得と設定.
	/// </summary>
	public FPSManager.eSyncType FrameRateSyncType
	{
		get { return frameRateSyncType; }
		set { frameRateSyncType = value; }
	}
	
	/// <summary>
	/// QualitySettings に同期の設定を反映する.
	/// </summary>
	public void	UpdateFrameRateSyncCount()
	{
		// UnityEditor の Quality タグからも変更が見れるように代入処理を行っている.
		QualitySettings.vSyncCount = ( int )FrameRateSyncType;
	}




	/// <summary>
	/// FrameRate の目標値.
	/// </summary>
	[SerializeField]
	[Range( 1, 240 )]
	[ContextMenuItem( "Update", "UpdateTargetFrameRate" )]
	[Tooltip("FPSの目標値を設定してください。\nFrameRateSyncType が NonSync 以外の時は使用されません。\nプレイ中に値を変更した場合は、\n右クリックから Update を選択してください。")]
	private int targetFrameRate = 30;
	
	/// <summary>
	/// FrameRate の目標値 の取得と設定.
	/// </summary>
	public int TargetFrameRate
	{
		get { return targetFrameRate; }
		set { targetFrameRate = value; }
	}
	
	/// <summary>
	/// Application に同期の設定を反映する.
	/// </summary>
	private void UpdateTargetFrameRate()
	{
		// FrameRate が設定できる条件下でのみ実行する.
		if ( FrameRateSyncType == FPSManager.eSyncType.NonSync )
		{
			// UnityEditor の Time （とりあえず Game ）タグからも変更が見れるように代入処理を行っている.
			Application.targetFrameRate = TargetFrameRate;
		}
	}



	/// <summary>
	/// ゲームのスピード.
	/// </summary>
	[SerializeField]
	[Range( 0.0f, 1.0f )]
	[ContextMenuItem( "Update", "UpdateTimeScale" )]
	[Tooltip("ゲームスピードを設定してください。\n1.0が等速で、値を下げるとゲームがスローになっていきます。\nプレイ中に値を変更した場合は、\n右クリックから Update を選択してください。")]
	private float gameSpeed = 1.0f;
	
	/// <summary>
	/// ゲームのスピード の取得と設定.
	/// </summary>
	public float GameSpeed
	{
		get { return gameSpeed; }
		private set { gameSpeed = value; }
	}
	
	/// <summary>
	/// ゲームのスピードに同期の設定を反映する.
	/// </summary>
	private void UpdateTimeScale()
	{
		// UnityEditor の Time （とりあえず Game ）タグからも変更が見れるように代入処理を行っている.
		Time.timeScale = GameSpeed;
	}



	/// <summary>
	/// FPS の計測に必要な変数.
	/// </summary>
	private int		FrameCount { get; set; }
	private float	NextTime { get; set; }
	
	/// <summary>
	/// 現在のゲームの経過時間.
	/// </summary>
	public float Duration { get; set; }




	void Awake()
	{
		// 重複だったら Destroy () をして return をする.
		CheckInstance();
		
		// FrameRate を ON にし、Quality Info の項目に反映させる.
		// 具体的に言えば、60 か 30 の値を選択することができます.
		FrameRateSyncType = FPSManager.eSyncType.Sync;
		UpdateFrameRateSyncCount();
		
		// targetFrameRate をきちんと更新しておく.
		UpdateTargetFrameRate();
		
		// gameSpeed をきちんと更新しておく.
		UpdateTimeScale();
		
		// FPS の計測に使用する変数の初期化を行う.
		FrameCount		= 0;	// 現在の
		NextTime		= Time.realtimeSinceStartup + 1.0f;	// 次の秒時間
		
		// ゲームの経過時間を初期化する.
		Duration = 0.0f;
	}

	void Update()
	{
		// ゲーム開始からの時間をカウントする.
		Duration += Time.deltaTime;
		
		// fpsの計測処理.
		if ( !IsEnable )
		{
			return;
		}
		
		FrameCount++;
		
		if ( Time.realtimeSinceStartup >= NextTime )
		{
			if ( IsFpsShow == true )
			{
				FpsText.text = "FPS : " + FrameCount;
			}
			else
			{
				FpsText.text = string.Empty;
			}
			FrameCount = 0;
			NextTime++;
		}
	}
	
	
	
	/// <summary>
	/// FrameRate の目標値を変更する.
	/// </summary>
	/// <param name="_value">変更したい値</param>
	public void ChangeTargetFrameRate( int _value )
	{
		TargetFrameRate = _value;
		UpdateTargetFrameRate();
	}
	
	/// <summary>
	/// ゲームのスピードを変更する.
	/// </summary>
	/// <param name="_value">変更したい値</param>
	public void ChangeTimeScale( float _value )
	{
		GameSpeed = _value;
		UpdateTimeScale();
	}
}
