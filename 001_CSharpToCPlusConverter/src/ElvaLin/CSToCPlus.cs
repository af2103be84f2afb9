/*
 * Answers keyword questions about a C# source line and rewrites call syntax by passing the work to
 * two lists of SourceWord objects, SchemaKeywords.Removables and SchemaKeywordsCode.Removables,
 * through the single shared instance CSToCPlus.Specification. Several lookups try SchemaKeywords
 * first, stop at the first SourceWord that answers, and fall back to SchemaKeywordsCode. Methods
 * whose names end in Code or Data use only SchemaKeywordsCode, while the Word, NotData and
 * unsuffixed WithRemovable variants use only SchemaKeywords. The voting methods instead add up a
 * count from every SourceWord and compare the totals. The rewriting methods walk the sentence, let
 * a SourceWord edit it through ref, and stop early when App.UserClosingApp is set.
 */
using ElvaLin;
using System;
using System.Collections.Generic;
using Tokens = CSharpToCPlusConverter;

namespace ElvaLin
{
    /// <summary>
    /// Derives from Conversion and declares no fields of its own besides Specification; the
    /// matching data lives in the two SourceWord lists and the class name comes from ClassScope.
    /// </summary>
    sealed class CSToCPlus : Conversion
    {
        /// <summary>
        /// The private constructor leaves Specification as the only instance, so callers reach
        /// these methods through CSToCPlus.Specification.
        /// </summary>
        private CSToCPlus() { }
        public readonly static CSToCPlus Specification = new CSToCPlus();

        /// <summary>
        /// Returns true at the first SourceWord whose CheckForContent matches at startPosition, and
        /// found is set by that call. Every CheckForContent call overwrites found, so a false
        /// result leaves found holding whatever the last SourceWord assigned; it stays "" only when
        /// both lists are empty.
        /// </summary>
        public bool CheckForTheseKeywords(string line, int startPosition, out string found)
        {
            found = "";
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                if (w.CheckForContent(line, startPosition, out found))
                {
                    return true;
                }
            }
            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                if (w.CheckForContent(line, startPosition, out found))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes a vote over the SchemaKeywordsCode list, where each SourceWord adds to an always
        /// total and a never total. Returns true only when the never total is strictly larger. For
        /// example, 2 always and 3 never give true, while 3 and 3 give false, as does 0 to 0 for an
        /// empty list.
        /// </summary>
        public bool CheckForDataTypeOrForceAlwaysTranslationCode(string line)
        {
            int countTrue = 0;
            int countFalse = 0;
            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                countTrue += w.ForceTranslationAlways(line);
                countFalse += w.ForceTranslationNever(line);
            }
            return countFalse > countTrue;
        }
        /// <summary>
        /// Same vote as CheckForDataTypeOrForceAlwaysTranslationCode, taken over the SchemaKeywords
        /// list instead.
        /// </summary>
        public bool CheckForDataTypeOrForceAlwaysTranslationWord(string line)
        {
            int countTrue = 0;
            int countFalse = 0;
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                countTrue += w.ForceTranslationAlways(line);
                countFalse += w.ForceTranslationNever(line);
            }
            return countFalse > countTrue;
        }
        /// <summary>
        /// Returns true when the NeedsConversion total from SchemaKeywordsCode strictly exceeds the
        /// NeedsNoConversion total; a tie returns false.
        /// </summary>
        public bool NeedsConversionCode(string line)
        {
            int countTrue = 0;
            int countFalse = 0;
            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                countTrue += w.NeedsConversion(line);
                countFalse += w.NeedsNoConversion(line);
            }
            return countTrue > countFalse;
        }
        /// <summary>
        /// Same count as NeedsConversionCode, taken over the SchemaKeywords list.
        /// </summary>
        public bool NeedsConversionWord(string line)
        {
            int countTrue = 0;
            int countFalse = 0;
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                countTrue += w.NeedsConversion(line);
                countFalse += w.NeedsNoConversion(line);
            }
            return countTrue > countFalse;
        }
        /// <summary>
        /// Uses the same two totals as NeedsConversionCode but asks the opposite strict question.
        /// On a tie both NeedsConversionCode and SkipsConversionCode return false; with 1 needs and
        /// 4 no-needs, this one returns true.
        /// </summary>
        public bool SkipsConversionCode(string line)
        {
            int countTrue = 0;
            int countFalse = 0;
            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                countTrue += w.NeedsConversion(line);
                countFalse += w.NeedsNoConversion(line);
            }
            return countFalse > countTrue;
        }
        /// <summary>
        /// Mirror of SkipsConversionCode over the SchemaKeywords list; a tie likewise gives false
        /// here and in NeedsConversionWord.
        /// </summary>
        public bool SkipsConversionWord(string line)
        {
            int countTrue = 0;
            int countFalse = 0;
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                countTrue += w.NeedsConversion(line);
                countFalse += w.NeedsNoConversion(line);
            }
            return countFalse > countTrue;
        }

        /// <summary>
        /// Compares every ordered pair of distinct variable records, so each pair is visited once
        /// from each side. Records in the same method with the same _originIndexEnd that pass the
        /// range test have their statement lists compared position by position. Wherever the line
        /// or replacement line numbers differ, both records are reset, and if the token text also
        /// differs each record's token goes into the other's warning list.
        /// </summary>
        public void ResolveInitializationIndexes(List<Tokens.Variable> InitializationStatements)
        {
            for (int i = 0; i < InitializationStatements.Count; i++)
            {
                Tokens.Variable thisOne = InitializationStatements[i];
                var z = thisOne._count;
                // Records with a _count of zero or less never start a comparison, though they can
                // still be the other side of one.
                if (z > 0)
                {
                    for (int y = 0; y < InitializationStatements.Count; y++)
                    {
                        if (y != i)
                        {
                            Tokens.Variable other = InitializationStatements[y];
                            // All four conditions must hold: other._count against thisOne._index,
                            // other._index against thisOne._count, equal _originIndexEnd and equal
                            // _methodName.
                            if (
                                other._count >= thisOne._index && other._index <= thisOne._count
                                && other._originIndexEnd == thisOne._originIndexEnd
                                 && thisOne._methodName == other._methodName)
                            {
                                // Reads thisOne._StatementList up to index _count - 1, so that
                                // list must hold at least _count entries; the break below stops
                                // once other's list runs out.
                                for (int x = 0; x < thisOne._count; x++)
                                {
                                    if (x == other._StatementList.Count) break;
                                    // The walk does not stop at the first difference, so every
                                    // differing position repeats the reset and may add more
                                    // warnings.
                                    if (thisOne._StatementList[x]._LineNumber != other._StatementList[x]._LineNumber
                                        || thisOne._StatementList[x]._ReplacementLineNumber != other._StatementList[x]._ReplacementLineNumber)
                                    {
                                        thisOne.ResetReplaceable();
                                        other.ResetReplaceable();

                                        // Differing line numbers with equal token text reset both
                                        // records but add no warning.
                                        if (thisOne._StatementList[x]._TokenString != other._StatementList[x]._TokenString)
                                        {
                                            thisOne._StatementList[x]._WarningCommentList.Add(other._StatementList[x]._TokenString);
                                            other._StatementList[x]._WarningCommentList.Add(thisOne._StatementList[x]._TokenString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pairwise check as the variable overload, applied to comment records. Pairs match on
        /// _originLineEnd and _ownerName instead, and another record with a null _StatementList is
        /// passed over. thisOne's list must be non-null whenever its _count is above zero.
        /// </summary>
        public void ResolveInitializationIndexes(List<Tokens.Comment> InitializationStatements)
        {
            for (int i = 0; i < InitializationStatements.Count; i++)
            {
                Tokens.Comment thisOne = InitializationStatements[i];
                var z = thisOne._count;
                if (z > 0)
                {
                    for (int y = 0; y < InitializationStatements.Count; y++)
                    {
                        if (y != i)
                        {
                            Tokens.Comment other = InitializationStatements[y];
                            if (other._StatementList != null &&
                                other._count >= thisOne._index && other._index <= thisOne._count
                                && other._originLineEnd == thisOne._originLineEnd
                                 && thisOne._ownerName == other._ownerName)
                            {
                                for (int x = 0; x < thisOne._count; x++)
                                {
                                    if (x == other._StatementList.Count) break;
                                    if (thisOne._StatementList[x]._LineNumber != other._StatementList[x]._LineNumber
                                        || thisOne._StatementList[x]._ReplacementLineNumber != other._StatementList[x]._ReplacementLineNumber)
                                    {
                                        thisOne.ResetReplaceable();
                                        other.ResetReplaceable();

                                        if (thisOne._StatementList[x]._TokenString != other._StatementList[x]._TokenString)
                                        {
                                            thisOne._StatementList[x]._WarningCommentList.Add(other._StatementList[x]._TokenString);
                                            other._StatementList[x]._WarningCommentList.Add(thisOne._StatementList[x]._TokenString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first non-null WordMatch, searching SchemaKeywords before
        /// SchemaKeywordsCode, so a SchemaKeywords match wins when both could match at Position.
        /// Null means neither list matched.
        /// </summary>
        public Tokens.WordMatch CheckMatchingWordString(string sentence, int Position)
        {
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                Tokens.WordMatch result = w.CheckMatchingWordString(sentence, Position);
                if (result != null)
                {
                    return result;
                }
            }

            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                Tokens.WordMatch result = w.CheckMatchingWordString(sentence, Position);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }
        /// <summary>
        /// Form of CheckMatchingWordString that searches only SchemaKeywordsCode; null when nothing
        /// there matches.
        /// </summary>
        public Tokens.WordMatch CheckMatchingWordStringData(string sentence, int Position)
        {
            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                Tokens.WordMatch result = w.CheckMatchingWordString(sentence, Position);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }
        /// <summary>
        /// Form that searches only SchemaKeywords; null when nothing there matches.
        /// </summary>
        public Tokens.WordMatch CheckMatchingWordStringNotData(string sentence, int Position)
        {
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                Tokens.WordMatch result = w.CheckMatchingWordString(sentence, Position);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Overload without the out parameter, using the same order of SchemaKeywords before
        /// SchemaKeywordsCode and returning true at the first CheckForContent hit.
        /// </summary>
        public bool CheckForTheseKeywords(string sentence, int Position)
        {
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                if (w.CheckForContent(sentence, Position))
                {
                    return true;
                }
            }

            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                if (w.CheckForContent(sentence, Position))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True as soon as any SourceWord in SchemaKeywordsCode reports that name needs a pointer;
        /// an empty list gives false.
        /// </summary>
        public bool ParseTokensDataNeedsPointer(string name)
        {
            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                if (w.NeedsPointer(name))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same question put to the SchemaKeywords list.
        /// </summary>
        public bool ParseTokensNotDataNeedsPointer(string name)
        {
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                if (w.NeedsPointer(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches only SchemaKeywords and returns the first match, with found taken from that
        /// SourceWord. With no match, found is reset to "" whatever the earlier calls assigned.
        /// </summary>
        public bool CheckMatchingWordStringWithRemovable(string sentence, string word, int offset, out string found, bool useStoppers)
        {
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                if (w.CheckMatchingWordStringWithRemoves(sentence, word, offset, out found, useStoppers))
                {
                    return true;
                }
            }

            found = ""; // out parameters need to be set before exiting
            return false;
        }

        /// <summary>
        /// Form of the same search over SchemaKeywordsCode only, also resetting found to "" when
        /// nothing matches.
        /// </summary>
        public bool CheckMatchingWordStringWithRemovableData(string sentence, string word, int offset, out string found, bool useStoppers)
        {
            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                if (w.CheckMatchingWordStringWithRemoves(sentence, word, offset, out found, useStoppers))
                {
                    return true;
                }
            }

            found = ""; // out parameters need to be set before exiting
            return false;
        }

        /// <summary>
        /// Setter form of the search over SchemaKeywords. It passes the next word, its offset, the
        /// word list and sentenceHold to each SourceWord and returns the first success, with found
        /// and wordFound from that call. With no success both come back as "".
        /// </summary>
        public bool CheckMatchingWordStringWithRemovable(string sentence, string word, int offset, string nextWord, int nextWordoffset, List<string> words, string sentenceHold, out string found, out string wordFound, bool useStoppers)
        {
            foreach (SourceWord w in SchemaKeywords.Removables)
            {
                if (w.CheckMatchingWordStringWithRemovesSetter(sentence, word, offset, nextWord, nextWordoffset, words, sentenceHold, out found, out wordFound, useStoppers))
                {
                    return true;
                }
            }

            found = ""; // out parameters need to be set before exiting
            wordFound = ""; // out parameters need to be set before exiting
            return false;
        }

        /// <summary>
        /// Same setter search, run over SchemaKeywordsCode.
        /// </summary>
        public bool CheckMatchingWordStringWithRemovableData(string sentence, string word, int offset, string nextWord, int nextWordoffset, List<string> words, string sentenceHold, out string found, out string wordFound, bool useStoppers)
        {
            foreach (SourceWord w in SchemaKeywordsCode.Removables)
            {
                if (w.CheckMatchingWordStringWithRemovesSetter(sentence, word, offset, nextWord, nextWordoffset, words, sentenceHold, out found, out wordFound, useStoppers))
                {
                    return true;
                }
            }

            found = ""; // out parameters need to be set before exiting
            wordFound = ""; // out parameters need to be set before exiting
            return false;
        }

        /// <summary>
        /// For each '.' in sentence, takes the name that starts right after it. The call goes to
        /// the SourceWord lists, SchemaKeywords first, only if a '(' follows the name directly and
        /// the argument list is not an empty "()". In "obj.Add(1)" the dot is at 3, so a
        /// three-letter name gives wordStart 4 and wordEnd 7, where '(' sits; the next character is
        /// '1', so the call is offered, while "obj.Add()" is passed over.
        /// </summary>
        public void ChangeToParens(ref string sentence, bool AutomaticSyntaxGeneration, Tokens.FileManager.TypeOfMethod type, List<string> words, int listCount)
        {
            // With no '(' at all no call can qualify, so the scan is skipped.
            if (sentence.IndexOf('(') == -1) return;
            string className = ClassScope.Specification.CurrentClassName();
            int start = -1;
            // sentence can change inside the loop, and each search resumes from start + 1 in the
            // edited text.
            while ((start = StringHelper.IndexOf(sentence, '.', start + 1)) > -1)
            {
                // Returning here leaves sentence with whichever rewrites were already made.
                if (App.UserClosingApp) return;
                string name = WordHelper.MostImportantName(sentence, start + 1);

                if (name.Length > 0)
                {
                    int wordStart = start + 1;
                    int wordEnd = wordStart + name.Length;
                    if (wordEnd != sentence.Length && StringHelper.CharAt(sentence, wordEnd) == '(')
                    {
                        // The character at wordEnd was just checked to be '(', so this search
                        // finds wordEnd itself.
                        int parens = sentence.IndexOf('(', wordEnd);
                        if (parens + 1 >= sentence.Length || StringHelper.CharAt(sentence, parens + 1) != ')')
                        {
                            bool hasPunctuation = false;

                            foreach (SourceWord w in SchemaKeywords.Removables)
                            {
                                if (w.ChangeToParens(ref sentence, AutomaticSyntaxGeneration, className, name, wordStart, type, words, listCount))
                                {
                                    // After a rewrite start is raised by one, so the next '.'
                                    // search begins two characters past the handled dot.
                                    start++;
                                    hasPunctuation = true;
                                    break;
                                }
                            }
                            // SchemaKeywordsCode is tried only when no SchemaKeywords entry
                            // rewrote the call.
                            if (!hasPunctuation)
                            {
                                foreach (SourceWord w in SchemaKeywordsCode.Removables)
                                {
                                    if (w.ChangeToParens(ref sentence, AutomaticSyntaxGeneration, className, name, wordStart, type, words, listCount))
                                    {
                                        start++;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds each '(' whose name is preceded by "new", as StringHelper.Match reports just
        /// before the name's start, and looks up the data type for that name. Non-empty argument
        /// lists are offered to SchemaKeywords and then SchemaKeywordsCode until one SourceWord
        /// reports a change. The scan moves forward from start + 1 in the possibly edited sentence.
        /// </summary>
        public void LastChangeToParens(ref string sentence, List<string> words, int offsetForToStringRemoval, Tokens.FileManager.TypeOfMethod type)
        {
            int start = -1;

            while ((start = StringHelper.IndexOf(sentence, '(', start + 1)) > -1)
            {
                if (App.UserClosingApp) return;

                // The name is read backwards from the character before '('; an empty result means
                // this '(' is skipped.
                string name = WordHelper.CharacterBeforeParensCheck(sentence, start - 1);

                if (name.Length != 0)
                {
                    // MainForm.ReverseWordCheck gives the index where the name starts, and the
                    // "new" check below looks just before it.
                    int wordStart = MainForm.ReverseWordCheck(sentence, name, start);

                    if (StringHelper.Match(sentence, wordStart - 1, "new", true, false, true))
                    {                       
                        string dataType = DataTypes.FindDataTypeForVariableParentheses(name);

                        // As in ChangeToParens, an empty "()" is left unchanged.
                        if (start + 1 >= sentence.Length || StringHelper.CharAt(sentence, start + 1) != ')')
                        {
                            bool changed = false;
                            foreach (SourceWord w in SchemaKeywords.Removables)
                            {
                                if (w.LastChangeToParens(ref sentence, words, offsetForToStringRemoval, type, dataType, name, start))
                                {
                                    changed = true;
                                    break;
                                }
                            }
                            if (!changed)
                            {
                                foreach (SourceWord w in SchemaKeywordsCode.Removables)
                                {
                                    if (w.LastChangeToParens(ref sentence, words, offsetForToStringRemoval, type, dataType, name, start))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the '.' characters from right to left and lets the SourceWord lists rewrite the
        /// member access after each one. For every SourceWord three rewrites are tried in order,
        /// ChangeArrowToDot, ChangeArrowToDotWithType and ChangeArrowToDotAlt, and the first to
        /// succeed ends the search for that dot. pastCoordinates and my_wordStart go by ref, so a
        /// SourceWord can report where its edit left off.
        /// </summary>
        public void ChangeArrowToDot(ref string sentence, bool AutomaticSyntaxGeneration, List<string> words, int listCount, ref int pastCoordinates, Tokens.FileManager.TypeOfMethod type)
        {
            string className = ClassScope.Specification.CurrentClassName();
            // Starting at Length makes the first LastIndexOf begin at the last character.
            int start = sentence.Length;

            while ((start = StringHelper.LastIndexOf(sentence, '.', start - 1)) > -1)
            {
                if (App.UserClosingApp) return;

                string my_name = WordHelper.MostImportantName(sentence, start + 1);

                if (my_name.Length > 0)
                {
                    int my_wordStart = start + 1;

                    bool hasPunctuation = false;
                    foreach (SourceWord w in SchemaKeywords.Removables)
                    {
                        if (w.ChangeArrowToDot(ref sentence, AutomaticSyntaxGeneration, className, type.MethodKind, words, listCount, ref pastCoordinates, my_name, ref my_wordStart))
                        {
                            // If my_wordStart is still right of the dot, start keeps the dot's
                            // index and the search goes on leftward. For a dot at 10 with
                            // my_wordStart left at 11, start stays 10 and the next search begins
                            // at 9. If the rewrite moved my_wordStart to or before the dot, start
                            // resets to the new length and the whole sentence is scanned again
                            // from its end.
                            if (my_wordStart > start) { start = my_wordStart - 1; } else { start = sentence.Length; }
                            hasPunctuation = true;
                            break;
                        }
                        if (w.ChangeArrowToDotWithType(ref sentence, AutomaticSyntaxGeneration, className, my_name, ref my_wordStart, words, listCount, ref pastCoordinates, type))
                        {
                            if (my_wordStart > start) { start = my_wordStart - 1; } else { start = sentence.Length; }
                            hasPunctuation = true;
                            break;
                        }
                        if (w.ChangeArrowToDotAlt(ref sentence, AutomaticSyntaxGeneration, className, type.MethodKind, words, listCount, ref pastCoordinates, my_name, ref my_wordStart))
                        {
                            if (my_wordStart > start) { start = my_wordStart - 1; } else { start = sentence.Length; }
                            hasPunctuation = true;
                            break;
                        }
                    }

                    // SchemaKeywordsCode is used only when no SchemaKeywords entry handled this
                    // dot.
                    if (!hasPunctuation)
                    {
                        foreach (SourceWord w in SchemaKeywordsCode.Removables)
                        {
                            if (w.ChangeArrowToDot(ref sentence, AutomaticSyntaxGeneration, className, type.MethodKind, words, listCount, ref pastCoordinates, my_name, ref my_wordStart))
                            {
                                if (my_wordStart > start) { start = my_wordStart - 1; } else { start = sentence.Length; }
                                hasPunctuation = true;
                                break;
                            }
                            if (w.ChangeArrowToDotWithType(ref sentence, AutomaticSyntaxGeneration, className, my_name, ref my_wordStart, words, listCount, ref pastCoordinates, type))
                            {
                                if (my_wordStart > start) { start = my_wordStart - 1; } else { start = sentence.Length; }
                                hasPunctuation = true;
                                break;
                            }
                            if (w.ChangeArrowToDotAlt(ref sentence, AutomaticSyntaxGeneration, className, type.MethodKind, words, listCount, ref pastCoordinates, my_name, ref my_wordStart))
                            {
                                if (my_wordStart > start) { start = my_wordStart - 1; } else { start = sentence.Length; }
                                hasPunctuation = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
