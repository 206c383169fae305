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
		SceneContents.Text( "Text", SceneContents.AnimButton( "Continue", command, eButtonUniquType.None, eButtonType.Normal, eHardKeyButtonKind.Title_Command, 0, true, TitleScene.CMD_CONTINUE ).transform );
		SceneContents.Text( "Text", SceneContents.AnimButton( "NewGame", command, eButtonUniquType.None, eButtonType.Normal, eHardKeyButtonKind.Title_Command, 1, true, TitleScene.CMD_NEWGAME ).transform );
		SceneContents.Text( "Text", SceneContents.AnimButton( "Transfor", command, eButtonUniquType.None, eButtonType.Normal, eHardKeyButtonKind.Title_Command, 2, true, TitleScene.CMD_TRANSFOR ).transform );
		Engine.Set( title, "command", command.gameObject );

		// 確認: 文、はい、いいえ
		Transform check = SceneContents.Image( "Check", canvas, false ).transform;
		SceneContents.Text( "Text", check );
		SceneContents.Text( "Text", SceneContents.AnimButton( "Yes", check, eButtonUniquType.None, eButtonType.Yes, eHardKeyButtonKind.Title_Check, 0 ).transform );
		SceneContents.Text( "Text", SceneContents.AnimButton( "No", check, eButtonUniquType.None, eButtonType.No, eHardKeyButtonKind.Title_Check, 1 ).transform );
		Engine.Set( title, "check", check.gameObject );
	}
}
