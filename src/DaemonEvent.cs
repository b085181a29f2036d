/*
 * Defines the event arguments the daemon raises toward the main window, plus a check that tells
 * whether an argument is one of them. Each request class takes its values in the constructor and
 * exposes them through properties with private setters, so handlers can read but not change them.
 * getConfirmResult answers true for the five request types below and false for any other
 * EventArgs.
 */
using System;

namespace Main_App
{
    /// <summary>
    /// The daemon panel buttons whose press the main window acts on.
    /// </summary>
    public enum DaemonButtonEventType
    {
        ContentUpdateStop,
        FW_Reset,
    }

    public static class DaemonEvent
    {
        /// <summary>
        /// Tests the types one after another; an instance of a class derived from any of the five
        /// also counts. A null argument matches no "is" test, so it yields false.
        /// </summary>
        public static bool getConfirmResult(EventArgs e)
        {
            bool res = false;
            if (e is DaemonDeviceSelectionRequest)
            {
                res = true;
            }
            else if (e is DaemonDevOprSetupItemUpdateRequest)
            {
                res = true;
            }
            else if (e is DaemonDevContentControlRequest)
            {
                res = true;
            }
            else if (e is DaemonConnectedDevRefreshRequest)
            {
                res = true;
            }
            else if (e is DaemonDevOprEventButtonOccurRequest)
            {
                res = true;
            }

            // Stays false when nothing matched, e.g. a plain EventArgs.
            return res;
        }
    }

    public class DaemonDeviceSelectionRequest : EventArgs
    {
        public bool DevIsActivate { get; private set; }

        public DaemonDeviceSelectionRequest(bool enable)
        {
            DevIsActivate = enable;
        }
    }

    public class DaemonDevContentControlRequest : EventArgs
    {
        public bool ParamStoreButtonState { get; private set; }

        public DaemonDevContentControlRequest(bool enable)
        {
            ParamStoreButtonState = enable;
        }
    }

    public class DaemonDevOprSetupItemUpdateRequest : EventArgs
    {
        /// <summary>
        /// Holds the result of UtilityMethod.DeepClone on the passed setup, not the passed object
        /// itself.
        /// </summary>
        public DevOprSetup SetupItems { get; private set; }
        public string DevPath { get; private set; }

        public DaemonDevOprSetupItemUpdateRequest(DevOprSetup setItems, string devPath)
        {
            SetupItems = UtilityMethod.DeepClone(setItems);
            DevPath = devPath;
        }
    }

    public class DaemonConnectedDevRefreshRequest : EventArgs
    {
        public bool RefreshEnable { get; private set; }

        public DaemonConnectedDevRefreshRequest(bool enable)
        {
            RefreshEnable = enable;
        }
    }

    public class DaemonDevOprEventButtonOccurRequest : EventArgs
    {
        public DaemonButtonEventType EventType { get; private set; }
        public string Desc { get; private set; }

        public DaemonDevOprEventButtonOccurRequest(DaemonButtonEventType btn_type, string desc)
        {
            EventType = btn_type;
            Desc = desc;
        }
    }
}
