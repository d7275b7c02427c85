/// <summary>
/// Marks a wrapped type as passed by reference, kind 3, and names it as the element type's name
/// followed by "&amp;".
/// </summary>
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
			return 3;
		}
	}

	public override bool IsByRef
	{
		get
		{
			return true;
		}
	}

	public override string Name => base.Name + "&";

	internal static int MapValue(int value)
	{
		if (value == 90)
		{
			return -24;
		}
		return -1;
	}
}
