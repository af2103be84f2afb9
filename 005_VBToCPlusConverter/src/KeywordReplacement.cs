/// <summary>
/// Holds one keyword together with the replacement text, include and note to emit for it;
/// TryGetReplacement returns them only when VBTextHelper.AreEqual matches the given name.
/// </summary>
internal sealed class KeywordReplacement
{

    public KeywordReplacement(string name, string replacement, string requiredInclude, string note)
    {
        _name = name;
        _replacement = replacement;
        _requiredInclude = requiredInclude;
        _note = note;
    }

    public KeywordReplacement Clone
    {
        get
        {
            return (KeywordReplacement ) MemberwiseClone();
        }
    }

    public bool TryGetReplacement(string name, out string replacement, out string requiredInclude, out string note)
    {
        if (VBTextHelper.AreEqual(name, _name))
        {
            replacement = _replacement;
            requiredInclude = _requiredInclude;
            note = _note;
            return true;
        }

        // On a mismatch all three outputs are empty strings rather than null, so callers can
        // concatenate them without checks.
        replacement = "";
        requiredInclude = "";
        note = "";
        return false;
    }

    private readonly string _name = "";
    private readonly string _replacement = "";
    private readonly string _requiredInclude = "";
    private readonly string _note = "";
}
