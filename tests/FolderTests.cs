using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The Project & Folder tab: folder conversion, the conversion history and its links, and the
// command line, all from the program's start. The Free Edition's file limit ends the program in this
// build (its limit cannot be read), so folder conversions run behind that check.
public class FolderTests : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "FolderTests_" + Guid.NewGuid().ToString("N"));
    private readonly string source, target;

    public FolderTests()
    {
        source = Path.Combine(root, "java");
        target = Path.Combine(root, "cpp");
        Directory.CreateDirectory(Path.Combine(source, "shapes"));
        File.WriteAllText(Path.Combine(source, "Counter.java"), "public class Counter {\n    private int count;\n    public int next() {\n        return ++count;\n    }\n}\n");
        File.WriteAllText(Path.Combine(source, "Reader.java"), "public class Reader {\n    public void read() {\n        try {\n            open();\n        } catch (IllegalStateException | IllegalArgumentException e) {\n            close();\n        }\n        try (java.io.StringReader text = new java.io.StringReader(\"x\")) {\n            close();\n        }\n    }\n    private void open() {}\n    private void close() {}\n}\n");
        File.WriteAllText(Path.Combine(source, "shapes", "Square.java"), "public class Square {\n    public static String name() {\n        return \"square\";\n    }\n}\n");
        TorbeLio.ClearHistory();
        // The converter runs on the test's thread: xunit may run a test on another thread than the
        // one whose message queue would deliver the background worker's completion.
        App.Debugging = true;
    }

    public void Dispose()
    {
        App.Debugging = false;
        UI.CommandLineMode = false;
        App.ResetOutput();
        TorbeLio.ClearHistory();
        TorbeLio.SetBool("Output Header Files Only", false);
        TorbeLio.SetBool("Output module interface units", false);
        Directory.Delete(root, true);
    }

    private static void Click(frmMain form, string handler)
    {
        typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
    }

    private static void ClickLink(frmMain form, string handler)
    {
        typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, null });
    }

    // Runs the action with the messages going to the console (as in command-line mode) and
    // returns what was written.
    private static string Messages(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        UI.CommandLineMode = true;
        try
        {
            action();
        }
        finally
        {
            UI.CommandLineMode = false;
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Runs the action and closes the first dialog of the given type it opens, handing it to check.
    private static void WithDialog<T>(Action action, Action<T> check) where T : Form
    {
        bool seen = false;
        using (Timer timer = new Timer())
        {
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f != UI.MainForm);
                if (dialog == null) return;
                timer.Stop();
                seen = true;
                check(dialog);
                dialog.Close();
            };
            timer.Start();
            action();
        }
        Assert.True(seen);
    }

    private static void ChooseOutput(frmMain form, int item)
    {
        StartTests.Field<ToolStripComboBox>(form, "cboOutputStructure").SelectedIndex = item;
        Application.DoEvents();
    }

    private static void ConvertFolder(frmMain form, string sourceFolder, string targetFolder)
    {
        StartTests.Field<TextBox>(form, "txtFolderSource").Text = sourceFolder;
        StartTests.Field<TextBox>(form, "txtTarget").Text = targetFolder;
        ConversionManager.ConvertFiles(form.FolderSource, form.TargetFolder, false, false, (number, text) => false);
    }

    private string Read(string relative)
    {
        return File.ReadAllText(Path.Combine(target, relative));
    }

    // Convert on the Project & Folder tab: every .java file below the source becomes a .h and a
    // .cpp file at the same place below the target, the progress names each file in turn, and the
    // completion notice counts the lines.
    [Fact]
    public void FolderConvertsToHeaderAndSourceFiles()
    {
        using (frmMain form = StartTests.StartMainForm())
        {
            ChooseOutput(form, 0);
            List<string> progress = new List<string>();
            Label file = StartTests.Field<Label>(form, "lblFile");
            file.TextChanged += (s, e) => { if (file.Text.Length > 0) progress.Add(file.Text); };

            string result = Messages(() => ConvertFolder(form, source, target));

            Assert.Contains("The conversion to C++ is complete", result);
            Assert.Equal(3, progress.Count);
            Assert.Contains(progress, p => p.EndsWith("Square.java"));
            Assert.Equal(new[] { "Counter.cpp", "Counter.h", "Reader.cpp", "Reader.h", "shapes/Square.cpp", "shapes/Square.h" },
                         Directory.GetFiles(target, "*", SearchOption.AllDirectories).Select(f => f.Substring(target.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal));
            Assert.Contains("#pragma once", Read("Counter.h"));
            Assert.Contains("class Counter", Read("Counter.h"));
            Assert.Contains("int Counter::next()", Read("Counter.cpp"));
            Assert.Contains("std::wstring Square::name()", Read("shapes/Square.cpp"));
            Assert.False(StartTests.Field<ProgressBar>(form, "prgProgress").Visible);
            Assert.True(StartTests.Field<LinkLabel>(form, "linkViewTargetFolder").Enabled);
            form.Close();
        }
    }

    // "Header files only" writes one .h per Java file with the bodies inside; "module interface
    // units" writes one .ixx per file that declares and exports a module of the file's name, its
    // includes in the global module fragment before it.
    [Fact]
    public void OutputBoxChoosesHeadersOnlyOrModuleInterfaceUnits()
    {
        using (frmMain form = StartTests.StartMainForm())
        {
            ChooseOutput(form, 1);
            Messages(() => ConvertFolder(form, source, target));
            Assert.Equal(new[] { "Counter.h", "Reader.h", "Square.h" }, Directory.GetFiles(target, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Contains("return ++count;", Read("Counter.h"));

            Directory.Delete(target, true);
            ChooseOutput(form, 2);
            Messages(() => ConvertFolder(form, source, target));
            Assert.Equal(new[] { "Counter.ixx", "Reader.ixx", "Square.ixx" }, Directory.GetFiles(target, "*", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(f => f));
            string square = Read("shapes/Square.ixx");
            Assert.DoesNotContain("#pragma once", square);
            Assert.StartsWith("module;\r\n\r\n#include <string>", square);
            Assert.Contains("export module Square;\r\n\r\nexport\r\n{\r\nclass Square", square);
            Assert.EndsWith("}\r\n", square);
            Assert.StartsWith("export module Counter;", Read("Counter.ixx"));
            WithDialog<frmCompare>(() => ClickLink(form, "Compare_LinkClicked"), compare =>
                Assert.Contains("export module", compare.Controls.OfType<SplitContainer>().Single().Panel2.Controls.OfType<RichTextBox>().Single().Text));
            form.Close();
        }
    }

    // A missing, an empty or a blank source folder gives the converter's own message and
    // writes nothing; a missing target folder is asked for.
    [Fact]
    public void MissingOrEmptySourceFolderIsReported()
    {
        string empty = Path.Combine(root, "empty");
        Directory.CreateDirectory(empty);
        using (frmMain form = StartTests.StartMainForm())
        {
            string missing = Path.Combine(root, "missing");
            Assert.Equal("The path " + missing + " was not found.", Messages(() => ConvertFolder(form, missing, target)).Trim());
            Assert.Equal("The path  was not found.", Messages(() => ConvertFolder(form, "", target)).Trim());
            Assert.Equal("The path " + empty + " did not contain any original source code files.", Messages(() => ConvertFolder(form, empty, target)).Trim());
            Assert.Equal("Enter the target folder.", Messages(() => ConvertFolder(form, source, "")).Trim());
            Assert.False(Directory.Exists(target));
            Assert.Empty(StartTests.Field<ListView>(form, "lsvHistory").Items);
            form.Close();
        }
    }

    // The run is listed with its to-do count (the converter writes its messages as to-do
    // comments, some at the end of a converted line); the list survives a restart.
    [Fact]
    public void RunIsAddedToTheHistoryWithItsCountsAndSurvivesARestart()
    {
        using (frmMain form = StartTests.StartMainForm())
        {
            ChooseOutput(form, 0);
            Messages(() => ConvertFolder(form, source, target));
            ListViewItem row = Assert.Single(StartTests.Field<ListView>(form, "lsvHistory").Items.Cast<ListViewItem>());
            Assert.Equal(source, row.SubItems[0].Text);
            Assert.Equal(target, row.SubItems[1].Text);
            Assert.Equal("2 'ToDo' notes", row.SubItems[3].Text);
            form.Close();
        }
        App.ResetOutput();
        // What the next start reads: the user file written at closing, loaded afresh.
        TorbeLio.ClearHistory();
        string userFile = (string)typeof(TorbeLio).GetField("UserFilePath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        typeof(TorbeLio).GetMethod("LoadUserFile", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { userFile });

        using (frmMain form = StartTests.StartMainForm())
        {
            ListViewItem row = Assert.Single(StartTests.Field<ListView>(form, "lsvHistory").Items.Cast<ListViewItem>());
            Assert.Equal(target, row.SubItems[1].Text);
            Assert.Equal("2 'ToDo' notes", row.SubItems[3].Text);
            form.Close();
        }
    }

    // The history list: double-click puts the paths back, Remove takes out the selected source's
    // entries and Clear empties the list.
    [Fact]
    public void HistoryReloadsRepeatsRemovesAndClears()
    {
        string other = Path.Combine(root, "cpp2");
        using (frmMain form = StartTests.StartMainForm())
        {
            ChooseOutput(form, 0);
            Messages(() => ConvertFolder(form, source, target));
            Messages(() => ConvertFolder(form, source, other));
            ListView history = StartTests.Field<ListView>(form, "lsvHistory");
            Assert.Equal(2, history.Items.Count);

            ListViewItem first = history.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == target);
            first.Selected = true;
            StartTests.Field<TextBox>(form, "txtFolderSource").Text = "";
            StartTests.Field<TextBox>(form, "txtTarget").Text = "";
            Click(form, "History_DoubleClick");
            Assert.Equal(source, form.FolderSource);
            Assert.Equal(target, form.TargetFolder);
            Assert.True(StartTests.Field<LinkLabel>(form, "linkCompare").Enabled);

            // Entries are kept (and removed) by their source folder.
            string source2 = Path.Combine(root, "java2");
            Directory.CreateDirectory(source2);
            File.Copy(Path.Combine(source, "Counter.java"), Path.Combine(source2, "Counter.java"));
            Messages(() => ConvertFolder(form, source2, Path.Combine(root, "cpp3")));
            Assert.Equal(3, history.Items.Count);
            history.SelectedItems.Clear();
            history.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == other).Selected = true;
            Click(form, "DeleteFromList_Click");
            Assert.Equal(source2, Assert.Single(history.Items.Cast<ListViewItem>()).SubItems[0].Text);

            Click(form, "ClearEntireList_Click");
            Assert.Empty(history.Items);
            Assert.Empty(TorbeLio.ConversionHistory);
            form.Close();
        }
    }

    // A click on a history column sorts by it, dates by their date and text without regard to case,
    // and a second click reverses the order; the user settings keep the sort. When the window
    // widens, the columns fill the list's width and keep their shares of it.
    [Fact]
    public void HistorySortsByTheClickedColumnAndItsColumnsFillTheWidth()
    {
        string[] dates = { new DateTime(2021, 11, 2).ToShortDateString(), new DateTime(2020, 12, 31).ToShortDateString(), new DateTime(2022, 1, 15).ToShortDateString() };
        string[] sources = { "a", "B", "c" };
        for (int i = 0; i < 3; i++)
            TorbeLio.ConversionHistory[sources[i]] = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(target, "0@0@0@" + dates[i]) };
        UserSettings.HistorySortColumn = 0;
        UserSettings.HistorySortOrder = false;
        using (frmMain form = StartTests.StartMainForm())
        {
            ListView history = StartTests.Field<ListView>(form, "lsvHistory");
            Func<int, string[]> column = index => history.Items.Cast<ListViewItem>().Select(i => i.SubItems[index].Text).ToArray();
            Action<int> clickColumn = index => typeof(frmMain).GetMethod("History_ColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { history, new ColumnClickEventArgs(index) });
            clickColumn(2);
            Assert.Equal(new[] { dates[1], dates[0], dates[2] }, column(2));
            clickColumn(2);
            Assert.Equal(new[] { dates[2], dates[0], dates[1] }, column(2));
            Assert.Equal(2, UserSettings.HistorySortColumn);
            Assert.True(UserSettings.HistorySortOrder);
            clickColumn(0);
            Assert.Equal(sources, column(0));

            StartTests.Field<TabControl>(form, "tabMain").SelectedIndex = 0;
            form.WindowState = FormWindowState.Normal;
            int[] widths = history.Columns.Cast<ColumnHeader>().Select(c => c.Width).ToArray();
            form.Width += 200;
            Application.DoEvents();
            Assert.Equal(history.ClientSize.Width, history.Columns.Cast<ColumnHeader>().Sum(c => c.Width));
            Assert.Equal(widths[0] * history.ClientSize.Width / widths.Sum(), history.Columns[0].Width);
            form.Close();
        }
    }

    // The links under the history (and the same history menu items): Compare shows each Java
    // file beside its output, the messages list holds each to-do comment with its file and line,
    // and View Target Folder hands the folder to the desktop without stopping the program.
    [Fact]
    public void LinksCompareListMessagesAndOpenTheTargetFolder()
    {
        using (frmMain form = StartTests.StartMainForm())
        {
            ChooseOutput(form, 0);
            Messages(() => ConvertFolder(form, source, target));

            WithDialog<frmCompare>(() => ClickLink(form, "Compare_LinkClicked"), compare =>
            {
                SplitContainer panes = compare.Controls.OfType<SplitContainer>().Single();
                string java = panes.Panel1.Controls.OfType<RichTextBox>().Single().Text, cpp = panes.Panel2.Controls.OfType<RichTextBox>().Single().Text;
                string name = System.Text.RegularExpressions.Regex.Match(java, @"public class (\w+)").Groups[1].Value;
                Assert.Contains("class " + name + "\r\n{", cpp);
                Assert.DoesNotContain("public class", cpp);
            });

            WithDialog<Form>(() => ClickLink(form, "ConversionMessages_LinkClicked"), viewer =>
            {
                string text = viewer.Controls.OfType<TextBox>().Single().Text;
                string[] lines = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
                Assert.Equal(2, lines.Length);
                Assert.All(lines, l => Assert.StartsWith("Reader.cpp (", l));
                Assert.Contains(lines, l => l.Contains("//TODO: C++ has no multi-catch"));
                Assert.Contains(lines, l => l.Contains("//TODO: C++ has no try-with-resources"));
            });

            string opened = Messages(() => ClickLink(form, "ViewTargetFolder_LinkClicked"));
            Assert.True(opened.Length == 0  ||  opened.StartsWith("The folder " + target + " could not be opened: "), opened);

            StartTests.Field<ListView>(form, "lsvHistory").Items[0].Selected = true;
            Assert.Equal(opened, Messages(() => Click(form, "ViewDestinationFolder_Click")));
            WithDialog<frmCompare>(() => Click(form, "CompareHistoryItem_Click"), compare => Assert.Equal(3, ((ComboBox)typeof(frmCompare).GetField("cboSourceFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(compare)).Items.Count));
            WithDialog<Form>(() => Click(form, "HistoryMessages_Click"), viewer => Assert.StartsWith("Remaining Conversion Messages", viewer.Text));
            form.Close();
        }
    }

    // A folder whose files leave no message says so instead of showing an empty list.
    [Fact]
    public void NoRemainingMessagesIsSaid()
    {
        File.Delete(Path.Combine(source, "Reader.java"));
        using (frmMain form = StartTests.StartMainForm())
        {
            ChooseOutput(form, 0);
            Messages(() => ConvertFolder(form, source, target));
            Assert.Equal("", StartTests.Field<ListView>(form, "lsvHistory").Items[0].SubItems[3].Text);
            Assert.Equal("There are no remaining conversion messages for this item.", Messages(() => ClickLink(form, "ConversionMessages_LinkClicked")).Trim());
            form.Close();
        }
    }

    // Starting with arguments in the Free Edition: the window refuses command-line conversion with
    // its message (on the console, and in a box that closes by itself), converts nothing and closes.
    [Fact]
    public void FreeEditionRefusesTheCommandLine()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            App.IsFreeEdition = !App.IsLicensed();
            Assert.True(App.IsFreeEdition);
            FileUtility.TranslationNoticeShown = true;
            typeof(frmMain).GetField("commandLineArgs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new[] { source, target });
            UI.CommandLineMode = true;
            DateTime start = DateTime.Now;
            using (frmMain form = new frmMain())
            {
                form.Show();
                Application.DoEvents();
                // Once the window is shown, the command-line run is over and the program ends.
                Assert.True(form.IsDisposed  ||  !form.Visible);
            }
            Assert.InRange((DateTime.Now - start).TotalSeconds, 0, 30);
        }
        finally
        {
            Console.SetOut(console);
            typeof(frmMain).GetField("commandLineArgs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new string[0]);
        }
        Assert.Equal("The Free Edition of " + App.ProductName + " does not support command line conversion.", output.ToString().Trim());
        Assert.False(Directory.Exists(target));
    }

    // Behind the Free Edition check: once the file limit is reached, that file gets the text the
    // check built and the files after it are not converted; a command-line run reports on the console.
    [Fact]
    public void FileLimitEndsTheRunAtItsFile()
    {
        using (frmMain form = StartTests.StartMainForm())
        {
            ChooseOutput(form, 0);
            List<int> asked = new List<int>();
            string result = Messages(() => ConversionManager.ConvertFiles(source, target, false, true, (number, text) =>
            {
                asked.Add(number);
                if (number < 2)
                    return false;
                text.Insert(0, "// limit\r\n");
                return true;
            }));
            Assert.Equal(new[] { 1, 2 }, asked);
            Assert.Contains(" converted ", result);
            // The files in the order the run takes them.
            string[] files = Directory.GetFiles(source, "*.java", SearchOption.AllDirectories).Select(f => Path.ChangeExtension(f.Substring(source.Length + 1), null)).ToArray();
            Assert.StartsWith("#pragma once", Read(files[0] + ".h"));
            Assert.StartsWith("// limit\r\npublic class ", Read(files[1] + ".h"));
            Assert.False(File.Exists(Path.Combine(target, files[1] + ".cpp")));
            Assert.False(File.Exists(Path.Combine(target, files[2] + ".h")));
            form.Close();
        }
    }

    // CommandLine.Run, behind the refusal: file to file (or into a folder), a missing source and
    // too few arguments.
    [Fact]
    public void CommandLineRunConvertsFiles()
    {
        using (frmMain form = StartTests.StartMainForm())
        {
            ChooseOutput(form, 0);
            string file = Path.Combine(root, "single", "Out.h");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Messages(() => JavaToCPlusConverter.CommandLine.Run(new[] { Path.Combine(source, "Counter.java"), file, "options.opt" }, true));
            Assert.Contains("class Counter", File.ReadAllText(file));
            Assert.Contains("Counter::next", File.ReadAllText(Path.ChangeExtension(file, ".cpp")));
            Messages(() => JavaToCPlusConverter.CommandLine.Run(new[] { Path.Combine(source, "Counter.java"), Path.GetDirectoryName(file) }, false));
            Assert.True(File.Exists(Path.Combine(root, "single", "Counter.h")));

            string missing = Path.Combine(root, "nothing");
            WithDialog<Form>(() => Assert.Equal("The path " + missing + " was not found.", Messages(() => JavaToCPlusConverter.CommandLine.Run(new[] { missing, target }, false)).Trim()), box => { });
            WithDialog<Form>(() => Assert.StartsWith("Usage: " + App.ProductName + " <source folder or file> <target folder or file>", Messages(() => JavaToCPlusConverter.CommandLine.Run(new[] { source, "x.opt" }, true))), box => { });
            form.Close();
        }
    }

    // The other files of the source folder are copied to the same place below the target, unless
    // switched off in Miscellaneous Options.
    [Fact]
    public void NonCodeFilesAreCopiedAsChosen()
    {
        File.WriteAllText(Path.Combine(source, "readme.txt"), "notes");
        File.WriteAllText(Path.Combine(source, "shapes", "square.png"), "image");
        using (frmMain form = StartTests.StartMainForm())
        {
            try
            {
                ChooseOutput(form, 0);
                Messages(() => ConvertFolder(form, source, target));
                Assert.Equal("notes", Read("readme.txt"));
                Assert.Equal("image", Read(Path.Combine("shapes", "square.png")));
                Assert.False(File.Exists(Path.Combine(target, "Counter.java")));

                Options.General.CopyNonCodeFilesInFolderConversions = false;
                string other = Path.Combine(root, "cpp2");
                Messages(() => ConvertFolder(form, source, other));
                Assert.True(File.Exists(Path.Combine(other, "Counter.h")));
                Assert.False(File.Exists(Path.Combine(other, "readme.txt")));
            }
            finally
            {
                Options.General.CopyNonCodeFilesInFolderConversions = true;
                form.Close();
            }
        }
    }
}
