internal class TypeDefinition : MetadataEntity
{
	public int flags;

	public TypeReference[] genericParameters;

	public TypeReference[] interfaces;

	public TypeReference baseType;

	public bool IsFlagOne()
	{
		bool result = (flags & 1) == 1;
		return result;
	}

	public void SetFlagOne(bool value)
	{
		bool flag = value;
		if (flag)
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
		bool result = (flags & 2) == 2;
		return result;
	}

	public void SetFlagTwo(bool value)
	{
		bool flag = value;
		if (flag)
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
