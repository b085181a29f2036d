/*
 * Pairs a frequency with a sum value; GraphPropMethod uses it to build and pack random test data.
 */
namespace Main_App
{
    public class RandomFreqGroup
    {
        public int Freq
        {
            get;
            set;
        }

        public int SumVal
        {
            get;
            set;
        }

        public RandomFreqGroup(int freq, int sum)
        {
            this.Freq = freq;
            this.SumVal = sum;
        }
        
    }
}
