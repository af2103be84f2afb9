/*
 * Decides whether a member name found at a given position in a line of source text really refers
 * to a particular member, and works out the text span that reference covers. TryMatchReference and
 * TryMatchSimpleReference first read any qualifier before the name. They then run ShouldSkip's
 * ordered chain of syntactic rejections and compute start and end indexes. For qualified names at
 * class or global scope, QualifierRejects or QualifierIsTypeName can still veto the qualifier.
 * SplitExpression works the other way, breaking an expression into qualifier and trailing member
 * name, and memoises its results in a static cache that only ClearCache empties.
 * MatchesMemberShape checks whether an expression's trailing brackets and argument count fit a
 * field, property or method. Much of the behaviour branches on App flags describing the source and
 * target languages.
 */
using System;
using System.Collections.Generic;

static class MemberReferenceMatcher {
	/// <summary>
	/// Immutable record of one SplitExpression result, stored in the cache so a repeated expression
	/// skips the bracket stripping and operand parsing.
	/// </summary>
	private class SplitResult {
		public readonly bool HasQualifier;
		public readonly string Qualifier = "";
		public readonly string MemberName = "";

		public SplitResult(string qualifier, bool hasQualifier, string memberName) {
			Qualifier = qualifier;
			HasQualifier = hasQualifier;
			MemberName = memberName;
		}
	}
	/// <summary>
	/// Keyed by the trimmed, accessor-stripped expression text rather than the scope-normalised
	/// text. It is shared by every call and is emptied only by ClearCache. Entries are added with
	/// Add only after a TryGetValue miss, so a key is never inserted twice.
	/// </summary>
	private static readonly Dictionary<string, SplitResult> splitCache = new Dictionary<string, SplitResult>();

	/// <summary>
	/// Empties the split cache. Without this, splits that depended on
	/// Session.TranslationHandler.IsKnownType at the time they were computed are reused unchanged.
	/// </summary>
	public static void ClearCache() {
		splitCache.Clear();
	}

	/// <summary>
	/// On true, startIndex points at the qualifier (or at the name when unqualified) and endIndex
	/// is one past the reference. On false, endIndex may already hold a partial value, so the span
	/// is meaningful only after a true result.
	/// </summary>
	public static bool TryMatchReference(string input, string memberName, int position, TranslationScope scope, bool isShared, string className, int classTypeParameterCount, List<string> baseTypes, out string qualifier, out string referenceText, string ownerTypeName, out int startIndex, out int endIndex, MemberSignature member, bool allowArguments, bool checkAssignment, CodeOrigin origin, List<InvocationArgument> arguments, bool checkArgumentTypes, bool withinInitializer) {
		referenceText = "";
		startIndex = -1;
		endIndex = -1;
		qualifier = "";

		// An unqualified name at Global scope is never a member reference here, so it fails at
		// once. A qualified name has its qualifier text captured for ShouldSkip and the scope
		// checks below.
		bool isQualified = WordScanner.HasQualifier(input, position);

		if (isQualified) {
			qualifier = ExpressionParser.GetQualifier(input, position);
		} else if (scope == TranslationScope.Global) {
			return false;
		}

		if (ShouldSkip(input, position, memberName, qualifier, false, allowArguments, checkAssignment, origin, scope, member, isShared, arguments, checkArgumentTypes, withinInitializer)) {
			return false;
		}

		// A non-indexed property may be written with a trailing parenthesis group. If the name is
		// not followed by '(', the span is just the name.
		if (member != null && member.IsProperty && !member.IsIndexed) {
			if (position + memberName.Length < input.Length
				&& TextScanner.NextChar(input, position + memberName.Length) == '(') {
				int openParen = input.IndexOf('(', position + memberName.Length);

				// Example: "Count()" at position 0 with MaxParameters 0 gives openParen 5 and ')'
				// at 6, so endIndex is 7. If the parentheses contain anything, endIndex stops
				// right after the name and the group stays outside the reference.
				if (member != null && member.MaxParameters == 0) {
					//No parameters
					if (TextScanner.NextChar(input, openParen + 1) == ')') {
						endIndex = 1 + input.IndexOf(')', openParen + 1);
					} else {
						endIndex = position + memberName.Length;
					}
				} else {
					// For a parameterised property the span covers the whole balanced argument
					// list, including nested brackets.
					endIndex = 1 + BracketScanner.FindClosing(input, openParen);

					// An unbalanced list makes FindClosing's -1 become endIndex 0, which can never
					// lie past the name, so the match fails here.
					if (endIndex <= position) {
						return false;
					}
				}
			} else {
				endIndex = position + memberName.Length;
			}
		} else {
			// ReferenceScanner decides where the reference ends and also reports its text. An end
			// that is not beyond position means nothing usable followed the name.
			endIndex = ReferenceScanner.FindReferenceEnd(input, memberName, position, false, out referenceText);

			if (endIndex <= position) {
				return false;
			}
		}

		// Constructors bypass the qualifier checks. At class or global scope an empty qualifier
		// fails. With no current class name, the qualifier fails when it names a class; otherwise
		// QualifierRejects decides. Qualified references in other scopes are accepted as they are.
		if (isQualified) {
			if (member == null || !member.IsConstructor) {
				switch (scope) {
				case TranslationScope.ClassLevel:
				case TranslationScope.Global:

					if (qualifier.Length == 0) {
						return false;
					}
					if (className.Length == 0) {
						if (QualifierIsTypeName(input, qualifier, memberName, position)) {
							return false;
						}
					} else {
						if (QualifierRejects(scope, className, classTypeParameterCount, baseTypes, isShared, qualifier, ownerTypeName, origin, member)) {
							return false;
						}
					}
					break;
				}
			}

			// The span is widened backwards to the qualifier by searching for its text before the
			// name, so callers replacing [startIndex, endIndex) also replace the qualifier.
			startIndex = TextHelper.LastIndexOfText(input, qualifier, position - 1);
		} else {
			startIndex = position;
		}

		return true;
	}

	public static bool TryMatchReferenceFallback(string input, string memberName, int position, TranslationScope scope, bool isShared, string className, int classTypeParameterCount, List<string> baseTypes, out string qualifier, out string referenceText, string ownerTypeName, out int startIndex, out int endIndex, MemberSignature member, bool allowArguments, CodeOrigin origin, List<InvocationArgument> arguments, bool checkArgumentTypes, bool withinInitializer) {
		referenceText = "";
		startIndex = -1;
		endIndex = -1;
		qualifier = "";

		return true;
	}

	/// <summary>
	/// This is a lighter matcher with no member signature, so only syntactic rules apply. Its span
	/// always ends directly after the name, so any arguments or indexer are left outside it. For
	/// example, "x.Foo(1)" with Foo at position 2 gives endIndex 5.
	/// </summary>
	public static bool TryMatchSimpleReference(string input, string memberName, int position, TranslationScope scope, bool isShared, string className, int classTypeParameterCount, List<string> baseTypes, out string qualifier, string ownerTypeName, out int startIndex, out int endIndex, bool checkAssignment, CodeOrigin origin, bool allowArguments = false) {
		startIndex = -1;
		endIndex = -1;

		bool isQualified = WordScanner.HasQualifier(input, position);

		// Scope None rejects any qualified name, while Global still rejects unqualified ones, so
		// each scope accepts a different form.
		if (isQualified) {
			if (scope == TranslationScope.None) {
				qualifier = "";
				return false;
			} else {
				qualifier = ExpressionParser.GetQualifier(input, position);
			}
		} else {
			qualifier = "";

			if (scope == TranslationScope.Global) {
				return false;
			}
		}

		// For VB source, ShouldSkip runs with isStandalone true and no member. The member-specific
		// checks at its end are therefore skipped, and the standalone rules apply instead, such as
		// rejecting a following '('.
		if (App.SourceIsVb) {
			if (ShouldSkip(input, position, memberName, qualifier, true, allowArguments, checkAssignment, origin, scope, null, isShared, null, false)) {
				return false;
			}
		} else {
			if (ShouldSkipFallback(input, position, memberName, qualifier, true, checkAssignment, origin, scope, null, isShared, null, false, false)) {
				return false;
			}
		}

		// The qualifier checks mirror TryMatchReference, except that no member is passed to
		// QualifierRejects, so its type-parameter rules for members do not apply.
		if (isQualified) {
			switch (scope) {
			case TranslationScope.ClassLevel:
			case TranslationScope.Global:

				if (qualifier.Length == 0) {
					return false;
				}

				if (className.Length == 0) {
					if (QualifierIsTypeName(input, qualifier, memberName, position)) {
						return false;
					}
				} else {
					if (QualifierRejects(scope, className, classTypeParameterCount, baseTypes, isShared, qualifier, ownerTypeName, origin, null)) {
						return false;
					}
				}

				break;
			}

			startIndex = TextHelper.LastIndexOfText(input, qualifier, position - 1);
		} else {
			startIndex = position;
		}

		endIndex = position + memberName.Length;

		return true;
	}

	/// <summary>
	/// Returns true when this occurrence of the name must not be treated as a reference to the
	/// member. It works on its own copy of input, which it may shorten by removing type arguments
	/// or a pointer star so that later checks see what follows them; the caller's text is
	/// unchanged. The checks run in order: name suffixes, assignment side, qualifier namespace,
	/// constructor context, preceding keywords, type-position contexts, invocation statements, and
	/// finally the member's parameter shape.
	/// </summary>
	public static bool ShouldSkip(string input, int position, string memberName, string qualifier, bool isStandalone, bool allowArguments, bool checkAssignment, CodeOrigin origin, TranslationScope scope, MemberSignature member, bool isShared, List<InvocationArgument> arguments, bool checkArgumentTypes, bool withinInitializer = false) {
		int nameEnd = position + memberName.Length;

		char nextChar;

		// nextChar is the character TextScanner.NextChar finds after the name, or '\0' when the
		// name ends the input.
		if (nameEnd < input.Length) {
			nextChar = TextScanner.NextChar(input, nameEnd);

			// A name followed by "<...>" is a generic use. Members without a signature, and
			// properties, cannot take type arguments, so they are rejected. Methods have the group
			// removed. For example, "Foo<int>(x)" has angleStart 3 and angleEnd 7, so 5 characters
			// are removed, giving "Foo(x)" and nextChar '('. An unmatched '<' is left in place.
			if (nextChar == '<') {
				int angleStart = input.IndexOf('<', nameEnd);
				int angleEnd = BracketScanner.FindClosingAngle(input, angleStart);

				if (angleEnd > -1) {
					if (member == null || member.IsProperty) {
						return true;
					} else {
						input = input.Remove(angleStart, 1 + angleEnd - angleStart);

						nextChar = TextScanner.NextChar(input, nameEnd);
					}
				}
			} else if (nextChar == '(') {
				// VB's "(Of T)" type-argument group is handled like angle brackets: rejected for
				// properties and unknown members, and removed for methods.
				if (TextScanner.MatchesAt(input, nameEnd, "(Of ", true, false, true)) {
					if (member == null || member.IsProperty) {
						return true;
					} else {
						int typeArgsStart = input.IndexOf('(', nameEnd);
						int typeArgsEnd = BracketScanner.FindClosing(input, typeArgsStart);

						if (typeArgsEnd > -1) {
							input = input.Remove(typeArgsStart, 1 + typeArgsEnd - typeArgsStart);

							nextChar = TextScanner.NextChar(input, nameEnd);
						}
					}
				}
			} else if (nextChar == ':') {
				// ":=" after the name marks a VB named argument, so the name is a parameter name,
				// not this member.
				if (TextScanner.MatchesAt(input, nameEnd, ":=", true, true, true)) {
					return true;
				}
			}
		} else {
			nextChar = '\0';
		}

		// With pointer syntax, a '*' after a standalone name is removed so the checks below see
		// the character after it.
		if (App.UsesPointerSyntax) {
			if (isStandalone && nextChar == '*') {
				int starIndex = input.IndexOf('*', nameEnd);

				input = input.Remove(starIndex, 1);

				nextChar = TextScanner.NextChar(input, nameEnd);
			}
		}

		// With checkAssignment set, a standalone name left of a top-level '=' must be the whole
		// target, directly followed by '=' or ','. Without any '=', it must end the input or be
		// followed by ';' or ','. A non-standalone name must lie right of the '='. For example, in
		// "x = Foo" Foo sits at 4, past '=' at 2, so both forms pass.
		if (checkAssignment) {
			int equalsIndex = TextScanner.IndexOfTopLevel(input, '=', 0);

			if (isStandalone) {
				if (equalsIndex > -1) {
					if (position < equalsIndex) {
						if (nextChar != '=' && nextChar != ',') {
							return true;
						}
					}
				} else {
					switch (nextChar) {
					case '\0':
					case ';':
					case ',':
						break;
					default:
						return true;
					}
				}
			} else if (equalsIndex == -1 || position < equalsIndex) {
				return true;
			}
		}

		bool hasQualifier;

		string previousWord;

		int referenceStart;

		// At positions 0 and 1 there is no room for a qualifier or previous word, so both are
		// treated as absent. For a qualified name, referenceStart moves back to where the
		// qualifier begins.
		if (position > 1) {
			hasQualifier = qualifier.Length > 0;

			if (hasQualifier) {
				referenceStart = TextHelper.LastIndexOfText(input, qualifier, position - 1);

				if (!hasQualifier || member != null && member.IsConstructor) {
					previousWord = WordScanner.GetPreviousWord(input, referenceStart - 1);
				} else {
					previousWord = "";
				}

				// A qualifier of "System", or one starting with "System." or "System::", marks a
				// framework reference, and the name is rejected. The dotted forms are rejected
				// only when the code does not come from a system assembly.
				if (qualifier == "System") {
					return true;
				}

				if (origin != CodeOrigin.SystemAssemblyCode) {
					if (qualifier.IndexOf('.') > -1 && TextHelper.StartsWithText(qualifier, "System.")) {
						return true;
					}

					if (App.UsesCliNamespaces && qualifier.IndexOf(':') > -1 && TextHelper.StartsWithText(qualifier, "System::")) {
						return true;
					}
				}
			} else {
				// Without a qualifier the word just before the name is kept for the keyword
				// checks, and the reference starts at the name itself.
				previousWord = WordScanner.GetPreviousWord(input, position - 1);

				referenceStart = position;
			}
		} else {
			hasQualifier = false;
			previousWord = "";

			referenceStart = position;
		}

		// A constructor must be preceded by New. With no previous word, only a memberName equal to
		// the Me or MyBase keyword is accepted, and only when the input begins with that word.
		if (member != null && member.IsConstructor) {
			if (previousWord.Length == 0) {
				if (memberName == KeywordSet.Me || memberName == KeywordSet.MyBase) {
					if (!TextScanner.MatchesAt(input, 0, memberName, true, false, true)) {
						return true;
					}
				} else {
					return true;
				}
			} else {
				if (previousWord != KeywordSet.New) {
					return true;
				}
			}
		}

		// An unqualified name after New (for a non-constructor) or after an access or storage
		// modifier is a type being created or declared. The C# and Java keywords listed here
		// likewise introduce type names.
		if (previousWord.Length > 0 && !hasQualifier) {
			if (KeywordSet.IsKeyword(previousWord)) {
				if (member == null || !member.IsConstructor) {
					if (previousWord == KeywordSet.New) {
						return true;
					}
				}

				switch (previousWord) {
				case "protected":
				case "internal":
				case "static":
				case "const":
				case "abstract":
				case "public":
				case "private":
					return true;
				}

				if (App.UsesCSharpSyntax) {
					switch (previousWord) {
					case "as":
					case "readonly":
					case "sealed":
					case "override":
						return true;
					}
				} else if (App.UsesJavaSyntax) {
					if (previousWord == "final" || previousWord == "instanceof") {
						return true;
					}
				}
			}

			// VB's "As" and "Of" are followed by type names, never by member references.
			if (previousWord == VbKeywords.As) {
				return true;
			}

			if (previousWord == "Of") {
				return true;
			}

			// After Is or IsNot, when the text at position differs from memberName and a TypeOf
			// appears earlier in the line, the name is the type operand of "TypeOf x Is T".
			if (previousWord == VbKeywords.Is || previousWord == VbKeywords.IsNot) {
				if (input.Substring(position, memberName.Length) != memberName) {
					int typeOfIndex = TextScanner.IndexOfWord(input, VbKeywords.TypeOf, 0, true);

					if (typeOfIndex > -1 && typeOfIndex < position) {
						return true;
					}
				}
			}
		}

		// The following rejections apply only to unqualified names that are standalone, are
		// properties, or are members callable with no arguments.
		if (!hasQualifier) {
			if (isStandalone || (member != null && member.IsProperty || member != null && member.MinParameters == 0)) {
				// A name that is being declared at this position is not a reference.
				if (position > 1 && DeclarationDetector.IsDeclaredAt(input, memberName, position)) {
					return true;
				}

				if (position > 2) {
					char previousChar = TextScanner.PreviousChar(input, position - 1);

					// This handles a name right after "==" or "!=" in a TypeOf test. For "TypeOf
					// obj == Foo", Foo is at 14 and leftSide is "TypeOf obj ==". lastIndexOf('=')
					// is 12, so operatorStart is 11. Cutting and trimming leaves "TypeOf obj", and
					// the text after TypeOf is "obj", an identifier. So Foo is a type and is
					// rejected.
					if (previousChar == '=') {
						string leftSide = input.Substring(0, position).TrimEnd(System.Array.Empty<char>());

						if (TextHelper.EndsWithText(leftSide, "==") || TextHelper.EndsWithText(leftSide, "!=")) {
							int typeOfIndex = TextScanner.IndexOfWord(leftSide, VbKeywords.TypeOf, 0, true);

							if (typeOfIndex > -1) {
								int operatorStart = leftSide.LastIndexOf('=') - 1;

								if (WordScanner.IsIdentifier(leftSide.Substring(0, operatorStart).TrimEnd(System.Array.Empty<char>()).Substring(typeOfIndex + VbKeywords.TypeOf.Length).Trim())) {
									return true;
								}
							}
						}
					} else if (App.UsesElementAt & isStandalone && previousChar == '(') {
						string leftSide = input.Substring(0, position).TrimEnd(System.Array.Empty<char>());

						if (TextScanner.MatchesEndingAt(leftSide, -1, "default(", false, false, true)) {
							return true;
						}

						if (TextScanner.MatchesEndingAt(leftSide, -1, "foreach (", false, false, true)) {
							return true;
						}
					}
				}

				// Inside angle brackets, a name preceded by '<' or ',' and followed by '>', ',' or
				// '<' is a type argument.
				if (nameEnd < input.Length) {
					if (nextChar == '>' || nextChar == ',' || nextChar == '<') {
						if (input.IndexOf('<') > -1 && position > 0) {
							if (BracketScanner.IsInside(input, position, BracketType.Angle)) {
								char charBefore = TextScanner.PreviousChar(input, position - 1);

								if (charBefore == '<' || charBefore == ',') {
									return true;
								}
							}
						}
					} else if (nextChar == ')' && position > 0) {
						if (TextScanner.PreviousChar(input, position - 1) == '(') {
							int closeParen = input.IndexOf(')', nameEnd);

							if (closeParen + 1 < input.Length && WordScanner.IsWordStart(TextScanner.NextChar(input, closeParen + 1))) {
								string followingWord = WordScanner.GetNextWord(input, closeParen + 1);

								if (App.UsesElementAt) {
									if (!KeywordSet.IsKeyword(followingWord) && !KeywordSet.IsDotNetOperatorWord(followingWord)) {
										return true;
									}
								} else {
									if (!KeywordSet.IsKeyword(followingWord) && !KeywordSet.IsOperatorWord(followingWord)) {
										return true;
									}
								}
							}
						}
					}
				}

				// The operand of a standalone typeof( or GetType( call is a type. The same applies
				// to C++ typeid( and to a Java name followed by ".class". A member call such as
				// ".GetType(" does not count.
				if (position > 1) {
					if (App.UsesCSharpSyntax) {
						if (TextScanner.PreviousChar(input, position - 1) == '(' && TextScanner.MatchesEndingAt(input, position - 1, "typeof(", false, true, true) && !TextScanner.MatchesEndingAt(input, position - 1, ".typeof(", false, true, true)) {
							return true;
						}
					} else {
						if (TextScanner.PreviousChar(input, position - 1) == '(' && TextScanner.MatchesEndingAt(input, position - 1, "GetType(", false, true, true) && !TextScanner.MatchesEndingAt(input, position - 1, ".GetType(", false, true, true)) {
							return true;
						}
					}

					if (App.UsesPointerSyntax && TextScanner.PreviousChar(input, position - 1) == '(') {
						if (TextScanner.MatchesEndingAt(input, position - 1, "typeid(", false, true, true)) {
							return true;
						}
					}

					if (App.UsesJavaSyntax && nameEnd < input.Length && input[nameEnd] == '.') {
						if (TextScanner.MatchesAt(input, nameEnd, ".class", false, true, true)) {
							return true;
						}
					}

					// With no previous word, a name followed by a space and another word reads as
					// "Type variable". It is kept only when the next word is a type-test or
					// operator word: is, as, in, instanceof, Is, IsNot or TangibleIntDiv. A name
					// followed only by spaces is rejected too.
					if (previousWord.Length == 0 && WordScanner.IsSpace(nextChar)) {
						string followingWord = WordScanner.GetNextWord(input, nameEnd);

						if (followingWord.Length == 0) {
							return true;
						}

						bool isOperator = false;

						if (App.UsesCSharpSyntax) {
							if (followingWord == "is" || followingWord == "as" || followingWord == "in") {
								isOperator = true;
							}
						} else if (App.UsesJavaSyntax) {
							if (followingWord == "instanceof" || followingWord == "is") {
								isOperator = true;
							}
						}

						if (!isOperator) {
							if (followingWord == VbKeywords.Is || followingWord == VbKeywords.IsNot) {
								isOperator = true;
							} else if (followingWord == "TangibleIntDiv") {
								isOperator = true;
							}
						}

						if (!isOperator) {
							return true;
						}
					}
				}
			}
		}

		// A standalone name followed by '(' is rejected outright unless arguments are allowed. If
		// they are allowed, the name is still rejected when it has non-empty arguments and, with
		// any chained accesses, makes up the whole statement.
		if (isStandalone && nextChar == '(') {
			if (!allowArguments) {
				return true;
			} else if (allowArguments) {
				int argsStart = input.IndexOf('(', position);
				int argsEnd = BracketScanner.FindClosing(input, argsStart);

				if (argsEnd > -1 && BracketScanner.GetEnclosedText(input, argsStart, argsEnd).Length > 0) {
					// Only the lengths are compared: the text from the reference start through the
					// end of the call chain against the trimmed input.
					int chainEnd = BracketScanner.FindChainEnd(input, argsStart);
					string statementText = input.Substring(referenceStart, 1 + chainEnd - referenceStart);

					if (statementText.Length == input.Trim().Length) {
						//InvocationStatement in VB.NET requires explicit parenthesis, unlike C#
						return true;
					}
				}
			}
		}

		// At class level, an unqualified standalone name that is a known type is taken as the type
		// rather than a member.
		if (!hasQualifier && scope == TranslationScope.ClassLevel) {
			if (isStandalone && Session.TranslationHandler.IsKnownType(memberName)) {
				return true;
			}
		}

		// The remaining checks use the member's signature: its kind, whether it is indexed, and
		// its parameter counts.
		if (member != null) {
			bool isIndexedProperty;

			if (referenceStart > 0) {
				// A plain method reference must begin the input, follow "->" or "=>", or follow
				// text that is exactly "for(" once spaces are removed. Any other preceding text
				// rejects it.
				if (!member.IsProperty && !member.IsField && !member.IsConstructor) {
					string textBefore = input.Substring(0, referenceStart).Trim();

					if (textBefore.Length > 0 && !TextHelper.EndsWithText(textBefore, "->") && !TextHelper.EndsWithText(textBefore, "=>")) {
						if (textBefore.IndexOf('(') <= -1 || !(TextHelper.RemoveSpaces(textBefore) == "for(")) {
							return true;
						}
					}
				}

				// A non-constructor member directly after New is a type being instantiated.
				if (!member.IsConstructor && TextScanner.MatchesEndingAt(input, referenceStart - 1, KeywordSet.New, true, true, true)) {
					return true;
				}
			}

			if (!member.IsIndexed) {
				// Like the standalone case, but here non-empty arguments are also rejected inside
				// a for or if initializer.
				if (nextChar == '(' & allowArguments) {
					int argsStart = input.IndexOf('(', position);
					int argsEnd = BracketScanner.FindClosing(input, argsStart);

					if (argsEnd > -1 && BracketScanner.GetEnclosedText(input, argsStart, argsEnd).Length > 0) {
						if (withinInitializer) {
							//a for or if initializer needs the explicit parenthesis
							return true;
						}

						int chainEnd = BracketScanner.FindChainEnd(input, argsStart);
						string statementText = input.Substring(referenceStart, 1 + chainEnd - referenceStart);

						if (statementText.Length == input.Trim().Length) {
							//InvocationStatement in VB.NET requires explicit parenthesis, unlike C#
							return true;
						}
					}
				}

				// When arguments are not allowed, "Foo()" still passes but "Foo(x)" is rejected.
				if (nextChar == '(' && !allowArguments) {
					int argsStart = input.IndexOf('(', position);

					if (BracketScanner.GetEnclosedText(input, argsStart).Length > 0) {
						return true;
					}
				} else if (hasQualifier) {
					// The full qualified text, with :: and -> turned into '.' under pointer
					// syntax, is checked against known qualified names. For example, "std::vector"
					// is checked as "std.vector". A match means the text names a type or namespace
					// path, not this member.
					string qualifiedName = input.Substring(referenceStart, nameEnd - referenceStart);

					if (App.UsesPointerSyntax) {
						qualifiedName = qualifiedName.Replace("::", ".").Replace("->", ".");
					}

					if (Session.TranslationHandler.IsKnownQualifiedName(qualifiedName)) {
						return true;
					}
				} else {
					// An unqualified name that is a known type or namespace is taken as that type
					// or namespace instead.
					if (Session.TranslationHandler.IsKnownType(memberName)) {
						return true;
					}

					bool isNamespaceAlias;

					if (Session.TranslationHandler.IsKnownNamespace(memberName, out isNamespaceAlias)) {
						return true;
					}
				}
			}

			isIndexedProperty = member.IsProperty && member.IsIndexed;

			// Methods and indexed properties next check what follows the name.
			if (!member.IsProperty | isIndexedProperty) {
				if (input.Length > nameEnd) {
					string rest = input.Substring(nameEnd).Trim();

					// rest is the trimmed text after the name. "Foo += 1" has '=' second and '+'
					// first, so it is rejected as a compound-assignment target. "Foo = 1" or "Foo
					// =1" starts with '=' and is rejected as a plain assignment. "Foo == 1" is
					// rejected only for members that are neither fields nor indexed properties.
					if (rest.Length >= 2) {
						if (rest[1] == '=') {
							if (rest[0] == '=' || rest[0] == '!' || rest[0] == '<' || rest[0] == '>') {
								if (!member.IsField && !isIndexedProperty) {
									return true;
								}
							} else {
								return true;
							}
						} else if (rest[0] == '=') {
							return true;
						}
					}

					int argumentListStart;
					string argumentListText;

					// When an argument list follows, its top-level comma count is checked against
					// the member. For example, with MinParameters 1 and MaxParameters 2, "Foo(a,
					// b, c)" counts 3 and is rejected. "Foo(a, f(b, c))" counts 2 and passes. A
					// ParamArray member checks only the minimum.
					argumentListStart = ExpressionParser.FindArgumentList(input, position, memberName, out argumentListText);

					if (argumentListStart > -1) {
						if (member.MaxParameters > 0) {
							string argumentText = BracketScanner.GetEnclosedText(input, argumentListStart);

							int argumentCount;

							if (argumentText.Length == 0) {
								argumentCount = 0;
							} else {
								argumentCount = TextScanner.SplitTopLevel(argumentText, ',', false).Length;
							}

							if (member.HasParamArray) {
								if (argumentCount < member.MinParameters) {
									return true;
								}
							} else {
								if (argumentCount > member.MaxParameters || argumentCount < member.MinParameters) {
									return true;
								}

								if (arguments != null) {
									List<int> argumentMap;
									bool hasMismatch;

									// When caller arguments are supplied, MapArguments may rewrite
									// argumentText to line the arguments up with the parameters. A
									// reported mismatch, or a type mismatch when
									// checkArgumentTypes is set, rejects the member.
									ArgumentMapper.MapArguments(ref argumentText, member.MaxParameters, arguments, out argumentMap, out hasMismatch);

									if (hasMismatch) {
										return true;
									}

									if (checkArgumentTypes && argumentText.Length > 0) {
										if (ArgumentTypeChecker.HasTypeMismatch(TextScanner.SplitTopLevel(argumentText, ',', false), member.MaxParameters, member, arguments)) {
											return true;
										}
									}
								}
							}
						}

						// For a method, a call result followed by '.', or by '->' or '::' under
						// pointer syntax, is rejected as the start of a chained access.
						if (!member.IsField && !isIndexedProperty) {
							int argumentListEnd = BracketScanner.FindClosing(input, argumentListStart);

							if (argumentListEnd > -1 && argumentListEnd + 1 < input.Length) {
								if (App.UsesPointerSyntax) {
									if (input[argumentListEnd + 1] == '.' || TextScanner.MatchesAt(input, argumentListEnd + 1, "->", false, true, true) || TextScanner.MatchesAt(input, argumentListEnd + 1, "::", false, true, true)) {
										return true;
									}
								} else if (input[argumentListEnd + 1] == '.') {
									return true;
								}
							}
						}
					} else {
						// With no argument list, members that require parameters are rejected, and
						// so are methods.
						if (member.MinParameters > 0 || (!member.IsField && !member.IsProperty)) {
							return true;
						}
					}
				} else if (member.IsIndexed && member.MinParameters > 0) {
					return true;
				}
			}
		}

		return false;
	}

	public static bool ShouldSkipFallback(string input, int position, string memberName, string qualifier, bool isStandalone, bool checkAssignment, CodeOrigin origin, TranslationScope scope, MemberSignature member, bool isShared, List<InvocationArgument> arguments, bool checkArgumentTypes, bool withinInitializer) {
		return false;
	}

	/// <summary>
	/// Splits an expression such as "a.b.Items(3)" into qualifier "a.b" and member name "Items". It
	/// trims the expression in place and strips a trailing get/ElementAt/at accessor call,
	/// reporting that in trimmedAccessor. It returns with empty outputs when the text does not
	/// start like an identifier or parenthesised expression.
	/// </summary>
	public static void SplitExpression(ref string expression, out string memberName, out string qualifier, out bool hasQualifier, out bool trimmedAccessor) {
		memberName = "";
		qualifier = "";
		hasQualifier = false;
		trimmedAccessor = false;

		expression = expression.Trim();

		if (expression.Length == 0) {
			return;
		}

		// Only one accessor style is tried per target: .get( or .ElementAt(. The .at( form is
		// tried only if neither of those matched.
		if (App.UsesGetAccessor) {
			trimmedAccessor = TrimGetCall(ref expression);
		} else if (App.UsesElementAt) {
			trimmedAccessor = TrimElementAtCall(ref expression);
		} else {
			trimmedAccessor = false;
		}

		if (App.UsesAtAccessor && !trimmedAccessor) {
			trimmedAccessor = TrimAtCall(ref expression);
		}

		char firstChar = expression[0];

		if (!WordScanner.IsWordStart(firstChar) && firstChar != '(') {
			return;
		}

		// A leading parenthesised group followed by a word, such as "(a) b", is not a simple
		// member access, so outputs stay empty.
		if (firstChar == '(') {
			int closeParen = BracketScanner.FindClosing(expression, 0);

			if (closeParen > -1 && closeParen < expression.Length - 1 && WordScanner.IsWordStart(TextScanner.NextChar(expression, closeParen + 1))) {
				return;
			}
		}

		string simplified = expression;

		// simplified is the working copy with C++ scope operators normalised to '.'. The cache is
		// still keyed by expression.
		if (App.UsesScopeOperators) {
			simplified = simplified.Replace("::", ".").Replace("->", ".");
		}

		SplitResult cached;

		if (splitCache.TryGetValue(expression, out cached)) {
			qualifier = cached.Qualifier;
			hasQualifier = cached.HasQualifier;
			memberName = cached.MemberName;

			return;
		}

		// Trailing index brackets, then an argument list, then a type-argument list are removed in
		// that order, so "a.b.Items(3)" becomes "a.b.Items". A bracket or paren group opening at
		// index 0 covers the whole expression, so the method returns without caching.
		if (simplified[simplified.Length - 1] == ']') {
			int openBracket = BracketScanner.FindOpeningOfAny(simplified, simplified.Length - 1);

			if (openBracket > 0) {
				simplified = simplified.Substring(0, openBracket).TrimEnd(System.Array.Empty<char>());
			} else {
				return;
			}
		}

		if (simplified[simplified.Length - 1] == ')') {
			int openParen = BracketScanner.FindOpening(simplified, simplified.Length - 1);

			if (openParen > 0) {
				simplified = simplified.Substring(0, openParen).TrimEnd(System.Array.Empty<char>());
			} else {
				return;
			}
		}

		if (simplified.Length > 0) {
			if (simplified[simplified.Length - 1] == '>') {
				int openAngle = BracketScanner.FindOpeningAngle(simplified, simplified.Length - 1);

				if (openAngle > -1) {
					simplified = simplified.Substring(0, openAngle).TrimEnd(System.Array.Empty<char>());
				}
			} else if (App.UsesOfSyntax && simplified[simplified.Length - 1] == ')') {
				int typeArgsStart = BracketScanner.FindOpening(simplified, simplified.Length - 1);

				if (typeArgsStart > -1 && TextScanner.MatchesAt(simplified, typeArgsStart, "(Of ", false, true, true)) {
					simplified = simplified.Substring(0, typeArgsStart).TrimEnd(System.Array.Empty<char>());
				}
			}
		}

		// Only a dot outside brackets separates qualifier from member.
		int lastDot = TextScanner.LastIndexOfTopLevel(simplified, '.', -1);

		if (lastDot > -1) {
			// When type parameters are matched and the whole dotted text is a known type, that
			// text becomes the member name and no qualifier is set.
			if (App.MatchTypeParameters && Session.TranslationHandler.IsKnownType(simplified)) {
				memberName = simplified;

				splitCache.Add(expression, new SplitResult(qualifier, hasQualifier, memberName));

				return;
			}

			string lastPart = simplified.Substring(lastDot + 1);

			// The split is used only when the operand right of the dot is exactly the trailing
			// text. If the left operand is shorter than everything before the dot, the expression
			// is more than a plain member access, so the member name is cleared and that result is
			// cached.
			if (ExpressionParser.GetRightPart(simplified, lastDot, OperandSearch.None) == lastPart) {
				memberName = WordScanner.GetWordAt(lastPart, 0);
				qualifier = ExpressionParser.GetLeftPart(simplified, lastDot, OperandSearch.None);

				if (qualifier.Length > 0) {
					if (qualifier.Length < simplified.Substring(0, lastDot).Length) {
						memberName = "";

						splitCache.Add(expression, new SplitResult(qualifier, hasQualifier, memberName));

						return;
					}

					hasQualifier = true;

					// A qualifier that starts with a parenthesised group followed by more text,
					// such as "(T)obj", is reduced to the text after the group, here "obj".
					if (qualifier[0] == '(' && TextScanner.NextChar(qualifier, 0) != '(') {
						int closeParen = BracketScanner.FindClosing(qualifier, 0);

						if (closeParen > -1 && closeParen != qualifier.Length - 1 && closeParen + 1 < qualifier.Length) {
							qualifier = qualifier.Substring(closeParen + 1).Trim();
						}
					}
				}
			}
		} else if (ExpressionParser.GetRightPart(simplified, -1, OperandSearch.None) == simplified) {
			memberName = WordScanner.GetWordAt(simplified, 0);
		}

		splitCache.Add(expression, new SplitResult(qualifier, hasQualifier, memberName));
	}

	/// <summary>
	/// Removes a trailing ".at(...)" accessor call, so "v.at(2)" becomes "v". Returns true when it
	/// removed one.
	/// </summary>
	static bool TrimAtCall(ref string expression) {
		if (expression.Length > 0 && expression[expression.Length - 1] == ')') {
			int openParen = BracketScanner.FindOpening(expression, expression.Length - 1);

			if (openParen > -1 && TextScanner.MatchesEndingAt(expression, openParen - 1, ".at", false, true, true)) {
				int accessorStart = TextHelper.LastIndexOfText(expression, ".at", openParen);

				expression = expression.Substring(0, accessorStart);

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Removes a trailing ".get(...)" accessor call, so "list.get(0)" becomes "list". Returns true
	/// when it removed one.
	/// </summary>
	static bool TrimGetCall(ref string expression) {
		if (expression.Length > 0 && expression[expression.Length - 1] == ')') {
			int openParen = BracketScanner.FindOpening(expression, expression.Length - 1);

			if (openParen > -1 && TextScanner.MatchesEndingAt(expression, openParen - 1, ".get", false, true, true)) {
				int accessorStart = TextHelper.LastIndexOfText(expression, ".get", openParen);

				expression = expression.Substring(0, accessorStart);

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Removes a trailing ".ElementAt(...)" or ".ElementAtOrDefault(...)" call. Each is matched as
	/// ending right before the last '(' group, so the shorter name does not match the longer one.
	/// </summary>
	static bool TrimElementAtCall(ref string expression) {
		if (expression.Length > 0 && expression[expression.Length - 1] == ')') {
			int openParen = BracketScanner.FindOpening(expression, expression.Length - 1);

			if (openParen > -1) {
				if (TextScanner.MatchesEndingAt(expression, openParen - 1, ".ElementAt", false, true, true)) {
					int accessorStart = TextHelper.LastIndexOfText(expression, ".ElementAt", openParen);

					expression = expression.Substring(0, accessorStart);

					return true;
				} else if (TextScanner.MatchesEndingAt(expression, openParen - 1, ".ElementAtOrDefault", false, true, true)) {
					int accessorStart = TextHelper.LastIndexOfText(expression, ".ElementAtOrDefault", openParen);

					expression = expression.Substring(0, accessorStart);

					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Returns whether the expression's trailing brackets and argument count fit a member of the
	/// given kind and parameter range. hasIndexer is set when indexing is seen: trailing [...], a
	/// second argument group after a VB call, or non-empty parentheses on a VB field or property.
	/// </summary>
	public static bool MatchesMemberShape(string expression, MemberKind kind, string memberName, int maxParameters, int minParameters, bool hasParameters, bool hasParamArray, out bool hasIndexer) {
		hasIndexer = false;

		if (expression.Length == 0) {
			return false;
		}

		// Trailing square brackets are always indexing. They are removed so the checks below see
		// the member expression itself.
		if (expression[expression.Length - 1] == ']') {
			int openBracket = BracketScanner.FindOpeningOfAny(expression, expression.Length - 1);

			if (openBracket > 0) {
				expression = expression.Substring(0, openBracket).TrimEnd(System.Array.Empty<char>());
			}

			hasIndexer = true;
		}

		bool endsWithParen = expression[expression.Length - 1] == ')';

		if (App.SourceIsVb) {
			if (endsWithParen) {
				int openParen = BracketScanner.FindOpening(expression, expression.Length - 1);

				if (openParen == -1) {
					return false;
				}

				// In VB, "GetList()(0)" is a call followed by indexing of its result. The last
				// group's opening paren is preceded by ')', and that earlier group is not "(Of
				// ...)". So the expression is cut to "GetList()" and hasIndexer is set.
				if (kind == MemberKind.Methods) {
					if (TextScanner.PreviousChar(expression, openParen - 1) == ')' && BracketScanner.GetEnclosedText(expression, openParen, expression.Length - 1).Length > 0) {
						int previousClose = expression.LastIndexOf(')', openParen - 1);
						int previousOpen = BracketScanner.FindOpening(expression, previousClose);

						if (!TextScanner.MatchesAt(expression, previousOpen, "(Of ", false, true, true)) {
							hasIndexer = true;

							expression = expression.Substring(0, openParen).TrimEnd(System.Array.Empty<char>());
						}
					}
				} else if (kind == MemberKind.Fields || kind == MemberKind.Properties) {
					// A parameterless VB property whose name starts with get or Get matches
					// outright when written with parentheses.
					if (App.SourceIsVb && kind == MemberKind.Properties && !hasParameters) {
						if (TextHelper.StartsWithText(memberName, "get") || TextHelper.StartsWithText(memberName, "Get")) {
							return true;
						}
					}

					// For a VB field or property, non-empty parentheses mean indexing and match at
					// once. Empty parentheses on a field do not match.
					if (BracketScanner.GetEnclosedText(expression, openParen, expression.Length - 1).Length > 0) {
						hasIndexer = true;

						return true;
					} else if (kind == MemberKind.Fields) {
						return false;
					}
				}
			}
		} else if (endsWithParen) {
			// Outside VB, parentheses never fit a field. On a parameterless property they fit only
			// for the listed targets, and only when the name starts with get or Get. Without
			// parentheses, a method does not match.
			if (kind == MemberKind.Fields) {
				return false;
			} else if ((App.UsesPropertyMethods || App.UsesAtAccessor) && (kind == MemberKind.Properties && !hasParameters)) {
				if (App.TargetIsCpp || App.TargetIsCSharp || App.TargetIsJava || App.TargetIsPython || App.TargetIsJavaScript) {
					if (!TextHelper.StartsWithText(memberName, "get") && !TextHelper.StartsWithText(memberName, "Get")) {
						return false;
					}
				} else {
					return false;
				}
			}
		} else if (kind == MemberKind.Methods) {
			return false;
		}

		// Argument counts are checked for methods, and also for properties when the target
		// language has properties.
		if (App.LacksProperties && kind == MemberKind.Methods || !App.LacksProperties && (kind == MemberKind.Methods || kind == MemberKind.Properties)) {
			if (endsWithParen) {
				int openParen = BracketScanner.FindOpening(expression, expression.Length - 1);

				if (openParen == -1) {
					return false;
				}
				string argumentText;
				// With VB "(Of ...)" syntax and more than one trailing group, the count uses the
				// group FindOpeningOfAny reports, moved past a leading "(Of ...)" group. Text
				// after that group is dropped, so a later group is not counted as arguments.
				if (App.UsesOfSyntax) {
					int firstOpen = BracketScanner.FindOpeningOfAny(expression, expression.Length - 1);

					if (openParen != firstOpen) {
						int firstClose;

						if (TextScanner.MatchesAt(expression, firstOpen, "(Of ", false, true, true)) {
							int typeArgsEnd = BracketScanner.FindClosing(expression, firstOpen);

							if (typeArgsEnd > -1 && TextScanner.NextChar(expression, typeArgsEnd + 1) == '(') {
								firstOpen = expression.IndexOf('(', typeArgsEnd + 1);
							}
						}

						firstClose = BracketScanner.FindClosing(expression, firstOpen);

						if (firstClose > -1) {
							expression = expression.Substring(0, firstClose + 1).TrimEnd(System.Array.Empty<char>());

							openParen = BracketScanner.FindOpening(expression, expression.Length - 1);
						} else {
							return false;
						}
					}
				}

				argumentText = BracketScanner.GetEnclosedText(expression, openParen);

				// Empty arguments fail when parameters are required. Non-empty arguments with
				// MaxParameters 0 fit only an indexed property in a target that has properties.
				// Otherwise the top-level comma count must be between the minimum and maximum, and
				// the maximum is waived for a ParamArray.
				if (argumentText.Length == 0) {
					if (minParameters > 0) {
						return false;
					}
				} else if (maxParameters == 0) {
					if (App.LacksProperties) {
						return false;
					} else if (!hasIndexer || kind != MemberKind.Properties) {
						return false;
					}
				} else {
					string[] argumentParts = TextScanner.SplitTopLevel(argumentText, ',', false);

					if (argumentParts.Length < minParameters) {
						return false;
					}

					if (argumentParts.Length > maxParameters && !hasParamArray) {
						return false;
					}
				}
			} else if (kind == MemberKind.Methods) {
				// A VB method without parentheses is a call with no arguments, so it fits only
				// when no parameters are required.
				if (App.SourceIsVb) {
					if (minParameters > 0) {
						return false;
					}
				} else {
					return false;
				}
			}
		}

		return true;
	}


	/// <summary>
	/// Returns true when the qualifier is a class name and the member is not followed by '(' or
	/// '='. The check is skipped for ToString and GetEnumerator, and when the character just before
	/// the separator is ')', where the qualifier is the result of an expression.
	/// </summary>
	static bool QualifierIsTypeName(string input, string qualifier, string memberName, int position) {
		char nextChar;

		if (position + memberName.Length < input.Length) {
			nextChar = TextScanner.NextChar(input, position + memberName.Length);
		} else {
			nextChar = '\0';
		}

		switch (nextChar) {
		case '(':
		case '=':
			break;
		default:
			if (position > 1 && input[position - 2] != ')' && memberName != "ToString" && memberName != "GetEnumerator" && TypeCatalog.IsClassName(qualifier)) {
				return true;
			}
			break;
		}

		return false;
	}

	/// <summary>
	/// Returns true when the qualifier cannot be used to reach this member from the current class
	/// context. The rules differ between class scope and other scopes, and between shared and
	/// instance members.
	/// </summary>
	public static bool QualifierRejects(TranslationScope scope, string className, int classTypeParameterCount, List<string> baseTypes, bool isShared, string qualifier, string ownerTypeName, CodeOrigin origin, MemberSignature member) {
		if (qualifier.Length == 0) {
			return true;
		}

		// A shared member qualified by a call result ending in ')' is rejected.
		if (isShared && TextHelper.EndsWithChar(qualifier, ')')) {
			return true;
		}

		bool checkSignature = true;

		// At class level a shared member accepts a qualifier that names the current class, is Me
		// or MyBase, parses to a short name matching the class, or names a base type. Base types
		// are scanned from last to first. Anything else is rejected.
		if (scope == TranslationScope.ClassLevel) {
			if (isShared) {
				if (SignatureParser.NamesMatch(qualifier, className)) {
					return false;
				}

				if (checkSignature) {
					if (qualifier == KeywordSet.Me || qualifier == KeywordSet.MyBase) {
						return false;
					}

					string shortName;
					string parameterText;
					string typeParameterText;

					if (SignatureParser.TryParse(qualifier, out shortName, out parameterText, out typeParameterText, App.MatchTypeParameters, false) && SignatureParser.NamesMatch(shortName, className)) {
						return false;
					}
				}

				if (baseTypes != null) {
					for (int i = baseTypes.Count - 1; i >= 0; i--) {
						if (SignatureParser.NamesMatch(qualifier, baseTypes[i])) {
							return false;
						}
					}
				}
			} else {
				// An instance member at class level accepts Me, and MyBase only when base types
				// exist. It also accepts a parsed name that matches the current class or is a
				// known member with the same parameter count. An unparseable qualifier is
				// rejected.
				if (qualifier == KeywordSet.Me) {
					return false;
				}

				if (qualifier == KeywordSet.MyBase && baseTypes.Count > 0) {
					return false;
				}

				string shortName;
				string parameterText;
				string typeParameterText;
				if (SignatureParser.TryParse(qualifier, out shortName, out parameterText, out typeParameterText, App.MatchTypeParameters, false)) {
					if (SignatureParser.NamesMatch(shortName, Workspace.TranslationHandler.CurrentClassName)) {
						return false;
					}

					int parameterCount;

					if (parameterText.Length > 0) {
						parameterCount = ParameterCounter.CountParameters(parameterText);
					} else {
						parameterCount = 0;
					}

					if (Session.TranslationHandler.HasMember(shortName, parameterCount, ownerTypeName, classTypeParameterCount)) {
						return false;
					}
				} else {
					return true;
				}
			}

			return true;
		} else {
			// A shared member outside class level needs a qualifier that is generic exactly when
			// the class is. For example, "Box<T>" with one class type parameter checks "Box",
			// while plain "Box" with one class type parameter is rejected. The type name must then
			// match the class or a known member.
			if (isShared) {
				string typeName;

				if (TextHelper.EndsWithChar(qualifier, '>')) {
					if (classTypeParameterCount == 0) {
						return true;
					}

					int angleStart = qualifier.IndexOf('<');

					if (angleStart > -1) {
						typeName = qualifier.Substring(0, angleStart).TrimEnd(System.Array.Empty<char>());
					} else {
						return true;
					}
				} else {
					if (classTypeParameterCount > 0) {
						return true;
					}

					typeName = qualifier;
				}

				if (SignatureParser.NamesMatch(typeName, className)) {
					return false;
				}

				if (Session.TranslationHandler.HasMember(typeName, 0, className, classTypeParameterCount)) {
					return false;
				}

				if (!checkSignature) {
					return true;
				}
			}

			if (!isShared | checkSignature) {
				string shortName, parameterText, typeParameterText;

				// When the qualifier parses, its type-argument text must agree with the member's
				// type parameters, except that System.Array accepts type arguments on a
				// non-generic member. When type parameters are not matched, any type-argument text
				// rejects the qualifier.
				if (SignatureParser.TryParse(qualifier, out shortName, out parameterText, out typeParameterText, false, false)) {
					int parameterCount = parameterText.Length > 0 ? ParameterCounter.CountParameters(parameterText) : 0;

					if (App.MatchTypeParameters && member != null) {
						if (typeParameterText.Length > 0 && member.TypeParameters.Length == 0) {
							if (className == "System.Array") {
								return false;
							}

							return true;
						} else if (typeParameterText.Length == 0 && member.TypeParameters.Length > 0) {
							return true;
						}

						// Members matched by type parameters are accepted once their generic-ness
						// agrees. Members matched by name are accepted through the class name, a
						// known member or a known extension member.
						if (member.MatchTypeParameters) {
							if (typeParameterText.Length == 0 && member.TypeParameters.Length == 0) {
								return false;
							} else if (typeParameterText.Length > 0 && member.TypeParameters.Length > 0) {
								return false;
							}
						} else if (member.MatchByName) {
							if (SignatureParser.NamesMatch(shortName, className)) {
								return false;
							}

							if (Session.TranslationHandler.HasMember(shortName, parameterCount, className, classTypeParameterCount)) {
								return false;
							}

							if (Session.TranslationHandler.HasExtensionMember(shortName, parameterCount, className)) {
								return false;
							}
						}
					} else {
						if (typeParameterText.Length > 0) {
							return true;
						}
					}

					// Parameter text on the qualifier must be present exactly when the class is
					// generic. After that, the class name, member and extension lookups give a
					// final acceptance, and anything left is rejected.
					if (classTypeParameterCount == 0 && parameterText.Length > 0) {
						return true;
					}

					if (classTypeParameterCount > 0 && parameterText.Length == 0) {
						return true;
					}

					if (SignatureParser.NamesMatch(shortName, className)) {
						return false;
					}

					if (Session.TranslationHandler.HasMember(shortName, parameterCount, className, classTypeParameterCount)) {
						return false;
					}

					if (Session.TranslationHandler.HasExtensionMember(shortName, parameterCount, className)) {
						return false;
					}
				} else {
					return true;
				}

				return true;
			}
		}

		return false;
	}
}
