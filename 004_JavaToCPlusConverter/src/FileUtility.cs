using System.IO;
using System.Text;

/// <summary>
/// Reading and writing whole text files for the settings store and the converter.
/// </summary>
internal static partial class FileUtility
{
    /// <summary>
    /// Reads the file, detecting its encoding from a byte-order mark (UTF-8 otherwise).
    /// </summary>
    public static void ReadFile(string path, out string text)
    {
        text = File.ReadAllText(path, Encoding.UTF8);
    }

    public static void WriteFile(string path, string text, Encoding encoding)
    {
        File.WriteAllText(path, text, encoding);
    }
}
