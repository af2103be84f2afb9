/// <summary>
/// Java keywords as the converter matches them in source text.
/// </summary>
internal static class Keywords
{
    public const string Abstract = "abstract";
    public const string Break = "break";
    public const string Default = "default";
    public const string Do = "do";
    public const string Else = "else";
    public const string Extends = "extends";
    public const string Final = "final";
    public const string Finally = "finally";
    public const string New = "new";
    public const string Null = "null";
    public const string Private = "private";
    public const string Protected = "protected";
    public const string Public = "public";
    public const string Return = "return";
    public const string Static = "static";
    public const string Synchronized = "synchronized";
    public const string This = "this";
    public const string Throw = "throw";
    public const string Try = "try";

    // C++ words a declaration carries once it is converted.
    public const string Operator = "operator";
    public const string Virtual = "virtual";

    // The one modifier Java allows on a local variable declaration.
    public const string LocalVariableModifier = Final;
}
