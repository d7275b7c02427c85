/*
 * Base for named metadata items, holding an owner type and one int of packed flag bits.
 */
using System.Diagnostics;

internal class MetadataEntity
{
	private string name;

	public TypeReference Owner;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int flagBits;

	public int GetFlagBits()
	{
		return flagBits;
	}

	public void SetFlagBits(int value)
	{
		flagBits = value;
	}

	public int GetKind()
	{
		// The top 8 bits hold the kind; because the shift is arithmetic, a negative flagBits value
		// gives a negative kind.
		return GetFlagBits() >> 24;
	}

	public int GetLowBits()
	{
		// Returns the low 24 bits, the part that GetKind drops.
		return GetFlagBits() & 0xFFFFFF;
	}

	public virtual string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public MetadataEntity()
	{
		// The parameterless constructor leaves the name empty rather than null.
		name = "";
	}

	public MetadataEntity(string name)
	{
		this.name = name;
	}
}
