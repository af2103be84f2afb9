using System;
using System.Windows.Forms;
using JavaToCPlusConverter.JavaLanguageObjectModel;

namespace JavaToCPlusConverter
{
    /// <summary>
    /// Drives a single sample conversion from the window and fills the sample list.
    /// </summary>
    internal static class ConverterJavaToCSharpGui
    {
        public static void ConvertInCSharp(bool showResultPage, string sampleName)
        {
            // Guards against re-entry, which can happen because ConvertCode pumps window messages
            // while it waits.
            if (App.IsConverting)
                return;

            // The option value is read only for its side effect; the flag itself comes from
            // ConvertToCSharpOptions.
            _ = Options.Instance.ConvertToCSharp;
            bool headerFilesOnly = ConvertToCSharpOptions.HeaderFilesOnly;

            string sample;
            Samples.GetSource(sampleName, out sample, headerFilesOnly);

            TextBoxResultsControl.ClearString();

            // Reset in the finally block so a failed conversion does not leave initialization
            // skipped.
            App.SkipInitialization = true;

            try
            {
                string csharpHeaderFileCode, csharpImplementationFileCode;
                // Separate implementation output is requested only when headers alone are not
                // wanted.
                ConvertJavaCodeToCSharp.ConvertCode(sample, true, "", "", !headerFilesOnly, out csharpHeaderFileCode,
                  out csharpImplementationFileCode);

                string resultCode;
                // An implementation part that is empty or whitespace-only is dropped, so only
                // header code is shown.
                if (headerFilesOnly || csharpImplementationFileCode.Trim().Length == 0)
                    resultCode = csharpHeaderFileCode;
                else
                  resultCode = "//.h file code:\r\n\r\n" + csharpHeaderFileCode + "\r\n\r\n" +
                    "//.cpp file code:\r\n\r\n" + csharpImplementationFileCode;

                // With showResultPage false the conversion still runs but neither text box is
                // updated.
                if (showResultPage)
                {
                    MainForm.Instance.JavaInputText = sample;
                    MainForm.Instance.SetResultText(resultCode);
                }
            }
            finally
            {
                App.SkipInitialization = false;
            }
        }

        /// <summary>
        /// The second argument must be the enum member name, because Samples.GetSource parses it
        /// back with Enum.TryParse.
        /// </summary>
        public static void LoadSampleComboBox()
        {
            MainForm.Instance.AddSampleItem("Anonymous Inner Classes", Sample.AnonymousInnerClasses.ToString());
            MainForm.Instance.AddSampleItem("Arrays", Sample.Arrays.ToString());
            MainForm.Instance.AddSampleItem("Casting", Sample.Casting.ToString());
            MainForm.Instance.AddSampleItem("Collections", Sample.Collections.ToString());
            MainForm.Instance.AddSampleItem("Enums", Sample.Enums.ToString());
            MainForm.Instance.AddSampleItem("Functional Interfaces", Sample.FunctionalInterfaces.ToString());
            MainForm.Instance.AddSampleItem("Generic Classes", Sample.GenericClasses.ToString());
            MainForm.Instance.AddSampleItem("Generic Methods", Sample.GenericMethods.ToString());
            MainForm.Instance.AddSampleItem("Inheritance", Sample.Inheritance.ToString());
            MainForm.Instance.AddSampleItem("Interfaces", Sample.Interfaces.ToString());
            MainForm.Instance.AddSampleItem("Locking", Sample.Locking.ToString());
            MainForm.Instance.AddSampleItem("Try-Catch-Finally", Sample.TryCatchFinally.ToString());
            MainForm.Instance.AddSampleItem("Variable Declarations", Sample.VariableDeclarations.ToString());
        }
    }
}
