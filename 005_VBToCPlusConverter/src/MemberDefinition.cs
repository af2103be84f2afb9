/// <summary>
/// Records one member found in the source: its original and converted names, its declaration, its
/// flags, and a parameter signature that the constructor derives from the raw parameter text
/// through _g2692. Everything is fixed at construction except TypeName, which SetTypeName can
/// replace later. Clone gives a shallow copy whose TypeName can then change without affecting the
/// original.
/// </summary>
internal sealed class MemberDefinition
{
    public readonly string Name;
    public readonly string ConvertedName;
    public readonly string Declaration;
    public readonly string ParameterSignature;
    public readonly bool IsShared;
    public readonly bool IsProperty;
    public readonly bool IsEvent;
    public readonly bool IsOverridable;
    public readonly bool IsExtension;
    public string TypeName { get; private set; }

    public MemberDefinition(string name, string convertedName, string typeName, string declaration,
        string parameters, bool isShared, bool isProperty, bool isEvent, bool isOverridable, bool isExtension)
    {
        Name = name;
        ConvertedName = convertedName;
        TypeName = typeName;
        Declaration = declaration;
        ParameterSignature = _g2692.Copyright_LorriVik_g2706(parameters);
        IsShared = isShared;
        IsProperty = isProperty;
        IsEvent = isEvent;
        IsOverridable = isOverridable;
        IsExtension = isExtension;
    }

    public MemberDefinition Clone
    {
        get
        {
            return (MemberDefinition ) MemberwiseClone();
        }
    }

    public void SetTypeName(string typeName)
    {
        TypeName = typeName;
    }
}
