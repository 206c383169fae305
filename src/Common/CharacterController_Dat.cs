/*
 * Defines the grid constants, collision margins, resource paths and inspector settings shared by
 * the other part of CharacterManager, plus the singleton reference and the lists, flags and
 * scratch collision values those methods read and write.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.RpgMapEditor;

public partial class CharacterManager : MonoBehaviour
{
	//============================================================================================
	#region [定数の定義]

	public const int MAP_CHIP_SIZE = 24;
	/// <summary>
	/// One map chip spans 0.24 world units; the half value puts positions on chip centres.
	/// </summary>
	public const float MAP_CHIP_SIZE_UNIT = 0.24f;
	public const float MAP_CHIP_SIZE_UNIT_HALF = MAP_CHIP_SIZE_UNIT * 0.5f;
	/// <summary>
	/// X and Y move a box's low edges in by 0.01; W and H, added to high-edge coordinates, move
	/// them in by 0.02, so boxes that only share an edge do not overlap.
	/// </summary>
	public const float COLL_CORRECT_X = 0.01f;
	public const float COLL_CORRECT_Y = 0.01f;
	public const float COLL_CORRECT_W = -0.02f;
	public const float COLL_CORRECT_H = -0.02f;

	/// <summary>
	/// Prefix under Resources for the animation controllers loaded by ChangeCharacterAnimation.
	/// </summary>
	public const string CHARA_ANIME_DATA_PATH = "CharaAnime/";
	public const string CHARA_SPRITE_PATH = "Sprite";
	#endregion

	//============================================================================================
	#region [EditorParam間連携データ(外から操作可能)]

	#endregion

	//============================================================================================
	#region [エディター上で必要なデータ設定値]

	/// <summary>マップの方向転換を許可する値</summary>
	[SerializeField, Range(0, 100), Tooltip("プレイヤーの方向転換時に、\nマップチップサイズの何%まで入力を許容するかの判定です。")]
	float moveChangeDirDis = 20;

	/// <summary>移動時の事前の進行方向オブジェクトチェック範囲</summary>
	[SerializeField, Range(1, 20)]
	int frontCollCheckAround = 20;

	/// <summary>移動時の事前に進行方向オブジェクト発見時の進行方法</summary>
	[SerializeField, Range(0, 1), Tooltip("0:左右を判定\n1:左手に曲がる")]
	int frontCollRunKind = 0;
	#endregion

	//============================================================================================
	#region [アクセサ]

	public float MoveChangeDirDis
	{ 
		// Turns the stored percentage into a distance: 20 gives (1 - 0.20) * 0.24 = 0.192. The
		// setter stores the raw percentage, so reading back does not return the value that was
		// set.
		get { return (1 - moveChangeDirDis * 0.01f) * MAP_CHIP_SIZE_UNIT; }
		set { moveChangeDirDis = value; }
	}
	public int FrontCollCheckAround { get { return frontCollCheckAround; } set { frontCollCheckAround = value; }}
	public int FrontCollRunKind { get { return frontCollRunKind; } set { frontCollRunKind = value; }}
	#endregion

	//============================================================================================
	#region [変数定義]

	/// <summary>唯一のインスタンス</summary>
	private static CharacterManager instance;
	/// <summary>
	/// Assigned in Awake and cleared by UndoDontDestroyOnLoad; the private setter keeps other
	/// classes from replacing it.
	/// </summary>
	public static CharacterManager Instance { get { return instance; } private set { instance = value; } }

	/// <summary>表示パネルのキャラ制御クラスをリスト保存</summary>
	[System.NonSerialized]
	public List<PanelGroup> CtrlPanelGroup;

	/// <summary>イベントアイコンを全て非表示にしたかのフラグ</summary>
	private bool IsAllEventIconHide;
	#endregion

	//============================================================================================
	#region [独自プロパティの定義]

	/// <summary>主人公キャラクター</summary>
	public MainPlayerController CtrlMain { get; set; }

	/// <summary>主人公以外のプレイヤーキャラクター</summary>
	public List<SubPlayerController> CtrlSub { get; set; }

	/// <summary>エネミーキャラクター</summary>
	List<NonPlayerController> CtrlNon { get; set; }

	/// <summary>エンカウント情報</summary>
	List<EncountData> CtrlEncounter = new List<EncountData>();

	/// <summary>主人公の進行方向ベクトル</summary>
	public Vector3 MainPlayerMoveVector { get; set; }

	/// <summary>イベント実行クラスの制御クラス群</summary>
	List<FiledEventer> CtrlEventer { get; set; }

	/// <summary>UpdateLate対応の削除処理登録</summary>
	System.Action listDeleter;
	/// <summary>
	/// Assigning replaces every queued action, while AddListDeleter appends one; DoUpdate and
	/// DoUpdateEventNow invoke the delegate and then clear it.
	/// </summary>
	public System.Action ListDeleter { 
		get { return listDeleter; }
		set { listDeleter = value; }
	}

	/// <summary>削除処理の追加登録</summary>
	public void AddListDeleter(System.Action _obj)
	{
		listDeleter += _obj;
	}

	/// <summary>キャラ情報取得用</summary>
	float SelfCollX { get; set; }
	float SelfCollY { get; set; }
	float SelfCollW { get; set; }
	float SelfCollH { get; set; }
	/// <summary>
	/// The box being tested against. SetCollDataEvent stores its Y as the top and H as the bottom;
	/// the SetCollData variants store Y as the bottom and H as the top.
	/// </summary>
	float OtherCollX { get; set; }
	float OtherCollY { get; set; }
	float OtherCollW { get; set; }
	float OtherCollH { get; set; }

	/// <summary>プレイヤーのイベント停止時に移動入力を削除する一度だけの処理</summary>
	public bool IsPlayerEventSucessStop { get; set; }

	/// <summary>エンカウント境界線に沿った移動を繰り返した時に長時間経たないとエンカウントしないようにする処理</summary>
	public bool IsNonEncount { get; set; }

	/// <summary>宝箱開放処理生存フラグ</summary>
	public bool IsTreasureAlive { get; set; }

	/// <summary>地面アイテム取得処理生存フラグ</summary>
	public bool IsFieldItemAlive { get; set; }

	/// <summary>ゲート開放処理生存フラグ</summary>
	public bool IsGateAlive { get; set; }

	/// <summary>パネル制御処理生存フラグ</summary>
	public bool IsPanelAlive { get; set; }

	/// <summary>ミニマップ用の更新フラグ</summary>
	public bool IsMinimapUpdate { get; set; }

	/// <summary>移動の一部futureUpdateを飛ばし、その次のタイミングでUpdateの値を通常通り戻す</summary>
	public bool IsNextUpdateStop { get; set; }
	#endregion
}
