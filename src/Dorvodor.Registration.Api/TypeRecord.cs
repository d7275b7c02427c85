/*
 * Mutable record of integer position and size fields plus one target type reference.
 */
using System;

internal sealed class TypeRecord
{
	public int Offset;

	public int Size;

	public int Count;

	public int Position;

	public int Length;

	public TypeReference Target;

	public int Index;
}
