// Scene content in code: Unity's scene files are not written here; each builder makes the objects, components and
// serialized values that the scripts of that scene read (DESIGN.md "Scenes").
using UnityEngine;
using UnityEngine.StandIn;

public static class SceneContents {
	/// <summary>
	/// シーン名ごとのビルダーを登録する
	/// </summary>
	public static void RegisterAll(){
		Engine.RegisterScene( "LogoScene", LogoSceneContent.Build );
		Engine.RegisterScene( "InitScene", InitSceneContent.Build );
	}

	/// <summary>
	/// UI の子オブジェクトを作る
	/// </summary>
	public static GameObject UI( string _name, Transform _parent, bool _isActive = true ){
		GameObject go = new GameObject( _name, typeof( RectTransform ) );
		go.transform.SetParent( _parent, false );
		go.SetActive( _isActive );
		return go;
	}
}
