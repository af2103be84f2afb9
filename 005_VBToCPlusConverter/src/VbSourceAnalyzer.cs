/*
 * Classifies Visual Basic source lines and records the types, base types, members, events and
 * fields they declare, then offers helpers that later conversion steps use to read VB syntax.
 * AcquireSourceData walks one file line by line. It strips comments and attributes, follows #If
 * branches, and tracks namespace, type and member nesting through the shared CodeContext.Instance.
 * The pass argument decides which registrations reach UserCode.Instance, LibraryCode.Instance,
 * TypeRegistry, IdentifierRegistry, FormsSupport and ConversionNotes. GetLineType picks a line's
 * category by testing predicates in a fixed order, so an earlier test wins over a later one. The
 * remaining methods extract names and As-clause types, map VB conversion functions to
 * target-language calls, and decide questions such as whether a Select Case can become a switch or
 * whether '=' is a comparison.
 */
using System;
using System.Collections.Generic;

static class VbSourceAnalyzer
{
	/// <summary>
	/// Reads the text inside the bracket that opens at parenIndex and parses only its first
	/// comma-separated item as a type. The name, generic part and array part come back separately.
	/// For contents "String(), 5" only "String()" reaches TypeHelper.TryParseType. Empty contents
	/// set all three outputs to "", so callers can test typeName.Length without a null check.
	/// </summary>
	public static void ParseParenthesizedType(string line, int parenIndex, out string typeName, out string genericPart, out string arrayPart)
	{
		string sourceLine = Brackets.GetContents(line, parenIndex);

		if (sourceLine.Length > 0)
		{          
            // Split keeps only the first item, so any further arguments after the type are
            // ignored.
            string extraConvertFromType = TextUtil.Split(sourceLine, ',', false)[0].Trim();
            TypeHelper.TryParseType(extraConvertFromType, out typeName, out genericPart, out arrayPart, false, false);
        }
		else
		{
			typeName = "";
			genericPart = "";
			arrayPart = "";
		}
	}

    /// <summary>
    /// Inspects the expression that follows the "new" at newIndex and reports what its
    /// parenthesized argument holds. The argument can be an AddressOf target, some other delegate
    /// expression, or a lambda. Every out value gets its default first, so each early return leaves
    /// the target empty, the indexes at -1 and both flags false. The caller can therefore treat
    /// openParenIndex == -1 as "no argument list found".
    /// </summary>
    public static void ParseDelegateCreation(string line, int newIndex, out string delegateTarget, out bool isAddressOf, out int openParenIndex, out int closeParenIndex, out bool isLambda)
    {
        delegateTarget = "";
        isAddressOf = false;
        openParenIndex = -1;
        closeParenIndex = -1;
        isLambda = false;

        // The scan starts just past the keyword, and typeStart is placed just past the first
        // occurrence of the word that Identifier.NextWord returns from there.
        int newStartIndex = newIndex + "new".Length;

        string whiteSpace = Identifier.NextWord(line, newStartIndex);
        int typeStart = StringExt.IndexOf(line, whiteSpace, newStartIndex) + whiteSpace.Length;
        if (typeStart == -1 || typeStart == line.Length - 1)
            return;

        // The character after the type word decides the shape: '<' means a generic argument list
        // comes first, '(' means the argument list follows directly, and anything else leaves
        // openParenIndex at -1.
        char nextChar = TextUtil.NextNonSpaceChar(line, typeStart);
        if (nextChar == '<')
        {
            int chevronStart = line.IndexOf('<', typeStart);

            // The closing chevron must exist and must not be the last character, otherwise no
            // argument list can follow it.
            int chevronEnd = Brackets.FindClosingChevron(line, chevronStart);
            if (chevronEnd == -1 || chevronEnd == line.Length - 1)
                return;

            // The '(' is accepted only when it is the next non-space character after '>'. Any
            // other text in between means there is no argument list.
            if (TextUtil.NextNonSpaceChar(line, chevronEnd + 1) == '(')
                openParenIndex = line.IndexOf('(', chevronEnd + 1);
        }
        else if (nextChar == '(')
            openParenIndex = line.IndexOf('(', typeStart);
        
        if (openParenIndex > -1)
        {
            closeParenIndex = Brackets.FindClosing(line, openParenIndex);

            // An unmatched '(' happens when the argument continues past this line. A lambda arrow
            // for the current target language anywhere after the '(' is still enough to flag a
            // lambda before the contents are read.
            if (closeParenIndex == -1)
            {  
                if (App.TargetIsPython && TextUtil.Find(line.Substring(openParenIndex + 1), "=>", 0, false, true) > -1)
                {
                    isLambda = true;
                    return;
                }
                else if (App.TargetIsJava && TextUtil.Find(line.Substring(openParenIndex + 1), "->", 0, false, true) > -1)
                {
                    isLambda = true;
                    return;
                }
            }

            // Contents are taken only between the matched pair. An empty pair such as "()" leaves
            // delegateTarget empty.
            var statementPart = Brackets.GetContents(line, openParenIndex, closeParenIndex);
            if (statementPart.Length == 0)
                return;

            // The same arrow test is repeated on the complete contents. Java lambdas use "->", and
            // Python-target lines are checked for "=>".
            if (App.TargetIsJava && statementPart.Contains("->"))
            {
                isLambda = true;
                return;
            }
            else if (App.TargetIsPython && statementPart.Contains("=>"))
            {
                isLambda = true;
                return;
            }

            // For contents "AddressOf OnClick" the keyword is cut and the rest is left-trimmed,
            // giving delegateTarget "OnClick" with isAddressOf true. Contents "handler" are
            // returned whole with isAddressOf false.
            if (TextUtil.StartsWithAt(statementPart, 0, "AddressOf", false, false, true))
            {
                delegateTarget = statementPart.Substring("AddressOf".Length).TrimStart();
                isAddressOf = true;
            }
            else
                delegateTarget = statementPart;
        }
    }

    /// <summary>
    /// Decides whether source text is a loose fragment of statements rather than a whole file of
    /// declarations. Lines are scanned in order and the first decisive line settles the answer. A
    /// statement returns true. A #define, a '&lt;' line, an access modifier or a type or member
    /// header returns false. If only blank, comment or neutral lines are seen, the result is true.
    /// </summary>
    public static bool IsCodeSnippet(string source)
    {
        List<string> sourceLines = new List<string>(TextUtil.SplitLines(source));
        for (int i = 0; i < sourceLines.Count; i++)
        {
            // '\r' is trimmed so that text split on '\n' with CRLF endings still compares cleanly.
            var line = sourceLines[i].TrimEnd('\r').Trim();
            if (line.Length == 0)
                continue;

            // Other preprocessor lines such as #If are neutral and skipped, but #define marks a
            // full source file.
            if (line[0] == '#')
            {
                if (StringExt.StartsWithText(line, "#define"))
                    return false;

                continue;
            }
            else if (line[0] == '<')
                return false;

            if (StringExt.StartsWithText(line, Comments.LinePrefix))
                continue;

            // A leading Public, Private, Friend or Protected means a type-level declaration.
            var accessModifier = GetAccessModifier(line);
            if (accessModifier.Length > 0)
                return false;

            // The first line that BlockScanner accepts as a statement settles the answer as a
            // snippet, even if declaration lines follow later.
            if (BlockScanner.IsStatement(line, true))
                return true;

            string comment;
            // The trailing comment is removed before classification so that keywords inside it are
            // not matched.
            Comments.Split(ref line, out comment);
            // The line is classified as outside an interface. Any category other than Other (a
            // class, method, enum and so on) means declarations, so the text is not a snippet.
            LineType lineType = GetLineType(line, accessModifier, sourceLines, i, false);
            if (lineType == LineType.FieldDeclaration)
            {
                // A field-like line counts against a snippet when it carries Shared, ReadOnly or
                // Shadows, which local declarations do not use.
                if (TextUtil.FindWord(line, VbKeywords.Shared, 0, true) > -1)
                    return false;
                else if (TextUtil.FindWord(line, VbKeywords.ReadOnly, 0, true) > -1)
                    return false;
                else if (TextUtil.FindWord(line, VbKeywords.Shadows, 0, true) > -1)
                    return false;
            }
            else if (lineType != LineType.Other)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Registers every type name listed in ProjectFiles with TypeRegistry. AcquireSourceData calls
    /// it right after TypeRegistry.Initialize when App.CollectTypeNames is set, so the names
    /// survive the reset.
    /// </summary>
    public static void RegisterProjectTypes()
    {
        foreach (string typeName in ProjectFiles.TypeNames)
        {
            TypeRegistry.Register(typeName);
        }
    }

    /// <summary>
    /// Runs one acquisition pass over a file's source. The pass value picks which registrations
    /// happen: Types records type declarations, BaseClasses records inheritance and operators,
    /// Members records methods, fields, events and identifiers, and UserBaseClassMembers resolves
    /// inherited members. The namespace, type and member tracking runs the same way on every pass,
    /// so CodeContext reaches each line in the same state. insideMemberAtStart lets a caller begin
    /// inside a member body. A failure on one line skips only that line.
    /// </summary>
    public static void AcquireSourceData(string source, AcquisitionPass pass, bool insideMemberAtStart, string fileName, string projectName = "")
    {
		// Environment.TickCount is read here and subtracted in the finally block, so the recorded
		// time covers the whole pass, including early returns.
		int start = Environment.TickCount;
		List<string> sourceLines = new List<string>(TextUtil.SplitLines(source));

		// CodeContext is a shared instance. Reset must come before SetFileName and BeginNamespace,
		// or state left from the previous file would leak into this one.
		CodeContext.Instance.Reset();
        App.SetConverting(true);
		
		CodeContext.Instance.SetFileName(fileName);
		
		// Holds one entry per open #If. The entry is a snapshot of the context when the first
		// branch is active, or null when it is not. #Else and #ElseIf restore from it so the
		// alternative branch starts from the same nesting, and #End If pops it.
		Stack<CodeContext> codeStructureStack = new Stack<CodeContext>();

		// While inEnum is set, every line up to End Enum is read as enum members. enumClassName
		// holds the enum's name, or "" when the header gave none.
		bool inEnum = false;
		string enumClassName = "";
		
		// ConvertImports fills these three maps from Imports lines. For C++ targets they are
		// applied to every later line, so declarations must appear before the lines that use them.
		var usingApiDeclarations = new Dictionary<string, string>();
		var declareStatements = new Dictionary<string, string>();
		var declareApiDeclarations = new Dictionary<string, string>();

		var classLevelDll = new Dictionary<string, string>();

		// When true, lines are treated as member body and are not classified. Member-level End
		// lines reset it.
		bool insideMember = insideMemberAtStart;
		
		// Null means no multi-line construct is open. BlockScanner.TrackMultiLineConstructs
		// creates or clears it as such constructs start and end.
		Stack<string> commentTagStack = null;
		// Set when a field declaration continues past its line. insideMember is then forced on so
		// that continuation lines are skipped until commentTagStack returns to null.
		bool multiLineDeclaration = false;
		// Set when a Namespace Global statement closes the project's root namespace. When
		// namespace depth later falls back to zero, the root namespace is reopened and the flag
		// cleared.
		bool globalFound = false;
		
		// TypeRegistry is reset at the start of every pass, so the project type names are
		// registered again right after it.
		TypeRegistry.Initialize();

		if (App.CollectTypeNames)
			RegisterProjectTypes();

		// With a root namespace configured, every top-level declaration is placed inside it until
		// a Global namespace closes it.
		if (ProjectSettings.Instance.RootNamespace.Length > 0)
			CodeContext.Instance.BeginNamespace(ProjectSettings.Instance.RootNamespace);

		bool enableTiming = Timing.Enabled;
		try
		{
			for (int lineIndex = 0; lineIndex < sourceLines.Count; lineIndex++)
			{
				// A cancelled run returns at once. The finally block still clears the converting
				// flag and records timing.
				if (App.Cancelled) return;

				string vbLine = sourceLines[lineIndex].TrimEnd('\r');

				try
				{
					if (enableTiming)
						Timing.Start(vbLine, "AcquireSourceDataPass(" + pass.ToString() + ")", fileName, false);

					// Blank lines and lines that begin with the comment marker carry no
					// declarations. A line that is exactly "ignore" is skipped as well.
					if (vbLine.Trim().Length == 0 || TextUtil.StartsWithAt(vbLine, 0, Comments.Marker, true, true, true))
						continue;

					if (vbLine == "ignore")
						continue;

					// Per-line state (current line, indent, line cache) is refreshed before any
					// helper below reads it.
					App.SetCurrentLine(vbLine);
					TextUtil.CurrentIndent = TextUtil.GetIndent(vbLine);
					LineCache.Clear();
					
					string comment;
					Comments.Split(ref vbLine, out comment);

					App.InspectLine(vbLine);

					// Type replacements come before the API declaration substitutions, so those
					// substitutions see the replaced names.
					TypeRegistry.ApplyTypeReplacements(ref vbLine);

					// C++ targets use the three maps filled from Imports lines. Other targets use
					// only the class-level map.
					if (App.TargetIsCpp)
					{
						UserCode.Instance.ApplyApiDeclarations(ref vbLine, usingApiDeclarations);
						UserCode.Instance.ApplyApiDeclarations(ref vbLine, declareStatements);
						UserCode.Instance.ApplyApiDeclarations(ref vbLine, declareApiDeclarations);
					}
					else
						UserCode.Instance.ApplyApiDeclarations(ref vbLine, classLevelDll);

					string trimmedLine = vbLine.Trim();

					// Option statements such as Option Strict declare nothing and are skipped.
					if (TextUtil.StartsWithAt(trimmedLine, 0, "Option", true, false, true))
						continue;

					List<string> attributes;
					// An attribute line keeps its attributes in a list that the Members pass later
					// checks for Extension. The code after the attributes goes on to
					// classification. A line that held only attributes is dropped.
					if (IsAttributeLine(vbLine))
					{
						// Remove attributes before converting code lines.
						AttributeParser.Extract(ref vbLine, out attributes);

						trimmedLine = vbLine.Trim();
						if (trimmedLine.Length == 0)
							continue;
					}
					else
					{
						attributes = null;

						// A '#' that is not part of an attribute line is a preprocessor directive.
						// Directives only maintain codeStructureStack and are never classified.
						if (trimmedLine[0] == '#')
						{
							if (StringExt.StartsWithText(trimmedLine, "#if"))
							{
								// IsActiveBranch looks at the lines after the #If. Only an active
								// branch stores a snapshot, so #Else and #ElseIf restore nothing
								// when the first branch was inactive.
								if (ParseHelper.IsActiveBranch(sourceLines, lineIndex + 1))
									codeStructureStack.Push(CodeContext.Instance.Snapshot);
								else
									codeStructureStack.Push(null);
							}
							else if (StringExt.StartsWithText(trimmedLine, "#else") || StringExt.StartsWithText(trimmedLine, "#elif"))
							{
								if (codeStructureStack.Count > 0 && codeStructureStack.Peek() != null)
									CodeContext.RestoreFrom(codeStructureStack);
							}
							else if (StringExt.StartsWithText(trimmedLine, "#endif"))
							{
								// The Count check means an unmatched #End If does nothing instead
								// of throwing.
								if (codeStructureStack.Count > 0)
									codeStructureStack.Pop();
							}
							continue;
						}
					}
				
					// End lines are handled before any classification. Member ends clear
					// insideMember. Type and namespace ends close the matching CodeContext scope.
					if (TextUtil.StartsWithAt(trimmedLine, 0, VbKeywords.End, false, false, true))
					{
						// The flag tells BlockScanner whether a multi-line construct is open. A
						// recognized member end such as End Sub closes the member body.
						if (BlockScanner.IsBlockEnd(trimmedLine, commentTagStack != null))
						{
							insideMember = false;
							continue;
						}
					
						// End Class, End Structure, End Module and End Interface each close the
						// current type and clear any leftover member state, because a type end
						// also ends every member inside it.
						if (trimmedLine == VbKeywords.EndClass)
						{
							CodeContext.Instance.EndType();
							if (insideMember)
								insideMember = false;
							continue;
						}
						else if (trimmedLine == VbKeywords.EndStructure)
						{
							CodeContext.Instance.EndType();
							if (insideMember)
								insideMember = false;
							continue;
						}
						else if (trimmedLine == VbKeywords.EndModule)
						{
							CodeContext.Instance.EndType();
							if (insideMember)
								insideMember = false;
							continue;
						}
						else if (trimmedLine == VbKeywords.EndInterface)
						{
							CodeContext.Instance.EndType();
							if (insideMember)
								insideMember = false;
							continue;
						}
						else if (trimmedLine == VbKeywords.EndEnum)
						{
							inEnum = false;
							enumClassName = "";
							continue;
						}
						else if (trimmedLine == VbKeywords.EndNamespace)
						{
							CodeContext.Instance.EndNamespace();
							if (CodeContext.Instance.NamespaceDepth == 0)
							{
								if (globalFound)
								{
									globalFound = false;
									if (ProjectSettings.Instance.RootNamespace.Length > 0)
										CodeContext.Instance.BeginNamespace(ProjectSettings.Instance.RootNamespace);
								}
							}
							continue;
						}

						// Other End lines, such as End If, are skipped unless a multi-line
						// construct is open. In that case they continue through to the member-body
						// handling.
						if (commentTagStack == null)
							continue;
					}

					// The kind of the enclosing type changes classification. Inside an interface,
					// members have no bodies, and nested types are skipped.
					bool isInterface = CodeContext.Instance.CurrentTypeKind == TypeKind.InterfaceType;

					// Implements, and Inherits inside an interface, list the interfaces a type
					// takes on. Both are handled alike. For "Implements IDisposable,
					// IComparable(Of Foo)" the list becomes "IDisposable" and "IComparable(Of
					// Foo)".
					if (TextUtil.StartsWithAt(trimmedLine, 0, VbKeywords.Implements, false, false, true) || (isInterface && TextUtil.StartsWithAt(trimmedLine, 0, VbKeywords.Inherits, false, false, true)))
					{
						insideMember = false;

						string classNamespaceNames;
						if (isInterface)
							classNamespaceNames = TextUtil.ReplaceWord(vbLine.Trim(), VbKeywords.Inherits + " ", "", false, false, true);
						else
							classNamespaceNames = TextUtil.ReplaceWord(vbLine.Trim(), VbKeywords.Implements + " ", "", false, false, true);

						ClassInfo currentClassInfo = UserCode.Instance.CurrentClass;                     
						var baseClassesTemp = new List<string>();
						foreach (string s in TextUtil.Split(classNamespaceNames, ',', false))
						{
						    baseClassesTemp.Add(s.Trim());
						}
						
						// Only the BaseClasses pass stores the interfaces on the ClassInfo. Each
						// entry keeps the name without generics, the split name, an inheritance
						// statement built from the generic argument count, and the generic part.
						if (pass == AcquisitionPass.BaseClasses)
						{
							foreach (string baseName in baseClassesTemp)
							{
								string rawBaseName = ParseHelper.StripGenerics(baseName);

								if (currentClassInfo != null)
								{
									string baseTypeName, genericPart;
									ParseHelper.SplitGenerics(baseName, out baseTypeName, out genericPart);
									int genericCount = genericPart.Length > 0 ? Generics.GetParameterCount(genericPart) : 0;
									string inheritanceStatement = TypeHelper.GetInheritanceStatement(baseTypeName, genericCount);
									currentClassInfo.AddInterface(new BaseTypeInfo(rawBaseName, baseTypeName, inheritanceStatement, genericPart));
								}

								if (App.CollectTypeNames)
									TypeNameCollector.Add(rawBaseName);
							}
						}

						// The base types are set on the context on every pass, so later lines of
						// this type see the same base list whatever the pass is.
						CodeContext.Instance.SetBaseTypes(baseClassesTemp);

						if (isInterface)
						{
							if (pass == AcquisitionPass.BaseClasses)
								UserCode.Instance.RegisterInterfaceInheritance(vbLine);
							else if (pass == AcquisitionPass.Members)
							{
								foreach (string baseName in baseClassesTemp)
								{
									string baseClassName = ParseHelper.StripGenerics(baseName);
									string baseTypeName, genericPart;
									ParseHelper.SplitGenerics(baseName, out baseTypeName, out genericPart);
									// Failures while registering with FormsSupport are swallowed,
									// so one base that cannot be resolved does not stop the rest
									// of the list.
									try
									{
										FormsSupport.RegisterInterfaceBase(baseTypeName, baseClassName, genericPart);
									}
									catch {}
								}
							}
						}
						continue;
					}
				
					// For "Inherits List(Of String)", SplitInheritsClause gives the base name
					// "List" and the generic part "(Of String)". lineLength holds the generic
					// argument count, not a length.
					if (TextUtil.StartsWithAt(trimmedLine, 0, VbKeywords.Inherits, false, false, true))
					{
						insideMember = false;

						string baseClassName, genericPart;
						SplitInheritsClause(vbLine, out baseClassName, out genericPart);
						
						CodeContext.Instance.SetBaseClass(baseClassName, genericPart);

						int lineLength = genericPart.Length > 0 ? Generics.GetParameterCount(genericPart) : 0;
						CodeContext.Instance.RecordBaseClass(baseClassName, lineLength);
						
						// This is the name of the current type, which is the derived type. It is
						// passed as the location of the base-class entry.
						string baseClassInterfaceNamespace = CodeContext.Instance.GetCurrentTypeName();
						
						// The Types pass registers the base with LibraryCode. Errors there are
						// ignored so the rest of the file is still scanned.
						if (pass == AcquisitionPass.Types)
						{													
							string className = ParseHelper.StripGenerics(baseClassName);

							if (App.CollectTypeNames)
								TypeNameCollector.Add(className);

							try
							{
								LibraryCode.Instance.AddBaseClass(baseClassName, className, baseClassInterfaceNamespace, lineLength);
							}
							catch {}
						}
						else if (pass == AcquisitionPass.BaseClasses)
						{	
							if (baseClassName.Length > 0)
							{
								ClassInfo currentClassInfo = UserCode.Instance.CurrentClass;
								if (currentClassInfo != null)
								{
									lineLength = genericPart.Length > 0 ? Generics.GetParameterCount(genericPart) : 0;
									string inheritanceStatement = TypeHelper.GetInheritanceStatement(baseClassName, lineLength);

									// Only class kinds receive a base class. The base is also
									// registered with FormsSupport and then resolved on the
									// ClassInfo.
									if (currentClassInfo.Kind == TypeKind.ClassType)
									{
										currentClassInfo.SetBaseClass(new BaseTypeInfo(ParseHelper.StripGenerics(baseClassName), baseClassName, inheritanceStatement, genericPart));
										FormsSupport.RegisterBaseClass(baseClassName, genericPart, lineLength);   
										currentClassInfo.ResolveBaseClass();
									}
								}
							}
						}
						else if (pass == AcquisitionPass.Members)
						{
							// The Members pass adds a private variable named "base", typed as the
							// base class's simple name, so later lookups of base-qualified
							// references can find the type.
							string className = TypeNames.GetSimpleName(baseClassName);														
							UserCode.Instance.AddVariable("base", baseClassInterfaceNamespace, "private", className, baseClassName, "", "", false, false, false, false, false, false, false);
						}
						else if (pass == AcquisitionPass.UserBaseClassMembers)
						{
							try
							{
								FormsSupport.ResolveInheritedMembers(UserCode.Instance.CurrentClass);
							}
							catch {}
						}
						continue;
					}           
				
					// Every line before End Enum is read as enum members. A line such as "Red = 1,
					// Green" yields "Red" before the '='. A line without '=' loses a trailing ';'.
					// The text before '=' is then split on commas.
					if (inEnum)
					{
						if (enumClassName.Length > 0)
						{
							if (pass == AcquisitionPass.Types || pass == AcquisitionPass.Members)
							{
								string enumName;
					            int defaultValuePosition = TextUtil.Find(vbLine, '=', 0);
								if (defaultValuePosition > -1)
									enumName = vbLine.Substring(0, defaultValuePosition).Trim();
								else
									enumName = vbLine.Trim().TrimEnd(';').TrimEnd();

								if (enumName.Length > 0)
								{
									// Enum members are keyed by the enum's path: the current type
									// path plus the enum name, or just the enum name at top level.
									string qualifiedEnumName;
									if (CodeContext.Instance.CurrentTypePath.Length > 0)
										qualifiedEnumName = CodeContext.Instance.CurrentTypePath + "." + enumClassName;
									else
										qualifiedEnumName = enumClassName;

									foreach (string enumMember in TextUtil.Split(enumName, ',', false))
									{
										if (pass == AcquisitionPass.Types)
										{
											// The Types pass looks up the enum's ClassInfo, which
											// the header created during the same pass, and adds
											// each member as a field. The Members pass registers
											// each member with the enum name and its qualified
											// path.
											ClassInfo enumInfo = UserCode.Instance.FindClass(qualifiedEnumName, 0);
											if (enumInfo != null)
												enumInfo.AddField(enumMember.Trim(), false, MemberSource.UserCode, false);
										}
										else if (pass == AcquisitionPass.Members)
											UserCode.Instance.AddEnumMember(enumMember.Trim(), enumClassName, qualifiedEnumName);
									}
								}
							}
						}
						continue;
					}

					// Body lines are not classified. They only keep the multi-line tracking
					// current and feed the pass-specific checks below.
					if (insideMember)
					{
						bool blankLine;
						BlockScanner.TrackMultiLineConstructs(vbLine, ref commentTagStack, out blankLine);
						// Ends a continuing field declaration once its multi-line construct has
						// closed. Normal classification resumes on the next line.
						if (multiLineDeclaration && commentTagStack == null)
						{
							insideMember = false;
							multiLineDeclaration = false;
						}
						
						if (pass == AcquisitionPass.UserBaseClassMembers)
							IdentifierRegistry.Apply(ref vbLine, true);

						if (App.TargetIsCpp && pass == AcquisitionPass.Members)
						{
							// For C++ targets, the object locked by SyncLock is recorded.
							// "SyncLock this.gate" records "gate". A lock on "this" or on
							// GetType(...) is not recorded.
							if (TextUtil.StartsWithAt(vbLine, 0, VbKeywords.SyncLock, true, false, false))
							{
								int syncLockIndex = TextUtil.FindWord(vbLine, VbKeywords.SyncLock, 0, true);

								string variableName = vbLine.Substring(syncLockIndex + VbKeywords.SyncLock.Length).Trim();
								if (variableName != "this" && !StringExt.StartsWithText(variableName, "GetType("))
								{
									if (StringExt.StartsWithText(variableName, "this."))
										variableName = variableName.Substring("this.".Length);

									ConversionNotes.AddLockVariable(variableName);
								}
							}
						}
					}
					else
					{
						// Declaration lines start here. A line without a modifier, outside an
						// interface, is first passed to PropertyConverter.NormalizeModifier.
						string accessModifier = GetAccessModifier(vbLine);

						if (!isInterface && accessModifier.Length == 0)
						{
							PropertyConverter.NormalizeModifier(ref vbLine, ref accessModifier);
						}

						// User-code and library preprocessing run before GetLineType, so the
						// classification sees the rewritten line.
						UserCode.Instance.Preprocess(ref vbLine, insideMember);
						LibraryCode.Instance.Preprocess(ref vbLine, insideMember);

						var vbLineLineType = GetLineType(vbLine, accessModifier, sourceLines, lineIndex, isInterface);
						if (App.TargetIsCpp || App.TargetIsJava || App.TargetIsPython)
						{
							if (vbLineLineType == LineType.AutomaticProperty)
							{
								// Auto properties are expanded only when the option is on and the
								// line is not a ReadOnly Property. The access modifier is read
								// again because expansion rewrites the line.
								if (Options.Current.ConvertAutoProperties && StringExt.IndexOf(vbLine, VbKeywords.ReadOnly + " " + VbKeywords.Property) == -1)
									PropertyConverter.ExpandAutoProperty(ref vbLine, ref vbLineLineType);

								accessModifier = GetAccessModifier(vbLine);
							}
						}

						switch (vbLineLineType)
						{
							// Abstract members have no body. The member scope opens and closes on
							// this line, and insideMember is never set.
							case LineType.AbstractMethodHeader:
								CodeContext.Instance.BeginMember(vbLine);

								var sName = GetMemberName(vbLine);
								if (sName.Length > 0)
								{
									if (pass == AcquisitionPass.Members)
										UserCode.Instance.AddMethod(accessModifier, sName, CodeContext.Instance.GetCurrentTypeName(), vbLine, false, false, false, false, false, CodeContext.Instance.InConditionalBlock);
									else if (pass == AcquisitionPass.Types)
									{
										if (IsDefaultMember(vbLine))
											UserCode.Instance.RegisterDefaultMember(vbLine, sName);
									}
								}

								CodeContext.Instance.EndMember();
								break;
							case LineType.DelegateDeclaration:
								CodeContext.Instance.BeginMember(vbLine);

								// The delegate's name is the token before its first '('. A
								// delegate written without a parameter list gives "" and is not
								// registered.
								var methodName = GetDelegateName(vbLine);
								if (methodName.Length > 0)
								{
									if (pass == AcquisitionPass.Members)
									{
										IdentifierRegistry.Add(methodName);
									}
									else if (pass == AcquisitionPass.Types)
									{
										if (App.CollectTypeNames)
											TypeNameCollector.Add(methodName);

										int parameterLineNumber;
										int parameterLineLength;
										List<ParameterTypeInfo> parameterClassesInfo;
										bool openBracketFollowsParens;
										// The Types pass records the delegate as a type. Its
										// parameter count and types, whether it returns a value,
										// its file location and a type-declaration note are stored
										// together.
										ParameterParser.Parse(vbLine, false, out bool _, out parameterLineNumber, out parameterLineLength, out parameterClassesInfo, out openBracketFollowsParens);
										bool isDelegateFunction = TextUtil.FindWord(vbLine, VbKeywords.Function, 0, true) > -1;
										int currentLineNumber = CodeContext.Instance.CurrentLineNumber;
										CodeContext.Instance.GetCurrentTypeName();

										UserCode.Instance.AddDelegate(vbLine, methodName, accessModifier, currentLineNumber, isDelegateFunction, parameterLineNumber, parameterLineLength, parameterClassesInfo);
										
										TypeRegistry.RegisterLocation(CodeContext.Instance.CurrentFile, methodName, "");
										ConversionNotes.AddTypeDeclaration(CodeContext.Instance.CurrentFile, CodeContext.Instance.CurrentNamespace, methodName, fileName, projectName, false, null);
									}
								}
								CodeContext.Instance.EndMember();
								break;
							// Declare statements are handled only in the Members pass. Inside a
							// switch in the loop, continue moves to the next source line.
							case LineType.OlderStyleAPIDeclaration:
								{
									if (pass != AcquisitionPass.Members)
										continue;

									string currentMethodName = GetDeclareName(vbLine);
									if (currentMethodName.Length == 0)
										continue;										

									IdentifierRegistry.Add(currentMethodName);

									string currentClassName = CodeContext.Instance.GetCurrentTypeName();
									bool inModule = CodeContext.Instance.InModule;
									// A non-private Declare inside a Module is also registered as
									// a module method, so unqualified calls from other files can
									// resolve. It counts as a function when its As type ends with
									// ')'.
									if (inModule && accessModifier != VbKeywords.Private)
									{
										int parameterLineNumber;
										int parameterLineLength;
										List<ParameterTypeInfo> parameterClassesInfo;
										bool currentMethodOpenBracketFollowsParens;
										ParameterParser.Parse(vbLine, false, out bool _, out parameterLineNumber, out parameterLineLength, out parameterClassesInfo, out currentMethodOpenBracketFollowsParens);
										string currentMethodGenericParts = GetAsClauseType(vbLine, out bool missingClosingBracket);
										bool methodCallOpenBracketFollowsClosingParens = !missingClosingBracket && StringExt.EndsWithChar(currentMethodGenericParts, ')');
										bool vbLineIsFunction = TextUtil.FindWord(vbLine, VbKeywords.Function, 0, true) > -1;
										UserCode.Instance.AddModuleMethod(currentMethodName, currentClassName, parameterLineNumber, parameterLineLength, vbLineIsFunction, false, methodCallOpenBracketFollowsClosingParens, false);
									}

									UserCode.Instance.AddMethod(accessModifier, currentMethodName, currentClassName, vbLine, false, inModule, true, false, false, false);
									break;
								}
							// Methods and auto properties share this branch. Only non-interface
							// methods open a body; interface members and auto properties are
							// complete on one line.
							case LineType.MethodHeader:
							case LineType.AutomaticProperty:
								CodeContext.Instance.BeginMember(vbLine);

								if (!isInterface && vbLineLineType != LineType.AutomaticProperty)
									insideMember = true;

								// Operator declarations are recorded on the class only in the
								// BaseClasses pass. In every pass they then skip the name handling
								// below.
								if (IsOperatorDeclaration(vbLine))
								{
									if (pass == AcquisitionPass.BaseClasses && UserCode.Instance.CurrentClass != null)
										UserCode.Instance.CurrentClass.AddOperator(vbLine);
									
									CodeContext.Instance.EndMember();
									continue;
								}

								if (pass == AcquisitionPass.Types)
								{
									string sUser = GetMemberName(vbLine);
									bool isConstructor = false;

									// A Sub named "new" is a constructor. Outside any type, a
									// non-Shared constructor is recorded as a global constructor,
									// and "Sub new()" additionally as parameterless. Inside a
									// type, the constructor goes on the current ClassInfo.
									if (TextUtil.FindWord(vbLine, VbKeywords.Sub, 0, true) > -1 && sUser == "new")
									{
										isConstructor = true;
										if (CodeContext.Instance.CurrentTypePath.Length == 0)
										{
											if (TextUtil.Find(vbLine, VbKeywords.Shared, 0, false, true) <= -1)
											{
												UserCode.Instance.AddGlobalConstructor();
												if (TextUtil.Find(vbLine, VbKeywords.Sub + " new()", 0, false, true) > -1)
													UserCode.Instance.AddParameterlessConstructor();
											}
										}
										else
										{
											ClassInfo currentClassInfo = UserCode.Instance.CurrentClass;
											if (currentClassInfo != null)													
												currentClassInfo.AddConstructor(vbLine);
										}
									}
									// Shared methods are added to the class with their parameter
									// counts in the Types pass. This is skipped when
									// GetAsClauseType reports that the whole As type is enclosed
									// in one pair of parentheses.
									if (!isConstructor && TextUtil.FindWord(vbLine, VbKeywords.Shared, 0, true) > -1)
									{
										string sGenericName = GetAsClauseType(vbLine, out bool missingClosingBracket2);
										if (!missingClosingBracket2)
										{						
											ClassInfo currentClassInfo = UserCode.Instance.CurrentClass;
											if (currentClassInfo != null)
											{
												bool openBracketAfterClosingBracket = StringExt.EndsWithChar(sGenericName, ')');
												int sParameterLineNumber;
												int sParameterLength;
												List<ParameterTypeInfo> parametersClassesInfo;
												bool openBracketFollowsParens;
												ParameterParser.Parse(vbLine, false, out bool _, out sParameterLineNumber, out sParameterLength, out parametersClassesInfo, out openBracketFollowsParens);
												currentClassInfo.AddMethod(sUser, IsFunction(vbLine), sParameterLineNumber, sParameterLength, openBracketAfterClosingBracket, MemberSource.UserCode, accessModifier == VbKeywords.Private, CodeContext.Instance.InConditionalBlock);
											}
										}
									}

									// Non-private Default members are registered so indexer-style
									// access to the type can be resolved.
									if (accessModifier != VbKeywords.Private && IsDefaultMember(vbLine))
										UserCode.Instance.RegisterDefaultMember(vbLine, sUser);
								}
								else if (pass == AcquisitionPass.Members)
								{					
									string userName = GetMemberName(vbLine);										

									string classNamespace = CodeContext.Instance.GetCurrentTypeName();
									bool isConstructor = false;
									// A constructor is registered under the enclosing type's name,
									// or under "this" when there is no enclosing type.
									if (userName == "new")
									{
										isConstructor = true;
										userName = classNamespace.Length == 0 ? "this" : classNamespace;
									}

									if (!isConstructor && TextUtil.FindWord(vbLine, VbKeywords.Shared, 0, true) > -1)
										IdentifierRegistry.Add(userName);

									if (userName.Length > 0)
									{
										// A parameterless Dispose ("Dispose()" or "Dispose" once
										// spaces are removed) in a type that implements
										// System.IDisposable marks the output as disposable.
										if (Options.Current.ConvertDispose && TextUtil.EqualsIgnoreCase(userName, "Dispose"))
										{
											string methodInParentheses = StringExt.RemoveSpaces(vbLine);
											if (StringExt.EndsWithText(methodInParentheses, "Dispose()") || StringExt.EndsWithText(methodInParentheses, "Dispose"))
											{
												if (UserCode.Instance.Implements(CodeContext.Instance.GetCurrentTypeName(), CodeContext.Instance.CurrentTypeLine, "System.IDisposable"))
													ConversionNotes.MarkDisposable();
											}
										}

										bool vbLineIsExtensionMethod = false;
										// A method counts as an extension method when any
										// attribute captured from its line is an Extension
										// attribute. Interface members are never checked.
										if (!isInterface && attributes != null)
										{
											foreach (string attribute in attributes)
											{
												if (HasExtensionAttribute(attribute))
												{
													vbLineIsExtensionMethod = true;
													break;
												}
											}
										}

										bool inModule = CodeContext.Instance.InModule;
										if (isInterface)
										{
											string sUserUserNamespace = CodeContext.Instance.GetCurrentTypeName();
											UserCode.Instance.AddMethod(accessModifier, userName, sUserUserNamespace, vbLine, isConstructor, false, false, false, false, CodeContext.Instance.InConditionalBlock);
										}
										else
											UserCode.Instance.AddMethod(accessModifier, userName, classNamespace, vbLine, isConstructor, inModule, false, vbLineIsExtensionMethod, false, CodeContext.Instance.InConditionalBlock);

										// Non-private module members are also registered as module
										// methods. The registration records the parameter count,
										// whether the member is a function or a property, and
										// whether the As type ends with ')'.
										if (inModule && accessModifier != VbKeywords.Private)
										{
											int parameterLineNumber;
											int parameterLineLength;
											List<ParameterTypeInfo> parameterClassesInfo;
											bool openBracketFollowsParens;
											ParameterParser.Parse(vbLine, false, out bool _, out parameterLineNumber, out parameterLineLength, out parameterClassesInfo, out openBracketFollowsParens);

											string methodGenericParts = GetAsClauseType(vbLine, out bool missingClosingBracket);
											bool openBracketAfterClosingBracket = !missingClosingBracket && StringExt.EndsWithChar(methodGenericParts, ')');
											bool vbLineIsFunction = TextUtil.FindWord(vbLine, VbKeywords.Function, 0, true) > -1;
											bool vbLineIsProperty = !vbLineIsFunction && TextUtil.FindWord(vbLine, VbKeywords.Property, 0, true) > -1;
											UserCode.Instance.AddModuleMethod(userName, classNamespace, parameterLineNumber, parameterLineLength, vbLineIsFunction, vbLineIsProperty, openBracketAfterClosingBracket, CodeContext.Instance.InConditionalBlock);
										}
									}
								}

								CodeContext.Instance.EndMember();
								break;
							case LineType.ClassHeader:
							case LineType.ModuleHeader:
								{
									// A class nested in an interface is skipped whole. lineIndex
									// is set to the index BlockScanner returns and the loop's
									// increment moves on from there.
									if (isInterface && vbLineLineType == LineType.ClassHeader)
									{
										int nextLineIndex = BlockScanner.SkipClass(sourceLines, lineIndex);
										if (nextLineIndex > -1)
										{
											lineIndex = nextLineIndex;
											continue;
										}
									}

									string className;
									if (vbLineLineType == LineType.ClassHeader)
										className = GetClassName(vbLine);
									else if (vbLineLineType == LineType.ModuleHeader)
										className = GetModuleName(vbLine);
									else
										className = "";

									// A header whose name comes out empty is skipped without
									// opening a type scope.
									if (className.Length <= 0)
										continue;
																			
									List<string> attributes2;
									Dictionary<string, List<string>> genericTypeParametersConstraints;
									Generics.ParseConstraints(vbLine, out attributes2, out genericTypeParametersConstraints);

									if (pass == AcquisitionPass.Types)
									{
										if (App.CollectTypeNames)
											TypeNameCollector.Add(className);

										// The enclosing type's name is read before BeginType. It
										// is the container passed to AddModuleType.
										var classNamespace = CodeContext.Instance.GetCurrentTypeName();

										ConversionNotes.AddTypeDeclaration(CodeContext.Instance.CurrentFile, CodeContext.Instance.CurrentNamespace, className, fileName, projectName, false, attributes2);

										bool inModule = CodeContext.Instance.InModule;
										
										if (CodeContext.Instance.CurrentNamespace.Length > 0)
											UserCode.Instance.AddNamespacedType(className);

										// The Types pass opens the type scope first, so
										// CurrentTypePath and CurrentClass below already refer to
										// the new type.
										CodeContext.Instance.BeginType(className, attributes2, genericTypeParametersConstraints, TypeKind.ClassType, vbLineLineType == LineType.ModuleHeader);
										
										string parentLocation = CodeContext.Instance.CurrentTypePath;
										bool classIsPrivate = accessModifier == VbKeywords.Private;
										TextUtil.FindWord(vbLine, VbKeywords.Partial, 0, true);
										ClassInfo currentClassInfo = UserCode.Instance.CurrentClass;
										// A null CurrentClass means this is the first part seen of
										// the class. ScanPartialParts then reads the whole source
										// for the class's other parts.
										if (currentClassInfo == null)
										{
											currentClassInfo = new ClassInfo(className, parentLocation, TypeKind.ClassType, Generics.GetParameters(vbLine));
											UserCode.Instance.AddClass(className, currentClassInfo);
											currentClassInfo.ScanPartialParts(sourceLines, lineIndex);
										}

										if (inModule && !classIsPrivate && className != "new")
											UserCode.Instance.AddModuleType(className, classNamespace);
										
										// The registered location is qualified with the current
										// namespace when there is one, for example
										// "Shapes.Circle".
										if (CodeContext.Instance.CurrentNamespace.Length > 0)
											TypeRegistry.RegisterLocation(CodeContext.Instance.CurrentFile, CodeContext.Instance.CurrentNamespace + "." + className, "");
										else
											TypeRegistry.RegisterLocation(CodeContext.Instance.CurrentFile, className, "");
										// break leaves the scope open. The type's body lines are
										// processed inside it until the End line closes it.
										break;
									}

									if (pass == AcquisitionPass.Members)
										IdentifierRegistry.Add(className);

									// Passes other than Types open the same scope without
									// registering, which keeps the nesting identical across
									// passes.
									CodeContext.Instance.BeginType(className, attributes2, genericTypeParametersConstraints, TypeKind.ClassType, vbLineLineType == LineType.ModuleHeader);
									
									if (pass != AcquisitionPass.Members)
										continue;
									
									// A class counts as a form when the next code line is
									// "Inherits" of a type that is, or inherits from,
									// System.Windows.Forms.Form. Without an Inherits line, the
									// inheritance already recorded for the type is checked.
									int formClassDeclarationIndex = ParseHelper.NextCodeLine(sourceLines, lineIndex + 1, true);
									if (formClassDeclarationIndex > -1)
									{
										string formClassDeclaration = sourceLines[formClassDeclarationIndex].Trim();
										if (TextUtil.StartsWithAt(formClassDeclaration, 0, VbKeywords.Inherits, false, false, true))
										{
											string formImplementsValue;
											Comments.Split(ref formClassDeclaration, out formImplementsValue);
											string formBaseClassName, formBaseClassGenericPart;
											SplitInheritsClause(formClassDeclaration, out formBaseClassName, out formBaseClassGenericPart);

											if (formBaseClassName.Length > 0)
											{
												var formBaseClassLength = formBaseClassGenericPart.Length > 0 ? Generics.GetParameterCount(formBaseClassGenericPart) : 0;
												if (TypeHelper.IsType(formBaseClassName, "System.Windows.Forms.Form") || UserCode.Instance.InheritsFrom(formBaseClassName, formBaseClassLength, "System.Windows.Forms.Form", 0))
													IdentifierRegistry.AddForm(className, CodeContext.Instance.CurrentTypePath, fileName);
											}
										}
										else
										{
											string classNamespace = CodeContext.Instance.CurrentTypePath;
											int currentLineNumber = CodeContext.Instance.CurrentTypeLine;
											if (UserCode.Instance.TypeInheritsFrom(classNamespace, currentLineNumber, "System.Windows.Forms.Form", 0))
												IdentifierRegistry.AddForm(className, classNamespace, fileName);
										}
									}

									// Modules get no "this" variable. Classes get one typed to
									// themselves, so member lookups through "this" can resolve.
									if (vbLineLineType == LineType.ModuleHeader)
										continue;	

									UserCode.Instance.AddVariable("this", className, "private", className, className, "", "", false, false, false, false, false, false, false);
									break;
								}
							case LineType.StructureHeader:
								{
									// A structure nested in an interface is skipped the same way
									// as a class.
									if (isInterface)
									{
										int nextLineIndex = BlockScanner.SkipStructure(sourceLines, lineIndex);
										if (nextLineIndex > -1)
										{
											lineIndex = nextLineIndex;
											continue;
										}
									}
									
									var structureName = GetStructureName(vbLine);
									if (structureName.Length <= 0)
										continue;
																			
									List<string> structureAttributes;
									Dictionary<string, List<string>> genericTypeParametersConstraints;
									Generics.ParseConstraints(vbLine, out structureAttributes, out genericTypeParametersConstraints);

									// In the Types pass, structures are registered like classes
									// but with the DotNetStructType kind, without scanning partial
									// parts and without a forms check.
									if (pass == AcquisitionPass.Types)
									{
										if (App.CollectTypeNames)
											TypeNameCollector.Add(structureName);

										string structureClassInterfaceNamespace = CodeContext.Instance.GetCurrentTypeName();
										bool structureIsPrivate = accessModifier == VbKeywords.Private;

										ConversionNotes.AddTypeDeclaration(CodeContext.Instance.CurrentFile, CodeContext.Instance.CurrentNamespace, structureName, fileName, projectName, false, structureAttributes);

										bool inModule = CodeContext.Instance.InModule;
										
										if (CodeContext.Instance.CurrentNamespace.Length > 0)
											UserCode.Instance.AddNamespacedType(structureName);

										CodeContext.Instance.BeginType(structureName, structureAttributes, genericTypeParametersConstraints, TypeKind.DotNetStructType, false);
										
										string parentLocation = CodeContext.Instance.CurrentTypePath;
										TextUtil.FindWord(vbLine, VbKeywords.Partial, 0, true);
										ClassInfo currentClassInfo = UserCode.Instance.CurrentClass;
										if (currentClassInfo == null)
										{
											currentClassInfo = new ClassInfo(structureName, parentLocation, TypeKind.DotNetStructType, Generics.GetParameters(vbLine));
											UserCode.Instance.AddClass(structureName, currentClassInfo);
										}
										if (inModule && !structureIsPrivate && structureName != "new")
											UserCode.Instance.AddModuleStructure(structureName, structureClassInterfaceNamespace);
										
										if (CodeContext.Instance.CurrentNamespace.Length > 0)
											TypeRegistry.RegisterLocation(CodeContext.Instance.CurrentFile, CodeContext.Instance.CurrentNamespace + "." + structureName, "");
										else
											TypeRegistry.RegisterLocation(CodeContext.Instance.CurrentFile, structureName, "");
										break;
									}

									if (pass == AcquisitionPass.Members)
										IdentifierRegistry.Add(structureName);

									CodeContext.Instance.BeginType(structureName, structureAttributes, genericTypeParametersConstraints, TypeKind.DotNetStructType, false);
									
									if (pass != AcquisitionPass.Members)
										continue;
										
									UserCode.Instance.AddVariable("this", structureName, "private", structureName, structureName, "", "", false, false, false, false, false, false, false);
									break;
								}
							case LineType.InterfaceHeader:
								{
									// An interface nested in an interface is skipped.
									if (isInterface)
									{
										int nextLineIndex = BlockScanner.SkipInterface(sourceLines, lineIndex);
										if (nextLineIndex > -1)
										{
											lineIndex = nextLineIndex;
											continue;
										}
									}
									
									var interfaceName = GetInterfaceName(vbLine);
									if (interfaceName.Length <= 0)
										continue;
																			
									List<string> interfaceAttributes;
									Dictionary<string, List<string>> genericTypeParametersConstraints;
									Generics.ParseConstraints(vbLine, out interfaceAttributes, out genericTypeParametersConstraints);

									if (pass == AcquisitionPass.Types)
									{
										if (App.CollectTypeNames)
											TypeNameCollector.Add(interfaceName);

										// The qualified name is the current type path plus the
										// interface name. It is used for the lookup, so a
										// declaration seen before is not added twice.
										var classNamespace = CodeContext.Instance.CurrentTypePath;
										string interfaceNameSpace = (classNamespace.Length > 0 ? classNamespace + "." : "") + interfaceName;
										ConversionNotes.AddTypeDeclaration(CodeContext.Instance.CurrentFile, CodeContext.Instance.CurrentNamespace, interfaceName, fileName, projectName, false, interfaceAttributes);
										
										int interfaceAttributeCount = 0;
										if (interfaceAttributes != null)
											interfaceAttributeCount = interfaceAttributes.Count;
												
										TextUtil.FindWord(vbLine, VbKeywords.Partial, 0, true);
										ClassInfo currentClassInfo = UserCode.Instance.FindClass(interfaceNameSpace, interfaceAttributeCount);
										if (currentClassInfo == null)
										{
											currentClassInfo = new ClassInfo(interfaceName, interfaceNameSpace, TypeKind.InterfaceType, Generics.GetParameters(vbLine));
											UserCode.Instance.AddClass(interfaceName, currentClassInfo);
										}

										if (CodeContext.Instance.CurrentNamespace.Length > 0)
											UserCode.Instance.AddNamespacedType(interfaceName);
										
										if (CodeContext.Instance.CurrentNamespace.Length > 0)
											TypeRegistry.RegisterLocation(CodeContext.Instance.CurrentFile, CodeContext.Instance.CurrentNamespace + "." + interfaceName, "");
										else
											TypeRegistry.RegisterLocation(CodeContext.Instance.CurrentFile, interfaceName, "");
									}
									else if (pass == AcquisitionPass.Members)
										IdentifierRegistry.Add(interfaceName);
									
									// Unlike classes and structures, the interface scope is opened
									// here for every pass after the pass-specific work.
									CodeContext.Instance.BeginType(interfaceName, interfaceAttributes, genericTypeParametersConstraints, TypeKind.InterfaceType, false);
									
									break;
								}
							case LineType.EnumHeader:
								{
									// An enum nested in an interface is skipped.
									if (isInterface)
									{
										var nextLineIndex = BlockScanner.SkipEnum(sourceLines, lineIndex);
										if (nextLineIndex > -1)
										{
											lineIndex = nextLineIndex;
											continue;
										}
									}

									// inEnum is set before the name check, so the body of an
									// unnamed enum is still consumed up to End Enum.
									inEnum = true;
									enumClassName = GetEnumName(vbLine);

									var enumIsPrivate = accessModifier == VbKeywords.Private;
									if (enumClassName.Length <= 0)
										continue;
								
									if (pass == AcquisitionPass.Types)
									{
										if (App.CollectTypeNames)
											TypeNameCollector.Add(enumClassName);
											
										if (!enumIsPrivate)
										{
											if (CodeContext.Instance.InModule)
												UserCode.Instance.AddModuleEnum(enumClassName, CodeContext.Instance.GetCurrentTypeName());
										}
										
										var classNameSpace = CodeContext.Instance.CurrentTypePath;
										string enumNameSpace;
										if (classNameSpace.Length > 0)
											enumNameSpace = classNameSpace + "." + enumClassName;
										else
											enumNameSpace = enumClassName;

										// The Types pass creates a new EnumType ClassInfo for
										// every enum header it sees.
										ClassInfo currentClassInfo = new ClassInfo(enumClassName, enumNameSpace, TypeKind.EnumType, null);
										UserCode.Instance.AddClass(enumClassName, currentClassInfo);
										
										// Java targets get forValue, getValue, values and valueOf
										// on the enum, with parameter counts 1, 0, 0 and 1, so
										// calls to them resolve as known methods.
										if (App.TargetIsJava && currentClassInfo != null)
										{
											currentClassInfo.AddMethod("forValue", true, 1, 1, false, MemberSource.UserCode, false, false);
											currentClassInfo.AddMethod("getValue", true, 0, 0, false, MemberSource.UserCode, false, false);
											currentClassInfo.AddMethod("values", true, 0, 0, false, MemberSource.UserCode, false, false);
											currentClassInfo.AddMethod("valueOf", true, 1, 1, false, MemberSource.UserCode, false, false);
										}

										if (CodeContext.Instance.CurrentNamespace.Length > 0) // If in a namespace                        
											UserCode.Instance.AddNamespacedType(enumClassName);
										
										if (CodeContext.Instance.CurrentNamespace.Length > 0) // If in a namespace                        
											TypeRegistry.RegisterLocation(CodeContext.Instance.CurrentFile, CodeContext.Instance.CurrentNamespace + "." + enumClassName, "");
										else
											TypeRegistry.RegisterLocation(CodeContext.Instance.CurrentFile, enumClassName, "");
									
										ConversionNotes.AddTypeDeclaration(CodeContext.Instance.CurrentFile, CodeContext.Instance.CurrentNamespace, enumClassName, fileName, projectName, true, null);
										continue;
									}
									else if (pass != AcquisitionPass.Members)
										continue;

									IdentifierRegistry.Add(enumClassName);									
									break;
								}
							case LineType.CustomEvent:
							case LineType.EventDeclaration:
								{
									// Events are recorded only in the Members pass.
									if (pass != AcquisitionPass.Members)
										continue;

									// In "Event Changed(x As Integer)" the delegate is implicit
									// and named "ChangedEventHandler". In "Event Loaded As
									// EventHandler" the handler type is named explicitly and no
									// delegate is created.
									ParseEventDeclaration(vbLine, out string eventOnlyName, out string delegateName, out string handlerTypeName, out string genericArguments);
									IdentifierRegistry.Add(eventOnlyName);
									
									string currentClassName;
									
									string currentClassNameSpace = CodeContext.Instance.GetCurrentTypeName();
									if (currentClassNameSpace.Length > 0)
										currentClassName = currentClassNameSpace;
									else
										currentClassName = CodeContext.Instance.GetCurrentTypeName();
									
									string delegateLocationName;
									// An explicit handler type is converted for the target and
									// becomes the event's delegate location. Otherwise the
									// implicit delegate name is used.
									if (handlerTypeName.Length > 0)
									{
										DeclarationConverter.ConvertEventType(ref handlerTypeName);
										delegateLocationName = handlerTypeName;
									}
									else
										delegateLocationName = delegateName;
									
									// Only the implicit form registers a new handler type built
									// from the event's own parameter list.
									if (delegateName.Length > 0)
									{
										int parameterLineNumber;
										int parameterLineLength;
										List<ParameterTypeInfo> parameterClassesInfo;
										bool openBracketFollowsParens;
										ParameterParser.Parse(vbLine, false, out bool _, out parameterLineNumber, out parameterLineLength, out parameterClassesInfo, out openBracketFollowsParens);
										UserCode.Instance.AddEventHandlerType(delegateName, delegateLocationName, currentClassName, accessModifier, genericArguments, parameterLineNumber, parameterLineLength, parameterClassesInfo);
									}

									bool isPrivate = accessModifier == VbKeywords.Private;
									bool isProtected = !isPrivate && accessModifier == VbKeywords.Protected;
									UserCode.Instance.AddEvent(eventOnlyName, currentClassName, CodeContext.Instance.CurrentTypePath, delegateLocationName, genericArguments, vbLineLineType == LineType.CustomEvent, isPrivate, isProtected, true, TextUtil.FindWord(vbLine, VbKeywords.Shared, 0, true) > -1);
									break;
								}
							case LineType.FieldDeclaration:
								{
									// For targets other than C#, a field whose type after As
									// starts with '(' is not recorded.
									if (!App.TargetIsCSharp && (TextUtil.FindWord(vbLine, VbKeywords.As + " (", 0, true) > -1 || TextUtil.FindWord(vbLine, VbKeywords.As + "(", 0, true) > -1))
										continue;

									if (pass == AcquisitionPass.Types)
									{
										// In the Types pass only Shared fields are added to the
										// class. SplitFirst takes off the first declarator and the
										// loop continues with the rest until nothing is left.
										if (TextUtil.FindWord(vbLine, VbKeywords.Shared, 0, true) > -1)
										{
											string latestCode = vbLine;
											do
											{
												string remainingCode;
												DeclarationSplitter.SplitFirst(accessModifier, ref latestCode, out remainingCode);

												var currentClassInfo = UserCode.Instance.CurrentClass;
												if (currentClassInfo != null)
												{
													// Each field records whether its type is a reference
													// type, based on HasReferenceType.
													bool hasReferenceType = HasReferenceType(latestCode);
													currentClassInfo.AddField(GetFieldName(latestCode), hasReferenceType, MemberSource.UserCode, accessModifier == VbKeywords.Private);
												}
												latestCode = remainingCode;
												if (App.Cancelled) return;
											}
											while (latestCode.Length > 0);
										}
									}
									else if (pass == AcquisitionPass.Members)
									{
										// Shared and Const field names go into IdentifierRegistry
										// so later code can recognize unqualified references to
										// them.
										if (TextUtil.FindWord(vbLine, VbKeywords.Shared, 0, true) > -1 || TextUtil.FindWord(vbLine, VbKeywords.Const, 0, true) > -1)
										{
											string latestCode = vbLine;
											do
											{
												string latestCodeLeft;
												DeclarationSplitter.SplitFirst(accessModifier, ref latestCode, out latestCodeLeft);

												IdentifierRegistry.Add(GetFieldName(latestCode));
												latestCode = latestCodeLeft;
												if (App.Cancelled) return;
											}
											while (latestCode.Length > 0);
										}
									}
									
									if (pass == AcquisitionPass.Members)
									{
										bool isStructure = CodeContext.Instance.CurrentTypeKind == TypeKind.DotNetStructType;
										
										bool fieldsArePrivate = accessModifier == VbKeywords.Private;
										string latestCode0 = vbLine;

										// Every declarator is converted through
										// DeclarationConverter. Module fields that are not private
										// are also registered, with their converted text and
										// default value, for access from other files.
										do
										{
											string latestCode0_left;
											DeclarationSplitter.SplitFirst(accessModifier, ref latestCode0, out latestCode0_left);
											string currentClassNamespace = CodeContext.Instance.GetCurrentTypeName();
											bool inModule = CodeContext.Instance.InModule;

											string defaultValue;
											DeclarationConverter.ConvertField(accessModifier, ref latestCode0, null, isStructure, inModule, out string declarationLines, currentClassNamespace, true, sourceLines, lineIndex, multiLineDeclaration, out defaultValue);																															
											
											if (inModule && !fieldsArePrivate && declarationLines.Length > 0)
												UserCode.Instance.AddModuleField(declarationLines, currentClassNamespace, defaultValue);

											latestCode0 = latestCode0_left;
											if (App.Cancelled) return;
										}
										while (latestCode0.Length > 0);
									}

									// If the declaration continues on the next line, the following
									// lines are treated as member body until the construct closes.
									BlockScanner.TrackMultiLineConstructs(vbLine, ref commentTagStack, out bool continuesOnNextLine);
									if (continuesOnNextLine)
									{
										insideMember = true;
										multiLineDeclaration = true;
									}

									continue;
								}
							case LineType.ImportsStatement:
								{
									// Imports lines fill the three API declaration maps that are
									// applied to later lines.
									DeclarationConverter.ConvertImports(ref vbLine, out bool vbLineHasImportListName, out string importListName, usingApiDeclarations, declareStatements, declareApiDeclarations, out string containerApiDeclarationName, out bool containerApiDeclarationIsInList, out string vbLineApiDeclarationContentLine);
									continue;
								}
							case LineType.NamespaceStatement:
								{
									var namespaceName = GetNamespaceName(vbLine);
									// "Namespace Global.Data" closes the root namespace and opens
									// "Data" at the top level. Bare "Namespace Global" closes it
									// and opens nothing.
									if (StringExt.StartsWithText(namespaceName, "Global.") || namespaceName == "Global")
									{
										globalFound = true;
										if (ProjectSettings.Instance.RootNamespace.Length > 0)
											CodeContext.Instance.EndNamespace();
										
										if (StringExt.StartsWithText(namespaceName, "Global."))
											namespaceName = namespaceName.Substring("Global.".Length);
										else if (namespaceName == "Global")
											continue;
									}
									
									CodeContext.Instance.BeginNamespace(namespaceName);
									break;
								}
							// Any other line seen at type level switches on member-body mode.
							// Following lines are then skipped until a block end clears it.
							default:
								insideMember = true;
								break;
						}
					}
				}
				catch (Exception)
				{
					// An exception while handling one line drops only that line.
					continue;
				}
			}
		}
		finally
		{
			// Runs on normal completion, on cancellation and on exceptions, so the converting flag
			// is never left set.
			App.SetConverting(false);
			if (enableTiming)
				Timing.Record(fileName, Environment.TickCount - start, "ASD");
		}
	}
	
	/// <summary>
	/// Names of methods every object offers publicly. They are added to method tables and can be
	/// tested with IsCommonPublicMethod.
	/// </summary>
	private static readonly HashSet<string> CommonPublicMethods = new HashSet<string> {"GetEnumerator", "GetHashCode", "MemberwiseClone", "GetType", "GetTypeCode", "ToString", "ToList"};
			
	/// <summary>
	/// Adds a signature for each name in CommonProtectedMethods. When the name is already a key,
	/// the signature is appended to its list, so existing overloads are kept.
	/// </summary>
	public static void AddCommonProtectedMethods(Dictionary<string, List<MethodSignature>> methods)
	{
		foreach (string key in CommonProtectedMethods)
		{
            if (methods.TryGetValue(key, out List<MethodSignature> duplicateMethods))
				duplicateMethods.Add(new MethodSignature(key, false, "", 0, false, false, false));
			else
				methods.Add(key, new List<MethodSignature>() { new MethodSignature(key, false, "", 0, false, false, false) });
		}
	}
	
	/// <summary>
	/// These static sets are used only inside methods, so their position after the methods that
	/// read them does not matter for initialization.
	/// </summary>
	private static readonly HashSet<string> CommonProtectedMethods = new HashSet<string> { "Clear", "Finalize"};
			
	/// <summary>
	/// Adds a signature for each common public method. ToString and ToList get a different flag in
	/// the constructor and are marked as functions. An existing entry is extended rather than
	/// replaced.
	/// </summary>
	public static void AddCommonPublicMethods(Dictionary<string, List<MethodSignature>> methods)
	{	
		foreach (string key in CommonPublicMethods)
		{
			MethodSignature methodInfo;
			if (key == "ToString" || key == "ToList")
			{
				methodInfo = new MethodSignature(key, true, "", 0, false, true, false);
				methodInfo.MarkAsFunction();
			}
			else
				methodInfo = new MethodSignature(key, true, "", 0, false, false, false);
            if (methods.TryGetValue(key, out List<MethodSignature> duplicateMethods))
				duplicateMethods.Add(methodInfo);
			else
				methods.Add(key, new List<MethodSignature>() { methodInfo });
		}
	}

	/// <summary>
	/// The comparison ignores case, so "collection" and "VB6.COLLECTION" both match.
	/// </summary>
	private static readonly HashSet<string> VbCollectionNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Collection", "VisualBasic.Collection", "VB6.Collection" };

	public static bool IsCommonProtectedMethod(string methodName)
	{
		return CommonProtectedMethods.Contains(methodName);
	}

	public static bool IsCommonPublicMethod(string methodName)
	{
		return CommonPublicMethods.Contains(methodName);
	}

	/// <summary>
	/// Gets a field's name from one declarator by cutting at whichever of As or '=' comes first. If
	/// what remains ends with ')', it is an array bound and the name is the word before the
	/// matching '('. For "buffer(10) As Byte" the cut gives "buffer(10)", and the name is "buffer".
	/// </summary>
	public static string GetFieldName(string declaration)
	{
		int indexRegEx = TextUtil.FindWord(declaration, VbKeywords.As, 0, true);
		string sDefaultValueOmitted;
		int defaultValueIndex = TextUtil.Find(declaration, '=', 0);
		if (indexRegEx > -1 && (defaultValueIndex == -1 || indexRegEx < defaultValueIndex))
			sDefaultValueOmitted = declaration.Substring(0, indexRegEx).TrimEnd();
		else if (defaultValueIndex > -1)
			sDefaultValueOmitted = declaration.Substring(0, defaultValueIndex).TrimEnd();
		else
			sDefaultValueOmitted = declaration;

		if (StringExt.EndsWithChar(sDefaultValueOmitted, ')'))
		{
			int rParen = Brackets.FindOpeningBefore(sDefaultValueOmitted, sDefaultValueOmitted.Length - 1);
			if (rParen > -1)
				return Identifier.WordBefore(sDefaultValueOmitted, rParen - 1);
			return "";
		}
		return Identifier.WordBefore(sDefaultValueOmitted, -1);
	}

    /// <summary>
    /// A line is an attribute line when it begins with '&lt;' but not "&lt;%" or "&lt;/", which
    /// open markup rather than attributes.
    /// </summary>
    public static bool IsAttributeLine(string line)
    {
        return line.IndexOf('<') > -1 && TextUtil.StartsWithAt(line, 0, '<', true) && !TextUtil.StartsWithAt(line, 0, "<%", true, true, true) && !TextUtil.StartsWithAt(line, 0, "</", true, true, true);
    }

    public static bool HasOutAttribute(string attributeBlock)
    {
        if (attributeBlock.Length == 0)
            return false;

        // The attribute block's contents are split on commas and each attribute is tested, so
        // "<In(), Out()>" is found by its second entry.
        foreach (string attrib in TextUtil.Split(Brackets.GetAttributeContents(attributeBlock, 0), ',', false))
        {
            if (IsOutAttribute(attrib.Trim()))
                return true;
        }
        return false;
    }

    public static bool IsOutAttribute(string attribute)
    {
        if (App.TargetIsCpp)
            attribute = attribute.Replace("::", ".");

        attribute = TextUtil.ReplaceWord(attribute, "OutAttribute", "Out", false, false, false);
        if (StringExt.EndsWithText(attribute, "()")) 
            attribute = attribute.Substring(0, attribute.Length - "()".Length);
        attribute = attribute.Replace("@Out", "Out");

        return TextUtil.EqualsIgnoreCase(attribute, "Out") || TextUtil.EqualsIgnoreCase(attribute, "InteropServices.Out") || TextUtil.EqualsIgnoreCase(attribute, "Runtime.InteropServices.Out") || TextUtil.EqualsIgnoreCase(attribute, "System.Runtime.InteropServices.Out");
    }

    /// <summary>
    /// Same scan as HasOutAttribute, but looks for Extension.
    /// </summary>
    public static bool HasExtensionAttribute(string attributeBlock)
    {
        if (attributeBlock.Length == 0)
            return false;

        foreach (string attrib in TextUtil.Split(Brackets.GetAttributeContents(attributeBlock, 0), ',', false))
        {
            if (IsExtensionAttribute(attrib.Trim()))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same normalization as IsOutAttribute.
    /// "System.Runtime.CompilerServices.ExtensionAttribute" becomes
    /// "System.Runtime.CompilerServices.Extension" and matches.
    /// </summary>
    public static bool IsExtensionAttribute(string attribute)
    {
        if (App.TargetIsCpp)
            attribute = attribute.Replace("::", ".");

        attribute = TextUtil.ReplaceWord(attribute, "ExtensionAttribute", "Extension", false, false, false);
        if (StringExt.EndsWithText(attribute, "()")) 
            attribute = attribute.Substring(0, attribute.Length - "()".Length);

        return TextUtil.EqualsIgnoreCase(attribute, "Extension") || TextUtil.EqualsIgnoreCase(attribute, "CompilerServices.Extension") || TextUtil.EqualsIgnoreCase(attribute, "Runtime.CompilerServices.Extension") || TextUtil.EqualsIgnoreCase(attribute, "System.Runtime.CompilerServices.Extension");
    }

    /// <summary>
    /// A local declaration starts with Dim, Static or Const once leading whitespace is removed.
    /// </summary>
    public static bool IsLocalDeclaration(string line)
    {
        string sLeft = line.TrimStart();
        return TextUtil.StartsWithAt(sLeft, 0, VbKeywords.Dim, false, false, true) || TextUtil.StartsWithAt(sLeft, 0, VbKeywords.Static, false, false, true) || TextUtil.StartsWithAt(sLeft, 0, VbKeywords.Const, false, false, true);
    }

	/// <summary>
	/// Returns the first category whose test matches, so order matters. MustOverride wins over
	/// MethodHeader, Declare over MethodHeader, and an auto property over MethodHeader. Inside an
	/// interface, the MustOverride, Declare, auto-property, custom-event, field, Imports and
	/// Namespace tests are skipped, so "Property X As Integer" there becomes MethodHeader. A line
	/// with an access modifier that no earlier test matched becomes FieldDeclaration.
	/// </summary>
	public static LineType GetLineType(string line, string accessModifier, List<string> sourceLines, int lineIndex, bool isInterface)
	{
		if (!isInterface && IsMustOverride(line))
			return LineType.AbstractMethodHeader;
	
		if (IsDelegateDeclaration(line))
			return LineType.DelegateDeclaration;
				
        if (!isInterface && IsDeclareStatement(line))
            return LineType.OlderStyleAPIDeclaration;

        if (!isInterface && IsAutomaticProperty(line, sourceLines, lineIndex))
            return LineType.AutomaticProperty;

        if (IsMethodHeader(line))
            return LineType.MethodHeader;
		
		if (IsClassHeader(line))
			return LineType.ClassHeader;

		if (IsModuleHeader(line))
			return LineType.ModuleHeader;

		if (IsStructureHeader(line))
			return LineType.StructureHeader;

		if (IsInterfaceHeader(line))
			return LineType.InterfaceHeader;

		if (IsEnumHeader(line))
			return LineType.EnumHeader;
				
		if (!isInterface && IsCustomEvent(line))
			return LineType.CustomEvent;
				
		if (IsEventDeclaration(line))
			return LineType.EventDeclaration;

        if (!isInterface)
        {
            if (accessModifier.Length > 0)
                return LineType.FieldDeclaration;
			
			if (TextUtil.StartsWithAt(line, 0, VbKeywords.Imports, true, false, true))
				return LineType.ImportsStatement;
			
			if (TextUtil.StartsWithAt(line, 0, VbKeywords.Namespace, true, false, true))
				return LineType.NamespaceStatement;
		}

		return LineType.Other;
	}

	/// <summary>
	/// Scans a member body from startIndex for a use of methodName that is neither a call nor an
	/// index. It stops at the body's end, at the first such use, or at End Get for a property. A
	/// use of the name counts as delegate usage unless it is an assignment that sits just before
	/// the member's end or before an Exit line.
	/// </summary>
	public static bool IsUsedAsDelegate(List<string> sourceLines, string methodName, int startIndex, bool isProperty)
	{
		bool foundDelegateUsage = false;
		bool errorMethodFound = false;
		Stack<string> commentTagStack = null;

		bool isStandardOperator = Keywords.IsOperatorMethod(methodName);
		
		for (int progressedLineIndex = startIndex; progressedLineIndex < sourceLines.Count; progressedLineIndex++)
		{
			string line = sourceLines[progressedLineIndex].Trim();
			if (line.Length == 0 || StringExt.StartsWithText(line, Comments.Marker))
				continue;

			string comment;
			Comments.Split(ref line, out comment);

			if (BlockScanner.IsBlockEnd(line, commentTagStack != null))
				break;

			bool blankLine;
			BlockScanner.TrackMultiLineConstructs(line, ref commentTagStack, out blankLine);
			// For a property, a Set line starts a stretch that is ignored until the next line
			// starting with Get. End Get stops the scan, so only getter lines are examined.
			if (isProperty)
			{
                if (errorMethodFound)
				{
					if (!TextUtil.StartsWithAt(line, 0, VbKeywords.Get, false, false, true))
						continue;
					
					errorMethodFound = false;
					continue;
				}
				else if (TextUtil.StartsWithAt(line, 0, VbKeywords.Set, false, false, true))
				{
					errorMethodFound = true;
					continue;
				}
				else if (TextUtil.StartsWithAt(line, 0, VbKeywords.EndGet, false, false, true))
					break;
			}	

			if (IsNameReferenced(line, methodName, isStandardOperator))
			{
				int nextLineIndex = ParseHelper.NextCodeLine(sourceLines, progressedLineIndex + 1, true);
				if (nextLineIndex == -1)
					break;
			                        
				var nextLine = sourceLines[nextLineIndex].Trim();
				// In "F = 5" followed by "End Function" the name is assigned as the return value,
				// which settles the answer: not a delegate.
				if (BlockScanner.IsBlockEnd(nextLine, commentTagStack != null) || isProperty && TextUtil.StartsWithAt(nextLine, 0, VbKeywords.EndGet, false, false, true))
				{
					if (IsAssignedTo(line, methodName))
					{
						foundDelegateUsage = false;
						break;
					}
				}
				// Before Exit Function, Exit Property, Exit Operator or "return name", an
				// assignment to the name is a return value and the scan goes on. Any other use
				// ends the scan as delegate usage.
				if (TextUtil.StartsWithAt(nextLine, 0, VbKeywords.ExitFunction, false, false, true) || TextUtil.StartsWithAt(nextLine, 0, VbKeywords.ExitProperty, false, false, true) || TextUtil.StartsWithAt(nextLine, 0, VbKeywords.ExitOperator, false, false, true) || TextUtil.EqualsIgnoreCase(nextLine, "return " + methodName))
				{
					if (IsAssignedTo(line, methodName))
						continue;

					foundDelegateUsage = true;
					break;
				}
				else
				{
					foundDelegateUsage = true;
					break;
				}
			}
		}
		return foundDelegateUsage;
	}

	/// <summary>
	/// A Property line counts as automatic unless its next code line begins an accessor block. A
	/// bare "Get", a line ending in Get, a Get line with an access modifier, or any line containing
	/// Set all mean the property has explicit accessors. With no following code line, the property
	/// is taken as automatic.
	/// </summary>
	public static bool IsAutomaticProperty(string line, List<string> sourceLines, int lineIndex)
	{
		if (TextUtil.FindWord(line, VbKeywords.Property, 0, true) > -1 && TextUtil.FindWord(line, VbKeywords.Property + " " + VbKeywords.As, 0, true) == -1)
		{
			int nextLineIndex = ParseHelper.NextCodeLine(sourceLines, lineIndex + 1, true);
			if (nextLineIndex > -1)
			{
				string nextLine = sourceLines[nextLineIndex].Trim();

				string comment;
				Comments.Split(ref nextLine, out comment);

				if (TextUtil.FindWord(nextLine, VbKeywords.Get, 0, true) > -1)
				{
					if (nextLine == VbKeywords.Get || TextUtil.EndsWithAt(nextLine, -1, VbKeywords.Get, false, false, true))
						return false;

					if (GetAccessModifier(nextLine).Length > 0)
						return false;
					
					return true;
				}
				else if (TextUtil.FindWord(nextLine, VbKeywords.Set, 0, true) > -1)
					return false;
				
				return true;
			}
			else
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Maps a VB type to its System.Convert method name, for example Int to
	/// "System.Convert.ToInt32". Types without a mapping give "". C++ gets "::" separators, so the
	/// example becomes "System::Convert::ToInt32".
	/// </summary>
	public static string GetConvertMethod(VbType vbType)
	{
        string line;
		switch (vbType)
        {
			case VbType.Boolean:
				line = "System.Convert.ToBoolean";
				break;
			case VbType.String:
				line = "System.Convert.ToString";
				break;
			case VbType.Char:
				line = "System.Convert.ToChar";
				break;
			case VbType.Date:
				line = "System.Convert.ToDateTime";
				break;
			case VbType.Decimal:
				line = "System.Convert.ToDecimal";
				break;
			case VbType.Double:
				line = "System.Convert.ToDouble";
				break;
			case VbType.Float:
				line = "System.Convert.ToSingle";
				break;
			case VbType.Long:
				line = "System.Convert.ToInt64";
				break;
			case VbType.Int:
				line = "System.Convert.ToInt32";
				break;
			case VbType.Short:
				line = "System.Convert.ToInt16";
				break;
			case VbType.Byte:
				line = "System.Convert.ToByte";
				break;
			case VbType.SByte:
				line = "System.Convert.ToSByte";
				break;
			case VbType.UnsignedLong:
				line = "System.Convert.ToUInt64";
				break;
			case VbType.UnsignedInt:
				line = "System.Convert.ToUInt32";
				break;
			case VbType.UnsignedShort:
				line = "System.Convert.ToUInt16";
				break;
            default:
                line = "";
                break;
		}

        if (App.TargetIsCpp)
            return line.Replace(".", "::");

        return line;
    }
	
	/// <summary>
	/// Resolves the type name to a VbType and uses the mapping above.
	/// </summary>
	public static string GetConvertMethod(string typeName)
	{
		return GetConvertMethod(TypeHelper.GetVbType(typeName));
	}

    /// <summary>
    /// Maps a VB conversion function to a Parse method on a VB-named type, for example "CInt" to
    /// "Integer.Parse". CStr and unknown names give "". Only CDate is fully qualified for C#.
    /// </summary>
    public static string GetParseMethod(string vbFunction)
    {
        switch (vbFunction)
        {
			case "CBool":
				return "Boolean.Parse";
			case "CChar":
                return "Char.Parse";
            case "CDate":
                if (App.TargetIsCSharp)
                    return "System.DateTime.Parse";

                return "DateTime.Parse";
			case "CDec":
				return "Decimal.Parse";
			case "CDbl":
				return "Double.Parse";
			case "CSng":
				return "Single.Parse";
			case "CByte":
				return "Byte.Parse";
			case "CSByte":
				return "SByte.Parse";
			case "CInt":
				return "Integer.Parse";
			case "CLng":
				return "Long.Parse";
			case "CShort":
				return "Short.Parse";
			case "CUInt":
				return "UInteger.Parse";
			case "CULng":
				return "ULong.Parse";
			case "CUShort":
				return "UShort.Parse";
            default:
                return "";
        }
    }


    /// <summary>
    /// Like GetParseMethod but maps to System.Convert methods, and CStr is included as
    /// "System.Convert.ToString".
    /// </summary>
    public static string GetConvertMethodForVbFunction(string vbFunction)
    {
        switch (vbFunction)
        {
			case "CBool":
				return "System.Convert.ToBoolean";
			case "CStr":
				return "System.Convert.ToString";
			case "CChar":
				return "System.Convert.ToChar";
			case "CDate":
				return "System.Convert.ToDateTime";
			case "CDec":
				return "System.Convert.ToDecimal";
			case "CDbl":
				return "System.Convert.ToDouble";
			case "CSng":
				return "System.Convert.ToSingle";
			case "CByte":
				return "System.Convert.ToByte";
			case "CSByte":
				return "System.Convert.ToSByte";
			case "CInt":
				return "System.Convert.ToInt32";
			case "CLng":
				return "System.Convert.ToInt64";
			case "CShort":
				return "System.Convert.ToInt16";
			case "CUInt":
				return "System.Convert.ToUInt32";
			case "CULng":
				return "System.Convert.ToUInt64";
			case "CUShort":
				return "System.Convert.ToUInt16";
            default:
                return "";
        }
    }

    public static string GetCastForConvertMethod(string convertMethod)
	{
		switch (convertMethod)
        {
			case "ToByte":
				return "(byte)";
			case "ToInt32":
				return "(int)";
			case "ToInt64":
				return "(long)";
			case "ToSByte":
                if (App.TargetIsJava)
					return "(byte)";
				
                return "(sbyte)";
			case "ToInt16":
				return "(short)";
			case "ToUInt32":
                if (App.TargetIsJava)
					return "(int)";
				
                return "(uint)";
			case "ToUInt64":
                if (App.TargetIsJava)
					return "(long)";
				
                return "(ulong)";
			case "ToUInt16":
                if (App.TargetIsJava)
					return "(short)";

                return "(ushort)";
            default:
                return "";
        }
    }
	
	/// <summary>
	/// Keeps only the square brackets, and the commas outside round brackets, from a declaration.
	/// "Integer[,]" gives "[,]", and "Map(Of A, B)[]" gives "[]" because the comma inside
	/// parentheses is removed. Walking from the end lets characters be removed without shifting
	/// positions not yet visited.
	/// </summary>
	public static string GetArrayBrackets(string declaration)
	{
		string declarationLine = declaration;
		for (int charIndex = declarationLine.Length - 1; charIndex > -1; charIndex--)
		{
			if (declarationLine[charIndex] == '[' || declarationLine[charIndex] == ']')
				continue;
			
			if (declarationLine[charIndex] == ',' && !Brackets.IsInside(declarationLine, charIndex, BracketKind.Round))
				continue;

			declarationLine = declarationLine.Remove(charIndex, 1);
		}
		return declarationLine;
	}
	
	/// <summary>
	/// Returns the parenthesized group that ends just before the first As, brackets included. "Dim
	/// grid(3, 4) As Integer" gives "(3, 4)". When the first As is not preceded by ')', for example
	/// inside a parameter list, the result is "".
	/// </summary>
	public static string GetParenthesesBeforeAs(string line)
	{
		int temp = TextUtil.FindWord(line, VbKeywords.As, 0, true);
		if (temp > 0 && TextUtil.PreviousNonSpaceChar(line, temp - 1) == ')')
		{
			int closingParenIndex = line.LastIndexOf(')', temp - 1);
			int openingParenIndex = Brackets.FindOpeningBefore(line, closingParenIndex);
			return line.Substring(openingParenIndex, 1 + closingParenIndex - openingParenIndex);
		}
		return "";
	}
	
	/// <summary>
	/// Reports which of Dim, Static or Const starts the line, testing them in that order. At most
	/// one flag is set, and keyword is "" when none matches.
	/// </summary>
	public static void GetLocalDeclarationKeyword(string line, out string keyword, out bool isDim, out bool isStatic, out bool isConst)
	{
		isDim = TextUtil.StartsWithAt(line, 0, VbKeywords.Dim, true, false, true);
        isStatic = false;
        isConst = false;
		if (isDim)
		{
            keyword = VbKeywords.Dim;
            return;
		}
		
		isStatic = TextUtil.StartsWithAt(line, 0, VbKeywords.Static, true, false, true);
		if (isStatic)
		{
            keyword = VbKeywords.Static;
            return;
		}
		
		isConst = TextUtil.StartsWithAt(line, 0, VbKeywords.Const, true, false, true);
		if (isConst)
        {
            keyword = VbKeywords.Const;
            return;
        }

        keyword = "";
    }
    
	/// <summary>
	/// True when the Select expression parses as a type whose values cannot be switch labels:
	/// Double, Float and Date for every target, and String for C++. A Nullable(Of T) is judged by
	/// T.
	/// </summary>
	private static bool IsUnswitchableType(string expression)
	{
        if (TypeHelper.TryParseType(expression, out string parameterDataType, out string genericPart, out string _, false, false))
        {
            string baseVBType;
            if (genericPart.Length > 0 && TypeHelper.IsNullable(parameterDataType))
                baseVBType = Brackets.GetContents(genericPart, 0);
            else
                baseVBType = parameterDataType;

            VbType argumentVBType = TypeHelper.GetVbType(baseVBType);
            switch (argumentVBType)
            {
				case VbType.Double:
				case VbType.Float:
				case VbType.Date:
                    return true;

				case VbType.String:
					if (App.TargetIsCpp)
						return true;

                    break;
            }
        }
		
		return false;
	}

	/// <summary>
	/// Decides how a Select Case can be emitted. cannotUseSwitch is set when the selector type or
	/// any case element rules out a switch. duplicateLocalNames is set when locals declared in
	/// different cases would collide in one switch scope. When the selector is String or Object
	/// typed and every case is a numeric literal, selectExpression is wrapped in
	/// System.Convert.ToInt32(...) once the matching End Select is reached.
	/// </summary>
	public static void AnalyzeSelectCase(string line, List<string> sourceLines, int lineIndex, out string selectExpression, out bool cannotUseSwitch, out bool duplicateLocalNames)
	{
		cannotUseSwitch = false;
		duplicateLocalNames = false;

        int tempIndex = TextUtil.FindWord(line, VbKeywords.SelectCase, 0, true);
		selectExpression = line.Substring(tempIndex + VbKeywords.SelectCase.Length).Trim();

        // The selector is parenthesized when needed, so argument below is always the bare inner
        // expression.
        if (ParseHelper.NeedsParentheses(selectExpression))
            selectExpression = "(" + selectExpression + ")";

        string argument;
		if (StringExt.StartsWithChar(selectExpression, '('))
			argument = Brackets.GetContents(selectExpression, 0);
		else
			argument = selectExpression;

		if (IsUnswitchableType(argument))
		{
			cannotUseSwitch = true;
			return;
		}

		// Stays true only while every case seen fits an integer switch. Case Else as the first
		// case, a non-numeric literal, or any element that forces a non-switch form clears it.
		bool youDontNeedToCastIfZero = true;

		VbType typeCode = TypeHelper.GetExpressionVbType(argument);
		bool isSelectExpression = typeCode == VbType.String || typeCode == VbType.Object;
		
		List<string> declaredLocalNames = null;
		// Nested Select blocks are counted, so only case lines of the outer block are examined and
		// only its own End Select ends the scan.
		int nestedSelect = 1;
		int caseIndex = 0;
		for (int currentLineIndex = lineIndex + 1; currentLineIndex < sourceLines.Count; currentLineIndex++)
		{
			string currentLine = sourceLines[currentLineIndex].Trim();
			if (currentLine.Length == 0 || StringExt.StartsWithText(currentLine, Comments.Marker))
				continue;

            if (TextUtil.StartsWithAt(currentLine, 0, VbKeywords.EndSelect, false, false, true))
			{
				nestedSelect--;
				if (nestedSelect == 0)
				{
					// Select Case obj with "Case 1" and "Case 2" ends as
					// "System.Convert.ToInt32(obj)". Without a matching End Select the expression
					// is left unchanged.
					if (isSelectExpression && youDontNeedToCastIfZero && !cannotUseSwitch)
						selectExpression = "System.Convert.ToInt32(" + ParseHelper.RemoveOuterParentheses(selectExpression) + ")";

					return;
				}
			}
			else if (TextUtil.StartsWithAt(currentLine, 0, "Select", false, false, true))
				nestedSelect++;
			else if (nestedSelect <= 1)
			{
				if (TextUtil.StartsWithAt(currentLine, 0, VbKeywords.Case, false, false, true))
				{
					if (TextUtil.StartsWithAt(currentLine, 0, VbKeywords.CaseElse, false, false, true))
					{
						if (caseIndex == 0)
							youDontNeedToCastIfZero = false;
					}
					else
					{
						caseIndex++;
						UserCode.Instance.Preprocess(ref currentLine, true);
						LibraryCode.Instance.Preprocess(ref currentLine, true);
						// A single "Case Is = 5" is rewritten to "Case 5". The two replacements
						// cover the forms with and without a space after '='.
						if (currentLine.IndexOf('=') > -1 && StringExt.StartsWithText(currentLine, VbKeywords.Case + " " + VbKeywords.Is + " =") && currentLine.IndexOf(',') == -1)
						{
							currentLine = TextUtil.ReplaceWord(currentLine, " " + VbKeywords.Is + " = ", " ", false, false, true);
							currentLine = TextUtil.ReplaceWord(currentLine, " " + VbKeywords.Is + " =", " ", false, false, true);
						}

						if (!cannotUseSwitch)
						{
							string comment;
							Comments.Split(ref currentLine, out comment);
											
							int caseStartIndex = TextUtil.FindWord(currentLine, VbKeywords.Case, 0, true);
							foreach (string currentCase in TextUtil.Split(ParseHelper.RemoveOuterParentheses(currentLine.Substring(caseStartIndex + VbKeywords.Case.Length).Trim()), ',', true))
							{
								string caseElement = currentCase.Trim();
								// Java only stops examining elements on a complex case, while C++
								// also gives up the switch entirely.
								if (App.TargetIsJava)
								{
									if (TextUtil.IsComplexCaseExpression(caseElement))
									{
										youDontNeedToCastIfZero = false;
										break;
									}
								}
								else if (App.TargetIsCpp && TextUtil.IsComplexCaseExpression(caseElement))
								{
									cannotUseSwitch = true;
									youDontNeedToCastIfZero = false;
									break;
								}

								if (ParseHelper.IsLiteral(caseElement))
								{
									if (isSelectExpression && !Literals.IsNumeric(caseElement))
										youDontNeedToCastIfZero = false;
								}
								else if (Identifier.IsValid(caseElement))
								{
									// A name that does not parse as a type is accepted and the
									// next element is examined. A name that does parse as a type,
									// or any other expression, forces the non-switch form.
									if (!TypeHelper.TryParseType(caseElement, out string _, out string _, out string _, false, false))
										continue;

									cannotUseSwitch = true;
									youDontNeedToCastIfZero = false;
									break;
								}
								else
								{
									cannotUseSwitch = true;
									youDontNeedToCastIfZero = false;
									break;
								}
							}
						}
					}
				}
				else if (!duplicateLocalNames && TextUtil.StartsWithAt(currentLine, 0, VbKeywords.Dim, false, false, true))
				{
					// Switch sections share one scope in C# and Java, so the same Dim name in two
					// cases sets the flag. For C++ any Dim inside a case sets it. Checking stops
					// once the flag is set.
					if (App.TargetIsCSharp || App.TargetIsJava)
	                {
	                    int dimIndex = TextUtil.Find(currentLine, VbKeywords.Dim, 0, false, true);
	                    var localName = Identifier.NextWord(currentLine, dimIndex + VbKeywords.Dim.Length);
	                    if (declaredLocalNames == null)
	                        declaredLocalNames = new List<string>();

	                    if (declaredLocalNames.Contains(localName))
	                        duplicateLocalNames = true;
	                    else
							declaredLocalNames.Add(localName);
					}
	                else if (App.TargetIsCpp)
						duplicateLocalNames = true;
				}
			}
		}
	}

    /// <summary>
    /// Both ".Init" and "Page_Init" must occur somewhere on the line.
    /// </summary>
    public static bool IsPageInitHandler(string line)
    {
        return TextUtil.Find(line, ".Init", 0, false, false) > -1 && TextUtil.Find(line, "Page_Init", 0, false, false) > -1;
    }

	/// <summary>
	/// Each header test that follows looks for its keyword followed by a space as a whole word
	/// anywhere on the line. "Public Class Shape" matches, while a trimmed "End Class" does not,
	/// because nothing follows the keyword.
	/// </summary>
	public static bool IsClassHeader(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Class + " ", 0, true) > -1)
			return true;

		return false;
	}
	
	public static bool IsModuleHeader(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Module + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsStructureHeader(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Structure + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsEnumHeader(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Enum + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsInterfaceHeader(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Interface + " ", 0, true) > -1)
			return true;

		return false;
	}
	
	public static bool IsDefaultMember(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Default + " ", 0, true) > -1)
			return true;

		return false;
	}
	
	public static bool IsPropertyDeclaration(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Property + " ", 0, true) > -1)
			return true;

		return false;
	}
	
	public static bool IsFunction(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Function + " ", 0, true) > -1)
			return true;

		return false;
	}
	
	public static bool IsEventDeclaration(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Event + " ", 0, true) > -1)
			return true;

		return false;
	}
	
	public static bool IsCustomEvent(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Custom + " ", 0, true) > -1)
			return true;

		return false;
	}
	
	public static bool IsOperatorDeclaration(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Operator + " ", 0, true) > -1)
			return true;

		return false;
	}

	private static bool IsMustOverride(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.MustOverride + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsDelegateDeclaration(string line)
	{
		if (TextUtil.FindWord(line, VbKeywords.Delegate + " ", 0, true) > -1)
			return true;

		return false;
	}
	
	/// <summary>
	/// The name is the word starting one character past the keyword, which assumes one space after
	/// it. "Public Structure Point" gives "Point".
	/// </summary>
	public static string GetStructureName(string line)
	{
		int temp = TextUtil.FindWord(line, VbKeywords.Structure, 0, true) + VbKeywords.Structure.Length + 1;
		return Identifier.WordAt(line, temp);
	}
	
	public static string GetInterfaceName(string line)
	{
		int temp = TextUtil.FindWord(line, VbKeywords.Interface, 0, true) + VbKeywords.Interface.Length + 1;
		return Identifier.WordAt(line, temp);
	}
	
	/// <summary>
	/// Finds where the member name ends, then returns the word before that position. A leading
	/// attribute block is removed first. The end is the first '(' or As, whichever comes first.
	/// With no As, a '=' before the '(' counts. Without parentheses the As, " Handles", "
	/// Implements", '=' or end of line is used. "Public Sub Run(x As Integer)" gives "Run". "Public
	/// Event Changed" gives "Changed".
	/// </summary>
	public static string GetMemberName(string line)
    {
        int temp;
        if (TextUtil.StartsWithAt(line, 0, '<', true))
        {
            int lbracket = line.IndexOf('<');
            int rbracket = Brackets.FindClosingAngle(line, lbracket);
            if (rbracket > -1)
                line = line.Substring(rbracket + 1);
        }

		int startIndex = TextUtil.FindWord(line, VbKeywords.As, 0, true);

		int parenStartIndex = line.IndexOf('(');
		
		if (parenStartIndex > -1)
		{
			// When '>' comes right before the first '(', the name is followed by an angle-bracket
			// generic list and ends at the matching '<'. If no match is found, the result is "".
			if (TextUtil.PreviousNonSpaceChar(line, parenStartIndex - 1) == '>')
			{
				int genericIndexEnd = line.LastIndexOf('>', parenStartIndex);
				temp = Brackets.FindOpeningAngle(line, genericIndexEnd);
				if (temp == -1)
					return "";
			}
			else if (startIndex > -1)
            {
				if (parenStartIndex < startIndex)
					temp = parenStartIndex;
                else
					temp = startIndex;
			}
			else
			{
				int equalsIndex = line.IndexOf('=');
				if (equalsIndex > -1 && equalsIndex < parenStartIndex)
					temp = equalsIndex;
				else
					temp = parenStartIndex;
			}
		}
		else if (startIndex > -1)
            temp = startIndex;
        else
		{
			int asclauseStartIndex = TextUtil.FindWord(line, " " + VbKeywords.Handles, 0, true);
			if (asclauseStartIndex > -1)
				temp = asclauseStartIndex;
			else
			{
				int asclauseStartIndex2 = TextUtil.FindWord(line, " " + VbKeywords.Implements, 0, true);
				if (asclauseStartIndex2 > -1)
					temp = asclauseStartIndex2;
				else
				{
					int equalsIndex = line.IndexOf('=');
	                if (equalsIndex > -1)
                        temp = equalsIndex;
                    else
						temp = line.Length;
                }
			}
		}
		
		return Identifier.WordBefore(line, temp - 1);
	}
	
	/// <summary>
	/// True when the declared type is a reference type. A parenthesized type, an array, or a return
	/// type after a parameter list counts as a reference type. For "x As new List(Of Integer)()"
	/// the constructor's "()" is removed but "(Of Integer)" is kept, so the check runs on "List(Of
	/// Integer)". A declaration without As, or with nothing after it, gives false.
	/// </summary>
	public static bool HasReferenceType(string declaration)
    {
        int defaultValueOccurence = TextUtil.FindWord(declaration, VbKeywords.As, 0, true);
        if (defaultValueOccurence > -1)
        {
            if (TextUtil.PreviousNonSpaceChar(declaration, defaultValueOccurence - 1) == ')') // Method return type.
                return true;

            string secondPortion = ParseHelper.GetRemainder(declaration, defaultValueOccurence + VbKeywords.As.Length, ScanOptions.None).Trim();
            if (secondPortion.Length == 0)
                return false;

            string parameterDataType;
            if (TextUtil.StartsWithAt(secondPortion, 0, "new ", false, false, true))
            {
				parameterDataType = secondPortion.Substring("new ".Length);
				if (StringExt.EndsWithChar(parameterDataType, ')'))
                {
                    int leftParenthesis = Brackets.FindOpening(parameterDataType, parameterDataType.Length - 1);
                    if (leftParenthesis == -1)
                        return false;
                        
					if (!TextUtil.StartsWithAt(parameterDataType, leftParenthesis, "(Of ", false, false, true))
						parameterDataType = parameterDataType.Substring(0, leftParenthesis).TrimEnd();
				}
			}
			else
				parameterDataType = secondPortion;
				
			ParseHelper.ParseTypeName(parameterDataType, out string typeVariableName, out string genericParts, out string arrayDeclarations);
			if (arrayDeclarations.Length > 0)
				return true;
			
			string staticClassName = TypeNames.GetSimpleName(typeVariableName);
			TypeReference nextClassName = new TypeReference(typeVariableName, staticClassName, Generics.ParseArguments(genericParts), ParseHelper.GetArrayRank(arrayDeclarations), false, false, false, false, new TypeUsage(), false, false);
			return nextClassName.IsReferenceType;
		}
		
		return false;
    }

    /// <summary>
    /// Returns the type text of the last As that is outside round brackets, which for a method is
    /// the return type, not a parameter type. A leading angle-bracket block, a property default,
    /// "new", and From or With initializers are removed. Constructor arguments other than "(Of
    /// ...)" are removed, and the text is cut at Implements or Handles. "Function F(a As Integer)
    /// As List(Of String) Implements I.F" gives "List(Of String)".
    /// </summary>
    public static string GetAsClauseType(string line, out bool isParenthesized)
    {
        isParenthesized = false;
        int asClauseIndex = line.Length;
        // The search steps backward from the line's end, skipping any As inside parentheses, so
        // parameter types are passed over.
        while ((asClauseIndex = TextUtil.FindWordBackward(line, " As", asClauseIndex - 1, true)) > -1)
        {
            if (!Brackets.IsInside(line, asClauseIndex, BracketKind.Round))
                break;
        }

        if (asClauseIndex > -1)
        {
            string sPart2 = line.Substring(asClauseIndex + 2 + VbKeywords.As.Length).Trim();

            if (StringExt.StartsWithChar(sPart2, '<'))
            {
                int temp = Brackets.FindClosing(sPart2, 0);
                if (temp > -1)
                    sPart2 = sPart2.Substring(temp + 1).TrimStart();
            }

            if (TextUtil.FindWord(line, VbKeywords.Property, 0, true) > -1) // There can be a default assignment on a property. This is removed.
            {
                int defaultValueIndex = sPart2.IndexOf('=');
                if (defaultValueIndex > -1)
                    sPart2 = sPart2.Substring(0, defaultValueIndex).TrimEnd();
            }

            if (StringExt.StartsWithText(sPart2, "new "))
            {
                sPart2 = sPart2.Substring("new ".Length);

                int fromIndex = TextUtil.FindWord(sPart2, "From", 0, false);
                if (fromIndex > -1)
                    sPart2 = sPart2.Substring(0, fromIndex).TrimEnd();

                int openBracketIndex = TextUtil.FindWord(sPart2, VbKeywords.With, 0, true);
                if (openBracketIndex > -1)
                    sPart2 = sPart2.Substring(0, openBracketIndex).TrimEnd();

                if (StringExt.EndsWithChar(sPart2, ')'))
                {
                    int temp = Brackets.FindOpening(sPart2, sPart2.Length - 1);
                    if (temp > -1 && !TextUtil.StartsWithAt(sPart2, temp, "(Of ", false, false, true))
                        sPart2 = sPart2.Substring(0, temp).TrimEnd();
                }
            }

            int leftParenIndex = TextUtil.Find(sPart2, '(', 0);
            if (leftParenIndex > -1)
            {
                int rightParenIndex = Brackets.FindClosingParenthesis(sPart2, leftParenIndex);
                if (rightParenIndex > -1 && (rightParenIndex + 1) < sPart2.Length && TextUtil.StartsWithAt(sPart2, rightParenIndex + 1, VbKeywords.With, true, false, true))
                    sPart2 = sPart2.Substring(0, rightParenIndex + 1);
            }

            int implementsIndex = TextUtil.FindWord(sPart2, VbKeywords.Implements, 0, true);
            if (implementsIndex > -1)
                sPart2 = sPart2.Substring(0, implementsIndex).TrimEnd();

            int handlesIndex = TextUtil.FindWord(sPart2, VbKeywords.Handles, 0, true);
            if (handlesIndex > -1)
                sPart2 = sPart2.Substring(0, handlesIndex).TrimEnd();

            // The flag is set when one pair of parentheses encloses the whole type text.
            if (StringExt.StartsWithChar(sPart2, '(') && StringExt.EndsWithChar(sPart2, ')') && Brackets.FindClosing(sPart2, 0) == sPart2.Length - 1)
                isParenthesized = true;

            return sPart2;
        }
        return "";
    }

    public static string GetDelegateName(string line)
    {
        // The name is the token before the first '('. "Public Delegate Sub Notify(msg As String)"
        // gives "Notify".
        int temp = line.IndexOf('(');
        if (temp > -1)
            return Identifier.TokenBefore(line, temp - 1);

        return "";
    }
	
	/// <summary>
	/// Returns the generic clause from "(Of " through its matching ')'. An unclosed clause, or a
	/// line without one, gives "".
	/// </summary>
	public static string GetGenericClause(string line)
	{
		int genericStartIndex = TextUtil.Find(line, "(Of ", 0, false, true);
		if (genericStartIndex > -1)
		{
            int genericEndIndex = Brackets.FindClosing(line, genericStartIndex);
            if (genericEndIndex > -1)
                return line.Substring(genericStartIndex, 1 + genericEndIndex - genericStartIndex);
		}		

		return "";
	}

    /// <summary>
    /// Splits the text before the first '(' on spaces and returns the word after the first Sub or
    /// Function found at index 1, 2 or 3, or otherwise the word at index 5. For "Private Declare
    /// Function Tick Lib "x" ()" the keyword is at index 2, so the name is "Tick". A line with too
    /// few words raises IndexOutOfRangeException, which the per-line catch in AcquireSourceData
    /// absorbs.
    /// </summary>
    public static string GetDeclareName(string line)
    {
        int temp = line.Trim().IndexOf('(');
        if (temp > -1)
        {
            string[] tempArray = TextUtil.Split(line.Trim().Substring(0, temp), ' ', false);
            if (tempArray[1] == VbKeywords.Function || tempArray[1] == VbKeywords.Sub)
                return tempArray[2];

            if (tempArray[2] == VbKeywords.Function || tempArray[2] == VbKeywords.Sub)
                return tempArray[3];

            if (tempArray[3] == VbKeywords.Function || tempArray[3] == VbKeywords.Sub)
                return tempArray[4];

            return tempArray[5];
        }
        return "";
    }

	private static bool IsDeclareStatement(string line)
	{
		// Function or Sub must occur at or after the Declare word.
		int Declare = TextUtil.FindWord(line, "Declare", 0, true);
		if (Declare > -1)
		{
			if (TextUtil.FindWord(line, VbKeywords.Function, Declare, true) > -1)
				return true;

			if (TextUtil.FindWord(line, VbKeywords.Sub, Declare, true) > -1)
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// True for a Function, Sub, Property or Operator keyword followed by a space but not directly
	/// by As. The plain IndexOf only skips the word search when the keyword text is absent.
	/// </summary>
	public static bool IsMethodHeader(string line)
	{
        if (StringExt.IndexOf(line, VbKeywords.Function) > -1 && TextUtil.FindWord(line, VbKeywords.Function + " ", 0, true) > -1 && TextUtil.FindWord(line, VbKeywords.Function + " " + VbKeywords.As, 0, true) == -1)
			return true;

        if (StringExt.IndexOf(line, VbKeywords.Sub) > -1 && TextUtil.FindWord(line, VbKeywords.Sub + " ", 0, true) > -1 && TextUtil.FindWord(line, VbKeywords.Sub + " " + VbKeywords.As, 0, true) == -1)
			return true;
			
        if (StringExt.IndexOf(line, VbKeywords.Property) > -1 && TextUtil.FindWord(line, VbKeywords.Property + " ", 0, true) > -1 && TextUtil.FindWord(line, VbKeywords.Property + " " + VbKeywords.As, 0, true) == -1)
			return true;

		if (StringExt.IndexOf(line, VbKeywords.Operator) > -1 && TextUtil.FindWord(line, VbKeywords.Operator + " ", 0, true) > -1 && TextUtil.FindWord(line, VbKeywords.Operator + " " + VbKeywords.As, 0, true) == -1)
			return true;

		return false;
	}
	
	/// <summary>
	/// Recognizes a Set accessor header: a bare "Set", "Set(" or "Set (", or Set preceded by one of
	/// the access-modifier combinations. Any other line containing Set gives false.
	/// </summary>
	public static bool IsSetAccessor(string line)
	{
		if (StringExt.IndexOf(line, VbKeywords.Set) > -1)
		{
			if (line == VbKeywords.Set || StringExt.StartsWithText(line, VbKeywords.Set + "(") || StringExt.StartsWithText(line, VbKeywords.Set + " (") || TextUtil.StartsWithAt(line, 0, VbKeywords.Private + " " + VbKeywords.Set, false, false, true) || TextUtil.StartsWithAt(line, 0, VbKeywords.Friend + " " + VbKeywords.Set, false, false, true) || TextUtil.StartsWithAt(line, 0, VbKeywords.Protected + " " + VbKeywords.Set, false, false, true) || TextUtil.StartsWithAt(line, 0, VbKeywords.Protected + " " + VbKeywords.Friend + " " + VbKeywords.Set, false, false, true) || TextUtil.StartsWithAt(line, 0, VbKeywords.Private + " " + VbKeywords.Protected + " " + VbKeywords.Set, false, false, true))
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// Like IsSetAccessor, except that "Get(" is not recognized; only a bare Get or a
	/// modifier-prefixed Get counts.
	/// </summary>
	public static bool IsGetAccessor(string line)
	{
        if (StringExt.IndexOf(line, VbKeywords.Get) > -1)
		{
			if (line == VbKeywords.Get || TextUtil.StartsWithAt(line, 0, VbKeywords.Private + " " + VbKeywords.Get, false, false, true) || TextUtil.StartsWithAt(line, 0, VbKeywords.Friend + " " + VbKeywords.Get, false, false, true) || TextUtil.StartsWithAt(line, 0, VbKeywords.Protected + " " + VbKeywords.Get, false, false, true) || TextUtil.StartsWithAt(line, 0, VbKeywords.Protected + " " + VbKeywords.Friend + " " + VbKeywords.Get, false, false, true) || TextUtil.StartsWithAt(line, 0, VbKeywords.Private + " " + VbKeywords.Protected + " " + VbKeywords.Get, false, false, true))
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// True when the line uses name as a plain value rather than calling or indexing it. Each
	/// whole-word occurrence is tested. Operator names on LINQ lines (with from or aggregate) never
	/// count. An AddressOf right before any occurrence gives false at once.
	/// </summary>
	public static bool IsNameReferenced(string line, string name, bool isStandardOperator)
	{
		if (isStandardOperator)
		{
			if (TextUtil.FindWord(line, "from", 0, false) > -1 || TextUtil.FindWord(line, "aggregate", 0, false) > -1)
				return false;
		}

		int index = -1;
		while ((index = TextUtil.FindWord(line, name, index + 1, false)) > -1)
		{
			if (TextUtil.EndsWithAt(line, index - 1, "AddressOf", true, false, true))
				return false;
			
		    const int prevOffset = 1;
			int SDoccurrenceOffset = index + name.Length;
			
			if (line.Length > SDoccurrenceOffset)
			{
		        char ch = TextUtil.NextNonSpaceChar(line, index + name.Length);
		
		        // "ReDim name(" resizes the variable, so it counts as a use even though '('
		        // follows.
		        if (ch == '(')
                {
                    string sTemp = line.Substring(0, index).Trim();
                    if (sTemp == VbKeywords.ReDim || sTemp == VbKeywords.ReDimPreserve)
						return true;
                }
		        
		        switch (ch)
		        {
		            case '(':
		            case '[':
		                continue;
		        }
		
		        // An occurrence counts when it is not followed by '.', is not a named argument,
		        // and is not inside NameOf(. It also must not follow new, return, Of, As, Is or
		        // IsNot, except at the very start of the line. In "x = F + 1", F qualifies.
		        if (ch != '.' && !BlockScanner.IsNamedArgument(line, name, index) && !TextUtil.EndsWithAt(line, index - 1, "NameOf(", true, false, false))
		        {
		            string sTemp = Identifier.WordBefore(line, index - prevOffset);
		            if (index <= 0 || (sTemp != "new" && sTemp != "return" && sTemp != "Of" && sTemp != VbKeywords.As && sTemp != VbKeywords.Is && sTemp != VbKeywords.IsNot))
		                return true;
		        }
			}
			else
			{
				// An occurrence at the end of the line counts unless " As" or " As new" comes
				// before it, as in "Dim a As F".
				string sTemp = line.Substring(0, index).Trim();
				if (StringExt.EndsWithText(sTemp, " As") || StringExt.EndsWithText(sTemp, " As new"))
					return false;
				
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True when the line starts with name and, once spaces are removed, name is directly followed
	/// by =, +=, -=, /=, *= or &amp;=. "F += 1" becomes "F+=1" and matches. "F(1) = 2" does not.
	/// </summary>
	public static bool IsAssignedTo(string line, string name)
	{
		if (line.IndexOf('=') == -1)
			return false;
			
        if (TextUtil.StartsWithAt(line, 0, name, true, false, false))
		{
			string rightEquals = StringExt.RemoveSpaces(line);
			if (TextUtil.StartsWithAt(rightEquals, 0, name + "=", false, false, false) || TextUtil.StartsWithAt(rightEquals, 0, name + "+=", false, false, false) || TextUtil.StartsWithAt(rightEquals, 0, name + "-=", false, false, false) || TextUtil.StartsWithAt(rightEquals, 0, name + "/=", false, false, false) || TextUtil.StartsWithAt(rightEquals, 0, name + "*=", false, false, false) || TextUtil.StartsWithAt(rightEquals, 0, name + "&=", false, false, false))
			    return true;
		}
			
		return false;
	}

    public static bool IsShared(string line)
    {
        return TextUtil.FindWord(line, VbKeywords.Shared, 0, true) > -1;
    }

    /// <summary>
    /// Dotted names in the set always count. Unqualified "Collection" counts only when it does not
    /// resolve to System.Collections.ObjectModel.Collection and user code has no class of that
    /// name.
    /// </summary>
    public static bool IsVbCollection(string typeName)
    {
        if (VbCollectionNames.Contains(typeName))
        {
            if (typeName.IndexOf('.') == -1 && TextUtil.EqualsIgnoreCase(typeName, "Collection"))
            {
                if (TypeHelper.IsType("Collection", "System.Collections.ObjectModel.Collection"))
                    return false;

                if (UserCode.Instance.HasClass("Collection"))
                    return false;

                return true;
            }
            return true;
        }
        return false;
    }

    public static bool IsInsideDateLiteral(string line, int index)
    {
        // Uses the nearest '#' at or before index and the next '#' after it. The span between them
        // must pass IsDateLiteral, for example "10:15 AM".
        int hashIndex = line.LastIndexOf('#', index);
        if (hashIndex > -1)
        {
            int endHashIndex = line.IndexOf('#', hashIndex + 1);
            if (endHashIndex > hashIndex && IsDateLiteral(line.Substring(hashIndex + 1, endHashIndex - hashIndex - 1)))
                return true;
        }
        return false;
    }

    public static bool IsDateLiteral(string text)
    {
        // Only digits, spaces, '-', '/', ':' and the letters of AM and PM may appear. An empty
        // span passes.
        return !TextUtil.ContainsOtherThan(text, "0123456789 -/:aApPmM");
    }

	/// <summary>
	/// Splits an event declaration into its parts. An As found after the first '(' belongs to a
	/// parameter and is ignored. "Public Event Changed(s As Object)" gives eventName "Changed" and
	/// delegateName "ChangedEventHandler" with empty handler and generics. "Public Event Loaded As
	/// EventHandler(Of Args)" gives eventName "Loaded", handlerTypeName "EventHandler" and
	/// genericArguments "(Of Args)" with an empty delegateName.
	/// </summary>
	public static void ParseEventDeclaration(string line, out string eventName, out string delegateName, out string handlerTypeName, out string genericArguments)
	{
		int eventHandlerStartIndex = line.IndexOf('(');
		int eventHandlerHandlerIndex = TextUtil.FindWord(line, VbKeywords.As, 0, true);
        if (eventHandlerStartIndex > -1 && eventHandlerHandlerIndex > eventHandlerStartIndex)
            eventHandlerHandlerIndex = -1;

        if (eventHandlerHandlerIndex == -1)
		{
			int eventIndex = TextUtil.FindWord(line, VbKeywords.Event, 0, true) + VbKeywords.Event.Length + 1;
			if (eventHandlerStartIndex == -1)
				eventName = line.Substring(eventIndex).Trim();
			else
				eventName = line.Substring(eventIndex, eventHandlerStartIndex - eventIndex).Trim();
			
			delegateName = eventName + "EventHandler";
			handlerTypeName = "";
			genericArguments = "";
		}
		else
		{
			delegateName = "";
			
			int eventParameterIndex = eventHandlerHandlerIndex + VbKeywords.As.Length;
			handlerTypeName = Identifier.NextWord(line, eventParameterIndex);
			eventName = Identifier.WordBefore(line, eventHandlerHandlerIndex - 1).Trim();
			
            // The generic clause must start right after the handler type word. Any other text in
            // between leaves genericArguments empty.
            int temp = StringExt.IndexOf(line, handlerTypeName, eventParameterIndex) + handlerTypeName.Length;
			if (temp < line.Length && TextUtil.StartsWithAt(line, temp, "(Of ", true, false, true))
			{
				int genericStartIndex = line.IndexOf('(', temp);
				int genericEndIndex = Brackets.FindClosing(line, genericStartIndex);
				genericArguments = line.Substring(genericStartIndex, 1 + genericEndIndex - genericStartIndex);
				return;
			}
			
			genericArguments = "";
		}
	}

	public static bool IsSubNew(string line)
	{
		return TextUtil.FindWord(line, VbKeywords.Sub + " new", 0, true) > -1;
	}
	
	/// <summary>
	/// Returns the loop variable of "For Each item In list". When As appears between For Each and
	/// In, the variable is declared in the loop, as in "For Each item As Foo In list", and the
	/// result is "".
	/// </summary>
	public static string GetForEachVariable(string line)
	{
		int metaCharIndex = TextUtil.Find(line, VbKeywords.ForEach + " ", 0, false, true);
		string propName = Identifier.WordAt(line, metaCharIndex + (VbKeywords.ForEach + " ").Length);
		int multiCommentMarker = TextUtil.FindWord(line, VbKeywords.In, metaCharIndex, true);
		int parenOpenMarker = TextUtil.FindWord(line, VbKeywords.As, metaCharIndex, true);
		
        if (parenOpenMarker > metaCharIndex && parenOpenMarker < multiCommentMarker)
            return "";

        return propName;
	}

    /// <summary>
    /// Recognizes the leading modifier, including "Private Protected" and "Protected Friend", which
    /// are checked before their single-word forms. Leading whitespace is ignored. A line without a
    /// modifier gives "".
    /// </summary>
    public static string GetAccessModifier(string line)
    {
        string sLeft = line.TrimStart();
        if (TextUtil.StartsWithAt(sLeft, 0, VbKeywords.Public, false, false, true))
            return VbKeywords.Public;

        if (TextUtil.StartsWithAt(sLeft, 0, VbKeywords.Private, false, false, true))
        {
            if (TextUtil.StartsWithAt(sLeft, 0, VbKeywords.Private + " " + VbKeywords.Protected, false, false, true))
                return VbKeywords.Private + " " + VbKeywords.Protected;

            return VbKeywords.Private;
        }

        if (TextUtil.StartsWithAt(sLeft, 0, VbKeywords.Friend, false, false, true))
            return VbKeywords.Friend;

        if (TextUtil.StartsWithAt(sLeft, 0, VbKeywords.Protected, false, false, true))
        {
            if (TextUtil.StartsWithAt(sLeft, 0, VbKeywords.Protected + " " + VbKeywords.Friend, false, false, true))
                return VbKeywords.Protected + " " + VbKeywords.Friend;

            return VbKeywords.Protected;
        }

        return "";
    }

    /// <summary>
    /// Maps exact trimmed statement lines inside a member to their BlockStatement. The lookup needs
    /// an exact match, so "End If ' done" must have its comment removed first.
    /// </summary>
    private static readonly Dictionary<string, BlockStatement> StatementLines = new Dictionary<string, BlockStatement>() { { VbKeywords.EndIf, BlockStatement.EndIf }, { VbKeywords.EndSelect, BlockStatement.EndSelect }, { VbKeywords.EndWhile, BlockStatement.EndWhile }, { VbKeywords.EndTry, BlockStatement.EndTry }, { VbKeywords.EndUsing, BlockStatement.EndUsing }, { VbKeywords.EndSub, BlockStatement.EndSub }, { VbKeywords.EndFunction, BlockStatement.EndFunction }, { VbKeywords.EndGet, BlockStatement.EndGet }, { VbKeywords.EndSet, BlockStatement.EndSet }, { VbKeywords.EndProperty, BlockStatement.EndProperty }, { VbKeywords.EndOperator, BlockStatement.EndOperator }, { VbKeywords.End + " " + VbKeywords.AddHandler, BlockStatement.EndAddHandler }, { VbKeywords.End + " " + VbKeywords.RemoveHandler, BlockStatement.EndRemoveHandler }, { VbKeywords.EndEvent, BlockStatement.EndCustomEvent }, { VbKeywords.EndWith, BlockStatement.EndWith }, { VbKeywords.EndSyncLock, BlockStatement.EndSyncLock }, { VbKeywords.End, BlockStatement.End }, { VbKeywords.Else, BlockStatement.Else }, { "return", BlockStatement.Return }, { VbKeywords.ExitSub, BlockStatement.ExitSub }, { VbKeywords.ExitProperty, BlockStatement.ExitProperty }, { VbKeywords.ExitFunction, BlockStatement.ExitFunction }, { VbKeywords.ExitOperator, BlockStatement.ExitOperator }, { VbKeywords.ExitFor, BlockStatement.ExitFor }, { VbKeywords.ExitDo, BlockStatement.ExitDo }, { VbKeywords.ExitWhile, BlockStatement.ExitWhile }, { VbKeywords.ExitTry, BlockStatement.ExitTry }, { VbKeywords.ExitSelect, BlockStatement.ExitSelect }, { VbKeywords.ContinueFor, BlockStatement.ContinueFor }, { VbKeywords.ContinueDo, BlockStatement.ContinueDo }, { VbKeywords.ContinueWhile, BlockStatement.ContinueWhile }, { VbKeywords.Try, BlockStatement.Try }, { VbKeywords.Finally, BlockStatement.Finally }, { "Stop", BlockStatement.Stop }, { "Resume", BlockStatement.Resume }, { "Resume Next", BlockStatement.ResumeNext }, { "On Error Resume Next", BlockStatement.OnErrorResumeNext }, { "On Error GoTo -1", BlockStatement.OnErrorGotoMinusOne } };
    /// <summary>
    /// Type-level End lines, looked up only when not inside a member.
    /// </summary>
    private static readonly Dictionary<string, BlockStatement> TypeEndLines = new Dictionary<string, BlockStatement>() { { VbKeywords.EndClass, BlockStatement.EndClass }, { VbKeywords.EndStructure, BlockStatement.EndStructure }, { VbKeywords.EndEnum, BlockStatement.EndEnum }, { VbKeywords.EndInterface, BlockStatement.EndInterface }, { VbKeywords.EndModule, BlockStatement.EndModule }, { VbKeywords.EndNamespace, BlockStatement.EndNamespace } };
		
    /// <summary>
    /// Enum headers count here even though AcquireSourceData opens no type scope for them.
    /// </summary>
    public static bool IsTypeHeader(LineType lineType)
    {
        switch (lineType)
        {
            case LineType.StructureHeader:
            case LineType.EnumHeader:
            case LineType.InterfaceHeader:
            case LineType.ClassHeader:
            case LineType.ModuleHeader:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Auto properties, plain events and fields are not member headers here; only methods, abstract
    /// methods, delegates and custom events are.
    /// </summary>
    public static bool IsMemberHeader(LineType lineType)
    {
        switch (lineType)
        {
			case LineType.MethodHeader:
			case LineType.AbstractMethodHeader:
			case LineType.DelegateDeclaration:
			case LineType.CustomEvent:
				return true;
        }
        return false;
    }

    public static string GetClassName(string line)
	{
		// Same one-space assumption as GetStructureName: "Public Class Shape" gives "Shape".
		int position = TextUtil.FindWord(line, VbKeywords.Class, 0, true) + VbKeywords.Class.Length + 1;
		return Identifier.WordAt(line, position);
	}

	public static string GetModuleName(string line)
	{
		int position = TextUtil.FindWord(line, VbKeywords.Module, 0, true) + VbKeywords.Module.Length + 1;
		return Identifier.WordAt(line, position);
	}

	public static bool IsCatchVariable(string name, List<string> sourceLines, int lineIndex)
	{		
		// Looks for "Catch name" from the next line on, passing "Catch name As" as the typed form.
		return BlockScanner.FindDeclaration(sourceLines, VbKeywords.Catch + " " + name, Scope.Local, lineIndex + 1, false, true, out int _, VbKeywords.Catch + " " + name + " As");
	}

    public static bool IsForEachVariable(string name, List<string> sourceLines, int lineIndex)
    {
        return BlockScanner.FindDeclaration(sourceLines, VbKeywords.ForEach + " " + name, Scope.Local, lineIndex + 1, false, false, out int _, "");
	}

	public static string GetEnumName(string line)
	{
		int temp = TextUtil.FindWord(line, VbKeywords.Enum, 0, true) + VbKeywords.Enum.Length + 1;
		return Identifier.WordAt(line, temp);
	}

    /// <summary>
    /// Parses "arr(i) += 2" into assignmentOperator "+=" and assignedValue "2". The text before the
    /// name must be blank, the call's parentheses must close, and the closing ')' must be followed
    /// by =, +=, -=, *= or /=. Otherwise the result is false and both outputs stay "".
    /// </summary>
    public static bool ParseIndexedAssignment(string line, string name, int nameIndex, out string assignedValue, out string assignmentOperator)
	{   
        assignedValue = "";
        assignmentOperator = "";

        if (line.IndexOf('=') == -1)
            return false;

        string whitespace = ParseHelper.GetWordAt(line, nameIndex + name.Length, ScanOptions.None);
        if (line.Substring(0, nameIndex - (whitespace.Length - name.Length)).Trim().Length == 0)
        {
            int notSign = ParseHelper.FindCallStart(line, nameIndex, name, out string _);
            if (notSign == -1)
                return false;

            int openingParen = Brackets.FindClosing(line, notSign);
            if (openingParen > -1)
            {
                string rightMaterialRemaining = line.Substring(openingParen + 1).TrimStart();

                if (StringExt.StartsWithChar(rightMaterialRemaining, '='))
                    assignmentOperator = "=";
                else if (StringExt.StartsWithText(rightMaterialRemaining, "+="))
                    assignmentOperator = "+=";
                else if (StringExt.StartsWithText(rightMaterialRemaining, "-="))
                    assignmentOperator = "-=";
                else if (StringExt.StartsWithText(rightMaterialRemaining, "*="))
                    assignmentOperator = "*=";
                else if (StringExt.StartsWithText(rightMaterialRemaining, "/="))
                    assignmentOperator = "/=";

                if (assignmentOperator.Length > 0)
                {
                    // The operator is searched from after the closing ')', so an '=' inside the
                    // index expression is not taken.
                    int equalSign = StringExt.IndexOf(line, assignmentOperator, openingParen + 1);
                    assignedValue = line.Substring(equalSign + assignmentOperator.Length).Trim();

                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Decides whether the '=' at equalsIndex compares values or assigns. Operator pairs, LINQ
    /// range and Let assignments, object-initializer members, lambdas, and for or using headers are
    /// each treated separately. In "x = y = 3" the first '=' assigns. Any later '=' on the line
    /// compares.
    /// </summary>
    public static bool IsComparisonEquals(string line, int equalsIndex, int firstEqualsIndex)
    {
        if (TextUtil.StartsWithAt(line, 0, '#', true)) // Preprocessor directive
            return true;

        if (equalsIndex + 1 < line.Length)
        {
            // "=>", "==" and "=<" are other operators, not a lone '='.
            if (line[equalsIndex + 1] == '>' || line[equalsIndex + 1] == '=' || line[equalsIndex + 1] == '<')
                return false;
        }

        if (equalsIndex - 1 > -1)
        {
            // A preceding <, >, !, an arithmetic character or ':' makes the '=' part of a compound
            // operator.
            switch (line[equalsIndex - 1])
            {
                case '<':
                case '>':
                case '!':
                case '+':
                case '-':
                case '*':
                case '/':
                case '^':
                case '%':
                case ':':
                    return false;
            }

            // The '=' is the middle of a "'='" character literal.
            if (equalsIndex - 1 == StringExt.IndexOf(line, "'='", equalsIndex - 1))
                return false;
        }

        if (TextUtil.StartsWithAt(line, 0, "if", true, false, true) || TextUtil.StartsWithAt(line, 0, "else if", true, false, true))
            return true;

        if (App.TargetIsPython)
        {
            if (TextUtil.StartsWithAt(line, 0, "elif", true, false, true))
                return true;

            if (TextUtil.StartsWithAt(line, 0, "while", true, false, true) || TextUtil.StartsWithAt(line, 0, "for", true, false, true))
                return true;
        }

        // In LINQ lines, "= Group", a name after a comma, or a name after Let, By, Select or Into
        // is a range assignment, not a comparison.
        if (TextUtil.FindWord(line, "from", 0, false) > -1 || TextUtil.FindWord(line, "aggregate", 0, false) > -1)
        {
            if (Identifier.NextWord(line, equalsIndex + 1) == "Group")
                return false;

            string previousString = Identifier.TokenBefore(line, equalsIndex - 1);
            if (previousString.Length > 0)
            {
                int previousStringIndex = StringExt.LastIndexOf(line, previousString, equalsIndex);
                if (previousStringIndex > -1)
                {
                    if (TextUtil.EndsWithAt(line, previousStringIndex - 1, ',', true))
                        return false;

                    string keyword = Identifier.TokenBefore(line, previousStringIndex - 1);
                    if (TextUtil.EqualsIgnoreCase(keyword, "Let") || TextUtil.EqualsIgnoreCase(keyword, "By") || TextUtil.EqualsIgnoreCase(keyword, "Select")  || TextUtil.EqualsIgnoreCase(keyword, "Into"))
                        return false;
                }
            }
        }

        // Inside braces, ".Name =" right after '{' or ',', or after Key, is an object-initializer
        // member assignment.
        if (Brackets.IsInside(line, equalsIndex, BracketKind.Curly))
        {
            string str = Identifier.TokenBefore(line, equalsIndex - 1);
            if (str.Length > 0 && str[0] == '.')
            {
                int foundAt = StringExt.LastIndexOf(line, str, equalsIndex);
                if (foundAt > 0)
                {
                    var temp4 = TextUtil.PreviousNonSpaceChar(line, foundAt - 1);
                    if (temp4 == '{' || temp4 == ',')
                        return false;

                    if (TextUtil.EndsWithAt(line, foundAt - 1, "Key", true, false, false))
                        return false;
                }
            }
        }

        string string2Check = Identifier.TokenBefore(line, equalsIndex - 1);
        if (string2Check.Length > 0)
        {
            int bracketIndex = StringExt.LastIndexOf(line, string2Check, equalsIndex);
            if (App.TargetIsJava)
            {
                if (TextUtil.EndsWithAt(line, bracketIndex - 1, "->", true, true, true))
                    return false;
            }
            else
            {
                if (TextUtil.EndsWithAt(line, bracketIndex - 1, "=>", true, true, true)) // Lambda
                    return false;
            }
        }

        // Inside parentheses an '=' compares, except in for and using headers. There the outer
        // pair is removed and the '=' checked again. Removing the '(' shifts it one position left,
        // hence equalsIndex - 1. For "for (i = 0; ...)" it is then outside brackets and counts as
        // assignment.
        if (Brackets.IsInside(line, equalsIndex, BracketKind.Round))
        {
            if (TextUtil.StartsWithAt(line, 0, "for", true, false, true) || TextUtil.StartsWithAt(line, 0, "using", true, false, true))
            {
                int tempStartIndex = line.IndexOf('(');
                int tempEndIndex = Brackets.FindClosing(line, tempStartIndex);
                // The closing paren is removed first so that tempStartIndex still points at the
                // opening paren.
                string temp = line.Remove(tempEndIndex, 1).Remove(tempStartIndex, 1);
                int found = equalsIndex - 1;
                if (!Brackets.IsInside(temp, found, BracketKind.Round))
                    return false;
            }
            else
                return true;
        }

        if (TextUtil.StartsWithAt(line, 0, "return ", true, false, true))
            return true;

        if (equalsIndex != firstEqualsIndex)
            return true;

        return false;
    }

    /// <summary>
    /// Reports the first constructor chain call found, testing MyBase.New, this.New and MyClass.New
    /// in that order. Only a line containing '.' is searched. Indexes not searched keep the -1
    /// default, so at most one index is 0 or greater.
    /// </summary>
    public static bool HasConstructorCall(string line, out int myBaseIndex, out int meIndex, out int myClassIndex)
    {
        const int beginningofBlockExistenceIndex = -1;
        myBaseIndex = beginningofBlockExistenceIndex;
        meIndex = beginningofBlockExistenceIndex;
        myClassIndex = beginningofBlockExistenceIndex;

        if (line.IndexOf('.') > -1)
        {
            myBaseIndex = TextUtil.FindWord(line, Keywords.MyBase + ".New", 0, false);
            if (myBaseIndex > -1)
                return true;

            meIndex = TextUtil.FindWord(line, "this.New", 0, false);
            if (meIndex > -1)
                return true;

            myClassIndex = TextUtil.FindWord(line, "MyClass.New", 0, false);
            if (myClassIndex > -1)
                return true;
        }
        return false;
    }

    public static bool HasConstructorCall(string line)
	{
		return HasConstructorCall(line, out int _, out int _, out int _);
    }

	/// <summary>
	/// Classifies an argument passed by reference. Literals, constants, this, base, form
	/// references, functions, shared variables, properties, indexers, AddHandler and new
	/// expressions are not plain variables. For them, inside a Do While or switch block only a
	/// message is logged. Elsewhere isRefArgument is set, and needsTemporary is set for property
	/// references and indexers unless the argument is this, base or a properties-namespace form
	/// reference.
	/// </summary>
	public static void AnalyzeRefArgument(string line, string argument, out bool referencesForms, out bool isRefArgument, out bool needsTemporary, out bool isAddHandler, out BlockKind blockKind, bool checkLoops)
	{
		referencesForms = false;
		isRefArgument = false;
		needsTemporary = false;
		isAddHandler = false;

		blockKind = BlockKind.NoBlock;

		bool isPropertyReference = false;
		bool isPropertiesNamespace = false;
		bool isFunction = false;
		bool isSharedVariable = false;
		bool isIndexer = false;
		bool isMe = false;
		bool isMyBase = false;
		bool insideNew = false;
		bool isProperty = false;

		blockKind = ParseHelper.GetBlockKind(line, checkLoops);

		bool isLiteral = ParseHelper.IsLiteral(argument) || ParseHelper.IsConstant(argument);
		if (!isLiteral)
		{
			if (Identifier.IsValid(argument))
			{
				if (argument == "this")
					isMe = true;
				else if (argument == "base")
					isMyBase = true;
				else
				{
					VariableInfo variable = UserCode.Instance.FindVariable(argument);
					if (variable != null)
					{
						if (variable.IsShared)
							isSharedVariable = true;
						else if (variable.IsProperty)
							isProperty = true;
					}
					else if (FormsSupport.IsFormReference(argument, out isPropertyReference))
					{
						referencesForms = true;
						// A form reference whose qualifier before the last '.' is a plain forms
						// namespace is marked. It is then excluded from needing a temporary.
						int i = argument.LastIndexOf('.');
						if (i > -1 && TypeHelper.TryParseType(argument.Substring(0, i), out string typeVariableName, out string genericParts, out string arrayDeclarations, false, false) && genericParts.Length == 0 && arrayDeclarations.Length == 0 && FormsSupport.IsFormsNamespace(typeVariableName))
							isPropertiesNamespace = true;
					}
					else if (UserCode.Instance.IsMethod(argument + "()"))
					{
						isFunction = true;
					}
				}
			}
			else if (TextUtil.StartsWithAt(argument, 0, "new", false, false, true))
			{
				insideNew = true;
			}
			else if (TextUtil.StartsWithAt(argument, 0, VbKeywords.AddHandler, false, false, true))
			{
				isAddHandler = true;
			}
			else if (argument.Length > 0 && argument[argument.Length - 1] == ')')
			{
				int openingParen = Brackets.FindOpening(argument, argument.Length - 1);
				if (openingParen > -1)
				{
					// A fully parenthesized argument such as "(x)" is an expression, so it is
					// marked as a by-reference argument directly.
					if (openingParen == 0)
						isRefArgument = true;
					else
					{
						string callingFunction = argument.Substring(0, openingParen);
						// Calls ending in ToString, containing Convert.To, or ending in Item are
						// classified by their text. Other calls go to BlockScanner and UserCode.
						// Dotted calls go on to LibraryCode when UserCode cannot classify them.
						if (StringExt.EndsWithText(callingFunction, ".ToString") || App.TargetIsCpp && StringExt.EndsWithText(callingFunction, "->ToString"))
							isFunction = true;
						else if (StringExt.IndexOf(callingFunction, "Convert.To") > -1 || App.TargetIsCpp && StringExt.IndexOf(callingFunction, "Convert::To") > -1)
							isFunction = true;
						else if (StringExt.EndsWithText(callingFunction, ".Item") || App.TargetIsCpp && (StringExt.EndsWithText(callingFunction, "::Item") || StringExt.EndsWithText(callingFunction, "->Item")))
							isIndexer = true;
						else
						{
							if (BlockScanner.IsKnownFunction(callingFunction))
								isFunction = true;

							if (!isFunction && !UserCode.Instance.Classify(argument, out bool varIsProperty, out isFunction, out referencesForms, out isPropertyReference, out isIndexer))
							{
								if (argument.IndexOf('.') > -1)
									LibraryCode.Instance.Classify(argument, out varIsProperty, out isFunction, out referencesForms, out isPropertyReference, out isIndexer);
							}
						}
					}
				}
			}
		}

		if (isLiteral || referencesForms || isFunction || isSharedVariable || isProperty || isIndexer || isMe || isMyBase || isAddHandler || insideNew)
		{
			if (blockKind == BlockKind.DoWhileBlock || blockKind == BlockKind.SwitchBlock)
			{
				if (isPropertyReference)
					ConversionMessages.Add(MessageCategory.Task, "In VB, the following line changed the value of the property " + argument + " as a side effect. It will need to be recoded since " + App.TargetLanguage + " does not allow passing properties as 'ref' arguments:");
				else if (isIndexer)
					ConversionMessages.Add(MessageCategory.Task, "In VB, the following line changed the value of the indexed element " + argument + " as a side effect. It will need to be recoded since " + App.TargetLanguage + " does not allow passing indexed elements as 'ref' arguments:");
				else
					ConversionMessages.Add(KnownIssue.PassingConstantFunctionCallAsRefArg);
			}
			else
			{
				isRefArgument = true;
				if (!isMe && !isMyBase && !isPropertiesNamespace)
					needsTemporary = isPropertyReference || isIndexer;
			}
		}
	}

	/// <summary>
	/// Starting at an opening paren, follows parenthesized groups that touch each other and returns
	/// the index of the last ')'. For "f(1)(2)" from the first '(' the result is the final ')'. An
	/// unclosed group or cancellation gives -1.
	/// </summary>
	public static int FindEndOfCallChain(string line, int openParenIndex)
	{
        if (openParenIndex == -1)
            return -1;

        int lastIndex = Brackets.FindClosing(line, openParenIndex);
		bool passed = true;
		while (passed)
		{
			if (App.Cancelled) return -1;
			if (lastIndex == -1) return -1;

			if (line.Length > lastIndex + 1 && line[lastIndex + 1] == '(')
				lastIndex = Brackets.FindClosing(line, lastIndex + 1);
			else
				passed = false;
		}
        return lastIndex;
    }
	
	/// <summary>
	/// Splits a parameter on spaces. "count As Integer" gives "count" and "Integer". A single word
	/// gets the type "Object".
	/// </summary>
	public static void SplitParameter(string parameter, out string name, out string typeName)
	{
		string[] array = TextUtil.Split(parameter, ' ', false);

		name = array[0].Trim();
		if (array.Length == 1)
		{
			typeName = "Object";
			return;
		}
		typeName = array[2].Trim();
		return;
	}

    public static string GetNamespaceName(string line)
    {
        // Expects a line starting with the Namespace keyword. "Namespace Shapes.Core" gives
        // "Shapes.Core".
        return line.Trim().Substring(VbKeywords.Namespace.Length).Trim();
    }

	public static bool IsFormTypeReference(string typeName, string genericPart)
    {
        // A Nullable(Of T) is judged by its argument T.
        if (genericPart.Length > 0 && TypeHelper.IsNullable(typeName))
            return FormsSupport.IsFormType(Brackets.GetContents(genericPart, 0));

        return FormsSupport.IsFormType(typeName);
    }

    public static bool IsFormExpression(string expression)
    {
		if (UserCode.Instance.IsFormExpression(expression))
			return true;

		if (LibraryCode.Instance.IsFormExpression(expression))
			return true;
			
		if (FrameworkTypes.IsFormType(expression) || FrameworkTypes.IsControlType(expression))
			return true;

		// For "CType(x, MainForm)" the cast target, the second of exactly two comma parts, is
		// checked as a form type.
		if (StringExt.StartsWithText(expression, "DirectCast(") || StringExt.StartsWithText(expression, "CType("))
		{
			int parentPos = expression.IndexOf('(');
			int parenEndPos = Brackets.FindClosing(expression, parentPos);
			if (parenEndPos > -1)
			{
				string parentheticalExp = Brackets.GetContents(expression, parentPos, parenEndPos);
				if (parentheticalExp.Length > 0)
				{
					string[] castParts = TextUtil.Split(parentheticalExp, ',', false);
					if (castParts.Length == 2 && FormsSupport.IsFormType(castParts[1].Trim()))
						return true;
				}
			}
		}
		return false;
	}
	
	public static bool IsAwaitExpression(string line, int awaitIndex)
	{	
        // After Await, an identifier character means an awaited expression. A '(' counts only when
        // followed by "new " or "From ". Anything else, or nothing after the keyword, gives false.
        int keywordEndPos = awaitIndex + "Await".Length;
        if (keywordEndPos < line.Length)
		{
			char whiteSpaceChar = TextUtil.NextNonSpaceChar(line, keywordEndPos);
		    if (whiteSpaceChar == '(')
			{
			    int openingParen = line.IndexOf('(', keywordEndPos);
			    if (openingParen + 1 < line.Length && (TextUtil.StartsWithAt(line, openingParen + 1, "new ", true, true, true) || TextUtil.StartsWithAt(line, openingParen + 1, "From ", true, true, false)))
                    return true;
		    }
			else if (Identifier.IsIdentifierChar(whiteSpaceChar))
                return true;
		}
		return false;
	}

	/// <summary>
	/// Convenience overload that discards the location and value of the assignment.
	/// </summary>
	public static bool FindFollowingAssignment(List<string> sourceLines, int lineIndex, string variableName)
    {
        int i;
        string value;
        bool multiline;
        return FindFollowingAssignment(sourceLines, lineIndex, variableName, out i, out value, out multiline);
    }

	/// <summary>
	/// Checks whether the next non-blank line assigns variableName a value that does not mention
	/// the variable. After "Dim total As Integer", the line "total = 5" gives index and value "5",
	/// while "total = total + 1" gives false. "totals = 1" is rejected because the character after
	/// the name is not '='.
	/// </summary>
	public static bool FindFollowingAssignment(List<string> sourceLines, int lineIndex, string variableName, out int assignmentLineIndex, out string assignedValue, out bool hasLinesBetween)
	{
		assignmentLineIndex = -1;
		assignedValue = "";
		hasLinesBetween = false;

		int nextLineIndex = ParseHelper.NextNonBlankLine(sourceLines, lineIndex + 1);
		if (nextLineIndex > -1)
		{
			string nextLine = sourceLines[nextLineIndex].Trim();
			if (nextLine.IndexOf('=') == -1)
				return false;

			if (StringExt.StartsWithText(nextLine, variableName))
			{
				int charAfterVariableIndex = variableName.Length;
				if (TextUtil.NextNonSpaceChar(nextLine, charAfterVariableIndex) == '=')
				{
					int equalsIndex = nextLine.IndexOf('=', charAfterVariableIndex);
					string rightSideOfAssignment = nextLine.Substring(equalsIndex + 1);

					string rightSideOfAssignmentComment;
					Comments.Split(ref rightSideOfAssignment, out rightSideOfAssignmentComment);

					if (TextUtil.FindWord(rightSideOfAssignment, variableName, 0, false) == -1)
					{
						assignmentLineIndex = nextLineIndex;
						assignedValue = rightSideOfAssignment.Trim();
						// hasLinesBetween is set when ParseHelper.NextLine gives an index before
						// the assignment line, meaning some line was passed over to reach it.
						hasLinesBetween = ParseHelper.NextLine(sourceLines, lineIndex + 1) < nextLineIndex;
						return true;
					}
				}
			}
		}
		return false;
	}

	public static string GetInferredType(string line, int equalsIndex)
	{
		if (equalsIndex > -1)
		{
			// The type is inferred from the text after '='. When inference returns "", "Integer"
			// is used. A line with no '=' gives "".
			string value = TypeHelper.InferType(line.Substring(equalsIndex + 1).Trim(), true);
			if (value.Length > 0)
				return value;
			return "Integer";
		}
		return "";
	}

	/// <summary>
	/// Looks up the left-trimmed line by exact match: statement lines and Get or Set accessors
	/// inside members, type End lines outside them. "End If" inside a member gives EndIf, and
	/// outside gives None.
	/// </summary>
	public static BlockStatement GetBlockStatement(string line, bool insideMember)
	{
		string preTrimmedSubString = line.TrimStart();

        if (insideMember)
        {
            if (StatementLines.TryGetValue(preTrimmedSubString, out BlockStatement lineType))
                return lineType;
            else if (IsGetAccessor(preTrimmedSubString))
                return BlockStatement.Get;
            else if (IsSetAccessor(preTrimmedSubString))
                return BlockStatement.Set;
        }
        else
        {
            if (TypeEndLines.TryGetValue(preTrimmedSubString, out BlockStatement lineType))
                return lineType;
        }
        return BlockStatement.None;
    }

	/// <summary>
	/// Wraps an expression so it converts to targetType. C# "var" and Object values are returned
	/// unchanged with converted false. Strings use the target's string conversion unless targetType
	/// is an array. Java always casts. Other targets use a System.Convert method when the target is
	/// not an array or call. C# casts and C++ uses static_cast. For C#, Int to "int" gives
	/// "System.Convert.ToInt32(a + b)". For Java, the same gives "(int)(a + b)" when the expression
	/// needs parentheses.
	/// </summary>
	public static string AddConversion(string expression, string targetType, VbType vbType, out bool converted)
	{
		converted = false;
		if (App.TargetIsCSharp && targetType == "var")
			return expression;

		if (vbType == VbType.Object)
			return expression;

		converted = true;
		if (vbType == VbType.String && StringExt.EndsWithChar(targetType, ']') == false)
		{
			if (App.TargetIsJava)
				return "String.valueOf(" + expression + ")";
			else if (App.TargetIsCSharp)
				return "System.Convert.ToString(" + expression + ")";
			else if (App.TargetIsCpp)
				return "static_cast<std::wstring>(" + expression + ")";
			else if (App.TargetIsPython)
				return "str(" + expression + ")";

			return expression;
		}

		if (App.TargetIsJava)
		{
            if (ParseHelper.NeedsParentheses(expression))
				return "(" + targetType + ")(" + expression + ")";
			return "(" + targetType + ")" + expression;
		}
		
		string convertMethod;
		// Targets ending in ']' or ')' are arrays or parameterized names, which have no Convert
		// method, so the cast forms below are used.
		if (StringExt.EndsWithChar(targetType, ']') == false && StringExt.EndsWithChar(targetType, ')') == false)
			convertMethod = GetConvertMethod(vbType);
		else
			convertMethod = "";

		if (convertMethod.Length > 0)
            return convertMethod + "(" + expression + ")";
        
		if (App.TargetIsCpp)
			return "static_cast<" + targetType + ">(" + expression + ")";

		if (App.TargetIsCSharp)
		{
            if (ParseHelper.NeedsParentheses(expression))
                return "(" + targetType + ")(" + expression + ")";
            return "(" + targetType + ")" + expression;
        }

		// Python non-string values reach here unchanged, yet converted remains true.
		return expression;
	}
	
	/// <summary>
	/// Removes the Inherits keyword and splits the rest at "(Of ". "Inherits Base(Of T)" gives
	/// "Base" and "(Of T)". Without "(Of " the whole remaining text is the name and genericPart is
	/// "".
	/// </summary>
	public static void SplitInheritsClause(string line, out string baseClassName, out string genericPart)
	{
		string inheritOrImplement = TextUtil.ReplaceWord(line.Trim(), VbKeywords.Inherits + " ", "", false, false, true).Trim();
		if (inheritOrImplement.IndexOf('(') > -1)
		{
			int i = TextUtil.Find(inheritOrImplement, "(Of ", 0, false, true);
			if (i > -1)
			{
				genericPart = inheritOrImplement.Substring(i);
				baseClassName = inheritOrImplement.Substring(0, i).TrimEnd();
				return;
			}
		}

		genericPart = "";
		baseClassName = inheritOrImplement;
	}
}
