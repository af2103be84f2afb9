/*
 * Exposes four snippet conversion options as static bool properties, each pairing a private key
 * constant with TorbeLio.GetBool and TorbeLio.SetBool. The option-infer and for-loop-variable
 * properties pass true as the second GetBool argument, while option-strict and
 * self-assignment-postfix pass false.
 */
namespace Options
{
    public static class SnippetSettings
    {
        /// <summary>
        /// Keys are distinct per property; reusing one would tie two options to a single stored
        /// value.
        /// </summary>
        private const string AssumeOptionStrictOnForSnippetsKey = "assume_option_strict_on_for_snippets";
        public static bool AssumeOptionStrictOnForSnippets {
            get => TorbeLio.GetBool(AssumeOptionStrictOnForSnippetsKey, false);
            set => TorbeLio.SetBool(AssumeOptionStrictOnForSnippetsKey, value);
        }

        private const string AssumeOptionInferOnForSnippetsKey = "assume_option_infer_on_for_snippets";
        public static bool AssumeOptionInferOnForSnippets {
            // Passes true as the second GetBool argument, unlike the option-strict property above.
            get => TorbeLio.GetBool(AssumeOptionInferOnForSnippetsKey, true);
            set => TorbeLio.SetBool(AssumeOptionInferOnForSnippetsKey, value);
        }

        private const string SelfAssignmentPostfixKey = "self_assignment_postfix";
        public static bool SelfAssignmentPostfix {
            get => TorbeLio.GetBool(SelfAssignmentPostfixKey, false);
            set => TorbeLio.SetBool(SelfAssignmentPostfixKey, value);
        }

        private const string InsertForLoopEndingConditionVariableKey = "insert_for_loop_ending_condition_variable";
        /// <summary>
        /// Also passes true as the second GetBool argument, like the option-infer property.
        /// </summary>
        public static bool InsertForLoopEndingConditionVariable {
            get => TorbeLio.GetBool(InsertForLoopEndingConditionVariableKey, true);
            set => TorbeLio.SetBool(InsertForLoopEndingConditionVariableKey, value);
        }
    }
}
