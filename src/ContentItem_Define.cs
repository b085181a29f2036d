using System;

namespace Main_App
{
    /// <summary>
    /// What a docked content view does. SIMPLE, NODE and GRAPH are also the codes 1, 2 and 3 of the
    /// device's fixed-content table.
    /// </summary>
    [Serializable]
    public enum DevOprMode
    {
        SIMPLE = 1,
        NODE = 2,
        GRAPH = 3,
        REGISTER,
        PARAMETER,
        PANEL_TEST,
        SCREEN,
        FW_DOWNLOAD,
        DAEMON_DEV,
    }

    /// <summary>
    /// A content made by the user (IS_DEFAULT) or from the device's fixed-content table, with the
    /// admin or the customer header.
    /// </summary>
    [Serializable]
    public enum ContentType
    {
        IS_DEFAULT = 0,
        IS_FIXED_CONTENT_SPEC,
        IS_FIXED_CONTENT_SPEC_CUSTOMER,
    }

    [Serializable]
    public enum ContentVisibility
    {
        VISIBLE = 0,
    }

    /// <summary>
    /// SERIES_GRAPH and TIME_GRAPH are the codes 0 and 1 of the fixed-content table.
    /// </summary>
    [Serializable]
    public enum GraphPrioty
    {
        SERIES_GRAPH = 0,
        TIME_GRAPH = 1,
        Bar,
    }

    /// <summary>
    /// Kinds of default document; the first four have a folder under DefaultDocument.
    /// </summary>
    [Serializable]
    public enum DocFileType
    {
        UNKNOWN = 0,
        TUNING_PARAM,
        REGISTER,
        PANEL_TEST,
        CMD_MAXIMUM,
    }
}
