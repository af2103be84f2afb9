using System;
using System.Collections.Generic;
using System.Linq;
using JavaToCPlusConverter;
using JavaToCSharpConverter;
using Xunit;

// TypeSearch: the fields and methods of each class and the C++ names of the fields that clash
// there, as the conversion uses them.
public class Core4TypeSearchTests
{
    public Core4TypeSearchTests()
    {
        Options.CppOptions.StringConversion = CPlusStringType.StdWString;
        Options.General.ConflictRenamingTag = "_Renamed";
        Options.General.ConflictRenamingTagIsSuffix = true;
    }

    const string PointCode = @"public class Point {
    private int Point = 1;
    private int size = 0;
    public int size() { return size; }
    public Point() { this.Point = 2; }
    public int get() { return Point + size; }
    public Point copy() {
        Point p = new Point();
        p.Point = Point;
        return (Point) p;
    }
}";

    [Fact]
    public void FieldNamedLikeItsClassIsRenamedWithANote()
    {
        string[] result = PipelineTests.Convert(PointCode, true);
        string[] header = PipelineTests.Lines(result[0]);
        string[] implementation = PipelineTests.Lines(result[1]);

        int field = Array.IndexOf(header, "int Point_Renamed = 1;");
        Assert.True(field > 0);
        Assert.Equal("//NOTE: This member was renamed since members cannot have the same name as their enclosing type in C++:", header[field - 1]);
        Assert.Contains("this->Point_Renamed = 2;", implementation);
        Assert.Contains("return Point_Renamed + size_Renamed;", implementation);
        // the constructor and the uses of the class as a type keep the class name
        Assert.Contains("Point();", header);
        Assert.Contains("Point *p = new Point();", implementation);
        Assert.Contains("p->Point_Renamed = Point_Renamed;", implementation);
        Assert.Contains("return dynamic_cast<Point*>(p);", implementation);
    }

    [Fact]
    public void FieldNamedLikeAMethodGetsItsNote()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(PointCode, true)[0]);

        int field = Array.IndexOf(header, "int size_Renamed = 0;");
        Assert.Equal("//NOTE: This field was renamed since a field cannot have the same name as a method in C++:", header[field - 1]);
        Assert.Contains("virtual int size();", header);
    }

    // The mutex member of a class that locks on its instance is "lockObject": a Java field of that
    // name is renamed so the two do not clash.
    [Fact]
    public void FieldNamedLikeAConverterMemberIsRenamed()
    {
        string code = @"public class Account {
    private Object lockObject;
    public synchronized void reset() { lockObject = null; }
}";
        string[] result = PipelineTests.Convert(code, true);
        string[] header = PipelineTests.Lines(result[0]);

        Assert.Contains("std::mutex lockObject;", header);
        Assert.Contains("std::any lockObject_Renamed;", header);
        Assert.Contains("lockObject_Renamed = std::any();", PipelineTests.Lines(result[1]));
        Assert.DoesNotContain(header, l => l.StartsWith("//NOTE:"));
    }

    // A method named like a member the converter adds (the mutex of a class that locks on itself)
    // is renamed, and so are its calls: bare, after "this.", from an inner class, through another
    // instance.
    [Fact]
    public void MethodNamedLikeAConverterMemberIsRenamedWithItsCalls()
    {
        string code = @"public class Account {
    private int balance;
    public int lockObject() { return balance; }
    public synchronized void add(int amount) { balance += amount + lockObject() + this.lockObject(); }
    class Audit { int check(Account other) { return lockObject() + other.lockObject(); } }
}";
        string[] header = PipelineTests.Lines(PipelineTests.Convert(code, false)[0]);

        Assert.Contains("std::mutex lockObject;", header);
        Assert.Contains("virtual int lockObject_Renamed()", header);
        Assert.Contains("balance += amount + lockObject_Renamed() + this->lockObject_Renamed();", header);
        Assert.Contains("return outerInstance->lockObject_Renamed() + other->lockObject_Renamed();", header);
    }

    // A local named like a member the converter adds takes the name TypeSearch gives it, in its
    // declaration, its uses and its delete statement; it hides the field of its name.
    [Fact]
    public void LocalNamedLikeAConverterMemberIsRenamedWithItsUses()
    {
        string code = @"public class Node {
    private int outerInstance;
    void f() {
        Node lockObject = new Node();
        int outerInstance = 2;
        lockObject.f();
        System.out.println(outerInstance);
    }
}";
        string[] header = PipelineTests.Lines(PipelineTests.Convert(code, false)[0]);

        Assert.Contains("Node *lockObject_Renamed = new Node();", header);
        Assert.Contains("lockObject_Renamed->f();", header);
        Assert.Contains("delete lockObject_Renamed;", header);
        Assert.Contains("int outerInstance_Renamed = 2;", header);
        Assert.Contains("std::wcout << outerInstance_Renamed << std::endl;", header);
    }

    // The renamed fields of outer classes are renamed in the inner classes too, at every level
    // and through "Outer.this", not where a parameter of the name hides them.
    [Fact]
    public void OuterClassFieldsAreRenamedInInnerClasses()
    {
        string code = @"public class Outer {
    private int Outer = 1;
    private static int lockObject = 2;
    class Inner {
        int get(int lockObject) { return Outer + Outer.this.Outer + lockObject; }
        class Deepest { int twice() { return Outer * 2 + lockObject; } }
    }
}";
        string[] header = PipelineTests.Lines(PipelineTests.Convert(code, false)[0]);

        Assert.Contains("return outerInstance->Outer_Renamed + outerInstance->Outer_Renamed + lockObject;", header);
        Assert.Contains("return outerInstance->outerInstance->Outer_Renamed * 2 + lockObject_Renamed;", header);
    }

    // The type hierarchy TypeSearch keeps: a method of an anonymous class overrides one of its
    // parameter types that its base class or a base of that declares, not one of other parameter
    // types; a static member of a type of the unit is reached through the type.
    [Fact]
    public void AnonymousClassOverridesWhatItsBasesDeclare()
    {
        string code = @"interface Shape { double area(); }
abstract class Base implements Shape { static int made = 0; abstract void scale(int f); }
class Use {
    Shape make() {
        return new Base() {
            public double area() { return Base.made; }
            void scale(int f) { }
            void scale(double f) { }
        };
    }
}";
        string[] header = PipelineTests.Lines(PipelineTests.Convert(code, false)[0]);

        Assert.Contains("double area() override", header);
        Assert.Contains("return Base::made;", header);
        Assert.Contains("void scale(int f) override", header);
        Assert.Contains("void scale(double f)", header);

        // A qualified type is kept under the key that its lookups derive from its name.
        TypeSearch.Instance.AddTypeToHierarchy("class shapes.Circle extends Base", "shapes.Circle", "", 0);
        Assert.True(TypeSearch.Instance.IsTypeInHierarchy("shapes.Circle"));
    }


    // Within one class; a field met after the method, or a method met after the field, is the
    // field that is renamed; a constructor shares the class name without clashing, and the same
    // names in another class do not clash.
    [Fact]
    public void ConflictsAreFoundInEitherOrderWithinOneClass()
    {
        TypeSearch search = TypeSearch.Instance;
        search.InitializeNamespaceHelpers();
        ClassStack.Instance.PushClass("Box", new List<string>(), null, TypeKind.ClassType, "", false, false, false, new List<string>());
        try
        {
            VariableNode early = search.AddField("width", false, "Box", "int", false, false, false, "private", "", false, "");
            search.AddMethod("public Box(int width)", "Box", false, false, false);
            search.AddMethod("public int width()", "Box", false, false, false);
            search.AddMethod("public int height()", "Box", false, false, false);
            VariableNode late = search.AddField("height", false, "Box", "int", false, false, false, "private", "", false, "");
            VariableNode box = search.AddField("Box", true, "Box", "int", false, false, false, "static", "", false, "");
            VariableNode free = search.AddField("depth", false, "Box", "int", false, false, false, "", "", false, "");

            Assert.Equal(NameConflict.FieldSameNameAsClassMethod, early.Conflict);
            Assert.Equal("width_Renamed", early.NewName);
            Assert.Equal(NameConflict.FieldSameNameAsClassMethod, late.Conflict);
            Assert.Equal("height_Renamed", late.NewName);
            Assert.Equal(NameConflict.MemberSameNameAsEnclosingType, box.Conflict);
            Assert.Equal(NameConflict.None, free.Conflict);
            Assert.Equal("", free.NewName);
            Assert.True(search.Methods["Box"].Single(m => m.Name == "Box").IsConstructor);
        }
        finally
        {
            ClassStack.Instance.PopClass();
        }

        ClassStack.Instance.PushClass("Other", new List<string>(), null, TypeKind.ClassType, "", false, false, false, new List<string>());
        try
        {
            VariableNode other = search.AddField("width", false, "Other", "int", false, false, false, "", "", false, "");
            Assert.Equal(NameConflict.None, other.Conflict);
        }
        finally
        {
            ClassStack.Instance.PopClass();
        }
    }
}
