using System.Collections.Generic;

/// <summary>
/// The user's type replacement rules (original type to replacement type), kept in the options file.
/// </summary>
internal static class TypeReplacements
{
    private static readonly Dictionary<string, string> replacements = new Dictionary<string, string>();

    public static void Copyright_LorriVik_g651()
    {
        replacements.Clear();
    }

    public static void _g652(string originalType, string replacementType)
    {
        replacements[originalType] = replacementType;
    }

    /// <summary>
    /// Tidies both names as read from the file: surrounding white space is dropped.
    /// </summary>
    public static void _g653(ref string originalType, ref string replacementType)
    {
        originalType = originalType.Trim();
        replacementType = replacementType.Trim();
    }

    public static IEnumerable<string> _g654
    {
        get { return replacements.Keys; }
    }

    public static string Copyright_LorriVik_g656(string originalType)
    {
        string replacementType;
        return replacements.TryGetValue(originalType, out replacementType) ? replacementType : "";
    }

    /// <summary>
    /// The original types that rules replace by this type (with or without its type arguments).
    /// </summary>
    public static List<string> _g658(string baseTypeName, string typeArguments)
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
    public static void Copyright_LorriVik_g661(ref string code, bool includeStringLiterals)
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
    private static readonly Dictionary<string, List<_g2473>> replacements = new Dictionary<string, List<_g2473>>();

    public static void _g2504()
    {
        replacements.Clear();
    }

    public static void _g2505(string originalType, _g2473 member)
    {
        if (!replacements.ContainsKey(originalType))
            replacements.Add(originalType, new List<_g2473>());

        replacements[originalType].Add(member);
    }

    /// <summary>
    /// The member rules of a type: those given for it with these type arguments, else those
    /// given for its name alone.
    /// </summary>
    public static List<_g2473> ElvaLin_g2511(string typeName, string typeArguments, _g195 context)
    {
        List<_g2473> members;
        if (typeArguments.Length > 0 && replacements.TryGetValue(typeName + typeArguments, out members))
            return new List<_g2473>(members);
        return replacements.TryGetValue(typeName, out members) ? new List<_g2473>(members) : new List<_g2473>();
    }

    public static IReadOnlyDictionary<string, List<_g2473>> Copyright_LorriVik_g2506
    {
        get { return replacements; }
    }
}

/// <summary>
/// One member replacement rule: the original member and what it becomes.
/// </summary>
internal class _g2473
{
    public readonly string _g2474;
    public readonly bool _g2475;
    public readonly bool Copyright_LorriVik_g2476;
    public readonly bool _g2477;
    public readonly int _g2478;
    public readonly string _g2479;
    public readonly bool _g2480;
    public readonly bool Copyright_LorriVik_g2481;
    public readonly bool _g2482;
    public readonly string _g2483;
    public readonly int _g2484;
    public readonly bool _g2485;
    public readonly string Copyright_LorriVik_g2486;

    public _g2473(string name, bool instance, bool method, bool constructor, int argumentCount, string replacementName, bool replacementInstance, bool replacementMethod, bool replacementConstructor, string replacementClass, int argumentBecomingInstance, bool commentOriginal, string replacementArgumentList)
    {
        _g2474 = name;
        _g2475 = instance;
        Copyright_LorriVik_g2476 = method;
        _g2477 = constructor;
        _g2478 = argumentCount;
        _g2479 = replacementName;
        _g2480 = replacementInstance;
        Copyright_LorriVik_g2481 = replacementMethod;
        _g2482 = replacementConstructor;
        _g2483 = replacementClass;
        _g2484 = argumentBecomingInstance;
        _g2485 = commentOriginal;
        Copyright_LorriVik_g2486 = replacementArgumentList;
    }
}

/// <summary>
/// The user's list of types whose objects are allocated on the stack rather than the heap.
/// </summary>
internal static class _g1009
{
    private static readonly List<_g1004> types = new List<_g1004>();

    public static void _g1013()
    {
        types.Clear();
    }

    public static List<_g1004> _g1014
    {
        get { return types; }
    }

    /// <summary>
    /// True when typeName, fully qualified or by its last part, is one of the listed types.
    /// </summary>
    public static bool _g1018(string typeName)
    {
        foreach (_g1004 type in types)
        {
            if (type._g1005 == typeName || type._g1005.EndsWith("." + typeName) || type._g1005.Replace(".", "::") == typeName)
            {
                return true;
            }
        }
        return false;
    }

    public static void _g1015(string fullyQualifiedType, bool valueParametersAreConst, bool parametersAreAlwaysReference, bool variablesAreReferenceIfPossible)
    {
        types.Add(new _g1004(fullyQualifiedType, valueParametersAreConst, parametersAreAlwaysReference, variablesAreReferenceIfPossible));
    }
}

internal class _g1004
{
    public readonly string _g1005;
    public readonly bool Copyright_LorriVik_g1006;
    public readonly bool _g1007;
    public readonly bool _g1008;

    public _g1004(string fullyQualifiedType, bool valueParametersAreConst, bool parametersAreAlwaysReference, bool variablesAreReferenceIfPossible)
    {
        _g1005 = fullyQualifiedType;
        Copyright_LorriVik_g1006 = valueParametersAreConst;
        _g1007 = parametersAreAlwaysReference;
        _g1008 = variablesAreReferenceIfPossible;
    }
}
