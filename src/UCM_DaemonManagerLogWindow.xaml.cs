/*
 * Window that hosts a real-time logging control and accepts log input from any thread. Each call
 * is run on the window's dispatcher with Dispatcher.Invoke, which blocks the caller until the UI
 * thread has handled it. SendLogging turns a ServerMessageStruct into a line with the command name
 * and payload, and a string into a "[MSG]" line. A string is dropped when it equals the string
 * just before it. PREV_STRING holds that state between calls, and a command message resets it.
 */
using System.Windows;
using System.Windows.Media;

namespace Main_App
{
    /// <summary>
    /// UCM_DaemonManagerLogWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UCM_DaemonManagerLogWindow : Window
    {
        /// <summary>
        /// Read and written only inside the dispatcher lambdas, so it is only touched on the UI
        /// thread.
        /// </summary>
        string PREV_STRING = "";

        public UCM_DaemonManagerLogWindow()
        {
            InitializeComponent();

            if( this._ucRealTimeLogging != null )
            {
                _ucRealTimeLogging.SetTitleName( "Event Logging" );
                _ucRealTimeLogging.SetBackgroundColor( Brushes.White );
            }
        }

        public void ClearLog()
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(
                () =>
                {
                    if (_ucRealTimeLogging != null)
                    {
                        // Clears the log by calling the control's clear-button handler directly,
                        // with a null sender and null event args.
                        _ucRealTimeLogging._btn_LogClear_Click(null,null);
                    }
                }
            ));
        }
        public void SendLogging(object received_args)
        {
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(
                () =>
                {
                    if (_ucRealTimeLogging != null)
                    {
                        string temp_buff = "";
                        // 수신이 Command 형식일 경우..
                        if( received_args is ServerMessageStruct )
                        {
                            string cmd_str = "";
                            // Cmd_ID is cast to SendCommand; a value with no enum member is logged
                            // as UNKNOWN_COMMAND rather than as a number.
                            if (System.Enum.IsDefined(typeof(SendCommand), (SendCommand)((ServerMessageStruct)received_args).Cmd_ID) == true)
                            {
                                cmd_str = System.Enum.GetName(typeof(SendCommand), (SendCommand)((ServerMessageStruct)received_args).Cmd_ID);
                            }
                            else
                            {
                                cmd_str = "UNKNOWN_COMMAND";
                            }

                            temp_buff += ("Receive Command : [" + cmd_str + "]");
                            temp_buff += ("Payload >>" + ((ServerMessageStruct)received_args).Cmd_Payload);
                            // Reset so that a string repeated across a command is logged again:
                            // "A", command, "A" logs both "A" lines.
                            PREV_STRING = "";
                        }
                        else if( received_args is string )
                        {
                            // Only consecutive repeats are dropped: "A", "A", "B" logs "A" and
                            // "B".
                            if ( PREV_STRING.Equals((string)received_args) == false)
                            {
                                temp_buff += ( "[MSG] " + (string)received_args);
                            }
                            PREV_STRING = (string)received_args;
                        }

                        // Other argument types, and skipped repeats, leave temp_buff empty, so
                        // nothing is added.
                        if (string.IsNullOrWhiteSpace(temp_buff) == false)
                        {
                            _ucRealTimeLogging.AddLog(temp_buff);
                        }
                    }
                }
            ));
        }
    }
}
