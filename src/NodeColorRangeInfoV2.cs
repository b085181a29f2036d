/*
 * Describes how node cells are shaded. NodeColorRangeInfoV2s holds the per-cell ReferenceValue,
 * which GetCell sets before each colour lookup, together with the mode. It also holds a
 * ManualColorRangeOption whose Min and Max UpdateManualNodeCellData fills from the data peaks, and
 * a list of ColorRangeOption ranges used in RangeSelector mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Main_App
{
    /// <summary>
    /// One range with Min and Max both inclusive: ColorSingle returns SingleColorSel as it is,
    /// while ColorDimm shades with DimmColorSel.
    /// </summary>
    public class ColorRangeOption : ICloneable
    {
        public Int32 Min { get; set; }
        public Int32 Max { get; set; }

        public ColorSelType ColorType { get; set; }
        public ColorPicker DimmColorSel { get; set; }
        public Color SingleColorSel { get; set; }

        public ColorRangeOption()
        {
            this.Min = 0;
            this.Max = 0;

            this.ColorType = ColorSelType.ColorDimm;
            this.DimmColorSel = ColorPicker.Black;
            this.SingleColorSel = Colors.Black;
            
        }

        public object Clone()
        {
            ColorRangeOption newInfo = new ColorRangeOption();

            newInfo.Min = this.Min;
            newInfo.Max = this.Max;

            newInfo.ColorType = this.ColorType;
            newInfo.DimmColorSel = this.DimmColorSel;
            newInfo.SingleColorSel = this.SingleColorSel;


            return newInfo;
        }
    }




    /// <summary>
    /// The _N picker shades negative references and the _P picker shades zero and above, both over
    /// the Min..Max span.
    /// </summary>
    public class ManualColorRangeOption : ICloneable
    {
        public Int32 Min { get; set; }
        public Int32 Max { get; set; }

        public ColorPicker VariableMinMaxColor_N { get; set; }
        public ColorPicker VariableMinMaxColor_P { get; set; }

        public ManualColorRangeOption()
        {
            this.Min = 0;
            this.Max = 0;

            this.VariableMinMaxColor_N = ColorPicker.Blue;
            this.VariableMinMaxColor_P = ColorPicker.Red;

        }

        public object Clone()
        {
            ManualColorRangeOption newInfo = new ManualColorRangeOption();

            newInfo.Min = this.Min;
            newInfo.Max = this.Max;

            newInfo.VariableMinMaxColor_N = this.VariableMinMaxColor_N;
            newInfo.VariableMinMaxColor_P = this.VariableMinMaxColor_P;


            return newInfo;
        }
    }

    public class NodeColorRangeInfoV2s : ICloneable
    {
        /// <summary>
        /// Overwritten for every cell GetCell builds, so it holds only the value of the cell
        /// coloured last.
        /// </summary>
        public Int32 ReferenceValue { get; set; }

        public ColorRangeType Type { get; set; }

        public ManualColorRangeOption Manualnfos { get; set; }
        public List<ColorRangeOption> RangeInfoV2s { get; set; }

        public NodeColorRangeInfoV2s()
        {
            this.ReferenceValue = 0;
            this.Type = ColorRangeType.VariableMinMax;
            this.Manualnfos = new ManualColorRangeOption();

            this.RangeInfoV2s = new List<ColorRangeOption>();
            this.RangeInfoV2s.Clear();

            
        }

        public void UpdateRefValue(Int32 newValue)
        {
            this.ReferenceValue = newValue;
        }

        /// <summary>
        /// Manualnfos is cloned, but the new list holds the same ColorRangeOption objects, so
        /// editing an option through the clone also changes the original.
        /// </summary>
        public object Clone()
        {
            NodeColorRangeInfoV2s newInfo = new NodeColorRangeInfoV2s();

            newInfo.ReferenceValue = this.ReferenceValue;
            newInfo.Type = this.Type;            
            newInfo.Manualnfos = this.Manualnfos.Clone() as ManualColorRangeOption;
            newInfo.RangeInfoV2s = new List<ColorRangeOption>(this.RangeInfoV2s);

            return newInfo;
        }
    }


}
