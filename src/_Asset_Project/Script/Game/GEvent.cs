/*
 * Adds this game's own script commands and UI hooks to the adventure event runner. GameOriEvent
 * folds each command number into one of three ranges: 5000s for characters, 6000s for game data
 * and scene actions, 7000s for loading data tables. It then calls the matching handler, which
 * reads its arguments in order with ReadEvent and switches on PrevEventNumber for the exact
 * command. A command that has to wait moves readPosition[playingNumber] back over what it read, so
 * it is read again on a later pass. Talk start and end switch canvases and run a coroutine that
 * fades the field UI, steered by flags that FieldUIFadeProc writes and FieldUIFade polls.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

namespace UserLibrary
{
    /// <summary>
    /// オリジナルのイベントクラス
    /// </summary>
	public partial class GEvent : AdventureEvent<GEvent>
	{
        // ------------------------------------------------------------
		// メンバ変数

        private const float FIELD_UI_FADE_SPEED = 0.3f;
        /// <summary>
        /// Fetched from UIManager under Canvas_Field on first read and cached in fieldUIGroup. A
        /// null result is not cached, so the lookup is tried again on every read until it succeeds.
        /// Every alpha write in FieldUIFade and the check in IsFIeldUIFadeOutCheck go through this
        /// getter.
        /// </summary>
        public CanvasGroup FieldUIGroup
        {
            get
            {
                if (null == fieldUIGroup)
                {
                    fieldUIGroup = UIManager.Instance.GetUI<CanvasGroup>(UserUI.eUIKind.Canvas_Field);
                }
                return fieldUIGroup;
            }
        }
        private CanvasGroup fieldUIGroup = null;
        /// <summary>
        /// Holds the running FieldUIFade coroutine. FieldUIFadeProc starts a new fade only while
        /// this is null, and FieldUIFade sets it back to null as its very last step, so at most one
        /// fade started through FieldUIFadeProc runs at a time.
        /// </summary>
        public Coroutine FieldUIFadeCoroutine = null;
        /// <summary>
        /// Direction of the fade now running, rewritten by FieldUIFade at the start of each pass.
        /// FieldUIFadeProc compares a new request against it to tell a reversal from a repeat.
        /// </summary>
        private bool IsFieldFadeIn = false;
        /// <summary>
        /// Raised by FieldUIFadeProc when a request in the opposite direction arrives mid-fade.
        /// FieldUIFade polls it every frame, clears it and restarts in the other direction from the
        /// alpha it had reached.
        /// </summary>
        private bool IsFieldFadeReverse = false;
        /// <summary>
        /// While true, FieldUIFadeProc starts nothing and a fade-in already running stops and hides
        /// the field UI. Command 6052 clears it before it starts a fade-in.
        /// </summary>
        public bool IsFieldUIFadeCansel = false;

        //-------------------------------

        public ConsumeCheckUI ConsumeUI
        {
            // Same lazy lookup as FieldUIGroup, against Canvas_HeroPoint. MainProc, SetConsumeUI
            // and command 6027 all reach the consume dialog through this getter.
            get
            {
                if (null == consumeUI)
                {
                    consumeUI = UIManager.Instance.GetUI<ConsumeCheckUI>(UserUI.eUIKind.Canvas_HeroPoint);
                }
                return consumeUI;
            }
        }
        private ConsumeCheckUI consumeUI = null;

        // イベントエフェクトの番号
        private int[] EventEffectIndex = new int[30];

        // --------------------------------------
        // フィールドなどの移動したかどうか

        public bool IsPlayerStopEvent { get; set; }

        // ------------------------------------------------------------

        // ------------------------------------------------------------
        /// 初期化
        protected new void Awake()
		{
            // Base initialisation runs first, then the stop flag starts false. OnTalkUI and
            // commands 5028 and 6031 set it; OffTalkUI and commands 5029 and 6032 clear it.
            base.Awake();
			IsPlayerStopEvent = false;
		}

        // ------------------------------------------------------------
        // 処理

        // ---------------------
        /// メイン処理
        public override bool MainProc()
        {
            // A false from the base step is returned at once, before the consume dialog is looked
            // at.
            if (!base.MainProc())
            {
                return false;
            }
            // When the dialog was opened by a script command (IsEvent), only its IsProc state is
            // read here. Otherwise the dialog gets one Proc step on each call, and a true result
            // from that step also makes this method return false.
            if (ConsumeUI.IsEvent)
            {
                if (ConsumeUI.IsProc)
                {
                    return false;
                }
            }
            else if (ConsumeUI.Proc(this))
            {
                return false;
            }
            // Reached only when the base step returned true and neither dialog branch returned
            // false.
            return true;
        }

        // スクリプトイベント
        public override bool GameOriEvent(int _nowEvent)
		{
            //イベント判定
            while (true)
            {
                // Any number from 5000 to 5999 becomes 5000, 6000–6999 becomes 6000 and 7000–7999
                // becomes 7000. The handlers read the exact command back from PrevEventNumber, so
                // script command 5004 ends up in case 5004 of PlayEventChara. Numbers outside
                // these ranges match no case, and the method still returns true.
                if ((5000 <= _nowEvent) && (_nowEvent < 6000))
                {
                    _nowEvent = 5000;
                }
                else if ((6000 <= _nowEvent) && (_nowEvent < 7000))
                {
					_nowEvent = 6000;
	            }
                else if ((7000 <= _nowEvent) && (_nowEvent < 8000))
                {
                    _nowEvent = 7000;
                }
				// A handler that returns false sends the loop round again with the folded number,
				// which calls the same handler once more. A true result breaks out.
				switch(_nowEvent)
				{
				case 5000:	// キャラ移動
					if(!PlayEventChara()){ continue; }
					break;
				case 6000:	// ゲームデータ
					if(!PlayEventGameData()){ continue; }
					break;
				case 7000:	// データリスト
					if(!PlayEventDataList()){ continue; }
					break;
				}
				break;
			}
			return true;
		}

		// ---------------------
		/// 会話はタイミング方式
		public override bool ms_EV_TALK() { return base.ms_EV_TALK(); }

        // ---------------------
        /// メッセージ追加
        public override void EntryMessage(string _title, string _mes)
        {
            //テレビ英語のための改行コードの調整（会話タイプ１）
            if (LocaleManager.Instance.m_now_language == eLocaleLanguage.EN)
            {
                // English only: the text is rewrapped for the message window with conversion type
                // 0 before it is queued. Other languages reach GMessage unchanged.
                _mes = EnglishLineFeedConverter_2(ENGLISH_MES_CONV_TYPE_0, _mes);
            }

            GMessage.Instance.SetMessage(_title, _mes);
        }

        // --------------------
        /// イベント中の背景UIの透明化表示
        public void FieldUIFadeProc(bool _isFadeIn)
        {
            // XOR with true negates, so _isFadeIn ^ reverseBool below is simply !_isFadeIn.
            bool reverseBool = true;
            // A cancel in force drops the request entirely, even when no fade is running, so
            // neither direction can start until the flag is cleared.
            if(true == IsFieldUIFadeCansel)
            {
                return;
            }

            // With no fade running, a new one starts at the full FIELD_UI_FADE_SPEED. FieldUIFade
            // shortens that time itself when the alpha is already part of the way there.
            if(null == FieldUIFadeCoroutine)
            {
                FieldUIFadeCoroutine = StartCoroutine(FieldUIFade(_isFadeIn, FIELD_UI_FADE_SPEED));
            }
            else
            {
                // A request opposite to the running direction flags a reversal, and a request in
                // the same direction is ignored. Example: a fade-out is running (IsFieldFadeIn
                // false) and a fade-in is asked for. !true is false, which equals IsFieldFadeIn,
                // so IsFieldFadeReverse becomes true.
                if(IsFieldFadeIn == (_isFadeIn ^ reverseBool))
                {
                    IsFieldFadeReverse = true;
                }
            }
        }

        // --------------------------
        /// 会話開始
        public override void OnTalkUI(bool _isMesWin)
        {
            UIManager ui = UIManager.Instance;

            // The field UI starts fading out first. Then the pad, item list and selection canvases
            // are hidden, and the talk canvas is shown only when the talk uses the message window.
            FieldUIFadeProc(false);
            ui.SetUIActive(UserUI.eUIKind.Canvas_Pad, false);
            ui.SetUIActive(UserUI.eUIKind.Canvas_List_Item, false);
            ui.SetUIActive(UserUI.eUIKind.Canvas_Select, false);

            if (true == _isMesWin)
            {
                ui.SetUIActive(UserUI.eUIKind.Canvas_Talk, true);
            }
            // The stop flag is set before the party is halted, and OffTalkUI clears it again.
            IsPlayerStopEvent = true;

            // Stops every party member and zeroes the main player's move direction, so no
            // direction carried in from before the talk is left applied.
            CharacterManager.Instance.SetCharacterMoveStopParty();
            CharacterManager.Instance.SetMainPlayerMoveDirection(Vector2.zero);
        }
        /// 会話終了
        public override void OffTalkUI()
        {
            UIManager ui = UIManager.Instance;

            // Undoes OnTalkUI: the field UI fades back in, the pad returns, the selection and talk
            // canvases close and the stop flag is cleared.
            FieldUIFadeProc(true);
            ui.SetUIActive(UserUI.eUIKind.Canvas_Pad, true);
            ui.SetUIActive(UserUI.eUIKind.Canvas_Select, false);
            ui.SetUIActive(UserUI.eUIKind.Canvas_Talk, false);
            IsPlayerStopEvent = false;
        }

        // --------------------------------------------------------------------------------
        // 指定

        //　フィールド背景ＵＩのフェード状態で生成OKかどうか
        public bool IsFIeldUIFadeOutCheck()
        {
            // True once alpha drops below 0.01, so a fade-out in its last frames already counts. A
            // finished fade-out sets alpha to exactly 0.
            return (FieldUIGroup.alpha < 0.01f);
        }

		// --------------------------------------------------------------------------------

        // フィールド背景ＵＩの半透明化処理
        IEnumerator FieldUIFade(bool _isFadeIn, float _time)
        {
            // reverseBool is XORed with the direction to flip it on a reversal. m_isFadeInCansel
            // records that a fade-in stopped on cancel, so the UI is hidden after the loop.
            bool reverseBool = true;
            bool m_isFadeInCansel = false;

            // Each pass runs one fade from the current alpha. A reversal continues the loop with
            // the direction flipped; every other way out of a pass breaks out of the loop.
            while (true)
            {
                IsFieldFadeIn = _isFadeIn;

                // 計算の出発点となるアルファ座標を取得
                float m_startAlpha = FieldUIGroup.alpha;


                // フェードインにかかる秒数の補正
                float m_correct = 0;
                // The duration is scaled by the distance still to travel. Example: fading in from
                // alpha 0.4 gives m_correct 0.6 and 0.3 × 0.6 = 0.18 s. Fading out from 0.4 gives
                // 0.4 and 0.12 s.
                if(true == IsFieldFadeIn) {
                    m_correct = 1 - m_startAlpha;
                }
                else {
                    m_correct = m_startAlpha;
                }
                // _time is overwritten here, which is why a reversal resets it to
                // FIELD_UI_FADE_SPEED before the next pass scales it again. At distance 0 the time
                // is 0, the end time equals now, and the timed loop with its division by _time is
                // never entered.
                _time = _time * m_correct;

                // フェード終了時間を算出
                float m_endTime = Time.time + _time;

                //フェードイン---------
                if (true == IsFieldFadeIn)
                {
                    // フェード時間になるまで加算
                    while (m_endTime > Time.time)
                    {
                        // アルファ値を増加させる
                        if (true == IsFieldFadeReverse)
                        {
                            // A reversal request ends this pass before any alpha write, so the
                            // next pass starts from exactly where this one stopped.
                            break;
                        }
                        // Cancel is polled only during a fade-in. A fade-out ignores it and runs
                        // to the end.
                        if (true == IsFieldUIFadeCansel)
                        {
                            m_isFadeInCansel = true;
                            break;
                        }

                        // Linear step: progress = 1 − remaining / _time, alpha = start + progress
                        // × distance. Example: start 0.4, _time 0.18 s and 0.09 s left give
                        // progress 0.5 and alpha 0.4 + 0.5 × 0.6 = 0.7.
                        FieldUIGroup.alpha = m_startAlpha + (1 - ((m_endTime - Time.time) / _time)) * m_correct;
                        // コルーチン開始
                        yield return null;
                    }

                    // Flips the direction and restarts the outer loop. The next pass rescales
                    // FIELD_UI_FADE_SPEED by the new remaining distance.
                    if(true == IsFieldFadeReverse)
                    {
                        IsFieldFadeReverse = false;
                        _isFadeIn = _isFadeIn ^ reverseBool;
                        _time = FIELD_UI_FADE_SPEED;
                        continue;
                    }
                    // Catches a cancel that arrives after the timed loop has already run out on
                    // its own.
                    if (true == IsFieldUIFadeCansel)
                    {
                        m_isFadeInCansel = true;
                        break;
                    }

                    // Interaction and raycasts come back only once the fade-in has reached full
                    // alpha.
                    FieldUIGroup.alpha = 1.0f;
                    FieldUIGroup.interactable = true;
                    FieldUIGroup.blocksRaycasts = true;
                }
				//フェードアウト-------
				else 
				{
					// A fade-out blocks interaction at once, before alpha starts to fall.
					FieldUIGroup.interactable = false;
					FieldUIGroup.blocksRaycasts = false;
					// フェード時間になるまで加算
					while (m_endTime > Time.time) 
					{
                        // アルファ値を減少させる
                        if (true == IsFieldFadeReverse)
                        {
                            break;
                        }

                        // Same linear step, downward. Example: start 1.0, _time 0.3 s and 0.1 s
                        // left give progress ≈0.67 and alpha ≈0.33.
                        FieldUIGroup.alpha = m_startAlpha - (1 - ((m_endTime - Time.time) / _time)) * m_correct;
                        // コルーチン開始
                        yield return null;
					}

                    if (true == IsFieldFadeReverse)
                    {
                        IsFieldFadeReverse = false;
                        _isFadeIn = _isFadeIn ^ reverseBool;
                        _time = FIELD_UI_FADE_SPEED;
                        continue;
                    }
                    // Snaps to exactly 0 so IsFIeldUIFadeOutCheck passes.
                    FieldUIGroup.alpha = 0.0f;
                }
                break;
            }

            // A cancelled fade-in leaves the field UI fully transparent and closed to input.
            if (true == m_isFadeInCansel)
            {
                FieldUIGroup.alpha = 0.0f;
                FieldUIGroup.interactable = false;
                FieldUIGroup.blocksRaycasts = false;
            }

			// Cleared last so FieldUIFadeProc can start the next fade. A reversal never reaches
			// this line mid-fade because it stays inside this coroutine.
			FieldUIFadeCoroutine = null;
		}

        // --------------------------
        /// キャラ移動
        public bool PlayEventChara()
		{
            // Switches on PrevEventNumber, the exact command behind the folded 5000. C# evaluates
            // arguments left to right, so the order of the ReadEvent calls inside each call is the
            // script's argument layout. The (short) cast keeps each value in the signed 16-bit
            // range, e.g. 65535 becomes -1.
            switch (PrevEventNumber)
            {
                case 5000:  // ８方向移動

                    // 5000 and 5002 pass -1 as the fifth argument, where 5001 and 5003 read it
                    // from the script.
                    CharacterManager.Instance.SetCharacterMove(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        -1);
                    break;

                case 5001:  // ８方向可変移動

                    CharacterManager.Instance.SetCharacterMove(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2));
                    break;

                case 5002:  // ４方向移動

                    CharacterManager.Instance.SetCharacterMovePos(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        -1);
                    break;


                case 5003:  // ４方向可変移動

                    CharacterManager.Instance.SetCharacterMovePos(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2));
                    break;


                case 5004:  // 瞬間移動
                    {
                        // If the position cannot be set, the read position moves back 10. That
                        // covers the four 2-byte arguments plus the same 2 that 5013 rewinds with
                        // no arguments, so the whole command is read again on a later pass.
                        if (!CharacterManager.Instance.SetCharacterPosition(
                            (short)ReadEvent(2),
                            (short)ReadEvent(2),
                            (short)ReadEvent(2),
                            (short)ReadEvent(2)))
                        {
                            readPosition[playingNumber] -= 10;
                        }
                    }
                    break;


                case 5005:  // 向き変更

                    CharacterManager.Instance.ChangeDir(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2));
                    break;


                case 5006:  // プレイヤー向き変更

                    CharacterManager.Instance.ChangeDirWayMainPlayer(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2));
                    break;


                case 5007:  // 表示非表示

                    // Rewinds 7 when SetActive fails: two 2-byte arguments plus the usual 2, which
                    // leaves 1 for the flag.
                    if(!CharacterManager.Instance.SetActive(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        GetReadEventBool()))
                    {
                        readPosition[playingNumber] -= 7;
                    }
                    break;


                case 5008:  // 倍数表示非表示

                    // exdata[0] is the entry count. exdata[1] is the size to rewind, starting at 4
                    // (the count plus the usual 2) and growing by 5 for each entry read. Each
                    // entry stores its pair at exdata[2+2i] and exdata[3+2i] and its flag in
                    // isex[i].
                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = 4;
                    for (int i = 0; i < exdata[0]; ++i)
                    {
                        exdata[2 + (i << 1)] = (short)ReadEvent(2);
                        exdata[3 + (i << 1)] = (short)ReadEvent(2);
                        isex[i] = GetReadEventBool();
                        exdata[1] += 5;
                        // On the first failure the read position moves back over everything read
                        // so far. Earlier entries of this command whose flag was true are switched
                        // off again before the loop stops. Example: count 3 and entry 1 fails, so
                        // the rewind is 4 + 5 + 5 = 14.
                        if (!CharacterManager.Instance.SetActive(
                            exdata[2 + (i << 1)],
                            exdata[3 + (i << 1)],
                            isex[i]))
                        {
                            readPosition[playingNumber] -= exdata[1];
                            for (int j = 0; j < i; ++j)
                            {
                                if (isex[j])
                                {
                                    CharacterManager.Instance.SetActive(
                                    exdata[2 + (j << 1)],
                                    exdata[3 + (j << 1)],
                                    false);
                                }
                            }
                            break;
                        }
                    }
                    break;


                case 5009:  // フレーム遅延表示非表示

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    isex[0] = GetReadEventBool();
                    exdata[2] = (short)ReadEvent(2);
                    // Copies the values into locals so the delayed lambda captures them, not the
                    // shared exdata and isex slots that later commands overwrite before the delay
                    // ends.
                    int frameType = exdata[0]; int frameIndex = exdata[1]; bool isFrameActive = isex[0];
                    // Util.DelayMethodFrame is given exdata[2] as its delay. The script does not
                    // wait for the change and moves straight on.
                    StartCoroutine(Util.DelayMethodFrame(exdata[2], () => {
                        CharacterManager.Instance.SetActive(
                            frameType,
                            frameIndex,
                            isFrameActive);
                    }));
                    break;


                case 5010:  // 時間遅延表示非表示
                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    isex[0] = GetReadEventBool();
                    // The delay comes from GetReadEventFloatShort(1). As in 5009, the captured
                    // locals keep the target fixed while later commands reuse the scratch arrays.
                    exdataf[0] = GetReadEventFloatShort(1);
                    int timeType = exdata[0]; int timeIndex = exdata[1]; bool isTimeActive = isex[0];
                    StartCoroutine(Util.DelayMethodTime(exdataf[0], () => {
                        CharacterManager.Instance.SetActive(
                            timeType,
                            timeIndex,
                            isTimeActive);
                    }, true));
                    break;


                case 5011:  // 速度変更

                    CharacterManager.Instance.SetCharacterMoveSpeed(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        GetReadEventFloatShort(2));
                    break;

                case 5012:  // 移動中なら戻る

                    // While the character is moving, this rewinds 6 (two arguments plus the usual
                    // 2), so the command is read again until the move ends.
                    if (CharacterManager.Instance.IsCharacterMoving(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2)))
                    {
                        readPosition[playingNumber] -= 6;
                    }
                    break;



                case 5013:  // パーティ移動中なら戻る

                    // Rewinds 2 while IsPartyCall(true) is false. 5039 does the same with false,
                    // and neither reads any arguments.
                    if (!CharacterManager.Instance.IsPartyCall(true))
                    {
                        readPosition[playingNumber] -= 2;
                    }
                    break;

                case 5039:  // パーティ移動指定中なら戻る
                    
                    if (!CharacterManager.Instance.IsPartyCall(false))
                    {
                        readPosition[playingNumber] -= 2;
                    }
                    break;

                case 5014:  // 修正移動二止める

                    CharacterManager.Instance.SetCharacterMoveStop(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2));
                    break;

                case 5040:
                    break;

                case 5015:  // エンカウントデータ紐付け

                    CharacterManager.Instance.OnEncount(
                        (short)ReadEvent(2));
                    break;


                case 5016:  // キャラモーション変更

                    // 5016 passes an empty string, and 5017 reads a string from the script for the
                    // same call.
                    CharacterManager.Instance.ChangeCharacterAnimation(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        string.Empty);
                    break;


                case 5017:  // キャラモーション変更０と同じ動作を指定する事もできる

                    CharacterManager.Instance.ChangeCharacterAnimation(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        ReadEventString());
                    break;


                case 5018:  // キャラ大きさ変更

                    CharacterManager.Instance.SetCharacterScale(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        GetReadEventFloatShort(2),
                        GetReadEventFloatShort(2));
                    break;


                case 5019:  // キャラ大きさ元に戻す

                    // 5019 resets scale to 1 × 1 and 5021 resets rotation to 0, each reading only
                    // the two character arguments.
                    CharacterManager.Instance.SetCharacterScale(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        1, 1);
                    break;


                case 5020:  // キャラ回転

                    CharacterManager.Instance.SetCharacterRotate(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        GetReadEventFloatShort(1));
                    break;

                case 5021:  // キャラ回転を戻す

                    CharacterManager.Instance.SetCharacterRotate(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        0);
                    break;


                case 5022:  // パーティ何人目に

                    CharacterManager.Instance.AddNpcParty(
                        (short)ReadEvent(2));
                    break;

                case 5023:  // パーティ記憶リスト解除

                    CharacterManager.Instance.DelNpcParty(
                        (short)ReadEvent(2));
                    break;

                case 5024:  // パーティ何人目に

                    CharacterManager.Instance.ChangePartyNumber(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2));
                    break;

                case 5025:  // キャラスプライト座標

                    CharacterManager.Instance.SetCharacterSpritePos(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        GetReadEventFloatShort(2),
                        GetReadEventFloatShort(2));
                    break;


                case 5026:  // キャラスプライト座標加算分

                    CharacterManager.Instance.AddCharacterSpritePos(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        GetReadEventFloatShort(2),
                        GetReadEventFloatShort(2));
                    break;

                case 5028:  // 会話中の移動を固定化する

                    // 5028 and 5029 set and clear the same stop flag that OnTalkUI and OffTalkUI
                    // use.
                    IsPlayerStopEvent = true;
                    break;

                case 5029:  // 移動停止解放

                    IsPlayerStopEvent = false;
                    break;

                case 5030:  // パッド操作を無効化（イベント連動のみ）

                    // 5030 and 5031 call SetPadZero on the field scene with true and false.
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetPadZero(true);
                    break;

                case 5031:  // パッド無効化を有効化（イベント連動のみ）

                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetPadZero(false);
                    break;


                case 5032:  // 全キャラ表示非表示

                    // 5032 passes true with a flag read from the script; 5033 reads nothing and
                    // passes false, false.
                    CharacterManager.Instance.AllSubPlayerActive(true, GetReadEventBool());
                    break;

                case 5033:  // 全キャラ非表示

                    CharacterManager.Instance.AllSubPlayerActive(false, false);
                    break;

                case 5034:  // キャラ当たり判定

                    CharacterManager.Instance.SetCharacterCollision(
                       (short)ReadEvent(2),
                       (short)ReadEvent(2), true);
                    break;

                case 5035:  // キャラ当たり判定なし
                    
                    CharacterManager.Instance.SetCharacterCollision(
                       (short)ReadEvent(2),
                       (short)ReadEvent(2), false);
                    break;

                case 5036:  // ２キャラクター座標を合わせる

                    CharacterManager.Instance.SetCharaPosToChara(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (short)ReadEvent(2));
                    break;

                case 5037:  // ２キャラクター座標を固定
                    
                    CharacterManager.Instance.SetPartyDirHold(
                        true,
                        (short)ReadEvent(2));
                    break;

                case 5038:  // ２キャラクター座標固定を解除
                    
                    // Release passes -1 in place of a character argument.
                    CharacterManager.Instance.SetPartyDirHold(false, -1);
                    break;
            }

            // Returns true for every command number, unknown ones included.
            return true;
        }

        // --------------------------
        /// ゲームデータ
        public bool PlayEventGameData()
		{
            // Handles the 6000 range. Most cases stage their arguments in the shared exdata, isex,
            // exdataf and exmoji scratch arrays, so a staged value holds only until the next
            // command writes the same slot.
            switch (PrevEventNumber)
            {
                case 6000:  // データ設定

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    exdata[3] = (short)ReadEvent(2);
                    exdata[4] = (short)ReadEvent(2);
                    exdata[5] = (short)ReadEvent(2);

                    // When the type argument exdata[3] is 3, the sixth argument replaces the fifth
                    // as the value; otherwise the sixth is read and dropped. Both are always read,
                    // so the next command starts at the same place either way.
                    if (exdata[3] == 3)
                    {
                        exdata[4] = exdata[5];
                    }
                    GameDataSet(
                        exdata[0],
                        exdata[1],
                        exdata[2],
                        exdata[3],
                        exdata[4]);
                    break;

                case 6001:  // データ比較チェック

                    // 6001 reads a 1-byte label first. Then come the same six arguments as 6000
                    // with the same type-3 swap, and finally a 2-byte comparison argument in
                    // exdata[6].
                    exdata[7] = (byte)ReadEvent(1);
                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    exdata[3] = (short)ReadEvent(2);
                    exdata[4] = (short)ReadEvent(2);
                    exdata[5] = (short)ReadEvent(2);
                    if (exdata[3] == 3)
                    {
                        exdata[4] = exdata[5];
                    }
                    exdata[6] = (short)ReadEvent(2);
                    // Only a passing check calls ms_EV_JUMP with the label read first. A failing
                    // check lets the script go on to the next command.
                    if (GameDataCheck(
                        exdata[0],
                        exdata[1],
                        exdata[2],
                        exdata[3],
                        exdata[4],
                        exdata[6]))
                    {
                        // 別のラベルへ
                        ms_EV_JUMP(exdata[7], 0);
                    }
                    break;

                case 6002:  // データ加算

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    exdata[3] = (short)ReadEvent(2);

                    GameDataAdd(
                        exdata[0],
                        exdata[1],
                        exdata[2],
                        exdata[3]);
                    break;

                case 6003:  // データ減算

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    exdata[3] = (short)ReadEvent(2);

                    GameDataSub(
                        exdata[0],
                        exdata[1],
                        exdata[2],
                        exdata[3]);
                    break;

                case 6004:  // データ乗算

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    exdataf[0] = GetReadEventFloatShort(2);

                    GameDataMul(
                        exdata[0],
                        exdata[1],
                        exdata[2],
                        exdataf[0]);
                    break;

                case 6005:  // データ除算

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    exdataf[0] = GetReadEventFloatShort(2);
                    GameDataDiv(
                        exdata[0],
                        exdata[1],
                        exdata[2],
                        exdataf[0]);
                    break;

                case 6006:  // データ削除

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    GameDataDel(
                        exdata[0],
                        exdata[1],
                        exdata[2]);
                    break;

                case 6007:  // 戦闘開始

                    // Passes this event object to BattleEventerManager.ListCreate.
                    BattleEventerManager.Instance.ListCreate(this);
                    break;

                case 6010:  // 設定スキル

                    // The leading flag gates the whole command; when it is false, no further
                    // arguments are read.
                    if (GetReadEventBool())
                    {
                        exdata[0] = (short)ReadEvent(2);
                        exdata[1] = (short)ReadEvent(2);
                        exdata[2] = (short)ReadEvent(2);
                        // Script target 0 becomes eBattleParty.Player and 1 becomes Enemy. Any
                        // other value passes through unchanged.
                        switch (exdata[0])
                        {
                            case 0:    // 対象：自分
                                exdata[0] = (int)eBattleParty.Player;
                                break;

                            case 1:    // 対象：敵
                                exdata[0] = (int)eBattleParty.Enemy;
                                break;
                        }

                        SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).BattleEventDataSetSkill(
                            exdata[0],
                            exdata[1],
                            exdata[2]);
                    }
                    break;

                case 6023:  // スキルコンバート攻撃前トーク

                    if (GetReadEventBool())
                    {
                        // Reads talk entries until a target of -1. Each entry is a target, a
                        // speaker number and a text. Target 2 maps to eBattleParty.None, in
                        // addition to the 0 and 1 mapping used by 6010.
                        while (true)
                        {
                            exdata[0] = (short)ReadEvent(2);       //トークの行動者の対象探索
                            if (exdata[0] == -1)
                            {
                                break;
                            }

                            switch (exdata[0])
                            {
                                case 0:    // 対象：自分
                                    exdata[0] = (int)eBattleParty.Player;
                                    break;

                                case 1:    // 対象：敵
                                    exdata[0] = (int)eBattleParty.Enemy;
                                    break;

                                case 2:    // ジャミング探索
                                    exdata[0] = (int)eBattleParty.None;
                                    break;
                            }
                            exdata[1] = (short)ReadEvent(2);       //トークの行動者の番号
                            exmoji[0] = ReadEventString();         //トークの文章
                            SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).BattleEventDataSetATTalk(
                                exdata[0],
                                exdata[1],
                                exmoji[0]);
                        }
                    }
                    break;

                case 6024:  // スキルコンバート攻撃後トーク

                    if (GetReadEventBool())
                    {
                        // Same entry loop as 6023, sent to BattleEventDataSetDFTalk instead of the
                        // AT setter.
                        while (true)
                        {
                            exdata[0] = (short)ReadEvent(2);       //トークの行動者の対象探索
                            if (exdata[0] == -1)
                            {
                                break;
                            }

                            switch (exdata[0])
                            {
                                case 0:    // 対象：自分
                                    exdata[0] = (int)eBattleParty.Player;
                                    break;

                                case 1:    // 対象：敵
                                    exdata[0] = (int)eBattleParty.Enemy;
                                    break;

                                case 2:    // ジャミング探索
                                    exdata[0] = (int)eBattleParty.None;
                                    break;
                            }
                            exdata[1] = (short)ReadEvent(2);       //トークの行動者の番号
                            exmoji[0] = ReadEventString();         //トークの文章
                            SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).BattleEventDataSetDFTalk(
                                exdata[0],
                                exdata[1],
                                exmoji[0]);
                        }
                    }
                    break;

                case 6011:  // 戦闘トーク攻撃前

                    // 6011 and 6012 pass this event to SetTalkData together with the ATTACK or
                    // DEFENCE talk type.
                    SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).SetTalkData((int)eTalkType.ATTACK, this);
                    break;

                case 6012:  // 戦闘トーク攻撃後

                    SceneManager.Instance.GetScene<BattleScene>(UserScene.eSceneKind.Battle).SetTalkData((int)eTalkType.DEFENCE, this);
                    break;

                case 6013:  // マップ移動イベント直接

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    exdata[3] = (short)ReadEvent(2);

                    // Four arguments are staged and passed in read order to SetMapChange on the
                    // field scene.
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetMapChange(
                        exdata[0],
                        exdata[1],
                        exdata[2],
                        exdata[3]);
                    break;

                case 6015:  // 仲間の追加

                    exdata[0] = (short)ReadEvent(2);

                    OriginalGameData.Instance.AddParty(exdata[0]);
                    break;

                case 6016:  // 仲間の削除

                    exdata[0] = (short)ReadEvent(2);

                    OriginalGameData.Instance.DelParty(exdata[0]);
                    break;

                case 6017:  // ２つの仲間システムの交換

                    // パーティシステムに置き換え
                    break;

                case 6018:  // ２つの仲間システムの加算

                    // パーティシステムに置き換え
                    break;

                case 6019:  // ２つの仲間システムの除算

                    // パーティシステムに置き換え
                    break;

                case 6020:  // ショップ陳列品のリスト化無し

                    // exdata[0] holds the item count and exdata[1..count] the items. SetShopKind
                    // receives the whole scratch array with the count in slot 0.
                    exdata[0] = (short)ReadEvent(2);
                    for (int i = 0; i < exdata[0]; ++i)
                    {
                        exdata[1 + i] = (short)ReadEvent(2);
                    }
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetShopKind(exdata);
                    break;

                case 6021:  // ショップ陳列品のリスト化あり

                    exdata[0] = (short)ReadEvent(2);
                    for (int i = 0; i < exdata[0]; ++i)
                    {
                        exdata[1 + i] = (short)ReadEvent(2);
                    }
                    // Builds the same list as 6020, then opens the shop straight in the Buy state.
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetShopKind(exdata);
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).OnShop((int)eShopState.Buy);
                    break;

                case 6022:  // ショップを直接開設

                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).OnShop((int)eShopState.Ready);
                    break;

                case 6025:  // 章の進行具合更新

                    // 6025 and 6044 differ only in the flag passed to ChapterUpdate: true here,
                    // false in 6044.
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).ChapterUpdate(true);
                    break;

                case 6044:  // 章の進行具合更新 取得アイテム無し
                    
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).ChapterUpdate(false);
                    break;

                case 6026:  // 水晶チェック
                    
                    // Opens the consume dialog with _isEvent true, two script arguments, the
                    // HeroPoint value kind and no yes/no callbacks. MainProc's IsEvent branch then
                    // checks the dialog's IsProc state.
                    SetConsumeUI(
                        true,
                        (short)ReadEvent(2),
                        (short)ReadEvent(2),
                        (int)eFieldUI_ItemButton.HeroPoint,
                        null,
                        null);
                    break;

                case 6027:  // 水晶使用確認
                    // Gives the dialog one Proc step; unlike in MainProc, its result is not used.
                    ConsumeUI.Proc(this);
                    break;
                    
                    
                    
                case 6014:  // エフェクトイベント直接

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    isex[0] = GetReadEventBool();
                    isex[1] = GetReadEventBool();

                    // Converts a tile position to world space: x = col × 0.24 + 0.12, y = −(row ×
                    // 0.24 + 0.12). Example: (3, 5) gives (0.84, −1.32). The new index is kept
                    // only in exdata[3] and played at once, so no later command can refer to this
                    // effect.
                    exdata[3] = EffectManager.Instance.CreateEffectDataList(
                        exdata[0],
                        new Vector2(exdata[1] * 0.24f + 0.12f, (exdata[2] * 0.24f + 0.12f)* (-1)),
                        isex[0],
                        (int)eEffectKind.NONE,
                        0, (int)eEffectSurface.BACK_MAP, false, isex[1]);

                    EffectManager.Instance.
                        PlayWaitingAnimetionIndex(exdata[3], (int)eEffectSurface.BACK_MAP);
                    break;

                case 6028:  // イベントエフェクト 直接指定

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    isex[0] = GetReadEventBool();
                    isex[1] = GetReadEventBool();
                    exdata[4] = (short)ReadEvent(2);
                    // Stores the new effect's index in EventEffectIndex slot exdata[4] (30 slots,
                    // 0–29). Commands 6034, 6029, 6030, 6051, 6042 and 6043 then address the
                    // effect by that slot. Unlike 6014, it is not started here.
                    EventEffectIndex[exdata[4]] = EffectManager.Instance.CreateEffectDataList(
                            exdata[0],
                            new Vector2(exdata[1] * 0.24f + 0.12f, (exdata[2] * 0.24f + 0.12f) * (-1)),
                            isex[0],
                            (int)eEffectKind.NONE,
                            0, (int)eEffectSurface.BACK_MAP, false, isex[1]);
                    break;
                    
                    
                case 6035:  // イベントエフェクト キャラクターを指定する

                    exdata[0] = (short)ReadEvent(2);
                    exdata[1] = (short)ReadEvent(2);
                    exdata[2] = (short)ReadEvent(2);
                    isex[0] = GetReadEventBool();
                    isex[1] = GetReadEventBool();
                    exdata[4] = (short)ReadEvent(2);
                    // Same as 6028, but the effect is placed at a character's current position
                    // instead of at tile coordinates.
                    EventEffectIndex[exdata[4]] = EffectManager.Instance.CreateEffectDataList(
                                            exdata[0],
                                            CharacterManager.Instance.GetCharacterPosition(
                                                exdata[1],
                                                exdata[2]),
                                            isex[0],
                                            (int)eEffectKind.NONE,
                                            0, (int)eEffectSurface.BACK_MAP, false, isex[1]);
                    break;
                    
                    
                case 6034:  // イベントエフェクトの挙動制御開始
                    
                    exdata[0] = (short)ReadEvent(2);

                    // Starts a stored effect created by 6028 or 6035, looked up through its slot.
                    EffectManager.Instance.PlayWaitingAnimetionIndex(
                        EventEffectIndex[exdata[0]],
                        (int)eEffectSurface.BACK_MAP);
                    break;
                    
                    
                case 6029:  // イベントエフェクトの削除

                    exdata[0] = (short)ReadEvent(2);

                    // Requests destruction of the effect in the given slot; the slot keeps its old
                    // index.
                    EffectManager.Instance.RequestDestoryIndex(
                        EventEffectIndex[exdata[0]],
                        (int)eEffectSurface.BACK_MAP);
                    break;
                    
                    
                    
                case 6030:  // イベントエフェクトが終了するまで指定した数字分前に戻る

                    exdata[0] = (short)ReadEvent(2);
                    // While the effect reports IsEventWait, this rewinds 4 (its slot argument plus
                    // the usual 2), so the script holds here until the wait ends.
                    if(EffectManager.Instance.GetViewList(
                        EventEffectIndex[exdata[0]]).IsEventWait)
                    {
                        readPosition[playingNumber] -= 4;
                    }
                    break;
                    
                    
                    
                case 6051:  // イベントエフェクトをカメラ座標と合わせる

                    exdata[0] = (short)ReadEvent(2);

                    // Moves the effect to the world point at the centre of Camera.main's viewport.
                    EffectManager.Instance.SetPositionIndex(
                        EventEffectIndex[exdata[0]],
                        (int)eEffectSurface.BACK_MAP,
                        Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0.5f)));
                    break;
                    
                    
                    
                case 6031:  // シナリオ結果画面

                    // Experience and gold are read as 4-byte values without the short cast, then a
                    // 2-byte count of (item, index) pairs.
                    exdata[0] = ReadEvent(4);
                    exdata[1] = ReadEvent(4);
                    exdata[2] = (short)ReadEvent(2);

                    // Both arrays are sized by the count, so a count of 0 gives empty arrays and
                    // no pair is read.
                    int[] m_getItem = new int[exdata[2]];
                    int[] m_getItemIndex = new int[exdata[2]];

                    for (int i = 0; i < exdata[2]; ++i)
                    {
                        m_getItem[i] = (short)ReadEvent(2);
                        m_getItemIndex[i] = (short)ReadEvent(2);

                    }
                    exmoji[0] = string.Empty;
                    exmoji[1] = string.Empty;

                    // exmoji[0] and exmoji[1] are reset, then filled by reference and passed to
                    // the result screen as the item name and length texts.
                    OriginalGameData.Instance.GetResultItemEvent(
                        exdata[2],
                        m_getItem,
                        m_getItemIndex,
                        ref exmoji[0],ref exmoji[1]);
                    
                    UIManager.Instance.GetUI<ResultUIController>(UserUI.eUIKind.Canvas_Battle_Result).InitSetting(
                        _isBattle: false,
                        _exp: exdata[0],
                        _gold: exdata[1],
                        _itemName: exmoji[0],
                        _itemLength: exmoji[1],
                        _isAgain: false);

                    // The stop flag stays set until 6032 closes the screen.
                    IsPlayerStopEvent = true;
                    break;

                case 6032:  // シナリオ結果画面　閉じる

                    // The screen closes only after ProcExpUI and then ProcTapWait both return
                    // true. Until then each pass rewinds 2 and the command is read again.
                    ResultUIController ru = UIManager.Instance.GetUI<ResultUIController>(UserUI.eUIKind.Canvas_Battle_Result);
                    // リザルト参照

                    if (!ru.ProcExpUI())
                    {
                        readPosition[playingNumber] -= 2;
                        break;
                    }
                    if (!ru.ProcTapWait())
                    {
                        readPosition[playingNumber] -= 2;
                        break;
                    }

                    // Teardown order: controller cleanup, canvas off, and only then is the stop
                    // flag cleared.
                    ru.EndSetting();
                    UIManager.Instance.SetUIActive(UserUI.eUIKind.Canvas_Battle_Result, false);
                    IsPlayerStopEvent = false;
                    break;

                case 6033:  // タイトルへ

                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SceneChangeTitle();
                    break;

                case 6036:  // メインメニューアイテムと置き換え

                    OriginalGameData.Instance.ItemReplace(
                        (short)ReadEvent(2),
                        (short)ReadEvent(2));
                    break;

                case 6037:  // 自動セーブスキップ

                    // 6037 turns the skip on through a method; 6038 turns it off by writing
                    // IsEventAutoSaveSkip directly.
                    OriginalGameData.Instance.AutoSaveEventSkipOn();
                    break;

                case 6038:  // 自動セーブスキップ終了

                    OriginalGameData.Instance.IsEventAutoSaveSkip = false;
                    break;

                case 6039:  // イベント後の自動セーブ

                    // Saves to the Auto_Sub slot as a ScenarioAfter save from the Field scene,
                    // with the final flag true.
                    OriginalGameData.Instance.ProcAutoSave(
                        (int)eAutoSaveKind.ScenarioAfter,
                        (int)eSaveSlotID.Auto_Sub,
                        (int)eAutoSaveScene.Field,
                        true);
                    break;

                case 6040:  // ライブ壁紙の更新（アクティビティサンプル終了）

                    break;

                case 6041:  // ミニマップを探し表示

                    FieldScene fs6041 = SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
                    // When no field scene is loaded, the mini map step is skipped and the command
                    // still completes.
                    if (null != fs6041)
                    {
                        fs6041.SetMiniMap();
                    }
                    break;

                case 6042:  // エフェクトイベントをキャラクターにつけて移動

                    exdata[0] = (short)ReadEvent(2);
                    // The slot argument is read first and the character argument second, inside
                    // the call.
                    EffectManager.Instance.TrakingSetIndex(EventEffectIndex[exdata[0]],(int)eEffectSurface.BACK_MAP, (short)ReadEvent(2));
                    break;

                case 6043:  // エフェクトイベントをキャラクターから離す

                    exdata[0] = (short)ReadEvent(2);
                    EffectManager.Instance.TrakingReleaseIndex(EventEffectIndex[exdata[0]],(int)eEffectSurface.BACK_MAP);
                    break;

                case 6045:  // フィールドやN2Dのタイルベースの変更
                    // Only records the tile set in game data; 6046 applies a change to the loaded
                    // field scene.
                    OriginalGameData.Instance.UserTileSet = (eTileSetKind)(short)ReadEvent(2);
                    break;

                case 6046:  // フィールドやN2Dのタイルベースの変更

                    exdata[0] = (short)ReadEvent(2);
                    FieldScene fs6046 = SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);

                    // The argument is read before the null check, so the read position moves past
                    // it even when no field scene exists.
                    if(fs6046 == null)
                    {
                        break;
                    }

                    fs6046.TileSetChange((eTileSetKind)exdata[0]);

                    break;
                
                case 6047: //タップのイベントタッチ設定
                    // Sets IsTouchEnable on the fade canvas controller.
                    UIManager.Instance.GetUI<FadeController>(UserUI.eUIKind.Canvas_Fade).IsTouchEnable = true;
                    break;
                    
                
                case 6048:  // 広告の表示（フルスクリーンビデオ）
                    // The interstitial is requested only while SysAdsDel is false, with a null
                    // callback.
                    if (!OriginalGameData.Instance.SysAdsDel)
                    {
                        AdMobManager.DisplayInterstitial(null);
                    }

                    break;
                case 6049:  // 広告が表示中であれば戻る（フルスクリーンビデオ）

                    // Rewinds 2 while the interstitial is showing, so the script waits here until
                    // it closes.
                    if(AdMobManager.IsNowInterstitialDisplay())
                    {
                        readPosition[playingNumber] -= 2;
                    }
                    break;
                case 6050:  // メインのイベントを終了させる
                {
                    // Asks the field scene to end its main map event.
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetMapMainEventEnd(true);
                    break;
                }

                case 6052://フィールドUIフェード
                {
                    // Clears any cancel first, because FieldUIFadeProc ignores every request while
                    // the cancel is set.
                    IsFieldUIFadeCansel = false;
                    FieldUIFadeProc(true);
                    break;
                }

                case 6053://タップのイベントタッチ設定
                    // 6053 and 6054 switch UIManager's event system off and on; neither reads
                    // arguments.
                    UIManager.Instance.EventSystemDisable();
                    break;

                case 6054://タップのイベントタッチ設定
                    UIManager.Instance.EventSystemEnable();
                    break;
            }
            // Returns true for every command, unknown ones included.
            return true;
        }

        // --------------------
        /// データ設定
        public void GameDataSet(int _aTa, int _a, int _aNum, int _bType, int _b)
        {
            // _a picks the data kind: 25 item count, 24 selected item, 29 gold, 9 party HP and 31
            // hero points. Any other value only writes a log line.
            OriginalGameData ogd = OriginalGameData.Instance;

            switch (_a)
            {
                case 25:
                    ogd.SetItem(_aNum, _b);
                    break;

                case 24:
                    ogd.UserSelectItem = _b;
                    // Refreshes the field item button after the selected item changes.
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetItemButton();
                    break;

                case 29:
                    ogd.UserGold = _b;
                    break;

                case 9: // パーティ　体力
                    // Type 1 sets HP to _b. Type 2 treats _b as a percentage of max HP with
                    // integer division, e.g. max 250 and 30 give 7500 / 100 = 75. Other types
                    // change nothing.
                    switch (_bType)
                    {
                        case 1:
                            ogd.SetPartyHp(_b);
                            break;
                        case 2:
                            ogd.SetPartyHp(ogd.GetPartyMaxHP() * _b / 100);
                            break;
                    }
                    break;

                case 31:
                    ogd.HeroPoint = _b;
                    break;

                default:
                    Debug.Log("未設定のデータです。");
                    break;
            }
        }

        // --------------------
        /// データ比較チェック
        public bool GameDataCheck(int _aTa, int _a, int _aNum, int _bType, int _b, int _c)
        {
            OriginalGameData ogd = OriginalGameData.Instance;

            switch (_a)
            {
                case 24:
                case 25:
                case 29:
                case 31:
                case 9:
                    // isFieldHp is true except for an HP check (_a 9) while a field scene exists,
                    // where it becomes false.
                    bool isFieldHp = true;
                    if (_a == 9 && null != SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field) )
                    {
                        isFieldHp = false;
                    }
                    // Every supported kind goes through one IsCheckGameData call with the fixed 0
                    // and false arguments. Its result decides whether 6001 jumps.
                    return ogd.IsCheckGameData(
                        0,
                        _aTa,
                        _a,
                        _aNum,
                        _bType,
                        _b,
                        _c,
                        isFieldHp,
                        0,
                        false); 
                //フィールド扱いならfalseを設定
                default:
                    Debug.Log("未設定のデータです。");
                    return false;
            }
        }

        // --------------------
        /// データ加算
        public void GameDataAdd(int _aTa, int _a, int _aNum, int _value)
        {
            // Adds _value to the chosen kind: items through AddItem, HP through SetPartyHp with
            // current HP + _value, gold and hero points directly.
            OriginalGameData ogd = OriginalGameData.Instance;

            switch (_a)
            {
                case 25:
                    ogd.AddItem(_aNum, _value);
                    break;

                case 29:
                    ogd.UserGold += _value;
                    break;

                case 9: // パーティ　体力

                    ogd.SetPartyHp(ogd.GetPartyHP() + _value);
                    break;

                case 30:	// パーティ　経験値
                    // An _aNum of -1 means each of the first four dataParty slots. Empty slots
                    // hold -1 and are skipped.
                    if (-1 != _aNum)
                    {
                        ogd.AddExp(_aNum, _value);
                    }
                    else
                    {
                        for (int i = 0; i < 4; ++i)
                        {
                            if (-1 == ogd.dataParty[i])
                            {
                                continue;
                            }
                            ogd.AddExp(ogd.dataParty[i], _value);
                        }
                    }
                    break;

                case 31:
                    ogd.HeroPoint += _value;
                    break;

                default:
                    Debug.Log("未設定のデータです。");
                    break;
            }
        }

        // --------------------
        /// データ減算
        public void GameDataSub(int _aTa, int _a, int _aNum, int _value)
        {
            OriginalGameData ogd = OriginalGameData.Instance;

            switch (_a)
            {
                case 25:
                    // Items are removed through AddItem with the value negated, then the item
                    // button is refreshed.
                    ogd.AddItem(_aNum, -_value);
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetItemButton();
                    break;

                case 29:
                    ogd.UserGold -= _value;
                    break;

                case 9: // パーティ　体力

                    ogd.SetPartyHp(ogd.GetPartyHP() - _value);
                    break;


                case 31:
                    ogd.HeroPoint -= _value;
                    break;

                default:
                    Debug.Log("未設定のデータです。");
                    break;
            }
        }

        // --------------------
        /// データ乗算
        public void GameDataMul(int _aTa, int _a, int _aNum, float _value)
        {
            OriginalGameData ogd = OriginalGameData.Instance;

            switch (_a)
            {
                case 25:
                    // Multiplies in float and truncates toward zero. Examples: gold 150 × 1.5 =
                    // 225; 10 items × 0.33 = 3.3 gives 3.
                    ogd.SetItem(_aNum, (int)((float)ogd.GetItem(_aNum, false) * _value));
                    break;

                case 29:
                    ogd.UserGold = (int)((float)ogd.UserGold * _value);
                    break;

                case 9: // パーティ　体力

                    ogd.SetPartyHp((int)((float)ogd.GetPartyHP() * _value));
                    break;

                case 31:
                    ogd.HeroPoint = (int)((float)ogd.HeroPoint * _value);
                    break;

                default:
                    Debug.Log("未設定のデータです。");
                    break;
            }
        }

        // --------------------
        /// データ除算
        public void GameDataDiv(int _aTa, int _a, int _aNum, float _value)
        {
            OriginalGameData ogd = OriginalGameData.Instance;

            switch (_a)
            {
                case 25:
                    // Divides the same way, in float then truncated: gold 100 / 3 = 33.33 gives
                    // 33.
                    ogd.SetItem(_aNum, (int)((float)ogd.GetItem(_aNum, false) / _value));
                    break;

                case 29:
                    ogd.UserGold = (int)((float)ogd.UserGold / _value);
                    break;

                case 9: // パーティ　体力
                    ogd.SetPartyHp((int)((float)ogd.GetPartyHP() / _value));
                    break;

                case 31:
                    ogd.HeroPoint = (int)((float)ogd.HeroPoint / _value);
                    break;

                default:
                    Debug.Log("未設定のデータです。");
                    break;
            }
        }

        // --------------------
        /// データ削除
        public void GameDataDel(int _aTa, int _a, int _aNum)
        {
            OriginalGameData ogd = OriginalGameData.Instance;

            // Deletion zeroes items, gold or hero points. For 24 the selection becomes -1 and the
            // item button refreshes. HP (9) has no delete case and only logs.
            switch (_a)
            {
                case 25:
                    ogd.SetItem(_aNum, 0);
                    break;

                case 24:
                    ogd.UserSelectItem = -1;
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).SetItemButton();
                    break;

                case 29:
                    ogd.UserGold = 0;
                    break;

                case 31:
                    ogd.HeroPoint = 0;
                    break;

                default:
                    Debug.Log("未設定のデータです。");
                    break;
            }
        }


        // --------------------------
        /// データリスト
        public bool PlayEventDataList()
		{
            // Loads the tables for the 7000 range. Cases that pass this hand the event object to
            // the loader. The others call a loader with no arguments, and 7006, 7012, 7022 and
            // 7023 do nothing here.
            switch (PrevEventNumber)
            {
                case 7000:  // スキル
                    OriginalGameData.Instance.LoadSkillData();
                    break;

                case 7001:  // スキルエフェクト
                    OriginalGameData.Instance.LoadSkillEfData();
                    break;

                case 7002:  // アイテム
                    OriginalGameData.Instance.LoadItemData();
                    break;

                case 7003:  //スキルフラグ
                    OriginalGameData.Instance.LoadSkillFlagData();
                    break;

                case 7004:  // 武器データ
                    OriginalGameData.Instance.LoadWeaponData();
                    break;

                case 7005:  // キャラデータ
                    OriginalGameData.Instance.LoadCharaData();
                    break;

                case 7006:  // 戦闘シナリオ

                    // キャラマネージャーで処理
                    break;

                case 7007:  // エネミーデータ
                    OriginalGameData.Instance.LoadEnemyData();
                    break;

                case 7008:  // エンカウントデータ
                    // 7008 and 7009 pass this event to CharacterManager to build the encounter
                    // data and the encounter table.
                    CharacterManager.Instance.CreateEncountData(this);
                    break;

                case 7009:  // エンカウント番号データ
                    CharacterManager.Instance.CreateEncountTable(this);
                    break;

                case 7010:  // 経験値
                    OriginalGameData.Instance.LoadEXPData();
                    break;

                case 7011:  // 戦闘時会話
                    OriginalGameData.Instance.LoadSkillExTalkData();
                    break;

                case 7012:  // 会話時会話

                    // Message側で処理
                    break;

                case 7013:  // マップキャラ置換

                    // The field scene loaders for chara data, events, treasures, items, gates and
                    // panels are all given this event object.
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadingCharaData(this);
                    break;

                case 7014:  // マップイベント
                    
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadingEventData(this);
                    break;

                case 7015:  // チャプターデータ
                    OriginalGameData.Instance.LoadChapterBigData();
                    break;

                case 7016:  // スモールチャプターデータ
                    OriginalGameData.Instance.LoadChapterSmallData();
                    break;

                case 7017:  // グローデータ
                    OriginalGameData.Instance.LoadGrowData();
                    break;

                case 7018:  // 宝箱データ
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadTreasureData(this);
                    break;

                case 7019:  // 物拾い
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadFieldItemData(this);
                    break;

                case 7020:  // ゲートデータ
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadGateData(this);
                    break;

                case 7021:  // 会話時画像データ
                    OriginalGameData.Instance.LoadTalkCharaImageData();
                    break;

                case 7022:  // 会話ネーム
                    //Moji側に記述
                    break;

                case 7023:  // 会話ネーム予備--

                    // 不使用
                    break;

                case 7025: // パネルグループ
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadPanelGroupData(this);
                    break;

                case 7026: //パネルデータ
                    SceneManager.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).LoadPanelData(this);
                    break;

                case 7027://ヒントデータ
                    OriginalGameData.Instance.LoadTipsData();
                    break;
            }
            return true;
        }

        // --------------------
        /// 消耗データチェック
        public void SetConsumeUI(
            bool _isEvent,
            int _actionKind,
            int _value,
            int _valueKind,
            System.Action _yes = null,
            System.Action _no = null)
        {
            // Forwards every argument to the dialog by name. Callbacks left null are passed on as
            // null.
            ConsumeUI.Set(
                _isEvent: _isEvent,
                _actionKind: _actionKind,
                _value: _value,
                _valueKind: _valueKind,
                _yes: _yes,
                _no: _no);
        }
    }
}
