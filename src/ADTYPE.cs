/// <summary>
/// UnityCallAndroid で SDK 側へ渡す広告の種類 (文字列で渡る)
/// </summary>
public class ADTYPE
{
	/// <summary>
	/// Each value is its constant's own name spelled the same, so received text can be matched
	/// against these fields directly.
	/// </summary>
	public const string NONE		= "NONE";
	public const string CHANNEL		= "CHANNEL";
	public const string BANNER		= "BANNER";
	public const string NATIVE		= "NATIVE";
	public const string NATIVECLICK	= "NATIVECLICK";
	public const string REWARD		= "REWARD";
	public const string INTER		= "INTER";
	public const string FULLSCREEN	= "FULLSCREEN";
}
