/// <summary>
/// Visual Basic keywords.
/// </summary>
internal static class VisualBasicKeywords
{
	public const string Function = "Function";
	public const string Sub = "Sub";
}
