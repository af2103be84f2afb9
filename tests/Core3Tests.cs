using System.Collections.Generic;
using Xunit;

// VariableNode: how the uses of a field of an outer class are found and qualified in converted
// code of an inner class.
public class Core3VariableNodeTests
{
    // An instance field "count" of Outer (or, isStatic, a static one).
    static VariableNode OuterField(bool isStatic = false, string name = "count")
    {
        return new VariableNode(name, false, "Outer", "int", null, 0, true, false, false, "", "", true, "int", false, false,
            true, "Outer", true, false, isStatic, false);
    }

    static string Qualify(string code, int depth = 1, string context = "Outer::Inner", VariableNode field = null)
    {
        (field ?? OuterField()).QualifyOuterReferences(ref code, "", context, depth, true, new List<MemberReference>());
        return code;
    }

    [Fact]
    public void BareUsesGoThroughOneOuterInstancePerLevel()
    {
        Assert.Equal("outerInstance->count += n; x = outerInstance->count * 2;", Qualify("count += n; x = count * 2;"));
        Assert.Equal("outerInstance->outerInstance->count = 0;", Qualify("count = 0;", 2, "Outer::Inner::Deeper"));
    }

    // Uses in comparisons and after type arguments are uses; only a name after a type is declared.
    [Fact]
    public void ComparisonsAreUsesAndDeclarationsHideTheField()
    {
        Assert.Equal("if (n > outerInstance->count && outerInstance->count < m) {}", Qualify("if (n > count && count < m) {}"));
        Assert.Equal("int count = n; count++;", Qualify("int count = n; count++;"));
        Assert.Equal("std::vector<int> count; count.clear();", Qualify("std::vector<int> count; count.clear();"));
        Assert.Equal("for (auto count : items) { use(count); }", Qualify("for (auto count : items) { use(count); }"));
        Assert.Equal("return outerInstance->count;", Qualify("return count;"));
        Assert.Equal("x = a * outerInstance->count & outerInstance->count;", Qualify("x = a * count & count;"));
        Assert.Equal("Cell *count = c; const Cell &x = *count;", Qualify("Cell *count = c; const Cell &x = *count;"));
        Assert.Equal("for (std::vector<int> *count = v; count;) {}", Qualify("for (std::vector<int> *count = v; count;) {}"));
    }

    // A member of another object, a call of the same name, a name in a string, a qualifier of
    // another name: none is a use of the field.
    [Fact]
    public void OtherNamesAreLeftAlone()
    {
        string code = "other->count = a.count + count() + Outer::count + count::x; s = \"count\";";
        Assert.Equal(code, Qualify(code));
        Assert.Equal("this->count = 1;", Qualify("this->count = 1;"));
    }

    // Static fields need no outer instance; a class not nested in the field's class has none.
    [Fact]
    public void StaticFieldsAndUnrelatedClassesAreNotQualified()
    {
        Assert.Equal("count = 1;", Qualify("count = 1;", 1, "Outer::Inner", OuterField(true)));
        Assert.Equal("count = 1;", Qualify("count = 1;", 1, "Other::Inner"));
        Assert.Equal("outerInstance = nullptr;", Qualify("outerInstance = nullptr;", 1, "Outer::Inner", OuterField(false, "outerInstance")));
    }
}

// ConvertedMethodInfo: how calls of a method of an outer class are found and converted in the
// converted code of an inner class.
public class Core3ConvertedMethodInfoTests
{
    // A method of Outer with parameters of the given C++ types (the last one "...": varargs).
    static ConvertedMethodInfo OuterMethod(string name, bool isStatic, params string[] parameterTypes)
    {
        var parameters = new List<ParameterInfo>();
        for (int i = 0; i < parameterTypes.Length; i++)
        {
            bool varArgs = parameterTypes[i].EndsWith("...");
            string type = parameterTypes[i].TrimEnd('.');
            parameters.Add(new ParameterInfo("p" + i, type, "", varArgs ? "..." : "", new TypeDetails(type, ""), false));
        }
        ClassStack.Instance.PushClass("Outer", new List<string>(), null, TypeKind.ClassType, "", false, false, false, new List<string>());
        try
        {
            return new ConvertedMethodInfo(name, "Outer", isStatic, "int", "", "", true, false, false, MethodOrigin.Declared, 0, 0, parameters,
                true, "int", "Outer", false, false, false);
        }
        finally
        {
            ClassStack.Instance.PopClass();
        }
    }

    static string Convert(ConvertedMethodInfo method, string code, int depth = 1)
    {
        method.ConvertCalls(ref code, "", "Outer::Inner", depth, true, new List<MemberReference>());
        return code;
    }

    [Fact]
    public void CallsGoThroughTheOuterInstanceWhenTheArgumentsFit()
    {
        ConvertedMethodInfo add = OuterMethod("add", false, "int", "int");
        Assert.Equal("x = outerInstance->add(1, f(2, 3)) + add(1);", Convert(add, "x = add(1, f(2, 3)) + add(1);"));
        Assert.Equal("outerInstance->outerInstance->add(a, b);", Convert(add, "add(a, b);", 2));
        Assert.Equal("this->add(a, b); o->add(a, b); int add = 1;", Convert(add, "this->add(a, b); o->add(a, b); int add = 1;"));
    }

    [Fact]
    public void StaticMethodsNeedNoOuterInstance()
    {
        Assert.Equal("twice(3);", Convert(OuterMethod("twice", true, "int"), "twice(3);"));
    }

    // Arguments for the variable part of a varargs parameter are passed in one vector; an argument
    // that already is one is passed as it is.
    [Fact]
    public void VarArgsArePackedUnlessAVectorIsPassed()
    {
        bool vectors = Options.CppOptions.ConvertArraysToVectors;
        try
        {
            Options.CppOptions.ConvertArraysToVectors = true;
            ConvertedMethodInfo sum = OuterMethod("sum", false, "int...");
            Assert.Equal("outerInstance->sum(std::vector<int> { 1, 2, 3 });", Convert(sum, "sum(1, 2, 3);"));
            Assert.Equal("outerInstance->sum(std::vector<int>(3));", Convert(sum, "sum(std::vector<int>(3));"));
        }
        finally
        {
            Options.CppOptions.ConvertArraysToVectors = vectors;
        }
    }
}

// TypeExpressionBase: the type of an element of a typed expression, one level per index.
public class Core3TypeExpressionTests
{
    static string Element(JavaToCPlusConverter.TypeInfo type, string expression)
    {
        string typeName, typeArguments, arraySuffix;
        return type.GetInnerTypeParts(expression, false, out typeName, out typeArguments, out arraySuffix)
            ? typeName + typeArguments + arraySuffix : null;
    }

    [Fact]
    public void EachIndexStripsOneGenericLevel()
    {
        var grid = new JavaToCPlusConverter.TypeInfo("Cell", "std::vector", "<std::vector<Cell*>>", "", false, false, true, false, null, false);
        Assert.Equal("std::vector<Cell*>", Element(grid, "cells[0]"));
        Assert.Equal("Cell*", Element(grid, "cells[i][j + 1]"));
        var map = new JavaToCPlusConverter.TypeInfo("HashMap", "std::unordered_map", "<std::wstring, Cell*>", "", false, false, true, false, null, false);
        Assert.Equal("Cell*", Element(map, "m[key]"));
    }

    [Fact]
    public void ArraysGiveTheirElementAndPlainTypesNone()
    {
        var array = new JavaToCPlusConverter.TypeInfo("Cell", "Cell*", "", "[]", false, true, false, false, null, false);
        Assert.Equal("Cell*", Element(array, "row[2]"));
        var plain = new JavaToCPlusConverter.TypeInfo("Cell", "Cell*", "", "", false, false, false, false, null, false);
        Assert.Null(Element(plain, "c"));
    }
}
