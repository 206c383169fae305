/*
 * Singleton component that builds a list of BattleEventer entries from a GEvent stream and scans
 * it for entries matching a timing. ListCreate must read fields in the exact order the stream
 * stores them, since each read advances the stream. CheckEventer keeps IndexCount between calls,
 * so repeated calls step through matching entries one at a time and start over once none remain.
 * Init empties both the list and that cursor.
 */
using UnityEngine;
using UserLibrary;
using System.Collections.Generic;

public class BattleEventerManager : SingletonMonoBehaviour<BattleEventerManager>
{

	//---------------------------
	// 定数
	//---------------------------
	public const string	OBJECT_NAME	= "BattleEventerManager";

	//---------------------------
	// プロパティ
	//---------------------------
	public List<BattleEventer> EventList
	{
		get
		{
			return eventList;
		}
		set
		{
			eventList = value;
		}
	}
	private int IndexCount { get; set; }

	//---------------------------
	// private変数
	//---------------------------
	[SerializeField]
	private List<BattleEventer> eventList = new List<BattleEventer>();


	//---------------------------
	// 初回更新前処理
	//---------------------------
	void Awake()
	{
		CheckInstance();
		Init();
	}
	


	//--------------------------------
	// インスタンスの初期化処理
	//--------------------------------
	public void Init()
	{
		// 現在のインデックスの初期化
		IndexCount	= 0;
		// Resetting IndexCount together with the list makes the next CheckEventer scan start at
		// entry 0, not at a position left over from the old list.
		EventList.Clear();
	}

	/*--------------------*/
	/*  イベントリスト作る */
	/*--------------------*/
	public void ListCreate ( GEvent _evt ) {

		// Each call appends a new entry; nothing checks for an entry that was already added.
		var scData					= new BattleEventer();

		scData.EvData.SceneKind		= UserScene.eSceneKind.Battle;
		scData.EvData.EventFileName	= _evt.ReadEventString();
		scData.EvData.PlayEventName	= _evt.ReadEventString();
		scData.EvData.DeleteCount	= -1;			//削除カウント
		scData.EvData.PlayWaitTime	= 0f;			//1T内待ち時間
		scData.EvData.IsMutilEventPlay= _evt.GetReadEventBool();	//複数イベント再生か
		scData.EvData.PlayAfterWaitTime	= 0f;	//イベントプレイ後の待ち時間。

		//	発動タイミング
		int play	= ( short )_evt.ReadEvent( 2 );

		// Codes 0–2 select the single bits 1, 2 and 4. Codes 3–6 select the combinations 3 (1|2),
		// 5 (1|4), 6 (2|4) and 7 (all three). Any other code leaves BattleEventTiming at 0, so the
		// entry never matches.
		switch ( play ) {

			case 0 :	scData.BattleEventTiming	= 1;		break;
			case 1 :	scData.BattleEventTiming	= 2;		break;
			case 2 :	scData.BattleEventTiming	= 4;		break;
			case 3 :	scData.BattleEventTiming	= 3;		break;
			case 4 :	scData.BattleEventTiming	= 5;		break;
			case 5 :	scData.BattleEventTiming	= 6;		break;
			case 6 :	scData.BattleEventTiming	= 7;		break;
		}

		scData.EvData.IsRect		= false;	//判定領域でイベントおこすか

		scData.EvData.IsFlag		= _evt.GetReadEventBool();
		scData.EvData.IsGameData	= _evt.GetReadEventBool();

		//	フラグ用
		if ( scData.EvData.IsFlag ) {

			// flagNo is read so the stream moves past it; only listCount and the collected values
			// are passed to SetFlagClass.
			int flagNo		= ( short )_evt.ReadEvent( 2 );
			int listCount	= ( short )_evt.ReadEvent( 2 );
			var dataAry		= new List<int>();

			// Values are read until a 0, which is consumed and not added, so 0 cannot appear in
			// dataAry.
			while ( true ) {

				int work = ( short )_evt.ReadEvent( 2 );

				if ( work == 0 ) break;

				dataAry.Add( work );
			}

			scData.EvData.SetFlagClass( listCount, dataAry );
		}

		if ( scData.EvData.IsGameData ) {

			//	ゲームデータ用
			int gameDataKind			= ( short )_evt.ReadEvent( 2 );

			scData.EvData.GameDataSetting.TargetA
				= (short)_evt.ReadEvent(2);
			scData.EvData.GameDataSetting.DataA
				= (short)_evt.ReadEvent(2);
			scData.EvData.GameDataSetting.NumA
				= (short)_evt.ReadEvent(2);
			scData.EvData.GameDataSetting.TypeB
				= (short)_evt.ReadEvent(2);

			// Both values are read whatever TypeB is, so the stream position after this block is
			// the same for every TypeB.
			int		gameData	= ( short )_evt.ReadEvent( 2 );
			int		TBMinData	= ( short )_evt.ReadEvent( 2 );

			// For example, with gameData 10 and TBMinData 2, TypeB 3 gives DataB 2 and any other
			// TypeB gives 10.
			if (scData.EvData.GameDataSetting.TypeB == 3)
			{
				scData.EvData.GameDataSetting.DataB = TBMinData;
			}
			else
			{
				scData.EvData.GameDataSetting.DataB = gameData;
			}

			scData.EvData.GameDataSetting.DataC
				= (short)_evt.ReadEvent(2);
		}

		EventList.Add( scData );
	}


	/// <summary>
	/// _timing is a bit index shifted into a mask, so _timing 2 tests mask 4. The scan resumes at
	/// IndexCount, one past the last hit. If entries 0 and 3 both return true, successive calls
	/// return true, true and then false. That false resets the cursor, so the next call begins
	/// again at entry 0.
	/// </summary>
	public bool CheckEventer ( int _timing ) {
 
		for ( int i = IndexCount; i < EventList.Count; i++ ) {

			if ( EventList[ i ].UpdateEventer( 1 << _timing ) ) {

				IndexCount	= i + 1;

				return true;
			}
		}

		// Reached when no entry from the cursor onward fires, so the next call scans from the
		// start.
		IndexCount	= 0;
		return false;
	}
}
