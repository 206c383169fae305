/*
 * Runs a gate that reads its open state from the save data and its settings from the event stream.
 * It shows the normal or open animation and blocks passage while closed. When the player uses it,
 * GateOpen checks the set condition and then opens at once, shows a refusal message, or opens a
 * payment dialog whose cancel starts a short wait. Open records the gate, plays its sound, removes
 * its minimap icon, refreshes the look and auto-saves.
 */
using UnityEngine;
using CreativeSpore.RpgMapEditor;
using UserLibrary;

/// <summary>
/// ゲート(門)
/// </summary>
/// <remarks>
/// 主人公が前で決定すると、条件を満たしていれば開きます。開いたゲートは通れます。
/// イベントデータ(ev_map_g / 7020)の並び:
/// [ID][マップID][X][Y] (ここまでFieldScene) [通常アニメ番号][開放アニメ番号][SE][開放条件][条件の値]
/// [終端(CONST_MAP_DATACHECK_NON)][開放後に非表示にするか(bool)][通常アニメデータ(文字列)][開放アニメデータ(文字列)]
/// </remarks>
public class GateController : NonPlayerController
{
	#region Enum

	/// <summary>
	/// 開放の条件 (宝箱と同じ)
	/// </summary>
	private enum eGateOpenFlag
	{
		None,
		Flag,
		Gold,
		Level,
		Weapon,
		Guard,
		HeroPoint,
	}

	#endregion

	/// <summary>消耗確認の種類(門を開ける)</summary>
	private const int CONSUME_ACTION_GATE = 1;

	[SerializeField]
	private bool IsOpen = false;

	[SerializeField]
	private int NormalAnimIndex = 0;
	[SerializeField]
	private int OpenAnimIndex = 0;
	[Header("----- Gate Settings -----")]
	[SerializeField]
	private int GateID = -1;
	[SerializeField]
	private bool IsOpenHide = false;

	[Header("----- Anim -----")]
	[SerializeField]
	private string NormalAnimData = string.Empty;
	[SerializeField]
	private string OpenAnimData = string.Empty;

	[Header("----- SE -----")]
	[SerializeField]
	private int SeID = -1;

	[Header("----- Open Flag -----")]
	[SerializeField]
	private eGateOpenFlag OpenFlag = eGateOpenFlag.None;
	[SerializeField]
	private int OpenFlagValue = 0;

	[Header("----- Wait Setting -----")]
	[SerializeField]
	private float CanselAfterWaitTime = 0.05f;
	private bool IsWait = false;
	private float CanselAfterWaitEnd = 0;

	#region Method

	public void CreateGate(int _id, GEvent _evt)
	{
		this.GateID = _id;
		// The save state is read first, so a gate opened earlier starts open. The reads below
		// follow stream order, including the discarded terminator.
		this.IsOpen = OriginalGameData.Instance.GetGate(this.GateID);

		this.NormalAnimIndex = (short)_evt.ReadEvent(2);
		this.OpenAnimIndex = (short)_evt.ReadEvent(2);
		this.SeID = (short)_evt.ReadEvent(2);
		this.OpenFlag = (eGateOpenFlag)(short)_evt.ReadEvent(2);
		this.OpenFlagValue = (short)_evt.ReadEvent(2);

		// 終端
		_evt.ReadEvent(2);

		this.IsOpenHide = _evt.GetReadEventBool();
		this.NormalAnimData = _evt.ReadEventString();
		this.OpenAnimData = _evt.ReadEventString();

		SetOpenState();
	}

	/// <summary>
	/// 開閉の状態を見た目と当たり判定に反映
	/// </summary>
	private void SetOpenState()
	{
		string path = CharacterManager.CHARA_ANIME_DATA_PATH + (IsOpen ? this.OpenAnimData : this.NormalAnimData);
		DirectionalAnimation _anim = gameObject.GetComponent<DirectionalAnimation>();
		_anim.DirectionalAnimController = Resources.Load<DirectionalAnimationController>(path);
		_anim.AnimIndex = IsOpen ? OpenAnimIndex : NormalAnimIndex;
		_anim.AnimDirection = eAnimDir.Down;

		// 開いたゲートは通れる
		IsColl = !IsOpen;
		if (IsOpen && IsOpenHide)
		{
			gameObject.SetActive(false);
		}
	}

	public override bool IsCheckOpenGate()
	{
		// The gate is passable when hidden, while the wait after a cancelled payment runs
		// (CanselAfterWaitTime, 0.05 s by default), or when open. The first check after the wait
		// ends clears it.
		if (!gameObject.activeSelf)
		{
			return true;
		}
		if (IsWait)
		{
			if (CanselAfterWaitEnd > Time.time)
			{
				return true;
			}
			IsWait = false;
		}
		return this.IsOpen;
	}

	public override void OriginalMethod()
	{
		GateOpen();
	}

	/// <summary>
	/// 開放の条件を確認して開く
	/// </summary>
	private void GateOpen()
	{
		OriginalGameData dataOrg = SingletonMonoBehaviour<OriginalGameData>.Instance;

		int _param = 0;
		int _needValue = this.OpenFlagValue;
		int _key = 0;

		switch (this.OpenFlag)
		{
			// 条件なし
			case eGateOpenFlag.None:
				Open();
				return;

			case eGateOpenFlag.Flag:
				// The flag becomes 1 or 0 against a need of 1, so the at-least test below passes
				// only when the flag is set.
				_param = GEvent.Instance.CheckFlag(_needValue) ? 1 : 0;
				_needValue = 1;
				break;

			case eGateOpenFlag.Gold:
				_key = 29;
				break;

			case eGateOpenFlag.Level:
				_param = dataOrg.GetLevel(0);
				break;

			case eGateOpenFlag.Weapon:
				_param = dataOrg.GetEquipATID(0);
				break;

			case eGateOpenFlag.Guard:
				_param = dataOrg.GetEquipDFID(0);
				break;

			case eGateOpenFlag.HeroPoint:
				_key = 31;
				break;
		}

		switch (this.OpenFlag)
		{
			// 装備が違う
			case eGateOpenFlag.Weapon:
			case eGateOpenFlag.Guard:
				// The equipped ID of the first party slot must equal OpenFlagValue exactly.
				if (_param != _needValue)
				{
					ShowSystemMessage(LocaleTextNames.GetLocaleText(LocaleTextNames.FIELD_GATE_NON_OPEN_ID));
					return;
				}
				break;

			// 支払って開ける
			case eGateOpenFlag.Gold:
			case eGateOpenFlag.HeroPoint:
				// OpenFlagValue is passed as the cost with the key. Confirming calls Open,
				// cancelling calls SetWait, and either way this method returns without opening.
				GEvent.Instance.SetConsumeUI(false, CONSUME_ACTION_GATE, _needValue, _key,
					() =>
					{
						Open();
					},
					() =>
					{
						SetWait();
					}
					);
				return;

			// 足りない
			default:
				// Level and Flag need at least the required value: with OpenFlagValue 10, level 8
				// shows the refusal and level 12 opens.
				if (_param < _needValue)
				{
					ShowSystemMessage(LocaleTextNames.GetLocaleText(LocaleTextNames.FIELD_GATE_NON_OPEN_ID));
					return;
				}
				break;
		}

		Open();
	}

	/// <summary>
	/// ゲートを開く
	/// </summary>
	private void Open()
	{
		OriginalGameData dataOrg = SingletonMonoBehaviour<OriginalGameData>.Instance;

		this.IsOpen = true;
		dataOrg.SetGateOn(this.GateID);

		// 開放SE
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName((AUDIO.eSeName)SeID), 0);

		// mini-mapの表示対象から消す
		SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).MinimapCtrl.DestroyMinimapIcon(transform);

		// This runs after IsOpen is set, so the open animation and passable collision take effect,
		// and it may hide the gate.
		SetOpenState();

		// ゲート開放時にオートセーブ
		dataOrg.ProcAutoSave(5, 1, 12, true);
	}

	private void ShowSystemMessage(string _text)
	{
		// ポップアップでメッセージ表示
		GEvent.Instance.SetSystemMessage(false, _text, true, 0.3f, 0, -1);
	}

	private void SetWait()
	{
		this.IsWait = true;
		this.CanselAfterWaitEnd = Time.time + this.CanselAfterWaitTime;
	}

	#endregion
}
