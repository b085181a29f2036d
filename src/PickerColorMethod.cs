/*
 * Supplies background brushes for a bit picker grid. GetColor shifts the zero-based bit index to
 * one-based and gives every fourth bit NibbleMark and the others NoMark, so nibble boundaries
 * stand out. GetColor chooses only between these two brushes.
 */
using System.Windows;
using System.Windows.Media;




namespace Main_App
{
    /// <summary>
    ///  ############################################################################################
    ///  # Bit Picker에 지정될 색상
    ///  ############################################################################################
    /// </summary>
    public static class PickerColorMethod
    {        
        public static readonly SolidColorBrush NoMark = new SolidColorBrush(Colors.White);
        public static readonly SolidColorBrush WordMark = new SolidColorBrush(Colors.LightGreen);
        public static readonly SolidColorBrush HWordMark = new SolidColorBrush(Colors.LightGreen);
        public static readonly SolidColorBrush ByteMark = new SolidColorBrush(Colors.PaleTurquoise);
        public static readonly SolidColorBrush NibbleMark = new SolidColorBrush(Colors.PaleGoldenrod);        

        public static SolidColorBrush GetColor(int bitIndex)
        {
            // 현재 그리드의 인덱스(Grid와 마주보고 있을 때 우측 값).
            // 우로부터 1부터 계산한다.1~8 9~16의 시작을 형성한다.
            int curBitIndex = bitIndex + 1;
            SolidColorBrush ret = NoMark;

            // Indexes 3, 7 and 11 become 4, 8 and 12, which are multiples of 4, so those bits get
            // NibbleMark.
            if (curBitIndex % 4 == 0)
            {
                ret = NibbleMark;
            }
            else
            {
                ret = NoMark;
            }         

            return ret;
        }
    }
}
