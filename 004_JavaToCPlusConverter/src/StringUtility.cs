internal static class StringUtility
{
	public static bool EndsWith(string text, string ending)
	{
		return StringHelper.EndsWithText(text, ending);
	}

	/// <summary>
	/// Compares the path's extension without regard to case, so "App.SLN" has ".sln".
	/// </summary>
	public static bool HasExtension(string path, string extension)
	{
		return string.Equals(System.IO.Path.GetExtension(path), extension, System.StringComparison.OrdinalIgnoreCase);
	}
}
