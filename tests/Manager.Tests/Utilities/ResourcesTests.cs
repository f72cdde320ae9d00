using System;
using System.Linq;
using Manager.Util;
using ResourceDealer;
using ResourceDealer.Properties;
using Xunit;

namespace Manager.Tests.Utilities
{
    public class ResourcesTests
    {
        private enum AfterTest
        {
            [HumanReadable("Auto")]
            auto,
            [HumanReadable("Manual")]
            manual,
            NoKey
        }

        [Theory]
        [InlineData("CaNotOpenFile", "x.pdf")]
        [InlineData("MaximumTreeListLevels", "7")]
        public void FormattedErrorMessagesCarryTheirArgument(string key, string argument)
        {
            string format = ErrorMessages.ResourceManager.GetString(key);
            Assert.Contains(argument, string.Format(format, argument));
        }

        [Fact]
        public void FormattedMessagesTakeEveryArgumentTheCallersPass()
        {
            string text = string.Format(Messages.UpdateAllAutotests, "p", "v", "f", "a");
            Assert.Contains("\"p\"", text);
            Assert.Contains("\"a\"", text);
            Assert.Contains("2.0", string.Format(Messages.WrongSoftwareVersionNumber, "2.0", "1.0"));
        }

        [Fact]
        public void EnumMembersShowTheirHumanReadableText()
        {
            Assert.Equal("Manual", AfterTest.manual.StringFor(Resources.ResourceManager));
            Assert.Equal("NoKey", AfterTest.NoKey.StringFor(Resources.ResourceManager));
            Assert.Equal(AfterTest.manual, EnumToHumanReadableConverter.GetEnumFor("Manual", typeof(AfterTest), Resources.ResourceManager));
        }

        [Fact]
        public void LookUpListsHoldOneTranslatedEntryPerMember()
        {
            var items = ResourceDealerClass.GetHumanReadablePreparedDatasource(typeof(AfterTest));
            Assert.Equal(new[] { "Auto", "Manual", "NoKey" }, items.Select(x => x.HumanReadable));
            Assert.Equal(AfterTest.auto, items[0].Value);
            Assert.Equal(1, ResourceDealerClass.GetHumanReadablePreparedDatasourceInt(typeof(AfterTest))[1].Value);
            Assert.Equal("Manual", ResourceDealerClass.GetTranslation(AfterTest.manual));
        }
    }
}
