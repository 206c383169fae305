/*
 * Drives the result window shown after a battle or field survey and applies its rewards.
 * InitSetting fills the window, credits gold, gives experience to each party slot and starts two
 * Time.time deadlines. ProcExpUI then runs every frame until it returns true: it moves the gauges,
 * raises levels and queues the skills learned in GetSkillCharList and GetSkillIDList. ProcTapWait
 * shows those queued skills one message at a time and returns true on a click or the A or B key.
 * EndSetting drops most cached UI references and the per-slot arrays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultUIController : MonoBehaviour
{
  [SerializeField]
  private Sprite[] TitleSprite; // 0:戦闘,1:調査
  [SerializeField]
  private float WindowFadeInTime = 0.5f; // ウインドウフェードインの時間
  [SerializeField]
  private float TapWaitTime = 3.0f; // タップ待ち時間
  [SerializeField]
  private float ExpProcTime = 2.0f; // 経験値ゲージ進む時間

  private const string WINDOW_PATH = "Window";             // リザルトウインドウのパス

  private const string BACK_PATH = "Back";                 // 背景用のパス
  private const string TITLE_PATH = "Window/Title";        // タイトルのパス
  private const string TAP_WAIT_PATH = "Window/TapWait";   // タップ待ち画像のパス
  private const string PLAYER_SPACE_PATH = "Window/PlayerSpace"; // プレイヤー群の親スペースのパス
  private const string PLAYER_PATH = "Window/PlayerSpace/Player"; // プレイヤー群の子供群のパス
  private const string PLAYER_CHARA_PATH = "/Character";           // キャラ画像用のパス
  private const string PLAYER_LEVEL = "/Level";                    // レベルテキスト用のパス
  private const string PLAYER_BAR_BACK = "/BarFrame/BarBack";      // 経験値ゲージ用のパス
  private const string PLAYER_BAR = "/BarFrame/BarBack/Bar";       // 経験値ゲージ用のパス
  private const string GET_SPACE_PATH = "Window/GetSpace"; // ゲイン親スペースのパス
  private const string GOLD_PATH = "Window/GetSpace/Gold"; // ゴールドテキスト用のパス
  private const string EXP_PATH = "Window/GetSpace/EXP";   // 経験値テキスト用のパス
  private const string ITEM_CONTENT = "Window/GetSpace/ScrollView/Viewport/Content";                    // アイテム用のパス
  private const string ITEM_NAME_PATH   = "Window/GetSpace/ScrollView/Viewport/Content/ItemName";       // アイテム名テキスト用のパス
  private const string ITEM_LEN_PATH    = "Window/GetSpace/ScrollView/Viewport/Content/ItemNumber";     // アイテム数テキスト用のパス
  private const string HERO_PATH = "Window/Hero";          // 英雄ボタン用のパス
  private const string TIPS_TEXT_PATH = "Window/Tips/Rect/ScrollText";// ヒントテキスト用のパス

  private const int TITLE_KIND_BATTLE = 0; // タイトルの種類は戦闘用
  private const int TITLE_KIND_FIELD = 1; // タイトルの種類は調査用

  private const string GOLD_TEXT_RE = "【金額】";   // ゴールド置換元テキスト
  private const string GOLD_TEXT = "【金額】";      // ゴールド置換対象
  private const string EXP_TEXT_RE = "【経験値】";  // 経験値置換元テキスト
  private const string EXP_TEXT = "【経験値】";     // 経験値置換対象
  private const string LEVEL_TEXT = "等级.";        // レベル表示の接頭辞

  /// <summary>
  /// An absolute Time.time deadline; ProcTapWait ignores input until it has passed, and a click
  /// during the gauge animation moves it to 0.1 s ahead.
  /// </summary>
  private float TapWaitEndTime;    // 次へ行くための入力が可能になっている時間
  private float ExpProcEndTime;    // 経験値などが獲得し終わっているとなる時間
  /// <summary>
  /// The unclamped progress fraction from the previous ProcExpUI frame, so each frame adds only the
  /// progress made since then.
  /// </summary>
  private float ExpProcPrevTime;   // 前回のゲージ進行率
  private bool  IsBattle;          // 戦闘かどうか
  private bool  IsExpProc;         // 経験値などの獲得処理中かどうか
  private bool  IsGetSkill;        // スキル獲得できているかどうか
  private bool  IsHeroButton;      // 英雄ボタンが押せるかどうか
  private bool  IsAgain;           // 再初期化かどうか
  private bool  IsClick;           // クリックされたかどうか

  /// <summary>
  /// Already added to UserGold in InitSetting; ProcExpUI only counts the label up to this value.
  /// </summary>
  private int GetGold;             // ゲインゴールド(バーチャルゲインも使うため)
  private int GetExpTotal;         // ゲイン経験値(バーチャルゲインも使うため)

  private string[] ___playerPath;  // プレイヤー群の子供群のパス(for get property)
  private UnityEngine.UI.Image ___tapWaitImage; // タップ待ち画像の格納用(for get property)
  private RectTransform[] ___barRect; // ゲージbarのRectTransformの格納用(for get property)
  private Text[] ___levelText;     // レベルテキストのTextの格納用(for get property)
  private Text ___goldText; // 獲得ゴールドのTextの格納用(for get property)
  private Text ___expText; // 獲得経験値のTextの格納用(for get property)
  private UnityEngine.UI.Image ___backImage; // 背景の格納用(for get property)

  /// <summary>
  /// GetExp is the experience each slot still has to receive and shrinks every frame; GetExpHold
  /// keeps the starting amount and is the base for each frame's step.
  /// </summary>
  private int[] GetExp;     // ゲイン経験値
  private int[] GetExpHold; // ゲイン経験値
  private bool[] IsExpProcEnd; // ゲージが進み終わっているか
  private bool[] IsLevelUpFirst; // 初回のレベルアップが済んでいるか

  /// <summary>
  /// Parallel queues: ProcExpUI appends the character and skill together, and ProcTapWait removes
  /// index 0 from both together.
  /// </summary>
  private List<int> GetSkillCharList; // スキル獲得キャラ
  private List<int> GetSkillIDList; // 獲得スキルID
  /// <summary>
  /// -1 means the width has not been read yet; ValiableInit does not reset it, so it is read only
  /// once.
  /// </summary>
  private float ___gaugeWidth = -1; // ゲージの幅(for get property)

  private UnityEngine.UI.Button ___heroButton; // 英雄ボタンの格納用(for get property)
  private ScrollText ___tipsText; // ヒント文字の格納用(for get property)

  // アクセサ系
  private float GaugeWidth {
    get {
      // The width of player slot 1's bar background serves as the full-gauge width for every slot.
      if (___gaugeWidth < 0) {
        ___gaugeWidth = UIManager.Instance.GetUIChild< RectTransform >( UserUI.eUIKind.Canvas_Battle_Result, PLAYER_PATH + 1 + PLAYER_BAR_BACK ).sizeDelta.x;
      }
      return ___gaugeWidth;
    }
  }

  private string PlayerPath( int _index ) {
    // Slot indexes 0 to 3 map to Player1 to Player4, so index 0 gives
    // "Window/PlayerSpace/Player1".
    if( ___playerPath == null ) {
      ___playerPath = new string[4];
      for( int i = 0; i < 4; i++ ) {
        ___playerPath[i] = PLAYER_PATH + ( i + 1 );
      }
    }
    return ___playerPath[_index];
  }

  private UnityEngine.UI.Image TapWaitImage {
    get {
      if( ___tapWaitImage == null ) {
        ___tapWaitImage = UIManager.Instance.GetUIChild< UnityEngine.UI.Image >( UserUI.eUIKind.Canvas_Battle_Result, TAP_WAIT_PATH );
      }
      return ___tapWaitImage;
    }
  }

  private RectTransform BarRect( int _index ) {
    // All four bars are looked up on first use; indexes outside 0 to 3 throw.
    if( ___barRect == null ) {
      ___barRect = new RectTransform[4];
      for( int i = 0; i < 4; i++ ) {
        ___barRect[i] = UIManager.Instance.GetUIChild< RectTransform >( UserUI.eUIKind.Canvas_Battle_Result, PlayerPath( i ) + PLAYER_BAR );
      }
    }
    return ___barRect[_index];
  }

  private Text LevelText( int _index ) {
    if( ___levelText == null ) {
      ___levelText = new Text[4];
      for( int i = 0; i < 4; i++ ) {
        ___levelText[i] = UIManager.Instance.GetUIChild< UnityEngine.UI.Text >( UserUI.eUIKind.Canvas_Battle_Result, PlayerPath( i ) + PLAYER_LEVEL );
      }
    }
    return ___levelText[_index];
  }

  private UnityEngine.UI.Text GoldText {
    get {
      if( ___goldText == null ) {
        ___goldText = UIManager.Instance.GetUIChild< UnityEngine.UI.Text >( UserUI.eUIKind.Canvas_Battle_Result, GOLD_PATH );
      }
      return ___goldText;
    }
  }

  private UnityEngine.UI.Text ExpText {
    get {
      if( ___expText == null ) {
        ___expText = UIManager.Instance.GetUIChild< UnityEngine.UI.Text >( UserUI.eUIKind.Canvas_Battle_Result, EXP_PATH );
      }
      return ___expText;
    }
  }

  private UnityEngine.UI.Image BackImage {
    get {
      if( ___backImage == null ) {
        ___backImage = UIManager.Instance.GetUIChild< UnityEngine.UI.Image >( UserUI.eUIKind.Canvas_Battle_Result, BACK_PATH );
      }
      return ___backImage;
    }
  }

  public UnityEngine.UI.Button HeroButton {
    get {
      if( ___heroButton == null ) {
        ___heroButton = UIManager.Instance.GetUIChild< UnityEngine.UI.Button >( UserUI.eUIKind.Canvas_Battle_Result, HERO_PATH );
      }
      return ___heroButton;
    }
  }

  public ScrollText TipsText {
    get {
      if( ___tipsText == null ) {
        ___tipsText = UIManager.Instance.GetUIChild< ScrollText >( UserUI.eUIKind.Canvas_Battle_Result, TIPS_TEXT_PATH );
      }
      return ___tipsText;
    }
  }

  /// <summary>
  /// Clears the cached references and the per-slot arrays and queues, so the next InitSetting must
  /// be a first call (_isAgain false).
  /// </summary>
  public void EndSetting() {
    ValiableInit();
  }

  // 初期化
  public void InitSetting( bool _isBattle, int _gold, int _exp, string _itemName, string _itemLength, bool _isAgain = false ) {

    // With _isAgain true, the arrays and queues from the earlier call are reused, and the title,
    // fade, party sprites and item text stay as they were.
    if( !_isAgain ) {
      ValiableAlloc();
    }

    UIManager ui = SingletonMonoBehaviour<UIManager>.Instance;
    OriginalTexture otex = SingletonMonoBehaviour<OriginalTexture>.Instance;
    OriginalGameData game_data = SingletonMonoBehaviour<OriginalGameData>.Instance;
    IsExpProc = true;
    IsGetSkill = false;
    IsBattle = _isBattle;
    IsClick = false;
    if( !_isAgain ) {
      IsHeroButton = false;
    }

    ui.GetUI<Canvas>( UserUI.eUIKind.Canvas_Battle_Result ).worldCamera
      = Camera.main; // メインカメラのみにしたいのでほんとは0番目でみたかったが、何故か知らんけど0番目だと上の水色カメラになるので、こう書いている
    ui.SetUIActive( UserUI.eUIKind.Canvas_Battle_Result, true );

    // Only a first call starts the canvas from transparent; the fade to alpha 1 starts further
    // down.
    if( !_isAgain ) {
      ui.SetUIAlpha( UserUI.eUIKind.Canvas_Battle_Result, 0 );
    }
    this.TapWaitImage.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );

    // The tips panel is the grandparent of the scroll text; a battle shows it with a text chosen
    // by GetShowTips when IsCheckTipsShow allows it, and a field result always hides it.
    if( !_isAgain && _isBattle ) { // ヒントフォルダー確認
      if( game_data.IsCheckTipsShow( (int)eTips.Battle ) ) {
        if( !TipsText.transform.parent.parent.gameObject.activeInHierarchy ) {
          TipsText.transform.parent.parent.gameObject.SetActive( true );
        }
        this.TipsText.SetText( game_data.tipsStr[game_data.GetShowTips( (int)eTips.Battle )] );
      } else if( TipsText.transform.parent.parent.gameObject.activeInHierarchy ) {
        TipsText.transform.parent.parent.gameObject.SetActive( false );
      }
    } else if( !_isAgain && !_isBattle && TipsText.transform.parent.parent.gameObject.activeInHierarchy ) {
      TipsText.transform.parent.parent.gameObject.SetActive( false );
    }

    // The hero button is shown only for a battle that gave gold or experience; on a
    // re-initialization its visibility is left unchanged.
    bool is_br = false;
    if( !_isAgain ) {
      if( _isBattle ) {
        is_br = ( _gold > 0 || _exp > 0 );
      } else {
        is_br = false;
      }
      this.HeroButton.gameObject.SetActive( is_br );
    }

    if( _isBattle ) {
      bool is_hero_on = false;
      if( !_isAgain ) {
        // 英雄ボタンの制御
        if( _gold > 0 || _exp > 0 ) {
          if( is_br ) {
            this.HeroButton.interactable = true;
            this.HeroButton.gameObject.SetActive( _isBattle );
            // For this listed set of channel strings, the SDK call happens only on every third
            // qualifying result; all other channels make it every time.
            if( PlatformControl.channel == "233" ||
                PlatformControl.channel == "dt360" ||
                PlatformControl.channel == "zte" ||
                PlatformControl.channel == "jrtt" ||
                PlatformControl.channel == "bilibili" ) {
              // A missing key reads as 0, so the stored count goes 0 to 1, then 1 to 2, and at 2
              // it is reset to 0 and the call is made.
              int clear_count = PlayerPrefs.GetInt( "CLEARCOUNT" );
              if( clear_count >= 2 ) {
                PlayerPrefs.SetInt( "CLEARCOUNT", 0 );
                PlatformControl.Instance.sdkCallBack = new PlatformControl.ADSDKDelegate( PlatformControl.Instance.nullCallBack );
                PlatformControl.Instance.SDKCallBack( new object[] { 1 } );
              } else {
                ++clear_count;
                PlayerPrefs.SetInt( "CLEARCOUNT", clear_count );
              }
            } else {
              PlatformControl.Instance.sdkCallBack = new PlatformControl.ADSDKDelegate( PlatformControl.Instance.nullCallBack );
              PlatformControl.Instance.SDKCallBack( new object[] { 1 } );
            }
            is_hero_on = true;
          }
        }
      }
      // Any battle call that did not turn the button on disables it, including every
      // re-initialization.
      if( !is_hero_on ) {
        this.HeroButton.interactable = false;
      }
    }

    // The background stays hidden except while ProcTapWait shows skill-learned messages.
    this.BackImage.gameObject.SetActive( false );

    // タイトル
    if( !_isAgain ) {
      // Uses TitleSprite index 0 for a battle and 1 for a survey, and resizes the image to that
      // sprite.
      Image obj = ui.GetUIChild< Image >( UserUI.eUIKind.Canvas_Battle_Result, TITLE_PATH );
      if( IsBattle ) {
        obj.sprite = TitleSprite[0];
      } else {
        obj.sprite = TitleSprite[1];
      }
      obj.SetNativeSize();
    }

    // ゲイン表示
    if( !_isAgain ) {
      ui.SetUIFade( UserUI.eUIKind.Canvas_Battle_Result, this.WindowFadeInTime, 1 );
    }

    // プレイヤーの表示
    if( !_isAgain ) {

      if( !_isBattle ) {
        // フィールドの場合もう一度このシーンで行うと「戦闘ごとにパーテイがシャッフルしてくる」になるため、フィールドシーン側で再度、シャッフルを行う
        SingletonMonoBehaviour< SceneManager >.Instance.GetScene< FieldScene >
          ( UserScene.eSceneKind.Field ).SetPartySprite();
      }

      // 初回だけなぜかコールされないので保険
      if( otex.PartySprite[0] == null ) {
        SingletonMonoBehaviour< SceneManager >.Instance.GetScene< FieldScene >
          ( UserScene.eSceneKind.Field ).SetPartySprite();
      }

      // A slot without a party sprite is hidden; otherwise its character image is set.
      for( int i = 0; i < 4; i++ ) {
        if( otex.PartySprite[i] != null ) {
          ui.GetUIChild< Transform >( UserUI.eUIKind.Canvas_Battle_Result, PlayerPath( i ) ).gameObject.SetActive( true );
          ui.GetUIChild< Image >( UserUI.eUIKind.Canvas_Battle_Result, PlayerPath( i ) + PLAYER_CHARA_PATH ).sprite
            = otex.PartySprite[i];
        } else {
          ui.GetUIChild< Transform >( UserUI.eUIKind.Canvas_Battle_Result, PlayerPath( i ) ).gameObject.SetActive( false );
        }
      }
    }

    // ゲイン計算
    GetGold = ( int )( _gold * SingletonMonoBehaviour< DebugController >.Instance.DebugGetGoldRate );
    // The gold is the input times the debug rate, truncated to int; it is credited on every call,
    // re-initialization included.
    game_data.UserGold += this.GetGold;

    SetGoldUI( 0 );

    // Each occupied slot gets the full total rather than a share: with a total of 120 and three
    // members, each gets 120. Slots holding -1 get 0.
    GetExpTotal = ( int )( _exp * SingletonMonoBehaviour< DebugController >.Instance.DebugGetExpRate );
    for( int i = 0; i < 4; i++ ) {
      if( game_data.dataParty[i] == -1 ) {
        GetExp[i] = 0;
        GetExpHold[i] = 0;
      } else {
        GetExp[i] = GetExpTotal;
        GetExpHold[i] = GetExpTotal;
      }
    }

    // Both labels start at 0 and are counted up by ProcExpUI.
    SetExpUI( 0 );

    // アイテムゲインを表示
    if( !_isAgain ) {
      ui.GetUIChild< Text >(
        UserUI.eUIKind.Canvas_Battle_Result,
        ITEM_NAME_PATH
      ).text = _itemName;

      ui.GetUIChild< Text >(
        UserUI.eUIKind.Canvas_Battle_Result,
        ITEM_LEN_PATH
      ).text = _itemLength;

      // The scroll content is made as tall as the item-name text's preferred height, so every
      // listed item can be scrolled to.
      RectTransform rt
        = ui.GetUIChild< RectTransform >(
            UserUI.eUIKind.Canvas_Battle_Result,
            ITEM_CONTENT
          );

      rt.sizeDelta
        = new Vector2(
            rt.sizeDelta.x,
            ui.GetUIChild< Text >(
              UserUI.eUIKind.Canvas_Battle_Result,
              ITEM_NAME_PATH
            ).preferredHeight
          );
    }

    // ゲージ進行描画
    for( int i = 0; i < 4; i++ ) {
      // Sets each occupied slot's level label and its starting gauge; empty slots keep whatever
      // they showed before.
      if( game_data.dataParty[i] == -1 ) {
        continue;
      }
      ExpUIInitSetting(game_data.dataParty[i], i );
    }

    // ゲージ進行タイムカウントスタート
    ExpProcPrevTime = 0;
    // Over ExpProcTime seconds (2 by default) the progress fraction in ProcExpUI goes from 0 to 1.
    ExpProcEndTime = Time.time + ExpProcTime;

    // リザルトジングル
    SingletonMonoBehaviour<AudioManager>.Instance.PlayBgm(
      eBgmNameExtension.GetName(
        SingletonMonoBehaviour<BgmList>.Instance.ResultJingle
      ),
      0.0f,
      -1.0f
    );

    // タップ待ち状態スタート
    TapWaitEndTime = Time.time + TapWaitTime;
  }

  private void SetGoldUI( int _value ) {
    GoldText.text = Util.StringReplace( GOLD_TEXT_RE, GOLD_TEXT, "" + _value );
  }

  private void SetExpUI( int _value ) {
    ExpText.text = Util.StringReplace( EXP_TEXT_RE, EXP_TEXT, "" + _value );
  }

  // スキル獲得用
  private string CreateGetSkillText() {
    OriginalGameData game_data = SingletonMonoBehaviour< OriginalGameData >.Instance;
    // Reads the head of both queues, so it must be called while they are non-empty and before
    // RemoveAt drops that entry.
    string str_char = game_data.charStr[this.GetSkillCharList[0], 0];
    string str_skill = game_data.skillStr[this.GetSkillIDList[0], 0];
    return LocaleTextNames.GetLocaleText( LocaleTextCodinates.eSkillLearn ).Replace( "【キャラクター名】", str_char ).Replace( "【スキル名】", str_skill );
  }

  // 英雄ボタンの表示判定
  public bool IsCheckHeroButtonWait() {
    // True only for a battle result before ProcTapWait has got past its waits; survey results
    // never wait on the hero button.
    if( !this.IsBattle ) {
      return false;
    }

    if( !this.IsHeroButton ) {
        return true;
    }
    return false;
  }

  // リザルト画面描画待ち
  public bool ProcTapWait() {
    // While a skill message is open, nothing else proceeds; once the system message closes, the
    // flag clears, and the background hides only if no further skills are queued.
    if( this.IsGetSkill ) {
      if( !SingletonMonoBehaviour< UserLibrary.GEvent >.Instance.IsSysMes ) {
        this.IsGetSkill = false;
        if( this.GetSkillCharList.Count == 0 ) {
          this.BackImage.gameObject.SetActive( false );
        }
      }
      return false;
    }
    else if( this.GetSkillCharList.Count > 0 ) {
      this.BackImage.gameObject.SetActive( true );
      this.IsGetSkill = true;
      SingletonMonoBehaviour< UserLibrary.GEvent >.Instance.SetSystemMessage( false, CreateGetSkillText(), true, 0.3f, 1, -1 );
      SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(
        eSeNameExtension.GetName(
          SingletonMonoBehaviour<SeList>.Instance.ButtonDefault
        ),
        0.0f
      );
      this.GetSkillCharList.RemoveAt( 0 );
      this.GetSkillIDList.RemoveAt( 0 );
      return false;
    }
    else if( this.TapWaitEndTime > Time.time ) {// キャラゲイン結果描画待ち
      return false;
    }

    // Reaching this point ends the hero-button wait reported by IsCheckHeroButtonWait.
    if( !this.IsHeroButton && IsBattle) {
      IsHeroButton = true;
    }

    HardKeyManager hand = SingletonMonoBehaviour< HardKeyManager >.Instance;
    // A click or the A or B key stops the jingle, plays the button sound and reports the result
    // screen as finished.
    if( SingletonMonoBehaviour< TouchManager >.Instance.GetTouch( TouchManager.eTouchState.Clicked ) ||
        hand.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down, true, -1 ) ||
        hand.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down, true, -1 ) ) {
      SingletonMonoBehaviour< AudioManager >.Instance.StopBgm();
      SingletonMonoBehaviour< AudioManager >.Instance.PlaySe(
        eSeNameExtension.GetName(
          SingletonMonoBehaviour< SeList >.Instance.ButtonDefault
        ),
        0.0f
      );
      return true;
    }
    return false;
  }

  private string GetLevelText( int _level ) {
    return LEVEL_TEXT + _level;
  }

  // 経験値ゲージの初期化描写処理
  private void ExpUIInitSetting( int _id, int _count  ) {
    OriginalGameData game_data = SingletonMonoBehaviour< OriginalGameData >.Instance;
    UIManager ui = SingletonMonoBehaviour<UIManager>.Instance;
    int level;
    level = game_data.GetLevel( _id );
    IsExpProcEnd[_count] = false;
    IsLevelUpFirst[_count] = false;

    this.LevelText( _count ).text
      = this.GetLevelText( level );

    // Example: a full width of 200, 30 experience and 120 needed for the next level give a 50-wide
    // bar.
    int maxExp = game_data.GetEXP( level );
    int nowExp = game_data.dataChara[_id][(int)OriginalGameData.eCharaData.EXP];
    BarRect(_count).sizeDelta
      = new Vector2(
          GaugeWidth * ( ( float )nowExp / ( float )maxExp ),
          BarRect(_count).sizeDelta.y
        );
  }

  // ゲージ進行描画処理
  public bool ProcExpUI( ) {
    UIManager ui = SingletonMonoBehaviour<UIManager>.Instance;
    OriginalGameData game_data = SingletonMonoBehaviour<OriginalGameData>.Instance;
    // Once the animation has finished, later calls return true at once.
    if( !this.IsExpProc ) {
      return true;
    }

    // The first click or A/B press skips the animation: all remaining experience is applied this
    // frame and the tap wait is cut to 0.1 s.
    if( !this.IsClick ){
      HardKeyManager hand = SingletonMonoBehaviour< HardKeyManager >.Instance;
      if( SingletonMonoBehaviour< TouchManager >.Instance.GetTouch( TouchManager.eTouchState.Clicked ) ||
          hand.GetInputKey( eHardKeyKind.A, eHardKeyInput.Down, true, -1 ) ||
          hand.GetInputKey( eHardKeyKind.B, eHardKeyInput.Down, true, -1 ) ) {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(
          eSeNameExtension.GetName(
            SingletonMonoBehaviour<SeList>.Instance.ButtonDefault
            ),
          0.0f
          );
        ExpProcEndTime = Time.time;
        TapWaitEndTime = Time.time + 0.1f;
        this.IsClick = true;
      }
    }

    // 終わった時になっているゲージ上昇係数
    float endTime
      = 1 - ( this.ExpProcEndTime - Time.time ) / this.ExpProcTime;
    // Example with ExpProcTime 2: 0.5 s after the start, 1.5 s remain, so endTime is 1 - 0.75 =
    // 0.25, and with a previous value of 0 this frame's step is 0.25.
    float endRate =  endTime - ExpProcPrevTime;

    // A step of 1 adds each slot's whole starting amount, capped at what remains, so every slot
    // finishes this frame.
    if( this.IsClick == true ) {
      endRate = 1;
      endTime = 1;
    }

    // Stored before the clamp, so after the deadline the next frames' step is about 0 and the
    // minimum of 1 experience per frame takes over.
    ExpProcPrevTime = endTime;

    // The clamp keeps the gold and experience labels from counting past the totals.
    if( endTime > 1 ) {
      endTime = 1;
    }

    int maxExp; // 最大経験値
    int nowExp; // 今の経験値
    int addExp; // 状態を増やす経験値
    // 経験値処理
    int id;
    bool is_se = false;
    float value;
    for( int i = 0; i < 4; i++ ) {
      id = game_data.dataParty[i];
      if( id == -1 ) {
        continue;
      }

      if( this.GetExp[i] <= 0 ) {
        continue;
      }

      // Example: a step of 0.25 with 100 held gives 25 this frame; a step rounding to 0 still adds
      // 1, and no step adds more than the slot has left.
      addExp = ( int )( endRate * GetExpHold[i] );
      if( addExp == 0 ) {
        addExp = 1;
      }

      if( this.GetExp[i] < addExp ) {
        addExp = this.GetExp[i];
      }
      this.GetExp[i] -= addExp;

      maxExp = game_data.GetEXP(game_data.GetLevel(id));
      nowExp = game_data.dataChara[id][(int)OriginalGameData.eCharaData.EXP];
      // Loops so that one frame's experience can cross several levels, carrying the excess over
      // each time.
      do {
        // リミットみたら中止
        if( game_data.dataChara[id][(int)OriginalGameData.eCharaData.LEVEL] >= 99 ){
          nowExp = 0;
          addExp =  0;
          this.GetExp[i] = 0;
        }
        // レベルアップ

        if( maxExp != -1 && nowExp + addExp >= maxExp ) {
          game_data.dataChara[id][(int)OriginalGameData.eCharaData.LEVEL]++;

          // Checks the character's 10 skill entries; each whose required level equals the new
          // level is queued for ProcTapWait.
          for(int n = 0; n < 10; n++){
            if( game_data.dataChara[id][(int)OriginalGameData.eCharaData.LEVEL] == game_data.charSkill[id, n, 1] ) {
              this.GetSkillCharList.Add( id );
              this.GetSkillIDList.Add( game_data.charSkill[id, n, 0] );
            }
          }
          game_data.LevelUp(true);

          if( !IsLevelUpFirst[ i ]) {
            IsLevelUpFirst[ i ] = true;
          }

          if( !is_se ) {
            is_se = true;
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(
              eSeNameExtension.GetName(
                SingletonMonoBehaviour< SeList >.Instance.LevelUpSe
                ),
              0.0f
              );
          }

          // Example: with 90 of 100 and 25 added, the level rises and 15 carries into the next
          // pass against the new level's requirement.
          addExp = nowExp + addExp - maxExp;
          maxExp = game_data.GetEXP(game_data.GetLevel(id));
          this.LevelText( i ).text =
            this.GetLevelText( game_data.GetLevel( id ) );
          nowExp = 0;
          game_data.dataChara[id][(int)OriginalGameData.eCharaData.EXP] = 0;
          continue;
        }
        else {
          // 経験値の増加
          game_data.dataChara[id][(int)OriginalGameData.eCharaData.EXP] += addExp;
        }

        break;
      }
      while( true );

      // The gauge is redrawn from the stored experience against the requirement of the current
      // level.
      nowExp = game_data.dataChara[id][(int)OriginalGameData.eCharaData.EXP];
      value = ( float )nowExp / ( float )maxExp;
      // ゲージ描画
      BarRect(i).sizeDelta = new Vector2( GaugeWidth * ( ( float )nowExp / ( float )maxExp ), BarRect(i).sizeDelta.y );
    }

    // ゲイン描画
    bool is_end = true;
    // Experience is finished only when no slot has anything left to receive.
    for( int i = 0; i < 4; i++ ) {
      if( this.GetExp[i] > 0 ) {
        is_end = false;
        break;
      }
    }

    // The labels count up in step with time: at endTime 0.25, a gold total of 400 shows 100.
    if( GetGold > 0 ) {
      SetGoldUI( ( int )( GetGold * endTime ) );
    }

    if( GetExpTotal > 0 ) {
      SetExpUI( ( int )( GetExpTotal * endTime ) );
    }

    // The method returns true only when all experience has been applied and the full time has
    // passed, unless a click has forced both.
    if( is_end ) {
      if( endTime < 1 ) {
        is_end = false;
      } else {
        this.IsExpProc = false;
      }
    }
    return is_end;
  }

  // 英雄ボタンが押せるか
  public bool IsHeroButtonEnable() {
    // True only when the button is both interactable and active in the hierarchy.
    if( !this.HeroButton.interactable ) {
      return false;
    }

    if( !HeroButton.gameObject.activeInHierarchy ) {
      return false;
    }

    return true;
  }

  // 変数の初期化
  private void ValiableInit() {
    // ___gaugeWidth and ___tipsText are not cleared here, so they keep their first lookups.
    ___playerPath = null;        // プレイヤー群の子供群のパス(for get property)
    ___tapWaitImage = null; // タップ待ち画像の格納用(for get property)
    ___barRect = null; // ゲージbarのRectTransformの格納用(for get property)
    ___levelText = null;     // レベルテキストのTextの格納用(for get property)
    ___goldText = null; // 獲得ゴールドのTextの格納用(for get property)
    ___expText = null; // 獲得経験値のTextの格納用(for get property)
    ___backImage = null; // 背景の格納用(for get property)
    ___heroButton = null;

    // 変数の初期化
    GetExp = null;     // ゲイン経験値
    GetExpHold = null; // ゲイン経験値
    IsExpProcEnd = null; // ゲージが進み終わっているか
    IsLevelUpFirst = null; // 初回のレベルアップが済んでいるか
    GetSkillCharList = null;
    GetSkillIDList = null;
  }

  // 変数の確保
  private void ValiableAlloc() {
    // 変数の初期化
    GetExp = new int[4];     // ゲイン経験値
    GetExpHold = new int[4]; // ゲイン経験値
    IsExpProcEnd = new bool[4]; // ゲージが進み終わっているか
    IsLevelUpFirst = new bool[4]; // 初回のレベルアップが済んでいるか
    // The queues start empty on each first call; any skills still queued are discarded.
    GetSkillCharList = new List<int>();
    GetSkillIDList = new List<int>();
  }
}
