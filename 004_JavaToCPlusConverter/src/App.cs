/*
 * Holds the converter's process-wide state in static fields: errors that conversions add through
 * AddError and ResetOutput clears, the converting, quitting and shutdown flags, and the
 * registration and expiration data. FoundMaxFilesConversionError wraps over-limit output in banner
 * comments and raises a flag. ShowMaxLinesRestriction reports that flag once and then clears it.
 * Registration values come from TorbeLio in LoadRegistrationData and are written by
 * SaveRegistrationData and IgnoreExpiration. They are combined with ExpireTicks, gracePeriod and
 * the release date to decide ExpirationDate and IsExpired. The version properties compare the
 * release date with a fetched date string that is cached in githubVersionDate.
 */
using System;
using System.Collections.Generic;
using System.Text;

static partial class App
{
    /// <summary>
    /// Placeholder for the code when none is stored, and after ClearRegistrationData runs;
    /// Registered treats it the same as an empty code.
    /// </summary>
    const string Missing = "missing";

    static string registrationCode = "";
    static string registrationName = "";
    static long registrationTicks = 0;
    /// <summary>
    /// Ticks granted by ReadManualExtension and added on top of the one-year span in ExpireTicks; 0
    /// means no extension has been granted, and any positive value blocks a second one.
    /// </summary>
    static long manualExtensionTicks = 0;
    /// <summary>
    /// When set, ExpirationDate counts from registrationTicks alone and IsExpiredOnServer returns
    /// false.
    /// </summary>
    static bool expirationIgnored = false;

    const string NotAvailable = "<not available>";
    /// <summary>
    /// Replaced in the static constructor by the release date, shifted back eight hours, as long
    /// date text.
    /// </summary>
    static readonly string releaseDateText = NotAvailable;
    /// <summary>
    /// Cache for GitVersionCheck; an empty value or NotAvailable both cause a new fetch on the next
    /// read.
    /// </summary>
    static string githubVersionDate = "";

    public static bool ConvertCommonCalls;

    /// <summary>
    /// FoundMaxFilesConversionError exits the app when MAX_FILES, restored in the static
    /// constructor, differs from this constant.
    /// </summary>
    private const int MAX_FILES_C_SHARP = 100;
    static readonly int MAX_FILES;
    static readonly string COMMENT_TRUE = "//";
    /// <summary>
    /// Prefix for every banner line that FoundMaxFilesConversionError writes; COMMENT_TRUE is the
    /// value copied into CommentToken.
    /// </summary>
    static readonly string COMMENT = "//";

    static bool hasErrors;
    /// <summary>
    /// Parallel lists: index i of moreErrors is a file and index i of moreErrorsMessages is its
    /// message, so AddError and ResetOutput always change both together.
    /// </summary>
    static readonly List<string> moreErrors = new List<string>();
    static readonly List<string> moreErrorsMessages = new List<string>();

    static bool convertingFiles;
    static bool quitting;
    static bool shuttingDown;
    static DateTime? shutDownStartTime = null;

    public static bool HasErrors
    {
        get
        {
            return hasErrors;
        }
    }

    /// <summary>
    /// Each call appends a new pair, even for a file already listed, and sets hasErrors until
    /// ResetOutput clears it.
    /// </summary>
    public static void AddError(string file, string message)
    {
        hasErrors = true;
        MORE_ERRORS.Add(file);
        MORE_ERRORS_MESSAGES.Add(message);
    }

    public static List<string> MORE_ERRORS
    {
        get
        {
            return moreErrors;
        }
    }

    public static List<string> MORE_ERRORS_MESSAGES
    {
        get
        {
            return moreErrorsMessages;
        }
    }

    static bool foundMaxFilesConversionError = false;
    /// <summary>
    /// Returns true when the caller must stop: either the limits disagree, or numFiles exceeds
    /// MAX_FILES, in which case sb gets a header and a footer banner.
    /// </summary>
    public static bool FoundMaxFilesConversionError(int numFiles, StringBuilder sb)
    {
        if (MAX_FILES != MAX_FILES_C_SHARP)
        {
            Cmd.ExitApp(Translations.VersionNotSamePrevious());
            return true;
        }

        // Example: with a limit of 100, exactly 100 files return false and 101 files get the
        // banners.
        if (numFiles <= MAX_FILES)
            return false;

        foundMaxFilesConversionError = true;

        // The rules are built from the constant, so each banner rule is the comment token followed
        // by 100 '=' characters.
        int max = MAX_FILES_C_SHARP;

        string msg = COMMENT + "".PadRight(max, '=') + "\r\n" +
                     COMMENT + MaxFilesVersionMessage + "\r\n\r\n" +
                     COMMENT + Translations.Upgrade() + ":\r\n" +
                     COMMENT + Helper.UpgradeUri + "\r\n" +
                     COMMENT + "".PadRight(max, '=') + "\r\n\r\n";

        // The header is inserted at position 0 and the footer appended, so the caller's existing
        // text stays between the two banners.
        sb.Insert(0, msg);

        string msg2 = "\r\n\r\n" + COMMENT + "".PadRight(max, '=') + "\r\n" +
                      COMMENT + Translations.NotConvertedMessage() + " of " + App.ProductName + ".\r\n\r\n"  +
                      COMMENT + Translations.Upgrade() + ":\r\n" +
                      COMMENT + Helper.UpgradeUri + "\r\n" +
                      COMMENT + "".PadRight(max, '=') + "\r\n";

        sb.Append(msg2);

        return true;
    }

    /// <summary>
    /// Builds the limit sentence from translated parts; ConvertCommonCalls chooses which wording is
    /// used for the file count.
    /// </summary>
    static string MaxFilesVersionMessage
    {
        get
        {
            string msg = "The " + Translations.FreeEdition() + " of " + ProductName + " " + Translations.VersionLimit() + " to " + MAX_FILES.ToString() + " ";

            if (ConvertCommonCalls)
                return msg + Translations.FilesCC() + ".";

            return msg + Translations.Files() + ".";
        }
    }

    /// <summary>
    /// Reports only after FoundMaxFilesConversionError raised the flag: as console text in command
    /// mode, otherwise as a modal MaxFilesForm owned by Cmd.Window when it exists. Clearing the
    /// flag afterwards means each over-limit run is reported once.
    /// </summary>
    public static void ShowMaxLinesRestriction()
    {
        if (foundMaxFilesConversionError)
        {
            if (Cmd.Command)
                Console.WriteLine(MaxFilesVersionMessage);
            else
            {
                using (MaxFilesForm msg = new MaxFilesForm(MaxFilesVersionMessage))
                {
                    if (Cmd.Window != null)
                        msg.ShowDialog(Cmd.Window);
                    else
                        msg.ShowDialog();
                }
            }

            foundMaxFilesConversionError = false;
        }
    }

    /// <summary>
    /// Reading this also acts as a guard: while a conversion runs it posts a wait status and
    /// returns true, so callers can refuse to start another conversion.
    /// </summary>
    public static bool RunningStatus
    {
        get
        {
            if (convertingFiles)
            {
                Cmd.ShowStatus("Code is being converted - please wait ...");
                return true;
            }

            return false;
        }

        set
        {
            convertingFiles = value;
        }
    }

    public static void Quit()
    {
        quitting = true;
    }

    public static bool ShuttingDown
    {
        get
        {
            // Either flag counts: Quit sets quitting and ShutDown sets shuttingDown, but
            // ResetOutput clears only shuttingDown.
            if (shuttingDown  ||  quitting)
                return true;

            return false;
        }
    }

    /// <summary>
    /// The first call stamps the start time. A later call made more than 5 seconds after that stamp
    /// shows the not-responding status. Every call requests cancellation.
    /// </summary>
    public static void ShutDown()
    {
        shuttingDown = true;

        if (!shutDownStartTime.HasValue)
            shutDownStartTime = DateTime.Now;
        else if ((DateTime.Now - shutDownStartTime.Value).TotalSeconds > 5)
            Cmd.ShowStatus("The converter is not responding - use the Task Manager to shut down the converter and contact " + CompanyName);

        CancelConversion();
    }

    /// <summary>
    /// This clears the shutdown state, a cancel request and the errors, but not the quitting flag.
    /// </summary>
    public static void ResetOutput()
    {
        isCancelled = false;
        shuttingDown = false;
        shutDownStartTime = null;
        hasErrors = false;

        moreErrors.Clear();
        moreErrorsMessages.Clear();
    }

    public static string VersionCheck
    {
        get
        {
            return "Current version date: " + releaseDateText;
        }
    }

    public static string GitVersionCheck
    {
        get
        {
            // Fetches only when no real value is cached; a failed fetch is stored as NotAvailable,
            // so the next read tries again.
            if (githubVersionDate.Length == 0  ||  githubVersionDate == NotAvailable)
                githubVersionDate = Helper.GitVersionCheck;

            if (githubVersionDate.Length == 0)
                githubVersionDate = NotAvailable;

            return githubVersionDate;
        }
    }

    public static bool Registered
    {
        get
        {
            return registrationCode.Length > 0  &&  registrationCode != Missing;
        }
    }

    public static string RegistrationCode
    {
        get
        {
            return registrationCode;
        }
    }

    public static string RegistrationName
    {
        get
        {
            return registrationName;
        }
    }

    public static void ForgetRegistration()
    {
        // Records the current code under IDCode, which ValidateRegCode rejects from then on, and
        // sets the flag read by ExpirationIngnored before the stored registration is wiped.
        TorbeLio.Save(Translations.IgnoredExpiration(), true);
        TorbeLio.Save(Translations.IDCode(), registrationCode);
        ClearRegistrationData();
    }

    public static bool ExpirationIngnored
    {
        get
        {
            // Read from TorbeLio on each access, unlike the expirationIgnored field, which
            // LoadRegistrationData fills.
            return TorbeLio.Load(Translations.IgnoredExpiration(), false);
        }
    }

    /// <summary>
    /// Returns memory to the unregistered state, with Missing as the code, and removes the five
    /// keys that SaveRegistrationData writes.
    /// </summary>
    static void ClearRegistrationData()
    {
        registrationCode = Missing;
        registrationName = "";
        registrationTicks = 0;
        manualExtensionTicks = 0;
        expirationIgnored = false;

        TorbeLio.Remove(Translations.RegistrationCode());
        TorbeLio.Remove(Translations.RegistrationName());
        TorbeLio.Remove(Translations.RegistrationTicks());
        TorbeLio.Remove(Translations.ExtensionTicks());
        TorbeLio.Remove(Translations.ManualExtension());
    }

    /// <summary>
    /// Returns true only for a registered, validated, unexpired code whose ignored-expiration flag
    /// is unset. The early returns leave the name and code fields as they were loaded.
    /// </summary>
    public static bool LoadRegistrationData()
    {
        registrationName = TorbeLio.Load(Translations.RegistrationName(), "");
        registrationCode = TorbeLio.Load(Translations.RegistrationCode(), Missing);

        if (!Registered)
            return false;

        if (ExpirationIngnored)
            return false;

        if (!ValidateRegCode(registrationCode, registrationName))
        {
            Cmd.ExitApp(Translations.ErrorInGUINumber1() + " (" + registrationCode + "). " + Translations.ReRegister() + ".");
            ClearRegistrationData();
            return false;
        }

        registrationTicks = TorbeLio.Load(Translations.RegistrationTicks(), (long)0);
        manualExtensionTicks = TorbeLio.Load(Translations.ExtensionTicks(), (long)0);
        expirationIgnored = TorbeLio.Load(Translations.ManualExtension(), false);

        // A zero registration time is taken from an older key. If that key holds a value, it is
        // replaced by the current time and saved when Helper.RegistrationTicks reports a v1 code
        // or no expirations set. The older key is removed in either case.
        if (registrationTicks == 0)
        {
            registrationTicks = TorbeLio.Load("Build Date on Reg Code Entry", 0L);
            if (registrationTicks != 0)
            {
                bool expirationsSet, v1CodeUsed;
                Helper.RegistrationTicks(registrationCode, out expirationsSet, out v1CodeUsed);
                if (v1CodeUsed  ||  !expirationsSet)
                {
                    registrationTicks = DateTime.Now.Ticks;
                    TorbeLio.Save(Translations.RegistrationTicks(), registrationTicks);
                }

                TorbeLio.Remove("Build Date on Reg Code Entry");
            }
        }

        if (IsExpired)
            return false;

        return true;
    }

    /// <summary>
    /// Starts a fresh registration dated now with no extension, both in memory and in TorbeLio,
    /// under the same keys that ClearRegistrationData removes.
    /// </summary>
    public static void SaveRegistrationData(string code, string name)
    {
        registrationCode = code;
        registrationName = name;
        registrationTicks = DateTime.Now.Ticks;
        manualExtensionTicks = 0;
        expirationIgnored = false;

        TorbeLio.Save(Translations.RegistrationCode(), registrationCode);
        TorbeLio.Save(Translations.RegistrationName(), registrationName);
        TorbeLio.Save(Translations.RegistrationTicks(), registrationTicks);
        TorbeLio.Save(Translations.ExtensionTicks(), manualExtensionTicks);
        TorbeLio.Save(Translations.ManualExtension(), expirationIgnored);
    }

    /// <summary>
    /// Fails only when Helper.ExpirationRange gives two positive bounds and ticks parses as an int
    /// outside them, bounds inclusive. Example: bounds 10 and 20 accept 15 and reject 25, while an
    /// unparsable string passes.
    /// </summary>
    static bool ValidateTicks(string code, string ticks)
    {
        int expiration, v1Expiration;
        Helper.ExpirationRange(code, out expiration, out v1Expiration);

        int t;
        if (expiration > 0  &&  v1Expiration > 0  &&  int.TryParse(ticks, out t))
            if (t < expiration  ||  t > v1Expiration)
                return false;

        return true;
    }

    /// <summary>
    /// Empty codes, and a code equal to the one stored under IDCode, fail at once. A code that
    /// Helper.ValidateRegCodes matches is stored under IDCode and returns false. Any other code is
    /// decided by StringProcessor.ValidateRegCode.
    /// </summary>
    static bool ValidateRegCode(string code, string ticks)
    {
        if (code.Length == 0)
            return false;

        if (TorbeLio.Load(Translations.IDCode(), "") == code)
            return false;

        if (Helper.ValidateRegCodes(code, ticks))
        {
            TorbeLio.Save(Translations.IDCode(), code);
            return false;
        }

        return StringProcessor.ValidateRegCode(code);
    }

    /// <summary>
    /// The date is one year plus any extension after a start point. That start is registrationTicks
    /// when expiration is ignored. Otherwise it is the earlier of registrationTicks and a positive
    /// Helper.RegistrationTicks value, or registrationTicks for a v1 code. MinValue means unknown,
    /// and ExpirationDateInfo turns it into an empty string.
    /// </summary>
    public static DateTime ExpirationDate
    {
        get
        {
            if (Registered)
            {
                if (expirationIgnored)
                    return new DateTime(registrationTicks + ExpireTicks);

                long d = Helper.RegistrationTicks(registrationCode, out bool expirationsSet, out bool v1CodeUsed);
                if (d > 0)
                {
                    if (registrationTicks > 0  &&  registrationTicks < d)
                        return new DateTime(registrationTicks + ExpireTicks);

                    return new DateTime(d + ExpireTicks);
                }

                if (v1CodeUsed)
                    return new DateTime(registrationTicks + ExpireTicks);
            }

            return DateTime.MinValue;
        }
    }

    public static string ExpirationDateInfo
    {
        get
        {
            DateTime d = ExpirationDate;
            if (d == DateTime.MinValue)
                return "";

            if (IsExpired)
                return "Your one-year subscription license expired on " + d.ToLongDateString() + ".";

            return "Your one-year subscription license expires on " + d.ToLongDateString() + ".";
        }
    }

    /// <summary>
    /// True only when both the fetched date and releaseDateText parse and the fetched date is
    /// later.
    /// </summary>
    public static bool ValidatesAnnualVersion
    {
        get
        {
            string today = GitVersionCheck;

            if (today.Length > 0  &&  today != NotAvailable)
            {
                string yearChange = releaseDateText;
                if (yearChange.Length > 0  &&  yearChange != NotAvailable  &&  DateTime.TryParse(today, out DateTime d)  &&  DateTime.TryParse(yearChange, out DateTime k) && d > k)
                    return true;
            }

            return false;
        }
    }

    public static bool IsNotRecent
    {
        get
        {
            string today = GitVersionCheck;

            if (today.Length > 0  &&  today != NotAvailable)
            {
                string yearChange = releaseDateText;
                // Needs a gap of more than three days: with release on day 10 at midnight, a
                // fetched date of day 13 at midnight is false and day 14 is true.
                if (yearChange.Length > 0  &&  yearChange != NotAvailable  &&  DateTime.TryParse(today, out DateTime d)  &&  DateTime.TryParse(yearChange, out DateTime k) && d > k.AddDays(3))
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// A year from now measured in ticks, so a span crossing a leap day is 366 days, plus any
    /// manual extension.
    /// </summary>
    static long ExpireTicks
    {
        get
        {
            if (manualExtensionTicks > 0)
                return DateTime.Now.AddYears(1).Ticks - DateTime.Now.Ticks + manualExtensionTicks;

            return DateTime.Now.AddYears(1).Ticks - DateTime.Now.Ticks;
        }
    }

    /// <summary>
    /// Stores a registration dated now with expirationIgnored set, which ExpirationDate counts from
    /// and IsExpiredOnServer skips, then shows a message and cancels the current command on
    /// Cmd.Window.
    /// </summary>
    public static void IgnoreExpiration(string name)
    {
        registrationCode = name;
        registrationName = "";
        registrationTicks = DateTime.Now.Ticks;
        manualExtensionTicks = 0;
        expirationIgnored = true;

        TorbeLio.Save(Translations.RegistrationCode(), registrationCode);
        TorbeLio.Save(Translations.RegistrationName(), registrationName);
        TorbeLio.Save(Translations.RegistrationTicks(), registrationTicks);
        TorbeLio.Save(Translations.ExtensionTicks(), manualExtensionTicks);
        TorbeLio.Save(Translations.ManualExtension(), expirationIgnored);

        Cmd.MessageBox(Translations.ExpirationNotOnServerInfo());
        Cmd.Window.CommandCancel();
    }

    /// <summary>
    /// Only an entry starting with '*' is considered, and only while registered; value must be
    /// non-empty because index 0 is read. The rest, with trailing spaces removed, is matched
    /// against three codes worth 3, 6 or 12 months. Only the first extension is stored.
    /// </summary>
    public static bool ReadManualExtension(string value, out int months)
    {
        months = 0;
        if (value[0] == '*'  &&  Registered)
        {
            value = value.TrimEnd().TrimStart('*');
            if (value == SpecialControlCode1)
                months = 3;
            else if (value == SpecialControlCode2)
                months = 6;
            else if (value == SpecialControlCode3)
                months = 12;

            if (months > 0)
            {
                if (manualExtensionTicks > 0)
                    Cmd.ShowStatus("You have already received an extension.");
                else
                {
                    long adjustment;
                    DateTime exp = ExpirationDate;
                    // An expiry already passed adds the lapsed time, so the months run from now.
                    // Example: expired 10 days ago with 3 months gives 10 days plus three months
                    // of ticks.
                    if (exp < DateTime.Now)
                    {
                        DateTime n = DateTime.Now;
                        adjustment = n.Ticks - exp.Ticks;
                    }
                    else
                        adjustment = 0;

                    DateTime d = DateTime.Now;
                    d = d.AddMonths(months);
                    long q = d.Ticks;
                    d = DateTime.Now;

                    manualExtensionTicks = adjustment + (q - d.Ticks);
                    TorbeLio.Save(Translations.ExtensionTicks(), manualExtensionTicks);

                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Each code puts the letters from NameDigitsAsLetters between a fixed prefix and a fixed
    /// suffix, so the codes depend on the registration name.
    /// </summary>
    static string SpecialControlCode1 { get { return "PDG" + NameDigitsAsLetters + "GE"; } }
    static string SpecialControlCode2 { get { return "YRT" + NameDigitsAsLetters + "SP"; } }
    static string SpecialControlCode3 { get { return "DKR" + NameDigitsAsLetters + "WI"; } }

    /// <summary>
    /// Keeps only the digit characters, mapping 0 to A through 9 to J; a name without digits gives
    /// an empty string.
    /// </summary>
    static string NameDigitsAsLetters
    {
        get
        {
            string result = "";

            for (int i = 0; i < registrationName.Length; i++)
            {
                switch (registrationName[i])
                {
                    case '0':
                        result += "A";
                        break;
                    case '1':
                        result += "B";
                        break;
                    case '2':
                        result += "C";
                        break;
                    case '3':
                        result += "D";
                        break;
                    case '4':
                        result += "E";
                        break;
                    case '5':
                        result += "F";
                        break;
                    case '6':
                        result += "G";
                        break;
                    case '7':
                        result += "H";
                        break;
                    case '8':
                        result += "I";
                        break;
                    case '9':
                        result += "J";
                        break;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// One day in ticks, added as slack to every expiry comparison in IsExpired and
    /// IsExpiredOnServer.
    /// </summary>
    static long gracePeriod
    {
        get
        {
            return DateTime.Now.AddDays(1).Ticks - DateTime.Now.Ticks;
        }
    }

    /// <summary>
    /// Expired when Helper.MinimumPublishDate or this build's release date falls later than the
    /// registration time plus a year, any extension and one day. IsExpiredOnServer can also report
    /// expiry on its own.
    /// </summary>
    public static bool IsExpired
    {
        get
        {
            if (Registered)
            {
                if (registrationTicks > 0)
                {
                    if (Helper.MinimumPublishDate != DateTime.MinValue)
                        if (Helper.MinimumPublishDate.Ticks > registrationTicks + ExpireTicks + gracePeriod)
                            return true;

                    if (releaseDate.Ticks > registrationTicks + ExpireTicks + gracePeriod)
                        return true;
                }

                if (IsExpiredOnServer(registrationCode))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// All three conditions must hold; a set ignored-expiration flag rejects the code even when
    /// both checks pass.
    /// </summary>
    public static bool IsValidRegCode(string regCode, string name)
    {
        return ValidateRegCode(regCode, name)  &&  ValidateTicks(regCode, name)  &&  !ExpirationIngnored;
    }

    /// <summary>
    /// Runs the same date tests as IsExpired, but starting from the Helper.RegistrationTicks value.
    /// When that value is not positive, expirationsSet alone decides.
    /// </summary>
    static bool IsExpiredOnServer(string regCode)
    {
        if (expirationIgnored)
            return false;

        long serverTicks;
        bool expirationsSet, v1CodeUsed;

        serverTicks = Helper.RegistrationTicks(regCode, out expirationsSet, out v1CodeUsed);

        if (serverTicks > 0)
        {
            if (Helper.MinimumPublishDate != DateTime.MinValue)
                if (Helper.MinimumPublishDate.Ticks > serverTicks + ExpireTicks + gracePeriod)
                    return true;

            if (releaseDate.Ticks > serverTicks + ExpireTicks + gracePeriod)
                return true;

            return false;
        }

        if (expirationsSet)
            return true;

        return false;
    }
}
