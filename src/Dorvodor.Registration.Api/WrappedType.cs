using System;
using System.Diagnostics;

internal abstract class WrappedType : TypeReference
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TypeReference elementType;

	public TypeReference GetElementType()
	{
		return elementType;
	}

	public void SetElementType(TypeReference value)
	{
		elementType = value;
	}

	public override string Name
	{
		get
		{
			string result = GetElementType()?.Name;
			return result;
		}
	}

	public override bool HasElementType
	{
		get
		{
			bool result = true;
			return result;
		}
	}

	public override string FullName
	{
		get
		{
			bool flag = Scope == null;
			int num;
			if (flag)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			string result;
			if ((uint)num <= 0u)
			{
				result = Name;
			}
			else
			{
				result = Name + ", Version=" + Scope.GetName();
			}
			return result;
		}
	}

	public override TypeName Scope
	{
		get
		{
			TypeName result = GetElementType()?.Scope;
			return result;
		}
		set
		{
			GetElementType().Scope = value;
		}
	}

	internal WrappedType(TypeReference e)
	{
		SetElementType(e);
	}
}
