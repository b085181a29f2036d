using System;

namespace Main_App
{
    /// <summary>
    /// A content view docked in the main window: it gets the communicator and its layout item from
    /// the window, and asks for communication through Evt_ContentItem_CommunicationRequest.
    /// </summary>
    public interface ICustomContent_Control
    {
        string DevelopModeTag { get; set; }

        /// <summary>
        /// True once the view's Loaded event has fired.
        /// </summary>
        bool CustomControlLoaded { get; set; }

        event EventHandler Evt_ContentItem_ConfigUpdate;
        event EventHandler Evt_ContentItem_CommunicationRequest;
        event EventHandler Evt_MainComm_AdditionalRequest;

        void SetITouchDelegator(ITouch_Communicator d);
        void SetUiLayoutDelegator(UiContentItemV6 _uiLayout);
        UiContentItemV6 GetUiContentItemDelegator();

        /// <summary>
        /// Takes the communicator's ResultCommCompleteEventArgs for a request this view sent.
        /// </summary>
        UiContentItemV6 SetResultOfCommunication(EventArgs arg, object extendedInfo = null);

        void ContentItem_WorkStop();
        void ContentItem_Refresh(UiContentItemV6 NewLayoutReg, bool reinit = false);
    }
}
