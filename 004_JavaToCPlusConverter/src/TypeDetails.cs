/// <summary>
/// The converted type name and type arguments of a declaration; both are "" when unknown.
/// </summary>
internal class TypeDetails
{
    public string TypeName { get; private set; }

    public string TypeArguments { get; private set; }

    public TypeDetails() : this("", "")
    {
    }

    public TypeDetails(string typeName, string typeArguments)
    {
        TypeName = typeName ?? "";
        TypeArguments = typeArguments ?? "";
    }
}
