/*
 * Rewrites fragments of Visual Basic source text toward C# inside the static converter class,
 * mostly by taking a string by ref and replacing or inserting text in place. The For-loop helpers
 * work as a pair: the public method asks the private scan whether the loop body below may change
 * what the ending condition reads, and if so declares a temporary, swaps it into the condition and
 * appends its converted declaration to the output builder. Other helpers tidy spacing around
 * parentheses and commas, simplify comparisons with True and False, turn index and array-size
 * parentheses into square brackets, qualify With-block members, add missing constructor
 * parentheses and build temporary-variable declarations named by Variable.TempVariableName.
 * Several loops check App.StopRequested and return early, leaving the string rewritten only as far
 * as they got.
 */
using System;
using System.Collections.Generic;
using System.Text;

using com.lorrivik.vbnettocsharpconverter.global;
using com.lorrivik.vbnettocsharpconverter.expression;
using com.lorrivik.vbnettocsharpconverter.decl_and_const;

namespace com.lorrivik.vbnettocsharpconverter
{
    namespace conversion
    {
        static partial class VBToCSConverter
        {
            /// <summary>
            /// Runs only when Options.Current.Help_EndingConditionTempVar_Create is set and the
            /// scan below reports that the loop body may change what the ending condition depends
            /// on. It then appends a message, declares a temporary initialised with
            /// endCondition_Original, swaps that text for the temporary's name inside endCondition,
            /// and appends each converted declaration line to conversion, indented like
            /// endCondition. endCondition and forLoopType are both ref, so the caller sees the
            /// rewritten condition and, when no loop type was known, the "int" default.
            /// </summary>
            public static void ConvertForLoopEndingConditionTempVariable(ref string endCondition, string endCondition_Original, ref string forLoopType, List<string> beforeLines, int i, StringBuilder conversion)
            {
                if ( ! Options.Current.Help_EndingConditionTempVar_Create)  return;
                
                if (WillResultInTempVariableLocatedBelow(beforeLines, endCondition_Original, i))
                {
                    Translate.AppendMessage(conversion, Strings.ForLoopEndingConditionTempVarCreated, endCondition_Original);
                    
                    string tempVarName = Variable.TempVariableName;
                    // An empty loop type would produce "As " with no type, so the declaration
                    // falls back to int; because the parameter is ref, this default also reaches
                    // the caller.
                    if (forLoopType.Length == 0)  forLoopType = "int";
                    
                    // The declaration is written in Visual Basic form and passed through the same
                    // declaration converter as ordinary Dim statements, so the temporary gets C#
                    // syntax like any other variable.
                    string tempVarDecl = ModifiersAndOtherKeywords.ConvertDeclaration("Dim " + tempVarName + " As " + forLoopType + " = " + endCondition_Original, true, null, false);
                    
                    // Only the original end expression is swapped for the temporary's name; any
                    // other text already in endCondition stays as it is.
                    endCondition = CommonConversions.Replacement(endCondition, endCondition_Original, tempVarName, true, false, false);
                    
                    // The converted declaration may come out as several statements or comment
                    // lines, so it is split, and each piece is trimmed and re-indented to match
                    // endCondition before being appended on its own line.
                    string[] tempVarDecl_Lines = CommonConversions.ConvertCommentsAndStatements(tempVarDecl.Trim());
                    
                    for (int j = 0; j < tempVarDecl_Lines.Length; j++)
                    {
                        conversion.Append("\r\n" + CommonConversions.Indent(endCondition) + tempVarDecl_Lines[j].Trim());
                    }
                }
            }
            
            /// <summary>
            /// Decides whether the For loop at beforeLines[i] needs its ending condition copied
            /// into a temporary. It first reduces the condition to the variable it reads, then
            /// scans the following lines up to the matching Next and answers true as soon as a line
            /// could modify that variable. A condition that cannot be reduced to a plain identifier
            /// is treated as needing a temporary.
            /// </summary>
            private static bool WillResultInTempVariableLocatedBelow(List<string> beforeLines, string endCondition_Original, int i)
            {
                // A condition that already holds a temporary name has been handled, so no second
                // temporary is created.
                if (StringUtilities.HasTempVariableName(endCondition_Original))  return false;
                
                int pos;
                // For a dotted condition, the first of .Count, .Length, .GetUpperBound or
                // .GetLength that is found marks where the collection name ends; e.g. in
                // "items.Count - 1" the match is at 5, so the variable becomes "items".
                if (endCondition_Original.IndexOf('.') > -1)
                {
                    pos = CommonConversions.FindString(endCondition_Original, ".Count", 0, false, true);
                    if (pos == -1)  pos = CommonConversions.FindString(endCondition_Original, ".Length", 0, false, true);
                    if (pos == -1)  pos = CommonConversions.FindString(endCondition_Original, ".GetUpperBound", 0, false, true);
                    if (pos == -1)  pos = CommonConversions.FindString(endCondition_Original, ".GetLength", 0, false, true);
                }
                else  pos = -1;
                
                string variableName;
                
                if (pos > -1)  variableName = StringUtilities.SubstringBefore(endCondition_Original, pos, TrimType.None).Trim();
                else if (StringFunctions.Contains_At_StartIndex(endCondition_Original, "UBound("))
                {
                    // For UBound(arr, 2) the first argument between the parentheses, "arr", is the
                    // variable; empty parentheses fall back to the whole expression.
                    int openParen = endCondition_Original.IndexOf('(');
                    string expr = Brackets.GetBetween(endCondition_Original, openParen);
                    if (expr.Length > 0)  variableName = CommonConversions.SplitBySeparator(expr, ',', false)[0].Trim();
                    else  variableName = endCondition_Original;
                }
                else  variableName = endCondition_Original;
                
                // When the reduced text is not an identifier, its changes cannot be followed line
                // by line, so a temporary is requested.
                if ( ! LanguageConstructs.IsIdentifier(variableName))  return true;
                
                // braces stays null until ChangeScope first creates it, and its null state tells
                // IndicateEndOf whether a brace scope has been entered in the scanned lines.
                Stack<string> braces = null;
                // Counts the For loop at line i itself, so nested For lines raise the count and
                // the Next that brings it back to zero is the one closing this loop.
                int innerForLoops = 1;
                
                for (int j = i + 1; j < beforeLines.Count; j++)
                {
                    string line = beforeLines[j].Trim();
                    // Blank lines and whole-line comments cannot change the variable, so they are
                    // not searched for its name.
                    if (line.Length == 0 || StringFunctions.Contains_At_StartIndex(line, CommentMarkers.DefaultCS))  continue;
                    
                    if (CommonConversions.StartsWith_AtIndex(line, 0, Keywords.FOR, false, false, true))
                    {
                        innerForLoops++;
                    }
                    else if (CommonConversions.StartsWith_AtIndex(line, 0, Keywords.NEXT, false, false, true))
                    {
                        innerForLoops--;
                        // A Next that closes an inner loop lets the scan continue; the one that
                        // returns the count to zero ends this loop's body with no modification
                        // found.
                        if (innerForLoops != 0)  continue;
                        else  return false;
                    }
                    
                    string comment;
                    // The trailing comment is removed so that a variable name mentioned only in
                    // the comment does not count as a use.
                    CommentMarkers.SplitComment(ref line, out comment);
                    
                    // When Braces.IndicateEndOf reports that the line ends a scope, the scan stops
                    // with no modification found.
                    if (Braces.IndicateEndOf(line, braces != null))  return false;
                    
                    bool fp_literal_remainder;
                    // Keeps the brace stack current for the next line's IndicateEndOf check.
                    Braces.ChangeScope(line, ref braces, out fp_literal_remainder);
                    
                    // Each line that mentions the variable is tested against three patterns, any
                    // of which returns true: a member access at the start of the line, the bare
                    // name as one argument of a call, or an assignment to it.
                    int pos2 = CommonConversions.Replacement_IndexOf(line, variableName, 0, true);
                    if (pos2 > -1)
                    {
                        // A line beginning with "name." calls a member on the collection, which
                        // may change its size.
                        if (StringFunctions.Contains_At_StartIndex(line, variableName + "."))  return true;
                        
                        // Inside round brackets the name counts only when it stands alone between
                        // '(' or ',' and ',' or ')', as in "Fill(arr, 3)"; the word before the
                        // opening parenthesis, "Fill" here, must not be a type or variable part,
                        // so a call that may modify its argument triggers a temporary.
                        if (Brackets.Contains_AtIndex(line, pos2, BracketType.Round))
                        {
                            char charBefore = CommonConversions.CharBefore(line, pos2 - 1);
                            if (charBefore == '(' || charBefore == ',')
                            {
                                char charAfter = CommonConversions.CharAt(line, pos2 + variableName.Length);
                                if (charAfter == ',' || charAfter == ')')
                                {
                                    int openParen = Brackets.GetStart(line, pos2, BracketType.Round);
                                    
                                    if (openParen > -1)
                                    {
                                        string part = LanguageConstructs.GetWordThatEndsAtPosition(line, openParen - 1);
                                        
                                        if (part.Length > 0 && ! Braces.ContainsTypePart(part) && ! Braces.ContainsVariablePart(part))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                        else if (line.IndexOf('=') > -1)
                        {
                            // Outside brackets, a line containing '=' is normalised and tested for
                            // starting with the name followed by =, +=, -=, *= or /=, that is, a
                            // direct assignment to the variable.
                            string line_starting = StringFunctions.Normalize(line);
                            
                            if (CommonConversions.StartsWith_AtIndex(line_starting, 0, variableName + "=", false, false, true) ||
                                CommonConversions.StartsWith_AtIndex(line_starting, 0, variableName + "+=", false, false, true) ||
                                CommonConversions.StartsWith_AtIndex(line_starting, 0, variableName + "-=", false, false, true) ||
                                CommonConversions.StartsWith_AtIndex(line_starting, 0, variableName + "*=", false, false, true) ||
                                CommonConversions.StartsWith_AtIndex(line_starting, 0, variableName + "/=", false, false, true))
                            {
                                return true;
                            }
                        }
                    }
                }
                // Reaching the end of beforeLines without the matching Next or any modifying line
                // leaves the condition's value treated as stable.
                return false;
            }
            
            /// <summary>
            /// Tightens spacing around commas and parentheses in a converted line, then removes the
            /// zero-operator prefix through FixZeroOperator, which runs even when the line has no
            /// parenthesis.
            /// </summary>
            public static void ConvertParentheses(ref string result)
            {
                if (result.IndexOf('(') > -1)
                {
                    if (result.IndexOf(',') > -1)
                    {
                        // Spaces beside commas next to parentheses and between consecutive commas
                        // are dropped, so empty argument slots read as "(,", ",)" and ",,".
                        result = CommonConversions.Replacement(result, "(, ", "(,", true, true, true);
                        result = CommonConversions.Replacement(result, "( ,", "(,", true, true, true);
                        result = CommonConversions.Replacement(result, ", )", ",)", true, true, true);
                        result = CommonConversions.Replacement(result, " ,)", ",)", true, true, true);
                        result = CommonConversions.Replacement(result, ", ,", ",,", true, true, true);
                    }
                    
                    // Order matters: first every space before '(' is removed, then the space is
                    // restored after '=' and after the As and Of keywords; e.g. "x = (a)" becomes
                    // "x =(a)" and then "x = (a)" again, while "Foo (a)" stays "Foo(a)".
                    result = CommonConversions.Replacement(result, " (", "(", true, true, true);
                    result = CommonConversions.Replacement(result, "=(", "= (", true, true, true);
                    result = CommonConversions.Replacement(result, "As(", "As (", true, false, true);
                    result = CommonConversions.Replacement(result, "Of(", "Of (", true, false, true);
                }
                
                FixZeroOperator(ref result);
            }
            
            /// <summary>
            /// Drops a literal zero together with the Keywords.ZeroOperator that follows it,
            /// whether a space or '(' comes next; the "0I" forms cover the literal with the Integer
            /// suffix. Checking for '0' first skips the keyword search on most lines.
            /// </summary>
            public static void FixZeroOperator(ref string result)
            {
                if (result.IndexOf('0') > -1 && StringFunctions.Replacement_IndexOf(result, Keywords.ZeroOperator) > -1)
                {
                    result = CommonConversions.Replacement(result, "0 " + Keywords.ZeroOperator + " ", "", true, false, true);
                    result = CommonConversions.Replacement(result, "0 " + Keywords.ZeroOperator + "(", "(", true, false, true);
                    result = CommonConversions.Replacement(result, "0I " + Keywords.ZeroOperator + " ", "", true, false, false);
                    result = CommonConversions.Replacement(result, "0I " + Keywords.ZeroOperator + "(", "(", true, false, false);
                }
            }
            
            /// <summary>
            /// Scans from the end for each pair of double quotes and, where the pair is a character
            /// literal, either wrapped in single quotes or recognised by IsDoubleQuoteCharLiteral,
            /// replaces it with the C# escape \".
            /// </summary>
            public static void ConvertQuotesBeforeAndAfterIIf(ref string result)
            {
                if (result.IndexOf('"') == -1)  return;
                
                int pos = result.Length - 1;
                while ((pos = StringFunctions.LastIndexOf(result, "\"\"", pos)) > 0)
                {
                    if (App.StopRequested)  return;
                    
                    // The loop only accepts pos > 0 and the bounds test guards result[pos + 2], so
                    // the pattern '""' is checked without indexing outside the string.
                    if ((pos + 2 < result.Length && result[pos - 1] == '\'' && result[pos + 2] == '\'') || CommonConversions.IsDoubleQuoteCharLiteral(result, pos))
                    {
                        result = StringFunctions.ReplaceAtIndex(result, pos, 2, "\\\"");
                    }
                }
            }
            
            /// <summary>
            /// Strips Keywords.ToNumber from the end of an expression, either when it follows a
            /// space or when it directly follows a closing parenthesis, which is kept.
            /// </summary>
            private static void RemoveToNumber(ref string result)
            {
                if (CommonConversions.Replacement_Contains_AtEndIndex(result, -1, " " + Keywords.ToNumber, false, false, true))
                {
                    result = CommonConversions.Replacement(result, " " + Keywords.ToNumber, "", false, false, true);
                }
                else if (result.IndexOf(')') > -1 && CommonConversions.Replacement_Contains_AtEndIndex(result, -1, ")" + Keywords.ToNumber, false, false, true))
                {
                    result = CommonConversions.Replacement(result, ")" + Keywords.ToNumber, ")", false, false, true);
                }
            }
            
            /// <summary>
            /// Reduces comparisons with True to the bare condition: "&lt;&gt; False" first becomes
            /// "= True", then every "= True" form, with or without spaces and with True quoted or
            /// not, is deleted; e.g. "done &lt;&gt; False" becomes "done = True" and then "done".
            /// </summary>
            public static void ConvertBooleansInsideExpr(ref string result)
            {
                if (result.IndexOf('<') > -1 && StringFunctions.Replacement_IndexOf(result, "False") > -1)
                {
                    result = CommonConversions.Replacement(result, "<>False", "= True", true, false, true);
                    result = CommonConversions.Replacement(result, "<> False", "= True", true, false, true);
                    if (result.IndexOf('"') > -1)
                    {
                        result = CommonConversions.Replacement(result, "<>\"False\"", "= True", true, false, true);
                        result = CommonConversions.Replacement(result, "<> \"False\"", "= True", true, false, true);
                    }
                }
                
                // Without '=' there is no "= True" left to remove.
                if (result.IndexOf('=') == -1)  return;
                
                if (StringFunctions.Replacement_IndexOf(result, "True") > -1)
                {
                    // The spaced forms are removed before the unspaced ones so that " = True"
                    // takes its leading space with it instead of leaving "done " behind.
                    result = CommonConversions.Replacement(result, " = True", "", true, false, true);
                    result = CommonConversions.Replacement(result, "= True", "", true, false, true);
                    result = CommonConversions.Replacement(result, " =True", "", true, false, true);
                    result = CommonConversions.Replacement(result, "=True", "", true, false, true);
                    if (result.IndexOf('"') > -1)
                    {
                        result = CommonConversions.Replacement(result, " = \"True\"", "", true, false, true);
                        result = CommonConversions.Replacement(result, "= \"True\"", "", true, false, true);
                        result = CommonConversions.Replacement(result, " =\"True\"", "", true, false, true);
                        result = CommonConversions.Replacement(result, "=\"True\"", "", true, false, true);
                    }
                }
            }
            
            /// <summary>
            /// Turns comparisons with False into negation: "&lt;&gt; True" becomes "= False", the
            /// unspaced and quoted forms are normalised to "= False", and each "= False" is then
            /// deleted and "! " inserted before the word it compared. When "a" is found as the word
            /// before, "a &lt;&gt; True" becomes "a = False" and then "! a". The result is trimmed
            /// at the end unless the early return for a missing '=' is taken.
            /// </summary>
            public static void ConvertBooleansInsideExpression(ref string result)
            {
                if (result.IndexOf('<') > -1 && StringFunctions.Replacement_IndexOf(result, "True") > -1)
                {
                    result = CommonConversions.Replacement(result, "<>True", "= False", true, false, true);
                    result = CommonConversions.Replacement(result, "<> True", "= False", true, false, true);
                    if (result.IndexOf('"') > -1)
                    {
                        result = CommonConversions.Replacement(result, "<>\"True\"", "= False", true, false, true);
                        result = CommonConversions.Replacement(result, "<> \"True\"", "= False", true, false, true);
                    }
                }
                
                if (result.IndexOf('=') == -1)  return;
                
                if (StringFunctions.Replacement_IndexOf(result, "False") > -1)
                {
                    result = CommonConversions.Replacement(result, "=False", "= False", true, false, true);
                    if (result.IndexOf('"') > -1)
                    {
                        result = CommonConversions.Replacement(result, "=\"False\"", "= False", true, false, true);
                        result = CommonConversions.Replacement(result, "= \"False\"", "= False", true, false, true);
                    }
                    
                    int start = -1;
                    // Each pass starts one past the previous match. The removal is done before the
                    // insertion because the insert point lies to the left of start, and inserting
                    // first would shift the text that is to be removed.
                    while ((start = CommonConversions.FindString(result, "= False", start + 1, false, true)) > -1)
                    {
                        if (App.StopRequested)  return;
                        
                        string token = LanguageConstructs.GetWordThatEndsAtPosition(result, start - 1);
                        
                        // When no word precedes the comparison, the text is left unchanged and the
                        // search moves on.
                        if (token.Length > 0)
                        {
                            int insert_pos = StringFunctions.LastIndexOf(result, token, start);
                            
                            result = result.Remove(start, "= False".Length);
                            
                            result = result.Insert(insert_pos, "! ");
                        }
                    }
                }
                
                result = result.TrimEnd();
            }
            
            /// <summary>
            /// Keeps only the text before the first '=', with trailing spaces trimmed; e.g. "x = 5"
            /// becomes "x", and a string without '=' is left as it is.
            /// </summary>
            public static void MoveTONumberToEnd(ref string result)
            {
                int pos = result.IndexOf('=');
                if (pos > -1)
                {
                    result = result.Substring(0, pos).TrimEnd();
                }
            }
            
            /// <summary>
            /// Rebuilds a run of adjacent bracket groups, from pos_BeginningSquareBracket up to
            /// pos_EndingSquareBracket, converting each non-literal index to int through
            /// TypeConversions.Replacement. The string is rewritten only if at least one index was
            /// converted; an unmatched or empty bracket, or a gap between groups, returns without
            /// changing anything. After a rewrite, pos_EndingSquareBracket is recomputed with
            /// Brackets.IndicateRange, since the new text can differ in length.
            /// </summary>
            public static void ConvertIndices(ref string result, int pos, int pos_BeginningSquareBracket, ref int pos_EndingSquareBracket)
            {
                bool numericConvertUsed = false;
                string indicesTxt = "";
                int firstOpenSquareBracket = pos_BeginningSquareBracket;
                
                while (true)
                {
                    indicesTxt += "[";
                    
                    // Finds the partner of the current '['; for "a[i][j]" with the first '[' at 1
                    // this is 3, and the group starting at 4 then closes at 6.
                    int matchingSquareBracket = Brackets.GetEnd(result, firstOpenSquareBracket);
                    if (matchingSquareBracket == -1)  return;
                    
                    string indicesString = result.Substring(firstOpenSquareBracket + 1, matchingSquareBracket - firstOpenSquareBracket - 1).Trim();
                    if (indicesString.Length == 0)  return;
                    
                    string temp = "";
                    // Indices are rejoined with ", ", so the rebuilt text normalises spacing
                    // inside the brackets; indices made only of digits are copied unchanged, since
                    // they are already integers.
                    foreach (string index in CommonConversions.SplitBySeparator(indicesString, ',', false))
                    {
                        string trimmedIndex = index.Trim();
                        
                        if (temp.Length > 0)  temp += ", ";
                        
                        if (Types.IsOneOrMore_ValidDigits(trimmedIndex))
                        {
                            temp += trimmedIndex;
                        }
                        else
                        {
                            if (TypeConversions.Replacement(ref trimmedIndex, "int", DataType.Int, false, false, false))
                            {
                                numericConvertUsed = true;
                            }
                            
                            temp += trimmedIndex;
                        }
                    }
                    
                    indicesTxt += temp;
                    indicesTxt += "]";
                    
                    // The walk completes only when a group closes exactly at
                    // pos_EndingSquareBracket, and each following group must start right after the
                    // previous ']'.
                    if (matchingSquareBracket == pos_EndingSquareBracket)  break;
                    else if (CommonConversions.CharAt(result, matchingSquareBracket + 1) == '[')
                    {
                        firstOpenSquareBracket = result.IndexOf('[', matchingSquareBracket + 1);
                    }
                    else  return;
                }
                
                if (numericConvertUsed)
                {
                    // The whole range, both outer brackets included, is replaced, hence the length
                    // 1 + end - begin.
                    result = StringFunctions.ReplaceAtIndex(result, pos_BeginningSquareBracket, 1 + pos_EndingSquareBracket - pos_BeginningSquareBracket, indicesTxt);
                    
                    int closingParen;
                    pos_EndingSquareBracket = Brackets.IndicateRange(result, pos_BeginningSquareBracket, pos, out closingParen);
                }
            }
            
            /// <summary>
            /// Prefixes withObject to every member access that refers to the With object: a '.' not
            /// followed by a digit and preceded by a space, an operator or an opening bracket.
            /// Keyed accesses written as ["key"] that follow no identifier get the same prefix.
            /// With withObject "obj", ".Name = .Id + 1" becomes "obj.Name = obj.Id + 1".
            /// </summary>
            public static void QualifyWithBlockMembers(ref string result, string withObject)
            {
                bool spaceAdded = false;
                // A leading '.' has no preceding character for the switch below, and the search
                // loop only accepts positions above zero, so a space is added here and removed
                // again at the end.
                if (StringFunctions.StartsWith(result, '.'))
                {
                    result = " " + result;
                    spaceAdded = true;
                }
                
                int pos = -1;
                while ((pos = CommonConversions.FindString(result, '.', pos + 1)) > 0)
                {
                    if (App.StopRequested)  return;
                    
                    // A digit after the dot marks a decimal literal such as ".5", which is not a
                    // member access.
                    if (pos + 1 >= result.Length || ! char.IsDigit(result[pos + 1]))
                    {
                        bool skipped = false;
                        // A curly block opened right after the With keyword is an object
                        // initializer whose dotted members belong to the new object, so the whole
                        // block is skipped by moving pos to its closing brace.
                        if (Brackets.Contains_AtIndex(result, pos, BracketType.Curly))
                        {
                            int openBrace = Brackets.GetStart(result, pos, BracketType.Curly);
                            if (openBrace > -1 && CommonConversions.Replacement_Contains_AtEndIndex(result, openBrace - 1, Keywords.WITH, true, false, true))
                            {
                                int closeBrace = Brackets.GetEnd(result, openBrace);
                                if (closeBrace > -1)
                                {
                                    skipped = true;
                                    pos = closeBrace;
                                }
                            }
                        }
                        
                        if ( ! skipped)
                        {
                            // Only these preceding characters start a new operand; a dot after an
                            // identifier, ')' or ']' continues an existing member chain and is
                            // left alone.
                            switch (result[pos - 1])
                            {
                                case ' ':
                                case '!':
                                case '&':
                                case '(':
                                case '*':
                                case '+':
                                case ',':
                                case '-':
                                case '/':
                                case '<':
                                case '=':
                                case '>':
                                case '[':
                                case '^':
                                case '{':
                                case '|':
                                case '~':
                                    // pos is moved onto the shifted dot, so the next search starts
                                    // just past it instead of finding the same dot again.
                                    result = result.Insert(pos, withObject);
                                    pos += withObject.Length;
                                    break;
                            }
                        }
                    }
                }
                
                // A '[' directly followed by a quote is treated as a keyed access; it is qualified
                // only when the character before is neither an identifier character nor a digit,
                // so dict["a"] is left as it is.
                if (result.IndexOf('[') > -1 && result.IndexOf('"') > -1)
                {
                    int pos2 = -1;
                    while ((pos2 = CommonConversions.FindString(result, "[\"", pos2 + 1, false, true)) > -1)
                    {
                        if (App.StopRequested)  return;
                        
                        char previous = CommonConversions.CharBefore(result, pos2 - 1);
                        if ( ! LanguageConstructs.IsIdentifierChar(previous) && ! char.IsDigit(previous) && previous != '_')
                        {
                            result = result.Insert(pos2, withObject);
                            pos2 += withObject.Length;
                        }
                    }
                }
                
                // Removes the space added at the start, restoring the original first position.
                if (spaceAdded)  result = result.Substring(1);
            }
            
            /// <summary>
            /// Turns the parenthesis pair at posOpenParen into square brackets and repeats this for
            /// every parenthesis group that follows immediately, so "(3)(4)" becomes "[3][4]".
            /// Returns unchanged when posOpenParen is -1 or the first pair has no closing
            /// parenthesis, and stops at the end of the string or at the first character after a
            /// group that is not '('.
            /// </summary>
            public static void ConvertNew(ref string result, int posOpenParen)
            {
                if (posOpenParen == -1)  return;
                
                int posCloseParen = Brackets.GetEnd(result, posOpenParen);
                if (posCloseParen == -1)  return;
                
                result = StringFunctions.ReplaceCharAt(result, posOpenParen, '[');
                result = StringFunctions.ReplaceCharAt(result, posCloseParen, ']');
                
                while (true)
                {
                    if (App.StopRequested)  return;
                    
                    if (result.Length <= posCloseParen + 1)  return;
                    
                    if (CommonConversions.CharAt(result, posCloseParen + 1) == '(')
                    {
                        posOpenParen = result.IndexOf('(', posCloseParen + 1);
                        posCloseParen = Brackets.GetEnd(result, posOpenParen);
                        result = StringFunctions.ReplaceCharAt(result, posOpenParen, '[');
                        result = StringFunctions.ReplaceCharAt(result, posCloseParen, ']');
                    }
                    else  return;
                }
            }
            
            /// <summary>
            /// Does the same bracket rewrite, limited by dimensions: the first group is always
            /// converted and, when dimensions is greater than one, up to dimensions - 1 adjacent
            /// groups follow; e.g. dimensions 2 with "(3)(4)(5)" gives "[3][4](5)".
            /// </summary>
            public static void ConvertNew(ref string result, int posOpenParen, int dimensions)
            {
                if (posOpenParen == -1)  return;
                
                int posCloseParen = Brackets.GetEnd(result, posOpenParen);
                
                result = StringFunctions.ReplaceCharAt(result, posOpenParen, '[');
                result = StringFunctions.ReplaceCharAt(result, posCloseParen, ']');
                
                int currentDimension = 1;
                if (dimensions > 1)
                {
                    do
                    {
                        if (App.StopRequested)  return;
                        
                        if (result.Length <= posCloseParen + 1)  return;
                        
                        if (CommonConversions.CharAt(result, posCloseParen + 1) == '(')
                        {
                            posOpenParen = result.IndexOf('(', posCloseParen + 1);
                            posCloseParen = Brackets.GetEnd(result, posOpenParen);
                            result = StringFunctions.ReplaceCharAt(result, posOpenParen, '[');
                            result = StringFunctions.ReplaceCharAt(result, posCloseParen, ']');
                        }
                        else  return;
                        
                        currentDimension++;
                    } while (currentDimension != dimensions);
                }
            }
            
            /// <summary>
            /// Decides whether the type name at index_TypeName lacks constructor parentheses and
            /// reports this through parenthesesMissing. It looks past any generic part, &lt;...&gt;
            /// or (Of ...), at the next character: the end of the text or anything other than '('
            /// counts as missing. An existing '(' counts as missing only when argument checking is
            /// on and the group holds exactly one numeric or string argument, in which case "()"
            /// goes before it. "()" is appended at the end of the string regardless of insert, but
            /// placed anywhere else only when insert is true.
            /// </summary>
            public static void AddConstructorParentheses(ref string result, out bool parenthesesMissing, string typeName, int index_TypeName, bool checkArgument, bool insert, bool skipArgumentCheck)
            {
                parenthesesMissing = false;
                int insertPos = -1;
                int afterName = index_TypeName + typeName.Length;
                
                // A name at the very end of the text needs its parentheses appended: "New Foo"
                // becomes "New Foo()".
                if (afterName == result.Length)
                {
                    parenthesesMissing = true;
                    insertPos = result.Length;
                }
                else
                {
                    char nextChar = CommonConversions.CharAt(result, afterName);
                    char followingChar = '\0';
                    int pos_FollowingChar = -1;
                    
                    if (nextChar == '<')
                    {
                        int openAngle = result.IndexOf('<', afterName);
                        int closeAngle = Brackets.GetEndOfAngleBrackets(result, openAngle);
                        
                        // With an unclosed '<' the end of the generic part is unknown, so the
                        // parentheses go right after the name when inserting, and nothing is
                        // reported otherwise.
                        if (closeAngle == -1)
                        {
                            if (insert)
                            {
                                parenthesesMissing = true;
                                insertPos = afterName;
                            }
                            else  return;
                        }
                        else if (closeAngle == result.Length - 1)
                        {
                            parenthesesMissing = true;
                            insertPos = result.Length;
                        }
                        else
                        {
                            followingChar = CommonConversions.CharAt(result, closeAngle + 1);
                            // followingChar is the character just after the generic part, and
                            // pos_FollowingChar resolves to that same position.
                            pos_FollowingChar = result.IndexOf(followingChar, closeAngle + 1);
                        }
                    }
                    else if (nextChar == '(')
                    {
                        // VB writes generic arguments as "(Of T)", so such a group is part of the
                        // type name and the check moves on to what follows its closing
                        // parenthesis.
                        if (CommonConversions.StartsWith_AtIndex(result, afterName, "(Of ", true, false, true))
                        {
                            int openParen = result.IndexOf('(', afterName);
                            int closeParen = Brackets.GetEnd(result, openParen);
                            if (closeParen == -1)  return;
                            
                            if (closeParen == result.Length - 1)
                            {
                                parenthesesMissing = true;
                                insertPos = result.Length;
                            }
                            else
                            {
                                followingChar = CommonConversions.CharAt(result, closeParen + 1);
                                pos_FollowingChar = result.IndexOf(followingChar, closeParen + 1);
                            }
                        }
                        else
                        {
                            // A plain '(' right after the name is an argument list that is already
                            // present.
                            followingChar = nextChar;
                            pos_FollowingChar = result.IndexOf(nextChar, afterName);
                        }
                    }
                    else
                    {
                        parenthesesMissing = true;
                        insertPos = afterName;
                    }
                    
                    if (followingChar == '(')
                    {
                        // An immediate "()" needs nothing. Otherwise, with a single argument such
                        // as "New Foo(5)", the type Types.GetDataType reads from it decides:
                        // numeric or string marks the parentheses missing and, when inserting,
                        // produces "New Foo()(5)". Empty argument text returns without reporting
                        // anything.
                        if (checkArgument && ! skipArgumentCheck && pos_FollowingChar + 1 < result.Length && CommonConversions.CharAt(result, pos_FollowingChar + 1) != ')')
                        {
                            string arguments = Brackets.GetBetween(result, pos_FollowingChar);
                            if (arguments.Length > 0)
                            {
                                string[] argumentList = CommonConversions.SplitBySeparator(arguments, ',', false);
                                if (argumentList.Length == 1)
                                {
                                    DataType argumentType = Types.GetDataType(argumentList[0].Trim());
                                    if (Types.IsNumeric(argumentType) || argumentType == DataType.String)
                                    {
                                        parenthesesMissing = true;
                                        insertPos = pos_FollowingChar;
                                    }
                                }
                            }
                            else  return;
                        }
                    }
                    else if ( ! parenthesesMissing)
                    {
                        // Any other character after a generic part, such as a space, means no
                        // argument list follows, so "()" belongs right there.
                        parenthesesMissing = true;
                        insertPos = pos_FollowingChar;
                    }
                }
                
                if (parenthesesMissing)
                {
                    // At the end of the string the parentheses are appended, so the string changes
                    // in that case even when insert is false.
                    if (insertPos == result.Length)
                    {
                        result = result + "()";
                        return;
                    }
                    
                    if (insert)  result = result.Insert(insertPos, "()");
                }
            }
            
            /// <summary>
            /// When exprType at index_firstSpaces is followed directly by "()", those empty
            /// parentheses are removed; e.g. with exprType of length 5 at index 0 and "()" at 5,
            /// the characters at 5 and 6 go. Any other text after exprType is left unchanged.
            /// </summary>
            public static void MoveOrderByKeyword(ref string result, string exprType, int index_firstSpaces)
            {
                int pos = index_firstSpaces + exprType.Length;
                if (pos < result.Length && CommonConversions.CharAt(result, pos) == '(')
                {
                    int openParen = result.IndexOf('(', pos);
                    
                    if (CommonConversions.CharAt(result, openParen + 1) == ')')
                    {
                        int closeParen = result.IndexOf(')', openParen + 1);
                        
                        result = result.Remove(pos, 1 + closeParen - pos);
                    }
                }
            }
            
            /// <summary>
            /// Removes an empty "()" after exprType in the same way; when that happens,
            /// pos_RangeVariableStart is set to where the parentheses began, which is now the first
            /// character after exprType.
            /// </summary>
            public static void MoveOrderByKeyword(ref string result, string exprType, int index_firstSpaces, ref int pos_RangeVariableStart)
            {
                int pos = index_firstSpaces + exprType.Length;
                if (pos < result.Length && CommonConversions.CharAt(result, pos) == '(')
                {
                    int openParen = result.IndexOf('(', pos);
                    
                    if (CommonConversions.CharAt(result, openParen + 1) == ')')
                    {
                        int closeParen = result.IndexOf(')', openParen + 1);
                        
                        result = result.Remove(pos, 1 + closeParen - pos);
                        pos_RangeVariableStart = pos;
                    }
                }
            }
            
            /// <summary>
            /// Builds a VB Dim statement in temp that stores funcInvocation in a temporary whose
            /// name comes back in tempVar. A Marker.DefaultValue invocation without dimensions is
            /// first replaced by "new" plus the type and "()" for reference types, or by "0" for
            /// value types. Which declaration form is built depends on App.TempVar_AddDecl and
            /// App.TempVar_AddErrorComment; with neither set, temp stays empty while tempVar still
            /// gets a name.
            /// </summary>
            public static void ProcessCast(string dataType, string method, string dimensions, string funcInvocation, bool use_DefaultValueMarker, VBMethodInfo options, out string temp, out string tempVar)
            {
                temp = "";
                tempVar = "";
                
                // For an array, that is when dimensions is not empty, or for a type TypeCategories
                // places in neither category, the marker is kept as it is.
                if (funcInvocation == Marker.DefaultValue && dimensions.Length == 0)
                {
                    if (TypeCategories.Is_ReferenceType(dataType))
                    {
                        funcInvocation = "new " + dataType + method + dimensions + "()";
                    }
                    else if (TypeCategories.Is_ValueType(dataType))
                    {
                        funcInvocation = "0";
                    }
                }
                
                tempVar = Variable.TempVariableName;
                funcInvocation = StringUtilities.TrimBothSides(funcInvocation);
                
                if (App.TempVar_AddDecl)
                {
                    // With the default-value marker flag, the declared type goes through
                    // Types.GetTranslation; when method is set or the expression uses AddressOf or
                    // New, the type is omitted so that it is inferred from the initializer;
                    // otherwise the raw dataType is declared.
                    if (use_DefaultValueMarker)
                    {
                        temp = Keywords.DIM + " " + tempVar + dimensions + " " + Keywords.AS + " " + Types.GetTranslation(dataType, 0) + method + " = " + funcInvocation;
                    }
                    else if (method.Length > 0 || options.Uses_AddressOf || options.Uses_New)
                    {
                        temp = Keywords.DIM + " " + tempVar + " = " + funcInvocation;
                    }
                    else
                    {
                        temp = Keywords.DIM + " " + tempVar + dimensions + " " + Keywords.AS + " " + dataType + method + " = " + funcInvocation;
                    }
                }
                else if (App.TempVar_AddErrorComment)
                {
                    // Used when declarations are not added but an error comment is requested; the
                    // statement takes the same typed form as the plain case above.
                    temp = Keywords.DIM + " " + tempVar + dimensions + " " + Keywords.AS + " " + dataType + method + " = " + funcInvocation;
                }
            }
            
            /// <summary>
            /// Builds a declaration from Keywords.DIM, a temporary name, dimensions, Keywords.AS
            /// and the type, with no initializer, and returns the temporary's name in tempVar.
            /// </summary>
            public static void ProcessCast(string dataType, string method, string dimensions, out string eachCastTemp, out string tempVar)
            {
                tempVar = Variable.TempVariableName;
                
                eachCastTemp = Keywords.DIM + " " + tempVar + dimensions + " " + Keywords.AS + " " + dataType + method;
            }
            
            /// <summary>
            /// Appends a closing brace on a new line at the indentation of line; when line is
            /// itself just "}", one more Variable.IndentString is added so the new brace sits one
            /// level deeper.
            /// </summary>
            public static void MaintainIndentationOfAppendedMultilineCodeStatement(string line, StringBuilder finalExpression)
            {
                if (line.Trim() == "}")
                {
                    finalExpression.Append("\r\n" + CommonConversions.Indent(line) + Variable.IndentString + "}");
                    return;
                }
                
                finalExpression.Append("\r\n" + CommonConversions.Indent(line) + "}");
            }
            
            /// <summary>
            /// Ends a converted Case section with "break;" unless lineConversion is empty or
            /// already starts with break, return, continue, throw or goto, since a C# switch
            /// section must not fall through to the next one. Only the indentation of
            /// lineConversion is used for the new line; its text is not appended.
            /// </summary>
            public static void AppendToEndOfLastCaseLine(StringBuilder finalExpression, string lineConversion)
            {
                if (lineConversion.Length > 0 && ! CommonConversions.StartsWith_AtIndex(lineConversion, 0, "break", true, false, true) && ! CommonConversions.StartsWith_AtIndex(lineConversion, 0, "return", true, false, true) && ! CommonConversions.StartsWith_AtIndex(lineConversion, 0, "continue", true, false, true) && ! CommonConversions.StartsWith_AtIndex(lineConversion, 0, "throw", true, false, true) && ! CommonConversions.StartsWith_AtIndex(lineConversion, 0, "goto", true, false, true))
                {
                    List<string> commentsBelow = new List<string>();
                    
                    string lastLines = finalExpression.ToString();
                    
                    int pos;
                    // Trailing comment lines and blank lines are peeled off the end of the builder
                    // one at a time, stopping at the first line with code, so the break goes right
                    // after the last statement instead of after the comments below it.
                    while ((pos = StringFunctions.LastIndexOf(lastLines, "\r\n")) > -1)
                    {
                        string commentsLine = lastLines.Substring(pos + "\r\n".Length);
                        
                        if ( ! StringFunctions.Contains_At_StartIndex(commentsLine.TrimStart(), "//") && commentsLine.Trim().Length > 0)  break;
                        
                        commentsBelow.Add(commentsLine);
                        finalExpression.Remove(pos, "\r\n".Length + commentsLine.Length);
                        
                        lastLines = finalExpression.ToString();
                    }
                    
                    finalExpression.Append("\r\n" + CommonConversions.Indent(lineConversion) + "break;");
                    
                    if (commentsBelow.Count > 0)
                    {
                        // The peeled lines were collected from the bottom up, so they are appended
                        // again in reverse to restore their original order after the break.
                        for (int i = commentsBelow.Count - 1; i >= 0; i--)
                        {
                            finalExpression.Append("\r\n" + commentsBelow[i]);
                        }
                    }
                }
            }
        }
    }
}
