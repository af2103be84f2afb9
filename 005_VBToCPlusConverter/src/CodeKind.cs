/// <summary>
/// Separates code as given from code produced by conversion.
/// </summary>
enum CodeKind
{
    OriginalCode,
    ConvertedCode
}
