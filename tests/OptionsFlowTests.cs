/*
 * Drives the main window as a user would, to test the Options menu, the option dialogs, pane
 * fonts, snippet colours, find and the options files. Each dialog is modal and blocks the click
 * that opens it. So DialogAnswers uses a timer to find the top visible modal form and run a queued
 * answer on it; answers set controls and click buttons by name or caption, and Mono's own dialogs
 * are read by reflection. Restart closes the window, which saves settings, and reruns TorbeLio's
 * static initializer so they are read again. Every test ends with App.ResetOutput.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The Options menu, the option dialogs and the code pane tools, used from the main window as a
// user does: menu items are clicked and the modal dialogs they open are answered from a timer.
public class OptionsFlowTests
{
    /// <summary>
    /// The snippet holds a String, a long, a member named like its class and a try-with-resources.
    /// Its conversion therefore shows the string type, the integer type, a renaming note and a
    /// to-do.
    /// </summary>
    const string JavaSnippet = "public class Person\n{\n    private String name = \"x\";\n    private long count = 5;\n    private int Person = 1;\n    public String getName()\n    {\n        try (java.io.StringReader text = new java.io.StringReader(\"x\"))\n        {\n            count++;\n        }\n        return name;\n    }\n}\n";

    static string ProfileOptionsFile
    {
        // Reads the options file in the profile folder, named after the product with each '/'
        // replaced by a space. Tests search it for tags to show a choice reached the disk.
        get { return System.IO.File.ReadAllText(System.IO.Path.Combine(TorbeLio.ProfileFolder, App.ProductName.Replace('/', ' ') + ".opt")); }
    }

    // Answers the modal dialogs that open while it is in use, one step per dialog in the order
    // they open. A step runs after the timer tick, so it may open a dialog of its own. A dialog no
    // step expects is closed after five seconds and reported, so a test cannot hang on it.
    internal sealed class DialogAnswers : IDisposable
    {
        /// <summary>
        /// Ticks every 100 ms; with Tick's limit of 50 ticks, 50 × 100 ms gives the five seconds a
        /// stray dialog may stay open.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 100 };
        /// <summary>
        /// Each step pairs a test of whether a form is the dialog it expects with the answer to
        /// give it. Only the head of the queue is tried, so steps must be queued in the order the
        /// dialogs open.
        /// </summary>
        readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        readonly List<string> unexpected = new List<string>();
        /// <summary>
        /// Ticks since a dialog was last answered or closed.
        /// </summary>
        int waited;

        public DialogAnswers()
        {
            timer.Tick += Tick;
            // The timer starts at once, so every Then must be queued before the click that opens
            // the first dialog. A chain of Then calls in the using header finishes before the body
            // runs.
            timer.Start();
        }

        public DialogAnswers Then(Func<Form, bool> accepts, Action<Form> answer)
        {
            steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(accepts, answer));
            return this;
        }

        public DialogAnswers Then(string title, Action<Form> answer)
        {
            return Then(form => form.Text == title, answer);
        }

        void Tick(object sender, EventArgs e)
        {
            // The last visible modal form is the innermost dialog, such as a message box opened
            // over an option dialog.
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            if (form == null)
                return;
            if (steps.Count > 0 && steps.Peek().Key(form))
            {
                Action<Form> answer = steps.Dequeue().Value;
                waited = 0;
                // BeginInvoke runs the answer after this handler returns. If the answer opens
                // another modal dialog, such as a message box on OK, the timer keeps ticking in
                // that dialog's message loop and can answer it.
                form.BeginInvoke((Action)(() => answer(form)));
            }
            else if (++waited > 50)
            {
                unexpected.Add(form.Text + " (" + string.Join(" | ", AllControls(form).Select(c => c.Text).Where(t => t.Length > 0)) + ")");
                waited = 0;
                form.Close();
            }
        }

        public void Dispose()
        {
            // The timer is stopped before the asserts so no tick acts after the test. The test
            // fails if a dialog was unexpected or a queued step never ran, for example when the
            // expected dialog did not open.
            timer.Dispose();
            Assert.True(unexpected.Count == 0, "Dialogs not expected: " + string.Join(", ", unexpected));
            Assert.Empty(steps);
        }
    }

    static IEnumerable<Control> AllControls(Control parent)
    {
        // Yields controls depth first, each before its children, so controls inside panels and
        // group boxes are found too.
        foreach (Control control in parent.Controls)
        {
            yield return control;
            foreach (Control child in AllControls(control))
                yield return child;
        }
    }

    static T Control<T>(Form form, string name) where T : Control
    {
        // Single throws when no control has the name or more than one does.
        return AllControls(form).OfType<T>().Single(c => c.Name == name);
    }

    // A button by its name, or by its caption for the dialogs Mono draws itself.
    static void Click(Form form, string button)
    {
        // Only a visible button is taken and the first match wins, so a hidden button with the
        // same name or caption is passed over.
        AllControls(form).OfType<Button>().First(b => b.Visible && (b.Name == button || b.Text == button)).PerformClick();
    }

    internal static void ClickMenu(frmMain form, string menu, string item)
    {
        // The item is matched by its exact text, including any & of its access key. PerformClick
        // returns only once a modal dialog it opened is closed, and DoEvents then handles what the
        // closing queued.
        StartTests.Field<ToolStripMenuItem>(form, menu).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
        Application.DoEvents();
    }

    static bool IsMessage(Form form)
    {
        // A message box is told apart by the name of its type.
        return form.GetType().Name == "MessageBoxForm";
    }

    // Mono's message box draws its text itself.
    static bool IsMessage(Form form, string text)
    {
        // Reads the private msgbox_text field by reflection; GetField gives null when there is no
        // such field, and the call then throws.
        return IsMessage(form) && (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form) == text;
    }

    // Converts the snippet on the snippet tab as the Convert menu item does and closes the message
    // that reports it.
    internal static string ConvertSnippet(frmMain form, string code)
    {
        // The second tab is chosen before the text is set, so the Convert item works on the
        // snippet box.
        StartTests.Field<TabControl>(form, "tabMain").SelectedIndex = 1;
        StartTests.Field<RichTextBox>(form, "txtSourceCode").Text = code;
        // The message that reports the conversion is answered with OK. Leaving the using checks
        // that it came and that no other dialog did.
        using (new DialogAnswers().Then(IsMessage, message => Click(message, "OK")))
        {
            StartTests.Field<ToolStripMenuItem>(form, "mnuConvertSnippet").PerformClick();
            WaitForDialogs();
        }
        // Read after the dialogs are answered, so it holds the new conversion.
        return form.ConvertedCode;
    }

    // Lets the timer answer the dialogs still to come.
    static void WaitForDialogs()
    {
        // Twenty rounds of events with 20 ms sleeps, about 400 ms, give the 100 ms timer several
        // ticks to answer dialogs that open after the click returns.
        for (int i = 0; i < 20; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    // Closing the window saves the settings; at the program's start they are read from the files
    // by TorbeLio's first use (run again here), then the main window opens.
    static frmMain Restart(frmMain form)
    {
        form.Close();
        form.Dispose();
        App.ResetOutput();
        // Closing the window saves the settings before this runs. Invoking the type initializer
        // then makes TorbeLio read its files as at a fresh start, so the new window shows only
        // what was saved.
        typeof(TorbeLio).TypeInitializer.Invoke(null, null);
        return StartTests.StartMainForm();
    }

    [Fact]
    public void StringTypeChosenInMiscOptionsReconvertsTheSnippetAndSurvivesARestart()
    {
        Options.CppOptions.StringConversion = CPlusStringType.StdWString;
        frmMain form = StartTests.StartMainForm();
        try
        {
            // Conversion starts from std::wstring, set just above.
            Assert.Contains("std::wstring", ConvertSnippet(form, JavaSnippet));

            // Cancel changes neither the option nor the code shown.
            using (new DialogAnswers().Then("Miscellaneous Options", dialog =>
            {
                // A choice made and then cancelled, to show Cancel stores nothing.
                Control<RadioButton>(dialog, "optU16Characters").Checked = true;
                Click(dialog, "cmdCancel");
            }))
                ClickMenu(form, "mnuOptionsHeader", "Miscellaneous Options...");
            Assert.Equal(CPlusStringType.StdWString, Options.CppOptions.StringConversion);
            Assert.Contains("std::wstring", form.ConvertedCode);

            using (new DialogAnswers().Then("Miscellaneous Options", dialog =>
            {
                Control<RadioButton>(dialog, "optNarrowCharacters").Checked = true;
                Click(dialog, "cmdOK");
            }))
                ClickMenu(form, "mnuOptionsHeader", "Miscellaneous Options...");
            // OK alone reconverts the snippet already shown, so ConvertedCode changes without
            // another Convert.
            Assert.Contains("std::string", form.ConvertedCode);
            Assert.DoesNotContain("std::wstring", form.ConvertedCode);
            // The choice is in the profile file before the restart, which then reads it back.
            Assert.Contains("<string_conversion>StdString</string_conversion>", ProfileOptionsFile);

            form = Restart(form);
            Assert.Equal(CPlusStringType.StdString, Options.CppOptions.StringConversion);
            Assert.DoesNotContain("std::wstring", ConvertSnippet(form, JavaSnippet));
        }
        finally
        {
            // Restores the string type and closes the window the test ended with; after a Restart,
            // form refers to the new window.
            Options.CppOptions.StringConversion = CPlusStringType.StdWString;
            form.Close();
            App.ResetOutput();
        }
    }

    // The Modern C++ and message options: a to-do prefix, and a message switched off is no longer
    // written above the member it is about.
    [Fact]
    public void ModernCPlusAndMessageOptionsChangeTheSnippetOnOkAndSurviveARestart()
    {
        // The snippet's field named Person, like its class, brings this note and a renaming.
        ConversionNoteType renamed = ConversionNoteType.MembersCannotBeNamedSameAsEnclosingType_JavaToCPlus;
        string renamedNote = "//NOTE: " + ConversionMessages.All[renamed].Text;
        frmMain form = StartTests.StartMainForm();
        try
        {
            string code = ConvertSnippet(form, JavaSnippet);
            Assert.Contains("long long count", code);
            Assert.Contains("//TODO: C++ has no try-with-resources", code);
            Assert.Contains(renamedNote, code);

            using (new DialogAnswers().Then("Modern C++ Options", dialog =>
            {
                Control<CheckBox>(dialog, "chkFixedWidthIntegerTypes").Checked = true;
                Click(dialog, "cmdOK");
            }))
                ClickMenu(form, "mnuOptionsHeader", "Modern C++ Options...");
            // Fixed-width types turn long long into std::int64_t in the code shown, on OK alone.
            Assert.Contains("std::int64_t count", form.ConvertedCode);

            using (new DialogAnswers().Then("Conversion Message Options", dialog =>
            {
                CheckedListBox messages = Control<CheckedListBox>(dialog, "MessageList");
                // The note's item is found by its catalogue text and unchecked.
                messages.SetItemChecked(messages.Items.Cast<object>().ToList().FindIndex(item => item.ToString() == ConversionMessages.All[renamed].Text), false);
                Control<TextBox>(dialog, "txtToDoPrefix").Text = "TASK: ";
                Click(dialog, "cmdOK");
            }))
                ClickMenu(form, "mnuOptionsHeader", "Conversion Message Options...");
            Assert.Contains("//TASK: C++ has no try-with-resources", form.ConvertedCode);
            Assert.DoesNotContain(renamedNote, form.ConvertedCode);
            // The member is still renamed; only the note about it is gone.
            Assert.Contains("Person_Renamed", form.ConvertedCode);

            form = Restart(form);
            code = ConvertSnippet(form, JavaSnippet);
            Assert.Contains("std::int64_t count", code);
            Assert.Contains("//TASK: C++ has no try-with-resources", code);
            Assert.DoesNotContain(renamedNote, code);
        }
        finally
        {
            Options.CppOptions.ConvertToStdIntTypes = false;
            Options.Messages.ToDoPrefix = "TODO: ";
            // Removing the stored message setting lets the note be written again in later tests.
            TorbeLio.RemoveSetting(ConversionMessage.GetSettingName(renamed));
            form.Close();
            App.ResetOutput();
        }
    }

    // Miscellaneous Options opened while smart pointers are on shows the two delete boxes disabled
    // and unchecked; OK keeps the choices stored, which are shown again once smart pointers are off.
    [Fact]
    public void DeleteChoicesSurviveMiscOptionsOpenedWithSmartPointers()
    {
        var shown = new List<bool>();
        frmMain form = StartTests.StartMainForm();
        try
        {
            // The first pass turns smart pointers on and the second turns them off. Each pass
            // opens Miscellaneous Options and records, for each delete box, whether it is both
            // enabled and checked.
            foreach (bool smartPointers in new[] { true, false })
            {
                using (new DialogAnswers().Then("Modern C++ Options", dialog =>
                {
                    Control<CheckBox>(dialog, "chkSmartPointers").Checked = smartPointers;
                    Click(dialog, "cmdOK");
                }))
                    ClickMenu(form, "mnuOptionsHeader", "Modern C++ Options...");
                using (new DialogAnswers().Then("Miscellaneous Options", dialog =>
                {
                    shown.AddRange(new[] { "chkDestructorDeleteForClassMembers", "chkAddDeleteForLocalVars" }.Select(box => Control<CheckBox>(dialog, box)).Select(box => box.Enabled && box.Checked));
                    Click(dialog, "cmdOK");
                }))
                    ClickMenu(form, "mnuOptionsHeader", "Miscellaneous Options...");
            }
            // With smart pointers on the boxes read false, false; with them off they read true,
            // true. So OK on the disabled boxes did not clear the stored choices.
            Assert.Equal(new[] { false, false, true, true }, shown);
            // The stored options agree with what the second pass showed.
            Assert.True(Options.CppOptions.AddDestructorDeleteForClassMembers && Options.CppOptions.AddDeleteForLocals);
        }
        finally
        {
            Options.CppOptions.UseStdSmartPointers = false;
            form.Close();
            App.ResetOutput();
        }
    }

    // The options as saved, without the dialogs' window places, which are kept on Cancel too.
    static string OptionsXml
    {
        get
        {
            // TorbeLio's OptionsXml is not public, so it is read by reflection.
            string options = (string)typeof(TorbeLio).GetProperty("OptionsXml", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Drops each line holding <frm, lowercase letters, then _left, _top, _width or
            // _height>. These position and size tags change whenever a dialog opens, even on
            // Cancel.
            return string.Join("\n", options.Split('\n').Where(line => !System.Text.RegularExpressions.Regex.IsMatch(line, "<frm[a-z]+_(left|top|width|height)>")));
        }
    }

    // Every control of every option dialog is changed, then Cancel is clicked: the options and the
    // snippet colours stay as they were.
    [Fact]
    public void EveryOptionDialogOpensFromTheOptionsMenuAndCancelChangesNothing()
    {
        // A non-default keyword colour is set first, so a Cancel that still applied the Default
        // button would be noticed.
        TorbeLio.SetSnippetColor(SnippetColorItem.KeywordItems, System.Drawing.Color.Red);
        string options = OptionsXml;
        List<Type> opened = new List<Type>();
        using (frmMain form = StartTests.StartMainForm())
        {
            foreach (string name in OptionDialog.OptionDialogNames)
            {
                DialogAnswers answers = new DialogAnswers().Then(name, dialog =>
                {
                    opened.Add(dialog.GetType());
                    // Every box is flipped. Each unchecked radio button is then checked, so the
                    // last one of each group ends up chosen, and every text box gets new text.
                    foreach (CheckBox check in AllControls(dialog).OfType<CheckBox>())
                        check.Checked = !check.Checked;
                    foreach (RadioButton option in AllControls(dialog).OfType<RadioButton>().Where(o => !o.Checked))
                        option.Checked = true;
                    foreach (TextBox text in AllControls(dialog).OfType<TextBox>())
                        text.Text = "_changed";
                    // Default, the clear-all messages button and the source-font button are
                    // clicked where a dialog has them. The source-font button opens a Font dialog,
                    // answered by the extra step below.
                    foreach (string button in new[] { "cmdDefault", "cmdMessagesDisplayNone", "cmdSourceFont" })
                    {
                        if (AllControls(dialog).Any(c => c.Name == button))
                            Click(dialog, button);
                    }
                    Click(dialog, "cmdCancel");
                });
                // Only Snippet Fonts opens a second dialog, so only its answers get a Font step;
                // without it the font dialog would be reported as unexpected.
                if (name == "Snippet Fonts")
                    answers.Then("Font", ChooseFont("DejaVu Sans Mono", 14));
                // Leaving the using checks each dialog's answers before the next dialog is opened.
                using (answers)
                    ClickMenu(form, "mnuOptionsHeader", name + "...");
            }
            // The dialogs opened, in menu order, are of the types OptionDialog.Create gives for
            // the same names.
            Assert.Equal(OptionDialog.OptionDialogNames.Select(name => OptionDialog.Create(name, -1).GetType()), opened);
            Assert.Equal(options, OptionsXml);
            // The cancelled changes left both the options and the keyword colour as they were.
            Assert.Equal(System.Drawing.Color.Red, TorbeLio.GetSnippetColor(SnippetColorItem.KeywordItems));
            form.Close();
        }
        TorbeLio.ResetSnippetColor(SnippetColorItem.KeywordItems);
        App.ResetOutput();
    }

    // Mono's font dialog: the family and size are chosen in its lists.
    static Action<Form> ChooseFont(string family, int size)
    {
        return dialog =>
        {
            // The size list is the one holding the size as text, and the family list the one with
            // an exact family entry.
            List<ListBox> lists = AllControls(dialog).OfType<ListBox>().ToList();
            lists.First(l => l.Items.Contains(size.ToString())).SelectedItem = size.ToString();
            ListBox families = lists.First(l => l.FindStringExact(family) >= 0);
            families.SelectedIndex = families.FindStringExact(family);
            // The font dialog's OK is found by its caption.
            Click(dialog, "OK");
        };
    }

    // The check runs on OK: the dialog stays open with a message, and nothing is written, not
    // even the valid conflict tag entered beside the refused token.
    [Fact]
    public void InvalidKeywordRenamingTokenIsRefused()
    {
        Options.KeywordRenaming.Token = "_Keyword";
        Options.General.ConflictRenamingTag = "_Renamed";
        using (frmMain form = StartTests.StartMainForm())
        {
            bool stillOpen = false;
            using (new DialogAnswers()
                .Then("Miscellaneous Options", dialog =>
                {
                    Control<TextBox>(dialog, "txtConflictRenamingTag").Text = "_Clash";
                    // 1st and a-b each get the message asking for a tag. _Clash, equal to the
                    // conflict tag typed above, gets the identical-tags message. Each message is
                    // answered by a step below before the next token is tried.
                    foreach (string token in new[] { "1st", "a-b", "_Clash" })
                    {
                        Control<TextBox>(dialog, "txtKeywordRenamingTag").Text = token;
                        Click(dialog, "cmdOK");
                    }
                    // Still visible after three refused OKs shows the dialog stayed open.
                    stillOpen = dialog.Visible;
                    Click(dialog, "cmdCancel");
                })
                .Then(m => m.Text == App.ProductName && AllControls(m).Any(c => c.Text == "Enter a keyword renaming tag."), m => Click(m, "OK"))
                .Then(m => m.Text == App.ProductName && AllControls(m).Any(c => c.Text == "Enter a keyword renaming tag."), m => Click(m, "OK"))
                .Then(m => m.Text == App.ProductName && AllControls(m).Any(c => c.Text == "The keyword renaming tag cannot be identical to the conflict renaming tag."), m => Click(m, "OK")))
                ClickMenu(form, "mnuOptionsHeader", "Miscellaneous Options...");
            Assert.True(stillOpen);
            // Cancel then discards both tags, so neither the refused token nor the valid conflict
            // tag reaches the options.
            Assert.Equal("_Keyword", Options.KeywordRenaming.Token);
            Assert.Equal("_Renamed", Options.General.ConflictRenamingTag);
            form.Close();
        }
        App.ResetOutput();
    }

    // Snippet Fonts changes only the font chosen in it; Font... in a pane's menu changes that pane.
    // Both are saved and shown again after a restart.
    [Fact]
    public void SnippetFontsAndPaneFontsAreSavedAndShownAfterARestart()
    {
        // Without stored fonts, the panes start with the font set in the designer.
        TorbeLio.RemoveSetting("Snippet Source Font");
        TorbeLio.RemoveSetting("Snippet Target Font");
        frmMain form = StartTests.StartMainForm();
        try
        {
            System.Drawing.Font designerFont = StartTests.Field<RichTextBox>(form, "txtSourceCode").Font;
            using (new DialogAnswers()
                .Then("Snippet Fonts", dialog =>
                {
                    // cmdTargetFont opens the Font dialog answered by the second step, and OK then
                    // applies the chosen font.
                    Click(dialog, "cmdTargetFont");
                    Click(dialog, "cmdOK");
                })
                .Then("Font", ChooseFont("DejaVu Serif", 12)))
                ClickMenu(form, "mnuOptionsHeader", "Snippet Fonts...");
            Assert.Equal("DejaVu Serif", StartTests.Field<RichTextBox>(form, "txtTargetCode").Font.Name);
            // The source pane keeps its designer font, as only the target font was chosen.
            Assert.Equal(designerFont, StartTests.Field<RichTextBox>(form, "txtSourceCode").Font);

            using (new DialogAnswers().Then("Font", ChooseFont("DejaVu Sans Mono", 14)))
            {
                // The source pane's own Font... item opens the font dialog directly.
                StartTests.Field<ToolStripMenuItem>(form, "mnuSourceFont").PerformClick();
                WaitForDialogs();
            }
            Assert.Equal("DejaVu Sans Mono", StartTests.Field<RichTextBox>(form, "txtSourceCode").Font.Name);

            form = Restart(form);
            System.Drawing.Font source = StartTests.Field<RichTextBox>(form, "txtSourceCode").Font;
            System.Drawing.Font target = StartTests.Field<RichTextBox>(form, "txtTargetCode").Font;
            // After the restart both fonts come back from the stored settings, with their sizes of
            // 14 and 12 points.
            Assert.Equal("DejaVu Sans Mono", source.Name);
            Assert.Equal(14, source.SizeInPoints);
            Assert.Equal("DejaVu Serif", target.Name);
            Assert.Equal(12, target.SizeInPoints);
        }
        finally
        {
            TorbeLio.RemoveSetting("Snippet Source Font");
            TorbeLio.RemoveSetting("Snippet Target Font");
            form.Close();
            App.ResetOutput();
        }
    }

    static System.Drawing.Color KeywordColourShown(frmMain form)
    {
        RichTextBox box = StartTests.Field<RichTextBox>(form, "txtTargetCode");
        // Selects the five letters of class, the keyword that starts class Person, and reads their
        // colour.
        box.Select(box.Text.IndexOf("class Person"), 5);
        return box.SelectionColor;
    }

    // Mono's colour dialog: one of its basic colours is clicked.
    static Action<Form> ChooseColour(System.Drawing.Color colour)
    {
        return dialog =>
        {
            FieldInfo colourField = null;
            // The basic colour cell is found by its private internalcolor field. Colours are
            // compared by ARGB, since a named and an unnamed colour of the same value are not
            // equal.
            Control basic = AllControls(dialog).First(c => c.GetType().Name == "SmallColorControl" && ((System.Drawing.Color)(colourField = c.GetType().GetField("internalcolor", BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(c)).ToArgb() == colour.ToArgb());
            // OnClick is protected, so it is invoked by reflection to click the cell.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(basic, new object[] { EventArgs.Empty });
            Click(dialog, "OK");
        };
    }

    // A colour without a name (most of those the colour dialog offers) colours the converted code
    // at once and after a restart.
    [Fact]
    public void SnippetColoursChosenAreUsedForTheConvertedCodeAfterARestart()
    {
        // Made from ARGB values, so the colour has no name.
        System.Drawing.Color orange = System.Drawing.Color.FromArgb(255, 128, 0);
        frmMain form = StartTests.StartMainForm();
        try
        {
            ConvertSnippet(form, JavaSnippet);
            // Keywords are blue before any choice.
            Assert.Equal(System.Drawing.Color.Blue.ToArgb(), KeywordColourShown(form).ToArgb());

            using (new DialogAnswers()
                .Then("Snippet Syntax Coloring", dialog =>
                {
                    // The keyword item is chosen in the list before the colour button, so the new
                    // colour goes to keywords.
                    Control<ListBox>(dialog, "lstItems").SelectedItem = SnippetColorItem.KeywordItems;
                    Click(dialog, "cmdColor");
                    Click(dialog, "cmdOK");
                })
                .Then("Color", ChooseColour(orange)))
                ClickMenu(form, "mnuOptionsHeader", "Snippet Syntax Coloring...");
            // OK recolours the converted code already shown.
            Assert.Equal(orange.ToArgb(), KeywordColourShown(form).ToArgb());

            form = Restart(form);
            ConvertSnippet(form, JavaSnippet);
            Assert.Equal(orange.ToArgb(), KeywordColourShown(form).ToArgb());
        }
        finally
        {
            TorbeLio.ResetSnippetColor(SnippetColorItem.KeywordItems);
            form.Close();
            App.ResetOutput();
        }
    }

    static Action<Form> FindText(string text)
    {
        return dialog =>
        {
            // The find dialog has a single text box; Find is clicked by its caption.
            AllControls(dialog).OfType<TextBox>().Single().Text = text;
            Click(dialog, "Find");
        };
    }

    static List<int> Occurrences(string text, string word)
    {
        List<int> found = new List<int>();
        // Searching again from i + 1 finds overlapping matches too: for "aaa" and "aa" it gives 0
        // and 1.
        for (int i = text.IndexOf(word); i >= 0; i = text.IndexOf(word, i + 1))
            found.Add(i);
        return found;
    }

    // Edit > Find in the original code, the converted code's Find... and Find Again, which moves
    // on to the next match and round to the first; text not there is reported.
    [Fact]
    public void FindLocatesTextInEitherPaneAndFindAgainMovesOn()
    {
        using (frmMain form = StartTests.StartMainForm())
        {
            ConvertSnippet(form, JavaSnippet);
            RichTextBox source = StartTests.Field<RichTextBox>(form, "txtSourceCode");
            RichTextBox target = StartTests.Field<RichTextBox>(form, "txtTargetCode");
            ToolStripMenuItem findAgain = StartTests.Field<ToolStripMenuItem>(form, "mnuFindAgain");

            // The source pane has focus when Find is clicked, and the dialog expected is the one
            // for the original code.
            source.Focus();
            using (new DialogAnswers().Then("Find in Original Code", FindText("count")))
            {
                StartTests.Field<ToolStripMenuItem>(form, "mnuFind").PerformClick();
                WaitForDialogs();
            }
            List<int> inSource = Occurrences(source.Text, "count");
            Assert.Equal(inSource[0], source.SelectionStart);
            Assert.Equal(5, source.SelectionLength);
            Assert.True(findAgain.Enabled);
            // Find Again moves to the second match in the same pane.
            findAgain.PerformClick();
            Assert.Equal(inSource[1], source.SelectionStart);

            using (new DialogAnswers().Then("Find in Converted Code", FindText("count")))
            {
                StartTests.Field<ToolStripMenuItem>(form, "mnuTargetFind").PerformClick();
                WaitForDialogs();
            }
            List<int> inTarget = Occurrences(target.Text, "count");
            Assert.Equal(inTarget[0], target.SelectionStart);
            // For matches at a, b and c, Find Again should go to b, to c, then round to a. That is
            // the list after the first match, followed by the first.
            foreach (int next in inTarget.Skip(1).Concat(inTarget.Take(1)))
            {
                findAgain.PerformClick();
                Assert.Equal(next, target.SelectionStart);
            }

            // Text not in the pane brings a message after the find dialog, answered by the second
            // step.
            using (new DialogAnswers()
                .Then("Find in Converted Code", FindText("nowhere"))
                .Then(m => IsMessage(m, "The text \"nowhere\" was not found."), m => Click(m, "OK")))
            {
                StartTests.Field<ToolStripMenuItem>(form, "mnuTargetFind").PerformClick();
                WaitForDialogs();
            }
            form.Close();
        }
        App.ResetOutput();
    }

    // Mono's file dialog: the path is typed as the file name.
    internal static Action<Form> ChooseFile(string path, string button)
    {
        return dialog =>
        {
            // The file-name box is the only ComboBox of exactly that type with an editable
            // drop-down style; subclasses and drop-down lists are passed over.
            AllControls(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Click(dialog, button);
        };
    }

    // The file dialogs open in the options folder used last, here an empty folder of the test's.
    [Fact]
    public void ExportThenResetThenImportBringsTheOptionsBack()
    {
        // A new folder named with a GUID keeps files from other runs out of the file dialogs.
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "options-flow-" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(folder);
        OptionsFolder.LastUsed = folder;
        string exported = System.IO.Path.Combine(folder, "exported.opt");
        string backup = System.IO.Path.Combine(folder, "backup.opt");
        // Values other than the defaults, which the reset must change and the import must bring
        // back.
        Options.CppOptions.StringConversion = CPlusStringType.StdU16String;
        Options.KeywordRenaming.Token = "_kw";
        frmMain form = StartTests.StartMainForm();
        try
        {
            using (new DialogAnswers().Then("Save " + App.ProductName + " Options", ChooseFile(exported, "Save")))
                ClickMenu(form, "mnuOptionsHeader", "&Export Options to XML File...");
            Assert.Contains("<string_conversion>StdU16String</string_conversion>", System.IO.File.ReadAllText(exported));

            // The backup is required: without it nothing is reset.
            using (new DialogAnswers()
                .Then("Save Existing " + App.ProductName + " Options", dialog => Click(dialog, "Cancel"))
                .Then(m => IsMessage(m, "You must save your existing options before restoring the default settings."), m => Click(m, "OK")))
                ClickMenu(form, "mnuOptionsHeader", "&Backup && Reset Options to Default...");
            // Cancelling the backup save leaves the options as they were.
            Assert.Equal(CPlusStringType.StdU16String, Options.CppOptions.StringConversion);

            using (new DialogAnswers().Then("Save Existing " + App.ProductName + " Options", ChooseFile(backup, "Save")))
                ClickMenu(form, "mnuOptionsHeader", "&Backup && Reset Options to Default...");
            // The reset brings the string type and token back to their defaults. The backup holds
            // the old values, and the profile file no longer has a string_conversion tag.
            Assert.Equal(CPlusStringType.StdWString, Options.CppOptions.StringConversion);
            Assert.Equal("_Keyword", Options.KeywordRenaming.Token);
            Assert.Contains("<string_conversion>StdU16String</string_conversion>", System.IO.File.ReadAllText(backup));
            Assert.DoesNotContain("string_conversion", ProfileOptionsFile);

            using (new DialogAnswers()
                .Then("Import from " + App.ProductName + " Options File", ChooseFile(exported, "Open"))
                .Then(m => IsMessage(m, "The existing options will be overwritten - continue?"), m => Click(m, "Yes")))
                ClickMenu(form, "mnuOptionsHeader", "&Import Options from XML File...");
            Assert.Equal(CPlusStringType.StdU16String, Options.CppOptions.StringConversion);
            Assert.Equal("_kw", Options.KeywordRenaming.Token);

            form = Restart(form);
            // The imported values were saved, since they survive a restart.
            Assert.Equal(CPlusStringType.StdU16String, Options.CppOptions.StringConversion);
            Assert.Equal("_kw", Options.KeywordRenaming.Token);
        }
        finally
        {
            Options.CppOptions.StringConversion = CPlusStringType.StdWString;
            Options.KeywordRenaming.Token = "_Keyword";
            form.Close();
            App.ResetOutput();
            // Deletes the temporary folder with the exported and backup files.
            System.IO.Directory.Delete(folder, true);
        }
    }

    // Find in Option Dialogs opens the dialog of the option found with that option focused; its
    // changes are applied when the search is closed, as after the dialog itself.
    [Fact]
    public void FindInOptionDialogsOpensTheFoundOptionAndAppliesItsChanges()
    {
        frmMain form = StartTests.StartMainForm();
        try
        {
            // The snippet starts with long long, so a later std::int64_t shows the change came
            // through this search.
            Assert.Contains("long long count", ConvertSnippet(form, JavaSnippet));
            bool focused = false;
            string found = "";
            using (new DialogAnswers()
                .Then("Find in Option Dialogs", search =>
                {
                    Control<TextBox>(search, "txtSearch").Text = "fixed-width";
                    // cmdOpen opens the found dialog modally; the next step answers it, and
                    // cmdClose runs only after that dialog's OK.
                    Click(search, "cmdFind");
                    found = Control<ListBox>(search, "lstResults").SelectedItem.ToString();
                    Click(search, "cmdOpen");
                    Click(search, "cmdClose");
                })
                .Then("Modern C++ Options", dialog =>
                {
                    CheckBox option = Control<CheckBox>(dialog, "chkFixedWidthIntegerTypes");
                    focused = option.Focused;
                    option.Checked = true;
                    Click(dialog, "cmdOK");
                }))
                ClickMenu(form, "mnuOptionsHeader", "&Find in Option Dialogs...");
            // The result names the dialog's title and the option's caption.
            Assert.Equal("Modern C++ Options: Convert to fixed-width integer types (C++11)", found);
            Assert.True(focused);
            Assert.Contains("std::int64_t count", form.ConvertedCode);
            // The choice is written to the profile file too.
            Assert.Contains("<convert_to_stdint_types>true</convert_to_stdint_types>", ProfileOptionsFile);
        }
        finally
        {
            Options.CppOptions.ConvertToStdIntTypes = false;
            form.Close();
            App.ResetOutput();
        }
    }
}
