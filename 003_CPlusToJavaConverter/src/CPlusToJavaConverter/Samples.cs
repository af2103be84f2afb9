/*
 * Supplies the built-in C++ sample programs by name. GetSourceAndTarget maps the name of a Sample
 * enum member to one private method. Each of these methods returns a fixed C++ snippet as a single
 * string literal, using \r\n line breaks and tab indentation. The target out value is only ever
 * set to an empty string here. Each snippet groups related constructs, such as preprocessor
 * directives, arrays, operator overloads or STL collections, so it can be fed to the converter as
 * one self-contained input.
 */
namespace CPlusToJavaConverter
{
    using System;

    internal static class Samples
    {
        /// <summary>
        /// Resolves a Sample member name to its source text. Both outputs are set to empty first,
        /// so a name that fails to parse leaves empty strings, and so does a numeric string naming
        /// no defined member. For example, "Arrays" parses to Sample.Arrays and returns
        /// ArraysSource(). "arrays" fails, because Enum.TryParse without the ignoreCase flag
        /// matches case-sensitively, so source stays empty.
        /// </summary>
        public static void GetSourceAndTarget(string sampleStringValue, out string source, out string target)
        {
            source = "";
            target = "";
            if (Enum.TryParse(sampleStringValue, out Sample sample))
                switch (sample)
                {
                    case Sample.AbstractMethods:
                        {
                            source = AbstractMethodsSource();

                            break;
                        }

                    case Sample.ModernCPlus:
                        {
                            source = ModernCPlusSource();

                            break;
                        }

                    case Sample.Arrays:
                        {
                            source = ArraysSource();

                            break;
                        }

                    case Sample.Indexers:
                        {
                            source = IndexersSource();

                            break;
                        }

                    case Sample.Operators:
                        {
                            source = OperatorsSource();

                            break;
                        }

                    case Sample.Collections:
                        {
                            source = CollectionsSource();

                            break;
                        }

                    case Sample.ConstructorsAndDestructors:
                        {
                            source = ConstructorsAndDestructorsSource();

                            break;
                        }

                    case Sample.DefaultParameterValues:
                        {
                            source = DefaultParameterValuesSource();

                            break;
                        }

                    case Sample.DefinesSample:
                        {
                            source = DefinesSource();

                            break;
                        }

                    case Sample.FunctionPointers:
                        {
                            source = FunctionPointersSource();

                            break;
                        }

                    case Sample.Inheritance:
                        {
                            source = InheritanceSource();

                            break;
                        }

                    case Sample.TypeDefSamples:
                        {
                            source = TypeDefSource();

                            break;
                        }

                    case Sample.VariableParams:
                        {
                            source = VariableParamsSource();

                            break;
                        }


                    // Reached for parsed values that match no listed case, such as an undefined
                    // numeric value; source then stays empty.
                    default:
                        {
                            break;
                        }
                }
        }

        /// <summary>
        /// Preprocessor input. It covers object-like and function-like defines, token pasting with
        /// ##, stringizing with #, charizing with #@, and a variadic macro using __VA_ARGS__. It
        /// also has #if/#elif/#ifdef/#ifndef chains, including defined without parentheses, a
        /// redefinition and #undef of FOO, and comparisons of replacement values.
        /// </summary>
        private static string DefinesSource()
        {
            string cSourceCode = "#define BLANK_TEXT\r\n#define XX YY\r\n#define TEST_STRING \"abc\"\r\n#define FOO 5\r\n#define PI 3.14159\r\n#define NEWLINE '\\n'\r\n#define MAX_TEST(y, z)y>z?y:z\r\nvoid TestDefines()\r\n{\r\n\tXX;\r\n\tx = PI * 3;\r\n\tx = s + NEWLINE;\r\n\tint i = MAX_TEST(2, 3);\r\n\r\n\t#if defined(XX)\r\n\t\t//...\r\n\t#elif defined(FOO)\r\n\t\t//...\r\n\t#elif defined(MAX_TEST)\r\n\t\t//...\r\n\t#endif\r\n}\r\n\r\n#define CONCAT(x,y) x##y\r\nvoid TestConcat()\r\n{\r\n\ty = CONCAT(A, B);\r\n}\r\n\r\n#define STRINGIZE(s) #s\r\nvoid TestStringize()\r\n{\r\n\ty = STRINGIZE(test);\r\n}\r\n\r\n#define CHARIZE(a) #@a\r\nvoid TestCharize()\r\n{\r\n\tx = CHARIZE(c);\r\n}\r\n\r\n#define VARIADIC(a, ...) SomeFunction(a, __VA_ARGS__)\r\nvoid TestVariadic()\r\n{\r\n\tVARIADIC(x, y, z);\r\n}\r\n\r\n#define FOO AAA\r\n\r\n#ifdef FOO\r\n\t//...\r\n#elif defined(FOOBAR)\r\n\t//...\r\n#elif ! defined(FOO)\r\n\t//...\r\n#endif\r\n\r\n//don't need parentheses for the 'defined' arg:\r\n#if defined FOOBAR\r\n\t//...\r\n#elif ! defined FOOBAR\r\n\t//...\r\n#endif\r\n\r\n#undef FOO\r\n\r\n#ifndef FOO\r\n\t//...\r\n#endif\r\n\r\n//testing specific values of the replacement-style defines:\r\n#if FOO == AAA\r\n\t//...\r\n#elif FOO == BBB\r\n\t//...\r\n#endif";
            return cSourceCode;
        }

        /// <summary>
        /// Array input. It has one- and two-dimensional fields, and parameters with and without
        /// sizes. It also has char arrays filled from brace lists and from string literals, a char
        /// pointer to a literal, and sized or unsized int arrays with and without nested
        /// initializers.
        /// </summary>
        private static string ArraysSource()
        {
            string cSourceCode = "class foo\r\n{\r\n\tint x1[2];\r\n\tint x2[2][3];\r\n\r\n\tvoid test(int p1[], int p2[2], int p3[][2], int p4[2][3])\r\n\t{\r\n\t\tchar c1[] = {'s', 'a', 'm', 'p', 'l', 'e', '\\0'};\r\n\t\tchar c2[7] = {'s', 'a', 'm', 'p', 'l', 'e', '\\0'};\r\n\t\tchar c3[] = \"sample string\";\r\n\t\tchar c4[14] = \"sample string\";\r\n\t\tchar *c5 = \"sample string\";\r\n\r\n\t\tint x1[3];\r\n\t\tint y1[3] = {1,2,3};\r\n\t\tint z1[] = {1,2};\r\n\r\n\t\tint w1[2][3];\r\n\t\tint w2[2][3] = {{1,2,3}, {4,5,6}};\r\n\t\tint w3[][3] = {{1,2,3}, {4,5,6}};\r\n\t}\r\n};";
            return cSourceCode;
        }

        /// <summary>
        /// A derived class with a public base and two virtual overrides, one of them also marked
        /// final, to exercise the override and final specifiers.
        /// </summary>
        private static string InheritanceSource()
        {
            string cSourceCode = "class DerivedClass : public BaseClass\r\n{\r\npublic:\r\n\tvirtual void MethodOverrideOne() override\r\n\t{\r\n\t}\r\n\tvirtual void MethodOverrideTwo() final override\r\n\t{\r\n\t}\r\n};";
            return cSourceCode;
        }

        /// <summary>
        /// C++11 features: raw string literals containing a backslash, embedded quotes and a line
        /// break, and a range-based for over pointers. It also has vector and unordered_map brace
        /// initialisation, each written with and without std:: and with an empty list.
        /// </summary>
        private static string ModernCPlusSource()
        {
            string cSourceCode = "class ModernFeatures\r\n{\r\n\tvoid RawStringLiterals()\r\n\t{\r\n\t\ts = R\"(abc\\def)\";\r\n\r\n\t\ts = R\"(\"abc\")\";\r\n\r\n\t\ts = R\"(abc\r\n\t\t\tdef)\";\r\n\t}\r\n\r\n\tvoid RangeFor()\r\n\t{\r\n\t\tfor (Foo *f : FooList)\r\n\t\t{\r\n\t\t}\r\n\t}\r\n\r\n\tvoid VectorAndMapInitialization()\r\n\t{\r\n\t\tstd::vector<int> v1 = { 1, 2, 3 };\r\n\t\tvector<int> v2 = {}; // no elements\r\n\r\n\t\tstd::unordered_map<string, string> map1 = { {\"Key1\", \"Value1\"}, {\"Key2\", \"Value2\"} };\r\n\t\tunordered_map<string, string> map2 = {}; // no elements\r\n\t}\r\n};";
            return cSourceCode;
        }

        /// <summary>
        /// Member function pointer types declared both by typedef and by a using alias. Each is
        /// assigned from &amp;TestFunctionPointers::matchedMethod and invoked through this-&gt;*.
        /// </summary>
        private static string FunctionPointersSource()
        {
            string cSourceCode = "class TestFunctionPointers\r\n{\r\n\ttypedef void(TestFunctionPointers::*Foo1)();\r\n\tusing Foo2 = void(TestFunctionPointers::*)();\r\n\r\n\tvoid method()\r\n\t{\r\n\t\tFoo1 TestPtr1 = &TestFunctionPointers::matchedMethod;\r\n\t\t(this->*TestPtr1)();\r\n\r\n\t\tFoo2 TestPtr2 = &TestFunctionPointers::matchedMethod;\r\n\t\t(this->*TestPtr2)();\r\n\t}\r\n\r\n\tvoid matchedMethod()\r\n\t{\r\n\t}\r\n};";
            return cSourceCode;
        }

        /// <summary>
        /// A constructor and three methods with default argument values: one default, two defaults,
        /// and two defaults following a required parameter.
        /// </summary>
        private static string DefaultParameterValuesSource()
        {
            string cSourceCode = "class Test\r\n{\r\npublic:\r\n\r\n\tTest(int i = 0)\r\n\t{\r\n\t}\r\n\r\n\tvoid Method1(int i = 0)\r\n\t{\r\n\t}\r\n\r\n\tvoid Method2(int i = 0, int j = 1)\r\n\t{\r\n\t}\r\n\r\n\tvoid Method3(int i, int j = 1, int k = 2)\r\n\t{\r\n\t}\r\n};";
            return cSourceCode;
        }

        /// <summary>
        /// Constructors and virtual destructors, defined both inline and out of class. It includes
        /// member initialiser lists with a pointer set to NULL and a const member. It ends with a
        /// nested class constructed by direct, copy-style and mixed multi-variable declarations.
        /// </summary>
        private static string ConstructorsAndDestructorsSource()
        {
            string cSourceCode = "class TestOne\r\n{\r\npublic:\r\n\tTestOne()\r\n\t{\r\n\t}\r\n\tvirtual ~TestOne()\r\n\t{\r\n\t}\r\n};\r\nclass TestTwo\r\n{\r\npublic:\r\n\tTestTwo();\r\n\tvirtual ~TestTwo();\r\n};\r\n\r\nTestTwo::TestTwo()\r\n{\r\n}\r\nTestTwo::~TestTwo()\r\n{\r\n}\r\n\r\n//initialization lists or 'member initialization syntax':\r\nclass Test\r\n{\r\n\tint m_val1;\r\n\tint m_val2;\r\n\tFoo m_obj1;\r\n\tFoo *m_pointer;\r\n\tconst int constant;\r\n\r\n\tTest(int value1) : m_val1(value1), m_val2(2)\r\n\t{\r\n\t}\r\n\r\n\tTest() : m_obj1(1,2), m_val1(1), m_val2(2)\r\n\t{\r\n\t}\r\n\r\n\tTest() : m_pointer(NULL), constant( 1 )\r\n\t{\r\n\t}\r\n};\r\n\r\n//calling constructors\r\nclass ExternalFoo\r\n{\r\n\tclass InternalFoo\r\n\t{\r\n\t\tint m_value;\r\n\tpublic:\r\n\t\tInternalFoo(int x): m_value(x)\r\n\t\t{\r\n\t\t}\r\n\t};\r\n\tvoid CallInternalFoo()\r\n\t{\r\n\t\t//short version:\r\n\t\tInternalFoo y(1);\r\n\t\t//long version:\r\n\t\tInternalFoo z = InternalFoo(1);\r\n\r\n\t\t//multiple variables declared, some using constructor, some not:\r\n\t\tInternalFoo u(1), v, w(2), x = f(g);\r\n\t}\r\n};";
            return cSourceCode;
        }

        /// <summary>
        /// A typedef alias used as the type of a field, a parameter and a local. Typedef is also
        /// applied redundantly to a struct and to an enum with an int underlying type.
        /// </summary>
        private static string TypeDefSource()
        {
            string cSourceCode = "typedef signed long int LONG;\r\nclass TestTypeDef\r\n{\r\n\tLONG thisfield;\r\n\tvoid Test(LONG thisparam)\r\n\t{\r\n\t\tLONG thislocal;\r\n\t}\r\n};\r\n\r\n//typedef used in a redundant manner:\r\ntypedef struct SomeStruct\r\n{\r\n\tint a;\r\n\tint b;\r\n};\r\ntypedef enum SomeEnum:int\r\n{\r\n\ta, b, c\r\n};";
            return cSourceCode;
        }

        /// <summary>
        /// Declarations and out-of-class definitions of arithmetic, comparison, bitwise, logical,
        /// increment/decrement, negation and shift operator overloads. A following method calls
        /// each of them as binary, prefix and postfix unary, and relational expressions.
        /// </summary>
        private static string OperatorsSource()
        {
            string cSourceCode = "class OpTest\r\n{\r\npublic:\r\n\tOpTest operator+(OpTest other_instance);\r\n\tOpTest operator-(OpTest other_instance);\r\n\tOpTest operator*(OpTest other_instance);\r\n\tOpTest operator/(OpTest other_instance);\r\n\tbool operator ==(OpTest other_instance);\r\n\tbool operator !=(OpTest other_instance);\r\n\tOpTest operator ++();\r\n\tOpTest operator --();\r\n\tOpTest operator %(OpTest other_instance);\r\n\tOpTest operator ^(OpTest other_instance);\r\n\tbool operator &(OpTest other_instance);\r\n\tbool operator |(OpTest other_instance);\r\n\tOpTest operator <<(OpTest other_instance);\r\n\tOpTest operator >>(OpTest other_instance);\r\n\tbool operator >(OpTest other_instance);\r\n\tbool operator <(OpTest other_instance);\r\n\tbool operator >=(OpTest other_instance);\r\n\tbool operator <=(OpTest other_instance);\r\n\tOpTest operator ~();\r\n\tbool operator !();\r\n\tbool operator &&(OpTest other_instance);\r\n\tbool operator ||(OpTest other_instance);\r\n};\r\n\r\nOpTest OpTest::operator+(OpTest other){}\r\nOpTest OpTest::operator-(OpTest other){}\r\nOpTest OpTest::operator*(OpTest other){}\r\nOpTest OpTest::operator/(OpTest other){}\r\nbool OpTest::operator ==(OpTest other){}\r\nbool OpTest::operator !=(OpTest other){}\r\nOpTest OpTest::operator ++(){}\r\nOpTest OpTest::operator --(){}\r\nOpTest OpTest::operator %(OpTest other){}\r\nOpTest OpTest::operator ^(OpTest other){}\r\nbool OpTest::operator &(OpTest other){}\r\nbool OpTest::operator |(OpTest other){}\r\nOpTest OpTest::operator <<(OpTest other){}\r\nOpTest OpTest::operator >>(OpTest other){}\r\nbool OpTest::operator >(OpTest other){}\r\nbool OpTest::operator <(OpTest other){}\r\nbool OpTest::operator >=(OpTest other){}\r\nbool OpTest::operator <=(OpTest other){}\r\nOpTest OpTest::operator ~(){}\r\nbool OpTest::operator !(){}\r\nbool OpTest::operator &&(OpTest other){}\r\nbool OpTest::operator ||(OpTest other){}\r\n\r\nclass TestOperatorCalls\r\n{\r\n\tvoid OperatorTest()\r\n\t{\r\n\t\tOpTest o;\r\n\r\n\t\t//binary operators:\r\n\t\tx = o + o;\r\n\t\tx = o - o;\r\n\t\tx = o * o;\r\n\t\tx = o / o;\r\n\t\tx = o % 2;\r\n\t\tx = o & o;\r\n\t\tx = o | o;\r\n\t\tx = o << 2;\r\n\t\tx = o >> 2;\r\n\t\tx = o ^ o;\r\n\r\n\t\t//unary operators:\r\n\t\tx = !o;\r\n\t\tx = ~o;\r\n\t\tx = ++o;\r\n\t\tx = o++;\r\n\t\tx = --o;\r\n\t\tx = o--;\r\n\r\n\t\t//relational operators:\r\n\t\tOpTest u;\r\n\t\tx = o == u;\r\n\t\tx = o != u;\r\n\t\tx = o < u;\r\n\t\tx = o <= u;\r\n\t\tx = o > u;\r\n\t\tx = o >= u;\r\n\t}\r\n};";
            return cSourceCode;
        }

        /// <summary>
        /// Subscript operator overloads: a read-only form, a writable form returning int&amp;, and
        /// a declaration whose body is defined outside the class.
        /// </summary>
        private static string IndexersSource()
        {
            string cSourceCode = "class test\r\n{\r\npublic:\r\n\t//default indexer via operator overload:\r\n\tint z[10];\r\n\tint operator[](int i)\r\n\t{\r\n\t\treturn z[i];\r\n\t}\r\n\r\n\t//writable indexer:\r\n\tint &operator[](int i)\r\n\t{\r\n\t\treturn z[i];\r\n\t}\r\n\r\n\t//default indexer via operator overload with separate declaration and implementation:\r\n\tint operator[](int i);\r\n};\r\n\r\nint test::operator[](int i)\r\n{\r\n\treturn z[i];\r\n}";
            return cSourceCode;
        }

        /// <summary>
        /// A C-style variadic function that reads its arguments through va_list, va_start, va_arg
        /// and va_end, twice in a row.
        /// </summary>
        private static string VariableParamsSource()
        {
            string cSourceCode = "void ClassicParamArray(...)\r\n{\r\n\tva_list x;\r\n\tva_start(x);\r\n\ty = va_arg(x, int);\r\n\tva_end(x);\r\n\r\n\t//another pass through:\r\n\tva_start(x);\r\n\ty = va_arg(x, int);\r\n\tva_end(x);\r\n}";
            return cSourceCode;
        }

        /// <summary>
        /// Pure virtual methods written both as =0 and as = 0, to cover spacing around the pure
        /// specifier.
        /// </summary>
        private static string AbstractMethodsSource()
        {
            string cSourceCode = "class TestClassicAbstractMethods\r\n{\r\npublic:\r\n\tvirtual void A()=0;\r\n\tvirtual void B() = 0;\r\n};";
            return cSourceCode;
        }

        /// <summary>
        /// Standard-library collections, after the matching #include lines. A vector is used with
        /// push_back and with subscript read and write. An unordered_map with wstring keys is used
        /// through insert with make_pair, subscript assignment and lookup, size, empty and erase.
        /// </summary>
        private static string CollectionsSource()
        {
            string cSourceCode = "#include <string>\r\n#include <unordered_map>\r\n#include <vector>\r\n\r\nclass CollectionsDemo\r\n{\r\nprivate:\r\n\tvoid VectorsAndMaps()\r\n\t{\r\n\t\tstd::vector<int> myList = std::vector<int>();\r\n\t\tmyList.push_back(1);\r\n\t\tint i = 1;\r\n\t\tmyList[0] = i;\r\n\t\ti = myList[0];\r\n\r\n\t\tstd::unordered_map<std::wstring, int> myDictionary = std::unordered_map<std::wstring, int>();\r\n\t\tstd::wstring s = L\"test\";\r\n\t\tmyDictionary.insert(std::make_pair(s, 1));\r\n\t\tmyDictionary[s] = 2;\r\n\t\tint j = myDictionary[s];\r\n\t\tj = myDictionary.size();\r\n\t\tbool b = myDictionary.empty();\r\n\t\tmyDictionary.erase(s);\r\n\t}\r\n};";
            return cSourceCode;
        }
    }
}
