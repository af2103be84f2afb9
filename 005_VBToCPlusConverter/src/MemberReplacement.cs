/// <summary>
/// Rewrites each whole-word occurrence of oldName in a line, scanning left to right and stopping if
/// App.IsCancelled is set. An occurrence that MemberResolver treats as a local name for ownerType,
/// using static or instance lookup according to isStatic, is skipped. An assignment to the member
/// becomes a setter call when setterName is not empty. Otherwise, if newName is given, the name is
/// renamed when the member is a property or is followed by "(" that does not begin "()": "Foo(x)"
/// is renamed, while a bare "Foo" on a non-property is not. A reported conflict ends processing,
/// leaving the rest of the line untouched. After a property rename, its member access is converted.
/// </summary>
class MemberReplacement
{
    private readonly string oldName;
    private readonly string newName;
    private readonly string setterName;
    private readonly string ownerQualifier;
    private readonly string ownerType;
    private readonly bool isReferenceType;
    private readonly bool isProperty;
    private readonly bool isExternal;

    public MemberReplacement(string oldName, string newName, string setterName, string ownerQualifier,
        string ownerType, bool isReferenceType, bool isProperty, bool isExternal)
    {
        this.oldName = oldName;
        this.newName = newName;
        this.setterName = setterName;
        this.ownerQualifier = ownerQualifier;
        this.ownerType = ownerType;
        this.isReferenceType = isReferenceType;
        this.isProperty = isProperty;
        this.isExternal = isExternal;
    }

    public void Replace(ref string line, bool isFunction, string currentType, bool isStatic)
    {
        var index = -1;

        while ((index = StringHelper.IndexOfWord(line, oldName, index + 1, false, false)) > -1)
        {
            if (App.IsCancelled)
                return;

            if (WordHelper.IsWordStart(line, index) && WordHelper.IsWordStart(line, index))
            {
                var memberQualifier = LineHelper.GetQualifier(line, index);

                if (!MemberResolver.IsLocalName(Scope.Global, ownerType, 0, null, false, memberQualifier, currentType,
                        isStatic ? LookupMode.Static : LookupMode.Instance, null))
                {
                    if (MethodHelper.TryGetAssignment(line, oldName, index, out var assignedValue,
                            out var assignmentTarget))
                    {
                        if (setterName.Length > 0)
                            ExtensionHelper.ReplaceWithSetter(ref line, oldName, index, assignmentTarget,
                                assignedValue, setterName);
                    }
                    else if (newName.Length > 0)
                    {
                        var afterNameIndex = index + oldName.Length;

                        if (isProperty || StringHelper.CharAt(line, afterNameIndex) == '(' &&
                            !StringHelper.StartsWithWord(line, afterNameIndex, "()", true, false, true))
                        {
                            if (MemberResolver.IsConflicting(line, index, oldName, memberQualifier, false,
                                    isReferenceType, isFunction,
                                    isStatic ? LookupMode.Static : LookupMode.Instance, Scope.Global,
                                    new MemberOptions(true, false, false, true, -1, -1, false, isExternal),
                                    isExternal, null, false, false))
                                return;

                            line = StringHelper.ReplaceAt(line, index, oldName.Length, newName);

                            if (isProperty)
                            {
                                bool converted;
                                MemberConverter.ConvertMemberAccess(ref line, out converted, newName, index,
                                    isReferenceType, true, true);
                            }
                        }
                    }
                }
            }
        }
    }
}
