using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JavaToCPlusConverter;

/// <summary>
/// Snippet conversion on the File and Snippet tab, and the remaining conversion messages of a
/// converted folder.
/// </summary>
internal static class Conversion
{
    /// <summary>
    /// Converts the source pane into the target pane. fileName and folder name the file the code
    /// came from, when it came from one. An empty source pane converts nothing and says so.
    /// </summary>
    public static void ConvertSnippet(string fileName, string folder, bool showResult)
    {
        if (App.IsConverting)
            return;

        frmMain form = UI.MainForm;
        string source = form.OriginalCode;
        int startTickCount = Environment.TickCount;
        int lineCount = 0;

        App.ResetOutput();
        App.CurrentFileName = fileName;

        if (source.Trim().Length > 0)
        {
            string header, implementation;
            Convert(source, out header, out implementation, true);

            if (App.IsCancelled)
                return;

            form.ShowConvertedCode(CombineOutput(header, implementation));
            lineCount = CountLines(source);
        }

        if (showResult)
            form.ShowConversionResult(startTickCount, lineCount);
    }

    /// <summary>
    /// One file or snippet through the converter, in the output structure chosen. A snippet is
    /// converted with the imports assumed in the options.
    /// </summary>
    public static void Convert(string source, out string header, out string implementation, bool isSnippet = false)
    {
        OutputSettings.Update();
        JavaToCPlusConverter.JavaLanguageObjectModel.JavaCodeModel.SnippetImports = isSnippet ? Options.Java_PackageTranslations.SnippetImports : null;
        try
        {
            ConvertJavaCodeToCSharp.ConvertCode(source, true, "", "", OutputSettings.SeparateImplementationFile, out header, out implementation);
        }
        finally
        {
            JavaToCPlusConverter.JavaLanguageObjectModel.JavaCodeModel.SnippetImports = null;
        }
        if (OutputSettings.ModuleInterfaceUnits  &&  header.Trim().Length > 0)
            header = ModuleInterfaceUnit(header);
    }

    /// <summary>
    /// The header as a module interface unit: its includes go into the global module fragment,
    /// then the module of the file's name (or the first class's) is declared and the rest exported.
    /// </summary>
    private static string ModuleInterfaceUnit(string header)
    {
        header = header.Replace("#pragma once\r\n\r\n", "");
        string includes = Regex.Match(header, @"^(#.*\r?\n)*\s*").Value;
        string name = Path.GetFileNameWithoutExtension(App.CurrentFileName);
        if (name.Length == 0)
            name = Regex.Match(header, @"\b(?:class|struct)\s+(\w+)").Groups[1].Value;

        return (includes.Length > 0 ? "module;\r\n\r\n" + includes : "") + "export module " + (name.Length > 0 ? name : "Snippet") + ";\r\n\r\nexport\r\n{\r\n" + header.Substring(includes.Length).TrimEnd() + "\r\n}";
    }

    /// <summary>
    /// The target pane shows the .cpp part after the header part, each under a caption, as the
    /// samples do; an empty .cpp part is left out.
    /// </summary>
    public static string CombineOutput(string header, string implementation)
    {
        if (implementation.Trim().Length == 0)
            return header;

        return HeaderCaption + "\r\n\r\n" + header + "\r\n\r\n" + ImplementationCaption + "\r\n\r\n" + implementation;
    }

    public const string HeaderCaption = "//.h file code:";
    public const string ImplementationCaption = "//.cpp file code:";

    public static int CountLines(string code)
    {
        int count = 0;
        foreach (string line in code.Split('\n'))
            if (line.Trim().Length > 0)
                count++;

        return count;
    }

    /// <summary>
    /// Lists every note, warning and to-do comment left in the converted files of the folder.
    /// </summary>
    public static void ViewMessages(string folder)
    {
        List<string> messages = new List<string>();
        if (Directory.Exists(folder))
        {
            foreach (string file in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories))
            {
                string extension = Path.GetExtension(file).ToLower();
                if (extension != ".h"  &&  extension != ".cpp"  &&  extension != ".ixx")
                    continue;

                string[] lines = File.ReadAllLines(file);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (MessageKind(lines[i]) != null)
                        messages.Add(file.Substring(folder.Length).TrimStart('\\', '/') + " (" + (i + 1).ToString() + "): " + lines[i].Trim());
                }
            }
        }

        if (messages.Count == 0)
        {
            UI.ShowInformation("There are no remaining conversion messages for this item.");
            return;
        }

        using (Form viewer = new Form())
        {
            viewer.Text = "Remaining Conversion Messages - " + folder;
            viewer.Size = new System.Drawing.Size(900, 500);
            viewer.StartPosition = FormStartPosition.CenterParent;
            viewer.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = string.Join("\r\n", messages) });
            viewer.ShowDialog(UI.MainForm);
        }
    }

    /// <summary>
    /// "note", "warning" or "todo" for a line holding the comment the converter writes for such a
    /// message (the prefixes set in the Conversion Message Options), on its own line or after the
    /// converted code, otherwise null.
    /// </summary>
    public static string MessageKind(string line)
    {
        int comment = line.IndexOf("//", StringComparison.Ordinal);
        if (comment < 0)
            return null;

        string text = line.Substring(comment + 2).TrimStart();
        if (Options.Messages.ToDoPrefix.Length > 0  &&  text.StartsWith(Options.Messages.ToDoPrefix))
            return "todo";
        if (Options.Messages.WarningPrefix.Length > 0  &&  text.StartsWith(Options.Messages.WarningPrefix))
            return "warning";
        if (Options.Messages.NotePrefix.Length > 0  &&  text.StartsWith(Options.Messages.NotePrefix))
            return "note";

        return null;
    }
}
