using System.Text;
using Ion.Tools.Common.Checksum;
using Xunit;

namespace Manager.Tests.Instruments
{
    public class RecordCrcTests
    {
        [Theory]
        [InlineData("A;12130592000101123334;0;0;0;22346  ;DIGITAL TV BOX;LIVING ROOM", "3D59")]
        [InlineData("D;01;01;2000;12;33", "087F")]
        [InlineData("R;01;04;2001", "77D1")]
        [InlineData("U;", "2D58")]
        [InlineData("S;12130592", "32B2")]
        public void RecordCrcMatchesTheInstrumentsSampleRecords(string text, string crc)
        {
            Assert.Equal(crc, ElsalixCrc16.CalculateCrc(text, Encoding.GetEncoding(1250)).ToString("X4"));
        }
    }
}
