/*
 * Parses single Java declarations and statements as text for the converter's later steps.
 * ParseParameter splits a parameter into its final flag, type, template arguments, array suffix
 * and name. ParseVariableDeclaration does the same for a field or local declaration, handling its
 * modifiers, its declarators and their initializers. Both get the type from
 * JavaTypeConversion.TryParseDeclarationType and each name from IdentifierHelper.
 * ClassifySimpleStatement marks lines that need no further parsing, such as a lone brace or
 * keyword, and the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JavaToCPlusConverter
{
    internal static class DeclarationParser
    {
        /// <summary>
        /// True for fields, local variables and parameters; every other element kind gives false.
        /// </summary>
        public static bool IsVariableKind(ElementKind kind)
        {
            if (kind == ElementKind.Field || kind == ElementKind.LocalVariable || kind == ElementKind.Parameter)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Every out value starts as an empty string or false, so each return path leaves them
        /// defined. It returns false only when no identifier follows the type of a non-varargs
        /// parameter; the varargs path returns true even if nothing follows the ellipsis. The type
        /// name comes back unconverted in typeName and converted in convertedType.
        /// </summary>
        public static bool ParseParameter(ref string declaration, out string name, out string convertedType, out string arraySuffix, out string templateArguments, out string convertedTemplateArguments, out string typeName, out bool isVarArgs, out bool isFinal)
        {
            name = "";
            convertedType = "";
            arraySuffix = "";
            convertedTemplateArguments = "";
            typeName = "";
            isVarArgs = false;
            isFinal = false;
            templateArguments = "";
            // The type comment is taken off first, so the final and ellipsis checks below see only
            // the declaration text that ExtractTypeComment leaves behind.
            CommentExtractor.ExtractTypeComment(ref declaration, out string typeComment, out bool typeCameFromInlineComment, out bool missingTypeEnd);
            // final is removed from the text and recorded in isFinal, so the type parse below does
            // not take it for the type.
            if (CodeText.IndexOfWord(declaration, Keywords.Final, 0, true) > -1)
            {
                isFinal = true;
                declaration = CodeText.ReplaceWord(declaration, Keywords.Final, "", false, true);
            }
            declaration = declaration.Trim();
            // For varargs, the text before the first ellipsis is the type and the text after it is
            // the name. For "String... args", typePart is "String", name is "args" and arraySuffix
            // is "[]"; for "int[]... grid", the existing "[]" is kept after the added one, giving
            // "[][]".
            if (declaration.Contains("..."))
            {
                int ellipsisIndex = StringHelper.IndexOfText(declaration, "...");
                string typePart = declaration.Substring(0, ellipsisIndex).Trim();
                name = declaration.Substring(ellipsisIndex + "...".Length).Trim();
                isVarArgs = true;
                string typeWithoutArray;
                if (StringHelper.EndsWithChar(typePart, ']'))
                {
                    int arrayStart = BracketHelper.FindArrayStart(typePart, typePart.Length - 1);
                    string arrayPart = typePart.Substring(arrayStart);
                    typeWithoutArray = typePart.Substring(0, arrayStart).TrimEnd(new char[0]);
                    arraySuffix = "[]" + arrayPart;
                }
                else
                {
                    arraySuffix = "[]";
                    typeWithoutArray = typePart;
                }
                // The '<' is searched for in typePart with its array part, so for "List<String>...
                // xs" typeName is "List" and templateArguments is "<String>". An unclosed '<'
                // leaves both template values empty but still cuts typeName at it.
                int openAngleIndex = typePart.IndexOf('<');
                if (openAngleIndex > -1)
                {
                    typeName = typePart.Substring(0, openAngleIndex).TrimEnd(new char[0]);
                    int closeAngleIndex = BracketHelper.FindClosingAngleBracket(typePart, openAngleIndex);
                    if (closeAngleIndex > -1)
                    {
                        templateArguments = typePart.Substring(openAngleIndex, 1 + closeAngleIndex - openAngleIndex);
                        convertedTemplateArguments = TemplateConverter.ConvertTemplateArguments(templateArguments);
                    }
                }
                else
                {
                    typeName = typeWithoutArray;
                }
                convertedType = JavaTypeConversion.ConvertType(typeName);
                return true;
            }
            // Without an ellipsis, TryParseDeclarationType fills all the type outputs and leaves
            // the name, and anything after it, in objectNameAndValuePart.
            JavaTypeConversion.TryParseDeclarationType(declaration, out typeName, out convertedType, out templateArguments, out convertedTemplateArguments, out arraySuffix, out string objectNameAndValuePart);
            objectNameAndValuePart = objectNameAndValuePart.Trim();
            name = IdentifierHelper.GetIdentifierAt(objectNameAndValuePart, 0);
            if (name.Length == 0)
            {
                return false;
            }
            string remainder = objectNameAndValuePart.Trim().Substring(name.Length);
            // Java also allows dimensions after the name, as in "int values[]"; when their closing
            // bracket is found they replace the arraySuffix from the type parse, otherwise that
            // suffix stays.
            if (CodeText.StartsWithAt(remainder, 0, '[', true))
            {
                remainder = remainder.TrimStart(new char[0]);
                int arrayEnd = BracketHelper.FindArrayEnd(remainder, 0);
                if (arrayEnd > -1)
                {
                    arraySuffix = remainder.Substring(0, arrayEnd + 1);
                }
            }
            return true;
        }
		/// <summary>
		/// Decides whether a statement is one of the fixed one-word forms and, for some of them,
		/// sets a matching flag. The flags are ref and are only ever set to true, so the caller
		/// must reset them; only isSimpleStatement is reset on each call. return, break and throw
		/// count as simple but set no flag, while "return x;" or any other text is not simple.
		/// </summary>
		public static void ClassifySimpleStatement(string statement, out bool isSimpleStatement, ref bool isTry, ref bool isFinally, ref bool isElse, ref bool isDo, ref bool isOpeningBrace, ref bool isClosingBrace, ref bool isDefault)
        {
            // Trailing semicolons and spaces are trimmed first, so "return;" and "break ;" compare
            // equal to the bare keywords.
            string text = statement.TrimEnd(';', ' ').Trim();
            isSimpleStatement = true;
            if (text == "{")
            {
                isOpeningBrace = true;
                return;
            }
            // A closing brace followed by more text, as in "} else", still counts as a closing
            // brace, but "} while (x);" ending a do loop falls through to not simple.
            if (StringHelper.StartsWithChar(text, '}'))
            {
                int braceIndex = text.IndexOf('}');
                if (braceIndex < text.Length - 1)
                {
                    if (!CodeText.StartsWithAt(text.Substring(braceIndex + 1).TrimStart(new char[0]), 0, "while", false, false, true))
                    {
                        isClosingBrace = true;
                        return;
                    }
                }
                else
                {
                    isClosingBrace = true;
                    return;
                }
            }
            else
            {
                if (text == Keywords.Else)
                {
                    isElse = true;
                    return;
                }
                if (text == Keywords.Return)
                {
                    return;
                }
                if (text == Keywords.Try)
                {
                    isTry = true;
                    return;
                }
                if (text == Keywords.Finally)
                {
                    isFinally = true;
                    return;
                }
                if (text == Keywords.Do)
                {
                    isDo = true;
                    return;
                }
                if (text == Keywords.Default)
                {
                    isDefault = true;
                    return;
                }
                if (text == Keywords.Break)
                {
                    return;
                }
                if (text == Keywords.Throw)
                {
                    return;
                }
            }
            isSimpleStatement = false;
        }
		/// <summary>
		/// Splits a field or local declaration into its modifiers, its type and one entry per
		/// declarator. names, arraySuffixes and initializers each gain one item per declarator, so
		/// index i refers to the same variable in all three. Returns false when a declarator has no
		/// identifier, leaving the lists with the declarators before it, or when App.IsCancelled is
		/// seen while modifiers are stripped.
		/// </summary>
		public static bool ParseVariableDeclaration(string declaration, bool isField, out string modifiers, out string convertedType, out string arraySuffix, out List<string> names, out bool hasInitializer, out List<string> initializers, out string templateArguments, out string convertedTemplateArguments, out bool hasLocalModifier, out bool isTransient, out List<string> arraySuffixes, out bool hasArrayAfterName, out string typeName, out bool isVar)
        {
            modifiers = "";
            convertedType = "";
            arraySuffix = "";
            names = new List<string>();
            initializers = new List<string>();
            arraySuffixes = new List<string>();
            hasArrayAfterName = false;
            hasInitializer = false;
            convertedTemplateArguments = "";
            isTransient = false;
            typeName = "";
            isVar = false;
            templateArguments = "";
            hasLocalModifier = false;
            declaration = declaration.Trim();
            // Leading words are peeled off up to the next space outside strings. For "private
            // static final int x", modifiers becomes "private static final", and transient sets
            // its own flag instead of joining modifiers; the first other word ends the loop and
            // stays as the start of the type.
            if (isField)
            {
                int spaceIndex;
                while ((spaceIndex = CodeText.IndexOfOutsideStrings(declaration, ' ', 0)) > -1)
                {
                    if (App.IsCancelled)
                    {
                        return false;
                    }
                    string word = declaration.Substring(0, spaceIndex);
                    bool isModifier = false;
                    // A word holding '<' belongs to a generic type, so it is never taken as a
                    // modifier.
                    if (word.IndexOf('<') == -1)
                    {
                        if (word == Keywords.Public || word == Keywords.Private || word == Keywords.Protected || word == Keywords.Static || word == Keywords.Final || word == "volatile")
                        {
                            isModifier = true;
                        }
                    }
                    if (isModifier)
                    {
                        if (modifiers.Length == 0)
                        {
                            modifiers = word;
                        }
                        else
                        {
                            modifiers = modifiers + " " + word;
                        }
                        declaration = declaration.Substring(word.Length + 1);
                    }
                    else
                    {
                        if (word != "transient")
                        {
                            break;
                        }
                        isTransient = true;
                        declaration = declaration.Substring(word.Length + 1);
                    }
                }
            }
            else
            {
                // Locals only drop leading Keywords.LocalVariableModifier words, and
                // hasLocalModifier records that one was there.
                int spaceIndex;
                while ((spaceIndex = CodeText.IndexOfOutsideStrings(declaration, ' ', 0)) > -1)
                {
                    if (App.IsCancelled)
                    {
                        return false;
                    }
                    string word = declaration.Substring(0, spaceIndex);
                    if (word != Keywords.LocalVariableModifier)
                    {
                        break;
                    }
                    hasLocalModifier = true;
                    declaration = declaration.Substring(word.Length + 1);
                }
            }
            JavaTypeConversion.TryParseDeclarationType(declaration, out typeName, out convertedType, out templateArguments, out convertedTemplateArguments, out arraySuffix, out string namesPart);
            if (!isField && typeName == "var")
            {
                isVar = true;
            }
            string[] declarators;
            // A var declaration is kept as one declarator, without splitting on commas.
            if (isVar)
            {
                declarators = new string[]
                {
                    namesPart
                };
            }
            else
            {
                declarators = CodeText.SplitOutsideBrackets(namesPart, ',', false);
            }
            for (int i = 0; i < declarators.Length; i++)
            {
                string declarator = declarators[i].Trim();
                string name = IdentifierHelper.GetIdentifierAt(declarator, 0);
                if (name.Length == 0)
                {
                    return false;
                }
                names.Add(name);
                string remainder = declarator.Trim().Substring(name.Length);
                // Dimensions after a name are stored for that declarator and also overwrite
                // arraySuffix, so after "int a[], b" arraySuffix still holds "[]" from a. A
                // declarator without dimensions gets an empty entry.
                if (CodeText.StartsWithAt(remainder, 0, '[', true))
                {
                    remainder = remainder.TrimStart(new char[0]);
                    int arrayEnd = BracketHelper.FindArrayEnd(remainder, 0);
                    if (arrayEnd > -1)
                    {
                        string dimensions = remainder.Substring(0, arrayEnd + 1);
                        remainder = remainder.Substring(arrayEnd + 1);
                        arraySuffixes.Add(dimensions);
                        hasArrayAfterName = true;
                        arraySuffix = dimensions;
                    }
                    else
                    {
                        arraySuffixes.Add("");
                    }
                }
                else
                {
                    arraySuffixes.Add("");
                }
                // The stored initializer is the rest of the declarator, with its '=' still in
                // front.
                if (CodeText.StartsWithAt(remainder, 0, '=', true))
                {
                    // A diamond takes the converted arguments of the declared type, so "= new
                    // ArrayList<>()" gets the same arguments as the declaration.
                    if (convertedTemplateArguments.Length > 0)
                    {
                        remainder = CodeText.ReplaceText(remainder, "<>", convertedTemplateArguments, false, false, true);
                        remainder = CodeText.ReplaceText(remainder, "< >", convertedTemplateArguments, false, false, true);
                    }
                    int equalsIndex = remainder.IndexOf('=');
                    // When no array suffix has been seen and the value starts with '[', the
                    // brackets become braces, turning "= [1, 2]" into "= {1, 2}". A ']' followed
                    // by '(' is left as it is.
                    if (arraySuffix.Length == 0 && CodeText.NextNonSpaceChar(remainder, equalsIndex + 1) == '[')
                    {
                        int openBracketIndex = remainder.IndexOf('[');
                        int closeBracketIndex = BracketHelper.FindClosingSquareBracket(remainder, openBracketIndex);
                        if (closeBracketIndex > -1 && (closeBracketIndex + 1 >= remainder.Length || CodeText.NextNonSpaceChar(remainder, closeBracketIndex + 1) != '('))
                        {
                            remainder = CodeText.ReplaceAt(remainder, openBracketIndex, 1, "{");
                            remainder = CodeText.ReplaceAt(remainder, closeBracketIndex, 1, "}");
                        }
                    }
                    initializers.Add(remainder);
                    hasInitializer = true;
                }
                else
                {
                    initializers.Add("");
                }
            }
            return true;
        }
    }
}
