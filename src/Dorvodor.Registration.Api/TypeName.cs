/// <summary>
/// Wraps one scope name string, which is fixed at construction.
/// </summary>
internal sealed class TypeName
{
	private string name;

	public string GetName()
	{
		return name;
	}

	public TypeName(string name)
	{
		this.name = name;
	}
}
