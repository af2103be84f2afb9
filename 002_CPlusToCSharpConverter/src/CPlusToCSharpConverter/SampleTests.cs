/*
 * Runs the converter's built-in C++ samples for the unit-test window. LoadSamples registers each
 * sample with the form, some grouped under Methods. RunSample looks up a sample's source by its
 * Sample enum name, converts it, and can show the source and result in the form.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CPlusToCSharpConverter
{
    internal static class SampleTests
    {
        public static void RunSample(bool showResult, string sampleName)
        {
		    // Sample runs are skipped entirely while samples are disabled.
		    if (App.SamplesDisabled) {
			    return;
		    }
		
            // An unrecognised sample name leaves source empty, and that empty text is still passed
            // to the converter.
            Samples.GetSourceAndTarget(sampleName, out var source, out var target);
            TestComments.ClearCommentPositions();
            // The flag marks the conversion as a sample run for as long as ConvertCode runs. The
            // finally block clears it even if conversion throws, so later conversions are not seen
            // as sample runs.
            App.IsConvertingSample = true;
            try {
                var result = CodeConverter.ConvertCode(source, true, "", "");
                if (showResult) {
                    UnitTestForm.Instance.SourceCode = source;
                    UnitTestForm.Instance.ShowResult(result);
                }
            }
            finally {
                App.IsConvertingSample = false;
            }
        }

        public static void LoadSamples()
        {
            UnitTestForm.Instance.AddSample("Arrays", Sample.Arrays.ToString());
            UnitTestForm.Instance.AddSample("Collections", Sample.Collections.ToString());
            UnitTestForm.Instance.AddSample("Default Parameter Values", Sample.DefaultParameterValues.ToString());
            UnitTestForm.Instance.AddSample("Defines", Sample.DefinesSample.ToString());
            UnitTestForm.Instance.AddSample("Indexers", Sample.Indexers.ToString());
            UnitTestForm.Instance.AddSample("Inheritance", Sample.Inheritance.ToString());
            // Entries under Methods appear as one group. Each value is a Sample enum name, the
            // form that GetSourceAndTarget parses back.
            UnitTestForm.Instance.AddSampleGroup("Methods", new Dictionary<string, string> {
                { "Abstract Methods", Sample.AbstractMethods.ToString() },
                { "Constructors && Destructors", Sample.ConstructorsAndDestructors.ToString() },
                { "Declspec Properties", Sample.DeclspecProperties.ToString() },
                { "Variable Number of Parameters", Sample.VariableParams.ToString() }
            });
            UnitTestForm.Instance.AddSample("Modern C++", Sample.ModernCPlus.ToString());
            UnitTestForm.Instance.AddSample("Operators", Sample.Operators.ToString());
            UnitTestForm.Instance.AddSample("TypeDef", Sample.TypeDefSamples.ToString());
        }
    }
}
