/*
 * Holds the state of one member while its header and body are converted line by line. ParseHeader
 * reads the modifier and kind flags from the header, and later calls rewrite the header: they add
 * an empty parameter list, name the constructor and strip the Implements clause. Returning a value
 * has three steps. PrepareReturnVariable decides whether a temp variable replaces assignments to
 * the member name, ReplaceMemberNameAssignment rewrites those assignments, and AppendMissingReturn
 * emits the final return. Accessor state, catch info, loop initializers and For Each variable info
 * build up on the instance as the body is walked.
 */
using System.Collections.Generic;
using System.Text;

abstract class BreakingObjects
{
    /// <summary>
    /// Starts with a MemberwiseClone and then gives the clone its own copies of the four collection
    /// properties, so changes made through the clone don't reach the original's lists or stack.
    /// Catch and For Each entries are copied one by one through their own DeepCopy.
    /// </summary>
    public BreakingObjects DeepCopy
    {
        get
        {
            var newBreakingObjects = (BreakingObjects) MemberwiseClone();
            newBreakingObjects.ImplementedMembers = CollectionCopier.DeepCopy(ImplementedMembers, null);
            newBreakingObjects.CatchExceptionInfos =
                CollectionCopier.DeepCopy(CatchExceptionInfos, c => { return c.DeepCopy; });
            newBreakingObjects.LoopInitializers = CollectionCopier.DeepCopy(LoopInitializers, null);
            newBreakingObjects.ForEachVarInfos =
                CollectionCopier.DeepCopy(ForEachVarInfos,
                    c => { return c.DeepCopy; });
            return newBreakingObjects;
        }
    }

    /// <summary>
    /// Set by ParseHeader. Also copied to accessors by InitializeAccessor.
    /// </summary>
    protected bool isMustOverride;

    protected bool isOverrides;

    protected int GetAccessorLineIndex { get; private set; }

    protected int SetAccessorLineIndex { get; private set; }

    protected bool IsOverridable { get; private set; }

    protected bool IsShared { get; private set; }

    protected bool IsInterfaceMember { get; private set; }

    public bool IsFunction { get; private set; }

    public List<string> ImplementedMembers { get; private set; }

    public bool IsConstructor { get; private set; }

    /// <summary>
    /// Read by AddEmptyParameterList. When it is set, no "()" is added to the header.
    /// </summary>
    protected bool suppressParentheses;

    public bool IsProperty { get; private set; }

    public bool IsOperator { get; private set; }

    public bool IsExternal { get; private set; }

    public bool InGetAccessor { get; private set; }

    public bool InSetAccessor { get; private set; }

    public TypeKeyword ReturnTypeKeyword { get; private set; }

    /// <summary>
    /// When true, DefaultReturnValue yields a null literal whatever the return type.
    /// </summary>
    protected bool isReferenceType;

    public int IndentLength { get; private set; }

    public int ParameterCount { get; protected set; }

    public bool IsReadOnly { get; protected set; }

    public bool IsWriteOnly { get; protected set; }

    public bool IsDefault { get; protected set; }

    /// <summary>
    /// Name of the temp variable that stands in for the member name. It is empty when no temp is
    /// needed, and AppendMissingReturn clears it once it is used.
    /// </summary>
    protected string ReturnVariable { get; private set; } = "";

    public string MemberName { get; private set; } = "";

    protected string FollowingTypes { get; private set; } = "";

    public string Indentation { get; private set; } = "";

    protected string SetValueName { get; private set; } = "";

    public string ReturnVariableDeclaration { get; private set; } = "";

    protected string returnTypePrefix = "";

    protected string returnTypeSuffix = "";

    protected string returnTypeName = "";

    protected string parameters = "";

    public List<CatchExceptionInfo> CatchExceptionInfos { get; private set; } = new List<CatchExceptionInfo>();

    public Stack<string> LoopInitializers { get; private set; } = new Stack<string>();

    public List<ForEachVarInfo> ForEachVarInfos { get; private set; } = new List<ForEachVarInfo>();

    public string SetValueType { get; private set; } = "";

    public string ReturnType { get; private set; } = "";

    public string ReturnTypeArguments { get; protected set; } = "";

    public string OriginalReturnType { get; protected set; } = "";

    /// <summary>
    /// Each modifier counts only when its keyword, followed by a space, is found outside round
    /// brackets, so the same word inside a parameter list sets no flag. MemberName is read from
    /// App.CurrentLine, not from header, so the current line must already hold this header.
    /// </summary>
    protected void ParseHeader(string header, string followingTypes, bool inInterface,
        bool isDefinedLocally, bool isRuntimeLibraryDelegate)
    {
        Indentation = StringHelper.GetLeadingWhitespace(header);

        IndentLength = Indentation.Length;

        FollowingTypes = followingTypes;

        IsInterfaceMember = inInterface;

        IsConstructor = MethodHelper.IsConstructorHeader(header);

        if (!IsConstructor)
            MemberName = MethodHelper.GetMemberName(App.CurrentLine);

        var mustOverrideIndex =
            StringHelper.IndexOfKeyword(header, Keywords.MustOverride + " ", 0, true);

        isMustOverride = mustOverrideIndex > -1 &&
                         !Brackets.IsInsideBrackets(header, mustOverrideIndex, BracketType.Round);

        var sharedIndex =
            StringHelper.IndexOfKeyword(header, Keywords.Shared + " ", 0, true);

        IsShared = sharedIndex > -1 &&
                   !Brackets.IsInsideBrackets(header, sharedIndex, BracketType.Round);

        int overridableIndex;

        // Overridable is looked for only when MustOverride is absent. Otherwise IsOverridable
        // keeps whatever value it already had.
        if (!isMustOverride)
        {
            overridableIndex = StringHelper.IndexOfKeyword(header, Keywords.Overridable + " ", 0, true);

            IsOverridable = overridableIndex > -1 &&
                            !Brackets.IsInsideBrackets(header, overridableIndex, BracketType.Round);
        }

        int overridesIndex;

        // Likewise, Overrides is looked for only when the member is not Overridable, and
        // isOverrides otherwise keeps its earlier value.
        if (!IsOverridable)
        {
            overridesIndex =
                StringHelper.IndexOfKeyword(header, Keywords.Overrides + " ", 0,
                    true);

            isOverrides = overridesIndex > -1 &&
                          !Brackets.IsInsideBrackets(header, overridesIndex, BracketType.Round);
        }

        var declareIndex =
            StringHelper.IndexOfKeyword(header, Keywords.Declare + " ", 0, true);

        IsExternal = declareIndex > -1 && !Brackets.IsInsideBrackets(header,
                         declareIndex, BracketType.Round);

        // A runtime-library delegate counts as external unless it is declared in an interface or
        // locally.
        if (isRuntimeLibraryDelegate && !IsExternal && !inInterface && !isDefinedLocally)
            IsExternal = true; // assume delegate in runtime library is external

        // The kind flags are reset and then the first match wins, in the order Function, Property,
        // Operator. Because of the early returns, a header matching Function never sets IsProperty
        // or IsOperator.
        IsFunction = false;
        IsProperty = false;
        IsOperator = false;

        var functionIndex = StringHelper.IndexOfKeyword(header, Keywords.Function + " ", 0, true);

        if (functionIndex > -1 && !Brackets.IsInsideBrackets(header, functionIndex, BracketType.Round))
        {
            IsFunction = true;
            return;
        }

        var propertyIndex = StringHelper.IndexOfKeyword(header, Keywords.Property + " ",
            0, true);

        if (propertyIndex > -1 && !Brackets.IsInsideBrackets(header, propertyIndex, BracketType.Round))
        {
            IsProperty = true;
            return;
        }

        var operatorIndex =
            StringHelper.IndexOfKeyword(header, Keywords.Operator + " ", 0, true);

        if (operatorIndex > -1 && !Brackets.IsInsideBrackets(header, operatorIndex, BracketType.Round))
            IsOperator = true;
    }

    /// <summary>
    /// Copies the member's settings onto a separate accessor object. ParameterCount splits only on
    /// commas outside brackets: "a As Integer, b As Integer" gives 2, "x As Dictionary(Of K, V)"
    /// gives 1, and an empty string gives 0 without splitting. ImplementedMembers is assigned by
    /// reference, so the member and the accessor share one list.
    /// </summary>
    protected void InitializeAccessor(BreakingObjects accessor, string accessorParameters)
    {
        accessor.IsDefault = IsDefault;
        accessor.suppressParentheses = suppressParentheses;

        accessor.MemberName = MemberName;
        accessor.parameters = accessorParameters;
        accessor.ParameterCount = accessorParameters.Length == 0
            ? 0
            : StringHelper.SplitOutsideBrackets(accessorParameters, ',', false).Length;
        accessor.IsReadOnly = IsReadOnly;
        accessor.IsWriteOnly = IsWriteOnly;
        accessor.IsFunction = IsFunction;
        accessor.isMustOverride = isMustOverride;
        accessor.IsShared = IsShared;
        accessor.ImplementedMembers = ImplementedMembers;
    }

    public void SetMemberName(string memberName)
    {
        MemberName = memberName;
    }

    public void SetIsConstructor(bool isConstructor)
    {
        IsConstructor = isConstructor;
    }

    /// <summary>
    /// Enter and Exit calls come in pairs around an accessor body. Exit only clears the flag and
    /// keeps the recorded line index, value name and type.
    /// </summary>
    public void EnterSetAccessor(int lineIndex, string valueName, string valueType)
    {
        InSetAccessor = true;
        SetAccessorLineIndex = lineIndex;
        SetValueName = valueName;
        SetValueType = valueType;
    }

    public void ExitSetAccessor()
    {
        InSetAccessor = false;
    }

    /// <summary>
    /// While InGetAccessor is set, ReplaceMemberNameAssignment treats assignments to the property
    /// name as return values.
    /// </summary>
    public void EnterGetAccessor(int lineIndex)
    {
        InGetAccessor = true;
        GetAccessorLineIndex = lineIndex;
    }

    public void ExitGetAccessor()
    {
        InGetAccessor = false;
    }

    /// <summary>
    /// Runs in two steps. First, if a return variable is active and the line does not already start
    /// with "return", it appends "return &lt;temp&gt;;" at the line's indentation; the variable is
    /// cleared either way. Second, if a return is still needed for the block, it appends a
    /// default-value return with a note and clears both flags.
    /// </summary>
    public void AppendMissingReturn(BlockState blockState,
        ref bool needsReturn, string line, StringBuilder output, bool isAsync = false)
    {
        if (ReturnVariable.Length > 0)
        {
            if (!StringHelper.StartsWithWord(line, 0, "return", true, false, true))
            {
                output.Append("\r\n" + StringHelper.GetLeadingWhitespace(line) + "return " + ReturnVariable + ";");

                // Clearing blockState.NeedsReturn here stops the second step from adding another
                // return after the one just written.
                if (needsReturn)
                    blockState.NeedsReturn = false;
            }

            ReturnVariable = "";
        }

        if (needsReturn && blockState.NeedsReturn)
        {
            // A plain Task from an async method on the modern target returns no value, so no
            // return is inserted.
            if (App.IsModernTarget && isAsync && (ReturnType == "Task" || ReturnType == "System.Threading.Tasks.Task"))
                return;

            NoteWriter.AppendNote(output, NoteType.InsertedReturnStatement);

            output.Append("\r\n" + StringHelper.GetLeadingWhitespace(line) + "return " + DefaultReturnValue + ";");

            needsReturn = false;
            blockState.NeedsReturn = false;
        }
    }

    public void PrepareReturnVariable(List<string> lines, int lineIndex, ref int insertIndex)
    {
        ReturnVariable = "";
        ReturnVariableDeclaration = "";

        if (MethodHelper.NeedsReturnVariable(lines, MemberName, lineIndex + 1,
                IsProperty))
        {
            ReturnVariable = "temp" + MemberName.TrimStart('@');

            ReturnVariableDeclaration = BuildReturnVariableDeclaration(ReturnVariable);

            if (!IsProperty)
            {
                ++insertIndex;
                lines.Insert(insertIndex, ReturnVariableDeclaration);
            }
        }
    }

    /// <summary>
    /// Builds a source-style "Dim &lt;name&gt; As &lt;type&gt;" line carrying the inserted-line
    /// marker and using the member's indentation. If DefaultReturnValue is empty, the " = "
    /// initializer is left out.
    /// </summary>
    private string BuildReturnVariableDeclaration(string variableName)
    {
        var initValue = DefaultReturnValue;
        var initializer = initValue.Length > 0 ? " = " + initValue : "";

        return Indentation + Markers.InsertedLineMarker + "Dim " + variableName + " " + Keywords.As + " " + returnTypePrefix +
               returnTypeName + returnTypeSuffix + initializer;
    }

    /// <summary>
    /// Checked in this order: reference types give "nullptr" or "null" according to App.UseNullptr,
    /// then a known type keyword is looked up, and otherwise the lookup uses the type name and its
    /// type arguments.
    /// </summary>
    protected string DefaultReturnValue
    {
        get
        {
            if (isReferenceType)
                return App.UseNullptr ? "nullptr" : "null";

            if (ReturnTypeKeyword != TypeKeyword.None)
                return DefaultValues.GetDefaultValue(ReturnTypeKeyword);

            return DefaultValues.GetDefaultValue(ReturnType, ReturnTypeArguments, true);
        }
    }

    /// <summary>
    /// Keeps ReturnType and ReturnTypeKeyword in step. ReturnType can only be set here.
    /// </summary>
    protected void SetReturnType(string returnType)
    {
        ReturnType = returnType;
        ReturnTypeKeyword = TypeKeywordLookup.FromTypeName(returnType);
    }

    /// <summary>
    /// Adds "()" when the header has no parameter list, trying these places in order: before " As
    /// ", before " Handles", before " Implements", or else at the end. A "(" that appears only
    /// after As still counts as missing, so "Function F As List(Of T)" becomes "Function F() As
    /// List(Of T)". Unless skipCurrentLine is set, the same change is made to App.CurrentLine.
    /// </summary>
    public void AddEmptyParameterList(ref string header,
        bool skipCurrentLine)
    {
        if (suppressParentheses || IsProperty)
            return;

        var asIndex = StringHelper.IndexOfWord(header, " " + Keywords.As + " ", 0, false, true);

        if (header.IndexOf('(') == -1 || (asIndex > -1 && asIndex < header.IndexOf('(')))
        {
            if (asIndex > -1)
            {
                header = header.Insert(asIndex, "()");

                if (!skipCurrentLine)
                    App.CurrentLine =
                        App.CurrentLine.Insert(asIndex, "()");
            }
            else
            {
                var index = StringHelper.IndexOfKeyword(header, " " + Keywords.Handles, 0, true);

                if (index > -1)
                {
                    header = header.Insert(index, "() ");
                }
                else
                {
                    index = StringHelper.IndexOfKeyword(header, " " + Keywords.Implements, 0, true);
                    header = index > -1 ? header.Insert(index, "() ") : header + "()";
                }

                if (!skipCurrentLine)
                    App.CurrentLine = header;
            }
        }
    }

    /// <summary>
    /// Expects the header to hold " void new". That text is replaced with the enclosing class name.
    /// With no class name, a missing-type marker goes in instead, a note is added, MemberName is
    /// cleared and isMissingType is set.
    /// </summary>
    public void ConvertConstructorHeader(ref string header, out bool isMissingType)
    {
        if (ClassContext.Current.GetClassName().Length == 0)
        {
            header = StringHelper.ReplaceText(header, " void new", " " +
                                                                   Markers.MissingTypeName, false, false, true);

            NoteWriter.AddNote(NoteType.ConstructorButNoType);

            MemberName = "";
            isMissingType = true;
            return;
        }

        isMissingType = false;

        MemberName = MethodHelper.GetMemberName(ClassContext.Current.GetClassName());
        header = StringHelper.ReplaceText(header, " void new", " " + MemberName, false, false, true);
    }

    /// <summary>
    /// Splits the text after Implements on commas outside brackets and stores each trimmed name.
    /// Any (Of ...) type arguments in a name are converted, and the clause is then cut from the
    /// header. ImplementedMembers is null when the header has no Implements clause.
    /// </summary>
    public void ProcessImplementsClause(ref string header, out bool hasImplements)
    {
        hasImplements = false;
        ImplementedMembers = null;

        var implementsIndex =
            StringHelper.IndexOfKeyword(header, Keywords.Implements + " ", 0, true);

        if (implementsIndex > -1)
        {
            hasImplements = true;
            var implementedMembers = StringHelper.SplitOutsideBrackets(
                header.Substring(implementsIndex + Keywords.Implements.Length), ',', false);

            ImplementedMembers = new List<string>(implementedMembers.Length);

            for (var memberIndex = 0; memberIndex < implementedMembers.Length; ++memberIndex)
            {
                ImplementedMembers.Add(implementedMembers[memberIndex].Trim());

                var lastDotIndex = ImplementedMembers[memberIndex].LastIndexOf('.');
                string typeWithoutArguments;
                int typeArgumentCount;

                // A name without a dot, or an (Of with no closing parenthesis, ends the method at
                // once. The header then keeps its Implements clause and the list holds only the
                // names added so far.
                if (lastDotIndex > -1)
                {
                    var qualifiedType = ImplementedMembers[memberIndex].Substring(0, lastDotIndex);
                    var ofIndex = StringHelper.IndexOfWord(ImplementedMembers[memberIndex], "(Of ", 0, false, true);

                    if (ofIndex > -1)
                    {
                        var closeParenIndex = Brackets.FindClosingParenthesis(ImplementedMembers[memberIndex], ofIndex);

                        if (closeParenIndex > -1)
                        {
                            var typeArguments = ImplementedMembers[memberIndex].Substring(ofIndex,
                                1 + closeParenIndex - ofIndex);

                            var convertedTypeArguments = TypeArgumentHelper.ConvertTypeArguments(typeArguments);

                            ImplementedMembers[memberIndex] = StringHelper.ReplaceAt(ImplementedMembers[memberIndex], ofIndex,
                                typeArguments.Length, convertedTypeArguments);

                            // The type-argument conversion can change the string's length, so the
                            // dot position is found again before the method name is taken after
                            // it.
                            lastDotIndex = ImplementedMembers[memberIndex].LastIndexOf('.');

                            typeWithoutArguments = ImplementedMembers[memberIndex].Substring(0, ofIndex).TrimEnd();
                            typeArgumentCount = TypeArgumentHelper.CountTypeArguments(convertedTypeArguments);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        typeWithoutArguments = qualifiedType;
                        typeArgumentCount = 0;
                    }
                }
                else
                {
                    return;
                }

                // Only for a property not already marked Default. If the type dictionary reports
                // that the implemented member is a default member, "Default" is put in front of
                // Property.
                if (StringHelper.IndexOfKeyword(header, Keywords.Property,
                        0, true) > -1 && StringHelper.IndexOfKeyword(header,
                        Keywords.Default, 0, true) == -1)
                {
                    var dictionaryTypes = TypeDictionary.FindTypes(typeWithoutArguments, typeArgumentCount);

                    if (dictionaryTypes != null)
                    {
                        var methodName = ImplementedMembers[memberIndex].Substring(lastDotIndex + 1);

                        foreach (var dictionaryType in dictionaryTypes)
                        {
                            if (!dictionaryType.IsDefaultMember(methodName))
                                continue;

                            header = StringHelper.ReplaceWord(header, Keywords.Property,
                                Keywords.Default + " " + Keywords.Property, false, true);

                            // Adding "Default " moved the clause, so its index must be found again
                            // before the final cut.
                            implementsIndex = StringHelper.IndexOfKeyword(header, Keywords.Implements + " ", 0,
                                true);

                            break;
                        }
                    }
                }
            }

            // Keeps only the text before Implements, with trailing spaces removed.
            header = header.Substring(0, implementsIndex).TrimEnd(' ');
        }
    }

    /// <summary>
    /// A value is returned by assigning to the member name; this turns such assignments into
    /// returns or temp-variable writes. It applies only in functions, operators and get accessors
    /// whose name is known. In query lines containing from or aggregate, a name that is a query
    /// identifier is left alone.
    /// </summary>
    public void ReplaceMemberNameAssignment(ref string line, List<string> lines, int lineIndex, int propertyDepth)
    {
        if (!IsFunction && !IsOperator && !InGetAccessor || MemberName.Length == 0)
            return;

        var oldFunction = MemberName;

        if (line.Length < oldFunction.Length)
            return;

        if (QueryHelper.IsQueryIdentifier(oldFunction) &&
            (StringHelper.IndexOfKeyword(line, "from", 0, false) > -1 || StringHelper.IndexOfKeyword(line, "aggregate", 0, false) > -1))
        {
            return;
        }

        var oldFunctionIndex = StringHelper.IndexOfKeyword(line, oldFunction, 0, false);

        if (oldFunctionIndex > -1)
        {
            if (line.IndexOf('=') > -1)
            {
                // With no code line after this one, the name is simply replaced by the return
                // variable.
                var nextLineIndex = LineHelper.NextCodeLineIndex(lines, lineIndex + 1, true);

                if (nextLineIndex == -1)
                {
                    line = StringHelper.ReplaceWord(line, oldFunction, ReturnVariable, true, false);

                    return;
                }

                // A name that follows "new" is an object creation, not an assignment to the
                // result.
                if (oldFunctionIndex > 0 && WordHelper.GetPreviousWord(line, oldFunctionIndex - 1) == "new")
                    return;

                var nextLine = lines[nextLineIndex].Trim();

                if (BlockHelper.IsMethodEnd(nextLine, propertyDepth > 0) || StringHelper.StartsWithWord(nextLine, 0,
                        Keywords.End, false, false, true))
                {
                    // When the next line ends the method or a block, the assignment becomes the
                    // return. For example "Total = a + b" becomes "return a + b".
                    ConvertAssignmentToReturn(ref line, oldFunction);
                }
                else if (StringHelper.StartsWithWord(nextLine, 0, Keywords.ExitFunction, false, false, true) ||
                         StringHelper.StartsWithWord(nextLine, 0, Keywords.ExitProperty, false, false, true) ||
                         StringHelper.StartsWithWord(nextLine, 0, "return " + oldFunction, false, false, true))
                {
                    // When the next line already exits the member, the assignment becomes the
                    // return and that line is set to "ignore", so the exit does not appear twice.
                    if (ConvertAssignmentToReturn(ref line, oldFunction))
                        lines[nextLineIndex] = "ignore";
                }
            }

            // Every use of the name is renamed to the temp. If the line has a "(", "temp(" is put
            // back to "name(" so calls keep the member name. ReDim and ReDim Preserve lines are
            // the exception, because there the parenthesis resizes the temp itself.
            if (ReturnVariable.Length > 0)
            {
                line = StringHelper.ReplaceWord(line, oldFunction, ReturnVariable, true, false);

                if (line.IndexOf('(') > -1)
                {
                    var lineBeginning = line.Substring(0, oldFunctionIndex).Trim();

                    if (lineBeginning != Keywords.ReDim &&
                        lineBeginning != Keywords.ReDimPreserve)
                    {
                        line = StringHelper.ReplaceText(line, ReturnVariable + "(", oldFunction + "(", true, false, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// After the line is normalised by PrepareAssignment, it is rewritten only if it starts with
    /// "&lt;name&gt; =". It returns true only when "&lt;name&gt; = " was replaced with "return ".
    /// </summary>
    private bool ConvertAssignmentToReturn(ref string line, string memberName)
    {
        if (line.IndexOf('=') > -1)
        {
            LineHelper.PrepareAssignment(ref line, memberName);

            if (StringHelper.StartsWithWord(line, 0, memberName + " =", true, true, true))
            {
                line = line.Replace(memberName + " = ", "return ");

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Records the exception info only when CatchContext can parse the catch line. It then comments
    /// out the current line, with a trailing ';' removed and "::" turned into ".", and adds a note.
    /// Otherwise line is left unchanged.
    /// </summary>
    public void AddCatchExceptionInfo(ref string line,
        string catchLine)
    {
        if (CatchContext.Current.TryParseCatch(catchLine, out var exceptionType,
                out var exceptionName, out var whenClause))
        {
            var catchInfo = new CatchExceptionInfo(catchLine, exceptionType, exceptionName, whenClause);

            line = CommentHelper.CommentOut(App.CurrentLine.TrimEnd(';').Replace("::", "."));

            NoteWriter.AddNote(NoteType.ExceptionVariablesOnlyDeclaredInCatch);

            CatchExceptionInfos.Add(catchInfo);
        }
    }

    /// <summary>
    /// Pushes exactly one entry per call, using "ignore" as a placeholder, so the stack depth
    /// follows the loop nesting. For initializer "i" inside a loop, insertedLine becomes
    /// "&lt;indent&gt;i = iWithinLoop;", using the indentation of the next line.
    /// </summary>
    public void PushLoopInitializer(bool isWithinLoop, string initializer, List<string> lines, int lineIndex, ref string insertedLine)
    {
        if (isWithinLoop && initializer.Length > 0)
        {
            LoopInitializers.Push(initializer);

            insertedLine = StringHelper.GetIndentation(lines, lineIndex + 1) + initializer + " = " +
                           initializer + "WithinLoop;";
            return;
        }

        LoopInitializers.Push("ignore");
    }

    /// <summary>
    /// Renames every active initializer word to its WithinLoop form and skips placeholders. With
    /// "i" on the stack, "x = i + 1" becomes "x = iWithinLoop + 1".
    /// </summary>
    public void ReplaceLoopInitializers(ref string line)
    {
        if (LoopInitializers.Count > 0)
        {
            foreach (var initializerString in LoopInitializers)
            {
                if (initializerString.Trim().Length > 0 && initializerString != "ignore")
                    line = StringHelper.ReplaceWord(line, initializerString, initializerString + "WithinLoop", true, true);
            }
        }
    }

    /// <summary>
    /// The line is a declaration that starts with the type name. Whether or not the variable is
    /// used later, an info entry carrying that flag is always added. When it is not used later, the
    /// first earlier entry for the same name is removed, the declaration is commented out and a
    /// note is added.
    /// </summary>
    public void AddForEachVarInfo(ref string line, string variableName,
        List<string> lines, int lineIndex, string loopType, out bool commentedOut)
    {
        commentedOut = false;

        var typeName = WordHelper.GetWordAt(line.Trim(), 0);
        var typeArguments = "";

        // A '<' right after the type name marks type arguments, so "List<int> x" gives "<int>". If
        // the closing bracket is not found, no arguments are recorded.
        if (StringHelper.CharAt(line.TrimStart(), typeName.Length) == '<')
        {
            var openAngleIndex = line.IndexOf('<');
            var closeAngleIndex = Brackets.FindClosingAngleBracket(line, openAngleIndex);

            if (closeAngleIndex > -1)
                typeArguments = line.Substring(openAngleIndex, 1 + closeAngleIndex - openAngleIndex);
        }

        bool isUsedLater;

        if (IsVariableUsedLater(lines, variableName, lineIndex))
        {
            isUsedLater = true;
        }
        else
        {
            for (var forEachVarInfoIndex = 0;
                 forEachVarInfoIndex < ForEachVarInfos.Count;
                 ++forEachVarInfoIndex)
            {
                if (ForEachVarInfos[forEachVarInfoIndex].IsFor(
                        variableName))
                {
                    ForEachVarInfos.RemoveAt(forEachVarInfoIndex);

                    break;
                }
            }

            isUsedLater = false;

            line = CommentHelper.CommentOut(App.CurrentLine.TrimEnd(';').Replace("::", "."));

            NoteWriter.AddNote(NoteType.ForEachVariablesOnlyDeclaredInHeader);

            commentedOut = true;
        }

        var forEachVarInfo = new ForEachVarInfo(variableName, typeName, typeArguments, loopType, isUsedLater);

        ForEachVarInfos.Add(forEachVarInfo);
    }

    /// <summary>
    /// Scans forward until the method or block ends and returns true at the first word-use of the
    /// name. Uses inside a For Each that rebinds the same name do not count, and a "Dim
    /// &lt;name&gt; " line returns false. Lines starting with For Each, For or Next are never
    /// checked for uses.
    /// </summary>
    private bool IsVariableUsedLater(List<string> lines, string variableName, int lineIndex)
    {
        var dim = true;
        var loopLevelCount = 0;
        var dimLevel = 0;
        Stack<string> propertyBlocks = null;

        for (var secondLineIndex = lineIndex + 1; secondLineIndex < lines.Count; ++secondLineIndex)
        {
            var line = lines[secondLineIndex].Trim();

            // Blank lines and comment lines are skipped. Trailing comments are stripped so that
            // names inside comments do not count.
            if (line.Length == 0 || TextHelper.StartsWithText(line, CommentHelper.CommentMarker))
                continue;

            CommentHelper.RemoveComment(ref line, out _);

            // The method-end check comes before property tracking and is told whether a property
            // block is open.
            if (BlockHelper.IsMethodEnd(line, propertyBlocks != null))
                return false;

            BlockHelper.TrackPropertyBlock(line, ref propertyBlocks, out _);

            if (BlockHelper.IsBlockEnd(line))
                return false;

            // dimLevel records the nesting depth of the latest For Each. Trace: "For Each v In a"
            // sets depth 1 and turns dim off, "Print v" is ignored, "Next" turns dim back on, and
            // a following "Print v" returns true.
            if (StringHelper.StartsWithWord(line, 0, Keywords.ForEach, false, false, true))
            {
                ++loopLevelCount;
                dimLevel = loopLevelCount;

                if (StringHelper.IsSameWord(MethodHelper.GetLoopVariable(line), variableName))
                    dim = false;
            }
            else if (StringHelper.StartsWithWord(line, 0, Keywords.For, false, false, true))
            {
                ++loopLevelCount;
            }
            else if (loopLevelCount > 0 && StringHelper.StartsWithWord(line, 0, Keywords.Next, false, false, true))
            {
                if (loopLevelCount == dimLevel)
                {
                    dim = true;
                    dimLevel = 0;
                }

                --loopLevelCount;
            }
            else
            {
                if (StringHelper.StartsWithWord(line, 0, "Dim " + variableName + " ", false, false, false))
                    return false;

                if (dim && StringHelper.IndexOfWord(line, variableName, 0, false, false) > -1)
                    return true;
            }
        }

        return false;
    }
}
