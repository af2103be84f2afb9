using System.Collections.Generic;

/// <summary>
/// What TypeSearch reads of the class being converted: the keys its databases are filed under
/// (QualifiedClassName, "Outer::Inner"), the keys of the outer classes and the base class.
/// </summary>
internal partial class ClassStack
{
    /// <summary>
    /// The keys of the classes the current class is nested in, nearest first: "A::B", then "A"
    /// for "A::B::C".
    /// </summary>
    public List<string> OuterClassKeys
    {
        get
        {
            var keys = new List<string>();
            string key = QualifiedClassName;
            int separator;
            while ((separator = key.LastIndexOf("::")) > -1)
            {
                key = key.Substring(0, separator);
                keys.Add(key);
            }
            return keys;
        }
    }

    /// <summary>
    /// The first base type of the current class without its access keyword ("Base" for
    /// "public Base&lt;T&gt;"), or "".
    /// </summary>
    public string BaseClassName
    {
        get
        {
            List<string> baseTypes = CurrentBaseTypes;
            if (baseTypes == null || baseTypes.Count == 0)
                return "";
            string baseType = baseTypes[0].Trim();
            foreach (string access in new[] { Keywords.Public, Keywords.Protected, Keywords.Private })
            {
                if (CodeText.StartsWithAt(baseType, 0, access, false, true, true))
                    baseType = baseType.Substring(access.Length).Trim();
            }
            return baseType;
        }
    }

    public string BaseClassKey
    {
        get { return JavaToCSharpConverter.TypeKeys.GetKey(BaseClassName); }
    }

    public int CurrentTypeParameterCount
    {
        get { return Classes.Count > 0 ? Classes.Peek().TypeParameters.Count : 0; }
    }
}
