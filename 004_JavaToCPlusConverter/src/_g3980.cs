using System.Collections.Generic;

/// <summary>
/// What is known about the types of the code being converted. The parser fills it.
/// </summary>
internal class _g3980
{
    public static readonly _g3980 _g3857 = new _g3980();

    // Each nested type name with the name of the type it is declared in.
    public readonly Dictionary<string, string> NestedTypes = new Dictionary<string, string>();

    // User types converted to C++ value types.
    public readonly HashSet<string> ValueTypes = new HashSet<string>();

    public bool _g2870(string typeName)
    {
        return ValueTypes.Contains(typeName);
    }

    public bool _g2892(string typeName)
    {
        return NestedTypes.ContainsKey(typeName);
    }

    // The classes and interfaces declared in the code being converted, by name.
    public readonly Dictionary<string, ElvaLin_g3921> Types = new Dictionary<string, ElvaLin_g3921>();

    /// <summary>
    /// The declared type of that name with that many type parameters, or null.
    /// </summary>
    public ElvaLin_g3921 _g2855(string typeName, int typeArgumentCount)
    {
        ElvaLin_g3921 type;
        if (Types.TryGetValue(typeName, out type) && type.TypeParameterCount == typeArgumentCount)
            return type;
        return null;
    }
}
