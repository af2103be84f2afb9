// Stand-in for the maker's table of the key names that an old, unreadable user settings file used
// for its registration data. The real names are not part of this repository; these name the
// values, and a value found under them is still kept only if the registration check accepts it
// (it never does: see StringProcessor).
internal static class _g2519
{
    public static string Copyright_LorriVik_g2556() { return "Legacy Registration Number"; }
    public static string _g2555() { return "Registration Number"; }
    public static string _g2554() { return "Legacy Support Key"; }
    public static string _g2553() { return "Support Key"; }
    public static string _g2558() { return "Legacy Expiry Date"; }
    public static string _g2557() { return "Expiry Date"; }
    public static string _g2565() { return "Legacy Registration Key"; }
}
