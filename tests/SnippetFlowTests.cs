/*
 * Runs the main window's snippet conversions end to end: a menu sample, a dropped .java file, a
 * save of the output under a new name, and an empty source pane. Each test opens the form through
 * StartTests.StartMainForm, reads the output pane by reflection, closes the form and calls
 * App.ResetOutput, so the next test starts fresh. Where the result is reported as text, the
 * console is swapped for a StringWriter and command-line mode is switched on for the call; finally
 * puts both back, so a failing call cannot leave them changed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The snippet jobs as the main window runs them: a sample from the Samples menu, a .java file
// dropped on the source pane, an empty source pane.
public class SnippetFlowTests
{
    /// <summary>
    /// txtTargetCode is the private output pane; its text is the whole converted snippet, the
    /// header part and the .cpp part together.
    /// </summary>
    static string Converted(frmMain form)
    {
        return StartTests.Field<RichTextBox>(form, "txtTargetCode").Text;
    }

    [Fact]
    public void SampleFromTheSamplesMenuIsShownAndConverted()
    {
        using (frmMain form = StartTests.StartMainForm())
        {
            // Samples are found by their caption in the Samples menu.
            ToolStripItem item = StartTests.Field<ToolStripMenuItem>(form, "mnuSamples").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Inheritance");
            item.PerformClick();

            Assert.Contains("class", form.OriginalCode);
            // The output is one text: the header part comes first, after "//.h file code:", and
            // the .cpp part follows; " : public " shows the base class carried over as public
            // inheritance.
            Assert.StartsWith("//.h file code:", Converted(form));
            Assert.Contains("//.cpp file code:", Converted(form));
            Assert.Contains(" : public ", Converted(form));
            form.Close();
        }
        // Runs after the form is disposed, so the next test starts with cleared converter output.
        App.ResetOutput();
    }

    // A dropped .java file fills the source pane and is converted; the result is reported.
    [Fact]
    public void DroppedJavaFileIsConvertedAndReported()
    {
        string file = Path.Combine(Path.GetTempPath(), "Greeter.java");
        // A String field and a method, so the output must show both the std::wstring type mapping
        // and the method defined outside the class as Greeter::greet().
        File.WriteAllText(file, "public class Greeter {\n    private String name;\n    public String greet() {\n        return \"Hello \" + name;\n    }\n}\n");

        using (frmMain form = StartTests.StartMainForm())
        using (StringWriter console = new StringWriter())
        {
            TextWriter original = Console.Out;
            Console.SetOut(console);
            // In command-line mode the result report goes to the console, which the StringWriter
            // captures.
            UI.CommandLineMode = true;
            try
            {
                // The drop handler is private, so it is invoked by reflection with a file-drop
                // payload, no sender, and Copy as both the allowed and the chosen effect.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
                typeof(frmMain).GetMethod("SourceCode_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            }
            finally
            {
                UI.CommandLineMode = false;
                Console.SetOut(original);
            }

            Assert.Contains("class Greeter", form.OriginalCode);
            Assert.Contains("std::wstring name;", Converted(form));
            Assert.Contains("Greeter::greet()", Converted(form));
            Assert.Contains("The conversion to C++ is complete", console.ToString());
            // The drop also records the dropped file's folder as the snippet directory; both sides
            // are trimmed of a trailing separator, because GetTempPath ends with one.
            Assert.Equal(Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar), UserSettings.SnippetDirectory.TrimEnd(Path.DirectorySeparatorChar));
            form.Close();
        }
        App.ResetOutput();
    }

    // The output saved under another name (File > Save): the .cpp part includes the header under
    // the name it is saved with; the precompiled header's include before it (add_include_stdafx) stays.
    [Fact]
    public void SavedOutputIncludesTheHeaderUnderTheNameItIsSavedWith()
    {
        string folder = Path.Combine(Path.GetTempPath(), "snippet-save-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // The stdafx include option is on for this test only; finally sets it back.
        Options.CppOptions.AddIncludeStdafx = true;
        try
        {
            using (frmMain form = StartTests.StartMainForm())
            {
                OptionsFlowTests.ConvertSnippet(form, "public class Counter\n{\n    private int count;\n    public void inc()\n    {\n        count++;\n    }\n}\n");
                // Mono's file dialog opens in the folder it was used in last, and takes no name while that is missing
                typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", folder });
                // The answer is set up before the menu click because the save dialog is modal; it
                // gives the name CounterTrad with no extension, from which both CounterTrad.h and
                // CounterTrad.cpp are expected.
                using (new OptionsFlowTests.DialogAnswers().Then("Save " + App.TargetLanguageName + " Output", OptionsFlowTests.ChooseFile(Path.Combine(folder, "CounterTrad"), "Save")))
                    OptionsFlowTests.ClickMenu(form, "mnuFileHeader", "&Save " + App.TargetLanguageName + " Output...");
                Assert.Contains("class Counter", File.ReadAllText(Path.Combine(folder, "CounterTrad.h")));
                // The first two non-blank lines of the .cpp file must be the stdafx include and
                // then the header under the saved name, not under the class name Counter.
                Assert.Equal(new[] { "#include \"stdafx.h\"", "#include \"CounterTrad.h\"" }, PipelineTests.Lines(File.ReadAllText(Path.Combine(folder, "CounterTrad.cpp"))).Where(l => l.Length > 0).Take(2));
                form.Close();
            }
        }
        finally
        {
            Options.CppOptions.AddIncludeStdafx = false;
        }
        App.ResetOutput();
    }

    [Fact]
    public void EmptySourcePaneConvertsNothing()
    {
        using (frmMain form = StartTests.StartMainForm())
        using (StringWriter console = new StringWriter())
        {
            TextWriter original = Console.Out;
            Console.SetOut(console);
            UI.CommandLineMode = true;
            try
            {
                form.OriginalCode = "";
                // Both the pane and the source passed in are empty, and the call goes straight to
                // Conversion.ConvertSnippet rather than through a menu.
                Conversion.ConvertSnippet("", "", true);
            }
            finally
            {
                UI.CommandLineMode = false;
                Console.SetOut(original);
            }

            // Nothing is converted, so the output pane stays empty and the report says so.
            Assert.Equal("", Converted(form));
            Assert.Contains("No lines of code were converted.", console.ToString());
            form.Close();
        }
        App.ResetOutput();
    }
}
