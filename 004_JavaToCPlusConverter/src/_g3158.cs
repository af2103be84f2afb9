/// <summary>
/// A type as declared (the original name and type arguments) and as converted, with what kind
/// of type it is.
/// </summary>
internal class _g3158
{
    // The converted type name and type arguments ("<K, V>").
    public string _g192 = "";
    public string _g3159 = "";

    // The type as the source declares it.
    public string ElvaLin_g3166 = "";
    public string _g3168 = "";

    // An array type: an element is the type without its array suffix.
    public bool _g3160;

    // A generic type: an element is its last type argument.
    public bool _g3164;

    // The number of type arguments.
    public int ElvaLin_g201;
}
