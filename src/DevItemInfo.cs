/*
 * Holds the per-device state for one raw-input touch or mouse device and turns its raw reports
 * into virtual mouse output, beep notifications, an identify mark and monitor-sync requests.
 * RawInputEventProp is the entry point: it sends digitizer reports to
 * RawInputDataParsing_Digitizer and mouse reports to RawInputDataParsing_Mouse. Both return a
 * TouchState, which then drives BeepActiveOccur and IdentifyVisibleWithTimer. Digitizer parsing
 * carries the last report id, the id bitmask and the point array from one report to the next
 * through MousePointBuilder, so reports must be handled in arrival order. Button pressed flags are
 * shared between the parsing and output methods, so a repeated press does not emit a second down.
 */
using Linearstar.Windows.RawInput;
using Linearstar.Windows.RawInput.Native;
using static Main_App.Management_HID;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Main_App
{
    [Serializable]
    public class DevItemInfo : ICloneable
    {
        public USBDeviceInfo USB_Info { get; private set; }
        public int DevId { get; private set; }
        public string DevPath { get; private set; }
        public string DevPortSerial { get; private set; }
        public string ID_ViewString { get; private set; }
        public string SaveFileName { get; private set; }
        public string DevIconSpelling { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// The selected and unselected brush pairs are copied from DevIconColor at construction,
        /// and IsSelect chooses between them.
        /// </summary>
        public SolidColorBrush SelectBorderBC { get; set; }
        public SolidColorBrush EmptyBorderBC { get; set; }
        public SolidColorBrush SelectBackGC { get; set; }
        public SolidColorBrush SelectForeGC { get; set; }
        public SolidColorBrush EmptyBackGC { get; set; }
        public SolidColorBrush EmptyForeGC { get; set; }
        /// <summary>
        /// Created on an identify request and set back to null when it fires; null means no
        /// countdown is running.
        /// </summary>
        public DispatcherTimer IdentifyTimer { get; set; }

        /// <summary>
        /// These are the current brushes the icon shows. If a null was stored, for example when
        /// IsSelect picked a null pair brush, the getter puts the Unknown fallback back.
        /// </summary>
        private SolidColorBrush currBorderBC = DevIconColor.Unknown_BorderBrush;
        public SolidColorBrush CurrBorderBC 
        {
            get { if (currBorderBC == null) currBorderBC = DevIconColor.Unknown_BorderBrush; return currBorderBC; }
            set { currBorderBC = value; }
        }

        private SolidColorBrush currBackColor = DevIconColor.Unknown_Background;
        public SolidColorBrush CurrBackGC 
        {
            get { if (currBackColor == null) currBackColor = DevIconColor.Unknown_Background; return currBackColor; }
            set { currBackColor = value; }
        }

        private SolidColorBrush currForeColor = DevIconColor.Unknown_Foreground;
        public SolidColorBrush CurrForeGC
        {
            get { if (currForeColor == null) currForeColor = DevIconColor.Unknown_Foreground; return currForeColor; }
            set { currForeColor = value; }
        }
        
        private bool isSelect;
        public bool IsSelect
        {
            get { return isSelect; }
            set
            {
                // Setting selection swaps all three current brushes at once. The pair properties
                // are read at this moment, so later changes to them show only on the next set.
                isSelect = value;
                currBorderBC = (isSelect) ? SelectBorderBC : EmptyBorderBC;
                currBackColor = (isSelect) ? SelectBackGC : EmptyBackGC;
                currForeColor = (isSelect) ? SelectForeGC : EmptyForeGC;
            }
        }
        public Visibility IdentifyMarkVisibility { get; set; }

        public INTERFACE_MODE DevInterface { get; set; }

        public DevOprSetup DevOprSetupItems { get; set; }
        /// <summary>
        /// 255 is the starting value before any digitizer report; TCH_USB_MakeMouseReport reads and
        /// updates it on every parsed touch report.
        /// </summary>
        public byte MouseLastReport_id { get; set; } = 255;// InitialValue

        /// <summary>
        /// Carried from one digitizer report to the next and updated by TCH_USB_MakeMouseReport,
        /// like MouseLastReport_id.
        /// </summary>
        public ushort LastReported_ids_bit { get; set; } = 0;

        public TOUCH_POINT_Type[] LastReported_Points { get; set; }

        public object Clone()
        {
            // The constructor recomputes the path, id string, file name and icon spelling from the
            // same USB info and id, then the mutable fields are copied over its defaults.
            DevItemInfo item = new DevItemInfo(USB_Info, DevId);

            item.ImagePath = ImagePath;
            item.SelectBorderBC = SelectBorderBC; item.EmptyBorderBC = EmptyBorderBC;
            item.SelectBackGC = SelectBackGC; item.SelectForeGC = SelectForeGC; item.EmptyBackGC = EmptyBackGC; item.EmptyForeGC = EmptyForeGC;
            // Copied after the brush pairs, so the setter builds the clone's current brushes from
            // them.
            item.IsSelect = IsSelect;
            item.IdentifyMarkVisibility = IdentifyMarkVisibility;
            // The clone never shares a running identify timer.
            item.IdentifyTimer = null;
            // A deep copy, so editing the clone's setup does not change this item's setup.
            item.DevOprSetupItems = UtilityMethod.DeepClone<DevOprSetup>(this.DevOprSetupItems);

            item.MouseLastReport_id = MouseLastReport_id;
            item.LastReported_ids_bit = LastReported_ids_bit;
            item.LastReported_Points = new TOUCH_POINT_Type[LastReported_Points.Length];
            // Requires LastReported_Points to be non-null; the clone gets its own array in place
            // of the one allocated just before.
            item.LastReported_Points = (TOUCH_POINT_Type[])(LastReported_Points.Clone());
            return item;
        }

        public DevItemInfo(USBDeviceInfo usbInfo, int devIndex)
        {
            USB_Info = usbInfo; this.DevId = devIndex;
            // Path, interface and the derived id, port and file-name strings are set only here.
            DevPath = usbInfo.DevPath();
            DevInterface = usbInfo.GetDevice().usb_interface;
            ID_ViewString = DaemonUtility.getDevIdValToString(this.DevId);
            DevPortSerial = DaemonUtility.getDevPortValue(this.DevPath);
            SaveFileName = DaemonUtility.getDevInfoSaveFileName(ID_ViewString, DevPortSerial);
            DevIconSpelling = DaemonUtility.getDevInfoIconSpelling(usbInfo);
            ImagePath = "";

            SelectBorderBC = DevIconColor.Sel_BorderBrush;
            EmptyBorderBC = DevIconColor.Empty_BorderBrush; 
            SelectBackGC = DevIconColor.Sel_Background;
            SelectForeGC = DevIconColor.Sel_Foreground;
            EmptyBackGC = DevIconColor.Empty_Background;
            EmptyForeGC = DevIconColor.Empty_Foreground;
            // Makes the unselected brushes the starting current colors.
            IsSelect = false;
        
            IdentifyMarkVisibility = Visibility.Collapsed;
            IdentifyTimer = null;

            DevOprSetupItems = new DevOprSetup();

            DevOprSetup DefaultSetup = new DevOprSetup();

            DefaultSetup.MouseGenMonitor_Idx = 0;
            DefaultSetup.DestScreenInfo = DaemonDestScreenInfos.GetScreenInfo(DefaultSetup.MouseGenMonitor_Idx,"DevItemInfo");

            MouseLastReport_id = 255; // InitialValue
            LastReported_ids_bit = 0; // InitialValue
            // One slot for each finger the point builder can report.
            LastReported_Points = new TOUCH_POINT_Type[MousePointBuilder.MAX_REPORT_FINGERS];
        }

        public void DevOprSetupItems_Set(DevOprSetup newItems)
        {
            // Stores a deep copy, so the caller can change its object afterwards without affecting
            // this device.
            DevOprSetupItems = UtilityMethod.DeepClone<DevOprSetup>(newItems);
        }
        /// <summary>
        /// Ignores a null array or an index at or past the end of the array.
        /// </summary>
        public void LastReportPointSet(int idx, int x, int y)
        {
            if (LastReported_Points != null)
            {
                if (LastReported_Points.Length > idx)
                {
                    LastReported_Points[idx].x = x;
                    LastReported_Points[idx].y = y;
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the identify mark until 3 seconds after the latest call, because a repeated call
        /// stops and restarts the same timer. Evt_IdentifyActive is raised only when a new timer is
        /// created, which is the hidden-to-visible change, and again when the timer fires.
        /// </summary>
        public void IdentifyVisibleWithTimer()
        {
            IdentifyMarkVisibility = Visibility.Visible;

            if (IdentifyTimer != null)
            {
                IdentifyTimer.Stop();
            }
            else
            {
                IdentifyTimer = new DispatcherTimer();
                //DeviceItemIdentify << Device Circle Show
                Evt_IdentifyActive?.Invoke(this, null);
            }
            IdentifyTimer.Interval = TimeSpan.FromMilliseconds(3000);
            try
            {
                // Removing before adding keeps a single Tick subscription when an existing timer
                // is reused; without it, every restart would add one more handler.
                IdentifyTimer.Tick -= new EventHandler(TimerHandler_IdentifyTimerTick);
            }
            catch(Exception) { }
            IdentifyTimer.Tick += new EventHandler(TimerHandler_IdentifyTimerTick);
            IdentifyTimer.Tag = DevPath;
            IdentifyTimer.Start();
        }
        /// <summary>
        /// Fires once: it stops the timer and drops it, so the next identify creates a new timer
        /// and raises the show event again. It then hides the mark and notifies listeners.
        /// </summary>
        private void TimerHandler_IdentifyTimerTick(object sender, EventArgs e)
        {
            if (sender is DispatcherTimer)
            {
                (sender as DispatcherTimer).Stop();
                IdentifyTimer = null;
                IdentifyMarkVisibility = Visibility.Collapsed;
                //DeviceItemIdentify >> Device Circle Hide
                Evt_IdentifyActive?.Invoke(this, null);
            }
        }

        public enum MouseButtonType { LEFT = 0, RIGHT }
        //이벤트 선언
        public event EventHandler Evt_BeepActiveFromDevItem;
        public event EventHandler Evt_IdentifyActive;
        public event EventHandler Evt_ExtendedCommandCtrlFromDevItem;

        /// <summary>
        /// Raises Evt_BeepActiveFromDevItem once per touch. The first Press or Moving sets a latch
        /// and fires; later ones are ignored until Release, another unlisted state such as Unknown,
        /// or BeepNotifyActiveState_Refresh clears the latch. ExternalFeatureState leaves the latch
        /// as it is. Example: Press, Moving, Moving, Release, Press fires twice.
        /// </summary>
        public void BeepActiveOccur(TouchState rawState)
        {
            switch(rawState)
            {
                case TouchState.Press:
                case TouchState.Moving:
                    if (BeepNotifyActiveState == false)
                    {
                        Console.WriteLine("\t Beep Active Event Occur - To - BeepControlCenter, At DeviceItem");
                        BeepNotifyActiveState = true;
                        //BeepControlCenter >> Beep Active
                        Evt_BeepActiveFromDevItem?.Invoke(this, null);
                    }
                    break;
                case TouchState.Release:
                    BeepNotifyActiveState = false;
                    break;
                case TouchState.ExternalFeatureState:
                    break;
                default:
                    BeepNotifyActiveState = false;
                    break;
            }
        }
        private bool BeepNotifyActiveState = false;
        public void BeepNotifyActiveState_Refresh()
        {
            BeepNotifyActiveState = false;
        }

        /// <summary>
        /// Only logs the command; no command, HID_HOOK_RENEWAL included, changes any state here.
        /// </summary>
        public void DaemonExtendedControl(DaemonControlCmd cmd)
        {
            Console.WriteLine("-------------------------------------------------------");
            Console.WriteLine("[DaemonExtendedControl] Device Item Source <- Daemon Variable Center : " + Enum.GetName(typeof(DaemonControlCmd),cmd));
            switch (cmd)
            {
                case DaemonControlCmd.NONE:
                    break;
                case DaemonControlCmd.HID_HOOK_RENEWAL:
                    Console.WriteLine("Do not working...");
                    break;
                default:
                    break;
            }
            Console.WriteLine("-------------------------------------------------------");
        }

        public void RawInputEventProp(RawInputData rawInput, DaemonSettingItems daemonProp)
        {
            TouchState state = TouchState.Release;

            if (rawInput is RawInputDigitizerData)
            {
                RawInputDigitizerData digitalRaw = null;
                state = RawInputDataParsing_Digitizer(rawInput);
                // A monitor-info report becomes a DevOprSetup built from byte pairs 3-4 (monitor
                // index), 5-6 (generation type), 9-10 and 11-12 (start X and Y) and 15-16 and
                // 17-18 (width and height). It is sent with this device's path through
                // Evt_ExtendedCommandCtrlFromDevItem, and the method returns before any beep or
                // identify handling.
                if(state == TouchState.ExternalFeatureState)
                {
                    digitalRaw = rawInput as RawInputDigitizerData;
                    DevOprSetup newInfo = new DevOprSetup();
                    newInfo.MouseGenMonitor_Idx = MousePointBuilder.getAttachValue(digitalRaw.Hid.RawData[3], digitalRaw.Hid.RawData[4]);
                    newInfo.DestScreenInfo.MouseGenType = MousePointBuilder.getAttachValue(digitalRaw.Hid.RawData[5], digitalRaw.Hid.RawData[6]);
                    newInfo.DestScreenInfo.StartLocation_X = MousePointBuilder.getAttachValue(digitalRaw.Hid.RawData[9], digitalRaw.Hid.RawData[10]);
                    newInfo.DestScreenInfo.StartLocation_Y = MousePointBuilder.getAttachValue(digitalRaw.Hid.RawData[11], digitalRaw.Hid.RawData[12]);
                    newInfo.DestScreenInfo.ResWidth = MousePointBuilder.getAttachValue(digitalRaw.Hid.RawData[15], digitalRaw.Hid.RawData[16]);
                    newInfo.DestScreenInfo.ResHeight = MousePointBuilder.getAttachValue(digitalRaw.Hid.RawData[17], digitalRaw.Hid.RawData[18]);
                    DaemonExtendedControl_MonitorInfoSyncRequest evn_arg = new DaemonExtendedControl_MonitorInfoSyncRequest(DevPath, newInfo);
                    //Main >> Exceutor_FromDeviceItem
                    Evt_ExtendedCommandCtrlFromDevItem?.Invoke(this, evn_arg);
                    return;
                }
            }
            else if (rawInput is RawInputMouseData)
            {
                state = RawInputDataParsing_Mouse(rawInput);
            }
            else
            {
                // Reports that are neither digitizer nor mouse data are dropped without touching
                // beep or identify state.
                return;
            }

            if (daemonProp.BeepInfo.IsActivate)
                BeepActiveOccur(state);

            //Identify Proc
            if(daemonProp.IdentifyEnable)
            {
                if(state != TouchState.ExternalFeatureState)
                    IdentifyVisibleWithTimer();
            }
        }

        /// <summary>
        /// Keeps one pressed flag per button, so repeated press or release calls emit only the
        /// first down or up. force first sets the flag to the opposite value, so the event is sent
        /// even if the flag already matches. For example, with left already pressed, a forced press
        /// sends another LeftDown.
        /// </summary>
        public void MouseBtnOutput_Control(MouseButtonType btnType, bool isPress, bool force, bool GenModeEnable)
        {
            switch (btnType)
            {
                case MouseButtonType.LEFT:
                    if (isPress)
                    {
                        if (force) TouchToMouseBtnPress_Left = false;
                        if (!TouchToMouseBtnPress_Left)
                        {
                            TouchToMouseBtnPress_Left = true;

                            VirtualMouse.LeftDown(GenModeEnable);
                        }
                    }
                    else
                    {
                        if (force) TouchToMouseBtnPress_Left = true;
                        if (TouchToMouseBtnPress_Left)
                        {
                            TouchToMouseBtnPress_Left = false;
                            VirtualMouse.LeftUp(GenModeEnable);
                        }
                    }
                    break;
                case MouseButtonType.RIGHT:
                    if (isPress)
                    {
                        if (force) TouchToMouseBtnPress_Right = false;
                        if (!TouchToMouseBtnPress_Right)
                        {
                            TouchToMouseBtnPress_Right = true;
                            VirtualMouse.RightDown(GenModeEnable);
                        }
                    }
                    else
                    {
                        if (force) TouchToMouseBtnPress_Right = true;
                        if (TouchToMouseBtnPress_Right)
                        {
                            TouchToMouseBtnPress_Right = false;
                            VirtualMouse.RightUp(GenModeEnable);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// MouseGenerate_Process and RawInputDataParsing_Digitizer also set and clear these
        /// directly.
        /// </summary>
        private bool TouchToMouseBtnPress_Left = false, TouchToMouseBtnPress_Right = false;
        /// <summary>
        /// The last button flags seen in a mouse report; they are used to log and to refresh the
        /// beep latch only when the flags change.
        /// </summary>
        RawMouseButtonFlags PreviousMouseButtons = 0;// InitialValue;

        /// <summary>
        /// Maps the report coordinates onto the configured monitor, or index 0 when no setup is
        /// set, and moves the virtual cursor. It presses left unless left is already held, and
        /// makes the right button follow RightButton, emitting down or up only on a change.
        /// </summary>
        public void MouseGenerate_Process(MOUSE_POINT_Type modified_mouse_info)
        {
            TOUCH_POINT_Type destinationAreaPoint = new TOUCH_POINT_Type();

            int monitorIdx = 0;

            if (DevOprSetupItems != null)
                monitorIdx = DevOprSetupItems.MouseGenMonitor_Idx;

            MousePointBuilder.getCursorInfo(monitorIdx, modified_mouse_info.wXpos, modified_mouse_info.wYpos, ref destinationAreaPoint);

            VirtualMouse.MoveTo(destinationAreaPoint.x, destinationAreaPoint.y, modified_mouse_info.TipSwitchState.GenerateEnable);

            MouseBtnOutput_Control(MouseButtonType.LEFT, true, false, modified_mouse_info.TipSwitchState.GenerateEnable);

            if (modified_mouse_info.TipSwitchState.RightButton)
            {
                if (!TouchToMouseBtnPress_Right)
                {
                    TouchToMouseBtnPress_Right = true;
                    VirtualMouse.RightDown(modified_mouse_info.TipSwitchState.GenerateEnable);
                }
            }
            else
            {
                if (TouchToMouseBtnPress_Right)
                {
                    TouchToMouseBtnPress_Right = false;
                    VirtualMouse.RightUp(modified_mouse_info.TipSwitchState.GenerateEnable);
                }
            }
        }

        /// <summary>
        /// Returns Release for anything that is not a long enough digitizer report or that fails
        /// packet parsing.
        /// </summary>
        public TouchState RawInputDataParsing_Digitizer(RawInputData raw)
        {
            RawInputDigitizerData RawData = null;
            if (raw is RawInputDigitizerData)
            {
                RawData = raw as RawInputDigitizerData;
                if (RawData != null)
                {
                    if (RawData.Hid.RawData.Length >= MousePointBuilder.TOUCH_REPORT_MIN_LENGTH)
                    {
                        // The IsMonitorInfo bit in byte 1 marks a monitor-info report, which is
                        // returned as ExternalFeatureState without touch parsing.
                        if (MousePointBuilder.getBitActive(RawData.Hid.RawData[1], MouseTipInfoBit.IsMonitorInfo))
                            return TouchState.ExternalFeatureState;
                        // 터치 정보 패킷 파싱
                        I2C_HID_MULTI_TOUCH_Type touch_info = MousePointBuilder.MousePacketBuild(RawData);
                        
                        if (touch_info.ParsingSuccess)
                        {
                            // 터치 패킷 정보 파싱
                            // 패킷을 입력으로 하여 mouse 패킷 (마우스동작 최적화)을 만들어냄
                            // 동시에 단일 터치 입력에 대한 마우스 출력 보정

                            // 1-self 저장
                            byte u8mouse_report_id = MouseLastReport_id;
                            // The carried state is worked on as copies and written back after the
                            // call; the points go back one by one through LastReportPointSet.
                            ushort u16mouse_report_ids_bit = LastReported_ids_bit;
                            TOUCH_POINT_Type[] u16LastReported_Points = new TOUCH_POINT_Type[MousePointBuilder.MAX_REPORT_FINGERS];
                            u16LastReported_Points = (TOUCH_POINT_Type[])LastReported_Points.Clone();

                            MOUSE_POINT_Type modified_mouse_info = new MOUSE_POINT_Type();
                            // 2-call
                            MousePointBuilder.TCH_USB_MakeMouseReport(touch_info, touch_info.contactCount, ref modified_mouse_info, ref u8mouse_report_id, ref u16mouse_report_ids_bit, ref u16LastReported_Points);
                            
                            // 버튼 검출에 대한 별도 코드
                            if (modified_mouse_info.TipSwitchState.GenLeftButton)
                            {
                                MouseGenerate_Process(modified_mouse_info);
                            }                          
                            // When neither left flag is set, LeftUp is sent on every such report
                            // whatever the pressed flag says, and the flag is cleared.
                            if (modified_mouse_info.TipSwitchState.LeftButton == false && modified_mouse_info.TipSwitchState.GenLeftButton == false)
                            {
                                VirtualMouse.LeftUp(modified_mouse_info.TipSwitchState.GenerateEnable);
                                TouchToMouseBtnPress_Left = false;
                            }
                            // With RightButton set, a RightUp follows in the same report, after
                            // any RightDown from MouseGenerate_Process, so right is released again
                            // before the next report.
                            if (modified_mouse_info.TipSwitchState.RightButton)
                            {
                                VirtualMouse.RightUp(modified_mouse_info.TipSwitchState.GenerateEnable);
                                TouchToMouseBtnPress_Right = false;
                            }
                            

                            // 3-self 복원
                            for (int i = 0; i < u16LastReported_Points.Length; i++)
                            {
                                LastReportPointSet(i, u16LastReported_Points[i].x, u16LastReported_Points[i].y);
                            }
                            MouseLastReport_id = u8mouse_report_id;
                            LastReported_ids_bit = u16mouse_report_ids_bit;

                            // Returns Release when neither left flag is set and either generation
                            // is enabled or no contacts remain, since (!GE && count==0) || GE
                            // reduces to GE || count==0; otherwise it returns Press. Example: both
                            // left flags false, GenerateEnable false and contactCount 2 gives
                            // Press.
                            return
                                ((!modified_mouse_info.TipSwitchState.LeftButton) && (!modified_mouse_info.TipSwitchState.GenLeftButton)
                                && ((!modified_mouse_info.TipSwitchState.GenerateEnable)
                                    && (touch_info.contactCount == 0) || (modified_mouse_info.TipSwitchState.GenerateEnable))) 
                                ? TouchState.Release : TouchState.Press;
                        }
                    }
                }
            }
            return TouchState.Release;
        }

        /// <summary>
        /// Maps button flags to a state: no flags or a right-button flag gives Unknown, left up
        /// gives Release, and anything else gives Press. Unknown falls into BeepActiveOccur's
        /// default branch and clears the beep latch.
        /// </summary>
        public TouchState RawInputDataParsing_Mouse(RawInputData raw)
        {
            RawInputMouseData RawData = null;
            TouchState newState = TouchState.Unknown;

            if (raw is RawInputMouseData)
            {
                RawData = raw as RawInputMouseData;
                //마우스 정보를 파싱하여 이벤트에 대한 처리를 진행 <- 터치패드 장치에서 입력된것으로 판단
                if (RawData != null)
                {
                    if (PreviousMouseButtons != RawData.Mouse.Buttons)
                    {
                        // Enum.GetName returns null when the flags match no single named value, so
                        // the log then shows an empty name.
                        string strType = Enum.GetName(typeof(RawMouseButtonFlags), RawData.Mouse.Buttons);
                        Console.WriteLine("Button : [" + strType + "]\t " + RawData.ToString());
                    }
                    switch (RawData.Mouse.Buttons)
                    {
                        case RawMouseButtonFlags.None:
                        case RawMouseButtonFlags.RightButtonDown:
                        case RawMouseButtonFlags.RightButtonUp:
                            newState = TouchState.Unknown;
                            break;
                        case RawMouseButtonFlags.LeftButtonUp:
                            newState = TouchState.Release;
                            break;
                        default:
                            // A change to new pressing flags clears the beep latch, so this press
                            // can beep even without a release in between.
                            if (PreviousMouseButtons != RawData.Mouse.Buttons)
                            {
                                BeepNotifyActiveState_Refresh();
                            }
                            newState = TouchState.Press;
                            break;
                    }                        
                    PreviousMouseButtons = RawData.Mouse.Buttons;
                }
            }
            return newState;
        }
    }
}
