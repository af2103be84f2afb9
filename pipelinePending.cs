// Pending names owned by other areas, written here only so that the pipeline builds; the lead
// replaces this file with the owners' versions when merging.

namespace JavaToCPlusConverter
{
    /// <summary>
    /// lead (frmMain, the running main window): DebugMode runs the conversion worker's DoWork
    /// synchronously on the calling thread.
    /// </summary>
    internal static class MainForm
    {
        public static bool DebugMode { get; set; }
    }
}

namespace Options
{
    /// <summary>
    /// options (Options.CPlus façade): the string type option, at its default.
    /// </summary>
    internal static class CPlus
    {
        public static CPlusStringType StringType { get { return CPlusStringType.StdWString; } }
    }

    /// <summary>
    /// options (Options.Messages): the to-do comment prefix, at its default.
    /// </summary>
    internal static class Messages
    {
        public static string ToDoPrefix { get { return "TODO: "; } }
    }
}
