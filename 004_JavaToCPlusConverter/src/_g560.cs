using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The classes being converted, innermost on top: a class nested in another is converted while
/// its outer class is still on the stack.
/// </summary>
internal class Copyright_LorriVik_g2676
{
    /// <summary>
    /// A class on the stack: its name and type parameters.
    /// </summary>
    internal class Copyright_LorriVik_g2686
    {
        public string _g273 { get; private set; }

        public List<string> TypeParameters { get; private set; }

        public Copyright_LorriVik_g2686(string className, List<string> typeParameters)
        {
            _g273 = className ?? "";
            TypeParameters = typeParameters ?? new List<string>();
        }
    }

    protected readonly Stack<Copyright_LorriVik_g2686> _g2683 = new Stack<Copyright_LorriVik_g2686>();

    /// <summary>
    /// The class on top, qualified by the classes it is nested in ("Outer::Inner"); "" on an
    /// empty stack.
    /// </summary>
    public string _g2719 { get; private set; } = "";

    /// <summary>
    /// Works out _g2719 after the stack changed.
    /// </summary>
    protected void _g2714()
    {
        _g2719 = string.Join("::", _g2683.Reverse().Select(c => c._g273).Where(n => n.Length > 0));
    }

    /// <summary>
    /// Makes the class on top the class being converted for the other converter pieces.
    /// </summary>
    protected void Copyright_LorriVik_g2721()
    {
        Copyright_LorriVik_g3856 current = Copyright_LorriVik_g3856._g3857;
        current._g2719 = _g2719;
        current.ElvaLin_g571 = _g2683.Count > 0 ? _g2683.Peek()._g273 : "";
        current.ElvaLin_g2701 = _g2683.Count > 0 && _g2683.Peek().TypeParameters.Count > 0 ? "<" + string.Join(", ", _g2683.Peek().TypeParameters) + ">" : "";
    }

    /// <summary>
    /// Leaves the class on top: its outer class (if any) is again the one being converted.
    /// </summary>
    public void PopClass()
    {
        if (_g2683.Count > 0)
            _g2683.Pop();
        _g2714();
        Copyright_LorriVik_g2721();
    }
}

/// <summary>
/// The class stack with the type of each class.
/// </summary>
internal class _g560 : Copyright_LorriVik_g2676
{
    internal class _g562 : Copyright_LorriVik_g2686
    {
        public TypeKind Kind { get; private set; }

        // The bounds of the type parameters ("T extends Comparable<T>": T → Comparable<T>).
        public Dictionary<string, List<string>> TypeParameterBounds { get; private set; } = new Dictionary<string, List<string>>();

        // The path of the class and the name of its type, once known (_g570).
        public string Copyright_LorriVik_g196 { get; private set; } = "";
        public string _g198 { get; private set; } = "";

        public _g562(string className, List<string> typeParameters, TypeKind kind) : base(className, typeParameters)
        {
            Kind = kind;
        }

        public void Copyright_LorriVik_g566(Dictionary<string, List<string>> typeParameterBounds)
        {
            if (typeParameterBounds != null)
                TypeParameterBounds = typeParameterBounds;
        }

        public void SetType(string classPath, string typeName)
        {
            Copyright_LorriVik_g196 = classPath ?? "";
            _g198 = typeName ?? "";
        }
    }

    /// <summary>
    /// Gives the class on top its path and its type name.
    /// </summary>
    public virtual void _g570(string classPath, string typeName)
    {
        _g562 top = _g2683.Count > 0 ? _g2683.Peek() as _g562 : null;
        if (top != null)
            top.SetType(classPath, typeName);
    }
}

/// <summary>
/// A class of the code being converted as its body is read.
/// </summary>
internal class _g612
{
    public string Name { get; private set; }

    public string ParentName { get; private set; }

    public TypeKind Kind { get; private set; }

    public List<string> TypeParameters { get; private set; }

    public bool IsStatic { get; private set; }

    public bool IsAbstract { get; private set; }

    public _g612(string name, string parentName, TypeKind kind, List<string> typeParameters, bool isStatic, bool isAbstract)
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
internal enum _g3979
{
    Declared,
    Inherited,
    Interface
}
