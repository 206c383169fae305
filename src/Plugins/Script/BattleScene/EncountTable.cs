/*
 * Loads encounter records from a GEvent stream into TableDic, keyed by the group number that
 * precedes each record. It draws one record of a group by weighted random and loads the enemy and
 * background images the stored records need. CheckEncount and LoadImage read only TableDic, so
 * they see nothing until EntryTableData has run. DataClear empties the table; repeated
 * EntryTableData calls add to what is already stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class EncountTable : MonoBehaviour {

	public const int	ENEMY_ACTION_LENGTH	= 5;

	/* データクラス */
	[System.Serializable]
	public class TableData {

		public int		Pattrn;		//パターン
		/// <summary>
		/// Weight for CheckEncount. A record with Rate 0 is never chosen, because subtracting 0
		/// cannot be the step that first drives the draw below 0.
		/// </summary>
		public int		Rate;		//レート
		public int		Element;	//属性
		public List<int> EnemyID = new List<int>();	//エネミーID
		/// <summary>
		/// These three arrays are filled slot by slot from the stream, each holding
		/// ENEMY_ACTION_LENGTH values.
		/// </summary>
		public int[]	EnemyAction		= new int[ENEMY_ACTION_LENGTH];
		public int[]	EnemySkillID	= new int[ENEMY_ACTION_LENGTH];
		public int[]	EnemySkillUse	= new int[ENEMY_ACTION_LENGTH];
		public int		StealItemID_0;	//盗めるアイテム0
		public int		StealItemCount_0;
		public int		StealItemRate_0;
		public int		StealItemID_1;	//盗めるアイテム1
		public int		StealItemCount_1;
		public int		StealItemRate_1;
		public int		Scale;			//強さ倍率
		public int		DrawPattrn;		//戦闘描画パターン
		public int		BackGroundID;	//背景ID
		public int		BgmID;			//BMGID
		public int		SeID;
		public bool		IsBoss;			//ボスか
		public string	FileName;		//ファイル名
		public string	EvName;			//ファイルシステム名
	}


	/* 変数 */
	public Dictionary< int, List< TableData > > TableDic = new Dictionary< int, List< TableData > >();


	public EncountTable () {
		/* コンストラクタ */
	}


	/*--------------------------*/
	/*  テーブルデータをクリア  */
	/*--------------------------*/
	public void DataClear () {

		TableDic.Clear();
	}


	//----------------------
	//  テーブルデータを登録
	//----------------------
	public void EntryTableData ( UserLibrary.GEvent _evt, List< int > _indexList ) {

		// This first value only moves the stream along; the loop overwrites nowData before it is
		// used.
		int nowData		= ( short )_evt.ReadEvent( 2 );
		string str		= string.Empty;

		while ( true ) {

			//	新しいデータ切れ目
			nowData		= ( short )_evt.ReadEvent( 2 );

			// A key of -1 ends the table.
			if ( nowData == -1 ) break;

			//	データを格納するか判断
			if ( !_indexList.Contains( nowData ) ) {

				// Records whose key is not in _indexList are skipped. Values are consumed up to
				// and including -999, then a bool and two strings, leaving the stream at the next
				// key.
				while ( true ) {

					if ( ( short )_evt.ReadEvent( 2 ) == -999 ) break;
				}

				//	ダミーデータ読み込み
				_evt.GetReadEventBool();  str = _evt.ReadEventString();
										  str = _evt.ReadEventString();

				continue;
			}

			//	エントリー用のクラス
			TableData data = new TableData();

			data.Pattrn = ( short )_evt.ReadEvent( 2 );
			data.Rate   = ( short )_evt.ReadEvent( 2 );
			data.Element= ( short )_evt.ReadEvent( 2 );

			// Enemy IDs run until -1, so a record may hold any number of enemies, including none.
			while ( true ) {

				int enemyID = ( short )_evt.ReadEvent( 2 );

				//	エネミーデータ切れ目
				if ( enemyID == -1 ) break;

				data.EnemyID.Add( enemyID );
			}

			// For each slot the stream holds the action, skill ID and skill use in turn.
			for ( int i = 0; i < ENEMY_ACTION_LENGTH; i++ ) {

				data.EnemyAction[ i ]	= ( short )_evt.ReadEvent( 2 );
				data.EnemySkillID[ i ]	= ( short )_evt.ReadEvent( 2 );
				data.EnemySkillUse[ i ]	= ( short )_evt.ReadEvent( 2 );
			}

			data.StealItemID_0			= ( short )_evt.ReadEvent( 2 );
			data.StealItemCount_0		= ( short )_evt.ReadEvent( 2 );
			data.StealItemRate_0		= ( short )_evt.ReadEvent( 2 );
			data.StealItemID_1			= ( short )_evt.ReadEvent( 2 );
			data.StealItemCount_1		= ( short )_evt.ReadEvent( 2 );
			data.StealItemRate_1		= ( short )_evt.ReadEvent( 2 );

			data.Scale					= ( short )_evt.ReadEvent( 2 );
			data.DrawPattrn				= ( short )_evt.ReadEvent( 2 );

			data.BackGroundID			= ( short )_evt.ReadEvent( 2 );
			data.BgmID					= ( short )_evt.ReadEvent( 2 );
			data.SeID					= ( short )_evt.ReadEvent( 2 );
			/*dmyショップID	*/			  _evt.ReadEvent( 2 );
			// The value read just before this one, after SeID, is discarded.
			data.IsBoss					= _evt.GetReadEventBool();
			data.FileName				= _evt.ReadEventString();	//	予備Artファイル名
			data.EvName					= _evt.ReadEventString();

			//	データを登録
			if ( !TableDic.ContainsKey( nowData ) ) {

				// Records sharing a key are appended in stream order. That order decides which
				// random draws select which record in CheckEncount.
				TableDic.Add( nowData, new List< TableData >() );
			}

			TableDic[ nowData ].Add( data );
		}
	}


	/// <summary>
	/// Sums the Rates of the key's records and draws work in [0, sum). It then subtracts each Rate
	/// in list order until work drops below 0. For rates 30, 50 and 20, a draw of 45 gives 15 and
	/// then -35, so the second record is stored through SetTableData and true is returned.
	/// </summary>
	public bool CheckEncount ( int _key ) {

		// An unknown key gives false and leaves OriginalGameData untouched.
		if ( !TableDic.ContainsKey( _key ) ) return false;

		int count	= TableDic[ _key ].Count;
		int max		= 0;

		//	まずRateの合計を計算
		for ( int i = 0; i < count; i++ ) {

			max += TableDic[ _key ][ i ].Rate;
		}

		//	ランダムの値を取る
		int work = UnityEngine.Random.Range( 0, max );

		// If every Rate is 0, Random.Range(0, 0) returns 0, work never goes negative, and the
		// method returns false.
		for ( int i = 0; i < count; i++ ) {

			work -= TableDic[ _key ][ i ].Rate;

			if ( work < 0 ) {

				SingletonMonoBehaviour< OriginalGameData >.Instance.SetTableData( TableDic[ _key ][ i ] );

				return true;
			}
		}

		return false;
	}


	/*--------------------*/
	/*  画像を読み込む    */
	/*--------------------*/
	public void LoadImage () {

		// Slots 1 and 2 are freed before anything is checked. Each distinct background ID and each
		// distinct enemy image value across all stored records is then loaded into its slot.
		OriginalTexture	Tex		= SingletonMonoBehaviour< OriginalTexture >.Instance;
		OriginalGameData GData	= SingletonMonoBehaviour< OriginalGameData >.Instance;

		//	画像を解放
		Tex.DeleteImageData( 1 );	//	モンスター画像
		Tex.DeleteImageData( 2 );	//	バトル背景

		int count	= TableDic.Count;

		// With an empty table both slots stay freed and nothing is loaded.
		if ( count == 0 ) return;

		var iEnmList	= new List< int >();
		var iBgList		= new List< int >();

		int[] dicKey	= new int[ count ];

		// The keys are copied to an array so the loops can index groups by position.
		TableDic.Keys.CopyTo( dicKey, 0 );

		int i			= -1;
		int j			= -1;

		for ( int k = 0; k < count; k++ ) {

			int charCnt	= TableDic[ dicKey[ k ] ].Count;

			for ( int l = 0; l < charCnt; l++ ) {

				//	背景IDの格納
				i		= TableDic[ dicKey[ k ] ][ l ].BackGroundID;

				if ( !iBgList.Contains( i ) ) {

					iBgList.Add( i );
				}

				//	エネミーの読み込んであるかチェック
				int charaCntC	= TableDic[ dicKey[ k ] ][ l ].EnemyID.Count;

				for ( int m = 0; m < charaCntC; m ++ ) {

					// Column 29 of each enemy's row in enemyData gives the value loaded into slot
					// 1. Enemies sharing that value add it only once.
					j	= GData.enemyData[ TableDic[ dicKey[ k ] ][ l ].EnemyID[ m ], 29 ];

					if ( !iEnmList.Contains( j ) ) {

						iEnmList.Add( j );
					}
				}
			}
		}

		Tex.LoadResourceImageData( 
			1,
			iEnmList
		);

		Tex.LoadResourceImageData( 
			2, 
			iBgList 
		);
	}
	
  }
