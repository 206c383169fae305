using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タイトルシーン
/// タップか A キーでゲームを始める (セーブのマップ、無ければ開始マップ)
/// </summary>
public class TitleScene : BaseScene {

	const int	EX_INT_LEN = 0;
	const int	EX_FLOAT_LEN = 0;
	const int	EX_STR_LEN = 0;
	const int	EX_IS_LEN = 2;

	const int	IS_LOAD_AFTER = 0;	// ロード後の初期設定が済んだ
	const int	IS_GAME_START = 1;	// ゲーム開始を受け付けた

	const float	FADE_OUT_TIME = 0.5f;	// 画面を明ける時間

	void Awake(){
		sceneKind = UserScene.eSceneKind.Title;
		base.Init();
		InitEx( EX_INT_LEN , EX_FLOAT_LEN , EX_STR_LEN , EX_IS_LEN );
	}

	void Start () {
		base.Start();
	}

	/// <summary> シーンのロードが終わった後の初期設定 </summary>
	/// <param name="_isFadeOut"> 画面を明けるか </param>
	public void LoadAfterInitSetting( bool _isFadeOut ) {
		isEx[IS_LOAD_AFTER] = true;
		isEx[IS_GAME_START] = false;
		if( _isFadeOut ) {
			Evt.FadeOut( FADE_OUT_TIME );
		}
	}

	void Update () {
		if( IsSceneChange() || !isEx[IS_LOAD_AFTER] || isEx[IS_GAME_START] ) {
			return;
		}
		OnSceneChangeAfter();
		// デバッグ画面を開いている間は止まる (FieldScene と同じ)
		if( DebugController.Instance.IsCheckDebugProc() ) {
			return;
		}

		if( TouchManager.Instance.GetTouch( TouchManager.eTouchState.Clicked )
		||	HardKeyManager.Instance.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) ) {
			GameStart();
		}
	}

	/// <summary> ゲーム開始 (フィールドへ) </summary>
	void GameStart() {
		isEx[IS_GAME_START] = true;
		UIManager.Instance.EventSystemDisable();

		LoadingManager		loadManager = SingletonMonoBehaviour<LoadingManager>.Instance;
		loadManager.InitAction( true , false );
		loadManager.SetAction( ChangeFieldScene , 1 );
		loadManager.LoadStart();
	}

	/// <summary> フィールドシーンを読み込み、マップを読み込む </summary>
	IEnumerator<float> ChangeFieldScene() {
		SceneChangeManager	m_change = SingletonMonoBehaviour<SceneChangeManager>.Instance;
		m_change.IsNowSceneChange = true;

		IEnumerator<float>	m_scene = m_change.ChangeSceneAsync_2( eSceneName.FieldScene );
		while( m_scene.MoveNext() ) {
			yield return m_scene.Current;
		}
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

		// フィールドが出来るまで待つ
		FieldScene		m_field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		while( m_field == null ) {
			yield return -1f;
			m_field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		}

		// セーブのマップ (無ければ InitScene の開始マップ)
		IEnumerator<float>	m_map = m_field.LoadingMapData( SingletonMonoBehaviour<OriginalGameData>.Instance.UserMapID, true );
		while( m_map.MoveNext() ) {
			yield return m_map.Current;
		}

		m_change.IsNowSceneChange = false;
	}
}
