using System;


namespace Main_App
{
    public static class DaemonUtility
    {
#region MonitorSync 수행시 Source Display 탐색 정보 비교 모드 사용 
        public static readonly bool MONITOR_SYNC_RUN_SOURCE_LOOKUP = true;
        /// <summary>
        /// These fields hold the last printed state, so repeated identical sync states are not
        /// printed again.
        /// </summary>
        public static string PreviousHeaderString = "";
        public static string PreviousDevPathString = "";
        public static string PreviousDescString = "";



        /// <summary>
        /// Monitor Source Output 정보 재점검 트리거 함수 
        /// </summary>
        public static void MonitorPrevInfo_Refresh()
        {
            PreviousHeaderString = "";
            PreviousDevPathString = "";
            PreviousDescString = "";
        }



        /// <summary>
        /// 상태 출력
        /// </summary>
        /// <param name="header"></param>
        /// <param name="devPath"></param>
        public static void MonitorSyncRunIndicate(string header, string devPath, DevOprSetup settings, bool forceOutput)
        {
            // With the flag set to true this return is never taken, but it acts as a single switch
            // to silence sync output.
            if (MONITOR_SYNC_RUN_SOURCE_LOOKUP == false)
                return;

            // This throws when the path has fewer than three '#' parts or the third part is
            // shorter than 11 characters.
            string serial = getDevSerialValue(devPath);
            string currentDescString = DaemonDestScreenInfos.GetDestScreenItem_Desc(settings.MouseGenMonitor_Idx, settings.DestScreenInfo);
            if (forceOutput == true)
            {
                Console.WriteLine("[Sync::" + header + "] > " + serial + " < " + currentDescString);
            }
            else
            {
                // Without forcing, the banner prints only when the screen description changes, not
                // when the header or path changes.
                if(PreviousDescString.Equals(currentDescString) == false)
                {
                    Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                    Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                    Console.WriteLine(" ");
                    Console.WriteLine("[Sync::" + header + "] > " + serial + " < " + currentDescString);
                    Console.WriteLine(" ");
                    Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                    Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");

                }
                
            }
            // The previous values are updated even on forced output, so the next unforced call
            // compares against it.
            PreviousHeaderString = header;
            PreviousDevPathString = devPath;
            PreviousDescString = currentDescString;
        }

#endregion







#region 일반적인 장치 상태 정보를 처리하기 위한 메소드 (Device Info  Device Path 구문 처리 포함함)
        /// <summary>
        /// Device Path 값으로부터 식별 가능한 부분에 대한 SubString 값 획득
        /// </summary>
        /// <returns></returns>
        public static string getDevPathIdentify(string devPath)
        {
            /// windows Device Driver 에서 ConnectedDevPath 의 3번째 데이터가 생산 일련번호에 해당하는 구간임.
            /// ex) { \\?\HID#VID_04F3&PID_0C33&Col02#6&262dd18&0&0001#{4d1e55b2-f16f-11cf-88cb-001111000030} }
            /// [                         VID_04F3&PID_0C33&Col02#6&262dd18&0&0001                             ]
            ///       버전 Type                 정보1  &  정보2  &  정보3  &       정보4
            string[] nRennoviaHid = devPath.Split('#');
            string nRennoviaString = "";
            try
            {
                nRennoviaString = nRennoviaHid[2];
                // The first 12 characters of the third '#' part are kept. Short or malformed paths
                // give an empty string instead of throwing.
                nRennoviaString = nRennoviaString.Substring(0, 12);
            }
            catch (System.Exception)
            {
                nRennoviaString = "";
            }
            return nRennoviaString;
        }




        /// <summary>
        /// Path 으로부터 추출 가능한 일련 번호 정보를 추출하여 두 개의 값에 대한 일치 여부를 검사 가능하도록 조정
        /// </summary>
        /// <param name="connDevPath"></param>
        /// <param name="eventPath"></param>
        /// <returns></returns>
        public static bool getDevEqual(string connDevPath, string eventPath)
        {
            /// 연결된 장치에 대한 Device Path 부분 획득
            string nRennoviaString = getDevPathIdentify(connDevPath);
            string nEvtString = getDevPathIdentify(eventPath);

            /// 대소문자 구분 없이 비교

            return nRennoviaString.ToLower().Equals(nEvtString.ToLower());
        }
        



        /// <summary>
        /// Device ComboBox value 에 대한 Text Update 처리
        ///   기존 값을 표시명 단순화 (Score 기준 설정에 대한 표시 방식에 대한 단순화)
        /// </summary>
        /// <param name="index"></param>
        public static string getDevIdValToString(int index)
        {
            // The index is zero-padded to three digits, for example 7 becomes "007". Values of
            // 1000 or more keep all their digits.
            return string.Format("{0:D3}", index);
        }

        /// <summary>
        /// DevPath 에서 추정중인 USB 상 장치 Port 값 추출 // DevPath Value 탐색 
        /// </summary>
        /// <param name="devPath"></param>
        /// <returns></returns>
        public static string getDevPortValue(string devPath)
        {
            string[] nRennoviaHid = devPath.Split('#');
            // This throws IndexOutOfRangeException when the path has fewer than three '#'
            // separated parts.
            string nRennoviaString = nRennoviaHid[2];
            return nRennoviaString;
        }





        /// <summary>
        /// DevPath 에서 Serial 번호를 추출  (길이:11) // DevPath Serial Value 탐색
        /// </summary>
        /// <param name="devPath"></param>
        /// <returns></returns>
        public static string getDevSerialValue(string devPath)
        {
            /// windows Device Driver 에서 ConnectedDevPath 의 3번째 데이터가 생산 일련번호에 해당하는 구간임.
            /// ex) { \\?\HID#VID_04F3&PID_0C33&Col02#6&262dd18&0&0001#{4d1e55b2-f16f-11cf-88cb-001111000030} }
            string[] nRennoviaHid = devPath.Split('#');
            string nRennoviaString = nRennoviaHid[2];
            // Only 11 characters are kept here, one fewer than getDevPathIdentify, so the two
            // identifiers are not interchangeable.
            nRennoviaString = nRennoviaString.Substring(0, 11);
            return nRennoviaString;
        }


        /// <summary>
        /// File Name 에서 Serial 추출 하도록 조금 더 가변적인 Index 동작 구문 처리
        /// </summary>
        /// <param name="manFile"></param>
        /// <returns></returns>
        public static string getCvtFileNameToSerial(string manFile, int dest_length)
        {
            string retStr = "";
            // The text after the last '_' is taken, so an id prefix that itself contains '_' does
            // not affect the result.
            string[] manSplitStr = manFile.Split('_');
            int SplitCount = manSplitStr.Length;
            if (SplitCount > 0)
            {
                int evalIndex = SplitCount - 1;
                if (string.IsNullOrWhiteSpace(manSplitStr[evalIndex]) == false)
                {
                    string manSerialStr = manSplitStr[evalIndex];
                    // A final part shorter than dest_length gives an empty string instead of a
                    // partial serial.
                    if (manSerialStr.Length >= dest_length)
                    {
                        retStr = manSerialStr.Substring(0, dest_length);
                    }
                }
            }
            return retStr;
        }




        /// <summary>
        /// Serial Value & Devpath 정보로부터 _ 문자로 Joint 된 파일명을 입력된 Device 정보의 Port 와 Serial 정보를 혼합하여
        /// 파일명 문자열을 획득
        /// </summary>
        /// <param name="id"></param>
        /// <param name="devPort"></param>
        /// <returns></returns>
        public static string getDevInfoSaveFileName(string id, string devPort)
        {
            // getCvtFileNameToSerial reads back the part after the last '_', which is devPort.
            return id + "_" + devPort;
        }


        /// <summary>
        /// Setting Page 전용 Icon 글자 표시
        /// </summary>
        /// <param name="dev"></param>
        /// <returns></returns>
        public static string getDevInfoIconSpelling(Management_HID.USBDeviceInfo dev)
        {
            string defaultMan = "?";

            // Interface modes not listed here show "?".
            switch (dev.GetDevice().usb_interface)
            {
                case INTERFACE_MODE.USB_HID_TO_I2C: defaultMan = "I"; break;
                case INTERFACE_MODE.USB_HID: defaultMan = "H"; break;
                case INTERFACE_MODE.USB_SPI: defaultMan = "S"; break;
                case INTERFACE_MODE.USB_UART: defaultMan = "U"; break;
            }
            return defaultMan;
        }







        /// <summary>
        /// USB 장치에 대한 ID 정보 문자열 Format 을 Numeric Type 값으로 변환
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int getDevIdStrToValue(string index)
        {
            int retValue = 0;
            try
            {
                // Non-numeric or empty input gives 0. Values beyond the int range wrap when cast
                // from long.
                retValue = (int)Convert.ToInt64(index, 10);
            }
            catch (Exception)
            {
                retValue = 0;
            }
            return retValue;
        }
        #endregion





    }
}
