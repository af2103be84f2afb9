/*
 * Answers lazy and lambda questions about a line of code, and rewrites lazy calls, member
 * accesses, method calls and constructor calls, by fanning each request out over the
 * ConversionBase objects in CsharpGenerator.Conversions and VBGenerator.Conversions. Lookups
 * return at the first convertor that answers, trying the C# list before the VB list when both are
 * used. The count-based checks instead sum over every convertor in one list and compare the
 * totals. Rewrites pass the line by ref, so each convertor works on the text as left by the one
 * before, and the scanning loops stop early when App.conversionCancelled is set. The single
 * instance is the static Instance field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LorriVik;

namespace LorriVik_Inc
{
    public sealed class Lazy : Lambdas
    {
        /// <summary>
        /// Private so that the static Instance field holds the only object of this class.
        /// </summary>
        private Lazy()
        {
        }

        /// <summary>
        /// Returns true at the first convertor that reports a match, leaving lazyName as that
        /// convertor set it. Because each call must assign its out argument, a false result leaves
        /// whatever value the last convertor wrote, not necessarily the initial empty string.
        /// </summary>
        internal bool ContainsLazyInstance(string s, int v, out string lazyName)
        {
            lazyName = "";
            foreach (ConversionBase convertor in CsharpGenerator.Conversions)
            {
                if (convertor.ContainsLazyInstance(s, v, out lazyName))
                    return true;
            }
            foreach (ConversionBase convertor in VBGenerator.Conversions)
            {
                if (convertor.ContainsLazyInstance(s, v, out lazyName))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Sums the C# and VB lambda counts over the VB convertors only. The result is true only
        /// when the VB total is strictly larger: totals of 2 and 2 give false, and an empty list
        /// gives 0 against 0, also false.
        /// </summary>
        internal bool ContainsAnyVBLambdaInstance(string s)
        {
            int csCount = 0;
            int vbCount = 0;

            foreach (ConversionBase convertor in VBGenerator.Conversions)
            {
                csCount += convertor.CSharpLambdaCount(s);
                vbCount += convertor.VBLambdaCount(s);
            }

            return vbCount > csCount;
        }

        /// <summary>
        /// Same strict comparison as ContainsAnyVBLambdaInstance, but summed over the C#
        /// convertors.
        /// </summary>
        internal bool ContainsVBLambdaInstance(string s)
        {
            int csCount = 0;
            int vbCount = 0;

            foreach (ConversionBase convertor in CsharpGenerator.Conversions)
            {
                csCount += convertor.CSharpLambdaCount(s);
                vbCount += convertor.VBLambdaCount(s);
            }

            return vbCount > csCount;
        }

        /// <summary>
        /// Sums lazy counts over the VB convertors and returns true only when the C# total strictly
        /// exceeds the VB total. For example, 3 against 1 gives true, and 1 against 1 gives false.
        /// </summary>
        internal bool ContainsAnyCSharpLazyInstance(string s)
        {
            int csCount = 0;
            int vbCount = 0;

            foreach (ConversionBase convertor in VBGenerator.Conversions)
            {
                csCount += convertor.CSharpLazyCount(s);
                vbCount += convertor.VBLazyCount(s);
            }

            return csCount > vbCount;
        }

        /// <summary>
        /// Same comparison as ContainsAnyCSharpLazyInstance, summed over the C# convertors instead.
        /// </summary>
        internal bool ContainsCSharpLazyInstance(string s)
        {
            int csCount = 0;
            int vbCount = 0;

            foreach (ConversionBase convertor in CsharpGenerator.Conversions)
            {
                csCount += convertor.CSharpLazyCount(s);
                vbCount += convertor.VBLazyCount(s);
            }

            return csCount > vbCount;
        }

        /// <summary>
        /// Sums lazy counts over the VB convertors. Returns true only when the VB total strictly
        /// exceeds the C# total.
        /// </summary>
        internal bool ContainsAnyVBLazyInstance(string s)
        {
            int csCount = 0;
            int vbCount = 0;

            foreach (ConversionBase convertor in VBGenerator.Conversions)
            {
                csCount += convertor.CSharpLazyCount(s);
                vbCount += convertor.VBLazyCount(s);
            }

            return vbCount > csCount;
        }

        /// <summary>
        /// Same comparison as ContainsAnyVBLazyInstance, summed over the C# convertors.
        /// </summary>
        internal bool ContainsVBLazyInstance(string s)
        {
            int csCount = 0;
            int vbCount = 0;

            foreach (ConversionBase convertor in CsharpGenerator.Conversions)
            {
                csCount += convertor.CSharpLazyCount(s);
                vbCount += convertor.VBLazyCount(s);
            }

            return vbCount > csCount;
        }

        /// <summary>
        /// Returns the first non-null result, trying every C# convertor before any VB convertor, or
        /// null when none recognises the variable at that position.
        /// </summary>
        internal SecondPassLambdaInformation FromLazyVariable(string s, int v)
        {
            foreach (ConversionBase convertor in CsharpGenerator.Conversions)
            {
                SecondPassLambdaInformation r = convertor.FromLazyVariable(s, v);
                if (r != null)
                    return r;
            }

            foreach (ConversionBase convertor in VBGenerator.Conversions)
            {
                SecondPassLambdaInformation r = convertor.FromLazyVariable(s, v);
                if (r != null)
                    return r;
            }

            return null;
        }

        /// <summary>
        /// Searches the VB convertors only, returning the first non-null result or null.
        /// </summary>
        internal SecondPassLambdaInformation FromVBLazyVariable(string s, int v)
        {
            foreach (ConversionBase convertor in VBGenerator.Conversions)
            {
                SecondPassLambdaInformation r = convertor.FromLazyVariable(s, v);
                if (r != null)
                    return r;
            }

            return null;
        }

        /// <summary>
        /// Searches the C# convertors only, returning the first non-null result or null.
        /// </summary>
        internal SecondPassLambdaInformation FromCSharpLazyVariable(string s, int v)
        {
            foreach (ConversionBase convertor in CsharpGenerator.Conversions)
            {
                SecondPassLambdaInformation r = convertor.FromLazyVariable(s, v);
                if (r != null)
                    return r;
            }

            return null;
        }

        /// <summary>
        /// Does the same search as the overload with the out name, for callers that only need the
        /// yes or no answer.
        /// </summary>
        internal bool ContainsLazyInstance(string s, int v)
        {
            foreach (ConversionBase convertor in CsharpGenerator.Conversions)
            {
                if (convertor.ContainsLazyInstance(s, v))
                    return true;
            }
            foreach (ConversionBase convertor in VBGenerator.Conversions)
            {
                if (convertor.ContainsLazyInstance(s, v))
                    return true;
            }

            return false;
        }

        internal bool IsVBLazyName(string s)
        {
            foreach (ConversionBase convertor in VBGenerator.Conversions)
            {
                if (convertor.IsLazyName(s))
                    return true;
            }

            return false;
        }

        internal bool IsCSharpLazyName(string s)
        {
            foreach (ConversionBase convertor in CsharpGenerator.Conversions)
            {
                if (convertor.IsLazyName(s))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A lazy call through member access needs both a '(' and a '.', so lines lacking either
        /// return unchanged. Otherwise every convertor in both lists runs in turn on the
        /// progressively rewritten string.
        /// </summary>
        internal void ConvertLazyLambdaCalls(ref string s, bool isVB, string space)
        {
            if (s.IndexOf('(') == -1)
                return;
            if (s.IndexOf('.') == -1)
                return;

            foreach (ConversionBase convertor in CsharpGenerator.Conversions)
            {
                convertor.ConvertLazyLambdaCalls(ref s, isVB, space);
            }
            foreach (ConversionBase convertor in VBGenerator.Conversions)
            {
                convertor.ConvertLazyLambdaCalls(ref s, isVB, space);
            }
        }

        /// <summary>
        /// Walks the '.' positions from right to left as CodeStrings.LastIndexOfCode reports them,
        /// starting from the last character. For each member name, every convertor tries instance,
        /// static and chained access in that order, and the first success ends the tries for that
        /// dot.
        /// </summary>
        internal void ConvertAllLambdaCalls(ref string s, bool isVB, string space, List<string> lines, int lineIndex, StringBuilder output)
        {
            int dotIndex = s.Length;
            while ((dotIndex = CodeStrings.LastIndexOfCode(s, '.', dotIndex - 1)) > -1)
            {
                if (App.conversionCancelled)
                    return;

                int memberStart = dotIndex + 1;
                string memberName = Identifiers.GetIdentifierStartingAt(s, memberStart);
                if (memberName.Length == 0)
                    continue;

                bool converted = false;
                foreach (ConversionBase convertor in CsharpGenerator.Conversions)
                {
                    if (convertor.ConvertInstanceMemberAccess(ref s, isVB, space, memberName, ref memberStart, lines, lineIndex, output)
                        || convertor.ConvertStaticMemberAccess(ref s, isVB, space, memberName, ref memberStart, lines, lineIndex, output)
                        || convertor.ConvertChainedMemberAccess(ref s, isVB, space, memberName, ref memberStart, lines, lineIndex, output))
                    {
                        // A convertor may move memberStart. If it stays after the dot, the search
                        // resumes left of that position. For example, with a dot at 10 and
                        // memberStart 11 unchanged, dotIndex becomes 10 and the next search starts
                        // at 9. If memberStart was moved to or before the dot, dotIndex becomes
                        // s.Length and the whole rewritten line is scanned again from the end.
                        dotIndex = memberStart > dotIndex ? memberStart - 1 : s.Length;
                        converted = true;
                        break;
                    }
                }

                // VB convertors are consulted only when no C# convertor handled this member.
                if (!converted)
                {
                    foreach (ConversionBase convertor in VBGenerator.Conversions)
                    {
                        if (convertor.ConvertInstanceMemberAccess(ref s, isVB, space, memberName, ref memberStart, lines, lineIndex, output)
                            || convertor.ConvertStaticMemberAccess(ref s, isVB, space, memberName, ref memberStart, lines, lineIndex, output)
                            || convertor.ConvertChainedMemberAccess(ref s, isVB, space, memberName, ref memberStart, lines, lineIndex, output))
                        {
                            dotIndex = memberStart > dotIndex ? memberStart - 1 : s.Length;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans '.' positions left to right and hands each member call with at least one argument
        /// to the convertors. For example, "a.Foo(x)" is offered, while "a.Foo()" and "a.Bar" are
        /// skipped. Lines without '(' return at once.
        /// </summary>
        internal void ConvertMethodCalls(ref string s, StringBuilder output, List<string> lines, int lineIndex, bool isVB, string space, ref bool changed, bool inLambda, LineConverter.LineState state)
        {
            if (s.IndexOf('(') == -1)
                return;

            int dotIndex = -1;
            while ((dotIndex = CodeStrings.IndexOfCode(s, '.', dotIndex + 1)) > -1)
            {
                if (App.conversionCancelled)
                    return;

                int memberStart = dotIndex + 1;
                string memberName = Identifiers.GetIdentifierStartingAt(s, memberStart);
                if (memberName.Length == 0)
                    continue;

                int memberEnd = memberStart + memberName.Length;
                // The length test comes first so that NextNonSpaceChar is never asked to look past
                // the end of the line.
                if (memberEnd == s.Length || CodeStrings.NextNonSpaceChar(s, memberEnd) != '(')
                    continue;

                // The next non-space character after the name is known to be '(', so this plain
                // IndexOf finds that same parenthesis.
                int openParen = s.IndexOf('(', memberEnd);
                if (openParen + 1 < s.Length && CodeStrings.NextNonSpaceChar(s, openParen + 1) == ')')
                    continue;

                bool converted = false;
                foreach (ConversionBase convertor in CsharpGenerator.Conversions)
                {
                    if (convertor.ConvertMethodCall(ref s, output, lines, lineIndex, isVB, space, memberName, memberStart, ref changed, inLambda, state))
                    {
                        // After a conversion the index moves one step, so the next search begins
                        // two characters past this dot in the rewritten string.
                        dotIndex++;
                        converted = true;
                        break;
                    }
                }

                if (!converted)
                {
                    foreach (ConversionBase convertor in VBGenerator.Conversions)
                    {
                        if (convertor.ConvertMethodCall(ref s, output, lines, lineIndex, isVB, space, memberName, memberStart, ref changed, inLambda, state))
                        {
                            dotIndex++;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans each '(' in code, takes the identifier ending just before it, and keeps only names
        /// preceded by the word new. These are passed, with their converted type name and the
        /// argument parenthesis index, to the C# convertors, then to the VB convertors if none of
        /// the C# ones converted the call.
        /// </summary>
        internal void ConvertConstructorCalls(ref string s, List<string> lines, int lineIndex, LineConverter.LineState state, bool isVB, ref bool changed, bool inLambda)
        {
            int parenIndex = -1;
            while ((parenIndex = CodeStrings.IndexOfCode(s, '(', parenIndex + 1)) > -1)
            {
                if (App.conversionCancelled)
                    return;

                string typeName = Identifiers.GetIdentifierEndingAt(s, parenIndex - 1);
                if (typeName.Length == 0)
                    continue;

                int typeNameStart = QualifiedNames.GetQualifiedNameStart(s, typeName, parenIndex);
                if (!CodeStrings.IsPrecededByWord(s, typeNameStart - 1, "new", true, false, true))
                    continue;

                // For a VB generic such as "New List(Of Integer)(10)", the first parenthesis opens
                // the type list. The scan jumps to its match and requires an argument list after
                // it. An unmatched type list stops the whole scan, and a generic with no following
                // '(' is skipped.
                if (CodeStrings.IsFollowedByText(s, parenIndex, "(Of ", false, false, true))
                {
                    int closeParen = Brackets.GetMatchingCloseParenthesis(s, parenIndex);
                    if (closeParen == -1)
                        break;
                    if (closeParen >= s.Length - 1 || CodeStrings.NextNonSpaceChar(s, closeParen + 1) != '(')
                        continue;
                    // parenIndex now points at the argument list, so the loop's next search
                    // continues after it.
                    parenIndex = s.IndexOf('(', closeParen + 1);
                }

                // Constructor calls with empty argument lists are left alone.
                if (parenIndex + 1 < s.Length && CodeStrings.NextNonSpaceChar(s, parenIndex + 1) == ')')
                    continue;

                // Computed once per call and shared by every convertor tried.
                string convertedTypeName = TypeNames.GetConvertedTypeName(typeName);
                bool converted = false;
                foreach (ConversionBase convertor in CsharpGenerator.Conversions)
                {
                    if (convertor.ConvertConstructorCall(ref s, state.Output, lines, lineIndex, isVB, convertedTypeName, typeName, parenIndex, ref changed, inLambda, state))
                    {
                        converted = true;
                        break;
                    }
                }

                if (!converted)
                {
                    foreach (ConversionBase convertor in VBGenerator.Conversions)
                    {
                        if (convertor.ConvertConstructorCall(ref s, state.Output, lines, lineIndex, isVB, convertedTypeName, typeName, parenIndex, ref changed, inLambda, state))
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Created when the type is initialised; it is the only instance, because the constructor
        /// is private.
        /// </summary>
        public static readonly Lazy Instance = new Lazy();
    }
}
