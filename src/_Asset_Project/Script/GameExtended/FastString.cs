using System.Text;

/// <summary>
/// 書き換えの多い文字列用 (StringBuilder の上で検索・置換し、途中で string を作らない)
/// </summary>
public class FastString
{
	private StringBuilder builder;

	public FastString(int _capacity)
	{
		builder = new StringBuilder(_capacity);
	}

	// ----------------------------------------

	/// <summary> 中身を空にする </summary>
	public void Clear()
	{
		builder.Length = 0;
	}

	/// <summary> 中身を置き換える </summary>
	public void Set(string _str)
	{
		builder.Length = 0;
		builder.Append(_str);
	}
	public void Set(FastString _str)
	{
		builder.Length = 0;
		builder.Append(_str.builder);
	}

	/// <summary> 後ろに足す </summary>
	public void Append(string _str)
	{
		builder.Append(_str);
	}
	public void Append(FastString _str)
	{
		builder.Append(_str.builder);
	}

	/// <summary> 全ての _old を _new に置き換える </summary>
	public void Replace(string _old, string _new)
	{
		builder.Replace(_old, _new);
	}

	/// <summary> 文字数 </summary>
	public int Length()
	{
		return builder.Length;
	}

	/// <summary> _start から _length 文字を取り出す </summary>
	public string Substring(int _start, int _length)
	{
		return builder.ToString(_start, _length);
	}

	/// <summary> _str で終わっているか </summary>
	public bool EndsWith(string _str)
	{
		int start = builder.Length - _str.Length;
		return start >= 0 && IsMatch(start, _str);
	}

	/// <summary> _str が最初に現れる位置 (無ければ -1) </summary>
	public int IndexOf(string _str)
	{
		return IndexOf(_str, 0);
	}

	/// <summary> _start 以降で _str が最初に現れる位置 (無ければ -1) </summary>
	public int IndexOf(string _str, int _start)
	{
		int last = builder.Length - _str.Length;
		for (int i = _start < 0 ? 0 : _start; i <= last; i++)
		{
			if (IsMatch(i, _str)) { return i; }
		}
		return -1;
	}

	/// <summary> _start の文字までに収まる _str の最後の位置 (無ければ -1) </summary>
	public int LastIndexOf(string _str, int _start)
	{
		int i = _start - _str.Length + 1;
		if (i > builder.Length - _str.Length) { i = builder.Length - _str.Length; }
		for (; i >= 0; i--)
		{
			if (IsMatch(i, _str)) { return i; }
		}
		return -1;
	}

	/// <summary> 中身が _str と同じか </summary>
	public bool Equals(string _str)
	{
		return builder.Length == _str.Length && IsMatch(0, _str);
	}

	public override string ToString()
	{
		return builder.ToString();
	}

	// ----------------------------------------

	private bool IsMatch(int _pos, string _str)
	{
		for (int j = 0; j < _str.Length; j++)
		{
			if (builder[_pos + j] != _str[j]) { return false; }
		}
		return true;
	}
}
