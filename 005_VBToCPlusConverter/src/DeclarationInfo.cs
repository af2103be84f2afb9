/// <summary>
/// Base of the declaration records (DelegateDeclaration).
/// </summary>
internal class DeclarationInfo
{
}

/// <summary>
/// One parameter of a declaration.
/// </summary>
internal sealed class ParameterDeclaration
{
}
