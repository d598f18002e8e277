/*
 * Turns the plain text of a resume into a row of ZPResumeInfo by finding known Chinese field
 * labels and cutting each value from just after its label up to the nearest later label. Each of
 * the three public parse methods fills one list of label positions, derives name, sex, birth,
 * contact, education and expectation values from it, then asks AnalyMain for a matching resume and
 * stops with SameResume and SameResumeID set when one exists. Otherwise it inserts the row, reads
 * back the new identity, updates that row with work-history and language text, and stores the full
 * text in ZPResumeInfo_3.
 */
using System;
using System.Data.SqlClient;
using System.Linq;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// Holds no state between calls except the two public fields. Each parse method creates its own
    /// label list, GetBaseInfo helper and data-access objects. Nothing in this class clears the two
    /// fields, so a caller that reuses an instance still sees a duplicate flag left by an earlier
    /// call unless it resets them itself. Every entry point returns true in two cases: a duplicate
    /// was found, or the insert produced an identity.
    /// </summary>
    public class Flag30ResumeAnanly
    {
        /// <summary>
        /// Set to true only when the duplicate check reports an existing resume. The method then
        /// returns true without inserting anything, so a caller must read this flag to tell a
        /// skipped duplicate from a new row.
        /// </summary>
        public bool SameResume = false;
        /// <summary>
        /// Receives the positive ID from the AnalyMain duplicate check together with SameResume. It
        /// keeps its initial 0 when the resume is new, because the check result is copied here only
        /// when it is greater than zero.
        /// </summary>
        public int SameResumeID = 0;
        /// <summary>
        /// Parses a resume whose name follows the label '标题:' (title) and writes it to the
        /// database. getSubject is used twice: it confirms name guesses and it is stored as the
        /// subject. getUser becomes OPName, and getDate becomes OPDate after being reformatted to
        /// 'yyyy-MM-dd HH:mm:ss'. Returns true for a detected duplicate or a successful insert.
        /// Returns false when an exception escapes or the insert gives no identity. Failures in the
        /// follow-up update are swallowed once the row exists.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string getSubject, string getDate, string strSource)//A60情况：提取51job_30网站 简历库的简历模板分析,无j解析程序
        {
            //定义常量
            try
            {
                // Supplies the label search GetMatchIndex and several extractors whose code is not
                // shown here. Every position it returns is used directly as an index into getTxt,
                // and a negative value is taken to mean the label is absent.
                GetBaseInfo baseInfo = new GetBaseInfo();
                ClearHtml clr = new ClearHtml();
                string strField = "";
                string strBody = "";

                //基本信息
                string strFlag_Account0 = "基本信息";//基本信息

                // These section headings (self-assessment, project experience, education,
                // certificates, language ability, IT skills, training) are searched only after the
                // main row has been inserted. They are then added to the boundary list, so the
                // work-experience and language extracts stop at the next section. The fields
                // computed before the insert do not use them.
                string strFlag_Account1 = "自我评价";//自我评价
                string strFlag_Account2 = "项目经验";//项目经验
                string strFlag_Account3 = "教育经历";//教育经历
                string strFlag_Account4 = "证书";//证书
                string strFlag_Account5 = "语言能力";//语言能力
                string strFlag_Account6 = "IT技能";//IT技能
                string strFlag_Account7 = "培训经历";//培训经历




                //取基本信息所在地址
                int ly_Account0 = baseInfo.GetMatchIndex(strFlag_Account0, getTxt);
                // Falls back to the alternative heading '个人信息' (personal information) when '基本信息'
                // (basic information) is missing, so the position stays negative only when neither
                // heading is present.
                if (ly_Account0 < 0)
                {
                    ly_Account0 = baseInfo.GetMatchIndex("个人信息", getTxt);
                }

                // Boundary list of FlagItem entries, one for each searched label, each holding the
                // label's position (Index) and its text (Value). A field value is cut from just
                // after its own label up to the smallest Index in this list that lies beyond that
                // label. Adding or removing a label here therefore changes where other fields end.
                // Entries with a negative Index have no effect, because every scan requires an
                // Index greater than a non-negative position.
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                // Labels that end with ':' count the colon in their length, so the extracted value
                // starts after the colon. For labels without one, the colon stays in the value and
                // the Replace calls after each cut remove it.
                string strFlag_A0101 = "标题:";//标题:
                string strFlag_A0104 = "性别:";//性别:
                string strFlag_A0109 = "居住地";//居住地
                string strFlag_A0117 = "工作年限";//工作年限
                string strFlag_A0116 = "户口";//户口
                string strFlag_A0123 = "目前年薪";//目前年薪
                string strFlag_A0111 = "地址";//地址
                string strFlag_A0105 = "邮编";
                string strFlag_A0133 = "家庭电话";//家庭电话
                string strFlag_A0113 = "移动电话";//移动电话
                string strFlag_A0182 = "个人主页";//个人主页
                string strFlag_A0112 = "公司电话";//公司电话
                string strFlag_A0185 = "传呼机";//传呼机
                string strFlag_A0179 = "证件类型";//证件类型
                string strFlag_A0183 = "证件号";//证件号
                string strFlag_A0196 = "毕业学校";//毕业学校
                string strFlag_A0118 = "最高学历:";//最高学历:
                string strFlag_A0138 = "联系电话";//联系电话
                string strFlag_A0107 = "年龄";//年龄
                string strFlag_A0122 = "工作类型";//工作类型
                string strFlag_A0115 = "教育程度";//教育程度
                string strFlag_A0203 = "期望职位";//期望职位
                string strFlag_A0201 = "期望薪资";//期望薪资
                string strFlag_A0210 = "期望工作地点";//期望工作地点
                string strFlag_A0190 = "期望行业";//期望行业
                string strFlag_A0188 = "职业专长";//职业专长
                string strFlag_A0186 = "电子邮箱";//电子邮箱
                string strFlag_A0139 = "电话";//电话
                string strFlag_A0202 = "求职意向";//求职意向
                string strFlag_A0213 = "到岗所需时间";//到岗所需时间
                string strFlag_A0108 = "出生日期:";//出生日期:
                string strFlag_A0110 = "现住址";//现住址
                string strFlag_A0197 = "专业";//专业
                string strFlag_A0106 = "出生年月";//出生年月
                string strFlag_A0127 = "出身年月";//出身年月
                string strFlag_A0213_1 = "工作经验";//工作经验
                string strFlag_A0197_1 = "学历以及专业";//学历以及专业
                string strFlag_A0184 = "E-mail";//E-mail
                string strFlag_A0155 = "原籍";//原籍
                string strFlag_A0145 = "信息反馈:";//信息反馈:
                string strFlag_A0157 = "民族";//民族
                string strFlag_A0196_1 = "毕业院校";//毕业院校
                string strFlag_A2901 = "自我评价";//自我评价
                string strFlag_A0214 = "教育背景";//教育背景
                string strFlag_A0214_1 = "教育经历";//教育经历
                string strFlag_A0216 = "项目经验";//项目经验
                string strFlag_A0214_2 = "语言能力";
                string strFlag_A0111_1 = "现居住地";//现居住地
                string strFlag_A0113_1 = "手机";//手机
                string strFlag_A0126 = "Email";//Email
                string strFlag_A0146 = "IT技能";//IT技能
                string strFlag_A0146_1 = "电子邮件";//电子邮件
                string strFlag_A0208 = "特长技能";//特长技能
                string strFlag_A0141 = "籍贯";//籍贯
                string strFlag_A0190_1 = "希望行业";//希望行业
                string strFlag_A0210_1 = "目标地点";//目标地点
                string strFlag_A0201_1 = "期望工资";//期望工资
                string strFlag_A0202_1 = "目标职能";//目标职能
                string strFlag_A0201_2 = "期望薪金";//期望薪金
                string strFlag_A0148 = "英语水平";//英语水平
                string strFlag_Account7_1 = "第一推荐人:";
                string strFlag_Account7_2 = "工作经历";//工作经历
                string strFlag_A0193_1 = "国籍";//国籍
                string strFlag_A0211 = "户口所在地";//户口所在地
                string strFlag_A0125 = "婚姻状况";//婚姻状况
                string strFlag_A0214_3 = "教育培训";//教育培训
                string strFlag_A0125_1 = "婚否";//婚否
                string strFlag_A0167 = "身高";//身高
                string strFlag_A0211_1 = "户籍";//户籍
                string strFlag_A0202_2 = "希望职能";//希望职能
                string strFlag_A0138_1 = "联系方式";//联系方式
                string strFlag_A0110_1 = "所在地区";//所在地区
                string strFlag_A0131 = "健康状况";//健康状况
                string strFlag_A0108_1 = "生日：";//生日：
                // The values after '公司:' (company) and '职位:' (position) feed F4 and A0206 when the
                // row is inserted. Only full-width colons are removed from these values, because
                // the ASCII colon is part of the label and has already been skipped.
                string strFlag_Account8_1 = "公司:";//公司:
                string strFlag_Account9_1 = "职位:";//职位:
                string strFlag_Account10_1 = "学校：";//学校：
                string strFlag_Account11_1 = "学校行业：";//学校行业：
                string strFlag_Account12_1 = "期望月薪：";//期望月薪：
                string strFlag_Account13_1 = "期望薪水";//期望薪水
                string strFlag_Account14_1 = "公司uyyttrrrreeeww：";





                // Finds the first date range in the text. The pattern is a four-digit year
                // starting with 1 or 2, an optional separator out of 年 . / -, optional month
                // digits and 月, then one to three range characters such as -, ～ or 至, then a
                // second date of the same shape, for instance 'YYYY.MM-YYYY.MM'. This position
                // anchors the search for the work-history heading below.
                int RLocation = baseInfo.GetMatchIndex("[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}", getTxt);//工作时间段
                // Each label is searched once and recorded whether or not it was found. The local
                // ly_ variable keeps the position for the field's own extraction, and the list
                // entry lets the label end the values of other fields.
                int ly_A0101 = baseInfo.GetMatchIndex(strFlag_A0101, getTxt);
                list.Add(new FlagItem(ly_A0101, strFlag_A0101));

                int ly_A0104 = baseInfo.GetMatchIndex(strFlag_A0104, getTxt);
                list.Add(new FlagItem(ly_A0104, strFlag_A0104));


                int ly_A0109 = baseInfo.GetMatchIndex(strFlag_A0109, getTxt);
                list.Add(new FlagItem(ly_A0109, strFlag_A0109));

                int ly_A0117 = baseInfo.GetMatchIndex(strFlag_A0117, getTxt);
                list.Add(new FlagItem(ly_A0117, strFlag_A0117));

                int ly_A0116 = baseInfo.GetMatchIndex(strFlag_A0116, getTxt);
                list.Add(new FlagItem(ly_A0116, strFlag_A0116));

                int ly_A0123 = baseInfo.GetMatchIndex(strFlag_A0123, getTxt);
                list.Add(new FlagItem(ly_A0123, strFlag_A0123));

                int ly_A0111 = baseInfo.GetMatchIndex(strFlag_A0111, getTxt);
                list.Add(new FlagItem(ly_A0111, strFlag_A0111));

                int ly_A0105 = baseInfo.GetMatchIndex(strFlag_A0105, getTxt);
                list.Add(new FlagItem(ly_A0105, strFlag_A0105));

                int ly_A0113 = baseInfo.GetMatchIndex(strFlag_A0113, getTxt);
                list.Add(new FlagItem(ly_A0113, strFlag_A0113));

                int ly_A0133 = baseInfo.GetMatchIndex(strFlag_A0133, getTxt);
                list.Add(new FlagItem(ly_A0133, strFlag_A0133));

                int ly_A0182 = baseInfo.GetMatchIndex(strFlag_A0182, getTxt);
                list.Add(new FlagItem(ly_A0182, strFlag_A0182));

                int ly_A0112 = baseInfo.GetMatchIndex(strFlag_A0112, getTxt);
                list.Add(new FlagItem(ly_A0112, strFlag_A0112));

                int ly_A0185 = baseInfo.GetMatchIndex(strFlag_A0185, getTxt);
                list.Add(new FlagItem(ly_A0185, strFlag_A0185));

                int ly_A0179 = baseInfo.GetMatchIndex(strFlag_A0179, getTxt);
                list.Add(new FlagItem(ly_A0179, strFlag_A0179));

                int ly_A0183 = baseInfo.GetMatchIndex(strFlag_A0183, getTxt);
                list.Add(new FlagItem(ly_A0183, strFlag_A0183));

                int ly_A0196 = baseInfo.GetMatchIndex(strFlag_A0196, getTxt);
                list.Add(new FlagItem(ly_A0196, strFlag_A0196));

                int ly_A0118 = baseInfo.GetMatchIndex(strFlag_A0118, getTxt);
                list.Add(new FlagItem(ly_A0118, strFlag_A0118));

                int ly_A0138 = baseInfo.GetMatchIndex(strFlag_A0138, getTxt);
                list.Add(new FlagItem(ly_A0138, strFlag_A0138));

                int ly_A0107 = baseInfo.GetMatchIndex(strFlag_A0107, getTxt);
                list.Add(new FlagItem(ly_A0107, strFlag_A0107));

                int ly_A0122 = baseInfo.GetMatchIndex(strFlag_A0122, getTxt);
                list.Add(new FlagItem(ly_A0122, strFlag_A0122));

                int ly_A0115 = baseInfo.GetMatchIndex(strFlag_A0115, getTxt);
                list.Add(new FlagItem(ly_A0115, strFlag_A0115));

                int ly_A0203 = baseInfo.GetMatchIndex(strFlag_A0203, getTxt);
                list.Add(new FlagItem(ly_A0203, strFlag_A0203));

                int ly_A0201 = baseInfo.GetMatchIndex(strFlag_A0201, getTxt);
                list.Add(new FlagItem(ly_A0201, strFlag_A0201));

                int ly_A0210 = baseInfo.GetMatchIndex(strFlag_A0210, getTxt);
                list.Add(new FlagItem(ly_A0210, strFlag_A0210));

                int ly_A0190 = baseInfo.GetMatchIndex(strFlag_A0190, getTxt);
                list.Add(new FlagItem(ly_A0190, strFlag_A0190));

                int ly_A0188 = baseInfo.GetMatchIndex(strFlag_A0188, getTxt);
                list.Add(new FlagItem(ly_A0188, strFlag_A0188));

                int ly_A0186 = baseInfo.GetMatchIndex(strFlag_A0186, getTxt);
                list.Add(new FlagItem(ly_A0186, strFlag_A0186));

                int ly_A0139 = baseInfo.GetMatchIndex(strFlag_A0139, getTxt);
                list.Add(new FlagItem(ly_A0139, strFlag_A0139));

                int ly_A0202 = baseInfo.GetMatchIndex(strFlag_A0202, getTxt);
                list.Add(new FlagItem(ly_A0202, strFlag_A0202));

                int ly_A0213 = baseInfo.GetMatchIndex(strFlag_A0213, getTxt);
                list.Add(new FlagItem(ly_A0213, strFlag_A0213));

                int ly_A0108 = baseInfo.GetMatchIndex(strFlag_A0108, getTxt);
                list.Add(new FlagItem(ly_A0108, strFlag_A0108));

                int ly_A0110 = baseInfo.GetMatchIndex(strFlag_A0110, getTxt);
                list.Add(new FlagItem(ly_A0110, strFlag_A0110));

                int ly_A0197 = baseInfo.GetMatchIndex(strFlag_A0197, getTxt);
                list.Add(new FlagItem(ly_A0197, strFlag_A0197));

                int ly_A0106 = baseInfo.GetMatchIndex(strFlag_A0106, getTxt);
                list.Add(new FlagItem(ly_A0106, strFlag_A0106));

                int ly_Gj48_A0127 = baseInfo.GetMatchIndex(strFlag_A0127, getTxt);
                list.Add(new FlagItem(ly_Gj48_A0127, strFlag_A0127));

                int ly_A0197_1 = baseInfo.GetMatchIndex(strFlag_A0197_1, getTxt);
                list.Add(new FlagItem(ly_A0197_1, strFlag_A0197_1));

                int ly_A0184 = baseInfo.GetMatchIndex(strFlag_A0184, getTxt);
                list.Add(new FlagItem(ly_A0184, strFlag_A0184));

                int ly_A0155 = baseInfo.GetMatchIndex(strFlag_A0155, getTxt);
                list.Add(new FlagItem(ly_A0155, strFlag_A0155));

                int ly_A0145 = baseInfo.GetMatchIndex(strFlag_A0145, getTxt);
                list.Add(new FlagItem(ly_A0145, strFlag_A0145));

                int ly_Gj48_A0157 = baseInfo.GetMatchIndex(strFlag_A0157, getTxt);
                list.Add(new FlagItem(ly_Gj48_A0157, strFlag_A0157));

                int ly_A0196_1 = baseInfo.GetMatchIndex(strFlag_A0196_1, getTxt);
                list.Add(new FlagItem(ly_A0196_1, strFlag_A0196_1));

                int ly_A2901 = baseInfo.GetMatchIndex(strFlag_A2901, getTxt);
                list.Add(new FlagItem(ly_A2901, strFlag_A2901));

                int ly_A0214 = baseInfo.GetMatchIndex(strFlag_A0214, getTxt);
                list.Add(new FlagItem(ly_A0214, strFlag_A0214));

                int ly_A0214_1 = baseInfo.GetMatchIndex(strFlag_A0214_1, getTxt);
                list.Add(new FlagItem(ly_A0214_1, strFlag_A0214_1));

                int ly_A0216 = baseInfo.GetMatchIndex(strFlag_A0216, getTxt);
                list.Add(new FlagItem(ly_A0216, strFlag_A0216));

                int ly_A0214_2 = baseInfo.GetMatchIndex(strFlag_A0214_2, getTxt);
                list.Add(new FlagItem(ly_A0214_2, strFlag_A0214_2));

                int ly_A0111_1 = baseInfo.GetMatchIndex(strFlag_A0111_1, getTxt);
                list.Add(new FlagItem(ly_A0111_1, strFlag_A0111_1));

                int ly_A0113_1 = baseInfo.GetMatchIndex(strFlag_A0113_1, getTxt);
                list.Add(new FlagItem(ly_A0113_1, strFlag_A0113_1));

                // Searched in a lower-cased copy, so 'Email', 'EMAIL' and 'email' all count.
                // Lower-casing keeps the length of the string, so the position is also valid in
                // getTxt.
                int ly_A0126 = getTxt.ToLower().IndexOf("email");
                list.Add(new FlagItem(ly_A0126, strFlag_A0126));

                // The same case-insensitive search for the 'IT技能' (IT skills) heading, so 'it技能'
                // or 'It技能' also ends the field before it.
                int ly_A0146 = getTxt.ToLower().IndexOf("it技能");
                list.Add(new FlagItem(ly_A0146, strFlag_A0146));

                int ly_A0146_1 = baseInfo.GetMatchIndex(strFlag_A0146_1, getTxt);
                list.Add(new FlagItem(ly_A0146_1, strFlag_A0146_1));

                int ly_A0208 = baseInfo.GetMatchIndex(strFlag_A0208, getTxt);
                list.Add(new FlagItem(ly_A0208, strFlag_A0208));

                int ly_A0141 = baseInfo.GetMatchIndex(strFlag_A0141, getTxt);
                list.Add(new FlagItem(ly_A0141, strFlag_A0141));

                int ly_A0190_1 = baseInfo.GetMatchIndex(strFlag_A0190_1, getTxt);
                list.Add(new FlagItem(ly_A0190_1, strFlag_A0190_1));

                int ly_A0210_1 = baseInfo.GetMatchIndex(strFlag_A0210_1, getTxt);
                list.Add(new FlagItem(ly_A0210_1, strFlag_A0210_1));

                int ly_A0201_1 = baseInfo.GetMatchIndex(strFlag_A0201_1, getTxt);
                list.Add(new FlagItem(ly_A0201_1, strFlag_A0201_1));

                int ly_A0202_1 = baseInfo.GetMatchIndex(strFlag_A0202_1, getTxt);
                list.Add(new FlagItem(ly_A0202_1, strFlag_A0202_1));

                int ly_A0201_2 = baseInfo.GetMatchIndex(strFlag_A0201_2, getTxt);
                list.Add(new FlagItem(ly_A0201_2, strFlag_A0201_2));

                int ly_A0148 = baseInfo.GetMatchIndex(strFlag_A0148, getTxt);
                list.Add(new FlagItem(ly_A0148, strFlag_A0148));

                // '第一推荐人:' (first referee) is looked for only in this overload. Its value becomes
                // CVSource in the follow-up update and is not part of the insert.
                int ly_Account7_1 = baseInfo.GetMatchIndex(strFlag_Account7_1, getTxt);
                list.Add(new FlagItem(ly_Account7_1, strFlag_Account7_1));
                // m_gztime_ks holds the position of the work-history heading and m_gztime_zf that
                // of the work-experience heading. Both start at -1, meaning not found. The later
                // work-text extraction starts from ks and falls back to zf only when ks is not
                // positive.
                int m_gztime_ks = -1;
                int m_gztime_zf = -1;
                // Searches only the text before the first date range and takes the last heading
                // there. A heading word that appears after the dated entries begin, or inside an
                // 'XX至XX' span, is therefore never chosen. A date range at position 0 is ignored
                // because the test is > 0.
                if (RLocation > 0)//这里是为了用正则表达式查找的位置排除 XX至XX 这样出问题的
                {
                    // Example: '工作经历' (work history) occurs at 120 and at 900, and the first date
                    // range starts at 140. Substring(0, 140).LastIndexOf returns 120, the heading
                    // just above the first dated entry, and the occurrence at 900 is out of range.
                    m_gztime_ks = getTxt.Substring(0, RLocation).LastIndexOf(strFlag_Account7_2);
                    if (m_gztime_ks == -1)
                    {
                        m_gztime_ks = getTxt.Substring(0, RLocation).LastIndexOf(strFlag_A0213_1);
                        if (m_gztime_ks == -1)
                        {
                            string[] _getbodyKeyS3;
                            // Further headings meaning work background, history or résumé are
                            // tried in array order. The first one found above position 0 wins,
                            // even if another sits closer to the date range. All of them, like
                            // '工作经历' and '工作经验', are four characters long. That is why skipping
                            // strFlag_Account7_2.Length characters later lands just after
                            // whichever heading was found.
                            _getbodyKeyS3 = new string[] { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                            for (int i = 0; i < 6; i++)
                            {
                                int lys = getTxt.Substring(0, RLocation).LastIndexOf(_getbodyKeyS3[i].ToString());
                                if (lys > 0)
                                {
                                    m_gztime_ks = lys;
                                    break;
                                }
                            }
                        }
                    }
                    // When a date range exists, both markers take the same position, which may be
                    // -1. So the separate work-experience search below runs only when nothing was
                    // found before the dates.
                    m_gztime_zf = m_gztime_ks;
                }
                // Used when there is no date range, or no heading before it. The last '工作经历'
                // anywhere in the text is taken, which may still be -1.
                if (m_gztime_ks == -1)
                {
                    m_gztime_ks = getTxt.LastIndexOf(strFlag_Account7_2);
                }
                // Added unconditionally so the work-history heading ends any field placed before
                // it. A -1 entry changes nothing.
                list.Add(new FlagItem(m_gztime_ks, strFlag_Account7_2));
                // Reached only when zf is still -1. The '工作经验' (work experience) position is then
                // looked up on its own and added to the list. A position shared with ks is not
                // added a second time.
                if (m_gztime_zf == -1)
                {
                    if (ly_A0202 > 0)
                    {
                        // When the '求职意向' (job intention) heading exists, the first '工作经验' after
                        // it is taken, so an occurrence before that heading is passed over.
                        // Otherwise the last occurrence in the text is used. Either result may be
                        // -1.
                        m_gztime_zf = getTxt.IndexOf(strFlag_A0213_1, ly_A0202);
                        list.Add(new FlagItem(m_gztime_zf, strFlag_A0213_1));
                    }
                    else
                    {
                        m_gztime_zf = getTxt.LastIndexOf(strFlag_A0213_1);
                        list.Add(new FlagItem(m_gztime_zf, strFlag_A0213_1));
                    }
                }
                // The order in which labels enter the list does not matter, because every boundary
                // scan takes the minimum qualifying Index over the whole list.
                int ly_A0193_1 = baseInfo.GetMatchIndex(strFlag_A0193_1, getTxt);
                list.Add(new FlagItem(ly_A0193_1, strFlag_A0193_1));

                int ly_A0211 = baseInfo.GetMatchIndex(strFlag_A0211, getTxt);
                list.Add(new FlagItem(ly_A0211, strFlag_A0211));

                int ly_A0125 = baseInfo.GetMatchIndex(strFlag_A0125, getTxt);
                list.Add(new FlagItem(ly_A0125, strFlag_A0125));

                int ly_A0214_3 = baseInfo.GetMatchIndex(strFlag_A0214_3, getTxt);
                list.Add(new FlagItem(ly_A0214_3, strFlag_A0214_3));

                int ly_A0125_1 = baseInfo.GetMatchIndex(strFlag_A0125_1, getTxt);
                list.Add(new FlagItem(ly_A0125_1, strFlag_A0125_1));

                int ly_A0167 = baseInfo.GetMatchIndex(strFlag_A0167, getTxt);
                list.Add(new FlagItem(ly_A0167, strFlag_A0167));

                int ly_Gj48_A0211 = baseInfo.GetMatchIndex(strFlag_A0211_1, getTxt);
                list.Add(new FlagItem(ly_Gj48_A0211, strFlag_A0211_1));

                int ly_A0202_2 = baseInfo.GetMatchIndex(strFlag_A0202_2, getTxt);
                list.Add(new FlagItem(ly_A0202_2, strFlag_A0202_2));

                int ly_A0138_1 = baseInfo.GetMatchIndex(strFlag_A0138_1, getTxt);
                list.Add(new FlagItem(ly_A0138_1, strFlag_A0138_1));

                int ly_A0110_1 = baseInfo.GetMatchIndex(strFlag_A0110_1, getTxt);
                list.Add(new FlagItem(ly_A0110_1, strFlag_A0110_1));

                int ly_A0131 = baseInfo.GetMatchIndex(strFlag_A0131, getTxt);
                list.Add(new FlagItem(ly_A0131, strFlag_A0131));

                int ly_Account1_1 = baseInfo.GetMatchIndex(strFlag_A0108_1, getTxt);
                list.Add(new FlagItem(ly_Account1_1, strFlag_A0108_1));

                int ly_Account8_1 = baseInfo.GetMatchIndex(strFlag_Account8_1, getTxt);
                list.Add(new FlagItem(ly_Account8_1, strFlag_Account8_1));

                int ly_Account9_1 = baseInfo.GetMatchIndex(strFlag_Account9_1, getTxt);
                list.Add(new FlagItem(ly_Account9_1, strFlag_Account9_1));

                int ly_Account10_1 = baseInfo.GetMatchIndex(strFlag_Account10_1, getTxt);
                list.Add(new FlagItem(ly_Account10_1, strFlag_Account10_1));

                int ly_Account11_1 = baseInfo.GetMatchIndex(strFlag_Account11_1, getTxt);
                list.Add(new FlagItem(ly_Account11_1, strFlag_Account11_1));

                int ly_Account12_1 = baseInfo.GetMatchIndex(strFlag_Account12_1, getTxt);
                list.Add(new FlagItem(ly_Account12_1, strFlag_Account12_1));

                int ly_Account13_1 = baseInfo.GetMatchIndex(strFlag_Account13_1, getTxt);
                list.Add(new FlagItem(ly_Account13_1, strFlag_Account13_1));

                int ly_Account14_1 = baseInfo.GetMatchIndex(strFlag_Account14_1, getTxt);
                list.Add(new FlagItem(ly_Account14_1, strFlag_Account14_1));
                // Sex is read from the first occurrences of the single characters 男 (male) and 女
                // (female) anywhere in the text, not from the value after the '性别:' label.
                string str_man = "男";
                string str_woman = "女";
                int manIndex = baseInfo.GetMatchIndex(str_man, getTxt);
                int womanIndex = baseInfo.GetMatchIndex(str_woman, getTxt);
                string strSex = "";
                // There are four cases. Only 男 found above position 0 gives male. Only 女 found
                // above 0 gives female. Both found gives whichever comes first. Neither found lets
                // the honorifics 先生 (Mr.) and 小姐 (Miss) decide, in that order. A lone character at
                // position 0 falls through to the honorific checks, because the first two tests
                // need > 0 and the third needs both characters.
                if (manIndex > 0 && womanIndex == -1)
                {
                    strSex = str_man;
                    // Moves ly_A0104 to where the label would sit just before the character. With
                    // 男 at 50 and the three-character label '性别:', ly_A0104 becomes 47. The list
                    // entry added earlier keeps the original position.
                    ly_A0104 = manIndex - strFlag_A0104.Length;
                }
                else if (womanIndex > 0 && manIndex == -1)
                {
                    strSex = str_woman;
                    ly_A0104 = womanIndex - strFlag_A0104.Length;
                }
                else if (manIndex != -1 && womanIndex != -1)
                {
                    // Both characters are present, for example 男 at 30 and 女 at 210, so the
                    // earlier one decides. They cannot tie, because two different characters
                    // cannot share a position.
                    if (manIndex < womanIndex)
                    {
                        strSex = "男";
                    }
                    else if (womanIndex < manIndex)
                    {
                        strSex = "女";
                    }
                }
                else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    strSex = "男";
                }
                else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    strSex = "女";
                }
                string strxm = "";
                // The name is read from after the '标题:' label. A label at position 0 still counts
                // here, because this test is >= 0 and not > 0.
                if (ly_A0101 >= 0)
                {
                    // This boundary scan is repeated for almost every field. It starts from
                    // 1000000 as a 'no boundary' sentinel and keeps the smallest list Index
                    // strictly greater than the label position. Example: with the label at 40 and
                    // other labels at 12, 48 and 95, a101Last becomes 48, and the label at 12 is
                    // ignored. a101Current records which label ended the value.
                    int a101Last = 1000000;
                    string a101Current = "";
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0101 && fi.Index < a101Last)
                        {
                            a101Last = fi.Index;
                            a101Current = fi.Value;
                        }
                    }
                    // Guards the Substring length. If the sentinel is still 1000000, the computed
                    // length is nearly a million, which exceeds any ordinary text, so no name is
                    // taken when nothing follows the label.
                    if (getTxt.Length > a101Last - ly_A0101 - strFlag_A0101.Length)
                    {
                        // Example: '标题:' at 40 (three characters) and the next label at 48 give
                        // Substring(43, 5). ASCII and full-width colons are then removed, and a
                        // longer result is cut to its first three characters.
                        strxm = getTxt.Substring(ly_A0101 + strFlag_A0101.Length, a101Last - ly_A0101 - strFlag_A0101.Length).Replace("：", "").Replace(":", "");
                        if (strxm.Length > 3 && a101Current != "性别")
                        {
                            strxm = strxm.Substring(0, 3);
                        }
                        else if (a101Current == "性别" && strxm.Length > 30)
                        {
                            System.Text.RegularExpressions.Regex TitleTemplet1 = new System.Text.RegularExpressions.Regex(@"姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                            strxm = TitleTemplet1.Match(getTxt).Groups[0].Value;
                            if (strxm.Trim() != "")
                            {
                                strxm = strxm.Substring(0, strxm.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                            }
                        }
                    }
                }
                else
                {
                    // No title label was found. The first run of exactly three CJK characters in
                    // the text becomes a candidate, and it is kept only when the subject also
                    // contains it, so a heading that happens to come first is rejected.
                    System.Text.RegularExpressions.Regex TitleTemplet = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{3}");//获取标题中第一个词组
                    string tp = TitleTemplet.Match(getTxt).Groups[0].Value;
                    if (tp.Trim() != "")
                    {
                        strxm = tp;
                        // The subject serves as the reference here: a candidate the subject does
                        // not contain is cleared, and the next pattern gets its turn.
                        if (getSubject.IndexOf(strxm) < 0)//不相符
                        {
                            strxm = "";
                        }
                    }
                    if (strxm == "")
                    {
                        // Next candidate shape: two or three CJK characters, an ASCII or
                        // full-width '(', 男 or 女, an optional '/' or ',', two digits with 岁 (years
                        // old), and a closing parenthesis. The characters before the opening
                        // parenthesis are kept as the name.
                        System.Text.RegularExpressions.Regex TitleTemplet1 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}[男女]{1}[/,]{0,1}[0-9]{2}岁[\)）]{1}");
                        strxm = TitleTemplet1.Match(getTxt).Groups[0].Value;
                        if (strxm.Trim() != "")
                        {
                            // The opening parenthesis can never be at index 0, because the match
                            // begins with at least two CJK characters. So whichever width was
                            // matched, one of the two > 0 tests succeeds and the name is cut
                            // before it.
                            if (strxm.IndexOf("（") > 0)
                            {
                                strxm = strxm.Substring(0, strxm.IndexOf("（"));
                            }
                            else if (strxm.IndexOf("(") > 0)
                            {
                                strxm = strxm.Substring(0, strxm.IndexOf("("));
                            }
                        }
                    }
                }
                // Runs whenever every earlier attempt left the name empty. That includes a title
                // label whose value could not be cut because no later label exists.
                if (strxm.Trim() == "")
                {
                    // Header shape with pipe separators: six or seven CJK characters directly
                    // followed by '工作经验|', then one or more 男, 女 or ',' characters, and another
                    // '|'. The name is taken from the front of those CJK characters.
                    System.Text.RegularExpressions.Regex TitleTemplet3 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{6,7}工作经验\|[男,女]+\|");
                    string nameMatch = TitleTemplet3.Match(getTxt).Groups[0].Value;
                    if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                    {
                        // Candidates are checked against the subject in this order: the first
                        // three characters, then characters two and three, then the first two. If
                        // none appears in the subject, the first three are used anyway. With a
                        // two-character name, the three-character candidate includes the next
                        // character, and if the subject lacks it the shorter candidates are tried.
                        strxm = nameMatch.Substring(0, 3);
                        if (getSubject.IndexOf(strxm) < 0)
                        {
                            strxm = nameMatch.Substring(1, 2);
                            if (getSubject.IndexOf(strxm) < 0)
                            {
                                strxm = nameMatch.Substring(0, 2);
                                if (getSubject.IndexOf(strxm) < 0)
                                {
                                    strxm = nameMatch.Substring(0, 3);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The same approach for a graduate header: two or three CJK characters,
                        // '应届毕业生' (fresh graduate), a pipe, sex characters and a pipe. Any match
                        // is at least 10 characters long, so the Length > 5 test always passes
                        // once something matched.
                        System.Text.RegularExpressions.Regex TitleTemplet4 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}应届毕业生\|[男,女]+\|");
                        nameMatch = TitleTemplet4.Match(getTxt).Groups[0].Value;
                        if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                        {
                            strxm = nameMatch.Substring(0, 3);
                            if (getSubject.IndexOf(strxm) < 0)
                            {
                                strxm = nameMatch.Substring(1, 2);
                                if (getSubject.IndexOf(strxm) < 0)
                                {
                                    strxm = nameMatch.Substring(0, 2);
                                    if (getSubject.IndexOf(strxm) < 0)
                                    {
                                        strxm = nameMatch.Substring(0, 3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Last header shape: two or three CJK characters followed by '匹配度：'
                            // (match degree). A two-character name gives a six-character match, so
                            // Substring(0, 3) includes '匹'. If the subject does not contain those
                            // three, the first two are tried, and the three-character form is kept
                            // when neither appears.
                            System.Text.RegularExpressions.Regex TitleTemplet5 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}匹配度：");
                            nameMatch = TitleTemplet5.Match(getTxt).Groups[0].Value;
                            if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                            {
                                strxm = nameMatch.Substring(0, 3);
                                if (getSubject.IndexOf(strxm) < 0)
                                {
                                    strxm = nameMatch.Substring(0, 2);
                                    if (getSubject.IndexOf(strxm) < 0)
                                    {
                                        strxm = nameMatch.Substring(0, 3);
                                    }
                                }
                            }
                        }
                    }
                    // Still no name, so the subject line itself is searched instead of the body.
                    if (strxm.Trim() == "")
                    {
                        // Looks for a surname from the listed set followed by two more CJK
                        // characters. If that fails, the surname plus one character is tried. Only
                        // the first match in the subject is used.
                        System.Text.RegularExpressions.Regex TitleTemplet2 = new System.Text.RegularExpressions.Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{2}");
                        strxm = TitleTemplet2.Match(getSubject).Groups[0].Value;
                        if (strxm.Trim() == "")
                        {
                            TitleTemplet2 = new System.Text.RegularExpressions.Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{1}");
                            strxm = TitleTemplet2.Match(getSubject).Groups[0].Value;
                        }
                        // As a last resort, a subject shorter than 80 characters is stored whole,
                        // minus file extensions. '.docx' has to be removed before '.doc',
                        // otherwise 'name.docx' would leave a stray 'x'.
                        if (strxm.Trim() == "" && getSubject.Length < 80)
                        {
                            strxm = getSubject.Replace(".docx", "").Replace(".html", "").Replace(".html", "").Replace(".doc", "");
                        }
                    }
                }


                // strnl is never filled in this method. It is inserted as an empty A0125 value,
                // and the follow-up update then overwrites A0125 with the new row ID.
                string strnl = "";
                string strBirth = "";
                // Sources for the birth value, in priority order: '出生日期:' (date of birth), '出生年月',
                // the variant spelling '出身年月', '生日：' (birthday), then a two-digit age after '年龄'
                // (age), then GetBaseInfo.getBirthForOther on the whole text. Each label branch
                // needs a position above 0.
                if (ly_A0108 > 0)
                {
                    int a108Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0108 && fi.Index < a108Last)
                        {
                            a108Last = fi.Index;
                        }
                    }
                    // As with the name, a missing boundary leaves the sentinel in place and the
                    // cut is skipped. strBirth then stays empty, and because the sources form an
                    // if/else chain, no later source is tried.
                    if (getTxt.Length > a108Last - ly_A0108 - strFlag_A0108.Length)
                    {
                        strBirth = getTxt.Substring(ly_A0108 + strFlag_A0108.Length, a108Last - ly_A0108 - strFlag_A0108.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0106 > 0)
                {
                    int a106Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0106 && fi.Index < a106Last)
                        {
                            a106Last = fi.Index;
                        }
                    }
                    if (getTxt.Length > a106Last - ly_A0106 - strFlag_A0106.Length)
                    {
                        strBirth = getTxt.Substring(ly_A0106 + strFlag_A0106.Length, a106Last - ly_A0106 - strFlag_A0106.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_Gj48_A0127 > 0)
                {
                    int a127Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Gj48_A0127 && fi.Index < a127Last)
                        {
                            a127Last = fi.Index;
                        }
                    }
                    if (getTxt.Length > a127Last - ly_Gj48_A0127 - strFlag_A0127.Length)
                    {
                        strBirth = getTxt.Substring(ly_Gj48_A0127 + strFlag_A0127.Length, a127Last - ly_Gj48_A0127 - strFlag_A0127.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_Account1_1 > 0)
                {
                    int a108_1Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Account1_1 && fi.Index < a108_1Last)
                        {
                            a108_1Last = fi.Index;
                        }
                    }
                    if (getTxt.Length > a108_1Last - ly_Account1_1 - strFlag_A0108_1.Length)
                    {
                        strBirth = getTxt.Substring(ly_Account1_1 + strFlag_A0108_1.Length, a108_1Last - ly_Account1_1 - strFlag_A0108_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0107 > 0)
                {
                    // Age fallback: '年龄', an optional colon and two digits, for instance '年龄：28',
                    // reduced to its last two characters '28'. The age is stored in the birth
                    // column.
                    System.Text.RegularExpressions.Regex TitleTemplet = new System.Text.RegularExpressions.Regex(@"年龄[：:]{0,1}[0-9]{2}");
                    strBirth = TitleTemplet.Match(getTxt).Groups[0].Value;
                    if (strBirth.Trim() != "")
                    {
                        strBirth = strBirth.Substring(strBirth.Length - 2, 2);
                    }
                }
                else
                {
                    // Used only when neither a birth label nor the age label was found.
                    strBirth = baseInfo.getBirthForOther(getTxt);
                }
                // Caps the birth text at 12 characters, so a value cut up to a distant label keeps
                // only its beginning.
                if (strBirth.Length > 12)
                {
                    strBirth = strBirth.Substring(0, 12);
                }
                string str_Mobile = "";

                // Mobile search order. First, an 11-digit pattern from the title label onward;
                // this attempt does not see a number before the title. Then the labelled patterns
                // of GetphoneZhaoPin1 over the whole text. Then the bare 11-digit pattern over the
                // whole text.
                if (ly_A0101 > 0)
                {
                    str_Mobile = Getphone51job(getTxt.Substring(ly_A0101, getTxt.Length - ly_A0101));
                }
                if (str_Mobile.Trim() == "")
                {
                    str_Mobile = GetphoneZhaoPin1(getTxt);
                    if (str_Mobile.Trim() == "")
                    {
                        str_Mobile = Getphone51job(getTxt);
                    }
                }
                string strEmail = "";
                // The email is searched from the title label onward when that label is above
                // position 0, otherwise in the whole text. Unlike the mobile, there is no second
                // search over the whole text.
                if (ly_A0101 > 0)
                {
                    strEmail = baseInfo.getEmail(getTxt.Substring(ly_A0101, getTxt.Length - ly_A0101));
                }
                else
                {
                    strEmail = baseInfo.getEmail(getTxt);
                }
                if (strEmail != "")
                {
                    // Lower-cases the address and rewrites '.comm' to '.com'. Any label text
                    // returned together with the address is stripped next.
                    strEmail = strEmail.ToLower().Replace(".comm", ".com");
                    if (strEmail.IndexOf("电子邮件") >= 0)
                    {
                        // Drops everything up to and including the first label found. With '邮箱'
                        // (mailbox) at index k, the text from k + 2 onward is kept, so a value
                        // that starts with '邮箱' loses exactly two characters. Only one of the
                        // three labels is removed, checked in the order '电子邮件', '邮箱', 'e-mail'.
                        int m_ly = strEmail.IndexOf("电子邮件");
                        strEmail = strEmail.Substring(m_ly + 4, strEmail.Length - m_ly - 4);
                    }
                    else if (strEmail.IndexOf("邮箱") >= 0)
                    {
                        int m_ly = strEmail.IndexOf("邮箱");
                        strEmail = strEmail.Substring(m_ly + 2, strEmail.Length - m_ly - 2);
                    }
                    else if (strEmail.IndexOf("e-mail") >= 0)
                    {
                        int m_ly = strEmail.IndexOf("e-mail");
                        strEmail = strEmail.Substring(m_ly + 6, strEmail.Length - m_ly - 6);
                    }
                    // Caps the address at 100 characters before it reaches the duplicate check and
                    // the insert.
                    if (strEmail.Length > 100)
                    {
                        strEmail = strEmail.Substring(0, 100);
                    }
                }
                // da runs the follow-up update and the content insert. The insert itself goes
                // through the separate THRDAL instance created further down.
                MyHRDAL.THRDAL da = new MyHRDAL.THRDAL();

                // Duplicate check on email, mobile, name, sex, birth and subject. A positive
                // result is the ID of an existing resume: it is recorded and the method returns
                // true at once. Nothing is inserted in that case, and marital status, address and
                // the remaining fields are not computed.
                int curSameResumeID = AnalyMain.CheckSameResumeBy_A0122_A0118_A0101_A0102_A0103_Condition(strEmail, str_Mobile, strxm, strSex, strBirth, getSubject);
                if (curSameResumeID > 0)
                {
                    this.SameResume = true;
                    this.SameResumeID = curSameResumeID;
                    return true;
                }

                string strwh = "";
                // Marital status is taken from '未婚' (unmarried) or '已婚' (married), whichever is
                // found first in that order above position 0, and stored in A0105. When neither is
                // found it stays empty.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    strwh = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    strwh = "已婚";
                }
                string myDZ = "";
                // Residence comes from '居住地' (place of residence) first, then '现住址' (current
                // address). GetBaseInfo.GetA0112 is the fallback when both give nothing.
                if (ly_A0109 > 0)
                {
                    int a109Last = 1000000;
                    string AJ109 = "";
                    foreach (FlagItem fi in list)
                    {
                        // '地址' (address) is not allowed as a boundary, because it also matches
                        // inside a longer label such as '居住地址'. With '居住地' at 60, '地址' would sit
                        // at 62, giving a length of 62 - 60 - 3 = -1 and making Substring throw.
                        if (fi.Index > ly_A0109 && fi.Index < a109Last && fi.Value != "地址")
                        {
                            a109Last = fi.Index;
                            AJ109 = fi.Value;
                        }
                    }
                    if (getTxt.Length > a109Last - ly_A0109 - strFlag_A0109.Length)
                    {
                        myDZ = getTxt.Substring(ly_A0109 + strFlag_A0109.Length, a109Last - ly_A0109 - strFlag_A0109.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0110 > 0)
                {
                    int a110Last = 1000000;
                    string aj110 = "";
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0110 && fi.Index < a110Last)
                        {
                            a110Last = fi.Index;
                            aj110 = fi.Value;
                        }
                    }
                    if (getTxt.Length > a110Last - ly_A0110 - strFlag_A0110.Length)
                    {
                        myDZ = getTxt.Substring(ly_A0110 + strFlag_A0110.Length, a110Last - ly_A0110 - strFlag_A0110.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // A residence value longer than 50 characters is reduced to its first two
                // characters rather than trimmed to 50.
                if (myDZ.Length > 50)
                {
                    myDZ = myDZ.Substring(0, 2);
                }
                // GetA0112 receives the whole text and its result is used as given.
                if (myDZ.Trim() == "")
                {
                    myDZ = baseInfo.GetA0112(getTxt);
                }
                string strnx = "";
                // Work years come from the regex helper first, then from the text after '工作年限'
                // (years of work), then from a fixed list of keywords.
                strnx = GetnianxianJob(getTxt);
                if (strnx.Trim() == "" && ly_A0117 > 0)
                {
                    int a117Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0117 && fi.Index < a117Last)
                        {
                            a117Last = fi.Index;
                        }
                    }
                    // Unlike the birth branches, this one requires an actual boundary. Without one
                    // strnx stays empty and the keyword list below is consulted.
                    if (a117Last != 1000000)
                    {
                        strnx = getTxt.Substring(ly_A0117 + strFlag_A0117.Length, a117Last - ly_A0117 - strFlag_A0117.Length).Replace("：", "").Replace(":", "");
                        if (strnx.Length > 50)
                        {
                            // A value longer than 50 characters keeps its first 49.
                            strnx = strnx.Substring(0, 49);
                        }
                    }
                }
                if (strnx.Trim() == "")
                {
                    string ncS1 = "在读学生";
                    string ncS2 = "应届毕业生";
                    string ncS3 = "一年以上";
                    string ncS4 = "二年以上";
                    string ncS5 = "三年以上";
                    string ncS6 = "五年以上";
                    string ncS7 = "八年以上";
                    string ncS8 = "十年以上";
                    string ncS81 = "一年半";
                    string ncS82 = "一年";

                    string ncS83 = "二年半";
                    string ncS84 = "二年";

                    string ncS85 = "三年半";
                    string ncS86 = "三年";

                    string ncS87 = "四年半";
                    string ncS88 = "四年";

                    string ncS89 = "五年半";
                    string ncS90 = "五年";

                    string ncS91 = "半年";
                    string ncS92 = "1年以上";
                    string ncS93 = "2年以上";
                    string ncS94 = "3年以上";
                    string[] _getNC;
                    // Keywords are tested in array order, and the first one found above position 0
                    // wins. Longer phrases come before the shorter ones they contain, for example
                    // '一年半' (one and a half years) before '一年' (one year), so the more specific
                    // phrase is returned when it is present.
                    _getNC = new string[] { ncS1, ncS2, ncS3, ncS4, ncS5, ncS6, ncS7, ncS8, ncS81, ncS82, ncS83, ncS84, ncS85, ncS86, ncS87, ncS88, ncS89, ncS90, ncS91, ncS92, ncS93, ncS94 };
                    for (int i = 0; i < _getNC.Length; i++)
                    {
                        if (baseInfo.GetMatchIndex(_getNC[i].ToString(), getTxt) > 0)
                        {
                            strnx = _getNC[i].Trim().ToString();
                            break;
                        }
                    }
                }
                string strProvince = "";
                string strCity = "";

                // The value after '目前年薪' (current annual salary) is held in strProvince and, by
                // its place in the value list, goes to column A0109. It is capped at 50
                // characters.
                if (ly_A0123 > 0)
                {
                    int a123Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0123 && fi.Index < a123Last)
                        {
                            a123Last = fi.Index;
                        }
                    }
                    // Here the guard is written the other way round. With the sentinel at 1000000
                    // the computed length exceeds the text length, so nothing is cut.
                    if (a123Last - ly_A0123 - strFlag_A0123.Length < getTxt.Length)
                    {
                        strProvince = getTxt.Substring(ly_A0123 + strFlag_A0123.Length, a123Last - ly_A0123 - strFlag_A0123.Length).Replace("：", "").Replace(":", "");
                        if (strProvince.Length > 50)
                        {
                            strProvince = strProvince.Substring(0, 50);
                        }
                    }
                }
                strCity = "";
                // Education text comes from the first heading present among '教育背景', '教育经历' and
                // '教育培训'. It is stored in A0110 through the follow-up update and also feeds the
                // degree guess.
                if (ly_A0214 > 0)
                {
                    int a214Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        // '专业' (major) and '毕业院校' (graduated school) are not allowed as
                        // boundaries. These labels also occur inside education entries and would
                        // otherwise end the section early.
                        if (fi.Index > ly_A0214 && fi.Index < a214Last && fi.Value != "专业" && fi.Value != strFlag_A0196_1)
                        {
                            a214Last = fi.Index;
                        }
                    }
                    if (a214Last - ly_A0214 - strFlag_A0214.Length < getTxt.Length)
                    {
                        strCity = getTxt.Substring(ly_A0214 + strFlag_A0214.Length, a214Last - ly_A0214 - strFlag_A0214.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (a214Last == 1000000)
                    {
                        // No later label exists, so the rest of the text is taken with quotes
                        // doubled and capped at 400 characters.
                        strCity = getTxt.Substring(ly_A0214 + strFlag_A0214.Length, getTxt.Length - ly_A0214 - strFlag_A0214.Length).Replace("'", "''");
                        if (strCity.Length > 400)
                        {
                            strCity = strCity.Substring(0, 400);
                        }
                    }
                }
                else if (ly_A0214_1 > 0)
                {
                    int a214_1Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0214_1 && fi.Index < a214_1Last && fi.Value != "专业")
                        {
                            a214_1Last = fi.Index;
                        }
                    }
                    if (a214_1Last - ly_A0214_1 - strFlag_A0214_1.Length < getTxt.Length)
                    {
                        strCity = getTxt.Substring(ly_A0214_1 + strFlag_A0214_1.Length, a214_1Last - ly_A0214_1 - strFlag_A0214_1.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (a214_1Last == 1000000)
                    {
                        strCity = getTxt.Substring(ly_A0214_1 + strFlag_A0214_1.Length, getTxt.Length - ly_A0214_1 - strFlag_A0214_1.Length).Replace("'", "''");
                        if (strCity.Length > 400)
                        {
                            strCity = strCity.Substring(0, 400);
                        }
                    }
                }
                else if (ly_A0214_3 > 0)
                {
                    int a214_3Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0214_3 && fi.Index < a214_3Last && fi.Value != "专业")
                        {
                            a214_3Last = fi.Index;
                        }
                    }
                    if (a214_3Last - ly_A0214_3 - strFlag_A0214_3.Length < getTxt.Length)
                    {
                        strCity = getTxt.Substring(ly_A0214_3 + strFlag_A0214_3.Length, a214_3Last - ly_A0214_3 - strFlag_A0214_3.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (a214_3Last == 1000000)
                    {
                        strCity = getTxt.Substring(ly_A0214_3 + strFlag_A0214_3.Length, getTxt.Length - ly_A0214_3 - strFlag_A0214_3.Length).Replace("'", "''");
                        if (strCity.Length > 400)
                        {
                            strCity = strCity.Substring(0, 400);
                        }
                    }
                }
                // Single quotes are doubled because strCity is concatenated as the A0110 value
                // into the follow-up UPDATE statement instead of being passed as a parameter.
                strCity = strCity.Replace("'", "''");
                string strWhiCh = "";
                if (strCity != "")
                {
                    // getXueLiWgx2 is tried on the education text first, then on the whole text.
                    // An empty result or '未填写' (not filled in) counts as no answer.
                    strWhiCh = baseInfo.getXueLiWgx2(strCity);
                }
                if (strWhiCh == "" || strWhiCh == "未填写")
                {
                    strWhiCh = baseInfo.getXueLiWgx2(getTxt);
                }
                if (strWhiCh == "" || strWhiCh == "未填写")
                {
                    // Label fallbacks for the degree: '学历以及专业' (degree and major), then '最高学历:'
                    // (highest degree). '专业' is ignored as a boundary for the first label, because
                    // it sits four characters into that six-character label and would give 4 - 6 =
                    // -2 as the length.
                    if (ly_A0197_1 > 0)
                    {
                        int a197_1Last = 1000000;

                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0197_1 && fi.Index < a197_1Last && fi.Value != strFlag_A0197)
                            {
                                a197_1Last = fi.Index;
                            }
                        }
                        if (a197_1Last != 1000000)
                        {
                            strWhiCh = getTxt.Substring(ly_A0197_1 + strFlag_A0197_1.Length, a197_1Last - ly_A0197_1 - strFlag_A0197_1.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (ly_A0118 > 0)
                    {
                        int a118Last = 1000000;

                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0118 && fi.Index < a118Last)
                            {
                                a118Last = fi.Index;
                            }
                        }
                        if (a118Last - ly_A0118 - strFlag_A0118.Length < getTxt.Length)
                        {
                            strWhiCh = getTxt.Substring(ly_A0118 + strFlag_A0118.Length, a118Last - ly_A0118 - strFlag_A0118.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    // A degree text longer than 20 characters is discarded entirely. Whatever
                    // remains is inserted into column A0124.
                    if (strWhiCh.Length > 20)
                    {
                        strWhiCh = "";
                    }
                }
                string strgwinfo = "";
                // Insertion timestamp for column A0117, in the 'yyyy-MM-dd HH:mm:ss' format.
                string mytime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Label fallback for the mobile, used only when the regex searches found nothing.
                // '电话' is skipped as a boundary because '移动电话' (mobile phone) contains it two
                // characters in, which would give 2 - 4 = -2 as the length.
                if (ly_A0113 > 0 && str_Mobile.Trim() == "")//提取手机
                {
                    int a113Last = 1000000;
                    string rsAJ113 = "";
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0113 && fi.Index < a113Last && fi.Value != "电话")
                        {
                            a113Last = fi.Index;
                            rsAJ113 = fi.Value;
                        }
                    }
                    // A real boundary gives a small length and the value is cut. With the
                    // sentinel, the else branch takes everything to the end of the text, and the
                    // length rules further down reduce it.
                    if (a113Last - ly_A0113 - strFlag_A0113.Length < getTxt.Length)
                    {
                        str_Mobile = getTxt.Substring(ly_A0113 + strFlag_A0113.Length, a113Last - ly_A0113 - strFlag_A0113.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (a113Last == 1000000)
                    {
                        str_Mobile = getTxt.Substring(ly_A0113 + strFlag_A0113.Length, getTxt.Length - ly_A0113 - strFlag_A0113.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (str_Mobile.Trim() == "")
                {
                    // When the mobile is still empty, more labels are tried in order: '联系电话'
                    // (contact phone), '电话' (phone), '手机' (mobile).
                    if (ly_A0138 > 0)//提取电话
                    {
                        int a138Last = 1000000;
                        string rsAJ138 = "";
                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0138 && fi.Index < a138Last && fi.Value != "电话")
                            {
                                a138Last = fi.Index;
                                rsAJ138 = fi.Value;
                            }
                        }
                        if (a138Last == 1000000 || a138Last - ly_A0138 - strFlag_A0138.Length > getTxt.Length)
                        {
                            // Without a boundary, at most 8 characters after the label are taken,
                            // or fewer near the end of the text. Math.Min(8, 5) gives 5 when the
                            // label ends five characters before the end.
                            str_Mobile = getTxt.Substring(ly_A0138 + strFlag_A0138.Length, Math.Min(8, getTxt.Length - ly_A0138 - strFlag_A0138.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            str_Mobile = getTxt.Substring(ly_A0138 + strFlag_A0138.Length, a138Last - ly_A0138 - strFlag_A0138.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (ly_A0139 > 0)
                    {
                        int a139Last = 1000000;
                        string rsAJ139 = "";
                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0139 && fi.Index < a139Last)
                            {
                                a139Last = fi.Index;
                                rsAJ139 = fi.Value;
                            }
                        }
                        if (a139Last == 1000000 || a139Last - ly_A0139 - strFlag_A0139.Length > getTxt.Length)
                        {
                            str_Mobile = getTxt.Substring(ly_A0139 + strFlag_A0139.Length, Math.Min(8, getTxt.Length - ly_A0139 - strFlag_A0139.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            str_Mobile = getTxt.Substring(ly_A0139 + strFlag_A0139.Length, a139Last - ly_A0139 - strFlag_A0139.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (ly_A0113_1 > 0)
                    {
                        int a113_1Last = 1000000;
                        string rsA113_1 = "";
                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0113_1 && fi.Index < a113_1Last)
                            {
                                a113_1Last = fi.Index;
                                rsA113_1 = fi.Value;
                            }
                        }
                        if (a113_1Last == 1000000 || a113_1Last - ly_A0113_1 - strFlag_A0113_1.Length > getTxt.Length)
                        {
                            // For '手机' the fixed window is 11 characters, which is the length of
                            // the numbers Getphone51job matches.
                            str_Mobile = getTxt.Substring(ly_A0113_1 + strFlag_A0113_1.Length, Math.Min(11, getTxt.Length - ly_A0113_1 - strFlag_A0113_1.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            str_Mobile = getTxt.Substring(ly_A0113_1 + strFlag_A0113_1.Length, a113_1Last - ly_A0113_1 - strFlag_A0113_1.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                // Final length rules for the mobile. Over 20 characters and starting with '1'
                // keeps the first 11. Over 20 characters otherwise is cleared. Twenty characters
                // or fewer go through the character filter below.
                if (str_Mobile.Length > 20 && str_Mobile.Substring(0, 1) == "1")
                {
                    str_Mobile = str_Mobile.Substring(0, 11);
                }
                else if (str_Mobile.Length > 20)
                {
                    str_Mobile = "";
                }
                else
                {
                    // Each match is at most one character outside \x00-\xff followed by at most
                    // one ASCII letter, so every CJK character and every letter is removed, one or
                    // two at a time. Digits, spaces and punctuation stay: 'Tel 12-34' becomes '
                    // 12-34'.
                    str_Mobile = System.Text.RegularExpressions.Regex.Replace(str_Mobile, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");//去除汉字和字母

                }
                string strworkstart = "";
                // strworkstart holds registration or origin text for A0111. The sources, in order:
                // '户口所在地' (household registration place), then '户口' when it lies after the title,
                // then '原籍', '籍贯' and '户籍'.
                if (ly_A0211 > 0)
                {
                    int a211Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0211 && fi.Index < a211Last)
                        {
                            a211Last = fi.Index;
                        }
                    }
                    // A missing boundary, one beyond the text, or one inside the label itself
                    // falls back to a four-character window. Example: in '户口所在地区', '所在地区' starts
                    // two characters into the five-character label. The length is 2 - 5 = -3, so
                    // the window is used.
                    if (a211Last == 1000000 || a211Last - ly_A0211 - strFlag_A0211.Length > getTxt.Length || a211Last - ly_A0211 - strFlag_A0211.Length < 0)
                    {
                        strworkstart = getTxt.Substring(ly_A0211 + strFlag_A0211.Length, Math.Min(4, getTxt.Length - ly_A0211 - strFlag_A0211.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        strworkstart = getTxt.Substring(ly_A0211 + strFlag_A0211.Length, a211Last - ly_A0211 - strFlag_A0211.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0116 > 0 && ly_A0116 > ly_A0101)
                {
                    // '户口' on its own counts only beyond the title label position. When no title
                    // was found, ly_A0101 is -1 and any positive position passes.
                    int a116Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0116 && fi.Index < a116Last)
                        {
                            a116Last = fi.Index;
                        }
                    }
                    if (a116Last != 1000000)
                    {
                        strworkstart = getTxt.Substring(ly_A0116 + strFlag_A0116.Length, a116Last - ly_A0116 - strFlag_A0116.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0155 > 0)
                {
                    int a155Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0155 && fi.Index < a155Last)
                        {
                            a155Last = fi.Index;
                        }
                    }
                    if (a155Last != 1000000)
                    {
                        strworkstart = getTxt.Substring(ly_A0155 + strFlag_A0155.Length, a155Last - ly_A0155 - strFlag_A0155.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0141 > 0)
                {
                    int a141Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0141 && fi.Index < a141Last)
                        {
                            a141Last = fi.Index;
                        }
                    }
                    if (a141Last != 1000000)
                    {
                        strworkstart = getTxt.Substring(ly_A0141 + strFlag_A0141.Length, a141Last - ly_A0141 - strFlag_A0141.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_Gj48_A0211 > 0)
                {
                    int a211_1Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Gj48_A0211 && fi.Index < a211_1Last)
                        {
                            a211_1Last = fi.Index;
                        }
                    }
                    if (a211_1Last != 1000000)
                    {
                        strworkstart = getTxt.Substring(ly_Gj48_A0211 + strFlag_A0211_1.Length, a211_1Last - ly_Gj48_A0211 - strFlag_A0211_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // A value longer than 100 characters keeps only its first two characters.
                if (strworkstart.Length > 100)
                {
                    strworkstart = strworkstart.Substring(0, 2);
                }
                string strC = "";
                // Values are joined by position and must line up with the column list built
                // further down: name→A0101, sex→A0102, birth→A0103, residence→A0112, salary
                // text→A0109, empty→A0110, email→A0122, strgwinfo (still empty here)→A0116,
                // timestamp→A0117, mobile→A0118.
                strC = "'" + strxm.Replace("'", "''") + "','" + strSex + "','" + strBirth.Replace("'", "''") + "','" + myDZ.Replace("'", "''") + "','" + strProvince.Replace("'", "''") + "'";
                strC = strC + ",'','" + strEmail.Replace("'", "''") + "','" + strgwinfo + "','" + mytime + "','" + str_Mobile.Replace("'", "''") + "'";
                // Continues the same order: work years→A0104, registration→A0111, strnl→A0125,
                // degree→A0124. These 19 values sit between the five expectation values and the
                // user name in the final statement.
                strField = strC + ",'" + strnx.Replace("'", "''") + "','" + strworkstart.Replace("'", "''") + "','" + strnl + "','" + strWhiCh.Replace("'", "''") + "'";

                string strExpect = "";
                // If '目标职能' (target function) is absent, '寻求职位' (position sought) takes its place
                // for A215. Once either is found, the '期望职位' fallback further down no longer runs.
                if (ly_A0202_1 < 0)
                {
                    ly_A0202_1 = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                string A502 = "";
                string A204 = "";
                string A189 = "";
                string A215 = "";
                // A204, the target location, comes from '目标地点' and is inserted into column A0202.
                if (ly_A0210_1 > 0)
                {
                    int a0210_1Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0210_1 && fi.Index < a0210_1Last)
                        {
                            a0210_1Last = fi.Index;
                        }
                    }
                    if (a0210_1Last != 1000000)
                    {
                        A204 = getTxt.Substring(ly_A0210_1 + strFlag_A0210_1.Length, a0210_1Last - ly_A0210_1 - strFlag_A0210_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // A189, the expected salary, comes from '期望工资', or from '期望月薪：' when that label is
                // absent. It is capped at 20 characters and goes to column A0205.
                if (ly_A0201_1 > 0)
                {
                    int a201_1Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0201_1 && fi.Index < a201_1Last)
                        {
                            a201_1Last = fi.Index;
                        }
                    }
                    if (a201_1Last != 1000000)
                    {
                        A189 = getTxt.Substring(ly_A0201_1 + strFlag_A0201_1.Length, a201_1Last - ly_A0201_1 - strFlag_A0201_1.Length).Replace("：", "").Replace(":", "");
                    }
                    if (A189.Length > 20)
                    {
                        A189 = A189.Substring(0, 20);
                    }
                }
                else if (ly_Account12_1 > 0)
                {
                    // Only used when '期望工资' is missing; the same boundary scan and the same
                    // 20-character cap apply.
                    int a12Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Account12_1 && fi.Index < a12Last)
                        {
                            a12Last = fi.Index;
                        }
                    }
                    if (a12Last != 1000000)
                    {
                        A189 = getTxt.Substring(ly_Account12_1 + strFlag_Account12_1.Length, a12Last - ly_Account12_1 - strFlag_Account12_1.Length).Replace("：", "").Replace(":", "");
                    }
                    if (A189.Length > 20)
                    {
                        A189 = A189.Substring(0, 20);
                    }
                }

                // A215, the target position, needs a positive length, so a boundary right at or
                // inside the label gives nothing. The value goes to column A0204.
                if (ly_A0202_1 > 0)
                {
                    int a202Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0202_1 && fi.Index < a202Last)
                        {
                            a202Last = fi.Index;
                        }
                    }
                    if (a202Last - ly_A0202_1 - strFlag_A0202_1.Length > 0 && a202Last - ly_A0202_1 - strFlag_A0202_1.Length < getTxt.Length)
                    {
                        A215 = getTxt.Substring(ly_A0202_1 + strFlag_A0202_1.Length, a202Last - ly_A0202_1 - strFlag_A0202_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // A502, the expected industry for column A0203, is read from '期望行业' only when
                // '希望行业' is absent, and it is capped at 500 characters.
                if (ly_A0190_1 < 0 && ly_A0190 > 0)
                {
                    int a0190Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0190 && fi.Index < a0190Last)
                        {
                            a0190Last = fi.Index;
                        }
                    }
                    if (a0190Last != 1000000 && (a0190Last - ly_A0190 - strFlag_A0190.Length) > 0)
                    {
                        A502 = getTxt.Substring(ly_A0190 + strFlag_A0190.Length, a0190Last - ly_A0190 - strFlag_A0190.Length).Replace("：", "").Replace(":", "");
                        if (A502.Length > 500)
                        {
                            A502 = A502.Substring(0, 500);
                        }
                    }
                }
                if (A502.Length > 500)
                {
                    A502 = A502.Substring(0, 300);
                }
                // '期望工作地点' (expected work location) supplies A204 only when '目标地点' was not found.
                if (ly_A0210_1 < 0 && ly_A0210 > 0)
                {
                    int a0210Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0210 && fi.Index < a0210Last)
                        {
                            a0210Last = fi.Index;
                        }
                    }
                    if (a0210Last != 1000000 && (a0210Last - ly_A0210 - strFlag_A0210.Length) > 0)
                    {
                        A204 = getTxt.Substring(ly_A0210 + strFlag_A0210.Length, a0210Last - ly_A0210 - strFlag_A0210.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // A location text longer than 90 characters is cut to its first two characters.
                if (A204.Length > 90)
                {
                    A204 = A204.Substring(0, 2);
                }
                // '期望职位' (expected position) is used only when neither '目标职能' nor '寻求职位' was
                // found.
                if (ly_A0202_1 < 0 && ly_A0203 > 0)
                {
                    int a0203Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0203 && fi.Index < a0203Last)
                        {
                            a0203Last = fi.Index;
                        }
                    }
                    if (a0203Last != 1000000 && (a0203Last - ly_A0203 - strFlag_A0203.Length) > 0)
                    {
                        A215 = getTxt.Substring(ly_A0203 + strFlag_A0203.Length, a0203Last - ly_A0203 - strFlag_A0203.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (A215.Length > 100)
                {
                    A215 = A215.Substring(0, 100);
                }
                // Quotes are doubled here because A215 is put into the insert without a further
                // Replace, unlike the other expectation values.
                A215 = A215.Replace("'", "''");
                string strF4 = "";

                // F4 comes from the '公司:' (company) label and is capped at 99 characters. When it
                // stays empty, the follow-up step derives it with GetF4 from the work text or the
                // whole text.
                if (ly_Account8_1 > 0)
                {
                    int aF4Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Account8_1 && fi.Index < aF4Last)
                        {
                            aF4Last = fi.Index;
                        }
                    }
                    if (aF4Last != 1000000 && (aF4Last - ly_Account8_1 - strFlag_Account8_1.Length) > 0)
                    {
                        strF4 = getTxt.Substring(ly_Account8_1 + strFlag_Account8_1.Length, aF4Last - ly_Account8_1 - strFlag_Account8_1.Length).Replace("：", "");
                        if (strF4.Length > 99)
                        {
                            strF4 = strF4.Substring(0, 99);
                        }
                    }
                }

                string strCVSource = "";

                // CVSource comes from '第一推荐人:', is capped at 99 characters, and is written only by
                // the follow-up update.
                if (ly_Account7_1 > 0)
                {
                    int a205Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Account7_1 && fi.Index < a205Last)
                        {
                            a205Last = fi.Index;
                        }
                    }
                    if (a205Last != 1000000 && (a205Last - ly_Account7_1 - strFlag_Account7_1.Length) > 0)
                    {
                        strCVSource = getTxt.Substring(ly_Account7_1 + strFlag_Account7_1.Length, a205Last - ly_Account7_1 - strFlag_Account7_1.Length).Replace("：", "");
                        if (strCVSource.Length > 99)
                        {
                            strCVSource = strCVSource.Substring(0, 99);
                        }
                    }
                }
                string AX3 = "";
                // AX3 comes from '职位:' (position), is capped at 140 characters, and is inserted as
                // A0206.
                if (ly_Account9_1 > 0)
                {
                    int aX3Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Account9_1 && fi.Index < aX3Last)
                        {
                            aX3Last = fi.Index;
                        }
                    }
                    if (aX3Last != 1000000)
                    {
                        AX3 = getTxt.Substring(ly_Account9_1 + strFlag_Account9_1.Length, aX3Last - ly_Account9_1 - strFlag_Account9_1.Length).Replace("：", "");
                        if (AX3.Length > 140)
                        {
                            AX3 = AX3.Substring(0, 140);
                        }
                    }
                }
                // dl runs the insert. The update and the content insert later go through da.
                MyHRDAL.THRDAL dl = new MyHRDAL.THRDAL();
                try
                {
                    string resumeUserValue = "";
                    resumeUserValue = getUser;
                    // An empty getDate becomes the current time. Any other value is parsed with
                    // Convert.ToDateTime and reformatted. A value that cannot be parsed throws
                    // into the catch below, which returns false before any insert.
                    if (getDate == "")
                    {
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    strBody = "";
                    strgwinfo = strBody;
                    // strgwinfo is reused for the first five values, A0201 to A0205: strExpect
                    // (still empty here, filled later by the update), target location, industry,
                    // position and salary.
                    strgwinfo = strgwinfo + "'" + strExpect + "','" + A204.Replace("'", "''") + "'";
                    strgwinfo = strgwinfo + ",'" + A502.Replace("'", "''") + "','" + A215 + "','" + A189.Replace("'", "''") + "'";
                    // After the shared field values come user, subject, date, marital status, F4
                    // and AX3, matching OPName, subject, OPDate, A0105, F4 and A0206. That makes
                    // 25 values for 25 columns.
                    strBody = strgwinfo + "," + strField + ",'" + resumeUserValue.Replace("'", "''") + "','" + getSubject.Replace("'", "''") + "','" + getDate + "','" + strwh + "','" + strF4.Replace("'", "''") + "','" + AX3.Replace("'", "''") + "' ";
                    string strFieldAdd = "";
                    strFieldAdd = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    strFieldAdd = strFieldAdd + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,subject,OPDate,A0105,F4,A0206 ";
                    // The statement is built by concatenation and ends with 'select @@IDentity',
                    // so ExecuteScalar returns the identity generated for the new row in this
                    // session.
                    string sql = "insert into ZPResumeInfo(" + strFieldAdd + ")values(" + strBody + "); select @@IDentity";
                    object max = dl.ExecuteScalar(sql);
                    // A null scalar means no row ID came back, and the method then returns false.
                    if (max != null)
                    {
                        try
                        {
                            int agworkstart = -1;
                            int ajjiehun = -1;
                            int jlTitle = -1;
                            int jlZ = -1;
                            int jlLocation = -1;
                            int TitleLy = -1;
                            int lxworkt = -1;
                            string RTemp = "";
                            RTemp = getTxt;
                            // Section headings join the list only now, so they bound the work and
                            // language extracts below without changing fields that were already
                            // inserted. Some of them repeat labels already in the list; a repeated
                            // entry does not change a minimum.
                            agworkstart = baseInfo.GetMatchIndex(strFlag_Account1, RTemp);
                            list.Add(new FlagItem(agworkstart, strFlag_Account1));
                            ajjiehun = baseInfo.GetMatchIndex(strFlag_Account2, RTemp);
                            list.Add(new FlagItem(ajjiehun, strFlag_Account2));
                            jlTitle = baseInfo.GetMatchIndex(strFlag_Account3, RTemp);
                            // When '教育经历' is absent, the heading variable switches to '教育背景' and
                            // that position is used instead.
                            if (jlTitle < 0)
                            {
                                strFlag_Account3 = "教育背景";
                                jlTitle = baseInfo.GetMatchIndex(strFlag_Account3, RTemp);
                                list.Add(new FlagItem(jlTitle, strFlag_Account3));
                            }
                            else
                            {
                                list.Add(new FlagItem(jlTitle, strFlag_Account3));
                            }
                            jlZ = baseInfo.GetMatchIndex(strFlag_Account4, RTemp);
                            list.Add(new FlagItem(jlZ, strFlag_Account4));
                            // '语言能力' (language ability) is searched after the education heading,
                            // else after the work-experience heading, else anywhere. A mention
                            // before those headings is therefore passed over.
                            if (jlTitle > 0)
                            {
                                jlLocation = RTemp.IndexOf(strFlag_Account5, jlTitle);
                                list.Add(new FlagItem(jlLocation, strFlag_Account5));
                            }
                            else if (m_gztime_zf > 0)
                            {
                                jlLocation = RTemp.IndexOf(strFlag_Account5, m_gztime_zf);
                                list.Add(new FlagItem(jlLocation, strFlag_Account5));
                            }
                            else
                            {
                                jlLocation = baseInfo.GetMatchIndex(strFlag_Account5, RTemp);
                                list.Add(new FlagItem(jlLocation, strFlag_Account5));
                            }
                            TitleLy = baseInfo.GetMatchIndex(strFlag_Account6, RTemp);
                            list.Add(new FlagItem(TitleLy, strFlag_Account6));
                            lxworkt = baseInfo.GetMatchIndex(strFlag_Account7, RTemp);
                            list.Add(new FlagItem(lxworkt, strFlag_Account7));
                            string strA3000 = "";
                            string strA2900 = "";
                            // Work text starts four characters after the heading at m_gztime_ks,
                            // which suits every heading word because each is four characters long.
                            // It ends at the next label other than '居住地' and '专业'; those two are
                            // ignored so they do not cut the work history short.
                            if (m_gztime_ks > 0)
                            {
                                int aksLast = 1000000;
                                foreach (FlagItem fi in list)
                                {
                                    if (fi.Index > m_gztime_ks && fi.Index < aksLast && fi.Value != strFlag_A0109 && fi.Value != strFlag_A0197)
                                    {
                                        aksLast = fi.Index;
                                    }
                                }
                                if (aksLast != 1000000 && (aksLast - m_gztime_ks - strFlag_Account7_2.Length) < RTemp.Length)
                                {
                                    strA3000 = RTemp.Substring(m_gztime_ks + strFlag_Account7_2.Length, aksLast - m_gztime_ks - strFlag_Account7_2.Length).Replace("'", "''");
                                }
                                else if (aksLast == 1000000)
                                {
                                    // No later label exists, so the rest of the text is taken and
                                    // capped at 800 characters.
                                    strA3000 = RTemp.Substring(m_gztime_ks + strFlag_Account7_2.Length, RTemp.Length - m_gztime_ks - strFlag_Account7_2.Length).Replace("'", "''");
                                    if (strA3000.Length > 800)
                                    {
                                        strA3000 = strA3000.Substring(0, 800);
                                    }
                                }
                            }
                            else if (m_gztime_zf > 0)
                            {
                                // Reached when the work-history heading was not found above
                                // position 0; the work-experience heading then marks the start,
                                // with the same skipped labels and cap.
                                int azfLast = 1000000;
                                foreach (FlagItem fi in list)
                                {
                                    if (fi.Index > m_gztime_zf && fi.Index < azfLast && fi.Value != strFlag_A0109 && fi.Value != strFlag_A0197)
                                    {
                                        azfLast = fi.Index;
                                    }
                                }
                                if (azfLast != 1000000 && (azfLast - m_gztime_zf - strFlag_A0213_1.Length) < RTemp.Length)
                                {
                                    strA3000 = RTemp.Substring(m_gztime_zf + strFlag_A0213_1.Length, azfLast - m_gztime_zf - strFlag_A0213_1.Length).Replace("'", "''");
                                }
                                else if (azfLast == 1000000)
                                {
                                    strA3000 = RTemp.Substring(m_gztime_zf + strFlag_A0213_1.Length, RTemp.Length - m_gztime_zf - strFlag_A0213_1.Length).Replace("'", "''");
                                    if (strA3000.Length > 800)
                                    {
                                        strA3000 = strA3000.Substring(0, 800);
                                    }
                                }
                            }
                            // Language text for F2 runs after '语言能力' up to the next label other
                            // than '居住地'. It is capped at 100 characters when it runs to the end
                            // of the text.
                            if (jlLocation > 0)
                            {
                                int a3009Last = 1000000;
                                foreach (FlagItem fi in list)
                                {
                                    if (fi.Index > jlLocation && fi.Index < a3009Last && fi.Value != strFlag_A0109)
                                    {
                                        a3009Last = fi.Index;
                                    }
                                }
                                if (a3009Last != 1000000 && (a3009Last - jlLocation - strFlag_Account5.Length) < RTemp.Length)
                                {
                                    strA2900 = RTemp.Substring(jlLocation + strFlag_Account5.Length, a3009Last - jlLocation - strFlag_Account5.Length);
                                }
                                else if (a3009Last == 1000000)
                                {
                                    strA2900 = RTemp.Substring(jlLocation + strFlag_Account5.Length, RTemp.Length - jlLocation - strFlag_Account5.Length);
                                    if (strA2900.Length > 100)
                                    {
                                        strA2900 = strA2900.Substring(0, 100);
                                    }
                                }
                            }
                            if (strA3000.Trim() != "")
                            {
                                // The work text yields the begin-work year for A0201 through
                                // GetBeginWorkYear. It also yields F4 through GetF4 when the '公司:'
                                // label gave nothing.
                                strExpect = baseInfo.GetBeginWorkYear(strA3000);
                                if (strF4.Trim() == "")
                                {
                                    strF4 = baseInfo.GetF4(strA3000);
                                }
                            }
                            // If F4 is still empty, GetF4 is run on the whole text.
                            if (strF4.Trim() == "")
                            {
                                strF4 = baseInfo.GetF4(getTxt);
                            }
                            SqlCommand com1;
                            string sqlStr;
                            // Follow-up update. CVSource, F4, A0125 (set to the new ID), the
                            // begin-work year and the education text are concatenated into the
                            // statement. The long work and language texts go as the parameters
                            // @strF2 and @F2 into F1 and F2.
                            sqlStr = "update ZPResumeInfo set CVSource='" + strCVSource.Replace("'", "''") + "',F4='" + strF4.Replace("'", "''") + "',A0125='" + max.ToString() + "',A0201='" + strExpect.Replace("'", "''") + "',A0110='" + strCity + "',F1=@strF2,F2=@F2 where ID=" + max.ToString();
                            com1 = new SqlCommand(sqlStr);
                            // The work text was quote-doubled during extraction; this Replace
                            // turns every straight quote left in it into a typographic one before
                            // it is sent as a Text parameter.
                            com1.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = strA3000.Replace("'", "’");
                            com1.Parameters.Add("@F2", System.Data.SqlDbType.NVarChar).Value = strA2900;
                            da.ExecuteNonQuery(com1);
                            // Deletes any content row for this ID and inserts the full text in one
                            // batch, leaving one Content row for the ID after it runs.
                            sqlStr = "delete from ZPResumeInfo_3 where ResumeID=" + max.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + max.ToString() + "," + "@Content" + ")";
                            com1 = new SqlCommand(sqlStr);
                            com1.Parameters.Add("@Content", System.Data.SqlDbType.Text).Value = getTxt.Replace("'", "’");
                            da.ExecuteNonQuery(com1);
                        }
                        catch (Exception)
                        {
                        }
                        // Returns true once the row exists, even when the follow-up update or the
                        // content insert failed and the empty catch above swallowed the error.
                        return true;
                    }
                    // Reached only when the insert returned null.
                    return false;
                }
                catch
                {
                    // Any exception while formatting the date or running the insert is reported as
                    // false.
                    return false;
                }
            }
            catch (Exception)
            {
                // Catches exceptions raised while extracting fields, such as an
                // ArgumentOutOfRangeException from Substring, and reports them as false.
                return false;
            }
        }
        /// <summary>
        /// Overload for input that also carries a message ID and a resume name. Labels have no
        /// colons ('姓名' name, '性别' sex), and the duplicate check uses only name, sex, birth and
        /// subject. MessageID, ResumeName, subject and Date go to MessageID, A0123, subject and
        /// OPDate. There is no outer try: an exception during field extraction reaches the caller,
        /// and only the insert and what follows it return false on failure.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
            GetBaseInfo baseInfo = new GetBaseInfo();
            ClearHtml clr = new ClearHtml();
            string strField = "";
            string strBody = "";
            //基本信息
            string strFlag_Account0 = "基本信息";//基本信息
            //求职意向
            string strFlag_Account1 = "求职意向";//求职意向

            // Section headings used after the insert, with '求职意向' (job intention) added as the
            // first one, so each number here is one higher than in the other overloads.
            string strFlag_Account2 = "自我评价";//自我评价
            string strFlag_Account3 = "项目经验";//项目经验
            string strFlag_Account4 = "教育经历";//教育经历
            string strFlag_Account5 = "证书";//证书
            string strFlag_Account6 = "语言能力";//语言能力
            string strFlag_Account7 = "IT技能";//IT技能
            string strFlag_Account8 = "培训经历";//培训经历




            //取基本信息所在地址
            int ly_Account0 = baseInfo.GetMatchIndex(strFlag_Account0, getTxt);
            if (ly_Account0 < 0)
            {
                ly_Account0 = baseInfo.GetMatchIndex("个人信息", getTxt);
            }


            // Same boundary list as in the other entry points; every extraction below cuts up to
            // the nearest later entry.
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            // Without a colon in the label, the value starts at the colon and the Replace calls
            // remove it. Example: '姓名' at 10 and '性别' at 15 give Substring(12, 3).
            string strFlag_A0101 = "姓名";//姓名
            string strFlag_A0104 = "性别";//性别
            string strFlag_A0109 = "居住地";//居住地
            string strFlag_A0117 = "工作年限";//工作年限
            string strFlag_A0116 = "户口";//户口
            string strFlag_A0123 = "目前年薪";//目前年薪
            string strFlag_A0111 = "地址";//地址
            string strFlag_A0105 = "邮编";
            string strFlag_A0133 = "家庭电话";//家庭电话
            string strFlag_A0113 = "移动电话";//移动电话
            string strFlag_A0182 = "个人主页";//个人主页
            string strFlag_A0112 = "公司电话";//公司电话
            string strFlag_A0185 = "传呼机";//传呼机
            string strFlag_A0179 = "证件类型";//证件类型
            string strFlag_A0183 = "证件号";//证件号
            string strFlag_A0196 = "毕业学校";//毕业学校
            string strFlag_A0118 = "学历";//学历
            string strFlag_A0138 = "联系电话";//联系电话
            string strFlag_A0107 = "年龄";//年龄
            string strFlag_A0122 = "工作类型";//工作类型
            string strFlag_A0115 = "教育程度";//教育程度
            string strFlag_A0203 = "期望职位";//期望职位
            string strFlag_A0201 = "期望薪资";//期望薪资
            string strFlag_A0210 = "期望工作地点";//期望工作地点
            string strFlag_A0190 = "期望行业";//期望行业
            string strFlag_A0188 = "职业专长";//职业专长
            string strFlag_A0186 = "电子邮箱";//电子邮箱
            string strFlag_A0139 = "电话";//电话
            string strFlag_A0202 = "求职意向";//求职意向
            string strFlag_A0213 = "到岗所需时间";//到岗所需时间
            string strFlag_A0108 = "出生日期";//出生日期
            string strFlag_A0110 = "现住址";//现住址
            // '目前所在地' (current location) is an extra residence label in this overload. It is used
            // when neither '居住地' nor '现住址' is found.
            string strFlag_A0109_1 = "目前所在地";//目前所在地
            string strFlag_A0197 = "专业";//专业
            string strFlag_A0106 = "出生年月";//出生年月
            string strFlag_A0127 = "出身年月";//出身年月
            string strFlag_A0213_1 = "工作经验";//工作经验
            string strFlag_A0197_1 = "学历以及专业";//学历以及专业
            string strFlag_A0184 = "E-mail";//E-mail
            string strFlag_A0155 = "原籍";//原籍
            string strFlag_A0156 = "政治面貌";//政治面貌
            string strFlag_A0157 = "民族";//民族
            string strFlag_A0196_1 = "毕业院校";//毕业院校
            string strFlag_A2901 = "自我评价";//自我评价
            string strFlag_A0214 = "教育背景";//教育背景
            string strFlag_A0214_1 = "教育经历";//教育经历
            string strFlag_A0216 = "项目经验";//项目经验
            string strFlag_A0214_2 = "语言能力";
            string strFlag_A0111_1 = "现居住地";//现居住地
            string strFlag_A0113_1 = "手机";//手机
            string strFlag_A0126 = "Email";//Email
            string strFlag_A0146 = "IT技能";//IT技能
            string strFlag_A0146_1 = "电子邮件";//电子邮件
            string strFlag_A0208 = "特长技能";//特长技能
            string strFlag_A0141 = "籍贯";//籍贯
            string strFlag_A0190_1 = "希望行业";//希望行业
            string strFlag_A0210_1 = "目标地点";//目标地点
            string strFlag_A0201_1 = "期望工资";//期望工资
            string strFlag_A0202_1 = "目标职能";//目标职能
            string strFlag_A0201_2 = "期望薪金";//期望薪金
            string strFlag_A0148 = "英语水平";//英语水平
            string strFlag_A0151 = "技术特长";//技术特长
            string strFlag_A0213_2 = "工作经历";//工作经历
            string strFlag_A0193_1 = "国籍";//国籍
            string strFlag_A0211 = "户口所在地";//户口所在地
            string strFlag_A0125 = "婚姻状况";//婚姻状况
            string strFlag_A0214_3 = "教育培训";//教育培训
            string strFlag_A0125_1 = "婚否";//婚否
            string strFlag_A0167 = "身高";//身高
            string strFlag_A0211_1 = "户籍";//户籍
            string strFlag_A0202_2 = "希望职能";//希望职能
            string strFlag_A0138_1 = "联系方式";//联系方式
            string strFlag_A0110_1 = "所在地区";//所在地区
            string strFlag_A0131 = "健康状况";//健康状况



            // Same date-range anchor as in the other parse methods. Here it also decides, after
            // the insert, whether the synonym headings are tried.
            int RLocation = baseInfo.GetMatchIndex("[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}", getTxt);//工作时间段
            int ly_A0101 = baseInfo.GetMatchIndex(strFlag_A0101, getTxt);
            list.Add(new FlagItem(ly_A0101, strFlag_A0101));

            int ly_A0104 = baseInfo.GetMatchIndex(strFlag_A0104, getTxt);
            list.Add(new FlagItem(ly_A0104, strFlag_A0104));


            int ly_A0109 = baseInfo.GetMatchIndex(strFlag_A0109, getTxt);
            list.Add(new FlagItem(ly_A0109, strFlag_A0109));

            int ly_A0117 = baseInfo.GetMatchIndex(strFlag_A0117, getTxt);
            list.Add(new FlagItem(ly_A0117, strFlag_A0117));

            int ly_A0116 = baseInfo.GetMatchIndex(strFlag_A0116, getTxt);
            list.Add(new FlagItem(ly_A0116, strFlag_A0116));

            int ly_A0123 = baseInfo.GetMatchIndex(strFlag_A0123, getTxt);
            list.Add(new FlagItem(ly_A0123, strFlag_A0123));

            int ly_A0111 = baseInfo.GetMatchIndex(strFlag_A0111, getTxt);
            list.Add(new FlagItem(ly_A0111, strFlag_A0111));

            int ly_A0105 = baseInfo.GetMatchIndex(strFlag_A0105, getTxt);
            list.Add(new FlagItem(ly_A0105, strFlag_A0105));

            int ly_A0113 = baseInfo.GetMatchIndex(strFlag_A0113, getTxt);
            list.Add(new FlagItem(ly_A0113, strFlag_A0113));

            int ly_A0133 = baseInfo.GetMatchIndex(strFlag_A0133, getTxt);
            list.Add(new FlagItem(ly_A0133, strFlag_A0133));

            int ly_A0182 = baseInfo.GetMatchIndex(strFlag_A0182, getTxt);
            list.Add(new FlagItem(ly_A0182, strFlag_A0182));

            int ly_A0112 = baseInfo.GetMatchIndex(strFlag_A0112, getTxt);
            list.Add(new FlagItem(ly_A0112, strFlag_A0112));

            int ly_A0185 = baseInfo.GetMatchIndex(strFlag_A0185, getTxt);
            list.Add(new FlagItem(ly_A0185, strFlag_A0185));

            int ly_A0179 = baseInfo.GetMatchIndex(strFlag_A0179, getTxt);
            list.Add(new FlagItem(ly_A0179, strFlag_A0179));

            int ly_A0183 = baseInfo.GetMatchIndex(strFlag_A0183, getTxt);
            list.Add(new FlagItem(ly_A0183, strFlag_A0183));

            int ly_A0196 = baseInfo.GetMatchIndex(strFlag_A0196, getTxt);
            list.Add(new FlagItem(ly_A0196, strFlag_A0196));

            int ly_A0118 = baseInfo.GetMatchIndex(strFlag_A0118, getTxt);
            list.Add(new FlagItem(ly_A0118, strFlag_A0118));

            int ly_A0138 = baseInfo.GetMatchIndex(strFlag_A0138, getTxt);
            list.Add(new FlagItem(ly_A0138, strFlag_A0138));

            int ly_A0107 = baseInfo.GetMatchIndex(strFlag_A0107, getTxt);
            list.Add(new FlagItem(ly_A0107, strFlag_A0107));

            int ly_A0122 = baseInfo.GetMatchIndex(strFlag_A0122, getTxt);
            list.Add(new FlagItem(ly_A0122, strFlag_A0122));

            int ly_A0115 = baseInfo.GetMatchIndex(strFlag_A0115, getTxt);
            list.Add(new FlagItem(ly_A0115, strFlag_A0115));

            int ly_A0203 = baseInfo.GetMatchIndex(strFlag_A0203, getTxt);
            list.Add(new FlagItem(ly_A0203, strFlag_A0203));

            int ly_A0201 = baseInfo.GetMatchIndex(strFlag_A0201, getTxt);
            list.Add(new FlagItem(ly_A0201, strFlag_A0201));

            int ly_A0210 = baseInfo.GetMatchIndex(strFlag_A0210, getTxt);
            list.Add(new FlagItem(ly_A0210, strFlag_A0210));

            int ly_A0190 = baseInfo.GetMatchIndex(strFlag_A0190, getTxt);
            list.Add(new FlagItem(ly_A0190, strFlag_A0190));

            int ly_A0188 = baseInfo.GetMatchIndex(strFlag_A0188, getTxt);
            list.Add(new FlagItem(ly_A0188, strFlag_A0188));

            int ly_A0186 = baseInfo.GetMatchIndex(strFlag_A0186, getTxt);
            list.Add(new FlagItem(ly_A0186, strFlag_A0186));

            int ly_A0139 = baseInfo.GetMatchIndex(strFlag_A0139, getTxt);
            list.Add(new FlagItem(ly_A0139, strFlag_A0139));

            int ly_A0202 = baseInfo.GetMatchIndex(strFlag_A0202, getTxt);
            list.Add(new FlagItem(ly_A0202, strFlag_A0202));

            int ly_A0213 = baseInfo.GetMatchIndex(strFlag_A0213, getTxt);
            list.Add(new FlagItem(ly_A0213, strFlag_A0213));

            int ly_A0108 = baseInfo.GetMatchIndex(strFlag_A0108, getTxt);
            list.Add(new FlagItem(ly_A0108, strFlag_A0108));

            int ly_A0110 = baseInfo.GetMatchIndex(strFlag_A0110, getTxt);
            list.Add(new FlagItem(ly_A0110, strFlag_A0110));

            int ly_A0109_1 = baseInfo.GetMatchIndex(strFlag_A0109_1, getTxt);
            list.Add(new FlagItem(ly_A0109_1, strFlag_A0109_1));

            int ly_A0197 = baseInfo.GetMatchIndex(strFlag_A0197, getTxt);
            list.Add(new FlagItem(ly_A0197, strFlag_A0197));

            int ly_A0106 = baseInfo.GetMatchIndex(strFlag_A0106, getTxt);
            list.Add(new FlagItem(ly_A0106, strFlag_A0106));

            int ly_Gj48_A0127 = baseInfo.GetMatchIndex(strFlag_A0127, getTxt);
            list.Add(new FlagItem(ly_Gj48_A0127, strFlag_A0127));

            int ly_A0197_1 = baseInfo.GetMatchIndex(strFlag_A0197_1, getTxt);
            list.Add(new FlagItem(ly_A0197_1, strFlag_A0197_1));

            int ly_A0184 = baseInfo.GetMatchIndex(strFlag_A0184, getTxt);
            list.Add(new FlagItem(ly_A0184, strFlag_A0184));

            int ly_A0155 = baseInfo.GetMatchIndex(strFlag_A0155, getTxt);
            list.Add(new FlagItem(ly_A0155, strFlag_A0155));

            // '政治面貌' (political status) is recorded only as a boundary; no field is read from it.
            int ly_Account0_5 = baseInfo.GetMatchIndex(strFlag_A0156, getTxt);
            list.Add(new FlagItem(ly_Account0_5, strFlag_A0156));

            int ly_Gj48_A0157 = baseInfo.GetMatchIndex(strFlag_A0157, getTxt);
            list.Add(new FlagItem(ly_Gj48_A0157, strFlag_A0157));

            int ly_A0196_1 = baseInfo.GetMatchIndex(strFlag_A0196_1, getTxt);
            list.Add(new FlagItem(ly_A0196_1, strFlag_A0196_1));

            int ly_A2901 = baseInfo.GetMatchIndex(strFlag_A2901, getTxt);
            list.Add(new FlagItem(ly_A2901, strFlag_A2901));

            int ly_A0214 = baseInfo.GetMatchIndex(strFlag_A0214, getTxt);
            list.Add(new FlagItem(ly_A0214, strFlag_A0214));

            int ly_A0214_1 = baseInfo.GetMatchIndex(strFlag_A0214_1, getTxt);
            list.Add(new FlagItem(ly_A0214_1, strFlag_A0214_1));

            int ly_A0216 = baseInfo.GetMatchIndex(strFlag_A0216, getTxt);
            list.Add(new FlagItem(ly_A0216, strFlag_A0216));

            int ly_A0214_2 = baseInfo.GetMatchIndex(strFlag_A0214_2, getTxt);
            list.Add(new FlagItem(ly_A0214_2, strFlag_A0214_2));

            int ly_A0111_1 = baseInfo.GetMatchIndex(strFlag_A0111_1, getTxt);
            list.Add(new FlagItem(ly_A0111_1, strFlag_A0111_1));

            int ly_A0113_1 = baseInfo.GetMatchIndex(strFlag_A0113_1, getTxt);
            list.Add(new FlagItem(ly_A0113_1, strFlag_A0113_1));

            int ly_A0126 = getTxt.ToLower().IndexOf("email");
            list.Add(new FlagItem(ly_A0126, strFlag_A0126));

            int ly_A0146 = getTxt.ToLower().IndexOf("it技能");
            list.Add(new FlagItem(ly_A0146, strFlag_A0146));

            int ly_A0146_1 = baseInfo.GetMatchIndex(strFlag_A0146_1, getTxt);
            list.Add(new FlagItem(ly_A0146_1, strFlag_A0146_1));

            int ly_A0208 = baseInfo.GetMatchIndex(strFlag_A0208, getTxt);
            list.Add(new FlagItem(ly_A0208, strFlag_A0208));

            int ly_A0141 = baseInfo.GetMatchIndex(strFlag_A0141, getTxt);
            list.Add(new FlagItem(ly_A0141, strFlag_A0141));

            int ly_A0190_1 = baseInfo.GetMatchIndex(strFlag_A0190_1, getTxt);
            list.Add(new FlagItem(ly_A0190_1, strFlag_A0190_1));

            int ly_A0210_1 = baseInfo.GetMatchIndex(strFlag_A0210_1, getTxt);
            list.Add(new FlagItem(ly_A0210_1, strFlag_A0210_1));

            int ly_A0201_1 = baseInfo.GetMatchIndex(strFlag_A0201_1, getTxt);
            list.Add(new FlagItem(ly_A0201_1, strFlag_A0201_1));

            int ly_A0202_1 = baseInfo.GetMatchIndex(strFlag_A0202_1, getTxt);
            list.Add(new FlagItem(ly_A0202_1, strFlag_A0202_1));

            int ly_A0201_2 = baseInfo.GetMatchIndex(strFlag_A0201_2, getTxt);
            list.Add(new FlagItem(ly_A0201_2, strFlag_A0201_2));

            int ly_A0148 = baseInfo.GetMatchIndex(strFlag_A0148, getTxt);
            list.Add(new FlagItem(ly_A0148, strFlag_A0148));

            int ly_A0151 = baseInfo.GetMatchIndex(strFlag_A0151, getTxt);
            list.Add(new FlagItem(ly_A0151, strFlag_A0151));

            // ly_Account7_1 is the work-history heading and ly_Account7_2 the work-experience
            // heading. This overload tries the synonym headings only later, inside the follow-up
            // step.
            int ly_Account7_1 = -1;
            int ly_Account7_2 = -1;

            // Searches only the text before the first date range. It takes the last '工作经历', or
            // failing that the last '工作经验', and gives both variables that position.
            if (RLocation > 0)//这里是为了用正则表达式查找的位置排除 XX至XX 这样出问题的
            {
                ly_Account7_1 = getTxt.Substring(0, RLocation).LastIndexOf(strFlag_A0213_2);
                if (ly_Account7_1 == -1)
                {
                    ly_Account7_1 = getTxt.Substring(0, RLocation).LastIndexOf(strFlag_A0213_1);
                }
                ly_Account7_2 = ly_Account7_1;
            }
            // Falls back to the last '工作经历' anywhere in the text.
            if (ly_Account7_1 == -1)
            {
                ly_Account7_1 = getTxt.LastIndexOf(strFlag_A0213_2);
            }

            list.Add(new FlagItem(ly_Account7_1, strFlag_A0213_2));
            // The work-experience heading gets its own search only when the date-range step left
            // it at -1. It is then taken after '求职意向' when that exists, else as the last
            // occurrence.
            if (ly_Account7_2 == -1)
            {
                if (ly_A0202 > 0)
                {
                    ly_Account7_2 = getTxt.IndexOf(strFlag_A0213_1, ly_A0202);
                    list.Add(new FlagItem(ly_Account7_2, strFlag_A0213_1));
                }
                else
                {
                    ly_Account7_2 = getTxt.LastIndexOf(strFlag_A0213_1);
                    list.Add(new FlagItem(ly_Account7_2, strFlag_A0213_1));
                }
            }
            int ly_A0193_1 = baseInfo.GetMatchIndex(strFlag_A0193_1, getTxt);
            list.Add(new FlagItem(ly_A0193_1, strFlag_A0193_1));

            int ly_A0211 = baseInfo.GetMatchIndex(strFlag_A0211, getTxt);
            list.Add(new FlagItem(ly_A0211, strFlag_A0211));

            int ly_A0125 = baseInfo.GetMatchIndex(strFlag_A0125, getTxt);
            list.Add(new FlagItem(ly_A0125, strFlag_A0125));

            int ly_A0214_3 = baseInfo.GetMatchIndex(strFlag_A0214_3, getTxt);
            list.Add(new FlagItem(ly_A0214_3, strFlag_A0214_3));

            int ly_A0138_1 = baseInfo.GetMatchIndex(strFlag_A0138_1, getTxt);
            list.Add(new FlagItem(ly_A0138_1, strFlag_A0138_1));

            int ly_A0110_1 = baseInfo.GetMatchIndex(strFlag_A0110_1, getTxt);
            list.Add(new FlagItem(ly_A0110_1, strFlag_A0110_1));

            int ly_A0131 = baseInfo.GetMatchIndex(strFlag_A0131, getTxt);
            list.Add(new FlagItem(ly_A0131, strFlag_A0131));

            int ly_A0125_1 = baseInfo.GetMatchIndex(strFlag_A0125_1, getTxt);
            list.Add(new FlagItem(ly_A0125_1, strFlag_A0125_1));

            int ly_A0167 = baseInfo.GetMatchIndex(strFlag_A0167, getTxt);
            list.Add(new FlagItem(ly_A0167, strFlag_A0167));

            int ly_Gj48_A0211 = baseInfo.GetMatchIndex(strFlag_A0211_1, getTxt);
            list.Add(new FlagItem(ly_Gj48_A0211, strFlag_A0211_1));

            int ly_A0202_2 = baseInfo.GetMatchIndex(strFlag_A0202_2, getTxt);
            list.Add(new FlagItem(ly_A0202_2, strFlag_A0202_2));
            string str_man = "男";
            string str_woman = "女";
            // Sex detection works as in the other overloads. '性别' is two characters here, so a
            // lone 男 at 50 moves ly_A0104 to 48.
            int manIndex = baseInfo.GetMatchIndex(str_man, getTxt);
            int womanIndex = baseInfo.GetMatchIndex(str_woman, getTxt);
            string strSex = "";
            if (manIndex > 0 && womanIndex == -1)
            {
                strSex = str_man;
                ly_A0104 = manIndex - strFlag_A0104.Length;
            }
            else if (womanIndex > 0 && manIndex == -1)
            {
                strSex = str_woman;
                ly_A0104 = womanIndex - strFlag_A0104.Length;
            }
            else if (manIndex != -1 && womanIndex != -1)
            {
                if (manIndex < womanIndex)
                {
                    strSex = "男";
                }
                else if (womanIndex < manIndex)
                {
                    strSex = "女";
                }
            }
            else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
            {
                strSex = "男";
            }
            else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
            {
                strSex = "女";
            }
            string strxm = "";
            // The name is taken from after '姓名'. This overload has no regex or subject fallbacks,
            // so a missing label or a missing boundary leaves the name empty.
            if (ly_A0101 >= 0)
            {
                int a101Last = 1000000;
                string a101Current = "";
                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0101 && fi.Index < a101Last)
                    {
                        a101Last = fi.Index;
                        a101Current = fi.Value;
                    }
                }
                // The same sentinel guard as elsewhere: with no later label, no cut is made.
                if (getTxt.Length > a101Last - ly_A0101 - strFlag_A0101.Length)
                {
                    strxm = getTxt.Substring(ly_A0101 + strFlag_A0101.Length, a101Last - ly_A0101 - strFlag_A0101.Length).Replace("：", "").Replace(":", "");
                }
                // Both branches cut a longer value to three characters, so the name is at most
                // three characters whichever label ended it.
                if (strxm.Length > 3 && a101Current != strFlag_A0104)
                {
                    strxm = strxm.Substring(0, 3);
                }
                else if (strxm.Length > 3)
                {
                    strxm = strxm.Substring(0, 3);
                }
            }

            string strnl = "";
            string myDZ = "";

            // Residence tries '居住地', '现住址' and '目前所在地' in turn, each requiring a real boundary.
            // '地址' is ignored after '居住地' for the same reason as in the first overload. There is
            // no GetA0112 fallback.
            if (ly_A0109 > 0)
            {
                int a109Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0109 && fi.Index < a109Last && fi.Value != "地址")
                    {
                        a109Last = fi.Index;
                    }
                }
                if (a109Last != 1000000)
                {
                    myDZ = getTxt.Substring(ly_A0109 + strFlag_A0109.Length, a109Last - ly_A0109 - strFlag_A0109.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ly_A0110 > 0)
            {
                int a110Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0110 && fi.Index < a110Last)
                    {
                        a110Last = fi.Index;
                    }
                }
                if (a110Last != 1000000)
                {
                    myDZ = getTxt.Substring(ly_A0110 + strFlag_A0110.Length, a110Last - ly_A0110 - strFlag_A0110.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ly_A0109_1 > 0)
            {
                int a109_1Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0109_1 && fi.Index < a109_1Last)
                    {
                        a109_1Last = fi.Index;
                    }
                }
                if (a109_1Last != 1000000)
                {
                    myDZ = getTxt.Substring(ly_A0109_1 + strFlag_A0109_1.Length, a109_1Last - ly_A0109_1 - strFlag_A0109_1.Length).Replace("：", "").Replace(":", "");
                }
            }
            // A residence value longer than 50 characters keeps its first two characters.
            if (myDZ.Length > 50)
            {
                myDZ = myDZ.Substring(0, 2);
            }

            string strBirth = "";
            // Birth sources: '出生日期', '出生年月', '出身年月', then the age regex, then getBirthForOther.
            // Each label branch needs a real boundary, and this overload has no '生日' label.
            if (ly_A0108 > 0)
            {
                int a108Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0108 && fi.Index < a108Last)
                    {
                        a108Last = fi.Index;
                    }
                }
                if (a108Last != 1000000)
                {
                    strBirth = getTxt.Substring(ly_A0108 + strFlag_A0108.Length, a108Last - ly_A0108 - strFlag_A0108.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ly_A0106 > 0)
            {
                int a106Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0106 && fi.Index < a106Last)
                    {
                        a106Last = fi.Index;
                    }
                }
                if (a106Last != 1000000)
                {
                    strBirth = getTxt.Substring(ly_A0106 + strFlag_A0106.Length, a106Last - ly_A0106 - strFlag_A0106.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ly_Gj48_A0127 > 0)
            {
                int a127Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_Gj48_A0127 && fi.Index < a127Last)
                    {
                        a127Last = fi.Index;
                    }
                }
                if (a127Last != 1000000)
                {
                    strBirth = getTxt.Substring(ly_Gj48_A0127 + strFlag_A0127.Length, a127Last - ly_Gj48_A0127 - strFlag_A0127.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ly_A0107 > 0)
            {
                // A two-digit age after '年龄' is reduced to just its digits and stored as the birth
                // value.
                System.Text.RegularExpressions.Regex TitleTemplet = new System.Text.RegularExpressions.Regex(@"年龄[：:]{0,1}[0-9]{2}");
                strBirth = TitleTemplet.Match(getTxt).Groups[0].Value;
                if (strBirth.Trim() != "")
                {
                    strBirth = strBirth.Substring(strBirth.Length - 2, 2);
                }
            }
            else
            {
                strBirth = baseInfo.getBirthForOther(getTxt);
            }

            if (strBirth.Length > 12)
            {
                strBirth = strBirth.Substring(0, 12);
            }
            string str_Mobile = "";

            // The mobile is searched over the whole text with the bare 11-digit pattern only.
            // Label fallbacks come after the duplicate check.
            str_Mobile = Getphone51job(getTxt);
            MyHRDAL.THRDAL da = new MyHRDAL.THRDAL();

            // Duplicate check without email or mobile, using only name, sex, birth and subject. A
            // positive ID is recorded and true is returned before marital status, email and the
            // other fields are computed.
            int curSameResumeID = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(strxm, strSex, strBirth, subject);
            if (curSameResumeID > 0)
            {
                this.SameResume = true;
                this.SameResumeID = curSameResumeID;
                return true;
            }
            string strwh = "";
            if (getTxt.IndexOf("未婚") > 0)
            {
                strwh = "未婚";
            }
            else if (getTxt.IndexOf("已婚") > 0)
            {
                strwh = "已婚";
            }

            string strEmail = "";

            // The email comes from the text after '姓名' when that label is above 0, else from the
            // whole text. Unlike the other entry points, '.comm' is not rewritten.
            if (ly_A0101 > 0)
            {
                strEmail = baseInfo.getEmail(getTxt.Substring(ly_A0101, getTxt.Length - ly_A0101));
            }
            else
            {
                strEmail = baseInfo.getEmail(getTxt);
            }
            if (strEmail != "")
            {
                // A leading '电子邮件', '邮箱' or 'e-mail' is stripped by skipping 4, 2 or 6 characters
                // past the first of them found.
                strEmail = strEmail.ToLower();
                if (strEmail.IndexOf("电子邮件") >= 0)
                {
                    int m_ly = strEmail.IndexOf("电子邮件");
                    strEmail = strEmail.Substring(m_ly + 4, strEmail.Length - m_ly - 4);
                }
                else if (strEmail.IndexOf("邮箱") >= 0)
                {
                    int m_ly = strEmail.IndexOf("邮箱");
                    strEmail = strEmail.Substring(m_ly + 2, strEmail.Length - m_ly - 2);
                }
                else if (strEmail.IndexOf("e-mail") >= 0)
                {
                    int m_ly = strEmail.IndexOf("e-mail");
                    strEmail = strEmail.Substring(m_ly + 6, strEmail.Length - m_ly - 6);
                }
                if (strEmail.Length > 100)
                {
                    strEmail = strEmail.Substring(0, 100);
                }
            }



            string strnx = "";
            // Same work-years chain: regex helper, then the '工作年限' value capped at 49 characters,
            // then the keyword list in array order.
            strnx = GetnianxianJob(getTxt);
            if (strnx.Trim() == "" && ly_A0117 > 0)
            {
                int a117Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0117 && fi.Index < a117Last)
                    {
                        a117Last = fi.Index;
                    }
                }
                if (a117Last != 1000000)
                {
                    strnx = getTxt.Substring(ly_A0117 + strFlag_A0117.Length, a117Last - ly_A0117 - strFlag_A0117.Length).Replace("：", "").Replace(":", "");
                    if (strnx.Length > 50)
                    {
                        strnx = strnx.Substring(0, 49);
                    }
                }
            }
            if (strnx.Trim() == "")
            {
                string ncS1 = "在读学生";
                string ncS2 = "应届毕业生";
                string ncS3 = "一年以上";
                string ncS4 = "二年以上";
                string ncS5 = "三年以上";
                string ncS6 = "五年以上";
                string ncS7 = "八年以上";
                string ncS8 = "十年以上";
                string ncS81 = "一年半";
                string ncS82 = "一年";

                string ncS83 = "二年半";
                string ncS84 = "二年";

                string ncS85 = "三年半";
                string ncS86 = "三年";

                string ncS87 = "四年半";
                string ncS88 = "四年";

                string ncS89 = "五年半";
                string ncS90 = "五年";

                string ncS91 = "半年";
                string ncS92 = "1年以上";
                string ncS93 = "2年以上";
                string ncS94 = "3年以上";
                string[] _getNC;
                _getNC = new string[] { ncS1, ncS2, ncS3, ncS4, ncS5, ncS6, ncS7, ncS8, ncS81, ncS82, ncS83, ncS84, ncS85, ncS86, ncS87, ncS88, ncS89, ncS90, ncS91, ncS92, ncS93, ncS94 };
                for (int i = 0; i < _getNC.Length; i++)
                {
                    if (baseInfo.GetMatchIndex(_getNC[i].ToString(), getTxt) > 0)
                    {
                        strnx = _getNC[i].Trim().ToString();
                        break;
                    }
                }
            }
            string strProvince = "";
            string strCity = "";

            // The salary text after '目前年薪' is capped at 50 characters and inserted as A0109
            // through strProvince.
            if (ly_A0123 > 0)
            {
                int a123Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0123 && fi.Index < a123Last)
                    {
                        a123Last = fi.Index;
                    }
                }
                if (a123Last - ly_A0123 - strFlag_A0123.Length < getTxt.Length)
                {
                    strProvince = getTxt.Substring(ly_A0123 + strFlag_A0123.Length, a123Last - ly_A0123 - strFlag_A0123.Length).Replace("：", "").Replace(":", "");
                    if (strProvince.Length > 50)
                    {
                        strProvince = strProvince.Substring(0, 50);
                    }
                }
            }
            strCity = "";
            // Education text comes from '教育背景', '教育经历' or '教育培训'. '专业' is ignored as a boundary,
            // and for the first heading '毕业院校' as well. Without any later label, the rest of the
            // text is taken, up to 400 characters.
            if (ly_A0214 > 0)
            {
                int a214Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0214 && fi.Index < a214Last && fi.Value != "专业" && fi.Value != strFlag_A0196_1)
                    {
                        a214Last = fi.Index;
                    }
                }
                if (a214Last - ly_A0214 - strFlag_A0214.Length < getTxt.Length)
                {
                    strCity = getTxt.Substring(ly_A0214 + strFlag_A0214.Length, a214Last - ly_A0214 - strFlag_A0214.Length).Replace("：", "").Replace(":", "");
                }
                else if (a214Last == 1000000)
                {
                    strCity = getTxt.Substring(ly_A0214 + strFlag_A0214.Length, getTxt.Length - ly_A0214 - strFlag_A0214.Length).Replace("'", "''");
                    if (strCity.Length > 400)
                    {
                        strCity = strCity.Substring(0, 400);
                    }
                }
            }
            else if (ly_A0214_1 > 0)
            {
                int a214_1Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0214_1 && fi.Index < a214_1Last && fi.Value != "专业")
                    {
                        a214_1Last = fi.Index;
                    }
                }
                if (a214_1Last - ly_A0214_1 - strFlag_A0214_1.Length < getTxt.Length)
                {
                    strCity = getTxt.Substring(ly_A0214_1 + strFlag_A0214_1.Length, a214_1Last - ly_A0214_1 - strFlag_A0214_1.Length).Replace("：", "").Replace(":", "");
                }
                else if (a214_1Last == 1000000)
                {
                    strCity = getTxt.Substring(ly_A0214_1 + strFlag_A0214_1.Length, getTxt.Length - ly_A0214_1 - strFlag_A0214_1.Length).Replace("'", "''");
                    if (strCity.Length > 400)
                    {
                        strCity = strCity.Substring(0, 400);
                    }
                }
            }
            else if (ly_A0214_3 > 0)
            {
                int a214_3Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0214_3 && fi.Index < a214_3Last && fi.Value != "专业")
                    {
                        a214_3Last = fi.Index;
                    }
                }
                if (a214_3Last - ly_A0214_3 - strFlag_A0214_3.Length < getTxt.Length)
                {
                    strCity = getTxt.Substring(ly_A0214_3 + strFlag_A0214_3.Length, a214_3Last - ly_A0214_3 - strFlag_A0214_3.Length).Replace("：", "").Replace(":", "");
                }
                else if (a214_3Last == 1000000)
                {
                    strCity = getTxt.Substring(ly_A0214_3 + strFlag_A0214_3.Length, getTxt.Length - ly_A0214_3 - strFlag_A0214_3.Length).Replace("'", "''");
                    if (strCity.Length > 400)
                    {
                        strCity = strCity.Substring(0, 400);
                    }
                }
            }
            // Doubled for the A0110 value that the update statement concatenates.
            strCity = strCity.Replace("'", "''");
            string strWhiCh = "";
            if (strCity != "")
            {
                strWhiCh = baseInfo.getXueLiWgx2(strCity);
            }
            if (strWhiCh == "" || strWhiCh == "未填写")
            {
                strWhiCh = baseInfo.getXueLiWgx2(getTxt);
            }
            // Degree fallbacks as in the first overload, except that both the '学历以及专业' and the
            // '学历' (degree) branches use only the length test, which fails when the sentinel is
            // still set.
            if (strWhiCh == "" || strWhiCh == "未填写")
            {
                if (ly_A0197_1 > 0)
                {
                    int a197_1Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0197_1 && fi.Index < a197_1Last && fi.Value != strFlag_A0197)
                        {
                            a197_1Last = fi.Index;
                        }
                    }
                    if (a197_1Last - ly_A0197_1 - strFlag_A0197_1.Length < getTxt.Length)
                    {
                        strWhiCh = getTxt.Substring(ly_A0197_1 + strFlag_A0197_1.Length, a197_1Last - ly_A0197_1 - strFlag_A0197_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0118 > 0)
                {
                    int a118Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0118 && fi.Index < a118Last)
                        {
                            a118Last = fi.Index;
                        }
                    }
                    if (a118Last - ly_A0118 - strFlag_A0118.Length < getTxt.Length)
                    {
                        strWhiCh = getTxt.Substring(ly_A0118 + strFlag_A0118.Length, a118Last - ly_A0118 - strFlag_A0118.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (strWhiCh.Length > 20)
                {
                    strWhiCh = "";
                }
            }
            string strgwinfo = "";
            string mytime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The '移动电话' label is used only when the regex found nothing, and only with a real
            // boundary. '电话' is again skipped as a boundary.
            if (ly_A0113 > 0 && str_Mobile.Trim() == "")//提取手机
            {
                int a113Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0113 && fi.Index < a113Last && fi.Value != "电话")
                    {
                        a113Last = fi.Index;
                    }
                }
                if (a113Last != 1000000)
                {
                    str_Mobile = getTxt.Substring(ly_A0113 + strFlag_A0113.Length, a113Last - ly_A0113 - strFlag_A0113.Length).Replace("：", "").Replace(":", "");
                }
            }
            // The remaining phone labels are tried only when none of '移动电话', '家庭电话' (home phone)
            // or '公司电话' (office phone) exists and the mobile is still empty.
            if (ly_A0113 == -1 && ly_A0133 == -1 && ly_A0112 == -1 && str_Mobile.Trim() == "")
            {
                if (ly_A0138 > 0)//提取电话
                {
                    int a138Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        // '电话' is skipped after '联系电话', because it is contained in that label and
                        // would make the length negative.
                        if (fi.Index > ly_A0138 && fi.Index < a138Last && fi.Value != strFlag_A0139)
                        {
                            a138Last = fi.Index;
                        }
                    }
                    if (a138Last == 1000000 || a138Last - ly_A0138 - strFlag_A0138.Length > getTxt.Length)
                    {
                        str_Mobile = getTxt.Substring(ly_A0138 + strFlag_A0138.Length, Math.Min(8, getTxt.Length - ly_A0138 - strFlag_A0138.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        str_Mobile = getTxt.Substring(ly_A0138 + strFlag_A0138.Length, a138Last - ly_A0138 - strFlag_A0138.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0139 > 0)
                {
                    int a139Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0139 && fi.Index < a139Last)
                        {
                            a139Last = fi.Index;
                        }
                    }
                    if (a139Last == 1000000 || a139Last - ly_A0139 - strFlag_A0139.Length > getTxt.Length)
                    {
                        str_Mobile = getTxt.Substring(ly_A0139 + strFlag_A0139.Length, Math.Min(8, getTxt.Length - ly_A0139 - strFlag_A0139.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        str_Mobile = getTxt.Substring(ly_A0139 + strFlag_A0139.Length, a139Last - ly_A0139 - strFlag_A0139.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0113_1 > 0)
                {
                    int a113_1Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0113_1 && fi.Index < a113_1Last)
                        {
                            a113_1Last = fi.Index;
                        }
                    }
                    if (a113_1Last == 1000000 || a113_1Last - ly_A0113_1 - strFlag_A0113_1.Length > getTxt.Length)
                    {
                        str_Mobile = getTxt.Substring(ly_A0113_1 + strFlag_A0113_1.Length, Math.Min(11, getTxt.Length - ly_A0113_1 - strFlag_A0113_1.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        str_Mobile = getTxt.Substring(ly_A0113_1 + strFlag_A0113_1.Length, a113_1Last - ly_A0113_1 - strFlag_A0113_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // A labelled value longer than 40 characters keeps its first 30. Unlike the other
                // overloads, there is no first-digit test.
                if (str_Mobile.Length > 40)
                {
                    str_Mobile = str_Mobile.Substring(0, 30);
                }
            }
            // Letters and non-Latin-1 characters are removed from every mobile value in this
            // overload, including one found by the regex.
            str_Mobile = System.Text.RegularExpressions.Regex.Replace(str_Mobile, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");//去除汉字和字母

            string strworkstart = "";
            // Registration and origin text is derived exactly as in the first overload and stored
            // in A0111.
            if (ly_A0211 > 0)
            {
                int a211Last = 1000000;
                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0211 && fi.Index < a211Last)
                    {
                        a211Last = fi.Index;
                    }
                }
                if (a211Last == 1000000 || a211Last - ly_A0211 - strFlag_A0211.Length > getTxt.Length || a211Last - ly_A0211 - strFlag_A0211.Length < 0)
                {
                    strworkstart = getTxt.Substring(ly_A0211 + strFlag_A0211.Length, Math.Min(4, getTxt.Length - ly_A0211 - strFlag_A0211.Length)).Replace("：", "").Replace(":", "");
                }
                else
                {
                    strworkstart = getTxt.Substring(ly_A0211 + strFlag_A0211.Length, a211Last - ly_A0211 - strFlag_A0211.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ly_A0116 > 0 && ly_A0116 > ly_A0101)
            {
                int a116Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0116 && fi.Index < a116Last)
                    {
                        a116Last = fi.Index;
                    }
                }
                if (a116Last != 1000000)
                {
                    strworkstart = getTxt.Substring(ly_A0116 + strFlag_A0116.Length, a116Last - ly_A0116 - strFlag_A0116.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ly_A0155 > 0)
            {
                int a155Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0155 && fi.Index < a155Last)
                    {
                        a155Last = fi.Index;
                    }
                }
                if (a155Last != 1000000)
                {
                    strworkstart = getTxt.Substring(ly_A0155 + strFlag_A0155.Length, a155Last - ly_A0155 - strFlag_A0155.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ly_A0141 > 0)
            {
                int a141Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0141 && fi.Index < a141Last)
                    {
                        a141Last = fi.Index;
                    }
                }
                if (a141Last != 1000000)
                {
                    strworkstart = getTxt.Substring(ly_A0141 + strFlag_A0141.Length, a141Last - ly_A0141 - strFlag_A0141.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ly_Gj48_A0211 > 0)
            {
                int a211_1Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_Gj48_A0211 && fi.Index < a211_1Last)
                    {
                        a211_1Last = fi.Index;
                    }
                }
                if (a211_1Last != 1000000)
                {
                    strworkstart = getTxt.Substring(ly_Gj48_A0211 + strFlag_A0211_1.Length, a211_1Last - ly_Gj48_A0211 - strFlag_A0211_1.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (strworkstart.Length > 100)
            {
                strworkstart = strworkstart.Substring(0, 2);
            }
            // Same positional value list as in the other overloads; it must stay aligned with the
            // column names in strFieldAdd.
            string strC = "";
            strC = "'" + strxm.Replace("'", "''") + "','" + strSex + "','" + strBirth.Replace("'", "''") + "','" + myDZ.Replace("'", "''") + "','" + strProvince.Replace("'", "''") + "'";
            strC = strC + ",'','" + strEmail.Replace("'", "''") + "','" + strgwinfo + "','" + mytime + "','" + str_Mobile.Replace("'", "''") + "'";
            strField = strC + ",'" + strnx.Replace("'", "''") + "','" + strworkstart.Replace("'", "''") + "','" + strnl + "','" + strWhiCh.Replace("'", "''") + "'";

            string strExpect = "";
            // '寻求职位' substitutes for '目标职能' when the latter is absent, which also disables the
            // '期望职位' fallback.
            if (ly_A0202_1 < 0)
            {
                ly_A0202_1 = baseInfo.GetMatchIndex("寻求职位", getTxt);
            }
            string A502 = "";
            string A204 = "";
            string A189 = "";
            string A215 = "";
            // Only this overload reads '希望行业' (desired industry) into A502. '期望行业' is the fallback
            // when it is absent.
            if (ly_A0190_1 > 0)
            {
                int a0190_1Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0190_1 && fi.Index < a0190_1Last)
                    {
                        a0190_1Last = fi.Index;
                    }
                }
                if (a0190_1Last != 1000000)
                {
                    A502 = getTxt.Substring(ly_A0190_1 + strFlag_A0190_1.Length, a0190_1Last - ly_A0190_1 - strFlag_A0190_1.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (ly_A0210_1 > 0)
            {
                int a0210_1Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0210_1 && fi.Index < a0210_1Last)
                    {
                        a0210_1Last = fi.Index;
                    }
                }
                if (a0210_1Last != 1000000)
                {
                    A204 = getTxt.Substring(ly_A0210_1 + strFlag_A0210_1.Length, a0210_1Last - ly_A0210_1 - strFlag_A0210_1.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (ly_A0201_1 > 0)
            {
                int a201_1Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0201_1 && fi.Index < a201_1Last)
                    {
                        a201_1Last = fi.Index;
                    }
                }
                if (a201_1Last != 1000000)
                {
                    A189 = getTxt.Substring(ly_A0201_1 + strFlag_A0201_1.Length, a201_1Last - ly_A0201_1 - strFlag_A0201_1.Length).Replace("：", "").Replace(":", "");
                }
                if (A189.Length > 20)
                {
                    A189 = A189.Substring(0, 20);
                }
            }

            if (ly_A0202_1 > 0)
            {
                int a202Last = 1000000;
                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0202_1 && fi.Index < a202Last)
                    {
                        a202Last = fi.Index;
                    }
                }
                if (a202Last - ly_A0202_1 - strFlag_A0202_1.Length > 0 && a202Last - ly_A0202_1 - strFlag_A0202_1.Length < getTxt.Length)
                {
                    A215 = getTxt.Substring(ly_A0202_1 + strFlag_A0202_1.Length, a202Last - ly_A0202_1 - strFlag_A0202_1.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (ly_A0190_1 < 0 && ly_A0190 > 0)
            {
                int a0190Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0190 && fi.Index < a0190Last)
                    {
                        a0190Last = fi.Index;
                    }
                }
                if (a0190Last != 1000000 && (a0190Last - ly_A0190 - strFlag_A0190.Length) > 0)
                {
                    A502 = getTxt.Substring(ly_A0190 + strFlag_A0190.Length, a0190Last - ly_A0190 - strFlag_A0190.Length).Replace("：", "").Replace(":", "");
                    if (A502.Length > 500)
                    {
                        A502 = A502.Substring(0, 500);
                    }
                }
            }
            if (A502.Length > 500)
            {
                A502 = A502.Substring(0, 300);
            }
            if (ly_A0210_1 < 0 && ly_A0210 > 0)
            {
                int a0210Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0210 && fi.Index < a0210Last)
                    {
                        a0210Last = fi.Index;
                    }
                }
                if (a0210Last != 1000000 && (a0210Last - ly_A0210 - strFlag_A0210.Length) > 0)
                {
                    A204 = getTxt.Substring(ly_A0210 + strFlag_A0210.Length, a0210Last - ly_A0210 - strFlag_A0210.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (A204.Length > 90)
            {
                A204 = A204.Substring(0, 2);
            }
            if (ly_A0202_1 < 0 && ly_A0203 > 0)
            {
                int a0203Last = 1000000;

                foreach (FlagItem fi in list)
                {
                    if (fi.Index > ly_A0203 && fi.Index < a0203Last)
                    {
                        a0203Last = fi.Index;
                    }
                }
                if (a0203Last != 1000000 && (a0203Last - ly_A0203 - strFlag_A0203.Length) > 0)
                {
                    A215 = getTxt.Substring(ly_A0203 + strFlag_A0203.Length, a0203Last - ly_A0203 - strFlag_A0203.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (A215.Length > 100)
            {
                A215 = A215.Substring(0, 100);
            }
            A215 = A215.Replace("'", "''");
            // dl runs the insert and the content insert; da runs the follow-up update.
            MyHRDAL.THRDAL dl = new MyHRDAL.THRDAL();
            try
            {
                string resumeUserValue = "";
                resumeUserValue = getUser;
                strBody = "";
                strC = strBody;
                strC = strC + "'" + strExpect + "','" + A204.Replace("'", "''") + "'";
                strC = strC + ",'" + A502.Replace("'", "''") + "','" + A215 + "','" + A189.Replace("'", "''") + "'";
                // The first 20 values end with the user name. MessageID, ResumeName, subject, date
                // and marital status are appended inside the SQL string below.
                strBody = strC + "," + strField + ",'" + resumeUserValue.Replace("'", "''") + "'";

                string strFieldAdd = "";
                strFieldAdd = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                // MessageID and A0123 sit between OPName and subject, so ResumeName lands in A0123
                // and the marital status, last, in A0105.
                strFieldAdd = strFieldAdd + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,MessageID,A0123,subject,OPDate,A0105 ";
                // There is no empty-string branch for Date here. An empty or unparsable Date
                // throws inside this try, and the method returns false without inserting.
                string sql = "insert into ZPResumeInfo(" + strFieldAdd + ")values(" + strBody + ",'" + MessageID.Replace("'", "''") + "','" + ResumeName.Replace("'", "''") + "','" + subject.Replace("'", "''") + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + strwh + "'); select @@IDentity";
                object max = dl.ExecuteScalar(sql);
                if (max != null)
                {
                    try
                    {
                        string strSqlInsert = "";
                        // '求职意向' is added as a boundary first, so a work or language extract that
                        // runs into the job-intention heading stops there.
                        int jlTitle = baseInfo.GetMatchIndex(strFlag_Account1, getTxt);
                        list.Add(new FlagItem(jlTitle, strFlag_Account1));

                        int agworkstart = -1;
                        int ajjiehun = -1;
                        int jlTitle2 = -1;
                        int jlZ = -1;
                        int jlLocation = -1;
                        int TitleLy = -1;
                        int lxworkt = -1;
                        string RTemp = "";
                        RTemp = getTxt;
                        agworkstart = baseInfo.GetMatchIndex(strFlag_Account2, RTemp);
                        list.Add(new FlagItem(agworkstart, strFlag_Account2));
                        ajjiehun = baseInfo.GetMatchIndex(strFlag_Account3, RTemp);
                        list.Add(new FlagItem(ajjiehun, strFlag_Account3));
                        jlTitle2 = baseInfo.GetMatchIndex(strFlag_Account4, RTemp);
                        // Falls back to '教育背景' when '教育经历' is absent.
                        if (jlTitle2 < 0)
                        {
                            strFlag_Account4 = "教育背景";
                            jlTitle2 = baseInfo.GetMatchIndex(strFlag_Account4, RTemp);
                            list.Add(new FlagItem(jlTitle2, strFlag_Account4));
                        }
                        else
                        {
                            list.Add(new FlagItem(jlTitle2, strFlag_Account4));
                        }
                        jlZ = baseInfo.GetMatchIndex(strFlag_Account5, RTemp);
                        list.Add(new FlagItem(jlZ, strFlag_Account5));
                        // '语言能力' is searched after the education heading when one exists, else
                        // anywhere. There is no work-experience fallback in this overload.
                        if (jlTitle2 > 0)
                        {
                            jlLocation = RTemp.IndexOf(strFlag_Account6, jlTitle2);
                            list.Add(new FlagItem(jlLocation, strFlag_Account6));
                        }
                        else
                        {
                            jlLocation = baseInfo.GetMatchIndex(strFlag_Account6, RTemp);
                            list.Add(new FlagItem(jlLocation, strFlag_Account6));
                        }
                        TitleLy = baseInfo.GetMatchIndex(strFlag_Account7, RTemp);
                        list.Add(new FlagItem(TitleLy, strFlag_Account7));
                        lxworkt = baseInfo.GetMatchIndex(strFlag_Account8, RTemp);
                        list.Add(new FlagItem(lxworkt, strFlag_Account8));

                        string strA3000 = "";
                        string strA2900 = "";
                        string strF4 = "";
                        // Work text starts after '工作经历' when that heading was found above position
                        // 0. '居住地' and '专业' are ignored as boundaries.
                        if (ly_Account7_1 > 0)
                        {
                            int a7_1Last = 1000000;
                            foreach (FlagItem fi in list)
                            {
                                if (fi.Index > ly_Account7_1 && fi.Index < a7_1Last && fi.Value != strFlag_A0109 && fi.Value != strFlag_A0197)
                                {
                                    a7_1Last = fi.Index;
                                }
                            }
                            if (a7_1Last != 1000000 && (a7_1Last - ly_Account7_1 - strFlag_A0213_2.Length) < RTemp.Length)
                            {
                                strA3000 = RTemp.Substring(ly_Account7_1 + strFlag_A0213_2.Length, a7_1Last - ly_Account7_1 - strFlag_A0213_2.Length).Replace("'", "''");
                            }
                            else if (a7_1Last == 1000000)
                            {
                                strA3000 = RTemp.Substring(ly_Account7_1 + strFlag_A0213_2.Length, RTemp.Length - ly_Account7_1 - strFlag_A0213_2.Length).Replace("'", "''");
                                if (strA3000.Length > 800)
                                {
                                    strA3000 = strA3000.Substring(0, 800);
                                }
                            }
                        }
                        else
                        {
                            // Synonym headings are tried only when a date range exists and no
                            // work-experience heading was found. Unlike the other overloads, the
                            // last occurrence in the whole text is taken, not only one before the
                            // date range.
                            if (RLocation > 0 && ly_Account7_2 < 0)
                            {
                                string[] _getbodyKeyS3;
                                _getbodyKeyS3 = new string[] { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                                for (int i = 0; i < 6; i++)
                                {
                                    int lys = getTxt.LastIndexOf(_getbodyKeyS3[i]);
                                    if (lys > 0)
                                    {
                                        ly_Account7_2 = lys;
                                        break;
                                    }
                                }
                            }
                            // The cut skips strFlag_A0213_1.Length, which is four characters, and
                            // that also covers the four-character synonym headings.
                            if (ly_Account7_2 > 0)
                            {
                                int a7_2Last = 1000000;
                                foreach (FlagItem fi in list)
                                {
                                    if (fi.Index > ly_Account7_2 && fi.Index < a7_2Last && fi.Value != strFlag_A0109 && fi.Value != strFlag_A0197)
                                    {
                                        a7_2Last = fi.Index;
                                    }
                                }
                                if (a7_2Last != 1000000 && (a7_2Last - ly_Account7_2 - strFlag_A0213_1.Length) < RTemp.Length)
                                {
                                    strA3000 = RTemp.Substring(ly_Account7_2 + strFlag_A0213_1.Length, a7_2Last - ly_Account7_2 - strFlag_A0213_1.Length).Replace("'", "''");
                                }
                                else if (a7_2Last == 1000000)
                                {
                                    strA3000 = RTemp.Substring(ly_Account7_2 + strFlag_A0213_1.Length, RTemp.Length - ly_Account7_2 - strFlag_A0213_1.Length).Replace("'", "''");
                                    if (strA3000.Length > 800)
                                    {
                                        strA3000 = strA3000.Substring(0, 800);
                                    }
                                }
                            }
                        }
                        // Language text for F2 runs after '语言能力' up to the next label other than
                        // '居住地', capped at 100 characters when it runs to the end.
                        if (jlLocation > 0)
                        {
                            int a3009Last = 1000000;
                            foreach (FlagItem fi in list)
                            {
                                if (fi.Index > jlLocation && fi.Index < a3009Last && fi.Value != strFlag_A0109)
                                {
                                    a3009Last = fi.Index;
                                }
                            }
                            if (a3009Last != 1000000 && (a3009Last - jlLocation - strFlag_Account6.Length) < RTemp.Length)
                            {
                                strA2900 = RTemp.Substring(jlLocation + strFlag_Account6.Length, a3009Last - jlLocation - strFlag_Account6.Length);
                            }
                            else if (a3009Last == 1000000)
                            {
                                strA2900 = RTemp.Substring(jlLocation + strFlag_Account6.Length, RTemp.Length - jlLocation - strFlag_Account6.Length);
                                if (strA2900.Length > 100)
                                {
                                    strA2900 = strA2900.Substring(0, 100);
                                }
                            }
                        }
                        // Here F4 is always recomputed from the work text when there is any, with
                        // the whole text as the fallback.
                        if (strA3000.Trim() != "")
                        {
                            strExpect = baseInfo.GetBeginWorkYear(strA3000);
                            strF4 = baseInfo.GetF4(strA3000);
                        }
                        if (strF4.Trim() == "")
                        {
                            strF4 = baseInfo.GetF4(getTxt);
                        }
                        SqlCommand com1;
                        string sqlStr;
                        // Update without CVSource. A0125 receives the new ID and A0110 the
                        // quote-doubled education text; the work and language texts are passed as
                        // parameters.
                        sqlStr = "update ZPResumeInfo set F4='" + strF4.Replace("'", "''") + "',A0125='" + max.ToString() + "',A0201='" + strExpect.Replace("'", "''") + "',A0110='" + strCity + "',F1=@strF2,F2=@F2 where ID=" + max.ToString();
                        com1 = new SqlCommand(sqlStr);
                        com1.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = strA3000.Replace("'", "’");
                        com1.Parameters.Add("@F2", System.Data.SqlDbType.NVarChar).Value = strA2900;
                        da.ExecuteNonQuery(com1);
                        // Deletes and re-inserts the content row in one batch. The full text is
                        // passed as a parameter without the quote replacement used in the other
                        // overloads, and it goes through dl rather than da.
                        strSqlInsert = "delete from ZPResumeInfo_3 where ResumeID=" + max.ToString();
                        strSqlInsert = strSqlInsert + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + max.ToString() + ",@Content)";
                        com1 = new SqlCommand(strSqlInsert);
                        com1.Parameters.Add("@Content", System.Data.SqlDbType.Text).Value = getTxt;
                        dl.ExecuteNonQuery(com1);
                    }
                    catch (Exception)
                    {

                    }
                    // Returns true once the insert produced an ID, whatever the outcome of the
                    // follow-up.
                    return true;

                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Parses resumes whose labels have no colon, like the second overload, but with the first
        /// overload's name fallbacks, full duplicate check, date handling and insert columns. It
        /// also recognises a layout where the name follows '姓名|个人电话'. F4 and A0206 come from '公司：'
        /// and '职位：' with full-width colons, and there is no referee or CVSource handling. Returns
        /// true for a duplicate or a successful insert, false on a caught exception or a null
        /// identity.
        /// </summary>
        public bool Flag20Info1(string getTxt, string getUser, string getSubject, string getDate, string strSource)//A60情况：提取前程无忧_20网站 简历库的简历模板分析,无j解析程序
        {
            //定义常量
            try
            {
                GetBaseInfo baseInfo = new GetBaseInfo();
                ClearHtml clr = new ClearHtml();
                string strField = "";
                string strBody = "";

                //基本信息
                string strFlag_Account0 = "基本信息";//基本信息

                string strFlag_Account1 = "自我评价";//自我评价
                string strFlag_Account2 = "项目经验";//项目经验
                string strFlag_Account3 = "教育经历";//教育经历
                string strFlag_Account4 = "证书";//证书
                string strFlag_Account5 = "语言能力";//语言能力
                string strFlag_Account6 = "IT技能";//IT技能
                string strFlag_Account7 = "培训经历";//培训经历




                //取基本信息所在地址
                int ly_Account0 = baseInfo.GetMatchIndex(strFlag_Account0, getTxt);
                if (ly_Account0 < 0)
                {
                    ly_Account0 = baseInfo.GetMatchIndex("个人信息", getTxt);
                }

                // Boundary list shared by every extraction in this method.
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                string strFlag_A0101 = "姓名";//姓名
                string strFlag_A0104 = "性别";//性别
                string strFlag_A0109 = "居住地";//居住地
                string strFlag_A0117 = "工作年限";//工作年限
                string strFlag_A0116 = "户口";//户口
                string strFlag_A0123 = "目前年薪";//目前年薪
                string strFlag_A0111 = "地址";//地址
                string strFlag_A0105 = "邮编";
                string strFlag_A0133 = "家庭电话";//家庭电话
                string strFlag_A0113 = "移动电话";//移动电话
                string strFlag_A0182 = "个人主页";//个人主页
                string strFlag_A0112 = "公司电话";//公司电话
                string strFlag_A0185 = "传呼机";//传呼机
                string strFlag_A0179 = "证件类型";//证件类型
                string strFlag_A0183 = "证件号";//证件号
                string strFlag_A0196 = "毕业学校";//毕业学校
                string strFlag_A0118 = "学历";//学历
                string strFlag_A0138 = "联系电话";//联系电话
                string strFlag_A0107 = "年龄";//年龄
                string strFlag_A0122 = "工作类型";//工作类型
                string strFlag_A0115 = "教育程度";//教育程度
                string strFlag_A0203 = "期望职位";//期望职位
                string strFlag_A0201 = "期望薪资";//期望薪资
                string strFlag_A0210 = "期望工作地点";//期望工作地点
                string strFlag_A0190 = "期望行业";//期望行业
                string strFlag_A0188 = "职业专长";//职业专长
                string strFlag_A0186 = "电子邮箱";//电子邮箱
                string strFlag_A0139 = "电话";//电话
                string strFlag_A0202 = "求职意向";//求职意向
                string strFlag_A0213 = "到岗所需时间";//到岗所需时间
                string strFlag_A0108 = "出生日期";//出生日期
                string strFlag_A0110 = "现住址";//现住址
                string strFlag_A0197 = "专业";//专业
                string strFlag_A0106 = "出生年月";//出生年月
                string strFlag_A0127 = "出身年月";//出身年月
                string strFlag_A0213_1 = "工作经验";//工作经验
                string strFlag_A0197_1 = "学历以及专业";//学历以及专业
                string strFlag_A0184 = "E-mail";//E-mail
                string strFlag_A0155 = "原籍";//原籍
                string strFlag_A0156 = "政治面貌";//政治面貌
                string strFlag_A0157 = "民族";//民族
                string strFlag_A0196_1 = "毕业院校";//毕业院校
                string strFlag_A2901 = "自我评价";//自我评价
                string strFlag_A0214 = "教育背景";//教育背景
                string strFlag_A0214_1 = "教育经历";//教育经历
                string strFlag_A0216 = "项目经验";//项目经验
                string strFlag_A0214_2 = "语言能力";
                string strFlag_A0111_1 = "现居住地";//现居住地
                string strFlag_A0113_1 = "手机";//手机
                string strFlag_A0126 = "Email";//Email
                string strFlag_A0146 = "IT技能";//IT技能
                string strFlag_A0146_1 = "电子邮件";//电子邮件
                string strFlag_A0208 = "特长技能";//特长技能
                string strFlag_A0141 = "籍贯";//籍贯
                string strFlag_A0190_1 = "希望行业";//希望行业
                string strFlag_A0210_1 = "目标地点";//目标地点
                string strFlag_A0201_1 = "期望工资";//期望工资
                string strFlag_A0202_1 = "目标职能";//目标职能
                string strFlag_A0201_2 = "期望薪金";//期望薪金
                string strFlag_A0148 = "英语水平";//英语水平
                string strFlag_A0151 = "技术特长";//技术特长
                string strFlag_Account7_2 = "工作经历";//工作经历
                string strFlag_A0193_1 = "国籍";//国籍
                string strFlag_A0211 = "户口所在地";//户口所在地
                string strFlag_A0125 = "婚姻状况";//婚姻状况
                string strFlag_A0214_3 = "教育培训";//教育培训
                string strFlag_A0125_1 = "婚否";//婚否
                string strFlag_A0167 = "身高";//身高
                string strFlag_A0211_1 = "户籍";//户籍
                string strFlag_A0202_2 = "希望职能";//希望职能
                string strFlag_A0138_1 = "联系方式";//联系方式
                string strFlag_A0110_1 = "所在地区";//所在地区
                string strFlag_A0131 = "健康状况";//健康状况
                // Labels ending in a full-width colon include it in their length, so their values
                // start right after it.
                string strFlag_A0108_1 = "生日：";//生日：
                string strFlag_Account8_1 = "公司：";//公司：
                string strFlag_Account9_1 = "职位：";//职位：
                string strFlag_Account10_1 = "学校：";//学校：
                string strFlag_Account11_1 = "学校行业：";//学校行业：
                string strFlag_Account12_1 = "期望月薪：";//期望月薪：
                string strFlag_Account13_1 = "期望薪水";//期望薪水





                // Date-range anchor used to choose the work-history heading, including the synonym
                // list, before anything is inserted.
                int RLocation = baseInfo.GetMatchIndex("[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}", getTxt);//工作时间段
                int ly_A0101 = baseInfo.GetMatchIndex(strFlag_A0101, getTxt);
                list.Add(new FlagItem(ly_A0101, strFlag_A0101));

                int ly_A0104 = baseInfo.GetMatchIndex(strFlag_A0104, getTxt);
                list.Add(new FlagItem(ly_A0104, strFlag_A0104));


                int ly_A0109 = baseInfo.GetMatchIndex(strFlag_A0109, getTxt);
                list.Add(new FlagItem(ly_A0109, strFlag_A0109));

                int ly_A0117 = baseInfo.GetMatchIndex(strFlag_A0117, getTxt);
                list.Add(new FlagItem(ly_A0117, strFlag_A0117));

                int ly_A0116 = baseInfo.GetMatchIndex(strFlag_A0116, getTxt);
                list.Add(new FlagItem(ly_A0116, strFlag_A0116));

                int ly_A0123 = baseInfo.GetMatchIndex(strFlag_A0123, getTxt);
                list.Add(new FlagItem(ly_A0123, strFlag_A0123));

                int ly_A0111 = baseInfo.GetMatchIndex(strFlag_A0111, getTxt);
                list.Add(new FlagItem(ly_A0111, strFlag_A0111));

                int ly_A0105 = baseInfo.GetMatchIndex(strFlag_A0105, getTxt);
                list.Add(new FlagItem(ly_A0105, strFlag_A0105));

                int ly_A0113 = baseInfo.GetMatchIndex(strFlag_A0113, getTxt);
                list.Add(new FlagItem(ly_A0113, strFlag_A0113));

                int ly_A0133 = baseInfo.GetMatchIndex(strFlag_A0133, getTxt);
                list.Add(new FlagItem(ly_A0133, strFlag_A0133));

                int ly_A0182 = baseInfo.GetMatchIndex(strFlag_A0182, getTxt);
                list.Add(new FlagItem(ly_A0182, strFlag_A0182));

                int ly_A0112 = baseInfo.GetMatchIndex(strFlag_A0112, getTxt);
                list.Add(new FlagItem(ly_A0112, strFlag_A0112));

                int ly_A0185 = baseInfo.GetMatchIndex(strFlag_A0185, getTxt);
                list.Add(new FlagItem(ly_A0185, strFlag_A0185));

                int ly_A0179 = baseInfo.GetMatchIndex(strFlag_A0179, getTxt);
                list.Add(new FlagItem(ly_A0179, strFlag_A0179));

                int ly_A0183 = baseInfo.GetMatchIndex(strFlag_A0183, getTxt);
                list.Add(new FlagItem(ly_A0183, strFlag_A0183));

                int ly_A0196 = baseInfo.GetMatchIndex(strFlag_A0196, getTxt);
                list.Add(new FlagItem(ly_A0196, strFlag_A0196));

                int ly_A0118 = baseInfo.GetMatchIndex(strFlag_A0118, getTxt);
                list.Add(new FlagItem(ly_A0118, strFlag_A0118));

                int ly_A0138 = baseInfo.GetMatchIndex(strFlag_A0138, getTxt);
                list.Add(new FlagItem(ly_A0138, strFlag_A0138));

                int ly_A0107 = baseInfo.GetMatchIndex(strFlag_A0107, getTxt);
                list.Add(new FlagItem(ly_A0107, strFlag_A0107));

                int ly_A0122 = baseInfo.GetMatchIndex(strFlag_A0122, getTxt);
                list.Add(new FlagItem(ly_A0122, strFlag_A0122));

                int ly_A0115 = baseInfo.GetMatchIndex(strFlag_A0115, getTxt);
                list.Add(new FlagItem(ly_A0115, strFlag_A0115));

                int ly_A0203 = baseInfo.GetMatchIndex(strFlag_A0203, getTxt);
                list.Add(new FlagItem(ly_A0203, strFlag_A0203));

                int ly_A0201 = baseInfo.GetMatchIndex(strFlag_A0201, getTxt);
                list.Add(new FlagItem(ly_A0201, strFlag_A0201));

                int ly_A0210 = baseInfo.GetMatchIndex(strFlag_A0210, getTxt);
                list.Add(new FlagItem(ly_A0210, strFlag_A0210));

                int ly_A0190 = baseInfo.GetMatchIndex(strFlag_A0190, getTxt);
                list.Add(new FlagItem(ly_A0190, strFlag_A0190));

                int ly_A0188 = baseInfo.GetMatchIndex(strFlag_A0188, getTxt);
                list.Add(new FlagItem(ly_A0188, strFlag_A0188));

                int ly_A0186 = baseInfo.GetMatchIndex(strFlag_A0186, getTxt);
                list.Add(new FlagItem(ly_A0186, strFlag_A0186));

                int ly_A0139 = baseInfo.GetMatchIndex(strFlag_A0139, getTxt);
                list.Add(new FlagItem(ly_A0139, strFlag_A0139));

                int ly_A0202 = baseInfo.GetMatchIndex(strFlag_A0202, getTxt);
                list.Add(new FlagItem(ly_A0202, strFlag_A0202));

                int ly_A0213 = baseInfo.GetMatchIndex(strFlag_A0213, getTxt);
                list.Add(new FlagItem(ly_A0213, strFlag_A0213));

                int ly_A0108 = baseInfo.GetMatchIndex(strFlag_A0108, getTxt);
                list.Add(new FlagItem(ly_A0108, strFlag_A0108));

                int ly_A0110 = baseInfo.GetMatchIndex(strFlag_A0110, getTxt);
                list.Add(new FlagItem(ly_A0110, strFlag_A0110));

                int ly_A0197 = baseInfo.GetMatchIndex(strFlag_A0197, getTxt);
                list.Add(new FlagItem(ly_A0197, strFlag_A0197));

                int ly_A0106 = baseInfo.GetMatchIndex(strFlag_A0106, getTxt);
                list.Add(new FlagItem(ly_A0106, strFlag_A0106));

                int ly_Gj48_A0127 = baseInfo.GetMatchIndex(strFlag_A0127, getTxt);
                list.Add(new FlagItem(ly_Gj48_A0127, strFlag_A0127));

                int ly_A0197_1 = baseInfo.GetMatchIndex(strFlag_A0197_1, getTxt);
                list.Add(new FlagItem(ly_A0197_1, strFlag_A0197_1));

                int ly_A0184 = baseInfo.GetMatchIndex(strFlag_A0184, getTxt);
                list.Add(new FlagItem(ly_A0184, strFlag_A0184));

                int ly_A0155 = baseInfo.GetMatchIndex(strFlag_A0155, getTxt);
                list.Add(new FlagItem(ly_A0155, strFlag_A0155));

                int ly_A0156 = baseInfo.GetMatchIndex(strFlag_A0156, getTxt);
                list.Add(new FlagItem(ly_A0156, strFlag_A0156));

                int ly_Gj48_A0157 = baseInfo.GetMatchIndex(strFlag_A0157, getTxt);
                list.Add(new FlagItem(ly_Gj48_A0157, strFlag_A0157));

                int ly_A0196_1 = baseInfo.GetMatchIndex(strFlag_A0196_1, getTxt);
                list.Add(new FlagItem(ly_A0196_1, strFlag_A0196_1));

                int ly_A2901 = baseInfo.GetMatchIndex(strFlag_A2901, getTxt);
                list.Add(new FlagItem(ly_A2901, strFlag_A2901));

                int ly_A0214 = baseInfo.GetMatchIndex(strFlag_A0214, getTxt);
                list.Add(new FlagItem(ly_A0214, strFlag_A0214));

                int ly_A0214_1 = baseInfo.GetMatchIndex(strFlag_A0214_1, getTxt);
                list.Add(new FlagItem(ly_A0214_1, strFlag_A0214_1));

                int ly_A0216 = baseInfo.GetMatchIndex(strFlag_A0216, getTxt);
                list.Add(new FlagItem(ly_A0216, strFlag_A0216));

                int ly_A0214_2 = baseInfo.GetMatchIndex(strFlag_A0214_2, getTxt);
                list.Add(new FlagItem(ly_A0214_2, strFlag_A0214_2));

                int ly_A0111_1 = baseInfo.GetMatchIndex(strFlag_A0111_1, getTxt);
                list.Add(new FlagItem(ly_A0111_1, strFlag_A0111_1));

                int ly_A0113_1 = baseInfo.GetMatchIndex(strFlag_A0113_1, getTxt);
                list.Add(new FlagItem(ly_A0113_1, strFlag_A0113_1));

                int ly_A0126 = getTxt.ToLower().IndexOf("email");
                list.Add(new FlagItem(ly_A0126, strFlag_A0126));

                int ly_A0146 = getTxt.ToLower().IndexOf("it技能");
                list.Add(new FlagItem(ly_A0146, strFlag_A0146));

                int ly_A0146_1 = baseInfo.GetMatchIndex(strFlag_A0146_1, getTxt);
                list.Add(new FlagItem(ly_A0146_1, strFlag_A0146_1));

                int ly_A0208 = baseInfo.GetMatchIndex(strFlag_A0208, getTxt);
                list.Add(new FlagItem(ly_A0208, strFlag_A0208));

                int ly_A0141 = baseInfo.GetMatchIndex(strFlag_A0141, getTxt);
                list.Add(new FlagItem(ly_A0141, strFlag_A0141));

                int ly_A0190_1 = baseInfo.GetMatchIndex(strFlag_A0190_1, getTxt);
                list.Add(new FlagItem(ly_A0190_1, strFlag_A0190_1));

                int ly_A0210_1 = baseInfo.GetMatchIndex(strFlag_A0210_1, getTxt);
                list.Add(new FlagItem(ly_A0210_1, strFlag_A0210_1));

                int ly_A0201_1 = baseInfo.GetMatchIndex(strFlag_A0201_1, getTxt);
                list.Add(new FlagItem(ly_A0201_1, strFlag_A0201_1));

                int ly_A0202_1 = baseInfo.GetMatchIndex(strFlag_A0202_1, getTxt);
                list.Add(new FlagItem(ly_A0202_1, strFlag_A0202_1));

                int ly_A0201_2 = baseInfo.GetMatchIndex(strFlag_A0201_2, getTxt);
                list.Add(new FlagItem(ly_A0201_2, strFlag_A0201_2));

                int ly_A0148 = baseInfo.GetMatchIndex(strFlag_A0148, getTxt);
                list.Add(new FlagItem(ly_A0148, strFlag_A0148));

                int ly_A0151 = baseInfo.GetMatchIndex(strFlag_A0151, getTxt);
                list.Add(new FlagItem(ly_A0151, strFlag_A0151));
                // Heading selection follows the first overload: the last '工作经历' or '工作经验' before
                // the first date range, then the synonym list, then the last '工作经历' anywhere.
                int m_gztime_ks = -1;
                int m_gztime_zf = -1;
                if (RLocation > 0)//这里是为了用正则表达式查找的位置排除 XX至XX 这样出问题的
                {
                    m_gztime_ks = getTxt.Substring(0, RLocation).LastIndexOf(strFlag_Account7_2);
                    if (m_gztime_ks == -1)
                    {
                        m_gztime_ks = getTxt.Substring(0, RLocation).LastIndexOf(strFlag_A0213_1);
                        if (m_gztime_ks == -1)
                        {
                            string[] _getbodyKeyS3;
                            _getbodyKeyS3 = new string[] { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                            // Synonyms are tried in array order. All are four characters long,
                            // matching the four characters skipped when the work text is cut.
                            for (int i = 0; i < 6; i++)
                            {
                                int lys = getTxt.Substring(0, RLocation).LastIndexOf(_getbodyKeyS3[i].ToString());
                                if (lys > 0)
                                {
                                    m_gztime_ks = lys;
                                    break;
                                }
                            }
                        }
                    }
                    m_gztime_zf = m_gztime_ks;
                }
                if (m_gztime_ks == -1)
                {
                    m_gztime_ks = getTxt.LastIndexOf(strFlag_Account7_2);
                }
                list.Add(new FlagItem(m_gztime_ks, strFlag_Account7_2));
                if (m_gztime_zf == -1)
                {
                    if (ly_A0202 > 0)
                    {
                        m_gztime_zf = getTxt.IndexOf(strFlag_A0213_1, ly_A0202);
                        list.Add(new FlagItem(m_gztime_zf, strFlag_A0213_1));
                    }
                    else
                    {
                        m_gztime_zf = getTxt.LastIndexOf(strFlag_A0213_1);
                        list.Add(new FlagItem(m_gztime_zf, strFlag_A0213_1));
                    }
                }
                int ly_A0193_1 = baseInfo.GetMatchIndex(strFlag_A0193_1, getTxt);
                list.Add(new FlagItem(ly_A0193_1, strFlag_A0193_1));

                int ly_A0211 = baseInfo.GetMatchIndex(strFlag_A0211, getTxt);
                list.Add(new FlagItem(ly_A0211, strFlag_A0211));

                int ly_A0125 = baseInfo.GetMatchIndex(strFlag_A0125, getTxt);
                list.Add(new FlagItem(ly_A0125, strFlag_A0125));

                int ly_A0214_3 = baseInfo.GetMatchIndex(strFlag_A0214_3, getTxt);
                list.Add(new FlagItem(ly_A0214_3, strFlag_A0214_3));

                int ly_A0125_1 = baseInfo.GetMatchIndex(strFlag_A0125_1, getTxt);
                list.Add(new FlagItem(ly_A0125_1, strFlag_A0125_1));

                int ly_A0167 = baseInfo.GetMatchIndex(strFlag_A0167, getTxt);
                list.Add(new FlagItem(ly_A0167, strFlag_A0167));

                int ly_Gj48_A0211 = baseInfo.GetMatchIndex(strFlag_A0211_1, getTxt);
                list.Add(new FlagItem(ly_Gj48_A0211, strFlag_A0211_1));

                int ly_A0202_2 = baseInfo.GetMatchIndex(strFlag_A0202_2, getTxt);
                list.Add(new FlagItem(ly_A0202_2, strFlag_A0202_2));

                int ly_A0138_1 = baseInfo.GetMatchIndex(strFlag_A0138_1, getTxt);
                list.Add(new FlagItem(ly_A0138_1, strFlag_A0138_1));

                int ly_A0110_1 = baseInfo.GetMatchIndex(strFlag_A0110_1, getTxt);
                list.Add(new FlagItem(ly_A0110_1, strFlag_A0110_1));

                int ly_A0131 = baseInfo.GetMatchIndex(strFlag_A0131, getTxt);
                list.Add(new FlagItem(ly_A0131, strFlag_A0131));

                int ly_Account1_1 = baseInfo.GetMatchIndex(strFlag_A0108_1, getTxt);
                list.Add(new FlagItem(ly_Account1_1, strFlag_A0108_1));

                int ly_Account8_1 = baseInfo.GetMatchIndex(strFlag_Account8_1, getTxt);
                list.Add(new FlagItem(ly_Account8_1, strFlag_Account8_1));

                int ly_Account9_1 = baseInfo.GetMatchIndex(strFlag_Account9_1, getTxt);
                list.Add(new FlagItem(ly_Account9_1, strFlag_Account9_1));

                int ly_Account10_1 = baseInfo.GetMatchIndex(strFlag_Account10_1, getTxt);
                list.Add(new FlagItem(ly_Account10_1, strFlag_Account10_1));

                int ly_Account11_1 = baseInfo.GetMatchIndex(strFlag_Account11_1, getTxt);
                list.Add(new FlagItem(ly_Account11_1, strFlag_Account11_1));

                int ly_Account12_1 = baseInfo.GetMatchIndex(strFlag_Account12_1, getTxt);
                list.Add(new FlagItem(ly_Account12_1, strFlag_Account12_1));

                int ly_Account13_1 = baseInfo.GetMatchIndex(strFlag_Account13_1, getTxt);
                list.Add(new FlagItem(ly_Account13_1, strFlag_Account13_1));
                // Sex detection as in the other methods. With the two-character '性别' label, a lone
                // 女 at 80 puts ly_A0104 at 78.
                string str_man = "男";
                string str_woman = "女";
                int manIndex = baseInfo.GetMatchIndex(str_man, getTxt);
                int womanIndex = baseInfo.GetMatchIndex(str_woman, getTxt);
                string strSex = "";
                if (manIndex > 0 && womanIndex == -1)
                {
                    strSex = str_man;
                    ly_A0104 = manIndex - strFlag_A0104.Length;
                }
                else if (womanIndex > 0 && manIndex == -1)
                {
                    strSex = str_woman;
                    ly_A0104 = womanIndex - strFlag_A0104.Length;
                }
                else if (manIndex != -1 && womanIndex != -1)
                {
                    if (manIndex < womanIndex)
                    {
                        strSex = "男";
                    }
                    else if (womanIndex < manIndex)
                    {
                        strSex = "女";
                    }
                }
                else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    strSex = "男";
                }
                else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    strSex = "女";
                }
                string strxm = "";
                // Special layout where '姓名|个人电话' (name|personal phone) comes before the values.
                // The three characters after the seven-character marker are taken and every '1'
                // among them is removed, so a two-character name followed directly by a number
                // starting with 1 becomes just the name.
                int lys_a01 = getTxt.IndexOf("姓名|个人电话");
                if (lys_a01 > 0)
                {
                    // lys_a01 + 7 is the first character after the marker. Substring needs three
                    // characters there; otherwise it throws, and the outer catch turns that into
                    // false.
                    strxm = getTxt.Substring(lys_a01 + 7, 3).Replace("1", "").ToString();
                    // ly_A0101 is set to -1, so the later mobile and email searches cover the
                    // whole text instead of starting at the name label, and the '户口' test accepts
                    // any position above 0.
                    ly_A0101 = -1;
                }
                else
                {
                    // The usual '姓名' path: value up to the next label, with colons removed.
                    if (ly_A0101 >= 0)
                    {
                        int a101Last = 1000000;
                        string a101Current = "";
                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0101 && fi.Index < a101Last)
                            {
                                a101Last = fi.Index;
                                a101Current = fi.Value;
                            }
                        }
                        if (getTxt.Length > a101Last - ly_A0101 - strFlag_A0101.Length)
                        {
                            strxm = getTxt.Substring(ly_A0101 + strFlag_A0101.Length, a101Last - ly_A0101 - strFlag_A0101.Length).Replace("：", "").Replace(":", "");
                            // A value longer than three characters that was not ended by '性别' is
                            // cut to three. A value ended by '性别' and longer than 30 triggers a
                            // fresh search for '姓名', an optional '：', two or three CJK characters
                            // and '性别'. A value of 4 to 30 characters ended by '性别' is kept as it
                            // is.
                            if (strxm.Length > 3 && a101Current != strFlag_A0104)
                            {
                                strxm = strxm.Substring(0, 3);
                            }
                            else if (a101Current == strFlag_A0104 && strxm.Length > 30)
                            {
                                System.Text.RegularExpressions.Regex TitleTemplet1 = new System.Text.RegularExpressions.Regex(@"姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                                strxm = TitleTemplet1.Match(getTxt).Groups[0].Value;
                                if (strxm.Trim() != "")
                                {
                                    // Keeps the characters between '姓名' and '性别' and removes any
                                    // full-width colon.
                                    strxm = strxm.Substring(0, strxm.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                                }
                            }
                        }
                    }
                    else
                    {
                        // No name label: the first three CJK characters confirmed by the subject,
                        // then the 'name（男/NN岁）' shape, as in the first overload.
                        System.Text.RegularExpressions.Regex TitleTemplet = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{3}");//获取标题中第一个词组
                        string tp = TitleTemplet.Match(getTxt).Groups[0].Value;
                        if (tp.Trim() != "")
                        {
                            strxm = tp;
                            if (getSubject.IndexOf(strxm) < 0)//不相符
                            {
                                strxm = "";
                            }
                        }
                        if (strxm == "")
                        {
                            System.Text.RegularExpressions.Regex TitleTemplet1 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}[男女]{1}[/,]{0,1}[0-9]{2}岁[\)）]{1}");
                            strxm = TitleTemplet1.Match(getTxt).Groups[0].Value;
                            if (strxm.Trim() != "")
                            {
                                if (strxm.IndexOf("（") > 0)
                                {
                                    strxm = strxm.Substring(0, strxm.IndexOf("（"));
                                }
                                else if (strxm.IndexOf("(") > 0)
                                {
                                    strxm = strxm.Substring(0, strxm.IndexOf("("));
                                }
                            }
                        }
                    }
                }
                // The header-pattern and subject fallbacks run for any name still empty, including
                // the special layout when removing '1' characters left nothing.
                if (strxm.Trim() == "")
                {
                    System.Text.RegularExpressions.Regex TitleTemplet3 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{6,7}工作经验\|[男,女]+\|");
                    string nameMatch = TitleTemplet3.Match(getTxt).Groups[0].Value;
                    if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                    {
                        strxm = nameMatch.Substring(0, 3);
                        if (getSubject.IndexOf(strxm) < 0)
                        {
                            strxm = nameMatch.Substring(1, 2);
                            if (getSubject.IndexOf(strxm) < 0)
                            {
                                strxm = nameMatch.Substring(0, 2);
                                if (getSubject.IndexOf(strxm) < 0)
                                {
                                    strxm = nameMatch.Substring(0, 3);
                                }
                            }
                        }
                    }
                    else
                    {
                        System.Text.RegularExpressions.Regex TitleTemplet4 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}应届毕业生\|[男,女]+\|");
                        nameMatch = TitleTemplet4.Match(getTxt).Groups[0].Value;
                        if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                        {
                            strxm = nameMatch.Substring(0, 3);
                            if (getSubject.IndexOf(strxm) < 0)
                            {
                                strxm = nameMatch.Substring(1, 2);
                                if (getSubject.IndexOf(strxm) < 0)
                                {
                                    strxm = nameMatch.Substring(0, 2);
                                    if (getSubject.IndexOf(strxm) < 0)
                                    {
                                        strxm = nameMatch.Substring(0, 3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            System.Text.RegularExpressions.Regex TitleTemplet5 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}匹配度：");
                            nameMatch = TitleTemplet5.Match(getTxt).Groups[0].Value;
                            if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                            {
                                strxm = nameMatch.Substring(0, 3);
                                if (getSubject.IndexOf(strxm) < 0)
                                {
                                    strxm = nameMatch.Substring(0, 2);
                                    if (getSubject.IndexOf(strxm) < 0)
                                    {
                                        strxm = nameMatch.Substring(0, 3);
                                    }
                                }
                            }
                        }
                    }
                    if (strxm.Trim() == "")
                    {
                        // Surname-based search of the subject, then the short-subject fallback,
                        // with '.docx' removed before '.doc'.
                        System.Text.RegularExpressions.Regex TitleTemplet2 = new System.Text.RegularExpressions.Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{2}");
                        strxm = TitleTemplet2.Match(getSubject).Groups[0].Value;
                        if (strxm.Trim() == "")
                        {
                            TitleTemplet2 = new System.Text.RegularExpressions.Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{1}");
                            strxm = TitleTemplet2.Match(getSubject).Groups[0].Value;
                        }
                        if (strxm.Trim() == "" && getSubject.Length < 80)
                        {
                            strxm = getSubject.Replace(".docx", "").Replace(".html", "").Replace(".html", "").Replace(".doc", "");
                        }
                    }
                }


                string strnl = "";
                string strBirth = "";
                // Birth chain as in the first overload, including the '生日：' label with its
                // full-width colon.
                if (ly_A0108 > 0)
                {
                    int a108Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0108 && fi.Index < a108Last)
                        {
                            a108Last = fi.Index;
                        }
                    }
                    if (getTxt.Length > a108Last - ly_A0108 - strFlag_A0108.Length)
                    {
                        strBirth = getTxt.Substring(ly_A0108 + strFlag_A0108.Length, a108Last - ly_A0108 - strFlag_A0108.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0106 > 0)
                {
                    int a106Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0106 && fi.Index < a106Last)
                        {
                            a106Last = fi.Index;
                        }
                    }
                    if (getTxt.Length > a106Last - ly_A0106 - strFlag_A0106.Length)
                    {
                        strBirth = getTxt.Substring(ly_A0106 + strFlag_A0106.Length, a106Last - ly_A0106 - strFlag_A0106.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_Gj48_A0127 > 0)
                {
                    int a127Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Gj48_A0127 && fi.Index < a127Last)
                        {
                            a127Last = fi.Index;
                        }
                    }
                    if (getTxt.Length > a127Last - ly_Gj48_A0127 - strFlag_A0127.Length)
                    {
                        strBirth = getTxt.Substring(ly_Gj48_A0127 + strFlag_A0127.Length, a127Last - ly_Gj48_A0127 - strFlag_A0127.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_Account1_1 > 0)
                {
                    int a108_1Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Account1_1 && fi.Index < a108_1Last)
                        {
                            a108_1Last = fi.Index;
                        }
                    }
                    if (getTxt.Length > a108_1Last - ly_Account1_1 - strFlag_A0108_1.Length)
                    {
                        strBirth = getTxt.Substring(ly_Account1_1 + strFlag_A0108_1.Length, a108_1Last - ly_Account1_1 - strFlag_A0108_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0107 > 0)
                {
                    System.Text.RegularExpressions.Regex TitleTemplet = new System.Text.RegularExpressions.Regex(@"年龄[：:]{0,1}[0-9]{2}");
                    strBirth = TitleTemplet.Match(getTxt).Groups[0].Value;
                    if (strBirth.Trim() != "")
                    {
                        strBirth = strBirth.Substring(strBirth.Length - 2, 2);
                    }
                }
                else
                {
                    strBirth = baseInfo.getBirthForOther(getTxt);
                }
                if (strBirth.Length > 12)
                {
                    strBirth = strBirth.Substring(0, 12);
                }
                string str_Mobile = "";

                // With the special name layout, ly_A0101 is -1, so this first search is skipped
                // and the whole text is searched instead.
                if (ly_A0101 > 0)
                {
                    str_Mobile = Getphone51job(getTxt.Substring(ly_A0101, getTxt.Length - ly_A0101));
                }
                if (str_Mobile.Trim() == "")
                {
                    str_Mobile = GetphoneZhaoPin1(getTxt);
                    if (str_Mobile.Trim() == "")
                    {
                        str_Mobile = Getphone51job(getTxt);
                    }
                }
                // Email search and cleanup as in the first overload, including the '.comm' rewrite
                // and the 100-character cap.
                string strEmail = "";
                if (ly_A0101 > 0)
                {
                    strEmail = baseInfo.getEmail(getTxt.Substring(ly_A0101, getTxt.Length - ly_A0101));
                }
                else
                {
                    strEmail = baseInfo.getEmail(getTxt);
                }
                if (strEmail != "")
                {
                    strEmail = strEmail.ToLower().Replace(".comm", ".com");
                    if (strEmail.IndexOf("电子邮件") >= 0)
                    {
                        int m_ly = strEmail.IndexOf("电子邮件");
                        strEmail = strEmail.Substring(m_ly + 4, strEmail.Length - m_ly - 4);
                    }
                    else if (strEmail.IndexOf("邮箱") >= 0)
                    {
                        int m_ly = strEmail.IndexOf("邮箱");
                        strEmail = strEmail.Substring(m_ly + 2, strEmail.Length - m_ly - 2);
                    }
                    else if (strEmail.IndexOf("e-mail") >= 0)
                    {
                        int m_ly = strEmail.IndexOf("e-mail");
                        strEmail = strEmail.Substring(m_ly + 6, strEmail.Length - m_ly - 6);
                    }
                    if (strEmail.Length > 100)
                    {
                        strEmail = strEmail.Substring(0, 100);
                    }
                }
                MyHRDAL.THRDAL da = new MyHRDAL.THRDAL();

                // Full duplicate check on email, mobile, name, sex, birth and subject. A positive
                // ID ends the method with true before anything is inserted.
                int curSameResumeID = AnalyMain.CheckSameResumeBy_A0122_A0118_A0101_A0102_A0103_Condition(strEmail, str_Mobile, strxm, strSex, strBirth, getSubject);
                if (curSameResumeID > 0)
                {
                    this.SameResume = true;
                    this.SameResumeID = curSameResumeID;
                    return true;
                }

                string strwh = "";
                if (getTxt.IndexOf("未婚") > 0)
                {
                    strwh = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    strwh = "已婚";
                }
                // Residence comes from '居住地' or '现住址'. This method has no GetA0112 fallback, so
                // the value may stay empty.
                string myDZ = "";
                if (ly_A0109 > 0)
                {
                    int a109Last = 1000000;
                    string AJ109 = "";
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0109 && fi.Index < a109Last && fi.Value != "地址")
                        {
                            a109Last = fi.Index;
                            AJ109 = fi.Value;
                        }
                    }
                    if (getTxt.Length > a109Last - ly_A0109 - strFlag_A0109.Length)
                    {
                        myDZ = getTxt.Substring(ly_A0109 + strFlag_A0109.Length, a109Last - ly_A0109 - strFlag_A0109.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0110 > 0)
                {
                    int a110Last = 1000000;
                    string aj110 = "";
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0110 && fi.Index < a110Last)
                        {
                            a110Last = fi.Index;
                            aj110 = fi.Value;
                        }
                    }
                    if (getTxt.Length > a110Last - ly_A0110 - strFlag_A0110.Length)
                    {
                        myDZ = getTxt.Substring(ly_A0110 + strFlag_A0110.Length, a110Last - ly_A0110 - strFlag_A0110.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (myDZ.Length > 50)
                {
                    myDZ = myDZ.Substring(0, 2);
                }
                string strnx = "";
                // Work-years chain: regex helper, then the labelled value, then the keyword list.
                strnx = GetnianxianJob(getTxt);
                if (strnx.Trim() == "" && ly_A0117 > 0)
                {
                    int a117Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0117 && fi.Index < a117Last)
                        {
                            a117Last = fi.Index;
                        }
                    }
                    if (a117Last != 1000000)
                    {
                        strnx = getTxt.Substring(ly_A0117 + strFlag_A0117.Length, a117Last - ly_A0117 - strFlag_A0117.Length).Replace("：", "").Replace(":", "");
                        if (strnx.Length > 50)
                        {
                            strnx = strnx.Substring(0, 49);
                        }
                    }
                }
                if (strnx.Trim() == "")
                {
                    string ncS1 = "在读学生";
                    string ncS2 = "应届毕业生";
                    string ncS3 = "一年以上";
                    string ncS4 = "二年以上";
                    string ncS5 = "三年以上";
                    string ncS6 = "五年以上";
                    string ncS7 = "八年以上";
                    string ncS8 = "十年以上";
                    string ncS81 = "一年半";
                    string ncS82 = "一年";

                    string ncS83 = "二年半";
                    string ncS84 = "二年";

                    string ncS85 = "三年半";
                    string ncS86 = "三年";

                    string ncS87 = "四年半";
                    string ncS88 = "四年";

                    string ncS89 = "五年半";
                    string ncS90 = "五年";

                    string ncS91 = "半年";
                    string ncS92 = "1年以上";
                    string ncS93 = "2年以上";
                    string ncS94 = "3年以上";
                    string[] _getNC;
                    _getNC = new string[] { ncS1, ncS2, ncS3, ncS4, ncS5, ncS6, ncS7, ncS8, ncS81, ncS82, ncS83, ncS84, ncS85, ncS86, ncS87, ncS88, ncS89, ncS90, ncS91, ncS92, ncS93, ncS94 };
                    for (int i = 0; i < _getNC.Length; i++)
                    {
                        if (baseInfo.GetMatchIndex(_getNC[i].ToString(), getTxt) > 0)
                        {
                            strnx = _getNC[i].Trim().ToString();
                            break;
                        }
                    }
                }
                string strProvince = "";
                string strCity = "";

                if (ly_A0123 > 0)
                {
                    int a123Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0123 && fi.Index < a123Last)
                        {
                            a123Last = fi.Index;
                        }
                    }
                    if (a123Last - ly_A0123 - strFlag_A0123.Length < getTxt.Length)
                    {
                        strProvince = getTxt.Substring(ly_A0123 + strFlag_A0123.Length, a123Last - ly_A0123 - strFlag_A0123.Length).Replace("：", "").Replace(":", "");
                        if (strProvince.Length > 50)
                        {
                            strProvince = strProvince.Substring(0, 50);
                        }
                    }
                }
                strCity = "";
                // Education text for A0110 and the degree guess, found as in the other methods.
                if (ly_A0214 > 0)
                {
                    int a214Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0214 && fi.Index < a214Last && fi.Value != "专业" && fi.Value != strFlag_A0196_1)
                        {
                            a214Last = fi.Index;
                        }
                    }
                    if (a214Last - ly_A0214 - strFlag_A0214.Length < getTxt.Length)
                    {
                        strCity = getTxt.Substring(ly_A0214 + strFlag_A0214.Length, a214Last - ly_A0214 - strFlag_A0214.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (a214Last == 1000000)
                    {
                        strCity = getTxt.Substring(ly_A0214 + strFlag_A0214.Length, getTxt.Length - ly_A0214 - strFlag_A0214.Length).Replace("'", "''");
                        if (strCity.Length > 400)
                        {
                            strCity = strCity.Substring(0, 400);
                        }
                    }
                }
                else if (ly_A0214_1 > 0)
                {
                    int a214_1Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0214_1 && fi.Index < a214_1Last && fi.Value != "专业")
                        {
                            a214_1Last = fi.Index;
                        }
                    }
                    if (a214_1Last - ly_A0214_1 - strFlag_A0214_1.Length < getTxt.Length)
                    {
                        strCity = getTxt.Substring(ly_A0214_1 + strFlag_A0214_1.Length, a214_1Last - ly_A0214_1 - strFlag_A0214_1.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (a214_1Last == 1000000)
                    {
                        strCity = getTxt.Substring(ly_A0214_1 + strFlag_A0214_1.Length, getTxt.Length - ly_A0214_1 - strFlag_A0214_1.Length).Replace("'", "''");
                        if (strCity.Length > 400)
                        {
                            strCity = strCity.Substring(0, 400);
                        }
                    }
                }
                else if (ly_A0214_3 > 0)
                {
                    int a214_3Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0214_3 && fi.Index < a214_3Last && fi.Value != "专业")
                        {
                            a214_3Last = fi.Index;
                        }
                    }
                    if (a214_3Last - ly_A0214_3 - strFlag_A0214_3.Length < getTxt.Length)
                    {
                        strCity = getTxt.Substring(ly_A0214_3 + strFlag_A0214_3.Length, a214_3Last - ly_A0214_3 - strFlag_A0214_3.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (a214_3Last == 1000000)
                    {
                        strCity = getTxt.Substring(ly_A0214_3 + strFlag_A0214_3.Length, getTxt.Length - ly_A0214_3 - strFlag_A0214_3.Length).Replace("'", "''");
                        if (strCity.Length > 400)
                        {
                            strCity = strCity.Substring(0, 400);
                        }
                    }
                }
                strCity = strCity.Replace("'", "''");
                string strWhiCh = "";
                if (strCity != "")
                {
                    strWhiCh = baseInfo.getXueLiWgx2(strCity);
                }
                if (strWhiCh == "" || strWhiCh == "未填写")
                {
                    strWhiCh = baseInfo.getXueLiWgx2(getTxt);
                }
                // Degree fallbacks: '学历以及专业' needs a real boundary, while '学历' uses the length
                // test, which also fails when the sentinel is still set.
                if (strWhiCh == "" || strWhiCh == "未填写")
                {
                    if (ly_A0197_1 > 0)
                    {
                        int a197_1Last = 1000000;

                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0197_1 && fi.Index < a197_1Last && fi.Value != strFlag_A0197)
                            {
                                a197_1Last = fi.Index;
                            }
                        }
                        if (a197_1Last != 1000000)
                        {
                            strWhiCh = getTxt.Substring(ly_A0197_1 + strFlag_A0197_1.Length, a197_1Last - ly_A0197_1 - strFlag_A0197_1.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (ly_A0118 > 0)
                    {
                        int a118Last = 1000000;

                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0118 && fi.Index < a118Last)
                            {
                                a118Last = fi.Index;
                            }
                        }
                        if (a118Last - ly_A0118 - strFlag_A0118.Length < getTxt.Length)
                        {
                            strWhiCh = getTxt.Substring(ly_A0118 + strFlag_A0118.Length, a118Last - ly_A0118 - strFlag_A0118.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    if (strWhiCh.Length > 20)
                    {
                        strWhiCh = "";
                    }
                }
                string strgwinfo = "";
                string mytime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Mobile label fallbacks after the regex searches, with the same order and windows
                // as in the first overload.
                if (ly_A0113 > 0 && str_Mobile.Trim() == "")//提取手机
                {
                    int a113Last = 1000000;
                    string rsAJ113 = "";
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0113 && fi.Index < a113Last && fi.Value != "电话")
                        {
                            a113Last = fi.Index;
                            rsAJ113 = fi.Value;
                        }
                    }
                    if (a113Last - ly_A0113 - strFlag_A0113.Length < getTxt.Length)
                    {
                        str_Mobile = getTxt.Substring(ly_A0113 + strFlag_A0113.Length, a113Last - ly_A0113 - strFlag_A0113.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (a113Last == 1000000)
                    {
                        str_Mobile = getTxt.Substring(ly_A0113 + strFlag_A0113.Length, getTxt.Length - ly_A0113 - strFlag_A0113.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (str_Mobile.Trim() == "")
                {
                    if (ly_A0138 > 0)//提取电话
                    {
                        int a138Last = 1000000;
                        string rsAJ138 = "";
                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0138 && fi.Index < a138Last && fi.Value != "电话")
                            {
                                a138Last = fi.Index;
                                rsAJ138 = fi.Value;
                            }
                        }
                        if (a138Last == 1000000 || a138Last - ly_A0138 - strFlag_A0138.Length > getTxt.Length)
                        {
                            str_Mobile = getTxt.Substring(ly_A0138 + strFlag_A0138.Length, Math.Min(8, getTxt.Length - ly_A0138 - strFlag_A0138.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            str_Mobile = getTxt.Substring(ly_A0138 + strFlag_A0138.Length, a138Last - ly_A0138 - strFlag_A0138.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (ly_A0139 > 0)
                    {
                        int a139Last = 1000000;
                        string rsAJ139 = "";
                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0139 && fi.Index < a139Last)
                            {
                                a139Last = fi.Index;
                                rsAJ139 = fi.Value;
                            }
                        }
                        if (a139Last == 1000000 || a139Last - ly_A0139 - strFlag_A0139.Length > getTxt.Length)
                        {
                            str_Mobile = getTxt.Substring(ly_A0139 + strFlag_A0139.Length, Math.Min(8, getTxt.Length - ly_A0139 - strFlag_A0139.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            str_Mobile = getTxt.Substring(ly_A0139 + strFlag_A0139.Length, a139Last - ly_A0139 - strFlag_A0139.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (ly_A0113_1 > 0)
                    {
                        int a113_1Last = 1000000;
                        string rsA113_1 = "";
                        foreach (FlagItem fi in list)
                        {
                            if (fi.Index > ly_A0113_1 && fi.Index < a113_1Last)
                            {
                                a113_1Last = fi.Index;
                                rsA113_1 = fi.Value;
                            }
                        }
                        if (a113_1Last == 1000000 || a113_1Last - ly_A0113_1 - strFlag_A0113_1.Length > getTxt.Length)
                        {
                            str_Mobile = getTxt.Substring(ly_A0113_1 + strFlag_A0113_1.Length, Math.Min(11, getTxt.Length - ly_A0113_1 - strFlag_A0113_1.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            str_Mobile = getTxt.Substring(ly_A0113_1 + strFlag_A0113_1.Length, a113_1Last - ly_A0113_1 - strFlag_A0113_1.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                // Same mobile length rules. Over 20 characters starting with '1' keeps 11, other
                // long values are cleared, and short ones lose letters and CJK characters.
                if (str_Mobile.Length > 20 && str_Mobile.Substring(0, 1) == "1")
                {
                    str_Mobile = str_Mobile.Substring(0, 11);
                }
                else if (str_Mobile.Length > 20)
                {
                    str_Mobile = "";
                }
                else
                {
                    str_Mobile = System.Text.RegularExpressions.Regex.Replace(str_Mobile, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");//去除汉字和字母

                }
                string strworkstart = "";
                // Registration and origin text for A0111. With the special name layout ly_A0101 is
                // -1, so '户口' qualifies at any position above 0.
                if (ly_A0211 > 0)
                {
                    int a211Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0211 && fi.Index < a211Last)
                        {
                            a211Last = fi.Index;
                        }
                    }
                    if (a211Last == 1000000 || a211Last - ly_A0211 - strFlag_A0211.Length > getTxt.Length || a211Last - ly_A0211 - strFlag_A0211.Length < 0)
                    {
                        strworkstart = getTxt.Substring(ly_A0211 + strFlag_A0211.Length, Math.Min(4, getTxt.Length - ly_A0211 - strFlag_A0211.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        strworkstart = getTxt.Substring(ly_A0211 + strFlag_A0211.Length, a211Last - ly_A0211 - strFlag_A0211.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0116 > 0 && ly_A0116 > ly_A0101)
                {
                    int a116Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0116 && fi.Index < a116Last)
                        {
                            a116Last = fi.Index;
                        }
                    }
                    if (a116Last != 1000000)
                    {
                        strworkstart = getTxt.Substring(ly_A0116 + strFlag_A0116.Length, a116Last - ly_A0116 - strFlag_A0116.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0155 > 0)
                {
                    int a155Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0155 && fi.Index < a155Last)
                        {
                            a155Last = fi.Index;
                        }
                    }
                    if (a155Last != 1000000)
                    {
                        strworkstart = getTxt.Substring(ly_A0155 + strFlag_A0155.Length, a155Last - ly_A0155 - strFlag_A0155.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_A0141 > 0)
                {
                    int a141Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0141 && fi.Index < a141Last)
                        {
                            a141Last = fi.Index;
                        }
                    }
                    if (a141Last != 1000000)
                    {
                        strworkstart = getTxt.Substring(ly_A0141 + strFlag_A0141.Length, a141Last - ly_A0141 - strFlag_A0141.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ly_Gj48_A0211 > 0)
                {
                    int a211_1Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Gj48_A0211 && fi.Index < a211_1Last)
                        {
                            a211_1Last = fi.Index;
                        }
                    }
                    if (a211_1Last != 1000000)
                    {
                        strworkstart = getTxt.Substring(ly_Gj48_A0211 + strFlag_A0211_1.Length, a211_1Last - ly_Gj48_A0211 - strFlag_A0211_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (strworkstart.Length > 100)
                {
                    strworkstart = strworkstart.Substring(0, 2);
                }
                // Positional values for the 19 middle columns; keep them in step with strFieldAdd
                // below.
                string strC = "";
                strC = "'" + strxm.Replace("'", "''") + "','" + strSex + "','" + strBirth.Replace("'", "''") + "','" + myDZ.Replace("'", "''") + "','" + strProvince.Replace("'", "''") + "'";
                strC = strC + ",'','" + strEmail.Replace("'", "''") + "','" + strgwinfo + "','" + mytime + "','" + str_Mobile.Replace("'", "''") + "'";
                strField = strC + ",'" + strnx.Replace("'", "''") + "','" + strworkstart.Replace("'", "''") + "','" + strnl + "','" + strWhiCh.Replace("'", "''") + "'";

                string strExpect = "";
                // '寻求职位' stands in for a missing '目标职能'.
                if (ly_A0202_1 < 0)
                {
                    ly_A0202_1 = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                string A502 = "";
                string A204 = "";
                string A189 = "";
                string A215 = "";
                if (ly_A0210_1 > 0)
                {
                    int a0210_1Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0210_1 && fi.Index < a0210_1Last)
                        {
                            a0210_1Last = fi.Index;
                        }
                    }
                    if (a0210_1Last != 1000000)
                    {
                        A204 = getTxt.Substring(ly_A0210_1 + strFlag_A0210_1.Length, a0210_1Last - ly_A0210_1 - strFlag_A0210_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // The expected salary comes from '期望工资', else from '期望月薪：', capped at 20
                // characters.
                if (ly_A0201_1 > 0)
                {
                    int a201_1Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0201_1 && fi.Index < a201_1Last)
                        {
                            a201_1Last = fi.Index;
                        }
                    }
                    if (a201_1Last != 1000000)
                    {
                        A189 = getTxt.Substring(ly_A0201_1 + strFlag_A0201_1.Length, a201_1Last - ly_A0201_1 - strFlag_A0201_1.Length).Replace("：", "").Replace(":", "");
                    }
                    if (A189.Length > 20)
                    {
                        A189 = A189.Substring(0, 20);
                    }
                }
                else if (ly_Account12_1 > 0)
                {
                    int a12Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Account12_1 && fi.Index < a12Last)
                        {
                            a12Last = fi.Index;
                        }
                    }
                    if (a12Last != 1000000)
                    {
                        A189 = getTxt.Substring(ly_Account12_1 + strFlag_Account12_1.Length, a12Last - ly_Account12_1 - strFlag_Account12_1.Length).Replace("：", "").Replace(":", "");
                    }
                    if (A189.Length > 20)
                    {
                        A189 = A189.Substring(0, 20);
                    }
                }

                if (ly_A0202_1 > 0)
                {
                    int a202Last = 1000000;
                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0202_1 && fi.Index < a202Last)
                        {
                            a202Last = fi.Index;
                        }
                    }
                    if (a202Last - ly_A0202_1 - strFlag_A0202_1.Length > 0 && a202Last - ly_A0202_1 - strFlag_A0202_1.Length < getTxt.Length)
                    {
                        A215 = getTxt.Substring(ly_A0202_1 + strFlag_A0202_1.Length, a202Last - ly_A0202_1 - strFlag_A0202_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (ly_A0190_1 < 0 && ly_A0190 > 0)
                {
                    int a0190Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0190 && fi.Index < a0190Last)
                        {
                            a0190Last = fi.Index;
                        }
                    }
                    if (a0190Last != 1000000 && (a0190Last - ly_A0190 - strFlag_A0190.Length) > 0)
                    {
                        A502 = getTxt.Substring(ly_A0190 + strFlag_A0190.Length, a0190Last - ly_A0190 - strFlag_A0190.Length).Replace("：", "").Replace(":", "");
                        if (A502.Length > 500)
                        {
                            A502 = A502.Substring(0, 500);
                        }
                    }
                }
                if (A502.Length > 500)
                {
                    A502 = A502.Substring(0, 300);
                }
                if (ly_A0210_1 < 0 && ly_A0210 > 0)
                {
                    int a0210Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0210 && fi.Index < a0210Last)
                        {
                            a0210Last = fi.Index;
                        }
                    }
                    if (a0210Last != 1000000 && (a0210Last - ly_A0210 - strFlag_A0210.Length) > 0)
                    {
                        A204 = getTxt.Substring(ly_A0210 + strFlag_A0210.Length, a0210Last - ly_A0210 - strFlag_A0210.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (A204.Length > 90)
                {
                    A204 = A204.Substring(0, 2);
                }
                if (ly_A0202_1 < 0 && ly_A0203 > 0)
                {
                    int a0203Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_A0203 && fi.Index < a0203Last)
                        {
                            a0203Last = fi.Index;
                        }
                    }
                    if (a0203Last != 1000000 && (a0203Last - ly_A0203 - strFlag_A0203.Length) > 0)
                    {
                        A215 = getTxt.Substring(ly_A0203 + strFlag_A0203.Length, a0203Last - ly_A0203 - strFlag_A0203.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (A215.Length > 100)
                {
                    A215 = A215.Substring(0, 100);
                }
                A215 = A215.Replace("'", "''");
                // F4 comes from '公司：' and is capped at 99 characters. Only the insert writes it,
                // because this method's update does not set F4.
                string strF4 = "";

                if (ly_Account8_1 > 0)
                {
                    int aF4Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Account8_1 && fi.Index < aF4Last)
                        {
                            aF4Last = fi.Index;
                        }
                    }
                    if (aF4Last != 1000000 && (aF4Last - ly_Account8_1 - strFlag_Account8_1.Length) > 0)
                    {
                        strF4 = getTxt.Substring(ly_Account8_1 + strFlag_Account8_1.Length, aF4Last - ly_Account8_1 - strFlag_Account8_1.Length).Replace("：", "");
                        if (strF4.Length > 99)
                        {
                            strF4 = strF4.Substring(0, 99);
                        }
                    }
                }
                // AX3 comes from '职位：', is capped at 140 characters, and is stored in A0206.
                string AX3 = "";
                if (ly_Account9_1 > 0)
                {
                    int aX3Last = 1000000;

                    foreach (FlagItem fi in list)
                    {
                        if (fi.Index > ly_Account9_1 && fi.Index < aX3Last)
                        {
                            aX3Last = fi.Index;
                        }
                    }
                    if (aX3Last != 1000000)
                    {
                        AX3 = getTxt.Substring(ly_Account9_1 + strFlag_Account9_1.Length, aX3Last - ly_Account9_1 - strFlag_Account9_1.Length).Replace("：", "");
                        if (AX3.Length > 140)
                        {
                            AX3 = AX3.Substring(0, 140);
                        }
                    }
                }
                // dl runs the insert; da, created earlier, runs the follow-up commands.
                MyHRDAL.THRDAL dl = new MyHRDAL.THRDAL();
                try
                {
                    string resumeUserValue = "";
                    resumeUserValue = getUser;
                    // An empty getDate means the current time. Other values are parsed and
                    // reformatted, and a parse failure returns false through the catch.
                    if (getDate == "")
                    {
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    strBody = "";
                    strgwinfo = strBody;
                    strgwinfo = strgwinfo + "'" + strExpect + "','" + A204.Replace("'", "''") + "'";
                    strgwinfo = strgwinfo + ",'" + A502.Replace("'", "''") + "','" + A215 + "','" + A189.Replace("'", "''") + "'";
                    strBody = strgwinfo + "," + strField + ",'" + resumeUserValue.Replace("'", "''") + "','" + getSubject.Replace("'", "''") + "','" + getDate + "','" + strwh + "','" + strF4.Replace("'", "''") + "','" + AX3.Replace("'", "''") + "' ";
                    string strFieldAdd = "";
                    strFieldAdd = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    strFieldAdd = strFieldAdd + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,subject,OPDate,A0105,F4,A0206 ";
                    // The insert is followed by 'select @@IDentity', so the scalar result is the
                    // new row's identity.
                    string sql = "insert into ZPResumeInfo(" + strFieldAdd + ")values(" + strBody + "); select @@IDentity";
                    object max = dl.ExecuteScalar(sql);
                    if (max != null)
                    {
                        try
                        {
                            int agworkstart = -1;
                            int ajjiehun = -1;
                            int jlTitle = -1;
                            int jlZ = -1;
                            int jlLocation = -1;
                            int TitleLy = -1;
                            int lxworkt = -1;
                            string RTemp = "";
                            RTemp = getTxt;
                            // Section headings join the boundary list only after the insert, where
                            // they bound the work and language text.
                            agworkstart = baseInfo.GetMatchIndex(strFlag_Account1, RTemp);
                            list.Add(new FlagItem(agworkstart, strFlag_Account1));
                            ajjiehun = baseInfo.GetMatchIndex(strFlag_Account2, RTemp);
                            list.Add(new FlagItem(ajjiehun, strFlag_Account2));
                            jlTitle = baseInfo.GetMatchIndex(strFlag_Account3, RTemp);
                            if (jlTitle < 0)
                            {
                                strFlag_Account3 = "教育背景";
                                jlTitle = baseInfo.GetMatchIndex(strFlag_Account3, RTemp);
                                list.Add(new FlagItem(jlTitle, strFlag_Account3));
                            }
                            else
                            {
                                list.Add(new FlagItem(jlTitle, strFlag_Account3));
                            }
                            jlZ = baseInfo.GetMatchIndex(strFlag_Account4, RTemp);
                            list.Add(new FlagItem(jlZ, strFlag_Account4));
                            // The language heading is searched after the education heading, else
                            // after the work-experience heading, else anywhere.
                            if (jlTitle > 0)
                            {
                                jlLocation = RTemp.IndexOf(strFlag_Account5, jlTitle);
                                list.Add(new FlagItem(jlLocation, strFlag_Account5));
                            }
                            else if (m_gztime_zf > 0)
                            {
                                jlLocation = RTemp.IndexOf(strFlag_Account5, m_gztime_zf);
                                list.Add(new FlagItem(jlLocation, strFlag_Account5));
                            }
                            else
                            {
                                jlLocation = baseInfo.GetMatchIndex(strFlag_Account5, RTemp);
                                list.Add(new FlagItem(jlLocation, strFlag_Account5));
                            }
                            TitleLy = baseInfo.GetMatchIndex(strFlag_Account6, RTemp);
                            list.Add(new FlagItem(TitleLy, strFlag_Account6));
                            lxworkt = baseInfo.GetMatchIndex(strFlag_Account7, RTemp);
                            list.Add(new FlagItem(lxworkt, strFlag_Account7));
                            string strA3000 = "";
                            string strA2900 = "";
                            // Work text comes from the work-history heading, else from the
                            // work-experience heading, skipping four characters. '居住地' and '专业'
                            // are ignored as boundaries, and the text is capped at 800 characters
                            // when it runs to the end.
                            if (m_gztime_ks > 0)
                            {
                                int aksLast = 1000000;
                                foreach (FlagItem fi in list)
                                {
                                    if (fi.Index > m_gztime_ks && fi.Index < aksLast && fi.Value != strFlag_A0109 && fi.Value != strFlag_A0197)
                                    {
                                        aksLast = fi.Index;
                                    }
                                }
                                if (aksLast != 1000000 && (aksLast - m_gztime_ks - strFlag_Account7_2.Length) < RTemp.Length)
                                {
                                    strA3000 = RTemp.Substring(m_gztime_ks + strFlag_Account7_2.Length, aksLast - m_gztime_ks - strFlag_Account7_2.Length).Replace("'", "''");
                                }
                                else if (aksLast == 1000000)
                                {
                                    strA3000 = RTemp.Substring(m_gztime_ks + strFlag_Account7_2.Length, RTemp.Length - m_gztime_ks - strFlag_Account7_2.Length).Replace("'", "''");
                                    if (strA3000.Length > 800)
                                    {
                                        strA3000 = strA3000.Substring(0, 800);
                                    }
                                }
                            }
                            else if (m_gztime_zf > 0)
                            {
                                int azfLast = 1000000;
                                foreach (FlagItem fi in list)
                                {
                                    if (fi.Index > m_gztime_zf && fi.Index < azfLast && fi.Value != strFlag_A0109 && fi.Value != strFlag_A0197)
                                    {
                                        azfLast = fi.Index;
                                    }
                                }
                                if (azfLast != 1000000 && (azfLast - m_gztime_zf - strFlag_A0213_1.Length) < RTemp.Length)
                                {
                                    strA3000 = RTemp.Substring(m_gztime_zf + strFlag_A0213_1.Length, azfLast - m_gztime_zf - strFlag_A0213_1.Length).Replace("'", "''");
                                }
                                else if (azfLast == 1000000)
                                {
                                    strA3000 = RTemp.Substring(m_gztime_zf + strFlag_A0213_1.Length, RTemp.Length - m_gztime_zf - strFlag_A0213_1.Length).Replace("'", "''");
                                    if (strA3000.Length > 800)
                                    {
                                        strA3000 = strA3000.Substring(0, 800);
                                    }
                                }
                            }
                            // Language text for F2, capped at 100 characters when no label
                            // follows.
                            if (jlLocation > 0)
                            {
                                int a3009Last = 1000000;
                                foreach (FlagItem fi in list)
                                {
                                    if (fi.Index > jlLocation && fi.Index < a3009Last && fi.Value != strFlag_A0109)
                                    {
                                        a3009Last = fi.Index;
                                    }
                                }
                                if (a3009Last != 1000000 && (a3009Last - jlLocation - strFlag_Account5.Length) < RTemp.Length)
                                {
                                    strA2900 = RTemp.Substring(jlLocation + strFlag_Account5.Length, a3009Last - jlLocation - strFlag_Account5.Length);
                                }
                                else if (a3009Last == 1000000)
                                {
                                    strA2900 = RTemp.Substring(jlLocation + strFlag_Account5.Length, RTemp.Length - jlLocation - strFlag_Account5.Length);
                                    if (strA2900.Length > 100)
                                    {
                                        strA2900 = strA2900.Substring(0, 100);
                                    }
                                }
                            }
                            // The begin-work year for A0201 comes from the work text. GetF4 is not
                            // called in this method.
                            if (strA3000.Trim() != "")
                            {
                                strExpect = baseInfo.GetBeginWorkYear(strA3000);
                            }
                            SqlCommand com1;
                            string sqlStr;
                            // Updates A0125 (set to the new ID), A0201 and A0110, and passes the
                            // work and language texts as parameters for F1 and F2.
                            sqlStr = "update ZPResumeInfo set A0125='" + max.ToString() + "',A0201='" + strExpect.Replace("'", "''") + "',A0110='" + strCity + "',F1=@strF2,F2=@F2 where ID=" + max.ToString();
                            com1 = new SqlCommand(sqlStr);
                            com1.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = strA3000.Replace("'", "’");
                            com1.Parameters.Add("@F2", System.Data.SqlDbType.NVarChar).Value = strA2900;
                            da.ExecuteNonQuery(com1);
                            // Replaces the content row for this ID with the full text, after
                            // turning straight quotes into typographic ones.
                            sqlStr = "delete from ZPResumeInfo_3 where ResumeID=" + max.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + max.ToString() + "," + "@Content" + ")";
                            com1 = new SqlCommand(sqlStr);
                            com1.Parameters.Add("@Content", System.Data.SqlDbType.Text).Value = getTxt.Replace("'", "’");
                            da.ExecuteNonQuery(com1);
                        }
                        catch (Exception)
                        {
                        }
                        // Returns true once the row exists, whatever happened in the follow-up.
                        return true;
                    }
                    return false;
                }
                catch
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }


        #region 取当前年限

        /// <summary>
        /// 取当前年限
        /// </summary>
        /// <param name="getTxt">网页内容</param>
        /// <returns>年限</returns>
        private string GetnianxianJob(string getTxt)
        {

            // Works out the work-years text from three regex shapes tried in order. The first
            // non-empty match is returned and the later shapes are not consulted.
            ClearHtml clr = new ClearHtml();
            string cYear = "";
            // First shape: one or two Chinese numerals or digits followed by '年工作经验' (years of
            // work experience), returned whole, for example '3年工作经验'.
            System.Text.RegularExpressions.Regex Tn = new System.Text.RegularExpressions.Regex(@"[一二三四五六七八九十0-9]{1,2}年工作经验");
            cYear = Tn.Match(getTxt).Groups[0].Value;
            if (cYear.Trim() != "")
            {
                return cYear;
            }
            // Second shape: '工作年限' with an optional colon and a number with an optional 年. The
            // label and colons are removed, so '工作年限：5年' gives '5年'.
            Tn = new System.Text.RegularExpressions.Regex(@"工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");
            cYear = Tn.Match(getTxt).Groups[0].Value;
            if (cYear.Trim() != "")
            {
                return cYear.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }
            // Last shape: a 'YYYY年M月毕业' graduation phrase, returned whole. An empty string comes
            // back when nothing matches, because the value of a failed match is empty.
            Tn = new System.Text.RegularExpressions.Regex(@"[0-9]{4}年[0-9]{1,2}月毕业");
            return Tn.Match(getTxt).Groups[0].Value;

        }
        #endregion
        #region 匹配手机号码 51job简历
        /// <summary>
        /// 匹配手机号码 51job简历
        /// </summary>
        /// <param name="getTxt">网页内容</param>
        /// <returns>值</returns>
        private string Getphone51job(string getTxt)
        {

            // Provides the plain mobile search for all three parse methods; two of them sometimes
            // call it on the text from the name or title label onward.
            ClearHtml clr = new ClearHtml();
            // Eleven digits: '1', then one of 3, 5, 6, 7 or 8, then nine more. The first match is
            // returned, or an empty string when there is none. The pattern has no boundary checks,
            // so it can match within a longer run of digits.
            System.Text.RegularExpressions.Regex phone = new System.Text.RegularExpressions.Regex(@"1[35678]{1}[0-9]{9}");
            return phone.Match(getTxt).Groups[0].Value;

        }
        #endregion
        #region 匹配手机号码
        /// <summary>
        /// 匹配手机号码
        /// </summary>
        /// <param name="getTxt">网页内容</param>
        /// <returns></returns>
        private string GetphoneZhaoPin1(string getTxt)
        {

            // Looks for a mobile number next to a '手机' or '电话' label, trying three shapes in turn.
            // The first and third parse methods use it before the plain search.
            ClearHtml clr = new ClearHtml();
            string str_Mobile = "";
            // First shape: the number directly followed by '手机' (mobile) in ASCII or full-width
            // parentheses. The parentheses and the label are stripped, leaving the 11 digits.
            System.Text.RegularExpressions.Regex phone0 = new System.Text.RegularExpressions.Regex(@"1[35678]{1}[0-9]{9}[\(（]{1}手机[\)）]{1}");
            str_Mobile = phone0.Match(getTxt).Groups[0].Value.Replace("(", "").Replace(")", "").Replace("（", "").Replace("）", "").Replace("手机", "");
            if (str_Mobile.Trim() == "")
            {
                // Second shape: '手机' with an optional colon directly before the number; the label
                // and colon are removed.
                System.Text.RegularExpressions.Regex phone1 = new System.Text.RegularExpressions.Regex(@"手机[：:]{0,1}1[35678]{1}[0-9]{9}");
                str_Mobile = phone1.Match(getTxt).Groups[0].Value.Replace("：", "").Replace(":", "").Replace("手机", "");
                if (str_Mobile.Trim() == "")
                {
                    // Third shape: '电话' (phone) with an optional colon before a number in mobile
                    // format.
                    System.Text.RegularExpressions.Regex phone2 = new System.Text.RegularExpressions.Regex(@"电话[：:]{0,1}1[35678]{1}[0-9]{9}");
                    str_Mobile = phone2.Match(getTxt).Groups[0].Value.Replace("：", "").Replace(":", "").Replace("电话", "");
                }
            }
            // Returns an empty string when none of the three shapes matched, which makes the
            // caller fall back to Getphone51job on the whole text.
            return str_Mobile;
        }

        #endregion
    }
}
