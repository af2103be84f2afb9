/*
 * Supplies this build's fixed identity as static members: product names, edition and language
 * flags with groups derived from them, and a static constructor that restores the file limit and
 * release date. Getters turn the fixed output language into keywords, names and file extensions,
 * so shared callers ask here instead of testing languages themselves. OpenHTMLHelpFile opens the
 * help page from the current directory, with an optional anchor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

static partial class App
{
    /// <summary>
    /// Read once during type initialisation; the upper-case copy is derived from it on the next
    /// line.
    /// </summary>
    static readonly string productName = Application.ProductName;
    static readonly string productNameUpperCase = productName.ToUpper();

    public static string CompanyName
    {
        get
        {
            return "LorriVik";
        }
    }

    public static string ProductName
    {
        get
        {
            return productName;
        }
    }

    public static string ProductNameUpperCase
    {
        get
        {
            return productNameUpperCase;
        }
    }

    public static string HelperClassPackageName
    {
        get
        {
            return "tangible";
        }
    }

    public const string Version = "21.12.2";

    public static bool Debugging = false;
    public static string CommentToken;
    public static string StringOption1;
    public static string StringOption2;
    public static bool BoolOption;

    public static readonly bool Edition1 = false;
    public static readonly bool Edition2 = false;
    public static readonly bool Edition3 = false;
    public static readonly bool Edition4 = false;
    public static readonly bool Edition5 = false;
    public static readonly bool Edition6 = false;
    public static readonly bool Edition7 = false;
    public static readonly bool Edition8 = false;
    public static readonly bool Edition9 = false;
    public static readonly bool Edition10 = true;
    public static readonly bool Edition11 = false;
    public static readonly bool Edition12 = false;
    public static readonly bool Edition13 = false;
    public static readonly bool Edition14 = false;
    public static readonly bool Edition15 = false;

    public static readonly bool FromVB = false;
    public static readonly bool FromCPlus = false;
    public static readonly bool FromJava = true;
    public static readonly bool FromCSharp = false;
    public static readonly bool ToVB = false;
    public static readonly bool ToCPlus = true;
    public static readonly bool ToJava = false;
    public static readonly bool ToCSharp = false;
    public static readonly bool ToPython = false;

    /// <summary>
    /// Static initialisers run in declaration order, so these groups see the final flag values.
    /// With FromJava, ToCPlus and Edition10 set, InvolvesJava, InvolvesCPlus and EditionGroup5 are
    /// true and the .NET groups are false.
    /// </summary>
    public static readonly bool FromDotNet = FromCSharp || FromVB;
    public static readonly bool EditionGroup1 = Edition5 || Edition7;
    public static readonly bool EditionGroup2 = Edition9 || Edition11;
    public static readonly bool EditionGroup3 = Edition13 || Edition15;
    public static readonly bool EditionGroup4 = Edition12 || Edition14;
    public static readonly bool ToDotNet = ToCSharp || ToVB;
    public static readonly bool InvolvesVB = FromVB || ToVB;
    public static readonly bool InvolvesCPlus = FromCPlus || ToCPlus;
    public static readonly bool InvolvesJava = FromJava || ToJava;
    public static readonly bool InvolvesCSharp = FromCSharp || ToCSharp;
    public static readonly bool EditionGroup5 = Edition9 || Edition11 || Edition13 || Edition15 || Edition10 || Edition12 || Edition14;

    /// <summary>
    /// Binary DateTime value that the static constructor turns into releaseDate with
    /// DateTime.FromBinary.
    /// </summary>
    static readonly long BUILD_DATE_TICKS = 5249426938218211195;
    static readonly DateTime releaseDate;

    /// <summary>
    /// Sets the readonly fields that need code. It runs before any member of App is used, so
    /// CommentToken, MAX_FILES and the release date are ready for the limit and expiry checks.
    /// </summary>
    static App()
    {
        CommentToken = COMMENT_TRUE;

        // MAX_FILES is read back from an encoded string. FoundMaxFilesConversionError requires it
        // to equal MAX_FILES_C_SHARP, or the app exits. A string that cannot be read back leaves
        // it at 0, so that check fails closed instead of the type failing to initialise.
        int.TryParse(StringProcessor.Restore(StringProcessor.Strip("goezWzaotioD")), out MAX_FILES);

        releaseDate = DateTime.FromBinary(BUILD_DATE_TICKS);
        // Moving back eight hours can change the day shown: a stamp two hours into a day displays
        // the previous day.
        releaseDateText = releaseDate.AddHours(-8).ToLongDateString();
    }

    public static string New
    {
        get
        {
            // Language is fixed to CPlusCode, so these keyword getters return the lower-case
            // C-family spellings.
            if (Language == CodeLanguage.VBCode)
                return "New";

            return "new";
        }
    }

    public static string Return
    {
        get
        {
            if (Language == CodeLanguage.VBCode)
                return "Return";

            return "return";
        }
    }

    public static string This
    {
        get
        {
            if (Language == CodeLanguage.VBCode)
                return "Me";

            return "this";
        }
    }

    public static string Null
    {
        get
        {
            // With the output language fixed to C++, this yields nullptr.
            if (Language == CodeLanguage.CSharpCode  ||  Language == CodeLanguage.JavaCode)
                return "null";

            if (Language == CodeLanguage.CPlusCode)
                return "nullptr";

            if (Language == CodeLanguage.VBCode)
                return "Nothing";

            return "null";
        }
    }

    public static string Base
    {
        get
        {
            if (Language == CodeLanguage.CPlusCode)
                return "base";

            if (Language == CodeLanguage.CSharpCode)
                return "base";

            if (Language == CodeLanguage.JavaCode)
                return "super";

            if (Language == CodeLanguage.VBCode)
                return "MyBase";

            if (ToPython)
                return "super";

            return "base";
        }
    }

    /// <summary>
    /// Fixed output language; the keyword, name and project-extension getters all read it.
    /// </summary>
    public static CodeLanguage Language
    {
        get
        {
            return CodeLanguage.CPlusCode;
        }
    }

    public static CodeLanguage Language_In
    {
        get
        {
            return CodeLanguage.JavaCode;
        }
    }

    public static string Language_InName
    {
        get
        {
            switch (Language_In)
            {
                case CodeLanguage.CSharpCode:
                    return "C#";
                case CodeLanguage.VBCode:
                    return "VB";
                case CodeLanguage.JavaCode:
                    return "Java";
                case CodeLanguage.CPlusCode:
                    return "C++";
            }

            return "";
        }
    }

    public static string Language_OutName
    {
        get
        {
            switch (Language)
            {
                case CodeLanguage.CPlusCode:
                    return "C++";
                case CodeLanguage.JavaCode:
                    return "Java";
                case CodeLanguage.CSharpCode:
                    return "C#";
                case CodeLanguage.VBCode:
                    return "VB";
                case CodeLanguage.PythonCode:
                    return "Python";
            }

            return "";
        }
    }

    public static string Language_InExtension
    {
        get
        {
            switch (Language_In)
            {
                case CodeLanguage.CSharpCode:
                    return ".cs";
                case CodeLanguage.VBCode:
                    return ".vb";
                case CodeLanguage.JavaCode:
                    return ".java";
            }

            return "";
        }
    }

    public static string OutputFileExtension
    {
        get
        {
            // C++ output is a .cpp file when PowerUnit.OneFileOnly is true and a .h file
            // otherwise.
            if (ToCPlus)
            {
                if (PowerUnit.OneFileOnly)
                    return ".cpp";
                else
                    return ".h";
            }

            if (ToJava)
                return ".java";

            if (ToCSharp)
                return ".cs";

            if (ToVB)
                return ".vb";

            if (ToPython)
                return ".py";

            return "";
        }
    }

    public static string InputProjectExtension
    {
        get
        {
            // Only the two .NET languages have project extensions, so Java input gives an empty
            // string.
            switch (Language_In)
            {
                case CodeLanguage.VBCode:
                    return ".vbproj";
                case CodeLanguage.CSharpCode:
                    return ".csproj";
            }

            return "";
        }
    }

    public static string OutputProjectExtension
    {
        get
        {
            switch (Language)
            {
                case CodeLanguage.VBCode:
                    return ".vbproj";
                case CodeLanguage.CSharpCode:
                    return ".csproj";
            }

            return "";
        }
    }

    static string LocalPath
    {
        get
        {
            return Environment.CurrentDirectory.Replace("\\", "/");
        }
    }

    /// <summary>
    /// Without a name, the page opens through the shell. With a name, the anchor is appended. If
    /// ProgramFiles(x86) is unset, the page still goes to the shell. Otherwise two browser install
    /// folders are checked in order under either Program Files folder, the first one found is
    /// started by executable name, and the shell is the fallback.
    /// </summary>
    public static void OpenHTMLHelpFile(string name = "")
    {
        string path = LocalPath + "/java-to-cplusplus-help.html";

        if (name.Length > 0)
        {
            string PFx86 = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            if (PFx86 == null  ||  PFx86.Length == 0)
            {
                Process.Start(new ProcessStartInfo("\"" + "file:///" + path + "#" + name + "\"") { UseShellExecute = true });
                return;
            }

            string PF = Environment.GetEnvironmentVariable("ProgramFiles");

            if (Directory.Exists(PFx86 + ("\\Google\\Chrome")) || Directory.Exists(PF + ("\\Google\\Chrome")))
            {
                Process.Start(new ProcessStartInfo("chrome.exe", "\"" + "file:///" + path + "#" + name + "\"") { UseShellExecute = true });
            }
            else if (Directory.Exists(PFx86 + ("\\Mozilla Firefox")) || Directory.Exists(PF + ("\\Mozilla Firefox")))
            {
                Process.Start(new ProcessStartInfo("firefox.exe", "\"" + "file:///" + path + "#" + name + "\"") { UseShellExecute = true });
            }
            else
            {
                Process.Start(new ProcessStartInfo("\"" + "file:///" + path + "#" + name + "\"") { UseShellExecute = true });
            }
        }
        else
        {
            Process.Start(new ProcessStartInfo("\"" + "file:///" + path + "\"") { UseShellExecute = true });
        }
    }
}
