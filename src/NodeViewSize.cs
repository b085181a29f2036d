/*
 * Holds four settable integers, X_CH, X_DEC_IDX, Y_CH and Y_DEC_IDX, each starting at zero.
 */
namespace Main_App
{
    public class NodeviewSize
    {
        public int X_CH { get; set; }
        public int X_DEC_IDX { get; set; }

        public int Y_CH { get; set; }
        public int Y_DEC_IDX { get; set; }

        public NodeviewSize()
        {
        }
    }
}
