/// <summary>
/// Visual Basic keywords.
/// </summary>
internal static class Copyright_LorriVik_g4071
{
	public const string _g4135 = "Function";
	public const string _g4189 = "Sub";
}
