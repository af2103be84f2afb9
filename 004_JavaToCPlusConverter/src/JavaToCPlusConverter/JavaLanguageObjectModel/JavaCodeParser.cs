/*
 * Turns Java source text into an object model. Literals and comments are first swapped for
 * numbered tokens kept in the static Literals table. The tokenized text is then split, by scanning
 * for ';' and '{' at bracket depth zero, into package and import lines, top-level statements, type
 * declarations and members. ConvertJavaCodeToObjectModel is the entry point: it optionally clears
 * the table, borrows type names from a throwaway parse of extra header code, tokenizes, calls
 * ParseMembers, and publishes the result as JavaCodeModel.Current. ParseMembers recurses into type
 * bodies through ParseTypeHeader and passes every other declaration to AddMember. Literals and
 * JavaCodeModel.Current are shared across calls, so tokens stay resolvable until a later call
 * clears the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace JavaToCPlusConverter.JavaLanguageObjectModel
{
    /// <summary>
    /// Parses Java code into a JavaCodeModel. String and character literals and comments are
    /// replaced by tokens first, so no brace, semicolon or quote inside them can disturb the parse;
    /// CSharpConvert.ConvertObjectModelTextToCSharp puts them back.
    /// </summary>
    internal static class JavaCodeParser
    {
        /// <summary>
        /// A token is one of these prefixes followed by a running number. ParseMembers and
        /// ParseEnumConstants recognise comment tokens by checking whether the word read at a
        /// position starts with the comment prefix.
        /// </summary>
        public const string LITERAL_TOKEN_PREFIX = "TangibleLiteral";
        public const string COMMENT_TOKEN_PREFIX = "TangibleComment";

        /// <summary>
        /// The original text of every literal and comment token, by token.
        /// </summary>
        public static readonly Dictionary<string, string> Literals = new Dictionary<string, string>();

        /// <summary>
        /// Includes "default" so that interface default methods read it as a modifier.
        /// "synchronized" is also in StatementKeywords; IsStatement decides between the two by
        /// looking for a '(' after it.
        /// </summary>
        public static readonly HashSet<string> Modifiers = new HashSet<string> { "public", "private", "protected", "static", "final", "abstract", "synchronized", "native", "transient", "volatile", "strictfp", "default" };

        /// <summary>
        /// Words that start a statement rather than a declaration.
        /// </summary>
        public static readonly HashSet<string> StatementKeywords = new HashSet<string> { "if", "else", "for", "while", "do", "switch", "case", "try", "catch", "finally", "synchronized", "return", "throw", "break", "continue", "assert", "new", "this", "super", "yield" };

        /// <summary>
        /// The keyword must follow the start of the text or whitespace, and be followed by
        /// whitespace and an identifier start. Callers prepend a space, so a keyword at the very
        /// start of a header matches through the \s branch as well.
        /// </summary>
        private static readonly Regex typeHeaderRegex = new Regex(@"(^|\s)(class|interface|enum|@interface)\s+[A-Za-z_$]");

        /// <summary>
        /// Parses code into JavaCodeModel.Current and returns the code with its literals and
        /// comments as tokens (without comments unless includeComments). resetLiterals starts a new
        /// token table; statementsOnly takes the whole code as statements of one method body. The
        /// types declared in additionalHeaderSourceCode are made known to the model without being
        /// part of it. parseErrors counts unterminated literals and comments and unbalanced braces.
        /// </summary>
        public static string ConvertJavaCodeToObjectModel(string code, out int parseErrors, bool resetLiterals, bool includeComments, string additionalHeaderSourceCode, bool statementsOnly)
        {
            // When resetLiterals is false, the table keeps tokens from earlier calls, so text
            // tokenized before still resolves and new numbering continues after the existing
            // entries.
            parseErrors = 0;
            if (resetLiterals)
            {
                Literals.Clear();
            }

            var model = new JavaCodeModel();
            if (!string.IsNullOrEmpty(additionalHeaderSourceCode))
            {
                // The header code is tokenized without comments and its errors are discarded. Its
                // literal tokens still land in Literals, but only its TypesByName entries are
                // copied into the real model.
                int ignoredErrors = 0;
                var additionalModel = new JavaCodeModel();
                ParseMembers(Tokenize(additionalHeaderSourceCode, false, ref ignoredErrors), additionalModel.GlobalMembers, additionalModel, true, ref ignoredErrors);
                foreach (KeyValuePair<string, JavaTypeDeclaration> type in additionalModel.TypesByName)
                {
                    // Copied before the main parse, so a type of the same name declared in code
                    // overwrites this entry when ParseMembers registers it.
                    model.TypesByName[type.Key] = type.Value;
                }
            }

            // A null code is treated as empty text and yields an empty model.
            string tokenized = Tokenize(code ?? "", includeComments, ref parseErrors);
            model.Code = tokenized;
            if (statementsOnly)
            {
                // In statement mode the whole tokenized text becomes a single statement; blank
                // text adds none.
                if (tokenized.Trim().Length > 0)
                {
                    model.Statements.Add(tokenized);
                }
            }
            else
            {
                ParseMembers(tokenized, model.GlobalMembers, model, true, ref parseErrors);
            }

            // Published in both modes; ParseClassBody later registers nested types into this same
            // model.
            JavaCodeModel.Current = model;
            // Whitespace-only input returns ""; any other input is returned untrimmed, exactly as
            // tokenized.
            return tokenized.Trim().Length > 0 ? tokenized : "";
        }

        internal static string AddToken(string prefix, string text)
        {
            // Numbering uses the current table size plus one, shared by both prefixes. For
            // example, with three entries already stored the next token ends in "4". A literal and
            // a comment therefore never share a number until the table is cleared.
            string token = prefix + (Literals.Count + 1).ToString();
            Literals[token] = text;
            return token;
        }

        private static string Tokenize(string code, bool includeComments, ref int errors)
        {
            var sb = new StringBuilder();
            int i = 0;
            while (i < code.Length)
            {
                char c = code[i];
                char next = i + 1 < code.Length ? code[i + 1] : '\0';
                // Double and single quotes are handled the same way. The scan stops at the
                // matching quote or at a newline, since Java literals cannot span lines.
                if (c == '"' || c == '\'')
                {
                    int end = i + 1;
                    while (end < code.Length && code[end] != c && code[end] != '\n')
                    {
                        // A backslash skips the character after it, so an escaped quote such as \"
                        // does not end the literal.
                        if (code[end] == '\\')
                        {
                            end++;
                        }
                        end++;
                    }
                    // The closing quote is included in the token text.
                    if (end < code.Length && code[end] == c)
                    {
                        end++;
                    }
                    else
                    {
                        // An unterminated literal ends just before the newline, or at the end of
                        // the text, and counts as one parse error.
                        errors++;
                        // A backslash as the last character moves end two steps, to code.Length +
                        // 1; this clamp keeps Substring within range.
                        end = Math.Min(end, code.Length);
                    }
                    // For CRLF text, an unterminated literal's trailing '\r' is dropped from the
                    // token, and because i jumps to end it is not copied to the output either.
                    sb.Append(AddToken(LITERAL_TOKEN_PREFIX, code.Substring(i, end - i).TrimEnd('\r')));
                    i = end;
                }
                else if (c == '/' && (next == '/' || next == '*'))
                {
                    int end;
                    if (next == '/')
                    {
                        // A line comment stops before its '\n' and leaves it in the output.
                        // ParseMembers depends on that newline to tell a trailing comment from a
                        // leading one.
                        end = code.IndexOf('\n', i);
                        if (end < 0)
                        {
                            end = code.Length;
                        }
                    }
                    else
                    {
                        end = code.IndexOf("*/", i + 2, StringComparison.Ordinal);
                        if (end < 0)
                        {
                            errors++;
                            end = code.Length;
                        }
                        else
                        {
                            end += 2;
                        }
                    }
                    // Here the trimmed '\r' is not skipped, because i only advances by the trimmed
                    // length, so the next pass copies '\r' to the output as a plain character.
                    string comment = code.Substring(i, end - i).TrimEnd('\r');
                    // a token next to a word would join it, so it is set apart by spaces:
                    bool spaceBefore = sb.Length > 0 && CodeText.IsWordChar(sb[sb.Length - 1]);
                    bool spaceAfter = end < code.Length && CodeText.IsWordChar(code[end]);
                    if (includeComments)
                    {
                        sb.Append((spaceBefore ? " " : "") + AddToken(COMMENT_TOKEN_PREFIX, comment) + (spaceAfter ? " " : ""));
                    }
                    else if (spaceBefore || spaceAfter)
                    {
                        sb.Append(' ');
                    }
                    i += comment.Length;
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns text.Length when only whitespace remains, and returns i unchanged if i is
        /// already past the end.
        /// </summary>
        public static int SkipWhitespace(string text, int i)
        {
            while (i < text.Length && char.IsWhiteSpace(text[i]))
            {
                i++;
            }
            return i;
        }

        /// <summary>
        /// Index of the first ';' or '{' at bracket depth 0 from start, or text.Length.
        /// With throughBraces, braces are skipped over and only ';' ends the search.
        /// </summary>
        private static int FindHeaderEnd(string text, int start, bool throughBraces)
        {
            // Parentheses and brackets are counted so that the ';' inside a for header does not
            // end the search. Depth may go negative on stray closers, and the depth <= 0 test
            // still lets the search stop. Angle brackets are not counted.
            int depth = 0;
            for (int i = start; i < text.Length; i++)
            {
                char c = text[i];
                // With throughBraces, a header such as "int[] a = {1, 2};" ends at the final ';'
                // rather than at the '{'.
                if (c == '(' || c == '[' || (throughBraces && c == '{'))
                {
                    depth++;
                }
                else if (c == ')' || c == ']' || (throughBraces && c == '}'))
                {
                    depth--;
                }
                else if (depth <= 0 && (c == ';' || (!throughBraces && c == '{')))
                {
                    return i;
                }
            }
            return text.Length;
        }

        /// <summary>
        /// True if the header has an assignment '=' outside of brackets (a field initializer).
        /// </summary>
        private static bool HasAssignment(string header)
        {
            // Only a '=' outside parentheses and brackets counts, so the '=' signs inside a call's
            // arguments never make a method header look like a field.
            int depth = 0;
            for (int i = 0; i < header.Length; i++)
            {
                char c = header[i];
                if (c == '(' || c == '[')
                {
                    depth++;
                }
                else if (c == ')' || c == ']')
                {
                    depth--;
                }
                else if (c == '=' && depth == 0)
                {
                    char prev = i > 0 ? header[i - 1] : ' ';
                    char next = i + 1 < header.Length ? header[i + 1] : ' ';
                    // Excludes '==', '!=', '<=' and '>='. For "a == b" the first '=' fails because
                    // its next character is '=', and the second fails because its previous
                    // character is '='.
                    if (next != '=' && prev != '=' && prev != '!' && prev != '<' && prev != '>')
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns "" when i is not on a word character. Callers use this empty result to detect
        /// the absence of a name.
        /// </summary>
        public static string WordAt(string text, int i)
        {
            int start = i;
            while (i < text.Length && CodeText.IsWordChar(text[i]))
            {
                i++;
            }
            return text.Substring(start, i - start);
        }

        /// <summary>
        /// Reads a Java type (qualified name, generic arguments, array brackets, "...") at pos and
        /// moves pos past it. Returns "" when no type starts at pos.
        /// </summary>
        public static string ReadType(string text, ref int pos)
        {
            // Returns "" and leaves pos unchanged unless a letter, '_', '$' or the wildcard '?'
            // starts the type; a digit or '(' therefore means no type.
            int i = SkipWhitespace(text, pos);
            int start = i;
            if (i >= text.Length || !(char.IsLetter(text[i]) || text[i] == '_' || text[i] == '$' || text[i] == '?'))
            {
                return "";
            }
            while (true)
            {
                // Each pass reads one name segment, then an optional generic argument list whose
                // matching '>' comes from BracketHelper.FindClosing. A negative result from
                // FindClosing ends the type before the '<'.
                while (i < text.Length && (CodeText.IsWordChar(text[i]) || text[i] == '?'))
                {
                    i++;
                }
                int j = SkipWhitespace(text, i);
                if (j < text.Length && text[j] == '<')
                {
                    int close = BracketHelper.FindClosing(text, j);
                    if (close < 0)
                    {
                        break;
                    }
                    i = close + 1;
                    j = SkipWhitespace(text, i);
                }
                // A dot continues the qualified name only when a word follows it. The
                // second-character test keeps the "..." of varargs from being read as a qualifier.
                if (j + 1 < text.Length && text[j] == '.' && text[j + 1] != '.' && CodeText.IsWordChar(text[SkipWhitespace(text, j + 1)]))
                {
                    i = SkipWhitespace(text, j + 1);
                    continue;
                }
                break;
            }
            while (true)
            {
                int j = SkipWhitespace(text, i);
                // After the name, any number of "[]" pairs (whitespace allowed inside) and "..."
                // are taken.
                if (j + 1 < text.Length && text[j] == '[' && text[SkipWhitespace(text, j + 1)] == ']')
                {
                    i = SkipWhitespace(text, j + 1) + 1;
                }
                else if (text.Length > j + 2 && text.Substring(j, 3) == "...")
                {
                    i = j + 3;
                }
                else
                {
                    break;
                }
            }
            pos = i;
            // Whitespace is collapsed and removed before '<', '[' and around '.', but spaces
            // inside generic arguments stay. For example, "java.util.List < String > []" becomes
            // "java.util.List< String >[]".
            return Regex.Replace(text.Substring(start, i - start), @"\s+", " ").Replace(" <", "<").Replace(" [", "[").Replace(" .", ".").Replace(". ", ".");
        }

        /// <summary>
        /// The trimmed parts of text split at separator outside of brackets and literals (none for
        /// blank text).
        /// </summary>
        public static List<string> SplitTopLevel(string text, char separator)
        {
            // Blank text gives an empty list rather than one empty part, so "()" yields no
            // parameters.
            return text.Trim().Length == 0 ? new List<string>() : CodeText.SplitOutsideBrackets(text, separator, false).Select(part => part.Trim()).ToList();
        }

        private static void ReadModifiers(string header, ref int pos, List<string> modifiers, List<string> annotations)
        {
            while (true)
            {
                int i = SkipWhitespace(header, pos);
                // "@interface" is left for ParseTypeHeader, which reads it as the type keyword.
                if (i < header.Length && header[i] == '@' && WordAt(header, i + 1) != "interface")
                {
                    int end = i + 1;
                    // An annotation name may be dotted, and its argument list is taken up to the
                    // matching ')'. An unclosed list takes the rest of the header.
                    while (end < header.Length && (CodeText.IsWordChar(header[end]) || header[end] == '.'))
                    {
                        end++;
                    }
                    int paren = SkipWhitespace(header, end);
                    if (paren < header.Length && header[paren] == '(')
                    {
                        int close = BracketHelper.FindClosing(header, paren);
                        end = close < 0 ? header.Length : close + 1;
                    }
                    annotations.Add(header.Substring(i, end - i));
                    pos = end;
                    continue;
                }
                string word = WordAt(header, i);
                if (Modifiers.Contains(word))
                {
                    modifiers.Add(word);
                    pos = i + word.Length;
                    continue;
                }
                // Stops at the first word that is not a modifier, with pos on that word after any
                // whitespace. Callers then read the type or keyword from there.
                pos = i;
                return;
            }
        }

        /// <summary>
        /// Parses the members of a type body (or, with topLevel, a whole unit) into owner.
        /// </summary>
        private static void ParseMembers(string text, JavaTypeDeclaration owner, JavaCodeModel model, bool topLevel, ref int errors)
        {
            var comments = new List<string>();
            int i = 0;
            // An enum body starts with its constant list; members are only parsed after the ';'
            // that ends it.
            if (owner.Kind == TypeKind.EnumType && !topLevel)
            {
                i = ParseEnumConstants(text, owner);
            }

            // previousEnd marks the position just after the last ';' or '}' that ended a member,
            // and is used to tell whether a comment sits on that member's line.
            int previousEnd = 0;
            while (true)
            {
                // The i <= text.Length guard keeps text[i - 1] in range after a step past the end.
                if (i > previousEnd && i <= text.Length && (text[i - 1] == ';' || text[i - 1] == '}'))
                {
                    previousEnd = i;
                }
                i = SkipWhitespace(text, i);
                if (i >= text.Length)
                {
                    break;
                }
                // Stray semicolons between members are skipped.
                if (text[i] == ';')
                {
                    i++;
                    continue;
                }
                string word = WordAt(text, i);
                if (word.StartsWith(COMMENT_TOKEN_PREFIX, StringComparison.Ordinal))
                {
                    // a comment on the line where the previous member ends belongs to that member
                    if (owner.Members.Count > 0 && owner.Members[owner.Members.Count - 1].TrailingComment.Length == 0 && comments.Count == 0
                        && text.Substring(previousEnd, i - previousEnd).IndexOf('\n') < 0)
                    {
                        owner.Members[owner.Members.Count - 1].TrailingComment = word;
                        i += word.Length;
                        continue;
                    }
                    comments.Add(word);
                    i += word.Length;
                    continue;
                }

                int end = FindHeaderEnd(text, i, false);
                string header = text.Substring(i, end - i).Trim();
                if (topLevel && (word == "package" || word == "import"))
                {
                    // The header runs up to the ';', so the name is everything after the keyword.
                    string name = header.Substring(word.Length).Trim();
                    if (word == "package")
                    {
                        model.PackageName = name;
                    }
                    else if (!model.StaticImports.RecordStaticImport(header) && !name.StartsWith("static ", StringComparison.Ordinal))
                    {
                        model.Imports.Add(Regex.Replace(name, @"\s+", ""));
                    }
                    // When the ';' is missing, end is text.Length, so i passes the end and the
                    // loop stops on its next test.
                    i = end + 1;
                    continue;
                }

                // Statements are only recognised outside type bodies, for snippets that mix
                // declarations with loose code.
                if (topLevel && IsStatement(header, word))
                {
                    int statementEnd = FindStatementEnd(text, i);
                    // Comments collected before the statement are prepended to it, joined with
                    // CRLF.
                    model.Statements.Add(string.Join("\r\n", comments) + (comments.Count > 0 ? "\r\n" : "") + text.Substring(i, statementEnd - i).Trim());
                    comments.Clear();
                    i = statementEnd;
                    continue;
                }

                // A header with neither ';' nor '{' before the end counts as an error, and
                // whatever text is left is still added as a member.
                if (end >= text.Length)
                {
                    // a declaration without its ';' or body
                    errors++;
                    if (header.Length > 0)
                    {
                        AddMember(header, null, owner, comments);
                    }
                    break;
                }

                // A ';' ends a field or a bodiless method, such as an abstract, interface or
                // native one.
                if (text[end] == ';')
                {
                    AddMember(header, null, owner, comments);
                    i = end + 1;
                }
                else if (HasAssignment(header))
                {
                    // a field whose initializer has braces (array initializer, anonymous class, lambda)
                    int fieldEnd = FindHeaderEnd(text, i, true);
                    AddMember(text.Substring(i, fieldEnd - i).Trim(), null, owner, comments);
                    i = fieldEnd + 1;
                }
                else
                {
                    // The body is the text between '{' and its matching '}'. An unclosed body
                    // counts as an error and takes the rest of the text.
                    int close = BracketHelper.FindClosing(text, end);
                    if (close < 0)
                    {
                        errors++;
                        close = text.Length;
                    }
                    string body = text.Substring(end + 1, Math.Max(0, close - end - 1));
                    // the arguments of an annotation do not make a type a method
                    string unannotated = Regex.Replace(header, @"@[\w$.]+\s*\([^()]*\)", "");
                    // A type header needs a type keyword and no parenthesis, so method and
                    // constructor headers, which have parameter lists, go to AddMember.
                    if (typeHeaderRegex.IsMatch(" " + unannotated) && unannotated.IndexOf('(') < 0)
                    {
                        JavaTypeDeclaration type = ParseTypeHeader(header);
                        type.LeadingComments.AddRange(comments);
                        comments.Clear();
                        // Top-level types get no outer type, and nested types point back to the
                        // type whose body holds them.
                        type.Outer = topLevel ? null : owner;
                        ParseMembers(body, type, model, false, ref errors);
                        if (topLevel)
                        {
                            model.Types.Add(type);
                        }
                        else
                        {
                            owner.NestedTypes.Add(type);
                        }
                        // Keyed by simple name, so nested types are included and a later type with
                        // the same name replaces an earlier one.
                        model.TypesByName[type.Name] = type;
                    }
                    else
                    {
                        AddMember(header, body, owner, comments);
                    }
                    i = close + 1;
                }
            }

            // comments after the last member are kept at the end
            if (comments.Count > 0)
            {
                (topLevel ? model.TrailingComments : owner.TrailingComments).AddRange(comments);
            }
        }

        /// <summary>
        /// Parses the body of an anonymous class into a class of the given name.
        /// </summary>
        public static JavaTypeDeclaration ParseClassBody(string name, string body)
        {
            // Parses with JavaCodeModel.Current, so nested types inside the anonymous body are
            // registered in the model set by the last ConvertJavaCodeToObjectModel call. Parse
            // errors are discarded.
            var type = new JavaTypeDeclaration();
            type.Name = name;
            int errors = 0;
            ParseMembers(body, type, JavaCodeModel.Current, false, ref errors);
            return type;
        }

        /// <summary>
        /// True if the header text (up to the first ';' or '{') starts a statement, not a declaration.
        /// </summary>
        private static bool IsStatement(string header, string firstWord)
        {
            // firstWord came from WordAt at the same start as the trimmed header, so skipping its
            // length lands just after it.
            int afterWord = SkipWhitespace(header, firstWord.Length);
            // "synchronized" is a statement only when a lock expression in parentheses follows
            if (StatementKeywords.Contains(firstWord) && (firstWord != "synchronized" || (afterWord < header.Length && header[afterWord] == '(')))
            {
                return true;
            }
            // Annotations and type headers always start declarations.
            if (header.Length == 0 || header[0] == '@' || typeHeaderRegex.IsMatch(" " + header))
            {
                return false;
            }
            int pos = 0;
            var modifiers = new List<string>();
            ReadModifiers(header, ref pos, modifiers, new List<string>());
            // A modifier, or a leading '<' as in a generic method, marks a declaration.
            if (modifiers.Count > 0 || pos < header.Length && header[pos] == '<')
            {
                return false;
            }
            if (pos >= header.Length)
            {
                // a bare "{" block or "static {" initializer
                return false;
            }
            // With no type at the start, the header is a statement, as in "++i" or "(a).run()".
            string type = ReadType(header, ref pos);
            if (type.Length == 0)
            {
                return true;
            }
            // For "foo(x);" the type read is "foo" and no name follows, so the header is a
            // statement. For "int x = 1;" the name "x" follows after whitespace, so it is a
            // declaration.
            int nameStart = SkipWhitespace(header, pos);
            string name = WordAt(header, nameStart);
            // "Type name..." is a declaration; a single name followed by "(" is a call, unless
            // it is a constructor-like snippet member that has a body
            return name.Length == 0 || nameStart == pos;
        }

        /// <summary>
        /// Index after the statement starting at start, including else/catch/finally parts.
        /// </summary>
        private static int FindStatementEnd(string text, int start)
        {
            // Each pass consumes one piece, either up to a ';' or through a braced block, and then
            // checks whether the statement continues.
            int i = start;
            while (true)
            {
                int end = FindHeaderEnd(text, i, false);
                if (end >= text.Length)
                {
                    return text.Length;
                }
                if (text[end] == ';')
                {
                    i = end + 1;
                }
                else if (HasAssignment(text.Substring(i, end - i)))
                {
                    // An assignment whose right side has braces, such as an anonymous class, is
                    // read through to its ';'.
                    i = Math.Min(text.Length, FindHeaderEnd(text, i, true) + 1);
                }
                else
                {
                    int close = BracketHelper.FindClosing(text, end);
                    if (close < 0)
                    {
                        return text.Length;
                    }
                    i = close + 1;
                }
                int next = SkipWhitespace(text, i);
                string word = WordAt(text, next);
                // For "if (a) { x(); } else y();" the first piece ends at '}', "else" continues
                // the statement, and the second piece ends after "y();". A "while" continues it
                // only when the statement began with "do".
                if (word == "else" || word == "catch" || word == "finally" || (word == "while" && text.Substring(start, i - start).TrimStart().StartsWith("do", StringComparison.Ordinal)))
                {
                    i = next;
                    continue;
                }
                return i;
            }
        }

        private static int ParseEnumConstants(string text, JavaTypeDeclaration type)
        {
            // Constants end at the first ';' outside brackets and braces, so a constant with a
            // body such as "A { ... }" stays whole. Without a ';' the whole body is taken as
            // constants, and no members are parsed.
            int end = FindHeaderEnd(text, 0, true);
            foreach (string part in SplitTopLevel(text.Substring(0, end), ','))
            {
                // Each constant keeps its arguments and body, for example "RED(1)".
                string constant = part;
                // comment tokens and annotations before the name are dropped
                while (true)
                {
                    constant = constant.Trim();
                    string word = WordAt(constant, 0);
                    if (word.StartsWith(COMMENT_TOKEN_PREFIX, StringComparison.Ordinal))
                    {
                        constant = constant.Substring(word.Length);
                    }
                    else if (constant.StartsWith("@", StringComparison.Ordinal))
                    {
                        int pos = 0;
                        ReadModifiers(constant, ref pos, new List<string>(), new List<string>());
                        constant = constant.Substring(pos);
                    }
                    else
                    {
                        break;
                    }
                }
                if (constant.Length > 0)
                {
                    type.EnumConstants.Add(constant);
                }
            }
            // Returns the position after the ';', or the text length, so ParseMembers starts
            // reading members after the constant list.
            return Math.Min(end + 1, text.Length);
        }

        private static JavaTypeDeclaration ParseTypeHeader(string header)
        {
            var type = new JavaTypeDeclaration();
            int pos = 0;
            ReadModifiers(header, ref pos, type.Modifiers, type.Annotations);
            pos = SkipWhitespace(header, pos);
            // ReadModifiers stops at "@interface" and leaves pos on its '@', which is how
            // annotation types are recognised here.
            string keyword = header[pos] == '@' ? "@interface" : WordAt(header, pos);
            pos += keyword.Length;
            // Anything other than class or enum becomes an interface, and this includes
            // @interface; the "@interface" annotation added below marks the difference.
            type.Kind = keyword == "class" ? TypeKind.ClassType : keyword == "enum" ? TypeKind.EnumType : TypeKind.InterfaceType;
            if (keyword == "@interface")
            {
                type.Annotations.Add("@interface");
            }
            pos = SkipWhitespace(header, pos);
            type.Name = WordAt(header, pos);
            pos = SkipWhitespace(header, pos + type.Name.Length);
            if (pos < header.Length && header[pos] == '<')
            {
                // An unclosed type parameter list takes the rest of the header.
                int close = BracketHelper.FindClosing(header, pos);
                if (close < 0)
                {
                    close = header.Length - 1;
                }
                type.TypeParameters = header.Substring(pos, close + 1 - pos);
                pos = close + 1;
            }
            string rest = header.Substring(pos);
            // Captures everything after "extends" up to "implements" or the end. For "A extends B
            // implements C, D" the base is "B" and the interfaces are "C" and "D".
            Match match = Regex.Match(rest, @"\bextends\s+(.*?)(\bimplements\b|$)");
            if (match.Success)
            {
                List<string> bases = SplitTopLevel(match.Groups[1].Value.Trim(), ',');
                // An interface may extend several interfaces, so all of them are kept; a class
                // keeps only the first entry as its base class.
                if (type.Kind == TypeKind.InterfaceType)
                {
                    type.Interfaces.AddRange(bases);
                }
                else if (bases.Count > 0)
                {
                    type.BaseClass = bases[0];
                }
            }
            match = Regex.Match(rest, @"\bimplements\s+(.*)$");
            if (match.Success)
            {
                type.Interfaces.AddRange(SplitTopLevel(match.Groups[1].Value.Trim(), ','));
            }
            return type;
        }

        /// <summary>
        /// Adds the field, method, constructor or initializer declared by header (and body) to owner.
        /// </summary>
        private static void AddMember(string header, string body, JavaTypeDeclaration owner, List<string> comments)
        {
            // Pending leading comments move to this member and the shared list is emptied for the
            // next declaration.
            var member = new JavaMember();
            member.LeadingComments.AddRange(comments);
            comments.Clear();
            member.Body = body;
            int pos = 0;
            ReadModifiers(header, ref pos, member.Modifiers, new List<string>());
            pos = SkipWhitespace(header, pos);
            // Nothing after the modifiers means "{ ... }" or "static { ... }", which is recorded
            // as an initializer block of the method-header kind.
            if (pos >= header.Length)
            {
                member.IsInitializerBlock = true;
                member.Kind = DeclarationLineType.MethodHeader;
                owner.Members.Add(member);
                return;
            }
            // Type parameters of a generic method or constructor come before its return type.
            if (header[pos] == '<')
            {
                int close = BracketHelper.FindClosing(header, pos);
                if (close < 0)
                {
                    close = header.Length - 1;
                }
                member.TypeParameters = header.Substring(pos, close + 1 - pos);
                pos = close + 1;
            }

            int typeStart = pos;
            string type = ReadType(header, ref pos);
            int next = SkipWhitespace(header, pos);
            // A '(' right after the first type means there is no separate name, as in "Foo(int
            // a)", so the type read is the constructor's name.
            if (next < header.Length && header[next] == '(')
            {
                // constructor: the "type" read is its name
                member.IsConstructor = true;
                member.Name = type;
            }
            else
            {
                member.Type = type;
                pos = next;
                member.Name = WordAt(header, pos);
                next = SkipWhitespace(header, pos + member.Name.Length);
            }

            // A '(' after the name makes the declaration a method or constructor, provided no '='
            // lies between the type and the '('.
            if (next < header.Length && header[next] == '(' && !HasAssignment(header.Substring(typeStart, next - typeStart)))
            {
                int close = BracketHelper.FindClosing(header, next);
                if (close < 0)
                {
                    close = header.Length;
                }
                // Parameters are split at top-level commas, so an empty list adds none.
                foreach (string parameterText in SplitTopLevel(header.Substring(next + 1, Math.Max(0, close - next - 1)), ','))
                {
                    member.Parameters.Add(ParseParameter(parameterText));
                }
                string after = close + 1 < header.Length ? header.Substring(close + 1) : "";
                Match throwsMatch = Regex.Match(after, @"\bthrows\s+(.*)$");
                if (throwsMatch.Success)
                {
                    member.Throws.AddRange(SplitTopLevel(throwsMatch.Groups[1].Value.Trim(), ','));
                }
                // A body makes a method header. Without a body, native methods become API
                // declarations, and every other method becomes an abstract method header.
                member.Kind = body != null ? DeclarationLineType.MethodHeader : member.HasModifier("native") ? DeclarationLineType.APIDeclaration : DeclarationLineType.AbstractMethodHeader;
            }
            else
            {
                member.Kind = DeclarationLineType.FieldDeclaration;
                member.IsConstructor = false;
                // Declarators holds everything from the name onward, so for "int a = 1, b" the
                // Declarators are "a = 1, b".
                member.Declarators = header.Substring(Math.Min(pos, header.Length)).Trim();
                // When the header has no separate type, the name stands in as the type.
                if (member.Type.Length == 0)
                {
                    member.Type = member.Name;
                }
            }
            owner.Members.Add(member);
        }

        private static JavaParameter ParseParameter(string text)
        {
            int pos = 0;
            // "final" and annotations are left out
            ReadModifiers(text, ref pos, new List<string>(), new List<string>());
            string declaration = text.Substring(pos);
            DeclarationParser.ParseParameter(ref declaration, out string name, out _, out string arraySuffix, out string templateArguments, out _, out string typeName, out bool isVarArgs, out _);
            // a varargs type keeps its "..." for the dimension that it adds
            return new JavaParameter { Name = name, Type = typeName + templateArguments + (isVarArgs ? arraySuffix.Substring(2) + "..." : arraySuffix) };
        }
    }
}
