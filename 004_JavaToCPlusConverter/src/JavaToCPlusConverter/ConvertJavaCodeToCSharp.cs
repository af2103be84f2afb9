using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using JavaToCPlusConverter.JavaLanguageObjectModel;

namespace JavaToCPlusConverter
{
    /// <summary>
    /// Runs the parse and conversion phases on one shared background worker and waits for it
    /// synchronously.
    /// </summary>
    internal class ConvertJavaCodeToCSharp
    {
        #region Static Members

        /// <summary>
        /// One worker is shared by all calls; RunWorkerAsync would throw if a second call started
        /// while it is busy.
        /// </summary>
        private static readonly BackgroundWorker bw;

        static ConvertJavaCodeToCSharp()
        {
            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += bw_DoWorkKeepingError;
        }

        private static void bw_DoWorkKeepingError(object sender, DoWorkEventArgs e)
        {
            try
            {
                bw_DoWork(sender, e);
            }
            catch (Exception ex)
            {
                ((Args)e.Argument).Error = ex;
            }
        }

        private static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Argument is always an Args instance from ConvertCode; a null here would fail on the
            // first member access.
            var args = e.Argument as Args;

            // the options file's bypass conversion types are marked, so that they are converted
            // like no type the converter knows, and the marks are taken out of the converted code
            string inputCode = ApplyStringReplacements(args.InputCode);
            TorbeLio.MarkBypassConversionTypes(ref inputCode);

            // convert the Java code to an object model:
            int parseErrors;
            string javaCode = JavaCodeParser.ConvertJavaCodeToObjectModel(inputCode, out parseErrors, true,
              args.IncludeComments, args.AdditionalHeaderSourceCode, false);

            // App.IsCancelled is checked after each stage so a cancel stops work without writing a
            // result.
            if (App.IsCancelled)
                return;

            // An empty object model means nothing parsed, and the results keep their initial empty
            // strings.
            if (javaCode.Length > 0)
            {
                bool convertMethodBodies = JavaTypeConversion.ContainsCodeToBeConverted(javaCode);

                // The phases run in this order: types and static members, base classes, members,
                // then interface and base class members.
                JavaTypeConversion.ApplyConversions(javaCode, ReferenceContext.TypesAndStaticMembers,
                  convertMethodBodies, args.AdditionalHeaderSourceCode, args.AdditionalImplementationSourceCode);
                if (App.IsCancelled)
                    return;

                JavaTypeConversion.ApplyConversions(javaCode, ReferenceContext.BaseClasses,
                  convertMethodBodies, args.AdditionalHeaderSourceCode, args.AdditionalImplementationSourceCode);
                if (App.IsCancelled)
                    return;

                JavaTypeConversion.ApplyConversions(javaCode, ReferenceContext.Members,
                  convertMethodBodies, args.AdditionalHeaderSourceCode, args.AdditionalImplementationSourceCode);
                if (App.IsCancelled)
                    return;

                JavaTypeConversion.ApplyConversions(javaCode, ReferenceContext.BaseInterfaceMembers,
                  convertMethodBodies, args.AdditionalHeaderSourceCode, args.AdditionalImplementationSourceCode);
                if (App.IsCancelled)
                    return;

                JavaTypeConversion.ApplyConversions(javaCode, ReferenceContext.BaseClassMembers,
                  convertMethodBodies, args.AdditionalHeaderSourceCode, args.AdditionalImplementationSourceCode);
                if (App.IsCancelled)
                    return;

                string csharpHeaderFileCode, csharpImplementationFileCode;
                CSharpConvert.ConvertObjectModelToCSharp(javaCode, false, false, null, convertMethodBodies,
                  args.SeparateHeaderAndImplementationFiles, out csharpHeaderFileCode, out csharpImplementationFileCode,
                  args.AdditionalHeaderSourceCode, args.AdditionalImplementationSourceCode);
                // From here javaCode holds the header text produced by the object model
                // conversion.
                javaCode = csharpHeaderFileCode;
                if (App.IsCancelled)
                    return;

                // Leading line breaks and trailing whitespace are removed from the header result.
                string result = CSharpConvert.ConvertObjectModelTextToCSharp(javaCode, false, args.AdditionalHeaderSourceCode,
                  args.IncludeComments).TrimStart('\r', '\n').TrimEnd();
                if (App.IsCancelled)
                    return;

                CSharpCodeCleaner.CleanUpBlocksOfCodeToConvert(ref result);
                TorbeLio.RemoveBypassMarkers(ref result);
                StringReplacements.ApplyAllExceptStringLiterals(ref result);

                args.SetResult(result);

                // The implementation text is only converted and stored when separate files were
                // requested; otherwise it stays empty.
                if (args.SeparateHeaderAndImplementationFiles)
                {
                    result = CSharpConvert.ConvertObjectModelTextToCSharp(csharpImplementationFileCode, true,
                      args.AdditionalHeaderSourceCode, args.IncludeComments).TrimStart('\r', '\n').TrimEnd();
                    TorbeLio.RemoveBypassMarkers(ref result);
                    StringReplacements.ApplyAllExceptStringLiterals(ref result);
                    args.SetResultImplementationFile(result);
                }
            }
        }

        /// <summary>
        /// The string replacements of the options file that are made before the conversion (the
        /// others are made on the converted code): single-line ones line by line, then those
        /// spanning lines on the whole code.
        /// </summary>
        private static string ApplyStringReplacements(string code)
        {
            if (StringReplacements.Replacements.Count == 0)
            {
                return code;
            }
            string[] lines = StringFunctions.Split(code ?? "");
            for (int i = 0; i < lines.Length; i++)
            {
                StringReplacements.Apply(ref lines[i]);
            }
            code = string.Join("\r\n", lines);
            StringReplacements.ApplyToWholeString(ref code);
            return code;
        }

        /// <summary>
        /// Parse and convert the specified Java code to the object model,
        /// then apply conversions from tokens to types,
        /// and finally convert the remainder of the object model to plain C# text. </summary>
        public static void ConvertCode(string inputCode, bool includeComments, string additionalHeaderSourceCode,
          string additionalImplementationSourceCode, bool separateHeaderAndImplementationFiles,
          out string csharpHeaderFileCode, out string csharpImplementationFileCode)
        {
            // Set before the work starts and always cleared in finally, so the GUI guard is
            // released even after an exception.
            App.IsConverting = true;

            try
            {
                // options imported or reset since the last conversion take effect here
                TypeMappings.RefreshOptionalMappings();
                TypeMappings.RefreshAnyMappings();

                var args = new Args(inputCode, includeComments, additionalHeaderSourceCode, additionalImplementationSourceCode,
                  separateHeaderAndImplementationFiles);

                // this is complicated to solve a minor problem caused by the Windows Forms Application not letting any code run on the main thread while busy:
                if (App.Debugging)
                    bw_DoWork(null, new DoWorkEventArgs(args));
                else
                {
                    bw.RunWorkerAsync(args);
                    // Pumping messages keeps the window responsive but lets UI events run inside
                    // this call before it returns.
                    while (bw.IsBusy)
                        Application.DoEvents();
                    if (args.Error != null)
                        ExceptionDispatchInfo.Capture(args.Error).Throw();
                }

                // Results are read only after the worker finishes, so no lock is needed around
                // Args.
                csharpHeaderFileCode = args.ResultCode;
                csharpImplementationFileCode = args.ResultImplementationFileCode;
            }
            finally
            {
                App.IsConverting = false;
            }
        }

        /// <summary>
        /// Stores code to be transferred into and out of the BackgroundWorker. </summary>
        private class Args
        {
            public string InputCode { get; private set; }
            public bool SeparateHeaderAndImplementationFiles { get; private set; }
            public bool IncludeComments { get; private set; }
            public string AdditionalHeaderSourceCode { get; private set; }
            public string AdditionalImplementationSourceCode { get; private set; }

            public string ResultCode { get; private set; } = "";
            public string ResultImplementationFileCode { get; private set; } = "";
            public Exception Error { get; set; }

            public Args(string inputCode, bool includeComments, string additionalHeaderSourceCode, string additionalImplementationSourceCode,
                bool separateHeaderAndImplementationFiles)
            {
                this.InputCode = inputCode;
                this.SeparateHeaderAndImplementationFiles = separateHeaderAndImplementationFiles;
                this.IncludeComments = includeComments;
                this.AdditionalHeaderSourceCode = additionalHeaderSourceCode;
                this.AdditionalImplementationSourceCode = additionalImplementationSourceCode;
            }

            public void SetResult(string csharpHeaderFileCode)
            {
                ResultCode = csharpHeaderFileCode;
            }

            public void SetResultImplementationFile(string csharpImplementationFileCode)
            {
                ResultImplementationFileCode = csharpImplementationFileCode;
            }
        }

        #endregion
    }
}
