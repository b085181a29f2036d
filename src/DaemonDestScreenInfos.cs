/*
 * Maps each attached monitor onto a scaled space of 32768 units per axis, so raw-input touch
 * coordinates can be placed on the combined display. ScreenInfoRenewal rebuilds the per-index
 * tables from ModifiedScreens: it updates a canvas with every screen and then passes each screen
 * through GetDestScreenItem with that canvas. GetScreenInfo later hands out deep copies. It falls
 * back to the lazily built primary-screen item when the tables are null or the index is out of
 * range. The remaining methods format items for console logging and change detection.
 */
using System.Collections.Generic;

namespace Main_App
{
    [System.Serializable()]
    public static class DaemonDestScreenInfos
    {

#region RAW-INPUT 보정을 위한 Screen 정보 얻어오기(다중 모니터 사용환경에서 측정됨)
        /// <summary>
        /// Gates only the console dump at the end of ScreenInfoRenewal; RenewalDevicesLookup still
        /// prints when called directly.
        /// </summary>
        public static readonly bool SCREEN_INFO_DEBUG_MSG_ENABLE = true;

        /// <summary> Sensing 
        ///  [ 입력 가장 큰 메겨변수 x, y 에 대한 Max Size 실측값 ]
        /// </summary>
        public static int SensResolution = getSensingResolution();
        /// <summary>
        /// Both fields are set once at type initialization to 32768; the methods below call the
        /// getters again rather than read these fields.
        /// </summary>
        public static int DrvResolution = getDrivingResolution();

        /// <summary>
        /// 실제 Max Size 를 이용하여 각 모니터 Scaling 변수를 Map 저장함 
        /// [ 배열 index <-> screen 의 모니터 index ]
        /// </summary>
        public static Dictionary<int, ModifiedScreenInfo> BasicScreenInfo = null;


        /// <summary>
        /// 실제 Max Size 를 이용하여 각 모니터 Scaling 변수를 Map 저장한 것을 이용하여 Screen 좌표위치에 대한 상세 설정 정보
        /// </summary>
        public static Dictionary<int, DestScreenItem> CurrentScreenVariables { get; private set; } = null;


        /// <summary>
        /// Cache for the primary-screen item. Null means the getter rebuilds it on the next read;
        /// ScreenInfoRenewal clears it and then sets it again.
        /// </summary>
        private static DestScreenItem _primaryScreenItemInfo = null;
        public static DestScreenItem PrimaryScreenItemInfo
        {
            get
            {
                if (_primaryScreenItemInfo == null)
                {
                    // Scaled against the primary screen alone, so a 1920-pixel-wide primary gets
                    // X_Resolution 32768/1920 ≈ 17.07, and its item width comes to 32768.
                    ScreenBackCavasVariables tmpScreenItem = new ScreenBackCavasVariables(ModifiedScreens.PrimaryScreen);
                    tmpScreenItem.X_Resolution = GetRectResolutionSet(getSensingResolution(), tmpScreenItem.ResWidth);
                    tmpScreenItem.Y_Resolution = GetRectResolutionSet(getDrivingResolution(), tmpScreenItem.ResHeight);
                    _primaryScreenItemInfo = GetDestScreenItem(ModifiedScreens.PrimaryScreen, tmpScreenItem);
                }
                return _primaryScreenItemInfo;
            }
            set
            {
                _primaryScreenItemInfo = value;
            }
        }


        /// <summary>
        /// 입력 index 번호에 대응되는 Display 정보를 획득
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public static DestScreenItem GetScreenInfo(int idx, string ptrstr = null)
        {
            // Starting from the primary item makes both a null table and an index outside
            // 0..Count-1 resolve to the primary screen.
            DestScreenItem tmpItem = PrimaryScreenItemInfo;

            if (CurrentScreenVariables == null)
            {
                // A deep copy is returned so callers can change the item without touching the
                // shared table or cache.
                return UtilityMethod.DeepClone(tmpItem);
            }
            else if (CurrentScreenVariables.Count > idx && idx >= 0)
            { //실제 시스템에 있는 모니터 갯수로부터 유추한 결과 정상적인 값일 때
                tmpItem = CurrentScreenVariables[idx];
            }
            return UtilityMethod.DeepClone(tmpItem);

        }




        /// <summary>
        /// 현재 모니터 View에 대한 Configuration 정보를 갱신
        /// </summary>
        public static void ScreenInfoRenewal(string debug_msg = null)
        {
            ///////////////////////////////////////////////////////////
            /// 화면 갱신 정보 초기화
            BasicScreenInfo = null;
            CurrentScreenVariables = null;
            PrimaryScreenItemInfo = null;


            // With no screens, both tables stay null and the primary cache stays empty until its
            // getter rebuilds it.
            int size = ModifiedScreens.AllScreens.Count;
            if (size > 0)
            {
                BasicScreenInfo = new Dictionary<int, ModifiedScreenInfo>();
                CurrentScreenVariables = new Dictionary<int, DestScreenItem>();

                ScreenBackCavasVariables tmpPrimaryScreenVariables = new ScreenBackCavasVariables(ModifiedScreens.PrimaryScreen);
                tmpPrimaryScreenVariables.X_Resolution = GetRectResolutionSet(getSensingResolution(), tmpPrimaryScreenVariables.ResWidth);
                tmpPrimaryScreenVariables.Y_Resolution = GetRectResolutionSet(getDrivingResolution(), tmpPrimaryScreenVariables.ResHeight);
                // Built before the canvas loop, so the primary item is scaled to the primary
                // screen alone, not to the combined canvas used for the indexed items.
                PrimaryScreenItemInfo = GetDestScreenItem(ModifiedScreens.PrimaryScreen, tmpPrimaryScreenVariables);

                ScreenBackCavasVariables _currentSet = new ScreenBackCavasVariables(ModifiedScreens.PrimaryScreen);
                // Each screen is fed to both canvases and recorded in BasicScreenInfo under its
                // position in AllScreens, the same index the indexed items use.
                for (int i = 0; i < size; i++)
                {
                    tmpPrimaryScreenVariables.CanvasUpdate(ModifiedScreens.AllScreens[i]);
                    _currentSet.CanvasUpdate(ModifiedScreens.AllScreens[i]);
                    BasicScreenInfo.Add(i, ModifiedScreens.AllScreens[i]);
                }

                // The scale factors are recomputed here because they derive from ResWidth and
                // ResHeight as they stand after every CanvasUpdate; the factors set before the
                // loop belong to the primary screen alone.
                tmpPrimaryScreenVariables.X_Resolution = GetRectResolutionSet(getSensingResolution(), tmpPrimaryScreenVariables.ResWidth);
                tmpPrimaryScreenVariables.Y_Resolution = GetRectResolutionSet(getDrivingResolution(), tmpPrimaryScreenVariables.ResHeight);

                _currentSet.X_Resolution = GetRectResolutionSet(getSensingResolution(), _currentSet.ResWidth);
                _currentSet.Y_Resolution = GetRectResolutionSet(getDrivingResolution(), _currentSet.ResHeight);
                for (int i = 0; i < size; i++)
                {
                    // Every screen is mapped with the same combined canvas, so keys 0..size-1 of
                    // CurrentScreenVariables follow the order of ModifiedScreens.AllScreens.
                    DestScreenItem infoItem = GetDestScreenItem(ModifiedScreens.AllScreens[i], tmpPrimaryScreenVariables);
                    CurrentScreenVariables.Add(i, infoItem);
                }


                // Keeps the rule that a null table, not an empty one, means no screens;
                // GetScreenInfo and RenewalDevicesLookup test for null.
                if (CurrentScreenVariables.Count <= 0)
                { /// 아무것도 없다면 NULL 을 유지
                    CurrentScreenVariables = null;
                }
            }

            // The dump runs only when the flag is set and a non-empty header is passed.
            if (SCREEN_INFO_DEBUG_MSG_ENABLE)
            {
                if (!string.IsNullOrEmpty(debug_msg))
                    RenewalDevicesLookup(debug_msg);
            }
        }


    

        /// <summary>
        /// 단위 신호에서의 감지 최대 치수 정보를 획득 
        /// </summary>
        /// <returns></returns>
        public static int getSensingResolution()
        {
            // Always 32768 (short.MaxValue + 1); it is the numerator of every X scale factor.
            return (int)(short.MaxValue) + 1;
        }


        /// <summary>
        /// 단위 구동에서의 감지 최대 치수 정보를 획득
        /// </summary>
        /// <returns></returns>
        public static int getDrivingResolution()
        {
            // Same value as the sensing resolution; it feeds the Y scale factors.
            return (int)(short.MaxValue) + 1;
        }

        /// <summary>
        /// 단위 해상도 정보를 기대값에 대하여 원단 값으로 통합
        /// </summary>
        /// <param name="resolution">최대 입력시, MAX-Size</param>
        /// <param name="value">모니터 정보</param>
        /// <returns></returns>
        public static double GetRectResolutionSet(int resolution, int value)
        {
            // Units per pixel: 32768 over 1920 gives about 17.07. The division is in floating
            // point, so a zero value yields infinity rather than an exception.
            return (double)resolution / (double)value;

        }




        /// <summary>
        /// Raw Input 에서 획득한 Mouse 출력좌표에 대한 
        /// 모니터 Display 전체 에서의 배치 좌표로의 재 산출 기능
        /// </summary>
        private static DestScreenItem GetDestScreenItem(ModifiedScreenInfo infoSource, ScreenBackCavasVariables screenBackCavas)
        {
            // The start is (bound + ZeroShift) times the scale, and the size is the pixel size
            // times the scale. With X_Resolution 32768/3840 ≈ 8.533 and ZeroShift_X 0, a screen at
            // Left 1920 with Width 1920 gets start 16384 and width 16384.
            DestScreenItem infoScreenItem = new DestScreenItem();
            infoScreenItem.SourceInfo = new ScreenInfoSource();

            infoScreenItem.SourceInfo.Screen_Left = infoSource.Bounds.X;
            infoScreenItem.SourceInfo.Screen_Top = infoSource.Bounds.Y;
            infoScreenItem.SourceInfo.Width = infoSource.Bounds.Width;
            infoScreenItem.SourceInfo.Height = infoSource.Bounds.Height;

            // Start Position 
            double inBoundArrangeX = (infoScreenItem.SourceInfo.Screen_Left + screenBackCavas.ZeroShift_X);
            double inBoundArrangeY = (infoScreenItem.SourceInfo.Screen_Top + screenBackCavas.ZeroShift_Y);

            double resourceScreenX = infoScreenItem.SourceInfo.Width;
            double resourceScreenHeight = infoScreenItem.SourceInfo.Height;

            infoScreenItem.dStartLocation_X = screenBackCavas.X_Resolution * inBoundArrangeX;
            infoScreenItem.dStartLocation_Y = screenBackCavas.Y_Resolution * inBoundArrangeY;

            infoScreenItem.dResWidth = screenBackCavas.X_Resolution * resourceScreenX;
            infoScreenItem.dResHeight = screenBackCavas.Y_Resolution * resourceScreenHeight;

            // Read at build time, so all items made in one renewal share the generation type
            // current at that moment.
            infoScreenItem.MouseGenType = DaemonMouseGenTypeSelector.GetGenType();

            // The int copies truncate the double values toward zero; dStartLocation_X and the
            // other double fields keep the unrounded values.
            infoScreenItem.StartLocation_X = (int)infoScreenItem.dStartLocation_X;
            infoScreenItem.StartLocation_Y = (int)infoScreenItem.dStartLocation_Y;

            infoScreenItem.ResWidth = (int)infoScreenItem.dResWidth;
            infoScreenItem.ResHeight = (int)infoScreenItem.dResHeight;

            return infoScreenItem;
        }





        /// <summary>
        /// Prints a framed block with the header, then one GetDestScreenItem_Desc line per indexed
        /// screen, or a null note when no table exists.
        /// </summary>
        public static void RenewalDevicesLookup(string msg_header)
        {
            System.Console.WriteLine("");
            System.Console.WriteLine("----------------------------------------------------");
            System.Console.WriteLine("[" + msg_header + "]");
            if (CurrentScreenVariables == null)
            {
                System.Console.WriteLine("Screen Device is NULL ?? ");
            }
            else
            {
                /// 내부 정보들을 탐색
                foreach (KeyValuePair<int, DestScreenItem> kvp in CurrentScreenVariables)
                {
                    System.Console.WriteLine(GetDestScreenItem_Desc(kvp.Key, kvp.Value));
                }
            }
            System.Console.WriteLine("----------------------------------------------------");
        }



        public static string GetDestScreenItem_Desc(int idx, DestScreenItem item)
        {
            string desc = "";
            // DaemonUtility.MonitorSyncRunIndicate compares this string with the previous one to
            // decide whether to print. Changing the format or the fields here changes what counts
            // as a change.
            desc += string.Format("\t Index : {0} > GenType : [{1}] / ", idx.ToString(), item.MouseGenType);
            desc += "StartLocation : X[" + item.StartLocation_X.ToString() + "] / Y[" + item.StartLocation_Y.ToString() + "] , ";
            desc += "Size : Width[" + item.ResWidth.ToString() + "] / Height[" + item.ResHeight.ToString() + "]";
            return desc;
        }



        /// <summary>
        /// Carries the same fields as GetDestScreenItem_Desc with shorter labels.
        /// </summary>
        public static string GetDestScreenItem_DescSummary(int idx, DestScreenItem item)
        {
            string desc = "";
            desc += string.Format("\t Idx : {0} > Gen : [{1}] / ", idx.ToString(), item.MouseGenType);
            desc += "locx[" + item.StartLocation_X.ToString() + "] / locy[" + item.StartLocation_Y.ToString() + "] , ";
            desc += "W[" + item.ResWidth.ToString() + "] / H[" + item.ResHeight.ToString() + "]";
            return desc;
        }

        public static string GetDestScreenItem_DescSimple(int idx, DestScreenItem item)
        {
            string desc = "";
            // For example, index 1 with start 16384,0 and size 16384x32768 gives [1] <X:(16384),
            // Y:(0), Width(16384), Height(32768) >.
            desc += "[" + idx.ToString() + "] <";
            desc += "X:(" + item.StartLocation_X.ToString() + "), Y:(" + item.StartLocation_Y.ToString() + "), ";
            desc += "Width(" + item.ResWidth.ToString() + "), Height(" + item.ResHeight.ToString() + ") >";
            return desc;
        }

        public static string GetDestScreenItems_SimpleDebugString()
        {
            string retStr = "";
            // Needs a populated table: when CurrentScreenVariables is null, this foreach throws
            // NullReferenceException. Each entry is followed by //\n.
            foreach (KeyValuePair<int, DestScreenItem> kvp in CurrentScreenVariables)
            {
                retStr += DaemonDestScreenInfos.GetDestScreenItem_DescSimple(kvp.Key, kvp.Value);
                retStr += "//\n";
            }
            return retStr;
        }





#endregion



    }
}
