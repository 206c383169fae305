using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_5_3 || UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine.UI;

public class LogoScene : MonoBehaviour
{
	[SerializeField]
	private bool	IsSkip;

	[SerializeField]
	private float	LogoDrawWaitTime = 0.5f;
	[SerializeField]
	private float	LogoViewTime = 1.0f;
	[SerializeField]
	private AnimationCurve	LogoAlphaMotion = new AnimationCurve();
	[SerializeField]
	private Image	Back;
	[SerializeField]
	private float	BackEndTime = 0.15f;
	[SerializeField]
	private float	IntervalTime = 0.25f;

	[SerializeField]
	private Image	PriritecLogo;
	[SerializeField]
	private Image	HitpointLogo;

	const int TURN_INIT				= 0;
	const int TURN_INIT_WAIT		= 1;
	const int TURN_PRIRITEC_VIEW		= 2;
	const int TURN_HP_VIEW			= 3;
	const int TURN_BACK_HIDE		= 4;
	const int TURN_SCENE_CHANGE		= 5;
	const int TURN_INTERVAL			= 6;

	const string SCENE_FILE_NAME	= "Scenes/";

	private int		TurnState;
	private float	CalcTime;

	void Start () {
		TurnState = TURN_INIT;
		CalcTime = 0;
		TurnState = TURN_BACK_HIDE;
		CalcTime = Time.realtimeSinceStartup + BackEndTime;
	}

	void Update () {
		switch( TurnState ){
			case TURN_INIT:
				CalcTime = Time.realtimeSinceStartup + LogoDrawWaitTime;
				TurnState = TURN_INIT_WAIT;
				break;
			// とりあえずの待ち
			case TURN_INIT_WAIT:
				if( CalcTime <= Time.realtimeSinceStartup ) {
					TurnState = TURN_PRIRITEC_VIEW;
					PriritecLogo.gameObject.SetActive(true);
					PriritecLogo.color = new Color(1,1,1,0);
					CalcTime = Time.realtimeSinceStartup;
				}
				break;
			// 最初のロゴ出してます
			case TURN_PRIRITEC_VIEW:
				PriritecLogo.color = new Color(1,1,1,LogoAlphaMotion.Evaluate((Time.realtimeSinceStartup - CalcTime)/LogoViewTime));
				if( Time.realtimeSinceStartup - CalcTime > LogoViewTime ) {
					PriritecLogo.gameObject.SetActive(false);
					TurnState = TURN_INTERVAL;
					CalcTime = Time.realtimeSinceStartup + IntervalTime;
				}
				break;
			case TURN_INTERVAL:
				if( CalcTime < Time.realtimeSinceStartup ) {
					TurnState = TURN_HP_VIEW;
					HitpointLogo.gameObject.SetActive(true);
					HitpointLogo.color = new Color(1,1,1,0);
					CalcTime = Time.realtimeSinceStartup;
				}
				break;
			// HP ロゴ出てます
			case TURN_HP_VIEW:
				HitpointLogo.color = new Color(1,1,1,LogoAlphaMotion.Evaluate((Time.realtimeSinceStartup - CalcTime)/LogoViewTime));
				if( Time.realtimeSinceStartup - CalcTime > LogoViewTime ) {
					HitpointLogo.gameObject.SetActive(false);
					TurnState = TURN_BACK_HIDE;
					CalcTime = Time.realtimeSinceStartup + BackEndTime;
				}
				break;
			// 背景 明けてます
			case TURN_BACK_HIDE:
				Back.color = new Color(1,1,1,1-(1-(CalcTime - Time.realtimeSinceStartup)/BackEndTime));
				if( CalcTime < Time.realtimeSinceStartup ) {
					Back.gameObject.SetActive(false);
					TurnState = TURN_SCENE_CHANGE;
					LoadingManager	m_load = SingletonMonoBehaviour<LoadingManager>.Instance;
					m_load.InitAction( false, true );
					m_load.SetAction( ChangeScene, 1 );
					m_load.LoadStart( -1, -1 );
				}
				break;
			// ターンが終了したのでなにもしない
			case TURN_SCENE_CHANGE:
				break;
		}
	}

	public IEnumerator<float> ChangeScene() {
		string	name = "InitScene";
		AsyncOperation	syncObj = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync( SCENE_FILE_NAME + name );
		syncObj.allowSceneActivation = false;
		while ( syncObj.progress < 0.9f ) {
			yield return syncObj.progress;
		}
		syncObj.allowSceneActivation = true;
	}
}
