using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using JavaToCPlusConverter;

/// <summary>
/// Folder conversion on the Project and Folder tab, saving the snippet output, and refreshing it
/// when the output structure changes.
/// </summary>
internal static class ConversionManager
{
    /// <summary>
    /// Converts every source file below sourceFolder into the same relative place below
    /// targetFolder, shows progress file by file, and records the run in the conversion history.
    /// repeatMultiple (one of several history items repeated) and fromCommandLine leave out the
    /// completion notice of the main window. The Free Edition's file limit is checked before each
    /// file, and its message shown after the run.
    /// </summary>
    public static void Convert(string sourceFolder, string targetFolder, bool repeatMultiple, bool fromCommandLine)
    {
        ConvertFiles(sourceFolder, targetFolder, repeatMultiple, fromCommandLine, App.FoundMaxFilesConversionError);
        App.ShowMaxLinesRestriction();
    }

    /// <summary>
    /// The folder conversion behind the file limit: limitReached is asked before each file with the
    /// file's number in the run and its text; once it says so, the file gets the text it built and
    /// the remaining files are not converted.
    /// </summary>
    internal static void ConvertFiles(string sourceFolder, string targetFolder, bool repeatMultiple, bool fromCommandLine, Func<int, StringBuilder, bool> limitReached)
    {
        if (App.IsConverting)
            return;

        frmMain form = UI.MainForm;

        if (sourceFolder.Length == 0  ||  !Directory.Exists(sourceFolder))
        {
            UI.ShowError("The path " + sourceFolder + " was not found.");
            return;
        }

        string[] files = Directory.GetFiles(sourceFolder, "*" + App.SourceFileExtension, SearchOption.AllDirectories);
        if (files.Length == 0)
        {
            UI.ShowError("The path " + sourceFolder + " did not contain any original source code files.");
            return;
        }

        if (targetFolder.Length == 0)
        {
            UI.ShowError("Enter the target folder.");
            return;
        }

        int startTickCount = Environment.TickCount;
        int lineCount = 0, notes = 0, warnings = 0, toDos = 0;
        App.ResetOutput();
        App.IsConverting = true;
        form.ResultLinksEnabled = false;
        form.StartProgress(files.Length);
        form.SetPassText("Converting " + App.SourceLanguageName + " files");

        try
        {
            for (int i = 0; i < files.Length  &&  !App.IsCancelled; i++)
            {
                string file = files[i];
                form.UpdateProgress(file, i);

                string source;
                FileUtility.ReadFile(file, out source);

                string relative = file.Substring(sourceFolder.Length).TrimStart('\\', '/');
                string targetBase = Path.Combine(targetFolder, Path.ChangeExtension(relative, null));
                Directory.CreateDirectory(Path.GetDirectoryName(targetBase));

                StringBuilder limited = new StringBuilder(source);
                if (limitReached(i + 1, limited))
                {
                    FileUtility.WriteFile(targetBase + OutputSettings.HeaderFileExtension, limited.ToString(), System.Text.Encoding.UTF8);
                    break;
                }

                string header, implementation;
                App.CurrentFileName = Path.GetFileName(file);
                Conversion.Convert(source, out header, out implementation);
                if (App.IsCancelled)
                    break;
                App.IsConverting = true;

                WriteOutput(targetBase, header, implementation);
                lineCount += Conversion.CountLines(source);
                CountMessages(header + "\n" + implementation, ref notes, ref warnings, ref toDos);
            }
        }
        finally
        {
            App.IsConverting = false;
            form.EndProgress();
        }

        if (App.IsCancelled)
            return;

        if (Options.General.CopyNonCodeFilesInFolderConversions)
            CopyNonCodeFiles(sourceFolder, targetFolder);

        TorbeLio.AddHistoryItem(sourceFolder, targetFolder, notes, warnings, toDos);
        form.fillHistory();
        form.SetConvertedFolderPath(targetFolder);
        form.ResultLinksEnabled = true;

        if (!repeatMultiple  &&  !fromCommandLine)
            form.ShowConversionResult(startTickCount, lineCount);
        else if (fromCommandLine)
            Console.WriteLine(App.ProductName + " converted " + lineCount.ToString() + " lines in " + files.Length.ToString() + " files to " + targetFolder + ".");
    }

    /// <summary>
    /// Copies the other files below sourceFolder (none below targetFolder) to the same place below
    /// targetFolder.
    /// </summary>
    private static void CopyNonCodeFiles(string sourceFolder, string targetFolder)
    {
        string target = Path.GetFullPath(targetFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        foreach (string file in Directory.GetFiles(sourceFolder, "*", SearchOption.AllDirectories))
        {
            if (file.EndsWith(App.SourceFileExtension, StringComparison.OrdinalIgnoreCase)  ||  Path.GetFullPath(file).StartsWith(target))
                continue;

            string copy = Path.Combine(targetFolder, file.Substring(sourceFolder.Length).TrimStart('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy, true);
        }
    }

    /// <summary>
    /// Writes the header part (.h, or .ixx for module interface units) and, when there is one, the
    /// .cpp part next to it.
    /// </summary>
    private static void WriteOutput(string targetBase, string header, string implementation)
    {
        FileUtility.WriteFile(targetBase + OutputSettings.HeaderFileExtension, header + "\r\n", System.Text.Encoding.UTF8);
        if (OutputSettings.SeparateImplementationFile  &&  implementation.Trim().Length > 0)
            FileUtility.WriteFile(targetBase + ".cpp", implementation + "\r\n", System.Text.Encoding.UTF8);
    }

    private static void CountMessages(string code, ref int notes, ref int warnings, ref int toDos)
    {
        foreach (string line in code.Split('\n'))
        {
            switch (Conversion.MessageKind(line))
            {
                case "note":
                    notes++;
                    break;
                case "warning":
                    warnings++;
                    break;
                case "todo":
                    toDos++;
                    break;
            }
        }
    }

    /// <summary>
    /// Saves the snippet output. The converted text holds the .h part and, after its caption, the
    /// .cpp part; each goes to its own file unless the output has no separate source files.
    /// </summary>
    public static void SaveOutput(string fileName, string originalCode, string convertedCode, bool withoutSourceFiles)
    {
        if (convertedCode.Trim().Length == 0)
            return;

        OutputSettings.Update();
        string extension = OutputSettings.HeaderFileExtension;
        string path = fileName.Length > 0 ? fileName : UI.SelectSaveFile("Save " + App.TargetLanguageName + " Output", App.TargetLanguageName + " Files (*" + extension + ")|*" + extension, extension, "", "", UI.MainForm);
        if (path.Length == 0)
            return;

        string header = convertedCode, implementation = "";
        int split = convertedCode.IndexOf(Conversion.ImplementationCaption, StringComparison.Ordinal);
        if (split > -1)
        {
            header = convertedCode.Substring(0, split).Replace(Conversion.HeaderCaption, "").Trim();
            implementation = convertedCode.Substring(split + Conversion.ImplementationCaption.Length).Trim();
        }

        string targetBase = Path.ChangeExtension(path, null);
        FileUtility.WriteFile(targetBase + extension, header + "\r\n", System.Text.Encoding.UTF8);
        // the .cpp part includes its header (not the precompiled stdafx.h before it) under the name it is saved with
        implementation = new Regex("^#include \"(?!stdafx\\.h\")[^\"]*\\.h\"", RegexOptions.Multiline).Replace(implementation, match => "#include \"" + Path.GetFileName(targetBase) + extension + "\"", 1);
        if (!withoutSourceFiles  &&  implementation.Length > 0)
            FileUtility.WriteFile(targetBase + ".cpp", implementation + "\r\n", System.Text.Encoding.UTF8);
    }

    /// <summary>
    /// After the Output box changes, the snippet is converted again in the new structure.
    /// </summary>
    public static void RefreshOutput()
    {
        OutputSettings.Update();
        if (UI.MainForm.OriginalCode.Length > 0  &&  UI.MainForm.ConvertedCode.Length > 0)
            Conversion.ConvertSnippet("", "", false);
    }
}
