/*
 * Base for types built on an element type, taking both name and scope from that element.
 * Subclasses append their own suffix to Name. Here FullName is recomputed on every read rather
 * than cached.
 */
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
			// Null when no element type is set.
			return GetElementType()?.Name;
		}
	}

	public override bool HasElementType
	{
		get
		{
			return true;
		}
	}

	public override string FullName
	{
		get
		{
			string result;
			if (Scope == null)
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
			return GetElementType()?.Scope;
		}
		set
		{
			// Writes through to the element type, so every wrapper sharing that element sees the
			// new scope. With no element type set, this throws NullReferenceException.
			GetElementType().Scope = value;
		}
	}

	internal WrappedType(TypeReference e)
	{
		SetElementType(e);
	}
}
