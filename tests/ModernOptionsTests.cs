/*
 * Tests that each Modern C++ Options box, and the Conversion Message Options list, change what the
 * converter writes. Each test sets a box through the real dialog with SetOption, converts a Java
 * fragment with Header, and matches lines of the first output. It then flips the box and converts
 * again. The dialog's OK stores the choice in the shared Options that later conversions read, so
 * each test sets that option back in finally. The message tests remove the stored message settings
 * instead, so the tests do not depend on the order they run in.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The Modern C++ Options, each set in its dialog as a user does, change the converted code.
public class ModernOptionsTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with std::wstring strings.
    /// The expected lines rely on this: literals are written as L"..." and strings as std::wstring.
    /// </summary>
    public ModernOptionsTests()
    {
        Options.CppOptions.StringConversion = CPlusStringType.StdWString;
    }

    // Checks or clears a box of the Modern C++ Options dialog and clicks OK.
    static void SetOption(string checkBox, bool value)
    {
        // The title picks the dialog and the box is found by its control name. The using disposes
        // the form only after OK has applied the choice.
        using (Form dialog = OptionDialog.Create("Modern C++ Options", -1))
        {
            OptionsTests.Find<CheckBox>(dialog, checkBox).Checked = value;
            // Asserting OK's result catches a dialog that refuses OK. Otherwise the option would
            // be left unchanged, and the later expectations would test the wrong setting.
            Assert.Equal(DialogResult.OK, OptionsTests.Click(dialog, "cmdOK"));
        }
    }

    /// <summary>
    /// Converts the Java text and splits the first output into lines, so tests can match whole
    /// lines with Assert.Contains or compare a run of them.
    /// </summary>
    static string[] Header(string code)
    {
        return PipelineTests.Lines(PipelineTests.Convert(code, false)[0]);
    }

    [Fact]
    public void NestedNamespacesAreOneStatementOrOnePerLevel()
    {
        const string code = "package demo.app;\nclass A\n{\n}\n";
        try
        {
            SetOption("chkAllowNestedNamespacesInSingleNamespaceStatement", true);
            // Skip(2) passes the two lines written before the namespace. With the box checked,
            // package demo.app becomes the single statement namespace demo::app.
            Assert.Equal(new[] { "namespace demo::app", "{", "class A", "{", "};", "}" }, Header(code).Skip(2));
            SetOption("chkAllowNestedNamespacesInSingleNamespaceStatement", false);
            // Unchecked, each package level opens its own namespace, so two closing braces end the
            // output.
            Assert.Equal(new[] { "namespace demo", "{", "namespace app", "{", "class A", "{", "};", "}", "}" }, Header(code).Skip(2));
        }
        finally
        {
            // Whatever the test left, the option is set back to true, because the dialog's OK
            // wrote it into shared options.
            Options.CppOptions.AllowNestedNamespaceInSingleStatement = true;
        }
    }

    [Fact]
    public void MapContainsKeyUsesContainsWhenChosen()
    {
        const string code = "java.util.HashMap<String, Integer> ages = new java.util.HashMap<String, Integer>();\nboolean known = ages.containsKey(\"x\");\n";
        try
        {
            SetOption("chkUseMapContains", true);
            Assert.Contains("bool known = ages.contains(L\"x\");", Header(code));
            SetOption("chkUseMapContains", false);
            // Without contains, a key test is written as a find compared with end, in parentheses.
            Assert.Contains("bool known = (ages.find(L\"x\") != ages.end());", Header(code));
        }
        finally
        {
            Options.CppOptions.UseMapContainsMethod = false;
        }
    }

    // Types, parameters and the objects made with new.
    [Fact]
    public void SmartPointersHoldObjectsWhenChosen()
    {
        const string code = "class Node\n{\n\tprivate Node next;\n\tpublic Node link(Node other)\n\t{\n\t\tNode made = new Node();\n\t\tnext = other;\n\t\treturn made;\n\t}\n}\n";
        try
        {
            SetOption("chkSmartPointers", true);
            string[] header = Header(code);
            // The field, the parameter and the return type all become shared_ptr, and new Node()
            // becomes make_shared; the memory include comes with them.
            Assert.Contains("#include <memory>", header);
            Assert.Contains("std::shared_ptr<Node> next = nullptr;", header);
            Assert.Contains("virtual std::shared_ptr<Node> link(std::shared_ptr<Node> other)", header);
            Assert.Contains("std::shared_ptr<Node> made = std::make_shared<Node>();", header);
            SetOption("chkSmartPointers", false);
            // Unchecked, a local made with new is a raw pointer.
            Assert.Contains("Node *made = new Node();", Header(code));
        }
        finally
        {
            Options.CppOptions.UseStdSmartPointers = false;
        }
    }

    // A null compared or returned is an empty optional, and an optional is an operand of arithmetic
    // by its value; unchecked, a null given to a wrapper type held by value is its zero.
    [Fact]
    public void WrapperTypesAreOptionalsWhenChosen()
    {
        // count is compared with null and returned as null, then used in count + 1, so one method
        // covers the empty-optional cases and the arithmetic one.
        const string code = "class Counter\n{\n\tprivate Integer count = null;\n\tpublic void reset(Boolean all)\n\t{\n\t\tLong last = null;\n\t}\n"
            + "\tpublic Integer next()\n\t{\n\t\tif (count == null)\n\t\t{\n\t\t\treturn null;\n\t\t}\n\t\treturn count + 1;\n\t}\n}\n";
        try
        {
            SetOption("chkJavaWrapperTypesToOptional", true);
            string[] header = Header(code);
            Assert.Contains("std::optional<int> count = std::nullopt;", header);
            Assert.Contains("virtual void reset(std::optional<bool> all)", header);
            Assert.Contains("std::optional<long long> last = std::nullopt;", header);
            // SkipWhile finds the signature of next, Skip(2) passes it and its opening brace, and
            // Take(5) keeps the body: the if, its braces and both returns. The + needs *count,
            // which reads the value the optional holds.
            Assert.Equal(new[] { "if (count == std::nullopt)", "{", "return std::nullopt;", "}", "return *count + 1;" }, header.SkipWhile(l => l != "virtual std::optional<int> next()").Skip(2).Take(5));
            SetOption("chkJavaWrapperTypesToOptional", false);
            header = Header(code);
            Assert.Contains("virtual void reset(bool all)", header);
            // Unchecked, the wrapper field and local become plain types, and their null
            // initializers become 0.
            Assert.Contains("int count = 0;", header);
            Assert.Contains("long long last = 0;", header);
        }
        finally
        {
            Options.JavaToCPlusOptions.UseStdOptionalForWrapperTypes = true;
        }
    }

    // java.util.Optional as std::optional: its factories and the calls of a variable of it too.
    [Fact]
    public void OptionalCallsAreStdOptionalCallsWhenChosen()
    {
        // find returns Optional.empty and Optional.of, and describe calls isPresent, get and
        // orElse on a local of that type.
        const string code = "import java.util.Optional;\nclass Finder\n{\n\tpublic Optional<String> find(String key)\n\t{\n\t\tif (key.isEmpty())\n\t\t{\n\t\t\treturn Optional.empty();\n\t\t}\n\t\treturn Optional.of(key);\n\t}\n"
            + "\tpublic String describe(String key)\n\t{\n\t\tOptional<String> o = find(key);\n\t\treturn o.isPresent() ? o.get() : o.orElse(\"none\");\n\t}\n}\n";
        try
        {
            SetOption("chkStdOptional", true);
            string[] header = Header(code);
            Assert.Contains("return std::nullopt;", header);
            Assert.Contains("return std::make_optional(key);", header);
            // isPresent, get and orElse become has_value, value and value_or on the same line.
            Assert.Contains("return o.has_value() ? o.value() : o.value_or(L\"none\");", header);
            SetOption("chkStdOptional", false);
            // Unchecked, the Java factory call is written unchanged.
            Assert.Contains("return Optional.of(key);", Header(code));
        }
        finally
        {
            Options.CppOptions.UseStdOptional = true;
        }
    }

    // A Number bound is one of the arithmetic types; a bound of a library type C++ has no
    // counterpart of is dropped with a to-do, as all are when unchecked.
    [Fact]
    public void BoundsBecomeConceptsWhenChosen()
    {
        const string code = "interface Shape\n{\n\tdouble area();\n\tdouble size();\n}\nclass Box<T extends Shape & Comparable<T>>\n{\n\tpublic <U extends Shape> U pick(U a)\n\t{\n\t\treturn a;\n\t}\n}\nclass Holder<N extends Number>\n{\n}\n";
        try
        {
            SetOption("chkConvertConstraintsUsingConcepts", true);
            string[] header = Header(code);
            Assert.Contains("#include <concepts>", header);
            Assert.Contains("#include <type_traits>", header);
            // The to-do for the Comparable<T> bound sits just above the template of Box. Box's
            // Shape bound becomes convertible_to with a pointer to Shape.
            Assert.Equal(new[] { "//TODO: " + ConversionMessages.All[ConversionNoteType.NoEquivalentToThisGenericConstraint_JavaToCPlus].Text + " T extends Comparable<T>", "template<typename T> requires std::convertible_to<T, Shape*>" },
                header.SkipWhile(line => !line.StartsWith("//")).Take(2));
            Assert.Contains("template<typename U> requires std::convertible_to<U, Shape*>", header);
            Assert.Contains("template<typename N> requires std::is_arithmetic_v<N>", header);
            // Only one comment line is written in all, so the Shape bound of U and the Number
            // bound of N bring no to-do.
            Assert.Single(header, line => line.StartsWith("//"));
            SetOption("chkConvertConstraintsUsingConcepts", false);
            header = Header(code);
            // Unchecked, both bounds of T are listed in one to-do, joined by a comma, and the
            // template has no requires clause.
            Assert.Equal(new[] { "//TODO: " + ConversionMessages.All[ConversionNoteType.NoEquivalentToThisGenericConstraint_JavaToCPlus].Text + " T extends Shape, T extends Comparable<T>", "template<typename T>" },
                header.SkipWhile(line => !line.StartsWith("//")).Take(2));
            Assert.Contains("template<typename U>", header);
        }
        finally
        {
            Options.CppOptions.ConvertConstraintsUsingConcepts = false;
        }
    }

    [Fact]
    public void LiteralsAddedToLiteralsAreStringsBySuffixOrConstructor()
    {
        const string code = "String name = \"n\";\nString text = \"abc\" + \"def\" + name;\nString tail = name + \"x\" + \"y\";\n";
        try
        {
            SetOption("chkSimpleStringLiteralConcatenation", true);
            string[] header = Header(code);
            Assert.Contains("using namespace std::string_literals;", header);
            // Only the chain that starts with two literals needs a string. The s suffix on the
            // first literal makes it std::wstring so the + works, and the using line brings the
            // suffix into scope.
            Assert.Contains("std::wstring text = L\"abc\"s + L\"def\" + name;", header);
            // tail starts with name, which is already a string, so its literals get no suffix.
            Assert.Contains("std::wstring tail = name + L\"x\" + L\"y\";", header);
            SetOption("chkSimpleStringLiteralConcatenation", false);
            header = Header(code);
            // Unchecked, the first literal is wrapped in a std::wstring constructor instead, and
            // the using line is not written.
            Assert.Contains("std::wstring text = std::wstring(L\"abc\") + L\"def\" + name;", header);
            Assert.DoesNotContain("using namespace std::string_literals;", header);
        }
        finally
        {
            Options.CppOptions.AllowSimpleStringLiteralConcatenation = true;
        }
    }

    // A format with a specifier std::format has no counterpart for (%,d) stays.
    [Fact]
    public void StringFormatBecomesStdFormatWhenChosen()
    {
        const string code = "String name = \"n\";\nString text = String.format(\"%d of %s: %.2f%% %5d|%-6s|%8s {x}%n\", 3, name, 2.5, 7, name, name);\nString indexed = String.format(\"%s %1$s %s\", name, name);\nString grouped = String.format(\"%,d\", 3);\n";
        try
        {
            SetOption("chkStdFormat", true);
            string[] header = Header(code);
            Assert.Contains("#include <format>", header);
            // Worked trace: %d becomes {}, %.2f becomes {:.2f}, %% becomes a lone %, and %5d
            // becomes {:5}. %-6s becomes {:<6}, %8s becomes {:>8}, the braces of {x} are doubled
            // and %n becomes \n.
            Assert.Contains("std::wstring text = std::format(L\"{} of {}: {:.2f}% {:5}|{:<6}|{:>8} {{x}}\\n\", 3, name, 2.5, 7, name, name);", header);
            // %1$s names the first argument, so it is {0}. The first %s is also argument 0, and
            // the next plain %s goes on with {1}, giving {0} {0} {1}.
            Assert.Contains("std::wstring indexed = std::format(L\"{0} {0} {1}\", name, name);", header);
            // The call with %,d is kept as String.format; only its literal gains the L prefix.
            Assert.Contains("std::wstring grouped = String.format(L\"%,d\", 3);", header);
            SetOption("chkStdFormat", false);
            // Unchecked, even a format std::format could express is left as String.format.
            Assert.Contains("std::wstring indexed = String.format(L\"%s %1$s %s\", name, name);", Header(code));
        }
        finally
        {
            Options.CppOptions.ConvertToStdFormat = false;
        }
    }

    /// <summary>
    /// Looks up a message's catalogue text. That text is what the converter writes after the
    /// prefix, and also the caption of the message's item in the dialog's list.
    /// </summary>
    static string Text(ConversionNoteType id)
    {
        return ConversionMessages.All[id].Text;
    }

    // The to-dos of an initializer block, of an implemented interface that is no base class, of a
    // case falling through, of a labeled break, of a string switch left a switch, of a lock on an
    // object with no mutex and of a declaration not converted come from the catalogue and can be switched off.
    [Fact]
    public void ToDosOfUnconvertedStatementsComeFromTheCatalogue()
    {
        // The fragment has a synchronized(this) in a default method, a class implementing
        // Iterable, an annotated field, an initializer block, a case without break, a second
        // string switch and a break to an outer label.
        const string code = "interface Lockable\n{\n\tdefault void f()\n\t{\n\t\tsynchronized (this) { g(); }\n\t}\n\tvoid g();\n}\n"
            + "class Bag implements Iterable<String>\n{\n\tint @Deprecated z;\n\tprivate int n;\n\t{\n\t\tn = 1;\n\t}\n\tpublic java.util.Iterator<String> iterator() { return null; }\n\tpublic void f(String s)\n\t{\n"
            + "\t\tswitch (s)\n\t\t{\n\t\t\tcase \"a\":\n\t\t\t\tn = 1;\n\t\t\tcase \"b\":\n\t\t\t\tn = 2;\n\t\t\t\tbreak;\n\t\t}\n"
            + "\t\tswitch (s) { case \"a\": n = 1; break; default: n = 2; }\n"
            + "\t\touter:\n\t\tfor (int i = 0; i < 3; i++)\n\t\t{\n\t\t\tfor (int j = 0; j < 3; j++)\n\t\t\t{\n\t\t\t\tbreak outer;\n\t\t\t}\n\t\t}\n\t}\n}\n";
        ConversionNoteType[] ids = { ConversionNoteType.InitializerBlock_JavaToCPlus, ConversionNoteType.ImplementedInterfaceNotConverted_JavaToCPlus, ConversionNoteType.CaseFallThrough_JavaToCPlus, ConversionNoteType.LabeledBreakOrContinue_JavaToCPlus,
            ConversionNoteType.StringSwitchNotConverted_JavaToCPlus, ConversionNoteType.LockOnThisObject_JavaToCPlus, ConversionNoteType.DeclarationNotConverted_JavaToCPlus };
        try
        {
            string[] lines = Header(code);
            foreach (ConversionNoteType id in ids)
                Assert.Contains("//TODO: " + Text(id) + (id == ConversionNoteType.ImplementedInterfaceNotConverted_JavaToCPlus ? " Iterable<String>" : id == ConversionNoteType.DeclarationNotConverted_JavaToCPlus ? " int @Deprecated z;" : ""), lines);

            using (Form dialog = OptionDialog.Create("Conversion Message Options", -1))
            {
                CheckedListBox list = OptionsTests.Find<CheckedListBox>(dialog, "MessageList");
                foreach (ConversionNoteType id in ids)
                    list.SetItemChecked(list.Items.Cast<object>().ToList().FindIndex(item => item.ToString() == Text(id)), false);
                Assert.Equal(DialogResult.OK, OptionsTests.Click(dialog, "cmdOK"));
            }
            lines = Header(code);
            // After OK, none of the seven texts appears on any line, with or without a prefix.
            Assert.DoesNotContain(lines, line => ids.Any(id => line.Contains(Text(id))));
        }
        finally
        {
            // The dialog's OK saved these messages as switched off, so removing the stored
            // settings lets them show again in later tests.
            foreach (ConversionNoteType id in ids)
                TorbeLio.RemoveSetting(ConversionMessage.GetSettingName(id));
        }
    }

    // Conversion Message Options: each message the converter writes comes from the catalogue
    // with its kind's prefix, and one unchecked in the dialog is left out.
    [Fact]
    public void ConversionMessagesHaveTheirKindsPrefixAndCanBeSwitchedOff()
    {
        // The enum with a constructor argument and a field, the this in an anonymous class, the
        // string switch and the multi-catch each bring a message, of three different kinds.
        const string code = "enum Level { LOW(1); private int v; }\nclass A\n{\n\tprivate int n;\n\tpublic void f(String s)\n\t{\n\t\tRunnable r = new Runnable() {\n\t\t\tpublic void run() {\n\t\t\t\tSystem.out.println(this);\n\t\t\t}\n\t\t};\n"
            + "\t\tswitch (s)\n\t\t{\n\t\t\tcase \"a\":\n\t\t\t\tn = 1;\n\t\t\t\tbreak;\n\t\t}\n\t\ttry { n = 1; } catch (IllegalStateException | IllegalArgumentException e) { }\n\t}\n}\n";
        ConversionNoteType[] switchedOff = { ConversionNoteType.MultiCatch_JavaToCPlus, ConversionNoteType.ThisUsedInAnonymousInnerClass_JavaSource };
        try
        {
            string[] lines = Header(code);
            Assert.Contains("//WARNING: " + Text(ConversionNoteType.ThisUsedInAnonymousInnerClass_JavaSource), lines);
            Assert.Contains("//NOTE: " + Text(ConversionNoteType.SwitchOnString_JavaToCPlus), lines);
            Assert.Contains("//TODO: " + Text(ConversionNoteType.NonOrdinalEnumValueConstruction_JavaToCPlus), lines);
            Assert.Contains("//TODO: " + Text(ConversionNoteType.EnumField_JavaToCPlus), lines);
            // A multi-catch becomes one catch of std::exception, with its to-do on the same line
            // followed by the caught types.
            Assert.Contains("try { n = 1; } catch (const std::exception &e) { } //TODO: " + Text(ConversionNoteType.MultiCatch_JavaToCPlus) + " IllegalStateException | IllegalArgumentException", lines);

            using (Form dialog = OptionDialog.Create("Conversion Message Options", -1))
            {
                CheckedListBox list = OptionsTests.Find<CheckedListBox>(dialog, "MessageList");
                foreach (ConversionNoteType id in switchedOff)
                    list.SetItemChecked(list.Items.Cast<object>().ToList().FindIndex(item => item.ToString() == Text(id)), false);
                Assert.Equal(DialogResult.OK, OptionsTests.Click(dialog, "cmdOK"));
            }
            lines = Header(code);
            Assert.DoesNotContain(lines, line => line.Contains(Text(ConversionNoteType.ThisUsedInAnonymousInnerClass_JavaSource)));
            // With the multi-catch message off, the same line ends after the catch braces.
            Assert.Contains("try { n = 1; } catch (const std::exception &e) { }", lines);
            // The string-switch note was not unchecked, so it is still written.
            Assert.Contains("//NOTE: " + Text(ConversionNoteType.SwitchOnString_JavaToCPlus), lines);
        }
        finally
        {
            foreach (ConversionNoteType id in switchedOff)
                TorbeLio.RemoveSetting(ConversionMessage.GetSettingName(id));
        }
    }
}
