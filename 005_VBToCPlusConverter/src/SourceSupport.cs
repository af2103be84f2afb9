/*
 * Classifies and picks apart lines of VB source through static helpers, and scans whole files in
 * AcquireSourceData to fill the shared type, member and scope tables that the rest of the
 * conversion reads. Option Strict, Infer and Compare are resolved from two tiers of nullable
 * statics: values that ProcessOptionStatement sets for the current file win over project values,
 * and when both are null the code falls back to defaults. AcquireSourceData walks a file one line
 * at a time. It keeps scope in ScopeState.Current, sorts declaration lines with GetLineType and
 * the Is*Header predicates, and then does only the work that belongs to the requested pass.
 * Several passes read UserTypes.Instance.CurrentType, which only the Types pass creates, and they
 * skip that work when it is null.
 */
using System;
using System.Collections.Generic;

internal static class SourceSupport
{
	#region Constants

	/// <summary>
	/// Member names that AddObjectMethods adds to a member table and that IsObjectMethod tests. The
	/// set uses the default ordinal, case-sensitive comparer, so 'tostring' is not found.
	/// </summary>
	private static readonly HashSet<string> ObjectMethodNames = new HashSet<string>() {
		"GetEnumerator", "GetHashCode", "MemberwiseClone", "GetType",
		"GetTypeCode", "ToString", "ToList"
	};

	/// <summary>
	/// Member names that AddProtectedObjectMethods adds, with the second MemberSignature argument
	/// false where AddObjectMethods passes true. Lookups are case-sensitive, as with
	/// ObjectMethodNames.
	/// </summary>
	private static readonly HashSet<string> ProtectedObjectMethodNames = new HashSet<string>() {
		"Clear", "Finalize"
	};

	/// <summary>
	/// Spellings of the VB Collection type. Unlike the two sets above, lookups ignore case, so
	/// 'collection' and 'vb6.COLLECTION' both match. IsVbCollection adds an extra check for the
	/// bare name.
	/// </summary>
	private static readonly HashSet<string> CollectionTypeNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
		"Collection", "VisualBasic.Collection", "VB6.Collection"
	};

	#endregion

	#region Fields and Properties

	/// <summary>
	/// Project tier of the option values. Null means no project setting has been applied since the
	/// last ResetProjectOptions.
	/// </summary>
	private static bool? projectOptionStrict = null;
	private static bool? projectOptionInfer = null;
	private static bool? projectOptionCompareText = null;
	/// <summary>
	/// File tier, filled by ProcessOptionStatement. These take precedence over the project fields
	/// whenever they are non-null, and ResetFileOptions clears them.
	/// </summary>
	private static bool? fileOptionStrict = null;
	private static bool? fileOptionInfer = null;
	private static bool? fileOptionCompareText = null;

	/// <summary>
	/// Resolves in order: the file setting, then the project setting, then the interactive
	/// defaults, and otherwise false. For example, a project set to Strict On with a file that says
	/// 'Option Strict Off' resolves to false.
	/// </summary>
	public static bool OptionStrict
	{
		get
		{
			if (fileOptionStrict != null)
				return fileOptionStrict.Value;
			else if (projectOptionStrict != null)
				return projectOptionStrict.Value;
			else if (App.IsInteractive)
				return Options.ProjectDefaults.OptionStrict;
			else
				return false;
		}
	}

	/// <summary>
	/// Uses the same cascade as OptionStrict, except that outside interactive mode the last step
	/// asks ConversionSettings.Instance.OptionInferDefault instead of returning a fixed false.
	/// </summary>
	public static bool OptionInfer
	{
		get
		{
			if (fileOptionInfer != null)
				return fileOptionInfer.Value;
			else if (projectOptionInfer != null)
				return projectOptionInfer.Value;
			else if (App.IsInteractive)
				return Options.ProjectDefaults.OptionInfer;
			else if (ConversionSettings.Instance.OptionInferDefault)
				return true;
			else
				return false;
		}
	}

	/// <summary>
	/// Compare Text has no default tier. With neither a file nor a project value it is false, and
	/// CompareMethodName then emits the Binary member.
	/// </summary>
	public static bool OptionCompareText
	{
		get
		{
			if (fileOptionCompareText != null)
				return fileOptionCompareText.Value;
			else
				return projectOptionCompareText != null && projectOptionCompareText.Value;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// These setters fill only the project tier, so a file-level Option line still wins until
	/// ResetFileOptions clears it.
	/// </summary>
	public static void SetProjectOptionStrict(bool value)
	{
		projectOptionStrict = value;
	}

	public static void SetProjectOptionInfer(bool value)
	{
		projectOptionInfer = value;
	}

	public static void SetProjectOptionCompareText(bool value)
	{
		projectOptionCompareText = value;
	}

	/// <summary>
	/// Gives the fully qualified CompareMethod member for emitted string comparisons: Text when
	/// OptionCompareText resolves true, Binary otherwise.
	/// </summary>
	public static string CompareMethodName
	{
		get
		{
			if (OptionCompareText)
				return "Microsoft.VisualBasic.CompareMethod.Text";
			else
				return "Microsoft.VisualBasic.CompareMethod.Binary";
		}
	}

	/// <summary>
	/// Clears only the project tier. Any file-level values still in place keep overriding the
	/// defaults.
	/// </summary>
	public static void ResetProjectOptions()
	{
		projectOptionStrict = null;
		projectOptionInfer = null;
		projectOptionCompareText = null;
	}

	/// <summary>
	/// Clears the file tier. If this is skipped between files, one file's Option lines keep
	/// overriding the project settings for the next file.
	/// </summary>
	public static void ResetFileOptions()
	{
		fileOptionStrict = null;
		fileOptionInfer = null;
		fileOptionCompareText = null;
	}

	/// <summary>
	/// Returns true only for recognised Option statements, which have already updated the
	/// file-level settings. Any other line that is not blank and does not start with '#' or a '
	/// comment sets codeFound, marking the end of the Option header area.
	/// </summary>
	public static bool ProcessOptionStatement(string line, ref bool codeFound)
	{
		// Only lines that begin with the word Option are read as Option statements. Strict and
		// Infer are On only when the trimmed line is exactly 'OPTION STRICT ON' or 'OPTION INFER
		// ON', ignoring case; any other form, including a bare 'Option Strict', sets the value to
		// false.
		if (TextSearch.IsAt(line, 0, "Option", true, false, true)) {
			if (TextSearch.IsAt(line, 0, "OPTION STRICT", true, false, false)) {
				if (TextSearch.EqualsIgnoreCase(line.Trim(), "OPTION STRICT ON"))
					fileOptionStrict = true;
				else
					fileOptionStrict = false;
				return true;
			} else if (TextSearch.IsAt(line, 0, "OPTION INFER", true, false, false)) {
				if (TextSearch.EqualsIgnoreCase(line.Trim(), "OPTION INFER ON"))
					fileOptionInfer = true;
				else
					fileOptionInfer = false;
				return true;
			} else if (TextSearch.IsAt(line, 0, "OPTION EXPLICIT", true, false, false) || TextSearch.IsAt(line, 0, "OPTION INFER", true, false, false)) {
				return true;
			} else if (TextSearch.IsAt(line, 0, "OPTION COMPARE", true, false, false)) {
				// Compare is Text whenever TEXT occurs anywhere in the line. 'Option Compare Text'
				// gives true and 'Option Compare Binary' gives false.
				if (TextSearch.Find(line, "TEXT", 0, false, false) > -1)
					fileOptionCompareText = true;
				else
					fileOptionCompareText = false;
				return true;
			}
		} else if (line.Trim().Length > 0 && !TextSearch.IsAt(line, 0, '#', true) && !TextSearch.IsAt(line, 0, '\'', true)) {
			codeFound = true;
		}

		return false;
	}

	/// <summary>
	/// Adds one MemberSignature for each protected name, appending it to the existing list or
	/// creating a new list. Calling this twice on the same table adds a second entry for each name.
	/// </summary>
	public static void AddProtectedObjectMethods(Dictionary<string, List<MemberSignature>> members)
	{
		foreach(string methodName in ProtectedObjectMethodNames) {
			List<MemberSignature> signatures;

			if (members.TryGetValue(methodName, out signatures))
				signatures.Add(new MemberSignature(methodName, false, "", 0, false, false));
			else
				members.Add(methodName, new List<MemberSignature>() {
					new MemberSignature(methodName, false, "", 0, false, false)
				});
		}
	}

	/// <summary>
	/// Adds one signature for each name in ObjectMethodNames. ToString and ToList get true as the
	/// sixth constructor argument and are marked with MarkAsParameterless; the other names pass
	/// false. Existing lists are appended to, never replaced.
	/// </summary>
	public static void AddObjectMethods(Dictionary<string, List<MemberSignature>> members)
	{
		foreach(string methodName in ObjectMethodNames) {
			MemberSignature signature;

			// Compares with ordinal ==, so only these exact spellings get the parameterless
			// signature.
			if (methodName == "ToString" || methodName == "ToList") {
				signature = new MemberSignature(methodName, true, "", 0, false, true);
				signature.MarkAsParameterless();
			} else
				signature = new MemberSignature(methodName, true, "", 0, false, false);

			List<MemberSignature> signatures;
			if (members.TryGetValue(methodName, out signatures))
				signatures.Add(signature);
			else
				members.Add(methodName, new List<MemberSignature>() {
					signature
				});
		}
	}

	/// <summary>
	/// Case-sensitive membership test against ProtectedObjectMethodNames.
	/// </summary>
	public static bool IsProtectedObjectMethod(string methodName)
	{
		return ProtectedObjectMethodNames.Contains(methodName);
	}

	/// <summary>
	/// Case-sensitive membership test against ObjectMethodNames.
	/// </summary>
	public static bool IsObjectMethod(string methodName)
	{
		return ObjectMethodNames.Contains(methodName);
	}

	/// <summary>
	/// Extracts the declared name from a declarator. The name part ends at whichever comes first of
	/// the word As or '='. If it ends in ')', the matching '(' is found and the word before it is
	/// returned. For 'items(10) As String' the part before As is 'items(10)', its '(' is at index
	/// 5, and the result is 'items'. For 'count = 3' the result is 'count'. An unmatched ')' gives
	/// an empty string.
	/// </summary>
	public static string GetDeclaredName(string declaration)
	{
		string nameText;
		int asIndex = TextSearch.FindWord(declaration, VbKeywords.As, 0, true);
		int equalsIndex = TextSearch.Find(declaration, '=', 0);
		// As counts only when it comes before any '='. An As inside an initializer is ignored, and
		// the name is cut at the '=' instead.
		if (asIndex > -1 && (equalsIndex == -1 || asIndex < equalsIndex))
			nameText = declaration.Substring(0, asIndex).TrimEnd();
		else if (equalsIndex > -1)
			nameText = declaration.Substring(0, equalsIndex).TrimEnd();
		else
			nameText = declaration;

		if (TextUtil.EndsWithChar(nameText, ')')) {
			int openIndex = BracketUtil.FindOpeningParen(nameText, nameText.Length - 1);
			if (openIndex > -1)
				return WordUtil.WordBefore(nameText, openIndex - 1);
			else
				return "";
		} else
			return WordUtil.WordBefore(nameText, -1);
	}

	/// <summary>
	/// True when the line starts with '&lt;' but not with '&lt;%' or '&lt;/'. The IndexOf test
	/// rules out lines with no '&lt;' at all before the IsAt calls run.
	/// </summary>
	public static bool StartsWithAttribute(string line)
	{
		return line.IndexOf('<') > -1 && TextSearch.IsAt(line, 0, '<', true) && !TextSearch.IsAt(line, 0, "<%", true, true, true) && !TextSearch.IsAt(line, 0, "</", true, true, true);
	}

	/// <summary>
	/// Recognises the Out attribute in its square-bracket form. The bare '[OUT]' or '[OUT()]' match
	/// ignoring case, and so does text ending in the InteropServices-qualified spelling tested by
	/// EndsAt. An empty string returns false.
	/// </summary>
	public static bool IsOutAttribute(string attribute)
	{
		if (attribute.Length > 0) {
			if (TextSearch.EqualsIgnoreCase(attribute, "[OUT()]"))
				return true;
			else if (TextSearch.EqualsIgnoreCase(attribute, "[OUT]") || TextSearch.EndsAt(attribute, -1, "INTEROPSERVICES.@OUT()]", false, true, false) || TextSearch.EndsAt(attribute, -1, "INTEROPSERVICES.@OUT]", false, true, false))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Returns the index of the '&gt;' that closes the last block in a run of adjacent attribute
	/// blocks starting at openIndex. For '&lt;A&gt;&lt;B&gt;Sub F()' with openIndex 0, it moves
	/// from the '&gt;' at 2 to the one at 5 and returns 5. It returns -1 when openIndex is -1, when
	/// any block is unclosed, or when the run is cancelled.
	/// </summary>
	public static int GetAttributeBlockEnd(string line, int openIndex)
	{
		if (openIndex == -1)
			return -1;

		int closeIndex = BracketUtil.FindClosing(line, openIndex);

		bool moreAttributes = true;
		while (moreAttributes) {
			if (App.Cancelled)
				return -1;

			if (closeIndex == -1)
				return -1;

			if (line.Length > closeIndex + 1) {
				// When the next character that NextChar reports after the current close is '<',
				// another block follows, and that block's closing bracket becomes the new end.
				if (TextSearch.NextChar(line, closeIndex + 1) == '<') {
					int nextOpenIndex = line.IndexOf('<', closeIndex + 1);
					closeIndex = BracketUtil.FindClosing(line, nextOpenIndex);
				} else
					moreAttributes = false;
			} else
				moreAttributes = false;
		}

		return closeIndex;
	}

	/// <summary>
	/// Decides whether an attribute's text marks an extension method. The qualified
	/// CompilerServices.Extension name matches anywhere in the text. Otherwise, after whitespace is
	/// removed, the bare Extension attribute must be the whole block or sit at its start or end in
	/// a list. squareBrackets picks '[...]' or '&lt;...&gt;' delimiters, so '&lt; Extension() &gt;'
	/// compacts to '&lt;Extension()&gt;' and matches.
	/// </summary>
	public static bool IsExtensionAttribute(string attribute, bool squareBrackets)
	{
		// C++ text may already use '::' separators. Converting them back to '.' lets the same
		// dotted tests apply to every target.
		if (App.ToCPlusPlus)
			attribute = attribute.Replace("::", ".");

		if (attribute.Contains("CompilerServices.Extension"))
			return true;
		else if (attribute.Contains("Extension")) {
			string compactAttribute = TextUtil.RemoveWhitespace(attribute);
			if (squareBrackets) {
				if (compactAttribute == "[Extension]" || TextUtil.StartsWithText(compactAttribute, "[Extension()") ||
					TextUtil.StartsWithText(compactAttribute, "[Extension,") || TextUtil.EndsWithText(compactAttribute, "Extension()]") ||
					TextUtil.EndsWithText(compactAttribute, ",Extension]"))
					return true;
			} else {
				if (compactAttribute == "<Extension>" || TextUtil.StartsWithText(compactAttribute, "<Extension()") ||
					TextUtil.StartsWithText(compactAttribute, "<Extension,") || TextUtil.EndsWithText(compactAttribute, "Extension()>") ||
					TextUtil.EndsWithText(compactAttribute, ",Extension>"))
					return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True when the trimmed line starts with Dim, Static or Const.
	/// </summary>
	public static bool StartsWithLocalDeclarationKeyword(string line)
	{
		string trimmedLine = line.TrimStart();

		return TextSearch.IsAt(trimmedLine, 0, VbKeywords.Dim, false, false, true) || TextSearch.IsAt(trimmedLine, 0, VbKeywords.Static, false, false, true) ||
			TextSearch.IsAt(trimmedLine, 0, VbKeywords.Const, false, false, true);
	}

	/// <summary>
	/// Classifies a declaration-level line by testing predicates in a fixed order, and the first
	/// match wins, so the order settles overlaps. A 'MustOverride Function' becomes
	/// AbstractMethodHeader before IsMethodHeader can see it, and a 'Delegate Sub' becomes
	/// DelegateDeclaration. Inside an interface the MustOverride, Declare, automatic-property,
	/// custom-event, field, Imports and Namespace tests are skipped. A line with a non-empty
	/// modifier that matches nothing earlier is a field.
	/// </summary>
	public static LineType GetLineType(string line, string modifier, List<string> lines, int lineIndex, bool inInterface)
	{
		if (!inInterface && IsMustOverride(line))
			return LineType.AbstractMethodHeader;
		else if (IsDelegate(line))
			return LineType.DelegateDeclaration;
		else if (!inInterface && IsDeclareStatement(line))
			return LineType.OlderStyleAPIDeclaration;
		else if (!inInterface && IsAutomaticProperty(line, lines, lineIndex))
			return LineType.AutomaticProperty;
		else if (IsMethodHeader(line))
			return LineType.MethodHeader;
		else if (IsClassHeader(line))
			return LineType.ClassHeader;
		else if (IsModuleHeader(line))
			return LineType.ModuleHeader;
		else if (IsStructureHeader(line))
			return LineType.StructureHeader;
		else if (IsInterfaceHeader(line))
			return LineType.InterfaceHeader;
		else if (IsEnumHeader(line))
			return LineType.EnumHeader;
		else if (!inInterface && IsCustomEvent(line))
			return LineType.CustomEvent;
		else if (IsEvent(line))
			return LineType.EventDeclaration;
		else if (!inInterface && modifier.Length > 0)
			return LineType.FieldDeclaration;
		else if (!inInterface && TextSearch.IsAt(line, 0, VbKeywords.Imports, true, false, true))
			return LineType.ImportsStatement;
		else if (!inInterface && TextSearch.IsAt(line, 0, VbKeywords.Namespace, true, false, true))
			return LineType.NamespaceStatement;
		else
			return LineType.Other;
	}

	/// <summary>
	/// Scans forward from startIndex to the end of the enclosing method and stops at the first line
	/// that references variableName. That line is a read unless it is an assignment directly
	/// followed by the method end, or by End Get in a getter. With isGetter, Set accessor blocks
	/// are skipped and End Get ends the scan. The result is false if no referencing line is found.
	/// </summary>
	public static bool IsVariableRead(List<string> lines, string variableName, int startIndex, bool isGetter)
	{
		bool isRead = false;
		bool inSetBlock = false;
		Stack<string> lambdaBlocks = null;
		// For a query range variable, ReferencesVariable ignores every line containing From or
		// Aggregate.
		bool isQueryVariable = QueryUtil.IsRangeVariable(variableName);

		for (int lineIndex = startIndex; lineIndex < lines.Count; lineIndex++) {
			string line = lines[lineIndex].Trim();
			if (line.Length != 0 && !TextUtil.StartsWithText(line, App.CommentMarker)) {
				string comment;
				LineUtil.SplitComment(ref line, out comment);
				// IsMethodEnd is told whether lambda blocks are currently being tracked, so its
				// answer reflects any open multi-line lambda.
				if (BlockScanner.IsMethodEnd(line, lambdaBlocks != null))
					break;

				bool lambdaStarted;

				// Runs on every code line, so lambdaBlocks stays in step with the lambda openings
				// and closings before the next IsMethodEnd check.
				BlockScanner.TrackLambdaBlocks(line, ref lambdaBlocks, out lambdaStarted);

				// In a getter, a line starting with Set begins a skipped region that lasts until a
				// line starting with Get. Lines inside that region are never checked for
				// references.
				if (isGetter) {
					if (inSetBlock) {
						if (!TextSearch.IsAt(line, 0, VbKeywords.Get, false, false, true))
							continue;
						inSetBlock = false;
						continue;
					} else if (TextSearch.IsAt(line, 0, VbKeywords.Set, false, false, true)) {
						inSetBlock = true;
						continue;
					} else if (TextSearch.IsAt(line, 0, VbKeywords.EndGet, false, false, true))
						break;
				}

				if (ReferencesVariable(line, variableName, isQueryVariable)) {
					// The next code line decides the outcome. When there is no later code line,
					// the scan ends and the result stays false.
					int nextIndex = LineUtil.NextCodeLine(lines, lineIndex + 1, true);
					if (nextIndex == -1)
						break;

					string nextLine = lines[nextIndex].Trim();
					// An assignment that is the last statement before the method end, or before
					// End Get, stores a value that is never read afterwards, so the result is
					// false.
					if (BlockScanner.IsMethodEnd(nextLine, lambdaBlocks != null) || (isGetter && TextSearch.IsAt(nextLine, 0, VbKeywords.EndGet, false, false, true))) {
						if (IsAssignmentTo(line, variableName)) {
							isRead = false;
							break;
						}
					}
					// An assignment followed directly by an Exit Function, Exit Property, Exit
					// Operator or 'return <variable>' line does not decide the result, and
					// scanning continues on the following lines.
					if (TextSearch.IsAt(nextLine, 0, VbKeywords.ExitFunction, false, false, true)
						|| TextSearch.IsAt(nextLine, 0, VbKeywords.ExitProperty, false, false, true)
						|| TextSearch.IsAt(nextLine, 0, VbKeywords.ExitOperator, false, false, true)
						|| TextSearch.EqualsIgnoreCase(nextLine, "return " + variableName))
					{
						if (IsAssignmentTo(line, variableName))
							continue;

						isRead = true;
						break;
					} else {
						isRead = true;
						break;
					}
				}
			}
		}

		return isRead;
	}

	/// <summary>
	/// A Property line, other than 'Property As', counts as automatic unless the next code line
	/// opens an accessor: a bare Get, a line ending in Get, a Get line that starts with an access
	/// modifier, or any line containing Set. A next line with no Get or Set, or no next code line
	/// at all, leaves it automatic. For example, 'Property Name As String' followed by 'Get' is not
	/// automatic.
	/// </summary>
	public static bool IsAutomaticProperty(string line, List<string> lines, int lineIndex)
	{
		if (TextSearch.FindWord(line, VbKeywords.Property, 0, true) > -1 && TextSearch.FindWord(line, VbKeywords.Property + " " + VbKeywords.As, 0, true) == -1) {
			int nextIndex = LineUtil.NextCodeLine(lines, lineIndex + 1, true);
			if (nextIndex > -1) {
				string nextLine = lines[nextIndex].Trim();
				string comment;
				LineUtil.SplitComment(ref nextLine, out comment);

				if (TextSearch.FindWord(nextLine, VbKeywords.Get, 0, true) > -1) {
					LineUtil.SplitComment(ref nextLine, out comment);
					if (nextLine == VbKeywords.Get || TextSearch.EndsAt(nextLine, -1, VbKeywords.Get, false, false, true))
						return false;

					if (GetAccessModifier(nextLine).Length > 0)
						return false;

					return true;
				} else if (TextSearch.FindWord(nextLine, VbKeywords.Set, 0, true) > -1)
					return false;
				else
					return true;
			} else
				return true;
		} else
			return false;
	}

	/// <summary>
	/// Maps a DataType to Convert method text for the target: 'System.Convert' for C#, 'Convert'
	/// otherwise, with '.' replaced by '::' for C++. Int gives 'System.Convert.ToInt32' for C# and
	/// 'Convert::ToInt32' for C++. Unmapped types such as Object give an empty string, and
	/// ConvertToType then falls back to a cast.
	/// </summary>
	public static string GetConvertMethod(DataType dataType)
	{
		string convertMethod;
		string convertClass;
		if (App.ToCSharp)
			convertClass = "System.Convert";
		else
			convertClass = "Convert";

		switch (dataType) {
			case DataType.Boolean:
				convertMethod = convertClass + ".ToBoolean";
				break;
			case DataType.String:
				convertMethod = convertClass + ".ToString";
				break;
			case DataType.Char:
				convertMethod = convertClass + ".ToChar";
				break;
			case DataType.Date:
				convertMethod = convertClass + ".ToDateTime";
				break;
			case DataType.Decimal:
				convertMethod = convertClass + ".ToDecimal";
				break;
			case DataType.Double:
				convertMethod = convertClass + ".ToDouble";
				break;
			case DataType.Float:
				convertMethod = convertClass + ".ToSingle";
				break;
			case DataType.Long:
				convertMethod = convertClass + ".ToInt64";
				break;
			case DataType.Int:
				convertMethod = convertClass + ".ToInt32";
				break;
			case DataType.Short:
				convertMethod = convertClass + ".ToInt16";
				break;
			case DataType.Byte:
				convertMethod = convertClass + ".ToByte";
				break;
			case DataType.SByte:
				convertMethod = convertClass + ".ToSByte";
				break;
			case DataType.UnsignedLong:
				convertMethod = convertClass + ".ToUInt64";
				break;
			case DataType.UnsignedInt:
				convertMethod = convertClass + ".ToUInt32";
				break;
			case DataType.UnsignedShort:
				convertMethod = convertClass + ".ToUInt16";
				break;
			default:
				convertMethod = "";
				break;
		}

		// The replacement covers the whole string, so both the namespace dot in C# style text and
		// the class-to-method dot become '::'.
		if (App.ToCPlusPlus)
			return convertMethod.Replace(".", "::");
		else
			return convertMethod;
	}

	/// <summary>
	/// Uses the same table as the DataType overload, reached through TypeNames.GetDataType on a VB
	/// type name. An unrecognised name gives an empty string.
	/// </summary>
	public static string GetConvertMethod(string typeName)
	{
		string convertMethod;
		string convertClass;
		if (App.ToCSharp)
			convertClass = "System.Convert";
		else
			convertClass = "Convert";

		switch (TypeNames.GetDataType(typeName)) {
			case DataType.Boolean:
				convertMethod = convertClass + ".ToBoolean";
				break;
			case DataType.String:
				convertMethod = convertClass + ".ToString";
				break;
			case DataType.Char:
				convertMethod = convertClass + ".ToChar";
				break;
			case DataType.Date:
				convertMethod = convertClass + ".ToDateTime";
				break;
			case DataType.Decimal:
				convertMethod = convertClass + ".ToDecimal";
				break;
			case DataType.Double:
				convertMethod = convertClass + ".ToDouble";
				break;
			case DataType.Float:
				convertMethod = convertClass + ".ToSingle";
				break;
			case DataType.Long:
				convertMethod = convertClass + ".ToInt64";
				break;
			case DataType.Int:
				convertMethod = convertClass + ".ToInt32";
				break;
			case DataType.Short:
				convertMethod = convertClass + ".ToInt16";
				break;
			case DataType.Byte:
				convertMethod = convertClass + ".ToByte";
				break;
			case DataType.SByte:
				convertMethod = convertClass + ".ToSByte";
				break;
			case DataType.UnsignedLong:
				convertMethod = convertClass + ".ToUInt64";
				break;
			case DataType.UnsignedInt:
				convertMethod = convertClass + ".ToUInt32";
				break;
			case DataType.UnsignedShort:
				convertMethod = convertClass + ".ToUInt16";
				break;
			default:
				convertMethod = "";
				break;
		}

		if (App.ToCPlusPlus)
			return convertMethod.Replace(".", "::");
		else
			return convertMethod;
	}

	/// <summary>
	/// Maps a VB conversion function to a Parse call spelled with VB type names such as Integer,
	/// Long, Short and UInteger. CDate is the exception: it gets a System-qualified DateTime.Parse
	/// for C#. Matching is case-sensitive, and CStr or any unlisted name gives an empty string.
	/// </summary>
	public static string GetParseMethod(string conversionFunction)
	{
		switch (conversionFunction) {
			case "CBool":
				return "Boolean.Parse";
			case "CChar":
				return "Char.Parse";
			case "CDate":
				if (App.ToCSharp)
					return "System.DateTime.Parse";
				else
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
	/// Like GetParseMethod, but gives Convert method text and includes CStr. No '::' substitution
	/// is applied here, so the result always uses '.'.
	/// </summary>
	public static string GetConvertMethodForFunction(string conversionFunction)
	{
		string convertClass;
		if (App.ToCSharp)
			convertClass = "System.Convert";
		else
			convertClass = "Convert";

		switch (conversionFunction) {
			case "CBool":
				return convertClass + ".ToBoolean";
			case "CStr":
				return convertClass + ".ToString";
			case "CChar":
				return convertClass + ".ToChar";
			case "CDate":
				return convertClass + ".ToDateTime";
			case "CDec":
				return convertClass + ".ToDecimal";
			case "CDbl":
				return convertClass + ".ToDouble";
			case "CSng":
				return convertClass + ".ToSingle";
			case "CByte":
				return convertClass + ".ToByte";
			case "CSByte":
				return convertClass + ".ToSByte";
			case "CInt":
				return convertClass + ".ToInt32";
			case "CLng":
				return convertClass + ".ToInt64";
			case "CShort":
				return convertClass + ".ToInt16";
			case "CUInt":
				return convertClass + ".ToUInt32";
			case "CULng":
				return convertClass + ".ToUInt64";
			case "CUShort":
				return convertClass + ".ToUInt16";
			default:
				return "";
		}
	}

	public static string GetCastForConversion(string convertMethodName)
	{
		switch (convertMethodName) {
			case "ToByte":
				return "(byte)";
			case "ToInt32":
				return "(int)";
			case "ToInt64":
				return "(long)";
			case "ToSByte":
				if (App.ToJava)
					return "(byte)";
				else
					return "(sbyte)";
			case "ToInt16":
				return "(short)";
			case "ToUInt32":
				if (App.ToJava)
					return "(int)";
				else
					return "(uint)";
			case "ToUInt64":
				if (App.ToJava)
					return "(long)";
				else
					return "(ulong)";
			case "ToUInt16":
				if (App.ToJava)
					return "(short)";
				else
					return "(ushort)";
			default:
				return "";
		}
	}

	/// <summary>
	/// Reduces array type text to its brackets and the commas outside round brackets. It walks
	/// backward so that each removal leaves the indexes still to be visited unchanged. 'int[ , ]'
	/// becomes '[,]'. Commas inside round brackets, as in a bound 'f(a, b)', are removed along with
	/// every other character.
	/// </summary>
	public static string GetRankSpecifier(string arrayText)
	{
		string result = arrayText;
		for (int charIndex = result.Length - 1; charIndex > -1; charIndex--) {
			if (result[charIndex] != '[' && result[charIndex] != ']')
				if (result[charIndex] != ',' || BracketUtil.IsInside(result, charIndex, BracketType.Round))
					result = result.Remove(charIndex, 1);
		}
		return result;
	}

	/// <summary>
	/// Returns the parenthesised bounds just before As, so 'arr(0 To 9) As Integer' gives '(0 To
	/// 9)'. It gives an empty string when there is no As after the first character, or when the
	/// character before As is not ')'.
	/// </summary>
	public static string GetArrayBounds(string declaration)
	{
		int asIndex = TextSearch.FindWord(declaration, VbKeywords.As, 0, true);
		if (asIndex > 0 && TextSearch.PreviousChar(declaration, asIndex - 1) == ')') {
			int closeIndex = declaration.LastIndexOf(')', asIndex - 1);
			int openIndex = BracketUtil.FindOpeningParen(declaration, closeIndex);
			return declaration.Substring(openIndex, 1 + closeIndex - openIndex);
		} else
			return "";
	}

	/// <summary>
	/// Reports which of Dim, Static or Const opens the line. They are tested in that order and at
	/// most one flag is set. keyword is empty when none matches. Unlike
	/// StartsWithLocalDeclarationKeyword, this method does not trim the line.
	/// </summary>
	public static void GetLocalDeclarationKeyword(string line, out string keyword, out bool isDim, out bool isStatic, out bool isConst)
	{
		isDim = TextSearch.IsAt(line, 0, VbKeywords.Dim, true, false, true);
		isStatic = false;
		isConst = false;

		if (isDim)
			keyword = VbKeywords.Dim;
		else {
			isStatic = TextSearch.IsAt(line, 0, VbKeywords.Static, true, false, true);
			if (isStatic)
				keyword = VbKeywords.Static;
			else {
				isConst = TextSearch.IsAt(line, 0, VbKeywords.Const, true, false, true);
				if (isConst)
					keyword = VbKeywords.Const;
				else
					keyword = "";
			}
		}
	}

	/// <summary>
	/// True when the text parses as a type, after unwrapping Nullable(Of T) to T, whose data type
	/// is String, Char, unsigned Integer or Date. AnalyzeSelectCase applies this to the select
	/// expression text.
	/// </summary>
	private static bool IsStringLikeType(string typeText)
	{
		string baseName;
		string typeArguments;
		string arraySuffix;

		if (TypeNames.TryParseGenericType(typeText, out baseName, out typeArguments, out arraySuffix, false, false)) {
			string typeName;
			if (typeArguments.Length > 0 && TypeNames.IsNullableType(baseName))
				typeName = BracketUtil.GetContents(typeArguments, 0);
			else
				typeName = baseName;

			DataType dataType = TypeNames.GetDataType(typeName);
			if (dataType == DataType.String)
				return true;
			else if (dataType == DataType.Char || dataType == DataType.UnsignedInt || dataType == DataType.Date)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Decides how a Select Case can be emitted by reading its Case lines up to the matching End
	/// Select. selectExpression is the text after 'Select Case', parenthesised when
	/// NeedsParentheses asks for it. requiresIfElse is set for a string-like expression or a
	/// non-literal Case item, and for a range or Is clause in C++. hasDuplicateDeclarations flags a
	/// repeated Dim name for C# and Java, or any Dim for C++.
	/// </summary>
	public static void AnalyzeSelectCase(string line, List<string> lines, int lineIndex, out string selectExpression, out bool requiresIfElse, out bool hasDuplicateDeclarations)
	{
		requiresIfElse = false;
		hasDuplicateDeclarations = false;

		int selectIndex = TextSearch.FindWord(line, VbKeywords.SelectCase, 0, true);

		selectExpression = line.Substring(selectIndex + VbKeywords.SelectCase.Length).Trim();

		// Wrapping in parentheses here is undone where needed by StripParentheses and GetContents
		// further on.
		if (LineUtil.NeedsParentheses(selectExpression))
			selectExpression = "(" + selectExpression + ")";

		string innerExpression;

		if (TextUtil.StartsWithChar(selectExpression, '('))
			innerExpression = BracketUtil.GetContents(selectExpression, 0);
		else
			innerExpression = selectExpression;

		// Returns early with hasDuplicateDeclarations still false, without scanning any Case
		// lines.
		if (IsStringLikeType(innerExpression)) {
			requiresIfElse = true;
			return;
		}

		bool allCasesNumeric = true;
		// When the expression infers as String or Object and every Case value is an integer
		// literal, the End Select step below wraps it as Convert.ToInt32(...) for the target. For
		// example, 'Select Case s' with 'Case 1, 2' becomes a switch on the converted value.
		DataType expressionType = TypeNames.InferDataType(innerExpression);
		bool isStringOrObject = expressionType == DataType.String || expressionType == DataType.Object;

		List<string> declaredNames = null;
		// Depth starts at 1 for this Select. Each nested line starting with 'Select' adds one and
		// each End Select takes one away, and only lines at depth 1 count as this block's cases or
		// declarations.
		int selectDepth = 1;

		int caseCount = 0;
		for (int currentIndex = lineIndex + 1; currentIndex < lines.Count; currentIndex++) {
			string currentLine = lines[currentIndex].Trim();
			if (currentLine.Length != 0 && !TextUtil.StartsWithText(currentLine, App.CommentMarker)) {
				if (TextSearch.IsAt(currentLine, 0, VbKeywords.EndSelect, false, false, true)) {
					selectDepth--;
					if (selectDepth == 0) {
						if (isStringOrObject && allCasesNumeric && !requiresIfElse) {
							if (App.ToCSharp)
								selectExpression = "System.Convert.ToInt32(" + LineUtil.StripParentheses(selectExpression) + ")";
							else if (App.ToCPlusPlus)
								selectExpression = "Convert::ToInt32(" + LineUtil.StripParentheses(selectExpression) + ")";
							else if (App.ToJava)
								selectExpression = "Convert.ToInt32(" + LineUtil.StripParentheses(selectExpression) + ")";
						}
						break;
					}
				} else if (TextSearch.IsAt(currentLine, 0, "Select", false, false, true)) {
					selectDepth++;
					continue;
				} else if (selectDepth <= 1) {
					if (TextSearch.IsAt(currentLine, 0, VbKeywords.Case, false, false, true)) {
						// A Case Else seen before any other Case clears allCasesNumeric, so a
						// Select with nothing but Case Else is never wrapped in Convert.ToInt32.
						if (TextSearch.IsAt(currentLine, 0, VbKeywords.CaseElse, false, false, true)) {
							if (caseCount == 0)
								allCasesNumeric = false;
						} else {
							caseCount++;

							UserTypes.Instance.ResolveAliases(ref currentLine, true);
							LibraryTypes.Instance.ResolveAliases(ref currentLine, true);

							// 'Case Is = 5' without a comma is reduced to 'Case 5', so the single
							// value is then judged as a plain literal.
							if (currentLine.IndexOf('=') > -1 && TextUtil.StartsWithText(currentLine, VbKeywords.Case + " " + VbKeywords.Is + " =") && currentLine.IndexOf(',') == -1) {
								currentLine = TextSearch.ReplaceWord(currentLine, " " + VbKeywords.Is + " = ", " ", false, false, true);
								currentLine = TextSearch.ReplaceWord(currentLine, " " + VbKeywords.Is + " =", " ", false, false, true);
							}

							if (!requiresIfElse) {
								string comment;
								LineUtil.SplitComment(ref currentLine, out comment);

								int caseIndex = TextSearch.FindWord(currentLine, VbKeywords.Case, 0, true);

								// Each comma-separated item after Case is judged on its own; for
								// 'Case 1, 2, 3' the items are '1', '2' and '3'. A break stops
								// judging the rest of this line only.
								foreach(string caseItem in TextSearch.Split(LineUtil.StripParentheses(currentLine.Substring(caseIndex + VbKeywords.Case.Length).Trim()), ',', true)) {
									string caseValue = caseItem.Trim();

									// For Java a range or Is clause only blocks the numeric
									// rewrite. For C++ it also forces an If/Else chain. For C#,
									// such items fall through to the literal and identifier tests
									// below.
									if (App.ToJava) {
										if (TextSearch.IsRangeOrIsClause(caseValue)) {
											allCasesNumeric = false;
											break;
										}
									} else if (App.ToCPlusPlus && TextSearch.IsRangeOrIsClause(caseValue)) {
										requiresIfElse = true;
										allCasesNumeric = false;
										break;
									}

									// A literal matters only when the expression is String or
									// Object. An integer literal keeps allCasesNumeric, while any
									// other literal, such as '1.5' or a string, clears it.
									if (LineUtil.IsLiteral(caseValue)) {
										if (isStringOrObject && !NumberUtil.IsIntegerLiteral(caseValue))
											allCasesNumeric = false;
									} else if (WordUtil.IsIdentifier(caseValue)) {
										string baseName;
										string typeArguments;
										string arraySuffix;

										if (!TypeNames.TryParseGenericType(caseValue, out baseName, out typeArguments, out arraySuffix, false, false))
											continue;

										requiresIfElse = true;
										allCasesNumeric = false;
										break;
									} else {
										requiresIfElse = true;
										allCasesNumeric = false;
										break;
									}
								}
							}
						}
						continue;
					} else if (!hasDuplicateDeclarations && TextSearch.IsAt(currentLine, 0, VbKeywords.Dim, false, false, true)) {
						if (App.ToCSharp || App.ToJava) {
							int dimIndex = TextSearch.Find(currentLine, VbKeywords.Dim, 0, false, true);
							string declaredName = WordUtil.IdentifierAfter(currentLine, dimIndex + VbKeywords.Dim.Length);

							if (declaredNames == null)
								declaredNames = new List<string>();

							if (declaredNames.Contains(declaredName))
								hasDuplicateDeclarations = true;
							else
								declaredNames.Add(declaredName);
						} else if (App.ToCPlusPlus) {
							hasDuplicateDeclarations = true;
						}

						continue;
					}
				}
			}
		}
	}

	/// <summary>
	/// True when the line contains both '.Init' and 'Page_Init' anywhere.
	/// </summary>
	public static bool IsPageInit(string line)
	{
		return TextSearch.Find(line, ".Init", 0, false, false) > -1 && TextSearch.Find(line, "Page_Init", 0, false, false) > -1;
	}

	/// <summary>
	/// Like the predicates that follow, this searches the whole line with FindWord for the keyword
	/// plus a trailing space. The keyword can therefore come after modifiers, as in 'Private Class
	/// Foo'.
	/// </summary>
	public static bool IsClassHeader(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Class + " ", 0, true) > -1)
			return true;
		
		return false;
	}

	public static bool IsModuleHeader(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Module + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsStructureHeader(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Structure + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsEnumHeader(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Enum + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsInterfaceHeader(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Interface + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool HasDefaultModifier(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Default + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsProperty(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Property + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsFunction(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Function + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsEvent(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Event + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsCustomEvent(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.CustomEvent + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsOperator(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Operator + " ", 0, true) > -1)
			return true;

		return false;
	}

	/// <summary>
	/// Private counterpart used by GetLineType to send MustOverride lines to AbstractMethodHeader
	/// outside interfaces.
	/// </summary>
	private static bool IsMustOverride(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.MustOverride + " ", 0, true) > -1)
			return true;

		return false;
	}

	public static bool IsDelegate(string line)
	{
		if (TextSearch.FindWord(line, VbKeywords.Delegate + " ", 0, true) > -1)
			return true;

		return false;
	}

	/// <summary>
	/// Takes the word that begins one character past the Structure keyword, so 'Public Structure
	/// Point' gives 'Point'. GetInterfaceName, GetClassName, GetModuleName and GetEnumName follow
	/// the same scheme with their own keywords.
	/// </summary>
	public static string GetStructureName(string line)
	{
		int nameIndex = TextSearch.FindWord(line, VbKeywords.Structure, 0, true) + VbKeywords.Structure.Length + 1;
		return WordUtil.WordAfter(line, nameIndex);
	}

	public static string GetInterfaceName(string line)
	{
		int nameIndex = TextSearch.FindWord(line, VbKeywords.Interface, 0, true) + VbKeywords.Interface.Length + 1;
		return WordUtil.WordAfter(line, nameIndex);
	}

	/// <summary>
	/// Finds the name in a method header after cutting off leading attribute blocks. The name ends
	/// at the first '(' or, for angle-bracket type arguments, at the matching '&lt;'. Without '('
	/// it ends at Handles or Implements. An As before that end wins. In 'Public Function Sum(a As
	/// Integer) As Integer' the '(' at 19 comes before the As at 22, so the word before index 19,
	/// 'Sum', is returned.
	/// </summary>
	public static string GetMethodName(string line)
	{
		int nameEnd;

		if (TextSearch.IsAt(line, 0, '<', true)) {
			int attributeStart = line.IndexOf('<');
			int attributeEnd = GetAttributeBlockEnd(line, attributeStart);
			if (attributeEnd > -1)
				line = line.Substring(attributeEnd + 1);
		}

		int parenIndex = line.IndexOf('(');
		int asIndex;

		if (parenIndex > -1) {
			nameEnd = parenIndex;
			// A '>' just before the '(' closes an angle-bracket type argument list, so the name
			// ends at the matching '<'. If that '<' cannot be found, the name is empty.
			if (TextSearch.PreviousChar(line, parenIndex - 1) == '>') {
				int angleCloseIndex = line.LastIndexOf('>', parenIndex);
				nameEnd = BracketUtil.FindOpeningAngle(line, angleCloseIndex);

				if (nameEnd == -1)
					return "";
			}
		} else {
			int handlesIndex = TextSearch.FindWord(line, " " + VbKeywords.Handles, 0, true);
			if (handlesIndex > -1)
				nameEnd = handlesIndex;
			else {
				int implementsIndex = TextSearch.FindWord(line, " " + VbKeywords.Implements, 0, true);
				if (implementsIndex > -1)
					nameEnd = implementsIndex;
				else
					nameEnd = -1;
			}
		}

		asIndex = TextSearch.FindWord(line, VbKeywords.As, 0, true);

		if (asIndex > -1) {
			if (nameEnd == -1 || nameEnd > asIndex)
				return WordUtil.WordBefore(line, asIndex - 1);
			else
				return WordUtil.WordBefore(line, nameEnd - 1);
		} else if (nameEnd == -1)
			return WordUtil.WordBefore(line, line.Length - 1);
		else
			return WordUtil.WordBefore(line, nameEnd - 1);
	}

	/// <summary>
	/// A declaration counts as array-like when the name carries bounds ('x() As Integer'), when the
	/// type ends in a parenthesis group that is not '(Of ...)', or when the type is List(Of ...),
	/// ArrayList or Collection. For C++, 'new array&lt;' anywhere also counts. A type starting with
	/// 'new ' and ending in ')' is skipped by the second test, since its parentheses hold
	/// constructor arguments.
	/// </summary>
	public static bool IsArrayDeclaration(string declaration)
	{
		int asIndex = TextSearch.FindWord(declaration, VbKeywords.As, 0, true);

		if (asIndex > -1) {
			if (TextSearch.PreviousChar(declaration, asIndex - 1) == ')')
				return true;

			string typeText = LineUtil.TextAfter(declaration, asIndex + VbKeywords.As.Length, SearchOptions.None).Trim();
			if (TextUtil.EndsWithChar(typeText, ')') && TextSearch.IsAt(typeText, 0, "new ", false, false, true) == false) {
				int openIndex = BracketUtil.FindOpening(typeText, typeText.Length - 1);
				if (openIndex > -1 && TextSearch.IsAt(typeText, openIndex, "(Of ", false, false, true) == false)
					return true;
			}

			if (TextUtil.StartsWithText(typeText, "List(Of ") || TextUtil.StartsWithText(typeText, "System.Collections.Generic.List(Of "))
				return true;
			else if (TextUtil.StartsWithText(typeText, "ArrayList") || TextUtil.StartsWithText(typeText, "Collection"))
				return true;
		}

		if (App.ToCPlusPlus && TextSearch.Find(declaration, "new array<", 0, false, false) > -1)
			return true;

		return false;
	}

	/// <summary>
	/// Returns the type after the last ' As' that is not inside round brackets, so parameter types
	/// are skipped: 'Function F(a As Integer) As String' gives 'String'. The text is then cleaned
	/// of a leading attribute, a property initializer, a 'new' prefix with its From, With and
	/// argument list, a trailing With, and Implements and Handles clauses. isArrayType is set only
	/// when what remains is one complete parenthesised group.
	/// </summary>
	public static string GetAsType(string line, out bool isArrayType)
	{
		isArrayType = false;

		int asIndex = line.Length;
		while ((asIndex = TextSearch.FindWordReverse(line, " As", asIndex - 1, true)) > -1) {
			if (!BracketUtil.IsInside(line, asIndex, BracketType.Round))
				break;
		}
		if (asIndex > -1) {
			string typeText = line.Substring(asIndex + 2 + VbKeywords.As.Length).Trim();

			if (TextUtil.StartsWithChar(typeText, '<')) {
				int attributeEnd = BracketUtil.FindClosing(typeText, 0);
				if (attributeEnd > -1)
					typeText = typeText.Substring(attributeEnd + 1).TrimStart();
			}

			if (TextSearch.FindWord(line, VbKeywords.Property, 0, true) > -1) {
				int equalsIndex = typeText.IndexOf('=');
				if (equalsIndex > -1)
					typeText = typeText.Substring(0, equalsIndex).TrimEnd();
			}

			// 'new List(Of Integer) From {1}' reduces to 'List(Of Integer)'. The prefix is
			// dropped, From and With are cut, and a trailing argument list is removed unless it is
			// the '(Of ' list.
			if (TextUtil.StartsWithText(typeText, "new ")) {
				typeText = typeText.Substring("new ".Length);

				int fromIndex = TextSearch.FindWord(typeText, "From", 0, false);
				if (fromIndex > -1)
					typeText = typeText.Substring(0, fromIndex).TrimEnd();

				int withIndex = TextSearch.FindWord(typeText, VbKeywords.With, 0, true);
				if (withIndex > -1)
					typeText = typeText.Substring(0, withIndex).TrimEnd();

				if (TextUtil.EndsWithChar(typeText, ')')) {
					int argumentsStart = BracketUtil.FindOpening(typeText, typeText.Length - 1);
					if (argumentsStart > -1 && !TextSearch.IsAt(typeText, argumentsStart, "(Of ", false, false, true))
						typeText = typeText.Substring(0, argumentsStart).TrimEnd();
				}
			}

			int parenIndex = TextSearch.Find(typeText, '(', 0);
			if (parenIndex > -1) {
				int closeIndex = BracketUtil.FindClosingParen(typeText, parenIndex);
				if (closeIndex > -1 && closeIndex + 1 < typeText.Length &&
					TextSearch.IsAt(typeText, closeIndex + 1, VbKeywords.With, true, false, true))
					typeText = typeText.Substring(0, closeIndex + 1);
			}

			int implementsIndex = TextSearch.FindWord(typeText, VbKeywords.Implements, 0, true);
			if (implementsIndex > -1)
				typeText = typeText.Substring(0, implementsIndex).TrimEnd();

			int handlesIndex = TextSearch.FindWord(typeText, VbKeywords.Handles, 0, true);
			if (handlesIndex > -1)
				typeText = typeText.Substring(0, handlesIndex).TrimEnd();

			// The whole remaining text must be a single bracket pair, with the '(' at index 0
			// closing at the last index. '(Integer)' qualifies, while '(A)(B)' does not.
			if (TextUtil.StartsWithChar(typeText, '(') && TextUtil.EndsWithChar(typeText, ')') && BracketUtil.FindClosing(typeText, 0) == typeText.Length - 1)
				isArrayType = true;

			return typeText;
		} else
			return "";
	}

	/// <summary>
	/// Takes the identifier just before the first '(', so 'Delegate Sub Handler(x As Integer)'
	/// gives 'Handler'. A line without parentheses gives an empty string.
	/// </summary>
	public static string GetDelegateName(string line)
	{
		int parenIndex = line.IndexOf('(');
		if (parenIndex > -1)
			return WordUtil.IdentifierBefore(line, parenIndex - 1);
		else
			return "";
	}

	/// <summary>
	/// Returns the first '(Of ...)' group including its parentheses, such as '(Of T, U)' from
	/// 'Class Pair(Of T, U)'. It is empty when there is no such group or it is unclosed.
	/// </summary>
	public static string GetTypeParameterClause(string line)
	{
		int ofIndex = TextSearch.Find(line, "(Of ", 0, false, true);

		if (ofIndex > -1) {
			int closeIndex = BracketUtil.FindClosing(line, ofIndex);

			if (closeIndex > -1)
				return line.Substring(ofIndex, 1 + closeIndex - ofIndex);
		}

		return "";
	}

	/// <summary>
	/// Splits the trimmed text before the first '(' into words. It returns the word after the first
	/// Function or Sub found at positions 1 to 3, otherwise the word at position 5. For 'Private
	/// Declare Function Ping Lib "x" ()', Function is at position 2, so 'Ping' is returned. A
	/// charset word such as Auto pushes Function to position 3.
	/// </summary>
	public static string GetDeclareName(string line)
	{
		int parenIndex = line.Trim().IndexOf('(');

		if (parenIndex > -1) {
			string[] words = TextSearch.Split(line.Trim().Substring(0, parenIndex), ' ', false);
			if (words[1] == VbKeywords.Function || words[1] == VbKeywords.Sub)
				return words[2];
			if (words[2] == VbKeywords.Function || words[2] == VbKeywords.Sub)
				return words[3];
			if (words[3] == VbKeywords.Function || words[3] == VbKeywords.Sub)
				return words[4];
			return words[5];
		}

		return "";
	}

	/// <summary>
	/// Requires the word Declare, followed anywhere after it by Function or Sub.
	/// </summary>
	private static bool IsDeclareStatement(string line)
	{
		int declareIndex = TextSearch.FindWord(line, "Declare", 0, true);

		if (declareIndex > -1) {
			if (TextSearch.FindWord(line, VbKeywords.Function, declareIndex, true) > -1)
				return true;

			if (TextSearch.FindWord(line, VbKeywords.Sub, declareIndex, true) > -1)
				return true;
		}

		return false;
	}

	/// <summary>
	/// A header has Function, Sub, Property or Operator followed by a space, unless that keyword is
	/// followed directly by As. The IndexOfText test on each keyword filters lines before the word
	/// searches run.
	/// </summary>
	public static bool IsMethodHeader(string line)
	{
		if (TextUtil.IndexOfText(line, VbKeywords.Function) > -1 && TextSearch.FindWord(line, VbKeywords.Function + " ", 0, true) > -1 && TextSearch.FindWord(line, VbKeywords.Function + " " + VbKeywords.As, 0, true) == -1)
			return true;

		if (TextUtil.IndexOfText(line, VbKeywords.Sub) > -1 && TextSearch.FindWord(line, VbKeywords.Sub + " ", 0, true) > -1 && TextSearch.FindWord(line, VbKeywords.Sub + " " + VbKeywords.As, 0, true) == -1)
			return true;

		if (TextUtil.IndexOfText(line, VbKeywords.Property) > -1 && TextSearch.FindWord(line, VbKeywords.Property + " ", 0, true) > -1 && TextSearch.FindWord(line, VbKeywords.Property + " " + VbKeywords.As, 0, true) == -1)
			return true;

		if (TextUtil.IndexOfText(line, VbKeywords.Operator) > -1 && TextSearch.FindWord(line, VbKeywords.Operator + " ", 0, true) > -1 && TextSearch.FindWord(line, VbKeywords.Operator + " " + VbKeywords.As, 0, true) == -1)
			return true;

		return false;
	}

	/// <summary>
	/// Recognises a Set accessor: a bare 'Set', 'Set(' or 'Set (' with a parameter list, or Set
	/// after one of the listed access-modifier combinations. A line such as 'Set x = y', which only
	/// starts with the word, is rejected.
	/// </summary>
	public static bool IsSetAccessor(string line)
	{
		if (TextUtil.IndexOfText(line, VbKeywords.Set) > -1) {
			if (line == VbKeywords.Set || TextUtil.StartsWithText(line, VbKeywords.Set + "(") || TextUtil.StartsWithText(line, VbKeywords.Set + " (") ||
				TextSearch.IsAt(line, 0, VbKeywords.Private + " " + VbKeywords.Set, false, false, true)
				|| TextSearch.IsAt(line, 0, VbKeywords.Friend + " " + VbKeywords.Set, false, false, true)
				|| TextSearch.IsAt(line, 0, VbKeywords.Protected + " " + VbKeywords.Set, false, false, true)
				|| TextSearch.IsAt(line, 0, VbKeywords.Protected + " " + VbKeywords.Friend + " " + VbKeywords.Set, false, false, true)
				|| TextSearch.IsAt(line, 0, VbKeywords.Private + " " + VbKeywords.Protected + " " + VbKeywords.Set, false, false, true))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Unlike IsSetAccessor, the line must equal one of these forms exactly. A Get with a parameter
	/// list, a comment or other trailing text does not match.
	/// </summary>
	public static bool IsGetAccessor(string line)
	{
		if (TextUtil.IndexOfText(line, VbKeywords.Get) > -1) {
			if (line == VbKeywords.Get
				|| line == VbKeywords.Private + " " + VbKeywords.Get
				|| line == VbKeywords.Friend + " " + VbKeywords.Get
				|| line == VbKeywords.Protected + " " + VbKeywords.Get
				|| line == VbKeywords.Protected + " " + VbKeywords.Friend + " " + VbKeywords.Get
				|| line == VbKeywords.Private + " " + VbKeywords.Protected + " " + VbKeywords.Get)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Reports whether the line uses variableName as a value, checking each word occurrence in
	/// turn. An occurrence followed by '(' or '[' is skipped, unless the text before it is exactly
	/// ReDim or ReDim Preserve, which counts. Also not counted are occurrences followed by '.',
	/// named arguments, NameOf( arguments, and those preceded by new, return, Of, As, Is or IsNot.
	/// One ending the line counts unless it follows ' As' or ' As new'.
	/// </summary>
	public static bool ReferencesVariable(string line, string variableName, bool isQueryVariable)
	{
		// For a query range variable, any line containing From or Aggregate returns false at once.
		if (isQueryVariable && (TextSearch.FindWord(line, "from", 0, false) > -1 || TextSearch.FindWord(line, "aggregate", 0, false) > -1))
			return false;

		int nameIndex = -1;
		while ((nameIndex = TextSearch.FindWord(line, variableName, nameIndex + 1, false)) > -1) {
			int afterIndex = nameIndex + variableName.Length;

			if (line.Length > afterIndex) {
				char nextChar = TextSearch.NextChar(line, nameIndex + variableName.Length);

				if (nextChar == '(') {
					string textBefore = line.Substring(0, nameIndex).Trim();
					if (textBefore == VbKeywords.ReDim || textBefore == VbKeywords.ReDimPreserve)
						return true;
				}

				// continue moves on to the next occurrence, because the loop's next search begins
				// one past the current index.
				switch (nextChar) {
					case '(':
					case '[':
						continue;
				}

				if (nextChar != '.' && !BlockScanner.IsNamedArgument(line, variableName, nameIndex) && !TextSearch.EndsAt(line, nameIndex - 1, "NameOf(", true, false, false)) {
					string wordBefore = WordUtil.WordBefore(line, nameIndex - 1);

					if (nameIndex <= 0 || (wordBefore != "new" && wordBefore != "return" &&
						wordBefore != "Of" && wordBefore != VbKeywords.As &&
						wordBefore != VbKeywords.Is &&
						wordBefore != VbKeywords.IsNot))
						return true;
				}
			} else {
				string textBefore = line.Substring(0, nameIndex).Trim();
				if (TextUtil.EndsWithText(textBefore, " As") || TextUtil.EndsWithText(textBefore, " As new"))
					return false;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True when the line begins with variableName directly followed, ignoring whitespace, by =,
	/// +=, -=, /=, *= or &amp;=. Only the start of the line is tested, so 'x = y' assigns to x but
	/// 'If x = y Then' does not.
	/// </summary>
	public static bool IsAssignmentTo(string line, string variableName)
	{
		if (line.IndexOf('=') == -1)
			return false;

		if (TextSearch.IsAt(line, 0, variableName, true, false, false)) {
			string compactLine = TextUtil.RemoveWhitespace(line);
			if (TextSearch.IsAt(compactLine, 0, variableName + "=", false, false, false) || TextSearch.IsAt(compactLine, 0, variableName + "+=", false, false, false) || TextSearch.IsAt(compactLine, 0, variableName + "-=", false, false, false)
				|| TextSearch.IsAt(compactLine, 0, variableName + "/=", false, false, false) || TextSearch.IsAt(compactLine, 0, variableName + "*=", false, false, false) || TextSearch.IsAt(compactLine, 0, variableName + "&=", false, false, false))
				return true;
		}

		return false;
	}

	public static bool IsShared(string line)
	{
		return TextSearch.FindWord(line, VbKeywords.Shared, 0, true) > -1;
	}

	/// <summary>
	/// Qualified spellings always match. The bare name 'Collection', in any case, counts only when
	/// it is neither imported as System.Collections.ObjectModel.Collection nor a user-defined type,
	/// because either of those gives the name another meaning.
	/// </summary>
	public static bool IsVbCollection(string typeName)
	{
		if (CollectionTypeNames.Contains(typeName)) {
			if (typeName.IndexOf('.') == -1 && TextSearch.EqualsIgnoreCase(typeName, "Collection")) {
				if (TypeNames.IsImported("Collection", "System.Collections.ObjectModel.Collection"))
					return false;
				else if (UserTypes.Instance.HasType("Collection"))
					return false;
				else
					return true;
			} else
				return true;
		} else
			return false;
	}

	/// <summary>
	/// Finds the nearest '#' at or before index and the next '#' after it. The position is inside a
	/// date literal when the text between them holds only digits, spaces, '-', '/', ':' and the
	/// letters a, p and m in either case.
	/// </summary>
	public static bool IsInDateLiteral(string line, int index)
	{
		int openIndex = line.LastIndexOf('#', index);
		if (openIndex > -1) {
			int closeIndex = line.IndexOf('#', openIndex + 1);
			if (closeIndex > openIndex && IsDateLiteralText(line.Substring(openIndex + 1, closeIndex - openIndex - 1)))
				return true;
		}

		return false;
	}

	public static bool IsDateLiteralText(string text)
	{
		return !TextSearch.ContainsOtherChars(text, "0123456789 -/:aApPmM");
	}

	/// <summary>
	/// Splits an Event line into its name and delegate type. Without an As, the name runs from
	/// after Event to '(' or the line end, and handlerTypeName is the name plus 'EventHandler', so
	/// 'Event Changed(x As Integer)' gives 'Changed' and 'ChangedEventHandler'. With 'Event Changed
	/// As Handler(Of T)', delegateType is 'Handler', delegateTypeArguments is '(Of T)', and
	/// handlerTypeName stays empty.
	/// </summary>
	public static void ParseEventDeclaration(string line, out string eventName, out string handlerTypeName, out string delegateType, out string delegateTypeArguments)
	{
		int parenIndex = line.IndexOf('(');

		int asIndex = TextSearch.FindWord(line, VbKeywords.As, 0, true);
		// An As that comes after the '(' belongs to a parameter, so the event is treated as having
		// no As clause.
		if (parenIndex > -1 && asIndex > parenIndex)
			asIndex = -1;

		if (asIndex == -1) {
			int nameIndex = TextSearch.FindWord(line, VbKeywords.Event, 0, true) + VbKeywords.Event.Length + 1;

			if (parenIndex == -1)
				eventName = line.Substring(nameIndex).Trim();
			else
				eventName = line.Substring(nameIndex, parenIndex - nameIndex).Trim();

			handlerTypeName = eventName + "EventHandler";
			delegateType = "";
			delegateTypeArguments = "";
		} else {
			handlerTypeName = "";

			int typeIndex = asIndex + VbKeywords.As.Length;
			delegateType = WordUtil.IdentifierAfter(line, typeIndex);

			eventName = WordUtil.WordBefore(line, asIndex - 1).Trim();

			int afterTypeIndex = TextUtil.IndexOfText(line, delegateType, typeIndex) + delegateType.Length;
			if (afterTypeIndex < line.Length && TextSearch.IsAt(line, afterTypeIndex, "(Of ", true, false, true)) {
				int ofIndex = line.IndexOf('(', afterTypeIndex);

				int closeIndex = BracketUtil.FindClosing(line, ofIndex);
				delegateTypeArguments = line.Substring(ofIndex, 1 + closeIndex - ofIndex);
			} else
				delegateTypeArguments = "";
		}
	}

	/// <summary>
	/// Passes the text that BracketUtil.GetContentsFrom gives for the first '(' to
	/// MethodHeaderParser.Parse and returns only the parsed method name. Without a '(' the result
	/// is an empty string.
	/// </summary>
	public static string GetHeaderMethodName(string line)
	{
		int parenIndex = line.IndexOf('(');

		if (parenIndex > -1) {
			string modifiers, methodName, returnType, typeParameters;
			bool isFunction, isShared;
			string parameters, handles, implementsClause;

			VBToCPlusConverter.MethodHeaderParser.Parse
				(BracketUtil.GetContentsFrom(line, parenIndex), out modifiers, out methodName, out returnType,
					out typeParameters, out isFunction, out isShared, out parameters, out handles, "", out implementsClause);

			return methodName;
		} else
			return "";
	}

	/// <summary>
	/// Detects a constructor header by the word sequence 'Sub new'.
	/// </summary>
	public static bool IsConstructor(string line)
	{
		return TextSearch.FindWord(line, VbKeywords.Sub + " new", 0, true) > -1;
	}

	/// <summary>
	/// Returns the loop variable only when no As appears between For Each and In. 'For Each item In
	/// list' gives 'item', but 'For Each item As Foo In list' gives an empty string.
	/// </summary>
	public static string GetForEachVariable(string line)
	{
		int forEachIndex = TextSearch.Find(line, VbKeywords.ForEach + " ", 0, false, true);
		string variableName = WordUtil.WordAfter(line, forEachIndex + (VbKeywords.ForEach + " ").Length);

		int inIndex = TextSearch.FindWord(line, VbKeywords.In, forEachIndex, true);
		int asIndex = TextSearch.FindWord(line, VbKeywords.As, forEachIndex, true);
		if (asIndex > forEachIndex && asIndex < inIndex)
			return "";

		return variableName;
	}

	/// <summary>
	/// Returns the leading access modifier, including the two-word forms 'Private Protected' and
	/// 'Protected Friend', or an empty string. Only the start of the trimmed line is read, so
	/// 'Shared Public Sub F()' returns nothing.
	/// </summary>
	public static string GetAccessModifier(string line)
	{
		string trimmedLine = line.TrimStart();

		if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.Public, false, false, true))
			return VbKeywords.Public;
		else if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.Private, false, false, true)) {
			if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.Private + " " + VbKeywords.Protected, false, false, true))
				return VbKeywords.Private + " " + VbKeywords.Protected;
			else
				return VbKeywords.Private;
		} else if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.Friend, false, false, true))
			return VbKeywords.Friend;
		else if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.Protected, false, false, true)) {
			if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.Protected + " " + VbKeywords.Friend, false, false, true))
				return VbKeywords.Protected + " " + VbKeywords.Friend;
			else
				return VbKeywords.Protected;
		} else
			return "";
	}

	/// <summary>
	/// Only method, abstract-method, class, module and structure headers count here. Interface and
	/// enum headers do not.
	/// </summary>
	public static bool IsBlockHeader(LineType lineType)
	{
		if (lineType == LineType.MethodHeader || lineType == LineType.AbstractMethodHeader || lineType == LineType.ClassHeader || lineType == LineType.ModuleHeader || lineType == LineType.StructureHeader)
			return true;
		else
			return false;
	}

	public static bool IsMemberDeclaration(LineType lineType)
	{
		if (lineType == LineType.OlderStyleAPIDeclaration || lineType == LineType.AutomaticProperty || lineType == LineType.FieldDeclaration || lineType == LineType.EventDeclaration)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Compares the simple name, after GetSimpleName removes any qualifier, with the listed control
	/// array names, so 'X.TextBoxArray' matches. The EndsWithText test filters names before that
	/// call.
	/// </summary>
	public static bool IsControlArrayType(string typeName)
	{
		if (TextUtil.EndsWithText(typeName, "Array")) {
			typeName = LineUtil.GetSimpleName(typeName);

			switch (typeName) {
				case "ButtonArray":
				case "CheckBoxArray":
				case "CheckedListBoxArray":
				case "ComboBoxArray":
				case "DirListBoxArray":
				case "DriveListBoxArray":
				case "FileListBoxArray":
				case "GroupBoxArray":
				case "HScrollBarArray":
				case "LabelArray":
				case "ListBoxArray":
				case "MenuItemArray":
				case "PanelArray":
				case "PictureBoxArray":
				case "RadioButtonArray":
				case "TabControlArray":
				case "TextBoxArray":
				case "TimerArray":
				case "VScrollBarArray":
					return true;
			}
		}

		return false;
	}

	public static string GetClassName(string line)
	{
		int nameIndex = TextSearch.FindWord(line, VbKeywords.Class, 0, true) + VbKeywords.Class.Length + 1;
		return WordUtil.WordAfter(line, nameIndex);
	}

	public static string GetModuleName(string line)
	{
		int nameIndex = TextSearch.FindWord(line, VbKeywords.Module, 0, true) + VbKeywords.Module.Length + 1;
		return WordUtil.WordAfter(line, nameIndex);
	}

	/// <summary>
	/// Asks BlockScanner.FindDeclaration whether 'Catch name' declares the variable. The search
	/// starts after lineIndex in local scope, and the typed form 'Catch name As' is passed as the
	/// last argument.
	/// </summary>
	public static bool IsCatchVariable(string variableName, List<string> lines, int lineIndex)
	{
		int declarationIndex;

		return BlockScanner.FindDeclaration(lines, VbKeywords.Catch + " " + variableName, VariableScope.Local, lineIndex + 1, false, true, out declarationIndex, VbKeywords.Catch + " " + variableName + " As");
	}

	public static bool IsForEachVariable(string variableName, List<string> lines, int lineIndex)
	{
		int declarationIndex;

		return BlockScanner.FindDeclaration(lines, VbKeywords.ForEach + " " + variableName, VariableScope.Local, lineIndex + 1, false, false, out declarationIndex, "");
	}

	/// <summary>
	/// Walks the snippet line by line. It returns false at a '#define', a line starting with
	/// '&lt;', an access modifier, a field line with Shared, ReadOnly or Shadows, or any line not
	/// classified as a field or delegate declaration. It returns true as soon as BlockScanner sees
	/// a type block start, and true at the end when no line failed.
	/// </summary>
	public static bool IsLocalCodeOnly(string sourceCode)
	{
		List<string> lines = new List<string>(TextSearch.SplitLines(sourceCode));

		for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++) {
			string line = lines[lineIndex].TrimEnd('\r').Trim();

			if (line.Length != 0) {
				if (line[0] == '#') {
					if (TextUtil.StartsWithText(line, "#define"))
						return false;
				} else {
					if (line[0] == '<')
						return false;
					else if (!TextUtil.StartsWithText(line, App.AlternateCommentMarker)) {
						string modifier = GetAccessModifier(line);
						if (modifier.Length > 0)
							return false;

						if (BlockScanner.IsTypeBlockStart(line, true))
							return true;

						string comment;
						LineUtil.SplitComment(ref line, out comment);

						LineType lineType = GetLineType(line, modifier, lines, lineIndex, false);

						if (lineType == LineType.FieldDeclaration) {
							if (TextSearch.FindWord(line, VbKeywords.Shared, 0, true) > -1)
								return false;
							else if (TextSearch.FindWord(line, VbKeywords.ReadOnly, 0, true) > -1)
								return false;
							else if (TextSearch.FindWord(line, VbKeywords.Shadows, 0, true) > -1)
								return false;
						} else if (lineType != LineType.DelegateDeclaration)
							return false;
					}
				}
			}
		}

		return true;
	}

	public static string GetEnumName(string line)
	{
		int nameIndex = TextSearch.FindWord(line, VbKeywords.Enum, 0, true) + VbKeywords.Enum.Length + 1;
		return WordUtil.WordAfter(line, nameIndex);
	}

	/// <summary>
	/// Checks for an assignment to an indexed element of name at the start of the line, as in
	/// 'arr(i) = 5' or 'obj.items(k) += 1'. The qualified expression ending at name must begin the
	/// line, FindIndexStart locates the index group, and the text after its closing bracket must
	/// start with =, +=, -=, *= or /=. assignedValue is then the trimmed right-hand side, '5' in
	/// the first example.
	/// </summary>
	public static bool IsIndexedAssignment(string line, string name, int nameIndex, out string assignedValue, out string assignmentOperator)
	{
		assignedValue = "";
		assignmentOperator = "";

		if (line.IndexOf('=') == -1)
			return false;

		string qualifiedName = LineUtil.ExpressionBefore(line, nameIndex + name.Length, SearchOptions.None);
		if (line.Substring(0, nameIndex - (qualifiedName.Length - name.Length)).Trim().Length == 0) {
			int indexStart;
			string indexText;
			indexStart = LineUtil.FindIndexStart(line, nameIndex, name, out indexText);

			if (indexStart == -1)
				return false;

			int indexEnd = BracketUtil.FindClosing(line, indexStart);
			if (indexEnd > -1) {
				string rest = line.Substring(indexEnd + 1).TrimStart();

				if (TextUtil.StartsWithChar(rest, '='))
					assignmentOperator = "=";
				else if (TextUtil.StartsWithText(rest, "+="))
					assignmentOperator = "+=";
				else if (TextUtil.StartsWithText(rest, "-="))
					assignmentOperator = "-=";
				else if (TextUtil.StartsWithText(rest, "*="))
					assignmentOperator = "*=";
				else if (TextUtil.StartsWithText(rest, "/="))
					assignmentOperator = "/=";

				if (assignmentOperator.Length > 0) {
					int operatorIndex = TextUtil.IndexOfText(line, assignmentOperator, indexEnd + 1);
					assignedValue = line.Substring(operatorIndex + assignmentOperator.Length).Trim();
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Decides whether the '=' at equalsIndex compares. Lines starting with '#' always compare. It
	/// does not compare when it is part of '=&gt;', '==', '=&lt;' or a compound operator such as
	/// '+=', '&lt;=' or ':=', a quoted ''='', a query Let/By/Select/Into binding, an initializer
	/// member, or a lambda parameter. Inside parentheses it compares, except within a for/using
	/// header's own brackets. On return lines, or when it is not the first '=', it compares; the
	/// first '=' otherwise assigns.
	/// </summary>
	public static bool IsComparisonEquals(string line, int equalsIndex, int firstEqualsIndex)
	{
		if (TextSearch.IsAt(line, 0, '#', true))
			return true;
		else if (equalsIndex + 1 < line.Length) {
			if (line[equalsIndex + 1] == '>')
				return false;
			else if (line[equalsIndex + 1] == '=')
				return false;
			else if (line[equalsIndex + 1] == '<')
				return false;
		}

		if (equalsIndex - 1 > -1) {
			char previousChar = line[equalsIndex - 1];
			switch (previousChar) {
				case '!':
				case '<':
				case '>':
				case ':':
				case '%':
				case '+':
				case '-':
				case '*':
				case '/':
				case '^':
					return false;
			}

			// An '=' between single quotes is a character literal, not an operator.
			if ((equalsIndex - 1) == TextUtil.IndexOfText(line, "'='", equalsIndex - 1))
				return false;
		}

		// In query lines an '=' before Group, or after a range name that follows a comma or Let,
		// By, Select or Into, binds a name rather than comparing.
		if (TextSearch.FindWord(line, "from", 0, false) > -1 || TextSearch.FindWord(line, "aggregate", 0, false) > -1) {
			if (WordUtil.IdentifierAfter(line, equalsIndex + 1) == "Group")
				return false;
			string identifierBefore = WordUtil.IdentifierBefore(line, equalsIndex - 1);
			if (identifierBefore.Length > 0) {
				int identifierIndex = TextUtil.LastIndexOfText(line, identifierBefore, equalsIndex);
				if (identifierIndex > -1) {
					if (TextSearch.EndsAt(line, identifierIndex - 1, ',', true))
						return false;
					string queryKeyword = WordUtil.IdentifierBefore(line, identifierIndex - 1);
					if (TextSearch.EqualsIgnoreCase(queryKeyword, "Let") || TextSearch.EqualsIgnoreCase(queryKeyword, "By") ||
						TextSearch.EqualsIgnoreCase(queryKeyword, "Select") || TextSearch.EqualsIgnoreCase(queryKeyword, "Into"))
						return false;
				}
			}
		}

		// Inside braces, '.Name =' after '{', ',' or Key sets an initializer member, so it does
		// not compare.
		if (BracketUtil.IsInside(line, equalsIndex, BracketType.Curly)) {
			string memberName = WordUtil.IdentifierBefore(line, equalsIndex - 1);
			if (memberName.Length > 0 && memberName[0] == '.') {
				int memberIndex = TextUtil.LastIndexOfText(line, memberName, equalsIndex);
				if (memberIndex > 0) {
					char charBefore = TextSearch.PreviousChar(line, memberIndex - 1);
					if (charBefore == '{' || charBefore == ',')
						return false;
					if (TextSearch.EndsAt(line, memberIndex - 1, "Key", true, false, false))
						return false;
				}
			}
		}

		string targetName = WordUtil.IdentifierBefore(line, equalsIndex - 1);
		if (targetName.Length > 0) {
			int targetIndex = TextUtil.LastIndexOfText(line, targetName, equalsIndex);
			if (App.ToJava) {
				if (TextSearch.EndsAt(line, targetIndex - 1, "->", true, true, true))
					return false;
			} else {
				if (TextSearch.EndsAt(line, targetIndex - 1, "=>", true, true, true))
					return false;
			}
		}

		// For a 'for (...)' or 'using (...)' header, the outer pair of brackets is removed and the
		// '=' index moves back one. If the '=' is then outside every bracket, it is the header's
		// assignment, as in 'for (i = 0; ...)'.
		if (BracketUtil.IsInside(line, equalsIndex, BracketType.Round)) {
			if (TextSearch.IsAt(line, 0, "for", true, false, true) || TextSearch.IsAt(line, 0, "using", true, false, true)) {
				int openIndex = line.IndexOf('(');
				int closeIndex = BracketUtil.FindClosing(line, openIndex);
				string innerLine = line.Remove(closeIndex, 1).Remove(openIndex, 1);
				int innerEqualsIndex = equalsIndex - 1;
				if (!BracketUtil.IsInside(innerLine, innerEqualsIndex, BracketType.Round))
					return false;
			} else
				return true;
		}

		if (TextSearch.IsAt(line, 0, "return ", true, false, true))
			return true;

		// Only the first '=' in a statement can assign. A later one, such as the second in 'a = b
		// = c', compares.
		if (equalsIndex != firstEqualsIndex)
			return true;

		return false;
	}

	/// <summary>
	/// Looks in turn for the base keyword from App.MyBaseKeyword, then 'this', then MyClass, each
	/// followed by '.New'. It returns true on the first match with that index set, and the later
	/// out values keep -1. A line with no '.' skips all three searches.
	/// </summary>
	public static bool IsConstructorCall(string line, out int myBaseIndex, out int meIndex, out int myClassIndex)
	{
		myBaseIndex = -1;
		meIndex = -1;
		myClassIndex = -1;

		if (line.IndexOf('.') > -1) {
			myBaseIndex = TextSearch.FindWord(line, App.MyBaseKeyword + ".New", 0, false);
			if (myBaseIndex > -1)
				return true;

			meIndex = TextSearch.FindWord(line, "this.New", 0, false);
			if (meIndex > -1)
				return true;

			myClassIndex = TextSearch.FindWord(line, "MyClass.New", 0, false);
			if (myClassIndex > -1)
				return true;
		}

		return false;
	}

	public static bool IsConstructorCall(string line)
	{
		int myBaseIndex, meIndex, myClassIndex;

		return IsConstructorCall(line, out myBaseIndex, out meIndex, out myClassIndex);
	}

	public static void AnalyzeRefArgument(string line, string argument, out bool isProperty, out bool needsTempVariable, out bool needsWriteBack, out bool isAddHandler, out BlockType blockType, bool searchFromCurrentLine)
	{
		isProperty = false;
		needsTempVariable = false;
		needsWriteBack = false;
		isAddHandler = false;
		blockType = BlockType.NoBlock;

		bool isWritableProperty = false;
		bool isFunctionResult = false;
		bool isConstant = false;
		bool isIndexed = false;
		bool isThis = false;
		bool isBase = false;
		bool isNewObject = false;

		// blockType is set before any other analysis, so callers get it even when the argument
		// needs no special handling.
		blockType = LineUtil.GetBlockType(line, searchFromCurrentLine);

		bool isLiteral = LineUtil.IsLiteral(argument) || LineUtil.IsConstantExpression(argument);

		if (isLiteral == false) {
			if (WordUtil.IsIdentifier(argument)) {
				if (argument == "this")
					isThis = true;
				else if (argument == "base")
					isBase = true;
				else {
					// A user symbol is checked first. Only a name that is not a user symbol is
					// looked up as a referenced property, and that lookup also reports whether the
					// property is writable.
					SymbolInfo symbol = UserTypes.Instance.FindSymbol(argument);

					if (symbol != null) {
						if (symbol.IsConstant)
							isConstant = true;
					} else
						isProperty = ReferencedTypes.IsProperty(argument, out isWritableProperty);
				}
			} else if (TextSearch.IsAt(argument, 0, "new", false, false, true))
				isNewObject = true;
			else if (TextSearch.IsAt(argument, 0, VbKeywords.AddHandler, false, false, true))
				isAddHandler = true;
			else if (argument.Length > 0 && argument[argument.Length - 1] == ')') {
				int openIndex = BracketUtil.FindOpening(argument, argument.Length - 1);
				if (openIndex > -1) {
					// An argument whose final ')' matches a '(' at index 0 is a parenthesised
					// expression, which always needs a temporary.
					if (openIndex == 0)
						needsTempVariable = true;
					else {
						string callTarget = argument.Substring(0, openIndex);

						// The call target decides the kind. ToString and Convert.To calls produce
						// values, Item accesses are indexers, and anything else is checked as a
						// known function, then in user types, then in library types for dotted
						// names.
						if (TextUtil.EndsWithText(callTarget, ".ToString") || (App.ToCPlusPlus && TextUtil.EndsWithText(callTarget, "->ToString")))
							isFunctionResult = true;
						else if (TextUtil.IndexOfText(callTarget, "Convert.To") > -1 || (App.ToCPlusPlus && TextUtil.IndexOfText(callTarget, "Convert::To") > -1))
							isFunctionResult = true;
						else if (TextUtil.EndsWithText(callTarget, ".Item") || (App.ToCPlusPlus &&
							(TextUtil.EndsWithText(callTarget, "::Item") || TextUtil.EndsWithText(callTarget, "->Item"))))
							isIndexed = true;
						else {
							if (BlockScanner.IsKnownFunction(callTarget))
								isFunctionResult = true;
							bool isMethod;
							if (!isFunctionResult && !UserTypes.Instance.IsPropertyOrIndexer(argument, out isMethod, out isFunctionResult, out isProperty, out isWritableProperty, out isIndexed) && argument.IndexOf('.') > -1) {
								LibraryTypes.Instance.IsPropertyOrIndexer(argument, out isMethod, out isFunctionResult, out isProperty, out isWritableProperty, out isIndexed);
							}
						}
					}
				}
			}
		}

		if (isLiteral || isProperty || isFunctionResult || isConstant || isIndexed || isThis || isBase || isAddHandler || isNewObject) {
			if (blockType == BlockType.DoWhileBlock || blockType == BlockType.SwitchBlock) {
				if (isWritableProperty) {
					ConversionComments.Add(CommentKind.ToDo, "In VB, the following line changed the value of the property " + argument + " as a side effect. It will need to be recoded since " + App.TargetLanguage + " does not allow passing properties as 'ref' arguments:");
					return;
				} else if (isIndexed) {
					ConversionComments.Add(CommentKind.ToDo, "In VB, the following line changed the value of the indexed element " + argument + " as a side effect. It will need to be recoded since " + App.TargetLanguage + " does not allow passing indexed elements as 'ref' arguments:");
					return;
				} else {
					ConversionComments.Add(ConversionIssue.PassingConstantFunctionCallAsRefArg_VBToCPlus);
					return;
				}
			} else {
				needsTempVariable = true;

				// this and base get a temporary but are never written back.
				if (isThis == false && isBase == false)
					needsWriteBack = (isWritableProperty || isIndexed);
			}
		}
	}

	/// <summary>
	/// Like GetAttributeBlockEnd, but for index groups placed directly one after another. For
	/// 'grid(1)(2)' with openIndex 4, the close at 6 is followed by '(' at 7, so it moves on to the
	/// close at 9 and returns 9. It returns -1 when a group is unclosed or the run is cancelled.
	/// </summary>
	public static int GetIndexerEnd(string line, int openIndex)
	{
		if (openIndex == -1)
			return -1;

		int closeIndex = BracketUtil.FindClosing(line, openIndex);

		bool moreIndexers = true;
		while (moreIndexers) {
			if (App.Cancelled)
				return -1;

			if (closeIndex == -1)
				return -1;

			if (line.Length > closeIndex + 1) {
				if (line[closeIndex + 1] == '(')
					closeIndex = BracketUtil.FindClosing(line, closeIndex + 1);
				else
					moreIndexers = false;
			} else
				moreIndexers = false;
		}

		return closeIndex;
	}

	/// <summary>
	/// Splits on spaces: the first word is the name and the third is the type, so 'count As
	/// Integer' gives 'count' and 'Integer'. A single word gets the type 'Object'.
	/// </summary>
	public static void SplitParameter(string parameter, out string name, out string typeName)
	{
		string[] words = TextSearch.Split(parameter, ' ', false);

		name = words[0].Trim();

		if (words.Length == 1)
			typeName = "Object";
		else
			typeName = words[2].Trim();
	}

	/// <summary>
	/// Removes the keyword's length from the start of the trimmed line, so the line must begin with
	/// Namespace.
	/// </summary>
	public static string GetNamespaceName(string line)
	{
		return line.Trim().Substring(VbKeywords.Namespace.Length).Trim();
	}

	/// <summary>
	/// For Nullable(Of T) the test applies to T, so 'Nullable' with '(Of Integer)' asks about
	/// Integer.
	/// </summary>
	public static bool IsValueType(string typeName, string typeArguments)
	{
		if (typeArguments.Length > 0 && TypeNames.IsNullableType(typeName))
			return ReferencedTypes.IsValueType(BracketUtil.GetContents(typeArguments, 0));
		else
			return ReferencedTypes.IsValueType(typeName);
	}

	/// <summary>
	/// Tries user types, then library types, then the extension library. After those, a DirectCast(
	/// or CType( expression counts when its second argument is a value type to ReferencedTypes, as
	/// with 'CType(o, Integer)'. A cast with any argument count other than two does not count.
	/// </summary>
	public static bool IsValueTypeExpression(string expression)
	{
		if (UserTypes.Instance.IsValueTypeExpression(expression))
			return true;
		else if (LibraryTypes.Instance.IsValueTypeExpression(expression))
			return true;
		else if (ExtensionLibrary.IsValueTypeExpression(expression) || ExtensionLibrary.IsValueTypeCall(expression))
			return true;
		else if (TextUtil.StartsWithText(expression, "DirectCast(") || TextUtil.StartsWithText(expression, "CType(")) {
			int openIndex = expression.IndexOf('(');
			int closeIndex = BracketUtil.FindClosing(expression, openIndex);

			if (closeIndex > -1) {
				string castArguments = BracketUtil.GetContents(expression, openIndex, closeIndex);
				if (castArguments.Length > 0) {
					string[] arguments = TextSearch.Split(castArguments, ',', false);
					if (arguments.Length == 2) {
						if (ReferencedTypes.IsValueType(arguments[1].Trim()))
							return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// True when the character after Await begins an identifier, or when it is '(' followed by 'new
	/// ' or 'From '. 'Await (x)' is therefore not treated as the operator.
	/// </summary>
	public static bool IsAwaitOperator(string line, int awaitIndex)
	{
		int afterIndex = awaitIndex + "Await".Length;
		if (afterIndex < line.Length) {
			char nextChar = TextSearch.NextChar(line, afterIndex);
			if (nextChar == '(') {
				int parenIndex = line.IndexOf('(', afterIndex);
				if (parenIndex + 1 < line.Length && (TextSearch.IsAt(line, parenIndex + 1, "new ", true, true, true) || TextSearch.IsAt(line, parenIndex + 1, "From ", true, true, false)))
					return true;
			} else if (WordUtil.IsIdentifierStart(nextChar))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Convenience overload that discards the extra outputs.
	/// </summary>
	public static bool IsAssignedOnNextLine(List<string> lines, int lineIndex, string variableName)
	{
		int assignmentLineIndex;
		string assignedValue;
		bool hasCommentsBetween;

		return IsAssignedOnNextLine(lines, lineIndex, variableName, out assignmentLineIndex, out assignedValue, out hasCommentsBetween);
	}

	/// <summary>
	/// True when the next non-blank line is a plain '=' assignment to variableName whose value does
	/// not mention it. For 'x = GetValue()' after x's declaration, assignedValue is 'GetValue()'
	/// with any comment removed. 'x = x + 1' and 'x += 1' are rejected. hasCommentsBetween reports
	/// whether a comment line comes before the assignment.
	/// </summary>
	public static bool IsAssignedOnNextLine(List<string> lines, int lineIndex, string variableName, out int assignmentLineIndex, out string assignedValue, out bool hasCommentsBetween)
	{
		assignmentLineIndex = -1;
		assignedValue = "";
		hasCommentsBetween = false;

		int nextIndex = LineUtil.NextNonBlankLine(lines, lineIndex + 1);
		if (nextIndex > -1) {
			string nextLine = lines[nextIndex].Trim();

			if (nextLine.IndexOf('=') == -1)
				return false;

			if (TextUtil.StartsWithText(nextLine, variableName)) {
				int nameLength = variableName.Length;
				if (TextSearch.NextChar(nextLine, nameLength) == '=') {
					int equalsIndex = nextLine.IndexOf('=', nameLength);
					string value = nextLine.Substring(equalsIndex + 1);
					string comment;
					LineUtil.SplitComment(ref value, out comment);
					if (TextSearch.FindWord(value, variableName, 0, false) == -1) {
						assignmentLineIndex = nextIndex;
						assignedValue = value.Trim();
						hasCommentsBetween = LineUtil.NextCommentLine(lines, lineIndex + 1) < nextIndex;
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Infers a Const's type from the text after the first '='. When inference gives nothing it
	/// uses Integer, and without an '=' typeName is left as passed.
	/// </summary>
	public static void GetConstantType(string line, ref string typeName, out int equalsIndex)
	{
		equalsIndex = line.IndexOf('=');
		if (equalsIndex > -1) {
			string value = line.Substring(equalsIndex + 1).Trim();

			typeName = TypeNames.InferTypeName(value, true);
			if (typeName.Length == 0)
				typeName = "Integer";
		}
	}

	/// <summary>
	/// Returns the index just past an identifier, together with any type argument list and one
	/// argument list that follows it. For 'Foo(Of T)(1)' at index 0, typeArguments is '(Of T)' and
	/// the result is 12, one past the ')' at 11. Angle-bracket type arguments such as
	/// 'Foo&lt;T&gt;(1)' are handled the same way. With simpleName, only the identifier's own end
	/// is returned.
	/// </summary>
	public static int GetIdentifierEnd(string line, string identifier, int identifierIndex, bool simpleName, out string typeArguments)
	{
		typeArguments = "";

		if (simpleName)
			return identifierIndex + identifier.Length;
		else {
			int afterIndex = identifierIndex + identifier.Length;

			if (afterIndex < line.Length) {
				char nextChar = TextSearch.NextChar(line, afterIndex);

				if (nextChar == '(') {
					int parenIndex = line.IndexOf('(', afterIndex);

					if (TextSearch.IsAt(line, parenIndex, "(Of ", false, false, true)) {
						int ofCloseIndex = BracketUtil.FindClosing(line, parenIndex);
						if (ofCloseIndex == -1)
							return afterIndex;

						typeArguments = line.Substring(parenIndex, 1 + ofCloseIndex - parenIndex);

						if (ofCloseIndex + 1 < line.Length && TextSearch.NextChar(line, ofCloseIndex + 1) == '(')
							parenIndex = line.IndexOf('(', ofCloseIndex + 1);
						else
							return ofCloseIndex + 1;
					}

					return 1 + BracketUtil.FindClosing(line, parenIndex);
				} else if (nextChar == '<') {
					int angleOpenIndex = line.IndexOf('<', afterIndex);
					int angleCloseIndex = BracketUtil.FindClosingAngle(line, angleOpenIndex);
					if (angleCloseIndex == -1)
						return afterIndex;

					typeArguments = line.Substring(angleOpenIndex, 1 + angleCloseIndex - angleOpenIndex);

					int argumentsOpenIndex;
					if (angleCloseIndex + 1 < line.Length && TextSearch.NextChar(line, angleCloseIndex + 1) == '(')
						argumentsOpenIndex = line.IndexOf('(', angleCloseIndex + 1);
					else
						return angleCloseIndex + 1;

					return 1 + BracketUtil.FindClosing(line, argumentsOpenIndex);
				} else
					return afterIndex;
			} else
				return afterIndex;
		}
	}

	/// <summary>
	/// Classifies a line by exact comparison with fixed statement texts. Inside a method it
	/// recognises End forms, Else, return, Exit and Continue forms, Try, Finally, accessors, Stop,
	/// Resume and two On Error forms. Outside a method it recognises only the End lines of types
	/// and namespaces. Leading whitespace is trimmed but trailing text is not, so any extra text
	/// after a statement gives None.
	/// </summary>
	public static StatementType GetStatementType(string line, bool inMethod)
	{
		string trimmedLine = line.TrimStart();

		if (inMethod) {
			if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.End, false, false, true)) {
				if (trimmedLine == VbKeywords.EndIf)
					return StatementType.EndIf;
				else if (trimmedLine == VbKeywords.EndSelect)
					return StatementType.EndSelect;
				else if (trimmedLine == VbKeywords.EndWhile)
					return StatementType.EndWhile;
				else if (trimmedLine == VbKeywords.EndTry)
					return StatementType.EndTry;
				else if (trimmedLine == VbKeywords.EndUsing)
					return StatementType.EndUsing;
				else if (trimmedLine == VbKeywords.EndSub)
					return StatementType.EndSub;
				else if (trimmedLine == VbKeywords.EndFunction)
					return StatementType.EndFunction;
				else if (trimmedLine == VbKeywords.EndGet)
					return StatementType.EndGet;
				else if (trimmedLine == VbKeywords.EndSet)
					return StatementType.EndSet;
				else if (trimmedLine == VbKeywords.EndProperty)
					return StatementType.EndProperty;
				else if (trimmedLine == VbKeywords.EndOperator)
					return StatementType.EndOperator;
				else if (trimmedLine == VbKeywords.End + " " + VbKeywords.AddHandler)
					return StatementType.EndAddHandler;
				else if (trimmedLine == VbKeywords.End + " " + VbKeywords.RemoveHandler)
					return StatementType.EndRemoveHandler;
				else if (trimmedLine == VbKeywords.EndEvent)
					return StatementType.EndCustomEvent;
				else if (trimmedLine == VbKeywords.EndWith)
					return StatementType.EndWith;
				else if (trimmedLine == VbKeywords.EndSyncLock)
					return StatementType.EndSyncLock;
				else if (trimmedLine == VbKeywords.End)
					return StatementType.End;
			} else {
				if (trimmedLine == VbKeywords.Else)
					return StatementType.Else;
				else if (trimmedLine == "return")
					return StatementType.Return;
				else if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.Exit, false, false, true)) {
					if (trimmedLine == VbKeywords.ExitSub)
						return StatementType.ExitSub;
					else if (trimmedLine == VbKeywords.ExitProperty)
						return StatementType.ExitProperty;
					else if (trimmedLine == VbKeywords.ExitFunction)
						return StatementType.ExitFunction;
					else if (trimmedLine == VbKeywords.ExitOperator)
						return StatementType.ExitOperator;
					else if (trimmedLine == VbKeywords.ExitFor)
						return StatementType.ExitFor;
					else if (trimmedLine == VbKeywords.ExitDo)
						return StatementType.ExitDo;
					else if (trimmedLine == VbKeywords.ExitWhile)
						return StatementType.ExitWhile;
					else if (trimmedLine == VbKeywords.ExitTry)
						return StatementType.ExitTry;
					else if (trimmedLine == VbKeywords.ExitSelect)
						return StatementType.ExitSelect;
				} else if (TextSearch.IsAt(trimmedLine, 0, "Continue", false, false, true)) {
					if (trimmedLine == VbKeywords.ContinueFor)
						return StatementType.ContinueFor;
					else if (trimmedLine == VbKeywords.ContinueDo)
						return StatementType.ContinueDo;
					else if (trimmedLine == VbKeywords.ContinueWhile)
						return StatementType.ContinueWhile;
				} else {
					if (trimmedLine == VbKeywords.Try)
						return StatementType.Try;
					else if (trimmedLine == VbKeywords.Finally)
						return StatementType.Finally;
					else if (IsGetAccessor(trimmedLine))
						return StatementType.Get;
					else if (IsSetAccessor(trimmedLine))
						return StatementType.Set;
					else if (trimmedLine == "Stop")
						return StatementType.Stop;
					else if (TextSearch.IsAt(trimmedLine, 0, "Resume", false, false, true)) {
						if (trimmedLine == "Resume")
							return StatementType.Resume;
						else if (trimmedLine == "Resume Next")
							return StatementType.ResumeNext;
					} else if (TextSearch.IsAt(trimmedLine, 0, "On", false, false, true)) {
						if (trimmedLine == "On Error Resume Next")
							return StatementType.OnErrorResumeNext;
						else if (trimmedLine == "On Error GoTo -1")
							return StatementType.OnErrorGotoMinusOne;
					}
				}
			}
		} else if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.End, false, false, true)) {
			if (trimmedLine == VbKeywords.EndClass)
				return StatementType.EndClass;
			else if (trimmedLine == VbKeywords.EndStructure)
				return StatementType.EndStructure;
			else if (trimmedLine == VbKeywords.EndEnum)
				return StatementType.EndEnum;
			else if (trimmedLine == VbKeywords.EndInterface)
				return StatementType.EndInterface;
			else if (trimmedLine == VbKeywords.EndModule)
				return StatementType.EndModule;
			else if (trimmedLine == VbKeywords.EndNamespace)
				return StatementType.EndNamespace;
		}

		return StatementType.None;
	}

	/// <summary>
	/// Wraps expression in a conversion to typeName for the target. C# 'var' and Object return it
	/// unchanged with converted false. Strings, unless the type ends in ']', use String.valueOf,
	/// System.Convert.ToString or a std::wstring static_cast. Java otherwise always casts. C# and
	/// C++ use the GetConvertMethod call for a type not ending in ']' or ')', and otherwise a
	/// static_cast or a cast. For C#, Int gives 'System.Convert.ToInt32(x)'.
	/// </summary>
	public static string ConvertToType(string expression, string typeName, DataType dataType, out bool converted)
	{
		converted = false;

		if (App.ToCSharp && typeName == "var")
			return expression;
		else if (dataType == DataType.Object)
			return expression;

		converted = true;

		if (dataType == DataType.String && !TextUtil.EndsWithChar(typeName, ']')) {
			if (App.ToJava)
				return "String.valueOf(" + expression + ")";
			else if (App.ToCSharp)
				return "System.Convert.ToString(" + expression + ")";
			else
				return "static_cast<std::wstring>(" + expression + ")";
		}

		if (App.ToJava) {
			if (LineUtil.NeedsParentheses(expression))
				return "(" + typeName + ")(" + expression + ")";
			else
				return "(" + typeName + ")" + expression;
		}

		string convertMethod;

		if (!TextUtil.EndsWithChar(typeName, ']') && !TextUtil.EndsWithChar(typeName, ')'))
			convertMethod = GetConvertMethod(dataType);
		else
			convertMethod = "";

		if (convertMethod.Length > 0)
			return convertMethod + "(" + expression + ")";

		if (App.ToCPlusPlus)
			return "static_cast<" + typeName + ">(" + expression + ")";

		if (LineUtil.NeedsParentheses(expression))
			return "(" + typeName + ")(" + expression + ")";

		return "(" + typeName + ")" + expression;
	}

	/// <summary>
	/// Removes the Inherits keyword and splits off any '(Of ...)' suffix, so 'Inherits Base(Of T)'
	/// gives 'Base' and '(Of T)'. Without '(Of ', all of the text is the base type.
	/// </summary>
	public static void ParseInheritsClause(string line, out string baseType, out string typeArguments)
	{
		string inheritsText = TextSearch.ReplaceWord(line.Trim(), VbKeywords.Inherits + " ", "", false, false, true).Trim();

		if (inheritsText.IndexOf('(') > -1) {
			int ofIndex = TextSearch.Find(inheritsText, "(Of ", 0, false, true);
			if (ofIndex > -1) {
				typeArguments = inheritsText.Substring(ofIndex);
				baseType = inheritsText.Substring(0, ofIndex).TrimEnd();
				return;
			}
		}

		typeArguments = "";
		baseType = inheritsText;
	}

	/// <summary>
	/// Scans one file and records its declarations in the shared tables for the given pass. Per
	/// line it skips blanks and comments, splits off the comment, applies aliases, drops Option
	/// lines and attributes, and tracks #if branches. End lines close scopes, and Implements and
	/// Inherits lines record bases. Enum lines add members, while method-body lines only update
	/// lambda and SyncLock tracking. Other lines are classified with GetLineType and handled
	/// according to the pass.
	/// </summary>
	public static void AcquireSourceData(string sourceCode, AcquireSourceDataPass pass, bool startsInsideMethod, string fileName, string projectName = "")
	{
		// The tick count is taken for the elapsed-time trace written in the finally block.
		int startTime = System.Environment.TickCount;
		List<string> lines = new List<string>(TextSearch.SplitLines(sourceCode));

		// The scope is reset so that types and namespaces left open by a previous file do not
		// enclose this file's declarations.
		ScopeState.Current.Reset();

		// The flag stays set for the whole scan and is cleared in the finally block, including
		// when cancellation returns early.
		App.AcquiringSourceData = true;

		ScopeState.Current.SetFileName(fileName);

		// Each #if pushes either a copy of the scope, when LineUtil.IsDirectiveTrue accepts the
		// branch, or null. #endif pops.
		Stack<ScopeState> directiveScopes = new Stack<ScopeState>();

		// We're now inside of an Enum block
		bool inEnum = false;

		// Name of the enum whose member lines are being read. It is empty outside an enum and
		// after an enum header without a name.
		string enumName = "";

		// ConvertImports fills importAliases, importNamespaces and importTypes on Imports lines.
		// They are substituted into later lines only for C++ output, while other targets
		// substitute the aliases table.
		Dictionary<string, string> importAliases = new Dictionary<string, string>();
		Dictionary<string, string> importNamespaces = new Dictionary<string, string>();
		Dictionary<string, string> importTypes = new Dictionary<string, string>();
		Dictionary<string, string> aliases = new Dictionary<string, string>();

		// When the snippet starts inside a method body, its lines count as method code until an
		// end-of-method line.
		bool inMethod = startsInsideMethod;

		Stack<string> lambdaBlocks = null;
		// Set when a field initializer opens a multi-line lambda. Its lines are then handled as
		// method code until lambdaBlocks empties.
		bool inFieldLambda = false;
		// Set by a 'Namespace Global' line. When the namespace depth later returns to 0, the root
		// namespace that the Global statement closed is opened again.
		bool inGlobalNamespace = false;

		FileTypeMap.Reset();

		if (App.IsInteractive)
			UserSettings.Load();

		// The root namespace is opened before the first line, so this file's types are qualified
		// by it unless a Global namespace closes it.
		if (ConversionSettings.Instance.RootNamespace.Length > 0)
			ScopeState.Current.BeginNamespace(ConversionSettings.Instance.RootNamespace);

		bool traceEnabled = SourceTrace.Enabled;

		try {
			for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++) {
				if (App.Cancelled)
					return;

				string line = lines[lineIndex].TrimEnd('\r');

				// Each line is processed in its own try block. An exception on one line is
				// swallowed and the scan continues with the next.
				try {
					if (traceEnabled)
						SourceTrace.Line(line, "AcquireSourceDataPass(" + pass.ToString() + ")", fileName, false);

					if (line.Trim().Length == 0 || TextSearch.IsAt(line, 0, App.CommentMarker, true, true, true))
						continue;

					if (line == "ignore")
						continue;

					App.OriginalLine = line;

					// The literal map and expression cache are rebuilt for this line before any
					// helper searches it.
					TextSearch.LiteralMap = TextSearch.MapLiterals(line);
					ExpressionCache.Clear();
					string comment;
					LineUtil.SplitComment(ref line, out comment);

					App.CurrentLine = line;

					// Aliases are substituted before classification, so later name lookups work on
					// the replaced names.
					FileTypeMap.ApplyAliases(ref line);

					if (App.ToCPlusPlus) {
						UserTypes.Instance.ReplaceAliases(ref line, importAliases);
						UserTypes.Instance.ReplaceAliases(ref line, importNamespaces);
						UserTypes.Instance.ReplaceAliases(ref line, importTypes);
					} else
						UserTypes.Instance.ReplaceAliases(ref line, aliases);

					string trimmedLine = line.Trim();
					// Option lines carry no declarations for this scan.
					if (TextSearch.IsAt(trimmedLine, 0, "Option", true, false, true))
						continue;

					List<string> attributes;
					// Attributes are removed and kept in attributes for the extension-method check
					// further down. A line that held only attributes is skipped.
					if (StartsWithAttribute(line)) {
						AttributeUtil.Extract(ref line, out attributes);
						trimmedLine = line.Trim();
						if (trimmedLine.Length == 0)
							continue;
					} else {
						attributes = null;

						if (TextUtil.StartsWithChar(trimmedLine, '#')) {
							if (TextUtil.StartsWithText(trimmedLine, "#if")) {
								if (LineUtil.IsDirectiveTrue(lines, lineIndex + 1))
									directiveScopes.Push(ScopeState.Current.Copy);
								else
									directiveScopes.Push(null);
							} else if (TextUtil.StartsWithText(trimmedLine, "#else") || TextUtil.StartsWithText(trimmedLine, "#elif")) {
								// #else and #elif restore the copy saved at #if only when the #if
								// branch was taken. The other branch then starts from the scope as
								// it was at #if.
								if (directiveScopes.Count > 0 && directiveScopes.Peek() != null)
									ScopeState.Current = directiveScopes.Peek().Copy;
							} else if (TextUtil.StartsWithText(trimmedLine, "#endif") && directiveScopes.Count > 0)
								directiveScopes.Pop();

							continue;
						}
					}

					// End lines are resolved here and never reach GetLineType. An End line
					// matching none of these forms is skipped unless a lambda is being tracked, in
					// which case it falls through to the lambda tracking below.
					if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.End, false, false, true)) {
						if (BlockScanner.IsMethodEnd(trimmedLine, lambdaBlocks != null)) {
							inMethod = false;
							continue;
						} else if (trimmedLine == VbKeywords.EndClass) {
							ScopeState.Current.EndType();

							if (inMethod)
								inMethod = false;

							continue;
						}
						else if (trimmedLine == VbKeywords.EndStructure) {
							ScopeState.Current.EndType();

							if (inMethod)
								inMethod = false;

							continue;
						}
						else if (trimmedLine == VbKeywords.EndModule) {
							ScopeState.Current.EndType();

							if (inMethod)
								inMethod = false;

							continue;
						}
						else if (trimmedLine == VbKeywords.EndInterface) {
							ScopeState.Current.EndType();

							if (inMethod)
								inMethod = false;
							continue;
						}
						else if (trimmedLine == VbKeywords.EndEnum) {
							inEnum = false;
							enumName = "";
							continue;
						}
						else if (trimmedLine == VbKeywords.EndNamespace) {
							ScopeState.Current.EndNamespace();

							if (ScopeState.Current.NamespaceDepth == 0) {
								if (inGlobalNamespace) {
									inGlobalNamespace = false;
									if (ConversionSettings.Instance.RootNamespace.Length > 0)
										ScopeState.Current.BeginNamespace(ConversionSettings.Instance.RootNamespace);
								}
							}
							continue;
						}
						else if (lambdaBlocks == null)
							continue;
					}

					// Read after the End handling, since EndType may just have left an interface.
					bool inInterface = ScopeState.Current.CurrentTypeKind == TypeKind.InterfaceType;

					// Inside an interface, Inherits lists base interfaces, so it is handled
					// together with Implements. A class's Inherits goes to the next branch.
					if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.Implements, false, false, true) || (inInterface && TextSearch.IsAt(trimmedLine, 0, VbKeywords.Inherits, false, false, true))) {
						inMethod = false;

						// The Members pass records each listed type on the current TypeInfo and in
						// ScopeState. The BaseClasses pass records interface inheritance. Other
						// passes only reset inMethod.
						if (pass == AcquireSourceDataPass.Members) {
							string typeList;
							if (inInterface)
								typeList = TextSearch.ReplaceWord(line.Trim(), VbKeywords.Inherits + " ", "", false, false, true);
							else
								typeList = TextSearch.ReplaceWord(line.Trim(), VbKeywords.Implements + " ", "", false, false, true);

							TypeInfo currentType = UserTypes.Instance.CurrentType;
							List<string> interfaces = new List<string>();

							foreach(string typeItem in TextSearch.Split(typeList, ',', false)) {
								string typeName = typeItem.Trim();
								interfaces.Add(typeName);

								string simpleName = LineUtil.GetSimpleName(typeName);

								string baseName;
								string typeArguments;
								LineUtil.SplitGeneric(typeName, out baseName, out typeArguments);

								// The qualified name is looked up with the arity taken from the
								// type arguments, so 'IList(Of T)' resolves with arity 1.
								string qualifiedName = TypeNames.GetQualifiedName(baseName, GenericUtil.CountTypeArguments(typeArguments));

								if (currentType != null)
									currentType.AddInterface(new TypeReference(simpleName, baseName, qualifiedName, typeArguments));

								if (App.IsInteractive)
									TypeNameRegistry.Add(simpleName);

								if (inInterface) {
									// A failure to record one base interface is swallowed, so the
									// remaining items in the list are still processed.
									try {
										ReferencedTypes.AddInterfaceBase(baseName, simpleName, typeArguments);
									} catch {
									}
								}
							}

							ScopeState.Current.SetImplementedInterfaces(interfaces);
						} else if (pass == AcquireSourceDataPass.BaseClasses) {
							if (inInterface)
								UserTypes.Instance.AddInterfaceInheritance(line);
						}
						continue;
					}
					else if (TextSearch.IsAt(trimmedLine, 0, VbKeywords.Inherits, false, false, true)) {
						// On every pass, Inherits ends method state and sets the base type and its
						// arity in ScopeState. The pass then decides which other tables are
						// updated.
						inMethod = false;

						string baseType, baseTypeArguments;
						ParseInheritsClause(line, out baseType, out baseTypeArguments);

						ScopeState.Current.SetBaseType(baseType, baseTypeArguments);

						int baseTypeArity = GenericUtil.CountTypeArguments(baseTypeArguments);
						ScopeState.Current.SetBaseTypeArity(baseType, baseTypeArity);

						string simpleBaseName = LineUtil.GetSimpleName(baseType);

						string currentTypeName = ScopeState.Current.GetCurrentTypeName();

						// UserBaseClassMembers copies base members into the current type. Types
						// registers the relation with the library types. BaseClasses adds the base
						// to a class's TypeInfo and resolves it.
						if (pass == AcquireSourceDataPass.UserBaseClassMembers) {
							try {
								ReferencedTypes.AddUserBaseClassMembers(UserTypes.Instance.CurrentType, baseTypeArguments);
							} catch { }
						}
						else if (pass == AcquireSourceDataPass.Types) {
							if (App.IsInteractive)
								TypeNameRegistry.Add(simpleBaseName);

							try {
								LibraryTypes.Instance.RegisterInherits(baseType, simpleBaseName, currentTypeName, baseTypeArity);
							} catch { }
						}
						else if (pass == AcquireSourceDataPass.BaseClasses && baseType.Length > 0) {
							TypeInfo currentType = UserTypes.Instance.CurrentType;
							if (currentType != null) {
								int arity = GenericUtil.CountTypeArguments(baseTypeArguments);
								string qualifiedBaseName = TypeNames.GetQualifiedName(baseType, arity);

								if (currentType.Kind == TypeKind.ClassType) {
									currentType.AddBaseType(new TypeReference(LineUtil.GetSimpleName(baseType), baseType, qualifiedBaseName, baseTypeArguments));

									ReferencedTypes.AddBaseClass(baseType, baseTypeArguments, arity);

									currentType.ResolveBase();
								}
							}
						}

						// In the UserBaseClassMembers pass a 'base' variable, typed by the base
						// alias, is also registered for the current type.
						if (pass == AcquireSourceDataPass.UserBaseClassMembers) {
							string baseAlias = VBToCPlusConverter.BaseTypeNames.GetBaseAlias(baseType);
							UserTypes.Instance.AddVariable("base", currentTypeName, "private", baseAlias, baseType, "", "", false, false, false, false, false, false, false, false);
						}
						continue;
					}

					// Inside an enum every line is a member list: the name is taken before '=' or
					// split on commas, with a trailing ';' removed, so 'A = 1' gives 'A'. The
					// Types pass adds fields to the enum's TypeInfo and Members registers enum
					// members. Nothing else happens to the line until End Enum.
					if (inEnum) {
						if (enumName.Length > 0) {
							if (pass == AcquireSourceDataPass.Types || pass == AcquireSourceDataPass.Members) {
								string memberList;
								int equalsIndex = TextSearch.Find(line, '=', 0);
								if (equalsIndex > -1)
									memberList = line.Substring(0, equalsIndex).Trim();
								else
									memberList = line.Trim().TrimEnd(new char[] { ';' }).TrimEnd();

								if (memberList.Length > 0) {
									string qualifiedEnumName = "";
									if (ScopeState.Current.QualifiedName.Length > 0)
										qualifiedEnumName = ScopeState.Current.QualifiedName + "." + enumName;
									else
										qualifiedEnumName = enumName;

									foreach(string enumMember in TextSearch.Split(memberList, ',', false)) {
										if (pass == AcquireSourceDataPass.Types) {
											TypeInfo enumType = UserTypes.Instance.FindType(qualifiedEnumName, 0);
											if (enumType != null)
												enumType.AddField(enumMember.Trim(), false, MemberOrigin.UserCode);
										} else if (pass == AcquireSourceDataPass.Members)
											UserTypes.Instance.AddEnumMember(enumMember.Trim(), qualifiedEnumName);
									}
								}
							}
						}
						continue;
					}

					// Method-body lines declare nothing at this level. They only keep lambda
					// tracking current and feed designer-line processing and SyncLock collection.
					if (inMethod) {
						bool lambdaStarted;
						BlockScanner.TrackLambdaBlocks(line, ref lambdaBlocks, out lambdaStarted);

						// A field-initializer lambda ends when its last lambda block closes, and
						// scanning returns to declaration level.
						if (inFieldLambda && lambdaBlocks == null) {
							inMethod = false;
							inFieldLambda = false;
						}

						if (pass == AcquireSourceDataPass.UserBaseClassMembers)
							FormSupport.ProcessDesignerLine(ref line, true);

						if (App.ToCPlusPlus && pass == AcquireSourceDataPass.Members) {
							// For C++, each SyncLock target other than 'this' or a GetType(
							// expression is recorded, with a leading 'this.' removed, so 'SyncLock
							// this.gate' records 'gate'.
							if (TextSearch.IsAt(line, 0, VbKeywords.SyncLock, true, false, false)) {
								int syncLockIndex = TextSearch.FindWord(line, VbKeywords.SyncLock, 0, true);
								string lockTarget = line.Substring(syncLockIndex + VbKeywords.SyncLock.Length).Trim();
								if (lockTarget != "this" && !TextUtil.StartsWithText(lockTarget, "GetType("))
								{
									if (TextUtil.StartsWithText(lockTarget, "this."))
										lockTarget = lockTarget.Substring("this.".Length);
									OutputFiles.AddSyncLockTarget(lockTarget);
								}
							}
						}
					}
					else {
						// Outside interfaces a missing modifier may be inferred by
						// PropertySupport. Aliases are then resolved before the line is
						// classified.
						string modifier = GetAccessModifier(line);

						if (modifier.Length == 0 && inInterface == false)
							PropertySupport.InferModifier(ref line, ref modifier);

						UserTypes.Instance.ResolveAliases(ref line, inMethod);
						LibraryTypes.Instance.ResolveAliases(ref line, inMethod);

						LineType lineType = GetLineType(line, modifier, lines, lineIndex, inInterface);

						// For C++ and Java, a non-ReadOnly automatic property is expanded when the
						// option is on. The modifier is read again because the line is passed by
						// reference to the expansion.
						if (App.ToCPlusPlus || App.ToJava) {
							if (lineType == LineType.AutomaticProperty && TextUtil.IndexOfText(line, VbKeywords.ReadOnly + " " + VbKeywords.Property) == -1) {
								if (Options.Conversion.ExpandAutoProperties)
									PropertySupport.ExpandAutoProperty(ref line, ref lineType);

								modifier = GetAccessModifier(line);
							}
						}

						switch (lineType) {
							// An abstract member has no body, so BeginMember and EndMember bracket
							// this line alone and inMethod stays as it was.
							case LineType.AbstractMethodHeader: {
								ScopeState.Current.BeginMember(line);

								string methodName = GetMethodName(line);
								if (methodName.Length > 0) {
									if (pass == AcquireSourceDataPass.Members)
										UserTypes.Instance.AddMethod(modifier, methodName, ScopeState.Current.GetCurrentTypeName(), line, false, false, false, false, false);
									else if (pass == AcquireSourceDataPass.Types && HasDefaultModifier(line))
										UserTypes.Instance.AddDefaultMember(line, methodName);
								}

								ScopeState.Current.EndMember();
								break;
							}

							case LineType.DelegateDeclaration: {
								ScopeState.Current.BeginMember(line);

								string delegateName = GetDelegateName(line);

								if (delegateName.Length > 0) {
									if (pass == AcquireSourceDataPass.Members)
										FormSupport.RegisterName(delegateName);
									else if (pass == AcquireSourceDataPass.Types) {
										if (App.IsInteractive)
											TypeNameRegistry.Add(delegateName);

										bool hasParamArray;
										int minArguments, maxArguments;
										List<ParameterInfo> parameters;
										bool hasOptional;

										ParameterParser.Parse(line, false, out hasParamArray, out minArguments,
																out maxArguments, out parameters, out hasOptional);

										bool isFunction = TextSearch.FindWord(line, VbKeywords.Function, 0, true) > -1;
										int nestingLevel = ScopeState.Current.NestingLevel;

										UserTypes.Instance.AddDelegate(line, delegateName, modifier, nestingLevel, isFunction, minArguments, maxArguments, parameters);

										FileTypeMap.AddType(ScopeState.Current.SourceFileName, delegateName, "");
										OutputFiles.AddTypeLocation(ScopeState.Current.SourceFileName, ScopeState.Current.ContainerName, delegateName, fileName, projectName, false, null);
									}
								}

								ScopeState.Current.EndMember();
								break;
							}

							// Declare statements are used only in the Members pass. The name is
							// registered, a header method is added for a non-private member where
							// a header is required, and the method is added to the user types.
							case LineType.OlderStyleAPIDeclaration: {
								if (pass != AcquireSourceDataPass.Members)
									break;

								string declareName = GetDeclareName(line);
								if (declareName.Length > 0) {
									FormSupport.RegisterName(declareName);

									string typeName = ScopeState.Current.GetCurrentTypeName();
									bool requiresHeader = ScopeState.Current.RequiresHeader;

									if (requiresHeader && modifier != VbKeywords.Private) {
										bool hasParamArray;
										int minArguments, maxArguments;
										List<ParameterInfo> parameters;
										bool hasOptional;

										ParameterParser.Parse(line, false, out hasParamArray, out minArguments,
																out maxArguments, out parameters, out hasOptional);

										bool isArrayType;
										string returnType = GetAsType(line, out isArrayType);

										// A return type ending in ')' that is not a whole
										// parenthesised group marks an array return, as with
										// 'Integer()'.
										bool returnsArray = (!isArrayType && TextUtil.EndsWithChar(returnType, ')'));

										bool isFunction = TextSearch.FindWord(line, VbKeywords.Function, 0, true) > -1;

										UserTypes.Instance.AddHeaderMethod(declareName, typeName, minArguments, maxArguments, isFunction, false, returnsArray);
									}

									UserTypes.Instance.AddMethod(modifier, declareName, typeName, line, false, requiresHeader, true, false, false);
								}

								break;
							}

							// Methods and automatic properties share this branch. Only a method
							// header outside an interface switches to method-body mode, since
							// automatic properties and interface members have no body here.
							case LineType.MethodHeader:
							case LineType.AutomaticProperty: {
								ScopeState.Current.BeginMember(line);

								if (!inInterface && lineType != LineType.AutomaticProperty)
									inMethod = true;

								// Operators are recorded only in the BaseClasses pass and skip the
								// name-based handling below.
								if (IsOperator(line)) {
									if (pass == AcquireSourceDataPass.BaseClasses) {
										TypeInfo currentType = UserTypes.Instance.CurrentType;

										if (currentType != null)
											currentType.AddOperator(line);
									}

									ScopeState.Current.EndMember();
									break;
								}

								if (pass == AcquireSourceDataPass.Types) {
									string methodName = GetMethodName(line);
									bool isConstructor = false;

									// 'Sub new' is a constructor. At file scope, with an empty
									// qualified name, a non-Shared one marks a module constructor,
									// and 'Sub new()' also marks it parameterless. Inside a type,
									// the constructor line is added to the current TypeInfo.
									if (TextSearch.FindWord(line, VbKeywords.Sub, 0, true) > -1 && methodName == "new") {
										isConstructor = true;

										if (ScopeState.Current.QualifiedName.Length == 0) {
											if (TextSearch.Find(line, VbKeywords.Shared, 0, false, true) <= -1) {
												UserTypes.Instance.MarkModuleConstructor();

												if (TextSearch.Find(line, VbKeywords.Sub + " new()", 0, false, true) > -1)
													UserTypes.Instance.MarkParameterlessModuleConstructor();
											}
										} else {
											TypeInfo currentType = UserTypes.Instance.CurrentType;
											if (currentType != null)
												currentType.AddConstructor(line);
										}
									}

									// A Shared method that is not a constructor is added to the
									// current type with its argument counts, unless GetAsType
									// reports a parenthesised array type.
									if (!isConstructor && TextSearch.FindWord(line, VbKeywords.Shared, 0, true) > -1) {
										bool isArrayType;

										string returnType = GetAsType(line, out isArrayType);

										if (!isArrayType) {
											TypeInfo currentType = UserTypes.Instance.CurrentType;

											if (currentType != null) {
												bool returnsArray = TextUtil.EndsWithChar(returnType, ')');

												bool hasParamArray;
												int minArguments, maxArguments;
												List<ParameterInfo> parameters;
												bool hasOptional;

												ParameterParser.Parse(line, false, out hasParamArray, out minArguments,
																		out maxArguments, out parameters, out hasOptional);

												currentType.AddMethod(methodName, IsFunction(line), minArguments, maxArguments, returnsArray, MemberOrigin.UserCode);
											}
										}
									}

									if ((modifier != VbKeywords.Private && HasDefaultModifier(line)))
										UserTypes.Instance.AddDefaultMember(line, methodName);
								} else if (pass == AcquireSourceDataPass.Members) {
									string methodName = GetMethodName(line);
									string typeName = ScopeState.Current.GetCurrentTypeName();

									bool isConstructor;
									// In the Members pass a constructor is renamed to its type's
									// name, or to 'this' at file scope, before it is registered.
									if (methodName == "new") {
										isConstructor = true;
										if (typeName.Length == 0)
											methodName = "this";
										else
											methodName = typeName;
									}
									else
										isConstructor = false;

									if (!isConstructor && TextSearch.FindWord(line, VbKeywords.Shared, 0, true) > -1)
										FormSupport.RegisterName(methodName);

									if (methodName.Length > 0) {
										// With dispose-pattern conversion enabled, a parameterless
										// Dispose in a type implementing System.IDisposable marks
										// the output as disposable.
										if (Options.Conversion.ConvertDisposePattern) {
											if (TextSearch.EqualsIgnoreCase(methodName, "Dispose")) {
												string compactLine = TextUtil.RemoveWhitespace(line);

												if (TextUtil.EndsWithText(compactLine, "Dispose()") || TextUtil.EndsWithText(compactLine, "Dispose")) {
													if (UserTypes.Instance.Implements(ScopeState.Current.GetCurrentTypeName(), ScopeState.Current.TypeParameterCount, "System.IDisposable"))
														OutputFiles.MarkDisposable();
												}
											}
										}

										// The attributes removed earlier decide whether the method
										// is an extension. Interface members are never treated as
										// extensions.
										bool isExtension = false;
										if (!inInterface && attributes != null) {
											foreach(string attribute in attributes) {
												if (IsExtensionAttribute(attribute, false)) {
													isExtension = true;
													break;
												}
											}
										}

										bool requiresHeader = ScopeState.Current.RequiresHeader;

										if (inInterface) {
											string interfaceName = ScopeState.Current.GetCurrentTypeName();
											UserTypes.Instance.AddMethod(modifier, methodName, interfaceName, line, isConstructor, false, false, false, false);
										} else {
											UserTypes.Instance.AddMethod(modifier, methodName, typeName, line, isConstructor, requiresHeader, false, isExtension, false);
										}

										if (requiresHeader && modifier != VbKeywords.Private) {
											bool hasParamArray;
											int minArguments, maxArguments;
											List<ParameterInfo> parameters;
											bool hasOptional;

											ParameterParser.Parse(line, false, out hasParamArray, out minArguments,
																	out maxArguments, out parameters, out hasOptional);

											bool isArrayType;
											string returnType = GetAsType(line, out isArrayType);
											bool returnsArray = !isArrayType && TextUtil.EndsWithChar(returnType, ')');

											bool isFunction = TextSearch.FindWord(line, VbKeywords.Function, 0, true) > -1;
											// A property header is one with the word Property and
											// no Function.
											bool isProperty = !isFunction && TextSearch.FindWord(line, VbKeywords.Property, 0, true) > -1;

											UserTypes.Instance.AddHeaderMethod(methodName, typeName, minArguments, maxArguments, isFunction, isProperty, returnsArray);
										}
									}
								}

								ScopeState.Current.EndMember();
								break;
							}

							case LineType.ClassHeader:
							case LineType.ModuleHeader: {
								// A class nested in an interface is skipped as a whole. lineIndex
								// is set to the block's end, and the loop increment moves past it.
								if (inInterface && lineType == LineType.ClassHeader) {
									int blockEnd = BlockScanner.SkipClassBlock(lines, lineIndex);

									if (blockEnd > -1) {
										lineIndex = blockEnd;
										continue;
									}
								}

								string typeName;
								if (lineType == LineType.ClassHeader)
									typeName = GetClassName(line);
								else if (lineType == LineType.ModuleHeader)
									typeName = GetModuleName(line);
								else
									typeName = "";

								if (typeName.Length > 0) {
									List<string> typeParameters;
									Dictionary<string, List<string>> constraints;
									GenericUtil.GetTypeParameters(line, out typeParameters, out constraints);

									// The Types pass records the type's location, creates its
									// TypeInfo if the scope has none, adds a header class when
									// needed, and breaks. Later passes only re-enter the type
									// scope so that members attach to it.
									if (pass == AcquireSourceDataPass.Types) {
										if (App.IsInteractive)
											TypeNameRegistry.Add(typeName);

										string outerTypeName = ScopeState.Current.GetCurrentTypeName();
										OutputFiles.AddTypeLocation(ScopeState.Current.SourceFileName, ScopeState.Current.ContainerName, typeName, fileName, projectName, false, typeParameters);

										bool requiresHeader = ScopeState.Current.RequiresHeader;

										if (ScopeState.Current.ContainerName.Length > 0)
											UserTypes.Instance.AddNestedType(typeName);

										// CurrentType is read after BeginType. A null result means
										// no TypeInfo exists yet for this scope, and one is
										// created.
										ScopeState.Current.BeginType(typeName, typeParameters, constraints, TypeKind.ClassType, lineType == LineType.ModuleHeader);

										string qualifiedName = ScopeState.Current.QualifiedName;

										bool isPrivate = modifier == VbKeywords.Private;

										TypeInfo typeInfo = UserTypes.Instance.CurrentType;

										if (typeInfo == null) {
											typeInfo = new TypeInfo(typeName, qualifiedName, TypeKind.ClassType, GenericUtil.GetTypeParameterList(line));

											UserTypes.Instance.AddType(typeName, typeInfo);
											typeInfo.SetSourceLocation(lines, lineIndex);
										}

										if (requiresHeader && !isPrivate && typeName != "new")
											UserTypes.Instance.AddHeaderClass(typeName, outerTypeName);

										if (ScopeState.Current.ContainerName.Length > 0)
											FileTypeMap.AddType(ScopeState.Current.SourceFileName, ScopeState.Current.ContainerName + "." + typeName, "");
										else
											FileTypeMap.AddType(ScopeState.Current.SourceFileName, typeName, "");
										break;
									}

									if (pass == AcquireSourceDataPass.Members)
										FormSupport.RegisterName(typeName);

									ScopeState.Current.BeginType(typeName, typeParameters, constraints, TypeKind.ClassType, lineType == LineType.ModuleHeader);

									// In the Members pass, a class whose next code line inherits
									// from System.Windows.Forms.Form, by import or through a user
									// base type, is registered as a form. Without an Inherits
									// line, the qualified type's recorded ancestry is checked
									// instead.
									if (pass == AcquireSourceDataPass.Members) {
										int nextIndex = LineUtil.NextCodeLine(lines, lineIndex + 1, true);

										if (nextIndex > -1) {
											string nextLine = lines[nextIndex].Trim();

											if (TextSearch.IsAt(nextLine, 0, VbKeywords.Inherits, false, false, true)) {
												string nextComment;
												LineUtil.SplitComment(ref nextLine, out nextComment);

												string baseType, baseTypeArguments;
												ParseInheritsClause(nextLine, out baseType, out baseTypeArguments);

												if (baseType.Length > 0) {
													int baseTypeArity = GenericUtil.CountTypeArguments(baseTypeArguments);

													if (TypeNames.IsImported(baseType, "System.Windows.Forms.Form") || UserTypes.Instance.InheritsFrom(baseType, baseTypeArity, "System.Windows.Forms.Form", 0))
														FormSupport.RegisterForm(typeName, ScopeState.Current.QualifiedName, fileName);
												}
											}
											else {
												string qualifiedName = ScopeState.Current.QualifiedName;
												int typeArity = ScopeState.Current.TypeParameterCount;

												if (UserTypes.Instance.QualifiedInheritsFrom(qualifiedName, typeArity, "System.Windows.Forms.Form", 0))
													FormSupport.RegisterForm(typeName, qualifiedName, fileName);
											}
										}
									}

									// Only classes, not modules, get a 'this' variable, and only
									// in the UserBaseClassMembers pass.
									if (lineType == LineType.ModuleHeader || pass != AcquireSourceDataPass.UserBaseClassMembers)
										break;

									UserTypes.Instance.AddVariable("this", typeName, "private", typeName, typeName, "", "", false, false, false, false, false, false, false, false);
								}
								break;
							}

							// Follows the class flow with DotNetStructType, except that there is
							// no form detection and no source location is recorded.
							case LineType.StructureHeader: {
								if (inInterface) {
									int blockEnd = BlockScanner.SkipStructureBlock(lines, lineIndex);

									if (blockEnd > -1) {
										lineIndex = blockEnd;
										continue;
									}
								}

								string structureName = GetStructureName(line);
								if (structureName.Length > 0) {
									List<string> typeParameters;
									Dictionary<string, List<string>> constraints;
									GenericUtil.GetTypeParameters(line, out typeParameters, out constraints);

									if (pass == AcquireSourceDataPass.Types) {
										if (App.IsInteractive)
											TypeNameRegistry.Add(structureName);

										string outerTypeName = ScopeState.Current.GetCurrentTypeName();
										bool isPrivate = modifier == VbKeywords.Private;

										OutputFiles.AddTypeLocation(ScopeState.Current.SourceFileName, ScopeState.Current.ContainerName, structureName, fileName, projectName, false, typeParameters);

										bool requiresHeader = ScopeState.Current.RequiresHeader;

										if (ScopeState.Current.ContainerName.Length > 0)
											UserTypes.Instance.AddNestedType(structureName);

										ScopeState.Current.BeginType(structureName, typeParameters, constraints, TypeKind.DotNetStructType, false);

										string qualifiedName = ScopeState.Current.QualifiedName;

										TypeInfo typeInfo = UserTypes.Instance.CurrentType;

										if (typeInfo == null) {
											typeInfo = new TypeInfo(structureName, qualifiedName, TypeKind.DotNetStructType, GenericUtil.GetTypeParameterList(line));

											UserTypes.Instance.AddType(structureName, typeInfo);
										}

										if (requiresHeader && !isPrivate && structureName != "new")
											UserTypes.Instance.AddHeaderStruct(structureName, outerTypeName);

										if (ScopeState.Current.ContainerName.Length > 0)
											FileTypeMap.AddType(ScopeState.Current.SourceFileName, ScopeState.Current.ContainerName + "." + structureName, "");
										else
											FileTypeMap.AddType(ScopeState.Current.SourceFileName, structureName, "");
										break;
									}

									if (pass == AcquireSourceDataPass.Members)
										FormSupport.RegisterName(structureName);

									ScopeState.Current.BeginType(structureName, typeParameters, constraints, TypeKind.DotNetStructType, false);

									if (pass != AcquireSourceDataPass.UserBaseClassMembers)
										break;

									UserTypes.Instance.AddVariable("this", structureName, "private", structureName, structureName, "", "", false, false, false, false, false, false, false, false);
								}
								break;
							}

							// The interface is looked up by qualified name and arity before a
							// TypeInfo is created. BeginType runs on every pass, so the interface
							// scope is entered whatever the pass.
							case LineType.InterfaceHeader: {
								if (inInterface) {
									int blockEnd = BlockScanner.SkipInterfaceBlock(lines, lineIndex);

									if (blockEnd > -1) {
										lineIndex = blockEnd;
										continue;
									}
								}

								string interfaceName = GetInterfaceName(line);
								if (interfaceName.Length > 0) {
									List<string> typeParameters;
									Dictionary<string, List<string>> constraints;
									GenericUtil.GetTypeParameters(line, out typeParameters, out constraints);

									if (pass == AcquireSourceDataPass.Types) {
										if (App.IsInteractive)
											TypeNameRegistry.Add(interfaceName);
										string outerName = ScopeState.Current.QualifiedName;
										string qualifiedName = (outerName.Length > 0 ? outerName + "." : "") + interfaceName;
										OutputFiles.AddTypeLocation(ScopeState.Current.SourceFileName, ScopeState.Current.ContainerName, interfaceName, fileName, projectName, false, typeParameters);
										int typeParameterCount;
										if (typeParameters != null)
											typeParameterCount = typeParameters.Count;
										else
											typeParameterCount = 0;
										TypeInfo typeInfo = UserTypes.Instance.FindType(qualifiedName, typeParameterCount);
										if (typeInfo == null) {
											typeInfo = new TypeInfo(interfaceName, qualifiedName, TypeKind.InterfaceType, GenericUtil.GetTypeParameterList(line));
											UserTypes.Instance.AddType(interfaceName, typeInfo);
										}
										if (ScopeState.Current.ContainerName.Length > 0)
											UserTypes.Instance.AddNestedType(interfaceName);

										if (ScopeState.Current.ContainerName.Length > 0)
											FileTypeMap.AddType(ScopeState.Current.SourceFileName, ScopeState.Current.ContainerName + "." + interfaceName, "");
										else
											FileTypeMap.AddType(ScopeState.Current.SourceFileName, interfaceName, "");
									} else if (pass == AcquireSourceDataPass.Members) {
										FormSupport.RegisterName(interfaceName);
									}
									ScopeState.Current.BeginType(interfaceName, typeParameters, constraints, TypeKind.InterfaceType, false);
								}
								break;
							}

							case LineType.EnumHeader: {
								if (inInterface) {
									int blockEnd = BlockScanner.SkipEnumBlock(lines, lineIndex);

									if (blockEnd > -1) {
										lineIndex = blockEnd;
										continue;
									}
								}

								// The member lines that follow are handled by the inEnum branch
								// above until End Enum.
								inEnum = true;
								enumName = GetEnumName(line);

								bool isPrivate = modifier == VbKeywords.Private;

								if (enumName.Length > 0) {
									if (pass == AcquireSourceDataPass.Types) {
										if (App.IsInteractive)
											TypeNameRegistry.Add(enumName);

										if (!isPrivate && ScopeState.Current.RequiresHeader)
											UserTypes.Instance.AddHeaderEnum(enumName, ScopeState.Current.GetCurrentTypeName());

										string outerName = ScopeState.Current.QualifiedName;
										string qualifiedEnumName;
										if (outerName.Length > 0)
											qualifiedEnumName = outerName + "." + enumName;
										else
											qualifiedEnumName = enumName;

										TypeInfo enumType = new TypeInfo(enumName, qualifiedEnumName, TypeKind.EnumType, null);
										UserTypes.Instance.AddType(enumName, enumType);

										// For Java, enums get forValue, getValue, values and
										// valueOf registered with their argument counts: one,
										// none, none and one.
										if (App.ToJava && enumType != null) {
											enumType.AddMethod("forValue", true, 1, 1, false, MemberOrigin.UserCode);
											enumType.AddMethod("getValue", true, 0, 0, false, MemberOrigin.UserCode);
											enumType.AddMethod("values", true, 0, 0, false, MemberOrigin.UserCode);
											enumType.AddMethod("valueOf", true, 1, 1, false, MemberOrigin.UserCode);
										}

										if (ScopeState.Current.ContainerName.Length > 0)
											UserTypes.Instance.AddNestedType(enumName);

										if (ScopeState.Current.ContainerName.Length > 0)
											FileTypeMap.AddType(ScopeState.Current.SourceFileName, ScopeState.Current.ContainerName + "." + enumName, "");
										else
											FileTypeMap.AddType(ScopeState.Current.SourceFileName, enumName, "");

										OutputFiles.AddTypeLocation(ScopeState.Current.SourceFileName, ScopeState.Current.ContainerName, enumName, fileName, projectName, true, null);
									}
									else if (pass == AcquireSourceDataPass.Members) {
										FormSupport.RegisterName(enumName);
									}
								}
								break;
							}

							case LineType.CustomEvent:
							case LineType.EventDeclaration: {
								// Events are recorded only in the Members pass.
								if (pass != AcquireSourceDataPass.Members)
									break;

								string eventName;
								string handlerTypeName;
								string explicitDelegateType;
								string delegateTypeArguments;
								ParseEventDeclaration(line, out eventName, out handlerTypeName, out explicitDelegateType, out delegateTypeArguments);

								FormSupport.RegisterName(eventName);

								string containingType;
								string currentTypeName = ScopeState.Current.GetCurrentTypeName();
								if (currentTypeName.Length > 0)
									containingType = currentTypeName;
								else
									containingType = ScopeState.Current.GetCurrentTypeName();

								string delegateType;
								// An explicit 'As DelegateType' is converted and used. Otherwise
								// the generated '<Name>EventHandler' name is the delegate type.
								if (explicitDelegateType.Length > 0) {
									VBToCPlusConverter.DeclarationConverter.ConvertDelegateType(ref explicitDelegateType);
									delegateType = explicitDelegateType;
								} else
									delegateType = handlerTypeName;

								// Only an event without an explicit type, which has a generated
								// handler name, gets an event delegate built from its own
								// parameter list.
								if (handlerTypeName.Length > 0) {
									bool hasParamArray;
									int minArguments, maxArguments;
									List<ParameterInfo> parameters;
									bool hasOptional;

									ParameterParser.Parse(line, false, out hasParamArray, out minArguments,
															out maxArguments, out parameters, out hasOptional);

									UserTypes.Instance.AddEventDelegate(handlerTypeName, delegateType, containingType, modifier, delegateTypeArguments, minArguments, maxArguments, parameters);
								}
								{
									bool isPrivate = (modifier == VbKeywords.Private);
									bool isProtected = (!isPrivate && modifier == VbKeywords.Protected);
									bool isShared = (TextSearch.FindWord(line, VbKeywords.Shared, 0, true) > -1);

									UserTypes.Instance.AddEvent(eventName, containingType, ScopeState.Current.QualifiedName, delegateType, delegateTypeArguments,
															lineType == LineType.CustomEvent, isPrivate, isProtected, true, isShared);
								}
								break;
							}

							case LineType.FieldDeclaration: {
								// In the Types pass each declarator of a Shared field is added to
								// the current type with its array flag. SplitFirst takes one
								// declarator per loop and returns the rest in remaining.
								if (pass == AcquireSourceDataPass.Types) {
									if (TextSearch.FindWord(line, VbKeywords.Shared, 0, true) > -1) {
										string declaration = line;
										do {
											string remaining;
											DeclarationSplitter.SplitFirst(modifier, ref declaration, out remaining);

											TypeInfo currentType = UserTypes.Instance.CurrentType;
											if (currentType != null) {
												bool isArray = IsArrayDeclaration(declaration);
												currentType.AddField(GetDeclaredName(declaration), isArray, MemberOrigin.UserCode);
											}

											declaration = remaining;

											if (App.Cancelled)
												return;
										} while (declaration.Length > 0);
									}
								} else if (pass == AcquireSourceDataPass.Members) {
									// In the Members pass the names declared by Shared or Const
									// lines are registered.
									if (TextSearch.FindWord(line, VbKeywords.Shared, 0, true) > -1 || TextSearch.FindWord(line, VbKeywords.Const, 0, true) > -1) {
										string memberDeclaration = line;
										do {
											string remaining;
											DeclarationSplitter.SplitFirst(modifier, ref memberDeclaration, out remaining);

											FormSupport.RegisterName(GetDeclaredName(memberDeclaration));

											memberDeclaration = remaining;

											if (App.Cancelled)
												return;
										} while (memberDeclaration.Length > 0);
									}
								}

								// Fields are converted in the Fields_VBToCSharp pass for C# and in
								// the Members pass for other targets. Where a header is required,
								// non-private fields are also recorded as header fields with their
								// converted type.
								if ((App.ToCSharp && pass == AcquireSourceDataPass.Fields_VBToCSharp) || (App.ToCSharp == false && pass == AcquireSourceDataPass.Members)) {
									bool inStructure = (ScopeState.Current.CurrentTypeKind == TypeKind.DotNetStructType);
									bool isPrivate = (modifier == VbKeywords.Private);

									string fieldDeclaration = line;
									do {
										string remaining;
										DeclarationSplitter.SplitFirst(modifier, ref fieldDeclaration, out remaining);

										string typeName = ScopeState.Current.GetCurrentTypeName();
										bool requiresHeader = ScopeState.Current.RequiresHeader;

										string fieldName;
										string convertedDeclaration, fieldType;
										bool isConstant;

										VBToCPlusConverter.DeclarationConverter.ConvertField(modifier, ref fieldDeclaration, null, inStructure, requiresHeader, out fieldName, typeName, true, false, out convertedDeclaration, lines,
																		lineIndex, inFieldLambda, out fieldType, out isConstant);

										if (requiresHeader && !isPrivate && fieldName.Length > 0)
											UserTypes.Instance.AddHeaderField(fieldName, typeName, fieldType);

										fieldDeclaration = remaining;

										if (App.Cancelled)
											return;
									} while (fieldDeclaration.Length > 0);
								}

								// A field whose initializer opens a lambda switches to method-body
								// mode, so the lambda's lines are not read as declarations.
								bool startsLambda;
								BlockScanner.TrackLambdaBlocks(line, ref lambdaBlocks, out startsLambda);
								if (startsLambda == false)
									break;

								inMethod = true;
								inFieldLambda = true;
								break;
							}

							// Imports lines fill the three import tables that the C++ alias
							// substitution near the top of the loop applies to later lines.
							case LineType.ImportsStatement: {
								bool isAlias;
								string importedName, importTarget;
								bool isTypeImport;
								string importComment;

								VBToCPlusConverter.DeclarationConverter.ConvertImports(ref line, out isAlias, out importedName, importAliases, importNamespaces, importTypes, out importTarget, out isTypeImport, out importComment);

								break;
							}

							// 'Namespace Global' closes the root namespace and opens nothing.
							// 'Namespace Global.X' closes it and opens X at the top level instead.
							case LineType.NamespaceStatement: {
								string namespaceName = GetNamespaceName(line);

								if (TextUtil.StartsWithText(namespaceName, "Global.") || namespaceName == "Global") {
									inGlobalNamespace = true;

									if (ConversionSettings.Instance.RootNamespace.Length > 0)
										ScopeState.Current.EndNamespace();

									if (TextUtil.StartsWithText(namespaceName, "Global."))
										namespaceName = namespaceName.Substring("Global.".Length);
									else if (namespaceName == "Global")
										break;
								}

								ScopeState.Current.BeginNamespace(namespaceName);

								break;
							}

							// Any other declaration-level line, classified as Other, is taken as
							// executable code and switches to method-body mode.
							default:
								inMethod = true;
								break;
						}
					}
				} catch (Exception) {
				}
			}
		} finally {
			// Runs on normal exit, cancellation and the early return inside a field loop alike, so
			// the acquiring flag never stays set.
			App.AcquiringSourceData = false;

			if (traceEnabled)
				SourceTrace.Elapsed(fileName, System.Environment.TickCount - startTime, "ASD");
		}
	}

	#endregion
}
