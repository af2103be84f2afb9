/*
 * Drives the Windows Forms parts of the program directly: the main form's resource file, the find
 * dialog, syntax colouring, the unlock dialog, the saved user settings and the compare window.
 * Forms are created and shown without a message loop of their own. The tests find controls through
 * Controls and read their state right after each call. A modal dialog is answered from a timer
 * that ticks while the dialog's own loop runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Xunit;

public class ShellTests
{
    // frmMain.resources holds every resource frmMain's InitializeComponent loads: the icon and the
    // toolbar and menu images.
    [Fact]
    public void FrmMainResourcesHoldEveryResourceInitializeComponentLoads()
    {
        // Walks up from the test binaries' folder until a parent holds the converter project, so
        // the test reads the real frmMain.cs source.
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        while (!Directory.Exists(Path.Combine(folder, "004_JavaToCPlusConverter")))
            folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
        string source = File.ReadAllText(Path.Combine(folder, "004_JavaToCPlusConverter", "src", "frmMain.cs"));
        // Collects the name inside every resources.GetObject("...") call in the source text; a
        // name that is used twice counts twice.
        var names = System.Text.RegularExpressions.Regex.Matches(source, "resources\\.GetObject\\(\"([^\"]+)\"\\)").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToList();

        // Looks the names up in the resources embedded in the assembly that holds UI, under the
        // base name frmMain.
        var resources = new ResourceManager("frmMain", typeof(UI).Assembly);
        // The count pins the source: adding or removing a GetObject call in frmMain.cs makes the
        // test fail until this number is changed.
        Assert.Equal(39, names.Count);
        foreach (string name in names)
        {
            // The form's own icon must load as an Icon; every other name must load as a Bitmap.
            if (name == "$this.Icon")
                Assert.IsType<Icon>(resources.GetObject(name));
            else
                Assert.IsType<Bitmap>(resources.GetObject(name));
        }
    }

    // Find asks for the text and selects the first match after the caret; Find Again goes on to
    // the next one and goes round to the top at the end.
    [Fact]
    public void CodeFinderFindsThenFindsAgainAndWrapsRound()
    {
        using (var owner = new Form())
        using (var box = new RichTextBox())
        using (var timer = new Timer())
        {
            owner.Controls.Add(box);
            owner.Show();
            // The text uses \n only, which puts "count" at 4 and 11 and "COUNT" at 27; the test
            // expects all three to be found, so the search ignores case.
            box.Text = "int count;\ncount++;\nreturn COUNT;";
            // With the caret at 0, the first match after it is the one at 4.
            box.Select(0, 0);
            var finder = new CodeFinder(box, owner);

            // Find shows a modal dialog, so this timer answers it: ticks before the dialog appears
            // do nothing, and the first tick that finds it by its caption stops the timer, types
            // the search text and sets OK, which closes the dialog and lets Find return.
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Find in Original Code");
                if (dialog == null) return;
                timer.Stop();
                dialog.Controls.OfType<TextBox>().Single().Text = "count";
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
            finder.Find(CodeSide.OriginalCode);

            Assert.True(CodeFinder.HasSearchText);
            Assert.Equal(4, box.SelectionStart);
            Assert.Equal(5, box.SelectionLength);
            finder.FindAgain();
            Assert.Equal(11, box.SelectionStart);
            finder.FindAgain();
            Assert.Equal(27, box.SelectionStart);
            // From the last match at 27, Find Again wraps to the top and finds the one at 4 again.
            finder.FindAgain();
            Assert.Equal(4, box.SelectionStart);
        }
    }

    // Keywords are coloured, but not inside comments or string literals; comments get their colour.
    [Fact]
    public void ColorizeColoursKeywordsOutsideCommentsAndStrings()
    {
        using (var box = new RichTextBox())
        {
            // "int" appears three times: as code at 0, after // in a comment, and inside a string
            // literal; only the first should take the keyword colour.
            string code = "int x = 0; // int\nstd::string s = \"int\";";
            OutputColor.Colorize(box, code, Color.Blue, Color.Green, new[] { "int" }, true);

            // Reads one character's colour by selecting it. Colours are compared as ARGB because
            // Color equality also compares names, and the box returns unnamed colours.
            Func<int, Color> colourAt = index => { box.Select(index, 1); return box.SelectionColor; };
            Assert.Equal(Color.Blue.ToArgb(), colourAt(0).ToArgb());
            Assert.Equal(Color.Green.ToArgb(), colourAt(code.IndexOf("// int") + 3).ToArgb());
            // One past the opening quote is the i of the literal "int".
            Assert.NotEqual(Color.Blue.ToArgb(), colourAt(code.IndexOf("\"int") + 1).ToArgb());
            // "string" is not in the keyword list, so it must not take the keyword colour either.
            Assert.NotEqual(Color.Blue.ToArgb(), colourAt(code.IndexOf("string")).ToArgb());
        }
    }

    // The licence check refuses the code: OK leaves the dialog open and says so.
    [Fact]
    public void UnlockRefusesARegistrationCode()
    {
        // Showing the form creates its controls; the name and code boxes are taken as the first
        // and last TextBox, by their order in Controls.
        using (var unlock = new frmUnlock())
        {
            unlock.Show();
            unlock.Controls.OfType<TextBox>().First().Text = "Jane Doe";
            unlock.Controls.OfType<TextBox>().Last().Text = "ABCD-1234-EFGH-5678";
            ((Button)unlock.AcceptButton).PerformClick();

            // A refused code does not set DialogResult to OK, so the dialog stays open and shows
            // the error label.
            Assert.NotEqual(DialogResult.OK, unlock.DialogResult);
            Assert.Contains(unlock.Controls.OfType<Label>(), l => l.Text == "The registration code is not valid.");
        }
    }

    // The folders and the history sort chosen in one session are saved and read back in the next.
    [Fact]
    public void UserSettingsSurviveSaveAndReload()
    {
        // Four values go through Save; two are then changed in memory, so only the reload can
        // bring them back.
        UserSettings.LastSourceFolder = "/home/user/java";
        UserSettings.LastTargetFolder = "/home/user/cpp";
        UserSettings.HistorySortColumn = 2;
        UserSettings.HistorySortOrder = true;
        TorbeLio.Save();
        UserSettings.LastSourceFolder = "";
        UserSettings.HistorySortOrder = false;

        // Reads back the same options file in the profile folder that Save wrote.
        Assert.True(TorbeLio.TryLoadOptionsFile(Path.Combine(TorbeLio.ProfileFolder, App.ProductName + ".opt")));
        Assert.Equal("/home/user/java", UserSettings.LastSourceFolder);
        Assert.Equal("/home/user/cpp", UserSettings.LastTargetFolder);
        Assert.Equal(2, UserSettings.HistorySortColumn);
        Assert.True(UserSettings.HistorySortOrder);
    }

    // Picking a source file shows it with the first output file of the same name.
    [Fact]
    public void CompareShowsTheOutputFileOfTheSameName()
    {
        // A GUID names a fresh folder for each run; finally deletes it with its files whether or
        // not the asserts pass.
        string folder = Path.Combine(Path.GetTempPath(), "ShellTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        try
        {
            string source = Path.Combine(folder, "Shape.java");
            File.WriteAllText(source, "class Shape {}");
            File.WriteAllText(Path.Combine(folder, "Main.h"), "class Main;");
            File.WriteAllText(Path.Combine(folder, "Shape.h"), "class Shape;");
            // Main.h comes first in the list, so showing Shape.h proves the match is by file name
            // and not by position.
            var targets = new List<string> { Path.Combine(folder, "Main.h"), Path.Combine(folder, "Shape.h") };

            using (var compare = new frmCompare(new List<string> { source }, targets))
            {
                // The window's single split container holds the source in its left panel and the
                // output in its right.
                var boxes = compare.Controls.OfType<SplitContainer>().Single();
                Assert.Equal("class Shape {}", boxes.Panel1.Controls.OfType<RichTextBox>().Single().Text);
                Assert.Equal("class Shape;", boxes.Panel2.Controls.OfType<RichTextBox>().Single().Text);
            }
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
