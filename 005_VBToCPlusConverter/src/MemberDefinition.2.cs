/*
 * Holds a member's declaration data (accessor flags, property kind, declaring type, container,
 * namespace) and rewrites references to that member inside one line of converted text. Each public
 * Convert method finds an occurrence of the member name, accepts or rejects it with _g2634._g2639,
 * and passes it to ConvertReference. ConvertReference edits the line in several passes and keeps
 * the start, index and end offsets in step with every change in length. ConvertArguments rewrites
 * the argument list, can wrap trailing arguments into an array initializer, and can insert helper
 * declarations before the statement and assign-back statements after it. MoveToNamespace and the
 * two Substitute methods change the namespace and type data that later conversions read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal class MemberDefinition : _g795
{
	/// <summary>
	/// Both flags stay false unless the constructor receives isProperty; ConvertAllReferences skips
	/// default properties entirely, and ConvertReference uses both flags to choose how accessors
	/// are rewritten.
	/// </summary>
	private readonly bool _isParameterizedProperty;
	private readonly bool _isDefaultProperty;
	public VBToCPlusConverter._g5005 DeclaringType {get; private set;}
	public Copyright_LorriVik_g5051 Container {get; private set;}
	public string NestedTypeName {get; private set;}
	public bool IsExternal {get; private set;}
	public bool HasGetter {get; private set;}
	public bool HasSetter {get; private set;}
	public bool IsMarked {get; private set;}
	public string SourceFile {get; private set;}
	/// <summary>
	/// Stays empty until MoveToNamespace saves the namespace it replaces; a second move overwrites
	/// the saved value.
	/// </summary>
	public string PreviousNamespace {get; private set;} = "";
	public MemberDefinition(string name, string memberType, string declaringTypeName, string originalTypeName, string typeParameters, string typeConstraints, bool isShared, bool isFunction, bool isProperty, bool isAbstract, bool isOverride, bool isEvent, bool isSub, bool isOperator, bool hasGetter, bool hasSetter, bool isParameterizedProperty, bool isDefaultProperty, int parameterCount, int requiredParameterCount, System.Collections.Generic.List<_g4813> parameters, bool isExtension, bool isDeclaringModule, Copyright_LorriVik_g5051 container, string nestedTypeName, bool useTypeAsNamespace, bool isExternal, bool noSourceFile) :
		base(name, isSub || isOperator || isEvent, isShared, isFunction, memberType, isAbstract, isOverride, isProperty, parameterCount, requiredParameterCount, parameters, isExtension)
	{
		// With noSourceFile the source file is the empty string; otherwise it is the trimmed value
		// of App._g3 at construction time.
		SourceFile = noSourceFile ? "" : App._g3.Trim();
		IsExternal = isExternal;

		// For non-properties HasGetter and HasSetter stay false even if true is passed, which
		// keeps the accessor rewriting in ConvertReference off for them.
		if (isProperty)
		{
			HasSetter = hasSetter;
			HasGetter = hasGetter;
		}

		// The namespace is the declaring type name when useTypeAsNamespace is set; otherwise it is
		// the shared value from _g4885._g4584, but only when the inherited length-checked field is
		// non-empty.
		if (useTypeAsNamespace)
			_g437 = declaringTypeName;
		else if (Copyright_LorriVik_g431.Length > 0)
			_g437 = _g4885._g4584.Copyright_LorriVik_g2896;
		else
			_g437 = ""; // don't need the file-level namespace within the same file

		SetContainer(container, nestedTypeName);

		if (isProperty)
		{
			_isParameterizedProperty = isParameterizedProperty;
			_isDefaultProperty = isDefaultProperty;
		}

		// With an empty declaringTypeName, DeclaringType stays null and _g800 returns false;
		// _g738, _g790 and SubstituteDeclaringType use DeclaringType without a null check, so
		// callers must only reach them when it is set.
		if (declaringTypeName.Length > 0)
			DeclaringType = new VBToCPlusConverter._g5005(originalTypeName, declaringTypeName, typeParameters, typeConstraints, false, false, false, false, new _g684(declaringTypeName, typeParameters), isDeclaringModule, false);
	}
	public MemberDefinition _g688
	{
		get
		{
			return (MemberDefinition)base._g688;
		}
	}
	public override bool _g800
	{
		get
		{
			return DeclaringType != null;
		}
	}
	public override bool _g738(string _p0, bool Copyright_LorriVik_p1, out string _p2, out string _p3, out string _p4, bool _p5 = false)
	{
		return DeclaringType._g738(_p0, Copyright_LorriVik_p1, out _p2, out _p3, out _p4, _p5);
	}
	public override bool _g790(string _p0, out string Copyright_LorriVik_p1, out string _p2, out string _p3, bool _p4 = false)
	{
		return DeclaringType._g790(_p0, out Copyright_LorriVik_p1, out _p2, out _p3, _p4);
	}
	public void SetContainer(Copyright_LorriVik_g5051 container, string nestedTypeName)
	{
		Container = container;
		NestedTypeName = nestedTypeName;
	}
	public void Mark()
	{
		IsMarked = true;
	}
	/// <summary>
	/// Saves the current namespace before overwriting it, recomputes the generic text from
	/// genericParameters, and passes the signature to _g799; _g799._g347 runs only when
	/// _g4885._g4584._g2872 accepts the new namespace.
	/// </summary>
	public void MoveToNamespace(string newNamespace, string signature, string genericParameters)
	{
		PreviousNamespace = _g437;
		_g437 = newNamespace;
		_g788 = Copyright_LorriVik_g2496._g2505(genericParameters);
		_g799._g348(signature);

		if (_g4885._g4584._g2872(newNamespace))
			_g799._g347();
	}
	/// <summary>
	/// Returns true only when a match was both found and converted, and not when _g338 and
	/// DeclaringType._g5030 are both set; in that case, or when ConvertReference fails partway,
	/// line may already be modified even though false is returned.
	/// </summary>
	public bool ConvertGlobalReference(ref string line, ref int index, System.Text.StringBuilder output, string currentNamespace, System.Collections.Generic.List<string> lines, int lineIndex, bool inSameFile, ref bool changed, bool allowHelpers, System.Collections.Generic.List<_g709> duplicates, VBToCPlusConverter._g4817._g4819 context)
	{
		if (!_g337 && !_isDefaultProperty && Copyright_LorriVik_g431.Length > 0)
		{
			string qualifier, typeArguments;
			int start, end;
			if (_g2634._g2639(line, _g564, index, _g330.Global, _g339, _g437, _g788, _g789, out qualifier, out typeArguments, currentNamespace, out start, out end, _g799, DeclaringType != null && DeclaringType._g5030, inSameFile, _g328.UserCode, Copyright_LorriVik_g796, _g797, IsMarked))
			{
				if (ConvertReference(ref line, ref start, ref index, ref end, _g564, qualifier, typeArguments, output, lines, lineIndex, ref changed, allowHelpers, duplicates, context))
				{
					if (!_g338 || DeclaringType == null || !DeclaringType._g5030)
						return true;
				}
			}
		}
		return false;
	}
	public void ConvertClassReferences(ref string line, System.Text.StringBuilder output, string currentNamespace, System.Collections.Generic.List<string> lines, int lineIndex, bool inSameFile, ref bool changed, bool allowHelpers, System.Collections.Generic.List<_g709> duplicates, VBToCPlusConverter._g4817._g4819 context)
	{
		if (!_g337)
			ConvertAllReferences(ref line, _g564, _g330.ClassLevel, currentNamespace, inSameFile, output, lines, lineIndex, ref changed, allowHelpers, duplicates, context);
	}
	/// <summary>
	/// Members with _g339 are resolved at class level against classNamespace; all other members are
	/// resolved globally against globalNamespace, and only when one of the two inherited flags
	/// checked here is set.
	/// </summary>
	public void ConvertReferences(ref string line, System.Text.StringBuilder output, string classNamespace, string globalNamespace, System.Collections.Generic.List<string> lines, int lineIndex, bool inSameFile, ref bool changed, bool allowHelpers, System.Collections.Generic.List<_g709> duplicates, VBToCPlusConverter._g4817._g4819 context)
	{
		if (_g337)
			return;

		if (_g339)
		{
			ConvertAllReferences(ref line, _g564, _g330.ClassLevel, classNamespace, inSameFile, output, lines, lineIndex, ref changed, allowHelpers, duplicates, context);
			return;
		}

		if (Copyright_LorriVik_g786 || _g787)
			ConvertAllReferences(ref line, _g564, _g330.Global, globalNamespace, inSameFile, output, lines, lineIndex, ref changed, allowHelpers, duplicates, context);
	}
	/// <summary>
	/// Only the first "this(" on the line is tried, and the match is checked against the name
	/// "this", not the member name.
	/// </summary>
	public bool ConvertThisConstructorCall(ref string line, System.Text.StringBuilder output, string currentNamespace, System.Collections.Generic.List<string> lines, int lineIndex, bool inSameFile, ref bool changed, bool allowHelpers, System.Collections.Generic.List<_g709> duplicates, VBToCPlusConverter._g4817._g4819 context)
	{
		// C# call of the constructor
		int index = _g3810.Copyright_LorriVik_g3856(line, "this(", 0, true);
		if (index > -1)
		{
			string qualifier, typeArguments;
			int start, end;
			if (_g2634._g2639(line, "this", index, _g330.ClassLevel, _g339, _g437, _g788, _g789, out qualifier, out typeArguments, currentNamespace, out start, out end, _g799, false, inSameFile, _g328.UserCode, Copyright_LorriVik_g796, _g797, IsMarked))
			{
				if (ConvertReference(ref line, ref start, ref index, ref end, "this", qualifier, typeArguments, output, lines, lineIndex, ref changed, allowHelpers, duplicates, context))
					return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Converts only when _g337 is set and the member's namespace equals baseNamespace; index must
	/// already point at the "base" text in line.
	/// </summary>
	public bool ConvertBaseCall(ref string line, int index, System.Text.StringBuilder output, string unused, string baseNamespace, string currentNamespace, System.Collections.Generic.List<string> lines, int lineIndex, bool inSameFile, ref bool changed, bool allowHelpers, System.Collections.Generic.List<_g709> duplicates, VBToCPlusConverter._g4817._g4819 context)
	{
		string qualifier, typeArguments;
		int start, end;
		if (_g337 && _g437 == baseNamespace && _g2634._g2639(line, "base", index, _g330.ClassLevel, _g339, _g437, _g788, _g789, out qualifier, out typeArguments, currentNamespace, out start, out end, _g799, false, inSameFile, _g328.UserCode, Copyright_LorriVik_g796, _g797, IsMarked))
		{
			if (ConvertReference(ref line, ref start, ref index, ref end, "base", qualifier, typeArguments, output, lines, lineIndex, ref changed, allowHelpers, duplicates, context))
				return true;
		}
		return false;
	}
	/// <summary>
	/// The name is looked up from startIndex, and only the first occurrence at or after it is
	/// converted.
	/// </summary>
	public bool ConvertSiblingReference(ref string line, System.Text.StringBuilder output, string name, int startIndex, string currentNamespace, System.Collections.Generic.List<string> lines, int lineIndex, bool inSameFile, ref bool changed, bool allowHelpers, System.Collections.Generic.List<_g709> duplicates, VBToCPlusConverter._g4817._g4819 context)
	{
		if (_g337 && Copyright_LorriVik_g431.Length > 0)
		{
			int index = _g3810._g3855(line, name, startIndex, false, true);
			string qualifier, typeArguments;
			int start, end;
			if (_g2634._g2639(line, name, index, _g330.ClassLevel, _g339, _g437, _g788, _g789, out qualifier, out typeArguments, currentNamespace, out start, out end, _g799, false, inSameFile, _g328.UserCode, Copyright_LorriVik_g796, _g797, IsMarked))
			{
				if (ConvertReference(ref line, ref start, ref index, ref end, name, qualifier, typeArguments, output, lines, lineIndex, ref changed, allowHelpers, duplicates, context))
					return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Converts every accepted occurrence of name on the line; isSymbol selects the matching mode
	/// for names made of symbols rather than letters.
	/// </summary>
	public void ConvertAllReferences(ref string line, string name, _g330 level, string currentNamespace, bool inSameFile, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineIndex, ref bool changed, bool allowHelpers, System.Collections.Generic.List<_g709> duplicates, VBToCPlusConverter._g4817._g4819 context)
	{
		if (_isDefaultProperty)
			return;

		int index = -1;
		bool isSymbol = _g4078._g4093(name);
		// ConvertReference updates index by ref, so each search resumes one character after the
		// rewritten position instead of matching the same text again.
		while ((index = _g3810._g3855(line, name, index + 1, false, isSymbol)) > -1)
		{
			// Checked once per occurrence, so a long line can be abandoned partway, keeping only
			// the edits made so far.
			if (App._g79)
				return;

			string qualifier, typeArguments;
			int start, end;
			if (_g2634._g2639(line, name, index, level, _g339, _g437, _g788, _g789, out qualifier, out typeArguments, currentNamespace, out start, out end, _g799, DeclaringType != null && DeclaringType._g5030, inSameFile, _g328.UserCode, Copyright_LorriVik_g796, _g797, IsMarked))
			{
				ConvertReference(ref line, ref start, ref index, ref end, name, qualifier, typeArguments, output, lines, lineIndex, ref changed, allowHelpers, duplicates, context);

				// An unqualified class-level match that still holds the name at index after
				// conversion is passed to _g5052._g4584 for a further rewrite.
				if (qualifier.Length == 0 && level == _g330.ClassLevel && index < line.Length && _g3810._g3833(line, index, name, false, false, false))
					_g5052._g4584.Copyright_LorriVik_g5066(ref line, index, currentNamespace, output, lines, lineIndex, inSameFile, ref changed, context);
			}
		}
	}
	/// <summary>
	/// Rewrites one occurrence at index; start and end mark the span that _g2639 reported. Each
	/// edit that changes the line's length shifts end, and openParen where it is used, by the same
	/// amount. For example, if "Foo" at 10..13 gains "()", end moves from 13 to 15. Returns false
	/// as soon as a call or its closing parenthesis cannot be found, possibly after earlier edits.
	/// Otherwise it returns true, whether or not anything changed.
	/// </summary>
	public bool ConvertReference(ref string line, ref int start, ref int index, ref int end, string name, string qualifier, string typeArguments, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineIndex, ref bool changed, bool allowHelpers, System.Collections.Generic.List<_g709> duplicates, VBToCPlusConverter._g4817._g4819 context)
	{
		if (_g338 && !_isParameterizedProperty && !_isDefaultProperty)
			_g4177.Copyright_LorriVik_g4271(ref line, name, index, ref end);
		else if (!_g337 && _g342 == 0)
		{
			bool added;
			_g4177._g4270(ref line, out added, name, index, DeclaringType != null && (DeclaringType.Copyright_LorriVik_g3251 || DeclaringType._g3254), Copyright_LorriVik_g336, _g567 > 0 && _g342 == 0);
			if (added)
				end = end + 2;
		}

		// Everything up to the type-argument inference runs only for a positive _g567, and it
		// needs a call with parentheses to work on.
		if (_g567 > 0)
		{
			// The line length is taken before the rewrite, so however _g4717 changes the line, end
			// moves by the exact difference.
			int lengthBefore = line.Length;

			string firstPart, secondPart;
			if (VBToCPlusConverter.Copyright_LorriVik_g4676._g4717(ref line, out firstPart, out secondPart, false, index, index + name.Length + 1))
				end = end + (line.Length - lengthBefore);

			if (_isParameterizedProperty && _g342 == 0)
			{
				bool parenthesesAdded;
				_g4177._g4270(ref line, out parenthesesAdded, name, index, DeclaringType != null && (DeclaringType.Copyright_LorriVik_g3251 || DeclaringType._g3254), true, true);
				if (parenthesesAdded)
					end = end + 2;
			}

			string callText;
			int openParen = Copyright_LorriVik_g3021._g3060(line, index, name, out callText); // the full function call / expression
			if (openParen == -1)
				return false;

			int closeParen = _g295._g303(line, openParen);
			if (closeParen == -1)
				return false;

			string argumentList = _g295._g300(line, openParen, closeParen);
			if (argumentList.Length > 0)
			{
				bool failed, insertedBefore, insertedAfter;
				string convertedArguments = ConvertArguments(ref line, argumentList, _g799._g343, output, lines, lineIndex, qualifier, typeArguments, out failed, out insertedBefore, out insertedAfter, ref changed, allowHelpers);

				if (insertedBefore)
				{
					context._g4820._g3699(); // to bring in PropertyHelper definitions if externally declared
					if (context._g4838)
					{ // to bring in PropertyHelper definitions to partial class in different file
						context.Copyright_LorriVik_g4821._g4134(true);
						context.Copyright_LorriVik_g4821._g3699(true);
					}
				}

				if (convertedArguments.Length == 0 | failed)
					return false;

				// Statements inserted before or after change the text around the call, so the name
				// and its parentheses are found again from the start of the line; this takes the
				// first occurrence of name, and end becomes one past the closing parenthesis.
				if (insertedBefore | insertedAfter)
				{
					index = _g3810._g3855(line, name, 0, false, false);
					if (index == -1)
						return false;

					openParen = Copyright_LorriVik_g3021._g3060(line, index, name, out callText);
					if (openParen == -1)
						return false;

					end = _g295._g303(line, openParen) + 1;
				}

				// The argument text is replaced in place, and end shifts by the length difference;
				// for example, a 4-character list replaced by a 10-character one moves end by 6.
				line = _g3810._g3850(line, openParen + 1, argumentList.Length, convertedArguments);
				end = end + (convertedArguments.Length - argumentList.Length);
			}

			// For a parameterized property, an assignment detected by _g4464 turns the name into
			// the setter name when a setter exists. Otherwise a getter turns it into the getter
			// name, unless the name already begins with "get". In both cases openParen and end
			// shift by the change in name length.
			if (_isParameterizedProperty)
			{
				string getterText, setterText;
				if (_g4378._g4464(line, name, index, out getterText, out setterText))
				{
					if (HasSetter)
					{
						string setterName = _g2539.Copyright_LorriVik_g2561(name);
						_g2759._g2769(ref line, name, index, setterText, getterText, setterName);
						openParen = openParen + setterName.Length - name.Length;
						end = end + (setterName.Length - name.Length);
						name = setterName;
					}
				}
				else if (HasGetter && !_g3810._g3833(name, 0, "get", false, false, false))
				{
					string getterName = _g2539._g2558(name);
					line = _g3810._g3850(line, index, name.Length, getterName);
					openParen = openParen + getterName.Length - name.Length;
					end = end + (getterName.Length - name.Length);
					name = getterName;
				}
			}

			// Type arguments are inferred from the arguments only when none were given and the
			// call has arguments.
			if (Copyright_LorriVik_g336 && typeArguments.Length == 0 && argumentList.Length > 0)
				typeArguments = Copyright_LorriVik_g2496._g2499(argumentList, Copyright_LorriVik_g796);
		}

		// _g5045 may move start; index moves by the same delta so that it still points at the name
		// for the checks below.
		if (Copyright_LorriVik_g336 || (_g338 && HasGetter))
		{
			if (index < line.Length && _g3810._g3833(line, index, name, false, false, false))
			{
				int oldStart = start;
				if (DeclaringType != null)
					DeclaringType._g5045(ref line, qualifier, ref start, ref end, typeArguments);
				index = index + (start - oldStart);
			}
		}

		// Plain properties become accessor calls unless Options._g610._g625 is set; a missing
		// getter or setter is passed as an empty string.
		if (_g338 && !_isParameterizedProperty && !_isDefaultProperty && !Options._g610._g625)
		{
			if (index < line.Length && _g3810._g3833(line, index, name, false, false, false))
			{
				string getterMethod;
				if (HasGetter)
					getterMethod = _g2539._g2558(name);
				else
					getterMethod = "";

				string setterMethod;
				if (HasSetter)
					setterMethod = _g2539.Copyright_LorriVik_g2561(name);
				else
					setterMethod = "";

				_g2759._g2768(ref line, name, setterMethod, getterMethod, index);
			}
		}

		// When the plain comparison at index matches but the stricter one (last two flags true)
		// does not, the matched span is overwritten with name itself.
		if (index < line.Length && !_g3810._g3833(line, index, name, false, true, true) && _g3810._g3833(line, index, name, false, false, false))
			line = _g3810._g3850(line, index, name.Length, name);

		// Every converted non-_g337 reference to a member with a nested type name adds a duplicate
		// entry, so the same list can hold repeated entries.
		if (!_g337 && NestedTypeName.Length > 0 && index < line.Length && _g3810._g3833(line, index, name, false, false, false))
			duplicates.Add(new _g709(qualifier, name, NestedTypeName, true)); // nested type duplicate name - class context

		return true;
	}
	/// <summary>
	/// Returns the rewritten argument list joined with ", ", or "" with failed set when _g3703 or
	/// _g3702 reports failure. insertedBefore and insertedAfter tell the caller that statements
	/// were added around the line, so positions in it are no longer valid.
	/// </summary>
	private string ConvertArguments(ref string line, string arguments, bool hasParamArray, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineIndex, string qualifier, string typeArguments, out bool failed, out bool insertedBefore, out bool insertedAfter, ref bool changed, bool allowHelpers)
	{
		failed = false;
		insertedBefore = false;
		insertedAfter = false;

		System.Collections.Generic.List<int> argumentOrder;
		Copyright_LorriVik_g3701._g3703(ref arguments, _g567, Copyright_LorriVik_g796, out argumentOrder, out failed);
		if (failed)
			return "";

		string[] argumentArray = _g3810._g3854(arguments, ',', false);

		// _g3702 runs only when _g567 exceeds _g342.
		if (_g567 > _g342)
		{
			bool reordered = false;
			Copyright_LorriVik_g3701._g3702(Copyright_LorriVik_g796, argumentArray, ref reordered, out failed);
			if (failed)
				return "";
		}

		string result = "";
		for (int i = 0; i < argumentArray.Length; i++)
		{
			if (i > 0)
				result += ", ";

			argumentArray[i] = argumentArray[i].Trim();

			// At position _g567 - 1, when _g799._g343 is set, this argument and all later ones are
			// emitted together, and the loop then ends. With _g567 = 2 and arguments "a, b, c",
			// the result is "a, new T[] {b, c }" or, with the vector option, "a, std::vector<T> {
			// b, c }". With fewer than _g567 arguments nothing is wrapped. With exactly _g567,
			// wrapping happens unless the last argument parses as an array, array or std::vector
			// type.
			if (_g799._g343 && i == _g567 - 1) // fancy parameter list handling
			{
				bool wrapInArray = false;
				if (argumentArray.Length > _g567) // outer overflow parameter exists
					wrapInArray = true;
				else if (argumentArray.Length == _g567)
				{
					string typeName, typeArgumentText, arraySuffix;
					if (_g3260._g175(argumentArray[i], out typeName, out typeArgumentText, out arraySuffix, false, false))
					{
						if (arraySuffix.Length == 0 && typeName != "array" && typeName != "std::vector")
							wrapInArray = true;
					}
					else
						wrapInArray = true;
				}

				if (wrapInArray)
				{
					if (Options.Copyright_LorriVik_g1076._g1127)
						result = result + "std::vector<" + Copyright_LorriVik_g796[i].Copyright_LorriVik_g351 + "> { ";
					else
						result = result + "new " + Copyright_LorriVik_g796[i].Copyright_LorriVik_g351 + "[] {";
				}

				// Items in the wrapped group are converted with the type of parameter _g342, while
				// the wrapper uses the type of parameter i.
				VBToCPlusConverter._g4645 paramArrayType = VBToCPlusConverter._g4645._g4663(Copyright_LorriVik_g796[_g342].Copyright_LorriVik_g351, Copyright_LorriVik_g796[_g342]._g742, "");

				for (int j = i; j < argumentArray.Length; j++)
				{
					if (j > i)
						result += ", ";

					string item = argumentArray[j].Trim();
					paramArrayType._g4664(ref item, "", false);
					result += item;
				}

				if (!wrapInArray)
					break;
				else
				{
					result += " }";
					break;
				}
			}

			string originalArgument = argumentArray[i];
			bool isGeneric;
			// For generic parameters the argument and suffix text come from the type resolved
			// against qualifier and typeArguments; otherwise they come from the parameter's stored
			// text.
			VBToCPlusConverter._g4645 parameterType = Copyright_LorriVik_g796[i].Copyright_LorriVik_g4816(qualifier, typeArguments, out isGeneric);
			string parameterTypeArguments;
			string parameterTypeSuffix;
			if (isGeneric)
			{
				parameterTypeArguments = Copyright_LorriVik_g2496._g2509(parameterType._g742);
				parameterTypeSuffix = Copyright_LorriVik_g3021._g3102(parameterType._g353);
			}
			else
			{
				parameterTypeArguments = Copyright_LorriVik_g796[i]._g750;
				parameterTypeSuffix = Copyright_LorriVik_g796[i]._g749;
			}

			// Parameters flagged _g753 or _g754 skip normal type conversion; they are the only
			// ones that can receive a helper variable.
			if (parameterType != null && !Copyright_LorriVik_g796[i]._g753 && !Copyright_LorriVik_g796[i]._g754)
				parameterType._g4664(ref argumentArray[i], typeArguments, false);

			if (Copyright_LorriVik_g796[i]._g753 || Copyright_LorriVik_g796[i]._g754)
			{
				if (!_g337)
				{
					bool isCall, needsHelper, assignBack, isReadOnly;
					_g3020 statementPosition;
					// _g4467 decides whether a helper is needed, whether its value must be written
					// back, and where the enclosing statement sits; the helper declaration is
					// inserted there and sets insertedBefore.
					_g4378._g4467(line, originalArgument, out isCall, out needsHelper, out assignBack, out isReadOnly, out statementPosition, allowHelpers);
					if (needsHelper)
					{ // parameter expecting a Property Helper
						// When Options._g610._g625 is set, a trailing "()" on a call argument is
						// dropped before it goes into the helper.
						if (isCall && _g815.Copyright_LorriVik_g821(argumentArray[i], "()") && Options._g610._g625)
							argumentArray[i] = argumentArray[i].Substring(0, argumentArray[i].Length - 2);

						string helperVariable, helperDeclaration;
						if (Copyright_LorriVik_g796[i]._g753)
							_g4177._g4272(Copyright_LorriVik_g796[i]._g564, parameterType.Copyright_LorriVik_g351, parameterTypeArguments, parameterTypeSuffix, argumentArray[i], isReadOnly, Copyright_LorriVik_g796[i]._g745, out helperDeclaration, out helperVariable);
						else
							_g4177._g4273(Copyright_LorriVik_g796[i]._g564, parameterType.Copyright_LorriVik_g351, parameterTypeArguments, parameterTypeSuffix, out helperDeclaration, out helperVariable);

						helperDeclaration = VBToCPlusConverter._g4817._g4853(helperDeclaration, true);

						argumentArray[i] = helperVariable;
						Copyright_LorriVik_g3021.Copyright_LorriVik_g3111(ref line, statementPosition, output, helperDeclaration, lines, lineIndex, ref changed, ref insertedBefore, "");

						if (assignBack)
						{
							string target;
							// For a call argument, any trailing parenthesized part is removed, the
							// text is split at the last dot, and a leading "get_", "get" or "Get"
							// accepted by _g819 is cut from the member name. For example,
							// "obj.get_Value()" gives the target "obj.Value" and the statement
							// "obj.Value = helper". "get_" is tested before "get" so that the
							// underscore is removed as well.
							if (isCall && !Options._g610._g625)
							{
								string expression = "";
								if (_g815._g818(originalArgument, ')'))
								{
									int openParen = _g295._g308(originalArgument, originalArgument.Length - 1);
									if (openParen > -1)
										expression = originalArgument.Substring(0, openParen);
								}
								else
									expression = originalArgument;

								int lastDot = expression.LastIndexOf('.');
								string memberName, prefix;
								if (lastDot == -1)
								{
									memberName = expression;
									prefix = "";
								}
								else
								{
									memberName = expression.Substring(lastDot + 1);
									prefix = expression.Substring(0, lastDot + 1);
								}

								if (_g815._g819(memberName, "get_"))
									target = prefix + memberName.Substring("get_".Length);
								else if (_g815._g819(memberName, "get"))
									target = prefix + memberName.Substring("get".Length);
								else if (_g815._g819(memberName, "Get"))
									target = prefix + memberName.Substring("Get".Length);
								else
									target = prefix + memberName;
							}
							else
								target = originalArgument;

							Copyright_LorriVik_g3021._g3113(ref line, statementPosition, lines, lineIndex, target + " = " + helperVariable, ref insertedAfter, true);
						}
					}
				}
			}

			result += argumentArray[i];
		}
		return result;
	}
	/// <summary>
	/// Does nothing when there are no parameters, when either list is null, or when their counts
	/// differ. Otherwise it builds a new list from each parameter's _g688 and retypes only
	/// parameters whose type name equals a type-parameter name, using the first match. The new list
	/// then replaces the inherited one.
	/// </summary>
	public void SubstituteParameterTypes(System.Collections.Generic.List<string> typeParameterNames, System.Collections.Generic.List<string> typeArgumentList)
	{
		if (Copyright_LorriVik_g796 == null || Copyright_LorriVik_g796.Count == 0)
			return;

		if (typeParameterNames != null && typeArgumentList != null && typeParameterNames.Count == typeArgumentList.Count)
		{
			System.Collections.Generic.List<_g4813> newParameters = new System.Collections.Generic.List<_g4813>();
			for (int i = 0; i < Copyright_LorriVik_g796.Count; i++)
			{
				_g4813 parameter = Copyright_LorriVik_g796[i]._g688;
				newParameters.Add(parameter);

				for (int j = 0; j < typeParameterNames.Count; j++)
				{
					if (Copyright_LorriVik_g796[i].Copyright_LorriVik_g351 == typeParameterNames[j])
					{
						string typeName, typeArguments, suffix;
						Copyright_LorriVik_g3021._g3062(typeArgumentList[j], out typeName, out typeArguments, out suffix);

						string convertedTypeArguments;
						if (typeArguments.Length > 0)
							convertedTypeArguments = Copyright_LorriVik_g2496._g2510(typeArguments);
						else
							convertedTypeArguments = "";

						string convertedSuffix = Copyright_LorriVik_g3021._g3103(suffix);
						parameter._g4815(VBToCPlusConverter._g5080._g5084(typeName), convertedTypeArguments, convertedSuffix);

						break;
					}
				}
			}
			Copyright_LorriVik_g796 = newParameters;
		}
	}
	/// <summary>
	/// Replaces DeclaringType with a new instance only when its name equals one of the
	/// type-parameter names; the new instance is built from the matching argument, with an empty
	/// _g684 and the module flag false.
	/// </summary>
	public void SubstituteDeclaringType(System.Collections.Generic.List<string> typeParameterNames, System.Collections.Generic.List<string> typeArgumentList)
	{
		if (typeParameterNames != null && typeArgumentList != null && typeParameterNames.Count == typeArgumentList.Count)
		{
			for (int i = 0; i < typeParameterNames.Count; i++)
			{
				if (DeclaringType.Copyright_LorriVik_g351 == typeParameterNames[i])
				{
					string typeName, typeParameters, typeConstraints;
					Copyright_LorriVik_g3021._g3062(typeArgumentList[i], out typeName, out typeParameters, out typeConstraints);
					string convertedName = VBToCPlusConverter._g5080._g5084(typeName);
					_g4504.Copyright_LorriVik_g4511(ref typeParameters, ref typeConstraints);
					DeclaringType = new VBToCPlusConverter._g5005(typeName, convertedName, typeParameters, typeConstraints, false, false, false, false, new _g684(), false, false);
					break;
				}
			}
		}
	}
}
