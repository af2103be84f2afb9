using System;

/// <summary>
/// The C++ identifiers of Java names. A Java name that is a C++ keyword is renamed with the tag
/// of Options.KeywordRenaming (as a suffix or a prefix); "" or false means the name stays.
/// </summary>
internal static class TypeNames
{
    public static bool TryCleanIdentifier(string name, out string cleaned)
    {
        if (Array.IndexOf(App.TargetKeywords, name.TrimStart('@')) > -1)
        {
            cleaned = Options.KeywordRenaming.RenameKeyword(name);
            return true;
        }
        cleaned = name;
        return false;
    }

    public static void CleanIdentifierCalled(string name, out string cleaned)
    {
        TryCleanIdentifier(name, out cleaned);
    }

    public static string GetLocalVariableIdentifier(string name, bool isConstant)
    {
        string cleaned;
        return TryCleanIdentifier(name, out cleaned) ? cleaned : "";
    }

    public static string GetFieldIdentifier(string name, bool isConstant, bool isStatic)
    {
        string cleaned;
        return TryCleanIdentifier(name, out cleaned) ? cleaned : "";
    }

    public static string GetMethodIdentifier(string name)
    {
        string cleaned;
        return TryCleanIdentifier(name, out cleaned) ? cleaned : "";
    }
}
