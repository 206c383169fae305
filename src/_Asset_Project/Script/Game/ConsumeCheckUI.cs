using System;
using UnityEngine;
using UnityEngine.UI;
using UserLibrary;

/// <summary>
/// ★(ヒーローポイント)・金貨を使うかの確認ウィンドウ (Canvas_HeroPoint)
/// </summary>
public class ConsumeCheckUI : MonoBehaviour
{
	/// <summary> 確認文のテキスト </summary>
	private const string TEXT_PATH = "Window/Text";
	/// <summary> はいボタン (足りない時は押せない) </summary>
	private const string YES_BUTTON_PATH = "Window/Yes";

	/// <summary> 使う値の種類 : 金貨 (OriginalGameData.IsCheckGameData の番号) </summary>
	private const int VALUE_KIND_GOLD = 29;

	/// <summary> 使う目的 : 広告動画を見て★を得る (フィールドの広告ボタン) </summary>
	private const int ACTION_KIND_ADS = 6;

	// ---------------------------------------

	/// <summary>
	/// 確認中か
	/// </summary>
	public bool IsProc { get; private set; }

	/// <summary>
	/// イベントからの確認か
	/// </summary>
	public bool IsEvent { get; private set; }

	/// <summary> 使う目的 (確認文の種類) </summary>
	private int ActionKind;
	/// <summary> 使う量 </summary>
	private int Value;
	/// <summary> 使う値の種類 (29:金貨 31:★) </summary>
	private int ValueKind;
	/// <summary> はいの時の処理 </summary>
	private Action YesAction;
	/// <summary> いいえの時の処理 </summary>
	private Action NoAction;

	// ---------------------------------------

	/// <summary>
	/// 確認ウィンドウを開く
	/// </summary>
	/// <param name="_isEvent"> イベントからの確認 </param>
	/// <param name="_actionKind"> 使う目的 0:宝箱 1:門 2:回復 3:会心 4:復活 5:獲得2倍 6:広告動画で★ </param>
	/// <param name="_value"> 使う量 </param>
	/// <param name="_valueKind"> 使う値の種類 29:金貨 31:★ </param>
	/// <param name="_yes"> はいの時の処理 </param>
	/// <param name="_no"> いいえの時の処理 </param>
	public void Set(bool _isEvent, int _actionKind, int _value, int _valueKind, Action _yes, Action _no)
	{
		IsProc = true;
		IsEvent = _isEvent;
		ActionKind = _actionKind;
		Value = _value;
		ValueKind = _valueKind;
		YesAction = _yes;
		NoAction = _no;

		UIManager ui = UIManager.Instance;
		ui.InitButton();
		ui.SetUIActive(UserUI.eUIKind.Canvas_HeroPoint, true);

		string _text = LocaleTextNames.GetLocaleText(ActionKind == ACTION_KIND_ADS ? LocaleTextNames.BILL_WATCH_VIDEO_ID : LocaleTextNames.BILL_USE_STAR_TREASURE_ID + ActionKind);
		_text = _text.Replace("【数値】", Value.ToString())
			.Replace("【通貨】", GetUnitText())
			.Replace("【所持数値】", GetHaveValue().ToString());
		this.transform.Find(TEXT_PATH).GetComponent<Text>().text = _text;

		this.transform.Find(YES_BUTTON_PATH).GetComponent<Button>().interactable = IsEnough();
	}

	/// <summary>
	/// 確認の処理
	/// </summary>
	/// <returns> 確認中なら true </returns>
	public bool Proc(GEvent _evt)
	{
		if (!IsProc)
		{
			return false;
		}

		bool _isYes = false;
		bool _isCheck = UIManager.Instance.IsButtonEventYesNo(ref _isYes);
		if (!_isCheck)
		{
			HardKeyManager hardKey = HardKeyManager.Instance;
			if (IsEnough() && hardKey.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down))
			{
				_isCheck = true;
				_isYes = true;
				hardKey.SetInputKeyDelay();
			}
			else if (hardKey.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down))
			{
				_isCheck = true;
				_isYes = false;
				hardKey.SetInputKeyDelay();
			}
		}

		if (!_isCheck)
		{
			// イベントは決まるまでこの命令を繰り返す
			if (IsEvent)
			{
				_evt.ReverseNowEvent(2);
			}
			return true;
		}

		IsProc = false;
		UIManager.Instance.SetUIActive(UserUI.eUIKind.Canvas_HeroPoint, false);

		// イベントは はい:0 いいえ:1 で分岐
		if (IsEvent)
		{
			_evt.SetJumpNumber(_isYes ? 0 : 1);
		}

		if (_isYes)
		{
			OriginalGameData dt = OriginalGameData.Instance;
			if (ValueKind == VALUE_KIND_GOLD)
			{
				dt.UserGold -= Value;
			}
			else
			{
				dt.HeroPoint -= Value;
			}
			if (YesAction != null)
			{
				YesAction();
			}
			// 広告動画は はい のボタンが端末に頼む (★は動画を見終わった知らせで増える)
			if (ActionKind == ACTION_KIND_ADS)
			{
				this.transform.Find(YES_BUTTON_PATH).GetComponent<ButtonAnimation>().AdsStarButton();
			}
		}
		else if (NoAction != null)
		{
			NoAction();
		}
		return true;
	}

	/// <summary>
	/// 広告削除の購入
	/// 課金ストアが無いので購入は成立せず、何も付与しない
	/// </summary>
	public void BuyDelAds()
	{
	}

	// ---------------------------------------

	/// <summary>
	/// 持っている量
	/// </summary>
	private int GetHaveValue()
	{
		OriginalGameData dt = OriginalGameData.Instance;
		if (ValueKind == VALUE_KIND_GOLD)
		{
			return dt.UserGold;
		}
		return dt.HeroPoint;
	}

	/// <summary>
	/// 足りているか
	/// </summary>
	private bool IsEnough()
	{
		return GetHaveValue() >= Value;
	}

	/// <summary>
	/// 単位の文字
	/// </summary>
	private string GetUnitText()
	{
		if (ValueKind == VALUE_KIND_GOLD)
		{
			return "G";
		}
		return "★";
	}
}
