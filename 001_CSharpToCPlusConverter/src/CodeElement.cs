/// <summary>
/// Base of the pieces of source text (CodeBlock).
/// </summary>
class CodeElement
{
}

/// <summary>
/// A function found in a CodeBlock.
/// </summary>
class FunctionItem
{
}

/// <summary>
/// Converts a FunctionInfo.
/// </summary>
interface IFunctionConverter
{
}
