/// <summary>
/// Holds one member name together with fixed lookup settings; the constructor builds MemberOptions
/// once from isFunction and isExternal. Replace asks MemberResolver.TryReplaceMember whether the
/// member at index in the line resolves, and if so rewrites its access with
/// MemberConverter.ConvertMemberAccess and returns true. It returns false when nothing resolves. On
/// a non-modern target it also returns false, without converting, for Count on
/// System.Collections.Generic.IEnumerable. ForceReplacement sets a flag that is passed to every
/// later lookup.
/// </summary>
class DeclareReplacement
{
    private readonly string function;
    private readonly bool isFunction;
    private readonly string typeAfter;
    private readonly int bodyStartIndex;
    private readonly bool isExternal;
    private readonly bool checkIfExternal;
    private readonly MemberOptions options;

    public DeclareReplacement(string function, bool isFunction, string typeAfter, int bodyStartIndex,
        bool isExternal, bool checkIfExternal)
    {
        this.function = function;
        this.isFunction = isFunction;
        this.typeAfter = typeAfter;
        this.bodyStartIndex = bodyStartIndex;
        this.isExternal = isExternal;
        this.checkIfExternal = checkIfExternal;

        options = new MemberOptions(this.isFunction, false, false, false, 0, 0, false, this.isExternal);
    }

    private bool forceReplacement;

    public void ForceReplacement()
    {
        forceReplacement = true;
    }

    public bool Replace(ref string line, bool isCall, string currentType, string currentMember,
        int index, LookupMode mode)
    {
        if (MemberResolver.TryReplaceMember(line, function, index, Scope.Global, isExternal,
                typeAfter, bodyStartIndex, null, out _, out _, currentType, out _, out _,
                options, checkIfExternal, isCall, mode, null, false, forceReplacement))
        {
            if (!App.IsModernTarget && function == "Count" && typeAfter == "System.Collections.Generic.IEnumerable")
                return false;

            bool converted;

            MemberConverter.ConvertMemberAccess(ref line, out converted, function, index, checkIfExternal, isFunction, false);

            return true;
        }

        return false;
    }
}
