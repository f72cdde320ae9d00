using System.Text;
using Ion.Tools.Common.Checksum;
using Xunit;

namespace Manager.Tests.IonTools
{
    public class ChecksumTests
    {
        /// <summary>
        /// Lines as an instrument sends them (063 APatProjectParser): text, ";!", CRC of the text.
        /// </summary>
        [Theory]
        [InlineData("A;12130592000101123334;0;0;0;22346  ;DIGITAL TV BOX;LIVING ROOM;!3D59")]
        [InlineData("D;01;01;2000;12;33;!087F")]
        [InlineData("U;;!2D58")]
        public void CrcOfInstrumentLineMatchesItsSuffix(string line)
        {
            var parts = line.Split(new[] { ";!" }, System.StringSplitOptions.None);

            Assert.Equal(parts[1], ElsalixCrc16.CalculateCrc(parts[0], Encoding.ASCII).ToString("X4"));
        }
    }
}
