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
        IsTypeParameter = JavaToCPlusConverter.JavaLanguageObjectModel.JavaCodeModel.Current.TypeParameterNames.Contains(TypeName);
        IsUnknownOrWildcard = TypeName.Length == 0 || TypeName.StartsWith("?");
    }

    /// <summary>
    /// The type is a type parameter ("T"), known only where the generic type or method is used.
    /// </summary>
    public bool IsTypeParameter { get; private set; }

    /// <summary>
    /// The type is not known, or is a wildcard ("?").
    /// </summary>
    public bool IsUnknownOrWildcard { get; private set; }

    /// <summary>
    /// The type has been given for a use: it is no longer open.
    /// </summary>
    public void MarkResolved()
    {
        IsTypeParameter = false;
        IsUnknownOrWildcard = false;
    }

    public TypeDetails Copy()
    {
        return (TypeDetails)MemberwiseClone();
    }
}
