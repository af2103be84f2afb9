using System;
using System.Linq;
using Xunit;

// Options > Miscellaneous Options, each set through the setter its dialog uses, change the C++
// that the conversion writes.
public class MiscOptionConversionTests
{
    public MiscOptionConversionTests()
    {
        Options.CppOptions.StringConversion = CPlusStringType.StdWString;
    }

    const string NestedCode = @"import java.util.*;
public class Table
{
	private Map<String, List<Integer>> rows = new HashMap<String, List<Integer>>();
	public int shift(int x)
	{
		List<List<Map<String, Integer>>> deep = new ArrayList<List<Map<String, Integer>>>();
		return x >> 2;
	}
}";

    [Fact]
    public void UsingNamespaceStdAndSpacedTemplateClosers()
    {
        string[] plain = PipelineTests.Convert(NestedCode, true);
        Assert.Contains("std::unordered_map<std::wstring, std::vector<int>> rows;", PipelineTests.Lines(plain[0]));
        Assert.DoesNotContain("using namespace std;", plain[1]);

        Options.CppOptions.AddUsingNamespaceStd = true;
        Options.CppOptions.UseSpacesInNestedGenericLists = true;
        try
        {
            string[] result = PipelineTests.Convert(NestedCode, true);
            string[] header = PipelineTests.Lines(result[0]);
            string[] implementation = PipelineTests.Lines(result[1]);
            Assert.Contains("std::unordered_map<std::wstring, std::vector<int> > rows;", header);
            Assert.Contains("std::vector<std::vector<std::unordered_map<std::wstring, int> > > deep;", implementation);
            Assert.Contains("return x >> 2;", implementation);
            // after the includes, in the implementation file only
            int usingLine = Array.IndexOf(implementation, "using namespace std;");
            Assert.StartsWith("#include", implementation[usingLine - 2]);
            Assert.DoesNotContain("using namespace std;", result[0]);
        }
        finally
        {
            Options.CppOptions.AddUsingNamespaceStd = false;
            Options.CppOptions.UseSpacesInNestedGenericLists = false;
        }
    }
}
