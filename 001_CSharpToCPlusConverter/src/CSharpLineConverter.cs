/*
 * Rewrites single C# source lines, and in places short runs of a shared List<string>, into
 * target-language text for a converter. Most methods take the line by ref, scan it for a keyword
 * or operator with the _g3334 search helpers, and splice in replacement text. Flags on App, such
 * as _g13 and _g29, choose between output dialects. Some methods also edit the list around the
 * current line: they insert brace or label lines, or overwrite consumed lines with "ignore", so
 * callers that walk the list by index must expect it to change. Constructs with no counterpart are
 * dropped or kept as they are, with a _g354 code passed to _g3035._g3057. Static state is kept
 * between calls: an anonymous-type counter and name list that Reset clears, and the indent of the
 * block comment now being converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;


internal static class CSharpLineConverter
{
    private const string AnonymousTypePrefix = "AnonymousType";
    /// <summary>
    /// Counts how many times NextAnonymousTypeName has been read since the last Reset; it sets the
    /// numeric suffix of the generated name.
    /// </summary>
    private static int anonymousTypeCount = 0;

    /// <summary>
    /// Clears both the counter and the registered names, so numbering starts again at
    /// "AnonymousType" and IsAnonymousTypeName forgets earlier names. Call it before each new
    /// conversion run.
    /// </summary>
    public static void Reset()
    {
        anonymousTypeCount = 0;
        anonymousTypeNames.Clear();
    }

    /// <summary>
    /// Registers a name for IsAnonymousTypeName. NextAnonymousTypeName does not register what it
    /// returns, so callers must add the names they use. Duplicates are stored again.
    /// </summary>
    public static void AddAnonymousTypeName(string name)
    {
        anonymousTypeNames.Add(name);
    }

    /// <summary>
    /// Each read changes state: the counter goes up before the name is built, and only the first
    /// name has no number. Successive reads give "AnonymousType", "AnonymousType2",
    /// "AnonymousType3"; no name ends in 1. Reading the property twice for one type uses up two
    /// numbers.
    /// </summary>
    public static string NextAnonymousTypeName
    {
        get
        {
            anonymousTypeCount++;
            return AnonymousTypePrefix + (anonymousTypeCount > 1 ? anonymousTypeCount.ToString() : "");
        }
    }

    /// <summary>
    /// A linear search over the registered names, with ordinal string equality, so the case and
    /// full text must match.
    /// </summary>
    public static bool IsAnonymousTypeName(string name)
    {
        return anonymousTypeNames.Contains(name);
    }

    /// <summary>
    /// Filled only by AddAnonymousTypeName and emptied only by Reset, so it grows across every line
    /// converted in one run.
    /// </summary>
    private static readonly List<string> anonymousTypeNames = new List<string>();

    /// <summary>
    /// For each "nameof(" occurrence with one argument, either renames the keyword to "NameOf" (in
    /// App._g13 mode) or replaces the whole call with a quoted name from _g3502._g3553. Example: in
    /// "s = nameof(x);" index is 4, openParen is 10 and closeParen is 12, so (1 + 12) - 4 = 9
    /// characters, "nameof(x)", are replaced.
    /// </summary>
    public static void ConvertNameOf(ref string line)
    {
        // Quick exit: a line without '(' cannot hold a call, so the search loop is skipped.
        if (line.IndexOf('(') == -1)
            return;

        int index = -1;
        // Each search starts one past the previous hit, so a match that was only renamed is not
        // found again. Quoted replacements remove the keyword from the line.
        while ((index = _g3334._g3380(line, "nameof(", index + 1, true)) > -1)
        {
            // Stops mid-line when App._g79 is set and keeps whatever has been rewritten so far.
            if (App._g79)
                return;
            int openParen = line.IndexOf('(', index);
            int closeParen = _g287._g295(line, openParen);
            if (closeParen > -1)
            {
                string argument = _g287._g293(line, openParen, closeParen);
                // Splitting on ',' must give exactly one part, so calls with several arguments, or
                // an empty argument, are left as they are.
                if (argument.Length > 0 && _g3334._g3378(argument, ',', false).Length == 1)
                {
                    // When this lookup on "nameof" succeeds, the occurrence is skipped and the
                    // line keeps the call.
                    if (_g4607._g4162._g3465("nameof"))
                        continue;

                    if (App._g13)
                        line = _g3334._g3374(line, index, "nameof".Length, "NameOf");
                    else
                    {
                        string name = _g3502._g3553(argument);
                        // If _g3502._g3553 yields an empty name, the call is left unchanged
                        // instead of becoming an empty string literal.
                        if (name.Length > 0)
                            line = _g3334._g3374(line, index, (1 + closeParen) - index, "\"" + name + "\"");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inserts " " + type text directly after each App._g63 keyword that is followed by "(", so
    /// "K(" becomes "K T(". The brace branch handles lines ending in '}' (after trailing ';' and
    /// spaces are trimmed), where an initializer follows. The returned flag reports that a matching
    /// keyword was found, not that text was added.
    /// </summary>
    public static bool InsertTypeAfterNew(ref string line, string typeName, string typeSuffix, string initializer)
    {
        bool inserted = false;

        if (_g933.Copyright_LorriVik_g936(line.TrimEnd(';', ' '), '}'))
        {
            int closeBrace = line.LastIndexOf('}');
            // openBrace is the '{' that pairs with the last '}'. Keywords before it belong to the
            // outer creation, and keywords after it sit inside the initializer.
            int openBrace = _g287._g300(line, closeBrace);
            int index = -1;
            while ((index = _g3334._g3380(line, App._g63 + "(", index + 1, true)) > -1)
            {
                // Set for every match, even when none of the three insert cases below applies, so
                // a true result does not always mean the line changed.
                inserted = true;
                // The insert point is index + App._g63.Length, between the keyword and "(", so the
                // parenthesis stays attached to the inserted type.
                if (index < openBrace)
                    line = line.Insert(index + App._g63.Length, " " + typeName + typeSuffix);
                else if (initializer.Length > 0)
                    line = line.Insert(index + App._g63.Length, " " + typeName + typeSuffix);
                else if (typeSuffix.Length > 0)
                {
                    // Inside the braces with no initializer text, _g2834._g2840 trims the suffix
                    // by one level before it is inserted, and the type name itself is not added.
                    string reducedSuffix = _g2834._g2840(typeSuffix, 1);
                    line = line.Insert(index + App._g63.Length, " " + reducedSuffix);
                }
            }
        }
        else if (initializer.Length == 0)
        {
            int index = _g3334._g3380(line, App._g63 + "(", 0, true);
            if (index > -1)
            {
                if (!_g287.Copyright_LorriVik_g306(line, index, _g285.Round))
                {
                    inserted = true;
                    line = line.Insert(index + App._g63.Length, " " + typeName + typeSuffix);
                }
            }
        }

        return inserted;
    }

    /// <summary>
    /// Looks only at lines whose context is _g1387.None. The line is never changed here; at the
    /// first "await" that _g1388._g1439 accepts, one _g354 note is recorded and the scan stops, so
    /// one note is raised per line at most.
    /// </summary>
    public static void CheckAwait(ref string line, _g1387 context)
    {
        if (context != _g1387.None)
            return;
        int index = -1;
        while ((index = _g3334._g3380(line, "await", index + 1, true)) > -1)
        {
            if (_g1388._g1439(line, index))
            {
                _g3035._g3057(_g354.NoEquivalentToAwait_CSharpToCPlus);
                return;
            }
        }
    }

    /// <summary>
    /// Adds a leading keyword with the line's indent when _g1388's result for the line is empty. It
    /// then turns the first "static" into "static readonly", or, if there is none, the first
    /// "const" into "static readonly". Example: "const int X = 1;" ends as "static readonly int X =
    /// 1;".
    /// </summary>
    public static void MakeStaticReadonly(ref string line)
    {
        if (_g1388.Copyright_LorriVik_g1411(line).Length == 0)
            line = _g3334._g3352(line) + Copyright_LorriVik_g496.Copyright_LorriVik_g551 + " " + line.TrimStart();

        // A line that already holds "static readonly" is left alone here, so running the method
        // twice does not double the keyword.
        if (_g3334._g3380(line, "static readonly", 0, true) == -1)
        {
            int staticIndex = _g3334._g3380(line, "static", 0, true);
            if (staticIndex > -1)
                line = _g3334._g3374(line, staticIndex, "static".Length, "static readonly");
            else
            {
                int constIndex = _g3334._g3380(line, "const", 0, true);
                if (constIndex > -1)
                    line = _g3334._g3374(line, constIndex, "const".Length, "static readonly");
            }
        }
    }

    /// <summary>
    /// Replaces "new System.Nullable&lt;T&gt;(arg)" with arg alone, or with App's empty-value
    /// constant when arg is empty. If the line is a "var" declaration assigned from that
    /// expression, "var" is changed to "System.Nullable&lt;T&gt;" so the declared type survives.
    /// Example: "var n = new System.Nullable&lt;int&gt;(5);" becomes "var n = 5;" and then
    /// "System.Nullable&lt;int&gt; n = 5;".
    /// </summary>
    public static void ConvertNewNullable(ref string line)
    {
        int index = -1;
        while ((index = _g3334._g3380(line, "new System.Nullable", index + 1, true)) > 0)
        {
            if (_g3334._g3395(line, index + "new System.Nullable".Length) == '<')
            {
                int openAngle = line.IndexOf('<', index);
                int closeAngle = _g287.Copyright_LorriVik_g316(line, openAngle);
                if (closeAngle > -1)
                {
                    // The bounds test comes before the character read, so a '>' at the end of the
                    // line is rejected instead of reading past it.
                    if (((closeAngle + 1) < line.Length) && (_g3334._g3395(line, closeAngle + 1) == '('))
                    {
                        int openParen = line.IndexOf('(', closeAngle + 1);
                        int closeParen = _g287._g295(line, openParen);
                        if (closeParen > -1)
                        {
                            // typeArguments includes both angle brackets, for example "<int>", so
                            // it can be appended directly to "System.Nullable" below.
                            string typeArguments = line.Substring(openAngle, (1 + closeAngle) - openAngle);
                            string argument = _g287._g293(line, openParen, closeParen);
                            if (argument.Length == 0)
                                line = _g3334._g3374(line, index, (1 + closeParen) - index, App.Copyright_LorriVik_g66);
                            else
                                line = _g3334._g3374(line, index, (1 + closeParen) - index, argument);

                            // The declared type is only rewritten when the replaced expression
                            // comes right after '=' and the line starts with "var ". The
                            // _g287._g310 test on that '=' must give 0.
                            if (_g3334._g3357(line, 0, "var ", true, true, true) && _g3334._g3397(line, index - 1) == '=' && (_g287._g310(line, line.LastIndexOf('=', index - 1)) == 0))
                            {
                                int varIndex = _g933._g942(line, "var");
                                line = _g3334._g3374(line, varIndex, "var".Length, "System.Nullable" + typeArguments);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drops the first "async " from a declaration and records a note, since it has no counterpart.
    /// Example: "public async Task Run()" becomes "public Task Run()".
    /// </summary>
    public static void RemoveAsync(ref string line)
    {
        int index = _g3334._g3380(line, "async ", 0, true);
        if (index > -1)
        {
            int openParen = line.IndexOf('(');
            if (openParen > -1)
            {
                // A match after the first '(' lies in a parameter or argument list, so it is left
                // in place.
                if (index > openParen)
                    return;
                // When the next character after "async" is '(', as in an async lambda with a
                // parenthesized parameter list, the keyword is kept.
                if (_g3334._g3395(line, index + "async".Length) == '(')
                    return;
            }

            line = line.Remove(index, "async ".Length);
            _g3035._g3057(_g354.NoEquivalentToAsync_CSharpToCPlus);
        }
    }

    private static string multilineIndent = "";

    public static void ConvertMultilineComments(List<string> lines)
    {
        // _g1459._g1464 runs over the whole list before any comment state is tracked.
        _g1459._g1464(lines);
        bool inComment = false;
        bool isDocComment = false;

        int index = -1;
        // index starts at -1 and is incremented at the top of each pass, so the `continue`
        // statements below still move on to the next line.
        while (index < lines.Count - 1)
        {
            if (App._g79)
                return;
            _g3035._g3049();
            index++;
            int currentIndex = index;

            string line = lines[index].TrimEnd('\r');
            if (!inComment)
            {
                // Outside a comment, lines starting with App._g8 are skipped whole and cannot open
                // a comment.
                if (_g3334._g3357(line, 0, App._g8, true, true, true))
                    continue;
                else if (line.Trim() == "/**/")
                {
                    lines[index] = "ignore";
                    continue;
                }
            }
            bool converted;
            ConvertMultilineCommentLine(ref line, lines, ref currentIndex, ref inComment, ref isDocComment, out converted);
            int offset;
            // _g3035._g3053 may report an offset that moves index before the converted text is
            // stored, so the write-back lands on the adjusted position.
            _g3035._g3053(lines, index, out offset);
            index += offset;
            lines[index] = line;
        }
    }

    /// <summary>
    /// Converts one line of block comment into line comments and updates the shared comment state.
    /// In _g29 mode each line gets "//" or "///" (for doc comments). Otherwise a preserve marker is
    /// put in front of the text. converted reports that the line was turned into comment text.
    /// </summary>
    private static void ConvertMultilineCommentLine(ref string line, List<string> lines, ref int lineIndex, ref bool inComment, ref bool isDocComment, out bool converted)
    {
        converted = false;
        if (inComment)
        {
            int endIndex = _g933._g942(line, "*/");
            if (endIndex > -1)
            {
                if (App._g29)
                {
                    line = _g3334._g3374(line, endIndex, 2, "");
                    if (isDocComment)
                        line = "///" + line;
                    else
                        line = "//" + line;
                }
                else
                {
                    // When the line starts with the recorded indent, the marker goes right after
                    // that indent so continuation lines align with the opening line. Otherwise the
                    // line's own indent is used.
                    if (_g933._g937(line, multilineIndent))
                        line = multilineIndent + "//Tangible multiline preserve" + line.Substring(multilineIndent.Length);
                    else
                        line = _g3334._g3352(line) + "//Tangible multiline preserve" + line.TrimStart();
                }
                converted = true;
                inComment = false;
                isDocComment = false;
            }
            else
            {
                if (App._g29)
                {
                    if (isDocComment)
                        line = "///" + line;
                    else
                        line = "//" + line;
                }
                else
                {
                    if (_g933._g937(line, multilineIndent))
                        line = multilineIndent + "//Tangible multiline preserve" + line.Substring(multilineIndent.Length);
                    else
                        line = _g3334._g3352(line) + "//Tangible multiline preserve" + line.TrimStart();
                }
                converted = true;
            }
        }
        else if (_g3334._g3379(line, "/*", 0, false, true) > -1)
        {
            multilineIndent = "";
            int commentStart;
            // commentStart is taken from one of two _g3502 calls, depending on App._g13. Only
            // openers at or before it are handled below, or every opener when it is -1.
            if (App._g13)
                commentStart = _g3502._g3555(line);
            else
                commentStart = _g3502.Copyright_LorriVik_g3556(line);

            int index = -1;
            while ((index = _g3334._g3379(line, "/*", index + 1, false, true)) > -1)
            {
                if (App._g79)
                    return;
                if ((commentStart <= -1) || (commentStart >= index))
                {
                    bool atLineStart;
                    if (_g3334._g3357(line, 0, "/*", true, true, true))
                        atLineStart = true;
                    else
                    {
                        if (line[index - 1] == '/')
                            return;
                        atLineStart = false;
                    }

                    if (_g3334._g3357(line, index, "/**", false, true, true))
                        isDocComment = true;

                    int commentEnd = _g933._g942(line, "*/", index + 2);
                    if (commentEnd > -1 && (commentEnd + 2) < line.Length)
                    {
                        if (_g3334._g3357(line, commentEnd + 2, "/*", false, true, true))
                            commentEnd = _g933._g942(line, "*/", commentEnd + 2);
                    }

                    // No close on this line, so the comment continues and inComment stays set for
                    // the following lines.
                    if (commentEnd == -1)
                    {
                        inComment = true;
                        if (atLineStart)
                        {
                            if (App._g29)
                            {
                                if (isDocComment)
                                    line = "///" + line.Remove(index, "/**".Length);
                                else
                                    line = "//" + line.Remove(index, "/*".Length);
                            }
                            else
                            {
                                multilineIndent = _g3334._g3352(line);
                                line = _g3334._g3352(line) + "//Tangible multiline preserve" + line.TrimStart();
                                index += "//Tangible multiline preserve".Length;
                            }
                            converted = true;
                        }
                        else
                        {
                            if (_g3334._g3397(line, index - 1) == '{')
                            {
                                // Handle bracket directly following multiline comment on same line.
                                int openBrace = line.LastIndexOf('{', index);
                                string rest = line.Substring(index);

                                lineIndex++;
                                lines.Insert(lineIndex, (_g3334._g3352(line)) + '{');

                                lineIndex++;
                                lines.Insert(lineIndex, _g3334._g3352(line) + rest);

                                line = line.Substring(0, openBrace).TrimEnd();
                                inComment = false;
                                isDocComment = false;
                                return;
                            }
                            if (App._g29)
                            {
                                if (isDocComment)
                                    line = _g3334._g3374(line, index, "/**".Length, "//''");
                                else
                                    line = _g3334._g3374(line, index, "/*".Length, "//");
                            }
                            else
                            {
                                line = line.Insert(index, "//Tangible multiline preserve");
                                index += "//Tangible multiline preserve".Length;
                            }
                        }
                    }
                    // Multiline comment ends on the same line as it starts.
                    else if (line.Length > commentEnd + 2 && line.Substring(commentEnd + 2).Trim().Length > 0)
                    {
                        if (atLineStart)
                            line = _g3334._g3352(line) + line.Substring(commentEnd + 2).Trim();
                        else
                        {
                            line = line.Substring(0, index) + line.Substring(commentEnd + 2);
                            _g3334._g3382(ref line);
                        }
                        isDocComment = false;
                    }
                    else
                    {
                        if (atLineStart)
                        {
                            if (App._g29)
                            {
                                line = _g3334._g3374(line, commentEnd, 2, "");
                                if (isDocComment)
                                    line = _g3334._g3374(line, index, "/**".Length, "///");
                                else
                                    line = _g3334._g3374(line, index, "/*".Length, "//");
                            }
                            else
                            {
                                line = _g3334._g3352(line) + "//Tangible multiline preserve" + line.TrimStart();
                                index += "//Tangible multiline preserve".Length;
                            }
                            converted = true;
                        }
                        else
                        {
                            line = _g3334._g3374(line, commentEnd, 2, "");
                            if (isDocComment && App._g29)
                                line = _g3334._g3374(line, index, "/**".Length, "//''");
                            else
                                line = _g3334._g3374(line, index, "/*".Length, "//");
                        }
                        isDocComment = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// In App._g13 mode or the dialect of App's second flag, each "_g527 _g504 value;" or "_g527
    /// _g509;" line after startIndex is rewritten to jump to a named label. That label is put on
    /// the line right after the matching case or default line. labelCount is passed by ref so the
    /// numbers stay unique across calls: with labelCount at 2 the next label is "CaseLabel3".
    /// </summary>
    public static void MoveGotoCaseLabels(List<string> lines, int startIndex, ref int labelCount)
    {
        if (App._g13 || App.Copyright_LorriVik_g21)
        {
            // Move any declared case labels to the start of the case.
            List<string> gotoLines = new List<string>();
            Copyright_LorriVik_g481._g489(lines, Copyright_LorriVik_g496._g527, startIndex + 1, false, true, gotoLines);
            for (int gotoIndex = 0; gotoIndex < gotoLines.Count; gotoIndex++)
            {
                string gotoLine = gotoLines[gotoIndex];

                string comment;
                // The trailing comment is taken off before matching and added back to the
                // rewritten line, so it is not lost.
                _g3502._g3558(ref gotoLine, out comment);

                if (_g3334._g3357(gotoLine, 0, Copyright_LorriVik_g496._g527 + " " + Copyright_LorriVik_g496._g504 + " ", true, true, true))
                {
                    // Removing only the _g527 keyword leaves "_g504 value", so caseValue + ":" is
                    // the text of the target case line. For "_g527 _g504 5;" the method looks for
                    // "_g504 5:".
                    string caseValue = gotoLine.Trim().Substring(Copyright_LorriVik_g496._g527.Length).Trim().TrimEnd(';');

                    int caseLineIndex;
                    if (Copyright_LorriVik_g481._g488(lines, caseValue + ":", startIndex + 1, true, false, out caseLineIndex))
                    {
                        string label;
                        // If a label already follows the case line, it is reused, so several jumps
                        // to one case share a single label.
                        if (_g3334._g3357(lines[caseLineIndex + 1], 0, "CaseLabel", true, true, true))
                            label = _g2863._g2872(lines[caseLineIndex + 1], 0);
                        else
                        {
                            labelCount++;
                            label = "CaseLabel" + labelCount;

                            // The new label line copies the case line's indent and is inserted
                            // before the jump line is searched for again. Inserting it first keeps
                            // the index from that search valid.
                            lines.Insert(caseLineIndex + 1, (_g3334._g3352(lines[caseLineIndex])) + label + ":");
                        }

                        int gotoLineIndex;
                        // The jump line is found again by its trimmed text from startIndex + 1
                        // onward, and the first match is replaced with a jump to the label.
                        if (Copyright_LorriVik_g481._g488(lines, gotoLine.Trim(), startIndex + 1, true, false, out gotoLineIndex))
                        {
                            lines[gotoLineIndex] = (_g3334._g3352(gotoLine)) + Copyright_LorriVik_g496._g527 + " " + label + ";";
                            if (comment.Length > 0)
                                lines[gotoLineIndex] += " " + App.Copyright_LorriVik_g1 + comment;
                        }
                    }
                }
                else if (gotoLine.Trim() == (Copyright_LorriVik_g496._g527 + " " + Copyright_LorriVik_g496._g509 + ";"))
                {
                    int defaultLineIndex;
                    if (Copyright_LorriVik_g481._g488(lines, Copyright_LorriVik_g496._g509 + ":", startIndex + 1, true, false, out defaultLineIndex))
                    {
                        string label;
                        if (_g3334._g3357(lines[defaultLineIndex + 1], 0, "CaseLabel", true, true, true))
                            label = _g2863._g2872(lines[defaultLineIndex + 1], 0);
                        else
                        {
                            labelCount++;
                            label = "CaseLabel" + labelCount;

                            lines.Insert(defaultLineIndex + 1, (_g3334._g3352(lines[defaultLineIndex])) + label + ":");
                        }

                        int gotoLineIndex;
                        if (Copyright_LorriVik_g481._g488(lines, gotoLine.Trim(), startIndex + 1, true, false, out gotoLineIndex))
                        {
                            lines[gotoLineIndex] = (_g3334._g3352(gotoLine)) + Copyright_LorriVik_g496._g527 + " " + label + ";";

                            if (comment.Length > 0)
                                lines[gotoLineIndex] += " " + App.Copyright_LorriVik_g1 + comment;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites each "left ?? right" into a form without the operator. In _g29 mode, when the right
    /// side is not a parenthesized call, the form is "If(left, right)". Otherwise it is a
    /// conditional expression, such as "x = a ?? b;" becoming "x = (a != N) ? a : b;", where N is
    /// App's empty-value constant. A left side ending in ')' may first be stored in a temporary so
    /// it is evaluated once.
    /// </summary>
    public static void ConvertNullCoalescing(ref string line, StringBuilder builder, List<string> lines, int lineIndex, out bool linesInserted)
    {
        linesInserted = false;

        // The search starts at -2 + 2 = 0, and each later search starts two past the previous hit,
        // just after the operator.
        int index = -2;
        while ((index = _g3334._g3379(line, "??", index + 2, true, true)) > -1)
        {
            if (App._g79)
                return;
            string left = _g3502.Copyright_LorriVik_g3571(line, index, _g3500.None).Trim();
            string right = _g3502._g3572(line, index + 1, _g3500.None).Trim();
            // An empty right operand cannot be rewritten, so a note is recorded and the rest of
            // the line is left as it is.
            if (right.Length > 0)
            {
                // Spaces are padded on both sides so the exact text left + " ?? " + right used in
                // the replacements below is present. The space after the operator is inserted
                // first so index still marks the operator when the space before it is added.
                if (line[(index + 2)] != ' ')
                    line = line.Insert(index + 2, " ");
                if (line[(index - 1)] != ' ')
                    line = line.Insert(index, " ");

                string checkedLeft;
                // checkedLeft wraps the left side in parentheses when _g3502 says it needs them,
                // for use in the != test. The plain left is still used in the result branch.
                if (_g3502.Copyright_LorriVik_g3581(left))
                    checkedLeft = "(" + left + ")";
                else
                    checkedLeft = left;

                if (App._g29 && (!_g933._g935(right, '(') || !_g3502._g3554(right)))
                {
                    line = _g3334._g3375(line, left + " ?? " + right, "If(" + left + ", " + right + ")", true, false, true);
                }
                else
                {
                    string tempName = "";
                    // The conditional form repeats the left side, so a call on the left would run
                    // twice. For lines that allow it, the value is hoisted into a temporary
                    // declared through builder, and the conditional reads the temporary instead.
                    if (_g933.Copyright_LorriVik_g936(left, ')') && builder != null)
                    {
                        // The following helps with the potential nested null checks.

                        bool skipTemp = false;
                        // A left side ending in "()" whose last member (after the final '.')
                        // starts with _g2877._g2894 is not hoisted.
                        if (_g933._g939(left, "()"))
                        {
                            int dotIndex = left.LastIndexOf('.');
                            if (dotIndex > -1)
                            {
                                if(_g933._g937(left.Substring(dotIndex + 1), _g2877._g2894))
                                    skipTemp = true;
                            }
                            else if(_g933._g937(left, _g2877._g2894))
                                skipTemp = true;
                        }

                        if(!skipTemp)
                        {
                            Copyright_LorriVik_g3501 blockType;
                            if (App._g13)
                                blockType = _g3502._g3588(line);
                            else
                                blockType = _g3502._g3590(line);

                            // A temporary is only added for the block kinds listed here, and only
                            // when _g4607._g4162._g1457 gives its type. For example "f() ?? d"
                            // with type T is declared as "T tmp = f();" in the C-like form, or
                            // "Dim tmp As T = f()" in App._g13 mode.
                            if ((((blockType == Copyright_LorriVik_g3501.None) || (blockType == Copyright_LorriVik_g3501.IfBlock)) || (blockType == Copyright_LorriVik_g3501.ElseIfBlock)) || (blockType == Copyright_LorriVik_g3501.ForBlock) || (blockType == Copyright_LorriVik_g3501.WhileBlock) || (blockType == Copyright_LorriVik_g3501.SwitchBlock))
                            {
                                string tempType = _g4607._g4162._g1457(left);
                                if (tempType.Length > 0)
                                {
                                    tempName = Copyright_LorriVik_g4081._g4098;
                                    string assignment = (tempName + " = " + left + ";");

                                    string declaration;
                                    if (App._g13)
                                        declaration = "Dim " + tempName + " As " + tempType + " = " + left;
                                    else
                                        declaration = tempType + " " + tempName + " = " + left + ";";

                                    _g3502._g3592(ref line, blockType, builder, declaration, lines, lineIndex, ref linesInserted, assignment);
                                }
                            }
                        }
                    }

                    int leftIndex = _g933._g944(line, left, index);
                    bool afterColon = leftIndex > 0 && _g3334._g3397(line, leftIndex - 1) == ':';
                    bool replace = false;
                    string replacement = "";
                    // When the left side parses with an array part, its base type passes the
                    // converter check and it is not a string, the option test decides. If the
                    // option is set, the output is "left ? left : right"; if not, the operator is
                    // left in the line.
                    if (_g3739._g175(left, out string baseType, out string arrayPart, out string genericPart, false, false) && (arrayPart.Length > 0) && CSharpToCPlusConverter._g4662._g4667(baseType) && _g3739._g3875(baseType) != _g323.String)
                    {
                        if(Options._g1197.Copyright_LorriVik_g1216)
                        {
                            replace = true;
                            if (tempName.Length > 0)
                                replacement = tempName + " ? " + tempName + " : " + right;
                            else
                                replacement = checkedLeft + " ? " + left + " : " + right;
                        }
                    }
                    else
                    {
                        replace = true;
                        if (tempName.Length > 0)
                            replacement = "(" + tempName + " != " + App.Copyright_LorriVik_g66 + ") ? " + tempName + " : " + right;
                        else
                            replacement = "(" + checkedLeft + " != " + App.Copyright_LorriVik_g66 + ") ? " + left + " : " + right;
                    }

                    if (replace)
                    {
                        // After a ':' the result is wrapped in parentheses so it does not merge
                        // with a surrounding conditional or label.
                        if (afterColon)
                            replacement = '(' + replacement + ')';
                        line = _g3334._g3375(line, left + " ?? " + right, replacement, false, false, true);
                    }
                }

                // In App._g13 mode the rewritten line is also stored in App._g2.
                if (App._g13)
                    App._g2 = line;
            }
            else
            {
                _g3035._g3057(_g354.CoalesceOperator_CSharpSource);
                return;
            }
        }
    }

    /// <summary>
    /// Handles the implicit array form "K[] { ... }", where K is App._g63. Either the element type
    /// is inserted after K, taken from the first element or from explicit generic method arguments
    /// with "Object" as the default, or in App._g13 mode the "K[...]" part is removed when the
    /// braces are not in a suitable enclosing block.
    /// </summary>
    public static void ConvertImplicitArrayCreation(ref string line)
    {
        // "K [" is first closed up to "K[" so one search pattern finds every form.
        line = _g3334.Copyright_LorriVik_g3376(line, App._g63 + " [", App._g63 + "[", true, true);

        int index = -1;
        while ((index = _g3334._g3380(line, App._g63 + "[", index + 1, true)) > -1)
        {
            if (App._g79)
                return;
            int closeBracket = _g287._g295(line, index + Copyright_LorriVik_g496._g539.Length);
            if (closeBracket != -1)
            {
                // Only brackets directly followed by '{' are converted. A sized array such as
                // "K[3]" without an initializer is skipped.
                if (_g3334._g3395(line, closeBracket + 1) == '{')
                {
                    bool insertType;
                    if (App._g13)
                    {
                        // In App._g13 mode the type is inserted only when the creation sits inside
                        // curly braces whose opening brace is not preceded by "With". Otherwise
                        // the creation prefix is removed below.
                        if (_g287.Copyright_LorriVik_g306(line, index, _g285.Curly))
                        {
                            int enclosingBrace = _g287._g294(line, index, _g285.Curly);
                            if (enclosingBrace > -1 && _g3334._g3358(line, enclosingBrace - 1, "With", true, false, true))
                                insertType = false;
                            else
                                insertType = true;
                        }
                        else
                            insertType = false;
                    }
                    else
                        insertType = true;

                    if (insertType)
                    {
                        int openBrace = _g3334._g3379(line, '{', closeBracket);
                        // Leading opening braces are stepped over so nested initializers use their
                        // innermost list. With "{ {1, 2}, {3} }", openBrace moves to the inner '{'
                        // and the first element read is "1".
                        for (int position = openBrace + 1; position < line.Length; position++)
                        {
                            if (!char.IsWhiteSpace(line[position]))
                            {
                                if (line[position] != '{')
                                    break;
                                openBrace = position;
                            }
                        }
                        string elements = _g287._g293(line, openBrace);
                        if (elements.Length > 0)
                        {
                            string elementType;
                            string arrayPart;
                            string genericPart;
                            // If the first element's type cannot be read, the code checks whether
                            // the text before the creation ends in ">(", as in a generic call
                            // "M<T>(K[] {...})". If the method name passes the dialect's check,
                            // the type between the angle brackets is used.
                            if (!_g3739._g175(_g3334._g3378(elements, ',', false)[0].Trim(), out elementType, out arrayPart, out genericPart, false, false))
                            {
                                if (_g933._g939(_g933._g934(line.Substring(0, index)), ">("))
                                {
                                    int closeAngle = line.LastIndexOf('>', index);
                                    int openAngle = _g287._g300(line, closeAngle);
                                    if (openAngle > -1)
                                    {
                                        string methodName = _g2863._g2870(line, openAngle - 1);
                                        if (App._g13)
                                        {
                                            if (_g3502._g3524(methodName))
                                                elementType = _g287._g293(line, openAngle, closeAngle);
                                        }
                                        else if (App._g22)
                                        {
                                            if (_g3502._g3524(methodName) || _g3502._g3525(methodName))
                                                elementType = _g287._g293(line, openAngle, closeAngle);
                                        }
                                        else if (App.Copyright_LorriVik_g21)
                                        {
                                            if (_g3502._g3524(methodName) || _g3502._g3527(methodName))
                                                elementType = _g287._g293(line, openAngle, closeAngle);
                                        }
                                    }
                                }

                                // The fallback keeps the inserted type from ever being empty when
                                // the first element's type is unknown.
                                if (elementType.Length == 0)
                                    elementType = "Object";
                            }

                            if (elementType.Length > 0)
                                line = line.Insert(index + Copyright_LorriVik_g496._g539.Length, " " + elementType + arrayPart + genericPart);
                        }
                    }
                    else
                    {
                        // The whole "K[...]" span, including the brackets, is cut out, and
                        // _g3334._g3382 is applied to the line.
                        line = line.Remove(index, (1 + closeBracket) - index);
                        _g3334._g3382(ref line);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns a using declaration into a using block that runs to the end of its scope. "using var f
    /// = Open();" becomes "using (var f = Open())", followed by a "{" line. A "}" line is added
    /// after scopeEnd, and every line in between gets a prefix.
    /// </summary>
    public static void ConvertUsingDeclaration(ref string line, List<string> lines, int lineIndex)
    {
        int blockEnd;
        // Lines that already start with _g570 + "(" are skipped, as are lines that the first _g481
        // check accepts, which also gives a blockEnd.
        if (!_g933._g937(_g933._g934(line), Copyright_LorriVik_g496._g570 + "(") && !Copyright_LorriVik_g481.Copyright_LorriVik_g486(line, lines, lineIndex, out blockEnd))
        {
            // Nothing is changed when _g1388._g1445 cannot find the end of the scope (-1).
            int scopeEnd = _g1388._g1445(lines, lineIndex);
            if (scopeEnd > -1)
            {
                int resourceStart = _g933._g942(line, "using ") + "using ".Length;
                string indent = _g3334._g3352(line);

                line = indent + "using (" + line.Substring(resourceStart).TrimEnd().TrimEnd(';') + ")";

                for (int index = lineIndex + 1; index <= scopeEnd; index++)
                    lines[index] = Copyright_LorriVik_g4081._g4089 + lines[index];

                // The closing brace is inserted after scopeEnd before the opening brace is
                // inserted after lineIndex. In the other order the first insertion would move
                // scopeEnd by one line.
                lines.Insert(scopeEnd + 1, indent + '}');
                lines.Insert(lineIndex + 1, indent + '{');
            }
        }
    }

    /// <summary>
    /// Unwraps "System.Nullable&lt;T&gt;" to plain T when the converter check accepts T's base
    /// type. Unless App._g5 is set, the same text in App._g2 becomes "T?" and a note is recorded.
    /// Example: "System.Nullable&lt;string&gt; s" becomes "string s", and App._g2 gets "string? s".
    /// </summary>
    public static void ConvertNullableReferenceTypes(ref string line)
    {
        int index = -1;
        while ((index = _g3334._g3380(line, "System.Nullable<", index + 1, true)) > -1)
        {
            if (App._g79)
                return;
            int openAngle = line.IndexOf('<', index);
            int closeAngle = _g287.Copyright_LorriVik_g316(line, openAngle);
            if (closeAngle > -1)
            {
                // typeArgument is the text between the angle brackets, so the replacement below
                // covers the span from "System" through the matching '>'.
                string typeArgument = _g287._g293(line, openAngle, closeAngle);
                _g3502._g3543(typeArgument, out string baseType, out string arrayPart, out string genericPart);

                if (CSharpToCPlusConverter._g4662.Copyright_LorriVik_g4666(baseType))
                {
                    line = _g3334._g3374(line, index, (1 + closeAngle) - index, typeArgument);
                    if (!App._g5)
                    {
                        App._g2 = App._g2.Replace("System.Nullable<" + typeArgument + ">", typeArgument + '?');
                        _g3035._g3057(_g354.NullableReferenceType_CSharpSource);
                    }
                }
            }
        }
    }

    public static void CheckCaseClauses(ref string line)
    {
        string keyword;
        if (App._g13)
            keyword = "@when";
        else
            keyword = "when";

        int whenIndex = _g3334._g3380(line, keyword, 0, true);
        // A "when" followed only by ':' or spaces is not treated as a guard and is left alone.
        if (whenIndex > -1 && line.Substring(whenIndex + keyword.Length).TrimStart().TrimEnd(':', ' ').Length > 0)
        {
            line = line.Substring(0, whenIndex).TrimEnd();
            _g3035._g3057(_g354.CaseWhenClause_CSharpSource);
        }

        int caseIndex = _g933._g942(line, Copyright_LorriVik_g496._g504, 0);
        string caseValue = line.Substring(caseIndex + Copyright_LorriVik_g496._g504.Length).TrimStart().TrimEnd(':', ' ');
        // The value must hold a space and pass _g3502._g3578 as a statement, and there must be
        // text after its first token. In "int n", "int" is followed by "n", so a note is raised.
        if (caseValue.IndexOf(' ') > -1 && _g3502._g3578(caseValue + ';', out bool isDeclaration))
        {
            string firstToken = _g3502._g3572(caseValue, -1, _g3500.None);
            if ((firstToken.Length > 0) && (caseValue.Substring(firstToken.Length).TrimStart().Length > 0))
                _g3035._g3057(_g354.CasePatternVariable_CSharpSource);
        }
    }

    /// <summary>
    /// Joins a property split over several lines, such as "public int X", "{", "get;", "set;", "}",
    /// into the single line "public int X {get;set;}". The consumed lines become "ignore" and their
    /// comments are merged into comment. If either accessor has an attribute '[', each accessor
    /// gets its own "{" and "}" lines instead, and no lines are joined.
    /// </summary>
    public static void JoinPropertyAccessorLines(ref string line, List<string> lines, int lineIndex, ref string comment)
    {
        // At least three more lines must exist, and the line must be more than one character with
        // no '{' or ';', so declarations already complete on one line are skipped.
        if (lineIndex + 3 < lines.Count && line.Trim().Length > 1 && _g3334._g3379(line, '{', 0) == -1 && _g3334._g3379(line, ';', 0) == -1)
        {
            // A line starting with '[' is accepted only if no '(' follows its matching ']'. Any
            // other line with '(' is a method, not a property, and is skipped.
            if (_g3334._g3357(line, 0, '[', true))
            {
                int openBracket = line.IndexOf('[');
                int closeBracket = _g287._g315(line, openBracket);
                if (closeBracket == -1 || line.IndexOf('(', closeBracket) > -1)
                    return;
            }
            else if (line.IndexOf('(') > -1)
                return;

            // _g3502._g3562 gives the next line to look at, and -1 ends the attempt with nothing
            // changed.
            int nextIndex = _g3502._g3562(lines, lineIndex + 1);
            if (nextIndex == -1)
                return;
            string nextLine = lines[nextIndex].Trim();
            string nextComment;
            _g3502._g3558(ref nextLine, out nextComment);

            if (nextLine == "{" && (nextIndex + 1) < lines.Count)
            {
                string joined = line + " {";

                nextIndex = _g3502._g3562(lines, nextIndex + 1);
                if (nextIndex == -1)
                    return;
                nextLine = lines[nextIndex].Trim();
                _g3502._g3558(ref nextLine, out nextComment);

                // "K ;" is compressed to "K;" so the accessor test matches both spacings.
                nextLine = _g3334._g3375(nextLine, Copyright_LorriVik_g496.Copyright_LorriVik_g526 + " ;", Copyright_LorriVik_g496.Copyright_LorriVik_g526 + ";", false, false, true);
                bool hasGet = _g3334._g3358(nextLine, -1, Copyright_LorriVik_g496.Copyright_LorriVik_g526 + ";", false, false, true);

                // Exactly one of the two accessor keywords is accepted on the first accessor line.
                // Which one was found decides which one is looked for on the following line.
                bool hasSet;
                if (hasGet)
                    hasSet = false;
                else
                {
                    nextLine = _g3334._g3375(nextLine, Copyright_LorriVik_g496._g557 + " ;", Copyright_LorriVik_g496._g557 + ";", false, false, true);
                    hasSet = _g3334._g3358(nextLine, -1, Copyright_LorriVik_g496._g557 + ";", false, false, true);
                }

                if ((hasGet || hasSet) && (nextIndex + 1) < lines.Count)
                {
                    bool hasAttribute = false;
                    int firstAccessorIndex = nextIndex;
                    if (_g933._g935(nextLine, '['))
                        hasAttribute = true;

                    joined += nextLine;

                    nextIndex = _g3502._g3562(lines, nextIndex + 1);
                    if (nextIndex == -1)
                        return;
                    nextLine = lines[nextIndex].Trim();
                    _g3502._g3558(ref nextLine, out nextComment);

                    int secondAccessorIndex = -1;
                    if (hasGet)
                    {
                        nextLine = _g3334._g3375(nextLine, Copyright_LorriVik_g496._g557 + " ;", Copyright_LorriVik_g496._g557 + ";", false, false, true);
                        hasSet = _g3334._g3358(nextLine, -1, Copyright_LorriVik_g496._g557 + ";", false, false, true);
                        if (hasSet)
                        {
                            secondAccessorIndex = nextIndex;
                            if (_g933._g935(nextLine, '['))
                                hasAttribute = true;
                        }
                    }
                    else if (hasSet)
                    {
                        nextLine = _g3334._g3375(nextLine, Copyright_LorriVik_g496.Copyright_LorriVik_g526 + " ;", Copyright_LorriVik_g496.Copyright_LorriVik_g526 + ";", false, false, true);
                        hasGet = _g3334._g3358(nextLine, -1, Copyright_LorriVik_g496.Copyright_LorriVik_g526 + ";", false, false, true);
                        if (hasGet)
                        {
                            secondAccessorIndex = nextIndex;
                            if (_g933._g935(nextLine, '['))
                                hasAttribute = true;
                        }
                    }

                    // Accessors with attributes are expanded in place: the second one first, so
                    // firstAccessorIndex still points at the right line when the first one's
                    // braces are inserted.
                    if (hasAttribute)
                    {
                        string indent = _g3334._g3352(lines[firstAccessorIndex]);
                        if (secondAccessorIndex > -1)
                        {
                            lines[secondAccessorIndex] = lines[secondAccessorIndex].TrimEnd(';');
                            lines.Insert(secondAccessorIndex + 1, indent + '{');
                            lines.Insert(secondAccessorIndex + 2, indent + '}');
                        }
                        lines[firstAccessorIndex] = lines[firstAccessorIndex].TrimEnd(';');
                        lines.Insert(firstAccessorIndex + 1, indent + '{');
                        lines.Insert(firstAccessorIndex + 2, indent + '}');

                        // The _g518 keyword and its space are removed from the declaration line in
                        // this attribute case.
                        line = _g3334.Copyright_LorriVik_g3376(line, Copyright_LorriVik_g496._g518 + " ", "", false, true);
                        return;
                    }
                    else
                    {
                        if (hasGet && hasSet)
                        {
                            joined += nextLine;

                            nextIndex = _g3502._g3562(lines, nextIndex + 1);
                            if (nextIndex == -1)
                                return;
                            nextLine = lines[nextIndex].Trim();
                            _g3502._g3558(ref nextLine, out nextComment);
                        }

                        // After the accessors the next line must close the block, or be a "}="
                        // initializer line that is appended whole. Otherwise nothing is written
                        // and the lines stay separate.
                        bool isClose = nextLine == "}" || nextLine == "};";
                        bool isInitializer = !isClose && _g933._g937(_g933._g934(nextLine), "}=");

                        if (isClose || isInitializer)
                        {
                            if (isClose)
                                line = joined + '}';
                            else
                                line = joined + nextLine;

                            if (nextComment.Length > 0)
                            {
                                if (comment.Length > 0)
                                    comment = comment + " - " + nextComment;
                                else
                                    comment = nextComment;
                            }

                            // Every line from lineIndex + 1 through the closing line is marked
                            // "ignore", since its text is now part of the joined line.
                            for (int index = lineIndex + 1; index <= nextIndex; index++)
                                lines[index] = "ignore";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes "checked(...)" and "unchecked(...)" wrappers but keeps what is inside them: "x =
    /// checked(a + b);" becomes "x = a + b;". One note is recorded for each keyword found, and
    /// hasUnchecked tells the caller whether "unchecked(" was present.
    /// </summary>
    public static void RemoveCheckedUnchecked(ref string line, out bool hasUnchecked)
    {
        hasUnchecked = false;

        if (_g3334._g3380(line, "checked(", 0, true) > -1)
        {
            _g3035._g3057(_g354.NoEquivalentToChecked_CSharpSource);

            int index = -1;
            while ((index = _g3334._g3380(line, "checked(", index + 1, true)) > -1)
            {
                int openParen = line.IndexOf('(', index);
                int closeParen = _g287._g295(line, openParen);
                if (closeParen > -1)
                {
                    // The closing parenthesis is removed before the opening text. It lies after
                    // index, so removing it first leaves index valid for the second removal.
                    line = line.Remove(closeParen, 1);
                    line = line.Remove(index, "checked(".Length);
                }
            }
        }

        if (_g3334._g3380(line, "unchecked(", 0, true) > -1)
        {
            _g3035._g3057(_g354.NoEquivalentToUnchecked_CSharpSource);

            hasUnchecked = true;

            int index = -1;
            while ((index = _g3334._g3380(line, "unchecked(", index + 1, true)) > -1)
            {
                int openParen = line.IndexOf('(', index);
                int closeParen = _g287._g295(line, openParen);
                if (closeParen > -1)
                {
                    line = line.Remove(closeParen, 1);
                    line = line.Remove(index, "unchecked(".Length);
                }
            }
        }
    }

    /// <summary>
    /// Drops the first "readonly " from a declaration and returns true only when it was removed.
    /// The same guards as RemoveAsync apply: a match after the first '(' or followed by '(' is
    /// kept. "private readonly int x;" becomes "private int x;".
    /// </summary>
    public static bool RemoveReadonly(ref string line)
    {
        int index = _g3334._g3380(line, "readonly ", 0, true);

        if (index > -1)
        {
            int openParen = line.IndexOf('(');
            if (openParen > -1)
            {
                if (index > openParen)
                    return false;
                if (_g3334._g3395(line, index + "readonly".Length) == '(')
                    return false;
            }

            line = line.Remove(index, "readonly ".Length);
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Reorders an argument list that contains name: value parts into plain positional order using
    /// the parameter names in _g688. Example with parameters a, b (default "0"), c: "1, c: 3"
    /// becomes "1, 0, 3". An unknown name, or no named part at all, restores the original text and
    /// returns false. argumentPositions gives, for each part, the matched parameter index, or -1
    /// for a positional part.
    /// </summary>
    public static bool ConvertNamedArguments(ref string arguments, int parameterCount, List<_g4400> parameters, out List<int> argumentPositions, out bool unknownName)
    {
        argumentPositions = null;
        unknownName = false;

        string original = arguments;

        if (_g3334._g3379(arguments, ':', 0) > -1)
        {
            arguments = _g3334._g3375(arguments, " :", ":", true, false, true);
            string[] parts = _g3334._g3378(arguments, ',', false);
            string result = "";
            int namedCount = 0;
            argumentPositions = new List<int>();

            for (int index = 0; index < parts.Length; index++)
            {
                parts[index] = parts[index].Trim();
                int colonIndex = _g3334._g3379(parts[index], ':', 0);

                if (colonIndex > -1)
                {
                    // In the dialect of App's second flag, a "::" is a scope separator and not a
                    // name, so parts with a second colon right after the first are not treated as
                    // named.
                    if (!App.Copyright_LorriVik_g21 || (parts[index][colonIndex + 1] != ':'))
                    {
                        string name = parts[index].Substring(0, colonIndex).Trim();
                        // Names containing '?' are skipped, so a conditional expression's ':' is
                        // not read as a named argument.
                        if (name.IndexOf('?') <= -1)
                        {
                            bool found = false;
                            for (int parameterIndex = 0; parameterIndex < parameterCount; parameterIndex++)
                            {
                                if (parameters[parameterIndex]._g688 == name)
                                {
                                    found = true;
                                    argumentPositions.Add(parameterIndex);
                                    break;
                                }
                            }

                            if (!found)
                            {
                                unknownName = true;
                                arguments = original;
                                return false;
                            }

                            namedCount++;
                        }
                    }
                }
                else
                    argumentPositions.Add(-1);
            }

            if (namedCount == 0)
            {
                arguments = original;
                return false;
            }

            // Output is built in parameter order. For each parameter a "name:" part is used first,
            // then a positional part at the same index without a colon, then the parameter's _g872
            // default. If none of these exists, the list stops there.
            for (int index = 0; index < parameterCount; index++)
            {
                string parameterName = parameters[index]._g688;
                bool matched = false;

                for (int partIndex = 0; partIndex < parts.Length; partIndex++)
                {
                    if (_g3334._g3357(parts[partIndex], 0, parameterName + ":", false, true, true))
                    {
                        result += parts[partIndex].Substring((parameterName + ':').Length).Trim();
                        matched = true;
                        break;
                    }
                }

                if (!matched)
                {
                    if ((parts.Length > index) && (_g3334._g3379(parts[index], ":", 0, false, true) == -1))
                        result += parts[index];
                    else if (parameters[index]._g872.Length > 0)
                        result += parameters[index]._g872;
                    else
                        break;
                }

                result += ", ";
            }

            // The trailing ", " added after the last parameter is trimmed before the result is
            // stored.
            arguments = result.TrimEnd(',', ' ');
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Turns inline out-variable declarations "K T name" (K being _g543) in every parenthesized
    /// list into "K name". A separate declaration "T name;" is placed through _g3502._g3592, or
    /// "Object *name;" when T is "var". Example: "F(K int n);" becomes "F(K n);" with "int n;"
    /// added, and n is registered at the right depth.
    /// </summary>
    public static void ConvertOutVariables(ref string line, StringBuilder builder, List<string> lines, int lineIndex, int depth, out bool linesInserted)
    {
        linesInserted = false;
        int openParen = -1;
        while ((openParen = _g3334._g3379(line, '(', openParen + 1)) > -1)
        {
            if (App._g79)
                return;
            int closeParen = _g287._g295(line, openParen);
            if (closeParen == -1)
                return;
            if (App._g22 || App.Copyright_LorriVik_g21)
            {
                // In two dialects a list followed by "=>" is a lambda's parameter list, and the
                // method stops there without converting further.
                if ((closeParen + 1) < line.Length && _g3334._g3357(line, closeParen + 1, "=>", true, true, true))
                    return;
            }

            string argumentList = _g287._g293(line, openParen, closeParen);
            if (argumentList.Length > 0)
            {
                bool changed = false;
                string newArguments = "";
                string[] arguments = _g3334._g3378(argumentList, ',', false);

                for (int index = 0; index < arguments.Length; index++)
                {
                    if (index > 0)
                        newArguments += ", ";
                    string argument = arguments[index].Trim();

                    if (_g933._g937(argument, Copyright_LorriVik_g496._g543 + " "))
                    {
                        string[] words = _g3334._g3378(argument, ' ', false);
                        // Only three-word arguments, keyword plus type plus name, are converted.
                        // Anything else, such as a discard or a qualified form with more words, is
                        // copied unchanged.
                        if (words.Length == 3)
                        {
                            changed = true;
                            string type = words[1].Trim();
                            string name = words[2].Trim();

                            newArguments += (Copyright_LorriVik_g496._g543 + " " + name);

                            int declarationDepth;
                            // When _g1388._g1422 accepts the line, the variable is registered one
                            // level up, at depth - 1.
                            if (_g1388._g1422(line))
                                declarationDepth = depth - 1;
                            else
                                declarationDepth = depth;

                            string declaration;
                            if (type == "var")
                                declaration = "Object *" + name + ';';
                            else
                                declaration = type + ' ' + name + ';';

                            _g4607._g4162._g4617(name, type, false, declarationDepth, false, "", "", false, false, false, false, false, type, false, false);

                            Copyright_LorriVik_g3501 blockType = _g3502._g3590(line);
                            _g3502._g3592(ref line, blockType, builder, declaration, lines, lineIndex, ref linesInserted);

                            // Placing the declaration may have changed the line, so the
                            // parentheses are found again. LastIndexOf searches backward from the
                            // old position.
                            openParen = line.LastIndexOf('(', openParen);
                            closeParen = _g287._g295(line, openParen);
                        }
                        else
                            newArguments += argument;
                    }
                    else
                        newArguments += argument;
                }

                if (changed)
                    line = _g3334._g3374(line, openParen + 1, (closeParen - openParen) - 1, newArguments);
            }
        }
    }

    /// <summary>
    /// Removes a leading _g553 / _g552 keyword pair in either order, or _g553 alone, keeping the
    /// indent, and removes "ref " after '='. Otherwise a single "= _g553 " inside the line becomes
    /// "= ". Any change records a note. Example: "    _g553 _g552 int x = ref y;" becomes "    int
    /// x = y;".
    /// </summary>
    public static void RemoveRefLocals(ref string line)
    {
        if (_g3334._g3357(line, 0, Copyright_LorriVik_g496._g553 + " " + Copyright_LorriVik_g496._g552, true, true, true))
        {
            // The removed length includes the trailing space, so the text after the keywords
            // starts with the type.
            line = _g3334._g3352(line) + line.TrimStart().Substring((Copyright_LorriVik_g496._g553 + " " + Copyright_LorriVik_g496._g552 + ' ').Length);
            line = _g3334._g3375(line, "= ref ", "= ", false, false, true);
            line = _g3334._g3375(line, "=ref ", "= ", false, false, true);
            _g3035._g3057(_g354.RefReturnLocalOrMethodCall_CSharpSource);
        }
        else if (_g3334._g3357(line, 0, Copyright_LorriVik_g496._g552 + " " + Copyright_LorriVik_g496._g553, true, true, true))
        {
            line = _g3334._g3352(line) + line.TrimStart().Substring((Copyright_LorriVik_g496._g552 + " " + Copyright_LorriVik_g496._g553 + ' ').Length);
            line = _g3334._g3375(line, "= ref ", "= ", false, false, true);
            line = _g3334._g3375(line, "=ref ", "= ", false, false, true);
            _g3035._g3057(_g354.RefReturnLocalOrMethodCall_CSharpSource);
        }
        else if (_g3334._g3357(line, 0, Copyright_LorriVik_g496._g553 + " ", true, true, true))
        {
            line = _g3334._g3352(line) + line.TrimStart().Substring((Copyright_LorriVik_g496._g553 + ' ').Length);
            line = _g3334._g3375(line, "= ref ", "= ", false, false, true);
            line = _g3334._g3375(line, "=ref ", "= ", false, false, true);
            _g3035._g3057(_g354.RefReturnLocalOrMethodCall_CSharpSource);
        }
        else
        {
            int index = _g3334._g3379(line, "= " + Copyright_LorriVik_g496._g553 + ' ', 0, false, true);
            if (index > -1)
            {
                line = _g3334._g3374(line, index, ("= " + Copyright_LorriVik_g496._g553 + ' ').Length, "= ");
                _g3035._g3057(_g354.RefReturnLocalOrMethodCall_CSharpSource);
            }
        }
    }

    /// <summary>
    /// Passes each value inside the braces that start at openIndex through a _g4598 value converter
    /// for typeName. Nested array lists are handled recursively. For dictionaries each item must be
    /// a two-part "{key, value}", and only the value is converted. An object-initializer item
    /// starting with '{', or a malformed dictionary item, aborts the method without changes.
    /// </summary>
    public static void ConvertInitializerValues(ref string line, string typeName, _g319 initializerKind, int openIndex, ref int closeIndex)
    {
        if (typeName.Length == 0)
            return;

        string initializer = _g287._g293(line, openIndex);
        if (initializer.Length > 0)
        {
            string emptyText = "";
            CSharpToCPlusConverter._g4598 valueConverter = new CSharpToCPlusConverter._g4598(typeName, emptyText, "");
            string[] items = _g3334._g3378(initializer, ',', false);

            string result = "";
            bool abort = false;

            for (int index = 0; index < items.Length; index++)
            {
                if (index > 0)
                    result += ", ";
                string item = items[index].Trim();
                string[] keyValue;
                string value;

                // An array item ending in '}' is itself a list. It is converted recursively using
                // its own brace range, found from its last character.
                if ((initializerKind == _g319.ArrayType) && _g933.Copyright_LorriVik_g936(item, '}'))
                {
                    int itemClose = item.Length - 1;
                    int itemOpen = _g287._g300(item, itemClose);
                    if (App._g79)
                        return;
                    ConvertInitializerValues(ref item, typeName, initializerKind, itemOpen, ref itemClose);

                    result += item;
                }
                else
                {
                    if ((initializerKind == _g319.ObjectType) && _g933._g935(item, '{'))
                    {
                        abort = true;
                        break;
                    }

                    if (initializerKind == _g319.DictionaryType)
                    {
                        if (!_g933._g935(item, '{') || !_g933.Copyright_LorriVik_g936(item, '}'))
                        {
                            abort = true;
                            break;
                        }
                    }

                    keyValue = null;
                    if ((initializerKind == _g319.ObjectType) || (initializerKind == _g319.ArrayType))
                        value = item;
                    else
                    {
                        // The text between the item's first and last character, "1, x" for "{1,
                        // x}", must split into exactly two parts, or the whole initializer is left
                        // unchanged.
                        string pair = _g287._g293(item, 0, item.Length - 1);
                        if (pair.Length > 0)
                        {
                            keyValue = _g3334._g3378(pair, ',', false);
                            if (keyValue.Length == 2)
                                value = keyValue[1].Trim();
                            else
                            {
                                abort = true;
                                break;
                            }
                        }
                        else
                        {
                            abort = true;
                            break;
                        }
                    }

                    valueConverter._g4603(ref value, false);

                    if ((initializerKind == _g319.ObjectType) || (initializerKind == _g319.ArrayType))
                        result += value;
                    else
                        result = result + '{' + keyValue[0].Trim() + ", " + value + '}';
                }
            }

            // The line is only rewritten when every item succeeded and the text changed.
            // closeIndex is recomputed because the new text can differ in length, and the caller
            // relies on it.
            if (!abort && (result != initializer))
            {
                line = _g3334._g3374(line, openIndex + 1, (closeIndex - openIndex) - 1, result);
                closeIndex = _g287._g295(line, openIndex);
            }
        }
    }

    /// <summary>
    /// In a class whose base, _g4447._g4162._g4469, is "Form" or ends in ".Form", fully qualifies
    /// the eight DialogResult members. "::" is used in the dialect of App's second flag and "."
    /// otherwise: "return DialogResult.OK;" becomes "return System.Windows.Forms.DialogResult.OK;".
    /// </summary>
    public static void QualifyDialogResult(ref string line)
    {
        string baseClass = _g4447._g4162._g4469;
        if (baseClass == "Form" || _g933._g939(baseClass, ".Form"))
        {
            // Nothing is qualified when either symbol lookup finds a name "DialogResult" in the
            // code being converted, so a user-defined member of that name is left as written.
            if (line.Contains("DialogResult") && !_g4607._g4162.Copyright_LorriVik_g161("DialogResult") && !Copyright_LorriVik_g4161._g4162._g162("DialogResult"))
            {
                if (App.Copyright_LorriVik_g21)
                {
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Abort", "System::Windows::Forms::DialogResult::Abort", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Cancel", "System::Windows::Forms::DialogResult::Cancel", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Ignore", "System::Windows::Forms::DialogResult::Ignore", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.No", "System::Windows::Forms::DialogResult::No", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.None", "System::Windows::Forms::DialogResult::None", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.OK", "System::Windows::Forms::DialogResult::OK", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Retry", "System::Windows::Forms::DialogResult::Retry", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Yes", "System::Windows::Forms::DialogResult::Yes", true, true);
                }
                else
                {
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Abort", "System.Windows.Forms.DialogResult.Abort", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Cancel", "System.Windows.Forms.DialogResult.Cancel", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Ignore", "System.Windows.Forms.DialogResult.Ignore", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.No", "System.Windows.Forms.DialogResult.No", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.None", "System.Windows.Forms.DialogResult.None", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.OK", "System.Windows.Forms.DialogResult.OK", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Retry", "System.Windows.Forms.DialogResult.Retry", true, true);
                    line = _g3334.Copyright_LorriVik_g3376(line, "DialogResult.Yes", "System.Windows.Forms.DialogResult.Yes", true, true);
                }
            }
        }
    }
}
