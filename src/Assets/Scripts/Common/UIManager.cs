using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UserUI;

/// <summary>
/// キャンバス (eUIKind) とボタンイベントの管理
/// キャンバスは GameObject 名が eUIKind 名のもの
/// ・常駐キャンバスは CanvasList に設定
/// ・各シーンのキャンバスはシーン読み込み時に登録
/// </summary>
public class UIManager : SingletonMonoBehaviour<UIManager>
{
	/// <summary>
	/// 常駐するキャンバス
	/// </summary>
	[SerializeField]
	private GameObject[] CanvasList;

	/// <summary>
	/// 有効・無効を切り替えるイベントシステム
	/// </summary>
	[SerializeField]
	private EventSystem UIEventSystem;

	/// <summary>
	/// 種類ごとのキャンバス
	/// </summary>
	private Dictionary<eUIKind, GameObject> UIList = new Dictionary<eUIKind, GameObject>();

	/// <summary>
	/// 種類ごとのアルファフェード処理
	/// </summary>
	private Dictionary<eUIKind, Coroutine> UIFadeList = new Dictionary<eUIKind, Coroutine>();

	// ---------------------------------------

	/// <summary>
	/// 押されたボタンの固有の種類 (読むまで保持)
	/// </summary>
	private eButtonUniquType ButtonEventUnique = eButtonUniquType.None;

	/// <summary>
	/// 押されたボタンの選択番号 (読むまで保持)
	/// </summary>
	private int ButtonEventSelect = -1;

	/// <summary>
	/// 押されたボタンの種類 (読むまで保持)
	/// </summary>
	private eButtonType ButtonEventType = eButtonType.Normal;

	/// <summary>
	/// このフレームにボタンが押されたか
	/// </summary>
	private bool IsButtonEventNowFrame;

	/// <summary>
	/// リストで選択されたゲームオブジェクト
	/// </summary>
	public GameObject ButtonSelectListObject { get; set; }

	// ---------------------------------------

	void Awake()
	{
		CheckInstance();

		foreach (GameObject _canvas in CanvasList)
		{
			EntryUI(_canvas.transform);
		}

		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnDestroy()
	{
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	/// <summary>
	/// 読み込まれたシーンのキャンバスを登録
	/// </summary>
	void OnSceneLoaded(UnityEngine.SceneManagement.Scene _scene, UnityEngine.SceneManagement.LoadSceneMode _mode)
	{
		foreach (GameObject _root in _scene.GetRootGameObjects())
		{
			foreach (Transform _t in _root.GetComponentsInChildren<Transform>(true))
			{
				EntryUI(_t);
			}
		}
	}

	/// <summary>
	/// 名前が eUIKind のものをキャンバスとして登録
	/// </summary>
	private void EntryUI(Transform _canvas)
	{
		if (!System.Enum.IsDefined(typeof(eUIKind), _canvas.name))
		{
			return;
		}
		UIList[(eUIKind)System.Enum.Parse(typeof(eUIKind), _canvas.name)] = _canvas.gameObject;
	}

	/// <summary>
	/// ボタンイベントはこのフレームまで
	/// </summary>
	void LateUpdate()
	{
		IsButtonEventNowFrame = false;
	}

	// ---------------------------------------

	/// <summary>
	/// キャンバスのコンポーネントを取得
	/// </summary>
	public T GetUI<T>(eUIKind _kind)
	{
		return UIList[_kind].GetComponent<T>();
	}

	/// <summary>
	/// キャンバスの子(パス指定)のコンポーネントを取得
	/// </summary>
	public T GetUIChild<T>(eUIKind _kind, string _path)
	{
		return UIList[_kind].transform.Find(_path).GetComponent<T>();
	}

	/// <summary>
	/// キャンバスの表示・非表示
	/// </summary>
	public void SetUIActive(eUIKind _kind, bool _isActive)
	{
		UIList[_kind].SetActive(_isActive);
	}

	/// <summary>
	/// キャンバスの子(パス指定)の表示・非表示
	/// </summary>
	public void SetUIChildActive(eUIKind _kind, string _path, bool _isActive)
	{
		UIList[_kind].transform.Find(_path).gameObject.SetActive(_isActive);
	}

	/// <summary>
	/// キャンバスが表示中か
	/// </summary>
	public bool IsUIActive(eUIKind _kind)
	{
		return UIList[_kind].activeSelf;
	}

	/// <summary>
	/// キャンバスのアルファ (CanvasGroup) を設定
	/// </summary>
	public void SetUIAlpha(eUIKind _kind, float _alpha)
	{
		StopUIFade(_kind);
		GetUI<CanvasGroup>(_kind).alpha = _alpha;
	}

	/// <summary>
	/// キャンバスのアルファ (CanvasGroup) を取得
	/// </summary>
	public float GetUIAlpha(eUIKind _kind)
	{
		return GetUI<CanvasGroup>(_kind).alpha;
	}

	/// <summary>
	/// キャンバスのアルファ (CanvasGroup) を時間をかけて目標値にする
	/// </summary>
	/// <param name="_time"> かける時間 </param>
	/// <param name="_alpha"> 目標のアルファ </param>
	public void SetUIFade(eUIKind _kind, float _time, float _alpha)
	{
		StopUIFade(_kind);
		UIFadeList[_kind] = StartCoroutine(UIFadeAsync(GetUI<CanvasGroup>(_kind), _time, _alpha));
	}

	/// <summary>
	/// 動いているアルファフェードを止める
	/// </summary>
	private void StopUIFade(eUIKind _kind)
	{
		Coroutine _fade;
		if (UIFadeList.TryGetValue(_kind, out _fade))
		{
			if (_fade != null)
			{
				StopCoroutine(_fade);
			}
			UIFadeList.Remove(_kind);
		}
	}

	private IEnumerator UIFadeAsync(CanvasGroup _group, float _time, float _alpha)
	{
		float _start = _group.alpha;
		float _count = 0f;
		while (_count < _time)
		{
			_group.alpha = Mathf.Lerp(_start, _alpha, _count / _time);
			yield return null;
			_count += Time.deltaTime;
		}
		// ぴったりで終了させる
		_group.alpha = _alpha;
	}

	// ---------------------------------------

	/// <summary>
	/// ボタンの登録 (押すとボタンイベントを記録する)
	/// </summary>
	public void SetButtonAction(ButtonController _button)
	{
		_button.AddButtonEvent(() => OnButtonEvent(_button));
		_button.GetComponent<Button>().onClick.AddListener(_button.ClickButton);
	}

	/// <summary>
	/// 押されたボタンを記録
	/// </summary>
	private void OnButtonEvent(ButtonController _button)
	{
		ButtonEventUnique = _button.UniqueType;
		ButtonEventSelect = _button.SelectNumber;
		ButtonEventType = _button.ActionType;
		IsButtonEventNowFrame = true;
	}

	/// <summary>
	/// ボタンイベントを破棄
	/// </summary>
	public void InitButton()
	{
		ButtonEventUnique = eButtonUniquType.None;
		ButtonEventSelect = -1;
		ButtonEventType = eButtonType.Normal;
		IsButtonEventNowFrame = false;
	}

	/// <summary>
	/// 押されたボタンの固有の種類を取得 (取得したら None に戻る)
	/// </summary>
	public eButtonUniquType GetButtonEventUnique()
	{
		eButtonUniquType _unique = ButtonEventUnique;
		ButtonEventUnique = eButtonUniquType.None;
		return _unique;
	}

	/// <summary>
	/// 指定した種類のボタンが押されたか
	/// </summary>
	/// <param name="_isInit"> 押されていたら None に戻す </param>
	/// <param name="_isNowFrame"> このフレームに押されたものだけ見る </param>
	public bool IsButtonEventUnique(eButtonUniquType _unique, bool _isInit = true, bool _isNowFrame = false)
	{
		if (ButtonEventUnique != _unique)
		{
			return false;
		}
		if (_isNowFrame && !IsButtonEventNowFrame)
		{
			return false;
		}
		if (_isInit)
		{
			ButtonEventUnique = eButtonUniquType.None;
		}
		return true;
	}

	/// <summary>
	/// 押されたボタンの選択番号を取得 (取得したら -1 に戻る)
	/// </summary>
	public int GetButtonEventSelect()
	{
		int _select = ButtonEventSelect;
		ButtonEventSelect = -1;
		return _select;
	}

	/// <summary>
	/// はい・いいえのボタンが押されたか
	/// </summary>
	/// <param name="_isYes"> はいなら true </param>
	public bool IsButtonEventYesNo(ref bool _isYes)
	{
		if (ButtonEventType == eButtonType.Normal)
		{
			return false;
		}
		_isYes = (ButtonEventType == eButtonType.Yes);
		ButtonEventType = eButtonType.Normal;
		return true;
	}

	// ---------------------------------------

	/// <summary>
	/// イベントシステムを有効 (ボタンを押せる)
	/// </summary>
	public void EventSystemEnable()
	{
		UIEventSystem.enabled = true;
	}

	/// <summary>
	/// イベントシステムを無効 (ボタンを押せない)
	/// </summary>
	public void EventSystemDisable()
	{
		UIEventSystem.enabled = false;
	}

	/// <summary>
	/// イベントシステムが有効か
	/// </summary>
	public bool IsEventSystemEnable()
	{
		return UIEventSystem.enabled;
	}

	/// <summary>
	/// シーンチェンジが終わってからイベントシステムを有効にする
	/// </summary>
	public IEnumerator EventSystemLoadAfterEnable()
	{
		while (SceneChangeManager.Instance.IsNowSceneChange)
		{
			yield return null;
		}
		EventSystemEnable();
	}

	// ---------------------------------------

	/// <summary>
	/// システムメッセージの表示
	/// </summary>
	/// <param name="_str"> 文字列 </param>
	/// <param name="_isActive"> 表示するか </param>
	/// <param name="_sprite"> ウィンドウの画像 </param>
	/// <param name="_fontSize"> 文字の大きさ </param>
	public void SetSystemMessage(string _str, bool _isActive, Sprite _sprite, int _fontSize)
	{
		SetUIActive(eUIKind.Canvas_SystemMessage, _isActive);
		GetUIChild<Image>(eUIKind.Canvas_SystemMessage, "Window").sprite = _sprite;
		Text _text = GetUIChild<Text>(eUIKind.Canvas_SystemMessage, "Window/Text");
		_text.text = _str;
		_text.fontSize = _fontSize;
	}

	/// <summary>
	/// システムメッセージを消す
	/// </summary>
	public void OffSystemmessage()
	{
		SetUIActive(eUIKind.Canvas_SystemMessage, false);
	}

	/// <summary>
	/// テロップの表示
	/// </summary>
	/// <param name="_str"> 文字列 </param>
	/// <param name="_isActive"> 表示するか </param>
	/// <param name="_x"> ウィンドウの位置 X </param>
	/// <param name="_y"> ウィンドウの位置 Y </param>
	/// <param name="_w"> ウィンドウの幅 </param>
	/// <param name="_h"> ウィンドウの高さ </param>
	/// <param name="_a"> ウィンドウのアルファ (0～255) </param>
	/// <param name="_color"> 文字の色 </param>
	public void SetTelop(string _str, bool _isActive, int _x, int _y, int _w, int _h, int _a, Color _color)
	{
		SetUIActive(eUIKind.Canvas_Telop, _isActive);

		RectTransform _window = GetUIChild<RectTransform>(eUIKind.Canvas_Telop, "Window");
		_window.anchoredPosition = new Vector2(_x, _y);
		_window.sizeDelta = new Vector2(_w, _h);

		Image _back = _window.GetComponent<Image>();
		Color _backColor = _back.color;
		_backColor.a = _a / 255f;
		_back.color = _backColor;

		Text _text = GetUIChild<Text>(eUIKind.Canvas_Telop, "Window/Text");
		_text.text = _str;
		_text.color = _color;
	}

	/// <summary>
	/// テロップを消す
	/// </summary>
	public void OffTelop()
	{
		SetUIActive(eUIKind.Canvas_Telop, false);
	}
}
