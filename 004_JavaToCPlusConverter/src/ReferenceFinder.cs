using System.Collections.Generic;

/// <summary>
/// Decides whether a name found in converted code is a reference to a declared variable.
/// </summary>
internal static class ReferenceFinder
{
    // Words after which a name is used, not declared.
    private static readonly HashSet<string> nonTypeWords = new HashSet<string>
    {
        "return", "new", "delete", "throw", "case", "else", "do", "goto", "sizeof", "co_return", "co_yield", "co_await"
    };

    /// <summary>
    /// True when the name at position refers to the variable: it stands as a whole word, is a call
    /// only when isCall is set, is not reached through another object, and is not declared
    /// anywhere before it in the code (a local of the same name hides the bare name; blocks are
    /// not told apart). Scope.Local: the position lies within declarationStart and declarationEnd (-1:
    /// to the end). Scope.ClassLevel: context is the class whose code this is, and it must be the
    /// class referenceClassName or one nested in it. qualifier is what the name is already
    /// reached through ("this" or the class of a static member; "" for a bare name); start and
    /// end span the qualifier and the name.
    /// </summary>
    public static bool IsReference(string code, string name, int position, Scope scope, bool isStatic,
        string referenceClassName, int declarationStart, int declarationEnd, out string qualifier, string context,
        out int start, out int end, bool isStatement, CodeOrigin origin, bool isCall)
    {
        qualifier = "";
        start = position;
        end = position + name.Length;

        if (position < 0 || !CodeText.StartsWithAt(code, position, name, false, true, true))
            return false;

        // a call of a method of the same name, or a name that qualifies another (Name::x)
        string typeArguments;
        bool called = TypeParser.FindCallOpenParenthesis(code, position, name, out typeArguments) > -1;
        if (called != isCall || CodeText.StartsWithAt(code, end, "::", true, true, false))
            return false;

        if (scope == Scope.Local)
        {
            if (position < declarationStart || (declarationEnd > -1 && position > declarationEnd))
                return false;
        }
        else
        {
            if (scope == Scope.ClassLevel && referenceClassName.Length > 0 && context != referenceClassName &&
                !context.StartsWith(referenceClassName + "::"))
                return false;

        }

        int before = position - 1;
        while (before >= 0 && char.IsWhiteSpace(code[before]))
            before--;
        string access = before >= 1 && code[before] == '>' && code[before - 1] == '-' ? "->" :
            before >= 1 && code[before] == ':' && code[before - 1] == ':' ? "::" :
            before >= 0 && code[before] == '.' ? "." : "";

        // a bare name hidden by a local variable or parameter declared before (or at) position
        int declaration = -1;
        while (scope != Scope.Local && access.Length == 0 &&
               (declaration = CodeText.IndexOfOutsideStrings(code, name, declaration + 1, false, true)) > -1 && declaration <= position)
        {
            if (IsDeclarationAt(code, declaration))
                return false;
        }
        if (access.Length > 0)
        {
            int qualifierEnd = before - access.Length;
            while (qualifierEnd >= 0 && char.IsWhiteSpace(code[qualifierEnd]))
                qualifierEnd--;
            string word = IdentifierHelper.GetIdentifierEndingAt(code, qualifierEnd);
            // this->name of the class itself, or Class::name of a static member
            bool isOwnMember = access == "::" ? isStatic && word.Length > 0 && (word == referenceClassName ||
                referenceClassName.EndsWith("::" + word)) : word == Keywords.This && (scope != Scope.ClassLevel ||
                context == referenceClassName);
            if (!isOwnMember)
                return false;
            qualifier = word;
            start = qualifierEnd - word.Length + 1;
        }
        return true;
    }

    /// <summary>
    /// The name at index is declared there: it follows a type ("int x", "Foo *x", "auto x",
    /// "std::vector&lt;T&gt; &amp;x").
    /// </summary>
    private static bool IsDeclarationAt(string code, int index)
    {
        int before = index - 1;
        while (before >= 0 && char.IsWhiteSpace(code[before]))
            before--;
        // a pointer or reference declarator: "a * b" and "a & b" are only declarations at the
        // start of a statement, "a && b" never
        bool declarator = false;
        while (before >= 0 && (code[before] == '*' || code[before] == '&' || char.IsWhiteSpace(code[before])))
        {
            if (code[before] == '&' && before > 0 && code[before - 1] == '&')
                return false;
            declarator |= !char.IsWhiteSpace(code[before]);
            before--;
        }
        if (before < 0)
            return false;
        if (code[before] == '>')
            return IsTypeArgumentsEndingAt(code, before) && (!declarator || StartsStatement(code, TypeArgumentsStart(code, before)));
        string word = IdentifierHelper.GetIdentifierEndingAt(code, before);
        return word.Length > 0 && !nonTypeWords.Contains(word) && (!declarator || StartsStatement(code, before - word.Length + 1));
    }

    /// <summary>
    /// The type that starts at index (with any "ns::" qualifiers and "const" before it) begins a
    /// statement or the declaration of a for loop.
    /// </summary>
    private static bool StartsStatement(string code, int index)
    {
        int before = index - 1;
        while (true)
        {
            while (before >= 0 && char.IsWhiteSpace(code[before]))
                before--;
            if (before >= 1 && code[before] == ':' && code[before - 1] == ':')
                before -= 2;
            else if (before >= 4 && CodeText.EndsWithAt(code, before, "const", false, true, true))
                before -= 5;
            else
                break;
            while (before >= 0 && CodeText.IsWordChar(code[before]))
                before--;
        }
        if (before < 0 || code[before] == ';' || code[before] == '{' || code[before] == '}')
            return true;
        return code[before] == '(' && CodeText.EndsWithAt(code, before - 1, "for", true, true, true);
    }

    private static int TypeArgumentsStart(string code, int index)
    {
        int depth = 0;
        for (int i = index; i >= 0; i--)
        {
            if (code[i] == '>')
                depth++;
            else if (code[i] == '<' && --depth == 0)
            {
                while (i > 0 && CodeText.IsWordChar(code[i - 1]))
                    i--;
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// The '&gt;' at index closes the type arguments of a type ("Map&lt;K, V&gt;"), not a comparison.
    /// </summary>
    private static bool IsTypeArgumentsEndingAt(string code, int index)
    {
        int depth = 0;
        for (int i = index; i >= 0; i--)
        {
            char c = code[i];
            if (c == '>' && (i == 0 || code[i - 1] != '-'))
                depth++;
            else if (c == '<' && --depth == 0)
                return i > 0 && CodeText.IsWordChar(code[i - 1]);
            else if (!CodeText.IsWordChar(c) && !char.IsWhiteSpace(c) && c != ',' && c != ':' && c != '*' && c != '&')
                return false;
        }
        return false;
    }
}
