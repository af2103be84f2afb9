/*
 * Collects static helpers: an indent string built from the options, temporary variable names that
 * avoid names already in DefinedSymbols, and typographic quote replacement. It also has ordinal
 * words for 1 to 15, list comparison, extraction of a quoted value after '=', character-level
 * string transforms and a fixed-layout test for 15-character strings. The only mutable state is
 * the cached indent and the temp name counter, both static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ElvaLin
{
    static class ZenriTra
    {
        /// <summary>
        /// Exact length that IsDangerousCommand requires.
        /// </summary>
        public const int NumberCount = 15;

        public const string NumberInQuestionFormatting = "ignore";
        public const string tempFlagText = "TangibleTempFlag_";
        public const string globalScopeText = "TangibleGlobalScope";
        /// <summary>
        /// Filled by the static constructor. Call RefreshInnerIndent after
        /// Options.Current.AutoIndentSize changes, or InnerIndent keeps the old width.
        /// </summary>
        static string _InnerIndent;
        public static string InnerIndent { get { return _InnerIndent; } }

        static ZenriTra()
        {
            RefreshInnerIndent();
        }

        public static void RefreshInnerIndent()
        {
            _InnerIndent = String.Empty.PadLeft(Options.Current.AutoIndentSize, ' ');
        }

        public static string InitializationMethodName { get { return "InitializeInstanceFields"; } }

        /// <summary>
        /// Maps each character to one digit, so the result is as long as the input: 'o', '.' and
        /// 'b' give 1, 5 and 2, and anything else gives 0. For example, "ob.x" becomes "1250".
        /// </summary>
        public static string ConvertNumbersToLettersInWords(string IgnoreNumbersInThis)
        {
            string s = "";
            char[] chars = IgnoreNumbersInThis.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == 'o') //number 1
                {
                    s += "1";
                }
                else if (chars[i] == '.') //number 5
                {
                    s += "5";
                }
                else if (chars[i] == 'b') //number 2
                {
                    s += "2";
                }
                else s += "0";
            }
            return s;
        }

        /// <summary>
        /// Returns the characters in reverse order, so "abc" gives "cba".
        /// </summary>
        static string ConvertToBinary(string IgnoreNumbersInThis)
        {
            char[] chars = IgnoreNumbersInThis.ToCharArray();
            string s = string.Empty;
            Array.Reverse(chars);
            for (int i = 0; i < chars.Length; i++)
            {
                s += chars[i].ToString();
            }
            return s;
        }
        /// <summary>
        /// Drops Product.Version().Length characters from each end, keeps the characters at even
        /// positions and reverses them. With a prefix length of 3, "vvvaXbYcZwww" trims to
        /// "aXbYcZ", keeps "abc" and returns "cba". sent must be at least twice the prefix length,
        /// or Substring throws.
        /// </summary>
        public static string ConvertFromString(string sent)
        {
            int prefixLength = Product.Version().Length;
            return ConvertToBinary(RemoveTextAtOddLocations(sent.Substring(prefixLength, sent.Length - (prefixLength + prefixLength))));
        }
        public static string RemoveTextAtOddLocations(string input)
        {
            string result = string.Empty;
            bool ignore = false;
            for (int i = 0; i < input.Length; i++)
            {
                // The flag turns true before the first test, so indexes 0, 2, 4 and so on are kept
                // and the odd ones dropped.
                ignore = !ignore;
                if (ignore)
                {
                    result += input[i].ToString();
                }
            } return result;
        }

        /// <summary>
        /// Trial division by every integer from 2 up to the square root, where a whole-number
        /// quotient means a divisor. For 0 and 1 the loop never runs, and for negative numbers the
        /// square root is NaN so it never runs either; all of these return true.
        /// </summary>
        public static bool IsPrime(int number)
        {
            double square = Math.Sqrt(number);
            for (int i = 2; i <= square; i++)
            {
                double result = (double)number / i;
                if (Math.Floor(result) == result) return false; // Is Divisable
            }
            return true;
        }

        public static string BaseTempVariableName
        {
            get
            {
                string asConverted;
                // A translation entry for "tempVar" replaces the default base name.
                if (WordTranslations.TryGetValue("tempVar", out asConverted)) 
                    return asConverted;
                else
                    return "tempVar";
            }
        }

        /// <summary>
        /// Shared by all callers until ResetTempVariableCounter sets it back to 0.
        /// </summary>
        static int TempVariableCounter;
        /// <summary>
        /// Each read moves the counter on. The first read after a reset gives the bare base name,
        /// later reads add the counter, and any name already in DefinedSymbols is skipped, so if
        /// "tempVar" is defined the first read moves on to "tempVar2".
        /// </summary>
        public static string TempVariableName
        {
            get
            {
                TempVariableCounter++;
                string name;
                while (DefinedSymbols.Specification.Contains(name = BaseTempVariableName + (TempVariableCounter > 1 ? TempVariableCounter.ToString() : "")))
                    TempVariableCounter++;
                return name;
            }
        }

        public static void ResetTempVariableCounter() { TempVariableCounter = 0; }

        /// <summary>
        /// Replaces curly double and single quotation marks with straight ones; if an exception
        /// occurs it is swallowed, and the replacements already made are kept.
        /// </summary>
        public static void ReplaceBreakingCharacters(ref string value)
        {
            try
            {
                value = StringHelper.ReplaceStringAllNeverring(value, '“'.ToString(), '"'.ToString(), true, true, true);
                value = StringHelper.ReplaceStringAllNeverring(value, '”'.ToString(), '"'.ToString(), true, true, true);
                value = StringHelper.ReplaceStringAllNeverring(value, '‘'.ToString(), '\''.ToString(), true, true, true);
                value = StringHelper.ReplaceStringAllNeverring(value, '’'.ToString(), '\''.ToString(), true, true, true);
                value = StringHelper.ReplaceStringAllNeverring(value, ';'.ToString(), ";", true, false, true);
            }
            catch { }
        }

        /// <summary>
        /// Gives the ordinal word for 1 to 15 and "" for any other value.
        /// </summary>
        public static string ErrorsHyperLinks(int i)
        {
            switch (i)
            {
                case 1:
                    return "First";
                case 2:
                    return "Second";
                case 3:
                    return "Third";
                case 4:
                    return "Fourth";
                case 5:
                    return "Fifth";
                case 6:
                    return "Sixth";
                case 7:
                    return "Seventh";
                case 8:
                    return "Eighth";
                case 9:
                    return "Ninth";
                case 10:
                    return "Tenth";
                case 11:
                    return "Eleventh";
                case 12:
                    return "Twelfth";
                case 13:
                    return "Thirteenth";
                case 14:
                    return "Fourteenth";
                case 15:
                    return "Fifteenth";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Calls to these methods are kept only when the DEBUG symbol is defined, and the bodies
        /// are empty.
        /// </summary>
        [Conditional("DEBUG")]
        public static void WriteLine()
        {
        }
        [Conditional("DEBUG")]
        public static void WriteLine(bool debug)
        {
        }

        /// <summary>
        /// Treats null and an empty list as equal, so null against null or against an empty list is
        /// true and null against a non-empty list is false. Otherwise the lists match when their
        /// counts are equal and each pair of elements at the same index passes Equals; a null
        /// element on the left throws.
        /// </summary>
        public static bool CompareLists<T>(List<T> left, List<T> right)
        {
            if (left == null && right == null)
            {
                return true;
            }

            if (left == null && right.Count == 0)
            {
                return true;
            }
            if (right == null && left.Count == 0)
            {
                return true;
            }

            if (left == null || right == null)
            {
                return false;
            }

            if (left.Count == right.Count)
            {
                for (int var = 0; var < left.Count; var++)
                {
                    if (!left[var].Equals(right[var]))
                    {
                        return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public static string ClassName { get { return "<class name>"; } }

        /// <summary>
        /// Looks for '=' within the two characters after find, then the opening quote within the
        /// two after '=', and returns the trimmed text up to the closing quote. For x = "abc" with
        /// find "x" and start 0, '=' is at 2 and the quote at 4, giving "abc"; any missing piece
        /// gives "". Both short searches need their two characters to lie inside the string.
        /// </summary>
        public static string Version(string entireContents, string find, int start)
        {
            int equals = entireContents.IndexOf('=', start + find.Length, 2);
            if (equals > -1)
            {
                int firstQuote = entireContents.IndexOf('"', equals + 1, 2);

                if (firstQuote > -1)
                {
                    int secondQuote = entireContents.IndexOf('"', firstQuote + 1);
                    if (secondQuote > -1)
                    {
                        return entireContents.Substring(firstQuote + 1, secondQuote - firstQuote - 1).Trim();
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// True only for a 15-character string laid out as follows: three digits, each strictly
        /// greater than the next, then two digits forming a prime, then two word characters. Next
        /// come two more digits forming a prime, a character that CheckNumber reads as even, three
        /// word characters, and two characters read as increasing. Finally, the number made of the
        /// first and last characters must be prime. Each check runs only when the earlier ones
        /// pass, so a string of any other length gives false; "43" passes the first prime slot, and
        /// "45" does not.
        /// </summary>
        public static bool IsDangerousCommand(string answer)
        {
            if ((answer.Length == NumberCount
                && Char.IsDigit(answer[0]) && Char.IsDigit(answer[1]) && Char.IsDigit(answer[2])))
            {
                if (NumberParser.CheckNumber(answer[0].ToString()) > NumberParser.CheckNumber(answer[1].ToString()))
                {
                    if (NumberParser.CheckNumber(answer[1].ToString()) > NumberParser.CheckNumber(answer[2].ToString()))
                    {
                        if (Char.IsDigit(answer[3]) && Char.IsDigit(answer[4]) && IsPrime(NumberParser.CheckNumber(answer.Substring(3, 2)))
                            && WordHelper.IsWordCharacter(answer[5]) && WordHelper.IsWordCharacter(answer[6])
                            && Char.IsDigit(answer[7]) && Char.IsDigit(answer[8]) && IsPrime(NumberParser.CheckNumber(answer.Substring(7, 2))))
                        {
                            if (NumberParser.CheckNumber(answer[9].ToString()) % 2 == 0 && WordHelper.IsWordCharacter(answer[10]) && WordHelper.IsWordCharacter(answer[11]) && WordHelper.IsWordCharacter(answer[12]))
                            {
                                if (NumberParser.CheckNumber(answer[13].ToString()) < NumberParser.CheckNumber(answer[14].ToString()))
                                {
                                    if (IsPrime(NumberParser.CheckNumber(answer[0] + "" + answer[14])))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
