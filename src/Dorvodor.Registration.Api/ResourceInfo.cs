/*
 * Holds a resource's label, raw bytes, enabled state, hint and one-byte code. Each value is read
 * and written through its own getter and setter, with no checks.
 */
using System.Diagnostics;

internal sealed class ResourceInfo
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string label;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] data;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool enabled;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string hint;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte code;

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public byte[] GetData()
	{
		return data;
	}

	public void SetData(byte[] value)
	{
		// Stores the caller's array reference, so later changes to that array show through
		// GetData.
		data = value;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	/// <summary>
	/// Any code other than zero counts, so a new instance reports false until SetCode sets a
	/// non-zero value.
	/// </summary>
	public bool HasNonZeroCode()
	{
		return GetCode() != 0;
	}

	public string GetHint()
	{
		return hint;
	}

	public void SetHint(string value)
	{
		hint = value;
	}

	public byte GetCode()
	{
		return code;
	}

	public void SetCode(byte value)
	{
		code = value;
	}
}
