using System.Collections.Generic;

/// <summary>
/// The user's type replacement rules (original type to replacement type), kept in the options file.
/// </summary>
internal static class TypeReplacements
{
    private static readonly Dictionary<string, string> replacements = new Dictionary<string, string>();

    public static void Clear()
    {
        replacements.Clear();
    }

    public static void Add(string originalType, string replacementType)
    {
        replacements[originalType] = replacementType;
    }

    /// <summary>
    /// Tidies both names as read from the file: surrounding white space is dropped.
    /// </summary>
    public static void TrimNames(ref string originalType, ref string replacementType)
    {
        originalType = originalType.Trim();
        replacementType = replacementType.Trim();
    }

    public static IEnumerable<string> OriginalTypes
    {
        get { return replacements.Keys; }
    }

    public static string GetReplacementType(string originalType)
    {
        string replacementType;
        return replacements.TryGetValue(originalType, out replacementType) ? replacementType : "";
    }

    /// <summary>
    /// The original types that rules replace by this type (with or without its type arguments).
    /// </summary>
    public static List<string> GetOriginalTypesReplacedBy(string baseTypeName, string typeArguments)
    {
        List<string> originals = new List<string>();
        foreach (KeyValuePair<string, string> replacement in replacements)
        {
            if (replacement.Value == baseTypeName + typeArguments || replacement.Value == baseTypeName)
                originals.Add(replacement.Key);
        }
        return originals;
    }

    /// <summary>
    /// Applies every rule to code, whole words only; literals are left alone unless
    /// includeStringLiterals is set.
    /// </summary>
    public static void Apply(ref string code, bool includeStringLiterals)
    {
        foreach (KeyValuePair<string, string> replacement in replacements)
        {
            code = CodeText.ReplaceWord(code, replacement.Key, replacement.Value, !includeStringLiterals);
        }
    }
}

/// <summary>
/// The member replacement rules that belong to each replaced type.
/// </summary>
internal static class MemberReplacements
{
    private static readonly Dictionary<string, List<MemberReplacementRule>> replacements = new Dictionary<string, List<MemberReplacementRule>>();

    public static void Clear()
    {
        replacements.Clear();
    }

    public static void Add(string originalType, MemberReplacementRule member)
    {
        if (!replacements.ContainsKey(originalType))
            replacements.Add(originalType, new List<MemberReplacementRule>());

        replacements[originalType].Add(member);
    }

    /// <summary>
    /// The member rules of a type: those given for it with these type arguments, else those
    /// given for its name alone.
    /// </summary>
    public static List<MemberReplacementRule> GetForType(string typeName, string typeArguments, BaseTypeReference context)
    {
        List<MemberReplacementRule> members;
        if (typeArguments.Length > 0 && replacements.TryGetValue(typeName + typeArguments, out members))
            return new List<MemberReplacementRule>(members);
        return replacements.TryGetValue(typeName, out members) ? new List<MemberReplacementRule>(members) : new List<MemberReplacementRule>();
    }

    public static IReadOnlyDictionary<string, List<MemberReplacementRule>> ByOriginalType
    {
        get { return replacements; }
    }
}

/// <summary>
/// One member replacement rule: the original member and what it becomes.
/// </summary>
internal class MemberReplacementRule
{
    public readonly string OriginalName;
    public readonly bool OriginalIsInstance;
    public readonly bool OriginalIsMethod;
    public readonly bool OriginalIsConstructor;
    public readonly int OriginalArgumentCount;
    public readonly string ReplacementName;
    public readonly bool ReplacementIsInstance;
    public readonly bool ReplacementIsMethod;
    public readonly bool ReplacementIsConstructor;
    public readonly string ReplacementClass;
    public readonly int ArgumentBecomingInstance;
    public readonly bool IncludeCommentedOriginal;
    public readonly string ReplacementArgumentList;

    public MemberReplacementRule(string name, bool instance, bool method, bool constructor, int argumentCount, string replacementName, bool replacementInstance, bool replacementMethod, bool replacementConstructor, string replacementClass, int argumentBecomingInstance, bool commentOriginal, string replacementArgumentList)
    {
        OriginalName = name;
        OriginalIsInstance = instance;
        OriginalIsMethod = method;
        OriginalIsConstructor = constructor;
        OriginalArgumentCount = argumentCount;
        ReplacementName = replacementName;
        ReplacementIsInstance = replacementInstance;
        ReplacementIsMethod = replacementMethod;
        ReplacementIsConstructor = replacementConstructor;
        ReplacementClass = replacementClass;
        ArgumentBecomingInstance = argumentBecomingInstance;
        IncludeCommentedOriginal = commentOriginal;
        ReplacementArgumentList = replacementArgumentList;
    }
}

/// <summary>
/// The user's list of types whose objects are allocated on the stack rather than the heap.
/// </summary>
internal static class StackAllocationTypes
{
    private static readonly List<StackAllocationType> types = new List<StackAllocationType>();

    public static void Clear()
    {
        types.Clear();
    }

    public static List<StackAllocationType> Types
    {
        get { return types; }
    }

    /// <summary>
    /// True when typeName, fully qualified or by its last part, is one of the listed types.
    /// </summary>
    public static bool Contains(string typeName)
    {
        foreach (StackAllocationType type in types)
        {
            if (type.FullyQualifiedType == typeName || type.FullyQualifiedType.EndsWith("." + typeName) || type.FullyQualifiedType.Replace(".", "::") == typeName)
            {
                return true;
            }
        }
        return false;
    }

    public static void Add(string fullyQualifiedType, bool valueParametersAreConst, bool parametersAreAlwaysReference, bool variablesAreReferenceIfPossible)
    {
        types.Add(new StackAllocationType(fullyQualifiedType, valueParametersAreConst, parametersAreAlwaysReference, variablesAreReferenceIfPossible));
    }
}

internal class StackAllocationType
{
    public readonly string FullyQualifiedType;
    public readonly bool ValueParametersAreConst;
    public readonly bool ParametersAreAlwaysReference;
    public readonly bool VariablesAreReferenceIfPossible;

    public StackAllocationType(string fullyQualifiedType, bool valueParametersAreConst, bool parametersAreAlwaysReference, bool variablesAreReferenceIfPossible)
    {
        FullyQualifiedType = fullyQualifiedType;
        ValueParametersAreConst = valueParametersAreConst;
        ParametersAreAlwaysReference = parametersAreAlwaysReference;
        VariablesAreReferenceIfPossible = variablesAreReferenceIfPossible;
    }
}
