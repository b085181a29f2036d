namespace Main_App
{
    /// <summary>
    /// Base colour of a node cell; the cell value sets how dark it is (RgbDecMap).
    /// </summary>
    public enum ColorPicker
    {
        Black = 0,
        Red,
        Green,
        Blue,
        Yellow,
        Purple,
        Skyblue,
    }

    /// <summary>
    /// A range is drawn in one fixed colour or shaded in a base colour.
    /// </summary>
    public enum ColorSelType
    {
        ColorSingle = 0,
        ColorDimm,
    }

    /// <summary>
    /// Node colours follow the variable's min/max or a list of value ranges.
    /// </summary>
    public enum ColorRangeType
    {
        VariableMinMax = 0,
        RangeSelector,
    }
}
