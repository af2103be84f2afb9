/// <summary>
/// The user's code-filter tags: marker lines that delete, comment out or uncomment the code that
/// follows them.
/// </summary>
internal static class CodeFilterTags
{
    /// <summary>
    /// True when the line, without its indentation, starts with one of the tags that are set.
    /// </summary>
    public static bool IsTag(string line)
    {
        string text = line.Trim();
        foreach (string tag in new[] { Options.Java_PackageTranslations.DeleteCodeTag, Options.Java_PackageTranslations.CommentCodeTag, Options.Java_PackageTranslations.ConvertAndUncommentCodeInComments, Options.Java_PackageTranslations.UncommentCodeInCommentsWithoutConversion })
        {
            if (tag.Length > 0 && text.StartsWith(tag, System.StringComparison.Ordinal))
            {
                return true;
            }
        }
        return false;
    }
}
