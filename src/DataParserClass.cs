/*
 * Converts raw byte buffers to ints, uints, boxed values and text, and converts numbers and
 * strings back to bytes or formatted strings. Multi-byte units go through BitConverter, so values
 * are read and written in host byte order. A buffer whose length is not a multiple of the unit
 * loses its trailing bytes. Most byte-reading methods return 0 or an empty result for null input,
 * while the string-parsing methods let format and overflow exceptions through. The class keeps no
 * instance state; only the static HexHeader is shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace Main_App
{
	public class DataParserClass
	{
		/// <summary>
		/// HexStringValidCheck requires this prefix, while HexStringLengthModify and ValueToString
		/// write the literal "0x" themselves.
		/// </summary>
		public static readonly string HexHeader = "0x";

		public string GetHexHeader()
		{
			return HexHeader;
		}

		/// <summary>
		/// Copies the list to an array and uses the array overload; a null list gives 0.
		/// </summary>
		public int ParsingByteToUnitSingle(List<byte> source, NumberOfBytes unit)
		{
			if (source == null)
				return 0;
			else
				return ParsingByteToUnitSingle(source.ToArray(), unit);
		}

		/// <summary>
		/// Reads a single value from the start of data and ignores any later bytes; a buffer
		/// shorter than the unit returns 0, just as a stored zero would.
		/// </summary>
		public int ParsingByteToUnitSingle(byte[] data, NumberOfBytes unit)
		{
			if (data == null)
				return 0;

			if (unit == NumberOfBytes.HWORD)
			{
				if (2 > data.Length)
					return 0;

				// ToInt16 is signed, so the mask maps it back into 0..65535; on a little-endian
				// host {0xFF, 0xFF} gives -1, then 65535.
				int temp = BitConverter.ToInt16(data, 0);
				return temp & 0xffff;
			}
			else if (unit == NumberOfBytes.WORD)
			{
				if (4 > data.Length)
					return 0;

				// Not masked, so a word with its top bit set comes back negative, e.g. four 0xFF
				// bytes give -1.
				return BitConverter.ToInt32(data, 0);
			}
			else // default BYTE
			{
				if (1 > data.Length)
					return 0;

				return (int)(data[0]);
			}
		}

		public string ParsingByteToString(byte[] data)
		{
			if (data == null)
				return "";

			// Encoding.Default depends on the runtime and system settings, so bytes above 0x7F may
			// decode differently from one host to another.
			string ret = Encoding.Default.GetString(data);
			int temp;
			temp = ret.IndexOf('\0');
			// Cuts at the first NUL. A NUL at index 0 is cut too, so a buffer that begins with NUL
			// returns an empty string.
			if (0 <= temp)
				ret = ret.Remove(temp);

			return ret;
		}

		public List<int> ParsingByteToUnit(List<byte> source, NumberOfBytes unit)
		{
			if (source == null)
				return new List<int>();
			else
				return ParsingByteToUnit(source.ToArray(), unit);
		}

		/// <summary>
		/// Steps through data one unit at a time and drops a trailing part shorter than a unit;
		/// e.g. 5 bytes read as HWORD give 2 values, and the fifth byte is ignored.
		/// </summary>
		public List<int> ParsingByteToUnit(byte[] data, NumberOfBytes unit)
		{
			if (data == null)
				return new List<int>();

			List<int> ret = new List<int>();

			if (unit == NumberOfBytes.HWORD)
			{
				for (int i = 0; i < data.Length; i += 2)
				{
					if (i + 1 >= data.Length)
						break;

					int temp = BitConverter.ToInt16(data, i);
					ret.Add(temp & 0xffff);
				}
			}
			else if (unit == NumberOfBytes.WORD)
			{
				for (int i = 0; i < data.Length; i += 4)
				{
					if (i + 3 >= data.Length)
						break;

					ret.Add(BitConverter.ToInt32(data, i));
				}
			}
			else // default BYTE
			{
				for (int i = 0; i < data.Length; i++)
				{
					ret.Add((int)data[i]);
				}
			}

			return ret;
		}

		/// <summary>
		/// Walks the buffer like ParsingByteToUnit but yields uint, so a WORD with its top bit set
		/// stays positive (0xFFFFFFFF rather than -1).
		/// </summary>
		public List<uint> ParsingBytesToUnits_U32(byte[] data, NumberOfBytes unit)
		{
			if (data == null)
				return new List<uint>();

			List<uint> ret = new List<uint>();

			if (unit == NumberOfBytes.HWORD)
			{
				for (int i = 0; i < data.Length; i += 2)
				{
					if (i + 1 >= data.Length)
						break;

					// Casting the signed short to uint sign-extends it, e.g. 0x8000 becomes
					// 0xFFFF8000, and the mask then restores 0x8000.
					UInt32 temp = (uint)(BitConverter.ToInt16(data, i));
					ret.Add(temp & 0xffff);
				}
			}
			else if (unit == NumberOfBytes.WORD)
			{
				for (int i = 0; i < data.Length; i += 4)
				{
					if (i + 3 >= data.Length)
						break;

					ret.Add(BitConverter.ToUInt32(data, i));
				}
			}
			else // default BYTE
			{
				for (int i = 0; i < data.Length; i++)
				{
					ret.Add((uint)data[i]);
				}
			}

			return ret;
		}

		/// <summary>
		/// Boxes each value as int, or as double when isDoubleValue is set. The boxed type decides
		/// which of ParsingIntegerUnitToStringUnit and ParsingFloatUnitToStringUnit will accept it
		/// later. HWORD values are masked to 0..65535 in both modes, and WORD values stay signed.
		/// </summary>
		public List<object> ParsingByteToObjectUnit(byte[] data, NumberOfBytes unit, bool isDoubleValue = false)
		{
			if (data == null)
				return new List<object>();

			List<object> ret = new List<object>();

			if (unit == NumberOfBytes.HWORD)
			{
				for (int i = 0; i < data.Length; i += 2)
				{
					if (i + 1 >= data.Length)
						break;

					if (isDoubleValue)
					{
						double temp = (double)(BitConverter.ToInt16(data, i) & 0xffff);
						ret.Add(temp);
					}
					else
					{
						int temp = BitConverter.ToInt16(data, i);
						ret.Add(temp & 0xffff);
					}
				}
			}
			else if (unit == NumberOfBytes.WORD)
			{
				for (int i = 0; i < data.Length; i += 4)
				{
					if (i + 3 >= data.Length)
						break;

					if (isDoubleValue)
					{
						ret.Add((double)(BitConverter.ToInt32(data, i)));
					}
					else
					{
						ret.Add(BitConverter.ToInt32(data, i));
					}
				}
			}
			else // default BYTE
			{
				for (int i = 0; i < data.Length; i++)
				{
					if (isDoubleValue)
					{
						ret.Add((double)(data[i]));
					}
					else
					{
						ret.Add((int)(data[i]));
					}
				}
			}

			return ret;
		}

		public List<string> ParsingByteToStringUnit(byte[] data, NumberOfBytes unit)
		{
			if (data == null)
				return new List<string>();

			List<string> ret = new List<string>();

			if (unit == NumberOfBytes.HWORD)
			{
				for (int i = 0; i < data.Length; i += 2)
				{
					if (i + 1 >= data.Length)
						break;

					int temp = BitConverter.ToInt16(data, i);
					ret.Add((temp & 0xffff).ToString());
				}
			}
			else if (unit == NumberOfBytes.WORD)
			{
				for (int i = 0; i < data.Length; i += 4)
				{
					if (i + 3 >= data.Length)
						break;

					int temp = BitConverter.ToInt32(data, i);
					ret.Add(temp.ToString());
				}
			}
			else // default BYTE
			{
				for (int i = 0; i < data.Length; i++)
				{
					int temp = (int)(data[i]);
					ret.Add(temp.ToString());
				}
			}

			return ret;
		}

		public List<string> ParsingIntegerUnitToStringUnit(List<object> data)
		{
			if (data == null)
				return new List<string>();

			List<string> ret = new List<string>();

			foreach (var temp in data)
			{
				// Only a boxed int passes this test; doubles and other boxed types are skipped, so
				// the result can be shorter than data.
				if (temp is int)
				{
					ret.Add(((int)temp).ToString());
				}
			}

			return ret;
		}

		public List<string> ParsingFloatUnitToStringUnit(List<object> data, int floatCnt)
		{
			if (data == null)
				return new List<string>();

			List<string> ret = new List<string>();

			foreach (var temp in data)
			{
				// Only a boxed double is kept, so a list built without isDoubleValue gives an
				// empty result here.
				if (temp is double)
				{
					ret.Add(FloatingValueToString((double)temp, floatCnt));
				}
			}

			return ret;
		}

		/// <summary>
		/// Writes only the low 1, 2 or 4 bytes of source in host order; in the default unchecked
		/// context the casts truncate, e.g. 0x12345 as HWORD becomes 0x2345 and is written as
		/// {0x45, 0x23} on a little-endian host.
		/// </summary>
		public List<byte> ParsingUnitToByte(int source, NumberOfBytes unit)
		{
			List<byte> ret = new List<byte>();

			if (unit == NumberOfBytes.HWORD)
			{
				byte[] buf = BitConverter.GetBytes((UInt16)source);
				ret.AddRange(buf);
			}
			else if (unit == NumberOfBytes.WORD)
			{
				byte[] buf = BitConverter.GetBytes((UInt32)source);
				ret.AddRange(buf);
			}
			else // default BYTE
			{
				ret.Add((byte)source);
			}

			return ret;
		}

		public List<byte> ParsingUnitToByte(List<int> source, NumberOfBytes unit)
		{
			if (source == null)
				return new List<byte>();

			List<byte> ret = new List<byte>();

			if (unit == NumberOfBytes.HWORD)
			{
				for (int i = 0; i < source.Count; i++)
				{
					byte[] buf = BitConverter.GetBytes((UInt16)source[i]);
					ret.AddRange(buf);
				}
			}
			else if (unit == NumberOfBytes.WORD)
			{
				for (int i = 0; i < source.Count; i++)
				{
					byte[] buf = BitConverter.GetBytes((UInt32)source[i]);
					ret.AddRange(buf);
				}
			}
			else // default BYTE
			{
				for (int i = 0; i < source.Count; i++)
				{
					ret.Add((byte)source[i]);
				}
			}

			return ret;
		}

		/// <summary>
		/// For WORD, each short is widened to uint with sign extension, so -1 becomes four 0xFF
		/// bytes.
		/// </summary>
		public List<byte> ParsingUnitToByte(List<short> source, NumberOfBytes unit)
		{
			if (source == null)
				return new List<byte>();

			List<byte> ret = new List<byte>();

			if (unit == NumberOfBytes.HWORD)
			{
				for (int i = 0; i < source.Count; i++)
				{
					byte[] buf = BitConverter.GetBytes((UInt16)source[i]);
					ret.AddRange(buf);
				}
			}
			else if (unit == NumberOfBytes.WORD)
			{
				for (int i = 0; i < source.Count; i++)
				{
					byte[] buf = BitConverter.GetBytes((UInt32)source[i]);
					ret.AddRange(buf);
				}
			}
			else // default BYTE
			{
				for (int i = 0; i < source.Count; i++)
				{
					ret.Add((byte)source[i]);
				}
			}

			return ret;
		}

		/// <summary>
		/// Encodes with Encoding.Default and adds no terminating zero; a null source makes GetBytes
		/// throw.
		/// </summary>
		public List<byte> ParsingStringToByteList(string source)
		{
			List<byte> ret = new List<byte>();

			ret.AddRange(Encoding.Default.GetBytes(source));

			return ret;
		}

		public byte[] ParsingStringToByteArray(string source)
		{
			List<byte> ret = new List<byte>();

			ret.AddRange(Encoding.Default.GetBytes(source));

			return ret.ToArray();
		}

		/// <summary>
		/// Takes each char's low byte, zero-padded to Length; e.g. "AB" with Length 4 gives 41 42
		/// 00 00. Reverse mode takes the source chars from last to first, then pads with zeros.
		/// </summary>
		public List<byte> ParsingStringToByteDivided(string source, int Length, bool seqReverse = false)
		{
			DataParserClass dParser = new DataParserClass();

			List<byte> ret = new List<byte>();

			// The output always has exactly Length bytes, or none when Length is 0 or less;
			// characters beyond Length are dropped.
			for (int i = 0; i < Length; i++)
			{
				byte buf = (byte)0;
				if (i < source.Length)
				{
					if (seqReverse)
						buf = (byte)(source.ToArray()[source.Length - 1 - i]);
					else
						buf = (byte)(source.ToArray()[i]);
				}

				ret.Add(buf);
			}

			return ret;
		}

		/// <summary>
		/// Hex and binary output pads to the unit width only as a minimum, so wider values keep all
		/// their digits: 0x1FF as BYTE gives "0x1FF", and -1 as BYTE gives "0xFFFFFFFF".
		/// </summary>
		public string ValueToString(int value, NumberBase nBase, Sign sign, NumberOfBytes unit)
		{
			switch (nBase)
			{
				case NumberBase.Hexadecimal:
					switch (unit)
					{
						case NumberOfBytes.BYTE:
							return string.Format("0x{0:X2}", value);
						case NumberOfBytes.HWORD:
							return string.Format("0x{0:X4}", value);
						case NumberOfBytes.WORD:
							return string.Format("0x{0:X8}", value);
						default:
							return string.Format("0x{0:X}", value);
					}

				case NumberBase.Binary:
					//dependent function 
					switch (unit)
					{
						case NumberOfBytes.BYTE:
							return "b" + Convert.ToString(value, 2).PadLeft(8, '0');
						case NumberOfBytes.HWORD:
							return "b" + Convert.ToString(value, 2).PadLeft(16, '0');
						case NumberOfBytes.WORD:
							return "b" + Convert.ToString(value, 2).PadLeft(32, '0');
						default:
							return "b" + Convert.ToString(value, 2);
					}

				// Emits as many characters as the numeric value of unit, with the least
				// significant byte last; e.g. 0x4142 over two bytes gives "AB", matching the ASCII
				// branch of StringToValue.
				case NumberBase.ASCII:
					string retstring = "";
					{
						for (int i = 0; i < (int)unit; i++)
						{
							char j = (char)((value >> (8 * i)) & 0xff);
							retstring = j + retstring;
						}
					}
					return retstring;

				case NumberBase.Decimal:
				default:
					// The unsigned path reinterprets the low bits, so -1 as BYTE gives "255" here
					// but "-1" in the signed branch.
					if (sign == Sign.Unsigned)
					{
						switch (unit)
						{
							case NumberOfBytes.BYTE:
								return Convert.ToByte((byte)value).ToString();
							case NumberOfBytes.HWORD:
								return Convert.ToUInt16((ushort)value).ToString();
							case NumberOfBytes.WORD:
								return Convert.ToUInt32((uint)value).ToString();
							default:
								return value.ToString();
						}
					}
					else
					{
						switch (unit)
						{
							case NumberOfBytes.BYTE:
								return Convert.ToSByte((sbyte)value).ToString();
							case NumberOfBytes.HWORD:
								return Convert.ToInt16((short)value).ToString();
							case NumberOfBytes.WORD:
								return Convert.ToInt32(value).ToString();
							default:
								return value.ToString();
						}
					}
			}
		}

		/// <summary>
		/// Builds a fixed-point format such as "{0:f2}", so 3.14159 with floatCount 2 gives "3.14",
		/// using the current culture's decimal separator.
		/// </summary>
		public string FloatingValueToString(double value, int floatCount)
		{
			return string.Format("" + "{0:f" + floatCount.ToString() + "}", value);
		}

		/// <summary>
		/// Reverses ValueToString; malformed or out-of-range text throws instead of returning a
		/// result code.
		/// </summary>
		public int StringToValue(string value, NumberBase nBase, NumberOfBytes unit)
		{
			switch (nBase)
			{
				// AllowHexSpecifier takes bare hex digits, so a "0x" prefix must be stripped
				// first. WORD parses as Int32, so "FFFFFFFF" returns -1, and BYTE throws
				// OverflowException for values above FF.
				case NumberBase.Hexadecimal:
					switch (unit)
					{
						case NumberOfBytes.BYTE:
							return Byte.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier);
						case NumberOfBytes.HWORD:
							return UInt16.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier);
						case NumberOfBytes.WORD:
							return Int32.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier);
						default:
							return Int32.Parse(value, System.Globalization.NumberStyles.AllowHexSpecifier);
					}
				case NumberBase.Binary:
					//dependent function 				
					switch (unit)
					{
						case NumberOfBytes.BYTE:
							// The mask keeps only the low bits, so "111111111" as BYTE gives 0x1FF
							// & 0xFF = 0xFF.
							return Convert.ToInt32(value, 2) & 0xFF;
						case NumberOfBytes.HWORD:
							return Convert.ToInt32(value, 2) & 0xFFFF;
						case NumberOfBytes.WORD:
							return Convert.ToInt32(value, 2);
						default:
							return Convert.ToInt32(value, 2);
					}
				case NumberBase.ASCII:
					{
						// Each character shifts the result left by one byte, so the first
						// character ends up in the highest byte: "AB" gives 0x4142. Reading stops
						// after as many characters as the numeric value of unit.
						int ret = 0;
						int totalcount = 0;
						foreach (char c in value)
						{
							ret <<= 8;
							ret |= c;
							totalcount++;
							if (totalcount == (int)unit)
								break;
						}
						return ret;
					}
				default:
					// Parsed as Int64 and cast down, which keeps the low 32 bits in an unchecked
					// context, e.g. "4294967295" gives -1.
					return (Int32)Convert.ToInt64(value, 10);
			}
		}

		/// <summary>
		/// Parses decimal text into a boxed byte, ushort or uint when unsigned, or sbyte, short or
		/// int when signed; malformed or out-of-range text throws, and any other unit throws
		/// NotSupportedException.
		/// </summary>
		public object TryConvertValue(string value, Sign sign, NumberOfBytes unit)
		{
			if (sign == Sign.Unsigned)
			{
				switch (unit)
				{
					case NumberOfBytes.BYTE:
						return Convert.ToByte(value);
					case NumberOfBytes.HWORD:
						return Convert.ToUInt16(value);
					case NumberOfBytes.WORD:
						return Convert.ToUInt32(value);
					default:
						throw new NotSupportedException("Not Supported Unit");
				}
			}
			else
			{
				switch (unit)
				{
					case NumberOfBytes.BYTE:
						return Convert.ToSByte(value);
					case NumberOfBytes.HWORD:
						return Convert.ToInt16(value);
					case NumberOfBytes.WORD:
						return Convert.ToInt32(value);
					default:
						throw new NotSupportedException("Not Supported Unit");
				}
			}
		}

		public List<byte> ParsingUint32ToByte(uint source, NumberOfBytes unit)
		{
			List<byte> ret = new List<byte>();

			if (unit == NumberOfBytes.HWORD)
			{
				byte[] buf = BitConverter.GetBytes((UInt16)source);
				ret.AddRange(buf);
			}
			else if (unit == NumberOfBytes.WORD)
			{
				byte[] buf = BitConverter.GetBytes((UInt32)source);
				ret.AddRange(buf);
			}
			else // default BYTE
			{
				ret.Add((byte)source);
			}

			return ret;
		}

		/// <summary>
		/// sources must not be null; each value adds its low 1, 2 or 4 bytes in host order.
		/// </summary>
		public List<byte> ParsingUint32ListToByte(List<uint> sources, NumberOfBytes unit)
		{
			List<byte> ret = new List<byte>();

			foreach (uint source in sources)
			{
				if (unit == NumberOfBytes.HWORD)
				{
					byte[] buf = BitConverter.GetBytes((UInt16)source);
					ret.AddRange(buf);
				}
				else if (unit == NumberOfBytes.WORD)
				{
					byte[] buf = BitConverter.GetBytes((UInt32)source);
					ret.AddRange(buf);
				}
				else // default BYTE
				{
					ret.Add((byte)source);
				}
			}

			return ret;
		}

		/// <summary>
		/// Unsigned counterpart of ParsingByteToUnitSingle: a WORD read comes back as uint, so
		/// 0xFFFFFFFF stays 4294967295, and a short buffer gives 0.
		/// </summary>
		public UInt32 ParsingByteToUint32(byte[] data, NumberOfBytes unit)
		{
			if (data == null)
				return 0;

			if (unit == NumberOfBytes.HWORD)
			{
				if (2 > data.Length)
					return 0;

				return (BitConverter.ToUInt16(data, 0) & 0xffffu);
			}
			else if (unit == NumberOfBytes.WORD)
			{
				if (4 > data.Length)
					return 0;

				return BitConverter.ToUInt32(data, 0);
			}
			else // default BYTE
			{
				if (1 > data.Length)
					return 0;

				return (UInt32)(data[0]);
			}
		}

		/// <summary>
		/// Sets every bit that is 1 in DestValue and keeps the other bits of Prev_Data, so no bit
		/// is cleared; e.g. Prev_Data 0x0F with DestValue 0x30 gives 0x3F.
		/// </summary>
		public uint RegDataSet_with_ValidCheck(uint Prev_Data, uint DestValue)
		{
			uint inverse_setBit = ~DestValue;

			return ((Prev_Data & inverse_setBit) | DestValue);
		}

		// HEX string Parsing, in destinated range
		public string HexStringLengthModify(string src, int nibbleCount)
		{
			string ret;

			// Normalises to "0x" plus exactly nibbleCount upper-case hex digits: "0x1a3f" with 2
			// becomes "0x3F" because the left digits are cut, and "0x5" with 4 becomes "0x0005"
			// through zero padding. Null or empty input counts as "0".
			string src_buf = src == null ? "" : src;

			if (string.IsNullOrEmpty(src_buf)) //empty String Check
				src_buf = "0";

			// Only lower-case "0x" is removed, and every occurrence of it; an upper-case "0X"
			// reaches uint.Parse, which fails, so the result is "0x0".
			src_buf = src_buf.Replace("0x", ""); //remove src "0x"

			try
			{
				string temp = src_buf;

				int srclen = temp.Length;

				//Cut src Characters
				if (srclen > nibbleCount)
					temp = temp.Substring(srclen - nibbleCount, nibbleCount);

				uint uintVal = uint.Parse(temp, System.Globalization.NumberStyles.AllowHexSpecifier);
				ret = string.Format("{0:X}", uintVal);

				if (ret.Length != nibbleCount)
				{
					if (ret.Length < nibbleCount)
					{
						int loop_cnt = nibbleCount - ret.Length;

						Console.WriteLine();

						for (int i = 0; i < loop_cnt; i++)
							ret = ret.Insert(0, "0");
					}
					else
						ret = ret.Substring((ret.Length - nibbleCount), nibbleCount);
				}

				ret = ret.Insert(0, "0x"); //add "0x"
			}
			catch
			{
				// Any parse failure ends here and returns unpadded "0x0"; this includes a
				// non-positive nibbleCount and a value too large for uint.
				ret = string.Format("0x{0:X}", 0);
			}

			return ret;
		}

		//check valid if in range
		public bool HexStringValidCheck(string src, int nibbleCount)
		{
			// Accepts e.g. "0x1F" for nibbleCount 2 and rejects "0x123". The digits are always
			// taken from index 2 on; there must be at most nibbleCount of them, and they must
			// parse as a hex uint. A null src throws.
			if (src.Length <= HexHeader.Length)
				return false;

			if (!src.Contains(HexHeader))
				return false;

			string src_buf = src.Substring(HexHeader.Length, (src.Length - HexHeader.Length));

			if (src_buf.Length > nibbleCount)
				return false;

			try
			{
				uint uintVal = uint.Parse(src_buf, System.Globalization.NumberStyles.AllowHexSpecifier);
			}
			catch
			{
				return false;
			}

			return true;
		}

		public bool CheckByteToInt(byte[] data)
		{
			bool ret = true;
			for (int i = 0; i < data.Length; i++)
			{
				try
				{
					int test = data[i];
				}
				catch
				{
					ret = false;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// False as soon as one byte, decoded on its own, gives empty text; this holds only for a
		/// zero byte, because a NUL at index 0 is cut.
		/// </summary>
		public bool CheckByteToString(byte[] data)
		{
			bool ret = true;
			for (int i = 0; i < data.Length; i++)
			{
				try
				{
					if (String.IsNullOrEmpty(ParsingByteToString(new Byte[] { data[i] })))
					{
						ret = false;
						break;
					}
				}
				catch
				{
					ret = false;
					break;
				}
			}
			return ret;
		}
	}

	/// <summary>
	/// Pairs a 32-bit register address with a 16-bit value.
	/// </summary>
	public class REG_COMM_INFOS
	{
		public UInt32 RegAddr { get; set; }
		public UInt16 WrValue { get; set; }
	}

}
