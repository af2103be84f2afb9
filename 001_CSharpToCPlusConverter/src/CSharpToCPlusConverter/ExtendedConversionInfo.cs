/*
 * Describes how one C# type maps to C++: its C++ name, header, namespace, alias and three flags,
 * all fixed at construction. Only IsUsed can change afterwards, and only to true, through
 * MarkUsed.
 */
using System.Collections.Generic;

namespace CSharpToCPlusConverter
{
    class TypeConversion
    {
        public string Key { get; private set; }
        public string CPPName { get; private set; }
        public string Header { get; private set; }
        public string Namespace { get; private set; }
        public string Alias { get; private set; }
        public bool IsValueType { get; private set; }
        public bool IsTemplate { get; private set; }
        public bool IsPointer { get; private set; }
        public bool IsUsed { get; private set; }

        public TypeConversion(string key, string cppName, string header, string @namespace, string alias, bool isValueType, bool isTemplate, bool isPointer)
        {
            Key = key;
            CPPName = cppName;
            Header = header;
            Namespace = @namespace;
            Alias = alias;
            IsValueType = isValueType;
            IsTemplate = isTemplate;
            IsPointer = isPointer;
        }

        /// <summary>
        /// Returns a shallow copy, so the clone starts with the source's current IsUsed, and
        /// marking either object leaves the other unchanged.
        /// </summary>
        public TypeConversion Clone
        {
            get
            {
                return (TypeConversion)MemberwiseClone();
            }
        }

        public void MarkUsed()
        {
            IsUsed = true;
        }
    }
}
