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
