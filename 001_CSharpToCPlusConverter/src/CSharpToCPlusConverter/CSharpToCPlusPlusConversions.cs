/*
 * Converts C# text to C++ header code and, optionally, .cpp code through a fixed sequence of
 * stages. The stages tokenize, strip errors, run four partial-class declaration passes, split
 * header from source and then generate C++ from each part. The public entry point runs the
 * pipeline on one shared BackgroundWorker while pumping UI messages, or directly on the calling
 * thread when background workers are disabled. A ConversionState object carries the inputs in and
 * the results or a caught exception back out. Between stages the pipeline checks
 * App.cancelBackgroundWorkers.
 */
namespace CSharpToCPlusConverter;

using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

/// <summary>
/// This class can be used to perform conversions from C# to C++.
/// </summary>
internal class CSharpToCPlusPlusConversions
{
    /// <summary>
    /// One worker serves every conversion, so a second RunWorkerAsync while it is still busy would
    /// throw; calls must not overlap.
    /// </summary>
    private static readonly BackgroundWorker ConvertCSharpToCPlusPlusWorker;

    static CSharpToCPlusPlusConversions()
    {
        ConvertCSharpToCPlusPlusWorker = new BackgroundWorker();
        ConvertCSharpToCPlusPlusWorker.WorkerReportsProgress = true;
        ConvertCSharpToCPlusPlusWorker.WorkerSupportsCancellation = true;
        // An exception thrown on the worker thread is stored in the state object so the waiting
        // caller can rethrow it after the worker finishes.
        ConvertCSharpToCPlusPlusWorker.DoWork += (sender, e) =>
        {
            try
            {
                ConvertCSharpToCPlusPlus(sender, e);
            }
            catch (Exception ex)
            {
                ((ConversionState)e.Argument).SetError(ex);
            }
        };
    }

    private static void ConvertCSharpToCPlusPlus(object sender, DoWorkEventArgs e)
    {
        ConversionState conversionState = e.Argument as ConversionState;

        // Only the tokenized text is used; the integer out value is discarded.
        string newInput = TokenizerCSharp.Tokenize(conversionState.Input, out int _, true, conversionState.InlineMethods, conversionState.HeaderFileName, false);

        // Returning early on cancellation leaves both converted outputs at their initial empty
        // strings, so the caller receives "" rather than partial code.
        if (App.cancelBackgroundWorkers)
        {
            return;
        }

        // Empty tokenizer output skips every later stage, and both results stay empty.
        if (newInput.Length > 0)
        {
            // The flag computed here is passed unchanged to every later declaration pass and to
            // the partial-method conversion.
            bool encounteredError = TokenHelperCSharp.RemoveErrors(newInput);

            // The four declaration passes run in this fixed order: types, indexers, statics and
            // assembly base-class members first, then base classes, members and finally user
            // base-class members.
            TokenHelperCSharp.ConvertPartialClassMethodDeclarations(newInput, PClassPartialMemberNames.TypesIndexersStaticsAndAssemblyBaseClassMembers, encounteredError, conversionState.HeaderFileName, conversionState.SourceFileName);
            if (App.cancelBackgroundWorkers)
            {
                return;
            }

            TokenHelperCSharp.ConvertPartialClassMethodDeclarations(newInput, PClassPartialMemberNames.BaseClasses, encounteredError, conversionState.HeaderFileName, conversionState.SourceFileName);
            if (App.cancelBackgroundWorkers)
            {
                return;
            }

            TokenHelperCSharp.ConvertPartialClassMethodDeclarations(newInput, PClassPartialMemberNames.Members, encounteredError, conversionState.HeaderFileName, conversionState.SourceFileName);
            if (App.cancelBackgroundWorkers)
            {
                return;
            }

            TokenHelperCSharp.ConvertPartialClassMethodDeclarations(newInput, PClassPartialMemberNames.UserBaseClassMembers, encounteredError, conversionState.HeaderFileName, conversionState.SourceFileName);
            if (App.cancelBackgroundWorkers)
            {
                return;
            }

            // The header part replaces the working text for the next stage, while cppOutput is
            // held back for the optional .cpp generation below.
            TokenConverterCSharp.ConvertPartialClassMethods(newInput, false, false, null, encounteredError, conversionState.CreateSourceFile, out string headerOutput, out string cppOutput, conversionState.HeaderFileName, conversionState.SourceFileName);
            newInput = headerOutput;
            if (App.cancelBackgroundWorkers)
            {
                return;
            }

            // Leading line breaks and all trailing whitespace are trimmed from the generated
            // header.
            string output = TokenConverterCSharp.ConvertCSharpTokensToCPlusPlus(newInput, false, conversionState.HeaderFileName, conversionState.InlineMethods).TrimStart('\n', '\r').TrimEnd();
            if (App.cancelBackgroundWorkers)
            {
                return;
            }

            TokenHelperCPlusPlus.ConvertParameterNamedClear(ref output);
            conversionState.SetHeaderConversion(output);

            // When no source file is requested, ConvertedSourceCode keeps its initial "".
            if (conversionState.CreateSourceFile)
            {
                conversionState.SetSourceConversion(TokenConverterCSharp.ConvertCSharpTokensToCPlusPlus(cppOutput, true, conversionState.HeaderFileName, conversionState.InlineMethods).TrimStart('\n', '\r').TrimEnd());
            }
        }
    }

    /// <summary>
    /// Convert C# code to C++ source.
    /// </summary>
    /// <param name="input">The C# code to be converted.</param>
    /// <param name="inlineMethods">Passed on to the tokenizer and the C++ code generation.</param>
    /// <param name="headerFileName">The name of the .h file.</param>
    /// <param name="sourceFileName">The name of the .cpp file.</param>
    /// <param name="createSourceFile">True if .cpp syntax C++ code should be produced besides the .h syntax C++ code; otherwise False.</param>
    /// <param name="headerCode">Outputs the converted .h syntax C++ code.</param>
    /// <param name="sourceCode">Outputs the converted .cpp syntax C++ code.</param>
    public static void ConvertCSharpToCPlusPlus(string input, bool inlineMethods, string headerFileName, string sourceFileName, bool createSourceFile, out string headerCode, out string sourceCode)
    {
        // The busy flag is set before any work and cleared in the finally block, even when a
        // stored exception is rethrown.
        App.convertingToCPlusPlus = true;
        SourceInfo.Initialize(input);
        // Member information left in the shared context by a previous conversion is cleared before
        // this run.
        ConversionContext.Current.Members.Clear();

        try
        {
            ConversionState conversionState = new ConversionState(input, inlineMethods, headerFileName, sourceFileName, createSourceFile);
            // On this synchronous path there is no catch, so exceptions propagate directly to the
            // caller.
            if (Program.BackgroundWorkersDisabled)
            {
                ConvertCSharpToCPlusPlus(null, new DoWorkEventArgs(conversionState));
            }
            else
            {
                ConvertCSharpToCPlusPlusWorker.RunWorkerAsync(conversionState);
                // The calling thread polls IsBusy and calls Application.DoEvents, so the UI keeps
                // handling messages but this method does not return until the worker has finished.
                while (ConvertCSharpToCPlusPlusWorker.IsBusy)
                {
                    Application.DoEvents();
                }

                if (conversionState.Error != null)
                {
                    // Rethrowing through ExceptionDispatchInfo keeps the original stack trace from
                    // the worker thread.
                    ExceptionDispatchInfo.Capture(conversionState.Error).Throw();
                }
            }
            headerCode = conversionState.ConvertedHeaderCode;
            sourceCode = conversionState.ConvertedSourceCode;
        }
        finally
        {
            App.convertingToCPlusPlus = false;
        }
    }
	
	/// <summary>
	/// Passed to the worker as its argument; its setters run on the worker thread and are read by
	/// the caller only after IsBusy turns false.
	/// </summary>
	private class ConversionState
    {
        public string Input { get; private set; }
		public bool InlineMethods { get; private set; }
        public string HeaderFileName { get; private set; }
        public string SourceFileName { get; private set; }
        public bool CreateSourceFile { get; private set; }
        public string ConvertedHeaderCode { get; private set; } = "";
        public string ConvertedSourceCode { get; private set; } = "";
        public Exception Error { get; private set; }

        public void SetError(Exception error)
        {
            Error = error;
        }

        public ConversionState(string input, bool inlineMethods, string headerFileName, string sourceFileName, bool createSourceFile)
        {
            this.Input = input;
            this.InlineMethods = inlineMethods;
            this.HeaderFileName = headerFileName;
            this.SourceFileName = sourceFileName;
            this.CreateSourceFile = createSourceFile;
        }

        public void SetHeaderConversion(string convertedHeaderCode)
        {
            ConvertedHeaderCode = convertedHeaderCode;
        }

        public void SetSourceConversion(string convertedSourceCode)
        {
            ConvertedSourceCode = convertedSourceCode;
        }
    }
}
