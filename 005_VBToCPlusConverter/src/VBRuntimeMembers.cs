/*
 * Rewrites references to the Visual Basic runtime library inside one line of translated code:
 * first into fully qualified Microsoft.VisualBasic names, then, where a call's shape allows, into
 * direct calls on string, date, math and conversion types. The static constructor fills fixed
 * tables of known runtime methods, properties, constants, attribute types and enum types, and
 * nothing adds to them afterwards. The Qualify and Convert methods take the line by ref and
 * rewrite it in place. ConvertLine is the main path: QualifyMembers first turns bare names such as
 * Len or vbCrLf into Microsoft.VisualBasic.Module.Name, and only then can the Convert methods find
 * those qualified spellings and turn them into member accesses, casts or constructor calls. Two
 * option flags and two lookup caches are shared static state that callers reset through
 * ResetOptions and ClearCache, while flags on App such as App._g19, App._g20 and App._g7 pick the
 * output syntax and App._g69 ends any rewrite loop early.
 */
using System;
using System.Collections.Generic;

internal static class VBRuntimeMembers {
    /// <summary>
    /// Runtime functions, each stored with its module, its argument limits and whether it returns a
    /// value; QualifyMethods visits them in the order InitializeMembers adds them, so an earlier
    /// entry is qualified first.
    /// </summary>
    private static readonly List<RuntimeMember> methodMembers = new List<RuntimeMember>();
    /// <summary>
    /// Constants built with the two-argument RuntimeMember constructor, so their kind is Fields,
    /// which is the only kind IsMatch accepts; every entry carries the module name Constants.
    /// </summary>
    private static readonly List<RuntimeMember> constantMembers = new List<RuntimeMember>();
    /// <summary>
    /// Runtime properties such as ControlChars.Tab and DateAndTime.Now; they are qualified without
    /// adding "()" because QualifyProperty has no argument handling.
    /// </summary>
    private static readonly List<RuntimeMember> propertyMembers = new List<RuntimeMember>();
    /// <summary>
    /// Attribute and class names that QualifyAttributeTypes prefixes with "Microsoft.VisualBasic.",
    /// listed both with and without the Attribute suffix so either spelling is found.
    /// </summary>
    private static readonly List<string> typeNames = new List<string>();
    /// <summary>
    /// Child namespaces of Microsoft.VisualBasic that QualifyNamespaces prefixes when they appear
    /// followed by a dot.
    /// </summary>
    private static readonly List<string> namespaceNames = new List<string>();
    /// <summary>
    /// Enum types directly under Microsoft.VisualBasic, stored with key and value both set to the
    /// canonical spelling; the OrdinalIgnoreCase comparer lets TryGetEnumType map any casing back
    /// to it, so msgboxstyle yields MsgBoxStyle.
    /// </summary>
    private static readonly Dictionary<string, string> enumTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Enum types of Microsoft.VisualBasic.FileIO, kept apart from the root table so
    /// QualifyEnumTypes can give them their own namespace prefix.
    /// </summary>
    private static readonly Dictionary<string, string> fileIOEnumTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Enum types of Microsoft.VisualBasic.ApplicationServices, qualified with that namespace by
    /// QualifyTypes.
    /// </summary>
    private static readonly Dictionary<string, string> applicationServicesEnumTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Enum types of Microsoft.VisualBasic.Logging, qualified with that namespace by QualifyTypes.
    /// </summary>
    private static readonly Dictionary<string, string> loggingEnumTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Every type constant in three spellings; the default string comparer makes lookups
    /// case-sensitive, so vbTrue is found but VBTRUE is not.
    /// </summary>
    private static readonly HashSet<string> typeConstantNames = new HashSet<string>();
    /// <summary>
    /// Memo for IsConstant keyed by the exact text; the default comparer keeps vbCrLf and VBCRLF as
    /// separate entries, and entries live until ClearCache runs.
    /// </summary>
    private static readonly Dictionary<string, bool> constantCache = new Dictionary<string, bool>();
    /// <summary>
    /// Memo for IsQualifiedEnumReference; only dotted texts reach it, because undotted ones are
    /// rejected before the lookup.
    /// </summary>
    private static readonly Dictionary<string, bool> enumReferenceCache = new Dictionary<string, bool>();

    /// <summary>
    /// Character codes paired by index with controlCharLiterals, so the first pair turns a cast of
    /// 9 into '\t'; both arrays must keep the same length and order.
    /// </summary>
    private static readonly string[] controlCodes = { "9", "11", "12", "8", "0", "13", "10" };
    private static readonly string[] controlCharLiterals = { "'\\t'", "'\\v'", "'\\f'", "'\\b'", "'\\0'", "'\\r'", "'\\n'" };
    /// <summary>
    /// Escape letters used to turn a one-character literal that is converted to a string back into
    /// a plain string literal, such as '\t' into "\t".
    /// </summary>
    private static readonly string[] stringEscapes = { "t", "v", "f", "b", "r", "n" };
    /// <summary>
    /// Date interval codes paired by index with intervalNames: "D" goes with Day, "N" with Minute
    /// and "YYYY" with Year; FindDateInterval returns the shared index.
    /// </summary>
    private static readonly string[] intervalCodes = { "D", "H", "N", "M", "S", "YYYY" };
    private static readonly string[] intervalNames = { "Day", "Hour", "Minute", "Month", "Second", "Year" };

    /// <summary>
    /// Gates QualifyProperty for ControlChars members; while false, bare names such as Tab or Cr
    /// are left unqualified.
    /// </summary>
    public static bool QualifyControlChars {
        get;
        private set;
    }

    /// <summary>
    /// Gates qualification of bare FileIO.FileSystem method and property names in QualifyMethod and
    /// QualifyProperty; false until EnableFileSystem runs.
    /// </summary>
    public static bool QualifyFileSystem {
        get;
        private set;
    }

    /// <summary>
    /// Runs once before the first member is used and fills every lookup table, so all public
    /// methods can assume the tables are complete.
    /// </summary>
    static VBRuntimeMembers() {
        InitializeMembers();
        InitializeTypeConstants();
    }

    /// <summary>
    /// Empties only the two memo dictionaries; the member and type tables built by the static
    /// constructor stay as they are.
    /// </summary>
    public static void ClearCache() {
        constantCache.Clear();
        enumReferenceCache.Clear();
    }

    /// <summary>
    /// Turns both qualification gates off again; EnableControlChars and EnableFileSystem can only
    /// switch them on.
    /// </summary>
    public static void ResetOptions() {
        QualifyControlChars = false;
        QualifyFileSystem = false;
    }

    public static void EnableControlChars() {
        QualifyControlChars = true;
    }

    public static void EnableFileSystem() {
        QualifyFileSystem = true;
    }

    /// <summary>
    /// Answers from the memo when it can; otherwise scans constantMembers in order with IsMatch and
    /// stores the result either way. Constants.vbCr or Microsoft.VisualBasic.Constants.vbCr both
    /// return true because IsMatch also accepts a dotted suffix of the full name. A null name
    /// throws from the Dictionary lookup.
    /// </summary>
    public static bool IsConstant(string name) {
        bool cached;
        if (constantCache.TryGetValue(name, out cached)) {
            return cached;
        }
        for (int i = 0; i < constantMembers.Count; i++) {
            if (constantMembers[i].IsMatch(name)) {
                constantCache.Add(name, true);
                return true;
            }
        }
        constantCache.Add(name, false);
        return false;
    }

    /// <summary>
    /// Rejects undotted text before the cache, so such text is never stored. Dotted text must pass
    /// _g2653._g2658 and must contain a known enum type name followed by a dot from one of the four
    /// tables; the answer is then cached under the exact text.
    /// </summary>
    public static bool IsQualifiedEnumReference(string text) {
        if (text.IndexOf('.') == -1) {
            return false;
        }
        bool cached;
        if (enumReferenceCache.TryGetValue(text, out cached)) {
            return cached;
        }
        if (_g2653._g2658(text)) {
            if (ContainsTypePrefix(text, enumTypes) || ContainsTypePrefix(text, fileIOEnumTypes) || ContainsTypePrefix(text, applicationServicesEnumTypes) || ContainsTypePrefix(text, loggingEnumTypes)) {
                enumReferenceCache.Add(text, true);
                return true;
            }
        }
        enumReferenceCache.Add(text, false);
        return false;
    }

    /// <summary>
    /// Stops at the first key whose name plus "." the search finds in text from index 0, so
    /// MsgBoxStyle.OkOnly matches through the MsgBoxStyle key.
    /// </summary>
    private static bool ContainsTypePrefix(string text, Dictionary<string, string> types) {
        foreach (string typeName in types.Keys) {
            if (Copyright_LorriVik_g3806._g3852(text, typeName + ".", 0, false, false) > -1) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Registers each name bare, under Constants. and under Microsoft.VisualBasic.Constants., so
    /// vbTrue, Constants.vbTrue and Microsoft.VisualBasic.Constants.vbTrue are all recognised by
    /// IsTypeConstant.
    /// </summary>
    private static void InitializeTypeConstants() {
        string[] names = {
            "vbArray", "vbBoolean", "vbByte", "vbCurrency", "vbDate", "vbDecimal", "vbDouble", "vbEmpty", "vbInteger", "vbLong",
            "vbNull", "vbObject", "vbSingle", "vbString", "vbUserDefinedType", "vbVariant", "vbHiragana", "vbKatakana",
            "vbLinguisticCasing", "vbLowerCase", "vbNarrow", "vbProperCase", "vbSimplifiedChinese", "vbTraditionalChinese",
            "vbUpperCase", "vbWide", "vbArchive", "vbDirectory", "vbHidden", "vbNormal", "vbReadOnly", "vbSystem", "vbVolume",
            "vbBinaryCompare", "vbTextCompare", "vbFalse", "vbTrue", "vbUseDefault"
        };
        foreach (string name in names) {
            typeConstantNames.Add(name);
            typeConstantNames.Add("Constants." + name);
            typeConstantNames.Add("Microsoft.VisualBasic.Constants." + name);
        }
    }

    /// <summary>
    /// Exact, case-sensitive set lookup; no partial or suffix matching, unlike IsConstant.
    /// </summary>
    public static bool IsTypeConstant(string name) {
        return typeConstantNames.Contains(name);
    }

    /// <summary>
    /// Returns the canonical enum type name for a bare or fully qualified reference and reports
    /// success. enumType is "" on failure, so callers must check the return value rather than test
    /// for null.
    /// </summary>
    public static bool TryGetEnumType(string name, out string enumType) {
        // A dotted name under Microsoft.VisualBasic. is compared whole against the prefix plus
        // each key; the root table is tried first and the nested namespace tables only after it
        // fails.
        if (name.IndexOf('.') > -1 && _g933._g938(name, "Microsoft.VisualBasic.")) {
            if (TryFindQualifiedType(name, "Microsoft.VisualBasic.", enumTypes, out enumType)) {
                return true;
            }
            // The three nested-namespace prefixes exclude one another, so at most one nested table
            // is searched for a given name.
            if (_g933._g938(name, "Microsoft.VisualBasic.FileIO.")) {
                if (TryFindQualifiedType(name, "Microsoft.VisualBasic.FileIO.", fileIOEnumTypes, out enumType)) {
                    return true;
                }
            } else if (_g933._g938(name, "Microsoft.VisualBasic.ApplicationServices.")) {
                if (TryFindQualifiedType(name, "Microsoft.VisualBasic.ApplicationServices.", applicationServicesEnumTypes, out enumType)) {
                    return true;
                }
            } else if (_g933._g938(name, "Microsoft.VisualBasic.Logging.")) {
                if (TryFindQualifiedType(name, "Microsoft.VisualBasic.Logging.", loggingEnumTypes, out enumType)) {
                    return true;
                }
            }
        } else {
            // Undotted names, and dotted names outside the Microsoft.VisualBasic. prefix, are
            // looked up whole in the four case-insensitive tables in order; the stored value gives
            // the canonical casing.
            string value;
            if (enumTypes.TryGetValue(name, out value) || fileIOEnumTypes.TryGetValue(name, out value) || applicationServicesEnumTypes.TryGetValue(name, out value) || loggingEnumTypes.TryGetValue(name, out value)) {
                enumType = value;
                return true;
            }
        }
        enumType = "";
        return false;
    }

    /// <summary>
    /// Builds the qualified form of each key and compares it with name through the _g3806 helper;
    /// on a match it returns the key rather than the caller's spelling, which gives the canonical
    /// casing.
    /// </summary>
    private static bool TryFindQualifiedType(string name, string namespacePrefix, Dictionary<string, string> types, out string typeName) {
        foreach (string key in types.Keys) {
            if (Copyright_LorriVik_g3806._g3829(namespacePrefix + key, name)) {
                typeName = key;
                return true;
            }
        }
        typeName = "";
        return false;
    }

    /// <summary>
    /// The maximum argument count comes before the minimum, so Mid is registered as 3, 2: at least
    /// two and at most three arguments.
    /// </summary>
    private static void AddMethod(string name, string module, int maxArguments, int minArguments, bool returnsValue, bool exactMatch = false) {
        methodMembers.Add(new RuntimeMember(name, module, maxArguments, minArguments, returnsValue, false, exactMatch));
    }

    /// <summary>
    /// Properties take no arguments and return no value in their RuntimeMember record; isProperty
    /// is what marks them.
    /// </summary>
    private static void AddProperty(string name, string module) {
        propertyMembers.Add(new RuntimeMember(name, module, 0, 0, false, true, false));
    }

    /// <summary>
    /// Fills every table once; registration order is the order in which QualifyMethods and
    /// QualifyProperties later try the members on a line.
    /// </summary>
    private static void InitializeMembers() {
        AddMethod("Asc", "Strings", 1, 1, true);
        AddMethod("AscW", "Strings", 1, 1, true);
        AddMethod("Chr", "Strings", 1, 1, true);
        AddMethod("ChrW", "Strings", 1, 1, true);
        AddMethod("Filter", "Strings", 5, 2, true);
        AddMethod("Format", "Strings", 2, 1, true);
        AddMethod("FormatCurrency", "Strings", 5, 1, true);
        AddMethod("FormatDateTime", "Strings", 2, 1, true);
        AddMethod("FormatNumber", "Strings", 5, 1, true);
        AddMethod("FormatPercent", "Strings", 5, 1, true);
        AddMethod("GetChar", "Strings", 2, 2, true);
        AddMethod("InStr", "Strings", 4, 2, true);
        AddMethod("InStrRev", "Strings", 4, 2, true);
        AddMethod("Join", "Strings", 2, 1, true);
        AddMethod("LCase", "Strings", 1, 1, true);
        AddMethod("Left", "Strings", 2, 2, true);
        AddMethod("Len", "Strings", 1, 1, true);
        AddMethod("LSet", "Strings", 2, 2, true);
        AddMethod("LTrim", "Strings", 1, 1, true);
        AddMethod("Mid", "Strings", 3, 2, true);
        AddMethod("Replace", "Strings", 6, 3, true);
        AddMethod("Right", "Strings", 2, 2, true);
        AddMethod("RSet", "Strings", 2, 2, true);
        AddMethod("RTrim", "Strings", 1, 1, true);
        AddMethod("Space", "Strings", 1, 1, true);
        AddMethod("Split", "Strings", 4, 1, true);
        AddMethod("StrComp", "Strings", 3, 2, true);
        AddMethod("StrConv", "Strings", 3, 2, true);
        AddMethod("StrDup", "Strings", 2, 2, true);
        AddMethod("StrReverse", "Strings", 1, 1, true);
        AddMethod("Trim", "Strings", 1, 1, true);
        AddMethod("UCase", "Strings", 1, 1, true);
        AddMethod("AppActivate", "Interaction", 1, 1, false);
        AddMethod("Beep", "Interaction", 0, 0, false);
        AddMethod("DeleteSetting", "Interaction", 3, 1, false);
        AddMethod("SaveSetting", "Interaction", 4, 4, false);
        AddMethod("CallByName", "Interaction", 4, 3, true);
        AddMethod("Choose", "Interaction", 10, 2, true);
        AddMethod("Command", "Interaction", 0, 0, true);
        AddMethod("CreateObject", "Interaction", 2, 1, true);
        AddMethod("Environ", "Interaction", 1, 1, true);
        AddMethod("GetAllSettings", "Interaction", 2, 2, true);
        AddMethod("GetObject", "Interaction", 2, 0, true);
        AddMethod("GetSetting", "Interaction", 4, 3, true);
        AddMethod("IIf", "Interaction", 3, 3, true);
        AddMethod("InputBox", "Interaction", 5, 1, true);
        AddMethod("MsgBox", "Interaction", 3, 1, true);
        AddMethod("Partition", "Interaction", 4, 4, true);
        AddMethod("Shell", "Interaction", 4, 1, true);
        AddMethod("Err", "Information", 0, 0, true);
        AddMethod("IsArray", "Information", 1, 1, true);
        AddMethod("IsDate", "Information", 1, 1, true);
        AddMethod("IsError", "Information", 1, 1, true);
        AddMethod("IsNumeric", "Information", 1, 1, true);
        AddMethod("IsReference", "Information", 1, 1, true);
        AddMethod("QBColor", "Information", 1, 1, true);
        AddMethod("RGB", "Information", 3, 3, true);
        AddMethod("SystemTypeName", "Information", 1, 1, true);
        AddMethod("TypeName", "Information", 1, 1, true);
        AddMethod("VarType", "Information", 1, 1, true);
        AddMethod("VbTypeName", "Information", 1, 1, true);
        AddMethod("UBound", "Information", 2, 1, true);
        AddMethod("LBound", "Information", 2, 1, true);
        AddMethod("IsNothing", "Information", 1, 1, true);
        AddMethod("IsDBNull", "Information", 1, 1, true);
        AddMethod("DDB", "Financial", 5, 4, true);
        AddMethod("FV", "Financial", 5, 3, true);
        AddMethod("IPmt", "Financial", 6, 4, true);
        AddMethod("IRR", "Financial", 2, 1, true);
        AddMethod("MIRR", "Financial", 3, 3, true);
        AddMethod("NPer", "Financial", 5, 3, true);
        AddMethod("NPV", "Financial", 2, 2, true);
        AddMethod("Pmt", "Financial", 5, 3, true);
        AddMethod("PPmt", "Financial", 6, 4, true);
        AddMethod("PV", "Financial", 5, 3, true);
        AddMethod("Rate", "Financial", 6, 3, true);
        AddMethod("SLN", "Financial", 3, 3, true);
        AddMethod("SYD", "Financial", 4, 4, true);
        // FileIO.FileSystem methods are only qualified when they are written bare and
        // QualifyFileSystem is on; qualified uses are handled by the qualifier path in
        // QualifyMethod.
        AddMethod("CreateDirectory", "FileIO.FileSystem", 1, 1, false);
        AddMethod("DirectoryExists", "FileIO.FileSystem", 1, 1, true);
        AddMethod("FileExists", "FileIO.FileSystem", 1, 1, true);
        AddMethod("CopyFile", "FileIO.FileSystem", 4, 2, false);
        AddMethod("DeleteDirectory", "FileIO.FileSystem", 4, 2, false);
        AddMethod("DeleteFile", "FileIO.FileSystem", 4, 1, false);
        AddMethod("GetDirectoryInfo", "FileIO.FileSystem", 1, 1, true);
        AddMethod("GetDriveInfo", "FileIO.FileSystem", 1, 1, true);
        AddMethod("GetFileInfo", "FileIO.FileSystem", 1, 1, true);
        AddMethod("GetName", "FileIO.FileSystem", 1, 1, true);
        AddMethod("GetParentPath", "FileIO.FileSystem", 1, 1, true);
        AddMethod("MoveDirectory", "FileIO.FileSystem", 4, 2, false);
        AddMethod("MoveFile", "FileIO.FileSystem", 4, 2, false);
        AddProperty("CurrentDirectory", "FileIO.FileSystem");
        AddMethod("ChDir", "FileSystem", 1, 1, false);
        AddMethod("ChDrive", "FileSystem", 1, 1, false);
        AddMethod("CurDir", "FileSystem", 1, 0, true);
        AddMethod("Dir", "FileSystem", 2, 0, true);
        AddMethod("EOF", "FileSystem", 1, 1, true);
        AddMethod("FileAttr", "FileSystem", 1, 1, true);
        AddMethod("FileClose", "FileSystem", 10, 0, false);
        AddMethod("FileCopy", "FileSystem", 2, 2, false);
        AddMethod("FileDateTime", "FileSystem", 1, 1, true);
        AddMethod("FileGet", "FileSystem", 3, 2, false);
        AddMethod("FileGetObject", "FileSystem", 3, 2, false);
        AddMethod("FileLen", "FileSystem", 1, 1, true);
        AddMethod("FileOpen", "FileSystem", 6, 3, false);
        AddMethod("FilePut", "FileSystem", 3, 2, false);
        AddMethod("FilePutObject", "FileSystem", 3, 2, false);
        AddMethod("FileWidth", "FileSystem", 2, 2, false);
        AddMethod("FreeFile", "FileSystem", 0, 0, true);
        AddMethod("GetAttr", "FileSystem", 1, 1, true);
        AddMethod("InputString", "FileSystem", 2, 2, true);
        AddMethod("LineInput", "FileSystem", 1, 1, true);
        AddMethod("Loc", "FileSystem", 1, 1, true);
        AddMethod("LOF", "FileSystem", 1, 1, true);
        AddMethod("Input", "FileSystem", 2, 2, false);
        AddMethod("Kill", "FileSystem", 1, 1, false);
        AddMethod("MkDir", "FileSystem", 1, 1, false);
        AddMethod("Print", "FileSystem", 10, 1, false);
        AddMethod("PrintLine", "FileSystem", 10, 1, false);
        AddMethod("Rename", "FileSystem", 2, 2, false);
        AddMethod("Reset", "FileSystem", 0, 0, false);
        AddMethod("RmDir", "FileSystem", 1, 1, false);
        AddMethod("Seek", "FileSystem", 1, 1, true);
        AddMethod("SetAttr", "FileSystem", 2, 2, false);
        AddMethod("SPC", "FileSystem", 1, 1, true);
        AddMethod("TAB", "FileSystem", 1, 0, true);
        AddMethod("Unlock", "FileSystem", 3, 1, false);
        AddMethod("Write", "FileSystem", 10, 1, false);
        AddMethod("WriteLine", "FileSystem", 10, 1, false);
        AddMethod("DateAdd", "DateAndTime", 3, 3, true);
        AddMethod("DateDiff", "DateAndTime", 5, 3, true);
        AddMethod("DatePart", "DateAndTime", 4, 2, true);
        AddMethod("DateSerial", "DateAndTime", 3, 3, true);
        AddMethod("DateValue", "DateAndTime", 1, 1, true);
        AddMethod("Day", "DateAndTime", 1, 1, true);
        AddMethod("Hour", "DateAndTime", 1, 1, true);
        AddMethod("Minute", "DateAndTime", 1, 1, true);
        AddMethod("Month", "DateAndTime", 1, 1, true);
        AddMethod("MonthName", "DateAndTime", 2, 1, true);
        AddMethod("Second", "DateAndTime", 1, 1, true);
        AddMethod("TimeSerial", "DateAndTime", 3, 3, true);
        AddMethod("TimeValue", "DateAndTime", 1, 1, true);
        AddMethod("Weekday", "DateAndTime", 2, 1, true);
        AddMethod("WeekdayName", "DateAndTime", 3, 1, true);
        AddMethod("Year", "DateAndTime", 1, 1, true);
        AddMethod("ErrorToString", "Conversion", 1, 0, true);
        AddMethod("Val", "Conversion", 1, 1, true);
        AddMethod("Hex", "Conversion", 1, 1, true);
        AddMethod("Oct", "Conversion", 1, 1, true);
        AddMethod("Str", "Conversion", 1, 1, true);
        // Int alone is registered with exactMatch, which QualifyMethod passes to the name search,
        // so the short name is not taken as loosely as the others.
        AddMethod("Int", "Conversion", 1, 1, true, true);
        AddMethod("Fix", "Conversion", 1, 1, true);
        AddMethod("CTypeDynamic", "Conversion", 2, 1, true);
        AddMethod("Randomize", "VBMath", 1, 0, false);
        AddMethod("Rnd", "VBMath", 1, 0, true);
        // ControlChars properties are qualified from bare names only after EnableControlChars, as
        // QualifyProperty checks QualifyControlChars.
        AddProperty("Tab", "ControlChars");
        AddProperty("VerticalTab", "ControlChars");
        AddProperty("FormFeed", "ControlChars");
        AddProperty("Back", "ControlChars");
        AddProperty("NullChar", "ControlChars");
        AddProperty("Cr", "ControlChars");
        AddProperty("Lf", "ControlChars");
        AddProperty("Quote", "ControlChars");
        AddProperty("NewLine", "ControlChars");
        AddProperty("CrLf", "ControlChars");
        AddProperty("DateString", "DateAndTime");
        AddProperty("Now", "DateAndTime");
        AddProperty("TimeOfDay", "DateAndTime");
        AddProperty("TimeString", "DateAndTime");
        AddProperty("Today", "DateAndTime");

        // Constant names, all beginning with "vb", which lets QualifyConstants skip any line
        // without that text; ReplaceControlCharacters later turns the character ones into
        // literals.
        string[] constants = {
            "vbAbort", "vbAbortRetryIgnore", "vbApplicationModal", "vbArchive", "vbArray", "vbBinaryCompare", "vbBoolean", "vbByte",
            "vbCancel", "vbCritical", "vbCurrency", "vbDate", "vbDecimal", "vbDefaultButton1", "vbDefaultButton2", "vbDefaultButton3",
            "vbDirectory", "vbDouble", "vbEmpty", "vbExclamation", "vbFalse", "vbFirstFourDays", "vbFirstFullWeek", "vbFirstJan1",
            "vbFriday", "vbGeneralDate", "vbGet", "vbHidden", "vbHide", "vbHiragana", "vbIgnore", "vbInformation", "vbInteger",
            "vbKatakana", "vbLet", "vbLinguisticCasing", "vbLong", "vbLongDate", "vbLongTime", "vbLowerCase", "vbMaximizedFocus",
            "vbMethod", "vbMinimizedFocus", "vbMinimizedNoFocus", "vbMonday", "vbMsgBoxHelp", "vbMsgBoxRight", "vbMsgBoxRtlReading",
            "vbMsgBoxSetForeground", "vbNarrow", "vbNo", "vbNormal", "vbNormalFocus", "vbNormalNoFocus", "vbNull", "vbNullString",
            "vbObject", "vbObjectError", "vbOK", "vbOKCancel", "vbOKOnly", "vbProperCase", "vbQuestion", "vbReadOnly", "vbRetry",
            "vbRetryCancel", "vbSaturday", "vbSet", "vbShortDate", "vbShortTime", "vbSimplifiedChinese", "vbSingle", "vbString",
            "vbSunday", "vbSystem", "vbSystemModal", "vbTextCompare", "vbThursday", "vbTraditionalChinese", "vbTrue", "vbTuesday",
            "vbUpperCase", "vbUseDefault", "vbUserDefinedType", "vbUseSystem", "vbUseSystemDayOfWeek", "vbVariant", "vbVolume",
            "vbWednesday", "vbWide", "vbYes", "vbYesNo", "vbYesNoCancel", "vbTab", "vbVerticalTab", "vbFormFeed", "vbBack",
            "vbNullChar", "vbCr", "vbLf", "vbNewLine", "vbCrLf"
        };
        // Every constant is stored under module Constants, so its qualified form is
        // Microsoft.VisualBasic.Constants.Name.
        foreach (string constant in constants) {
            constantMembers.Add(new RuntimeMember(constant, "Constants"));
        }

        namespaceNames.Add("Devices");
        namespaceNames.Add("ApplicationServices");
        namespaceNames.Add("FileIO");
        namespaceNames.Add("Logging");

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

        // AddTypes stores each name as both key and value; the root table gets names directly
        // under Microsoft.VisualBasic, the others their nested namespace.
        AddTypes(enumTypes, "AppWinStyle", "AudioPlayMode", "CallType", "CompareMethod", "DateFormat", "DateInterval", "DueDate",
            "FileAttribute", "FirstDayOfWeek", "FirstWeekOfYear", "MsgBoxResult", "MsgBoxStyle", "OpenAccess", "OpenMode",
            "OpenShare", "TriState", "VariantType", "VbStrConv");
        AddTypes(fileIOEnumTypes, "UICancelOption", "RecycleOption", "UIOption", "SearchOption", "FieldType", "DeleteDirectoryOption");
        AddTypes(applicationServicesEnumTypes, "AuthenticationMode", "BuiltInRole", "ShutdownMode");
        AddTypes(loggingEnumTypes, "DiskSpaceExhaustedOption", "LogFileCreationScheduleOption", "LogFileLocation");
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, and with the case-insensitive comparer two names
    /// differing only in case also count as duplicates, which would fail the static constructor.
    /// </summary>
    private static void AddTypes(Dictionary<string, string> types, params string[] names) {
        foreach (string name in names) {
            types.Add(name, name);
        }
    }

    /// <summary>
    /// True when any of four checks on _g4987._g4604 accepts the name; the qualifiers stop
    /// rewriting a name once this is true, so a same-named user declaration is not prefixed.
    /// </summary>
    private static bool IsUserDeclared(string name) {
        return _g4987._g4604._g142(name) || _g4987._g4604._g3112(name) || _g4987._g4604.Copyright_LorriVik_g3096(name) || _g4987._g4604.Copyright_LorriVik_g3101(name);
    }

    /// <summary>
    /// Rewrites Microsoft.VisualBasic.Module.Member(arg) into a member access on the argument, such
    /// as arg.Trim(' ') or d.Year. argumentType is the type for which no conversion is needed, and
    /// conversion is wrapped around the argument when its type differs. Returns true if at least
    /// one call on the line was rewritten.
    /// </summary>
    private static bool ConvertToMemberAccess(ref string line, string memberName, string moduleName, string replacementMember, _g419 argumentType, string conversion, bool reserved = false) {
        // A call needs both a '(' and a '.' in the line, and a line shorter than the qualified
        // name cannot contain it, so these exits skip the search cheaply.
        if (line.IndexOf('(') == -1) {
            return false;
        }
        if (line.IndexOf('.') == -1) {
            return false;
        }
        string qualified = "Microsoft.VisualBasic." + moduleName + "." + memberName;
        if (line.Length < qualified.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        // pos starts at line.Length and each search starts at pos - 1, so matches are taken right
        // to left; a rewrite at pos leaves the text to its left, which is still to be searched,
        // unchanged.
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, qualified, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            // Only a call written with '(' right after the name is converted; a bare reference to
            // the member is left for other code.
            if (Copyright_LorriVik_g3806._g3868(line, pos + qualified.Length) != '(') {
                continue;
            }
            int openParen = pos + qualified.Length;
            // argument holds the text _g382._g388 returns for the parenthesis at openParen; an
            // empty result skips this match.
            string argument = _g382._g388(line, openParen);
            if (argument.Length == 0) {
                continue;
            }
            _g419 type;
            bool isSimple;
            // When _g3148._g3209 accepts the argument it is treated as compound, and its type is
            // only worked out for String members; otherwise it is simple and its type always comes
            // from _g3382._g3462.
            if (_g3148._g3209(argument)) {
                isSimple = false;
                type = argumentType == _g419.String ? _g3382._g3462(argument) : _g419.None;
            } else {
                isSimple = true;
                type = _g3382._g3462(argument);
            }
            int closeParen = _g382._g390(line, openParen);
            string replacement;
            // A simple argument of the right type gets the member directly: Trim(s) becomes
            // s.Trim(' '). A compound one of the right type is parenthesised: (a + b).Trim(' ').
            if (isSimple && type == argumentType) {
                replacement = argument + "." + replacementMember;
            } else if (type == argumentType) {
                replacement = "(" + argument + ")." + replacementMember;
            } else if (App._g27 && _g933.Copyright_LorriVik_g936(conversion, '(')) {
                conversion = conversion.TrimEnd('(');
                replacement = conversion + "(" + argument + ")." + replacementMember;
            } else if (_g933._g942(conversion, "Convert.To") > -1 || App.Copyright_LorriVik_g26 && _g933._g942(conversion, "Convert::To") > -1) {
                replacement = conversion + "(" + argument + ")." + replacementMember;
            } else if (conversion.Length > 0) {
                replacement = "((" + conversion + ")(" + argument + "))." + replacementMember;
            } else {
                replacement = "(" + argument + ")." + replacementMember;
            }
            // The replaced span runs from pos through closeParen, which is 1 + closeParen - pos
            // characters, so the name, parentheses and argument all go.
            line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, replacement);
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// Types are qualified before namespaces, so enum and attribute names are prefixed before the
    /// namespace pass runs on the same line.
    /// </summary>
    public static void QualifyTypeNames(ref string line) {
        QualifyTypes(ref line);
        QualifyNamespaces(ref line);
    }

    /// <summary>
    /// Prefixes bare FileIO., Logging. and similar namespace references with
    /// Microsoft.VisualBasic.; a line without a dot cannot hold one and returns at once.
    /// </summary>
    private static void QualifyNamespaces(ref string line) {
        if (line.IndexOf('.') == -1) {
            return;
        }
        for (int i = 0; i < namespaceNames.Count; i++) {
            string namespaceName = namespaceNames[i];
            // A namespace name equal to a value held by _g4604 on another class is left alone.
            if (namespaceName == Copyright_LorriVik_g4891._g4604._g664) {
                continue;
            }
            int pos = line.Length;
            // Same right-to-left search as ConvertToMemberAccess: the search string includes the
            // trailing dot, but only the namespace name itself is replaced.
            while (pos > 0 && (pos = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, namespaceName + ".", pos - 1, false)) > -1) {
                if (App._g69) {
                    return;
                }
                // Occurrences for which _g2653's check at pos reports true are skipped, and the
                // search moves further left.
                if (_g2653.Copyright_LorriVik_g2661(line, pos)) {
                    continue;
                }
                if (pos + namespaceName.Length < line.Length) {
                    char next = Copyright_LorriVik_g3806._g3868(line, pos + namespaceName.Length);
                    if (next == '(' || next == '[') {
                        continue;
                    }
                }
                // IsUserDeclared depends only on the name, so once it is true every other match
                // would give the same answer; break leaves this name and goes on with the next
                // one.
                if (IsUserDeclared(namespaceName)) {
                    break;
                }
                // FileIO.SearchOption becomes Microsoft.VisualBasic.FileIO.SearchOption: only the
                // namespace text is replaced and the dot and member after it stay.
                line = Copyright_LorriVik_g3806._g3847(line, pos, namespaceName.Length, "Microsoft.VisualBasic." + namespaceName);
            }
        }
    }

    /// <summary>
    /// Attribute types are handled first, then the four enum tables, each with its own namespace
    /// prefix, so an enum type gets the namespace that owns it.
    /// </summary>
    public static void QualifyTypes(ref string line) {
        QualifyAttributeTypes(ref line);
        QualifyEnumTypes(ref line, enumTypes, "Microsoft.VisualBasic");
        QualifyEnumTypes(ref line, fileIOEnumTypes, "Microsoft.VisualBasic.FileIO");
        QualifyEnumTypes(ref line, applicationServicesEnumTypes, "Microsoft.VisualBasic.ApplicationServices");
        QualifyEnumTypes(ref line, loggingEnumTypes, "Microsoft.VisualBasic.Logging");
    }

    /// <summary>
    /// Tries every module's methods, then properties, then constants; the empty module string
    /// passed to each means no module filter.
    /// </summary>
    private static void QualifyMembers(ref string line, bool contextFlag) {
        QualifyMethods(ref line, contextFlag, "");
        QualifyProperties(ref line, contextFlag, "");
        QualifyConstants(ref line, contextFlag, "");
    }

    /// <summary>
    /// An empty module visits every method; any other value compares exactly with
    /// RuntimeMember.Module, such as "Strings" or "FileIO.FileSystem".
    /// </summary>
    private static void QualifyMethods(ref string line, bool contextFlag, string module = "") {
        for (int i = 0; i < methodMembers.Count; i++) {
            if (module.Length == 0 || methodMembers[i].Module == module) {
                methodMembers[i].QualifyMethod(ref line, contextFlag);
            }
        }
    }

    /// <summary>
    /// Every constant name begins with "vb", so a line where _g933._g942 finds no "vb" cannot hold
    /// one and the scan is skipped.
    /// </summary>
    public static void QualifyConstants(ref string line, bool contextFlag, string module = "") {
        if (_g933._g942(line, "vb") == -1) {
            return;
        }
        for (int i = 0; i < constantMembers.Count; i++) {
            if (module.Length == 0 || constantMembers[i].Module == module) {
                constantMembers[i].QualifyConstant(ref line, contextFlag);
            }
        }
    }

    /// <summary>
    /// Same module filter as QualifyMethods; the ControlChars and FileIO.FileSystem gates are
    /// checked inside QualifyProperty.
    /// </summary>
    public static void QualifyProperties(ref string line, bool contextFlag, string module = "") {
        for (int i = 0; i < propertyMembers.Count; i++) {
            if (module.Length == 0 || propertyMembers[i].Module == module) {
                propertyMembers[i].QualifyProperty(ref line, contextFlag);
            }
        }
    }

    /// <summary>
    /// Prefixes each enum type name from the given table with namespaceName, scanning right to left
    /// as the other qualifiers do.
    /// </summary>
    private static void QualifyEnumTypes(ref string line, Dictionary<string, string> types, string namespaceName) {
        foreach (string typeName in types.Keys) {
            int pos = line.Length;
            while (pos > 0 && (pos = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, typeName, pos - 1, false)) > -1) {
                if (App._g69) {
                    return;
                }
                if (_g2653.Copyright_LorriVik_g2661(line, pos)) {
                    continue;
                }
                // A type name followed directly by '(' or '[' is taken as a call or an index
                // rather than a type reference, and that occurrence is skipped.
                if (pos + typeName.Length < line.Length) {
                    char next = Copyright_LorriVik_g3806._g3868(line, pos + typeName.Length);
                    if (next == '(' || next == '[') {
                        continue;
                    }
                }
                if (IsUserDeclared(typeName)) {
                    break;
                }
                // MsgBoxStyle becomes Microsoft.VisualBasic.MsgBoxStyle; only the type name is
                // replaced, so a following .OkOnly stays.
                line = Copyright_LorriVik_g3806._g3847(line, pos, typeName.Length, namespaceName + "." + typeName);
            }
        }
    }

    /// <summary>
    /// Prefixes runtime attribute and class names such as ErrObject with Microsoft.VisualBasic.;
    /// the scan runs right to left for each name.
    /// </summary>
    private static void QualifyAttributeTypes(ref string line) {
        for (int i = 0; i < typeNames.Count; i++) {
            string typeName = typeNames[i];
            int pos = line.Length;
            while (pos > 0 && (pos = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, typeName, pos - 1, false)) > -1) {
                if (App._g69) {
                    return;
                }
                if (_g2653.Copyright_LorriVik_g2661(line, pos)) {
                    continue;
                }
                if (pos + typeName.Length < line.Length) {
                    char next = Copyright_LorriVik_g3806._g3868(line, pos + typeName.Length);
                    // A '[' after the name always skips it; a '(' skips it unless the check for
                    // '[' from index 0 or the check for "new" just before pos passes, so attribute
                    // use and construction are still qualified.
                    if (next == '[' || (next == '(' && !Copyright_LorriVik_g3806._g3830(line, 0, '[', true) && !Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, pos - 1, "new", true, true, true))) {
                        continue;
                    }
                }
                if (IsUserDeclared(typeName)) {
                    break;
                }
                line = Copyright_LorriVik_g3806._g3847(line, pos, typeName.Length, "Microsoft.VisualBasic." + typeName);
            }
        }
    }

    /// <summary>
    /// Qualifies bare runtime names first, so the conversion steps, which only search for
    /// Microsoft.VisualBasic.Module.Member spellings, can find them. The conversions run only when
    /// the line has a dot and the Microsoft.VisualBasic text is found, and they follow in the order
    /// Interaction, Information, DateAndTime, Strings, Conversion.
    /// </summary>
    public static void ConvertLine(ref string line, _g4374 settings, bool contextFlag) {
        QualifyMembers(ref line, contextFlag);
        if (line.IndexOf('.') > -1) {
            if (_g933.Copyright_LorriVik_g941(line, "Microsoft.VisualBasic") > -1) {
                ConvertInteraction(ref line, settings);
                ConvertInformation(ref line);
                ConvertDateAndTime(ref line);
                ConvertStrings(ref line);
                ConvertConversion(ref line);
            }
        }
    }

    /// <summary>
    /// Turns qualified control-character members and constants into literals, then folds casts of
    /// control-character codes into character literals and converted character literals into string
    /// literals. ControlChars members give char literals such as '\t', and Constants members give
    /// string literals such as "\t".
    /// </summary>
    public static void ReplaceControlCharacters(ref string line) {
        if (_g933.Copyright_LorriVik_g941(line, "ControlChars") > -1) {
            // Under App._g19 the :: spelling is first folded to dots, so the single set of dotted
            // patterns below serves both spellings.
            if (App._g19) {
                line = line.Replace("Microsoft::VisualBasic::ControlChars::", "Microsoft.VisualBasic.ControlChars.");
            }
            // NewLine must be replaced before any shorter name that could match inside it. CrLf is
            // likewise replaced before Cr, which could otherwise match inside it.
            ReplaceQualifiedMember(ref line, "NewLine", "ControlChars", "\"\\r\\n\"");
            ReplaceQualifiedMember(ref line, "Tab", "ControlChars", "'\\t'");
            ReplaceQualifiedMember(ref line, "VerticalTab", "ControlChars", "'\\v'");
            ReplaceQualifiedMember(ref line, "FormFeed", "ControlChars", "'\\f'");
            ReplaceQualifiedMember(ref line, "Back", "ControlChars", "'\\b'");
            ReplaceQualifiedMember(ref line, "NullChar", "ControlChars", "'\\0'");
            ReplaceQualifiedMember(ref line, "CrLf", "ControlChars", "\"\\r\\n\"");
            ReplaceQualifiedMember(ref line, "Cr", "ControlChars", "'\\r'");
            ReplaceQualifiedMember(ref line, "Lf", "ControlChars", "'\\n'");
        }
        // vbCrLf is replaced before vbCr and vbLf, and vbNewLine first, so a shorter name does not
        // match inside a longer one; vbNullString becomes nullptr under App._g19 and null
        // otherwise.
        if (_g933.Copyright_LorriVik_g941(line, "Constants") > -1) {
            if (App._g19) {
                line = line.Replace("Microsoft::VisualBasic::Constants::", "Microsoft.VisualBasic.Constants.");
            }
            ReplaceQualifiedMember(ref line, "vbNewLine", "Constants", "\"\\r\\n\"");
            ReplaceQualifiedMember(ref line, "vbTab", "Constants", "\"\\t\"");
            ReplaceQualifiedMember(ref line, "vbVerticalTab", "Constants", "\"\\v\"");
            ReplaceQualifiedMember(ref line, "vbFormFeed", "Constants", "\"\\f\"");
            ReplaceQualifiedMember(ref line, "vbBack", "Constants", "\"\\b\"");
            ReplaceQualifiedMember(ref line, "vbNullChar", "Constants", "\"\\0\"");
            ReplaceQualifiedMember(ref line, "vbNullString", "Constants", App._g19 ? "nullptr" : "null");
            ReplaceQualifiedMember(ref line, "vbCrLf", "Constants", "\"\\r\\n\"");
            ReplaceQualifiedMember(ref line, "vbCr", "Constants", "\"\\r\"");
            ReplaceQualifiedMember(ref line, "vbLf", "Constants", "\"\\n\"");
        }
        // The remaining rewrites all need a cast or call, so a line without '(' ends here.
        if (line.IndexOf('(') == -1) {
            return;
        }
        // Under App._g19 both static_cast<Char>(n) and static_cast<wchar_t>(n) with a listed code
        // become the paired literal; the cast of 13 becomes '\r'.
        if (App._g19) {
            if (_g933._g942(line, "static_cast") > -1) {
                for (int i = 0; i < controlCodes.Length; i++) {
                    line = Copyright_LorriVik_g3806._g3848(line, "static_cast<Char>(" + controlCodes[i] + ")", controlCharLiterals[i], true, false, false);
                }
                for (int i = 0; i < controlCodes.Length; i++) {
                    line = Copyright_LorriVik_g3806._g3848(line, "static_cast<wchar_t>(" + controlCodes[i] + ")", controlCharLiterals[i], true, false, true);
                }
            }
        } else if (_g933._g942(line, "(char)") > -1) {
            // The parenthesised cast (char)(9) is replaced first, then the bare form (char)9, both
            // with the literal paired by index.
            for (int i = 0; i < controlCodes.Length; i++) {
                line = Copyright_LorriVik_g3806._g3848(line, "(char)(" + controlCodes[i] + ")", controlCharLiterals[i], true, false, true);
            }
            for (int i = 0; i < controlCodes.Length; i++) {
                line = Copyright_LorriVik_g3806._g3848(line, "(char)" + controlCodes[i], controlCharLiterals[i], true, false, true);
            }
        }
        // A one-character escape turned into a string, such as StringHelper::toString('\n'),
        // '\n'.ToString() or String.valueOf('\n'), becomes the string literal "\n"; which pattern
        // applies depends on the App flag set.
        if (App._g19) {
            if (line.IndexOf(':') > -1 && _g933._g942(line, "StringHelper::toString") > -1) {
                foreach (string escape in stringEscapes) {
                    line = Copyright_LorriVik_g3806._g3848(line, "StringHelper::toString('\\" + escape + "')", "\"\\" + escape + "\"", true, false, false);
                }
            }
        } else if (App._g7) {
            if (line.IndexOf('.') > -1 && _g933.Copyright_LorriVik_g941(line, "ToString") > -1) {
                foreach (string escape in stringEscapes) {
                    line = Copyright_LorriVik_g3806._g3848(line, "'\\" + escape + "'.ToString()", "\"\\" + escape + "\"", true, false, false);
                }
                foreach (string escape in stringEscapes) {
                    // The parenthesised form ('\n').ToString() is also folded to "\n", since both
                    // spellings can appear.
                    line = Copyright_LorriVik_g3806._g3848(line, "('\\" + escape + "').ToString()", "\"\\" + escape + "\"", true, false, false);
                }
            }
        } else if (App._g20 && line.IndexOf('.') > -1 && _g933._g942(line, "String.valueOf") > -1) {
            foreach (string escape in stringEscapes) {
                line = Copyright_LorriVik_g3806._g3848(line, "String.valueOf('\\" + escape + "')", "\"\\" + escape + "\"", true, false, false);
            }
        }
    }

    /// <summary>
    /// Swaps every occurrence of Microsoft.VisualBasic.Module.Member for a fixed replacement,
    /// searching left to right; the next search starts at pos + 1, after the start of the text just
    /// inserted.
    /// </summary>
    private static void ReplaceQualifiedMember(ref string line, string memberName, string moduleName, string replacement) {
        string qualified = "Microsoft.VisualBasic." + moduleName + "." + memberName;
        if (line.Length < qualified.Length) {
            return;
        }
        int pos = -1;
        while (line.Length > pos + 1 && (pos = Copyright_LorriVik_g3806._g3853(line, qualified, pos + 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            Copyright_LorriVik_g4176._g4269(ref line, qualified, pos);
            line = Copyright_LorriVik_g3806._g3847(line, pos, qualified.Length, replacement);
        }
    }

    /// <summary>
    /// Turns DateAndTime calls into DateTime members: DateSerial into a constructor, Now and Today
    /// into static properties, DateValue into Parse, and DateAdd, DatePart and part functions into
    /// instance members. Under App._g7 the type names are written with the System. prefix.
    /// </summary>
    private static void ConvertDateAndTime(ref string line) {
        const string dateAndTime = "Microsoft.VisualBasic.DateAndTime";
        if (line.IndexOf('.') == -1) {
            return;
        }
        if (line.Length < dateAndTime.Length || _g933.Copyright_LorriVik_g941(line, dateAndTime) == -1) {
            return;
        }
        string dateTimeType;
        string convertType;
        if (App._g7) {
            dateTimeType = "System.DateTime";
            convertType = "System.Convert";
        } else {
            dateTimeType = "DateTime";
            convertType = "Convert";
        }
        // DateSerial(y, m, d) becomes new DateTime(y, m, d); only the name changes and the
        // argument list is kept.
        line = Copyright_LorriVik_g3806._g3849(line, "Microsoft.VisualBasic.DateAndTime.DateSerial", "new DateTime", true, true);
        ReplaceQualifiedMember(ref line, "Now", "DateAndTime", dateTimeType + ".Now");
        ReplaceQualifiedMember(ref line, "Today", "DateAndTime", dateTimeType + ".Today");
        // Ordering rule: DateValue, DateAdd and DatePart are rewritten before the single-part
        // functions, whose loop handles Year through Second with one generic member-access rewrite
        // each.
        ConvertDateValue(ref line, dateTimeType);
        ConvertDateAdd(ref line);
        ConvertDatePart(ref line);
        // Year(d) becomes d.Year when d is of Date type; otherwise the argument is wrapped, as in
        // Convert.ToDateTime(x).Year.
        foreach (string part in new[] { "Year", "Month", "Day", "Hour", "Minute", "Second" }) {
            ConvertToMemberAccess(ref line, part, "DateAndTime", part, _g419.Date, convertType + ".ToDateTime", false);
        }
        // Under App._g19 the dotted DateTime. and Convert. produced above are rewritten to the ::
        // form.
        if (App._g19) {
            line = Copyright_LorriVik_g3806._g3848(line, "DateTime.", "DateTime::", true, false, true);
            line = Copyright_LorriVik_g3806._g3848(line, "Convert.", "Convert::", true, false, true);
        }
    }

    /// <summary>
    /// Returns the index into intervalCodes or intervalNames of the first matching interval, or -1.
    /// A string literal is compared with the quoted code, so "m" at index 3 gives Month; otherwise
    /// the text is matched against DateInterval.Name, so DateInterval.Minute gives index 2.
    /// </summary>
    private static int FindDateInterval(string interval, bool isStringLiteral) {
        for (int i = 0; i < intervalCodes.Length; i++) {
            bool matches = isStringLiteral
                ? Copyright_LorriVik_g3806._g3829(interval, "\"" + intervalCodes[i] + "\"")
                : Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(interval, -1, "DateInterval." + intervalNames[i], false, true, false);
            if (matches) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Wraps a date expression in the ToDateTime call for the selected output; when none of the
    /// three flags is set it returns null and callers leave the call unconverted.
    /// </summary>
    private static string ToDateTimeConversion(string date) {
        if (App._g19) {
            return "Convert::ToDateTime(" + date + ")";
        }
        if (App._g20) {
            return "Convert.ToDateTime(" + date + ")";
        }
        if (App._g7) {
            return "System.Convert.ToDateTime(" + date + ")";
        }
        return null;
    }

    /// <summary>
    /// DatePart(interval, d) becomes d.Month, d.Year and so on. It is only converted with two to
    /// four arguments, and the optional week arguments must be FirstDayOfWeek.Sunday and
    /// FirstWeekOfYear.Jan1, because the plain properties only match those defaults.
    /// </summary>
    private static void ConvertDatePart(ref string line) {
        const string datePart = "Microsoft.VisualBasic.DateAndTime.DatePart";
        if (line.IndexOf('(') == -1) {
            return;
        }
        if (line.Length < datePart.Length) {
            return;
        }
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, datePart, pos - 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + datePart.Length) != '(') {
                continue;
            }
            int openParen = pos + datePart.Length;
            string arguments = _g382._g388(line, openParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length < 2 || args.Length > 4) {
                continue;
            }
            if (args.Length >= 3 && !Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(args[2], -1, "FirstDayOfWeek.Sunday", false, true, false)) {
                continue;
            }
            if (args.Length == 4 && !Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(args[3], -1, "FirstWeekOfYear.Jan1", false, true, false)) {
                continue;
            }
            int closeParen = _g382._g390(line, openParen);
            string interval = args[0];
            // With a string interval and a date whose type is not Date, the date is first wrapped
            // with ToDateTimeConversion; with a DateInterval interval the date text is used as it
            // stands.
            bool isStringInterval = Copyright_LorriVik_g3806._g3835(interval);
            int intervalIndex = FindDateInterval(interval, isStringInterval);
            if (intervalIndex == -1) {
                continue;
            }
            string property = intervalNames[intervalIndex];
            string date = args[1].Trim();
            if (isStringInterval && _g3382._g3462(date) != _g419.Date) {
                string conversion = ToDateTimeConversion(date);
                if (conversion != null) {
                    line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, conversion + "." + property);
                }
            } else {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, date + "." + property);
            }
        }
        // Calls left unconverted whose first argument starts with DateHelper.DateInterval get that
        // qualifier changed to Microsoft.VisualBasic.DateInterval.
        line = line.Replace("Microsoft.VisualBasic.DateAndTime.DatePart(DateHelper.DateInterval", "Microsoft.VisualBasic.DateAndTime.DatePart(Microsoft.VisualBasic.DateInterval");
    }

    /// <summary>
    /// DateAdd(interval, n, d) becomes d.Add&lt;Name&gt;s(n), so "M" gives AddMonths and "S" gives
    /// AddSeconds. Only the three-argument form is converted, and the date goes through
    /// ToDateTimeConversion under the same rule as in DatePart.
    /// </summary>
    private static void ConvertDateAdd(ref string line) {
        const string dateAdd = "Microsoft.VisualBasic.DateAndTime.DateAdd";
        if (line.IndexOf('(') == -1) {
            return;
        }
        if (line.Length < dateAdd.Length) {
            return;
        }
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, dateAdd, pos - 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + dateAdd.Length) != '(') {
                continue;
            }
            int openParen = pos + dateAdd.Length;
            string arguments = _g382._g388(line, openParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length != 3) {
                continue;
            }
            string interval = args[0];
            bool isStringInterval = Copyright_LorriVik_g3806._g3835(interval);
            int intervalIndex = FindDateInterval(interval, isStringInterval);
            if (intervalIndex == -1) {
                continue;
            }
            string method = "Add" + intervalNames[intervalIndex] + "s";
            string number = args[1].Trim();
            // AddMonths and AddYears take an int argument in .NET, so unless the _g2914 check
            // accepts number it is cast: DateAdd(DateInterval.Month, n, d) becomes
            // d.AddMonths((int)n).
            if (method == "AddMonths" || method == "AddYears") {
                if (!_g2914.Copyright_LorriVik_g2916(number)) {
                    number = "(int)" + number;
                }
            }
            string date = args[2].Trim();
            int closeParen = _g382._g390(line, openParen);
            if (isStringInterval && _g3382._g3462(date) != _g419.Date) {
                string conversion = ToDateTimeConversion(date);
                if (conversion != null) {
                    line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, conversion + "." + method + "(" + number + ")");
                }
            } else {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, date + "." + method + "(" + number + ")");
            }
        }
        // As in DatePart, calls left unconverted have their DateHelper.DateInterval argument
        // qualifier rewritten to the runtime enum.
        line = line.Replace("Microsoft.VisualBasic.DateAndTime.DateAdd(DateHelper.DateInterval", "Microsoft.VisualBasic.DateAndTime.DateAdd(Microsoft.VisualBasic.DateInterval");
    }

    /// <summary>
    /// DateValue(s) becomes DateTime.Parse(s).Date. The loop searches left to right, and ".Date" is
    /// inserted after closeParen before the name is replaced, so the name change, which lies left
    /// of closeParen, does not move the insert point.
    /// </summary>
    private static void ConvertDateValue(ref string line, string dateTimeType) {
        const string dateValue = "Microsoft.VisualBasic.DateAndTime.DateValue";
        if (line.IndexOf('(') == -1) {
            return;
        }
        if (line.Length < dateValue.Length) {
            return;
        }
        int pos = -1;
        while ((pos = Copyright_LorriVik_g3806._g3853(line, dateValue, pos + 1, true)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + dateValue.Length) == '(') {
                // openParen is the first '(' at or after pos, which the check above puts right
                // after the name.
                int openParen = line.IndexOf('(', pos);
                int closeParen = _g382._g390(line, openParen);
                if (closeParen > -1) {
                    line = line.Insert(closeParen + 1, ".Date");
                    line = Copyright_LorriVik_g3806._g3847(line, pos, dateValue.Length, dateTimeType + ".Parse");
                }
            }
        }
    }

    /// <summary>
    /// Converts Strings calls that match supported argument shapes, calling one converter per
    /// function in a fixed order; calls that match no supported shape stay as qualified runtime
    /// calls.
    /// </summary>
    private static void ConvertStrings(ref string line) {
        const string strings = "Microsoft.VisualBasic.Strings";
        if (line.IndexOf('(') == -1) {
            return;
        }
        if (line.IndexOf('.') == -1) {
            return;
        }
        if (line.Length < strings.Length || Copyright_LorriVik_g3806._g3852(line, strings, 0, false, false) == -1) {
            return;
        }
        // toString is the conversion ConvertToMemberAccess wraps around a non-string argument of
        // the trim functions.
        string toString = App._g7 ? "System.Convert.ToString" : "Convert::ToString";
        // Passing ' ' limits trimming to spaces, as the runtime trim functions do: LTrim(s)
        // becomes s.TrimStart(' ').
        ConvertToMemberAccess(ref line, "LTrim", "Strings", "TrimStart(' ')", _g419.String, toString, false);
        ConvertToMemberAccess(ref line, "RTrim", "Strings", "TrimEnd(' ')", _g419.String, toString, false);
        ConvertToMemberAccess(ref line, "Trim", "Strings", "Trim(' ')", _g419.String, toString, false);
        ConvertSpace(ref line);
        ConvertCaseFunction(ref line, "LCase", "Character.toLowerCase", "Char::ToLower", "Char.ToLower", "toLowerCase()", "ToLower()");
        ConvertCaseFunction(ref line, "UCase", "Character.toUpperCase", "Char::ToUpper", "Char.ToUpper", "toUpperCase()", "ToUpper()");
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
        ConvertSplit(ref line);
        ConvertFormat(ref line);
        ConvertReplace(ref line);
        ConvertAsc(ref line, "AscW");
    }

    /// <summary>
    /// Rewrites LCase or UCase. A Char argument keeps the call and only the name is replaced, so
    /// LCase(c) becomes Char.ToLower(c) under App._g7; any other argument becomes a string member
    /// call such as s.ToLower().
    /// </summary>
    private static void ConvertCaseFunction(ref string line, string function, string javaCharMethod, string cppCharMethod, string csCharMethod, string javaMethod, string netMethod) {
        string qualified = "Microsoft.VisualBasic.Strings." + function;
        if (line.Length < qualified.Length) {
            return;
        }
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, qualified, pos - 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + qualified.Length) != '(') {
                continue;
            }
            int openParen = pos + qualified.Length;
            // If no closing parenthesis index is found, the rest of the line cannot be parsed, so
            // the method returns.
            int closeParen = _g382._g390(line, openParen);
            if (closeParen == -1) {
                return;
            }
            string argument = _g382._g388(line, openParen, closeParen);
            if (argument.Length == 0) {
                continue;
            }
            bool isSimple = !_g3148._g3209(argument);
            _g419 type = _g3382._g3462(argument);
            // The three char methods are chosen by App._g20, App._g19 and App._g7 in that order;
            // continue skips the string path for this match.
            if (type == _g419.Char) {
                if (App._g20) {
                    line = Copyright_LorriVik_g3806._g3847(line, pos, qualified.Length, javaCharMethod);
                } else if (App._g19) {
                    line = Copyright_LorriVik_g3806._g3847(line, pos, qualified.Length, cppCharMethod);
                } else if (App._g7) {
                    line = Copyright_LorriVik_g3806._g3847(line, pos, qualified.Length, csCharMethod);
                }
                continue;
            }
            string method = App._g20 ? javaMethod : netMethod;
            string conversion;
            if (App._g20) {
                conversion = "String.valueOf(";
            } else if (App._g19) {
                conversion = "Convert::ToString";
            } else {
                conversion = "System.Convert.ToString";
            }
            // A simple argument whose type is String or the default value of _g419 is used
            // directly: UCase(s) becomes s.ToUpper(), or s.toUpperCase() under App._g20.
            if (isSimple && (type == _g419.String || type == default(_g419))) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, argument + "." + method);
                continue;
            }
            // A compound String argument is parenthesised; any other type gets the conversion in
            // one of the three shapes that ConvertToMemberAccess also uses.
            if (type == _g419.String) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, "(" + argument + ")." + method);
            } else if (App._g27 && _g933.Copyright_LorriVik_g936(conversion, '(')) {
                conversion = conversion.TrimEnd('(');
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, conversion + "(" + argument + ")." + method);
            } else if (_g933._g942(conversion, "Convert.To") > -1 || App.Copyright_LorriVik_g26 && _g933._g942(conversion, "Convert::To") > -1) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, conversion + "(" + argument + ")." + method);
            } else {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, "((" + conversion + ")(" + argument + "))." + method);
            }
        }
    }

    /// <summary>
    /// Converts Chr or ChrW calls into casts to char, searching left to right. Returns true if any
    /// call was converted.
    /// </summary>
    private static bool ConvertChr(ref string line, string function) {
        string qualified = "Microsoft.VisualBasic.Strings." + function;
        bool converted = false;
        int pos = -1;
        while (line.Length > pos + 1 && (pos = Copyright_LorriVik_g3806._g3853(line, qualified, pos + 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + qualified.Length) != '(') {
                continue;
            }
            int openParen = pos + qualified.Length;
            int closeParen = _g382._g390(line, openParen);
            if (closeParen == -1) {
                return false;
            }
            string argument = _g382._g388(line, openParen, closeParen);
            if (argument.Length == 0) {
                continue;
            }
            // Plain Chr is only converted when the _g2914 checks accept the argument and its value
            // is at most 127; ChrW has no such limit.
            if (qualified == "Microsoft.VisualBasic.Strings.Chr" && !(_g2914._g2918(argument) && _g2914._g2944(argument) <= 127ul)) {
                continue;
            }
            // When a member access follows, the call is wrapped first: a ')' goes in at closeParen
            // and a '(' at pos, and both indices move up by one so they again cover the call.
            // ChrW(x).ToString() thus ends as ((char)x).ToString().
            if (line.Length > closeParen + 1 && line[closeParen + 1] == '.') {
                line = line.Insert(closeParen, ")");
                line = line.Insert(pos, "(");
                pos++;
                closeParen++;
            }
            // Under App._g19 only the name is replaced, giving static_cast<Char>(x); otherwise the
            // whole call becomes (char)x, with the argument parenthesised unless _g2653._g2658 or
            // _g2914._g2918 accepts it.
            if (App._g19) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, qualified.Length, "static_cast<Char>");
            } else if (_g2653._g2658(argument) || _g2914._g2918(argument)) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, "(char)" + argument);
            } else {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, "(char)(" + argument + ")");
            }
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// Rewrites AscW into an Int32 conversion of the first character. A char argument is used as it
    /// stands, a string gets [0], and s.Substring(i, 1) becomes s[i]. Asc(s) becomes
    /// System.Convert.ToInt32(s[0]) under App._g7.
    /// </summary>
    private static bool ConvertAsc(ref string line, string function) {
        string qualified = "Microsoft.VisualBasic.Strings." + function;
        string conversion;
        if (App._g7) {
            conversion = "System.Convert.ToInt32";
        } else if (App._g19) {
            conversion = "Convert::ToInt32";
        } else {
            conversion = "Integer.valueOf";
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, qualified, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + qualified.Length) != '(') {
                continue;
            }
            int openParen = pos + qualified.Length;
            string argument = _g382._g388(line, openParen);
            if (argument.Length == 0) {
                continue;
            }
            _g419 type;
            bool isCharLiteral = false;
            // The argument counts as Char when it starts with a char cast, ends in [0], or
            // contains CChar, ToCharArray, ToChar or KeyChar as the searches find them.
            if (App.Copyright_LorriVik_g26 && _g933._g937(argument, "static_cast<Char")) {
                type = _g419.Char;
            } else if (_g933._g937(argument, "(char)") || _g933._g939(argument, "[0]") || Copyright_LorriVik_g3806._g3852(argument, "CChar", 0, false, true) > -1 || Copyright_LorriVik_g3806._g3852(argument, "ToCharArray", 0, false, false) > -1 || Copyright_LorriVik_g3806._g3852(argument, "ToChar", 0, false, false) > -1 || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(argument, -1, "KeyChar", false, false, false)) {
                type = _g419.Char;
            } else if (argument[0] == '"' && (argument.Length == 3 || argument.Length == 4 && char.ToUpper(argument[3]) == 'C')) {
                type = _g419.String;
                isCharLiteral = true;
            } else {
                type = _g3382._g3462(argument);
            }
            if (type == _g419.String || type == default(_g419)) {
                string character = "";
                bool fromSubstring = false;
                // Unless it is a char literal, an argument ending in ", 1)" that the search places
                // on a Substring call with exactly two arguments, the second being 1, is turned
                // into indexing: s.Substring(i, 1) becomes s[i].
                if (!isCharLiteral && (_g933._g939(argument, ", 1)") || _g933._g939(argument, ",1)"))) {
                    int substringOpen = _g382._g395(argument, argument.Length - 1);
                    if (substringOpen > -1 && Copyright_LorriVik_g3806._g3829(_g2653._g2659(argument, substringOpen - 1), "SUBSTRING")) {
                        int dot = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(argument, ".SUBSTRING", substringOpen, false);
                        int substringParen = argument.IndexOf('(', dot);
                        if (substringParen > -1) {
                            string substringArguments = _g382._g388(argument, substringParen);
                            if (substringArguments.Length > 0) {
                                string[] parts = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(substringArguments, ',', false);
                                if (parts.Length == 2 && parts[1].Trim() == "1") {
                                    character = argument.Substring(0, dot) + "[" + parts[0].Trim() + "]";
                                    fromSubstring = true;
                                }
                            }
                        }
                    }
                }
                // Without that form, a char literal keeps its letter, a String gets [0], and a
                // value of the default _g419 type is passed through unchanged.
                if (!fromSubstring) {
                    if (isCharLiteral) {
                        character = "\"" + argument[1] + "\"c";
                    } else if (type == _g419.String) {
                        character = argument + "[0]";
                    } else {
                        character = argument;
                    }
                }
                // The argument inside the parentheses is replaced before the name is, so the edit
                // to the right does not move pos.
                int closeParen = _g382._g390(line, openParen);
                line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, character);
            }
            line = Copyright_LorriVik_g3806._g3847(line, pos, qualified.Length, conversion);
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// Rewrites Len(x). A simple string or object becomes x.Length, a numeric or Char type becomes
    /// sizeof(type), and a compound argument is converted to string before .Length is taken.
    /// </summary>
    private static bool ConvertLen(ref string line) {
        const string len = "Microsoft.VisualBasic.Strings.Len";
        if (line.Length < len.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, len, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + len.Length) != '(') {
                continue;
            }
            int openParen = pos + len.Length;
            int closeParen = _g382._g390(line, openParen);
            if (closeParen == -1) {
                return false;
            }
            string argument = _g382._g388(line, openParen, closeParen);
            if (argument.Length == 0) {
                continue;
            }
            bool isSimple = !_g3148._g3209(argument);
            if (isSimple) {
                if (!Copyright_LorriVik_g3806._g3835(argument)) {
                    string typeName = _g3382.Copyright_LorriVik_g3091(argument, false);
                    if (typeName.Length > 0) {
                        _g419 type = _g3382._g3453(typeName);
                        // When _g3382._g3447 accepts the type and it is not Decimal, or the type
                        // is Char, the call becomes sizeof with the type name, so Len of an int
                        // variable yields a size in bytes.
                        if (_g3382._g3447(type) && type != _g419.Decimal || type == _g419.Char) {
                            line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, "sizeof(" + typeName + ")");
                            converted = true;
                            continue;
                        }
                        // A simple argument of any other known type, neither String nor Object, is
                        // left unconverted.
                        if (type != _g419.String && type != _g419.Object) {
                            continue;
                        }
                    }
                }
                // Edits run right to left so earlier indices stay valid: n = ...Strings.Len(s)
                // becomes ...Len(s).Length, then ...Len(s.Length, then n = s.Length after the name
                // and its '(' (len.Length + 1 characters) are removed.
                line = line.Insert(closeParen + 1, ".Length");
                line = line.Remove(closeParen, 1);
                line = line.Remove(pos, len.Length + 1);
            } else {
                // A compound argument keeps its parentheses: Len(a & b) becomes ((string)(a &
                // b)).Length, or Convert::ToString((a & b)).Length under App._g19.
                line = line.Insert(closeParen + 1, ").Length");
                if (App._g19) {
                    line = Copyright_LorriVik_g3806._g3847(line, pos, len.Length, "Convert::ToString(");
                } else {
                    line = Copyright_LorriVik_g3806._g3847(line, pos, len.Length, "((string)");
                }
            }
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// GetChar(s, i) becomes s[index]; the second argument passes through a _g2914 helper before it
    /// is used as the index, and only two-argument calls are converted.
    /// </summary>
    private static bool ConvertGetChar(ref string line) {
        const string getChar = "Microsoft.VisualBasic.Strings.GetChar";
        if (line.Length < getChar.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, getChar, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + getChar.Length) != '(') {
                continue;
            }
            int openParen = pos + getChar.Length;
            int closeParen = _g382._g390(line, openParen);
            if (closeParen == -1) {
                return false;
            }
            string arguments = _g382._g388(line, openParen, closeParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length == 2) {
                string text = args[0].Trim();
                string index = _g2914.Copyright_LorriVik_g2951(args[1].Trim());
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, text + "[" + index + "]");
                converted = true;
            }
        }
        return converted;
    }

    /// <summary>
    /// StrDup(n, c) becomes new string(c, n): the arguments swap places because the string
    /// constructor takes the character first, so StrDup(3, "x"c) gives new string("x"c, 3).
    /// </summary>
    private static bool ConvertStrDup(ref string line) {
        const string strDup = "Microsoft.VisualBasic.Strings.StrDup";
        if (line.Length < strDup.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, strDup, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + strDup.Length) != '(') {
                continue;
            }
            int openParen = pos + strDup.Length;
            int closeParen = _g382._g390(line, openParen);
            if (closeParen == -1) {
                return false;
            }
            string arguments = _g382._g388(line, openParen, closeParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length == 2) {
                string constructorArguments = args[1].Trim() + ", " + args[0].Trim();
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, (App._g19 ? "new String(" : "new string(") + constructorArguments + ")");
                converted = true;
            }
        }
        return converted;
    }

    /// <summary>
    /// Rewrites StrComp(a, b[, mode]) into an ordinal or case-insensitive compare. A third argument
    /// must match TEXT or BINARY as the searches find them, or the call is left as it is.
    /// </summary>
    private static bool ConvertStrComp(ref string line) {
        const string strComp = "Microsoft.VisualBasic.Strings.StrComp";
        if (line.Length < strComp.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, strComp, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + strComp.Length) != '(') {
                continue;
            }
            int openParen = pos + strComp.Length;
            int closeParen = _g382._g390(line, openParen);
            if (closeParen == -1) {
                return false;
            }
            string arguments = _g382._g388(line, openParen, closeParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length != 2 && args.Length != 3) {
                continue;
            }
            string first = args[0].Trim();
            string second = args[1].Trim();
            bool binary;
            if (args.Length == 3) {
                if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(args[2], -1, "TEXT", true, true, false)) {
                    binary = false;
                } else if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(args[2], -1, "BINARY", true, true, false)) {
                    binary = true;
                } else {
                    continue;
                }
            } else {
                // Without a compare argument, binary comparison is used unless a flag on _g307 is
                // set.
                binary = !_g307.Copyright_LorriVik_g316;
            }
            if (binary) {
                // Math.Sign reduces CompareOrdinal's result, which can be any integer, to -1, 0 or
                // 1, the values StrComp returns.
                string sign = App._g7 ? "System.Math.Sign" : "Math.Sign";
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, sign + "(string.CompareOrdinal(" + first + ", " + second + "))");
            } else if (App._g7) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, "string.Compare(" + first + ", " + second + ", System.StringComparison.OrdinalIgnoreCase)");
            } else if (App._g19) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, "String.Compare(" + first + ", " + second + ", System.StringComparison.OrdinalIgnoreCase)");
            } else if (App._g20) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, first + ".compareToIgnoreCase(" + second + ")");
            }
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// Space(n) becomes new string(' ', n): the name and its '(' are replaced and the argument and
    /// its ')' are kept, so Space(4) gives new string(' ', 4).
    /// </summary>
    private static bool ConvertSpace(ref string line) {
        const string space = "Microsoft.VisualBasic.Strings.Space";
        if (line.Length < space.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, space, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + space.Length) == '(') {
                line = Copyright_LorriVik_g3806._g3847(line, pos, space.Length + 1, App._g19 ? "new String(' ', " : "new string(' ', ");
                converted = true;
            }
        }
        return converted;
    }

    /// <summary>
    /// Builds text.Method(arguments), choosing the Java or .NET method name by App._g20. A simple
    /// value of unknown type is treated as a string; another simple value gets ToString() first; a
    /// compound value is parenthesised, cast or converted. Returns "" if no output flag applies.
    /// </summary>
    private static string BuildStringMethodCall(string text, string typeName, bool isString, bool isSimple, string javaMethod, string netMethod, string arguments, bool convertInCSharp = false) {
        string call = "." + (App._g20 ? javaMethod : netMethod) + "(" + arguments + ")";
        if (isSimple) {
            if (isString || typeName.Length == 0) {
                return text + call;
            }
            return text + (App._g20 ? ".toString()" : ".ToString()") + call;
        }
        if (isString) {
            return "(" + text + ")" + call;
        }
        if (App._g20) {
            return "((String)(" + text + "))" + call;
        }
        if (App._g7) {
            // convertInCSharp picks System.Convert.ToString, which accepts any value, over a
            // direct (string) cast; only ConvertRight passes true.
            return convertInCSharp ? "System.Convert.ToString(" + text + ")" + call : "((string)(" + text + "))" + call;
        }
        if (App._g19) {
            return "Convert::ToString(" + text + ")" + call;
        }
        return "";
    }

    /// <summary>
    /// Rewrites Right(s, n) as s.Substring(s.Length - n) for the two-argument form.
    /// </summary>
    private static bool ConvertRight(ref string line) {
        const string right = "Microsoft.VisualBasic.Strings.Right";
        if (line.Length < right.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, right, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + right.Length) != '(') {
                continue;
            }
            int openParen = pos + right.Length;
            string arguments = _g382._g388(line, openParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length != 2) {
                continue;
            }
            string text = args[0].Trim();
            string typeName = _g3382.Copyright_LorriVik_g3091(text, false);
            bool isString = _g3382._g3453(typeName) == _g419.String;
            // The count is parenthesised when _g3148._g3223 reports true for it, so s.Length - (a
            // + b) keeps its meaning.
            string count = _g3148._g3223(args[1].Trim()) ? "(" + args[1].Trim() + ")" : args[1].Trim();
            string start = "";
            bool isSimple;
            // A compound text cannot be read twice cheaply, so its length is taken from the same
            // converted or parenthesised form that the Substring call uses.
            if (_g3148._g3209(text)) {
                isSimple = false;
                if (isString) {
                    string length = App._g20 ? ".length() - " : ".Length - ";
                    if (_g3148._g3223(text)) {
                        start = "(" + text + ")" + length + count;
                    } else {
                        start = text + length + count;
                    }
                } else if (App._g20) {
                    start = "((String)(" + text + ")).length() - " + count;
                } else if (App._g7) {
                    start = "System.Convert.ToString(" + text + ").Length - " + count;
                } else if (App._g19) {
                    start = "Convert::ToString(" + text + ").Length - " + count;
                }
            } else {
                // For simple text, Right(s, s.Length - 3) reduces to s.Substring(3), since
                // s.Length - (s.Length - 3) is 3; a parenthesised rest loses its outer characters
                // first.
                isSimple = true;
                if (App._g20) {
                    start = text + ".length() - " + count;
                } else {
                    string countText = args[1].Trim();
                    bool simplified = false;
                    if (_g933._g937(countText, text + ".Length")) {
                        string rest = countText.Substring(text.Length + ".Length".Length).Trim();
                        if (_g933._g935(rest, '-')) {
                            rest = rest.TrimStart('-', ' ');
                            if (_g3148.Copyright_LorriVik_g3221(rest)) {
                                start = rest.Substring(1, rest.Length - 2).Trim();
                                simplified = true;
                            } else if (!_g3148._g3223(rest)) {
                                start = rest;
                                simplified = true;
                            }
                        }
                    }
                    if (!simplified) {
                        start = text + ".Length - " + count;
                    }
                }
            }
            // The new call is inserted after closeParen and the original span is removed
            // afterwards, so the inserted text ends up starting at pos.
            int closeParen = _g382._g390(line, openParen);
            line = line.Insert(closeParen + 1, BuildStringMethodCall(text, typeName, isString, isSimple, "substring", "Substring", start, true));
            line = line.Remove(pos, 1 + closeParen - pos);
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// Left(s, n) becomes s.Substring(0, n); only two-argument calls are converted.
    /// </summary>
    private static bool ConvertLeft(ref string line) {
        const string left = "Microsoft.VisualBasic.Strings.Left";
        if (line.Length < left.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, left, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + left.Length) != '(') {
                continue;
            }
            int openParen = pos + left.Length;
            int closeParen = _g382._g390(line, openParen);
            if (closeParen == -1) {
                return false;
            }
            string arguments = _g382._g388(line, openParen, closeParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length != 2) {
                continue;
            }
            string text = args[0].Trim();
            string count = args[1].Trim();
            string typeName = _g3382.Copyright_LorriVik_g3091(text, false);
            bool isString = _g3382._g3453(typeName) == _g419.String;
            bool isSimple = !_g3148._g3209(text);
            line = line.Insert(closeParen + 1, BuildStringMethodCall(text, typeName, isString, isSimple, "substring", "Substring", "0, " + count));
            line = line.Remove(pos, 1 + closeParen - pos);
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// Rewrites Format(value, "named") into value.ToString("code") when the format is a string
    /// literal with a known equivalent, so Format(x, "Currency") becomes x.ToString("C"). Any other
    /// literal is passed through, so "0.00" gives x.ToString("0.00").
    /// </summary>
    private static bool ConvertFormat(ref string line) {
        const string format = "Microsoft.VisualBasic.Strings.Format";
        if (line.Length < format.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, format, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + format.Length) != '(') {
                continue;
            }
            int openParen = pos + format.Length;
            string arguments = _g382._g388(line, openParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length != 2) {
                continue;
            }
            string value = args[0].Trim();
            string formatArgument = args[1].Trim();
            string netFormat = "";
            if (Copyright_LorriVik_g3806._g3835(formatArgument)) {
                string formatText = formatArgument.Substring(1, formatArgument.Length - 2);
                switch (formatText) {
                case "P":
                case "p":
                case "Percent":
                case "Yes/No":
                case "True/False":
                case "On/Off":
                    // These named formats map to "", which leaves the call unconverted, as does a
                    // format argument that is not a literal.
                    netFormat = "";
                    break;
                case "Currency":
                    netFormat = "C";
                    break;
                case "Scientific":
                    netFormat = "E2";
                    break;
                case "Fixed":
                    netFormat = "F";
                    break;
                case "General Number":
                    netFormat = "G";
                    break;
                case "Standard":
                    netFormat = "N";
                    break;
                case "General Date":
                    netFormat = "G";
                    break;
                case "Long Date":
                    netFormat = "D";
                    break;
                case "Short Date":
                    netFormat = "d";
                    break;
                case "Long Time":
                    netFormat = "T";
                    break;
                case "Short Time":
                    netFormat = "t";
                    break;
                default:
                    netFormat = formatText;
                    break;
                }
            }
            if (netFormat.Length > 0) {
                bool isSimple = !_g3148._g3209(value);
                netFormat = "\"" + netFormat + "\"";
                int closeParen = _g382._g390(line, openParen);
                if (isSimple) {
                    line = line.Insert(closeParen + 1, value + ".ToString(" + netFormat + ")");
                } else {
                    line = line.Insert(closeParen + 1, "(" + value + ").ToString(" + netFormat + ")");
                }
                line = line.Remove(pos, 1 + closeParen - pos);
                converted = true;
            }
        }
        return converted;
    }

    /// <summary>
    /// Rewrites Mid(s, start[, length]) as s.Substring(...); the start value passes through a
    /// _g2914 helper before use.
    /// </summary>
    private static bool ConvertMid(ref string line) {
        const string mid = "Microsoft.VisualBasic.Strings.Mid";
        if (line.Length < mid.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, mid, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + mid.Length) != '(') {
                continue;
            }
            int openParen = pos + mid.Length;
            int closeParen = _g382._g390(line, openParen);
            // When '=' but not '==' follows the call, Mid is the target of an assignment, which
            // Substring cannot express, so it is skipped.
            bool isAssignment = closeParen + 1 < line.Length && !Copyright_LorriVik_g3806._g3830(line, closeParen + 1, "==", true, true, true) && Copyright_LorriVik_g3806._g3830(line, closeParen + 1, '=', true);
            if (isAssignment) {
                continue;
            }
            string arguments = _g382._g388(line, openParen, closeParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length <= 1) {
                continue;
            }
            string text = args[0].Trim();
            string typeName = _g3382.Copyright_LorriVik_g3091(text, false);
            bool isString = _g3382._g3453(typeName) == _g419.String;
            bool isSimple = !_g3148._g3209(text);
            string start = _g2914.Copyright_LorriVik_g2951(args[1].Trim());
            // The call is removed first and the Substring call inserted at pos, the reverse order
            // of Left and Right, with the same result.
            line = line.Remove(pos, 1 + closeParen - pos);
            string substringArguments = args.Length == 3 ? start + ", " + args[2].Trim() : start;
            line = line.Insert(pos, BuildStringMethodCall(text, typeName, isString, isSimple, "substring", "Substring", substringArguments));
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// Rewrites Replace(s, old, new) as s.Replace(old, new). Calls with more arguments are only
    /// converted when those arguments are defaults: start 1, count -1 and binary compare.
    /// </summary>
    private static bool ConvertReplace(ref string line) {
        const string replace = "Microsoft.VisualBasic.Strings.Replace";
        if (line.Length < replace.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, replace, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + replace.Length) != '(') {
                continue;
            }
            int openParen = pos + replace.Length;
            int closeParen = _g382._g390(line, openParen);
            if (closeParen == -1) {
                return false;
            }
            string arguments = _g382._g388(line, openParen, closeParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            // With four arguments, the fourth must be a named argument other than Start:= or a
            // default start value; otherwise this call is skipped.
            if (args.Length == 4 && !(_g933._g942(args[3], ":=") != -1 && _g933._g942(args[3], "Start:=") <= -1 || IsDefaultStart(args[3]))) {
                continue;
            }
            // The supported forms allow blank or default start and count arguments together with
            // binary compare; any other arguments leave the call as it is.
            bool supported = args.Length == 3
                || args.Length == 4 && (IsBinaryCompare(args[3]) || IsDefaultStart(args[3]) || IsDefaultCount(args[3]))
                || args.Length == 5 && ((args[3].Trim().Length == 0 || IsDefaultStart(args[3])) && IsDefaultCount(args[4])
                    || (args[3].Trim().Length == 0 || IsDefaultStart(args[3])) && IsBinaryCompare(args[4])
                    || (args[3].Trim().Length == 0 || IsDefaultCount(args[3])) && IsBinaryCompare(args[4]))
                || args.Length == 6 && (args[3].Trim().Length == 0 || IsDefaultStart(args[3])) && (args[4].Trim().Length == 0 || IsDefaultCount(args[4])) && IsBinaryCompare(args[5]);
            if (!supported) {
                continue;
            }
            string text = args[0].Trim();
            string oldValue = args[1].Trim();
            string newValue = args[2].Trim();
            string typeName = _g3382.Copyright_LorriVik_g3091(text, false);
            bool isString = _g3382._g3453(typeName) == _g419.String;
            bool isSimple = !_g3148._g3209(text);
            line = line.Insert(closeParen + 1, BuildStringMethodCall(text, typeName, isString, isSimple, "replace", "Replace", oldValue + ", " + newValue));
            line = line.Remove(pos, 1 + closeParen - pos);
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// True when the text contains CompareMethod.Binary or vbBinaryCompare anywhere, as _g933._g942
    /// finds them.
    /// </summary>
    private static bool IsBinaryCompare(string argument) {
        return _g933._g942(argument, "CompareMethod.Binary") > -1 || _g933._g942(argument, "vbBinaryCompare") > -1;
    }

    /// <summary>
    /// Only the literal 1 and the named Start:=1 count, after trimming.
    /// </summary>
    private static bool IsDefaultStart(string argument) {
        return argument.Trim() == "1" || argument.Trim() == "Start:=1";
    }

    /// <summary>
    /// Only the literal -1 and the named Count:=-1 count, after trimming.
    /// </summary>
    private static bool IsDefaultCount(string argument) {
        return argument.Trim() == "-1" || argument.Trim() == "Count:=-1";
    }

    /// <summary>
    /// An expression of String or unknown type is returned unchanged; any other type gets a
    /// ToString call, written toString under App._g20.
    /// </summary>
    private static string AsStringExpression(string text) {
        string typeName = _g3382.Copyright_LorriVik_g3091(text, false);
        if (_g3382._g3453(typeName) == _g419.String || typeName.Length == 0) {
            return text;
        }
        return App._g20 ? text + ".toString()" : text + ".ToString()";
    }

    /// <summary>
    /// Compound text, as _g3148._g3209 reports, is parenthesised before the upper-case call so it
    /// applies to the whole value.
    /// </summary>
    private static string ToUpperExpression(string text) {
        string upper = App._g20 ? "toUpperCase()" : "ToUpper()";
        if (_g3148._g3209(text)) {
            return "(" + text + ")." + upper;
        }
        return text + "." + upper;
    }

    private static bool IsBinaryCompareArgument(string argument, bool trimmed) {
        return Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(argument, -1, "BINARY", trimmed, true, false) || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(argument, -1, "VBBINARYCOMPARE", trimmed, true, false);
    }

    /// <summary>
    /// Rewrites InStr into IndexOf plus one, because InStr counts positions from 1 and returns 0
    /// when nothing is found: InStr(s, "b") becomes s.IndexOf("b") + 1, which is 0 for -1.
    /// </summary>
    private static bool ConvertInStr(ref string line) {
        const string inStr = "Microsoft.VisualBasic.Strings.InStr";
        if (line.Length < inStr.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, inStr, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + inStr.Length) != '(') {
                continue;
            }
            int openParen = pos + inStr.Length;
            string arguments = _g382._g388(line, openParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length < 2 || args.Length > 4) {
                continue;
            }
            string start;
            string text;
            string search;
            bool ignoreCase;
            // Two arguments are text and search. Four arguments lead with start and end with
            // compare. With three, a compare-mode third argument means text, search, mode, and
            // anything else means start, text, search.
            if (args.Length == 2) {
                start = "0";
                text = args[0].Trim();
                search = args[1].Trim();
                ignoreCase = false;
            } else if (args.Length == 4) {
                start = _g2914.Copyright_LorriVik_g2951(args[0]);
                text = args[1].Trim();
                search = args[2].Trim();
                ignoreCase = !IsBinaryCompareArgument(args[3], true);
            } else {
                string third = args[2].Trim();
                bool isBinary = IsBinaryCompareArgument(third, false);
                if (isBinary || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(third, -1, "TEXT", false, true, false) || Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(third, -1, "VBTEXTCOMPARE", false, true, false)) {
                    start = "0";
                    text = args[0].Trim();
                    search = args[1].Trim();
                    ignoreCase = !isBinary;
                } else {
                    start = _g2914.Copyright_LorriVik_g2951(args[0]);
                    text = args[1].Trim();
                    search = args[2].Trim();
                    ignoreCase = false;
                }
            }
            // Only the App._g20 and App._g19 outputs uppercase both sides for a case-insensitive
            // search; under App._g7 ignoreCase does not change the output.
            string target = AsStringExpression(text);
            if ((App._g20 || App._g19) && ignoreCase) {
                target = ToUpperExpression(target);
                search = ToUpperExpression(search);
            }
            int closeParen = _g382._g390(line, openParen);
            // When parentheses are needed, a call already enclosed in its own parentheses would
            // get a doubled pair, so ((s.IndexOf(x) + 1)) is folded back to (s.IndexOf(x) + 1).
            bool wrap = NeedsParentheses(line, pos, closeParen);
            string replacement = (wrap ? "(" : "") + target + ".IndexOf(" + search + (start == "0" ? "" : ", " + start) + ") + 1" + (wrap ? ")" : "");
            line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, replacement);
            if (wrap) {
                line = line.Replace("(" + replacement + ")", replacement);
            }
            converted = true;
        }
        // Source such as InStr(s, x) - 1 produces s.IndexOf(x) + 1 - 1, so the pair is removed,
        // leaving s.IndexOf(x).
        if (converted) {
            line = Copyright_LorriVik_g3806._g3848(line, " + 1 - 1", "", true, false, true);
        }
        return converted;
    }

    /// <summary>
    /// Rewrites InStrRev into LastIndexOf plus one. A start of -1 or no start means the whole
    /// string, so no start argument is passed, while any other start goes through a _g2914 helper.
    /// </summary>
    private static bool ConvertInStrRev(ref string line) {
        const string inStrRev = "Microsoft.VisualBasic.Strings.InStrRev";
        if (line.Length < inStrRev.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, inStrRev, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + inStrRev.Length) != '(') {
                continue;
            }
            int openParen = pos + inStrRev.Length;
            string arguments = _g382._g388(line, openParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length < 2 || args.Length > 4) {
                continue;
            }
            bool ignoreCase = false;
            string start;
            string text = args[0].Trim();
            string search = args[1].Trim();
            if (args.Length == 2) {
                start = "-1";
            } else {
                start = args[2].Trim() == "-1" ? "-1" : _g2914.Copyright_LorriVik_g2951(args[2].Trim());
                ignoreCase = args.Length == 4 && !IsBinaryCompareArgument(args[3], true);
            }
            string target = AsStringExpression(text);
            if ((App._g20 || App._g19) && ignoreCase) {
                target = ToUpperExpression(target);
                search = ToUpperExpression(search);
            }
            int closeParen = _g382._g390(line, openParen);
            bool wrap = NeedsParentheses(line, pos, closeParen);
            string lastIndexArguments = start == "-1" ? search : search + ", " + start;
            string replacement = (wrap ? "(" : "") + target + ".LastIndexOf(" + lastIndexArguments + ") + 1" + (wrap ? ")" : "");
            line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, replacement);
            if (wrap) {
                line = line.Replace("(" + replacement + ")", replacement);
            }
            converted = true;
        }
        if (converted) {
            line = Copyright_LorriVik_g3806._g3848(line, " + 1 - 1", "", true, false, true);
        }
        return converted;
    }

    /// <summary>
    /// Decides whether the rewritten "x + 1" needs parentheses. None are needed at line start, or
    /// when the character before the call is one of ( + , - &lt; = &gt; and the call either ends
    /// the line or is followed by one of ! ) + , - &lt; = &gt;. Any other neighbour, such as '*',
    /// returns true.
    /// </summary>
    private static bool NeedsParentheses(string line, int start, int end) {
        if (start == 0) {
            return false;
        }
        switch (Copyright_LorriVik_g3806._g3870(line, start - 1)) {
        case '(':
        case '+':
        case ',':
        case '-':
        case '<':
        case '=':
        case '>':
            if (end == line.Length - 1) {
                return false;
            }
            switch (Copyright_LorriVik_g3806._g3868(line, end + 1)) {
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
        return true;
    }

    /// <summary>
    /// Rewrites Split(s[, delim[, limit[, compare]]]) as s.Split(...). A delimiter that is not a
    /// literal must be of Char type, and with no delimiter a space char is used.
    /// </summary>
    private static bool ConvertSplit(ref string line) {
        const string split = "Microsoft.VisualBasic.Strings.Split";
        if (line.Length < split.Length) {
            return false;
        }
        bool converted = false;
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, split, pos - 1, false)) > -1) {
            if (App._g69) {
                return false;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + split.Length) != '(') {
                continue;
            }
            int openParen = pos + split.Length;
            string arguments = _g382._g388(line, openParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            if (args.Length == 0 || args.Length > 4) {
                continue;
            }
            string text = args[0].Trim();
            bool isLiteral = false;
            string delimiter;
            if (args.Length > 1) {
                delimiter = args[1].Trim();
                // A one-character string literal such as "," gains a trailing c so it reads as a
                // char literal, as the Split overloads expect.
                if (Copyright_LorriVik_g3806._g3833(delimiter)) {
                    isLiteral = true;
                    if (Copyright_LorriVik_g3806._g3835(delimiter) && delimiter.Length == 3) {
                        delimiter += "c";
                    }
                } else if (_g3382._g3462(delimiter) != _g419.Char) {
                    continue;
                }
            } else {
                delimiter = "\" \"c";
            }
            string limit = args.Length > 2 ? args[2].Trim() : "";
            // -1 means no limit, so it is dropped and the simpler overload is used.
            if (limit == "-1") {
                limit = "";
            }
            bool ignoreCase = args.Length == 4 && !IsBinaryCompareArgument(args[3], true);
            string target = AsStringExpression(text);
            if (_g3148._g3223(target)) {
                target = "(" + target + ")";
            }
            // For a case-insensitive split on a letter, both cases are passed as delimiters: "a"c
            // becomes "a"c, "A"c. A literal without case, such as ",", is left alone, and a
            // non-literal delimiter is wrapped in the char conversion calls.
            if (ignoreCase) {
                if (isLiteral) {
                    string character = delimiter[1].ToString();
                    if (character.ToLower() != character.ToUpper()) {
                        delimiter = "\"" + character.ToLower() + "\"c, \"" + character.ToUpper() + "\"c";
                    }
                } else if (App._g20) {
                    delimiter = "Character.toLowerCase(" + delimiter + "), Character.toUpperCase(" + delimiter + ")";
                } else if (App._g19) {
                    delimiter = "Char::ToLower(" + delimiter + "), Char::ToUpper(" + delimiter + ")";
                } else if (App._g7) {
                    delimiter = "char.ToLower(" + delimiter + "), char.ToUpper(" + delimiter + ")";
                }
            }
            string replacement;
            if (limit.Length > 0) {
                // The limit overload needs an explicit char array, written in the target's array
                // syntax.
                replacement = target + (App._g19 ? ".Split(new array<Char> {" : ".Split(new char[] {") + delimiter + "}, " + limit + ")";
            } else {
                replacement = target + ".Split(" + delimiter + ")";
            }
            int closeParen = _g382._g390(line, openParen);
            line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, replacement);
            converted = true;
        }
        return converted;
    }

    /// <summary>
    /// Runs Hex, Oct, Fix and Int before Str and CTypeDynamic. Under App._g20, Str is renamed to
    /// String.valueOf, and under App._g7 or App._g19 Str(x) becomes a ToString() member access.
    /// </summary>
    private static void ConvertConversion(ref string line) {
        const string conversion = "Microsoft.VisualBasic.Conversion";
        if (line.IndexOf('(') == -1) {
            return;
        }
        if (line.IndexOf('.') == -1) {
            return;
        }
        if (line.Length < conversion.Length || _g933.Copyright_LorriVik_g941(line, conversion) == -1) {
            return;
        }
        ConvertHex(ref line);
        ConvertOct(ref line);
        ConvertFix(ref line);
        ConvertInt(ref line);
        if (App._g20) {
            line = Copyright_LorriVik_g3806._g3849(line, "Microsoft.VisualBasic.Conversion.Str", "String.valueOf", true, false);
        } else if (App._g7 || App._g19) {
            ConvertToMemberAccess(ref line, "Str", "Conversion", "ToString()", _g419.None, "", false);
        }
        ConvertCTypeDynamic(ref line);
    }

    /// <summary>
    /// Parenthesises the value when _g3148._g3223 reports true, so CastExpression("int", "a + b")
    /// gives (int)(a + b) while a plain x gives (int)x.
    /// </summary>
    private static string CastExpression(string typeName, string value) {
        if (_g3148._g3223(value)) {
            return "(" + typeName + ")(" + value + ")";
        }
        return "(" + typeName + ")" + value;
    }

    /// <summary>
    /// Turns CTypeDynamic into a cast in either of its two call shapes, searching left to right.
    /// </summary>
    private static void ConvertCTypeDynamic(ref string line) {
        const string cTypeDynamic = "Microsoft.VisualBasic.Conversion.CTypeDynamic";
        if (line.Length < cTypeDynamic.Length) {
            return;
        }
        int pos = -1;
        while ((pos = Copyright_LorriVik_g3806._g3853(line, cTypeDynamic, pos + 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + cTypeDynamic.Length) != '(') {
                continue;
            }
            int openParen = line.IndexOf('(', pos + cTypeDynamic.Length);
            // The generic form CTypeDynamic(Of T)(value) takes T from the first parentheses after
            // "Of " and the value from the second, giving (T)value.
            if (Copyright_LorriVik_g3806._g3830(line, openParen + 1, "Of ", true, false, true)) {
                int typeClose = _g382._g390(line, openParen);
                if (typeClose > -1 && Copyright_LorriVik_g3806._g3868(line, typeClose + 1) == '(') {
                    int valueOpen = line.IndexOf('(', typeClose + 1);
                    int valueClose = _g382._g390(line, valueOpen);
                    if (valueClose > -1) {
                        string value = _g382._g388(line, valueOpen, valueClose);
                        if (value.Length > 0) {
                            string typeName = _g382._g388(line, openParen).Substring("Of ".Length);
                            line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + valueClose - pos, CastExpression(typeName, value));
                        }
                    }
                }
            } else {
                // The two-argument form CTypeDynamic(value, GetType(T)) takes T from inside
                // GetType and gives the same cast.
                string arguments = _g382._g388(line, openParen);
                if (arguments.Length > 0) {
                    string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
                    if (args.Length == 2) {
                        string typeArgument = args[1].Trim();
                        if (_g933._g937(typeArgument, "GetType(")) {
                            string value = args[0].Trim();
                            string typeName = _g382._g388(typeArgument, typeArgument.IndexOf('('));
                            int closeParen = _g382._g390(line, openParen);
                            line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, CastExpression(typeName, value));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites Hex(x) as an upper-cased base-16 string: under App._g7 it becomes
    /// System.Convert.ToString(x, 16).ToUpper(), and under App._g20
    /// Integer.toHexString(x).toUpperCase().
    /// </summary>
    private static void ConvertHex(ref string line) {
        const string hex = "Microsoft.VisualBasic.Conversion.Hex";
        if (line.Length < hex.Length) {
            return;
        }
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, hex, pos - 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + hex.Length) != '(') {
                continue;
            }
            int openParen = pos + hex.Length;
            int closeParen = _g382._g390(line, openParen);
            // The suffix goes after closeParen first, then the argument is changed, then the name;
            // working right to left keeps openParen and closeParen valid.
            if (App._g20) {
                line = line.Insert(closeParen + 1, ".toUpperCase()");
            } else {
                line = line.Insert(closeParen + 1, ".ToUpper()");
                string argument = _g382._g388(line, openParen, closeParen);
                // When _g3382._g3439 rejects the argument's type, it is first converted with
                // ToInt64, since Convert.ToString with a base only takes integral types.
                if (!_g3382._g3439(_g3382.Copyright_LorriVik_g3091(argument, false))) {
                    if (App._g7) {
                        argument = "System.Convert.ToInt64(" + argument + ")";
                    } else if (App._g19) {
                        argument = "Convert::ToInt64(" + argument + ")";
                    }
                }
                line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, argument + ", 16");
            }
            if (App._g20) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, hex.Length, "Integer.toHexString");
            } else if (App._g7) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, hex.Length, "System.Convert.ToString");
            } else if (App._g19) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, hex.Length, "Convert::ToString");
            }
        }
    }

    /// <summary>
    /// Same rewrite as ConvertHex with base 8 and no upper-casing: Oct(x) becomes
    /// Convert.ToString(x, 8), or Integer.toOctalString(x) under App._g20.
    /// </summary>
    private static void ConvertOct(ref string line) {
        const string oct = "Microsoft.VisualBasic.Conversion.Oct";
        if (line.Length < oct.Length) {
            return;
        }
        int pos = line.Length;
        while (pos > 0 && (pos = Copyright_LorriVik_g3806._g3857(line, oct, pos - 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + oct.Length) != '(') {
                continue;
            }
            int openParen = pos + oct.Length;
            int closeParen = _g382._g390(line, openParen);
            if (App._g19 || App._g7) {
                string argument = _g382._g388(line, openParen, closeParen);
                if (!_g3382._g3439(_g3382.Copyright_LorriVik_g3091(argument, false))) {
                    argument = (App._g7 ? "System.Convert.ToInt64(" : "Convert::ToInt64(") + argument + ")";
                }
                line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, argument + ", 8");
            }
            if (App._g20) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, oct.Length, "Integer.toOctalString");
            } else if (App._g7) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, oct.Length, "System.Convert.ToString");
            } else if (App._g19) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, oct.Length, "Convert::ToString");
            }
        }
    }

    private static void ConvertInt(ref string line) {
        const string intName = "Microsoft.VisualBasic.Conversion.Int";
        if (line.Length < intName.Length) {
            return;
        }
        int pos = -1;
        while ((pos = Copyright_LorriVik_g3806._g3853(line, intName, pos + 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + intName.Length) != '(') {
                continue;
            }
            int openParen = line.IndexOf('(', pos);
            int closeParen = _g382._g390(line, openParen);
            if (closeParen <= -1) {
                break;
            }
            // An occurrence preceded by "new" is skipped, as is any call without exactly one
            // argument.
            if (Copyright_LorriVik_g3806.Copyright_LorriVik_g3831(line, pos - 1, "new", true, false, true)) {
                continue;
            }
            string argument = _g382._g388(line, openParen, closeParen);
            if (argument.Length == 0 || Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(argument, ',', false).Length != 1) {
                continue;
            }
            string resultConversion = "";
            string argumentConversion = "";
            string typeName;
            string unusedFirst;
            string unusedSecond;
            // When _g3382 cannot give a type name, the argument is converted to double and the
            // result to int.
            if (!_g3382.Copyright_LorriVik_g156(argument, out typeName, out unusedFirst, out unusedSecond, false, false)) {
                if (App._g19) {
                    argumentConversion = "Convert::ToDouble";
                    resultConversion = "Convert::ToInt32";
                } else if (App._g7) {
                    argumentConversion = "System.Convert.ToDouble";
                    resultConversion = "System.Convert.ToInt32";
                } else if (App._g20) {
                    argumentConversion = "(double)";
                    resultConversion = "(int)";
                }
            } else {
                _g419 type = _g3382._g3453(typeName);
                // Decimal needs no conversion outside App._g20; under App._g20 the argument goes
                // to double and the result to BigDecimal.
                if (type == _g419.Decimal) {
                    if (App._g20) {
                        argumentConversion = "(double)";
                        resultConversion = "(java.math.BigDecimal)";
                    }
                } else if (type != _g419.Double) {
                    _g419 argumentType;
                    _g419 resultType;
                    _g419 widenedType = App._g20 ? _g419.None : _g419.Double;
                    switch (type) {
                    case _g419.Int:
                    case _g419.Long:
                    case _g419.Short:
                        argumentType = widenedType;
                        resultType = type;
                        break;
                    case _g419.Float:
                        argumentType = _g419.None;
                        resultType = type;
                        break;
                    case _g419.Byte:
                    case _g419.SByte:
                        argumentType = widenedType;
                        resultType = _g419.Short;
                        break;
                    case _g419.UnsignedShort:
                        argumentType = widenedType;
                        resultType = _g419.Int;
                        break;
                    case _g419.UnsignedInt:
                        argumentType = widenedType;
                        resultType = _g419.Long;
                        break;
                    case _g419.UnsignedLong:
                        argumentType = widenedType;
                        resultType = _g419.Decimal;
                        break;
                    case _g419.String:
                        argumentType = _g419.Double;
                        resultType = _g419.None;
                        break;
                    case _g419.Object:
                        argumentType = _g419.Double;
                        resultType = _g419.Int;
                        break;
                    default:
                        argumentType = _g419.Double;
                        resultType = _g419.None;
                        break;
                    }
                    // The default _g419 value means no conversion. Under App._g20 a plain cast is
                    // written; a Double argument whose type _g3382._g3439 accepts is cast under
                    // App._g19 and App._g7; any other type uses the conversion name from _g4393.
                    if (argumentType != default(_g419)) {
                        if (App._g20) {
                            argumentConversion = "(" + _g3382._g3458(argumentType) + ")";
                        } else if (argumentType == _g419.Double && _g3382._g3439(type)) {
                            if (App._g19) {
                                argumentConversion = "static_cast<" + _g3382._g3458(argumentType) + ">";
                            } else if (App._g7) {
                                argumentConversion = "(" + _g3382._g3458(argumentType) + ")";
                            }
                        } else {
                            argumentConversion = Copyright_LorriVik_g4376._g4393(argumentType);
                        }
                    }
                    if (resultType != default(_g419)) {
                        if (App._g20) {
                            resultConversion = "(" + _g3382._g3458(resultType) + ")";
                        } else {
                            resultConversion = Copyright_LorriVik_g4376._g4393(resultType);
                        }
                    }
                }
            }
            // Under App._g19 a ')' is inserted before closeParen when a result conversion wraps
            // the floor call, then the argument is converted, then the name becomes
            // resultConversion(Math::Floor, so the parentheses balance.
            if (App._g19) {
                if (resultConversion.Length > 0) {
                    line = line.Insert(closeParen, ")");
                }
                if (argumentConversion.Length > 0) {
                    line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, argumentConversion + "(" + argument + ")");
                }
                line = Copyright_LorriVik_g3806._g3847(line, pos, intName.Length, resultConversion.Length > 0 ? resultConversion + "(Math::Floor" : "Math::Floor");
            } else if (App._g20) {
                if (argumentConversion.Length > 0) {
                    line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, _g3148._g3223(argument) ? argumentConversion + "(" + argument + ")" : argumentConversion + argument);
                }
                line = Copyright_LorriVik_g3806._g3847(line, pos, intName.Length, resultConversion.Length > 0 ? resultConversion + "Math.floor" : "Math.floor");
            } else if (App._g7) {
                if (resultConversion.Length > 0) {
                    line = line.Insert(closeParen, ")");
                }
                if (argumentConversion.Length > 0) {
                    if (_g933._g935(argumentConversion, '(') && !_g3148._g3223(argument)) {
                        line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, argumentConversion + argument);
                    } else {
                        line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, argumentConversion + "(" + argument + ")");
                    }
                }
                line = Copyright_LorriVik_g3806._g3847(line, pos, intName.Length, resultConversion.Length > 0 ? resultConversion + "(System.Math.Floor" : "System.Math.Floor");
            }
        }
    }

    /// <summary>
    /// Fix(x) becomes (int)(x), or static_cast&lt;int&gt;(x) under App._g19; only the name is
    /// replaced, and the original parentheses remain around the argument. Calls without exactly one
    /// argument are left.
    /// </summary>
    private static void ConvertFix(ref string line) {
        const string fix = "Microsoft.VisualBasic.Conversion.Fix";
        if (line.Length < fix.Length) {
            return;
        }
        int pos = -1;
        while ((pos = Copyright_LorriVik_g3806._g3853(line, fix, pos + 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + fix.Length) != '(') {
                continue;
            }
            int openParen = line.IndexOf('(', pos);
            int closeParen = _g382._g390(line, openParen);
            if (closeParen <= -1) {
                break;
            }
            string argument = _g382._g388(line, openParen, closeParen);
            if (argument.Length > 0 && Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(argument, ',', false).Length == 1) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, fix.Length, App._g19 ? "static_cast<int>" : "(int)");
            }
        }
    }

    /// <summary>
    /// Drops the Microsoft.VisualBasic qualifier from MsgBox and its two enums, then rewrites IIf
    /// calls.
    /// </summary>
    private static void ConvertInteraction(ref string line, _g4374 settings) {
        line = Copyright_LorriVik_g3806._g3848(line, "Microsoft.VisualBasic.Interaction.MsgBox", "MsgBox", true, false, false);
        line = Copyright_LorriVik_g3806._g3848(line, "Microsoft.VisualBasic.MsgBoxStyle.", "MsgBoxStyle.", true, false, false);
        line = Copyright_LorriVik_g3806._g3848(line, "Microsoft.VisualBasic.MsgBoxResult.", "MsgBoxResult.", true, false, false);
        ConvertIIf(ref line);
    }

    /// <summary>
    /// A three-argument IIf has its qualified name replaced by a name from _g3919; the argument
    /// list stays as it was.
    /// </summary>
    private static void ConvertIIf(ref string line) {
        const string iif = "Microsoft.VisualBasic.Interaction.IIf";
        if (line.IndexOf('.') == -1) {
            return;
        }
        if (line.IndexOf('(') == -1) {
            return;
        }
        if (line.Length < iif.Length) {
            return;
        }
        int pos = -1;
        while (line.Length > pos + 1 && (pos = Copyright_LorriVik_g3806._g3853(line, iif, pos + 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + iif.Length) != '(') {
                continue;
            }
            string arguments = _g382._g388(line, pos + iif.Length);
            if (arguments.Length != 0 && Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false).Length == 3) {
                line = Copyright_LorriVik_g3806._g3847(line, pos, iif.Length, _g3919.Copyright_LorriVik_g3986);
            }
        }
    }

    /// <summary>
    /// The Err check runs before the '(' check, so Err used without parentheses is still reported.
    /// </summary>
    private static void ConvertInformation(ref string line) {
        if (line.IndexOf('.') == -1) {
            return;
        }
        CheckErrUsage(line);
        if (line.IndexOf('(') == -1) {
            return;
        }
        ConvertIsNothing(ref line);
        ConvertBound(ref line, "UBound", "GetUpperBound");
        ConvertBound(ref line, "LBound", "GetLowerBound");
    }

    /// <summary>
    /// Reports CallToVBErrFunction through _g2834._g2857 when Information.Err appears; the line
    /// itself is not changed.
    /// </summary>
    private static void CheckErrUsage(string line) {
        if (Copyright_LorriVik_g3806._g3852(line, "Information.Err", 0, false, false) > -1) {
            _g2834._g2857(_g448.CallToVBErrFunction);
        }
    }

    /// <summary>
    /// Rewrites UBound(a) or LBound(a) as a.GetUpperBound(0) and so on, using "-&gt;" under
    /// App._g19. A second argument goes through a _g2914 helper for the dimension, and calls with
    /// more arguments are skipped.
    /// </summary>
    private static void ConvertBound(ref string line, string function, string boundMethod) {
        string qualified = "Microsoft.VisualBasic.Information." + function;
        if (line.Length < qualified.Length) {
            return;
        }
        int pos = -1;
        while (line.Length > pos + 1 && (pos = Copyright_LorriVik_g3806._g3853(line, qualified, pos + 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + qualified.Length) != '(') {
                continue;
            }
            int openParen = pos + qualified.Length;
            int closeParen = _g382._g390(line, openParen);
            if (closeParen == -1) {
                return;
            }
            string arguments = _g382._g388(line, openParen, closeParen);
            if (arguments.Length == 0) {
                continue;
            }
            string[] args = Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(arguments, ',', false);
            string array = args[0].Trim();
            string dimension;
            if (args.Length == 1) {
                dimension = "0";
            } else if (args.Length == 2) {
                dimension = _g2914.Copyright_LorriVik_g2951(args[1].Trim());
                // With two arguments the list is first cut down to the array, so the later edit
                // only has to prefix it.
                line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, closeParen - openParen - 1, args[0].Trim());
            } else {
                continue;
            }
            // UBound(a) first becomes ...UBound(a.GetUpperBound(0); removing the name and its '('
            // then leaves a.GetUpperBound(0) with the original ')'.
            line = Copyright_LorriVik_g3806._g3847(line, openParen + 1, array.Length, array + (App._g19 ? "->" : ".") + boundMethod + "(" + dimension);
            line = line.Remove(pos, qualified.Length + "(".Length);
            // Spaces left inside the parentheses by the edits are tidied, turning " )" into ")"
            // and "( " into "(".
            line = Copyright_LorriVik_g3806._g3848(line, " )", ")", true, true, true);
            line = Copyright_LorriVik_g3806._g3848(line, "( ", "(", true, true, true);
        }
    }

    /// <summary>
    /// Rewrites IsNothing(x) as a comparison of x with a value from _g2726, folding a trailing
    /// comparison with true or false. IsNothing(x) == false becomes !IsNothing(x) and then uses
    /// "!=".
    /// </summary>
    private static void ConvertIsNothing(ref string line) {
        const string isNothing = "Microsoft.VisualBasic.Information.IsNothing";
        if (line.Length < isNothing.Length) {
            return;
        }
        int pos = -1;
        while (line.Length > pos + 1 && (pos = Copyright_LorriVik_g3806._g3853(line, isNothing, pos + 1, false)) > -1) {
            if (App._g69) {
                return;
            }
            if (Copyright_LorriVik_g3806._g3868(line, pos + isNothing.Length) != '(') {
                continue;
            }
            int openParen = pos + isNothing.Length;
            string argument = _g382._g388(line, openParen);
            if (argument.Length == 0) {
                continue;
            }
            int closeParen = _g382._g390(line, openParen);
            if (closeParen + 1 < line.Length && Copyright_LorriVik_g3806._g3830(line, closeParen + 1, "== ", true, false, true)) {
                int equals = _g933._g942(line, "==", closeParen + 1);
                if (Copyright_LorriVik_g3806._g3830(line, equals + "==".Length, "true", true, false, true)) {
                    // "== true" is simply removed. "== false" is removed and a '!' inserted at
                    // pos, which moves pos and closeParen up by one so they still mark the call.
                    line = line.Remove(equals, "== true".Length);
                } else if (Copyright_LorriVik_g3806._g3830(line, equals + "==".Length, "false", true, false, true)) {
                    line = line.Remove(equals, "== false".Length);
                    line = line.Insert(pos, "!");
                    pos++;
                    closeParen++;
                }
            }
            // A '!' before the call is found with LastIndexOf and taken into the replaced span,
            // turning the negation into "!=" rather than "!(x == ...)".
            if (pos > 0 && Copyright_LorriVik_g3806._g3870(line, pos - 1) == '!') {
                int notPos = line.LastIndexOf('!', pos - 1);
                line = Copyright_LorriVik_g3806._g3847(line, notPos, 1 + closeParen - notPos, argument + " != " + Copyright_LorriVik_g2726._g2769);
            } else {
                line = Copyright_LorriVik_g3806._g3847(line, pos, 1 + closeParen - pos, argument + " == " + Copyright_LorriVik_g2726._g2769);
            }
        }
    }

    /// <summary>
    /// One runtime member and how it is qualified in a line. Methods and properties carry a
    /// methodInfo built from their argument limits; constants are created as Fields and are the
    /// only kind IsMatch accepts.
    /// </summary>
    private class RuntimeMember {
        private readonly _g417 kind;
        /// <summary>
        /// The module prefixed with Microsoft.VisualBasic., such as Microsoft.VisualBasic.Strings;
        /// a match already carrying this qualifier is skipped.
        /// </summary>
        private readonly string qualifiedModule;
        private readonly _g423 methodInfo;
        private readonly bool exactMatch;
        public readonly string Name;
        public readonly string Module;

        public RuntimeMember(string name, string module, int maxArguments, int minArguments, bool returnsValue, bool isProperty, bool exactMatch = false) {
            Name = name;
            qualifiedModule = "Microsoft.VisualBasic." + module;
            Module = module;
            this.exactMatch = exactMatch;
            // The fourth argument is true only when the member takes any arguments at all;
            // minArguments and maxArguments are passed through unchanged.
            methodInfo = new _g423(returnsValue, false, isProperty, maxArguments > 0, maxArguments, minArguments, false, true);
            kind = isProperty ? _g417.Properties : _g417.Methods;
        }

        /// <summary>
        /// Constant constructor: methodInfo stays null and exactMatch false, and kind is Fields.
        /// </summary>
        public RuntimeMember(string name, string module) {
            Name = name;
            qualifiedModule = "Microsoft.VisualBasic." + module;
            Module = module;
            kind = _g417.Fields;
        }

        /// <summary>
        /// For a constant, matches the bare name exactly, or for dotted text the full name or any
        /// dotted suffix of it: Constants.vbCr matches Microsoft.VisualBasic.Constants.vbCr.
        /// Comparison is case-sensitive.
        /// </summary>
        public bool IsMatch(string text) {
            if (kind != _g417.Fields) {
                return false;
            }
            if (Name == text) {
                return true;
            }
            if (text.IndexOf('.') > -1) {
                string fullName = qualifiedModule + "." + Name;
                if (fullName == text || _g933._g939(fullName, "." + text)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the line right to left for the property name. A qualified match is replaced only
        /// when its qualifier belongs to the runtime, and a bare match only when no user
        /// declaration, lambda parameter, For Each " In " or closed gate stops it.
        /// </summary>
        public void QualifyProperty(ref string line, bool contextFlag) {
            int pos = line.Length;
            while (pos > 0 && (pos = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, Name, pos - 1, false)) > -1) {
                if (App._g69) {
                    return;
                }
                int start;
                int qualifierStart;
                string qualifier;
                // When the _g2653 check sees a qualifier before pos, it is read with
                // _g3148._g3238; start moves back to where the qualifier begins, so the qualifier
                // is replaced along with the name.
                if (_g2653.Copyright_LorriVik_g2661(line, pos, out qualifierStart)) {
                    qualifier = _g3148._g3238(line, pos);
                    if (Copyright_LorriVik_g3806._g3829(qualifier, qualifiedModule)) {
                        continue;
                    }
                    start = _g933._g944(line, qualifier, pos - 1);
                } else {
                    // ControlChars and FileIO.FileSystem properties need their option flag; a bare
                    // name is also kept when user code declares it, when it names a lambda
                    // parameter, or when " In " follows it.
                    if (Module == "ControlChars" && !QualifyControlChars || Module == "FileIO.FileSystem" && !QualifyFileSystem || _g4987._g4604._g3112(Name) || _g4987._g4604.Copyright_LorriVik_g3096(Name) || _g4987._g4604.Copyright_LorriVik_g3101(Name) || IsLambdaParameter(line, Name) || Copyright_LorriVik_g3806._g3830(line, pos + Name.Length, " In ", false, false, true)) {
                        continue;
                    }
                    start = pos;
                    qualifier = "";
                }
                // When the whole line equals the name, the whole line becomes the qualified name.
                if (Copyright_LorriVik_g3806._g3829(line, Name)) {
                    line = qualifiedModule + "." + Name;
                } else if (!_g2770._g2779(line, pos, Name, qualifier, false, false, contextFlag, Copyright_LorriVik_g416.CustomAssemblyCode, _g418.Global, methodInfo, true, null, false, false)) {
                    ReplaceReference(ref line, start, qualifier, Module, Name, qualifiedModule + "." + Name);
                }
            }
        }

        /// <summary>
        /// Same scan as QualifyProperty without the option gates or the " In " check; _g2779 is
        /// called with true as its fifth argument and a null methodInfo.
        /// </summary>
        public void QualifyConstant(ref string line, bool contextFlag) {
            int pos = line.Length;
            while (pos > 0 && (pos = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, Name, pos - 1, false)) > -1) {
                if (App._g69) {
                    return;
                }
                int start;
                int qualifierStart;
                string qualifier;
                if (_g2653.Copyright_LorriVik_g2661(line, pos, out qualifierStart)) {
                    qualifier = _g3148._g3238(line, pos);
                    if (Copyright_LorriVik_g3806._g3829(qualifier, qualifiedModule)) {
                        continue;
                    }
                    start = _g933._g944(line, qualifier, pos - 1);
                } else {
                    if (_g4987._g4604._g3112(Name) || _g4987._g4604.Copyright_LorriVik_g3096(Name) || _g4987._g4604.Copyright_LorriVik_g3101(Name) || IsLambdaParameter(line, Name)) {
                        continue;
                    }
                    start = pos;
                    qualifier = "";
                }
                if (Copyright_LorriVik_g3806._g3829(line, Name)) {
                    line = qualifiedModule + "." + Name;
                } else if (!_g2770._g2779(line, pos, Name, qualifier, true, false, contextFlag, Copyright_LorriVik_g416.CustomAssemblyCode, _g418.Global, null, true, null, false, false)) {
                    ReplaceReference(ref line, start, qualifier, Module, Name, qualifiedModule + "." + Name);
                }
            }
        }

        /// <summary>
        /// Qualifies a runtime method name and adds "()" to a bare reference that has no argument
        /// list. When methodInfo._g430 is positive and the line has no '(', the method returns
        /// before searching.
        /// </summary>
        public void QualifyMethod(ref string line, bool contextFlag) {
            if (methodInfo._g430 > 0 && line.IndexOf('(') == -1) {
                return;
            }
            int pos = line.Length;
            // exactMatch is passed to the name search, and only Int sets it.
            while (pos > 0 && (pos = Copyright_LorriVik_g3806.Copyright_LorriVik_g3856(line, Name, pos - 1, exactMatch)) > -1) {
                if (App._g69) {
                    return;
                }
                int start;
                int qualifierStart;
                string qualifier;
                if (_g2653.Copyright_LorriVik_g2661(line, pos, out qualifierStart)) {
                    qualifier = _g3148._g3238(line, pos);
                    if (Copyright_LorriVik_g3806._g3829(qualifier, qualifiedModule)) {
                        continue;
                    }
                    start = _g933._g944(line, qualifier, pos - 1);
                } else {
                    // Bare FileIO.FileSystem methods need QualifyFileSystem; user declarations and
                    // a following " In " also leave the name alone, with one more declaration
                    // check than the other members use.
                    if (Module == "FileIO.FileSystem" && !QualifyFileSystem || _g4987._g4604._g3112(Name) || _g4987._g4604._g4158(Name) || _g4987._g4604.Copyright_LorriVik_g3096(Name) || _g4987._g4604.Copyright_LorriVik_g3101(Name) || Copyright_LorriVik_g3806._g3830(line, pos + Name.Length, " In ", false, false, true)) {
                        continue;
                    }
                    start = pos;
                    qualifier = "";
                }
                // Mid written with nothing but whitespace before it is the statement form, which
                // the function call cannot express, so it is not qualified.
                if (Name == "Mid" && (start == 0 || line.Substring(0, start).Trim().Length == 0)) {
                    continue;
                }
                bool hasArguments = Copyright_LorriVik_g3806._g3868(line, pos + Name.Length) == '(';
                // A match whose case differs from Name is only taken when an argument list
                // follows, so a differently cased plain word is not qualified.
                if (line.Substring(pos, Name.Length) != Name && !hasArguments) {
                    continue;
                }
                if (!_g2770._g2779(line, pos, Name, qualifier, false, false, contextFlag, Copyright_LorriVik_g416.CustomAssemblyCode, _g418.Global, methodInfo, true, null, false, false)) {
                    // A bare reference becomes a call: Beep becomes
                    // Microsoft.VisualBasic.Interaction.Beep().
                    string replacement = hasArguments ? qualifiedModule + "." + Name : qualifiedModule + "." + Name + "()";
                    ReplaceReference(ref line, start, qualifier, Module, Name, replacement);
                }
            }
        }

        /// <summary>
        /// Unqualified, only the name is replaced; qualified, qualifier, dot and name are replaced
        /// together, and only for runtime-looking qualifiers. For module FileIO.FileSystem,
        /// FileSystem.MoveFile also matches, since the module ends with ".FileSystem"; a qualifier
        /// such as obj leaves the line unchanged.
        /// </summary>
        private static void ReplaceReference(ref string line, int start, string qualifier, string module, string name, string replacement) {
            if (qualifier.Length == 0) {
                line = Copyright_LorriVik_g3806._g3847(line, start, name.Length, replacement);
                return;
            }
            if (qualifier.IndexOf('.') > -1 && Copyright_LorriVik_g3806._g3829(qualifier, "Microsoft.VisualBasic")
                || Copyright_LorriVik_g3806._g3829(qualifier, module)
                || qualifier.IndexOf('.') > -1 && Copyright_LorriVik_g3806._g3829(qualifier, "VisualBasic." + module)
                || Copyright_LorriVik_g3806._g3829(qualifier, "VisualBasic")
                || module.IndexOf('.') > -1 && _g933._g939(module, "." + qualifier)) {
                line = Copyright_LorriVik_g3806._g3847(line, start, qualifier.Length + 1 + name.Length, replacement);
            }
        }

        /// <summary>
        /// Finds each "=&gt;" preceded by ')', reads the parenthesised list before it and checks
        /// each comma-separated entry against name; any match returns true, so a lambda parameter
        /// that shares a runtime name is not qualified.
        /// </summary>
        private static bool IsLambdaParameter(string line, string name) {
            int pos = -1;
            while ((pos = Copyright_LorriVik_g3806._g3852(line, "=>", pos + 1, false, true)) > -1) {
                if (pos > 0 && Copyright_LorriVik_g3806._g3870(line, pos - 1) == ')') {
                    int closeParen = line.LastIndexOf(')', pos - 1);
                    int openParen = _g382._g395(line, closeParen);
                    if (openParen > -1) {
                        string parameters = _g382._g388(line, openParen, closeParen);
                        if (parameters.Length > 0) {
                            foreach (string parameter in Copyright_LorriVik_g3806.Copyright_LorriVik_g3851(parameters, ',', false)) {
                                if (Copyright_LorriVik_g3806._g3829(parameter, name)) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
