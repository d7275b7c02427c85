/// <summary>
/// Names a generic instantiation as its element type's name followed by a bracketed list of
/// genericArguments. The suffix is built on the first read of Name and then cached, so arguments
/// set afterwards do not change the name; null or empty arguments give an empty suffix.
/// </summary>
internal sealed class GenericInstanceType : WrappedType
{
	private string argumentsText;

	public TypeReference[] genericArguments;

	public override int Kind
	{
		get
		{
			return 2;
		}
	}

	public override bool IsGenericInstance
	{
		get
		{
			return true;
		}
	}

	public bool HasArguments()
	{
		return genericArguments != null && genericArguments.Length != 0;
	}

	public GenericInstanceType(TypeReference elementType)
		: base(elementType)
	{
	}

	public override string Name => base.Name + GetArgumentsText();

	private string GetArgumentsText()
	{
		if (argumentsText == null)
		{
			argumentsText = !HasArguments() ? "" : BuildArgumentList(genericArguments);
		}
		return argumentsText;
	}
}
