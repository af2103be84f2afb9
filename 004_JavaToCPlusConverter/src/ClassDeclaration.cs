using System.Collections.Generic;

/// <summary>
/// A class or interface declared in the code being converted, with its methods and the types it
/// extends and implements.
/// </summary>
internal class ClassDeclaration
{
    public readonly string Name;
    public readonly int TypeParameterCount;
    public readonly List<DeclaredMethodOrField> Methods = new List<DeclaredMethodOrField>();

    // The base class (null for none) and the implemented interfaces.
    public BaseTypeReference BaseClass;
    public readonly List<BaseTypeReference> Interfaces = new List<BaseTypeReference>();

    public ClassDeclaration(string name, int typeParameterCount)
    {
        Name = name;
        TypeParameterCount = typeParameterCount;
    }
}

/// <summary>
/// A type named as a base class or interface.
/// </summary>
internal class BaseTypeReference
{
    public readonly string TypeName;

    public BaseTypeReference(string typeName)
    {
        TypeName = typeName;
    }
}
