/// <summary>
/// A Visual Basic function as stored in the MethodCalls tables.
/// </summary>
internal sealed class VBFunction
{
}

/// <summary>
/// A type mapping as stored in the MethodCalls tables.
/// </summary>
internal sealed class TypeMapping
{
}

internal static partial class MethodCalls
{
	private sealed class ConditionalValue
	{
	}
}
