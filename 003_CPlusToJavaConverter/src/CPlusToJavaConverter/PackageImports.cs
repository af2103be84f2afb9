using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CPlusToJavaConverter
{
    /// <summary>
    /// Removes package qualifiers made unnecessary by imports and builds the Java import lines needed.
    /// </summary>
    class PackageImports
    {
        /// <summary>
        /// Removes package qualifiers from the converted output and flags the packages whose imports are needed.
        /// </summary>
        /// <param name="convertedOutput"> The Java code to be processed. </param>
        public void ModifyUsingNamespaces(ref string convertedOutput)
        {
            // Qualifiers are stripped only when the output does not already start with an import.
            if (!CSharpCode.FollowsAt(convertedOutput, 0, "import ", true, true, true))
                foreach (CSharpUsings item in csharpUsings)
                    if (DeleteUnneededStd(ref convertedOutput, item.Header))
                        item.Flag();
        }

        /// <summary>
        /// Removes the package qualifier where it precedes a capitalized name that is not otherwise known.
        /// </summary>
        /// <param name="convertedOutput"> The Java code to be processed. </param>
        /// <param name="prefix"> The package whose qualifier is to be removed. </param>
        /// <returns> Whether any qualifier was removed. </returns>
        private bool DeleteUnneededStd(ref string convertedOutput, string prefix)
        {
            var appliedToOutput = false;
            var i = -1;
            // The search restarts at i + 1 after each match. A removal shortens the text at i, so
            // the next match is still found after that point.
            while ((i = CSharpCode.GetStringIndex(convertedOutput, prefix + ".", i + 1, true)) > -1)
            {
                if (App.STOP_PROCESSING_CURRENT_FILE)
                    return false;

                var nextPeriod = i + prefix.Length + 1;
                if (nextPeriod < convertedOutput.Length)
                {
                    // Only a capitalized name (a type) after the qualifier qualifies. Subpackages
                    // such as "java.util.function" keep their qualifier.
                    if (char.IsUpper(convertedOutput[nextPeriod]))
                    {
                        var start = i + (prefix + ".").Length;
                        var functionName = WordHelper.GetWord(convertedOutput, start);
                        // A name the converter already knows is kept qualified, so that removing
                        // the package does not make it clash with a user declaration.
                        if ( !KnownNames.Current.IsFunction(functionName, 0) && !KnownNames.Current.IsType(functionName) &&
                            !KnownNames.Current.IsEnum(functionName) && !KnownNames.Current.IsClass(functionName) && 
                            !KnownNames.Current.IsVariable(functionName) && !KnownNames.Current.IsMacro(functionName) )
                        {
                                convertedOutput = CSharpCode.ReplaceAt(convertedOutput, i, prefix.Length + 1, "");
                                appliedToOutput = true;
                        }
                    }
                }
            }
            return appliedToOutput;
        }

        /// <summary>
        /// Gets the import lines for the flagged packages that the output does not already import.
        /// </summary>
        /// <param name="output"> The output to process. </param>
        /// <returns> The import lines needed. </returns>
        public string GetUsingsString(StringBuilder output)
        {
            var javaUsingsToAdd = "";
            foreach (CSharpUsings u in csharpUsings)
            {
                if (u.Needed)
                {
                    var s = "import " + u.Header + ".*;";
                    // An import that is already present in the output is not added again.
                    if (CSharpCode.GetStringIndex(output.ToString(), s, 0, false, true) == -1)
                    {
                        if (javaUsingsToAdd.Length > 0)
                            javaUsingsToAdd += Environment.NewLine;
                        javaUsingsToAdd += s;
                    }
                }
            }

            return javaUsingsToAdd;
        }

        /// <summary>
        /// The Java packages whose qualifiers may be replaced by imports.
        /// </summary>
        private List<CSharpUsings> csharpUsings = new List<CSharpUsings>()
        {
            new CSharpUsings("java.util"),
            new CSharpUsings("java.io"),
            new CSharpUsings("java.nio.file"),
            new CSharpUsings("java.time"),
            new CSharpUsings("java.math")
        };

        /// <summary>
        /// Needed starts false and is only ever set by Flag; it is never reset within an instance.
        /// </summary>
        private class CSharpUsings
        {
            public string Header { get; private set; }
            public bool Needed { get; private set; }

            public CSharpUsings(string _header)
            {
                Header = _header;
            }

            public void Flag()
            {
                Needed = true;
            }
        }
    }
}
