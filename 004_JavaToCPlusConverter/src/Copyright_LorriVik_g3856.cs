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

    // Its simple name and its type parameters ("<T>").
    public string ElvaLin_g571 = "";
    public string ElvaLin_g2701 = "";

    // The constant whose declaration is being converted; "" elsewhere.
    public string CurrentConstant = "";

    /// <summary>
    /// The type a name stands for in the class being converted: the class's own name with its
    /// type parameters ("Box" in Box&lt;T&gt; is "Box&lt;T&gt;"); "" for any other name.
    /// </summary>
    public string _g584(string typeName)
    {
        return typeName.Length > 0 && typeName == ElvaLin_g571 && ElvaLin_g2701.Length > 0 ? typeName + ElvaLin_g2701 : "";
    }

    public string _g2710()
    {
        return CurrentConstant;
    }

    public bool _g2697(string typeName)
    {
        return EnumTypes.Contains(typeName);
    }

    public bool _g2695(string typeName)
    {
        return InterfaceTypes.Contains(typeName);
    }
}
