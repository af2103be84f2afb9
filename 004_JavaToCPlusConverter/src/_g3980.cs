using System.Collections.Generic;
using System.Linq;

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

    // The methods, fields and constants of each type, by the type's qualified name.
    public readonly Dictionary<string, List<ElvaLin_g3901>> Methods = new Dictionary<string, List<ElvaLin_g3901>>();
    public readonly Dictionary<string, List<ElvaLin_g3901>> Fields = new Dictionary<string, List<ElvaLin_g3901>>();
    public readonly Dictionary<string, List<_g3925>> Constants = new Dictionary<string, List<_g3925>>();

    public ElvaLin_g3921 _g2855(string typeName)
    {
        ElvaLin_g3921 type;
        return Types.TryGetValue(typeName, out type) ? type : null;
    }

    public List<ElvaLin_g3901> _g2415(string typeKey)
    {
        List<ElvaLin_g3901> methods;
        return Methods.TryGetValue(typeKey, out methods) ? methods : null;
    }

    /// <summary>
    /// The names of the type's constants; false when it has none.
    /// </summary>
    public bool _g2417(string typeKey, out List<string> constantNames)
    {
        List<_g3925> constants;
        constantNames = Constants.TryGetValue(typeKey, out constants) ? constants.ConvertAll(c => c.ElvaLin_g456) : null;
        return constantNames != null && constantNames.Count > 0;
    }

    /// <summary>
    /// Adds the classes and interfaces the type extends and implements, and theirs in turn, that
    /// are declared in the code being converted. A type parameter of the type is no base type.
    /// </summary>
    public void _g2863(string typeKey, string typeParameters, HashSet<_g195> baseTypes)
    {
        ElvaLin_g3921 type = _g2855(TypeParser.GetLastNamePart(typeKey));
        if (type == null)
            return;
        List<_g195> direct = new List<_g195>(type._g614);
        if (type._g613 != null)
            direct.Insert(0, type._g613);
        foreach (_g195 baseType in direct)
        {
            if (_g2164Contains(typeParameters, baseType._g198) || baseTypes.Any(b => b._g198 == baseType._g198))
                continue;
            baseTypes.Add(baseType);
            _g2863(baseType._g198, "", baseTypes);
        }
    }

    private static bool _g2164Contains(string typeParameters, string name)
    {
        for (int i = 0; i < TypeArgumentHelper.CountTypeArguments(typeParameters); i++)
        {
            if (TypeArgumentHelper.GetTypeArgument(typeParameters, i).Split(' ')[0] == name)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when the arguments fit the parameters (a field or constant has none): as many of
    /// them, each of a type that converts to the parameter's.
    /// </summary>
    public bool _g2867(List<ElvaLin_g3811> arguments, List<ElvaLin_g3811> parameters)
    {
        int argumentCount = arguments == null ? 0 : arguments.Count;
        int parameterCount = parameters == null ? 0 : parameters.Count;
        if (argumentCount != parameterCount)
            return false;
        return argumentCount == 0 || !ParameterTypeMatcher.HasMismatchedArgument(parameters.ConvertAll(p => p._g194).ToArray(), parameterCount, new ElvaLin_g176("", 0, 0, false, false, parameters), arguments);
    }

    // A member of the class being converted (Copyright_LorriVik_g3856._g3857._g2719).
    private static bool FindMember<T>(Dictionary<string, List<T>> members, string name, out T member) where T : ElvaLin_g176
    {
        List<T> list;
        member = members.TryGetValue(Copyright_LorriVik_g3856._g3857._g2719, out list) ? list.FirstOrDefault(m => m.ElvaLin_g456 == name) : null;
        return member != null;
    }

    /// <summary>
    /// A method of the class being converted.
    /// </summary>
    public bool _g2893(string name, out ElvaLin_g3901 method)
    {
        return FindMember(Methods, name, out method);
    }

    public bool _g2893(string name)
    {
        return _g2893(name, out ElvaLin_g3901 method);
    }

    /// <summary>
    /// A field (not a constant) of the class being converted.
    /// </summary>
    public bool _g2894(string name, out ElvaLin_g3901 field)
    {
        return FindMember(Fields, name, out field);
    }

    public bool _g2894(string name)
    {
        return _g2894(name, out ElvaLin_g3901 field);
    }

    /// <summary>
    /// A constant of the class being converted.
    /// </summary>
    public bool _g2883(string name, out _g3925 constant)
    {
        return FindMember(Constants, name, out constant);
    }

    public bool _g2883(string name)
    {
        return _g2883(name, out _g3925 constant);
    }

    /// <summary>
    /// A constant inherited from a class or interface the class being converted extends or
    /// implements.
    /// </summary>
    public bool _g2884(string name, out _g3925 constant)
    {
        constant = null;
        HashSet<_g195> baseTypes = new HashSet<_g195>();
        _g2863(Copyright_LorriVik_g3856._g3857._g2719, Copyright_LorriVik_g3856._g3857.ElvaLin_g2701, baseTypes);
        foreach (_g195 baseType in baseTypes)
        {
            List<_g3925> constants;
            if (Constants.TryGetValue(baseType._g198, out constants))
            {
                constant = constants.FirstOrDefault(c => c.ElvaLin_g456 == name);
                if (constant != null)
                    return true;
            }
        }
        return false;
    }

    public bool _g2884(string name)
    {
        return _g2884(name, out _g3925 constant);
    }

    /// <summary>
    /// The qualifier is the class being converted itself.
    /// </summary>
    public bool _g2878(string qualifier)
    {
        return qualifier == Copyright_LorriVik_g3856._g3857.ElvaLin_g571 || qualifier == Copyright_LorriVik_g3856._g3857._g2719;
    }

    /// <summary>
    /// The qualifier is a class the class being converted extends, and that class declares the
    /// name: an inherited member is used unqualified.
    /// </summary>
    public bool _g2880(string name, string qualifier)
    {
        HashSet<_g195> baseTypes = new HashSet<_g195>();
        _g2863(Copyright_LorriVik_g3856._g3857._g2719, Copyright_LorriVik_g3856._g3857.ElvaLin_g2701, baseTypes);
        if (!baseTypes.Any(b => b._g198 == qualifier))
            return false;
        List<ElvaLin_g3901> members;
        List<_g3925> constants;
        return (Methods.TryGetValue(qualifier, out members) && members.Any(m => m.ElvaLin_g456 == name))
            || (Fields.TryGetValue(qualifier, out members) && members.Any(m => m.ElvaLin_g456 == name))
            || (Constants.TryGetValue(qualifier, out constants) && constants.Any(m => m.ElvaLin_g456 == name));
    }

    /// <summary>
    /// A method, field or constant of the class being converted.
    /// </summary>
    public bool _g2879(string name)
    {
        return _g2893(name) || _g2894(name) || _g2884(name);
    }

    /// <summary>
    /// A member of a generic class inherited from one of its bases is looked up in C++ only when
    /// reached through "this->": the bare name at index gets that prefix.
    /// </summary>
    public void _g3998(ref string code, int index, string context, bool isStatement)
    {
        Copyright_LorriVik_g3856 current = Copyright_LorriVik_g3856._g3857;
        if (current.ElvaLin_g2701.Length == 0 || index < 0 || index >= code.Length)
            return;
        char before = CodeText.PreviousNonSpaceChar(code, index - 1);
        if (before == '.' || before == '>' || before == ':')
            return;
        string name = IdentifierHelper.GetIdentifierAt(code, index).Split('.')[0];
        HashSet<_g195> baseTypes = new HashSet<_g195>();
        _g2863(current._g2719, current.ElvaLin_g2701, baseTypes);
        if (name.Length > 0 && baseTypes.Any(b => _g2880(name, b._g198)))
            code = code.Insert(index, Keywords.This + "->");
    }

    /// <summary>
    /// The declared class or interface of that name with that many type parameters.
    /// </summary>
    public bool _g2857(string typeName, int typeArgumentCount, out ElvaLin_g3921 type)
    {
        type = _g2855(typeName, typeArgumentCount);
        return type != null;
    }

    // The methods of each class (by type name) as the call conversion knows them.
    public readonly Dictionary<string, List<ConvertedMethodInfo>> MethodInfos = new Dictionary<string, List<ConvertedMethodInfo>>();

    public List<ConvertedMethodInfo> _g4000(string typeName)
    {
        List<ConvertedMethodInfo> methods;
        return MethodInfos.TryGetValue(typeName, out methods) ? methods : new List<ConvertedMethodInfo>();
    }

    // Names the converted code defines as preprocessor macros; Java code declares none.
    public readonly HashSet<string> MacroNames = new HashSet<string>();

    public bool IsMacroName(string name)
    {
        return MacroNames.Contains(name);
    }

    /// <summary>
    /// Forgets the members of an earlier conversion.
    /// </summary>
    public void ClearMembers()
    {
        Types.Clear();
        Methods.Clear();
        Fields.Clear();
        Constants.Clear();
        MethodInfos.Clear();
    }
}
