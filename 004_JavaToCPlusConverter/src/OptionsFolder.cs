/// <summary>
/// The folder last used to export, import or back up options, kept in the user settings.
/// </summary>
internal static class OptionsFolder
{
    private const string LastOptionsFolderKey = "Last Options Folder";

    public static string LastUsed
    {
        get { return TorbeLio.Load(LastOptionsFolderKey, ""); }
        set { TorbeLio.Save(LastOptionsFolderKey, value); }
    }
}

/// <summary>
/// Number parsing for values read back from the options file.
/// </summary>
internal static class OptionValueParser
{
    /// <summary>
    /// An empty or non-numeric value reads as 0.
    /// </summary>
    public static int ParseIntOrZero(string value)
    {
        int result;
        return int.TryParse(value.Trim(), out result) ? result : 0;
    }
}
