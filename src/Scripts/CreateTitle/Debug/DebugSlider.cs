/*
 * Slider callbacks for the debug menu: most of them show the slider value in a "Value" text next
 * to the slider and write it into a camera, character, pad, encounter or battle setting.
 * SelfNumber lets one callback serve several sliders, as EncountRate does for the six encounter
 * bounds. Callbacks that need the field scene return before touching the text when it is not
 * loaded, so the label keeps its old value.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UserLibrary;

public class DebugMethodSlider : MonoBehaviour {
	private Text selfText;
	[NonSerialized] public float SelfValue;

	public int SelfNumber = -1;

	private Text SelfText
	{
		get{
			if( selfText == null ){
				// Looked up once under the parent transform on first use, then cached.
				selfText = transform.parent.Find( "Value" ).gameObject.GetComponent<Text>();
			}
			return selfText;
		}
	}

	private void SetText( float _val, string _text, bool _isFront, int _format ){
		SelfValue = _val;
		// _format is the number of decimals in a fixed-point format string, so 2 turns 1.5 into
		// "1.50". _isFront puts _text before the number instead of after it.
		string str = "f" + _format;

		if( _isFront ){
			SelfText.text = _text + _val.ToString( str );
		}else{
			SelfText.text = _val.ToString( str ) + _text;
		}
	}

	public void NonMethod( float _val ){}

	public void ChangeCameraZoom( float _val ){
		if( SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field ) == null ){ return; }

		SetText( _val, string.Empty, false, 2 );

		GEvent.Instance.SetCameraZoom( _val );
	}

	public void ChangeCameraLateSpeed( float _val ){
		if( SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field ) == null ){ return; }

		SetText( _val, " 秒", false, 2 );

		GEvent.Instance.SetCameraTrakingLate( _val );
	}

	public void ChangeDirectionFastInput( float _val ){
		// The label shows the value cut to a whole number, but the unrounded float is what gets
		// stored.
		SetText( (int)_val, " %", false, 0 );
		CharacterManager.Instance.MoveChangeDirDis = _val;
	}

	public void FrontCollChangeDirWait( float _val ){
	}

	public void FrontCollChangeDirCount( float _val ){
		SetText( (int)_val, " 回", false, 0 );
		CharacterManager.Instance.FrontCollCheckAround = (int)_val;
	}

	public void ChapterMinimapAlpha( float _val ){
	}

	public void MainPlayerMoveSpeed( float _val ){
		SetText( _val, string.Empty, false, 2 );
		CharacterMoveCustom cmc = CharacterManager.Instance.CtrlMain.gameObject.GetComponent<CharacterMoveCustom>();
		// Speed, SpeedMax and SpeedMin all get the same value, which pins the range to one number.
		cmc.Speed =			_val;
		cmc.SpeedMax =		_val;
		cmc.SpeedMin =		_val;
	}

	public void EncountRate( float _val ){
		int informationValue = (int)_val;
		SetText( informationValue, " 歩", false, 0 );

		// SelfNumber 0 to 5 picks low, middle and high, minimum then maximum; any other number
		// only updates the label.
		switch( SelfNumber ){
			case 0:		DebugController.Instance.DebugEncLowMin =		informationValue;	break;
			case 1:		DebugController.Instance.DebugEncLowMax =		informationValue;	break;
			case 2:		DebugController.Instance.DebugEncMiddleMin =	informationValue;	break;
			case 3:		DebugController.Instance.DebugEncMiddleMax =	informationValue;	break;
			case 4:		DebugController.Instance.DebugEncHighMin =		informationValue;	break;
			case 5:		DebugController.Instance.DebugEncHighMax =		informationValue;	break;
		}
	}

	public void ChangeBattleWaitRate( float _val ){
		SetText( _val, " 倍", false, 2 );
		DebugController.Instance.DebugBattleWaitRate = _val;
	}

	public void ChangeBattleSpeed( float _val ){
		SetText( _val, " 倍", false, 2 );
		DebugController.Instance.DebugBattleSpeed = _val;
	}

	public void ChangeBattleTalkSkipSpeed( float _val ){
	}

	public void ChangeBattleAutoSkipSpeed( float _val ){
	}

	public void ChangePadSize( float _val ){
	}
	
	public void ChangePadConfirmRange( float _val ){
		FieldScene programScene = SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		if( programScene == null ){ return; }

		SetText( _val, string.Empty, false, 2 );
		programScene.PadCtrl.MoveActionDistance = _val;
		programScene.PadCtrl.SetActionDistanceScreen();
	}

	public void ChangePadLimitDistance( float _val ){
		FieldScene programScene = SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		if( programScene == null ){ return; }

		SetText( _val, string.Empty, false, 0 );
		// Shown as a whole number, though the stored value keeps its fraction.
		programScene.PadCtrl.DrawRectRange = _val;
	}

	public void ChangePadAlpha( float _val ){
	}

	public void ChangePadFadeIn( float _val ){
		FieldScene programScene = SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		if( programScene == null ){ return; }

		SetText( _val, " 秒", false, 3 );
		programScene.PadCtrl.PadOption.FadeInTime = _val;
	}

	public void ChangePadFadeOut( float _val ){
		FieldScene programScene = SceneManager.Instance.GetScene<FieldScene>( UserScene.eSceneKind.Field );
		if( programScene == null ){ return; }

		SetText( _val, " 秒", false, 3 );
		programScene.PadCtrl.PadOption.FadeOutTime = _val;
	}

	public void GetExpRate( float _val ){
		SetText( _val, " 倍", false, 2 );
		DebugController.Instance.DebugGetExpRate = _val;
	}

	public void GetGoldRate( float _val ){
		SetText( _val, " 倍", false, 2 );
		DebugController.Instance.DebugGetGoldRate = _val;
	}

	public void MapChipCorrect( float _val ){
		SetText( _val, string.Empty, false, 7 );
		DebugController.Instance.DebugMapAdd = _val;
	}
}
