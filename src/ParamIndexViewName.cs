/*
 * Maps each ParamIdx to the label shown for it. Any index without an entry, and PARAM_IDX_END
 * itself, reads as "Unknown".
 */
using System;
using System.Collections.Generic;

namespace Main_App
{
    public static class ParamIndexViewName
    {
        private static readonly string UnknownIndexString = "Unknown";
        private static readonly Dictionary<ParamIdx, string> idx_output = new Dictionary<ParamIdx, string>()
         {               
            { ParamIdx.TYPE, "Type" }//실제로 Display 돼는 String값을 활용한다
            , { ParamIdx.BYTESIZE, "Byte size" }
            , { ParamIdx.NAME, "Name" }//실제로 Display 돼는 String값을 활용한다
            , { ParamIdx.RW_PROP, "Read/Write Propertise" }
            , { ParamIdx.ADDR_DEFAULT, "Default Address" }
            , { ParamIdx.ADDR_STORE, "Store Address" }
            , { ParamIdx.ADDR_APPLY, "Apply Address" }
            , { ParamIdx.VALUE, "Value" }//실제로 Display 돼는 String값을 활용한다
            , { ParamIdx.DESC, "Description" }
            , { ParamIdx.NOTE, "Note" }//실제로 Display 돼는 String값을 활용한다
            , { ParamIdx.VAL_EDIT_MIN, "Value Range(Minimum)"}
            , { ParamIdx.VAL_EDIT_MAX, "Value Range(Maximum)"}
            , { ParamIdx.PARAM_IDX_END, "Unknown" }
         };
        /// <summary>
        /// Lookup never returns null. Indexes missing from the table fall back to
        /// UnknownIndexString.
        /// </summary>
        public static string getIdxString(ParamIdx search_idx)
        {
            string rtnStr = "";
            if(idx_output.TryGetValue(search_idx, out rtnStr) == false)
            {
                rtnStr =UnknownIndexString;
            }
            return rtnStr;
        }
    }
}
