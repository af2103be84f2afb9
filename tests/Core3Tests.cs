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
