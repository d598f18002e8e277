/*
 * Builds a 14-digit name from the current time as yyMMddHHmmss plus two random digits, with each
 * part padded to two characters.
 */
using System;

namespace TelleLia.Resume.RecAnaly
{
    public class newResumeName
    {
        /// <summary>
        /// 生成新简历文件名称
        /// </summary>
        public string CreateResumeName()
        {
            string year = DateTime.Now.Year.ToString().Substring(2, 2);
            // Prefixing "00" and keeping the last two characters pads to two digits: month 3 gives
            // "003", then "03".
            string month = "00" + DateTime.Now.Month.ToString(); month = month.Substring(month.Length - 2, 2);
            string day = "00" + DateTime.Now.Day.ToString(); day = day.Substring(day.Length - 2, 2);
            string hour = "00" + DateTime.Now.Hour.ToString(); hour = hour.Substring(hour.Length - 2, 2);
            string minute = "00" + DateTime.Now.Minute.ToString(); minute = minute.Substring(minute.Length - 2, 2);
            string second = "00" + DateTime.Now.Second.ToString(); second = second.Substring(second.Length - 2, 2);
            Random rm = new Random();
            // Next(99) returns 0 to 98, so the suffix runs from 00 to 98; for example, 7 becomes
            // "07".
            string rm3 = "00" + rm.Next(99).ToString(); rm3 = rm3.Substring(rm3.Length - 2, 2);
            string fl = year + month + day + hour + minute + second + rm3;
            return fl;
        }
    }
}
