/*
 * Runs the main window's tray icon, the connected-device list and device selection, the beep and
 * buzzer settings, and the compact icon for the selected device. The device list and the current
 * selection are stored in DaemonVariableControl. Each list change stores the new list first, then
 * calls DevListBox_SourceUpdate, which rebuilds the ListBox and the label panel on the UI thread
 * and shows or collapses the control panel depending on whether a device is selected. Selecting a
 * device records it in the store and then calls MainHandler_SelectionChange, which replaces the
 * shared communicator ITouch_Comm, hands it to every content control, refreshes the compact icon
 * and rebuilds the daemon panel; deselection undoes each of those steps. Beep handlers write into
 * DaemonSystemProp and pass a clone of it to DaemonSystemSetting_Update, while the SimpleIcon
 * properties raise PropertyChanged so bound elements follow them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// WindowMain.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WindowMain : Window, ICustomWindowChromeTitleBar, INotifyPropertyChanged
    {
        /// <summary>
        /// Builds the tray context menu with Exit, Beep and Open items, sets the tray icon, and
        /// finally records a timestamp entry. beepEnable only seeds the checked state of the Beep
        /// item. Setup runs inside a try block that catches every exception, so the timestamp is
        /// recorded whether or not the menu or icon setup throws.
        /// </summary>
        private void TrayIcon_Initialize(bool beepEnable)
        {
            try
            {
                System.Windows.Forms.ContextMenu cm = new System.Windows.Forms.ContextMenu();
                System.Windows.Forms.MenuItem closeMenu = new System.Windows.Forms.MenuItem();
                System.Windows.Forms.MenuItem Menu_BeepCheck = new System.Windows.Forms.MenuItem();
                System.Windows.Forms.MenuItem openMenu = new System.Windows.Forms.MenuItem();

                cm.MenuItems.Add(closeMenu);
                cm.MenuItems.Add(Menu_BeepCheck);
                cm.MenuItems.Add(openMenu);

                closeMenu.Index = 0;
                closeMenu.Text = TrayMenuName_Exit;
                // Exit runs the program's full closing process; it does more than hide the tray
                // icon.
                closeMenu.Click += delegate (object click, EventArgs eClick)
                {
                    ProgramClosingProcess();
                };

                Menu_BeepCheck.Index = 0;
                Menu_BeepCheck.Text = TrayMenuName_Beep;
                Menu_BeepCheck.Checked = beepEnable;
                Menu_BeepCheck.Click += delegate (object click, EventArgs eClick)
                {
                    // A WinForms MenuItem does not flip its Checked state by itself, so the click
                    // handler flips it. The new value is then copied into the WPF beep checkbox
                    // through the window's Dispatcher, which keeps the tray menu and the window
                    // showing the same state.
                    Menu_BeepCheck.Checked = Menu_BeepCheck.Checked ? false : true;
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        _chkBox_BeepActivate.IsChecked = Menu_BeepCheck.Checked;
                    }));
                };

                openMenu.Index = 0;
                openMenu.Text = TrayMenuName_Open;
                openMenu.Click += delegate (object click, EventArgs eClick)
                {
                    CurrentMainWindowOpen();
                };

                // The tray image is looked up as an application resource. A null result selects
                // the embedded program icon in the else branch.
                System.Windows.Media.Imaging.BitmapImage ResourceImage = ResourceGatherMethod.GetBitMapImage_FromApplicationRes("ImageSource_TrayIcon");
                if (ResourceImage != null)
                {
                    // NotifyIcon needs a System.Drawing.Icon, so the WPF image is reopened as a
                    // GDI+ Bitmap from its resource stream and converted to an icon through an
                    // HICON handle.
                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(System.Windows.Application.GetResourceStream(ResourceImage.UriSource).Stream);
                    IntPtr Hicon = bitmap.GetHicon();
                    ni.Icon = System.Drawing.Icon.FromHandle(Hicon);
                }
                else
                {
                    ni.Icon = Properties.Resources._00_Program_icon;
                }
                ni.Visible = true;
                // Double-clicking the tray icon does the same thing as the Open menu item.
                ni.DoubleClick += delegate (object senders, EventArgs args)
                {
                    CurrentMainWindowOpen();
                };
                ni.ContextMenu = cm;
                // The tray tooltip text is the window title at the time this method runs.
                ni.Text = this.Title;
            }
            catch (Exception e)
            {

            }

            // The timestamp entry for tray initialization is drawn in purple text on light blue.
            CusTimeStampUiElementProp prop = new CusTimeStampUiElementProp();
            prop.Background = System.Windows.Media.Brushes.LightBlue;
            prop.Foreground = System.Windows.Media.Brushes.Purple;
            CusTimeStamp.TimeStampInfoInsert(TimeStampType.TRAY_ICON_INIT_COMPLETE, "TrayIcon Initialize Complete", true, prop);
        }

        /// <summary>
        /// Show brings back a hidden window and the Normal state restores a minimized one. Both run
        /// through Dispatcher.Invoke, so the tray handlers can call this method.
        /// </summary>
        private void CurrentMainWindowOpen()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                Show();
                this.WindowState = System.Windows.WindowState.Normal;
            }));
        }


        /// <summary>
        /// Rebuilds both device views from DaemonVariableControl.GetDevList(). ItemsSource is set
        /// to null first, which makes the ListBox read the list again even when GetDevList returns
        /// the same list object. Each device then gets one label, built from ID_ViewString and
        /// DevIconSpelling; for example, "01" and "T" give "Device 01[T]". The same text is used as
        /// the label's tooltip.
        /// </summary>
        private void DevListBox_SourceUpdate()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                _listBox_DevList.ItemsSource = null;
                _listBox_DevList.ItemsSource = DaemonVariableControl.GetDevList();
                _listBox_DevList.UpdateLayout();

                _stkPanel_ConnectedDev.Children.Clear();

                foreach (DevItemInfo aDevInfo in DaemonVariableControl.GetDevList())
                {
                    System.Windows.Controls.Label labelView = new System.Windows.Controls.Label();

                    string labelContents = "";
                    labelContents += "Device ";
                    labelContents += aDevInfo.ID_ViewString;
                    labelContents += "[" + aDevInfo.DevIconSpelling + "]";
                    labelView.FontSize = 10;
                    labelView.Content = labelContents;
                    labelView.ToolTip = labelContents;

                    _stkPanel_ConnectedDev.Children.Add(labelView);
                }
            }));

            // This step runs after the dispatcher work and sets the control-panel visibility from
            // the stored selection: a null selection collapses the panel.
            DevItemInfo sel = DaemonVariableControl.getSelectedDev();
            SelectedDevInfoViewerUpdate(sel);
        }

        /// <summary>
        /// Stores a new list that holds the same items as the caller's list. A null argument leaves
        /// the stored list unchanged.
        /// </summary>
        private void DevListItemsInitBuild(List<Management_HID.USBDeviceInfo> items)
        {
            if (items != null)
            {
                DaemonVariableControl.SetDevList(new List<Management_HID.USBDeviceInfo>(items));
            }
        }

        /// <summary>
        /// The argument is used only for its null check; the view is rebuilt from whatever list is
        /// already stored. For the view to show these items, DevListItemsInitBuild has to run
        /// first.
        /// </summary>
        private void DevListItemsInitBuild_Layout(List<Management_HID.USBDeviceInfo> items)
        {
            if (items != null)
            {
                DevListBox_SourceUpdate();
            }
        }

        /// <summary>
        /// Does nothing when there is no store or no selection. Otherwise it clears the selection
        /// in the store, closes the communicator through MainHandler_DeviceDeselection, and
        /// refreshes the list, which also collapses the control panel.
        /// </summary>
        private void DevListUpdate_withDeselection()
        {
            if (DaemonVariableControl != null)
            {
                // The selected item is captured before DeviceDeselection clears it, because its
                // USB_Info is still needed by the handler afterwards.
                DevItemInfo Selected = DaemonVariableControl.getSelectedDev();
                if (Selected != null)
                {
                    DaemonVariableControl.DeviceDeselection();
                    MainHandler_DeviceDeselection(Selected.USB_Info);

                    DevListBox_SourceUpdate();
                }
            }
        }

        /// <summary>
        /// Replaces the stored list with items and tries to select again the device with a
        /// remembered DevPath. The target path is SelectItem's path when SelectItem is given;
        /// otherwise it is the current selection's path. The selected index and that path are both
        /// read before SetDevList replaces the list.
        /// </summary>
        private void DevListUpdate_withSelection(List<Management_HID.USBDeviceInfo> items, Management_HID.USBDeviceInfo SelectItem = null)
        {
            string DevPath_IND = null;
            int index = DaemonVariableControl.getSelectedDevIdx();
            if (SelectItem != null)
            {
                DevPath_IND = SelectItem.DevPath();
            }
            else
            {
                if (DaemonVariableControl.getSelectedDev() != null)
                {
                    DevPath_IND = (DaemonVariableControl.getSelectedDev().Clone() as DevItemInfo).DevPath;
                }
            }


            DaemonVariableControl.SetDevList(new List<Management_HID.USBDeviceInfo>(items));
            Management_HID.USBDeviceInfo retSel = null;

            // When the stored index is above zero, the remembered path is searched for in items,
            // whether it came from SelectItem or from the old selection. When the index is zero or
            // below, only an explicit SelectItem is searched for. Example: the old selection is at
            // index 2 with path P and no SelectItem is given; if items still contains P, that
            // entry is selected again, and if it does not, no selection call is made.
            if (index > 0)
            {
                if (items.Count > 0)
                {
                    Management_HID.USBDeviceInfo tempSearch = null;
                    // DevPath_IND stays null when there is neither a SelectItem nor a current
                    // selection, and in that case the search is skipped.
                    if (DevPath_IND != null)
                    {
                        foreach (Management_HID.USBDeviceInfo info in items)
                        {
                            // Paths are compared with string ==, which is ordinal and
                            // case-sensitive, and the first match wins.
                            if (info.DevPath() == DevPath_IND)
                            {
                                tempSearch = info;
                                break;
                            }
                        }
                    }

                    if (tempSearch != null)
                    {
                        // The store is updated before the handler runs. The handler keeps the
                        // existing communicator only when tempSearch is the same object it opened
                        // last; a new object with an equal path makes it reopen the communicator.
                        DaemonVariableControl.DeviceSelection(tempSearch);
                        MainHandler_SelectionChange(tempSearch);
                        retSel = tempSearch;
                    }
                }
            }
            else
            {
                if (SelectItem != null)
                {
                    if (items.Count > 0)
                    {
                        // In this branch the path is taken from SelectItem again, so it is
                        // searched for even when the stored index is zero or below.
                        DevPath_IND = SelectItem.DevPath();

                        Management_HID.USBDeviceInfo tempSearch = null;
                        foreach (Management_HID.USBDeviceInfo info in items)
                        {
                            if (info.DevPath() == DevPath_IND)
                            {
                                tempSearch = info;
                                break;
                            }
                        }

                        if (tempSearch != null)
                        {
                            DaemonVariableControl.DeviceSelection(tempSearch);
                            MainHandler_SelectionChange(tempSearch);
                            retSel = tempSearch;
                        }
                    }
                }
            }
            // The views are refreshed whether or not a device was selected again.
            DevListBox_SourceUpdate();
        }


        /// <summary>
        /// Double-clicking selects the highlighted device. Clicking with nothing highlighted
        /// deselects the current device. The handler acts only when the ListBox is bound to a
        /// List&lt;DevItemInfo&gt;.
        /// </summary>
        private void _listBox_DevList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBox)
            {
                ListBox aListBox = sender as ListBox;

                if (aListBox.ItemsSource is List<DevItemInfo>)
                {
                    DevItemInfo SelItem = aListBox.SelectedItem as DevItemInfo;

                    // While the daemon panel's silent worker is running, the selection is left
                    // unchanged and the request is only logged.
                    bool IgnoreState = false;
                    if (_ucDaemonDevControl != null)
                    {
                        if (_ucDaemonDevControl is UC_DeviceSettingIPanel)
                        {
                            IgnoreState = (_ucDaemonDevControl as UC_DeviceSettingIPanel).getDevSettingSilent_WorkerRunningState();
                        }
                    }

                    if (IgnoreState)
                    {
                        Console.WriteLine("===================================================================================");
                        Console.WriteLine("");
                        Console.WriteLine("[Device Selection Ignore] -> current Daemon silent working busy");
                        Console.WriteLine("");
                        Console.WriteLine("===================================================================================");
                        return;
                    }

                    if (SelItem != null)
                    {
                        bool changedEnable = false;
                        DevItemInfo prev = DaemonVariableControl.getSelectedDev();
                        if (prev == null)
                        {
                            changedEnable = true;
                        }
                        else
                        {
                            // Choosing the device that is already selected, compared by DevPath,
                            // does nothing, so its communicator is not reopened.
                            if (prev.DevPath != SelItem.DevPath)
                            {
                                changedEnable = true;
                            }
                        }

                        if (changedEnable)
                        {
                            // The store selects the device by DevId, and the item's USB_Info is
                            // what gets passed to the handler.
                            DaemonVariableControl.DeviceSelection(SelItem.DevId);
                            MainHandler_SelectionChange(SelItem.USB_Info);
                            DevListBox_SourceUpdate();
                        }
                    }
                    else
                    {
                        DevListUpdate_withDeselection();
                    }
                    Console.WriteLine("");
                }
            }
        }


        /// <summary>
        /// Opens the communicator the device's interface needs (the FT260 bridge or direct HID),
        /// routes its results, hands it to every view and shows the daemon panel of the device.
        /// The device that is already open keeps its communicator.
        /// </summary>
        private void MainHandler_SelectionChange(Management_HID.USBDeviceInfo USB_Info)
        {
            // The comparison is by reference. If a refreshed list hands over a new USB_Info object
            // for the same device, the communicator is closed and opened again.
            if (ITouch_Comm != null && ReferenceEquals(prev_Selected_USBDevice, USB_Info))
                return;

            if (ITouch_Comm != null)
            {
                // The old communicator is unsubscribed before it is closed, so it can no longer
                // send completion results into this window.
                ITouch_Comm.HidCommRequest_CompleteEvt -= EvtHandler_CommRequestComplete;
                ITouch_Comm.Communicator_Close();
            }

            // A USB_HID_TO_I2C device gets the I2C bridge communicator; every other interface mode
            // gets the direct HID communicator.
            if (USB_Info.GetDevice().usb_interface == INTERFACE_MODE.USB_HID_TO_I2C)
            {
                ITouch_Comm = new Communicator_HID_to_I2C(USB_Info);
            }
            else
            {
                ITouch_Comm = new Communicator_HID_BELVEVEX126(USB_Info);
            }
            ITouch_Comm.HidCommRequest_CompleteEvt += EvtHandler_CommRequestComplete;
            prev_Selected_USBDevice = USB_Info;

            // ITouch_Comm has to be assigned before this step. The content controls receive it
            // here, and SimpleIconUpdate reads it when it looks up the model name.
            ContentsTouchDelegatorUpdate();
            SimpleIconUpdate(true, USB_Info.DevPath());

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                _dockPan_SelectDev.Children.Clear();
                // A new daemon panel is built for every selection change, from the stored
                // DevItemInfo that matches the path. Clearing the dock panel first removes the
                // previous panel from the view.
                _ucDaemonDevControl = new UC_DeviceSettingIPanel(DaemonVariableControl.getDevSearch(USB_Info.DevPath()));
                _ucDaemonDevControl.Evt_MainComm_AdditionalRequest += Additional_Daemon_EventHandler_Process;
                _ucDaemonDevControl.Evt_ContentItem_CommunicationRequest += EvtHandler_CommRequestCommunicator;
                _dockPan_SelectDev.Children.Add(_ucDaemonDevControl);
            }));
        }

        /// <summary>
        /// Closes the communicator and takes it from the views; the daemon panel is removed.
        /// </summary>
        private void MainHandler_DeviceDeselection(Management_HID.USBDeviceInfo USB_Info)
        {
            if (ITouch_Comm != null)
            {
                ITouch_Comm.HidCommRequest_CompleteEvt -= EvtHandler_CommRequestComplete;
                ITouch_Comm.Communicator_Close();
                ITouch_Comm = null;
            }
            // The remembered device is cleared, so selecting the same USB_Info object later opens
            // a new communicator.
            prev_Selected_USBDevice = null;

            // The content controls receive a null communicator here.
            ContentsTouchDelegatorUpdate();
            SimpleIconUpdate(false);

            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                _dockPan_SelectDev.Children.Clear();
                _ucDaemonDevControl = null;
            }));
        }

        /// <summary>
        /// The list holds every custom content control followed by the two download controls. The
        /// null-conditional call skips any entry that is null, such as a download control that has
        /// not been created.
        /// </summary>
        private void ContentsTouchDelegatorUpdate()
        {
            List<ICustomContent_Control> contents = new List<ICustomContent_Control>(mCustomControl_Contents.Values) { _ucDownloadControl, _ucSimpleDownloadControl };
            foreach (ICustomContent_Control content in contents)
            {
                content?.SetITouchDelegator(ITouch_Comm);
            }
        }

        private void DevControlPanelItemVisibilityControl(bool enable)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (enable) // Control Item activation
                {
                    _groupBox_SelectedDevControl.Visibility = Visibility.Visible;
                    _grid_SelectionDevControlButton.Visibility = Visibility.Visible;
                }
                else // Control Item inactivation
                {
                    _groupBox_SelectedDevControl.Visibility = Visibility.Collapsed;
                    _grid_SelectionDevControlButton.Visibility = Visibility.Collapsed;
                }
            }));
        }

        /// <summary>
        /// A null selection collapses the selected-device group box and its button grid; any device
        /// shows them.
        /// </summary>
        private void SelectedDevInfoViewerUpdate(DevItemInfo selDevItemInfo)
        {
            if (selDevItemInfo != null)
            {
                DevControlPanelItemVisibilityControl(true);
            }
            else // Nothing Selected
            {
                DevControlPanelItemVisibilityControl(false);
            }
        }

        /// <summary>
        /// The sending checkbox is matched by comparing its Content with the Identify checkbox's
        /// Content. The new IsChecked value is written to DaemonSystemProp, and a clone of it, not
        /// the object itself, is passed to DaemonSystemSetting_Update.
        /// </summary>
        private void _chkBox_Identify_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox ActivityChkBox = sender as CheckBox;
                if (ActivityChkBox.Content.Equals(_chkBox_Identify.Content))
                {
                    Console.WriteLine("");
                    Console.WriteLine("|||||||||||||||||| [ Identify Check Event ] ||||||||||||||||||||||||||||||||||");
                    Console.WriteLine("");
                    if (DaemonSystemProp != null)
                    {
                        DaemonSystemProp.IdentifyEnable = ActivityChkBox.IsChecked.Value;
                        DaemonSystemSetting_Update(DaemonSystemProp.Clone() as DaemonSettingItems);
                    }
                    Console.WriteLine("");
                    Console.WriteLine("||||||||||||||||||||||||||||||||||||||||||||||||||||||");
                }
            }
        }

        /// <summary>
        /// Stores the activation flag and sets which beep controls are enabled. The beep-type group
        /// follows the active flag. The buzzer setup panel and both custom sliders are enabled only
        /// when beeping is active and the type is Buzzer. Example: active with type Sound leaves
        /// the group enabled but the panel and sliders disabled. The settings update runs inside
        /// the same dispatcher call.
        /// </summary>
        private void BeepActivation_Update(bool active)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (DaemonSystemProp != null)
                {
                    DaemonSystemProp.BeepInfo.IsActivate = active;
                }
                if (active)
                {
                    _groupBox_BeepType.IsEnabled = true;
                    _panel_BuzzSetup.IsEnabled = (DaemonSystemProp != null && DaemonSystemProp.BeepInfo.Type == BeepType.Buzzer) ? true : false;
                }
                else
                {
                    _groupBox_BeepType.IsEnabled = false;
                    _panel_BuzzSetup.IsEnabled = false;
                }
                _cusSlider_Buzz_Freq.SliderEnable = _panel_BuzzSetup.IsEnabled;
                _cusSlider_Buzz_Duration.SliderEnable = _panel_BuzzSetup.IsEnabled;
                if (DaemonSystemProp != null)
                {
                    DaemonSystemSetting_Update(DaemonSystemProp.Clone() as DaemonSettingItems);
                }
            }));
        }

        /// <summary>
        /// After the setting changes, the tray menu item is found by its text, the first match is
        /// used, and its check mark is set to match this checkbox.
        /// </summary>
        private void _chkBox_BeepActivate_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox ActivityChkBox = sender as CheckBox;
                if (ActivityChkBox.Content.Equals(_chkBox_BeepActivate.Content))
                {
                    BeepActivation_Update(ActivityChkBox.IsChecked.Value);
                    for (int i = 0; i < ni.ContextMenu.MenuItems.Count; i++)
                    {
                        if (ni.ContextMenu.MenuItems[i].Text.Equals(TrayMenuName_Beep))
                        {
                            ni.ContextMenu.MenuItems[i].Checked = ActivityChkBox.IsChecked.Value;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Slider values are cast to int, which drops the fraction; for example, 1500.7 is stored
        /// as 1500. The slider is identified by its Name.
        /// </summary>
        private void _slider_BuzzProp_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sender is Slider)
            {
                Slider ActivitySlider = sender as Slider;
                if (ActivitySlider.Name.Equals(_slider_BuzzFreq.Name))
                {
                    if (DaemonSystemProp != null)
                    {
                        DaemonSystemProp.BeepInfo.BuzzerFreq = (int)ActivitySlider.Value;
                        DaemonSystemSetting_Update(DaemonSystemProp.Clone() as DaemonSettingItems);
                    }
                }
                else if (ActivitySlider.Name.Equals(_slider_BuzzDuration.Name))
                {
                    if (DaemonSystemProp != null)
                    {
                        DaemonSystemProp.BeepInfo.BuzzerDuration = (int)ActivitySlider.Value;
                        DaemonSystemSetting_Update(DaemonSystemProp.Clone() as DaemonSettingItems);
                    }
                }
            }
        }

        /// <summary>
        /// Custom sliders report their values through CustomSliderValueUpdateResult; any other
        /// EventArgs type is ignored. The value is cast to int before it is stored as frequency or
        /// duration.
        /// </summary>
        private void UC_CustomSlider_SliderValueChanged(object sender, EventArgs e)
        {
            if (sender is UC_CustomSlider)
            {
                UC_CustomSlider ActivitySlider = sender as UC_CustomSlider;
                if (e is CustomSliderValueUpdateResult)
                {
                    CustomSliderValueUpdateResult UpdatedValue = e as CustomSliderValueUpdateResult;

                    Console.WriteLine("----->> Slider value Updated :: " + UpdatedValue.UpdatedValue.ToString());
                    if (ActivitySlider.Name.Equals(_cusSlider_Buzz_Freq.Name))
                    {
                        if (DaemonSystemProp != null)
                        {
                            DaemonSystemProp.BeepInfo.BuzzerFreq = (int)UpdatedValue.UpdatedValue;
                            DaemonSystemSetting_Update(DaemonSystemProp.Clone() as DaemonSettingItems);
                        }
                    }
                    else if (ActivitySlider.Name.Equals(_cusSlider_Buzz_Duration.Name))
                    {
                        if (DaemonSystemProp != null)
                        {
                            DaemonSystemProp.BeepInfo.BuzzerDuration = (int)UpdatedValue.UpdatedValue;
                            DaemonSystemSetting_Update(DaemonSystemProp.Clone() as DaemonSettingItems);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Buzzer and Sound checkboxes act as an exclusive pair: whichever one changed sets the
        /// other to the opposite state.
        /// </summary>
        private void _chkBox_BeepType_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox)
            {
                CheckBox ActivityChkBox = sender as CheckBox;
                if (ActivityChkBox.Content.Equals(_chkBox_BeepTypeBuzzer.Content))
                {
                    _chkBox_BeepTypeSound.IsChecked = ActivityChkBox.IsChecked.Value == true ? false : true;
                }
                else if (ActivityChkBox.Content.Equals(_chkBox_BeepTypeSound.Content))
                {
                    _chkBox_BeepTypeBuzzer.IsChecked = ActivityChkBox.IsChecked.Value == true ? false : true;
                }

                if (DaemonSystemProp != null)
                {
                    // The beep type is read from the Buzzer checkbox after the pair has been
                    // updated, so an unchecked Buzzer box means Sound.
                    DaemonSystemProp.BeepInfo.Type = (_chkBox_BeepTypeBuzzer.IsChecked == true) ? BeepType.Buzzer : BeepType.Sound;
                    DaemonSystemSetting_Update(DaemonSystemProp.Clone() as DaemonSettingItems);
                }

                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    if (DaemonSystemProp != null && DaemonSystemProp.BeepInfo.Type == BeepType.Buzzer)
                    {
                        // Choosing Buzzer creates a new buzzer control and initializes it. If
                        // initialization fails, Sound is checked and the Buzzer checkbox is
                        // disabled, so Buzzer cannot be chosen again from here.
                        BuzzerControl = new IOControl_Buzzer();
                        if (!BuzzerControl.Reinit())
                        {
                            _chkBox_BeepTypeSound.IsChecked = true;
                            _chkBox_BeepTypeBuzzer.IsEnabled = false;
                        }
                    }

                    // The buzzer panel and sliders are enabled only for the Buzzer type, read
                    // after the fallback above may have run.
                    _panel_BuzzSetup.IsEnabled = (DaemonSystemProp != null && DaemonSystemProp.BeepInfo.Type == BeepType.Buzzer) ? true : false;
                    _cusSlider_Buzz_Freq.SliderEnable = _panel_BuzzSetup.IsEnabled;
                    _cusSlider_Buzz_Duration.SliderEnable = _panel_BuzzSetup.IsEnabled;
                }));
            }
        }

        /// <summary>
        /// Forces the Sound beep type and disables the Buzzer choice. The null checks let this run
        /// before the checkboxes exist.
        /// </summary>
        private void BuzzerInvalidStateProc()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (_chkBox_BeepTypeSound != null)
                {
                    _chkBox_BeepTypeSound.IsChecked = true;
                }
                if (_chkBox_BeepTypeBuzzer != null)
                {
                    _chkBox_BeepTypeBuzzer.IsEnabled = false;
                }
            }));
        }

        /// <summary>
        /// Starts control.exe from the system directory to open the Tablet PC settings display
        /// page. Any exception from starting the process shows a "Not support feature" error box.
        /// </summary>
        private void _btn_TouchInputMonitorMapping_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(System.IO.Path.Combine(Environment.SystemDirectory, "control.exe"), "/name Microsoft.TabletPCSettings /page display")
                {
                    WindowStyle = ProcessWindowStyle.Normal
                };
                Process.Start(startInfo);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Not support feature", "Monitor Setting Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Handles requests from the daemon device panel. The request kind is chosen by the runtime
        /// type of the EventArgs, tested in order, and the first type that matches wins.
        /// </summary>
        private void Additional_Daemon_EventHandler_Process(object sender, EventArgs e)
        {
            Console.WriteLine("===================================================================================");
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("(MainWindow <- CustomContents) Request From Daemon Device Control Contents / EventArgs -> [" + e.GetType().FullName + "]");
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("===================================================================================");

            if (e is DaemonDeviceSelectionRequest)
            {
                DevListUpdate_withDeselection();
            }
            else if (e is DaemonDevOprSetupItemUpdateRequest)
            {
                DaemonDevOprSetupItemUpdateRequest DevData = e as DaemonDevOprSetupItemUpdateRequest;

                // The setup items are stored for the device path given in the request, and then
                // the daemon manager is told that a device item changed.
                DaemonVariableControl.DevOprSetupItemsUpdate(DevData.SetupItems, DevData.DevPath);
                SendEventToDaemonManager(SendCommand.DEV_ITEM_UPDATE_REQ);
            }
            else if (e is DaemonDevContentControlRequest aReq)
            {
                bool bestate = aReq.ParamStoreButtonState;
            }
            else if (e is DaemonConnectedDevRefreshRequest dReq)
            {
                bool REFRESH_EN = dReq.RefreshEnable;
                // A refresh request reuses the refresh button's click handler, passing a null
                // sender and null arguments.
                _btn_MainCommunicator_Refresh_Click(null, null);
            }
            else if (e is DaemonDevOprEventButtonOccurRequest aReq1)
            {
                // The content dictionary is copied, so the loops below walk over a snapshot of it.
                Dictionary<UiContentItemV6, ICustomContent_Control> tmpContents = new Dictionary<UiContentItemV6, ICustomContent_Control>(mCustomControl_Contents);
                switch (aReq1.EventType)
                {
                    case DaemonButtonEventType.ContentUpdateStop:
                        foreach (KeyValuePair<UiContentItemV6, ICustomContent_Control> item in tmpContents)
                        {
                            item.Value.ContentItem_WorkStop();
                        }
                        break;

                    // A firmware reset runs only when the request came from a
                    // UC_DeviceSettingIPanel. Every content item stops its work first, and then
                    // the panel starts its reset worker.
                    case DaemonButtonEventType.FW_Reset:
                        if (sender is UC_DeviceSettingIPanel)
                        {
                            foreach (KeyValuePair<UiContentItemV6, ICustomContent_Control> item in tmpContents)
                            {
                                item.Value.ContentItem_WorkStop();
                            }
                            (sender as UC_DeviceSettingIPanel).ParamVariableControlWorkerSet_FwReset();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts storing parameters only when the current daemon panel supports it; otherwise an
        /// information box is shown. With no panel, the click does nothing.
        /// </summary>
        private void _btn_DaemonParamStore_Click(object sender, RoutedEventArgs e)
        {
            if (_ucDaemonDevControl != null)
            {
                if (_ucDaemonDevControl is UC_DeviceSettingIPanel)
                {
                    if ((_ucDaemonDevControl as UC_DeviceSettingIPanel).IsDaemonSupport)
                    {
                        (_ucDaemonDevControl as UC_DeviceSettingIPanel).DaemonParamStore_Start();
                    }
                    else
                    {
                        MessageBox.Show("Do not support.", "Daemon Store Error", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
        }

        private void _btn_DaemonParamDeviceCancel_Click(object sender, RoutedEventArgs e)
        {
            DevListUpdate_withDeselection();
        }

        /// <summary>
        /// Opens the device-list management dialog next to the mouse. The hot-plug thread is
        /// stopped while the dialog is open and is restored afterwards, whatever the dialog result.
        /// </summary>
        private void _btn_DevListManagementOpen_Click(object sender, RoutedEventArgs e)
        {
            DevListMgmtWindow DevForm = new DevListMgmtWindow(hid_communicator.DevConnItems_Get_ALL());
            HotPlugThreadInfos Info = new HotPlugThreadInfos();
            /* Open position information */
            Point wMousePos = Mouse.GetPosition(this);
            // The mouse position relative to the window is offset by the window's position. That
            // point and the dialog's size go to LocationMethod.ContentValidPositionInfo_RightSide,
            // whose result becomes the dialog's position.
            Point tempP = LocationMethod.ContentValidPositionInfo_RightSide(new Point(
                this.Left + wMousePos.X,
                this.Top + wMousePos.Y),
                DevForm.Width, DevForm.Height);

            DevForm.Left = tempP.X;
            DevForm.Top = tempP.Y;
            // The true argument stops the hot-plug thread while its state is saved. The returned
            // backup replaces the empty one created above.
            Info = hid_communicator.Backup_HotPlugInfos_WithThreadStop(true);
            if (DevForm.ShowDialog() == true)
            {
                string curFile = Path.Combine(DevListFileProp.Dictionary, DevListFileProp.FileName);
                string prevFile = Path.Combine(DevListFileProp.Dictionary, DevListFileProp.PreviousFileName);
                int time = 0;
                // When the dialog returns true, the current list file is copied over the
                // previous-list file and then deleted. The loop counts iterations while the file
                // is still reported as present and stops once the count passes 60000; the final
                // count is logged as the wait count.
                if (File.Exists(curFile))
                {
                    FileInfo fileInfo = new FileInfo(curFile);
                    fileInfo.CopyTo(prevFile, true);
                    fileInfo.Delete();
                    while (File.Exists(curFile))
                    {
                        if (time > 60000)
                        {
                            break;
                        }
                        time++;
                    }
                }

                Console.WriteLine("======================== Device List Renewal (File move wait count : " + time.ToString() + ")");
                Console.WriteLine("");
                // A new ini manager is created for the current file path. The communicator's
                // connection list is replaced with the dialog's list, and each connection is then
                // written through DevUpdate, logging the result name, the title and the ID string.
                IniDeviceList = new DevInitFileManagement(DevListFileProp.Dictionary, DevListFileProp.FileName);
                hid_communicator.DevConnItems_Renewal(DevForm.InnerDevList);
                List<DeviceConnectInfo> InputDevs = hid_communicator.DevConnItems_Get();
                foreach (DeviceConnectInfo Dev in InputDevs)
                {
                    DevListAddResult RetResult = IniDeviceList.DevUpdate(Dev);
                    string log = "";
                    log += "Result : [" + Enum.GetName(typeof(DevListAddResult), RetResult) + " ]";
                    log += ">> " + Dev.TITLE_NAME + " : " + DevListControl.Convert_IdToString(Dev);
                    Console.WriteLine(log);
                }
                Console.WriteLine("=====================================================");
                Console.WriteLine("");
            }
            // The daemon manager is told to update its valid device list whether the dialog was
            // accepted or cancelled.
            SendEventToDaemonManager(SendCommand.VALID_DEV_LIST_UPDATE_REQ);
            hid_communicator.Restore_HotPlugInfos(Info);
        }

        /// <summary>
        /// Each SimpleIcon property stores its value and raises PropertyChanged with its own name,
        /// so elements bound to it update.
        /// </summary>
        public Visibility SimpleIconVisibleControl
        {
            get => _simpleIconVisibleControl;
            set
            {
                _simpleIconVisibleControl = value;
                OnPropertyChanged("SimpleIconVisibleControl");
            }
        }
        public string SimpleIcon_Spelling
        {
            get => _simpleIcon_Spelling;
            set
            {
                _simpleIcon_Spelling = value;
                OnPropertyChanged("SimpleIcon_Spelling");
            }
        }
        public string SimpleIcon_IdStr
        {
            get => _simpleIcon_IdStr;
            set
            {
                _simpleIcon_IdStr = value;
                OnPropertyChanged("SimpleIcon_IdStr");
            }
        }
        public string SimpleIcon_SummaryProductInfo
        {
            get => _simpleIcon_SummaryProductInfo;
            set
            {
                _simpleIcon_SummaryProductInfo = value;
                OnPropertyChanged("SimpleIcon_SummaryProductInfo");
            }
        }
        public System.Windows.Media.SolidColorBrush SimpleIcon_Foreground
        {
            get => _simpleIcon_Foreground;
            set
            {
                _simpleIcon_Foreground = value;
                OnPropertyChanged("SimpleIcon_Foreground");
            }
        }
        public System.Windows.Media.SolidColorBrush SimpleIcon_Background
        {
            get => _simpleIcon_Background;
            set
            {
                _simpleIcon_Background = value;
                OnPropertyChanged("SimpleIcon_Background");
            }
        }

        /// <summary>
        /// Hiding the icon resets the three texts to "-" and uses the Unknown colors. Only the
        /// visibility change goes through the dispatcher.
        /// </summary>
        private void SimpleIconVisible(bool enable)
        {
            if (!enable)
            {
                SimpleIcon_Spelling = "-";
                SimpleIcon_IdStr = "-";
                SimpleIcon_SummaryProductInfo = "-";
                SimpleIcon_Foreground = DevIconColor.Unknown_Foreground;
                SimpleIcon_Background = DevIconColor.Unknown_Background;
            }
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                SimpleIconVisibleControl = enable ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Returns false only when the icon should be shown but no stored device matches devPath;
        /// in that case the icon is hidden. In every other case, including a hide request, it
        /// returns true.
        /// </summary>
        private bool SimpleIconUpdate(bool visible, string devPath = null)
        {
            if (visible)
            {
                DevItemInfo SearchedItem = DaemonVariableControl.getDevSearch(devPath);
                if (SearchedItem == null)
                {
                    SimpleIconVisible(false);
                    SimpleIcon_ModelNameUpdate(false);
                    return false;
                }

                SimpleIconVisible(true);
                SimpleIcon_Spelling = SearchedItem.DevIconSpelling;
                SimpleIcon_IdStr = SearchedItem.ID_ViewString;
                // A USB_HID_TO_I2C device is shown as "HostBoard"; every other device shows its
                // product string.
                if (SearchedItem.USB_Info.GetDevice().usb_interface == INTERFACE_MODE.USB_HID_TO_I2C)
                {
                    SimpleIcon_SummaryProductInfo = "HostBoard";
                }
                else
                {
                    SimpleIcon_SummaryProductInfo = SearchedItem.USB_Info.GetDevice().product;
                }
                SimpleIcon_Foreground = DevIconColor.Sel_Foreground;
                SimpleIcon_Background = DevIconColor.Sel_Background;

                // The model name is shown only for the DEVELOPER and BEGIN_CUSTOMER accounts.
                if ((USER_ACCOUNT == UserAccount.DEVELOPER) || (USER_ACCOUNT == UserAccount.BEGIN_CUSTOMER))
                {
                    SimpleIcon_ModelNameUpdate(true);
                }
                else
                {
                    SimpleIcon_ModelNameUpdate(false);
                }
            }
            else
            {
                SimpleIconVisible(false);
                SimpleIcon_ModelNameUpdate(false);
            }

            return true;
        }

        public string SimpleIcon_DevModelName
        {
            get => _simpleIcon_DevModelName;
            set
            {
                _simpleIcon_DevModelName = value;
                OnPropertyChanged("SimpleIcon_DevModelName");
            }
        }
        public Visibility SimpleIconDevModelNameVisibleControl
        {
            get => _simpleIconDevModelNameVisibleControl;
            set
            {
                _simpleIconDevModelNameVisibleControl = value;
                OnPropertyChanged("SimpleIconDevModelNameVisibleControl");
            }
        }

        public System.Windows.Media.SolidColorBrush SimpleIconDevModelName_Foreground
        {
            get => _simpleIconDevModelName_Foreground;
            set
            {
                _simpleIconDevModelName_Foreground = value;
                OnPropertyChanged("SimpleIconDevModelName_Foreground");
            }
        }
        public System.Windows.Media.SolidColorBrush SimpleIconDevModelName_Background
        {
            get => _simpleIconDevModelName_Background;
            set
            {
                _simpleIconDevModelName_Background = value;
                OnPropertyChanged("SimpleIconDevModelName_Background");
            }
        }

        /// <summary>
        /// The model-name colors are copied from the current icon colors, so the icon colors have
        /// to be set before this call, as SimpleIconUpdate does.
        /// </summary>
        private void SimpleIcon_ModelNameUpdate(bool visible)
        {
            SimpleIconDevModelName_Foreground = SimpleIcon_Foreground;
            SimpleIconDevModelName_Background = SimpleIcon_Background;

            if (!visible)
            {
                SimpleIconDevModelNameVisibleControl = Visibility.Collapsed;
                SimpleIcon_DevModelName = "-";
            }
            else
            {
                // The device type comes from the current communicator. An UNKNOWN_DEV type keeps
                // the name hidden as "-"; any other type is shown as its enum name in upper case.
                ConnectedDevInterfaceProp connProp = ConnDevPropMethod.GetDevProp(ITouch_Comm);
                SimpleIcon_DevModelName = "-";
                SimpleIconDevModelNameVisibleControl = Visibility.Collapsed;
                if (connProp.DeviceType != TargetDevType.UNKNOWN_DEV)
                {
                    SimpleIconDevModelNameVisibleControl = Visibility.Visible;
                    SimpleIcon_DevModelName = Enum.GetName(typeof(TargetDevType), connProp.DeviceType).ToUpper();
                    // BELVEVEX_024 alone overrides the colors with black text on yellow.
                    if (connProp.DeviceType == TargetDevType.BELVEVEX_024)
                    {
                        SimpleIconDevModelName_Foreground = System.Windows.Media.Brushes.Black;
                        SimpleIconDevModelName_Background = System.Windows.Media.Brushes.Yellow;
                    }
                }
            }
        }

        public string OS_VersionInfoString
        {
            get => _oS_VersionInfoString;
            set
            {
                _oS_VersionInfoString = value;
                OnPropertyChanged("OS_VersionInfoString");
            }
        }

        /// <summary>
        /// Builds the text "&lt;OS type&gt;, [&lt;DisplayVersion&gt;] / &lt;build&gt;", using "[-]"
        /// when there is no Windows 10 version property. Example: type "Windows 10", DisplayVersion
        /// "22H2" and build 19045 give "Windows 10, [22H2] / 19045".
        /// </summary>
        private void WindowsVersionInfo_Setup()
        {
            this.CustomWindowVersionInfo = new WindowsVersionHelper();

            string info = "";
            info += Global_WindowsVersionInfos.OS_TypeString;
            info += ", ";
            if (Global_WindowsVersionInfos.Windows10_VersionProp == null)
            {
                info += "[-] / ";
            }
            else
            {
                info += "[" + Global_WindowsVersionInfos.Windows10_VersionProp.DisplayVersion + "] / ";
            }
            info += Global_WindowsVersionInfos.WinVer_Build.ToString();

            OS_VersionInfoString = info;
        }
    }
}
