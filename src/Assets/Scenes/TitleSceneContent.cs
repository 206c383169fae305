// Scene content in code for TitleScene: the TitleScene object with InitScene's start map, its commands (continue,
// new game, carry over) and the check window of new game and carry over.
using UnityEngine;
using UnityEngine.StandIn;
using UserUI;

public static class TitleSceneContent {
	public static void Build(){
		TitleScene title = new GameObject( "TitleScene" ).AddComponent<TitleScene>();
		Engine.Set( title, "startMapID", InitSceneContent.START_MAP_ID );

		Transform canvas = SceneContents.UI( "Canvas", null ).transform;
		canvas.gameObject.AddComponent<Canvas>();

		// コマンド: 文字は TitleScene が入れる
		Transform command = SceneContents.UI( "Command", canvas ).transform;
		Button( "Continue", command, TitleScene.CMD_CONTINUE, eButtonType.Normal, eHardKeyButtonKind.Title_Command, 0 );
		Button( "NewGame", command, TitleScene.CMD_NEWGAME, eButtonType.Normal, eHardKeyButtonKind.Title_Command, 1 );
		Button( "Transfor", command, TitleScene.CMD_TRANSFOR, eButtonType.Normal, eHardKeyButtonKind.Title_Command, 2 );
		Engine.Set( title, "command", command.gameObject );

		// 確認: 文、はい、いいえ
		Transform check = SceneContents.Image( "Check", canvas, false ).transform;
		SceneContents.Text( "Text", check );
		Button( "Yes", check, -1, eButtonType.Yes, eHardKeyButtonKind.Title_Check, 0 );
		Button( "No", check, -1, eButtonType.No, eHardKeyButtonKind.Title_Check, 1 );
		Engine.Set( title, "check", check.gameObject );
	}

	/// <summary>
	/// ハードキーのグループに入る ButtonAnimation のボタンと、その文字
	/// </summary>
	static void Button( string _name, Transform _parent, int _select, eButtonType _type, eHardKeyButtonKind _group, int _groupIndex ){
		ButtonAnimation button = (ButtonAnimation)SceneContents.Button( _name, _parent, eButtonUniquType.None, _select, _type, true );
		button.HardKeyGroup = _group;
		button.HardKeyGroupIndex = _groupIndex;
		SceneContents.Text( "Text", button.transform );
	}
}
