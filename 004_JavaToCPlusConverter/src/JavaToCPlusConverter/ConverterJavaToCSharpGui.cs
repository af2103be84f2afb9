/*
 * Runs one of the built-in Java samples through the converter and shows the result on the main
 * form, and fills the form's sample list. ConvertInCSharp refuses to start while a conversion is
 * running, reads the output settings again, fetches the sample's Java text from Samples, clears
 * the form and hands the text to ConvertJavaCodeToCSharp.ConvertCode. When separate files were
 * produced, it joins them into one text with a labelled section for each. LoadSampleComboBox
 * registers each sample under a display label, with the enum member name as the value that
 * GetSource parses back.
 */
using System;
using System.Windows.Forms;
using JavaToCPlusConverter.JavaLanguageObjectModel;

namespace JavaToCPlusConverter
{
    internal static class ConverterJavaToCSharpGui
    {
        public static void ConvertInCSharp(bool showResultPage, string sampleName)
        {
            // ConvertCode pumps Windows messages with Application.DoEvents while it waits for the
            // worker, so a second click could arrive mid-conversion; this check makes that click
            // do nothing.
            if (App.IsConverting)
                return;

            // The output structure is read again from the settings before the flag is used.
            OutputSettings.Update();
            bool headerFilesOnly = OutputSettings.HeaderFilesOnly;

            string sample;
            Samples.GetSource(sampleName, out sample, headerFilesOnly);

            UI.MainForm.ClearAll();

            // Set only for the length of the conversion and cleared in the finally block, so it is
            // reset even when ConvertCode rethrows an exception from the worker.
            App.SkipInitialization = true;

            try
            {
                string csharpHeaderFileCode, csharpImplementationFileCode;
                // Comments are always kept and no extra header or implementation code is added;
                // separate files are requested only when the settings do not ask for header files
                // only.
                ConvertJavaCodeToCSharp.ConvertCode(sample, true, "", "", !headerFilesOnly, out csharpHeaderFileCode,
                  out csharpImplementationFileCode);

                string resultCode;
                // If the implementation text is empty or only whitespace, the header text is shown
                // alone with no section labels.
                if (headerFilesOnly || csharpImplementationFileCode.Trim().Length == 0)
                    resultCode = csharpHeaderFileCode;
                else
                  resultCode = "//.h file code:\r\n\r\n" + csharpHeaderFileCode + "\r\n\r\n" +
                    "//.cpp file code:\r\n\r\n" + csharpImplementationFileCode;

                // With showResultPage false the conversion still runs and the form has already
                // been cleared, but nothing new is shown.
                if (showResultPage)
                {
                    UI.MainForm.OriginalCode = sample;
                    UI.MainForm.ShowConvertedCode(resultCode);
                }
            }
            finally
            {
                App.SkipInitialization = false;
            }
        }

        /// <summary>
        /// The value passed is the enum member name, such as "TryCatchFinally", not the display
        /// label "Try-Catch-Finally", because GetSource parses it with Enum.TryParse.
        /// </summary>
        public static void LoadSampleComboBox()
        {
            UI.MainForm.AddSample("Anonymous Inner Classes", Sample.AnonymousInnerClasses.ToString());
            UI.MainForm.AddSample("Arrays", Sample.Arrays.ToString());
            UI.MainForm.AddSample("Casting", Sample.Casting.ToString());
            UI.MainForm.AddSample("Collections", Sample.Collections.ToString());
            UI.MainForm.AddSample("Enums", Sample.Enums.ToString());
            UI.MainForm.AddSample("Functional Interfaces", Sample.FunctionalInterfaces.ToString());
            UI.MainForm.AddSample("Generic Classes", Sample.GenericClasses.ToString());
            UI.MainForm.AddSample("Generic Methods", Sample.GenericMethods.ToString());
            UI.MainForm.AddSample("Inheritance", Sample.Inheritance.ToString());
            UI.MainForm.AddSample("Interfaces", Sample.Interfaces.ToString());
            UI.MainForm.AddSample("Locking", Sample.Locking.ToString());
            UI.MainForm.AddSample("Try-Catch-Finally", Sample.TryCatchFinally.ToString());
            UI.MainForm.AddSample("Variable Declarations", Sample.VariableDeclarations.ToString());
        }
    }
}
