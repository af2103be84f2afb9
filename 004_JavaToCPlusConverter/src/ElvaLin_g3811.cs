using System.Collections.Generic;

/// <summary>
/// The type of a call argument or of a method parameter, as overload matching compares them.
/// </summary>
internal class ElvaLin_g3811
{
    // The type name without its type arguments and array suffix.
    public readonly string _g192;

    // The type as written in the declaration; "" for an argument whose type is only known from
    // its value (a literal), which is then matched by its basic type.
    public readonly string _g194;

    public readonly PrimitiveType ElvaLin_g556;

    // The type arguments ("<K, V>") and whether there are any.
    public readonly string ElvaLin_g551;
    public readonly bool _g552;

    // An array type.
    public readonly bool _g553;

    // An argument that fits a parameter with or without an array suffix (null).
    public readonly bool _g558;

    // The basic types that the overloads linked to this parameter take in its place.
    public readonly HashSet<PrimitiveType> _g555 = new HashSet<PrimitiveType>();

    public ElvaLin_g3811(string type, string declaredType, PrimitiveType basicType, bool fitsAnyArray = false)
    {
        string arraySuffix;
        TypeParser.SplitType(type, out _g192, out ElvaLin_g551, out arraySuffix);
        _g194 = declaredType;
        ElvaLin_g556 = basicType;
        _g552 = ElvaLin_g551.Length > 0;
        _g553 = arraySuffix.Length > 0;
        _g558 = fitsAnyArray;
    }
}
