/*
 * Decodes the device's table of fixed content packs into typed settings and matches them against
 * the views the program already holds. WorkerDefaultUiSettingRead.Do reads channel info into
 * DefaultUiSettingRead.Ch_Info and the table info into ContentTableInfo. It then reads the packs
 * and hands them to Parsing_MakeContentItems, which slices them into FixedContentPack objects.
 * Channel info must be loaded first, because parsing returns false without it and its counts
 * offset Row and Col. Build_ContentMakeMap tags each saved view NEW_GEN, UPDATE or REMOVE, and
 * UploadPack or getContentItemConvert turn a pack into a UiContentItemV6.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// One 29-byte pack decoded into typed fields; ContentValid turns true only when every check in
    /// the constructor passes, and only valid packs reach ContentPacks.
    /// </summary>
    public class FixedContentPack
    {
        public bool ContentValid { get; set; }
        public int TableLength { get; set; }
        public String TitleName { get; set; }
        public DevOprMode Op { get; set; }
        public UInt32 ReadAddress { get; set; }
        public int DataLength { get; set; }
        public NumberOfBytes Unit { get; set; }
        public NumberBase NumBase { get; set; }
        public Sign DataSign { get; set; }
        /// <summary>
        /// Row and Col keep their default of 1 for GRAPH packs, because only the non-graph branch
        /// of the constructor sets them.
        /// </summary>
        public int Row { get; set; } = 1;
        public int Col { get; set; } = 1; // (Row, Col)
        public RangeInfoV2 NodeRange  { get; set; }
        public UserAccount UserType { get; set; }
        public FixedContentOptionControl OptionCtrl { get; set; }
        /// <summary>
        /// Holds a copy of the input even when a later check fails, unless the input was null;
        /// Lookup_FixedContentList dumps it byte by byte.
        /// </summary>
        public byte[] RawData { get; set; }

        public GraphPrioty GraphType { get; set; }
        /// <summary>
        /// StackedArea stays in place for non-GRAPH packs and whenever byte 23 is not a defined
        /// RenderAs_MultiSeries value.
        /// </summary>
        public Visifire.Charts.RenderAs_MultiSeries KindOfGraph { get; set; } = Visifire.Charts.RenderAs_MultiSeries.StackedArea; // 인터페이스 상 Graph type과 Column은 분리

        Main_App.DataParserClass DataParser = new DataParserClass();

        /// <summary>
        /// Byte layout: 0 header, 1 option bits, 2-11 title, 12 op mode, 13-16 read address, 17-18
        /// length, 19 unit, 20 number base, 21 sign, 22-23 graph kind or row/col, 24-25 range min,
        /// 26-27 range max, 28 tail. The checks run in that order and the first failure returns
        /// early.
        /// </summary>
        public FixedContentPack(byte[] raw_data, ChannelInfoBuff channelInfoBuff, UserAccount make_user)
        {
            // Start invalid so that every early return below leaves ContentValid false and
            // TitleName "ERROR".
            ContentValid = false;
            TitleName = "ERROR";

            // 복사본 생성
            if (raw_data == null) { Console.WriteLine("\t>>>> RawData is NULL"); return; }
            // Copied before the size check, so RawData is set even for a pack of the wrong size.
            RawData = new byte[raw_data.Length];
            Buffer.BlockCopy(raw_data, 0, RawData, 0, raw_data.Length); 
            if (RawData.Length != 29) { Console.WriteLine("\t>>>> Content Pack Size Error : [" + raw_data.Length.ToString() + "] / Definition Size: [" + 29.ToString() + "]"); return; }
                                                                                                         
            // User Type / Admin or Customer (Fixed Item에서 Admin Item은 무조건 보아야 하고, Customer인 경우만 Customer Item을 Visible 한다)
            UserType = UserAccount.GUEST;
            // Header byte 0 and tail byte 28 must form one of these two exact pairs, and the pair
            // picks the pack's account level; any other combination rejects the pack.
            if (raw_data[0] == 91 && raw_data[28] == 181)
            {
                UserType = UserAccount.ADMIN;
            }
            else if (raw_data[0] == 92 && raw_data[28] == 197)
            {
                UserType = UserAccount.CUSTOMER;
            }
            else
            {
                Console.WriteLine("\t>>>> Header Account Error : [" + string.Format("0x{0:X2}", raw_data[0]) + "] / Title : [" + TitleName + "]"); TitleName = "ERROR"; return;
            }
            // A CUSTOMER maker accepts only customer packs, while other makers accept both admin
            // and customer packs.
            if (make_user == UserAccount.CUSTOMER && UserType != UserAccount.CUSTOMER)
            {
                Console.WriteLine("\t>>>> User type Under Admin level >> Header : [" + string.Format("0x{0:X2}", raw_data[0]) + "] / Title : [" + TitleName + "]"); TitleName = "ERROR"; return;
            }

            
            // Byte 1 holds the option bits, tested through FixedContentOptionBit (visible, auto
            // start, zigzag).
            OptionCtrl = new FixedContentOptionControl(raw_data[1]);

            // Title Name
            Byte[] title_string = new byte[10];
            Buffer.BlockCopy(raw_data, 2, title_string, 0, title_string.Length);
            // The decoded title becomes the key in ContentPacks and is later matched against
            // UiContentItemV6.Name.
            TitleName = DataParser.ParsingByteToString(title_string);
            // Operation Mode
            if (raw_data[12] == 1) { Op = DevOprMode.SIMPLE; }
            else if (raw_data[12] == 2) { Op = DevOprMode.NODE; }
            else if (raw_data[12] == 3) { Op = DevOprMode.GRAPH; }
            else { Console.WriteLine("\t>>>> OP Code Error : [" + string.Format("0x{0:X2}", raw_data[12]) + "] / Title : [" + TitleName + "]"); TitleName = "ERROR"; return; }
            // Read Address
            Byte[] read_adderss_raw = new byte[sizeof(UInt32)];
            // Bytes 13-16, decoded as one WORD.
            Buffer.BlockCopy(raw_data, 13, read_adderss_raw, 0, read_adderss_raw.Length);
            ReadAddress = DataParser.ParsingByteToUint32(read_adderss_raw, NumberOfBytes.WORD);
            // Read Length
            Byte[] read_lenght_raw = new byte[sizeof(UInt16)];
            // Bytes 17-18 form the length as an HWORD; it is stored raw and divided by Unit only
            // when copied into a view.
            read_lenght_raw[0] = raw_data[17];
            read_lenght_raw[1] = raw_data[18];
            DataLength = (int)DataParser.ParsingByteToUint32(read_lenght_raw, NumberOfBytes.HWORD);
            // Unit of Length
            if (raw_data[19] == 1) { Unit = NumberOfBytes.BYTE; }
            else if (raw_data[19] == 2) { Unit = NumberOfBytes.HWORD; }
            else if (raw_data[19] == 4) { Unit = NumberOfBytes.WORD; }
            else { Console.WriteLine("\t>>>> Op : [" + Enum.GetName(typeof(DevOprMode), Op) + "] / Title : [" + TitleName + "]"); Console.WriteLine("\t\t\t\t UnitofLength Error : [" + string.Format("0x{0:X2}", raw_data[19]) + "]"); TitleName = "ERROR"; return; }
            // NumberBase
            if (raw_data[20] == 1) { NumBase = NumberBase.Hexadecimal; }
            else if (raw_data[20] == 2) { NumBase = NumberBase.Decimal; }
            else if (raw_data[20] == 4) { NumBase = NumberBase.Binary; }
            else if (raw_data[20] == 8) { NumBase = NumberBase.ASCII; }
            else { Console.WriteLine("\t>>>> Op : [" + Enum.GetName(typeof(DevOprMode), Op) + "] / Title : [" + TitleName + "]"); Console.WriteLine("\t\t\t\t Number Base Error : [" + string.Format("0x{0:X2}", raw_data[20]) + "]"); TitleName = "ERROR"; return; }
            // Data Sign
            if (raw_data[21] == 1) { DataSign = Sign.Signed; }
            else if (raw_data[21] == 2) { DataSign = Sign.Unsigned; }
            else { Console.WriteLine("\t>>>> Op : [" + Enum.GetName(typeof(DevOprMode), Op) + "] / Title : [" + TitleName + "]"); Console.WriteLine("\t\t\t\t Data Sign Error : [" + string.Format("0x{0:X2}", raw_data[21]) + "]"); TitleName = "ERROR"; return; }

            // Graph Type    / Operation Mode == GRAPH인 경우만 사용됨
            // Graph Col     / Operation Mode != GRAPH인 경우만 사용됨
            if (Op == DevOprMode.GRAPH)
            {
                // From 22 to 23 Byte
                try
                {
                    // Any byte other than 1 falls back to SERIES_GRAPH, the same as 0.
                    if (raw_data[22] == 0) { GraphType = GraphPrioty.SERIES_GRAPH; }
                    else if (raw_data[22] == 1) { GraphType = GraphPrioty.TIME_GRAPH; }
                    else { GraphType = GraphPrioty.SERIES_GRAPH; }

                    // Enum.IsDefined guards the cast, so an unknown byte yields StackedArea
                    // instead of an undefined enum value.
                    if (Enum.IsDefined(typeof(Visifire.Charts.RenderAs_MultiSeries), (int)raw_data[23])) { KindOfGraph = (Visifire.Charts.RenderAs_MultiSeries)Enum.ToObject(typeof(Visifire.Charts.RenderAs_MultiSeries), (int)raw_data[23]); }
                    else { KindOfGraph = Visifire.Charts.RenderAs_MultiSeries.StackedArea; }
                }
                catch
                {
                    // Any exception while reading bytes 22-23 resets both graph settings to their
                    // defaults instead of failing the pack.
                    GraphType = GraphPrioty.SERIES_GRAPH;
                    KindOfGraph = Visifire.Charts.RenderAs_MultiSeries.StackedArea;
                }
            }
            else
            {
                // 만일 Col/Row의 최상위 BIT가 1이면 +DrivingCount
                Byte buff = raw_data[22];
                // The raw byte is used as is unless bit 7 is set, in which case Row is recomputed
                // below.
                Row = raw_data[22];

                // With bit 7 set, the low seven bits are added to DrivingCount: 0x83 with
                // DrivingCount 20 gives 3 + 20 = 23. The sum stays a byte, so it wraps past 255:
                // 0x7F with 200 gives 327 - 256 = 71.
                if ((buff & 0x80) > 0) { buff &= 0x7F; buff += (byte)channelInfoBuff.DrivingCount; Row = (int)buff; } // (buff + DrivingCount)

                buff = raw_data[23];
                Col = raw_data[23];
                // Same rule as Row, offset by SensingCount: 0x81 with SensingCount 10 gives Col
                // 11.
                if ((buff & 0x80) > 0) { buff &= 0x7F; buff += (byte)channelInfoBuff.SensingCount; Col = (int)buff; } // (buff + SensingCount)
            }

            // Node Range
            Byte[] node_range_min = new byte[2];
            Buffer.BlockCopy(raw_data, 24, node_range_min, 0, node_range_min.Length);
            // Bytes 24-25 and 26-27 are each read as an HWORD; Lookup_FixedContentList prints both
            // byte orders of these pairs for comparison.
            int node_range_min_val = DataParser.ParsingByteToUnitSingle(node_range_min, NumberOfBytes.HWORD);
            Byte[] node_range_max = new byte[2];
            Buffer.BlockCopy(raw_data, 26, node_range_max, 0, node_range_max.Length);
            int node_range_max_val = DataParser.ParsingByteToUnitSingle(node_range_max, NumberOfBytes.HWORD);
            NodeRange = new RangeInfoV2(false, node_range_min_val, node_range_max_val);

            // 성공
            ContentValid = true;
            // Reached only after every field decoded, so ContentValid true means OptionCtrl and
            // NodeRange are set.
            return;
        }

        // comp_a (LHS)
        // comp_b (RHS)
        private bool rangeInfo_Equals(RangeInfoV2 comp_a, RangeInfoV2 comp_b)
        {
            // Equal only when IsAuto, Max and Min all match; both arguments must be non-null.
            if (comp_a.IsAuto != comp_b.IsAuto) return false;
            if (comp_a.Max != comp_b.Max) return false;
            if (comp_a.Min != comp_b.Min) return false;
            return true;
        }

        /// <summary>
        /// Checks whether a saved view already matches this pack. It needs a valid pack, since
        /// OptionCtrl and NodeRange stay null on packs rejected early. Graph-specific fields are
        /// never compared.
        /// </summary>
        public bool PackEqual(UiContentItemV6 sourceItem)
        {
            if (sourceItem.Name != TitleName) return false;
            if (sourceItem.Op != Op) return false;
            if (sourceItem.Address != ReadAddress) return false;
            if (sourceItem.Unit != Unit) return false;
            if (sourceItem.AutoRunning != OptionCtrl.getOptionState(FixedContentOptionBit.AUTO_START)) { return false; }
            
            // The same quotient that UploadPack and getContentItemConvert write into Length, so a
            // view built from this pack compares equal.
            UInt16 len = (UInt16)(DataLength / (int)Unit);
            if (sourceItem.Length != len) return false;

            // NODE packs compare the node fields; SIMPLE and GRAPH packs compare only the Simple_
            // base and sign.
            if (this.Op == DevOprMode.NODE)
            {
                if (sourceItem.Node_numberBase != this.NumBase) return false;
                if (sourceItem.Node_sign != this.DataSign) return false;
                if (sourceItem.Node_Row != this.Row) return false;
                if (sourceItem.Node_Column != this.Col) return false;
                if (rangeInfo_Equals(sourceItem.Node_ColorRange, this.NodeRange) == false) return false;
            }
            else
            {
                if (sourceItem.Simple_numberBase != this.NumBase) return false;
                if (sourceItem.Simple_sign != this.DataSign) return false;
            }
            
            return true;
        }

        /// <summary>
        /// Merges this pack into a saved view and returns a new item; the result is never null.
        /// With no source, the pack is converted from scratch. An invalid pack yields a stub
        /// carrying only the title. Otherwise the source is cloned and the pack's fields overwrite
        /// it.
        /// </summary>
        public UiContentItemV6 UploadPack(UiContentItemV6 sourceItem)
        {
            UiContentItemV6 retUiContentItemV6 = null;
            try
            {
                if (sourceItem == null)
                {
                    // source item이 없는 경우 fixed content에서 변환한 항목을 반환한다.
                    retUiContentItemV6 = this.getContentItemConvert();

                    // getContentItemConvert returns null for an invalid pack, so a stub named
                    // after the title takes its place.
                    if (retUiContentItemV6 == null)
                    {
                        retUiContentItemV6 = new UiContentItemV6();
                        retUiContentItemV6.Name = this.TitleName;
                    }
                    
                    return retUiContentItemV6;
                }
                else 
                {
                    // An invalid pack must not overwrite a saved view, so only the title is
                    // returned.
                    if (this.ContentValid == false)
                    {
                        retUiContentItemV6 = new UiContentItemV6();
                        retUiContentItemV6.Name = this.TitleName;
                        return retUiContentItemV6;
                    }
                }


                // 복제
                retUiContentItemV6 = UtilityMethod.DeepClone(sourceItem);


                // 덮어쓰기
                retUiContentItemV6.AutoRunning = this.OptionCtrl.getOptionState(FixedContentOptionBit.AUTO_START);


                // TitleName은 default setting에서 가져온 것으로
                retUiContentItemV6.Name = TitleName;

                // 나머지 항목은 본 영역에서 가져온다
                retUiContentItemV6.Op = Op;
                // From here the pack's decoded fields replace those of the clone; fields not
                // assigned keep whatever DeepClone returned for them.
                retUiContentItemV6.Address = ReadAddress;
                retUiContentItemV6.Unit = Unit;
                // Length is the raw byte length divided by Unit's numeric value with integer
                // division, the same as in PackEqual.
                retUiContentItemV6.Length = (UInt16)(DataLength / (int)Unit);

                // (Output, Node, Graph) 및 numberBase 항목들이 각자 운영되고 있어 아래 처럼 임시로 switch 없이 강제로 덮어쓰기하도록 처리함.
                retUiContentItemV6.Simple_sign = DataSign;
                // Sign and base are written into every mode's fields regardless of Op, so
                // switching the view's mode keeps the pack's values.
                retUiContentItemV6.Node_sign = DataSign;
                retUiContentItemV6.Graph_sign = DataSign;

                retUiContentItemV6.Simple_numberBase = NumBase;
                retUiContentItemV6.Node_numberBase = NumBase;

                retUiContentItemV6.Node_Row = Row;
                retUiContentItemV6.Node_Column = Col;
                // NodeRange goes through Clone() instead of being assigned directly.
                retUiContentItemV6.Node_ColorRange = NodeRange.Clone() as RangeInfoV2;

                // The zigzag option bit is copied alongside the graph kind, which only GRAPH packs
                // decode from bytes 22-23.
                retUiContentItemV6.Graph_ZigZag_Enable = OptionCtrl.getOptionState(FixedContentOptionBit.GRAPH_ZIGZAG_ENABLE);
                retUiContentItemV6.Graph_Type = GraphType;
                retUiContentItemV6.Graph_KindOfGraph = KindOfGraph;

                // fcType은 default setting에 설정해둔 값을 그대로 사용하되, fixed content가 설정한 값이 Customer Level인 경우만 Customer Level로 상승시킨다.
                retUiContentItemV6.fcType = (UserType == UserAccount.CUSTOMER ? ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER : ContentType.IS_FIXED_CONTENT_SPEC);

                // 그러나 visibility는 default setting에서 읽은 값 대신 fixed contet 설정값으로 덮어씌워지게 되는데 고정 content는 무조건 visible 하므로 false로 되지 않는다.
                retUiContentItemV6.contentVisibility = ContentVisibility.VISIBLE;
            }
            catch
            {
                // Any exception during the merge yields a stub with the title, or "ERROR" if the
                // title is null.
                retUiContentItemV6 = new UiContentItemV6();
                retUiContentItemV6.Name = TitleName != null ? TitleName : "ERROR";
            }

            // Last guard so callers never receive null.
            if (retUiContentItemV6 == null)
            {
                retUiContentItemV6 = new UiContentItemV6();
                retUiContentItemV6.Name = TitleName != null ? TitleName : "ERROR"; ;
            }

            return retUiContentItemV6;
        }

        /// <summary>
        /// Builds a fresh view from this pack alone with the same field mapping as UploadPack. It
        /// returns null when the pack is invalid.
        /// </summary>
        public UiContentItemV6 getContentItemConvert()
        {
            UiContentItemV6 retUiContentItemV6 = null;

            if (this.ContentValid == false)
            {
                return null;
            }

            retUiContentItemV6 = new UiContentItemV6( );


            // TitleName은 default setting에서 가져온 것으로
            retUiContentItemV6.AutoRunning = OptionCtrl.getOptionState(FixedContentOptionBit.AUTO_START);
            retUiContentItemV6.Graph_ZigZag_Enable = OptionCtrl.getOptionState(FixedContentOptionBit.GRAPH_ZIGZAG_ENABLE);

            retUiContentItemV6.Name = TitleName;

            // 나머지 항목은 본 영역에서 가져온다
            retUiContentItemV6.Op = Op;
            retUiContentItemV6.Address = ReadAddress;
            retUiContentItemV6.Unit = Unit;
            retUiContentItemV6.Length = (UInt16)(DataLength / (int)Unit);

            // (Output, Node, Graph) 및 numberBase 항목들이 각자 운영되고 있어 아래 처럼 임시로 switch 없이 강제로 덮어쓰기하도록 처리함.
            retUiContentItemV6.Simple_sign = DataSign;
            retUiContentItemV6.Node_sign = DataSign;
            retUiContentItemV6.Graph_sign = DataSign;

            retUiContentItemV6.Simple_numberBase = NumBase;
            retUiContentItemV6.Node_numberBase = NumBase;
                
            retUiContentItemV6.Node_Row = Row;
            retUiContentItemV6.Node_Column = Col;
            retUiContentItemV6.Node_ColorRange = NodeRange.Clone() as RangeInfoV2;
            
            retUiContentItemV6.Graph_Type = GraphType;
            retUiContentItemV6.Graph_KindOfGraph = KindOfGraph;

            // fcType은 default setting에 설정해둔 값을 그대로 사용하되, fixed content가 설정한 값이 Customer Level인 경우만 Customer Level로 상승시킨다.
            // 그러나 visibility는 default setting에서 읽은 값 대신 fixed contet 설정값으로 덮어씌워지게 되는데 고정 content는 무조건 visible 하므로 false로 되지 않는다.
            retUiContentItemV6.fcType = ContentType.IS_FIXED_CONTENT_SPEC;

            // Only customer packs are raised to the customer content type; admin packs keep
            // IS_FIXED_CONTENT_SPEC.
            if (UserType == UserAccount.CUSTOMER)
            {
                retUiContentItemV6.fcType = ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER;
            }
            
            // Fixed content is always made visible here; hiding is decided earlier by the VISIBLE
            // bit in Build_ContentMakeMap.
            retUiContentItemV6.contentVisibility = ContentVisibility.VISIBLE;

            return retUiContentItemV6;
        }
    }

    /// <summary>
    /// Channel counts and auto-tune words read from the device; the counts offset a pack's Row and
    /// Col when bit 7 of bytes 22 or 23 is set.
    /// </summary>
    public class ChannelInfoBuff
    {
        public int DrivingCount { get; set; }
        public int SensingCount { get; set; }
        public UInt32 AutoTuneInfo { get; set; }
        public UInt32 AutoTuneFreq { get; set; }
        /// <summary>
        /// Set only by a successful update_Channel_Info; Parsing_MakeContentItems refuses to run
        /// until it is true.
        /// </summary>
        private bool ch_update_loaded;

        public ChannelInfoBuff()
        {
            // Counts of 1 apply until the device's values are loaded.
            DrivingCount = 1;
            SensingCount = 1;
            AutoTuneInfo = 0;
            AutoTuneFreq = 0;
            ch_update_loaded = false;
        }

        public bool get_channelUpdateLoadedState() { return ch_update_loaded; }

        /// <summary>
        /// Splits rawValues into four consecutive 4-byte words: driving count, sensing count,
        /// auto-tune info, auto-tune frequency. Each word is decoded as a WORD. Fewer than 16 bytes
        /// returns false and changes nothing. Bytes past 16 are ignored, and a null array throws
        /// when its Length is read.
        /// </summary>
        public bool update_Channel_Info(byte[] rawValues)
        {
            if (rawValues.Length < 16)
            {
                return false;
            }


            // 4Byte의 배수로 오는 배열을 4Byte단위로 끊어서 각 관련 변수에 배정해 준다.
            Byte[] driving = new byte[sizeof(UInt32)];
            Byte[] sensing = new byte[sizeof(UInt32)];
            Byte[] autoTuneInfo = new byte[sizeof(UInt32)];
            Byte[] autoTuneFreq = new byte[sizeof(UInt32)];
            DataParserClass parser = new DataParserClass();

            // Advances by 4 after each word, giving offsets 0, 4, 8 and 12.
            int read_offset = 0;
            if (rawValues.Length >= (read_offset + sizeof(UInt32)))
            {
                Buffer.BlockCopy(rawValues, read_offset, driving, 0, sizeof(UInt32));
                read_offset += sizeof(UInt32);
            }
            else
            {
                return false;
            }

            if (rawValues.Length >= (read_offset + sizeof(UInt32)))
            {
                Buffer.BlockCopy(rawValues, read_offset, sensing, 0, sizeof(UInt32));
                read_offset += sizeof(UInt32);
            }
            else
            {
                return false;
            }

            if (rawValues.Length >= (read_offset + sizeof(UInt32)))
            {
                Buffer.BlockCopy(rawValues, read_offset, autoTuneInfo, 0, sizeof(UInt32));
                read_offset += sizeof(UInt32);
            }
            else
            {
                return false;
            }

            if (rawValues.Length >= (read_offset + sizeof(UInt32)))
            {
                Buffer.BlockCopy(rawValues, read_offset, autoTuneFreq, 0, sizeof(UInt32));
                read_offset += sizeof(UInt32);
            }
            else
            {
                return false;
            }

            // The properties are assigned only after all four words were copied, so a short buffer
            // never leaves them half updated.
            DrivingCount = (int)parser.ParsingByteToUint32(driving, NumberOfBytes.WORD);
            SensingCount = (int)parser.ParsingByteToUint32(sensing, NumberOfBytes.WORD);
            AutoTuneInfo = parser.ParsingByteToUint32(autoTuneInfo, NumberOfBytes.WORD);
            AutoTuneFreq = parser.ParsingByteToUint32(autoTuneFreq, NumberOfBytes.WORD);
            ch_update_loaded = true;

            // Console log of the loaded channel values.
            Console.WriteLine("-----------------------------------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("\t [ C H A N N E L   I N F O R M A T I O N   U P D A T E  ]");
            Console.WriteLine("\t\t Driving Channel Count : " + DrivingCount.ToString());
            Console.WriteLine("\t\t Sensing Channel Count : " + SensingCount.ToString());
            Console.WriteLine("\t\t Sensing Channel Count : " + AutoTuneInfo.ToString());
            Console.WriteLine("\t\t Sensing Channel Count : " + AutoTuneFreq.ToString());
            Console.WriteLine("");
            Console.WriteLine("-----------------------------------------------------------------------");
            return true;
        }
    }

    /// <summary>
    /// Holds the packs parsed from one device read and the actions they imply for the saved views
    /// in SourceContentList.
    /// </summary>
    public class DefaultUiSettingRead
    {
        private int RetryCommunication;
        public FlashRunningStateInfo currDevInfo { get; set; }
        public FixedLayout_Content_Table_Info ContentTableInfo { get; set; }
        /// <summary>
        /// Valid packs keyed by their decoded title; when titles repeat, the first pack wins.
        /// </summary>
        public Dictionary<String, FixedContentPack> ContentPacks { get; set; }
        // sourceRef과 contentTitle이 일치하고 fixed content option의 visible 조건 확인후 true한 항목들으로 UiContent_fromRef_map_make(리스트 참조)를 수행한다.
        public Dictionary<String, FixedContentPack> UpdateContentList { get; set; }
        /// <summary>
        /// Packs that failed decoding, keyed by title; most failures share the key "ERROR", so only
        /// the first of them is kept.
        /// </summary>
        public Dictionary<String, FixedContentPack> InvalidPacks { get; set;  }
        /// <summary>
        /// Action per saved view name, rebuilt at the end of each successful
        /// Parsing_MakeContentItems.
        /// </summary>
        public Dictionary<String, FixedContentActionType> ReinitContentInfo { get; set; }
        /// <summary>
        /// Both collectors return new lists, so callers may change them without touching
        /// ContentPacks.
        /// </summary>
        public List<FixedContentPack> getContentListCollector() { return new List<FixedContentPack>(ContentPacks.Values); }
        public List<string> getContentTitleNameCollector() { return new List<string>(ContentPacks.Keys); }

        public ChannelInfoBuff Ch_Info { get; set; }

        /// <summary>
        /// Slices rawPacket into TableCount entries of TableSize bytes and builds a
        /// FixedContentPack from each. Entries are filtered by account, valid packs go to
        /// ContentPacks, and ReinitContentInfo is rebuilt against SourceContentList. It needs
        /// ContentTableInfo to be set.
        /// </summary>
        public bool Parsing_MakeContentItems(byte[] rawPacket, UserAccount user)
        {
            // 준비
            ContentPacks.Clear();
            InvalidPacks.Clear();

            // Checked after clearing, so a refused call leaves both dictionaries empty.
            if (Ch_Info.get_channelUpdateLoadedState() == false) { return false; }

            Debug_Print.Byte_Array("Default UI Packet", rawPacket, ContentTableInfo.TableSize);

            // 추출
            int csOffset = 0;
            // Entry i starts at i * TableSize: with TableSize 29, entry 2 starts at offset 58.
            for (int index = 0; index < ContentTableInfo.TableCount; index++) 
            {
                Byte[] rawdata = new byte[ContentTableInfo.TableSize];

                // A packet too short for the next entry returns false; entries already added stay
                // in the dictionaries and ReinitContentInfo is not rebuilt.
                if (rawPacket.Length < (csOffset + ContentTableInfo.TableSize)) return false;
                Buffer.BlockCopy(rawPacket, csOffset, rawdata, 0, rawdata.Length);

                // Only 29-byte entries get the account filter; entries of any other size go
                // straight to the constructor, which rejects them as "ERROR".
                if (rawdata.Length == 29)
                {
                    UserAccount tmpUserType = UserAccount.GUEST;
                    string titleName = "";

                    if (rawdata[0] == 91 && rawdata[28] == 181)
                    {
                        tmpUserType = UserAccount.ADMIN;

                        if (user == UserAccount.BEGIN_CUSTOMER) { tmpUserType = UserAccount.BEGIN_CUSTOMER; }

                        Byte[] title_string = new byte[10];

                        DataParserClass parser = new DataParserClass();
                        Buffer.BlockCopy(rawdata, 2, title_string, 0, title_string.Length);
                        titleName = parser.ParsingByteToString(title_string);
                        // The account suffix appears only in the console line; the pack's own
                        // TitleName, which becomes its key, has no suffix.
                        titleName = titleName + "-" + "[" + "ADMIN" + "]";
                        Console.WriteLine("\tDefault UI Item >>> " + titleName);
                    }
                    else if (rawdata[0] == 92 && rawdata[28] == 197)
                    {
                        tmpUserType = UserAccount.CUSTOMER;

                        Byte[] title_string = new byte[10];

                        DataParserClass parser = new DataParserClass();
                        Buffer.BlockCopy(rawdata, 2, title_string, 0, title_string.Length);
                        titleName = parser.ParsingByteToString(title_string);
                        titleName = titleName + "-" + "[" + "CUSTOMER" + "]";
                        Console.WriteLine("\tDefault UI Item >>> " + titleName);
                    }
                    else
                    {
                        // An unknown header/tail skips the entry without adding it to
                        // InvalidPacks.
                        Console.WriteLine("\t>>>> Header/Tail Error : [" + string.Format("0x{0:X2}", rawdata[0]) + "]");
                        csOffset += ContentTableInfo.TableSize;
                        continue;
                    }

                    // Customer면서 Default UI가 ADMIN이면 탈락
                    if (user != UserAccount.GUEST)
                    {
                        // GUEST, BEGIN_CUSTOMER and ADMIN users see every pack; any other user,
                        // such as CUSTOMER, keeps only customer packs.
                        if (user != UserAccount.BEGIN_CUSTOMER && user != UserAccount.ADMIN)
                        {
                            if (tmpUserType != UserAccount.CUSTOMER)
                            {
                                Console.WriteLine("\t>>>> User type Under Admin level");
                                csOffset += ContentTableInfo.TableSize;
                                continue;
                            }
                        }
                    }
                }

                // The constructor repeats the header and account checks itself, with the caller's
                // account.
                FixedContentPack aPack = new FixedContentPack(rawdata, Ch_Info, user);
                if (aPack.ContentValid == true)
                {
                    // When titles repeat, the first valid pack is kept and later ones are dropped
                    // silently.
                    if (ContentPacks.ContainsKey(aPack.TitleName) == false) { ContentPacks.Add(aPack.TitleName, aPack); }
                }
                else
                {
                    if (aPack.TitleName == null) aPack.TitleName = "Unknown-" + index.ToString();

                    if (InvalidPacks.ContainsKey(aPack.TitleName) == false) { InvalidPacks.Add(aPack.TitleName, aPack); }
                }

                csOffset += ContentTableInfo.TableSize;
            }

            // 완료
            ReinitContentInfo = new Dictionary<string, FixedContentActionType>(Build_ContentMakeMap(SourceContentList));

            // ReinitContentInfo was rebuilt just above, from the packs of this call.
            return true;
        }
        /// <summary>
        /// Replaced in the constructor by a copy of remainContent; Parsing_MakeContentItems
        /// compares the packs against this list.
        /// </summary>
        public List<UiContentItemV6> SourceContentList = new List<UiContentItemV6>();

        /// <summary>
        /// ContentTableInfo stays null until the worker reads a valid table info, and
        /// Parsing_MakeContentItems dereferences it.
        /// </summary>
        public DefaultUiSettingRead(List<UiContentItemV6> remainContent)
        {
            // 필요한 변수 초기화
            RetryCommunication = 0;
            currDevInfo = new FlashRunningStateInfo();
            ContentTableInfo = null;
            ContentPacks = new Dictionary<string, FixedContentPack>();
            UpdateContentList = new Dictionary<string, FixedContentPack>();
            InvalidPacks = new Dictionary<string, FixedContentPack>();
            SourceContentList = new List<UiContentItemV6>(remainContent);
            ReinitContentInfo = new Dictionary<string, FixedContentActionType>();

            Ch_Info = new ChannelInfoBuff( );
        }

        /// <summary>
        /// Decides per saved view what the new packs mean. Non-fixed views get NEW_GEN. A fixed
        /// view gets UPDATE only when a pack with its name exists, has the VISIBLE bit set and has
        /// the same Op. Otherwise it gets REMOVE. Names in refList must be distinct, since
        /// Dictionary.Add throws on a repeated key.
        /// </summary>
        private Dictionary<String, FixedContentActionType> Build_ContentMakeMap(List<UiContentItemV6> refList)
        {
            List<UiContentItemV6> tmp = new List<UiContentItemV6>(refList);
            Dictionary<String, FixedContentActionType> tmpTitleMake = new Dictionary<String, FixedContentActionType>();
            tmpTitleMake.Clear();

            // Rebuilt together with the returned map, so it holds exactly the packs behind UPDATE
            // entries.
            UpdateContentList.Clear();

            foreach (UiContentItemV6 a in tmp)
            {
                // Views that are not fixed content keep NEW_GEN and are never looked up.
                FixedContentActionType tmpEnum = FixedContentActionType.NEW_GEN;

                // fixed generation인 경우만 변경을 체크한다.
                if (a.fcType == ContentType.IS_FIXED_CONTENT_SPEC || a.fcType == ContentType.IS_FIXED_CONTENT_SPEC_CUSTOMER  )
                {
                    // Looked up by the view's Name, which must equal the pack's decoded title
                    // without any account suffix.
                    FixedContentPack tmpContentRef;
                    // 만일 Default UI파일에서 읽어온 Fixed content가 유이하고
                    if (ContentPacks.TryGetValue(a.Name, out tmpContentRef) == true)
                    {
                        // fixedContent 설정보기에서 visible = 1로 진단되는 경우
                        if (tmpContentRef.OptionCtrl.getOptionState(FixedContentOptionBit.VISIBLE) == true)
                        {
                            // fixed content 설정과 default UI정보가 동일한 경우
                            if (a.Op == tmpContentRef.Op)
                            {
                                // A matching pack whose mode differs cannot update the view in
                                // place, so that case falls to REMOVE.
                                tmpEnum = FixedContentActionType.UPDATE;
                                UpdateContentList.Add(a.Name, tmpContentRef);
                            }
                            else
                            {
                                // Hidden packs and fixed views with no pack of their name are
                                // removed as well.
                                tmpEnum = FixedContentActionType.REMOVE;
                            }
                        }
                        else
                        {
                            tmpEnum = FixedContentActionType.REMOVE;
                        }
                    }
                    else
                    {
                        tmpEnum = FixedContentActionType.REMOVE;
                    }
                }

                tmpTitleMake.Add(a.Name, tmpEnum);
            }

            return tmpTitleMake;
        }

        /// <summary>
        /// Console dump of the last parse: the action per saved view, then each valid pack's raw
        /// bytes in rows of rawDataAlign, then its decoded fields.
        /// </summary>
        public void Lookup_FixedContentList(int rawDataAlign = 30)
        {
            DataParserClass parser = new DataParserClass();

            Console.WriteLine("-----------------------------------------------------------------------");
            Console.WriteLine("");
            Console.WriteLine("\t [ D E F A U L T   U I   S E T T I N G   L O A D  ]");
            Console.WriteLine("");
            Console.WriteLine("\t\t Update(Change) Source Content");

            foreach (KeyValuePair<String, FixedContentActionType> anItem_make in ReinitContentInfo)
            {
                Console.WriteLine("\t\t\t [" + Enum.GetName(typeof(FixedContentActionType), anItem_make.Value) + "] \t/ Title : [" + anItem_make.Key + "]");
            }
            Console.WriteLine("");

            Console.WriteLine("\t\t Default UI Content : [" + ContentPacks.Count.ToString() + "]");
            foreach (KeyValuePair<String, FixedContentPack> a in ContentPacks)
            {   // 고정컨텐츠 출력
                Console.WriteLine("\t\t\t[" + a.Key + "]" + "RawData Size :(" + a.Value.RawData.Length.ToString() + ")");

                string s = "";
                // The pending row is printed whenever i is a multiple of rawDataAlign, so an empty
                // line comes first; 29 bytes with the default 30 give an empty line followed by
                // one row.
                for (int i = 0; i < a.Value.RawData.Length; i++)
                {
                    // 출력테이블 형식 맞추기
                    if ((i % rawDataAlign) == 0)
                    {
                        Console.WriteLine("\t\t\t\t" + s);
                        s = "";
                    }

                    if (i < a.Value.RawData.Length) s += string.Format("{0:X02} ", a.Value.RawData[i]);
                    else s += "?? ";
                }
                Console.WriteLine("\t\t\t\t" + s);
                Console.WriteLine("\t\t\t---------------");
                Console.WriteLine("\t\t\t ");

                String tmpTitleName = a.Key;
                String tmpOpName = Enum.GetName(typeof(DevOprMode), a.Value.Op);
                String tmpReadAddress = string.Format("{0:X08} ", a.Value.ReadAddress);
                String tmpReadLen = a.Value.DataLength.ToString();
                String tmpUnit = Enum.GetName(typeof(NumberOfBytes), a.Value.Unit);
                String tmpNumBase = Enum.GetName(typeof(NumberBase), a.Value.NumBase);
                String tmpDataSign = Enum.GetName(typeof(Sign), a.Value.DataSign);
                String tmpRow = a.Value.Row.ToString();
                String tmpCol = a.Value.Col.ToString();
                String tmpRangeMin = a.Value.NodeRange.Min.ToString();
                String tmpRangeMax = a.Value.NodeRange.Max.ToString();

                // 고정컨텐츠 해석
                Console.WriteLine("\t\t\t\t\t Title : [" + tmpTitleName + "] / " + "OpCode : [" + tmpOpName + "]");
                Console.WriteLine("\t\t\t\t\t\t Read Addr : [" + tmpReadAddress + "] / Read Length : [" + tmpReadLen + "]");
                Console.WriteLine("\t\t\t\t\t\t Unit : [" + tmpUnit + "] / NuberBase : [" + tmpNumBase + "] / DataSign : [" + tmpDataSign + "]");
                Console.WriteLine("\t\t\t\t\t\t Row : [" + tmpRow + "] / Col : [" + tmpCol + "]");
                Console.WriteLine("\t\t\t\t\t\t Range -> Min : [" + tmpRangeMin + "] / Max : [" + tmpRangeMax + "]");

                // 일반 우회
                Byte[] nodeMinByte = new byte[2]; nodeMinByte[0] = a.Value.RawData[25]; nodeMinByte[1] = a.Value.RawData[24];
                // The min bytes 24-25 are decoded in both orders and shown as signed 16-bit values
                // for comparison with NodeRange.Min.
                Byte[] nodeMinByteReverse = new byte[2]; nodeMinByteReverse[0] = a.Value.RawData[24]; nodeMinByteReverse[1] = a.Value.RawData[25];
                Int16 nodeMinValTest = (Int16)parser.ParsingByteToUnitSingle(nodeMinByte, NumberOfBytes.HWORD);
                Int16 nodeMinValTestR = (Int16)parser.ParsingByteToUnitSingle(nodeMinByteReverse, NumberOfBytes.HWORD);
                Console.WriteLine("\t\t\t\t\t\t\t LittleEndian([25]&[24]) [ M I N ] -> H : " + string.Format("0x{0:X4}", nodeMinValTest) + "/ D : " + nodeMinValTest.ToString());
                Console.WriteLine("\t\t\t\t\t\t\t BigEndian([24]&[25]) [ M I N ] -> H : " + string.Format("0x{0:X4}", nodeMinValTestR) + "/ D : " + nodeMinValTestR.ToString());

                // The same comparison for the max bytes 26-27.
                Byte[] nodeMaxByte = new byte[2]; nodeMaxByte[0] = a.Value.RawData[27]; nodeMaxByte[1] = a.Value.RawData[26];
                Byte[] nodeMaxByteReverse = new byte[2]; nodeMaxByteReverse[0] = a.Value.RawData[26]; nodeMaxByteReverse[1] = a.Value.RawData[27];
                Int16 nodeMaxValTest = (Int16)parser.ParsingByteToUnitSingle(nodeMaxByte, NumberOfBytes.HWORD);
                Int16 nodeMaxValTestR = (Int16)parser.ParsingByteToUnitSingle(nodeMaxByteReverse, NumberOfBytes.HWORD);
                Console.WriteLine("\t\t\t\t\t\t\t LittleEndian([25]&[24]) [ M A X ] -> H : " + string.Format("0x{0:X4}", nodeMaxValTest) + "/ D : " + nodeMaxValTest.ToString());
                Console.WriteLine("\t\t\t\t\t\t\t BigEndian([24]&[25]) [ M A X ] -> H : " + string.Format("0x{0:X4}", nodeMaxValTestR) + "/ D : " + nodeMaxValTestR.ToString());
                Console.WriteLine("\t\t\t---------------");
            }
        }
    }

    /// <summary>
    /// What the device's table does to a saved view: NEW_GEN keeps a view that is no fixed content,
    /// UPDATE renews a fixed view from its pack, REMOVE closes a fixed view the table no longer shows.
    /// </summary>
    public enum FixedContentActionType
    {
        NEW_GEN,
        UPDATE,
        REMOVE,
    }

    /// <summary>
    /// Bits of a pack's option byte (byte 1), counted from bit 0.
    /// </summary>
    public enum FixedContentOptionBit
    {
        /// <summary>
        /// AUTO_START and GRAPH_ZIGZAG_ENABLE take the implicit values 1 and 2, so their masks are
        /// 0x02 and 0x04.
        /// </summary>
        VISIBLE = 0,
        AUTO_START,
        GRAPH_ZIGZAG_ENABLE,
    }

    /// <summary>
    /// Wraps a pack's option byte and answers bit queries on it; the byte is fixed at construction.
    /// </summary>
    public class FixedContentOptionControl
    {
        private byte option;

        public FixedContentOptionControl(byte option)
        {
            this.option = option;
        }

        /// <summary>
        /// Tests bit (int)bit: option 0x05 gives VISIBLE true, AUTO_START false,
        /// GRAPH_ZIGZAG_ENABLE true.
        /// </summary>
        public bool getOptionState(FixedContentOptionBit bit)
        {
            return (option & (1 << (int)bit)) != 0;
        }
    }

    /// <summary>
    /// The table info at OfficialFixedInfos.TABLE_INFO_ADDRESS: header 0x5A, the number of packs, the
    /// size of one pack, four reserved bytes, tail 0xA5.
    /// </summary>
    public class FixedLayout_Content_Table_Info
    {
        /// <summary>
        /// Both values come from single bytes of the table info, so each lies in 0..255.
        /// </summary>
        public int TableCount { get; set; }
        public int TableSize { get; set; }
    }

    /// <summary>
    /// The start-up read of the device's default views: channel info, table info, parameter sheet
    /// version, then the content packs, which follow the parameter sheet information, parsed for the
    /// given account. SUCCESS once the packs are parsed.
    /// </summary>
    public class WorkerDefaultUiSettingRead : CustomWorker_Base
    {
        /// <summary>
        /// Raised once at the end of Do with SUCCESS or FAIL and no data.
        /// </summary>
        public override event EventHandler OnWorkerComplete;

        private DefaultUiSettingRead DefaultUi;
        private TuningParamSheetVersion ParamSheetVersion;
        private UserAccount User;

        public WorkerDefaultUiSettingRead(DefaultUiSettingRead defaultUi, TuningParamSheetVersion paramSheetVersion, UserAccount user)
        {
            DefaultUi = defaultUi;
            ParamSheetVersion = paramSheetVersion;
            User = user;
        }

        /// <summary>
        /// Each read depends on the previous ones: without channel info parsing returns false, and
        /// without a valid table info no packs are read.
        /// </summary>
        public override void Do()
        {
            // A failed read leaves Ch_Info unloaded, which later makes Parsing_MakeContentItems
            // return false and the worker report FAIL.
            WorkerResult read = this.Read(OfficialFixedInfos.ADDR_CHANNEL_INFO_BUFFER, OfficialFixedInfos.CHANNEL_INFO_READ_LENGTH);
            if (read.IsSuccess == Touch_Comm_result.SUCCESS)
                DefaultUi.Ch_Info.update_Channel_Info(read.resultData);

            read = this.Read(OfficialFixedInfos.TABLE_INFO_ADDRESS, OfficialFixedInfos.TABLE_INFO_SIZE);
            // The table info counts only when both header and tail match; otherwise
            // ContentTableInfo keeps its earlier value and parsing is skipped.
            bool tableValid = read.IsSuccess == Touch_Comm_result.SUCCESS
                && read.resultData[0] == OfficialFixedInfos.TABLE_INFO_HEADER
                && read.resultData[OfficialFixedInfos.TABLE_INFO_SIZE - 1] == OfficialFixedInfos.TABLE_INFO_TAIL;
            if (tableValid)
                DefaultUi.ContentTableInfo = new FixedLayout_Content_Table_Info() { TableCount = read.resultData[1], TableSize = read.resultData[2] };

            // The version update is independent of the outcome; a failed read only skips it.
            read = this.Read(OfficialFixedInfos.PARAM_SHEET_VER_ADDRESS, OfficialFixedInfos.PARAM_SHEET_INFO_SIZE);
            if (read.IsSuccess == Touch_Comm_result.SUCCESS)
                ParamSheetVersion.UpdateTuningParamVersion(new List<byte>(read.resultData));

            bool parsed = false;
            if (tableValid)
            {
                // The packs are read right after the parameter sheet information; e.g. 5 packs of
                // 29 bytes need 145 bytes.
                int packsLength = DefaultUi.ContentTableInfo.TableCount * DefaultUi.ContentTableInfo.TableSize;
                // An empty table is read as no packs, so every saved fixed view comes out REMOVE.
                read = packsLength > 0 ? this.Read(OfficialFixedInfos.PARAM_SHEET_VER_ADDRESS + OfficialFixedInfos.PARAM_SHEET_INFO_SIZE, packsLength)
                                       : new WorkerResult(Touch_Comm_result.SUCCESS, new byte[0]);
                // SUCCESS requires both the pack read and the parse to succeed.
                parsed = read.IsSuccess == Touch_Comm_result.SUCCESS && DefaultUi.Parsing_MakeContentItems(read.resultData, User);
            }

            if (OnWorkerComplete != null)
                OnWorkerComplete(this, new WorkerResult(parsed ? Touch_Comm_result.SUCCESS : Touch_Comm_result.FAIL, null));
        }
    }
}
