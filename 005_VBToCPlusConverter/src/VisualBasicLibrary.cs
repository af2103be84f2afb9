/*
 * Rewrites single lines of translated Visual Basic code so that uses of the Microsoft.VisualBasic
 * runtime library either become fully qualified names or are replaced with native expressions for
 * the target language chosen through the App flags (C#, C++, Java or Python). The static
 * constructor fills fixed tables once: library methods, properties and constants as Member
 * records, plus type names, sub-namespaces and four enum dictionaries. The qualification passes
 * put "Microsoft.VisualBasic." in front of unqualified names, and the Convert* passes then look
 * only for those exact qualified spellings, so a line must be qualified before it is converted
 * (ConvertLine does both in that order). Two lookup helpers memoize their answers in caches that
 * last until ClearCaches. Two flags, set by EnableControlChars and EnableFileSystem and cleared by
 * ResetFlags, decide whether unqualified ControlChars and FileIO.FileSystem names are qualified at
 * all.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// All state is static and shared by every caller. The lists and dictionaries are filled by the
/// static constructor and not changed afterwards; only the two caches and the two flags change
/// after that.
/// </summary>
internal static class VisualBasicLibrary
{
    #region Properties

    /// <summary>
    /// Member records for library functions, one per name, each holding its module, the most and
    /// fewest arguments it takes and whether it returns a value; QualifyMethods walks them in the
    /// order they were added.
    /// </summary>
    private static readonly List<Member> methods = new List<Member>();
    /// <summary>
    /// Field-kind Member records for the Constants module; IsVbConstant scans them through
    /// Member.Matches and QualifyConstants qualifies their bare uses.
    /// </summary>
    private static readonly List<Member> constants = new List<Member>();
    /// <summary>
    /// Property-kind Member records from ControlChars, DateAndTime and FileIO.FileSystem;
    /// QualifyProperties rewrites bare uses of these names.
    /// </summary>
    private static readonly List<Member> properties = new List<Member>();

    /// <summary>
    /// Simple type and attribute names that QualifyVbTypes prefixes with "Microsoft.VisualBasic."
    /// when they appear unqualified.
    /// </summary>
    private static readonly List<string> typeNames = new List<string>();
    /// <summary>
    /// Names that QualifySubNamespaces prefixes with "Microsoft.VisualBasic." when they appear
    /// unqualified and followed by a dot.
    /// </summary>
    private static readonly List<string> subNamespaces = new List<string>();

    /// <summary>
    /// Each key maps to itself. The OrdinalIgnoreCase comparer lets a lookup succeed for any casing
    /// while the stored value gives the canonical spelling, so TryGetEnumName("msgboxstyle")
    /// returns "MsgBoxStyle".
    /// </summary>
    private static readonly Dictionary<string, string> vbEnums = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Enums that live in Microsoft.VisualBasic.FileIO; QualifyTypeNames uses this dictionary to
    /// add that longer prefix.
    /// </summary>
    private static readonly Dictionary<string, string> fileIOEnums = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Enums that live in Microsoft.VisualBasic.ApplicationServices.
    /// </summary>
    private static readonly Dictionary<string, string> appServicesEnums = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Enums that live in Microsoft.VisualBasic.Logging.
    /// </summary>
    private static readonly Dictionary<string, string> loggingEnums = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Uses the default, case-sensitive string comparer, so IsTypeConstant accepts only the exact
    /// spellings added by InitializeTypeConstants.
    /// </summary>
    private static readonly HashSet<string> typeConstants = new HashSet<string>();

    /// <summary>
    /// Memo for IsVbConstant, keyed by the exact name passed in. It keeps negative answers as well
    /// as positive ones, and entries stay until ClearCaches runs.
    /// </summary>
    private static readonly Dictionary<string, bool> constantCache = new Dictionary<string, bool>();
    /// <summary>
    /// Memo for ContainsVbEnumReference. Only names that contain a dot ever get an entry here.
    /// </summary>
    private static readonly Dictionary<string, bool> enumCache = new Dictionary<string, bool>();

    /// <summary>
    /// While false, QualifyProperty leaves unqualified ControlChars names such as Tab or Cr alone.
    /// EnableControlChars sets it and ResetFlags clears it.
    /// </summary>
    public static bool ControlCharsEnabled { get; private set; }
    /// <summary>
    /// While false, unqualified FileIO.FileSystem methods and the CurrentDirectory property are
    /// left alone. The legacy "FileSystem" module is not affected, because the checks compare the
    /// module name with "FileIO.FileSystem" exactly.
    /// </summary>
    public static bool FileSystemEnabled { get; private set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Runs once before the first use of any member. The two initializers fill separate
    /// collections, so their order does not matter.
    /// </summary>
    static VisualBasicLibrary()
    {
        InitializeMembers();
        InitializeTypeConstants();
    }

    #endregion

    #region Members

    /// <summary>
    /// Empties both memo dictionaries, so the next IsVbConstant or ContainsVbEnumReference query
    /// for any name computes its answer again.
    /// </summary>
    public static void ClearCaches()
    {
        constantCache.Clear();
        enumCache.Clear();
    }

    /// <summary>
    /// Returns both gates to their starting state, so unqualified ControlChars and
    /// FileIO.FileSystem names stop being qualified until they are enabled again.
    /// </summary>
    public static void ResetFlags()
    {
        ControlCharsEnabled = false;
        FileSystemEnabled = false;
    }

    /// <summary>
    /// Turns on qualification of unqualified ControlChars properties in QualifyProperty.
    /// </summary>
    public static void EnableControlChars()
    {
        ControlCharsEnabled = true;
    }

    /// <summary>
    /// Turns on qualification of unqualified FileIO.FileSystem methods and properties.
    /// </summary>
    public static void EnableFileSystem()
    {
        FileSystemEnabled = true;
    }

    /// <summary>
    /// Reports whether the name is one of the library constants, in bare or dotted form, by a
    /// linear scan of the constants list through Member.Matches. For example "vbCrLf" and
    /// "Constants.vbCrLf" both return true, while "VBCRLF" returns false because Matches compares
    /// ordinally. A null name makes the cache lookup throw ArgumentNullException.
    /// </summary>
    public static bool IsVbConstant(string name)
    {
        bool result;
        // A name seen before is answered from the cache without scanning again.
        if (constantCache.TryGetValue(name, out result))
            return result;

        for (int i = 0; i < constants.Count; i++)
        {
            if (constants[i].Matches(name))
            {
                // Add cannot hit a duplicate key here, because the TryGetValue above has just
                // shown the key is absent.
                constantCache.Add(name, true);
                return true;
            }
        }
        // Misses are cached too, so a later query for an ordinary identifier also skips the scan.
        constantCache.Add(name, false);
        return false;
    }

    /// <summary>
    /// Reports whether a dotted identifier contains a library enum name followed by a dot as a
    /// whole word, as in "x = MsgBoxStyle.OkOnly". A name without a dot returns false at once and
    /// is not cached. A dotted name that fails Identifiers.IsIdentifier is cached as false without
    /// being searched.
    /// </summary>
    public static bool ContainsVbEnumReference(string name)
    {
        // An enum member reference needs a dot, so a name without one is rejected before the cache
        // is touched.
        if (name.IndexOf('.') == -1)
            return false;

        bool result;
        if (enumCache.TryGetValue(name, out result))
            return result;

        // Only text that Identifiers.IsIdentifier accepts is searched; anything else falls through
        // to the negative cache entry below.
        if (Identifiers.IsIdentifier(name))
        {
            foreach (string item in vbEnums.Keys)
            {
                // Searching for the key with a trailing dot means "MsgBoxStyle.Critical" matches
                // through "MsgBoxStyle.", while a plain "MsgBoxStyle" with no member does not. The
                // four dictionaries are tried in a fixed order, and the first hit ends the search.
                if (CodeText.IndexOfWord(name, item + ".", 0, false, false) > -1)
                {
                    enumCache.Add(name, true);
                    return true;
                }
            }

            foreach (string item in fileIOEnums.Keys)
            {
                if (CodeText.IndexOfWord(name, item + ".", 0, false, false) > -1)
                {
                    enumCache.Add(name, true);
                    return true;
                }
            }

            foreach (string item in appServicesEnums.Keys)
            {
                if (CodeText.IndexOfWord(name, item + ".", 0, false, false) > -1)
                {
                    enumCache.Add(name, true);
                    return true;
                }
            }

            foreach (string item in loggingEnums.Keys)
            {
                if (CodeText.IndexOfWord(name, item + ".", 0, false, false) > -1)
                {
                    enumCache.Add(name, true);
                    return true;
                }
            }
        }

        enumCache.Add(name, false);
        return false;
    }

    /// <summary>
    /// Adds every type-code constant in three spellings (bare, "Constants."-prefixed and fully
    /// qualified), because IsTypeConstant checks for exact membership. For example
    /// "VisualBasic.Constants.vbArray" is not one of the spellings and is rejected.
    /// </summary>
    private static void InitializeTypeConstants()
    {
        typeConstants.Add("vbArray");
        typeConstants.Add("Constants.vbArray");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbArray");

        typeConstants.Add("vbBoolean");
        typeConstants.Add("Constants.vbBoolean");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbBoolean");

        typeConstants.Add("vbByte");
        typeConstants.Add("Constants.vbByte");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbByte");

        typeConstants.Add("vbCurrency");
        typeConstants.Add("Constants.vbCurrency");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbCurrency");

        typeConstants.Add("vbDate");
        typeConstants.Add("Constants.vbDate");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbDate");

        typeConstants.Add("vbDecimal");
        typeConstants.Add("Constants.vbDecimal");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbDecimal");

        typeConstants.Add("vbDouble");
        typeConstants.Add("Constants.vbDouble");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbDouble");

        typeConstants.Add("vbEmpty");
        typeConstants.Add("Constants.vbEmpty");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbEmpty");

        typeConstants.Add("vbInteger");
        typeConstants.Add("Constants.vbInteger");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbInteger");

        typeConstants.Add("vbLong");
        typeConstants.Add("Constants.vbLong");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbLong");

        typeConstants.Add("vbNull");
        typeConstants.Add("Constants.vbNull");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbNull");

        typeConstants.Add("vbObject");
        typeConstants.Add("Constants.vbObject");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbObject");

        typeConstants.Add("vbSingle");
        typeConstants.Add("Constants.vbSingle");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbSingle");

        typeConstants.Add("vbString");
        typeConstants.Add("Constants.vbString");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbString");

        typeConstants.Add("vbUserDefinedType");
        typeConstants.Add("Constants.vbUserDefinedType");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbUserDefinedType");

        typeConstants.Add("vbVariant");
        typeConstants.Add("Constants.vbVariant");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbVariant");

        typeConstants.Add("vbHiragana");
        typeConstants.Add("Constants.vbHiragana");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbHiragana");

        typeConstants.Add("vbKatakana");
        typeConstants.Add("Constants.vbKatakana");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbKatakana");

        typeConstants.Add("vbLinguisticCasing");
        typeConstants.Add("Constants.vbLinguisticCasing");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbLinguisticCasing");

        typeConstants.Add("vbLowerCase");
        typeConstants.Add("Constants.vbLowerCase");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbLowerCase");

        typeConstants.Add("vbNarrow");
        typeConstants.Add("Constants.vbNarrow");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbNarrow");

        typeConstants.Add("vbProperCase");
        typeConstants.Add("Constants.vbProperCase");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbProperCase");

        typeConstants.Add("vbSimplifiedChinese");
        typeConstants.Add("Constants.vbSimplifiedChinese");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbSimplifiedChinese");

        typeConstants.Add("vbTraditionalChinese");
        typeConstants.Add("Constants.vbTraditionalChinese");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbTraditionalChinese");

        typeConstants.Add("vbUpperCase");
        typeConstants.Add("Constants.vbUpperCase");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbUpperCase");

        typeConstants.Add("vbWide");
        typeConstants.Add("Constants.vbWide");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbWide");

        typeConstants.Add("vbArchive");
        typeConstants.Add("Constants.vbArchive");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbArchive");

        typeConstants.Add("vbDirectory");
        typeConstants.Add("Constants.vbDirectory");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbDirectory");

        typeConstants.Add("vbHidden");
        typeConstants.Add("Constants.vbHidden");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbHidden");

        typeConstants.Add("vbNormal");
        typeConstants.Add("Constants.vbNormal");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbNormal");

        typeConstants.Add("vbReadOnly");
        typeConstants.Add("Constants.vbReadOnly");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbReadOnly");

        typeConstants.Add("vbSystem");
        typeConstants.Add("Constants.vbSystem");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbSystem");

        typeConstants.Add("vbVolume");
        typeConstants.Add("Constants.vbVolume");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbVolume");

        typeConstants.Add("vbBinaryCompare");
        typeConstants.Add("Constants.vbBinaryCompare");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbBinaryCompare");

        typeConstants.Add("vbTextCompare");
        typeConstants.Add("Constants.vbTextCompare");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbTextCompare");

        typeConstants.Add("vbFalse");
        typeConstants.Add("Constants.vbFalse");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbFalse");

        typeConstants.Add("vbTrue");
        typeConstants.Add("Constants.vbTrue");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbTrue");

        typeConstants.Add("vbUseDefault");
        typeConstants.Add("Constants.vbUseDefault");
        typeConstants.Add("Microsoft.VisualBasic.Constants.vbUseDefault");
    }

    /// <summary>
    /// Exact, case-sensitive set lookup. A spelling not added above, such as "Constants.VBARRAY",
    /// returns false.
    /// </summary>
    public static bool IsTypeConstant(string name)
    {
        return typeConstants.Contains(name);
    }

    /// <summary>
    /// Resolves a name to an enum's canonical spelling. A dotted name starting with
    /// "Microsoft.VisualBasic." (any casing) is compared with the fully qualified form of each
    /// enum. Any other name is looked up as a bare key. For example
    /// "Microsoft.VisualBasic.FileIO.SearchOption" fails the vbEnums loop, enters the FileIO branch
    /// and yields "SearchOption". "FileIO.SearchOption" takes the bare-key path and fails, because
    /// the keys hold no dots.
    /// </summary>
    public static bool TryGetEnumName(string name, out string enumName)
    {
        // Checking for a dot first is cheap; the case-insensitive prefix test runs only on text
        // that could hold a qualified name.
        if (name.IndexOf('.') > -1 && TextSearch.StartsWithIgnoreCase(name, "Microsoft.VisualBasic."))
        {
            // Top-level enums are checked for every prefixed name before the sub-namespace
            // branches, so "Microsoft.VisualBasic.OpenMode" resolves here.
            foreach (string item in vbEnums.Keys)
            {
                if (CodeText.EqualsIgnoreCase("Microsoft.VisualBasic." + item, name))
                {
                    enumName = item;
                    return true;
                }
            }
            // Only one sub-namespace branch is tried, chosen by prefix. The enum is returned under
            // its short key, without its namespace.
            if (TextSearch.StartsWithIgnoreCase(name, "Microsoft.VisualBasic.FileIO."))
            {
                foreach (string item in fileIOEnums.Keys)
                {
                    if (CodeText.EqualsIgnoreCase("Microsoft.VisualBasic.FileIO." + item, name))
                    {
                        enumName = item;
                        return true;
                    }
                }
            }
            else if (TextSearch.StartsWithIgnoreCase(name, "Microsoft.VisualBasic.ApplicationServices."))
            {
                foreach (string item in appServicesEnums.Keys)
                {
                    if (CodeText.EqualsIgnoreCase("Microsoft.VisualBasic.ApplicationServices." + item, name))
                    {
                        enumName = item;
                        return true;
                    }
                }
            }
            else if (TextSearch.StartsWithIgnoreCase(name, "Microsoft.VisualBasic.Logging."))
            {
                foreach (string item in loggingEnums.Keys)
                {
                    if (CodeText.EqualsIgnoreCase("Microsoft.VisualBasic.Logging." + item, name))
                    {
                        enumName = item;
                        return true;
                    }
                }
            }
        }
        else
        {
            // Bare lookup through the case-insensitive dictionaries. On a hit, enumName receives
            // the stored canonical casing; on a miss it is set by TryGetValue and then overwritten
            // with "" below.
            if (vbEnums.TryGetValue(name, out enumName))
                return true;
            if (fileIOEnums.TryGetValue(name, out enumName))
                return true;
            if (appServicesEnums.TryGetValue(name, out enumName))
                return true;
            if (loggingEnums.TryGetValue(name, out enumName))
                return true;
        }
        // Every path that finds nothing ends here with an empty name.
        enumName = "";
        return false;
    }

    /// <summary>
    /// Each Member call lists name, module, most arguments, fewest arguments, whether a value is
    /// returned and whether it is a property; "Replace", for example, accepts 3 to 6 arguments. The
    /// two-argument form creates constants. A member with a nonzero maximum is only looked for on
    /// lines containing '(' (see QualifyMethod).
    /// </summary>
    private static void InitializeMembers()
    {
        // Strings module functions. These are the names that ConvertStrings later turns into .NET
        // string members once they carry the "Microsoft.VisualBasic.Strings." prefix.
        methods.Add(new Member("Asc", "Strings", 1, 1, true, false));
        methods.Add(new Member("AscW", "Strings", 1, 1, true, false));
        methods.Add(new Member("Chr", "Strings", 1, 1, true, false));
        methods.Add(new Member("ChrW", "Strings", 1, 1, true, false));
        methods.Add(new Member("Filter", "Strings", 5, 2, true, false));
        methods.Add(new Member("Format", "Strings", 2, 1, true, false));
        methods.Add(new Member("FormatCurrency", "Strings", 5, 1, true, false));
        methods.Add(new Member("FormatDateTime", "Strings", 2, 1, true, false));
        methods.Add(new Member("FormatNumber", "Strings", 5, 1, true, false));
        methods.Add(new Member("FormatPercent", "Strings", 5, 1, true, false));
        methods.Add(new Member("GetChar", "Strings", 2, 2, true, false));
        methods.Add(new Member("InStr", "Strings", 4, 2, true, false));
        methods.Add(new Member("InStrRev", "Strings", 4, 2, true, false));
        methods.Add(new Member("Join", "Strings", 2, 1, true, false));
        methods.Add(new Member("LCase", "Strings", 1, 1, true, false));
        methods.Add(new Member("Left", "Strings", 2, 2, true, false));
        methods.Add(new Member("Len", "Strings", 1, 1, true, false));
        methods.Add(new Member("LSet", "Strings", 2, 2, true, false));
        methods.Add(new Member("LTrim", "Strings", 1, 1, true, false));
        methods.Add(new Member("Mid", "Strings", 3, 2, true, false));
        methods.Add(new Member("Replace", "Strings", 6, 3, true, false));
        methods.Add(new Member("Right", "Strings", 2, 2, true, false));
        methods.Add(new Member("RSet", "Strings", 2, 2, true, false));
        methods.Add(new Member("RTrim", "Strings", 1, 1, true, false));
        methods.Add(new Member("Space", "Strings", 1, 1, true, false));
        methods.Add(new Member("Split", "Strings", 4, 1, true, false));
        methods.Add(new Member("StrComp", "Strings", 3, 2, true, false));
        methods.Add(new Member("StrConv", "Strings", 3, 2, true, false));
        methods.Add(new Member("StrDup", "Strings", 2, 2, true, false));
        methods.Add(new Member("StrReverse", "Strings", 1, 1, true, false));
        methods.Add(new Member("Trim", "Strings", 1, 1, true, false));
        methods.Add(new Member("UCase", "Strings", 1, 1, true, false));
        // Interaction module. Choose, like FileClose, Print, PrintLine, Write and WriteLine
        // further down, is given a maximum of 10 arguments.
        methods.Add(new Member("AppActivate", "Interaction", 1, 1, false, false));
        methods.Add(new Member("Beep", "Interaction", 0, 0, false, false));
        methods.Add(new Member("DeleteSetting", "Interaction", 3, 1, false, false));
        methods.Add(new Member("SaveSetting", "Interaction", 4, 4, false, false));
        methods.Add(new Member("CallByName", "Interaction", 4, 3, true, false));
        methods.Add(new Member("Choose", "Interaction", 10, 2, true, false));
        methods.Add(new Member("Command", "Interaction", 0, 0, true, false));
        methods.Add(new Member("CreateObject", "Interaction", 2, 1, true, false));
        methods.Add(new Member("Environ", "Interaction", 1, 1, true, false));
        methods.Add(new Member("GetAllSettings", "Interaction", 2, 2, true, false));
        methods.Add(new Member("GetObject", "Interaction", 2, 0, true, false));
        methods.Add(new Member("GetSetting", "Interaction", 4, 3, true, false));
        methods.Add(new Member("IIf", "Interaction", 3, 3, true, false));
        methods.Add(new Member("InputBox", "Interaction", 5, 1, true, false));
        methods.Add(new Member("MsgBox", "Interaction", 3, 1, true, false));
        methods.Add(new Member("Partition", "Interaction", 4, 4, true, false));
        methods.Add(new Member("Shell", "Interaction", 4, 1, true, false));
        // Err takes no arguments, so QualifyMethod qualifies it even on lines without '(' and
        // appends "()"; for example "Err.Number" becomes
        // "Microsoft.VisualBasic.Information.Err().Number", which CheckErrUsage then detects.
        methods.Add(new Member("Err", "Information", 0, 0, true, false));
        methods.Add(new Member("IsArray", "Information", 1, 1, true, false));
        methods.Add(new Member("IsDate", "Information", 1, 1, true, false));
        methods.Add(new Member("IsError", "Information", 1, 1, true, false));
        methods.Add(new Member("IsNumeric", "Information", 1, 1, true, false));
        methods.Add(new Member("IsReference", "Information", 1, 1, true, false));
        methods.Add(new Member("QBColor", "Information", 1, 1, true, false));
        methods.Add(new Member("RGB", "Information", 3, 3, true, false));
        methods.Add(new Member("SystemTypeName", "Information", 1, 1, true, false));
        methods.Add(new Member("TypeName", "Information", 1, 1, true, false));
        methods.Add(new Member("VarType", "Information", 1, 1, true, false));
        methods.Add(new Member("VbTypeName", "Information", 1, 1, true, false));
        methods.Add(new Member("UBound", "Information", 2, 1, true, false));
        methods.Add(new Member("LBound", "Information", 2, 1, true, false));
        methods.Add(new Member("IsNothing", "Information", 1, 1, true, false));
        methods.Add(new Member("IsDBNull", "Information", 1, 1, true, false));
        // Financial module functions are only qualified; no Convert* pass in this class rewrites
        // them further.
        methods.Add(new Member("DDB", "Financial", 5, 4, true, false));
        methods.Add(new Member("FV", "Financial", 5, 3, true, false));
        methods.Add(new Member("IPmt", "Financial", 6, 4, true, false));
        methods.Add(new Member("IRR", "Financial", 2, 1, true, false));
        methods.Add(new Member("MIRR", "Financial", 3, 3, true, false));
        methods.Add(new Member("NPer", "Financial", 5, 3, true, false));
        methods.Add(new Member("NPV", "Financial", 2, 2, true, false));
        methods.Add(new Member("Pmt", "Financial", 5, 3, true, false));
        methods.Add(new Member("PPmt", "Financial", 6, 4, true, false));
        methods.Add(new Member("PV", "Financial", 5, 3, true, false));
        methods.Add(new Member("Rate", "Financial", 6, 3, true, false));
        methods.Add(new Member("SLN", "Financial", 3, 3, true, false));
        methods.Add(new Member("SYD", "Financial", 4, 4, true, false));
        // FileIO.FileSystem methods, qualified only when their unqualified use is allowed by
        // FileSystemEnabled.
        methods.Add(new Member("CreateDirectory", "FileIO.FileSystem", 1, 1, false, false));
        methods.Add(new Member("DirectoryExists", "FileIO.FileSystem", 1, 1, true, false));
        methods.Add(new Member("FileExists", "FileIO.FileSystem", 1, 1, true, false));
        methods.Add(new Member("CopyFile", "FileIO.FileSystem", 4, 2, false, false));
        methods.Add(new Member("DeleteDirectory", "FileIO.FileSystem", 4, 2, false, false));
        methods.Add(new Member("DeleteFile", "FileIO.FileSystem", 4, 1, false, false));
        methods.Add(new Member("GetDirectoryInfo", "FileIO.FileSystem", 1, 1, true, false));
        methods.Add(new Member("GetDriveInfo", "FileIO.FileSystem", 1, 1, true, false));
        methods.Add(new Member("GetFileInfo", "FileIO.FileSystem", 1, 1, true, false));
        methods.Add(new Member("GetName", "FileIO.FileSystem", 1, 1, true, false));
        methods.Add(new Member("GetParentPath", "FileIO.FileSystem", 1, 1, true, false));
        methods.Add(new Member("MoveDirectory", "FileIO.FileSystem", 4, 2, false, false));
        methods.Add(new Member("MoveFile", "FileIO.FileSystem", 4, 2, false, false));
        // CurrentDirectory sits among the methods here but goes into the properties list, so
        // QualifyProperty handles it (with the same FileSystemEnabled gate).
        properties.Add(new Member("CurrentDirectory", "FileIO.FileSystem", 0, 0, false, true));
        // Legacy FileSystem module. Its module name differs from "FileIO.FileSystem", so these
        // names are qualified regardless of FileSystemEnabled.
        methods.Add(new Member("ChDir", "FileSystem", 1, 1, false, false));
        methods.Add(new Member("ChDrive", "FileSystem", 1, 1, false, false));
        methods.Add(new Member("CurDir", "FileSystem", 1, 0, true, false));
        methods.Add(new Member("Dir", "FileSystem", 2, 0, true, false));
        methods.Add(new Member("EOF", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("FileAttr", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("FileClose", "FileSystem", 10, 0, false, false));
        methods.Add(new Member("FileCopy", "FileSystem", 2, 2, false, false));
        methods.Add(new Member("FileDateTime", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("FileGet", "FileSystem", 3, 2, false, false));
        methods.Add(new Member("FileGetObject", "FileSystem", 3, 2, false, false));
        methods.Add(new Member("FileLen", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("FileOpen", "FileSystem", 6, 3, false, false));
        methods.Add(new Member("FilePut", "FileSystem", 3, 2, false, false));
        methods.Add(new Member("FilePutObject", "FileSystem", 3, 2, false, false));
        methods.Add(new Member("FileWidth", "FileSystem", 2, 2, false, false));
        methods.Add(new Member("FreeFile", "FileSystem", 0, 0, true, false));
        methods.Add(new Member("GetAttr", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("InputString", "FileSystem", 2, 2, true, false));
        methods.Add(new Member("LineInput", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("Loc", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("LOF", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("Input", "FileSystem", 2, 2, false, false));
        methods.Add(new Member("Kill", "FileSystem", 1, 1, false, false));
        methods.Add(new Member("MkDir", "FileSystem", 1, 1, false, false));
        methods.Add(new Member("Print", "FileSystem", 10, 1, false, false));
        methods.Add(new Member("PrintLine", "FileSystem", 10, 1, false, false));
        methods.Add(new Member("Rename", "FileSystem", 2, 2, false, false));
        methods.Add(new Member("Reset", "FileSystem", 0, 0, false, false));
        methods.Add(new Member("RmDir", "FileSystem", 1, 1, false, false));
        methods.Add(new Member("Seek", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("SetAttr", "FileSystem", 2, 2, false, false));
        methods.Add(new Member("SPC", "FileSystem", 1, 1, true, false));
        methods.Add(new Member("TAB", "FileSystem", 1, 0, true, false));
        methods.Add(new Member("Unlock", "FileSystem", 3, 1, false, false));
        methods.Add(new Member("Write", "FileSystem", 10, 1, false, false));
        methods.Add(new Member("WriteLine", "FileSystem", 10, 1, false, false));
        // DateAndTime functions. Several of them are converted later by ConvertDateAndTime.
        methods.Add(new Member("DateAdd", "DateAndTime", 3, 3, true, false));
        methods.Add(new Member("DateDiff", "DateAndTime", 5, 3, true, false));
        methods.Add(new Member("DatePart", "DateAndTime", 4, 2, true, false));
        methods.Add(new Member("DateSerial", "DateAndTime", 3, 3, true, false));
        methods.Add(new Member("DateValue", "DateAndTime", 1, 1, true, false));
        methods.Add(new Member("Day", "DateAndTime", 1, 1, true, false));
        methods.Add(new Member("Hour", "DateAndTime", 1, 1, true, false));
        methods.Add(new Member("Minute", "DateAndTime", 1, 1, true, false));
        methods.Add(new Member("Month", "DateAndTime", 1, 1, true, false));
        methods.Add(new Member("MonthName", "DateAndTime", 2, 1, true, false));
        methods.Add(new Member("Second", "DateAndTime", 1, 1, true, false));
        methods.Add(new Member("TimeSerial", "DateAndTime", 3, 3, true, false));
        methods.Add(new Member("TimeValue", "DateAndTime", 1, 1, true, false));
        methods.Add(new Member("Weekday", "DateAndTime", 2, 1, true, false));
        methods.Add(new Member("WeekdayName", "DateAndTime", 3, 1, true, false));
        methods.Add(new Member("Year", "DateAndTime", 1, 1, true, false));
        // Conversion module functions, handled later by ConvertConversion.
        methods.Add(new Member("ErrorToString", "Conversion", 1, 0, true, false));
        methods.Add(new Member("Val", "Conversion", 1, 1, true, false));
        methods.Add(new Member("Hex", "Conversion", 1, 1, true, false));
        methods.Add(new Member("Oct", "Conversion", 1, 1, true, false));
        methods.Add(new Member("Str", "Conversion", 1, 1, true, false));
        // Int is the only entry that passes the seventh argument as true, so QualifyMethod passes
        // matchCase to its word search for Int alone.
        methods.Add(new Member("Int", "Conversion", 1, 1, true, false, true));
        methods.Add(new Member("Fix", "Conversion", 1, 1, true, false));
        methods.Add(new Member("CTypeDynamic", "Conversion", 2, 1, true, false));
        // VBMath functions are only qualified here.
        methods.Add(new Member("Randomize", "VBMath", 1, 0, false, false));
        methods.Add(new Member("Rnd", "VBMath", 1, 0, true, false));
        // ControlChars properties. They are qualified only while ControlCharsEnabled is set, and
        // ConvertControlCharacters turns their qualified names into escape literals.
        properties.Add(new Member("Tab", "ControlChars", 0, 0, false, true));
        properties.Add(new Member("VerticalTab", "ControlChars", 0, 0, false, true));
        properties.Add(new Member("FormFeed", "ControlChars", 0, 0, false, true));
        properties.Add(new Member("Back", "ControlChars", 0, 0, false, true));
        properties.Add(new Member("NullChar", "ControlChars", 0, 0, false, true));
        properties.Add(new Member("Cr", "ControlChars", 0, 0, false, true));
        properties.Add(new Member("Lf", "ControlChars", 0, 0, false, true));
        properties.Add(new Member("Quote", "ControlChars", 0, 0, false, true));
        properties.Add(new Member("NewLine", "ControlChars", 0, 0, false, true));
        properties.Add(new Member("CrLf", "ControlChars", 0, 0, false, true));
        // DateAndTime properties. Now and Today are rewritten by ConvertDateAndTime to the
        // matching System.DateTime members.
        properties.Add(new Member("DateString", "DateAndTime", 0, 0, false, true));
        properties.Add(new Member("Now", "DateAndTime", 0, 0, false, true));
        properties.Add(new Member("TimeOfDay", "DateAndTime", 0, 0, false, true));
        properties.Add(new Member("TimeString", "DateAndTime", 0, 0, false, true));
        properties.Add(new Member("Today", "DateAndTime", 0, 0, false, true));
        // Constants are created with the two-argument constructor, which gives them the Fields
        // kind that Member.Matches requires and no signature.
        constants.Add(new Member("vbAbort", "Constants"));
        constants.Add(new Member("vbAbortRetryIgnore", "Constants"));
        constants.Add(new Member("vbApplicationModal", "Constants"));
        constants.Add(new Member("vbArchive", "Constants"));
        constants.Add(new Member("vbArray", "Constants"));
        constants.Add(new Member("vbBinaryCompare", "Constants"));
        constants.Add(new Member("vbBoolean", "Constants"));
        constants.Add(new Member("vbByte", "Constants"));
        constants.Add(new Member("vbCancel", "Constants"));
        constants.Add(new Member("vbCritical", "Constants"));
        constants.Add(new Member("vbCurrency", "Constants"));
        constants.Add(new Member("vbDate", "Constants"));
        constants.Add(new Member("vbDecimal", "Constants"));
        constants.Add(new Member("vbDefaultButton1", "Constants"));
        constants.Add(new Member("vbDefaultButton2", "Constants"));
        constants.Add(new Member("vbDefaultButton3", "Constants"));
        constants.Add(new Member("vbDirectory", "Constants"));
        constants.Add(new Member("vbDouble", "Constants"));
        constants.Add(new Member("vbEmpty", "Constants"));
        constants.Add(new Member("vbExclamation", "Constants"));
        constants.Add(new Member("vbFalse", "Constants"));
        constants.Add(new Member("vbFirstFourDays", "Constants"));
        constants.Add(new Member("vbFirstFullWeek", "Constants"));
        constants.Add(new Member("vbFirstJan1", "Constants"));
        constants.Add(new Member("vbFriday", "Constants"));
        constants.Add(new Member("vbGeneralDate", "Constants"));
        constants.Add(new Member("vbGet", "Constants"));
        constants.Add(new Member("vbHidden", "Constants"));
        constants.Add(new Member("vbHide", "Constants"));
        constants.Add(new Member("vbHiragana", "Constants"));
        constants.Add(new Member("vbIgnore", "Constants"));
        constants.Add(new Member("vbInformation", "Constants"));
        constants.Add(new Member("vbInteger", "Constants"));
        constants.Add(new Member("vbKatakana", "Constants"));
        constants.Add(new Member("vbLet", "Constants"));
        constants.Add(new Member("vbLinguisticCasing", "Constants"));
        constants.Add(new Member("vbLong", "Constants"));
        constants.Add(new Member("vbLongDate", "Constants"));
        constants.Add(new Member("vbLongTime", "Constants"));
        constants.Add(new Member("vbLowerCase", "Constants"));
        constants.Add(new Member("vbMaximizedFocus", "Constants"));
        constants.Add(new Member("vbMethod", "Constants"));
        constants.Add(new Member("vbMinimizedFocus", "Constants"));
        constants.Add(new Member("vbMinimizedNoFocus", "Constants"));
        constants.Add(new Member("vbMonday", "Constants"));
        constants.Add(new Member("vbMsgBoxHelp", "Constants"));
        constants.Add(new Member("vbMsgBoxRight", "Constants"));
        constants.Add(new Member("vbMsgBoxRtlReading", "Constants"));
        constants.Add(new Member("vbMsgBoxSetForeground", "Constants"));
        constants.Add(new Member("vbNarrow", "Constants"));
        constants.Add(new Member("vbNo", "Constants"));
        constants.Add(new Member("vbNormal", "Constants"));
        constants.Add(new Member("vbNormalFocus", "Constants"));
        constants.Add(new Member("vbNormalNoFocus", "Constants"));
        constants.Add(new Member("vbNull", "Constants"));
        constants.Add(new Member("vbNullString", "Constants"));
        constants.Add(new Member("vbObject", "Constants"));
        constants.Add(new Member("vbObjectError", "Constants"));
        constants.Add(new Member("vbOK", "Constants"));
        constants.Add(new Member("vbOKCancel", "Constants"));
        constants.Add(new Member("vbOKOnly", "Constants"));
        constants.Add(new Member("vbProperCase", "Constants"));
        constants.Add(new Member("vbQuestion", "Constants"));
        constants.Add(new Member("vbReadOnly", "Constants"));
        constants.Add(new Member("vbRetry", "Constants"));
        constants.Add(new Member("vbRetryCancel", "Constants"));
        constants.Add(new Member("vbSaturday", "Constants"));
        constants.Add(new Member("vbSet", "Constants"));
        constants.Add(new Member("vbShortDate", "Constants"));
        constants.Add(new Member("vbShortTime", "Constants"));
        constants.Add(new Member("vbSimplifiedChinese", "Constants"));
        constants.Add(new Member("vbSingle", "Constants"));
        constants.Add(new Member("vbString", "Constants"));
        constants.Add(new Member("vbSunday", "Constants"));
        constants.Add(new Member("vbSystem", "Constants"));
        constants.Add(new Member("vbSystemModal", "Constants"));
        constants.Add(new Member("vbTextCompare", "Constants"));
        constants.Add(new Member("vbThursday", "Constants"));
        constants.Add(new Member("vbTraditionalChinese", "Constants"));
        constants.Add(new Member("vbTrue", "Constants"));
        constants.Add(new Member("vbTuesday", "Constants"));
        constants.Add(new Member("vbUpperCase", "Constants"));
        constants.Add(new Member("vbUseDefault", "Constants"));
        constants.Add(new Member("vbUserDefinedType", "Constants"));
        constants.Add(new Member("vbUseSystem", "Constants"));
        constants.Add(new Member("vbUseSystemDayOfWeek", "Constants"));
        constants.Add(new Member("vbVariant", "Constants"));
        constants.Add(new Member("vbVolume", "Constants"));
        constants.Add(new Member("vbWednesday", "Constants"));
        constants.Add(new Member("vbWide", "Constants"));
        constants.Add(new Member("vbYes", "Constants"));
        constants.Add(new Member("vbYesNo", "Constants"));
        constants.Add(new Member("vbYesNoCancel", "Constants"));
        // The character constants at the end of the list are also the ones
        // ConvertControlCharacters replaces with string literals once qualified.
        constants.Add(new Member("vbTab", "Constants"));
        constants.Add(new Member("vbVerticalTab", "Constants"));
        constants.Add(new Member("vbFormFeed", "Constants"));
        constants.Add(new Member("vbBack", "Constants"));
        constants.Add(new Member("vbNullChar", "Constants"));
        constants.Add(new Member("vbCr", "Constants"));
        constants.Add(new Member("vbLf", "Constants"));
        constants.Add(new Member("vbNewLine", "Constants"));
        constants.Add(new Member("vbCrLf", "Constants"));
        // Sub-namespaces that QualifySubNamespaces prefixes when written without qualification.
        subNamespaces.Add("Devices");
        subNamespaces.Add("ApplicationServices");
        subNamespaces.Add("FileIO");
        subNamespaces.Add("Logging");
        // Library type names, each attribute listed both with and without its "Attribute" suffix,
        // because QualifyVbTypes matches whole words only.
        typeNames.Add("ComClass");
        typeNames.Add("ComClassAttribute");
        typeNames.Add("ErrObject");
        typeNames.Add("HideModuleName");
        typeNames.Add("HideModuleNameAttribute");
        typeNames.Add("MyGroupCollection");
        typeNames.Add("MyGroupCollectionAttribute");
        typeNames.Add("VBFixedArray");
        typeNames.Add("VBFixedArrayAttribute");
        typeNames.Add("VBFixedString");
        typeNames.Add("VBFixedStringAttribute");
        // Top-level enums; keys and values are identical, and the value only supplies canonical
        // casing.
        vbEnums.Add("AppWinStyle", "AppWinStyle");
        vbEnums.Add("AudioPlayMode", "AudioPlayMode");
        vbEnums.Add("CallType", "CallType");
        vbEnums.Add("CompareMethod", "CompareMethod");
        vbEnums.Add("DateFormat", "DateFormat");
        vbEnums.Add("DateInterval", "DateInterval");
        vbEnums.Add("DueDate", "DueDate");
        vbEnums.Add("FileAttribute", "FileAttribute");
        vbEnums.Add("FirstDayOfWeek", "FirstDayOfWeek");
        vbEnums.Add("FirstWeekOfYear", "FirstWeekOfYear");
        vbEnums.Add("MsgBoxResult", "MsgBoxResult");
        vbEnums.Add("MsgBoxStyle", "MsgBoxStyle");
        vbEnums.Add("OpenAccess", "OpenAccess");
        vbEnums.Add("OpenMode", "OpenMode");
        vbEnums.Add("OpenShare", "OpenShare");
        vbEnums.Add("TriState", "TriState");
        vbEnums.Add("VariantType", "VariantType");
        vbEnums.Add("VbStrConv", "VbStrConv");
        // Enums from the FileIO sub-namespace.
        fileIOEnums.Add("UICancelOption", "UICancelOption");
        fileIOEnums.Add("RecycleOption", "RecycleOption");
        fileIOEnums.Add("UIOption", "UIOption");
        fileIOEnums.Add("SearchOption", "SearchOption");
        fileIOEnums.Add("FieldType", "FieldType");
        fileIOEnums.Add("DeleteDirectoryOption", "DeleteDirectoryOption");
        // Enums from the ApplicationServices sub-namespace.
        appServicesEnums.Add("AuthenticationMode", "AuthenticationMode");
        appServicesEnums.Add("BuiltInRole", "BuiltInRole");
        appServicesEnums.Add("ShutdownMode", "ShutdownMode");
        // Enums from the Logging sub-namespace.
        loggingEnums.Add("DiskSpaceExhaustedOption", "DiskSpaceExhaustedOption");
        loggingEnums.Add("LogFileCreationScheduleOption", "LogFileCreationScheduleOption");
        loggingEnums.Add("LogFileLocation", "LogFileLocation");
    }

    /// <summary>
    /// Rewrites calls to "Microsoft.VisualBasic.&lt;module&gt;.&lt;function&gt;(arg)" as member
    /// access on the argument. A simple argument of the expected type gives "arg.member". A
    /// compound one of that type gives "(arg).member". Otherwise a nonempty conversion gives
    /// "conv(arg).member"; with no conversion the result is "(arg).member". A compound argument
    /// gets a real type only when expectedType is String; otherwise it counts as None. For example
    /// Year(d) with d inferred as Date becomes "d.Year", while Year(a + b) becomes
    /// "System.Convert.ToDateTime(a + b).Year". Returns whether any call was rewritten.
    /// </summary>
    private static bool ConvertToMemberAccess(ref string line, string functionName, string moduleName, string memberAccess, DataType expectedType, string conversion, bool matchCase = false)
    {
        // Cheap rejections: a qualified call needs both '(' and '.'.
        if (line.IndexOf('(') == -1)
            return false;
        if (line.IndexOf('.') == -1)
            return false;
        string qualifiedName = "Microsoft.VisualBasic." + moduleName + "." + functionName;
        // A line shorter than the qualified name cannot contain it.
        if (line.Length < qualifiedName.Length)
            return false;
        bool changed = false;
        int pos = line.Length;
        // Scans from the end of the line toward the start: each search begins just before the
        // previous match, so rewriting a call never shifts the positions still to be searched. The
        // pos > 0 test ends the loop once a match at index 0 has been handled.
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, qualifiedName, pos - 1, false)) > -1)
        {
            // Cancellation abandons the rest of the line at once and returns false.
            if (App.Cancelled)
                return false;
            // Only call forms are rewritten; a bare reference to the qualified name is left as it
            // is.
            if (CodeText.NextNonSpaceChar(line, pos + qualifiedName.Length) == '(')
            {
                int openIndex = pos + qualifiedName.Length;
                // An empty argument list leaves the call untouched.
                string argument = Parentheses.GetContents(line, openIndex);
                if (argument.Length != 0)
                {
                    DataType type;
                    bool isSimple;
                    // For compound arguments the type is inferred only when a String is expected,
                    // so non-string compound arguments fall through to the conversion wrapper.
                    if (Expressions.IsCompound(argument))
                    {
                        isSimple = false;
                        if (expectedType == DataType.String)
                            type = TypeInfo.InferType(argument);
                        else
                            type = DataType.None;
                    }
                    else
                    {
                        isSimple = true;
                        type = TypeInfo.InferType(argument);
                    }

                    // An unbalanced call stops the whole scan, and the method reports whatever it
                    // had already changed.
                    int closeIndex = Parentheses.FindClose(line, openIndex);
                    if (closeIndex == -1)
                        return changed;

                    // The replaced span runs from the start of the qualified name through the
                    // closing parenthesis inclusive, hence 1 + closeIndex - pos characters.
                    if (isSimple && type == expectedType)
                        line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, argument + "." + memberAccess);
                    else if (type == expectedType)
                        line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "(" + argument + ")." + memberAccess);
                    else if (conversion.Length > 0)
                        line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, conversion + "(" + argument + ")." + memberAccess);
                    else
                        line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "(" + argument + ")." + memberAccess);
                    
                    changed = true;
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Qualifies type names and enums first, then sub-namespace prefixes.
    /// </summary>
    public static void QualifyVbNames(ref string line)
    {
        QualifyTypeNames(ref line);
        QualifySubNamespaces(ref line);
    }

    /// <summary>
    /// Turns an unqualified sub-namespace reference such as "FileIO.FileSystem.GetName" into
    /// "Microsoft.VisualBasic.FileIO.FileSystem.GetName", scanning each name from the end of the
    /// line. A name equal to the project's root namespace is skipped entirely.
    /// </summary>
    private static void QualifySubNamespaces(ref string line)
    {
        if (line.IndexOf('.') == -1)
            return;

        for (int i = 0; i < subNamespaces.Count; i++)
        {
            string name = subNamespaces[i];
            // A sub-namespace that shares its name with the project's root namespace refers to the
            // project, not to the library.
            if (name != ProjectSettings.Current.RootNamespace)
            {
                int pos = line.Length;
                // The search includes the trailing dot, so only uses followed by a member, such as
                // "Logging.LogFileLocation", are found.
                while (pos > 0 && (pos = CodeText.LastIndexOfWord(line, name + ".", pos - 1, false)) > -1)
                {
                    if (App.Cancelled)
                        return;
                    // Occurrences that already have a qualifier in front are left alone.
                    if (!Identifiers.IsQualified(line, pos))
                    {
                        if (pos + name.Length < line.Length)
                        {
                            switch (CodeText.NextNonSpaceChar(line, pos + name.Length))
                            {
                                case '(':
                                case '[':
                                    continue;
                            }
                        }
                        // This test depends only on the name, not on the position, so breaking
                        // leaves every remaining occurrence of a name that the project also
                        // declares unqualified.
                        if (ProjectSymbols.Current.IsType(name) || ProjectSymbols.Current.IsMethod(name) || ProjectSymbols.Current.IsField(name) || ProjectSymbols.Current.IsProperty(name))
                            break;
                        // Only the name itself is replaced; the dot and member after it stay as
                        // written.
                        line = TextSearch.ReplaceAt(line, pos, name.Length, "Microsoft.VisualBasic." + name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the type-name pass and then one enum pass per namespace, each adding that namespace's
    /// prefix to its own dictionary's names.
    /// </summary>
    public static void QualifyTypeNames(ref string line)
    {
        QualifyVbTypes(ref line);
        QualifyEnums(ref line, vbEnums, "Microsoft.VisualBasic");
        QualifyEnums(ref line, fileIOEnums, "Microsoft.VisualBasic.FileIO");
        QualifyEnums(ref line, appServicesEnums, "Microsoft.VisualBasic.ApplicationServices");
        QualifyEnums(ref line, loggingEnums, "Microsoft.VisualBasic.Logging");
    }

    /// <summary>
    /// Qualifies methods, then properties, then constants.
    /// </summary>
    private static void QualifyMembers(ref string line, bool checkScope)
    {
        QualifyMethods(ref line, checkScope);
        QualifyProperties(ref line, checkScope);
        QualifyConstants(ref line, checkScope);
    }

    /// <summary>
    /// An empty moduleName selects every method; otherwise only members whose ModuleName equals it
    /// exactly are processed.
    /// </summary>
    private static void QualifyMethods(ref string line, bool checkScope, string moduleName = "")
    {
        for (int i = 0; i < methods.Count; i++)
        {
            if (moduleName.Length == 0 || methods[i].ModuleName == moduleName)
                methods[i].QualifyMethod(ref line, checkScope);
        }
    }

    /// <summary>
    /// All constant names begin with "vb", so a line without that text cannot hold one and the scan
    /// over more than a hundred constants is skipped.
    /// </summary>
    public static void QualifyConstants(ref string line, bool checkScope, string moduleName = "")
    {
        if (TextSearch.IndexOfOrdinal(line, "vb") == -1)
            return;

        for (int i = 0; i < constants.Count; i++)
        {
            if (moduleName.Length == 0 || constants[i].ModuleName == moduleName)
                constants[i].QualifyConstant(ref line, checkScope);
        }
    }

    /// <summary>
    /// Same filtering rule as QualifyMethods, applied to the properties list.
    /// </summary>
    public static void QualifyProperties(ref string line, bool checkScope, string moduleName = "")
    {
        for (int i = 0; i < properties.Count; i++)
        {
            if (moduleName.Length == 0 || properties[i].ModuleName == moduleName)
                properties[i].QualifyProperty(ref line, checkScope);
        }
    }

    /// <summary>
    /// Prefixes each unqualified enum name with namespaceName, so "MsgBoxStyle.Critical" becomes
    /// "Microsoft.VisualBasic.MsgBoxStyle.Critical", scanning from the end of the line. A name
    /// followed by '(' or '[' is skipped, and a name the project also declares stops the search for
    /// that name.
    /// </summary>
    private static void QualifyEnums(ref string line, Dictionary<string, string> enums, string namespaceName)
    {
        foreach (string item in enums.Keys)
        {
            int pos = line.Length;
            while (pos > 0 && (pos = CodeText.LastIndexOfWord(line, item, pos - 1, false)) > -1)
            {
                if (App.Cancelled)
                    return;
                if (!Identifiers.IsQualified(line, pos))
                {
                    // When System.IO is imported, "SearchOption" could also mean
                    // System.IO.SearchOption, so it is left unqualified.
                    if (item == "SearchOption" && ImportedNamespaces.Contains("System.IO"))
                        continue;
                    if (pos + item.Length < line.Length)
                    {
                        switch (CodeText.NextNonSpaceChar(line, pos + item.Length))
                        {
                            case '(':
                            case '[':
                                continue;
                        }
                    }
                    // The project check does not depend on the position, so breaking gives up on
                    // every remaining occurrence of this enum name.
                    if (ProjectSymbols.Current.IsType(item) || ProjectSymbols.Current.IsMethod(item) || ProjectSymbols.Current.IsField(item) || ProjectSymbols.Current.IsProperty(item))
                        break;
                    // Only the enum name is replaced; any ".Member" after it is kept.
                    line = TextSearch.ReplaceAt(line, pos, item.Length, namespaceName + "." + item);
                }
            }
        }
    }

    /// <summary>
    /// Prefixes unqualified library type names. A name followed by '[' is skipped. A name followed
    /// by '(' is skipped unless the line starts with '[' (an attribute such as
    /// "[VBFixedString(10)]") or the word before it is "new" (as in "new ErrObject()"), in which
    /// case it is qualified.
    /// </summary>
    private static void QualifyVbTypes(ref string line)
    {
        for (int i = 0; i < typeNames.Count; i++)
        {
            string name = typeNames[i];
            int pos = line.Length;
            while (pos > 0 && (pos = CodeText.LastIndexOfWord(line, name, pos - 1, false)) > -1)
            {
                if (App.Cancelled)
                    return;
                if (!Identifiers.IsQualified(line, pos))
                {
                    if (pos + name.Length < line.Length)
                    {
                        char next = CodeText.NextNonSpaceChar(line, pos + name.Length);
                        // Operator precedence groups the '(' test with both exceptions: next ==
                        // '[' || (next == '(' && not attribute && not "new").
                        if (next == '[' || next == '(' && !CodeText.IsAt(line, 0, '[', true) && !CodeText.IsWordAt(line, pos - 1, "new", true, true, true))
                            continue;
                    }
                    // A project declaration with the same name wins, and the rest of the
                    // occurrences of this name are left alone.
                    if (ProjectSymbols.Current.IsType(name) || ProjectSymbols.Current.IsMethod(name) || ProjectSymbols.Current.IsField(name) || ProjectSymbols.Current.IsProperty(name))
                        break;
                    line = TextSearch.ReplaceAt(line, pos, name.Length, "Microsoft.VisualBasic." + name);
                }
            }
        }
    }

    /// <summary>
    /// Entry point for one line: qualifies library members first, then runs the Convert* passes,
    /// which recognize only fully qualified names. The conversions run only if the line contains a
    /// dot and, ignoring case, the text "Microsoft.VisualBasic".
    /// </summary>
    public static void ConvertLine(ref string line, ConversionContext context, bool checkScope)
    {
        QualifyMembers(ref line, checkScope);
        if (line.IndexOf('.') > -1)
        {
            // The I/O-exception pass is invoked only for C# and Java output.
            if (App.ToCSharp || App.ToJava)
                ConvertIOException(ref line);
            if (TextSearch.IndexOfIgnoreCase(line, "Microsoft.VisualBasic") > -1)
            {
                // The order is fixed: Interaction, Information, DateAndTime, Strings, Conversion.
                // Each pass checks for its own module prefix before doing anything.
                ConvertInteraction(ref line, context);
                ConvertInformation(ref line);
                ConvertDateAndTime(ref line);
                ConvertStrings(ref line);
                ConvertConversion(ref line);
            }
        }
    }

    private static void ConvertIOException(ref string line)
    {
    }

    /// <summary>
    /// Replaces qualified ControlChars and Constants character names with escape literals, then
    /// simplifies casts from numeric codes and string-of-char wrappers for the current target.
    /// ControlChars members become char literals except NewLine and CrLf, which become strings.
    /// Constants members all become string literals, except vbNullString, which becomes a null
    /// keyword.
    /// </summary>
    public static void ConvertControlCharacters(ref string line)
    {
        if (TextSearch.IndexOfIgnoreCase(line, "ControlChars") > -1)
        {
            // C++ output may already use "::" separators, so these are turned back into dots
            // because ReplaceQualifiedName searches for the dotted spelling.
            if (App.ToCpp)
                line = line.Replace("Microsoft::VisualBasic::ControlChars::", "Microsoft.VisualBasic.ControlChars.");

            // Each call replaces every qualified occurrence of one member, for example
            // "Microsoft.VisualBasic.ControlChars.Tab" becomes '\t'.
            ReplaceQualifiedName(ref line, "NewLine", "ControlChars", "\"\\r\\n\"");
            ReplaceQualifiedName(ref line, "Tab", "ControlChars", "'\\t'");
            ReplaceQualifiedName(ref line, "VerticalTab", "ControlChars", "'\\v'");
            ReplaceQualifiedName(ref line, "FormFeed", "ControlChars", "'\\f'");
            ReplaceQualifiedName(ref line, "Back", "ControlChars", "'\\b'");
            ReplaceQualifiedName(ref line, "NullChar", "ControlChars", "'\\0'");
            // The longer name CrLf is replaced before its prefixes Cr and Lf.
            ReplaceQualifiedName(ref line, "CrLf", "ControlChars", "\"\\r\\n\"");
            ReplaceQualifiedName(ref line, "Cr", "ControlChars", "'\\r'");
            ReplaceQualifiedName(ref line, "Lf", "ControlChars", "'\\n'");
        }

        if (TextSearch.IndexOfIgnoreCase(line, "Constants") > -1)
        {
            // Same "::" to "." step as above, for the Constants module.
            if (App.ToCpp)
                line = line.Replace("Microsoft::VisualBasic::Constants::", "Microsoft.VisualBasic.Constants.");

            ReplaceQualifiedName(ref line, "vbNewLine", "Constants", "\"\\r\\n\"");
            ReplaceQualifiedName(ref line, "vbTab", "Constants", "\"\\t\"");
            ReplaceQualifiedName(ref line, "vbVerticalTab", "Constants", "\"\\v\"");
            ReplaceQualifiedName(ref line, "vbFormFeed", "Constants", "\"\\f\"");
            ReplaceQualifiedName(ref line, "vbBack", "Constants", "\"\\b\"");
            ReplaceQualifiedName(ref line, "vbNullChar", "Constants", "\"\\0\"");
            // vbNullString becomes nullptr for C++ and null for every other target.
            if (App.ToCpp)
                ReplaceQualifiedName(ref line, "vbNullString", "Constants", "nullptr");
            else
                ReplaceQualifiedName(ref line, "vbNullString", "Constants", "null");
            // As with ControlChars, vbCrLf is replaced before vbCr and vbLf.
            ReplaceQualifiedName(ref line, "vbCrLf", "Constants", "\"\\r\\n\"");
            ReplaceQualifiedName(ref line, "vbCr", "Constants", "\"\\r\"");
            ReplaceQualifiedName(ref line, "vbLf", "Constants", "\"\\n\"");
        }

        // Second stage: a character built from a numeric code through the target's cast or
        // function becomes the matching escape literal, for example "(char)9" or "(char)(9)"
        // becomes '\t' for C# or Java. Each branch first checks that its cast text appears at all.
        if (line.IndexOf('(') > -1)
        {
            if (App.ToCpp)
            {
                if (TextSearch.IndexOfOrdinal(line, "static_cast") > -1)
                {
                    line = CodeText.ReplaceWord(line, "static_cast<Char>(9)", "'\\t'", true, false, false);
                    line = CodeText.ReplaceWord(line, "static_cast<Char>(11)", "'\\v'", true, false, false);
                    line = CodeText.ReplaceWord(line, "static_cast<Char>(12)", "'\\f'", true, false, false);
                    line = CodeText.ReplaceWord(line, "static_cast<Char>(8)", "'\\b'", true, false, false);
                    line = CodeText.ReplaceWord(line, "static_cast<Char>(0)", "'\\0'", true, false, false);
                    line = CodeText.ReplaceWord(line, "static_cast<Char>(13)", "'\\r'", true, false, false);
                    line = CodeText.ReplaceWord(line, "static_cast<Char>(10)", "'\\n'", true, false, false);
                    line = CodeText.ReplaceWord(line, "static_cast<wchar_t>(9)", "'\\t'", true, false, true);
                    line = CodeText.ReplaceWord(line, "static_cast<wchar_t>(11)", "'\\v'", true, false, true);
                    line = CodeText.ReplaceWord(line, "static_cast<wchar_t>(12)", "'\\f'", true, false, true);
                    line = CodeText.ReplaceWord(line, "static_cast<wchar_t>(8)", "'\\b'", true, false, true);
                    line = CodeText.ReplaceWord(line, "static_cast<wchar_t>(0)", "'\\0'", true, false, true);
                    line = CodeText.ReplaceWord(line, "static_cast<wchar_t>(13)", "'\\r'", true, false, true);
                    line = CodeText.ReplaceWord(line, "static_cast<wchar_t>(10)", "'\\n'", true, false, true);
                }
            }
            else if (App.ToPython)
            {
                if (TextSearch.IndexOfOrdinal(line, "chr(") > -1)
                {
                    line = CodeText.ReplaceWord(line, "chr(9)", "'\\t'", true, false, true);
                    line = CodeText.ReplaceWord(line, "chr(11)", "'\\v'", true, false, true);
                    line = CodeText.ReplaceWord(line, "chr(12)", "'\\f'", true, false, true);
                    line = CodeText.ReplaceWord(line, "chr(8)", "'\\b'", true, false, true);
                    line = CodeText.ReplaceWord(line, "chr(0)", "'\\0'", true, false, true);
                    line = CodeText.ReplaceWord(line, "chr(13)", "'\\r'", true, false, true);
                    line = CodeText.ReplaceWord(line, "chr(10)", "'\\n'", true, false, true);
                }
            }
            else
            {
                if (TextSearch.IndexOfOrdinal(line, "(char)") > -1)
                {
                    // The parenthesized "(char)(n)" forms are replaced before the bare "(char)n"
                    // forms.
                    line = CodeText.ReplaceWord(line, "(char)(9)", "'\\t'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)(11)", "'\\v'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)(12)", "'\\f'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)(8)", "'\\b'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)(0)", "'\\0'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)(13)", "'\\r'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)(10)", "'\\n'", true, false, true);

                    line = CodeText.ReplaceWord(line, "(char)9", "'\\t'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)11", "'\\v'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)12", "'\\f'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)8", "'\\b'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)0", "'\\0'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)13", "'\\r'", true, false, true);
                    line = CodeText.ReplaceWord(line, "(char)10", "'\\n'", true, false, true);
                }
            }

            // Third stage: a one-character string made from a char literal becomes a string
            // literal, for example "'\t'.ToString()" becomes "\t" in C#. Each target branch
            // returns once it has done its replacements.
            if (App.ToCpp)
            {
                if (line.IndexOf(':') > -1 && TextSearch.IndexOfOrdinal(line, "StringHelper::toString") > -1)
                {
                    line = CodeText.ReplaceWord(line, "StringHelper::toString('\\t')", "\"\\t\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "StringHelper::toString('\\v')", "\"\\v\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "StringHelper::toString('\\f')", "\"\\f\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "StringHelper::toString('\\b')", "\"\\b\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "StringHelper::toString('\\r')", "\"\\r\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "StringHelper::toString('\\n')", "\"\\n\"", true, false, false);
                    return;
                }
            }
            else if (App.ToCSharp)
            {
                if (line.IndexOf('.') > -1 && TextSearch.IndexOfIgnoreCase(line, "ToString") > -1)
                {
                    line = CodeText.ReplaceWord(line, "'\\t'.ToString()", "\"\\t\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "'\\v'.ToString()", "\"\\v\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "'\\f'.ToString()", "\"\\f\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "'\\b'.ToString()", "\"\\b\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "'\\r'.ToString()", "\"\\r\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "'\\n'.ToString()", "\"\\n\"", true, false, false);

                    // ConvertChr can wrap a cast in parentheses before a member access, so the
                    // parenthesized char forms are also covered.
                    line = CodeText.ReplaceWord(line, "('\\t').ToString()", "\"\\t\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "('\\v').ToString()", "\"\\v\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "('\\f').ToString()", "\"\\f\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "('\\b').ToString()", "\"\\b\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "('\\r').ToString()", "\"\\r\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "('\\n').ToString()", "\"\\n\"", true, false, false);
                    return;
                }
            }
            else if (App.ToJava)
            {
                if (line.IndexOf('.') > -1 && TextSearch.IndexOfOrdinal(line, "String.valueOf") > -1)
                {
                    line = CodeText.ReplaceWord(line, "String.valueOf('\\t')", "\"\\t\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "String.valueOf('\\v')", "\"\\v\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "String.valueOf('\\f')", "\"\\f\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "String.valueOf('\\b')", "\"\\b\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "String.valueOf('\\r')", "\"\\r\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "String.valueOf('\\n')", "\"\\n\"", true, false, false);
                    return;
                }
            }
            else if (App.ToPython)
            {
                if (TextSearch.IndexOfOrdinal(line, "str(") > -1)
                {
                    line = CodeText.ReplaceWord(line, "str('\\t')", "\"\\t\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "str('\\v')", "\"\\v\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "str('\\f')", "\"\\f\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "str('\\b')", "\"\\b\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "str('\\r')", "\"\\r\"", true, false, false);
                    line = CodeText.ReplaceWord(line, "str('\\n')", "\"\\n\"", true, false, false);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Replaces every occurrence of "Microsoft.VisualBasic.&lt;moduleName&gt;.&lt;memberName&gt;"
    /// with replacement, scanning left to right. ExpressionFixer.PrepareReplacement is given the
    /// line and match position before each replacement is made. The next search starts one
    /// character after the match, inside the new text, which does not contain the qualified name.
    /// </summary>
    private static void ReplaceQualifiedName(ref string line, string memberName, string moduleName, string replacement)
    {
        string qualifiedName = "Microsoft.VisualBasic." + moduleName + "." + memberName;
        // A line shorter than the qualified name cannot hold it.
        if (line.Length < qualifiedName.Length)
            return;
        int pos = -1;
        // The length test keeps the next start index inside the string.
        while (line.Length > pos + 1 && (pos = CodeText.IndexOfIdentifier(line, qualifiedName, pos + 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            ExpressionFixer.PrepareReplacement(ref line, qualifiedName, pos);
            line = TextSearch.ReplaceAt(line, pos, qualifiedName.Length, replacement);
        }
    }

    /// <summary>
    /// Converts DateAndTime calls. DateSerial(y, m, d) becomes "new DateTime(y, m, d)", which takes
    /// the same argument order. Now and Today become System.DateTime members. DateValue, DateAdd
    /// and DatePart get their own passes. Year through Second become property access, with
    /// System.Convert.ToDateTime wrapped around arguments not known to be Date. For example
    /// Month(d) with d inferred as Date becomes "d.Month".
    /// </summary>
    private static void ConvertDateAndTime(ref string line)
    {
        if (line.IndexOf('.') == -1)
            return;

        // The line must actually mention the module, ignoring case, before any of the rewrites
        // below are tried.
        if (line.Length < "Microsoft.VisualBasic.DateAndTime".Length || TextSearch.IndexOfIgnoreCase(line, "Microsoft.VisualBasic.DateAndTime") == -1)
            return;

        line = CodeText.ReplaceIdentifier(line, "Microsoft.VisualBasic.DateAndTime.DateSerial", "new DateTime", true, true);
        ReplaceQualifiedName(ref line, "Now", "DateAndTime", "System.DateTime.Now");
        ReplaceQualifiedName(ref line, "Today", "DateAndTime", "System.DateTime.Today");
        ConvertDateValue(ref line);
        ConvertDateAdd(ref line);
        ConvertDatePart(ref line);
        ConvertToMemberAccess(ref line, "Year", "DateAndTime", "Year", DataType.Date, "System.Convert.ToDateTime");
        ConvertToMemberAccess(ref line, "Month", "DateAndTime", "Month", DataType.Date, "System.Convert.ToDateTime");
        ConvertToMemberAccess(ref line, "Day", "DateAndTime", "Day", DataType.Date, "System.Convert.ToDateTime");
        ConvertToMemberAccess(ref line, "Hour", "DateAndTime", "Hour", DataType.Date, "System.Convert.ToDateTime");
        ConvertToMemberAccess(ref line, "Minute", "DateAndTime", "Minute", DataType.Date, "System.Convert.ToDateTime");
        ConvertToMemberAccess(ref line, "Second", "DateAndTime", "Second", DataType.Date, "System.Convert.ToDateTime");
        // For C++, the DateTime and Convert static members produced above are written with "::"
        // instead of ".".
        if (App.ToCpp)
        {
            line = CodeText.ReplaceWord(line, "DateTime.", "DateTime::", true, false, true);
            line = CodeText.ReplaceWord(line, "Convert.", "Convert::", true, false, true);
        }
    }

    /// <summary>
    /// Turns DatePart into a DateTime property read. It is converted only with 2 to 4 arguments, a
    /// third argument of FirstDayOfWeek.Sunday if present, and a fourth of FirstWeekOfYear.Jan1 if
    /// present. Recognized intervals are the literals "d", "h", "n" (minute), "m" (month), "s" and
    /// "yyyy" in any casing, or the matching DateInterval member. For example DatePart("m", d)
    /// becomes "d.Month". Any other interval leaves the call unchanged.
    /// </summary>
    private static void ConvertDatePart(ref string line)
    {
        if (line.IndexOf('(') == -1)
            return;

        if (line.Length < "Microsoft.VisualBasic.DateAndTime.DatePart".Length)
            return;

        int pos = line.Length;
        // Right-to-left scan, as in the other call converters, so each rewrite only affects text
        // after the positions still to be searched.
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.DateAndTime.DatePart", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.DateAndTime.DatePart".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.DateAndTime.DatePart".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                // An unbalanced call ends the pass for this line.
                if (closeIndex == -1)
                    return;
                string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    // Calls with fewer than 2 or more than 4 arguments are left for the target
                    // code to handle as written.
                    if (args.Length >= 2 && args.Length <= 4)
                    {
                        if (args.Length < 3 || CodeText.IsWordAt(args[2], -1, "FirstDayOfWeek.Sunday", false, true, false))
                        {
                            if (args.Length != 4 || CodeText.IsWordAt(args[3], -1, "FirstWeekOfYear.Jan1", false, true, false))
                            {
                                string interval = args[0];
                                string property = "";
                                bool isLiteral;
                                // A string-literal interval is compared ignoring case, so "YYYY"
                                // and "yyyy" both mean Year.
                                if (CodeText.IsStringLiteral(interval))
                                {
                                    isLiteral = true;
                                    if (CodeText.EqualsIgnoreCase(interval, "\"D\""))
                                        property = "Day";
                                    else if (CodeText.EqualsIgnoreCase(interval, "\"H\""))
                                        property = "Hour";
                                    else if (CodeText.EqualsIgnoreCase(interval, "\"N\""))
                                        property = "Minute";
                                    else if (CodeText.EqualsIgnoreCase(interval, "\"M\""))
                                        property = "Month";
                                    else if (CodeText.EqualsIgnoreCase(interval, "\"S\""))
                                        property = "Second";
                                    else if (CodeText.EqualsIgnoreCase(interval, "\"YYYY\""))
                                        property = "Year";
                                    else
                                        continue;
                                }
                                else
                                {
                                    // A non-literal interval must be one of the DateInterval
                                    // members, checked with IsWordAt.
                                    isLiteral = false;
                                    if (CodeText.IsWordAt(interval, -1, "DateInterval.Day", false, true, false))
                                        property = "Day";
                                    else if (CodeText.IsWordAt(interval, -1, "DateInterval.Hour", false, true, false))
                                        property = "Hour";
                                    else if (CodeText.IsWordAt(interval, -1, "DateInterval.Minute", false, true, false))
                                        property = "Minute";
                                    else if (CodeText.IsWordAt(interval, -1, "DateInterval.Month", false, true, false))
                                        property = "Month";
                                    else if (CodeText.IsWordAt(interval, -1, "DateInterval.Second", false, true, false))
                                        property = "Second";
                                    else if (CodeText.IsWordAt(interval, -1, "DateInterval.Year", false, true, false))
                                        property = "Year";
                                    else
                                        continue;
                                }

                                string date = args[1].Trim();
                                // Only on the literal-interval path is a date argument that is not
                                // inferred as Date wrapped, for example DatePart("d", s) with s a
                                // string becomes "System.Convert.ToDateTime(s).Day". With a
                                // DateInterval member the date text is used as is.
                                if (isLiteral && TypeInfo.InferType(date) != DataType.Date)
                                    line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "System.Convert.ToDateTime(" + date + ")." + property);
                                else
                                    line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, date + "." + property);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns DateAdd(interval, amount, date) into a DateTime Add* call. It requires exactly three
    /// arguments, and the interval is recognized as in ConvertDatePart. For example DateAdd("d", 5,
    /// dt) becomes "dt.AddDays(5)". An unrecognized interval leaves the call unchanged.
    /// </summary>
    private static void ConvertDateAdd(ref string line)
    {
        if (line.IndexOf('(') == -1)
            return;

        if (line.Length < "Microsoft.VisualBasic.DateAndTime.DateAdd".Length)
            return;

        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.DateAndTime.DateAdd", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.DateAndTime.DateAdd".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.DateAndTime.DateAdd".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return;
                string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    if (args.Length == 3)
                    {
                        string interval = args[0];
                        string method;
                        bool isLiteral;
                        if (CodeText.IsStringLiteral(interval))
                        {
                            isLiteral = true;
                            if (CodeText.EqualsIgnoreCase(interval, "\"D\""))
                                method = "AddDays";
                            else if (CodeText.EqualsIgnoreCase(interval, "\"H\""))
                                method = "AddHours";
                            else if (CodeText.EqualsIgnoreCase(interval, "\"N\""))
                                method = "AddMinutes";
                            else if (CodeText.EqualsIgnoreCase(interval, "\"M\""))
                                method = "AddMonths";
                            else if (CodeText.EqualsIgnoreCase(interval, "\"S\""))
                                method = "AddSeconds";
                            else if (CodeText.EqualsIgnoreCase(interval, "\"YYYY\""))
                                method = "AddYears";
                            else
                                continue;
                        }
                        else
                        {
                            isLiteral = false;
                            if (CodeText.IsWordAt(interval, -1, "DateInterval.Day", false, true, false))
                                method = "AddDays";
                            else if (CodeText.IsWordAt(interval, -1, "DateInterval.Hour", false, true, false))
                                method = "AddHours";
                            else if (CodeText.IsWordAt(interval, -1, "DateInterval.Minute", false, true, false))
                                method = "AddMinutes";
                            else if (CodeText.IsWordAt(interval, -1, "DateInterval.Month", false, true, false))
                                method = "AddMonths";
                            else if (CodeText.IsWordAt(interval, -1, "DateInterval.Second", false, true, false))
                                method = "AddSeconds";
                            else if (CodeText.IsWordAt(interval, -1, "DateInterval.Year", false, true, false))
                                method = "AddYears";
                            else
                                continue;
                        }

                        string amount = args[1].Trim();
                        // DateTime.AddMonths and AddYears take int parameters, so any amount that
                        // Numbers.IsInteger does not accept gets an "(int)" cast, for example
                        // DateAdd(DateInterval.Month, n, dt) becomes "dt.AddMonths((int)n)".
                        if (method == "AddMonths" || method == "AddYears")
                        {
                            if (!Numbers.IsInteger(amount))
                                amount = "(int)" + amount;
                        }
                        string date = args[2].Trim();
                        // As in DatePart, only the literal-interval path wraps a non-Date argument
                        // in System.Convert.ToDateTime.
                        if (isLiteral && TypeInfo.InferType(date) != DataType.Date)
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "System.Convert.ToDateTime(" + date + ")." + method + "(" + amount + ")");
                        else
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, date + "." + method + "(" + amount + ")");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites DateValue(s) as "System.DateTime.Parse(s).Date", scanning left to right.
    /// </summary>
    private static void ConvertDateValue(ref string line)
    {
        if (line.IndexOf('(') == -1)
            return;

        if (line.Length < "Microsoft.VisualBasic.DateAndTime.DateValue".Length)
            return;

        int pos = -1;
        while ((pos = CodeText.IndexOfIdentifier(line, "Microsoft.VisualBasic.DateAndTime.DateValue", pos + 1, true)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.DateAndTime.DateValue".Length) == '(')
            {
                // NextNonSpaceChar has just confirmed '(' follows the name, so the first '(' after
                // pos is the call's own parenthesis.
                int openIndex = line.IndexOf('(', pos);
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex > -1)
                {
                    // ".Date" is inserted after the closing parenthesis before the name is
                    // replaced. Replacing the name first would change its length and leave
                    // closeIndex pointing at the wrong character.
                    line = line.Insert(closeIndex + 1, ".Date");
                    // The next search starts inside "System.DateTime.Parse", which cannot match
                    // the old qualified name.
                    line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.DateAndTime.DateValue".Length, "System.DateTime.Parse");
                }
            }
        }
    }

    /// <summary>
    /// Converts qualified Strings calls into .NET string members. The line must contain '(' and
    /// '.', and the whole word "Microsoft.VisualBasic.Strings". The three Trim variants go through
    /// ConvertToMemberAccess; for example LTrim(s) with s a String becomes "s.TrimStart(' ')".
    /// Every other function has its own pass. ChrW is done before Chr, and only the AscW form of
    /// Asc is converted here.
    /// </summary>
    private static void ConvertStrings(ref string line)
    {
        if (line.IndexOf('(') == -1)
            return;

        if (line.IndexOf('.') == -1)
            return;

        if (line.Length < "Microsoft.VisualBasic.Strings".Length || CodeText.IndexOfWord(line, "Microsoft.VisualBasic.Strings", 0, false, false) == -1)
            return;

        // The fallback conversion used for non-string arguments is "System.Convert.ToString" for
        // C# and "Convert::ToString" for every other target.
        string toString = App.ToCSharp ? "System.Convert.ToString" : "Convert::ToString";
        ConvertToMemberAccess(ref line, "LTrim", "Strings", "TrimStart(' ')", DataType.String, toString);
        ConvertToMemberAccess(ref line, "RTrim", "Strings", "TrimEnd(' ')", DataType.String, toString);
        ConvertToMemberAccess(ref line, "Trim", "Strings", "Trim(' ')", DataType.String, toString);
        ConvertSpace(ref line);
        ConvertLCase(ref line);
        ConvertUCase(ref line);
        ConvertLen(ref line);
        ConvertChr(ref line, "ChrW");
        ConvertChr(ref line, "Chr");
        ConvertMid(ref line);
        ConvertLeft(ref line);
        ConvertRight(ref line);
        ConvertStrComp(ref line);
        ConvertStrDup(ref line);
        ConvertGetChar(ref line);
        ConvertInStr(ref line);
        ConvertInStrRev(ref line);
        ConvertFormat(ref line);
        ConvertSplit(ref line);
        ConvertReplace(ref line);
        ConvertAsc(ref line, "AscW");
    }

    /// <summary>
    /// Converts LCase. A Char argument keeps its parentheses and the name becomes "Char.ToLower". A
    /// simple String or untyped argument becomes "arg.ToLower()". A compound String becomes
    /// "(arg).ToLower()". Anything else becomes "System.Convert.ToString(arg).ToLower()". For
    /// example LCase(a + b) with both strings becomes "(a + b).ToLower()".
    /// </summary>
    private static void ConvertLCase(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.LCase".Length)
            return;

        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.LCase", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.LCase".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.LCase".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return;
                string argument = Parentheses.GetContents(line, openIndex, closeIndex);
                if (argument.Length != 0)
                {
                    bool isSimple;
                    if (Expressions.IsCompound(argument))
                        isSimple = false;
                    else
                        isSimple = true;
                    DataType type = TypeInfo.InferType(argument);

                    if (type == DataType.Char)
                    {
                        // Only the qualified name is replaced, so the original "(arg)" becomes the
                        // argument list of Char.ToLower.
                        line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Strings.LCase".Length, "Char.ToLower");
                    }
                    else
                    {
                        string method = "ToLower()";
                        string conversion = "System.Convert.ToString";
                        if (isSimple)
                        {
                            if (type == DataType.String || type == DataType.None)
                            {
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, argument + "." + method);
                                // The simple case is complete; continue moves on to the next
                                // occurrence to the left.
                                continue;
                            }
                        }
                        if (type == DataType.String)
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "(" + argument + ")." + method);
                        else
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, conversion + "(" + argument + ")." + method);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts UCase the same way as ConvertLCase, producing ToUpper calls and Char.ToUpper for
    /// Char arguments.
    /// </summary>
    private static void ConvertUCase(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.UCase".Length)
            return;

        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.UCase", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.UCase".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.UCase".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return;
                string argument = Parentheses.GetContents(line, openIndex, closeIndex);
                if (argument.Length != 0)
                {
                    bool isSimple;
                    if (Expressions.IsCompound(argument))
                        isSimple = false;
                    else
                        isSimple = true;
                    DataType type = TypeInfo.InferType(argument);

                    if (type == DataType.Char)
                    {
                        line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Strings.UCase".Length, "Char.ToUpper");
                    }
                    else
                    {
                        string method = "ToUpper()";
                        string conversion = "System.Convert.ToString";
                        if (isSimple)
                        {
                            if (type == DataType.String || type == DataType.None)
                            {
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, argument + "." + method);
                                continue;
                            }
                        }
                        if (type == DataType.String)
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "(" + argument + ")." + method);
                        else
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, conversion + "(" + argument + ")." + method);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts Chr or ChrW into a character cast for the target, scanning left to right. ChrW is
    /// always converted. Chr is converted only when its argument is a number no greater than 127,
    /// so Chr(200) and Chr(x) are left as written. C# and Java give "(char)arg", or "(char)(arg)"
    /// for an expression that is neither an identifier nor a number. C++ renames the function to
    /// static_cast&lt;Char&gt;, and Python to chr.
    /// </summary>
    private static bool ConvertChr(ref string line, string functionName)
    {
        string qualifiedName = "Microsoft.VisualBasic.Strings." + functionName;
        bool changed = false;
        int pos = -1;
        while (line.Length > pos + 1 && (pos = CodeText.IndexOfIdentifier(line, qualifiedName, pos + 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + qualifiedName.Length) == '(')
            {
                int openIndex = pos + qualifiedName.Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return changed;

                string argument = Parentheses.GetContents(line, openIndex, closeIndex);
                if (argument.Length != 0)
                {
                    if (qualifiedName != "Microsoft.VisualBasic.Strings.Chr" || (Numbers.IsNumber(argument) && Numbers.ToUnsigned(argument) <= 127ul))
                    {
                        // When the call is followed by a member access, the whole call is wrapped
                        // in parentheses first, so the access applies to the cast result:
                        // "ChrW(c).ToString()" becomes "((char)c).ToString()" in C#.
                        if (line.Length > closeIndex + 1 && line[closeIndex + 1] == '.')
                        {
                            // Inserting ")" just before the existing ")" makes the new one the
                            // call's closing parenthesis. After the "(" is inserted at pos, every
                            // index is one further right, hence the three increments below.
                            line = line.Insert(closeIndex, ")");
                            line = line.Insert(pos, "(");
                            pos++;
                            openIndex++;
                            closeIndex++;
                        }
                        // For C++ and Python only the function name changes, so the original
                        // parentheses and argument stay.
                        if (App.ToCpp)
                            line = TextSearch.ReplaceAt(line, pos, qualifiedName.Length, "static_cast<Char>");
                        else if (App.ToPython)
                            line = TextSearch.ReplaceAt(line, pos, qualifiedName.Length, "chr");
                        else if (Identifiers.IsIdentifier(argument) || Numbers.IsNumber(argument))
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "(char)" + argument);
                        else
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "(char)(" + argument + ")");

                        changed = true;
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts AscW into System.Convert.ToInt32. When the argument is, or might be, a String, it
    /// is first rewritten to yield one char. A one-character literal "A" becomes "A"c.
    /// "s.Substring(i, 1)" becomes "s[i]". Any other String gets "[0]" appended, and an untyped
    /// argument is left as it is. Arguments already recognized as Char, such as "(char)x", ending
    /// in "[0]", or using CChar, ToChar, ToCharArray or KeyChar, are passed through unchanged.
    /// </summary>
    private static bool ConvertAsc(ref string line, string functionName)
    {
        string qualifiedName = "Microsoft.VisualBasic.Strings." + functionName;
        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, qualifiedName, pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + qualifiedName.Length) == '(')
            {
                int openIndex = pos + qualifiedName.Length;
                string argument = Parentheses.GetContents(line, openIndex);
                if (argument.Length != 0)
                {
                    DataType type;
                    bool isCharLiteral = false;
                    if (App.ToCpp && TextSearch.StartsWithOrdinal(argument, "static_cast<Char"))
                        type = DataType.Char;
                    else if (TextSearch.StartsWithOrdinal(argument, "(char)") || TextSearch.EndsWithOrdinal(argument, "[0]") || CodeText.IndexOfWord(argument, "CChar", 0, false, true) > -1 || CodeText.IndexOfWord(argument, "ToCharArray", 0, false, false) > -1 || CodeText.IndexOfWord(argument, "ToChar", 0, false, false) > -1 || CodeText.IsWordAt(argument, -1, "KeyChar", false, false, false))
                        type = DataType.Char;
                    else if (argument[0] == '"' && (argument.Length == 3 || (argument.Length == 4 && char.ToUpper(argument[3]) == 'C')))
                    {
                        type = DataType.String;
                        isCharLiteral = true;
                    }
                    else
                        type = TypeInfo.InferType(argument);

                    if (type == DataType.String || type == DataType.None)
                    {
                        string replacement = "";
                        bool handled = false;

                        if (!isCharLiteral)
                        {
                            // The Substring shortcut applies only when the argument ends in a call
                            // whose last argument is 1 and whose method, ignoring case, is
                            // Substring. For "s.Substring(i, 1)" it cuts the text before
                            // ".Substring" and appends "[i]".
                            if (TextSearch.EndsWithOrdinal(argument, ", 1)") || TextSearch.EndsWithOrdinal(argument, ",1)"))
                            {
                                int callOpen = Parentheses.FindOpen(argument, argument.Length - 1);
                                if (callOpen > -1 && CodeText.EqualsIgnoreCase(Identifiers.GetIdentifierBefore(argument, callOpen - 1), "SUBSTRING"))
                                {
                                    int substringIndex = CodeText.LastIndexOfWord(argument, ".SUBSTRING", callOpen, false);
                                    int substringOpen = argument.IndexOf('(', substringIndex);
                                    if (substringOpen > -1)
                                    {
                                        string substringArguments = Parentheses.GetContents(argument, substringOpen);
                                        if (substringArguments.Length > 0)
                                        {
                                            string[] substringArgs = CodeText.SplitArguments(substringArguments, ',', false);
                                            // The shortcut requires exactly two Substring
                                            // arguments, the second being the literal 1.
                                            if (substringArgs.Length == 2 && substringArgs[1].Trim() == "1")
                                            {
                                                replacement = argument.Substring(0, substringIndex) + "[" + substringArgs[0].Trim() + "]";
                                                handled = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (!handled)
                        {
                            if (isCharLiteral)
                                replacement = "\"" + argument[1].ToString() + "\"c";
                            else if (type == DataType.String)
                                replacement = argument + "[0]";
                            else
                                replacement = argument;
                        }
                        int closeIndex = Parentheses.FindClose(line, openIndex);
                        if (closeIndex == -1)
                            return changed;
                        // The argument is replaced before the function name: the argument lies
                        // after pos, so pos stays valid for the rename below.
                        line = TextSearch.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, replacement);
                    }
                    // Renaming happens for every nonempty call, including ones whose Char argument
                    // was left as it is.
                    line = TextSearch.ReplaceAt(line, pos, qualifiedName.Length, "System.Convert.ToInt32");
                    changed = true;
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts Len. For a simple, non-literal argument whose declared type is numeric (but not
    /// Decimal) or Char, the call becomes "sizeof(type)". Other typed arguments that are neither
    /// String nor Object are left untouched. Strings, Objects, literals and untyped names become
    /// "arg.Length". Compound arguments become "((string)(arg)).Length", or
    /// "Convert::ToString((arg)).Length" for C++.
    /// </summary>
    private static bool ConvertLen(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.Len".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.Len", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.Len".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.Len".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return changed;
                string argument = Parentheses.GetContents(line, openIndex, closeIndex);
                if (argument.Length != 0)
                {
                    bool isSimple;
                    if (Expressions.IsCompound(argument))
                        isSimple = false;
                    else
                        isSimple = true;

                    if (isSimple)
                    {
                        if (!CodeText.IsStringLiteral(argument))
                        {
                            string typeName = TypeInfo.GetTypeName(argument, false);
                            if (typeName.Length > 0)
                            {
                                DataType type = TypeInfo.ParseType(typeName);
                                // && binds tighter than ||, so this reads as (numeric and not
                                // Decimal) or Char.
                                if (TypeInfo.IsNumericType(type) && type != DataType.Decimal || type == DataType.Char)
                                {
                                    line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "sizeof(" + typeName + ")");
                                    changed = true;
                                    continue;
                                }
                                // Known types other than String and Object are skipped, leaving
                                // the call as written.
                                if (type != DataType.String && type != DataType.Object)
                                    continue;
                            }
                        }
                        // Edits run right to left. Appending ".Length" after the closing
                        // parenthesis, then deleting that parenthesis, then deleting the name and
                        // its "(", keeps each index valid. "Len(s)" becomes "Len(s).Length", then
                        // "Len(s.Length", then "s.Length".
                        line = line.Insert(closeIndex + 1, ".Length");
                        line = line.Remove(closeIndex, 1);
                        line = line.Remove(pos, "Microsoft.VisualBasic.Strings.Len".Length + 1);
                    }
                    else
                    {
                        // Compound case: "Len(a + b)" becomes "Len(a + b)).Length", then the name
                        // is replaced, giving "((string)(a + b)).Length". The call's own
                        // parentheses end up around the expression.
                        line = line.Insert(closeIndex + 1, ").Length");
                        if (App.ToCpp)
                            line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Strings.Len".Length, "Convert::ToString(");
                        else
                            line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Strings.Len".Length, "((string)");
                    }

                    changed = true;
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts GetChar(s, i) into indexing, "s[index]". The index text goes through
    /// Numbers.ToZeroBased because GetChar counts from 1. Only two-argument calls are converted.
    /// </summary>
    private static bool ConvertGetChar(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.GetChar".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.GetChar", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.GetChar".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.GetChar".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return changed;
                string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    if (args.Length == 2)
                    {
                        string text = args[0].Trim();
                        string index = args[1].Trim();
                        index = Numbers.ToZeroBased(index);
                        line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, text + "[" + index + "]");
                        changed = true;
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts StrDup(n, c) into the string constructor with the arguments swapped, "new string(c,
    /// n)" (or "new String(c, n)" for C++). For example StrDup(3, "x"c) becomes new string("x"c,
    /// 3).
    /// </summary>
    private static bool ConvertStrDup(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.StrDup".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.StrDup", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.StrDup".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.StrDup".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return changed;
                string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    if (args.Length == 2)
                    {
                        // StrDup takes the count first, while the constructor takes the character
                        // first.
                        string constructorArguments = args[1].Trim() + ", " + args[0].Trim();
                        if (App.ToCpp)
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "new String(" + constructorArguments + ")");
                        else
                            line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "new string(" + constructorArguments + ")");

                        changed = true;
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts StrComp into a sign-normalized comparison, so results are -1, 0 or 1. A third
    /// argument picks binary or text comparison, and any other third argument leaves the call
    /// alone. With two arguments, ProjectOptions.CompareText decides. For example StrComp(a, b,
    /// CompareMethod.Text) in C# becomes "System.Math.Sign(string.Compare(a, b,
    /// System.StringComparison.OrdinalIgnoreCase))".
    /// </summary>
    private static bool ConvertStrComp(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.StrComp".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.StrComp", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.StrComp".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.StrComp".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return changed;
                string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    if (args.Length == 2 || args.Length == 3)
                    {
                        string first = args[0].Trim();
                        string second = args[1].Trim();

                        bool binary;
                        if (args.Length == 3)
                        {
                            // Text comparison is checked first; an argument matching neither
                            // helper makes the loop skip this call.
                            if (IsTextCompare(args[2]))
                                binary = false;
                            else if (IsBinaryCompare(args[2]))
                                binary = true;
                            else
                                continue;
                        }
                        else if (ProjectOptions.CompareText)
                            binary = false;
                        else
                            binary = true;

                        if (binary)
                        {
                            if (App.ToCSharp)
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "System.Math.Sign(string.CompareOrdinal(" + first + ", " + second + "))");
                            else if (App.ToCpp)
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "Math.Sign(string.CompareOrdinal(" + first + ", " + second + "))");
                            else if (App.ToJava)
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "(int)Math.signum(" + first + ".compareTo(" + second + "))");
                            else if (App.ToPython)
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "String.CompareOrdinal(" + first + ", " + second + ")");
                        }
                        else
                        {
                            if (App.ToCSharp)
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "System.Math.Sign(string.Compare(" + first + ", " + second + ", System.StringComparison.OrdinalIgnoreCase))");
                            else if (App.ToCpp)
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "Math.Sign(string.Compare(" + first + ", " + second + ", System.StringComparison.OrdinalIgnoreCase))");
                            else if (App.ToJava)
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "(int)Math.signum(" + first + ".compareToIgnoreCase(" + second + "))");
                            else if (App.ToPython)
                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, "String.CompareOrdinal(" + first + ".upper(), " + second + ".upper())");
                        }
                        changed = true;
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts Space(n) into "new string(' ', n)" (String for C++). Only the qualified name and
    /// the '(' directly after it are replaced, so the original argument and closing parenthesis
    /// complete the constructor call.
    /// </summary>
    private static bool ConvertSpace(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.Space".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.Space", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.Space".Length) == '(')
            {
                if (App.ToCpp)
                    line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Strings.Space".Length + 1, "new String(' ', ");
                else
                    line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Strings.Space".Length + 1, "new string(' ', ");

                changed = true;
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts Right(s, n) into "s.Substring(s.Length - n)". When the length argument is already
    /// "s.Length - k", the start index simplifies to k, so Right(s, s.Length - 1) becomes
    /// "s.Substring(1)" and Right(s, s.Length - (i + 1)) becomes "s.Substring(i + 1)". A length
    /// containing operators is parenthesized, as in "s.Length - (a + b)". Non-string simple
    /// arguments get ".ToString()"; non-string compound ones go through System.Convert.ToString.
    /// </summary>
    private static bool ConvertRight(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.Right".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.Right", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.Right".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.Right".Length;
                string contents = Parentheses.GetContents(line, openIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    if (args.Length == 2)
                    {
                        string text = args[0].Trim();
                        string typeName = TypeInfo.GetTypeName(text, false);
                        bool isString = TypeInfo.ParseType(typeName) == DataType.String;
                        string length;
                        // Parentheses keep a length such as "a + b" from binding wrongly once it
                        // follows "Length - ".
                        if (Expressions.HasOperators(args[1].Trim()))
                            length = "(" + args[1].Trim() + ")";
                        else
                            length = args[1].Trim();

                        string startIndex = "";
                        bool isSimple;
                        if (Expressions.IsCompound(text))
                        {
                            isSimple = false;
                            if (isString)
                            {
                                if (Expressions.HasOperators(text))
                                    startIndex = "(" + text + ").Length - " + length;
                                else
                                    startIndex = text + ".Length - " + length;
                            }
                            else
                                startIndex = "System.Convert.ToString(" + text + ").Length - " + length;
                        }
                        else
                        {
                            isSimple = true;
                            string lengthArgument = args[1].Trim();
                            bool simplified = false;
                            // The simplification applies only when the length text starts with
                            // exactly the first argument followed by ".Length".
                            if (TextSearch.StartsWithOrdinal(lengthArgument, text + ".Length"))
                            {
                                int restIndex = text.Length + ".Length".Length;
                                string rest = lengthArgument.Substring(restIndex).Trim();
                                if (TextSearch.StartsWithChar(rest, '-'))
                                {
                                    // Only a start with no operators, or a fully parenthesized one
                                    // whose parentheses are stripped, is accepted; otherwise the
                                    // general form is used.
                                    rest = rest.TrimStart(new char[] { '-', ' ' });
                                    if (Expressions.IsParenthesized(rest))
                                    {
                                        startIndex = rest.Substring(1, rest.Length - 2).Trim();
                                        simplified = true;
                                    }
                                    else if (!Expressions.HasOperators(rest))
                                    {
                                        startIndex = rest;
                                        simplified = true;
                                    }
                                }
                            }
                            if (!simplified)
                                startIndex = text + ".Length - " + length;
                        }

                        int closeIndex = Parentheses.FindClose(line, openIndex);
                        if (closeIndex == -1)
                            return changed;
                        if (isSimple)
                        {
                            // The new text is inserted after the closing parenthesis and the old
                            // call is removed afterwards, so pos and closeIndex stay valid between
                            // the two edits.
                            if (isString || typeName.Length == 0)
                                line = line.Insert(closeIndex + 1, text + ".Substring(" + startIndex + ")");
                            else
                                line = line.Insert(closeIndex + 1, text + ".ToString().Substring(" + startIndex + ")");
                        }
                        else if (isString)
                            line = line.Insert(closeIndex + 1, "(" + text + ").Substring(" + startIndex + ")");
                        else
                            line = line.Insert(closeIndex + 1, "System.Convert.ToString(" + text + ").Substring(" + startIndex + ")");

                        line = line.Remove(pos, 1 + closeIndex - pos);

                        changed = true;
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts Left(s, n) into "s.Substring(0, n)", with lowercase "substring" and "toString" for
    /// Java. Simple typed non-string arguments get a ToString call. Compound strings are
    /// parenthesized. Compound non-strings are cast or converted per target.
    /// </summary>
    private static bool ConvertLeft(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.Left".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.Left", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.Left".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.Left".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return changed;
                string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    if (args.Length == 2)
                    {
                        string text = args[0].Trim();
                        string length = args[1].Trim();
                        string typeName = TypeInfo.GetTypeName(text, false);
                        bool isString = TypeInfo.ParseType(typeName) == DataType.String;
                        bool isSimple;
                        if (Expressions.IsCompound(text))
                            isSimple = false;
                        else
                            isSimple = true;
                        if (isSimple)
                        {
                            if (isString || typeName.Length == 0)
                            {
                                if (App.ToJava)
                                    line = line.Insert(closeIndex + 1, text + ".substring(0, " + length + ")");
                                else
                                    line = line.Insert(closeIndex + 1, text + ".Substring(0, " + length + ")");
                            }
                            else if (App.ToJava)
                                line = line.Insert(closeIndex + 1, text + ".toString().substring(0, " + length + ")");
                            else
                                line = line.Insert(closeIndex + 1, text + ".ToString().Substring(0, " + length + ")");
                        }
                        else if (isString)
                        {
                            if (App.ToJava)
                                line = line.Insert(closeIndex + 1, "(" + text + ").substring(0, " + length + ")");
                            else
                                line = line.Insert(closeIndex + 1, "(" + text + ").Substring(0, " + length + ")");
                        }
                        else if (App.ToJava)
                            line = line.Insert(closeIndex + 1, "((String)(" + text + ")).substring(0, " + length + ")");
                        else if (App.ToCSharp)
                            line = line.Insert(closeIndex + 1, "((string)(" + text + ")).Substring(0, " + length + ")");
                        else if (App.ToCpp)
                            line = line.Insert(closeIndex + 1, "Convert::ToString(" + text + ").Substring(0, " + length + ")");

                        // Removing the original call after inserting the new text right after it
                        // leaves only the new text at pos.
                        line = line.Remove(pos, 1 + closeIndex - pos);

                        changed = true;
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts two-argument Format calls whose style is a string literal into ToString with a .NET
    /// format string. For example Format(x, "Currency") becomes "x.ToString(\"C\")", and a custom
    /// style such as "0.00" is passed through unchanged. A non-literal style, or one of the styles
    /// mapped to "" below, leaves the call as written.
    /// </summary>
    private static bool ConvertFormat(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.Format".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.Format", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.Format".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.Format".Length;
                string contents = Parentheses.GetContents(line, openIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    if (args.Length == 2)
                    {
                        string value = args[0].Trim();
                        string style = args[1].Trim();
                        string format = "";
                        if (CodeText.IsStringLiteral(style))
                        {
                            // The switch sees the literal without its surrounding quotes, and
                            // matching is case-sensitive.
                            switch (style.Substring(1, style.Length - 2))
                            {
                                case "Percent":
                                case "Yes/No":
                                case "On/Off":
                                case "True/False":
                                case "P":
                                case "p":
                                    // An empty format means there is no direct format string for
                                    // this style, so the call is not converted.
                                    format = "";
                                    break;
                                case "Currency":
                                    format = "C";
                                    break;
                                case "Scientific":
                                    format = "E2";
                                    break;
                                case "Fixed":
                                    format = "F";
                                    break;
                                case "General Number":
                                    format = "G";
                                    break;
                                case "Standard":
                                    format = "N";
                                    break;
                                case "General Date":
                                    format = "G";
                                    break;
                                case "Long Date":
                                    format = "D";
                                    break;
                                case "Short Date":
                                    format = "d";
                                    break;
                                case "Long Time":
                                    format = "T";
                                    break;
                                case "Short Time":
                                    format = "t";
                                    break;
                                default:
                                    format = style.Substring(1, style.Length - 2);
                                    break;
                            }
                        }

                        // Reached only when the style gave a format string; calls with a
                        // non-literal style never get here.
                        if (format.Length > 0)
                        {
                            bool isSimple;
                            if (Expressions.IsCompound(value))
                                isSimple = false;
                            else
                                isSimple = true;
                            format = "\"" + format + "\"";
                            int closeIndex = Parentheses.FindClose(line, openIndex);
                            if (closeIndex == -1)
                                return changed;
                            // A compound value such as "a + b" is parenthesized before
                            // ".ToString(...)".
                            if (isSimple)
                                line = line.Insert(closeIndex + 1, value + ".ToString(" + format + ")");
                            else
                                line = line.Insert(closeIndex + 1, "(" + value + ").ToString(" + format + ")");

                            line = line.Remove(pos, 1 + closeIndex - pos);

                            changed = true;
                        }
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts Mid(s, start[, length]) used as a function into Substring, with the start passed
    /// through Numbers.ToZeroBased because Mid counts from 1. Mid(s, i, 3) becomes
    /// "s.Substring(&lt;zero-based i&gt;, 3)". Typed non-strings get ".ToString()". Compound
    /// non-strings are cast or converted per target. Java uses lowercase member names.
    /// </summary>
    private static bool ConvertMid(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.Mid".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.Mid", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.Mid".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.Mid".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return changed;
                // A call followed by a single '=' is an assignment target (the Mid statement) and
                // is left alone. A following '==' comparison, or no '=' at all, allows conversion.
                if (closeIndex + 1 >= line.Length || CodeText.IsAt(line, closeIndex + 1, "==", true, true, true) || !CodeText.IsAt(line, closeIndex + 1, '=', true))
                {
                    string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                    if (contents.Length != 0)
                    {
                        string[] args = CodeText.SplitArguments(contents, ',', false);
                        if (args.Length > 1)
                        {
                            string text = args[0].Trim();
                            string typeName = TypeInfo.GetTypeName(text, false);
                            bool isString = TypeInfo.ParseType(typeName) == DataType.String;
                            bool isSimple;
                            if (Expressions.IsCompound(text))
                                isSimple = false;
                            else
                                isSimple = true;
                            string start = Numbers.ToZeroBased(args[1].Trim());
                            // Here the old call is removed first and the new text is inserted at
                            // pos. Nothing to the right of pos is read again, so the order is
                            // safe.
                            line = line.Remove(pos, 1 + closeIndex - pos);
                            if (args.Length == 3)
                            {
                                string length = args[2].Trim();
                                if (isSimple)
                                {
                                    if (!isString && typeName.Length > 0)
                                    {
                                        if (App.ToJava)
                                            line = line.Insert(pos, text + ".toString().substring(" + start + ", " + length + ")");
                                        else
                                            line = line.Insert(pos, text + ".ToString().Substring(" + start + ", " + length + ")");
                                    }
                                    else if (App.ToJava)
                                        line = line.Insert(pos, text + ".substring(" + start + ", " + length + ")");
                                    else
                                        line = line.Insert(pos, text + ".Substring(" + start + ", " + length + ")");
                                }
                                else if (isString)
                                {
                                    if (App.ToJava)
                                        line = line.Insert(pos, "(" + text + ").substring(" + start + ", " + length + ")");
                                    else
                                        line = line.Insert(pos, "(" + text + ").Substring(" + start + ", " + length + ")");
                                }
                                else if (App.ToJava)
                                    line = line.Insert(pos, "((String)(" + text + ")).substring(" + start + ", " + length + ")");
                                else if (App.ToCSharp)
                                    line = line.Insert(pos, "((string)(" + text + ")).Substring(" + start + ", " + length + ")");
                                else if (App.ToCpp)
                                    line = line.Insert(pos, "Convert::ToString(" + text + ").Substring(" + start + ", " + length + ")");
                            }
                            else
                            {
                                if (isSimple)
                                {
                                    if (!isString && typeName.Length > 0)
                                    {
                                        if (App.ToJava)
                                            line = line.Insert(pos, text + ".toString().substring(" + start + ")");
                                        else
                                            line = line.Insert(pos, text + ".ToString().Substring(" + start + ")");
                                    }
                                    else if (App.ToJava)
                                        line = line.Insert(pos, text + ".substring(" + start + ")");
                                    else
                                        line = line.Insert(pos, text + ".Substring(" + start + ")");
                                }
                                else if (isString)
                                {
                                    if (App.ToJava)
                                        line = line.Insert(pos, "(" + text + ").substring(" + start + ")");
                                    else
                                        line = line.Insert(pos, "(" + text + ").Substring(" + start + ")");
                                }
                                else if (App.ToJava)
                                    line = line.Insert(pos, "((String)(" + text + ")).substring(" + start + ")");
                                else if (App.ToCSharp)
                                    line = line.Insert(pos, "((string)(" + text + ")).Substring(" + start + ")");
                                else if (App.ToCpp)
                                    line = line.Insert(pos, "Convert::ToString(" + text + ").Substring(" + start + ")");
                            }
                            changed = true;
                        }
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts Replace(s, find, with) into a string Replace call. Optional arguments are accepted
    /// only when they equal the defaults: start 1, count -1, binary comparison, or left empty.
    /// Replace(s, "a", "b", 1, -1, CompareMethod.Binary) and Replace(s, "a", "b") both become
    /// "s.Replace(\"a\", \"b\")", while Replace(s, "a", "b", 2) is left as written. Java uses
    /// "replace", and non-string text is converted as in ConvertLeft.
    /// </summary>
    private static bool ConvertReplace(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.Replace".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.Replace", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.Replace".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.Replace".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return changed;
                string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    // First filter for four-argument calls: the fourth argument must be a default
                    // start or a named argument other than Start:=. Calls with any other argument
                    // count pass this test.
                    if (args.Length != 4 || (TextSearch.IndexOfOrdinal(args[3], ":=") != -1 && TextSearch.IndexOfOrdinal(args[3], "Start:=") <= -1) || IsDefaultStart(args[3]))
                    {
                        // Accepted shapes: three arguments; four with a binary compare, default
                        // start or default count; five with an empty or default start (or count)
                        // followed by a default count or binary compare; six with default or empty
                        // start and count and a binary compare.
                        if (args.Length == 3 || (args.Length == 4 && IsBinaryCompare(args[3])) || (args.Length == 4 && IsDefaultStart(args[3])) || (args.Length == 4 && IsDefaultCount(args[3])) || (args.Length == 5 && (args[3].Trim().Length == 0 || IsDefaultStart(args[3])) && IsDefaultCount(args[4])) || (args.Length == 5 && (args[3].Trim().Length == 0 || IsDefaultStart(args[3])) && IsBinaryCompare(args[4])) || (args.Length == 5 && (args[3].Trim().Length == 0 || IsDefaultCount(args[3])) && IsBinaryCompare(args[4])) || (args.Length == 6 && (args[3].Trim().Length == 0 || IsDefaultStart(args[3])) && (args[4].Trim().Length == 0 || IsDefaultCount(args[4])) && IsBinaryCompare(args[5])))
                        {
                            string text = args[0].Trim();
                            string find = args[1].Trim();
                            string replacement = args[2].Trim();
                            string typeName = TypeInfo.GetTypeName(text, false);
                            bool isString = TypeInfo.ParseType(typeName) == DataType.String;
                            bool isSimple;
                            if (Expressions.IsCompound(text))
                                isSimple = false;
                            else
                                isSimple = true;

                            if (isSimple)
                            {
                                if (isString || typeName.Length == 0)
                                {
                                    if (App.ToJava)
                                        line = line.Insert(closeIndex + 1, text + ".replace(" + find + ", " + replacement + ")");
                                    else
                                        line = line.Insert(closeIndex + 1, text + ".Replace(" + find + ", " + replacement + ")");
                                }
                                else if (App.ToJava)
                                    line = line.Insert(closeIndex + 1, text + ".toString().replace(" + find + ", " + replacement + ")");
                                else
                                    line = line.Insert(closeIndex + 1, text + ".ToString().Replace(" + find + ", " + replacement + ")");
                            }
                            else if (isString)
                            {
                                if (App.ToJava)
                                    line = line.Insert(closeIndex + 1, "(" + text + ").replace(" + find + ", " + replacement + ")");
                                else
                                    line = line.Insert(closeIndex + 1, "(" + text + ").Replace(" + find + ", " + replacement + ")");
                            }
                            else if (App.ToJava)
                                line = line.Insert(closeIndex + 1, "((String)(" + text + ")).replace(" + find + ", " + replacement + ")");
                            else if (App.ToCSharp)
                                line = line.Insert(closeIndex + 1, "((string)(" + text + ")).Replace(" + find + ", " + replacement + ")");
                            else if (App.ToCpp)
                                line = line.Insert(closeIndex + 1, "Convert::ToString(" + text + ").Replace(" + find + ", " + replacement + ")");

                            line = line.Remove(pos, 1 + closeIndex - pos);

                            changed = true;
                        }
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Uses an ends-with test, so qualified forms such as
    /// "Microsoft.VisualBasic.CompareMethod.Binary" also count.
    /// </summary>
    private static bool IsBinaryCompare(string argument)
    {
        return TextSearch.EndsWithOrdinal(argument, "CompareMethod.Binary") || TextSearch.EndsWithOrdinal(argument, "vbBinaryCompare");
    }

    /// <summary>
    /// Same ends-with rule for text comparison, for example "CompareMethod.Text" or
    /// "vbTextCompare".
    /// </summary>
    private static bool IsTextCompare(string argument)
    {
        return TextSearch.EndsWithOrdinal(argument, "CompareMethod.Text") || TextSearch.EndsWithOrdinal(argument, "vbTextCompare");
    }

    /// <summary>
    /// Accepts only the exact trimmed texts "1" and "Start:=1"; "Start := 1" with spaces does not
    /// match.
    /// </summary>
    private static bool IsDefaultStart(string argument)
    {
        return argument.Trim() == "1" || argument.Trim() == "Start:=1";
    }

    /// <summary>
    /// Accepts only the trimmed texts "-1" and "Count:=-1".
    /// </summary>
    private static bool IsDefaultCount(string argument)
    {
        return argument.Trim() == "-1" || argument.Trim() == "Count:=-1";
    }

    /// <summary>
    /// Converts InStr into "target.IndexOf(find[, start]) + 1", which returns a 1-based position
    /// like InStr. The argument layout depends on the count: (text, find); (text, find, compare)
    /// when the third argument is a compare constant, otherwise (start, text, find); or (start,
    /// text, find, compare). A start of "0" is left out of the IndexOf call. Text comparison
    /// uppercases both the target and the search text.
    /// </summary>
    private static bool ConvertInStr(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.InStr".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.InStr", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.InStr".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.InStr".Length;
                string contents = Parentheses.GetContents(line, openIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    string start = "";
                    string text = "";
                    string find = "";
                    bool ignoreCase = false;
                    if (args.Length >= 2 && args.Length <= 4)
                    {
                        if (args.Length == 2)
                        {
                            start = "0";
                            text = args[0].Trim();
                            find = args[1].Trim();
                            ignoreCase = false;
                        }
                        else if (args.Length == 4)
                        {
                            // An explicit start is converted through Numbers.ToZeroBased because
                            // InStr counts from 1 while IndexOf counts from 0.
                            start = Numbers.ToZeroBased(args[0]);
                            text = args[1].Trim();
                            find = args[2].Trim();
                            ignoreCase = IsTextCompare(args[3].Trim());
                        }
                        else if (args.Length == 3)
                        {
                            string last = args[2].Trim();
                            if (IsBinaryCompare(last) || IsTextCompare(last))
                            {
                                start = "0";
                                text = args[0].Trim();
                                find = args[1].Trim();
                                ignoreCase = IsTextCompare(last);
                            }
                            else
                            {
                                start = Numbers.ToZeroBased(args[0]);
                                text = args[1].Trim();
                                find = args[2].Trim();
                                ignoreCase = false;
                            }
                        }

                        string typeName = TypeInfo.GetTypeName(text, false);
                        string target;
                        // A typed non-string target gets ToString; an untyped one is used as
                        // written.
                        if (TypeInfo.ParseType(typeName) == DataType.String || typeName.Length == 0)
                            target = text;
                        else if (App.ToJava)
                            target = text + ".toString()";
                        else
                            target = text + ".ToString()";

                        if (App.ToJava || App.ToCpp || App.ToCSharp || App.ToPython)
                        {
                            if (ignoreCase)
                            {
                                string upperCall;
                                if (App.ToJava)
                                    upperCall = "toUpperCase()";
                                else if (App.ToCpp || App.ToCSharp)
                                    upperCall = "ToUpper()";
                                else if (App.ToPython)
                                    upperCall = "upper()";
                                else
                                    return false;
                                // Compound operands are parenthesized before the uppercase call,
                                // so "a + b" becomes "(a + b).ToUpper()".
                                if (Expressions.IsCompound(target))
                                    target = "(" + target + ")." + upperCall;
                                else
                                    target = target + "." + upperCall;
                                if (Expressions.IsCompound(find))
                                    find = "(" + find + ")." + upperCall;
                                else
                                    find = find + "." + upperCall;
                            }
                        }

                        int closeIndex = Parentheses.FindClose(line, openIndex);
                        if (closeIndex == -1)
                            return changed;

                        // NeedsParentheses looks at the characters around the original call to
                        // decide whether the "+ 1" form can stand bare.
                        bool parenthesize = NeedsParentheses(line, pos, closeIndex);
                        // For example "x * InStr(s, y)" becomes "x * (s.IndexOf(y) + 1)", while "i
                        // = InStr(s, y)" stays bare as "i = s.IndexOf(y) + 1".
                        string replacement = (parenthesize ? "(" : "") + target + ".IndexOf(" + find + ((start == "0") ? "" : ", " + start) + ") + 1" + (parenthesize ? ")" : "");
                        line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, replacement);
                        // If the original call was already in parentheses, the result would be
                        // doubled, as in "((s.IndexOf(y) + 1))". This collapses it to one pair.
                        // String.Replace does this for every such occurrence in the line.
                        if (parenthesize)
                            line = line.Replace("(" + replacement + ")", replacement);
                        changed = true;
                    }
                }
            }
        }
        // Removes a "+ 1" that is cancelled by a following "- 1": "i = InStr(s, y) - 1" becomes "i
        // = s.IndexOf(y) + 1 - 1" and then "i = s.IndexOf(y)".
        if (changed)
            line = CodeText.ReplaceWord(line, " + 1 - 1", "", true, false, true);
        return changed;
    }

    /// <summary>
    /// Converts InStrRev(text, find[, start[, compare]]) into "target.LastIndexOf(find[, start]) +
    /// 1". A start of -1 (search from the end), written or omitted, is left out of the call; any
    /// other start goes through Numbers.ToZeroBased. Text comparison and parenthesizing work as in
    /// ConvertInStr.
    /// </summary>
    private static bool ConvertInStrRev(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.InStrRev".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.InStrRev", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.InStrRev".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.InStrRev".Length;
                string contents = Parentheses.GetContents(line, openIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    if (args.Length >= 2 && args.Length <= 4)
                    {
                        bool ignoreCase = false;
                        string start = "";
                        string text = args[0].Trim();
                        string find = args[1].Trim();
                        if (args.Length == 2)
                        {
                            start = "-1";
                            ignoreCase = false;
                        }
                        else if (args.Length >= 3)
                        {
                            if (args[2].Trim() == "-1")
                                start = "-1";
                            else
                                start = Numbers.ToZeroBased(args[2].Trim());
                            ignoreCase = args.Length == 4 && IsTextCompare(args[3].Trim());
                        }

                        string typeName = TypeInfo.GetTypeName(text, false);
                        string target;
                        if (TypeInfo.ParseType(typeName) == DataType.String || typeName.Length == 0)
                            target = text;
                        else if (App.ToJava)
                            target = text + ".toString()";
                        else
                            target = text + ".ToString()";

                        if (App.ToJava || App.ToCpp || App.ToCSharp || App.ToPython)
                        {
                            if (ignoreCase)
                            {
                                string upperCall;
                                if (App.ToJava)
                                    upperCall = "toUpperCase()";
                                else if (App.ToCpp || App.ToCSharp)
                                    upperCall = "ToUpper()";
                                else if (App.ToPython)
                                    upperCall = "upper()";
                                else
                                    return false;
                                if (Expressions.IsCompound(target))
                                    target = "(" + target + ")." + upperCall;
                                else
                                    target = target + "." + upperCall;
                                if (Expressions.IsCompound(find))
                                    find = "(" + find + ")." + upperCall;
                                else
                                    find = find + "." + upperCall;
                            }
                        }

                        int closeIndex = Parentheses.FindClose(line, openIndex);
                        if (closeIndex == -1)
                            return changed;

                        bool parenthesize = NeedsParentheses(line, pos, closeIndex);
                        string replacement;
                        // Without a start argument, LastIndexOf searches from the end of the
                        // string, which matches InStrRev's -1 default.
                        if (start == "-1")
                            replacement = (parenthesize ? "(" : "") + target + ".LastIndexOf(" + find + ") + 1" + (parenthesize ? ")" : "");
                        else
                            replacement = (parenthesize ? "(" : "") + target + ".LastIndexOf(" + find + ", " + start + ") + 1" + (parenthesize ? ")" : "");
                        line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, replacement);
                        // Collapses a doubled pair of parentheses left by the wrapping, as in
                        // ConvertInStr.
                        if (parenthesize)
                            line = line.Replace("(" + replacement + ")", replacement);
                        changed = true;
                    }
                }
            }
        }
        // Removes a "+ 1" directly cancelled by "- 1", as in ConvertInStr.
        if (changed)
            line = CodeText.ReplaceWord(line, " + 1 - 1", "", true, false, true);
        return changed;
    }

    /// <summary>
    /// Decides whether the "x.IndexOf(y) + 1" result must be wrapped. It is left bare only when a
    /// plus, comparison, assignment, comma or opening parenthesis comes before it and a
    /// low-precedence token or closing parenthesis comes after it, or the call ends the line.
    /// Anything else, such as a minus before it or multiplication, needs the parentheses.
    /// </summary>
    private static bool NeedsParentheses(string line, int start, int end)
    {
        // At index 0 there is nothing in front of the call that could bind to it, so the result
        // can stay bare.
        if (start == 0)
            return false;

        char previous = CodeText.PreviousNonSpaceChar(line, start - 1);
        switch (previous)
        {
            case '(':
            case '+':
            case ',':
            case '<':
            case '=':
            case '>':
                // When the closing parenthesis ends the line there is nothing after the call
                // either.
                if (end == line.Length - 1)
                    return false;
                switch (CodeText.NextNonSpaceChar(line, end + 1))
                {
                    case '!':
                    case ')':
                    case '+':
                    case ',':
                    case '-':
                    case '<':
                    case '=':
                    case '>':
                        return false;
                }
                break;
        }
        // Every case not returned above, including a call preceded by '-', '*' or '!', gets
        // parentheses.
        return true;
    }

    /// <summary>
    /// Converts Split into a string Split call with char delimiters. A missing delimiter becomes "
    /// "c. A one-character string literal gets a "c" suffix, so "," becomes ","c. A limit of -1 is
    /// dropped, and any other limit needs the char-array overload. Text comparison passes both the
    /// lowercase and uppercase form of the delimiter. For example Split(s, "x", 3,
    /// CompareMethod.Text) becomes "s.Split(new char[] {\"x\"c, \"X\"c}, 3)". A delimiter that is
    /// not a literal and not inferred as Char leaves the call as written.
    /// </summary>
    private static bool ConvertSplit(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Strings.Split".Length)
            return false;

        bool changed = false;
        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Strings.Split", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return false;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Strings.Split".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Strings.Split".Length;
                string contents = Parentheses.GetContents(line, openIndex);
                if (contents.Length != 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    if (args.Length != 0 && args.Length <= 4)
                    {
                        string text = args[0].Trim();
                        bool isLiteral = false;
                        string delimiter = "";
                        if (args.Length > 1)
                        {
                            delimiter = args[1].Trim();
                            if (CodeText.IsCharacterLiteral(delimiter))
                            {
                                isLiteral = true;
                                // Only a string literal of exactly three characters, one character
                                // between quotes, gets the char suffix.
                                if (CodeText.IsStringLiteral(delimiter) && delimiter.Length == 3)
                                    delimiter += "c";
                            }
                            else if (TypeInfo.InferType(delimiter) != DataType.Char)
                                continue;
                        }
                        else
                            delimiter = "\" \"c";

                        string limit;
                        if (args.Length > 2)
                        {
                            limit = args[2].Trim();
                            if (limit == "-1")
                                limit = "";
                        }
                        else
                            limit = "";

                        bool ignoreCase = args.Length == 4 && IsTextCompare(args[3].Trim());

                        string typeName = TypeInfo.GetTypeName(text, false);
                        string target;
                        if (TypeInfo.ParseType(typeName) == DataType.String || typeName.Length == 0)
                            target = text;
                        else if (App.ToJava)
                            target = text + ".toString()";
                        else
                            target = text + ".ToString()";

                        // A target containing operators is parenthesized so that ".Split" applies
                        // to the whole expression.
                        if (Expressions.HasOperators(target))
                            target = "(" + target + ")";

                        if (ignoreCase)
                        {
                            if (isLiteral)
                            {
                                // A literal delimiter is doubled only when its lowercase and
                                // uppercase forms differ; for "," they are the same, so it stays
                                // single.
                                if (delimiter[1].ToString().ToLower() != delimiter[1].ToString().ToUpper())
                                    delimiter = "\"" + delimiter[1].ToString().ToLower() + "\"c, \"" + delimiter[1].ToString().ToUpper() + "\"c";
                            }
                            else if (App.ToJava)
                                delimiter = "Character.toLowerCase(" + delimiter + "), Character.toUpperCase(" + delimiter + ")";
                            else if (App.ToCpp)
                                delimiter = "Char::ToLower(" + delimiter + "), Char::ToUpper(" + delimiter + ")";
                            else if (App.ToCSharp || App.ToPython)
                                delimiter = "char.ToLower(" + delimiter + "), char.ToUpper(" + delimiter + ")";
                        }

                        string replacement;
                        // With a limit, the delimiters go into a char array literal, written as
                        // array<Char> for C++, because the count overload needs an array.
                        if (limit.Length > 0)
                            replacement = target + (App.ToCpp ? ".Split(new array<Char> {" : ".Split(new char[] {") + delimiter + "}, " + limit + ")";
                        else
                            replacement = target + ".Split(" + delimiter + ")";

                        int closeIndex = Parentheses.FindClose(line, openIndex);
                        if (closeIndex == -1)
                            return changed;

                        line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, replacement);

                        changed = true;
                    }
                }
            }
        }
        return changed;
    }

    /// <summary>
    /// Converts Conversion calls. Hex and Oct are skipped for Python. Fix is handled before Int.
    /// Str becomes the target's string conversion. CTypeDynamic comes last. The line must contain
    /// '(' and '.' and, ignoring case, the module prefix.
    /// </summary>
    private static void ConvertConversion(ref string line)
    {
        if (line.IndexOf('(') == -1)
            return;

        if (line.IndexOf('.') == -1)
            return;

        if (line.Length < "Microsoft.VisualBasic.Conversion".Length || TextSearch.IndexOfIgnoreCase(line, "Microsoft.VisualBasic.Conversion") == -1)
            return;

        if (!App.ToPython)
        {
            ConvertHex(ref line);
            ConvertOct(ref line);
        }
        ConvertFix(ref line);
        ConvertInt(ref line);

        if (App.ToJava)
            line = CodeText.ReplaceIdentifier(line, "Microsoft.VisualBasic.Conversion.Str", "String.valueOf", true, false);
        else if (App.ToCSharp)
            ConvertToMemberAccess(ref line, "Str", "Conversion", "ToString()", DataType.None, "");
        else if (App.ToCpp)
            ConvertToMemberAccess(ref line, "Str", "Conversion", "ToString()", DataType.None, "");
        else if (App.ToPython)
            line = CodeText.ReplaceIdentifier(line, "Microsoft.VisualBasic.Conversion.Str", "str", true, false);

        ConvertCTypeDynamic(ref line);
    }

    /// <summary>
    /// Turns CTypeDynamic into a cast, scanning left to right. It accepts the generic form
    /// "CTypeDynamic(Of T)(value)" and the form "CTypeDynamic(value, GetType(T))". Both become
    /// "(T)value", or "(T)(value)" when the value contains operators.
    /// </summary>
    private static void ConvertCTypeDynamic(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length)
            return;

        int pos = -1;
        while ((pos = CodeText.IndexOfIdentifier(line, "Microsoft.VisualBasic.Conversion.CTypeDynamic", pos + 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length) == '(')
            {
                int openIndex = line.IndexOf('(', pos + "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length);
                // "(Of " right after the name marks the generic form; the value list is the next
                // parenthesized group.
                if (CodeText.IsAt(line, openIndex + 1, "Of ", true, false, true))
                {
                    int closeIndex = Parentheses.FindClose(line, openIndex);
                    if (closeIndex > -1 && CodeText.NextNonSpaceChar(line, closeIndex + 1) == '(')
                    {
                        int valueOpen = line.IndexOf('(', closeIndex + 1);
                        int valueClose = Parentheses.FindClose(line, valueOpen);
                        if (valueClose > -1)
                        {
                            string value = Parentheses.GetContents(line, valueOpen, valueClose);
                            if (value.Length > 0)
                            {
                                // Drops the "Of " prefix from the type list, so "Of Integer" gives
                                // "Integer".
                                string typeName = Parentheses.GetContents(line, openIndex).Substring("Of ".Length);
                                string cast;
                                if (Expressions.HasOperators(value))
                                    cast = "(" + typeName + ")(" + value + ")";
                                else
                                    cast = "(" + typeName + ")" + value;

                                // The replaced span runs from the name to the end of the value's
                                // parentheses, removing both groups.
                                line = TextSearch.ReplaceAt(line, pos, 1 + valueClose - pos, cast);
                            }
                        }
                    }
                }
                else
                {
                    string contents = Parentheses.GetContents(line, openIndex);
                    if (contents.Length > 0)
                    {
                        string[] args = CodeText.SplitArguments(contents, ',', false);
                        if (args.Length == 2)
                        {
                            string typeArgument = args[1].Trim();
                            // In the two-argument form the type must be written as GetType(...);
                            // other second arguments leave the call alone.
                            if (TextSearch.StartsWithOrdinal(typeArgument, "GetType("))
                            {
                                string value = args[0].Trim();
                                int typeOpen = typeArgument.IndexOf('(');
                                string typeName = Parentheses.GetContents(typeArgument, typeOpen);
                                string cast;
                                if (Expressions.HasOperators(value))
                                    cast = "(" + typeName + ")(" + value + ")";
                                else
                                    cast = "(" + typeName + ")" + value;
                                int closeIndex = Parentheses.FindClose(line, openIndex);
                                if (closeIndex == -1)
                                    return;

                                line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, cast);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts Hex. Java gets "Integer.toHexString(x).toUpperCase()". Other targets get
    /// "System.Convert.ToString(x, 16).ToUpper()", with a non-integral argument wrapped in
    /// System.Convert.ToInt64. For example Hex(d) with d a Double becomes
    /// "System.Convert.ToString(System.Convert.ToInt64(d), 16).ToUpper()". The uppercase call is
    /// added because Convert.ToString in base 16 returns lowercase digits.
    /// </summary>
    private static void ConvertHex(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Conversion.Hex".Length)
            return;

        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Conversion.Hex", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Conversion.Hex".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Conversion.Hex".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return;

                if (App.ToJava)
                {
                    // The suffix is inserted after the closing parenthesis first, which leaves
                    // openIndex and closeIndex valid for the argument edit and the rename that
                    // follow.
                    line = line.Insert(closeIndex + 1, ".toUpperCase()");
                }
                else
                {
                    line = line.Insert(closeIndex + 1, ".ToUpper()");
                    string argument = Parentheses.GetContents(line, openIndex, closeIndex);
                    // Convert.ToString with a base needs an integral value, so anything whose
                    // declared type is not integral is converted to Int64 first.
                    if (!TypeInfo.IsIntegralType(TypeInfo.GetTypeName(argument, false)))
                        argument = "System.Convert.ToInt64(" + argument + ")";
                    string arguments = argument + ", 16";
                    line = TextSearch.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, arguments);
                }

                if (App.ToJava)
                    line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Hex".Length, "Integer.toHexString");
                else
                    line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Hex".Length, "System.Convert.ToString");
            }
        }
    }

    /// <summary>
    /// Converts Oct the same way as ConvertHex, but in base 8 and without an uppercase call. The
    /// base argument and Int64 conversion are added only for C++ and C#. Java renames to
    /// "Integer.toOctalString" and keeps the argument as written.
    /// </summary>
    private static void ConvertOct(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Conversion.Oct".Length)
            return;

        int pos = line.Length;
        while (pos > 0 && (pos = CodeText.LastIndexOfIdentifier(line, "Microsoft.VisualBasic.Conversion.Oct", pos - 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Conversion.Oct".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Conversion.Oct".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return;
                if (App.ToCpp || App.ToCSharp)
                {
                    string argument = Parentheses.GetContents(line, openIndex, closeIndex);
                    if (!TypeInfo.IsIntegralType(TypeInfo.GetTypeName(argument, false)))
                        argument = (App.ToCpp ? "Convert::ToInt64(" : "System.Convert.ToInt64(") + argument + ")";
                    string arguments = argument + ", 8";
                    line = TextSearch.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, arguments);
                }

                if (App.ToJava)
                    line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Oct".Length, "Integer.toOctalString");
                else
                    line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Oct".Length, "System.Convert.ToString");
            }
        }
    }

    private static void ConvertInt(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Conversion.Int".Length)
            return;

        int pos = -1;
        while ((pos = CodeText.IndexOfIdentifier(line, "Microsoft.VisualBasic.Conversion.Int", pos + 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Conversion.Int".Length) == '(')
            {
                int openIndex = line.IndexOf('(', pos);
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex <= -1)
                    break;
                if (!CodeText.IsWordAt(line, pos - 1, "new", true, false, true))
                {
                    if (App.ToPython)
                        line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Int".Length, "Math.Floor");
                    else
                    {
                        string argument = Parentheses.GetContents(line, openIndex, closeIndex);
                        if (argument.Length > 0 && CodeText.SplitArguments(argument, ',', false).Length == 1)
                        {
                            string outerCast = "";
                            string innerCast = "";

                            string typeName;
                            string typeQualifier, typeSuffix;
                            // When the expression type cannot be found, the value is converted to
                            // double before flooring and back to an integer afterwards.
                            if (!TypeInfo.TryGetExpressionType(argument, out typeName, out typeQualifier, out typeSuffix, false, false))
                            {
                                innerCast = "System.Convert.ToDouble";
                                outerCast = "System.Convert.ToInt32";
                            }
                            else
                            {
                                DataType argumentType = TypeInfo.ParseType(typeName);
                                switch (argumentType)
                                {
                                    case DataType.Double:
                                        break;

                                    // A Decimal argument keeps the plain Math.Floor call outside
                                    // Java; Java casts to double inside and to BigDecimal outside.
                                    case DataType.Decimal:
                                        if (App.ToJava)
                                        {
                                            innerCast = "(double)";
                                            outerCast = "(java.math.BigDecimal)";
                                        }
                                        break;

                                    default:
                                        {
                                            DataType innerType;
                                            DataType outerType;
                                            switch (argumentType)
                                            {
                                                // An integral argument is widened to double for
                                                // Math.Floor (except in Java), and the result is
                                                // converted back to the argument's own type. For C#,
                                                // Int(n) with n an Int becomes
                                                // "<ForType(Int)>(System.Math.Floor((double)n))".
                                                case DataType.Int:
                                                case DataType.Long:
                                                case DataType.Short:
                                                    if (App.ToJava)
                                                        innerType = DataType.None;
                                                    else
                                                        innerType = DataType.Double;
                                                    outerType = argumentType;
                                                    break;

                                                case DataType.Float:
                                                    innerType = DataType.None;
                                                    outerType = argumentType;
                                                    break;

                                                // Byte and SByte results come back as Short; the
                                                // unsigned types below come back as the next wider
                                                // type: UShort as Int, UInt as Long, ULong as
                                                // Decimal.
                                                case DataType.Byte:
                                                case DataType.SByte:
                                                    if (App.ToJava)
                                                        innerType = DataType.None;
                                                    else
                                                        innerType = DataType.Double;
                                                    outerType = DataType.Short;
                                                    break;

                                                case DataType.UnsignedShort:
                                                    if (App.ToJava)
                                                        innerType = DataType.None;
                                                    else
                                                        innerType = DataType.Double;
                                                    outerType = DataType.Int;
                                                    break;

                                                case DataType.UnsignedInt:
                                                    if (App.ToJava)
                                                        innerType = DataType.None;
                                                    else
                                                        innerType = DataType.Double;
                                                    outerType = DataType.Long;
                                                    break;

                                                case DataType.UnsignedLong:
                                                    if (App.ToJava)
                                                        innerType = DataType.None;
                                                    else
                                                        innerType = DataType.Double;
                                                    outerType = DataType.Decimal;
                                                    break;

                                                // A String is converted to double for flooring, and
                                                // the result stays double.
                                                case DataType.String:
                                                    innerType = DataType.Double;
                                                    outerType = DataType.None;
                                                    break;

                                                case DataType.Object:
                                                    innerType = DataType.Double;
                                                    outerType = DataType.Int;
                                                    break;

                                                default:
                                                    innerType = DataType.Double;
                                                    outerType = DataType.None;
                                                    break;
                                            }

                                            if (innerType != DataType.None)
                                            {
                                                if (App.ToJava)
                                                    innerCast = "(" + TypeInfo.GetKeyword(innerType) + ")";
                                                else if (innerType == DataType.Double && TypeInfo.IsIntegralType(argumentType))
                                                {
                                                    if (App.ToCpp)
                                                        innerCast = "static_cast<" + TypeInfo.GetKeyword(innerType) + ">";
                                                    else if (App.ToCSharp)
                                                        innerCast = "(" + TypeInfo.GetKeyword(innerType) + ")";
                                                }
                                                else
                                                    innerCast = ConversionMethods.ForType(innerType);
                                            }
                                            if (outerType != DataType.None)
                                            {
                                                if (App.ToJava)
                                                    outerCast = "(" + TypeInfo.GetKeyword(outerType) + ")";
                                                else
                                                    outerCast = ConversionMethods.ForType(outerType);
                                            }
                                            break;
                                        }
                                }
                            }

                            // The extra ")" for the outer conversion goes just before the call's
                            // own closing parenthesis, so the call's ")" closes Floor and the new
                            // one closes the outer conversion. Edits then move right to left:
                            // argument, then name.
                            if (outerCast.Length > 0)
                                line = line.Insert(closeIndex, ")");
                            if (innerCast.Length > 0)
                            {
                                // An inner cast that starts with '(' is a cast keyword, which
                                // needs parentheses around the argument only when it contains
                                // operators. A method-style conversion always gets them.
                                if (TextSearch.StartsWithChar(innerCast, '('))
                                {
                                    if (Expressions.HasOperators(argument))
                                        line = TextSearch.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, innerCast + "(" + argument + ")");
                                    else
                                        line = TextSearch.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, innerCast + argument);
                                }
                                else
                                    line = TextSearch.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, innerCast + "(" + argument + ")");
                            }

                            // The name is replaced last because the argument edit lies after pos.
                            // With an outer cast it becomes "outer(System.Math.Floor", whose "("
                            // pairs with the ")" inserted above.
                            if (outerCast.Length > 0)
                                line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Int".Length, outerCast + "(System.Math.Floor");
                            else
                                line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Int".Length, "System.Math.Floor");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Converts a single-argument Fix into an int truncation, which rounds toward zero like Fix:
    /// static_cast&lt;int&gt; for C++, int for Python and "(int)" elsewhere. Only the name is
    /// replaced, so the original parentheses remain around the argument.
    /// </summary>
    private static void ConvertFix(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Conversion.Fix".Length)
            return;

        int pos = -1;
        while ((pos = CodeText.IndexOfIdentifier(line, "Microsoft.VisualBasic.Conversion.Fix", pos + 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Conversion.Fix".Length) == '(')
            {
                int openIndex = line.IndexOf('(', pos);
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex <= -1)
                    break;
                string argument = Parentheses.GetContents(line, openIndex, closeIndex);
                if (argument.Length > 0 && CodeText.SplitArguments(argument, ',', false).Length == 1)
                {
                    if (App.ToCpp)
                        line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Fix".Length, "static_cast<int>");
                    else if (App.ToPython)
                        line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Fix".Length, "int");
                    else
                        line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Conversion.Fix".Length, "(int)");
                }
            }
        }
    }

    /// <summary>
    /// Removes the library prefix from MsgBox and from the MsgBoxStyle and MsgBoxResult enums,
    /// leaving short names. Then it converts IIf.
    /// </summary>
    private static void ConvertInteraction(ref string line, ConversionContext context)
    {
        line = CodeText.ReplaceWord(line, "Microsoft.VisualBasic.Interaction.MsgBox", "MsgBox", true, false, false);
        line = CodeText.ReplaceWord(line, "Microsoft.VisualBasic.MsgBoxStyle.", "MsgBoxStyle.", true, false, false);
        line = CodeText.ReplaceWord(line, "Microsoft.VisualBasic.MsgBoxResult.", "MsgBoxResult.", true, false, false);
        ConvertIIf(ref line);
    }

    /// <summary>
    /// Renames a three-argument IIf call to TernaryHelper.MethodName and keeps its arguments as
    /// written. Calls with any other argument count keep their qualified name.
    /// </summary>
    private static void ConvertIIf(ref string line)
    {
        if (line.IndexOf('.') == -1)
            return;
        if (line.IndexOf('(') == -1)
            return;
        if (line.Length < "Microsoft.VisualBasic.Interaction.IIf".Length)
            return;

        int pos = -1;
        while (line.Length > pos + 1 && (pos = CodeText.IndexOfIdentifier(line, "Microsoft.VisualBasic.Interaction.IIf", pos + 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Interaction.IIf".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Interaction.IIf".Length;
                string contents = Parentheses.GetContents(line, openIndex);
                if (contents.Length != 0 && CodeText.SplitArguments(contents, ',', false).Length == 3)
                    line = TextSearch.ReplaceAt(line, pos, "Microsoft.VisualBasic.Interaction.IIf".Length, TernaryHelper.MethodName);
            }
        }
    }

    /// <summary>
    /// Checks for Err first, because qualified Err usage can appear without any other call. It then
    /// converts IsNothing, UBound and LBound, which all require '('.
    /// </summary>
    private static void ConvertInformation(ref string line)
    {
        if (line.IndexOf('.') == -1)
            return;

        CheckErrUsage(line);

        if (line.IndexOf('(') == -1)
            return;

        ConvertIsNothing(ref line);
        ConvertUBound(ref line);
        ConvertLBound(ref line);
    }

    /// <summary>
    /// Adds one CallToVBErrFunction warning per line when "Information.Err" appears as a word,
    /// however many times it occurs.
    /// </summary>
    private static void CheckErrUsage(string line)
    {
        if (CodeText.IndexOfWord(line, "Information.Err", 0, false, false) > -1)
            Warnings.Add(WarningType.CallToVBErrFunction);
    }

    /// <summary>
    /// Converts UBound into GetUpperBound. UBound(a) becomes "a.GetUpperBound(0)". UBound(a, 2)
    /// passes its dimension through Numbers.ToZeroBased because UBound numbers dimensions from 1.
    /// C++ uses "-&gt;" instead of ".".
    /// </summary>
    private static void ConvertUBound(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Information.UBound".Length)
            return;

        int pos = -1;
        while (line.Length > pos + 1 && (pos = CodeText.IndexOfIdentifier(line, "Microsoft.VisualBasic.Information.UBound", pos + 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Information.UBound".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Information.UBound".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return;
                string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                if (contents.Length > 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    string array = args[0].Trim();
                    string dimension;
                    if (args.Length == 1)
                    {
                        dimension = "0";
                    }
                    else if (args.Length == 2)
                    {
                        dimension = args[1].Trim();
                        dimension = Numbers.ToZeroBased(dimension);
                        // The two-argument form first reduces the parentheses to just the array
                        // text, so the single-argument edit below applies to both forms.
                        line = TextSearch.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, args[0].Trim());
                    }
                    else
                    {
                        continue;
                    }

                    // The array text right after "(" becomes "array.GetUpperBound(dimension", and
                    // the call's existing ")" closes it. Then "UBound(" is removed: "UBound(a)"
                    // becomes "UBound(a.GetUpperBound(0)" and then "a.GetUpperBound(0)".
                    if (App.ToCpp)
                        line = TextSearch.ReplaceAt(line, openIndex + 1, array.Length, array + "->GetUpperBound(" + dimension);
                    else
                        line = TextSearch.ReplaceAt(line, openIndex + 1, array.Length, array + ".GetUpperBound(" + dimension);
                    line = line.Remove(pos, "Microsoft.VisualBasic.Information.UBound".Length + 1);
                    // Tidies spaces that can remain next to the rebuilt parentheses.
                    line = CodeText.ReplaceWord(line, " )", ")", true, true, true);
                    line = CodeText.ReplaceWord(line, "( ", "(", true, true, true);
                }
            }
        }
    }

    /// <summary>
    /// Converts LBound into GetLowerBound, following the same steps and dimension rules as
    /// ConvertUBound.
    /// </summary>
    private static void ConvertLBound(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Information.LBound".Length)
            return;

        int pos = -1;
        while (line.Length > pos + 1 && (pos = CodeText.IndexOfIdentifier(line, "Microsoft.VisualBasic.Information.LBound", pos + 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Information.LBound".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Information.LBound".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return;
                string contents = Parentheses.GetContents(line, openIndex, closeIndex);
                if (contents.Length > 0)
                {
                    string[] args = CodeText.SplitArguments(contents, ',', false);
                    string array = args[0].Trim();
                    string dimension;
                    if (args.Length == 1)
                    {
                        dimension = "0";
                    }
                    else if (args.Length == 2)
                    {
                        dimension = args[1].Trim();
                        dimension = Numbers.ToZeroBased(dimension);
                        line = TextSearch.ReplaceAt(line, openIndex + 1, closeIndex - openIndex - 1, args[0].Trim());
                    }
                    else
                    {
                        continue;
                    }

                    if (App.ToCpp)
                        line = TextSearch.ReplaceAt(line, openIndex + 1, array.Length, array + "->GetLowerBound(" + dimension);
                    else
                        line = TextSearch.ReplaceAt(line, openIndex + 1, array.Length, array + ".GetLowerBound(" + dimension);
                    line = line.Remove(pos, "Microsoft.VisualBasic.Information.LBound".Length + 1);
                    line = CodeText.ReplaceWord(line, " )", ")", true, true, true);
                    line = CodeText.ReplaceWord(line, "( ", "(", true, true, true);
                }
            }
        }
    }

    /// <summary>
    /// Converts IsNothing(x) into a null comparison, "x == &lt;Keywords.Null&gt;". A following "==
    /// true" is dropped. A following "== false" is dropped and turned into a leading '!'. A
    /// preceding '!' (written or added) makes it "x != &lt;Keywords.Null&gt;" and removes the '!'.
    /// For example "IsNothing(x) == false" becomes "!IsNothing(x)" and then "x != null" when
    /// Keywords.Null is "null".
    /// </summary>
    private static void ConvertIsNothing(ref string line)
    {
        if (line.Length < "Microsoft.VisualBasic.Information.IsNothing".Length)
            return;

        int pos = -1;
        while (line.Length > pos + 1 && (pos = CodeText.IndexOfIdentifier(line, "Microsoft.VisualBasic.Information.IsNothing", pos + 1, false)) > -1)
        {
            if (App.Cancelled)
                return;
            if (CodeText.NextNonSpaceChar(line, pos + "Microsoft.VisualBasic.Information.IsNothing".Length) == '(')
            {
                int openIndex = pos + "Microsoft.VisualBasic.Information.IsNothing".Length;
                int closeIndex = Parentheses.FindClose(line, openIndex);
                if (closeIndex == -1)
                    return;
                string argument = Parentheses.GetContents(line, openIndex, closeIndex);
                if (argument.Length > 0)
                {
                    string comparison;
                    if (closeIndex + 1 < line.Length && CodeText.IsAt(line, closeIndex + 1, "== ", true, false, true))
                    {
                        int equalsIndex = TextSearch.IndexOfOrdinal(line, "==", closeIndex + 1);
                        if (CodeText.IsAt(line, equalsIndex + "==".Length, "true", true, false, true))
                            line = line.Remove(equalsIndex, "== true".Length);
                        else if (CodeText.IsAt(line, equalsIndex + "==".Length, "false", true, false, true))
                        {
                            line = line.Remove(equalsIndex, "== false".Length);
                            // After the '!' is inserted at pos, every later index moves right by
                            // one, hence the three increments.
                            line = line.Insert(pos, "!");
                            pos++;
                            openIndex++;
                            closeIndex++;
                        }
                    }

                    if (pos > 0 && CodeText.PreviousNonSpaceChar(line, pos - 1) == '!')
                    {
                        comparison = argument + " != " + Keywords.Null;
                        // The replaced span starts at the '!' so that the negation is consumed
                        // together with the call.
                        int notIndex = line.LastIndexOf('!', pos - 1);
                        line = TextSearch.ReplaceAt(line, notIndex, 1 + closeIndex - notIndex, comparison);
                    }
                    else
                    {
                        comparison = argument + " == " + Keywords.Null;
                        line = TextSearch.ReplaceAt(line, pos, 1 + closeIndex - pos, comparison);
                    }
                }
            }
        }
    }

    #endregion

    #region Nested Types

    /// <summary>
    /// One library member: a function, property or constant, identified by its name and module. It
    /// knows how to find and qualify its own bare or partly qualified uses in a line. The kind set
    /// by the constructor decides which of Matches and the Qualify* methods apply to it.
    /// </summary>
    private sealed class Member
    {
        /// <summary>
        /// Methods, Properties or Fields. Only Fields members ever answer true in Matches.
        /// </summary>
        private readonly MemberKind kind;
        /// <summary>
        /// The module prefixed with "Microsoft.VisualBasic.", for example
        /// "Microsoft.VisualBasic.Strings". Every qualified replacement is built from it.
        /// </summary>
        private readonly string fullModuleName;
        /// <summary>
        /// Passed to SymbolResolver.IsUserSymbol when deciding whether an occurrence refers to user
        /// code; constants leave it null.
        /// </summary>
        private readonly MemberSignature signature;
        /// <summary>
        /// Passed to the word search in QualifyMethod; only Int sets it.
        /// </summary>
        private readonly bool matchCase;
        public readonly string Name;
        public readonly string ModuleName;

        /// <summary>
        /// Constructor for functions and properties. It builds the signature from the argument
        /// limits and return flag, with "maxArguments &gt; 0" passed as one of its flags, and picks
        /// the kind from isProperty.
        /// </summary>
        public Member(string name, string moduleName, int maxArguments, int minArguments, bool returnsValue, bool isProperty, bool matchCase = false)
        {
            Name = name;
            fullModuleName = "Microsoft.VisualBasic." + moduleName;
            ModuleName = moduleName;
            this.matchCase = matchCase;
            signature = new MemberSignature(returnsValue, false, isProperty, (maxArguments > 0), maxArguments, minArguments, false, true, false);
            if (isProperty)
                kind = MemberKind.Properties;
            else
                kind = MemberKind.Methods;
        }
        /// <summary>
        /// Constructor for constants: Fields kind, no signature, and matchCase left false.
        /// </summary>
        public Member(string name, string moduleName)
        {
            Name = name;
            fullModuleName = "Microsoft.VisualBasic." + moduleName;
            ModuleName = moduleName;
            kind = MemberKind.Fields;
        }

        /// <summary>
        /// Matches a constant by exact, case-sensitive name, or by a dotted name that equals its
        /// full name or is a dot-separated suffix of it. For vbCrLf, "Constants.vbCrLf" and
        /// "VisualBasic.Constants.vbCrLf" match while "Strings.vbCrLf" does not. Method and
        /// property members always return false.
        /// </summary>
        public bool Matches(string name)
        {
            if (kind == MemberKind.Fields)
            {
                if (Name == name)
                    return true;
                if (name.IndexOf('.') > -1)
                {
                    if (fullModuleName + "." + Name == name || TextSearch.EndsWithOrdinal(fullModuleName + "." + Name, "." + name))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Qualifies uses of this property, scanning the line from the end. Qualified uses are
        /// handled unless the qualifier already is the full module name. Bare uses are skipped
        /// while the module's gate is off, when the project declares the name as a method, field or
        /// property, when it is a lambda parameter in the line, or when " In " follows it (a loop
        /// variable). Each remaining use that SymbolResolver does not attribute to user code is
        /// replaced through ReplaceReference.
        /// </summary>
        public void QualifyProperty(ref string line, bool checkScope)
        {
            int pos = line.Length;
            while (pos > 0 && (pos = CodeText.LastIndexOfWord(line, Name, pos - 1, false)) > -1)
            {
                if (App.Cancelled)
                    return;
                int start;
                int dotIndex;
                string qualifier;
                if (Identifiers.IsQualified(line, pos, out dotIndex))
                {
                    qualifier = SymbolResolver.GetQualifier(line, pos);
                    // An occurrence that already carries the full module name needs no change.
                    if (CodeText.EqualsIgnoreCase(qualifier, fullModuleName))
                        continue;
                    // Finds where the qualifier text starts before the name, so "ControlChars.Tab"
                    // is replaced from the "C" of ControlChars onward.
                    start = TextSearch.LastIndexOfOrdinal(line, qualifier, pos - 1);
                }
                else
                {
                    if (ModuleName == "ControlChars" && !VisualBasicLibrary.ControlCharsEnabled || ModuleName == "FileIO.FileSystem" && !VisualBasicLibrary.FileSystemEnabled || (ProjectSymbols.Current.IsMethod(Name) || ProjectSymbols.Current.IsField(Name) || ProjectSymbols.Current.IsProperty(Name) || IsLambdaParameter(line, Name) || CodeText.IsAt(line, pos + Name.Length, " In ", false, false, true)))
                        continue;

                    start = pos;
                    qualifier = "";
                }

                // A line consisting only of this name is replaced outright, without asking
                // SymbolResolver.
                if (CodeText.EqualsIgnoreCase(line, Name))
                    line = fullModuleName + "." + Name;
                else if (!SymbolResolver.IsUserSymbol(line, pos, Name, qualifier, false, checkScope, CodeOrigin.CustomAssemblyCode, Scope.Global, signature, null, false, false, false, false))
                    ReplaceReference(ref line, start, qualifier, ModuleName, Name, fullModuleName + "." + Name);
            }
        }
        /// <summary>
        /// Qualifies uses of this constant in the same way as QualifyProperty, but with no module
        /// gate and no " In " check, and with a null signature passed to IsUserSymbol.
        /// </summary>
        public void QualifyConstant(ref string line, bool checkScope)
        {
            int pos = line.Length;
            while (pos > 0 && (pos = CodeText.LastIndexOfWord(line, Name, pos - 1, false)) > -1)
            {
                if (App.Cancelled)
                    return;
                int start;
                int dotIndex;
                string qualifier;
                if (Identifiers.IsQualified(line, pos, out dotIndex))
                {
                    qualifier = SymbolResolver.GetQualifier(line, pos);
                    if (CodeText.EqualsIgnoreCase(qualifier, fullModuleName))
                        continue;
                    start = TextSearch.LastIndexOfOrdinal(line, qualifier, pos - 1);
                }
                else
                {
                    if (ProjectSymbols.Current.IsMethod(Name) || ProjectSymbols.Current.IsField(Name) || ProjectSymbols.Current.IsProperty(Name) || IsLambdaParameter(line, Name))
                        continue;

                    start = pos;
                    qualifier = "";
                }

                if (CodeText.EqualsIgnoreCase(line, Name))
                    line = fullModuleName + "." + Name;
                else if (!SymbolResolver.IsUserSymbol(line, pos, Name, qualifier, true, checkScope, CodeOrigin.CustomAssemblyCode, Scope.Global, null, null, false, false, false, false))
                    ReplaceReference(ref line, start, qualifier, ModuleName, Name, fullModuleName + "." + Name);
            }
        }

        /// <summary>
        /// Qualifies uses of this function, scanning from the end of the line with the member's
        /// matchCase setting. A member that accepts arguments is looked for only on lines
        /// containing '('. Bare uses are skipped when FileIO.FileSystem is gated off, when the
        /// project declares the name as a method, local, field or property, or before " In ". A use
        /// without parentheses gets "()" appended, so "Beep" becomes
        /// "Microsoft.VisualBasic.Interaction.Beep()".
        /// </summary>
        public void QualifyMethod(ref string line, bool checkScope)
        {
            if (signature.MaxArguments > 0 && line.IndexOf('(') == -1)
                return;

            int pos = line.Length;
            while (pos > 0 && (pos = CodeText.LastIndexOfWord(line, Name, pos - 1, matchCase)) > -1)
            {
                if (App.Cancelled)
                    return;
                int start;
                int dotIndex;
                string qualifier;
                if (Identifiers.IsQualified(line, pos, out dotIndex))
                {
                    qualifier = SymbolResolver.GetQualifier(line, pos);
                    if (CodeText.EqualsIgnoreCase(qualifier, fullModuleName))
                        continue;
                    start = TextSearch.LastIndexOfOrdinal(line, qualifier, pos - 1);
                }
                else
                {
                    if (ModuleName == "FileIO.FileSystem" && !VisualBasicLibrary.FileSystemEnabled || (ProjectSymbols.Current.IsMethod(Name) || ProjectSymbols.Current.IsLocal(Name) || ProjectSymbols.Current.IsField(Name) || ProjectSymbols.Current.IsProperty(Name) || CodeText.IsAt(line, pos + Name.Length, " In ", false, false, true)))
                        continue;

                    start = pos;
                    qualifier = "";
                }

                // Mid at the start of a statement is the Mid assignment statement, not the
                // function, so it is not qualified.
                if (Name == "Mid" && (start == 0 || line.Substring(0, start).Trim().Length == 0))
                    continue;

                bool hasParentheses = CodeText.NextNonSpaceChar(line, pos + Name.Length) == '(';
                // Without parentheses the name must match this member's exact casing; with
                // parentheses any casing is accepted.
                if (line.Substring(pos, Name.Length) != Name && !hasParentheses)
                    continue;

                if (!SymbolResolver.IsUserSymbol(line, pos, Name, qualifier, false, checkScope, CodeOrigin.CustomAssemblyCode, Scope.Global, signature, null, false, false, false, false))
                {
                    string replacement;
                    if (hasParentheses)
                        replacement = fullModuleName + "." + Name;
                    else
                        replacement = fullModuleName + "." + Name + "()";

                    ReplaceReference(ref line, start, qualifier, ModuleName, Name, replacement);
                }
            }
        }

        /// <summary>
        /// Decides how much text to replace. With no qualifier only the name is replaced. With a
        /// qualifier of "Microsoft.VisualBasic", the module name, "VisualBasic.&lt;module&gt;",
        /// "VisualBasic", or the last segment of a dotted module, the qualifier, dot and name are
        /// replaced together. For example "Strings.Len(s)" has 7 + 1 + 3 characters replaced,
        /// giving "Microsoft.VisualBasic.Strings.Len(s)". Any other qualifier, as in "obj.Trim",
        /// leaves the line unchanged.
        /// </summary>
        private static void ReplaceReference(ref string line, int start, string qualifier, string moduleName, string name, string replacement)
        {
            if (qualifier.Length == 0)
            {
                line = TextSearch.ReplaceAt(line, start, name.Length, replacement);
                return;
            }
            if (qualifier.IndexOf('.') > -1 && CodeText.EqualsIgnoreCase(qualifier, "Microsoft.VisualBasic"))
            {
                line = TextSearch.ReplaceAt(line, start, qualifier.Length + 1 + name.Length, replacement);
                return;
            }
            if (CodeText.EqualsIgnoreCase(qualifier, moduleName))
            {
                line = TextSearch.ReplaceAt(line, start, qualifier.Length + 1 + name.Length, replacement);
                return;
            }
            if (qualifier.IndexOf('.') > -1 && CodeText.EqualsIgnoreCase(qualifier, "VisualBasic." + moduleName))
            {
                line = TextSearch.ReplaceAt(line, start, qualifier.Length + 1 + name.Length, replacement);
                return;
            }
            if (CodeText.EqualsIgnoreCase(qualifier, "VisualBasic"))
            {
                line = TextSearch.ReplaceAt(line, start, qualifier.Length + 1 + name.Length, replacement);
                return;
            }
            // Lets the last segment of a dotted module act as a qualifier, so
            // "FileSystem.CopyFile" is replaced for the FileIO.FileSystem member CopyFile.
            if (moduleName.IndexOf('.') > -1 && TextSearch.EndsWithOrdinal(moduleName, "." + qualifier))
                line = TextSearch.ReplaceAt(line, start, qualifier.Length + 1 + name.Length, replacement);
        }

        /// <summary>
        /// Reports whether the name appears, ignoring case, as an entry in a parenthesized
        /// parameter list directly before some "=&gt;" in the line. "(Tab, x) =&gt; Tab + x"
        /// returns true for Tab. A parameter list written without parentheses before "=&gt;" is not
        /// recognized.
        /// </summary>
        private static bool IsLambdaParameter(string line, string name)
        {
            int pos = -1;
            while ((pos = CodeText.IndexOfWord(line, "=>", pos + 1, false, true)) > -1)
            {
                // Only "=>" tokens directly preceded by ')' are examined; the matching '(' is
                // found from that ')'.
                if (pos > 0 && CodeText.PreviousNonSpaceChar(line, pos - 1) == ')')
                {
                    int closeIndex = line.LastIndexOf(')', pos - 1);
                    int openIndex = Parentheses.FindOpen(line, closeIndex);
                    if (openIndex > -1)
                    {
                        string parameters = Parentheses.GetContents(line, openIndex, closeIndex);
                        if (parameters.Length > 0)
                        {
                            foreach (string item in CodeText.SplitArguments(parameters, ',', false))
                            {
                                if (CodeText.EqualsIgnoreCase(item, name))
                                    return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }

    #endregion
}
