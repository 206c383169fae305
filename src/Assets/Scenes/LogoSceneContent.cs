// Scene content in code for LogoScene (the first scene): the logo and the persistent managers.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class LogoSceneContent {
	public static void Build(){
		// ロゴ
		GameObject canvas = SceneContents.UI( "Canvas", null );
		Image back = SceneContents.UI( "Back", canvas.transform ).AddComponent<Image>();
		back.color = Color.white;
		Image priritec = SceneContents.UI( "PriritecLogo", canvas.transform, false ).AddComponent<Image>();
		Image hitpoint = SceneContents.UI( "HitpointLogo", canvas.transform, false ).AddComponent<Image>();

		LogoScene logo = new GameObject( "LogoScene" ).AddComponent<LogoScene>();
		Engine.Set( logo, "Back", back );
		Engine.Set( logo, "PriritecLogo", priritec );
		Engine.Set( logo, "HitpointLogo", hitpoint );
		Engine.Set( logo, "LogoAlphaMotion", new AnimationCurve( new Keyframe( 0, 0 ), new Keyframe( 0.25f, 1 ), new Keyframe( 0.75f, 1 ), new Keyframe( 1, 0 ) ) );

		// 常駐マネージャー
		GameObject root = new GameObject( "DontDestroyObject" );
		root.AddComponent<DontDestroyObject>();
		GameObject loading = new GameObject( "LoadingManager" );
		loading.transform.SetParent( root.transform );
		loading.AddComponent<LoadingManager>();
	}
}
