/*
 * A singleton keeps three parent transforms and a list of ScriptableObjects. The enum extension
 * maps each enum value to one of those parents and returns null when no instance exists.
 * CreateObject builds a named GameObject with component T under the chosen parent, and
 * GetScriptableObject fetches list entries by the SC_LIST index constants.
 */
using UnityEngine;
using System.Collections.Generic;

public enum eDontDestoryCreator{
	Canvas = 0,
	Manager,
	Library,
}

public static class eDontDestoryCreatorExtension{
	public static Transform GetParent( this eDontDestoryCreator _e ){
		DontDestoryCreator ddc = DontDestoryCreator.Instance;
		if( ddc == null ){ return null; }

		switch( _e ){
			case eDontDestoryCreator.Canvas:	return ddc._canvasParent;
			case eDontDestoryCreator.Manager:	return ddc._managerParent;
			case eDontDestoryCreator.Library:	return ddc._libraryParent;
		}

		return null;
	}
}

public class DontDestoryCreator : SingletonMonoBehaviour<DontDestoryCreator> {
	public const int SC_LIST_AUDIO = 0;
	public const int SC_LIST_EULA = 1;
	public const int SC_LIST_FB_MESSAGE = 2;
	public const int SC_LIST_FB_ANALYTICS = 3;
    public const int SC_LIST_BILLING = 4;

	// 登録オブジェクトの親作成用オブジェクト
	[Header( "----- Parent -----" )]
	[SerializeField] public Transform	_canvasParent;		// Canvasに付与するオブジェクトの親
	[SerializeField] public Transform	_managerParent;		// Managerに付与するオブジェクトの親
	[SerializeField] public Transform	_libraryParent;		// Libraryに付与するオブジェクトの親

	// 手動作成するスクリプトのリスト
	[SerializeField] private List<ScriptableObject>	_scList;

	// 文字列系
	private string CLONE_NAME		= "(Clone)";

	//----------------------------------------

	void Awake(){
		CheckInstance();
	}

	public void CreateObject<T>( string _objName, eDontDestoryCreator _parent, bool _isNameDontClone = false ) where T : MonoBehaviour {
		GameObject go = (GameObject)Instantiate( new GameObject( _objName ), _parent.GetParent() );
		go.AddComponent<T>();

		// Instantiate appends "(Clone)" to the name; this removes it when _isNameDontClone is set.
		if( _isNameDontClone && go.name.IndexOf( CLONE_NAME ) >= 0 ){
			go.name = go.name.Replace( CLONE_NAME, string.Empty );
		}
	}

	public T GetScriptableObject<T>( int _index ) where T: ScriptableObject {
		// The as cast yields null when the entry is not a T.
		return _scList[ _index ] as T;
	}
}
