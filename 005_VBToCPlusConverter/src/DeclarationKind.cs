/// <summary>
/// Declaration kinds; Other comes first, so a default-initialised DeclarationKind equals Other at
/// value zero.
/// </summary>
enum DeclarationKind
{
    Other,
    AbstractMethodHeader,
    DelegateDeclaration,
    OlderStyleAPIDeclaration,
    MethodHeader,
    AutomaticProperty,
    ClassHeader,
    StructureHeader,
    ModuleHeader,
    InterfaceHeader,
    EnumHeader,
    CustomEvent,
    EventDeclaration,
    FieldDeclaration,
    ImportsStatement,
    NamespaceStatement,
}
