/*
 * Turns Java iterator loops into C++ iterator loops by editing the header line and the lines of
 * its body in place. ConvertHasNextCondition handles conditions that call hasNext() or
 * hasMoreElements(). ConvertForCondition handles three-part for headers whose condition ends in
 * hasNext() or, when allowed, end(). Both look the iterator up in VariableScope.Current and go on
 * only for iterator variables, then take the body as the braced block after the header or the
 * single next code line. Once a body is found, they call ConvertIteratorUses on that range of
 * lines, which rewrites next(), remove(), getKey(), getValue() and bare uses of the iterator.
 */
using System;
using System.Collections.Generic;

namespace JavaToCPlusConverter
{
    internal static class IteratorLoopConverter
    {
        /// <summary>
        /// Works on the first hasNext( found outside strings, falling back to hasMoreElements(, and
        /// the iterator is the identifier just before the dot. Nothing changes unless the variable
        /// is an iterator whose type is a const_iterator or whose template argument list is
        /// bracketed.
        /// </summary>
        public static void ConvertHasNextCondition(ref string line, List<string> lines, int lineIndex)
        {
            int hasNextIndex = CodeText.IndexOfOutsideStrings(line, ".hasNext(", 0, false, true);
            if (hasNextIndex == -1)
            {
                hasNextIndex = CodeText.IndexOfOutsideStrings(line, ".hasMoreElements(", 0, false, true);
            }
            if (hasNextIndex == -1)
            {
                return;
            }
            string iteratorName = IdentifierHelper.GetIdentifierEndingAt(line, hasNextIndex - 1);
            if (iteratorName.Length == 0)
            {
                return;
            }
            VariableInfo variable = VariableScope.Current.FindVariable(iteratorName);
            if (variable == null || !variable.Type.IsIterator)
            {
                return;
            }
            string typeString = variable.Type.TypeString;
            string templateArgumentsString = variable.Type.TemplateArguments;
            if (StringHelper.EndsWithText(typeString, "::const_iterator") || (StringHelper.StartsWithChar(templateArgumentsString, '<') && StringHelper.EndsWithChar(templateArgumentsString, '>')))
            {
                // Without a recorded collection there is nothing to compare against end(), so the
                // condition is left as it is.
                if (variable.Type.IteratedCollection.Length == 0)
                {
                    return;
                }
                bool foundBody = false;
                int firstLine = -1;
                int lastLine = -1;
                // For a braced body, the range runs from the line after the '{' line to the line
                // before the matching closing brace, so neither brace line is rewritten.
                if (BlockHelper.HasBlockBody(line, lines, lineIndex))
                {
                    if (BlockHelper.FindLine(lines, "{", lineIndex + 1, true, false, out int openBraceLine, "", false))
                    {
                        lastLine = BlockHelper.FindBlockEnd(lines, openBraceLine) - 1;
                        if (lastLine > -1)
                        {
                            foundBody = true;
                            firstLine = openBraceLine + 1;
                        }
                    }
                }
                else
                {
                    // Without braces, the body is the single next code line (none at the end of
                    // the code).
                    firstLine = LineHelper.NextCodeLine(lines, lineIndex + 1);
                    lastLine = firstLine;
                    foundBody = firstLine > -1;
                }
                if (foundBody)
                {
                    // Both the ".hasNext()" and ".hasMoreElements()" forms are replaced here, and
                    // the body is then converted.
                    line = CodeText.ReplaceText(line, iteratorName + ".hasNext()", iteratorName + " != " + variable.Type.IteratedCollection + ".end()", true, false, true);
                    line = CodeText.ReplaceText(line, iteratorName + ".hasMoreElements()", iteratorName + " != " + variable.Type.IteratedCollection + ".end()", true, false, true);
                    // Example: with collection "items", "while (it.hasNext())" becomes "while (it
                    // != items.end())", and "String s = it.next();" in the body becomes "String s
                    // = *it++;".
                    IteratorLoopConverter.ConvertIteratorUses(lines, firstLine, lastLine, iteratorName, true, variable, false, true);
                }
            }
        }
		/// <summary>
		/// Only handles a header that splits into exactly three parts on ';' outside brackets and
		/// whose condition ends in .hasNext() or, with allowEndCondition, .end(). The iterator is
		/// the first identifier of the condition.
		/// </summary>
		public static void ConvertForCondition(ref string line, List<string> lines, int lineIndex, bool allowEndCondition)
        {
            int openParenIndex = line.IndexOf('(');
            string header = BracketHelper.GetParenthesizedText(line, openParenIndex);
            if (header.Length == 0)
            {
                return;
            }
            string[] parts = CodeText.SplitOutsideBrackets(header, ';', false);
            if (parts.Length != 3)
            {
                return;
            }
            if (!CodeText.EndsWithAt(parts[1], parts[1].Length - 1, ".hasNext()", true, true, true) && (!allowEndCondition || !CodeText.EndsWithAt(parts[1], parts[1].Length - 1, ".end()", true, true, true)))
            {
                return;
            }
            string iteratorName = IdentifierHelper.GetIdentifierAt(parts[1].Trim(), 0);
            if (iteratorName.Length == 0)
            {
                return;
            }
            VariableInfo variable = VariableScope.Current.FindVariable(iteratorName);
            if (variable == null || !variable.Type.IsIterator)
            {
                return;
            }
            string typeString = variable.Type.TypeString;
            string templateArguments = variable.Type.TemplateArguments;
            bool isStringIterator = false;
            // The template argument list is read from a const_iterator type string, between its
            // first '<' and last '>', or is cut at the matching '>' of the recorded arguments; a
            // std::wstring const_iterator needs none. The check below then stops for an iterator
            // whose list is not bracketed.
            if (StringHelper.EndsWithText(typeString, ">::const_iterator"))
            {
                int openAngleIndex = typeString.IndexOf('<');
                int closeAngleIndex = typeString.LastIndexOf('>');
                templateArguments = typeString.Substring(openAngleIndex, 1 + closeAngleIndex - openAngleIndex);
            }
            else if (StringHelper.StartsWithChar(templateArguments, '<'))
            {
                int closeAngleIndex = BracketHelper.FindClosingAngleBracket(templateArguments, 0);
                if (closeAngleIndex == -1)
                {
                    return;
                }
                templateArguments = templateArguments.Substring(0, closeAngleIndex + 1);
            }
            else if (typeString == "std::wstring::const_iterator")
            {
                isStringIterator = true;
            }
            if (!isStringIterator && templateArguments.Length != 0 && (!StringHelper.StartsWithChar(templateArguments, '<') || !StringHelper.EndsWithChar(templateArguments, '>')))
            {
                return;
            }
            bool foundBody = false;
            int firstLine = -1;
            int lastLine = -1;
            if (BlockHelper.HasBlockBody(line, lines, lineIndex))
            {
                if (BlockHelper.FindLine(lines, "{", lineIndex + 1, true, false, out int openBraceLine, "", false))
                {
                    lastLine = BlockHelper.FindBlockEnd(lines, openBraceLine) - 1;
                    if (lastLine > -1)
                    {
                        foundBody = true;
                        firstLine = openBraceLine + 1;
                    }
                }
            }
            else
            {
                firstLine = LineHelper.NextCodeLine(lines, lineIndex + 1);
                lastLine = firstLine;
                foundBody = firstLine > -1;
            }
            // Without a body nothing is changed, not even the header.
            if (!foundBody)
            {
                return;
            }
            bool conditionConverted = false;
            // Only a condition that is exactly the hasNext() call, spaces aside, is rewritten. The
            // collection comes from the variable's record or, failing that, is searched for on the
            // header after the iterator's name; if none is found, nothing is changed.
            if (StringHelper.RemoveSpaces(parts[1]) == iteratorName + ".hasNext()")
            {
                string collectionName = "";
                if (variable.Type.IteratedCollection.Length == 0)
                {
                    int iteratorIndex = CodeText.IndexOfWord(line, iteratorName, 0, true);
                    if (iteratorIndex == -1)
                    {
                        return;
                    }
                    int startIndex = iteratorIndex + iteratorName.Length;
                    IteratorHelper.FindIteratedCollection(line, iteratorName, ref collectionName, startIndex);
                    if (collectionName.Length == 0)
                    {
                        return;
                    }
                }
                else
                {
                    collectionName = variable.Type.IteratedCollection;
                }
                // For "for (Iterator it = c.iterator(); it.hasNext(); )" with collection c, the
                // condition becomes "it != c.end()" and the increment, whatever it was, becomes
                // "++it".
                parts[1] = iteratorName + " != " + collectionName + ".end()";
                parts[2] = "++" + iteratorName;
                conditionConverted = true;
            }
            if (conditionConverted)
            {
                // The header is rebuilt from the three parts with the original indentation and a
                // single space after each ';'.
                line = CodeText.GetIndentation(line) + "for (" + parts[0].Trim() + "; " + parts[1].Trim() + "; " + parts[2].Trim() + ")";
                openParenIndex = line.IndexOf('(');
                string[] newParts = CodeText.SplitOutsideBrackets(BracketHelper.GetParenthesizedText(line, openParenIndex), ';', false);
                if (newParts[0].Trim().Length == 0 && newParts[2].Length == 0)
                {
                    line = CodeText.GetIndentation(line) + "while (" + newParts[1].Trim() + ")";
                }
            }
            // The body is converted even when the condition was left unchanged, as with an end()
            // condition. The header advances the iterator here, so next() in the body only
            // dereferences it, and allowEndCondition turns on dot access for pair members.
            IteratorLoopConverter.ConvertIteratorUses(lines, firstLine, lastLine, iteratorName, true, variable, allowEndCondition, false);
        }
        /// <summary>
        /// advanceOnNext: a while loop has no increment in its header, so each next() call also
        /// advances the iterator ("*it++", "(it++)=>first"), as next() does in Java.
        /// </summary>
        private static void ConvertIteratorUses(List<string> lines, int firstLine, int lastLine, string iteratorName, bool convertNextCalls, VariableInfo variable, bool useDotAccess, bool advanceOnNext)
        {
            // Stand-ins for the advancing next() forms while the other uses are rewritten.
            const string NextValue = "\u0001", NextKey = "\u0002", NextMapValue = "\u0003", Remove = "\u0004";
            // Walks firstLine to lastLine inclusive and skips lines that start with the line
            // comment marker. A trailing comment is split off first, so the rewrites never touch
            // it, and it is added back afterwards.
            for (int i = firstLine; i <= lastLine; i++)
            {
                if (!CodeText.StartsWithAt(lines[i], 0, App.LineCommentMarker, true, true, true))
                {
                    string text = lines[i];
                    LineHelper.SplitComment(ref text, out string comment);
                    if (convertNextCalls)
                    {
                        // The chained getKey() and getValue() forms are replaced before plain
                        // next(), because the plain replacement would otherwise take their prefix.
                        // Without advanceOnNext, "it.next().getKey()" becomes "it=>first" and
                        // "it.next()" becomes "*it".
                        text = CodeText.ReplaceWord(text, iteratorName + ".next().getKey()", advanceOnNext ? NextKey : iteratorName + "=>first", true, true);
                        text = CodeText.ReplaceWord(text, iteratorName + ".nextElement().getKey()", advanceOnNext ? NextKey : iteratorName + "=>first", true, true);
                        text = CodeText.ReplaceWord(text, iteratorName + ".next().getValue()", advanceOnNext ? NextMapValue : iteratorName + "=>second", true, true);
                        text = CodeText.ReplaceWord(text, iteratorName + ".nextElement().getValue()", advanceOnNext ? NextMapValue : iteratorName + "=>second", true, true);
                        text = CodeText.ReplaceWord(text, iteratorName + ".next()", advanceOnNext ? NextValue : "*" + iteratorName, true, true);
                        text = CodeText.ReplaceWord(text, iteratorName + ".nextElement()", advanceOnNext ? NextValue : "*" + iteratorName, true, true);
                        // remove() is only rewritten when the iterated collection is known,
                        // because the erase call needs its name.
                        text = variable.Type.IteratedCollection.Length > 0 ? CodeText.ReplaceWord(text, iteratorName + ".remove()", Remove, true, true) : text;
                        bool isDictionaryIterator = false;
                        // Dictionary iterators map getKey() and getValue() to first and second.
                        // Iterators over a key or value collection have every whole-word use of
                        // their name rewritten to reach first or second.
                        if (variable.Type.CollectionType == CollectionTypeKind.DictionaryType)
                        {
                            isDictionaryIterator = true;
                            text = CodeText.ReplaceWord(text, iteratorName + ".getKey()", iteratorName + "=>first", true, true);
                            text = CodeText.ReplaceWord(text, iteratorName + ".getValue()", iteratorName + "=>second", true, true);
                        }
                        else if (variable.Type.CollectionType == CollectionTypeKind.DictionaryKeyCollectionType)
                        {
                            isDictionaryIterator = true;
                            text = CodeText.ReplaceWord(text, iteratorName, iteratorName + "=>first", true, true);
                        }
                        else if (variable.Type.CollectionType == CollectionTypeKind.DictionaryValueCollectionType)
                        {
                            isDictionaryIterator = true;
                            text = CodeText.ReplaceWord(text, iteratorName, iteratorName + "=>second", true, true);
                        }
                        // Other iterators are dereferenced where the name is used as a value. "x =
                        // it;" becomes "x = *it;" because of the '=' before it, and "it.size()"
                        // becomes "(*it)=>size()" because of the '.' after it; uses already
                        // preceded by '*' are left as they are.
                        if (!isDictionaryIterator && !useDotAccess)
                        {
                            int position = -1;
                            while ((position = CodeText.IndexOfWord(text, iteratorName, position + 1, true)) > -1)
                            {
                                if (position <= 0 || text[position - 1] != '*')
                                {
                                    bool needsDereference = false;
                                    bool isMemberAccess = false;
                                    int afterName = position + iteratorName.Length;
                                    if (afterName < text.Length)
                                    {
                                        switch (CodeText.NextNonSpaceChar(text, afterName))
                                        {
                                        case '-':
                                        case ':':
                                        case '(':
                                        case '[':
                                            needsDereference = true;
                                            break;
                                        case '.':
                                            needsDereference = true;
                                            isMemberAccess = true;
                                            break;
                                        }
                                    }
                                    if (position > 0 && !needsDereference)
                                    {
                                        char previous = CodeText.PreviousNonSpaceChar(text, position - 1);
                                        if (previous == '=' || previous == '(' || previous == '[' || previous == ',' || previous == '+' || previous == '-' || previous == '*' || previous == '\\' || previous == '<' || previous == '>')
                                        {
                                            needsDereference = true;
                                        }
                                    }
                                    if (needsDereference)
                                    {
                                        if (isMemberAccess && text[afterName] == '.')
                                        {
                                            text = text.Remove(afterName, 1);
                                            text = text.Insert(afterName, ")=>");
                                            text = text.Insert(position, "(*");
                                            // The position moves past the inserted text, so the
                                            // next search starts after this use instead of finding
                                            // the same name again.
                                            position += 2;
                                            afterName += 2;
                                        }
                                        else
                                        {
                                            text = text.Insert(position, "*");
                                            position++;
                                            afterName++;
                                        }
                                    }
                                }
                            }
                        }
                        // The advancing next() forms are filled in only after the dereference
                        // loop, because the "(it++)" they contain would otherwise be found again
                        // and dereferenced for its '('. For a key collection, a next() becomes
                        // "(it++)=>first", for a value collection "(it++)=>second", and otherwise
                        // "*it++".
                        if (advanceOnNext)
                        {
                            string advanced = "(" + iteratorName + "++)";
                            string value = variable.Type.CollectionType == CollectionTypeKind.DictionaryKeyCollectionType ? advanced + "=>first"
                                : variable.Type.CollectionType == CollectionTypeKind.DictionaryValueCollectionType ? advanced + "=>second" : "*" + iteratorName + "++";
                            text = text.Replace(NextKey, advanced + "=>first").Replace(NextMapValue, advanced + "=>second").Replace(NextValue, value);
                        }
                        // remove() erases the element next() returned: where next() advanced the iterator, the one before it
                        text = text.Replace(Remove, iteratorName + " = " + variable.Type.IteratedCollection + ".erase(" + (advanceOnNext ? "std::prev(" + iteratorName + ")" : iteratorName) + ")");
                        // With dot access, the pair members produced above are written with '.'
                        // instead of =>.
                        if (useDotAccess)
                        {
                            text = CodeText.ReplaceWord(text, iteratorName + "=>first", iteratorName + ".first", true, true);
                            text = CodeText.ReplaceWord(text, iteratorName + "=>second", iteratorName + ".second", true, true);
                        }
                    }
                    if (comment.Length > 0 && text != "ignore")
                    {
                        text = text + " " + App.LineCommentMarker + comment;
                    }
                    lines[i] = text;
                }
            }
        }
    }
}
