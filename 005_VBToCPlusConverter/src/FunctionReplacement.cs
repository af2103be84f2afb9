/// <summary>
/// Pairs a name with the replacement text, the include it needs, a note and a method-call flag.
/// Matches compares a candidate name through VBTextHelper.AreEqual, and GetReplacement returns all
/// four stored values at once.
/// </summary>
internal sealed class FunctionReplacement
{

    public FunctionReplacement(string name, string replacement, string requiredInclude, string note, bool isMethodCall)
    {
        _name = name;
        _replacement = replacement;
        _requiredInclude = requiredInclude;
        _note = note;
        _isMethodCall = isMethodCall;
    }

    /// <summary>
    /// A shallow copy; every field is readonly, so the copy cannot be changed apart from the
    /// original.
    /// </summary>
    public FunctionReplacement Clone
    {
        get
        {
            return (FunctionReplacement ) MemberwiseClone();
        }
    }

    public bool Matches(string name)
    {
        return VBTextHelper.AreEqual(name, _name);
    }

    public void GetReplacement(out string replacement, out bool isMethodCall, out string requiredInclude, out string note)
    {
        replacement = _replacement;
        isMethodCall = _isMethodCall;
        requiredInclude = _requiredInclude;
        note = _note;
    }

    private readonly string _name = "";
    private readonly string _replacement = "";
    private readonly string _requiredInclude = "";
    private readonly string _note = "";
    private readonly bool _isMethodCall;
}
