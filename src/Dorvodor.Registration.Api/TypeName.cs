internal sealed class TypeName
{
	private string name;

	public string GetName()
	{
		string result = name;
		return result;
	}

	public TypeName(string name)
	{
		this.name = name;
	}
}
