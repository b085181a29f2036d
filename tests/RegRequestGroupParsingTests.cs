using System.Collections.Generic;
using Xunit;

namespace Main_App.Tests
{
    public class RegRequestGroupParsingTests
    {
        private static readonly List<byte> Read = new List<byte> { 0x34, 0x12, 0xFF, 0xFF, 0x78, 0x56, 0x34, 0x92, 0xAA };

        [Fact]
        public void ReadBytesSplitIntoRegisterValuesByWidth_TrailingPartDropped()
        {
            Assert.Equal(new List<int> { 0x1234, 0xFFFF, 0x5678, 0x9234 }, RegRequestGroupParsing.Result_ByteToPropValue(Read, 2));
            Assert.Equal(new List<uint> { 0xFFFF1234u, 0x92345678u }, RegRequestGroupParsing.Result_ByteToPropValue_UINT32(Read, 4));
            Assert.Equal(9, RegRequestGroupParsing.Result_ByteToPropValue(Read, 3).Count);
        }
    }
}
