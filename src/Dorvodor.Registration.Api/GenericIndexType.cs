/*
 * Stands for a type by an integer index instead of a name and reports itself as indexed; the
 * constructor stores the index through its setter.
 */
using System.Diagnostics;

internal sealed class GenericIndexType : TypeReference
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int linkedIndex;

	public int GetLinkedIndex()
	{
		return linkedIndex;
	}

	public void SetLinkedIndex(int value)
	{
		linkedIndex = value;
	}

	public GenericIndexType(int linkedIndex)
	{
		SetLinkedIndex(linkedIndex);
	}

	public override bool IsIndexed
	{
		get
		{
			return true;
		}
	}
}
