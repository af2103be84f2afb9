/// <summary>
/// The snippet colours the user chose, else the built-in ones (both kept by TorbeLio).
/// </summary>
internal static class SyntaxColors
{
	public static System.Drawing.Color KeywordColor
	{
		get { return TorbeLio.GetSnippetColor(SnippetColorItem.KeywordItems); }
	}

	public static System.Drawing.Color CommentColor
	{
		get { return TorbeLio.GetSnippetColor(SnippetColorItem.CommentItems); }
	}
}
