/*
 * Declares an internal interface exposing a read-write dictionary of variableInfo entries keyed by
 * string.
 */
namespace Main_App.CustomVariable{
    interface VariableAttribute
    {
        System.Collections.Generic.Dictionary<string,variableInfo> items{get;set;}
    };
}
