/// <summary>
/// A type as declared (the original name and type arguments) and as converted, with what kind
/// of type it is.
/// </summary>
internal class TypeExpressionData
{
    // The converted type name and type arguments ("<K, V>").
    public string ConvertedTypeName = "";
    public string ConvertedTypeArguments = "";

    // The type as the source declares it.
    public string OriginalTypeName = "";
    public string OriginalTypeArguments = "";

    // An array type: an element is the type without its array suffix.
    public bool IsArrayType;

    // A generic type: an element is its last type argument.
    public bool IsGenericType;

    // The number of type arguments.
    public int TypeArgumentCount;
}
