using System.Collections.Generic;

namespace CPlusToJavaConverter
{
    /// <summary>
    /// Records, for each dotted prefix of a qualified name, the names that follow it.
    /// </summary>
    internal static class QualifiedNames
    {
        /// <summary>
        /// The dictionary is static and must be cleared between conversions.
        /// </summary>
        public static void Clear()
        {
            membersByPrefix.Clear();
        }

        /// <summary>
        /// Gets the names recorded after the given prefix, or null if there are none.
        /// </summary>
        /// <param name="prefix"> The dotted prefix. </param>
        public static List<string> GetMembers(string prefix)
        {
            // Returns the stored list itself, so any change made by a caller changes the record.
            if (membersByPrefix.ContainsKey(prefix))
                return membersByPrefix[prefix];
            return null;
        }

        /// <summary>
        /// Records each dotted prefix of the qualified name with the remainder that follows it.
        /// </summary>
        /// <param name="qualifiedName"> The qualified name to record. </param>
        public static void Add(string qualifiedName)
        {
            if (qualifiedName.Length > 0)
            {
                int dot = -1;
                // For example, "a.b.c" records "a" with "b.c" and "a.b" with "c". A name without
                // dots records nothing.
                while ((dot = qualifiedName.IndexOf('.', dot + 1)) > -1)
                {
                    string prefix = qualifiedName.Substring(0, dot);
                    if (!membersByPrefix.ContainsKey(prefix))
                        membersByPrefix.Add(prefix, new List<string>());

                    string remainder = qualifiedName.Substring(dot + 1);
                    if (!membersByPrefix[prefix].Contains(remainder))
                        membersByPrefix[prefix].Add(remainder);
                }
            }
        }

        private static readonly Dictionary<string, List<string>> membersByPrefix = new Dictionary<string, List<string>>();
    }
}
