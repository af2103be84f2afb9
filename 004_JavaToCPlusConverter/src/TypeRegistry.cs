using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What is known about the types of the code being converted. The parser fills it.
/// </summary>
internal class TypeRegistry
{
    public static readonly TypeRegistry Instance = new TypeRegistry();

    // Each nested type name with the name of the type it is declared in.
    public readonly Dictionary<string, string> NestedTypes = new Dictionary<string, string>();

    // User types converted to C++ value types.
    public readonly HashSet<string> ValueTypes = new HashSet<string>();

    public bool IsValueType(string typeName)
    {
        return ValueTypes.Contains(typeName);
    }

    public bool IsNestedType(string typeName)
    {
        return NestedTypes.ContainsKey(typeName);
    }

    // The classes and interfaces declared in the code being converted, by name.
    public readonly Dictionary<string, ClassDeclaration> Types = new Dictionary<string, ClassDeclaration>();

    /// <summary>
    /// The declared type of that name with that many type parameters, or null.
    /// </summary>
    public ClassDeclaration FindType(string typeName, int typeArgumentCount)
    {
        ClassDeclaration type;
        if (Types.TryGetValue(typeName, out type) && type.TypeParameterCount == typeArgumentCount)
            return type;
        return null;
    }

    // The methods, fields and constants of each type, by the type's qualified name.
    public readonly Dictionary<string, List<DeclaredMethodOrField>> Methods = new Dictionary<string, List<DeclaredMethodOrField>>();
    public readonly Dictionary<string, List<DeclaredMethodOrField>> Fields = new Dictionary<string, List<DeclaredMethodOrField>>();
    public readonly Dictionary<string, List<DeclaredConstant>> Constants = new Dictionary<string, List<DeclaredConstant>>();

    public ClassDeclaration FindType(string typeName)
    {
        ClassDeclaration type;
        return Types.TryGetValue(typeName, out type) ? type : null;
    }

    public List<DeclaredMethodOrField> FindMethods(string typeKey)
    {
        List<DeclaredMethodOrField> methods;
        return Methods.TryGetValue(typeKey, out methods) ? methods : null;
    }

    /// <summary>
    /// The names of the type's constants; false when it has none.
    /// </summary>
    public bool TryGetConstantNames(string typeKey, out List<string> constantNames)
    {
        List<DeclaredConstant> constants;
        constantNames = Constants.TryGetValue(typeKey, out constants) ? constants.ConvertAll(c => c.Name) : null;
        return constantNames != null && constantNames.Count > 0;
    }

    /// <summary>
    /// Adds the classes and interfaces the type extends and implements, and theirs in turn, that
    /// are declared in the code being converted. A type parameter of the type is no base type.
    /// </summary>
    public void CollectBaseTypes(string typeKey, string typeParameters, HashSet<BaseTypeReference> baseTypes)
    {
        ClassDeclaration type = FindType(TypeParser.GetLastNamePart(typeKey));
        if (type == null)
            return;
        List<BaseTypeReference> direct = new List<BaseTypeReference>(type.Interfaces);
        if (type.BaseClass != null)
            direct.Insert(0, type.BaseClass);
        foreach (BaseTypeReference baseType in direct)
        {
            if (TypeParametersContain(typeParameters, baseType.TypeName) || baseTypes.Any(b => b.TypeName == baseType.TypeName))
                continue;
            baseTypes.Add(baseType);
            CollectBaseTypes(baseType.TypeName, "", baseTypes);
        }
    }

    private static bool TypeParametersContain(string typeParameters, string name)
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
    public bool ArgumentsFit(List<ArgumentOrParameterType> arguments, List<ArgumentOrParameterType> parameters)
    {
        int argumentCount = arguments == null ? 0 : arguments.Count;
        int parameterCount = parameters == null ? 0 : parameters.Count;
        if (argumentCount != parameterCount)
            return false;
        return argumentCount == 0 || !ParameterTypeMatcher.HasMismatchedArgument(parameters.ConvertAll(p => p.DeclaredType).ToArray(), parameterCount, new DeclaredMember("", 0, 0, false, false, parameters), arguments);
    }

    // A member of the class being converted (TypeContext.Instance.QualifiedClassName).
    private static bool FindMember<T>(Dictionary<string, List<T>> members, string name, out T member) where T : DeclaredMember
    {
        List<T> list;
        member = members.TryGetValue(TypeContext.Instance.QualifiedClassName, out list) ? list.FirstOrDefault(m => m.Name == name) : null;
        return member != null;
    }

    /// <summary>
    /// A method of the class being converted.
    /// </summary>
    public bool HasMethod(string name, out DeclaredMethodOrField method)
    {
        return FindMember(Methods, name, out method);
    }

    public bool HasMethod(string name)
    {
        return HasMethod(name, out DeclaredMethodOrField method);
    }

    /// <summary>
    /// A field (not a constant) of the class being converted.
    /// </summary>
    public bool HasField(string name, out DeclaredMethodOrField field)
    {
        return FindMember(Fields, name, out field);
    }

    public bool HasField(string name)
    {
        return HasField(name, out DeclaredMethodOrField field);
    }

    /// <summary>
    /// A constant of the class being converted.
    /// </summary>
    public bool HasConstant(string name, out DeclaredConstant constant)
    {
        return FindMember(Constants, name, out constant);
    }

    public bool HasConstant(string name)
    {
        return HasConstant(name, out DeclaredConstant constant);
    }

    /// <summary>
    /// A constant inherited from a class or interface the class being converted extends or
    /// implements.
    /// </summary>
    public bool HasInheritedConstant(string name, out DeclaredConstant constant)
    {
        constant = null;
        HashSet<BaseTypeReference> baseTypes = new HashSet<BaseTypeReference>();
        CollectBaseTypes(TypeContext.Instance.QualifiedClassName, TypeContext.Instance.ClassTypeParameters, baseTypes);
        foreach (BaseTypeReference baseType in baseTypes)
        {
            List<DeclaredConstant> constants;
            if (Constants.TryGetValue(baseType.TypeName, out constants))
            {
                constant = constants.FirstOrDefault(c => c.Name == name);
                if (constant != null)
                    return true;
            }
        }
        return false;
    }

    public bool HasInheritedConstant(string name)
    {
        return HasInheritedConstant(name, out DeclaredConstant constant);
    }

    /// <summary>
    /// The qualifier is the class being converted itself.
    /// </summary>
    public bool IsCurrentClass(string qualifier)
    {
        return qualifier == TypeContext.Instance.ClassName || qualifier == TypeContext.Instance.QualifiedClassName;
    }

    /// <summary>
    /// The qualifier is a class the class being converted extends, and that class declares the
    /// name: an inherited member is used unqualified.
    /// </summary>
    public bool IsBaseTypeMember(string name, string qualifier)
    {
        HashSet<BaseTypeReference> baseTypes = new HashSet<BaseTypeReference>();
        CollectBaseTypes(TypeContext.Instance.QualifiedClassName, TypeContext.Instance.ClassTypeParameters, baseTypes);
        if (!baseTypes.Any(b => b.TypeName == qualifier))
            return false;
        List<DeclaredMethodOrField> members;
        List<DeclaredConstant> constants;
        return (Methods.TryGetValue(qualifier, out members) && members.Any(m => m.Name == name))
            || (Fields.TryGetValue(qualifier, out members) && members.Any(m => m.Name == name))
            || (Constants.TryGetValue(qualifier, out constants) && constants.Any(m => m.Name == name));
    }

    /// <summary>
    /// A method, field or constant of the class being converted.
    /// </summary>
    public bool HasMember(string name)
    {
        return HasMethod(name) || HasField(name) || HasInheritedConstant(name);
    }

    /// <summary>
    /// A member of a generic class inherited from one of its bases is looked up in C++ only when
    /// reached through "this->": the bare name at index gets that prefix.
    /// </summary>
    public void AddThisToInheritedMember(ref string code, int index, string context, bool isStatement)
    {
        TypeContext current = TypeContext.Instance;
        if (current.ClassTypeParameters.Length == 0 || index < 0 || index >= code.Length)
            return;
        char before = CodeText.PreviousNonSpaceChar(code, index - 1);
        if (before == '.' || before == '>' || before == ':')
            return;
        string name = IdentifierHelper.GetIdentifierAt(code, index).Split('.')[0];
        HashSet<BaseTypeReference> baseTypes = new HashSet<BaseTypeReference>();
        CollectBaseTypes(current.QualifiedClassName, current.ClassTypeParameters, baseTypes);
        if (name.Length > 0 && baseTypes.Any(b => IsBaseTypeMember(name, b.TypeName)))
            code = code.Insert(index, Keywords.This + "->");
    }

    /// <summary>
    /// The declared class or interface of that name with that many type parameters.
    /// </summary>
    public bool TryFindType(string typeName, int typeArgumentCount, out ClassDeclaration type)
    {
        type = FindType(typeName, typeArgumentCount);
        return type != null;
    }

    // The methods of each class (by type name) as the call conversion knows them.
    public readonly Dictionary<string, List<ConvertedMethodInfo>> MethodInfos = new Dictionary<string, List<ConvertedMethodInfo>>();

    public List<ConvertedMethodInfo> GetMethodInfos(string typeName)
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
