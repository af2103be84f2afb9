/*
 * Records, in process-wide static lists, the parameter counts for which generic Java action and
 * function interfaces are needed, then generates the Java source of one interface per recorded
 * count. ActionFunc and FunctionFunc each store a count once, in first-seen order. NeededFiles
 * reads both lists and builds each file from App.HelperClassPackageName and
 * Options.Instance.UseFunctionalInterfaces. Clear empties both lists so a later conversion starts
 * with no counts. The two name methods produce the same interface names that NeededFiles declares,
 * so references and declarations agree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace CPlusToJavaConverter
{
    /// <summary>
    /// Collects the Java functional interfaces needed by the converted code.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
    internal static class HelperClass
    {
        /// <summary>
        /// Records that an action interface with the given number of parameters is needed.
        /// </summary>
        /// <param name="paramCount"> The number of parameters the method takes. </param>
        public static void ActionFunc(int paramCount)
        {
            // The Contains check keeps each count once, so a count requested many times still
            // yields a single interface.
            if (!actionParams.Contains(paramCount))
                actionParams.Add(paramCount);
        }

        /// <summary>
        /// Records that a function interface with the given number of type parameters is needed.
        /// </summary>
        /// <param name="paramCount"> The number of parameters the method takes. </param>
        public static void FunctionFunc(int paramCount)
        {
            if (!funcParams.Contains(paramCount))
                funcParams.Add(paramCount);
        }

        /// <summary>
        /// Without this, interfaces recorded during an earlier conversion would still appear in
        /// NeededFiles, because the lists are static.
        /// </summary>
        public static void Clear()
        {
            actionParams.Clear();
            funcParams.Clear();
        }

        /// <summary>
        /// Insertion order is the order in which NeededFiles emits the files. The lists persist
        /// across calls until Clear.
        /// </summary>
        private static readonly List<int> actionParams = new List<int>();
        private static readonly List<int> funcParams = new List<int>();

        /// <summary>
        /// Example: 2 gives Action2Param and 0 gives Action0Param.
        /// </summary>
        public static string GetActionParamClassName(int paramCount)
        {
            return "Action" + paramCount + "Param";
        }

        /// <summary>
        /// The count includes the result type, so the name uses one less. For example, 3 (two
        /// arguments plus the result) gives Func2Param and 1 gives Func0Param; 0 or a negative
        /// count gives plain Func.
        /// </summary>
        public static string GetFuncParamClassName(int paramCount)
        {
            if (paramCount > 0)
                return "Func" + (paramCount - 1) + "Param";
            else
                return "Func";
        }

        /// <summary>
        /// Gets the Java source of each functional interface needed.
        /// </summary>
        public static List<string> NeededFiles
        {
            get
            {
                // Every generated file uses CRLF line breaks, whatever the platform.
                string packageLine = "package " + App.HelperClassPackageName + ";\r\n";
                List<string> files = new List<string>();
                foreach (int paramCount in actionParams)
                {
                    string classFile = packageLine;
                    if (Options.Instance.UseFunctionalInterfaces)
                        classFile += "\r\n@FunctionalInterface";
                    classFile += "\r\npublic interface " + GetActionParamClassName(paramCount);
                    // A zero count produces a non-generic interface whose invoke takes no
                    // parameters.
                    if (paramCount > 0)
                    {
                        classFile += "<";
                        // A single parameter is named T and t rather than being numbered. From two
                        // on the parameters are numbered; for example, 2 gives <T1, T2> and
                        // invoke(T1 t1, T2 t2).
                        if (paramCount == 1)
                            classFile += "T";
                        else
                        {
                            for (int i = 1; i <= paramCount; i++)
                            {
                                if (i > 1)
                                    classFile += ", ";
                                classFile += "T" + i;
                            }
                        }
                        classFile += ">";
                    }
                    classFile += "\r\n{";
                    classFile += "\r\n\tvoid invoke(";
                    if (paramCount == 1)
                        classFile += "T t";
                    else
                    {
                        for (int i = 1; i <= paramCount; i++)
                        {
                            if (i > 1)
                                classFile += ", ";
                            classFile += "T" + i + " t" + i;
                        }
                    }
                    classFile += ");";
                    classFile += "\r\n}";
                    files.Add(classFile);
                }
                foreach (int paramCount in funcParams)
                {
                    string classFile = packageLine;
                    if (Options.Instance.UseFunctionalInterfaces)
                        classFile += "\r\n@FunctionalInterface";
                    // Every function interface is generic, because its last type parameter is
                    // TResult.
                    classFile += "\r\npublic interface " + GetFuncParamClassName(paramCount) + "<";
                    // Example: count 3 gives Func2Param<T1, T2, TResult> with TResult invoke(T1
                    // t1, T2 t2). Count 2 gives Func1Param<T, TResult> with invoke(T t). Count 1
                    // gives Func0Param<TResult>.
                    if (paramCount == 1)
                        classFile += "TResult";
                    else if (paramCount == 2)
                        classFile += "T, TResult";
                    else
                    {
                        for (int i = 1; i <= paramCount; i++)
                        {
                            if (i > 1)
                                classFile += ", ";
                            if (i < paramCount)
                                classFile += "T" + i;
                            else
                                classFile += "TResult";
                        }
                    }
                    classFile += ">";
                    classFile += "\r\n{";
                    classFile += "\r\n\tTResult invoke(";
                    // Count 1 adds nothing here, so invoke takes no arguments.
                    if (paramCount == 2)
                        classFile += "T t";
                    else if (paramCount > 2)
                    {
                        for (int i = 1; i < paramCount; i++)
                        {
                            if (i > 1)
                                classFile += ", ";
                            classFile += "T" + i + " t" + i;
                        }
                    }
                    classFile += ");";
                    classFile += "\r\n}";
                    files.Add(classFile);
                }
                return files;
            }
        }
    }
}
