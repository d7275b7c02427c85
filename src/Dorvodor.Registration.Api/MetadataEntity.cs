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
		int result = GetFlagBits() >> 24;
		return result;
	}

	public int GetLowBits()
	{
		int result = GetFlagBits() & 0xFFFFFF;
		return result;
	}

	public virtual string Name
	{
		get
		{
			string result = name;
			return result;
		}
		set
		{
			name = value;
		}
	}

	public MetadataEntity()
	{
		name = "";
	}

	public MetadataEntity(string name)
	{
		this.name = name;
	}
}
