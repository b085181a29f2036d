/*
 * Two byte constants for a state value: 0 means valid and 1 means communication error.
 */
namespace Main_App {
	public class RAW_HID_CTRL_STATE {
		public const byte VALID = 0;
		public const byte COMMUNICATION_ERR = 1;
	}
}
