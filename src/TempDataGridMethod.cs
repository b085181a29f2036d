/*
 * Builds lists of CustomDataGridItem test rows for the data grid. Each row has a
 * CellControlProperties that copies its edit level, type, id, name, value, maximum length and
 * commander type. Rows are derived from the loop index, not from a random source. One method makes
 * only 32-bit writable hex editor rows, and the other cycles through thirteen templates covering
 * hex, boolean, text, integer and special-format editors. Both return a new list copied from the
 * list built in the loop, and a zero or negative count gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace Main_App
{
    /// <summary>
    /// UserControl_UC_DataGridContent 테스트용....
    /// DataGridContent에서 처리용 Item을 랜덤으로 만들어주거나, 
    /// ItemContent를 테스트용으로 만들어주는 클래
    /// 
    /// </summary>
    public static class TempDataGridMethod
    {
        // HexEditor로 DataGridCell 정보를(ControlProperty) 랜덤하게 생성한다.
        public static List<CustomDataGridItem> RandomMake_DataGridItems_OnlyHexEdit(int record_cnt)
        {
            List<CustomDataGridItem> listDGCItem = new List<CustomDataGridItem>();

            for (int i = 0; i < record_cnt; i++)
            {
                CustomDataGridItem item = new CustomDataGridItem();
                item.Id = i;
                item.Name = "TestName-(" + i.ToString() + ")";
                // Addresses step by decimal 100 (0x64) from 0x20000000, so row 3 gets 0x2000012C.
                item.Address = (uint)(0x20000000 + i * 100);
                item.ObjectEditLevel = EditLevel.ReadWrite;
                item.BitPickerVisible = Visibility.Visible;
                item.CommanderType = EditorCommander.WRITABLE;
                item.BitPickerSize = CustomBitPickSize.BIT_32;

                CUCellType type = CUCellType.HEX_EDITOR;
                int maxLength = 8;
                // Must stay a boxed uint, because Converter_Method treats any other type,
                // including a boxed int, as 0.
                object editValue = (uint)0;
                item.ItemValue = editValue;
                item.Description = "(" + i.ToString() + ") " + "[0] Interrupt Clear " +
                    " for Wrong Setting Detection From Base Calculation\n" +
                    "[1] Interrupt Clear for Self Time-out Error\n" +
                    "[2] Tmp\n[3] Tmp\n[4] Tmp\n[5] Tmp\n[6] Tmp";

                // Create CUCell Properties(GUI Element
                item.ControlProp = new CellControlProperties();
                // These values are copied from the row fields, so these lines must come after the
                // row is filled in.
                item.ControlProp.EditLevel = item.ObjectEditLevel;
                item.ControlProp.Type = type;
                item.ControlProp.ID = item.Id;
                item.ControlProp.Name = item.Name;
                item.ControlProp.Identity = item.IdString;
                // The row and its cell hold the same boxed value object.
                item.ControlProp.ObjectValue = editValue;
                item.ControlProp.EditMaxLength = maxLength;
                item.ControlProp.CommanderType = item.CommanderType;
                item.ControlProp.TextEditorLengthViewEnable = false;
                item.ControlProp.SpecialStringFormat = "";

                // The type is fixed to HEX_EDITOR here, so every row passes and the list holds
                // record_cnt items.
                if (type != CUCellType.UNKNOWN)
                {
                    listDGCItem.Add(item);
                }
            }

            return new List<CustomDataGridItem>(listDGCItem);
        }


        // DataGrid Content를 생성한다.(Public)
        public static List<CustomDataGridItem> RandomMake_DataGridItems(int record_cnt)
        {
            List<CustomDataGridItem> listDGCItem = new List<CustomDataGridItem>();

            for (int i = 0; i < record_cnt; i++)
            {
                CustomDataGridItem item = new CustomDataGridItem();
                item.Id = i;
                item.Name = "TestName-(" + i.ToString() + ")";
                item.Address = (uint)(0x20000000 + i * 100);
                // Defaults for all templates. Each case below overrides only what it needs, so
                // cases 0 and 3 keep the ONLY_SYNC commander.
                item.BitPickerVisible = Visibility.Collapsed;
                item.BitPickerSize = CustomBitPickSize.BIT_32;
                item.CommanderType = EditorCommander.ONLY_SYNC;

                object editValue = null;
                // i % 13 picks one of thirteen templates in turn, so row 14 reuses case 1 with the
                // value 1400.
                int testSeed = (i % 13);
                CUCellType type = CUCellType.UNKNOWN;
                int maxLength = 8;

                // 테스트 특수 편집기 데이터 변수
                bool useLengthView = false;
                string specialFormat = "";

                switch (testSeed)
                {
                    case (0):
                        type = CUCellType.HEX_EDITOR;
                        editValue = (uint)(i * 100);
                        item.ObjectEditLevel = EditLevel.ReadWrite;
                        item.BitPickerVisible = Visibility.Visible;
                        item.BitPickerSize = CustomBitPickSize.BIT_16;
                        // Four hex digits match the 16-bit picker width, while case 1 keeps eight
                        // digits for 32 bits.
                        maxLength = 4;
                        break;
                    case (1):
                        type = CUCellType.HEX_EDITOR;
                        editValue = (uint)(i * 100);
                        item.ObjectEditLevel = EditLevel.ReadWrite;
                        item.BitPickerVisible = Visibility.Visible;
                        item.CommanderType = EditorCommander.WRITABLE;
                        item.BitPickerSize = CustomBitPickSize.BIT_32;

                        maxLength = 8;
                        break;
                    case (2):
                        type = CUCellType.BOOLEAN_CHECK;
                        maxLength = 16;
                        editValue = false;
                        // 테스트 클래스 Readonly 편집가능성
                        item.ObjectEditLevel = EditLevel.ReadWrite;
                        item.CommanderType = EditorCommander.WRITABLE;
                        item.BitPickerVisible = Visibility.Collapsed;
                        break;
                    case (3):
                        type = CUCellType.BOOLEAN_CHECK;
                        maxLength = 16;
                        editValue = true;
                        // 테스트 클래스 Readonly 편집가능성
                        item.ObjectEditLevel = EditLevel.ReadOnly;
                        item.BitPickerVisible = Visibility.Collapsed;
                        break;
                    case (4):
                        type = CUCellType.TEXT_EDITOR;
                        maxLength = 16;                        
                        editValue = "TextEditor_" + i.ToString();
                        item.ObjectEditLevel = EditLevel.ReadWrite;
                        item.CommanderType = EditorCommander.WRITABLE;
                        item.BitPickerVisible = Visibility.Collapsed;
                        // Only case 4 turns the text length view on. Case 5 sets it false, and
                        // case 6 leaves the default of false.
                        useLengthView = true;
                        break;
                    case (5):
                        type = CUCellType.TEXT_EDITOR;
                        maxLength = 16;
                        editValue = "TextEditor_" + i.ToString();
                        item.ObjectEditLevel = EditLevel.ReadWrite;
                        item.CommanderType = EditorCommander.WRITABLE;
                        item.BitPickerVisible = Visibility.Collapsed;
                        useLengthView = false;
                        break;
                    case (6):
                        type = CUCellType.TEXT_EDITOR;
                        maxLength = 16;
                        editValue = "TextEditor_" + i.ToString();
                        item.ObjectEditLevel = EditLevel.ReadOnly;
                        item.CommanderType = EditorCommander.WRITABLE;
                        item.BitPickerVisible = Visibility.Collapsed;
                        break;
                    case (7):
                        type = CUCellType.INTEGER_EDITOR;
                        // Int32.MinValue prints as eleven characters, one more than MaxValue
                        // because of the sign, so integer editors allow 11 characters.
                        maxLength = Math.Max(Int32.MaxValue.ToString().Length, Int32.MinValue.ToString().Length);
                        // Boxed as int, unlike the uint used for hex and special-format cells.
                        editValue = (int)0;  
                        item.ObjectEditLevel = EditLevel.ReadWrite;
                        item.CommanderType = EditorCommander.WRITABLE;
                        item.BitPickerVisible = Visibility.Collapsed;
                        break;
                    case (8):
                        type = CUCellType.INTEGER_EDITOR;
                        maxLength = Math.Max(Int32.MaxValue.ToString().Length, Int32.MinValue.ToString().Length);
                        editValue = (int)0;
                        item.ObjectEditLevel = EditLevel.ReadWrite;
                        item.CommanderType = EditorCommander.ONLY_SYNC;
                        item.BitPickerVisible = Visibility.Collapsed;
                        break;
                    case (9):
                        type = CUCellType.INTEGER_EDITOR;
                        maxLength = Math.Max(Int32.MaxValue.ToString().Length, Int32.MinValue.ToString().Length);
                        editValue = (int)0;
                        item.ObjectEditLevel = EditLevel.ReadOnly;
                        item.CommanderType = EditorCommander.ONLY_SYNC;
                        item.BitPickerVisible = Visibility.Collapsed;
                        break;
                    case (10):
                        type = CUCellType.SPECIAL_STR_EDITOR;            
                        // Special-format cells keep the default maxLength of 8.
                        editValue = (uint)(i * 100);
                        // GetFormatInfo reads this as prefix "Inch : ", number pattern ###.# and a
                        // double-quote suffix. With i = 10, GetDivSpecNumStr splits the value 1000
                        // (0x3E8) into MSB 3E and LSB 8.
                        specialFormat = "$[Inch : ]###.#[\"]";
                        item.ObjectEditLevel = EditLevel.ReadWrite;
                        item.CommanderType = EditorCommander.ONLY_SYNC;
                        item.BitPickerVisible = Visibility.Collapsed;                        
                        break;
                    case (11):
                        type = CUCellType.SPECIAL_STR_EDITOR;
                        editValue = (uint)(i * 100);
                        // There is only one bracket, so the prefix is "Ver : " and there is no
                        // suffix. With i = 11, the value 1100 (0x44C) splits under ##.## into MSB
                        // 4 and LSB 4C.
                        specialFormat = "$[Ver : ]##.##";
                        item.ObjectEditLevel = EditLevel.ReadWrite;
                        item.CommanderType = EditorCommander.ONLY_SYNC;
                        item.BitPickerVisible = Visibility.Collapsed;
                        break;
                    case (12):
                        type = CUCellType.SPECIAL_STR_EDITOR;
                        editValue = (uint)(i * 100);
                        specialFormat = "$[Inch : ]###.#[\"]";
                        // Same format as case 10, but read-only.
                        item.ObjectEditLevel = EditLevel.ReadOnly;
                        item.CommanderType = EditorCommander.ONLY_SYNC;
                        item.BitPickerVisible = Visibility.Collapsed;
                        break;
                }
                // editValue could stay null only if no case matched, which cannot happen, because
                // i starts at 0 and i % 13 always falls in 0 to 12.
                item.ItemValue = editValue;
                item.Description = "(" + i.ToString() + ") " + "[0] Interrupt Clear " +
                    " for Wrong Setting Detection From Base Calculation\n" +
                    "[1] Interrupt Clear for Self Time-out Error\n" +
                    "[2] Tmp\n[3] Tmp\n[4] Tmp\n[5] Tmp\n[6] Tmp";

                // Create CUCell Properties(GUI Element
                item.ControlProp = new CellControlProperties();
                item.ControlProp.EditLevel = item.ObjectEditLevel;
                item.ControlProp.Type = type;
                item.ControlProp.ID = item.Id;
                item.ControlProp.Name = item.Name;
                item.ControlProp.Identity = item.IdString;
                item.ControlProp.ObjectValue = editValue;
                item.ControlProp.EditMaxLength = maxLength;
                item.ControlProp.CommanderType = item.CommanderType;
                item.ControlProp.TextEditorLengthViewEnable = useLengthView;
                item.ControlProp.SpecialStringFormat = specialFormat;               

                // Every seed sets a type other than UNKNOWN, so this filter keeps all rows.
                if (type != CUCellType.UNKNOWN)
                {                    
                    listDGCItem.Add(item);
                }
            }

            return new List<CustomDataGridItem>(listDGCItem);
        }
    }
}
