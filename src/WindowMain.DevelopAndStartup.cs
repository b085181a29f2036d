/*
 * Holds the main window's developer and startup handlers. They refresh the device list and
 * communicator, widen or shrink the window for the developer column, route main-menu commands and
 * open or save layouts. They also build the download views on first use, write device registers
 * through ITouch_Comm for the watchdog and CPU reset, drive the read and write indicators, and
 * prepare folders and back up layout files. They place the window on a visible screen and hide the
 * main window behind a splash while loading. Shared state flows through fields: FolderValidCheck
 * sets the folder paths that the copy and backup methods read later, and
 * Comm_Indicator_Animation_Init must run before Comm_Indicator_Renewal animates anything.
 */
#define _SHORT_TEST__


using Microsoft.Win32;






using System;
using System.Management;


using System.IO;

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using System.Windows.Shapes;
using System.Threading;


using System.Linq;

namespace Main_App
{
    public partial class WindowMain : Window, INotifyPropertyChanged, ICustomWindowChromeTitleBar
    {
        /// <summary>
        /// Resets device handling in a fixed order: stop every content item, clear the device list,
        /// close and drop the communicator, refresh the daemon monitor info and clear the icon. It
        /// then rebuilds the list and layout from the now empty list, and only last turns the
        /// hot-plug thread back on, so the stop and close steps come before any new device work
        /// starts.
        /// </summary>
        public void _btn_MainCommunicator_Refresh_Click(object sender, RoutedEventArgs e)
        {
            // Iterates over a copy of mCustomControl_Contents, so the loop is not broken if
            // stopping an item changes the original dictionary.
            foreach (var element in new Dictionary<UiContentItemV6, ICustomContent_Control>(mCustomControl_Contents))
            {
                element.Value.ContentItem_WorkStop();
            }

            // The list is created lazily here, so the Clear below and the list builders never see
            // null.
            if (hid_dev_list == null)
                hid_dev_list = new List<Management_HID.USBDeviceInfo>();

            hid_dev_list.Clear();

            if (ITouch_Comm != null)
            {
                // The communicator is closed before its reference is dropped; after this, code
                // that checks ITouch_Comm for null skips all device access until a new one is set.
                ITouch_Comm.Communicator_Close();
                ITouch_Comm = null;
            }

            DaemonUtility.MonitorPrevInfo_Refresh();

            this.SimpleIconUpdate(false, null);

            this.DevListItemsInitBuild(hid_dev_list);

            this.DevListItemsInitBuild_Layout(hid_dev_list);

            // Re-enabling hot-plug comes after the empty list is laid out; both flags passed are
            // true.
            hid_communicator.HotPlugThread_Control(new RequestHotPlugThreadEnable(true, true));
        }

        /// <summary>
        /// Toggles the developer column. When checked, the window grows by the width saved at the
        /// last hide. When unchecked, the column's current width is saved and removed from the
        /// window width; a maximized window is first turned into a normal window sized to its
        /// screen. The dock layout is refreshed on every click, whatever the sender.
        /// </summary>
        private void DevelopModeView_Click(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton)
            {
                ToggleButton btn = sender as ToggleButton;

                // Only the developer toggle is handled; any other toggle sender falls through to
                // the layout update alone.
                if (btn.Name.Equals(this._developViewCtrl.Name))
                {
                    if (btn.IsChecked == true)
                    {
                        Console.WriteLine("Mode Change :: Daemon->DevOprMode");

                        // prev_DebugWindow_Size is the width saved on the last hide, so showing
                        // and hiding again returns the window to about the same size.
                        Width += prev_DebugWindow_Size;
                        // The column takes three star shares and the minimum width rises to 1100
                        // so the extra column fits.
                        _ext_Col_Ctrl.Width = new GridLength(3, GridUnitType.Star);
                        MinWidth = 1100;
                    }
                    else
                    {
                        Console.WriteLine("Mode Change :: DevOprMode->Daemon");

                        if (WindowState == WindowState.Maximized)
                        {
                            // The column width is saved before the window leaves the maximized
                            // state.
                            prev_DebugWindow_Size = _ext_Col_Ctrl.ActualWidth;
                            double render_width = RenderSize.Width;
                            double render_height = RenderSize.Height;
                            Console.WriteLine("");

                            ModifiedScreenInfo curr_screen = null;
                            // Picks the first screen whose bounds hold the window's top-left
                            // corner. The left and top edges count as inside, the right and bottom
                            // edges do not.
                            foreach (KeyValuePair<int, ModifiedScreenInfo> One in ModifiedScreens.AllScreens)
                            {
                                if (One.Value.Bounds.Left <= Left && One.Value.Bounds.Left + One.Value.Bounds.Width > Left
                                    && One.Value.Bounds.Top <= Top && One.Value.Bounds.Top + One.Value.Bounds.Height > Top)
                                {
                                    curr_screen = One.Value;
                                    break;
                                }
                            }

                            // With a screen found, the normal-state bounds become that screen's
                            // working area, so the window keeps the full screen when it leaves
                            // maximized. Without one, only the size is kept, from the current
                            // render size.
                            if (curr_screen != null)
                            {
                                Left = curr_screen.WorkingArea.Left;
                                Top = curr_screen.WorkingArea.Top;
                                Width = curr_screen.WorkingArea.Width;
                                Height = curr_screen.WorkingArea.Height;
                            }
                            else
                            {
                                Width = render_width;
                                Height = render_height;
                            }

                            WindowState = WindowState.Normal;
                            Console.WriteLine("");
                        }
                        else
                        {
                            prev_DebugWindow_Size = _ext_Col_Ctrl.ActualWidth;
                        }

                        // Example: ActualWidth 1400 with a 600-wide column gives 800. If the
                        // column is as wide as the window or wider, the result is 0 or less and
                        // the line below falls back to MinWidth, which is 250 at that point.
                        double new_width = ActualWidth - prev_DebugWindow_Size;
                        // The minimum must drop from 1100 before Width is set, or a narrower width
                        // would be held at the old minimum.
                        this.MinWidth = 250;

                        _ext_Col_Ctrl.Width = GridLength.Auto;

                        Width = new_width > 0 ? new_width : MinWidth; //디버깅 창 Width:0 되는 것 방지
                        DevListUpdate_withDeselection();
                    }

                }
            }

            _dockWinManager.UpdateLayout();
        }
        /// <summary>
        /// Routes main-menu presses by menu_id. Only new item, save, save as and load are handled;
        /// any other id and any event args of another type do nothing. Save as and load reuse the
        /// click handlers and pass null event args, which those handlers do not read.
        /// </summary>
        private void _menuItem_PressBtn_Recipient(object sender, EventArgs e)
        {
            if (e is MainMenuEventArgs)
            {
                MainMenuEventArgs arg_ev = e as MainMenuEventArgs;
                Console.WriteLine("==========================================================");
                Console.WriteLine("[Main-MenuButton Event] - _menuItem_PressBtn_Recipient (" + System.Enum.GetName(typeof(MainWindow_MenuId), arg_ev.menu_id) + ")");
                Console.WriteLine("==========================================================");
                Console.WriteLine();
                switch (arg_ev.menu_id)
                {
                    case MainWindow_MenuId.EDIT_NEW:
                        NewDevelopItem_Add_Process();
                        break;
                    case MainWindow_MenuId.SETTINGS_SAVE:
                        Save_PropertiesFile();
                        break;
                    case MainWindow_MenuId.SETTINGS_SAVE_AS:
                        _devItemLayout_SaveAs_Click(sender, null);
                        break;
                    case MainWindow_MenuId.SETTINGS_LOAD:
                        _devItemLayout_Open_Click(sender, null);
                        break;
                }
            }
        }

        private void NewDevelopItemAdd_Click(object sender, RoutedEventArgs e)
        {
            NewDevelopItem_Add_Process();
        }

        /// <summary>
        /// Opens a saved layout: the folder of the chosen contents file, which must also hold the
        /// layout file of the same name.
        /// </summary>
        private void _devItemLayout_Open_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog() { Filter = "Layout (*" + ContentsFileExtensionName + ")|*" + ContentsFileExtensionName };
            if (dlg.ShowDialog() == true)
            {
                string folder = System.IO.Path.GetDirectoryName(dlg.FileName);
                // The layout is rebuilt only when the folder of the chosen file passes
                // valid_PropertiesFiles; otherwise nothing happens and no message is shown.
                if (valid_PropertiesFiles(folder))
                {
                    UiLayoutContentBuild_Rebuild(folder);
                }
            }
        }

        private void _devItemLayout_SaveAs_Click(object sender, RoutedEventArgs e)
        {
            // The WinForms folder dialog is disposable, so the using block frees it once the save
            // is done or cancelled.
            using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SaveAs_PropertiesFile(dlg.SelectedPath);
                }
            }
        }

        private void _btn_ContentItemZeroPosition_Click(object sender, RoutedEventArgs e)
        {
            FloatingWindow_Reposition();
        }

        /// <summary>
        /// Collapses the download dock once it has loaded, so it stays hidden until the visibility
        /// button is pressed.
        /// </summary>
        private void _ucDownloadPanel_Loaded(object sender, RoutedEventArgs e)
        {
            _dockPan_Download.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows or hides the download view; it is made on first use, with the download item of
        /// the layout, and wired to the window as the docked views are.
        /// </summary>
        private void _btn_DownloadPanelVisibleControl_Click(object sender, RoutedEventArgs e)
        {
            if (_ucDownloadControl == null)
            {
                // ManualDownloadContentItem is shared with the simple download view; whichever
                // view is made first creates it with the firmware download mode.
                if (ManualDownloadContentItem == null)
                {
                    ManualDownloadContentItem = new UiContentItemV6() { Op = DevOprMode.FW_DOWNLOAD };
                }
                _ucDownloadControl = Make_NewCustomControl(ManualDownloadContentItem, true);
                _dockPan_Download.Children.Add(_ucDownloadControl as UIElement);
            }
            // Every click after creation flips between Visible and Collapsed.
            _dockPan_Download.Visibility = (_dockPan_Download.Visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Shows or hides the simple download of the selected device; it is made on first use.
        /// </summary>
        private void _btn_VisibilityControl_Click(object sender, RoutedEventArgs e)
        {
            if (_ucSimpleDownloadControl == null)
            {
                if (ManualDownloadContentItem == null)
                {
                    ManualDownloadContentItem = new UiContentItemV6() { Op = DevOprMode.FW_DOWNLOAD };
                }
                // The view receives the communicator as it is at the moment of creation; this
                // method does not hand it a new one later.
                UC_SimpleDownloadView simpleDownload = new UC_SimpleDownloadView(ManualDownloadContentItem, ITouch_Comm);
                // The view's communication and additional requests are wired to the window's own
                // handlers, in the same way as the docked views.
                simpleDownload.Evt_ContentItem_CommunicationRequest += this.EvtHandler_CommRequestCommunicator;
                simpleDownload.Evt_MainComm_AdditionalRequest += this.Additional_EventHandler_Process;
                _ucSimpleDownloadControl = simpleDownload;
                _panel_SimpleDownload.Children.Add(simpleDownload);
                // The panel is collapsed first so that the toggle on the next line makes it
                // visible; the first click therefore shows the view.
                _panel_SimpleDownload.Visibility = Visibility.Collapsed;
            }
            _panel_SimpleDownload.Visibility = (_panel_SimpleDownload.Visibility == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
        }
        /// <summary>
        /// Handles the test buttons, told apart by reference against the named buttons. Only B1
        /// does device work; A1 and C1 just print blank lines.
        /// </summary>
        private void _tempTest_btn_Click(object sender, RoutedEventArgs e)
        {
            if (e.Source is Button)
            {
                Button btn = e.Source as Button;
                Console.WriteLine("");
                Console.WriteLine("|||||||||||||||||| [ T E S T   B U T T O N(" + btn.Content + ")  P R E S S ] ||||||||||||||||||||||||||||||||||");
                Console.WriteLine("");
                if (btn.Equals(this._btnTestSeq_A1))
                {
                    Console.WriteLine("");

                }
                else if (btn.Equals(this._btnTestSeq_B1))
                {
                    Console.WriteLine("===================================================================================");
                    Console.WriteLine(" ");
                    FlashRunningStateInfo run_info = new FlashRunningStateInfo();
                    // A 4-byte buffer for the state read. If no communicator is open or the read
                    // fails, run_info keeps its default values and that default run mode is
                    // printed.
                    byte[] run_state = new byte[4];

                    if (ITouch_Comm != null && ITouch_Comm.TcRead(DeviceInformation.STATE_INFO_ADDRESS, 4, run_state, null) == Touch_Comm_result.SUCCESS)
                    {
                        run_info = DeviceInformation.Parsing_DeviceInfo(run_state);
                    }

                    Console.WriteLine("Current RunMode is : [" + System.Enum.GetName(typeof(FLASH_RUN_MODE), run_info.Run_Mode) + "]");
                    Console.WriteLine(" ");
                    Console.WriteLine("===================================================================================");
                    Console.WriteLine("");
                }
                else if (btn.Equals(this._btnTestSeq_C1))
                {
                    Console.WriteLine("");
                }
                Console.WriteLine("");
                Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");
            }
        }

        private void _chkBox_DebugCheck_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox chkbox = sender as CheckBox;
                // The checkbox is matched by comparing its Content with that of the debug
                // checkbox, not by reference.
                if (chkbox.Content.Equals(this._chkBox_DebugCheck.Content))
                {
                    _ = chkbox.IsChecked.Value;
                }
            }
        }

        /// <summary>
        /// Touches the device only when enable is false and a communicator is open. It writes three
        /// 4-byte words in a fixed order: the first value to the first address, zero to the second
        /// address, then zero to the first address again. Passing true does nothing.
        /// </summary>
        private void WDT_Control(bool enable)
        {
            if (ITouch_Comm != null)
            {
                if (!enable)
                {
                    // Each value is turned into a 4-byte word by DataParser.ParsingUint32ToByte
                    // before it is written.
                    List<byte> wb_data = DataParser.ParsingUint32ToByte(0x1ACCE551, NumberOfBytes.WORD);
                    ITouch_Comm.TcWrite(0x400D5C00, wb_data.ToArray(), 4, null);

                    wb_data = DataParser.ParsingUint32ToByte(0x00, NumberOfBytes.WORD);
                    ITouch_Comm.TcWrite(0x400D5008, wb_data.ToArray(), 4, null);

                    wb_data = DataParser.ParsingUint32ToByte(0x00, NumberOfBytes.WORD);
                    ITouch_Comm.TcWrite(0x400D5C00, wb_data.ToArray(), 4, null);
                }
            }
        }

        /// <summary>
        /// Resets the device CPU. Over USB_HID it writes one fixed word to one address, waits 1 ms
        /// and returns, ignoring the mode flags and remap. Other interfaces do read-modify-write
        /// steps on the reset word: ACTIVE sets, INACTIVE clears, and PULSE does both with a 1 ms
        /// wait between. Without a communicator it returns at once.
        /// </summary>
        private void Main_CPU_Reset_Control(CPU_RESET_MODE ctrl_cmd, RemapStatus remap = RemapStatus.REMAP_FLASH)
        {
            if (ITouch_Comm == null)
                return;

            bool reset_active = false;
            bool reset_inactive = false;
            int pulse_interval = 0;

            // Maps the command to the flags: ACTIVE only sets, INACTIVE only clears, and PULSE
            // sets, waits and clears. Any other value leaves both flags false, so only the log
            // lines and the USB_HID path can act.
            switch (ctrl_cmd)
            {
                case CPU_RESET_MODE.ACTIVE:
                    reset_active = true;
                    break;
                case CPU_RESET_MODE.INACTIVE:
                    reset_inactive = true;
                    break;
                case CPU_RESET_MODE.PULSE:
                    reset_active = true;
                    reset_inactive = true;
                    pulse_interval = 1;
                    break;
            }


            Console.WriteLine("\t\t <CPU_Reset_Control :: at BaseDownload-Worker>");
            Console.WriteLine(string.Format("\t\t    -> Control Command : {0}", System.Enum.GetName(typeof(CPU_RESET_MODE), ctrl_cmd)));
            Console.WriteLine(string.Format("\t\t         Reset [  ACTIVE] : {0}", reset_active.ToString()));
            Console.WriteLine(string.Format("\t\t         Reset [INACTIVE] : {0}", reset_inactive.ToString()));
            Console.WriteLine(string.Format("\t\t         Reset [INTERVAL] : {0}", pulse_interval.ToString()));

            Console.WriteLine(string.Format("\t\t    -> Remap Command : {0}", System.Enum.GetName(typeof(RemapStatus), remap)));

            Console.WriteLine(string.Format("\t\t    -> Current Interface : {0}", System.Enum.GetName(typeof(INTERFACE_MODE), ITouch_Comm.InterfaceInfos.Mode)));

            switch (ITouch_Comm.InterfaceInfos.Mode)
            {
                case INTERFACE_MODE.USB_HID:
                    // This path ignores ctrl_cmd and remap entirely.
                    List<byte> reset_remap_cmd = DataParser.ParsingUint32ToByte(0x05FA0004, NumberOfBytes.WORD);
                    ITouch_Comm.TcWrite(0xE000ED0C, reset_remap_cmd.ToArray(), 4, null);

                    All_EmemRegister.MsDelay(1);

                    return;
            }


            // The assert step reads the reset word first so the other bits are kept. The new value
            // comes from DataParser.RegDataSet_with_ValidCheck with 0x02, and remap is then
            // written to a second register. If the read fails, neither write happens.
            if (reset_active == true)
            {
                byte[] prev_read = new byte[4];
                if (ITouch_Comm.TcRead(0x400DB030, 4, prev_read, null) == Touch_Comm_result.SUCCESS)
                {
                    Debug_Print.Byte_Array(string.Format("USB-HID RESET READ Value"), prev_read, 16);
                    uint reset_word = DataParser.ParsingByteToUint32(prev_read, NumberOfBytes.WORD);
                    Console.WriteLine(string.Format("\t(Read) RESET_ADDR : {0:X8}", 0), reset_word);

                    uint reset_enable = DataParser.RegDataSet_with_ValidCheck(reset_word, 0x02);

                    List<byte> write_data = DataParser.ParsingUint32ToByte(reset_enable, NumberOfBytes.WORD);
                    ITouch_Comm.TcWrite(0x400DB030, write_data.ToArray(), 4, null);

                    Debug_Print.Byte_Array(string.Format("USB-I2C RESET ACTIVE COMMAND"), write_data.ToArray(), 16);
                    Console.WriteLine(string.Format("\t(Write) RESET_ADDR : {0:X8}", 0), reset_enable);

                    // remap is cast to int and packed into a 4-byte word for the remap register.
                    List<byte> remap_write = DataParser.ParsingUnitToByte((int)remap, NumberOfBytes.WORD);

                    ITouch_Comm.TcWrite(0x400DB00C, remap_write.ToArray(), 4, null);

                    Debug_Print.Byte_Array(string.Format("USB-I2C REMAP COMMAND"), remap_write.ToArray(), 16);
                    Console.WriteLine(string.Format("\t(Write) REMAP_ADDR : {0:X8}", 0), remap);
                }
            }

            // The wait only occurs for PULSE, which sets the interval to 1 ms between the set and
            // clear steps.
            if (pulse_interval > 0)
            {
                All_EmemRegister.MsDelay(pulse_interval);
            }

            // The release step reads the word again instead of reusing the written value, then
            // clears bit 1 only. Example: 0x00000003 becomes 0x00000001. A failed read skips the
            // write.
            if (reset_inactive == true)
            {

                byte[] prev_read = new byte[4];
                if (ITouch_Comm.TcRead(0x400DB030, 4, prev_read, null) == Touch_Comm_result.SUCCESS)
                {

                    Debug_Print.Byte_Array(string.Format("USB-HID RESET READ Value"), prev_read, 16);
                    uint reset_word = DataParser.ParsingByteToUint32(prev_read, NumberOfBytes.WORD);
                    Console.WriteLine(string.Format("\t(Read) RESET_ADDR : {0:X8}", 0), reset_word);

                    reset_word &= 0xFFFFFFFD;
                    List<byte> write_data = DataParser.ParsingUint32ToByte(reset_word, NumberOfBytes.WORD);
                    ITouch_Comm.TcWrite(0x400DB030, write_data.ToArray(), 4, null);

                    Debug_Print.Byte_Array(string.Format("USB-I2C RESET RELEASE COMMAND"), write_data.ToArray(), 16);
                    Console.WriteLine(string.Format("\t(Write) RESET_ADDR : {0:X8}", 0), reset_word);
                }
            }
        }

        /// <summary>
        /// Applies a saved size and position to win, but only when reg reports them valid. Each
        /// value is clamped to the virtual screen in a fixed order: the size first, then the
        /// position if more than half the window would pass the right or bottom edge, then the top
        /// and left edges.
        /// </summary>
        private void Load_WindowSize(WindowSizeRegister reg, Window win)
        {
            bool size_default_valid = reg.IsWindowSizeValid();

            Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");
            Console.WriteLine("");
            Console.WriteLine("\t\t >> [ WINDOW SIZE LOAD BUILD ] :: Result >> [" + size_default_valid.ToString() + "]");
            Console.WriteLine("");
            Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");

            if (size_default_valid == true)
            {
                double tmpTop = reg._windowTop;
                double tmpLeft = reg._windowLeft;
                double tmpHeight = reg._windowHeight;
                double tmpWidth = reg._windowWidth;

                // Example: with a virtual screen 1080 high, a saved height of 2000 is cut to 1080
                // before the position checks use it.
                if (tmpHeight > SystemParameters.VirtualScreenHeight)
                {
                    tmpHeight = SystemParameters.VirtualScreenHeight;
                }

                if (tmpWidth > SystemParameters.VirtualScreenWidth)
                {
                    tmpWidth = SystemParameters.VirtualScreenWidth;
                }


                // These checks use the clamped size. Example: width 1920, saved left 1800 and
                // width 600 gives 1800 + 300 > 1920, so left becomes 1320.
                if (tmpTop + tmpHeight / 2 > SystemParameters.VirtualScreenHeight)
                {
                    tmpTop = SystemParameters.VirtualScreenHeight - tmpHeight;
                }

                if (tmpLeft + tmpWidth / 2 > SystemParameters.VirtualScreenWidth)
                {
                    tmpLeft = SystemParameters.VirtualScreenWidth - tmpWidth;
                }

                // The top and left clamps run last, so when the window was moved back past the
                // virtual screen's origin, it is pushed forward to that origin again.
                if (tmpTop < SystemParameters.VirtualScreenTop)
                {
                    tmpTop = SystemParameters.VirtualScreenTop;
                }

                if (tmpLeft < SystemParameters.VirtualScreenLeft)
                {
                    tmpLeft = SystemParameters.VirtualScreenLeft;
                }

                win.Top = tmpTop;
                win.Left = tmpLeft;
                win.Width = tmpWidth;
                win.Height = tmpHeight;
            }
        }

        /// <summary>
        /// Copies the window's current normal bounds into reg without any check; Load_WindowSize
        /// does the clamping when the values are read back.
        /// </summary>
        private void Save_WindowSize(WindowSizeRegister reg, Window win)
        {
            reg._windowTop = win.Top;
            reg._windowLeft = win.Left;
            reg._windowWidth = win.Width;
            reg._windowHeight = win.Height;
        }

        /// <summary>
        /// Builds the fade animation, from full opacity down to COMM_INDICATOR_OPACITY_END, and
        /// four diagonal gradient brushes. The blue one is for writes and the green one for reads;
        /// the two light-gray ones are also kept in fields. Comm_Indicator_Renewal does nothing
        /// until this has run.
        /// </summary>
        private void Comm_Indicator_Animation_Init()
        {
            FadingAnimation_CommEllipse = new DoubleAnimation();
            FadingAnimation_CommEllipse.From = 1;
            FadingAnimation_CommEllipse.To = COMM_INDICATOR_OPACITY_END;
            FadingAnimation_CommEllipse.Duration = new Duration(TimeSpan.FromSeconds(COMM_INDICATOR_FADING_DURATION_SEC));

            // The second stop's offset reuses the faded-opacity constant, so the gradient ends
            // where the fade ends in value.
            wrd_fill_info = new LinearGradientBrush(new GradientStopCollection()
            {
                new GradientStop(Brushes.LightGray.Color, 1),
                new GradientStop(Brushes.WhiteSmoke.Color, COMM_INDICATOR_OPACITY_END)
            });
            wrd_fill_info.StartPoint = new Point(0, 0);
            wrd_fill_info.EndPoint = new Point(1, 1);

            wr_fill_info = new LinearGradientBrush(new GradientStopCollection()
            {
                new GradientStop(Brushes.DarkBlue.Color, 0.7),
                new GradientStop(Brushes.WhiteSmoke.Color, COMM_INDICATOR_OPACITY_END)
            });

            wr_fill_info.StartPoint = new Point(0, 0);
            wr_fill_info.EndPoint = new Point(1, 1);


            rdd_fill_info = new LinearGradientBrush(new GradientStopCollection()
            {
                new GradientStop(Brushes.LightGray.Color, 1),
                new GradientStop(Brushes.WhiteSmoke.Color, COMM_INDICATOR_OPACITY_END)
            });

            rdd_fill_info.StartPoint = new Point(0, 0);
            rdd_fill_info.EndPoint = new Point(1, 1);

            rd_fill_info = new LinearGradientBrush(new GradientStopCollection()
            {
                new GradientStop(Brushes.ForestGreen.Color, 0.7),
                new GradientStop(Brushes.WhiteSmoke.Color, COMM_INDICATOR_OPACITY_END)
            });

            rd_fill_info.StartPoint = new Point(0, 0);
            rd_fill_info.EndPoint = new Point(1, 1);
        }

        /// <summary>
        /// Invoke runs the change on the UI thread and waits for it, so this can be called from a
        /// worker thread. Both indicators get their colours and start at the faded opacity.
        /// </summary>
        private void Comm_Indicator_Connection()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                _ellipse_Write.Fill = wr_fill_info;
                _ellipse_Write.Opacity = COMM_INDICATOR_OPACITY_END;

                _ellipse_Read.Fill = rd_fill_info;
                _ellipse_Read.Opacity = COMM_INDICATOR_OPACITY_END;
            }));
        }

        /// <summary>
        /// Replays the fade from full opacity on one indicator. Request types ordered below WRITE
        /// light the read indicator, WRITE lights the write indicator, and types above WRITE light
        /// neither. Each call restarts the fade, so steady traffic keeps the indicator bright.
        /// </summary>
        private void Comm_Indicator_Renewal(ReqType sel_indicate)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate
            {
                if (FadingAnimation_CommEllipse != null)
                {
                    if (sel_indicate < ReqType.WRITE)
                    {
                        _ellipse_Read.BeginAnimation(OpacityProperty, FadingAnimation_CommEllipse);
                    }
                    else if (sel_indicate == ReqType.WRITE)
                    {
                        _ellipse_Write.BeginAnimation(OpacityProperty, FadingAnimation_CommEllipse);
                    }

                }
            }));
        }

        /// <summary>
        /// The indicator colours are set once the indicator grid has loaded, so the ellipses exist
        /// when they are filled.
        /// </summary>
        private void _grid_Communication_Indicator_Loaded(object sender, RoutedEventArgs e)
        {
            this.Comm_Indicator_Connection();
        }

        private void DownloadWorking_Indicator(bool running)
        {

            // BeginInvoke queues the change without waiting, so a worker reporting download
            // progress is not blocked by the UI thread.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    if (running == true)
                    {
                        this._txtBlk_downloadWorkingIndicate.Background = Brushes.Red;
                    }
                    else
                    {
                        this._txtBlk_downloadWorkingIndicate.Background = Brushes.LightGray;
                    }
                }));
        }


        /// <summary>
        /// Replaces the destination folder with the given files. It defaults to TempCopyFolderPath,
        /// which FolderValidCheck sets. Any existing folder is deleted with all its contents,
        /// recreated after a 10 ms pause, and each file is copied as FileName plus ExtensionName,
        /// overwriting files of the same name.
        /// </summary>
        private void copy_InitLayoutData(List<PropertiesMemberPathInfo> cpyFilePath, string destPath)
        {
            string destFolderPath = TempCopyFolderPath;

            if (destPath != null)
            {
                destFolderPath = destPath;
            }

            DirectoryInfo destInfo = new DirectoryInfo(destFolderPath);
            if (destInfo.Exists == true)
            {
                destInfo.Delete(true);
            }

            Thread.Sleep(10);

            // A fresh DirectoryInfo is made because the old one keeps the state it saw before the
            // delete.
            destInfo = new DirectoryInfo(destFolderPath);
            if (destInfo.Exists != true)
            {
                destInfo.Create();
            }

            foreach (PropertiesMemberPathInfo mInfo in cpyFilePath)
            {
                FileInfo mFile = new FileInfo(mInfo.Path);
                mFile.CopyTo(destFolderPath + "\\" + mInfo.FileName + mInfo.ExtensionName, true);

            }
        }

        /// <summary>
        /// Returns false, without copying, when the folder is missing or getPropertiesFiles finds
        /// no files. Otherwise every found file goes to DestFolderPath, or the temp folder when
        /// that is null, and it returns true. An exception thrown while copying is not caught here.
        /// </summary>
        private bool PropertiesTempCopy(string DirectoryPath, string DestFolderPath = null)
        {
            DirectoryInfo src = new DirectoryInfo(DirectoryPath);
            Dictionary<string, PropertiesMemberPathInfo> tmp = new Dictionary<string, PropertiesMemberPathInfo>();

            List<PropertiesMemberPathInfo> listPath = new List<PropertiesMemberPathInfo>();
            listPath.Clear();

            if (src.Exists != true)
            {
                Console.WriteLine("==========================================================\r\n");
                Console.WriteLine("[PropTempCopy] - Fail :: Directory not exists\r\n");
                Console.WriteLine("==========================================================");
                return false;
            }

            tmp = getPropertiesFiles(DirectoryPath);

            if (tmp.Count <= 0)
            {
                Console.WriteLine("==========================================================\r\n");
                Console.WriteLine("[PropTempCopy] - Fail :: Properties File is NULL\r\n");
                Console.WriteLine("==========================================================");
                return false;
            }

            // Lists the dictionary's values in their enumeration order; the keys are not used.
            for (int i = 0; i < tmp.Count; i++)
            {
                listPath.Add(tmp.Values.ToArray()[i]);

            }

            copy_InitLayoutData(listPath, DestFolderPath);

            Console.WriteLine("==========================================================\r\n");
            Console.WriteLine("[PropTempCopy] - Success \r\n");
            Console.WriteLine("==========================================================");

            return true;

        }

        #region :: TS ENVIRONMENT FOLDER BUILDER ::
        /// <summary>
        /// Sets the five folder path fields from the user account. GUEST and any unlisted account
        /// use the end-customer set, ADMIN and BEGIN_CUSTOMER the admin set, and CUSTOMER the
        /// customer set. It then creates the main, properties and GUI folders and the two common
        /// folders if missing. The temp and older folders are not created here.
        /// </summary>
        private void FolderValidCheck()
        {
            MainStd_FolderPath = "";

            switch (USER_ACCOUNT)
            {
                case UserAccount.GUEST:
                default:
                    {
                        this.MainStd_FolderPath =
                        StudioFolderDef_EndCustomer.PRIMARY_STD_START_FOLDER;

                        this.PropertiesFolderPath =
                        StudioFolderDef_EndCustomer.SUB_PROPERTIES_FOLDER;

                        this.PropFolderPath_GUI =
                        StudioFolderDef_EndCustomer.DEPTH_GUI;

                        this.TempCopyFolderPath =
                        StudioFolderDef_EndCustomer.DEPTH_TMP;

                        this.OlderFileFolderPath =
                        StudioFolderDef_EndCustomer.DEPTH_OLDER;
                        break;
                    }

                case UserAccount.ADMIN:
                case UserAccount.BEGIN_CUSTOMER:
                    {
                        this.MainStd_FolderPath =
                        StudioFolderDef_Admin.PRIMARY_STD_START_FOLDER;

                        this.PropertiesFolderPath =
                        StudioFolderDef_Admin.SUB_PROPERTIES_FOLDER;

                        this.PropFolderPath_GUI =
                        StudioFolderDef_Admin.DEPTH_GUI;

                        this.TempCopyFolderPath =
                        StudioFolderDef_Admin.DEPTH_TMP;

                        this.OlderFileFolderPath =
                        StudioFolderDef_Admin.DEPTH_OLDER;
                        break;
                    }

                case UserAccount.CUSTOMER:
                    {
                        this.MainStd_FolderPath =
                        StudioFolderDef_Customer.PRIMARY_STD_START_FOLDER;

                        this.PropertiesFolderPath =
                        StudioFolderDef_Customer.SUB_PROPERTIES_FOLDER;

                        this.PropFolderPath_GUI =
                        StudioFolderDef_Customer.DEPTH_GUI;

                        this.TempCopyFolderPath =
                        StudioFolderDef_Customer.DEPTH_TMP;

                        this.OlderFileFolderPath =
                        StudioFolderDef_Customer.DEPTH_OLDER;
                        break;
                    }
            }

            // DirectoryInfo.Create also creates missing parent folders, and it is skipped when the
            // folder exists.
            System.IO.DirectoryInfo Dir_TS_Main =
                new System.IO.DirectoryInfo(MainStd_FolderPath);

            if (Dir_TS_Main.Exists != true)
            {
                Dir_TS_Main.Create();
            }

            Dir_TS_Main = new System.IO.DirectoryInfo(PropertiesFolderPath);

            if (Dir_TS_Main.Exists != true)
            {
                Dir_TS_Main.Create();
            }

            Dir_TS_Main = new System.IO.DirectoryInfo(PropFolderPath_GUI);

            if (Dir_TS_Main.Exists != true)
            {
                Dir_TS_Main.Create();
            }

            Dir_TS_Main =
                new System.IO.DirectoryInfo(StudioFolderDef_Common.PROPERTIES_FOLDER);

            if (Dir_TS_Main.Exists != true)
            {
                Dir_TS_Main.Create();
            }

            Dir_TS_Main =
                new System.IO.DirectoryInfo(StudioFolderDef_Common.SUB_TMP_WORKSPACE);

            if (Dir_TS_Main.Exists != true)
            {
                Dir_TS_Main.Create();   //Create Temp Excel Save Space Folder.
            }
            else
            {
                // Only when the workspace already existed is its Excel open-space subfolder
                // deleted, so each start begins with an empty one. A failure, such as a locked
                // file, is shown in a message box and startup goes on.
                try
                {
                    System.IO.DirectoryInfo Dir_subExcelSpace =
                        new System.IO.DirectoryInfo(StudioFolderDef_Common.DEPTH_EXCEL_OPEN_SPACE);

                    if (Dir_subExcelSpace.Exists)
                    {
                        Dir_subExcelSpace.Delete(true);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Workspace Folder initialization failed \r\n" + e.Message, "Folder Init Error",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                }

            }
        }

        /// <summary>
        /// Constructs a ParsingFile_Manager for document types 0 to 3 and discards each one, so
        /// only what the constructor does takes effect.
        /// </summary>
        private void ExcelParsingDefaultDocumentFolderGenerator()
        {
            for (int i = 0; i < 4; i++)
            {
                ParsingFile_Manager pFile_manager =
                    new ParsingFile_Manager((DocFileType)i, false, "");
            }
        }

        #endregion // :: TS ENVIRONMENT FOLDER BUILDER ::

        /// <summary>
        /// Ensures the folders exist, because GetFiles below needs the GUI folder. It sets the
        /// layout and contents file paths under the GUI folder, then copies every layout or
        /// contents file found there into the older-files folder, overwriting copies of the same
        /// name.
        /// </summary>
        private void PropertiesFilePathGenerator()
        {

            this.FolderValidCheck();

            string fileRef_path = "\\";
            fileRef_path += "layout_info";

            string ref_layout_name = "" + "\\";
            ref_layout_name += "layout_mgmt_" + this.Title + LayoutFileExtensionName;

            string ref_content_name = "" + "\\";
            ref_content_name += "layout_mgmt_" + this.Title + ContentsFileExtensionName;

            // The paths are the GUI folder, a backslash, layout_info and the extension; for
            // example, GUI folder G gives G\layout_info followed by LayoutFileExtensionName.
            this.mUiLayoutMap_FilePath = this.PropFolderPath_GUI +
                fileRef_path + LayoutFileExtensionName;

            this.mUiContentsItem_FilePath = this.PropFolderPath_GUI +
                fileRef_path + ContentsFileExtensionName;

            DirectoryInfo di = new DirectoryInfo(PropFolderPath_GUI);
            FileInfo[] curr_files = di.GetFiles();

            List<FileInfo> layout_file_infos = new List<FileInfo>();
            List<FileInfo> content_file_infos = new List<FileInfo>();

            List<FileInfo> older_target_file_infos = new List<FileInfo>();
            foreach (var one in curr_files)
            {
                // FileInfo.Extension includes the leading dot, and the match ignores case, so a
                // file matches only if the extension field is written with its dot.
                if (one.Extension.ToLower().CompareTo(this.LayoutFileExtensionName.ToLower()) == 0)
                {
                    layout_file_infos.Add(one);

                    older_target_file_infos.Add(one);
                }

                if (one.Extension.ToLower().CompareTo(this.ContentsFileExtensionName.ToLower()) == 0)
                {
                    content_file_infos.Add(one);

                    older_target_file_infos.Add(one);
                }
            }

            {
                // The older-files folder is created here because FolderValidCheck does not create
                // it.
                DirectoryInfo older_info = new DirectoryInfo(OlderFileFolderPath);
                if (older_info.Exists != true)
                {
                    older_info.Create();
                }
                foreach (var one in older_target_file_infos)
                {
                    one.CopyTo(OlderFileFolderPath + "\\" + one.Name, true);
                }

                Console.WriteLine("");
            }
        }

#region // ============================= UI_Active ==========================
        /// <summary>
        /// Runs when the splash closes from any cause: it drops the reference so a new splash can
        /// be started, and shows the main window again.
        /// </summary>
        private void splash_Closed(object sender, EventArgs e)
        {
            mSplashWindow = null;
            this.MainWindow_ActiveControl(true);
        }

        private void splashWindow_loadingStrUpdate(string jobDesc)
        {
            if (mSplashWindow != null)
            {
                mSplashWindow.loading_message_update(jobDesc);
            }
        }
        /// <summary>
        /// Closes the splash if one exists. For GUEST and CUSTOMER, which never get a splash, it
        /// closes the main window itself instead.
        /// </summary>
        private void splashWindow_Complete()
        {
            if (mSplashWindow != null)
            {
                mSplashWindow.SplashClose();
            }

            switch (USER_ACCOUNT)
            {
                case UserAccount.GUEST:
                case UserAccount.CUSTOMER:
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Shows the splash only when none is open and the account is neither GUEST nor CUSTOMER.
        /// The splash is centred on the main window when that window has a size, and placed at 0,0
        /// otherwise. The main window is hidden before the splash appears.
        /// </summary>
        private void splashWindow_Start()
        {
            if (mSplashWindow == null)
            {
                Double init_top, init_left;
                switch (USER_ACCOUNT)
                {
                    case UserAccount.GUEST:
                    case UserAccount.CUSTOMER:
                        return;
                }

                init_top = init_left = 0;

                mSplashWindow = new LoadingSplashWindow(Title);
                mSplashWindow.Closed += new EventHandler(splash_Closed);
                mSplashWindow.Topmost = false;
                if (Width > 0 && Height > 0)
                {
                    // Example: a main window at left 100 with width 1000 has its middle at 600, so
                    // a 400-wide splash gets left 400.
                    Double window_horizen_mid = Left + (Width / 2);
                    Double window_vertical_mid = Top + (Height / 2);

                    init_left = window_horizen_mid - (mSplashWindow.Width / 2);
                    init_top = window_vertical_mid - (mSplashWindow.Height / 2);
                }

                mSplashWindow.Left = init_left;
                mSplashWindow.Top = init_top;

                mSplashWindow.currWindowPosInfoSet(init_left, init_top);
                MainWindow_ActiveControl(false);
                mSplashWindow.Show();
            }
        }

        /// <summary>
        /// Hides or shows the main window without closing it. Disabling removes the border, drops
        /// the opacity to 0.01 and blocks input; enabling restores all three. BeginInvoke lets any
        /// thread call it, but the change only happens after the UI thread processes it.
        /// </summary>
        private void MainWindow_ActiveControl(bool enable)
        {

            if (enable == false)
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    this.WindowStyle = WindowStyle.None;
                    this.TitleInformationUpdate();
                    this.Opacity = 0.01;
                    this.IsEnabled = false;
                }));
            }
            else
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
                {
                    this.WindowStyle = WindowStyle.SingleBorderWindow;
                    this.TitleInformationUpdate();
                    this.Opacity = 1.0;
                    this.IsEnabled = true;
                }));
            }
        }
#endregion // ============================= UI_Active ==========================






        /*********************** Footprint Check ****************************/
        #region :: FOOTPRINT CHECK ::
        private WindowPositionValidResult PrimaryPosGet(double srcWidth, double srcHeight)
        {
            WindowPositionValidResult ret = new WindowPositionValidResult();
            ModifiedScreenInfo primaryScreen = ModifiedScreens.PrimaryScreen;

            double window_width_mid = primaryScreen.WorkingArea.Width / 2;
            double window_height_mid = primaryScreen.WorkingArea.Height / 2;

            double half_width = srcWidth / 2;
            double half_height = srcHeight / 2;

            ret.Left = window_width_mid - half_width;

            ret.Top = window_height_mid - half_height;

            if (ret.Left < 0 || ret.Top < 0)
            {
                ret.Left = 0;
                ret.Top = 0;
            }


            ret.IsValid = true;
            return ret;
        }

        /// <summary>
        /// True when the top-left corner lies in the working area of at least one screen; only the
        /// corner is tested, not the rest of the window.
        /// </summary>
        private Boolean WindowPositionValidCheck(double Left, double Top)
        {
            Boolean ret = false;

            foreach (KeyValuePair<int, ModifiedScreenInfo> One in ModifiedScreens.AllScreens)
            {

                WindowPositionValidResult temp = this.getPosValidState(One.Value.WorkingArea, Left, Top);
                if (temp.IsValid == true)
                {
                    ret = temp.IsValid;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Tests a point against one working area with all four edges inclusive, so a point on the
        /// right or bottom edge counts as inside. The zero adjustments leave the edges as they are.
        /// Left and Top of the result are filled only when it is valid.
        /// </summary>
        private WindowPositionValidResult getPosValidState(System.Drawing.Rectangle workArea, double srcLeft, double srcTop)
        {
            WindowPositionValidResult ret = new WindowPositionValidResult();

            Boolean hResult = false;
            Boolean wResult = false;
            double dst_left = workArea.Left;
            double dst_right = workArea.Left + workArea.Width;
            double dst_top = workArea.Top;
            double dst_bottom = workArea.Top + workArea.Height;
            dst_left = dst_left + 0;
            dst_right = dst_right - 0;
            dst_top = dst_top + 0;
            dst_bottom = dst_bottom - 0;

            if (srcLeft >= dst_left && srcLeft <= dst_right)
            {
                hResult = true;
            }

            if (srcTop >= dst_top && srcTop <= dst_bottom )
            {
                wResult = true;
            }

            if (hResult == false || wResult == false)
            {
                ret.IsValid = false;
            }
            else
            {
                ret.IsValid = true;
                ret.Left = srcLeft;
                ret.Top = srcTop;
            }
            return ret;
        }

        /// <summary>
        /// Reads the saved main-window bounds, falling back to 0,0 with the current size when they
        /// are invalid. If the corner is on no screen, the window is recentred on the primary
        /// screen and that result is stored and saved. setWindowSizeVerify then runs, and
        /// Load_WindowSize applies whatever register mContentItemInfo holds after that.
        /// </summary>
        private void mainWindow_PositionVerify(bool withResize = false)
        {
            WindowSizeRegister contentValidRegister = new WindowSizeRegister();
            contentValidRegister = mContentItemInfo.getMainWindowSizeRegister(); //For valid check.
            WindowSizeRegister tmpRet = new WindowSizeRegister();
            // A deep clone is taken so that changes to tmpRet do not reach the stored register
            // until setMainWindowSizeRegister is called.
            if(contentValidRegister.IsWindowSizeValid())
                tmpRet = UtilityMethod.DeepClone<WindowSizeRegister>(contentValidRegister);
            else
            {
                tmpRet._windowLeft = 0;
                tmpRet._windowTop = 0;
                tmpRet._windowWidth = this.Width;
                tmpRet._windowHeight= this.Height;
            }
            if (tmpRet.IsWindowSizeValid())
            { 
                if(WindowPositionValidCheck(tmpRet._windowLeft,tmpRet._windowTop) == false)
                {
                    WindowPositionValidResult getTmpPri = PrimaryPosGet(tmpRet._windowWidth,
                        tmpRet._windowHeight);
                    tmpRet._windowLeft = getTmpPri.Left;
                    tmpRet._windowTop = getTmpPri.Top;
                    // The corrected position is written back and saved at once, so the next start
                    // does not have to correct it again.
                    mContentItemInfo.setMainWindowSizeRegister(tmpRet);
                    Save_UiContentsItem(null);
                }
                setWindowSizeVerify(tmpRet);
                Load_WindowSize(mContentItemInfo.getMainWindowSizeRegister(), this);
            }
        }


        #endregion // :: FOOTPRINT CHECK ::

    }
}
