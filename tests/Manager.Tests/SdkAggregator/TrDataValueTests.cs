using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class TrDataValueTests
    {
        public TrDataValueTests()
        {
            // The unit lookup reads the data display catalogues, which the tests take from a copy.
            _ = Manager.Tests.InterLayer.Catalogues.Folder;
        }

        [Theory]
        [InlineData("12.5mA", "12.5 mA")]
        [InlineData("Socket 2 Kitchen", "Socket 2 Kitchen")]
        public void OnlyAKnownUnitIsSplitOffTheValue(string value, string expected)
        {
            Assert.Equal(expected, new TrDataValue(value).GetValueWithUnit());
        }
    }
}
