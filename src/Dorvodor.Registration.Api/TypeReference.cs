using System;
using System.Text;

internal class TypeReference : MetadataEntity
{
	private TypeName scope;

	private string fullName;

	public TypeReference[] nestedTypes;

	public virtual int Kind
	{
		get
		{
			int result = 0;
			return result;
		}
	}

	public bool HasTypeArguments()
	{
		int num;
		if (nestedTypes != null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		bool result = (uint)num <= 0u && nestedTypes.Length != 0;
		return result;
	}

	public virtual bool HasElementType
	{
		get
		{
			bool result = false;
			return result;
		}
	}

	public virtual bool IsArray
	{
		get
		{
			bool result = false;
			return result;
		}
	}

	public virtual bool IsGenericInstance
	{
		get
		{
			bool result = false;
			return result;
		}
	}

	public virtual bool IsPointer
	{
		get
		{
			bool result = false;
			return result;
		}
	}

	public virtual bool IsGenericParameter
	{
		get
		{
			bool result = false;
			return result;
		}
	}

	public virtual bool IsByRef
	{
		get
		{
			bool result = false;
			return result;
		}
	}

	public virtual bool IsIndexed
	{
		get
		{
			bool result = false;
			return result;
		}
	}

	public virtual TypeName Scope
	{
		get
		{
			TypeName result = scope;
			return result;
		}
		set
		{
			scope = value;
		}
	}

	public override string Name => base.Name;

	public virtual string FullName
	{
		get
		{
			bool flag = fullName == null;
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
				bool flag2 = Scope == null;
				if (flag2)
				{
					fullName = base.Name;
				}
				else
				{
					fullName = base.Name + ", Version=" + Scope.GetName();
				}
			}
			string result = fullName;
			return result;
		}
	}

	public TypeReference()
	{
	}

	public TypeReference(string name)
		: base(name)
	{
	}

	protected string BuildArgumentList(TypeReference[] types)
	{
		StringBuilder sB_ = new StringBuilder();
		sB_.Append("[");
		for (int num = 0; num < types.Length; num++)
		{
			TypeReference typeReference = types[num];
			bool num2 = num > 0;
			if (num2)
			{
				sB_.Append(", ");
			}
			sB_.Append("[");
			if (typeReference != null)
			{
				sB_.Append(typeReference.FullName);
			}
			sB_.Append("]");
		}
		sB_.Append("]");
		string result = sB_.ToString();
		return result;
	}
}
