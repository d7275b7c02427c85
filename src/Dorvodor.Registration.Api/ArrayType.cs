using System.Text;

internal sealed class ArrayType : WrappedType
{
	private int rank;

	private string rankSuffix;

	public int GetRank()
	{
		int result = rank;
		return result;
	}

	public override int Kind
	{
		get
		{
			int result = 4;
			return result;
		}
	}

	public override bool IsArray
	{
		get
		{
			bool result = true;
			return result;
		}
	}

	public ArrayType(TypeReference elementType, int rank)
		: base(elementType)
	{
		this.rank = rank;
	}

	public override string Name => base.Name + GetRankSuffix();

	private string GetRankSuffix()
	{
		if (rankSuffix == null)
		{
			StringBuilder sB_ = new StringBuilder();
			sB_.Append("[");
			for (int num = 0; num < rank; num++)
			{
				bool num2 = num < rank - 1;
				if (num2)
				{
					sB_.Append(",");
				}
			}
			sB_.Append("]");
			rankSuffix = sB_.ToString();
		}
		string result = rankSuffix;
		return result;
	}
}
