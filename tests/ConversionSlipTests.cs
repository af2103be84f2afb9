using System.Linq;
using Xunit;

// Common Java that converted to wrong or broken C++ (issue 14), through the program's conversion.
public class ConversionSlipTests
{
    // The .cpp part includes its own header, named after the file's public type, before the library headers.
    [Fact]
    public void ImplementationIncludesItsOwnHeaderFirst()
    {
        string implementation = PipelineTests.Convert("public class Account\r\n{\r\n\tprivate double balance;\r\n\tpublic void deposit(double amount)\r\n\t{\r\n\t\tSystem.out.println(\"n=\" + balance);\r\n\t}\r\n}", true)[1];
        Assert.StartsWith("#include \"Account.h\"\r\n#include <string>\r\n", implementation);
    }
}
