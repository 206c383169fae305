/*
 * Drives the menu as a small state machine kept in BaseScene's exData and isEx slots. The top page
 * returns to the field or opens the config page. On the config page, the title-return confirmation
 * and the language selection take over input while they are open. Update does nothing during a
 * scene change or load and otherwise acts on the current page. Leaving goes through
 * SetChangeScene, which hands ChangeScene to the LoadingManager; that coroutine loads the field or
 * title scene, waits for it to exist, then restores the field or clears data for the title.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CreativeSpore.RpgMapEditor;
using MenuSceneHeader;
using ResourceHedaer;

/// <summary>
/// メニューシーン
/// トップ : 戻るでフィールドへ、コンフィグボタンでコンフィグへ
/// コンフィグ : 音量・透明度のスライダー、言語選択、タイトルへ戻る (コンフィグを出る時に設定をシステムセーブ)
/// </summary>
public class MenuScene : BaseScene {

	/// <summary>
	/// These are the slot counts for InitEx: three ints and three bools, matching the I_ and IS_
	/// indices below.
	/// </summary>
	const int	EX_INT_LEN = 3;
	const int	EX_FLOAT_LEN = 0;
	const int	EX_STR_LEN = 0;
	const int	EX_IS_LEN = 3;

	const int	I_TURN_STATE = 0;
	const int	I_CHANGE_SCENE_KIND = 1;	// 切り替え先のシーン
	const int	I_LANGUAGE_CHECK = 2;		// 確認中の言語 (-1 で確認なし)

	const int	IS_LOADING = 0;			// シーン切り替え中
	const int	IS_TITLE_CHECK = 1;		// タイトルへ戻る確認中
	const int	IS_LANGUAGE_SELECT = 2;	// 言語選択中

	/// <summary> コンフィグの言語ボタンの選択番号 (言語選択のボタンは eLocaleLanguage の値) </summary>
	public const int	HK_CONFIG_LANGUAGE = 4;

	/// <summary> 言語ごとの確認の文 (eLocaleLanguage 順) </summary>
	static readonly int[]	LANGUAGE_CHECK_ID = { LocaleTextNames.LAN_JPN_CHECK_ID, LocaleTextNames.LAN_EN_CHECK_ID, LocaleTextNames.LAN_CN_CHECK_ID, LocaleTextNames.LAN_TW_CHECK_ID };

	/// <summary> トップページ </summary>
	[SerializeField]
	GameObject	topPage;

	/// <summary> コンフィグページ </summary>
	[SerializeField]
	GameObject	configPage;

	/// <summary> スライダーの処理 </summary>
	[SerializeField]
	MenuSliderMethod	sliderMethod;

	void Awake(){
		sceneKind = UserScene.eSceneKind.Menu;
		base.Init();
		InitEx( EX_INT_LEN , EX_FLOAT_LEN , EX_STR_LEN , EX_IS_LEN );
		exData[I_TURN_STATE] = MSH.TURN_TOP;
	}

	void Start () {
		base.Start();
	}

	// ---------------------------------------

	/// <summary> シーン切り替え後の UI の初期設定 </summary>
	public void UIInitSetting() {
		OriginalGameData	dt = SingletonMonoBehaviour<OriginalGameData>.Instance;

		// スライダーに今の設定を入れてから処理をつなぐ
		SetSlider( MSH.CONFIG_BGM_SLIDER_PATH, dt.SysBgmVol, sliderMethod.BgmVolumeChange );
		SetSlider( MSH.CONFIG_SE_SLIDER_PATH, dt.SysSeVol, sliderMethod.SeVolumeChange );
		SetSlider( MSH.DC_MAP_ALPHA, dt.SysMapAlpha, sliderMethod.MiniMapAlphaChange );
		SetSlider( MSH.DC_PAD_ALPHA, dt.SysPadAlpha, sliderMethod.PadAlphaChange );

		SetTitleCheck( false );
		SetLanguageSelect( false );
		ChangeTurn( MSH.TURN_TOP );
		UIManager.Instance.InitButton();
	}

	/// <summary> パーティのアニメーションを登録 (メニューには出さない) </summary>
	public void SetAnimationList( DirectionalAnimation _anim ) {
	}

	/// <summary>
	/// The saved value is set before the listener is added, so filling in the slider does not call
	/// the change handler.
	/// </summary>
	void SetSlider( string _path, float _value, UnityAction<float> _action ) {
		Slider	m_slider = configPage.transform.Find( _path ).GetComponent<Slider>();
		m_slider.value = _value;
		m_slider.onValueChanged.AddListener( _action );
	}

	// ---------------------------------------

	void Update () {
		// No input is handled while a scene change runs or while SetChangeScene has set
		// isEx[IS_LOADING].
		if( IsSceneChange() || isEx[IS_LOADING] ) {
			return;
		}
		OnSceneChangeAfter();

		switch( exData[I_TURN_STATE] ) {
			case MSH.TURN_TOP:		TurnTop();		break;
			case MSH.TURN_CONFIG:	TurnConfig();	break;
		}
	}

	/// <summary> ページの切り替え </summary>
	void ChangeTurn( int _turn ) {
		exData[I_TURN_STATE] = _turn;
		topPage.SetActive( _turn == MSH.TURN_TOP );
		configPage.SetActive( _turn == MSH.TURN_CONFIG );
	}

	/// <summary> トップ </summary>
	void TurnTop() {
		UIManager			ui = UIManager.Instance;
		UserUI.eButtonUniquType	m_unique = ui.GetButtonEventUnique();
		int					m_select = ui.GetButtonEventSelect();

		if( m_unique == UserUI.eButtonUniquType.Back || HardKeyManager.Instance.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) ) {
			SetChangeScene( UserScene.eSceneKind.Field );
			return;
		}
		if( m_select == MSH.HK_TOP_BUTTON_CON ) {
			ChangeTurn( MSH.TURN_CONFIG );
		}
	}

	/// <summary> コンフィグ </summary>
	void TurnConfig() {
		UIManager			ui = UIManager.Instance;
		HardKeyManager		hardKey = HardKeyManager.Instance;
		OriginalGameData	dt = SingletonMonoBehaviour<OriginalGameData>.Instance;

		// タイトルへ戻る確認
		if( isEx[IS_TITLE_CHECK] ) {
			// The title confirmation comes before anything else on the config page. B counts as No
			// and delays further key input.
			bool	m_isYes = false;
			bool	m_isCheck = false;
			if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) ) {
				m_isCheck = true;
				m_isYes = false;
				hardKey.SetInputKeyDelay();
			}
			if( m_isCheck || ui.IsButtonEventYesNo( ref m_isYes ) ) {
				if( m_isYes ) {
					// Yes saves with the same arguments used when leaving the config page, then
					// starts the change to the title.
					dt.SaveGameData( true, 0, 0 );
					SetChangeScene( UserScene.eSceneKind.Title );
				}
				else {
					SetTitleCheck( false );
				}
			}
			return;
		}
		if( isEx[IS_LANGUAGE_SELECT] ) {
			TurnLanguage();
			return;
		}

		UserUI.eButtonUniquType	m_unique = ui.GetButtonEventUnique();
		int					m_select = ui.GetButtonEventSelect();

		if( m_unique == UserUI.eButtonUniquType.Back || hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) ) {
			// Leaving the config page by Back or B saves with SaveGameData before the top page is
			// shown.
			dt.SaveGameData( true, 0, 0 );
			ChangeTurn( MSH.TURN_TOP );
			return;
		}
		if( m_select == MSH.HK_CONFIG_TITLE_BACK ) {
			SetTitleCheck( true );
		}
		// HK_CONFIG_LANGUAGE is 4, outside the 0 to 3 range the language page uses for its
		// buttons.
		if( m_select == HK_CONFIG_LANGUAGE ) {
			SetLanguageSelect( true );
		}
	}

	/// <summary> 言語選択 : 言語を選ぶと確認、はいで進行を保存して言語を変える </summary>
	void TurnLanguage() {
		UIManager			ui = UIManager.Instance;
		HardKeyManager		hardKey = HardKeyManager.Instance;
		UserUI.eButtonUniquType	m_unique = ui.GetButtonEventUnique();
		int					m_select = ui.GetButtonEventSelect();
		bool				m_isB = hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down );

		// 言語を変える確認
		if( exData[I_LANGUAGE_CHECK] >= 0 ) {
			bool	m_isYes = false;
			if( m_isB ) {
				hardKey.SetInputKeyDelay();
				SetLanguageCheck( -1 );
			}
			else if( ui.IsButtonEventYesNo( ref m_isYes ) ) {
				if( m_isYes ) {
					SingletonMonoBehaviour<OriginalGameData>.Instance.SaveGameData( true, 1, 12 );
					SingletonMonoBehaviour<LocaleManager>.Instance.ChangeLanguage( (eLocaleLanguage)exData[I_LANGUAGE_CHECK] );
					LoadDataString();
					SetLanguageSelect( false );
				}
				else {
					SetLanguageCheck( -1 );
				}
			}
			return;
		}

		if( m_unique == UserUI.eButtonUniquType.Back || m_isB ) {
			SetLanguageSelect( false );
			return;
		}
		// The button number is the language value. Only numbers with an entry in LANGUAGE_CHECK_ID
		// (0 to 3) open a confirmation, and that number is later cast to eLocaleLanguage.
		if( m_select >= 0 && m_select < LANGUAGE_CHECK_ID.Length ) {
			SetLanguageCheck( m_select );
		}
	}

	/// <summary> 表示する文字列を持つ ev_data の表を今の言語で読み直す (InitScene の LoadDataList と同じ読み方) </summary>
	void LoadDataString() {
		// Each table is set and then run before the next one is set.
		foreach( string m_name in new string[]{ RH.DATA_LIST_SKILL, RH.DATA_LIST_SKILL_FLAG, RH.DATA_LIST_SKILL_TALK, RH.DATA_LIST_CHARA, RH.DATA_LIST_ITEM, RH.DATA_LIST_ENEMY, RH.DATA_LIST_CHAPTER_SMALL, RH.DATA_LIST_TIPS } ) {
			SetEventer( RH.DATA_LIST, m_name );
			IsPlayAllEvent();
		}
	}

	/// <summary> タイトルへ戻る確認ウィンドウ </summary>
	void SetTitleCheck( bool _isActive ) {
		isEx[IS_TITLE_CHECK] = _isActive;
		configPage.transform.Find( MSH.CHECK_TITLE_PATH ).gameObject.SetActive( _isActive );
	}

	/// <summary> 言語選択ページ (閉じる時は確認ウィンドウも) </summary>
	void SetLanguageSelect( bool _isActive ) {
		isEx[IS_LANGUAGE_SELECT] = _isActive;
		configPage.transform.Find( MSH.LANGUAGE_SELECT_PATH ).gameObject.SetActive( _isActive );
		// Opening or closing the page always closes the confirmation as well.
		SetLanguageCheck( -1 );
	}

	/// <summary> 言語を変える確認ウィンドウ、その言語の確認の文 (-1 で閉じる) </summary>
	void SetLanguageCheck( int _language ) {
		exData[I_LANGUAGE_CHECK] = _language;
		configPage.transform.Find( MSH.LANGUAGE_CHECK_PATH ).gameObject.SetActive( _language >= 0 );
		if( _language >= 0 ) {
			configPage.transform.Find( MSH.LANGUAGE_CHECK_TEXT_PATH ).GetComponent<Text>().text = LocaleTextNames.GetLocaleText( LANGUAGE_CHECK_ID[_language] );
		}
	}

	// ---------------------------------------

	/// <summary> シーン切り替えの開始 (フィールドかタイトル) </summary>
	void SetChangeScene( UserScene.eSceneKind _kind ) {
		// The scene kind is stored for ChangeScene to read, and the loading flag stops Update from
		// handling input during the change.
		isEx[IS_LOADING] = true;
		exData[I_CHANGE_SCENE_KIND] = (int)_kind;
		UIManager.Instance.EventSystemDisable();

		if( _kind == UserScene.eSceneKind.Title ) {
			SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();
		}

		LoadingManager		loadManager = SingletonMonoBehaviour<LoadingManager>.Instance;
		loadManager.InitAction( false , false );
		loadManager.SetAction( ChangeScene , 1 );
		loadManager.LoadStart();
	}

	/// <summary> シーン切り替え同期 </summary>
	IEnumerator<float> ChangeScene() {
		SceneChangeManager	m_change = SingletonMonoBehaviour<SceneChangeManager>.Instance;
		SceneManager		m_sceneManager = SingletonMonoBehaviour<SceneManager>.Instance;
		m_change.IsNowSceneChange = true;
		int					m_kind = exData[I_CHANGE_SCENE_KIND];

		eSceneName		m_name = eSceneName.FieldScene;
		if( m_kind == (int)UserScene.eSceneKind.Title ) {
			m_name = eSceneName.TitleScene;
		}
		// The async change is stepped by hand, passing each of its values on, and only then is the
		// loading count advanced.
		IEnumerator<float>	m_scene = m_change.ChangeSceneAsync_2( m_name );
		while( m_scene.MoveNext() ) {
			yield return m_scene.Current;
		}
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

		switch( m_kind ) {
			case (int)UserScene.eSceneKind.Field:
				{
					FieldScene		m_field = m_sceneManager.GetScene<FieldScene>( UserScene.eSceneKind.Field );
					// The new scene object may not be registered at once, so this yields -1 each
					// frame until GetScene returns it.
					while( m_field == null ) {
						yield return -1f;
						m_field = m_sceneManager.GetScene<FieldScene>( UserScene.eSceneKind.Field );
					}
					// メニューに入る前のフィールドに戻す
					m_field.HoldDataAllPrev( (int)UserScene.eSceneKind.Menu );
				}
				break;
			case (int)UserScene.eSceneKind.Title:
				{
					TitleScene		m_title = m_sceneManager.GetScene<TitleScene>( UserScene.eSceneKind.Title );
					while( m_title == null ) {
						yield return -1f;
						m_title = m_sceneManager.GetScene<TitleScene>( UserScene.eSceneKind.Title );
					}
					SingletonMonoBehaviour<EffectManager>.Instance.DataClear( 0 );
					SingletonMonoBehaviour<SceneChangeDataHold>.Instance.AllDataClear();
					m_title.LoadAfterInitSetting( true );
					SingletonMonoBehaviour<CaptureManager>.Instance.SetActive( false );
					// 進行を保存してタイトルへ (確認の文 LocaleTextNames 247)
					SingletonMonoBehaviour<OriginalGameData>.Instance.SaveGameData( true, 1, 12 );
				}
				break;
		}

		// The flag is cleared only at the end, after the field is restored or the title data is
		// reset.
		m_change.IsNowSceneChange = false;
	}
}
