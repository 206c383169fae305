/*
 * Pairs one battle event's EventerData with a bitmask of the timings it reacts to. UpdateEventer
 * forwards to EvData.UpdateEventer only when the caller's timing bits overlap that mask. Otherwise
 * it returns false without touching the event data.
 */
using UnityEngine;
using UserLibrary;

public class BattleEventer {

#pragma warning disable 169, 414
	[System.Serializable]
	public class EventerGameDataClass
	{
		public int DataA
		{
			get
			{
				return dataA;
			}
			set
			{
				dataA = value;
			}
		}
		public int TargetA
		{
			get
			{
				return targetA;
			}
			set
			{
				targetA = value;
			}
		}
		public int TypeB
		{
			get
			{
				return typeB;
			}
			set
			{
				typeB = value;
			}
		}
		public int DataB
		{
			get
			{
				return dataB;
			}
			set
			{
				dataB = value;
			}
		}
		public int DataC
		{
			get
			{
				return dataC;
			}
			set
			{
				dataC = value;
			}
		}

		[SerializeField]
		private int dataA;
		[SerializeField]
		private int targetA;
		[SerializeField]
		private int typeB;
		[SerializeField]
		private int dataB;
		/// <summary>
		/// dataC is the only field given a non-zero initial value (6); the other four start at 0.
		/// </summary>
		[SerializeField]
		private int dataC = 6;
	}

#pragma warning restore 169, 414

	//--------------------------------
	// プロパティ
	//--------------------------------
	public int BattleEventTiming
	{
		get
		{
			return battleEventTiming;
		}
		set
		{
			battleEventTiming = value;
		}
	}


	//--------------------------------
	// private変数
	//--------------------------------
	[SerializeField]
	private int battleEventTiming;

	//--------------------------------
	// インスタンス変数
	//--------------------------------
	public EventerData EvData = new EventerData();


	//--------------------------------
	// 関数
	//--------------------------------
	//---------------------------------
	// 指定したタイミングかのチェック
	//---------------------------------
	private bool CheckBattleEventTiming( int _timing )
	{
		// Any shared bit is a match. With BattleEventTiming 5 (bits 1 and 4), _timing 4 gives 5 &
		// 4 = 4, so true, while _timing 2 gives 0, so false. A mask of 0 never matches.
		if ( (BattleEventTiming & _timing) > 0 ) 
		{
			return true;
		}
		return false;
	}


	//---------------------
	// ゲーム用の判定
	//---------------------
	public bool UpdateEventer( int _timing )
	{
		// isFlag is scratch state passed by reference to EvData.UpdateEventer, and only that
		// call's return value reaches the caller.
		bool isFlag = false;

		/*  タイミングチェック  */
		if ( CheckBattleEventTiming( _timing ) ) {

			return EvData.UpdateEventer(ref isFlag);
		}
		return false;
	}
}
