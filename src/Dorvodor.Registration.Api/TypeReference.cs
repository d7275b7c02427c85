/*
 * Base type reference with kind 0, where every shape flag defaults to false and subclasses
 * override only the flags that apply. FullName joins the name with the scope's name.
 * BuildArgumentList formats type lists for the names of generic instances.
 */
using System;
using System.Text;

internal class TypeReference : MetadataEntity
{
	private TypeName scope;

	/// <summary>
	/// Cache for FullName: once set, later changes to the name or scope are not reflected.
	/// </summary>
	private string fullName;

	public TypeReference[] nestedTypes;

	public virtual int Kind
	{
		get
		{
			return 0;
		}
	}

	public bool HasTypeArguments()
	{
		return nestedTypes != null && nestedTypes.Length != 0;
	}

	public virtual bool HasElementType
	{
		get
		{
			return false;
		}
	}

	public virtual bool IsArray
	{
		get
		{
			return false;
		}
	}

	public virtual bool IsGenericInstance
	{
		get
		{
			return false;
		}
	}

	public virtual bool IsPointer
	{
		get
		{
			return false;
		}
	}

	public virtual bool IsGenericParameter
	{
		get
		{
			return false;
		}
	}

	public virtual bool IsByRef
	{
		get
		{
			return false;
		}
	}

	public virtual bool IsIndexed
	{
		get
		{
			return false;
		}
	}

	public virtual TypeName Scope
	{
		get
		{
			return scope;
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
			if (fullName == null)
			{
				if (Scope == null)
				{
					fullName = base.Name;
				}
				else
				{
					// For example, name "List" with scope name "X" gives "List, Version=X".
					fullName = base.Name + ", Version=" + Scope.GetName();
				}
			}
			return fullName;
		}
	}

	public TypeReference()
	{
	}

	public TypeReference(string name)
		: base(name)
	{
	}

	/// <summary>
	/// Each entry is bracketed and the entries are comma-separated inside outer brackets. For
	/// example, types A and B give "[[A], [B]]". A null entry contributes "[]", and an empty array
	/// gives "[]". Entries use FullName, so their scope names appear too.
	/// </summary>
	protected string BuildArgumentList(TypeReference[] types)
	{
		StringBuilder builder = new StringBuilder();
		builder.Append("[");
		for (int index = 0; index < types.Length; index++)
		{
			TypeReference typeReference = types[index];
			if (index > 0)
			{
				builder.Append(", ");
			}
			builder.Append("[");
			if (typeReference != null)
			{
				builder.Append(typeReference.FullName);
			}
			builder.Append("]");
		}
		builder.Append("]");
		return builder.ToString();
	}
}
