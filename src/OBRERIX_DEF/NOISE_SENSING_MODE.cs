using System.Windows;

namespace Main_App.OBRERIX_DEF
{
    public enum NOISE_SENSING_MODE
    {
        /// <summary>
        /// 66 and 67 are 2 with bit 6 set, plus bit 0 for the CLK variant.
        /// </summary>
        TX_MASK = 2,                            //Noise frequency를 찾기 위해 tx를 mask한 상태로 sensing함
        TX_MASK_AFE_LOW = 66,
        TX_MASK_CLK_AFE_LOW = 67
    }
}
