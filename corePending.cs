// Pending (core): names owned by other areas that the converter pieces need before those areas
// land. Each reads the same setting as the owner's file does.
namespace Options
{
    internal static class CppOptions
    {
        public static bool ConvertArraysToVectors { get { return TorbeLio.GetBool("convert_arrays_to_vectors", true); } }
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

internal static partial class App
{
    public const string LineCommentMarker = "//";
}
