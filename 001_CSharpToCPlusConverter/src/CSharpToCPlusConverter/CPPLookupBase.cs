using System.Collections.Generic;

namespace CSharpToCPlusConverter
{
    /// <summary>
    /// Common base of the C++ library lookup records (LibraryLookup, ClassEntry).
    /// </summary>
    class CPPLookupBase
    {
    }

    /// <summary>
    /// Details of one argument type of a C++ library entry.
    /// </summary>
    class CPPTypeDetails
    {
    }

    static class MethodKeys
    {
        /// <summary>
        /// The key separates methods by name, parameter count, parameter types and return type:
        /// ("get", 2, {"int", "int"}, "int") gives "get2int,intint".
        /// </summary>
        public static string GetKey(string methodName, int parameterCount, List<string> parameterTypes, string returnType)
        {
            return methodName + parameterCount.ToString() + string.Join(",", parameterTypes) + returnType;
        }
    }
}
