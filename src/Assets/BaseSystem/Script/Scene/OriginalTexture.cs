/*
 * Loads sprites from Resources by kind and keeps them in arrays indexed by sheet and number, enemy
 * image number, background number or icon slot. LoadResourceImageData fills an array and grows it
 * when a number lies past its end, and DeleteImageData empties it again. The Battle kind remembers
 * which enemy and background numbers it loaded, so its delete clears only those. An int that
 * matches no kind does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ゲームで使う画像 (Resources/Texture/ 以下) の読込と保持
/// </summary>
public class OriginalTexture : SingletonMonoBehaviour<OriginalTexture>
{
	/// <summary>
	/// 読込む画像の種類 (LoadResourceImageData / DeleteImageData に数値で渡す)
	/// </summary>
	public enum eLoadKind
	{
		Item = 0,		// アイテムアイコン (アイテムデータの シート番号[9] / 番号[10])
		Enemy,			// 敵画像 (番号のリスト)
		BattleBg,		// 戦闘背景 (番号のリスト)
		Battle,			// これから始まる戦闘の敵画像と背景
		MapIcon,		// マップ・ミニマップのアイコン
	}

	const string ITEM_PATH = "Texture/Item/item_";				// item_<シート>_<番号>
	const string ENEMY_PATH = "Texture/Enemy/enemy_";
	const string BATTLE_BG_PATH = "Texture/BattleBg/battle_bg_";
	const string MAP_ICON_PATH = "Texture/MapIcon/map_icon_";
	const int MAP_ICON_LENGTH = 6;		// 0:ゴール 1～2:アイコン種類 3～5:ミニマップの印

	// ----------------------------------------

	/// <summary> パーティの画像 (並び順。FieldScene がキャラの向き画像を入れる) </summary>
	public Sprite[] PartySprite { get; private set; }
	/// <summary> アイテムアイコン [シート][番号] </summary>
	public Sprite[][] ItemSprite { get; private set; }
	/// <summary> 敵画像 [敵データの画像番号] </summary>
	public Sprite[] EnemySprite { get; private set; }
	/// <summary> 戦闘背景 [背景番号] </summary>
	public Sprite[] BattleBgSprite { get; private set; }
	/// <summary> マップアイコン </summary>
	public Sprite[] MapIconSprite { get; private set; }

	// Battle で読込んだ番号 (DeleteImageData で消す)
	private List<int> battleEnemyList = new List<int>();
	private List<int> battleBgList = new List<int>();

	void Awake(){
		CheckInstance();

		// The loadable arrays start empty and grow on load, while the party and map-icon arrays
		// have fixed lengths.
		PartySprite = new Sprite[OriginalGameData.PARTY_LENGTH];
		ItemSprite = new Sprite[0][];
		EnemySprite = new Sprite[0];
		BattleBgSprite = new Sprite[0];
		MapIconSprite = new Sprite[MAP_ICON_LENGTH];
	}

	// ----------------------------------------

	/// <summary> 種類 _kind の画像を読込む </summary>
	public void LoadResourceImageData(int _kind)
	{
		// No list is passed, which suits Item, Battle and MapIcon, since those kinds do not read
		// it.
		LoadResourceImageData(_kind, null);
	}

	/// <summary> 種類 _kind の画像を読込む (Enemy / BattleBg は _idList の番号だけ) </summary>
	public void LoadResourceImageData(int _kind, List<int> _idList)
	{
		OriginalGameData dt = SingletonMonoBehaviour<OriginalGameData>.Instance;

		switch ((eLoadKind)_kind)
		{
			case eLoadKind.Item:
				LoadItem(dt);
				break;
			case eLoadKind.Enemy:
				EnemySprite = LoadList(EnemySprite, ENEMY_PATH, _idList);
				break;
			case eLoadKind.BattleBg:
				BattleBgSprite = LoadList(BattleBgSprite, BATTLE_BG_PATH, _idList);
				break;
			case eLoadKind.Battle:
				battleEnemyList.Clear();
				foreach (int _id in dt.TableEnemyID)
				{
					// Column 29 of the enemy data gives each listed enemy's image number, kept for
					// DeleteImageData(Battle).
					battleEnemyList.Add(dt.enemyData[_id, 29]);
				}
				battleBgList.Clear();
				battleBgList.Add(dt.TableBG);
				EnemySprite = LoadList(EnemySprite, ENEMY_PATH, battleEnemyList);
				BattleBgSprite = LoadList(BattleBgSprite, BATTLE_BG_PATH, battleBgList);
				break;
			case eLoadKind.MapIcon:
				for (int i = 0; i < MAP_ICON_LENGTH; i++)
				{
					MapIconSprite[i] = Resources.Load<Sprite>(MAP_ICON_PATH + i);
				}
				break;
		}
	}

	/// <summary> 種類 _kind の画像を離す </summary>
	public void DeleteImageData(int _kind)
	{
		switch ((eLoadKind)_kind)
		{
			case eLoadKind.Item:
				ItemSprite = new Sprite[0][];
				break;
			case eLoadKind.Enemy:
				System.Array.Clear(EnemySprite, 0, EnemySprite.Length);
				break;
			case eLoadKind.BattleBg:
				System.Array.Clear(BattleBgSprite, 0, BattleBgSprite.Length);
				break;
			case eLoadKind.Battle:
				// Only the numbers from the last Battle load are set to null, so other images stay
				// loaded and array lengths do not change.
				foreach (int _id in battleEnemyList) { EnemySprite[_id] = null; }
				foreach (int _id in battleBgList) { BattleBgSprite[_id] = null; }
				battleEnemyList.Clear();
				battleBgList.Clear();
				break;
			case eLoadKind.MapIcon:
				System.Array.Clear(MapIconSprite, 0, MapIconSprite.Length);
				break;
		}
	}

	// ----------------------------------------

	// アイテムデータに出てくるアイコンを全て読込む
	private void LoadItem(OriginalGameData _dt)
	{
		int itemLength = _dt.itemData.GetLength(0);

		// シートごとの数を数える
		List<int> countList = new List<int>();
		// Each sheet's length is its highest number plus one. Example: items at sheet 0 number 2
		// and at sheet 2 number 0 give counts 3, 0, 1, so sheet 1 gets an empty array. Negative
		// values are skipped.
		for (int id = 0; id < itemLength; id++)
		{
			int sheet = _dt.itemData[id, 9];
			int index = _dt.itemData[id, 10];
			if (sheet < 0 || index < 0) { continue; }
			while (countList.Count <= sheet) { countList.Add(0); }
			if (countList[sheet] <= index) { countList[sheet] = index + 1; }
		}

		ItemSprite = new Sprite[countList.Count][];
		for (int sheet = 0; sheet < countList.Count; sheet++)
		{
			ItemSprite[sheet] = new Sprite[countList[sheet]];
			for (int index = 0; index < countList[sheet]; index++)
			{
				ItemSprite[sheet][index] = Resources.Load<Sprite>(ITEM_PATH + sheet + "_" + index);
			}
		}
	}

	// _idList の番号の画像を読込む (配列が足りなければ広げる)
	private Sprite[] LoadList(Sprite[] _array, string _path, List<int> _idList)
	{
		foreach (int _id in _idList)
		{
			if (_id < 0) { continue; }
			// Array.Resize makes a new array that keeps the old entries, so the result must be
			// returned and assigned. Example: length 3 and number 7 give length 8, with entries 3
			// to 6 null.
			if (_array.Length <= _id) { System.Array.Resize(ref _array, _id + 1); }
			_array[_id] = Resources.Load<Sprite>(_path + _id);
		}
		return _array;
	}
}
