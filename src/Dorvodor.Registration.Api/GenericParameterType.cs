/*
 * Represents a generic parameter by name, kind 1, with an index and a tag that callers set after
 * construction.
 */
using System.Diagnostics;

internal sealed class GenericParameterType : TypeReference
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private object tag;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int index;

	public object GetTag()
	{
		return tag;
	}

	public void SetTag(object value)
	{
		tag = value;
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public override int Kind
	{
		get
		{
			return 1;
		}
	}

	public override bool IsGenericParameter
	{
		get
		{
			return true;
		}
	}

	public GenericParameterType(string name)
		: base(name)
	{
	}
}
