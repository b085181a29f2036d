using System.Windows;
using System.Windows.Controls;
using static Main_App.MainWindow;
using System.Resources;
using static Touch_Studio.MainWindow;
using static Main_App.Common_Setting.CS_EVENT_DEFINE;
using static Main_App.Common_Setting.CS_INFO_DEFINE;
using static Main_App.Common_Setting.CS_Path;
using static Main_App.Common_Setting.CS_SETTING;
using static Win_ReportStyle.WGFUNC_PrintMain;
using static Win_ReportStyle.MainWindow;
using static Main_App.Common_Lib.CS_lib;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using Main_App;
using Touch_Studio;

using System.Security.Cryptography;
using Xceed.Wpf.AvalonDock.Themes;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using System.Security.Policy;
using FastWpfGrid;
using Main_App.Common_Lib;
using Main_App.Common_Setting;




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
            // Loads the XAML and wires the four menu Click handlers below; without it the control
            // shows no menu and raises nothing.
            InitializeComponent();


        }

        //-------------------------------------------------------------------------------------
        #region [Button Event]

        //새 파일 생성
        private void _btnMenu_Edit_New_Click(object sender, RoutedEventArgs e)
        {

            // With no subscriber the event field is null and invoking it would throw, so the click
            // does nothing until the main window attaches a handler.
            if (_menuItem_PressBtn_Sender != null)
                _menuItem_PressBtn_Sender(this, new MainMenuEventArgs(MainWindow_MenuId.EDIT_NEW));
        }

        //설정 저장
        private void _btnMenu_Layout_Save_Click(object sender, RoutedEventArgs e)
        {

            // Save raises SETTINGS_SAVE, distinct from SETTINGS_SAVE_AS, so the subscriber can
            // tell the two commands apart.
            if (_menuItem_PressBtn_Sender != null)
                _menuItem_PressBtn_Sender(this, new MainMenuEventArgs(MainWindow_MenuId.SETTINGS_SAVE));
        }

        //설정 다른이름으로 저장
        private void _btnMenu_Layout_SaveAs_Click(object sender, RoutedEventArgs e)
        {

            // Same null guard; only the menu id differs.
            if (_menuItem_PressBtn_Sender != null)
                _menuItem_PressBtn_Sender(this, new MainMenuEventArgs(MainWindow_MenuId.SETTINGS_SAVE_AS));

        }
        //설정 불러오기
        private void _btnMenu_Layout_Load_Click(object sender, RoutedEventArgs e)
        {
            // Same null guard; raises SETTINGS_LOAD.
            if (_menuItem_PressBtn_Sender != null)
                _menuItem_PressBtn_Sender(this, new MainMenuEventArgs(MainWindow_MenuId.SETTINGS_LOAD));
        }

        #endregion//Button Event
    }
}
