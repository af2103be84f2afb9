namespace CSharpToCPlusConverter;

using System;

internal static class Samples
{
    public static void GetSource(string sampleStringValue, out string source, bool headerFilesOnly)
    {
        source = "";
        Sample sample;
        if(!Enum.TryParse<Sample>(sampleStringValue, out sample))
        {
            return;
        }

        switch(sample)
        {
            case Sample.Arrays:
                source = ArraysSource();
                break;
            case Sample.Casting:
                source = CastingSource();
                break;
            case Sample.ConditionalCompilation:
                source = ConditionalCompilationSource();
                break;
            case Sample.Collections:
                source = CollectionsSource();
                break;
            case Sample.Enums:
                source = EnumsSource();
                break;
            case Sample.EventsAndDelegates:
                source = EventsAndDelegatesSource();
                break;
            case Sample.GenericClasses:
                source = GenericClassesSource();
                break;
            case Sample.GenericMethods:
                source = GenericMethodsSource();
                break;
            case Sample.Inheritance:
                source = InheritanceSource();
                break;
            case Sample.Interfaces:
                source = InterfacesSource();
                break;
            case Sample.Locking:
                source = LockingSource();
                break;
            case Sample.OperatorOverloading:
                source = OperatorOverloadingSource();
                break;
            case Sample.Properties:
                source = PropertiesSource();
                break;
            case Sample.TryCatchFinally:
                source = TryCatchFinallySource();
                break;
            case Sample.VariableDeclarations:
                source = VariableDeclarationsSource();
                break;
        }
    }

    private static string ConditionalCompilationSource()
    {
        return @"#define TEST1

#if x

#elif y

#else

#endif

#region aaa

#endregion";
    }

    private static string CollectionsSource()
    {
        return 
@"class Collections
{
	private void ListsAndDictionaries()
	{
		List<int> myList = new List<int>();
		myList.Add(1);
		int i = 1;
		myList[0] = i;
		i = myList[0];

		Dictionary<string, int> myDictionary = new Dictionary<string, int>();
		string s = ""test"";
		myDictionary.Add(s, 1);
		myDictionary[s] = 2;
		int j = myDictionary[s];
		j = myDictionary.Count;
		bool b = myDictionary.Count == 0;
		myDictionary.Remove(s);
	}
}";
    }

    private static string EnumsSource()
    {
        return 
@"public enum TabSequence: short
{
	ATab = 0,
	BTab,
	CTab,
	DTab,
	ETab
}

public enum FormMode: int {EditMode, NewMode, CopyMode}";
    }

    private static string GenericClassesSource()
    {
        return
@"public class GenericServer <SomeType>
{
}

public class GenericInstantiator
{
	public void Test()
	{
		GenericServer<short> GenericVariable1 = new GenericServer<short>();
	}
}";
    }

    private static string GenericMethodsSource()
    {
        return 
@"public class Comparer
{
	public static short Compare<T>(T Arg1, T Arg2)
	{
		//...
	}
	public static short Compare<T1, T2>(T1 Arg1, T2 Arg2)
	{
		//...
	}
}

public class TestCompare
{
	public void Test()
	{
		short X = 0;
		X = Comparer.Compare<int>(10, 20);
		X = Comparer.Compare<int, DateTime>(10, DateTime.Parse(""1/1/2005""));
	}
}";
    }

    private static string CastingSource()
    {
        return
@"void SampleCasts()
{
	int i = (int)z;
	float f = (float)3;
}";
    }

    private static string VariableDeclarationsSource()
    {
        return
@"private int v1;
private int v2 = 1;
private readonly int v3;
private static int v4;
protected internal readonly int v5;
int v6;
readonly int v7;
public int v8;

public const int v9 = 2;
const int v10 = 3;

public void TestLocalVariables()
{
	int v11 = 1;
	int v12;

	const int v14 = 2;

	//multi-variable declarations:
	int v15, v16;
	int v17 = 1, v18 = 2;
}";
    }

    private static string ArraysSource()
    {
        return
@"internal class TestArrays
{
	private void TestLocalArrays()
	{
		int[] x1;
		string[] x2 = new string[e];
		int[,] x3 = new int[2,3];
		short[] x4 = new short[2];
		short[] x5 = new short[2] {1,2};
		short[] x6 = new short[] {1,2};
		short[] x7 = {1,2};
		short[,] x8 = new short[2,2] {{1,2}, {3,4}};
		short[,] x9 = {{1,2}, {3,4}};
	}
}";
    }

    private static string EventsAndDelegatesSource()
    {
        return 
@"public class EventSource
{
	public delegate void FooDelegate();
	public event FooDelegate FooEvent;

	public void RaiseFooEvent()
	{
		FooEvent();
	}
}

public class EventClient
{
	public void SubscribeAndUnsubscribe()
	{
		EventSource t = new EventSource();
		t.FooEvent += HandleFooEvent;
		t.RaiseFooEvent();
		t.FooEvent -= HandleFooEvent;

		t.FooEvent += () =>
		{
			HandleFooEvent();
		};
	}

	private void HandleFooEvent()
	{
	}
}";
    }

    private static string LockingSource()
    {
        return
@"public class FooSync
{
	private object myInstanceObject = new object();
	private static object myStaticObject = new object();

	public virtual void instanceMethod()
	{
		lock (this)
		{
			// ...
		}

		lock (myInstanceObject)
		{
			// ...
		}
	}

	public static void staticMethod()
	{
		lock (myStaticObject)
		{
			// ...
		}
	}
}";
    }

    private static string InterfacesSource()
    {
        return
@"public interface TestInterface
{
	void InterfaceSub();
	short InterfaceFunction();
	int InterfaceProperty {get;}
}

public class UseInterface : TestInterface
{
	public void InterfaceSub()
	{
	}

	public short InterfaceFunction()
	{
		return 1;
	}

	public int InterfaceProperty
	{
		get
		{
			return 2;
		}
	}
}";
    }

    private static string InheritanceSource()
    {
        return 
@"public abstract class A
{
	protected abstract void Method();
	public abstract int Prop1 {get;}
	public abstract int Prop2 {set;}
	public abstract int Prop3 {get; set;}
}

public sealed class B : A
{
	protected override void Method()
	{
	}
	public override int Prop1
	{
		get
		{
			return 1;
		}
	}
}

public class C : A
{
	protected override sealed void Method()
	{
	}
	public override sealed int Prop1
	{
		get
		{
			return 2;
		}
	}
}";
    }

    private static string PropertiesSource()
    {
        return
@"public short Test1
{
	get
	{
		return 1;
	}
	set
	{
		x = value;
	}
}

public short Test2
{
	get
	{
		return 1;
	}
}

public short Test3
{
	set
	{
		x = value;
	}
}

//indexers:
public class ClassWithIndexer
{
	private int[] x;
	public int this[int index]
	{
		get
		{
			return x[index];
		}
		set
		{
			x[index] = value;
		}
	}
}";
    }

    private static string TryCatchFinallySource()
    {
        return
@"try
{
}
//in C# we can specify a general exception without a variable, but not in C++:
catch (Exception)
{
	throw new Exception(message);
}
catch
{
	throw;
}
finally
{
}";
    }

    private static string OperatorOverloadingSource()
    {
        return 
@"public static bool operator !(SomeType X)
{
  //...
}
public static long operator %(SomeType X, short Y)
{
  //...
}
public static bool operator &(SomeType X, SomeType Y)
{
  //...
}
public static bool operator |(SomeType X, SomeType Y)
{
  //...
}
public static bool operator ^(SomeType X, SomeType Y)
{
  //...
}
public static long operator +(SomeType X, SomeType Y)
{
  //...
}
public static long operator -(SomeType X, SomeType Y)
{
  //...
}
public static long operator *(SomeType X, SomeType Y)
{
  //...
}
public static long operator /(SomeType X, SomeType Y)
{
  //...
}
public static bool operator ==(SomeType X, SomeType Y)
{
  //...
}
public static bool operator !=(SomeType X, SomeType Y)
{
  //...
}
public static bool operator <(SomeType X, SomeType Y)
{
  //...
}
public static bool operator <=(SomeType X, SomeType Y)
{
  //...
}
public static bool operator >(SomeType X, SomeType Y)
{
  //...
}
public static bool operator >=(SomeType X, SomeType Y)
{
  //...
}
public static SomeType operator <<(SomeType X)
{
  //...
}
public static SomeType operator >>(SomeType X)
{
  //...
}";
    }
}
