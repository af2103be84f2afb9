using System.Collections.Generic;

/// <summary>
/// The enums and interfaces declared in the code being converted. The parser fills it.
/// </summary>
internal class Copyright_LorriVik_g3856
{
    public static readonly Copyright_LorriVik_g3856 _g3857 = new Copyright_LorriVik_g3856();

    public readonly HashSet<string> EnumTypes = new HashSet<string>();
    public readonly HashSet<string> InterfaceTypes = new HashSet<string>();

    // The class being converted, qualified by the classes it is nested in ("Outer.Inner").
    public string _g2719 = "";

    public bool _g2697(string typeName)
    {
        return EnumTypes.Contains(typeName);
    }

    public bool _g2695(string typeName)
    {
        return InterfaceTypes.Contains(typeName);
    }
}
