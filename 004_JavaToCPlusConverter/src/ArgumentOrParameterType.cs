using System.Collections.Generic;

/// <summary>
/// The type of a call argument or of a method parameter, as overload matching compares them.
/// </summary>
internal class ArgumentOrParameterType
{
    // The type name without its type arguments and array suffix.
    public readonly string TypeName;

    // The type as written in the declaration; "" for an argument whose type is only known from
    // its value (a literal), which is then matched by its basic type.
    public readonly string DeclaredType;

    public readonly PrimitiveType BasicType;

    // The type arguments ("<K, V>") and whether there are any.
    public readonly string TypeArguments;
    public readonly bool HasTypeArguments;

    // An array type.
    public readonly bool IsArray;

    // An argument that fits a parameter with or without an array suffix (null).
    public readonly bool FitsAnyArray;

    // The basic types that the overloads linked to this parameter take in its place.
    public readonly HashSet<PrimitiveType> OtherOverloadBasicTypes = new HashSet<PrimitiveType>();

    public ArgumentOrParameterType(string type, string declaredType, PrimitiveType basicType, bool fitsAnyArray = false)
    {
        string arraySuffix;
        TypeParser.SplitType(type, out TypeName, out TypeArguments, out arraySuffix);
        DeclaredType = declaredType;
        BasicType = basicType;
        HasTypeArguments = TypeArguments.Length > 0;
        IsArray = arraySuffix.Length > 0;
        FitsAnyArray = fitsAnyArray;
    }
}
