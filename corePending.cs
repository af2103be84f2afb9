// Pending (core): names owned by other areas that the converter pieces need before those areas
// land. Each reads the same setting as the owner's file does.
namespace Options
{
    internal static class CppOptions
    {
        public static bool ConvertArraysToVectors { get { return TorbeLio.GetBool("convert_arrays_to_vectors", true); } }
        public static bool ConvertObjectToStdAny { get { return TorbeLio.GetBool("convert_object_to_std.any", true); } }
        public static bool PointerCharsAfterType { get { return TorbeLio.GetBool("pointer_chars_after_type", false); } }
    }

    internal static class JavaToCPlusOptions
    {
        public static bool FunctionalInterfacesToFunctionPointers { get { return TorbeLio.Load("functional_interfaces_to_function_pointers", true); } }
    }

    internal static class Java_PackageTranslations
    {
        public static string DeleteCodeTag { get { return TorbeLio.Load("delete_code_tag", ""); } }
        public static string CommentCodeTag { get { return TorbeLio.Load("comment_code_tag", ""); } }
        public static string ConvertAndUncommentCodeInComments { get { return TorbeLio.Load("convert_and_uncomment_code_in_comments", ""); } }
        public static string UncommentCodeInCommentsWithoutConversion { get { return TorbeLio.Load("uncomment_code_in_comments_without_conversion", ""); } }
    }
}

// Pending (pipeline): the block converter that lambda bodies are passed back through. Until the
// pipeline's BlockConversion lands, a body comes back as it went in.
internal static class BlockConversion
{
    internal class TempConversionData
    {
        public bool IsLambdaBody;
        public bool insideLambdaExpressionConversion;
        public System.Collections.Generic.List<string> HoldLambdaToken = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.List<string> TangibleConvertedMethodTokens = new System.Collections.Generic.List<string>();
        public System.Collections.Generic.Dictionary<string, string> BlockCommentConversions = new System.Collections.Generic.Dictionary<string, string>();
        public System.Collections.Generic.Dictionary<string, string> LineCommentConversions = new System.Collections.Generic.Dictionary<string, string>();
    }

    public static void convertBlock(string code, bool isNested, bool forFinalOutput, TempConversionData parentPass, bool inMethodBody, bool headerEnabled, out string codeOutput, out string headerOutput, string filePath, string headerName)
    {
        codeOutput = code;
        headerOutput = "";
    }
}

// Pending (pipeline): the block converter's shared state, cleared before a lambda body is
// converted on its own.
internal static class ConversionState
{
    public static void reset()
    {
    }
}
