/*
 * Extension methods on string that pull out, remove or replace text found by marker strings. The
 * delimiter methods find a left marker, search for a right marker starting just after it, and act
 * on the span between them. The line methods find a marker, split the rest of the text from that
 * point into lines, and skip or pick lines counted from the matching one. The methods share no
 * state, and they report failure in different ways: null, an empty string, an empty collection, or
 * false with the ref output left as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AlvoTec.StringHel
{
    public static class StringHelper
    {
        /// <summary>
        /// 取全部匹配字符段
        /// </summary>
        /// <param name="str"></param>
        /// <param name="leftStr"></param>
        /// <param name="rightStr"></param>
        /// <param name="ignoreCase"></param>
        /// <returns></returns>
        public static List<string> BetweenArr(this string str, string leftStr, string rightStr, bool ignoreCase = false)
        {
            if (str == null || str.Length == 0)
            {
                // A null or empty input gives null rather than an empty list.
                return null;
            }

            // Case-sensitive searches compare by the current culture, but ignoreCase switches to
            // an ordinal comparison, so the two modes can differ in more than letter case.
            StringComparison comparison = StringComparison.CurrentCulture;
            if (ignoreCase)
            {
                comparison = StringComparison.OrdinalIgnoreCase;
            }

            List<string> items = new List<string>();

            int index = str.IndexOf(leftStr, comparison);

            if (index == -1)
            {
                // Null comes back only when the left marker never occurs; if it occurs but no
                // right marker follows, the result is an empty list.
                return null;
            }

            while (index != -1)
            {
                int leftStartIndex = index + leftStr.Length; //左边匹配串结束索引
                int rightIndex = str.IndexOf(rightStr, leftStartIndex, comparison); //右边串的开始位置

                if (rightIndex == -1)
                {
                    break;
                }

                items.Add(str.Substring(leftStartIndex, rightIndex - leftStartIndex));

                // The next left search starts at the right marker itself, so a marker used as both
                // delimiters is reused: "|a|b|" with "|" and "|" gives "a", then "b".
                index = str.IndexOf(leftStr, rightIndex, comparison);
            }

            return items;
        }

        /// <summary>
        /// 删除执行一下后的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="theStr"></param>
        public static bool DelSpecifyTheLineOrNexLine(this string str, string theStr, ref string newStr)
        {
            int index = str.IndexOf(theStr);
            if (index == -1)
            {
                return false;
            }

            // Text before the match is kept, including anything earlier on the matching line.
            StringBuilder sb = new StringBuilder(str.Substring(0, index));


            // Segment 0 is the matching line from the match onward and segment 1 is the next line,
            // and both are dropped. For "A\r\nKEY1\r\nB\r\nC" and "KEY", the result is "A\r\n"
            // plus "C" and a line break.
            string[] strArr = str.Substring(index, str.Length - index).Split(new string[] { "\r\n" }, StringSplitOptions.None);

            if (strArr.Length > 2)
            {
                for (int i = 2; i < strArr.Length; i++)
                {
                    // AppendLine adds Environment.NewLine after every kept line, the last one
                    // included, so the output ends with a line break even when the input did not.
                    sb.AppendLine(strArr[i]);
                }
                newStr = sb.ToString();
                return true;
            }
            // With two or fewer segments nothing follows the next line, and newStr keeps its
            // value.
            return false;
        }

        /// <summary>
        /// 取下一行的字符
        /// </summary>
        /// <param name="str"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static string GetStrNexLine(this string str, string target)
        {
            int index = str.IndexOf(target);
            if (index == -1)
            {
                return null;
            }

            // Splitting on "\n" alone means that in CRLF text the returned line keeps its trailing
            // '\r'.
            string[] strArr = str.Substring(index, str.Length - index).Split(new string[] { "\n" }, StringSplitOptions.None);
            if (strArr.Length > 1)
            {
                return strArr[1];
            }

            // Null when the match is on the last line.
            return null;
        }

        /// <summary>
        /// 删除指定行x行后的数据
        /// </summary>
        /// <param name="str"></param>
        /// <param name="theStr"></param>
        /// <param name="xNumber"></param>
        /// <returns></returns>
        public static bool DelSpecifyTheLineOrNexLinexNum(this string str, string theStr, ref string newStr, int xNumber)
        {
            int index = str.IndexOf(theStr);
            if (index == -1)
            {
                return false;
            }

            StringBuilder sb = new StringBuilder(str.Substring(0, index));


            string[] strArr = str.Substring(index, str.Length - index).Split(new string[] { "\r\n" }, StringSplitOptions.None);

            // Skips the matching line plus xNumber following lines. With four segments and xNumber
            // 2, only segment 3 is kept. With xNumber 3 the loop adds nothing, so the result is
            // just the prefix and the method still returns true.
            if (strArr.Length > 1 && strArr.Length >= xNumber + 1)
            {
                for (int i = xNumber + 1; i < strArr.Length; i++)
                {
                    sb.AppendLine(strArr[i]);
                }
                newStr = sb.ToString();
                return true;
            }

            // When xNumber reaches past the end, this drops only the matching line and the next
            // one, the same as DelSpecifyTheLineOrNexLine.
            if (strArr.Length > 2)
            {
                for (int i = 2; i < strArr.Length; i++)
                {
                    sb.AppendLine(strArr[i]);
                }
                newStr = sb.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 取指定行及其后第二行
        /// </summary>
        /// <param name="str"></param>
        /// <param name="theStr"></param>
        public static Dictionary<string, string> GetSpecifyTheLineOrNexLine(this string str, string theStr)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            int index = str.IndexOf(theStr);
            if (index == -1)
            {
                return dic;
            }

            string[] strArr = str.Substring(index, str.Length - index).Split(new string[] { "\r\n" }, StringSplitOptions.None);

            if (strArr.Length > 2)
            {
                // The key is the matching line from the match onward and the value is the line two
                // below it; the line directly after is skipped. Only one entry is ever added, and
                // an absent marker or too few lines gives an empty dictionary.
                dic.Add(strArr[0], strArr[2]);
            }

            return dic;
        }

        /// <summary>
        /// 返回截取字符
        /// </summary>
        /// <param name="str"></param>
        /// <param name="leftStr"></param>
        /// <param name="rightStr"></param>
        /// <param name="ignoreCase"></param>
        /// <returns></returns>
        public static string Between(this string str, string leftStr, string rightStr, bool ignoreCase = false)
        {
            StringComparison comparison = StringComparison.CurrentCulture;
            if (ignoreCase)
            {
                comparison = StringComparison.OrdinalIgnoreCase;
            }

            int index = str.IndexOf(leftStr, comparison);

            if (index == -1)
            {
                // Gives an empty string rather than null when either marker is missing, the same
                // result as an empty span such as "[]".
                return "";
            }

            int leftStartIndex = index + leftStr.Length; //左边匹配串结束索引
            int rightIndex = str.IndexOf(rightStr, leftStartIndex, comparison); //右边串的开始位置

            if (rightIndex == -1)
            {
                return "";
            }

            // Only the first left marker and the first right marker after it are used: "k=[v];[w]"
            // with "[" and "]" gives "v".
            return str.Substring(leftStartIndex, rightIndex - leftStartIndex);
        }

        /// <summary>
        /// 字符替换，左匹配字 ，右匹配字
        /// </summary>
        /// <param name="str"></param>
        /// <param name="newStr"></param>
        /// <param name="leftStr"></param>
        /// <param name="rightStr"></param>
        /// <param name="ignoreCase"></param>
        /// <returns></returns>
        public static string SubstitutionSpecifyLocation(this string str, string newStr, string leftStr, string rightStr, bool ignoreCase = false)
        {
            StringComparison comparison = StringComparison.CurrentCulture;
            if (ignoreCase)
            {
                comparison = StringComparison.OrdinalIgnoreCase;
            }

            int index = str.IndexOf(leftStr, comparison);

            if (index == -1)
            {
                // A missing marker returns an empty string, not the original text.
                return "";
            }

            int leftStartIndex = index + leftStr.Length; //左边匹配串结束索引
            int rightIndex = str.IndexOf(rightStr, leftStartIndex, comparison); //右边串的开始位置

            if (rightIndex == -1)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();

            // Both markers are kept and only the span between them is replaced: "a[x]b" with "y"
            // gives "a[y]b".
            sb.Append(str.Substring(0, leftStartIndex));
            sb.Append(newStr);
            sb.Append(str.Substring(rightIndex, str.Length - rightIndex));

            return sb.ToString();
        }

        /// <summary>
        /// 替换
        /// </summary>
        /// <param name="str"></param>
        /// <param name="newText"></param>
        /// <param name="strLeft"></param>
        /// <param name="strRight"></param>
        /// <param name="resultStr"></param>
        /// <returns></returns>
        public static bool FeatureSubstitution(this string str, string newText, string strLeft, string strRight, ref string resultStr)
        {
            // Uses the culture-sensitive default IndexOf and has no ignoreCase option.
            int leftIndex = str.IndexOf(strLeft);
            if (leftIndex == -1)
            {
                // On failure resultStr keeps whatever value the caller passed in.
                return false;
            }

            int rightStartIndex = leftIndex + strLeft.Length;   //左标记开始的位置
            int rightEndIndex = str.IndexOf(strRight, rightStartIndex);//表记结束的位置

            if (rightEndIndex == -1)
            {
                return false;
            }

            StringBuilder sb = new StringBuilder();
            // Unlike SubstitutionSpecifyLocation, this also replaces the markers: everything from
            // the left marker through the end of the right marker becomes newText, so "a[x]b" with
            // "y" gives "ayb".
            sb.Append(str.Substring(0, leftIndex));
            sb.Append(newText);
            sb.Append(str.Substring(rightEndIndex + strRight.Length, str.Length - rightEndIndex - strRight.Length));
            resultStr = sb.ToString();

            return true;
        }
    }
}
