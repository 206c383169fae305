// Scene content in code for BattleScene: the BattleScene object, its camera and prefabs, and the battle canvases
// with the child paths that BattleScene, BaseScene (skill list) and EffectManager look up.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using UserUI;

/// <summary>
/// Builds BattleScene in code. It creates a tagged main camera, templates under BattlePrefabs, the
/// BattleScene component with its tuning values and sprite arrays, and one canvas per battle
/// eUIKind. The templates come first because BattleScene, EnemyCreator, ScrollSkillList and
/// BattleNumberCreator receive them through Engine.Set. Buttons that join an eHardKeyButtonKind
/// group carry their place in that group as the number after it, starting at 0. GaugeCanvas builds
/// the shared HP gauge layout that both the enemy and player state canvases use.
/// </summary>
public static class BattleSceneContent {
	public static void Build(){
		GameObject camera = new GameObject( "Main Camera" );
		// Tagged so that lookups of the main camera find it.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		// プレハブ (非表示のテンプレート)
		Transform prefabs = new GameObject( "BattlePrefabs" ).transform;
		GameObject gaugeNumber = Engine.Prefab( SceneContents.Image( "GaugeNumber", prefabs ).gameObject );
		GameObject stateIcon = SceneContents.Image( "StateIcon", prefabs ).gameObject;
		SceneContents.Image( "Number", stateIcon.transform );
		// Number is added under StateIcon before the Engine.Prefab call, unlike the single-object
		// templates above and below.
		Engine.Prefab( stateIcon );
		GameObject enemy = Engine.Prefab( SceneContents.Image( "Enemy", prefabs ).gameObject );
		GameObject numberView = Engine.Prefab( SceneContents.UI( "NumberView", prefabs ) );
		Image numberRoot = SceneContents.Image( "NumberRoot", prefabs );
		numberRoot.gameObject.AddComponent<BattleNumberRoot>();
		Engine.Prefab( numberRoot.gameObject );
		// The skill list node joins Common_Skill_List with place -1 and gets Name and Ready
		// children. It is handed to ScrollSkillList as nodeObject further down.
		ButtonAnimation skillNode = SceneContents.AnimButton( "SkillNode", prefabs, eButtonUniquType.None, eButtonType.Normal, eHardKeyButtonKind.Common_Skill_List, -1 );
		SceneContents.Text( "Name", skillNode.transform );
		SceneContents.Image( "Ready", skillNode.transform );
		Engine.Prefab( skillNode.gameObject );

		BattleScene battle = new GameObject( "BattleScene" ).AddComponent<BattleScene>();
		Engine.Set( battle, "sceneKind", UserScene.eSceneKind.Battle );
		// コマンドを出し入れする速さ (1秒の移動量、400 動かす)
		Engine.Set( battle, "windowInSpeed", 2000f );
		Engine.Set( battle, "gaugeNumPrefab", gaugeNumber );
		Engine.Set( battle, "stateIconPrefab", stateIcon );
		// Only the array lengths are set here, and every entry is a null Sprite: ten for each of
		// the five number arrays and four for missNumSprite.
		Engine.Set( battle, "stateIconNumSprite", new Sprite[ 10 ] );
		Engine.Set( battle, "normalNumSprite", new Sprite[ 10 ] );
		Engine.Set( battle, "healNumSprite", new Sprite[ 10 ] );
		Engine.Set( battle, "criticalNumSprite", new Sprite[ 10 ] );
		Engine.Set( battle, "elementNumSprite", new Sprite[ 10 ] );
		Engine.Set( battle, "missNumSprite", new Sprite[ 4 ] );

		// 背景
		GameObject back = SceneContents.Canvas( eUIKind.Canvas_Battle_BackGround, null );
		Image backImage = SceneContents.Image( "BackImage", back.transform );
		// 端末の安全領域: 背景は横を半分だけ、味方の状態は縦に合わせて縮め、コマンドは横だけ合わせる
		SetCanvasBounds_RateX backBounds = back.AddComponent<SetCanvasBounds_RateX>();
		Engine.Set( backBounds, "m_TargetPanels", new RectTransform[] { backImage.rectTransform } );
		Engine.Set( backBounds, "m_rateX", 0.5f );

		// 敵 (EnemyParent のアルファでフェード、EnemyImage ごと揺らす)
		GameObject enemyParent = SceneContents.Canvas( eUIKind.Canvas_Battle_EnemyParent, null );
		GameObject enemyImage = SceneContents.UI( "EnemyImage", enemyParent.transform );
		SceneContents.UI( "EnemyShadow", enemyParent.transform );
		// The enemy canvas is the only canvas here given a parent, EnemyImage, so it moves with
		// EnemyImage; EnemyShadow sits beside EnemyImage under EnemyParent.
		EnemyCreator enemyCreator = SceneContents.Canvas( eUIKind.Canvas_Battle_Enemy, enemyImage.transform ).AddComponent<EnemyCreator>();
		Engine.Set( enemyCreator, "enemyPrefab", enemy );

		GaugeCanvas( eUIKind.Canvas_Battle_EnemyState );

		// 味方 (スキルボタンを兼ねる)
		GameObject player = SceneContents.Canvas( eUIKind.Canvas_Battle_Player, null );
		GameObject playerGroup = SceneContents.UI( "Group1", player.transform );
		SceneContents.UI( "Frame1", playerGroup.transform );
		for( int i = 0; i < 4; i++ ){
			// Player1 to Player4 join Battle_Command at places 10 to 13, after the command
			// buttons' 0 to 3. For i = 2 that gives Player3, Battle_Skill_1 + 2 and place 12.
			SceneContents.AnimButton( "Player" + ( i + 1 ), playerGroup.transform, eButtonUniquType.Battle_Skill_1 + i, eButtonType.Normal, eHardKeyButtonKind.Battle_Command, 10 + i );
		}
		SceneContents.Canvas( eUIKind.CanvasBattlePlayer_Front, null );

		GameObject playerState = GaugeCanvas( eUIKind.Canvas_Battle_PlayerState );
		// Find("Group1") relies on the name GaugeCanvas gives its group.
		Engine.Set( playerState.AddComponent<SetCanvasBounds_ScallY>(), "m_TargetPanels", new RectTransform[] { (RectTransform)playerState.transform.Find( "Group1" ) } );
		// The HP ads button is created with a trailing false and outside any hard key group. Its
		// click calls AdsBattleHpButton on the button's own ButtonAnimation.
		ButtonAnimation hpAds = SceneContents.AnimButton( "adsButton", playerState.transform.Find( "Group1" ), eButtonUniquType.None, eButtonType.Normal, eHardKeyButtonKind.None, -1, false );
		hpAds.GetComponent<Button>().onClick.AddListener( hpAds.AdsBattleHpButton );

		// コマンド
		GameObject command = SceneContents.Canvas( eUIKind.Canvas_Battle_Command, null );
		Transform group1 = SceneContents.UI( "Group1", command.transform ).transform;
		// Attack and Guard in Group1, with Item and Escape in Group2, hold Battle_Command places 0
		// to 3.
		SceneContents.AnimButton( "AttackButton", group1, eButtonUniquType.Battle_Attack, eButtonType.Normal, eHardKeyButtonKind.Battle_Command, 0 );
		SceneContents.AnimButton( "GuardButton", group1, eButtonUniquType.Battle_Guard, eButtonType.Normal, eHardKeyButtonKind.Battle_Command, 1 );
		Transform group2 = SceneContents.UI( "Group2", command.transform ).transform;
		SceneContents.AnimButton( "ItemButton", group2, eButtonUniquType.Battle_Item, eButtonType.Normal, eHardKeyButtonKind.Battle_Command, 2 );
		SceneContents.AnimButton( "EscapeButton", group2, eButtonUniquType.Battle_Escape, eButtonType.Normal, eHardKeyButtonKind.Battle_Command, 3 );
		// AutoButton and Hero join no hard key group, unlike the four buttons above.
		SceneContents.AnimButton( "AutoButton", group2, eButtonUniquType.Battle_Auto, eButtonType.Normal, eHardKeyButtonKind.None, -1 );
		Transform group4 = SceneContents.UI( "Group4", command.transform ).transform;
		SceneContents.AnimButton( "Hero", group4, eButtonUniquType.Battle_Hero, eButtonType.Normal, eHardKeyButtonKind.None, -1 );
		// Only the three groups are passed, so the panel and the second AutoButton added below are
		// left out.
		Engine.Set( command.AddComponent<SetCanvasBounds_OnlyX>(), "m_TargetPanels", new RectTransform[] { (RectTransform)group1, (RectTransform)group2, (RectTransform)group4 } );
		// AutoButton は UI の登場後に panel へ移る。オートの表示は "AutoButton/Text"
		SceneContents.UI( "panel", command.transform );
		// This second object named AutoButton sits directly under the command canvas, so the path
		// AutoButton/Text from the canvas reaches this one and not Group2's button.
		SceneContents.Text( "Text", SceneContents.UI( "AutoButton", command.transform ).transform );

		// スキルリスト (リストと説明の外のタッチで閉じる。領域は画面のピクセル座標)
		GameObject skill = SceneContents.Canvas( eUIKind.Canvas_Battle_Skill, null, false );
		RectTransform skillBase = (RectTransform)SceneContents.UI( "Image", SceneContents.UI( "Base", skill.transform ).transform ).transform;
		skillBase.anchoredPosition = new Vector2( 320, 560 );
		skillBase.sizeDelta = new Vector2( 600, 640 );
		SceneContents.Image( "Player", skillBase );
		SceneContents.Text( "Title", skillBase );
		// The list sits at List/ScrollView/Content under Base/Image, and ScrollSkillList goes on
		// Content.
		ScrollSkillList skillList = SceneContents.UI( "Content", SceneContents.UI( "ScrollView", SceneContents.UI( "List", skillBase ).transform ).transform ).AddComponent<ScrollSkillList>();
		Engine.Set( skillList, "nodeObject", skillNode.gameObject );
		RectTransform skillMenu = (RectTransform)SceneContents.UI( "Menu", skill.transform ).transform;
		skillMenu.anchoredPosition = new Vector2( 320, 140 );
		skillMenu.sizeDelta = new Vector2( 600, 240 );
		foreach( string name in new[] { "Name", "Effect", "Flag", "Limit" } ){
			SceneContents.Text( name, skillMenu );
		}
		SceneContents.AnimButton( "BackButton", skillMenu, eButtonUniquType.Back, eButtonType.Normal, eHardKeyButtonKind.None, -1 );

		// ダメージ数字
		GameObject damage = SceneContents.Canvas( eUIKind.Canvas_Battle_Damage, null );
		// The NumberView and NumberRoot templates from BattlePrefabs go to the creator on the
		// damage canvas's View child.
		BattleNumberCreator numberCreator = SceneContents.UI( "View", damage.transform ).AddComponent<BattleNumberCreator>();
		Engine.Set( numberCreator, "numberView", numberView );
		Engine.Set( numberCreator, "numberRoot", numberRoot.gameObject );
		Engine.Set( numberCreator, "MotionCtrl", new BattleNumberMotionCtrl[] { new BattleNumberMotionCtrl(), new BattleNumberMotionCtrl() } );

		// 会話・コメント
		Transform talk = SceneContents.UI( "Window", SceneContents.Canvas( eUIKind.Canvas_Battle_Talk, null, false ).transform ).transform;
		SceneContents.Text( "Name", talk );
		SceneContents.Text( "Text", talk );
		SceneContents.Image( "Icon", talk );
		// Both the talk window's WindowMain and the comment Window get ShowScaleChangeUI.
		SceneContents.Image( "WindowMain", talk ).gameObject.AddComponent<ShowScaleChangeUI>();
		GameObject comment = SceneContents.Image( "Window", SceneContents.Canvas( eUIKind.Canvas_Battle_Comment, null, false ).transform ).gameObject;
		comment.AddComponent<ShowScaleChangeUI>();
		SceneContents.Text( "Message", comment.transform );

		// 敗北
		GameObject gameOver = SceneContents.Canvas( eUIKind.Canvas_Battle_GameOver, null, false );
		SceneContents.Text( "Text", SceneContents.UI( "Rect", SceneContents.UI( "Tips", gameOver.transform ).transform ).transform ).gameObject.AddComponent<ScrollText>();
		GameObject loseButton = SceneContents.Canvas( eUIKind.Canvas_Battle_GameOver_Button, null, false );
		// Revival, Retry and Back are places 0, 1 and 2 of Battle_Lose.
		SceneContents.AnimButton( "RevivalButton", loseButton.transform, eButtonUniquType.Battle_Revial, eButtonType.Normal, eHardKeyButtonKind.Battle_Lose, 0 );
		SceneContents.AnimButton( "RetryButton", loseButton.transform, eButtonUniquType.Battle_Retry, eButtonType.Normal, eHardKeyButtonKind.Battle_Lose, 1 );
		SceneContents.AnimButton( "BackButton", loseButton.transform, eButtonUniquType.Battle_Lose_Back, eButtonType.Normal, eHardKeyButtonKind.Battle_Lose, 2 );
		// Check is created with a trailing false. It holds its own Yes and No, each with a Text
		// child, as places 0 and 1 of Battle_LoseCheck.
		Transform check = SceneContents.Image( "Window", SceneContents.UI( "Check", loseButton.transform, false ).transform ).transform;
		SceneContents.Text( "Message", check );
		SceneContents.Text( "Text", SceneContents.AnimButton( "Yes", check, eButtonUniquType.None, eButtonType.Yes, eHardKeyButtonKind.Battle_LoseCheck, 0 ).transform );
		SceneContents.Text( "Text", SceneContents.AnimButton( "No", check, eButtonUniquType.None, eButtonType.No, eHardKeyButtonKind.Battle_LoseCheck, 1 ).transform );

		// 逃走
		GameObject escapeWindow = SceneContents.Canvas( eUIKind.Canvas_Battle_EscapeWindow, null, false );
		SceneContents.Text( "Text", SceneContents.Image( "Image", escapeWindow.transform ).transform );
		GameObject escapeButton = SceneContents.Canvas( eUIKind.Canvas_Battle_EscapeButton, null, false );
		// Escape's Yes and No are places 0 and 1 of Battle_Escape.
		SceneContents.AnimButton( "Yes", escapeButton.transform, eButtonUniquType.None, eButtonType.Yes, eHardKeyButtonKind.Battle_Escape, 0 );
		SceneContents.AnimButton( "No", escapeButton.transform, eButtonUniquType.None, eButtonType.No, eHardKeyButtonKind.Battle_Escape, 1 );

		// デバッグの能力表示
		GameObject debug = SceneContents.Canvas( eUIKind.Canvas_BattleDebug, null, false );
		SceneContents.Text( "Text", SceneContents.UI( "Player", debug.transform ).transform );
		SceneContents.Text( "Text", SceneContents.UI( "Enemy", debug.transform ).transform );
	}

	/// <summary>
	/// HPゲージのキャンバス (数値、バー、ダメージバー、状態アイコン)
	/// </summary>
	static GameObject GaugeCanvas( eUIKind _kind ){
		GameObject canvas = SceneContents.Canvas( _kind, null );
		// Both state canvases come from this method, so they share the Group1 layout below.
		Transform group = SceneContents.UI( "Group1", canvas.transform ).transform;
		SceneContents.UI( "HitPointNumber", group ).AddComponent<GaugeNumberCreator>();
		SceneContents.UI( "HitPointNumberMax", group ).AddComponent<GaugeNumberCreator>();
		Transform barBack = SceneContents.UI( "BarBack", group ).transform;
		GameObject barRect = SceneContents.UI( "BarRect", barBack );
		( (RectTransform)barRect.transform ).sizeDelta = new Vector2( 400f, 20f );
		Image barFront = SceneContents.Image( "BarFront", barRect.transform );
		SceneContents.Image( "BarDamage", barFront.transform );
		StateIconCreator state = SceneContents.UI( "StateArea", barBack ).AddComponent<StateIconCreator>();
		// 29 null sprites, so only the array length is fixed here.
		Engine.Set( state, "stateSprite", new Sprite[ 29 ] );
		return canvas;
	}
}
