/// <summary>
/// ハードキーの入力の取り方
/// </summary>
public enum eHardKeyInput
{
	/// <summary> 押した瞬間 </summary>
	Down,
}
