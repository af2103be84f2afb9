/// <summary>
/// Six code languages, with VBCode first at underlying value zero.
/// </summary>
public enum CodeLanguage
{
    VBCode,
    CPlusCode,
    JavaCode,
    CSharpCode,
    PythonCode,
    FooCode
}
