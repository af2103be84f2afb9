/*
 * Builds a fixed table of the messages the conversion can write into converted code, and reports
 * whether each one is switched on. Each ConversionMessage pairs a text with a CommentKind.
 * ConversionMessages fills one shared dictionary, keyed by ConversionNoteType, the first time All
 * is read, and every later read returns that same instance. IsEnabled does not use that table: it
 * builds the message's options key with GetSettingName and reads a boolean through
 * TorbeLio.GetBool. A message missing from the table can therefore still be queried for its on/off
 * state.
 */
using System.Collections.Generic;

/// <summary>
/// One conversion message: the text put in a comment above the code it concerns (most texts end
/// in a colon because the code follows) and whether it is a note, a warning or a to-do.
/// </summary>
internal class ConversionMessage
{
	/// <summary>
	/// Both properties have private setters and are assigned only in the constructor, so a
	/// message's text and kind stay fixed once it is created.
	/// </summary>
	public string Text { get; private set; }
	public CommentKind Kind { get; private set; }

	/// <summary>
	/// No argument is checked here: a null or empty text is stored as given and returned unchanged
	/// by Text and ToString.
	/// </summary>
	public ConversionMessage(string text, CommentKind kind)
	{
		Text = text;
		Kind = kind;
	}

	/// <summary>
	/// The options-file key under which a message is stored as switched off. Renaming an id loses
	/// the user's choice for it.
	/// </summary>
	public static string GetSettingName(ConversionNoteType id)
	{
		// The key is the fixed prefix plus the enum member's name, so
		// ConversionNoteType.InvalidSyntax gives "show_message_InvalidSyntax". Enum ToString
		// yields the member name for a defined value and the number for an undefined one, so the
		// key depends on the identifier, not its numeric value.
		return "show_message_" + id.ToString();
	}

	public override string ToString()
	{
		// Returns only the text, without the kind, so any code that formats or displays the object
		// as a string shows just the message wording.
		return Text;
	}
}

/// <summary>
/// Every message the conversion can leave in converted code, and which of them are switched on
/// (Conversion Message Options).
/// </summary>
internal static class ConversionMessages
{
	/// <summary>
	/// Stays null until the first read of All. After that it holds the one shared table for the
	/// rest of the program's run.
	/// </summary>
	private static Dictionary<ConversionNoteType, ConversionMessage> all;

	/// <summary>
	/// The dictionary itself is returned, not a copy, so an entry a caller adds or removes is seen
	/// by every later reader of All.
	/// </summary>
	public static Dictionary<ConversionNoteType, ConversionMessage> All
	{
		get
		{
			// The null test makes the fill happen once. The field is assigned before AddMessages
			// runs, so an exception during the fill leaves the partly filled table in place, and
			// later reads return it without retrying.
			if (all == null)
			{
				all = new Dictionary<ConversionNoteType, ConversionMessage>();
				// Fills the table through a reference to the same dictionary that all now holds,
				// so the entries land directly in the shared instance.
				AddMessages(all);
			}
			return all;
		}
	}

	/// <summary>
	/// A message is on unless its setting has been stored as false: the dialog removes the setting
	/// of each message it switches on.
	/// </summary>
	public static bool IsEnabled(ConversionNoteType id)
	{
		// The key is rebuilt on each call, and the second argument true is passed alongside it.
		// IsEnabled does not check All, so it answers for any ConversionNoteType value, including
		// one that has no message text.
		return TorbeLio.GetBool(ConversionMessage.GetSettingName(id), true);
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException on a key that is already present. Each
	/// ConversionNoteType may therefore appear only once here; a repeat makes the first read of All
	/// throw partway through the fill.
	/// </summary>
	private static void AddMessages(Dictionary<ConversionNoteType, ConversionMessage> messages)
	{
		// Entries are grouped by the suffix of their id: first the bare InvalidSyntax, then
		// _CPlusTarget, _JavaSource and _JavaToCPlus. The order has no effect on lookups, because
		// the table is read by key.
		messages.Add(ConversionNoteType.InvalidSyntax, new ConversionMessage("The following line has invalid syntax:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.StringFormatGreaterThanThreeDataArguments_CPlusTarget, new ConversionMessage("Only the first three data arguments of a format call are converted to C++:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.NoCallToBaseClassDestructor_CPlusTarget, new ConversionMessage("There is no explicit call to the base class destructor in C++:", CommentKind.Note));
		messages.Add(ConversionNoteType.FormatSpecifierIsNotConverted_CPlusTarget, new ConversionMessage("The following format specifier is not converted to C++:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.ForwardClassDeclarations_CPlusTarget, new ConversionMessage("Forward class declarations are added for the types used here:", CommentKind.Note));
		messages.Add(ConversionNoteType.NoDeleteSinceAssignedToUnknown_CPlusTarget, new ConversionMessage("No 'delete' is added for this variable since it is assigned to something that cannot be determined:", CommentKind.Note));
		messages.Add(ConversionNoteType.NoDeleteSinceAssignedToField_CPlusTarget, new ConversionMessage("No 'delete' is added for this variable since it is assigned to a field:", CommentKind.Note));
		messages.Add(ConversionNoteType.NoDeleteSinceAssignedToParameter_CPlusTarget, new ConversionMessage("No 'delete' is added for this variable since it is assigned to a parameter:", CommentKind.Note));
		messages.Add(ConversionNoteType.NoDeleteSinceAssignedToOuterScopeVariable_CPlusTarget, new ConversionMessage("No 'delete' is added for this variable since it is assigned to a variable of an outer scope:", CommentKind.Note));
		messages.Add(ConversionNoteType.NoDeleteSinceUsedInReturnOrThrowStatement_CPlusTarget, new ConversionMessage("No 'delete' is added for this variable since it is used in a 'return' or 'throw' statement:", CommentKind.Note));
		messages.Add(ConversionNoteType.NoDeleteSincePassedToMethod_CPlusTarget, new ConversionMessage("No 'delete' is added for this variable since it is passed to a method:", CommentKind.Note));
		messages.Add(ConversionNoteType.StandardExceptionConstructorRequiresAnArgument_CPlusTarget, new ConversionMessage("C++ standard exception constructors require an argument:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.StandardExceptionConstructorRequiresOnlyOneArgument_CPlusTarget, new ConversionMessage("C++ standard exception constructors take only one argument:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.RectangularVectorInitialization_CPlusTarget, new ConversionMessage("The following rectangular vector initialization is converted using a helper class:", CommentKind.Note));
		messages.Add(ConversionNoteType.ClassFieldInitializationWithoutSuggestion_CPlusTarget, new ConversionMessage("The following field initialization cannot be converted to C++:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.ClassFieldInitializationWithSuggestion_CPlusTarget, new ConversionMessage("The following field initialization cannot stay in the class declaration in C++; move it to the constructors:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.ArrayConvertedToPointer_CPlusTarget, new ConversionMessage("The following array is converted to a C++ pointer:", CommentKind.Note));
		// One of the few Warning entries; the finalizer text says the converted code runs at a
		// different time than the source.
		messages.Add(ConversionNoteType.Finalizer_CPlusTarget, new ConversionMessage("The following finalizer is converted to a C++ destructor, which is called at a different time:", CommentKind.Warning));
		messages.Add(ConversionNoteType.NoEquivalentToFinallyClause_CPlusTarget, new ConversionMessage("There is no equivalent to a 'finally' clause in C++, so the following code follows the 'try' block instead:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.CantUseSharedThisPointerInConstructor_CPlusTarget, new ConversionMessage("'shared_from_this' cannot be used within a C++ constructor:", CommentKind.ToDo));
		// Warning as well: the text tells the reader that the meaning of 'this' differs from what
		// the surrounding code suggests.
		messages.Add(ConversionNoteType.ThisUsedInAnonymousInnerClass_JavaSource, new ConversionMessage("'this' within the following anonymous inner class refers to the inner class, not the enclosing class:", CommentKind.Warning));
		messages.Add(ConversionNoteType.Strictfp_JavaSource, new ConversionMessage("C++ has no equivalent to Java's 'strictfp' modifier:", CommentKind.Note));
		messages.Add(ConversionNoteType.AnonymousInnerClassCouldNotBeConverted_JavaSource, new ConversionMessage("The following anonymous inner class could not be converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.OriginalVariableMarkedFinal_JavaSource, new ConversionMessage("The original Java variable was marked 'final':", CommentKind.Note));
		messages.Add(ConversionNoteType.TypesWithinEnumsAreNotConverted_JavaSource, new ConversionMessage("Types declared within Java enums are not converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.GenericSuperConstraint_JavaSource, new ConversionMessage("There is no C++ equivalent to the Java generic 'super' constraint:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.StaticInitializerButNoClass_JavaSource, new ConversionMessage("This static initializer is converted, but its class cannot be determined:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.FinalCatchParameter_JavaSource, new ConversionMessage("The 'final' modifier of the following catch parameter is dropped:", CommentKind.Note));
		messages.Add(ConversionNoteType.EnumMemberValueSpecificClassBody_JavaSource, new ConversionMessage("Enum values with their own class body are not converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.EnumMemberLambdaInConstructorCall_JavaSource, new ConversionMessage("Lambdas passed to enum value constructors are not converted:", CommentKind.ToDo));
		// The ids in the method-reference group carry the suffix _JavaToCPlus, like the entries
		// after them, not _JavaSource like the entries before them.
		messages.Add(ConversionNoteType.MethodReferenceConstructorSyntax_JavaToCPlus, new ConversionMessage("The following method reference to a constructor ('::new') is not converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.MethodReferenceArbitraryObjectSyntax_JavaToCPlus, new ConversionMessage("The following method reference to an instance method of an arbitrary object is not converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.WildcardGenericsInConstructorParametersSimplified_JavaToCPlus, new ConversionMessage("Java wildcard generics in the following constructor parameters are simplified:", CommentKind.Note));
		messages.Add(ConversionNoteType.RectangularArrayInitialization_JavaToCPlus, new ConversionMessage("The following rectangular array initialization is converted using a helper class:", CommentKind.Note));
		messages.Add(ConversionNoteType.IteratorContext_JavaToCPlus, new ConversionMessage("Java iterators are only converted within the context of 'while' and 'for' loops:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.SwitchOnString_JavaToCPlus, new ConversionMessage("The following 'switch' operated on a string and was converted to C++ 'if-else' logic:", CommentKind.Note));
		messages.Add(ConversionNoteType.JavaFormatSpecifierCannotBeConverted_JavaToCPlus, new ConversionMessage("The following Java format specifier cannot be converted to C++:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.MostJavaAnnotationsWillNotHaveDirectEquivalents_JavaToCPlus, new ConversionMessage("Most Java annotations will not have direct C++ equivalents:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.WildcardGenerics_JavaToCPlus, new ConversionMessage("C++ has no equivalent to Java wildcard generics:", CommentKind.ToDo));
		// This text ends in "in place of:", so the caught types are expected to follow it in the
		// comment.
		messages.Add(ConversionNoteType.MultiCatch_JavaToCPlus, new ConversionMessage("C++ has no multi-catch, so std::exception is caught in place of:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.NonOrdinalEnumValueConstruction_JavaToCPlus, new ConversionMessage("Enum values constructed with arguments are not converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.EnumField_JavaToCPlus, new ConversionMessage("C++ enums cannot have fields:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.EnumMethod_JavaToCPlus, new ConversionMessage("C++ enums cannot have methods:", CommentKind.ToDo));
		// App.ProductName is joined into the text when the table is filled, so the product name is
		// fixed at the first read of All for the rest of the run.
		messages.Add(ConversionNoteType.SwitchExpressionNotConverted_JavaToCPlus, new ConversionMessage("The following 'switch expression' was not converted by " + App.ProductName + ":", CommentKind.ToDo));
		messages.Add(ConversionNoteType.NoEquivalentToThisGenericConstraint_JavaToCPlus, new ConversionMessage("There is no C++ template equivalent to this generic constraint:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.NoEquivalentToCompareParameterOfSort_JavaToCPlus, new ConversionMessage("The 'compare' parameter of the following sort call has no direct C++ equivalent:", CommentKind.ToDo));
		// Warning entry: the text says C++ has no read-only collection that still allows changes
		// to internal state.
		messages.Add(ConversionNoteType.ReadOnlyCollection_JavaToCPlus, new ConversionMessage("C++ has no equivalent to a read-only collection which allows modification of internal state:", CommentKind.Warning));
		messages.Add(ConversionNoteType.AnnotationDefinitions_JavaToCPlus, new ConversionMessage("Java annotation definitions are not converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.MembersCannotBeNamedSameAsEnclosingType_JavaToCPlus, new ConversionMessage("This member was renamed since members cannot have the same name as their enclosing type in C++:", CommentKind.Note));
		messages.Add(ConversionNoteType.FieldCannotBeNamedSameAsMethod_JavaToCPlus, new ConversionMessage("This field was renamed since a field cannot have the same name as a method in C++:", CommentKind.Note));
		messages.Add(ConversionNoteType.NoEquivalentToClassMethod_JavaToCPlus, new ConversionMessage("There is no C++ equivalent to the Java 'getClass' method:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.StringCaseInsensitiveMethodsNotConverted_JavaToCPlus, new ConversionMessage("Case-insensitive Java string methods are not converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.ImplicitTyping_JavaToCPlus, new ConversionMessage("The following 'var' declaration is converted using C++ 'auto':", CommentKind.Note));
		messages.Add(ConversionNoteType.OnlySingleArgumentParseAndValueOfMethodsConverted_JavaToCPlus, new ConversionMessage("Only single-argument parse and valueOf methods are converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.JavaCollectionRemoveObjectMethodNotConverted_JavaToCPlus, new ConversionMessage("The Java Collection 'remove(Object)' method is not converted:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.NoEquivalentToVolatileVariables_JavaToCPlus, new ConversionMessage("'volatile' has a different meaning in C++:", CommentKind.ToDo));
		// The text states that the resources are not closed. It warns that cleanup the Java code
		// relied on is missing from the output.
		messages.Add(ConversionNoteType.TryWithResourcesBlockReplaced_JavaToCPlus, new ConversionMessage("C++ has no try-with-resources: the resources are not closed:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.ConstructorOutsideOfClass_JavaToCPlus, new ConversionMessage("The following constructor is declared outside of its associated class:", CommentKind.Warning));
		messages.Add(ConversionNoteType.DestructorOutsideOfClass_JavaToCPlus, new ConversionMessage("This method is a C++ destructor, but the class cannot be determined:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.NoEquivalentForToString_JavaToCPlus, new ConversionMessage("There is no C++ equivalent to 'toString':", CommentKind.ToDo));
		messages.Add(ConversionNoteType.NoEquivalentForStringInsertUnlessAssigningToString_JavaToCPlus, new ConversionMessage("There is no C++ equivalent to this string 'insert' call unless its result is assigned to a string:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.NoEquivalentToJavaStringMethod_JavaToCPlus, new ConversionMessage("There is no C++ equivalent to the following Java string method:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.JavaNativeDeclarationConvertedViaDeclspec_JavaToCPlus, new ConversionMessage("The following Java 'native' declaration is converted using '__declspec(dllimport)':", CommentKind.Note));
		messages.Add(ConversionNoteType.ReplaceUnknownWithDllName_JavaToCPlus, new ConversionMessage("Replace 'unknown' with the name of the DLL:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.ImportStaticCannotBeConverted_JavaToCPlus, new ConversionMessage("The Java 'import static' statement cannot be converted to C++:", CommentKind.ToDo));
		// Like the switch-expression text, this one includes App.ProductName, which is fixed when
		// the table is first filled.
		messages.Add(ConversionNoteType.LocalClasses_JavaToCPlus, new ConversionMessage("Local classes are not converted by " + App.ProductName + ":", CommentKind.ToDo));
		// The text points the user to the 'Modern C++ Options' dialog as the place where locking
		// conversion is switched on.
		messages.Add(ConversionNoteType.MultithreadLocking_JavaToCPlus, new ConversionMessage("Multithread locking is not converted to C++ unless you choose one of the options on the 'Modern C++ Options' dialog:", CommentKind.ToDo));
		// This entry and the next report a class or base class that could not be determined. They
		// are separate ids, so each can be switched off independently.
		messages.Add(ConversionNoteType.NoCurrentClassCanBeDetermined_JavaToCPlus, new ConversionMessage("No current class can be determined:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.NoBaseClassCanBeDetermined_JavaToCPlus, new ConversionMessage("No base class can be determined:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.InitializerBlock_JavaToCPlus, new ConversionMessage("Initializer blocks are not converted to C++", CommentKind.ToDo));
		messages.Add(ConversionNoteType.ImplementedInterfaceNotConverted_JavaToCPlus, new ConversionMessage("The implemented interface is not converted to C++:", CommentKind.ToDo));
		// The text describes a behavior change: a Java case that falls through does not fall
		// through in the converted code.
		messages.Add(ConversionNoteType.CaseFallThrough_JavaToCPlus, new ConversionMessage("This case falls through into the next in Java; it does not here:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.LabeledBreakOrContinue_JavaToCPlus, new ConversionMessage("C++ has no labeled break or continue: use goto with a label after (or at the end of) the loop:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.StringSwitchNotConverted_JavaToCPlus, new ConversionMessage("C++ cannot switch on a string: use if/else comparisons:", CommentKind.ToDo));
		messages.Add(ConversionNoteType.LockOnThisObject_JavaToCPlus, new ConversionMessage("A C++ object cannot be locked: add a std::mutex member for 'this' to lock:", CommentKind.ToDo));
		// Last entry added. A new message needs its own ConversionNoteType member and one Add call
		// here, with an id not already used above.
		messages.Add(ConversionNoteType.DeclarationNotConverted_JavaToCPlus, new ConversionMessage("This declaration was not converted:", CommentKind.ToDo));
	}
}
