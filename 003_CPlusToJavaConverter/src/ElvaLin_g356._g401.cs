/*
 * Runs a first line-by-line cleanup pass over C or C++ source text ahead of conversion, and turns
 * #define directives into target-language constants or macro registrations. CleanupPassOne splits
 * the text into a mutable list of lines and walks it with an index that can step back to revisit a
 * rewritten line or skip lines marked "ignore". Each line it keeps goes through comment
 * extraction, continuation joining, preprocessor handling, macro expansion, attribute rewriting,
 * typedef registration and scope tracking before it is appended to the output.
 * HandleDefineDirective is called from that loop for #define lines and shapes its result with
 * BuildConstantDeclaration or BuildMemberConstant. Counters, scope stacks, the conditional depth
 * and the typedef and macro registries carry state from one line to the next, so lines must be
 * handled in order.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

internal static partial class SourcePreprocessor
{
    /// <summary>
    /// Returns the cleaned text, an empty string when a stop is requested or an include cannot be
    /// handled, or a cannot-convert message when a line is rejected outside a process-only section.
    /// linesNotConvertedCount is the final line total minus blank, process-only, brace-only and
    /// comment-only lines. needsAdditionalCleanupPasses is only ever set to true here and never
    /// cleared, so a true value passed in by the caller survives.
    /// </summary>
    public static string CleanupPassOne(string fileText, out int linesNotConvertedCount, bool returnErrorIfCannotConvertLine, bool containsCSource, string originalFilePath, string headerFilePath, ref bool needsAdditionalCleanupPasses, List<string> headerFileList, TypedefRegistry typedefRegistry, MacroRegistry macroRegistry)
    {
        // The start tick is used only to log the pass duration at the end when debug writing is
        // enabled.
        int tickCount = System.Environment.TickCount;

        linesNotConvertedCount = 0;
        // Raised on each #if-style directive and lowered on #endif; the registries receive it so
        // macros and typedefs made inside one conditional branch can be closed at the next #elif,
        // #else or #endif of the same depth.
        int conditionalDepth = 0;
        // Shared static list, reset on every call so declarations gathered from an earlier file do
        // not carry over.
        NamespaceClassDeclarations = new List<NamespaceClassDeclaration>();

        // Arrows are turned into dots over the whole text before splitting, so every later step
        // sees member access written with "."; string literals are left as they are.
        StringReplacements.ReplaceArrowsWithDotsOutsideOfStringLiterals(ref fileText);

        List<string> fileLines = new List<string>(StringHelper.SplitByLine(fileText));

        // Clears the constants collected by HandleDefineDirective, which adds to this shared store
        // for each converted #define.
        MacroConstants.Reset();

        // This runs on the whole line list before the loop, so the loop only sees lines after that
        // comment handling and splitting.
        HandlePotentialCommentsAndSplitting(fileLines);

        StringBuilder convertedFile = new StringBuilder();

        // These three counters, together with ignoredLineCount, are subtracted from the final line
        // total to produce linesNotConvertedCount.
        int blankLineCount = 0;
        int commentOnlyLineCount = 0;
        int braceLineCount = 0;

        // Passed to AnalyzeIncompleteStatement and StatementSplitter.SplitAt so both work from the
        // same stack of type names across lines.
        Stack<string> originalTypeNames = new Stack<string>();
        // Continuation state: an incomplete statement or a line ending in a backslash is held in
        // continuedText, and the next code line is appended to it instead of being handled alone.
        bool lineIsContinued = false;
        // Set when the break fell inside an open string literal; the next line is then joined with
        // no added space and its tabs are not replaced.
        bool continuedInsideString = false;
        string continuedText = "";
        // True between the process-only start and end markers; such lines are still processed and
        // registered, but count as ignored, are not counted as blank or brace lines, and a failure
        // there ends the section instead of aborting the file.
        bool hasTangibleProcessOnlyStart = false;
        // Set between the suspend start and suspend end markers; during that span process-only
        // mode is off, and it is turned back on at the suspend end marker.
        bool suspendTangibleSection = false;
        int ignoredLineCount = 0;
        // Header files opened by #include handling; one entry is popped for each header-end marker
        // line.
        Stack<FileInfo> openedHeaderFilePathStack = new Stack<FileInfo>();
        // True from a class definition line up to the next line that is only "}" or "};"; it
        // changes how [[...]] attributes are placed and whether a preprocessor line can break a
        // continuation.
        bool insideTypeDefinition = false;
        // Set by StatementSplitter.SplitAt; each later line while it is positive runs in merge
        // mode and skips the continuation, __attribute__ and CleanupLine steps.
        int pendingMergedLineCount = 0;
        // Set when an include guard such as "#ifndef X" followed by "#define X" is found; the next
        // non-blank line reads it as afterIncludeGuard and clears it.
        bool includeGuardPending = false;
        // Shared by the repeated macro replacements of one line so the registry can avoid
        // expanding the same names twice; it is cleared only once the line stops changing.
        HashSet<string> variableCollectionToAvoidDuplicates = new HashSet<string>();
        // Updated by HandleOpeningBraceLine and passed to the typedef registry and
        // HandleDefineDirective together with the scope stacks.
        int standardAccessBraceLevel = 0;

        // Namespace and class scopes are pushed here as declarations are met; GetCurrentScope
        // combines them into the scope used when typedefs are registered and replaced.
        ScopeStack<NamespaceScope> namespaceScopes = new ScopeStack<NamespaceScope>();
        ScopeStack<ClassScope> classScopes = new ScopeStack<ClassScope>();

        // When enabled, start and end marker comments holding the original file path are added
        // around the lines; they are ordinary comment lines for the loop below.
        if (Options.Current.IncludeOriginalFileMarkers && originalFilePath.Length > 0)
        {
            fileLines.Insert(0, App.SourceCommentMarker + "Tangible Original File Option Start:" + originalFilePath);
            fileLines.Add(App.SourceCommentMarker + "Tangible Original File Option End:" + originalFilePath);
        }

        bool printedDebugging = Writer.Enabled;

        // i starts at -1 and is raised first thing in the try, so "continue" moves to the next
        // line and "i--; continue" revisits the same index after it was rewritten; the bound is
        // checked again every round because lines are inserted while the loop runs.
        int i = -1;
        while (i < fileLines.Count - 1)
        {
            // A stop request returns an empty string and discards everything converted so far.
            if (App.stop)
                return "";

            // Warnings logged while this line is handled stay pending and are written ahead of it
            // by AppendPendingWarnings.
            ConversionWarningLogger.BeginLine();

            string lineToNotConvert = ""; // comment removed from the end of the line, appended again after conversion

            try
            {
                // The increment happens before anything that can throw, so the catch block never
                // makes the loop repeat the same index.
                i++;

                // Insertion point for extra lines split off from this one; it starts at i and
                // grows, so several inserted lines keep their order right after the current line.
                int j = i;

                // Trailing carriage returns and zero-width spaces are removed before any
                // comparison, so checks such as line == "ignore" work.
                string line = fileLines[i].TrimEnd('\r', '\u200B');

                // "ignore" is the sentinel other steps write over lines they have consumed; such a
                // line produces no output and is not counted as blank, comment or brace.
                if (line == "ignore")
                    continue;

                // A doubled semicolon outside a literal loses one, e.g. "x = 1;;" becomes "x =
                // 1;".
                if (StringExtensions.EndsWith(line, ";;") && !StringHelper.IsInsideLiteral(line, line.Length - 1))
                    line = line.Substring(0, line.Length - 1);

                // A carriage return left inside the line splits it: the text after it is inserted
                // as the next line and only the part before it is handled now.
                int index = line.IndexOf('\r');
                if (index > -1)
                {
                    j++;
                    fileLines.Insert(j, line.Substring(index + 1));
                    line = line.Substring(0, index);
                }

                if (printedDebugging)
                    Writer.Write(line, "CleanupPassOne", originalFilePath, false);

                Formatting.PrepareLine(ref line);

                bool inMergeMode;
                // Each line handled while pendingMergedLineCount is positive uses up one count and
                // runs in merge mode.
                if (pendingMergedLineCount > 0)
                {
                    pendingMergedLineCount--;
                    inMergeMode = true;
                }
                else
                    inMergeMode = false;

                // For comment-only lines, only tabs in the leading indentation become
                // IndentString, e.g. "\t// a\tb" keeps the tab between a and b.
                if (StringHelper.StartsWith(line, 0, App.SourceCommentMarker, true, true, true))
                {
                    if (StringExtensions.IndexOf(line, "\t") > -1)
                    {
                        int indentLength = line.Length - line.TrimStart().Length;
                        line = line.Substring(0, indentLength).Replace("\t", Formatting.IndentString) + line.Substring(indentLength);
                    }
                }
                else if (!continuedInsideString)
                {
                    // this protects any tabs inside a string literal that continues on the next line
                    line = StringHelper.Replace(line, "\t", Formatting.IndentString, true, false, true);
                }

                // The end marker only sets a flag here; hasTangibleProcessOnlyStart is cleared
                // after the line is emitted, so the end marker line itself still counts as
                // ignored.
                bool processOnlyEndReached = false;
                if (!hasTangibleProcessOnlyStart && StringExtensions.EndsWith(line, "Tangible Process Only Start"))
                    hasTangibleProcessOnlyStart = true;
                else if (suspendTangibleSection && StringExtensions.EndsWith(line, "Tangible Process Only Suspend End"))
                {
                    suspendTangibleSection = false;
                    hasTangibleProcessOnlyStart = true;
                }
                else if (hasTangibleProcessOnlyStart && StringExtensions.EndsWith(line, "Tangible Process Only End"))
                    processOnlyEndReached = true;
                else if (hasTangibleProcessOnlyStart && line.EndsWith("Tangible Process Only Suspend Start"))
                {
                    hasTangibleProcessOnlyStart = false;
                    suspendTangibleSection = true;
                }
                else if (StringExtensions.EndsWith(line, "Tangible Header File End"))
                {
                    // The header-end marker closes the innermost open header and is itself left
                    // out of the output.
                    if (openedHeaderFilePathStack.Count > 0)
                        openedHeaderFilePathStack.Pop();
                    continue;
                }

                if (hasTangibleProcessOnlyStart)
                    ignoredLineCount++;

                // Comment-only lines do not reach conversion; they are adjusted for the target,
                // counted, and written out almost unchanged.
                if (StringHelper.StartsWith(line, 0, App.SourceCommentMarker, true, true, true))
                {
                    // For Visual Basic, "///" documentation comments become "'''", while "////"
                    // and ordinary comments only get their comment marker swapped for the target
                    // marker.
                    if (App.ConvertToVisualBasic)
                    {
                        if (StringHelper.StartsWith(line, 0, "///", true, true, true))
                        {
                            if (!StringHelper.StartsWith(line, 0, "////", true, true, true))
                                line = StringHelper.Replace(line, "///", "'''", false, false, true);
                            else
                                line = StringHelper.Replace(line, App.SourceCommentMarker, App.TargetCommentMarker, false, false, true);
                        }
                        else
                        {
                            line = StringHelper.Replace(line, App.SourceCommentMarker, App.TargetCommentMarker, false, false, true);
                        }
                    }

                    // A comment ending in a backslash continues onto the next physical line in C,
                    // so the trailing backslash is removed and the next line is given a "//"
                    // prefix to keep it a comment.
                    if (StringHelper.EndsWith(line, -1, '\\', true))
                    {
                        line = line.TrimEnd('\\', ' ');
                        if (i + 1 < fileLines.Count && !StringExtensions.StartsWith(fileLines[i + 1], "//"))
                            fileLines[i + 1] = "//" + fileLines[i + 1];
                    }

                    // For Java, a comment that starts with the target marker followed by "#" gets
                    // one extra "/" placed before its trimmed text, keeping the indentation.
                    if (App.ConvertToJava && StringHelper.StartsWith(line, 0, App.TargetCommentMarker + "#", true, true, true))
                        line = StringHelper.GetIndent(line) + "/" + line.TrimStart();

                    // A comment-only line in the middle of a continued statement is dropped and
                    // not counted, and continuedText is kept for the next code line.
                    if (lineIsContinued)
                        continue;

                    commentOnlyLineCount++;
                }
                else
                {
                    // App.Line holds the current line text for shared use: the catch block prints
                    // it, and the typedef and #define handling read the line back from it.
                    App.Line = line;

                    // The trailing comment is moved into lineToNotConvert so conversion sees only
                    // code; it is appended again after the line is written.
                    if (App.ConvertToVisualBasic)
                        LineHandler.ExtractCommentVB(ref line, out lineToNotConvert);
                    else
                        LineHandler.ExtractComment(ref line, out lineToNotConvert);

                    // Digit separators written with an apostrophe are rewritten with an
                    // underscore, e.g. 1'000 becomes 1_000.
                    LineHandler.ReplaceDigitSeparators(ref line, '\'', '_');

                    bool lineFinished = false;

                    // Merge mode skips this whole block, so lines produced by a statement split
                    // are not joined, stripped of attributes or cleaned a second time.
                    if (!inMergeMode)
                    {
                        CPlusToJavaConverter.DirectiveHandler.HandleEscapedEndOfLine(ref line, fileLines, i);

                        // The previous line was incomplete, so this line is added to continuedText
                        // and the continuation state is reset for the joined result.
                        if (lineIsContinued)
                        {
                            // Blank lines inside a continuation are skipped and not counted.
                            if (line.Trim().Length == 0)
                                continue;

                            if (continuedInsideString)
                            {
                                // Inside a string literal the pieces are joined with no space, so
                                // the literal's text stays together.
                                line = continuedText + line;

                                if (StringExtensions.EndsWith(line, "*/"))
                                {
                                    int commentStart = StringHelper.IndexOf(line, "/*", 0, false, true);
                                    if (commentStart > -1)
                                    {
                                        line = StringHelper.ReplaceAt(line, line.Length - 2, 2, "");
                                        line = StringHelper.ReplaceAt(line, commentStart, 2, "//");
                                    }
                                }

                                if (App.ConvertToVisualBasic)
                                    LineHandler.ExtractCommentVB(ref line, out lineToNotConvert);
                                else
                                    LineHandler.ExtractComment(ref line, out lineToNotConvert);
                            }
                            else
                            {
                                // An #include met while a statement is continued is resolved at
                                // once; its line becomes "ignore" and i steps back so the index is
                                // visited again and skipped, while continuedText is kept for the
                                // rest of the statement.
                                if (StringHelper.StartsWith(line, 0, "#include", true, true, true))
                                {
                                    bool result;
                                    HeaderFileHandler.CheckForHeaderFile(ref line, fileLines, i, originalFilePath, headerFilePath, hasTangibleProcessOnlyStart, openedHeaderFilePathStack, out result, true, headerFileList);
                                    if (result)
                                    {
                                        // A true result means the include could not be handled,
                                        // and the whole file conversion ends with an empty result.
                                        App.SetCannotConvertInclude();
                                        return "";
                                    }
                                    fileLines[i] = "ignore";
                                    i--;
                                    continue;
                                }

                                // Outside strings the pieces are joined with one space, e.g. "int
                                // x =" and "    5;" become "int x = 5;".
                                line = continuedText + " " + line.TrimStart();
                            }

                            lineIsContinued = false;
                            continuedText = "";
                            continuedInsideString = false;

                            App.Line = line;
                        }

                        // remove '__attribute__((...))' specifications
                        int attributeIndex = -1;
                        // Each match of "__attribute__((" is cut from the word up to the bracket
                        // that closes its first '(', e.g. "void f() __attribute__((noreturn));"
                        // becomes "void f() ;"; the search then resumes one past the cut point,
                        // and the loop stops once that point is past the end.
                        while ((attributeIndex = StringHelper.IndexOfWord(line, "__attribute__", attributeIndex + 1, true)) > -1)
                        {
                            if (StringHelper.StartsWith(line, attributeIndex + "__attribute__".Length, "((", true, true, true))
                            {
                                int location = line.IndexOf('(', attributeIndex);
                                int location2 = Brackets.GetCloseLocation(line, location);
                                if (location2 > -1)
                                {
                                    line = line.Remove(attributeIndex, 1 + location2 - attributeIndex);
                                    if (attributeIndex + 1 > line.Length - 1)
                                        break;
                                }
                            }
                        }

                        // A lone "{;" becomes "{" with its indent kept.
                        if (line.Trim() == "{;")
                            line = StringHelper.GetIndent(line) + "{";

                        // A closing brace written with a space before its semicolon is joined to
                        // "};" so later exact "};" checks match.
                        line = line.Replace("} ;", "};");

                        // get rid of any trailing whitespace
                        StringHelper.TrimTrailing(ref line);

                        // CleanupLine runs on every line outside merge mode, after continuation
                        // joining and attribute removal.
                        LineHandler.CleanupLine(ref line);

                        // With returnErrorIfCannotConvertLine set, a line the helper rejects is
                        // marked finished and written out in whatever form the helper left it.
                        if (returnErrorIfCannotConvertLine && LineHandler.CannotBeConverted(ref line))
                            lineFinished = true;
                    }

                    if (!lineFinished)
                    {
                        // Whitespace-only lines and lines holding only null characters both count
                        // as blank outside process-only sections; the null-only ones are emptied.
                        if (line.Trim().Length == 0)
                        {
                            if (!hasTangibleProcessOnlyStart)
                                blankLineCount++;
                        }
                        else if (line.Trim().Trim('\0').Length == 0)
                        {
                            line = "";
                            if (!hasTangibleProcessOnlyStart)
                                blankLineCount++;
                        }
                        else
                        {
                            // A "#define" that follows other text is split off repeatedly from the
                            // right and inserted after the current line with its indent, e.g. "int
                            // a; #define X 1" leaves "int a;" and inserts "#define X 1"; a line
                            // that starts with "#define" is not split on that first one.
                            while (StringHelper.LastIndexOf(line.TrimStart(), "#define", -1, true) > 0)
                            {
                                int defineLocation = StringHelper.LastIndexOf(line, "#define", -1, true);
                                fileLines.Insert(i + 1, StringHelper.GetIndent(line) + line.Substring(defineLocation).Trim());
                                line = line.Substring(0, defineLocation).TrimEnd();
                                App.Line = line;
                            }

                            // The include-guard flag applies only to the first non-blank line
                            // after the guard, so it is read here and cleared at once.
                            bool afterIncludeGuard = includeGuardPending;
                            includeGuardPending = false;

                            bool isPreprocessorDirective = false;

                            if (StringHelper.StartsWith(line, 0, '#', true))
                            {
                                // The word _DEBUG is renamed to DEBUG in every directive line.
                                line = StringHelper.ReplaceWord(line, "_DEBUG", "DEBUG", true, true);

                                bool handled;
                                // Both guard checks may consume the directive by rewriting the
                                // line list; when they report handled, this line produces no
                                // output.
                                ProcessedDefinitionalGuard.CheckIfIsProcessedDefiningGuard(line, fileLines, i, out handled);
                                if (handled)
                                    continue;
                                ProcessedDefinitionalGuard.ConvertSymbolDefinitionalGuardToConditional(line, fileLines, i, out handled);
                                if (handled)
                                    continue;

                                // The guard name comes from "#ifndef NAME" or, after whitespace is
                                // removed, "#if!defined(NAME)", e.g. "#if !defined(FOO)" gives
                                // FOO.
                                string defineConditionalValue;
                                if (StringHelper.StartsWith(line, 0, "#ifndef ", true, true, true))
                                    defineConditionalValue = line.TrimStart().Substring("#ifndef ".Length).Trim();
                                else if (StringExtensions.StartsWith(StringExtensions.RemoveWhitespace(line), "#if!defined("))
                                    defineConditionalValue = StringExtensions.RemoveWhitespace(line).Substring("#if!defined(".Length).TrimEnd(')').Trim();
                                else
                                    defineConditionalValue = "";

                                if (defineConditionalValue.Length > 0)
                                {
                                    // Include-guard detection: the next line that is neither blank
                                    // nor a comment must be "#define NAME" exactly or "#define
                                    // NAME" followed by a value.
                                    int nextLineLocation = LineHandler.GetNextNonBlankNonCommentLineLocation(fileLines, i + 1);
                                    if (nextLineLocation > -1)
                                    {
                                        string nextLineValue = fileLines[nextLineLocation].Trim();
                                        if (StringExtensions.StartsWith(nextLineValue, "#define"))
                                        {
                                            nextLineValue = StringHelper.Replace(nextLineValue, "\t", Formatting.IndentString, true, false, true);
                                            StringHelper.TrimTrailing(ref nextLineValue);

                                            bool isExactDefine = nextLineValue == "#define " + defineConditionalValue;
                                            bool isDefineWithValue = !isExactDefine && StringExtensions.StartsWith(nextLineValue, "#define " + defineConditionalValue + " ");
                                            if (isExactDefine || isDefineWithValue)
                                            {
                                                int locationEndif = LineHandler.GetMatchingEndifLocation(fileLines, i);
                                                includeGuardPending = true;
                                                // The guard is removed when its #endif comes right
                                                // after the define, cannot be found, or
                                                // HasNonPreprocessorContent reports none after the
                                                // define: the #endif is marked ignore, the exact
                                                // define is marked ignore, and the #ifndef line is
                                                // dropped. A define with a value stays and is later
                                                // handled with afterIncludeGuard set.
                                                if (locationEndif == nextLineLocation + 1 || locationEndif == -1 || !LineHandler.HasNonPreprocessorContent(fileLines, nextLineLocation + 1))
                                                {
                                                    if (locationEndif != -1)
                                                        fileLines[locationEndif] = "ignore";
                                                    if (isExactDefine)
                                                        fileLines[nextLineLocation] = "ignore";
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }

                                // A directive ending in a backslash starts a continuation; its
                                // text without the backslash is held and joined to the next line
                                // with a space.
                                if (StringHelper.EndsWith(line, -1, '\\', true))
                                {
                                    lineIsContinued = true;
                                    continuedText = line.TrimEnd('\\', ' ');
                                    continue;
                                }
                                else if (line.Trim() == "#pragma once")
                                    continue;

                                StringHelper.TrimTrailing(ref line);

                                // Macros in an #include line are expanded a single time with no
                                // duplicate tracking, so a header name given through a macro can
                                // be resolved before CheckForHeaderFile.
                                if (StringHelper.StartsWith(line, 0, "#include", true, true, true))
                                {
                                    bool result;

                                    if (macroRegistry != null)
                                    {
                                        bool functionMacroReplaced;
                                        macroRegistry.ReplaceFunctionLikeMacros(ref line, null, out functionMacroReplaced);

                                        bool objectMacroReplaced;
                                        macroRegistry.ReplaceObjectLikeMacros(ref line, null, out objectMacroReplaced);
                                    }

                                    MacroConstants.ReplaceInIncludeLine(ref line);

                                    // Removes the temporary suffix that HandleDefineDirective adds
                                    // to self-references in macro bodies, so the header name is
                                    // checked in its plain form.
                                    line = line.Replace("TangibleTempFlag_", "");
                                    HeaderFileHandler.CheckForHeaderFile(ref line, fileLines, i, originalFilePath, headerFilePath, hasTangibleProcessOnlyStart, openedHeaderFilePathStack, out result, false, headerFileList);

                                    if (result)
                                    {
                                        App.SetCannotConvertInclude();
                                        return "";
                                    }
                                }
                                else
                                {
                                    // For "#if 0" and "#elif 0" the helper removes the dead
                                    // section from the list; the directive line itself carries on
                                    // below.
                                    if (line.Trim() == "#if 0" || line.Trim() == "#elif 0")
                                        ConvertPPDirectives.RemoveUnusedConditionalSection(fileLines, i);

                                    CPlusToJavaConverter.DirectiveHandler.NormalizeDirective(ref line);

                                    // An #error directive is marked finished and written out
                                    // unchanged.
                                    if (StringHelper.StartsWith(line, 0, "#error", true, true, true))
                                        lineFinished = true;
                                }

                                if (!lineFinished)
                                {
                                    // Normalization may turn the directive into "ignore" (dropped)
                                    // or into a target comment (written out as is); anything else
                                    // goes on as a preprocessor directive.
                                    if (line == "ignore")
                                        continue;
                                    else if (StringHelper.StartsWith(line, 0, App.TargetCommentMarker, true, true, true))
                                        lineFinished = true;
                                    else
                                        isPreprocessorDirective = true;
                                }
                            }

                            if (!lineFinished)
                            {
                                // Macro expansion skips #define and #undef lines, #undefine lines
                                // when the target is Java or .NET, and #if/#elif lines
                                // (#If/#ElseIf for Visual Basic), so definitions and conditional
                                // expressions are not rewritten by expansion.
                                if (!StringHelper.StartsWith(line, 0, "#define ", true, true, true) &&
                                    ((!App.ConvertToJava && !App.ConvertToDotNet) || !StringHelper.StartsWith(line, 0, "#undefine ", true, true, true)) &&
                                    !StringHelper.StartsWith(line, 0, "#undef ", true, true, true) &&
                                    ((App.ConvertToVisualBasic && !StringHelper.StartsWith(line, 0, "#If", true, true, true) && !StringHelper.StartsWith(line, 0, "#ElseIf ", true, true, true)) || (!App.ConvertToVisualBasic && !StringHelper.StartsWith(line, 0, "#if", true, true, true) && !StringHelper.StartsWith(line, 0, "#elif ", true, true, true))))
                                {
                                    string lineBeforeMacros = line;
                                    bool macroReplaced = false;

                                    if (macroRegistry != null)
                                    {
                                        bool functionMacroReplaced;
                                        bool objectMacroReplaced;
                                        // Function-like and object-like replacement repeat until
                                        // neither changes the line, so macros that expand to other
                                        // macros are fully resolved; a stop request can end the
                                        // loop between rounds.
                                        do
                                        {
                                            if (App.stop)
                                                return "";
                                            macroRegistry.ReplaceFunctionLikeMacros(ref line, variableCollectionToAvoidDuplicates, out functionMacroReplaced);
                                            if (functionMacroReplaced)
                                                macroReplaced = true;
                                            macroRegistry.ReplaceObjectLikeMacros(ref line, variableCollectionToAvoidDuplicates, out objectMacroReplaced);
                                            if (objectMacroReplaced)
                                                macroReplaced = true;

                                        } while (functionMacroReplaced || objectMacroReplaced);
                                    }

                                    MacroConstants.Replace(ref line);

                                    // If expansion changed the line, it is written back to the
                                    // list with its comment and i steps back, so the expanded text
                                    // goes through every earlier step again, such as continuation,
                                    // #define splitting and directive handling.
                                    if (macroReplaced && line != lineBeforeMacros)
                                    {
                                        // In an expanded typedef, the "##" token-paste operators
                                        // are removed.
                                        if (StringHelper.StartsWith(line, 0, Keywords.Typedef + " ", true, true, true))
                                            line = StringHelper.Replace(line, "##", "", true, true, true);
                                        if (lineToNotConvert.Length > 0)
                                            fileLines[i] = line + " " + App.SourceCommentMarker + lineToNotConvert;
                                        else
                                            fileLines[i] = line;

                                        i--;
                                        continue;
                                    }

                                    // The duplicate set is cleared only after a line comes through
                                    // expansion unchanged, so it covers every revisit of the same
                                    // expanded line.
                                    variableCollectionToAvoidDuplicates.Clear();
                                }

                                if (!isPreprocessorDirective)
                                {
                                    // "const :", "typename :" and "volatile :" lose the space
                                    // before the colon so later checks see one form.
                                    line = StringHelper.ReplaceWord(line, Keywords.Const + " :", Keywords.Const + ":", false, true);
                                    line = StringHelper.ReplaceWord(line, Keywords.Typename + " :", Keywords.Typename + ":", false, true);
                                    line = StringHelper.ReplaceWord(line, Keywords.Volatile + " :", Keywords.Volatile + ":", false, true);

                                    string nextDefinedLine = "";
                                    // The next line that holds code is read with its comment
                                    // removed; it drives the concept check, template handling and
                                    // the incompleteness analysis below.
                                    int nextDefinedLineLocation = LineHandler.GetNextNonEmptyDefinedLineLocation(fileLines, i + 1, true);
                                    if (nextDefinedLineLocation > -1)
                                    {
                                        nextDefinedLine = fileLines[nextDefinedLineLocation].Trim();

                                        string junk;
                                        if (App.ConvertToVisualBasic)
                                            LineHandler.ExtractCommentVB(ref nextDefinedLine, out junk);
                                        else
                                            LineHandler.ExtractComment(ref nextDefinedLine, out junk);
                                    }

                                    // A "template<" line whose next code line starts with "concept
                                    // " is commented out, together with the whole concept
                                    // definition that follows.
                                    if (StringHelper.StartsWith(line, 0, "template", true, true, true) && StringHelper.CharAt(line.TrimStart(), "template".Length) == '<')
                                    {
                                        // C++20 concepts are not converted
                                        if (nextDefinedLineLocation > -1 && StringExtensions.StartsWith(nextDefinedLine, "concept "))
                                        {
                                            ConversionWarningLogger.LogUse(ConversionWarning.ConceptsNotConverted_CPlusSource);

                                            line = LineHandler.CommentOut(line);

                                            // Lines from the concept onward are joined into one
                                            // commented line until one ends with ';' outside curly
                                            // braces; that line is stored at the concept's index
                                            // and the later ones are marked "ignore", e.g.
                                            // "concept C =" and "  requires X;" become one comment
                                            // "concept C =requires X;".
                                            string combinedLine = App.SourceCommentMarker;
                                            for (int k = nextDefinedLineLocation; k < fileLines.Count; k++)
                                            {
                                                string fileLine = fileLines[k].TrimEnd();
                                                if (k > nextDefinedLineLocation)
                                                    combinedLine += fileLine.TrimStart();
                                                else
                                                    combinedLine += fileLine;

                                                if (k > nextDefinedLineLocation)
                                                    fileLines[k] = "ignore";

                                                if (StringExtensions.EndsWith(fileLine, ';') && !Brackets.IsInside(combinedLine, combinedLine.Length - 1, BracketType.Curly))
                                                {
                                                    fileLines[nextDefinedLineLocation] = combinedLine;
                                                    break;
                                                }
                                            }
                                            lineFinished = true;
                                        }
                                        else
                                        {
                                            // Every other template line is handled by
                                            // HandleTemplateLine, which can update the next code
                                            // line and its index used below.
                                            HandleTemplateLine(ref line, fileLines, i, ref nextDefinedLine, ref nextDefinedLineLocation, ref lineToNotConvert);
                                        }
                                    }

                                    if (!lineFinished)
                                    {
                                        // isIncomplete means the statement continues on a later
                                        // line, splitLocation is where the line should be split,
                                        // and scopeLocation marks a conditional scope that
                                        // HandleMinimalSingleConditional may take over.
                                        AnalyzeIncompleteStatement(ref line, nextDefinedLine, fileLines, i, ref nextDefinedLineLocation, originalTypeNames, insideTypeDefinition, out bool isIncomplete, out int splitLocation, out int scopeLocation);

                                        // An incomplete statement on the very last line cannot be
                                        // completed, so it is commented out with a syntax warning.
                                        if (isIncomplete && i == fileLines.Count - 1)
                                        {
                                            ConversionWarningLogger.LogUse(ConversionWarning.InvalidSyntax);
                                            line = LineHandler.CommentOut(line);
                                            isIncomplete = false;
                                        }

                                        if (isIncomplete && scopeLocation > -1)
                                        {
                                            bool cannotConvert;
                                            // When the helper takes over, it moves i by reference;
                                            // the trailing comment is discarded, pending warnings
                                            // are written, and nothing more is emitted for this
                                            // line.
                                            if (HandleMinimalSingleConditional(line, fileLines, ref i, scopeLocation, out cannotConvert))
                                            {
                                                if (lineToNotConvert.Length > 0)
                                                    lineToNotConvert = "";
                                                ConversionWarningLogger.AppendPendingWarnings(convertedFile);
                                                continue;
                                            }
                                            else if (cannotConvert)
                                            {
                                                // Inside a process-only section a line that cannot
                                                // be converted ends the section and hands off to the
                                                // open header stack instead of aborting the file.
                                                if (hasTangibleProcessOnlyStart)
                                                {
                                                    hasTangibleProcessOnlyStart = false;
                                                    HandleIncludedHeaderFilesInStack(line, fileLines, i, convertedFile, openedHeaderFilePathStack);
                                                    continue;
                                                }
                                                App.SetCannotConvertLine(line.TrimStart(), originalFilePath);
                                                return ConversionMessages.GetCannotConvertMessage(line.TrimStart(), originalFilePath);
                                            }
                                        }

                                        if (splitLocation > -1)
                                        {
                                            // SplitAt cuts the line at splitLocation and sets
                                            // pendingMergedLineCount so the pieces it produces are
                                            // handled in merge mode.
                                            StatementSplitter.SplitAt(ref line, splitLocation, fileLines, i, ref pendingMergedLineCount, ref lineToNotConvert, originalTypeNames);
                                        }
                                        else if (fileLines.Count > i + 1 && nextDefinedLine.Length > 0)
                                        {
                                            if (isIncomplete)
                                            {
                                                // When comment or blank lines come before the next
                                                // code line and the first of them that is neither
                                                // blank nor a comment is a conditional or #define
                                                // directive, the statement would span a preprocessor
                                                // boundary; that aborts conversion outside
                                                // process-only sections.
                                                if (nextDefinedLineLocation > i + 1)
                                                {
                                                    int continuationLine = LineHandler.GetNextNonBlankNonCommentLineLocation(fileLines, i + 1);
                                                    string continuationLineText = StringExtensions.RemoveWhitespace(fileLines[continuationLine]);
                                                    if (StringExtensions.StartsWith(continuationLineText, '#') && !insideTypeDefinition)
                                                    {
                                                        if (StringExtensions.StartsWith(continuationLineText, "#if") || StringExtensions.StartsWith(continuationLineText, "#elif") || StringExtensions.StartsWith(continuationLineText, "#else") || StringExtensions.StartsWith(continuationLineText, "#endif") || StringExtensions.StartsWith(continuationLineText, "#define"))
                                                        {
                                                            if (hasTangibleProcessOnlyStart)
                                                            {
                                                                hasTangibleProcessOnlyStart = false;
                                                                HandleIncludedHeaderFilesInStack(line, fileLines, i, convertedFile, openedHeaderFilePathStack);
                                                                lineIsContinued = false;
                                                                continuedText = "";
                                                                continuedInsideString = false;
                                                                continue;
                                                            }
                                                            App.SetCannotConvertLine(line.TrimStart(), originalFilePath);
                                                            return ConversionMessages.GetCannotConvertMessage(line.TrimStart(), originalFilePath);
                                                        }
                                                    }
                                                }

                                                // Adjacent string literals split across lines are
                                                // joined with " + ", e.g. '"ab"' followed by '"cd";'
                                                // becomes '"ab" +  "cd";'.
                                                if (StringExtensions.EndsWith(line, "\""))
                                                {
                                                    if (StringExtensions.StartsWith(nextDefinedLine, "\""))
                                                        line += " + ";
                                                }
                                                else if (StringExtensions.EndsWith(line, '\\'))
                                                {
                                                    if ((App.ConvertToVisualBasic && StringHelper.IsInsideOpenStringLiteralVB(line, line.Length - 1)) || (!App.ConvertToVisualBasic && StringHelper.IsInsideOpenStringLiteral(line, line.Length - 1)))
                                                    {
                                                        continuedInsideString = true;
                                                        line = line.Substring(0, line.Length - 1);
                                                    }
                                                    else if (StringHelper.SafeCharAt(line, line.Length - 2) == '"')
                                                        line = line.TrimEnd('\\', ' ') + " + ";
                                                    else
                                                        line = line.TrimEnd('\\');
                                                }

                                                // The incomplete line becomes continuedText; its
                                                // trailing comment is discarded, pending warnings
                                                // are written, and nothing is emitted until the
                                                // statement is complete.
                                                lineIsContinued = true;
                                                continuedText = line;

                                                if (lineToNotConvert.Length > 0)
                                                    lineToNotConvert = "";
                                                ConversionWarningLogger.AppendPendingWarnings(convertedFile);
                                                continue;
                                            }

                                            // A complete statement clears any leftover
                                            // continuation state.
                                            lineIsContinued = false;
                                            continuedText = "";
                                            continuedInsideString = false;
                                        }

                                        // Records in shared state that the source uses the std
                                        // namespace unqualified.
                                        if (line.TrimStart() == "using namespace std;")
                                            HasUsingNamespaceStd = true;

                                        LineHandler.TidyLine(ref line);

                                        // Type-definition tracking ends at the first line that is
                                        // only a closing brace, with or without a semicolon, and
                                        // starts at a class definition that DeclarationDetector
                                        // reports as a new declaration.
                                        if (insideTypeDefinition)
                                        {
                                            if (line.Trim() == "};" || line.Trim() == "}")
                                                insideTypeDefinition = false;
                                        }
                                        else if (ClassInformation.IsClassDefinition(line) && DeclarationDetector.IsNewDeclarationStatement(line, fileLines, i))
                                            insideTypeDefinition = true;

                                        // Brace-only lines are counted outside process-only
                                        // sections, passed to HandleOpeningBraceLine to update the
                                        // scope stacks and brace level, and then written without
                                        // further conversion.
                                        if (line.Trim() == "{" || DeclarationDetector.IsBraceOnlyLine(line.Trim()))
                                        {
                                            if (!hasTangibleProcessOnlyStart)
                                                braceLineCount++;
                                            HandleOpeningBraceLine(ref line, typedefRegistry, ref standardAccessBraceLevel, namespaceScopes, classScopes, fileLines, i);
                                            lineFinished = true;
                                        }
                                    }
                                }

                                if (!lineFinished)
                                {
                                    App.Line = line;

                                    // Syntax conversion is skipped for #define lines so
                                    // HandleDefineDirective sees the original definition.
                                    if (!StringHelper.StartsWith(line, 0, "#define", true, true, true))
                                        ConvertLineSyntax(ref line);

                                    if (App.ConvertToCSharp)
                                        Literals.ConvertLiterals(ref line);

                                    // Directive tracking: every line starting with the if keyword,
                                    // including #ifdef and #ifndef, raises the depth; #elif and
                                    // #else close macro and typedef registrations at the current
                                    // depth; #endif closes them and then lowers the depth. For
                                    // example, "#if A" gives depth 1, a define under it is
                                    // registered at 1, and "#endif" closes it and returns to 0.
                                    if (isPreprocessorDirective)
                                    {
                                        string ifKeyword, elseKeyword, elseIfKeyword, endIfKeyword;
                                        if (App.ConvertToVisualBasic)
                                        {
                                            ifKeyword = "#If";
                                            elseKeyword = "#Else";
                                            elseIfKeyword = "#ElseIf";
                                            endIfKeyword = "#End If";
                                        }
                                        else
                                        {
                                            ifKeyword = "#if";
                                            elseKeyword = "#else";
                                            elseIfKeyword = "#elif";
                                            endIfKeyword = "#endif";
                                        }

                                        if (StringHelper.StartsWith(line, 0, ifKeyword, true, true, true))
                                            conditionalDepth++;
                                        else if (StringHelper.StartsWith(line, 0, elseIfKeyword, true, true, true) || line.Trim() == elseKeyword)
                                        {
                                            typedefRegistry.HandleConditionalBoundary(conditionalDepth);
                                            if (macroRegistry != null)
                                            {
                                                macroRegistry.CloseFunctionLikeMacroConditional(conditionalDepth);
                                                macroRegistry.CloseObjectLikeMacroConditional(conditionalDepth);
                                            }
                                        }
                                        else if (StringHelper.StartsWith(line, 0, endIfKeyword, true, true, true))
                                        {
                                            typedefRegistry.HandleConditionalBoundary(conditionalDepth);
                                            if (macroRegistry != null)
                                            {
                                                macroRegistry.CloseFunctionLikeMacroConditional(conditionalDepth);
                                                macroRegistry.CloseObjectLikeMacroConditional(conditionalDepth);
                                            }
                                            conditionalDepth--;
                                        }

                                        if (StringHelper.StartsWith(line, 0, "#define ", true, true, true))
                                        {
                                            // A false result from HandleDefineDirective drops the
                                            // directive from the output; otherwise its rewritten
                                            // line is written out as finished.
                                            if (!HandleDefineDirective(ref line, ref lineToNotConvert, hasTangibleProcessOnlyStart, conditionalDepth, afterIncludeGuard, namespaceScopes, classScopes, standardAccessBraceLevel, typedefRegistry, macroRegistry))
                                                continue;
                                            lineFinished = true;
                                        }
                                    }

                                    if (!lineFinished)
                                    {
                                        int attributeLocation = -1;
                                        // Each [[...]] attribute is found from the position after
                                        // the last one; attributeEnd is the bracket that closes
                                        // the outer '['.
                                        while ((attributeLocation = StringHelper.IndexOf(line, "[[", attributeLocation + 1, false, true)) > -1)
                                        {
                                            if (App.stop)
                                                return "";

                                            int attributeEnd = Brackets.GetCloseLocation(line, attributeLocation);
                                            if (attributeEnd > -1)
                                            {
                                                bool converted = false;

                                                // Inside a type definition, an attribute that
                                                // follows other text is moved to the front of the
                                                // line after the indent, e.g. "  int x
                                                // [[deprecated]];" becomes "  [[deprecated]]int x
                                                // ;", and its position is looked up again.
                                                if (insideTypeDefinition && attributeLocation > 0 && line.Substring(0, attributeLocation).Trim().Length > 0)
                                                {
                                                    string attributeText = line.Substring(attributeLocation, 1 + attributeEnd - attributeLocation);
                                                    line = line.Remove(attributeLocation, attributeText.Length);
                                                    line = StringHelper.GetIndent(line) + attributeText + line.TrimStart();
                                                    StringHelper.TrimTrailing(ref line);
                                                    attributeLocation = line.IndexOf('[');
                                                    attributeEnd = Brackets.GetCloseLocation(line, attributeLocation);
                                                }

                                                // The inner bracket pair is matched separately so
                                                // attributeContent is the text between "[[" and
                                                // "]]", trimmed; attributes on namespace lines are
                                                // not rewritten and fall to removal below.
                                                int innerStart = attributeLocation + 1;
                                                int innerEnd = Brackets.GetCloseLocation(line, innerStart);
                                                if (innerEnd > -1 && !StringHelper.StartsWith(line, 0, "namespace ", true, true, true))
                                                {
                                                    string attributeContent = Brackets.GetInnerTextTrimmed(line, innerStart, innerEnd);
                                                    // deprecated("msg") becomes [System.Obsolete("msg")]
                                                    // for C# and Visual Basic, and [System.Obsolete]
                                                    // without the message for Java.
                                                    if (StringExtensions.StartsWith(attributeContent, "deprecated("))
                                                    {
                                                        int messageOpen = attributeContent.IndexOf('(');
                                                        int messageClose = Brackets.GetCloseLocation(attributeContent, messageOpen);
                                                        if (messageClose > -1)
                                                        {
                                                            string message = Brackets.GetInnerTextTrimmed(attributeContent, messageOpen, messageClose);
                                                            if (App.TargetIsCSharp || App.TargetIsVisualBasic)
                                                                line = StringHelper.ReplaceAt(line, attributeLocation, 1 + attributeEnd - attributeLocation, "[System.Obsolete(" + message + ")]");
                                                            else if (App.TargetIsJava)
                                                                line = StringHelper.ReplaceAt(line, attributeLocation, 1 + attributeEnd - attributeLocation, "[System.Obsolete]");
                                                            converted = true;
                                                        }
                                                    }
                                                    else if (attributeContent == "deprecated")
                                                    {
                                                        line = StringHelper.ReplaceAt(line, attributeLocation, 1 + attributeEnd - attributeLocation, "[System.Obsolete]");
                                                        converted = true;
                                                    }
                                                    else if (StringExtensions.StartsWith(attributeContent, "assert:") || StringExtensions.StartsWith(attributeContent, "assert "))
                                                    {
                                                        // "[[assert: cond]]" replaces the whole line with
                                                        // "assert(cond);" under the same indent; "assert "
                                                        // with no colon is not converted and is removed
                                                        // below.
                                                        int colonLocation = attributeContent.IndexOf(':');
                                                        if (colonLocation > -1)
                                                        {
                                                            string condition = attributeContent.Substring(colonLocation + 1).Trim();
                                                            line = StringHelper.GetIndent(line) + "assert(" + condition + ");";
                                                            converted = true;
                                                        }
                                                    }
                                                    else if (StringExtensions.StartsWith(attributeContent, "expects:") || StringExtensions.StartsWith(attributeContent, "expects ") || StringExtensions.StartsWith(attributeContent, "ensures:") || StringExtensions.StartsWith(attributeContent, "ensures "))
                                                    {
                                                        // Contract attributes are cut off with everything
                                                        // after them, keeping a final semicolon, e.g. "void
                                                        // f(int x) [[expects: x > 0]];" becomes "void f(int
                                                        // x);".
                                                        ConversionWarningLogger.LogUse(ConversionWarning.ContractAttributesNotConverted_CPlusToJava);
                                                        bool endsWithSemicolon = StringExtensions.EndsWith(line, ';');
                                                        line = line.Substring(0, attributeLocation).TrimEnd();
                                                        if (endsWithSemicolon)
                                                            line += ";";
                                                        converted = true;
                                                    }
                                                }

                                                if (!converted)
                                                {
                                                    // Any other attribute is removed with a warning,
                                                    // together with one adjacent space;
                                                    // attributeLocation is moved back so the next
                                                    // search, which starts one past it, begins where the
                                                    // removed text started.
                                                    ConversionWarningLogger.LogUse(ConversionWarning.CPlus11AttributesIgnored_CPlusSource);
                                                    line = line.Remove(attributeLocation, 1 + attributeEnd - attributeLocation);
                                                    if (attributeLocation > 0)
                                                    {
                                                        if (line[attributeLocation - 1] == ' ')
                                                        {
                                                            line = line.Remove(attributeLocation - 1, 1);
                                                            attributeLocation--;
                                                        }
                                                    }
                                                    else if (line.Length > 0 && line[0] == ' ')
                                                        line = line.Remove(0, 1);
                                                    attributeLocation--;
                                                }
                                            }
                                        }

                                        // "decltype (" is written as "decltype(" so later matching
                                        // sees one form.
                                        line = StringHelper.ReplaceWord(line, "decltype (", "decltype(", true, true);

                                        // A non-template alias "using Name = Type;" becomes
                                        // "typedef Type Name;"; aliases with parentheses, or whose
                                        // previous line starts with "template", are left as they
                                        // are.
                                        if (StringHelper.StartsWith(line, 0, "using ", true, true, true))
                                        {
                                            string aliasText = line.Trim().Substring("using".Length).Trim().TrimEnd(';').TrimEnd();
                                            int equalsLocation = aliasText.IndexOf('=');
                                            if (equalsLocation > -1 && aliasText.IndexOf('(') == -1)
                                            {
                                                if (i == 0 || !StringHelper.StartsWith(fileLines[i - 1], 0, "template", true, true, true))
                                                {
                                                    string aliasName = aliasText.Substring(0, equalsLocation).Trim();
                                                    string aliasTarget = aliasText.Substring(equalsLocation + 1).TrimStart();
                                                    line = "typedef " + aliasTarget + " " + aliasName + ";";
                                                }
                                            }
                                        }

                                        // Typedef handling: the optional BOOL typedef is dropped,
                                        // " [" becomes "[", and conditional typedefs are commented
                                        // out with a warning.
                                        if (StringHelper.StartsWith(line, 0, Keywords.Typedef + " ", true, false, true))
                                        {
                                            if (Options.Current.IgnoreBoolTypedef && StringExtensions.RemoveWhitespace(line) == StringExtensions.RemoveWhitespace("typedef int BOOL;"))
                                                continue;

                                            line = line.Replace(" [", "[");

                                            bool isConditionalTypedef;
                                            if (ClassInformation.IsConditionalTypedef(line))
                                            {
                                                isConditionalTypedef = true;
                                                ConversionWarningLogger.LogUse(ConversionWarning.ConditionalTypeDef_CPlusSource);
                                                line = App.TargetCommentMarker + line;
                                            }
                                            else
                                                isConditionalTypedef = false;

                                            // Only simple typedefs are registered here; a line not
                                            // ending in ';' that names struct, class, union or
                                            // enum opens a type body and is left to the
                                            // declaration handling below.
                                            if (!isConditionalTypedef && !TypedefHelper.IsComplexTypedef(line))
                                            {
                                                string typeKeyword;
                                                if (!StringExtensions.EndsWith(line, ';'))
                                                {
                                                    if (StringHelper.IndexOf(line, Keywords.Struct, 0, false, true) > -1)
                                                        typeKeyword = Keywords.Struct;
                                                    else if (StringHelper.IndexOf(line, Keywords.Class, 0, false, true) > -1)
                                                        typeKeyword = Keywords.Class;
                                                    else if (StringHelper.IndexOf(line, Keywords.Union, 0, false, true) > -1)
                                                        typeKeyword = Keywords.Union;
                                                    else if (StringHelper.IndexOf(line, Keywords.Enum, 0, false, true) > -1)
                                                        typeKeyword = Keywords.Enum;
                                                    else
                                                        typeKeyword = "";
                                                }
                                                else
                                                    typeKeyword = "";

                                                if (typeKeyword.Length == 0)
                                                {
                                                    bool withoutScope = false;
                                                    // A leading const or volatile after typedef is
                                                    // removed; typename is removed too and makes the
                                                    // typedef register with an empty scope instead of
                                                    // the current one.
                                                    if (StringHelper.StartsWith(line, 0, Keywords.Typedef + " " + Keywords.Const + " ", true, true, true))
                                                        line = StringHelper.Replace(line, Keywords.Typedef + " " + Keywords.Const, Keywords.Typedef, false, false, true);
                                                    else if (StringHelper.StartsWith(line, 0, Keywords.Typedef + " " + Keywords.Typename + " ", true, true, true))
                                                    {
                                                        line = StringHelper.Replace(line, Keywords.Typedef + " " + Keywords.Typename, Keywords.Typedef, false, false, true);
                                                        withoutScope = true;
                                                    }
                                                    else if (StringHelper.StartsWith(line, 0, Keywords.Typedef + " " + Keywords.Volatile + " ", true, true, true))
                                                        line = StringHelper.Replace(line, Keywords.Typedef + " " + Keywords.Volatile, Keywords.Typedef, false, false, true);

                                                    // Several declarators are split into separate
                                                    // typedef lines inserted after this one, sharing the
                                                    // text before the first declared name, e.g. "typedef
                                                    // int A, *B;" keeps "typedef int A;" and inserts
                                                    // "typedef int *B;" when the declared name found is
                                                    // A.
                                                    string[] declarators = StringHelper.SplitTopLevel(line.Trim().TrimEnd(';'), ',', false);
                                                    if (declarators.Length > 1)
                                                    {
                                                        line = declarators[0] + ";";
                                                        string declaredName = TypedefHelper.GetDeclaredName(declarators[0]);
                                                        int nameIndex = StringExtensions.LastIndexOf(declarators[0], declaredName);
                                                        string declarationPrefix = declarators[0].Substring(0, nameIndex);
                                                        for (int d = 1; d < declarators.Length; d++)
                                                        {
                                                            string additionalLine = declarationPrefix + declarators[d] + ";";
                                                            j++;
                                                            fileLines.Insert(j, additionalLine);
                                                        }
                                                    }

                                                    string scope = "";
                                                    if (!withoutScope)
                                                        scope = GetCurrentScope(namespaceScopes, classScopes);

                                                    bool registered;
                                                    // A registered typedef inside a process-only section
                                                    // is dropped from the output; otherwise the line is
                                                    // replaced by App.Line rather than the typedef text
                                                    // and written as finished.
                                                    typedefRegistry.RegisterTypedef(line, scope, out registered, hasTangibleProcessOnlyStart, conditionalDepth, standardAccessBraceLevel, namespaceScopes.Items, classScopes.Items);
                                                    if (hasTangibleProcessOnlyStart && registered)
                                                        continue;

                                                    line = App.Line;
                                                    lineFinished = true;
                                                }
                                            }
                                        }

                                        if (!lineFinished)
                                        {
                                            // A new declaration statement may be a class
                                            // definition, a namespace (whose scope is pushed), or
                                            // a struct or class declaration (whose scope is
                                            // pushed); each of these, and an "int main(" line,
                                            // asks for further cleanup passes, except inside
                                            // process-only sections.
                                            if (DeclarationDetector.IsNewDeclarationStatement(line, fileLines, i))
                                            {
                                                if (ClassInformation.IsClassDefinition(line))
                                                {
                                                    if (!hasTangibleProcessOnlyStart)
                                                        needsAdditionalCleanupPasses = true;
                                                }
                                                else if (StringHelper.StartsWith(line, 0, "namespace ", true, true, true) || line.Trim() == "namespace" || StringHelper.StartsWith(line, 0, "export namespace ", true, true, true))
                                                {
                                                    if (!hasTangibleProcessOnlyStart)
                                                        needsAdditionalCleanupPasses = true;
                                                    namespaceScopes.Push(new NamespaceScope(ClassInformation.GetNamespaceName(line)));
                                                }
                                                else
                                                {
                                                    bool isStruct = ClassInformation.IsStructDeclaration(line);
                                                    bool isClass;
                                                    if (isStruct)
                                                        isClass = false;
                                                    else
                                                        isClass = ClassInformation.IsClassDeclaration(line);

                                                    if (isStruct || isClass)
                                                    {
                                                        if (!hasTangibleProcessOnlyStart)
                                                            needsAdditionalCleanupPasses = true;

                                                        string typeKeyword;
                                                        if (isStruct)
                                                            typeKeyword = Keywords.Struct;
                                                        else
                                                            typeKeyword = Keywords.Class;

                                                        // final, abstract and typedef are stripped only to
                                                        // read the type name after the keyword, e.g.
                                                        // "typedef struct Node {" gives Node; a named
                                                        // typedef struct also loses its "typedef " in the
                                                        // emitted line.
                                                        string strippedLine = StringHelper.ReplaceWord(StringHelper.ReplaceWord(StringHelper.ReplaceWord(line, " " + Keywords.Final, "", false, true), " " + Keywords.Abstract, "", false, true), Keywords.Typedef + " ", "", false, true);
                                                        int keywordIndex = StringHelper.IndexOfWord(strippedLine, typeKeyword, 0, true);
                                                        string typeName = Tokens.GetToken(strippedLine.Substring(keywordIndex + typeKeyword.Length), 0);

                                                        bool isTypedef = StringHelper.StartsWith(line, 0, Keywords.Typedef, true, false, true);
                                                        if (isTypedef && typeName.Length > 0)
                                                            line = StringHelper.ReplaceWord(line, Keywords.Typedef + " ", "", false, true);

                                                        classScopes.Push(new ClassScope(typeName, isTypedef));
                                                    }
                                                    else if (StringHelper.IndexOfWord(line, "int main(", 0, true) > -1)
                                                    {
                                                        needsAdditionalCleanupPasses = true;
                                                    }
                                                }
                                            }

                                            // Known typedef names in the line are replaced
                                            // according to the current namespace and class scopes
                                            // and the brace level.
                                            typedefRegistry.ReplaceTypes(ref line, false, GetCurrentScope(namespaceScopes, classScopes), standardAccessBraceLevel, namespaceScopes.Items, classScopes.Items);

                                            // Removes the temporary suffix that
                                            // HandleDefineDirective puts on self-references in
                                            // macro bodies, once expansion of this line is over.
                                            line = line.Replace("TangibleTempFlag_", "");

                                            // An escaped question mark gets a warning outside
                                            // process-only sections.
                                            if (!hasTangibleProcessOnlyStart && StringExtensions.IndexOf(line, "\\?") > -1)
                                                ConversionWarningLogger.LogUse(ConversionWarning.NoEscapingQuestionMark_CPlusSource);

                                            // Any run with an original file path, or any #include
                                            // or "import " line, requests further cleanup passes.
                                            if (originalFilePath.Length > 0)
                                                needsAdditionalCleanupPasses = true;
                                            else if (StringHelper.StartsWith(line, 0, "#include", true, true, true))
                                                needsAdditionalCleanupPasses = true;
                                            else if (StringHelper.StartsWith(line, 0, "import ", true, true, true))
                                                needsAdditionalCleanupPasses = true;

                                            line = StringHelper.Replace(line, "array <", "array<", true, false, true);

                                            int bracketLocation = -1;
                                            // Each '[' at index 1 or later records the identifier
                                            // ending just before it, e.g. "int buf[10];" adds buf
                                            // to FoundArrayIdentifiers; a '[' at index 0 ends the
                                            // search.
                                            while ((bracketLocation = StringHelper.IndexOf(line, '[', bracketLocation + 1)) > 0)
                                            {
                                                string identifier = Tokens.GetIdentifierEndingAt(line, bracketLocation - 1);
                                                if (identifier.Length > 0)
                                                    FoundArrayIdentifiers.Add(identifier);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The deferred end of a process-only section takes effect only after the end
                // marker line has been handled and counted.
                if (hasTangibleProcessOnlyStart && processOnlyEndReached)
                    hasTangibleProcessOnlyStart = false;

                // Pending warnings go ahead of the line, and lines are separated by CRLF with none
                // before the first.
                ConversionWarningLogger.AppendPendingWarnings(convertedFile);

                if (convertedFile.Length == 0)
                    convertedFile.Append(line);
                else
                    convertedFile.Append("\r\n" + line);
                // The comment taken off the line earlier is appended again with the target comment
                // marker and then cleared.
                if (lineToNotConvert.Length > 0)
                {
                    convertedFile.Append(" " + App.TargetCommentMarker + lineToNotConvert);
                    lineToNotConvert = "";
                }
            }
            catch
            {
                // Any exception drops the line; outside process-only sections a to-do warning is
                // written followed by App.Line, which may hold a partly processed form of the
                // line.
                if (!hasTangibleProcessOnlyStart)
                {
                    ConversionWarningLogger.AppendWarning(convertedFile, WarningTask.ToDo, "The following line could not be converted:");
                    convertedFile.Append("\r\n" + App.Line);
                }
            }
        }

        // Lines added to the list during the pass, including "ignore" sentinels, are part of this
        // total.
        linesNotConvertedCount = fileLines.Count - (blankLineCount + ignoredLineCount + braceLineCount + commentOnlyLineCount);

        if (printedDebugging)
            Writer.LogParseTime(originalFilePath, System.Environment.TickCount - tickCount, "CP1");

        return convertedFile.ToString();
    }

    // returns false when the line is to be dropped from the output
    private static bool HandleDefineDirective(ref string line, ref string lineToNotConvert, bool processOnly, int conditionalDepth, bool afterIncludeGuard, ScopeStack<NamespaceScope> namespaceScopes, ScopeStack<ClassScope> classScopes, int braceLevel, TypedefRegistry typedefRegistry, MacroRegistry macroRegistry)
    {
        // With this option set, "#define TRUE 1" and "#define FALSE 0", compared with whitespace
        // removed, are dropped.
        if (Options.Current.IgnoreTrueFalseDefines)
        {
            string compactLine = StringExtensions.RemoveWhitespace(line);
            if (compactLine == "#defineTRUE1" || compactLine == "#defineFALSE0")
                return false;
        }

        // definition is everything after "#define "; macroName is its first name and nameLocation
        // its position in definition.
        int defineIndex = StringExtensions.IndexOf(line, "#define ");
        string definition = line.Substring(defineIndex + "#define ".Length).Trim();
        string macroName = Tokens.GetMacroName(definition, 0);
        int nameLocation = StringHelper.IndexOf(definition, macroName, 0, false, true);
        bool handled = false;

        // A '(' right after the name makes this a function-like macro, e.g. "#define SQ(x)
        // ((x)*(x))" gives name SQ, parameter text "x" and body "((x)*(x))".
        if (nameLocation + macroName.Length < definition.Length && StringHelper.CharAt(definition, nameLocation + macroName.Length) == '(')
        {
            int openParenthesis = definition.IndexOf('(');
            int closeParenthesis = Brackets.GetCloseLocation(definition, openParenthesis);
            if (closeParenthesis > -1 && (openParenthesis == nameLocation + macroName.Length || closeParenthesis + 1 < definition.Length))
            {
                // Parameters are trimmed, "..." marks the macro as variadic, and a parameter
                // counts as used when its text appears anywhere in the body as a substring.
                if (Options.Current.ConvertFunctionMacros)
                {
                    string body = definition.Substring(closeParenthesis + 1).Trim();
                    bool isVariadic = false;
                    string parameterText = Brackets.GetInnerText(definition, openParenthesis, closeParenthesis);
                    bool bodyUsesParameter = false;
                    string[] parameters;
                    if (parameterText.Trim().Length > 0)
                    {
                        parameters = StringHelper.SplitTopLevel(parameterText, ',', false);
                        for (int p = 0; p < parameters.Length; p++)
                        {
                            parameters[p] = parameters[p].Trim();
                            if (parameters[p] == "...")
                                isVariadic = true;
                            else if (body.Contains(parameters[p]))
                                bodyUsesParameter = true;
                        }
                    }
                    else
                        parameters = null;

                    // A macro with an empty body is registered so its uses can be expanded to
                    // nothing, and the line is taken back from App.Line.
                    if (body.Length == 0)
                    {
                        if (macroRegistry != null)
                            macroRegistry.AddFunctionLikeMacro(macroName, parameters, body, isVariadic, processOnly, conditionalDepth, afterIncludeGuard);
                        line = App.Line;
                        handled = true;
                    }
                    else if (bodyUsesParameter || parameters == null)
                    {
                        // Words in the body equal to the macro name get the temporary suffix so
                        // expansion does not expand the macro inside itself; the suffix is removed
                        // after expansion in the main loop.
                        body = StringHelper.ReplaceWord(body, macroName, macroName + "TangibleTempFlag_", true, true);
                        if (macroRegistry != null)
                            macroRegistry.AddFunctionLikeMacro(macroName, parameters, body, isVariadic, processOnly, conditionalDepth, afterIncludeGuard);
                        line = App.Line;
                        handled = true;
                    }
                }
                else
                {
                    // With function macro conversion off, the directive is kept unchanged, with an
                    // optional warning.
                    if (Options.Current.WarnOnIgnoredMacros)
                        ConversionWarningLogger.LogUse(ConversionWarning.DefineMacroIgnored_CPlusSource);
                    handled = true;
                }
            }
        }

        // A function-like macro whose body uses none of its parameters is not handled above and
        // falls through to the object-like handling, with its parameter list as part of the value.
        if (handled)
            return true;

        // A bare "#define FLAG" is registered as an object-like macro with an empty value and the
        // line is kept.
        if (definition == macroName)
        {
            if (macroRegistry != null)
                macroRegistry.AddObjectLikeMacro(macroName, "", processOnly, conditionalDepth, false, afterIncludeGuard);
            return true;
        }

        // Constants declared inside a class are private, at file level public, spelled for the
        // target language.
        bool insideClass = classScopes.HasEntries;
        string access;
        if (App.ConvertToVisualBasic)
            access = insideClass ? "Private" : "Public";
        else
            access = insideClass ? "private" : "public";

        // With nothing after the name there is nothing to declare, so the line is kept as is.
        string value = definition.Substring(macroName.Length).Trim();
        string declaration = "";
        if (value.Length <= 0)
            return true;

        bool converted = false;
        string memberDeclaration = "";
        // Typedef names in the value are replaced first, so the kind checks below see target
        // types.
        typedefRegistry.ReplaceTypes(ref value, false, GetCurrentScope(namespaceScopes, classScopes), braceLevel, namespaceScopes.Items, classScopes.Items);

        // A string literal or string expression becomes a string constant, e.g. '#define NAME
        // "abc"' at file level gives 'public const string NAME = "abc";' for C#.
        if (StringHelper.IsStringLiteral(value) || IsStringExpression(ref value))
        {
            converted = true;
            if (insideClass)
                memberDeclaration = BuildMemberConstant((App.TargetIsCSharp || App.TargetIsPython) ? "string" : "String", macroName, value);
            else
                declaration = BuildConstantDeclaration(access, macroName, value, "string", "String", "String");
        }
        else if (StringHelper.IsCharLiteral(value))
        {
            converted = true;
            if (insideClass)
                memberDeclaration = BuildMemberConstant(App.TargetIsVisualBasic ? "Char" : "char", macroName, value);
            else
                declaration = BuildConstantDeclaration(access, macroName, value, "char", "Char", "char");
        }
        else if (Literals.IsTypedLiteral(value))
        {
            converted = true;
            bool isUnsigned;
            // A typed literal gets the target type that TypeMapper gives for its literal type.
            string typeName = TypeMapper.MapType(Literals.GetLiteralType(value, out isUnsigned));
            if (insideClass)
                memberDeclaration = BuildMemberConstant(typeName, macroName, value);
            else
                declaration = BuildConstantDeclaration(access, macroName, value, typeName, typeName, typeName);
        }
        else
        {
            // A value made only of digits, dots, spaces, parentheses and arithmetic operators
            // skips the suffix and cast checks and becomes a double or int constant below, e.g.
            // "(1 + 2)" gives an int.
            bool hasOtherCharacters = StringHelper.ContainsOtherThan(value, "+-*/%() .0123456789");
            bool isDouble = false;
            bool isFloat = false;
            bool isUnsignedLong = false;
            bool isUnsignedInt = false;
            bool isLong = false;
            bool hasLongSuffix = false;

            // Suffix checks run in a fixed order, so "5ULL" matches ULL before UL, U, LL or L;
            // every suffix except F is stripped from the value, e.g. "100UL" becomes an unsigned
            // int with value "100".
            if (hasOtherCharacters)
            {
                isDouble = Literals.IsFloatingPoint(value);
                if (!isDouble)
                {
                    if (StringHelper.EndsWith(value, -1, "F", false, true, false) && !StringHelper.ContainsOtherThan(value.Substring(0, value.Length - 1), "-.0123456789"))
                        isFloat = true;
                    else if (StringHelper.EndsWith(value, -1, "ULL", false, true, false) && !StringHelper.ContainsOtherThan(value.Substring(0, value.Length - 3), "-.0123456789"))
                    {
                        isUnsignedLong = true;
                        value = value.Substring(0, value.Length - 3);
                    }
                    else if ((StringHelper.EndsWith(value, -1, "UL", false, true, false) || StringHelper.EndsWith(value, -1, "LU", false, true, false)) && !StringHelper.ContainsOtherThan(value.Substring(0, value.Length - 2), "-.0123456789"))
                    {
                        isUnsignedInt = true;
                        value = value.Substring(0, value.Length - 2);
                    }
                    else if (StringHelper.EndsWith(value, -1, "U", false, true, false) && !StringHelper.ContainsOtherThan(value.Substring(0, value.Length - 1), "-.0123456789"))
                    {
                        isUnsignedInt = true;
                        value = value.Substring(0, value.Length - 1);
                    }
                    else if (StringHelper.EndsWith(value, -1, "LL", false, true, false) && !StringHelper.ContainsOtherThan(value.Substring(0, value.Length - 2), "-.0123456789"))
                    {
                        isLong = true;
                        value = value.Substring(0, value.Length - 2);
                    }
                    else if (StringHelper.EndsWith(value, -1, "L", false, true, false) && !StringHelper.ContainsOtherThan(value.Substring(0, value.Length - 1), "-.0123456789"))
                    {
                        hasLongSuffix = true;
                        value = value.Substring(0, value.Length - 1);
                    }
                    else if (StringExtensions.StartsWith(value, '('))
                    {
                        if (StringExtensions.StartsWith(value, "(unsigned long long)") && value != "(unsigned long long)")
                        {
                            string castValue = value.Substring("(unsigned long long)".Length);
                            if (!StringHelper.ContainsOtherThan(castValue, "-0123456789"))
                            {
                                isUnsignedLong = true;
                                value = castValue;
                            }
                        }
                        else if (StringExtensions.StartsWith(value, "(unsigned long)") && value != "(unsigned long)")
                        {
                            string castValue = value.Substring("(unsigned long)".Length);
                            if (!StringHelper.ContainsOtherThan(castValue, "-0123456789"))
                            {
                                isUnsignedInt = true;
                                value = castValue;
                            }
                        }
                        else if (StringExtensions.StartsWith(value, "(unsigned)") && value != "(unsigned)")
                        {
                            string castValue = value.Substring("(unsigned)".Length);
                            if (!StringHelper.ContainsOtherThan(castValue, "-0123456789"))
                            {
                                isUnsignedInt = true;
                                value = castValue;
                            }
                        }
                        else if (StringExtensions.StartsWith(value, "(long long)") && value != "(long long)")
                        {
                            string castValue = value.Substring("(long long)".Length);
                            if (!StringHelper.ContainsOtherThan(castValue, "-0123456789"))
                            {
                                isLong = true;
                                value = castValue;
                            }
                        }
                        else if (StringExtensions.StartsWith(value, "(long)") && value != "(long)")
                        {
                            string castValue = value.Substring("(long)".Length);
                            if (!StringHelper.ContainsOtherThan(castValue, "-0123456789"))
                            {
                                hasLongSuffix = true;
                                value = castValue;
                            }
                        }
                    }
                }
            }

            // A value with other characters that matched no suffix or cast, e.g. "(BUF * 2)", is
            // registered as an object-like macro for textual expansion and the directive line is
            // kept.
            if (!isDouble && !isFloat && !isUnsignedLong && !isUnsignedInt && !isLong && !hasLongSuffix && hasOtherCharacters)
            {
                if (macroRegistry != null)
                    macroRegistry.AddObjectLikeMacro(macroName, value, processOnly, conditionalDepth, true, afterIncludeGuard);
                line = App.Line;
            }
            else if (isFloat)
            {
                converted = true;
                if (insideClass)
                    memberDeclaration = BuildMemberConstant(App.TargetIsVisualBasic ? "Single" : "float", macroName, value);
                else
                    declaration = BuildConstantDeclaration(access, macroName, value, "float", "Single", "float");
            }
            else if (isDouble || value.IndexOf('.') > -1)
            {
                converted = true;
                if (insideClass)
                    memberDeclaration = BuildMemberConstant(App.TargetIsVisualBasic ? "Double" : "double", macroName, value);
                else
                    declaration = BuildConstantDeclaration(access, macroName, value, "double", "Double", "double");
            }
            else if (isUnsignedLong)
            {
                converted = true;
                if (insideClass)
                {
                    // Java has no unsigned types, so unsigned long values map to long and unsigned
                    // int values to int there.
                    if (App.TargetIsCSharp || App.TargetIsPython)
                        memberDeclaration = BuildMemberConstant("ulong", macroName, value);
                    else if (App.TargetIsVisualBasic)
                        memberDeclaration = BuildMemberConstant("ULong", macroName, value);
                    else if (App.TargetIsJava)
                        memberDeclaration = BuildMemberConstant("long", macroName, value);
                }
                else
                    declaration = BuildConstantDeclaration(access, macroName, value, "ulong", "ULong", "long");
            }
            else if (isUnsignedInt)
            {
                converted = true;
                if (insideClass)
                {
                    if (App.TargetIsVisualBasic)
                        memberDeclaration = BuildMemberConstant("UInteger", macroName, value);
                    else if (App.TargetIsJava)
                        memberDeclaration = BuildMemberConstant("int", macroName, value);
                    else
                        memberDeclaration = BuildMemberConstant("uint", macroName, value);
                }
                else
                    declaration = BuildConstantDeclaration(access, macroName, value, "uint", "UInteger", "int");
            }
            else if (isLong)
            {
                converted = true;
                if (insideClass)
                    memberDeclaration = BuildMemberConstant(App.TargetIsVisualBasic ? "Long" : "long", macroName, value);
                else
                    declaration = BuildConstantDeclaration(access, macroName, value, "long", "Long", "long");
            }
            else
            {
                converted = true;
                // Anything left is an integer constant after NormalizeIntegerLiteral, e.g.
                // "#define SIZE 64" gives "public static final int SIZE = 64;" for Java.
                value = LineHandler.NormalizeIntegerLiteral(value.Trim());
                if (insideClass)
                    memberDeclaration = BuildMemberConstant(App.TargetIsVisualBasic ? "Integer" : "int", macroName, value);
                else
                    declaration = BuildConstantDeclaration(access, macroName, value, "int", "Integer", "int");
            }
        }

        // A value that produced no constant leaves the directive line in the output.
        if (!converted)
            return true;

        // Inside a class the #define line is replaced by a member constant, indented like the line
        // or by one IndentString when it had no indent.
        if (insideClass && memberDeclaration.Length > 0)
        {
            string indent = StringHelper.GetIndent(line);
            if (indent.Length == 0)
                indent = Formatting.IndentString;
            line = indent + memberDeclaration;
            return true;
        }

        // The trailing comment goes onto the declaration and is cleared, so the main loop does not
        // append it a second time.
        if (lineToNotConvert.Length > 0)
        {
            declaration = declaration + " " + App.TargetCommentMarker + lineToNotConvert;
            lineToNotConvert = "";
        }

        string renamedMacroName;
        // If the macro name has a rename recorded, the declaration uses the new name.
        if (IdentifierRenames.TryGetRenamed(macroName, out renamedMacroName))
            declaration = StringHelper.ReplaceWord(declaration, macroName, renamedMacroName, true, true);

        // When defines are to be conditional symbols, the line becomes "#define NAME" for C# or
        // "#Const NAME = True" otherwise, and the value is discarded.
        if (App.DefinesAsConditionalSymbols)
        {
            if (App.ConvertToCSharp)
                line = StringHelper.GetIndent(line) + "#define " + macroName;
            else
                line = StringHelper.GetIndent(line) + "#Const " + macroName + " = True";
            return true;
        }

        // Otherwise the declaration is stored in MacroConstants under the macro name, and
        // returning false drops the directive line from the output.
        MacroConstants.Add(macroName, declaration, "");
        return false;
    }

    /// <summary>
    /// Builds a file-level constant from the type for the current target, e.g. ("public", "SIZE",
    /// "64", "int", "Integer", "int") gives "public const int SIZE = 64;" for C#, "public Const
    /// SIZE As Integer = 64" for Visual Basic, "public static final int SIZE = 64;" for Java and
    /// "SIZE = 64" for Python; any other target gets an empty string.
    /// </summary>
    private static string BuildConstantDeclaration(string access, string name, string value, string csharpType, string visualBasicType, string javaType)
    {
        if (App.TargetIsCSharp)
            return access + " const " + csharpType + " " + name + " = " + value + ";";
        if (App.TargetIsVisualBasic)
            return access + " Const " + name + " As " + visualBasicType + " = " + value;
        if (App.TargetIsJava)
            return access + " static final " + javaType + " " + name + " = " + value + ";";
        if (App.TargetIsPython)
            return name + " = " + value;
        return "";
    }

    /// <summary>
    /// Whatever the target, the member is written in C++ form, e.g. ("int", "SIZE", "64") gives
    /// "static constexpr int SIZE = 64;".
    /// </summary>
    private static string BuildMemberConstant(string typeName, string name, string value)
    {
        return "static constexpr " + typeName + " " + name + " = " + value + ";";
    }
}
