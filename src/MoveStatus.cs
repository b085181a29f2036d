using System.Reflection.Emit;
using System.Windows;

namespace Main_App
{
    /// <summary>
    /// 마우스 인식이 아닌 터치 인식 처리하는 r-buffer의 custom anchor 순서에 따라 차이 발생<br/>
    /// 사용하지 않는 값은 0
    /// </summary>
    public enum MoveStatus
    {
        /// <summary>
        /// MS_UNKNOWN is 0, matching the rule that unused values are 0.
        /// </summary>
        MS_UNKNOWN = 0,
        MS_INITIALIZE,
        MS_ORDERING,
        MS_COMPLETE,
    }
}
