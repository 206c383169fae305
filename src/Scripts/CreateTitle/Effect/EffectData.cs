/*
 * Stores effect prefabs and matching integer records in an asset, each read by index. A record
 * holds the id in slot 0, then six values read from a GEvent stream and narrowed to signed 16-bit,
 * then -1 in slot 7.
 */
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UserLibrary;

[System.Serializable]
public struct sEffectData {
	public int[] data;

	public sEffectData( GEvent _evt, int _id ){
		data = null;
		data = new int[8];
		data[0] = _id;
		data[1] = (short)_evt.ReadEvent( 2 );
		data[2] = (short)_evt.ReadEvent( 2 );
		data[3] = (short)_evt.ReadEvent( 2 );
		data[4] = (short)_evt.ReadEvent( 2 );
		data[5] = (short)_evt.ReadEvent( 2 );
		data[6] = (short)_evt.ReadEvent( 2 );
		data[7] = -1;
	}
}

public class EffectData : ScriptableObject {
	[SerializeField] private GameObject[] effectObject;
	[SerializeField] private sEffectData[] effData;

	public GameObject GetEffect( int _index ){
		return effectObject[_index];
	}

	public sEffectData GetEffectData( int _index ){
		return effData[_index];
	}

	/// <summary>
	/// Counts the records only.
	/// </summary>
	public int GetLength(){
		return effData.Length;
	}
}
