internal static class VBTextHelper
{
	/// <summary>
	/// Whether two names are the same name: Visual Basic names ignore case.
	/// </summary>
	public static bool AreEqual(string name1, string name2)
	{
		return string.Equals(name1, name2, System.StringComparison.OrdinalIgnoreCase);
	}
}
