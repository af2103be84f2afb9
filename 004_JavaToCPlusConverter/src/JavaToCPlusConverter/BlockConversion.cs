using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JavaToCPlusConverter;
using JavaToCPlusConverter.JavaLanguageObjectModel;

/// <summary>
/// Converts a block of Java statements (a method body, a snippet or a lambda body) line by
/// line to C++ statements.
/// </summary>
internal static class BlockConversion
{
    /// <summary>
    /// State shared by a block conversion and the nested conversions it starts (lambda
    /// bodies).
    /// </summary>
    internal class TempConversionData
    {
        public bool IsLambdaBody;
        public bool insideLambdaExpressionConversion;
        public readonly List<string> HoldLambdaToken = new List<string>();
        public readonly List<string> TangibleConvertedMethodTokens = new List<string>();
        public readonly Dictionary<string, string> BlockCommentConversions = new Dictionary<string, string>();
        public readonly Dictionary<string, string> LineCommentConversions = new Dictionary<string, string>();

        /// <summary>
        /// Java types of the fields, parameters and locals in scope, by name.
        /// </summary>
        public readonly Dictionary<string, string> VariableTypes = new Dictionary<string, string>();

        /// <summary>
        /// Java types of the catch parameters in scope, by name (VariableTypes has them as Exception).
        /// </summary>
        public readonly Dictionary<string, string> CaughtTypes = new Dictionary<string, string>();

        /// <summary>
        /// The type whose member is being converted (null for snippet code).
        /// </summary>
        public JavaTypeDeclaration CurrentType;

        /// <summary>
        /// A member replacement rule applied to the statement being converted asks for the Java
        /// statement in a comment above it.
        /// </summary>
        public bool CommentOriginalStatement;

        /// <summary>
        /// The Java type the method being converted returns ("" for snippet code).
        /// </summary>
        public string ReturnType = "";
    }

    private static readonly Regex castRegex = new Regex(@"(?<![\w$)\]])\(\s*([A-Za-z_$][\w$.]*(?:\s*<[^()]*>)?)\s*\)\s*(?=[\w$(""'])");
    private static readonly HashSet<string> primitiveCasts = new HashSet<string> { "boolean", "byte", "char", "short", "int", "long", "float", "double" };
    // text in parentheses, also holding parentheses
    private const string parenthesized = @"\((?>[^()]+|\((?<d>)|\)(?<-d>))*(?(d)(?!))\)";
    // a name, called or not, with its elements
    private const string namePart = @"[A-Za-z_$][\w$]*(?:\s*" + parenthesized + @")?(?:\s*\[[^\[\]]*\])*";
    private static readonly Regex memberAccessRegex = new Regex(@"(?<![\w$.])((?:this\s*\.\s*)?[A-Za-z_$][\w$]*(?:\s*\[[^\[\].]*\])*)\s*\.\s*([A-Za-z_$][\w$]*)");

    private static readonly Dictionary<string, string> staticCalls = new Dictionary<string, string>
    {
        { "Math.abs", "std::abs" }, { "Math.max", "std::max" }, { "Math.min", "std::min" }, { "Math.sqrt", "std::sqrt" },
        { "Math.pow", "std::pow" }, { "Math.floor", "std::floor" }, { "Math.ceil", "std::ceil" }, { "Math.round", "std::llround" },
        { "Math.sin", "std::sin" }, { "Math.cos", "std::cos" }, { "Math.tan", "std::tan" }, { "Math.log", "std::log" }, { "Math.exp", "std::exp" },
        { "Integer.parseInt", "std::stoi" }, { "Long.parseLong", "std::stoll" }, { "Double.parseDouble", "std::stod" }, { "Float.parseFloat", "std::stof" },
        { "Math.PI", "M_PI" }, { "Integer.MAX_VALUE", "std::numeric_limits<int>::max()" }, { "Integer.MIN_VALUE", "std::numeric_limits<int>::min()" },
        { "Long.MAX_VALUE", "std::numeric_limits<long long>::max()" }, { "Long.MIN_VALUE", "std::numeric_limits<long long>::min()" },
        { "Double.MAX_VALUE", "std::numeric_limits<double>::max()" }
    };

    /// <summary>
    /// Code without its leading and trailing blank lines and the indentation all its lines
    /// share, indented by tabs: one per indentation step of the code.
    /// </summary>
    public static string LayOut(string code)
    {
        List<string> lines = code.Replace("\r\n", "\n").Split('\n').Select(l => l.TrimEnd()).ToList();
        while (lines.Count > 0 && lines[0].Length == 0)
        {
            lines.RemoveAt(0);
        }
        while (lines.Count > 0 && lines[lines.Count - 1].Length == 0)
        {
            lines.RemoveAt(lines.Count - 1);
        }
        int commonIndent = lines.Where(l => l.Length > 0).Select(l => l.Length - l.TrimStart().Length).DefaultIfEmpty(0).Min();
        int indentStep = lines.Where(l => l.Length > commonIndent && l[commonIndent] == ' ').Select(l => l.Length - commonIndent - l.Substring(commonIndent).TrimStart(' ').Length).DefaultIfEmpty(0).Min();
        for (int i = 0; i < lines.Count; i++)
        {
            string line = lines[i].Length >= commonIndent ? lines[i].Substring(commonIndent) : lines[i].TrimStart();
            string indent = line.Substring(0, line.Length - line.TrimStart().Length);
            lines[i] = (indentStep > 0 ? indent.Replace(new string(' ', indentStep), "\t") : indent) + line.TrimStart();
        }
        return string.Join("\r\n", lines);
    }

    /// <summary>
    /// Converts code (Java statements, literals and comments as tokens) to C++. With isNested
    /// and a parentData the conversion shares the parent's state (variables in scope, lambda
    /// tokens); otherwise it starts with new state. Lines keep their indentation. headerCode is
    /// always empty: a block declares nothing for the header.
    /// </summary>
    public static void convertBlock(string code, bool isNested, bool forFinalOutput, TempConversionData parentData, bool inMethodBody, bool separateHeaderAndImplementationFiles, out string convertedCode, out string headerCode, string additionalHeaderSourceCode, string additionalImplementationSourceCode)
    {
        headerCode = "";
        TempConversionData data = isNested && parentData != null ? parentData : new TempConversionData();

        var localClasses = new Dictionary<string, JavaTypeDeclaration>();
        code = ConvertAnonymousClasses(LambdasToAnonymousClasses(code.Replace("\r\n", "\n"), data), localClasses);
        List<string> lines = code.Split('\n').Select(l => l.TrimEnd()).ToList();
        string enumSwitchType = null;

        var result = new StringBuilder();
        string pendingLock = null;
        int blockDepth = 0;
        // a lambda body is part of the block it is in
        LocalDeletes deletes = data.insideLambdaExpressionConversion ? null : new LocalDeletes(data);
        for (int i = 0; i < lines.Count; i++)
        {
            if (App.IsCancelled)
            {
                break;
            }
            // an array initializer written over several lines is converted as one line
            while (i + 1 < lines.Count && Regex.Matches(lines[i], @"[=\]]\s*\{").Cast<Match>().Any(m => BracketHelper.FindClosing(lines[i], m.Index + m.Length - 1) < 0))
            {
                string next = lines[i + 1].Trim();
                lines[i] += (lines[i].EndsWith("{", StringComparison.Ordinal) || next.StartsWith("}", StringComparison.Ordinal) ? "" : " ") + next;
                lines.RemoveAt(i + 1);
            }
            string line = lines[i];
            // lambda bodies in braces are set aside under tokens, converted on their own and
            // written back below the statement
            if (line.Contains("->"))
            {
                LambdaFunctions.reformatLambdaExpressions(ref line, lines, i, ref blockDepth, data);
            }
            string indent = line.Substring(0, line.Length - line.TrimStart().Length);
            string text = line.Trim();

            // the case labels of a switch on an enum are qualified by the enum type
            Match switchMatch = Regex.Match(text, @"^switch\s*\(\s*(?:this\s*\.\s*)?([\w$]+)\s*\)");
            string switchType;
            JavaTypeDeclaration enumType;
            if (switchMatch.Success)
            {
                enumSwitchType = data.VariableTypes.TryGetValue(switchMatch.Groups[1].Value, out switchType) && JavaCodeModel.Current.TypesByName.TryGetValue(CSharpConvert.BaseName(switchType), out enumType)
                    && enumType.Kind == TypeKind.EnumType ? CSharpConvert.ConvertTypeName(switchType) : null;
                if (switchType != null && CSharpConvert.BaseName(switchType) == "String")
                {
                    // C++ cannot switch on a string: the switch becomes an if/else chain of equals() tests
                    if (ConvertStringSwitch(lines, i, switchMatch.Groups[1].Value))
                    {
                        result.Append(CSharpConvert.CommentLine(indent, ConversionNoteType.SwitchOnString_JavaToCPlus, ""));
                        i--;
                        continue;
                    }
                    result.Append(CSharpConvert.CommentLine(indent, ConversionNoteType.StringSwitchNotConverted_JavaToCPlus, ""));
                }
            }
            else if (enumSwitchType != null)
            {
                text = Regex.Replace(text, @"^case\s+([\w$]+)\s*:", "case " + enumSwitchType + "::$1:");
            }
            if (deletes != null)
            {
                deletes.BeforeLine(text, indent, lines, i, result);
                // a local named like a member the converter adds takes the name TypeSearch gives it
                JavaToCSharpConverter.TypeSearch.Instance.RenameLocalVariableReferences(ref text, "", false, null);
            }

            // a comment line of the conversion (the warning of an anonymous class made a lambda)
            if (text.StartsWith("//", StringComparison.Ordinal))
            {
                result.Append(indent + text + "\r\n");
                continue;
            }

            JavaTypeDeclaration localClass;
            if (localClasses.TryGetValue(text, out localClass))
            {
                // converted here, where the local variables declared before it are known; its
                // methods delete only locals of their own, the block's are set aside meanwhile
                localClass.EnclosingVariables = new Dictionary<string, string>(data.VariableTypes);
                // the locals in scope that it uses (but a final integer of a constant value, which
                // C++ reads there as it is) become its members, given at its new
                string body = string.Join("\n", localClass.Members.Select(m => m.Body + m.Declarators));
                List<string> captured = data.VariableTypes.Keys.Where(v => JavaToCSharpConverter.TypeSearch.Instance.IsLocalVariable(v) && Regex.IsMatch(body, @"(?<![\w$.])" + Regex.Escape(v) + @"(?![\w$])")
                    && !lines.Take(i).Any(l => Regex.IsMatch(l, @"(?<![\w$])final\s+(int|long|short|byte|char|boolean)\s+" + Regex.Escape(v) + @"\s*=[\d\s+\-*/%()]+;"))).ToList();
                if (captured.Count > 0)
                {
                    string members = string.Concat(captured.Select(v => "final " + data.VariableTypes[v] + " " + v + "; ")) + localClass.Name + "(" + string.Join(", ", captured.Select(v => data.VariableTypes[v] + " " + v)) + ") {\n"
                        + string.Concat(captured.Select(v => "this." + v + " = " + v + ";\n")) + "}";
                    localClass.Members.InsertRange(0, JavaCodeParser.ParseClassBody(localClass.Name, members).Members);
                    string call = "new " + localClass.Name + "(";
                    int creation = Math.Max(i, lines.FindIndex(i, l => l.Contains(call)));
                    lines[creation] = lines[creation].Replace(call, call + string.Join(", ", captured) + (lines[creation].Contains(call + ")") ? "" : ", "));
                }
                List<VariableNode> blockLocals = JavaToCSharpConverter.TypeSearch.Instance.LocalVariables.ToList();
                JavaToCSharpConverter.TypeSearch.Instance.LocalVariables.Clear();
                foreach (string classLine in CSharpConvert.ConvertLocalClass(localClass).Split(new[] { "\r\n" }, StringSplitOptions.None))
                {
                    result.Append((classLine.Length > 0 ? indent + classLine : "") + "\r\n");
                }
                JavaToCSharpConverter.TypeSearch.Instance.LocalVariables.AddRange(blockLocals);
                continue;
            }

            if (pendingLock != null && text.StartsWith("{", StringComparison.Ordinal))
            {
                // the lock is held for the block that followed "synchronized (...)"
                result.Append(indent + "{\r\n" + indent + "\t" + pendingLock + "\r\n");
                pendingLock = null;
                text = text.Substring(1).Trim();
                if (text.Length == 0)
                {
                    continue;
                }
            }

            Match syncMatch = Regex.Match(text, @"^synchronized\s*\(((?>[^()]+|\((?<d>)|\)(?<-d>))*(?(d)(?!)))\)\s*(\{?)(.*)$");
            if (syncMatch.Success)
            {
                string lockObject = ConvertExpression(syncMatch.Groups[1].Value.Trim(), data, false);
                if (lockObject == "this" && CSharpConvert.LocksOnItself(data.CurrentType))
                {
                    lockObject = ConverterNames.LockObject;
                }
                // the lock is named apart from the variables it would hide
                string lockName = "lock";
                for (int n = 1; data.VariableTypes.ContainsKey(lockName); n++)
                {
                    lockName = "lock" + n.ToString();
                }
                pendingLock = (Options.CppOptions.ConvertToStdScopedLock ? "std::scoped_lock" : "std::lock_guard") + "<std::mutex> " + lockName + "(" + lockObject + ");";
                result.Append(lockObject == "this" ? CSharpConvert.CommentLine(indent, ConversionNoteType.LockOnThisObject_JavaToCPlus, "") : "");
                if (syncMatch.Groups[2].Value.Length > 0)
                {
                    result.Append(indent + "{\r\n" + indent + "\t" + pendingLock + "\r\n");
                    pendingLock = null;
                }
                // the statements of a block on the same line follow, in the block
                indent += "\t";
                text = syncMatch.Groups[3].Value.Trim();
                if (text.Length == 0)
                {
                    continue;
                }
            }

            // the body of an iterator loop is looked for below its header: a brace or statements
            // after the header go on lines of their own
            int headerEnd = Regex.IsMatch(text, @"^(while|for)\s*\(") ? BracketHelper.FindClosing(text, text.IndexOf('(')) : -1;
            string loopBody = headerEnd > 0 ? text.Substring(headerEnd + 1).Trim() : "";
            if (loopBody.Length > 0 && Regex.IsMatch(text.Substring(0, headerEnd), @"\.(hasNext|hasMoreElements)\s*\("))
            {
                bool braced = loopBody.StartsWith("{", StringComparison.Ordinal);
                bool closed = braced && BracketHelper.FindClosing(loopBody, 0) == loopBody.Length - 1;
                string inner = braced ? loopBody.Substring(1, loopBody.Length - (closed ? 2 : 1)).Trim() : loopBody;
                var split = new List<string> { indent + text.Substring(0, headerEnd + 1) };
                split.AddRange((braced ? new[] { indent + "{" } : new string[0]).Concat(inner.Length > 0 ? new[] { indent + "\t" + inner } : new string[0]).Concat(closed ? new[] { indent + "}" } : new string[0]));
                lines.RemoveAt(i);
                lines.InsertRange(i--, split);
                continue;
            }

            Match tryMatch = Regex.Match(text, @"^try(?:\s*\(|(?=\s*(?:\{|$)))");
            bool withResources = tryMatch.Value.EndsWith("(", StringComparison.Ordinal);
            string resources = withResources ? CSharpConvert.CommentLine(indent, ConversionNoteType.TryWithResourcesBlockReplaced_JavaToCPlus, "") : "";
            if (tryMatch.Success)
            {
                // the resources become declarations at the start of the block, which stays a try
                // block only where a catch follows it (the code of a finally follows the block)
                int resourcesEnd = withResources ? BracketHelper.FindClosing(text, tryMatch.Length - 1) : tryMatch.Length - 1;
                string afterResources = resourcesEnd > 0 ? text.Substring(resourcesEnd + 1).Trim() : "";
                int open = afterResources.StartsWith("{", StringComparison.Ordinal) ? i : resourcesEnd > 0 && afterResources.Length == 0 ? LineHelper.NextCodeLine(lines, i + 1) : -1;
                int end = open < 0 || !lines[open].Trim().StartsWith("{", StringComparison.Ordinal) && open > i ? -1 : BlockHelper.FindBlockEnd(lines, open);
                int next = end < 0 ? -1 : LineHelper.NextCodeLine(lines, end + 1);
                bool caught = end >= 0 && (Regex.IsMatch(lines[end], @"\}\s*catch\b") || (next > 0 && Regex.IsMatch(lines[next], @"^\s*catch\b")));
                if (end >= 0 && (withResources || !caught))
                {
                    string openText = open == i ? afterResources : lines[open].Trim();
                    // a block closing on its line: what follows its brace goes on a line of its own
                    int close = end == open ? BracketHelper.FindClosing(openText, 0) : -1;
                    string inner = (close > 0 ? openText.Substring(1, close - 1) : openText.Substring(1)).Trim();
                    List<string> resourceList = JavaCodeParser.SplitTopLevel(text.Substring(tryMatch.Length, Math.Max(0, resourcesEnd - tryMatch.Length)), ';').Where(r => r.Length > 0).Select(r => r + ";").ToList();
                    var block = (caught ? new[] { indent + "try" } : new string[0]).Concat(new[] { indent + "{" })
                        .Concat(resourceList.Where(r => r.Contains("=")).Select(r => indent + "\t" + r))
                        .Concat(inner.Length > 0 ? new[] { indent + "\t" + inner } : new string[0]).Concat(close > 0 ? new[] { indent + openText.Substring(close) } : new string[0]).ToList();
                    lines.RemoveAt(open);
                    lines.RemoveRange(i, open > i ? 1 : 0);
                    lines.InsertRange(i, block);
                    // the to-do only where a resource is not closed: deleted at the end of the block, its destructor being its close
                    bool closed = deletes != null && resourceList.All(r => deletes.Closes(r, lines, i + block.IndexOf(indent + "\t" + r)));
                    result.Append(closed ? "" : resources);
                    i--;
                    continue;
                }
            }

            result.Append(resources);
            result.Append(Regex.IsMatch(text, @"(?<![\w$.])(break|continue)\s+[\w$]+\s*;") ? CSharpConvert.CommentLine(indent, ConversionNoteType.LabeledBreakOrContinue_JavaToCPlus, "") : "");

            Match finallyMatch = Regex.Match(text, @"^(\}\s*)?finally\b");
            if (finallyMatch.Success)
            {
                // "} finally {": the brace ending the try or catch block goes on its own line
                result.Append(finallyMatch.Groups[1].Success ? indent + "}\r\n" : "");
                result.Append(CSharpConvert.CommentLine(indent, ConversionNoteType.NoEquivalentToFinallyClause_CPlusTarget, ""));
                text = text.Substring(finallyMatch.Length).Trim();
                if (text.Length == 0)
                {
                    continue;
                }
            }

            data.CommentOriginalStatement = false;
            string converted = indent + ConvertStatement(text, data, lines, i);
            result.Append(data.CommentOriginalStatement ? indent + "//" + text + "\r\n" : "");
            var expanded = new StringBuilder();
            if (converted.Contains(LambdaFunctions.LAMBDA_TOKEN_PREFIX) && LambdaFunctions.expandLambdaExpressions(ref converted, expanded, data, true, ""))
            {
                converted = expanded.ToString().TrimStart('\r', '\n');
            }
            result.Append(converted + "\r\n");
        }
        if (deletes != null)
        {
            deletes.End(result);
        }
        convertedCode = result.ToString().TrimEnd();
    }

    /// <summary>
    /// Deletes the local variables of a block (a method body or snippet) that are allocated with
    /// new, as chosen in the options (not with smart pointers): TypeSearch writes the delete
    /// statements where the code leaves their scope, at the end of their block, before a return
    /// and before a break or continue. A variable handed on (assigned to another, passed to a
    /// method, returned or thrown) is not deleted, and a note says why; one whose close method is
    /// its destructor (as chosen in the options) is deleted where it is closed. Only a declaration
    /// of one variable that stands on its own line counts.
    /// </summary>
    private class LocalDeletes
    {
        private static readonly Regex declarationRegex = new Regex(@"^(?:final\s+)*([\w$.]+(?:\s*<.*>)?(?:\s*\[\s*\])*)\s+([\w$]+)\s*(?:=\s*(.*?))?\s*;$");
        private static readonly HashSet<string> controlWords = new HashSet<string> { "if", "while", "for", "switch", "synchronized", "catch", "return", "throw" };

        private readonly TempConversionData data;
        private readonly bool enabled = Options.CppOptions.AddDeleteForLocals && !Options.CppOptions.UseStdSmartPointers;
        private readonly JavaToCSharpConverter.TypeSearch search = JavaToCSharpConverter.TypeSearch.Instance;
        private int depth;
        // the body depths of the loops and switches around the line (true for a switch)
        private readonly Stack<KeyValuePair<int, bool>> loops = new Stack<KeyValuePair<int, bool>>();
        private KeyValuePair<int, bool>? pendingLoop;
        // the last statement left its block: what follows it is never reached
        private bool afterJump;

        public LocalDeletes(TempConversionData data)
        {
            this.data = data;
        }

        /// <summary>
        /// Before the Java line text at lines[index] (indented by indent) is converted.
        /// </summary>
        public void BeforeLine(string text, string indent, List<string> lines, int index, StringBuilder result)
        {
            int closes = text.Length - text.TrimStart('}').Length;
            for (int k = 0; k < closes && depth > 0; k++)
            {
                var output = new StringBuilder();
                search.EndScope(depth, output);
                AppendIndented(result, afterJump ? "" : output.ToString(), indent + "\t");
                afterJump = false;
                LeaveBlock();
            }
            string statement = text.Substring(closes).Trim();
            string previous = lines.Take(index).Select(l => l.Trim()).LastOrDefault(l => l.Length > 0 && !l.StartsWith(JavaCodeParser.COMMENT_TOKEN_PREFIX, StringComparison.Ordinal)) ?? ";";
            // a statement of its own (not the body of an if or loop without braces)
            bool standalone = Regex.IsMatch(previous, @"[;{}:]$");
            Match jump = Regex.Match(statement, @"^(return|throw|break|continue)\b");
            var cleanup = new StringBuilder();
            if (standalone && jump.Groups[1].Value == "return")
            {
                search.AppendScopeCleanup(depth, cleanup, true, "", false);
            }
            else if (standalone && Regex.IsMatch(statement, @"^(break|continue)\s*;") && loops.Any(l => jump.Groups[1].Value == "break" || !l.Value))
            {
                search.AppendScopeCleanup(loops.First(l => jump.Groups[1].Value == "break" || !l.Value).Key, cleanup, false, "", true);
            }
            AppendIndented(result, cleanup.ToString(), indent);
            afterJump = standalone && jump.Success;

            Match declaration = declarationRegex.Match(statement);
            string javaType = declaration.Groups[1].Value;
            string initializer = declaration.Groups[3].Value;
            if (closes == 0 && declaration.Success && !JavaCodeParser.StatementKeywords.Contains(javaType) && JavaCodeParser.SplitTopLevel(initializer, ',').Count < 2)
            {
                string name = declaration.Groups[2].Value;
                // an object, or a C++ array where arrays are not vectors (as chosen in the options)
                bool isArray = javaType.EndsWith("]", StringComparison.Ordinal);
                bool isHeapAllocated = enabled && (Regex.IsMatch(initializer, @"^new\s") && CSharpConvert.IsReferenceType(javaType)
                    || (isArray && !Options.CppOptions.ConvertArraysToVectors && Regex.IsMatch(initializer, @"^(new\s|\{)")));
                bool closed = false;
                ConversionNoteType? handedOn = isHeapAllocated ? HandedOn(name, lines, index, CSharpConvert.ClosesInDestructor(javaType), out closed) : null;
                if (handedOn != null)
                {
                    result.Append(CSharpConvert.CommentLine(indent, handedOn.Value, ""));
                }
                search.AddLocalVariable(name, CSharpConvert.BaseName(javaType), depth, text.StartsWith("final", StringComparison.Ordinal), "", "", isArray, initializer, false, false, false, false,
                    isHeapAllocated && handedOn == null && !closed);
            }
            // the variable of a for-each loop is a local of the loop's body
            Match loopVariable = Regex.Match(statement, @"^for\s*\(\s*(?:final\s+)?([\w$.]+(?:\s*<.*?>)?(?:\s*\[\s*\])*)\s+([\w$]+)\s*:(?!:)");
            if (loopVariable.Success)
            {
                search.AddLocalVariable(loopVariable.Groups[2].Value, CSharpConvert.BaseName(loopVariable.Groups[1].Value), depth + 1, false, "", "", false, "", false, true, false, false, false);
            }

            int opens = statement.Count(c => c == '{');
            int inner = depth + opens - statement.Count(c => c == '}');
            if (pendingLoop != null && opens > 0)
            {
                loops.Push(new KeyValuePair<int, bool>(depth + 1, pendingLoop.Value.Value));
            }
            pendingLoop = Regex.IsMatch(statement, @"^(for|while|do|switch)\b") && !statement.EndsWith(";", StringComparison.Ordinal) && opens == 0
                ? new KeyValuePair<int, bool>(depth + 1, statement.StartsWith("switch", StringComparison.Ordinal)) : (KeyValuePair<int, bool>?)null;
            if (opens > 0 && Regex.IsMatch(statement, @"^(for|while|do|switch)\b"))
            {
                loops.Push(new KeyValuePair<int, bool>(depth + 1, statement.StartsWith("switch", StringComparison.Ordinal)));
            }
            // blocks that close after a statement on its line end with it
            for (depth += opens; depth > inner && depth > 0; LeaveBlock())
            {
                search.EndScope(depth, new StringBuilder());
            }
        }

        private void LeaveBlock()
        {
            depth--;
            while (loops.Count > 0 && loops.Peek().Key > depth)
            {
                loops.Pop();
            }
        }

        /// <summary>
        /// After the last line: the locals of the whole block are deleted.
        /// </summary>
        public void End(StringBuilder result)
        {
            var output = new StringBuilder();
            search.EndMethod(0, output);
            AppendIndented(result, afterJump ? "" : output.ToString(), "");
        }

        private static void AppendIndented(StringBuilder result, string statements, string indent)
        {
            foreach (string statement in statements.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                result.Append(indent + statement.Trim() + "\r\n");
            }
        }

        /// <summary>
        /// Whether the resource of a try-with-resources declared by statement at lines[index] is
        /// closed: a new object whose close method is its destructor (as chosen in the options),
        /// deleted at the end of its block or where it is closed, not handed on.
        /// </summary>
        public bool Closes(string statement, List<string> lines, int index)
        {
            Match declaration = declarationRegex.Match(statement);
            bool closed;
            return enabled && declaration.Success && Regex.IsMatch(declaration.Groups[3].Value, @"^new\s") && CSharpConvert.ClosesInDestructor(declaration.Groups[1].Value)
                && HandedOn(declaration.Groups[2].Value, lines, index, true, out closed) == null;
        }

        /// <summary>
        /// Why the variable declared at lines[index] is not deleted: the first of its uses in the
        /// rest of its block that hands it on; null when none does. closed tells whether a use
        /// calls its close method, which deletes it where that is its destructor (closes).
        /// </summary>
        private ConversionNoteType? HandedOn(string name, List<string> lines, int index, bool closes, out bool closed)
        {
            closed = false;
            var use = new Regex(@"(?<![\w$.])" + Regex.Escape(name) + @"(?![\w$])");
            int level = 0;
            for (int j = index + 1; j < lines.Count && level >= 0; j++)
            {
                string statement = lines[j].Trim();
                int end = 0;
                for (; end < statement.Length && level >= 0; end++)
                {
                    level += statement[end] == '{' ? 1 : statement[end] == '}' ? -1 : 0;
                }
                foreach (Match match in use.Matches(statement.Substring(0, end)))
                {
                    closed |= closes && Regex.IsMatch(statement.Substring(match.Index + match.Length), @"^\s*\.\s*close\s*\(\s*\)");
                    ConversionNoteType? reason = HandedOn(statement, match);
                    if (reason != null)
                    {
                        return reason;
                    }
                }
            }
            return null;
        }

        private ConversionNoteType? HandedOn(string statement, Match use)
        {
            string before = statement.Substring(0, use.Index);
            if (Regex.IsMatch(statement, @"^(\}\s*)?(return|throw)\b"))
            {
                return ConversionNoteType.NoDeleteSinceUsedInReturnOrThrowStatement_CPlusTarget;
            }
            if (statement.Substring(use.Index + use.Length).TrimStart().StartsWith(".", StringComparison.Ordinal))
            {
                return null;
            }
            Match assigned = Regex.Match(before, @"((?:this\s*\.\s*)?[\w$.]+(?:\s*\[[^\]]*\])*)\s*(?<![=!<>+\-*/%&|^]\s*)=\s*$");
            if (assigned.Success)
            {
                string target = assigned.Groups[1].Value;
                VariableNode variable = search.LocalVariables.LastOrDefault(v => v.Name == target);
                if (Regex.IsMatch(target, @"^this\s*\.\s*[\w$]+$") || (variable == null && IsField(target)))
                {
                    return ConversionNoteType.NoDeleteSinceAssignedToField_CPlusTarget;
                }
                if (variable != null && variable.IsParameter)
                {
                    return ConversionNoteType.NoDeleteSinceAssignedToParameter_CPlusTarget;
                }
                return variable != null && variable.NestingDepth < depth ? ConversionNoteType.NoDeleteSinceAssignedToOuterScopeVariable_CPlusTarget
                    : ConversionNoteType.NoDeleteSinceAssignedToUnknown_CPlusTarget;
            }
            // an argument: inside the parentheses of a call or of new, not those of if or while
            int open = before.Length - 1;
            for (int level = 0; open >= 0 && (before[open] != '(' || level-- > 0); open--)
            {
                level += before[open] == ')' ? 1 : 0;
            }
            string caller = open > 0 ? Regex.Match(before.Substring(0, open), @"[\w$>]+\s*$").Value.Trim() : "";
            return caller.Length > 0 && !controlWords.Contains(caller) ? ConversionNoteType.NoDeleteSincePassedToMethod_CPlusTarget : (ConversionNoteType?)null;
        }

        /// <summary>
        /// A field of the type whose code is converted or of one of its outer types.
        /// </summary>
        private bool IsField(string name)
        {
            for (JavaTypeDeclaration type = data.CurrentType; type != null; type = type.Outer)
            {
                if (CSharpConvert.FieldNames(type).ContainsKey(name))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Rewrites the switch on the string variable at lines[index] as an if/else chain: each case
    /// group tests variable.equals(label) for its labels, with its final break left out; default
    /// becomes the final else. Returns false, changing nothing, when the switch block is not
    /// written with its closing brace on a line of its own. A group that falls through into the
    /// next gets a to-do comment.
    /// </summary>
    private static bool ConvertStringSwitch(List<string> lines, int index, string variable)
    {
        int open = lines[index].TrimEnd().EndsWith("{", StringComparison.Ordinal) ? index : index + 1;
        if (open >= lines.Count || (open > index && lines[open].Trim() != "{"))
        {
            return false;
        }
        int depth = 0;
        int close = -1;
        for (int j = open; j < lines.Count && close < 0; j++)
        {
            foreach (char c in lines[j])
            {
                depth += c == '{' ? 1 : c == '}' ? -1 : 0;
            }
            if (depth == 0)
            {
                close = lines[j].Trim() == "}" ? j : -2;
            }
        }
        if (close < 0)
        {
            return false;
        }

        string indent = lines[index].Substring(0, lines[index].Length - lines[index].TrimStart().Length);
        // each group: its test (null for default) and its body lines
        var groups = new List<KeyValuePair<string, List<string>>>();
        var labels = new List<string>();
        bool isDefault = false;
        for (int j = open + 1; j < close; j++)
        {
            string text = lines[j].Trim();
            Match label = Regex.Match(text, @"^(?:case\s+(.+?)|default)\s*:(?!:)\s*(.*)$");
            if (label.Success)
            {
                if (groups.Count > 0 && groups[groups.Count - 1].Value.Count == 0 && labels.Count == 0)
                {
                    // a label right after another label joins its group
                    labels.AddRange(groups[groups.Count - 1].Key == null ? new string[0] : new[] { groups[groups.Count - 1].Key });
                    isDefault = isDefault || groups[groups.Count - 1].Key == null;
                    groups.RemoveAt(groups.Count - 1);
                }
                if (label.Groups[1].Success)
                {
                    labels.Add(variable + ".equals(" + label.Groups[1].Value + ")");
                }
                else
                {
                    isDefault = true;
                }
                groups.Add(new KeyValuePair<string, List<string>>(isDefault ? null : string.Join(" || ", labels), new List<string>()));
                labels.Clear();
                isDefault = false;
                if (label.Groups[2].Value.Length > 0)
                {
                    groups[groups.Count - 1].Value.Add(label.Groups[2].Value);
                }
            }
            else if (groups.Count > 0)
            {
                groups[groups.Count - 1].Value.Add(lines[j]);
            }
            else if (text.Length > 0)
            {
                return false;
            }
        }

        // default is tested last
        groups = groups.Where(g => g.Key != null).Concat(groups.Where(g => g.Key == null)).ToList();
        var converted = new List<string>();
        for (int g = 0; g < groups.Count; g++)
        {
            List<string> body = groups[g].Value;
            while (body.Count > 0 && body[body.Count - 1].Trim().Length == 0)
            {
                body.RemoveAt(body.Count - 1);
            }
            string last = body.Count > 0 ? body[body.Count - 1].Trim() : "";
            if (last == "break;")
            {
                body.RemoveAt(body.Count - 1);
            }
            else if (g < groups.Count - 1 && !Regex.IsMatch(last, @"^(return|throw|continue)\b") && ConversionMessages.IsEnabled(ConversionNoteType.CaseFallThrough_JavaToCPlus))
            {
                converted.Add(indent + CSharpConvert.Comment(ConversionNoteType.CaseFallThrough_JavaToCPlus, ""));
            }
            converted.Add(indent + (groups[g].Key == null ? (g == 0 ? "" : "else") : (g == 0 ? "if (" : "else if (") + groups[g].Key + ")"));
            converted.Add(indent + "{");
            if (body.Count > 0)
            {
                converted.AddRange(LayOut(string.Join("\n", body)).Split(new[] { "\r\n" }, StringSplitOptions.None).Select(l => l.Length > 0 ? indent + "\t" + l : l));
            }
            converted.Add(indent + "}");
        }
        lines.RemoveRange(index, close - index + 1);
        lines.InsertRange(index, converted.Where((l, n) => l.Trim().Length > 0 || n > 0));
        return true;
    }

    /// <summary>
    /// A functional interface of the unit that is no function pointer (as chosen in the options) is
    /// a class, which no lambda converts to: a lambda assigned to a variable of it, or passed for a
    /// parameter of it to a method of the unit, becomes an anonymous class implementing its method,
    /// "Op add = (a, b) -> a + b;" becomes
    /// "Op add = new Op() { public int apply(int a, int b) { return a + b; } };".
    /// </summary>
    public static string LambdasToAnonymousClasses(string code, TempConversionData data)
    {
        var regex = new Regex(@"(?:\(([^()]*)\)|(?<![\w$.])([\w$]+))\s*->\s*");
        Match match;
        int start = 0;
        while (!Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers && (match = regex.Match(code, start)).Success)
        {
            start = match.Index + 1;
            Match declaration = Regex.Match(code.Substring(0, match.Index), @"(?<![\w$.])([\w$.]+(?:\s*<[^;(){}=]*>)?)\s+[\w$]+\s*=\s*$");
            string interfaceType = declaration.Success ? declaration.Groups[1].Value : ArgumentType(code, match.Index, data);
            JavaTypeDeclaration type;
            if (interfaceType.Length == 0 || !JavaCodeModel.Current.TypesByName.TryGetValue(CSharpConvert.BaseName(interfaceType), out type) || !type.IsFunctionalInterface)
            {
                continue;
            }
            JavaMember method = type.Members.First(m => m.Kind == DeclarationLineType.AbstractMethodHeader && !m.HasModifier("static"));
            List<string> names = JavaCodeParser.SplitTopLevel(match.Groups[2].Success ? match.Groups[2].Value : match.Groups[1].Value, ',')
                .Select(p => p.Trim().Split(' ').Last()).Where(p => p.Length > 0).ToList();
            int bodyStart = match.Index + match.Length;
            int bodyEnd = code[bodyStart] == '{' ? BracketHelper.FindClosing(code, bodyStart) + 1 : FindStatementEnd(code, bodyStart);
            if (names.Count != method.Parameters.Count || bodyEnd <= bodyStart)
            {
                continue;
            }
            string body = code.Substring(bodyStart, bodyEnd - bodyStart).Trim();
            if (!body.StartsWith("{", StringComparison.Ordinal))
            {
                body = "{ " + (method.Type == "void" ? "" : "return ") + body + "; }";
            }
            string signature = "public " + method.Type + " " + method.Name + "(" + string.Join(", ", method.Parameters.Select((p, i) => p.Type + " " + names[i])) + ")";
            // the type parameters of a generic interface stand for the type arguments given
            List<string> typeParameters = JavaCodeParser.SplitTopLevel(type.TypeParameters.Trim().TrimStart('<').TrimEnd('>'), ',').Select(p => JavaCodeParser.WordAt(p.Trim(), 0)).ToList();
            Match typeArguments = Regex.Match(interfaceType, "<(.*)>$");
            List<string> arguments = typeArguments.Success ? JavaCodeParser.SplitTopLevel(typeArguments.Groups[1].Value, ',') : new List<string>();
            for (int i = 0; i < typeParameters.Count && i < arguments.Count; i++)
            {
                // a wrapper type argument is its value type there, as in the interface's instance
                signature = Regex.Replace(signature, @"(?<![\w$])" + Regex.Escape(typeParameters[i]) + @"(?![\w$])", ValueType(arguments[i].Trim()));
            }
            string anonymousClass = "new " + interfaceType + "() { " + signature + " " + body + " }";
            code = code.Substring(0, match.Index) + anonymousClass + code.Substring(bodyEnd);
        }
        return code;
    }

    /// <summary>
    /// The primitive type of a wrapper type (Integer gives int), any other type as it is: a variable
    /// declared with a wrapper type that is held by value and not as a std::optional is known by it.
    /// </summary>
    private static string ValueType(string javaType)
    {
        return Regex.Replace(javaType, @"^(?:java\.lang\.)?(Integer|Character|Long|Short|Byte|Boolean|Double|Float)$",
            m => m.Groups[1].Value == "Integer" ? "int" : m.Groups[1].Value == "Character" ? "char" : m.Groups[1].Value.ToLowerInvariant());
    }

    /// <summary>
    /// The Java type of the parameter of a method of the unit that the argument at position of
    /// code is given for ("run(x, " followed by the argument: the second parameter of run), or "".
    /// </summary>
    private static string ArgumentType(string code, int position, TempConversionData data)
    {
        int index = 0;
        int depth = 0;
        int open = position - 1;
        for (; open >= 0 && (depth > 0 || "(;{}".IndexOf(code[open]) < 0); open--)
        {
            char c = code[open];
            depth += c == ')' || c == ']' ? 1 : c == '(' || c == '[' ? -1 : 0;
            index += c == ',' && depth == 0 ? 1 : 0;
        }
        Match call = Regex.Match(code.Substring(0, Math.Max(open, 0)), @"(?:(?<![\w$.])([\w$]+)\s*\.\s*)?([\w$]+)\s*$");
        string target = call.Groups[1].Value, javaType;
        string typeName = target.Length == 0 || target == "this" ? (data.CurrentType != null ? data.CurrentType.Name : "")
            : data.VariableTypes.TryGetValue(target, out javaType) ? CSharpConvert.BaseName(javaType) : target;
        JavaMember method = open < 0 || code[open] != '(' || !call.Success ? null : FindMember(typeName, call.Groups[2].Value, true, out _);
        return method != null && index < method.Parameters.Count ? method.Parameters[index].Type : "";
    }

    /// <summary>
    /// The end of an expression statement starting at start: the first ';' (or ',' or closing
    /// bracket) outside of brackets.
    /// </summary>
    private static int FindStatementEnd(string code, int start)
    {
        int depth = 0;
        for (int i = start; i < code.Length; i++)
        {
            char c = code[i];
            if (c == '(' || c == '[' || c == '{')
            {
                depth++;
            }
            else if ((c == ')' || c == ']' || c == '}') && depth-- == 0)
            {
                return i;
            }
            else if ((c == ';' || c == ',') && depth == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// An anonymous class implementing a functional interface becomes a lambda; any other
    /// becomes a local class, kept in localClasses under a token line inserted
    /// before the line that creates it.
    /// </summary>
    public static string ConvertAnonymousClasses(string code, Dictionary<string, JavaTypeDeclaration> localClasses)
    {
        var regex = new Regex(@"\bnew\s+([\w.]+(?:\s*<[^;(){}]*>)?)\s*\(([^()]*)\)\s*\{");
        Match match;
        int start = 0;
        while ((match = regex.Match(code, start)).Success)
        {
            int open = match.Index + match.Length - 1;
            int close = BracketHelper.FindClosing(code, open);
            if (close < 0)
            {
                break;
            }
            string baseType = match.Groups[1].Value;
            string baseName = CSharpConvert.BaseName(baseType);
            JavaTypeDeclaration type = JavaCodeParser.ParseClassBody(baseName + "AnonymousInnerClass" + (localClasses.Count + 1).ToString(), code.Substring(open + 1, close - open - 1));
            List<JavaMember> methods = type.Members.Where(m => m.Kind == DeclarationLineType.MethodHeader && !m.IsConstructor && !m.IsInitializerBlock).ToList();
            int lineStart = code.LastIndexOf('\n', match.Index) + 1;
            string indent = code.Substring(lineStart, code.Length - lineStart).Substring(0, code.Substring(lineStart).Length - code.Substring(lineStart).TrimStart().Length);
            string replacement;
            if (CSharpConvert.ConvertTypeName(baseType).StartsWith("std::function<", StringComparison.Ordinal) && methods.Count == 1 && type.Members.Count == 1)
            {
                // the one method's parameters and body make the lambda
                string parameters = string.Join(", ", methods[0].Parameters.Select(p => p.Type + " " + p.Name));
                List<string> bodyLines = methods[0].Body.Split('\n').Select(l => l.TrimEnd()).Where(l => l.Trim().Length > 0).ToList();
                int bodyIndent = bodyLines.Select(l => l.Length - l.TrimStart().Length).DefaultIfEmpty(0).Min();
                replacement = "(" + parameters + ") -> {\n" + string.Concat(bodyLines.Select(l => indent + "\t" + l.Substring(bodyIndent) + "\n")) + indent + "}";
                code = code.Substring(0, match.Index) + replacement + code.Substring(close + 1);
                start = match.Index + 1;
                // in the lambda, 'this' is the enclosing object
                string warning = Regex.IsMatch(methods[0].Body, @"(?<![\w$.])this(?![\w$])") ? CSharpConvert.Comment(ConversionNoteType.ThisUsedInAnonymousInnerClass_JavaSource, "") : "";
                if (warning.Length > 0)
                {
                    code = code.Substring(0, lineStart) + indent + warning + "\n" + code.Substring(lineStart);
                    start += indent.Length + warning.Length + 1;
                }
            }
            else
            {
                // a statement before it on its line goes on a line of its own, above the class
                string[] statements = CodeText.SplitOutsideBrackets(code.Substring(lineStart, match.Index - lineStart), ';', false);
                if (statements.Length > 1)
                {
                    int statementEnd = match.Index - statements.Last().Length - 1;
                    code = code.Substring(0, statementEnd + 1) + "\n" + indent + code.Substring(statementEnd + 1).TrimStart(' ', '\t');
                    start = lineStart;
                    continue;
                }
                JavaTypeDeclaration baseDeclaration;
                if (JavaCodeModel.Current.TypesByName.TryGetValue(baseName, out baseDeclaration) && baseDeclaration.Kind == TypeKind.InterfaceType)
                {
                    type.Interfaces.Add(baseType);
                }
                else
                {
                    type.BaseClass = baseType;
                }
                string token = "TangibleLocalClass" + (localClasses.Count + 1).ToString();
                localClasses[token] = type;
                replacement = "new " + type.Name + "(" + match.Groups[2].Value + ")";
                code = code.Substring(0, lineStart) + indent + token + "\n" + code.Substring(lineStart, match.Index - lineStart) + replacement + code.Substring(close + 1);
                start = lineStart + indent.Length + token.Length + 1 + (match.Index - lineStart) + replacement.Length;
            }
        }
        return code;
    }

    /// <summary>
    /// Converts one line of a statement block.
    /// </summary>
    private static string ConvertStatement(string text, TempConversionData data, List<string> lines, int lineIndex)
    {
        Match catchMatch = Regex.Match(text, @"^(\}?\s*)catch\s*\((.*?)\)(.*)$");
        if (catchMatch.Success)
        {
            string parameter = catchMatch.Groups[2].Value.Trim();
            if (parameter.StartsWith("final ", StringComparison.Ordinal))
            {
                parameter = parameter.Substring(6).Trim();
            }
            int nameIndex = parameter.LastIndexOf(' ');
            string types = nameIndex > 0 ? parameter.Substring(0, nameIndex).Trim() : parameter;
            string name = nameIndex > 0 ? parameter.Substring(nameIndex + 1) : "";
            data.CaughtTypes[name] = types;
            string note = "";
            if (types.Contains("|"))
            {
                note = CSharpConvert.Comment(ConversionNoteType.MultiCatch_JavaToCPlus, " " + types);
                note = note.Length > 0 ? " " + note : "";
                types = "std::exception";
            }
            else
            {
                types = CSharpConvert.ConvertTypeName(types);
            }
            data.VariableTypes[name] = "Exception";
            // the statements of a catch block on the catch's line
            string rest = catchMatch.Groups[3].Value;
            int brace = rest.IndexOf('{');
            rest = brace < 0 ? rest : rest.Substring(0, brace + 1) + ConvertFollowing(rest.Substring(brace + 1), data, lines, lineIndex);
            // the unit's own exceptions have no const methods
            string constant = JavaCodeModel.Current.TypesByName.ContainsKey(CSharpConvert.BaseName(data.CaughtTypes[name])) ? "" : "const ";
            return catchMatch.Groups[1].Value + "catch (" + constant + types + " &" + name + ")" + rest + note;
        }

        // the loop header is what is inside the parentheses after "for"; the rest of the line follows
        int headerOpen = text.IndexOf('(');
        int headerClose = Regex.IsMatch(text, @"^for\s*\(") ? BracketHelper.FindClosing(text, headerOpen) : -1;
        Match forEachMatch = headerClose < 0 ? Match.Empty : Regex.Match(text.Substring(headerOpen + 1, headerClose - headerOpen - 1), @"^\s*(?:final\s+)?([^;:]+?)\s+([A-Za-z_$][\w$]*)\s*:(?!:)(.*)$");
        if (forEachMatch.Success)
        {
            string javaType = forEachMatch.Groups[1].Value.Trim();
            string name = forEachMatch.Groups[2].Value;
            string collection = forEachMatch.Groups[3].Value.Trim();
            data.VariableTypes[name] = ValueType(javaType);
            string cppType = javaType == "var" ? "auto" : CSharpConvert.ConvertDeclarationType(javaType);
            // the entries of a map are its key/value pairs
            Match entrySet = Regex.Match(collection, @"^(.*)\.\s*entrySet\s*\(\s*\)$");
            if (entrySet.Success && Regex.IsMatch(CSharpConvert.BaseName(javaType), @"^(Map\.)?Entry$"))
            {
                cppType = "auto";
                collection = entrySet.Groups[1].Value.Trim();
                data.VariableTypes[name] = "Map.Entry" + Regex.Match(javaType, "<.*>$").Value;
            }
            // an object held by pointer (a class implementing Iterable) is iterated as itself
            string collectionType;
            if (collection == "this" || (data.VariableTypes.TryGetValue(collection, out collectionType) && CSharpConvert.IsReferenceType(collectionType)))
            {
                collection = "*" + collection;
            }
            return "for (" + CSharpConvert.Declare(cppType, name) + " : " + ConvertExpression(collection, data, false) + ")" + ConvertFollowing(text.Substring(headerClose + 1), data, lines, lineIndex);
        }

        Match forMatch = Regex.Match(text, @"^for\s*\((.*)$");
        if (forMatch.Success)
        {
            string header = forMatch.Groups[1].Value;
            int initEnd = header.IndexOf(';');
            string init = initEnd > 0 && header.Contains(".hasNext()") ? ConvertDeclaration(header.Substring(0, initEnd + 1), data) : null;
            if (init != null && VariableScope.Current.FindVariable(JavaCodeParser.WordAt(header.Substring(initEnd + 1).Trim(), 0)) != null)
            {
                // a hasNext() loop over an iterator declared in the header becomes a begin/end loop
                string loop = "for (" + init + header.Substring(initEnd + 1);
                IteratorLoopConverter.ConvertForCondition(ref loop, lines, lineIndex, false);
                return loop;
            }
            string body = headerClose > 0 ? text.Substring(headerClose + 1) : "";
            header = header.Substring(0, header.Length - body.Length);
            return "for (" + (ConvertDeclaration(header, data) ?? ConvertExpression(header, data, false)) + ConvertFollowing(body, data, lines, lineIndex);
        }

        // a while loop on hasNext() of an iterator variable becomes a loop up to end(), in which
        // next() also advances the iterator
        if (Regex.IsMatch(text, @"^while\s*\(\s*[A-Za-z_$][\w$]*\.(hasNext|hasMoreElements)\(\)\s*\)\s*\{?$"))
        {
            string loop = text;
            IteratorLoopConverter.ConvertHasNextCondition(ref loop, lines, lineIndex);
            if (loop != text)
            {
                return loop;
            }
        }

        // the statements and block braces sharing a line are converted one by one
        int end = FirstStatementEnd(text);
        if (end > 0)
        {
            return ConvertStatement(text.Substring(0, end), data, lines, lineIndex) + ConvertFollowing(text.Substring(end), data, lines, lineIndex);
        }

        string declaration = ConvertDeclaration(text, data);
        if (declaration != null)
        {
            return declaration;
        }
        // the value returned is converted for the type returned: null for a std::optional is std::nullopt
        Match returned = Regex.Match(text, @"^return\s+(.+?)\s*;$");
        if (returned.Success && data.ReturnType.Length > 0 && !data.insideLambdaExpressionConversion)
        {
            text = "return " + CSharpConvert.ConvertInitialValue(CSharpConvert.ConvertVariableType(data.ReturnType, false), returned.Groups[1].Value) + ";";
        }
        return ConvertExpression(text, data, false);
    }

    /// <summary>
    /// Index after the first statement in text (its ';', or a '{' or '}' of a block, outside
    /// parentheses and array initializers), or -1 if nothing follows it.
    /// </summary>
    private static int FirstStatementEnd(string text)
    {
        int depth = 0;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            depth += c == '(' ? 1 : c == ')' ? -1 : 0;
            if (depth == 0 && c == '{' && Regex.IsMatch(text.Substring(0, i), @"[=,\]]\s*$"))
            {
                i = BracketHelper.FindClosing(text, i);
                if (i < 0)
                {
                    return -1;
                }
            }
            else if (depth == 0 && (c == ';' || c == '{' || c == '}'))
            {
                return text.Substring(i + 1).Trim().Length > 0 ? i + 1 : -1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Converts the statements in text that follow another on its line, keeping the space before them.
    /// </summary>
    private static string ConvertFollowing(string text, TempConversionData data, List<string> lines, int lineIndex)
    {
        string statement = text.TrimStart();
        return statement.Length == 0 ? text : text.Substring(0, text.Length - statement.Length) + ConvertStatement(statement, data, lines, lineIndex);
    }

    /// <summary>
    /// Converts a local variable declaration at the start of text, or returns null if text
    /// does not start with one.
    /// </summary>
    private static string ConvertDeclaration(string text, TempConversionData data)
    {
        int pos = 0;
        bool isFinal = false;
        while (JavaCodeParser.WordAt(text, JavaCodeParser.SkipWhitespace(text, pos)) == "final")
        {
            isFinal = true;
            pos = JavaCodeParser.SkipWhitespace(text, pos) + 5;
        }
        string firstWord = JavaCodeParser.WordAt(text, JavaCodeParser.SkipWhitespace(text, pos));
        if (JavaCodeParser.StatementKeywords.Contains(firstWord) || firstWord == "instanceof" || firstWord.StartsWith(JavaCodeParser.COMMENT_TOKEN_PREFIX, StringComparison.Ordinal))
        {
            return null;
        }
        string javaType = JavaCodeParser.ReadType(text, ref pos);
        int nameStart = JavaCodeParser.SkipWhitespace(text, pos);
        string name = JavaCodeParser.WordAt(text, nameStart);
        int after = JavaCodeParser.SkipWhitespace(text, nameStart + name.Length);
        if (javaType.Length == 0 || name.Length == 0 || nameStart == pos || name == "instanceof" || (after < text.Length && "=;,:[)".IndexOf(text[after]) < 0))
        {
            return null;
        }

        // C-style brackets after the name of the one variable declared ("Point all[]") belong to its type
        Match brackets = Regex.Match(text.Substring(nameStart + name.Length), @"^(\s*\[\s*\])+");
        if (brackets.Success && JavaCodeParser.SplitTopLevel(text.Substring(nameStart).TrimEnd(';'), ',').Count == 1)
        {
            javaType += Regex.Replace(brackets.Value, @"\s", "");
            text = text.Remove(nameStart + name.Length, brackets.Length);
        }
        string rest = text.Substring(nameStart);
        // the names declared, to know their types further on
        foreach (string declarator in JavaCodeParser.SplitTopLevel(rest.TrimEnd(';'), ','))
        {
            data.VariableTypes[JavaCodeParser.WordAt(declarator.Trim(), 0)] = javaType;
        }

        string cppType;
        if (javaType == "var")
        {
            cppType = "auto";
        }
        else if (CSharpConvert.BaseName(javaType) == "Object" && Regex.IsMatch(rest, @"^\w+\s*=\s*new\s+(java\.lang\.)?Object\s*\(\s*\)"))
        {
            // an Object created only to be locked on
            cppType = "std::mutex";
            rest = name + rest.Substring(rest.IndexOf(')') + 1);
        }
        else if (IsIteratorDeclaration(javaType, name, ref rest, data, out cppType))
        {
            // converted by IsIteratorDeclaration
        }
        else
        {
            cppType = CSharpConvert.ConvertVariableType(javaType, false);
            string declaredType = cppType;
            rest = Regex.Replace(rest, @"=\s*([^,;]+?)\s*(?=[,;]|$)", m => "= " + CSharpConvert.ConvertInitialValue(declaredType, CSharpConvert.FillDiamond(javaType, m.Groups[1].Value)));
            if (!CSharpConvert.IsReferenceType(javaType))
            {
                // a value type needs no "new" for its default construction
                Match newMatch = Regex.Match(rest, @"^(\w+)\s*=\s*new\s+[\w.]+\s*(<[^;]*>)?\s*\(\s*\)\s*;");
                if (newMatch.Success)
                {
                    rest = newMatch.Groups[1].Value + ";" + rest.Substring(newMatch.Length);
                }
            }
        }
        // the parameters of a lambda given without their types have those of the function it is assigned to
        Match lambda = Regex.Match(rest, @"^[\w$]+\s*=\s*(?:\(\s*([\w$]+(?:\s*,\s*[\w$]+)*)?\s*\)|([\w$]+))\s*->");
        List<string> parameterTypes = CSharpConvert.FunctionalParameterTypes(javaType);
        string[] parameterNames = (lambda.Groups[1].Value + lambda.Groups[2].Value).Split(',');
        for (int n = 0; lambda.Success && n < parameterNames.Length && n < parameterTypes.Count; n++)
        {
            data.VariableTypes[parameterNames[n].Trim()] = ValueType(parameterTypes[n].Trim());
        }
        bool voidLambda = CSharpConvert.IsVoidFunctionalType(javaType);
        string converted = ConvertExpression(ArrayInitializer(javaType, rest), data, voidLambda);
        string prefix = isFinal && rest.Contains("=") ? "const " : "";
        // a final object variable is a pointer that stays: the pointer is const, not the object
        return cppType.EndsWith("*", StringComparison.Ordinal) ? CSharpConvert.Declare(cppType, prefix + converted) : prefix + CSharpConvert.Declare(cppType, converted);
    }

    /// <summary>
    /// Where arrays are not vectors (as chosen in the options), the array initializer "{...}" of a
    /// declaration of javaType (in text, also after "name = ") is the creation of an array.
    /// </summary>
    public static string ArrayInitializer(string javaType, string text)
    {
        Match initializer = Regex.Match(text, @"^([\w$]+\s*=\s*)?\{");
        return !Options.CppOptions.ConvertArraysToVectors && javaType.EndsWith("]", StringComparison.Ordinal) && initializer.Success
            ? initializer.Groups[1].Value + "new " + javaType + " " + text.Substring(initializer.Groups[1].Length) : text;
    }

    /// <summary>
    /// "Iterator&lt;T&gt; it = list.iterator()" over a collection variable of known type becomes
    /// a const_iterator starting at list.begin(); the iterator is recorded in VariableScope for
    /// IteratorLoopConverter.
    /// </summary>
    private static bool IsIteratorDeclaration(string javaType, string name, ref string rest, TempConversionData data, out string cppType)
    {
        cppType = "";
        string baseName = CSharpConvert.BaseName(javaType);
        Match match = Regex.Match(rest, @"^(\w+)\s*=\s*([\w$]+)\s*\.\s*(iterator|listIterator)\s*\(\s*\)");
        string collectionType;
        if ((baseName != "Iterator" && baseName != "ListIterator") || !match.Success || !data.VariableTypes.TryGetValue(match.Groups[2].Value, out collectionType))
        {
            return false;
        }
        string collection = match.Groups[2].Value;
        cppType = CSharpConvert.ConvertTypeName(collectionType) + "::const_iterator";
        VariableScope.Current.Variables.RemoveAll(v => v.Name == name);
        VariableScope.Current.Variables.Add(new VariableInfo(name, cppType, "", "= " + collection + ".iterator()"));
        rest = name + " = " + collection + ".begin()" + rest.Substring(match.Length);
        return true;
    }

    /// <summary>
    /// Converts the Java expressions in text (which may be a whole statement line) to C++.
    /// voidLambda: a lambda expression body in text returns nothing.
    /// </summary>
    public static string ConvertExpression(string text, TempConversionData data, bool voidLambda)
    {
        text = ConvertLambdas(text, data, voidLambda);
        text = ConvertArrayCreation(text);
        text = ConvertCasts(text, data);
        text = ReplaceCalls(text, new Regex(@"\bthrow\s+new\s+([\w.]+)\s*\("), (m, arguments) =>
        {
            string exception = CSharpConvert.ConvertTypeName(m.Groups[1].Value);
            return "throw " + exception + "(" + CSharpConvert.ExceptionArguments(exception, arguments) + ")";
        });
        text = ConvertReplacedConstructors(text, data);
        // a string of the characters of a char array (a vector, as chosen in the options)
        string charArray;
        text = ReplaceCalls(text, new Regex(@"\bnew\s+(?:java\.lang\.)?String\s*\("), (m, arguments) => m.Value + (Options.CppOptions.ConvertArraysToVectors && data.VariableTypes.TryGetValue(arguments.Trim(), out charArray)
            && Regex.IsMatch(charArray, @"^char\s*\[\]$") ? arguments.Trim() + ".begin(), " + arguments.Trim() + ".end()" : arguments) + ")");
        // a StringBuilder given its start text (no capacity) writes after it
        text = ReplaceCalls(text, new Regex(@"\bnew\s+(?:java\.lang\.)?String(?:Builder|Buffer)\s*\((?!\s*[\d)])"), (m, arguments) => m.Value + arguments + ", std::ios_base::out | std::ios_base::app)");
        text = Regex.Replace(text, @"\bnew\s+([\w.]+)\s*(<[^;()]*>)?\s*\(", m => ConvertNewExpression(m));
        text = ConvertOperandsOfValueTypes(text, data);
        text = Regex.Replace(text, @"\b(\w+)\s+instanceof\s+([\w.]+)", m => IsAny(m.Groups[1].Value, data) ? m.Groups[1].Value + ".type() == typeid(" + CSharpConvert.ConvertDeclarationType(WithWildcards(m.Groups[2].Value)) + ")" : "dynamic_cast<" + CSharpConvert.ConvertTypeName(m.Groups[2].Value) + "*>(" + m.Groups[1].Value + ") != nullptr");
        // a map's value held by value, compared with null, asks whether the map has the key
        text = Regex.Replace(text, @"(?<![\w$.])([A-Za-z_$][\w$]*)\s*\.\s*get\s*(" + parenthesized + @")\s*([!=])=\s*null\b", m => data.VariableTypes.TryGetValue(m.Groups[1].Value, out string mapType) && Regex.IsMatch(CSharpConvert.ConvertTypeName(mapType), "^std::(unordered_)?map<")
            && !CSharpConvert.IsReferenceType(MemberType(mapType, "get", true)) ? (m.Groups[3].Value == "=" ? "!" : "") + m.Groups[1].Value + ".containsKey" + m.Groups[2].Value : m.Value);
        text = Regex.Replace(text, @"\bnull\b", "nullptr");
        text = Regex.Replace(text, @"\b(\d[\d_]*)[lL]\b", "$1LL");
        text = Regex.Replace(text, @"(?<![\w.])(?:java\.util\.)?Arrays\s*\.\s*sort\s*\(\s*([\w$]+)\s*\)", "std::sort($1.begin(), $1.end())");
        text = ConvertStringConcatenation(text, data);
        text = ConvertLiteralConcatenation(text);
        text = UnwrapOptionalOperands(text, data);
        text = Options.CppOptions.ConvertToStdFormat ? ReplaceCalls(text, new Regex(@"(?<![\w$.])(?:java\.lang\.)?String\s*\.\s*format\s*\("), ConvertFormatCall) : text;
        text = ConvertPrintCalls(text, data);
        StaticImportTracker imports = JavaCodeModel.Current.StaticImports;
        foreach (KeyValuePair<string, string> call in staticCalls)
        {
            // with "import static java.lang.Math.*" the Math members are used unqualified, and so is a member imported by itself
            int dot = call.Key.IndexOf('.');
            string name = (imports.HasMathImport && call.Key.StartsWith("Math.", StringComparison.Ordinal)) || imports.Members.Contains(call.Key) ? "(" + call.Key.Substring(0, dot) + "\\.)?" + Regex.Escape(call.Key.Substring(dot + 1)) : Regex.Escape(call.Key);
            text = Regex.Replace(text, @"(?<![\w.$>:])" + name + @"\b", call.Value);
        }
        text = ReplaceCalls(text, new Regex(@"(?<![\w.])String\.valueOf\s*\("), (m, arguments) => CSharpConvert.NumberToString(arguments));
        // the factories of java.util.Optional where it is std::optional (as chosen in the Modern C++ Options)
        if (CSharpConvert.ConvertTypeName("Optional") == "std::optional")
        {
            text = Regex.Replace(text, @"(?<![\w$.])(?:java\.util\.)?Optional\s*\.\s*empty\s*\(\s*\)", "std::nullopt");
            text = Regex.Replace(text, @"(?<![\w$.])(?:java\.util\.)?Optional\s*\.\s*of\s*\(", "std::make_optional(");
        }
        text = ConvertMembersOfPointerResults(text, data);
        text = ConvertMemberAccess(text, data);
        text = Regex.Replace(text, @"\bsuper\s*\.\s*(\w+)", m => (data.CurrentType != null && data.CurrentType.BaseClass.Length > 0 ? CSharpConvert.ConvertTypeName(data.CurrentType.BaseClass) : "__super") + "::" + m.Groups[1].Value);
        return text;
    }

    /// <summary>
    /// The operand compared with or assigned to a variable of a type held by value is converted
    /// for that type (DeclaredTypeInfo): null becomes an empty string or container or
    /// std::nullopt, a diamond ("std::vector&lt;&gt;()") the variable's type arguments.
    /// </summary>
    private static string ConvertOperandsOfValueTypes(string text, TempConversionData data)
    {
        foreach (Match variable in Regex.Matches(text, @"(?<![\w$.])[A-Za-z_$][\w$]*(?![\w$]|\s*[.(\[])").Cast<Match>().Reverse())
        {
            string javaType;
            if (!data.VariableTypes.TryGetValue(variable.Value, out javaType) || javaType == "var" || CSharpConvert.IsReferenceType(javaType))
            {
                continue;
            }
            string typeName, typeArguments, arraySuffix;
            TypeParser.SplitType(CSharpConvert.ConvertVariableType(javaType, false), out typeName, out typeArguments, out arraySuffix);
            int start = variable.Index;
            int end = variable.Index + variable.Length;
            new DeclaredTypeInfo(typeName, typeArguments, arraySuffix).ConvertComparisonOperands(ref text, ref start, ref end);
        }
        return text;
    }

    /// <summary>
    /// A variable held as a std::optional (a wrapper type, as chosen in the Modern C++ Options) is
    /// an operand of arithmetic by its value: "count + 1" becomes "*count + 1".
    /// </summary>
    private static string UnwrapOptionalOperands(string text, TempConversionData data)
    {
        foreach (string variable in data.VariableTypes.Where(v => CSharpConvert.ConvertVariableType(v.Value, false).StartsWith("std::optional<", StringComparison.Ordinal)).Select(v => v.Key))
        {
            string name = @"(?<![\w$.])(?:this\s*\.\s*)?" + Regex.Escape(variable) + @"(?![\w$])";
            text = Regex.Replace(text, @"(?<=(?:^|[^-+])[-+*/%]\s*)" + name + @"(?!\s*(?:\+\+|--))|" + name + @"(?=\s*[-+*/%](?![-+]))", m => "*" + m.Value);
        }
        return text;
    }

    /// <summary>
    /// In a concatenation with a string (or appended with += to a string variable), an operand
    /// next to the string, or after it in the concatenation, that is no string is converted to a
    /// string: C++ would add a number or character to the character pointer, or fail. An object
    /// gives its toString(), a StringBuilder its text. An operand is a product of factors (a
    /// bracketed expression or a cast among them). The arguments of a call, and a bracketed
    /// expression, are converted as concatenations of their own.
    /// </summary>
    private static string ConvertStringConcatenation(string text, TempConversionData data)
    {
        const string factor = @"(?:\d+(?:\.\d+)?[fFdDlL]?|static_cast\s*<[^()]*>\s*" + parenthesized + "|" + parenthesized + "|" + namePart + @"(?:\s*\.\s*" + namePart + @")*)";
        var operand = new Regex(@"(?<![\w$.])(" + factor + @"(?:\s*[*/%]\s*" + factor + @")*)(?![\w$.]|\s*[.(\[?])");
        int previousEnd = -1;
        bool stringSoFar = false;
        return operand.Replace(text, m =>
        {
            string name = Regex.Replace(m.Groups[1].Value, parenthesized, a => "(" + ConvertStringConcatenation(a.Value.Substring(1, a.Length - 2), data) + ")");
            string javaType = ExpressionType(m.Groups[1].Value, data);
            int end = m.Index + m.Length;
            Match plus = Regex.Match(text.Substring(end), @"^\s*\+\s*");
            Match right = plus.Success ? operand.Match(text, end + plus.Length) : Match.Empty;
            Match gap = previousEnd >= 0 ? Regex.Match(text.Substring(previousEnd, m.Index - previousEnd), @"^\s*\+(=?)\s*$") : Match.Empty;
            bool left = gap.Success && stringSoFar;
            previousEnd = end;
            // what is appended with += is a sum of its own
            stringSoFar = (left && gap.Groups[1].Length == 0) || javaType == "String";
            if (javaType.Length == 0 || javaType == "String" || !(left || (right.Success && right.Index == end + plus.Length && ExpressionType(right.Groups[1].Value, data) == "String")))
            {
                return name;
            }
            string baseName = CSharpConvert.BaseName(javaType);
            if (baseName == "char" || baseName == "Character")
            {
                return CSharpConvert.StringTypeName + "(1, " + name + ")";
            }
            if (baseName == "boolean" || baseName == "Boolean")
            {
                return CSharpConvert.StringTypeName + "(" + name + " ? " + JavaCodeParser.AddToken(JavaCodeParser.LITERAL_TOKEN_PREFIX, "\"true\"") + " : " + JavaCodeParser.AddToken(JavaCodeParser.LITERAL_TOKEN_PREFIX, "\"false\"") + ")";
            }
            if (IsNumberOrCharacter(javaType))
            {
                return CSharpConvert.NumberToString(Regex.IsMatch(name, "^" + parenthesized + "$") ? name.Substring(1, name.Length - 2) : name);
            }
            return ObjectText(name, javaType) ?? name;
        });
    }

    /// <summary>
    /// The text of an object of javaType: its toString() where it is held by pointer, the text of
    /// a StringBuilder (a string stream); null for another type, and where printed for an object
    /// whose class (or a base of the unit) declares no toString(), which is printed as itself.
    /// </summary>
    private static string ObjectText(string operand, string javaType, bool printed = false)
    {
        if (javaType.Length > 0 && CSharpConvert.IsReferenceType(javaType))
        {
            string toStringType;
            return printed && FindMember(javaType, "toString", true, out toStringType) == null ? null : operand + "->toString()";
        }
        return javaType.Length > 0 && CSharpConvert.ConvertTypeName(javaType).EndsWith("stringstream", StringComparison.Ordinal) ? operand + ".str()" : null;
    }

    /// <summary>
    /// The Java type of an expression: of a choice its first choice's, of a comparison (also
    /// negated or joined by &amp;&amp; or ||) boolean, of a sum String where a term is one, else
    /// a number where all its terms are (OperandType); "" when not known.
    /// </summary>
    private static string ExpressionType(string expression, TempConversionData data)
    {
        string top = Regex.Replace(Regex.Replace(expression, parenthesized, "()"), @"_cast\s*<[^()]*>|\[[^\[\]]*\]", "");
        Match choice = Regex.Match(top, @"\?(.*?):");
        if (choice.Success || Regex.IsMatch(top, @"[!=<>]=|&&|\|\||^\s*!|(?<![<>])[<>](?![<>])"))
        {
            return choice.Success ? ExpressionType(choice.Groups[1].Value, data) : "boolean";
        }
        List<string> types = Regex.Matches(expression, @"(?:static_cast\s*<[^()]*>|" + parenthesized + @"|\[[^\[\]]*\]|[^-+*/%()\[\]])+").Cast<Match>()
            .Where(t => t.Value.Trim().Length > 0).Select(t => OperandType(t.Value.Trim(), data)).ToList();
        return types.Count == 1 ? types[0] : types.Contains("String") ? "String" : types.Count > 0 && types.All(IsNumberOrCharacter) ? "int" : "";
    }

    /// <summary>
    /// The Java type of a concatenation operand: a literal, a bracketed expression, a primitive
    /// cast, a constant or call of the library that gives a number (staticCalls), or a variable,
    /// this, a type of the unit or a call of a method of the unit followed by elements, fields and
    /// calls of methods of the unit (also of a caught exception), size(), length, charAt() or a library
    /// method that tests (isEmpty(), contains(), equals(), ...); "" when not known.
    /// </summary>
    private static string OperandType(string operand, TempConversionData data)
    {
        string original, javaType = "";
        if (JavaCodeParser.Literals.TryGetValue(operand, out original))
        {
            return original.StartsWith("\"", StringComparison.Ordinal) ? "String" : "char";
        }
        if (char.IsDigit(operand[0]) || operand == "true" || operand == "false")
        {
            return char.IsDigit(operand[0]) ? "double" : "boolean";
        }
        Match cast = Regex.Match(operand, @"^static_cast\s*<([^()]*)>");
        Match bracketed = Regex.Match(operand, "^" + parenthesized + "$");
        if (bracketed.Success || cast.Success || staticCalls.ContainsKey(Regex.Replace(Regex.Replace(operand, parenthesized, ""), @"\s", "")))
        {
            return bracketed.Success ? ExpressionType(operand.Substring(1, operand.Length - 2), data)
                : cast.Success ? primitiveCasts.FirstOrDefault(p => CSharpConvert.ConvertTypeName(p) == cast.Groups[1].Value.Trim()) ?? "" : "double";
        }
        string[] parts = Regex.Replace(Regex.Replace(operand, parenthesized, "()"), @"\[[^\[\]]*\]", "[]").Split('.');
        for (int i = 0; i < parts.Length; i++)
        {
            Match part = Regex.Match(parts[i], @"^\s*([\w$]+)\s*(\(\))?((?:\s*\[\])*)\s*$");
            string name = part.Groups[1].Value;
            bool call = part.Groups[2].Success;
            string owner = i == 0 ? (data.CurrentType != null ? data.CurrentType.Name : "") : i == 1 && javaType == "Exception" && data.CaughtTypes.TryGetValue(parts[0].Trim(), out original) ? original : javaType;
            string memberType = i == 0 && !call && data.VariableTypes.TryGetValue(name, out memberType) ? memberType : i == 0 && name == "this" ? owner
                : i == 0 && !call && parts.Length > 1 && JavaCodeModel.Current.TypesByName.ContainsKey(name) ? name : MemberType(owner, name, call);
            javaType = memberType.Length > 0 || i == 0 ? memberType : name == "length" || (name == "size" && call) ? "int"
                : call && name == "charAt" ? "char" : call && Regex.IsMatch(name, "^(isEmpty|contains(Key|Value)?|equals(IgnoreCase)?|startsWith|endsWith)$") ? "boolean" : "";
            if (javaType.Length == 0)
            {
                return "";
            }
            javaType = part.Groups[3].Length == 0 ? javaType : ElementType(javaType, part.Groups[3].Value, out original);
        }
        return javaType;
    }

    /// <summary>
    /// The type of the field (or with call, the return type of the method) of that name that the
    /// type javaType of the unit declares or inherits from its bases of the unit, a type parameter
    /// of the type being the type argument javaType gives; "" when there is none.
    /// </summary>
    private static string MemberType(string javaType, string memberName, bool call)
    {
        string memberType;
        FindMember(javaType, memberName, call, out memberType);
        return memberType;
    }

    /// <summary>
    /// The field (or with call, the method) of that name that the type javaType of the unit
    /// declares or inherits from its bases of the unit, or null; memberType is its type as
    /// MemberType gives it.
    /// </summary>
    private static JavaMember FindMember(string javaType, string memberName, bool call, out string memberType)
    {
        JavaTypeDeclaration type;
        List<string> arguments = JavaCodeParser.SplitTopLevel(Regex.Match(javaType, "<(.*)>$").Groups[1].Value, ',');
        memberType = "";
        if (!JavaCodeModel.Current.TypesByName.TryGetValue(CSharpConvert.BaseName(javaType), out type))
        {
            // an element of a collection of the library, a value of a map or the key or value of a map's entry
            memberType = call && arguments.Count > 0 && Regex.IsMatch(memberName, "^get(Key|Value)?$") ? (memberName == "getKey" ? arguments[0] : arguments.Last()) : "";
            return null;
        }
        JavaMember member = type.Members.FirstOrDefault(m => call ? m.Name == memberName && m.Kind != DeclarationLineType.FieldDeclaration && !m.IsConstructor
            : m.Kind == DeclarationLineType.FieldDeclaration && JavaCodeParser.SplitTopLevel(m.Declarators, ',').Any(d => JavaCodeParser.WordAt(d.Trim(), 0) == memberName));
        if (member == null)
        {
            foreach (string baseType in new[] { type.BaseClass }.Concat(type.Interfaces).Where(b => b.Length > 0))
            {
                member = FindMember(baseType, memberName, call, out memberType);
                if (member != null || memberType.Length > 0)
                {
                    return member;
                }
            }
            return null;
        }
        int parameter = JavaTypeConversion.TypeParameterNames(type.TypeParameters).ToList().IndexOf(member.Type);
        memberType = parameter >= 0 && parameter < arguments.Count ? arguments[parameter] : member.Type;
        return member;
    }

    private static bool IsNumberOrCharacter(string javaType)
    {
        return new[] { "byte", "short", "int", "long", "float", "double", "char", "Byte", "Short", "Integer", "Long", "Float", "Double", "Character" }.Contains(javaType);
    }

    private static bool IsStringOperand(string operand, TempConversionData data, bool orCharacter = false)
    {
        string original;
        string javaType;
        if (JavaCodeParser.Literals.TryGetValue(operand, out original))
        {
            return original.StartsWith("\"", StringComparison.Ordinal) || (orCharacter && original.StartsWith("'", StringComparison.Ordinal));
        }
        return data.VariableTypes.TryGetValue(operand, out javaType) && (CSharpConvert.BaseName(javaType) == "String" || (orCharacter && (javaType == "char" || javaType == "Character")));
    }

    private static string ConvertNewExpression(Match match)
    {
        string javaType = match.Groups[1].Value + match.Groups[2].Value;
        if (match.Groups[2].Value.Replace(" ", "") == "<>")
        {
            javaType = match.Groups[1].Value;
        }
        if (CSharpConvert.IsReferenceType(javaType))
        {
            // the object of a smart pointer is made by its make function, as chosen in the Modern C++ Options
            return Options.CppOptions.IsSmartPointer("*") ? Options.CppOptions.MakeSharedFunction + "<" + CSharpConvert.ConvertTypeName(javaType) + ">(" : "new " + CSharpConvert.ConvertTypeName(javaType) + "(";
        }
        // the diamond of a value takes the type arguments of the variable it is given to
        return CSharpConvert.ConvertTypeName(javaType) + (javaType == match.Groups[1].Value && match.Groups[2].Success ? "<>" : "") + "(";
    }

    /// <summary>
    /// A string literal that a literal, or a choice of a literal, is added to ("a" + "b",
    /// "a" + (c ? "b" : "d")), and the first of a bracketed choice of literals that leads a sum
    /// ((c ? "b" : "d") + x), is made a string: by the C++14 suffix s where the Modern C++
    /// Options allow it, else by the string type's constructor.
    /// </summary>
    private static string ConvertLiteralConcatenation(string text)
    {
        const string literal = JavaCodeParser.LITERAL_TOKEN_PREFIX + @"\d+";
        return Regex.Replace(text, @"(?<![\w$+]\s*)(" + literal + @")(?=\s*\+\s*(?:\([^()]*\?\s*)?" + literal + @")|(?<=(?<![\w$]|\+\s*)\((?:[^()]|\([^()]*\))*\?\s*)" + literal + @"(?=\s*:\s*" + literal + @"\s*\)\s*\+(?!\+))", m =>
        {
            string original;
            if (!JavaCodeParser.Literals.TryGetValue(m.Value, out original) || !original.StartsWith("\"", StringComparison.Ordinal))
            {
                return m.Value;
            }
            return Options.CppOptions.AllowSimpleStringLiteralConcatenation ? m.Value + "s" : CSharpConvert.StringTypeName + "(" + m.Value + ")";
        });
    }

    /// <summary>
    /// String.format with a literal format becomes C++20 std::format, its specifiers ("%-5d",
    /// "%.2f", "%1$s", "%n") written as std::format's ("{:<5}", "{:.2f}", "{0}", "\n"); a call
    /// with a specifier std::format has no counterpart for stays as it is.
    /// </summary>
    private static string ConvertFormatCall(Match call, string arguments)
    {
        List<string> parts = JavaCodeParser.SplitTopLevel(arguments, ',');
        string format;
        if (parts.Count == 0 || !JavaCodeParser.Literals.TryGetValue(parts[0], out format) || !format.StartsWith("\"", StringComparison.Ordinal))
        {
            return call.Value + arguments + ")";
        }
        bool converted = true;
        // std::format numbers all its fields or none
        bool numbered = Regex.IsMatch(format, @"%\d+\$");
        int next = 0;
        format = Regex.Replace(format.Replace("{", "{{").Replace("}", "}}"), @"%(\d+\$)?([-#+ 0,(<]*)(\d+)?(\.\d+)?([a-zA-Z%])", m =>
        {
            string flags = m.Groups[2].Value;
            string type = m.Groups[5].Value;
            int kind = "dsfeExXocbgGa".IndexOf(type, StringComparison.Ordinal);
            if (type == "n" || type == "%")
            {
                return type == "n" ? "\\n" : "%";
            }
            converted &= kind >= 0 && !Regex.IsMatch(flags, "[,(<]");
            // Java right-aligns the text of a given width; std::format a number only
            string align = flags.Contains("-") ? "<" : m.Groups[3].Success && "scb".Contains(type) ? ">" : "";
            string spec = align + (flags.Contains("+") ? "+" : flags.Contains(" ") ? " " : "") + (flags.Contains("#") ? "#" : "") + (flags.Contains("0") ? "0" : "")
                + m.Groups[3].Value + m.Groups[4].Value + ("dscb".Contains(type) ? "" : type);
            string index = m.Groups[1].Success ? (int.Parse(m.Groups[1].Value.TrimEnd('$')) - 1).ToString() : numbered ? (next++).ToString() : "";
            return "{" + index + (spec.Length > 0 ? ":" + spec : "") + "}";
        });
        if (!converted)
        {
            return call.Value + arguments + ")";
        }
        parts[0] = JavaCodeParser.AddToken(JavaCodeParser.LITERAL_TOKEN_PREFIX, format);
        return "std::format(" + string.Join(", ", parts) + ")";
    }

    /// <summary>
    /// What is written to a stream with &lt;&lt;: a choice is bracketed apart from the operator.
    /// </summary>
    private static string StreamOperand(string operand)
    {
        return Regex.Replace(operand, parenthesized, "()").Contains("?") ? "(" + operand.Trim() + ")" : operand;
    }

    private static string ConvertPrintCalls(string text, TempConversionData data)
    {
        string stream = CSharpConvert.StringTypeName == "std::wstring" ? "std::wcout" : "std::cout";
        StaticImportTracker imports = JavaCodeModel.Current.StaticImports;
        // with a static import of System.* (or of System.out / System.err) the stream is used unqualified
        string system = imports.HasSystemImport ? @"(?:System\s*\.\s*)?(out|err)" : imports.HasSystemOutImport ? @"(?:System\s*\.\s*(out|err)|(out))" : imports.HasSystemErrImport ? @"(?:System\s*\.\s*(out|err)|(err))" : @"System\s*\.\s*(out|err)";
        return ReplaceCalls(text, new Regex(@"(?<![\w.])" + system + @"\s*\.\s*(println|print)\s*\("), (m, arguments) =>
        {
            string streamName = m.Groups[1].Value + (m.Groups.Count > 3 ? m.Groups[2].Value : "");
            string target = streamName == "err" ? stream.Replace("cout", "cerr") : stream;
            // a choice is bracketed apart from the stream's <<, an object printed as its text
            string top = Regex.Replace(arguments, parenthesized, "()");
            arguments = top.Contains("?") ? StreamOperand(arguments) : Regex.IsMatch(top, @"^\s*[\w$][\w$.\s()\[\]]*$") ? ObjectText(arguments.Trim(), OperandType(arguments.Trim(), data), true) ?? arguments : arguments;
            // a UTF-16 or UTF-32 string or character is written as UTF-8
            if (CSharpConvert.Utf8Converter.Length > 0 && JavaCodeParser.SplitTopLevel(arguments, '+').Any(operand => IsStringOperand(operand.Trim(), data, true)))
            {
                arguments = CSharpConvert.Utf8Converter + ".to_bytes(" + arguments.Trim() + ")";
            }
            string output = target + (arguments.Trim().Length > 0 ? " << " + arguments.Trim() : "");
            return m.Groups[m.Groups.Count - 1].Value == "println" ? output + " << std::endl" : output;
        });
    }

    /// <summary>
    /// Replaces each call matched by regex (which must end at the opening parenthesis) with
    /// the text returned for the match and its argument text.
    /// </summary>
    private static string ReplaceCalls(string text, Regex regex, Func<Match, string, string> replacement)
    {
        int start = 0;
        Match match;
        while ((match = regex.Match(text, start)).Success)
        {
            int open = match.Index + match.Length - 1;
            int close = BracketHelper.FindClosing(text, open);
            if (close < 0)
            {
                break;
            }
            string converted = replacement(match, text.Substring(open + 1, close - open - 1));
            text = text.Substring(0, match.Index) + converted + text.Substring(close + 1);
            start = match.Index + converted.Length;
        }
        return text;
    }

    /// <summary>
    /// Converts primitive casts "(int)x" to "static_cast&lt;int&gt;(x)".
    /// </summary>
    private static string ConvertCasts(string text, TempConversionData data)
    {
        Match match;
        int start = 0;
        while (start < text.Length && (match = castRegex.Match(text, start)).Success)
        {
            JavaTypeDeclaration castType;
            // the value of an Object variable (a std::any) is taken out of it as its type
            bool fromAny = IsAny(text.Substring(match.Index + match.Length, ReadOperandEnd(text, match.Index + match.Length) - match.Index - match.Length), data);
            if (!fromAny && !primitiveCasts.Contains(match.Groups[1].Value) && !(JavaCodeModel.Current.TypesByName.TryGetValue(match.Groups[1].Value, out castType) && castType.Kind != TypeKind.EnumType)
                && TypeReplacements.GetReplacementType(CSharpConvert.BaseName(match.Groups[1].Value)).Length == 0)
            {
                // a parenthesized name that is no type of the unit (or of the options file's type
                // replacement rules) is no cast
                start = match.Index + 1;
                continue;
            }
            int operandStart = match.Index + match.Length;
            int operandEnd = ReadOperandEnd(text, operandStart);
            if (operandEnd <= operandStart)
            {
                start = operandStart;
                continue;
            }
            string operand = text.Substring(operandStart, operandEnd - operandStart);
            if (operand.StartsWith("(", StringComparison.Ordinal) && BracketHelper.FindClosing(operand, 0) == operand.Length - 1)
            {
                operand = operand.Substring(1, operand.Length - 2);
            }
            // the casts nested in the operand, which the search passes over, name C++ types
            operand = JavaTypeConversion.ReplaceJavaTypes(operand);
            string javaType = match.Groups[1].Value;
            string converted = fromAny ? "std::any_cast<" + CSharpConvert.ConvertDeclarationType(WithWildcards(javaType)) + ">(" + operand + ")" : CSharpConvert.IsReferenceType(javaType) ? "dynamic_cast<" + CSharpConvert.ConvertDeclarationType(javaType) + ">(" + operand + ")" : "static_cast<" + CSharpConvert.ConvertTypeName(javaType) + ">(" + operand + ")";
            text = text.Substring(0, match.Index) + converted + text.Substring(operandEnd);
            start = match.Index + converted.Length;
        }
        return text;
    }

    /// <summary>
    /// A raw collection type ("List", "Map") with a wildcard for each type argument, as the cast
    /// of an Object names it: its C++ container is a template of std::any.
    /// </summary>
    private static string WithWildcards(string javaType)
    {
        Match container = Regex.Match(CSharpConvert.ConvertTypeName(javaType), @"^std::(vector|deque|queue|stack|optional|(unordered_)?set|(unordered_)?(map))$");
        return container.Success ? javaType + (container.Groups[4].Success ? "<?, ?>" : "<?>") : javaType;
    }

    /// <summary>
    /// True for a variable of a type converted to std::any (Object).
    /// </summary>
    private static bool IsAny(string name, TempConversionData data)
    {
        string javaType;
        return data.VariableTypes.TryGetValue(name, out javaType) && CSharpConvert.ConvertTypeName(javaType) == "std::any";
    }

    /// <summary>
    /// End of the unary operand starting at start: a parenthesized expression or a name or
    /// literal followed by member accesses, calls and indexers.
    /// </summary>
    private static int ReadOperandEnd(string text, int start)
    {
        int i = start;
        while (i < text.Length && (text[i] == '-' || text[i] == '!' || text[i] == '~'))
        {
            i++;
        }
        while (i < text.Length)
        {
            char c = text[i];
            if (c == '(' || c == '[')
            {
                int close = BracketHelper.FindClosing(text, i);
                if (close < 0)
                {
                    return text.Length;
                }
                i = close + 1;
            }
            else if (char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '.')
            {
                i++;
            }
            else
            {
                break;
            }
        }
        return i;
    }

    /// <summary>
    /// The variable arguments of the calls in converted text that no ConvertedMethodInfo packs
    /// (none at all, or a call through another object) become the initializer of the vector the
    /// last parameter is: sum() is sum({}). An array or vector passed in their place stays, and so
    /// does a call that an overload without variable arguments takes. A bare call of an outer
    /// instance's method from an inner class is left to the outer instance's conversion.
    /// </summary>
    public static string PackVariableArguments(string text, TempConversionData data)
    {
        List<JavaMember> methods = JavaCodeModel.Current.TypesByName.Values.SelectMany(t => t.Members).Where(m => m.Kind != DeclarationLineType.FieldDeclaration).ToList();
        foreach (JavaMember method in methods.Where(m => m.Parameters.Count > 0 && m.Parameters.Last().Type.EndsWith("...", StringComparison.Ordinal)))
        {
            int count = method.Parameters.Count;
            bool ofOuterInstance = false;
            for (JavaTypeDeclaration inner = data.CurrentType; inner != null && CSharpConvert.IsInnerClass(inner) && !method.HasModifier("static") && !method.IsConstructor; inner = inner.Outer)
            {
                ofOuterInstance |= CSharpConvert.ClassChain(inner.Outer).Any(t => t.Members.Contains(method));
            }
            foreach (Match call in Regex.Matches(text, @"(?<![\w$])" + Regex.Escape(method.Name) + @"\s*\(").Cast<Match>().Reverse())
            {
                int close = BracketHelper.FindClosing(text, call.Index + call.Length - 1);
                string inner = close < 0 ? "" : text.Substring(call.Index + call.Length, close - call.Index - call.Length);
                List<string> arguments = inner.Trim().Length == 0 ? new List<string>() : CodeText.SplitOutsideBrackets(inner, ',', false).Select(a => a.Trim()).ToList();
                string last = arguments.Count == count ? arguments[count - 1] : "";
                string lastType, typeArguments, arraySuffix;
                if (close < 0 || arguments.Count < count - 1 || methods.Any(m => m.Name == method.Name && m.Parameters.Count == arguments.Count && m != method)
                    || (BasicTypes.TryGetExpressionType(last, out lastType, out typeArguments, out arraySuffix, false, false) && (arraySuffix.Length > 0 || lastType == "std::vector"))
                    || (ofOuterInstance && arguments.Count > 0 && !Regex.IsMatch(text.Substring(0, call.Index), @"(\.|->|::)\s*$")))
                {
                    continue;
                }
                // a C++ array of them where arrays are not vectors, as chosen in the options
                string packed = (Options.CppOptions.ConvertArraysToVectors ? "" : "new " + CSharpConvert.ConvertDeclarationType(method.Parameters.Last().Type.Replace("...", "")) + "[] ")
                    + "{" + string.Join(", ", arguments.Skip(count - 1)) + "}";
                text = text.Substring(0, call.Index + call.Length) + string.Join(", ", arguments.Take(count - 1).Concat(new[] { packed })) + text.Substring(close);
            }
        }
        return text;
    }

    /// <summary>
    /// "new T[n]" becomes a vector of n elements, "new T[] {...}" a vector initializer; where
    /// arrays are not vectors (as chosen in the options) they stay C++ arrays, the arrays of each
    /// given dimension allocated in turn.
    /// </summary>
    private static string ConvertArrayCreation(string text)
    {
        // an initializer nested in that of an array of arrays creates an array of its own
        Match outer;
        for (int from = 0; !Options.CppOptions.ConvertArraysToVectors && (outer = Regex.Match(text.Substring(from), @"\bnew\s+([\w.]+(?:<[^;()]*>)?\s*\[\s*\])((?:\s*\[\s*\])+)\s*\{")).Success; )
        {
            int open = from + outer.Index + outer.Length - 1;
            int close = BracketHelper.FindClosing(text, open);
            if (close < 0)
            {
                break;
            }
            IEnumerable<string> elements = JavaCodeParser.SplitTopLevel(text.Substring(open + 1, close - open - 1), ',').Select(e => e.StartsWith("{", StringComparison.Ordinal) ? "new " + outer.Groups[1].Value + " " + e : e);
            text = text.Substring(0, open + 1) + string.Join(", ", elements) + text.Substring(close);
            from = open + 1;
        }
        return Regex.Replace(text, @"\bnew\s+([\w.]+(?:<[^;()]*>)?)\s*((?:\[[^\]]*\]\s*)+)(\{)?", m =>
        {
            List<string> sizes = Regex.Matches(m.Groups[2].Value, @"\[([^\]]*)\]").Cast<Match>().Select(s => s.Groups[1].Value.Trim()).ToList();
            string elementType = CSharpConvert.ConvertDeclarationType(m.Groups[1].Value);
            if (!Options.CppOptions.ConvertArraysToVectors)
            {
                string array = "";
                for (int i = sizes.Count - 1; i >= 0; i--)
                {
                    string allocation = "new " + elementType + CodeText.Repeat(sizes.Count - 1 - i, "*") + "[" + sizes[i] + "]";
                    array = array.Length == 0 ? (sizes[i].Length > 0 || i == 0 ? allocation : "")
                        : "[&] { auto array = " + allocation + "; for (int i = 0; i < " + sizes[i] + "; i++) { array[i] = " + array + "; } return array; }()";
                }
                return array + (m.Groups[3].Success ? " {" : "");
            }
            var types = new List<string>();
            string type = elementType;
            for (int i = 0; i < sizes.Count; i++)
            {
                type = "std::vector<" + type + ">";
                types.Insert(0, type);
            }
            if (m.Groups[3].Success)
            {
                return types[0] + " {";
            }
            // each given dimension sizes the vectors at its level
            string result = "";
            for (int i = sizes.Count - 1; i >= 0; i--)
            {
                if (sizes[i].Length == 0)
                {
                    continue;
                }
                result = result.Length == 0 ? types[i] + "(" + sizes[i] + ")" : types[i] + "(" + sizes[i] + ", " + result + ")";
            }
            return result.Length == 0 ? types[0] + "()" : result;
        });
    }

    /// <summary>
    /// "(a, b) -> expression" becomes "[&amp;] (auto a, auto b) { return expression; }";
    /// a lambda with a block body keeps its block.
    /// </summary>
    private static string ConvertLambdas(string text, TempConversionData data, bool voidLambda)
    {
        var regex = new Regex(@"(\(([^()]*)\)|(?<![\w$.])([A-Za-z_$][\w$]*))\s*->\s*");
        Match match;
        int start = 0;
        while ((match = regex.Match(text, start)).Success)
        {
            var parameters = new List<string>();
            string parameterText = match.Groups[3].Success ? match.Groups[3].Value : match.Groups[2].Value;
            foreach (string parameter in JavaCodeParser.SplitTopLevel(parameterText, ','))
            {
                int pos = 0;
                string javaType = JavaCodeParser.ReadType(parameter, ref pos);
                string name = JavaCodeParser.WordAt(parameter, JavaCodeParser.SkipWhitespace(parameter, pos));
                if (name.Length == 0)
                {
                    parameters.Add("auto " + javaType);
                }
                else
                {
                    data.VariableTypes[name] = ValueType(javaType);
                    parameters.Add(CSharpConvert.Declare(CSharpConvert.ConvertDeclarationType(javaType), name));
                }
            }
            string header = "[&] (" + string.Join(", ", parameters) + ")";
            int bodyStart = match.Index + match.Length;
            string converted;
            int bodyEnd;
            if (bodyStart >= text.Length || text[bodyStart] == '{' || string.CompareOrdinal(text, bodyStart, LambdaFunctions.LAMBDA_TOKEN_PREFIX, 0, LambdaFunctions.LAMBDA_TOKEN_PREFIX.Length) == 0)
            {
                converted = header + " ";
                bodyEnd = bodyStart;
            }
            else
            {
                bodyEnd = FindStatementEnd(text, bodyStart);
                bodyEnd = bodyEnd < 0 ? text.Length : bodyEnd;
                string body = text.Substring(bodyStart, bodyEnd - bodyStart).Trim();
                converted = header + " { " + (voidLambda ? "" : "return ") + body + "; }";
            }
            text = text.Substring(0, match.Index) + converted + text.Substring(bodyEnd);
            start = match.Index + header.Length;
        }
        return text;
    }

    /// <summary>
    /// A member of what a call gives ("q.get(0).area()", "pick(q).area()"), of an element reached
    /// through a field ("n.kids[1].v", "nodes[0].next.v"), of the type OperandType finds, or of a new
    /// object ("new Calc().go()") is reached by "->" where that is held by (smart) pointer; the
    /// members of variables, of their fields and of their elements are left to ConvertMemberAccess.
    /// </summary>
    private static string ConvertMembersOfPointerResults(string text, TempConversionData data)
    {
        return Regex.Replace(text, @"(?<![\w$.>:])((?:new\s+[\w:]+|std::make_shared)(?:\s*<[^;()]*>)?\s*" + parenthesized + "|" + namePart + @")(\s*\.\s*" + namePart + ")*", m =>
        {
            string java = "";
            var result = new StringBuilder();
            foreach (Capture piece in new[] { m.Groups[1] }.Concat(m.Groups[2].Captures.Cast<Capture>()))
            {
                Match dot = Regex.Match(piece.Value, @"^\s*\.\s*");
                if (dot.Success)
                {
                    bool created = java == m.Groups[1].Value && Regex.IsMatch(java, @"^(new\s|std::)");
                    string javaType = created || java.IndexOfAny(new[] { '(', '[' }) < 0 || Regex.IsMatch(java, @"^(?:this\s*\.\s*)?[A-Za-z_$][\w$]*(?:\s*\[[^\[\]]*\])*$") ? "" : OperandType(java, data);
                    result = created ? result.Insert(0, "(").Append(")->") : result.Append(javaType.Length > 0 && CSharpConvert.IsReferenceType(javaType) ? "->" : dot.Value);
                }
                result.Append(Regex.Replace(piece.Value.Substring(dot.Length), parenthesized, a => "(" + ConvertMembersOfPointerResults(a.Value.Substring(1, a.Length - 2), data) + ")"));
                java += piece.Value;
            }
            return result.ToString();
        });
    }

    /// <summary>
    /// Converts method calls and member accesses on variables of known types: collection and
    /// string methods to their C++ counterparts, '.' to "->" on pointers, calls of a
    /// functional interface's method to calls of the function object, and static member
    /// accesses of known types to '::'.
    /// </summary>
    private static string ConvertMemberAccess(string text, TempConversionData data)
    {
        int start = 0;
        Match match;
        while (start < text.Length && (match = memberAccessRegex.Match(text, start)).Success)
        {
            string target = match.Groups[1].Value;
            string variable = Regex.Replace(target, @"^this\s*\.\s*", "");
            string member = match.Groups[2].Value;
            string replacement = null;
            int end = match.Index + match.Length;
            string javaType;
            // the result of a call after an operator, '(', ',' or return is used
            bool valueUsed = Regex.IsMatch(text.Substring(0, match.Index), @"([-=(,+*/%?:\[!<>&|^]|\breturn)\s*$");
            // an element of an array ("cells[i][j].reset()") has the type of the elements
            int indexes = variable.IndexOf('[');
            if (indexes > 0 && data.VariableTypes.TryGetValue(variable.Substring(0, indexes).TrimEnd(), out javaType) && javaType.EndsWith("]", StringComparison.Ordinal))
            {
                string elementType;
                javaType = ElementType(javaType, variable.Substring(indexes), out elementType);
                int open = JavaCodeParser.SkipWhitespace(text, end);
                bool isCall = open < text.Length && text[open] == '(';
                int close = isCall ? BracketHelper.FindClosing(text, open) : -1;
                isCall = isCall && close > 0;
                string arguments = isCall ? ConvertMemberAccess(text.Substring(open + 1, close - open - 1).Trim(), data) : "";
                replacement = javaType.Length == 0 ? null : ConvertReplacedMember(target, javaType, member, false, isCall, arguments, data) ?? ConvertMemberOfVariable(target, javaType, member, isCall, arguments, valueUsed);
                if (replacement != null && isCall)
                {
                    end = close + 1;
                }
                else if (replacement == null && elementType.Length > 0)
                {
                    replacement = target + (elementType.EndsWith("*", StringComparison.Ordinal) ? "->" : ".") + member;
                }
            }
            else if (indexes > 0)
            {
                start = match.Index + indexes;
                continue;
            }
            else if (data.VariableTypes.TryGetValue(variable, out javaType))
            {
                // a field of a type of the unit reached through the variable ("shop.items.add(x)") is
                // the variable of the field's type
                Match field;
                string fieldType;
                while ((field = Regex.Match(text.Substring(end), @"^\s*\.\s*([A-Za-z_$][\w$]*)")).Success && (fieldType = MemberType(javaType, member, false)).Length > 0)
                {
                    target += (CSharpConvert.IsReferenceType(javaType) && !javaType.EndsWith("]", StringComparison.Ordinal) ? "->" : ".") + member;
                    javaType = fieldType;
                    member = field.Groups[1].Value;
                    end += field.Length;
                }
                int open = JavaCodeParser.SkipWhitespace(text, end);
                bool isCall = open < text.Length && text[open] == '(';
                int close = isCall ? BracketHelper.FindClosing(text, open) : -1;
                // a call whose arguments go on past the line (a lambda spanning lines) is converted
                // where its C++ call ends with the arguments of the line
                bool unclosed = isCall && close < 0;
                string arguments = isCall ? ConvertMemberAccess(text.Substring(open + 1, (unclosed ? text.Length : close) - open - 1).Trim(), data) + (unclosed ? "\u0001" : "") : "";
                replacement = ConvertReplacedMember(target, javaType, member, false, isCall, arguments, data) ?? ConvertMemberOfVariable(target, javaType, member, isCall, arguments, valueUsed);
                if (unclosed && replacement != null)
                {
                    replacement = replacement.EndsWith("\u0001)", StringComparison.Ordinal) ? replacement.Substring(0, replacement.Length - 2) : null;
                }
                if (replacement != null && isCall)
                {
                    end = unclosed ? text.Length : close + 1;
                }
                // the appends chained to an append to a string stream stream their arguments in turn
                Match chained;
                while (replacement != null && member == "append" && replacement.StartsWith(target + " << ", StringComparison.Ordinal) && (chained = Regex.Match(text.Substring(end), @"^\s*\.\s*append\s*\(")).Success
                    && (close = BracketHelper.FindClosing(text, end + chained.Length - 1)) > 0)
                {
                    replacement += " << " + StreamOperand(ConvertMemberAccess(text.Substring(end + chained.Length, close - end - chained.Length).Trim(), data));
                    end = close + 1;
                }
                // the text of the string stream after the appends
                Match written = member == "append" && replacement != null && replacement.StartsWith(target + " << ", StringComparison.Ordinal) ? Regex.Match(text.Substring(end), @"^\s*\.\s*toString\s*\(\s*\)") : Match.Empty;
                if (written.Success)
                {
                    replacement = "(" + replacement + ", " + target + ").str()";
                    end += written.Length;
                }
                if (replacement == null)
                {
                    replacement = target + (CSharpConvert.IsReferenceType(javaType) && !javaType.EndsWith("]", StringComparison.Ordinal) ? "->" : ".") + member;
                }
            }
            else if (target == variable && (JavaToCSharpConverter.TypeSearch.Instance.IsTypeInHierarchy(variable) || TypeReplacements.OriginalTypes.Contains(variable)))
            {
                // a static member of a type of the unit or of the options file's type replacement rules
                int open = JavaCodeParser.SkipWhitespace(text, end);
                int close = open < text.Length && text[open] == '(' ? BracketHelper.FindClosing(text, open) : -1;
                replacement = ConvertReplacedMember(variable, variable, member, true, close > 0, close > 0 ? ConvertMemberAccess(text.Substring(open + 1, close - open - 1).Trim(), data) : "", data);
                end = replacement != null && close > 0 ? close + 1 : end;
                replacement = replacement ?? CSharpConvert.ConvertTypeName(variable) + "::" + member;
            }

            if (replacement == null)
            {
                start = match.Index + match.Groups[1].Length;
                continue;
            }
            // a comparison that is the whole of a parenthesized condition needs no parentheses of its own
            if (replacement.StartsWith("(", StringComparison.Ordinal) && BracketHelper.FindClosing(replacement, 0) == replacement.Length - 1
                && match.Index > 0 && text[match.Index - 1] == '(' && end < text.Length && text[end] == ')')
            {
                replacement = replacement.Substring(1, replacement.Length - 2);
            }
            text = text.Substring(0, match.Index) + replacement + text.Substring(end);
            start = match.Index + replacement.Length;
        }
        return text;
    }

    /// <summary>
    /// The Java type of an element of an array of javaType reached through indexes ("[i][j]"), ""
    /// when the indexes go deeper than the array; elementType is its C++ type, as the type
    /// expression of the converted array type gives it.
    /// </summary>
    private static string ElementType(string javaType, string indexes, out string elementType)
    {
        string cppName, cppArguments, cppSuffix, elementArguments, elementSuffix;
        TypeParser.SplitType(CSharpConvert.ConvertDeclarationType(javaType), out cppName, out cppArguments, out cppSuffix);
        var type = new TypeInfo(CSharpConvert.BaseName(javaType), cppName, cppArguments, cppSuffix, false, cppSuffix.Length > 0, cppArguments.Length > 0, false, null, false);
        if (!type.GetInnerTypeParts(indexes, false, out elementType, out elementArguments, out elementSuffix))
        {
            elementType = "";
        }
        elementType += elementArguments + elementSuffix;
        int depth = Regex.Matches(indexes, @"\[").Count;
        for (int i = 0; i < depth; i++)
        {
            if (!javaType.EndsWith("[]", StringComparison.Ordinal))
            {
                return "";
            }
            javaType = javaType.Substring(0, javaType.Length - 2).TrimEnd();
        }
        // the element of a C++ array that is no vector, as chosen in the options
        elementType = Options.CppOptions.ConvertArraysToVectors ? elementType : CSharpConvert.ConvertDeclarationType(javaType);
        return javaType;
    }

    /// <summary>
    /// A member of an object (target) of javaType, a static member (target is the type) or a
    /// constructor (member null) converted as the options file's member replacement rule for it
    /// says (TypeExpressionBase.GetMemberMappings), or null where no rule takes it. The
    /// replacement argument list names the original arguments by number (0 is the object).
    /// </summary>
    private static string ConvertReplacedMember(string target, string javaType, string member, bool isStatic, bool isCall, string arguments, TempConversionData data)
    {
        string typeName, typeArguments, arraySuffix, instanceType;
        TypeParser.SplitType(CSharpConvert.ConvertTypeName(javaType), out typeName, out typeArguments, out arraySuffix);
        List<string> args = JavaCodeParser.SplitTopLevel(arguments, ',');
        MemberReplacementRule rule = TypeExpressionBase.GetMemberMappings(typeName, typeArguments, null).FirstOrDefault(r => r.OriginalIsConstructor == (member == null) && r.OriginalArgumentCount == args.Count
            && (member == null || (r.OriginalName == member && r.OriginalIsInstance != isStatic && r.OriginalIsMethod == isCall)));
        if (rule == null)
        {
            return null;
        }
        args.Insert(0, target);
        // the argument becoming the instance is the object of the replacement, and no argument of it
        string instance = rule.ArgumentBecomingInstance > 0 && rule.ArgumentBecomingInstance < args.Count ? args[rule.ArgumentBecomingInstance] : target;
        int number;
        string list = string.Join(", ", rule.ReplacementArgumentList.Trim().Length == 0 ? args.Where((a, i) => i > 0 && i != rule.ArgumentBecomingInstance)
            : rule.ReplacementArgumentList.Split(',').Select(a => int.TryParse(a.Trim(), out number) && number >= 0 && number < args.Count ? args[number] : a.Trim()));
        string className = rule.ReplacementClass.Length > 0 ? rule.ReplacementClass : typeName;
        bool pointer = data.VariableTypes.TryGetValue(instance, out instanceType) ? CSharpConvert.IsReferenceType(instanceType) : CSharpConvert.IsReferenceType(javaType);
        data.CommentOriginalStatement |= rule.IncludeCommentedOriginal;
        return rule.ReplacementIsConstructor ? "new " + className + "(" + list + ")"
            : (rule.ReplacementIsInstance ? instance + (pointer ? "->" : ".") : className + "::") + rule.ReplacementName + (rule.ReplacementIsMethod ? "(" + list + ")" : "");
    }

    /// <summary>
    /// The constructor calls ("new T(...)", also among the arguments of another) that a member
    /// replacement rule of the options file replaces.
    /// </summary>
    private static string ConvertReplacedConstructors(string text, TempConversionData data)
    {
        return ReplaceCalls(text, new Regex(@"\bnew\s+([\w.]+\s*(?:<[^;()]*>)?)\s*\("), (m, arguments) =>
        {
            arguments = ConvertReplacedConstructors(arguments, data);
            return ConvertReplacedMember("", m.Groups[1].Value, null, false, true, arguments, data) ?? m.Value + arguments + ")";
        });
    }

    /// <summary>
    /// The C++ for a member of a variable of javaType; valueUsed: a call's result is used.
    /// </summary>
    private static string ConvertMemberOfVariable(string target, string javaType, string member, bool isCall, string arguments, bool valueUsed)
    {
        string baseName = CSharpConvert.BaseName(javaType);
        string cppType = CSharpConvert.ConvertTypeName(javaType);
        List<string> args = JavaCodeParser.SplitTopLevel(arguments, ',');
        if (javaType.EndsWith("]", StringComparison.Ordinal))
        {
            // a C++ array (as chosen in the options) has no length
            return !isCall && member == "length" && Options.CppOptions.ConvertArraysToVectors ? target + ".size()" : null;
        }
        if (isCall && member == "close" && arguments.Length == 0 && CSharpConvert.ClosesInDestructor(javaType))
        {
            // closed by its destructor
            return "delete " + target;
        }
        if (cppType.StartsWith("std::function<", StringComparison.Ordinal) && isCall)
        {
            // the single method of a functional interface is the call of the function object
            return target + "(" + arguments + ")";
        }
        if (!isCall)
        {
            return null;
        }
        if (member == "getMessage" && arguments.Length == 0 && CSharpConvert.IsStandardException(cppType))
        {
            // the message of a standard exception is a std::string: a copy in the chosen string type
            return CSharpConvert.StringTypeName == "std::string" ? "std::string(" + target + ".what())" : CSharpConvert.MessageConverter + ".from_bytes(" + target + ".what())";
        }
        if (cppType == CSharpConvert.StringTypeName)
        {
            switch (member)
            {
                case "equals":
                    return "(" + target + " == " + arguments + ")";
                case "charAt":
                    return target + "[" + arguments + "]";
                case "isEmpty":
                    return target + ".empty()";
                case "startsWith":
                    return target + ".starts_with(" + arguments + ")";
                case "endsWith":
                    return target + ".ends_with(" + arguments + ")";
                case "indexOf":
                    return "static_cast<int>(" + target + ".find(" + arguments + "))";
                case "contains":
                    return "(" + target + ".find(" + arguments + ") != " + cppType + "::npos)";
                case "substring":
                    int first, last;
                    if (args.Count == 2 && int.TryParse(args[0], out first) && int.TryParse(args[1], out last))
                    {
                        return target + ".substr(" + args[0] + ", " + (last - first).ToString() + ")";
                    }
                    return args.Count == 2 ? target + ".substr(" + args[0] + ", (" + args[1] + ") - (" + args[0] + "))" : target + ".substr(" + arguments + ")";
            }
            return null;
        }
        if (cppType.StartsWith("std::optional<", StringComparison.Ordinal))
        {
            switch (member)
            {
                case "isPresent":
                    return target + ".has_value()";
                case "get":
                    return target + ".value()";
                case "orElse":
                    return target + ".value_or(" + arguments + ")";
            }
            return null;
        }
        if (baseName == "Map.Entry")
        {
            switch (member)
            {
                case "getKey":
                    return target + ".first";
                case "getValue":
                    return target + ".second";
            }
            return null;
        }
        if (cppType.EndsWith("stringstream", StringComparison.Ordinal))
        {
            switch (member)
            {
                case "append":
                    return target + " << " + StreamOperand(arguments);
                case "toString":
                    return target + ".str()";
                case "length":
                    return target + ".str().length()";
            }
            return null;
        }
        if (cppType.StartsWith("std::vector<", StringComparison.Ordinal) || cppType.StartsWith("std::list<", StringComparison.Ordinal) || cppType.StartsWith("std::deque<", StringComparison.Ordinal))
        {
            switch (member)
            {
                case "add":
                    return args.Count == 2 ? target + ".insert(" + target + ".begin() + " + args[0] + ", " + args[1] + ")" : target + ".push_back(" + arguments + ")";
                case "get":
                    return target + "[" + arguments + "]";
                case "set":
                    return target + "[" + args[0] + "] = " + (args.Count > 1 ? args[1] : "");
                case "isEmpty":
                    return target + ".empty()";
                case "remove":
                    // remove(index) gives the element it removes
                    return valueUsed ? "[] (auto &list, std::size_t at) { auto removed = list[at]; list.erase(list.begin() + at); return removed; }(" + target + ", " + arguments + ")"
                        : target + ".erase(" + target + ".begin() + " + arguments + ")";
                case "contains":
                    return "(std::find(" + target + ".begin(), " + target + ".end(), " + arguments + ") != " + target + ".end())";
            }
            return null;
        }
        if (cppType.StartsWith("std::unordered_map<", StringComparison.Ordinal) || cppType.StartsWith("std::map<", StringComparison.Ordinal))
        {
            switch (member)
            {
                case "put":
                    return target + "[" + args[0] + "] = " + (args.Count > 1 ? args[1] : "");
                case "get":
                    return target + "[" + arguments + "]";
                case "containsKey":
                    // C++20's contains, as chosen in the Modern C++ Options
                    return Options.CppOptions.UseMapContainsMethod ? target + ".contains(" + arguments + ")" : "(" + target + ".find(" + arguments + ") != " + target + ".end())";
                case "remove":
                    return target + ".erase(" + arguments + ")";
                case "isEmpty":
                    return target + ".empty()";
            }
            return null;
        }
        if (cppType.StartsWith("std::unordered_set<", StringComparison.Ordinal) || cppType.StartsWith("std::set<", StringComparison.Ordinal))
        {
            switch (member)
            {
                case "add":
                    return target + ".insert(" + arguments + ")";
                case "contains":
                    return "(" + target + ".find(" + arguments + ") != " + target + ".end())";
                case "remove":
                    return target + ".erase(" + arguments + ")";
                case "isEmpty":
                    return target + ".empty()";
            }
        }
        return null;
    }
}
