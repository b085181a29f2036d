/*
 * Turns clicks on four top-menu buttons into one event, so a host window subscribes to a single
 * handler and tells the commands apart by the MainWindow_MenuId inside the MainMenuEventArgs. Each
 * click handler raises that event with this control as sender and keeps no other state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using Main_App;

using System.Security.Cryptography;
using System.Security.Policy;




namespace Main_App
{
    /// <summary>
    /// Interaction logic for MenuItem_main_top.xaml
    /// </summary>
    public partial class MenuItem_main_top : UserControl
    {

        //사용자 대화상자 버튼 이벤트 핸들러
        public event _menuItem_MainTop_BtnPress_Handler _menuItem_PressBtn_Sender;

        //-------------------------------------------------------------------------------------
        // Description    : 초기 실행
        //-------------------------------------------------------------------------------------
        public MenuItem_main_top()
        {
            // Builds the control's elements from its XAML markup, and must run before any named
            // element is touched.
            InitializeComponent();


        }

        //-------------------------------------------------------------------------------------
        #region [Button Event]

        //새 파일 생성
        private void _btnMenu_Edit_New_Click(object sender, RoutedEventArgs e)
        {

            // With no subscriber the event is null and invoking it would throw, so in that case
            // the click is simply dropped.
            if (_menuItem_PressBtn_Sender != null)
                _menuItem_PressBtn_Sender(this, new MainMenuEventArgs(MainWindow_MenuId.EDIT_NEW));
        }

        //설정 저장
        private void _btnMenu_Layout_Save_Click(object sender, RoutedEventArgs e)
        {

            // Same guard, and a save request reaches the host as SETTINGS_SAVE.
            if (_menuItem_PressBtn_Sender != null)
                _menuItem_PressBtn_Sender(this, new MainMenuEventArgs(MainWindow_MenuId.SETTINGS_SAVE));
        }

        //설정 다른이름으로 저장
        private void _btnMenu_Layout_SaveAs_Click(object sender, RoutedEventArgs e)
        {

            // SETTINGS_SAVE_AS is a separate id from SETTINGS_SAVE, so the host can handle the two
            // differently.
            if (_menuItem_PressBtn_Sender != null)
                _menuItem_PressBtn_Sender(this, new MainMenuEventArgs(MainWindow_MenuId.SETTINGS_SAVE_AS));

        }
        //설정 불러오기
        private void _btnMenu_Layout_Load_Click(object sender, RoutedEventArgs e)
        {
            // The load button follows the same check-then-raise pattern, sending SETTINGS_LOAD.
            if (_menuItem_PressBtn_Sender != null)
                _menuItem_PressBtn_Sender(this, new MainMenuEventArgs(MainWindow_MenuId.SETTINGS_LOAD));
        }

        #endregion//Button Event
    }
}
