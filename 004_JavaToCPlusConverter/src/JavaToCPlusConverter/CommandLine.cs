/*
 * Runs a conversion from the command line. A source folder is passed whole to
 * ConversionManager.Convert. A single source file is read, converted into header and
 * implementation text, and written next to the target path under the header extension and ".cpp".
 */
using System;
using System.IO;

namespace JavaToCPlusConverter
{
    /// <summary>
    /// Command-line conversion: a source folder (or file), a target folder (or file), and
    /// optionally an options file as the last argument (already loaded by the main window).
    /// </summary>
    internal static class CommandLine
    {
        public static void Run(string[] args, bool optionsFileGiven)
        {
            // When an options file is given it is the last argument and not a path, so it is left
            // out of the count; three arguments with an options file leave two paths.
            int pathCount = optionsFileGiven ? args.Length - 1 : args.Length;
            if (pathCount < 2)
            {
                UI.ShowCommandLineMessage("Usage: " + App.ProductName + " <source folder or file> <target folder or file> [<options file>.opt]");
                return;
            }

            string source = Path.GetFullPath(args[0].Trim());
            string target = Path.GetFullPath(args[1].Trim());

            if (Directory.Exists(source))
                ConversionManager.Convert(source, target, false, true);
            else if (File.Exists(source))
            {
                string code, header, implementation;
                FileUtility.ReadFile(source, out code);
                App.CurrentFileName = Path.GetFileName(source);
                global::Conversion.Convert(code, out header, out implementation);

                // If the target is an existing folder, the source's file name is appended, so
                // "src/B.java" into folder "out" becomes "out/B" plus the new extensions.
                if (Directory.Exists(target))
                    target = Path.Combine(target, Path.GetFileName(source));

                string targetBase = Path.ChangeExtension(target, null);
                FileUtility.WriteFile(targetBase + OutputSettings.HeaderFileExtension, header + "\r\n", System.Text.Encoding.UTF8);
                // The header is always written, but the .cpp file only when the implementation has
                // more than whitespace.
                if (implementation.Trim().Length > 0)
                    FileUtility.WriteFile(targetBase + ".cpp", implementation + "\r\n", System.Text.Encoding.UTF8);
            }
            else
                UI.ShowCommandLineMessage("The path " + source + " was not found.");
        }
    }
}
