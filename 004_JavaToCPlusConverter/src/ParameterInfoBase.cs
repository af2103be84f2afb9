/// <summary>
/// A parameter of a method of the code being converted: its name and its type, split into name,
/// type arguments and array suffix.
/// </summary>
internal class ParameterInfoBase
{
    public string Name { get; private set; }

    public bool IsFinal { get; private set; }

    // The type name, its type arguments ("<K, V>") and its array suffix ("[]", "..." for varargs).
    public string TypeName;
    public string TypeArguments;
    public string ArraySuffix;

    public TypeDetails Details { get; private set; }

    public ParameterInfoBase(string name, bool isFinal, string typeName, string typeArguments, string arraySuffix, TypeDetails typeDetails)
    {
        Name = name;
        IsFinal = isFinal;
        TypeName = typeName ?? "";
        TypeArguments = typeArguments ?? "";
        ArraySuffix = arraySuffix ?? "";
        Details = typeDetails ?? new TypeDetails(TypeName, TypeArguments);
    }

    /// <summary>
    /// A copy that can be given another type without changing this one.
    /// </summary>
    public ParameterInfoBase Copy
    {
        get
        {
            ParameterInfoBase copy = (ParameterInfoBase)MemberwiseClone();
            copy.Details = Details.Copy();
            return copy;
        }
    }
}
