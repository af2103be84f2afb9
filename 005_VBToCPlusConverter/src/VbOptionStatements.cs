    /// <summary>
    /// Resolves Option Strict, Infer and Compare for converted VB code from static nullable fields,
    /// where a file-level value beats a project-level one. Without either, Strict falls back to the
    /// interactive options or false, and Infer falls back to the interactive options, then true for
    /// VB projects. Compare is Text only when set so at file level, or set true at project level.
    /// ResetFileOptions clears file values between files, and ResetProjectOptions clears project
    /// values. ProcessOptionStatement returns true for a recognized Option line, recording its
    /// value. For other non-blank, non-comment lines it sets codeFound and returns false.
    /// </summary>
    public static class VbOptionStatements {
        private static bool? _projectOptionStrict;
        private static bool? _projectOptionInfer;
        private static bool? _projectOptionCompareText;
        private static bool? _fileOptionStrict;
        private static bool? _fileOptionInfer;
        private static bool? _fileOptionCompareText;
        internal static bool OptionStrict {
            get {
                if (_fileOptionStrict != null)
                    return (bool)_fileOptionStrict;
                if (_projectOptionStrict != null)
                    return (bool)_projectOptionStrict;
                if (App.IsInteractive)
                    return Options.VbSourceOptions.OptionStrict;
                _ = ProjectSettings.Current.IsVbProject;
                return false;
            }
        }
        internal static bool OptionInfer {
            get {
                if (_fileOptionInfer != null)
                    return (bool)_fileOptionInfer;
                if (_projectOptionInfer != null)
                    return (bool)_projectOptionInfer;
                if (App.IsInteractive)
                    return Options.VbSourceOptions.OptionInfer;
                if (ProjectSettings.Current.IsVbProject)
                    return true;
                return false;
            }
        }
        internal static bool OptionCompareText {
            get {
                if (_fileOptionCompareText != null)
                    return (bool)_fileOptionCompareText;
                if (_projectOptionCompareText != null && (bool)_projectOptionCompareText)
                    return true;
                return false;
            }
        }

        public static void SetProjectOptionStrict(bool value) {
            _projectOptionStrict = value;
        }

        public static void SetProjectOptionInfer(bool value) {
            _projectOptionInfer = value;
        }

        public static void SetProjectOptionCompareText(bool value) {
            _projectOptionCompareText = value;
        }

        internal static string CompareMethod {
            get {
                if (OptionCompareText)
                    return "Microsoft.VisualBasic.CompareMethod.Text";
                return "Microsoft.VisualBasic.CompareMethod.Binary";
            }
        }

        internal static void ResetProjectOptions() {
            _projectOptionStrict = null;
            _projectOptionInfer = null;
            _projectOptionCompareText = null;
        }

        internal static void ResetFileOptions() {
            _fileOptionStrict = null;
            _fileOptionInfer = null;
            _fileOptionCompareText = null;
        }

        internal static bool ProcessOptionStatement(string line, ref bool codeFound) {
            if (StringUtils.StartsWithText(line, 0, "Option", true, false, true)) {
                if (StringUtils.StartsWithText(line, 0, "OPTION STRICT", true, false, false))
                    if (StringUtils.EqualsText(line.Trim(), "OPTION STRICT ON"))
                        _fileOptionStrict = true;
                    else _fileOptionStrict = false;
                else if (StringUtils.StartsWithText(line, 0, "OPTION INFER", true, false, false))
                    if (StringUtils.EqualsText(line.Trim(), "OPTION INFER ON"))
                        _fileOptionInfer = true;
                    else _fileOptionInfer = false;
                else if (StringUtils.StartsWithText(line, 0, "OPTION EXPLICIT", true, false, false) || StringUtils.StartsWithText(line, 0, "OPTION INFER", true, false, false))
                    return true;
                else if (StringUtils.StartsWithText(line, 0, "OPTION COMPARE", true, false, false))
                    if (StringUtils.IndexOfText(line, "TEXT", 0, false, false) > -1)
                        _fileOptionCompareText = true;
                    else _fileOptionCompareText = false;
                else
                    return false;
                return true;
            }
            else if (line.Trim().Length > 0) {
                if (line.TrimStart().StartsWith("'"))
                    return false;
                if (App.HasSlashComments) {
                    if (StringUtils.StartsWithText(line, 0, "//", true, false, true))
                        return false;
                }
                codeFound = true;
            }
            return false;
        }
    }
