using System;
using System.Windows.Forms;

namespace CPlusToCSharpConverter
{
    internal static class Samples
    {
        public static void GetSourceAndTarget(string sampleStringValue, out string source, out string target)
        {
            source = "";
            target = "";

            if (!Enum.TryParse(sampleStringValue, out Sample sample)) {
                return;
            }

            switch (sample)
            {
                case Sample.AbstractMethods:
                    source = AbstractMethodsSource();
                    break;
                case Sample.ModernCPlus:
                    source = ModernCPlusSource();
                    break;
                case Sample.Arrays:
                    source = ArraysSource();
                    break;
                case Sample.Indexers:
                    source = IndexersSource();
                    break;
                case Sample.Operators:
                    source = OperatorsSource();
                    break;
                case Sample.DeclspecProperties:
                    source = DeclspecPropertiesSource();
                    break;
                case Sample.Collections:
                    source = CollectionsSource();
                    break;
                case Sample.ConstructorsAndDestructors:
                    source = ConstructorsAndDestructorsSource();
                    break;
                case Sample.DefaultParameterValues:
                    source = DefaultParameterValuesSource();
                    break;
                case Sample.DefinesSample:
                    source = DefinesSource();
                    break;
                case Sample.Inheritance:
                    source = InheritanceSource();
                    break;
                case Sample.TypeDefSamples:
                    source = TypeDefSource();
                    break;
                case Sample.VariableParams:
                    source = VariableParamsSource();
                    break;
            }
        }

        private static string DefinesSource()
        {
            return @"#define BLANK_TEXT
#define XX YY
#define TEST_STRING ""abc""
#define FOO 5
#define PI 3.14159
#define NEWLINE '\n'
#define MAX_TEST(y, z)y>z?y:z

void TestDefines()
{
	XX;
	x = PI * 3;
	x = s + NEWLINE;
	int i = MAX_TEST(2, 3);

	#if defined(XX)
		//...
	#elif defined(FOO)
		//...
	#elif defined(MAX_TEST)
		//...
	#endif
}

#define CONCAT(x,y) x##y
void TestConcat()
{
	y = CONCAT(A, B);
}

#define STRINGIZE(s) #s
void TestStringize()
{
	y = STRINGIZE(test);
}

#define CHARIZE(a) #@a
void TestCharize()
{
	x = CHARIZE(c);
}

#define VARIADIC(a, ...) SomeFunction(a, __VA_ARGS__)
void TestVariadic()
{
	VARIADIC(x, y, z);
}

#define FOO AAA

#ifdef FOO
	//...
#elif defined(FOOBAR)
	//...
#elif ! defined(FOO)
	//...
#endif

//don't need parentheses for the 'defined' arg:
#if defined FOOBAR
	//...
#elif ! defined FOOBAR
	//...
#endif

#undef FOO

#ifndef FOO
	//...
#endif

//testing specific values of the replacement-style defines:
#if FOO == AAA
	//...
#elif FOO == BBB
	//...
#endif";
        }

        private static string ArraysSource()
        {
            return @"class foo
{
	int x1[2];
	int x2[2][3];

	void test(int p1[], int p2[2], int p3[][2], int p4[2][3])
	{
		char c1[] = {'s', 'a', 'm', 'p', 'l', 'e', '\0'};
		char c2[7] = {'s', 'a', 'm', 'p', 'l', 'e', '\0'};
		char c3[] = ""sample string"";
		char c4[14] = ""sample string"";
		char *c5 = ""sample string"";

		int x1[3];
		int y1[3] = {1,2,3};
		int z1[] = {1,2};

		int w1[2][3];
		int w2[2][3] = {{1,2,3}, {4,5,6}};
		int w3[][3] = {{1,2,3}, {4,5,6}};
	}
};";
        }

        private static string InheritanceSource()
        {
            return @"class DerivedClass : public BaseClass
{
public:
	virtual void MethodOverrideOne() override
	{
	}
	virtual void MethodOverrideTwo() final override
	{
	}
};";
        }

        private static string ModernCPlusSource()
        {
            return @"class ModernFeatures
{
	void Auto()
	{
		auto f = Foo();
	}

	void RawStringLiterals()
	{
		s = R""(abc\\def)"";

		s = R""(""abc"")"";

		s = R""(abc
			def)"";
	}

	void RangeFor()
	{
		for (Foo f : FooList)
		{
		}

		for (auto& x : v)
			++x;
	}

	void Lambdas()
	{
		auto f1 = [] (int x, int y) { return x + y; };

		auto f2 = [&] { return i + j; };
	}

	void VectorAndMapInitialization()
	{
		std::vector<int> v1 = { 1, 2, 3 };
		vector<int> v2 = {}; // no elements

		unordered_map<string, string> map1 = { {""Key1"", ""Value1""}, {""Key2"", ""Value2""} };
		unordered_map<string, string> map2 = {}; // no elements
	}
};";
        }

        private static string DefaultParameterValuesSource()
        {
            return @"class Test
{
public:
	Test(int i = 0)
	{
	}

	void Method1(int i = 0)
	{
	}

	void Method2(int i = 0, int j = 1)
	{
	}

	void Method3(int i, int j = 1, int k = 2)
	{
	}
};

class OptionalByRefParameters
{
	void Foo(int* retVal = NULL)
	{
	}
};";
        }

        private static string CollectionsSource()
        {
            return @"#include <string>
#include <unordered_map>
#include <vector>

class CollectionsDemo
{
private:
	void VectorsAndMaps()
	{
		std::vector<int> myList = std::vector<int>();
		myList.push_back(1);
		int i = 1;
		myList[0] = i;
		i = myList[0];

		std::unordered_map<std::wstring, int> myDictionary = std::unordered_map<std::wstring, int>();
		std::wstring s = L""test"";
		myDictionary.insert(std::make_pair(s, 1));
		myDictionary[s] = 2;
		int j = myDictionary[s];
		j = myDictionary.size();
		bool b = myDictionary.empty();
		myDictionary.erase(s);
	}
};";
        }

        private static string ConstructorsAndDestructorsSource()
        {
            return @"class TestOne
{
public:
	TestOne()
	{
	}
	~TestOne()
	{
	}
};
class TestTwo
{
public:
	TestTwo();
	~TestTwo();
};

TestTwo::TestTwo()
{
}
TestTwo::~TestTwo()
{
}

//initialization lists or 'member initialization syntax':
class Test
{
	int m_val1;
	int m_val2;
	Foo m_obj1;
	Foo *m_pointer;
	const int constant;

	Test(int value1) : m_val1(value1), m_val2(2)
	{
	}

	Test() : m_obj1(1,2), m_val1(1), m_val2(2)
	{
	}

	Test() : m_pointer(NULL), constant( 1 )
	{
	}
};

//calling constructors
class ExternalFoo
{
	class InternalFoo
	{
		int m_value;
	public:
		InternalFoo(int x): m_value(x)
		{
		}
	};
	void CallInternalFoo()
	{
		//short version:
		InternalFoo y(1);
		//long version:
		InternalFoo z = InternalFoo(1);

		//multiple variables declared, some using constructor, some not:
		InternalFoo u(1), v, w(2), x = f(g);
	}
};";
        }

        private static string TypeDefSource()
        {
            return @"typedef unsigned long int ULONG;
class TestTypeDef
{
	ULONG thisfield;
	void Test(ULONG thisparam)
	{
		ULONG thislocal;
	}
};

//typedef used in a redundant manner:
typedef struct SomeStruct
{
	int a;
	int b;
};
typedef enum SomeEnum:int
{
	a, b, c
};";
        }

        private static string OperatorsSource()
        {
            return @"class OpTest
{
public:
	//operator declarations:
	OpTest operator+(OpTest other_instance);
	OpTest operator-(OpTest other_instance);
	OpTest operator*(OpTest other_instance);
	OpTest operator/(OpTest other_instance);
	bool operator ==(OpTest other_instance);
	OpTest operator ++();
	OpTest operator --();
	OpTest operator %(OpTest other_instance);
	OpTest operator ^(OpTest other_instance);
	bool operator &(OpTest other_instance);
	bool operator |(OpTest other_instance);
	OpTest operator <<(OpTest other_instance);
	OpTest operator >>(OpTest other_instance);
	bool operator >(OpTest other_instance);
	bool operator <(OpTest other_instance);
	bool operator !=(OpTest other_instance);
	bool operator >=(OpTest other_instance);
	bool operator <=(OpTest other_instance);
	OpTest operator ~();
	bool operator !();
	double operator()(int a);
	OpTest operator->();
	OpTest operator*();
	OpTest operator,(OpTest other_instance);
	void *operator new(size_t size);
	void operator delete(void *p);
	OpTest operator +=(OpTest other_instance);
	OpTest operator -=(OpTest other_instance);
	OpTest operator *=(OpTest other_instance);
	OpTest operator /=(OpTest other_instance);
	bool operator &&(OpTest other_instance);
	bool operator ||(OpTest other_instance);
	OpTest operator ^=(OpTest other_instance);
	OpTest operator %=(OpTest other_instance);
	OpTest operator &=(OpTest other_instance);
	OpTest operator |=(OpTest other_instance);

	//the copy assignment operator is a special case:
	OpTest operator =(OpTest other_instance);
};

//operator implementations:
OpTest OpTest::operator+(OpTest other){}
OpTest OpTest::operator-(OpTest other){}
OpTest OpTest::operator*(OpTest other){}
OpTest OpTest::operator/(OpTest other){}
bool OpTest::operator ==(OpTest other){}
OpTest OpTest::operator ++(){}
OpTest OpTest::operator --(){}
OpTest OpTest::operator %(OpTest other){}
OpTest OpTest::operator ^(OpTest other){}
bool OpTest::operator &(OpTest other){}
bool OpTest::operator |(OpTest other){}
OpTest OpTest::operator <<(OpTest other){}
OpTest OpTest::operator >>(OpTest other){}
bool OpTest::operator >(OpTest other){}
bool OpTest::operator <(OpTest other){}
bool OpTest::operator !=(OpTest other){}
bool OpTest::operator >=(OpTest other){}
bool OpTest::operator <=(OpTest other){}
OpTest OpTest::operator ~(){}
bool OpTest::operator !(){}
OpTest OpTest::operator->(){}
OpTest OpTest::operator*(){}
OpTest OpTest::operator,(OpTest other){}
double OpTest::operator()(int a){}
void *OpTest::operator new(size_t size){}
void OpTest::operator delete(void *p){}
OpTest OpTest::operator +=(OpTest other){}
OpTest OpTest::operator -=(OpTest other){}
OpTest OpTest::operator *=(OpTest other){}
OpTest OpTest::operator /=(OpTest other){}
bool OpTest::operator &&(OpTest other){}
bool OpTest::operator ||(OpTest other){}
OpTest OpTest::operator ^=(OpTest other){}
OpTest OpTest::operator %=(OpTest other){}
OpTest OpTest::operator &=(OpTest other){}
OpTest OpTest::operator |=(OpTest other){}
OpTest OpTest::operator =(OpTest other){}";
        }

        private static string DeclspecPropertiesSource()
        {
            return @"class X
{
public:
   int __declspec(property(get=get_Size, put=set_Size)) Size;

   int get_Size()
   {
      return size_;
   }
   void set_Size(int size)
   {
      size_ = size;
   }

private:
   int size_;
};

struct S {
   int i;
   void putprop(int j) { 
      i = j;
   }
   int getprop() {
      return i;
   }

   __declspec(property(get = getprop, put = putprop)) int the_prop;
};";
        }

        private static string IndexersSource()
        {
            return @"class test
{
public:
	//default indexer via operator overload:
	int z[10];
	int operator[](int i)
	{
		return z[i];
	}

	//writable indexer:
	int &operator[](int i)
	{
		return z[i];
	}

	//default indexer via operator overload with separate declaration and implementation:
	int operator[](int i);
};

int test::operator[](int i)
{
	return z[i];
}";
        }

        private static string VariableParamsSource()
        {
            return @"void ClassicParamArray(...)
{
	va_list x;
	va_start(x);
	y = va_arg(x, int);
	va_end(x);

	//another pass through:
	va_start(x);
	y = va_arg(x, int);
	va_end(x);
}";
        }

        private static string AbstractMethodsSource()
        {
            return @"class TestClassicAbstractMethods
{
public:
	virtual void A()=0;
	virtual void B() = 0;
};";
        }
    }
}
