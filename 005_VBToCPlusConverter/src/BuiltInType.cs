/// <summary>
/// Built-in type kinds, None at value zero, then numeric, text, boolean, pointer-sized, date and
/// object kinds.
/// </summary>
public enum BuiltInType
{
    None,
    Int,
    Long,
    Short,
    Byte,
    SByte,
    Double,
    Float,
    Decimal,
    Char,
    String,
    Boolean,
    UnsignedInt,
    UnsignedLong,
    UnsignedShort,
    IntPtr,
    UIntPtr,
    Date,
    Object
}
