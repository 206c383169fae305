/// <summary>
/// 画面キャプチャの管理
/// キャプチャできる端末が無いので、キャプチャは行わない
/// </summary>
public class CaptureManager : SingletonMonoBehaviour<CaptureManager>
{
	void Awake()
	{
		CheckInstance();
	}

	/// <summary>
	/// キャプチャの受付の切り替え (行わない)
	/// </summary>
	public void SetActive(bool _isActive)
	{
	}

	/// <summary>
	/// キャプチャ中か (行わないので常に false)
	/// </summary>
	public bool IsCheckCapture()
	{
		// Because this always returns false, FieldScene never takes its capture branch, so field
		// updates keep running.
		return false;
	}

	/// <summary>
	/// キャプチャの処理 (行わない)
	/// </summary>
	public void ProcCapture()
	{
	}

	/// <summary>
	/// キャプチャのタッチを受けたか (行わないので常に false)
	/// </summary>
	public bool IsCaptureTouch()
	{
		return false;
	}
}
