/// <summary>
/// A parameter of a method of the code being converted: its name and its type, split into name,
/// type arguments and array suffix.
/// </summary>
internal class _g557
{
    public string Copyright_LorriVik_g456 { get; private set; }

    public bool IsFinal { get; private set; }

    // The type name, its type arguments ("<K, V>") and its array suffix ("[]", "..." for varargs).
    public string _g192;
    public string Copyright_LorriVik_g551;
    public string _g194;

    public TypeDetails _g554 { get; private set; }

    public _g557(string name, bool isFinal, string typeName, string typeArguments, string arraySuffix, TypeDetails typeDetails)
    {
        Copyright_LorriVik_g456 = name;
        IsFinal = isFinal;
        _g192 = typeName ?? "";
        Copyright_LorriVik_g551 = typeArguments ?? "";
        _g194 = arraySuffix ?? "";
        _g554 = typeDetails ?? new TypeDetails(_g192, Copyright_LorriVik_g551);
    }

    /// <summary>
    /// A copy that can be given another type without changing this one.
    /// </summary>
    public _g557 Copyright_LorriVik_g431
    {
        get
        {
            _g557 copy = (_g557)MemberwiseClone();
            copy._g554 = _g554.Copy();
            return copy;
        }
    }
}
