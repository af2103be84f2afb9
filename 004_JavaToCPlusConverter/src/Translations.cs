/// <summary>
/// The names under which App keeps its registration data in the user settings, and the texts of
/// its licence messages.
/// </summary>
internal static class Translations
{
    /// <summary>
    /// Each of these returns a fixed key string for a setting. The same text has to be used to read
    /// and to write a setting, so changing a text makes it name a different setting.
    /// </summary>
    public static string RegistrationCode() { return "Registration Code"; }
    public static string RegistrationName() { return "Registration Name"; }
    public static string RegistrationTicks() { return "Registration Ticks"; }
    public static string ExtensionTicks() { return "Extension Ticks"; }
    public static string ManualExtension() { return "Manual Extension"; }
    public static string IgnoredExpiration() { return "Ignored Expiration"; }
    public static string IDCode() { return "ID Code"; }

    /// <summary>
    /// VersionLimit, Files and FilesCC are fragments rather than full sentences, so they only read
    /// properly when combined with other text.
    /// </summary>
    public static string FreeEdition() { return "Free Edition"; }
    public static string VersionLimit() { return "is limited"; }
    public static string Files() { return "files"; }
    public static string FilesCC() { return "files per conversion"; }
    public static string Upgrade() { return "To convert without this limit, purchase the Premium Edition"; }
    public static string NotConvertedMessage() { return "The remaining files were not converted by the Free Edition"; }
    public static string VersionNotSamePrevious() { return "This version of the program does not match its settings. Please reinstall it."; }
    /// <summary>
    /// ErrorInGUINumber1 rejects a code and ReRegister asks for it again, so the two form a pair.
    /// </summary>
    public static string ErrorInGUINumber1() { return "The registration code is not valid"; }
    public static string ReRegister() { return "Please enter your registration code again"; }
    public static string ExpirationNotOnServerInfo() { return "The expiration of your subscription could not be confirmed; it is ignored from now on."; }
}
