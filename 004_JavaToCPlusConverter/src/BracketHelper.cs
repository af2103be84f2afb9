using System;

/// <summary>
/// Finds matching brackets. Every search passes over string and character literals. An angle
/// bracket counts only around a type argument list: any character that cannot appear in one
/// (such as '(', ';', '=' or an operator) ends the search with -1, so "a &lt; b" is no bracket.
/// </summary>
internal static class BracketHelper
{
    public static int FindClosingAngleBracket(string text, int openIndex)
    {
        int depth = 0;
        for (int i = openIndex; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '<')
            {
                depth++;
            }
            else if (c == '>')
            {
                depth--;
                if (depth == 0)
                {
                    return i;
                }
            }
            else if (!IsTypeArgumentChar(c) || (c == '&' && i + 1 < text.Length && text[i + 1] == '&'))
            {
                return -1;
            }
        }
        return -1;
    }

    public static int FindOpeningAngleBracket(string text, int closeIndex)
    {
        if (closeIndex < 0)
        {
            return -1;
        }
        int depth = 0;
        for (int i = closeIndex; i >= 0; i--)
        {
            char c = text[i];
            if (c == '>')
            {
                depth++;
            }
            else if (c == '<')
            {
                depth--;
                if (depth == 0)
                {
                    return i;
                }
            }
            else if (!IsTypeArgumentChar(c) || (c == '&' && i + 1 < text.Length && text[i + 1] == '&'))
            {
                return -1;
            }
        }
        return -1;
    }

    public static int FindClosingSquareBracket(string text, int openIndex)
    {
        return FindClosing(text, openIndex, '[', ']');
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
            start = FindOpening(text, index, '[', ']');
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
        int closeIndex = FindClosing(text, openIndex, '(', ')');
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

    private static int FindClosing(string text, int openIndex, char open, char close)
    {
        if (openIndex < 0)
        {
            return -1;
        }
        int depth = 0;
        for (int i = openIndex; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '"' || c == '\'')
            {
                i = CodeText.LiteralEnd(text, i);
            }
            else if (c == open)
            {
                depth++;
            }
            else if (c == close)
            {
                depth--;
                if (depth == 0)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    private static int FindOpening(string text, int closeIndex, char open, char close)
    {
        int depth = 0;
        for (int i = closeIndex; i >= 0; i--)
        {
            char c = text[i];
            if (c == close)
            {
                depth++;
            }
            else if (c == open)
            {
                depth--;
                if (depth == 0)
                {
                    return i;
                }
            }
        }
        return -1;
    }
}
