/*
 * Lays parameters out as tab-separated text lines with aligned columns: index, an optional address
 * block, name and value. StreamClear resets the store and builds a header row. Each StreamAdd
 * stores one line's pieces and widens the index and address columns when a longer entry arrives.
 * Padding is applied only when a line is written, so lines reflect the widest entry added so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    public class ParamTextWriterVariable
    {
        Dictionary<string, ParamTextStream> Items = new Dictionary<string, ParamTextStream>();
        DataParserClass DataParser = new DataParserClass();

        /// <summary>
        /// Holds the header row. It also sets the starting column widths, because its labels are
        /// counted like any other entry.
        /// </summary>
        private ParamTextStream FormStream;

        private bool AddressPrint;

        /// <summary>
        /// These widths only grow. StreamRemove does not shrink them, so removed entries still
        /// affect the padding.
        /// </summary>
        public int IdxNumberLengthMaximum { get; set; }
        public int NameLengthMaximum { get; set; }
        public int AddressLengthMaximum { get; set; }
        private static readonly int FIXED_PARAM_NAME_MAX_LENGTH = 60;
        private const string EMPTY_SPACE_STR = " ";
        private const string NAME_END_SPACE_STR = "  ";
        
        public ParamTextWriterVariable(bool addrPrint)
        {
            DataParser = new DataParserClass();
            AddressPrint = addrPrint;
            
            StreamClear();
        }

        public void StreamClear()
        {
            Items = new Dictionary<string, ParamTextStream>();
            Items.Clear();
            IdxNumberLengthMaximum = 0;
            NameLengthMaximum = 0;
            AddressLengthMaximum = 0;
            //Form 주소처리
            FormStream = new ParamTextStream();
            FormStream.IdxString = "[Index]";
            // The "[Index]" label sets the index column to at least 7 characters.
            IdxNumberLengthMaximum = Math.Max(IdxNumberLengthMaximum, FormStream.IdxString.Length);
            FormStream.ParamTextStreamPropKeyName = "[Parameter Name]";
            // The name column is fixed at 60, whatever the names are. A longer name is not padded
            // and pushes the value column out.
            NameLengthMaximum =FIXED_PARAM_NAME_MAX_LENGTH;
            {
                FormStream.Address_Apply = "Apply";
                FormStream.Address_Store = "Store";
                FormStream.Address_Default = "Default";
                FormStream.AddrString = OutAddrString(FormStream.Address_Apply, FormStream.Address_Store, FormStream.Address_Default);
                AddressLengthMaximum = Math.Max(AddressLengthMaximum, FormStream.AddrString.Length);
            }
            FormStream.ObjectString = "[Set Value]";
        }

        public void StreamAdd(ParamStream paramItem)
        {
            ParamTextStream addStream = new ParamTextStream();
            addStream = default(ParamTextStream);
            // The index and display name are both derived from the parameter's key name.
            addStream.IdxString = PropDictionaryNameMethod.GetPropIndexFromPropKeyName(paramItem.ParamPropKeyName).ToString();
            IdxNumberLengthMaximum = Math.Max(IdxNumberLengthMaximum, addStream.IdxString.Length);
            addStream.ParamTextStreamPropKeyName = PropDictionaryNameMethod.GetOrgNameFromPropKeyName(paramItem.ParamPropKeyName);
            NameLengthMaximum = FIXED_PARAM_NAME_MAX_LENGTH;
            {
                addStream.Address_Apply = DataParser.ValueToString((int)paramItem.Addr.Apply, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.WORD);
                addStream.Address_Store = DataParser.ValueToString((int)paramItem.Addr.Store, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.WORD);
                addStream.Address_Default = DataParser.ValueToString((int)paramItem.Addr.Default, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.WORD);
                addStream.AddrString = OutAddrString(addStream.Address_Apply, addStream.Address_Store, addStream.Address_Default);
                AddressLengthMaximum = Math.Max(AddressLengthMaximum, addStream.AddrString.Length);
            }
            addStream.ObjectString = ParameterParser.ParamObjectValueToString(paramItem.objVal);

            // Lines are keyed by ParamPropKeyName, so adding the same key twice makes Add throw.
            Items.Add(paramItem.ParamPropKeyName, addStream);
        }
        
        public string StreamFormOut()
        {
            return Out_ParamText(FormStream);
        }
        
        public string StreamOut(string streamKey)
        {
            ParamTextStream streamOut;
            // An unknown key gives null instead of a line.
            string rtnVal = null;
            if (Items.TryGetValue(streamKey, out streamOut) == true)
            {
                rtnVal = Out_ParamText(streamOut);
            }
            return rtnVal;
        }
        public void StreamRemove(string key)
        {
            if(Items.ContainsKey(key) == true)
            {
                Items.Remove(key);
            }
        }

        private string OutAddrString(string addrApp, string addrStore, string addrDefault)
        {
            string addrStr = "ADDR:[";
            addrStr += addrApp + " / " + addrStore + " / " + addrDefault;
            addrStr += "]";
            return addrStr;
        }

        /// <summary>
        /// Each field is padded with spaces to its column width and followed by a tab. For example,
        /// index "12" in a 7-wide column gets 5 spaces. The address block is included only when
        /// address printing was requested at construction. The name gets its padding plus two
        /// spaces before the value.
        /// </summary>
        private string Out_ParamText(ParamTextStream paramText)
        {
            string outString = null;
            string fillupString = "";
            outString = "";
            fillupString = "";
            outString += paramText.IdxString;
            if (paramText.IdxString.Length < IdxNumberLengthMaximum)
            {
                for (int i = 0; i < (IdxNumberLengthMaximum - paramText.IdxString.Length); i++) { fillupString += EMPTY_SPACE_STR; }
            }
            outString += fillupString;
            if (AddressPrint == true)
            {
                fillupString = "";
                outString += "\t";
                outString += paramText.AddrString;
                if (paramText.AddrString.Length < AddressLengthMaximum)
                {
                    for (int i = 0; i < (AddressLengthMaximum - paramText.AddrString.Length); i++) { fillupString += EMPTY_SPACE_STR; }
                }
                outString += fillupString;
                outString += "\t";
            }
            fillupString = "";
            outString += "\t";
            outString += paramText.ParamTextStreamPropKeyName;
            if (paramText.ParamTextStreamPropKeyName.Length < NameLengthMaximum)
            {
                for (int i = 0; i < (NameLengthMaximum - paramText.ParamTextStreamPropKeyName.Length); i++) { fillupString += EMPTY_SPACE_STR; }
            }
            outString += fillupString;
            outString += NAME_END_SPACE_STR;
            outString += "\t";
            outString += paramText.ObjectString;
            return outString;
        }
    }
}
