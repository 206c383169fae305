// Scene content in code: Unity's scene files are not written here; each builder makes the objects, components and
// serialized values that the scripts of that scene read (DESIGN.md "Scenes").
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Shared helpers for the scene builders, plus the table that links each scene name to its builder.
/// </summary>
public static class SceneContents {
	/// <summary>
	/// シーン名ごとのビルダーを登録する
	/// </summary>
	public static void RegisterAll(){
		// Each name is registered with its builder; the builder that runs is chosen by the scene
		// name.
		Engine.RegisterScene( "LogoScene", LogoSceneContent.Build );
		Engine.RegisterScene( "InitScene", InitSceneContent.Build );
		Engine.RegisterScene( "TitleScene", TitleSceneContent.Build );
		Engine.RegisterScene( "FieldScene", FieldSceneContent.Build );
		Engine.RegisterScene( "BattleScene", BattleSceneContent.Build );
		Engine.RegisterScene( "MenuScene", MenuSceneContent.Build );
	}

	// ----------------------------------------

	/// <summary>
	/// UI の子オブジェクトを作る
	/// </summary>
	public static GameObject UI( string _name, Transform _parent, bool _isActive = true ){
		// The RectTransform is given at creation, so every UI object has one before any component
		// is added.
		GameObject go = new GameObject( _name, typeof( RectTransform ) );
		go.transform.SetParent( _parent, false );
		// Passing false leaves the object and its children inactive until a script enables them.
		go.SetActive( _isActive );
		return go;
	}

	/// <summary>
	/// UIManager が種類名で見つけるキャンバス
	/// </summary>
	public static GameObject Canvas( UserUI.eUIKind _kind, Transform _parent, bool _isActive = true ){
		// The object's name is the enum name, which is how UIManager finds the canvas by kind.
		GameObject go = UI( _kind.ToString(), _parent, _isActive );
		go.AddComponent<Canvas>();
		go.AddComponent<CanvasGroup>();
		return go;
	}

	public static Text Text( string _name, Transform _parent, string _text = "", bool _isActive = true ){
		Text text = UI( _name, _parent, _isActive ).AddComponent<Text>();
		text.text = _text;
		return text;
	}

	/// <summary>
	/// LocaleTextNames の文を言語ごとに持つテキスト (LocaleText: 言語の切り替えで変わる)
	/// </summary>
	public static void LocaleText( string _name, Transform _parent, int _textID ){
		// There is one entry per language, with index i cast to eLocaleLanguage, so slot 0 holds
		// language 0's text.
		string[] texts = new string[ 4 ];
		for( int i = 0; i < texts.Length; i++ ){
			texts[ i ] = LocaleTextNames.GetLocaleText( _textID, (LocaleManager.eLocaleLanguage)i );
		}
		Text( _name, _parent ).gameObject.AddComponent<LocaleText>().LocaleTextList = texts;
	}

	public static Image Image( string _name, Transform _parent, bool _isActive = true ){
		return UI( _name, _parent, _isActive ).AddComponent<Image>();
	}

	/// <summary>
	/// ButtonController 付きのボタン(演出付きなら EventTrigger と、ButtonController の代わりに ButtonAnimation)
	/// </summary>
	public static ButtonController Button( string _name, Transform _parent, UserUI.eButtonUniquType _unique, int _selectNumber = -1,
			UserUI.eButtonType _type = UserUI.eButtonType.Normal, bool _isAnimation = false, bool _isActive = true ){
		GameObject go = UI( _name, _parent, _isActive );
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		ButtonController button;
		// Animated buttons get an EventTrigger and a ButtonAnimation, stored in the
		// ButtonController variable.
		if( _isAnimation ){
			go.AddComponent<EventTrigger>();
			button = go.AddComponent<ButtonAnimation>();
		}
		else {
			button = go.AddComponent<ButtonController>();
		}
		// These three fields are set the same way whichever component type was attached.
		Engine.Set( button, "uniqueType", _unique );
		Engine.Set( button, "selectNumber", _selectNumber );
		Engine.Set( button, "actionType", _type );
		return button;
	}

	/// <summary>
	/// ButtonAnimation のボタン (ハードキーのグループに入る)
	/// </summary>
	public static ButtonAnimation AnimButton( string _name, Transform _parent, UserUI.eButtonUniquType _unique, UserUI.eButtonType _type,
			eHardKeyButtonKind _group, int _groupIndex, bool _isActive = true, int _selectNumber = -1 ){
		// The cast holds because true is always passed for _isAnimation.
		ButtonAnimation button = (ButtonAnimation)Button( _name, _parent, _unique, _selectNumber, _type, true, _isActive );
		button.HardKeyGroup = _group;
		// The index orders this button within its hard-key group.
		button.HardKeyGroupIndex = _groupIndex;
		return button;
	}
}
