using System;

// Stand-in for the maker's licence and update server, which cannot be reached: it refuses every
// registration (every code is revoked, every registration has expired, no tick count is in range),
// and its version check finds no newer version. Nothing here goes to the network.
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
        get { return DateTime.MaxValue; }
    }

    public static long RegistrationTicks(string registrationCode, out bool expirationsSet, out bool v1CodeUsed)
    {
        expirationsSet = true;
        v1CodeUsed = false;
        return 0;
    }

    public static bool ValidateRegCodes(string code, string ticks)
    {
        return true;
    }

    public static void ExpirationRange(string code, out int expiration, out int v1Expiration)
    {
        expiration = int.MaxValue;
        v1Expiration = 1;
    }
}
