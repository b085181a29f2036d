using Xunit;

namespace Main_App.Tests
{
    public class ParameterParserTests
    {
        private static object Parse(ParamStream param, string text, ParamObjectMakeRes expected, bool nullable = false)
        {
            object value = null;
            Assert.Equal(expected, ParameterParser.OrgStringToObjectValue(ParamIdx.VALUE, param, text, ref value, nullable).Result);
            return value;
        }

        [Fact]
        public void EditedTextToValueToDeviceBytesAndBack_BadTextRejected()
        {
            // A signed 16-bit number goes to the device little-endian and reads back signed.
            var dec = new ParamStream(ParamValueType.dec) { ByteSize = 2 };
            dec.objVal = Parse(dec, "-300", ParamObjectMakeRes.Success);
            byte[] decBytes = ParameterParser.getObjectValueToWriteValue(dec, PARAM_AREA_SEL.Ram);
            Assert.Equal(-300, ParameterParser.ByteArrayToParamObjectValue(dec, decBytes));
            // A three-byte read payload gives its value too.
            Assert.Equal(70000, ParameterParser.ByteArrayToParamObjectValue(new ParamStream(ParamValueType.dec) { ByteSize = 3 }, new byte[] { 0x70, 0x11, 0x01 }));

            // Hex text is widened to ByteSize*2 digits and written low byte first.
            var hex = new ParamStream(ParamValueType.hex) { ByteSize = 4 };
            hex.objVal = Parse(hex, "0x1A2B", ParamObjectMakeRes.Success);
            byte[] hexBytes = ParameterParser.getObjectValueToWriteValue(hex, PARAM_AREA_SEL.Ram);
            Assert.Equal("0x00001A2B", ParameterParser.ByteArrayToParamObjectValue(hex, hexBytes));

            var flag = new ParamStream(ParamValueType.boolean) { ByteSize = 1 };
            flag.objVal = Parse(flag, "TRUE", ParamObjectMakeRes.Success);
            Assert.Equal(new byte[] { 0x01 }, ParameterParser.getObjectValueToWriteValue(flag, PARAM_AREA_SEL.Ram));
            Assert.Equal(true, ParameterParser.ByteArrayToParamObjectValue(flag, new byte[] { 0x01 }));

            // Bad text fails; a value that may be empty comes back null, others get a default.
            Assert.Equal(0, Parse(dec, "12a", ParamObjectMakeRes.Fail));
            Assert.Null(Parse(dec, "12a", ParamObjectMakeRes.Fail, nullable: true));
            Assert.Equal(false, Parse(flag, "yes", ParamObjectMakeRes.Fail));
            Parse(hex, "0x123456789", ParamObjectMakeRes.Fail);   // more digits than 4 bytes hold
            Parse(hex, "0xZZ", ParamObjectMakeRes.Fail);
            Parse(hex, "1A2B", ParamObjectMakeRes.Fail);          // no 0x
            Assert.Null(Parse(dec, " ", ParamObjectMakeRes.Fail, nullable: true));
            Assert.Equal(0, Parse(dec, " ", ParamObjectMakeRes.Success));

            // A range limit applies once either bound is set.
            Assert.False(ParameterParser.GetParamValueRangeLimitState(dec));
            dec.ValRange_Max = 100;
            Assert.True(ParameterParser.GetParamValueRangeLimitState(dec));
        }

        [Fact]
        public void ParameterTextExport_LineHoldsIndexAddressesNameAndValue()
        {
            var gain = new ParamStream(ParamValueType.dec)
            {
                ByteSize = 2,
                ParamPropKeyName = PropDictionaryNameMethod.BuildPropKeyName(7, "Gain"),
                Addr = new AddressInfo { Default = 0x1000, Store = 0x2000, Apply = 0x20003000 },
                objVal = -12,
            };
            var writer = new ParamTextWriterVariable(true);
            writer.StreamAdd(gain);

            // Index, addresses (apply / store / default) and name padded to their column widths, then the value.
            Assert.Equal("7      \tADDR:[0x20003000 / 0x00002000 / 0x00001000]\t\tGain" + new string(' ', 58) + "\t-12", writer.StreamOut(gain.ParamPropKeyName));
        }
    }
}
