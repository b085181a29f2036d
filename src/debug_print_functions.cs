/*
 * Writes diagnostic text to the console. Byte, int and double arrays, byte lists and addresses are
 * turned into hex or decimal rows, UI item collections and window geometry are listed, and two
 * timer classes report how long a stretch of code took. Most array dumps share one pattern: a row
 * string is built entry by entry, written out and cleared whenever the index is a multiple of the
 * align value, and the leftover row is written after the loop. The static printers keep no state
 * between calls. Each timer instance owns one stopwatch and a current label, so its Start call
 * must come before its Stop call to measure anything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// Every method here writes straight to standard output and keeps no data between calls, so
    /// calls can be made in any order.
    /// </summary>
    public static class Debug_Print
    {
        
        /// <summary>
        /// Writes the given text unchanged on its own line; no time stamp or prefix is added to it.
        /// </summary>
        public static void  TimeStampLogOutput(string src)
        {
            Console.WriteLine(src);
        }

        /// <summary>
        /// Frames the header between two star rules so a load point stands out in a long console
        /// log.
        /// </summary>
        public static void ControlLoadedPoint(string Header)
        {
            Console.WriteLine("******************************************************************************");
            Console.WriteLine("Loaded Action :: [" + Header + "]*******");
            Console.WriteLine("******************************************************************************");
        }

        /// <summary>
        /// Prints the address and all bytes through a single WriteLine call. Rows are split by
        /// embedding a newline and three tabs before every index that is a nonzero multiple of
        /// align, so with 40 bytes and align 32 the first row holds 32 bytes and the second holds
        /// 8. A null array prints NULL with the count shown as "-". An align of zero makes the
        /// modulo throw DivideByZeroException as soon as the array has any bytes.
        /// </summary>
        public static void UsbComm_Result(string Debug_Header, UInt32 addr, byte[] unit, int align=32)
        {
            // X08 pads to eight hex digits, so 0x1F prints as 0x0000001F followed by a space.
            string addr_text = string.Format("0x{0:X08} ", addr);

            string payload = "";
            string dataCount = "";

            if (null != unit)
            {
                for (int index = 0; index < unit.Length; index++)
                {
                    // The index > 0 test keeps the first row from starting with a line break.
                    if (0 == (index % align) && (index > 0))
                    {
                        payload += "\n\t\t\t";
                    }
                    if (index < unit.Length)
                    {
                        payload += string.Format("{0:X02} ", unit[index]);
                    }
                    else
                    {
                        payload += "?? ";
                    }

                }
                dataCount = unit.Length.ToString();
            }
            else
            {
                payload = "NULL";
                dataCount = "-";
            }
          

            Console.WriteLine("****[" + Debug_Header + "]Address : (" + addr_text + "), Data["+ dataCount + "]: (" + payload + ")");

            return;
        }

        /// <summary>
        /// Writes every full row to the console but returns the last, partial row instead of
        /// printing it, so the caller decides where that tail goes. With align 16 and 20 bytes,
        /// index 0 writes an empty line, index 16 writes the first 16 bytes, and the returned
        /// string holds the last 4. An align of zero or less turns off row splitting, and the whole
        /// array comes back as one string. A null array throws on the Length access.
        /// </summary>
        public static string OnlyRawArray(byte[] unit, int align=16)
        {
            string payload = "";
            for (int index = 0; index < unit.Length; index++)
            {


                // Testing align first means the modulo never runs with a zero divisor.
                if ((align > 0) && (0 == (index % align)))
                {
                    Console.WriteLine(payload);
                    payload = "";
                }
                if (index < unit.Length)
                {
                    payload += string.Format("{0:X02} ", unit[index]);
                }
                else
                {
                    payload += "?? ";
                }
                
            }
            return payload;
        }

        /// <summary>
        /// The last star rule is written without a newline. The flush at index 0 then writes the
        /// still-empty row, which ends that rule line and puts the first data row on a fresh line.
        /// For an empty array the loop is skipped, and the final row write ends the rule line
        /// instead.
        /// </summary>
        public static void Byte_Array(string Debug_Header, byte[] unit, int align=16)
        {
           

            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine("******[" + Debug_Header + "]size :(" + unit.Length + ")");
            Console.Write("*****************************************************************************************************");

            string payload = "";
            for (int index = 0; index < unit.Length; index++)
            {


                if (0 == (index % align))
                {
                    Console.WriteLine(payload);
                    payload = "";
                }
                if (index < unit.Length)
                {
                    payload+= string.Format("{0:X02} ", unit[index]);
                }
                else
                {
                    payload += "?? ";
                }
            }
            // Flushes the last row, which holds between 1 and align bytes when the array is not
            // empty.
            Console.WriteLine(payload);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }

        /// <summary>
        /// Prints one parameter on a single line: its name, byte length, a text form of the value
        /// and every byte as hex with no row breaks. Only boxed int and string values are shown.
        /// Any other type, and null because both is tests fail for it, prints UnknownType.
        /// </summary>
        public static void Byte_Array_ParameterItem(string ParameterName, byte[] unit, object objValue)
        {
            string rowObjValue = "";

            if (objValue is int)
            {
                rowObjValue = ((int)objValue).ToString();
            }
            else if (objValue is string)
            {
                rowObjValue = (string)objValue;
            }
            else
            {
                rowObjValue = "UnknownType";
            }

            string rowStr = "";
            for (int index = 0; index < unit.Length; index++)
            {
                rowStr += string.Format("{0:X02} ", unit[index]);
            }

            Console.WriteLine("\t***[" + ParameterName + "](len:" + unit.Length.ToString() + ") / ObjectValue : [" + rowObjValue + "], ByteArray : [" + rowStr + "]");


        }


        /// <summary>
        /// Splits a packet into a header and a data part. The first DataHead_Size bytes go on one
        /// line, then Data_Size bytes starting right after the header go in rows of Data_Align.
        /// Header bytes are read without a bounds check, so unit must hold at least DataHead_Size
        /// bytes or the indexing throws. Data positions past the end of unit print ?? instead. For
        /// a 10-byte unit with header 4 and data size 8, data bytes 4 to 9 print and the last two
        /// slots show ??.
        /// </summary>
        public static void Byte_Array_ProtocolMode(string Debug_Header, byte[] unit, int DataHead_Size, int Data_Size, int Data_Align=16)
        {
            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine("******[" + Debug_Header + "]Head size :(" + DataHead_Size.ToString() + ")" + "\t" + "Data size :(" + Data_Size + ")");
            Console.WriteLine("*****************************************************************************************************");

            string payload_first = "";
            for (int b_iter = 0; b_iter < DataHead_Size; b_iter++)
            {
                payload_first += string.Format("{0:X02} ", unit[b_iter]);
            }
            // Written without a newline; the flush at data index 0 ends this header line, so data
            // rows start below it.
            Console.Write(payload_first);

            string payload = "";
            for (int index = 0; index < Data_Size; index++)
            {


                if (0 == (index % Data_Align))
                {
                    Console.WriteLine(payload);
                    payload = "";
                }
                // Offsetting by the header size maps data index 0 to the first byte after the
                // header.
                if (index + DataHead_Size < unit.Length)
                {
                    payload += string.Format("{0:X02} ", unit[index + DataHead_Size]);
                }
                else
                {
                    payload += "?? ";
                }
            }
            Console.WriteLine(payload);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }
        /// <summary>
        /// Uses the same row layout as Byte_Array, but prints int values with at least four hex
        /// digits. Larger values take more digits, and negative values print their full eight-digit
        /// two's complement form, so -1 shows as FFFFFFFF.
        /// </summary>
        public static void HWord_Array(string Debug_Header, int[] unit, int align=16)
        {
            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine("******[" + Debug_Header + "]size :(" + unit.Length + ")");
            Console.Write("*****************************************************************************************************");

            string payload = "";
            for (int index = 0; index < unit.Length; index++)
            {


                if (0 == (index % align))
                {
                    Console.WriteLine(payload);
                    payload = "";
                }
                if (index < unit.Length)
                {
                    payload += string.Format("{0:X04} ", unit[index]);
                }
                else
                {
                    payload += "?? ";
                }
            }
            Console.WriteLine(payload);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }

        /// <summary>
        /// Uses the same row layout, with each int written in decimal after a tab so columns line
        /// up on tab stops and negative values keep their minus sign.
        /// </summary>
        public static void Dec_Array(string Debug_Header, int[] unit, int align=16)
        {
            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine("******[" + Debug_Header + "]size :(" + unit.Length + ")");
            Console.Write("*****************************************************************************************************");

            string payload = "";
            for (int index = 0; index < unit.Length; index++)
            {


                if (0 == (index % align))
                {
                    Console.WriteLine(payload);
                    payload = "";
                }
                if (index < unit.Length)
                {
                    payload += string.Format("\t{0}", unit[index]);
                }
                else
                {
                    payload += "?? ";
                }
            }
            Console.WriteLine(payload);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }
        /// <summary>
        /// Treats the array as records of align ints and labels each value by its place in the
        /// record. With the default of 7 the labels are Left, Right, Top, Bottom, Row, Column and
        /// Type. LineCount uses integer division, so 15 values report 2 lines even though a third
        /// row holding one value is printed. With align above 7, positions 7 and later get no
        /// label, only the value.
        /// </summary>
        public static void GroupData_Array(string Debug_Header, int[] unit, int align=7)
        {
            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine("******[" + Debug_Header + "]LineCount :[" + (unit.Length / align).ToString() + "]");
            Console.Write("*****************************************************************************************************");

            string payload = "";
            for (int index = 0; index < unit.Length; index++)
            {


                if (0 == (index % align))
                {
                    Console.WriteLine(payload);
                    payload = "";
                }
                if (index < unit.Length)
                {
                    int r_val = (index % align);
                    switch(r_val)
                    {
                        case 0:
                            payload += string.Format("\tLeft");
                            break;
                        case 1:
                            payload += string.Format("\tRight");
                            break;
                        case 2:
                            payload += string.Format("\tTop");
                            break;
                        case 3:
                            payload += string.Format("\tBottom");
                            break;
                        case 4:
                            payload += string.Format("\tRow");
                            break;
                        case 5:
                            payload += string.Format("\tColumn");
                            break;
                        case 6:
                            payload += string.Format("\tType");
                            break;
                    }
                    // Values below 10, negatives included, get an extra space so one-digit numbers
                    // line up with two-digit ones.
                    if (unit[index] >= 10)
                    {
                        payload += string.Format(" : {0}, ", unit[index]);
                    }
                    else
                    {
                        payload += string.Format(" :  {0}, ", unit[index]);
                    }
                }
                else
                {
                    payload += "?? ";
                }
            }
            Console.WriteLine(payload);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }

        /// <summary>
        /// Prints unit[0] and unit[1] as hex, labelled ReportID and seq, then bytes 2 up to
        /// dataSize-1 inside brackets separated by " : ". Hex here has no zero padding, so 0x05
        /// prints as 5. For dataSize 5 the body reads "[b2 : b3 : b4 ]" and ends the line. The
        /// closing bracket and newline come only from the last index above 2, so with dataSize 3 or
        /// less neither is written. unit must hold at least two bytes and at least dataSize bytes.
        /// </summary>
        public static void DataParser_for_belvevex126_Read(string Debug_Header, byte[] unit, int dataSize)
        {
            Console.Write(">>" + Debug_Header + string.Format("ReportID({0:X})", unit[0]) + string.Format("seq({0:X})", unit[1]) + string.Format("size({0})", dataSize) + "\n\t[");

            for (int index = 2; index < dataSize; index++)
            {
                if (index > 2)
                {
                    if (index >= dataSize - 1)
                    {
                        Console.Write(string.Format(" : {0:X} ]\n", unit[index]));
                    }
                    else
                    {
                        Console.Write(string.Format(" : {0:X}", unit[index]));
                    }
                }
                else
                {
                    Console.Write(string.Format("{0:X}", unit[index]));
                }
            }
        }


        /// <summary>
        /// Shows two byte lists side by side, row by row, up to the longer list's length. The
        /// shorter side is padded with {??} so positions stay aligned. With 18 reference bytes, 16
        /// payload bytes and align 16, the second row shows two reference bytes against two {??}
        /// markers.
        /// </summary>
        public static void BinaryData_Compare_Print(List<byte> RefData, List<byte> PayloadData, int align = 16)
        {


            Console.WriteLine("*****************************************************************************************************");

            Console.WriteLine("*** RefData(" + RefData.Count.ToString() + ")" + "\t\t\t\t" + " PayloadData(" + PayloadData.Count.ToString() + ")");
            Console.WriteLine("*****************************************************************************************************");

            // Taking the larger count lets the loop cover every byte of both lists.
            int nMaxLen = Math.Max(RefData.Count, PayloadData.Count);
            string payload_ref = "";
            string payload_chk = "";

            for (int index = 0; index < nMaxLen; index++)
            {
                // At index 0 this writes only the separator with both sides empty, because the
                // count line above already ended with a newline.
                if (0 == (index % align))
                {
                    Console.WriteLine(payload_ref + "\t\t|\t\t" + payload_chk);
                    payload_ref = "";
                    payload_chk = "";
                }

                if(index < RefData.Count)
                {
                    payload_ref += string.Format("{0:X02} ", RefData.ToArray()[index]);
                }
                else
                {
                    payload_ref += "{??} ";
                }

                if(index < PayloadData.Count)
                {
                    payload_chk += string.Format("{0:X02} ", PayloadData.ToArray()[index]);
                }
                else
                {
                    payload_chk += "{??} ";
                }
            }
            Console.WriteLine(payload_ref + "\t\t\t" + payload_chk);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }

        /// <summary>
        /// 바이너리 데이터 비교 후, 상세 출력물을 제공해 주는 interface
        /// </summary>
        public static void BinaryData_Compare_Print_AddDesc(string Header, List<byte> RefData, List<byte> PayloadData, int align = 16)
        {


            // Prints the same comparison as BinaryData_Compare_Print, with the Header shown first.
            // No star rule follows the counts, so the empty separator row written at index 0 sits
            // directly under them.
            Console.WriteLine("*****************************************************************************************************");

            Console.WriteLine("--------->" + " [" + Header +"]" );
            Console.WriteLine("*** RefData(" + RefData.Count.ToString() + ")" + "\t\t\t\t" + " PayloadData(" + PayloadData.Count.ToString() + ")");
            

            int nMaxLen = Math.Max(RefData.Count, PayloadData.Count);
            string payload_ref = "";
            string payload_chk = "";

            for (int index = 0; index < nMaxLen; index++)
            {
                if (0 == (index % align))
                {
                    Console.WriteLine(payload_ref + "\t\t|\t\t" + payload_chk);
                    payload_ref = "";
                    payload_chk = "";
                }

                if (index < RefData.Count)
                {
                    payload_ref += string.Format("{0:X02} ", RefData.ToArray()[index]);
                }
                else
                {
                    payload_ref += "{??} ";
                }

                if (index < PayloadData.Count)
                {
                    payload_chk += string.Format("{0:X02} ", PayloadData.ToArray()[index]);
                }
                else
                {
                    payload_chk += "{??} ";
                }
            }
            Console.WriteLine(payload_ref + "\t\t\t" + payload_chk);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }

        /// <summary>
        /// Dumps a page-write buffer. The loop runs to the larger of the list count and size, so a
        /// list shorter than size is padded with ?? up to size, while a longer list is still
        /// printed in full. With size 256 and 250 bytes, the last row ends in six ?? markers.
        /// </summary>
        public static void PageDataPrint(int addr, int size, List<byte> PayloadData, int align=16)
        {
          


            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine("*** Page Write Data(" + PayloadData.Count.ToString() + ")" + ", " + "(inputSize : " + size + ")");
            // The cast to UInt32 prints a negative address in two's complement form, so -1 shows
            // as 0xFFFFFFFF.
            Console.WriteLine(string.Format("Address : 0x{0:X08}", (UInt32)addr));
            Console.WriteLine("*****************************************************************************************************");

            string payload_ref = "";
            int maxLen = Math.Max(PayloadData.Count, size);
            for (int index = 0; index < maxLen; index++)
            {
                if (0 == (index % align))
                {
                    Console.WriteLine(payload_ref);
                    payload_ref = "";
                }

                if (index < PayloadData.Count)
                {
                    payload_ref += string.Format("{0:X02} ", PayloadData.ToArray()[index]);
                }
                else
                {
                    payload_ref += "?? ";
                }
            }
            Console.WriteLine(payload_ref);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }


        /// <summary>
        /// Uses the same layout as PageDataPrint, with an optional Header line above the counts; an
        /// empty Header gives a blank line.
        /// </summary>
        public static void PageReadDataPrint(int addr, int size, List<byte> PayloadData, string Header = "", int align = 16)
        {



            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine(Header);
            Console.WriteLine("*** Page Read Data(" + PayloadData.Count.ToString() + ")" + ", " + "(inputSize : " + size + ")");
            Console.WriteLine(string.Format("Address : 0x{0:X08}", (UInt32)addr));
            Console.WriteLine("*****************************************************************************************************");

            string payload_ref = "";
            int maxLen = Math.Max(PayloadData.Count, size);
            for (int index = 0; index < maxLen; index++)
            {
                if (0 == (index % align))
                {
                    Console.WriteLine(payload_ref);
                    payload_ref = "";
                }

                if (index < PayloadData.Count)
                {
                    payload_ref += string.Format("{0:X02} ", PayloadData.ToArray()[index]);
                }
                else
                {
                    payload_ref += "?? ";
                }
            }
            Console.WriteLine(payload_ref);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }

        /// <summary>
        /// Uses the same layout again, but the address already arrives as UInt32, so it is
        /// formatted without a cast.
        /// </summary>
        public static void NormalReadBuffPrint(UInt32 addr, int size, List<byte> PayloadData, string Header = "", int align = 16)
        {



            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine(Header);
            Console.WriteLine("*** (" + PayloadData.Count.ToString() + ")" + ", " + "(inputSize : " + size + ")");
            Console.WriteLine(string.Format("Address : 0x{0:X08}", addr));
            Console.WriteLine("*****************************************************************************************************");

            string payload_ref = "";
            int maxLen = Math.Max(PayloadData.Count, size);
            for (int index = 0; index < maxLen; index++)
            {
                if (0 == (index % align))
                {
                    Console.WriteLine(payload_ref);
                    payload_ref = "";
                }

                if (index < PayloadData.Count)
                {
                    payload_ref += string.Format("{0:X02} ", PayloadData.ToArray()[index]);
                }
                else
                {
                    payload_ref += "?? ";
                }
            }
            Console.WriteLine(payload_ref);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }

        /// <summary>
        /// Uses the same layout, labelled as HID write data, with the int address cast to UInt32
        /// for hex output.
        /// </summary>
        public static void NormalHidWritePrint(int addr, int size, List<byte> PayloadData, string Header = "", int align = 16)
        {



            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine(Header);
            Console.WriteLine("*** HID WriteData(" + PayloadData.Count.ToString() + ")" + ", " + "(inputSize : " + size + ")");
            Console.WriteLine(string.Format("Address : 0x{0:X08}", (UInt32)addr));
            Console.WriteLine("*****************************************************************************************************");

            string payload_ref = "";
            int maxLen = Math.Max(PayloadData.Count, size);
            for (int index = 0; index < maxLen; index++)
            {
                if (0 == (index % align))
                {
                    Console.WriteLine(payload_ref);
                    payload_ref = "";
                }

                if (index < PayloadData.Count)
                {
                    payload_ref += string.Format("{0:X02} ", PayloadData.ToArray()[index]);
                }
                else
                {
                    payload_ref += "?? ";
                }
            }
            Console.WriteLine(payload_ref);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }

        /// <summary>
        /// Lists each dictionary entry with a one-based counter, the key's Name, the DevOprMode
        /// name of its Op and the value's DevelopModeTag. Enum.GetName returns null for a value the
        /// enum does not define, and string.Format prints that as empty text. startTap prefixes
        /// every line except the two blank ones.
        /// </summary>
        public static void MainCustomControlDictionary_Lookup(Dictionary<UiContentItemV6, ICustomContent_Control> infos, string startTap = "", string State = "")
        {
            Console.WriteLine(startTap + "*****************************************************************************************************");
            Console.WriteLine("");

            Console.WriteLine(startTap + "<<< CustomControl Content Dictionary View>>> :: " + State);

            int nCnt = 0;
            // Dictionary enumeration order is not guaranteed to follow insertion order, so the
            // counter only numbers entries as they are enumerated.
            foreach (KeyValuePair<UiContentItemV6, ICustomContent_Control> pair in infos)
            {
                nCnt++;
                Console.WriteLine(startTap + string.Format("\t\t[{0}] TitleName : [{1}] / Content OP : [{2}] / Control Tag : [{3}]"
                    , nCnt, pair.Key.Name, Enum.GetName(typeof(DevOprMode), pair.Key.Op), pair.Value.DevelopModeTag));                
            }
            Console.WriteLine("");
            Console.WriteLine(startTap + "*****************************************************************************************************");
        }

        /// <summary>
        /// Produces the same listing for a plain list of items, numbered from one in list order,
        /// without a control tag column.
        /// </summary>
        public static void MainContentItem_Info_Lookup(List<UiContentItemV6> infos, string startTap = "", string State = "")
        {
            Console.WriteLine(startTap + "*******************************************************************");
            Console.WriteLine("");

            Console.WriteLine(startTap + "<<< Loaded UiContentItemV6 View>>> :: " + State);

            int nCnt = 0;
            foreach (var item in infos)
            {
                nCnt++;
                Console.WriteLine(startTap + string.Format("\t\t[{0}] TitleName : [{1}] / Content OP : [{2}]", nCnt, item.Name, Enum.GetName(typeof(DevOprMode), item.Op)));
            }
            Console.WriteLine("");
            Console.WriteLine(startTap + "*******************************************************************");
        }

        /// <summary>
        /// Writes each double with an explicit sign and a magnitude that has at least two integer
        /// digits and three decimals, in rows of align values. For example, 3.14159 prints as
        /// [+03.142], -0.5 as [-00.500] and 123.4 as [+123.400].
        /// </summary>
        public static void DoubleArrayMapLookup(string Debug_Header, double[] unit, int align=32)
        {
            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine("******[" + Debug_Header + "]size :(" + unit.Length + ")");
            Console.Write("*****************************************************************************************************");

            string payload = "";
            for (int index = 0; index < unit.Length; index++)
            {


                if (0 == (index % align))
                {
                    Console.WriteLine(payload);
                    payload = "";
                }
                if (index < unit.Length)
                {
                    if (unit[index] >= 0)
                    {
                        payload += string.Format("[+{0:00.000}] ", unit[index]);
                    }
                    else
                    {
                        // The value is negated before formatting so the hand-written minus is the
                        // only sign; formatting the raw negative value would add a second minus
                        // after it.
                        double trans_unit = unit[index];
                        trans_unit *= (-1);
                        payload += string.Format("[-{0:00.000}] ", trans_unit);
                    }
                }
                else
                {
                    payload += "?? ";
                }
            }
            Console.WriteLine(payload);
            Console.WriteLine("*****************************************************************************************************");
            return;
        }
              
        /// <summary>
        /// Prints payload only when Enable is true, so a caller can leave the call in place and
        /// switch the output with a flag.
        /// </summary>
        public static void DebugFeatureCheckOut(bool Enable, string payload)
        {
            if(Enable == true)
            {
                Console.WriteLine(payload);
            }
            return;
        }

        /// <summary>
        /// address 값을 byte array 형식의 문자열로 변환시켜 주는 함수
        /// </summary>
        public static string GetAddressToArray(UInt32 addr, int addr_byte_size)
        {
            // Splits addr into addr_byte_size bytes, least significant first, and returns each as
            // two hex digits followed by a space. For 0x12345678, size 4 gives 78 56 34 12 and
            // size 2 gives only 78 56. Sizes above 4 add 00 bytes once the shifts have emptied the
            // value. Size 0 returns an empty string, and a negative size makes the array
            // allocation throw OverflowException.
            string ret_val_str = "";
            /// address array 값을 채워 준다.
            byte[] addr_registers = new byte[addr_byte_size];
            UInt32 temp_addr = addr;
            for (int index = 0; index < addr_byte_size; index++)
            {
                addr_registers[index] = (byte)(temp_addr & 0xFF);

                // Shifting after the byte is stored moves the next byte into the low eight bits
                // for the following pass.
                temp_addr >>= 8;
                ret_val_str += string.Format("{0:X2}", addr_registers[index]) + " ";
            }
            return ret_val_str;
        }

        /// <summary>
        /// Command 요청에 의한 결과값 dump...
        /// </summary>
        public static void CommunicationReqResult(string Debug_Header, DEBUG_RW_TYPE type, UInt32 addr, int addrByteLen, byte[] lookData, int align = 32)
        {

            // ByteSize shows the length of lookData, while the address byte form below uses
            // addrByteLen, so the two numbers can differ.
            string cmd_header = string.Format("Command Type : {0} / Address : {1} (ByteSize : {2})"
                         , Enum.GetName(typeof(DEBUG_RW_TYPE), type), string.Format("0x{0:X8}", addr), lookData.Length);


            string addr_desc = GetAddressToArray(addr, addrByteLen);
            

            Console.WriteLine("*****************************************************************************************************");
            Console.WriteLine("****[" + Debug_Header + "] :: " + cmd_header);
            Console.WriteLine("\t------ Address To Byte Array : [" + addr_desc + "]");
            // Left without a newline; the first flush writes the initial two-tab row and so ends
            // this rule line.
            Console.Write("------------------------------------------------------------");


            // Each row starts with two tabs to indent the data under the header, and the prefix is
            // restored after every flush.
            string payload = "\t\t";
            for (int index = 0; index < lookData.Length; index++)
            {
                if (0 == (index % align))
                {
                    Console.WriteLine(payload);
                    payload = "\t\t";
                }
                if (index < lookData.Length)
                {
                    payload += string.Format("{0:X02} ", lookData[index]);
                }
                else
                {
                    payload += "?? ";
                }
            }
            Console.WriteLine(payload);
            Console.WriteLine("*****************************************************************************************************");


            return;
        }

        /// <summary>
        /// Prints the window's position, requested size, minimum size and rendered size only when
        /// window_info is a WPF Window; any other object, or null, skips that block. The values
        /// stored in sizeRegister follow only when its IsWindowSizeValid check passes, and
        /// otherwise an invalid-state line is printed. Every entry of ModifiedScreens.AllScreens is
        /// then listed through its Value. sizeRegister must not be null, because its method is
        /// called unconditionally.
        /// </summary>
        public static void WindowLocationInfo(string Header, WindowSizeRegister sizeRegister, object window_info = null)
        {
            Console.WriteLine("[" + Header + "]*********************************************************************************");
            if (window_info is Window)
            {
                Window win = window_info as Window;
                Console.WriteLine("****[Window Info] >> ");
                Console.WriteLine(string.Format("\t Position > Left : {0}", win.Left));
                Console.WriteLine(string.Format("\t Position > Top : {0}", win.Top));

                Console.WriteLine(string.Format("\t Size > Width : {0}", win.Width));
                Console.WriteLine(string.Format("\t Size > Height : {0}", win.Height));

                Console.WriteLine(string.Format("\t Size > MinWidth : {0}", win.MinWidth));
                Console.WriteLine(string.Format("\t Size > MinHeight : {0}", win.MinHeight));

                // ActualWidth and ActualHeight are the size produced by layout, which can differ
                // from the requested Width and Height.
                Console.WriteLine(string.Format("\t Size > ActualWidth : {0}", win.ActualWidth));
                Console.WriteLine(string.Format("\t Size > ActualHeight : {0}", win.ActualHeight));
            }

            if (sizeRegister.IsWindowSizeValid())
            {
                Console.WriteLine("****[sizeRegister Info]");
                Console.WriteLine("\t Position > Left : " + sizeRegister._windowLeft.ToString());
                Console.WriteLine("\t Position > Top : " + sizeRegister._windowTop.ToString());
                Console.WriteLine("\t Size > Width : " + sizeRegister._windowWidth.ToString());
                Console.WriteLine("\t Size > Height : " + sizeRegister._windowHeight.ToString());
            }
            else
            {
                Console.WriteLine("****[Window Info] >> Invalid state");
            }

            foreach (var s in ModifiedScreens.AllScreens)
            {
                Console.WriteLine("\t\t\t****[Monitor Info] >> " + s.Value.ToString());
            }            


            Console.WriteLine("*****************************************************************************************************");
        }
    }



    /// <summary>
    /// 함수 실행 시간을 출력하기 위한 class 이다.
    /// </summary>
    public class ExecutionTime_Look
    {
        /// <summary>
        /// Measures the time between a Start call and the next Stop call. This stopwatch is
        /// recreated whenever it is found null, so each method can run without a prior init.
        /// </summary>
        private Stopwatch prv_stopWatch;
        /// <summary>
        /// The label built by Start and printed by Stop; it is set back to UnknownFuncName by init,
        /// Stop and Clear.
        /// </summary>
        private string FunctionName;

        private const string UnknownFuncName = "Unknown Function";

        /// <summary>
        /// Prefix written before every line Stop prints; it is set only in the constructor.
        /// </summary>
        string StartTabSpace = "";

        /// <summary>
        /// Calls init so the stopwatch starts reset and the label reads unknown; timing begins only
        /// when Start is called.
        /// </summary>
        public ExecutionTime_Look(string startTab= "")
        {
            StartTabSpace = startTab;
            prv_stopWatch = new Stopwatch();

            ExecutionTimeWatch_init();            
        }

        /// <summary>
        /// 사용하기 전, 반드시 초기화 해 주어야 한다.
        /// </summary>
        public void ExecutionTimeWatch_init()
        {
            // Reset both stops the stopwatch and zeroes its elapsed time. A new stopwatch is
            // created first if the field is null.
            if(null == prv_stopWatch)
            {
                prv_stopWatch = new Stopwatch();
            }
            prv_stopWatch.Reset();

            FunctionName = UnknownFuncName;
        }

        /// <summary>
        /// Builds the label as SubName-&gt;FuncName; a null SubName concatenates as empty text,
        /// giving -&gt;FuncName. Restart runs only when the stopwatch is stopped, so calling Start
        /// again while it runs keeps the first start time and changes only the label.
        /// </summary>
        public void ExecutionTimeWatch_Start(string FuncName, string SubName = null)
        {
            FunctionName = SubName + "->" + FuncName;
            if (null == prv_stopWatch)
            {
                prv_stopWatch = new Stopwatch();
                prv_stopWatch.Reset();                
            }
            if(false == prv_stopWatch.IsRunning)
            {
                prv_stopWatch.Restart();
            }
            
        }

        /// <summary>
        /// The elapsed values are read after the two banner lines are written and before Stop halts
        /// the watch, so the time spent writing those lines is part of the reported figure. Stop
        /// does not zero the count; the next Start does that through Restart. If the field is null,
        /// a fresh stopwatch is made and 0 ms is reported.
        /// </summary>
        public void ExecutionTimeWatch_Stop()
        {
            if (null == prv_stopWatch)
            {
                prv_stopWatch = new Stopwatch();
                prv_stopWatch.Reset();             
            }
            Console.WriteLine(StartTabSpace + "=========================================================================");
            Console.WriteLine(StartTabSpace + "");
            Console.WriteLine(StartTabSpace + string.Format(">> Function Execution time(ms) >> [{0}] :: ({1})ms  (Ticks : {2})", FunctionName, prv_stopWatch.ElapsedMilliseconds, prv_stopWatch.ElapsedTicks));
            Console.WriteLine(StartTabSpace + "");
            Console.WriteLine(StartTabSpace + "=========================================================================");
            prv_stopWatch.Stop();

            FunctionName = UnknownFuncName;
        }

        /// <summary>
        /// Ends the current measurement and starts the next one under a new label. Start restarts
        /// the watch because Stop has just left it stopped.
        /// </summary>
        public void ExecutionTimeWatch_Stop_with_Restart(string FuncName, string SubName = null)
        {
            ExecutionTimeWatch_Stop();
            ExecutionTimeWatch_Start(FuncName, SubName);
        }

        /// <summary>
        /// Swaps in a new stopwatch that has not started; unlike init, it replaces the object
        /// instead of resetting it.
        /// </summary>
        public void ExecutionTimeWatch_Clear()
        {
            if(null != prv_stopWatch)
            {
                prv_stopWatch.Stop();
            }            
            prv_stopWatch = new Stopwatch();

            FunctionName = UnknownFuncName;
        }
    }


    /// <summary>
    /// 함수 실행 시간을 출력하기 위한 class 이다.
    /// </summary>
    public class ExecutionTime_Look_WithGathering
    {
        /// <summary>
        /// Works like ExecutionTime_Look, except that Stop also converts the elapsed time to
        /// microseconds and returns it, so callers can collect measurements.
        /// </summary>
        private Stopwatch prv_stopWatch;
        private string FunctionName;

        private const string UnknownFuncName = "Unknown Function";

        string StartTabSpace = "";

        public ExecutionTime_Look_WithGathering(string startTab = "")
        {
            StartTabSpace = startTab;
            prv_stopWatch = new Stopwatch();

            ExecutionTimeWatch_init();
        }

        /// <summary>
        /// 사용하기 전, 반드시 초기화 해 주어야 한다.
        /// </summary>
        public void ExecutionTimeWatch_init()
        {
            if (null == prv_stopWatch)
            {
                prv_stopWatch = new Stopwatch();
            }
            prv_stopWatch.Reset();

            FunctionName = UnknownFuncName;
        }

        /// <summary>
        /// As in ExecutionTime_Look, the running check keeps an earlier start time if Start is
        /// called again before Stop.
        /// </summary>
        public void ExecutionTimeWatch_Start(string FuncName, string SubName = null)
        {
            FunctionName = SubName + "->" + FuncName;
            if (null == prv_stopWatch)
            {
                prv_stopWatch = new Stopwatch();
                prv_stopWatch.Reset();
            }

            if (false == prv_stopWatch.IsRunning)
            {
                prv_stopWatch.Restart();
            }
        }

        /// <summary>
        /// 관측을 종료하고, 측정 결과를 micro-second로 출력해 준다.
        /// </summary>
        public long ExecutionTimeWatch_Stop()
        {
            if (null == prv_stopWatch)
            {
                prv_stopWatch = new Stopwatch();
                prv_stopWatch.Reset();
            }
            Console.WriteLine(StartTabSpace + "=========================================================================");
            Console.WriteLine(StartTabSpace + "");


            // TimeSpan ticks are 100 ns each, so dividing by 10 gives whole microseconds with the
            // remainder dropped: 12,345 ticks becomes 1,234 us. The Ticks value printed next is
            // ElapsedTicks, the raw timer count that depends on Stopwatch.Frequency, so it need
            // not match the TimeSpan ticks used here.
            long recordVal = (prv_stopWatch.Elapsed.Ticks / 10);            

            Console.WriteLine(StartTabSpace + string.Format(">> Function Execution time(ms) >> [{0}] :: ({1})ms :: ({2})us  (Ticks : {3})"
                , FunctionName, prv_stopWatch.ElapsedMilliseconds, recordVal, prv_stopWatch.ElapsedTicks));

                                
            Console.WriteLine(StartTabSpace + "");
            Console.WriteLine(StartTabSpace + "=========================================================================");
            prv_stopWatch.Stop();

            FunctionName = UnknownFuncName;

            // Returns the same microsecond figure that was printed, taken before the watch was
            // stopped.
            return recordVal;
        }

        public void ExecutionTimeWatch_Stop_with_Restart(string FuncName, string SubName = null)
        {
            ExecutionTimeWatch_Stop();
            ExecutionTimeWatch_Start(FuncName, SubName);
        }

        public void ExecutionTimeWatch_Clear()
        {
            if (null != prv_stopWatch)
            {
                prv_stopWatch.Stop();
            }
            prv_stopWatch = new Stopwatch();

            FunctionName = UnknownFuncName;
        }
    }
}
