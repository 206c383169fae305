/// <summary>
/// Maps each pad button and direction to an input name, says whether it is read as an axis, and
/// gives that axis's sign. Opposite directions share one name, so callers need GetName and
/// GetAxisSign together to tell them apart.
/// </summary>
public enum eHardKeyKind
{
	A,
	B,
	X,
	Y,
	R,
	R2,
	L,
	L2,

	Start,

	Up,
	Down,
	Right,
	Left,
	L_AxisU,
	L_AxisD,
	L_AxisR,
	L_AxisL,
}

public static class eHardKeyKindExtension
{
	public static string GetName( this eHardKeyKind _e )
	{
		switch ( _e )
		{
		case eHardKeyKind.A			: return "A";
		case eHardKeyKind.B			: return "B";
		case eHardKeyKind.X			: return "X";
		case eHardKeyKind.Y			: return "Y";
		case eHardKeyKind.R			: return "R";
		case eHardKeyKind.R2		: return "R2";
		case eHardKeyKind.L			: return "L";
		case eHardKeyKind.L2		: return "L2";
		case eHardKeyKind.Start	: return "Start";

		// Up and Down both give "Key_Y", and Right and Left both give "Key_X", so only GetAxisSign
		// tells the direction.
		case eHardKeyKind.Up			: return "Key_Y";
		case eHardKeyKind.Down		: return "Key_Y";
		case eHardKeyKind.Right		: return "Key_X";
		case eHardKeyKind.Left		: return "Key_X";

		case eHardKeyKind.L_AxisU		: return "L_Axis_Y";
		case eHardKeyKind.L_AxisD		: return "L_Axis_Y";
		case eHardKeyKind.L_AxisR		: return "L_Axis_X";
		case eHardKeyKind.L_AxisL		: return "L_Axis_X";
		}
		return string.Empty;
	}

	public static bool IsAxis( this eHardKeyKind _e )
	{
		switch ( _e )
		{
		// Only the eight directional kinds count as axes; buttons and Start return false.
		case eHardKeyKind.Up			:
		case eHardKeyKind.Down		:
		case eHardKeyKind.Right		:
		case eHardKeyKind.Left		:

		case eHardKeyKind.L_AxisU	:
		case eHardKeyKind.L_AxisD	:
		case eHardKeyKind.L_AxisR	:
		case eHardKeyKind.L_AxisL	:
			return true;
		}
		return false;
	}

	/// <summary>
	/// For example, L_AxisL gives "L_Axis_X" with sign -1, which matches negative values on that
	/// axis; non-axis kinds return 0.
	/// </summary>
	public static int GetAxisSign( this eHardKeyKind _e )
	{
		switch ( _e )
		{
		case eHardKeyKind.Up			:
		case eHardKeyKind.Right		:
		case eHardKeyKind.L_AxisU	:
		case eHardKeyKind.L_AxisR	:
			return 1;

		case eHardKeyKind.Down		:
		case eHardKeyKind.Left		:
		case eHardKeyKind.L_AxisD	:
		case eHardKeyKind.L_AxisL	:
			return -1;
		}
		return 0;
	}
}
