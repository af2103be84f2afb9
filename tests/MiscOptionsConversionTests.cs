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

    // A field (or constant) named like a method of its class is renamed with the conflict
    // renaming tag, as a suffix or a prefix.
    [Fact]
    public void ConflictRenamingTagNamesAFieldNamedLikeAMethod()
    {
        const string code = "public class Box\r\n{\r\n\tprivate int size;\r\n\tpublic static final int MAX = 3;\r\n\tpublic int size() { return size + MAX; }\r\n\tpublic int MAX() { return MAX; }\r\n}";
        try
        {
            Options.General.ConflictRenamingTag = "_Clash";
            string[] lines = Converted(code);
            Assert.Contains("int size_Clash = 0;", lines);
            Assert.Contains("static constexpr int MAX_Clash = 3;", lines);
            Assert.Contains("return size_Clash + MAX_Clash;", lines);

            Options.General.ConflictRenamingTag = "m_";
            Options.General.ConflictRenamingTagIsSuffix = false;
            lines = Converted(code);
            Assert.Contains("int m_size = 0;", lines);
            Assert.Contains("return m_size + m_MAX;", lines);
            Assert.Contains("virtual int size();", lines);
        }
        finally
        {
            Options.General.ConflictRenamingTag = "_Renamed";
            Options.General.ConflictRenamingTagIsSuffix = true;
        }
    }

    // Java's char is the character type of the string type chosen; C++ has no number conversion
    // or output stream for UTF-16 and UTF-32 strings, so they are converted from and to UTF-8.
    [Fact]
    public void StringTypeChoiceDecidesTheCharacterTypeAndTheConversions()
    {
        const string code = "int x = 5;\r\nchar c = 'a';\r\nCharacter d = c;\r\nString s = \"n\" + x;\r\nSystem.out.println(s + c);\r\nSystem.out.println(x);";
        const string utf16 = "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>()";
        try
        {
            Options.CppOptions.StringConversion = CPlusStringType.StdU16String;
            string[] lines = Converted(code);
            Assert.Contains("char16_t c = u'a';", lines);
            Assert.Contains("char16_t d = c;", lines);
            Assert.Contains("std::u16string s = u\"n\" + " + utf16 + ".from_bytes(std::to_string(x));", lines);
            Assert.Contains("std::cout << " + utf16 + ".to_bytes(s + std::u16string(1, c)) << std::endl;", lines);
            Assert.Contains("std::cout << x << std::endl;", lines);
            Assert.Contains("#include <codecvt>", lines);

            Options.CppOptions.StringConversion = CPlusStringType.StdU32String;
            lines = Converted(code);
            Assert.Contains("char32_t c = U'a';", lines);
            Assert.Contains("std::u32string s = U\"n\" + std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t>().from_bytes(std::to_string(x));", lines);
            Assert.DoesNotContain(lines, line => line.Contains("std::to_wstring") || line.Contains("std::wcout"));

            Options.CppOptions.StringConversion = CPlusStringType.StdString;
            Assert.Contains("char c = 'a';", Converted(code));
        }
        finally
        {
            Options.CppOptions.StringConversion = CPlusStringType.StdWString;
        }
    }

    // An import becomes a using declaration (or directive, for a package) unless it starts with a
    // package the options omit (java and javax by default, whole names only).
    [Fact]
    public void ImportsNotOmittedBecomeUsingLines()
    {
        const string code = "import java.util.List;\r\nimport com.acme.Widget;\r\nimport com.java.Tool;\r\nimport org.shapes.*;\r\npublic class Gadget\r\n{\r\n\tprivate Widget w;\r\n}";
        try
        {
            string[] lines = Converted(code);
            Assert.Contains("using com::acme::Widget;", lines);
            Assert.Contains("using com::java::Tool;", lines);
            Assert.Contains("using namespace org::shapes;", lines);
            Assert.DoesNotContain(lines, line => line.Contains("java::util"));

            Options.Java_PackageTranslations.IgnoreImports = "java; com.acme";
            lines = Converted(code);
            Assert.DoesNotContain("using com::acme::Widget;", lines);
            Assert.Contains("using com::java::Tool;", lines);
        }
        finally
        {
            Options.Java_PackageTranslations.IgnoreImports = "java;javax";
        }
    }

    // A snippet names the types of java.util and java.util.function (converted to the standard
    // library's) without their import only while the options assume it; an import written in the
    // snippet counts as well.
    [Fact]
    public void SnippetConversionAssumesTheJavaUtilImportsChosen()
    {
        const string code = "ArrayList<String> names = new ArrayList<String>();\r\nFunction<Integer, Integer> twice = x -> x * 2;";
        frmMain form = StartTests.StartMainForm();
        try
        {
            form.OriginalCode = code;
            Conversion.ConvertSnippet("", "", false);
            Assert.Contains("std::vector<std::wstring> names;", form.ConvertedCode);
            Assert.Contains("std::function<int(int)> twice", form.ConvertedCode);

            Options.Java_PackageTranslations.AssumeJavaUtilImportForSnippets = false;
            Options.Java_PackageTranslations.AssumeJavaUtilFunctionImportForSnippets = false;
            Conversion.ConvertSnippet("", "", false);
            Assert.Contains("ArrayList<std::wstring> *names = new ArrayList<std::wstring>();", form.ConvertedCode);
            Assert.DoesNotContain("std::function", form.ConvertedCode);

            form.OriginalCode = "import java.util.ArrayList;\r\n" + code;
            Conversion.ConvertSnippet("", "", false);
            Assert.Contains("std::vector<std::wstring> names", form.ConvertedCode);
            Assert.DoesNotContain("std::function", form.ConvertedCode);

            // a file's types do not depend on the snippet options
            Assert.Contains("std::function<int(int)> twice", PipelineTests.Convert(code, true)[0]);
        }
        finally
        {
            Options.Java_PackageTranslations.AssumeJavaUtilImportForSnippets = true;
            Options.Java_PackageTranslations.AssumeJavaUtilFunctionImportForSnippets = true;
            form.Close();
            App.ResetOutput();
        }
    }

    // Without function pointers a functional interface of the unit is a class: a lambda assigned
    // to a variable of it becomes a local class implementing its method.
    [Fact]
    public void LambdaOfAFunctionalInterfaceKeptAsAClassImplementsIt()
    {
        const string code = "public class Calc\r\n{\r\n\tinterface Mapper<T, R>\r\n\t{\r\n\t\tR map(T value);\r\n\t}\r\n\tpublic int run()\r\n\t{\r\n\t\tMapper<Integer, Integer> twice = v -> v * 2;\r\n\t\treturn twice.map(3);\r\n\t}\r\n}";
        try
        {
            Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers = false;
            string[] lines = Converted(code);
            int local = Array.IndexOf(lines, "class MapperAnonymousInnerClass1 : public Calc::Mapper<int, int>");
            Assert.Equal(new[] { "{", "public:", "int map(int v) override", "{", "return v * 2;", "}", "};", "Mapper<int, int> *twice = new MapperAnonymousInnerClass1();", "return twice->map(3);" },
                lines.Skip(local + 1).Take(9));
        }
        finally
        {
            Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers = true;
        }
    }
}
