/*
 * Boot scene that prepares the game and then hands over to the title scene. `Awake` reserves one
 * extended int as the turn state, and `Update` runs a two-turn state machine. The start turn gives
 * `ChangeTitleSceneAsync` to `LoadingManager` as a step enumerator, together with an expected step
 * total, and then idles. That enumerator sets the locale, creates persistent managers, loads data
 * tables and images, and initialises and loads save data. It then changes to the title scene,
 * waits until `TitleScene` exists and passes control to it. Most steps increment `NowProcCount`
 * and yield -1, so the loader advances one step per call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UserLibrary;

public class InitScene : BaseScene {

	/// <summary>
	/// These lengths size the extended arrays through `InitEx`: one int slot and no floats, strings
	/// or bools.
	/// </summary>
	const int	EX_INT_LEN = 1;
	const int	EX_FLOAT_LEN = 0;
	const int	EX_STR_LEN = 0;
	const int	EX_IS_LEN = 0;

	/// <summary>
	/// Index into `exData`; it must stay below `EX_INT_LEN`.
	/// </summary>
	const int	I_TURN_STATE = 0;

	[SerializeField]
	int		startMapID = -1;
	public int StartMapID { get { return startMapID; } set { this.startMapID = value; } }

	/// <summary>
	/// The order matters: `InitEx` must allocate the arrays before `Init` writes into them.
	/// </summary>
	void Awake(){
		// 拡張データ宣言
		base.Init();
		InitEx( EX_INT_LEN , EX_FLOAT_LEN , EX_STR_LEN , EX_IS_LEN );
		Init();
	}


	// 初期化関数
	// 仕訳とかをとりあえず
	void Init(){
		// シーン内汎用変数初期化
		for ( int ii = 0; ii < EX_INT_LEN ; ii++ ) {
			exData[ii] = 0;
		}
		for ( int ii = 0; ii < EX_FLOAT_LEN ; ii++ ) {
			exDataf[ii] = 0;
		}
		for ( int ii = 0; ii < EX_IS_LEN ; ii++ ) {
			isEx[ii] = false;
		}

		// Starting at 0 selects `TURN_START`, so loading begins on the first `Update`.
		exData[I_TURN_STATE] = 0;
	}

	void Start () {
		base.Start();
	}

	void Update () {
		// Nothing runs while a scene change is in progress.
		if( IsSceneChange() ) {
			return;
		}
		// If a handler returns false, `continue` re-runs the switch in the same frame, so a
		// handler could change turn and fall straight into the next one. Both handlers return
		// true, so exactly one runs per frame. An unknown state hits no case and breaks out.
		while( true ) {
			switch( exData[I_TURN_STATE] ) {
				case InitSceneHeader.ISH.TURN_START:
					if( !TurnStart() ) {
						continue;
					}
					break;
				case InitSceneHeader.ISH.TURN_LOAD_NOW:
					if( !TurnLoad() ) {
						continue;
					}
					break;
			}
			break;
		}
	}

	void ChangeTurn( int _turn ) {
		exData[I_TURN_STATE] = _turn;
	}

	/// <summary>
	/// Runs once: it queues the loading enumerator and moves on, so the load is not started a
	/// second time on later frames.
	/// </summary>
	bool TurnStart() {
		LoadData();
		ChangeTurn( InitSceneHeader.ISH.TURN_LOAD_NOW );
		return true;
	}

	/// <summary>
	/// Idles each frame while `LoadingManager` drives the enumerator; the scene is left from inside
	/// that enumerator.
	/// </summary>
	bool TurnLoad() {
		return true;
	}


	// とるものとるとき
	void LoadData() {
		// ロード
		int			iNum;
		LoadingManager		loadManager = SingletonMonoBehaviour<LoadingManager>.Instance;

		// コールバック処理
		iNum = 9;	//バージョンによって数変化するのでここですよ
		loadManager.InitAction( true , false );
		loadManager.SetAction( ChangeTitleSceneAsync , 23 + iNum + 1 );
		loadManager.LoadStart( -1 , -1 );
	}

	/// <summary>
	/// Each table is read by running the "ev_data" event with the file name, then the progress
	/// count is advanced.
	/// </summary>
	void LoadDataList( string _fileName ) {
		SetEventer( "ev_data", _fileName );
		IsPlayAllEvent();
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
	}

	/// <summary>
	/// The thirteen tables load in this fixed order, one per step, and the talk-character images
	/// load as one extra step through a different event.
	/// </summary>
	IEnumerator<float> LoadDataList() {
		LoadDataList( "SKILL_DATA" );
		yield return -1;
		LoadDataList( "SKILL_EF_DATA" );
		yield return -1;
		LoadDataList( "SKILL_FLAG_DATA" );
		yield return -1;
		LoadDataList( "SKILL_EX_TALK_DATA" );
		yield return -1;
		LoadDataList( "CHARA_DATA" );
		yield return -1;
		LoadDataList( "ITEM_DATA" );
		yield return -1;
		LoadDataList( "WEAPON_DATA" );
		yield return -1;
		LoadDataList( "ENEMY_DATA" );
		yield return -1;
		LoadDataList( "EXP_DATA" );
		yield return -1;
		LoadDataList( "CHAPTER_BIG_DATA" );
		yield return -1;
		LoadDataList( "CHAPTER_SMALL_DATA" );
		yield return -1;
		LoadDataList( "GROW_DATA" );
		yield return -1;
		LoadDataList( "TIPS_DATA" );
		yield return -1;

		// emotion load
		SetEventer( "ev_talk_c", "TALK_CHARA_IMAGE" );
		IsPlayAllEvent();
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

		yield return -1;
	}

	/// <summary>
	/// Each image kind is one progress step.
	/// </summary>
	void LoadImage( int _kind ) {
		SingletonMonoBehaviour<OriginalTexture>.Instance.LoadResourceImageData( _kind );
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
	}

	IEnumerator<float> LoadImage() {
		LoadImage( 0 );
		yield return -1;
		LoadImage( 4 );
		yield return -1;
		LoadImage( 5 );
		yield return -1;
		LoadImage( 6 );
		yield return -1;
	}

	/// <summary>
	/// Creates the named persistent object of type T and counts it as one step.
	/// </summary>
	void LoadDontDestoryObject<T>( string _name , eDontDestoryCreator _e ) where T : MonoBehaviour{
		SingletonMonoBehaviour<DontDestoryCreator>.Instance.CreateObject<T>( _name, _e, false );
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
	}

	/// <summary>
	/// The audio manager is created first, then the texture, battle, scene data and ad objects,
	/// each as its own step.
	/// </summary>
	IEnumerator<float> LoadDontDestoryObject() {
		// 音再生モジュール
		LoadDontDestoryObject<AudioManager>( "AudioManager", eDontDestoryCreator.Manager );
		yield return -1;
		// テクスチャもろもろ
		LoadDontDestoryObject<OriginalTexture>( "TextureManager", eDontDestoryCreator.Manager );
		yield return -1;
		// バトルマネージャ
		LoadDontDestoryObject<BattleEventerManager>( "BattleEventerManager", eDontDestoryCreator.Manager );
		yield return -1;
		// シーン遷移データ保持
		LoadDontDestoryObject<SceneChangeDataHold>( "SceneChangeDataHold", eDontDestoryCreator.Manager );
		yield return -1;
		LoadDontDestoryObject<AdMobManager>( "admob", eDontDestoryCreator.Library );
		yield return -1;
		LoadDontDestoryObject<UnityAds>( "UnityAdsObject", eDontDestoryCreator.Manager );
		yield return -1;
	}

	IEnumerator<float> ChangeTitleSceneAsync() {
		// まずはじめに言語設定
		SingletonMonoBehaviour<LocaleManager>.Instance.InitSetting();
		LocaleManager.NowSceneAllUpdate( SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language );

		// プロセスカウンタをすすめます
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1;

		// ロードにかかる
		IEnumerator<float>	m_objCreator = LoadDontDestoryObject();
		// Passing each inner value up lets the loader step through the nested enumerator one yield
		// at a time.
		while( m_objCreator.MoveNext() ) {
			yield return m_objCreator.Current;
		}
		yield return -1;

		HardKeyManager		m_hk = SingletonMonoBehaviour<HardKeyManager>.Instance;
		// When no hardware key device is detected, hardware key processing is switched off.
		if (!m_hk.IsCheckHardKeyDevice()) { m_hk.IsProc = false; }

		OriginalGameData	m_dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
		IEnumerator<float>	m_dataList = LoadDataList();
		while( m_dataList.MoveNext() ) {
			yield return m_dataList.Current;
		}
		yield return -1;

		IEnumerator<float>	m_image = LoadImage();
		while( m_image.MoveNext() ) {
			yield return m_image.Current;
		}
		yield return -1;

		// Save data is initialised before either load below.
		m_dt.SaveDataInit( true );
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1;

		// セーブデータのロード枠の作成
		// ①オートセーブのロード
		m_dt.SaveGameData( false, 0, 0 );
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		// System save writes are enabled only after the auto-save slot has been loaded.
		OriginalGameData.SystemSaveDataWriteOK = true;
		yield return -1;

		// ②共有セーブデータのロード
		m_dt.SaveGameData( false, 1, 12 );
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1;

		// ロード---------------------------------------
		// プレミアムチェック
		if( !m_dt.IsPremium() ) {
		}

		// 音にフラグを割り当てる
		m_dt.UpdateSysBgm();
		m_dt.UpdateSysSe();
		m_dt.UpdateFpsLow();
		LocalNotification.NotificationOK();

		// パネル壊れ対策
		PanelBugProc();

		SceneChangeManager	m_change = SingletonMonoBehaviour<SceneChangeManager>.Instance;
		// The scene change is forwarded step by step, like the other nested enumerators.
		IEnumerator<float>	m_scene = m_change.ChangeSceneAsync( eSceneName.TitleScene );
		while( m_scene.MoveNext() ) {
				yield return m_scene.Current;
		}
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1;

		// たいとるのらーどがくるまでから回し
		TitleScene		m_title = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>( UserScene.eSceneKind.Title );
		// Polls once per step until the title scene has registered, then hands it the loaded state
		// through `LoadAfterInitSetting(true)`.
		while( m_title == null ) {
			yield return -1;
			m_title = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>( UserScene.eSceneKind.Title );
		}
		// TitleSceneにロードは終了してるから貰う！
		m_title.LoadAfterInitSetting( true );
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
		yield return -1;

		// Only when no map is stored does the inspector value become the start map.
		if( m_dt.UserMapID == -1 ) {
			m_dt.UserMapID = StartMapID;
		}
	}

	/// <summary>
	/// Resets the panels through `InitPanel` when event flag 125 is clear while `GetPanel(4)`
	/// returns true.
	/// </summary>
	void PanelBugProc() {
		OriginalGameData			m_dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
		UserLibrary.GEvent			m_evt = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
		if( !m_evt.CheckFlag( 125 ) && m_dt.GetPanel( 4 ) ) {
			m_dt.InitPanel();
		}
	}
}
