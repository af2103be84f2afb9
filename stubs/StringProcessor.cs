// Stand-in for the maker's runtime for hidden strings and registration codes, which is not part of
// this repository. It decodes nothing (Strip and Restore hand back what they are given) and it
// refuses every registration code, so the program runs as the Free Edition.
internal static class StringProcessor
{
    public static string Strip(string text)
    {
        return text;
    }

    public static string Restore(string text)
    {
        return text;
    }

    public static bool ValidateRegCode(string code)
    {
        return false;
    }
}
