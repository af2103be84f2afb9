// Pending (lead): names owned by other areas that the settings store needs before those areas land.
internal static partial class CodeText
{
    /// <summary>
    /// Index of find at or after start; with wholeWord only where it is not part of a longer name.
    /// </summary>
    public static int IndexOfText(string text, string find, int start, bool wholeWord)
    {
        while (start <= text.Length  &&  (start = text.IndexOf(find, start, System.StringComparison.Ordinal)) > -1)
        {
            int end = start + find.Length;
            if (!wholeWord  ||  ((start == 0  ||  !IsWordChar(text[start - 1]))  &&  (end >= text.Length  ||  !IsWordChar(text[end]))))
                return start;
            start++;
        }
        return -1;
    }

    static bool IsWordChar(char c) { return char.IsLetterOrDigit(c)  ||  c == '_'; }
}
