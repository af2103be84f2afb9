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
        int helper = Array.IndexOf(header, "class IOException : public std::runtime_error");
        Assert.True(helper > 0 && helper < Array.IndexOf(header, "class Reader"));
        Assert.Contains("IOException(const std::wstring &message = std::wstring()) : std::runtime_error(std::string(message.begin(), message.end()))", header);
        Assert.Contains("class FileNotFoundException : public std::runtime_error", header);
        // a class of the unit and a standard exception need none
        Assert.Single(header, l => l.StartsWith("class ParseFailure"));
        Assert.DoesNotContain(header, l => l.Contains("class RuntimeException"));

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
        try
        {
            // the default: the final fields assigned first in the body
            string[] implementation = PipelineTests.Lines(PipelineTests.Convert(ConstructorCode, true)[1]);
            Assert.Contains("Point::Point(int x, int y) : x(x)", implementation);
            Assert.Contains("this->y = y * 2;", implementation);
            Assert.Contains("name = L\"p\";", implementation);
            // a delegating constructor takes no other initializers
            Assert.Contains("Point::Point() : Point(0, 0)", implementation);

            Options.CppOptions.FieldInitsInConstructors = InstanceFieldInitialization.AllInstanceFields;
            implementation = PipelineTests.Lines(PipelineTests.Convert(ConstructorCode, true)[1]);
            Assert.Contains("Point::Point(int x, int y) : x(x), y(y * 2), name(L\"p\")", implementation);
            Assert.Equal("std::wcout << x << std::endl;", implementation[Array.IndexOf(implementation, "Point::Point(int x, int y) : x(x), y(y * 2), name(L\"p\")") + 2]);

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
        Assert.Equal("virtual ~Owner();", header[Array.IndexOf(header, "Owner(Part *part);") + 1]);
        // not the field given another's object, the static field or the vector held by value
        int destructor = Array.IndexOf(implementation, "Owner::~Owner()");
        Assert.Equal(new[] { "{", "delete made;", "delete later;", "}" }, implementation.Skip(destructor + 1).Take(4));
        Assert.DoesNotContain(header, l => l.Contains("~Part"));

        Options.CppOptions.AddDestructorDeleteForClassMembers = false;
        try
        {
            Assert.DoesNotContain("~Owner", string.Join("", PipelineTests.Convert(OwnerCode, true)));
        }
        finally
        {
            Options.CppOptions.AddDestructorDeleteForClassMembers = true;
        }
    }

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
        string[] plain = PipelineTests.Convert(CloseableCode, true);
        Assert.Contains("class Stream : public java::io::Closeable", PipelineTests.Lines(plain[0]));
        Assert.Contains("resource->close();", PipelineTests.Lines(plain[1]));

        Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = true;
        try
        {
            string[] result = PipelineTests.Convert(CloseableCode, true);
            string[] header = PipelineTests.Lines(result[0]);
            string[] implementation = PipelineTests.Lines(result[1]);
            Assert.Contains("class Stream", header);
            Assert.Contains("virtual ~Stream();", header);
            Assert.Contains("virtual ~Resource();", header);
            Assert.DoesNotContain(header, l => l.Contains("close"));
            // the body of close (the base class destructor needs no call), then the delete
            // statements of the fields
            int destructor = Array.IndexOf(implementation, "Resource::~Resource()");
            Assert.Equal(new[] { "{", "open = 0;", "//NOTE: There is no explicit call to the base class destructor in C++:", "delete part;", "}" }, implementation.Skip(destructor + 1).Take(5));
            Assert.Contains("delete resource;", implementation);
        }
        finally
        {
            Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = false;
        }
    }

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
        string[] implementation = PipelineTests.Lines(PipelineTests.Convert(LocalsCode, true)[1]);
        string body = string.Join("\n", implementation.Skip(Array.IndexOf(implementation, "Part *Runner::run(std::vector<Part*> parts)")).TakeWhile(l => l != "bool Part::use()"));
        Assert.Contains("//NOTE: No 'delete' is added for this variable since it is passed to a method:\nPart *passed = new Part();", body);
        Assert.Contains("//NOTE: No 'delete' is added for this variable since it is assigned to a field:\nPart *stored = new Part();", body);
        Assert.Contains("//NOTE: No 'delete' is added for this variable since it is used in a 'return' or 'throw' statement:\nPart *returned = new Part();", body);
        // at the end of the loop body and before the break out of it
        Assert.Contains("{\ndelete inner;\nbreak;\n}\ninner->use();\ndelete inner;\n}", body);
        // before each return; nothing after the last
        Assert.Contains("{\ndelete kept;\nreturn nullptr;\n}\ndelete kept;\nreturn returned;\n}", body);
        Assert.Equal(2, body.Split('\n').Count(l => l == "delete kept;"));
        Assert.DoesNotContain("delete passed;", body);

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
        string[] vectors = PipelineTests.Convert(ArrayCode, true);
        Assert.Contains("std::vector<int> row = {1, 2};", PipelineTests.Lines(vectors[0]));
        Assert.Contains("std::vector<std::vector<int>> grid = std::vector<std::vector<int>>(3, std::vector<int>(4));", PipelineTests.Lines(vectors[1]));

        Options.CppOptions.ConvertArraysToVectors = false;
        try
        {
            string[] result = PipelineTests.Convert(ArrayCode, true);
            string[] header = PipelineTests.Lines(result[0]);
            string[] implementation = PipelineTests.Lines(result[1]);
            Assert.Contains("int *row = new int[] {1, 2};", header);
            Assert.Contains("Cell **cells = new Cell*[2];", header);
            Assert.Contains("virtual int fill(int *values);", header);
            // each given dimension allocated in turn; nested initializers are arrays of their own
            Assert.Contains("int **grid = [&] { auto array = new int*[3]; for (int i = 0; i < 3; i++) { array[i] = new int[4]; } return array; }();", implementation);
            Assert.Contains("int **nested = new int*[] {new int[] {1, 2}, new int[] {3}};", implementation);
            Assert.Contains("cells[0]->reset();", implementation);
            Assert.Contains("return fill(new int[] {1, 2 }) + values[0];", implementation);
            // the arrays are deleted as the objects are
            Assert.Contains("delete[] cells;", implementation);
            Assert.Contains("delete[] grid;", implementation);
        }
        finally
        {
            Options.CppOptions.ConvertArraysToVectors = true;
        }
    }
}
