using System;

namespace CSharpToCPlusConverter;

/// <summary>
/// This class provides source manipulation methods for the converter application GUI.
/// </summary>
internal static class Source
{
    /// <summary>
    /// Loads the selected sample and converts it.
    /// If requested, the sample is placed in the source textbox and the converted code in the result textbox.
    /// </summary>
    /// <param name="updateTextBoxes">True if the sample and its conversion should be shown in the main form.</param>
    /// <param name="sampleName">The name of the sample to load.</param>
    public static void LoadSample(bool updateTextBoxes, string sampleName)
    {
        // Ignores the request while a conversion is already running, which can happen because the
        // wait loop pumps UI events.
        if (App.convertingToCPlusPlus)
        {
            return;
        }

        // An unknown sample name yields an empty input, which the converter turns into empty
        // output.
        Samples.GetSource(sampleName, out string input, Options.HeaderFilesOnly);
        ConversionLog.Clear();
        App.loadingSample = true;

        try
        {
            // Inline methods are always on for samples and no file names are given; the .cpp
            // output is requested only when header-only mode is off.
            CSharpToCPlusPlusConversions.ConvertCSharpToCPlusPlus(input, true, "", "", !Options.HeaderFilesOnly, out string convertedHeaderCode, out string convertedSourceCode);

            string result;
            // Falls back to header-only output when the .cpp part is empty or whitespace, so no
            // empty labelled section is shown.
            if (Options.HeaderFilesOnly || convertedSourceCode.Trim().Length == 0)
            {
                result = convertedHeaderCode;
            }
            else
            {
                result = "//.h file code:\r\n\r\n" + convertedHeaderCode + "\r\n\r\n//.cpp file code:\r\n\r\n" + convertedSourceCode;
            }

            if (updateTextBoxes)
            {
                Program.MainForm.SourceText = input;
                Program.MainForm.SetResult(result);
            }
        }
        finally
        {
            App.loadingSample = false;
        }
    }

    /// <summary>
    /// Adds items to the list of predefined samples.
    /// </summary>
    public static void SetUpSamplesMenu()
    {
        Program.MainForm.AddSampleItem("Arrays", Sample.Arrays.ToString());
        Program.MainForm.AddSampleItem("Casting", Sample.Casting.ToString());
        Program.MainForm.AddSampleItem("Collections", Sample.Collections.ToString());
        Program.MainForm.AddSampleItem("Conditional Compilation", Sample.ConditionalCompilation.ToString());
        Program.MainForm.AddSampleItem("Enums", Sample.Enums.ToString());
        // The doubled ampersand makes the menu show a literal & instead of treating it as a
        // mnemonic marker.
        Program.MainForm.AddSampleItem("Events && Delegates", Sample.EventsAndDelegates.ToString());
        Program.MainForm.AddSampleItem("Generic Classes", Sample.GenericClasses.ToString());
        Program.MainForm.AddSampleItem("Generic Methods", Sample.GenericMethods.ToString());
        Program.MainForm.AddSampleItem("Inheritance", Sample.Inheritance.ToString());
        Program.MainForm.AddSampleItem("Interfaces", Sample.Interfaces.ToString());
        Program.MainForm.AddSampleItem("Locking", Sample.Locking.ToString());
        Program.MainForm.AddSampleItem("Operator Overloading", Sample.OperatorOverloading.ToString());
        Program.MainForm.AddSampleItem("Properties", Sample.Properties.ToString());
        Program.MainForm.AddSampleItem("Try-Catch-Finally", Sample.TryCatchFinally.ToString());
        Program.MainForm.AddSampleItem("Variable Declarations", Sample.VariableDeclarations.ToString());
    }
}
