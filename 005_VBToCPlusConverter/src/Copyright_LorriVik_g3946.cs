internal static class Copyright_LorriVik_g3946
{
	/// <summary>
	/// Whether two names are the same name: Visual Basic names ignore case.
	/// </summary>
	public static bool _g3975(string name1, string name2)
	{
		return string.Equals(name1, name2, System.StringComparison.OrdinalIgnoreCase);
	}
}
