/*
 * Holds the actions of the debug buttons: each public method is the work of one button, and
 * SelfNumber is its per-button argument, such as a flag number, map number, save slot, item id,
 * effect id, state id or encoded level change. Toggle actions flip IsToggle through OnToggle,
 * recolour the button via DebugController.GetButtonColor, write the new value into a
 * DebugController field or another singleton, and relabel the button. Go* actions move between
 * overlay windows with ChangeWindow(target, current, parent). The remaining actions read their
 * list data from a Debug* scroll component on the button's parent and call into OriginalGameData,
 * the scene objects or GEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using AUDIO;
using System;
using System.Collections.Generic;
using UserScene;
using UserMap;

/// <summary>
/// デバッグ用メソッドを呼ぶボタンクラスです
/// </summary>
public class DebugMethodButton : MonoBehaviour
{
    /// <summary>
    /// The button's on/off state, flipped only by OnToggle; ChangeColor and GoEnemyAction read it
    /// to recolour a button.
    /// </summary>
    [NonSerialized] public bool IsToggle = false;
    /// <summary>
    /// Meaning depends on the action. GoEnemyAction overwrites it with the button's index, while
    /// every other action reads it as it was set.
    /// </summary>
    public int SelfNumber;
    Text selfText = null;

    /// <summary>
    /// 自身の名前テキスト
    /// </summary>
    private Text SelfText
    {
        get
        {
            // The first Text found in this object or its children is cached on first use.
            if (selfText == null)
            {
                selfText = GetComponentInChildren<Text>();
            }

            return selfText;
        }
    }

    /// <summary>
    /// 自身の名前テキスト
    /// </summary>
    void SetText( string _text )
    {
        SelfText.text = _text;
    }

    /// <summary>
    /// トグル
    /// </summary>
    private void OnToggle()
    {
        // XOR with true flips the state: false becomes true and true becomes false. The colour is
        // then updated from the new value.
        bool check = true;
        IsToggle ^= check;

        gameObject.GetComponent<Image>().color = SingletonMonoBehaviour<DebugController>.Instance.GetButtonColor(IsToggle);
    }

    /// <summary>
    /// 色のみの変更
    /// </summary>
    private void ChangeColor(DebugMethodButton _class)
    {
        // Recolours another button from its current IsToggle without flipping it.
        _class.gameObject.GetComponent<Image>().color = SingletonMonoBehaviour<DebugController>.Instance.GetButtonColor(_class.IsToggle);
    }

    #region このクラスで使用するメソッド

    public void NonMethod()
    {
    }

    /// <summary>
    /// デバッグボタン表示On/Off
    /// </summary>
    public void DebugButtonOnOff()
    {
        OnToggle();
        // Toggled on, the Off-window Debug button drops to alpha 0.01; toggled off, it returns to
        // 0.5.
        if (IsToggle)
        {
            SingletonMonoBehaviour<DebugController>.Instance.OffButtonHide();
            SetText("デバッグボタン Off");
        }
        else
        {
            SingletonMonoBehaviour<DebugController>.Instance.OffButtonShow();
            SetText("デバッグボタン On");
        }
    }

    /// <summary>
    /// FPS表示On / Off
    /// </summary>
    public void FPSOnOff()
    {
        OnToggle();
        // FPSManager.IsFpsShow copies the toggle, so the display and the label always agree with
        // IsToggle.
        SingletonMonoBehaviour<FPSManager>.Instance.IsFpsShow = IsToggle;
        if (IsToggle)
        {
            SetText("FPS On");
        }
        else
        {
            SetText("FPS Off");
        }
    }

    /// <summary>
    /// FPSの描画間引き設定
    /// </summary>
    public void FPSMode()
    {
        OnToggle();
        if (IsToggle)
        {
            // FrameRateSyncType is set first and UpdateFrameRateSyncCount is called right after,
            // in both branches.
            SingletonMonoBehaviour<FPSManager>.Instance.FrameRateSyncType = FPSManager.eSyncType.HalfSync;
            SingletonMonoBehaviour<FPSManager>.Instance.UpdateFrameRateSyncCount();
            SetText("負荷：半分");
        }
        else
        {
            SingletonMonoBehaviour<FPSManager>.Instance.FrameRateSyncType = FPSManager.eSyncType.Sync;
            SingletonMonoBehaviour<FPSManager>.Instance.UpdateFrameRateSyncCount();
            SetText("負荷：通常");
        }
    }

    /// <summary>
    /// フラグ画面
    /// </summary>
    public void GoFlag()
    {
        // Top-level windows pass On as both source and parent, so Back from them returns to On.
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.FLAG_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// フィールド画面
    /// </summary>
    public void GoField()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.FIELD_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// 戦闘画面
    /// </summary>
    public void GoBattle()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.BATTLE_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// パッド画面
    /// </summary>
    public void GoPad()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.PAD_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    public void GoFont()
    {
    }

    /// <summary>
    /// 汎用エフェクト再生
    /// </summary>
    public void GoEffect()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.EFFECT_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// セーブ画面
    /// </summary>
    public void GoSave()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.SAVE_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// ロード画面
    /// </summary>
    public void GoLoad()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.LOAD_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// データ操作画面
    /// </summary>
    public void GoData()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.DATA_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// エンカウント操作画面
    /// </summary>
    public void GoEnc()
    {
        // Opened from the Field window, so Back goes to Field and a second Back goes to On.
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.ENC_PATH, DebugController.FIELD_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// アイテム付与画面
    /// </summary>
    public void GoItem()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.ITEM_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// 天候変更画面
    /// </summary>
    public void GoWeather()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.WEATHER_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// βテスト用機能画面
    /// </summary>
    public void GoBeta()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.BETA_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    public void GoEvent()
    {
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.EVENT_PATH, DebugController.ON_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// 広告消去On/Off
    /// </summary>
    public void OnPremium()
    {
        OnToggle();
        // SysAdsDel on OriginalGameData copies the toggle state.
        SingletonMonoBehaviour<OriginalGameData>.Instance.SysAdsDel = IsToggle;
        if (IsToggle)
        {
            SetText("広告消去 On");
        }
        else
        {
            SetText("広告消去 Off");
        }
    }

    /// <summary>
    /// フラグ操作
    /// </summary>
    public void ChangeFlag()
    {
        OnToggle();
        if (IsToggle)
        {
            // SelfNumber is the flag number passed to ms_EV_EF_ON or ms_EV_EF_OFF.
            SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.ms_EV_EF_ON(SelfNumber);
        }
        else
        {
            SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.ms_EV_EF_OFF(SelfNumber);
        }
    }

    /// <summary>
    /// プレイヤー当たり判定On/Off
    /// </summary>
    public void MainPlayerCollOnOff()
    {
        OnToggle();
        // IsDebugMainPlayerColl true means collision is switched off, which is why the label reads
        // "Off" when the toggle is on.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugMainPlayerColl = IsToggle;
        if (IsToggle)
        {
            SetText("プレイヤー衝突判定 Off");
        }
        else
        {
            SetText("プレイヤー衝突判定 On");
        }
    }

    /// <summary>
    /// マップボタン
    /// </summary>
    public void GoMap()
    {
        // Opened from the Field window, so Back returns to Field.
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.MAP_PATH, DebugController.FIELD_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// エンカウントキャンセルOn / OFF
    /// </summary>
    public void EncountCanselOnOff()
    {
        OnToggle();
        // IsDebugEncountCansel true is labelled as no encounters.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugEncountCansel = IsToggle;
        if (IsToggle)
        {
            SetText("エンカウントなし");
        }
        else
        {
            SetText("エンカウントあり");
        }
    }

    public void FrontCollChangeDirCanselOnOff()
    {
    }

    /// <summary>
    /// メッセージオートスキップ操作
    /// </summary>
    public void MessageAutoSkipOnOff()
    {
        OnToggle();
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugMessageAutoSkip = IsToggle;
        if (IsToggle)
        {
            SetText("メッセージ AutoSkip On");
        }
        else
        {
            SetText("メッセージ AutoSkip Off");
        }
    }

    /// <summary>
    /// 対象のマップへ飛ぶ
    /// </summary>
    public void ChangeMap()
    {
        // Works once: after the first press IsToggle stays true and nothing here clears it, so
        // later presses return early.
        if (IsToggle)
        {
            return;
        }

        OnToggle();
        // Field eventers are deleted before the map change is requested with SelfNumber as the map
        // number. The field scene must exist, because GetScene's result is used unchecked.
        SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.DeleteAllEventer(eSceneKind.Field);

        FieldScene scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(eSceneKind.Field);
        scene.SetMapChange(SelfNumber);
    }


    /// <summary>
    /// 敵アクション指定ボタン
    /// </summary>
    public void GoEnemyAction()
    {
        // Opens from the Battle window. The buttons found under EnemyAction's content are numbered
        // 0 to n-1 in hierarchy order and labelled from 1, e.g. the third button gets SelfNumber 2
        // and the label "敵アクション指定：3". Each is recoloured from its own IsToggle so earlier
        // selections stay visible.
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.ENEMY_ACTION_PATH, DebugController.BATTLE_PATH, DebugController.ON_PATH);
        GameObject root = SingletonMonoBehaviour<DebugController>.Instance.GetChild(DebugController.ENEMY_ACTION_PATH);
        DebugMethodButton[] bts = root.GetComponentsInChildren<DebugMethodButton>();
        int len = bts.Length;
        for (int i = 0; i < len; i++)
        {
            bts[i].SelfNumber = i;
            bts[i].SetText("敵アクション指定：" + (i + 1));
            ChangeColor(bts[i]);
        }
    }

    /// <summary>
    /// バトルのスピードをもっと上げる
    /// </summary>
    public void EffectSpeedOnOff()
    {
        OnToggle();
        // IsDebugBattleSpeedEffect copies the toggle.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugBattleSpeedEffect = IsToggle;
        if (IsToggle)
        {
            SetText("BattleSpeed エフェクト反映 On");
        }
        else
        {
            SetText("BattleSpeed エフェクト反映 Off");
        }
    }

    /// <summary>
    /// バトルのスピードをもっと上げる
    /// </summary>
    public void DamageSpeedOnOff()
    {
        OnToggle();
        // IsDebugBattleSpeedDamage copies the toggle.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugBattleSpeedDamage = IsToggle;
        if (IsToggle)
        {
            SetText("BattleSpeed ダメージ数値反映 On");
        }
        else
        {
            SetText("BattleSpeed ダメージ数値反映 Off");
        }
    }

    /// <summary>
    /// プレイヤー無敵
    /// </summary>
    public void PlayerInvincible()
    {
        OnToggle();
        // IsDebugPlayerInvincible copies the toggle.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugPlayerInvincible = IsToggle;
        if (IsToggle)
        {
            SetText("味方無敵 On");
        }
        else
        {
            SetText("味方無敵 Off");
        }
    }

    /// <summary>
    /// 敵無敵
    /// </summary>
    public void EnemyInvincible()
    {
        OnToggle();
        // IsDebugEnemyInvincible copies the toggle.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugEnemyInvincible = IsToggle;
        if (IsToggle)
        {
            SetText("敵無敵 On");
        }
        else
        {
            SetText("敵無敵 Off");
        }
    }

    /// <summary>
    /// 味方一撃死
    /// </summary>
    public void PlayerDeath()
    {
        OnToggle();
        // IsDebugPlayerDeath copies the toggle.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugPlayerDeath = IsToggle;
        if (IsToggle)
        {
            SetText("味方一撃死 On");
        }
        else
        {
            SetText("味方一撃死 Off");
        }
    }

    /// <summary>
    /// 敵一撃死
    /// </summary>
    public void EnemyDeath()
    {
        OnToggle();
        // IsDebugEnemyDeath copies the toggle.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugEnemyDeath = IsToggle;
        if (IsToggle)
        {
            SetText("敵一撃死 On");
        }
        else
        {
            SetText("敵一撃死 Off");
        }
    }


    /// <summary>
    /// ステート画面
    /// </summary>
    public void GoState()
    {
        // Opened from the Battle window, so Back returns to Battle.
        SingletonMonoBehaviour<DebugController>.Instance.ChangeWindow(DebugController.STATE_PATH, DebugController.BATTLE_PATH, DebugController.ON_PATH);
    }

    /// <summary>
    /// ステート表示On/Off
    /// </summary>
    public void StateOnOff()
    {
        OnToggle();
        // IsDebugViewState copies the toggle; the label is not changed.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugViewState = IsToggle;
    }


    /// <summary>
    /// 次の敵のアクションを指定したアクションに差し替える
    /// </summary>
    public void SetEnemyAction()
    {
        OnToggle();
        if (IsToggle)
        {
            // The last button switched on wins, and several buttons can be toggled on at once.
            SingletonMonoBehaviour<DebugController>.Instance.DebugSetEnemyAction = SelfNumber;
        }
        else
        if (SingletonMonoBehaviour<DebugController>.Instance.DebugSetEnemyAction == SelfNumber)
        {
            // Switching a button off clears the choice to -1 only if that button holds it. E.g.
            // with button 3 chosen, turning off button 1 leaves 3 in place.
            SingletonMonoBehaviour<DebugController>.Instance.DebugSetEnemyAction = -1;
        }
    }

    /// <summary>
    /// フォント変更用のボタンを押した時
    /// </summary>
    public void SetFontButton()
    {
        // The parent must carry DebugScrollFont. Pressing the button that is already selected does
        // nothing.
        DebugScrollFont root = this.transform.parent.GetComponent<DebugScrollFont>();
        if (root.NowSelectID != SelfNumber)
        {
            root.NowSelectID = SelfNumber;
            gameObject.GetComponent<Image>().color = SingletonMonoBehaviour<DebugController>.Instance.GetButtonColor(true);

            // フォント指定
            Font font = (Font)Resources.Load("Fonts/" + gameObject.GetComponentInChildren<Text>().text);
            // Resources.FindObjectsOfTypeAll also returns inactive Text objects, so hidden UI gets
            // the font too.
            Text[] ts = Resources.FindObjectsOfTypeAll(typeof(Text)) as Text[];
            foreach (Text t in ts)
            {
                t.font = font;
            }
        }
    }

        /// <summary>
    /// セーブデータ保存ボタン
    /// </summary>
    public void SaveButton()
    {
        // Saving only ever turns the toggle on and never off, so the colour marks slots written in
        // this session.
        if (!IsToggle)
        {
            OnToggle();
        }

        SingletonMonoBehaviour<OriginalGameData>.Instance.MainPlayerPositionSave();
        // The player position is stored before the save call. The slot is 1 + SelfNumber, so
        // SelfNumber 0 writes slot 1.
        SingletonMonoBehaviour<OriginalGameData>.Instance.SaveGameData(true, 1 + SelfNumber, 12);
    }

    /// <summary>
    /// セーブデータ読込ボタン
    /// </summary>
    public void LoadButton()
    {
        // 読込
        SingletonMonoBehaviour<OriginalGameData>.Instance.SaveGameData(false, 1 + SelfNumber, 12);

        // 指定したデータでタイトル開始
        SceneManager scene_manager = SingletonMonoBehaviour<SceneManager>.Instance;
        // The data is read before this check, so the load happens even when a TitleScene exists.
        // In that case the reset and scene change below are skipped.
        TitleScene scene_title = scene_manager.GetScene<TitleScene>(UserScene.eSceneKind.Title);
        if (scene_title != null)
        {   // 始まっていない
            return;
        }

        // BGM停止
        SingletonMonoBehaviour<AudioManager>.Instance.StopBgm();

        // エフェクトを見えないようにして中断する
        SingletonMonoBehaviour<EffectManager>.Instance.DataClear(0);

        // 多数あるシーンのデータを消去
        SingletonMonoBehaviour<SceneChangeDataHold>.Instance.AllDataClear();

        // キャラマネージャーデータ空に
        if (CharacterManager.Instance != null)
        {
            // CharacterManager.Instance is checked for null before clearing it.
            CharacterManager.Instance.DataClear();
        }

        // The coroutine runs on this component, so this button's GameObject has to stay active
        // until it finishes, or Unity stops it.
        StartCoroutine(LoadButtonBackTitle());
    }

    /// <summary>
    /// タイトルへ戻る処理
    /// </summary>
    private IEnumerator LoadButtonBackTitle()
    {
        // シーン開始
        var m_scene = SingletonMonoBehaviour<SceneChangeManager>.Instance.ChangeSceneAsync(eSceneName.TitleScene);  //シーンを読み込む
        // The inner enumerator is driven by hand and each Current is yielded, so whatever waits it
        // yields still take effect here.
        while (m_scene.MoveNext()) { yield return m_scene.Current; }  //ロード待機


        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
        // Yielding a plain value such as -1 makes Unity wait one frame.
        yield return -1;

        // タイトル初期化
        TitleScene m_title = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
        // Polls once per frame until the title scene has registered itself with SceneManager.
        while (m_title == null)
        {
            yield return -1;

            m_title = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<TitleScene>(UserScene.eSceneKind.Title);
        }

        // NowProcCount goes up once after the scene load and once after the title appears.
        SingletonMonoBehaviour<LoadingManager>.Instance.NowProcCount++;
        yield return -1;

        // コンティニュー完了まで進める
        m_title.LoadAfterInitSetting(true);
    }

    /// <summary>
    /// プレイ時間を加算する
    /// </summary>
    public void AddGold()
    {
        // SelfNumber is added to UserPlayTime as is, with no bound.
        SingletonMonoBehaviour<OriginalGameData>.Instance.UserPlayTime += SelfNumber;
    }

    /// <summary>
    /// ヒーローポイントを変更する
    /// </summary>
    public void AddHeroPoint()
    {
        // HeroPoint changes by SelfNumber with no clamp.
        SingletonMonoBehaviour<OriginalGameData>.Instance.HeroPoint += SelfNumber;
    }

    /// <summary>
    /// Charaレベルを変更する
    /// </summary>
    public void ChangeCharaLevel()
    {
        // SelfNumber packs character index × 256 plus a change from -10 upward. Worked example:
        // 513 gives tl 523, ch 2 and add 1. 511 gives tl 521, ch 2 and add 511 - 512 = -1. The +10
        // keeps small negative changes in the same character.
        int tl = SelfNumber + 10; // プラスマイナスを考慮して整数のみに
        int ch = tl >> 8;
        int add = SelfNumber - (ch << 8);
        OriginalGameData ogd = SingletonMonoBehaviour<OriginalGameData>.Instance;

        // The new level is kept between 1 and 99.
        ogd.dataChara[ch][ePARAM.LV] = Mathf.Clamp(ogd.dataChara[ch][ePARAM.LV] + add, 1, 99);

        string txt = "名前：" + ogd.charStr[ch, 0] + "\nLevel : " + ogd.dataChara[ch][ePARAM.LV];
        // The parent needs a child named "Text", which shows the character's name and new level.
        this.transform.parent.Find("Text").gameObject.GetComponent<Text>().text = txt;
    }

    /// <summary>
    /// ステートボタン
    /// </summary>
    public void StatePlayerButton()
    {
        OnToggle();
        // Allows StateOn to apply states to side 0.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugStatePlayer = IsToggle;
    }

    /// <summary>
    /// ステートボタン
    /// </summary>
    public void StateEnemyButton()
    {
        OnToggle();
        // Allows StateOn to apply states to side 1.
        SingletonMonoBehaviour<DebugController>.Instance.IsDebugStateEnemy = IsToggle;
    }

    /// <summary>
    /// ステート関係なく強制でアイコン付与
    /// </summary>
    public void StateOn()
    {
        // Does nothing outside battle.
        BattleScene scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(eSceneKind.Battle);
        if (scene == null)
        {
            return;
        }

        OriginalGameData ogd = SingletonMonoBehaviour<OriginalGameData>.Instance;

        // ステートは全部
        for (int id = 0; id < 2; id++)
        {
            // Side 0 is processed only while IsDebugStatePlayer is on and side 1 only while
            // IsDebugStateEnemy is on; with both off, nothing changes.
            if (id == 0)
            {
                if (!SingletonMonoBehaviour<DebugController>.Instance.IsDebugStatePlayer)
                {
                    continue;
                }
            }
            else
            {
                if (!SingletonMonoBehaviour<DebugController>.Instance.IsDebugStateEnemy)
                {
                    continue;
                }
            }

            // ステートアイコン
            if (SelfNumber < 17)
            {
                // SelfNumber 0 to 16 are states, 17 and 18 do nothing, and 19 and up are buffs.
                int kind = ogd.GetHitState(SelfNumber, -1);

                // 状態異常毎に色を変える処理
                switch (SelfNumber)
                {
                    case 2:
                        // States 2 and 9 force the icon kind to 2, whatever GetHitState returned.
                        // btST below still stores GetHitState's value, not this kind.
                        kind = 2;
                        break;
                    case 9:
                        kind = 2;
                        break;
                }

                // A state not yet set adds an icon; an existing one only has its kind changed, so
                // no second icon appears.
                if (ogd.btST[id][SelfNumber] == 0)
                {   // 状態異常に掛かってないならアイコン追加
                    scene.AddStateIcon(id, SelfNumber, kind);
                }
                else
                {   // ステートＵＩはそのまま、種類だけ書き換える
                    scene.OverrideStateIcon(id, SelfNumber, kind);
                }

                ogd.btST[id][SelfNumber] = ogd.GetHitState(SelfNumber, -1);
                // The btST_skip entry for this state is set to true.
                ogd.btST_skip[id][SelfNumber] = true;
            }

            // バフアイコン
            if (SelfNumber >= 19)
            {
                // 19 to 23 map to buffs 0 to 4 at +3, and 24 to 28 map to buffs 0 to 4 at -3. E.g.
                // 25 gives buff_num 6, which becomes 1 with add_num -3.
                int buff_num = SelfNumber - 19;
                int add_num = 3;

                if (buff_num > 4)
                {
                    buff_num -= 5;
                    add_num *= -1;
                }

                // A buff of the opposite sign is cleared to 0 and its icon removed, so one press
                // cancels it instead of flipping it. A second press then applies the new
                // direction.
                if ((ogd.btBF[id][buff_num] > 0 && add_num < 0) || (ogd.btBF[id][buff_num] < 0 && add_num > 0))
                {   // 逆方向のバフが掛かっている時はバフ解除
                    ogd.btBF[id][buff_num] = 0;
                    scene.RemoveStateIcon(id, buff_num + 19);
                }
                else
                {
                    if (ogd.btBF[id][buff_num] == 0)
                    {   // バフが掛かってないならアイコン追加
                        // Icon ids reuse the button numbering, buff_num + 19, for both directions.
                        scene.AddStateIcon(id, buff_num + 19, add_num);
                    }
                    else
                    {   // ステートＵＩはそのまま、種類だけ書き換える
                        scene.OverrideStateIcon(id, buff_num + 19, add_num);
                    }

                    // btBF is set to exactly +3 or -3, never stacked, and its skip flag is set.
                    ogd.btBF[id][buff_num] = add_num;
                    ogd.btBF_skip[id][buff_num] = true;
                }
            }
        }
    }

    /// <summary>
    /// エンカウント実行
    /// </summary>
    public void RunEncount()
    {
        // エンカウント
        FieldScene scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
        // An encounter is started first, then its table is replaced. The field scene must exist,
        // because GetScene's result is used unchecked.
        scene.SetEncount(true, false);
        // The EncountTable is taken from the children of the scene's EncParent.
        EncountTable enc_table = scene.EncParent.GetComponentInChildren<EncountTable>();

        // ラスムの停止用なので全部off
        SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.IsPlayerStopEvent = false;

        // 値の反映
        DebugScrollEncount root = this.transform.parent.GetComponentInChildren<DebugScrollEncount>();

        // 選択した出現テーブルを与える
        var table_list = enc_table.TableDic[root.KeyList[SelfNumber]];
        // SelfNumber indexes both lists: KeyList gives the TableDic key, and TableList gives the
        // index within that key's list.
        var table_header = table_list[root.TableList[SelfNumber]];

        // The chosen entry is handed to OriginalGameData.SetTableData.
        SingletonMonoBehaviour<OriginalGameData>.Instance.SetTableData(table_header);
    }

    /// <summary>
    /// アイテムボタン
    /// </summary>
    public void ItemButton()
    {
        // The toggle only changes this button's colour; both branches run whatever its state.
        OnToggle();
        OriginalGameData ogd = SingletonMonoBehaviour<OriginalGameData>.Instance;
        DebugScrollItem obj = this.transform.parent.gameObject.GetComponent<DebugScrollItem>();

        if (SelfNumber != -1)
        {
            // Adds DebugItemLength, which may be negative or zero, to item SelfNumber, then
            // refreshes this button's label through DebugScrollItem.
            ogd.AddItem(SelfNumber, SingletonMonoBehaviour<DebugController>.Instance.DebugItemLength);
            obj.SetButtonText(SelfNumber, gameObject);
        }
        else
        {
            // SelfNumber -1 means every item from 0 to GetItemArrayLength() - 1, each getting the
            // same amount.
            int length = SingletonMonoBehaviour<DebugController>.Instance.DebugItemLength;
            int max = ogd.GetItemArrayLength();
            for (int i = 0; i < max; i++)
            {
                ogd.AddItem(i, length);
            }
        }
    }

    public void ItemPlus()
    {
        OnToggle();
        if (IsToggle)
        {
            // Sets the amount ItemButton uses. Turning any amount button off resets it to 0, even
            // if another amount button is still on.
            SingletonMonoBehaviour<DebugController>.Instance.DebugItemLength = SelfNumber;
        }
        else
        {
            SingletonMonoBehaviour<DebugController>.Instance.DebugItemLength = 0;
        }
    }

    public void ItemMinus()
    {
        OnToggle();
        if (IsToggle)
        {
            // The amount is negated, e.g. SelfNumber 10 gives -10.
            SingletonMonoBehaviour<DebugController>.Instance.DebugItemLength = SelfNumber * -1;
        }
        else
        {
            SingletonMonoBehaviour<DebugController>.Instance.DebugItemLength = 0;
        }
    }

    public void OnEffect()
    {
        // シーンでいない場合、戻る
        FieldScene fieldScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(eSceneKind.Field);
        BattleScene battleScene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(eSceneKind.Battle);
        // Plays nothing unless a field or battle scene exists.
        if (fieldScene == null && battleScene == null)
        {
            return;
        }

        // The viewport's centre (0.5, 0.5) is converted to world space with Camera.main, which
        // must exist.
        Vector2 effecyPoint = UnityEngine.Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0.5f));
        // SelfNumber is the effect id; the battle flag is true when a battle scene exists.
        int id = SingletonMonoBehaviour<EffectManager>.Instance.CreateEffectDataList(SelfNumber, effecyPoint, false, 0, 0, 0, (battleScene != null) ? true : false, true); // 画面中央で再生
        // The created effect plays its waiting animation once.
        SingletonMonoBehaviour<EffectManager>.Instance.PlayWaitingAnimetionIndex(id, 1);    // 1ループ
    }

    public void ChangeWeather()
    {
    }

    public void HRP_Recovary()
    {
    }

    public void HRP_EncountDisable()
    {
    }

    /// <summary>
    /// 次のターンを必ずクリティカルにする
    /// </summary>
    public void HRP_Critical()
    {
        // This and the other HRP_ calls below return silently outside battle.
        BattleScene scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);
        if (scene == null)
        {   // シーンが存在しない場合戻る
            return;
        }

        // Forwards to BattleScene.HRP_NextCritical.
        scene.HRP_NextCritical();
    }

    /// <summary>
    /// 全スキルのＣＴをクリアする
    /// </summary>
    public void HRP_SkillReset()
    {
        BattleScene scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);
        if (scene == null)
        {   // シーンが存在しない場合戻る
            return;
        }

        // Forwards to BattleScene.HRP_SkillCTReset.
        scene.HRP_SkillCTReset();
    }

    /// <summary>
    /// 対象にバフを与える
    /// </summary>
    public void HRP_SetBuf()
    {
        BattleScene scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle);
        if (scene == null)
        {   // シーンが存在しない場合戻る
            return;
        }

        // Forwards to BattleScene.HRP_AddBuff.
        scene.HRP_AddBuff();
    }

    public void HRP_ResultAxcel()
    {
    }


    /// <summary>
    /// イベント呼び出し用
    /// </summary>
    public void SetEvent()
    {
        // The parent must carry DebugScrollEvent, whose EventNameList is indexed by SelfNumber.
        DebugScrollEvent root = this.transform.parent.gameObject.GetComponent<DebugScrollEvent>();
        FieldScene fsc = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(eSceneKind.Field);
        // The field scene is checked before the battle scene, so the event goes to the field when
        // both exist.
        if (fsc != null)
        {
            SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.SetEventer("ev_debug", root.EventNameList[SelfNumber], UserScene.eSceneKind.Field);
            // After registering "ev_debug", BackPage leaves the Event window.
            SingletonMonoBehaviour<DebugController>.Instance.BackPage();
            return;
        }

        BattleScene fbs = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<BattleScene>(eSceneKind.Battle);
        if (fbs != null)
        {
            // Same registration for battle. With neither scene present nothing happens and the
            // window stays open.
            SingletonMonoBehaviour<UserLibrary.GEvent>.Instance.SetEventer("ev_debug", root.EventNameList[SelfNumber], UserScene.eSceneKind.Battle);
            SingletonMonoBehaviour<DebugController>.Instance.BackPage();
            return;
        }
    }

    #endregion

}
