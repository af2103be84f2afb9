/*
 * Runs a code conversion either inline or on a background worker, and offers built-in samples that
 * feed into it. ConvertSample fetches a sample's source, calls CodeConversion.Convert, and joins
 * the header and body text for display. AddSampleMenus registers each sample under a label, with
 * some grouped under a heading. Convert sets App._g74 for the whole run, so ConvertSample returns
 * at once if a run is already in progress. DoConvert runs a fixed sequence of passes and checks
 * App._g79 after most of them; an early return leaves the outputs as empty strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace VBToCPlusConverter
{
    static class SampleConversion
    {
        /// <summary>
        /// Does nothing while App._g74 is set by Convert, so a sample cannot start a second run.
        /// App._g4 is raised for the run and cleared in finally even when Convert throws.
        /// </summary>
        public static void ConvertSample(bool showResult, string sampleName)
        {
            if (App._g74)
            {
                return;
            }

            Samples.GetSource(sampleName, out string source, _g1144._g1149);
            _g849.Copyright_LorriVik_g86();

            App._g4 = true;
            try
            {
                // The split flag is the inverse of _g1144._g1149, so when that flag is set only
                // the header is filled and the body stays empty.
                CodeConversion.Convert(source, true, "", "", !_g1144._g1149, out string header, out string body);
                // When _g1144._g1149 is set or the body is blank, only the header is shown.
                // Otherwise both parts get labels, so a header "A" and a body "B" become the .h
                // banner, A, a blank line, the .cpp banner, then B.
                string text = _g1144._g1149 || body.Trim().Length == 0 ? header : "//.h file code:\r\n\r\n" + header + "\r\n\r\n//.cpp file code:\r\n\r\n" + body;

                if (showResult)
                {
                    // Stores the sample source on the shared object first, then passes the joined
                    // result to it.
                    Copyright_LorriVik_g3441._g3458._g2079 = source;
                    Copyright_LorriVik_g3441._g3458._g2028(text);
                }
            }
            finally
            {
                App._g4 = false;
            }
        }

        /// <summary>
        /// Each entry pairs a label with the sample's string form, and a dictionary gives several
        /// labelled entries under one heading. ArrayReDim and ConditionalCompilation each appear
        /// under two headings.
        /// </summary>
        public static void AddSampleMenus()
        {
            Copyright_LorriVik_g3441._g3458.Copyright_LorriVik_g2006("Arrays", new Dictionary<string, string>() {
            { "Array Basic", Sample.ArrayBasic.ToString() },
            { "Array Bounds", Sample.ArrayBoundQueries.ToString() },
            { "Array ReDim", Sample.ArrayReDim.ToString() } });
            Copyright_LorriVik_g3441._g3458._g2004("Assignment vs Equality", Sample.AssignmentVsEquality.ToString());
            Copyright_LorriVik_g3441._g3458._g2004("Multi-Statement Lines", Sample.MultiStatementLines.ToString());
            Copyright_LorriVik_g3441._g3458._g2004("Collections", Sample.Collections.ToString());
            Copyright_LorriVik_g3441._g3458.Copyright_LorriVik_g2006("Conditional Statements", new Dictionary<string, string>() {
            { "Conditional Compilation", Sample.ConditionalCompilation.ToString() }, { "If/Else", Sample.IfElse.ToString() },
            { "IIf", Sample.IIf.ToString() },
            { "Select Case", Sample.SelectCaseSample.ToString() } });
            Copyright_LorriVik_g3441._g3458._g2004("Garbage Input", Sample.GarbageInput.ToString());
            Copyright_LorriVik_g3441._g3458._g2004("Generic Classes", Sample.GenericClasses.ToString());
            Copyright_LorriVik_g3441._g3458._g2004("Generic Methods", Sample.GenericMethods.ToString());
            Copyright_LorriVik_g3441._g3458._g2004("Inheritance", Sample.InheritanceKeywords.ToString());
            Copyright_LorriVik_g3441._g3458._g2004("Interfaces", Sample.Interfaces.ToString());
            Copyright_LorriVik_g3441._g3458._g2004("Locking", Sample.Locking.ToString());
            Copyright_LorriVik_g3441._g3458._g2004("Logical Expressions", Sample.LogicalExpressions.ToString());
            Copyright_LorriVik_g3441._g3458.Copyright_LorriVik_g2006("Loops", new Dictionary<string, string>() { { "For Loops", Sample.ForLoops.ToString() }, { "While Loops", Sample.WhileLoops.ToString() } });
            Copyright_LorriVik_g3441._g3458.Copyright_LorriVik_g2006("Methods", new Dictionary<string, string>() {
            { "Function Return Statements", Sample.FunctionReturnStatements.ToString() },
            { "Optional Parameter Methods", Sample.OptionalParameters.ToString() },
            { "Parameterized Properties", Sample.ParameterizedPropertiesSample.ToString() },
            { "Properties", Sample.Properties.ToString() } });
            Copyright_LorriVik_g3441._g3458.Copyright_LorriVik_g2006("Misc", new Dictionary<string, string>() {
            { "Attributes", Sample.AttributesSample.ToString() }, { "Conditional Compilation", Sample.ConditionalCompilation.ToString() },
            { "Enums", Sample.Enums.ToString() },
            { "Events && Delegates", Sample.EventsAndDelegates.ToString() },
            { "String Literals", Sample.StringLiterals.ToString() },
            { "Try-Catch-Finally", Sample.TryCatchFinally.ToString() },
            { "Type Casting", Sample.TypeCasting.ToString() },
            { "Unmanaged DLL Access", Sample.UnmanagedDLLAccess.ToString() } });
            Copyright_LorriVik_g3441._g3458._g2004("Operator Overloading", Sample.OperatorOverloading.ToString());
            Copyright_LorriVik_g3441._g3458.Copyright_LorriVik_g2006("Unique VB Features", new Dictionary<string, string>() {
            { "Array ReDim", Sample.ArrayReDim.ToString() },
            { "Line Continuations", Sample.LineContinuations.ToString() },
            { "Modules", Sample.ModulePrefixing.ToString() },
            { "Named Arguments", Sample.NamedArguments.ToString() },
            { "String Functions", Sample.StringFunctions.ToString() } });
            Copyright_LorriVik_g3441._g3458.Copyright_LorriVik_g2006("Variable Declarations", new Dictionary<string, string>() { { "Local Declarations", Sample.LocalDeclarations.ToString() }, { "Class-level Declarations", Sample.ClassLevelDeclarations.ToString() } });
        }
    }

    class CodeConversion
    {
        /// <summary>
        /// A single worker is created once by the static constructor. Convert loops on IsBusy
        /// before returning, so a run through Convert finishes before it hands back results.
        /// </summary>
        private static readonly BackgroundWorker worker;
        /// <summary>
        /// Convert clears this before each background run and rethrows it afterward if the
        /// completed handler stored an error.
        /// </summary>
        private static Exception workerError;

        static CodeConversion()
        {
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += DoConvert;
            // Records any exception thrown inside DoConvert so Convert can rethrow it on the
            // calling thread.
            worker.RunWorkerCompleted += (s, e) => workerError = e.Error;
        }

        /// <summary>
        /// Runs either on the worker thread or inline. Results travel back through the same
        /// ConvertArgs object via SetHeaderCode and SetBodyCode, not through e.Result.
        /// </summary>
        private static void DoConvert(object sender, DoWorkEventArgs e)
        {
            var arguments = e.Argument as ConvertArgs;

            App.Copyright_LorriVik_g1 = App._g8;
            string text;
            int upgradeIssueCount;
            text = _g4078._g4099(arguments.SourceCode, out upgradeIssueCount, true, arguments.Flag, arguments.FirstSetting);
            App.Copyright_LorriVik_g1 = App._g9;

            if (App._g79)
            {
                return;
            }

            // If the first pass returns empty text, every later pass is skipped and both results
            // stay empty.
            if (text.Length > 0)
            {
                // Computed once and passed to every later pass.
                bool isTestMode = _g4378._g4462(text);

                // The four _g4479 passes run in a fixed order over the same text, each with a
                // different _g4375 category. App._g79 is checked between them, so a stop request
                // ends the run before any output is set.
                _g4378._g4479(text, _g4375.TypesIndexersStaticsAndAssemblyBaseClassMembers, isTestMode, arguments.FirstSetting, arguments.SecondSetting);

                if (App._g79)
                {
                    return;
                }

                _g4378._g4479(text, _g4375.BaseClasses, isTestMode, arguments.FirstSetting, arguments.SecondSetting);

                if (App._g79)
                {
                    return;
                }

                _g4378._g4479(text, _g4375.Members, isTestMode, arguments.FirstSetting, arguments.SecondSetting);

                if (App._g79)
                {
                    return;
                }

                _g4378._g4479(text, _g4375.UserBaseClassMembers, isTestMode, arguments.FirstSetting, arguments.SecondSetting);

                if (App._g79)
                {
                    return;
                }

                // Splits the work into header and body text. Only the header goes on to the next
                // steps; the body is converted later, and only when output is split.
                _g4817._g4854(text, false, false, null, isTestMode, arguments.SplitOutput, out string headerText, out string bodyText, arguments.FirstSetting, arguments.SecondSetting);
                text = headerText;

                if (App._g79)
                {
                    return;
                }

                // Leading line breaks and trailing whitespace are trimmed from the converted
                // header.
                string convertedCode = _g4817._g4855(text, false, arguments.FirstSetting, arguments.Flag).TrimStart('\r', '\n').TrimEnd();
                if (App._g79)
                {
                    return;
                }

                // Changed in place through ref before it is stored as the header result.
                _g4762._g4779(ref convertedCode);

                arguments.SetHeaderCode(convertedCode);
                if (arguments.SplitOutput)
                {
                    // The body goes through the same _g4855 call as the header, but with true as
                    // its second argument, and is trimmed the same way.
                    arguments.SetBodyCode(_g4817._g4855(bodyText, true, arguments.FirstSetting, arguments.Flag).TrimStart('\r', '\n').TrimEnd());
                }
            }
        }

        /// <summary>
        /// Sets App._g74 for the whole call and clears it in finally, even when the conversion
        /// throws.
        /// </summary>
        public static void Convert(string sourceCode, bool flag, string firstSetting, string secondSetting, bool splitOutput, out string headerCode, out string bodyCode)
        {
            App._g74 = true;
            _g1264.Copyright_LorriVik_g1281(sourceCode);
            _g4583._g4584._g142._g257();

            try
            {
                ConvertArgs args = new ConvertArgs(sourceCode, flag, firstSetting, secondSetting, splitOutput);

                // When _g3460 is set, the conversion runs synchronously on this thread; otherwise
                // it runs on the worker.
                if (Copyright_LorriVik_g3441._g3460)
                {
                    DoConvert(null, new DoWorkEventArgs(args));
                }
                else
                {
                    workerError = null;
                    worker.RunWorkerAsync(args);
                    // Pumps window messages while waiting, so UI handlers can run during the
                    // conversion; ConvertSample's App._g74 check turns away sample runs started in
                    // that time.
                    while (worker.IsBusy)
                    {
                        Application.DoEvents();
                    }
                    if (workerError != null)
                    {
                        // ExceptionDispatchInfo rethrows the worker's exception with its original
                        // stack trace kept.
                        ExceptionDispatchInfo.Capture(workerError).Throw();
                    }
                }

                // If DoConvert returned early, these are the empty-string defaults from
                // ConvertArgs.
                headerCode = args.HeaderCode;
                bodyCode = args.BodyCode;
            }
            finally
            {
                App._g74 = false;
            }
        }

        /// <summary>
        /// Carries the inputs into DoConvert and its outputs back out. The outputs start as empty
        /// strings, so an early return hands the caller empty text.
        /// </summary>
        private class ConvertArgs
        {
            public string SourceCode { get; private set; }
            public bool Flag { get; private set; }
            public string FirstSetting { get; private set; }
            public string SecondSetting { get; private set; }
            public bool SplitOutput { get; private set; }
            public string HeaderCode { get; private set; } = "";
            public string BodyCode { get; private set; } = "";

            public ConvertArgs(string sourceCode, bool flag, string firstSetting, string secondSetting, bool splitOutput)
            {
                SourceCode = sourceCode;
                Flag = flag;
                FirstSetting = firstSetting;
                SecondSetting = secondSetting;
                SplitOutput = splitOutput;
            }

            public void SetHeaderCode(string code)
            {
                HeaderCode = code;
            }

            public void SetBodyCode(string code)
            {
                BodyCode = code;
            }
        }
    }
}
