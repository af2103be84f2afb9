using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A method or constructor of the code being converted: its name, the class it belongs to, its
/// type parameters and its parameters.
/// </summary>
internal class ConvertedMethodInfoBase
{
    public string Name { get; private set; }

    public bool IsConstructor { get; private set; }

    public bool IsStatic { get; private set; }

    // Declared outside any class (a global function of a snippet).
    public bool IsGlobal { get; private set; }

    // The class it is declared in, and that class qualified by the classes it is nested in.
    public string ClassName { get; private set; }
    public string QualifiedClassName;

    public bool IsPublic { get; private set; }

    public bool IsPrivate { get; private set; }

    public int StartLine { get; private set; }

    public int EndLine { get; private set; }

    public bool HasBody { get; private set; }

    // A method (not a constructor): it has a return type.
    public bool IsMethod
    {
        get { return !IsConstructor; }
    }

    // The type parameters ("T") and their bounds.
    public List<string> TypeParameters = new List<string>();
    public Dictionary<string, List<string>> TypeParameterBounds = new Dictionary<string, List<string>>();

    // The parameters, their modifiers and their default values.
    public List<ParameterInfo> Parameters;
    public List<string> ParameterModifiers = new List<string>();
    public List<string> ParameterDefaultValues = new List<string>();

    /// <summary>
    /// The number of parameters.
    /// </summary>
    public int ParameterCount
    {
        get { return Parameters == null ? 0 : Parameters.Count; }
    }

    /// <summary>
    /// The index of the last parameter, which takes a variable number of arguments when the
    /// signature says so.
    /// </summary>
    public int LastParameterIndex
    {
        get { return ParameterCount - 1; }
    }

    /// <summary>
    /// The signature the call finder and overload matching compare against.
    /// </summary>
    public DeclaredMember Signature { get; private set; }

    public ConvertedMethodInfoBase(string name, bool isConstructor, bool isStatic, bool isGlobal, string className, bool isPublic, bool isPrivate,
        bool isAbstract, int startLine, int endLine, List<ParameterInfo> parameters, bool hasBody)
    {
        Name = name;
        IsConstructor = isConstructor;
        IsStatic = isStatic;
        IsGlobal = isGlobal;
        ClassName = className ?? "";
        QualifiedClassName = "";
        IsPublic = isPublic;
        IsPrivate = isPrivate;
        StartLine = startLine;
        EndLine = endLine;
        Parameters = parameters;
        HasBody = hasBody && !isAbstract;
        bool isVarArgs = parameters != null && parameters.Count > 0 && parameters[parameters.Count - 1].ArraySuffix == "...";
        Signature = new DeclaredMethodOrField(name, startLine, endLine, isStatic, isVarArgs, parameters == null ? null :
            parameters.Select(p => new ArgumentOrParameterType(p.TypeName + p.TypeArguments, p.TypeName, BasicTypes.GetBasicType(p.TypeName))).ToList());
    }

    public ConvertedMethodInfoBase Copy
    {
        get { return (ConvertedMethodInfoBase)MemberwiseClone(); }
    }

    /// <summary>
    /// There is a return type.
    /// </summary>
    public virtual bool HasReturnType
    {
        get { return false; }
    }

    /// <summary>
    /// The return type as declared: its name, type arguments and array suffix.
    /// </summary>
    public virtual bool GetDeclaredReturnType(string text, bool flag, out string typeName, out string typeArguments, out string arraySuffix, bool option = false)
    {
        typeName = typeArguments = arraySuffix = "";
        return false;
    }

    /// <summary>
    /// The return type as converted: its name, type arguments and array suffix.
    /// </summary>
    public virtual bool GetConvertedReturnType(string text, out string typeName, out string typeArguments, out string arraySuffix, bool option = false)
    {
        typeName = typeArguments = arraySuffix = "";
        return false;
    }
}
