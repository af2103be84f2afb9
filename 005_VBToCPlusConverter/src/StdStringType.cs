/// <summary>
/// Four C++ standard string types: std::string, std::wstring, std::u16string and std::u32string.
/// </summary>
public enum StdStringType
{
    StdString,
    StdWString,
    StdU16String,
    StdU32String,
}
