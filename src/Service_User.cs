/*
 * Two plain data holders: an EventArgs subclass carrying a WPF Visibility value, and an option
 * record that bundles an int timeout, a RegisterVariables value and a Communication_Priorty, each
 * filled in by its constructor.
 */
using System;

namespace Main_App
{
    public class RegisterVisibleState_UpdateRequestItem : EventArgs 
    {
        public System.Windows.Visibility VisibleState;
        public RegisterVisibleState_UpdateRequestItem(System.Windows.Visibility visibleState)
        {
            VisibleState = visibleState;
        }
    }

    public class RegProp_OptionItem
    {
        /// <summary>
        /// The constructor stores upTimeout here unchanged, with no range check.
        /// </summary>
        public int update_interval_timeout;
        public RegisterVariables renewal_Items;
        public Communication_Priorty Priorty;

        public RegProp_OptionItem(int upTimeout, RegisterVariables renewal_items, Communication_Priorty priorty)
        {
            update_interval_timeout = upTimeout;
            renewal_Items = renewal_items;
            Priorty = priorty;
        }
    } 
}
