/*
 * Collects the touch firmware's tuning values as static readonly fields grouped into regions:
 * frequencies and delays for three hopping levels, filter and driving-time choices, sleep timing,
 * coordinate and edge handling, base tracing, touch-tracking distances and group rejection
 * features. Values are fixed at class initialization in textual order, so a derived field must
 * stay below the fields it reads. Several fields copy or derive from Defines, and Defines in turn
 * reads the filter-mode codes and driving times here, so the two classes read each other's fields
 * while initializing. Many regions open with a boolean switch followed by its numeric settings.
 */
namespace Main_App.OBRERIX_DEF
{
    public static class TuningParameter
    {
        /// <summary>
        /// FW_VERSION is a plain integer, 1, with no link to the byte-array fw_ver fields of the
        /// binary descriptors.
        /// </summary>
        public static readonly int FW_VERSION = 1;

        #region Filter Mode Configuration
        // Driving filter mode parameters
        public static readonly int DRV_FILTER_MODE_IS_FAST = 0;
        /// <summary>
        /// Defines compares these mode codes, 0 and 1, against INIT_DRV_FILTER_SELECT when it picks
        /// the initial driving time and filter mode.
        /// </summary>
        public static readonly int DRV_FILTER_MODE_IS_BEST = 1;
        #endregion

        #region Signal Resolution Configuration
        // Basic signal resolution parameters
        public static readonly int DRIVING_RESOLUTION = 1920;
        public static readonly int SENSING_RESOLUTION = 942;
        /// <summary>
        /// The active-area sizes of 680 by 510 sit beside the 1920 by 942 resolution, and this
        /// class does no conversion between them.
        /// </summary>
        public static readonly int DRIVING_ACTIVE_AREA = 680;
        public static readonly int SENSING_ACTIVE_AREA = 510;
        #endregion

        #region Multi-Touch Configuration
        // Multi-touch capabilities
        public static readonly int NUMBER_OF_MULTI = 3;
        #endregion

        #region Cancel screen off chat num
        /// <summary>
        /// Copied from Defines: SCREEN_TH is 150 and CHATTERING_THRESHOLD is 170, so the chattering
        /// threshold is 20 higher.
        /// </summary>
        public static readonly int SCREEN_TH = Defines.DEFINE_TH;
        public static readonly int CHATTERING_THRESHOLD = Defines.DEFINE_CHATTERING_TH;
        public static readonly int SCREEN_ON_CHAT_NUM = 1;
        public static readonly int SCREEN_OFF_CHAT_NUM = 1;
        #endregion

        #region Driving Frequency Configuration
        // Driving frequencies for different hopping levels
        public static readonly int DRIVING_FREQ_1st = 270;  // Primary driving frequency
        public static readonly int DRIVING_FREQ_2nd = 550;  // Secondary driving frequency
        public static readonly int DRIVING_FREQ_3rd = 750;  // Third driving frequency
        #endregion

        #region Realtime Driving Frequency Configuration
        // Driving frequencies for different hopping levels
        public static readonly int REALTIME_DRIVING_FREQ_1st = 270;  // Primary driving frequency
        /// <summary>
        /// These are separate from the normal set above even though the values match, so changing
        /// DRIVING_FREQ_* leaves them untouched.
        /// </summary>
        public static readonly int REALTIME_DRIVING_FREQ_2nd = 550;  // Secondary driving frequency
        public static readonly int REALTIME_DRIVING_FREQ_3rd = 750;  // Third driving frequency
        #endregion

        #region Net Hopping 
        /// <summary>
        /// The pre-amp CF for each hopping level comes from Defines as 8, 6 and 4, for both the
        /// normal and realtime sets.
        /// </summary>
        public static readonly int PRE_AMP_CF_1st = Defines.DEFINE_PRE_AMP_CF_1st;
        public static readonly int PRE_AMP_CF_2nd = Defines.DEFINE_PRE_AMP_CF_2nd;
        public static readonly int PRE_AMP_CF_3rd = Defines.DEFINE_PRE_AMP_CF_3rd;
        public static readonly int REALTIME_PRE_AMP_CF_1st = Defines.DEFINE_REALTIME_HOPPING_PRE_AMP_CF_1st;
        public static readonly int REALTIME_PRE_AMP_CF_2nd = Defines.DEFINE_REALTIME_HOPPING_PRE_AMP_CF_2nd;
        public static readonly int REALTIME_PRE_AMP_CF_3rd = Defines.DEFINE_REALTIME_HOPPING_PRE_AMP_CF_3rd;

        /// <summary>
        /// The delays per level are 9, 7 and 7, held here directly rather than through Defines; the
        /// realtime delays repeat them as independent fields.
        /// </summary>
        public static readonly int DELAY_1st = 9;
        public static readonly int DELAY_2nd = 7;
        public static readonly int DELAY_3rd = 7;
        public static readonly int REALTIME_DELAY_1st = 9;
        public static readonly int REALTIME_DELAY_2nd = 7;
        public static readonly int REALTIME_DELAY_3rd = 7;
        #endregion

        #region AAF GAIN (on/off freq)
        /// <summary>
        /// 4, copied from Defines.DEFINE_ANA_AAF_GAIN.
        /// </summary>
        public static readonly int ANA_AAF_MANUAL_GAIN = Defines.DEFINE_ANA_AAF_GAIN;
        public static readonly int ANA_AAF_AUTO_GAIN_TARGET_MIN = 3000;
        #endregion

        #region TCH CIR GAIN (raw data)
        public static readonly FLT_OUT_TYPE TCH_CIC_FILTER_MANUAL_GAIN = FLT_OUT_TYPE.FLT_OUT_M1;
        public static readonly int TCH_CIC_FILTER_AUTO_GAIN_TARGET_MIN = 1500;
        #endregion

        #region Drive filter mod default driving time
        // Filter mode driving time parameters
        public static readonly int FAST_FILTER_MODE_DRIVING_TIME_NS = 100000;
        /// <summary>
        /// Fast and best modes both default to 100000 ns, so either mode gives the same configured
        /// driving time.
        /// </summary>
        public static readonly int BEST_FILTER_MODE_DRIVING_TIME_NS = 100000;
        #endregion

        #region TRX Drive Configuration
        // Driving filter selection and timing
        public static readonly int INIT_DRV_FILTER_SELECT = DRV_FILTER_MODE_IS_FAST;
        /// <summary>
        /// Defines computes this from INIT_DRV_FILTER_SELECT and the two mode times above; with
        /// fast mode selected, FAST_FILTER_MODE_DRIVING_TIME_NS is the branch taken.
        /// </summary>
        public static readonly int INIT_DRIVING_TIME_NS = Defines.DEFINE_INIT_DRIVING_TIME_NS;
        public static readonly int MULTIPLES_OF_SIGNAL = 1;
        #endregion

        #region Monitor TRx 
        // Monitoring configuration
        public static readonly int MONITOR_DRIVING_TIME = BEST_FILTER_MODE_DRIVING_TIME_NS;
        /// <summary>
        /// Monitoring pairs best mode (1) with the best-mode driving time copied above, 100000 ns.
        /// </summary>
        public static readonly int MONITORING_FILTER_SELECT = DRV_FILTER_MODE_IS_BEST;
        public static readonly int MONITOR_PRE_AMP_CF = 0;
        public static readonly int MONITOR_DRIVING_DELAY = 1;

        // Frequency ranges for monitoring
        public static readonly int MONITOR_FREQUENCY_MINIMUM = 100;
        /// <summary>
        /// From 100 to 1000 in steps of 50 is 900 / 50 = 18 steps, or 19 values counting both ends;
        /// MAX_FREQ_LIMIT in Defines is also 1000.
        /// </summary>
        public static readonly int MONITOR_FREQUENCY_MAXIMUM = 1000;
        public static readonly int MONITOR_FREQUENCY_STEP = 50;
        #endregion

        #region Sleep Mode
        // Power management configuration
        public static readonly bool USE_SLEEP_CONTROL = false;
        public static readonly bool USING_SLEEP_MODE_COMMUNICATION = true;

        // Touch sleep mode parameters
        public static readonly int TCH_SLEEP_ACTIVE_FRAME_RATE_HZ = 90;
        public static readonly int TCH_SLEEP_IDLE_FRAME_RATE_HZ = 23;
        /// <summary>
        /// 1000000 is the number of microseconds in a second, so dividing it by a rate in Hz gives
        /// a period in microseconds.
        /// </summary>
        public static readonly int PERIOD_UNIT = 1000000;

        // Derived sleep period values
        public static readonly int SLEEP_ACTIVE_PERIOD_US = PERIOD_UNIT / TCH_SLEEP_ACTIVE_FRAME_RATE_HZ;
        /// <summary>
        /// Integer division: 1000000 / 90 = 11111 us active and 1000000 / 23 = 43478 us idle, with
        /// remainders dropped; a zero frame rate would throw during type initialization.
        /// </summary>
        public static readonly int SLEEP_IDLE_PERIOD_US = PERIOD_UNIT / TCH_SLEEP_IDLE_FRAME_RATE_HZ;

        // Sleep state timing
        public static readonly int SLEEP_STANDBY_ACTIVE_DURATION_MS = 20000;  // 20 seconds
        public static readonly int SLEEP_STANDBY_IDLE_DURATION_MS = 10000;     // 10 seconds
        #endregion

        #region Auto-sensing Configuration
        // Auto-sensing parameters
        public static readonly bool USE_SLEEP_AUTOSENSING = USE_SLEEP_CONTROL;

        // Auto-sensing modes
        public static readonly int AUTOSENSING_IS_NORMAL = 0;
        public static readonly int AUTOSENSING_IS_FIRMWARE = 1;
        /// <summary>
        /// Auto-sensing uses normal mode (0); USE_SLEEP_AUTOSENSING above copies USE_SLEEP_CONTROL,
        /// so it is false while sleep control is off.
        /// </summary>
        public static readonly int SELECTED_AUTOSENSING_MODE = AUTOSENSING_IS_NORMAL;

        // Auto-sensing timing
        public static readonly int IDLE_AUTO_SENSING_INTERVAL_NS = 43000000;
        /// <summary>
        /// The idle interval of 43000000 ns is 43 ms, well inside int range.
        /// </summary>
        public static readonly int IDLE_AUTO_SENSING_DIFF_VAL = 30;
        #endregion

        #region Coordinate Configuration
        // Coordinate transformation parameters
        public static readonly bool COOR_EXCHANGE_XY = true;
        public static readonly bool COOR_X_REVERSE_POINT = true;
        public static readonly bool COOR_Y_REVERSE_POINT = true;
        #endregion

        #region Edge Configuration
        // Edge expansion parameters
        public static readonly int COOR_EDGE_FULL_EXPANSION_PERCENT_X = 30;
        public static readonly int COOR_EDGE_FULL_EXPANSION_PERCENT_Y = 30;
        /// <summary>
        /// Edge expansion is 30 percent on both axes, with weighting starting at 2 and a ratio of
        /// 100 on each axis; X and Y are kept as separate fields so they can differ.
        /// </summary>
        public static readonly int COOR_EDGE_WEIGHT_EXPAND_START_X = 2;
        public static readonly int COOR_EDGE_WEIGHT_EXPAND_START_Y = 2;

        // Edge weight ratios
        public static readonly int COOR_EDGE_WEIGHT_RATIO_X = 100;
        public static readonly int COOR_EDGE_WEIGHT_RATIO_Y = 100;

        public static readonly bool COOR_EXCLUDE_OVERLAP_NODE_SIGNAL = false;

        // Edge prediction filters
        public static readonly bool USE_EDGE_PREDICT_FILTER = false;
        public static readonly bool USE_ALL_PREDICT_FILTER = false;
        public static readonly int EDGE_STRENGTH_POINT = 2;
        public static readonly int EDGE_STRENGTH_BREAK = 6;
        #endregion

        #region Filter Configuration
        // FIR Filter
        public static readonly bool FUNCTION_FILTER_COORDINATE_FIR_ENABLE = false;
        public static readonly int FILTER_FIR_MINIMIN_FILTER_SIZE = 1;
        /// <summary>
        /// FIR coordinate filter sizes range from 1 to 8, while
        /// FUNCTION_FILTER_COORDINATE_FIR_ENABLE is false and the IIR switch is true.
        /// </summary>
        public static readonly int FILTER_FIR_MAXIMUN_FILTER_SIZE = 8;

        // IIR Filter
        public static readonly bool FUNCTION_FILTER_COORDINATE_IIR_ENABLE = true;
        #endregion

        #region Base Tracing
        // Base tracing parameters
        public static readonly bool FUNCTION_BASE_TRACE_ENABLE = true;
        public static readonly int BASE_TRACE_DELAY = 20;
        public static readonly int BASE_SENSING_INITLAL_CNT = 16;
        /// <summary>
        /// The initial sensing count and the trace count are both 16, while
        /// Defines.FORCE_BASE_TRACE_CNT is 1.
        /// </summary>
        public static readonly int BASE_TRACE_CNT = 16;
        public static readonly int BASE_NO_DELAY_CNT = 2;

        // Base trace control
        public static readonly bool USE_BASE_TRACE_SHIFT_OPERATION = true;
        public static readonly bool USE_BASE_TRACE_EXCLUDE_MAX_MIN = false;
        public static readonly bool USE_BASE_OVERFLOW_CHECK = true;
        public static readonly bool USE_BASE_TRACE_STABILITY = true;

        // Baseline stability thresholds
        public static readonly int BASELINE_STABILITY_INITIAL_THRESHOLD_FOR_FORCE_TRACE = SCREEN_TH * 2;
        /// <summary>
        /// Derived from SCREEN_TH: 150 * 2 = 300 for the initial threshold and 300 + 50 = 350
        /// afterwards, so both follow any change to Defines.DEFINE_TH.
        /// </summary>
        public static readonly int BASELINE_STABILITY_THRESHOLD_FOR_FORCE_TRACE = (BASELINE_STABILITY_INITIAL_THRESHOLD_FOR_FORCE_TRACE) + 50;
        public static readonly int RELEASE_COUNT_MS = 2500;
        #endregion

        #region Noise Filtering
        // Raw and Signal IIR filtering
        public static readonly bool RAW_IIR_FILTER = true;
        public static readonly int RAW_IIR_LEVEL = 1;
        public static readonly bool SIG_IIR_FILTER = true;
        public static readonly int SIG_IIR_LEVEL = 1;
        #endregion

        #region Touch Screen Features
        // Various touch screen control features
        public static readonly bool CHECKING_ANOTHER_GROUP = false;
        public static readonly bool FUNCTION_CANCEL_SMALL_NODE_GROUP_ENABLE = false;
        /// <summary>
        /// Small-group cancel is off; CANCEL_SAMLL_NODE_GROUP sets its size at 2.
        /// </summary>
        public static readonly int CANCEL_SAMLL_NODE_GROUP = 2;

        // Last touch reference
        public static readonly bool FUNCTION_REF_LAST_TOUCH_ENABLE = true;
        public static readonly int GROUP_REF_LAST_TOUCH_WEIGHT = 0;
        #endregion

        #region Distance and Hold Mechanism
        // Distance thresholds and holding parameters
        public static readonly int DISTANCE_REF_PREV_TOUCH = 255;
        /// <summary>
        /// DISTANCE_JITTER_FILTER_SCREEN (3) sits below DISTANCE_POINT_FILTER_SCREEN (5), and
        /// DISTANCE_MINIMUM_TAPPING equals DISTANCE_TAPPING_WHEN_FIRST at 15.
        /// </summary>
        public static readonly int DISTANCE_JITTER_FILTER_SCREEN = 3;
        public static readonly int DISTANCE_POINT_FILTER_SCREEN = 5;
        public static readonly int DISTANCE_REHOLD_DISTANCE = 1;
        public static readonly int DISTANCE_REHOLD_COUNT = 100;
        public static readonly int DISTANCE_MATCH_SMALLER_ID = 10;
        public static readonly int DISTANCE_EXTENSION_LINE_WHEN_OFF = 20;
        public static readonly int DISTANCE_MINIMUM_TAPPING = 15;
        public static readonly int DISTANCE_NEW_ID_WHEN_FASTER = 30;
        public static readonly int DISTANCE_TAPPING_WHEN_FIRST = 15;
        public static readonly int DISTANCE_MAXIMUM_IN_A_FRAME_FOR_SAME_ID = 500;
        /// <summary>
        /// Hold state is off, but hold compensation, its restore and rehold are on;
        /// HOLD_COMPENSATION_RESTORE_FRAME is 20 and the rehold count is 100.
        /// </summary>
        public static readonly bool FUNCTION_DISTANCE_HOLD_STATE = false;
        public static readonly bool FUNCTION_DISTANCE_HOLD_COMPENSATION = true;
        public static readonly bool FUNCTION_DISTANCE_HOLD_COMPENSATION_RESTORE = true;
        public static readonly bool FUNCTION_DISTANCE_HOLD_COMPENSATION_RESTORE_ALSO_HOLD_STATE = true;
        public static readonly bool FUNCTION_DISTANCE_REHOLD_STATE = true;
        public static readonly int HOLD_COMPENSATION_RESTORE_FRAME = 20;
        public static readonly int DISTANCE_HOLD_COMPENSATION_IN_HOLD = 10;
        #endregion

        #region Frequency Selection
        // Frequency selection and noise detection
        public static readonly bool FUNCTION_FREQ_SELECTION_ENABLE = true;
        /// <summary>
        /// Frequency selection is on, with a change threshold of 50 and a noise sensing threshold
        /// of 20; both dummy offsets are 0.
        /// </summary>
        public static readonly int FREQ_DETECTION_CHANGE_TH = 50;
        public static readonly int FREQ_PREFER_DRIVING = 2;
        public static readonly int FREQ_NOISE_SENSING_TH = 20;
        public static readonly int FUNCTION_FREQ_AFTER_FILTER = 1;
        public static readonly int FREQ_ADDED_DUMMY_VALUE = 0;
        public static readonly int FREQ_BESTFILTER_ADDED_DUMMY_VALUE = 0;
        public static readonly int NOISE_REF_SENSING_TIME = 2000;
        #endregion

        #region Finger Recognition
        // Finger recognition and separation
        public static readonly bool FUNCTION_GROUP_SECOND_THRESHOLD_ALGORITHM_TYPE = true;
        /// <summary>
        /// These _CANCEL_ fields and the _CANCLE_ fields under Palm Rejection are separate fields
        /// with the same values, 20 and 0, so changing one leaves the other as it is.
        /// </summary>
        public static readonly int PALM_REJECTION_AREA_SIZE_FOR_CANCEL_WHEN_OVERLAP = 20;
        public static readonly int PALM_REJECTION_AREA_THRESHOLD_FOR_CANCEL_WHEN_OVERLAP = 0;
        #endregion

        #region Adaptive Filter
        // Adaptive filter thresholds
        public static readonly int ADAPTIVE_GO_BEST_FILTER_TH = 100;
        /// <summary>
        /// The return-to-fast threshold, 80, sits 20 below the go-to-best threshold of 100.
        /// </summary>
        public static readonly int ADAPTIVE_RETURN_FAST_FILTER_TH = 80;
        public static readonly int ADAPTIVE_RETURN_FAST_TIME = 2000;
        #endregion

        #region Sharing Common Noise
        // Common noise filtering
        public static readonly bool FUNCTION_FILTER_SHARED_ENABLE = false;
        public static readonly int FILTER_SHARED_SELECT = 3;
        /// <summary>
        /// Shared-noise filtering is off; its line counts are 14 horizontal and 10 vertical, below
        /// the 16 driving and 12 sensing maxima in Defines.
        /// </summary>
        public static readonly int FILTER_SHARED_VALID_MIN_NUM = 1;
        public static readonly int FILTER_SHARED_VALID_ALL_LINE_HORIZONTAL = 14;
        public static readonly int FILTER_SHARED_VALID_ALL_LINE_VERTICAL = 10;
        public static readonly int FILTER_SHARED_PERCENT = 10;
        #endregion

        #region Histogram Filter
        // Histogram filter selection
        public static readonly int FILTER_HISTOGRAM_SELECT = 2;
        #endregion

        #region Code Sum Feature
        // Code sum filtering
        public static readonly bool FUNCTION_FILTER_CODE_SUM_ENABLE = Defines.USE_CODE_SUMATION;
        /// <summary>
        /// There are three raw-data codes, 1 to 3, and FILTER_SELECT_SUM picks the median code,
        /// while code summing itself follows Defines.USE_CODE_SUMATION, which is false.
        /// </summary>
        public static readonly int RAWDATA_MEDIAN = 1;
        public static readonly int RAWDATA_FRAMESUM = 2;
        public static readonly int RAWDATA_FRAMESUM_DIV = 3;
        public static readonly int FILTER_SELECT_SUM = RAWDATA_MEDIAN;
        #endregion

        #region Mask Filter
        // Masking filter
        public static readonly bool FUNCTION_MASKFILTER_ENABLE = Defines.USE_MASK_FILTER;
        #endregion

        #region Finger Separation
        // Finger separation parameters
        public static readonly bool FUNCTION_FINGER_SEPARATION_ENABLE = false;
        public static readonly bool FINGER_MERGE_POINT_RE_CALC = false;
        public static readonly int FINGER_MERGE_ON_DISTANCE = 10;
        /// <summary>
        /// The merge-on distance of 10 is half the merge-off distance of 20; finger separation
        /// itself is off.
        /// </summary>
        public static readonly int FINGER_MERGE_OFF_DISTANCE = 20;
        public static readonly bool FUNCTION_GROUP_SECOND_THRESHOLDE_ALGORITHM_TYPE = false;
        public static readonly int DO_NOT_FINGER_SEPARATION_NEXT_THRESHOLD_RATIO = 80;
        #endregion

        #region Palm Rejection
        // Palm rejection algorithms
        public static readonly bool FUNCTION_PALM_REJECTION_ENABLE = false;
        public static readonly int PALM_REJECTION_AREA = 40; // mm^2
        /// <summary>
        /// Second-palm areas step down from 35 to 30 after merging, with 10 for both merge-target
        /// cases; FUNCTION_PALM_REJECTION_ENABLE is false.
        /// </summary>
        public static readonly int AREA_2ND_PALM_MM2 = 35;
        public static readonly int AREA_2ND_PALM_AFTER_MERGE_MM2 = 30;
        public static readonly int AREA_2ND_PALM_MERGE_TARGET_FINGER_MM2_W_1ST_PALM = 10;
        public static readonly int AREA_2ND_PALM_MERGE_TARGET_FINGER_MM2_W_NOT_PALM = 10;
        public static readonly int GROUP_PALM_EXTEND_SIZE_FOR_AREA_2ND_CHECK = 2;
        public static readonly int GROUP_PALM_AROUND_CHECK_METHOD_EXTEND_TYPE = 1;

        // Palm rejection entering conditions
        public static readonly bool FUNCTION_PALM_REJECTION_CHECK_ENTERING_CONDITION = true;
        public static readonly int PALM_REJECTION_CHECK_ENTERING_AREA_SIZE = 25;// mm^2
        public static readonly int PALM_REJECTION_CHECK_ENTERING_TIME_MS = 200;// 10ms * 20 for check frame delay
        public static readonly int PALM_REJECTION_CAN_PALM_MINIMUM_CHILDREN_SIZE = 0;
        public static readonly bool PALM_REJECTION_IF_PREVIOUS_PALM_AREA = true;
        public static readonly bool PALM_REJECTION_MARK_PREVIOUS_AREA_REDRAW = true;

        public static readonly int PALM_REJECTION_AREA_SIZE_FOR_CANCLE_WHEN_OVERLAP = 20;// mm^2
        public static readonly int PALM_REJECTION_AREA_THRESHOLD_FOR_CANCLE_WHEN_OVERLAP = 0;
        #endregion

        #region 4.6. Water Rejection
        public static readonly bool FUNCTION_WATER_REJECTION_ENABLE = false;
        /// <summary>
        /// Water rejection is off, but its thresholds are still held here.
        /// </summary>
        public static readonly int Group_Water_Negative_Group_TH = 40;
        public static readonly int Group_Water_Negative_Cancel_Small_Node_Count = 3;
        public static readonly int Group_Water_Extend_Size = 3;
        public static readonly int Group_Water_check_Negative_Gain = 20;
        public static readonly int Group_Water_Around_Check_Method_Extend_Type = 1;
        #endregion

        #region 4.7. Cancel Long Group
        public static readonly bool FUNCTION_CANCEL_LONG_SHAPE_GROUP_ENABLE = false;
        /// <summary>
        /// Long-shape cancel uses a minimum of 1 and a multiplier of 5 in both directions, stored
        /// as separate fields for each direction.
        /// </summary>
        public static readonly int CANCEL_LONG_SHAPE_VERTICAL_MIN = 1;
        public static readonly int CANCEL_LONG_SHAPE_HORIZONTAL_MULTI_THEN_VERTICAL = 5;
        public static readonly int CANCEL_LONG_SHAPE_HORIZONTAL_MIN = 1;
        public static readonly int CANCEL_LONG_SHAPE_VERTICAL_MULTI_THEN_HORIZONTAL = 5;
        #endregion

        #region 4.8. Cancel Broad Group
        public static readonly bool FUNCTION_CANCEL_BROAD_GROUP_ENABLE = false;
        public static readonly int CANCEL_BROAD_EXCLUDE_MAXIMUM_TH = 70;  // %
        /// <summary>
        /// Broad-group cancel is off; the edge threshold of 10 and edge ratio of 3 go with the 70
        /// percent exclude threshold above.
        /// </summary>
        public static readonly int CANCEL_BROAD_EDGE_TH = 10;
        public static readonly int CANCEL_BROAD_EDGE_BROAD_RATIO = 3;
        #endregion
    }
}
