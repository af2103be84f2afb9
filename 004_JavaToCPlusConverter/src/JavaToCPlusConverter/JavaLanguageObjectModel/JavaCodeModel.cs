using System.Collections.Generic;
using System.Linq;

namespace JavaToCPlusConverter.JavaLanguageObjectModel
{
    /// <summary>
    /// The object model of one Java compilation unit or snippet. The parser fills it, the
    /// conversion phases annotate it with C++ names and the converter writes it out as .h and .cpp
    /// text. Literals and comments stay in the text as tokens (see JavaCodeParser.Literals).
    /// </summary>
    internal class JavaCodeModel
    {
        /// <summary>
        /// The model of the code most recently passed to JavaCodeParser.ConvertJavaCodeToObjectModel.
        /// </summary>
        public static JavaCodeModel Current { get; set; } = new JavaCodeModel();

        /// <summary>
        /// The package, which becomes the C++ namespace.
        /// </summary>
        public string PackageName = "";

        /// <summary>
        /// The static imports of System, Math, Character and Thread members.
        /// </summary>
        public readonly StaticImportTracker StaticImports = new StaticImportTracker();

        /// <summary>
        /// The other imports, by name ("java.util.List", "java.util.*").
        /// </summary>
        public readonly List<string> Imports = new List<string>();

        /// <summary>
        /// The imports a snippet is converted as if it had them (Miscellaneous Options); null while
        /// the code converted is no snippet.
        /// </summary>
        public static List<string> SnippetImports;

        /// <summary>
        /// True when the code may name a type of a library package without its package: always
        /// outside a snippet, in a snippet only with an import of the type or of its package
        /// (written or assumed).
        /// </summary>
        public bool IsImported(string package, string type)
        {
            return SnippetImports == null || Imports.Concat(SnippetImports).Any(i => i == package + ".*" || i == package + "." + type);
        }

        /// <summary>
        /// Fields and methods written outside any type (snippets) belong to this unnamed type.
        /// </summary>
        public readonly JavaTypeDeclaration GlobalMembers = new JavaTypeDeclaration();

        /// <summary>
        /// Statements written outside any type or method (snippets), in source order.
        /// </summary>
        public readonly List<string> Statements = new List<string>();

        public readonly List<JavaTypeDeclaration> Types = new List<JavaTypeDeclaration>();

        /// <summary>
        /// Comments after the last type or member.
        /// </summary>
        public readonly List<string> TrailingComments = new List<string>();

        /// <summary>
        /// Every type of the unit, nested ones included, by simple name.
        /// </summary>
        public readonly Dictionary<string, JavaTypeDeclaration> TypesByName = new Dictionary<string, JavaTypeDeclaration>();

        /// <summary>
        /// The names of all generic type parameters declared in the unit (set by the first phase).
        /// </summary>
        public readonly HashSet<string> TypeParameterNames = new HashSet<string>();

        /// <summary>
        /// The code text the model was built from (literals and comments as tokens).
        /// </summary>
        public string Code = "";
    }

    internal class JavaTypeDeclaration
    {
        public TypeKind Kind = TypeKind.ClassType;
        public string Name = "";
        public string TypeParameters = "";
        public readonly List<string> Modifiers = new List<string>();
        public readonly List<string> Annotations = new List<string>();
        public readonly List<string> LeadingComments = new List<string>();
        public string BaseClass = "";
        public readonly List<string> Interfaces = new List<string>();
        public readonly List<JavaMember> Members = new List<JavaMember>();
        public readonly List<JavaTypeDeclaration> NestedTypes = new List<JavaTypeDeclaration>();
        public readonly List<string> EnumConstants = new List<string>();

        /// <summary>
        /// Comments after the last member.
        /// </summary>
        public readonly List<string> TrailingComments = new List<string>();
        public JavaTypeDeclaration Outer;

        // set by the conversion phases:
        public string QualifiedName = "";
        public readonly List<string> CppBaseTypes = new List<string>();
        public bool IsFunctionalInterface;
        // a local class: the Java types of the variables of the code around it, by name
        public Dictionary<string, string> EnclosingVariables;

        public bool HasModifier(string modifier)
        {
            return Modifiers.Contains(modifier);
        }
    }

    internal class JavaMember
    {
        /// <summary>
        /// FieldDeclaration, MethodHeader (with a body), AbstractMethodHeader (no body) or
        /// APIDeclaration (native). Constructors are MethodHeader with IsConstructor set.
        /// </summary>
        public DeclarationLineType Kind = DeclarationLineType.Other;
        public readonly List<string> Modifiers = new List<string>();
        public readonly List<string> LeadingComments = new List<string>();

        /// <summary>
        /// A comment on the line where the member ends.
        /// </summary>
        public string TrailingComment = "";
        public string TypeParameters = "";
        public string Type = "";
        public string Name = "";
        public bool IsConstructor;
        public bool IsInitializerBlock;
        public readonly List<JavaParameter> Parameters = new List<JavaParameter>();

        /// <summary>
        /// The exception types of the throws clause.
        /// </summary>
        public readonly List<string> Throws = new List<string>();

        /// <summary>
        /// Method body without its outer braces, or null for a declaration without a body.
        /// </summary>
        public string Body;

        /// <summary>
        /// Field declarators after the type, e.g. "a = 1, b", without the final semicolon.
        /// </summary>
        public string Declarators = "";

        // set by the conversion phases:
        public string CppType = "";
        public bool IsVirtual;
        public bool IsPureVirtual;
        public bool IsOverride;

        public bool HasModifier(string modifier)
        {
            return Modifiers.Contains(modifier);
        }
    }

    internal class JavaParameter
    {
        public string Type = "";
        public string Name = "";
        public string CppType = "";
    }
}
