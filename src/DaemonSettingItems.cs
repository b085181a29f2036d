using System;


namespace Main_App
{
    /// <summary>
    /// Beep 출력 방식: the beep driver's buzzer, or a Windows sound.
    /// </summary>
    public enum BeepType
    {
        Buzzer,
        Sound,
    }

    /// <summary>
    /// Beep 출력 설정항목
    /// </summary>
    [Serializable()]
    public class BeepSetupProp
    {
        /// <summary>
        /// Beep 출력 사용 유무
        /// </summary>
        public bool IsActivate { get; set; }



        /// <summary>
        /// Beep 출력 방식
        /// </summary>
        public BeepType Type { get; set; }
        


        /// <summary>
        /// Buzzer 출력 주파수
        /// </summary>
        public int BuzzerFreq { get; set; }


        /// <summary>
        /// Buzzer 출력 시간
        /// </summary>
        public int BuzzerDuration { get; set; }
        

        /// <summary>
        /// By default the buzzer is on at 500 Hz for a duration value of 100.
        /// </summary>
        public BeepSetupProp()
        {
            IsActivate = true;
            Type = BeepType.Buzzer;
            BuzzerFreq = 500;
            BuzzerDuration = 100;
        }
    }









    /// <summary>
    /// Daemon Server 구동에 대한 설정사항
    /// </summary>
    [Serializable()]
    public class DaemonSettingItems : ICloneable
    {
        /// <summary>
        /// Beep 출력 설정항목
        /// </summary>
        public BeepSetupProp BeepInfo { get; set; }




        /// <summary>
        /// DO Status에 상태 출력을 표시 유무에 대한 설정 값
        /// </summary>
        public bool IdentifyEnable { get; set; }




        public DaemonSettingItems()
        {
            BeepInfo = new BeepSetupProp();
            IdentifyEnable = false;
        }

        /// <summary>
        /// BeepInfo is copied into a new BeepSetupProp, so the clone and the original
        /// can be changed independently.
        /// </summary>
        public object Clone()
        {
            var clone = new DaemonSettingItems
            {
                BeepInfo = this.BeepInfo == null ? null : new BeepSetupProp
                {
                    IsActivate = this.BeepInfo.IsActivate,
                    Type = this.BeepInfo.Type,
                    BuzzerFreq = this.BeepInfo.BuzzerFreq,
                    BuzzerDuration = this.BeepInfo.BuzzerDuration
                },
                IdentifyEnable = this.IdentifyEnable
            };
            return clone;
        }


    }






}
