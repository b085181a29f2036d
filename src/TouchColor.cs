/*
 * Hands out display colors from a fixed palette of seven, either in rotation for each instance or
 * by a numeric id.
 */
using System.Windows.Media;
using Cursors = System.Windows.Input.Cursors;

namespace Main_App
{
    public class TouchColor
    {
        static Color[] _secondaryColors = {
                                              Colors.Black,
                                              Colors.Red,
                                              Colors.LawnGreen,
                                              Colors.Blue,
                                              Colors.Cyan,                                              
                                              Colors.Magenta,
                                            
                                              Colors.Yellow,
                                              
                                              
                                          };
        /// <summary>
        /// This instance's rotation position; separate instances rotate independently.
        /// </summary>
        int _count;
        public Color GetColor()
        {
            Color mycol = _secondaryColors[_count];
            // Advances and wraps: after the seventh color, Yellow, the next call returns Black
            // again.
            _count = ++_count % _secondaryColors.Length;

            return mycol;
        }

        public Color GetColor(int id)
        {            
            // A fixed mapping by remainder: id 9 gives 9 % 7 = 2, LawnGreen. A negative id gives a
            // negative remainder and throws IndexOutOfRangeException.
            return _secondaryColors[id % _secondaryColors.Length];
        }    
    } 
}
