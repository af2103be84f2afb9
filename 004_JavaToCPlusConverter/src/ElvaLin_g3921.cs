using System.Collections.Generic;

/// <summary>
/// A class or interface declared in the code being converted, with its methods and the types it
/// extends and implements.
/// </summary>
internal class ElvaLin_g3921
{
    public readonly string _g604;
    public readonly int TypeParameterCount;
    public readonly List<ElvaLin_g3901> ElvaLin_g621 = new List<ElvaLin_g3901>();

    // The base class (null for none) and the implemented interfaces.
    public _g195 _g613;
    public readonly List<_g195> _g614 = new List<_g195>();

    public ElvaLin_g3921(string name, int typeParameterCount)
    {
        _g604 = name;
        TypeParameterCount = typeParameterCount;
    }
}

/// <summary>
/// A type named as a base class or interface.
/// </summary>
internal class _g195
{
    public readonly string _g198;

    public _g195(string typeName)
    {
        _g198 = typeName;
    }
}
