/// <summary>
/// The indentation unit of converted code.
/// </summary>
internal static class Indentation
{
    public const string INDENT_STRING = "    ";
}
