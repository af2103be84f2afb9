/*
 * Exposes user settings as static properties that read and write through Globals by string key.
 * Each getter passes Globals a key and a default value, and each setter stores the new value under
 * the same key. Boolean options use GetBool and SetBool. The assembly source option converts
 * between stored text and DotNetFrameworkOrCore through a name map.
 */
using System.Collections.Generic;

namespace Options
{
    public static class BypassAssemblyResolutionDialogs
    {
        /// <summary>
        /// Globals is addressed by this text, so changing it makes the property read and write a
        /// different entry; the option defaults to false.
        /// </summary>
        private const string BypassAssemblyResolutionDialogsKey = "bypass_assembly_resolution_dialogs";

        public static bool BypassAssemblyResolutionDialogsOption
        {
            get
            {
                return Globals.GetBool(BypassAssemblyResolutionDialogsKey, false);
            }
            set
            {
                Globals.SetBool(BypassAssemblyResolutionDialogsKey, value);
            }
        }

        private const string AssemblySourceKey = "assembly_source_for_snippet_and_folder_conversion";

        /// <summary>
        /// Keys match the ToString names of the two members, and the getter passes its default as
        /// that same name text, so the default uses the same form as the map's keys.
        /// </summary>
        private static readonly Dictionary<string, DotNetFrameworkOrCore> DotNetFrameworkOrCoreMap = new Dictionary<string, DotNetFrameworkOrCore>
        {
            {"DotNetFramework", DotNetFrameworkOrCore.DotNetFramework},
            {"DotNetCore", DotNetFrameworkOrCore.DotNetCore}
        };

        public static DotNetFrameworkOrCore AssemblySourceOption
        {
            get
            {
                // The default is DotNetFramework, passed as its name string rather than as the
                // enum value.
                return Globals.GetEnum(AssemblySourceKey, DotNetFrameworkOrCore.DotNetFramework.ToString(), DotNetFrameworkOrCoreMap);
            }
            set
            {
                Globals.SetEnum(AssemblySourceKey, value);
            }
        }
    }

    public static class AssumeMacrosOn
    {
        private const string AssumeOptionStrictOnForSnippetsKey = "assume_option_strict_on_for_snippets";

        public static bool AssumeOptionStrictOnForSnippetsOption
        {
            get
            {
                return Globals.GetBool(AssumeOptionStrictOnForSnippetsKey, false);
            }
            set
            {
                Globals.SetBool(AssumeOptionStrictOnForSnippetsKey, value);
            }
        }

        private const string AssumeOptionInferOnForSnippetsKey = "assume_option_infer_on_for_snippets";

        public static bool AssumeOptionInferOnForSnippetsOption
        {
            get
            {
                // Unlike the Option Strict setting, this one defaults to true.
                return Globals.GetBool(AssumeOptionInferOnForSnippetsKey, true);
            }
            set
            {
                Globals.SetBool(AssumeOptionInferOnForSnippetsKey, value);
            }
        }

        private const string SelfAssignmentPostfixKey = "self_assignment_postfix";

        public static bool SelfAssignmentPostfixOption
        {
            get
            {
                return Globals.GetBool(SelfAssignmentPostfixKey, false);
            }
            set
            {
                Globals.SetBool(SelfAssignmentPostfixKey, value);
            }
        }

        private const string InsertForLoopEndingConditionVariableKey = "insert_for_loop_ending_condition_variable";

        public static bool InsertForLoopEndingConditionVariableOption
        {
            get
            {
                // Defaults to true, like the Option Infer setting, while the self-assignment
                // postfix option defaults to false.
                return Globals.GetBool(InsertForLoopEndingConditionVariableKey, true);
            }
            set
            {
                Globals.SetBool(InsertForLoopEndingConditionVariableKey, value);
            }
        }
    }
}
