internal sealed class PointerType : WrappedType
{
	public override int Kind
	{
		get
		{
			int result = 5;
			return result;
		}
	}

	public override bool IsPointer
	{
		get
		{
			bool result = true;
			return result;
		}
	}

	public PointerType(TypeReference type)
		: base(type)
	{
	}

	public override string Name => base.Name + "*";
}
