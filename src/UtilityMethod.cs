/*
 * Gathers separate helpers: a serializer-based deep copy, member-name extraction from a lambda, a
 * fixed warning box, rounding of lengths to an alignment, and duplicate-free naming. The naming
 * helpers work together: getCompleteContentName appends a '-(n)' suffix,
 * getExcludedDuplicateNameNumber strips one, and getAvailableContentTitleName uses both to find
 * the first free numbered name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Main_App
{
    public static class UtilityMethod
    {
        /// <summary>
        /// Round-trips obj through BinaryFormatter in memory. On any failure, such as a type not
        /// marked serializable, it returns obj itself, so the result may share state with the
        /// input.
        /// </summary>
        public static T DeepClone<T>(this T obj)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                try
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Serialize(ms, obj);

                    ms.Position = 0;

                    return (T)(formatter.Deserialize(ms));
                }
                catch
                {
                    return obj;
                }
            }
        }


        // https://stackoverflow.com/questions/671968/retrieving-property-name-from-lambda-expression
        public static string GetMemberName<T>(Expression<Func<T>> memberExpression)
        {
            // Only a member-access body works, such as () => item.Name returning "Name"; any other
            // body throws InvalidCastException.
            MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
            return expressionBody.Member.Name;
        }

        public static void DeviceNotConnectMessageBoxOut(object sender)
        {
            System.Windows.MessageBox.Show(
                "Device is not connected",
                "Interface Warning",
                System.Windows.MessageBoxButton.OK,
                System.Windows.MessageBoxImage.Warning
                );
        }

        /// <summary>
        /// Rounds up to the next multiple: 10 with size 4 gives remain 2 and result 12, while 8
        /// stays 8. A size of 0 throws DivideByZeroException.
        /// </summary>
        public static UInt32 get_Alignment_Increase(UInt32 real_Length, UInt32 AlignmentSize)
        {
            UInt32 ratio = real_Length / AlignmentSize;
            UInt32 remain = real_Length - ratio * AlignmentSize;
            UInt32 retValue = real_Length;

            if (remain != 0)
            {
                retValue += AlignmentSize - remain;
            }
            return retValue;
        }
        /// <summary>
        /// Rounds down to a multiple by rounding up and then stepping back one size: 10 gives 12
        /// then 8, 3 gives 4 then 0, and exact multiples are unchanged.
        /// </summary>
        public static UInt32 get_Alignment_Decrease(UInt32 real_Length, UInt32 AlignmentSize = 4)
        {
            UInt32 ratio = real_Length / AlignmentSize;
            UInt32 remain = real_Length - ratio * AlignmentSize;
            UInt32 retValue = real_Length;

            if (remain != 0)
            {
                retValue += AlignmentSize - remain;

                if (retValue >= AlignmentSize)
                {
                    retValue -= AlignmentSize;
                }
            }
            return retValue;
        }

        public static readonly string EXIST_NAME_ADD_HEAD = "-(";
        public static readonly string EXIST_NAME_ADD_TAIL = ")";
        public static string getCompleteContentName(string titleName, int num)
        {
            if (num == 0)
            {
                return titleName;
            }
            return titleName + EXIST_NAME_ADD_HEAD + num.ToString() + EXIST_NAME_ADD_TAIL;
        }
        public static string getExcludedDuplicateNameNumber(string modifiedTitle)
        {
            // Split treats '-' and '(' as separate delimiters, not as one sequence. For 'Cell-(2)'
            // the pieces are 'Cell', '' and '2)'; the last gives 2, and the 4-character suffix is
            // cut to leave 'Cell'.
            string[] sptchk = modifiedTitle.Split(EXIST_NAME_ADD_HEAD.ToCharArray());
            string retOriginalTitleName = modifiedTitle;

            if (sptchk.Length > 1)
            {
                try
                {
                    string postFix = sptchk[sptchk.Length - 1].Replace(EXIST_NAME_ADD_TAIL, "");
                    // If the last piece is not a decimal number, the conversion throws and the
                    // title is returned unchanged.
                    long num = System.Convert.ToInt64(postFix, 10);

                    int totalPostFixs = postFix.Length
                        + EXIST_NAME_ADD_HEAD.Length
                        + EXIST_NAME_ADD_TAIL.Length;

                    int originTitleEndIdx = modifiedTitle.Length - totalPostFixs - 1;
                    retOriginalTitleName = modifiedTitle.Remove(originTitleEndIdx + 1, totalPostFixs);
                }
                catch
                {
                    // - ()의 형태를 인식했지만 번호 부여가 올바르게 되지 않은 경우임.

                    // 형 변환에 실패한 경우는 그냥 원래 형태가 아닌 (-( 의 형태가 일반 객체 이름에 포함된 경우.임.
                    // 그래서 아예 형 변환의 실패에 관련된 오류 핸들처를 별도로 구현함.

                    System.Console.WriteLine("----------------------------------------");
                    System.Console.WriteLine("Invalid ModifiedTitleName Numbering");
                    System.Console.WriteLine("----------------------------------------");
                }

            }
            return retOriginalTitleName;
        }
        public static string getAvailableContentTitleName(List<string> existNames, string titleName)
        {
            int num = 0;
            // The stripped title is used only when numbering; the first checks compare the title
            // as passed.
            string ReTitleName = getExcludedDuplicateNameNumber(titleName);
            //+-(2)를 원본 이름에 더하는 경우 제거...

            // 이름 겹침 체크..
            if (existNames == null) return getCompleteContentName(titleName, num);
            if (existNames.Count <= 0) return getCompleteContentName(titleName, num);
            if (existNames.Contains(getCompleteContentName(titleName, num)) == false)
            {
                return getCompleteContentName(titleName, num);
            }
            // 이상 없음..
            num = 1;
            // 이름이 존재할때는.
            int LimitRange = 60000; // 반복실행 제한 6만번까지..
            // Example: with 'Cell' and 'Cell-(1)' existing and title 'Cell', number 1 is taken and
            // 'Cell-(2)' is returned. After 60000 tries the name gets '(ERR)' and is returned
            // without a further check.
            while (existNames.Contains(getCompleteContentName(ReTitleName, num)))
            {
                if (num >= LimitRange)
                {
                    ReTitleName += "(ERR)";
                    break;
                }
                num++;
            }
            return getCompleteContentName(ReTitleName, num);
        }


        // 같은 옵션 혹은 문자열에 대해
        //      _간 중복이 발생할 경우,
        //      -(2) 의 형태에 문자열만 추가하여 중복을 회피시킴.
        // 중복이 이미 발생한 경우에도
        //      -(숫자)의 형태를 파싱하여
        //      원래의 문자열이 유지될 수 있도록 함.
        public static string get_NonRecurringString(List<string> existStrings, string wantStr)
        {
            //원하는 원본 문자열
            string destStr = wantStr;
            // This pair builds suffixes like 'Opt- (1)', with a space, unlike the '-(' used by the
            // methods above.
            string hf = "- (";
            string ef = ")";

            foreach (var existStr in new List<string>(existStrings))
            {
                int beforeIndex = 0;
                string compStr = "";

                if (existStr.Contains(hf))
                {
                    // The base is the text before the last '- (', so 'Opt- (1)' compares as 'Opt'.
                    beforeIndex = existStr.LastIndexOf(hf);
                    compStr = existStr.Substring(0, beforeIndex);
                }
                else
                {
                    compStr = existStr;
                }

                if (compStr == wantStr)
                {
                    string originStr = wantStr;
                    bool state = true;
                    int idx = 0;
                    destStr = wantStr;


                    // Counts up from the plain string until a free name appears: with 'Opt' and
                    // 'Opt- (1)' present, the result is 'Opt- (2)'. If no existing base equals
                    // wantStr, wantStr is returned unchanged.
                    while (state)
                    {
                        if (existStrings.Contains(destStr))
                        {
                            idx++;
                            destStr = originStr + hf + idx.ToString() + ef;
                        }
                        else
                        {
                            state = false;
                        }
                    }
                }
            }

            return destStr;
        }
    }
}
