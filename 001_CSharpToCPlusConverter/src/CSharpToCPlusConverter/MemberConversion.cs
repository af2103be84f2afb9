using System.Collections.Generic;

namespace CSharpToCPlusConverter
{
    /// <summary>
    /// Describes how one C# member maps to C++, along with the library lookup found for it and the
    /// headers it needs.
    /// </summary>
    class MemberConversion
    {
        public string Key { get; private set; }
        public string Replacement { get; private set; }
        public bool IsStatic { get; private set; }
        public LibraryLookup MethodLookup { get; private set; }
        public LibraryLookup PropertyLookup { get; private set; }
        public string LookupName { get; private set; }
        public string ArgumentList { get; private set; }
        public bool IsProperty { get; private set; }
        public bool IsIndexer { get; private set; }
        public ConversionTypeInfo TypeInfo { get; private set; }
        public List<string> RequiredIncludes { get; private set; } = new List<string>();

        public MemberConversion(string key, string replacement, bool isStatic, string lookupName, string argumentList, bool isProperty, bool isIndexer)
        {
            Key = key;
            Replacement = replacement;
            IsStatic = isStatic;
            LookupName = lookupName;
            ArgumentList = argumentList;
            IsProperty = isProperty;
            IsIndexer = isIndexer;

            // The argument count derived from argumentList selects which overload is matched in
            // the library tables.
            int argumentCount = StringUtils.CountArguments(argumentList);

            // Methods are searched before properties; once a method is found, PropertyLookup stays
            // null.
            MethodLookup = CPPLibraryMethods.Instance.FindMethod(lookupName, argumentCount);
            if (MethodLookup != null)
            {
                // HasParameters is set only when the matched entry takes more than zero
                // parameters.
                TypeInfo = new ConversionTypeInfo(MethodLookup.IsNamespace, false, false, MethodLookup.ParameterCount > 0, MethodLookup.ParameterCount, MethodLookup.TemplateParameterCount, false, IsStatic);
                return;
            }

            PropertyLookup = CPPLibraryProperties.Instance.FindProperty(lookupName, argumentCount);
            // When neither lookup matches, TypeInfo stays null, so callers must handle a missing
            // value.
            if (PropertyLookup != null)
            {
                TypeInfo = new ConversionTypeInfo(PropertyLookup.IsNamespace, false, false, PropertyLookup.ParameterCount > 0, PropertyLookup.ParameterCount, PropertyLookup.TemplateParameterCount, false, IsStatic);
            }
        }

        /// <summary>
        /// A shallow copy, but with its own include list so that adding includes to the copy leaves
        /// the original unchanged; lookups and TypeInfo are still shared.
        /// </summary>
        public MemberConversion Clone
        {
            get
            {
                MemberConversion copy = (MemberConversion)MemberwiseClone();
                copy.RequiredIncludes = CollectionUtils.Clone<string>(RequiredIncludes, null);
                return copy;
            }
        }

        /// <summary>
        /// The include is added to the existing list, and an include added twice is listed twice.
        /// </summary>
        public void SetReplacement(string replacement, string include)
        {
            Replacement = replacement;
            RequiredIncludes.Add(include);
        }

        public void AddInclude(string include)
        {
            RequiredIncludes.Add(include);
        }
    }
}
