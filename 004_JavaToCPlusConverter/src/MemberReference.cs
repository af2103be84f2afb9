using System.Collections.Generic;

/// <summary>
/// A use of a member found in converted code, with the qualifier it is used through.
/// </summary>
internal class MemberReference
{
    public string Qualifier { get; private set; }

    public string Name { get; private set; }

    public string ClassName { get; private set; }

    public bool IsMethod { get; private set; }

    public MemberReference(string qualifier, string name, string className, bool isMethod)
    {
        Qualifier = qualifier;
        Name = name;
        ClassName = className;
        IsMethod = isMethod;
    }
}

internal static class ReferenceList
{
    /// <summary>
    /// Removes the references to name through qualifier.
    /// </summary>
    public static void Remove(string name, string qualifier, List<MemberReference> references)
    {
        references.RemoveAll(r => r.Name == name && r.Qualifier == qualifier);
    }
}
