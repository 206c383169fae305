/*
 * Inspector-serialized settings for how one battle number moves: total play time, digit size and
 * spacing, X and Y offsets shaped by curves, and optional alpha and scale curves each switched by
 * a flag, all exposed through read-only properties.
 */
using UnityEngine;

/// <summary>
/// 戦闘中のダメージ数字の動きの設定
/// </summary>
[System.Serializable]
public class BattleNumberMotionCtrl
{
	/// <summary>
	/// The curves below are keyed on time from 0 to 1 rather than seconds, per their tooltips.
	/// </summary>
	[Header("----- Time -----")]
	[SerializeField, Tooltip("再生時間(秒)です。")]
	private float playTime = 0.8f;

	[Header("----- Size -----")]
	[SerializeField, Tooltip("1桁の横幅です。")]
	private float sizeWidth = 40f;
	[SerializeField, Tooltip("1桁の高さです。")]
	private float sizeHeight = 50f;
	[SerializeField, Tooltip("桁の間隔です。")]
	private float marginX = 36f;

	[Header("----- Move -----")]
	[SerializeField, Tooltip("横方向の移動量です。")]
	private float moveXDiff = 0f;
	[SerializeField, Tooltip("横方向の移動の割合(0～1の時間)です。")]
	private AnimationCurve moveXCurve = new AnimationCurve();
	[SerializeField, Tooltip("縦方向の移動量です。")]
	private float moveYDiff = 0f;
	[SerializeField, Tooltip("縦方向の移動の割合(0～1の時間)です。")]
	private AnimationCurve moveYCurve = new AnimationCurve();

	/// <summary>
	/// Alpha and scale each carry an on/off flag beside their curves, and both flags are off by
	/// default.
	/// </summary>
	[Header("----- Alpha -----")]
	[SerializeField, Tooltip("透明度を変化させるかどうかです。")]
	private bool isAlphaUse = false;
	[SerializeField, Tooltip("透明度(0～1の時間)です。")]
	private AnimationCurve alphaCurve = new AnimationCurve();

	[Header("----- Scale -----")]
	[SerializeField, Tooltip("拡大率を変化させるかどうかです。")]
	private bool isScaleUse = false;
	[SerializeField, Tooltip("横の拡大率(0～1の時間)です。")]
	private AnimationCurve scaleXCurve = new AnimationCurve();
	[SerializeField, Tooltip("縦の拡大率(0～1の時間)です。")]
	private AnimationCurve scaleYCurve = new AnimationCurve();

	#region GetterSetter

	/// <summary>
	/// Getters only, so the values come from the inspector or serialized data and cannot be changed
	/// by other code at run time.
	/// </summary>
	public float PlayTime { get { return playTime; } }
	public float SizeWidth { get { return sizeWidth; } }
	public float SizeHeight { get { return sizeHeight; } }
	public float MarginX { get { return marginX; } }
	public float MoveXDiff { get { return moveXDiff; } }
	public AnimationCurve MoveXCurve { get { return moveXCurve; } }
	public float MoveYDiff { get { return moveYDiff; } }
	public AnimationCurve MoveYCurve { get { return moveYCurve; } }
	public bool IsAlphaUse { get { return isAlphaUse; } }
	public AnimationCurve AlphaCurve { get { return alphaCurve; } }
	public bool IsScaleUse { get { return isScaleUse; } }
	public AnimationCurve ScaleXCurve { get { return scaleXCurve; } }
	public AnimationCurve ScaleYCurve { get { return scaleYCurve; } }

	#endregion
}
