/// <summary>
/// Rewrites usages of one member name in code text. TryReplace first asks _g2835._g2843 for a usage
/// at hierOrAncestorIndex, then asks _g2835._g2847 to confirm it against the stored type, global
/// scope and match options, and only after both checks pass edits codeInProgress through
/// _g4334._g4424. IgnoreTypeCheck affects only TryReplace calls made after it, because its flag is
/// passed straight into the confirmation step.
/// </summary>
internal sealed class MemberUsageReplacer
{
    private readonly string _memberName;
    private readonly bool _isStatic;
    private readonly string _typeName;
    private readonly int _typeParameterCount;
    private readonly bool _checkBaseTypes;
    private readonly bool _isMethod;
    private readonly MemberMatchOptions _matchOptions;
    private bool _ignoreTypeCheck = false;

    public MemberUsageReplacer(string memberName, bool isStatic, string typeName, int typeParameterCount, bool checkBaseTypes,
        bool isMethod, bool strictMatch)
    {
        _memberName = memberName;
        _isStatic = isStatic;
        _typeName = typeName;
        _typeParameterCount = typeParameterCount;
        _checkBaseTypes = checkBaseTypes;
        _isMethod = isMethod;

        // Built once; only the static flag, base-type checking and strictMatch come from the
        // constructor, and the other options are fixed.
        _matchOptions = new MemberMatchOptions(_isStatic, false, false, false, 0, 0, false, _checkBaseTypes, strictMatch);
    }

    public void IgnoreTypeCheck()
    {
        _ignoreTypeCheck = true;
    }

    public bool TryReplace(ref string codeInProgress, bool isStaticContext, string qualifier, string usedName,
        int hierOrAncestorIndex, Copyright_LorriVik_g466 context)
    {
        if (_g2835._g2843(codeInProgress, _memberName, hierOrAncestorIndex, _matchOptions,
                            out string textBeforeFirstUsage, out int lengthIncrease, out int firstUsageIndex,
                            out string isToReplace))
        {
            if (_g2835._g2847(codeInProgress, _memberName, hierOrAncestorIndex,
                 Scope.Global, _checkBaseTypes, _typeName, _typeParameterCount,
                                null, textBeforeFirstUsage, qualifier, _matchOptions, isStaticContext, context,
                   null, false, false, _ignoreTypeCheck, _isMethod))
            {
                // Count on IEnumerable is left unconverted unless App._g14 is set, and the method
                // then reports that nothing was replaced.
                if (!App._g14 && _memberName == "Count" && _typeName == "System.Collections.Generic.IEnumerable")
                {
                    return false;
                }

                _g4334._g4424(ref codeInProgress, out bool _, _memberName, hierOrAncestorIndex,
                                         _isMethod, _isStatic, false);
                // When the name used in the code differs from _memberName, the text at
                // hierOrAncestorIndex is rewritten through _g1000._g1002 using _memberName and its
                // length.
                if (usedName != _memberName)
                {
                    codeInProgress = _g1000._g1002(codeInProgress, hierOrAncestorIndex,
                                                         _memberName.Length, _memberName);
                }

                return true;
            }
        }

        return false;
    }
}
