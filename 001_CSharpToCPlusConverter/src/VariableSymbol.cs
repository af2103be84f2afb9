/*
 * Represents a declared symbol and rewrites each occurrence of its text _g688 in a line of C#
 * being converted to C++. The constructor builds TypeInfo from the declared type text. It builds a
 * delegate signature only when TypeInfo._g4585 reports one, and creates a UsageTracker only when a
 * set of option and type conditions all hold. The Convert* entry points pre-check the line with
 * _g3334 and then pass each match to _g2972 to get replacement text. ApplyReplacement records
 * usage, lets TypeInfo rewrite the text, moves the caller's position by the length change, and may
 * insert an owner qualifier followed by "::" or "->". SetOwner, ClearOwnerName and
 * ApplyTypeSubstitutions can change OwnerName and TypeInfo after construction, and later
 * conversions read the new values.
 */
using System;
using System._g24;
using System.Collections.Generic;
using System.Windows.Forms;

using Tangible_Code_Converter_C_Sharp_To_Cplusplus._g4425;

using CSharpToCPlusConverter._g4405;
using CSharpToCPlusConverter._g4455;

/// <summary>
/// The base constructor receives the name, implicit flag, field, property and parameter flags,
/// declaring name and line index; this class adds type information, ownership and reference
/// rewriting.
/// </summary>
internal class VariableSymbol : _g929
{
    /// <summary>
    /// Stays null unless TypeInfo._g4585 returned true in the constructor, and every delegate path
    /// checks it for null before use.
    /// </summary>
    private readonly Copyright_LorriVik_g4511 delegateSignature;

    public CSharpToCPlusConverter._g4554 TypeInfo { get; private set; }

    /// <summary>
    /// OwnerKind and OwnerName are set together by SetOwner, while OwnerName alone can be cleared
    /// or replaced; ApplyReplacement only qualifies through the owner when OwnerName is non-empty.
    /// </summary>
    public Copyright_LorriVik_g4606 OwnerKind { get; private set; }
    public string OwnerName { get; private set; }

    public bool IsConst { get; private set; }

    public bool IsFixed { get; private set; }

    /// <summary>
    /// Null unless every constructor condition holds, and ApplyReplacement skips recording when it
    /// is null.
    /// </summary>
    public _g410 UsageTracker { get; private set; }

    public bool TrackingDisabled { get; private set; }

    public VariableSymbol(string name, string declaringName, string typeName, int lineIndex, bool isField, bool isProperty, bool isConst, string typePrefix, string typeSuffix, bool isArray, bool isNullable,
        bool isPointer, bool isReference, bool isParameter, bool isGlobal, bool isUnsafe, string fullTypeText, bool isFixed, bool useOwnTypeForSwap, Copyright_LorriVik_g4606 ownerKind,
        string ownerName, bool disableTracking, bool isImplicit, bool isGenericArgument) :
        base(name, isImplicit, isField, isProperty, isParameter, declaringName, lineIndex)
    {
        // ConvertMemberReferences reads _g905 together with _g904 to choose global scope.
        _g905 = isGlobal;

        // _g423 here is the value already set by the base constructor. _g429 copies it only when
        // it is non-empty and useOwnTypeForSwap is set. A non-empty _g423 without that flag takes
        // the shared _g4447 value, and an empty one gives an empty _g429.
        if (_g423.Length > 0)
        {
            if (useOwnTypeForSwap)
                _g429 = _g423;
            else
                _g429 = _g4447._g4162._g3234;
        }
        else
            _g429 = "";

        IsConst = isConst;
        TrackingDisabled = disableTracking;

        IsFixed = isFixed;

        // SetOwner must run before the delegate signature is built, because that constructor call
        // reads OwnerName.
        SetOwner(ownerKind, ownerName);

        TypeInfo = new CSharpToCPlusConverter._g4554(fullTypeText, typeName, typePrefix, typeSuffix, isReference, isArray, isNullable, isPointer,
            new _g808(typeName, typePrefix), isUnsafe, isGenericArgument);

        // isExcluded is declared by this call and is read in the tracking condition below even
        // when no signature is created.
        if (TypeInfo._g4585(out bool isExcluded, out bool returnsValue, out int parameterCount, out int genericCount, out List<_g4400> parameters, out int returnKind, out string returnType))
            delegateSignature = new Copyright_LorriVik_g4511(_g688, _g423, isParameter, isGlobal, typeName, typePrefix, typeSuffix, returnsValue, false, false, false, false, false, false, parameterCount, genericCount, parameters, false,
                isUnsafe, fullTypeText, Copyright_LorriVik_g4606.None, OwnerName, false, false, false, false);

        // A tracker is created only when all of these hold: _g932 is false, the line index is
        // positive, tracking is enabled, the type is not excluded, option _g1230 is on and _g1260
        // is off, and TypeInfo reports _g4580 false and _g4579 true. A symbol at line index 0, for
        // example, never gets one.
        if (_g932 == false && lineIndex > 0 && TrackingDisabled == false && isExcluded == false && Options._g1197._g1230 == true && Options._g1197._g1260 == false && TypeInfo._g4580 == false && TypeInfo._g4579 == true)
            UsageTracker = new _g410();
        else
            UsageTracker = null;
    }

    /// <summary>
    /// Hides the base _g812 with a typed version; the cast throws InvalidCastException if the base
    /// value is a different _g929 subtype.
    /// </summary>
    public new VariableSymbol _g812
    {
        get { return (VariableSymbol)base._g812; }
    }

    public void ClearOwnerName()
    {
        OwnerName = "";
    }

    public void SetOwnerName(string ownerName)
    {
        OwnerName = ownerName;
    }

    /// <summary>
    /// Matching is delegated entirely to TypeInfo, so the result follows the current TypeInfo,
    /// including one replaced by ApplyTypeSubstitutions.
    /// </summary>
    public override bool _g860(string text, bool includeGlobal, out string first, out string second, out string third, bool exactMatch = false)
    {
        return TypeInfo._g860(text, includeGlobal, out first, out second, out third, exactMatch);
    }

    public override bool _g908(string text, out string first, out string second, out string third, bool exactMatch = false)
    {
        return TypeInfo._g908(text, out first, out second, out third, exactMatch);
    }

    public string CurrentOwnerName
    {
        get { return OwnerName; }
    }

    public void SetOwner(Copyright_LorriVik_g4606 ownerKind, string ownerName)
    {
        OwnerKind = ownerKind;
        OwnerName = ownerName;
    }

    /// <summary>
    /// Tries a single global-scope replacement at the caller's position and does nothing when _g423
    /// is empty. It returns true when either a plain replacement or a delegate invocation rewrite
    /// succeeded, and in both cases position has been moved past the rewritten text.
    /// </summary>
    public bool ConvertGlobalReference(ref string line, ref int position, string className, bool allowImplicit, List<string> lines, int lineIndex, ref int lineOffset,
        CSharpToCPlusConverter._g4405._g4407 context, List<Copyright_LorriVik_g831> qualifiedNames)
    {
        if (_g423.Length > 0)
        {
            if (_g2972._g2979(line, _g688, position, _g322.Global, Copyright_LorriVik_g331, _g429, Copyright_LorriVik_g906,
                _g907, out string replacementText, className, out int replacementIndex, out int canCallIndex, allowImplicit, _g320.UserCode, false))
            {
                ApplyReplacement(ref line, replacementText, context, lines, lineIndex, ref lineOffset, ref replacementIndex, ref position, ref canCallIndex, qualifiedNames);

                return true;
            }
            else if (delegateSignature != null)
            {
                if (ConvertDelegateInvocation(ref line, context, _g322.Global, className, allowImplicit, ref position, qualifiedNames))
                    return true;
            }
        }

        return false;
    }

    public void ConvertClassLevelReferences(ref string line, string className, bool allowImplicit, List<string> lines, int lineIndex, ref int lineOffset, CSharpToCPlusConverter._g4405._g4407 context,
        List<Copyright_LorriVik_g831> qualifiedNames)
    {
        // This search from index 0 is only a pre-check; ConvertReferences repeats the search to
        // visit every match.
        if (_g3334._g3379(line, _g688, 0, false, true) > -1)
        {
            ConvertReferences(ref line, _g322.ClassLevel, className, allowImplicit, lines, lineIndex, ref lineOffset, context, qualifiedNames);
        }
    }

    public void ConvertMemberReferences(ref string line, string className, string globalClassName, bool allowImplicit, List<string> lines, int lineIndex,
        ref int lineOffset, CSharpToCPlusConverter._g4405._g4407 context, List<Copyright_LorriVik_g831> qualifiedNames)
    {
        // When the inherited flag is set, class-level scope with className is used. Otherwise
        // symbols flagged by _g904 or _g905 use global scope with globalClassName, and a symbol
        // with none of these flags leaves the line unchanged.
        if (Copyright_LorriVik_g331)
        {
            if (_g3334._g3379(line, _g688, 0, false, true) > -1)
            {
                ConvertReferences(ref line, _g322.ClassLevel, className, allowImplicit, lines, lineIndex, ref lineOffset, context, qualifiedNames);
                return;
            }
        }
        else if (_g904 || _g905)
        {
            if (_g3334._g3379(line, _g688, 0, false, true) > -1)
            {
                ConvertReferences(ref line, _g322.Global, globalClassName, allowImplicit, lines, lineIndex, ref lineOffset, context, qualifiedNames);
            }
        }
    }

    public void ConvertLocalReferences(ref string line, string className, bool allowImplicit, string unusedText, List<string> lines, int lineIndex, ref int lineOffset,
        CSharpToCPlusConverter._g4405._g4407 context, List<Copyright_LorriVik_g831> qualifiedNames)
    {
        // Local references are pre-checked with _g3380 rather than _g3379, and the method returns
        // early when no match is found from index 0.
        if (_g3334._g3380(line, _g688, 0, true) == -1)
            return;

        ConvertReferences(ref line, _g322.Local, className, allowImplicit, lines, lineIndex, ref lineOffset, context, qualifiedNames);
    }

    /// <summary>
    /// Tries the text followed by ".Invoke" first and the bare text only when that form does not
    /// match. If a form matches but _g4533 fails to rewrite it, the method returns false without
    /// trying the other form.
    /// </summary>
    private bool ConvertDelegateInvocation(ref string line, CSharpToCPlusConverter._g4405._g4407 context, _g322 scope, string className, bool allowImplicit, ref int position, List<Copyright_LorriVik_g831> qualifiedNames)
    {
        if (delegateSignature != null)
        {
            if (_g2972._g2978(line, _g688 + ".Invoke", position, scope, Copyright_LorriVik_g331, _g429, Copyright_LorriVik_g906, _g907, out string replacementText1,
                out string replacementText2, className, out int replacementIndex, out int canCallIndex, delegateSignature._g917, allowImplicit, _g320.UserCode, null, false, false))
            {
                int replacementIndex2 = -1;

                if (delegateSignature._g4533(ref line, _g688 + ".Invoke", replacementText1, replacementText2, context, null, -1, ref replacementIndex2, ref replacementIndex, ref position, ref canCallIndex, qualifiedNames))
                    return true;
            }
            else if (_g2972._g2978(line, _g688, position, scope, Copyright_LorriVik_g331, _g429, Copyright_LorriVik_g906, _g907, out replacementText1, out replacementText2,
                className, out replacementIndex, out canCallIndex, delegateSignature._g917, allowImplicit, _g320.UserCode, null, false, false))
            {
                int replacementIndex2 = -1;

                if (delegateSignature._g4533(ref line, _g688, replacementText1, replacementText2, context, null, -1, ref replacementIndex2, ref replacementIndex, ref position, ref canCallIndex, qualifiedNames))
                    return true;
            }
        }

        return false;
    }

    private void ConvertReferences(ref string line, _g322 scope, string className, bool allowImplicit, List<string> lines, int lineIndex, ref int lineOffset, CSharpToCPlusConverter._g4405._g4407 context,
        List<Copyright_LorriVik_g831> qualifiedNames)
    {
        int index = -1;

        // Each search starts one past the previous match. ApplyReplacement moves index past any
        // rewritten or inserted text, so rewritten occurrences are not scanned again.
        while ((index = _g3334._g3379(line, _g688, index + 1, false, true)) > -1)
        {
            // Checked on every match, this stops the loop at once, leaving the line partly
            // converted and skipping the delegate pass below.
            if (App._g79)
                return;

            if (_g2972._g2979(line, _g688, index, scope, Copyright_LorriVik_g331, _g429, Copyright_LorriVik_g906, _g907, out string replacementText, className, out int replacementIndex, out int canCallIndex, allowImplicit, _g320.UserCode, false))
            {
                ApplyReplacement(ref line, replacementText, context, lines, lineIndex, ref lineOffset, ref replacementIndex, ref index, ref canCallIndex, qualifiedNames);

                // With an empty replacement at class level, _g4639 gets a chance to rewrite the
                // text still sitting at index. The literal texts "this" and "base" are excluded
                // from this step.
                if (replacementText.Length == 0 && scope == _g322.ClassLevel && _g688 != "this" && _g688 != "base" && index < line.Length && _g3334._g3357(line, index, _g688, false, true, true))
                    _g4607._g4162._g4639(ref line, index, className, lines, lineIndex, ref lineOffset, allowImplicit, context);
            }
        }

        if (delegateSignature != null)
        {
            int index2 = -1;

            // Delegate calls are rewritten over the whole line after the plain pass, the ".Invoke"
            // form before the bare text, with both calls sharing index2.
            delegateSignature._g4532(ref line, _g688 + ".Invoke", scope, className, allowImplicit, null, -1, ref index2, context, qualifiedNames);
            delegateSignature._g4532(ref line, _g688, scope, className, allowImplicit, null, -1, ref index2, context, qualifiedNames);
        }
    }

    private void ApplyReplacement(ref string line, string replacementText, CSharpToCPlusConverter._g4405._g4407 context, List<string> lines, int lineIndex, ref int lineOffset, ref int replacementIndex, ref int position, ref int canCallIndex,
        List<Copyright_LorriVik_g831> qualifiedNames)
    {
        // Usage is recorded against the line before it is rewritten, using the indices from the
        // match.
        if (UsageTracker != null)
            UsageTracker._g419(line, _g688, replacementIndex, canCallIndex, Copyright_LorriVik_g931);

        // TypeInfo._g4593 may move replacementIndex, and the same shift is added to position so
        // the caller's cursor follows it; for example, replacementIndex moving from 10 to 14
        // advances position by 4.
        int startingIndex = replacementIndex;
        TypeInfo._g4593(ref line, replacementText, ref replacementIndex, ref canCallIndex, "", lines, lineIndex, ref lineOffset, context._g4412);
        position += replacementIndex - startingIndex;

        // Qualification is only considered when the text is still found at position after the
        // rewrite.
        if (position < line.Length && _g3334._g3357(line, position, _g688, false, true, true))
        {
            string sub = "";

            if (OwnerName.Length > 0)
            {
                // The owner qualifier is used only when _g932 holds, the replacement is empty, and
                // _g4607 accepts the owner, or the text together with the owner. Otherwise a
                // qualified-name entry carrying the replacement text is added and nothing is
                // inserted.
                if (_g932 && replacementText.Length == 0 && (_g4607._g4162.Copyright_LorriVik_g3451(OwnerName) || _g4607._g4162._g3453(_g688, OwnerName)))
                {
                    if (Copyright_LorriVik_g331)
                        sub = _g423;
                    else
                        sub = Copyright_LorriVik_g496._g563;

                    // _g839._g840 is given the text, qualifier and list before the new entry is
                    // appended.
                    _g839._g840(_g688, sub, qualifiedNames);
                    qualifiedNames.Add(new Copyright_LorriVik_g831(sub, _g688, OwnerName, false));
                }
                else
                    qualifiedNames.Add(new Copyright_LorriVik_g831(replacementText, _g688, OwnerName, false));
            }
            else if (_g932 && replacementText.Length == 0 && _g4607._g4162._g3452(_g688))
            {
                if (Copyright_LorriVik_g331)
                    sub = _g423;
                else
                    sub = Copyright_LorriVik_g496._g563;
            }

            // The qualifier is inserted at position and position moves past it; for example, a
            // qualifier "Owner" adds 7 characters with either "::" or "->".
            if (sub.Length > 0)
            {
                if (Copyright_LorriVik_g331)
                {
                    line = line.Insert(position, sub + "::");
                    position += (sub + "::").Length;
                }
                else
                {
                    line = line.Insert(position, sub + "->");
                    position += (sub + "->").Length;
                }
            }
        }
    }

    /// <summary>
    /// Lists must be non-null and of equal length, otherwise nothing changes. Only the first
    /// parameter name equal to TypeInfo._g343 is used. Its argument text is split by _g3502._g3543
    /// into a new TypeInfo with reference, array, nullable, pointer, unsafe and generic flags all
    /// false.
    /// </summary>
    public void ApplyTypeSubstitutions(List<string> genericParameterNames, List<string> genericArgumentTexts)
    {
        if (genericParameterNames != null && genericArgumentTexts != null && genericParameterNames.Count == genericArgumentTexts.Count)
        {
            for (int i = 0; i < genericParameterNames.Count; i++)
            {
                if (TypeInfo._g343 == genericParameterNames[i])
                {
                    _g3502._g3543(genericArgumentTexts[i], out string innerText, out string innerText2, out string innerText3);
                    string typeFromText = CSharpToCPlusConverter._g4662._g4668(innerText);

                    TypeInfo = new CSharpToCPlusConverter._g4554(innerText, typeFromText, innerText2, innerText3, false, false, false, false, new _g808(), false, false);

                    break;
                }
            }
        }
    }
}
