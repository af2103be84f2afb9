/*
 * Declares the shared lookup data of a static partial class: string-keyed dictionaries whose
 * values are ArgumentInfo or ConversionInfo, ordered string lists, string sets, a list of the
 * nested ReplacementEntry type and a char array. Because every field is static and readonly, each
 * reference can be assigned only while the type is being initialized, and all code in every part
 * of this partial class then reads those same instances. Readonly fixes only the reference, so the
 * contents of any collection or array can still be changed.
 */
using System.Collections.Generic;
/// <summary>
/// This class contains member variables used when doing VB to C++ conversions.
/// </summary>
internal static partial class ConstantListsAndDictionaries
{
    /// <summary>
    /// The first of nine dictionaries mapping a string to ArgumentInfo. Reading a key that is not
    /// present through the indexer throws KeyNotFoundException, while TryGetValue returns false
    /// instead, so lookups of uncertain keys need the second form.
    /// </summary>
    private static readonly Dictionary<string, ArgumentInfo> argumentInfoDictionary1;
    private static readonly Dictionary<string, ArgumentInfo> argumentInfoDictionary2;
    private static readonly Dictionary<string, ArgumentInfo> argumentInfoDictionary3;
    private static readonly Dictionary<string, ArgumentInfo> argumentInfoDictionary4;
    private static readonly Dictionary<string, ArgumentInfo> argumentInfoDictionary5;
    private static readonly Dictionary<string, ArgumentInfo> argumentInfoDictionary6;
    private static readonly Dictionary<string, ArgumentInfo> argumentInfoDictionary7;
    private static readonly Dictionary<string, ArgumentInfo> argumentInfoDictionary8;
    /// <summary>
    /// The first of the numbered string lists. A List keeps its items in insertion order and allows
    /// duplicates, so a search with Contains or IndexOf walks the items one by one and returns the
    /// first match it finds.
    /// </summary>
    private static readonly List<string> stringList1;
    /// <summary>
    /// Holds values of the nested ReplacementEntry type, which is why the type name is qualified
    /// with this class. As a List, it keeps its entries in the order they were added.
    /// </summary>
    private static readonly List<ConstantListsAndDictionaries.ReplacementEntry> replacementEntryList;
    private static readonly List<string> stringList2;
    private static readonly List<string> stringList3;
    private static readonly List<string> stringList4;
    private static readonly List<string> stringList5;
    private static readonly List<string> stringList6;
    /// <summary>
    /// Unlike the lists, the two string sets keep no order. Adding a string that is already present
    /// leaves the set unchanged, and Contains answers without scanning every item.
    /// </summary>
    private static readonly HashSet<string> stringSet1;
    private static readonly HashSet<string> stringSet2;
    /// <summary>
    /// A ninth ArgumentInfo dictionary, declared apart from the first eight but with the same key
    /// and value types and the same lookup rules.
    /// </summary>
    private static readonly Dictionary<string, ArgumentInfo> argumentInfoDictionary9;
    /// <summary>
    /// The first of four dictionaries keyed by string whose values are ConversionInfo rather than
    /// ArgumentInfo. Adding a key that already exists through Add throws ArgumentException, while
    /// assigning through the indexer overwrites the earlier value.
    /// </summary>
    private static readonly Dictionary<string, ConversionInfo> conversionInfoDictionary1;
    private static readonly Dictionary<string, ConversionInfo> conversionInfoDictionary2;
    private static readonly Dictionary<string, ConversionInfo> conversionInfoDictionary3;
    private static readonly Dictionary<string, ConversionInfo> conversionInfoDictionary4;
    /// <summary>
    /// The numbered string lists continue here up to stringList72. They share stringList1's
    /// ordering and duplicate rules, and none of them differs from the others in declared type.
    /// </summary>
    private static readonly List<string> stringList7;
    private static readonly List<string> stringList8;
    private static readonly List<string> stringList9;
    private static readonly List<string> stringList10;
    private static readonly List<string> stringList11;
    private static readonly List<string> stringList12;
    private static readonly List<string> stringList13;
    private static readonly List<string> stringList14;
    private static readonly List<string> stringList15;
    private static readonly List<string> stringList16;
    private static readonly List<string> stringList17;
    private static readonly List<string> stringList18;
    private static readonly List<string> stringList19;
    private static readonly List<string> stringList20;
    private static readonly List<string> stringList21;
    private static readonly List<string> stringList22;
    private static readonly List<string> stringList23;
    private static readonly List<string> stringList24;
    private static readonly List<string> stringList25;
    private static readonly List<string> stringList26;
    private static readonly List<string> stringList27;
    private static readonly List<string> stringList28;
    private static readonly List<string> stringList29;
    private static readonly List<string> stringList30;
    private static readonly List<string> stringList31;
    private static readonly List<string> stringList32;
    private static readonly List<string> stringList33;
    private static readonly List<string> stringList34;
    private static readonly List<string> stringList35;
    private static readonly List<string> stringList36;
    private static readonly List<string> stringList37;
    private static readonly List<string> stringList38;
    private static readonly List<string> stringList39;
    private static readonly List<string> stringList40;
    private static readonly List<string> stringList41;
    private static readonly List<string> stringList42;
    private static readonly List<string> stringList43;
    private static readonly List<string> stringList44;
    private static readonly List<string> stringList45;
    private static readonly List<string> stringList46;
    private static readonly List<string> stringList47;
    private static readonly List<string> stringList48;
    private static readonly List<string> stringList49;
    private static readonly List<string> stringList50;
    private static readonly List<string> stringList51;
    private static readonly List<string> stringList52;
    private static readonly List<string> stringList53;
    private static readonly List<string> stringList54;
    private static readonly List<string> stringList55;
    private static readonly List<string> stringList56;
    private static readonly List<string> stringList57;
    private static readonly List<string> stringList58;
    private static readonly List<string> stringList59;
    private static readonly List<string> stringList60;
    private static readonly List<string> stringList61;
    private static readonly List<string> stringList62;
    private static readonly List<string> stringList63;
    private static readonly List<string> stringList64;
    private static readonly List<string> stringList65;
    private static readonly List<string> stringList66;
    private static readonly List<string> stringList67;
    private static readonly List<string> stringList68;
    private static readonly List<string> stringList69;
    private static readonly List<string> stringList70;
    private static readonly List<string> stringList71;
    private static readonly List<string> stringList72;
    /// <summary>
    /// Readonly fixes only the array reference, so its elements can still be overwritten in place.
    /// The array's length cannot change once it has been created.
    /// </summary>
    private static readonly char[] charArray;
}
