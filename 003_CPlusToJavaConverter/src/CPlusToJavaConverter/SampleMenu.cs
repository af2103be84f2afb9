/*
 * Builds the sample menu entries and runs a chosen sample through the converter.
 * AddSampleMenuItems registers each entry with a label and the name of a Sample enum member.
 * LoadSample later receives such a name, fetches the C++ source from Samples, converts it, and can
 * hand both source and output on to _g3703.
 */
using System.Collections.Generic;

namespace CPlusToJavaConverter
{
    internal static class SampleMenu
    {
        public static void LoadSample(bool displayResult, string sampleName)
        {
            // Returns before fetching or converting anything while App._g74 is set.
            if (App._g74)
                return;

            // Only the source is used and the target out value is discarded. An unrecognised name
            // yields an empty source, and that empty source is still converted.
            Samples.GetSourceAndTarget(sampleName, out var source, out _);

            Copyright_LorriVik_g171.Copyright_LorriVik_g86();

            // App._g4 stays true only for the length of the conversion; the finally block clears
            // it even if the conversion throws.
            App._g4 = true;
            try
            {
                string conversionOutput = _g4108.Copyright_LorriVik_g4116(source, true, "", "");

                // The source is assigned to _g3703 before _g1825 receives the converted text.
                if (displayResult)
                {
                    Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1876 = source;
                    Copyright_LorriVik_g3686._g3703._g1825(conversionOutput);
                }
            }
            finally
            {
                App._g4 = false;
            }
        }

        public static void AddSampleMenuItems()
        {
            // The second argument is the enum member name that LoadSample later parses; the first
            // is only the label.
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("Arrays", Sample.Arrays.ToString());
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("Collections", Sample.Collections.ToString());
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("Default Parameter Values", Sample.DefaultParameterValues.ToString());
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("Defines", Sample.DefinesSample.ToString());
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("Function Pointers", Sample.FunctionPointers.ToString());
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("Indexers", Sample.Indexers.ToString());
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("Inheritance", Sample.Inheritance.ToString());
            // Three method-related samples are grouped under one Methods entry, with each label
            // mapped to its enum member name.
            Copyright_LorriVik_g3686._g3703._g1803("Methods", new Dictionary<string, string>() { { "Abstract Methods", Sample.AbstractMethods.ToString() }, { "Constructors && Destructors", Sample.ConstructorsAndDestructors.ToString() }, { "Variable Number of Parameters", Sample.VariableParams.ToString() } });
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("Modern C++", Sample.ModernCPlus.ToString());
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("Operators", Sample.Operators.ToString());
            Copyright_LorriVik_g3686._g3703.Copyright_LorriVik_g1801("TypeDef", Sample.TypeDefSamples.ToString());
        }
    }
}
