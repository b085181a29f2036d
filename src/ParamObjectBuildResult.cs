/*
 * Reports whether a parameter value could be built and which parameter column it came from.
 */
using System;
using System.Windows;

namespace Main_App
{
    [Serializable]
    public class ParamObjectBuildResult
    {
        public ParamObjectMakeRes Result { get; set; }
        private ParamIdx index;
        private string indexName;
        public ParamIdx Index
        {
            get { return index; }
            set 
            {
                index = value;
                // The display label is looked up again each time Index is set, so IndexName
                // follows Index.
                indexName = ParamIndexViewName.getIdxString(index);
            }
        }
        public string IndexName
        {
            get
            {
                if (indexName == null)
                {
                    return "";
                }
                return indexName;
            }
        }

        public ParamObjectBuildResult()
        {
            // A new result starts as a failure with the PARAM_IDX_END index, which reads as
            // "Unknown".
            Result = ParamObjectMakeRes.Fail;
            Index = ParamIdx.PARAM_IDX_END;
        }
    }
}
