using System;

namespace Main_App
{
    /// <summary>
    /// 각 HIDI2C 장비에 대한 Settings Information 인자
    /// </summary>
    [Serializable()]
    public class DeviceSettingItems : ICloneable
    {
        public TouchDirection DirectionInfo { get; set; }
        public TouchSettings TouchInfo { get; set; }
        public CalibrationSettings CalibrationInfo { get; set; }


        /// <summary>
        /// Daemon 구동 유무
        /// </summary>
        public bool DaemonParamEnable { get; set; }



        /// <summary>
        /// Mouse Operation 을 진행하는 모니터에 대한 설정 값 (각 Device 당 하나의 장비만 가지는 Setting 항목)
        /// </summary>
        public DevOprSetup SelectedDestScreen { get; set; }



        /// <summary>
        /// 생성자
        /// </summary>
        public DeviceSettingItems()
        {
            DaemonParamEnable = false;

            /// Touch Direction
            DirectionInfo = new TouchDirection();

            /// Touch Settings
            TouchInfo = new TouchSettings();

            /// Calibration Set
            CalibrationInfo = new CalibrationSettings();

            /// Destination Screens
            SelectedDestScreen = new DevOprSetup();
        }


        /// <summary>
        /// Sub-settings are deep-cloned so edits to the copy never reach the stored device
        /// settings.
        /// </summary>
        public object Clone()
        {
            // Add any new property here as well, or Clone will reset it to its default value.
            return new DeviceSettingItems
            {
                /// Daemon 구동 유무
                DaemonParamEnable = this.DaemonParamEnable,

                /// Touch Direction
                DirectionInfo = UtilityMethod.DeepClone<TouchDirection>(this.DirectionInfo),

                /// Touch Settings
                TouchInfo = UtilityMethod.DeepClone<TouchSettings>(this.TouchInfo),

                /// Calibration Set
                CalibrationInfo = UtilityMethod.DeepClone<CalibrationSettings>(this.CalibrationInfo),

                /// Destination Screens
                SelectedDestScreen = UtilityMethod.DeepClone<DevOprSetup>(this.SelectedDestScreen),
            };
        }


    }

}
