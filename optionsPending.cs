// Names other areas own that the options area needs and that are not on main yet. The lead
// replaces each with the owner's version when merging.

// core: identifier tests (= _g2184).
internal static partial class IdentifierHelper
{
    /// <summary>
    /// True for a Java/C++ identifier: a letter or '_' first, then letters, digits or '_'.
    /// </summary>
    public static bool IsValidIdentifier(string text)
    {
        if (text.Length == 0 || !(char.IsLetter(text[0]) || text[0] == '_'))
            return false;
        foreach (char c in text)
        {
            if (!(char.IsLetterOrDigit(c) || c == '_'))
                return false;
        }
        return true;
    }
}
