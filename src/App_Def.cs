using System;

namespace Main_App
{
	/// <summary>
	/// Shared constants read across the app; being const, their values are compiled into every
	/// caller, so a change needs those callers rebuilt too.
	/// </summary>
	public class App_Def
	{
		/// <summary>
		/// Plain int result codes, kept apart from the Touch_Comm_result enum used by Touch_Result.
		/// </summary>
		public const int RESULT_FAIL = -1;
		public const int RESULT_SUCCESS = 0;

		/* Communicator Control HID String define */
		public const string HID_CTRL_COMMAND_SET_FEATURE = "SET_FEATURE";
		/// <summary>
		/// These text command names are what the HID log stores in CtrlCmd for each logged message.
		/// </summary>
		public const string HID_CTRL_COMMAND_GET_FEATURE = "GET_FEATURE";
		public const string HID_CTRL_COMMAND_WRITE = "WRITE";
		public const string HID_CTRL_COMMAND_READ = "READ";

		// Develop Debug Option
		public const bool DEBUG_SEQ_LOOK_TOUCH_COMMUNICATOR_QUEUE = false;
		public const bool DEBUG_ACT_UC_NODEVIEW_CONTROL = false;
		public const bool DEBUG_ACT_UC_REGISTER_VIEW_CONTROL = false;
		/// <summary>
		/// Debug switches are compile-time constants, so a false one lets the compiler drop the
		/// guarded code entirely.
		/// </summary>
		public const bool DEBUG_ACT_TOUCH_COMMUNICATOR_BELVEVEX126 = true;
		public const bool DEBUG_ACT_TOUCH_COMMUNICATOR_SiW = true;
		public const bool DEBUG_ACT_TOUCH_COMMUNICATOR_I2C = true;
		public const bool DEBUG_ACT_RAW_HID_DEV_REP_SIZE_CHECK = false;
		public const bool DEBUG_ACT_RAW_HID_DESC_READ_PASS = false ;
		public const bool DEBUG_ACT_RAW_HID_DESC_STRING_LOOK = false;
		public const bool DEBUG_ACT_RAW_HID_DESC_READ_FUNCTION_NAME = false;
		public const bool DEBUG_ACT_RAW_HID_DESC_READ_TIME_CHECK = false;
		public const bool DEBUG_ACT_RAW_HID_API_CONTROL = false;
		public const bool DEBUG_ACT_RAW_HID_API_CTRL_TIME_CHECK = false;

		// Add Modify Option
		public const bool ADD_MODIFY_WINAPI_TIMEOUT_SET = true;
		public const bool ADD_MODIFY_HID_DEV_RECOVERY = true;

		/* Touch Communicator Define */
		public const byte USB_REPORT_ID_NONE = 0x00;
		/// <summary>
		/// Size of one HID packet; each log slot starts with a payload buffer of this length.
		/// </summary>
		public const int MAX_USB_PACKET = 64;

		/* Node Color Sampling buffer define */
		public const int MAX_NODE_COLOR_SAMPLE = 2000;

		/* Hot-Plug Function thread delay define */
		public const int HOTPLUG_THREAD_IDLE_INTERVAL_MS = 500;

		/* Raw Data Read Thread delay define */
		public const int RAW_DATA_UPDATE_FOR_BELVEVEX_THREAD_MS = 0x00;
		/// <summary>
		/// Zero means the BELVEVEX and FT260 raw-data threads run with no delay between reads.
		/// </summary>
		public const int RAW_DATA_UPDATE_FOR_FT260_THREAD_MS = 0x00;
		public const int RAW_DATA_UPDATE_FOR_SiW_THREAD_MS = 50;

		/* NodeView Consts */
		public const int DEFAULT_NODEVIEW_SIZE_X = 37;
		public const int DEFAULT_NODEVIEW_SIZE_Y = 23;
		public const int NODE_NONE_SIZE_X = 20;
		public const int NODE_NONE_SIZE_Y = 10;

		/* Default Mintor Information */
		public const string UNKNOWN_NAME = "N/A";
		public const string NOT_SUPPORT_NAME = "-";


		/* Modify/Communicator Define END */
	}

	public class Touch_Result
	{
		/// <summary>
		/// Returns retVal unchanged so a call can wrap any result; only results other than success
		/// are written to the console, tagged with currPosition.
		/// </summary>
		public Touch_Comm_result Get_Result(Touch_Comm_result retVal, string currPosition)
		{
			if (retVal != Touch_Comm_result.SUCCESS)
			{
				System.Console.WriteLine("[" + currPosition + "] ->\t :: " + retVal.ToString());
			}

			return retVal;
		}


	}
}
