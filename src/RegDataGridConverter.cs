/*
 * Turns register data into grid rows and raw bytes into address-keyed values.
 * GetRegHexValueFromObjectVal converts a register's value to uint, and RegisterItemToGridItem
 * wraps it in a RegisterItem using the shared default view flags. Get_ValueByAddress packs bytes
 * into 1-, 2- or 4-byte units through Result_ByteListToUnitValue and keys each unit by its
 * address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Main_App
{
    public static class RegDataGridConverter
    {
        /// <summary>
        /// These flags are static and mutable. The control's visibility defaults read them once at
        /// registration, while RegisterItemToGridItem reads them on every call.
        /// </summary>
        public static bool Default_BitPickerViewEnable = true;
        public static bool Default_SubDescriptionViewEnable = false;
        /// <summary>
        /// An int value is reinterpreted, so -1 becomes 0xFFFFFFFF in an unchecked context, and any
        /// other type gives 0.
        /// </summary>
        public static uint GetRegHexValueFromObjectVal(CustomProperty reg)
        {
            uint result = 0;

            if (reg.Value is string)
            {
                // Every "0x" is removed before parsing as hex, so "0x1F" gives 31. An uppercase
                // "0X" is kept, and like invalid text or text wider than 32 bits it makes parsing
                // throw, which leaves the result at 0.
                try { result = uint.Parse(((string)reg.Value).Replace("0x", ""), NumberStyles.AllowHexSpecifier); }
                catch { result = 0; }
            }
            else if (reg.Value is uint)
                result = (uint)reg.Value;
            else if (reg.Value is int)
                result = (uint)(int)reg.Value;
            else
                result = 0;
            return result;
        }

        public static RegisterItem RegisterItemToGridItem(CustomProperty reg_item, int idx)
        {
            // Bit picker size, commander type and edit level are fixed for every row rather than
            // taken from reg_item.
            RegisterItem resultItem = new RegisterItem()
            {
                Idx = idx,
                Name = reg_item.Name,
                Address = reg_item.address,
                HexValue = GetRegHexValueFromObjectVal(reg_item),
                RegItemDesc = reg_item.Description,
                BitPickerVisible =
                            Default_BitPickerViewEnable ?
                            System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed,
                SubDescVisible =
                            Default_SubDescriptionViewEnable ?
                            System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed,
                BitPickerSize = CustomBitPickSize.BIT_32,
                CommanderType = EditorCommander.WRITABLE,
                ObjectEditLevel = EditLevel.ReadWrite
            };

            return resultItem;
        }

        /// <summary>
        /// Maps 1, 2 and 4 to BYTE, HWORD and WORD, and any other size returns the enum's zero
        /// value.
        /// </summary>
        private static NumberOfBytes get_UnitByteNumber(int aligSize)
        {
            NumberOfBytes numberType = 0;

            switch (aligSize)
            {
                case 1: numberType = NumberOfBytes.BYTE; break;
                case 2: numberType = NumberOfBytes.HWORD; break;
                case 4: numberType = NumberOfBytes.WORD; break;
            }

            return numberType;
        }

        /// <summary>
        /// Any type other than HWORD or WORD, BYTE included, takes the per-byte path. Units are
        /// read with BitConverter in the machine's byte order, and a trailing partial unit is
        /// dropped. On a little-endian machine, bytes 0x34, 0x12, 0x78 with AlignSize 2 give one
        /// value, 0x1234.
        /// </summary>
        public static List<UInt32> Result_ByteListToUnitValue(List<byte> sourceBytes, int AlignSize)
        {
            List<uint> result = new List<uint>();

            NumberOfBytes memRegType = get_UnitByteNumber(AlignSize);

            if (memRegType == NumberOfBytes.HWORD)
            {
                for (int i = 0; i < (sourceBytes.ToArray().Length); i += 2)
                {
                    if ((i + 1) >= sourceBytes.ToArray().Length)
                        break;

                    result.Add(BitConverter.ToUInt16(sourceBytes.ToArray(), i) & 0xFFFFu);
                }
            }
            else if (memRegType == NumberOfBytes.WORD)
            {
                for (int i = 0; i < (sourceBytes.ToArray().Length); i += 4)
                {
                    if ((i + 3) >= (sourceBytes.ToArray().Length))
                        break;

                    result.Add(BitConverter.ToUInt32(sourceBytes.ToArray(), i));
                }
            }
            else
            {
                for (int i = 0; i < sourceBytes.ToArray().Length; i++)
                {
                    result.Add((uint)sourceBytes.ToArray()[i]);
                }
            }

            return result;
        }

        public static Dictionary<uint, uint> Get_ValueByAddress(uint startAddress, List<byte> sourceBytes, int AlignSize)
        {
            Dictionary<uint, uint> resultList = new Dictionary<uint, uint>();
            resultList.Clear();

            List<UInt32> inputList = new List<uint>();

            inputList = Result_ByteListToUnitValue(sourceBytes, AlignSize);

            // Each unit's key advances by AlignSize: start 0x1000 with AlignSize 4 and 8 bytes
            // gives keys 0x1000 and 0x1004. An AlignSize of 0 keeps the same key, so a second unit
            // makes Add throw on the duplicate key.
            uint writeAddress = startAddress;

            foreach (UInt32 item in inputList)
            {
                resultList.Add(writeAddress, item);
                writeAddress += (uint)AlignSize;
            }

            return resultList;
        }
    }

    public class CustomDataGridStatus
    {
        public bool Id { get; set; }
        public string Name { get; set; }

    }
}
