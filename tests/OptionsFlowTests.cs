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
    const string JavaSnippet = "public class Person\n{\n    private String name = \"x\";\n    public String getName()\n    {\n        return name;\n    }\n}\n";

    // Answers the modal dialogs that open while it is in use, one step per dialog in the order
    // they open. A step runs after the timer tick, so it may open a dialog of its own. A dialog no
    // step expects is closed after five seconds and reported, so a test cannot hang on it.
    sealed class DialogAnswers : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 100 };
        readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        readonly List<string> unexpected = new List<string>();
        int waited;

        public DialogAnswers()
        {
            timer.Tick += Tick;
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
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            if (form == null)
                return;
            if (steps.Count > 0 && steps.Peek().Key(form))
            {
                Action<Form> answer = steps.Dequeue().Value;
                waited = 0;
                form.BeginInvoke((Action)(() => answer(form)));
            }
            else if (++waited > 50)
            {
                unexpected.Add(form.Text);
                waited = 0;
                form.Close();
            }
        }

        public void Dispose()
        {
            timer.Dispose();
            Assert.Empty(unexpected);
            Assert.Empty(steps);
        }
    }

    static IEnumerable<Control> AllControls(Control parent)
    {
        foreach (Control control in parent.Controls)
        {
            yield return control;
            foreach (Control child in AllControls(control))
                yield return child;
        }
    }

    static T Control<T>(Form form, string name) where T : Control
    {
        return AllControls(form).OfType<T>().Single(c => c.Name == name);
    }

    // A button by its name, or by its caption for the dialogs Mono draws itself.
    static void Click(Form form, string button)
    {
        AllControls(form).OfType<Button>().First(b => b.Visible && (b.Name == button || b.Text == button)).PerformClick();
    }

    static void ClickMenu(frmMain form, string menu, string item)
    {
        StartTests.Field<ToolStripMenuItem>(form, menu).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
        Application.DoEvents();
    }

    static bool IsMessage(Form form)
    {
        return form.GetType().Name == "MessageBoxForm";
    }

    // Converts the snippet as the Convert menu item does and closes the message that reports it.
    static string ConvertSnippet(frmMain form, string code)
    {
        StartTests.Field<RichTextBox>(form, "txtSourceCode").Text = code;
        using (new DialogAnswers().Then(IsMessage, message => Click(message, "OK")))
        {
            StartTests.Field<ToolStripMenuItem>(form, "mnuConvertSnippet").PerformClick();
            WaitForDialogs();
        }
        return form.ConvertedCode;
    }

    // Lets the timer answer the dialogs still to come.
    static void WaitForDialogs()
    {
        for (int i = 0; i < 20; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    // The program's start: the settings files are read again as the first use of TorbeLio reads
    // them, then the main window opens.
    static frmMain Restart(frmMain form)
    {
        form.Close();
        form.Dispose();
        App.ResetOutput();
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
            Assert.Contains("std::wstring", ConvertSnippet(form, JavaSnippet));

            // Cancel changes neither the option nor the code shown.
            using (new DialogAnswers().Then("Miscellaneous Options", dialog =>
            {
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
            Assert.Contains("std::string", form.ConvertedCode);
            Assert.DoesNotContain("std::wstring", form.ConvertedCode);

            form = Restart(form);
            Assert.Equal(CPlusStringType.StdString, Options.CppOptions.StringConversion);
            Assert.DoesNotContain("std::wstring", ConvertSnippet(form, JavaSnippet));
        }
        finally
        {
            Options.CppOptions.StringConversion = CPlusStringType.StdWString;
            form.Close();
            App.ResetOutput();
        }
    }
}
