/*
 * Java source is run through the whole converter, and the header and implementation texts it
 * produces are checked line by line. Convert sets App.Debugging and calls
 * ConvertJavaCodeToCSharp.ConvertCode, which returns the header and the .cpp text. Lines then
 * splits each text on CRLF and trims it, so an assertion matches a whole output line, or a run of
 * lines found with IndexOf, Skip and Take. The Options members are static and shared: xunit builds
 * a new instance for each test, so the constructor resets the three options every time, and tests
 * that change an option put it back in a finally block. Parser tests call
 * JavaCodeParser.ConvertJavaCodeToObjectModel directly and read what the last parse left in
 * JavaCodeModel.Current and JavaCodeParser.Literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JavaToCPlusConverter;
using JavaToCPlusConverter.JavaLanguageObjectModel;
using Xunit;

// The conversion of Java code to C++ through ConvertJavaCodeToCSharp.ConvertCode (parse, the five
// phases, .h/.cpp output), and the rules of the parser it rests on.
public class PipelineTests
{
    /// <summary>
    /// Java class shared by the separate-files and header-only tests. It covers a package and
    /// import, a leading comment, a base class, a string literal holding braces, a static final
    /// constant, a static counter, a constructor calling super, loops, a for-each, println
    /// concatenation, list calls, and a call through a newly created object.
    /// </summary>
    const string ClassCode = @"package demo.app;
import java.util.ArrayList;

// A counter of names.
public class Counter extends Base
{
	private int count;
	private String name = ""counter {1}"";
	private ArrayList<String> names = new ArrayList<String>();
	public static final int MAX = 10;
	private static int instances = 0;

	public Counter(String name)
	{
		super(name);
		this.name = name;
		instances++;
	}

	public void add(String item)
	{
		if (item.equals(""x""))
		{
			return;
		}
		for (int i = 0; i < MAX; i++)
		{
			count += i;
		}
		while (count > 100)
		{
			count--;
		}
		for (String n : names)
		{
			System.out.println(""name: "" + n + count);
		}
		names.add(item);
		boolean empty = names.isEmpty();
		Counter other = new Counter(""other"");
		other.reset();
	}

	protected void reset()
	{
		count = 0;
	}
}";

    /// <summary>
    /// Has an interface with one abstract method, a class implementing it, a static factory
    /// returning the class type, and variables of the Function and Runnable types holding lambdas
    /// that are then called.
    /// </summary>
    const string InterfaceCode = @"interface Shape
{
	double area();
}

class Circle implements Shape
{
	private double r;
	public double area()
	{
		return 3.14 * r * r;
	}
	public static Circle unit()
	{
		return new Circle();
	}
	public void apply()
	{
		java.util.function.Function<Integer, Integer> twice = x -> x * 2;
		Runnable hello = () -> System.out.println(""hi"");
		int y = twice.apply(3);
		hello.run();
	}
}";

    // The expected lines are those of the default options.
    public PipelineTests()
    {
        // StdWString is why every expected string type is std::wstring and every expected literal
        // has an L prefix. NarrowStringOption switches this to StdString and sets it back to this
        // value.
        Options.CppOptions.StringConversion = CPlusStringType.StdWString;
        // With this set, Function and Runnable variables become std::function, and calls such as
        // twice.apply(3) become twice(3), as InterfaceImplementationStaticMethodAndLambdas
        // expects.
        Options.JavaToCPlusOptions.FunctionalInterfacesToFunctionPointers = true;
        // RemoveClause drops a method's throws list. ThrowsClauseOption sets the other values in
        // turn and restores this one in its finally block.
        Options.JavaToCPlusOptions.ThrowsConversion = ThrowsClauseConversion.RemoveClause;
    }

    /// <summary>
    /// Index 0 of the result is the header and index 1 is the implementation. With separateFiles
    /// false, all output goes into the header and index 1 is an empty string. With includeComments
    /// false, Java comments are left out of the output.
    /// </summary>
    internal static string[] Convert(string code, bool separateFiles, bool includeComments = true)
    {
        string header, implementation;
        // On the test's own thread: the worker's completion is delivered through the message queue
        // of the thread that started it, which an xunit thread need not pump.
        App.Debugging = true;
        ConvertJavaCodeToCSharp.ConvertCode(code, includeComments, "", "", separateFiles, out header, out implementation);
        return new[] { header, implementation };
    }

    internal static string[] Lines(string code)
    {
        // The split is on "\r\n" only, and StringSplitOptions.None keeps empty lines as "", which
        // some tests match. For example, "\tint x = 0;\r\n}" gives ["int x = 0;", "}"]. A text
        // ending in CRLF would end with an empty element.
        return code.Split(new[] { "\r\n" }, StringSplitOptions.None).Select(l => l.Trim()).ToArray();
    }

    [Fact]
    public void ClassConvertsToDeclarationsInTheHeaderAndDefinitionsInTheCpp()
    {
        // true asks for a separate header and .cpp, so declarations and definitions are checked in
        // different arrays.
        string[] result = Convert(ClassCode, true);
        string[] header = Lines(result[0]);
        string[] implementation = Lines(result[1]);

        Assert.Equal("#pragma once", header[0]);
        Assert.Contains("#include <vector>", header);
        Assert.Contains("// A counter of names.", header);
        Assert.Equal(new[] { "namespace demo::app", "{" }, header.Skip(Array.IndexOf(header, "namespace demo::app")).Take(2));
        // The last element is "}" only when the text does not end with a line break, because Lines
        // keeps a trailing empty element.
        Assert.Equal("}", header.Last());
        Assert.Equal(new[] { "namespace demo::app", "{" }, implementation.Skip(Array.IndexOf(implementation, "namespace demo::app")).Take(2));
        Assert.Equal("}", implementation.Last());
        Assert.Contains("class Counter : public Base", header);
        Assert.Contains("private:", header);
        // Java fields start at zero
        Assert.Contains("int count = 0;", header);
        // The literal's braces and "{1}" pass through unchanged; only the L prefix is added.
        Assert.Contains("std::wstring name = L\"counter {1}\";", header);
        // The Java initializer "new ArrayList<String>()" leaves no initializer here: the vector is
        // held by value.
        Assert.Contains("std::vector<std::wstring> names;", header);
        // A static final int becomes a constexpr whose value stays in the class. The non-final
        // static on the next line is only declared, and its "= 0" moves to the definition in the
        // .cpp checked below.
        Assert.Contains("static constexpr int MAX = 10;", header);
        Assert.Contains("static int instances;", header);
        // String parameters become const references. add is declared virtual because it is neither
        // static, private nor final.
        Assert.Contains("Counter(const std::wstring &name);", header);
        Assert.Contains("virtual void add(const std::wstring &item);", header);
        Assert.Contains("protected:", header);

        Assert.Contains("int Counter::instances = 0;", implementation);
        // super(name) becomes a base-class initializer on the definition line.
        Assert.Contains("Counter::Counter(const std::wstring &name) : Base(name)", implementation);
        Assert.Contains("this->name = name;", implementation);
        Assert.Contains("void Counter::add(const std::wstring &item)", implementation);
        // String equals() becomes ==, with the literal argument given an L prefix.
        Assert.Contains("if (item == L\"x\")", implementation);
        Assert.Contains("for (int i = 0; i < MAX; i++)", implementation);
        Assert.Contains("while (count > 100)", implementation);
        Assert.Contains("for (std::wstring n : names)", implementation);
        // println becomes a wcout line ending in std::endl. Inside the concatenation, only the int
        // operand is wrapped in std::to_wstring; the string operands stay joined by +.
        Assert.Contains("std::wcout << L\"name: \" + n + std::to_wstring(count) << std::endl;", implementation);
        Assert.Contains("names.push_back(item);", implementation);
        Assert.Contains("bool empty = names.empty();", implementation);
        // A local of class type becomes a pointer, and the member call on it on the next line uses
        // ->.
        Assert.Contains("Counter *other = new Counter(L\"other\");", implementation);
        Assert.Contains("other->reset();", implementation);
    }

    // "Header files only": everything is in the header, method bodies inside the class.
    [Fact]
    public void HeaderFilesOnlyKeepsMethodBodiesInTheClass()
    {
        // With false, only the header is produced.
        string[] result = Convert(ClassCode, false);
        string[] header = Lines(result[0]);

        // The implementation must be exactly empty, not just whitespace.
        Assert.Equal("", result[1]);
        // With no .cpp to hold the definition, the static keeps its initializer in the class as an
        // inline static.
        Assert.Contains("inline static int instances = 0;", header);
        Assert.Contains("Counter(const std::wstring &name) : Base(name)", header);
        // The declaration line has no semicolon here. The brace on the next line shows the body
        // follows it inside the class, and no line contains a Counter:: qualified definition.
        int add = Array.IndexOf(header, "virtual void add(const std::wstring &item)");
        // add > 0 rules out -1 (the line was not found).
        Assert.True(add > 0);
        Assert.Equal("{", header[add + 1]);
        Assert.DoesNotContain(header, l => l.Contains("Counter::add"));
    }

    [Fact]
    public void InterfaceImplementationStaticMethodAndLambdas()
    {
        string[] result = Convert(InterfaceCode, true);
        string[] header = Lines(result[0]);
        string[] implementation = Lines(result[1]);

        // The Java interface becomes a plain class whose method is pure virtual.
        Assert.Contains("class Shape", header);
        Assert.Contains("virtual double area() = 0;", header);
        Assert.Contains("class Circle : public Shape", header);
        // The implementing method is marked override instead of virtual.
        Assert.Contains("double area() override;", header);
        // A static method returning the class type returns a pointer, and in the .cpp its name is
        // qualified with Circle::.
        Assert.Contains("static Circle *unit();", header);
        Assert.Contains("virtual void apply();", header);

        Assert.Contains("Circle *Circle::unit()", implementation);
        Assert.Contains("return new Circle();", implementation);
        // Function<Integer, Integer> becomes std::function<int(int)>, and the lambda captures by
        // reference and takes an auto parameter.
        Assert.Contains("std::function<int(int)> twice = [&] (auto x) { return x * 2; };", implementation);
        // The Runnable lambda gets a void() signature, and its println body is converted inside
        // the braces.
        Assert.Contains("std::function<void()> hello = [&] () { std::wcout << L\"hi\" << std::endl; };", implementation);
        Assert.Contains("int y = twice(3);", implementation);
        Assert.Contains("hello();", implementation);
    }

    /// <summary>
    /// Yields one theory case for each name of the Sample enum except EOF. The name is looked up
    /// again in EverySampleConverts.
    /// </summary>
    public static IEnumerable<object[]> SampleNames()
    {
        return Enum.GetNames(typeof(Sample)).Where(n => n != "EOF").Select(n => new object[] { n });
    }

    [Theory]
    [MemberData(nameof(SampleNames))]
    public void EverySampleConverts(string sample)
    {
        string source;
        // The source text of the named sample is returned through the out parameter.
        Samples.GetSource(sample, out source, false);

        string[] result = Convert(source, true);

        Assert.NotEqual("", result[0].Replace("#pragma once", "").Trim());
        // Neither output may contain the word "Tangible", in either file.
        Assert.DoesNotContain("Tangible", result[0] + result[1]);
    }

    // Functional interfaces become std::function, a lambda for an anonymous class of one; other
    // anonymous classes become local classes.
    [Fact]
    public void AnonymousClassesBecomeLambdasOrLocalClasses()
    {
        string source;
        // Reads the sample by name instead of an inline string, so what is checked depends on that
        // sample's text in Samples.
        Samples.GetSource("AnonymousInnerClasses", out source, false);

        string implementation = Convert(source, true)[1];

        // The anonymous class of a functional interface becomes a std::function holding a lambda.
        // The one of a non-functional type becomes a named local class deriving from it, with
        // override on its methods, and is created with new.
        Assert.Contains("std::function<void()> funcVar = [&] () {", implementation);
        Assert.Contains("class NonFunctionalAnonymousInnerClass1 : public NonFunctional", implementation);
        Assert.Contains("void method2(int i, bool b) override", implementation);
        Assert.Contains("NonFunctional *localVar = new NonFunctionalAnonymousInnerClass1();", implementation);
    }

    // An inner class holds its outer instance and reaches the outer instance fields and methods
    // through it; a static nested class does not.
    [Fact]
    public void InnerClassesReachOuterFieldsThroughTheOuterInstance()
    {
        // Covers an inner class with a constructor and an Inner nested in it, a local that hides
        // an outer field, a static outer field and method, calls to outer and own methods,
        // Outer.this, a static nested class, and an inner class deriving from another inner class.
        string code = @"public class Outer
{
	private int count;
	private String name = ""x"";
	private static int total;
	private Inner first = new Inner();
	public void make()
	{
		Inner in = new Inner(3);
	}
	public String label() { return name; }
	public static int twice(int v) { return v * 2; }
	class Inner
	{
		private int own;
		public Inner(int own)
		{
			this.own = own;
			count = own;
		}
		public void work(int n)
		{
			int count = n;
			own = count + total + n;
			System.out.println(name);
			int len = label().length() + twice(n);
			make();
			this.other();
			Outer self = Outer.this;
			Inner copy = new Inner(own);
			Deeper deeper = new Deeper();
		}
		void other() { }
		void make() { }
		class Deeper
		{
			void go() { count = own; other(); label(); Outer.this.count = Inner.this.own; }
		}
	}
	static class Nested
	{
		int k;
		void f() { total = k; }
	}
	class Base
	{
		int name;
		Base(int b) { name = b + count; }
	}
	class Derived extends Base
	{
		Derived() { super(2); name = count; }
	}
}";
        string[] result = Convert(code, true);
        string[] header = Lines(result[0]);
        string[] implementation = Lines(result[1]);

        // Inner holds an Outer pointer, and Deeper, nested in Inner, holds an Inner pointer, one
        // level up only.
        Assert.Contains("Outer *outerInstance;", header);
        // The outer instance is added as the first constructor parameter, ahead of the Java
        // parameters.
        Assert.Contains("Inner(Outer *outerInstance, int own);", header);
        Assert.Contains("Inner *outerInstance;", header);
        Assert.Contains("Deeper(Inner *outerInstance);", header);
        // A field initializer in Outer that creates an Inner passes this as the outer instance.
        Assert.Contains("Inner *first = new Inner(this);", header);
        // The static nested class has no outer instance, so no constructor is generated for it.
        Assert.DoesNotContain("Nested(", result[0]);

        Assert.Contains("Outer::Inner::Inner(Outer *outerInstance, int own) : outerInstance(outerInstance)", implementation);
        // In Inner's constructor, count names Outer's field, so it is reached through
        // outerInstance.
        Assert.Contains("outerInstance->count = own;", implementation);
        // The local count hides the outer field, so the next line uses it without a prefix. total
        // is static and is used directly.
        Assert.Contains("int count = n;", implementation);
        Assert.Contains("own = count + total + n;", implementation);
        Assert.Contains("std::wcout << outerInstance->name << std::endl;", implementation);
        Assert.Contains("Outer::Inner::Deeper::Deeper(Inner *outerInstance) : outerInstance(outerInstance)", implementation);
        // label() is an Outer instance method, reached through the pointer. twice is static and is
        // called unqualified.
        Assert.Contains("int len = outerInstance->label().length() + twice(n);", implementation);
        // Inner declares its own make(), so the call stays on Inner.
        Assert.Contains("make();", implementation);
        Assert.Contains("this->other();", implementation);
        // Outer.this becomes the stored pointer itself.
        Assert.Contains("Outer *self = outerInstance;", implementation);
        // An Inner created inside Inner passes Inner's own Outer pointer, not this.
        Assert.Contains("Inner *copy = new Inner(outerInstance, own);", implementation);
        // A Deeper created inside Inner passes this, because Deeper's outer instance is an Inner.
        Assert.Contains("Deeper *deeper = new Deeper(this);", implementation);
        // From Deeper, Outer's count and label() are two levels up (outerInstance->outerInstance),
        // while Inner's own and other() are one level up. Outer.this and Inner.this map to the
        // same chains.
        Assert.Contains("outerInstance->outerInstance->count = outerInstance->own; outerInstance->other(); outerInstance->outerInstance->label(); "
            + "outerInstance->outerInstance->count = outerInstance->own;", implementation);
        // The static nested class uses the static field directly.
        Assert.Contains("total = k;", implementation);
        // Outer's make() passes this when it creates an Inner.
        Assert.Contains("Inner *in = new Inner(this, 3);", implementation);

        // an inner base class gets the outer instance too; inherited fields hide outer ones
        Assert.Contains("Outer::Derived::Derived(Outer *outerInstance) : Base(outerInstance, 2), outerInstance(outerInstance)", implementation);
        // Base's int field name hides Outer's name, so it stays unqualified, while count still
        // comes from Outer.
        Assert.Contains("name = outerInstance->count;", implementation);
    }

    // A class that locks on its instance (synchronized methods, "synchronized (this)") gets a
    // mutex of its own to lock; locking on the class or on another object does not.
    [Fact]
    public void LockingOnTheInstanceLocksAMutexMember()
    {
        string source;
        Samples.GetSource("Locking", out source, false);
        string[] result = Convert(source, true);
        string[] header = Lines(result[0]);
        string[] implementation = Lines(result[1]);

        // The class that locks on its instance gets a mutex member named lockObject.
        Assert.Contains("std::mutex lockObject;", header);
        // Exactly two trimmed lines must lock lockObject. The Locking sample is what supplies the
        // instance locks these count.
        Assert.Equal(2, implementation.Count(l => l == "std::scoped_lock<std::mutex> lock(lockObject);"));
        // A lock on another object locks that object's name instead of the member.
        Assert.Contains("std::scoped_lock<std::mutex> lock(myInstanceObject);", implementation);
        // No lock on this may be left in the implementation.
        Assert.DoesNotContain("lock(this)", result[1]);

        string other = @"class T
{
	private Object guard = new Object();
	static synchronized void f() { }
	void g() { synchronized (guard) { } }
}";
        // A static synchronized method and a lock on another field give no lockObject. Both
        // outputs are joined so the check covers the header and the .cpp.
        Assert.DoesNotContain("lockObject", string.Join("", Convert(other, true)));
    }

    // Members of array elements are reached by the element type ("->" for pointers).
    [Fact]
    public void ArraysCastsAndCollectionCalls()
    {
        string code = @"class T
{
	private int[] values;
	private Cell[][] cells;
	int legacy[], plain;
	java.util.ArrayList<String>[] lists;
	void f(java.util.HashMap<String, Integer> map, double z, Cell[] row)
	{
		int[][] grid = new int[2][3];
		short[] small = {1, 2};
		int i = (int)(z);
		int n = values.length;
		map.put(""a"", i);
		if (map.containsKey(""a"")) { n = map.get(""a""); }
		cells[0][1].reset(); row[2].reset(); n = cells[0].length; lists[0].add(""x"");
	}
}";
        string[] result = Convert(code, true);
        string[] header = Lines(result[0]);
        string[] implementation = Lines(result[1]);

        // Arrays of a class type become nested vectors of pointers.
        Assert.Contains("std::vector<std::vector<Cell*>> cells;", header);
        // Brackets after the field name make legacy a vector. plain, in the same declaration,
        // stays an int and gets Java's zero start.
        Assert.Contains("std::vector<int> legacy;", header);
        Assert.Contains("int plain = 0;", header);
        // new int[2][3] becomes an outer vector of 2 elements, each an inner vector of 3.
        Assert.Contains("std::vector<std::vector<int>> grid = std::vector<std::vector<int>>(2, std::vector<int>(3));", implementation);
        Assert.Contains("std::vector<short> small = {1, 2};", implementation);
        // The parenthesized cast becomes static_cast.
        Assert.Contains("int i = static_cast<int>(z);", implementation);
        // Array length becomes size().
        Assert.Contains("int n = values.size();", implementation);
        // Elements of Cell arrays are pointers, so calls use ->. lists[0] is a vector held by
        // value, so add becomes push_back with a dot.
        Assert.Contains("cells[0][1]->reset(); row[2]->reset(); n = cells[0].size(); lists[0].push_back(L\"x\");", implementation);
        // put becomes an indexer assignment. containsKey becomes a find compared with end(), and
        // get becomes the indexer.
        Assert.Contains("map[L\"a\"] = i;", implementation);
        Assert.Contains("if (map.find(L\"a\") != map.end()) { n = map[L\"a\"]; }", implementation);
    }

    // Variable arguments are a vector parameter: the arguments of a call are packed into its
    // initializer, an array passed in their place is passed as it is.
    [Fact]
    public void VariableArgumentsArePackedIntoTheVector()
    {
        // sum takes only varargs, join has a fixed parameter before them, and run calls sum with
        // values, with none, with an array variable and with an array creation.
        string[] result = Convert(@"class Calc
{
	static int sum(int... values) { return values.length; }
	static String join(String sep, String... parts) { return sep; }
	int run(int[] some)
	{
		String s = join("","", ""a"", ""b"");
		return sum(1, 2, 3) + sum() + sum(some) + sum(new int[] {4, 5});
	}
}", true);
        // The varargs parameter becomes a vector passed by value, after the const-reference
        // string.
        Assert.Contains("static std::wstring join(const std::wstring &sep, std::vector<std::wstring> parts);", Lines(result[0]));
        string[] implementation = Lines(result[1]);
        Assert.Contains("return values.size();", implementation);
        // The loose arguments after the fixed one are packed into one vector initializer.
        Assert.Contains("std::wstring s = join(L\",\", std::vector<std::wstring> { L\"a\", L\"b\" });", implementation);
        // No arguments give an empty {}. An array variable and an explicit array creation are
        // passed as they are, with no new packing.
        Assert.Contains("return sum(std::vector<int> { 1, 2, 3 }) + sum({}) + sum(some) + sum(std::vector<int> {4, 5});", implementation);
    }

    [Fact]
    public void LoopsSwitchesOnEnumsAndBlockLambdas()
    {
        string code = @"class T
{
	enum Mode { ON, OFF }
	void f(java.util.ArrayList<String> names, Mode mode, int n, java.util.Map<String, Mode> modes)
	{
		for (java.util.Map.Entry<String, Mode> e : modes.entrySet()) { use(e.getKey(), e.getValue()); }
		int i;
		for (i = 0; i < n; i++) { }
		for (java.util.Iterator<String> it = names.iterator(); it.hasNext();)
		{
			String s = it.next();
		}
		switch (mode)
		{
			case ON:
				break;
		}
		String name = names.get(0);
		switch (name)
		{
			default:
				n = 0;
				break;
			case ""a"":
			case ""b"":
				n = 1;
				break;
		}
		StringBuilder sb = new StringBuilder();
		sb.append(n);
		Runnable r = () ->
		{
			go(sb.toString());
		};
	}
}";
        string[] implementation = Lines(Convert(code, true)[1]);

        // A loop over entrySet() runs over the map itself with auto; getKey and getValue become
        // first and second.
        Assert.Contains("for (auto e : modes) { use(e.first, e.second); }", implementation);
        Assert.Contains("for (i = 0; i < n; i++) { }", implementation);
        // A for loop over an Iterator becomes a const_iterator loop from begin() to end(), with
        // ++it added.
        Assert.Contains("for (std::vector<std::wstring>::const_iterator it = names.begin(); it != names.end(); ++it)", implementation);
        // next() becomes a dereference of the iterator.
        Assert.Contains("std::wstring s = *it;", implementation);
        // Enum constants in case labels are qualified with the enum name.
        Assert.Contains("case Mode::ON:", implementation);
        // a switch on a string becomes an if/else chain, default last
        int chain = Array.IndexOf(implementation, "if ((name == L\"a\") || (name == L\"b\"))");
        // chain > 0 shows the condition line was found. Both string cases share one condition
        // joined with ||.
        Assert.True(chain > 0);
        // The seven lines after the if are its block, then else and the default's block. The
        // breaks do not appear, and the default moves after the case even though it came first in
        // Java.
        Assert.Equal(new[] { "{", "n = 1;", "}", "else", "{", "n = 0;", "}" }, implementation.Skip(chain + 1).Take(7));
        // StringBuilder becomes a wstringstream, append becomes <<, and toString becomes str().
        Assert.Contains("std::wstringstream sb;", implementation);
        Assert.Contains("sb << n;", implementation);
        // A block lambda keeps its braces on their own lines, and the closing brace takes the
        // statement's semicolon.
        int lambda = Array.IndexOf(implementation, "std::function<void()> r = [&] ()");
        Assert.True(lambda > 0);
        Assert.Equal(new[] { "{", "go(sb.str());", "};" }, implementation.Skip(lambda + 1).Take(3));
    }

    // Each statement of a line is converted on its own: a declaration after another statement,
    // after a loop header or in a block on the line is a declaration too.
    [Fact]
    public void StatementsSharingALineAreEachConverted()
    {
        // Each line mixes a statement with a declaration, or has declarations inside loop, if and
        // else blocks, so each must be seen as a declaration.
        string code = @"class Boxy
{
	void f(int k)
	{
		k = 1; Boxy u = this;
		for (int i = 0; i < k; i++) { Boxy[] all = new Boxy[2]; }
		if (k > 0) { Boxy y = this; } else { int[][] deep = {{1}, {2, 3}}; Boxy z = this; }
		try { g(); } catch (Exception e) { g(); }
	}
	void g() { }
}";
        string[] implementation = Lines(Convert(code, true)[1]);

        // The declaration after "k = 1;" on the same line still becomes a pointer declaration.
        Assert.Contains("k = 1; Boxy *u = this;", implementation);
        Assert.Contains("for (int i = 0; i < k; i++) { std::vector<Boxy*> all = std::vector<Boxy*>(2); }", implementation);
        // A nested array initializer is kept as it is under a nested vector type.
        Assert.Contains("if (k > 0) { Boxy *y = this; } else { std::vector<std::vector<int>> deep = {{1}, {2, 3}}; Boxy *z = this; }", implementation);
        // catch of Exception becomes a catch of const std::runtime_error by reference.
        Assert.Contains("try { g(); } catch (const std::runtime_error &e) { g(); }", implementation);
    }

    // A finally after the closing brace of a try or catch block gets its to-do, the brace
    // staying before it.
    [Fact]
    public void FinallyAfterAClosingBraceGetsTheToDo()
    {
        // CRLF is written out so that Lines gives one element per Java line, and the braces stay
        // on the same lines as catch and finally.
        string code = "class Res\r\n{\r\n\tvoid f()\r\n\t{\r\n\t\ttry {\r\n\t\t\tg();\r\n\t\t} catch (Exception e) {\r\n\t\t\tg();\r\n\t\t} finally {\r\n\t\t\tg();\r\n\t\t}\r\n\t}\r\n\tvoid g() { }\r\n}";
        string[] implementation = Lines(Convert(code, true)[1]);

        // Plus one is the catch body "g();", and plus two is the "}" left when "} finally {" is
        // split.
        int end = Array.IndexOf(implementation, "} catch (const std::runtime_error &e) {") + 2;
        // The brace closes the catch block first, then the to-do line, and the finally body
        // follows as a plain block.
        Assert.Equal(new[] { "}", "//TODO: There is no equivalent to a 'finally' clause in C++, so the following code follows the 'try' block instead:", "{", "g();", "}" }, implementation.Skip(end).Take(5));
    }


    // Static finals of fundamental types are compile-time constants, other finals are const; the
    // fields of an interface are static finals.
    [Fact]
    public void ConstantsAndStaticFields()
    {
        // Config's field has no modifiers. K has a static final String, an instance final String
        // and a static with no initializer.
        string code = "interface Config\r\n{\r\n\tint SIZE = 5;\r\n}\r\nclass K\r\n{\r\n\tstatic final String TITLE = \"k\";\r\n\tfinal String id = \"x\";\r\n\tstatic int count;\r\n}";
        string[] result = Convert(code, true);
        string[] header = Lines(result[0]);
        string[] implementation = Lines(result[1]);

        // The interface field becomes a static constexpr, as a static final int would.
        Assert.Contains("static constexpr int SIZE = 5;", header);
        // A static final String is not a fundamental type, so it is only declared const in the
        // class, and its value goes to the definition in the .cpp.
        Assert.Contains("static const std::wstring TITLE;", header);
        // An instance final keeps its initializer in the class as a const member.
        Assert.Contains("const std::wstring id = L\"x\";", header);
        Assert.Contains("static int count;", header);
        Assert.Contains("const std::wstring K::TITLE = L\"k\";", implementation);
        // A static with no Java initializer is defined without a value.
        Assert.Contains("int K::count;", implementation);

        // In header-only mode the static const keeps its value as an inline static.
        Assert.Contains("inline static const std::wstring TITLE = L\"k\";", Lines(Convert(code, false)[0]));
    }

    // The string type option decides the string class, the literal prefix, the number
    // conversion and the output stream.
    [Fact]
    public void NarrowStringOption()
    {
        // This changes a shared option, so the finally block below restores it.
        Options.CppOptions.StringConversion = CPlusStringType.StdString;
        try
        {
            // Statements outside any class go into the header.
            string[] header = Lines(Convert("int n = 1;\r\nString s = \"a\" + n;\r\nSystem.out.println(s);", true)[0]);
            // With narrow strings the literal has no prefix and the number uses std::to_string;
            // the next line uses cout.
            Assert.Contains("std::string s = \"a\" + std::to_string(n);", header);
            Assert.Contains("std::cout << s << std::endl;", header);
        }
        finally
        {
            Options.CppOptions.StringConversion = CPlusStringType.StdWString;
        }
    }

    // The throws clause is left out, or becomes noexcept(false) or a dynamic exception
    // specification, as chosen in the options.
    [Theory]
    [InlineData("RemoveClause", "void f();", "void T::f()")]
    [InlineData("NoExcept", "void f() noexcept(false);", "void T::f() noexcept(false)")]
    [InlineData("LegacyThrow", "void f() throw(IOException, std::invalid_argument);", "void T::f() throw(IOException, std::invalid_argument)")]
    public void ThrowsClauseOption(string option, string declaration, string definition)
    {
        // The option name from InlineData is parsed into the enum by name.
        Options.JavaToCPlusOptions.ThrowsConversion = (ThrowsClauseConversion)Enum.Parse(typeof(ThrowsClauseConversion), option);
        try
        {
            // f is private, so the expected declarations have no virtual. IllegalArgumentException
            // maps to std::invalid_argument in the legacy form, and IOException keeps its name.
            string[] result = Convert("class T\r\n{\r\n\tprivate void f() throws IOException, IllegalArgumentException\r\n\t{\r\n\t}\r\n}", true);
            Assert.Contains(declaration, Lines(result[0]));
            Assert.Contains(definition, Lines(result[1]));
        }
        finally
        {
            // Restores the constructor's value even if an assertion failed.
            Options.JavaToCPlusOptions.ThrowsConversion = ThrowsClauseConversion.RemoveClause;
        }
    }

    // A Java main method gets a C++ main function calling it, with the arguments as strings.
    [Fact]
    public void MainMethodGetsAMainFunction()
    {
        string code = "package app;\r\npublic class Program\r\n{\r\n\tpublic static void main(String[] args)\r\n\t{\r\n\t}\r\n}";
        string[] implementation = Lines(Convert(code, true)[1]);

        // String[] args becomes a vector of strings passed by value.
        Assert.Contains("void Program::main(std::vector<std::wstring> args)", implementation);
        // outside the namespace
        int main = Array.IndexOf(implementation, "int main(int argc, char **argv)");
        // The three lines before main are two closing braces and a blank line, so main comes after
        // the namespace has closed.
        Assert.Equal(new[] { "}", "}", "" }, implementation.Skip(main - 3).Take(3));
        // Each argv entry is widened into a wstring and added to args.
        Assert.Contains("args.push_back(std::wstring(arg.begin(), arg.end()));", implementation);
        // The line before the last calls the Java main, qualified with the app namespace.
        Assert.Equal("app::Program::main(args);", implementation[implementation.Length - 2]);
    }

    // Code with statements outside of any method converts as a method body.
    [Fact]
    public void StatementSnippetConvertsAsBlock()
    {
        string code = "int total = 0;\r\nfor (int v : java.util.List.of(1, 2))\r\n{\r\n\ttotal += v;\r\n}\r\nSystem.out.println(total);";

        // The parsed model must count as having code to convert, even though it has no class.
        Assert.True(JavaTypeConversion.ContainsCodeToBeConverted(JavaCodeParser.ConvertJavaCodeToObjectModel(code, out _, true, true, "", false)));
        string[] header = Lines(Convert(code, true)[0]);

        Assert.Contains("int total = 0;", header);
        // java.util.List.of is kept as written.
        Assert.Contains("for (int v : java.util.List.of(1, 2))", header);
        Assert.Contains("std::wcout << total << std::endl;", header);
    }

    [Fact]
    public void EmptyCodeGivesEmptyOutput()
    {
        string[] result = Convert("  \r\n ", true);
        Assert.Equal("", result[0]);
        Assert.Equal("", result[1]);
    }

    // Parser rules.

    [Fact]
    public void BracesAndSemicolonsInsideLiteralsAndCommentsDoNotEndMembers()
    {
        // Braces and semicolons appear inside string, char, line-comment and block-comment text.
        // None of them may end a member or the class.
        string code = "class A\r\n{\r\n\tString s = \"};{\"; // }\r\n\tchar c = '{';\r\n\t/* } ; */\r\n\tvoid f() { String t = \"}\"; }\r\n\tint after;\r\n\t// last {\r\n}\r\n// end";
        int errors;
        // This only parses. The result is read from JavaCodeModel.Current.
        JavaCodeParser.ConvertJavaCodeToObjectModel(code, out errors, true, true, "", false);
        JavaTypeDeclaration type = JavaCodeModel.Current.Types.Single();

        Assert.Equal(0, errors);
        // Exactly four members, in source order, show that no literal or comment split or ended
        // one.
        Assert.Equal(new[] { "s", "c", "f", "after" }, type.Members.Select(m => m.Name));
        // The trailing comment is kept as a key into the Literals table, which holds its text.
        Assert.Equal("// }", JavaCodeParser.Literals[type.Members[0].TrailingComment]);
        // The block comment before f is f's single leading comment.
        Assert.Equal("/* } ; */", JavaCodeParser.Literals[type.Members[2].LeadingComments.Single()]);

        string[] header = Lines(Convert(code, false)[0]);
        Assert.Contains("std::wstring s = L\"};{\"; // }", header);
        // A Java char becomes wchar_t, with an L-prefixed literal.
        Assert.Contains("wchar_t c = L'{';", header);
        Assert.Contains("/* } ; */", header);
        Assert.Contains("std::wstring t = L\"}\";", header);
        // The comment inside the class stays before the class's closing "};", and the comment
        // after the class stays last, after a blank line.
        Assert.Equal(new[] { "// last {", "};", "", "// end" }, header.Skip(header.Length - 4));
    }

    [Fact]
    public void CommentsAreLeftOutWithoutIncludeComments()
    {
        string code = "class A\r\n{\r\n\t// note {\r\n\tint /* inline */x;\r\n}";
        // The third argument, false, leaves comments out of the output.
        string header = Convert(code, true, false)[0];

        Assert.DoesNotContain("note", header);
        Assert.DoesNotContain("inline", header);
        // Leaving out the inline comment must still leave the declaration whole.
        Assert.Contains("int x = 0;", header);
    }

    // Incomplete code (as while typing) converts as far as it goes; the stages are called one by
    // one here because the worker would hide an exception.
    [Theory]
    [InlineData("public <")]
    [InlineData("class A<T\r\n{")]
    [InlineData("class A\r\n{\r\n\tprivate List<Str")]
    [InlineData("class A\r\n{\r\n\tvoid f(java.util.List<String> names)\r\n\t{\r\n\t\tfor (java.util.Iterator<String> it = names.iterator(); it.hasNext();)")]
    public void IncompleteCodeConvertsWithoutException(string code)
    {
        int errors;
        string model = JavaCodeParser.ConvertJavaCodeToObjectModel(code, out errors, true, true, "", false);
        // The five phases run in the order that ConvertCode is expected to use. Any exception here
        // fails the test directly.
        foreach (ReferenceContext phase in new[] { ReferenceContext.TypesAndStaticMembers, ReferenceContext.BaseClasses, ReferenceContext.Members, ReferenceContext.BaseInterfaceMembers, ReferenceContext.BaseClassMembers })
        {
            JavaTypeConversion.ApplyConversions(model, phase, false, "", "");
        }
        string header, implementation;
        CSharpConvert.ConvertObjectModelToCSharp(model, false, false, null, false, true, out header, out implementation, "", "");

        // Each of these snippets must count at least one parse error.
        Assert.True(errors > 0);
        // Converting the joined model text must still give non-empty output.
        Assert.NotEqual("", CSharpConvert.ConvertObjectModelTextToCSharp(header + implementation, false, "", true));
    }

    [Fact]
    public void UnterminatedLiteralsCommentsAndBracesAreCountedAsErrors()
    {
        int errors;
        // A string, a block comment and two braces are left open, and the error count must be
        // exactly three.
        JavaCodeParser.ConvertJavaCodeToObjectModel("class A\r\n{\r\n\tString s = \"open;\r\n\tvoid f() {\r\n/* open", out errors, true, true, "", false);
        Assert.Equal(3, errors);
        // The class is still recorded with its name despite the errors.
        Assert.Equal("A", JavaCodeModel.Current.Types.Single().Name);
    }

    [Fact]
    public void NestedClassesAreQualifiedByTheirOuterClasses()
    {
        string code = "class Outer\r\n{\r\n\tstatic class Inner\r\n\t{\r\n\t\tclass Deepest\r\n\t\t{\r\n\t\t\tvoid run() { }\r\n\t\t}\r\n\t}\r\n\tInner make() { return new Inner(); }\r\n}";
        string[] result = Convert(code, true);

        // NestedTypes holds only the direct children, so Deepest is listed under Inner, not under
        // Outer.
        Assert.Equal(new[] { "Inner" }, JavaCodeModel.Current.Types.Single().NestedTypes.Select(t => t.Name));
        Assert.Contains("void Outer::Inner::Deepest::run()", Lines(result[1]));
        // A nested return type is qualified with its outer class in the out-of-class definition.
        Assert.Contains("Outer::Inner *Outer::make()", Lines(result[1]));
        Assert.Contains("class Deepest", Lines(result[0]));
    }

    // An annotation with arguments before a nested type leaves it a type, not a member.
    [Fact]
    public void AnnotatedNestedTypesStayTypes()
    {
        string code = "public abstract class Box<T>\r\n{\r\n\t@SuppressWarnings(\"unchecked\")\r\n\tstatic class Leaf { int n; }\r\n\t@Deprecated(since = \"9\") interface Cb { void g(); }\r\n\tabstract T get();\r\n}";
        string[] header = Lines(Convert(code, true)[0]);

        // Both annotated declarations are nested types. Annotations with arguments come before
        // each of them.
        Assert.Equal(new[] { "Leaf", "Cb" }, JavaCodeModel.Current.Types.Single().NestedTypes.Select(t => t.Name));
        Assert.Contains("class Leaf", header);
        Assert.Contains("class Cb", header);
        // The method of the annotated interface is still pure virtual.
        Assert.Contains("virtual void g() = 0;", header);
    }

    [Fact]
    public void GenericsBecomeTemplatesWithTheirArgumentsConverted()
    {
        string code = "class Box<K, V extends Comparable<V>> extends Base<K> implements Holder<java.util.List<V>>\r\n{\r\n\tjava.util.Map<K, java.util.List<Integer>> items;\r\n\tpublic <T> T first(T[] all) { return all[0]; }\r\n\tstatic class Counter { static int count; }\r\n}\r\ninterface Holder<X> { }\r\nclass Base<Y> { }";
        string[] result = Convert(code, true);
        string[] header = Lines(result[0]);
        JavaTypeDeclaration box = JavaCodeModel.Current.Types[0];

        // The model keeps the type parameter, base class and interface text as written, bounds
        // included.
        Assert.Equal("<K, V extends Comparable<V>>", box.TypeParameters);
        Assert.Equal("Base<K>", box.BaseClass);
        Assert.Equal(new[] { "Holder<java.util.List<V>>" }, box.Interfaces);
        // The bound "extends Comparable<V>" is dropped from the template parameters.
        Assert.Contains("template<typename K, typename V>", header);
        // The interface becomes a second public base, with List converted inside its type
        // argument.
        Assert.Contains("class Box : public Base<K>, public Holder<std::vector<V>>", header);
        // Map becomes unordered_map, and Integer becomes int inside the vector.
        Assert.Contains("std::unordered_map<K, std::vector<int>> items;", header);
        Assert.Contains("template<typename T>", header);
        // The generic method gets its own template line, and T[] becomes vector<T>.
        Assert.Contains("T first(std::vector<T> all)", header);
        // a static field of a class inside a template is defined in the header
        Assert.Contains("inline static int count;", header);
        // A template class needs all its code in the header, so the .cpp is empty.
        Assert.Equal("", result[1]);
    }

    // Java methods are virtual unless static, private or final; an overriding method says so.
    [Fact]
    public void VirtualAndOverrideFollowTheBaseClasses()
    {
        string code = "abstract class B\r\n{\r\n\tabstract void a();\r\n\tvoid b() { }\r\n\tfinal void c() { }\r\n\tprivate void d() { }\r\n}\r\nclass D extends B\r\n{\r\n\tvoid a() { }\r\n\tvoid e() { }\r\n}";
        string[] header = Lines(Convert(code, true)[0]);

        // The abstract method is pure virtual, b is virtual, and the final and private methods are
        // not.
        Assert.Contains("virtual void a() = 0;", header);
        Assert.Contains("virtual void b();", header);
        Assert.Contains("void c();", header);
        Assert.Contains("void d();", header);
        Assert.Contains("class D : public B", header);
        // D's a overrides B's a, so it is marked override. e is new and is virtual.
        Assert.Contains("void a() override;", header);
        Assert.Contains("virtual void e();", header);
    }

    // A method overrides only one of the same parameter types: f(long) does not override
    // f(int), a parameter of a type parameter's type takes the type argument.
    [Fact]
    public void OverridingNeedsTheSameParameterTypes()
    {
        string code = "class B<T>\r\n{\r\n\tvoid f(int x) { }\r\n\tvoid g(String s, int[] a) { }\r\n\tvoid h(T t) { }\r\n}\r\nclass D extends B<String>\r\n{\r\n\tvoid f(long x) { }\r\n\tvoid g(String s, int[] a) { }\r\n\tvoid h(String t) { }\r\n}";
        string[] header = Lines(Convert(code, true)[0]);

        // Java long becomes long long. f(long) does not match f(int), so it is a new virtual
        // method.
        Assert.Contains("virtual void f(long long x);", header);
        // g has the same parameter types as B's g, arrays included, so it is marked override.
        Assert.Contains("void g(const std::wstring &s, std::vector<int> a) override;", header);
        // With D extending B<String>, B's h(T) counts as h(String), so D's h overrides it.
        Assert.Contains("void h(const std::wstring &t) override;", header);
    }

    // C++ allows no field and method of one class to share a name: the field is renamed, where
    // its class uses it too (not where a parameter of that name hides it, nor the method calls).
    [Fact]
    public void AFieldNamedLikeAMethodIsRenamed()
    {
        string[] result = Convert(@"public class Box
{
	private int size;
	public static final int MAX = 3;
	public int size() { return size; }
	public static int MAX() { return Box.MAX; }
	public void setSize(int size) { this.size = size; int n = size(); }
}", true);
        // Both the instance field and the static constant get the _Renamed suffix, while the
        // methods keep their names.
        Assert.Contains("int size_Renamed = 0;", result[0]);
        Assert.Contains("virtual int size();", result[0]);
        // The field's uses in the class follow the rename, this->size included. The parameter size
        // that hides the field, and the call size(), keep their names.
        Assert.Contains("return size_Renamed;", result[1]);
        Assert.Contains("this->size_Renamed = size;", result[1]);
        Assert.Contains("int n = size();", result[1]);
        Assert.Contains("static constexpr int MAX_Renamed = 3;", result[0]);
        // A qualified use, Box.MAX, follows the rename too.
        Assert.Contains("return Box::MAX_Renamed;", result[1]);
    }

    // A field named like a method without parameters that its class inherits is renamed too: in
    // C++ it would hide the method.
    [Fact]
    public void AFieldNamedLikeAnInheritedMethodIsRenamed()
    {
        string header = Convert(@"class Base { int size() { return 0; } }
class Bag extends Base
{
	private int size = 2;
	int twice() { return size * 2 + size(); }
}", false)[0];
        // Bag declares no size() method itself. The inherited parameterless size() alone causes
        // the rename.
        Assert.Contains("int size_Renamed = 2;", header);
        Assert.Contains("return size_Renamed * 2 + size();", header);
    }

    // A null compared with or given to a variable of a type held by value is that type's empty
    // value; a diamond given to one takes its type arguments.
    [Fact]
    public void NullAndDiamondsGivenToValuesTakeTheirType()
    {
        string header = Convert(@"import java.util.*;
class T
{
	private ArrayList<String> names;
	private String label;
	void f()
	{
		names = null;
		ArrayList<Integer> list = new ArrayList<>();
		list = new ArrayList<>();
		Optional<String> o = null;
		boolean empty = label == null || null != label;
	}
}", false)[0];
        string[] lines = Lines(header);
        // Assigning null to a vector held by value gives a default-constructed vector.
        Assert.Contains("names = std::vector<std::wstring>();", lines);
        // The diamond takes the declared type argument, Integer converted to int.
        Assert.Contains("list = std::vector<int>();", lines);
        // Optional becomes std::optional, and null given to it becomes std::nullopt.
        Assert.Contains("std::optional<std::wstring> o = std::nullopt;", lines);
        // A String compared with null, on either side, is compared with an empty string instead.
        Assert.Contains("bool empty = label == L\"\" || L\"\" != label;", lines);
    }

    // A type that the options file allocates on the stack is held by value.
    [Fact]
    public void StackAllocationTypesOfTheOptionsFileAreHeldByValue()
    {
        TorbeLio.Save();
        // After Save, the options text is read back from the profile folder file named after
        // App.ProductName.
        string options = System.IO.File.ReadAllText(System.IO.Path.Combine(TorbeLio.ProfileFolder, App.ProductName + ".opt"));
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "stack-types.opt");
        // The demo.Point entry is inserted right after the opening stack_allocation_types tag of a
        // temporary copy.
        System.IO.File.WriteAllText(path, options.Replace("<stack_allocation_types>", "<stack_allocation_types><type><fully_qualified_type>demo.Point</fully_qualified_type></type>"));
        try
        {
            // Loading the edited copy must succeed before conversion uses it.
            Assert.True(TorbeLio.TryLoadOptionsFile(path));
            string header = Convert("class Point { Point(int x) { } }\r\nclass Line { Point start; Line other; void f() { Point p = new Point(1); } }", false)[0];
            string[] lines = Lines(header);
            // A Point field is held by value with no initializer. A Line field stays a pointer,
            // set to nullptr.
            Assert.Contains("Point start;", lines);
            Assert.Contains("Line *other = nullptr;", lines);
            // new Point(1) becomes a value construction without new.
            Assert.Contains("Point p = Point(1);", lines);
        }
        finally
        {
            // Clearing the list in finally keeps later tests converting Point-like types to
            // pointers.
            StackAllocationTypes.Clear();
        }
    }

    // A while loop on an iterator runs up to end(), each next() advancing it.
    [Fact]
    public void IteratorWhileLoopAdvancesOnNext()
    {
        string implementation = Convert(@"import java.util.*;
public class Walk
{
	public void run(ArrayList<String> list)
	{
		Iterator<String> it = list.iterator();
		while (it.hasNext())
		{
			String s = it.next();
		}
	}
}", true)[1];
        // hasNext() becomes a comparison with the list's end(), using the list the iterator came
        // from.
        Assert.Contains("while (it != list.end())", implementation);
        // next() becomes a dereference with post-increment, so each call moves the iterator on.
        Assert.Contains("std::wstring s = *it++;", implementation);
    }

    // Java names that are C++ keywords are renamed with the keyword renaming tag, as a suffix or
    // a prefix as chosen, wherever they are used; Java's own keywords and library names stay.
    [Fact]
    public void NamesThatAreCppKeywordsAreRenamed()
    {
        // Package segment, class, field, parameter and local names are all C++ keywords.
        const string code = @"package app.export;
public class union
{
	private int delete = 3;
	public void grow(int register)
	{
		int auto = register + delete;
		this.delete = auto;
		union u = this;
	}
}";
        // The current renaming settings are saved so the finally block can restore them.
        bool suffix = Options.KeywordRenaming.UseSuffix;
        string tag = Options.KeywordRenaming.Token;
        try
        {
            Options.KeywordRenaming.Token = "_Keyword";
            Options.KeywordRenaming.UseSuffix = true;
            string[] result = Convert(code, true);
            // The keyword package segment is renamed inside the namespace name too.
            Assert.Contains("namespace app::export_Keyword", result[0]);
            Assert.Contains("class union_Keyword", result[0]);
            Assert.Contains("int delete_Keyword = 3;", result[0]);
            Assert.Contains("void union_Keyword::grow(int register_Keyword)", result[1]);
            Assert.Contains("int auto_Keyword = register_Keyword + delete_Keyword;", result[1]);
            Assert.Contains("this->delete_Keyword = auto_Keyword;", result[1]);
            // The class name's uses as a type are renamed as well.
            Assert.Contains("union_Keyword *u = this;", result[1]);

            Options.KeywordRenaming.UseSuffix = false;
            // With UseSuffix false, the same token goes in front of the name.
            Assert.Contains("int _Keyworddelete = 3;", Convert(code, true)[0]);
        }
        finally
        {
            Options.KeywordRenaming.UseSuffix = suffix;
            Options.KeywordRenaming.Token = tag;
        }
    }

    // A nested class's own type parameter of the outer's name is another parameter: C++ lets no
    // template parameter shadow the outer's, so the nested class's one is renamed.
    [Fact]
    public void NestedGenericClassRenamesATypeParameterOfTheOutersName()
    {
        string[] header = Lines(Convert("public class Tree<T>\r\n{\r\n\tprivate Leaf<T> root;\r\n\tstatic class Leaf<T>\r\n\t{\r\n\t\tLeaf<T> next;\r\n\t\tT get(T v) { T w = v; return w; }\r\n\t}\r\n}", true)[0]);
        // After the first two lines, the outer template keeps T and the nested Leaf's own T
        // becomes T1.
        Assert.Equal(new[] { "template<typename T>", "class Tree", "{", "public:", "template<typename T1>", "class Leaf" }, header.Skip(2).Take(6));
        // Inside Leaf, every use of its T, including Leaf<T> and the locals, becomes T1.
        Assert.Contains("Leaf<T1> *next = nullptr;", header);
        Assert.Contains("virtual T1 get(T1 v)", header);
        Assert.Contains("T1 w = v; return w;", header);
        // Outer's field of type Leaf<T> keeps the outer T.
        Assert.Contains("Leaf<T> *root = nullptr;", header);
    }

    // Brackets after a local variable's name (C style) make it an array as brackets after the type do.
    [Fact]
    public void ArrayBracketsAfterALocalVariablesNameBelongToItsType()
    {
        string[] implementation = Lines(Convert("class Point { }\r\nclass Arr\r\n{\r\n\tvoid f()\r\n\t{\r\n\t\tPoint all[] = new Point[2];\r\n\t\tint nums [] = {1, 2};\r\n\t\tint n = all.length;\r\n\t}\r\n}", true)[1]);
        // Brackets after the local name, with or without a space before them, make a vector, and
        // length becomes size() for it.
        Assert.Contains("std::vector<Point*> all = std::vector<Point*>(2);", implementation);
        Assert.Contains("std::vector<int> nums = {1, 2};", implementation);
        Assert.Contains("int n = all.size();", implementation);
    }

    // Iterable has no C++ counterpart but the container type its variables become: it is no base class.
    [Fact]
    public void ImplementingIterableGivesNoContainerBaseClass()
    {
        string[] header = Lines(Convert("interface Shape { }\r\nclass Bag<T> implements Iterable<T>, Shape\r\n{\r\n\tpublic java.util.Iterator<T> iterator() { return null; }\r\n}", true)[0]);
        // Iterable is left out of the bases with a to-do line naming it, and the other interface
        // remains a public base.
        Assert.Contains("//TODO: The implemented interface is not converted to C++: Iterable<T>", header);
        Assert.Contains("class Bag : public Shape", header);
    }
}
