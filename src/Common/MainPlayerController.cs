/*
 * Main character built on the base character class. It sets its kind to Main in Awake and
 * registers with CharacterManager in Start. It turns its down-facing check area to the current
 * facing, plays a collision sound when it bumps into a character, and reads the move input when
 * deciding whether to step aside.
 */
using UnityEngine;

/// <summary>
/// 主人公キャラ用のクラス
/// </summary>
public class MainPlayerController : BaseCharacterController
{
	#region SerializeField

	[SerializeField]
	[Tooltip("決定ボタンで調べる範囲です。\n数値はマス目の数で指定してください。\nキャラクターが下を向いている時を基準として設定されます。")]
	/// <summary>
	/// 前方の調べる範囲
	/// </summary>
	private ExRect frontCheckRect = new ExRect(0, -1, 1, 1);

	[SerializeField]
	[Tooltip("キャラクターにぶつかった時の効果音です。\n-1の場合は鳴らしません。")]
	/// <summary>
	/// 衝突時のSE
	/// </summary>
	private int collisionSeID = -1;

	#endregion

	private FieldScene ___field;

	/// <summary>衝突SEを鳴らした位置と向き(同じ衝突で繰り返し鳴らさない)</summary>
	private Vector3 CollSePosition;
	private Vector3 CollSeDirection;

	/// <summary>次の衝突SEを一度だけ鳴らさない</summary>
	private bool IsCollSeDisable = false;

	#region GetterSetter

	/// <summary>
	/// 所属しているフィールド(シーン変更前にnullにされる)
	/// </summary>
	public FieldScene Field
	{
		get
		{
			if (___field == null)
			{
				// Looked up from SceneManager on first read and cached; after the field is set to
				// null, the next read looks it up again.
				___field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
			}
			return ___field;
		}
		set { ___field = value; }
	}

	/// <summary>
	/// 決定ボタンで前方を調べている最中か
	/// </summary>
	public bool IsFrontCheck { get; set; }

	#endregion

	#region Method

	protected override void Awake()
	{
		base.Awake();
		CharaKind = eCharacterKind.Main;
	}

	protected override void Start()
	{
		base.Start();

		CharacterManager.Instance.EntryMainPlayer(this);
	}

	/// <summary>
	/// 前方の調べる範囲を、今の向きで返します
	/// </summary>
	public ExRect GetFrontCheckRect()
	{
		return frontCheckRect.Get(GetAnimDirection());
	}

	/// <summary>
	/// マップの端に当たった時は衝突SEを一度鳴らさない
	/// </summary>
	public override void MapCollSeOnceDisable()
	{
		IsCollSeDisable = true;
	}

	/// <summary>
	/// キャラクターにぶつかった時のSE
	/// </summary>
	protected override void CollisionToNPCPlaySe(Vector3 _pos, Vector3 _dir)
	{
		// A skip set by MapCollSeOnceDisable swallows one collision, then clears itself.
		if (IsCollSeDisable)
		{
			IsCollSeDisable = false;
			return;
		}

		// 同じ場所・同じ向きの衝突では鳴らさない
		if (_pos == CollSePosition && _dir == CollSeDirection) { return; }
		// The pose is recorded before the sound ID and cancel checks, so a silent or cancelled
		// bump still blocks repeats at this spot.
		CollSePosition = _pos;
		CollSeDirection = _dir;

		if (collisionSeID < 0) { return; }
		if (Field.IsCheckCanselProc()) { return; }

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(eSeNameExtension.GetName((AUDIO.eSeName)collisionSeID), 0);
	}

	/// <summary>
	/// マスを移動した時に衝突SEの記録を消す
	/// </summary>
	protected override void UpdateToNPCPlaySe(Vector3 _pos, Vector3 _dir)
	{
		CollSePosition = _pos;
		CollSeDirection = _dir;
		IsCollSeDisable = false;
	}

	/// <summary>
	/// 自動で避ける方向(_x, _y)が、入力の逆向きか
	/// 入力が無い時は避けない
	/// </summary>
	protected override bool IsInputVectorRevers(int _x, int _y)
	{
		Vector3 input = CharacterManager.Instance.MainPlayerMoveVector;
		// For a non-zero input the sign of the dot product decides. Input (1,0) against avoid
		// direction (-1,0) gives -1, so it counts as reversed; against (0,1) it gives 0, so it
		// does not.
		if (input == Vector3.zero) { return true; }

		return (input.x * _x + input.y * _y) < 0f;
	}

	#endregion
}
