/*
 * Xunit facts pin down how the Java-to-C++ converter maps types, splits declarations, rewrites
 * values for a declared type, records static imports, turns hasNext()/next() loops into iterator
 * loops, sets lambda bodies aside and writes them back, matches call arguments to overload
 * parameters and resolves member name clashes. Most facts call a static converter entry point
 * directly and compare the exact output strings, including spacing and "\r\n" breaks. Several
 * facts change shared static state: options, the current variable scope, the lambda token counter,
 * the type registry and the type context. They put it back or clear it afterwards so that other
 * facts start from a known state.
 */
using System.Collections.Generic;
using Xunit;

// Java types and declarations as the converter splits and maps them for C++.
public class ConverterDeclarationTests
{
    [Fact]
    public void JavaPrimitivesMapToTheirCppTypes()
    {
        Assert.Equal("bool", JavaToCPlusConverter.JavaTypeConversion.ConvertType("boolean"));
        Assert.Equal("TangibleCoreTempChar", JavaToCPlusConverter.JavaTypeConversion.ConvertType("char"));
        Assert.Equal("TangibleCoreTempSignedChar", JavaToCPlusConverter.JavaTypeConversion.ConvertType("byte"));
        Assert.Equal("TangibleCoreTempLong", JavaToCPlusConverter.JavaTypeConversion.ConvertType("long"));
        Assert.Equal("double", JavaToCPlusConverter.JavaTypeConversion.ConvertType("double"));
        Assert.Equal("std::wstring", JavaToCPlusConverter.JavaTypeConversion.ConvertType("String"));
        // A name the converter does not know comes back unchanged.
        Assert.Equal("MyType", JavaToCPlusConverter.JavaTypeConversion.ConvertType("MyType"));
    }

    // Object becomes std::any and Optional std::optional only as chosen in the options.
    [Fact]
    public void ObjectAndOptionalFollowTheirOptions()
    {
        // Both options are static and read by every conversion, so their current values are saved
        // here and restored in the finally block even if an assertion throws.
        bool any = Options.CppOptions.ConvertObjectToStdAny, optional = Options.CppOptions.UseStdOptional;
        try
        {
            Options.CppOptions.ConvertObjectToStdAny = false;
            Options.CppOptions.UseStdOptional = false;
            Assert.Equal("Object", JavaToCPlusConverter.JavaTypeConversion.ConvertType("Object"));
            Assert.Equal("Optional", JavaToCPlusConverter.JavaTypeConversion.ConvertType("Optional"));
            Options.CppOptions.ConvertObjectToStdAny = true;
            Options.CppOptions.UseStdOptional = true;
            Assert.Equal("std::any", JavaToCPlusConverter.JavaTypeConversion.ConvertType("Object"));
            // The package-qualified name maps the same way as the bare one.
            Assert.Equal("std::optional", JavaToCPlusConverter.JavaTypeConversion.ConvertType("java.util.Optional"));
        }
        finally
        {
            Options.CppOptions.ConvertObjectToStdAny = any;
            Options.CppOptions.UseStdOptional = optional;
        }
    }

    [Fact]
    public void DeclarationTypeSplitsIntoNameGenericArrayAndRemainder()
    {
        // The input is split into six outputs. "Map" converts to std::unordered_map. The generic
        // part is converted element by element and nested: String becomes std::wstring, List
        // becomes std::vector and Integer becomes TangibleCoreTempInt. The remainder keeps its
        // leading space.
        Assert.True(JavaToCPlusConverter.JavaTypeConversion.TryParseDeclarationType("Map<String, List<Integer>>[] m = x", out string javaType, out string convertedType, out string genericPart, out string convertedGenericPart, out string arrayPart, out string remainder));
        Assert.Equal("Map", javaType);
        Assert.Equal("std::unordered_map", convertedType);
        Assert.Equal("<String, List<Integer>>", genericPart);
        Assert.Equal("<std::wstring, std::vector<TangibleCoreTempInt>>", convertedGenericPart);
        Assert.Equal("[]", arrayPart);
        Assert.Equal(" m = x", remainder);

        // A member access after the generic part stays with it.
        Assert.True(JavaToCPlusConverter.JavaTypeConversion.TryParseDeclarationType("List<String>.length x", out javaType, out convertedType, out genericPart, out convertedGenericPart, out arrayPart, out remainder));
        // The remainder therefore starts at the space before x.
        Assert.Equal("<String>.length", genericPart);
        Assert.Equal(" x", remainder);

        // Every pair of array brackets; an unclosed generic part is no declaration.
        Assert.True(JavaToCPlusConverter.JavaTypeConversion.TryParseDeclarationType("int[][] grid = null", out javaType, out convertedType, out genericPart, out convertedGenericPart, out arrayPart, out remainder));
        // Each bracket pair is collected, so two dimensions give "[][]".
        Assert.Equal("[][]", arrayPart);
        Assert.Equal(" grid = null", remainder);
        Assert.False(JavaToCPlusConverter.JavaTypeConversion.TryParseDeclarationType("List<String x", out javaType, out convertedType, out genericPart, out convertedGenericPart, out arrayPart, out remainder));
        // On failure the converted type out-parameter is the empty string, not left from the
        // earlier successful call.
        Assert.Equal("", convertedType);

        // No space or array after the name: no declaration.
        Assert.False(JavaToCPlusConverter.JavaTypeConversion.TryParseDeclarationType("foo(x)", out javaType, out convertedType, out genericPart, out convertedGenericPart, out arrayPart, out remainder));
        // A name followed directly by "(" is a call, and the converted type is again empty.
        Assert.Equal("", convertedType);
    }

    [Fact]
    public void ParameterDeclarationsGiveFinalVarArgsAndArrayParts()
    {
        // The leading final is stripped and reported through isFinal. The "..." of a varargs
        // parameter counts as one more array level, so String[]... gives "[][]".
        string declaration = "final String[]... args";
        // The declaration is passed by ref, so it is reassigned before each call. typeName is the
        // Java name before conversion, while convertedType is the C++ one.
        Assert.True(JavaToCPlusConverter.DeclarationParser.ParseParameter(ref declaration, out string name, out string convertedType, out string arraySuffix, out string templateArguments, out string convertedTemplateArguments, out string typeName, out bool isVarArgs, out bool isFinal));
        Assert.Equal("args", name);
        Assert.Equal("[][]", arraySuffix);
        Assert.Equal("String", typeName);
        Assert.Equal("std::wstring", convertedType);
        Assert.True(isVarArgs);
        Assert.True(isFinal);

        // A C-style bracket after the parameter name still ends up in arraySuffix. The template
        // arguments come back in Java form with their angle brackets.
        declaration = "Map<K, V> table[]";
        Assert.True(JavaToCPlusConverter.DeclarationParser.ParseParameter(ref declaration, out name, out convertedType, out arraySuffix, out templateArguments, out convertedTemplateArguments, out typeName, out isVarArgs, out isFinal));
        Assert.Equal("table", name);
        Assert.Equal("[]", arraySuffix);
        Assert.Equal("<K, V>", templateArguments);
        Assert.False(isFinal);

        // "finally" is no final modifier.
        declaration = "int finallyCount";
        Assert.True(JavaToCPlusConverter.DeclarationParser.ParseParameter(ref declaration, out name, out convertedType, out arraySuffix, out templateArguments, out convertedTemplateArguments, out typeName, out isVarArgs, out isFinal));
        Assert.False(isFinal);
        // The parameter name is kept whole, not cut at a "final" prefix.
        Assert.Equal("finallyCount", name);
    }

    [Fact]
    public void FieldDeclarationsGiveModifiersAndOneEntryPerDeclarator()
    {
        // The second argument is true here and false in the local-declaration facts below.
        // Declarators are split only at top-level commas, so the commas inside f(1, 2) and {2}
        // start no new name. transient is taken out of modifiers and reported through isTransient,
        // leaving "private static".
        Assert.True(JavaToCPlusConverter.DeclarationParser.ParseVariableDeclaration("private static transient int a = f(1, 2), b[] = {2}, c", true, out string modifiers, out string convertedType, out string arraySuffix, out List<string> names, out bool hasInitializer, out List<string> initializers, out string templateArguments, out string convertedTemplateArguments, out bool hasLocalModifier, out bool isTransient, out List<string> arraySuffixes, out bool hasArrayAfterName, out string typeName, out bool isVar));
        Assert.Equal("private static", modifiers);
        Assert.True(isTransient);
        Assert.Equal("TangibleCoreTempInt", convertedType);
        Assert.Equal(new[] { "a", "b", "c" }, names);
        // Each initializer keeps its leading " = ". The third declarator has none and gets "", so
        // the list stays aligned with names.
        Assert.Equal(new[] { " = f(1, 2)", " = {2}", "" }, initializers);
        // The array suffix is tracked per declarator, and one bracket after a name is enough to
        // set hasArrayAfterName.
        Assert.Equal(new[] { "", "[]", "" }, arraySuffixes);
        Assert.True(hasArrayAfterName);
    }

    [Fact]
    public void LocalDeclarationsFillDiamondsAndBracketListsAndKeepVarWhole()
    {
        // final on a local sets hasLocalModifier. The empty diamond in the initializer is filled
        // with the declaration's converted template argument, so <String> becomes <std::wstring>.
        Assert.True(JavaToCPlusConverter.DeclarationParser.ParseVariableDeclaration("final List<String> list = new ArrayList<>()", false, out string modifiers, out string convertedType, out string arraySuffix, out List<string> names, out bool hasInitializer, out List<string> initializers, out string templateArguments, out string convertedTemplateArguments, out bool hasLocalModifier, out bool isTransient, out List<string> arraySuffixes, out bool hasArrayAfterName, out string typeName, out bool isVar));
        Assert.True(hasLocalModifier);
        Assert.Equal(" = new ArrayList<std::wstring>()", initializers[0]);

        Assert.True(JavaToCPlusConverter.DeclarationParser.ParseVariableDeclaration("Object o = [1, 2]", false, out modifiers, out convertedType, out arraySuffix, out names, out hasInitializer, out initializers, out templateArguments, out convertedTemplateArguments, out hasLocalModifier, out isTransient, out arraySuffixes, out hasArrayAfterName, out typeName, out isVar));
        // A bracketed list value is rewritten with braces.
        Assert.Equal(" = {1, 2}", initializers[0]);

        Assert.True(JavaToCPlusConverter.DeclarationParser.ParseVariableDeclaration("var pair = f(a, b)", false, out modifiers, out convertedType, out arraySuffix, out names, out hasInitializer, out initializers, out templateArguments, out convertedTemplateArguments, out hasLocalModifier, out isTransient, out arraySuffixes, out hasArrayAfterName, out typeName, out isVar));
        // A var declaration is flagged through isVar. The comma inside f(a, b) does not split it,
        // so only one name is reported.
        Assert.True(isVar);
        Assert.Equal(new[] { "pair" }, names);
    }
}

// Values rewritten to fit the declared C++ type.
public class ConverterDeclaredTypeTests
{
    [Fact]
    public void NullBecomesNulloptOrEmptyString()
    {
        // The constructor takes a type name, its generic arguments and an array suffix, as the
        // array fact further down shows.
        var optional = new JavaToCPlusConverter.DeclaredTypeInfo("std::optional", "<int>", "");
        string value = "null";
        // For std::optional, null becomes std::nullopt whichever way the second argument is set.
        Assert.True(optional.TryConvertValue(ref value, false));
        Assert.Equal("std::nullopt", value);
        value = "null";
        Assert.True(optional.TryConvertValue(ref value, true));
        Assert.Equal("std::nullopt", value);

        var text = new JavaToCPlusConverter.DeclaredTypeInfo("String", "", "");
        value = "null";
        Assert.True(text.TryConvertValue(ref value, true));
        // For a Java String the replacement is L"", an empty wide string literal matching
        // std::wstring.
        Assert.Equal("L\"\"", value);

        // Each conditional part on its own.
        value = "ready ? null : other";
        Assert.True(optional.TryConvertValue(ref value, false));
        // Only the null branch of the conditional is replaced; "other" is left as written.
        Assert.Equal("ready ? std::nullopt : other", value);
    }

    [Fact]
    public void ContainerValuesTakeTheDeclaredTemplateArguments()
    {
        var vector = new JavaToCPlusConverter.DeclaredTypeInfo("std::vector", "<int>", "");
        string value = "Arrays.asList(1, 2)";
        Assert.True(vector.TryConvertValue(ref value, false));
        // Arrays.asList(...) becomes a brace list of the same elements.
        Assert.Equal("{1, 2}", value);
        value = "new ArrayList<Integer>()";
        Assert.True(vector.TryConvertValue(ref value, false));
        // The constructor call takes the declared C++ type and generic arguments (<int>), not the
        // Java ones (<Integer>), and loses its "new".
        Assert.Equal("std::vector<int>()", value);
        // A diamond inside parentheses is left for the later rules.
        value = "f(new X<>())";
        // The call returns false when no rule applies here.
        Assert.False(vector.TryConvertValue(ref value, false));

        var map = new JavaToCPlusConverter.DeclaredTypeInfo("std::unordered_map", "<int, int>", "");
        value = "Map.of(1, 2, 3, 4)";
        Assert.True(map.TryConvertValue(ref value, false));
        // Map.of arguments are grouped as alternating key, value pairs: (1, 2) and (3, 4) become
        // {{1, 2}, {3, 4}}.
        Assert.Equal("{{1, 2}, {3, 4}}", value);
    }

    // Arrays are declared as vectors (the default), so their values take the vector rules.
    [Fact]
    public void ArrayDeclarationsBecomeVectorsOfTheElementType()
    {
        // Each bracket pair wraps one vector level: int with "[][]" becomes std::vector<int>, then
        // std::vector over that. The type name turns into std::vector, its generic arguments into
        // <std::vector<int>>, and the array suffix is emptied.
        var array = new JavaToCPlusConverter.DeclaredTypeInfo("int", "", "[][]");
        Assert.Equal("std::vector", array.TypeName);
        Assert.Equal("<std::vector<int>>", array.GenericArguments);
        Assert.Equal("", array.ArraySuffix);
        string value = "new ArrayList<>()";
        Assert.True(array.TryConvertValue(ref value, false));
        // The diamond is filled with the computed generic arguments. Here "new" and ArrayList
        // stay, unlike the explicit form earlier.
        Assert.Equal("new ArrayList<std::vector<int>>()", value);
    }

    // A value assigned to a functional interface is wrapped in a lambda with its signature.
    [Fact]
    public void FunctionalInterfaceValuesAreWrappedInLambdas()
    {
        var predicate = new JavaToCPlusConverter.DeclaredTypeInfo("IntBinaryOperator", "", "");
        // A declared type is recognized as functional by its name alone.
        Assert.True(predicate.IsFunctionalType);
        string value = "add";
        Assert.True(predicate.TryConvertValue(ref value, false));
        // A bare method name is wrapped in a capture-by-reference lambda taking two ints named
        // left and right, which returns the call.
        Assert.Equal("[&] (int left, int right) { return add(left, right); }", value);

        var runnable = new JavaToCPlusConverter.DeclaredTypeInfo("java.lang.Runnable", "", "");
        value = "task";
        Assert.True(runnable.TryConvertValue(ref value, false));
        // The qualified java.lang.Runnable is recognized too. Its lambda takes no parameters and
        // returns nothing, so the call is just a statement.
        Assert.Equal("[&] () { task(); }", value);
        // An existing lambda is not wrapped again.
        value = "[&] () { }";
        // A value that is already a "[&]" lambda gives false.
        Assert.False(runnable.TryConvertValue(ref value, false));
    }

    [Fact]
    public void ComparisonOperandsAreConvertedOnEitherSide()
    {
        var text = new JavaToCPlusConverter.DeclaredTypeInfo("String", "", "");
        string code = "if (s == null && t)";
        int start = 4, end = 5;
        // start and end mark the known operand: indices 4 to 5 are the "s" in "if (s == null &&
        // t)". The null on the other side of == is replaced.
        text.ConvertComparisonOperands(ref code, ref start, ref end);
        Assert.Equal("if (s == L\"\" && t)", code);

        code = "if (null != s)";
        start = 12;
        end = 13;
        text.ConvertComparisonOperands(ref code, ref start, ref end);
        Assert.Equal("if (L\"\" != s)", code);
        // start moves with the edit: the operand sat at index 12, and replacing the four
        // characters of null with the three of L"" shifts it back by one, to 11.
        Assert.Equal(11, start);
        // Shift operators are no comparisons.
        code = "x = s << null";
        start = 4;
        end = 5;
        text.ConvertComparisonOperands(ref code, ref start, ref end);
        // Indices 4 to 5 mark s again, but "<<" is not treated as a comparison, so the null after
        // it stays.
        Assert.Equal("x = s << null", code);
    }
}

/// <summary>
/// Static imports recorded by a tracker, one flag per known class or member.
/// </summary>
public class ConverterImportAndFilterTests
{
    [Fact]
    public void StaticImportsSetOneFlagEachWithOrWithoutPackage()
    {
        // A new tracker for each fact, so every flag starts cleared.
        var tracker = new StaticImportTracker();
        // The call returns true for an import it recognizes. A wildcard import of java.lang.Math
        // sets the Math flag but not the one for Math.random.
        Assert.True(tracker.RecordStaticImport("import static java.lang.Math.*;"));
        Assert.True(tracker.HasMathImport);
        Assert.False(tracker.HasMathRandomImport);
        // The import is recognized without a package and without a closing semicolon.
        Assert.True(tracker.RecordStaticImport("import static System.out"));
        Assert.True(tracker.HasSystemOutImport);
        // Mathx does not count as Math; the class name must match exactly, not as a prefix.
        Assert.False(tracker.RecordStaticImport("import static java.lang.Mathx.*;"));
        // None of the unrelated flags were set by the imports above.
        Assert.False(tracker.HasSystemImport || tracker.HasCharacterImport || tracker.HasThreadImport);
    }
}

// Java hasNext()/next() loops become C++ begin/end iterator loops.
public class ConverterIteratorLoopTests
{
    [Fact]
    public void WhileLoopComparesWithEndAndDereferencesTheIterator()
    {
        // VariableScope.Current is shared, so it is cleared before adding the iterator and again
        // afterwards.
        var scope = JavaToCPlusConverter.VariableScope.Current;
        scope.Variables.Clear();
        // The fourth argument holds the initializer. The converter takes the collection from it,
        // which is how list.end() appears in the converted header.
        scope.Variables.Add(new JavaToCPlusConverter.VariableInfo("it", "std::vector<std::wstring>::const_iterator", "", "= list.iterator()"));
        // The body holds next() in code, in a trailing comment, in a string literal and in a
        // comment line, plus one call after the closing brace.
        var lines = new List<string> { "while (it.hasNext())", "{", "    s = it.next(); // it.next()", "    g(it, \"it.next()\");", "    // it.next()", "}", "it.next();" };
        string line = lines[0];
        // The header is passed by ref with the whole list and its index; the body lines are
        // rewritten in place in that list.
        JavaToCPlusConverter.IteratorLoopConverter.ConvertHasNextCondition(ref line, lines, 0);
        scope.Variables.Clear();
        Assert.Equal("while (it != list.end())", line);
        // next() advances the iterator, or the loop would never end.
        Assert.Equal("    s = *it++; // it.next()", lines[2]);
        // A bare iterator used as an argument is dereferenced, while the string literal is left as
        // written.
        Assert.Equal("    g(*it, \"it.next()\");", lines[3]);
        Assert.Equal("    // it.next()", lines[4]);
        // The comment line and the call after the loop's closing brace are untouched.
        Assert.Equal("it.next();", lines[6]);
    }

    // A map entry taken in a while loop advances the iterator too; a loop header with no line
    // after it (no body) is left as it is.
    [Fact]
    public void WhileLoopOverMapEntriesAdvancesOnNextAndALoopWithoutBodyIsLeft()
    {
        var scope = JavaToCPlusConverter.VariableScope.Current;
        scope.Variables.Clear();
        scope.Variables.Add(new JavaToCPlusConverter.VariableInfo("it", "std::unordered_map<std::wstring, int>::const_iterator", "", "= map.entrySet().iterator()"));
        var lines = new List<string> { "while (it.hasNext())", "    k = it.next().getKey();" };
        string line = lines[0];
        JavaToCPlusConverter.IteratorLoopConverter.ConvertHasNextCondition(ref line, lines, 0);
        // Inside the body, getKey() on the advanced entry becomes "=>first" on "(it++)".
        Assert.Equal("    k = (it++)=>first;", lines[1]);

        lines = new List<string> { "while (it.hasNext())" };
        line = lines[0];
        JavaToCPlusConverter.IteratorLoopConverter.ConvertHasNextCondition(ref line, lines, 0);
        // A one-line list has no body to scan, so the header stays.
        Assert.Equal("while (it.hasNext())", line);
        lines = new List<string> { "for (; it.hasNext(); )", "// the end" };
        line = lines[0];
        JavaToCPlusConverter.IteratorLoopConverter.ConvertForCondition(ref line, lines, 0, false);
        // The for header is also left when the following line is only a comment.
        Assert.Equal("for (; it.hasNext(); )", line);
        scope.Variables.Clear();
    }

    [Fact]
    public void ForLoopOverMapEntriesAdvancesInTheHeaderAndUsesPairMembers()
    {
        var scope = JavaToCPlusConverter.VariableScope.Current;
        scope.Variables.Clear();
        // The recorded type is the Java Iterator with its Map.Entry generic arguments.
        scope.Variables.Add(new JavaToCPlusConverter.VariableInfo("e", "Iterator", "<Map.Entry<K, V>>", "= m.entrySet().iterator()"));
        var lines = new List<string> { "  for (Iterator<Map.Entry<K, V>> e = m.entrySet().iterator(); e.hasNext();)", "  {", "    k = e.next().getKey();", "    v = e.getValue();", "  }" };
        string line = lines[0];
        JavaToCPlusConverter.IteratorLoopConverter.ConvertForCondition(ref line, lines, 0, false);
        scope.Variables.Clear();
        // The end call comes from m in the recorded initializer. The empty increment slot is
        // filled with ++e.
        Assert.Equal("  for (Iterator<Map.Entry<K, V>> e = m.entrySet().iterator(); e != m.end(); ++e)", line);
        Assert.Equal("    k = e=>first;", lines[2]);
        // Because the header now advances e, e.next().getKey() becomes e=>first with no increment,
        // and getValue() becomes e=>second.
        Assert.Equal("    v = e=>second;", lines[3]);
    }

    [Fact]
    public void LoopsOverUnknownOrNonIteratorVariablesAreLeftAlone()
    {
        var scope = JavaToCPlusConverter.VariableScope.Current;
        scope.Variables.Clear();
        // n is recorded with an integer type, not an iterator type.
        scope.Variables.Add(new JavaToCPlusConverter.VariableInfo("n", "TangibleCoreTempInt", "", "= 0"));
        var lines = new List<string> { "while (n.hasNext())", "{", "    x = n.next();", "}" };
        string line = lines[0];
        JavaToCPlusConverter.IteratorLoopConverter.ConvertHasNextCondition(ref line, lines, 0);
        line = "while (q.hasNext())";
        JavaToCPlusConverter.IteratorLoopConverter.ConvertHasNextCondition(ref line, lines, 0);
        scope.Variables.Clear();
        Assert.Equal("while (q.hasNext())", line);
        // n is known but is no iterator, so its body line stays; q is not in the scope at all, so
        // its header stays.
        Assert.Equal("    x = n.next();", lines[2]);
    }
}

// Java lambdas: bodies are set aside under tokens and written back below the statement as C++
// capture-by-reference lambdas.
public class ConverterLambdaTests
{
    [Fact]
    public void InlineBodyIsTokenizedAndExpandedUnderTheStatement()
    {
        // Reset restarts token numbering, so the first body becomes TangibleLambdaToken1 whatever
        // ran before.
        JavaToCPlusConverter.LambdaFunctions.Reset();
        // The data object carries the set-aside bodies from reformatLambdaExpressions to
        // expandLambdaExpressions.
        var data = new BlockConversion.TempConversionData();
        string line = "  list.forEach(x ->{a(x); b(x)});";
        int depth = 0;
        JavaToCPlusConverter.LambdaFunctions.reformatLambdaExpressions(ref line, new List<string> { line }, 0, ref depth, data);
        // The whole braced body is replaced by the token. Expansion later adds the ";" missing
        // after b(x).
        Assert.Equal("  list.forEach(x ->TangibleLambdaToken1);", line);

        // Expansion is given the arrow as " =>". An untyped parameter x becomes "std::any x" in
        // the "[&]" lambda.
        line = line.Replace("->", " =>");
        var result = new System.Text.StringBuilder();
        Assert.True(JavaToCPlusConverter.LambdaFunctions.expandLambdaExpressions(ref line, result, data, true, ""));
        // The output begins with "\r\n". The braces sit at the statement's two-space indent, and
        // the body is indented four more.
        Assert.Equal("\r\n  list.forEach([&] (std::any x)\r\n  {\r\n      a(x); b(x);\r\n  });", result.ToString());
        // After expansion the data no longer reports a lambda body in progress.
        Assert.False(data.IsLambdaBody);
        // The token is used up.
        line = "f(TangibleLambdaToken1)";
        // The first token was used up, so expanding it again gives false.
        Assert.False(JavaToCPlusConverter.LambdaFunctions.expandLambdaExpressions(ref line, result, data, true, ""));
        // A space between the arrow and the brace is tokenized the same way.
        line = "  list.forEach(x -> {a(x);});";
        JavaToCPlusConverter.LambdaFunctions.reformatLambdaExpressions(ref line, new List<string> { line }, 0, ref depth, data);
        // Without a Reset, numbering continues from the previous token, giving 2.
        Assert.Equal("  list.forEach(x -> TangibleLambdaToken2);", line);
    }

    [Fact]
    public void BodyOnFollowingLinesIsMovedOutAndTheStatementJoined()
    {
        JavaToCPlusConverter.LambdaFunctions.Reset();
        var data = new BlockConversion.TempConversionData();
        var lines = new List<string> { "run((int a, String b) ->", "{", "    use(a, b);", "}", ");", "next();" };
        string line = lines[0];
        int depth = 0;
        JavaToCPlusConverter.LambdaFunctions.reformatLambdaExpressions(ref line, lines, 0, ref depth, data);
        // The body spans the next lines. The header gets the token and the ");" from after the
        // closing brace.
        Assert.Equal("run((int a, String b) -> TangibleLambdaToken1);", line);
        // The body lines and ");" are removed from the list. Entry 0 still holds the original
        // header, since only the ref copy changed.
        Assert.Equal(new List<string> { "run((int a, String b) ->", "next();" }, lines);

        line = line.Replace("->", "=>");
        var result = new System.Text.StringBuilder();
        Assert.True(JavaToCPlusConverter.LambdaFunctions.expandLambdaExpressions(ref line, result, data, true, ""));
        // Typed parameters are converted: int becomes TangibleCoreTempInt and String becomes
        // std::wstring.
        Assert.Equal("\r\nrun([&] (TangibleCoreTempInt a, std::wstring b)\r\n{\r\n    use(a, b);\r\n});", result.ToString());
        // The converted parameter list of the first token is kept in HoldLambdaToken[0].
        Assert.Equal("TangibleCoreTempInt a, std::wstring b", data.HoldLambdaToken[0]);
    }

    [Fact]
    public void SeveralBodiesOnOneLineExpandLeftToRight()
    {
        JavaToCPlusConverter.LambdaFunctions.Reset();
        var data = new BlockConversion.TempConversionData();
        string line = "f(x ->{one();}, y ->{two();});";
        int depth = 0;
        JavaToCPlusConverter.LambdaFunctions.reformatLambdaExpressions(ref line, new List<string> { line }, 0, ref depth, data);
        // Tokens are numbered in order from left to right.
        Assert.Equal("f(x ->TangibleLambdaToken1, y ->TangibleLambdaToken2);", line);
        var result = new System.Text.StringBuilder();
        Assert.True(JavaToCPlusConverter.LambdaFunctions.expandLambdaExpressions(ref line, result, data, true, ""));
        // The arrows were left as "->", so no "[&]" header is written. Each body is still expanded
        // in place, with its braces on their own lines.
        Assert.Equal("\r\nf(x ->\r\n{\r\n    one();\r\n}, y ->\r\n{\r\n    two();\r\n});", result.ToString());
    }
}

// Overload matching: whether the argument types of a call fit a method's parameter types.
public class ConverterParameterMatchingTests
{
    /// <summary>
    /// Both the written and the resolved type are the given string, and its basic type is looked up
    /// from it.
    /// </summary>
    private static ArgumentOrParameterType Arg(string type)
    {
        return new ArgumentOrParameterType(type, type, BasicTypes.GetBasicType(type));
    }

    /// <summary>
    /// The tests pass this method as the overload being matched.
    /// </summary>
    private static readonly DeclaredMember method = new DeclaredMember("f", 1, 3, false, false, new List<ArgumentOrParameterType>());

    // Java's widening conversions: int fits long, long does not fit int; a blank parameter type
    // fits anything.
    [Fact]
    public void ArgumentsFitParametersTheyWidenTo()
    {
        // HasMismatchedArgument returns false when every argument fits: int widens to long, String
        // matches String, and the blank parameter type takes double.
        Assert.False(ParameterTypeMatcher.HasMismatchedArgument(new[] { "long", "String", "" }, 3, method, new List<ArgumentOrParameterType> { Arg("int"), Arg("String"), Arg("double") }));
        // Narrowing long to int is a mismatch, as is int to char.
        Assert.True(ParameterTypeMatcher.HasMismatchedArgument(new[] { "int" }, 1, method, new List<ArgumentOrParameterType> { Arg("long") }));
        Assert.True(ParameterTypeMatcher.HasMismatchedArgument(new[] { "char" }, 1, method, new List<ArgumentOrParameterType> { Arg("int") }));
        // A scalar does not fit an array parameter.
        Assert.True(ParameterTypeMatcher.HasMismatchedArgument(new[] { "int[]" }, 1, method, new List<ArgumentOrParameterType> { Arg("int") }));
    }

    // An int argument would widen to double, but an overload taking long lies between and fits
    // better (Java picks f(long) for f(1)).
    [Fact]
    public void ACloserLinkedOverloadRefusesTheWiderConversion()
    {
        // A fresh argument is built here because the call below changes it.
        ArgumentOrParameterType argument = Arg("int");
        Assert.False(ParameterTypeMatcher.HasMismatchedArgument(new[] { "double" }, 1, method, new List<ArgumentOrParameterType> { argument }));
        argument.OtherOverloadBasicTypes.Add(PrimitiveType.Long);
        // Recording long as another overload's basic type makes the int-to-double widening count
        // as a mismatch.
        Assert.True(ParameterTypeMatcher.HasMismatchedArgument(new[] { "double" }, 1, method, new List<ArgumentOrParameterType> { argument }));
    }

    // User types fit by name, by a qualified name, or as the base class or an implemented
    // interface of the argument's declared type.
    [Fact]
    public void UserTypesFitTheirBaseClassAndInterfaces()
    {
        ClassDeclaration shape = new ClassDeclaration("Shape", 0);
        ClassDeclaration circle = new ClassDeclaration("Circle", 0);
        circle.BaseClass = new BaseTypeReference("Shape");
        circle.Interfaces.Add(new BaseTypeReference("Drawable"));
        // The registry is a shared singleton, so these entries are cleared in the finally block.
        TypeRegistry.Instance.Types["Shape"] = shape;
        TypeRegistry.Instance.Types["Circle"] = circle;
        TypeRegistry.Instance.Types["Drawable"] = new ClassDeclaration("Drawable", 0);
        try
        {
            // Circle fits Shape through its base class and fits Drawable through its interface.
            Assert.False(ParameterTypeMatcher.HasMismatchedArgument(new[] { "Shape" }, 1, method, new List<ArgumentOrParameterType> { Arg("Circle") }));
            Assert.False(ParameterTypeMatcher.HasMismatchedArgument(new[] { "Drawable" }, 1, method, new List<ArgumentOrParameterType> { Arg("Circle") }));
            // A qualified argument fits the unqualified parameter of the same name.
            Assert.False(ParameterTypeMatcher.HasMismatchedArgument(new[] { "List" }, 1, method, new List<ArgumentOrParameterType> { Arg("java.util.List") }));
            // The reverse direction fails: a Shape is not a Circle.
            Assert.True(ParameterTypeMatcher.HasMismatchedArgument(new[] { "Circle" }, 1, method, new List<ArgumentOrParameterType> { Arg("Shape") }));
        }
        finally
        {
            TypeRegistry.Instance.Types.Clear();
        }
    }
}

// Name clashes between methods and fields or constants of the class being converted.
public class ConverterNameConflictTests
{
    // A field whose name other code fixes (it overrides) keeps it: the reference gets the suffix
    // instead. A renamable field is renamed.
    [Fact]
    public void ClashingMembersAreRenamedUnlessTheirNameIsFixed()
    {
        // IsOverride marks this field's name as fixed.
        DeclaredMethodOrField fixedField = new DeclaredMethodOrField("count", 1, 1, false, false, null) { IsOverride = true };
        DeclaredMethodOrField field = new DeclaredMethodOrField("size", 2, 2, false, false, null);
        // Fields are registered under the class key. The type context is set to the same class so
        // the resolver finds them.
        TypeRegistry.Instance.Fields["Box"] = new List<DeclaredMethodOrField> { fixedField, field };
        TypeContext.Instance.QualifiedClassName = "Box";
        TypeContext.Instance.ClassName = "Box";
        try
        {
            string qualifier = "";
            NameConflictResolver.ResolveConstantNameConflict("count", ref qualifier, false);
            // The field keeps its name; instead the qualifier passed by ref gets the
            // "_conflictsWithMethodName" suffix.
            Assert.Equal("count_conflictsWithMethodName", qualifier);
            Assert.Equal("count", fixedField.NewName);

            qualifier = "";
            NameConflictResolver.ResolveConstantNameConflict("size", ref qualifier, false);
            Assert.Equal("", qualifier);
            // A renamable field gets NewName "size_Renamed", and the qualifier stays empty.
            Assert.Equal("size_Renamed", field.NewName);
        }
        finally
        {
            // Registry members and the context are shared, so both are reset for later facts.
            TypeRegistry.Instance.ClearMembers();
            TypeContext.Instance.QualifiedClassName = "";
            TypeContext.Instance.ClassName = "";
        }
    }
}
