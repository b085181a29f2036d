/*
 * Declares a four-state result code and a serializable value kind whose unassigned MAX_TYPE takes
 * the next value, 3.
 */
using Main_App.OBRERIX_DEF;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    public enum AT_Result : int
    {
        AT_INIT = 0,
        AT_SUCCESS = 1,
        AT_FAIL = 2,
        AT_CANCEL = 3
    }

    [Serializable]
    public enum AddValType : int
    {
        NONE = 0,
        TIME = 1,
        AS_IT_IS = 2,
        MAX_TYPE
    }
}
