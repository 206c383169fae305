/*
 * Loads a scene under Scenes/ asynchronously as a float-yielding coroutine, holding activation
 * back until loading reaches 0.9. ChangeSceneAsync raises and lowers IsNowSceneChange itself, then
 * yields -1 until the load is done. ChangeSceneAsync_2 leaves the flag to its caller and stops as
 * soon as activation is allowed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シーンの切り替え (Scenes/ 以下のシーンを非同期で読込む。LoadingManager に渡す処理)
/// </summary>
public class SceneChangeManager : SingletonMonoBehaviour<SceneChangeManager>
{
	const string SCENE_FILE_NAME = "Scenes/";

	/// <summary> シーン切り替え中か (中は各シーンの Update を止める) </summary>
	public bool IsNowSceneChange { get; set; }

	void Awake(){
		CheckInstance();
	}

	/// <summary>
	/// シーンを切り替える。切り替え中フラグもここで立てて、新しいシーンが出来たら下ろす
	/// </summary>
	public IEnumerator<float> ChangeSceneAsync(eSceneName _name)
	{
		IsNowSceneChange = true;

		AsyncOperation syncObj = LoadStart(_name);
		// While activation is held back, Unity stops progress at 0.9, so this loop waits for 0.9
		// rather than 1.
		while (syncObj.progress < 0.9f) {
			yield return syncObj.progress;
		}
		syncObj.allowSceneActivation = true;
		while (!syncObj.isDone) {
			yield return -1f;
		}

		IsNowSceneChange = false;
	}

	/// <summary>
	/// シーンを切り替える。切り替え中フラグは呼び出し側が立てて、切り替え後の設定が済んだら下ろす
	/// </summary>
	public IEnumerator<float> ChangeSceneAsync_2(eSceneName _name)
	{
		AsyncOperation syncObj = LoadStart(_name);
		while (syncObj.progress < 0.9f) {
			yield return syncObj.progress;
		}
		syncObj.allowSceneActivation = true;
	}

	private AsyncOperation LoadStart(eSceneName _name)
	{
		// ゲームの SceneManager と名前が重なるので Unity の物は全て書く
		AsyncOperation syncObj = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(SCENE_FILE_NAME + _name.ToString());
		syncObj.allowSceneActivation = false;
		return syncObj;
	}
}
