/*
 * Rewrites converted code text held in curCode for a single parameter. The first three public
 * methods rewrite the type definition found at position t. They pass two TypeDefinitionUpdater
 * checks, call Parameters.UpdateParameters, and then move t by however far the start of the type
 * definition shifted. The two argument methods find a call or an object creation and hand its
 * argument list to UpdateArguments. UpdateArguments converts each argument to its parameter's type
 * and may add missing optional arguments. For ByRef or out parameters it passes the argument
 * through a temporary, inserting a statement before the call and possibly one after it. A
 * Parameters list built lazily from the original definition is shared by all of these paths.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class Parameter_Visual_Basic : Parameter_CSharp_FromVB
{
	/// <summary>
	/// Cached list from the _allParametersThisParamMayApplyTo getter; it stays null until that
	/// getter has built it.
	/// </summary>
	private Parameters _Cs_param_list;
	private readonly string _orgDef;
	private readonly string _orgDefaultVal;
	private readonly string _paramDefArraySpecifier;
	private readonly bool _treatAsOptional;
	/// <summary>
	/// Set after the first build so the list is built no more than once, even if the inputs later
	/// change.
	/// </summary>
	private bool _Cs_param_list_isCreated;
	/// <summary>
	/// Keeps the original definition, the original default, the array specifier and the optional
	/// flag for the lazy list; everything else goes to the base.
	/// </summary>
	public Parameter_Visual_Basic(VisualBasicSyntaxConverter converter, string typeDefinition, string orgDefinition, bool isOptional, bool isParamArray, string variableName, string originalTypeDefinition, int firstTokenIndex, bool Const, bool isByRef, string arraySpecifier, string orgDefaultVal, List<Parameter> methodParameters, int preParamListComments, VariableScope variableScope, bool decOrder, bool treatAsOptional, bool convertingOneFile, bool convertingOneMethodOrProp)
	: base(converter, typeDefinition, isOptional, isParamArray, variableName, originalTypeDefinition, firstTokenIndex, Const, isByRef, methodParameters, preParamListComments, variableScope, decOrder, convertingOneFile, convertingOneMethodOrProp)
	{
		_orgDef = orgDefinition;
		_orgDefaultVal = orgDefaultVal;
		_paramDefArraySpecifier = arraySpecifier;
		_treatAsOptional = treatAsOptional;
	}
	public override Parameters _allParametersThisParamMayApplyTo
	{
		get
		{
			// The list is built only after _convertedToCSCode becomes true and only when there is
			// an original definition; until then the cached value is returned, which may be null.
			if (_convertedToCSCode && !_Cs_param_list_isCreated && _orgDef.Length > 0)
			{
				_Cs_param_list = new Parameters(_orgDef, Parameter_Helper_CSharp.GetArrayRanksOfTypeDefinition(_orgDef), _paramDefArraySpecifier, _orgDefaultVal, false, false, false, false, _variableScope, _treatAsOptional, false);
				_Cs_param_list_isCreated = true;
			}
			return _Cs_param_list;
		}
	}
	/// <summary>
	/// Starts from the cached list and asks ChangeMadeToTypeDefiniton to revise its type name,
	/// array specifier and default for the converted type and default. If something changed, it
	/// returns a new Parameters with array ranks recomputed from the new type name and an empty
	/// VariableScope; otherwise it returns the cached instance itself.
	/// </summary>
	private Parameters GetParamListWithConvertedTypeDef(string ConvertedCsTypeDef, string csDefaultVal)
	{
		Parameters cs_param_list = _allParametersThisParamMayApplyTo;

		string TypeNameSpec = cs_param_list._objectCreationExpression;
		string arraySpecifier = cs_param_list._arraySpecifier;
		string defaultVal = cs_param_list._defaultValue;
		if (SyntacticalUsageConverter.ChangeMadeToTypeDefiniton(csDefaultVal, cs_param_list._scope, ConvertedCsTypeDef, ref TypeNameSpec, ref arraySpecifier, ref defaultVal, true))
		{
			string arrayRanks = Parameter_Helper_CSharp.GetArrayRanksOfTypeDefinition(TypeNameSpec);
			cs_param_list = new Parameters(TypeNameSpec, arrayRanks, arraySpecifier, defaultVal, false, false, false, false, new VariableScope(), false, false);
		}
		return cs_param_list;
	}
	/// <summary>
	/// Passes the two type-definition checks, then writes the type text back at t and fills in a
	/// missing default. It updates the parameter list and keeps t on the same token, returning
	/// true. It returns false if either check fails, and in that case curCode and t are left as
	/// they were.
	/// </summary>
	public bool UpdateParameterAsNeeded_Visual_Basic(ref string curCode, bool arrayCreationNewKeywordUsed, bool valuePositionDuringArrayCreationArgNameColonExpected, string curMatchedText, string nextMatchedText, ref int t, List<string> listOfTriviaToInsert, int namespaceOffset, StringBuilder sbAddedExplicitConversions)
	{
		string convertedCsTypeDef;
		int start_Cs_TypeDef;
		int endForTypeDef;
		string Cs_defaultVal;
		if (TypeDefinitionUpdater.TypeDefinitionIsNameSpecCsReady(curCode, _originalTypeDefinition, t, _firstTokenIndex, out convertedCsTypeDef, out start_Cs_TypeDef, out endForTypeDef, out Cs_defaultVal))
		{
			if (TypeDefinitionUpdater.TypeDefinitionStartUpdated_Visual_Basic(curCode, _originalTypeDefinition, t, Scope.Global, _converter, _name, _containingTypeName, null, convertedCsTypeDef, curMatchedText, _firstTokenIndex, arrayCreationNewKeywordUsed, valuePositionDuringArrayCreationArgNameColonExpected ? UpdateTypeDef_SpecialInstruction.AddSpaceAfter : UpdateTypeDef_SpecialInstruction.None, _methodParameters, _isOverloaded, false, false, _allParametersThisParamMayApplyTo._hasVbOptionalAttribute))
			{
				// When the matched text that follows differs, _originalTypeDefinition is written
				// over the same number of characters at t.
				if (nextMatchedText != _originalTypeDefinition)
				{
					curCode = StringUtils.ReplaceAt(curCode, t, _originalTypeDefinition.Length, _originalTypeDefinition);
				}
				// The default is read from the defining code only when the type text gave none and
				// the parameter accepts at least one argument.
				if (_doSemanticConversion && Cs_defaultVal.Length == 0 && _maxArgumentCount > 0)
				{
					Cs_defaultVal = SyntacticalUsageConverter.GetDefaultValueFromDefiningCode(curCode, t, endForTypeDef, _methodParameters);
				}
				Parameters Cs_param = GetParamListWithConvertedTypeDef(convertedCsTypeDef, Cs_defaultVal);

				// UpdateParameters can insert or remove text before the type definition; t is
				// moved by the same amount. For example, if start_Cs_TypeDef goes from 120 to 128,
				// t advances by 8.
				int prevStart_Cs_TypeDef = start_Cs_TypeDef;
				Parameters.UpdateParameters(Cs_param, ref curCode, ref start_Cs_TypeDef, ref endForTypeDef, listOfTriviaToInsert, namespaceOffset, sbAddedExplicitConversions);

				t = t + (start_Cs_TypeDef - prevStart_Cs_TypeDef);

				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same gates as UpdateParameterAsNeeded_Visual_Basic, except that no method parameters or
	/// overload information are passed. It then chooses between inserting a native type and
	/// converting the type in place at t, depending on the type-conversion options.
	/// </summary>
	public bool UpdateParameterTypeAsNeeded(ref string curCode, bool arrayCreationNewKeywordUsed, bool valuePositionDuringArrayCreationArgNameColonExpected, string curMatchedText, string nextMatchedText, ref int t, List<string> listOfTriviaToInsert, int namespaceOffset, StringBuilder sbAddedExplicitConversions)
	{
		string convertedCsTypeDef;
		int start_Cs_TypeDef;
		int endForTypeDef;
		string Cs_defaultVal;
		if (TypeDefinitionUpdater.TypeDefinitionIsNameSpecCsReady(curCode, _originalTypeDefinition, t, _firstTokenIndex, out convertedCsTypeDef, out start_Cs_TypeDef, out endForTypeDef, out Cs_defaultVal))
		{
			if (TypeDefinitionUpdater.TypeDefinitionStartUpdated_Visual_Basic(curCode, _originalTypeDefinition, t, Scope.Global, _converter, _name, _containingTypeName, null, convertedCsTypeDef, curMatchedText, _firstTokenIndex, arrayCreationNewKeywordUsed, valuePositionDuringArrayCreationArgNameColonExpected ? UpdateTypeDef_SpecialInstruction.AddSpaceAfter : UpdateTypeDef_SpecialInstruction.None, null, false, false, false, _allParametersThisParamMayApplyTo._hasVbOptionalAttribute))
			{
				int prevStart_Cs_TypeDef = start_Cs_TypeDef;
				// Native types are used only when KeepOriginalTypeNames is off. A reference type
				// is inserted only when a type declaration sits at t; value types are always
				// inserted.
				if (Options.TypeConversion.UseNativeTypes && !Options.TypeConversion.KeepOriginalTypeNames)
				{
					if (!_allParametersThisParamMayApplyTo._isReferenceType || CodeScanner.IsTypeDeclarationAt(curCode, _originalTypeDefinition, t))
					{
						// The prefix and suffix are taken from the original type text only when
						// the parameter is flagged as having them; otherwise empty strings are
						// passed.
						string typePrefix = _hasTypePrefix ? TypeNameHelper.GetPrefix(_originalTypeDefinition) : "";
						string typeSuffix = _hasTypeSuffix ? TypeNameHelper.GetSuffix(_originalTypeDefinition) : "";
						TypeInserter.InsertType(ref curCode, _originalTypeDefinition, typeSuffix, typePrefix, t);
					}
				}
				else
				{
					if (nextMatchedText != _originalTypeDefinition)
					{
						curCode = StringUtils.ReplaceAt(curCode, t, _originalTypeDefinition.Length, _originalTypeDefinition);
					}
					// ConvertTypeAt may move endForTypeDef, and UpdateParameters then uses that
					// new end.
					CppTypeConverter.ConvertTypeAt(ref curCode, _originalTypeDefinition, t, ref endForTypeDef);
				}
				// When the type suffix already follows t, the parameter update is skipped and t
				// stays unchanged; the method still returns true.
				if (!(_hasTypeSuffix && StringSplitter.TextFollows(curCode, t, TypeNameHelper.GetSuffix(_originalTypeDefinition), false, true, true)))
				{
					Parameters.UpdateParameters(GetParamListWithConvertedTypeDef(convertedCsTypeDef, Cs_defaultVal), ref curCode, ref start_Cs_TypeDef, ref endForTypeDef, listOfTriviaToInsert, namespaceOffset, sbAddedExplicitConversions);
					t = t + (start_Cs_TypeDef - prevStart_Cs_TypeDef);
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Works like UpdateParameterAsNeeded_Visual_Basic but uses the readiness check that yields no
	/// default value. It uses the start update without VB conversion, so the parameter list is
	/// revised with an empty default.
	/// </summary>
	public bool MemberFuncUpdate(ref string curCode, bool arrayCreationNewKeywordUsed, bool valuePositionDuringArrayCreationArgNameColonExpected, string curMatchedText, string nextMatchedText, ref int t, List<string> listOfTriviaToInsert, int namespaceOffset, StringBuilder sbAddedExplicitConversions)
	{
		string convertedCsTypeDef;
		int start_Cs_TypeDef;
		int endForTypeDef;
		if (TypeDefinitionUpdater.TypeDefinitionIsNameSpecReady(curCode, _originalTypeDefinition, t, out convertedCsTypeDef, out start_Cs_TypeDef, out endForTypeDef))
		{
			if (TypeDefinitionUpdater.TypeDefinitionStartUpdated_Visual_Basic_NoVBConversion(curCode, _originalTypeDefinition, t, Scope.Global, _converter, _name, _containingTypeName, null, convertedCsTypeDef, curMatchedText, arrayCreationNewKeywordUsed, valuePositionDuringArrayCreationArgNameColonExpected ? UpdateTypeDef_SpecialInstruction.AddSpaceAfter : UpdateTypeDef_SpecialInstruction.None, _allParametersThisParamMayApplyTo._hasVbOptionalAttribute))
			{
				if (nextMatchedText != _originalTypeDefinition)
				{
					curCode = StringUtils.ReplaceAt(curCode, t, _originalTypeDefinition.Length, _originalTypeDefinition);
				}
				Parameters Cs_param = GetParamListWithConvertedTypeDef(convertedCsTypeDef, "");
				int prevStart_Cs_TypeDef = start_Cs_TypeDef;
				Parameters.UpdateParameters(Cs_param, ref curCode, ref start_Cs_TypeDef, ref endForTypeDef, listOfTriviaToInsert, namespaceOffset, sbAddedExplicitConversions);
				t = t + (start_Cs_TypeDef - prevStart_Cs_TypeDef);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Works only when the matched name equals this parameter's name, the parenthesized text is not
	/// empty, and the argument count lies between _minArgumentCount and _maxArgumentCount. Commas
	/// are counted only outside brackets. For example, "a, f(b, c)" counts as 2 arguments and
	/// passes when min is 1 and max is 3. Empty parentheses give false even when min is 0.
	/// </summary>
	public bool UpdateCallArgumentsAsNeeded(ref string curCode, int position, string matchedText, int argumentListPosition, StringBuilder sbAddedExplicitConversions, List<string> listOfTriviaToInsert, int namespaceOffset, ref bool statementInserted, bool insideExpression, StatementBuilder.Context context)
	{
		if (IdentifierHelper.NamesMatch(matchedText, _name))
		{
			string argumentText = BracketHelper.GetParenthesizedText(curCode, argumentListPosition);
			if (argumentText.Length > 0)
			{
				int argumentCount = StringSplitter.SplitOutsideBrackets(argumentText, ',', false).Length;
				if (argumentCount <= _maxArgumentCount && argumentCount >= _minArgumentCount && UpdateArguments(ref curCode, "", true, position, sbAddedExplicitConversions, listOfTriviaToInsert, namespaceOffset, ref statementInserted, insideExpression, context))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Finds an object creation by its type text rather than by name. It gives false when the
	/// converted type definition is empty. The optional-attribute flag is passed on only while
	/// semantic conversion is on.
	/// </summary>
	public bool UpdateObjectCreationArgumentsAsNeeded(ref string curCode, int t, string curMatchedText, bool arrayCreationNewKeywordUsed, StringBuilder sbAddedExplicitConversions, List<string> listOfTriviaToInsert, int namespaceOffset, bool valuePositionDuringArrayCreationArgNameColonExpected, ref bool statementInserted, bool insideExpression, StatementBuilder.Context context)
	{
		string convertedCsTypeDef;
		int start_Cs_TypeDef;
		int endForTypeDef;
		string Cs_defaultVal;
		if (TypeDefinitionUpdater.TypeDefinitionIsNameSpecCsReady(curCode, _originalTypeDefinition, t, _firstTokenIndex, out convertedCsTypeDef, out start_Cs_TypeDef, out endForTypeDef, out Cs_defaultVal))
		{
			if (TypeDefinitionUpdater.TypeDefinitionStartUpdated_Visual_Basic(curCode, _originalTypeDefinition, t, Scope.Global, _converter, _name, _containingTypeName, null, convertedCsTypeDef, curMatchedText, _firstTokenIndex, arrayCreationNewKeywordUsed, valuePositionDuringArrayCreationArgNameColonExpected ? UpdateTypeDef_SpecialInstruction.AddSpaceAfter : UpdateTypeDef_SpecialInstruction.None, _methodParameters, _isOverloaded, false, false, _doSemanticConversion && _allParametersThisParamMayApplyTo._hasVbOptionalAttribute))
			{
				if (convertedCsTypeDef.Length == 0)
				{
					return false;
				}
				if (UpdateArguments(ref curCode, convertedCsTypeDef, false, t, sbAddedExplicitConversions, listOfTriviaToInsert, namespaceOffset, ref statementInserted, insideExpression, context))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Locates the argument list by the converted name or by the original type text, then
	/// normalizes and splits it. It may add missing optional arguments and converts each argument.
	/// It sends ByRef or out arguments through temporaries and writes the list back when anything
	/// changed. It returns false when the list cannot be found or processed, and true otherwise,
	/// even if nothing changed.
	/// </summary>
	private bool UpdateArguments(ref string curCode, string convertedCsTypeDef, bool searchByName, int position, StringBuilder sbAddedExplicitConversions, List<string> listOfTriviaToInsert, int namespaceOffset, ref bool statementInserted, bool insideExpression, StatementBuilder.Context context)
	{
		string searchText;
		if (searchByName)
		{
			searchText = _convertedName;
		}
		else
		{
			searchText = _originalTypeDefinition;
		}
		// Without method parameters there is nothing to match the arguments against.
		if (_methodParameters == null)
		{
			return false;
		}
		string qualifier;
		int argumentListStart = CodeLocator.FindArgumentListStart(curCode, position, searchText, out qualifier);
		if (argumentListStart == -1)
		{
			return false;
		}
		// Snapshot used to restore curCode when the rewrite is abandoned.
		string originalCode = curCode;
		string argumentText = BracketHelper.GetParenthesizedText(curCode, argumentListStart);
		// The final replacement covers this original span in curCode, not the length of the
		// normalized text.
		int originalArgumentTextLength = argumentText.Length;
		List<int> omittedArgumentIndexes;
		bool cannotConvert;
		// NormalizeArguments may rewrite argumentText; a cannotConvert result stops the method
		// before curCode is touched.
		ArgumentListHelper.NormalizeArguments(ref argumentText, _maxArgumentCount, _methodParameters, out omittedArgumentIndexes, out cannotConvert);
		if (cannotConvert)
		{
			return false;
		}
		string[] arguments;
		// Whitespace-only argument text gives a null array. Commas inside brackets do not split
		// arguments, and each piece is trimmed.
		if (argumentText.Trim().Length > 0)
		{
			arguments = StringSplitter.SplitOutsideBrackets(argumentText, ',', false);
			for (int i = 0; i < arguments.Length; i++)
			{
				arguments[i] = arguments[i].Trim();
			}
		}
		else
		{
			arguments = null;
		}
		// For calls found by name on an overloaded method, the call is left alone when its
		// arguments match another overload.
		if (searchByName && _isOverloaded && _maxArgumentCount > 0 && arguments != null && OverloadResolver.MatchesOtherOverload(arguments, _maxArgumentCount, _firstTokenIndex, _methodParameters))
		{
			curCode = originalCode;
			return false;
		}
		bool argumentsChanged = false;
		bool rewriteArguments = false;
		// Missing optional arguments are considered only when the parameter list has optional
		// parameters, that is, when the maximum count exceeds the minimum.
		if (_maxArgumentCount > _minArgumentCount)
		{
			bool abort;
			ArgumentListHelper.AddMissingOptionalArguments(_methodParameters, arguments, ref argumentsChanged, out abort);
			if (abort)
			{
				curCode = originalCode;
				return false;
			}
			if (argumentsChanged)
			{
				rewriteArguments = true;
			}
		}
		// With no arguments left after the optional step, false is returned and curCode is not
		// rewritten.
		if (arguments == null)
		{
			return false;
		}
		if (argumentText.Length > 0 || rewriteArguments)
		{
			for (int i = 0; i < arguments.Length; i++)
			{
				// With a ParamArray, every argument from index _minArgumentCount onward is
				// converted to the type of the parameter at that index, with an empty default. For
				// example, with min 2 and 5 arguments, indexes 2, 3 and 4 all use
				// _methodParameters[2].
				if (_hasParamArray)
				{
					bool isNamedArgument = false;
					string before, middle, after;
					// A single last argument at the ParamArray index that parses with a non-empty
					// trailing part is treated as named and is not converted.
					if (i == _minArgumentCount && i == arguments.Length - 1 && IdentifierHelper.ParseArgument(arguments[i], out before, out middle, out after, false, false) && after.Length > 0)
					{
						isNamedArgument = true;
					}
					if (i >= _minArgumentCount)
					{
						Parameter paramArrayParameter = _methodParameters[_minArgumentCount];
						if (!isNamedArgument && arguments[i] != null && new ArgumentConversion(paramArrayParameter._typeDefinition, paramArrayParameter._typeArraySpecifier, "").ConvertArgument(ref arguments[i], false))
						{
							argumentsChanged = true;
						}
						continue;
					}
				}
				Parameter parameter = _methodParameters[i];
				string typeDefinition = parameter._typeDefinition;
				string arraySpecifier = parameter._typeArraySpecifier;
				string defaultVal = parameter._defaultValue;
				ArgumentConversion conversion;
				// If the type definition is revised for this qualifier and converted type, a new
				// conversion is built. It applies the same default-value type inference as
				// Parameter.CreateConversion; otherwise the parameter's precomputed Conversion is
				// used.
				if (SyntacticalUsageConverter.ChangeMadeToTypeDefiniton(qualifier, parameter._scope, convertedCsTypeDef, ref typeDefinition, ref arraySpecifier, ref defaultVal, false))
				{
					if (Options.OptionalParameters.InferTypeFromDefault && defaultVal.Length > 0)
					{
						DefaultValueHelper.AdjustTypeForDefaultValue(ref defaultVal, ref typeDefinition, ref arraySpecifier);
					}
					conversion = new ArgumentConversion(typeDefinition, arraySpecifier, defaultVal);
				}
				else
				{
					conversion = parameter.Conversion;
				}
				// ByRef and out arguments are never converted in place here; they are handled
				// through a temporary instead.
				if (conversion != null && arguments[i] != null && !parameter._isByRef && !parameter._isOut && conversion.ConvertArgument(ref arguments[i], false))
				{
					argumentsChanged = true;
				}
				if (parameter._isByRef || parameter._isOut)
				{
					bool insertedBefore, insertedAfter;
					CreateTemporaryForByRefArgument(ref curCode, parameter._originalName, typeDefinition, arraySpecifier, defaultVal, ref arguments[i], parameter._isByRef, parameter._isOut, sbAddedExplicitConversions, listOfTriviaToInsert, namespaceOffset, ref argumentsChanged, out insertedBefore, out insertedAfter, ref statementInserted, insideExpression, parameter._scope);
					// A statement inserted before the current one invalidates the current block,
					// and any outer block is marked modified and invalidated.
					if (insertedBefore)
					{
						context.CurrentBlock.Invalidate();
						if (context.HasOuterBlock)
						{
							context.OuterBlock.MarkModified(true);
							context.OuterBlock.Invalidate(true);
						}
					}
					// Inserted statements shift positions in curCode, so the name is searched
					// again from index 0 and the argument-list start is recomputed. If the name is
					// no longer found, false is returned.
					if (insertedBefore || insertedAfter)
					{
						position = StringSplitter.IndexOfIdentifier(curCode, searchText, 0, false, false);
						if (position == -1)
						{
							return false;
						}
						argumentListStart = CodeLocator.FindArgumentListStart(curCode, position, searchText);
					}
				}
			}
		}
		// The arguments are joined with ", " whatever the original spacing was; for example, ["a",
		// "b"] becomes "a, b". The joined text replaces the original span just after the opening
		// bracket at argumentListStart.
		if (argumentsChanged)
		{
			string newArgumentText = "";
			for (int i = 0; i < arguments.Length; i++)
			{
				newArgumentText += arguments[i];
				if (i < arguments.Length - 1)
				{
					newArgumentText += ", ";
				}
			}
			curCode = StringUtils.ReplaceAt(curCode, argumentListStart + 1, originalArgumentTextLength, newArgumentText);
			// If the search text no longer sits at position after the replacement, it is written
			// back over the same length there.
			if (StringUtils.IndexOf(curCode, searchText, position) != position)
			{
				curCode = StringUtils.ReplaceAt(curCode, position, searchText.Length, searchText);
			}
		}
		return true;
	}

	/// <summary>
	/// Asks ArgumentAnalyzer whether the argument needs a temporary. If so, it builds a
	/// declaration, inserts it as a statement before the location, and replaces the argument with
	/// the temporary's name. When the analyzer asks for it, a statement assigning the temporary
	/// back to the original argument is inserted after.
	/// </summary>
	private void CreateTemporaryForByRefArgument(ref string curCode, string parameterName, string typeDefinition, string arraySpecifier, string defaultVal, ref string argument, bool isByRef, bool isOut, StringBuilder sbAddedExplicitConversions, List<string> listOfTriviaToInsert, int namespaceOffset, ref bool argumentsChanged, out bool insertedBefore, out bool insertedAfter, ref bool statementInserted, bool insideExpression, VariableScope scope)
	{
		insertedBefore = false;
		insertedAfter = false;
		// The argument as written, including any "()", is kept so the statement after the call
		// assigns back to it and not to the temporary's name.
		string originalArgument = argument;
		bool hasEmptyParentheses, needsTemporary, needsAssignmentBack, isConstant;
		StatementLocation location;
		ArgumentAnalyzer.AnalyzeByRefArgument(curCode, originalArgument, out hasEmptyParentheses, out needsTemporary, out needsAssignmentBack, out isConstant, out location, insideExpression);
		if (needsTemporary)
		{
			// A trailing "()" is removed only when the analyzer reported empty parentheses.
			if (hasEmptyParentheses && StringUtils.EndsWith(argument, "()"))
			{
				argument = argument.Substring(0, argument.Length - "()".Length);
			}
			string convertedArraySpecifier = SyntacticalUsageConverter.ConvertArraySpecifier(arraySpecifier);
			string convertedDefaultVal = CodeLocator.ConvertDefaultValue(defaultVal);
			string temporaryName, declaration;
			// The ByRef branch also passes the trimmed argument and the constant flag; the out
			// branch builds the temporary from the type, array specifier and default alone.
			if (isByRef)
			{
				CppTypeConverter.CreateTemporaryForByRef(typeDefinition, convertedArraySpecifier, convertedDefaultVal, argument.Trim(), isConstant, scope, out declaration, out temporaryName);
			}
			else
			{
				CppTypeConverter.CreateTemporary(typeDefinition, convertedArraySpecifier, convertedDefaultVal, out declaration, out temporaryName);
			}
			string statement = StatementBuilder.BuildStatement(declaration, true, null, false);
			argument = temporaryName;
			CodeLocator.InsertStatementBefore(ref curCode, location, sbAddedExplicitConversions, statement, listOfTriviaToInsert, namespaceOffset, ref statementInserted, out insertedBefore, "");
			if (needsAssignmentBack)
			{
				CodeLocator.InsertStatementAfter(ref curCode, location, listOfTriviaToInsert, namespaceOffset, originalArgument + " = " + temporaryName, ref insertedAfter, true);
			}
		}
		// Set on every path, even when no temporary was needed, so the caller always rewrites the
		// argument list.
		argumentsChanged = true;
	}
}
