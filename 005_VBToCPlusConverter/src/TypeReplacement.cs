/// <summary>
/// Describes one type name to replace, with its replacement text and the include that replacement
/// needs. Each constructor fills more of the fields than the previous one. With the first two
/// constructors, IsExactMatch, the counts and the flags keep their defaults of false and 0, and
/// MatchOptions keeps its default value, because only the last constructor builds it.
/// </summary>
internal sealed class TypeReplacement
{

    public TypeReplacement(string name, string replacement, string requiredInclude)
    {
        Name = name;
        Replacement = replacement;
        RequiredInclude = requiredInclude;
    }

    public TypeReplacement(string name, string replacement, string requiredInclude, bool isExactMatch)
    {
        Name = name;
        Replacement = replacement;
        RequiredInclude = requiredInclude;
        IsExactMatch = isExactMatch;
    }

    public TypeReplacement(string name, string replacement, string requiredInclude, int typeParameterCount, int argumentCount, bool isStatic, bool hasArguments, bool isExactMatch, bool strictMatch)
    {
        Name = name;
        Replacement = replacement;
        RequiredInclude = requiredInclude;
        IsExactMatch = isExactMatch;
        TypeParameterCount = typeParameterCount;
        ArgumentCount = argumentCount;
        IsStatic = isStatic;
        HasArguments = hasArguments;

        // The generic-match flag is derived as TypeParameterCount > 0, so a count of 2 turns it on
        // and 0 leaves it off. Base-type checking is always on here, while the second and seventh
        // options are always off.
        MatchOptions = new MemberMatchOptions(IsStatic, false, HasArguments, (TypeParameterCount > 0), TypeParameterCount, ArgumentCount, false, true, strictMatch);
    }

    public readonly string Name;
    public readonly string Replacement;
    public readonly string RequiredInclude;
    public readonly bool IsExactMatch;
    public readonly int TypeParameterCount;
    public readonly int ArgumentCount;
    public readonly bool IsStatic;
    public readonly bool HasArguments;
    public readonly MemberMatchOptions MatchOptions;
}
