/*
 * Strips or collects attribute blocks at the front of a code line, using angle or square brackets
 * according to global App flags. BracketMatcher finds where each block ends, so brackets nested
 * inside an attribute stay part of it. The collecting methods handle only a run of adjacent
 * blocks. They return early when App.IsCancelled is set or a bracket has no match.
 */
using System.Collections.Generic;

    internal static class AttributeHelper {
        /// <summary>
        /// Removes one block. Text before the first opening bracket is kept, and text after its
        /// closing bracket is joined on with leading whitespace trimmed. Example:
        /// "&lt;Serializable&gt; Class A" becomes "Class A".
        /// </summary>
        public static void RemoveAttributes(ref string line) {
            if (App.UsesAngleBracketAttributes) {
                int startAngle = line.IndexOf('<');
                int endAngle = BracketMatcher.FindClosingAngleBracket(line, startAngle);
                line = line.Substring(0, startAngle) + line.Substring(endAngle + 1).TrimStart();
            } else {
                int startSquare = line.IndexOf('[');
                int endSquare = BracketMatcher.FindClosingSquareBracket(line, startSquare);
                line = line.Substring(0, startSquare) + line.Substring(endSquare + 1).TrimStart();
            }
        }

        /// <summary>
        /// The list is created before any early return. On cancellation or an unmatched bracket,
        /// the caller still gets the blocks gathered so far, and line has already lost them.
        /// </summary>
        public static void RemoveAttributes(ref string line, out List<string> attributes) {
            if (App.UsesAngleBracketAttributes) {
                attributes = new List<string>();

                int startAngle;
                while ((startAngle = line.IndexOf('<')) > -1) {
                    if (App.IsCancelled)
                        return;

                    int endAngle = BracketMatcher.FindMatchingBracket(line, startAngle);
                    if (endAngle == -1) {
                            return;
                    }

                    attributes.Add(line.Substring(startAngle, 1 + endAngle - startAngle));
                    line = line.Substring(0, startAngle) + line.Substring(endAngle + 1).TrimStart();

                    // The loop continues only while the shortened line starts with another opening
                    // bracket. Example: "<A><B> Sub F" yields "<A>" and "<B>" and leaves "Sub F".
                    if (StringUtils.CharAt(line, 0) != '<')
                        break;
                }
            } else {
                attributes = new List<string>();

                int startSquare;
                while ((startSquare = line.IndexOf('[')) > -1) {
                    if (App.IsCancelled)
                        return;
                    int endSquare = BracketMatcher.FindMatchingBracket(line, startSquare);
                    if (endSquare == -1) {
                            return;
                    }

                    attributes.Add(line.Substring(startSquare, 1 + endSquare - startSquare));
                    line = line.Substring(0, startSquare) + line.Substring(endSquare + 1).TrimStart();

                    if (StringUtils.CharAt(line, 0) != '[')
                        break;
                }
            }
        }

        /// <summary>
        /// Lists blocks without changing line. It returns null, not an empty list, on cancellation
        /// or an unmatched bracket. Here the bracket kind is chosen by App.UsesVbDirectives.
        /// </summary>
        public static System.Collections.Generic.List<string> GetAttributes(string line) {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            if (App.UsesVbDirectives) {
                int startAngle = -1;
                int endAngle;
                while ((startAngle = line.IndexOf('<', startAngle + 1)) > -1) {
                    if (App.IsCancelled)
                        return null;

                    endAngle = BracketMatcher.FindMatchingBracket(line, startAngle);
                    if (endAngle == -1) {
                            return null;
                    }

                    list.Add(line.Substring(startAngle, 1 + endAngle - startAngle));

                    // Collection continues only when another opening bracket directly follows the
                    // closing one, so a space between blocks ends it. The length test runs first
                    // so CharAt is never asked past the end.
                    if (endAngle + 1 == line.Length || StringUtils.CharAt(line, endAngle + 1) != '<')
                        break;
                    startAngle = endAngle;
                }
            } else {
                int startSquare = -1;
                int endSquare;
                while ((startSquare = line.IndexOf('[', startSquare + 1)) > -1) {
                    if (App.IsCancelled)
                        return null;

                    endSquare = BracketMatcher.FindMatchingBracket(line, startSquare);
                    if (endSquare == -1) {
                            return null;
                    }

                    list.Add(line.Substring(startSquare, 1 + endSquare - startSquare));

                    if (endSquare + 1 == line.Length || StringUtils.CharAt(line, endSquare + 1) != '[')
                        break;
                    startSquare = endSquare;
                }
            }

            return list;
        }
    }
