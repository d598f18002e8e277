/*
 * Rewrites SQL condition text with regular expressions that match whole words, ignoring case.
 */
using System;
using System.Text.RegularExpressions;
using System.Data.Common;
using MyHRDAL;

////系统SQl语句处理类////
namespace TelleLia.Pub
{
    public class HrRegex
    {
        public static string TransDept_code(string strPatCondition)
        {
            // The lookbehind skips names already qualified, so "dept_code='01' and
            // B01.DEPT_CODE='02'" becomes " A01.DEPT_CODE ='01' and B01.DEPT_CODE='02'".
            Regex regexDCode = new Regex(@"(?<!\.)\bDEPT_CODE\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (regexDCode.IsMatch(strPatCondition))
            {
                strPatCondition = regexDCode.Replace(strPatCondition, " A01.DEPT_CODE ");
            }
            return strPatCondition;
        }

        public static bool IsWholeMatch(string strSource, string strPattern)
        {
            // strPattern is inserted unescaped, so regex metacharacters in it keep their meaning.
            // The same holds in ReplaceWholeMatch, where $ in strNewValue also refers to groups.
            Regex regexInput = new Regex(@"\b" + strPattern + @"\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);

            return regexInput.IsMatch(strSource);
        }

        public static string ReplaceWholeMatch(string strSource, string strPattern, string strNewValue)
        {
            Regex regexInput = new Regex(@"\b" + strPattern + @"\b", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (regexInput.IsMatch(strSource))
                strSource = regexInput.Replace(strSource, strNewValue);

            return strSource;
        }
    }
}
