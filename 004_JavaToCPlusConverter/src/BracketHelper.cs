using System;

/// <summary>
/// Finds matching brackets. A forward search passes over string and character literals, a
/// backward one does not. An angle bracket counts only around a type argument list: any
/// character that cannot appear in one (such as '(', ';', '=' or an operator) ends the search
/// with -1, so "a &lt; b" is no bracket.
/// </summary>
internal static class BracketHelper
{
    public static int FindClosingAngleBracket(string text, int openIndex)
    {
        return Match(text, openIndex, '<', '>', 1);
    }

    public static int FindOpeningAngleBracket(string text, int closeIndex)
    {
        return Match(text, closeIndex, '<', '>', -1);
    }

    /// <summary>
    /// The index of the bracket that closes the '(', '[', '{' or '&lt;' at openIndex, or -1 (also
    /// when there is no bracket there).
    /// </summary>
    public static int FindClosing(string text, int openIndex)
    {
        int kind = openIndex < 0 || openIndex >= text.Length ? -1 : "([{<".IndexOf(text[openIndex]);
        return kind == -1 ? -1 : Match(text, openIndex, "([{<"[kind], ")]}>"[kind], 1);
    }

    /// <summary>
    /// The index of the bracket that opens the ')', ']', '}' or '&gt;' at closeIndex, or -1 (also
    /// when there is no bracket there).
    /// </summary>
    public static int FindOpening(string text, int closeIndex)
    {
        int kind = closeIndex < 0 || closeIndex >= text.Length ? -1 : ")]}>".IndexOf(text[closeIndex]);
        return kind == -1 ? -1 : Match(text, closeIndex, "([{<"[kind], ")]}>"[kind], -1);
    }

    public static int FindClosingSquareBracket(string text, int openIndex)
    {
        return Match(text, openIndex, '[', ']', 1);
    }

    /// <summary>
    /// For the '[' at openIndex, the index of the last ']' of the run of bracket pairs that starts
    /// there ("[2][3]" gives 5), or -1 when a pair does not close.
    /// </summary>
    public static int FindArrayEnd(string text, int openIndex)
    {
        int end = -1;
        int index = openIndex;
        while (index < text.Length && text[index] == '[')
        {
            end = FindClosingSquareBracket(text, index);
            if (end == -1)
            {
                return -1;
            }
            index = end + 1;
            while (index < text.Length && char.IsWhiteSpace(text[index]))
            {
                index++;
            }
        }
        return end;
    }

    /// <summary>
    /// For the ']' at closeIndex, the index of the first '[' of the run of bracket pairs that ends
    /// there ("int[][]" gives 3), or -1 when a pair does not open.
    /// </summary>
    public static int FindArrayStart(string text, int closeIndex)
    {
        int start = -1;
        int index = closeIndex;
        while (index >= 0 && text[index] == ']')
        {
            start = Match(text, index, '[', ']', -1);
            if (start == -1)
            {
                return -1;
            }
            index = start - 1;
            while (index >= 0 && char.IsWhiteSpace(text[index]))
            {
                index--;
            }
        }
        return start;
    }

    /// <summary>
    /// The text between the '(' at openIndex and its closing ')', or "" when there is no '(' there
    /// or it never closes.
    /// </summary>
    public static string GetParenthesizedText(string text, int openIndex)
    {
        if (openIndex < 0 || openIndex >= text.Length || text[openIndex] != '(')
        {
            return "";
        }
        int closeIndex = Match(text, openIndex, '(', ')', 1);
        if (closeIndex == -1)
        {
            return "";
        }
        return text.Substring(openIndex + 1, closeIndex - openIndex - 1);
    }

    /// <summary>
    /// True when position lies inside an unclosed bracket of the given kind that opens before it.
    /// </summary>
    public static bool IsInsideBrackets(string text, int position, BracketType kind)
    {
        char open;
        char close;
        switch (kind)
        {
            case BracketType.Round:
                open = '(';
                close = ')';
                break;
            case BracketType.Square:
                open = '[';
                close = ']';
                break;
            case BracketType.Curly:
                open = '{';
                close = '}';
                break;
            case BracketType.Angle:
                for (int i = 0; i < position && i < text.Length; i++)
                {
                    if (text[i] == '"' || text[i] == '\'')
                    {
                        i = CodeText.LiteralEnd(text, i);
                    }
                    else if (text[i] == '<')
                    {
                        int closeIndex = FindClosingAngleBracket(text, i);
                        if (closeIndex > position)
                        {
                            return true;
                        }
                    }
                }
                return false;
            default:
                return false;
        }
        int depth = 0;
        for (int i = 0; i < position && i < text.Length; i++)
        {
            if (text[i] == '"' || text[i] == '\'')
            {
                i = CodeText.LiteralEnd(text, i);
            }
            else if (text[i] == open)
            {
                depth++;
            }
            else if (text[i] == close && depth > 0)
            {
                depth--;
            }
        }
        return depth > 0;
    }

    private static bool IsTypeArgumentChar(char c)
    {
        return CodeText.IsWordChar(c) || char.IsWhiteSpace(c) || c == ',' || c == '.' || c == '?' || c == '[' || c == ']' || c == ':' || c == '&' || c == '*';
    }

    /// <summary>
    /// Scans from index forwards (step 1) or backwards (step -1) for the bracket that brings the
    /// depth back to 0, or -1. Forwards, literals are passed over; an angle bracket search ends at
    /// a character that cannot stand in a type argument list.
    /// </summary>
    private static int Match(string text, int index, char open, char close, int step)
    {
        int depth = 0;
        for (int i = index; i >= 0 && i < text.Length; i += step)
        {
            char c = text[i];
            if (c == (step > 0 ? open : close))
            {
                depth++;
            }
            else if (c == (step > 0 ? close : open))
            {
                depth--;
                if (depth == 0)
                {
                    return i;
                }
            }
            else if (open == '<' && (!IsTypeArgumentChar(c) || (c == '&' && i + 1 < text.Length && text[i + 1] == '&')))
            {
                return -1;
            }
            else if (step > 0 && (c == '"' || c == '\''))
            {
                i = CodeText.LiteralEnd(text, i);
            }
        }
        return -1;
    }
}
