/*
 * Checks that 71 encodes as "1Z" (1×36+35) and that lowercase decodes back.
 */
using SmartHelpers;
using Xunit;

namespace Manager.Tests.SmartHelpers
{
    public class Base36Tests
    {
        [Fact]
        public void EncodeAndDecodeRoundTrip()
        {
            Assert.Equal("1Z", Base36.Encode(71));
            Assert.Equal(71, Base36.Decode("1z"));
        }
    }
}
