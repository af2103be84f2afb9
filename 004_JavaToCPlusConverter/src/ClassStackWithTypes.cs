using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The classes being converted, innermost on top: a class nested in another is converted while
/// its outer class is still on the stack.
/// </summary>
internal class ClassStackBase
{
    /// <summary>
    /// A class on the stack: its name and type parameters.
    /// </summary>
    internal class StackedClass
    {
        public string ClassName { get; private set; }

        public List<string> TypeParameters { get; private set; }

        public StackedClass(string className, List<string> typeParameters)
        {
            ClassName = className ?? "";
            TypeParameters = typeParameters ?? new List<string>();
        }
    }

    protected readonly Stack<StackedClass> Classes = new Stack<StackedClass>();

    /// <summary>
    /// The class on top, qualified by the classes it is nested in ("Outer::Inner"); "" on an
    /// empty stack.
    /// </summary>
    public string QualifiedClassName { get; private set; } = "";

    /// <summary>
    /// Works out QualifiedClassName after the stack changed.
    /// </summary>
    protected void UpdateQualifiedClassName()
    {
        QualifiedClassName = string.Join("::", Classes.Reverse().Select(c => c.ClassName).Where(n => n.Length > 0));
    }

    /// <summary>
    /// Makes the class on top the class being converted for the other converter pieces.
    /// </summary>
    protected void UpdateCurrentClass()
    {
        TypeContext current = TypeContext.Instance;
        current.QualifiedClassName = QualifiedClassName;
        current.ClassName = Classes.Count > 0 ? Classes.Peek().ClassName : "";
        current.ClassTypeParameters = Classes.Count > 0 && Classes.Peek().TypeParameters.Count > 0 ? "<" + string.Join(", ", Classes.Peek().TypeParameters) + ">" : "";
    }

    /// <summary>
    /// Leaves the class on top: its outer class (if any) is again the one being converted.
    /// </summary>
    public void PopClass()
    {
        if (Classes.Count > 0)
            Classes.Pop();
        UpdateQualifiedClassName();
        UpdateCurrentClass();
    }
}

/// <summary>
/// The class stack with the type of each class.
/// </summary>
internal class ClassStackWithTypes : ClassStackBase
{
    internal class StackedClassWithType : StackedClass
    {
        public TypeKind Kind { get; private set; }

        // The bounds of the type parameters ("T extends Comparable<T>": T → Comparable<T>).
        public Dictionary<string, List<string>> TypeParameterBounds { get; private set; } = new Dictionary<string, List<string>>();

        // The path of the class and the name of its type, once known (SetCurrentType).
        public string ClassPath { get; private set; } = "";
        public string TypeName { get; private set; } = "";

        public StackedClassWithType(string className, List<string> typeParameters, TypeKind kind) : base(className, typeParameters)
        {
            Kind = kind;
        }

        public void SetTypeParameterBounds(Dictionary<string, List<string>> typeParameterBounds)
        {
            if (typeParameterBounds != null)
                TypeParameterBounds = typeParameterBounds;
        }

        public void SetType(string classPath, string typeName)
        {
            ClassPath = classPath ?? "";
            TypeName = typeName ?? "";
        }
    }

    /// <summary>
    /// Gives the class on top its path and its type name.
    /// </summary>
    public virtual void SetCurrentType(string classPath, string typeName)
    {
        StackedClassWithType top = Classes.Count > 0 ? Classes.Peek() as StackedClassWithType : null;
        if (top != null)
            top.SetType(classPath, typeName);
    }
}

/// <summary>
/// A class of the code being converted as its body is read.
/// </summary>
internal class ClassBodyInfoBase
{
    public string Name { get; private set; }

    public string ParentName { get; private set; }

    public TypeKind Kind { get; private set; }

    public List<string> TypeParameters { get; private set; }

    public bool IsStatic { get; private set; }

    public bool IsAbstract { get; private set; }

    public ClassBodyInfoBase(string name, string parentName, TypeKind kind, List<string> typeParameters, bool isStatic, bool isAbstract)
    {
        Name = name;
        ParentName = parentName;
        Kind = kind;
        TypeParameters = typeParameters;
        IsStatic = isStatic;
        IsAbstract = isAbstract;
    }
}

/// <summary>
/// Where a method of a class comes from.
/// </summary>
internal enum MethodOrigin
{
    Declared,
    Inherited,
    Interface
}
