/*
 * An encounter area read from the event stream. It sits at the centre of its rectangle and keeps a
 * step countdown drawn from the DebugController range for its rate type. Each CheckRndCount call
 * counts down by one and returns true when the count runs out, drawing a new count at that point.
 */
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UserLibrary;

public class EncountData : MonoBehaviour {
	/*------------------------------

		Property

	------------------------------*/
	// イベント読み込み部分
	[SerializeField] public int CtrlIndex			{ get; set; }
	public ExRect CollRect							{ get; set; }

	[SerializeField] public int WeatherType			{ get; set; }
	[SerializeField] public int EncountRateType		{ get; set; }

	private int EncRndData { get; set; }
	/*------------------------------------------------------------*/

	//---------- ---------- ----------

	// エリア設定
	public void SetData( GEvent _evt ){
		// Reads must follow the stream's order: control index, x, y, width, height, weather, rate
		// type.
		CtrlIndex = (short)_evt.ReadEvent( 2 );
		int posX = (short)_evt.ReadEvent( 2 );
		int posY = (short)_evt.ReadEvent( 2 );
		int width = (short)_evt.ReadEvent( 2 );
		int height = (short)_evt.ReadEvent( 2 );

		// 中心を算出
		posX += ( width / 2 );
		// Integer halving, so x 10 with width 5 gives a centre of 12.
		posY += ( height / 2 );

		CollRect = new ExRect( 0, 0, width, height );
		// Tile units become world units at 0.24 each, with y negated.
		transform.localPosition = new Vector3( posX * 0.24f, posY * 0.24f * -1.0f, 1.0f );

		WeatherType = (short)_evt.ReadEvent( 2 );
		EncountRateType = (short)_evt.ReadEvent( 2 );

		SetRndData();
	}

	// 乱数作成
	public void SetRndData(){
		switch( EncountRateType ){
			// Random.Range on ints excludes the maximum, so bounds 10 and 20 give 10 to 19. Rate
			// types other than 0 to 2 keep the old count.
			case 0:	EncRndData = Random.Range( DebugController.Instance.DebugEncLowMin,		DebugController.Instance.DebugEncLowMax );		break;
			case 1:	EncRndData = Random.Range( DebugController.Instance.DebugEncMiddleMin,	DebugController.Instance.DebugEncMiddleMax );	break;
			case 2:	EncRndData = Random.Range( DebugController.Instance.DebugEncHighMin,	DebugController.Instance.DebugEncHighMax );		break;
		}
	}

	// 起動チェック
	public bool CheckRndCount(){
		// A count of 3 returns false three times and true on the fourth call, when it drops to -1.
		EncRndData--;
		if( EncRndData < 0 ){
			// カウントが０になったので再抽選してtrue
			SetRndData();
			return true;
		}

		// カウント中なのでfalse
		return false;
	}

	//---------- ---------- ----------

	/*------------------------------

		Update

	------------------------------*/
	protected virtual void OnDrawGizmos() {
		ExRect collRect = CollRect;

		Gizmos.color = new Color( 0.0f, 1.0f, 0.0f, 0.5f );
		DrawGizmosCube( false, collRect );
	}
	//---------- ---------- ----------
	// ギズモ描画
	protected void DrawGizmosCube( bool _isWire, ExRect _rect ){
		Vector3 addSize = new Vector3( _rect.marginX * 0.24f, _rect.marginY * 0.24f, 0f );
		addSize += transform.position;

		if( _isWire ){
			Gizmos.DrawWireCube(addSize, new Vector3( _rect.sizeW * 0.24f, _rect.sizeH * 0.24f, 0f ) );
		}else{
			Gizmos.DrawCube( addSize, new Vector3( _rect.sizeW * 0.24f, _rect.sizeH * 0.24f, 0f ) );
		}
	}
}
