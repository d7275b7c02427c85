/// <summary>
/// Marks a wrapped type as a pointer, kind 5, named as the element's name plus "*".
/// </summary>
internal sealed class PointerType : WrappedType
{
	public override int Kind
	{
		get
		{
			return 5;
		}
	}

	public override bool IsPointer
	{
		get
		{
			return true;
		}
	}

	public PointerType(TypeReference type)
		: base(type)
	{
	}

	public override string Name => base.Name + "*";
}
