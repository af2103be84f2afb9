/*
 * Declares enums in the JavaToCPlusConverter namespace for helper classes, samples and code block
 * kinds; as with the shared enums, values count up from zero in declaration order.
 */
namespace JavaToCPlusConverter
{
	internal enum HelperClass
	{
		None,
		StringHelper,
		StringBuilderHelper,
		FileSystem,
		ExceptionHelper,
		BankersRounding,
		VectorHelper,
		MainFunction,
		CloseableInterface,
		OtherHelper,
		MiscellaneousHelper
	}

	internal enum Sample
	{
		Arrays,
		AnonymousInnerClasses,
		Casting,
		Collections,
		Enums,
		FunctionalInterfaces,
		GenericClasses,
		GenericMethods,
		Inheritance,
		Interfaces,
		Locking,
		TryCatchFinally,
		VariableDeclarations,
		/// <summary>
		/// EOF is 13, equal to the number of samples listed before it.
		/// </summary>
		EOF
	}

	internal enum BlockType
	{
		UnknownBlock,
		LockBlock,
		ClassBlock,
		EnumBlock,
		InterfaceBlock,
		MethodBlock,
		IfBlock,
		ElseIfBlock,
		ElseBlock,
		SwitchBlock,
		DoWhileBlock,
		WhileBlock,
		ForBlock,
		TryBlock,
		CatchBlock,
		FinallyBlock,
		TryWithResourceManagementBlock
	}
}
