using System.Collections.Generic;

namespace JavaToCPlusConverter
{
    /// <summary>
    /// The variables declared so far in the method being converted, innermost last.
    /// </summary>
    internal class VariableScope
    {
        public static readonly VariableScope Current = new VariableScope();

        public readonly List<VariableInfo> Variables = new List<VariableInfo>();

        /// <summary>
        /// The most recently declared variable of that name, so an inner declaration hides an
        /// outer one; null when there is none.
        /// </summary>
        public VariableInfo FindVariable(string name)
        {
            for (int i = Variables.Count - 1; i >= 0; i--)
            {
                if (Variables[i].Name == name)
                {
                    return Variables[i];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A declared variable with its converted type.
    /// </summary>
    internal class VariableInfo
    {
        public string Name { get; private set; }
        public VariableTypeInfo Type { get; private set; }

        /// <summary>
        /// initializer is the declaration's "= ..." text, or "" when there is none; for an iterator
        /// it tells which collection is iterated.
        /// </summary>
        public VariableInfo(string name, string typeString, string templateArguments, string initializer)
        {
            Name = name;
            Type = new VariableTypeInfo(typeString, templateArguments, name, initializer);
        }
    }

    /// <summary>
    /// The converted type of a variable. For an iterator ("...::const_iterator", or a Java
    /// Iterator, ListIterator or Enumeration) it also gives the iterated collection and its kind.
    /// </summary>
    internal class VariableTypeInfo
    {
        public string TypeString { get; private set; }
        public string TemplateArguments { get; private set; }
        public bool IsIterator { get; private set; }
        public string IteratedCollection { get; private set; }
        public CollectionTypeKind CollectionType { get; private set; }

        public VariableTypeInfo(string typeString, string templateArguments, string variableName, string initializer)
        {
            TypeString = typeString;
            TemplateArguments = templateArguments;
            string lastPart = typeString.Substring(typeString.LastIndexOfAny(new[] { '.', ':' }) + 1);
            IsIterator = lastPart == "const_iterator" || lastPart == "iterator" || lastPart == "Iterator" || lastPart == "ListIterator" || lastPart == "Enumeration";
            string collection = "";
            CollectionType = CollectionTypeKind.OtherType;
            if (IsIterator && initializer.Length > 0)
            {
                string assignment = initializer.TrimStart().StartsWith("=") ? initializer : "= " + initializer;
                IteratorHelper.FindIteratedCollection(assignment, variableName, ref collection, 0);
                string text = StringHelper.RemoveSpaces(assignment);
                if (text.Contains(".entrySet()."))
                {
                    CollectionType = CollectionTypeKind.DictionaryType;
                }
                else if (text.Contains(".keySet()."))
                {
                    CollectionType = CollectionTypeKind.DictionaryKeyCollectionType;
                }
                else if (text.Contains(".values()."))
                {
                    CollectionType = CollectionTypeKind.DictionaryValueCollectionType;
                }
                else if (collection.Length > 0)
                {
                    CollectionType = CollectionTypeKind.GenericList;
                }
            }
            IteratedCollection = collection;
        }
    }
}
