using System;

/// <summary>
/// Splits type names and reads operands out of expressions.
/// </summary>
internal static class TypeParser
{
    /// <summary>
    /// Splits "Map&lt;K, V&gt;[]" into "Map", "&lt;K, V&gt;" and "[]". Parts that are absent are "".
    /// </summary>
    public static void SplitType(string type, out string typeName, out string typeArguments, out string arraySuffix)
    {
        type = type.Trim();
        typeArguments = "";
        arraySuffix = "";
        int arrayStart = type.EndsWith("]") ? BracketHelper.FindArrayStart(type, type.Length - 1) : -1;
        if (arrayStart > 0)
        {
            arraySuffix = type.Substring(arrayStart);
            type = type.Substring(0, arrayStart).TrimEnd();
        }
        int openIndex = type.IndexOf('<');
        if (openIndex > 0)
        {
            int closeIndex = BracketHelper.FindClosingAngleBracket(type, openIndex);
            if (closeIndex > -1)
            {
                typeArguments = type.Substring(openIndex, closeIndex - openIndex + 1);
                type = type.Substring(0, openIndex) + type.Substring(closeIndex + 1);
            }
        }
        typeName = type.Trim();
    }

    /// <summary>
    /// The index of the '(' that opens the call of name at index, past any type arguments
    /// ("f&lt;int&gt; (x)"), which are given; -1 when name at index is not called.
    /// </summary>
    public static int FindCallOpenParenthesis(string line, int index, string name, out string typeArguments)
    {
        typeArguments = "";
        int next = index + name.Length;
        while (next < line.Length && char.IsWhiteSpace(line[next]))
            next++;
        if (next < line.Length && line[next] == '<')
        {
            int close = BracketHelper.FindClosingAngleBracket(line, next);
            if (close < 0)
                return -1;
            typeArguments = line.Substring(next, close - next + 1);
            next = close + 1;
            while (next < line.Length && char.IsWhiteSpace(line[next]))
                next++;
        }
        return next < line.Length && line[next] == '(' ? next : -1;
    }

    /// <summary>
    /// The last part of a qualified name: "List" for "java.util.List".
    /// </summary>
    public static string GetLastNamePart(string qualifiedName)
    {
        return qualifiedName.Substring(qualifiedName.LastIndexOf('.') + 1);
    }

    /// <summary>
    /// The operand that follows the operator ending at index, untrimmed. With UnaryOps only a
    /// primary expression is read (a name or literal with its member accesses, calls and
    /// indexes); otherwise reading stops at a ',', ';', "&amp;&amp;", "||", '?' or ':' outside brackets, or
    /// at an unmatched closing bracket.
    /// </summary>
    public static string GetOperandAfter(string code, int index, PrecedenceLevel level)
    {
        int start = index + 1;
        int i = start;
        if (level == PrecedenceLevel.UnaryOps)
        {
            while (i < code.Length && char.IsWhiteSpace(code[i]))
            {
                i++;
            }
            while (i < code.Length && (code[i] == '!' || code[i] == '-' || code[i] == '+' || code[i] == '~'))
            {
                i++;
            }
            while (i < code.Length)
            {
                char c = code[i];
                if (CodeText.IsWordChar(c) || c == '.')
                {
                    i++;
                }
                else if (c == '"' || c == '\'')
                {
                    i = CodeText.LiteralEnd(code, i) + 1;
                }
                else if (c == '(' || c == '[')
                {
                    int close = BracketHelper.FindClosing(code, i);
                    if (close == -1)
                    {
                        break;
                    }
                    i = close + 1;
                }
                else
                {
                    break;
                }
            }
            return code.Substring(start, Math.Min(i, code.Length) - start);
        }
        i = OperandEnd(code, i, 1);
        return code.Substring(start, i - start);
    }

    /// <summary>
    /// The operand that precedes the operator starting at index, untrimmed. Reading goes left and
    /// stops at the same separators as GetOperandAfter, at an assignment '=', or at an unmatched opening
    /// bracket.
    /// </summary>
    public static string GetOperandBefore(string code, int index, PrecedenceLevel level)
    {
        int i = OperandEnd(code, index - 1, -1);
        return code.Substring(i + 1, index - i - 1);
    }

    /// <summary>
    /// Finds a conditional expression "c ? a : b" outside brackets and literals and gives the two
    /// result parts, trimmed, with their positions in code.
    /// </summary>
    public static bool TryGetConditionalParts(string code, out int firstPos, out string firstPart, out int secondPos, out string secondPart)
    {
        firstPos = -1;
        secondPos = -1;
        firstPart = "";
        secondPart = "";
        int questionIndex = FindTopLevel(code, 0, '?');
        if (questionIndex == -1)
        {
            return false;
        }
        // Nested conditionals in the first part are skipped by pairing each '?' with a ':'.
        int pending = 1;
        int colonIndex = -1;
        for (int i = questionIndex + 1; i < code.Length && colonIndex == -1; i++)
        {
            i = FindTopLevelAny(code, i, out char found);
            if (i == -1)
            {
                break;
            }
            if (found == '?')
            {
                pending++;
            }
            else if (--pending == 0)
            {
                colonIndex = i;
            }
        }
        if (colonIndex == -1)
        {
            return false;
        }
        string first = code.Substring(questionIndex + 1, colonIndex - questionIndex - 1);
        string second = code.Substring(colonIndex + 1);
        firstPart = first.Trim();
        secondPart = second.Trim();
        firstPos = questionIndex + 1 + (first.Length - first.TrimStart().Length);
        secondPos = colonIndex + 1 + (second.Length - second.TrimStart().Length);
        return firstPart.Length > 0 && secondPart.Length > 0;
    }

    /// <summary>
    /// True for a literal (number, string, character, true or false), which no declared type
    /// rewrites.
    /// </summary>
    public static bool IsLiteral(string expression)
    {
        string text = expression.Trim();
        if (text.Length == 0)
        {
            return false;
        }
        if (text == "true" || text == "false")
        {
            return true;
        }
        if ((text[0] == '"' || text[0] == '\'') && CodeText.LiteralEnd(text, 0) == text.Length - 1)
        {
            return true;
        }
        if (text[0] == '-' || text[0] == '+')
        {
            text = text.Substring(1).TrimStart();
        }
        if (text.Length == 0 || !(char.IsDigit(text[0]) || (text[0] == '.' && text.Length > 1 && char.IsDigit(text[1]))))
        {
            return false;
        }
        foreach (char c in text)
        {
            if (!CodeText.IsWordChar(c) && c != '.' && c != '\'')
            {
                return false;
            }
        }
        return true;
    }

    private static bool IsStop(string code, int i)
    {
        char c = code[i];
        char next = i + 1 < code.Length ? code[i + 1] : '\0';
        char previous = i > 0 ? code[i - 1] : '\0';
        if (c == ',' || c == ';' || c == '?')
        {
            return true;
        }
        if (c == ':')
        {
            return next != ':' && previous != ':';
        }
        return (c == '&' && next == '&') || (c == '|' && next == '|') || (c == '&' && previous == '&') || (c == '|' && previous == '|');
    }

    private static bool IsAssignmentAt(string code, int i)
    {
        if (code[i] != '=')
        {
            return false;
        }
        char next = i + 1 < code.Length ? code[i + 1] : '\0';
        char previous = i > 0 ? code[i - 1] : '\0';
        return next != '=' && previous != '=' && previous != '!' && previous != '<' && previous != '>';
    }

    private static int FindTopLevel(string code, int start, char value)
    {
        int i = start;
        while ((i = FindTopLevelAny(code, i, out char found)) > -1)
        {
            if (found == value)
            {
                return i;
            }
            i++;
        }
        return -1;
    }

    // The next '?' or ':' (not "::") outside brackets, generic lists and literals.
    private static int FindTopLevelAny(string code, int start, out char found)
    {
        int depth = 0;
        found = '\0';
        for (int i = start; i < code.Length; i++)
        {
            char c = code[i];
            if (c == '"' || c == '\'')
            {
                i = CodeText.LiteralEnd(code, i);
            }
            else if (c == '(' || c == '[' || c == '{')
            {
                depth++;
            }
            else if (c == ')' || c == ']' || c == '}')
            {
                depth--;
            }
            else if (c == '<')
            {
                int close = BracketHelper.FindClosingAngleBracket(code, i);
                if (close > -1)
                {
                    i = close;
                }
            }
            else if (depth == 0 && (c == '?' || (c == ':' && (i + 1 >= code.Length || code[i + 1] != ':') && (i == 0 || code[i - 1] != ':'))))
            {
                found = c;
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The index at which an operand read from i forwards (step 1) or backwards (step -1) ends:
    /// an unmatched bracket, a separator (IsStop) or, backwards, an assignment outside brackets
    /// and generic lists (and, forwards, literals); -1 or code.Length when none comes.
    /// </summary>
    private static int OperandEnd(string code, int i, int step)
    {
        int depth = 0;
        for (; i >= 0 && i < code.Length; i += step)
        {
            char c = code[i];
            if (step > 0 && (c == '"' || c == '\''))
            {
                i = CodeText.LiteralEnd(code, i);
            }
            else if ((step > 0 ? "([{" : ")]}").IndexOf(c) > -1)
            {
                depth++;
            }
            else if ((step > 0 ? ")]}" : "([{").IndexOf(c) > -1)
            {
                if (depth == 0)
                {
                    break;
                }
                depth--;
            }
            else if (c == (step > 0 ? '<' : '>'))
            {
                int other = step > 0 ? BracketHelper.FindClosingAngleBracket(code, i) : BracketHelper.FindOpeningAngleBracket(code, i);
                if (other > -1)
                {
                    i = other;
                }
            }
            else if (depth == 0 && (IsStop(code, i) || (step < 0 && IsAssignmentAt(code, i))))
            {
                break;
            }
        }
        return i;
    }
}
