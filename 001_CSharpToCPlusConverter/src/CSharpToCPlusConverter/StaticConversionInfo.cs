/*
 * Plain holder classes for lookup data: library entries, plus classes with their members, base
 * types and methods. ClassEntry is the only one with mutators, and both of them skip input that is
 * already present, so registering the same base type or method key again changes nothing.
 */
using System;
using System.Collections.Generic;

namespace CSharpToCPlusConverter
{
    class LibraryLookup : CPPLookupBase
    {
        public string Name { get; private set; }
        public int Kind { get; private set; }
        public bool IsNamespace { get; private set; }
        public string CandidateHeaders { get; private set; }
        public int ParameterCount { get; private set; }
        public int TemplateParameterCount { get; private set; }
        /// <summary>
        /// ArgumentDetails keeps the caller's list reference, as ClassEntry.Members does, so later
        /// changes to that list show through here.
        /// </summary>
        public List<CPPTypeDetails> ArgumentDetails { get; private set; }

        public LibraryLookup(
            string name,
            int kind,
            bool isNamespace,
            string candidateHeaders,
            int parameterCount,
            int templateParameterCount,
            List<CPPTypeDetails> argumentDetails)
        {
            this.Name = name;
            this.Kind = kind;
            this.IsNamespace = isNamespace;
            this.CandidateHeaders = candidateHeaders;
            this.ParameterCount = parameterCount;
            this.TemplateParameterCount = templateParameterCount;
            this.ArgumentDetails = argumentDetails;
        }
    }

    class MethodEntry
    {
        public string MethodName { get; private set; }
        public int ParameterCount { get; private set; }

        public MethodEntry(string methodName, int parameterCount)
        {
            this.MethodName = methodName;
            this.ParameterCount = parameterCount;
        }
    }

    class MemberEntry
    {
        public string MemberName { get; private set; }
        public string MemberType { get; private set; }
        public int Kind { get; private set; }

        public MemberEntry(string memberName, string memberType, int kind)
        {
            this.MemberName = memberName;
            this.MemberType = memberType;
            this.Kind = kind;
        }
    }

    class ClassEntry : CPPLookupBase
    {
        public int Kind { get; private set; }
        public string Name { get; private set; }
        public List<MemberEntry> Members { get; private set; }
        /// <summary>
        /// BaseTypes and Methods are created by initializers, so they are non-null before the
        /// constructor body runs. Members is whatever list the caller passes, which may be null.
        /// </summary>
        public HashSet<string> BaseTypes { get; private set; } = new HashSet<string>();
        public Dictionary<string, MethodEntry> Methods { get; private set; } = new Dictionary<string, MethodEntry>();

        public ClassEntry(string name, List<MemberEntry> members, int kind)
        {
            this.Name = name;
            this.Members = members;
            this.Kind = kind;
        }

        public void AddBaseType(string baseType)
        {
            if (!BaseTypes.Contains(baseType))
            {
                BaseTypes.Add(baseType);
            }
        }

        /// <summary>
        /// The key comes from MethodKeys.GetKey over the name, parameter count, parameter types and
        /// return type, but the stored MethodEntry keeps only the name and count. When the key
        /// already exists, the first entry stays and this call does nothing.
        /// </summary>
        public void AddMethod(string methodName, int parameterCount, List<string> parameterTypes, string returnType)
        {
            string key = MethodKeys.GetKey(methodName, parameterCount, parameterTypes, returnType);
            if (!Methods.ContainsKey(key))
            {
                Methods.Add(key, new MethodEntry(methodName, parameterCount));
            }
        }
    }
}
