/*
 * Stores one identifier's attributes and rewrites source text so that bare uses of its name become
 * prefix-and-owner-qualified references, or so that such qualified references go back to the bare
 * name. The constructor builds match options only for non-local identifiers, and QualifyReferences
 * passes them to a per-occurrence check that picks which occurrences to rewrite. Both loops stop
 * early when a static App flag is set.
 */
using System;
using System.Windows.Forms;


#nullable disable

namespace Converter;

internal sealed class Identifier
{
    private readonly bool _isShared;

    private readonly bool _isReadOnly;

    private readonly bool _hasArrayRank;

    private readonly int _arrayRank;

    private readonly int _genericParameterCount;

    private readonly bool _caseSensitive;

    private readonly bool _isLocal;

    private readonly Copyright_LorriVik_g466 _memberKind;

    private readonly MemberMatchOptions _memberInfo;

    public readonly string Name;

    public readonly bool IsExported;

    public Identifier(string name, bool isLocal, bool isShared, bool isReadOnly, int arrayRank, int genericParameterCount, bool isExported, bool caseSensitive, Copyright_LorriVik_g466 memberKind, bool memberFlag)
    {
        Name = name;
        _isLocal = isLocal;
        _isShared = isShared;
        _isReadOnly = isReadOnly;
        // For example, arrayRank 0 gives false and arrayRank 2 gives true.
        _hasArrayRank = arrayRank > 0;
        _arrayRank = arrayRank;
        _genericParameterCount = genericParameterCount;
        IsExported = isExported;
        _caseSensitive = caseSensitive;
        _memberKind = memberKind;

        // Local identifiers get null match options, so Copy later reads their member flag as
        // false.
        if (_isLocal)
        {
            _memberInfo = null;
        }
        else
        {
            _memberInfo = new MemberMatchOptions(_isReadOnly, false, _isShared, _hasArrayRank, _arrayRank, _genericParameterCount, false, true, memberFlag);
        }
    }

    public Identifier Copy
    {
        get
        {
            return new Identifier(Name, _isLocal, _isShared, _isReadOnly, _arrayRank, _genericParameterCount, IsExported, _caseSensitive, _memberKind, _memberInfo != null && _memberInfo._g487);
        }
    }

    public void QualifyReferences(ref string code, string prefix, string ownerName, bool checkFlag)
    {
        int position = -1;
        while ((position = VBTextHelper._g4000(code, Name, position + 1, true)) > -1)
        {
            if (App._g62)
                return;
            // Only occurrences for which this check returns false are rewritten.
            if (!_g2835._g2857(code, position, Name, "", _isLocal, checkFlag, _memberKind, Scope.Global, _memberInfo, null, false, false, false, _caseSensitive))
            {
                // A true result from either lookup on the name stops the whole scan, not just this
                // occurrence.
                if (_g5099._g4759.Copyright_LorriVik_g3186(Name) || _g5099._g4759._g3193(Name))
                    break;

                if (_isShared)
                {
                    _g4334._g4425(ref code, Name, position);
                }
                else if (!_isLocal && _genericParameterCount == 0)
                {
                    _g4334._g4424(ref code, out _, Name, position, false, _isReadOnly, _arrayRank > 0 && _genericParameterCount == 0);
                }

                code = _g1000._g1002(code, position, Name.Length, prefix + ownerName + "." + Name);

                // Moves the position to the name's start in the rewritten text. With prefix "",
                // owner "Form1" and name "x" found at p, it becomes p+6, and the next search
                // begins at p+7.
                position += prefix.Length + ownerName.Length + 1;
            }
        }
    }

    public void UnqualifyReferences(ref string code, string prefix, string ownerName)
    {
        // Without any dot, no qualified form can be present.
        if (code.IndexOf('.') == -1)
            return;

        int position = -1;
        while ((position = VBTextHelper._g4000(code, prefix + ownerName + "." + Name, position + 1, true)) > -1)
        {
            if (App._g62)
                return;

            // Shrinks the qualified span to the bare name. For example, "Form1.x" (length 7)
            // becomes "x".
            code = _g1000._g1002(code, position, prefix.Length + ownerName.Length + 1 + Name.Length, Name);
        }
    }
}
