/*
 * Runs the title screen once LoadAfterInitSetting has filled in and shown the commands. Each
 * frame, Update either reads a command or answers the open check window, choosing by
 * exData[I_CHECK_ID]. Continue starts at once; new game and carry-over first reset and save the
 * play data at startMapID. GameStart hands ChangeFieldScene to LoadingManager, which loads the
 * field scene and then the saved map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトルシーン
/// コマンド: 続きから (プレイのセーブがある時)、ゲームを新規に始める (セーブがある時は二度確かめる)、
/// 引継ぎ (クリア後: レベル・金貨・★を残す)。新規と引継ぎはプレイデータを初期化して開始マップから
/// </summary>
public class TitleScene : BaseScene {

	/// <summary>
	/// These are the slot counts for InitEx: one int for I_CHECK_ID and two bools for the IS_ flags
	/// below, so a new index needs its count raised.
	/// </summary>
	const int	EX_INT_LEN = 1;
	const int	EX_FLOAT_LEN = 0;
	const int	EX_STR_LEN = 0;
	const int	EX_IS_LEN = 2;

	const int	I_CHECK_ID = 0;		// 確認中の文の LocaleTextNames の ID (-1 はコマンドの選択中)

	const int	IS_LOAD_AFTER = 0;	// ロード後の初期設定が済んだ
	const int	IS_GAME_START = 1;	// ゲーム開始を受け付けた

	// コマンドの選択番号
	public const int	CMD_CONTINUE = 0;
	public const int	CMD_NEWGAME = 1;
	public const int	CMD_TRANSFOR = 2;

	const float	FADE_OUT_TIME = 0.5f;	// 画面を明ける時間

	/// <summary> 新しく始めるマップ (InitScene の開始マップ) </summary>
	[SerializeField]
	int		startMapID = -1;

	/// <summary> コマンド (Continue, NewGame, Transfor) </summary>
	[SerializeField]
	GameObject	command;

	/// <summary> 確認ウィンドウ (Text, Yes, No) </summary>
	[SerializeField]
	GameObject	check;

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

		// Continue is shown only when a play save exists, and carry-over only when NewGamePlus is
		// set; new game is always shown.
		SetCommand( "Continue", LocaleTextNames.TITLE_CMD_CONTINUE_ID, IsPlaySave() );
		SetCommand( "NewGame", LocaleTextNames.TITLE_CMD_NEWGAME_ID, true );
		SetCommand( "Transfor", LocaleTextNames.TITLE_CMD_TRANSFOR_ID, SingletonMonoBehaviour<OriginalGameData>.Instance.NewGamePlus );
		// This starts on the command list with no check window, and InitButton drops any earlier
		// click so it is not read as a command.
		SetCheck( -1 );
		UIManager.Instance.InitButton();
		if( _isFadeOut ) {
			Evt.FadeOut( FADE_OUT_TIME );
		}
	}

	/// <summary> プレイのセーブがあるか </summary>
	bool IsPlaySave() {
		return SingletonMonoBehaviour<OriginalGameData>.Instance.IsCheckSaveData( 1, 0 );
	}

	void SetCommand( string _name, int _textID, bool _isActive ) {
		Transform	m_button = command.transform.Find( _name );
		m_button.Find( "Text" ).GetComponent<Text>().text = LocaleTextNames.GetLocaleText( _textID );
		m_button.gameObject.SetActive( _isActive );
	}

	/// <summary> 確認ウィンドウを出す (_textID: 文、はい・いいえはその次の ID。-1 で閉じてコマンドに戻る) </summary>
	void SetCheck( int _textID ) {
		// Storing the ID is what switches Update between TurnCommand (-1) and TurnCheck (an ID of
		// zero or more).
		exData[I_CHECK_ID] = _textID;
		command.SetActive( _textID < 0 );
		check.SetActive( _textID >= 0 );
		if( _textID < 0 ) {
			HardKeyManager.Instance.SetGroup( eHardKeyButtonKind.Title_Command, 0, false, true );
			return;
		}

		string	m_text = LocaleTextNames.GetLocaleText( _textID );
		if( _textID == LocaleTextNames.TITLE_TRANSFOR_CHECK_ID ) {
			m_text += "\n" + LocaleTextNames.GetLocaleText( LocaleTextNames.TITLE_TRANSFOR_CHECK_2_ID );
		}
		check.transform.Find( "Text" ).GetComponent<Text>().text = m_text;
		// The Yes and No labels come from the two IDs after the question: question ID n gives n+1
		// and n+2.
		check.transform.Find( "Yes/Text" ).GetComponent<Text>().text = LocaleTextNames.GetLocaleText( _textID + 1 );
		check.transform.Find( "No/Text" ).GetComponent<Text>().text = LocaleTextNames.GetLocaleText( _textID + 2 );
		HardKeyManager.Instance.SetGroup( eHardKeyButtonKind.Title_Check, 0, false, true );
	}

	void Update () {
		// Input stops while a scene change runs, until the load setup is done, and once a start is
		// accepted, so a second press cannot start loading twice.
		if( IsSceneChange() || !isEx[IS_LOAD_AFTER] || isEx[IS_GAME_START] ) {
			return;
		}
		OnSceneChangeAfter();
		// デバッグ画面を開いている間は止まる (FieldScene と同じ)
		if( DebugController.Instance.IsCheckDebugProc() ) {
			return;
		}

		if( exData[I_CHECK_ID] < 0 ) {
			TurnCommand();
		}
		else {
			TurnCheck();
		}
	}

	/// <summary> コマンドの選択 (ハードキーは上下で選び A で決める) </summary>
	void TurnCommand() {
		HardKeyManager	hardKey = HardKeyManager.Instance;
		// Reading the clicked command resets it to -1, which matches no case below; a hard-key A
		// press replaces it with the focused button's number.
		int				m_select = UIManager.Instance.GetButtonEventSelect();

		if( hardKey.IsCheckEnable() ) {
			if( hardKey.GetInputAxis( eHardKeyKind.L_AxisU ) ) {
				hardKey.MoveGroup( -1, 0 );
			}
			else if( hardKey.GetInputAxis( eHardKeyKind.L_AxisD ) ) {
				hardKey.MoveGroup( 1, 0 );
			}
			else if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) ) {
				m_select = hardKey.GetGroupButtonSelNumber();
				hardKey.SetInputKeyDelay();
			}
		}

		switch( m_select ) {
			case CMD_CONTINUE:
				GameStart();
				break;
			case CMD_NEWGAME:
				if( IsPlaySave() ) {
					SetCheck( LocaleTextNames.TITLE_NEWGAME_CHECK_ID );
				}
				else {
					NewGame( false );
				}
				break;
			case CMD_TRANSFOR:
				SetCheck( LocaleTextNames.TITLE_TRANSFOR_CHECK_ID );
				break;
		}
	}

	/// <summary> 確認 (ハードキーは左右で選び A で決める、B はいいえ) </summary>
	void TurnCheck() {
		HardKeyManager	hardKey = HardKeyManager.Instance;
		bool			m_isYes = false;
		bool			m_isPush = false;

		if( hardKey.IsCheckEnable() ) {
			if( hardKey.GetInputAxis( eHardKeyKind.L_AxisR ) ) {
				hardKey.MoveGroup( -1, 0 );
			}
			else if( hardKey.GetInputAxis( eHardKeyKind.L_AxisL ) ) {
				hardKey.MoveGroup( 1, 0 );
			}
			else if( hardKey.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down ) ) {
				m_isPush = hardKey.GetGroupButtonYesNo( ref m_isYes );
				hardKey.SetInputKeyDelay();
			}
		}
		// B counts as No even outside the IsCheckEnable test. It is checked after A, so it wins
		// when both go down in the same frame.
		if( hardKey.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down ) ) {
			m_isPush = true;
			m_isYes = false;
			hardKey.SetInputKeyDelay();
		}
		// With no key answer, a clicked Yes or No button is used instead; with neither, the window
		// stays open.
		if( !m_isPush && !UIManager.Instance.IsButtonEventYesNo( ref m_isYes ) ) {
			return;
		}

		// The ID is read before SetCheck(-1) overwrites it, and every answer closes the window, so
		// No returns to the commands. Example: with a save, NewGame shows TITLE_NEWGAME_CHECK_ID,
		// Yes opens TITLE_NEWGAME_CHECK_2_ID, and a second Yes runs NewGame(false).
		int		m_check = exData[I_CHECK_ID];
		SetCheck( -1 );
		if( !m_isYes ) {
			return;
		}
		switch( m_check ) {
			case LocaleTextNames.TITLE_NEWGAME_CHECK_ID:
				SetCheck( LocaleTextNames.TITLE_NEWGAME_CHECK_2_ID );
				break;
			case LocaleTextNames.TITLE_NEWGAME_CHECK_2_ID:
				NewGame( false );
				break;
			case LocaleTextNames.TITLE_TRANSFOR_CHECK_ID:
				NewGame( true );
				break;
		}
	}

	/// <summary> プレイデータを初期化して開始マップから始める (前のセーブも初期化したデータで書き換える) </summary>
	/// <param name="_isNewGamePlus"> レベル・金貨・★を引き継ぐ </param>
	void NewGame( bool _isNewGamePlus ) {
		OriginalGameData	dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
		if( _isNewGamePlus ) {
			dt.SaveDataInitOriginal( true );
		}
		else {
			dt.SaveDataInit( false );
		}
		// This is set before saving so that the written save and the map load in ChangeFieldScene
		// both use the start map.
		dt.UserMapID = startMapID;
		dt.SaveGameData( true, 1, 12 );
		GameStart();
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
		// ChangeSceneAsync_2 leaves this flag to its caller. It stays up until the map is loaded,
		// and UIManager.EventSystemLoadAfterEnable waits on it.
		m_change.IsNowSceneChange = true;

		IEnumerator<float>	m_scene = m_change.ChangeSceneAsync_2( eSceneName.FieldScene );
		while( m_scene.MoveNext() ) {
			yield return m_scene.Current;
		}
		SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;

		// フィールドが出来るまで待つ
		FieldScene		m_field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		// ChangeSceneAsync_2 ends once activation is allowed, before the field exists, so this
		// polls every frame, yielding -1, until SceneManager returns it.
		while( m_field == null ) {
			yield return -1f;
			m_field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		}

		// セーブのマップ (新規・引継ぎは開始マップ)
		IEnumerator<float>	m_map = m_field.LoadingMapData( SingletonMonoBehaviour<OriginalGameData>.Instance.UserMapID, true );
		while( m_map.MoveNext() ) {
			yield return m_map.Current;
		}

		m_change.IsNowSceneChange = false;
	}
}
