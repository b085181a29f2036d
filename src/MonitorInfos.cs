using System;
using System.Collections.Generic;
using System.Linq;

namespace Main_App
{


    /// <summary>
    /// 항목별 모니터에 대한 정보 Dictionary 구성
    /// </summary>
    public class MonitorInfos
    {
        private Dictionary<String, ModifiedScreenInfo> monitor_items = new Dictionary<String, ModifiedScreenInfo>();

        public int Monitor_Count
        {
            get
            {
                if (monitor_items != null)
                    return monitor_items.Count;

                return 0;
            }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public MonitorInfos()
        {
            MonitorItemRenewal();
        }

        /// <summary>
        /// Items renewal
        /// </summary>
        private void MonitorItemRenewal()
        {
            // A new dictionary is created on every call, so each query reflects the current
            // screens.
            monitor_items = new Dictionary<String, ModifiedScreenInfo>();
            monitor_items.Clear();

            int ScreenSize = ModifiedScreens.AllScreens.Count;

            for (int i = 0; i < ScreenSize; i++)
            {
                // The display text is the key. Two screens with identical text would make Add
                // throw ArgumentException.
                monitor_items.Add(MoinitorInfoMethod.MonitorInfoText(ModifiedScreens.AllScreens[i]), ModifiedScreens.AllScreens[i]);
            }
        }




        /// <summary>
        /// Monitor Status List 가 현재 Sub Monitor 상태와 일치하는지?
        /// </summary>
        public bool MonitorSourceMatching(List<String> source)
        {
            MonitorItemRenewal();

            int idx = 0;
            // The order must match as well as the count, because keys are compared position by
            // position.
            if (source.Count != monitor_items.Count)
            {
                return false;
            }

            foreach (var kvp in monitor_items)
            {
                // ToArray is called for every key, which is O(n²). Lists here are only as long as
                // the monitor count.
                if (source.ToArray()[idx] != kvp.Key)
                    return false;

                idx++;
            }

            return true;
        }



        /// <summary>
        /// 항목의 Key 리스트 를 ComboBox 에서 표시할 수 있도록 반환함
        /// </summary>
        /// <returns></returns>
        public List<String> getViewNames()
        {
            List<String> retValues = new List<string>();
            retValues.Clear();


            /// 모니터 정보 초기화
            MonitorItemRenewal();



            foreach (var kvp in monitor_items)
            {
                retValues.Add(kvp.Key);
            }

            return retValues;
        }




        /// <summary>
        /// 해당 이름 항목이 있는지 체크
        /// </summary>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public bool MonitorExist(String KeyName)
        {
            /// 모니터 정보 초기화
            MonitorItemRenewal();


            return monitor_items.ContainsKey(KeyName);
        }


        /// <summary>
        /// 해당 이름 Index 찾기
        /// </summary>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        public int FindIndex(String KeyName)
        {
            int index = 0;

            /// 모니터 정보 초기화
            MonitorItemRenewal();


            // MonitorExist refreshes the list a second time, so the scan below reads the latest
            // snapshot.
            if(MonitorExist(KeyName))
            {
                foreach (var kvp in monitor_items)
                {
                    if(kvp.Key == KeyName)
                    {
                        return index;
                    }
                    index++;
                }
            }
            return -1;
        }



        /// <summary>
        /// 항목의 Index 선택 값의 ModifiedScreenInfo 를 반환
        /// [ Default Primary Screen 반환 ]
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ModifiedScreenInfo getSelectedMonitorInfo(int index)
        {
            /// 참조 인덱스
            int i = 0;


            /// 모니터 정보 초기화
            MonitorItemRenewal();



            /// 참조를 진행하다가,
            foreach (var kvp in monitor_items)
            {
                // The index follows the dictionary's enumeration order, which here matches the
                // AllScreens order.
                if (i == index)
                {
                    return kvp.Value;
                }
                i++;
            }

            /// 참조값이 없다면 주 모니터 정보를 반환함
            return ModifiedScreens.PrimaryScreen;
        }
        

    }









}
