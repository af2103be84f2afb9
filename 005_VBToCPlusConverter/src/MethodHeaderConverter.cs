/*
 * Rewrites one Visual Basic member header line (Sub, Function, Property, Operator or Dispose) into
 * C++ declaration text in place, and rewrites related lines such as Return and Exit statements,
 * property accessor headers and forwarding members for Implements clauses. ConvertHeader does most
 * of the work. It reads the modifiers, rewrites keywords and the parameter list, and resolves the
 * return type into ReturnType, TypeArguments, HandleSymbol and ArrayReturnType, then builds
 * returnConverter from them. ConvertReturn, ConvertExit, ConvertGetterHeader, ConvertSetterHeader
 * and AddImplementationWrappers read that state afterwards, so ConvertHeader must run on a
 * member's header before those calls are made for its body.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class MethodHeaderConverter : HeaderConverterBase
{
	/// <summary>
	/// Casts the base class's Instance to this type. If the base holds a converter of another type,
	/// the explicit cast throws InvalidCastException.
	/// </summary>
	public MethodHeaderConverter Instance
	{
		get
		{
			return ((MethodHeaderConverter)base.Instance);
		}
	}
	/// <summary>
	/// Built near the end of ConvertHeader for functions, properties and operators that do not
	/// return a tuple. While it is null, ConvertReturn leaves return expressions as they are.
	/// </summary>
	private ReturnExpressionConverter returnConverter;

	/// <summary>
	/// Rewrites a Return statement inside a function, getter, property or operator body. It uses
	/// the member flags and the return type that ConvertHeader recorded.
	/// </summary>
	public void ConvertReturn(ref string line)
	{
		// A bare "return MethodName" (matched on trimmed text, ignoring case) returns the
		// function's implicit result variable. In function Foo, "    Return foo" becomes "
		// return " plus DefaultReturnValue plus ";". Only this path appends the semicolon.
		if (IsFunction || IsGetter)
		{
			if (StringHelper.EqualsIgnoreCase(line.Trim(), ("return " + MethodName)))
			{
				line = StringHelper.LeadingWhitespace(line) + ("return " + DefaultReturnValue) + ";";
				return;
			}
		}
		if (IsFunction || IsProperty || IsOperator)
		{
			// For any other return, the text after the keyword is handed to returnConverter. The
			// line changes only when the conversion reports success.
			int returnIndex = TextHelper.IndexOfKeyword(line, "return");
			if (returnIndex > -1)
			{
				string expression = line.Substring(returnIndex + "return".Length).Trim();
				if (returnConverter != null && returnConverter.Convert(ref expression, false))
				{
					// Keeps the text before the keyword and writes the keyword as lower-case
					// "return" followed by the converted expression, with no semicolon added.
					line = line.Substring(0, returnIndex) + ("return " + expression);
				}
			}
		}
	}
	/// <summary>
	/// Turns an Exit Function, Exit Property or Exit Sub line into a return statement, keeping its
	/// indentation. Members without a result, such as Subs, get a bare return.
	/// </summary>
	public void ConvertExit(ref string line, ConversionContext.BlockInfo block)
	{
		if (IsFunction || IsOperator || IsGetter)
		{
			// When a named result variable exists, it is returned, unless the following line
			// already starts with the word return. In that case this line becomes a bare "return".
			if (ReturnVariable.Length > 0)
			{
				if (!StringHelper.StartsWithWordAt(block.NextLine, 0, "return", true, false, true))
				{
					line = StringHelper.LeadingWhitespace(line) + ("return " + ReturnVariable);
				}
				else
				{
					line = StringHelper.LeadingWhitespace(line) + "return";
				}
			}
			else
			{
				// With no result variable, the default value for the return type is returned. When
				// this Exit is the block's last line, the parent block is marked as no longer
				// needing a return.
				line = StringHelper.LeadingWhitespace(line) + ("return " + DefaultReturnValue);
				if (block.IsLastLine)
				{
					block.Parent.NeedsReturn = false;
				}
				return;
			}
		}
		else
		{
			line = StringHelper.LeadingWhitespace(line) + "return";
		}
	}
	/// <summary>
	/// Adds BaseInitializer to a constructor's initializer list unless the constructor already has
	/// its own base or explicit initializer. With an empty BaseInitializer nothing changes.
	/// </summary>
	public void AppendBaseInitializer(bool hasExplicitInitializer, ref string initializerList)
	{
		// An empty list gets the ": " prefix: "" becomes " : Base(x)". An existing list is
		// extended: " : a(1)" becomes " : a(1), Base(x)".
		if (BaseInitializer.Length > 0 && !hasExplicitInitializer)
		{
			if (initializerList.Length > 0)
			{
				initializerList = initializerList + ", " + BaseInitializer;
			}
			else
			{
				initializerList = initializerList + " : " + BaseInitializer;
			}
		}
	}
	/// <summary>
	/// Rewrites an operator header after ConvertHeader has set ReturnType, TypeArguments,
	/// HandleSymbol and ArrayReturnType. A CType operator becomes a C++ conversion operator, and
	/// every other operator gets its return type written before the keyword.
	/// </summary>
	private void ConvertOperatorHeader(ref string line)
	{
		string operatorName = DeclarationParser.GetOperatorName(line);
		if (StringHelper.EqualsIgnoreCase(operatorName, "CType"))
		{
			// Narrowing conversions map to explicit. The Widening keyword is simply dropped, so
			// the conversion operator is left without a qualifier.
			line = StringHelper.ReplaceFirst(line, VbKeywords.Narrowing, "explicit", false, true);
			line = StringHelper.ReplaceFirst(line, VbKeywords.Widening + " ", "", false, true);
			if (ArrayReturnType.Length > 0)
			{
				// The conversion target becomes the operator's name, as in "operator T". Dots in
				// the type are turned into "::", followed by any template arguments and the handle
				// symbol.
				line = StringHelper.ReplaceFirst(line, VbKeywords.Operator + " CType", ("operator " + ArrayReturnType), false, true);
			}
			else
			{
				string handle = CppTypeHelper.GetHandleSymbol(ReturnType, false);
				line = StringHelper.ReplaceFirst(line, VbKeywords.Operator + " CType", "operator " + ReturnType.Replace(".", "::") + TypeArguments + handle, false, true);
			}
		}
		else
		{
			if (ArrayReturnType.Length > 0)
			{
				// Array returns use the prepared ArrayReturnType plus a formatted "*" handle in
				// front of the operator keyword.
				line = StringHelper.ReplaceFirst(line, VbKeywords.Operator, ArrayReturnType + CppTypeHelper.FormatHandle("*") + "operator", false, true);
			}
			else
			{
				line = StringHelper.ReplaceFirst(line, VbKeywords.Operator, ReturnType.Replace(".", "::") + TypeArguments + CppTypeHelper.FormatHandle(HandleSymbol) + "operator", false, true);
			}
			// Like, IsTrue and IsFalse have no C++ operator to map to. They only raise a warning,
			// and the header text is left in place.
			if (StringHelper.EqualsIgnoreCase(operatorName, "Like"))
			{
				Warnings.Add(WarningKind.NoEquivalentToOverloadingLikeOperator);
			}
			else if (StringHelper.EqualsIgnoreCase(operatorName, "IsTrue"))
			{
				Warnings.Add(WarningKind.NoEquivalentToOverloadingIsTrueOperator);
			}
			else if (StringHelper.EqualsIgnoreCase(operatorName, "IsFalse"))
			{
				Warnings.Add(WarningKind.NoEquivalentToOverloadingIsFalseOperator);
			}
			// The spaced forms are replaced first, so " <>" turns into " !=" without gaining a
			// second space. The unspaced forms that remain then get a leading space added.
			line = StringHelper.ReplaceAll(line, " <>", " !=", false, true, true);
			line = StringHelper.ReplaceAll(line, "<>", " !=", false, true, true);
			line = StringHelper.ReplaceAll(line, " ><", " !=", false, true, true);
			line = StringHelper.ReplaceAll(line, "><", " !=", false, true, true);
			// Visual Basic operator keywords are mapped to their C++ symbols, each followed by a
			// space so that it stays apart from the next token.
			line = StringHelper.ReplaceAll(line, VbKeywords.Not, "! ", false, true, true);
			line = StringHelper.ReplaceAll(line, VbKeywords.Or, "| ", false, true, true);
			line = StringHelper.ReplaceAll(line, VbKeywords.OrElse, "|| ", false, true, true);
			line = StringHelper.ReplaceAll(line, VbKeywords.And, "& ", false, true, true);
			line = StringHelper.ReplaceAll(line, VbKeywords.AndAlso, "&& ", false, true, true);
			line = StringHelper.ReplaceAll(line, VbKeywords.Xor, "^ ", false, true, true);
		}
	}
	/// <summary>
	/// Converts the header line in place and records the member's state for the later calls. The
	/// out values carry the trailing comment, the attributes, and whether the return type is a
	/// tuple. A tuple return comments out the header and the following template lines and returns
	/// early.
	/// </summary>
	public void ConvertHeader(string access, ref string line, bool isInterface, bool isModuleMember, bool isStructure, bool isDelegateSignature, out string comment, out string attributes, string enclosingType, bool isClassMember, bool isPartial, List<string> lines, int lineIndex, out bool returnsTuple, ConversionContext.BlockInfo block)
	{
		attributes = "";
		comment = "";
		returnsTuple = false;
		// Async and Iterator have no C++ keyword. They are removed before the modifiers are read.
		ModifierConverter.RemoveAsync(ref line);
		ModifierConverter.RemoveIterator(ref line);
		// Any line naming Dispose as a whole word gets empty parentheses appended when it lacks
		// them, so the exact-match checks below can look for "Dispose()".
		if (StringHelper.IndexOfWord(line, "Dispose", 0, false) > -1)
		{
			if (!TextHelper.EndsWithChar(line, ')'))
			{
				line = line + "()";
			}
			// When the option is on and the target supports destructors, a plain or
			// IDisposable-qualified "Sub Dispose()" becomes "~TypeName()". It is virtual when it
			// was Overrides or Overridable.
			if (Options.General.ConvertDisposeToDestructor && CppTypeHelper.SupportsDestructors)
			{
				if (StringHelper.IndexOfWord(line, "Sub Dispose()", 0, false) > -1 || StringHelper.IndexOfWord(line, "Sub IDisposable.Dispose()", 0, false) > -1 || StringHelper.IndexOfWord(line, "Sub System.IDisposable.Dispose()", 0, false) > -1)
				{
					bool hasOverrides = StringHelper.IndexOfWord(line, VbKeywords.Overrides, 0, true) > -1;
					bool hasOverridable = StringHelper.IndexOfWord(line, VbKeywords.Overridable, 0, true) > -1;
					if (TypeContext.Current.GetTypeName().Length > 0)
					{
						line = StringHelper.LeadingWhitespace(line) + "public " + ((hasOverrides || hasOverridable) ? "virtual " : "") + "~" + TypeContext.Current.GetTypeName() + "()";
					}
					else
					{
						Warnings.Add(WarningKind.DestructorButNoType);
						line = StringHelper.LeadingWhitespace(line) + "public " + ((hasOverrides || hasOverridable) ? "virtual " : "") + "~ " + Formatting.UnknownTypeName + "()";
					}
					// Records Dispose as the method name so later calls see it. The early return
					// skips all modifier, parameter and return-type handling below.
					SetMethodName("Dispose");
					return;
				}
			}
		}
		// Sets flags such as IsMustOverride, IsOverrides and IsShared from the raw line. This must
		// run before the keywords are removed below, because the later steps check these flags and
		// no longer see the words.
		ReadModifiers(line, access, isInterface, isStructure, isModuleMember);
		// Splits off the trailing comment and attributes into the out parameters, so the rewrites
		// below work only on the declaration text.
		ParameterConverter.ExtractTrailing(ref line, out comment, out attributes);
		// In a class, MustOverride becomes virtual, and " = 0" is appended near the end for
		// members that are not properties. In an interface the keyword is just removed.
		if (IsMustOverride)
		{
			if (TypeContext.Current.Interface != null)
			{
				line = StringHelper.ReplaceFirst(line, VbKeywords.MustOverride + " ", "", false, true);
			}
			else
			{
				line = StringHelper.ReplaceFirst(line, VbKeywords.MustOverride + " ", "virtual ", false, true);
			}
		}
		if (IsOverrides)
		{
			// Overrides and NotOverridable are dropped here. For members other than properties,
			// they come back at the end as " override" and " final" suffixes.
			line = StringHelper.ReplaceFirst(line, VbKeywords.Overrides + " ", "", false, true);
		}
		if (IsNotOverridable)
		{
			line = StringHelper.ReplaceFirst(line, VbKeywords.NotOverridable + " ", "", false, true);
		}
		if (IsOverridable)
		{
			if (TypeContext.Current.Interface != null)
			{
				line = StringHelper.ReplaceFirst(line, VbKeywords.Overridable + " ", "", false, true);
			}
			else
			{
				line = StringHelper.ReplaceFirst(line, VbKeywords.Overridable + " ", "virtual ", false, true);
			}
		}
		// Interface members have their virtual-related flags cleared after the keyword rewrite.
		// This stops " = 0", the abstract accessor bodies and virtual accessors from being added
		// for them later.
		if (TypeContext.Current.Interface != null)
		{
			IsOverridable = false;
			IsMustOverride = false;
		}
		int overloadsIndex = StringHelper.IndexOfWord(line, VbKeywords.Overloads + " ", 0, true);
		// Overloads is removed only outside round brackets, so matching text inside the parameter
		// list is left alone.
		if (overloadsIndex > -1 && !BracketHelper.IsInside(line, overloadsIndex, BracketType.Round))
		{
			line = StringHelper.ReplaceFirst(line, VbKeywords.Overloads + " ", "", false, true);
		}
		bool hasImplements = DeclarationParser.HasImplementsClause(line);
		bool makeVirtual = false;
		// A Main in a module or with an Implements clause is forced to public. Missing access is
		// added after the indentation, and existing access is replaced.
		if ((hasImplements || isModuleMember) && StringHelper.IndexOfWord(line, "Main", 0, true) > -1)
		{
			if (access.Length == 0)
			{
				line = StringHelper.LeadingWhitespace(line) + "public " + line.TrimStart(Array.Empty<char>());
			}
			else
			{
				line = StringHelper.ReplaceFirst(line, access, "public", false, true);
			}
		}
		else if (access.Length > 0)
		{
			// Maps every occurrence of the written access keyword to its C++ form.
			line = StringHelper.ReplaceAll(line, access + " ", AccessModifiers.Convert(access) + " ", false, false, true);
		}
		else
		{
			// With no access written, default or private access is added. Interface members and
			// delegates that are module members or implement something get no access.
			makeVirtual = IsDelegate && (isModuleMember || hasImplements);
			if (!isInterface && !makeVirtual)
			{
				if (isClassMember)
				{
					bool noEnclosingType = enclosingType.Length == 0;
					ModifierConverter.AddDefaultAccess(ref line, noEnclosingType);
				}
				else
				{
					ModifierConverter.AddPrivateAccess(ref line);
				}
			}
		}
		// Module members become static unless they sit in an interface or structure or implement
		// something. Otherwise only an explicit Shared becomes static.
		if (isModuleMember && !isInterface && !isStructure && !hasImplements)
		{
			ModifierConverter.MakeStatic(ref line, makeVirtual);
		}
		else if (IsShared)
		{
			line = StringHelper.ReplaceFirst(line, VbKeywords.Shared + " ", "static ", false, true);
		}
		ModifierConverter.RemoveObsoleteKeywords(ref line);
		// Finds the parameter list. If "As " comes before the first "(", that parenthesis belongs
		// to the return type, so no parameter list is taken. For "Sub F(a As Integer)", the start
		// is 6, the end is 17, the length is 12, and the text after the list is empty.
		int parametersStart = line.IndexOf('(') + 1;
		int asClauseIndex = StringHelper.IndexOfWord(line, VbKeywords.As + " ", 0, true);
		if (asClauseIndex > -1 && asClauseIndex < parametersStart)
		{
			parametersStart = 0;
		}
		int parametersEnd = BracketHelper.FindClosing(line, parametersStart - 1) - 1;
		string afterParameters = line.Substring(parametersEnd + 2);
		// Attributes written after the parameter list, such as on the return type, cannot be
		// expressed. They are stripped and a warning is raised.
		if (afterParameters.Trim().IndexOf('<') > -1)
		{
			ModifierConverter.RemoveAttributes(ref afterParameters, out string removedAttributes);
			line = line.Substring(0, parametersEnd + 2) + afterParameters;
			Warnings.Add(WarningKind.NoEquivalentToAttributes);
		}
		List<string> parameterTypes = new List<string>();
		string convertedParameters;
		if (parametersEnd >= parametersStart)
		{
			int parametersLength = 1 + parametersEnd - parametersStart;
			OriginalParameters = line.Substring(parametersStart, parametersLength);
			// The converted types are collected into parameterTypes, which are later used for
			// indexer brackets. MustOverride and Declare members are flagged to the converter.
			convertedParameters = ParameterConverter.ConvertParameters(OriginalParameters, out bool hasOptional, isDelegateSignature, IsMustOverride || IsDeclare, parameterTypes, IsOperator, IsDelegate);
			line = TextHelper.ReplaceRange(line, parametersStart, OriginalParameters.Length, convertedParameters);
			// Counts only commas outside brackets, so "a As Dictionary(Of K, V)" counts as one
			// parameter.
			ParameterCount = OriginalParameters.Length == 0 ? 0 : StringHelper.SplitOutsideBrackets(OriginalParameters, ',', false).Length;
		}
		else
		{
			OriginalParameters = "";
			convertedParameters = "";
			ParameterCount = 0;
		}
		// Kept so the getter and setter headers can repeat the indexer parameters.
		ConvertedParameters = convertedParameters;
		if (IsProperty)
		{
			// ReadOnly means getter only, WriteOnly means setter only, and neither means both. The
			// keyword is removed in each case, but only when it appears outside round brackets.
			int readOnlyIndex = StringHelper.IndexOfWord(line, VbKeywords.ReadOnly + " ", 0, true);
			if (readOnlyIndex > -1 && !BracketHelper.IsInside(line, readOnlyIndex, BracketType.Round))
			{
				HasGetter = true;
				HasSetter = false;
				line = StringHelper.ReplaceFirst(line, VbKeywords.ReadOnly + " ", "", false, true);
			}
			else
			{
				int writeOnlyIndex = StringHelper.IndexOfWord(line, VbKeywords.WriteOnly + " ", 0, true);
				if (writeOnlyIndex > -1 && !BracketHelper.IsInside(line, writeOnlyIndex, BracketType.Round))
				{
					HasSetter = true;
					HasGetter = false;
					line = StringHelper.ReplaceFirst(line, VbKeywords.WriteOnly + " ", "", false, true);
				}
				else
				{
					HasGetter = true;
					HasSetter = true;
				}
			}
		}
		else if (IsOperator)
		{
			// Maps Mod to % and = to ==, and removes static, because the operator is emitted as a
			// member.
			line = StringHelper.ReplaceFirst(line, VbKeywords.Operator + " Mod", VbKeywords.Operator + " % ", false, true);
			line = StringHelper.ReplaceFirst(line, VbKeywords.Operator + " =", VbKeywords.Operator + " == ", false, true);
			line = StringHelper.ReplaceFirst(line, "static ", "", false, true);
			int operandStart = line.IndexOf('(');
			if (operandStart > -1)
			{
				string operands = BracketHelper.GetContents(line, operandStart);
				if (operands.Length > 0)
				{
					// Raises a warning when the enclosing type is not named among the operands.
					if (enclosingType.Length > 0 && StringHelper.IndexOfWord(operands, enclosingType, 0, false) == -1)
					{
						Warnings.Add(WarningKind.CPlusCastOperatorsMustConvertFromEnclosingTypeToAnotherType);
					}
					else
					{
						string[] operandList = StringHelper.SplitOutsideBrackets(operands, ',', false);
						string firstOperand = operandList[0].Trim();
						// If the first converted operand is of the enclosing type, it becomes the
						// implicit this. Its name is kept in OperatorOperandName and it is removed
						// from the list. Operands "Point a, Point b" in type Point leave "Point
						// b", with OperatorOperandName set to a.
						if (TextHelper.StartsWithText(firstOperand, enclosingType) || TextHelper.StartsWithText(firstOperand, "const " + enclosingType))
						{
							OperatorOperandName = IdentifierHelper.LastWord(firstOperand, -1);
							string otherParams = "";
							for (int operandIndex = 1; operandIndex < operandList.Length; operandIndex++)
							{
								string operand = operandList[operandIndex].Trim();
								if (operandIndex > 1)
								{
									otherParams += ", ";
								}
								otherParams += operand;
							}
							int operandEnd = BracketHelper.FindClosing(line, operandStart);
							if (otherParams.Length > 0)
							{
								line = TextHelper.ReplaceRange(line, operandStart + 1, operandEnd - operandStart - 1, otherParams);
							}
							else
							{
								// With no operands left, as for a unary operator, the parentheses
								// are emptied.
								line = line.Remove(operandStart + 1, operandEnd - operandStart - 1);
							}
						}
						else
						{
							Warnings.Add(WarningKind.OperatorsOnlyConvertedIfFirstParameterTypeIsEnclosingType);
						}
					}
				}
			}
		}
		else if (!IsFunction)
		{
			// Whatever is neither a function, a property nor an operator is a Sub. Its keyword
			// becomes void.
			line = StringHelper.ReplaceFirst(line, VbKeywords.Sub + " ", "void ", false, true);
		}
		bool isMain = false;
		// A Shared, non-delegate, non-Declare method named Main counts as the entry point if its
		// parameters are empty or a single array<std::wstring>. The line must already read "public
		// static void Main(" or end in "As Integer".
		if (!IsDelegate && !IsDeclare && IsShared && MethodName == "Main")
		{
			if (line.Contains("public static void Main(") || TextHelper.EndsWithText(line, "As Integer"))
			{
				int mainOpen = line.IndexOf('(');
				int mainClose = BracketHelper.FindClosing(line, mainOpen);
				if (mainClose > -1)
				{
					bool hasArguments = false;
					string mainParameters = BracketHelper.GetContents(line, mainOpen);
					if (mainParameters.Length == 0)
					{
						isMain = true;
					}
					else if (mainParameters.Length > 0 && StringHelper.SplitOutsideBrackets(mainParameters, ',', false).Length == 1 && TextHelper.StartsWithText(mainParameters, "array<std::wstring>"))
					{
						isMain = true;
						hasArguments = true;
					}
					// With the option on, a string-array parameter is rewritten as
					// "std::vector<std::wstring> &name". EntryPointConverter is told whether
					// arguments exist.
					if (isMain && Options.CppOptions.ConvertMainArguments)
					{
						if (hasArguments)
						{
							string argumentsName = IdentifierHelper.LastWord(mainParameters, -1);
							string convertedParam = "std::vector<std::wstring> &" + argumentsName;
							line = TextHelper.ReplaceRange(line, mainOpen + 1, mainClose - mainOpen - 1, convertedParam);
						}
						EntryPointConverter.MarkMainArguments(hasArguments);
					}
				}
			}
		}
		string newName;
		RenameKind renameKind;
		// Applies a pending rename to the first occurrence of the method name. This is skipped for
		// Main, delegates and properties, and a rename kind other than None is registered for the
		// old name.
		if (!isMain && MethodName.Length > 0 && !IsDelegate && !IsProperty && MemberRenamer.Current.TryGetNewName(out newName, out renameKind))
		{
			if (renameKind != RenameKind.None)
			{
				MemberRenamer.Current.Register(MethodName, renameKind);
			}
			line = StringHelper.ReplaceFirst(line, MethodName, newName, false, true);
		}
		if (IsFunction || IsProperty || IsOperator)
		{
			// A property with parameters that is not the default property keeps its parentheses,
			// so the "()" removal further down leaves it alone.
			if (IsProperty && convertedParameters.Length > 0 && !DeclarationParser.IsDefaultProperty(line))
			{
				KeepParentheses = true;
			}
			// Inside a type named Settings, the type name MySettings is rewritten to Settings.
			if (enclosingType == "Settings")
			{
				line = StringHelper.ReplaceFirst(line, "MySettings", "Settings", true, false);
			}
			string returnType = DeclarationParser.GetReturnType(line, out returnsTuple);
			bool isObjectReturn;
			// Tuple returns are not converted. The header becomes a not-converted comment line,
			// and each following line up to the template end gets the comment prefix. The early
			// return leaves returnConverter unset and adds no suffixes.
			if (returnsTuple)
			{
				Warnings.Add(WarningKind.TupleReturningMethod);
				line = CommentSyntax.LinePrefix + App.NotConvertedMessage;
				if (lines != null)
				{
					int templateEnd = TemplateHelper.FindTemplateEnd(lines, lineIndex);
					if (templateEnd > -1)
					{
						for (int commentIndex = lineIndex + 1; commentIndex <= templateEnd; commentIndex++)
						{
							lines[commentIndex] = CommentSyntax.LinePrefix + lines[commentIndex];
						}
					}
				}
				return;
			}
			else if (returnType.Length == 0)
			{
				// A member without an As clause is treated as returning Object.
				returnType = "Object";
				isObjectReturn = true;
			}
			else
			{
				isObjectReturn = false;
			}
			if (isObjectReturn)
			{
				SetReturnType(TypeMapper.Map(returnType));
				HandleSymbol = CppTypeHelper.GetHandleSymbol(ReturnType, false);
				if (IsOperator)
				{
					// With shared pointers enabled for this handle, the mapped type is wrapped.
					// ReturnType "Foo" becomes "std::shared_ptr" with TypeArguments "<Foo>", and
					// the handle is cleared.
					if (Options.CppOptions.UseSharedPtr(HandleSymbol))
					{
						TypeArguments = "<" + ReturnType.Replace(".", "::") + ">";
						SetReturnType("std::shared_ptr");
						HandleSymbol = "";
					}
					ConvertOperatorHeader(ref line);
				}
				else
				{
					string typeText;
					string handleText;
					if (Options.CppOptions.UseSharedPtr(HandleSymbol))
					{
						TypeArguments = "<" + ReturnType.Replace(".", "::") + ">";
						SetReturnType("std::shared_ptr");
						typeText = "std::shared_ptr" + TypeArguments;
						HandleSymbol = "";
						handleText = " ";
					}
					else
					{
						typeText = ReturnType.Replace(".", "::");
						if (HandleSymbol.Length > 0)
						{
							handleText = CppTypeHelper.FormatHandle(HandleSymbol);
						}
						else
						{
							handleText = "";
						}
					}
					if (IsFunction)
					{
						// The Function or Property keyword is replaced with the return type, since
						// C++ writes the type before the name. Properties keep a "property "
						// prefix.
						line = StringHelper.ReplaceAll(line, VbKeywords.Function, typeText + handleText, false, false, true);
					}
					else
					{
						line = StringHelper.ReplaceAll(line, VbKeywords.Property, "property " + typeText + handleText, false, false, true);
					}
					// Closes up " * " after the type into " *", so the pointer sits against the
					// member name.
					line = StringHelper.ReplaceAll(line, typeText + " * ", typeText + " *", true, false, false);
				}
			}
			else
			{
				string originalReturnType = returnType;
				// Splits any generic arguments off the declared type, converts them and, when the
				// option is on, qualifies them against the block's template parameters.
				ReturnTypeArguments = GenericHelper.GetTypeArguments(returnType);
				string typeRemainder;
				if (ReturnTypeArguments.Length > 0)
				{
					ParameterConverter.SplitTypeArguments(ref returnType, out string typeArguments, out typeRemainder, true, -1, -1);
					ModifierConverter.ConvertTypeArguments(ref typeArguments);
					if (Options.CppOptions.QualifyTemplateArguments)
					{
						CppTypeHelper.QualifyTemplateArguments(ref typeArguments, block.TemplateParameters);
					}
					TypeArguments = typeArguments;
				}
				else
				{
					TypeArguments = "";
					typeRemainder = "";
				}
				string arraySuffix = "";
				if (!returnsTuple)
				{
					// Separates an array suffix from the type, so "Integer()" gives the element
					// type and the suffix "()".
					ModifierConverter.ExtractArraySuffix(ref returnType, out arraySuffix, "");
				}
				SetReturnType(TypeMapper.Map(returnType));
				if (arraySuffix.Length > 0)
				{
					// With vectors enabled, the array type is folded into an element type with
					// template arguments. Otherwise the member is marked as an array return and
					// ArrayReturnType is built.
					if (Options.CppOptions.UseVectorForArrays)
					{
						string elementType = ReturnType;
						string elementTypeArguments = TypeArguments;
						CppTypeHelper.ConvertArrayType(ref arraySuffix, ref elementType, ref returnType, ref elementTypeArguments, ref typeRemainder);
						SetReturnType(elementType);
						if (Options.CppOptions.QualifyTemplateArguments)
						{
							CppTypeHelper.QualifyTemplateArguments(ref elementTypeArguments, block.TemplateParameters);
						}
						TypeArguments = elementTypeArguments;
						TypeArguments = TypeArguments.Replace(".", "::");
					}
					else
					{
						IsArrayReturn = true;
						ReturnArraySpecifier = arraySuffix;
						ArraySpecifier = arraySuffix;
						HandleSymbol = CppTypeHelper.GetHandleSymbol(ReturnType, false);
						ArrayReturnType = CppTypeHelper.GetArrayType(ReturnType, arraySuffix, TypeArguments, HandleSymbol);
					}
				}
				else
				{
					ArrayReturnType = "";
				}
				// Recomputed from the final ReturnType, which overwrites the value set in the
				// array branch above.
				HandleSymbol = CppTypeHelper.GetHandleSymbol(ReturnType, false);
				if (IsOperator)
				{
					if (Options.CppOptions.UseSharedPtr(HandleSymbol))
					{
						// The wrapper here includes the existing arguments, so ReturnType List
						// with TypeArguments "<int>" becomes "std::shared_ptr" with "<List<int>>".
						TypeArguments = "<" + ReturnType.Replace(".", "::") + TypeArguments + ">";
						SetReturnType("std::shared_ptr");
						HandleSymbol = "";
					}
					ConvertOperatorHeader(ref line);
				}
				else if (ArrayReturnType.Length > 0)
				{
					if (IsFunction)
					{
						line = StringHelper.ReplaceAll(line, VbKeywords.Function, ArrayReturnType + CppTypeHelper.FormatHandle("*"), false, false, true);
					}
					else
					{
						line = StringHelper.ReplaceAll(line, VbKeywords.Property, "property " + ArrayReturnType + CppTypeHelper.FormatHandle("*"), false, false, true);
					}
					line = StringHelper.ReplaceAll(line, ArrayReturnType + " * ", ArrayReturnType + " *", true, false, false);
				}
				else
				{
					string handleText;
					string typeText;
					if (Options.CppOptions.UseSharedPtr(HandleSymbol))
					{
						TypeArguments = "<" + ReturnType.Replace(".", "::") + TypeArguments + ">";
						SetReturnType("std::shared_ptr");
						typeText = "std::shared_ptr" + TypeArguments;
						HandleSymbol = "";
						handleText = "";
					}
					else
					{
						typeText = ReturnType.Replace(".", "::") + TypeArguments;
						if (HandleSymbol.Length > 0)
						{
							handleText = CppTypeHelper.FormatHandle(HandleSymbol);
						}
						else
						{
							handleText = "";
						}
					}
					// A type containing ">::" names a member of a template, which C++ requires to
					// be prefixed with typename.
					if (typeText.Contains(">::"))
					{
						typeText = "typename " + typeText;
					}
					if (IsFunction)
					{
						line = StringHelper.ReplaceAll(line, VbKeywords.Function, typeText + handleText, false, false, true);
					}
					else
					{
						line = StringHelper.ReplaceAll(line, VbKeywords.Property, "property " + typeText + handleText, false, false, true);
					}
					line = StringHelper.ReplaceAll(line, typeText + " * ", typeText + " *", true, false, false);
				}
				// The type now stands before the name, so the original "As Type" clause is removed
				// and trailing spaces are trimmed.
				line = StringHelper.ReplaceAll(line, VbKeywords.As + " " + originalReturnType, "", false, false, true);
				line = line.TrimEnd(new char[] {' '});
			}
			// Stores the return type text as the steps above left it. ReturnTypeName exposes this
			// value.
			OriginalReturnType = returnType;
			// Built from the final ReturnType, TypeArguments and ArraySpecifier, so that
			// ConvertReturn converts return expressions to this type.
			returnConverter = new ReturnExpressionConverter(ReturnType, TypeArguments, ArraySpecifier);
			if (IsProperty)
			{
				// A default property with parameters becomes an indexer. parameterTypeList holds
				// each parameter type with "::" separators and its handle symbol, separated by
				// commas.
				if (convertedParameters.Length > 0 && DeclarationParser.IsDefaultProperty(line))
				{
					IsIndexerProperty = true;
					string parameterTypeList = "";
					for (int parameterIndex = 0; parameterIndex < parameterTypes.Count; parameterIndex++)
					{
						if (parameterIndex > 0)
						{
							parameterTypeList += ", ";
						}
						parameterTypeList += parameterTypes[parameterIndex].Replace(".", "::");
						parameterTypeList += CppTypeHelper.GetHandleSymbol(parameterTypes[parameterIndex], false);
					}
					// Interface and MustOverride indexers declare their get and set inline, marked
					// abstract for MustOverride. With NameSetterParameter off, the value parameter
					// has no name.
					if (isInterface || IsMustOverride)
					{
						string getLine = "";
						string handle = CppTypeHelper.FormatHandle(HandleSymbol);
						if (HasGetter && HasSetter)
						{
							if (Options.CppOptions.NameSetterParameter)
							{
								getLine = "{" + ReturnType.Replace(".", "::") + TypeArguments + handle + "get(" + convertedParameters + ")" + (IsMustOverride ? " abstract" : "") + "; void set(" + convertedParameters + ", " + ReturnType.Replace(".", "::") + TypeArguments + handle + "value)" + (IsMustOverride ? " abstract" : "") + ";}";
							}
							else
							{
								getLine = "{" + ReturnType.Replace(".", "::") + TypeArguments + handle + "get(" + convertedParameters + ")" + (IsMustOverride ? " abstract" : "") + "; void set(" + convertedParameters + ", " + ReturnType.Replace(".", "::") + TypeArguments + HandleSymbol + ")" + (IsMustOverride ? " abstract" : "") + ";}";
							}
						}
						else if (HasGetter)
						{
							getLine = "{" + ReturnType.Replace(".", "::") + TypeArguments + handle + "get(" + convertedParameters + ")" + (IsMustOverride ? " abstract" : "") + ";}";
						}
						else if (HasSetter)
						{
							if (Options.CppOptions.NameSetterParameter)
							{
								getLine = "{void set(" + convertedParameters + ", " + ReturnType.Replace(".", "::") + TypeArguments + handle + "value)" + (IsMustOverride ? " abstract" : "") + ";}";
							}
							else
							{
								getLine = "{void set(" + convertedParameters + ", " + ReturnType.Replace(".", "::") + TypeArguments + HandleSymbol + ")" + (IsMustOverride ? " abstract" : "") + ";}";
							}
						}
						string indexerName;
						// The indexer is named after the identifier before its parameter list.
						// Item, or a name that cannot be found, becomes Indexer.
						int nameIndex = TextHelper.IndexOfKeyword(line, "(" + convertedParameters);
						if (nameIndex > -1)
						{
							indexerName = IdentifierHelper.IdentifierEndingAt(line, nameIndex - 1);
							if (StringHelper.EqualsIgnoreCase(indexerName, "Item"))
							{
								indexerName = "Indexer";
							}
						}
						else
						{
							indexerName = "Indexer";
						}
						if (IsArrayReturn)
						{
							line = StringHelper.LeadingWhitespace(line) + ((IsMustOverride ? AccessModifiers.Convert(access) + " virtual " : "") + "property " + ArrayReturnType + CppTypeHelper.FormatHandle("*") + indexerName + "[" + parameterTypeList + "]" + getLine);
						}
						else
						{
							line = StringHelper.LeadingWhitespace(line) + ((IsMustOverride ? AccessModifiers.Convert(access) + " virtual " : "") + "property " + ReturnType.Replace(".", "::") + TypeArguments + handle + indexerName + "[" + parameterTypeList + "]" + getLine);
						}
					}
					else
					{
						// Here IsDefaultProperty has already matched, so the Default keyword is
						// expected in the line. The parameter list becomes " Indexer[types]".
						// "property int Item Indexer[int]" becomes "property int Indexer[int]",
						// and "property int Cell Indexer[int]" becomes "property int Cell[int]".
						int defaultIndex = StringHelper.IndexOfWord(line, VbKeywords.Default + " ", 0, true);
						line = line.Remove(defaultIndex, (VbKeywords.Default + " ").Length);
						line = line.Replace("(" + convertedParameters + ")", " Indexer[" + parameterTypeList + "]");
						int indexerIndex = TextHelper.IndexOfKeyword(line, " Indexer[");
						string propertyName = IdentifierHelper.IdentifierEndingAt(line, indexerIndex - 1);
						if (StringHelper.EqualsIgnoreCase(propertyName, "Item"))
						{
							line = StringHelper.ReplaceFirst(line, propertyName + " Indexer", "Indexer", false, false);
						}
						else
						{
							line = StringHelper.ReplaceFirst(line, propertyName + " Indexer", propertyName, false, false);
						}
					}
				}
				else
				{
					if (!KeepParentheses)
					{
						// Removes every empty "()" pair from the line, so a plain property reads
						// as a name and not as a call.
						line = line.Replace("()", "");
					}
					// Interface and MustOverride properties get their accessor declarations
					// appended inline, for whichever of get and set exist.
					if (isInterface || IsMustOverride)
					{
						string getter;
						if (HasGetter)
						{
							if (IsArrayReturn)
							{
								getter = ArrayReturnType + CppTypeHelper.FormatHandle("*") + "get(" + convertedParameters + ")" + (IsMustOverride ? " abstract" : "") + ";";
							}
							else
							{
								getter = ReturnType.Replace(".", "::") + TypeArguments + CppTypeHelper.FormatHandle(HandleSymbol) + "get(" + convertedParameters + ")" + (IsMustOverride ? " abstract" : "") + ";";
							}
						}
						else
						{
							getter = "";
						}
						string setter;
						string accessorBody;
						if (HasSetter)
						{
							if (IsArrayReturn)
							{
								if (Options.CppOptions.NameSetterParameter)
								{
									setter = "void set(" + ArrayReturnType + CppTypeHelper.FormatHandle("*") + "value)" + (IsMustOverride ? " abstract" : "") + ";";
								}
								else
								{
									setter = "void set(" + ArrayReturnType + "*)" + (IsMustOverride ? " abstract" : "") + ";";
								}
							}
							else
							{
								bool isString = ReturnType == "std::wstring";
								bool isValueType = !isString && CppTypeHelper.IsValueType(ReturnType, comment);
								// Decides whether the setter's value is passed as const and by
								// reference. By-reference passing uses "&" in place of the handle
								// symbol.
								CppTypeHelper.GetParameterPassing(ReturnType, isString, isValueType, false, false, true, false, out bool passAsConst, out bool passByReference);
								string handle = passByReference ? "&" : HandleSymbol;
								if (Options.CppOptions.NameSetterParameter)
								{
									setter = "void set(" + (passAsConst ? "const " : "") + ReturnType.Replace(".", "::") + TypeArguments + CppTypeHelper.FormatHandle(handle) + "value)" + (IsMustOverride ? " abstract" : "") + ";";
								}
								else
								{
									setter = "void set(" + (passAsConst ? "const " : "") + ReturnType.Replace(".", "::") + TypeArguments + handle + ")" + (IsMustOverride ? " abstract" : "") + ";";
								}
							}
						}
						else
						{
							setter = "";
						}
						if (HasGetter && HasSetter)
						{
							accessorBody = "{" + getter + " " + setter + "}";
						}
						else if (HasGetter)
						{
							accessorBody = "{" + getter + "}";
						}
						else if (HasSetter)
						{
							accessorBody = "{" + setter + "}";
						}
						else
						{
							accessorBody = "";
						}
						line = line + accessorBody;
					}
				}
			}
		}
		// Methods and operators get " = 0" for MustOverride and " final" for NotOverridable. They
		// get " override" only if the type is not exempt and the type does not implement this
		// member.
		if (!IsProperty)
		{
			if (IsMustOverride)
			{
				line = line + " = 0";
			}
			if (IsNotOverridable)
			{
				line = line + " final";
			}
			if (IsOverrides && !CppTypeHelper.IsOverrideExempt(line, MethodName) && !TypeContext.Current.ImplementsMember(line))
			{
				line = line + " override";
			}
		}
	}
	/// <summary>
	/// For each Implements target whose simple name differs from this member's name, appends to
	/// output a public forwarding member under that name which calls this member. Nothing is
	/// written when ImplementedMembers is null, or for indexer properties.
	/// </summary>
	public void AddImplementationWrappers(ref string line, StringBuilder output, int parameterCount, List<ParameterEntry> parameters, ConversionContext.BlockInfo block)
	{
		if (ImplementedMembers == null)
		{
			return;
		}
		List<string> processedNames = new List<string>();
		for (int i = 0; i < ImplementedMembers.Count; i++)
		{
			string implementedName;
			// A qualified target such as IFoo.Bar is reduced to its trailing identifier.
			if (ImplementedMembers[i].LastIndexOf('.') > -1)
			{
				implementedName = IdentifierHelper.IdentifierEndingAt(ImplementedMembers[i], -1);
			}
			else
			{
				implementedName = ImplementedMembers[i];
			}
			// Targets that share this member's name need no wrapper. Repeated names are handled
			// only once.
			if (implementedName != MethodName && !processedNames.Contains(implementedName))
			{
				processedNames.Add(implementedName);
				bool isOverride = false;
				// The override suffix is taken off the caller's line and given to the wrapper
				// instead.
				int overrideIndex = StringHelper.IndexOfWord(line, " override", 0, true);
				if (overrideIndex > -1)
				{
					line = line.Remove(overrideIndex, " override".Length);
					isOverride = true;
				}
				string indentation = StringHelper.LeadingWhitespace(line);
				string header = line;
				// An abstract header loses " = 0" and any trailing inline accessor block, because
				// the wrapper needs a body.
				if (IsMustOverride)
				{
					header = StringHelper.ReplaceAll(header, " = 0", "", false, false, true);
					if (StringHelper.MatchesAt(header, -1, '}', true))
					{
						int braceIndex = header.LastIndexOf('{');
						if (braceIndex > -1)
						{
							header = header.Substring(0, braceIndex).TrimEnd(Array.Empty<char>());
						}
					}
				}
				if (!IsIndexerProperty)
				{
					string wrapperName = IdentifierHelper.IdentifierEndingAt(ImplementedMembers[i], -1);
					int nameIndex = -1;
					// The name must sit directly before the final "(". Without parentheses, the
					// last whole-word occurrence of the name is used. If no name is found, no
					// wrapper is emitted.
					if (TextHelper.EndsWithChar(header, ')'))
					{
						int openIndex = BracketHelper.FindOpening(header, header.Length - 1);
						if (openIndex > -1 && StringHelper.MatchesAt(header, openIndex - 1, MethodName, true, false, true))
						{
							nameIndex = StringHelper.LastIndexOfWord(header, MethodName, openIndex, true);
						}
					}
					else
					{
						nameIndex = StringHelper.LastIndexOfWord(header, MethodName, -1, true);
					}
					if (nameIndex > -1)
					{
						string publicLabel = indentation + "public:";
						// The "public:" label is unindented by one level, to the class's
						// access-label column.
						publicLabel = StringHelper.Unindent(publicLabel, Formatting.Indent.Length);
						if (TextHelper.EndsWithText(header, " abstract"))
						{
							header = header.Substring(0, header.Length - " abstract".Length);
						}
						if (IsProperty)
						{
							// Property wrappers forward get to the getter and set to the setter
							// accessor named after MethodName.
							string propertyType = ReturnType + TypeArguments + ArrayReturnType;
							if (HasGetter)
							{
								string getterHeader = header;
								getterHeader = TextHelper.ReplaceRange(getterHeader, nameIndex, MethodName.Length, wrapperName);
								string getterWrapper = "\r\n" + getterHeader + "\r\n" + indentation + "{";
								getterWrapper = getterWrapper + ("\r\n" + indentation + Formatting.Indent + propertyType + CppTypeHelper.FormatHandle(HandleSymbol) + "get()" + (isOverride ? " override" : ""));
								getterWrapper = getterWrapper + ("\r\n" + indentation + Formatting.Indent + "{");
								getterWrapper = getterWrapper + ("\r\n" + indentation + Formatting.Indent + Formatting.Indent + "return this->" + PropertyAccessorNames.Getter(MethodName) + "();");
								getterWrapper = getterWrapper + ("\r\n" + indentation + Formatting.Indent + "}");
								ParameterConverter.FinishAccessorBody(ref getterWrapper);
								getterWrapper = getterWrapper + ("\r\n" + indentation + "}");
								// A public label is written only when the block is not already
								// public. The type is then marked as having a public section.
								if (block.CurrentAccess != "public")
								{
									output.Append("\r\n" + publicLabel);
									block.CurrentAccess = "public";
									if (!TypeContext.Current.HasPublicSection)
									{
										TypeContext.Current.MarkPublicSection();
									}
								}
								output.Append(getterWrapper);
							}
							if (HasSetter)
							{
								string setterHeader = header;
								setterHeader = TextHelper.ReplaceRange(setterHeader, nameIndex, MethodName.Length, wrapperName);
								string setterWrapper = "\r\n" + setterHeader + "\r\n" + indentation + "{";
								setterWrapper = setterWrapper + ("\r\n" + indentation + Formatting.Indent + "void set(" + propertyType + CppTypeHelper.FormatHandle(HandleSymbol) + "value)" + (isOverride ? " override" : ""));
								setterWrapper = setterWrapper + ("\r\n" + indentation + Formatting.Indent + "{");
								setterWrapper = setterWrapper + ("\r\n" + indentation + Formatting.Indent + Formatting.Indent + "this->" + PropertyAccessorNames.Setter(MethodName) + "(value);");
								setterWrapper = setterWrapper + ("\r\n" + indentation + Formatting.Indent + "}");
								ParameterConverter.FinishAccessorBody(ref setterWrapper);
								setterWrapper = setterWrapper + ("\r\n" + indentation + "}");
								if (block.CurrentAccess != "public")
								{
									output.Append("\r\n" + publicLabel);
									block.CurrentAccess = "public";
									if (!TypeContext.Current.HasPublicSection)
									{
										TypeContext.Current.MarkPublicSection();
									}
								}
								output.Append(setterWrapper);
							}
						}
						else
						{
							header = TextHelper.ReplaceRange(header, nameIndex, MethodName.Length, wrapperName);
							// Drops whatever leading keyword GetLeadingKeyword reports from the
							// wrapper header.
							string leadingKeyword = CppTypeHelper.GetLeadingKeyword(header);
							if (leadingKeyword.Length > 0)
							{
								header = StringHelper.ReplaceFirst(header, leadingKeyword + " ", "", false, true);
							}
							string methodWrapper = "\r\n" + header + (isOverride ? " override" : "") + "\r\n" + indentation + "{";
							if (IsFunction)
							{
								methodWrapper = methodWrapper + ("\r\n" + indentation + Formatting.Indent + "return this->" + MethodName + "(");
							}
							else
							{
								methodWrapper = methodWrapper + ("\r\n" + indentation + Formatting.Indent + "this->" + MethodName + "(");
							}
							// Forwards the first parameterCount entries by name, in order, so
							// parameters must hold at least that many. For target Bar on "int
							// Baz(int x)" the body is "return this->Baz(x);".
							for (int j = 0; j < parameterCount; j++)
							{
								methodWrapper += parameters[j].Name;
								if (j < parameterCount - 1)
								{
									methodWrapper += ", ";
								}
							}
							methodWrapper += ");";
							ParameterConverter.FinishAccessorBody(ref methodWrapper);
							methodWrapper = methodWrapper + ("\r\n" + indentation + "}");
							if (block.CurrentAccess != "public")
							{
								output.Append("\r\n" + publicLabel);
								block.CurrentAccess = "public";
								if (!TypeContext.Current.HasPublicSection)
								{
									TypeContext.Current.MarkPublicSection();
								}
							}
							output.Append(methodWrapper);
						}
					}
				}
			}
		}
		return;
	}
	/// <summary>
	/// Builds a property's get header from ConvertHeader's state, as optional access, optional
	/// virtual, the type, then "get(" with any indexer parameters, followed by final or override.
	/// </summary>
	public void ConvertGetterHeader(ref string line, string access)
	{
		bool makeVirtual = IsVirtualAccessor(TypeContext.Current.IsInterface);
		if (IsArrayReturn)
		{
			line = StringHelper.LeadingWhitespace(line) + ((access.Length == 0 ? "" : access + " ") + (makeVirtual ? "virtual " : "") + ArrayReturnType + CppTypeHelper.FormatHandle("*") + "get(" + ConvertedParameters + ")");
		}
		else
		{
			line = StringHelper.LeadingWhitespace(line) + ((access.Length == 0 ? "" : access + " ") + (makeVirtual ? "virtual " : "") + ReturnType.Replace(".", "::") + TypeArguments + CppTypeHelper.FormatHandle(HandleSymbol) + "get(" + ConvertedParameters + ")");
		}
		if (IsNotOverridable)
		{
			line = line + " final";
		}
		if (IsOverrides)
		{
			line = line + " override";
		}
	}
	public void ConvertSetterHeader(ref string line, string access)
	{
		string valueName;
		// The Visual Basic default name Value, or no name, becomes value. Any other name written
		// for the setter parameter is kept.
		if (SetterParameterName.Length > 0 && SetterParameterName != "Value")
		{
			valueName = SetterParameterName;
		}
		else
		{
			valueName = "value";
		}
		string setterParameters;
		if (IsArrayReturn)
		{
			// Indexer parameters come first and the value comes last, as in "void set(int i,
			// <type> value)".
			setterParameters = (ConvertedParameters.Length == 0 ? "" : ConvertedParameters + ", ") + ArrayReturnType + CppTypeHelper.FormatHandle("*") + valueName;
		}
		else
		{
			bool isString = ReturnType == "std::wstring";
			bool isValueType = !isString && CppTypeHelper.IsValueType(ReturnType, TypeArguments);
			// Decides const and by-reference passing for the value, using the same rule as the
			// inline setter declarations in ConvertHeader.
			CppTypeHelper.GetParameterPassing(ReturnType, isString, isValueType, false, false, true, false, out bool passAsConst, out bool passByReference);
			string handleText = CppTypeHelper.FormatHandle(passByReference ? "&" : HandleSymbol);
			setterParameters = (ConvertedParameters.Length == 0 ? "" : ConvertedParameters + ", ") + (passAsConst ? "const " : "") + ReturnType.Replace(".", "::") + TypeArguments + handleText + valueName;
		}
		bool makeVirtual = IsVirtualAccessor(TypeContext.Current.IsInterface);
		line = StringHelper.LeadingWhitespace(line) + ((access.Length == 0 ? "" : access + " ") + (makeVirtual ? "virtual " : "") + "void set(" + setterParameters + ")");
		if (IsNotOverridable)
		{
			line = line + " final";
		}
		if (IsOverrides)
		{
			line = line + " override";
		}
	}
	/// <summary>
	/// Shared accessors are never virtual. Otherwise an accessor is virtual when the member was
	/// Overridable or Overrides, and for interface members ConvertHeader has already cleared
	/// Overridable.
	/// </summary>
	private bool IsVirtualAccessor(bool isInterface)
	{
		if (IsShared)
		{
			return false;
		}
		return IsOverridable || IsOverrides;
	}
	public bool IsIndexer
	{
		get
		{
			return IsIndexerProperty;
		}
	}
	public bool IsReadWriteIndexer
	{
		get
		{
			return IsIndexerProperty && HasGetter && HasSetter;
		}
	}
	public string ReturnTypeName
	{
		get
		{
			return OriginalReturnType;
		}
	}
	/// <summary>
	/// Set only when an operator's first operand is the enclosing type. It names the operand that
	/// became the implicit this.
	/// </summary>
	public string OperatorOperandName { get; private set; } = "";
	/// <summary>
	/// Filled only on the typed-return path, for arrays converted without vectors. It stays empty
	/// otherwise.
	/// </summary>
	public string ArrayReturnType { get; private set; } = "";
	public string ConvertedParameters { get; private set; } = "";
	/// <summary>
	/// Cleared when the return type is wrapped in std::shared_ptr, so no handle is appended after
	/// the wrapper.
	/// </summary>
	public string HandleSymbol { get; private set; } = "";
	public string BaseInitializer { get; private set; } = "";
}
