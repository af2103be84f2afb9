/*
 * Rewrites single VB statements and declarations as C++ text. Each public method takes the current
 * line by ref and edits it in place using string searches, with token and type work handed to
 * helpers such as StringHelper, Brackets, TypeParser, TypeNames and CppTypes. Declaration, catch,
 * loop and parameter conversions record what they declare in Symbols.Current, so later lines can
 * look up types, and they report untranslatable constructs through Notes. The anonymous-type
 * counter and variable list are static and persist across calls until Reset runs. Most scanning
 * loops poll App.CancelRequested and return at once, leaving a line partly converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Concurrent;
using VBToCPlusPlus;

/// <summary>
/// All members are static, so the anonymous-type state and the keyword table are shared by every
/// caller in the process. Callers supply per-conversion context through LineConverter.Context
/// arguments instead of instance fields.
/// </summary>
internal static class CPlusPlus_Support
{
    //Specific Statements

    private const string AnonymousTypePrefix = "AnonymousType";
    /// <summary>
    /// Running count of anonymous classes generated so far; only NextAnonymousTypeName increments
    /// it and only Reset sets it back to zero.
    /// </summary>
    private static int anonymousTypeCount;

    /// <summary>
    /// Names of variables that were assigned an anonymous-type instance by ConvertNewExpressions.
    /// It is a plain list, so a name added twice is stored twice, and lookups are linear and
    /// case-sensitive.
    /// </summary>
    private static readonly List<string> anonymousTypeVariables = new List<string>();
    /// <summary>
    /// Keywords whose parenthesised headers mark a lambda. Both lambda converters scan for Function
    /// occurrences before Sub occurrences.
    /// </summary>
    private static readonly string[] LambdaKeywords = new string[] { VBKeywords.Function, VBKeywords.Sub };
    private static readonly Dictionary<string, string> KeywordReplacements = new Dictionary<string, string>() { { "Nothing", "nullptr" }, { "base", "@base" }, { "Me", "this" }, { "MyBase", "base" }, { "New", "new" }, { "True", "true" }, { "False", "false" }, { "Return", "return" } };

    //------------------------------------------------------------------------------------------------------------------------

    public static string NextAnonymousTypeName
    {
        // Reading the property has a side effect. Each read increments the counter first, so the
        // first read yields "AnonymousType", the second "AnonymousType2" and the third
        // "AnonymousType3"; no name ever ends in 1. Read it once per generated class.
        get
        {
            anonymousTypeCount++;
            return AnonymousTypePrefix + (anonymousTypeCount > 1 ? anonymousTypeCount.ToString() : "");
        }
    }

    /// <summary>
    /// Resets both pieces of shared state, so generated class names start again at "AnonymousType"
    /// and no variable from an earlier conversion is still treated as an anonymous-type instance.
    /// </summary>
    public static void Reset()
    {
        anonymousTypeCount = 0;
        anonymousTypeVariables.Clear();
    }

    /// <summary>
    /// Exact, case-sensitive match against the names collected by AddAnonymousTypeVariable.
    /// </summary>
    public static bool IsAnonymousTypeVariable(string name)
    {
        return anonymousTypeVariables.Contains(name);
    }

    public static void AddAnonymousTypeVariable(string name)
    {
        anonymousTypeVariables.Add(name);
    }

    //Converts the temporary multiline string markers into C++ raw string literals.
    public static void ConvertMultilineStrings(ref string line)
    {
        // Every open marker starts with a double quote, so a line without one cannot contain a
        // marked multiline string.
        if (line.IndexOf('"') == -1)
        {
            return;
        }

        int openTag = -1;
        // Each search resumes one character after the previous open marker. The replacement raw
        // literal starts at that same position with R", so the rewritten text no longer holds the
        // quote-prefixed marker and is not matched again.
        while ((openTag = StringUtil.IndexOfOrdinal(line, "\"TangibleTempMultilineOpenTag", openTag + 1)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            // A missing close marker ends the whole loop, so any later marked strings on the line
            // stay unconverted.
            int closeTag = StringUtil.IndexOfOrdinal(line, "TangibleTempMultilineCloseTag", openTag + "TangibleTempMultilineOpenTag".Length);
            if (closeTag == -1)
            {
                break;
            }

            string delimiter = "";
            // Content begins after the opening quote and the open marker text, and it stops just
            // before the close marker.
            int contentStart = openTag + "\"".Length + "TangibleTempMultilineOpenTag".Length;
            string content = line.Substring(contentStart, closeTag - contentStart);

            //the raw string delimiter must not occur in the content
            while (content.Contains(")" + delimiter + "TangibleTempMultilineDoubleQuote"))
            {
                delimiter += "*";
            }

            // Encoded quotes and line joins are decoded only after the delimiter is chosen. A raw
            // literal needs no escaping, so each line join becomes an actual CRLF inside the
            // literal.
            content = content.Replace("TangibleTempMultilineDoubleQuote", "\"");
            content = content.Replace("TangibleTempMultilineStringLiteralLineJoin", "\r\n");

            // The text to replace runs from the opening quote through the first quote after the
            // close marker. For example, a quote, open marker, "ab", close marker and quote become
            // R"(ab)".
            int closingQuote = line.IndexOf('"', closeTag);
            if (closingQuote == -1)
            {
                break;
            }

            // Length 1 + closingQuote - openTag covers both quotes inclusively.
            line = StringUtil.ReplaceRange(line, openTag, 1 + closingQuote - openTag, "R\"" + delimiter + "(" + content + ")" + delimiter + "\"");
        }
    }

    //Converts CType and DirectCast calls.
    public static void ConvertCasts(ref string line)
    {
        // Both cast forms need a parenthesised argument list, so a line without '(' is left alone.
        if (line.IndexOf('(') == -1)
        {
            return;
        }

        // CType occurrences are all processed before any DirectCast occurrence; both get identical
        // treatment.
        foreach (string castKeyword in new string[] { "CType", "DirectCast" })
        {
            int castPos = -1;
            // Word search, so identifiers that only contain the keyword are not matched; castPos +
            // 1 moves past the current hit.
            while ((castPos = StringHelper.IndexOfWord(line, castKeyword, castPos + 1, true)) > -1)
            {
                if (App.CancelRequested)
                {
                    return;
                }

                // Only a keyword directly followed by '(' is a cast call; the keyword used some
                // other way is skipped.
                if (StringHelper.NextNonSpaceChar(line, castPos + castKeyword.Length) == '(')
                {
                    //remove redundant parentheses around the cast, e.g. (CType(x, T)).Member
                    if (castPos > 0 && StringHelper.PreviousNonSpaceChar(line, castPos - 1) == '(')
                    {
                        int castOpen = line.IndexOf('(', castPos);
                        int castClose = Brackets.MatchingClose(line, castOpen);
                        if (castClose > -1)
                        {
                            int outerOpen = line.LastIndexOf('(', castPos);
                            int outerClose = Brackets.MatchingClose(line, outerOpen);
                            if (outerClose == castClose + 1)
                            {
                                char following = StringHelper.NextNonSpaceChar(line, outerClose + 1);
                                if (following == '.' || following == '[' || following == '(')
                                {
                                    char preceding = StringHelper.PreviousNonSpaceChar(line, outerOpen - 1);
                                    if (!Identifiers.IsIdentifierStart(preceding) && !char.IsDigit(preceding) && preceding != ')' && preceding != '>')
                                    {
                                        // The closing parenthesis is removed first so that
                                        // outerOpen is still a valid index for the second removal.
                                        // castPos then moves back one because a character before
                                        // it was deleted.
                                        line = line.Remove(outerClose, 1);
                                        line = line.Remove(outerOpen, 1);
                                        castPos--;
                                    }
                                }
                            }
                        }
                    }

                    int openPos = line.IndexOf('(', castPos);
                    int closePos = Brackets.MatchingClose(line, openPos);
                    // An unmatched cast, or one that ends the line, stops the scan for this
                    // keyword; the remaining occurrences of that keyword on the line are not
                    // visited.
                    if (closePos == -1 || closePos == line.Length - 1)
                    {
                        break;
                    }

                    int afterCast = closePos + 1;
                    string arguments = Brackets.InnerText(line, openPos, closePos);
                    if (arguments.Length != 0)
                    {
                        // Only calls with exactly two top-level arguments (expression, type) are
                        // converted; other argument counts are skipped.
                        string[] castArguments = StringHelper.SplitOutsideGroups(arguments, ',', false);
                        if (castArguments.Length == 2)
                        {
                            string typeName, generics, arraySuffix;
                            // Square brackets in the target type are turned back into round ones
                            // before the type is split, so SplitType gets VB array syntax, for
                            // example "Integer[]" becomes "Integer()".
                            TypeParser.SplitType(StringHelper.ReplaceText(StringHelper.ReplaceText(castArguments[1].Trim(), "[", "(", true, false, true), "]", ")", true, false, true), out typeName, out generics, out arraySuffix);
                            DeclarationSupport.NormalizeTypeSuffixes(ref generics, ref arraySuffix);
                            string cppTypeName = TypeNames.ConvertTypeName(typeName);
                            // ConversionCall.Apply rewrites the span from castPos to afterCast and
                            // updates both positions by ref. The next search therefore continues
                            // from the rewritten cast.
                            ConversionCall.Apply(new ConversionCall(typeName, cppTypeName, generics, arraySuffix, false, false, false, false, new TypeDescriptor(), false, false), ref line, ref castPos, ref afterCast, null, -1, null);
                        }
                    }
                }
            }
        }
    }

    public static void ConvertDocCommentMarkers(ref string line)
    {
        // Turns VB triple-apostrophe documentation markers into C++ /// comment markers.
        line = StringHelper.ReplaceText(line, "'''", "///", false, false, true);
    }

    //Converts a generic parameter list "(Of T As Constraint, ...)" into a template parameter list.
    public static void ConvertGenericParameters(ref string header, out string templateParameters, out string constraints)
    {
        // Both outputs stay empty on every early return, so callers can test their length.
        templateParameters = "";
        constraints = "";

        int ofPos = StringHelper.IndexOfOutsideStrings(header, "(Of", 0, false, true);
        if (ofPos == -1)
        {
            return;
        }

        // The "(Of" must be the first parenthesis in the header. In "Sub M(x As List(Of T))" the
        // first '(' opens the parameter list, so that generic belongs to a parameter type and the
        // method returns.
        if (ofPos > header.IndexOf('('))
        {
            return;
        }

        int closePos = Brackets.MatchingClose(header, ofPos);
        if (closePos == -1)
        {
            return;
        }

        // The group contents still start with "Of ", which is stripped before the list is split at
        // top-level commas.
        foreach (string parameter in StringHelper.SplitOutsideGroups(StringHelper.ReplaceText(Brackets.GroupContents(header, ofPos), "Of ", "", false, false, true), ',', false))
        {
            string name = parameter.Trim();
            int asPos = StringHelper.IndexOfWord(name, VBKeywords.As, 0, true);
            if (asPos > -1)
            {
                // asPos + 2 skips the two letters of "As"; the rest of the parameter is its
                // constraint.
                string constraint = name.Substring(asPos + 2).Trim();
                // A multi-constraint list "{Class, New}" loses its first and last character, which
                // assumes the closing brace is the last character.
                if (StringUtil.StartsWithChar(constraint, '{'))
                {
                    constraint = constraint.Substring(1, constraint.Length - 2);
                }

                name = name.Substring(0, asPos).Trim();
                // Generic arguments inside a constraint, such as IComparable(Of T), are converted
                // in place to angle-bracket form.
                if (StringHelper.IndexOfOutsideStrings(constraint, "(Of ", 0, false, true) > -1)
                {
                    string cppGenerics, symbolGenerics;
                    ConvertGenericArguments(ref constraint, out cppGenerics, out symbolGenerics, false, -1, -1);
                }

                // Constraints are gathered as " where Name: Constraint" fragments, each with a
                // leading space, for the caller to place.
                constraints = constraints + " where " + name + ": " + constraint;
            }

            // Variance modifiers have no template equivalent, so In and Out are dropped after a
            // note is recorded.
            if (StringHelper.StartsWithAt(name, 0, "Out ", false, false, true) || StringHelper.StartsWithAt(name, 0, "In ", false, false, true))
            {
                Notes.Add(ConversionNote.GenericCovarianceContravariance);
                int spacePos = name.IndexOf(' ');
                name = name.Substring(spacePos + 1);
            }

            if (templateParameters.Length == 0)
            {
                templateParameters = "typename " + name;
            }
            else
            {
                templateParameters = templateParameters + ", typename " + name;
            }
        }

        // Example: header "Class Box(Of T As IComparable, Out U)" ends as "Class Box", with
        // templateParameters "<typename T, typename U>" and constraints " where T: IComparable".
        templateParameters = "<" + templateParameters + ">";
        // Removes the whole "(Of ...)" group, including both parentheses, from the header.
        header = header.Remove(ofPos, 1 + closePos - ofPos);
    }

    //Converts an Imports statement.
    public static void ConvertImports(ref string line, out bool removeLine, out string importedName, Dictionary<string, string> namespaceAliases, Dictionary<string, string> typeAliases, Dictionary<string, string> unconvertedAliases, out string newAlias, out bool importsType, out string additionalLine)
    {
        // Outputs get defaults up front, because most branches below return early.
        removeLine = false;
        newAlias = "";
        importsType = false;
        additionalLine = "";

        line = line.Trim();
        // The Imports keyword is rewritten first. Every later substring offset assumes the "using"
        // prefix.
        line = StringHelper.ReplaceText(line, "Imports ", "using ", false, false, true);

        // An '=' marks an alias import. "Imports A = B.C" gives alias "A" and importedName "B.C",
        // and Substring("using".Length + 1) skips the word and its space.
        int equalsPos = line.IndexOf('=');
        bool isAlias = equalsPos > -1;
        string alias;
        if (isAlias)
        {
            importedName = line.Substring(equalsPos + 1).Trim();
            alias = line.Substring(0, equalsPos).Trim().Substring("using".Length + 1).Trim();
        }
        else
        {
            importedName = line.Substring("using".Length).Trim();
            alias = "";
        }

        // An import of the VisualBasic namespace itself is dropped. An alias for it is still
        // recorded as a namespace alias so that qualified uses can be resolved.
        if (StringHelper.EndsWithAt(line, -1, "MICROSOFT.VISUALBASIC", false, true, false))
        {
            removeLine = true;
            if (isAlias && !namespaceAliases.ContainsKey(alias))
            {
                namespaceAliases.Add(alias, importedName);
                newAlias = alias;
            }
            return;
        }

        // Any other VisualBasic sub-namespace is dropped here, except the Compatibility and
        // Compatibility.VB6 namespaces, which go on to normal resolution.
        if (StringHelper.IndexOfOutsideStrings(line, "MICROSOFT.VISUALBASIC", 0, false, false) > -1 && !StringHelper.EndsWithAt(line, -1, "MICROSOFT.VISUALBASIC.COMPATIBILITY", false, false, false) && !StringHelper.EndsWithAt(line, -1, "MICROSOFT.VISUALBASIC.COMPATIBILITY.VB6", false, false, false))
        {
            if (StringHelper.EndsWithAt(line, -1, "MICROSOFT.VISUALBASIC", false, false, false))
            {
                removeLine = true;
                return;
            }

            removeLine = true;
            // ApplicationServices, Devices, FileIO and Logging are dropped silently. For the other
            // sub-namespaces an alias is recorded as unconverted, and importing ControlChars or
            // FileIO.FileSystem switches on the matching runtime helper members.
            if (!StringHelper.EndsWithAt(line, -1, "MICROSOFT.VISUALBASIC.APPLICATIONSERVICES", false, false, false) && !StringHelper.EndsWithAt(line, -1, "MICROSOFT.VISUALBASIC.DEVICES", false, false, false) && !StringHelper.EndsWithAt(line, -1, "MICROSOFT.VISUALBASIC.FILEIO", false, false, false) && !StringHelper.EndsWithAt(line, -1, "MICROSOFT.VISUALBASIC.LOGGING", false, false, false))
            {
                if (isAlias && !typeAliases.ContainsKey(alias))
                {
                    unconvertedAliases.Add(alias, importedName);
                    newAlias = alias;
                }

                if (StringHelper.EndsWithAt(line, -1, "Microsoft.VisualBasic.ControlChars", false, false, false))
                {
                    RuntimeMembers.UseControlChars();
                    return;
                }

                if (StringHelper.EndsWithAt(line, -1, "Microsoft.VisualBasic.FileIO.FileSystem", false, false, false))
                {
                    RuntimeMembers.UseFileSystem();
                }
                return;
            }
        }

        // The name as written is kept, because resolution may rewrite importedName and the
        // plain-namespace branch below substitutes one for the other.
        string originalName = importedName;
        bool isFrameworkNamespace, isNamespace;
        string containingNamespace;
        // Resolution can change importedName and reports whether it names a framework namespace, a
        // namespace, or a type together with its containing namespace.
        ImportResolver.Resolve(ref importedName, isAlias, out isFrameworkNamespace, out isNamespace, out importsType, out containingNamespace);

        if (importsType)
        {
            // An aliased type becomes a C++ type alias unless mapping changed its name or it lives
            // under System. or Microsoft. Such aliases are recorded as unconverted and the line is
            // dropped.
            if (isAlias)
            {
                string unmappedName = importedName;
                TypeMapper.MapQualifiedName(ref importedName, false);
                if (unmappedName != importedName || StringUtil.StartsWithOrdinal(importedName, "System.") || StringUtil.StartsWithOrdinal(importedName, "Microsoft."))
                {
                    if (!unconvertedAliases.ContainsKey(alias))
                    {
                        unconvertedAliases.Add(alias, importedName);
                    }
                    removeLine = true;
                    return;
                }

                if (!typeAliases.ContainsKey(alias))
                {
                    typeAliases.Add(alias, importedName);
                    newAlias = alias;
                }

                // Example: "Imports L = MyLib.Widget" becomes "using L = MyLib::Widget".
                line = StringHelper.LeadingWhitespace(line) + "using " + alias + " = " + importedName.Replace(".", "::");
            }
            else
            {
                // C++ cannot import a single type without an alias. Unless the standard-library
                // table handles the import, the original source line is commented out, and for a
                // non-framework type a "using namespace" for its containing namespace is returned
                // through additionalLine.
                if (!StdLibrary.HandlesImport(line))
                {
                    if (!isFrameworkNamespace && containingNamespace.Length > 0)
                    {
                        additionalLine = StringHelper.LeadingWhitespace(line) + "using namespace " + containingNamespace.Replace(".", "::") + ";";
                    }

                    // The comment is built from App.OriginalLine with "::" turned back into '.',
                    // and the method returns before the final '.'-to-'::' pass, so the comment
                    // keeps VB notation.
                    line = Comments.CommentOut(App.OriginalLine.TrimEnd(';').Replace("::", "."));
                    Notes.Add(ConversionNote.NoEquivalentToNonAliasedImportingOfType);
                }
                return;
            }
        }
        else if (isAlias)
        {
            if (isNamespace)
            {
                // Framework namespace aliases are only recorded as unconverted and the line is
                // dropped; a user namespace alias becomes a C++ namespace alias such as "namespace
                // A = B::C".
                if (StringUtil.StartsWithOrdinal(importedName, "System.") || StringUtil.StartsWithOrdinal(importedName, "Microsoft."))
                {
                    if (!unconvertedAliases.ContainsKey(alias))
                    {
                        unconvertedAliases.Add(alias, importedName);
                    }
                    removeLine = true;
                    return;
                }

                if (!namespaceAliases.ContainsKey(alias))
                {
                    namespaceAliases.Add(alias, importedName);
                    newAlias = alias;
                }

                line = StringHelper.LeadingWhitespace(line) + "namespace " + alias + " = " + importedName.Replace(".", "::");
            }
            else
            {
                // An alias that resolves to neither a type nor a namespace is recorded, noted and
                // commented out rather than guessed.
                if (!unconvertedAliases.ContainsKey(alias))
                {
                    unconvertedAliases.Add(alias, importedName);
                }

                Notes.Add(ConversionNote.CouldNotConfirmAliasAsNamespaceOrType);
                line = Comments.CommentOut(line);
            }
        }
        else if (isFrameworkNamespace)
        {
            removeLine = true;
        }
        else if (StringHelper.EndsWithAt(line, -1, "MICROSOFT.VISUALBASIC.COMPATIBILITY", false, false, false))
        {
            removeLine = true;
        }
        else
        {
            // A user namespace import gets its resolved name and becomes "using namespace X", with
            // dots turned into '::' below.
            line = StringHelper.ReplaceText(line, originalName, importedName, false, false, true);
            line = StringHelper.ReplaceText(line, "using ", "using namespace ", false, false, true);
        }

        // Runs for every branch that falls through; on the alias forms above it changes nothing
        // further.
        line = line.Replace(".", "::");
    }

    //Replaces a Using block header by a scope containing the converted resource declarations.
    public static void ConvertUsingBlock(ref string line, out string blockStart, out string blockEnd)
    {
        // blockEnd is always empty here. blockStart gets a CRLF, the original indentation and '{',
        // then each converted resource declaration indented one more unit. The line itself keeps
        // its Using keyword and loses only the resource text.
        blockEnd = "";
        string indent = StringHelper.LeadingWhitespace(line);
        Notes.Add(ConversionNote.UsingBlockReplaced);
        blockStart = "\r\n" + indent + "{";

        int usingPos = StringHelper.IndexOfWord(line, VBKeywords.Using, 0, true);
        string resources = line.Substring(usingPos + VBKeywords.Using.Length).Trim();
        line = StringHelper.ReplaceText(line, resources, "", false, false, true);

        // Resources are split at top-level commas. A resource is either a bare variable (nothing
        // emitted), an assignment to an existing name, or a new declaration that is prefixed with
        // Dim before conversion.
        foreach (string resourceText in StringHelper.SplitOutsideGroups(resources, ',', false))
        {
            string resource = resourceText.Trim();
            string variableName = "";
            string qualifiedName = Identifiers.QualifiedWordAt(resource, 0);
            if (resource == qualifiedName)
            {
                variableName = qualifiedName;
            }
            else if (StringUtil.StartsWithOrdinal(StringUtil.RemoveSpaces(resource), qualifiedName + "="))
            {
                variableName = qualifiedName;
                CppTypes.RegisterUsingVariable(variableName);
                // Each resource goes back through LineConverter.ConvertLine, which can return
                // several lines; each one is appended to blockStart on its own line.
                foreach (string convertedLine in StringHelper.SplitLines(LineConverter.ConvertLine(indent + resource, true, null, false)))
                {
                    blockStart = blockStart + "\r\n" + Indentation.Unit + convertedLine;
                }
            }
            else
            {
                variableName = Identifiers.WordAt(resource, 0);
                string declaration = indent + VBKeywords.Dim + " " + resource;
                // The resource variable is registered with CppTypes before conversion, so the
                // recursive ConvertLine call already knows it is a Using resource.
                CppTypes.RegisterUsingVariable(variableName);
                foreach (string convertedLine in StringHelper.SplitLines(LineConverter.ConvertLine(declaration, true, null, false)))
                {
                    blockStart = blockStart + "\r\n" + Indentation.Unit + convertedLine;
                }
            }
        }
    }

    //Converts "TypeOf x Is T" comparisons and GetType calls.
    public static void ConvertTypeOf(ref string line)
    {
        int typeOfPos = -1;
        // The length guard keeps typeOfPos + 1 from running past the end after a rewrite has
        // shortened the line.
        while (line.Length > typeOfPos + 1 && (typeOfPos = StringHelper.IndexOfWord(line, VBKeywords.TypeOf, typeOfPos + 1, true)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            // An occurrence preceded by '.' is a member named TypeOf, not the operator, and is
            // skipped.
            if (typeOfPos <= 0 || line[typeOfPos - 1] != '.')
            {
                int searchStart;
                int expressionStart = typeOfPos + VBKeywords.TypeOf.Length;
                // For "TypeOf (expr) ...", the operator search starts after the matching ')' so
                // that comparisons inside the parentheses are ignored. An unmatched parenthesis
                // skips this occurrence.
                if (StringHelper.NextNonSpaceChar(line, expressionStart) == '(')
                {
                    int openPos = StringHelper.IndexOfOutsideStrings(line, '(', expressionStart);
                    int closePos = Brackets.MatchingClose(line, openPos);
                    if (closePos == -1)
                    {
                        continue;
                    }
                    searchStart = closePos;
                }
                else
                {
                    searchStart = typeOfPos;
                }

                int equalsPos = StringHelper.IndexOfOutsideStrings(line, "==", searchStart, false, true);
                int notEqualsPos = StringHelper.IndexOfOutsideStrings(line, "!=", searchStart, false, true);
                int operatorPos;
                // Whichever of == or != comes first after the expression is taken as the type test
                // operator. With neither present, operatorPos stays -1 and the occurrence is left
                // unchanged.
                if (equalsPos > -1 && (notEqualsPos == -1 || equalsPos < notEqualsPos))
                {
                    operatorPos = equalsPos;
                }
                else if (notEqualsPos > -1 && (equalsPos == -1 || notEqualsPos < equalsPos))
                {
                    operatorPos = notEqualsPos;
                    // For the != form a helper rewrites the line and moves typeOfPos and
                    // operatorPos, so expressionStart is recomputed from the updated position.
                    StatementHelper.PrepareNotEqualsTypeOf(ref line, ref typeOfPos, ref operatorPos);
                    expressionStart = typeOfPos + VBKeywords.TypeOf.Length;
                }
                else
                {
                    operatorPos = -1;
                }

                if (operatorPos > -1)
                {
                    // The tested expression is the text between TypeOf and the operator; the type
                    // is the expression after the operator.
                    string expression = line.Substring(expressionStart, operatorPos - expressionStart).Trim();
                    string typeName = TypeParser.ExpressionAfter(line, operatorPos + 1, ExpressionOptions.None).Trim();
                    string cppType = CppTypes.ToCppType(typeName);
                    // Normalises "x==T" to "x == T", because the replacement patterns below search
                    // for the spaced form.
                    line = StringHelper.ReplaceText(line, expression + "==" + typeName, expression + " == " + typeName, true, false, true);

                    string variableType = Symbols.Current.GetVariableType(expression);
                    string castKind;
                    // Cast kind: structures, enumerations and (when Object is not mapped to
                    // std::any) Object variables get static_cast. std::any variables get a type()
                    // comparison instead. Everything else, including variables with no recorded
                    // type, gets dynamic_cast.
                    if (variableType.Length > 0)
                    {
                        if (TypeContext.Current.IsStructure(variableType) || TypeContext.Current.IsEnumeration(variableType))
                        {
                            castKind = "static_cast";
                        }
                        else if (!Options.Conversion.ObjectAsStdAny && Types.KindOf(variableType) == TypeKind.Object)
                        {
                            castKind = "static_cast";
                        }
                        else
                        {
                            // A std::any variable is compared through its stored type. "TypeOf o
                            // == Foo" becomes "o.type() == typeid(Foo)", or
                            // typeid(std::shared_ptr<Foo>) with smart pointers. These forms use
                            // the VB type name rather than cppType.
                            if (Options.Conversion.ObjectAsStdAny && Types.KindOf(variableType) == TypeKind.Object)
                            {
                                if (Options.Conversion.UseSmartPointers)
                                {
                                    line = StringHelper.ReplaceText(line, VBKeywords.TypeOf + " " + expression + " == " + typeName, expression + ".type() == typeid(std::shared_ptr<" + typeName + ">)", false, false, true);
                                    continue;
                                }

                                line = StringHelper.ReplaceText(line, VBKeywords.TypeOf + " " + expression + " == " + typeName, expression + ".type() == typeid(" + typeName + ")", false, false, true);
                                continue;
                            }
                            castKind = "dynamic_cast";
                        }
                    }
                    else
                    {
                        castKind = "dynamic_cast";
                    }

                    // Example: for an unrecorded variable, "TypeOf shape == Circle" becomes
                    // "dynamic_cast<C>(shape) != nullptr", where C is what CppTypes.ToCppType
                    // returns for Circle.
                    line = StringHelper.ReplaceText(line, VBKeywords.TypeOf + " " + expression + " == " + typeName, castKind + "<" + cppType + ">(" + expression + ") != nullptr", false, false, true);
                }
            }
        }

        int getTypePos = -1;
        // The second pass handles GetType(T). Only structures and enumerations become typeid(T);
        // any other type keeps its GetType text and only a note is recorded.
        while ((getTypePos = StringHelper.IndexOfWord(line, "GetType(", getTypePos + 1, true)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            int openPos = line.IndexOf('(', getTypePos);
            int closePos = Brackets.MatchingClose(line, openPos);
            if (closePos > -1)
            {
                string typeName = Brackets.InnerText(line, openPos, closePos);
                if (TypeContext.Current.IsStructure(typeName) || TypeContext.Current.IsEnumeration(typeName))
                {
                    // Only the keyword is replaced, so the parentheses and type name stay in
                    // place.
                    line = StringUtil.ReplaceRange(line, getTypePos, "GetType".Length, "typeid");
                }
                else
                {
                    Notes.Add(ConversionNote.NoEquivalentToGetType);
                }
            }
        }
    }

    public static void ConvertTryCast(ref string line)
    {
        int tryCastPos = -1;
        while ((tryCastPos = StringHelper.IndexOfWord(line, "TryCast(", tryCastPos + 1, true)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            // The search matched "TryCast(", so this offset lands on its opening parenthesis.
            int openPos = tryCastPos + "TryCast".Length;
            string[] arguments = StringHelper.SplitOutsideGroups(Brackets.GroupContents(line, openPos), ',', false);
            // A TryCast without exactly two top-level arguments ends the method, so later TryCast
            // calls on the same line are not converted.
            if (arguments.Length != 2)
            {
                return;
            }

            int closePos = Brackets.MatchingClose(line, openPos);
            string cppType = CppTypes.ToCppType(arguments[1].Trim());
            string expression = arguments[0].Trim();
            string castKind = "dynamic_cast";
            string cast = castKind + "<" + cppType + ">(" + expression + ")";
            // Replaces the whole call through its closing parenthesis. "TryCast(o, Foo)" becomes
            // dynamic_cast<C>(o), with C from CppTypes.ToCppType.
            line = StringUtil.ReplaceRange(line, tryCastPos, 1 + closePos - tryCastPos, cast);
        }
    }

    /// <summary>
    /// Replaces the inclusive range start..end with static_cast&lt;T&gt;(expression). The result is
    /// wrapped in an extra pair of parentheses unless the range ends the line or the next non-space
    /// character is ',', ')', ']', '[', '=' or '!'.
    /// </summary>
    public static void ReplaceWithStaticCast(ref string line, string typeName, string expression, int start, int end)
    {
        string cppType = CppTypes.ToCppType(typeName);
        bool needsParentheses = true;
        string cast;
        if (end == line.Length - 1)
        {
            needsParentheses = false;
        }
        else
        {
            char following = StringHelper.NextNonSpaceChar(line, end + 1);
            if (following == ',' || following == ')' || following == ']' || following == '[' || following == '=' || following == '!')
            {
                needsParentheses = false;
            }
        }

        cast = "";
        if (needsParentheses)
        {
            cast = "(";
        }

        cast = cast + "static_cast<" + cppType + ">";
        cast = cast + "(" + expression + ")";
        if (needsParentheses)
        {
            cast += ")";
        }

        // end - start + 1 makes the replaced span include the character at end.
        line = StringUtil.ReplaceRange(line, start, end - start + 1, cast);
    }

    //Converts a Catch statement, e.g. "Catch ex As Exception" to "catch (const Exception &ex)".
    public static void ConvertCatch(ref string line, LineConverter.Context context)
    {
        // A bare Catch becomes the catch-all form; this check runs before any When filter is
        // removed.
        if (line.Trim() == VBKeywords.Catch)
        {
            line = StringHelper.ReplaceText(line, VBKeywords.Catch, "catch(...)", false, false, true);
            return;
        }

        int catchPos = StringHelper.IndexOfWord(line, VBKeywords.Catch, 0, true);
        // A When filter is cut off, noted, and later appended after a comment marker so its text
        // survives. "Catch When x > 0" reduces to "Catch", finds no variable and ends as "catch"
        // followed by the commented filter.
        int whenPos = StringHelper.IndexOfOutsideStrings(line, " When ", 0, false, true);
        string catchFilter = "";
        bool hasFilter = false;

        if (whenPos > -1)
        {
            catchFilter = line.Substring(whenPos);
            hasFilter = true;
            line = line.Substring(0, whenPos);
            Notes.Add(ConversionNote.CatchFilter);
        }

        string variable = "";
        string cppType = "";
        string cppGenerics = "";
        string arraySuffix = "";
        int asPos = StringHelper.IndexOfWord(line, VBKeywords.As, catchPos, true);
        // The variable name starts one character after the Catch keyword, assuming a single
        // separating space.
        int nameStart = catchPos + VBKeywords.Catch.Length + 1;
        string typeName = "";
        string replacement;

        // With As, the declared type gives the C++ name and generic suffix. Without As, the
        // variable's type is looked up in the enclosing scope's declarations, the first match
        // wins, and "Object" is used when none matches.
        if (asPos > -1)
        {
            string declaredType;
            Declarations.SplitNameAndType(line.Substring(nameStart).Trim(), out variable, out declaredType);
            string name, generics, array;
            TypeParser.SplitType(declaredType, out name, out generics, out array);
            typeName = name;
            cppType = TypeNames.ConvertTypeName(name);
            cppGenerics = Generics.Normalize(generics);
        }
        else if (line.Trim().Length > VBKeywords.Catch.Length)
        {
            variable = line.Substring(nameStart).Trim();
            bool found = false;
            for (int i = 0; i < context.Scope.Declarations.Count; i++)
            {
                string foundType, foundGenerics, foundArray;
                if (context.Scope.Declarations[i].TryGetType(variable, out foundType, out foundGenerics, out foundArray))
                {
                    cppType = foundType;
                    cppGenerics = foundGenerics;
                    arraySuffix = foundArray;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                cppType = "Object";
            }
            typeName = cppType;
        }

        if (variable.Length > 0)
        {
            // Example: "Catch ex As IOException" becomes "catch (const IOException&ex)", with the
            // reference spacing chosen by FormatIndirection. The variable is registered in the
            // current method scope and an include is added for its type.
            string reference = CppTypes.FormatIndirection("&");
            replacement = "catch (const " + cppType + cppGenerics + reference + variable + ")";
            Includes.AddFor(ref line, cppType, context.IncludeSet, "");
            Symbols.Current.AddVariable(variable, context.Method.ScopeId, cppType, typeName, cppGenerics, arraySuffix, false, false, false, false, false, false, false, false, false, false);
        }
        else
        {
            replacement = "catch";
        }

        // Everything from the Catch keyword to the end of the (filter-free) line is replaced.
        line = StringUtil.ReplaceRange(line, catchPos, line.Length - catchPos, replacement);

        if (hasFilter)
        {
            line = line + " " + Comments.Marker + catchFilter;
        }

        // The '.'-to-'::' pass also covers the appended filter comment.
        line = line.Replace(".", "::");
    }

    //Converts a local variable declaration (Dim, Static or Const).
    public static void ConvertLocalDeclaration(ref string line, LineConverter.Context context, out string variableName, List<string> lines, int lineIndex, out string arraySpecifier)
    {
        arraySpecifier = "";
        // Converts one local declaration in stages: strip a null initializer, expand "As New",
        // pull out generics, analyse the initializer, derive the type and default value, and
        // finally replace Dim/Static/Const with the C++ type prefix. Each stage recomputes
        // positions because the previous one edited the line.
        variableName = Declarations.GetDeclaredName(line);
        bool isConst = StringHelper.StartsWithAt(line, 0, VBKeywords.Const, true, false, true);
        bool wasNullInitialized = false;
        // An initializer of exactly nullptr (the only '=' on the line) is removed and remembered,
        // so a type-appropriate default can be written later instead.
        if (StringUtil.EndsWithOrdinal(line, "= nullptr") && line.IndexOf('=') == line.LastIndexOf('='))
        {
            line = line.Replace("= nullptr", "").TrimEnd(' ');
            wasNullInitialized = true;
        }

        int equalsPos = line.IndexOf('=');
        int typeStart = 0;
        int asPos = StringHelper.IndexOfOutsideStrings(line, " As ", 0, false, true);
        // An " As " after the first '=' belongs to the initializer, for example a lambda
        // parameter, so it does not mark a declared type.
        if (equalsPos > -1 && asPos > equalsPos)
        {
            asPos = -1;
        }

        // The "As New" form is rewritten by a helper and equalsPos is recomputed because the line
        // has changed.
        if (asPos > 0 && asPos == StringHelper.IndexOfOutsideStrings(line, " As new ", 0, false, true))
        {
            StatementHelper.ExpandAsNew(ref line, asPos + 1);
            equalsPos = line.IndexOf('=');
        }

        // Initialisation with a plain new Object, with or without parentheses or the System
        // prefix, is replaced by "= nullptr".
        if (StringUtil.EndsWithOrdinal(line, "new Object()") || StringUtil.EndsWithOrdinal(line, "new Object") || StringUtil.EndsWithOrdinal(line, "new System.Object()") || StringUtil.EndsWithOrdinal(line, "new System.Object"))
        {
            int lastEquals = line.LastIndexOf('=');
            if (lastEquals > -1)
            {
                line = line.Substring(0, lastEquals).TrimEnd() + " = nullptr";
            }
        }

        string cppGenerics, symbolGenerics;
        // Generic arguments up to the '=' are removed from the text but kept in cppGenerics and
        // symbolGenerics, so the type name is bare and the C++ generic suffix can be attached to
        // the type prefix later.
        bool hasGenerics = ConvertGenericArguments(ref line, out cppGenerics, out symbolGenerics, true, 0, equalsPos);
        if (hasGenerics)
        {
            equalsPos = line.IndexOf('=');
        }

        bool useAuto = false;
        string declaredType = "";
        string inferredType = "";
        string typeName = "";
        bool isObjectInitializer = false;
        bool isArray = false;
        bool isPointerArray = false;
        bool isArrayInitializer = false;
        bool hasTrailingInitializer = false;
        string trailingInitializer = "";
        string initializer = "";
        // equalsPos must be greater than 0; an '=' at index 0 does not count as an initializer.
        bool hasInitializer = equalsPos > 0;
        if (hasInitializer)
        {
            initializer = line.Substring(equalsPos + 1).Trim();
            // ProcessInitializer can move the initializer into trailingInitializer and clear
            // hasInitializer, so array and trailing forms continue through the block below.
            ProcessInitializer(ref line, false, isConst, initializer, ref hasInitializer, ref equalsPos, ref isObjectInitializer, ref isArrayInitializer, ref isArray, ref hasTrailingInitializer, ref trailingInitializer, ref arraySpecifier, ref asPos, ref typeStart, ref typeName, ref declaredType, ref useAuto, ref inferredType, ref cppGenerics, ref symbolGenerics, ref hasGenerics);
        }

        if (!hasInitializer)
        {
            int parenPos = line.IndexOf('(');
            // With no initializer, any '(' is taken as array bounds.
            isArray = parenPos > -1;
            if (isArray)
            {
                // "Dim a(10)" with no As clause gets " As Object" appended, following the VB
                // default element type, as long as the bounds close at the end of the line right
                // after an identifier.
                if (asPos == -1 && !hasTrailingInitializer && Brackets.MatchingRoundClose(line, parenPos) == line.Length - 1 && parenPos - 1 > 0 && Identifiers.IsIdentifierChar(StringHelper.PreviousNonSpaceChar(line, parenPos - 1)))
                {
                    line = line + " As Object";
                }

                string nameWithBounds = Declarations.GetDeclaredNameWithBounds(line);
                string bounds;
                StatementHelper.ExtractArrayBounds(ref line, out bounds, "");
                // Bounds containing brackets, a ')' (jagged), a space or a comma
                // (multi-dimensional) go through ProcessArrayDeclaration; simple bounds are used
                // as the array specifier as they are.
                if (StringHelper.ContainsAnyOf(bounds, "[]) ,"))
                {
                    StatementHelper.ProcessArrayDeclaration(line, cppGenerics, bounds, nameWithBounds, out arraySpecifier, out trailingInitializer, out hasTrailingInitializer, out isArrayInitializer);
                }
                else
                {
                    arraySpecifier = bounds;
                }
            }

            // As is searched again because removing the bounds moved it. typeStart is the index
            // just after " As ".
            asPos = StringHelper.IndexOfOutsideStrings(line, " " + VBKeywords.As + " ", 0, false, true);
            if (asPos > 0)
            {
                typeStart = asPos + 2 + VBKeywords.As.Length;
                typeName = line.Substring(typeStart).Trim();
                declaredType = typeName;
            }
            else
            {
                // Without an As clause the type defaults to Object, unless a trailing initializer
                // lets the type be inferred. Inferred generics arrive in either "(Of" or '<' form;
                // the '<' form is turned back into VB syntax so ConvertGenericArguments can handle
                // both.
                typeName = "Object";
                if (hasTrailingInitializer)
                {
                    string fullLine = line + trailingInitializer;
                    int fullEquals = fullLine.IndexOf('=');
                    string inferredGenerics, inferredArray;
                    if (fullEquals > -1 && Types.TryInferType(fullLine.Substring(fullEquals + 1).Trim(), out inferredType, out inferredGenerics, out inferredArray, false, true))
                    {
                        typeName = inferredType;
                        if (inferredGenerics.Length > 0)
                        {
                            string genericsText = "";
                            if (StringUtil.StartsWithOrdinal(inferredGenerics, "(Of "))
                            {
                                genericsText = inferredGenerics;
                            }
                            else if (StringUtil.StartsWithChar(inferredGenerics, '<'))
                            {
                                genericsText = Generics.ToVBSyntax(inferredGenerics);
                            }

                            ConvertGenericArguments(ref genericsText, out cppGenerics, out symbolGenerics, false, -1, -1);
                            hasGenerics = true;
                        }

                        if (inferredArray.Length > 0)
                        {
                            arraySpecifier = TypeParser.ToArraySpecifier(inferredArray);
                            isArray = true;
                        }
                    }
                }
            }
        }

        string cppTypeName = TypeNames.ConvertTypeName(typeName);
        string symbolType, symbolCppType;
        // Symbols record the inferred type when there is one, while the declaration text is built
        // from typeName.
        if (inferredType.Length > 0)
        {
            symbolType = inferredType;
            symbolCppType = TypeNames.ConvertTypeName(inferredType);
        }
        else
        {
            symbolType = typeName;
            symbolCppType = cppTypeName;
        }

        // With LockToMutex, an Object local used as a lock target becomes a std::mutex. The method
        // returns here, before any symbol is registered.
        if (arraySpecifier.Length == 0 && cppGenerics.Length == 0 && Options.Conversion.LockToMutex && Types.KindOf(symbolCppType) == TypeKind.Object && CppTypes.IsLockTarget(variableName))
        {
            line = StringHelper.LeadingWhitespace(line) + "std::mutex " + variableName;
            return;
        }

        if (hasInitializer)
        {
            line = StringHelper.ReplaceText(line, "new " + typeName, "new " + typeName, false, false, false);
        }

        string defaultValue = "";
        // Default rules: an array initialised to null becomes nullptr unless arrays are vectors; a
        // non-array initialised to null, or a non-array with no initializer at all, gets the
        // type's default; an uninitialised array gets nullptr unless it has an array initializer
        // or arrays are vectors.
        if (wasNullInitialized)
        {
            if (isArray)
            {
                if (!Options.Conversion.ArraysAsVectors)
                {
                    defaultValue = "nullptr";
                }
            }
            else
            {
                defaultValue = CppTypes.DefaultValue(symbolCppType, cppGenerics, false);
            }
        }
        else if (!hasInitializer && !hasTrailingInitializer)
        {
            if (isArray)
            {
                if (!isArrayInitializer && !Options.Conversion.ArraysAsVectors)
                {
                    defaultValue = "nullptr";
                }
            }
            else
            {
                defaultValue = CppTypes.DefaultValue(cppTypeName, cppGenerics, false);
            }
        }

        string initializerText;
        if (defaultValue.Length > 0)
        {
            // A default that merely default-constructs the declared type, such as "Foo()" for type
            // Foo, is dropped because the bare declaration already does that.
            if (defaultValue == symbolCppType.Replace(".", "::") + cppGenerics.Replace(".", "::") + "()")
            {
                initializerText = "";
            }
            else
            {
                initializerText = " = " + defaultValue;
            }
        }
        else
        {
            initializerText = "";
        }

        // typeStart 0 means no As clause was found, so any default is appended. Otherwise the " As
        // Type" text is replaced by the default, or removed when there is none or when
        // Declarations.IsAssignedLater finds a later assignment in lines.
        if (typeStart == 0)
        {
            line = line + initializerText;
        }
        else if (initializerText.Length > 0 && !hasInitializer)
        {
            if (Declarations.IsAssignedLater(lines, lineIndex, variableName))
            {
                line = StringHelper.ReplaceText(line, " " + VBKeywords.As + " " + declaredType, "", false, false, true);
            }
            else
            {
                line = StringHelper.ReplaceText(line, " " + VBKeywords.As + " " + declaredType, initializerText, false, false, true);
            }
        }
        else
        {
            line = StringHelper.ReplaceText(line, " " + VBKeywords.As + " " + declaredType, "", false, false, true);
        }

        string indirection;
        // Variables that CppTypes marks as non-pointer get no indirection whatever their type.
        if (CppTypes.IsNonPointerVariable(variableName))
        {
            indirection = "";
        }
        else
        {
            indirection = CppTypes.GetIndirection(cppTypeName, false);
        }

        // Constants of any kind other than String become constexpr; string constants become const.
        // A pointer type without smart pointers puts the qualifier after the indirection. The
        // constant is registered and the method returns before the Dim/Static handling.
        if (isConst)
        {
            string constKeyword;
            if (Types.KindOf(typeName) != TypeKind.String)
            {
                constKeyword = "constexpr";
            }
            else
            {
                constKeyword = "const";
            }

            if (indirection.Length > 0 && !Options.Conversion.UseSmartPointers)
            {
                line = StringHelper.ReplaceText(line, VBKeywords.Const + " ", cppTypeName.Replace(".", "::") + " " + indirection + " " + constKeyword + " ", false, false, true);
            }
            else
            {
                line = StringHelper.ReplaceText(line, VBKeywords.Const + " ", constKeyword + " " + cppTypeName.Replace(".", "::") + " ", false, false, true);
            }

            Symbols.Current.AddVariable(variableName, context.Method.ScopeId, cppTypeName, typeName, "", "", false, false, false, false, false, true, false, false, false, false);
            return;
        }

        string declaredCppType = "";
        string typePrefix;
        // Arrays become either a vector type followed by a pointer indirection, or, through
        // ProcessArrayType, a raw pointer type of matching depth; the latter case is flagged as a
        // pointer array for the symbol table.
        if (arraySpecifier.Length > 0)
        {
            if (Options.Conversion.ArraysAsVectors)
            {
                declaredCppType = CppTypes.ArrayType(cppTypeName, arraySpecifier, cppGenerics, indirection) + CppTypes.FormatIndirection("*");
            }
            else
            {
                isPointerArray = true;
                ProcessArrayType(ref line, ref indirection, arraySpecifier, ref hasTrailingInitializer, ref trailingInitializer, isArrayInitializer, cppTypeName, cppGenerics, ref declaredCppType, useAuto, false);
            }
        }
        else if (Options.Conversion.UseSharedPtr(indirection))
        {
            declaredCppType = "std::shared_ptr<" + cppTypeName.Replace(".", "::") + cppGenerics + "> ";
        }
        else
        {
            string suffix;
            if (indirection.Length > 0)
            {
                suffix = CppTypes.FormatIndirection(indirection);
            }
            else
            {
                string replacementInitializer;
                // A value-type variable may be declared as a reference. The helper can also supply
                // a replacement initializer, which replaces everything from the first '=' or is
                // appended when there is none.
                if (CppTypes.UsesReference(variableName, cppTypeName, cppGenerics, arraySpecifier, initializer, out replacementInitializer, lines, lineIndex))
                {
                    suffix = CppTypes.FormatIndirection("&");
                    if (replacementInitializer.Length > 0)
                    {
                        int assignPos = line.IndexOf('=');
                        if (assignPos > -1)
                        {
                            line = line.Substring(0, assignPos).TrimEnd() + replacementInitializer;
                        }
                        else
                        {
                            line = line + replacementInitializer;
                        }
                    }
                }
                else
                {
                    suffix = " ";
                }
            }
            // suffix is a formatted indirection or a single space, so typePrefix always ends in a
            // way that separates it from the variable name.
            declaredCppType = cppTypeName + cppGenerics + suffix;
        }

        declaredCppType = declaredCppType.Replace(".", "::");
        // An inferred or Object declaration uses "auto " instead of the computed type, while
        // cppTypeName still decides the indirection.
        if (useAuto)
        {
            typePrefix = "auto ";
        }
        else
        {
            typePrefix = declaredCppType;
        }

        if (StringHelper.StartsWithAt(line, 0, VBKeywords.Static, true, false, true))
        {
            // Replacing the keyword with the type prefix turns "Dim x" into "<type> x" and "Static
            // x" into "static <type> x".
            line = StringHelper.ReplaceText(line, "Static ", "static " + typePrefix, false, false, true);
        }
        else
        {
            line = StringHelper.ReplaceText(line, "Dim ", typePrefix, false, false, true);
        }

        Symbols.Current.AddVariable(variableName, context.Method.ScopeId, symbolCppType, symbolType, symbolGenerics, arraySpecifier, false, false, false, false, isPointerArray, false, false, false, false, false);

        // The trailing initializer is appended last, after the declarator, which now carries its
        // C++ type.
        if (hasTrailingInitializer)
        {
            line = line + trailingInitializer;
        }
    }

    //Converts a field declaration within a class, structure or module.
    public static void ConvertFieldDeclaration(string access, ref string line, LineConverter.Context context, bool suppressStatic, bool isModuleMember, out string variableName, string containingType, bool registerField, List<string> lines, int lineIndex, bool skipInlineInitialization, out string arraySpecifier)
    {
        arraySpecifier = "";
        variableName = Declarations.GetDeclaredName(line);
        // Const is searched anywhere in the line because access and other modifiers come before
        // it.
        bool isConst = StringHelper.IndexOfWord(line, VBKeywords.Const, 0, true) > -1;
        string cppAccess = AccessModifiers.ToCpp(access);
        line = StringHelper.ReplaceKeyword(line, VBKeywords.Shadows + " ", "", false, true);

        bool isStatic = false;
        bool isReadOnly = false;
        bool isStaticReadOnlyInitialized = false;
        bool isWithEvents = false;
        // For non-constants: WithEvents is removed and remembered, Shared becomes static, and
        // ReadOnly becomes const. "const static" is reordered to "static const" so the replacement
        // patterns further down match a single order.
        if (!isConst)
        {
            if (StringHelper.IndexOfWord(line, VBKeywords.WithEvents, 0, true) > -1)
            {
                line = StringHelper.ReplaceKeyword(line, VBKeywords.WithEvents + " ", "", false, true);
                isWithEvents = true;
            }

            if (StringHelper.IndexOfWord(line, VBKeywords.Shared + " ", 0, true) > -1)
            {
                isStatic = true;
                line = StringHelper.ReplaceKeyword(line, VBKeywords.Shared + " ", "static ", false, true);
            }

            if (StringHelper.IndexOfWord(line, VBKeywords.ReadOnly + " ", 0, true) > -1)
            {
                isReadOnly = true;
                line = StringHelper.ReplaceKeyword(line, VBKeywords.ReadOnly, "const", false, true);
                line = StringHelper.ReplaceKeyword(line, "const static", "static const", false, true);
            }

            // Computed before the module rule below, so only fields explicitly marked Shared
            // ReadOnly with an '=' count as initialised static read-only fields.
            isStaticReadOnlyInitialized = isStatic && isReadOnly && line.IndexOf('=') > -1;

            //module members are static
            if (isModuleMember && !isStatic && !suppressStatic)
            {
                isStatic = true;
                line = StringHelper.ReplaceKeyword(line, VBKeywords.Public + " ", VBKeywords.Public + " static ", false, true);
                line = StringHelper.ReplaceKeyword(line, VBKeywords.Private + " ", VBKeywords.Private + " static ", false, true);
            }
        }

        bool wasNullInitialized = false;
        if (StringUtil.EndsWithOrdinal(line, "= nullptr") && line.IndexOf('=') == line.LastIndexOf('='))
        {
            line = line.Replace("= nullptr", "").TrimEnd(' ');
            wasNullInitialized = true;
        }

        // From here the steps match ConvertLocalDeclaration: null-initializer removal, As New
        // expansion, Object replacement, generic extraction and initializer analysis.
        int equalsPos = line.IndexOf('=');
        int typeStart = 0;
        int asPos = StringHelper.IndexOfOutsideStrings(line, " As ", 0, false, true);
        if (equalsPos > -1 && asPos > equalsPos)
        {
            asPos = -1;
        }

        if (asPos > 0 && asPos == StringHelper.IndexOfOutsideStrings(line, " As new ", 0, false, true))
        {
            StatementHelper.ExpandAsNew(ref line, asPos + 1);
            equalsPos = line.IndexOf('=');
        }

        if (StringUtil.EndsWithOrdinal(line, "new Object()") || StringUtil.EndsWithOrdinal(line, "new Object") || StringUtil.EndsWithOrdinal(line, "new System.Object()") || StringUtil.EndsWithOrdinal(line, "new System.Object"))
        {
            int lastEquals = line.LastIndexOf('=');
            if (lastEquals > -1)
            {
                line = line.Substring(0, lastEquals).TrimEnd() + " = nullptr";
            }
        }

        string cppGenerics, symbolGenerics;
        bool hasGenerics = ConvertGenericArguments(ref line, out cppGenerics, out symbolGenerics, true, 0, equalsPos);
        if (hasGenerics)
        {
            equalsPos = line.IndexOf('=');
        }

        bool useAuto = false;
        string declaredType = "";
        string typeName = "";
        bool isObjectInitializer = false;
        string inferredType = "";
        bool isArray = false;
        bool isPointerArray = false;
        bool isArrayInitializer = false;
        bool hasTrailingInitializer = false;
        string trailingInitializer = "";
        string initializer = "";
        bool hasInitializer = equalsPos > 0;
        if (hasInitializer)
        {
            initializer = line.Substring(equalsPos + 1).Trim();
            // Passing isField true stops ProcessInitializer from choosing auto or inferring a
            // type, because C++ fields need an explicit type.
            ProcessInitializer(ref line, true, isConst, initializer, ref hasInitializer, ref equalsPos, ref isObjectInitializer, ref isArrayInitializer, ref isArray, ref hasTrailingInitializer, ref trailingInitializer, ref arraySpecifier, ref asPos, ref typeStart, ref typeName, ref declaredType, ref useAuto, ref inferredType, ref cppGenerics, ref symbolGenerics, ref hasGenerics);
        }

        if (!hasInitializer)
        {
            int parenPos = line.IndexOf('(');
            isArray = parenPos > -1;
            if (isArray)
            {
                if (asPos == -1 && !hasTrailingInitializer && Brackets.MatchingRoundClose(line, parenPos) == line.Length - 1 && parenPos - 1 > 0 && Identifiers.IsIdentifierChar(StringHelper.PreviousNonSpaceChar(line, parenPos - 1)))
                {
                    line = line + " As Object";
                }

                string nameWithBounds = Declarations.GetDeclaredNameWithBounds(line);
                string bounds;
                StatementHelper.ExtractArrayBounds(ref line, out bounds, "");
                if (StringHelper.ContainsAnyOf(bounds, "[]) ,"))
                {
                    StatementHelper.ProcessArrayDeclaration(line, cppGenerics, bounds, nameWithBounds, out arraySpecifier, out trailingInitializer, out hasTrailingInitializer, out isArrayInitializer);
                }
                else
                {
                    arraySpecifier = bounds;
                }
            }

            asPos = StringHelper.IndexOfOutsideStrings(line, " " + VBKeywords.As + " ", 0, false, true);
            if (asPos > 0)
            {
                typeStart = asPos + 2 + VBKeywords.As.Length;
                typeName = line.Substring(typeStart).Trim();
                declaredType = typeName;
            }
            else
            {
                // Unlike a local, a field with no As clause and no initializer is never inferred
                // from a trailing initializer; it stays Object.
                typeName = "Object";
            }
        }

        string cppTypeName = TypeNames.ConvertTypeName(typeName);

        //a read-only collection can still be modified in VB
        if (isReadOnly && !registerField && Types.KindOf(typeName) == TypeKind.Unknown && StringUtil.StartsWithOrdinal(cppTypeName, "std::"))
        {
            isReadOnly = false;
            line = StringHelper.ReplaceKeyword(line, "const ", "", false, true);
            Notes.Add(ConversionNote.ReadOnlyCollection);
        }

        string symbolType, symbolCppType;
        if (inferredType.Length > 0)
        {
            symbolType = inferredType;
            symbolCppType = TypeNames.ConvertTypeName(inferredType);
        }
        else
        {
            symbolType = typeName;
            symbolCppType = cppTypeName;
        }

        // The mutex form keeps the field's access and static qualifiers, for example "private
        // static std::mutex lockObj".
        if (!registerField && arraySpecifier.Length == 0 && cppGenerics.Length == 0 && Options.Conversion.LockToMutex && Types.KindOf(symbolCppType) == TypeKind.Object && CppTypes.IsLockTarget(variableName))
        {
            line = StringHelper.LeadingWhitespace(line) + (cppAccess.Length > 0 ? cppAccess + " " : "") + (isStatic ? "static " : "") + "std::mutex " + variableName;
            return;
        }

        if (hasInitializer)
        {
            line = StringHelper.ReplaceText(line, "new " + typeName, "new " + typeName, false, false, false);
        }

        string defaultValue = "";
        // Here only null-initialised fields get a default value. Fields with no initializer at all
        // are handled at the end of the method.
        if (wasNullInitialized)
        {
            if (isArray)
            {
                if (!Options.Conversion.ArraysAsVectors)
                {
                    defaultValue = "nullptr";
                }
            }
            else
            {
                defaultValue = CppTypes.DefaultValue(symbolCppType, cppGenerics, false);
            }
        }

        string initializerText;
        if (defaultValue.Length > 0)
        {
            if (defaultValue == symbolCppType.Replace(".", "::") + cppGenerics.Replace(".", "::") + "()")
            {
                initializerText = "";
            }
            else
            {
                initializerText = " = " + defaultValue;
            }
        }
        else
        {
            initializerText = "";
        }

        // Unlike locals, fields never check for a later assignment; a default always replaces the
        // As clause.
        if (typeStart == 0)
        {
            line = line + initializerText;
        }
        else if (initializerText.Length > 0)
        {
            line = StringHelper.ReplaceText(line, " " + VBKeywords.As + " " + declaredType, initializerText, false, false, true);
        }
        else
        {
            line = StringHelper.ReplaceText(line, " " + VBKeywords.As + " " + declaredType, "", false, false, true);
        }

        string indirection;
        if (CppTypes.IsNonPointerVariable(variableName))
        {
            indirection = "";
        }
        else
        {
            indirection = CppTypes.GetIndirection(cppTypeName, false);
        }

        // A Shared ReadOnly scalar of a literal type, with no array or generics, can stay an
        // ordinary static const member and is excluded from the inline rewriting below.
        bool isConstantStatic = isStatic && isReadOnly && arraySpecifier.Length == 0 && !hasGenerics && CppTypes.IsLiteralType(cppTypeName);
        bool isConstexpr = false;

        // Constants are rewritten only when an access keyword is present. Non-strings become
        // "static constexpr"; strings become "static const" and are counted as static. With smart
        // pointers no indirection is written after the type.
        if (isConst)
        {
            if (cppAccess.Length > 0)
            {
                string constKeyword;
                if (Types.KindOf(cppTypeName) != TypeKind.String)
                {
                    constKeyword = "constexpr";
                    isConstexpr = true;
                }
                else
                {
                    constKeyword = "const";
                    isStatic = true;
                }

                if (Options.Conversion.UseSmartPointers)
                {
                    line = StringHelper.ReplaceText(line, access + " " + VBKeywords.Const + " ", cppAccess + " static " + constKeyword + " " + cppTypeName.Replace(".", "::") + " ", false, false, true);
                }
                else
                {
                    line = StringHelper.ReplaceText(line, access + " " + VBKeywords.Const + " ", cppAccess + " static " + constKeyword + " " + cppTypeName.Replace(".", "::") + CppTypes.FormatIndirection(indirection), false, false, true);
                }
            }

            if (registerField)
            {
                Symbols.Current.AddField(variableName, containingType, cppAccess, cppTypeName, typeName, "", "", false, false, false, false, false, true, false);
            }
        }
        else
        {
            string declaredCppType = "";
            bool isSharedPointer = false;
            string accessPrefix, cppAccessPrefix;
            // The type is chosen as in ConvertLocalDeclaration: vector, raw pointer array,
            // shared_ptr, reference or plain type.
            if (arraySpecifier.Length > 0)
            {
                if (Options.Conversion.ArraysAsVectors)
                {
                    declaredCppType = CppTypes.ArrayType(cppTypeName, arraySpecifier, cppGenerics, indirection) + CppTypes.FormatIndirection("*");
                }
                else
                {
                    isPointerArray = true;
                    ProcessArrayType(ref line, ref indirection, arraySpecifier, ref hasTrailingInitializer, ref trailingInitializer, isArrayInitializer, cppTypeName, cppGenerics, ref declaredCppType, useAuto, true);
                }
            }
            else if (Options.Conversion.UseSharedPtr(indirection))
            {
                declaredCppType = "std::shared_ptr<" + cppTypeName.Replace(".", "::") + cppGenerics + "> ";
                isSharedPointer = true;
            }
            else
            {
                string suffix;
                if (indirection.Length > 0)
                {
                    suffix = CppTypes.FormatIndirection(indirection);
                }
                else
                {
                    string replacementInitializer;
                    if (CppTypes.UsesReference(variableName, cppTypeName, cppGenerics, arraySpecifier, initializer, out replacementInitializer, lines, lineIndex))
                    {
                        suffix = CppTypes.FormatIndirection("&");
                        if (replacementInitializer.Length > 0)
                        {
                            int assignPos = line.IndexOf('=');
                            if (assignPos > -1)
                            {
                                line = line.Substring(0, assignPos).TrimEnd() + replacementInitializer;
                            }
                            else
                            {
                                line = line + replacementInitializer;
                            }
                        }
                    }
                    else
                    {
                        suffix = " ";
                    }
                }
                declaredCppType = cppTypeName + cppGenerics + suffix;
            }

            declaredCppType = declaredCppType.Replace(".", "::");

            // Both prefixes include a trailing space only when an access keyword exists, so the
            // replacement patterns below match with or without one.
            if (access.Length == 0)
            {
                accessPrefix = "";
            }
            else
            {
                accessPrefix = access + " ";
            }

            if (cppAccess.Length == 0)
            {
                cppAccessPrefix = "";
            }
            else
            {
                cppAccessPrefix = cppAccess + " ";
            }

            if (isStatic && isReadOnly)
            {
                // Value types, shared pointers and vectors take "static const T"; raw pointers
                // take "static T* const", which makes the pointer constant rather than the object
                // it points to.
                if (isSharedPointer || indirection.Length == 0 || (arraySpecifier.Length > 0 && Options.Conversion.ArraysAsVectors))
                {
                    line = StringHelper.ReplaceText(line, accessPrefix + "static const ", cppAccessPrefix + "static const " + declaredCppType, false, false, true);
                }
                else
                {
                    line = StringHelper.ReplaceText(line, accessPrefix + "static const ", cppAccessPrefix + "static " + declaredCppType + "const ", false, false, true);
                }
            }
            else if (isStatic)
            {
                line = StringHelper.ReplaceText(line, accessPrefix + "static ", cppAccessPrefix + "static " + declaredCppType, false, false, true);
            }
            else if (isReadOnly)
            {
                if (isSharedPointer || indirection.Length == 0 || (arraySpecifier.Length > 0 && Options.Conversion.ArraysAsVectors))
                {
                    line = StringHelper.ReplaceText(line, accessPrefix + "const ", cppAccessPrefix + "const " + declaredCppType, false, false, true);
                }
                else
                {
                    // This pattern has no trailing space, so it also matches when const is
                    // followed directly by the declarator.
                    line = StringHelper.ReplaceText(line, accessPrefix + "const", cppAccessPrefix + declaredCppType + "const", false, false, true);
                }
            }
            else
            {
                line = StringHelper.ReplaceText(line, accessPrefix, cppAccessPrefix + declaredCppType, false, false, true);
            }

            // In the registering pass the field and its flags are recorded. In the emitting pass
            // an already known field only has its kind updated.
            if (registerField)
            {
                Symbols.Current.AddField(variableName, containingType, cppAccess, symbolCppType, symbolType, symbolGenerics, arraySpecifier, isWithEvents, isStatic, isReadOnly, isPointerArray, access == "Protected", false, false);
            }
            else
            {
                string fieldType;
                FieldKind fieldKind;
                if (Symbols.Current.TryGetField(variableName, out fieldType, out fieldKind) && fieldKind != FieldKind.None)
                {
                    Symbols.Current.UpdateField(variableName, fieldKind);
                }
            }

            if (hasTrailingInitializer)
            {
                line = line + trailingInitializer;
            }
        }

        if (hasInitializer || hasTrailingInitializer || initializerText.Length > 0)
        {
            //static members with an initializer become inline static members
            if (!isConstexpr && !skipInlineInitialization && !isConstantStatic && (isStatic || isConst) && ((!isConst && !(isReadOnly && isStatic)) || (arraySpecifier.Length != 0 || !CppTypes.IsLiteralType(cppTypeName))))
            {
                // This does not happen in the registering pass or while ConvertMultilineLambdas
                // has pushed a lambda scope onto context.Lambdas.
                if (!registerField && context.Lambdas.Count == 0)
                {
                    line = StringHelper.ReplaceKeyword(line, "static", "static inline", false, true) + ";";
                    return;
                }
            }
        }
        else
        {
            // Without any initializer, instance fields and constant statics of value types that
            // need one get an explicit default; other statics get it in the emitting pass and
            // become static inline.
            if (isConstantStatic || (!isStatic && !isReadOnly))
            {
                if (indirection.Length == 0 && !isArray && CppTypes.NeedsDefaultInitializer(cppTypeName))
                {
                    string fieldDefault = CppTypes.DefaultValue(cppTypeName, cppGenerics, false);
                    if (fieldDefault.Length > 0)
                    {
                        line = line + " = " + fieldDefault + ";";
                    }
                }
            }
            else if (isStatic)
            {
                if (!registerField)
                {
                    string fieldDefault = CppTypes.DefaultValue(cppTypeName, cppGenerics, false);
                    if (fieldDefault.Length > 0 && indirection.Length == 0 && !isArray && CppTypes.NeedsDefaultInitializer(cppTypeName))
                    {
                        line = line.TrimEnd(';') + " = " + fieldDefault + ";";
                    }

                    line = StringHelper.ReplaceKeyword(line, "static", "static inline", false, true);
                }
            }

            // A static read-only field left without any '=' has its const removed.
            if (isStatic && isReadOnly && !isConst && !isStaticReadOnlyInitialized && line.IndexOf('=') == -1)
            {
                line = StringHelper.ReplaceKeyword(line, "const ", "", false, true);
            }
        }
    }

    //Determines the declared type from the initializer of a declaration.
    private static void ProcessInitializer(ref string line, bool isField, bool isConst, string initializer, ref bool hasInitializer, ref int equalsPos, ref bool isObjectInitializer, ref bool isArrayInitializer, ref bool isArray, ref bool hasTrailingInitializer, ref string trailingInitializer, ref string arraySpecifier, ref int asPos, ref int typeStart, ref string typeName, ref string declaredType, ref bool useAuto, ref string inferredType, ref string cppGenerics, ref string symbolGenerics, ref bool hasGenerics)
    {
        // A line ending in '}' has a brace initializer. "From {...}" collection initializers are
        // left alone, "With {...}" counts as an object initializer only when a new follows the
        // '=', and any other brace is treated as an array initializer.
        if (StringUtil.EndsWithChar(line, '}'))
        {
            int openBrace = Brackets.MatchingOpen(line, line.Length - 1);
            if (openBrace > -1)
            {
                string beforeBrace = TypeParser.ExpressionBefore(line, openBrace, ExpressionOptions.None).Trim();
                if (!StringHelper.EndsWithAt(beforeBrace, -1, "From", false, false, false))
                {
                    if (StringHelper.EndsWithAt(beforeBrace, -1, VBKeywords.With, false, false, true))
                    {
                        if (StringHelper.StartsWithAt(line, equalsPos + 1, "new", true, true, true))
                        {
                            isObjectInitializer = true;
                        }
                    }
                    else
                    {
                        isArrayInitializer = true;
                        isArray = true;
                        // If "= new" sits at the first '=', the whole initializer moves to
                        // trailingInitializer and hasInitializer is cleared. Otherwise a form like
                        // "a() = {1, 2}" has its bounds extracted into arraySpecifier.
                        int newPos = StringHelper.IndexOfOutsideStrings(line, "= new", 0, false, true);
                        if (newPos > 0 && newPos == equalsPos)
                        {
                            hasTrailingInitializer = true;
                            trailingInitializer = " " + line.Substring(newPos);
                            line = line.Substring(0, newPos).TrimEnd(' ');
                            hasInitializer = false;
                        }
                        else
                        {
                            StatementHelper.ExtractArrayBounds(ref line, out arraySpecifier, "");
                        }
                    }
                }
            }
        }
        else
        {
            // ")=" is normalised so one pattern finds a closing bound followed by '='.
            line = StringHelper.ReplaceText(line, ")=", ") =", false, false, true);
            int boundsEquals = StringHelper.IndexOfOutsideStrings(line, ") =", 0, false, true);
            // A ") As" anywhere, or a ") =" before the first '=', marks bounds on the declarator.
            // The initializer then becomes trailing text and is handled by the array path.
            if (StringHelper.IndexOfOutsideStrings(line, ") " + VBKeywords.As, 0, false, true) > 0 || (boundsEquals > 0 && boundsEquals < equalsPos))
            {
                isArray = true;
                equalsPos = line.IndexOf('=');
                hasTrailingInitializer = true;
                trailingInitializer = " " + line.Substring(equalsPos);
                line = line.Substring(0, equalsPos).TrimEnd(' ');
                hasInitializer = false;
            }
        }

        if (hasInitializer)
        {
            asPos = StringHelper.IndexOfOutsideStrings(line, " " + VBKeywords.As + " ", 0, false, true);
            // As applies only before the '='. The declared type is the text between " As " and
            // '='. Object becomes auto when Object is not std::any, unless the initializer is an
            // explicit new Object().
            if (equalsPos > -1 && asPos > equalsPos)
            {
                asPos = -1;
            }

            if (asPos > 0)
            {
                typeStart = asPos + 2 + VBKeywords.As.Length;
                equalsPos = line.IndexOf('=');
                typeName = line.Substring(typeStart, equalsPos - typeStart).Trim();
                declaredType = typeName;
                if (Types.KindOf(typeName) == TypeKind.Object && !Options.Conversion.ObjectAsStdAny && !StringUtil.EndsWithOrdinal(line, "new Object()") && !StringUtil.EndsWithOrdinal(line, "new System.Object()"))
                {
                    typeName = "auto";
                    useAuto = true;
                }
            }
            else
            {
                equalsPos = line.IndexOf('=');
                bool inferType = false;
                // Without As, locals that are not constants always get auto and type inference.
                // Fields and constants fall back to Object; a constant can instead take the type
                // that InferConstantType reads from its literal.
                useAuto = !isField && !isConst;
                if (useAuto)
                {
                    typeName = "auto";
                    inferType = true;
                }
                else if (isObjectInitializer || (equalsPos + 1 < line.Length && StringHelper.StartsWithAt(line, equalsPos + 1, "From", true, false, false)))
                {
                    typeName = "Object";
                }
                else
                {
                    typeName = "Object";
                    if (isConst)
                    {
                        if (equalsPos > -1)
                        {
                            string constantType = Declarations.InferConstantType(line, equalsPos);
                            if (constantType.Length > 0)
                            {
                                typeName = constantType;
                            }
                        }
                    }
                    else
                    {
                        inferType = true;
                    }
                }

                string inferredGenerics, inferredArray;
                // Inference runs only for locals. typeName becomes the inferred type while useAuto
                // stays set, so the declaration still says auto but the symbol table and
                // indirection use the real type.
                if (inferType && !isField && equalsPos > -1 && Types.TryInferType(initializer, out inferredType, out inferredGenerics, out inferredArray, false, true))
                {
                    typeName = inferredType;
                    if (inferredGenerics.Length > 0)
                    {
                        string genericsText = "";
                        if (StringUtil.StartsWithOrdinal(inferredGenerics, "(Of "))
                        {
                            genericsText = inferredGenerics;
                        }
                        else if (StringUtil.StartsWithChar(inferredGenerics, '<'))
                        {
                            genericsText = Generics.ToVBSyntax(inferredGenerics);
                        }

                        ConvertGenericArguments(ref genericsText, out cppGenerics, out symbolGenerics, false, -1, -1);
                        hasGenerics = true;
                    }

                    if (inferredArray.Length > 0)
                    {
                        arraySpecifier = TypeParser.ToArraySpecifier(inferredArray);
                        isArray = true;
                    }
                }
            }

            // String-typed initializers (but not array initializers) are passed to
            // ConvertStringInitializer, which rewrites the text after '='.
            if (Types.KindOf(typeName) == TypeKind.String && !isArrayInitializer)
            {
                string value = line.Substring(equalsPos + 1);
                StatementHelper.ConvertStringInitializer(ref value);
                line = line.Substring(0, equalsPos + 1) + value;
            }

            // Array initializer braces are converted to a C++ initializer list unless the
            // specifier holds ")(", the jagged form.
            if (isArrayInitializer && StringUtil.IndexOfOrdinal(arraySpecifier, ")(") == -1)
            {
                int openBrace = line.IndexOf('{');
                int closeBrace = Brackets.MatchingClose(line, openBrace);
                StatementHelper.ConvertInitializerList(ref line, TypeNames.ConvertTypeName(typeName), InitializerKind.ArrayType, openBrace, ref closeBrace);
            }
        }
    }

    //Converts an array declaration into a pointer declaration.
    private static void ProcessArrayType(ref string line, ref string indirection, string arraySpecifier, ref bool hasTrailingInitializer, ref string trailingInitializer, bool isArrayInitializer, string cppTypeName, string cppGenerics, ref string declaredCppType, bool useAuto, bool isField)
    {
        // An empty "= {}" trailing initializer creates nothing, so it is dropped.
        if (StringUtil.RemoveSpaces(trailingInitializer) == "={}")
        {
            trailingInitializer = "";
            hasTrailingInitializer = false;
        }

        int rank, commaCount;
        // A brace initializer directly after '=' and outside parentheses gets "new T<gen><dims> "
        // inserted before the brace, so the pointer declaration receives an allocated array.
        if (StringUtil.RemoveSpaces(line).Contains("={"))
        {
            int bracePos = line.IndexOf('{');
            if (!Brackets.IsInside(line, bracePos, BracketKind.Round))
            {
                string dimensions = TypeParser.ToNewArraySuffix(arraySpecifier);
                line = line.Insert(bracePos, "new " + cppTypeName + cppGenerics + dimensions + " ");
            }
        }

        // An empty brace initializer at the end of the line is removed in either spacing.
        if (StringUtil.EndsWithOrdinal(line, " = {}"))
        {
            line = line.Substring(0, line.Length - " = {}".Length);
        }
        else if (StringUtil.EndsWithOrdinal(line, "={}"))
        {
            line = line.Substring(0, line.Length - "={}".Length);
        }

        // Pointer depth equals the number of square-bracket groups plus the commas inside them.
        // Non-primitive elements add one more level because each element is itself a pointer. For
        // example "[,]" gives "**" for Integer and "***" for a class.
        bool isPrimitive = TypeNames.IsPrimitive(cppTypeName);
        rank = Brackets.CountGroups(arraySpecifier, BracketKind.Square);
        commaCount = StringHelper.CountOf(arraySpecifier, ',');
        if (isPrimitive)
        {
            indirection = StringHelper.Repeat(rank + commaCount, "*");
        }
        else
        {
            indirection = StringHelper.Repeat(rank + commaCount + 1, "*");
        }

        declaredCppType = cppTypeName + cppGenerics + CppTypes.FormatIndirection(indirection);

        // The note is skipped for fields, auto declarations, or when array notes are suppressed.
        if (!useAuto && !isField && !Options.Conversion.SuppressArrayNotes)
        {
            Notes.Add(ConversionNote.ArrayConvertedToPointer);
        }
    }

    //Wraps the symbols of an #if or #elif condition in "defined(...)".
    private static void ConvertDirectiveSymbols(ref string line)
    {
        bool isIf;
        int pos;
        // Only #if and #elif conditions are processed; pos starts right after the directive
        // keyword.
        if (StringHelper.StartsWithAt(line, 0, "#if", true, true, true))
        {
            isIf = true;
            pos = StringUtil.IndexOfOrdinal(line, "#if") + "#if".Length;
        }
        else if (StringHelper.StartsWithAt(line, 0, "#elif", true, true, true))
        {
            isIf = false;
            pos = StringUtil.IndexOfOrdinal(line, "#elif") + "#elif".Length;
        }
        else
        {
            return;
        }

        bool usesTrue = false;
        while (pos < line.Length)
        {
            if (App.CancelRequested)
            {
                return;
            }

            // Walks the condition one character at a time. Logical keywords, names followed by
            // '=', and text inside quotes are skipped; every other name is wrapped, so "#if DEBUG"
            // becomes "#if defined(DEBUG)".
            if (Identifiers.IsIdentifierStart(line[pos]) || line[pos] == '_')
            {
                string word = Identifiers.WordAt(line, pos);
                if (word == VBKeywords.Not || word == VBKeywords.And || word == VBKeywords.AndAlso || word == VBKeywords.Or || word == VBKeywords.OrElse)
                {
                    pos += word.Length;
                }
                else if (StringHelper.NextNonSpaceChar(line, pos + word.Length) == '=')
                {
                    pos += word.Length;
                }
                else if (StringHelper.IsInsideQuotes(line, pos))
                {
                    pos += word.Length;
                }
                else if (isIf && StringHelper.EqualsNoCase(word, "true"))
                {
                    usesTrue = true;
                    line = StringUtil.ReplaceRange(line, pos, word.Length, "defined(_TRUE_)");
                    pos += "_TRUE_".Length + "defined".Length + 2;
                }
                else if (isIf && StringHelper.EqualsNoCase(word, "false"))
                {
                    usesTrue = true;
                    line = StringUtil.ReplaceRange(line, pos, word.Length, "! defined(_TRUE_)");
                    pos += "_TRUE_".Length + "! defined".Length + 2;
                }
                else
                {
                    line = StringUtil.ReplaceRange(line, pos, word.Length, "defined(" + word + ")");
                    // Advancing by word length + "defined".Length + 2 lands just past the closing
                    // parenthesis of "defined(word)".
                    pos += word.Length + "defined".Length + 2;
                }
            }
            else
            {
                pos++;
            }
        }

        // Prepends "#define _TRUE_" on its own line with the same indentation, so defined(_TRUE_)
        // evaluates true and its negation false.
        if (usesTrue)
        {
            line = StringHelper.LeadingWhitespace(line) + "#define _TRUE_\r\n" + line;
        }
    }

    //Converts a preprocessor directive.
    public static void ConvertDirective(ref string line)
    {
        line = TypeParser.NormalizeDirective(line);
        line = StringHelper.ReplaceText(line, "#Disable Warning", "#pragma warning( disable:", false, false, false);
        line = StringHelper.ReplaceText(line, "#Enable Warning", "#pragma warning( default:", false, false, false);
        if (StringHelper.StartsWithAt(line, 0, "#pragma warning(", true, true, true))
        {
            line = line + " )";
            line = line.Replace(", ", " ");
            line = line.Replace(",", " ");
            Notes.Add(ConversionNote.PragmaWarning);
            return;
        }

        // Normalises the two-word form so one "#ElseIf" check covers both spellings.
        line = StringHelper.ReplaceText(line, "#Else If", "#ElseIf", false, false, false);

        // Any "Then" is removed along with its leading space; then operators, comparisons and
        // finally symbols are converted in that order, and the symbol step skips the operator
        // keywords.
        if (StringHelper.StartsWithAt(line, 0, "#IF", true, true, false))
        {
            line = StringHelper.ReplaceText(line, "#If", "#if", false, false, false);
            int thenPos = StringHelper.LastIndexOfWord(line, " " + VBKeywords.Then, -1, true);
            if (thenPos > 0)
            {
                line = line.Remove(thenPos, 1 + VBKeywords.Then.Length);
            }

            StatementHelper.ConvertDirectiveOperators(ref line);
            StatementHelper.ConvertDirectiveComparisons(ref line);
            ConvertDirectiveSymbols(ref line);
            return;
        }

        if (StringHelper.StartsWithAt(line, 0, "#ELSEIF", true, true, false))
        {
            line = StringHelper.ReplaceText(line, "#ElseIf", "#elif", false, false, false);
            int thenPos = StringHelper.LastIndexOfWord(line, " " + VBKeywords.Then, -1, true);
            if (thenPos > 0)
            {
                line = line.Remove(thenPos, 1 + VBKeywords.Then.Length);
            }

            StatementHelper.ConvertDirectiveOperators(ref line);
            StatementHelper.ConvertDirectiveComparisons(ref line);
            ConvertDirectiveSymbols(ref line);
            return;
        }

        // "#Const X = True" becomes "#define X"; False or Nothing become "#undef X". Any other
        // value becomes "#define X value", with the '=' in each spacing variant replaced by one
        // space, for example "#Const LEVEL = 2" gives "#define LEVEL 2".
        if (StringHelper.IndexOfOutsideStrings(line, "#Const", 0, false, false) > -1)
        {
            if (StringHelper.EndsWithAt(line, -1, "= TRUE", true, true, false) || StringHelper.EndsWithAt(line, -1, "=TRUE", true, true, false) || StringHelper.EndsWithAt(line, -1, "= \"TRUE\"", true, true, false) || StringHelper.EndsWithAt(line, -1, "=\"TRUE\"", true, true, false))
            {
                StatementHelper.RemoveConstValue(ref line);
                line = StringHelper.ReplaceText(line, "#Const", "#define", false, false, false);
                return;
            }

            if (StringHelper.EndsWithAt(line, -1, "= FALSE", true, true, false) || StringHelper.EndsWithAt(line, -1, "=FALSE", true, true, false) || StringHelper.EndsWithAt(line, -1, "= \"FALSE\"", true, true, false) || StringHelper.EndsWithAt(line, -1, "=\"FALSE\"", true, true, false))
            {
                StatementHelper.RemoveConstValue(ref line);
                line = StringHelper.ReplaceText(line, "#Const", "#undef", false, false, false);
                return;
            }

            if (StringHelper.EndsWithAt(line, -1, "= Nothing", true, true, false))
            {
                StatementHelper.RemoveConstValue(ref line);
                line = StringHelper.ReplaceText(line, "#Const", "#undef", false, false, false);
                return;
            }

            line = StringHelper.ReplaceText(line, "#Const", "#define", false, false, false);
            line = StringHelper.ReplaceText(line, " = ", " ", false, false, true);
            line = StringHelper.ReplaceText(line, " =", " ", false, false, true);
            line = StringHelper.ReplaceText(line, "= ", " ", false, false, true);
            line = StringHelper.ReplaceText(line, "=", " ", false, false, true);
            return;
        }

        // #ElseIf lines have already returned above, so replacing "#Else" here cannot damage them.
        line = StringHelper.ReplaceText(line, "#Else", "#else", false, false, false);
        line = StringHelper.ReplaceText(line, "#End If", "#endif", false, false, false);
        line = StringHelper.ReplaceText(line, "#EndIf", "#endif", false, false, false);

        if (StringHelper.StartsWithAt(line, 0, "#Region", true, false, false))
        {
            switch (Options.Formatting.Regions)
            {
                case RegionHandling.RemoveRegion:
                    line = "";
                    break;
                case RegionHandling.CommentOut:
                    line = Comments.CommentOut(line);
                    break;
                case RegionHandling.ConvertToVisualCPlusFormat:
                    line = StringHelper.ReplaceText(line, "#Region", "#pragma region", false, false, false);
                    line = StringHelper.ReplaceText(line, "\"", "", true, false, false);
                    break;
                case RegionHandling.ConvertToIfNDefBlock:
                    line = StringHelper.ReplaceText(line, "#Region", "#ifndef", false, false, false);
                    line = StringHelper.ReplaceText(line, "\"", "", true, false, false);
                    break;
            }
        }
        else if (StringHelper.StartsWithAt(line, 0, "#End Region", true, false, false))
        {
            switch (Options.Formatting.Regions)
            {
                case RegionHandling.RemoveRegion:
                    line = "";
                    break;
                case RegionHandling.CommentOut:
                    line = Comments.CommentOut(line);
                    break;
                case RegionHandling.ConvertToVisualCPlusFormat:
                    line = StringHelper.ReplaceText(line, "#End Region", "#pragma endregion", false, false, false);
                    break;
                case RegionHandling.ConvertToIfNDefBlock:
                    line = StringHelper.ReplaceText(line, "#End Region", "#endif", false, false, false);
                    break;
            }
        }
    }

    //Converts a For Each statement into a range-based for loop.
    public static void ConvertForEach(ref string line, LineConverter.Context context, List<string> lines, int lineIndex, out string reusedVariable, out bool loopVariableIsArray, out bool hasCustomIterator)
    {
        reusedVariable = "";
        loopVariableIsArray = false;
        hasCustomIterator = false;

        // The loop variable is the qualified word after "Each ". In and As are searched from the
        // Each position, and the collection is everything after In.
        int eachPos = StringHelper.IndexOfOutsideStrings(line, VBKeywords.Each + " ", 0, false, true);
        string loopVariable = Identifiers.QualifiedWordAt(line, eachPos + (VBKeywords.Each + " ").Length);
        string typeName = "";
        string cppTypeName = "";
        string cppGenerics = "";
        string symbolGenerics = "";
        string arraySuffix = "";
        int inPos = StringHelper.IndexOfWord(line, VBKeywords.In, eachPos, true);
        int asPos = StringHelper.IndexOfWord(line, VBKeywords.As, eachPos, true);
        string collection = line.Substring(inPos + VBKeywords.In.Length).TrimStart();
        bool hasGenerics = false;
        bool useAuto = false;

        // An As between Each and In gives an explicit element type. Its generics are removed from
        // the text, so the In position is recomputed.
        if (asPos > eachPos && asPos < inPos)
        {
            hasGenerics = ConvertGenericArguments(ref line, out cppGenerics, out symbolGenerics, true, asPos, inPos);
            if (hasGenerics)
            {
                inPos = StringHelper.IndexOfWord(line, VBKeywords.In, eachPos, true);
            }

            typeName = Identifiers.QualifiedWordAt(line, asPos + VBKeywords.As.Length + 1);
            int typePos = StringHelper.IndexOfOutsideStrings(line, typeName, asPos + VBKeywords.As.Length + 1, false, true);
            // An array suffix on the element type, as in "As Integer()", becomes the array
            // specifier and is removed from the line.
            if (StringHelper.NextNonSpaceChar(line, typePos + typeName.Length) == '(')
            {
                int boundsOpen = line.IndexOf('(', typePos + typeName.Length);
                int boundsClose = Brackets.MatchingRoundClose(line, boundsOpen);
                if (boundsClose > -1)
                {
                    arraySuffix = TypeParser.ToArraySpecifier(line.Substring(boundsOpen, 1 + boundsClose - boundsOpen));
                    line = line.Remove(boundsOpen, 1 + boundsClose - boundsOpen);
                }
            }

            // Removes " As Type": the range starts at the space before As and covers that space,
            // As, the following space and the type name.
            line = line.Remove(asPos - 1, 2 + VBKeywords.As.Length + typeName.Length);
            cppTypeName = TypeNames.ConvertTypeName(typeName);
            if (Types.KindOf(typeName) == TypeKind.Object && !Options.Conversion.ObjectAsStdAny)
            {
                cppTypeName = "auto";
                useAuto = true;
            }
        }
        else
        {
            //the loop variable may have been declared before the loop
            for (int i = 0; i < context.Scope.ForEachVariables.Count; i++)
            {
                if (context.Scope.ForEachVariables[i].Declares(loopVariable))
                {
                    context.Scope.ForEachVariables[i].GetDeclaration(out typeName, out loopVariableIsArray, out cppGenerics, out arraySuffix);
                    reusedVariable = loopVariable;
                    cppTypeName = typeName;
                    symbolGenerics = cppGenerics;
                    if (Types.KindOf(typeName) == TypeKind.Object && !Options.Conversion.ObjectAsStdAny)
                    {
                        cppTypeName = "auto";
                        useAuto = true;
                    }
                    break;
                }
            }
        }

        bool typeUnknown = false;
        // As a last resort the type comes from the symbol table. If that is empty too, the
        // variable becomes auto and typeUnknown lets the collection supply the element type below.
        if (typeName.Length == 0)
        {
            typeName = Symbols.Current.GetVariableType(loopVariable);
            if (typeName.Length == 0)
            {
                typeUnknown = true;
                cppTypeName = "auto";
                typeName = "auto";
                useAuto = true;
            }
            else
            {
                cppTypeName = typeName;
            }
        }

        string indirection = "";
        // Generic element types always get '*' as indirection, and the space between type and
        // generic list is removed from the line.
        if (hasGenerics)
        {
            indirection = "*";
            line = StringHelper.ReplaceText(line, cppTypeName + " " + cppGenerics, cppTypeName + cppGenerics, false, false, true);
        }
        else if (!useAuto)
        {
            indirection = CppTypes.GetIndirection(cppTypeName, false);
        }

        string collectionType = "";
        bool iteratesKeys = false;
        bool iteratesValues = false;
        // Looping over ".Keys" or ".Values" iterates the dictionary itself; the flags are stored
        // with the loop variable. For auto variables, the element type is the dictionary's first
        // generic argument for keys and the second for values.
        if (StringUtil.EndsWithOrdinal(collection, ".Keys"))
        {
            string dictionary = collection.Substring(0, collection.Length - ".Keys".Length);
            string dictionaryType, dictionaryGenerics, dictionaryArray;
            if (Types.TryInferType(dictionary, out dictionaryType, out dictionaryGenerics, out dictionaryArray, false, true))
            {
                collectionType = dictionaryType;
                collection = dictionary;
                iteratesKeys = true;
                if (useAuto && dictionaryGenerics.Length > 0)
                {
                    typeName = Generics.ArgumentAt(dictionaryGenerics, 0);
                    cppTypeName = TypeNames.ConvertTypeName(typeName);
                }
            }
        }
        else if (StringUtil.EndsWithOrdinal(collection, ".Values"))
        {
            string dictionary = collection.Substring(0, collection.Length - ".Values".Length);
            string dictionaryType, dictionaryGenerics, dictionaryArray;
            if (Types.TryInferType(dictionary, out dictionaryType, out dictionaryGenerics, out dictionaryArray, false, true))
            {
                collectionType = dictionaryType;
                collection = dictionary;
                iteratesValues = true;
                if (useAuto && dictionaryGenerics.Length > 0)
                {
                    typeName = Generics.ArgumentAt(dictionaryGenerics, 1);
                    cppTypeName = TypeNames.ConvertTypeName(typeName);
                }
            }
        }
        else if (cppGenerics.Length > 0)
        {
            // A KeyValuePair loop variable with generics means a dictionary is being iterated, so
            // the collection type is set to std::unordered_map.
            if (typeName == "KeyValuePair" || typeName == "System.Collections.Generic.KeyValuePair")
            {
                collectionType = "std::unordered_map";
                if (useAuto)
                {
                    typeName = "Dictionary";
                    cppTypeName = collectionType;
                }
            }
        }

        // If the collection type is still open, it is inferred. For an unknown loop variable, the
        // element type is then taken from an array's element type, Char for a String, T for
        // IEnumerable(Of T), or else the type of collection[0].
        if (collectionType.Length == 0)
        {
            string inferredType, inferredGenerics, inferredArray;
            if (Types.TryInferType(collection, out inferredType, out inferredGenerics, out inferredArray, false, true))
            {
                collectionType = inferredType;
                if (typeUnknown)
                {
                    if (inferredArray.Length > 0)
                    {
                        typeName = inferredType;
                        cppTypeName = TypeNames.ConvertTypeName(typeName);
                        symbolGenerics = inferredGenerics;
                        cppGenerics = inferredGenerics;
                    }
                    else if (inferredGenerics.Length == 0 && Types.KindOf(collectionType) == TypeKind.String)
                    {
                        typeName = "Char";
                        cppTypeName = TypeNames.ConvertTypeName(typeName);
                    }
                    else if (inferredGenerics.Length > 0 && (collectionType == "IEnumerable" || collectionType == "System.Collections.Generic.IEnumerable"))
                    {
                        string elementType, elementGenerics, elementArray;
                        TypeParser.SplitType(Generics.SingleArgument(inferredGenerics), out elementType, out elementGenerics, out elementArray);
                        typeName = elementType;
                        cppTypeName = TypeNames.ConvertTypeName(typeName);
                        symbolGenerics = elementGenerics;
                        cppGenerics = elementGenerics;
                        arraySuffix = elementArray;
                    }
                    else
                    {
                        string elementType, elementGenerics, elementArray;
                        if (Types.TryInferType(collection + "[0]", out elementType, out elementGenerics, out elementArray, false, true))
                        {
                            typeName = elementType;
                            cppTypeName = TypeNames.ConvertTypeName(typeName);
                            symbolGenerics = elementGenerics;
                            cppGenerics = elementGenerics;
                            arraySuffix = elementArray;
                        }
                    }
                }
            }
            else
            {
                // "unknown" is a sentinel. Only then is an explicitly typed loop variable written;
                // every inferable collection produces "for (auto x : c)".
                collectionType = "unknown";
            }
        }

        string dereference = "";
        // Without smart pointers, a collection variable whose entry requires dereferencing gets a
        // '*' prefix, for example "for (auto x : *items)".
        if (!Options.Conversion.UseSmartPointers)
        {
            string collectionName = Identifiers.WordAt(collection, 0);
            if (collectionName.Length > 0)
            {
                VariableEntry entry = Symbols.Current.FindVariable(collectionName);
                if (entry != null && entry.Details.NeedsDereference)
                {
                    dereference = "*";
                }
            }
        }

        if (collectionType == "unknown")
        {
            if (Options.Conversion.UseSharedPtr(indirection))
            {
                line = StringHelper.LeadingWhitespace(line) + "for (std::shared_ptr<" + cppTypeName.Replace(".", "::") + cppGenerics + "> " + loopVariable + " : " + collection + ")";
            }
            else if (useAuto)
            {
                line = StringHelper.LeadingWhitespace(line) + "for (auto " + loopVariable + " : " + dereference + collection + ")";
            }
            else
            {
                string declaration = cppTypeName + cppGenerics + arraySuffix + CppTypes.FormatIndirection(indirection);
                line = StringHelper.LeadingWhitespace(line) + "for (" + declaration + loopVariable + " : " + dereference + collection + ")";
            }
        }
        else
        {
            line = StringHelper.LeadingWhitespace(line) + "for (auto " + loopVariable + " : " + dereference + collection + ")";
        }

        // The loop variable is registered in the method scope together with its key/value flags.
        Symbols.Current.AddVariable(loopVariable, context.Method.ScopeId, cppTypeName, typeName, symbolGenerics, arraySuffix, true, true, iteratesKeys, iteratesValues, false, false, false, false, false, false);

        // If the end of the loop block is found, the body lines up to it are processed with the
        // loop context.
        int blockEnd = DeclarationSupport.FindBlockEnd(lines, lineIndex);
        if (blockEnd > -1)
        {
            StatementHelper.ProcessLoopBody(line, lines, lineIndex, blockEnd, context.Loops);
        }
    }

    //Converts a Declare statement into a DllImport declaration.
    public static void ConvertDeclare(string access, ref string line, out string attribute)
    {
        string indent = StringHelper.LeadingWhitespace(line);
        // A Declare without access becomes Public, and the line is rebuilt so the positional
        // tokens below always start with the access keyword.
        if (access.Length == 0)
        {
            access = "Public";
            line = indent + access + " " + line.TrimStart();
        }

        string text = line.Trim();
        string parameters = "";
        int openPos = text.IndexOf('(');
        int closePos = Brackets.MatchingClose(text, openPos);
        // openPos == closePos - 1 means an empty "()", which leaves parameters empty.
        if (openPos != closePos - 1)
        {
            parameters = text.Substring(openPos + 1, closePos - openPos - 1);
        }

        bool hasOptional;
        // Parameters are converted without being registered; the collected type list is thrown
        // away.
        string cppParameters = ConvertParameterList(parameters, out hasOptional, false, false, new List<string>(), false, false);

        string returnType, returnGenerics, indirection, arrayReturnType;
        int declarePos = StringHelper.IndexOfWord(text, "Declare", 0, true);
        if (StringHelper.IndexOfWord(text, "Function", declarePos, true) > -1)
        {
            string declaredReturnType, typeName, generics, arraySuffix;
            // A Function with nothing after its parameter list returns Object; otherwise the type
            // follows " As ", skipped as four characters.
            if (closePos + 1 == text.Length)
            {
                declaredReturnType = "Object";
            }
            else
            {
                string afterParameters = text.Substring(closePos + 1);
                int asPos = StringHelper.IndexOfOutsideStrings(afterParameters, " " + VBKeywords.As + " ", 0, false, true);
                declaredReturnType = afterParameters.Substring(asPos + 4).Trim();
            }

            TypeParser.SplitType(declaredReturnType, out typeName, out generics, out arraySuffix);
            returnType = TypeNames.ConvertTypeName(typeName);
            returnGenerics = Generics.Normalize(generics);
            indirection = CppTypes.GetIndirection(returnType, false);
            if (arraySuffix.Length > 0)
            {
                arrayReturnType = CppTypes.ArrayType(returnType, arraySuffix, generics, indirection);
            }
            else
            {
                arrayReturnType = "";
            }
        }
        else
        {
            returnType = "void";
            returnGenerics = "";
            indirection = "";
            arrayReturnType = "";
        }

        // Tokens are split at spaces before '('. For "Public Declare Function F Lib "x" Alias
        // "y"", [2] is Function, [3] is the name, [5] the library and [7] the alias. A charset
        // keyword in [2] shifts each of these by one.
        string[] parts = StringHelper.SplitOutsideGroups(text.Substring(0, openPos), ' ', false);
        bool hasCharSet;
        string charSet;
        string exactSpelling;
        int aliasIndex;
        // aliasIndex is one past the alias value's slot, so the alias exists only when the token
        // count reaches it: 8 tokens without a charset, 9 with one.
        if (parts[2] == VBKeywords.Function || parts[2] == VBKeywords.Sub)
        {
            hasCharSet = false;
            charSet = "Ansi";
            exactSpelling = "true";
            aliasIndex = 8;
        }
        else
        {
            hasCharSet = true;
            aliasIndex = 9;
            // Unicode and Ansi keep exact spelling; any other charset keyword maps to Auto with
            // ExactSpelling false.
            switch (parts[2].ToUpper())
            {
                case "UNICODE":
                    charSet = "Unicode";
                    exactSpelling = "true";
                    break;
                case "ANSI":
                    charSet = "Ansi";
                    exactSpelling = "true";
                    break;
                default:
                    charSet = "Auto";
                    exactSpelling = "false";
                    break;
            }
        }

        string library, methodName;
        if (hasCharSet)
        {
            methodName = parts[4];
            library = parts[6];
        }
        else
        {
            methodName = parts[3];
            library = parts[5];
        }

        string entryPoint = "";
        if (parts.Length >= aliasIndex)
        {
            entryPoint = parts[aliasIndex - 1];
            entryPoint = entryPoint.Replace("\"", "");
        }

        // The attribute is built with dots and converted to '::' at the end. It names the entry
        // point (the alias if given, else the method name), the library exactly as written, the
        // charset and SetLastError.
        string interop = "System::Runtime::InteropServices";
        if (entryPoint.Length == 0)
        {
            attribute = indent + "[" + interop + ".DllImport(" + library + ", EntryPoint=\"" + methodName + "\", ExactSpelling=" + exactSpelling + ", CharSet=" + interop + ".CharSet." + charSet + ", SetLastError=true)]";
        }
        else
        {
            attribute = indent + "[" + interop + ".DllImport(" + library + ", EntryPoint=\"" + entryPoint + "\", ExactSpelling=" + exactSpelling + ", CharSet=" + interop + ".CharSet." + charSet + ", SetLastError=true)]";
        }

        string cppAccess = AccessModifiers.ToCpp(access);
        // The declaration becomes "<access> static <return type> Name(<params>)", with array
        // return types using ArrayType plus a pointer.
        if (arrayReturnType.Length > 0)
        {
            line = indent + cppAccess + " static " + arrayReturnType + CppTypes.FormatIndirection("*") + methodName + "(" + cppParameters + ")";
        }
        else
        {
            line = indent + cppAccess + " static " + returnType + returnGenerics + CppTypes.FormatIndirection(indirection) + methodName + "(" + cppParameters + ")";
        }

        attribute = StringHelper.ReplaceText(attribute, ".", "::", true, false, true);
        line = StringHelper.ReplaceText(line, ".", "::", true, false, true);
    }

    //Removes the "From" keyword of collection initializers.
    public static void RemoveFromKeyword(ref string line)
    {
        if (line.IndexOf('{') > -1)
        {
            // "From {" is first collapsed to "From{", so a single word search finds every
            // collection initializer; "New List(Of Integer) From {1, 2}" ends as "New List(Of
            // Integer) {1, 2}".
            line = StringHelper.ReplaceKeyword(line, "From {", "From{", true, false);
            int fromPos = -1;
            while ((fromPos = StringHelper.IndexOfWord(line, "From{", fromPos + 1, false)) > -1)
            {
                line = line.Remove(fromPos, "From".Length);
            }
        }
    }

    //Adds the array creation type in front of brace initializers.
    public static void AddArrayCreation(ref string line, bool insideInitializer, MethodSignature method)
    {
        int bracePos = -1;
        // Each '{' outside strings is examined. An unmatched brace ends the method and leaves
        // later braces untouched.
        while ((bracePos = StringHelper.IndexOfOutsideStrings(line, '{', bracePos + 1)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            int closeBrace = Brackets.MatchingClose(line, bracePos);
            if (closeBrace == -1)
            {
                return;
            }

            // Only top-level braces, not nested in another brace or square bracket, with text
            // before them and non-empty contents, can need a creation type.
            if (!Brackets.IsInside(line, bracePos, BracketKind.Curly) && !Brackets.IsInside(line, bracePos, BracketKind.Square) && line.Substring(0, bracePos).Trim().Length != 0 && Brackets.InnerText(line, bracePos, closeBrace).Length != 0)
            {
                bool needsType = false;
                // A brace passed as an argument, right after '(' or ',', needs a type, as do
                // "return {...}" and "= {...}" outside an initializer.
                if (Brackets.IsInside(line, bracePos, BracketKind.Round))
                {
                    char preceding = StringHelper.PreviousNonSpaceChar(line, bracePos - 1);
                    if (preceding == '(' || preceding == ',')
                    {
                        needsType = true;
                    }
                }

                if (!insideInitializer)
                {
                    if (line.Substring(0, bracePos).Trim() == "return")
                    {
                        needsType = true;
                    }
                    else if (StringHelper.EndsWithAt(line, bracePos - 1, '=', true))
                    {
                        needsType = true;
                    }
                }

                if (needsType)
                {
                    if (!insideInitializer)
                    {
                        // A return uses the method's return type: with vectors the type name is
                        // placed before the brace, otherwise "new array<T> ". The method then
                        // returns, so later braces on the line are not examined.
                        if (method != null && method.ReturnType.Length > 0 && line.Substring(0, bracePos).Trim() == "return")
                        {
                            string returnIndirection = CppTypes.GetIndirection(method.ReturnType, false);
                            if (Options.Conversion.ArraysAsVectors)
                            {
                                line = line.Insert(bracePos, method.ReturnType + method.ReturnGenerics + returnIndirection + " ");
                                return;
                            }

                            line = line.Insert(bracePos, "new array<" + method.ReturnType + method.ReturnGenerics + returnIndirection + "> ");
                            return;
                        }

                        // For an assignment the type of the left side is inferred; on success "new
                        // array<...> " is inserted and the method returns.
                        if (StringHelper.EndsWithAt(line, bracePos - 1, '=', true))
                        {
                            int equalsPos = line.LastIndexOf('=', bracePos);
                            string targetType, targetGenerics, targetArray;
                            if (Types.TryInferType(line.Substring(0, equalsPos).Trim(), out targetType, out targetGenerics, out targetArray, true, false))
                            {
                                string targetIndirection = CppTypes.GetIndirection(targetType, false);
                                line = line.Insert(bracePos, "new array<" + targetType + targetGenerics + targetIndirection + "> ");
                                return;
                            }
                        }
                    }

                    // The fallback infers the element type from the braces. After insertion, the
                    // next search finds the same brace again, but it now follows '>' rather than
                    // '(', ',' or '=' and is not typed twice.
                    string elementType, elementGenerics, elementArray;
                    Declarations.InferArrayElementType(line, bracePos, out elementType, out elementGenerics, out elementArray);
                    if (elementType.Length > 0)
                    {
                        string elementIndirection = CppTypes.GetIndirection(elementType, false);
                        line = line.Insert(bracePos, "new array<" + elementType + elementGenerics + elementIndirection + "> ");
                    }
                }
            }
        }
    }

    public static void ConvertLiteralsAndTypes(ref string line)
    {
        // Literals are converted before type names.
        Literals.Convert(ref line);
        line = TypeNames.ConvertTypesInLine(line);
    }

    /// <summary>
    /// Nested types lose their access keyword entirely. Top-level types map each keyword to its C++
    /// counterpart, and "public " is prepended when there is none.
    /// </summary>
    private static void ConvertAccessModifier(ref string line, string access, bool isNested)
    {
        if (isNested)
        {
            if (access.Length > 0)
            {
                line = StringHelper.ReplaceKeyword(line, access + " ", "", false, true);
                return;
            }
        }
        else
        {
            if (access.Length > 0)
            {
                // "Protected Friend" is replaced before Friend and Protected separately, so it
                // becomes "protected" rather than "protected public"; Friend alone maps to
                // "public".
                line = StringHelper.ReplaceKeyword(line, VBKeywords.Protected + " " + VBKeywords.Friend, "protected", false, true);
                line = StringHelper.ReplaceKeyword(line, VBKeywords.Public, "public", false, true);
                line = StringHelper.ReplaceKeyword(line, VBKeywords.Private, "private", false, true);
                line = StringHelper.ReplaceKeyword(line, VBKeywords.Friend, "public", false, true);
                line = StringHelper.ReplaceKeyword(line, VBKeywords.Protected, "protected", false, true);
                return;
            }

            line = StringHelper.LeadingWhitespace(line) + "public " + line.Trim();
        }
    }

    public static void ConvertStructureHeader(string access, ref string line)
    {
        line = StringHelper.ReplaceKeyword(line, "Partial ", "", false, true);
        // Nesting comes from TypeContext rather than a parameter, unlike ConvertClassHeader.
        ConvertAccessModifier(ref line, access, TypeContext.Current.IsNestedType);
        line = StringHelper.ReplaceKeyword(line, VBKeywords.Structure, "class", false, true);
        line = StringHelper.ReplaceKeyword(line, VBKeywords.Shadows + " ", "", false, true);
    }

    public static void ConvertClassHeader(HeaderKind kind, string access, ref string line, bool isNested)
    {
        line = StringHelper.ReplaceKeyword(line, "Partial ", "", false, true);
        ConvertAccessModifier(ref line, access, isNested);
        line = StringHelper.ReplaceKeyword(line, VBKeywords.Class, "class", false, true);
        line = StringHelper.ReplaceKeyword(line, VBKeywords.Shadows + " ", "", false, true);

        // Modules and NotInheritable classes become "final" classes; MustInherit is simply
        // removed. " final" is appended to the end of the header line.
        bool isFinal = false;
        if (kind == HeaderKind.ModuleHeader)
        {
            line = StringHelper.ReplaceKeyword(line, VBKeywords.Module + " ", "class ", false, true);
            isFinal = true;
        }
        else if (StringHelper.IndexOfWord(line, VBKeywords.MustInherit, 0, true) > -1)
        {
            line = StringHelper.ReplaceKeyword(line, VBKeywords.MustInherit + " ", "", false, true);
        }
        else if (StringHelper.IndexOfWord(line, VBKeywords.NotInheritable, 0, true) > -1)
        {
            line = StringHelper.ReplaceKeyword(line, VBKeywords.NotInheritable + " ", "", false, true);
            isFinal = true;
        }

        if (isFinal)
        {
            line = line + " final";
        }
    }

    public static void ConvertEnumHeader(string access, ref string line, bool isNested, List<string> enumNames, out TypeKind underlyingKind)
    {
        // The enum name is recorded, qualified with the outer type when there is one, before the
        // header is rewritten.
        string enumName = Declarations.GetTypeName(line);
        enumNames.Add((TypeContext.Current.OuterTypeName.Length > 0 ? TypeContext.Current.OuterTypeName + "." : "") + enumName);
        ConvertAccessModifier(ref line, access, isNested);
        line = StringHelper.ReplaceKeyword(line, VBKeywords.Enum, "enum class", false, true);
        line = StringHelper.ReplaceKeyword(line, VBKeywords.Shadows + " ", "", false, true);

        bool hasUnderlyingType;
        string cppUnderlyingType;
        // An explicit underlying type sets underlyingKind; without one the kind is Int and no ":
        // type" is written.
        int asPos = StringHelper.IndexOfWord(line, VBKeywords.As, 0, true);
        if (asPos > -1)
        {
            string underlyingType = line.Substring(asPos + VBKeywords.As.Length).Trim();
            underlyingKind = Types.KindOf(underlyingType);
            cppUnderlyingType = TypeNames.ConvertTypeName(underlyingType);
            hasUnderlyingType = true;
        }
        else
        {
            underlyingKind = TypeKind.Int;
            cppUnderlyingType = "";
            hasUnderlyingType = false;
        }

        // The line is rebuilt from its prefix through "enum class" plus the name, which drops any
        // "As" clause. "Public Enum Color As Byte" becomes "public enum class Color: " followed by
        // the C++ name for Byte.
        int enumPos = StringUtil.IndexOfOrdinal(line, " enum");
        line = line.Substring(0, enumPos + "enum class ".Length) + " " + enumName;
        if (hasUnderlyingType && cppUnderlyingType.Length > 0)
        {
            line = line + ": " + cppUnderlyingType;
        }
    }

    public static void ConvertInterfaceHeader(string headerName, string access, ref string line, out string templateParameters, out string constraints)
    {
        line = StringHelper.ReplaceKeyword(line, "Partial ", "", false, true);
        ConvertAccessModifier(ref line, access, TypeContext.Current.IsNestedType);
        line = StringHelper.ReplaceKeyword(line, VBKeywords.Interface, "class", false, true);
        line = StringHelper.ReplaceKeyword(line, VBKeywords.Shadows + " ", "", false, true);

        // A header with an Of word goes through ConvertGenericParameters, which also produces the
        // template parameters and constraints; other headers return empty outputs.
        if (StringHelper.IndexOfWord(line, "Of", 0, true) > -1)
        {
            ConvertGenericParameters(ref line, out templateParameters, out constraints);
            line = line.TrimEnd();
            return;
        }

        templateParameters = "";
        constraints = "";
    }

    //Converts multiline lambdas, the body of which follows the lambda header on the same line.
    public static void ConvertMultilineLambdas(ref string line, LineConverter.Context context)
    {
        if (line.IndexOf('(') == -1)
        {
            return;
        }

        foreach (string keyword in LambdaKeywords)
        {
            int keywordPos = -1;
            while ((keywordPos = StringHelper.IndexOfWord(line, keyword, keywordPos + 1, true)) > -1)
            {
                if (App.CancelRequested)
                {
                    return;
                }

                if (StringHelper.NextNonSpaceChar(line, keywordPos + keyword.Length) == '(')
                {
                    int openPos = line.IndexOf('(', keywordPos);
                    int closePos = Brackets.MatchingClose(line, openPos);
                    // Only a header whose ')' is not the last character has a body on the same
                    // line.
                    if (closePos > -1 && closePos < line.Length - 1)
                    {
                        string rest = line.Substring(closePos + 1).TrimStart();
                        // A body that already starts with the lambda token was converted earlier
                        // and is skipped.
                        if (!StringUtil.StartsWithOrdinal(rest, "TangibleLambdaToken"))
                        {
                            // Bodies starting with Aggregate or Select may contain one top-level
                            // comma that belongs to the query, so the first such comma is passed
                            // over.
                            bool skipsFirstComma = StringHelper.StartsWithAt(rest, 0, VBKeywords.Aggregate, false, false, true) || StringHelper.StartsWithAt(rest, 0, VBKeywords.Select, false, false, true);
                            bool skippedComma = false;
                            int bodyEnd = line.Length - 1;
                            int bodyStart = StringUtil.IndexOfOrdinal(line, rest, closePos + 1);
                            int parenDepth = 0;
                            int braceDepth = 0;

                            // The body ends at the first top-level comma, or before a ')' or '}'
                            // that closes an enclosing group. In "Foo(Function(x) x + 1, 2)" the
                            // body is "x + 1" and the remainder is ", 2)".
                            for (int index = bodyStart; index < line.Length; index++)
                            {
                                if (line[index] == ',' && parenDepth == 0 && braceDepth == 0)
                                {
                                    if (skipsFirstComma)
                                    {
                                        if (skippedComma)
                                        {
                                            bodyEnd = index - 1;
                                            break;
                                        }
                                        skippedComma = true;
                                        continue;
                                    }
                                    bodyEnd = index - 1;
                                    break;
                                }

                                if (line[index] == '(')
                                {
                                    parenDepth++;
                                }
                                else if (line[index] == ')')
                                {
                                    parenDepth--;
                                    if (parenDepth < 0 && braceDepth == 0)
                                    {
                                        bodyEnd = index - 1;
                                        break;
                                    }
                                }
                                else if (line[index] == '{')
                                {
                                    braceDepth++;
                                }
                                else if (line[index] == '}')
                                {
                                    braceDepth--;
                                    if (braceDepth < 0 && parenDepth == 0)
                                    {
                                        bodyEnd = index - 1;
                                        break;
                                    }
                                }
                            }

                            string body = line.Substring(bodyStart, 1 + bodyEnd - bodyStart);
                            int bodyPos = StringUtil.IndexOfOrdinal(line, body, bodyStart);
                            string remainder;
                            if (bodyPos + body.Length < line.Length)
                            {
                                remainder = line.Substring(bodyPos + body.Length);
                            }
                            else
                            {
                                remainder = "";
                            }

                            // Function bodies become return statements unless they already start
                            // with "return".
                            if (keyword == VBKeywords.Function && !StringUtil.StartsWithOrdinal(body, "return"))
                            {
                                body = "return " + body;
                            }

                            bool isIterator = StringHelper.EndsWithAt(line, openPos - 1, "Iterator Function", true, false, true);
                            // A lambda scope is pushed onto context.Lambdas. While that stack is
                            // non-empty, ConvertFieldDeclaration does not turn statics into static
                            // inline members.
                            context.Lambdas.Push(new LambdaScope(isIterator));
                            string convertedBody;
                            LambdaConverter.ConvertBody(new List<string>() { StringHelper.LineStart + Indentation.Unit + body }, out convertedBody);
                            // The header stays as it is; the body is replaced by its converted
                            // form and the remainder after the body is kept.
                            line = line.Substring(0, closePos + 1) + convertedBody + remainder;
                        }
                    }
                }
            }
        }
    }

    //Converts single line lambda headers, e.g. "Function(x)" to "(x) =>".
    public static void ConvertSingleLineLambdas(ref string line)
    {
        if (line.IndexOf('(') == -1)
        {
            return;
        }

        foreach (string keyword in LambdaKeywords)
        {
            int keywordPos = -1;
            while ((keywordPos = StringHelper.IndexOfWord(line, keyword, keywordPos + 1, true)) > -1)
            {
                if (App.CancelRequested)
                {
                    return;
                }

                if (StringHelper.NextNonSpaceChar(line, keywordPos + keyword.Length) == '(')
                {
                    int openPos = line.IndexOf('(', keywordPos);
                    int closePos = Brackets.MatchingClose(line, openPos);
                    if (closePos > -1)
                    {
                        // The Iterator modifier is removed, and every saved position shifts left
                        // by its length so the replacement range stays correct.
                        if (StringHelper.EndsWithAt(line, openPos - 1, "Iterator Function", true, false, true))
                        {
                            int iteratorPos = StringHelper.LastIndexOfWordBefore(line, "Iterator", openPos, true);
                            line = line.Remove(iteratorPos, "Iterator".Length);
                            keywordPos -= "Iterator".Length;
                            openPos -= "Iterator".Length;
                            closePos -= "Iterator".Length;
                        }

                        string lambdaParameters = Brackets.InnerText(line, openPos);
                        // "Function(x As Integer) x * 2" becomes "(x As Integer) => x * 2"; the
                        // parameters are copied unchanged.
                        line = StringUtil.ReplaceRange(line, keywordPos, 1 + closePos - keywordPos, "(" + lambdaParameters + ") =>");
                    }
                }
            }
        }
    }

    //Converts the remaining CType calls into conversion functions or static_cast.
    public static void ConvertCTypeCalls(ref string line)
    {
        int ctypePos = -1;
        while ((ctypePos = StringHelper.IndexOfOutsideStrings(line, "CType(", ctypePos + 1, false, true)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            // The search matched "CType(", so this offset is the opening parenthesis.
            int openPos = ctypePos + "CType".Length;
            int closePos = Brackets.MatchingClose(line, openPos);
            string[] arguments = StringHelper.SplitOutsideGroups(Brackets.GroupContents(line, openPos), ',', false);
            if (arguments.Length == 2)
            {
                string expression = arguments[0].Trim();
                string targetType = arguments[1].Trim();
                // A quoted literal cast to wchar_t becomes a VB character literal by making sure
                // it ends in 'c', so CType("a", wchar_t) gives "a"c.
                if (targetType == "wchar_t" && StringHelper.IsQuotedLiteral(expression))
                {
                    if (StringHelper.EndsWithAt(expression, -1, "c", false, false, false))
                    {
                        line = StringUtil.ReplaceRange(line, ctypePos, 1 + closePos - ctypePos, expression);
                    }
                    else
                    {
                        line = StringUtil.ReplaceRange(line, ctypePos, 1 + closePos - ctypePos, expression + "c");
                    }
                }
                else
                {
                    // If a '.' follows the call, the replacement gets an extra pair of parentheses
                    // around it. A conversion function from Declarations is preferred; otherwise
                    // static_cast to the C++ type is used.
                    bool followedByMember = closePos + 1 < line.Length && StringHelper.NextNonSpaceChar(line, closePos + 1) == '.';
                    string conversionFunction = Declarations.ConversionFunctionFor(targetType);
                    if (conversionFunction.Length > 0)
                    {
                        line = StringUtil.ReplaceRange(line, ctypePos, 1 + closePos - ctypePos, (followedByMember ? "(" : "") + conversionFunction + "(" + expression + ")" + (followedByMember ? ")" : ""));
                    }
                    else
                    {
                        line = StringUtil.ReplaceRange(line, ctypePos, 1 + closePos - ctypePos, (followedByMember ? "(" : "") + "static_cast<" + CppTypes.ToCppType(targetType) + ">(" + expression + ")" + (followedByMember ? ")" : ""));
                    }
                }
            }
        }
    }

    //Converts a VB parameter list into a C++ parameter list.
    public static string ConvertParameterList(string parameters, out bool hasOptionalParameters, bool registerParameters, bool typesOnly, List<string> parameterTypes, bool isExternal, bool checkCopyConstructor)
    {
        hasOptionalParameters = false;
        // An empty parameter string returns "" and leaves hasOptionalParameters false.
        if (parameters.Length == 0)
        {
            return "";
        }

        string result = "";
        bool needsComma = false;
        string[] parts = StringHelper.SplitOutsideGroups(parameters, ',', false);
        for (int index = 0; index < parts.Length; index++)
        {
            parts[index] = parts[index].Trim();
            string attributes;
            bool hasAttributes;
            // Leading "<...>" attributes are removed from the parameter text and only trigger a
            // note further down.
            if (StringHelper.StartsWithAt(parts[index], 0, '<', true))
            {
                hasAttributes = true;
                StatementHelper.ExtractAttributes(ref parts[index], out attributes);
            }
            else
            {
                hasAttributes = false;
                attributes = "";
            }

            string modifier, name, cppType, arraySuffix;
            bool isOptional, isParamArray;
            string symbolGenerics, cppGenerics, vbType;
            AccessModifiers.ParseParameter(parts[index], out modifier, out name, out cppType, out arraySuffix, out isOptional, out isParamArray, out symbolGenerics, out cppGenerics, attributes, out vbType);

            bool passByReference = false;
            bool isString = false;
            if (cppType == "std::wstring" && arraySuffix.Length == 0)
            {
                isString = true;
            }

            // Large value types without ByRef/ByVal modifiers are passed by reference; modifier
            // becomes "ref" so later checks treat them as modified.
            if (modifier.Length == 0 && !isString && CppTypes.IsLargeValueType(cppType, cppGenerics))
            {
                passByReference = true;
                modifier = "ref";
            }

            string defaultValue = "";
            string parameterText;
            bool isCopyConstructor;
            if (isOptional)
            {
                hasOptionalParameters = true;
                int equalsPos = parts[index].IndexOf('=');
                if (equalsPos > -1)
                {
                    string value = parts[index].Substring(equalsPos + 1).TrimStart();
                    // A Nothing default (already nullptr) for a value type or enumeration becomes
                    // a default-constructed value, for example "= Color()". Other defaults have
                    // ControlChars and Constants members converted.
                    if (cppGenerics.Length == 0 && arraySuffix.Length == 0 && value == "nullptr")
                    {
                        TypeDescriptor descriptor = new TypeDescriptor(cppType, cppGenerics);
                        if (descriptor.ValueTypeIndex > -1 || descriptor.EnumIndex > -1)
                        {
                            value = cppType + "()";
                        }
                    }
                    else
                    {
                        RuntimeMembers.ConvertControlChars(ref value, false, "ControlChars");
                        RuntimeMembers.ConvertConstants(ref value, false, "Constants");
                    }
                    defaultValue = " = " + value;
                }
            }

            if (needsComma)
            {
                result += ", ";
            }

            parameterText = "";
            if (hasAttributes)
            {
                Notes.Add(ConversionNote.NoEquivalentToAttributes);
            }

            isCopyConstructor = false;
            // Array parameters become "ArrayType*". The name is omitted when only types are wanted
            // and parameter names are not kept.
            if (arraySuffix.Length > 0)
            {
                string elementIndirection = CppTypes.GetIndirection(cppType, false);
                string arrayType = CppTypes.ArrayType(cppType, arraySuffix, cppGenerics, elementIndirection);
                string pointer = "*";
                if (typesOnly && !Options.Conversion.KeepParameterNames)
                {
                    parameterText = parameterText + arrayType + pointer;
                }
                else
                {
                    parameterText = parameterText + arrayType + CppTypes.FormatIndirection(pointer) + name;
                }
            }
            else
            {
                // Reference selection in order: by-ref large values, strings when
                // StringsByReference is set, value types when StructsByReference is set; otherwise
                // CppTypes decides based on whether a modifier exists.
                string indirection;
                if (passByReference)
                {
                    indirection = "&";
                }
                else if (isString && Options.Conversion.StringsByReference)
                {
                    indirection = "&";
                }
                else if (Types.IsValueType(cppType) && Options.Conversion.StructsByReference)
                {
                    indirection = "&";
                }
                else
                {
                    indirection = CppTypes.GetIndirection(cppType, (modifier.Length > 0));
                }

                // For non-external methods the option may use shared_ptr. With a modifier it
                // becomes "std::shared_ptr<T>&name".
                if (!isExternal && Options.Conversion.UseSharedPtrParameter(indirection, cppType))
                {
                    if (modifier.Length > 0)
                    {
                        parameterText = "std::shared_ptr<" + cppType + cppGenerics + ">" + CppTypes.FormatIndirection("&") + name;
                    }
                    else
                    {
                        parameterText = "std::shared_ptr<" + cppType + cppGenerics + "> " + name;
                    }
                }
                else
                {
                    // A single parameter whose type equals the enclosing type marks a copy
                    // constructor when checkCopyConstructor is set; ParameterQualifiers uses this
                    // to choose const and reference.
                    isCopyConstructor = checkCopyConstructor && parts.Length == 1 && TypeContext.Current.CurrentTypeName() == cppType;
                    bool addConst, useReference;
                    CppTypes.ParameterQualifiers(cppType, isString, passByReference, isExternal, (modifier.Length > 0), false, isCopyConstructor, out addConst, out useReference);
                    parameterText = parameterText + (addConst ? "const " : "") + cppType + cppGenerics;
                    if (typesOnly && !Options.Conversion.KeepParameterNames)
                    {
                        if (StringUtil.StartsWithChar(indirection, '&'))
                        {
                            parameterText += indirection;
                        }
                        else
                        {
                            parameterText += useReference ? "&" : indirection;
                        }
                    }
                    else
                    {
                        string formattedIndirection = CppTypes.FormatIndirection(useReference ? "&" : indirection);
                        parameterText = parameterText + formattedIndirection + name;
                    }
                }
            }

            // The type list receives the bare element type, even for array and ParamArray
            // parameters.
            parameterTypes.Add(cppType);
            parameterText = StringHelper.ReplaceText(parameterText, ".", "::", true, false, true);

            // ParamArray replaces the text built so far: a vector reference, or the type and name
            // followed by the array suffix.
            if (isParamArray)
            {
                if (Options.Conversion.ArraysAsVectors)
                {
                    parameterText = "std::vector<" + cppType + cppGenerics + "> &" + name;
                }
                else
                {
                    parameterText = cppType + cppGenerics + " " + name + arraySuffix;
                }
            }

            if (isOptional && defaultValue.Length > 0)
            {
                parameterText += defaultValue;
            }

            // When registering, the symbol table may give the parameter a different C++ name,
            // which then replaces the name as a whole word in the parameter text.
            if (registerParameters)
            {
                VariableEntry entry = Symbols.Current.AddVariable(name, 0, cppType, vbType, symbolGenerics, arraySuffix, false, false, false, false, false, false, false, isExternal, true, isCopyConstructor);
                if (entry != null && entry.CppName.Length > 0)
                {
                    parameterText = StringHelper.ReplaceKeyword(parameterText, name, entry.CppName, false, true);
                }
            }

            result += parameterText;
            needsComma = true;
        }

        return result;
    }

    //Converts explicit generic method calls.
    public static void ConvertGenericMethodCalls(ref string line)
    {
        // Generic call markers are only checked on lines that contain a '.'.
        if (line.IndexOf('.') == -1)
        {
            return;
        }

        int markerPos = -1;
        while ((markerPos = StringHelper.IndexOfWord(line, MemberAccess.GenericCallMarker, markerPos + 1, true)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            int afterMarker = markerPos + MemberAccess.GenericCallMarker.Length;
            // A marker at the end of the line, or one followed by '(' or '=', is not a generic
            // method call and is skipped.
            if (afterMarker == line.Length)
            {
                continue;
            }

            char next = StringHelper.NextNonSpaceChar(line, afterMarker);
            if (next == '(' || next == '=')
            {
                continue;
            }

            // The method name is read one character after the marker, assuming exactly one
            // separator.
            string methodName = Identifiers.QualifiedWordAt(line, afterMarker + 1);
            if (methodName.Length == 0)
            {
                continue;
            }

            int firstParen = line.IndexOf('(', markerPos);
            if (firstParen == -1)
            {
                continue;
            }

            string generics;
            int argumentsOpen;
            int nameEnd = StringUtil.IndexOfOrdinal(line, methodName, afterMarker + 1) + methodName.Length;
            char afterName = StringHelper.NextNonSpaceChar(line, nameEnd);
            // Type arguments can be "<...>" or "(Of ...)", and either must be followed by the
            // argument list; without type arguments the first '(' after the marker is used. An
            // "(Of ...)" that is unmatched or ends the line ends the whole method.
            if (afterName == '<')
            {
                int angleOpen = line.IndexOf('<', nameEnd);
                int angleClose = Brackets.MatchingAngleClose(line, angleOpen);
                if (StringHelper.NextNonSpaceChar(line, angleClose + 1) != '(')
                {
                    continue;
                }

                argumentsOpen = line.IndexOf('(', angleClose + 1);
                generics = line.Substring(angleOpen, 1 + angleClose - angleOpen);
            }
            else
            {
                if (afterName != '(')
                {
                    continue;
                }

                int parenPos = line.IndexOf('(', nameEnd);
                if (StringHelper.StartsWithAt(line, parenPos, "(Of ", false, true, true))
                {
                    int ofClose = Brackets.MatchingClose(line, parenPos);
                    if (ofClose == -1 || ofClose == line.Length - 1)
                    {
                        return;
                    }

                    if (StringHelper.NextNonSpaceChar(line, ofClose + 1) != '(')
                    {
                        continue;
                    }

                    argumentsOpen = line.IndexOf('(', ofClose + 1);
                    generics = line.Substring(parenPos, 1 + ofClose - parenPos);
                }
                else
                {
                    argumentsOpen = firstParen;
                    generics = "";
                }
            }

            int callStart, callEnd;
            // Only when the call's extent can be found is a ConversionCall applied over it; the
            // helper may adjust the marker and argument positions.
            if (TypeParser.FindCallBounds(ref line, ref markerPos, ref argumentsOpen, out callStart, out callEnd))
            {
                string cppName = TypeNames.ConvertTypeName(methodName);
                ConversionCall conversion = new ConversionCall(methodName, cppName, generics, "", false, false, false, false, new TypeDescriptor(), false, false);
                int endPos = callEnd + 1;
                ConversionCall.Apply(conversion, ref line, ref callStart, ref endPos, null, -1, null);
            }
        }
    }

    //Converts object, array and anonymous type creation expressions.
    public static void ConvertNewExpressions(ref string line, StringBuilder declarations, LineConverter.Context context, bool suppressAnonymousTypes)
    {
        if (line.IndexOf(')') > -1 && line.IndexOf('{') > -1)
        {
            // "){}" gets a space so that empty brace initializers after arguments are recognised
            // consistently.
            line = StringHelper.ReplaceText(line, "){}", ") {}", true, true, true);
        }

        int newPos = -1;
        while ((newPos = StringHelper.IndexOfWord(line, "new", newPos + 1, true)) > -1)
        {
            if (App.CancelRequested)
            {
                return;
            }

            // "new" must be followed by a space or end the line; this skips words that merely
            // start with it.
            if (newPos + "new".Length < line.Length && line[newPos + "new".Length] != ' ')
            {
                continue;
            }

            string typeText = Identifiers.QualifiedWordAt(line, newPos + "new ".Length);
            // "new With {...}" is an anonymous type, handled only when a declarations buffer and
            // context are given and anonymous types are not suppressed. Every path ends in
            // continue.
            if (typeText == VBKeywords.With)
            {
                //anonymous type: generate a class for it
                if (declarations != null && context != null && !suppressAnonymousTypes)
                {
                    int withPos = StringUtil.IndexOfOrdinal(line, typeText, newPos);
                    if (StringHelper.NextNonSpaceChar(line, withPos + typeText.Length) == '{')
                    {
                        int openBrace = line.IndexOf('{', withPos);
                        int closeBrace = Brackets.MatchingClose(line, openBrace);
                        if (closeBrace > -1)
                        {
                            string members = Brackets.InnerText(line, openBrace, closeBrace);
                            if (members.Length > 0)
                            {
                                List<string> memberTypes = new List<string>();
                                List<string> memberNames = new List<string>();
                                List<string> memberValues = new List<string>();
                                bool allTyped = true;
                                foreach (string memberText in StringHelper.SplitOutsideGroups(members, ',', false))
                                {
                                    string member = memberText.Trim();
                                    // Members may start with "Key ". A member is either ".Name =
                                    // value" (leading dots trimmed) or a bare qualified identifier
                                    // whose last segment is the name.
                                    if (StringUtil.StartsWithOrdinal(member, "Key "))
                                    {
                                        member = member.Substring("Key ".Length);
                                    }

                                    string value, memberName;
                                    int equalsPos = member.IndexOf('=');
                                    if (equalsPos == -1)
                                    {
                                        if (!Identifiers.IsQualifiedIdentifier(member))
                                        {
                                            allTyped = false;
                                            break;
                                        }

                                        memberName = Identifiers.LastSegment(member, -1);
                                        value = member;
                                    }
                                    else
                                    {
                                        memberName = member.Substring(0, equalsPos).Trim().TrimStart('.', ' ');
                                        value = member.Substring(equalsPos + 1).Trim();
                                    }

                                    string valueType, valueGenerics, valueArray;
                                    // Every member value must have an inferable type. The first
                                    // failure stops generation and leaves the expression
                                    // unchanged, but members registered before it stay in the
                                    // symbol table.
                                    if (Types.TryInferType(value, out valueType, out valueGenerics, out valueArray, false, false))
                                    {
                                        memberNames.Add(memberName);
                                        memberValues.Add(value);
                                        string cppMemberType = TypeNames.ConvertTypeName(valueType);
                                        memberTypes.Add(cppMemberType + valueGenerics + valueArray);

                                        string target = line.Substring(0, newPos).Trim();
                                        string targetName;
                                        if (StringUtil.EndsWithChar(target, '=') && target.IndexOf('(') == -1)
                                        {
                                            targetName = Identifiers.TrailingIdentifier(target.TrimEnd('=', ' '), -1);
                                        }
                                        else
                                        {
                                            targetName = "";
                                        }

                                        // Members are registered as "target.member" using the
                                        // assigned variable's name, or with an empty prefix when
                                        // the new is not a plain assignment.
                                        Symbols.Current.AddVariable(targetName + "." + memberName, 0, cppMemberType, valueType, valueGenerics, valueArray, false, false, false, false, false, false, false, false, false, false);
                                    }
                                    else
                                    {
                                        allTyped = false;
                                        break;
                                    }
                                }

                                if (allTyped)
                                {
                                    // Example: "p = new With {.Name = n, .Age = 3}" appends a
                                    // class AnonymousType with public fields Name and Age and a
                                    // constructor initialising both, and the line becomes "p =
                                    // AnonymousType(n, 3)".
                                    string anonymousType = NextAnonymousTypeName;
                                    string indent = StringHelper.LeadingWhitespace(line);
                                    declarations.Append("\r\n" + indent + "class " + anonymousType);
                                    declarations.Append("\r\n" + indent + "{");
                                    declarations.Append("\r\n" + indent + "public:");

                                    string constructorParameters = "";
                                    string constructorArguments = "";
                                    for (int index = 0; index < memberTypes.Count; index++)
                                    {
                                        if (index > 0)
                                        {
                                            constructorParameters += ", ";
                                            constructorArguments += ", ";
                                        }

                                        constructorArguments += memberValues[index];
                                        constructorParameters = constructorParameters + memberTypes[index] + " " + memberNames[index];
                                        declarations.Append("\r\n" + indent + Indentation.Unit + memberTypes[index] + " " + memberNames[index] + ";");
                                    }

                                    declarations.Append("\r\n\r\n" + indent + Indentation.Unit + anonymousType + "(" + constructorParameters + ") : ");
                                    for (int index = 0; index < memberTypes.Count; index++)
                                    {
                                        if (index > 0)
                                        {
                                            declarations.Append(", ");
                                        }
                                        declarations.Append(memberNames[index] + "(" + memberNames[index] + ")");
                                    }

                                    declarations.Append(" {}");
                                    declarations.Append("\r\n" + indent + "};");

                                    string assignmentTarget = line.Substring(0, newPos).Trim();
                                    // Only a simple assignment target with no parentheses is
                                    // recorded as an anonymous-type variable.
                                    if (StringUtil.EndsWithChar(assignmentTarget, '=') && assignmentTarget.IndexOf('(') == -1)
                                    {
                                        string variable = Identifiers.TrailingIdentifier(assignmentTarget.TrimEnd('=', ' '), -1);
                                        if (variable.Length > 0)
                                        {
                                            AddAnonymousTypeVariable(variable);
                                        }
                                    }

                                    line = StringUtil.ReplaceRange(line, newPos, 1 + closeBrace - newPos, anonymousType + "(" + constructorArguments + ")");
                                }
                            }
                        }
                    }
                }
                continue;
            }

            string typeName = typeText;
            int afterType = newPos + "new ".Length + typeName.Length;
            // "new array<" expressions were already created by AddArrayCreation and are skipped.
            if (typeName == "array" && StringHelper.NextNonSpaceChar(line, afterType) == '<')
            {
                continue;
            }

            //object initializers: "new T(...) With {...}" and "new T With {...}"
            if (afterType < line.Length && StringHelper.NextNonSpaceChar(line, afterType) == '(')
            {
                int argumentsOpen = line.IndexOf('(', newPos);
                int argumentsClose = Brackets.MatchingRoundClose(line, argumentsOpen);
                if (argumentsClose > -1 && Identifiers.QualifiedWordAt(line, argumentsClose + 1) == VBKeywords.With)
                {
                    Notes.Add(ConversionNote.NoEquivalentToObjectInitializers);
                    if (typeName.Length > 0)
                    {
                        string cppName = TypeNames.ConvertTypeName(typeName);
                        if (Options.Conversion.UseSmartPointers)
                        {
                            string constructorArguments = line.Substring(argumentsOpen, 1 + argumentsClose - argumentsOpen);
                            line = StringUtil.ReplaceRange(line, newPos, 1 + argumentsClose - newPos, "std::make_shared<" + cppName + ">" + constructorArguments);
                        }
                    }
                    continue;
                }
            }
            else if (StringHelper.StartsWithAt(line, newPos, "new " + typeName + " " + VBKeywords.With, false, false, true))
            {
                if (typeName.Length > 0)
                {
                    string cppName = TypeNames.ConvertTypeName(typeName);
                    if (Options.Formatting.RemoveObjectInitializers)
                    {
                        line = line.Remove(newPos, ("new " + typeName + " " + VBKeywords.With).Length);
                    }
                    else if (Options.Conversion.UseSmartPointers)
                    {
                        Notes.Add(ConversionNote.NoEquivalentToObjectInitializers);
                        line = StringUtil.ReplaceRange(line, newPos, ("new " + typeName).Length, "std::make_shared<" + cppName + ">");
                    }
                }
                continue;
            }

            // Angle generics are kept as written. "(Of ...)" is converted in place, starting at
            // this new, with the C++ list going into generics. An unmatched '<' ends the method.
            bool hasAngleGenerics = afterType < line.Length && StringHelper.NextNonSpaceChar(line, afterType) == '<';
            bool hasGenerics;
            string generics = "";
            char nextChar;
            int nextPos;
            if (hasAngleGenerics)
            {
                hasGenerics = true;
            }
            else
            {
                hasGenerics = afterType < line.Length && StringHelper.StartsWithAt(line, afterType, "(Of ", true, false, true);
                if (hasGenerics)
                {
                    string symbolGenerics;
                    ConvertGenericArguments(ref line, out generics, out symbolGenerics, false, newPos, -1);
                }
            }

            if (hasGenerics)
            {
                int angleOpen = StringHelper.IndexOfOutsideStrings(line, '<', newPos);
                int angleClose = Brackets.MatchingAngleClose(line, angleOpen);
                if (angleClose > -1)
                {
                    nextPos = angleClose + 1;
                    nextChar = StringHelper.NextNonSpaceChar(line, nextPos);
                    if (hasAngleGenerics)
                    {
                        generics = line.Substring(angleOpen, 1 + angleClose - angleOpen);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                nextPos = afterType;
                nextChar = StringHelper.NextNonSpaceChar(line, nextPos);
            }

            string cppTypeName = TypeNames.ConvertTypeName(typeName);
            string indirection = CppTypes.GetIndirection(cppTypeName, false);

            //add missing constructor parentheses
            if (nextChar != '(' && nextChar != '[')
            {
                if (StringHelper.StartsWithAt(line, nextPos, "From", true, false, false))
                {
                    line = line.Insert(nextPos, "()");
                    nextChar = '(';
                }
                else if (hasGenerics || nextChar == '<')
                {
                    int angleOpen = StringHelper.IndexOfOutsideStrings(line, '<', newPos);
                    int angleClose = Brackets.MatchingAngleClose(line, angleOpen);
                    if (angleClose > -1)
                    {
                        if (angleClose == line.Length - 1)
                        {
                            line = line + "()";
                            nextChar = '(';
                        }
                        else
                        {
                            char afterGenerics = StringHelper.NextNonSpaceChar(line, angleClose + 1);
                            if (afterGenerics == '.')
                            {
                                int dotPos = line.IndexOf('.', angleClose + 1);
                                string member = TypeParser.ExpressionAfter(line, dotPos, ExpressionOptions.UnaryOps);
                                int memberEnd = StringUtil.IndexOfOrdinal(line, member, dotPos + 1) + member.Length;
                                if (memberEnd == line.Length)
                                {
                                    if (!StringUtil.EndsWithOrdinal(member, "()"))
                                    {
                                        line = line + "()";
                                        nextChar = '(';
                                    }
                                }
                                else if (StringHelper.NextNonSpaceChar(line, memberEnd) != '(')
                                {
                                    line = line.Insert(memberEnd, "()");
                                    nextChar = '(';
                                }
                            }
                            else if (afterGenerics == ':')
                            {
                                if (StringHelper.StartsWithAt(line, angleClose + 1, "::", false, true, true))
                                {
                                    int memberStart = angleClose + 1 + "::".Length;
                                    string member = TypeParser.ExpressionAfter(line, memberStart - 1, ExpressionOptions.UnaryOps);
                                    int memberEnd = StringUtil.IndexOfOrdinal(line, member, memberStart) + member.Length;
                                    if (memberEnd == line.Length)
                                    {
                                        if (!StringUtil.EndsWithOrdinal(member, "()"))
                                        {
                                            line = line + "()";
                                            nextChar = '(';
                                        }
                                    }
                                    else if (StringHelper.NextNonSpaceChar(line, memberEnd) != '(')
                                    {
                                        line = line.Insert(memberEnd, "()");
                                        nextChar = '(';
                                    }
                                }
                            }
                            else if (afterGenerics != '(')
                            {
                                line = line.Insert(angleClose + 1, "()");
                                nextChar = '(';
                            }
                        }
                    }
                }
                else
                {
                    line = line.Insert(nextPos, "()");
                    nextChar = '(';
                }
            }

            if (nextChar == '(')
            {
                // The argument list's closing parenthesis is matched while skipping generic
                // brackets.
                int argumentsOpen = line.IndexOf('(', afterType);
                int argumentsClose = Declarations.MatchingCloseSkippingGenerics(line, argumentsOpen);
                // For "New List(Of T)() From {...}", the braces become a list initializer using
                // the single type argument; with two type arguments they become a dictionary
                // initializer using the second one. Pointer stars are trimmed from the type.
                if (StringHelper.StartsWithAt(line, argumentsClose + 1, "From", true, false, false))
                {
                    //collection initializer
                    if (hasGenerics)
                    {
                        int afterFrom = StringHelper.IndexOfWord(line, "From", argumentsClose + 1, false) + "From".Length;
                        if (afterFrom < line.Length && StringHelper.NextNonSpaceChar(line, afterFrom) == '{')
                        {
                            int openBrace = line.IndexOf('{', afterFrom);
                            int closeBrace = Brackets.MatchingClose(line, openBrace);
                            if (closeBrace > -1)
                            {
                                List<string> typeArguments = Generics.Arguments(generics);
                                if (typeArguments.Count == 1)
                                {
                                    StatementHelper.ConvertInitializerList(ref line, typeArguments[0].TrimEnd('*', ' '), InitializerKind.ListType, openBrace, ref closeBrace);
                                }
                                else if (typeArguments.Count == 2)
                                {
                                    StatementHelper.ConvertInitializerList(ref line, typeArguments[1].TrimEnd('*', ' '), InitializerKind.DictionaryType, openBrace, ref closeBrace);
                                }
                            }
                        }
                    }
                }
                else if (StringHelper.NextNonSpaceChar(line, argumentsClose + 1) == '{')
                {
                    //array creation with an initializer
                    string newExpression = line.Substring(newPos, 1 + argumentsClose - newPos);
                    int expressionLength = newExpression.Length;
                    string bounds;
                    StatementHelper.ExtractArrayBounds(ref newExpression, out bounds, "");
                    int openBrace = line.IndexOf('{', argumentsClose);
                    string initializerText = Brackets.InnerText(line, openBrace);
                    int rank = Brackets.CountGroups(bounds, BracketKind.Square);
                    string convertedBounds = bounds;
                    bool boundsChanged = false;
                    StdLibrary.ConvertArraySpecifier(ref convertedBounds);
                    if (convertedBounds != bounds)
                    {
                        boundsChanged = true;
                    }
                    else if (bounds == "[]" && openBrace > -1 && !Options.Conversion.ArraysAsVectors)
                    {
                        bounds = CppTypes.ArraySizeFromInitializer(line, openBrace);
                    }

                    // Converted bounds with an empty initializer go to the vector or array
                    // creation helper. Single-rank raw arrays always go to the array helper. Other
                    // cases become "new ArrayType", with the size list passed as arguments only
                    // when it contains a comma.
                    if (boundsChanged && initializerText.Length == 0)
                    {
                        line = StringUtil.ReplaceRange(line, argumentsOpen, 1 + argumentsClose - argumentsOpen, bounds);
                        int boundsStart = argumentsOpen;
                        line = StringUtil.ReplaceRange(line, boundsStart, bounds.Length, convertedBounds);
                        int boundsEnd = boundsStart + convertedBounds.Length - 1;
                        bounds = convertedBounds;
                        if (Options.Conversion.ArraysAsVectors)
                        {
                            CppTypes.ConvertVectorCreation(ref line, newPos, bounds, boundsStart, boundsEnd, cppTypeName, generics);
                        }
                        else
                        {
                            CppTypes.ConvertArrayCreation(ref line, newPos, bounds, boundsStart, boundsEnd, cppTypeName, generics);
                        }
                    }
                    else if (!Options.Conversion.ArraysAsVectors && StringUtil.IndexOfOrdinal(bounds, "][") == -1)
                    {
                        line = StringUtil.ReplaceRange(line, argumentsOpen, 1 + argumentsClose - argumentsOpen, bounds);
                        int boundsStart = argumentsOpen;
                        line = StringUtil.ReplaceRange(line, boundsStart, bounds.Length, convertedBounds);
                        int boundsEnd = boundsStart + convertedBounds.Length - 1;
                        bounds = convertedBounds;
                        CppTypes.ConvertArrayCreation(ref line, newPos, bounds, boundsStart, boundsEnd, cppTypeName, generics);
                    }
                    else
                    {
                        string arrayType = CppTypes.ArrayType(cppTypeName, bounds, generics, indirection);
                        string size, creation;
                        if (rank > 1)
                        {
                            int firstClose = Brackets.MatchingClose(bounds, 0);
                            bounds = bounds.Substring(0, firstClose + 1);
                        }

                        size = bounds.Substring(1, bounds.Length - 2).Trim();
                        if (size.Length == 0 || !StringHelper.ContainsAnyOf(size, ","))
                        {
                            creation = "new " + arrayType;
                        }
                        else
                        {
                            creation = "new " + arrayType + "(" + size + ")";
                        }

                        line = StringUtil.ReplaceRange(line, newPos, expressionLength, creation);
                        StringHelper.NormalizeSpacing(ref line);
                    }

                    openBrace = line.IndexOf('{', newPos);
                    // The brace contents are converted to an initializer list only for non-empty
                    // rank-1 arrays.
                    if (initializerText.Trim().Length > 0 && rank == 1)
                    {
                        int closeBrace = Brackets.MatchingClose(line, openBrace);
                        StatementHelper.ConvertInitializerList(ref line, cppTypeName, InitializerKind.ArrayType, openBrace, ref closeBrace);
                    }
                }
                else if (CppTypes.CanDropNew(line, newPos))
                {
                    line = line.Remove(newPos, "new".Length + 1);
                }
                else if (!StringHelper.StartsWithAt(line, 0, "throw", true, true, true) || Options.Conversion.UseSmartPointers)
                {
                    // Non-primitive types and registered classes become make_shared with smart
                    // pointers. Otherwise "new T" gets the C++ type name, except for objects
                    // passed directly as an argument (followed by ',' or ')'), which become
                    // temporaries.
                    if (!TypeNames.IsPrimitive(cppTypeName) || ClassRegistry.IsClass(cppTypeName))
                    {
                        if (Options.Conversion.UseSmartPointers)
                        {
                            string makeShared = "std::make_shared<" + cppTypeName.Replace(".", "::") + generics + ">";
                            line = StringUtil.ReplaceRange(line, newPos, argumentsOpen - newPos, makeShared);
                        }
                        else
                        {
                            bool handled = false;
                            if ((context == null || context.AllowsTemporaries) && Brackets.IsInside(line, newPos, BracketKind.Round) && argumentsClose > -1 && argumentsClose + 1 < line.Length)
                            {
                                char following = StringHelper.NextNonSpaceChar(line, argumentsClose + 1);
                                if (following == ',' || following == ')')
                                {
                                    //an object passed as an argument can be a temporary
                                    if (!(IsControlStatement(line.Trim()) && !StringHelper.StartsWithAt(line, 0, "if", true, false, true) && !StringHelper.StartsWithAt(line, 0, "while", true, false, true)))
                                    {
                                        CppTypes.ConvertTemporaryNew(ref line, ref newPos, cppTypeName, generics, argumentsOpen, argumentsClose);
                                    }
                                    handled = true;
                                }
                            }

                            if (!handled)
                            {
                                line = StringUtil.ReplaceRange(line, newPos, "new ".Length + typeName.Length, "new " + cppTypeName.Replace(".", "::"));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A statement is a control statement if the text before its first '(' is one of the listed
    /// keywords, or if it starts with do, else, try or finally. Anything shorter than two
    /// characters is not one.
    /// </summary>
    private static bool IsControlStatement(string statement)
    {
        int parenPos = statement.IndexOf('(');
        string trimmed;
        if (parenPos > -1)
        {
            string keyword = statement.Substring(0, parenPos).Trim();
            if (keyword == "if" || keyword == "else if" || keyword == "for" || keyword == "while" || keyword == "switch" || keyword == "catch")
            {
                return true;
            }
        }

        trimmed = statement.Trim();
        if (trimmed.Length < 2)
        {
            return false;
        }

        if (StringHelper.StartsWithAt(trimmed, 0, "do", false, false, true) || StringHelper.StartsWithAt(trimmed, 0, "else", false, false, true) || StringHelper.StartsWithAt(trimmed, 0, "try", false, false, true) || StringHelper.StartsWithAt(trimmed, 0, "finally", false, false, true))
        {
            return true;
        }

        return false;
    }

    //Converts a generic argument list "(Of ...)" into "<...>".
    public static bool ConvertGenericArguments(ref string line, out string cppGenerics, out string symbolGenerics, bool removeOnly, int start, int limit)
    {
        cppGenerics = "";
        symbolGenerics = "";
        // Without any '(' there can be no "(Of" group, and the method returns false with empty
        // outputs.
        if (line.IndexOf('(') == -1)
        {
            return false;
        }

        int ofPos;
        if (start == -1)
        {
            ofPos = StringHelper.IndexOfOutsideStrings(line, "(Of", 0, false, true);
        }
        else
        {
            ofPos = StringHelper.IndexOfOutsideStrings(line, "(Of", start, false, true);
        }

        // The group must start within [start, limit]; -1 disables either bound.
        if (ofPos > -1 && (start == -1 || ofPos >= start) && (limit == -1 || ofPos <= limit))
        {
            int closePos = Brackets.MatchingClose(line, ofPos);
            int length = 1 + closePos - ofPos;
            // The inner text loses "Of"; an empty list gives "<>", as in an unbound generic type.
            string arguments = Brackets.InnerText(line, ofPos, closePos).Substring("Of".Length).Trim();
            if (arguments.Length == 0)
            {
                cppGenerics = "<>";
            }
            else
            {
                string nestedMember = "";
                // A member right after the group, such as List(Of T).Enumerator, is removed from
                // the line and attached to the generics; Enumerator maps to "::const_iterator".
                // The removal lies after closePos, so ofPos and length stay valid.
                if (line.Length > closePos + 1 && line[closePos + 1] == '.')
                {
                    nestedMember = TypeParser.ExpressionAfter(line, closePos + 1, ExpressionOptions.UnaryOps);
                    if (nestedMember.Length > 0)
                    {
                        line = line.Remove(closePos + 1, 1 + nestedMember.Length);
                    }
                }

                if (App.CancelRequested)
                {
                    return false;
                }

                string[] parts = StringHelper.SplitOutsideGroups(arguments, ',', false);
                string cppList = "";
                string symbolList = "";
                for (int index = 0; index < parts.Length; index++)
                {
                    if (index > 0)
                    {
                        cppList += ", ";
                        symbolList += ", ";
                    }

                    string argument = parts[index].Trim();
                    string nestedCpp, nestedSymbol;
                    // Each argument is converted recursively, so nested "(Of" groups become angle
                    // brackets first.
                    ConvertGenericArguments(ref argument, out nestedCpp, out nestedSymbol, false, -1, -1);

                    // Parenthesised arguments are tuples: each "Name As Type" element becomes
                    // "Type Name" using the C++ type, and the cpp and symbol lists both receive
                    // the same text.
                    if (StringUtil.StartsWithChar(argument, '(') && StringUtil.EndsWithChar(argument, ')'))
                    {
                        //tuple type
                        int tupleClose = Brackets.MatchingClose(argument, 0);
                        if (tupleClose > -1)
                        {
                            string tupleText = Brackets.InnerText(argument, 0, tupleClose);
                            if (tupleText.Length > 0)
                            {
                                string[] elements = StringHelper.SplitOutsideGroups(tupleText, ',', false);
                                argument = "(";
                                for (int elementIndex = 0; elementIndex < elements.Length; elementIndex++)
                                {
                                    if (elementIndex > 0)
                                    {
                                        argument += ", ";
                                    }

                                    string element = elements[elementIndex].Trim();
                                    int asPos = StringHelper.IndexOfWord(element, VBKeywords.As, 0, true);
                                    if (asPos > -1)
                                    {
                                        string elementType = element.Substring(asPos + VBKeywords.As.Length).TrimStart();
                                        string elementName = element.Substring(0, asPos).TrimEnd();
                                        elementType = CppTypes.ToCppType(elementType);
                                        elementType = Generics.Normalize(elementType);
                                        argument = argument + elementType + " " + elementName;
                                        if (App.TrackTypeNames)
                                        {
                                            UsedTypes.Add(elementType);
                                        }
                                    }
                                    else
                                    {
                                        element = CppTypes.ToCppType(element);
                                        element = Generics.Normalize(element);
                                        argument += element;
                                        if (App.TrackTypeNames)
                                        {
                                            UsedTypes.Add(element);
                                        }
                                    }
                                }
                                argument += ")";
                            }
                        }

                        cppList += argument;
                        symbolList += argument;
                    }
                    else
                    {
                        // The C++ list uses ToCppType while the symbol list keeps normalised VB
                        // names, so Symbols see the source types.
                        cppList += CppTypes.ToCppType(argument);
                        symbolList += Generics.Normalize(argument);
                        if (App.TrackTypeNames)
                        {
                            string usedName = Identifiers.QualifiedWordAt(argument, 0);
                            if (usedName.Length > 0)
                            {
                                UsedTypes.Add(usedName);
                            }
                        }
                    }
                }

                cppGenerics = "<" + cppList + ">";
                symbolGenerics = "<" + symbolList + ">";
                if (nestedMember.Length > 0)
                {
                    if (nestedMember == "Enumerator")
                    {
                        cppGenerics = cppGenerics + "::const_iterator";
                    }
                    else
                    {
                        cppGenerics = cppGenerics + "::" + nestedMember;
                    }
                    symbolGenerics = symbolGenerics + "." + nestedMember;
                }
            }

            // Example: with removeOnly, "Dim d As Dictionary(Of String, Integer)" becomes "Dim d
            // As Dictionary" and returns the converted "<..., ...>" through cppGenerics; without
            // removeOnly that list is inserted in place.
            line = line.Remove(ofPos, length);
            if (!removeOnly)
            {
                line = line.Insert(ofPos, cppGenerics);
            }
            return true;
        }

        return false;
    }

    public static void ReplaceVBKeywords(ref string line)
    {
        foreach (string keyword in KeywordReplacements.Keys)
        {
            // Applies each pair in dictionary order as whole keywords, for example "Me.x =
            // Nothing" becomes "this.x = nullptr".
            line = StringHelper.ReplaceKeyword(line, keyword, KeywordReplacements[keyword], true, true);
        }
    }

    public static void RestoreVBKeywords(ref string line)
    {
        // Reverse order restores "base" to MyBase before "@base" to "base", so MyBase and base are
        // told apart again.
        foreach (KeyValuePair<string, string> replacement in KeywordReplacements.Reverse())
        {
            line = StringHelper.ReplaceKeyword(line, replacement.Value, replacement.Key, true, true);
        }
    }

    //Converts the condition within the first pair of parentheses into a boolean expression.
    public static void ConvertCondition(ref string line)
    {
        // Only the first parenthesised group is treated as the condition; an unmatched '(' leaves
        // the line unchanged.
        int openPos = line.IndexOf('(');
        int closePos = Brackets.MatchingClose(line, openPos);
        if (closePos > -1)
        {
            string condition = Brackets.InnerText(line, openPos, closePos);
            ConditionConverter converter = new ConditionConverter(Types.NameOf(TypeKind.Boolean), "", "");
            // The condition is replaced only if the converter succeeds for a Boolean target;
            // otherwise the original text stays.
            if (converter.TryConvert(ref condition, false))
            {
                line = StringUtil.ReplaceRange(line, openPos + 1, closePos - openPos - 1, condition);
            }
        }
    }
}
