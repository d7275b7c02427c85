/*
 * Adds array shape to a wrapped element type: kind 4, and a name made of the element's name
 * followed by a rank suffix that is built once and cached.
 */
using System.Text;

internal sealed class ArrayType : WrappedType
{
	private int rank;

	private string rankSuffix;

	public int GetRank()
	{
		return rank;
	}

	public override int Kind
	{
		get
		{
			return 4;
		}
	}

	public override bool IsArray
	{
		get
		{
			return true;
		}
	}

	public ArrayType(TypeReference elementType, int rank)
		: base(elementType)
	{
		this.rank = rank;
	}

	public override string Name => base.Name + GetRankSuffix();

	/// <summary>
	/// Appends rank minus one commas between brackets, so rank 1 gives "[]", rank 2 gives "[,]" and
	/// rank 3 gives "[,,]"; rank 0 also gives "[]".
	/// </summary>
	private string GetRankSuffix()
	{
		if (rankSuffix == null)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("[");
			for (int index = 0; index < rank; index++)
			{
				if (index < rank - 1)
				{
					builder.Append(",");
				}
			}
			builder.Append("]");
			rankSuffix = builder.ToString();
		}
		return rankSuffix;
	}
}
