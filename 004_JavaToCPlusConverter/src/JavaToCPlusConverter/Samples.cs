/*
 * Holds the Java source text for each entry of the Sample enumeration, which the GUI feeds to the
 * converter as demonstration input. GetSource parses a sample name into a Sample value and
 * switches to one private method per sample. Each of those methods returns a fixed verbatim string
 * of Java code that exercises one language feature. An unknown name, or a value with no matching
 * case, yields an empty string rather than an error.
 */
using JavaToCPlusConverter.JavaLanguageObjectModel;

namespace JavaToCPlusConverter
{
    internal static class Samples
    {
        public static void GetSource(string sampleStringValue, out string source, bool headerFilesOnly)
        {
            // Empty is the result whenever the name does not resolve to a handled sample, so the
            // caller then converts empty input.
            source = @"";

            Sample sample;
            // TryParse is case-sensitive here, so "arrays" or a display label such as
            // "Try-Catch-Finally" fails and leaves source empty; a numeric string also parses, and
            // if it matches no case below, source stays empty.
            if (!System.Enum.TryParse<Sample>(sampleStringValue, out sample))
                return;

            // There is no default branch; any Sample value without a case leaves source empty.
            switch (sample)
            {
                case Sample.Arrays:
                    source = ArraysSource();
                    break;
                case Sample.AnonymousInnerClasses:
                    source = AnonymousInnerClassesSource();
                    break;
                case Sample.Casting:
                    source = CastingSource();
                    break;
                case Sample.Collections:
                    source = CollectionsSource();
                    break;
                case Sample.Enums:
                    source = EnumsSource();
                    break;
                case Sample.FunctionalInterfaces:
                    source = FunctionalInterfacesSource();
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
                case Sample.TryCatchFinally:
                    source = TryCatchFinallySource();
                    break;
                case Sample.VariableDeclarations:
                    source = VariableDeclarationsSource();
                    break;
            }
        }

        private static string EnumsSource()
        {
            return
              @"public enum Colors
{
	RED,
	GREEN,
	BLUE
}";
        }
        /// <summary>
        /// Type parameters are combined with extends only, implements only, and both at once,
        /// including a generic base interface.
        /// </summary>
        private static string GenericClassesSource()
        {
            return
              @"class Foo1<T1, T2> extends FooBase
{
}
class Foo2 implements IFoo<g>
{
}
class Foo3<T1, T2> extends FooBase implements IFoo<g>
{
}";
        }
        private static string FunctionalInterfacesSource()
        {
            return
              @"@FunctionalInterface
public interface FooFunctional
{
	void invoke();
}

public class UseFunctionalInterface
{
	void method()
	{
		FooFunctional funcVar = () -> voidMethod();
		funcVar.invoke();
	}
	void voidMethod()
	{
	}
}";
        }
        /// <summary>
        /// A generic method stands alone, with no enclosing class.
        /// </summary>
        private static string GenericMethodsSource()
        {
            return
              @"public <T> void Generic()
{
}";
        }
        /// <summary>
        /// Casts are applied to a bare name, a parenthesized name, a member access, and a chain of
        /// call, index and member access.
        /// </summary>
        private static string CastingSource()
        {
            return
              @"private void SampleCasts()
{
	int i1 = (int)z;
	int i2 = (int)(z);
	int i3 = (int)z.d;
	int i4 = (int)z.d()[3].e;
}";
        }
        /// <summary>
        /// Fully qualified java.util ArrayList and HashMap are used with add, set, get, put, size,
        /// isEmpty and remove.
        /// </summary>
        private static string CollectionsSource()
        {
            return
              @"class Collections
{
	private void ArrayListsAndHashMaps()
	{
		java.util.ArrayList<Integer> myList = new java.util.ArrayList<Integer>();
		myList.add(1);
		int i = 1;
		myList.set(0, i);
		i = myList.get(0);

		java.util.HashMap<String, Integer> myDictionary = new java.util.HashMap<String, Integer>();
		String s = ""test"";
		myDictionary.put(s, 1);
		int j = myDictionary.get(s);
		j = myDictionary.size();
		boolean b = myDictionary.isEmpty();
		myDictionary.remove(s);
	}
}";
        }
        /// <summary>
        /// The fields AAA to GGG carry final, static and public in every order, alongside a
        /// leading-zero octal literal, a transient field, and local declarations with several
        /// variables.
        /// </summary>
        private static string VariableDeclarationsSource()
        {
            return
              @"private int v1;
private int v2 = 1;
private final int v3;
private static int v4;
protected final int v5;
int v6;
final int v7;
public int v8;

final static int AAA = 3;
final public static int BBB = 0;
final static public int CCC = 0;
public final static int DDD = 0;
public static final int EEE = 0;
static final public int FFF = 0;
static public final int GGG = 0;

private static final int OctLiteral = 012;

private transient int TransientVar;

public void TestLocalVariables()
{
	int v11 = 1;
	int v12;

	final int v14 = 2;

	//multi-variable declarations:
	int v15, v16;
	int v17 = 1, v18 = 2;
}";
        }
        /// <summary>
        /// Covers array fields and locals, a jagged array with only its first size given, and
        /// initializers written with and without new.
        /// </summary>
        private static string ArraysSource()
        {
            return
              @"class TestArrays
{
	int[] x1;
	private z[][] x2;

	private void TestLocalArrays()
	{
		int[] x3;
		z[] x4 = new z[e];
		int[][] x5 = new int[2][];
		short[] x6 = new short[2];
		short[] x7 = new short[] {1,2};
		short[] x8 = {1,2};
	}
}";
        }
        /// <summary>
        /// Two static native method declarations, which have no bodies.
        /// </summary>
        private static string HiddenJavaNativeInterfaceSource()
        {
            return
              @"private static native int A(String x, String y, String z);
private static native void B(String x, String y, String z);";
        }
        /// <summary>
        /// Shows a synchronized method and synchronized blocks on this, on an instance field and on
        /// a static field.
        /// </summary>
        private static string LockingSource()
        {
            return
              @"public class FooSync
{
	private Object myInstanceObject = new Object();
	private static Object myStaticObject = new Object();

	public synchronized void instanceMethod1()
	{
		// ...
	}

	public void instanceMethod2()
	{
		synchronized (this)
		{
			// ...
		}

		synchronized (myInstanceObject)
		{
			// ...
		}
	}

	public static void staticMethod()
	{
		synchronized (myStaticObject)
		{
			// ...
		}
	}
}";
        }
        private static string InterfacesSource()
        {
            return
              @"interface IFoo
{
	void InterfaceMethod();
}

class Foo implements IFoo
{
	void InterfaceMethod()
	{
	}
}";
        }
        /// <summary>
        /// One method is final and the other is not, so the two kinds of method can be compared.
        /// </summary>
        private static string InheritanceSource()
        {
            return
              @"class Foo extends FooBase
{
	public final void SealedMethod()
	{
	}
	public void VirtualMethod()
	{
	}
}";
        }
        /// <summary>
        /// The method declares a throws clause and rethrows the caught exception inside try, catch
        /// and finally.
        /// </summary>
        private static string TryCatchFinallySource()
        {
            return
              @"private void TryCatch() throws SomeException
{
	try
	{
	}
	catch (SomeException e)
	{
		throw e;
	}
	finally
	{
	}
}";
        }

        private static string AnonymousInnerClassesSource()
        {
            return
              @"@FunctionalInterface
public interface Functional
{
	void method();
}

public interface NonFunctional
{
	void method1();
	void method2(int i, boolean b);
}

public class ConversionOfAnonymousInnerClasses
{
	private void Test()
	{
		Functional funcVar = new Functional()
		{
			public void method()
			{
				someCode();
			}
		};

		NonFunctional localVar = new NonFunctional()
		{
			public void method1()
			{
				someCode();
			}
			public void method2(int i, boolean b)
			{
				someCode();
			}
		};
	}
}";
        }
    }
}
