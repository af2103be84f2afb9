/// <summary>
/// Holds one property's getter and setter bodies together with its name, type and read-only,
/// write-only, default and static flags. All of them are readonly and set once in the constructor.
/// Clone returns a shallow copy.
/// </summary>
internal sealed class PropertyAccessorInfo
{
    public readonly string SetterBody = "";
    public readonly string GetterBody = "";
    public readonly bool IsDefault;

    public PropertyAccessorInfo(bool isReadOnly, bool isWriteOnly, string name, string typeName,
                          string getterBody, string setterBody, bool isDefault, bool isStatic)
    {
        IsReadOnly = isReadOnly;
        IsWriteOnly = isWriteOnly;
        Name = name;
        TypeName = typeName;
        GetterBody = getterBody;
        SetterBody = setterBody;
        IsDefault = isDefault;
        IsStatic = isStatic;
    }

    public PropertyAccessorInfo Clone
    {
        get
        {
            return (PropertyAccessorInfo ) MemberwiseClone();
        }
    }

    public readonly string Name;

    public readonly string TypeName;

    public readonly bool IsReadOnly;

    public readonly bool IsWriteOnly;

    public readonly bool IsStatic;
}
