/*
 * Window code that takes text from a bound field and, when the send button is clicked, passes it
 * to the embedded real-time logging control. The window is its own DataContext, so SendLogValue
 * binds from XAML and its setter raises PropertyChanged. The click handler checks which button
 * fired and calls SendLogging, which adds the text through the window's Dispatcher.
 */
using System;

using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
using System.Runtime.CompilerServices;

using System.Windows.Threading;

namespace Main_App
{
    public partial class UCM_RealTimeLogMainWindow : Window
    {
        //  =============================================================================================

        //Create the OnPropertyChanged method to raise the event
        //The calleMemberName attribute that is applied to the optional propertyName
        //parameter causes the property name of the caller to be substituted as an argument.
        // https://docs.microsoft.com/en-us/dotnet/api/system.runtime.compilerservices.callermembernameattribute?redirectedfrom=MSDN&view=net-5.0        
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local so that an unsubscribe between the check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        string _sendLogValue = "";
        public string SendLogValue
        {
            get
            {
                return _sendLogValue;
            }
            set
            {
                _sendLogValue = value;
                this.OnPropertyChanged("SendLogValue");
            }
        }
        //========================================================================================================       
        public UCM_RealTimeLogMainWindow()
        {
            InitializeComponent();

            // Setting the DataContext to the window lets XAML bindings such as SendLogValue
            // resolve against this class.
            this.DataContext = this;
        }
        //========================================================================================================       
        private void _btn_LogSend_Click(object sender, RoutedEventArgs e)
        {
            // Only a Button whose Name equals that of _btn_LogSend sends the log. Other buttons
            // are only written to the console, and non-button senders are ignored.
            if (sender is Button)
            {
                Button btn = sender as Button;

                Console.WriteLine(string.Format(" Button Press :>> [{0}]", btn.Content));

                if (btn.Name == this._btn_LogSend.Name)
                {
                    SendLogging(SendLogValue);
                }
            }
        }

        private void SendLogging(string val)
        {
            Console.WriteLine("\t SendLogValue :>> [" + val + "]");

            // UI element accessible by buttons
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                
                delegate ()
                {
                    // If the logging control is absent, the text is only written to the console.
                    if (this._ucRealTimeLogging != null)
                    {
                        this._ucRealTimeLogging.AddLog(val);
                    }
                }));
        }
    }
}
