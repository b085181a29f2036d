using System.Windows;

namespace Main_App
{
    /// <summary>
    /// ############################################################################################
    /// # 비트 그리드에 대한 정보만 담는 부분.
    /// # 이하 XAML코딩으로 UI에 뿌리는 데이터 준비에 해당하는 정보만 담는다.
    /// ############################################################################################    
    /// </summary>
    public static class PickerMargin
    {
        public static Visibility GetVisibleControl(int bitIndex)
        {
            // 현재 그리드의 인덱스(Grid와 마주보고 있을 때 우측 값).
            // 우로부터 1부터 계산한다.1~8 9~16의 시작을 형성한다.
            if((bitIndex+1)%4 == 0)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }      
        

    }

}
