/*
 * Dims registered button images up and down in a triangle wave: AddButton records each image's
 * colour at that moment as its base, Update rescales the RGB of enabled entries every frame from
 * Time.time, and SetFlashEnable or RemoveButton put the base colours back. All entries share one
 * clock, so buttons of the same kind pulse in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 選択中のボタンを点滅させる (画像の明るさを上下させる)
/// </summary>
public class ButtonFlashManager : SingletonMonoBehaviour<ButtonFlashManager>
{
	/// <summary>
	/// 点滅一回の時間 (eFlashKind 毎)
	/// </summary>
	[SerializeField]
	private float[] FlashTime = { 1.0f };

	/// <summary>
	/// 一番暗い時の明るさ
	/// </summary>
	[SerializeField]
	[Range(0f, 1f)]
	private float FlashMinRate = 0.6f;

	/// <summary>
	/// 点滅するボタンの情報
	/// </summary>
	private class FlashData
	{
		public GameObject Target;
		public Image[] Images;
		public Color[] BaseColor;
		public int Kind;
		public bool IsEnable;
	}

	/// <summary>
	/// 点滅するボタン
	/// </summary>
	private List<FlashData> FlashList = new List<FlashData>();

	// ---------------------------------------

	void Awake()
	{
		CheckInstance();
	}

	void Update()
	{
		foreach (FlashData _data in FlashList)
		{
			if (!_data.IsEnable)
			{
				continue;
			}

			// 0 → 1 → 0 を繰り返す
			float _time = FlashTime[_data.Kind];
			// With FlashTime 1.0 and FlashMinRate 0.6, at Time.time 10.25 t is 0.25, the wave 0.5
			// and the rate 0.8; at 10.5 the image is darkest at 0.6.
			float _t = (Time.time % _time) / _time;
			float _wave = (_t < 0.5f) ? _t * 2f : (1f - _t) * 2f;
			float _rate = Mathf.Lerp(1f, FlashMinRate, _wave);

			for (int i = 0; i < _data.Images.Length; i++)
			{
				Color _base = _data.BaseColor[i];
				// Only RGB is scaled from the stored base and alpha is kept; since the base is
				// fixed at registration, a colour set on the image later is overwritten.
				_data.Images[i].color = new Color(_base.r * _rate, _base.g * _rate, _base.b * _rate, _base.a);
			}
		}
	}

	// ---------------------------------------

	/// <summary>
	/// 点滅するボタンを登録 (ボタン自身の画像)
	/// </summary>
	public void AddButton(GameObject _obj, int _kind)
	{
		AddButton(_obj, new Image[] { _obj.GetComponent<Image>() }, _kind);
	}

	/// <summary>
	/// 点滅するボタンを登録 (指定した画像)
	/// </summary>
	public void AddButton(GameObject _obj, Image[] _images, int _kind)
	{
		FlashData _data = new FlashData();
		_data.Target = _obj;
		_data.Images = _images;
		_data.BaseColor = new Color[_images.Length];
		for (int i = 0; i < _images.Length; i++)
		{
			// Registering one object twice adds a second entry, and FindData only ever returns the
			// first.
			_data.BaseColor[i] = _images[i].color;
		}
		_data.Kind = _kind;
		_data.IsEnable = true;
		FlashList.Add(_data);
	}

	/// <summary>
	/// 点滅するボタンから外す
	/// </summary>
	/// <param name="_isDestroy"> 破棄されるボタンなら色は戻さない </param>
	public void RemoveButton(GameObject _obj, bool _isDestroy)
	{
		FlashData _data = FindData(_obj);
		if (_data == null)
		{
			return;
		}
		if (!_isDestroy)
		{
			ResetColor(_data);
		}
		FlashList.Remove(_data);
	}

	/// <summary>
	/// 点滅の有効・無効 (無効にすると元の色に戻す)
	/// </summary>
	public void SetFlashEnable(Button _button, bool _isEnable)
	{
		FlashData _data = FindData(_button.gameObject);
		if (_data == null)
		{
			return;
		}
		_data.IsEnable = _isEnable;
		if (!_isEnable)
		{
			ResetColor(_data);
		}
	}

	// ---------------------------------------

	private FlashData FindData(GameObject _obj)
	{
		return FlashList.Find(_data => _data.Target == _obj);
	}

	private void ResetColor(FlashData _data)
	{
		for (int i = 0; i < _data.Images.Length; i++)
		{
			_data.Images[i].color = _data.BaseColor[i];
		}
	}
}
