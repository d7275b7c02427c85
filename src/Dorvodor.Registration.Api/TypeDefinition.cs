/// <summary>
/// Named type definition holding a base type, interfaces and generic parameters, plus an int of
/// flags whose bits 1 and 2 are read and set through paired methods that leave the other bits
/// unchanged.
/// </summary>
internal class TypeDefinition : MetadataEntity
{
	public int flags;

	public TypeReference[] genericParameters;

	public TypeReference[] interfaces;

	public TypeReference baseType;

	public bool IsFlagOne()
	{
		return (flags & 1) == 1;
	}

	public void SetFlagOne(bool value)
	{
		if (value)
		{
			flags |= 1;
		}
		else
		{
			flags &= -2;
		}
	}

	public bool IsFlagTwo()
	{
		return (flags & 2) == 2;
	}

	public void SetFlagTwo(bool value)
	{
		if (value)
		{
			flags |= 2;
		}
		else
		{
			flags &= -3;
		}
	}

	public TypeDefinition(string name)
		: base(name)
	{
	}
}
