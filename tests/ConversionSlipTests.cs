using System.Linq;
using Xunit;

// Common Java that converted to wrong or broken C++, through the program's conversion.
public class ConversionSlipTests
{
    // The .cpp part includes its own header, named after the file's public type, before the library headers.
    [Fact]
    public void ImplementationIncludesItsOwnHeaderFirst()
    {
        string implementation = PipelineTests.Convert("public class Account\r\n{\r\n\tprivate double balance;\r\n\tpublic void deposit(double amount)\r\n\t{\r\n\t\tSystem.out.println(\"n=\" + balance);\r\n\t}\r\n}", true)[1];
        Assert.StartsWith("#include \"Account.h\"\r\n#include <string>\r\n", implementation);
    }

    // An operand next to a string that is no string gets its string form: a number or an element of a
    // number array through to_wstring, a boolean as true or false, an object through its toString(),
    // a call of a method of the unit by the type it returns (also one its base declares), a character of a string as a string; appends chained to a StringBuilder's append are streamed in turn.
    [Fact]
    public void StringsAreBuiltFromTheStringFormOfEachPart()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Point { double x() { return 0; } }
class Strs extends Point
{
	private Point obj;
	int count(int n) { return n; }
	String run(java.util.List<String> list, int[] values, boolean flag)
	{
		String result = """";
		result += values[0];
		String a = ""n="" + list.size() + "" of "" + values.length;
		String c = ""v "" + 2.5 + "" ok="" + flag + "" a"" + obj;
		String d = ""c "" + count((1 + 2)) + "" x "" + obj.x() + x() + "" "" + a.trim();
		String e = ""i "" + a.charAt(0) + "" of "" + a;
		StringBuilder sb = new StringBuilder();
		sb.append(""Text: "").append(a.trim()).append(1);
		return result;
	}
}", false)[0]);
        Assert.Contains("result += std::to_wstring(values[0]);", header);
        Assert.Contains("std::wstring a = L\"n=\" + std::to_wstring(list.size()) + L\" of \" + std::to_wstring(values.size());", header);
        Assert.Contains("std::wstring c = L\"v \" + std::to_wstring(2.5) + L\" ok=\" + std::wstring(flag ? L\"true\" : L\"false\") + L\" a\" + obj->toString();", header);
        Assert.Contains("std::wstring d = L\"c \" + std::to_wstring(count((1 + 2))) + L\" x \" + std::to_wstring(obj->x()) + std::to_wstring(x()) + L\" \" + a.trim();", header);
        Assert.Contains("std::wstring e = L\"i \" + std::wstring(1, a[0]) + L\" of \" + a;", header);
        Assert.Contains("sb << L\"Text: \" << a.trim() << 1;", header);
    }

    // A concatenation inside the arguments of a call is converted as one of its own.
    [Fact]
    public void ConcatenationsInCallArgumentsGetTheStringFormOfEachPart()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Acc
{
	private java.util.List<String> history = new java.util.ArrayList<>();
	String foo(String s) { return s; }
	void open(double initial, int n, char c, StringBuilder sb)
	{
		history.add(""open "" + initial);
		foo(""y"" + n);
		if (n < 0) throw new IllegalArgumentException(""bad: "" + n);
		sb.append("", first="" + c);
	}
}", false)[0]);
        Assert.Contains("history.push_back(L\"open \" + std::to_wstring(initial));", header);
        Assert.Contains("foo(L\"y\" + std::to_wstring(n));", header);
        Assert.Contains("if (n < 0) throw std::invalid_argument(std::wstring_convert<std::codecvt_utf8<wchar_t>>().to_bytes(L\"bad: \" + std::to_wstring(n)));", header);
        Assert.Contains("sb << L\", first=\" + std::wstring(1, c);", header);
    }

    // An operand reached through an object is typed by the field or method of the unit it reaches
    // (also in a base, or a type argument of the object's type), or by what a collection or map entry
    // gives back; a number after a string in a concatenation gets its string form too.
    [Fact]
    public void OperandsReachedThroughAnObjectGetTheirStringForm()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Person { java.util.List<String> tags; int age; }
class Pair<A, B> { A a; B b; B second() { return b; } }
class Count extends Person
{
	private int count;
	String f(Count wc, Person p, Pair<String, Integer> q, java.util.Map<String, Integer> m)
	{
		for (java.util.Map.Entry<String, Integer> e : m.entrySet()) { f(e.getKey() + ""="" + e.getValue()); }
		String s = ""total: "" + wc.count + "" this="" + this.count + "" tags="" + p.tags.size() + wc.age + "" "" + m.get(""k"");
		return q.a + q.b + "":"" + q.second();
	}
}", false)[0]);
        Assert.Contains("for (auto e : m) { f(e.first + L\"=\" + std::to_wstring(e.second)); }", header);
        Assert.Contains("std::wstring s = L\"total: \" + std::to_wstring(wc->count) + L\" this=\" + std::to_wstring(this->count) + L\" tags=\" + std::to_wstring(p->tags.size()) + std::to_wstring(wc->age) + L\" \" + std::to_wstring(m[L\"k\"]);", header);
        Assert.Contains("return q->a + std::to_wstring(q->b) + L\":\" + std::to_wstring(q->second());", header);
    }

    // A caught exception of the unit is caught by a reference its methods, no const members, can be
    // called through, and what they return is typed in a concatenation.
    [Fact]
    public void MethodsOfACaughtExceptionOfTheUnitAreCalledAndTyped()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class AppError extends Exception { int getCode() { return 1; } }
class Use
{
	void f(String s)
	{
		try { g(); } catch (AppError e) { s = ""code "" + e.getCode(); }
	}
	void g() throws AppError { }
}", false)[0]);
        Assert.Contains("try { g(); } catch (AppError &e) { s = L\"code \" + std::to_wstring(e.getCode()); }", header);
    }

    // The condition of a conditional operator is no operand of a concatenation, and a conditional
    // choosing literals added to a literal adds to a string.
    [Fact]
    public void ConditionalOperatorWithStringOperandsIsNoConcatenatedBoolean()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Use
{
	void f(boolean ok, String s)
	{
		s += ok ? ""y"" : ""n"";
		s = ""t"" + (ok ? ""y"" : ""n"");
	}
}", false)[0]);
        Assert.Contains("s += ok ? L\"y\" : L\"n\";", header);
        // by the suffix s or the constructor, as the Modern C++ Options say
        Assert.Contains(header, l => l == "s = L\"t\"s + (ok ? L\"y\" : L\"n\");" || l == "s = std::wstring(L\"t\") + (ok ? L\"y\" : L\"n\");");
    }

    // A concatenation led by an element of a String array is one, and a sum led by the length of a
    // String array is none.
    [Fact]
    public void StringArrayElementLeadsAConcatenationAndItsLengthASum()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Use
{
	int f(String[] names, int[] h, int[] data)
	{
		String s = names[names.length - 1] + h[0] + data.length;
		return data.length + names.length + h[0];
	}
}", false)[0]);
        Assert.Contains("std::wstring s = names[names.size() - 1] + std::to_wstring(h[0]) + std::to_wstring(data.size());", header);
        Assert.Contains("return data.size() + names.size() + h[0];", header);
    }

    // An Object (std::any) is tested and cast through what std::any offers.
    [Fact]
    public void ObjectConvertedToStdAnyIsTestedAndCastAsOne()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert("public class Point\r\n{\r\n\tpublic boolean equals(Object o)\r\n\t{\r\n\t\tif (o instanceof Point) { Point p = (Point) o; }\r\n\t\tint n = ((java.util.List<?>) o).size() + (Integer) o;\r\n\t\treturn false;\r\n\t}\r\n}", false)[0]);
        Assert.Contains("if (o.type() == typeid(Point*)) { Point *p = std::any_cast<Point*>(o); }", header);
        Assert.Contains("int n = (std::any_cast<std::vector<std::any>>(o)).size() + std::any_cast<int>(o);", header);
        Assert.Contains("#include <typeinfo>", header);
    }

    // A local object variable is a pointer: final makes the pointer const, and an anonymous class
    // converted to a local class reaches the object through it: the locals it uses (also the
    // variable of a for-each loop, not a final integer of a constant value) are members of the
    // class, given at its new, which follows the statements before it on its line.
    [Fact]
    public void LocalObjectVariablesArePointersAlsoFinalOrInALocalClass()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"interface Listener { void on(); void off(); }
class Counter { void increment() { } }
class Outer
{
	void run(java.util.List<String> names)
	{
		final int limit = 3;
		final Counter counter = new Counter(); Listener l = new Listener()
		{
			public void on() { counter.increment(); }
			public void off() { int n = limit; }
		};
		for (final String name : names)
		{
			Listener m = new Listener() { public void on() { String s = name; } public void off() { } };
		}
	}
}", false)[0]);
        Assert.Equal(new[] { "const int limit = 3;", "Counter *const counter = new Counter();", "class ListenerAnonymousInnerClass1 : public Listener", "{", "public:",
            "Counter *counter;", "ListenerAnonymousInnerClass1(Counter *counter) : counter(counter)" }, header.SkipWhile(l => !l.StartsWith("const int limit")).Take(7));
        Assert.Contains("counter->increment();", header);
        Assert.Contains("int n = limit;", header);
        Assert.Contains("Listener *l = new ListenerAnonymousInnerClass1(counter);", header);
        Assert.Contains("Listener *m = new ListenerAnonymousInnerClass2(name);", header);
    }

    // A generic method is a member template, which C++ does not let be virtual.
    [Fact]
    public void GenericMethodIsNoVirtualTemplate()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert("class Pair<K, V>\r\n{\r\n\tK key;\r\n\tpublic <R> Pair<K, R> withValue(R value) { return new Pair<K, R>(); }\r\n}", false)[0]);
        Assert.Equal(new[] { "template<typename R>", "Pair<K, R> *withValue(R value)" }, header.SkipWhile(l => l != "template<typename R>").Take(2));
    }

    // The lock of a synchronized block hides no variable of the name "lock"; a block on the header's
    // line is converted too.
    [Fact]
    public void SynchronizedBlockLockIsNamedApartAlsoOnOneLine()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert("class Bank\r\n{\r\n\tprivate final Object lock = new Object();\r\n\tint total;\r\n\tvoid add(int n)\r\n\t{\r\n\t\tsynchronized (lock) { total -= n; }\r\n\t}\r\n}", false)[0]);
        Assert.Equal(new[] { "{", "std::scoped_lock<std::mutex> lock1(lock);", "total -= n; }" }, header.SkipWhile(l => !l.StartsWith("virtual void add")).Skip(2).Take(3));
    }

    // A member imported by itself (import static java.lang.Math.max) converts as with Math.*.
    [Fact]
    public void SingleMemberStaticImportConvertsTheNameItBrings()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert("import static java.lang.Math.max;\r\nimport static java.lang.Math.PI;\r\nclass Geo\r\n{\r\n\tdouble calc(double a, double b) { return max(a, b) * PI + sqrt(a); }\r\n\tdouble sqrt(double a) { return a; }\r\n}", false)[0]);
        Assert.Contains("return std::max(a, b) * M_PI + sqrt(a);", header);
    }

    // remove() in an iterator loop erases the element next() returned, also in a loop whose body
    // starts on the header's line (a one-line body, or a brace after the header).
    [Fact]
    public void IteratorRemoveErasesAlsoInALoopOnOneLine()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class It
{
	void clean(java.util.List<String> list)
	{
		java.util.Iterator<String> it = list.iterator();
		while (it.hasNext()) { String s = it.next(); if (s.isEmpty()) it.remove(); }
		for (java.util.Iterator<String> i = list.iterator(); i.hasNext();) {
			if (i.next().length() > 3)
				i.remove();
		}
	}
}", false)[0]);
        Assert.Equal(new[] { "while (it != list.end())", "{", "std::wstring s = *it++; if (s.empty()) it = list.erase(std::prev(it));", "}" }, header.SkipWhile(l => !l.StartsWith("while")).Take(4));
        Assert.Contains("i = list.erase(i);", header);
    }

    // The parameters of a lambda given without types have those of the function it is assigned to,
    // so the String methods in its body convert as with typed parameters.
    [Fact]
    public void UntypedLambdaParametersTakeTheFunctionsTypes()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert("import java.util.function.*;\r\nclass Lam\r\n{\r\n\tvoid run()\r\n\t{\r\n\t\tPredicate<String> notEmpty = s -> !s.isEmpty();\r\n\t\tBiFunction<String, Integer, Boolean> starts = (t, n) -> t.startsWith(\"a\");\r\n\t}\r\n}", false)[0]);
        Assert.Contains("std::function<bool(std::wstring)> notEmpty = [&] (auto s) { return !s.empty(); };", header);
        Assert.Contains("std::function<bool(std::wstring, int)> starts = [&] (auto t, auto n) { return t.starts_with(L\"a\"); };", header);
    }

    // Statements C++ lacks get their to-do: a labeled break also in a one-line if; the resources of
    // a try-with-resources become declarations in its block, a try block only where a catch follows.
    [Fact]
    public void LabeledBreakAndTryWithResourcesGetTheirToDoAndCppForm()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Res
{
	String read(String path, int[] all)
	{
		outer:
		for (int i : all) { if (i == 0) break outer; }
		try (Reader in = new Reader(path))
		{
			return in.readLine();
		}
	}
	String read2(String path)
	{
		try (Reader in = new Reader(path); Reader other = new Reader(path)) {
			return in.readLine();
		} catch (Exception e) {
			return null;
		}
	}
}
class Reader { Reader(String path) { } String readLine() { return null; } }", false)[0]);
        const string labeledBreak = "//TODO: C++ has no labeled break or continue: use goto with a label after (or at the end of) the loop:";
        const string resources = "//TODO: C++ has no try-with-resources: the resources are not closed:";
        // a resource is deleted (Misc Options) unless returned
        const string returned = "//NOTE: No 'delete' is added for this variable since it is used in a 'return' or 'throw' statement:";
        Assert.Equal(new[] { labeledBreak, "for (int i : all) { if (i == 0) break outer; }", resources, "{", returned, "Reader *in = new Reader(path);", "return in->readLine();", "}" },
            header.SkipWhile(l => l != labeledBreak).Take(8));
        Assert.Equal(new[] { resources, "try", "{", returned, "Reader *in = new Reader(path);", "Reader *other = new Reader(path);", "delete other;", "return in->readLine();", "} catch (const std::runtime_error &e) {" },
            header.SkipWhile(l => !l.StartsWith("virtual std::wstring read2")).Skip(2).Take(9));
    }

    // With Closeable.close() converted to a destructor, a try-with-resources whose resources are
    // deleted at the end of its block closes them: no to-do; one handed on keeps it.
    [Fact]
    public void TryWithResourcesClosedByTheDestructorGetsNoToDo()
    {
        const string code = "class Res implements java.io.Closeable\r\n{\r\n\tpublic void close() { }\r\n\tvoid keep(Res r) { }\r\n\tvoid use()\r\n\t{\r\n"
            + "\t\ttry (Res r = new Res(); Res s = new Res()) {\r\n\t\t\tr.keep(null);\r\n\t\t}\r\n\t\ttry (Res t = new Res()) {\r\n\t\t\tkeep(t);\r\n\t\t}\r\n\t}\r\n}";
        Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = true;
        try
        {
            string[] header = PipelineTests.Lines(PipelineTests.Convert(code, false)[0]);
            Assert.Equal(new[] { "{", "{", "Res *r = new Res();", "Res *s = new Res();", "r->keep(nullptr);", "delete s;", "delete r;", "}", "//TODO: C++ has no try-with-resources: the resources are not closed:", "{" },
                header.SkipWhile(l => !l.EndsWith("void use()")).Skip(1).Take(10));
        }
        finally
        {
            Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = false;
        }
    }

    // A for-each over an object held by pointer (a class implementing Iterable) iterates the object.
    [Fact]
    public void ForEachOverAnIterableObjectDereferencesItsPointer()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert("class Range implements Iterable<Integer>\r\n{\r\n\tpublic java.util.Iterator<Integer> iterator() { return null; }\r\n\tint sum(Range r, java.util.List<Integer> all)\r\n\t{\r\n\t\tint s = 0;\r\n\t\tfor (int v : r) s += v;\r\n\t\tfor (int v : all) s += v;\r\n\t\treturn s;\r\n\t}\r\n}", false)[0]);
        Assert.Contains("for (int v : *r) s += v;", header);
        Assert.Contains("for (int v : all) s += v;", header);
    }

    // A standard exception is given a std::string message (a UTF-8 copy of a wide one), and an
    // empty one where Java gives none, also as a base class; its message is read back as a wide
    // string; a catch block on the catch's line is converted.
    [Fact]
    public void StandardExceptionsTakeANarrowMessage()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Problem extends Exception { Problem(String m) { super(m); } }
class Use
{
	void f(int a, String why)
	{
		if (a < 0) throw new IllegalArgumentException(""zero "" + why);
		try { f(0, why); } catch (RuntimeException e) { throw new UnsupportedOperationException(); }
		try { f(1, why); } catch (IllegalStateException e) { why = ""m "" + e.getMessage(); }
	}
}", false)[0]);
        const string utf8 = "std::wstring_convert<std::codecvt_utf8<wchar_t>>().to_bytes(";
        Assert.Contains("Problem(const std::wstring &m) : std::runtime_error(" + utf8 + "m))", header);
        Assert.Contains("if (a < 0) throw std::invalid_argument(" + utf8 + "L\"zero \" + why));", header);
        Assert.Contains("try { f(0, why); } catch (const std::runtime_error &e) { throw std::logic_error(\"\"); }", header);
        Assert.Contains("try { f(1, why); } catch (const std::runtime_error &e) { why = L\"m \" + std::wstring_convert<std::codecvt_utf8<wchar_t>>().from_bytes(e.what()); }", header);
    }

    // A diamond creating an object of a generic class of the unit takes the type arguments of the
    // variable or field it is given to.
    [Fact]
    public void DiamondTakesTheDeclaredTypeArguments()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Pair<A, B> { Pair(A a, B b) { } }
class Use
{
	private Pair<String, Integer> kept = new Pair<>(""k"", 2);
	void f() { Pair<String, Integer> p = new Pair<>(""a"", 1); }
}", false)[0]);
        Assert.Contains("Pair<std::wstring, int> *kept = new Pair<std::wstring, int>(L\"k\", 2);", header);
        Assert.Contains("Pair<std::wstring, int> *p = new Pair<std::wstring, int>(L\"a\", 1);", header);
    }

    // A class of the unit named like a Java library class is the unit's own class.
    [Fact]
    public void UnitsOwnClassComesBeforeTheLibraryClassOfItsName()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert("import java.util.*;\r\nclass Stack<T> { void push(T item) { } }\r\nclass Use\r\n{\r\n\tvoid f() { Stack<Integer> s = new Stack<Integer>(); s.push(1); }\r\n}", false)[0]);
        Assert.Contains("Stack<int> *s = new Stack<int>(); s->push(1);", header);
        Assert.DoesNotContain("#include <stack>", header);
    }

    // The collection methods of a field reached through an object and of a call whose lambda spans
    // lines convert as those of a variable; remove(index) whose result is used gives the element.
    [Fact]
    public void CollectionMethodsThroughAFieldOrALambdaOverLinesAndRemovedElement()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"import java.util.*;
import java.util.function.*;
class Shop { List<Integer> items = new ArrayList<>(); Map<String, Integer> counts = new HashMap<>(); }
class Use
{
	void f(Shop shop, List<Integer> xs, List<Consumer<String>> ls)
	{
		shop.items.add(1);
		int n = shop.items.get(0) + shop.counts.get(""a"");
		ls.add(e -> {
			n++;
		});
		int last = xs.remove(xs.size() - 1);
		xs.remove(0);
	}
}", false)[0]);
        Assert.Contains("shop->items.push_back(1);", header);
        Assert.Contains("int n = shop->items[0] + shop->counts[L\"a\"];", header);
        Assert.Contains("ls.push_back([&] (auto e) {", header);
        Assert.Contains("int last = [] (auto &list, std::size_t at) { auto removed = list[at]; list.erase(list.begin() + at); return removed; }(xs, xs.size() - 1);", header);
        Assert.Contains("xs.erase(xs.begin() + 0);", header);
    }

    // Casts name C++ types: an Object tested as a raw collection type is tested as the cast names it,
    // and the casts nested in a cast's operand name the C++ types.
    [Fact]
    public void CastsAndInstanceofNameCppTypes()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert("import java.util.*;\r\nclass Use\r\n{\r\n\tint f(Object o, int x)\r\n\t{\r\n\t\tif (o instanceof List) return ((List<?>) o).size() + ((List) o).size();\r\n\t\tint y = (int) (x + (byte) 2);\r\n\t\tshort s = (short) (x + (char) 1);\r\n\t\treturn y + s;\r\n\t}\r\n}", false)[0]);
        Assert.Contains("if (o.type() == typeid(std::vector<std::any>)) return (std::any_cast<std::vector<std::any>>(o)).size() + (std::any_cast<std::vector<std::any>>(o)).size();", header);
        Assert.Contains("int y = static_cast<int>(x + (signed char) 2);", header);
        Assert.Contains("short s = static_cast<short>(x + (wchar_t) 1);", header);
    }

    // A local is deleted once, by the block that declares it: not by the method of an anonymous
    // class that uses it, and not again after its close() where that is its destructor (Misc Options).
    [Fact]
    public void LocalIsDeletedOnceByTheBlockThatDeclaresIt()
    {
        const string code = @"interface Listener { void on(String e); }
class Printer implements Listener { public void on(String e) { } }
class Counter { void inc() { } }
class Res implements java.io.Closeable { public void close() { } }
class Bus
{
	void listen(Listener l) { }
	void setup()
	{
		final Counter c = new Counter();
		listen(new Listener() {
			public void on(String e) {
				Counter t = new Counter();
				c.inc();
			}
		});
		c.inc();
	}
	void use()
	{
		Res r = new Res();
		r.close();
	}
}";
        Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = true;
        try
        {
            string[] header = PipelineTests.Lines(PipelineTests.Convert(code, false)[0]);
            Assert.Equal(new[] { "Counter *t = new Counter();", "c->inc();", "delete t;", "}", "};", "listen(new ListenerAnonymousInnerClass1(c));", "c->inc();", "delete c;", "}" },
                header.SkipWhile(l => !l.StartsWith("Counter *t")).Take(9));
            Assert.Equal(new[] { "Res *r = new Res();", "delete r;", "}" }, header.SkipWhile(l => !l.StartsWith("Res *r")).Take(3));
        }
        finally
        {
            Options.JavaToCPlusOptions.ConvertCloseableCloseToDestructor = false;
        }
    }

    // A try block with a finally and no catch is a plain block (C++ has no finally): the code of
    // the finally follows it, also where all stand on one line.
    [Fact]
    public void TryWithFinallyAndNoCatchIsAPlainBlock()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Job
{
	void work() { }
	void done() { }
	void run()
	{
		try {
			work();
		} finally {
			done();
		}
		try { work(); } finally { done(); }
		try
		{
			work();
		}
		catch (RuntimeException e)
		{
		}
		finally
		{
			done();
		}
	}
}", false)[0]);
        const string finallyToDo = "//TODO: There is no equivalent to a 'finally' clause in C++, so the following code follows the 'try' block instead:";
        Assert.Equal(new[] { "{", "work();", "}", finallyToDo, "{", "done();", "}", "{", "work();", "}", finallyToDo, "{ done(); }", "try", "{", "work();", "}", "catch (const std::runtime_error &e)" },
            header.SkipWhile(l => !l.StartsWith("virtual void run()")).Skip(2).Take(17));
    }

    // An array or collection parameter that a method of its signature changes, and a string builder,
    // are references (Java passes the object; variable arguments and unchanged ones stay values), also
    // in the interface; a String or array parameter that its method assigns is a value, not a reference.
    [Fact]
    public void ChangedArrayCollectionAndBuilderParametersAreReferencesAndAnAssignedStringAValue()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"import java.util.*;
interface Filler { void fill(int[] a, List<Integer> xs); }
class Use implements Filler
{
	public void fill(int[] values, List<Integer> xs) { values[0]++; xs.add(1); }
	int sum(int[] a, List<Integer> xs, int... rest) { return a[0] + xs.get(0); }
	void mark(StringBuilder sb) { }
	String pad(String s, String t) { s += t; return s; }
	void replace(int[] a) { a = new int[] {7, 7}; a[0] = 8; }
}", false)[0]);
        Assert.Contains("virtual void fill(std::vector<int> &a, std::vector<int> &xs) = 0;", header);
        Assert.Contains("void fill(std::vector<int> &values, std::vector<int> &xs) override", header);
        Assert.Contains("virtual int sum(std::vector<int> a, std::vector<int> xs, std::vector<int> rest)", header);
        Assert.Contains("virtual void mark(std::wstringstream &sb)", header);
        Assert.Contains("virtual std::wstring pad(std::wstring s, const std::wstring &t)", header);
        Assert.Contains("virtual void replace(std::vector<int> a)", header);
    }

    // A member of what a call gives (an element of a list, the result of a method of the unit), of an
    // element reached through a field or of a new object is reached by "->" where that is a pointer,
    // also further along the chain.
    [Fact]
    public void MembersOfPointersGivenByCallsAndNewObjectsAreReachedByArrows()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"import java.util.*;
class Node { int v; Node next; Node[] kids; Node getNext() { return next; } String name() { return """"; } void go() { } }
class Use
{
	Node pick(List<Node> q) { return q.get(0); }
	int run(List<Node> q, Node m)
	{
		new Node().go();
		int n = q.get(0).getNext().next.v + pick(q).v + m.kids[0].next.v;
		return n + pick(q).name().length();
	}
}", false)[0]);
        Assert.Contains("(new Node())->go();", header);
        Assert.Contains("int n = q[0]->getNext()->next->v + pick(q)->v + m->kids[0]->next->v;", header);
        Assert.Contains("return n + pick(q)->name().length();", header);
    }

    // A string of a char array is made of the vector's characters; a NumberFormatException is the
    // std::invalid_argument that std::stoi throws.
    [Fact]
    public void StringOfCharArrayAndNumberFormatExceptionOfParseInt()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Use
{
	int parse(String s, char[] row)
	{
		String t = new String(row);
		try { return Integer.parseInt(s); } catch (NumberFormatException e) { return -1; }
	}
}", false)[0]);
        Assert.Contains("std::wstring t = std::wstring(row.begin(), row.end());", header);
        Assert.Contains("try { return std::stoi(s); } catch (const std::invalid_argument &e) { return -1; }", header);
        Assert.DoesNotContain("class NumberFormatException : public std::runtime_error", header);
    }

    // A bracketed sum, quotient or comparison, a product and a cast next to a string get their string
    // form as a whole, and so does a library method that tests (isEmpty(), containsKey()).
    [Fact]
    public void BracketedProductAndCastOperandsGetTheirStringForm()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Calc
{
	String f(int a, int b, double d, String w, java.util.Map<String, Integer> counts)
	{
		String r = ""div "" + (a / b) + "" eq "" + (a == b) + "" prod "" + a * b + "" cast "" + (int) d;
		return w.isEmpty() + "" "" + counts.containsKey(""k"");
	}
}", false)[0]);
        Assert.Contains("std::wstring r = L\"div \" + std::to_wstring(a / b) + L\" eq \" + std::wstring((a == b) ? L\"true\" : L\"false\") + L\" prod \" + std::to_wstring(a * b) + L\" cast \" + std::to_wstring(static_cast<int>(d));", header);
        Assert.Contains("return std::wstring(w.empty() ? L\"true\" : L\"false\") + L\" \" + std::wstring((counts.find(L\"k\") != counts.end()) ? L\"true\" : L\"false\");", header);
    }

    // A static method called through its class and a library constant next to a string get their
    // string form.
    [Fact]
    public void ClassQualifiedCallsAndLibraryConstantsGetTheirStringForm()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Ticket { static int issued() { return 0; } static boolean open() { return true; } }
class Use
{
	String f()
	{
		return ""issued "" + Ticket.issued() + "" open "" + Ticket.open() + "" max "" + Integer.MAX_VALUE;
	}
}", false)[0]);
        Assert.Contains("return L\"issued \" + std::to_wstring(Ticket::issued()) + L\" open \" + std::wstring(Ticket::open() ? L\"true\" : L\"false\") + L\" max \" + std::to_wstring(std::numeric_limits<int>::max());", header);
    }

    // A bracketed choice of literals leading a sum adds to a string, and a printed choice, or one
    // appended to a StringBuilder, is bracketed apart from the stream's <<.
    [Fact]
    public void BracketedChoiceLeadsASumAndAPrintedChoiceIsBracketed()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Use
{
	void f(boolean ok, int a, int b, StringBuilder sb)
	{
		String t = (ok ? ""yes"" : ""no"") + ""!"";
		System.out.println(a > b ? ""big"" : ""small"");
		sb.append(a > b ? a : 0).append(' ');
	}
}", false)[0]);
        // by the suffix s or the constructor, as the Modern C++ Options say
        Assert.Contains(header, l => l == "std::wstring t = (ok ? L\"yes\"s : L\"no\") + L\"!\";" || l == "std::wstring t = (ok ? std::wstring(L\"yes\") : L\"no\") + L\"!\";");
        Assert.Contains("std::wcout << (a > b ? L\"big\" : L\"small\") << std::endl;", header);
        Assert.Contains("sb << (a > b ? a : 0) << L' ';", header);
    }

    // An object of the unit is printed as its toString() where its class declares one, else as itself.
    [Fact]
    public void PrintedObjectIsPrintedAsItsToString()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Point { public String toString() { return ""P""; } }
class Box { }
class Use
{
	void f(Point p, Box b)
	{
		System.out.println(p);
		System.out.print(p);
		System.out.println(b);
	}
}", false)[0]);
        Assert.Contains("std::wcout << p->toString() << std::endl;", header);
        Assert.Contains("std::wcout << p->toString();", header);
        Assert.Contains("std::wcout << b << std::endl;", header);
    }

    // A StringBuilder given a start text appends to it, and gives its text where printed, added to
    // a string or asked for it after appends.
    [Fact]
    public void StringBuilderKeepsItsStartTextAndGivesItsText()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Use
{
	String f(int a)
	{
		StringBuilder sb = new StringBuilder(""["");
		sb.append(a).append("", "");
		System.out.println(sb);
		String s = ""built: "" + sb;
		return sb.append(""]"").toString();
	}
}", false)[0]);
        Assert.Contains("std::wstringstream sb = std::wstringstream(L\"[\", std::ios_base::out | std::ios_base::app);", header);
        Assert.Contains("std::wcout << sb.str() << std::endl;", header);
        Assert.Contains("std::wstring s = L\"built: \" + sb.str();", header);
        Assert.Contains("return (sb << L\"]\", sb).str();", header);
    }

    // The value (held by value) of a map compared with null asks whether the map has the key.
    [Fact]
    public void MapValueComparedWithNullAsksForTheKey()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Use
{
	int f(java.util.Map<String, Integer> m)
	{
		if (m.get(""z"") == null) return 0;
		return m.get(""y"") != null ? 1 : 2;
	}
}", false)[0]);
        Assert.Contains("if (!(m.find(L\"z\") != m.end())) return 0;", header);
        Assert.Contains("return (m.find(L\"y\") != m.end()) ? 1 : 2;", header);
    }

    // An array initializer written over several lines converts as the one-line form does, and the
    // statements after it are converted.
    [Fact]
    public void ArrayInitializerOverSeveralLinesConvertsAsOneLine()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert("class Use\r\n{\r\n\tint f()\r\n\t{\r\n\t\tint[][] grid = {\r\n\t\t\t{1, 2},\r\n\t\t\t{3, 4}\r\n\t\t};\r\n"
            + "\t\tString[] days = {\r\n\t\t\t\"Mon\",\r\n\t\t\t\"Tue\"\r\n\t\t};\r\n\t\treturn grid[1][0];\r\n\t}\r\n}", false)[0]);
        Assert.Contains("std::vector<std::vector<int>> grid = {{1, 2}, {3, 4}};", header);
        Assert.Contains("std::vector<std::wstring> days = {L\"Mon\", L\"Tue\"};", header);
        Assert.Contains("return grid[1][0];", header);
    }
}
