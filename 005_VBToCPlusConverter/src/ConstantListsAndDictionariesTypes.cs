/// <summary>
/// Argument details stored in the ConstantListsAndDictionaries tables.
/// </summary>
internal sealed class ArgumentInfo
{
}

/// <summary>
/// Conversion details stored in the ConstantListsAndDictionaries tables.
/// </summary>
internal sealed class ConversionInfo
{
}

internal static partial class ConstantListsAndDictionaries
{
    private sealed class ReplacementEntry
    {
    }
}
