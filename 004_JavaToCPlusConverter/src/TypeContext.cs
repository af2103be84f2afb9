using System.Collections.Generic;

/// <summary>
/// The enums and interfaces declared in the code being converted. The parser fills it.
/// </summary>
internal class TypeContext
{
    public static readonly TypeContext Instance = new TypeContext();

    public readonly HashSet<string> EnumTypes = new HashSet<string>();
    public readonly HashSet<string> InterfaceTypes = new HashSet<string>();

    // The class being converted, qualified by the classes it is nested in ("Outer.Inner").
    public string QualifiedClassName = "";

    // Its simple name and its type parameters ("<T>").
    public string ClassName = "";
    public string ClassTypeParameters = "";

    // The constant whose declaration is being converted; "" elsewhere.
    public string CurrentConstant = "";

    /// <summary>
    /// The type a name stands for in the class being converted: the class's own name with its
    /// type parameters ("Box" in Box&lt;T&gt; is "Box&lt;T&gt;"); "" for any other name.
    /// </summary>
    public string GetOwnTypeWithParameters(string typeName)
    {
        return typeName.Length > 0 && typeName == ClassName && ClassTypeParameters.Length > 0 ? typeName + ClassTypeParameters : "";
    }

    public string GetCurrentConstant()
    {
        return CurrentConstant;
    }

    public bool IsEnumType(string typeName)
    {
        return EnumTypes.Contains(typeName);
    }

    public bool IsInterfaceType(string typeName)
    {
        return InterfaceTypes.Contains(typeName);
    }
}
