/*
 * Extracts resume fields from flattened text using regular expressions and fixed keyword lists.
 * Every string method returns "" when nothing matches, and GetMatchIndex returns -1. Several
 * site-named methods just forward to a shared one, so changing the shared method changes all of
 * them. getName falls back to the raw HTML, and getNameForZhaoPin also falls back to the mail
 * subject.
 */
using System;
using System.Text.RegularExpressions;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// 各分析类共用的取值方法：标签定位，以及从简历文本中取姓名、邮箱、电话、出生日期、学历、工作起始年、公司等
    /// </summary>
    public class GetBaseInfo
    {
        //学历由高到低，取文本中出现的最高学历
        private static readonly string[] XueLiList = { "博士", "硕士", "MBA", "研究生", "本科", "大专", "专科", "中专", "中技", "高中", "初中" };

        /// <summary>
        /// Checked in this order on lowercased text, so a higher degree wins when several appear;
        /// text containing both master and bachelor gives 硕士.
        /// </summary>
        private static readonly string[,] XueLiEnglish = { { "doctor", "博士" }, { "ph.d", "博士" }, { "phd", "博士" }, { "master", "硕士" }, { "mba", "MBA" }, { "bachelor", "本科" }, { "associate", "大专" }, { "college", "大专" }, { "high school", "高中" } };

        /// <summary>
        /// A 19xx or 20xx year, a separator (年 . / -), a one- or two-digit month, then an optional
        /// separator and day with an optional 日. 1990年5月1日, 1990-05-01 and 1990.5 all match and are
        /// kept as written.
        /// </summary>
        private const string BirthDate = @"(19|20)[0-9]{2}(年|\.|/|-)[0-9]{1,2}((月|\.|/|-)([0-9]{1,2}日?)?)?";

        /// <summary>
        /// 正则 pattern 在 text 中第一次匹配的位置，没有匹配返回 -1
        /// </summary>
        public int GetMatchIndex(string pattern, string text)
        {
            // Used by getXueLi with its label, so labels are regex patterns.
            Match m = Regex.Match(text, pattern);
            return m.Success ? m.Index : -1;
        }

        #region 姓名
        public string getName(string sourceHtml, string getTxt)
        {
            //姓名：张三性别 / 姓名张三|男
            string name = Regex.Match(getTxt, @"姓名[：:]?([\u4e00-\u9fa5·]{2,4}?)(?=性别|男|女|\||$)").Groups[1].Value;
            if (name == "")
            {
                //<title>张三的简历</title>
                string title = Regex.Match(sourceHtml, @"<title>([^<]*)</title>", RegexOptions.IgnoreCase).Groups[1].Value;
                // The title fallback turns 张三的简历 into 张三.
                name = Regex.Match(title, @"([\u4e00-\u9fa5·]{2,4}?)的?简历").Groups[1].Value;
            }
            if (name == "")
            {
                //张三男|未婚|1990年5月生：姓名在 HTML 中取，从元素开头起，免得连上前一元素的文字（如 应聘职位：销售经理）
                name = Regex.Match(sourceHtml, @">(\s|&nbsp;)*([\u4e00-\u9fa5·]{2,4}?)(\s|&nbsp;|<[^>]*>)*(男|女)(\s|&nbsp;)*\|").Groups[2].Value;
            }
            return name;
        }

        public string getNameForZhaoPin(string sourceHtml, string getTxt, string subject)
        {
            // A null subject is treated as empty.
            string name = getName(sourceHtml, getTxt);
            if (name == "")
            {
                name = Regex.Match(subject ?? "", @"([\u4e00-\u9fa5·]{2,4}?)的?简历").Groups[1].Value;
            }
            return name;
        }
        #endregion

        #region 邮箱、电话、现居住地
        public string getEmail(string html)
        {
            return Regex.Match(html, @"[A-Za-z0-9_.\-]+@([A-Za-z0-9\-]+\.)+[A-Za-z]{2,4}").Value.Trim();
        }

        /// <summary>
        /// 纯文本中的电话：先取手机号，没有再取带区号的固定电话
        /// </summary>
        public string GetPhoneForClearTxt(string getTxt)
        {
            // A mobile number is 11 digits starting 13–19; a landline is 0, a 2–3 digit area code,
            // an optional hyphen and 7–8 digits. The lookarounds reject numbers inside longer
            // digit runs, so 电话010-12345678 gives 010-12345678.
            string phone = Regex.Match(getTxt, @"(?<![0-9])1[3-9][0-9]{9}(?![0-9])").Value;
            if (phone == "")
            {
                phone = Regex.Match(getTxt, @"(?<![0-9])0[0-9]{2,3}-?[0-9]{7,8}(?![0-9])").Value;
            }
            return phone;
        }

        /// <summary>
        /// 现居住地：标签后的两个汉字（与 zhilianResumeAnanly 取现居住地相同）
        /// </summary>
        public string GetA0112(string getTxt)
        {
            // Takes only the first two Chinese characters after the label, so 现居住地：上海市浦东 gives 上海.
            return Regex.Match(getTxt, @"(现居住地|居住地|现住址|所在地)[：:]?([\u4e00-\u9fa5]{2})").Groups[2].Value;
        }
        #endregion

        #region 出生日期
        //智联：1990年5月生
        public string getBirthForZhiLian(string getTxt)
        {
            // Group 1 leaves out 生, so 1990年5月生 gives 1990年5月.
            return Regex.Match(getTxt, @"((19|20)[0-9]{2}年[0-9]{1,2}月)生").Groups[1].Value;
        }

        public string getBirthForZhiLianNew(string getTxt)
        {
            return getBirthForOther(getTxt);
        }

        //前程无忧：(1990年5月1日)
        public string getBirthFor51job(string getTxt)
        {
            // Accepts ASCII or full-width parentheses, so (1990年5月1日) gives 1990年5月1日.
            return Regex.Match(getTxt, @"[\(（](" + BirthDate + @")[\)）]").Groups[1].Value;
        }

        public string getBirthChinahr(string getTxt)
        {
            return getBirthForOther(getTxt);
        }

        /// <summary>
        /// 出生日期/出生年月/生日 等标签后的日期
        /// </summary>
        public string getBirthForOther(string getTxt)
        {
            // Group 2 is the whole date after the label and an optional colon, so 出生年月：1990.05
            // gives 1990.05.
            return Regex.Match(getTxt, @"(出生日期|出生年月|出身年月|生日|出生)[：:]?(" + BirthDate + ")").Groups[2].Value;
        }
        #endregion

        #region 学历
        /// <summary>
        /// label（如 教育经历）之后出现的最高学历；没有 label 返回空
        /// </summary>
        public string getXueLi(string getTxt, string label)
        {
            // The degree search starts at the label's first match, so degrees mentioned before it
            // are ignored.
            int index = GetMatchIndex(label, getTxt);
            return index < 0 ? "" : getXueLiWgx2(getTxt.Substring(index));
        }

        public string getXueLiWgx(string getTxt, string label)
        {
            return getXueLi(getTxt, label);
        }

        public string getXueLiWgx1(string getTxt)
        {
            return getXueLiWgx2(getTxt);
        }

        public string getXueLiForChinaHr(string getTxt)
        {
            return getXueLiWgx2(getTxt);
        }

        public string getXueLiWgxjobcn1(string getTxt)
        {
            return getXueLiWgx2(getTxt);
        }

        /// <summary>
        /// 学历：标签的值为 未填写 时返回 未填写，否则取文本中出现的最高学历
        /// </summary>
        public string getXueLiWgx2(string getTxt)
        {
            // 未填写 after the 学历 label takes priority over any degree found in the text.
            if (Regex.IsMatch(getTxt, @"学历[：:]?未填写"))
            {
                return "未填写";
            }
            // The first list entry found anywhere wins, so text containing both 大专 and 本科 returns
            // 本科.
            foreach (string xl in XueLiList)
            {
                if (getTxt.IndexOf(xl) >= 0)
                {
                    return xl;
                }
            }
            return "";
        }

        public string getXueLiWgx2ForEnglish(string getTxt)
        {
            string lower = getTxt.ToLower();
            for (int i = 0; i < XueLiEnglish.GetLength(0); i++)
            {
                if (lower.IndexOf(XueLiEnglish[i, 0]) >= 0)
                {
                    return XueLiEnglish[i, 1];
                }
            }
            return "";
        }
        #endregion

        #region 工作经历：起始工作年份、公司
        /// <summary>
        /// 工作经历中最早的年份
        /// </summary>
        public string GetBeginWorkYear(string getTxt)
        {
            int year = 0;
            // Every year in the given text competes, whatever section it is in. For example,
            // 2015.3 and 2012年 give 2012, and the lookbehind skips years inside longer digit runs.
            foreach (Match m in Regex.Matches(getTxt, @"(?<![0-9])(19|20)[0-9]{2}(?=[年./\-])"))
            {
                int y = Convert.ToInt32(m.Value);
                if (year == 0 || y < year)
                {
                    year = y;
                }
            }
            return year == 0 ? "" : year.ToString();
        }

        public string GetBeginWorkYearForBZ(string getTxt)
        {
            return GetBeginWorkYear(getTxt);
        }

        /// <summary>
        /// 工作经历中第一个公司名（最近的工作单位）
        /// </summary>
        public string GetF4(string getTxt)
        {
            // Takes the shortest run of 2–40 Han characters, letters or brackets that ends in a
            // company suffix, starting at the leftmost possible position. A leading 至今 or 今 from a
            // date range is then removed, so 至今上海某某有限公司 gives 上海某某有限公司.
            string company = Regex.Match(getTxt, @"[\u4e00-\u9fa5A-Za-z（）()]{2,40}?(有限责任公司|有限公司|股份公司|集团|公司)").Value;
            return Regex.Replace(company, "^(至今|今)", "");
        }

        public string GetF4ForChinaHR(string getTxt)
        {
            return GetF4(getTxt);
        }

        public string GetF4ForJobcn(string getTxt)
        {
            return GetF4(getTxt);
        }
        #endregion
    }
}
