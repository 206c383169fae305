/*
 * Shared base for scene scripts: it registers the scene with SceneManager on Start and removes it
 * on destroy, drives the global GEvent script engine each frame through UpdateBefore and
 * UpdateAfter, and wraps that engine's event, flag and ID calls with the scene's SceneKind. It
 * also runs the item and skill list screens. Opening a list builds it, selects the first node one
 * frame later and stores the selected node number in exData at a caller-chosen index. The Select,
 * YesNo and Back methods then read touch or hard-key input every frame until the list closes.
 * InitEx must have created exData before any list method runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary> BaseScene </summary>
public class BaseScene : MonoBehaviour {

	// ---------------------------------------

	/// <summary> eSceneKind </summary>
	[SerializeField, Tooltip("他クラスからSceneを指定する際に使用されます。")]
	protected UserScene.eSceneKind sceneKind;

	//--

	/// <summary> sceneKind </summary>
	public UserScene.eSceneKind SceneKind { get { return sceneKind; } set { sceneKind = value; } }

	// ---------------------------------------

	/// <summary> Evt </summary>
	public UserLibrary.GEvent Evt {
		get {
			// Looked up once and cached, so every wrapper below works on the same GEvent
			// singleton.
			if( gEvt == null ) {
				gEvt = UserLibrary.GEvent.Instance;
			}
			return gEvt;
		}
	}
	/// <summary> gEvt </summary>
	private UserLibrary.GEvent gEvt;

	//--

	/// <summary> UpdateAfterCallBack </summary>
	public System.Action UpdateAfterCallBack { get { return updateAfterCallBack; } set {updateAfterCallBack += value; } }
	/// <summary> updateAfterCallBack </summary>
	private System.Action updateAfterCallBack;

	// ----------------------- 拡張用データ

	/// <summary> exData 拡張用 Ex</summary>
	protected int exDataLength;
	/// <summary> exData 拡張用 Ex</summary>
	protected int[] exData;

	/// <summary> exDataf 拡張用f Ex</summary>
	protected int exDatafLength;
	/// <summary> exDataf 拡張用f Ex</summary>
	protected float[] exDataf;

	/// <summary> exStr 拡張用s Ex</summary>
	protected int exStrLength;
	/// <summary> exStr 拡張用s Ex</summary>
	protected string[] exStr;

	/// <summary> isEx 拡張用 Ex</summary>
	protected int isExLength;
	/// <summary> isEx 拡張用 Ex</summary>
	protected bool[] isEx;

	/// <summary> IsEx 拡張用 Ex</summary>
	public bool IsEx;
	
	// ---------------------------------------

	/// <summary> IsSceneChangeInit </summary>
	protected bool IsSceneChangeInit { get; set; }

	// ---------------------------------------

	/// <summary> OnDestroy </summary>
	public void OnDestroy() {
		// Undoes the EntrySceneList call made in Start; the null check lets destruction run when
		// the manager is already gone.
		if( SceneManager.Instance != null ) {
			SceneManager.Instance.RemoveSceneList(SceneKind);
		}
	}

	/// <summary>
	/// Arms OnSceneChangeAfter, which acts only while this flag is true.
	/// </summary>
	protected void Init() {
		IsSceneChangeInit = true;
	}

	/// <summary>
	/// Each call discards all four previous arrays, then recreates only those with a positive
	/// length. A zero or negative length leaves that array null and its length field unchanged. For
	/// example, InitEx(3,0,0,0) gives exData three zeroed ints, leaves exDataf, exStr and isEx
	/// null, and keeps the old value of exDatafLength.
	/// </summary>
	protected void InitEx(int _dataLength,int _datafLength,int _strLength,int _isExLength) {
		exData = null;
		exDataf = null;
		exStr = null;
		isEx = null;
		if( _dataLength > 0 ) {
			exDataLength = _dataLength;
			exData = new int[_dataLength];
		}
		if( _datafLength > 0 ) {
			exDatafLength = _datafLength;
			exDataf = new float[_datafLength];
		}
		if( _strLength > 0 ) {
			exStrLength = _strLength;
			exStr = new string[_strLength];
		}
		if( _isExLength > 0 ) {
			isExLength = _isExLength;
			isEx = new bool[_isExLength];
		}
	}

	// ---------------------------------------

	/// <summary> Start </summary>
	protected void Start () {
		// シーンリストにスクリプトの情報を登録
		SceneManager.Instance.EntrySceneList(this);
	}

	// ---------------------------------------

	/// <summary> Updateの前処理 </summary>
	protected bool UpdateBefore() {
		// Calls FlashProc before MainProc on every call and returns MainProc's result unchanged.
		Evt.FlashProc();
		bool isPlaying = Evt.MainProc();
		return isPlaying;
	}
	
	/// <summary> Updateの後処理 </summary>
	protected void UpdateAfter() {
		// The setter adds handlers with +=, so several callbacks can pile up in one frame; they
		// all run here once and the list is then cleared.
		if( UpdateAfterCallBack != null ) {
			UpdateAfterCallBack();
			updateAfterCallBack = null;
		}
		// イベントID値の入れ替え
		Evt.t[2] = Evt.t[0];
		// The line above has already saved the old current ID in t[2], so promoting the next ID
		// into t[0] now loses nothing. If the two steps were swapped, t[2] would get the new ID
		// instead of the previous one.
		Evt.t[0] = Evt.t[1];
	}

	/// <summary> 現在シーンチェンジ中か取得 </summary>
	protected bool IsSceneChange() {
		// Only reads SceneChangeManager's flag; this class never sets it.
		return SceneChangeManager.Instance.IsNowSceneChange;
	}

	/// <summary> シーンチェンジが完了した時一度だけ呼ばれる処理 </summary>
	protected void OnSceneChangeAfter() {
		// 初期化処理が呼ばれてなければ処理しない
		if( IsSceneChangeInit == false ) { return; }
		// Cleared before any other step, so later calls return at once until Init runs again.
		IsSceneChangeInit = false;

		// フェード処理を行っている時にイベントシステムをONにする
		if( UIManager.Instance.IsEventSystemEnable() == false ) {
			// The event system is only switched back on here if it is currently disabled, and that
			// happens through a UIManager coroutine started on this component.
			StartCoroutine( UIManager.Instance.EventSystemLoadAfterEnable() );
		}
		
		// Hook for derived scenes; it runs once for each Init call, after the event-system check.
		OnSceneChangeAfterChild();
	}

	/// <summary> OnSceneChangeAfter 派生クラス専用 </summary>
	protected virtual void OnSceneChangeAfterChild() {}

	// ---------------------------------------

	/// <summary> イベントを設定 </summary>
	/// <param name="_binName"> ファイル名前 </param>
	/// <param name="_evName"> メソッド名前 </param>
	protected void SetEventer(string _binName,string _evName) {
		// Tags the event with this scene's SceneKind, so AllDeleteEventer can remove it later by
		// the same kind.
		Evt.SetEventer(_binName,_evName,SceneKind);
	}
	/// <summary> イベントを削除 (引数で指定したインデックスから末尾まで削除) </summary>
	/// <param name="_index"> 指定インデックス </param>
	protected void DeleteEventer(int _index) {
		Evt.DeleteEventer(_index);
	}
	/// <summary> 全てのイベントを削除 </summary>
	protected void AllDeleteEventer() {
		// Removes only the events registered under this scene's SceneKind.
		Evt.DeleteAllEventer(SceneKind);
	}
	/// <summary> イベントフラグを取得 </summary>
	protected bool IsCheckFlagNumber(int _flag) {
		return Evt.CheckFlag(_flag);
	}
	/// <summary> イベントフラグをON </summary>
	protected void FlagNumberON(int _flag) {
		Evt.ms_EV_EF_ON(_flag);
	}
	/// <summary> イベントフラグをOFF </summary>
	protected void FlagNumberFF(int _flag) {
		Evt.ms_EV_EF_OFF(_flag);
	}
	/// <summary> イベント文字列を取得 </summary>
	protected string GetEventString() {
		return Evt.ReadEventString();
	}

	/// <summary> イベント取得 引数＝４ </summary>
	protected int GetEventInt() {
		// The three readers pass 4, 2 or 1 to ReadEvent and cast the int result to int, short or
		// byte.
		return Evt.ReadEvent(4);
	}
	
	/// <summary> イベント取得 引数＝２ </summary>
	protected short GetEventShort() {
		return (short)Evt.ReadEvent(2);
	}
	
	/// <summary> イベント取得 引数＝１ </summary>
	protected byte GetEventByte() {
		return (byte)Evt.ReadEvent(1);
	}

	/// <summary> イベントID値を設定 </summary>
	/// <param name="_id"> セットするイベントID </param>
	protected void SetEventID(int _id) {
		// t[0] is the current ID and t[1] the next one; UpdateAfter moves t[1] into t[0] at the
		// end of each frame.
		Evt.t[0] = _id;
	}

	/// <summary> 次のイベントID値を設定 </summary>
	/// <param name="_id"> セットするイベントID </param>
	protected void SetNextEventID(int _id) {
		Evt.t[1] = _id;
	}

	/// <summary> イベントID値を取得 </summary>
	protected int GetEventID() {
		return Evt.t[0];
	}

	/// <summary> 次のイベントID値を取得 </summary>
	protected int GetNextEventID() {
		return Evt.t[1];
	}

	/// <summary> 現在存在しているイベント配列ポインタを直接加算 </summary>
	protected bool IsPlayAllEvent() {
		// Runs one PlayAll pass; this form and the one-argument form always return true.
		return IsPlayAllEvent( false );
	}
	
	/// <summary> 現在存在しているイベント配列ポインタを直接加算 </summary>
	protected bool IsPlayAllEvent(bool _isCheck) {
		// Keeps the previous PlayAll result in t[4] before t[3] gets the new one, so both the last
		// and the current pass can be read.
		Evt.t[4] = Evt.t[3];
		Evt.t[3] = Evt.PlayAll( SceneKind );
		return true;
	}

	/// <summary> 特定のイベント停止中 </summary>
	protected bool IsStopEventPlayng() {
		// Returns true if any single blocking state is active: player stop event, system message,
		// selection in progress, input disabled, consume UI running or telop.
		if(	 Evt.IsPlayerStopEvent || Evt.IsSysMes || Evt.SelCtrl.IsCheckProc() || Evt.IsInputDisable || Evt.ConsumeUI.IsProc || (Evt.IsTelop)  ) {
			return true;
		}
		return false;
	}

	/// <summary> eventのイベントが再生中か取得 </summary>
	protected bool IsEventPlaying() {
		// Reads the PlayAll result stored in t[3]; any value above zero counts as playing.
		if( UserLibrary.GEvent.Instance.t[3] > 0 ) {
			return true;
		}
		return false;
	}

	/// <summary> 現在存在しているイベント配列ポインタを直接加算の結果ストップ値を得る </summary>
	protected bool IsPlayAllEventNowPlaying() {
		// Advances the events one pass, then reports whether that pass left a blocking state
		// active.
		IsPlayAllEvent();
		return IsStopEventPlayng();
	}

	// ---------------------------------------

	/// <summary> アイテムリストを開く </summary>
	protected bool OnItemList(int _itemID,bool _isBattle) {
		// Returns false, shows a system message and plays the cancel sound when no item passes
		// IsCheckItemKind. Otherwise it shows the list, builds it, starts the delayed first
		// selection, sets the outside-click rects and returns true.
		UIManager uiManager = UIManager.Instance;
		OriginalGameData gameData = OriginalGameData.Instance;
		
		// 対象リストの設定
		ScrollItemList m_list = uiManager.GetUIChild<ScrollItemList>(UserUI.eUIKind.Canvas_List_Item,"ScrollView/Content");
		m_list.IsBattle = _isBattle;
		
		int total = gameData.GetItemArrayLength();
		
		// 戦闘中は戦闘時にアクション可能なアイテムがあるかをチェック
		bool item_check = false;
		// Stops at the first index that passes IsCheckItemKind; the full list is built later only
		// if one was found.
		for( int i=0; i<total; i++ ) {
			if( m_list.IsCheckItemKind(i) ) {
				item_check = true;
				break;
			}
		}
		// 一つもなかったらメッセージを出す
		if( item_check == false ) {
			// The list canvas is never shown on this path, so the caller gets false and nothing
			// needs closing.
			Evt.SetSystemMessage( false, LocaleTextNames.GetLocaleText(63), true, 0.3f, 0, -1 );
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySe( eSeNameExtension.GetName(SeList.Instance.CanselSe), 0 );
			return false;
		}
		
		//--

		// 画面の表示
		uiManager.SetUIActive(UserUI.eUIKind.Canvas_List_Item,true);

	
		//--広告ここから3件
		if( PlatformControl.channel 	== 	"233" 	|| 
			PlatformControl.channel 	== 	"dt360" 	||
			PlatformControl.channel 	== 	"zte" 	||
			PlatformControl.channel 	== 	"jrtt" || 
			 PlatformControl.channel 	== 	"bilibili") {

			// PlayerPrefs returns 0 for a missing key, so the counter starts at 0 on the first
			// run.
			int  adcount = PlayerPrefs.GetInt("CLEARCOUNT");

			//3件目で広告
			if(adcount >= 2) {

				// Counter trace for the listed channels: opens that read 0 and 1 store 1 and 2;
				// the open that reads 2 resets it to 0 and shows the ad. The ad therefore shows on
				// every third open.
				PlayerPrefs.SetInt("CLEARCOUNT", 0);

				//広告を表示する
				PlatformControl.Instance.sdkCallBack = PlatformControl.Instance.nullCallBack;
				PlatformControl.Instance.SDKCallBack (1);  //0:非表示　1:表示

			} else {
				adcount++;
				PlayerPrefs.SetInt("CLEARCOUNT", adcount);
			}

		} else {
			//全件表示
			PlatformControl.Instance.sdkCallBack = PlatformControl.Instance.nullCallBack;
			// Every other channel shows the ad on each opening of the list.
			PlatformControl.Instance.SDKCallBack (1);  //0:非表示　1:表示
		}
		//--広告ここまで3件
	
		// リストの作成
		m_list.CreateList(-1);
		SetItemListText(-1,false);
		SetItemListButtonActive(false);
		// Needs exData to have been created by InitEx with a length greater than _itemID. The slot
		// stays -1 until the delayed selection below fills it.
		exData[_itemID] = -1;
		// Waits one frame after CreateList before it looks for the start node. If the list has no
		// start node the slot stays -1 and no highlight is set.
		StartCoroutine(Util.DelayMethodFrame(1, ()=> {
			// 初期選択位置
			exData[_itemID] = SetInitListStartSelect(m_list);
			// 選択カーソル制御 強制の為、第三引数は-1
			if( exData[_itemID] != -1 ) {
				ItemListSelect( _itemID, exData[_itemID], -1);
			}
		}));
		
		// リストの領域設定
		CreateListRect(2);
		// Index 0 is the back window and index 1 the text window; a click inside either one does
		// not count as leaving the list.
		SetListRect( 0, uiManager.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_List_Item,"BackWindow") );
		SetListRect( 1, uiManager.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_List_Item,"Window") );
		
		// ハードキーを設定
		// U/D：リスト R/L：スキル一覧 ↑：ステータス ↓：ゲージ
		SingletonMonoBehaviour<HardKeyManager>.Instance.SetGroup( eHardKeyButtonKind.Common_Item_List, 0, false,true,true);
		
		// Hard-key control passes to the item-list group, which SelectItemList and BackItemList
		// check.
		return true;
	}

	//---------------
	
	void SDKCallBack(bool result)
	{
		// Logs an error only when result is false; the event system is re-enabled in both cases.
		if (result) {
		} else {
			Debug.LogError("video ad null");
		}
		UIManager.Instance.EventSystemEnable();
	}
	
	// ---------------------------------------


	/// <summary> アイテムリストを閉じる </summary>
	protected void OffItemList() {
		// Empties the scroll content before hiding the canvas, so the next OnItemList builds the
		// list from nothing.
		UIManager uiManager = UIManager.Instance;
		
		// リストの閉じる
		uiManager.GetUIChild<ScrollItemList>(UserUI.eUIKind.Canvas_List_Item,"ScrollView/Content").RemoveList();
		// 画面の非表示
		uiManager.SetUIActive(UserUI.eUIKind.Canvas_List_Item,false);
	}

	// ---------------------------------------

	/// <summary> アイテムリストで選択した情報の更新 </summary>
	protected void ItemListSelect(int _itemID,int _newID,int _oldID) {
		// Stores the new selection first, so the text and highlight updates both use it. An _oldID
		// of -1 moves the highlight without clearing an earlier one.
		exData[_itemID] = _newID;
		SetItemListText(exData[_itemID],false);
		SetListSelectImageData(UIManager.Instance.GetUIChild<ScrollItemList>(UserUI.eUIKind.Canvas_List_Item,"ScrollView/Content"), exData[_itemID], _oldID );
	}

	/// <summary> アイテムリストで選択した情報の更新 </summary>
	protected bool SelectItemList(int _itemID,bool _isBattle,bool _isItemSelect=false) {
		UIManager uiManager = UIManager.Instance;
		// A touched button's number comes first; hard-key input replaces it only while the
		// item-list group is the active key group.
		int id = uiManager.GetButtonEventSelect();
		
		HardKeyManager hardKeyManager = HardKeyManager.Instance;
		if( hardKeyManager.IsCheckEnable() && hardKeyManager.IsCheckNowKey((int)eHardKeyButtonKind.Common_Item_List) ) {
			id = hardKeyManager.GetGroupButtonSelNumber();
			
			// With hard keys, the group always reports its current node. Matching the stored
			// selection means the cursor did not move, so this counts as no input unless A is
			// pressed below.
			if( exData[_itemID] == id ) {
				id = -1;
			}
			
			// Pressing A turns the current selection into a confirm, which leads to the else
			// branch further down.
			if( hardKeyManager.GetInputKey(eHardKeyKind.A,eHardKeyInput.Down) ) {
				id = exData[_itemID];
			}
		}
		// Returns false when there was no input or only a cursor that did not move.
		if( id < 0 ) { return false; }
		
		// A new item is always handled as a move. When _isItemSelect is false, even a repeat of
		// the same item is treated as a move and never reaches the use step.
		if( exData[_itemID] != id || _isItemSelect == false ) {
			if( _isBattle) { SetItemListButtonActive(false); }
			ItemListSelect(_itemID,id,exData[_itemID]);
			if( _isBattle == false ) { return false; }
		}
		else {
			// In battle, a second select on the same item shows the use buttons and prompt. It
			// also saves the list's key group so that a later No in YesNoItemList can restore it.
			if( _isBattle) {
				SetItemListButtonActive(true);
				SetItemListText(id,true);
				hardKeyManager.SetGroupSave(0);
				hardKeyManager.SetGroup( eHardKeyButtonKind.Common_Item_Sel, 0, false,true,true);
			}
			else {
				// Outside battle a repeat select only reports _isItemSelect; nothing is shown
				// here.
				return _isItemSelect;
			}
		}
		return true;
	}

	/// <summary> アイテムリストで選択した情報で使用要求 </summary>
	protected bool YesNoItemList(int _itemID,ref bool _isYes) {
		// Returns true once Yes or No is decided, either through hard keys or through a UI button.
		// _isYes carries the answer, and B counts as No.
		UIManager uiManager = UIManager.Instance;
		HardKeyManager hardKeyManager = HardKeyManager.Instance;

		// U/D：PartySelect R/L：YesNo ↑：ステータス ↓：ゲージ
		bool is_check = false;

		// ハードキー認証している時の反応取得
		if( hardKeyManager.IsCheckEnable() && hardKeyManager.IsCheckNowKey((int)eHardKeyButtonKind.Common_Item_Sel) ) {
			if( hardKeyManager.GetInputAxis(eHardKeyKind.L_AxisU) ) {
				hardKeyManager.MoveGroup(-1,0,false,true);
			}
			else if( hardKeyManager.GetInputAxis(eHardKeyKind.L_AxisD) ) {
				hardKeyManager.MoveGroup(+1,0,false,true);
			}
			else if( hardKeyManager.GetInputKey(eHardKeyKind.A,eHardKeyInput.Down) ) {
				// The group reports Yes or No from its current node; is_check stays false if it
				// cannot give an answer.
				is_check = hardKeyManager.GetGroupButtonYesNo(ref _isYes);
			}
			else if( hardKeyManager.GetInputKey(eHardKeyKind.B,eHardKeyInput.Down) ) {
				// B skips the button state and answers No at once.
				is_check = true;
				_isYes = false;
			}
		}
		
		// ハードキー認証してないか、ハードキー認証が完了と判断された時
		if( is_check == true || uiManager.IsButtonEventYesNo(ref _isYes) ) {

			// Yes closes the whole list. Any use of the item is left to the caller.
			if( _isYes ) {
				// リストを閉じる
				OffItemList();
			}
			else {
				SetItemListButtonActive(false);
				SetItemListText(exData[_itemID],false);
				// No hides the buttons, puts back the description of the stored item and restores
				// the key group saved in SelectItemList.
				hardKeyManager.ResotreGroupSave(0);
			}
			return true;
		}
		return false;
	}

	/// <summary> アイテムリストから抜ける時の判定 </summary>
	protected bool BackItemList() {
		HardKeyManager hardKeyManager = HardKeyManager.Instance;
		bool is_check = false;
		// ハードキー認証している時の反応取得
		if( hardKeyManager.IsCheckNowKey((int)eHardKeyButtonKind.Common_Item_List) ) {
			// While the list group has hard-key focus, only B closes the list.
			if( SingletonMonoBehaviour<HardKeyManager>.Instance.GetInputKey(eHardKeyKind.B,eHardKeyInput.Down) ) {
				is_check = true;
			}
		}
		// ハードキー認証してないか、ハードキー認証が完了と判断された時
		else if( hardKeyManager.IsCheckEnable() == false && hardKeyManager.GetInputKey(eHardKeyKind.B,eHardKeyInput.Down) ) {
			is_check = true;
			// When hard keys are off, B still closes the list; the input delay keeps the same
			// press from being read again right away.
			hardKeyManager.SetInputKeyDelay();
		}

		// ハードキー認証してないか、ハードキー認証が完了と判断された時
		if( UIManager.Instance.GetButtonEventUnique() == UserUI.eButtonUniquType.Back || is_check == true || IsCheckListRect() == true ) {
			// リストを閉じる
			OffItemList();
			// A click outside both list rects also closes the list, through IsCheckListRect.
			return true;
		}
		return false;
	}

	/// <summary> アイテムリストテキストを更新 </summary>
	protected void SetItemListText(int _id,bool _isUse) {
		UIManager uiManager = UIManager.Instance;
		
		Text text_list_name = uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_List_Item,"Window/Name");
		Text text_list = uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_List_Item,"Window/Text");
		Text text_list_count = uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_List_Item,"Window/Count");
		Text text_list_have = uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_List_Item,"Window/Have");
		
		// -1 means nothing is selected: only the placeholder text is shown and the other fields
		// are blanked.
		if( _id == -1 ) {
			text_list_name.text = string.Empty;
			text_list.text = LocaleTextNames.GetLocaleText(66);
			
			text_list_count.text = string.Empty;
			text_list_have.text = string.Empty;
		}
		else if( _isUse == false ) {
			
			string text = GetCreateItemListNameText(_id);
			text_list_name.text = text;
			
			text = GetCreateItemListSelectText(_id);
			text_list.text = text;
			
			OriginalGameData gameData = OriginalGameData.Instance;
			
			// When isItem[_id,1] is set, a fixed locale text replaces the count. Otherwise the
			// held count is put into the 【数値】 placeholder, so a count of 5 fills it with "5".
			if( gameData.isItem[_id,1] == true ) {
				text_list_count.text = LocaleTextNames.GetLocaleText(65);
				text_list_have.text = string.Empty;
			}
			else {
				text = gameData.GetItem(_id,false).ToString();
				text_list_count.text = LocaleTextNames.GetLocaleText(330).Replace("【数値】",text);
				text_list_have.text = string.Empty;
			}
			
		}
		else {
			//---
			text_list_name.text = string.Empty;
			// Use mode shows only the prompt, with the bracketed item name put into the 【アイテム名】
			// placeholder.
			text_list.text = GetCreateItemListUseText(_id);
			
			text_list_count.text = string.Empty;
			text_list_have.text = string.Empty;
		}
	}

	/// <summary> アイテムリストテキストを更新 </summary>
	protected string GetCreateItemListNameText(int _id) {
		// Column 0 of itemStr is the name, shown inside 【】; column 1 is the description.
		return "【" + OriginalGameData.Instance.itemStr[_id,0] + "】";
	}
	/// <summary> アイテムリストテキストを更新 </summary>
	protected string GetCreateItemListSelectText(int _id) {
		return OriginalGameData.Instance.itemStr[_id,1];
	}
	/// <summary> アイテムリストテキストを更新 </summary>
	protected string GetCreateItemListUseText(int _id) {
		return LocaleTextNames.GetLocaleText(64).Replace("【アイテム名】",GetCreateItemListNameText(_id));
	}

	/// <summary> アイテムリストボタンイネーブル </summary>
	protected void SetItemListButtonActive(bool _isActive) {
		// Shows or hides the Yes/No button group of the item list.
		UIManager.Instance.SetUIChildActive(UserUI.eUIKind.Canvas_List_Item,"Button",_isActive);
	}
	
	// ---------------------------------------

	/// <summary> スキルリストを開く </summary>
	protected bool OnSkillList(int _skillID,bool _isBattle,int _charID,int _charImageNum,bool _isSilence) {
		// Returns false with a message and sound when the character has no learned skill.
		// Otherwise it shows the skill canvas, portrait and title, builds the list, starts the
		// delayed selection and returns true.
		UIManager uiManager = UIManager.Instance;
		OriginalGameData gameData = OriginalGameData.Instance;
		
		// プレイヤーのスキルデータ取得
		gameData.SetPlayerSkillData( _charImageNum );
		
		// スキルが習得されているかチェック
		// 種類の総数で調べる
		int total = 10;
		bool is_have_skill = false;
		// Checks only the first 10 skill slots; any slot whose first value is zero or more counts
		// as learned.
		for( int i=0; i<total; i++ ) {
			if( gameData.btSK_PL[_charImageNum,i,0] >= 0 ) {
				is_have_skill = true;
				break;
			}
		}
		// 一つもなかったらメッセージを出す
		if( is_have_skill == false ) {
			// The canvas is never shown on this path.
			Evt.SetSystemMessage( false, LocaleTextNames.GetLocaleText(282), true, 0.3f, 0, -1 );
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySe( eSeNameExtension.GetName(SeList.Instance.CanselSe), 0 );
			return false;
		}

		// 画面の表示
		uiManager.SetUIActive(UserUI.eUIKind.Canvas_Battle_Skill,true);
		
		// スキルテキストの更新
		SetSkillListText(-1,-1);
		
		Image player_image = uiManager.GetUIChild<Image>(UserUI.eUIKind.Canvas_Battle_Skill,"Base/Image/Player");
		player_image.sprite = OriginalTexture.Instance.PartySprite[_charImageNum];
		player_image.SetNativeSize();
		// The sprite is drawn at three times its pixel size: a 32×48 sprite becomes 96×144.
		player_image.transform.GetComponent<RectTransform>().sizeDelta = new Vector2( player_image.sprite.rect.width * 3,player_image.sprite.rect.height * 3);

		//--

		ScrollSkillList m_list = uiManager.GetUIChild<ScrollSkillList>(UserUI.eUIKind.Canvas_Battle_Skill,"Base/Image/List/ScrollView/Content");
		
		// 対象リストの設定
		m_list.IsBattle = _isBattle;
		// Both flags must be set before CreateList so the built nodes can read them.
		m_list.IsSilence = _isSilence;
		
		// リストの作成
		m_list.CreateList(_charImageNum);

		// テキスト更新
		uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill,"Base/Image/Title").text = LocaleTextNames.GetLocaleText(98).Replace("【キャラ名】",gameData.charStr[_charID,0]);
		
		//--

		// 初期選択位置
		exData[_skillID] = -1;
		// As with items, selection waits one frame. Battle lists also flash the node's Ready child
		// image as well as the node itself.
		StartCoroutine(Util.DelayMethodFrame(1, ()=> {

			if( _isBattle ) {
				// The lambda returns both images so EntryFlashManager flashes them together.
				exData[_skillID] = SetInitListStartSelect(m_list, (_button)=>{ return new Image[] {
					_button.gameObject.GetComponent<Image>()
					,_button.transform.Find("Ready").gameObject.GetComponent<Image>()
				};});
			}
			else {
				exData[_skillID] = SetInitListStartSelect(m_list);
			}

			// 選択カーソル制御 強制の為、第三引数は-1
			SkillListSelect( _skillID, exData[_skillID],-1 ,_isBattle,_charID);
		}));
		
		// リストの領域設定
		if( _isBattle ) {
			// Outside-click rects are set only in battle; SelectSkillList checks them only when
			// _isBattle is true.
			CreateListRect(2);
			SetListRect( 0, uiManager.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_Skill,"Base/Image") );
			SetListRect( 1, uiManager.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Battle_Skill,"Menu") );
		}

		//--

		// ハードキーを設定
		// U/D：リスト R/L：スキル一覧 ↑：ステータス ↓：ゲージ
		SingletonMonoBehaviour<HardKeyManager>.Instance.SetGroup( eHardKeyButtonKind.Common_Skill_List, 0, false,true,true);

		// Key control passes to the skill-list group.
		return true;
	}

	/// <summary> スキルリストを閉じる </summary>
	protected void OffSkillList() {
		UIManager uiManager = UIManager.Instance;
		
		SetSkillListText(-1,-1);
		
		// リストの閉じる
		uiManager.GetUIChild<ScrollSkillList>(UserUI.eUIKind.Canvas_Battle_Skill,"Base/Image/List/ScrollView/Content").RemoveList();
		// 画面の非表示
		uiManager.SetUIActive(UserUI.eUIKind.Canvas_Battle_Skill,false);
		// Blanks the text first and resets the UI buttons after hiding the canvas.
		uiManager.InitButton();
	}

	// ---------------------------------------

	/// <summary> スキルリストで選択した情報の更新 </summary>
	protected void SkillListSelect(int _skillID,int _newID, int _oldID ,bool _isBattle,int _charID) {
		exData[_skillID] = _newID;
		
		// A -1 selection changes no highlight, but the text below is still cleared through
		// SetSkillListText.
		if(	exData[_skillID] != -1 ) {
			if( _isBattle ) {
				SetListSelectImageData(UIManager.Instance.GetUIChild<ScrollSkillList>(UserUI.eUIKind.Canvas_Battle_Skill,"Base/Image/List/ScrollView/Content"), exData[_skillID], _oldID , (_button)=>{ return new Image[] {
					_button.gameObject.GetComponent<Image>()
					,_button.transform.Find("Ready").gameObject.GetComponent<Image>()
				};});
			}
			else{
				SetListSelectImageData(UIManager.Instance.GetUIChild<ScrollSkillList>(UserUI.eUIKind.Canvas_Battle_Skill,"Base/Image/List/ScrollView/Content"), exData[_skillID], _oldID);
			}
		}
		
		// Runs on every call, so the text always follows the stored selection.
		SetSkillListText( _charID ,exData[_skillID] );
	}

	/// <summary> スキルリストで選択した情報の更新 </summary>
	protected UserUI.eButtonUniquType SelectSkillList(int _skillID,bool _isBattle,int _charID,bool _isSilence,int _battleNum=-1) {
		UIManager uiManager = UIManager.Instance;
		UserUI.eButtonUniquType unique_type = uiManager.GetButtonEventUnique();
		OriginalGameData gameData = OriginalGameData.Instance;

		HardKeyManager hardKeyManager = HardKeyManager.Instance;
		// Back is checked before anything else: the Back button or B closes the list and returns
		// Back without reading a selection.
		if( unique_type == UserUI.eButtonUniquType.Back || hardKeyManager.GetInputKey(eHardKeyKind.B,eHardKeyInput.Down) ) {
			hardKeyManager.SetInputKeyDelay();
			OffSkillList();
			return UserUI.eButtonUniquType.Back;
		}
		
		// ボタンでの選択位置取得
		int id = uiManager.GetButtonEventSelect();
		// Unlike the item list, this takes the hard-key group's selection whenever hard keys are
		// on, without checking which group is active.
		if( hardKeyManager.IsCheckEnable() == true ) {
			id = hardKeyManager.GetGroupButtonSelNumber();
			// Same rule as for items: an unmoved cursor counts as no input unless A confirms it.
			if( exData[_skillID] == id ) {
				id = -1;
			}
			
			if( hardKeyManager.GetInputKey(eHardKeyKind.A,eHardKeyInput.Down) ) {
				id = exData[_skillID];
			}
		}
		
		// 選択されなかった
		if(id<0) { 
			// 戦闘バージョンはエリア判定を行う
			if( _isBattle == true && IsCheckListRect() == true ) {
				// リストを閉じる
				OffSkillList();
				// In battle, a click outside both rects with no selection closes the list just as
				// Back does.
				return UserUI.eButtonUniquType.Back;
			}
			else {
				// No input: the list stays open.
				return UserUI.eButtonUniquType.None;
			}
		}
		
		//--
		
		// 選択位置が変わった,決定ボタンが押された
		if( exData[_skillID] != id ) {
			// A changed selection only moves the cursor and returns None.
			SkillListSelect( _skillID, id, exData[_skillID], _isBattle, _charID );
		}
		// 選択を押したと判断
		else {
			// バトルと戦闘スキルタイプは使用
			if( _isBattle == true && _isSilence == false && gameData.btSK_PL[_battleNum, gameData.GetBattleSkillDataID(0,_battleNum,exData[_skillID]) ,(int)OriginalGameData.eBATTLE_SkillType.Range] == 1 ) {
				// Confirming the same skill returns Skill_Use only when all hold: in battle, not
				// silenced, and the skill's Range entry equals 1. Any other confirm returns None
				// and keeps the list open.
				OffSkillList();
				return UserUI.eButtonUniquType.Skill_Use;
			}
		}

		return UserUI.eButtonUniquType.None;
	}

	/// <summary> スキルリストテキストを更新 </summary>
	protected void SetSkillListText(int _charID,int _id) {
		UIManager uiManager = UIManager.Instance;
		
		Text text_name = uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill,"Menu/Name");
		Text text_effect = uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill,"Menu/Effect");
		Text text_flag = uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill,"Menu/Flag");
		Text text_limit = uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_Battle_Skill,"Menu/Limit");
		
		if( _id == -1 ) {
			text_name.text = string.Empty;
			text_effect.text = string.Empty;
			text_flag.text = string.Empty;
			text_limit.text = string.Empty;
		}
		else {
			text_name.text = GetCreateSkillName(_id);
			text_effect.text = GetCreateSkillEf(_id);
			text_flag.text = GetCreateSkillFlg(_id);
			text_limit.text = GetCreateSkillLimit( _charID, _id);
		}
	}
	
	// ---------------------------------------

	/// <summary> リストで選択した情報の更新 </summary>
	protected void SetListSelectImageData(ScrollController _ctrl,int _newID=-1,int _oldID=-1,System.Func<ButtonAnimation,Image[]> _multiEntryAction=null) {
		// Sets NowSelectID first, then clears the highlight of the old node and adds one on the
		// new node in a single walk over the nodes.
		_ctrl.NowSelectID = _newID;
		
		foreach( var rTrans in _ctrl.NodeList ) {
			
			// Each ID is reset to -1 once handled, so the walk stops as soon as both are done.
			// Example: old 2 and new 5 stop at the node numbered 5 if node 2 came earlier.
			if(    	_oldID == -1
			&&		_newID == -1
			) {
				break;
			}
			
			ButtonAnimation btAnim = rTrans.GetComponent<ButtonAnimation>();
			
			// 前のデータを消す
			if( 	_oldID != -1
			&&		btAnim.SelectNumber == _oldID
			) {
				// Removes the flash of the node that was selected before.
				btAnim.RemoveFlashManager(false);
				_oldID = -1;
			}
			// 次のデータを入れる
			if( 	_newID != -1
			&&		btAnim.SelectNumber == _newID
			) {
				if( _multiEntryAction == null ) {
					btAnim.EntryFlashManager();
				}
				else{
					btAnim.EntryFlashManager( _multiEntryAction(btAnim) );
				}
				// Marks the new ID as handled, so no later node with the same number gets a second
				// highlight.
				_newID = -1;
			}
		}
	}
	
	/// <summary> リストで選択した初期情報の更新 </summary>
	protected int SetInitListStartSelect(ScrollController _ctrl,System.Func<ButtonAnimation,Image[]> _multiEntryAction=null) {
		// Returns -1 and changes nothing when the list has no start node.
		GameObject select = _ctrl.GetStartNodeObject();
		int selectID = -1;
		// 初回選択オブジェクトが有る場合は
		if( select != null ) {
			// ボタンアニメーションを取得
			ButtonAnimation btAnim = select.GetComponent<ButtonAnimation>();
			
			// 初回で選択
			if( _multiEntryAction == null ) {
				btAnim.EntryFlashManager();
			}
			else {	// 初回で選択 - 複数あった場合の処理
				btAnim.EntryFlashManager( _multiEntryAction(btAnim) );
			}
			
			// 戦闘側が使用するデータ
			// リストで選択されたゲームオブジェクト
			SingletonMonoBehaviour<UIManager>.Instance.ButtonSelectListObject = select;
			// The start node is also stored on UIManager as ButtonSelectListObject, and its
			// SelectNumber becomes the list's first selection.
			selectID = btAnim.SelectNumber;
		}
		return selectID;
	}
	
	// ---------------------------------------

	/// <summary> スキルリストテキストを更新 </summary>
	protected string GetCreateSkillName(int _id) {
		return "【" + OriginalGameData.Instance.skillStr[_id,0] + "】";
	}
	/// <summary> スキルリストテキストを更新 </summary>
	protected string GetCreateSkillEf(int _id) {
		return OriginalGameData.Instance.skillStr[_id,1];
	}
	/// <summary> スキルリストテキストを更新 </summary>
	protected string GetCreateSkillFlg(int _id) {
		OriginalGameData gameData = OriginalGameData.Instance;
		int kind = gameData.skillData[_id,8];
		// skillData column 8 is the index into skillFlagStr; GetCreateSkillLimit and
		// GetCreateSkillFlgCount read the same column.
		return gameData.skillFlagStr[kind,0];
	}
	/// <summary> スキルリストテキストを更新 </summary>
	protected string GetCreateSkillFlgCount(int _id) {
		OriginalGameData gameData = OriginalGameData.Instance;
		int n = 0;
		int m = 0;
		gameData.GetSkilFlagCount(gameData.skillData[_id,8],ref n,ref m);
		
		// -1 for both counts means there is nothing to show, so an empty string is returned.
		if( n == -1 && m == -1 ) {
			return string.Empty;
		}
		// Built as "n/m", for example 2 and 5 give "2/5".
		return n + "/" + m;
	}
	
	/// <summary> スキルリストテキストを更新 </summary>
	protected string GetCreateSkillLimit(int _charID,int _id) {
		OriginalGameData gameData = OriginalGameData.Instance;
		
		// スキルフラグデータIDを取得
		int kind = gameData.skillData[_id,8];
		// 発動条件制限を取得
		int limitKind = -1;
		// 発動条件なしである
		// ※普通は呼ばれない所だが…
		switch( gameData.skillFlagData[kind,(int)OriginalGameData.eBATTLE_SkillFlagType.JoinType] ) {
		// Join type 0 returns a fixed text at once; types 1 to 3 choose a template that gets
		// JoinValue.
		case 0:	return LocaleTextNames.GetLocaleText(102);
		case 1:	limitKind = 103;	break;
		case 2:	limitKind = 104;	break;
		case 3:	limitKind = 105;	break;
		}
		// For example, join type 2 with JoinValue 3 puts "3" into the 【数値】 placeholder of locale
		// text 104.
		return LocaleTextNames.GetLocaleText(limitKind).Replace("【数値】",gameData.skillFlagData[kind,(int)OriginalGameData.eBATTLE_SkillFlagType.JoinValue].ToString());
	}

	// ---------------------------------------

	/// <summary> リスト領域チェック用 </summary>
	private Rect[] ___listRect;
	/// <summary> リスト領域タッチ判定の待ち時間 </summary>
	private float ListRectWait;

	/// <summary> リスト領域配列を作成 </summary>
	private void CreateListRect(int _length) {
		// Replaces any earlier rect array; every slot starts as an empty Rect until SetListRect
		// fills it.
		___listRect = null;
		___listRect = new Rect[_length];
	}
	
	/// <summary> CreateListRectで作成したリスト領域配列にRectTransformをセット </summary>
	private void SetListRect(int _index,RectTransform _rect) {
		___listRect[_index].x = 0;
		___listRect[_index].y = 0;
		// Size is sizeDelta scaled by the real screen rate, so the rect is in screen units rather
		// than canvas units.
		___listRect[_index].width = _rect.sizeDelta.x * Util.GetRealScreenRate().x;
		___listRect[_index].height = _rect.sizeDelta.y * Util.GetRealScreenRate().y;
		// Moves the center from the pivot to the rect's middle. With width 200 and pivot x 0 the
		// center is position.x + 100; with pivot 0.5 it is position.x.
		___listRect[_index].center = new Vector2( _rect.position.x + ((___listRect[_index].width * 0.5f) - (___listRect[_index].width * _rect.pivot.x))
		,						_rect.position.y + ((___listRect[_index].height * 0.5f) - (___listRect[_index].height * _rect.pivot.y))
		);
		// Each call sets the 0.15-second wait again, so it counts from the last rect that was set.
		ListRectWait = Time.time + 0.15f;
	}

	/// <summary> リスト領域チェック用 </summary>
	private bool IsCheckListRect() {
		// 0.15秒待たないとタッチを反応させない
		if( ListRectWait > Time.time ) {
			// Clicks are ignored during the wait that SetListRect started.
			return false;
		}
		
		// クリックで処理実行
		TouchManager touchManager = TouchManager.Instance;
		// Only a completed click counts; a press or hold alone never closes a list.
		if( touchManager.GetTouch(TouchManager.eTouchState.Clicked) == false ) {
			return false;
		}
		
		int length = ___listRect.Length;
		for( int i=0; i<length; i++ ) {
			// タッチ位置とメッセージの領域
			if( touchManager.GetTouch(TouchManager.eTouchState.Clicked,___listRect[i]) == true ) {
				// A click inside any one rect means the click landed on the list, so it is not an
				// outside click.
				return false;
			}
		}
		// True only for a click outside every rect, which makes the callers close the list.
		return true;
	}
}
