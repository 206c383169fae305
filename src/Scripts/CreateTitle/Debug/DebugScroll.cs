/*
 * Debug menu lists, each a ScrollController subclass that feeds one kind of game data into a
 * limited scroll list. In most of them, SetNodeCreateLength works out the entry total and hands it
 * over as LimitInfiniteNodeLength, with CreateLength taken from NodeLength and the list type set
 * to LimitInfinite. SetNodeUnique then fills one node for a given index: it writes the label and
 * stores a number in the node's DebugMethodButton, so a press can be traced back to its entry.
 * Every list is built in OnEnable and removed in OnDisable, so each enable builds it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UserLibrary;

/*--------------------

	effect

--------------------*/
public class DebugScrollEffect : ScrollController {
	/// <summary>
	/// Labels each effect node with its bare index, which is also the effect index stored as
	/// SelfNumber.
	/// </summary>
	protected override void SetNodeUnique( int _index, GameObject _obj ){
		OriginalGameData ogd = OriginalGameData.Instance;

		string str = _index.ToString();

		_obj.GetComponentInChildren<Text>().text = str;
		DebugMethodButton dmb = _obj.GetComponent<DebugMethodButton>();
		dmb.SelfNumber = _index;
	}
	protected override void SetNodeCreateLength( int _id ){
		// The entry total is the number of effect records in the EffectData asset held by
		// EffectManager.
		int max = EffectManager.Instance.EffectDataSC.GetLength();

		CreateLength = NodeLength;
		LimitInfiniteNodeLength = max;
		ListType = eListType.LimitInfinite;
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}


/*--------------------

	encount

--------------------*/
public class DebugScrollEncount : ScrollController {
	/// <summary>
	/// KeyList and TableList are parallel: entry n shows table TableList[n] under dictionary key
	/// KeyList[n]. Both are rebuilt by SetNodeCreateLength and read by SetNodeUnique, so a node
	/// index only matches the latest build.
	/// </summary>
	[System.NonSerialized] public List<int> KeyList = new List<int>();
	[System.NonSerialized] public List<int> TableList = new List<int>();

	protected override void SetNodeUnique( int _index, GameObject _obj ){
		FieldScene programScene = SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		if( programScene == null ){ return; }

		EncountTable et		= programScene.EncParent.GetComponentInChildren<EncountTable>();
		int keyValue		= KeyList[_index];
		int tabValue		= TableList[_index];

		DebugMethodButton dmb = _obj.GetComponent<DebugMethodButton>();
		dmb.SelfNumber = _index;

		string str_enemy = string.Empty;

		// Joins the entry's enemy IDs with a middle dot, so IDs 5 and 12 give "5・12"; a table with
		// no enemies leaves the string empty.
		for( int i = 0, max = et.TableDic[keyValue][tabValue].EnemyID.Count; i < max; i++ ){
			if( i == 0 ){
				str_enemy += et.TableDic[keyValue][tabValue].EnemyID[i];
			}else{
				str_enemy = str_enemy + "・" + et.TableDic[keyValue][tabValue].EnemyID[i];
			}
		}

		string st = "管理番号：" + keyValue + "\n敵番号：" + str_enemy + "\n";
		_obj.GetComponentInChildren<Text>().text = st;
	}
	protected override void SetNodeCreateLength( int _id ){
		// Clearing first stops the parallel lists from carrying entries over from an earlier
		// build. Without a field scene or encounter table they stay empty and the total is zero.
		KeyList.Clear();
		TableList.Clear();

		FieldScene programScene = SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		int length = 0;

		if( programScene != null ){
			EncountTable et = programScene.EncParent.GetComponentInChildren<EncountTable>();

			if( et != null ){
				int keyLength = et.TableDic.Count;

				if( keyLength > 0 ){
					int k, max;
					int[] key			= new int[keyLength];
					List<EncountTable.TableData> table;
					// Keys are copied into an array so they can be walked by position, and the
					// flattening follows the dictionary's own key order. For example, key 3 with
					// two tables and key 7 with one give KeyList 3,3,7, TableList 0,1,0 and a
					// total of 3.
					et.TableDic.Keys.CopyTo( key, 0 );

					for( int i = 0; i < keyLength; i++ ){
						table = et.TableDic[key[i]];
						max = table.Count;
						for( k = 0; k < max; k++ ){
							KeyList.Add( key[i] );
							TableList.Add( k );
							length++;
						}
					}
				}
			}
		}

		CreateLength = NodeLength;
		LimitInfiniteNodeLength = length;
		ListType = eListType.LimitInfinite;
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}


/*--------------------

	event

--------------------*/
public class DebugScrollEvent : ScrollController {
	[System.NonSerialized] public List<string> EventNameList;

	protected override void SetNodeUnique( int _index, GameObject _obj ){
		_obj.GetComponentInChildren<Text>().text = EventNameList[_index];
		DebugMethodButton dmb = _obj.GetComponent<DebugMethodButton>();
		dmb.SelfNumber = _index;
	}
	protected override void SetNodeCreateLength( int _id ){
		EventNameList = null;
		// A fresh list is made on every build and filled by GEvent with the names it gathers for
		// "ev_debug"; the entry total is simply how many names come back.
		EventNameList = new List<string>();

		GEvent.Instance.CreateEventNameList( "ev_debug", EventNameList );
		int length =  EventNameList.Count;

		CreateLength = NodeLength;
		LimitInfiniteNodeLength = length;
		ListType = eListType.LimitInfinite;
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}


/*--------------------

	flag

--------------------*/
public class DebugScrollFlag : ScrollController {
	protected override void SetNodeUnique( int _index, GameObject _obj ){
		// Flags are numbered from 1, so node index 0 shows and stores flag 1; unlike most lists
		// here, SelfNumber holds the flag number rather than the index.
		int flagNumber = _index + 1;

		_obj.GetComponentInChildren<Text>().text = flagNumber.ToString();
		DebugMethodButton dmb = _obj.GetComponent<DebugMethodButton>();
		dmb.SelfNumber = flagNumber;
		// The toggle state and button colour are taken from the flag's current value each time the
		// node is filled.
		dmb.IsToggle = GEvent.Instance.CheckFlag( flagNumber );

		Image img = _obj.GetComponent<Image>();
		img.color = DebugController.Instance.GetButtonColor( dmb.IsToggle );
	}
	protected override void SetNodeCreateLength( int _id ){
		// Fixed total, giving flags 1 to 639.
		int length = 639;

		CreateLength = NodeLength;
		LimitInfiniteNodeLength = length;
		ListType = eListType.LimitInfinite;
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}


/*--------------------

	font

--------------------*/
public class DebugScrollFont : ScrollController {
	public const string FONT_PATH = "Fonts";

	/// <summary>
	/// Loaded once and kept for the life of the component, so later builds reuse the filtered list.
	/// </summary>
	private List<UnityEngine.Object> FontList;

	protected override void SetNodeUnique( int _index, GameObject _obj ){
		// Without loaded fonts the node is left as it is.
		if( FontList == null ){ return; }
		if( FontList.Count == 0 ){ return; }

		_obj.GetComponentInChildren<Text>().text = FontList[_index].name;
		DebugMethodButton dmb = _obj.GetComponent<DebugMethodButton>();
		dmb.SelfNumber = _index;

		Image img = _obj.GetComponent<Image>();
		// Highlighted only when this entry's index equals NowSelectID.
		img.color = DebugController.Instance.GetButtonColor( dmb.SelfNumber == NowSelectID );
	}
	protected override void SetNodeCreateLength( int _id ){
		int length = 0;

		if( FontList == null ){
			FontList = new List<UnityEngine.Object>();
			FontList.AddRange( Resources.LoadAll( FONT_PATH ) );

			if( FontList == null ){
				CreateLength = 0;
				LimitInfiniteNodeLength = 0;
				return;
			}

			length = FontList.Count;
			// Walks backwards so RemoveAt does not shift entries not yet checked; only assets
			// whose name contains "mplus" remain.
			for( int i = length -1; i >= 0; i-- ){
				if( FontList[i].name.IndexOf( "mplus" ) < 0 ){
					FontList.RemoveAt( i );
				}
			}
		}

		length = FontList.Count;
		// With no matching font the method returns before setting any lengths or the list type.
		if( length == 0 ){ return; }

		CreateLength = NodeLength;
		LimitInfiniteNodeLength = length;
		ListType = eListType.LimitInfinite;
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}


/*--------------------

	item

--------------------*/
public class DebugScrollItem : ScrollController {
	protected override void SetNodeUnique( int _index, GameObject _obj ){
		SetButtonText( _index, _obj );

		DebugMethodButton dmb = _obj.GetComponent<DebugMethodButton>();
		dmb.SelfNumber = _index;

		Image img = _obj.GetComponent<Image>();
		// The colour follows whatever IsToggle the button already holds, because this method does
		// not set it.
		img.color = DebugController.Instance.GetButtonColor( dmb.IsToggle );
	}

	/// <summary>
	/// Builds a two-line label: first the index with column 0 of itemStr for that item, then the
	/// held count from GetItem. Being public, it can be called on its own to rewrite a node's text.
	/// </summary>
	public void SetButtonText( int _index, GameObject _obj ){
		OriginalGameData ogd = OriginalGameData.Instance;

		string str = string.Empty;
		str = _index + "：" + ogd.itemStr[_index, 0] + "\n";
		str += "所持数：" + ogd.GetItem( _index ) + "個";

		_obj.GetComponentInChildren<Text>().text = str;
	}
	protected override void SetNodeCreateLength( int _id ){
		OriginalGameData ogd = OriginalGameData.Instance;
		int max = ogd.GetItemArrayLength();

		CreateLength = NodeLength;
		LimitInfiniteNodeLength = max;
		ListType = eListType.LimitInfinite;
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}


/*--------------------

	save

--------------------*/
public class DebugScrollLoad : ScrollController {
	protected override void SetNodeUnique( int _index, GameObject _obj ){
		_obj.GetComponentInChildren<Text>().text = _index.ToString();
		DebugMethodButton dmb = _obj.GetComponent<DebugMethodButton>();
		dmb.SelfNumber = _index;

		// Node index n checks save number n+1 with second arguments 0 to 11. The loop stops at the
		// first failed check, so IsToggle ends true only when all 12 checks pass.
		for( int i = 0; i < 12; i++ ){
			dmb.IsToggle = OriginalGameData.Instance.IsCheckSaveData( ( 1 + _index ), i );
			if( !dmb.IsToggle ){ break; }
		}

		Button btn = _obj.GetComponent<Button>();
		// Entries whose check fails cannot be pressed in this list.
		btn.interactable = dmb.IsToggle;

		Image img = _obj.GetComponent<Image>();
		img.color = DebugController.Instance.GetButtonColor( dmb.IsToggle );
	}
	protected override void SetNodeCreateLength( int _id ){
		// Ten entries, covering save numbers 1 to 10.
		int length = 10;

		CreateLength = NodeLength;
		LimitInfiniteNodeLength = length;
		ListType = eListType.LimitInfinite;
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}


/*--------------------

	map

--------------------*/
public class DebugScrollMap : ScrollController {
	protected override void SetNodeUnique( int _index, GameObject _obj ){
		FieldScene programScene = SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		if( programScene == null ){ return; }

		OriginalGameData ogd = OriginalGameData.Instance;
		CreativeSpore.RpgMapEditor.AutoTileMapData autoTileData = programScene.MapDataSC.GetMapData( _index );
		// Indexes with no map data leave the node untouched.
		if( autoTileData == null ){ return; }

		_obj.GetComponentInChildren<Text>().text = _index + " : " + autoTileData.name;
		DebugMethodButton dmb = _obj.GetComponent<DebugMethodButton>();
		dmb.SelfNumber = _index;

		// Only the entry whose index equals UserMapID is toggled and highlighted.
		bool isC = ( ogd.UserMapID == _index );
		dmb.IsToggle = isC;

		Image img = _obj.GetComponent<Image>();
		img.color = DebugController.Instance.GetButtonColor( isC );
	}
	protected override void SetNodeCreateLength( int _id ){
		FieldScene programScene = SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		int length = 0;

		if( programScene != null ){
			// Without a field scene the list is empty.
			length = programScene.MapDataSC.GetLoadLength();
		}

		CreateLength = NodeLength;
		LimitInfiniteNodeLength = length;
		ListType = eListType.LimitInfinite;
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}


/*--------------------

	write

--------------------*/
public class DebugScrollSave : ScrollController {
	protected override void SetNodeUnique( int _index, GameObject _obj ){
		_obj.GetComponentInChildren<Text>().text = _index.ToString();
		DebugMethodButton dmb = _obj.GetComponent<DebugMethodButton>();
		dmb.SelfNumber = _index;

		// Same check as the load list, but here the button's interactable state is left unchanged
		// whatever the result.
		for( int i = 0; i < 12; i++ ){
			dmb.IsToggle = OriginalGameData.Instance.IsCheckSaveData( ( 1 + _index ), i );
			if( !dmb.IsToggle ){ break; }
		}

		Image img = _obj.GetComponent<Image>();
		img.color = DebugController.Instance.GetButtonColor( dmb.IsToggle );
	}
	protected override void SetNodeCreateLength( int _id ){
		int length = 10;

		CreateLength = NodeLength;
		LimitInfiniteNodeLength = length;
		ListType = eListType.LimitInfinite;
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}


/*--------------------

	weather

--------------------*/
public class DebugScrollWeather : ScrollController {
	protected override void SetNodeUnique( int _index, GameObject _obj ){
	}
	protected override void SetNodeCreateLength( int _id ){
	}
	protected override void OnEnable(){
		CreateList();
	}
	protected override void OnDisable(){
		RemoveList();
	}
}
