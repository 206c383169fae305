using CreativeSpore.RpgMapEditor;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

[System.Serializable]
public class MapLoadData {
	// 0:マップID 1:マップ名 2:BGM 3:BGMフェードスピード 4:BGM再生回数
	public int[] data;
	// 0:マップ名 1:コメント 2:ほしの実 3:固定アイテム
	public string[] strData;
	public bool[] checkData;
	[SerializeField]
	public sMapLoadIconData[] iconData;

	public MapLoadData( UserLibrary.GEvent _evt, int _id ){
		data = null;
		strData = null;
		iconData = null;
		checkData = null;

		data = new int[5];
		strData = new string[4];
		checkData = new bool[5];

		data[0] = _id;
		strData[0] = _evt.ReadEventString();
		data[1] = (short)_evt.ReadEvent( 2 );
		data[2] = (short)_evt.ReadEvent( 2 );
		data[3] = (short)_evt.ReadEvent( 2 );
		data[4] = -1;
		strData[1] = _evt.ReadEventString();
		strData[2] = _evt.ReadEventString();
		strData[3] = _evt.ReadEventString();
		checkData[0] = _evt.GetReadEventBool();
		checkData[1] = _evt.GetReadEventBool();
		checkData[2] = _evt.GetReadEventBool();
		checkData[3] = _evt.GetReadEventBool();
		checkData[4] = _evt.GetReadEventBool();

		int		iNum = (short)_evt.ReadEvent(2);
		iconData = new sMapLoadIconData[iNum];
		for( int n = 0; n < iNum; n++ ) {
			iconData[n].data = null;
			iconData[n].data = new int[4] ;
			iconData[n].data[0] = (short)_evt.ReadEvent( 2 );	// kind
			iconData[n].data[1] = (short)_evt.ReadEvent( 2 );	// start
			iconData[n].data[2] = (short)_evt.ReadEvent( 2 );	// num
			iconData[n].data[3] = (short)_evt.ReadEvent( 2 );	// type
		}
	}
}

public class MapData : ScriptableObject {
	// マップデータ
	[SerializeField]
	private AutoTileMapData[]		AutoTileData;
	[SerializeField]
	private MapLoadData[]			LoadData;

	public AutoTileMapData GetMapData( int _index ) {
		if( LoadData[_index].data[4] == -1 ) {
			return null;
		}
		return AutoTileData[LoadData[_index].data[4]];
	}
	public MapLoadData GetLoadData( int _index ) {
		return LoadData[_index];
	}
	public int GetLoadLength(){
		return LoadData.Length;
	}
}
