using Xunit;

// The calls of the unit's methods and constructors in converted code, fitted to the parameters
// they call by ConvertedMethodInfo: variable arguments are packed into the vector.
public class CallConversionTests
{
    public CallConversionTests()
    {
        new PipelineTests();
    }

    // this(...) and super(...) become initializers calling the constructor that takes them.
    [Fact]
    public void ConstructorInitializersPackVariableArguments()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Calc
{
	Calc(int... values) { }
	Calc(String name) { this(1, 2, 3); }
}
class Sub extends Calc
{
	Sub(int n) { super(n, 4); }
	Sub(int[] all, int n) { super(all); }
}", false)[0]);
        Assert.Contains("Calc(const std::wstring &name) : Calc(std::vector<int> { 1, 2, 3 })", header);
        Assert.Contains("Sub(int n) : Calc(std::vector<int> { n, 4 })", header);
        Assert.Contains("Sub(std::vector<int> all, int n) : Calc(all)", header);
    }

    // The type's own methods (bare, through this, through the class), creations, an outer
    // instance's method from an inner class and static methods from code outside the types;
    // a call that an overload without variable arguments takes stays, and so does a vector
    // variable or a call returning one. A diamond takes the parameter's type arguments.
    [Fact]
    public void CallsOfTheUnitsMethodsFitTheirArguments()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Calc
{
	Calc(int... values) { }
	void add(int value) { }
	void add(int... values) { }
	static int sum(int... values) { return values.length; }
	int[] values() { return new int[2]; }
	void take(java.util.List<String> names) { }
	void run(int[] some)
	{
		take(new java.util.ArrayList<>());
		Calc c = new Calc(1, 2);
		add(3); add(4, 5); this.add(6, 7);
		int n = Calc.sum(8, 9) + sum(some) + sum(values());
	}
	class Part
	{
		void fill() { add(1, 2); }
	}
}", false)[0]);
        Assert.Contains("take(std::vector<std::wstring>());", header);
        Assert.Contains("Calc *c = new Calc(std::vector<int> { 1, 2 });", header);
        Assert.Contains("add(3); add(std::vector<int> { 4, 5 }); this->add(std::vector<int> { 6, 7 });", header);
        Assert.Contains("int n = Calc::sum(std::vector<int> { 8, 9 }) + sum(some) + sum(values());", header);
        Assert.Contains("outerInstance->add(std::vector<int> { 1, 2 });", header);

        header = PipelineTests.Lines(PipelineTests.Convert(@"class Util
{
	static int sum(int... values) { return values.length; }
}
int total = Util.sum(1, 2);", false)[0]);
        Assert.Contains("int total = Util::sum(std::vector<int> { 1, 2 });", header);
    }

    // A class sees the methods, constructors and fields of its base class of the unit with the type
    // arguments it gives it; an inner class reaches those its outer class inherits through the
    // outer instance.
    [Fact]
    public void InheritedMembersTakeTheTypeArgumentsOfTheBaseClass()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Bag<T>
{
	int count;
	Bag(T... items) { }
	void add(T... items) { }
}
class Ints extends Bag<Integer>
{
	Ints() { super(1, 2); }
	void fill() { add(3, 4); }
	class Part
	{
		void more() { add(5); count++; }
	}
}", false)[0]);
        Assert.Contains("Ints() : Bag<int>(std::vector<int> { 1, 2 })", header);
        Assert.Contains("add(std::vector<int> { 3, 4 });", header);
        Assert.Contains("outerInstance->add(std::vector<int> { 5 }); outerInstance->count++;", header);
    }

    // The members of the type and those it inherits are reached through "this->" where the Java
    // code has "this.", also past a local of the same name; so is a member of a library class.
    [Fact]
    public void MembersReachedThroughThis()
    {
        string[] header = PipelineTests.Lines(PipelineTests.Convert(@"class Base<T>
{
	protected T item;
}
class Box extends Base<String>
{
	int count;
	Box(int count) { this.count = count; this.item = ""a""; }
	void copy() { int count = 3; this.count = count; this.reset(); this.hashCode(); }
	void reset() { }
}", false)[0]);
        Assert.Contains("this->count = count; this->item = L\"a\";", header);
        Assert.Contains("int count = 3; this->count = count; this->reset(); this->hashCode();", header);
    }
}
