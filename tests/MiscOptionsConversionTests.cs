using System;
using System.Linq;
using Xunit;

// Options of the Miscellaneous Options dialog and of an options file, set through the setters
// the dialog (or the import) uses, change the C++ that the conversion writes.
public class MiscOptionsConversionTests
{
    static string[] Converted(string code)
    {
        string[] result = PipelineTests.Convert(code, true);
        return PipelineTests.Lines(result[0]).Concat(PipelineTests.Lines(result[1])).ToArray();
    }

    // Java's digit separators are C++14's; switched off they are dropped. Comments and strings
    // keep theirs.
    [Fact]
    public void DigitSeparatorsAreConvertedOrRemoved()
    {
        const string code = "long big = 9_000_000_000L;\r\nint mask = 0xFF_FF;\r\ndouble d = 1_0.5__0; // 1_000\r\nString s = \"1_000\";";
        try
        {
            string[] lines = Converted(code);
            Assert.Contains("long long big = 9'000'000'000LL;", lines);
            Assert.Contains("int mask = 0xFF'FF;", lines);
            Assert.Contains("double d = 1'0.5'0; // 1_000", lines);
            Assert.Contains("std::wstring s = L\"1_000\";", lines);

            Options.CppOptions.ConvertDigitSeparators = false;
            lines = Converted(code);
            Assert.Contains("long long big = 9000000000LL;", lines);
            Assert.Contains("int mask = 0xFFFF;", lines);
            Assert.Contains("double d = 10.50; // 1_000", lines);
        }
        finally
        {
            Options.CppOptions.ConvertDigitSeparators = true;
        }
    }
}
