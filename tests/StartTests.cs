using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Tests share the program's static settings store and forms: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    internal static T Field<T>(frmMain form, string name)
    {
        return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    // Starts the main window as Main does, without its message loop.
    internal static frmMain StartMainForm()
    {
        App.IsFreeEdition = !App.IsLicensed();
        UI.CommandLineMode = false;
        FileUtility.TranslationNoticeShown = true;
        App.ResetOutput();
        App.Debugging = true;
        typeof(frmMain).GetField("commandLineArgs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new string[0]);
        frmMain form = new frmMain();
        form.Show();
        Application.DoEvents();
        return form;
    }

    // The program starts as the Free Edition, with the option dialogs in the Options menu, the
    // Java samples in the Samples menu and the history list filled from the settings.
    [Fact]
    public void MainWindowOpensWithMenusAndHistory()
    {
        TorbeLio.ClearHistory();
        TorbeLio.AddHistoryItem("/tmp/java-source", "/tmp/cpp-target", 1, 2, 3);

        using (frmMain form = StartMainForm())
        {
            Assert.Equal(App.ProductName + " (Free Edition)", form.Text);

            var optionItems = Field<ToolStripMenuItem>(form, "mnuOptionsHeader").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToList();
            foreach (string name in OptionDialog.OptionDialogNames)
                Assert.Contains(name + "...", optionItems);

            var samples = Field<ToolStripMenuItem>(form, "mnuSamples").DropDownItems.Cast<ToolStripItem>().Where(i => i.Tag != null).ToList();
            Assert.Equal(13, samples.Count);
            Assert.Contains(samples, i => i.Text == "Generic Classes");

            ListView history = Field<ListView>(form, "lsvHistory");
            ListViewItem row = Assert.Single(history.Items.Cast<ListViewItem>());
            Assert.Equal("/tmp/java-source", row.SubItems[0].Text);
            Assert.Equal("/tmp/cpp-target", row.SubItems[1].Text);
            form.Close();
        }
        // Closing the main window shuts the converter down (a cancel request); the next test starts afresh.
        App.ResetOutput();
    }

    // Closing the window saves its place and size; the next start puts it back there.
    [Fact]
    public void WindowGeometrySurvivesARestart()
    {
        using (frmMain form = StartMainForm())
        {
            form.SetBounds(40, 30, 900, 640);
            Application.DoEvents();
            form.Close();
        }

        using (frmMain form = StartMainForm())
        {
            Assert.Equal(900, form.Width);
            Assert.Equal(640, form.Height);
            form.Close();
        }
        // Closing the main window shuts the converter down (a cancel request); the next test starts afresh.
        App.ResetOutput();
    }
}
