/*
 * Removes leading and trailing space characters from a string, one character at a time.
 */
using System.Collections.Generic;

namespace Main_App
{
    public static class StringUtility
    {
        /// <summary>
        /// Only ' ' is removed, not tabs or newlines; for example "  ab " returns "ab", and an
        /// all-space string returns empty. A null argument throws NullReferenceException.
        /// </summary>
        public static string getHeadTailSpaceModified(string org)
        {
            string retValue =  org;
            for(int cntIdx = 0; cntIdx< org.Length;cntIdx++)
            {
                char[] retChar = retValue.ToCharArray();
                if(retChar.Length > 0)
                {
                    if(retChar[0].ToString() == " ")
                    {
                        retValue = retValue.Remove(0, 1);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            string retValue_tail = retValue;
            // The loop is bounded by the head-trimmed length, which is enough passes to strip
            // every trailing space.
            for (int cntIdx = 0; cntIdx < retValue.Length; cntIdx++)
            {
                char[] retChar = retValue_tail.ToCharArray();
                if (retChar.Length > 0)
                {
                    if (retChar[retChar.Length - 1].ToString() == " ")
                    {
                        retValue_tail = retValue_tail.Remove(retChar.Length - 1, 1);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return retValue_tail;
        }
    }
}
