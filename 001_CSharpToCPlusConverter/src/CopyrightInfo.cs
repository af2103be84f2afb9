using System;

static class CopyrightInfo
{
    /// <summary>
    /// The years for the copyright line of the given product's helper-class texts. No first year
    /// is recorded for any product in this build, so the range is the current year alone.
    /// </summary>
    public static string CopyrightYearRange(string productName)
    {
        return DateTime.Now.Year.ToString();
    }
}
