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
