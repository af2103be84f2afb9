/*
 * Rewrites VB.NET source, line by line, into a normalized VB-like text that later stages turn into
 * C#, C++, Java or Python, as the App flags select. DoCoreFixes splits the prepared source into a
 * mutable list and walks it by index. Helpers insert follow-on lines just after the current one,
 * which the walk then reaches, and overwrite consumed lines with an ignore marker that the walk
 * skips. Each line has continuations joined, comments converted, colons and single-line Ifs split,
 * and many textual rewrites applied before it is appended to a StringBuilder. Keyword sets, a
 * counter and a dictionary are static and shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// All state is static. The keyword sets built once by the static constructor, and the counter and
/// dictionary that MarkMultilineStrings clears in its finally block, are shared by every conversion
/// run in the process.
/// </summary>
internal static class CoreCleanupPass
{

    #region Private Fields

    /// <summary>
    /// Text that ReplaceCodeBlocksWithPlaceholder puts in place of each ':' while an XML literal is
    /// gathered, and that ReplacePlaceholderWithCodeBlocks turns back into ':'. The continuation
    /// and tag checks that run on the gathered text therefore see no colons.
    /// </summary>
    private const string LEFT_CURLY_PLACEHOLDER = "Dorbevo_temp_colon";

    /// <summary>
    /// Text that takes the place of each '-' in a gathered XML literal. IsContinuedOnNextLine
    /// treats a trailing '-' as an operator that continues the line, so with this text in place a
    /// literal ending in '-' is not read that way. '!--' and '--&gt;' are put back at once so
    /// comment delimiters still match.
    /// </summary>
    private const string RIGHT_CURLY_PLACEHOLDER = "Dorbevo_temp_dash";

    /// <summary>
    /// Shared prefix of the markers below. MarkMultilineStrings and DoCoreFixes insert these
    /// markers into a line to record where a string literal spanning several source lines begins
    /// and ends.
    /// </summary>
    private const string MULTILINE_PLACEHOLDER = "DorbevoTempMultiline";
    /// <summary>
    /// Inserted directly after the opening quote of a string that does not close on its own line.
    /// IsMultilineStringStart looks for it there, and EscapeBackslashes leaves the backslashes of
    /// such strings undoubled.
    /// </summary>
    public const string MULTILINE_OPEN_TAG_PLACEHOLDER = MULTILINE_PLACEHOLDER + "OpenTag";
    /// <summary>
    /// Inserted directly before the closing quote once it is found in the joined text.
    /// </summary>
    public const string MULTILINE_CLOSE_TAG_PLACEHOLDER = MULTILINE_PLACEHOLDER + "CloseTag";
    public const string MULTILINE_ESCAPED_PLACEHOLDER = MULTILINE_PLACEHOLDER + "SlashRSlashN";
    /// <summary>
    /// Takes the place of each doubled quote between the open and close of a marked string, so the
    /// pair no longer reads as two quote characters.
    /// </summary>
    public const string MULTILINE_DOUBLE_QUOTE_PLACEHOLDER = MULTILINE_PLACEHOLDER + "DoubleQuote";
    /// <summary>
    /// Placed between each pair of source lines that MarkMultilineStrings joins into one. When no
    /// closing quote turns up, DoCoreFixes turns it back into a CR LF line break.
    /// </summary>
    public const string MULTILINE_LINE_JOIN_PLACEHOLDER = MULTILINE_PLACEHOLDER + "StringLiteralLineJoin";

    /// <summary>
    /// Marker written over list entries that were merged into an earlier line. The main loop in
    /// DoCoreFixes skips any entry whose text equals it, so consumed lines produce no output of
    /// their own.
    /// </summary>
    private const string IGNORE_LINE = "ignore";

    /// <summary>
    /// Holds the VB type characters. ConvertLiterals turns them into suffixes on numeric literals,
    /// and ConvertTypeCharacters turns them into As clauses on identifiers. TypeNameForTypeChar
    /// maps each one to a type, for example '%' to Integer and '$' to String.
    /// </summary>
    private static readonly char[] comparisonOps = {'%', '&', '#', '!', '@', '$'};

    /// <summary>
    /// The two operators, '+' and '&amp;', that ConvertConcatenation scans for with IndexOfAny.
    /// </summary>
    private static readonly char[] bitwiseOps = { '+', '&'};

    /// <summary>
    /// Statement keywords that IsVB6Code tests at the start of a line. One of them followed by a
    /// space and a name marks the line as VB6 code, which triggers a note.
    /// </summary>
    private static readonly List<string> vb6DeserializeKeywordsList = new List<string> { "Set", "Let", "Kill", "Close", "Open" };

    /// <summary>
    /// Keywords from Keywords.VB_KEYWORDS that are not in LOWERCASE_KEYWORDS, plus "system",
    /// compared exactly by case. MassageKeyWords puts '@' before every occurrence of each entry
    /// that its search finds.
    /// </summary>
    private static readonly HashSet<string> massagedKeyWordsHashSet = new HashSet<string>();

    /// <summary>
    /// Same entries as massagedKeyWordsHashSet, but compared ignoring case. The pair can therefore
    /// tell a keyword in its listed spelling from the same word in another case (see
    /// NeedsFirstLetterToBeUpper).
    /// </summary>
    private static readonly HashSet<string> KeyWordsFirstUpperHashSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Wrapped around the counter value to build the keys under which IndexOfInterpolatedStringEnd
    /// hides brace blocks.
    /// </summary>
    private const string TEMP_DEFAULT_KEY = "dorbevo_temp";

    /// <summary>
    /// Numbers those keys within one MarkMultilineStrings call. It is reset to 0 in that method's
    /// finally block, so keys repeat across calls but not within one call.
    /// </summary>
    private static int tempCounter = 0;

    /// <summary>
    /// Maps each key to the brace text it hides while a line is scanned. Dictionary.Add throws on a
    /// duplicate key, and the per-call counter keeps keys distinct. The dictionary is emptied in
    /// MarkMultilineStrings' finally block after the text is put back.
    /// </summary>
    private static readonly Dictionary<string, string> tempObjectDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Which XML construct DoCoreFixes is reading while it gathers an XML literal across lines: a
    /// '&lt;?...?&gt;' declaration, a '&lt;!-- --&gt;' comment, an element tree, or none yet.
    /// </summary>
    private enum XMLState
    {
        VersionState = 0,
        CommentState = 1,
        HierarchyState = 2,
        NoState = 3,
    }

    #endregion

    /// <summary>
    /// Fills both keyword sets once, before the class is first used, with the same members. The two
    /// sets differ only in their comparer.
    /// </summary>
    static CoreCleanupPass()
    {
        foreach (string kw in Keywords.VB_KEYWORDS)
        {
            if (!Keywords.LOWERCASE_KEYWORDS.Contains(kw))
            {
                massagedKeyWordsHashSet.Add(kw);
                KeyWordsFirstUpperHashSet.Add(kw);
            }
        }
        // Because "system" is added here as well, NeedsFirstLetterToBeUpper("System") is true
        // while NeedsFirstLetterToBeUpper("system") is false.
        massagedKeyWordsHashSet.Add("system");
        KeyWordsFirstUpperHashSet.Add("system");
    }

    #region Public Methods

    /// <summary>
    /// Calling any static member makes the runtime run the static constructor first if it has not
    /// run yet, so a call here builds the keyword sets ahead of the first conversion.
    /// </summary>
    public static void InitStaticDataMembers()
    {
    }

    /// <summary>
    /// True only when name matches an entry ignoring case but not exactly, that is, a keyword
    /// written in a case other than its listed one. With the "system" entry, "System" gives true
    /// and "system" gives false. A word in neither set gives false.
    /// </summary>
    public static bool NeedsFirstLetterToBeUpper(string name)
    {
        if (KeyWordsFirstUpperHashSet.Contains(name) && !massagedKeyWordsHashSet.Contains(name))
            return true;

        return false;
    }

    /// <summary>
    /// Marks keywords used as identifiers with '@', in three passes over the line. Bracket-escaped
    /// names lose their brackets and gain '@' where needed. Each occurrence of a
    /// massagedKeyWordsHashSet entry gets '@'. A lowercase keyword right after a dot gets '@' after
    /// the dot.
    /// </summary>
    private static void MassageKeyWords(ref string line)
    {
        const string AT = "@";

        // Remove the brackets around escaped keywords and add "@" where needed
        int i = -1;
        // After each rewrite, i stays at the former '[', so the next search starts one past it and
        // never revisits the same bracket. App.cancelConversion is checked on each round so a long
        // line can be abandoned.
        while ((i = StringFunctions.IndexOf(line, '[', i + 1)) > -1)
        {
            if (App.cancelConversion)
                return;

            // Index of the ']' that matches the '[' at i, or -1 when there is none, in which case
            // the bracket is left as it is.
            int j = BracketParsing.IndexOfEndBracket(line, i);
            if (j > -1)
            {
                string step1 = line.Substring(i + 1, j - i - 1);
                // Only a plain identifier between the brackets counts. Anything else, such as an
                // index expression, is left alone.
                if (WordFunctions.IsIdentifier(step1))
                {
                    if (i > 0)
                    {
                        // In type position, after As, Is, New or Of, an escaped [Delegate] or
                        // [Enum] becomes System.Delegate or System.Enum instead of an '@' name.
                        // For example, 'As [Enum]' becomes 'As System.Enum'.
                        if (step1 == VBKeywords.DELEGATE || step1 == VBKeywords.ENUM)
                        {
                            string temp = line.Substring(0, i).TrimEnd();
                            if (StringFunctions.EndsAt(temp, -1, "As", false, false, true) || StringFunctions.EndsAt(temp, -1, "Is", false, false, true) || StringFunctions.EndsAt(temp, -1, "New", false, false, true) || StringFunctions.EndsAt(temp, -1, "Of", false, false, true))
                            {
                                if (step1 == VBKeywords.DELEGATE)
                                    line = GeneralFunctions.Replace(line, i, (j - i) + 1, "System.Delegate");
                                else
                                    line = GeneralFunctions.Replace(line, i, (j - i) + 1, "System.Enum");
                                continue;
                            }
                        }
                    }
                    // The ']' is removed first. Removing it at j leaves the '[' at i where it is,
                    // whereas removing '[' first would shift the ']' to j - 1.
                    line = line.Remove(j, 1);
                    line = line.Remove(i, 1);
                    // Names that Keywords.NeedsAtPrefix asks for always get '@' at i.
                    if (Keywords.NeedsAtPrefix(step1))
                    {
                        line = line.Substring(0, i) + AT + line.Substring(i).TrimStart();
                    }
                    else if (Keywords.IsKeyword(step1))
                    {
                        // Other keywords get '@' when they are neither a built-in type name nor
                        // Enum. Otherwise they get it only when they are not a capitalized name
                        // followed by '.' (j - 1 now points just past the name) and do not follow
                        // ' As ' or ' New '. So '[String].Empty' and 'As [Integer]' end up as
                        // 'String.Empty' and 'As Integer', without '@'.
                        if (!TypeChecks.IsBuiltInTypeName(step1) && step1 != VBKeywords.ENUM || (j - 1 >= line.Length || line[j - 1] != '.' || !char.IsUpper(step1[0])) && !StringFunctions.EndsAt(line, i - 1, " As ", false, false, false) && !StringFunctions.EndsAt(line, i - 1, " New ", false, false, false))
                            line = line.Substring(0, i) + AT + line.Substring(i).TrimStart();
                    }
                }
            }
        }

        // Pass two prefixes every hit for each entry with '@'. The ind++ moves past the inserted
        // '@', so the next search starts after the keyword's first letter and the same occurrence
        // is not prefixed twice.
        foreach (string str in massagedKeyWordsHashSet)
        {
            int ind = -1;
            while ((ind = StringFunctions.IndexOf(line, str, ind + 1, false, true)) > -1)
            {
                line = line.Insert(ind, AT);
                ind++;
            }
        }

        // Check to see if any keywords were preceded by a dot. If so,
        // precede those keywords by "@".
        if (line.IndexOf('.') > -1)
        {
            // Searches for '.' followed by each lowercase keyword and puts '@' after the dot,
            // turning '.kw' into '.@kw'. The i++ then skips the '@' so the same hit is not found
            // again.
            foreach (string str in Keywords.LOWERCASE_KEYWORDS)
            {
                i = -1;
                while ((i = StringFunctions.IndexOf(line, "." + str, i + 1, false, false)) > -1)
                {
                    if (App.cancelConversion)
                        return;

                    // "gettype" after a dot is left alone, and so are hits that come right after
                    // System or System.Reflection.
                    if (str != "gettype")
                    {
                        string temp = line.Substring(0, i);
                        if (!StringFunctions.EndsAt(temp, -1, "System", false, false, false) && !StringFunctions.EndsAt(temp, -1, "System.Reflection", false, false, false))
                        {
                            // ".new" stays unprefixed after Me, MyBase or MyClass, where it calls
                            // a constructor. Elsewhere it gets '@' like any other keyword.
                            if (str != "new" || (!StringFunctions.EndsAt(temp, -1, "Me", false, false, false) && !StringFunctions.EndsAt(temp, -1, "MyBase", false, false, false) && !StringFunctions.EndsAt(temp, -1, "MyClass", false, false, false)))
                            {
                                string substring = line.Substring(i + 1, str.Length);
                                line = GeneralFunctions.Replace(line, i + 1, str.Length, "@" + substring);
                                i++;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tells a REM comment apart from an identifier that begins with REM. The character after the
    /// three letters must be absent, whitespace, or something other than an identifier character,
    /// digit or underscore. 'REM note' and 'REM' give true, while 'REMARK = 1' and 'REM2 = 0' give
    /// false.
    /// </summary>
    private static bool IsRemComment(string line)
    {
        if (StringFunctions.StartsAt(line, 0, "REM", true, false, false))
        {
            string str = line.Trim();
            if (str.Length == 3)
                return true;

            if (char.IsWhiteSpace(str[3]))
                return true;

            if (WordFunctions.IsIdentifierChar(str[3]) || char.IsDigit(str[3]) || str[3] == '_')
                return false;
            else
                return true;
        }

        return false;
    }
    #endregion
    #region Functions to Convert to C#

    /// <summary>
    /// Splits a declaration that has several declarators at its first top-level comma. line keeps
    /// the first declarator. remainder gets the current indent, the shared keyword and modifiers,
    /// and everything after the comma. For example, 'Dim a, b As Integer' leaves line as 'Dim a As
    /// Integer' and remainder as 'Dim b As Integer'. remainder stays empty when nothing is split,
    /// and it still holds any later declarators with their commas.
    /// </summary>
    public static void SplitMultipleDeclarators(string keyword, ref string line, out string remainder)
    {
        remainder = "";
        if (line.IndexOf('=') > -1)
        {
            // query expressions are left alone
            if (StringFunctions.IndexOfIgnoreCase(line, "=from", 0, false) > -1 || StringFunctions.IndexOfIgnoreCase(line, "=aggregate", 0, false) > -1)
            {
                return;
            }
            if (StringFunctions.IndexOfIgnoreCase(line, "= from", 0, false) > -1 || StringFunctions.IndexOfIgnoreCase(line, "= aggregate", 0, false) > -1)
            {
                return;
            }
        }

        // The comma must be outside brackets and strings, so 'Dim a(1, 2), b' splits after ')' and
        // not inside the bounds.
        int commaIndex = IndexOfTopLevelComma(line);

        if (commaIndex > 0)
        {
            string declarationPrefix = "";
            string lastKeyword = keyword;
            int lastKeywordIndex = StringFunctions.IndexOf(line, lastKeyword, 0, false, true);
            bool searching = true;
            // Walks the words after keyword, skipping Shadows, ReadOnly, Const, Shared and
            // WithEvents, until it reaches the first other word, which is the first declarator's
            // name. Everything before that name becomes the prefix repeated for the remainder. For
            // example, 'Private Shared ReadOnly x, y' gives the prefix 'Private Shared ReadOnly'
            // when keyword is Private.
            do
            {
                int afterLastKeyword = lastKeywordIndex + lastKeyword.Length;
                lastKeyword = WordFunctions.GetNextWord(line, afterLastKeyword);
                if (lastKeyword.Length == 0)
                {
                    // When no word follows the keyword at all, the keyword alone is reused as the
                    // prefix.
                    declarationPrefix = keyword;
                    searching = false;
                }
                else if (lastKeyword == VBKeywords.SHADOWS || lastKeyword == VBKeywords.READONLY || lastKeyword == VBKeywords.CONST || lastKeyword == VBKeywords.SHARED || lastKeyword == VBKeywords.WITHEVENTS)
                {
                    lastKeywordIndex = StringFunctions.IndexOf(line, lastKeyword, afterLastKeyword, false, true);
                }
                else
                {
                    lastKeywordIndex = StringFunctions.IndexOf(line, lastKeyword, afterLastKeyword, false, true);

                    // The prefix is the text up to the first declarator's name, trimmed.
                    declarationPrefix = line.Substring(0, lastKeywordIndex).Trim();

                    searching = false;
                }
                if (App.cancelConversion) { return; }
            } while (searching);

            // rest excludes the comma, and line is cut back to the first declarator.
            string rest = line.Substring(commaIndex + 1).Trim();
            line = line.Substring(0, commaIndex).TrimEnd(' ');

            if (StringFunctions.IndexOf(line, " " + VBKeywords.AS + " ", 0, false, true) == -1)
            {
                // the first declarator shares the type of the following ones
                int asIndex = StringFunctions.IndexOf(rest, " " + VBKeywords.AS + " ", 0, false, true);
                // Decompose cuts at the first comma it splits on, so from 'b As Integer, c As
                // String' only ' As Integer' is appended. Nothing is appended when no later
                // declarator has a type.
                if (asIndex > -1)
                {
                    string typeClause = StringFunctions.Decompose(rest.Substring(asIndex), ',', false)[0];
                    line = line + typeClause;
                }
            }

            // The caller receives the rest as a new declaration at the current indent, for example
            // 'Dim b As Integer'.
            remainder = StringFunctions.CurrentIndent + declarationPrefix + " " + rest;
        }
    }

    /// <summary>
    /// Splits 'ReDim a(5), b(3)', or its ReDim Preserve form, at the first top-level comma.
    /// tempLine keeps 'ReDim a(5)', and 'ReDim b(3)' is inserted into lines right after index i
    /// with the same keyword and the current indent. Lines without a comma, or whose commas are all
    /// inside brackets or strings, are left unchanged.
    /// </summary>
    public static void SplitReDimStatement(ref string tempLine, List<string> lines, ref int i)
    {
        if (tempLine.IndexOf(',') == -1)
            return;

        if (GeneralFunctions.IndexOf(tempLine, VBKeywords.REDIM) > -1)
        {
            // ReDim Preserve is tested before plain ReDim, because the plain test would also match
            // it and the inserted line would then lose Preserve.
            if (StringFunctions.StartsAt(tempLine, 0, VBKeywords.REDIM_PRESERVE, true, false, true))
            {
                int indexOfComma = IndexOfTopLevelComma(tempLine);
                if (indexOfComma > 0)
                {
                    string rest = tempLine.Substring(indexOfComma + 1).Trim();
                    tempLine = tempLine.Substring(0, indexOfComma).TrimEnd(' ');

                    string indent = StringFunctions.CurrentIndent;
                    // i is incremented before the insert, so it ends up holding the index of the
                    // inserted entry.
                    i = i + 1;
                    lines.Insert(i, indent + VBKeywords.REDIM_PRESERVE + " " + rest);
                    return;
                }
            }
            else if (StringFunctions.StartsAt(tempLine, 0, VBKeywords.REDIM, true, false, true))
            {
                int indexOfComma = IndexOfTopLevelComma(tempLine);
                if (indexOfComma > 0)
                {
                    string rest = tempLine.Substring(indexOfComma + 1).Trim();
                    tempLine = tempLine.Substring(0, indexOfComma).TrimEnd(' ');

                    string indent = StringFunctions.CurrentIndent;
                    i = i + 1;
                    lines.Insert(i, indent + VBKeywords.REDIM + " " + rest);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first comma outside round and curly brackets and outside string literals, or -1.
    /// The search starts at index 1, so a comma at index 0 is never reported. For example, 'x(1,
    /// 2), y' returns the index of the comma before y.
    /// </summary>
    private static int IndexOfTopLevelComma(string tempLine)
    {
        int ind = 0;
        while ((ind = tempLine.IndexOf(',', ind + 1)) > 0)
        {
            if (!BracketParsing.IsInsideBrackets(tempLine, ind, BracketType.Round) && !BracketParsing.IsInsideBrackets(tempLine, ind, BracketType.Curly) && !StringFunctions.IsInsideStringLiteral(tempLine, ind))
            {
                return ind;
            }
        }

        return -1;
    }

    /// <summary>
    /// Runs the whole cleanup over a source text and returns the rewritten text. Each processed
    /// entry is appended as one output line, preceded by its conversion notes, with CR LF between
    /// lines. codeLineCount receives the final list size minus the blank and comment lines counted
    /// on the way. isSnippet skips the header and sends lines through HandleSnippetLine. An empty
    /// string is returned as soon as App.cancelConversion is seen.
    /// </summary>
    public static string DoCoreFixes(string source, out int codeLineCount, bool isSnippet, string conversionId)
    {
        // Tick count at the start. The elapsed ticks are reported to Timing at the end when timing
        // is enabled.
        int startTicks = Environment.TickCount;
        codeLineCount = 0;

        SourceCleanup.Prepare(ref source);

        // A List rather than an array, because later steps insert split-off lines after the
        // current entry and overwrite consumed entries with IGNORE_LINE.
        List<string> txtLines = new List<string>(StringFunctions.SplitLines(source));
        bool importsCollections = false;

        int importsIndex = -1;
        // Scans the source for 'Imports System.Collections' that is not followed by '.', so
        // 'Imports System.Collections.Generic' alone does not count. A match that ends exactly at
        // the end of the source does not count either. The flag is later passed to
        // CollectionTypes.Convert.
        while ((importsIndex = GeneralFunctions.IndexOf(source, VBKeywords.IMPORTS + " System.Collections", importsIndex + 1)) > -1)
        {
            if (App.cancelConversion)
                return "";

            int afterImports = importsIndex + (VBKeywords.IMPORTS + " System.Collections").Length;
            if (afterImports < source.Length && StringFunctions.NextNonSpaceChar(source, afterImports) != '.')
            {
                importsCollections = true;
                break;
            }
        }

        StringBuilder sb = new StringBuilder();
        // Set when a line carries on onto the next entry. continuationPrefix then holds the text
        // gathered so far, and the next entry is joined onto it instead of being output on its
        // own.
        bool inContinuation = false;
        string continuationPrefix = "";
        // Blank and comment lines counted here are subtracted from the list size to give
        // codeLineCount.
        int emptyLineCount = 0;
        int commentedCount = 0;
        // True from an enum declaration with no modifiers or only access modifiers until its End
        // Enum. Lines in that range get only a reduced set of rewrites.
        bool inEnum = false;
        bool isQueryContinuation = false;
        bool isXmlContinuation = false;
        // The header is written once, before the first line that is real code, meaning not blank,
        // not a directive, not an Option statement and not an ordinary comment.
        bool headerWritten = false;
        bool timingEnabled = Timing.Enabled;
        // Declared outside the loop so the last line read is still available when an open
        // continuation is flushed after the loop.
        string tempLine = "";
        int lineIndex = -1;

        // The condition reads txtLines.Count on every round, so entries inserted during the walk
        // are reached in order. The index is advanced inside the try, so every 'continue' moves on
        // to the next entry.
        while (lineIndex < txtLines.Count - 1)
        {
            if (App.cancelConversion)
                return "";

            // Notes are collected per line and written just before that line's text.
            ConversionNotes.Reset();
            string trailingComment = "";
            try
            {
                lineIndex++;
                // Where helpers insert new entries. It starts at the current line and moves
                // forward with each insert, so several inserted lines keep their order and all
                // come before the next existing line.
                int insertIndex = lineIndex;
                // Trailing CR and zero-width space characters are dropped.
                tempLine = txtLines[lineIndex].TrimEnd(new char[] { '\r', '\u200B' });

                // ignore any lines that are going to get deleted
                if (tempLine == IGNORE_LINE)
                    continue;

                // A CR left inside the text splits the entry. The part after the CR is inserted as
                // the next entry and handled on its own round.
                int rIndex = tempLine.IndexOf('\r');
                if (rIndex > -1)
                {
                    insertIndex++;
                    txtLines.Insert(insertIndex, tempLine.Substring(rIndex + 1));
                    tempLine = tempLine.Substring(0, rIndex);
                }
                App.UpdateProgressBarMed1(tempLine);

                if (timingEnabled)
                    Timing.StartEvent(tempLine, "CleanupPass", conversionId, false);

                // The header is written only when the walk is not inside a continuation, the
                // source is not a snippet, no header has been written yet, and the line is neither
                // empty nor a '#' directive. Ordinary comments wait, but doc comments and code
                // lines trigger it, except lines starting with 'Option '. Leading comments and
                // Option lines are therefore output before the header.
                if (!inContinuation && !isSnippet && !headerWritten && tempLine.Length > 0 && !StringFunctions.StartsAt(tempLine, 0, '#', true))
                {
                    if (GeneralFunctions.StartsWith(tempLine, "'''") || !StringFunctions.StartsAt(tempLine, 0, CommentHandling.VB_COMMENT, true, true, true))
                    {
                        if (!StringFunctions.StartsAt(tempLine, 0, "Option ", true, false, false))
                        {
                            headerWritten = true;
                            // precededByText tells HeaderWriter whether the previous source line
                            // had text. needNewLine comes back true when a blank line should
                            // separate the header from this line.
                            bool precededByText = lineIndex > 0 && txtLines[lineIndex - 1].Trim().Length > 0;
                            bool needNewLine = false;
                            HeaderWriter.Instance.WriteHeader(source, sb, precededByText, ref needNewLine);
                            if (needNewLine)
                            {
                                // if the next line is blank, don't add another
                                if (lineIndex + 1 >= txtLines.Count || txtLines[lineIndex + 1].Trim().Length != 0)
                                    sb.Append("\r\n");
                            }
                        }
                    }
                }

                bool lineDone = false;
                // Imports handling applies only to lines that start a statement, not to
                // continuation fragments.
                if (!inContinuation && tempLine.Length > 0)
                {
                    // 'Imports <xmlns...>' has no counterpart in the target, so the line is
                    // commented out with a note and skips all other rewrites.
                    if (StringFunctions.StartsAt(tempLine, 0, VBKeywords.IMPORTS + " <", true, true, true) || StringFunctions.StartsAt(tempLine, 0, VBKeywords.IMPORTS + "<", true, true, true))
                    {
                        ConversionNotes.AddNote(ConversionNote.TargetLanguageDoesNotAllowImportingXMLNamespaces);
                        tempLine = CommentHandling.CommentOut(tempLine);
                        lineDone = true;
                    }
                    else if (StringFunctions.StartsAt(tempLine, 0, VBKeywords.IMPORTS + " ", true, false, false) && tempLine.IndexOf(',') > -1)
                    {
                        // 'Imports A, B' is split into one Imports line per name, each inserted
                        // after the current entry with its indentation. The 'continue' then leaves
                        // the current entry out of the output, and the walk processes the new
                        // lines next. For example, 'Imports System, System.IO' gives two lines.
                        int importsInd = StringFunctions.IndexOf(tempLine, VBKeywords.IMPORTS + " ", 0, false, false);
                        string[] imports = StringFunctions.Decompose(tempLine.Substring(importsInd + (VBKeywords.IMPORTS + " ").Length).Trim(), ',', false);
                        if (imports.Length > 1)
                        {
                            string ws = StringFunctions.GetWhiteSpace(tempLine);
                            for (int j = 0; j < imports.Length; j++)
                            {
                                insertIndex++;
                                txtLines.Insert(insertIndex, ws + VBKeywords.IMPORTS + " " + imports[j].Trim());
                            }
                            continue;
                        }
                    }
                }

                if (!lineDone)
                {
                    bool joined;
                    // Joins this entry onto the held text. If the prefix ends in '.' or '(', they
                    // are joined without a space, so 'Foo(' plus 'x)' gives 'Foo(x)'. A line
                    // starting with '.' also joins without a space ('obj' plus '.Bar()'), unless
                    // the prefix ends in ',' or '{' or its last word is a keyword. Otherwise the
                    // prefix is used as it stands: one held from ' _' keeps the space before the
                    // underscore, and one held from an implicit continuation already ends in a
                    // space.
                    if (inContinuation)
                    {
                        joined = true;
                        // The fragment is normalized and its tabs replaced here, because the
                        // normalization further down is skipped for joined lines.
                        StringFunctions.NormalizeSpacing(ref tempLine);

                        // make sure there are no tabs; replace tabs with spaces
                        tempLine = StringFunctions.Replace(tempLine, "\t", Indentation.INDENT, true, false, true);

                        if (StringFunctions.EndsAt(continuationPrefix, -1, '.', true) || StringFunctions.EndsAt(continuationPrefix, -1, '(', true))
                        {
                            tempLine = continuationPrefix.TrimEnd() + tempLine.Trim();
                        }
                        else if (StringFunctions.StartsAt(tempLine, 0, '.', true) && !StringFunctions.EndsAt(continuationPrefix, -1, ',', true) && !StringFunctions.EndsAt(continuationPrefix, -1, '{', true))
                        {
                            string lastWord = WordFunctions.GetPreviousWord(continuationPrefix.TrimEnd(), -1);
                            if (lastWord.Length > 0 && Keywords.IsKeyword(lastWord))
                            {
                                tempLine = continuationPrefix + tempLine.Trim();
                            }
                            else
                            {
                                tempLine = continuationPrefix.TrimEnd() + tempLine.Trim();
                            }
                        }
                        else
                        {
                            tempLine = continuationPrefix + tempLine.Trim();
                        }
                        // The continuation is used up. The joined text now goes through the
                        // remaining rewrites like a normal line and may itself start a new
                        // continuation.
                        inContinuation = false;
                    }
                    else
                    {
                        joined = false;
                    }

                    // In a comment line only the leading tabs become indentation, so tabs inside
                    // the comment text stay as written. In code lines every tab that Replace finds
                    // is swapped.
                    if (!joined && tempLine.Length > 0)
                    {
                        if (StringFunctions.StartsAt(tempLine, 0, CommentHandling.VB_COMMENT, true, true, true))
                        {
                            if (GeneralFunctions.IndexOf(tempLine, "\t") > -1)
                            {
                                int leadingLength = tempLine.Length - tempLine.TrimStart().Length;
                                tempLine = tempLine.Substring(0, leadingLength).Replace("\t", Indentation.INDENT) + tempLine.Substring(leadingLength);
                            }
                        }
                        else
                        {
                            tempLine = StringFunctions.Replace(tempLine, "\t", Indentation.INDENT, true, false, true);
                        }
                    }

                    trailingComment = "";
                    // For whole-line comments, a line starting with exactly three quote marks is
                    // an XML doc comment and goes to ConvertXmlDocComment. Any other comment line
                    // is an ordinary comment whose VB marker becomes the target marker.
                    if (!joined && StringFunctions.StartsAt(tempLine, 0, CommentHandling.VB_COMMENT, true, true, true))
                    {
                        if (StringFunctions.StartsAt(tempLine, 0, "'''", true, true, true) && !StringFunctions.StartsAt(tempLine, 0, "''''", true, true, true))
                        {
                            LineConversion.ConvertXmlDocComment(ref tempLine);
                        }
                        else
                        {
                            SourceCleanup.TrimTrailing(ref tempLine);
                            // A comment that is empty after trailing cleanup is left out of the
                            // output entirely.
                            if (tempLine.Trim().Length == 0)
                                continue;

                            // Counted so that comment lines are excluded from codeLineCount.
                            commentedCount++;
                            tempLine = StringFunctions.Replace(tempLine, CommentHandling.VB_COMMENT, CommentHandling.TARGET_COMMENT, false, false, true);
                        }
                    }
                    else
                    {
                        bool isXmlLiteral = false;

                        // For a REM comment, the first 'rem' found is replaced by the target
                        // comment marker, and the line skips all code rewrites.
                        if (!joined && IsRemComment(tempLine))
                        {
                            int remIndex = StringFunctions.IndexOfIgnoreCase(tempLine, "rem", 0, false);
                            if (remIndex > -1)
                            {
                                tempLine = GeneralFunctions.Replace(tempLine, remIndex, 3, CommentHandling.TARGET_COMMENT);
                                commentedCount++;
                                lineDone = true;
                            }
                        }

                        if (!lineDone)
                        {
                            // Joined lines were already normalized before the join.
                            if (!joined)
                                StringFunctions.NormalizeSpacing(ref tempLine);

                            if (tempLine.Length > 0)
                            {
                                bool newLineInserted;
                                // Both helpers receive the list and the current index. When either
                                // one reports inserting a line, nothing is output for this entry
                                // on this round, and the walk moves on to the list's next entry.
                                NodeTransformer.ReplaceCollectionDeclInLine(tempLine, txtLines, lineIndex, out newLineInserted);
                                if (newLineInserted)
                                    continue;

                                NodeTransformer.ReplaceDictionaryInitWithEqualsInLine(tempLine, txtLines, lineIndex, out newLineInserted);
                                if (newLineInserted)
                                    continue;

                                // For a line with an interpolated string ($"), the trailing
                                // comment is split off only after InterpolatedStrings.Convert has
                                // rewritten the line. Other lines lose the comment now, so the
                                // string work below does not see comment text.
                                bool hasInterpolatedString = StringFunctions.IndexOf(tempLine, "$\"", 0, false, true) > -1;
                                if (!hasInterpolatedString)
                                    CommentHandling.SplitOffComment(ref tempLine, out trailingComment);

                                bool joinedLines;
                                bool closeNotFound;
                                // Joins a string literal that runs onto later entries into this
                                // entry and marks its bounds. The consumed entries become
                                // IGNORE_LINE.
                                MarkMultilineStrings(ref tempLine, txtLines, lineIndex, out joinedLines, out closeNotFound);
                                // When no closing quote exists anywhere after, all markers are
                                // removed, the join markers become real line breaks, and the text
                                // is prefixed with the target comment marker and given a note. The
                                // remaining rewrites are skipped.
                                if (closeNotFound)
                                {
                                    ConversionNotes.AddNote(ConversionNote.StringLiteralCloseNotFound);
                                    tempLine = tempLine.Replace(MULTILINE_OPEN_TAG_PLACEHOLDER, "").Replace(MULTILINE_CLOSE_TAG_PLACEHOLDER, "").Replace(MULTILINE_ESCAPED_PLACEHOLDER, "").Replace(MULTILINE_DOUBLE_QUOTE_PLACEHOLDER, "").Replace(MULTILINE_LINE_JOIN_PLACEHOLDER, "\r\n");
                                    tempLine = CommentHandling.TARGET_COMMENT + tempLine;
                                    lineDone = true;
                                }
                                else if (hasInterpolatedString)
                                {
                                    InterpolatedStrings.Convert(ref tempLine, txtLines, lineIndex);
                                    CommentHandling.SplitOffComment(ref tempLine, out trailingComment);
                                }
                            }
                        }

                        if (!lineDone)
                        {
                            // Explicit continuation. A line holding only '_' becomes blank. A line
                            // ending in ' _' stores its text, minus the underscore, as
                            // continuationPrefix and outputs nothing yet. If the next entry is a
                            // comment or REM line, the underscore is simply dropped and the line
                            // stands alone. An underscore with no space before it is not treated
                            // as a continuation here.
                            if (StringFunctions.EndsAt(tempLine, -1, '_', true))
                            {
                                if (tempLine.Trim() == "_")
                                {
                                    tempLine = "";
                                }
                                else if (StringFunctions.EndsAt(tempLine, tempLine.Length - 1, " _", true, true, true))
                                {
                                    if (lineIndex + 1 < txtLines.Count && (StringFunctions.StartsAt(txtLines[lineIndex + 1], 0, CommentHandling.VB_COMMENT, true, true, true) || IsRemComment(txtLines[lineIndex + 1])))
                                    {
                                        tempLine = tempLine.TrimEnd(new char[] { ' ', '_' });
                                    }
                                    else
                                    {
                                        inContinuation = true;
                                        continuationPrefix = tempLine.TrimEnd(' ').TrimEnd('_');
                                        continue;
                                    }
                                }
                            }
                            else if (!StringFunctions.StartsAt(tempLine, 0, '<', true))
                            {
                                // A '<' after the first character may begin a CDATA section or an
                                // XML literal. Lines that start with '<' are not examined here.
                                int ltIndex = StringFunctions.IndexOf(tempLine, '<', 0);
                                if (ltIndex > 0)
                                {
                                    // For single-line CDATA, contentStart is the index of the last
                                    // '[' of '<![CDATA[' and endIndex is the index of the final
                                    // '>'. In 'x = <![CDATA[abc]]>', '<' is at 4, contentStart is
                                    // 12, cdataEnd is 16 and endIndex is 18. The 15 characters
                                    // from index 4 become a CreateCDataSection call on "abc". This
                                    // is done only for C# output.
                                    if (StringFunctions.StartsAt(tempLine, ltIndex, "<![CDATA[", true, true, true))
                                    {
                                        int contentStart = ltIndex + "<![CDATA[".Length - 1;
                                        int cdataEnd = GeneralFunctions.IndexOf(tempLine, "]]>", contentStart);
                                        if (cdataEnd > -1)
                                        {
                                            if (App.IsCSharp)
                                            {
                                                int endIndex = cdataEnd + 2;
                                                string literal = "\"" + tempLine.Substring(contentStart + 1, cdataEnd - contentStart - 1) + "\"";
                                                tempLine = GeneralFunctions.Replace(tempLine, ltIndex, endIndex - ltIndex + 1, "new System.Xml.XmlDocument().CreateCDataSection(" + literal + ")");
                                            }
                                        }
                                        else
                                        {
                                            // The CDATA runs onto later entries. They are appended
                                            // after the opening of a verbatim string, with CR LF
                                            // between them, and are marked IGNORE_LINE up to the
                                            // entry holding ']]>'. Any text after the '>' on that
                                            // entry is appended to the result.
                                            string literal = "@\"" + tempLine.Substring(contentStart + 1);
                                            for (int k = lineIndex + 1; k < txtLines.Count; k++)
                                            {
                                                string nextLine = txtLines[k].TrimEnd();
                                                cdataEnd = GeneralFunctions.IndexOf(nextLine, "]]>", 0);
                                                if (cdataEnd > -1)
                                                {
                                                    int endIndex = cdataEnd + 2;
                                                    literal = literal + "\r\n" + nextLine.Substring(0, cdataEnd) + "\"";
                                                    tempLine = tempLine.Substring(0, ltIndex) + "new System.Xml.XmlDocument().CreateCDataSection(" + literal + ")";
                                                    if (endIndex < nextLine.Length - 1)
                                                        tempLine += nextLine.Substring(endIndex + 1);
                                                    txtLines[k] = IGNORE_LINE;
                                                    break;
                                                }
                                                literal = literal + "\r\n" + nextLine;
                                                txtLines[k] = IGNORE_LINE;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A '<' counts as the start of an XML literal when the
                                        // previous non-space character is '=', or when it follows
                                        // 'select' or 'return'. It also counts when it opens an
                                        // argument after '(' or ',' inside parentheses, on a line
                                        // that does not mention function, sub, property, operator,
                                        // delegate or event. That last rule keeps '<' in
                                        // declaration parameter lists out.
                                        char previousChar = StringFunctions.PreviousNonSpaceChar(tempLine, ltIndex - 1);
                                        bool insideParens = BracketParsing.IsInsideBrackets(tempLine, ltIndex, BracketType.Round);
                                        bool isArgument = previousChar != '=' && insideParens && (previousChar == '(' || previousChar == ',') && StringFunctions.IndexOfIgnoreCase(tempLine, "function", 0, false) == -1 && StringFunctions.IndexOfIgnoreCase(tempLine, "sub", 0, false) == -1 && StringFunctions.IndexOfIgnoreCase(tempLine, "property", 0, false) == -1 && StringFunctions.IndexOfIgnoreCase(tempLine, "operator", 0, false) == -1 && StringFunctions.IndexOfIgnoreCase(tempLine, "delegate", 0, false) == -1 && StringFunctions.IndexOfIgnoreCase(tempLine, "event", 0, false) == -1;
                                        if (previousChar == '=' || isArgument || StringFunctions.EndsAt(tempLine, ltIndex - 1, "select", true, false, false) || StringFunctions.EndsAt(tempLine, ltIndex - 1, "return", true, false, false))
                                        {
                                            // Gathers the literal from this entry onward,
                                            // appending later entries until the state tracking
                                            // below judges it complete. The gathered entries
                                            // become IGNORE_LINE, and the whole literal is then
                                            // commented out because the target has no XML
                                            // literals.
                                            XMLState state = XMLState.NoState;
                                            bool complete = false;
                                            int searchFrom = 0;
                                            bool embeddedExpression = false;
                                            string tagName = "";
                                            isXmlLiteral = true;
                                            // The finally block puts ':' and '-' back even if
                                            // gathering throws.
                                            ReplaceCodeBlocksWithPlaceholder(ref tempLine);
                                            try
                                            {
                                                for (int k = lineIndex; k < txtLines.Count; k++)
                                                {
                                                    // For each following entry, a trailing '_' is
                                                    // removed and a space is added unless the entry
                                                    // starts with '<' (or the text was explicitly or
                                                    // implicitly continued). The entry is then appended
                                                    // trimmed and marked IGNORE_LINE. For example, '<a>'
                                                    // followed by '<b/>' joins as '<a><b/>'.
                                                    if (k > lineIndex)
                                                    {
                                                        bool endsWithUnderscore = StringFunctions.EndsAt(tempLine, -1, '_', true);
                                                        if (endsWithUnderscore)
                                                            tempLine = tempLine.TrimEnd(new char[] { '_', ' ' });

                                                        bool addedSpace = false;
                                                        if (!StringFunctions.StartsAt(txtLines[k], 0, '<', true))
                                                        {
                                                            tempLine += " ";
                                                            addedSpace = true;
                                                        }
                                                        bool queryFlag = false;
                                                        bool xmlFlag = false;
                                                        bool continued;
                                                        if (endsWithUnderscore)
                                                            continued = false;
                                                        else if (GeneralFunctions.EndsWithChar(tempLine, '>'))
                                                            continued = false;
                                                        else
                                                            continued = IsContinuedOnNextLine(tempLine, txtLines, k, ref queryFlag, ref xmlFlag);

                                                        if (!addedSpace && (endsWithUnderscore || continued))
                                                            tempLine += " ";

                                                        tempLine += txtLines[k].Trim();
                                                        ReplaceCodeBlocksWithPlaceholder(ref tempLine);
                                                        txtLines[k] = IGNORE_LINE;
                                                    }

                                                    // ltIndex is searched again only after a declaration
                                                    // or comment has closed (searchFrom > 0) or when it
                                                    // is unset. On the first round it is the '<' found
                                                    // above.
                                                    if (searchFrom < tempLine.Length)
                                                    {
                                                        if (ltIndex == -1 || searchFrom > 0)
                                                            ltIndex = StringFunctions.IndexOf(tempLine, '<', searchFrom);
                                                    }

                                                    // When a new construct starts, '<?' means a
                                                    // declaration, '<!--' a comment, and anything else
                                                    // an element. A '<' as the last character leaves the
                                                    // state unset until more text is appended.
                                                    if (state == XMLState.NoState)
                                                    {
                                                        if (ltIndex < tempLine.Length - 1)
                                                        {
                                                            if (tempLine[ltIndex + 1] == '?')
                                                                state = XMLState.VersionState;
                                                            else if (StringFunctions.StartsAt(tempLine, ltIndex + 1, "!--", true, true, true))
                                                                state = XMLState.CommentState;
                                                            else
                                                                state = XMLState.HierarchyState;
                                                        }
                                                        else
                                                        {
                                                            state = XMLState.NoState;
                                                        }

                                                        if (state == XMLState.HierarchyState)
                                                        {
                                                            // '<<%=' or '<<%:' opens an element whose name is an
                                                            // embedded expression, so there is no tag name to
                                                            // count. Otherwise the tag name is read, and
                                                            // '<name/>' is complete at once.
                                                            if (StringFunctions.StartsAt(tempLine, ltIndex, "<<%=", true, true, true) || StringFunctions.StartsAt(tempLine, ltIndex, "<<%:", true, true, true))
                                                            {
                                                                embeddedExpression = true;
                                                            }
                                                            else
                                                            {
                                                                tagName = WordFunctions.GetNextName(tempLine, ltIndex + 1);
                                                                int afterTagName = GeneralFunctions.IndexOf(tempLine, tagName, ltIndex + 1) + tagName.Length;
                                                                if (StringFunctions.StartsAt(tempLine, afterTagName, "/>", true, true, true))
                                                                    complete = true;
                                                            }
                                                        }
                                                    }

                                                    // Declarations and comments end at '?>' or '-->',
                                                    // and what follows decides the next step. Another
                                                    // '<' on the line starts the next construct, and any
                                                    // other text ends the literal. At the end of the
                                                    // line, the literal continues only if the next code
                                                    // line starts with '<'. For example, '<?xml
                                                    // version="1.0"?>' followed by a line '<root/>' goes
                                                    // on to read the element.
                                                    if (state == XMLState.VersionState || state == XMLState.CommentState)
                                                    {
                                                        string closing;
                                                        if (state == XMLState.VersionState)
                                                            closing = "?>";
                                                        else
                                                            closing = "-->";

                                                        int closingIndex = StringFunctions.IndexOf(tempLine, closing, ltIndex, false, true);
                                                        if (closingIndex > -1)
                                                        {
                                                            searchFrom = closingIndex;
                                                            state = XMLState.NoState;
                                                            if (closingIndex + closing.Length < tempLine.Length)
                                                            {
                                                                if (StringFunctions.NextNonSpaceChar(tempLine, closingIndex + closing.Length) == '<')
                                                                    ltIndex = StringFunctions.IndexOf(tempLine, '<', closingIndex);
                                                                else
                                                                    complete = true;
                                                            }
                                                            else
                                                            {
                                                                int nextCodeLine = ExpressionParsing.NextCodeLineIndex(txtLines, k + 1);
                                                                if (nextCodeLine > -1)
                                                                {
                                                                    if (!StringFunctions.StartsAt(txtLines[nextCodeLine], 0, '<', true))
                                                                        complete = true;
                                                                }
                                                                else
                                                                {
                                                                    complete = true;
                                                                }
                                                            }
                                                        }
                                                    }

                                                    if (state == XMLState.HierarchyState)
                                                    {
                                                        // An element with an embedded-expression name ends
                                                        // when the text ends in '/>' and the next code line
                                                        // does not start with '<'.
                                                        if (embeddedExpression)
                                                        {
                                                            if (GeneralFunctions.EndsWith(tempLine, "/>"))
                                                            {
                                                                int nextCodeLine = ExpressionParsing.NextCodeLineIndex(txtLines, k + 1);
                                                                if (nextCodeLine <= -1 || !StringFunctions.StartsAt(txtLines[nextCodeLine], 0, '<', true))
                                                                    complete = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Tag counts decide completion. '.<name>' and
                                                            // '.<name ' are axis references, not tags, so they
                                                            // are subtracted. The literal is complete when there
                                                            // is one attributed opening tag, no close tag, and
                                                            // the first '/>' after it matches this '<'. It is
                                                            // also complete with one attributed opening, one
                                                            // close and no plain opening, or when close tags
                                                            // equal all openings. For example, in '<a><b/></a>',
                                                            // tag a has 1 close and 1 plain opening, so the
                                                            // literal is complete.
                                                            int closeTagCount = StringFunctions.CountOf(tempLine, "</" + tagName + ">");
                                                            int openTagCount = 0;
                                                            if (closeTagCount > 0)
                                                            {
                                                                openTagCount = StringFunctions.CountOf(tempLine, "<" + tagName + ">");
                                                                openTagCount -= StringFunctions.CountOf(tempLine, ".<" + tagName + ">");
                                                            }
                                                            int openTagWithAttributesCount = StringFunctions.CountOf(tempLine, "<" + tagName + " ");
                                                            openTagWithAttributesCount -= StringFunctions.CountOf(tempLine, ".<" + tagName + " ");
                                                            int selfCloseIndex = StringFunctions.IndexOf(tempLine, "/>", ltIndex + 1, false, true);
                                                            if (openTagWithAttributesCount == 1 && closeTagCount == 0 && selfCloseIndex > -1 && ltIndex == BracketParsing.IndexOfStartBracket(tempLine, selfCloseIndex + 1))
                                                                complete = true;
                                                            else if (openTagWithAttributesCount == 1 && closeTagCount == 1 && openTagCount == 0)
                                                                complete = true;
                                                            else if (closeTagCount > 0 && openTagCount + openTagWithAttributesCount == closeTagCount)
                                                                complete = true;
                                                        }
                                                    }

                                                    // If the literal is not complete, the next round
                                                    // appends the following entry.
                                                    if (complete)
                                                        break;
                                                }
                                            }
                                            finally
                                            {
                                                ReplacePlaceholderWithCodeBlocks(ref tempLine);
                                            }
                                            // The gathered literal is commented out as one line
                                            // with '//' directly. isXmlLiteral keeps colon
                                            // splitting and single-line If splitting away from it.
                                            ConversionNotes.AddNote(ConversionNote.NoEquivalentToXMLLiterals);
                                            tempLine = "//" + tempLine;
                                        }
                                    }
                                }
                            }

                            // Blank entries, including entries made only of NUL characters,
                            // produce an empty output line and count toward emptyLineCount.
                            if (!joined)
                            {
                                if (tempLine.Trim().Length == 0)
                                {
                                    emptyLineCount++;
                                    lineDone = true;
                                }
                                else if (tempLine.Trim().Trim('\0').Length == 0)
                                {
                                    tempLine = "";
                                    emptyLineCount++;
                                    lineDone = true;
                                }
                            }
                        }

                        if (!lineDone)
                        {
                            ConvertXmlAxisProperties(ref tempLine);

                            // An implicitly continued line outputs nothing now. It is held with
                            // one trailing space and joined to the next entry.
                            if (IsContinuedOnNextLine(tempLine, txtLines, lineIndex, ref isQueryContinuation, ref isXmlContinuation))
                            {
                                inContinuation = true;
                                continuationPrefix = tempLine + " ";
                                continue;
                            }

                            App.UpdateProgressBarMed1(tempLine);
                            SourceCleanup.TrimTrailing(ref tempLine);
                            if (tempLine.Trim().Length == 0)
                                continue;

                            FixKeywordCase(ref tempLine);
                            Indentation.NormalizeIndent(ref tempLine);

                            // In snippet mode HandleSnippetLine may take over the line. When it
                            // returns true, every remaining rewrite is skipped and the line is
                            // output as it stands.
                            if (!isSnippet || !ExpressionParsing.HandleSnippetLine(ref tempLine))
                            {
                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Assembly :", "Assembly:", false, false);
                                // Four replaces normalize the spacing around '=' before True,
                                // False and Nothing. For 'x =True', the first replace gives 'x  =
                                // True' and the third collapses it to 'x = True'. For a named
                                // argument 'a:=True', the first gives 'a: = True' and the second
                                // restores 'a:=True'.
                                if (tempLine.IndexOf('=') > -1)
                                {
                                    if (GeneralFunctions.IndexOf(tempLine, "True") > -1)
                                    {
                                        tempLine = StringFunctions.Replace(tempLine, "=True", " = True", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, ": = True", ":=True", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, "  = True", " = True", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, " =True", " = True", true, true, true);
                                    }
                                    if (GeneralFunctions.IndexOf(tempLine, "False") > -1)
                                    {
                                        tempLine = StringFunctions.Replace(tempLine, "=False", " = False", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, ": = False", ":=False", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, "  = False", " = False", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, " =False", " = False", true, true, true);
                                    }
                                    if (GeneralFunctions.IndexOf(tempLine, "Nothing") > -1)
                                    {
                                        tempLine = StringFunctions.Replace(tempLine, "=Nothing", " = Nothing", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, ": = Nothing", ":=Nothing", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, "  = Nothing", " = Nothing", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, " =Nothing", " = Nothing", true, true, true);
                                    }
                                    // Count and Length compared with 0 get the same treatment, so
                                    // 'Count=0' becomes 'Count = 0'.
                                    if (tempLine.IndexOf('0') > -1)
                                    {
                                        if (GeneralFunctions.IndexOfIgnoreCase(tempLine, "Count") > -1)
                                        {
                                            tempLine = StringFunctions.Replace(tempLine, "Count=0", "Count = 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Count =0", "Count = 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Count= 0", "Count = 0", true, true, false);
                                        }
                                        if (GeneralFunctions.IndexOfIgnoreCase(tempLine, "Length") > -1)
                                        {
                                            tempLine = StringFunctions.Replace(tempLine, "Length=0", "Length = 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Length =0", "Length = 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Length= 0", "Length = 0", true, true, false);
                                        }
                                    }
                                }
                                // The same spacing is applied to '<>' before True, False and
                                // Nothing, and to '<>' and '>' between Count or Length and 0. For
                                // example, 'x.Count>0' becomes 'x.Count > 0'.
                                if (tempLine.IndexOf('>') > -1)
                                {
                                    if (GeneralFunctions.IndexOf(tempLine, "True") > -1)
                                    {
                                        tempLine = StringFunctions.Replace(tempLine, "<>True", " <> True", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, "  <> True", " <> True", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, " <>True", " <> True", true, true, true);
                                    }
                                    if (GeneralFunctions.IndexOf(tempLine, "False") > -1)
                                    {
                                        tempLine = StringFunctions.Replace(tempLine, "<>False", " <> False", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, "  <> False", " <> False", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, " <>False", " <> False", true, true, true);
                                    }
                                    if (GeneralFunctions.IndexOf(tempLine, "Nothing") > -1)
                                    {
                                        tempLine = StringFunctions.Replace(tempLine, "<>Nothing", " <> Nothing", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, "  <> Nothing", " <> Nothing", true, true, true);
                                        tempLine = StringFunctions.Replace(tempLine, " <>Nothing", " <> Nothing", true, true, true);
                                    }
                                    if (tempLine.IndexOf('0') > -1)
                                    {
                                        if (GeneralFunctions.IndexOfIgnoreCase(tempLine, "Count") > -1)
                                        {
                                            tempLine = StringFunctions.Replace(tempLine, "Count<>0", "Count <> 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Count <>0", "Count <> 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Count<> 0", "Count <> 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Count>0", "Count > 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Count >0", "Count > 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Count> 0", "Count > 0", true, true, false);
                                        }
                                        if (GeneralFunctions.IndexOfIgnoreCase(tempLine, "Length") > -1)
                                        {
                                            tempLine = StringFunctions.Replace(tempLine, "Length<>0", "Length <> 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Length <>0", "Length <> 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Length<> 0", "Length <> 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Length>0", "Length > 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Length >0", "Length > 0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "Length> 0", "Length > 0", true, true, false);
                                        }
                                    }
                                }

                                ExpressionParsing.NormalizeOperators(ref tempLine);
                                ExpressionParsing.NormalizeComparisons(ref tempLine);

                                // "Dim" is redundant after a modifier
                                if (GeneralFunctions.IndexOf(tempLine, VBKeywords.DIM) > -1)
                                {
                                    // Each modifier is merged with Dim in either order, so
                                    // 'Private Dim x' and 'Dim Private x' both leave 'Private x'.
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.PRIVATE + " " + VBKeywords.DIM, VBKeywords.PRIVATE, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.DIM + " " + VBKeywords.PRIVATE, VBKeywords.PRIVATE, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.PUBLIC + " " + VBKeywords.DIM, VBKeywords.PUBLIC, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.DIM + " " + VBKeywords.PUBLIC, VBKeywords.PUBLIC, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.FRIEND + " " + VBKeywords.DIM, VBKeywords.FRIEND, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.DIM + " " + VBKeywords.FRIEND, VBKeywords.FRIEND, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.PROTECTED + " " + VBKeywords.DIM, VBKeywords.PROTECTED, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.DIM + " " + VBKeywords.PROTECTED, VBKeywords.PROTECTED, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.SHARED + " " + VBKeywords.DIM, VBKeywords.SHARED, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.DIM + " " + VBKeywords.SHARED, VBKeywords.SHARED, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.WITHEVENTS + " " + VBKeywords.DIM, VBKeywords.WITHEVENTS, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.DIM + " " + VBKeywords.WITHEVENTS, VBKeywords.WITHEVENTS, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.READONLY + " " + VBKeywords.DIM, VBKeywords.READONLY, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.DIM + " " + VBKeywords.READONLY, VBKeywords.READONLY, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.SHADOWS + " " + VBKeywords.DIM, VBKeywords.SHADOWS, false, true);
                                    tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.DIM + " " + VBKeywords.SHADOWS, VBKeywords.SHADOWS, false, true);
                                }

                                // Enum mode starts only for an enum declaration whose modifiers
                                // are none or an access-modifier combination. Any other modifier
                                // text leaves the flag off. The declaration line itself is already
                                // handled in enum mode.
                                if (!inEnum && LineClassifier.IsEnumDeclaration(tempLine))
                                {
                                    int enumIndex = StringFunctions.IndexOfIgnoreCase(tempLine, VBKeywords.ENUM, 0, true);
                                    string modifiers = tempLine.Substring(0, enumIndex).Trim();
                                    if (modifiers.Length == 0 || modifiers == VBKeywords.PUBLIC || modifiers == VBKeywords.PRIVATE || modifiers == VBKeywords.FRIEND || modifiers == VBKeywords.PROTECTED || modifiers == VBKeywords.PRIVATE + " " + VBKeywords.PROTECTED || modifiers == VBKeywords.PROTECTED + " " + VBKeywords.FRIEND)
                                        inEnum = true;
                                }
                                else if (inEnum && tempLine.Trim() == VBKeywords.END_ENUM)
                                {
                                    // Enum mode ends on an exact 'End Enum' line. The End Enum
                                    // line itself goes through the non-enum rewrites.
                                    inEnum = false;
                                }

                                if (tempLine.IndexOf('(') > -1)
                                    tempLine = StringFunctions.Replace(tempLine, "( Of", "(Of", true, false, true);

                                if (StringFunctions.StartsAt(tempLine, 0, '#', true))
                                {
                                    LineConversion.ConvertDirective(ref tempLine);
                                    if (tempLine.Length == 0)
                                        continue;

                                    if (StringFunctions.StartsAt(tempLine, 0, CommentHandling.TARGET_COMMENT, true, true, true) || (App.IsCSharp || App.IsCPlusPlus) && StringFunctions.StartsAt(tempLine, 0, "#pragma warning", true, true, true))
                                    {
                                        lineDone = true;
                                    }
                                    else if (App.IsCSharp)
                                    {
                                        if (StringFunctions.StartsAt(tempLine, 0, "#region", true, true, true) || StringFunctions.StartsAt(tempLine, 0, "#endregion", true, true, true))
                                            lineDone = true;
                                    }
                                    else if (App.IsCPlusPlus && (StringFunctions.StartsAt(tempLine, 0, "#pragma region", true, true, true) || StringFunctions.StartsAt(tempLine, 0, "#pragma endregion", true, true, true)))
                                    {
                                        lineDone = true;
                                    }
                                }

                                if (!lineDone)
                                {
                                    // Single-line If and Else forms are put into block form by
                                    // inserting their parts as following entries.
                                    if (!isXmlLiteral)
                                        SplitSingleLineIf(ref tempLine, ref insertIndex, txtLines);

                                    // Colon handling. A colon at the end of 'label:' stays when
                                    // the label is a non-keyword identifier or a line number;
                                    // otherwise the colon is dropped, so 'Else:' becomes 'Else'. A
                                    // colon inside the line moves the text after it to a new
                                    // entry. Colons in 'Assembly:' or ':=' are left alone, as are
                                    // colons IsNonStatementColon recognizes, colons in XML
                                    // literals and colons inside angle brackets.
                                    int colonIndex = StringFunctions.IndexOf(tempLine, ':', 0);
                                    if (colonIndex > 0 && !isXmlLiteral && !BracketParsing.IsInsideBrackets(tempLine, colonIndex, BracketType.Angle))
                                    {
                                        if (colonIndex == tempLine.Length - 1)
                                        {
                                            string label = tempLine.Substring(0, colonIndex).Trim();
                                            if ((!WordFunctions.IsIdentifier(label) || Keywords.IsKeyword(label)) && !LiteralFunctions.IsLineNumber(label))
                                                tempLine = tempLine.TrimEnd(':').TrimEnd();
                                        }
                                        else if (StringFunctions.IndexOf(tempLine, "Assembly:", 0, false, false) == -1 && StringFunctions.NextNonSpaceChar(tempLine, colonIndex + 1) != '=' && !LineClassifier.IsNonStatementColon(tempLine, colonIndex))
                                        {
                                            bool keepTogether = false;
                                            string afterColon = tempLine.Substring(colonIndex + 1).Trim();
                                            string beforeColon = tempLine.Substring(0, colonIndex).TrimEnd();
                                            if (StringFunctions.StartsAt(tempLine, 0, VBKeywords.DIM, true, false, true) && beforeColon.IndexOf('=') == -1)
                                            {
                                                // "Dim x : x = value" becomes "Dim x = value"
                                                int dimIndex = StringFunctions.IndexOfIgnoreCase(tempLine, VBKeywords.DIM, 0, true);
                                                string variableName = WordFunctions.GetNextWord(tempLine, dimIndex + VBKeywords.DIM.Length);
                                                if (GeneralFunctions.StartsWith(GeneralFunctions.RemoveWhiteSpace(afterColon), variableName + "="))
                                                {
                                                    // The second occurrence of the name and the colon
                                                    // are removed, so 'Dim x : x = 5' becomes 'Dim x  =
                                                    // 5' and the spacing is then normalized. If no
                                                    // further statement colon remains, keepTogether
                                                    // stops the split.
                                                    int nameIndex = GeneralFunctions.IndexOf(tempLine, variableName, colonIndex);
                                                    tempLine = tempLine.Remove(nameIndex, variableName.Length);
                                                    tempLine = tempLine.Remove(colonIndex, 1);
                                                    StringFunctions.NormalizeSpacing(ref tempLine);
                                                    colonIndex = StringFunctions.IndexOf(tempLine, ':', 0);
                                                    if (colonIndex > -1 && StringFunctions.NextNonSpaceChar(tempLine, colonIndex + 1) != '=' && !LineClassifier.IsNonStatementColon(tempLine, colonIndex))
                                                        afterColon = tempLine.Substring(colonIndex + 1).Trim();
                                                    else
                                                        keepTogether = true;
                                                }
                                            }
                                            if (!keepTogether)
                                            {
                                                // A label before the colon keeps its colon ('10:' or
                                                // 'start:'), and the statement moves below. Any
                                                // other text just loses the colon. For example, 'x =
                                                // 1 : y = 2' leaves 'x = 1' and inserts 'y = 2' at
                                                // the same indentation.
                                                if ((WordFunctions.IsIdentifier(beforeColon.Trim()) || LiteralFunctions.IsLineNumber(beforeColon.Trim())) && !Keywords.IsKeyword(beforeColon.Trim()))
                                                    tempLine = tempLine.Substring(0, colonIndex + 1);
                                                else
                                                    tempLine = tempLine.Substring(0, colonIndex).TrimEnd(' ');

                                                string newLine = StringFunctions.GetWhiteSpace(tempLine) + afterColon;
                                                // An 'End If' split off this way is shifted one
                                                // indent level left so it lines up with its If.
                                                if (afterColon == VBKeywords.END_IF && GeneralFunctions.StartsWith(newLine, Indentation.INDENT))
                                                    newLine = newLine.Substring(Indentation.INDENT.Length);

                                                // The new entry is processed on a later round, so
                                                // any further colons in it are split then.
                                                insertIndex++;
                                                txtLines.Insert(insertIndex, newLine);
                                            }
                                        }
                                    }

                                    // Modifier order, '@' escaping of keywords and operator
                                    // spelling are settled before any literal rewriting.
                                    MoveModifiersFirst(ref tempLine);
                                    MassageKeyWords(ref tempLine);
                                    LineOperators.Normalize(ref tempLine);

                                    if (tempLine.IndexOf('&') > -1)
                                    {
                                        if (GeneralFunctions.IndexOfIgnoreCase(tempLine, "&H") > -1)
                                        {
                                            tempLine = StringFunctions.Replace(tempLine, "&H", "0x", true, true, false);
                                            int hexIndex = -1;
                                            while ((hexIndex = StringFunctions.IndexOf(tempLine, "0x", hexIndex + 1, true, true)) > -1)
                                            {
                                                if (App.cancelConversion)
                                                    return "";

                                                int hexLength = LiteralFunctions.HexLiteralLength(tempLine.Substring(hexIndex));
                                                if (tempLine.Length > hexIndex + hexLength)
                                                {
                                                    int suffixIndex = hexIndex + hexLength;
                                                    string suffix = tempLine[suffixIndex].ToString().ToUpper();
                                                    if (suffix == "I" || suffix == "S")
                                                        tempLine = tempLine.Remove(suffixIndex, 1);
                                                }
                                            }
                                        }
                                        LiteralFunctions.ConvertOctalLiterals(ref tempLine);
                                        // Binary literals become '0b' only where a 0 or 1 follows
                                        // '&B', so an '&' right before a name starting with B is
                                        // left alone.
                                        if (GeneralFunctions.IndexOfIgnoreCase(tempLine, "&B") > -1)
                                        {
                                            tempLine = StringFunctions.Replace(tempLine, "&B0", "0b0", true, true, false);
                                            tempLine = StringFunctions.Replace(tempLine, "&B1", "0b1", true, true, false);
                                        }
                                        // An '&' followed directly by a letter, digit or
                                        // underscore gets a space after it, so 'a &b' gives 'a &
                                        // b'. For C#, an '&' before 'O' or 'o' is left joined.
                                        int ampIndex = -1;
                                        while ((ampIndex = StringFunctions.IndexOf(tempLine, '&', ampIndex + 1)) > -1)
                                        {
                                            if (App.cancelConversion)
                                                return "";

                                            if (ampIndex < tempLine.Length - 1)
                                            {
                                                if (WordFunctions.IsLetterOrUnderscore(tempLine[ampIndex + 1]) || char.IsDigit(tempLine[ampIndex + 1]))
                                                {
                                                    if (App.IsCSharp)
                                                    {
                                                        if (tempLine[ampIndex + 1] != 'O' && tempLine[ampIndex + 1] != 'o')
                                                            tempLine = tempLine.Insert(ampIndex + 1, " ");
                                                    }
                                                    else
                                                    {
                                                        tempLine = tempLine.Insert(ampIndex + 1, " ");
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // 'Global.' qualifiers are replaced by a scope prefix, except
                                    // before System and one other listed root namespace, where the
                                    // qualifier is dropped, so 'Global.System.IO' becomes
                                    // 'System.IO'. 'Global .' is first closed up, and 'Namespace
                                    // Global.' is renamed temporarily so it is not changed.
                                    if (tempLine.IndexOf('.') > -1 && GeneralFunctions.IndexOfIgnoreCase(tempLine, "Global") > -1)
                                    {
                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "Global .", "Global.", true, false);
                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "Namespace Global.", "Namespace xGlobal.", false, false);
                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "Global.", "DorbevoGlobalScope.", true, true);
                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "DorbevoGlobalScope.System", "System", true, true);
                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "DorbevoGlobalScope.Microsoft", "Microsoft", true, true);
                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "Namespace xGlobal.", "Namespace Global.", false, false);
                                    }

                                    // Date literals and numeric type characters are converted
                                    // here.
                                    ConvertLiterals(ref tempLine);

                                    if (tempLine.IndexOf('^') > -1)
                                    {
                                        // A line declaring an 'Operator ^' overload only gets a
                                        // note. Elsewhere 'x ^= y' becomes 'x = x ^ y' before
                                        // every '^' is turned into a power call.
                                        bool isOperatorOverload = StringFunctions.IndexOf(tempLine, "Operator ^", 0, false, true) > -1 || StringFunctions.IndexOf(tempLine, "Operator^", 0, false, true) > -1;
                                        if (!isOperatorOverload)
                                        {
                                            int compoundIndex = StringFunctions.IndexOf(tempLine, "^=", 0, false, true);
                                            if (compoundIndex > -1)
                                            {
                                                string target = ExpressionParsing.GetOperandBefore(tempLine, compoundIndex, OperandOptions.None).Trim();
                                                tempLine = GeneralFunctions.Replace(tempLine, compoundIndex, 2, " = " + target + " ^ ");
                                                StringFunctions.NormalizeSpacing(ref tempLine);
                                            }
                                            ConvertExponentiation(ref tempLine);
                                        }
                                        if (isOperatorOverload)
                                            ConversionNotes.AddNote(ConversionNote.NoEquivalentToOverloadingExponentiationOperator);
                                    }

                                    // Enum members get only cast-related rewrites: CType to
                                    // conversion functions, casts for Java, and attribute handling
                                    // for attribute lines.
                                    if (inEnum)
                                    {
                                        ConvertCTypeToConversionFunction(ref tempLine);
                                        if (App.IsJava && tempLine.IndexOf('(') > -1)
                                        {
                                            CastConversion.Replace(ref tempLine, "CShort", "short", true);
                                            CastConversion.Replace(ref tempLine, "CInt", "int", true);
                                            CastConversion.Replace(ref tempLine, "CLng", "long", true);
                                            CastConversion.Replace(ref tempLine, "CByte", "byte", true);
                                            CastConversion.Replace(ref tempLine, "CSByte", "sbyte", true);
                                            CastConversion.Replace(ref tempLine, "CUShort", "ushort", true);
                                            CastConversion.Replace(ref tempLine, "CUInt", "uint", true);
                                            CastConversion.Replace(ref tempLine, "CULng", "ulong", true);
                                        }
                                        if (StringFunctions.StartsAt(tempLine, 0, '<', true))
                                        {
                                            CollectionTypes.Convert(ref tempLine, importsCollections);
                                            LineConversion.ConvertAttributes(ref tempLine);
                                        }
                                    }
                                    else
                                    {
                                        // Numeric conversions of True take VB's value -1, which
                                        // for unsigned types (and CByte) is the maximum value. For
                                        // example, 'CInt(True)' becomes '-1' and 'CUInt(True)'
                                        // becomes 'UInteger.MaxValue'. Conversions of False give 0
                                        // for all types.
                                        if (tempLine.IndexOf('(') > -1 && GeneralFunctions.IndexOf(tempLine, "True") > -1)
                                        {
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CShort(True)", "-1", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CInt(True)", "-1", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CLng(True)", "-1", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CSByte(True)", "-1", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CDec(True)", "-1", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CDbl(True)", "-1", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CSng(True)", "-1", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CUShort(True)", "UShort.MaxValue", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CUInt(True)", "UInteger.MaxValue", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CULng(True)", "ULong.MaxValue", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CByte(True)", "Byte.MaxValue", true, true);
                                        }
                                        if (tempLine.IndexOf('(') > -1 && GeneralFunctions.IndexOf(tempLine, "False") > -1)
                                        {
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CShort(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CUShort(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CInt(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CUInt(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CLng(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CULng(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CSByte(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CByte(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CDec(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CDbl(False)", "0", true, true);
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "CSng(False)", "0", true, true);
                                        }
                                        // Two-argument CType(True, T) and CType(False, T) follow
                                        // the same rule through the type lookup. Unsigned True
                                        // gives T.MaxValue, other numeric True gives -1, numeric
                                        // False gives 0, and other types are left as they are. The
                                        // loop searches on from ctypeIndex + 1, so a replaced call
                                        // is not visited again.
                                        if (GeneralFunctions.IndexOf(tempLine, VBKeywords.CTYPE) > -1)
                                        {
                                            int ctypeIndex = -1;
                                            while ((ctypeIndex = StringFunctions.IndexOfIgnoreCase(tempLine, VBKeywords.CTYPE + "(", ctypeIndex + 1, true)) > -1)
                                            {
                                                int openParen = tempLine.IndexOf('(', ctypeIndex);
                                                int closeParen = BracketParsing.IndexOfEndBracket(tempLine, openParen);
                                                if (closeParen > -1)
                                                {
                                                    string[] args = StringFunctions.Decompose(BracketParsing.GetBracketContents(tempLine, openParen, closeParen), ',', false);
                                                    if (args.Length == 2)
                                                    {
                                                        string value = args[0].Trim();
                                                        string typeName = args[1].Trim();
                                                        if (StringFunctions.EqualsIgnoreCase(value, "True"))
                                                        {
                                                            VBType type = TypeChecks.GetVBType(typeName);
                                                            if (TypeChecks.IsUnsigned(type))
                                                                tempLine = GeneralFunctions.Replace(tempLine, ctypeIndex, 1 + closeParen - ctypeIndex, typeName + ".MaxValue");
                                                            else if (TypeChecks.IsNumeric(type))
                                                                tempLine = GeneralFunctions.Replace(tempLine, ctypeIndex, 1 + closeParen - ctypeIndex, "-1");
                                                        }
                                                        else if (StringFunctions.EqualsIgnoreCase(value, "False") && TypeChecks.IsNumeric(typeName))
                                                        {
                                                            tempLine = GeneralFunctions.Replace(tempLine, ctypeIndex, 1 + closeParen - ctypeIndex, "0");
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Lines that look like VB6 only get a note. They are still
                                        // converted like any other line.
                                        if (IsVB6Code(tempLine))
                                            ConversionNotes.AddNote(ConversionNote.AppConvertsFromVBDotNetNotVB6);

                                        FunctionCalls.FixIntrinsicCalls(ref tempLine);
                                        if (tempLine.IndexOf('(') > -1)
                                        {
                                            // In Font constructor calls, a '!' Single suffix
                                            // before ',' or ')' becomes 'F', so '9.75!)' becomes
                                            // '9.75F)'.
                                            if (GeneralFunctions.IndexOf(tempLine, "System.Drawing.Font(") > -1 || StringFunctions.IndexOf(tempLine, "new Font(", 0, false, false) > -1)
                                            {
                                                tempLine = tempLine.Replace("!,", "F,");
                                                tempLine = tempLine.Replace("!)", "F)");
                                            }
                                            tempLine = StringFunctions.ReplaceWhole(tempLine, "Nullable(Of ", "System.Nullable(Of ", true, false);
                                        }
                                        if (tempLine.IndexOf('.') > -1 && StringFunctions.IndexOfIgnoreCase(tempLine, "MyClass.", 0, true) > -1)
                                            ConversionNotes.AddNote(ConversionNote.MyClassKeyword);

                                        FunctionCalls.FixNamedArguments(ref tempLine);
                                        // 'Overloads ' is removed as a whole word wherever it
                                        // appears.
                                        tempLine = StringFunctions.ReplaceWhole(tempLine, VBKeywords.OVERLOADS + " ", "", false, true);
                                        HandlesClauses.Convert(ref tempLine);
                                        CollectionTypes.Convert(ref tempLine, importsCollections);
                                        LineConversion.ConvertAttributes(ref tempLine);
                                        // CObj becomes a cast to std::any or to Object*, depending
                                        // on Options.Current.UseStdAny.
                                        if (Options.Current.UseStdAny)
                                            CastConversion.Replace(ref tempLine, "CObj", "std::any", true);
                                        else
                                            CastConversion.Replace(ref tempLine, "CObj", "Object*", true);

                                        if (tempLine.IndexOf('=') > -1)
                                        {
                                            tempLine = StringFunctions.Replace(tempLine, " =new ", " = new ", true, false, true);
                                            tempLine = StringFunctions.Replace(tempLine, "=new ", " = new ", true, false, true);
                                        }

                                        ConvertBangOperator(ref tempLine);
                                        ConvertNullableTypeMarks(ref tempLine);

                                        bool splitIntoBlock;
                                        // A null-conditional access that starts its statement is
                                        // replaced by inserted If ... End If entries. This entry
                                        // then produces no output, and the walk processes the
                                        // inserted entries.
                                        ConvertNullConditional(ref tempLine, txtLines, ref insertIndex, out splitIntoBlock);
                                        if (splitIntoBlock)
                                            continue;

                                        // Backslashes inside ordinary string literals are doubled.
                                        EscapeBackslashes(ref tempLine);

                                        // A 'Class MyApplication' whose next code line is 'End
                                        // Class' is commented out, and so is that End Class line,
                                        // which gets the VB comment marker so the walk later
                                        // treats it as a comment.
                                        if (StringFunctions.EndsAt(tempLine, tempLine.Length - 1, "Class MyApplication", true, true, true))
                                        {
                                            int endClassIndex = ExpressionParsing.NextCodeLineIndex(txtLines, lineIndex + 1);
                                            if (endClassIndex > -1 && txtLines[endClassIndex].Trim() == VBKeywords.END_CLASS)
                                            {
                                                tempLine = CommentHandling.CommentOut(tempLine);
                                                txtLines[endClassIndex] = CommentHandling.VB_COMMENT + StringFunctions.TrimLeading(txtLines[endClassIndex].TrimEnd('\r'));
                                                lineDone = true;
                                            }
                                        }

                                        if (!lineDone)
                                        {
                                            // Tidies spacing. '{ }' and '< >' are closed up, and
                                            // '=<' and '=>' become '<=' and '>='. The '=<%' of an
                                            // embedded expression is restored after the first of
                                            // these replaces turns it into '<=%'.
                                            tempLine = StringFunctions.Replace(tempLine, "{ }", "{}", true, false, true);
                                            tempLine = StringFunctions.Replace(tempLine, "< >", "<>", true, false, true);
                                            if (tempLine.IndexOf('=') > -1)
                                            {
                                                tempLine = StringFunctions.Replace(tempLine, "=<", "<=", true, false, true);
                                                tempLine = StringFunctions.Replace(tempLine, "<=%", "=<%", true, false, true);
                                                tempLine = StringFunctions.Replace(tempLine, "=>", ">=", true, false, true);
                                                tempLine = StringFunctions.Replace(tempLine, "< =", "<=", true, false, true);
                                                tempLine = StringFunctions.Replace(tempLine, "> =", ">=", true, false, true);
                                                tempLine = StringFunctions.Replace(tempLine, ": =", ":=", true, false, true);
                                            }
                                            // Spaces just inside parentheses and before commas are
                                            // removed, and ')As' gets its space back.
                                            tempLine = StringFunctions.Replace(tempLine, ") (", ")(", true, false, true);
                                            tempLine = StringFunctions.Replace(tempLine, "( ", "(", true, false, true);
                                            tempLine = StringFunctions.Replace(tempLine, " )", ")", true, false, true);
                                            tempLine = StringFunctions.Replace(tempLine, " ,", ",", true, false, true);
                                            tempLine = StringFunctions.Replace(tempLine, ")As", ") As", true, false, true);

                                            if (tempLine.IndexOf('.') > -1)
                                            {
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "System.EventArgs", "System.EventArgs", false, false);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "String.Empty", "String.Empty", true, false);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Boolean.FalseString", "Boolean.FalseString", true, false);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Boolean.TrueString", "Boolean.TrueString", true, false);
                                                if (GeneralFunctions.IndexOfIgnoreCase(tempLine, "Convert") > -1)
                                                {
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToInt16", "Convert.ToInt16", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToInt32", "Convert.ToInt32", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToInt64", "Convert.ToInt64", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToUInt16", "Convert.ToUInt16", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToUInt32", "Convert.ToUInt32", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToUInt64", "Convert.ToUInt64", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToString", "Convert.ToString", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToDecimal", "Convert.ToDecimal", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToBoolean", "Convert.ToBoolean", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToDouble", "Convert.ToDouble", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToSingle", "Convert.ToSingle", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToByte", "Convert.ToByte", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToSByte", "Convert.ToSByte", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToChar", "Convert.ToChar", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "Convert.ToDateTime", "Convert.ToDateTime", true, false, false);
                                                }
                                                // Lowercase 'console.', '.writeline(' and
                                                // '.readline()' get their usual capitalization.
                                                tempLine = StringFunctions.Replace(tempLine, "console.", "Console.", true, false, false);
                                                tempLine = StringFunctions.Replace(tempLine, ".writeline(", ".WriteLine(", true, false, false);
                                                tempLine = StringFunctions.Replace(tempLine, ".readline()", ".ReadLine()", true, false, false);
                                                if (GeneralFunctions.IndexOfIgnoreCase(tempLine, "System") > -1)
                                                {
                                                    tempLine = StringFunctions.Replace(tempLine, "System.", "System.", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.CodeDom", "System.CodeDom", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Collections", "System.Collections", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Collections.Generic", "System.Collections.Generic", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.ComponentModel", "System.ComponentModel", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Configuration", "System.Configuration", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Data", "System.Data", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Design", "System.Design", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Diagnostics", "System.Diagnostics", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.DirectoryServices", "System.DirectoryServices", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Drawing", "System.Drawing", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.EnterpriseServices", "System.EnterpriseServices", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Globalization", "System.Globalization", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.IO", "System.IO", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Linq", "System.Linq", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Management", "System.Management", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Messaging", "System.Messaging", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Net", "System.Net", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Reflection", "System.Reflection", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Resources", "System.Resources", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Runtime", "System.Runtime", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Runtime.InteropServices", "System.Runtime.InteropServices", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Runtime.Remoting", "System.Runtime.Remoting", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Runtime.Serialization", "System.Runtime.Serialization", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Security", "System.Security", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.ServiceProcess", "System.ServiceProcess", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Text", "System.Text", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Threading", "System.Threading", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Threading.Tasks", "System.Threading.Tasks", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Timers", "System.Timers", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Web", "System.Web", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Web.Services", "System.Web.Services", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Web.UI", "System.Web.UI", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Windows", "System.Windows", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Windows.Forms", "System.Windows.Forms", true, false, false);
                                                    tempLine = StringFunctions.Replace(tempLine, "System.Xml", "System.Xml", true, false, false);
                                                }
                                            }

                                            // Operator declarations get a space after the keyword,
                                            // so 'Operator+' becomes 'Operator +' and 'Operator&'
                                            // becomes 'Operator & '.
                                            if (GeneralFunctions.IndexOf(tempLine, VBKeywords.OPERATOR) > -1)
                                            {
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator&", "Operator & ", false, true);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator^", "Operator ^", false, true);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator+", "Operator +", false, true);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator-", "Operator -", false, true);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator*", "Operator *", false, true);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator/", "Operator /", false, true);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator\\", "Operator \\", false, true);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator=", "Operator =", false, true);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator<", "Operator <", false, true);
                                                tempLine = StringFunctions.ReplaceWhole(tempLine, "Operator>", "Operator >", false, true);
                                            }

                                            if (tempLine.IndexOf('(') > -1)
                                            {
                                                if (tempLine.IndexOf('"') > -1)
                                                {
                                                    // Conversions of an empty string to Char, through
                                                    // CChar, Convert.ToChar or CType(..., Char), become
                                                    // vbNullChar.
                                                    tempLine = StringFunctions.ReplaceWhole(tempLine, "CChar(\"\")", "vbNullChar", true, false);
                                                    tempLine = StringFunctions.ReplaceWhole(tempLine, "System.Convert.ToChar(\"\")", "vbNullChar", true, false);
                                                    tempLine = StringFunctions.ReplaceWhole(tempLine, "Convert.ToChar(\"\")", "vbNullChar", true, false);
                                                    if (GeneralFunctions.IndexOf(tempLine, VBKeywords.CTYPE) > -1)
                                                    {
                                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "CType(\"\", Char)", "vbNullChar", true, false);
                                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "CType(\"\",Char)", "vbNullChar", true, false);
                                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "CType(\"\", System.Char)", "vbNullChar", true, false);
                                                        tempLine = StringFunctions.ReplaceWhole(tempLine, "CType(\"\",System.Char)", "vbNullChar", true, false);
                                                    }
                                                }
                                                // Remaining two-argument CType calls to a known type
                                                // become the matching conversion function.
                                                ConvertCTypeToConversionFunction(ref tempLine);
                                            }

                                            // "Next i, j" closes several loops
                                            if (StringFunctions.StartsAt(tempLine, 0, VBKeywords.NEXT, true, false, true) && tempLine.Trim() != VBKeywords.NEXT)
                                            {
                                                int afterNext = StringFunctions.IndexOfIgnoreCase(tempLine, VBKeywords.NEXT, 0, true) + VBKeywords.NEXT.Length;
                                                // One extra 'Next' entry is inserted below, at the
                                                // same indent, for each comma after the variable
                                                // list, so 'Next j, i' adds one entry. The current
                                                // line keeps its variables.
                                                int commaCount = StringFunctions.CountOfChar(tempLine.Substring(afterNext).Trim(), ',');
                                                if (commaCount > 0)
                                                {
                                                    for (int n = 1; n <= commaCount; n++)
                                                    {
                                                        insertIndex++;
                                                        txtLines.Insert(insertIndex, StringFunctions.GetWhiteSpace(tempLine) + VBKeywords.NEXT);
                                                    }
                                                }
                                            }

                                            // Empty collection initializers, 'From {}', are
                                            // removed.
                                            tempLine = StringFunctions.Replace(tempLine, "From {}", "", true, false, true);
                                            tempLine = StringFunctions.Replace(tempLine, "From{}", "", true, false, true);
                                            // Nullable constructions are rewritten into
                                            // assignments only for Java and C++ output.
                                            if (App.IsJava || App.IsCPlusPlus)
                                                ConvertNullableConstruction(ref tempLine);

                                            // 'Static Dim' and 'Dim Static' both reduce to
                                            // 'Static'.
                                            tempLine = StringFunctions.Replace(tempLine, VBKeywords.STATIC + " " + VBKeywords.DIM, VBKeywords.STATIC, false, false, true);
                                            tempLine = StringFunctions.Replace(tempLine, VBKeywords.DIM + " " + VBKeywords.STATIC, VBKeywords.STATIC, false, false, true);
                                            // Type characters on identifiers are turned into As
                                            // clauses last, after ConvertLiterals has handled
                                            // those on numbers.
                                            ConvertTypeCharacters(ref tempLine);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Notes gathered for this line are written before it. The first output line gets
                // no leading line break.
                ConversionNotes.AppendNotes(sb);
                if (sb.Length == 0)
                    sb.Append(tempLine);
                else
                    sb.Append("\r\n" + tempLine);

                // A comment split off earlier is appended after the code with one space and the
                // target marker, unless it is empty after trimming.
                if (trailingComment.Length > 0)
                {
                    SourceCleanup.TrimTrailing(ref trailingComment);
                    if (trailingComment.Length > 0)
                    {
                        sb.Append(" " + CommentHandling.TARGET_COMMENT + trailingComment);
                        trailingComment = "";
                    }
                }
            }
            catch
            {
                // Any exception while handling an entry lands here. A failure note and the
                // unconverted-line marker are written instead of the line, and the walk goes on
                // with the next entry.
                ConversionNotes.AppendFailure(sb, NoteCategory.Task, "The following line could not be converted:");
                sb.Append("\r\n" + App.UnconvertedLineMarker);
            }
        }

        // A continuation still open after the last entry is written out together with its held
        // prefix.
        if (inContinuation)
        {
            ConversionNotes.AppendNotes(sb);
            sb.Append("\r\n" + continuationPrefix + tempLine.Trim());
        }

        // txtLines.Count includes entries inserted during the walk and entries overwritten with
        // IGNORE_LINE.
        codeLineCount = txtLines.Count - (emptyLineCount + commentedCount);

        if (timingEnabled)
            Timing.EndEvent(conversionId, Environment.TickCount - startTicks, "CP");

        return sb.ToString();
    }

    /// <summary>
    /// Turns VB date literals '#...#' into DateTime constructions, and numeric type characters into
    /// literal suffixes. A three-part date with a four-character first part is read as year, month,
    /// day. Otherwise it is month/day/year with an optional time, so '#1/2/2020 3:04 PM#' becomes
    /// 'new System.DateTime(2020, 1, 2, 15, 4, 0)'. Other forms that LineClassifier accepts as
    /// dates become System.Convert.ToDateTime calls on the text.
    /// </summary>
    private static void ConvertLiterals(ref string line)
    {
        // date literals: #...#
        int start = -1;
        // After a replacement the search restarts one past start inside the new text, which holds
        // no '#'. When the text between two '#' is not a date, the closing '#' becomes the next
        // start.
        while ((start = StringFunctions.IndexOf(line, "#", start + 1, true, true)) > -1)
        {
            if (App.cancelConversion)
                return;

            int end = StringFunctions.IndexOf(line, "#", start + 1, true, true);
            if (end > start)
            {
                string literal = line.Substring(start + 1, end - start - 1);
                if (LineClassifier.IsDateLiteral(literal))
                {
                    string[] parts;
                    // Parts are split on '-' if the literal contains one, otherwise on '/'.
                    if (literal.IndexOf('-') > -1)
                        parts = literal.Split(new char[] { '-' });
                    else
                        parts = literal.Split(new char[] { '/' });

                    // A four-character first part marks year-first order, and such parts are used
                    // as they are, so '2020-01-02' gives 'new System.DateTime(2020, 01, 02)'.
                    bool yearFirst = parts[0].Length == 4;

                    if (parts.Length == 3)
                    {
                        if (yearFirst)
                        {
                            string year = parts[0].Trim();
                            string month = parts[1].Trim();
                            string day = parts[2].Trim();
                            line = GeneralFunctions.Replace(line, start, 1 + end - start, "new System.DateTime(" + year + ", " + month + ", " + day + ")");
                        }
                        else
                        {
                            // In month/day order, leading zeros are removed from month and day, so
                            // '01' gives '1'.
                            string month = parts[0].Trim().TrimStart('0');
                            string day = parts[1].Trim().TrimStart('0');
                            string yearAndTime = parts[2].Trim();
                            // More than four characters in the last part means a time follows the
                            // year after one separator character, so the time is read from index
                            // 5.
                            if (yearAndTime.Length > 4)
                            {
                                string year = yearAndTime.Substring(0, 4);
                                string time = yearAndTime.Substring(5).Trim();
                                // AM or PM is read from the end, ignoring case, and cut off. 12 AM
                                // becomes hour 0, and PM hours below 12 gain 12, so 3 PM gives 15
                                // and 12 PM stays 12.
                                bool isAm = GeneralFunctions.EndsWithIgnoreCase(time, "am");
                                bool isPm = !isAm && GeneralFunctions.EndsWithIgnoreCase(time, "pm");
                                if (isAm)
                                    time = time.Substring(0, time.Length - "am".Length);
                                else if (isPm)
                                    time = time.Substring(0, time.Length - "pm".Length);

                                // Only 'h:mm' and 'h:mm:ss' times are converted. A missing seconds
                                // part becomes 0, and each part loses its leading zeros, so '04'
                                // gives '4'. Other time shapes leave the literal as it was.
                                string[] timeParts = StringFunctions.Decompose(time, ':', false);
                                if (timeParts.Length == 2 || timeParts.Length == 3)
                                {
                                    string hour = timeParts[0].Trim();
                                    int hourValue = LiteralFunctions.ToInteger(hour);
                                    if (isAm)
                                    {
                                        if (hourValue == 12)
                                            hour = "0";
                                    }
                                    else if (isPm && hourValue < 12)
                                    {
                                        hour = (hourValue + 12).ToString();
                                    }
                                    hour = TrimLeadingZeros(hour);

                                    string minute = TrimLeadingZeros(timeParts[1].Trim());

                                    string second;
                                    if (timeParts.Length == 3)
                                        second = TrimLeadingZeros(timeParts[2].Trim());
                                    else
                                        second = "0";

                                    line = GeneralFunctions.Replace(line, start, 1 + end - start, "new System.DateTime(" + year + ", " + month + ", " + day + ", " + hour + ", " + minute + ", " + second + ")");
                                }
                            }
                            else
                            {
                                // A date without a time gets the three-argument constructor.
                                string year = yearAndTime;
                                line = GeneralFunctions.Replace(line, start, 1 + end - start, "new System.DateTime(" + year + ", " + month + ", " + day + ")");
                            }
                        }
                    }
                    else
                    {
                        // Anything LineClassifier accepts as a date but that does not have three
                        // parts is parsed at run time from its text.
                        line = GeneralFunctions.Replace(line, start, 1 + end - start, "System.Convert.ToDateTime(\"" + literal + "\")");
                    }
                }
            }
        }

        // type characters on numeric literals
        if (line.IndexOfAny(comparisonOps) > -1)
        {
            // For each type character except '$', a hit directly after a numeric literal (no space
            // between) is replaced by a suffix letter: '&' by L, '#' by R, '!' by F, '@' by D and
            // '%' by I. For example, '10&' becomes '10L' and '2.5!' becomes '2.5F'. The search
            // requires j > 0, so a character at index 0 is never treated.
            for (int i = 0; i < comparisonOps.Length; i++)
            {
                if (comparisonOps[i] != '$')
                {
                    int j = -1;
                    while ((j = StringFunctions.IndexOf(line, comparisonOps[i], j + 1)) > 0)
                    {
                        if (App.cancelConversion)
                            return;

                        if (line[j - 1] != ' ' && LiteralFunctions.IsNumericLiteral(StringFunctions.GetLastToken(line.Substring(0, j))))
                        {
                            if (comparisonOps[i] == '&')
                                line = GeneralFunctions.ReplaceCharAt(line, j, 'L');
                            else if (comparisonOps[i] == '#')
                                line = GeneralFunctions.ReplaceCharAt(line, j, 'R');
                            else if (comparisonOps[i] == '!')
                                line = GeneralFunctions.ReplaceCharAt(line, j, 'F');
                            else if (comparisonOps[i] == '@')
                                line = GeneralFunctions.ReplaceCharAt(line, j, 'D');
                            else if (comparisonOps[i] == '%')
                                line = GeneralFunctions.ReplaceCharAt(line, j, 'I');
                            else
                                line = line.Remove(j, 1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes leading zeros from a time part but keeps a single zero. '00' and '0' give '0', and
    /// '05' gives '5'.
    /// </summary>
    private static string TrimLeadingZeros(string part)
    {
        if (part == "00")
            return "0";
        if (part != "0")
            return part.TrimStart('0');
        return part;
    }

    /// <summary>
    /// Replaces identifier type characters with explicit types. In a Sub, Function, Property or
    /// Operator header, the type becomes an As clause after the parameter list. After declaration
    /// keywords, ByVal or ByRef, and for parameters or later declarators, an As clause follows the
    /// name. Elsewhere the character is removed, so 'x% = 5' gives 'x = 5'. For example, 'Function
    /// F%(a)' gives 'Function F(a) As Integer' and 'Dim s$' gives 'Dim s As String'.
    /// </summary>
    private static void ConvertTypeCharacters(ref string line)
    {
        if (line.IndexOfAny(comparisonOps) > -1)
        {
            for (int i = 0; i < comparisonOps.Length; i++)
            {
                int j = -1;
                // j > 0 is required so there is a preceding character to test, which means a type
                // character at index 0 is never examined.
                while ((j = StringFunctions.IndexOf(line, comparisonOps[i], j + 1)) > 0)
                {
                    if (App.cancelConversion)
                        return;

                    // Only a character directly after a word character counts as a type character.
                    // An '&' with spaces around it is concatenation and never gets this far.
                    if (WordFunctions.IsWordChar(line[j - 1]))
                    {
                        string word = WordFunctions.GetWordEndingAt(line, j - 1);
                        if (word.Length > 0)
                        {
                            // wordIndex > 0 is needed for the declaration checks, which look at
                            // the text before the word. A word at the start of the line goes
                            // straight to removal.
                            int wordIndex = GeneralFunctions.LastIndexOf(line, word, j);
                            if (wordIndex > 0)
                            {
                                string before = line.Substring(0, wordIndex).Trim();
                                if (StringFunctions.EndsAt(before, -1, VBKeywords.SUB, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.FUNCTION, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.PROPERTY, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.OPERATOR, false, false, true))
                                {
                                    // For a header with a parameter list, the As clause goes after
                                    // the closing parenthesis. The insert happens before the
                                    // removal, so j is still valid when the character is removed.
                                    if (StringFunctions.NextNonSpaceChar(line, j + 1) == '(')
                                    {
                                        int openParen = line.IndexOf('(', j + 1);
                                        int closeParen = BracketParsing.IndexOfEndBracket(line, openParen);
                                        if (closeParen > -1)
                                        {
                                            string typeName = TypeNameForTypeChar(comparisonOps[i]);
                                            if (typeName.Length > 0)
                                                line = line.Insert(closeParen + 1, " " + VBKeywords.AS + " " + typeName);
                                        }
                                    }
                                    else
                                    {
                                        string typeName = TypeNameForTypeChar(comparisonOps[i]);
                                        if (typeName.Length > 0)
                                            line = line.Insert(j + 1, " " + VBKeywords.AS + " " + typeName);
                                    }
                                }
                                else if (StringFunctions.EndsAt(before, -1, VBKeywords.DIM, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.CONST, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.STATIC, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.SHARED, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.READONLY, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.PRIVATE, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.PUBLIC, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.PROTECTED, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.FRIEND, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.BYVAL, false, false, true) || StringFunctions.EndsAt(before, -1, VBKeywords.BYREF, false, false, true))
                                {
                                    string typeName = TypeNameForTypeChar(comparisonOps[i]);
                                    if (typeName.Length > 0)
                                        line = line.Insert(j + 1, " " + VBKeywords.AS + " " + typeName);
                                }
                                else if (GeneralFunctions.EndsWithChar(before, '(') || GeneralFunctions.EndsWithChar(before, ','))
                                {
                                    // After '(' or ',', the word is a parameter when the line
                                    // contains Sub, Function, Property or Operator. Otherwise,
                                    // after ',' outside parentheses on a declaration line, it is a
                                    // later declarator, like b& in 'Dim a%, b&'.
                                    if (StringFunctions.IndexOfIgnoreCase(line, VBKeywords.SUB, 0, true) > -1 || StringFunctions.IndexOfIgnoreCase(line, VBKeywords.FUNCTION, 0, true) > -1 || StringFunctions.IndexOfIgnoreCase(line, VBKeywords.PROPERTY, 0, true) > -1 || StringFunctions.IndexOfIgnoreCase(line, VBKeywords.OPERATOR, 0, true) > -1)
                                    {
                                        string typeName = TypeNameForTypeChar(comparisonOps[i]);
                                        if (typeName.Length > 0)
                                            line = line.Insert(j + 1, " " + VBKeywords.AS + " " + typeName);
                                    }
                                    else if (GeneralFunctions.EndsWithChar(before, ',') && !BracketParsing.IsInsideBrackets(line, j, BracketType.Round) && (StringFunctions.StartsAt(before, 0, VBKeywords.DIM, false, false, true) || StringFunctions.StartsAt(before, 0, VBKeywords.CONST, false, false, true) || StringFunctions.StartsAt(before, 0, VBKeywords.STATIC, false, false, true) || StringFunctions.StartsAt(before, 0, VBKeywords.SHARED, false, false, true) || StringFunctions.StartsAt(before, 0, VBKeywords.READONLY, false, false, true) || StringFunctions.StartsAt(before, 0, VBKeywords.PRIVATE, false, false, true) || StringFunctions.StartsAt(before, 0, VBKeywords.PUBLIC, false, false, true) || StringFunctions.StartsAt(before, 0, VBKeywords.PROTECTED, false, false, true) || StringFunctions.StartsAt(before, 0, VBKeywords.FRIEND, false, false, true)))
                                    {
                                        string typeName = TypeNameForTypeChar(comparisonOps[i]);
                                        if (typeName.Length > 0)
                                            line = line.Insert(j + 1, " " + VBKeywords.AS + " " + typeName);
                                    }
                                }
                                else if (comparisonOps[i] == '&')
                                {
                                    // An '&' with no declaration context is kept when a name or
                                    // digit follows it (concatenation written without spaces) or
                                    // when a non-empty argument list follows. Otherwise it is
                                    // removed, so 'n& = 5' gives 'n = 5'.
                                    char next = StringFunctions.NextNonSpaceChar(line, j + 1);
                                    if (WordFunctions.IsLetterOrUnderscore(next) || char.IsDigit(next))
                                        continue;

                                    if (next == '(')
                                    {
                                        int openParen = line.IndexOf('(', j + 1);
                                        if (StringFunctions.NextNonSpaceChar(line, openParen + 1) != ')')
                                            continue;
                                    }
                                }
                            }
                            // The character is removed last, which keeps j valid for the inserts
                            // above; all of them lie at or after j + 1.
                            line = line.Remove(j, 1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps a type character to its VB type name. Any other character gives an empty string, and
    /// callers then add no As clause.
    /// </summary>
    private static string TypeNameForTypeChar(char typeChar)
    {
        switch (typeChar)
        {
            case '$':
                return "String";
            case '%':
                return "Integer";
            case '&':
                return "Long";
            case '#':
                return "Double";
            case '!':
                return "Single";
            case '@':
                return "Decimal";
            default:
                return "";
        }
    }

    /// <summary>
    /// Rewrites 'New System.Nullable(Of T)(value)'. After As it becomes an initializer, so 'Dim x
    /// As New System.Nullable(Of Integer)(5)' gives 'Dim x As System.Nullable(Of Integer) = 5'.
    /// Elsewhere the construction is replaced by its value, or by null when the argument list is
    /// empty. A Dim assigned this way then gets the type as an As clause, so 'Dim x = New
    /// System.Nullable(Of Integer)(5)' gives 'Dim x As System.Nullable(Of Integer) = 5'.
    /// </summary>
    private static void ConvertNullableConstruction(ref string line)
    {
        int newIndex = -1;
        // The search ignores case and requires newIndex > 0, so a construction at the very start
        // of the line is not matched.
        while ((newIndex = StringFunctions.IndexOfIgnoreCase(line, "new System.Nullable", newIndex + 1, true)) > 0)
        {
            if (StringFunctions.NextNonSpaceChar(line, newIndex + "new System.Nullable".Length) == '(')
            {
                int typeArgsOpen = line.IndexOf('(', newIndex);
                if (StringFunctions.StartsAt(line, typeArgsOpen, "(Of ", false, false, true))
                {
                    int typeArgsClose = BracketParsing.IndexOfEndBracket(line, typeArgsOpen);
                    if (typeArgsClose > -1 && typeArgsClose + 1 < line.Length && StringFunctions.NextNonSpaceChar(line, typeArgsClose + 1) == '(')
                    {
                        int argsOpen = line.IndexOf('(', typeArgsClose + 1);
                        int argsClose = BracketParsing.IndexOfEndBracket(line, argsOpen);
                        if (argsClose > -1)
                        {
                            // When a '{' follows the argument list, as with an initializer, the
                            // expression is left as it is.
                            if (argsClose + 1 >= line.Length || StringFunctions.NextNonSpaceChar(line, argsClose + 1) != '{')
                            {
                                string typeArgs = line.Substring(typeArgsOpen, 1 + typeArgsClose - typeArgsOpen);
                                string value = BracketParsing.GetBracketContents(line, argsOpen, argsClose);
                                if (value.Length == 0)
                                {
                                    if (StringFunctions.EndsAt(line, newIndex - 1, VBKeywords.AS, true, false, true))
                                    {
                                        // Edits run from right to left. The initializer is
                                        // inserted after the arguments first, then the argument
                                        // list and finally 'New ' are removed, so each earlier
                                        // index still points where it did.
                                        line = line.Insert(argsClose + 1, " = null");
                                        line = line.Remove(argsOpen, 1 + argsClose - argsOpen);
                                        line = line.Remove(newIndex, "new".Length + 1);
                                    }
                                    else
                                    {
                                        line = GeneralFunctions.Replace(line, newIndex, 1 + argsClose - newIndex, "null");
                                    }
                                }
                                else if (StringFunctions.EndsAt(line, newIndex - 1, VBKeywords.AS, true, false, true))
                                {
                                    line = line.Insert(argsClose + 1, " = " + value);
                                    line = line.Remove(argsOpen, 1 + argsClose - argsOpen);
                                    line = line.Remove(newIndex, "new".Length + 1);
                                }
                                else
                                {
                                    line = GeneralFunctions.Replace(line, newIndex, 1 + argsClose - newIndex, value);
                                }

                                // Applies only to a Dim statement where the value directly follows
                                // an '=' at bracket depth 0 and the name before the '=' directly
                                // follows Dim. The As clause is inserted before the '=', and
                                // spacing is normalized.
                                if (StringFunctions.StartsAt(line, 0, VBKeywords.DIM + " ", true, false, true) && StringFunctions.PreviousNonSpaceChar(line, newIndex - 1) == '=' && BracketParsing.BracketDepthAt(line, line.LastIndexOf('=', newIndex - 1)) == 0)
                                {
                                    int equalsIndex = line.LastIndexOf('=', newIndex);
                                    string variableName = WordFunctions.GetPreviousWord(line, equalsIndex - 1);
                                    if (variableName.Length > 0)
                                    {
                                        int nameIndex = GeneralFunctions.LastIndexOf(line, variableName, equalsIndex);
                                        if (StringFunctions.EqualsIgnoreCase(WordFunctions.GetPreviousWord(line, nameIndex - 1), VBKeywords.DIM))
                                        {
                                            line = line.Insert(equalsIndex, " As System.Nullable" + typeArgs + " ");
                                            StringFunctions.NormalizeSpacing(ref line);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Doubles each backslash inside an ordinary string literal, because VB strings have no escapes
    /// while C-style target strings treat backslash as one. Strings marked as multi-line are
    /// skipped. The search starts at -2 and resumes at i + 2, which steps past a doubled pair, so a
    /// string holding one backslash ends up holding two rather than more.
    /// </summary>
    private static void EscapeBackslashes(ref string line)
    {
        int i = -2;
        while ((i = line.IndexOf('\\', i + 2)) > 0)
        {
            if (App.cancelConversion)
                return;

            if (StringFunctions.IsInsideStringLiteral(line, i))
            {
                int stringStart = StringFunctions.IndexOfStringStart(line, i);
                if (!IsMultilineStringStart(line, stringStart))
                    line = GeneralFunctions.ReplaceCharAt(line, i, "\\\\");
            }
        }
    }

    /// <summary>
    /// True when the quote at quoteIndex is directly followed by the multi-line open marker. A
    /// quoteIndex of -1, meaning no quote, gives false.
    /// </summary>
    public static bool IsMultilineStringStart(string line, int quoteIndex)
    {
        return quoteIndex > -1 && StringFunctions.StartsAt(line, quoteIndex + 1, MULTILINE_OPEN_TAG_PLACEHOLDER, false, true, true);
    }

    /// <summary>
    /// Rewrites two-argument CType calls to a known type into the matching conversion function,
    /// ignoring case and any System. prefix. For example, 'CType(x, System.Int32)' becomes
    /// 'CInt(x)' and 'CType(s, date)' becomes 'CDate(s)'. Unknown types, such as a class name,
    /// leave the call as it is.
    /// </summary>
    private static void ConvertCTypeToConversionFunction(ref string line)
    {
        if (line.IndexOf('(') > -1)
        {
            int i = -1;
            // Searching from i + 1 after a rewrite skips the new function name. A CType nested in
            // the first argument is then found on a later round.
            while ((i = StringFunctions.IndexOfIgnoreCase(line, VBKeywords.CTYPE, i + 1, true)) > -1)
            {
                if (App.cancelConversion)
                    return;

                if (StringFunctions.NextNonSpaceChar(line, i + VBKeywords.CTYPE.Length) == '(')
                {
                    int openParen = line.IndexOf('(', i);
                    int closeParen = BracketParsing.IndexOfEndBracket(line, openParen);
                    if (closeParen > -1)
                    {
                        string contents = BracketParsing.GetBracketContents(line, openParen, closeParen);
                        if (contents.Length > 0)
                        {
                            string[] args = StringFunctions.Decompose(contents, ',', false);
                            if (args.Length == 2)
                            {
                                string conversionFunction = null;
                                switch (args[1].Trim().ToLower())
                                {
                                    case "integer":
                                    case "int32":
                                    case "system.int32":
                                        conversionFunction = "CInt";
                                        break;
                                    case "int64":
                                    case "system.int64":
                                    case "long":
                                        conversionFunction = "CLng";
                                        break;
                                    case "short":
                                    case "int16":
                                    case "system.int16":
                                        conversionFunction = "CShort";
                                        break;
                                    case "uinteger":
                                    case "uint32":
                                    case "system.uint32":
                                        conversionFunction = "CUInt";
                                        break;
                                    case "ulong":
                                    case "uint64":
                                    case "system.uint64":
                                        conversionFunction = "CULng";
                                        break;
                                    case "ushort":
                                    case "uint16":
                                    case "system.uint16":
                                        conversionFunction = "CUShort";
                                        break;
                                    case "double":
                                    case "system.double":
                                        conversionFunction = "CDbl";
                                        break;
                                    case "single":
                                    case "system.single":
                                        conversionFunction = "CSng";
                                        break;
                                    case "byte":
                                    case "system.byte":
                                        conversionFunction = "CByte";
                                        break;
                                    case "sbyte":
                                    case "system.sbyte":
                                        conversionFunction = "CSByte";
                                        break;
                                    case "string":
                                    case "system.string":
                                        conversionFunction = "CStr";
                                        break;
                                    case "boolean":
                                    case "system.boolean":
                                        conversionFunction = "CBool";
                                        break;
                                    case "char":
                                    case "system.char":
                                        conversionFunction = "CChar";
                                        break;
                                    case "date":
                                    case "datetime":
                                    case "system.datetime":
                                        conversionFunction = "CDate";
                                        break;
                                    case "decimal":
                                    case "system.decimal":
                                        conversionFunction = "CDec";
                                        break;
                                }
                                if (conversionFunction != null)
                                    line = GeneralFunctions.Replace(line, i, 1 + closeParen - i, conversionFunction + "(" + args[0].Trim() + ")");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Flags lines typical of VB6 source: Set, Let, Kill, Close or Open followed by a name, a bare
    /// 'BEGIN' or 'Unload Me' line, or 'VERSION ' followed by a digit. For example, 'Set x = y' and
    /// 'VERSION 5.00' give true.
    /// </summary>
    private static bool IsVB6Code(string line)
    {
        foreach (string keyword in vb6DeserializeKeywordsList)
        {
            if (StringFunctions.StartsAt(line, 0, keyword + " ", true, true, true))
            {
                int keywordIndex = GeneralFunctions.IndexOf(line, keyword);
                if (WordFunctions.IsLetterOrUnderscore(StringFunctions.NextNonSpaceChar(line, keywordIndex + keyword.Length)))
                    return true;
            }
        }

        if (line.Trim() == "BEGIN")
            return true;

        if (line.Trim() == "Unload Me")
            return true;

        if (GeneralFunctions.StartsWith(line, "VERSION "))
        {
            int versionIndex = GeneralFunctions.IndexOf(line, "VERSION ");
            if (char.IsDigit(StringFunctions.NextNonSpaceChar(line, versionIndex + "VERSION ".Length)))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Rewrites '+' and '&amp;' concatenation so that it ends up as '+' with string operands, in
    /// three passes. Numeric operands beside the operators get .ToString(), or lose the 'c' suffix
    /// if they are character literals. Arithmetic next to an '&amp;' is grouped in parentheses.
    /// Numbers directly next to '&amp;' are converted to text. Finally every '&amp;' found becomes
    /// '+'.
    /// </summary>
    public static void ConvertConcatenation(ref string line)
    {
        int opIndex = -1;
        while ((opIndex = line.IndexOfAny(bitwiseOps, opIndex + 1)) > -1)
        {
            if (App.cancelConversion)
                return;

            // Only operators outside strings and comments, and not at either end of the line, are
            // considered.
            if (!StringFunctions.IsInsideStringOrComment(line, opIndex) && opIndex > 0 && opIndex < line.Length - 1)
            {
                string right = ExpressionParsing.GetOperandAfter(line, opIndex + 1, OperandOptions.None).Trim();
                int rightIndex = GeneralFunctions.IndexOf(line, right, opIndex + 1);
                bool rightIsNumeric = right.Length > 0 && TypeChecks.IsNumericExpression(right);
                // For a compound assignment ('+=' or '&=') with a numeric right side, the right
                // side is converted to text and '+' becomes '&'.
                if (rightIsNumeric && StringFunctions.NextNonSpaceChar(line, opIndex + 1) == '=')
                {
                    if (StringFunctions.IsCharLiteral(right))
                        line = GeneralFunctions.Replace(line, rightIndex, right.Length, right.TrimEnd(new char[] { 'c', 'C' }));
                    else
                        line = GeneralFunctions.Replace(line, rightIndex, right.Length, right + ".ToString()");

                    if (line[opIndex] == '+')
                        line = GeneralFunctions.ReplaceCharAt(line, opIndex, '&');
                }
                else
                {
                    string left;
                    int leftIndex;
                    bool leftIsNumeric;
                    // The left operand is examined only when the right one is numeric. If the left
                    // operand is itself preceded by '&', it already belongs to a concatenation
                    // chain, so only the '+' is turned into '&'.
                    if (rightIsNumeric)
                    {
                        left = ExpressionParsing.GetOperandBefore(line, opIndex, OperandOptions.None).Trim();
                        leftIndex = GeneralFunctions.LastIndexOf(line, left, opIndex - 1);
                        if (leftIndex > 0 && StringFunctions.PreviousNonSpaceChar(line, leftIndex - 1) == '&')
                        {
                            if (line[opIndex] == '+')
                                line = GeneralFunctions.ReplaceCharAt(line, opIndex, '&');
                            continue;
                        }
                        leftIsNumeric = left.Length > 0 && TypeChecks.IsNumericExpression(left);
                    }
                    else
                    {
                        left = "";
                        leftIndex = -1;
                        leftIsNumeric = false;
                    }

                    // With a numeric right side the '+' becomes '&'. Both operands are converted
                    // to text only when both are numeric.
                    if ((leftIsNumeric || rightIsNumeric) && line[opIndex] == '+')
                        line = GeneralFunctions.ReplaceCharAt(line, opIndex, '&');

                    if (leftIsNumeric && rightIsNumeric)
                    {
                        // The right operand is replaced first, so leftIndex, which lies before it,
                        // stays valid.
                        if (StringFunctions.IsCharLiteral(right))
                        {
                            line = GeneralFunctions.Replace(line, rightIndex, right.Length, right.TrimEnd(new char[] { 'c', 'C' }));
                        }
                        else
                        {
                            line = GeneralFunctions.Replace(line, rightIndex, right.Length, right + ".ToString()");
                            opIndex += ".ToString()".Length;
                        }

                        if (StringFunctions.IsCharLiteral(left))
                        {
                            line = GeneralFunctions.Replace(line, leftIndex, left.Length, left.TrimEnd(new char[] { 'c', 'C' }));
                        }
                        else
                        {
                            line = GeneralFunctions.Replace(line, leftIndex, left.Length, left + ".ToString()");
                            opIndex += ".ToString()".Length;
                        }
                    }
                }
            }
        }

        // With no '&' left, there is nothing more to group or convert.
        if (StringFunctions.IndexOf(line, '&', 0) == -1)
            return;

        // group arithmetic next to a concatenation in parentheses
        if (StringFunctions.IndexOf(line, '+', 0) > -1)
        {
            int ampIndex = -1;
            while ((ampIndex = StringFunctions.IndexOf(line, '&', ampIndex + 1)) > -1)
            {
                if (App.cancelConversion)
                    return;

                if (ampIndex == line.Length - 1)
                    break;

                if (ampIndex + 1 >= line.Length || line[ampIndex + 1] != '=')
                {
                    // Left side: when a '+' comes earlier, operands before the '&' are walked back
                    // across '+', '-', '*' and '/' and wrapped in parentheses, unless one of them
                    // is a string literal. For example, 'a + b & c' gives '(a + b) & c', while
                    // '"s" + b & c' is left as it is.
                    if (StringFunctions.LastIndexOf(line, '+', ampIndex) > -1)
                    {
                        // A space is made before '&' so the ')' can be inserted at ampIndex - 1,
                        // just before that space.
                        if (line[ampIndex - 1] != ' ')
                        {
                            line = line.Insert(ampIndex, " ");
                            ampIndex++;
                        }
                        bool needsParens = false;
                        int groupStart = -1;
                        int scanIndex = ampIndex;
                        while (true)
                        {
                            string operand = ExpressionParsing.GetOperandBefore(line, scanIndex - 1, OperandOptions.None).Trim();
                            if (operand.Length == 0)
                                break;

                            if (GeneralFunctions.StartsWithChar(operand, '"') || GeneralFunctions.EndsWithChar(operand, '"'))
                            {
                                needsParens = false;
                                break;
                            }
                            int operandIndex = GeneralFunctions.LastIndexOf(line, operand, scanIndex);
                            char op = StringFunctions.PreviousNonSpaceChar(line, operandIndex - 1);
                            if (operandIndex - 1 > 0 && (op == '+' || op == '-' || op == '*' || op == '/'))
                            {
                                needsParens = true;
                                scanIndex = StringFunctions.LastIndexOf(line, op, operandIndex);
                                if (App.cancelConversion)
                                    return;
                                continue;
                            }
                            if (needsParens)
                                groupStart = operandIndex;
                            break;
                        }
                        if (needsParens)
                        {
                            line = line.Insert(ampIndex - 1, ")");
                            line = line.Insert(groupStart, "(");
                            // Both inserts lie before the '&', which therefore moves right by two.
                            ampIndex += 2;
                        }
                    }

                    // Right side: operands after '&' are walked forward the same way and wrapped,
                    // so 'c & a + b' gives 'c & (a + b)'.
                    if (StringFunctions.IndexOf(line, '+', ampIndex) > -1)
                    {
                        if (line[ampIndex + 1] != ' ')
                            line = line.Insert(ampIndex + 1, " ");

                        bool needsParens = false;
                        int groupEnd = -1;
                        int scanIndex = ampIndex;
                        while (true)
                        {
                            string operand = ExpressionParsing.GetOperandAfter(line.Substring(scanIndex + 1), -1, OperandOptions.None).Trim();
                            if (operand.Length == 0)
                                break;

                            if (GeneralFunctions.StartsWithChar(operand, '"') || GeneralFunctions.EndsWithChar(operand, '"'))
                            {
                                needsParens = false;
                                break;
                            }
                            int operandIndex = StringFunctions.IndexOf(line, operand, scanIndex, false, false);
                            char op = StringFunctions.NextNonSpaceChar(line, operandIndex + operand.Length);
                            if (operandIndex - 1 > 0 && (op == '+' || op == '-' || op == '*' || op == '/'))
                            {
                                needsParens = true;
                                scanIndex = StringFunctions.IndexOf(line, op, operandIndex + operand.Length);
                                if (App.cancelConversion)
                                    return;
                                continue;
                            }
                            if (needsParens)
                                groupEnd = operandIndex + operand.Length;
                            break;
                        }
                        // The ')' is inserted first, at the larger index, so ampIndex + 2 still
                        // marks where the group starts.
                        if (needsParens && groupEnd > ampIndex + 2)
                        {
                            line = line.Insert(groupEnd, ")");
                            line = line.Insert(ampIndex + 2, "(");
                        }
                    }
                }
            }
        }

        // numbers being concatenated are converted to strings
        int index = -1;
        while ((index = StringFunctions.IndexOf(line, '&', index + 1)) > -1)
        {
            if (App.cancelConversion)
                return;

            if (index == line.Length - 1)
                break;

            // A number directly after '& ' (exactly one space) gets .ToString() appended unless
            // arithmetic follows it, so 'x & 5' gives 'x & 5.ToString()'.
            if (index < line.Length - 1 && char.IsDigit(StringFunctions.NextNonSpaceChar(line, index + 1)))
            {
                string operand = ExpressionParsing.GetOperandAfter(line, index, OperandOptions.None).Trim();
                if (operand.Length > 0 && LiteralFunctions.IsNumber(operand))
                {
                    int operandIndex = GeneralFunctions.IndexOf(line, operand, index + 1);
                    if (operandIndex == index + 2)
                    {
                        int afterOperand = operandIndex + operand.Length;
                        if (afterOperand < line.Length)
                        {
                            char next = StringFunctions.NextNonSpaceChar(line, afterOperand);
                            if (next == '*' || next == '+' || next == '-' || next == '/')
                                continue;
                        }
                        line = line.Insert(operandIndex + operand.Length, ".ToString()");
                    }
                }
            }

            // A number ending one space before '&' likewise gets .ToString() unless arithmetic
            // comes before it, and index is moved past the inserted text.
            if (index > 0)
            {
                char previous = StringFunctions.PreviousNonSpaceChar(line, index - 1);
                if (char.IsDigit(previous))
                {
                    int digitIndex = line.LastIndexOf(previous, index - 1);
                    if (digitIndex == index - 2)
                    {
                        string operand = ExpressionParsing.GetOperandBefore(line, index, OperandOptions.None).Trim();
                        if (operand.Length > 0 && LiteralFunctions.IsNumber(operand))
                        {
                            int operandIndex = GeneralFunctions.LastIndexOf(line, operand, index);
                            if (operandIndex > 0)
                            {
                                char before = StringFunctions.PreviousNonSpaceChar(line, operandIndex - 1);
                                if (before == '*' || before == '+' || before == '-' || before == '/')
                                    continue;
                            }
                            line = line.Insert(digitIndex + 1, ".ToString()");
                            index += ".ToString()".Length;
                        }
                    }
                }
            }
        }

        // Finally every '&' that Replace matches becomes '+', so 'x & 5.ToString()' ends as 'x +
        // 5.ToString()'.
        line = StringFunctions.Replace(line, "&", "+", true, false, true);
    }

    /// <summary>
    /// Puts access modifiers first. 'Friend Protected' and 'Protected Private' are reordered, and
    /// then an access modifier found after the first word is moved to the front, after any leading
    /// attribute. For example, 'Shared Public Sub F()' becomes 'Public Shared Sub F()' and
    /// '&lt;X&gt; Shared Private y' becomes '&lt;X&gt; Private Shared y'. A declaration that
    /// already starts with its modifier has no space before it, so nothing moves.
    /// </summary>
    private static void MoveModifiersFirst(ref string line)
    {
        line = StringFunctions.Replace(line, VBKeywords.FRIEND + " " + VBKeywords.PROTECTED, VBKeywords.PROTECTED + " " + VBKeywords.FRIEND, false, false, true);
        line = StringFunctions.Replace(line, VBKeywords.PROTECTED + " " + VBKeywords.PRIVATE, VBKeywords.PRIVATE + " " + VBKeywords.PROTECTED, false, false, true);

        string declaration = line.Trim();
        string attribute;
        bool hasAttribute = LineClassifier.StartsWithAttribute(line);
        string modifier;
        if (hasAttribute)
        {
            int attributeStart = line.IndexOf('<');
            int attributeEnd = BracketParsing.IndexOfEndAngleBracket(line, attributeStart);
            attribute = line.Substring(attributeStart, 1 + attributeEnd - attributeStart);
            declaration = line.Substring(attributeEnd + 1).Trim();
            // An attribute on a line of its own is left unchanged.
            if (declaration.Length == 0)
                return;
        }
        else
        {
            attribute = "";
        }

        // Modifiers are checked in the order Public, Private, Protected Friend, Private Protected,
        // Friend, Protected. Friend or Protected alone is not moved when it belongs to a two-word
        // combination, so 'Protected Friend Shared x' keeps its order.
        if (StringFunctions.IndexOf(declaration, " " + VBKeywords.PUBLIC + " ", 0, false, true) > -1)
        {
            modifier = VBKeywords.PUBLIC + " ";
        }
        else if (StringFunctions.IndexOf(declaration, " " + VBKeywords.PRIVATE + " ", 0, false, true) > -1)
        {
            modifier = VBKeywords.PRIVATE + " ";
        }
        else if (StringFunctions.IndexOf(declaration, " " + VBKeywords.PROTECTED + " " + VBKeywords.FRIEND + " ", 0, false, true) > -1)
        {
            modifier = VBKeywords.PROTECTED + " " + VBKeywords.FRIEND + " ";
        }
        else if (StringFunctions.IndexOf(declaration, " " + VBKeywords.PRIVATE + " " + VBKeywords.PROTECTED + " ", 0, false, true) > -1)
        {
            modifier = VBKeywords.PRIVATE + " " + VBKeywords.PROTECTED + " ";
        }
        else if (StringFunctions.IndexOf(declaration, " " + VBKeywords.FRIEND + " ", 0, false, true) > -1)
        {
            if (StringFunctions.IndexOf(declaration, VBKeywords.PROTECTED + " " + VBKeywords.FRIEND, 0, false, true) == -1)
                modifier = VBKeywords.FRIEND + " ";
            else
                modifier = "";
        }
        else if (StringFunctions.IndexOf(declaration, " " + VBKeywords.PROTECTED + " ", 0, false, true) > -1)
        {
            if (StringFunctions.IndexOf(declaration, VBKeywords.PROTECTED + " " + VBKeywords.FRIEND, 0, false, true) == -1 && StringFunctions.IndexOf(declaration, VBKeywords.PRIVATE + " " + VBKeywords.PROTECTED, 0, false, true) == -1)
                modifier = VBKeywords.PROTECTED + " ";
            else
                modifier = "";
        }
        else
        {
            modifier = "";
        }

        if (modifier.Length > 0)
        {
            if (hasAttribute)
            {
                // The modifier text is removed wherever Replace finds it and then written once at
                // the front. The line's indentation is kept.
                declaration = StringFunctions.Replace(declaration, modifier, "", false, false, true);
                line = StringFunctions.GetWhiteSpace(line) + attribute + " " + modifier + declaration;
                return;
            }
            line = StringFunctions.Replace(line, modifier, "", false, false, true);
            line = StringFunctions.GetWhiteSpace(line) + modifier + line.Trim();
        }
    }

    /// <summary>
    /// Turns single-line If and Else forms into block form by moving statements to new entries
    /// after the current one, which the walk processes next. 'ElseIf' is spelled 'Else If' while
    /// the method works and is restored at the end. For example, 'If a Then b = 1 Else b = 2'
    /// leaves 'If a Then' and inserts 'b = 1' (indented), 'Else b = 2' and 'End If'. The 'Else b =
    /// 2' entry is split again on its own round.
    /// </summary>
    private static void SplitSingleLineIf(ref string line, ref int insertIndex, List<string> lines)
    {
        line = StringFunctions.ReplaceWhole(line, "ElseIf", "Else If", true, true);
        int thenIndex = StringFunctions.IndexOfIgnoreCase(line, VBKeywords.THEN, 0, true);
        string lambdaKeyword = "";
        int lambdaIndex = -1;
        // A lambda 'Function(' or 'Sub(' is looked for only when the line has a '('. Function is
        // preferred when both appear.
        if (line.IndexOf('(') > -1)
        {
            lambdaIndex = StringFunctions.IndexOfIgnoreCase(line, VBKeywords.FUNCTION + "(", 0, true);
            if (lambdaIndex > -1)
            {
                lambdaKeyword = VBKeywords.FUNCTION;
            }
            else
            {
                lambdaIndex = StringFunctions.IndexOfIgnoreCase(line, VBKeywords.SUB + "(", 0, true);
                if (lambdaIndex > -1)
                    lambdaKeyword = VBKeywords.SUB;
            }
        }

        // A lambda on a line without Then is left whole. Otherwise a single-line If that forms the
        // lambda body is moved to its own indented entry, followed by 'End Function' or 'End Sub'
        // and then the closing parentheses of the enclosing call. For example,
        // 'list.ForEach(Sub(x) If x > 0 Then F(x))' keeps 'list.ForEach(Sub(x)' and inserts 'If x
        // > 0 Then F(x)', 'End Sub' and ')'.
        if (lambdaIndex > -1)
        {
            if (thenIndex == -1)
            {
                line = StringFunctions.ReplaceWhole(line, "Else If", "ElseIf", true, true);
                return;
            }
            int openParen = line.IndexOf('(', lambdaIndex);
            int closeParen = BracketParsing.IndexOfEndBracket(line, openParen);
            if (closeParen > -1 && closeParen + 1 < line.Length)
            {
                string body = line.Substring(closeParen + 1).TrimStart();
                if (StringFunctions.StartsAt(body, 0, VBKeywords.IF, false, false, true))
                {
                    line = line.Substring(0, closeParen + 1);
                    int closingParenCount = 0;
                    // Trailing ')' characters with no match inside the body belong to the
                    // enclosing call. They are counted and stripped until the last ')' closes
                    // something within the body.
                    for (; GeneralFunctions.EndsWithChar(body, ')'); body = body.Substring(0, body.Length - 1).TrimEnd())
                    {
                        if (App.cancelConversion)
                            return;

                        if (BracketParsing.IndexOfStartBracket(body, body.Length - 1) != -1)
                            break;

                        closingParenCount++;
                    }
                    string indent = StringFunctions.GetWhiteSpace(line);
                    insertIndex = insertIndex + 1;
                    lines.Insert(insertIndex, indent + Indentation.INDENT + body);
                    insertIndex = insertIndex + 1;
                    lines.Insert(insertIndex, indent + "End " + lambdaKeyword);
                    if (closingParenCount > 0)
                    {
                        insertIndex = insertIndex + 1;
                        lines.Insert(insertIndex, indent + StringFunctions.Repeat(closingParenCount, ")"));
                    }
                }
            }
        }

        // An If or Else If with no Then gets one appended. When Then is not last, the statement
        // after it moves to an indented entry. A ':' directly after Then marks a block opener, so
        // no End If is added in that case.
        if (StringFunctions.StartsAt(line, 0, VBKeywords.IF, true, false, true) || StringFunctions.StartsAt(line, 0, "Else If", true, false, true))
        {
            if (thenIndex == -1)
            {
                line = line + " " + VBKeywords.THEN;
            }
            else if (!StringFunctions.EndsAt(line, line.Length - 1, VBKeywords.THEN, true, false, true))
            {
                string statement = line.Substring(thenIndex + VBKeywords.THEN.Length).Trim();
                line = line.Substring(0, thenIndex + VBKeywords.THEN.Length).TrimEnd();
                bool singleLineIf;
                if (GeneralFunctions.StartsWithChar(statement, ':'))
                {
                    statement = statement.Substring(1).TrimStart();
                    singleLineIf = false;
                }
                else
                {
                    singleLineIf = true;
                }

                string body = StringFunctions.GetWhiteSpace(line) + Indentation.INDENT + statement;
                string elsePart = "";
                if (singleLineIf)
                {
                    // If the body contains more Else than Then, an Else belongs to this If. The
                    // last Else and its statement then go to their own entry at the If's
                    // indentation, so 'b = 1 Else b = 2' splits at 'Else'.
                    int thenCount = StringFunctions.CountOf(body, VBKeywords.THEN);
                    if (StringFunctions.CountOf(body, VBKeywords.ELSE) > thenCount)
                    {
                        int elseIndex = StringFunctions.LastIndexOfIgnoreCase(body, VBKeywords.ELSE, -1, true);
                        elsePart = StringFunctions.GetWhiteSpace(line) + body.Substring(elseIndex);
                        body = body.Substring(0, elseIndex).TrimEnd();
                    }
                }
                insertIndex = insertIndex + 1;
                lines.Insert(insertIndex, body);
                if (elsePart.Length > 0)
                {
                    insertIndex = insertIndex + 1;
                    lines.Insert(insertIndex, elsePart);
                }
                // End If is added only for an If, not for Else If, and not when the body already
                // ends with End If.
                if (singleLineIf && StringFunctions.StartsAt(line, 0, VBKeywords.IF, true, false, true) && !StringFunctions.EndsAt(body, body.Length - 1, VBKeywords.END_IF, true, false, true))
                {
                    insertIndex = insertIndex + 1;
                    lines.Insert(insertIndex, StringFunctions.GetWhiteSpace(line) + VBKeywords.END_IF);
                }
            }
        }

        // Else handling applies outside Case lines and square brackets. A line starting with 'Else
        // stmt' keeps 'Else' and moves the statement to an indented entry, dropping a ':' after
        // Else, so 'Else b = 2' gives 'Else' and 'b = 2' indented.
        int elseKeywordIndex = StringFunctions.IndexOfIgnoreCase(line, VBKeywords.ELSE, 0, true);
        if (elseKeywordIndex > -1 && !StringFunctions.StartsAt(line, 0, VBKeywords.CASE, true, false, true) && !BracketParsing.IsInsideBrackets(line, elseKeywordIndex, BracketType.Square))
        {
            if (StringFunctions.StartsAt(line, 0, VBKeywords.ELSE, true, false, true) && line.Trim() != VBKeywords.ELSE && !StringFunctions.StartsAt(line, 0, "Else If", true, false, true))
            {
                string statement = line.Substring(elseKeywordIndex + VBKeywords.ELSE.Length).Trim();
                line = line.Substring(0, elseKeywordIndex + VBKeywords.ELSE.Length).TrimEnd();
                if (GeneralFunctions.StartsWithChar(statement, ':'))
                    statement = statement.Substring(1);

                string newLine = StringFunctions.GetWhiteSpace(line) + Indentation.INDENT + statement;
                insertIndex = insertIndex + 1;
                lines.Insert(insertIndex, newLine);
            }
            else
            {
                // Otherwise, an Else after the first word and before any colon moves, with the
                // rest of the line, to a new entry one indent level left of this line.
                int leadingLength = line.Length - line.TrimStart().Length;
                elseKeywordIndex = StringFunctions.IndexOfIgnoreCase(line, VBKeywords.ELSE, leadingLength + 1, true);
                int colonIndex = StringFunctions.IndexOf(line, ':', 0);
                if (elseKeywordIndex > -1)
                {
                    if (colonIndex == -1 || colonIndex > elseKeywordIndex)
                    {
                        string elsePart = line.Substring(elseKeywordIndex).Trim();
                        line = line.Substring(0, elseKeywordIndex).TrimEnd();
                        string newLine = StringFunctions.GetWhiteSpace(line) + elsePart;
                        if (GeneralFunctions.StartsWith(newLine, Indentation.INDENT))
                            newLine = newLine.Substring(Indentation.INDENT.Length);

                        insertIndex = insertIndex + 1;
                        lines.Insert(insertIndex, newLine);
                    }
                }
            }
        }

        line = StringFunctions.ReplaceWhole(line, "Else If", "ElseIf", true, true);
    }

    /// <summary>
    /// Rewrites VB XML axis syntax as LINQ to XML calls. '.@name' becomes an Attribute("name") read
    /// or a SetAttributeValue assignment, '...&lt;name&gt;' becomes Descendants("name"), and
    /// '.&lt;name&gt;' becomes Elements("name"). An index after either of the last two gets
    /// .ElementAtOrDefault. Descendants are handled before children because '...&lt;' also contains
    /// '.&lt;'.
    /// </summary>
    private static void ConvertXmlAxisProperties(ref string line)
    {
        // attribute axis: ".@name" or ".@<name>"
        if (line.IndexOf('.') > -1)
        {
            int i = -1;
            while ((i = StringFunctions.IndexOf(line, ".@", i + 1, true, true)) > -1)
            {
                if (App.cancelConversion)
                    return;

                string attributeName;
                string assignedValue;
                string unused;
                // In the '.@<name>' form, the name is taken from inside the angle brackets and
                // must match exactly.
                if (StringFunctions.NextNonSpaceChar(line, i + ".@".Length) == '<')
                {
                    int openBracket = line.IndexOf('<', i);
                    int closeBracket = BracketParsing.IndexOfEndBracket(line, openBracket);
                    attributeName = BracketParsing.GetBracketContents(line, openBracket, closeBracket);
                    if (attributeName.Length == 0 || !StringFunctions.StartsAt(line, i, ".@<" + attributeName + ">", true, true, true))
                        continue;

                    // The axis is first replaced by the temporary member name 'Foo', so
                    // TryGetAssignedValue can test whether it is being assigned.
                    line = GeneralFunctions.Replace(line, i + 1, closeBracket - i, "Foo");
                }
                else
                {
                    attributeName = WordFunctions.GetNextWord(line, i + 2);
                    if (attributeName.Length == 0 || !StringFunctions.StartsAt(line, i, ".@" + attributeName, true, true, true))
                        continue;

                    line = GeneralFunctions.Replace(line, i + 1, 1 + attributeName.Length, "Foo");
                }

                // For an assignment, the line is rebuilt as the target plus the call, so 'x.@id =
                // 5' gives 'x.SetAttributeValue("id", 5)'.
                if (AssignmentParsing.TryGetAssignedValue(line, "Foo", i + 1, out assignedValue, out unused))
                {
                    line = line.Substring(0, i + 1) + "SetAttributeValue(\"" + attributeName + "\", " + assignedValue + ")";
                }
                else
                {
                    // For a read, the target is wrapped in DirectCast(..., String) around the
                    // Attribute call, so 'y = x.@id' gives 'y = DirectCast(x.Attribute("id"),
                    // String)'. i is moved by the length of the inserted 'DirectCast(' so it still
                    // points at the dot.
                    string target = ExpressionParsing.GetOperandBefore(line, i, OperandOptions.None);
                    if (target.Length > 0)
                    {
                        int targetIndex = GeneralFunctions.LastIndexOf(line, target, i);
                        line = line.Insert(i + 1 + "Foo".Length, ", String)");
                        line = line.Insert(targetIndex, "DirectCast(");
                        i += "DirectCast(".Length;
                    }
                    line = GeneralFunctions.Replace(line, i + 1, "Foo".Length, "Attribute(\"" + attributeName + "\")");
                }
            }
        }

        // descendant axis: "...<name>"
        if (line.IndexOf('.') > -1)
        {
            int i = -1;
            while ((i = StringFunctions.IndexOf(line, "...<", i + 1, true, true)) > -1)
            {
                if (App.cancelConversion)
                    return;

                // i is the first of the three dots and i + 3 is the '<'. The span from i + 1
                // through '>' is replaced and one dot is kept, so 'x...<item>' gives
                // 'x.Descendants("item")'.
                int openBracket = i + 3;
                int closeBracket = BracketParsing.IndexOfEndBracket(line, openBracket);
                if (closeBracket > -1)
                {
                    string elementName = BracketParsing.GetBracketContents(line, openBracket, closeBracket);
                    if (elementName.Length > 0)
                        line = GeneralFunctions.Replace(line, i + 1, closeBracket - i, "Descendants(\"" + elementName + "\")");
                }
            }
        }

        if (line.IndexOf('(') > -1)
        {
            int i = -1;
            while ((i = StringFunctions.IndexOf(line, "Descendants(", i + 1, false, true)) > -1)
            {
                if (App.cancelConversion)
                    return;

                int openParen = line.IndexOf('(', i);
                int closeParen = BracketParsing.IndexOfEndBracket(line, openParen);
                // An index right after the call, as in 'Descendants("a")(0)', becomes
                // '.ElementAtOrDefault(0)'.
                if (closeParen > -1 && closeParen + 1 < line.Length && StringFunctions.NextNonSpaceChar(line, closeParen + 1) == '(')
                    line = line.Insert(closeParen + 1, ".ElementAtOrDefault");
            }
        }

        // child axis: ".<name>"
        if (line.IndexOf('.') > -1)
        {
            int i = -1;
            while ((i = StringFunctions.IndexOf(line, ".<", i + 1, true, true)) > -1)
            {
                if (App.cancelConversion)
                    return;

                // 'x.<item>' gives 'x.Elements("item")'.
                int openBracket = i + 1;
                int closeBracket = BracketParsing.IndexOfEndBracket(line, openBracket);
                if (closeBracket > -1)
                {
                    string elementName = BracketParsing.GetBracketContents(line, openBracket, closeBracket);
                    if (elementName.Length > 0)
                        line = GeneralFunctions.Replace(line, i + 1, closeBracket - i, "Elements(\"" + elementName + "\")");
                }
            }
        }

        if (line.IndexOf('(') > -1)
        {
            int i = -1;
            while ((i = StringFunctions.IndexOf(line, "Elements(", i + 1, false, true)) > -1)
            {
                if (App.cancelConversion)
                    return;

                int openParen = line.IndexOf('(', i);
                int closeParen = BracketParsing.IndexOfEndBracket(line, openParen);
                if (closeParen > -1 && closeParen + 1 < line.Length && StringFunctions.NextNonSpaceChar(line, closeParen + 1) == '(')
                    line = line.Insert(closeParen + 1, ".ElementAtOrDefault");
            }
        }
    }

    /// <summary>
    /// Swaps every ':' and '-' in a gathered XML literal for marker text. It then restores '%:' of
    /// embedded expressions and the '!--' and '--&gt;' comment delimiters, so the XML state
    /// tracking in DoCoreFixes can still read them.
    /// </summary>
    public static void ReplaceCodeBlocksWithPlaceholder(ref string line)
    {
        line = StringFunctions.Replace(line, ":", LEFT_CURLY_PLACEHOLDER, true, true, true);
        line = StringFunctions.Replace(line, "-", RIGHT_CURLY_PLACEHOLDER, true, true, true);

        line = StringFunctions.Replace(line, "%" + LEFT_CURLY_PLACEHOLDER, "%:", true, true, true);
        line = StringFunctions.Replace(line, "!" + RIGHT_CURLY_PLACEHOLDER + RIGHT_CURLY_PLACEHOLDER, "!--", true, true, true);
        line = StringFunctions.Replace(line, RIGHT_CURLY_PLACEHOLDER + RIGHT_CURLY_PLACEHOLDER + ">", "-->", true, true, true);
    }

    /// <summary>
    /// Undoes ReplaceCodeBlocksWithPlaceholder by turning all marker text back into ':' and '-'.
    /// </summary>
    public static void ReplacePlaceholderWithCodeBlocks(ref string line)
    {
        line = line.Replace(LEFT_CURLY_PLACEHOLDER, ":");
        line = line.Replace(RIGHT_CURLY_PLACEHOLDER, "-");
    }

    /// <summary>
    /// Turns dictionary access 'obj!key' into 'obj["key"]', and skips directive lines. Unless it
    /// follows '?', a '!' counts only after a non-numeric operand, so a Single literal like '1.5!'
    /// and a '!' with nothing before it are left alone. One space after '!' is dropped. For
    /// example, 'rs!Name' gives 'rs["Name"]' and 'd?!k' gives 'd?["k"]'.
    /// </summary>
    private static void ConvertBangOperator(ref string line)
    {
        if (StringFunctions.StartsAt(line, 0, '#', true))
            return;

        int i = -1;
        while ((i = StringFunctions.IndexOf(line, '!', i + 1)) > -1)
        {
            if (App.cancelConversion)
                return;

            // A '!' as the last character has no key after it and ends the scan.
            if (i + 1 == line.Length)
                break;

            if (i <= 0 || StringFunctions.PreviousNonSpaceChar(line, i - 1) != '?')
            {
                string operand = ExpressionParsing.GetOperandBefore(line, i, OperandOptions.None).Trim();
                if (operand.Length > 0 && LiteralFunctions.IsNumber(operand) || operand.Length == 0)
                    continue;
            }

            string key = WordFunctions.GetNextWord(line, i + 1);
            if (key.Length > 0)
            {
                if (line[i + 1] == ' ')
                    line = line.Remove(i + 1, 1);

                line = GeneralFunctions.Replace(line, i, 1 + key.Length, "[\"" + key + "\"]");
            }
        }
    }

    /// <summary>
    /// Rewrites the '?' nullable mark as System.Nullable(Of ...). 'Integer?' gives
    /// 'System.Nullable(Of Integer)', 'x? As Integer' moves the mark onto the type, and 'Dim x? =
    /// 5' infers the type from the value. '?.' and '?[' belong to null-conditional access and are
    /// skipped, and a '?' inside angle brackets is not touched.
    /// </summary>
    private static void ConvertNullableTypeMarks(ref string line)
    {
        int i = -1;
        while ((i = StringFunctions.IndexOf(line, '?', i + 1)) > -1)
        {
            if (App.cancelConversion)
                return;

            if (i + 1 < line.Length)
            {
                char next = StringFunctions.NextNonSpaceChar(line, i + 1);
                if (next == '.' || next == '[')
                    continue;

                // '?(' is a nullable type only when 'As' follows the parentheses or when the name
                // before '?' follows New or As. After Dim, Static, Public, Private, Protected,
                // Friend, Shared or ReadOnly, the '?' is removed and the method returns. Anything
                // else is passed over.
                if (next == '(')
                {
                    bool isNullableType = false;
                    int openParen = line.IndexOf('(', i + 1);
                    int closeParen = BracketParsing.IndexOfMatchingBracket(line, openParen);
                    if (closeParen > -1)
                    {
                        if (closeParen + 1 < line.Length && StringFunctions.StartsAt(line, closeParen + 1, VBKeywords.AS, true, false, true))
                        {
                            isNullableType = true;
                        }
                        else
                        {
                            string name = WordFunctions.GetPreviousWord(line, i - 1);
                            if (name.Length > 0)
                            {
                                int nameIndex = GeneralFunctions.LastIndexOf(line, name, i);
                                string previousWord = WordFunctions.GetPreviousWord(line, nameIndex - 1);
                                if (previousWord.Length > 0)
                                {
                                    if (StringFunctions.EqualsIgnoreCase(previousWord, "new") || previousWord == VBKeywords.AS)
                                    {
                                        isNullableType = true;
                                    }
                                    else if (previousWord == VBKeywords.DIM || previousWord == VBKeywords.STATIC || previousWord == VBKeywords.PUBLIC || previousWord == VBKeywords.PRIVATE || previousWord == VBKeywords.PROTECTED || previousWord == VBKeywords.FRIEND || previousWord == VBKeywords.SHARED || previousWord == VBKeywords.READONLY)
                                    {
                                        line = line.Remove(i, 1);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    if (!isNullableType)
                        continue;
                }
            }

            if (!BracketParsing.IsInsideBrackets(line, i, BracketType.Angle))
            {
                if (i + 1 < line.Length)
                {
                    // afterIndex is where an As clause would start: after the parentheses when '('
                    // follows, otherwise just after the '?'.
                    int afterIndex = i + 1;
                    char next = StringFunctions.NextNonSpaceChar(line, i + 1);
                    if (next == '(')
                    {
                        int openParen = line.IndexOf('(', i);
                        int closeParen = BracketParsing.IndexOfEndBracket(line, openParen);
                        if (closeParen > -1 && closeParen + 1 < line.Length)
                            afterIndex = closeParen + 1;
                    }
                    else if (next == '=')
                    {
                        // For 'Dim x? = value' or 'Static x? = value', the type is inferred from
                        // the value and written as an As System.Nullable clause before the '='.
                        // When inference fails, the line is left unchanged.
                        string name = WordFunctions.GetPreviousWord(line, i - 1);
                        if (name.Length > 0)
                        {
                            int nameIndex = GeneralFunctions.LastIndexOf(line, name, i);
                            string before = line.Substring(0, nameIndex).Trim();
                            if (before == VBKeywords.DIM || before == VBKeywords.STATIC)
                            {
                                int equalsIndex = line.IndexOf('=', i + 1);
                                string typeName;
                                string unused1;
                                string unused2;
                                if (!TypeChecks.TryInferType(line.Substring(equalsIndex + 1).Trim(), out typeName, out unused1, out unused2, false, false))
                                    continue;

                                line = line.Insert(i + 1, " As System.Nullable(Of " + typeName + ")");
                                line = line.Remove(i, 1);
                                continue;
                            }
                        }
                    }

                    // For 'x? As T', T is wrapped and the '?' removed, so 'Dim x? As Integer'
                    // gives 'Dim x As System.Nullable(Of Integer)'. The type is replaced before
                    // the '?' is removed because the type lies to the right of it.
                    if (StringFunctions.StartsAt(line, afterIndex, VBKeywords.AS, true, false, true))
                    {
                        int asIndex = StringFunctions.IndexOf(line, VBKeywords.AS, afterIndex, false, true);
                        string typeName = ExpressionParsing.GetOperandAfter(line, asIndex + VBKeywords.AS.Length, OperandOptions.None);
                        int typeIndex = GeneralFunctions.IndexOf(line, typeName, asIndex + VBKeywords.AS.Length);
                        line = GeneralFunctions.Replace(line, typeIndex, typeName.Length, "System.Nullable(Of " + typeName + ")");
                        line = line.Remove(i, 1);
                        continue;
                    }
                }

                // A '?' after ')' wraps the generic name before the parentheses, so 'List(Of T)?'
                // gives 'System.Nullable(Of List(Of T))'. The inserts run right to left, with the
                // '?' swapped for ')' first, so typeIndex stays valid.
                if (StringFunctions.PreviousNonSpaceChar(line, i - 1) == ')')
                {
                    int closeParen = line.LastIndexOf(')', i - 1);
                    int openParen = BracketParsing.IndexOfStartBracket(line, closeParen);
                    if (openParen > -1)
                    {
                        string typeName = WordFunctions.GetPreviousWord(line, openParen - 1);
                        if (typeName.Length > 0)
                        {
                            int typeIndex = GeneralFunctions.LastIndexOf(line, typeName, openParen);
                            line = line.Remove(i, 1);
                            line = line.Insert(i, ")");
                            line = line.Insert(typeIndex, "System.Nullable(Of ");
                        }
                    }
                }
                else
                {
                    // A plain 'Integer?' gives 'System.Nullable(Of Integer)'.
                    string typeName = WordFunctions.GetPreviousWord(line, i - 1);
                    if (typeName.Length > 0)
                    {
                        int typeIndex = GeneralFunctions.LastIndexOf(line, typeName, i);
                        line = line.Remove(i, 1);
                        line = line.Insert(i, ")");
                        line = line.Insert(typeIndex, "System.Nullable(Of ");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Joins a string literal that is still open at the end of the line with the following entries,
    /// separated by the join marker, until its closing quote is found, and marks its bounds.
    /// Consumed entries become IGNORE_LINE and joinedLines is set. If the list runs out first,
    /// closeNotFound is set and the method returns. In the joined line, '+ "" +' and '&amp; ""
    /// &amp;' are collapsed, and doubled quotes inside the string become a marker.
    /// </summary>
    private static void MarkMultilineStrings(ref string line, List<string> lines, int lineIndex, out bool joinedLines, out bool closeNotFound)
    {
        joinedLines = false;
        closeNotFound = false;
        if (line.IndexOf('"') == -1)
            return;

        try
        {
            int nextLineIndex = lineIndex + 1;
            int closeIndex = -1;
            int openIndex;
            // Each round starts after the previous string's closing quote, so strings that close
            // on this line are passed over.
            while ((openIndex = StringFunctions.IndexOf(line, "\"", closeIndex + 1, false, true)) > -1)
            {
                if (App.cancelConversion)
                    return;

                // A '$' right before the quote makes the string interpolated. Its end is found
                // with brace awareness, which may hide brace blocks in line until the finally
                // block runs.
                bool interpolated = openIndex > 0 && line[openIndex - 1] == '$';
                if (interpolated)
                    closeIndex = IndexOfInterpolatedStringEnd(ref line, openIndex);
                else
                    closeIndex = StringFunctions.IndexOfClosingQuote(line, openIndex);

                // closeIndex <= openIndex means the current text has no closing quote.
                if (closeIndex <= openIndex)
                {
                    line = line.Insert(openIndex + 1, MULTILINE_OPEN_TAG_PLACEHOLDER);
                    for (int k = nextLineIndex; k < lines.Count; k++)
                    {
                        string nextLine = lines[k].TrimEnd('\r');
                        line = line + MULTILINE_LINE_JOIN_PLACEHOLDER + nextLine;
                        joinedLines = true;
                        lines[k] = IGNORE_LINE;
                        // Empty entries are joined but cannot hold the closing quote, so the
                        // search is redone only after a non-empty entry.
                        if (nextLine.Length > 0)
                        {
                            if (interpolated)
                                closeIndex = IndexOfInterpolatedStringEnd(ref line, openIndex);
                            else
                                closeIndex = StringFunctions.IndexOfClosingQuote(line, openIndex);

                            if (closeIndex > -1)
                            {
                                // The next unclosed string can only join entries after this one.
                                nextLineIndex = k + 1;
                                break;
                            }
                        }
                    }

                    if (closeIndex == -1)
                    {
                        closeNotFound = true;
                        return;
                    }

                    // After the marker is inserted before it, closeIndex is moved forward so it
                    // points at the closing quote again.
                    line = line.Insert(closeIndex, MULTILINE_CLOSE_TAG_PLACEHOLDER);
                    closeIndex += MULTILINE_CLOSE_TAG_PLACEHOLDER.Length;

                    int emptyConcatIndex = -1;
                    while ((emptyConcatIndex = StringFunctions.IndexOf(line, "+ \"\" +", emptyConcatIndex + 1, false, true)) > -1)
                    {
                        if (App.cancelConversion)
                            return;

                        line = GeneralFunctions.Replace(line, emptyConcatIndex, "+ \"\" +".Length, "+");
                        // Each collapse removes five characters, so closeIndex is reduced by five.
                        closeIndex -= "+ \"\" +".Length - "+".Length;
                    }

                    emptyConcatIndex = -1;
                    while ((emptyConcatIndex = StringFunctions.IndexOf(line, "& \"\" &", emptyConcatIndex + 1, false, true)) > -1)
                    {
                        if (App.cancelConversion)
                            return;

                        line = GeneralFunctions.Replace(line, emptyConcatIndex, "& \"\" &".Length, "&");
                        closeIndex -= "& \"\" &".Length - "&".Length;
                    }

                    // Each doubled quote between the opening quote and closeIndex becomes the
                    // marker, and closeIndex grows by the marker length minus 2 each time. The
                    // scan stops when a pair reaches the closing quote.
                    int doubleQuoteIndex = openIndex;
                    while (doubleQuoteIndex + 2 < line.Length && (doubleQuoteIndex = GeneralFunctions.IndexOf(line, "\"\"", doubleQuoteIndex + 2)) > -1)
                    {
                        if (App.cancelConversion)
                            return;

                        if (doubleQuoteIndex + 1 >= closeIndex)
                            break;

                        line = GeneralFunctions.Replace(line, doubleQuoteIndex, 2, MULTILINE_DOUBLE_QUOTE_PLACEHOLDER);
                        closeIndex += MULTILINE_DOUBLE_QUOTE_PLACEHOLDER.Length - 2;
                    }
                }
            }
        }
        finally
        {
            // Always runs, including on early returns. It puts hidden brace blocks back and resets
            // the counter and dictionary for the next call.
            foreach (string key in tempObjectDictionary.Keys)
            {
                line = line.Replace(key, tempObjectDictionary[key]);
            }
            tempCounter = 0;
            tempObjectDictionary.Clear();
        }
    }

    /// <summary>
    /// Finds the closing quote of an interpolated string that starts at quoteIndex, or returns -1
    /// when the line has none. A doubled quote is an escaped quote and is skipped. A quote that
    /// sits inside an open brace expression is not the end. In that case the whole brace block is
    /// swapped for a unique key (dorbevo_temp, the counter, dorbevo_temp), and the scan goes on
    /// after the key. The key goes into tempObjectDictionary, and MarkMultilineStrings puts the
    /// original text back in its finally block. The line is therefore changed in place while the
    /// scan runs.
    /// </summary>
    private static int IndexOfInterpolatedStringEnd(ref string line, int quoteIndex)
    {
        int i = quoteIndex;
        while ((i = line.IndexOf('"', i + 1)) > -1)
        {
            // A doubled quote is an escaped quote, and i++ makes the next search start after the
            // pair.
            if (i < line.Length - 1 && line[i + 1] == '"')
            {
                i++;
            }
            else
            {
                // The nearest '{' before this quote. If it lies before quoteIndex it belongs to
                // other text, and this quote ends the string.
                int braceIndex = line.LastIndexOf('{', i);
                if (braceIndex > quoteIndex)
                {
                    // '{{' is an escaped brace, not an expression, so this quote is the end.
                    if (line[braceIndex - 1] == '{')
                        return i;

                    int braceEnd = BracketParsing.IndexOfEndBracket(line, braceIndex);
                    // The block closes after this quote, so the quote lies inside an expression,
                    // as does the quote before b in $"a{F("b")}c".
                    if (braceEnd > -1 && braceEnd > i)
                    {
                        // hide the embedded expression until the string is processed
                        tempCounter++;
                        string key = TEMP_DEFAULT_KEY + tempCounter.ToString() + TEMP_DEFAULT_KEY;
                        int length = 1 + braceEnd - braceIndex;
                        tempObjectDictionary.Add(key, line.Substring(braceIndex, length));
                        line = GeneralFunctions.Replace(line, braceIndex, length, key);
                        // Scanning resumes from the last character of the key, so the next quote
                        // search begins right after it.
                        i = braceIndex + key.Length - 1;
                    }
                    else
                    {
                        // The nearest block closed before this quote, so the quote ends the
                        // string.
                        return i;
                    }
                }
                else
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Rewrites null-conditional access 'x?.m', 'x?(i)' or 'x?[k]'. When the access starts its
    /// statement, it becomes new entries 'If x &lt;&gt; Nothing Then', the indented access, and
    /// 'End If', and splitIntoBlock is set so the caller drops the line. Inside an expression it
    /// becomes a conditional, so 'y = x?.Name' gives 'y = (x = Nothing ? Nothing : x.Name)'. An
    /// access that still holds a '?' gets extra parentheses.
    /// </summary>
    private static void ConvertNullConditional(ref string line, List<string> lines, ref int insertIndex, out bool splitIntoBlock)
    {
        splitIntoBlock = false;
        int i = -1;
        while ((i = StringFunctions.IndexOf(line, '?', i + 1)) > -1)
        {
            if (App.cancelConversion)
                return;

            // A '?' as the last character ends the scan.
            if (i + 1 > line.Length - 1)
                break;

            if (line[i + 1] == '.' || line[i + 1] == '(' || line[i + 1] == '[')
            {
                // end is the last character of the member chain after the '?'. In 'y = x?.Name', i
                // is 5 and end is 10.
                int end = IndexOfNullConditionalEnd(line, i);
                if (end > -1)
                {
                    string target = ExpressionParsing.GetOperandBefore(line, i, OperandOptions.None);
                    // If there is no operand before the '?', the rest of the line is left
                    // unrewritten.
                    if (target.Length == 0)
                        break;

                    int targetIndex = GeneralFunctions.LastIndexOf(line, target, i);
                    // The '?' is removed first, so end moves back by one. The access text then
                    // runs from the target through end: 'x.Name', 6 characters starting at index
                    // 4.
                    line = line.Remove(i, 1);
                    end--;
                    int length = 1 + end - targetIndex;
                    string access = line.Substring(targetIndex, length);
                    // Only indentation before the target means the access starts the statement.
                    if (line.Substring(0, targetIndex).Trim().Length == 0)
                    {
                        string indent = StringFunctions.GetWhiteSpace(line);
                        insertIndex = insertIndex + 1;
                        lines.Insert(insertIndex, indent + "If " + target + " <> Nothing Then");
                        insertIndex = insertIndex + 1;
                        lines.Insert(insertIndex, indent + Indentation.INDENT + access);
                        insertIndex = insertIndex + 1;
                        lines.Insert(insertIndex, indent + "End If");
                        splitIntoBlock = true;
                    }
                    else if (access.IndexOf('?') > -1)
                    {
                        // The ' ? ' written here is followed by a space, so later rounds of the
                        // loop pass over it.
                        line = GeneralFunctions.Replace(line, targetIndex, length, "(" + target + " = " + Keywords.NOTHING + " ? " + Keywords.NOTHING + " : (" + access + "))");
                    }
                    else
                    {
                        line = GeneralFunctions.Replace(line, targetIndex, length, "(" + target + " = " + Keywords.NOTHING + " ? " + Keywords.NOTHING + " : " + access + ")");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the end of the member chain that follows a '?'. A link is '.name' with an optional
    /// '(Of ...)' and argument list, a bare argument list, or a further '?'. Returns the last index
    /// of the last complete link, or the end of the line. For 'x?.Items(0).Count + 1' it stops at
    /// the 't' of Count.
    /// </summary>
    private static int IndexOfNullConditionalEnd(string line, int questionIndex)
    {
        int end = questionIndex;
        int lastComplete = questionIndex;
        char next = StringFunctions.NextNonSpaceChar(line, questionIndex + 1);
        while (true)
        {
            if (App.cancelConversion)
                return end;

            if (next == '.')
            {
                // next was read as the first non-space character, so IndexOf from end + 1 finds
                // the dot even after spaces.
                int dotIndex = line.IndexOf(next, end + 1);
                string memberName = WordFunctions.GetNextName(line, dotIndex + 1);
                // A dot with no name after it ends the chain at the last complete link.
                if (memberName.Length == 0)
                    return lastComplete;

                // The name starts at dotIndex + 1, so dotIndex + memberName.Length is its last
                // character.
                end = dotIndex + memberName.Length;
                if (end == line.Length - 1)
                    return end;

                lastComplete = end;
                next = StringFunctions.NextNonSpaceChar(line, end + 1);
                // A type-argument list '(Of ...)' after the name is consumed first, then any
                // argument list that follows.
                if (next == '(' && StringFunctions.StartsAt(line, end + 1, "(Of ", true, true, true))
                {
                    int openParen = line.IndexOf(next, end + 1);
                    int closeParen = BracketParsing.IndexOfEndBracket(line, openParen);
                    // An unmatched parenthesis ends the chain at the current end.
                    if (closeParen == -1)
                        return end;

                    end = closeParen;
                    if (end == line.Length - 1)
                        return end;

                    lastComplete = closeParen;
                    next = StringFunctions.NextNonSpaceChar(line, closeParen + 1);
                }
                if (next == '(')
                {
                    int openParen = line.IndexOf(next, end + 1);
                    int closeParen = BracketParsing.IndexOfEndBracket(line, openParen);
                    if (closeParen == -1)
                        return end;

                    end = closeParen;
                    if (end == line.Length - 1)
                        return end;

                    lastComplete = closeParen;
                    next = StringFunctions.NextNonSpaceChar(line, closeParen + 1);
                }
            }
            else if (next == '(')
            {
                int openParen = line.IndexOf(next, end + 1);
                int closeParen = BracketParsing.IndexOfEndBracket(line, openParen);
                if (closeParen == -1)
                    return end;

                end = closeParen;
                if (end == line.Length - 1)
                    return end;

                lastComplete = closeParen;
                next = StringFunctions.NextNonSpaceChar(line, closeParen + 1);
            }
            else
            {
                // Another '?' continues the chain, as in 'a?.b?.c'. Anything else ends it.
                if (next != '?')
                    break;

                end = line.IndexOf(next, end + 1);
                if (end == line.Length - 1)
                    return end;

                lastComplete = end;
                next = StringFunctions.NextNonSpaceChar(line, end + 1);
            }
        }
        return lastComplete;
    }

    /// <summary>
    /// True when the line ends with keyword as an operator word. A line ending in the member form,
    /// a dot followed by the keyword, does not count.
    /// </summary>
    private static bool EndsWithOperatorKeyword(string line, string keyword, string memberForm)
    {
        return StringFunctions.EndsAt(line, -1, keyword, false, false, true) && !StringFunctions.EndsAt(line, -1, memberForm, false, false, false);
    }

    /// <summary>
    /// Decides whether a line continues implicitly onto the next entry, from its last character, a
    /// trailing operator keyword, or how the next code line starts. When the answer is true and
    /// blank or comment entries lie in between, they are overwritten with IGNORE_LINE so the join
    /// skips them. isXmlContinuation is set for lines that start with '&lt;' and end with '&gt;',
    /// and isQueryContinuation for query expressions.
    /// </summary>
    private static bool IsContinuedOnNextLine(string line, List<string> lines, int lineIndex, ref bool isQueryContinuation, ref bool isXmlContinuation)
    {
        if (line.Length == 0)
            return false;

        char lastChar = line[line.Length - 1];
        switch (lastChar)
        {
            // ' _' is an explicit continuation that is handled separately, so it gives false here.
            // An underscore glued to a name falls through to the remaining tests.
            case '_':
                int underscoreIndex = line.LastIndexOf('_');
                if (underscoreIndex > 0 && line[underscoreIndex - 1] == ' ')
                    return false;
                break;
            // After ',' or '.', the answer comes from EndsWithContinuationChar.
            case ',':
            case '.':
                if (StringFunctions.EndsWithContinuationChar(line.Trim(), "."))
                    return true;
                return false;
            // An open bracket, '+', '*', '-', '/', '<', backslash, '^' or '=' at the end always
            // continues the line.
            case '(':
            case '{':
                return true;
            case '+':
                return true;
            case '&':
                // '&' continues the line only when it stands alone or follows a space or a quote.
                // After a name or digit, as in 'n&' or '10&', it is a type character. '%'
                // continues only when it stands alone or follows a space.
                if (line.Length < 2 || char.IsWhiteSpace(line[line.Length - 2]) || line[line.Length - 2] == '"')
                    return true;
                break;
            case '*':
            case '-':
            case '/':
            case '<':
            case '\\':
            case '^':
                return true;
            case '=':
                return true;
            case '%':
                if (line.Length < 2 || char.IsWhiteSpace(line[line.Length - 2]))
                    return true;
                break;
            // For a trailing '>', a line starting with '<' continues as an attribute or XML line,
            // except attributes containing 'Assembly:' or 'Module:'. Otherwise, unless '/>' or
            // '%>' ends the line, it continues when the '>' has no matching '<', when it closes
            // '<>', or when it closes a bracket not opened by '<%' or '</' and not preceded by '.'
            // or '='.
            case '>':
                if (StringFunctions.StartsAt(line, 0, '<', true))
                {
                    if (StringFunctions.IndexOf(line, "Assembly:", 0, false, false) == -1 && StringFunctions.IndexOf(line, "Module:", 0, false, false) == -1)
                    {
                        isXmlContinuation = true;
                        return true;
                    }
                }
                else if (line.Length - 2 > -1)
                {
                    char previous = StringFunctions.PreviousNonSpaceChar(line, line.Length - 2);
                    if (previous != '/' && previous != '%')
                    {
                        int openBracket = BracketParsing.IndexOfStartBracket(line, line.Length - 1);
                        if (openBracket == -1)
                            return true;
                        if (openBracket == line.Length - 2)
                            return true;

                        char afterOpen = StringFunctions.NextNonSpaceChar(line, openBracket + 1);
                        if (afterOpen != '%' && afterOpen != '/')
                        {
                            char beforeOpen = StringFunctions.PreviousNonSpaceChar(line, openBracket - 1);
                            if (beforeOpen != '.' && beforeOpen != '=')
                                return true;
                        }
                    }
                }
                break;
        }

        // A trailing operator keyword such as AndAlso, Or, Is, In, Of, Mod or Like continues the
        // line.
        if (EndsWithOperatorKeyword(line, VBKeywords.OR, ".or") || EndsWithOperatorKeyword(line, VBKeywords.ORELSE, ".orelse") || EndsWithOperatorKeyword(line, VBKeywords.AND, ".and") || EndsWithOperatorKeyword(line, VBKeywords.ANDALSO, ".andalso") || EndsWithOperatorKeyword(line, VBKeywords.XOR, ".xor") || EndsWithOperatorKeyword(line, VBKeywords.IS, ".is") || EndsWithOperatorKeyword(line, VBKeywords.ISNOT, ".isnot") || EndsWithOperatorKeyword(line, VBKeywords.IN, ".in") || EndsWithOperatorKeyword(line, "Of", ".of") || EndsWithOperatorKeyword(line, "Mod", ".mod") || EndsWithOperatorKeyword(line, "Like", ".like"))
            return true;

        // The next-line tests use the next code line, so blank and comment entries in between are
        // skipped.
        if (lineIndex + 1 < lines.Count)
        {
            int nextIndex = ExpressionParsing.NextCodeLineIndex(lines, lineIndex + 1);
            if (nextIndex > -1)
            {
                bool continued = false;
                // A For line continues when the next code line is 'In' or starts with 'In '.
                if (StringFunctions.StartsAt(line, 0, VBKeywords.FOR, true, false, true) && (lines[nextIndex].Trim() == VBKeywords.IN || StringFunctions.StartsAt(lines[nextIndex], 0, VBKeywords.IN + " ", true, false, false)))
                {
                    continued = true;
                }
                else
                {
                    // A next line starting with ')', '>', '{' or '}' closes or continues this
                    // expression.
                    char firstChar = lines[nextIndex].TrimStart()[0];
                    if (firstChar == ')' || firstChar == '>' || firstChar == '{' || firstChar == '}')
                    {
                        continued = true;
                    }
                    else if (StringFunctions.IndexOfIgnoreCase(line, "from", 0, false) > -1 && !StringFunctions.StartsAt(line, 0, "from", true, false, false) || StringFunctions.IndexOfIgnoreCase(line, "aggregate", 0, false) > -1 && !StringFunctions.StartsAt(line, 0, "aggregate", true, false, false))
                    {
                        // In query expressions (From or Aggregate after the line start), a line
                        // ending in Then never continues. A last word that is a query keyword
                        // continues the line, except for words that can end a clause (Distinct,
                        // Ascending, Descending, Count, Order, Sum, Average, Max, Min), and Group
                        // continues only when the next word is a query keyword. A next line
                        // starting with a query keyword also continues it, except 'Select Case',
                        // and While only after Take or Skip.
                        if (StringFunctions.EndsAt(line, -1, VBKeywords.THEN, false, false, true))
                            return false;

                        string lastWord = WordFunctions.GetPreviousWord(line, -1);
                        bool lastIsQueryKeyword = lastWord.Length > 0 && Keywords.IsQueryKeyword(lastWord);
                        string firstWord = WordFunctions.GetNextName(lines[nextIndex], 0);
                        if (lastIsQueryKeyword && lastWord != "Distinct" && lastWord != "Ascending" && lastWord != "Descending" && lastWord != "Count" && lastWord != "Order" && lastWord != "Sum" && lastWord != "Average" && lastWord != "Max" && lastWord != "Min")
                        {
                            if (lastWord != "Group" || firstWord.Length > 0 && Keywords.IsQueryKeyword(firstWord))
                            {
                                continued = true;
                                isQueryContinuation = true;
                            }
                        }
                        if (!continued && firstWord.Length > 0 && Keywords.IsQueryKeyword(firstWord))
                        {
                            if (firstWord != "Select" || !StringFunctions.StartsAt(lines[nextIndex], 0, "Select Case", true, false, false))
                            {
                                if (firstWord != VBKeywords.WHILE || lastWord == "Take" || lastWord == "Skip")
                                {
                                    continued = true;
                                    isQueryContinuation = true;
                                }
                            }
                        }
                    }
                }

                if (continued)
                {
                    // Entries between this line and the next code line are blanked with
                    // IGNORE_LINE so they do not split the joined statement.
                    if (nextIndex > lineIndex + 1)
                    {
                        for (int k = lineIndex + 1; k < nextIndex; k++)
                        {
                            lines[k] = IGNORE_LINE;
                        }
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Normalizes the letter case of keywords. The listed two-word phrases are handled first. Then
    /// every match of each entry in Keywords.KeywordsToRecase, found ignoring case, is replaced by
    /// the entry's own spelling. A match directly after '[' or directly before ']' (an escaped
    /// identifier), or right after '!' (a dictionary key), keeps its case.
    /// </summary>
    private static void FixKeywordCase(ref string line)
    {
        line = StringFunctions.ReplaceWhole(line, "redim preserve", "ReDim Preserve", true, false);
        line = StringFunctions.ReplaceWhole(line, "custom event", "Custom Event", true, false);
        line = StringFunctions.ReplaceWhole(line, "do until", "Do Until", true, false);
        line = StringFunctions.ReplaceWhole(line, "loop until", "Loop Until", true, false);
        line = StringFunctions.ReplaceWhole(line, "iterator function", "Iterator Function", true, false);
        line = StringFunctions.ReplaceWhole(line, "iterator property", "Iterator Property", true, false);

        // Computed once so that lines without '[' or '!' skip the per-match checks.
        bool hasBrackets = line.IndexOf('[') > -1;
        bool hasBang = line.IndexOf('!') > -1;
        foreach (string keyword in Keywords.KeywordsToRecase)
        {
            int i = -1;
            while ((i = StringFunctions.IndexOfIgnoreCase(line, keyword, i + 1, false)) > -1)
            {
                if (!hasBrackets || (i <= 0 || line[i - 1] != '[') && (i + keyword.Length >= line.Length || line[i + keyword.Length] != ']'))
                {
                    if (!hasBang || i <= 0 || line[i - 1] != '!')
                        line = GeneralFunctions.Replace(line, i, keyword.Length, keyword);
                }
            }
        }
    }

    /// <summary>
    /// Turns '^' into a power call: System.Math.Pow for C#, Math.Pow for C++, Math.pow for Java,
    /// and '**' for Python. Outer parentheses are stripped from the operands, so 'y = (a + 1) ^ 2'
    /// gives 'y = System.Math.Pow(a + 1, 2)' for C#. A '^' right after the word Operator is left
    /// alone, and a remaining '^=' is first expanded to 'x = x ^ ...'.
    /// </summary>
    private static void ConvertExponentiation(ref string line)
    {
        int i = -1;
        while (line.Length > i + 1 && (i = StringFunctions.IndexOf(line, "^", i + 1, true, true)) > -1)
        {
            if (App.cancelConversion)
                return;

            if (!StringFunctions.EqualsIgnoreCase(WordFunctions.GetWordEndingAt(line, i - 1), VBKeywords.OPERATOR))
            {
                string left = ExpressionParsing.GetOperandBefore(line, i, OperandOptions.UnaryOps);
                if (left.Trim().Length != 0)
                {
                    if (i + 1 < line.Length && line[i + 1] == '=')
                        line = line.Substring(0, i).TrimEnd() + " = " + left.Trim() + " ^ " + line.Substring(i + 2).TrimStart();

                    if (App.IsPython)
                    {
                        line = GeneralFunctions.ReplaceCharAt(line, i, "**");
                    }
                    else
                    {
                        string right = ExpressionParsing.GetOperandAfter(line, i + "^".Length - 1, OperandOptions.UnaryOps);
                        if (right.Trim().Length != 0)
                        {
                            int leftIndex = GeneralFunctions.LastIndexOf(line, left, i);
                            int rightEnd = GeneralFunctions.IndexOf(line, right, i) + right.Length;
                            string baseArgument = ExpressionParsing.StripOuterParentheses(left.Trim());
                            string exponentArgument = ExpressionParsing.StripOuterParentheses(right.Trim());
                            if (App.IsCSharp)
                                line = GeneralFunctions.Replace(line, leftIndex, rightEnd - leftIndex, "System.Math.Pow(" + baseArgument + ", " + exponentArgument + ")");
                            else if (App.IsCPlusPlus)
                                line = GeneralFunctions.Replace(line, leftIndex, rightEnd - leftIndex, "Math.Pow(" + baseArgument + ", " + exponentArgument + ")");
                            else if (App.IsJava)
                                line = GeneralFunctions.Replace(line, leftIndex, rightEnd - leftIndex, "Math.pow(" + baseArgument + ", " + exponentArgument + ")");
                        }
                    }
                }
            }
        }
    }

    #endregion
}
