internal sealed class ByRefType : WrappedType
{
	public ByRefType(TypeReference type)
		: base(type)
	{
	}

	public override int Kind
	{
		get
		{
			int result = 3;
			return result;
		}
	}

	public override bool IsByRef
	{
		get
		{
			bool result = true;
			return result;
		}
	}

	public override string Name => base.Name + "&";

	internal static int MapValue(int value)
	{
		int num = value;
		if (num == 90)
		{
			return -24;
		}
		return -1;
	}
}
