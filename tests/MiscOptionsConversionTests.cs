/*
 * Checks how options change the C++ produced from Java source. The options are set in
 * Options.CppOptions, Options.JavaToCPlusOptions, Options.General and
 * Options.Java_PackageTranslations, or loaded from an .opt file. Each test converts Java code
 * through PipelineTests.Convert, whose element 0 is the header and element 1 the implementation,
 * asserts on the lines, then changes an option and converts again. The options are static state
 * shared by every test, so each test restores in a finally block the values its first conversion
 * ran with. ImportOptions loads a temporary options file, and ConvertedWithRules checks that rules
 * from such a file hold in both direct and folder conversion.
 */
using System;
using System.Linq;
using Xunit;

// Options of the Miscellaneous Options dialog and of an options file, set through the setters
// the dialog (or the import) uses, change the C++ that the conversion writes.
public class MiscOptionsConversionTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts with std::wstring as the
    /// string type even if another test changed it; the string type test also restores it in its
    /// finally block.
    /// </summary>
    public MiscOptionsConversionTests()
    {
        Options.CppOptions.StringConversion = CPlusStringType.StdWString;
    }

    /// <summary>
    /// Holds generics nested two and three deep next to a right shift, so the test can tell spaced
    /// template closers apart from the shift operator.
    /// </summary>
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
        // Without the options, template closers stay joined as ">>" and no using directive is
        // written.
        string[] plain = PipelineTests.Convert(NestedCode, true);
        Assert.Contains("std::unordered_map<std::wstring, std::vector<int>> rows;", PipelineTests.Lines(plain[0]));
        Assert.DoesNotContain("using namespace std;", plain[1]);

        // Both options are switched on together and reset to false afterwards, the values the
        // plain conversion above ran with.
        Options.CppOptions.AddUsingNamespaceStd = true;
        Options.CppOptions.UseSpacesInNestedGenericLists = true;
        try
        {
            string[] result = PipelineTests.Convert(NestedCode, true);
            string[] header = PipelineTests.Lines(result[0]);
            string[] implementation = PipelineTests.Lines(result[1]);
            Assert.Contains("std::unordered_map<std::wstring, std::vector<int> > rows;", header);
            Assert.Contains("std::vector<std::vector<std::unordered_map<std::wstring, int> > > deep;", implementation);
            // The shift operator is not a template closer, so the spacing option must leave "x >>
            // 2" untouched.
            Assert.Contains("return x >> 2;", implementation);
            // after the includes, in the implementation file only
            int usingLine = Array.IndexOf(implementation, "using namespace std;");
            // The line two above the directive must be an include, so exactly one line sits
            // between them; if the directive were missing, IndexOf gives -1 and the index -3
            // throws.
            Assert.StartsWith("#include", implementation[usingLine - 2]);
            // result[0] is the whole header text, so this is a substring check: the directive must
            // not appear anywhere in the header.
            Assert.DoesNotContain("using namespace std;", result[0]);
        }
        finally
        {
            Options.CppOptions.AddUsingNamespaceStd = false;
            Options.CppOptions.UseSpacesInNestedGenericLists = false;
        }
    }

    /// <summary>
    /// IOException and FileNotFoundException are used but not declared in the unit, while
    /// ParseFailure is declared in it and extends RuntimeException.
    /// </summary>
    const string ThrowingCode = @"public class Reader
{
	public void read(String path)
	{
		try
		{
			open(path);
		}
		catch (FileNotFoundException e)
		{
			throw new IOException(""missing"");
		}
		throw new ParseFailure(""bad"");
	}
	private void open(String path) { }
}
class ParseFailure extends RuntimeException
{
}";

    [Fact]
    public void UnconvertedExceptionsGetHelperClassesBeforeTheirUse()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(ThrowingCode, true)[0]);
        // The helper must come before class Reader, which throws it; a missing helper gives -1 and
        // fails the first half of the check.
        int helper = Array.IndexOf(header, "class IOException : public std::runtime_error");
        Assert.True(helper > 0 && helper < Array.IndexOf(header, "class Reader"));
        // std::runtime_error takes a narrow std::string, so the helper copies the wide message
        // into one element by element through its begin and end iterators.
        Assert.Contains("IOException(const std::wstring &message = std::wstring()) : std::runtime_error(std::string(message.begin(), message.end()))", header);
        Assert.Contains("class FileNotFoundException : public std::runtime_error", header);
        // a class of the unit and a standard exception need none
        Assert.Single(header, l => l.StartsWith("class ParseFailure"));
        // RuntimeException gets no helper, and ParseFailure keeps its single class from the unit.
        Assert.DoesNotContain(header, l => l.Contains("class RuntimeException"));

        // Restored to true afterwards, the value the helpers above were written under.
        Options.CppOptions.AddExceptionHelperClasses = false;
        try
        {
            Assert.DoesNotContain("class IOException", PipelineTests.Convert(ThrowingCode, true)[0]);
        }
        finally
        {
            Options.CppOptions.AddExceptionHelperClasses = true;
        }
    }

    /// <summary>
    /// x and name are final, y is not, and the constructor without parameters only delegates to the
    /// other one.
    /// </summary>
    const string ConstructorCode = @"public class Point
{
	private final int x;
	private int y;
	private final String name;
	public Point(int x, int y)
	{
		this.x = x;
		this.y = y * 2;
		name = ""p"";
		System.out.println(x);
	}
	public Point()
	{
		this(0, 0);
	}
}";

    [Fact]
    public void FieldInitializationsMoveToTheMemberInitializerListAsChosen()
    {
        // One finally block covers all three settings and restores ReadOnlyInstanceFields, the
        // value the first conversion runs with.
        try
        {
            // the default: the final fields assigned first in the body
            string[] implementation = PipelineTests.Lines(PipelineTests.Convert(ConstructorCode, true)[1]);
            // Only x, the final field assigned first, moves to the initializer list. The
            // assignment to y comes next, so name stays in the body even though it is final.
            Assert.Contains("Point::Point(int x, int y) : x(x)", implementation);
            // The parameter y hides the field, so the body reaches the field through this->.
            Assert.Contains("this->y = y * 2;", implementation);
            Assert.Contains("name = L\"p\";", implementation);
            // a delegating constructor takes no other initializers
            Assert.Contains("Point::Point() : Point(0, 0)", implementation);

            // With every instance field chosen, all three assignments move to the list in the
            // order of the body.
            Options.CppOptions.FieldInitsInConstructors = InstanceFieldInitialization.AllInstanceFields;
            implementation = PipelineTests.Lines(PipelineTests.Convert(ConstructorCode, true)[1]);
            Assert.Contains("Point::Point(int x, int y) : x(x), y(y * 2), name(L\"p\")", implementation);
            // Two lines after the signature, past the opening brace, the first statement left in
            // the body is the println, converted to std::wcout.
            Assert.Equal("std::wcout << x << std::endl;", implementation[Array.IndexOf(implementation, "Point::Point(int x, int y) : x(x), y(y * 2), name(L\"p\")") + 2]);

            // With None, nothing moves, and the first assignment stays in the body through this->.
            Options.CppOptions.FieldInitsInConstructors = InstanceFieldInitialization.None;
            implementation = PipelineTests.Lines(PipelineTests.Convert(ConstructorCode, true)[1]);
            Assert.Contains("Point::Point(int x, int y)", implementation);
            Assert.Contains("this->x = x;", implementation);
        }
        finally
        {
            Options.CppOptions.FieldInitsInConstructors = InstanceFieldInitialization.ReadOnlyInstanceFields;
        }
    }

    /// <summary>
    /// Each field shows one case: made is created at its declaration, given takes the caller's
    /// object, later is created in the constructor, shared is static and parts is a list.
    /// </summary>
    const string OwnerCode = @"import java.util.*;
public class Owner
{
	private Part made = new Part();
	private Part given;
	private Part later;
	private static Part shared = new Part();
	private List<Part> parts = new ArrayList<Part>();
	public Owner(Part part)
	{
		given = part;
		later = new Part();
	}
}
class Part
{
}";

    [Fact]
    public void DestructorDeletesThePointerFieldsTheClassOwns()
    {
        string[] result = PipelineTests.Convert(OwnerCode, true);
        string[] header = PipelineTests.Lines(result[0]);
        string[] implementation = PipelineTests.Lines(result[1]);
        // The virtual destructor is declared on the line right after the constructor.
        Assert.Equal("virtual ~Owner();", header[Array.IndexOf(header, "Owner(Part *part);") + 1]);
        // not the field given another's object, the static field or the vector held by value
        int destructor = Array.IndexOf(implementation, "Owner::~Owner()");
        // The four lines after the definition are the braces around exactly two deletes, in field
        // order. given is left alone because it holds the caller's object, shared because it is
        // static, and parts because it is held by value.
        Assert.Equal(new[] { "{", "delete made;", "delete later;", "}" }, implementation.Skip(destructor + 1).Take(4));
        // Part has no fields it owns, so it gets no destructor.
        Assert.DoesNotContain(header, l => l.Contains("~Part"));

        Options.CppOptions.AddDestructorDeleteForClassMembers = false;
        try
        {
            // Both files are joined, so the destructor must be gone from the header and the
            // implementation alike.
            Assert.DoesNotContain("~Owner", string.Join("", PipelineTests.Convert(OwnerCode, true)));
        }
        finally
        {
            Options.CppOptions.AddDestructorDeleteForClassMembers = true;
        }
    }

    /// <summary>
    /// Stream implements java.io.Closeable, and Resource overrides close, calls super.close() and
    /// owns a Part field.
    /// </summary>
    const string CloseableCode = @"public class Resource extends Stream
{
	private Part part = new Part();
	private int open = 1;
	public void close()
	{
		open = 0;
		super.close();
	}
	public static void use()
	{
		Resource resource = new Resource();
		resource.close();
	}
}
class Stream implements java.io.Closeable
{
	public void close()
	{
	}
}
class Part
{
}";

    [Fact]
    public void CloseableCloseBecomesTheDestructorAsChosen()
    {
        // Without the option, Closeable stays a base class in a java::io namespace and close stays
        // an ordinary call.
        string[] plain = PipelineTests.Convert(CloseableCode, true);
        Assert.Contains("class Stream : public java::io::Closeable", PipelineTests.Lines(plain[0]));
        Assert.Contains("resource->close();", PipelineTests.Lines(plain[1]));

        // This option sits in JavaToCPlusOptions, not in CppOptions like most others here.
        Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = true;
        try
        {
            string[] result = PipelineTests.Convert(CloseableCode, true);
            string[] header = PipelineTests.Lines(result[0]);
            string[] implementation = PipelineTests.Lines(result[1]);
            // The exact line "class Stream" shows the Closeable base is dropped once close becomes
            // the destructor.
            Assert.Contains("class Stream", header);
            Assert.Contains("virtual ~Stream();", header);
            Assert.Contains("virtual ~Resource();", header);
            // No header line mentions close at all, not even Resource's override.
            Assert.DoesNotContain(header, l => l.Contains("close"));
            // the body of close (the base class destructor needs no call), then the delete
            // statements of the fields
            int destructor = Array.IndexOf(implementation, "Resource::~Resource()");
            // The destructor opens with close's own body, with super.close() replaced by the note.
            // The delete of the owned field follows, and nothing is written for the int field.
            Assert.Equal(new[] { "{", "open = 0;", "//NOTE: There is no explicit call to the base class destructor in C++:", "delete part;", "}" }, implementation.Skip(destructor + 1).Take(5));
            // The local's close call in use() becomes a delete of the object.
            Assert.Contains("delete resource;", implementation);
        }
        finally
        {
            Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = false;
        }
    }

    /// <summary>
    /// Each local leaves its scope in its own way: kept only used, passed given to a method, stored
    /// put in a field, returned returned, and inner created inside a loop with a break.
    /// </summary>
    const string LocalsCode = @"import java.util.*;
public class Runner
{
	private Part last;
	public Part run(List<Part> parts)
	{
		Part kept = new Part();
		kept.use();
		Part passed = new Part();
		parts.add(passed);
		Part stored = new Part();
		last = stored;
		Part returned = new Part();
		for (int i = 0; i < 3; i++)
		{
			Part inner = new Part();
			if (i == 1)
			{
				break;
			}
			inner.use();
		}
		if (kept.use())
		{
			return null;
		}
		return returned;
	}
}
class Part
{
	public boolean use() { return true; }
}";

    [Fact]
    public void LocalsAllocatedWithNewAreDeletedWhereTheirScopeIsLeftUnlessHandedOn()
    {
        // Takes the lines from run's signature up to Part::use's and joins them with "\n", so the
        // checks below can match runs of several lines.
        string[] implementation = PipelineTests.Lines(PipelineTests.Convert(LocalsCode, true)[1]);
        string body = string.Join("\n", implementation.Skip(Array.IndexOf(implementation, "Part *Runner::run(std::vector<Part*> parts)")).TakeWhile(l => l != "bool Part::use()"));
        // The note goes on the line above the declaration of the local that is handed on.
        Assert.Contains("//NOTE: No 'delete' is added for this variable since it is passed to a method:\nPart *passed = new Part();", body);
        Assert.Contains("//NOTE: No 'delete' is added for this variable since it is assigned to a field:\nPart *stored = new Part();", body);
        Assert.Contains("//NOTE: No 'delete' is added for this variable since it is used in a 'return' or 'throw' statement:\nPart *returned = new Part();", body);
        // at the end of the loop body and before the break out of it
        Assert.Contains("{\ndelete inner;\nbreak;\n}\ninner->use();\ndelete inner;\n}", body);
        // before each return; nothing after the last
        Assert.Contains("{\ndelete kept;\nreturn nullptr;\n}\ndelete kept;\nreturn returned;\n}", body);
        // Exactly two deletes of kept: one before the early return inside the if and one before
        // the final return.
        Assert.Equal(2, body.Split('\n').Count(l => l == "delete kept;"));
        // passed was handed to a method, so it is never deleted.
        Assert.DoesNotContain("delete passed;", body);

        // With the option off, neither the deletes nor the notes explaining why some are left out
        // appear anywhere in the implementation.
        Options.CppOptions.AddDeleteForLocals = false;
        try
        {
            string implementationWithout = PipelineTests.Convert(LocalsCode, true)[1];
            Assert.DoesNotContain("delete", implementationWithout);
            Assert.DoesNotContain("No 'delete'", implementationWithout);
        }
        finally
        {
            Options.CppOptions.AddDeleteForLocals = true;
        }
    }

    /// <summary>
    /// Covers an initialized array field, an array of objects, a varargs parameter, an array with
    /// two given dimensions, a jagged initializer and a varargs call.
    /// </summary>
    const string ArrayCode = @"public class Grid
{
	private int[] row = {1, 2};
	private Cell[] cells = new Cell[2];
	public int fill(int... values)
	{
		int[][] grid = new int[3][4];
		int[][] nested = {{1, 2}, {3}};
		cells[0].reset();
		return fill(1, 2) + values[0];
	}
}
class Cell
{
	public void reset() { }
}";

    [Fact]
    public void ArraysStayCppArraysWhenNotConvertedToVectors()
    {
        // With the option on, which the finally block restores, arrays become std::vector.
        string[] vectors = PipelineTests.Convert(ArrayCode, true);
        Assert.Contains("std::vector<int> row = {1, 2};", PipelineTests.Lines(vectors[0]));
        // new int[3][4] becomes a vector of 3 vectors of 4 ints.
        Assert.Contains("std::vector<std::vector<int>> grid = std::vector<std::vector<int>>(3, std::vector<int>(4));", PipelineTests.Lines(vectors[1]));

        Options.CppOptions.ConvertArraysToVectors = false;
        try
        {
            string[] result = PipelineTests.Convert(ArrayCode, true);
            string[] header = PipelineTests.Lines(result[0]);
            string[] implementation = PipelineTests.Lines(result[1]);
            Assert.Contains("int *row = new int[] {1, 2};", header);
            Assert.Contains("Cell **cells = new Cell*[2];", header);
            // The varargs parameter becomes a plain pointer with no count.
            Assert.Contains("virtual int fill(int *values);", header);
            // each given dimension allocated in turn; nested initializers are arrays of their own
            Assert.Contains("int **grid = [&] { auto array = new int*[3]; for (int i = 0; i < 3; i++) { array[i] = new int[4]; } return array; }();", implementation);
            Assert.Contains("int **nested = new int*[] {new int[] {1, 2}, new int[] {3}};", implementation);
            Assert.Contains("cells[0]->reset();", implementation);
            // The varargs arguments 1 and 2 are packed into a new array at the call.
            Assert.Contains("return fill(new int[] {1, 2 }) + values[0];", implementation);
            // the arrays are deleted as the objects are
            Assert.Contains("delete[] cells;", implementation);
            // The two-dimensional local is freed with delete[], like the array of objects.
            Assert.Contains("delete[] grid;", implementation);
        }
        finally
        {
            Options.CppOptions.ConvertArraysToVectors = true;
        }
    }

    /// <summary>
    /// Puts the header lines and then the implementation lines into one array, for checks that do
    /// not care which file a line is in.
    /// </summary>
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
        // The Java code is bare statements. It includes a long literal that becomes long long, a
        // hex literal, and a literal with a double underscore, next to separators in a comment and
        // a string.
        const string code = "long big = 9_000_000_000L;\r\nint mask = 0xFF_FF;\r\ndouble d = 1_0.5__0; // 1_000\r\nString s = \"1_000\";";
        try
        {
            string[] lines = Converted(code);
            Assert.Contains("long long big = 9'000'000'000LL;", lines);
            Assert.Contains("int mask = 0xFF'FF;", lines);
            // The double underscore of 1_0.5__0 becomes a single apostrophe, giving 1'0.5'0, while
            // the comment keeps 1_000.
            Assert.Contains("double d = 1'0.5'0; // 1_000", lines);
            Assert.Contains("std::wstring s = L\"1_000\";", lines);

            Options.CppOptions.ConvertDigitSeparators = false;
            lines = Converted(code);
            Assert.Contains("long long big = 9000000000LL;", lines);
            Assert.Contains("int mask = 0xFFFF;", lines);
            // With conversion off, 1_0.5__0 becomes 10.50; the comment again keeps its underscore.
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
        // The field size clashes with the method size(), and the constant MAX with the method
        // MAX().
        const string code = "public class Box\r\n{\r\n\tprivate int size;\r\n\tpublic static final int MAX = 3;\r\n\tpublic int size() { return size + MAX; }\r\n\tpublic int MAX() { return MAX; }\r\n}";
        try
        {
            // The tag is set before the first conversion; ConflictRenamingTagIsSuffix is still
            // true, so "_Clash" is appended.
            Options.General.ConflictRenamingTag = "_Clash";
            string[] lines = Converted(code);
            Assert.Contains("int size_Clash = 0;", lines);
            // The static final constant becomes static constexpr and gets the tag like the field.
            Assert.Contains("static constexpr int MAX_Clash = 3;", lines);
            // Every use of the renamed members follows the new names.
            Assert.Contains("return size_Clash + MAX_Clash;", lines);

            // As a prefix, "m_" goes in front: size becomes m_size and MAX becomes m_MAX.
            Options.General.ConflictRenamingTag = "m_";
            Options.General.ConflictRenamingTagIsSuffix = false;
            lines = Converted(code);
            Assert.Contains("int m_size = 0;", lines);
            Assert.Contains("return m_size + m_MAX;", lines);
            // Only the fields are renamed; the method keeps its name.
            Assert.Contains("virtual int size();", lines);
        }
        finally
        {
            // Restores the tag and the suffix setting to the values the finally block treats as
            // standard.
            Options.General.ConflictRenamingTag = "_Renamed";
            Options.General.ConflictRenamingTagIsSuffix = true;
        }
    }

    // Java's char is the character type of the string type chosen; C++ has no number conversion
    // or output stream for UTF-16 and UTF-32 strings, so they are converted from and to UTF-8.
    [Fact]
    public void StringTypeChoiceDecidesTheCharacterTypeAndTheConversions()
    {
        // Uses a char, a boxed Character, a string built from an int, and output of both a string
        // and an int.
        const string code = "int x = 5;\r\nchar c = 'a';\r\nCharacter d = c;\r\nString s = \"n\" + x;\r\nSystem.out.println(s + c);\r\nSystem.out.println(x);";
        // The UTF-16 converter expression, reused in two of the checks below.
        const string utf16 = "std::wstring_convert<std::codecvt_utf8_utf16<char16_t>, char16_t>()";
        try
        {
            Options.CppOptions.StringConversion = CPlusStringType.StdU16String;
            string[] lines = Converted(code);
            Assert.Contains("char16_t c = u'a';", lines);
            // The boxed Character becomes std::optional of the character type.
            Assert.Contains("std::optional<char16_t> d = c;", lines);
            // The int is formatted with std::to_string and widened to UTF-16 with from_bytes
            // before the concatenation.
            Assert.Contains("std::u16string s = u\"n\" + " + utf16 + ".from_bytes(std::to_string(x));", lines);
            // Output goes through narrow std::cout, so the string is encoded back with to_bytes.
            // The char is appended as std::u16string(1, c), a one-character string.
            Assert.Contains("std::cout << " + utf16 + ".to_bytes(s + std::u16string(1, c)) << std::endl;", lines);
            // An int needs no string conversion and goes straight to std::cout.
            Assert.Contains("std::cout << x << std::endl;", lines);
            Assert.Contains("#include <codecvt>", lines);

            Options.CppOptions.StringConversion = CPlusStringType.StdU32String;
            lines = Converted(code);
            Assert.Contains("char32_t c = U'a';", lines);
            // UTF-32 uses codecvt_utf8 with char32_t instead of the UTF-16 facet.
            Assert.Contains("std::u32string s = U\"n\" + std::wstring_convert<std::codecvt_utf8<char32_t>, char32_t>().from_bytes(std::to_string(x));", lines);
            // Neither UTF choice may fall back on the wide-string functions.
            Assert.DoesNotContain(lines, line => line.Contains("std::to_wstring") || line.Contains("std::wcout"));

            Options.CppOptions.StringConversion = CPlusStringType.StdString;
            // With std::string, char stays char and the literal gets no prefix.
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
        // java.util.List starts with an omitted package. com.java.Tool only has java inside its
        // name. org.shapes.* is a whole package.
        const string code = "import java.util.List;\r\nimport com.acme.Widget;\r\nimport com.java.Tool;\r\nimport org.shapes.*;\r\npublic class Gadget\r\n{\r\n\tprivate Widget w;\r\n}";
        try
        {
            string[] lines = Converted(code);
            Assert.Contains("using com::acme::Widget;", lines);
            Assert.Contains("using com::java::Tool;", lines);
            // A wildcard import becomes a using directive for the namespace.
            Assert.Contains("using namespace org::shapes;", lines);
            // The omitted java.util import leaves no trace in the output.
            Assert.DoesNotContain(lines, line => line.Contains("java::util"));

            // A space after the semicolon is allowed, as com.acme is now omitted; com.java still
            // is not, since java only matches as a leading whole name.
            Options.Java_PackageTranslations.IgnoreImports = "java; com.acme";
            lines = Converted(code);
            Assert.DoesNotContain("using com::acme::Widget;", lines);
            Assert.Contains("using com::java::Tool;", lines);
        }
        finally
        {
            // Restores the list the finally block treats as standard.
            Options.Java_PackageTranslations.IgnoreImports = "java;javax";
        }
    }

    // A snippet names the types of java.util and java.util.function (converted to the standard
    // library's) without their import only while the options assume it; an import written in the
    // snippet counts as well.
    [Fact]
    public void SnippetConversionAssumesTheJavaUtilImportsChosen()
    {
        // The snippet names ArrayList and Function without importing them.
        const string code = "ArrayList<String> names = new ArrayList<String>();\r\nFunction<Integer, Integer> twice = x -> x * 2;";
        // ConvertSnippet reads form.OriginalCode and writes form.ConvertedCode, so a main form
        // must be running.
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
            // With both options off, ArrayList stays a class of that name held through a pointer.
            Assert.Contains("ArrayList<std::wstring> *names = new ArrayList<std::wstring>();", form.ConvertedCode);
            Assert.DoesNotContain("std::function", form.ConvertedCode);

            // An import of ArrayList in the snippet brings the vector back, while Function, still
            // without an import or the option, stays unconverted.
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
            // The options are restored before the form is closed and the output is reset.
            form.Close();
            App.ResetOutput();
        }
    }

    // Without function pointers a functional interface of the unit is a class: a lambda assigned
    // to a variable of it becomes a local class implementing its method.
    [Fact]
    public void LambdaOfAFunctionalInterfaceKeptAsAClassImplementsIt()
    {
        // Mapper is a generic interface nested in Calc, and the lambda is assigned to a local of
        // it.
        const string code = "public class Calc\r\n{\r\n\tinterface Mapper<T, R>\r\n\t{\r\n\t\tR map(T value);\r\n\t}\r\n\tpublic int run()\r\n\t{\r\n\t\tMapper<Integer, Integer> twice = v -> v * 2;\r\n\t\treturn twice.map(3);\r\n\t}\r\n}";
        try
        {
            Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers = false;
            string[] lines = Converted(code);
            // The local class is named after the interface plus a counter, and implements the
            // nested interface with its type arguments.
            int local = Array.IndexOf(lines, "class MapperAnonymousInnerClass1 : public Calc::Mapper<int, int>");
            // The ten lines after the class line are its body and the local's creation. The note
            // appears because twice is used in the return statement, as for other locals.
            Assert.Equal(new[] { "{", "public:", "int map(int v) override", "{", "return v * 2;", "}", "};", "//NOTE: No 'delete' is added for this variable since it is used in a 'return' or 'throw' statement:",
                "Mapper<int, int> *twice = new MapperAnonymousInnerClass1();", "return twice->map(3);" }, lines.Skip(local + 1).Take(10));
        }
        finally
        {
            Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers = true;
        }
    }

    // Without function pointers a lambda given to a field of a functional interface of the unit, or
    // passed for a parameter of it, becomes an object of a class implementing its method too; the
    // field's object is deleted by the class's destructor.
    [Fact]
    public void LambdaOfAFieldOrArgumentOfAFunctionalInterfaceKeptAsAClassImplementsIt()
    {
        // Op is declared in the unit. One lambda initializes the field add, and another is passed
        // to run's Op parameter in go().
        const string code = "interface Op\r\n{\r\n\tint apply(int a, int b);\r\n}\r\npublic class Calc\r\n{\r\n\tprivate Op add = (a, b) -> a + b;\r\n\tpublic int run(Op op)\r\n\t{\r\n\t\treturn op.apply(7, 3);\r\n\t}\r\n"
            + "\tpublic int go()\r\n\t{\r\n\t\treturn run((a, b) -> a - b) + add.apply(1, 2);\r\n\t}\r\n}";
        // The expected class lines for the field's lambda; index 5 is the body line, changed for
        // the second lambda.
        var implementation = new[] { "class OpAnonymousInnerClass1 : public Op", "{", "public:", "int apply(int a, int b) override", "{", "return a + b;", "}", "};" };
        try
        {
            Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers = false;
            string[] lines = Converted(code);
            // After the first "private:" line come the 8 class lines and the field declaration
            // that creates its object.
            Assert.Equal(implementation.Concat(new[] { "Op *add = new OpAnonymousInnerClass1();" }), lines.SkipWhile(l => l != "private:").Skip(1).Take(9));
            implementation[5] = "return a - b;";
            // Skip(2) passes go's signature and brace. The class for the argument lambda is also
            // expected under the counter 1, and the call passes a new object of it.
            Assert.Equal(implementation.Concat(new[] { "return run(new OpAnonymousInnerClass1()) + add->apply(1, 2);" }), lines.SkipWhile(l => l != "int Calc::go()").Skip(2).Take(9));
            // The field's object is owned by Calc, so the destructor deletes it.
            Assert.Equal(new[] { "{", "delete add;", "}" }, lines.SkipWhile(l => l != "Calc::~Calc()").Skip(1).Take(3));
        }
        finally
        {
            Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers = true;
        }
    }

    // Imports an options file as File > Import Options and the command line's .opt file do.
    static void ImportOptions(string simpleOptions, string stringReplacements, string rules = "")
    {
        // A GUID in the "N" format keeps the temporary file name unique across runs.
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "imported-" + Guid.NewGuid().ToString("N") + ".opt");
        // The file is one options element: the simple options, then the string replacements, then
        // any further rule elements as given.
        System.IO.File.WriteAllText(file, "<options>\r\n  <simple_options>" + simpleOptions + "</simple_options>\r\n  <string_replacements>" + stringReplacements + "</string_replacements>" + rules + "\r\n</options>");
        // The load must report success; the file is removed only after loading.
        Assert.True(TorbeLio.TryLoadOptionsFile(file));
        System.IO.File.Delete(file);
    }

    /// <summary>
    /// The one flag sets both matching in string literals and whole-word matching. Regex and
    /// matching in comments are off, and the match is case-sensitive.
    /// </summary>
    static string Replacement(string find, string replace, bool postConversion, bool wholeWordAlsoInLiterals = false)
    {
        string flag = wholeWordAlsoInLiterals ? "true" : "false";
        return "<replacement><find>" + find + "</find><replace>" + replace + "</replace><active>true</active><regex>false</regex><match_case>true</match_case>"
            + "<match_in_string_literals>" + flag + "</match_in_string_literals><match_in_comments>false</match_in_comments><match_whole_word>" + flag + "</match_whole_word>"
            + "<post_conversion>" + (postConversion ? "true" : "false") + "</post_conversion></replacement>";
    }

    // An imported options file takes effect in the next conversion: its string replacements are
    // made in the Java code before the conversion or in the C++ after it, and its options (here
    // Optional to std::optional, off) hold at once.
    [Fact]
    public void ImportedOptionsFileReplacesStringsAndTakesEffectInTheNextConversion()
    {
        // Vector2 is in the Java source, "long long" only appears after conversion, and Optional
        // checks the std::optional option.
        const string code = "Vector2 origin = null;\r\nlong n = 5;\r\nOptional<Integer> size;";
        // Before the import, Optional becomes std::optional.
        Assert.Contains("std::optional<int> size;", Converted(code));
        try
        {
            // Vector2 is replaced before conversion. "long long" is replaced after it, since it
            // only exists in the C++.
            ImportOptions("<use_std.optional>false</use_std.optional>", Replacement("Vector2", "Point", false) + Replacement("long long", "int64_t", true));
            string[] lines = Converted(code);
            Assert.Contains("Point *origin = nullptr;", lines);
            Assert.Contains("int64_t n = 5;", lines);
            Assert.Contains("Optional<int> size;", lines);
        }
        finally
        {
            // The replacements are cleared and the optional option set back directly, not by
            // importing another file.
            StringReplacements.Clear();
            Options.CppOptions.UseStdOptional = true;
        }
    }

    // The options file's rules besides its string replacements: a type replacement with member
    // replacement rules (an instance method made a static one taking the object, a static one
    // made a method of its argument, a constructor made another class's) and a bypass type.
    const string Rules = "<type_replacements><type><original_type>Widget</original_type><replacement_type>Gadget</replacement_type><members>"
        + "<member><original_name>paint</original_name><original_instance>true</original_instance><original_method>true</original_method><original_argument_count>1</original_argument_count>"
        + "<replacement_name>draw</replacement_name><replacement_method>true</replacement_method><replacement_class>gfx::Painter</replacement_class>"
        + "<replacement_argument_list>0, 1</replacement_argument_list><include_commented_original_statement>true</include_commented_original_statement></member>"
        + "<member><original_name>create</original_name><original_method>true</original_method><original_argument_count>1</original_argument_count>"
        + "<replacement_name>make</replacement_name><replacement_instance>true</replacement_instance><replacement_method>true</replacement_method><argument_becoming_instance>1</argument_becoming_instance></member>"
        + "<member><original_constructor>true</original_constructor><original_argument_count>2</original_argument_count><replacement_constructor>true</replacement_constructor>"
        + "<replacement_class>gfx::Gadget</replacement_class><replacement_argument_list>2, 1</replacement_argument_list></member>"
        + "</members></type></type_replacements><bypass_conversion_types><type>ArrayList</type></bypass_conversion_types>";

    // With an options file imported that holds these rules and a string replacement of whole
    // words, also in lines holding a literal, code converted as a snippet and as the file of a
    // folder conversion (behind the Free Edition's file check): the lines of each.
    static string[][] ConvertedWithRules(string code)
    {
        // A fresh temporary folder holding Holder.java serves as the source of the folder
        // conversion.
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(folder);
        System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "Holder.java"), code);
        frmMain form = StartTests.StartMainForm();
        try
        {
            // One replacement matches whole words also in lines with literals, and the Rules add
            // the type replacement and the bypass type.
            ImportOptions("", Replacement("Vector2", "Point", false, true), Rules);
            string target = System.IO.Path.Combine(folder, "cpp");
            // Converts every file of the folder into the cpp subfolder; the callback returns false
            // for each call.
            ConversionManager.ConvertFiles(folder, target, true, false, (number, text) => false);
            // Returns two line arrays: the direct conversion of the code, and all files written to
            // the target folder joined in the order GetFiles returns them.
            return new[] { Converted(code), PipelineTests.Lines(string.Join("\r\n", System.IO.Directory.GetFiles(target).Select(System.IO.File.ReadAllText))) };
        }
        finally
        {
            // Imports empty type and bypass lists and no replacements before the form is closed
            // and the folder deleted.
            ImportOptions("", "", "<type_replacements></type_replacements><bypass_conversion_types></bypass_conversion_types>");
            form.Close();
            App.ResetOutput();
            System.IO.Directory.Delete(folder, true);
        }
    }

    // A string replacement's flags: whole words only, every match of a line, and a line holding
    // a literal too (the literal with it).
    [Fact]
    public void ImportedStringReplacementMatchesWholeWordsAlsoInLinesWithLiterals()
    {
        // Both line arrays from ConvertedWithRules, direct and from the folder, must pass the same
        // checks.
        foreach (string[] lines in ConvertedWithRules("Vector2Ext e = null;\r\nString s = \"Vector2\"; Vector2 a = Vector2.ZERO;"))
        {
            // Vector2Ext is not a whole-word match, so it stays.
            Assert.Contains("Vector2Ext *e = nullptr;", lines);
            Assert.Contains("std::wstring s = L\"Point\";", lines);
            // Both whole-word matches in the line holding the literal are replaced, the literal's
            // too.
            Assert.Contains("Point *a = Point.ZERO;", lines);
        }
    }

    // A type replacement names the replacement type wherever the C++ names the type: fields,
    // new, type arguments, casts, parameters and return types.
    [Fact]
    public void ImportedTypeReplacementReplacesTheTypeEverywhere()
    {
        // Widget appears as a field and its new, a type argument, a return type, a parameter, a
        // local and a cast; Thing is not in the rules.
        const string code = "public class Holder\r\n{\r\n\tprivate Widget w = new Widget();\r\n\tprivate java.util.List<Widget> items;\r\n"
            + "\tpublic Widget swap(Widget other, Thing t)\r\n\t{\r\n\t\tWidget old = (Widget) t;\r\n\t\treturn other;\r\n\t}\r\n}";
        foreach (string[] lines in ConvertedWithRules(code))
        {
            Assert.Contains("Gadget *w = new Gadget();", lines);
            Assert.Contains("std::vector<Gadget*> items;", lines);
            Assert.Contains("virtual Gadget *swap(Gadget *other, Thing *t);", lines);
            Assert.Contains("Gadget *Holder::swap(Gadget *other, Thing *t)", lines);
            // The cast becomes a dynamic_cast to a pointer to the replacement type.
            Assert.Contains("Gadget *old = dynamic_cast<Gadget*>(t);", lines);
        }
    }

    // Member replacement rules of a type convert its members as they say (see Rules).
    [Fact]
    public void ImportedMemberReplacementsConvertTheMembersOfTheType()
    {
        // paint is called with one argument and with two, create is static with one, and the
        // constructor takes two.
        const string code = "public class Holder\r\n{\r\n\tpublic void run(Widget w, Thing t)\r\n\t{\r\n\t\tw.paint(3);\r\n\t\tw.paint(3, 4);\r\n"
            + "\t\tWidget made = Widget.create(t);\r\n\t\tWidget copy = new Widget(1, \"a\");\r\n\t}\r\n}";
        foreach (string[] lines in ConvertedWithRules(code))
        {
            // paint(3) has the rule's one argument, so it is commented out and becomes
            // gfx::Painter::draw(w, 3), where 0 is the object and 1 the first argument. paint(3,
            // 4) does not match the count and is left alone. create(t) is called on its first
            // argument, giving t->make(). The constructor's list "2, 1" swaps its arguments.
            Assert.Equal(new[] { "//w.paint(3);", "gfx::Painter::draw(w, 3);", "w->paint(3, 4);", "Gadget *made = t->make();", "Gadget *copy = new gfx::Gadget(L\"a\", 1);" },
                lines.Skip(Array.IndexOf(lines, "void Holder::run(Gadget *w, Thing *t)") + 2).Take(5));
        }
    }

    // A bypass conversion type is not converted: it keeps its name and its members.
    [Fact]
    public void ImportedBypassConversionTypeIsNotConverted()
    {
        // ArrayList is listed as a bypass type in the Rules.
        const string code = "import java.util.ArrayList;\r\npublic class Holder\r\n{\r\n\tprivate ArrayList<Integer> list = new ArrayList<>();\r\n"
            + "\tpublic void add(int x)\r\n\t{\r\n\t\tlist.add(x);\r\n\t}\r\n}";
        foreach (string[] lines in ConvertedWithRules(code))
        {
            // The bypass type keeps its name and is held through a pointer instead of becoming a
            // vector.
            Assert.Contains("ArrayList<int> *list = new ArrayList<int>();", lines);
            // Its method keeps its name too.
            Assert.Contains("list->add(x);", lines);
        }
    }

    // The options file's C++ file layout: header guards named with its prefix and suffix, the
    // precompiled header and the std using directive in the .cpp file, the headers of the types
    // the unit lacks, and templates defined in the .cpp file.
    [Fact]
    public void ImportedOptionsFileSettingsShapeTheHeaderAndCppFiles()
    {
        // A generic class with a base and a field type missing from the unit, plus a generic
        // static method.
        const string code = "public class Box<T> extends Base\r\n{\r\n\tprivate Widget w;\r\n\tpublic T get() { return null; }\r\n\tpublic static <V> int count(java.util.List<V> items) { return items.size(); }\r\n}";
        try
        {
            ImportOptions("<use_pragma_once>false</use_pragma_once><header_guard_prefix>LIB_</header_guard_prefix><header_guard_suffix>_INCLUDED</header_guard_suffix>"
                + "<add_include_stdafx>true</add_include_stdafx><add_include_statements_for_missing_types>true</add_include_statements_for_missing_types>"
                + "<keep_template_class_within_header_file>false</keep_template_class_within_header_file>"
                + "<keep_template_method_implementation_within_header_file>false</keep_template_method_implementation_within_header_file>"
                + "<simplify_std_calls_in_cpp_files>true</simplify_std_calls_in_cpp_files>", "");
            string[] result = PipelineTests.Convert(code, true);
            string[] header = PipelineTests.Lines(result[0]);
            string[] implementation = PipelineTests.Lines(result[1]);

            // The guard is the prefix, the class name as BOX_H and the suffix: LIB_ + BOX_H +
            // _INCLUDED.
            Assert.Equal(new[] { "#ifndef LIB_BOX_H_INCLUDED", "#define LIB_BOX_H_INCLUDED" }, header.Take(2));
            Assert.Equal("#endif", header.Last());
            Assert.DoesNotContain("#pragma once", header);
            // Base and Widget are not in the unit, so each gets an include named after it.
            Assert.Contains("#include \"Base.h\"", header);
            Assert.Contains("#include \"Widget.h\"", header);
            // "virtual " is stripped first, so the check holds whether or not the declaration is
            // virtual.
            Assert.Contains("T get();", header.Select(l => l.Replace("virtual ", "")));

            // The precompiled header is the first line of the .cpp file.
            Assert.Equal("#include \"stdafx.h\"", implementation[0]);
            // Simplified std calls put the using directive in the .cpp file, so vector appears
            // below without std::.
            Assert.Contains("using namespace std;", implementation);
            // The class template's definition moved to the .cpp file, so its template line stands
            // right above.
            Assert.Equal("template<typename T>", implementation[Array.IndexOf(implementation, "T Box<T>::get()") - 1]);
            int count = Array.IndexOf(implementation, "int Box<T>::count(vector<V> items)");
            // The member template gets two template lines, the class's and then the method's.
            Assert.Equal(new[] { "template<typename T>", "template<typename V>" }, implementation.Skip(count - 2).Take(2));
        }
        finally
        {
            ImportOptions("", "");
        }
    }
}
