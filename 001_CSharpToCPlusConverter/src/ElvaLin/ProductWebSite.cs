/*
 * Downloads two pages from the product web site and answers questions about the latest published
 * build from them. The static constructor runs both downloads the first time any member is
 * touched, so that first access waits on the network. Each download is retried once after two
 * seconds, and a failure leaves empty text behind. One page is scanned for a marker sentence; the
 * text after it, up to the next '.', becomes LastSalesPurchase and LastSalesPurchaseDate. The
 * other page, a build list kept in LatestOnlineBuild, is searched line by line by the build query
 * methods, which download it again if it is still empty.
 */
using ElvaLin;
using System;
using System.Diagnostics;
using System.Net;
using System.Threading;

namespace ElvaLin
{
    static class ProductWebSite
    {
        /// <summary>
        /// Name of the build list file under the site root, set once from Product.ProductFile().
        /// </summary>
        static readonly string ProductFilename;
        public const int ExpireSoonDays = 7;
        /// <summary>
        /// Raw text of the downloaded build list, one keyed line per entry, or "" when the download
        /// failed.
        /// </summary>
        static string LatestOnlineBuild;
        public const string WebSupportSiteName = "support.html";
        static string LastSalesPurchase;
        static DateTime LastSalesPurchaseDate;

        /// <summary>
        /// Order matters here: ProductFilename must be set before SetLatestOnlineBuild builds its
        /// address from it.
        /// </summary>
        static ProductWebSite()
        {
            ProductFilename = Product.ProductFile();
            LastSalesPurchase = "";
            LastSalesPurchaseDate = DateTime.MinValue;
            GetLastSalesPurchaseDate();
            SetLatestOnlineBuild();
        }
        /// <summary>
        /// Any error, whether from the download or from parsing, is caught by the outer block, so
        /// the fields keep their "" and MinValue starting values.
        /// </summary>
        static void GetLastSalesPurchaseDate()
        {
            try
            {
                string content = "";
                // IgnoreClosingApp.Add is paired with Remove in the finally below, so the pair
                // holds even when both download attempts throw.
                IgnoreClosingApp.Add();
                NoNetworkWebClient webClient = new NoNetworkWebClient();
                // When a proxy is in use, the client is switched to the current user's default
                // credentials.
                if (webClient.Proxy != null)
                {
                    webClient.UseDefaultCredentials = true;
                }
                try
                {
                    try { content = webClient.DownloadString(WebSitePageForPurchasesFlags); }
                    catch
                    {
                        Thread.Sleep(2000); // wait 2 seconds
                        try { content = webClient.DownloadString(WebSitePageForPurchasesFlags); } // try again
                        catch { }
                    }
                }
                finally
                {
                    webClient.Dispose();
                    IgnoreClosingApp.Remove();
                }

                if (content.Length > 0)
                {
                    // MatchingContent returns the index just past the marker sentence, and the
                    // date text runs from there up to the next '.'.
                    int startToRemove = MatchingContent(content, App.ProductName);
                    if (startToRemove > -1)
                    {
                        int stopToRemove = content.IndexOf('.', startToRemove);
                        if (stopToRemove > -1)
                        {
                            string date = content.Substring(startToRemove, stopToRemove - startToRemove);
                            // When the text does not parse, TryParse leaves LastSalesPurchaseDate
                            // at DateTime.MinValue and the raw text is kept as LastSalesPurchase.
                            if (DateTime.TryParse(date, out LastSalesPurchaseDate))
                                LastSalesPurchase = LastSalesPurchaseDate.ToLongDateString();
                            else
                                LastSalesPurchase = date;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Clears LatestOnlineBuild before downloading, so a failed repeat call leaves "" and not
        /// the earlier text.
        /// </summary>
        static void SetLatestOnlineBuild()
        {
            string WebURL = WebSiteRoot + "/" + ProductFilename;
            LatestOnlineBuild = "";
            IgnoreClosingApp.Add();
            NoNetworkWebClient webClient = new NoNetworkWebClient();
            if (webClient.Proxy != null)
            {
                webClient.UseDefaultCredentials = true;
            }
            try
            {
                LatestOnlineBuild = webClient.DownloadString(WebURL);
            }
            catch
            {
                Thread.Sleep(2000); // wait 2 seconds
                try { LatestOnlineBuild = webClient.DownloadString(WebURL); } // try again
                catch { }
            }
            finally
            {
                webClient.Dispose();
                IgnoreClosingApp.Remove();
            }
        }

        /// <summary>
        /// UseShellExecute lets the operating system open url with its associated handler, which
        /// web and mailto addresses need because they are not executables.
        /// </summary>
        public static void OpenWebPage(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }

        public static string WebSiteRoot { get { return "https://www.converter-vendor.example"; } }
        public static string WebSitePageForOrder { get { return WebSiteRoot + "/order/order-csharp-to-cplus.html"; } }
        public static string WebSitePageForDownloads { get { return WebSiteRoot + "/download-csharp-to-cplus-converter.html"; } }
        public static string WebSitePageForPurchasesFlags { get { return WebSiteRoot + "/support.html"; } }
        public static string WebSitePageForInvestorRelations { get { return "mailto:info@converter-vendor.example"; } }
        public static string LastSalesPurchaseAsString { get { return LastSalesPurchase; } }
        public static DateTime LastSalesPurchaseAsDateTime { get { return LastSalesPurchaseDate; } }

        /// <summary>
        /// NotOnSale finds the product sentence, and its index decides which branch
        /// MatchingDownloadToLastSalesPurchaseDate takes.
        /// </summary>
        static int MatchingContent(string content, string productName)
        {
            int saleFound = NotOnSale(content, productName);
            return MatchingDownloadToLastSalesPurchaseDate(content, productName, saleFound);
        }

        public static string RetrieveZeroOriginal(string productName)
        {
            return "The current version of <b>" + productName + "</b> is ";
        }

        public static string SalesStartDate
        {
            get { return @"The latest build is "; }
        }

        public static int NotOnSale(string content, string productName)
        {
            return MainForm.IndexOf(content, RetrieveZeroOriginal(productName));
        }

        /// <summary>
        /// When the product sentence was found, returns the index just after the next "The latest
        /// build is " that follows it. When it was not found, looks for the other sentence from the
        /// start of content. A found product sentence without the second phrase gives -1, and the
        /// other sentence is not tried.
        /// </summary>
        public static int MatchingDownloadToLastSalesPurchaseDate(string content, string productName, int positionFound)
        {
            if (positionFound > -1)
            {
                int startIndex = MainForm.IndexOf(content, SalesStartDate, positionFound);
                if (startIndex > -1)
                {
                    return startIndex + SalesStartDate.Length;
                }
            } else
            {
                string newStart = @"The latest build date for <b>" + productName + @"</b> is "; // HTML may change
                int startIndex = MainForm.IndexOf(content, newStart, 0);
                if (startIndex > -1)
                {
                    return startIndex + newStart.Length;
                }
            }
            return -1;
        }

        /// <summary>
        /// Finds the line keyed by the first seven characters of ImportFile plus '-', so ImportFile
        /// must have at least seven characters, and returns the number between that hyphen and the
        /// next. For "ABCDEFG-12345-3-12*X", the text after the hyphen trims to "12345-3-12*X" and
        /// 12345 is returned. A value starting "0-" sets isDemo and returns 0, and text that does
        /// not parse returns 0. badDownload is set only when the list has text but no such key.
        /// </summary>
        public static long LatestBuildDate(string ImportFile, out bool badDownload, out bool isDemo)
        {
            badDownload = false;
            isDemo = false;

            if (LatestOnlineBuild.Length == 0) SetLatestOnlineBuild();
            if (LatestOnlineBuild.Length > 0)
            {
                int Position = MainForm.IndexOf(LatestOnlineBuild, ImportFile.Substring(0, 7) + "-");
                if (Position == -1) { badDownload = true; }
                else
                {
                    // This is the first '-' at or after the key's start, which is the key's own
                    // trailing hyphen unless the seven-character prefix itself holds a '-'.
                    int FirstHyphen = LatestOnlineBuild.IndexOf('-', Position);
                    if (FirstHyphen > -1)
                    {
                        int LastCarrageReturn1 = MainForm.IndexOf(LatestOnlineBuild, "\r\n", FirstHyphen);
                        if (LastCarrageReturn1 == -1) { LastCarrageReturn1 = MainForm.IndexOf(LatestOnlineBuild, "\n", FirstHyphen); }
                        if (LastCarrageReturn1 > -1)
                        {
                            // The length reaches one past the value's last character and takes in
                            // the '\r' or '\n', which Trim then removes.
                            string buildDate = LatestOnlineBuild.Substring(FirstHyphen + 1, LastCarrageReturn1 - FirstHyphen).Trim();
                            if (MainForm.StartsWith(buildDate, "0-"))
                            {
                                isDemo = true;
                                return 0;
                            }
                            int hyphenWithinBuildOfBuildver = buildDate.IndexOf('-');

                            try
                            {
                                return Convert.ToInt64(hyphenWithinBuildOfBuildver > -1 ? buildDate.Substring(0, hyphenWithinBuildOfBuildver) : buildDate);
                            }
                            catch
                            {
                                return 0;
                            }
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Parses the same line as LatestBuildDate. The field after the second hyphen becomes
        /// VersionInt, and the field after the third, up to an optional '*', becomes BuildInt. For
        /// "ABCDEFG-12345-3-12*X" the remainder is "12345-3-12*X", giving VersionInt 3 and BuildInt
        /// 12; any part that is missing or fails to parse stays 0.
        /// </summary>
        public static void LatestBuildVersionBuild(string ImportFile, out int VersionInt, out int BuildInt)
        {
            VersionInt = 0;
            BuildInt = 0;

            if (LatestOnlineBuild.Length == 0) SetLatestOnlineBuild();
            if (LatestOnlineBuild.Length > 0)
            {
                int Position = MainForm.IndexOf(LatestOnlineBuild, ImportFile.Substring(0, 7) + "-");
                if (Position > -1)
                {
                    int FirstHyphen = LatestOnlineBuild.IndexOf('-', Position);
                    if (FirstHyphen > -1)
                    {
                        int LastCarrageReturn1 = MainForm.IndexOf(LatestOnlineBuild, "\r\n", FirstHyphen);
                        if (LastCarrageReturn1 == -1) { LastCarrageReturn1 = MainForm.IndexOf(LatestOnlineBuild, "\n", FirstHyphen); }
                        if (LastCarrageReturn1 > -1)
                        {
                            string serverBuildVersion = LatestOnlineBuild.Substring(FirstHyphen + 1, LastCarrageReturn1 - FirstHyphen).Trim();
                            int SecondHyphen = serverBuildVersion.IndexOf('-');
                            if (SecondHyphen > -1)
                            {
                                int ThirdHyphen = serverBuildVersion.IndexOf('-', SecondHyphen + 1);
                                if (ThirdHyphen > -1)
                                {
                                    int.TryParse(serverBuildVersion.Substring(SecondHyphen + 1, ThirdHyphen - SecondHyphen - 1), out VersionInt);
                                    int FourthHyphen = serverBuildVersion.IndexOf('*', ThirdHyphen + 1);
                                    if (FourthHyphen > -1)
                                        int.TryParse(serverBuildVersion.Substring(ThirdHyphen + 1, FourthHyphen - ThirdHyphen - 1), out BuildInt);
                                    else
                                        int.TryParse(serverBuildVersion.Substring(ThirdHyphen + 1), out BuildInt);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the key line for ImportFile contains '*' followed by isPrivate, for
        /// example "ABCDEFG-12345-3-12*X" with isPrivate "X". An empty isPrivate, or an ImportFile
        /// of seven characters or fewer, returns false before any download.
        /// </summary>
        public static bool LatestPublicReleaseDate(string ImportFile, string isPrivate)
        {
            if (isPrivate.Length > 0 && ImportFile.Length > 7)
            {
                if (LatestOnlineBuild.Length == 0) SetLatestOnlineBuild();
                if (LatestOnlineBuild.Length > 0)
                {
                    int Position = MainForm.IndexOf(LatestOnlineBuild, ImportFile.Substring(0, 7) + "-");
                    if (Position > -1)
                    {
                        int LastCarrageReturn1 = MainForm.IndexOf(LatestOnlineBuild, "\r\n", Position);
                        if (LastCarrageReturn1 == -1) { LastCarrageReturn1 = MainForm.IndexOf(LatestOnlineBuild, "\n", Position); }
                        if (LastCarrageReturn1 > -1)
                        {
                            string thisLine = LatestOnlineBuild.Substring(Position, 1 + LastCarrageReturn1 - Position).Trim();
                            if (thisLine.Contains("*" + isPrivate))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
