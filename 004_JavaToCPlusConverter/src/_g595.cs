using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A method or constructor of the code being converted: its name, the class it belongs to, its
/// type parameters and its parameters.
/// </summary>
internal class _g595
{
    public string Copyright_LorriVik_g456 { get; private set; }

    public bool _g178 { get; private set; }

    public bool _g180 { get; private set; }

    // Declared outside any class (a global function of a snippet).
    public bool Copyright_LorriVik_g586 { get; private set; }

    // The class it is declared in, and that class qualified by the classes it is nested in.
    public string _g273 { get; private set; }
    public string _g279;

    public bool IsPublic { get; private set; }

    public bool IsPrivate { get; private set; }

    public int StartLine { get; private set; }

    public int EndLine { get; private set; }

    public bool HasBody { get; private set; }

    // A method (not a constructor): it has a return type.
    public bool _g177
    {
        get { return !_g178; }
    }

    // The type parameters ("T") and their bounds.
    public List<string> _g588 = new List<string>();
    public Dictionary<string, List<string>> _g589 = new Dictionary<string, List<string>>();

    // The parameters, their modifiers and their default values.
    public List<ParameterInfo> _g597;
    public List<string> _g598 = new List<string>();
    public List<string> _g599 = new List<string>();

    /// <summary>
    /// The number of parameters.
    /// </summary>
    public int Copyright_LorriVik_g596
    {
        get { return _g597 == null ? 0 : _g597.Count; }
    }

    /// <summary>
    /// The index of the last parameter, which takes a variable number of arguments when the
    /// signature says so.
    /// </summary>
    public int _g183
    {
        get { return Copyright_LorriVik_g596 - 1; }
    }

    /// <summary>
    /// The signature the call finder and overload matching compare against.
    /// </summary>
    public ElvaLin_g176 _g600 { get; private set; }

    public _g595(string name, bool isConstructor, bool isStatic, bool isGlobal, string className, bool isPublic, bool isPrivate,
        bool isAbstract, int startLine, int endLine, List<ParameterInfo> parameters, bool hasBody)
    {
        Copyright_LorriVik_g456 = name;
        _g178 = isConstructor;
        _g180 = isStatic;
        Copyright_LorriVik_g586 = isGlobal;
        _g273 = className ?? "";
        _g279 = "";
        IsPublic = isPublic;
        IsPrivate = isPrivate;
        StartLine = startLine;
        EndLine = endLine;
        _g597 = parameters;
        HasBody = hasBody && !isAbstract;
        bool isVarArgs = parameters != null && parameters.Count > 0 && parameters[parameters.Count - 1]._g194 == "...";
        _g600 = new ElvaLin_g3901(name, startLine, endLine, isStatic, isVarArgs, parameters == null ? null :
            parameters.Select(p => new ElvaLin_g3811(p._g192 + p.Copyright_LorriVik_g551, p._g192, BasicTypes.GetBasicType(p._g192))).ToList());
    }

    public _g595 Copyright_LorriVik_g431
    {
        get { return (_g595)MemberwiseClone(); }
    }

    /// <summary>
    /// There is a return type.
    /// </summary>
    public virtual bool Copyright_LorriVik_g601
    {
        get { return false; }
    }

    /// <summary>
    /// The return type as declared: its name, type arguments and array suffix.
    /// </summary>
    public virtual bool Copyright_LorriVik_g546(string text, bool flag, out string typeName, out string typeArguments, out string arraySuffix, bool option = false)
    {
        typeName = typeArguments = arraySuffix = "";
        return false;
    }

    /// <summary>
    /// The return type as converted: its name, type arguments and array suffix.
    /// </summary>
    public virtual bool _g590(string text, out string typeName, out string typeArguments, out string arraySuffix, bool option = false)
    {
        typeName = typeArguments = arraySuffix = "";
        return false;
    }
}
