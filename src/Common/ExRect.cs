/*
 * A grid-cell rectangle, offset from a centre and defined for a character facing down, that Get
 * turns to another facing.
 */
using UnityEngine;

/// <summary>
/// マス目単位の矩形です。(キャラクターが下を向いている時を基準とします)
/// </summary>
[System.Serializable]
public struct ExRect
{
	/// <summary>中心からのずれ(マス数)</summary>
	public int marginX;
	public int marginY;

	/// <summary>大きさ(マス数)</summary>
	public int sizeW;
	public int sizeH;

	public ExRect(int _marginX, int _marginY, int _sizeW, int _sizeH)
	{
		marginX = _marginX;
		marginY = _marginY;
		sizeW = _sizeW;
		sizeH = _sizeH;
	}

	//============================================================================================
	/// <summary>
	/// 下向き基準の矩形を、指定した向きに回した矩形を返します。
	/// </summary>
	public ExRect Get(Vector2 _dir)
	{
		// The larger component picks the facing, and ties count as vertical. (0,-1,1,1) becomes
		// (0,1,1,1) facing up, (-1,0,1,1) facing left and (1,0,1,1) facing right.
		if (Mathf.Abs(_dir.y) >= Mathf.Abs(_dir.x))
		{
			// 下向きはそのまま、上向きは反転
			if (_dir.y <= 0) { return this; }
			return new ExRect(-marginX, -marginY, sizeW, sizeH);
		}

		// 横向きは幅と高さを入れ替える
		if (_dir.x < 0) { return new ExRect(marginY, -marginX, sizeH, sizeW); }
		return new ExRect(-marginY, marginX, sizeH, sizeW);
	}
}
