internal sealed class GenericInstanceType : WrappedType
{
	private string argumentsText;

	public TypeReference[] genericArguments;

	public override int Kind
	{
		get
		{
			int result = 2;
			return result;
		}
	}

	public override bool IsGenericInstance
	{
		get
		{
			bool result = true;
			return result;
		}
	}

	public bool HasArguments()
	{
		int num;
		if (genericArguments != null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		bool result = (uint)num <= 0u && genericArguments.Length != 0;
		return result;
	}

	public GenericInstanceType(TypeReference elementType)
		: base(elementType)
	{
	}

	public override string Name => base.Name + GetArgumentsText();

	private string GetArgumentsText()
	{
		bool flag = argumentsText == null;
		int num;
		if (flag)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((uint)num <= 0u)
		{
			argumentsText = ((!HasArguments()) ? "" : BuildArgumentList(genericArguments));
		}
		string result = argumentsText;
		return result;
	}
}
