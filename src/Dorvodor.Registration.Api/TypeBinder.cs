/*
 * Reflection binder that picks members only by exact type matches and never by conversions. The
 * constructors fix an optional expected return type and optional generic arguments. A non-empty
 * argument array switches the binder to generic mode, where only generic method definitions are
 * considered. Each selection method scans candidates in order and returns the first match, or null
 * when none fits.
 */
using System;
using System.Reflection;
using System.Globalization;

internal sealed class TypeBinder : Binder
{
	private Type returnType;

	private Type[] genericArguments;

	private bool isGeneric;

	public TypeBinder()
	{
	}

	public TypeBinder(Type returnType)
	{
		this.returnType = returnType;
	}

	public TypeBinder(Type returnType, Type[] genericArguments)
	{
		this.returnType = returnType;
		this.genericArguments = genericArguments;
		// Null and empty argument arrays both leave the binder in non-generic mode.
		isGeneric = genericArguments != null && genericArguments.Length != 0;
	}

	public override FieldInfo BindToField(BindingFlags bindingAttr, FieldInfo[] match, object value, CultureInfo culture)
	{
		for (int index = 0; index < match.Length; index++)
		{
			FieldInfo fieldInfo = match[index];
			// A null value matches any field whose type is a reference type or Nullable<T>.
			// Otherwise the field type must equal the value's runtime type exactly, so an int
			// value matches neither a long field nor an object field.
			if (value == null ? AcceptsNull(fieldInfo.FieldType) : fieldInfo.FieldType.Equals(value.GetType()))
			{
				return fieldInfo;
			}
		}
		return null;
	}

	public override MethodBase BindToMethod(BindingFlags bindingAttr, MethodBase[] match, ref object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] names, out object state)
	{
		state = null;
		for (int index = 0; index < match.Length; index++)
		{
			MethodBase methodBase = match[index];
			// In non-generic mode generic definitions are skipped, and in generic mode only
			// generic definitions are kept.
			if (isGeneric != methodBase.IsGenericMethodDefinition)
			{
				continue;
			}
			ParameterInfo[] parameters = methodBase.GetParameters();
			// Unlike SelectMethod, this compares parameters of the candidate as it stands: it
			// neither closes generic definitions nor checks the return type.
			if (ParametersMatch(parameters, args))
			{
				return methodBase;
			}
		}
		return null;
	}

	public override object ChangeType(object value, Type type, CultureInfo culture)
	{
		try
		{
			// Only InvalidCastException becomes null; other failures from Convert.ChangeType, such
			// as FormatException or OverflowException, propagate to the caller.
			return Convert.ChangeType(value, type);
		}
		catch (InvalidCastException)
		{
			return null;
		}
	}

	/// <summary>
	/// Binding never reorders arguments, so there is nothing to restore and state stays null.
	/// </summary>
	public override void ReorderArgumentArray(ref object[] args, object state)
	{
	}

	public override MethodBase SelectMethod(BindingFlags bindingAttr, MethodBase[] match, Type[] types, ParameterModifier[] modifiers)
	{
		MethodBase result = null;
		for (int index = 0; index < match.Length; index++)
		{
			MethodBase methodBase = match[index];
			if (isGeneric != methodBase.IsGenericMethodDefinition)
			{
				continue;
			}
			if (isGeneric)
			{
				Type[] arguments = methodBase.GetGenericArguments();
				// The arity check runs first, so MakeGenericMethod is only tried on definitions
				// with exactly as many type parameters as supplied arguments; with two arguments,
				// a one-parameter definition is skipped.
				if (arguments.Length != genericArguments.Length)
				{
					continue;
				}
			}
			if (methodBase is MethodInfo methodInfo)
			{
				if (isGeneric)
				{
					try
					{
						// Closing can still throw, for example when an argument breaks a
						// constraint; such candidates are skipped and not rethrown.
						methodBase = methodInfo = methodInfo.MakeGenericMethod(genericArguments);
					}
					catch (Exception)
					{
						continue;
					}
				}
				// Compared after closing, so a declared return type of T is checked as the
				// supplied argument. Constructors are not MethodInfo and skip this check.
				if (returnType != null && !methodInfo.ReturnType.Equals(returnType))
				{
					continue;
				}
			}
			ParameterInfo[] parameters = methodBase.GetParameters();
			if (!ParametersMatch(parameters, types))
			{
				continue;
			}
			result = methodBase;
			break;
		}
		return result;
	}

	public override PropertyInfo SelectProperty(BindingFlags bindingAttr, PropertyInfo[] match, Type returnType, Type[] indexes, ParameterModifier[] modifiers)
	{
		for (int index = 0; index < match.Length; index++)
		{
			PropertyInfo propertyInfo = match[index];
			// The property type must equal the requested returnType exactly, and the index
			// parameter types must match the given types one for one.
			if (propertyInfo.PropertyType.Equals(returnType) && ParametersMatch(propertyInfo.GetIndexParameters(), indexes))
			{
				return propertyInfo;
			}
		}
		return null;
	}

	private bool ParametersMatch(ParameterInfo[] parameters, object[] args)
	{
		if (parameters.Length != args.Length)
		{
			return false;
		}
		for (int index = 0; index < parameters.Length; index++)
		{
			// After the counts agree, a null argument fits any reference or Nullable<T> parameter;
			// any other argument needs an exact runtime type match.
			if (args[index] == null ? !AcceptsNull(parameters[index].ParameterType) : !parameters[index].ParameterType.Equals(args[index].GetType()))
			{
				return false;
			}
		}
		return true;
	}

	private static bool ParametersMatch(ParameterInfo[] parameters, Type[] types)
	{
		if (parameters.Length != types.Length)
		{
			return false;
		}
		for (int index = 0; index < parameters.Length; index++)
		{
			// Exact equality only: a string type does not fit an object parameter.
			if (!parameters[index].ParameterType.Equals(types[index]))
			{
				return false;
			}
		}
		return true;
	}

	private static bool AcceptsNull(Type type)
	{
		// True for classes, interfaces and Nullable<T>; false for other structs such as int.
		return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
	}
}
