using System;
using System.Collections.Generic;

namespace Main_App
{
    [Serializable]
    public enum ParamObjectMakeRes
    {
        Success, Fail
    }

    /// <summary>
    /// AddrStart and AddrEnd bracket the address kinds, so a kind is an address only when it lies
    /// strictly between them; add new address kinds inside that range.
    /// </summary>
    [Serializable]
    public enum ParamValueType
    {
        boolean, // Bool Type
        str, // String or Api Func Name
        dec, // Number
        user, // if Rom variable
        hex, // if Address type
        exc, // Custom Type for enum
        Base, // Binary Flag Base, for decimal and hex both
        RwProp, // ReadOnly
        AddrStart, // Address Marginal start
        AddrFr,
        AddrTmp16,
        AddrTmp32,
        AddrSig,
        AddrRef,
        AddrJitMin,
        AddrJitMax,
        AddrTole,
        AddrResNode,
        AddrOfst,
        AddrEmptyTolerance,
        AddrEmptyJitDiff,
        AddrEnd,
        PanelResult,
        NearFarResult
    }

    [Serializable]
    public enum MemoryType
    {
        /// <summary>
        /// FW 내부 데이터 ROM/RAM 구분 기능 상시 하부 단위 적용
        /// </summary>
        RAM,
        FLASH,
        SPECIFIC,
    }


    [Serializable]
    public enum ParamIdx
    {
        /// <summary>
        /// Numbering starts at 1, and PARAM_IDX_END is one past the last field, so the field count
        /// is PARAM_IDX_END minus 1, which is 12.
        /// </summary>
        TYPE = 1, // full text stream
        BYTESIZE, // full text stream
        NAME, // full text stream
        RW_PROP, // param object data vital option
        ADDR_DEFAULT, // param object data
        ADDR_STORE, // param object data
        ADDR_APPLY, // param object data
        VALUE, // full text stream
        DESC, // full text stream
        NOTE, // full text stream
        VAL_EDIT_MIN, // full text stream (operator lowlimit only)
        VAL_EDIT_MAX, // full text stream (unused)
        PARAM_IDX_END
    }

    [Serializable]
    public struct ParamErrorInfo
    {
        public string Type;
        public string Message;
    }

    [Serializable]
    public struct ParamTextStream
    {
        public string IdxString;
        public string ParamTextStreamPropKeyName;
        public string Address_Apply;
        public string Address_Store;
        public string Address_Default;
        public string AddrString;
        public string ObjectString;
    }

    /// <summary>
    /// 에러 사항은 다음과 같다.(주석 및 각각의 descript 파일 참조)
    /// </summary>
    [Serializable]
    public struct InvalidParamVariable
    {
        public string ViewName;
        public ParamStream Param;
        public ParamErrorInfo ErrorInfo;
    }

    /// <summary>
    /// Unknown is 0 and means no export type has been chosen.
    /// </summary>
    public enum ParamBinExportType
    {
        Unknown = 0,
        BinaryMerge,
        CurrentFirmware
    }

    internal static class PropertyControls
    {
        /// <summary>
        /// Static and never initialised here, so it is null until something assigns it.
        /// </summary>
        public static Dictionary<string, RegisterHexEditorResources> controls;
    }


    [Serializable]
    public enum PARAM_AREA_SEL
    {
        Default = 0,
        Stored,
        Ram
    }
}
