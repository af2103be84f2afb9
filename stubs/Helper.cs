using System;

// Stand-in for the maker's licence and update server, which cannot be reached: it knows no
// registration (no server dates, no revoked codes, no expiry range), and its version check finds
// no newer version. Nothing here goes to the network.
internal static class Helper
{
    public static string UpgradeUri
    {
        get { return ElvaLin.ProductWebSite.WebSitePageForOrder; }
    }

    public static string GitVersionCheck
    {
        get { return ""; }
    }

    public static DateTime MinimumPublishDate
    {
        get { return DateTime.MinValue; }
    }

    public static long RegistrationTicks(string registrationCode, out bool expirationsSet, out bool v1CodeUsed)
    {
        expirationsSet = false;
        v1CodeUsed = false;
        return 0;
    }

    public static bool ValidateRegCodes(string code, string ticks)
    {
        return false;
    }

    public static void ExpirationRange(string code, out int expiration, out int v1Expiration)
    {
        expiration = 0;
        v1Expiration = 0;
    }
}
