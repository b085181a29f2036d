using System;
using Linearstar.Windows.RawInput;
using Linearstar.Windows.RawInput.Native;

namespace Main_App
{

    //   typedef struct _tagI2CFINGERTYPE {
    //     BYTE		TipSwitch;  // 누름 유무
    //     BYTE		ContactID;  // Finger 인식 순서 
    //     WORD		X;
    //     WORD		Y; 
    //} I2C_FINGER_TYPE, *PI2C_FINGER_TYPE;
    public class I2C_HID_FINGER_Type : ICloneable
    {
        public byte tipSwitch;
        public byte contactId;
        /// <summary>
        /// The coordinates are stored as int but come from two little-endian bytes, so they range
        /// from 0 to 65535.
        /// </summary>
        public int x;
        public int y;

        public I2C_HID_FINGER_Type()
        {
            tipSwitch = 0;
            contactId = 0;
            x = 0;
            y = 0;
        }


        /// <summary>
        /// A field-wise copy is complete because all four fields are value types.
        /// </summary>
        public object Clone()
        {
            return new I2C_HID_FINGER_Type
            {
                tipSwitch = this.tipSwitch,
                contactId = this.contactId,
                x = this.x,
                y = this.y
            };

        }
    }




    /// <summary>
    /// One multi-touch report as MousePacketBuild parses it: the report id, the 6-byte finger
    /// records, then a 4-byte tail whose last three bytes are the contact count and the scan time.
    /// </summary>
    public struct I2C_HID_MULTI_TOUCH_Type
    {
        public byte reportId;
        public I2C_HID_FINGER_Type[] fingers;
        public byte contactCount;
        public int scanTime;
        public bool ParsingSuccess;
    }



    //    MOUSE_REPORT_TYPE
    //      - HID_bit#0 : LeftButton_TipSwitch_State
    //      - HID_bit#1 : _reserved_
    //      - HID_bit#2 : GenLeft_TipSwitch_State
    //      - HID_bit#3 : _reserved_
    //      - HID_bit#4 : RightClick_TipSwitch_State
    //      - HID_bit#5 : _reserved_
    //      - HID_bit#6 : Generation_Mode_Enable
    //      - HID_bit#7 : _reserved_
    public class TipSwitchInfo : ICloneable
    {
        /// <summary>
        ///  [ Mouse Button Input Info ]
        /// </summary>
        public bool LeftButton { get; set; }
        public bool GenLeftButton { get; set; }
        public bool GenerateEnable { get; set; }
        public bool RightButton { get; set; }


        /// <summary>
        /// [ TipSwitch 발생 Raw Data ]
        /// </summary>
        public byte TipSwSource { get; private set; }

        public TipSwitchInfo(byte tipSwitchSource)
        {
            TipSwSource = tipSwitchSource;

            // The bit positions come from MouseTipInfoBit and follow the bit layout in the comment
            // above.
            LeftButton = MousePointBuilder.getBitActive(tipSwitchSource, MouseTipInfoBit.TipState);
            GenLeftButton = MousePointBuilder.getBitActive(tipSwitchSource, MouseTipInfoBit.GenTipState);
            GenerateEnable = MousePointBuilder.getBitActive(tipSwitchSource, MouseTipInfoBit.GenModeEnable);
            RightButton = MousePointBuilder.getBitActive(tipSwitchSource, MouseTipInfoBit.RightClick);
        }

        public string getDebugString()
        {
            return ":: G-E : [" + GenerateEnable.ToString() + "]"
                + " / L : [" + LeftButton.ToString() + "]"
                + " / G-L : [" + GenLeftButton.ToString() + "]"
                + " / R : [" + RightButton.ToString() + "]"
                + " ::";

        }


        public object Clone()
        {
            // The raw byte is kept and the four flags are copied as they are now, so flags
            // changed after construction carry over to the clone.
            return new TipSwitchInfo(this.TipSwSource)
            {
                LeftButton = this.LeftButton,
                GenLeftButton = this.GenLeftButton,
                GenerateEnable = this.GenerateEnable,
                RightButton = this.RightButton
            };
        }

    }








    /// <summary>
    /// [ Mouse Report 를 Virtual Device 에서 처리하기 위한 표준 Format 정의]
    /// 
    ///     typedef struct _tagMOUSE_POINT_TYPE
    ///     {
    ///         BYTE reportId;    			// MOUSE Report ID
    ///         BYTE TipSwitch;    			// Tip_Switch_State : Button State | Two Finger Genrate Enable = 1 | ________
    ///                                         ///     - HID_bit#0 : Left_Click_Tip
    ///                                         ///     - HID_bit#1 : _reserved_
    ///                                         ///     - HID_bit#2 : Left_Click_Gen_Tip
    ///                                         ///     - HID_bit#3 : _reserved_
    ///                                         ///     - HID_bit#4 : Right_Click
    ///                                         ///     - HID_bit#5 : _reserved_
    ///                                         ///     - HID_bit#6 : Generation_Mode_Enable
    ///                                         ///     - HID_bit#7 : _reserved_
    ///         WORD wXpos; 				// x Point
    ///         WORD wYpos;				// y Point
    ///     } MOUSE_POINT_TYPE;
    /// 
    /// </summary>
    public class MOUSE_POINT_Type : ICloneable
    {
        public byte reportId;
        public TipSwitchInfo TipSwitchState;
        public int wXpos;
        public int wYpos;

        /// <summary>
        /// This is true if any button bit is set. GenerateEnable alone does not count as a press.
        /// </summary>
        public bool ButtonPressState
        {
            get
            {
                bool left = TipSwitchState.LeftButton;
                bool leftGen = TipSwitchState.GenLeftButton;
                bool right = TipSwitchState.RightButton;

                if (left || leftGen || right)
                    return true;

                return false;
            }
        }


        public MOUSE_POINT_Type()
        {
            reportId = 0;
            TipSwitchState = new TipSwitchInfo(0);
            wXpos = 0;
            wYpos = 0;
        }

        /// <summary>
        /// 디버그 테스트용 문자열 상세 값 출력
        /// </summary>
        /// <returns></returns>
        public string DebugPrint()
        {
            string resultStr = "";
            resultStr += "<<MOUSE-REPORT-MAKE>> ";
            resultStr += "Report ID : [" + string.Format("0x{0:X2}", reportId) + "] / ";
            resultStr += "Tip-Infos : ";
            resultStr += TipSwitchState.getDebugString() + " / ";
            resultStr += "wX,Ypos : [" + string.Format("{0:D}", wXpos) + ", " + string.Format("{0:D}", wYpos) + "]";


            Console.WriteLine(resultStr);
            return resultStr;
        }


        public object Clone()
        {
            // TipSwitchState is cloned with its current flags, so flags that were cleared by hand,
            // such as LeftButton after a lost contact, stay cleared.
            return new MOUSE_POINT_Type
            {
                reportId = this.reportId,
                TipSwitchState = (TipSwitchInfo)this.TipSwitchState.Clone(),
                wXpos = this.wXpos,
                wYpos = this.wYpos
            };
        }
    }









    /// <summary>
    /// Touch Report File 에 대한 Data Build 를 진행하는 Library 
    /// </summary>
    public static class MousePointBuilder
    {

        /// <summary>
        /// MOUSE_REPORT_TYPE
        ///  - HID_bit#0 : LeftButton_TipSwitch_State
        ///  - HID_bit#1 : _reserved_
        ///  - HID_bit#2 : GenLeft_TipSwitch_State
        ///  - HID_bit#3 : _reserved_
        ///  - HID_bit#4 : RightClick_TipSwitch_State
        ///  - HID_bit#5 : _reserved_
        ///  - HID_bit#6 : Generation_Mode_Enable
        ///  - HID_bit#7 : _reserved_
        /// </summary>
        public static readonly int MAX_REPORT_FINGERS = 20;
        /// <summary>
        /// Each finger record is 6 bytes: tip, contact id, X low and high bytes, Y low and high
        /// bytes.
        /// </summary>
        public static readonly int FINGER_INFO_SIZE = 6;
        public static readonly int FINGER_INFO_START_IDX = 1;
        public static readonly int EXTENDED_INFO_SIZE = 4;
        /// <summary>
        /// The minimum length of 10 bytes is one finger record plus the 4-byte tail. The report-id
        /// byte is not counted.
        /// </summary>
        public static readonly int TOUCH_REPORT_MIN_LENGTH = FINGER_INFO_SIZE + EXTENDED_INFO_SIZE;

        /// <summary>
        /// 이전 Touch Id 가 없음을 나타내는 값
        /// </summary>
        private const byte INVALID_TOUCH_INDEX = 255;

        /// <summary>
        /// Raw Data 에서 TipSwitch 정보의 위치
        /// </summary>
        private const int TIP_INFO_BIT_IDX = 1;



        /// <summary>
        /// 단위 신호에서의 감지 최대 치수 정보를 획득 
        /// </summary>
        /// <returns></returns>
        public static int getSensingResolution()
        {
            return (int)(short.MaxValue) + 1;
        }


        /// <summary>
        /// 단위 구동에서의 감지 최대 치수 정보를 획득
        /// </summary>
        /// <returns></returns>
        public static int getDrivingResolution()
        {
            return (int)(short.MaxValue) + 1;
        }



        /// <summary>
        /// HID Byte Data 를 Uint Type 으로 속성 변환 기능 // 리틀 엔디안 방식을 적용함 
        /// </summary>
        /// <param name="low_lsb">하위 Byte 정보</param>
        /// <param name="high_msb">상위 Byte 정보</param>
        /// <returns></returns>
        public static int getAttachValue(byte low_lsb, byte high_msb)
        {
            // Bit shifting 연산시 비트 접근 위치에 대한 Byte Order 변경에 따라
            // 방식 선택이 다르게 적용됨.
            // hid 정보가 Little Endian 값이므로 이를 표준 Big Endian 방식 (위치별 곱셈 방식) 으로 재조정
            return ((high_msb << 8) & 0xFF00) | (low_lsb);  
        }




        /// <summary>
        /// bit 값에 대한 On Check 
        /// </summary>
        /// <param name="bit"></param>
        /// <returns></returns>
        public static bool getBitActive(byte src, MouseTipInfoBit bit)
        {
            // For example, src 0x05 with bit 2 gives 0x05 & 0x04, which is nonzero, so the result
            // is true.
            return (src & (1 << (int)bit)) != 0;
        }








        /// <summary>
        ///  Touch Sensor Resolution 을 Panel 화면 해상도에 Scaling 하여
        ///  출력 대상 모니터에 대한 좌표값을 산출함
        /// </summary>
        /// <param name="monitorIdx">출력 대상 모니터 Index </param>
        /// <param name="x">의도된 x 좌표</param>
        /// <param name="y">의도된 y 좌표</param>
        /// <param name="cursorInfo">조정된 Mouse 포인터 정보</param>
        /// <returns></returns>
        public static bool getCursorInfo(int monitorIdx, int x, int y, ref TOUCH_POINT_Type cursorInfo)
        {


            /// Sensing resolution 값을 산출한다.
            int SensResolution = MousePointBuilder.getSensingResolution();
            int DrvResolution = MousePointBuilder.getDrivingResolution();


            /// 기본 주 모니터에 대한 연결
            ModifiedScreenInfo curScreen = ModifiedScreens.PrimaryScreen;

            /// Monitor Info 의 갱신
            MonitorInfos curMonitorInfos = new MonitorInfos();
            // An index at or beyond the monitor count keeps the primary screen. A negative index
            // also keeps the primary, because the lookup loop never matches it.
            if (curMonitorInfos.Monitor_Count > monitorIdx)
            {
                curScreen = curMonitorInfos.getSelectedMonitorInfo(monitorIdx);
            }

            /// 대상 모니터에 대한 Screen Info 값을 재 획득
            int ResolutionWidth = curScreen.Bounds.Width;
            int ResolutionHeight = curScreen.Bounds.Height;

            /// 센싱 값을 모니터 Size 에 대한 Scaling 처리
            double Ratio_W_Change = (double)ResolutionWidth / (double)SensResolution;
            // For example, a 1080-pixel-high monitor gives 1080 / 32768 ≈ 0.033, so y = 32767 maps
            // to 1079.
            double Ratio_H_Change = (double)ResolutionHeight / (double)DrvResolution;


            ///////////////////////////////////////////////////////////////
            // 마우스 출력 위치값에 대한 크기 조정 처리
            cursorInfo.x = (int)(x * Ratio_W_Change);
            cursorInfo.y = (int)(y * Ratio_H_Change);

            // 대상 Monitor Index Offset 정보가 있다면 대체 (x, y) 값을 갱신함

            cursorInfo.x = curScreen.Bounds.X + cursorInfo.x;
            // The monitor's desktop origin is added after scaling, so the result is a
            // virtual-desktop coordinate. It can be negative for monitors left of or above the
            // primary.
            cursorInfo.y = curScreen.Bounds.Y + cursorInfo.y;

            return true;
        }

       




        /// <summary>
        /// Raw Input 출력 정보로부터 유효 대상 신뢰성 데이터 추출 
        /// </summary>
        /// <param name="rawInputData"></param>
        /// <returns></returns>
        public static I2C_HID_MULTI_TOUCH_Type MousePacketBuild(RawInputDigitizerData rawInputData)
        {
            I2C_HID_MULTI_TOUCH_Type ReportedTouchInfo = default(I2C_HID_MULTI_TOUCH_Type);
            ReportedTouchInfo.ParsingSuccess = false;


            /// 단일 Touch Report 에 대한 구성 [ 정상 터치 (1) + 손가락 (N * 6) + 확장 (4) ] bytes
            if (rawInputData != null)
            {
                if (rawInputData.Hid.RawData.Length >= MousePointBuilder.TOUCH_REPORT_MIN_LENGTH)
                {

                    /// 해당 Bit Filtering as Shifting 연산은 반드시 수행해 주어야 함 (Bit Order by Byte 구조 변화로 인한 Endian Method 변화 발생)

                    /// Data 탐색
                    int dataLen = rawInputData.Hid.RawData.Length;

                    /// 출력값들을 분석 [실제 Sensing 값 영역]
                    ReportedTouchInfo.reportId = rawInputData.Hid.RawData[0];
                    // All 20 slots exist, but only the parsed ones are non-null. Callers must
                    // null-check before use.
                    ReportedTouchInfo.fingers = new I2C_HID_FINGER_Type[MAX_REPORT_FINGERS];
                    int FingerIdx = 0;
                    // The loop stops before the 4-byte tail. For example, a 67-byte report yields
                    // 10 fingers (bytes 1..60), and bytes 63..66 are the tail.
                    for (int i = FINGER_INFO_START_IDX;
                         i + FINGER_INFO_SIZE <= dataLen - EXTENDED_INFO_SIZE && FingerIdx < MAX_REPORT_FINGERS;
                         i += FINGER_INFO_SIZE)
                    {
                        /// Touch Finger 단위 영역
                        ReportedTouchInfo.fingers[FingerIdx] = new I2C_HID_FINGER_Type();
                        ReportedTouchInfo.fingers[FingerIdx].tipSwitch = rawInputData.Hid.RawData[i];
                        ReportedTouchInfo.fingers[FingerIdx].contactId = rawInputData.Hid.RawData[i + 1];
                        ReportedTouchInfo.fingers[FingerIdx].x = MousePointBuilder.getAttachValue(rawInputData.Hid.RawData[i + 2], rawInputData.Hid.RawData[i + 3]);
                        ReportedTouchInfo.fingers[FingerIdx].y = MousePointBuilder.getAttachValue(rawInputData.Hid.RawData[i + 4], rawInputData.Hid.RawData[i + 5]);
                        FingerIdx++;
                    }

                    /// Report 처리 구조체 이후 Data 부분
                    ReportedTouchInfo.contactCount = rawInputData.Hid.RawData[dataLen - 3];
                    // scanTime is little-endian, built from the last two bytes.
                    ReportedTouchInfo.scanTime = MousePointBuilder.getAttachValue(rawInputData.Hid.RawData[dataLen - 2], rawInputData.Hid.RawData[dataLen - 1]);

                    ReportedTouchInfo.ParsingSuccess = true;
                }
            }


            return (ReportedTouchInfo);
        }



        /// <summary>
        /// TCH_USB_FindMouseLastReportId 
        /// 
        /// POINTS_TYPE pTouchPoints : (< 이 안에 Fingers Data : LP_I2C_FINGER_TYPE fingers[ MAX_REPORT_FINGERS ] > 포함함)
        /// -> 입력된 Touch 들에 대한 Touch 위치 정보를 Adjustment 과정을 거친 구조체 Type
        /// 
        /// Last Touch Related
        /// -> 이전 Touch 에 대한 정보
        /// </summary>
        /// <param name="pTouchPoints"></param>
        /// <param name="last_report_id"></param>
        /// <param name="ReportFinger"></param>
        /// <returns></returns>
        public static bool TCH_USB_FindMouseLastReportId(I2C_HID_MULTI_TOUCH_Type pTouchPoints, byte last_report_id, ref I2C_HID_FINGER_Type ReportFinger)
        {
            if (pTouchPoints.fingers != null)
            {
                /// 현재 Touch Event 에 대한 Data Length 탐색하여
                for (int i = 0; i < pTouchPoints.contactCount && i < pTouchPoints.fingers.Length; i++)
                {
                    if (pTouchPoints.fingers[i] != null)
                    {
                        /// 신규로 발생한 Touch Data 가 기존 Touch 한 손가락과 Id 가 공유된다면
                        /// 이에 대한 출력 정보를 획득 할 수 있다.
                        if (last_report_id == pTouchPoints.fingers[i].contactId)
                        {
                            // A clone is handed out, so the caller can change it without altering
                            // the parsed report.
                            ReportFinger = (I2C_HID_FINGER_Type)((ICloneable)pTouchPoints.fingers[i]).Clone();
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// TCH_USB_AddLastTouchReport 
        /// 
        /// ref USHORT last_reported_ids: Last Identify 정보
        /// I2C_FINGER_TYPE finger : 한 손가락에 대한 파라미터 정보들 
        ///                          ( TipSwitch 상태, Contact ID (finger), x, y )
        /// ref TOUCH_POINT_TYPE tc_points : 각 손가락에 대하여 접촉된 x, y 정보
        /// </summary>
        /// <param name="last_reported_ids"></param>
        /// <param name="finger"></param>
        /// <param name="tc_points"></param>
        public static void TCH_USB_AddLastTouchReport(I2C_HID_FINGER_Type finger, ref ushort last_ids_bit, ref TOUCH_POINT_Type[] tc_points)
        {
            /// 인식된 손가락에 대한 x, y 좌표 정보를 Index 배치된 Array 에 value 점 치환
            /// contactId == finger 번호 (Linear 인식 순서)
            if (finger.contactId < MAX_REPORT_FINGERS && finger.contactId < tc_points.Length)
            {
                // This guard keeps the shift inside 16 bits. The check against 20 above already
                // ensures it.
                if (finger.contactId < sizeof(ushort) * 8)
                {
                    last_ids_bit |= (ushort)(1 << finger.contactId);
                }

                // Touch Point 의 Mapping 정보 갱신
                tc_points[finger.contactId].x = finger.x;
                tc_points[finger.contactId].y = finger.y;
            }
        }



        /// <summary>
        /// [ Touch Point 좌표 정보에 대하여 산출하여 Mouse Point 정보로 치환 기능 수행 ]
        /// 
        /// (1) 첫번째 출력된 Parsing 된 Raw Input Data 정보
        /// pTouchPoints
        ///              : RAW_INPUT 결과로부터 획득된 좌표값 / 손가락 정보에 대한 탐색 결과 구조체
        ///                          : 정상수신된 유효한 터치 숫자 ( Touches ), 손가락에 대한 좌표 정보 Array Init 구조체 Ptr
        ///                          
        /// (2) 접견 손가락 하나에 대한 추출 Index 번호
        /// touchCount:  20개까지 발생된 각 Touch 별로 정보를 인식하여
        ///              우선적으로 하나의 손가락에 대한 출력 정보로 구현하기 위한 Index 값
        ///              
        /// (3) 마우스 Report 에 넣을 데이터 Pointer
        /// ref USB_HID_Points
        ///              :  출력될 Mouse 정보에 대한 참조값
        ///                          : ReportId / TipSwitch / wXPos / wYPos
        ///                          
        /// (4) 터치 현재 Index 설정 번호
        /// ref last_report_id
        ///              : 최초 참조 ID Index 번호
        /// 
        /// (5)터치 비트
        /// ref last_reported_ids
        ///              :  [ 현재 터치 정보에 인식된 손가락 번호 bits에 대한  bit ON / BIT COMPLEMENT 로  Touching / Release 상태 정보로 표시됨 ]
        ///              :  정보에 대한 이동 관련 정보
        ///              
        /// (6) 터치 좌표 정보 
        /// ref TOUCH_POINT_TYPE tc_points          
        ///              :  x, y 정보값과 연관관계를 필요로 함
        ///              :  [ 20개의 Touch 배열이 Index 로 Linear 배열 순서대로 Touch 검사를 수행하고,
        ///                   (x, y) 형태로 좌표 정보에 대한 수정 값을 출력합니다. ]    
        /// 
        /// 
        /// </summary>
        public static bool TCH_USB_MakeMouseReport(I2C_HID_MULTI_TOUCH_Type pTouchPoints, 
            byte touchCount, ref MOUSE_POINT_Type USB_HID_Points, ref byte last_report_id, 
            ref UInt16 last_reported_ids, ref TOUCH_POINT_Type[] tc_points)
        {
            /// Mouse Report Point 에 대한 Init
            USB_HID_Points = new MOUSE_POINT_Type();


            /// 의도된 Index 손가락에 대하여 Touch 되었다면
            if (pTouchPoints.contactCount > 0)
            {
                /// 대상 손가락에 대한 정보 획득
                I2C_HID_FINGER_Type TargetTouch = new I2C_HID_FINGER_Type();
                // Finger 0 is the default pointer finger when no earlier contact is being tracked.
                if (pTouchPoints.fingers != null && pTouchPoints.fingers[0] != null)
                {
                    TargetTouch = (I2C_HID_FINGER_Type)((ICloneable)pTouchPoints.fingers[0]).Clone();
                }


                /// 터치가 정상 적으로 발생됨을 표시 + 마지막 위치 정보를 출력값으로 대체
                I2C_HID_FINGER_Type ReportedLastTouch = new I2C_HID_FINGER_Type();
                if (last_report_id != INVALID_TOUCH_INDEX)
                {
                    // If the tracked contact is still present in the report, the pointer keeps
                    // following it rather than jumping to finger 0.
                    if (last_report_id != TargetTouch.contactId)
                    {
                        /// 이전 기록된 Touch 와 다른 Contact ID 가 발견된 경우
                        /// 이전 기록과의 연계성 여부를 검사한다.
                        if (TCH_USB_FindMouseLastReportId(pTouchPoints, last_report_id, ref ReportedLastTouch))
                        {
                            /// 연계 지점이 발견된 경우 그 앞의 Touch 값을 속성 정보로 치환한다.
                            TargetTouch = (I2C_HID_FINGER_Type)((ICloneable)ReportedLastTouch).Clone();

                            USB_HID_Points.TipSwitchState = new TipSwitchInfo(TargetTouch.tipSwitch);
                        }
                        else
                        {
                            /// 연결점이 발견되지 못한 경우, 
                            /// (고속 반복으로 Touch 장비에서 Loop Read 시, TipSwitch 한 종류로 묶이게 되면 발생하지 않음.)
                            /// Mouse 정보에 대하여 자동으로 Mouse 버튼을 누르는 행동을 취소한다.
                            USB_HID_Points.TipSwitchState = new TipSwitchInfo(TargetTouch.tipSwitch);
                            // The tracked contact has lifted, so the left button bits are dropped
                            // to avoid a click on whichever finger took over.
                            USB_HID_Points.TipSwitchState.LeftButton = false;
                            USB_HID_Points.TipSwitchState.GenLeftButton = false;
                        }
                    }
                    else
                    {
                        /// 같은 Contact ID 가 발견된 경우, 고속 Read Loop 에서 발생할 수 있는 경우로 
                        /// 마우스 버튼 정보가 취소됨을 예방한다.
                        USB_HID_Points.TipSwitchState = new TipSwitchInfo(TargetTouch.tipSwitch);
                    }
                }
                else
                {
                    // //last_report_id == INVALID_TOUCH_INDEX:
                    //    해당 문자는 이전에 Touch 된 Id 발생이 없는 초기 시작 단계에서 
                    //    Touch 값 1 개가 처리됨을 의미한다.
                    USB_HID_Points.TipSwitchState = new TipSwitchInfo(TargetTouch.tipSwitch);
                }


                /// Report 될 Point 에 대하여 해당 Finger 에 대한 (x, y) 좌표값 치환
                USB_HID_Points.wXpos = TargetTouch.x;
                USB_HID_Points.wYpos = TargetTouch.y;


                /// 최근 기록된 Touch 정보들로부터 Check 하여 이동 대상 손가락 번호 Index 값 Update 처리
                /// 1. Not Report Id 갱신 
                last_report_id = TargetTouch.contactId;

                /// 2. Report 발생 터치 x, y 좌표 정보 
                last_reported_ids = 0;
                // The bitmask is cleared first, so only the currently tracked finger's bit and
                // point remain recorded.
                TCH_USB_AddLastTouchReport(TargetTouch, ref last_reported_ids, ref tc_points);


            }
            else
            {
                /// 발생된 Touch 정보가 Raw Data Parsing 되지 않은 경우
                if (pTouchPoints.ParsingSuccess == false)
                {
                    // An unparsed report gives no buttons and keeps position 0,0 unless the saved
                    // point below applies.
                    USB_HID_Points.TipSwitchState = new TipSwitchInfo(0);
                }
                else
                {
                    /// Loop Read 에서 Delay Period 동안 발생될 수 있는 Touch 비발생 구간에 대한 Raw Data 일 때에도
                    /// Mouse Report 처리되어 Pointer 일어남을 의미
                    I2C_HID_FINGER_Type TargetTouch = new I2C_HID_FINGER_Type();
                    if (pTouchPoints.fingers != null && pTouchPoints.fingers[0] != null)
                    {
                        TargetTouch = (I2C_HID_FINGER_Type)((ICloneable)pTouchPoints.fingers[0]).Clone();
                    }

                    USB_HID_Points.TipSwitchState = new TipSwitchInfo(TargetTouch.tipSwitch);
                }


                // With no contacts, the left buttons are always released. The right button and
                // generate-mode bits still follow finger 0's tip byte.
                USB_HID_Points.TipSwitchState.LeftButton = false;
                USB_HID_Points.TipSwitchState.GenLeftButton = false;

                ///
                /// 좌표 정보는 반경의 손가락 정보만 갱신됨
                /// 
                if ((last_reported_ids & ((int)1 << last_report_id)) != 0)
                {
                    /// 최근 Touch 손가락의 x, y 정보로 취하여 현재 Mouse Report 처리시 x, y 좌표둘  갱신함
                    USB_HID_Points.wXpos = tc_points[last_report_id].x;
                    USB_HID_Points.wYpos = tc_points[last_report_id].y;
                }

                /// Report Id 와 IDS 는 기존 값 무시하도록 Clear 처리
                last_report_id = INVALID_TOUCH_INDEX;
                last_reported_ids = 0;
            }



            return true;
        }








        /// <summary>
        /// Touch 발생여부를 확인 하기 위한 입력 Hid Device Raw Data 에 대하여 
        /// TipSwitch 상태를 Check 하여 Touch 발생 유무를 판별함.
        /// </summary>
        /// <param name="rawInput"></param>
        /// <returns></returns>
        public static TouchState getTouchState(RawInputData rawInput)
        {
            RawInputDigitizerData digData = null;
            RawInputMouseData mouseData = null;
            if(rawInput is RawInputDigitizerData)
            {
                // 디지타이저 타입에 대한 입력 개체
                digData = rawInput as RawInputDigitizerData;
                // Every digitizer report is written to the console, which adds cost on each input
                // event.
                Console.WriteLine(digData.ToString());
                if (digData != null)
                {
                    /// Touch Report 에 대한 Info Validation
                    if(digData.Hid.RawData.Length >= TOUCH_REPORT_MIN_LENGTH)
                    {
                        // Only the first finger's tip byte, at offset 1, decides press or release.
                        bool left = getBitActive(digData.Hid.RawData[TIP_INFO_BIT_IDX],  MouseTipInfoBit.TipState);
                        bool leftGen = getBitActive(digData.Hid.RawData[TIP_INFO_BIT_IDX], MouseTipInfoBit.GenTipState);
                        if (left == false && leftGen == false)
                            return TouchState.Release;
                        else
                            return TouchState.Press;
                    }
                }
            }
            else if(rawInput is RawInputMouseData)
            {
                mouseData = rawInput as RawInputMouseData;
                if (mouseData != null)
                {
                    string buttonName = Enum.GetName(typeof(RawMouseButtonFlags), mouseData.Mouse.Buttons);
                    Console.WriteLine("Button : [" + buttonName + "]\t " + mouseData.ToString());
                    // Then we can get the mouse data with `.Mouse` member.
                    switch (mouseData.Mouse.Buttons)
                    {
                        case RawMouseButtonFlags.None:
                        case RawMouseButtonFlags.RightButtonDown:
                        case RawMouseButtonFlags.RightButtonUp:
                            // A move without a button or a right-button report is no touch, as in
                            // DevItemInfo.RawInputDataParsing_Mouse.
                            return TouchState.Unknown;
                        case RawMouseButtonFlags.LeftButtonUp:
                            // Only an explicit left-button-up counts as release. Any other flag
                            // reads as a press.
                            return TouchState.Release;
                        default:
                            return TouchState.Press;
                    }
                }

            }
            // Unknown is returned for other device types and for digitizer reports shorter than 10
            // bytes.
            return TouchState.Unknown;
        }







    }
}
