using System;
using Xunit;

// Tests share the program's static settings store and forms: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnumTests
{
    // The Samples menu lists one item per Sample member before EOF: 13 Java samples.
    [Fact]
    public void SampleEnumListsThirteenSamplesBeforeEof()
    {
        var names = Enum.GetNames(typeof(JavaToCPlusConverter.Sample));
        Assert.Equal("EOF", names[names.Length - 1]);
        Assert.Equal(13, names.Length - 1);
    }

    // ConversionPhase is the last five members of ReferenceContext, in pipeline order.
    [Fact]
    public void ReferenceContextEndsWithTheFiveConversionPhases()
    {
        var names = Enum.GetNames(typeof(ReferenceContext));
        Assert.Equal(new[] { "TypesAndStaticMembers", "BaseClasses", "Members", "BaseInterfaceMembers", "BaseClassMembers" },
                     new ArraySegment<string>(names, names.Length - 5, 5));
    }
}
