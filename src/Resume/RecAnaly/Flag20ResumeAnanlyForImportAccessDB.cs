/*
 * Extracts personal, job-intention and history fields from one plain-text résumé by finding
 * Chinese label words. Each found label is stored with its position, and each value is cut as the
 * text between its label and the nearest later label. Both Flag20Info overloads then insert one
 * ZPResumeInfo row and read back its identity. They update that row with work-history, education
 * and language text, and write the full text into ZPResumeInfo_3. The six-argument overload also
 * runs a duplicate check first and records any hit in SameResume and SameResumeID.
 */
using System;
using System.Collections;
using System.Data.SqlClient; using System.Data; using System.Text.RegularExpressions; using MyHRDAL;
namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// 智联招聘简历分析
    /// </summary>
    public class Flag20ResumeAnanlyForImportAccessDB
    {
        /// <summary>
        /// 是否为重复简历
        /// </summary>
        public bool SameResume = false;
        /// <summary>
        /// 返回重复简历的序号
        /// </summary>
        public int SameResumeID = 0;
        /// <summary>
        ///  智联招聘简历分析
        /// </summary>
        /// <param name="getTxt">文本</param>
        /// <param name="getUser">当前登录用户账号</param>
        /// <param name="getSubject">简历标题</param>
        /// <param name="getDate">简历更新日期</param>
        /// <returns></returns>
        public  bool Flag20Info(string  getTxt, string  getUser, string getSubject, string getDate)
        {
            // Everything below runs inside this try. Any exception during parsing or writing, such
            // as a Substring range error, makes the method return false instead of reaching the
            // caller.
            try
            {
                bool boolResult;
                // GetBaseInfo provides the label search GetMatchIndex and the extractors for
                // email, birth date, degree and first working year. Its search results are used as
                // character positions in getTxt, and a negative value is treated as "label not
                // found".
                GetBaseInfo clsGetBaseInfo = new GetBaseInfo();
                ClearHtml clsCH = new ClearHtml();

                string strsql = "";
                string strsql1 = "";
                string strFlag1 = "基本信息";
                // strFlag5 to strFlag11 are section headers. They go into TxtFlags only after the
                // row has been inserted, where they end the work-history and language slices but
                // not the personal fields.
                string strFlag5 = "自我评价";
                string strFlag6 = "项目经验";
                string strFlag7 = "教育经历";
                string strFlag8 = "证书";
                string strFlag9 = "语言能力";
                string strFlag10 = "IT技能";
                string strFlag11 = "培训经历";
                if (clsGetBaseInfo.GetMatchIndex(strFlag1, getTxt) < 0)
                {
                    clsGetBaseInfo.GetMatchIndex("个人信息", getTxt);
                }
                //获取每一块的位置
                ArrayList TxtFlags = new ArrayList();
                // Each label below is searched once and added to TxtFlags as a FlagItem holding
                // its position and text. A label that is not found is stored with a negative
                // position. Every slice only considers entries whose Index is greater than its own
                // start, so negative entries never end a value. Words listed twice under different
                // names do no harm, because only the smallest later position counts.
                string strA0101 = "姓名";
                string strA0104 = "性别";
                string strA0107 = "居住地";
                string strA0117 = "工作年限";
                string strA0125 = "户口";
                string strA0122 = "目前年薪";
                string strA0104_1 = "地址";
                string strA0107_1 = "邮编";
                string strA0107_2 = "家庭电话";
                string strA0107_3 = "移动电话";
                string strA0109 = "个人主页";
                string strA0107_5 = "公司电话";
                string strA0111 = "传呼机";
                string strA0130 = "证件类型";
                string strA0130_1 = "证件号";
                string strA0111_1 = "毕业学校";
                string strA0111_2 = "学历";
                string strA0107_4 = "联系电话";
                string strA0117_1 = "年龄";
                string strA0109_2 = "工作类型";
                string strA0111_3 = "教育程度";
                string strA0122_1 = "期望职位";
                string strA0122_3 = "期望薪资";
                string strA0122_4 = "期望工作地点";
                string strA0113 = "期望行业";
                string strA0101_1 = "职业专长";
                string strA0107_6 = "电子邮箱";
                string strA0107_7 = "电话";
                string strA0101_2 = "求职意向";
                string strA0MHRNE = "到岗所需时间";
                string strA0115 = "出生日期";
                string strA0107_8 = "现住址";
                string strA0111_5 = "专业";
                string strA0115A = "出生年月";
                string strA0115B = "出身年月";
                string strA0105 = "工作经验";
                string strA0111_4 = "学历以及专业";
                string strA0107_9 = "E-mail";
                string strA0101_3 = "原籍";
                string strA0125_1 = "政治面貌";
                string strA0125_2 = "民族";
                string strA0111_7 = "毕业院校";
                string strA0125_3 = "自我评价";
                string strA0111_6 = "教育背景";
                string strA0110 = "教育经历";
                string strA0101_4 = "项目经验";
                string strA0125_4 = "语言能力";
                string strA0107A = "现居住地";
                string strA0107_B = "手机";
                string strA0107_C = "Email";
                string strA0125_5 = "IT技能";
                string strA0107_D = "电子邮件";
                string strA0125_6 = "特长技能";
                string strA0101_5 = "籍贯";
                string strA0113_1 = "希望行业";
                string strA0122_5 = "目标地点";
                string strA0122_6 = "期望工资";
                string strA0122_7 = "目标职能";
                string strA0122_8 = "期望薪金";
                string strA0125_7 = "英语水平";
                string strA0125_8 = "技术特长";
                string strFlag2 = "工作经历";
                string strA0104_4 = "国籍";
                string strA0125_9 = "户口所在地";
                string strA0104_2 = "婚姻状况";
                string strA0125_10 = "教育培训";
                string strA0104_3 = "婚否";
                string strA0101_8 = "身高";
                string strA0101_7 = "户籍";
                string strA0117_2 = "希望职能";
                string strA0107_4B = "联系方式";
                string strP19 = "所在地区";
                string strA0116 = "健康状况";
                // This is the position of a year-month range; the header search below only looks
                // in the text before it. Accepted forms include 2010.03-2012.05 and
                // 2008年7月至2011年2月. The pattern is: a four-digit year starting with 1 or 2, an
                // optional separator and month, one to three dash-like or 至 characters, then a
                // second year and month.
                int intFlag11 = clsGetBaseInfo.GetMatchIndex(@"[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}", getTxt);

                // The 姓名 position is also used later to pick where the email search starts and to
                // decide whether 户口 counts as native place.
                int intA0101 = clsGetBaseInfo.GetMatchIndex(strA0101, getTxt);
                // The order of entries in TxtFlags does not matter for slicing. Each label that
                // may follow a field must be in the list before that field is cut, because a label
                // added afterwards cannot end it.
                TxtFlags.Add(new FlagItem(intA0101, strA0101));
                //性别
                int intA0104 = clsGetBaseInfo.GetMatchIndex(strA0104, getTxt);
                TxtFlags.Add(new FlagItem(intA0104, strA0104));
                //现住址
                int intA0107 = clsGetBaseInfo.GetMatchIndex(strA0107, getTxt);
                TxtFlags.Add(new FlagItem(intA0107, strA0107));
                //工作年限
                int intA0117 = clsGetBaseInfo.GetMatchIndex(strA0117, getTxt);
                TxtFlags.Add(new FlagItem(intA0117, strA0117));
                //户籍
                int intA0125 = clsGetBaseInfo.GetMatchIndex(strA0125, getTxt);
                TxtFlags.Add(new FlagItem(intA0125, strA0125));
                //目前年薪
                int intA0122 = clsGetBaseInfo.GetMatchIndex(strA0122, getTxt);
                TxtFlags.Add(new FlagItem(intA0122, strA0122));
                //户籍上住地
                int intA0104_1 = clsGetBaseInfo.GetMatchIndex(strA0104_1, getTxt);
                TxtFlags.Add(new FlagItem(intA0104_1, strA0104_1));
                //邮编
                int intA0107_1 = clsGetBaseInfo.GetMatchIndex(strA0107_1, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_1, strA0107_1));
                //移动电话
                int intA0107_3 = clsGetBaseInfo.GetMatchIndex(strA0107_3, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_3, strA0107_3));
                //家庭电话
                int intA0107_2 = clsGetBaseInfo.GetMatchIndex(strA0107_2, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_2, strA0107_2));
                //个人主页
                int intA0109 = clsGetBaseInfo.GetMatchIndex(strA0109, getTxt);
                TxtFlags.Add(new FlagItem(intA0109, strA0109));
                //公司电话
                int intA0107_5 = clsGetBaseInfo.GetMatchIndex(strA0107_5, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_5, strA0107_5));
                //传呼机
                int intA0111 = clsGetBaseInfo.GetMatchIndex(strA0111, getTxt);
                TxtFlags.Add(new FlagItem(intA0111, strA0111));
                //证件类型
                int intA0130 = clsGetBaseInfo.GetMatchIndex(strA0130, getTxt);
                TxtFlags.Add(new FlagItem(intA0130, strA0130));
                //证件号
                int intA0130_1 = clsGetBaseInfo.GetMatchIndex(strA0130_1, getTxt);
                TxtFlags.Add(new FlagItem(intA0130_1, strA0130_1));
                //教育机构
                int intA0111_1 = clsGetBaseInfo.GetMatchIndex(strA0111_1, getTxt);
                TxtFlags.Add(new FlagItem(intA0111_1, strA0111_1));
                //学历
                int intA0111_2 = clsGetBaseInfo.GetMatchIndex(strA0111_2, getTxt);
                TxtFlags.Add(new FlagItem(intA0111_2, strA0111_2));
                //联系电话
                int intA0107_4 = clsGetBaseInfo.GetMatchIndex(strA0107_4, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_4, strA0107_4));
                //年龄
                int intA0117_1 = clsGetBaseInfo.GetMatchIndex(strA0117_1, getTxt);
                TxtFlags.Add(new FlagItem(intA0117_1, strA0117_1));
                //工作类型
                int intA0109_2 = clsGetBaseInfo.GetMatchIndex(strA0109_2, getTxt);
                TxtFlags.Add(new FlagItem(intA0109_2, strA0109_2));
                //教育程度
                int intA0111_3 = clsGetBaseInfo.GetMatchIndex(strA0111_3, getTxt);
                TxtFlags.Add(new FlagItem(intA0111_3, strA0111_3));
                //期望职位
                int intA0122_1 = clsGetBaseInfo.GetMatchIndex(strA0122_1, getTxt);
                TxtFlags.Add(new FlagItem(intA0122_1, strA0122_1));
                //期望薪资
                int intA0122_3 = clsGetBaseInfo.GetMatchIndex(strA0122_3, getTxt);
                TxtFlags.Add(new FlagItem(intA0122_3, strA0122_3));
                //期望工作地点
                int intA0122_4 = clsGetBaseInfo.GetMatchIndex(strA0122_4, getTxt);
                TxtFlags.Add(new FlagItem(intA0122_4, strA0122_4));
                //期望行业
                int intA0113 = clsGetBaseInfo.GetMatchIndex(strA0113, getTxt);
                TxtFlags.Add(new FlagItem(intA0113, strA0113));
                //职业专长
                int intA0101_1 = clsGetBaseInfo.GetMatchIndex(strA0101_1, getTxt);
                TxtFlags.Add(new FlagItem(intA0101_1, strA0101_1));
                //电子邮件
                int intA0107_6 = clsGetBaseInfo.GetMatchIndex(strA0107_6, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_6, strA0107_6));
                //电话
                int intA0107_7 = clsGetBaseInfo.GetMatchIndex(strA0107_7, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_7, strA0107_7));
                //求职意向
                int intA0101_2 = clsGetBaseInfo.GetMatchIndex(strA0101_2, getTxt);
                TxtFlags.Add(new FlagItem(intA0101_2, strA0101_2));
                //到岗所需时间
                int intA0MHRNE = clsGetBaseInfo.GetMatchIndex(strA0MHRNE, getTxt);
                TxtFlags.Add(new FlagItem(intA0MHRNE, strA0MHRNE));
                //出生日期
                int intA0115 = clsGetBaseInfo.GetMatchIndex(strA0115, getTxt);
                TxtFlags.Add(new FlagItem(intA0115, strA0115));
                //现住址
                int intA0107_8 = clsGetBaseInfo.GetMatchIndex(strA0107_8, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_8, strA0107_8));

                int intA0111_5 = clsGetBaseInfo.GetMatchIndex(strA0111_5, getTxt);
                // 专业 is registered so it can end short fields. Several slices below exclude it
                // explicitly because the word also occurs inside education and job entries.
                TxtFlags.Add(new FlagItem(intA0111_5, strA0111_5));

                int intA0115A = clsGetBaseInfo.GetMatchIndex(strA0115A, getTxt);
                TxtFlags.Add(new FlagItem(intA0115A, strA0115A));

                int intA0115B = clsGetBaseInfo.GetMatchIndex(strA0115B, getTxt);
                TxtFlags.Add(new FlagItem(intA0115B, strA0115B));
                int intA0111_4 = clsGetBaseInfo.GetMatchIndex(strA0111_4, getTxt);
                TxtFlags.Add(new FlagItem(intA0111_4, strA0111_4));

                int intA0107_9 = clsGetBaseInfo.GetMatchIndex(strA0107_9, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_9, strA0107_9));

                //原藉
                int intA0101_3 = clsGetBaseInfo.GetMatchIndex(strA0101_3, getTxt);
                TxtFlags.Add(new FlagItem(intA0101_3, strA0101_3));

                //政治面貌
                int intA0125_1 = clsGetBaseInfo.GetMatchIndex(strA0125_1, getTxt);
                TxtFlags.Add(new FlagItem(intA0125_1, strA0125_1));

                //民族
                int intA0125_2 = clsGetBaseInfo.GetMatchIndex(strA0125_2, getTxt);
                TxtFlags.Add(new FlagItem(intA0125_2, strA0125_2));

                //毕业院校
                int intA0111_7 = clsGetBaseInfo.GetMatchIndex(strA0111_7, getTxt);
                TxtFlags.Add(new FlagItem(intA0111_7, strA0111_7));

                //自我评价
                int intA0125_3 = clsGetBaseInfo.GetMatchIndex(strA0125_3, getTxt);
                TxtFlags.Add(new FlagItem(intA0125_3, strA0125_3));

                //教育背景
                int intA0111_6 = clsGetBaseInfo.GetMatchIndex(strA0111_6, getTxt);
                TxtFlags.Add(new FlagItem(intA0111_6, strA0111_6));

                //教育经历
                int intA0110 = clsGetBaseInfo.GetMatchIndex(strA0110, getTxt);
                TxtFlags.Add(new FlagItem(intA0110, strA0110));
                //项目经验
                int intA0101_4 = clsGetBaseInfo.GetMatchIndex(strA0101_4, getTxt);
                TxtFlags.Add(new FlagItem(intA0101_4, strA0101_4));

                //语言能力
                int intA0125_4 = clsGetBaseInfo.GetMatchIndex(strA0125_4, getTxt);
                TxtFlags.Add(new FlagItem(intA0125_4, strA0125_4));

                //现居住地
                int intA0107A = clsGetBaseInfo.GetMatchIndex(strA0107A, getTxt);
                TxtFlags.Add(new FlagItem(intA0107A, strA0107A));

                //手机
                int intA0107_B = clsGetBaseInfo.GetMatchIndex(strA0107_B, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_B, strA0107_B));

                // This search uses a lowercase IndexOf instead of GetMatchIndex, so Email, EMAIL
                // or email in any casing becomes an end marker. The IT技能 search on the next lines
                // works the same way for a lowercase "it".
                int intA0107_C = getTxt.ToLower().IndexOf("email");
                TxtFlags.Add(new FlagItem(intA0107_C, strA0107_C));
                int intA0125_5 = getTxt.ToLower().IndexOf("it技能");
                TxtFlags.Add(new FlagItem(intA0125_5, strA0125_5));
                int intA0107_D = clsGetBaseInfo.GetMatchIndex(strA0107_D, getTxt);
                TxtFlags.Add(new FlagItem(intA0107_D, strA0107_D));

                int intA0125_6 = clsGetBaseInfo.GetMatchIndex(strA0125_6, getTxt);
                TxtFlags.Add(new FlagItem(intA0125_6, strA0125_6));

                int intA0101_5 = clsGetBaseInfo.GetMatchIndex(strA0101_5, getTxt);
                TxtFlags.Add(new FlagItem(intA0101_5, strA0101_5));

                int intA0113_1 = clsGetBaseInfo.GetMatchIndex(strA0113_1, getTxt);
                TxtFlags.Add(new FlagItem(intA0113_1, strA0113_1));

                int intA0122_5 = clsGetBaseInfo.GetMatchIndex(strA0122_5, getTxt);
                TxtFlags.Add(new FlagItem(intA0122_5, strA0122_5));

                int intA0122_6 = clsGetBaseInfo.GetMatchIndex(strA0122_6, getTxt);
                TxtFlags.Add(new FlagItem(intA0122_6, strA0122_6));

                int intA0122_7 = clsGetBaseInfo.GetMatchIndex(strA0122_7, getTxt);
                TxtFlags.Add(new FlagItem(intA0122_7, strA0122_7));

                int intA0122_8 = clsGetBaseInfo.GetMatchIndex(strA0122_8, getTxt);
                TxtFlags.Add(new FlagItem(intA0122_8, strA0122_8));

                int intA0125_7 = clsGetBaseInfo.GetMatchIndex(strA0125_7, getTxt);
                TxtFlags.Add(new FlagItem(intA0125_7, strA0125_7));

                int intA0125_8 = clsGetBaseInfo.GetMatchIndex(strA0125_8, getTxt);
                TxtFlags.Add(new FlagItem(intA0125_8, strA0125_8));
                // intFlag1 receives the work-history header position. intFlag2 is the fallback
                // candidate used when intFlag1 is not past position 0. Both start at -1, meaning
                // not found.
                int intFlag1 = -1;
                int intFlag2 = -1;
                // When a date range exists, the header is searched only in the text before it, and
                // the last occurrence is taken. The header nearest above the first dated entry
                // therefore wins over an earlier mention. Example: range at 50 and 工作经历 at 10 and
                // 40 gives intFlag1 = 40.
                if (intFlag11 > 0)
                {
                    intFlag1 = getTxt.Substring(0, intFlag11).LastIndexOf(strFlag2);
                    if (intFlag1 == -1)
                    {
                        intFlag1 = getTxt.Substring(0, intFlag11).LastIndexOf("工作经验");
                        if (intFlag1 == -1)
                        {
                            // These alternative headers are tried in this order only when neither
                            // 工作经历 nor 工作经验 precedes the range. Each one is four characters long,
                            // like strFlag2, so the later slice that skips strFlag2.Length
                            // characters after intFlag1 also skips any of them. A match at
                            // position 0 is not accepted.
                            string[] strFlag20 = { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                            for (int intKK = 0; intKK < 6; intKK++)
                            {
                                int intK1 = getTxt.Substring(0, intFlag11).LastIndexOf(strFlag20[intKK]);
                                if (intK1 > 0)
                                {
                                    intFlag1 = intK1;
                                    break;
                                }
                            }
                        }
                    }
                    // Copying intFlag1 means the 工作经验 search below runs only when no date range
                    // exists or when the header search left both values at -1.
                    intFlag2 = intFlag1;
                }
                // With no header found before a date range, the last 工作经历 anywhere in the text is
                // used.
                if (intFlag1 == -1)
                {
                    intFlag1 = getTxt.LastIndexOf(strFlag2);
                }
                // The header becomes an end marker, so values cut before it, such as the
                // job-intention fields, stop there.
                TxtFlags.Add(new FlagItem(intFlag1, strFlag2));
                if (intFlag2 == -1)
                {
                    // Fallback position: the first 工作经验 at or after the 求职意向 label, or the last
                    // 工作经验 in the text when there is no 求职意向 past position 0. Example: 求职意向 at 120
                    // and 工作经验 at 180 and 900 gives 180. A -1 result is added to TxtFlags too and
                    // stays harmless.
                    if (intA0101_2 > 0)
                    {
                        intFlag2 = getTxt.IndexOf(strA0105, intA0101_2);
                        TxtFlags.Add(new FlagItem(intFlag2, strA0105));
                    }
                    else
                    {
                        intFlag2 = getTxt.LastIndexOf(strA0105);
                        TxtFlags.Add(new FlagItem(intFlag2, strA0105));
                    }
                }

                int intA0104_4 = clsGetBaseInfo.GetMatchIndex(strA0104_4, getTxt);
                TxtFlags.Add(new FlagItem(intA0104_4, strA0104_4));

                int intA0125_9 = clsGetBaseInfo.GetMatchIndex(strA0125_9, getTxt);
                TxtFlags.Add(new FlagItem(intA0125_9, strA0125_9));

                int intA0104_2 = clsGetBaseInfo.GetMatchIndex(strA0104_2, getTxt);
                TxtFlags.Add(new FlagItem(intA0104_2, strA0104_2));

                int intA0125_10 = clsGetBaseInfo.GetMatchIndex(strA0125_10, getTxt);
                TxtFlags.Add(new FlagItem(intA0125_10, strA0125_10));

                int intA0104_3 = clsGetBaseInfo.GetMatchIndex(strA0104_3, getTxt);
                TxtFlags.Add(new FlagItem(intA0104_3, strA0104_3));

                int intA0101_8 = clsGetBaseInfo.GetMatchIndex(strA0101_8, getTxt);
                TxtFlags.Add(new FlagItem(intA0101_8, strA0101_8));

                int intA0101_7 = clsGetBaseInfo.GetMatchIndex(strA0101_7, getTxt);
                TxtFlags.Add(new FlagItem(intA0101_7, strA0101_7));

                int intA0117_2 = clsGetBaseInfo.GetMatchIndex(strA0117_2, getTxt);
                TxtFlags.Add(new FlagItem(intA0117_2, strA0117_2));

                int intA0106 = clsGetBaseInfo.GetMatchIndex(strA0107_4B, getTxt);
                TxtFlags.Add(new FlagItem(intA0106, strA0107_4B));

                int intA0108 = clsGetBaseInfo.GetMatchIndex(strP19, getTxt);
                TxtFlags.Add(new FlagItem(intA0108, strP19));

                int intA0112 = clsGetBaseInfo.GetMatchIndex(strA0116, getTxt);
                TxtFlags.Add(new FlagItem(intA0112, strA0116));

                // Gender comes from the first test that passes. Any 男 past position 0 beats 女, and
                // the forms of address 先生 and 小姐 are tried only when neither character occurs. The
                // characters are searched over the whole text, not just after 性别.
                string strMen = "男";
                string strWoman = "女";
                int manFlag = clsGetBaseInfo.GetMatchIndex(strMen, getTxt);
                int womanFlag = clsGetBaseInfo.GetMatchIndex(strWoman, getTxt);
                string strA0104_5 = "";
                if (manFlag > 0)
                {
                    strA0104_5 = strMen;
                    intA0104 = manFlag - strA0104.Length;
                }
                else if (womanFlag > 0)
                {
                    strA0104_5 = strWoman;
                    intA0104 = womanFlag - strA0104.Length;
                }
                else if (clsGetBaseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    strA0104_5 = "男";
                }
                else if (clsGetBaseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    strA0104_5 = "女";
                }
                //姓名
                string strA0101_9 = "";
                if (intA0101 >= 0)
                {
                    // 1000000 stands for "no later label". The loop keeps the smallest Index above
                    // the start, whatever the entry order.
                    int nextLabelIndex = 1000000;
                    string strname = "";
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0101 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                            strname = Item.Value;
                        }
                    }
                    // When a later label exists, the gap is smaller than the text and this test
                    // passes. When none exists, the sentinel makes the gap far larger than any
                    // ordinary text, nothing is taken and the name stays empty.
                    if (getTxt.Length > nextLabelIndex - intA0101 - strA0101.Length)
                    {
                        strA0101_9 = getTxt.Substring(intA0101 + strA0101.Length, nextLabelIndex - intA0101 - strA0101.Length).Replace("：", "").Replace(":", "");
                    }
                    // A name not ended by 性别 is cut to three characters. When 性别 does end it but
                    // the slice exceeds 30 characters, a regex is used instead. It looks for 姓名,
                    // an optional full-width colon, two or three Chinese characters, then 性别 and 男
                    // or 女, and keeps only the characters between the two labels.
                    if (strA0101_9.Length > 3 && strname != strA0104)
                    {
                        strA0101_9 = strA0101_9.Substring(0, 3);
                    }
                    else if (strname == strA0104 && strA0101_9.Length > 30)
                    {
                        Regex rName = new Regex(@"姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        strA0101_9 = rName.Match(getTxt).Groups[0].Value;
                        if (strA0101_9.Trim() != "")
                        {
                            strA0101_9 = strA0101_9.Substring(0, strA0101_9.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                string strA0125_A = "";
                //出生日期
                string strA0107_A1 = "";
                // Birth-date sources in priority order: the 出生日期 slice, then 出生年月, then the
                // variant 出身年月, then a two-digit age after 年龄, and last getBirthForOther over the
                // whole text. Each label slice follows the same nearest-later-label rule as the
                // name.
                if (intA0115 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0115 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (getTxt.Length > nextLabelIndex - intA0115 - strA0115.Length)
                    {
                        strA0107_A1 = getTxt.Substring(intA0115 + strA0115.Length, nextLabelIndex - intA0115 - strA0115.Length).Replace("：", "").Replace(":", "");

                    }
                }
                else if (intA0115A > 0)
                {
                    // The 出生年月 slice is used only when 出生日期 was not found past position 0.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0115A && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (getTxt.Length > nextLabelIndex - intA0115A - strA0115A.Length)
                    {
                        strA0107_A1 = getTxt.Substring(intA0115A + strA0115A.Length, nextLabelIndex - intA0115A - strA0115A.Length).Replace("：", "").Replace(":", "");

                    }
                }
                else if (intA0115B > 0)
                {
                    // 出身年月 is the last label tried before the age fallback.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0115B && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (getTxt.Length > nextLabelIndex - intA0115B - strA0115B.Length)
                    {
                        strA0107_A1 = getTxt.Substring(intA0115B + strA0115B.Length, nextLabelIndex - intA0115B - strA0115B.Length).Replace("：", "").Replace(":", "");

                    }
                }
                else if (intA0117_1 > 0)
                {
                    // The last two characters of a match such as 年龄：28 are kept, so this path
                    // stores an age rather than a date. No match leaves an empty string.
                    Regex r1 = new Regex(@"年龄[：:]{0,1}[0-9]{2}");
                    strA0107_A1 = r1.Match(getTxt).Groups[0].Value;
                    if (strA0107_A1.Trim() != "")
                    {
                        strA0107_A1 = strA0107_A1.Substring(strA0107_A1.Length - 2, 2);
                    }
                }
                else
                {
                    // getBirthForOther receives the whole text when no birth or age label was
                    // found past position 0.
                    strA0107_A1 = clsGetBaseInfo.getBirthForOther(getTxt);
                }
                // The birth value is capped at 12 characters before it goes into A0103.
                if (strA0107_A1.Length > 12)
                {
                    strA0107_A1 = strA0107_A1.Substring(0, 12);
                }

                string strA0107_D1 = "";
                // The email search starts at the 姓名 label when that label lies past position 0, so
                // anything before the name is not searched.
                if (intA0101 > 0)
                {
                    strA0107_D1 = clsGetBaseInfo.getEmail(getTxt.Substring(intA0101,
                                                                                 getTxt.Length - intA0101));
                }
                else
                {
                    strA0107_D1 = clsGetBaseInfo.getEmail(getTxt);
                }
                // getEmail's result is lowercased, then the first of 电子邮件, 邮箱, email or e-mail
                // found in it is removed together with everything before it. Example: a
                // 12-character value with 电子邮件 at 0 gives Substring(4, 8). Testing email before
                // e-mail works because e-mail does not contain the string email.
                if (strA0107_D1 != "")
                {
                    strA0107_D1 = strA0107_D1.ToLower();
                    if (strA0107_D1.IndexOf("电子邮件") >= 0)
                    {
                        int labelIndex = strA0107_D1.IndexOf("电子邮件");
                        strA0107_D1 = strA0107_D1.Substring(labelIndex + 4,
                                                          strA0107_D1.Length - labelIndex - 4);
                    }
                    else if (strA0107_D1.IndexOf("邮箱") >= 0)
                    {
                        int labelIndex = strA0107_D1.IndexOf("邮箱");
                        strA0107_D1 = strA0107_D1.Substring(labelIndex + 2,
                                                          strA0107_D1.Length - labelIndex - 2);
                    }
                    else if (strA0107_D1.IndexOf("email") >= 0)
                    {
                        int labelIndex = strA0107_D1.IndexOf("email");
                        strA0107_D1 = strA0107_D1.Substring(labelIndex + 5,
                                                          strA0107_D1.Length - labelIndex - 5);
                    }
                    else if (strA0107_D1.IndexOf("e-mail") >= 0)
                    {
                        int labelIndex = strA0107_D1.IndexOf("e-mail");
                        strA0107_D1 = strA0107_D1.Substring(labelIndex + 6,
                                                          strA0107_D1.Length - labelIndex - 6);
                    }
                    // The email value is capped at 100 characters for column A0122.
                    if (strA0107_D1.Length > 100)
                    {
                        strA0107_D1 = strA0107_D1.Substring(0, 100);
                    }
                }

                // clsTHRDAL is only used after the insert, to run the parameterised update and
                // content commands.
                THRDAL clsTHRDAL = new THRDAL();

                //是否已婚
                string strA0125B = "";
                // Marital status is the first of 未婚 or 已婚 found past position 0. With neither,
                // column A0105 receives an empty string.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    strA0125B = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    strA0125B = "已婚";
                }

                //现住址
                string strA0112_B = "";
                // Residence is the 居住地 slice, and a 地址 entry is not allowed to end it, so an
                // address written after the label stays in the value. 现住址 is used only when 居住地 is
                // not found past position 0.
                if (intA0107 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0107 && Item.Index < nextLabelIndex && Item.Value != strA0104_1)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - intA0107 - strA0107.Length)
                    {
                        strA0112_B = getTxt.Substring(intA0107 + strA0107.Length, nextLabelIndex - intA0107 - strA0107.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (intA0107_8 > 0)
                {
                    // In the 现住址 slice, 地址 may end the value, unlike the 居住地 case above.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0107_8 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - intA0107_8 - strA0107_8.Length)
                    {
                        strA0112_B = getTxt.Substring(intA0107_8 + strA0107_8.Length, nextLabelIndex - intA0107_8 - strA0107_8.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (strA0112_B.Length > 50)
                {
                    strA0112_B = strA0112_B.Substring(0, 2);
                }

                //工作年限
                string strA0117_B = "";
                // Years of work come first from GetnianxianJob's patterns, then from the 工作年限
                // label slice, then from the first phrase in strCang found in the text.
                strA0117_B = GetnianxianJob(getTxt);
                if (strA0117_B.Trim() == "" && intA0117 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0117 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    // A real later label is required here. A 工作年限 with nothing labelled after it
                    // yields nothing, and the phrase list is tried.
                    if (nextLabelIndex != 1000000)
                    {
                        strA0117_B = getTxt.Substring(intA0117 + strA0117.Length, nextLabelIndex - intA0117 - strA0117.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (strA0117_B.Trim() == "")
                {
                    // The list is scanned in order and the first phrase found past position 0
                    // wins, with phrases carrying 以上 or 半 placed before the shorter ones they
                    // contain. Example: a text holding 三年半 and no earlier listed phrase passes
                    // 三年以上, 一年半, 一年, 二年半 and 二年, and returns 三年半 before 三年 is tried.
                    string[] strCang = { "在读学生", "应届毕业生", "一年以上", "二年以上", "三年以上", "五年以上", "八年以上", "十年以上", "一年半", "一年", "二年半", "二年", "三年半", "三年", "四年半", "四年", "五年半", "五年", "半年", "1年以上", "2年以上", "3年以上" };
                    for (int intJ = 0; intJ < strCang.Length; intJ++)
                    {
                        if (clsGetBaseInfo.GetMatchIndex(strCang[intJ].ToString(), getTxt) > 0)
                        {
                            strA0117_B = strCang[intJ].Trim().ToString();
                            break;
                        }
                    }
                }
                //目前年薪
                string strA0122_B = "";
                string strA0122_B1 = "";
                // Current annual salary is the slice after 目前年薪, capped at 50 characters. Without
                // a later label, the gap test fails and the value stays empty.
                if (intA0122 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0122 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex - intA0122 - strA0122.Length < getTxt.Length)
                    {
                        strA0122_B1 = getTxt.Substring(intA0122 + strA0122.Length, nextLabelIndex - intA0122 - strA0122.Length).Replace("：", "").Replace(":", "");
                        if (strA0122_B1.Length > 50)
                        {
                            strA0122_B1 = strA0122_B1.Substring(0, 50);
                        }
                    }
                }
                //教育经历
                string strA0110_F = "";
                // Education text comes from the first of 教育背景, 教育经历 or 教育培训 found past position 0.
                // 专业 cannot end it, and for 教育背景 neither can 毕业院校, because both labels occur
                // inside education entries. With no later label, the rest of the text is taken,
                // its quotes doubled and capped at 400 characters.
                if (intA0111_6 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0111_6 && Item.Index < nextLabelIndex
                            && Item.Value != strA0111_5
                            && Item.Value != strA0111_7)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    // When a later label exists, this test holds and the slice runs up to that
                    // label. When none exists, the sentinel makes it fail and the remainder branch
                    // applies.
                    if (nextLabelIndex - intA0111_6 - strA0111_6.Length < getTxt.Length)
                    {
                        strA0110_F = getTxt.Substring(intA0111_6 + strA0111_6.Length, nextLabelIndex - intA0111_6 - strA0111_6.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strA0110_F = getTxt.Substring(intA0111_6 + strA0111_6.Length, getTxt.Length - intA0111_6 - strA0111_6.Length).Replace("'", "''");
                        if (strA0110_F.Length > 400)
                        {
                            strA0110_F = strA0110_F.Substring(0, 400);
                        }

                    }
                }
                else if (intA0110 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0110 && Item.Index < nextLabelIndex
                                && Item.Value != strA0111_5)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex - intA0110 - strA0110.Length < getTxt.Length)
                    {
                        strA0110_F = getTxt.Substring(intA0110 + strA0110.Length, nextLabelIndex - intA0110 - strA0110.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strA0110_F = getTxt.Substring(intA0110 + strA0110.Length, getTxt.Length - intA0110 - strA0110.Length).Replace("'", "''");
                        if (strA0110_F.Length > 400)
                        {
                            strA0110_F = strA0110_F.Substring(0, 400);
                        }

                    }
                }
                else if (intA0125_10 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0125_10 && Item.Index < nextLabelIndex
                                && Item.Value != strA0111_5)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex - intA0125_10 - strA0125_10.Length < getTxt.Length)
                    {
                        strA0110_F = getTxt.Substring(intA0125_10 + strA0125_10.Length, nextLabelIndex - intA0125_10 - strA0125_10.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strA0110_F = getTxt.Substring(intA0125_10 + strA0125_10.Length, getTxt.Length - intA0125_10 - strA0125_10.Length).Replace("'", "''");
                        if (strA0110_F.Length > 400)
                        {
                            strA0110_F = strA0110_F.Substring(0, 400);
                        }

                    }
                }
                // Single quotes are doubled because strA0110_F is concatenated directly into the
                // A0110 assignment of the update statement instead of being bound as a parameter.
                strA0110_F = strA0110_F.Replace("'", "''");
                //学历
                string strA0111_7_Value = "";
                // Degree is tried first with getXueLiWgx2 on the education text, then on the whole
                // résumé, and a result of 未填写 counts as empty. Only after that are the 学历以及专业 or
                // 学历 slices used, and a slice longer than 20 characters is discarded, not
                // truncated.
                if (strA0110_F != "")
                {
                    strA0111_7_Value = clsGetBaseInfo.getXueLiWgx2(strA0110_F);
                }
                if (strA0111_7_Value == "" || strA0111_7_Value == "未填写")
                {
                    strA0111_7_Value = clsGetBaseInfo.getXueLiWgx2(getTxt);
                }
                if (strA0111_7_Value == "" || strA0111_7_Value == "未填写")
                {
                    if (intA0111_4 > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem Item in TxtFlags)
                        {
                            // 专业 is excluded because that word ends the 学历以及专业 label itself.
                            if (Item.Index > intA0111_4 && Item.Index < nextLabelIndex && Item.Value != strA0111_5)
                            {
                                nextLabelIndex = Item.Index;
                            }

                        }
                        if (nextLabelIndex != 1000000)
                        {
                            strA0111_7_Value = getTxt.Substring(intA0111_4 + strA0111_4.Length, nextLabelIndex - intA0111_4 - strA0111_4.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (intA0111_2 > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem Item in TxtFlags)
                        {
                            if (Item.Index > intA0111_2 && Item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = Item.Index;
                            }
                        }
                        if (nextLabelIndex - intA0111_2 - strA0111_2.Length < getTxt.Length)
                        {
                            strA0111_7_Value = getTxt.Substring(intA0111_2 + strA0111_2.Length, nextLabelIndex - intA0111_2 - strA0111_2.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    if (strA0111_7_Value.Length > 20)
                    {
                        strA0111_7_Value = "";
                    }
                }
                //手机
                string strA0107_H = "";
                string strA0107_H1 = "";
                // strA0107_H2 is the current time as yyyy-MM-dd HH:mm:ss and goes into A0117.
                // strA0107_H1 stays empty and goes into A0116.
                string strA0107_H2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Phone is first the 移动电话 slice. 电话 entries cannot end it because that word also
                // occurs inside 移动电话, 联系电话 and the other phone labels. Without a later label, the
                // whole rest of the text after the label is taken.
                if (intA0107_3 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0107_3 && Item.Index < nextLabelIndex && Item.Value != strA0107_7 )
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex - intA0107_3 - strA0107_3.Length < getTxt.Length)
                    {
                        strA0107_H = getTxt.Substring(intA0107_3 + strA0107_3.Length, nextLabelIndex - intA0107_3 - strA0107_3.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strA0107_H = getTxt.Substring(intA0107_3 + strA0107_3.Length, getTxt.Length - intA0107_3 - strA0107_3.Length).Replace("：", "").Replace(":", "");                        
                    }
                }
                // The other labels are tried, in the order 联系电话, 电话, 手机, only when 移动电话 gave
                // nothing. Without a later label, each reads a fixed width: 8 characters for the
                // first two, 11 for 手机, or fewer when the text ends sooner. If everything is still
                // empty, Getphone51job scans the whole text.
                if (strA0107_H.Trim() == "")
                {
                    if (intA0107_4 > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem Item in TxtFlags)
                        {
                            if (Item.Index > intA0107_4 && Item.Index < nextLabelIndex && Item.Value != strA0107_7)
                            {
                                nextLabelIndex = Item.Index;
                            }

                        }
                        if (nextLabelIndex == 1000000 || nextLabelIndex - intA0107_4 - strA0107_4.Length > getTxt.Length)
                        {
                            // Example: 联系电话 at 100 in a 105-character text reads Math.Min(8, 105 -
                            // 100 - 4) = 1 character.
                            strA0107_H = getTxt.Substring(intA0107_4 + strA0107_4.Length, Math.Min(8, getTxt.Length - intA0107_4 - strA0107_4.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            strA0107_H = getTxt.Substring(intA0107_4 + strA0107_4.Length, nextLabelIndex - intA0107_4 - strA0107_4.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (intA0107_7 > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem Item in TxtFlags)
                        {
                            if (Item.Index > intA0107_7 && Item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = Item.Index;
                            }

                        }
                        if (nextLabelIndex == 1000000 || nextLabelIndex - intA0107_7 - strA0107_7.Length > getTxt.Length)
                        {
                            strA0107_H = getTxt.Substring(intA0107_7 + strA0107_7.Length, Math.Min(8, getTxt.Length - intA0107_7 - strA0107_7.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            strA0107_H = getTxt.Substring(intA0107_7 + strA0107_7.Length, nextLabelIndex - intA0107_7 - strA0107_7.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (intA0107_B > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem Item in TxtFlags)
                        {
                            if (Item.Index > intA0107_B && Item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = Item.Index;
                            }

                        }
                        if (nextLabelIndex == 1000000 || nextLabelIndex - intA0107_B - strA0107_B.Length > getTxt.Length)
                        {
                            strA0107_H = getTxt.Substring(intA0107_B + strA0107_B.Length, Math.Min(11, getTxt.Length - intA0107_B - strA0107_B.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            strA0107_H = getTxt.Substring(intA0107_B + strA0107_B.Length, nextLabelIndex - intA0107_B - strA0107_B.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    if (strA0107_H.Trim() == "")
                    {
                        strA0107_H = Getphone51job(getTxt);
                    }
                }
                // A value over 20 characters that starts with 1 is cut to its first 11 characters,
                // and any other value over 20 characters is dropped. Shorter values lose every
                // character outside 0x00–0xFF and every ASCII letter, so 138-0000-0000（手机） becomes
                // 138-0000-0000.
                if (strA0107_H.Length > 20 && strA0107_H.Substring(0, 1) == "1")
                {
                    strA0107_H = strA0107_H.Substring(0, 11);
                }
                else if (strA0107_H.Length > 20)
                {
                    strA0107_H = "";
                }
                else
                {
                    strA0107_H = System.Text.RegularExpressions.Regex.Replace(strA0107_H, "[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");
                }
                //原藉
                string strA0101_H = "";
                // Native-place sources in order: 户口所在地, then 户口, then 原籍, 籍贯 and 户籍. 户口所在地 is
                // tested before 户口, whose word it contains. Without a later label, 户口所在地 reads at
                // most 4 characters after its 5-character label.
                if (intA0125_9 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0125_9 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - intA0125_9 - strA0125_9.Length > getTxt.Length)
                    {
                        strA0101_H = getTxt.Substring(intA0125_9 + strA0125_9.Length, Math.Min(4, getTxt.Length - intA0125_9 - strA0125_9.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        strA0101_H = getTxt.Substring(intA0125_9 + strA0125_9.Length, nextLabelIndex - intA0125_9 - strA0125_9.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (intA0125 > 0 && intA0125 > intA0101)
                {
                    // 户口 is accepted only when it lies after the 姓名 position. When 姓名 is missing,
                    // intA0101 is negative, so any 户口 past position 0 qualifies.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0125 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0101_H = getTxt.Substring(intA0125 + strA0125.Length, nextLabelIndex - intA0125 - strA0125.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (intA0101_3 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0101_3 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0101_H = getTxt.Substring(intA0101_3 + strA0101_3.Length, nextLabelIndex - intA0101_3 - strA0101_3.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (intA0101_5 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0101_5 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0101_H = getTxt.Substring(intA0101_5 + strA0101_5.Length, nextLabelIndex - intA0101_5 - strA0101_5.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (intA0101_7 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0101_7 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0101_H = getTxt.Substring(intA0101_7 + strA0101_7.Length, nextLabelIndex - intA0101_7 - strA0101_7.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (strA0101_H.Length > 100)
                {
                    strA0101_H = strA0101_H.Substring(0, 2);
                }
                // These values follow the column order of strFields: name, gender, birth date,
                // residence and current salary. Next come an empty A0110 (set by the later
                // update), email, the empty A0116, the timestamp for A0117 and the phone. Last are
                // years of work, native place, an empty A0125 (later set to the row ID) and
                // degree. Every value except the locally built timestamp passes through SqlText.
                string strup1 = "'" + SqlText(strA0101_9) + "'" + "," + "'" + SqlText(strA0104_5) + "'" + "," + "'"
                                     + SqlText(strA0107_A1) + "'" + "," + "'" + SqlText(strA0112_B) + "'" + "," + "'"
                                     + SqlText(strA0122_B1) + "'" + ",'";
                strup1 = strup1 + "" + "'" + ",'" + SqlText(strA0107_D1) + "','" + SqlText(strA0107_H1) + "','" + strA0107_H2 + "','" + SqlText(strA0107_H) + "'";
                strsql = strup1 + ",'" + SqlText(strA0117_B) + "','" + SqlText(strA0101_H) + "'" + "," + "'" + SqlText(strA0125_A) + "'" + ",'" + SqlText(strA0111_7_Value) + "'";

                string strup2 = "";
                // 寻求职位 becomes the start of the target-function value when 目标职能 is missing. That
                // position is never added to TxtFlags, so it cannot end another value.
                if (intA0122_7 < 0)
                {
                    intA0122_7 = clsGetBaseInfo.GetMatchIndex(@"寻求职位", getTxt);
                }
                string strA0112 = "";
                string strA0122_34 = "";
                string strA0122_65 = "";
                string strA0122_87 = "";
                // Industry is the 希望行业 slice. Its fallback, 期望行业, runs further down only when 希望行业
                // has a negative position.
                if (intA0113_1 > 0)
                {

                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0113_1 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0112 = getTxt.Substring(intA0113_1 + strA0113_1.Length, nextLabelIndex - intA0113_1 - strA0113_1.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Location is the 目标地点 slice, with 期望工作地点 as the fallback further down.
                if (intA0122_5 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0122_5 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0122_34 = getTxt.Substring(intA0122_5 + strA0122_5.Length, nextLabelIndex - intA0122_5 - strA0122_5.Length).Replace("：", "").Replace(":", "");
                    }

                }
                // Expected salary comes only from 期望工资 and is cut to 20 characters.
                if (intA0122_6 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0122_6 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0122_65 = getTxt.Substring(intA0122_6 + strA0122_6.Length, nextLabelIndex - intA0122_6 - strA0122_6.Length).Replace("：", "").Replace(":", "");
                    }
                    if (strA0122_65.Length > 20)
                    {
                        strA0122_65 = strA0122_65.Substring(0, 20);
                    }

                }
                // Target function is the slice after 目标职能 or 寻求职位, capped at 100 characters. The
                // gap test lets it run only when a later label exists.
                if (intA0122_7 > 0)
                {

                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0122_7 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (nextLabelIndex - intA0122_7 - strA0122_7.Length < getTxt.Length)
                    {
                        strA0122_87 = getTxt.Substring(intA0122_7 + strA0122_7.Length, nextLabelIndex - intA0122_7 - strA0122_7.Length).Replace("：", "").Replace(":", "");
                    }
                    if (strA0122_87.Length > 100)
                    {
                        strA0122_87 = strA0122_87.Substring(0, 100);
                    }

                }
                // This fallback runs only when 希望行业 was not found at all; a match at exactly 0
                // triggers neither branch.
                if (intA0113_1 < 0 && intA0113 > 0)
                {

                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0113 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0112 = getTxt.Substring(intA0113 + strA0113.Length, nextLabelIndex - intA0113 - strA0113.Length).Replace("：", "").Replace(":", "");
                    }

                }
                // The location fallback uses 期望工作地点 when 目标地点 was not found.
                if (intA0122_5 < 0 && intA0122_4 > 0)
                {

                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0122_4 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0122_34 = getTxt.Substring(intA0122_4 + strA0122_4.Length, nextLabelIndex - intA0122_4 - strA0122_4.Length).Replace("：", "").Replace(":", "");
                    }

                }
                if (strA0122_34.Length > 90)
                {
                    strA0122_34 = strA0122_34.Substring(0, 2);
                }
                // The function fallback uses 期望职位 when neither 目标职能 nor 寻求职位 was found.
                if (intA0122_7 < 0 && intA0122_1 > 0)
                {

                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0122_1 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strA0122_87 = getTxt.Substring(intA0122_1 + strA0122_1.Length, nextLabelIndex - intA0122_1 - strA0122_1.Length).Replace("：", "").Replace(":", "");
                    }

                }

                // 更新一些信息
                THRDAL clsTHRDALInsert = new THRDAL();
                // From here on, any exception, including Convert.ToDateTime failing on getDate, is
                // caught below and the result becomes false.
                try
                {
                    string getInput = "";
                    getInput = getUser;
                    // An empty getDate is replaced by the current time. Otherwise it is parsed and
                    // rewritten as yyyy-MM-dd HH:mm:ss for OPDate.
                    if (getDate == "")
                    {
                        getDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    strsql1 = "";
                    strup1 = strsql1;
                    // The first five values fill A0201 to A0205: strup2, location, industry,
                    // target function and expected salary. strup2 is still empty here; the update
                    // sets it to the starting work year.
                    strup1 = strup1 + "'" + SqlText(strup2) + "','" + SqlText(strA0122_34) + "'";
                    strup1 = strup1 + ",'" + SqlText(strA0112) + "','" + SqlText(strA0122_87) + "','" + SqlText(strA0122_65) + "'";
                    // This completes 23 values in field order. The five intention values and the
                    // 14 values of strsql come first, then operator name, subject with quotes
                    // doubled, date and marital status.
                    strsql1 = strup1 + "," + strsql + ",'" + SqlText(getInput) + "','" + getSubject.Replace("'", "''") + "','" + getDate + "','" + strA0125B + "' ";
                    string strFields = "";
                    strFields = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    strFields += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,subject,OPDate,A0105";
                    // The insert and SELECT @@IDENTITY run as one batch, so ExecuteScalar returns
                    // the new row's identity. That value keys the update and the ZPResumeInfo_3
                    // rows below.
                    string strCommand2 = "insert into ZPResumeInfo(" + strFields + ")values(" + strsql1 + "); select @@IDentity";  //执行完数据插入语句后马上将返回的最大ID号发回，这样可以继续操作该表
                    object intIDS = clsTHRDALInsert.ExecuteScalar(strCommand2);
                    // A null identity counts as a failed insert. Once the row exists, boolResult
                    // is true and stays true even if the follow-up work throws, because the inner
                    // catch leaves it unchanged.
                    if (intIDS != null)
                    {
                        boolResult = true;
                        string strCommand3 = "";
                        try
                        {
                            int intAA1 = -1;
                            int intAA6 = -1;
                            int intAA7 = -1;
                            int intAA8 = -1;
                            int intAA9 = -1;
                            int intAA10 = -1;
                            int intAA11 = -1;
                            string resumeContentForFind = "";
                            resumeContentForFind = getTxt;
                            // The section headers enter TxtFlags only now, so they end the
                            // work-history and language slices without affecting the personal
                            // fields cut earlier.
                            intAA1 = clsGetBaseInfo.GetMatchIndex(strFlag5, resumeContentForFind);
                            TxtFlags.Add(new FlagItem(intAA1, strFlag5));
                            intAA6 = clsGetBaseInfo.GetMatchIndex(strFlag6, resumeContentForFind);
                            TxtFlags.Add(new FlagItem(intAA6, strFlag6));
                            // When 教育经历 is absent, strFlag7 itself is switched to 教育背景, and that
                            // header is searched and registered instead.
                            intAA7 = clsGetBaseInfo.GetMatchIndex(strFlag7, resumeContentForFind);
                            if (intAA7 < 0)
                            {
                                strFlag7 = "教育背景";
                                intAA7 = clsGetBaseInfo.GetMatchIndex(strFlag7, resumeContentForFind);
                                TxtFlags.Add(new FlagItem(intAA7, strFlag7));
                            }
                            else
                            {
                                TxtFlags.Add(new FlagItem(intAA7, strFlag7));
                            }
                            intAA8 = clsGetBaseInfo.GetMatchIndex(strFlag8, resumeContentForFind);
                            TxtFlags.Add(new FlagItem(intAA8, strFlag8));

                            // 语言能力 is searched from the education header onward. When there is no
                            // education header past 0, the search starts from the 工作经验 position,
                            // and otherwise it covers the whole text. An earlier mention of the
                            // phrase is therefore passed over when a start position exists.
                            if (intAA7 > 0)
                            {
                                intAA10 = resumeContentForFind.IndexOf(strFlag9, intAA7);
                                TxtFlags.Add(new FlagItem(intAA10, strFlag9));

                            }
                            else if (intFlag2 > 0)
                            {

                                intAA10 = resumeContentForFind.IndexOf(strFlag9, intFlag2);
                                TxtFlags.Add(new FlagItem(intAA10, strFlag9));
                            }
                            else
                            {
                                intAA10 = clsGetBaseInfo.GetMatchIndex(strFlag9, resumeContentForFind);
                                TxtFlags.Add(new FlagItem(intAA10, strFlag9));
                            }

                            // IT技能 and 培训经历 are registered only so they can end the preceding
                            // sections.
                            intAA9 = clsGetBaseInfo.GetMatchIndex(strFlag10, resumeContentForFind);
                            TxtFlags.Add(new FlagItem(intAA9, strFlag10));
                            intAA11 = clsGetBaseInfo.GetMatchIndex(strFlag11, resumeContentForFind);
                            TxtFlags.Add(new FlagItem(intAA11, strFlag11));
                            string strsqlup1 = "";
                            string strsqlup2 = "";

                            if (intIDS != null)
                            {
                                //工作经历
                                if (intFlag1 > 0)
                                {
                                    int nextLabelIndex = 1000000;
                                    foreach (FlagItem Item in TxtFlags)
                                    {
                                        if (Item.Index > intFlag1 && Item.Index < nextLabelIndex
                                            && Item.Value != strA0107
                                            && Item.Value != strA0111_5)
                                        {
                                            nextLabelIndex = Item.Index;
                                        }

                                    }
                                    if (nextLabelIndex != 1000000 && nextLabelIndex - intFlag1 - strFlag2.Length < resumeContentForFind.Length)
                                    {
                                        strsqlup1 = resumeContentForFind.Substring(intFlag1 + strFlag2.Length,
                                                             nextLabelIndex - intFlag1 - strFlag2.Length).Replace("'", "''");
                                    }
                                    else if (nextLabelIndex == 1000000)
                                    {
                                        strsqlup1 = resumeContentForFind.Substring(intFlag1 + strFlag2.Length,
                                                             resumeContentForFind.Length - intFlag1 - strFlag2.Length).Replace("'", "''");
                                        if (strsqlup1.Length > 800)
                                        {
                                            strsqlup1 = strsqlup1.Substring(0, 800);
                                        }
                                    }
                                }
                                else if (intFlag2 > 0)
                                {
                                    int nextLabelIndex = 1000000;
                                    foreach (FlagItem Item in TxtFlags)
                                    {
                                        if (Item.Index > intFlag2 && Item.Index < nextLabelIndex
                                            && Item.Value != strA0107
                                            && Item.Value != strA0111_5)
                                        {
                                            nextLabelIndex = Item.Index;
                                        }

                                    }
                                    if (nextLabelIndex != 1000000 && nextLabelIndex - intFlag2 - strA0105.Length < resumeContentForFind.Length)
                                    {
                                        strsqlup1 = resumeContentForFind.Substring(intFlag2 + strA0105.Length,
                                                             nextLabelIndex - intFlag2 - strA0105.Length).Replace("'", "''");
                                    }
                                    else if (nextLabelIndex == 1000000)
                                    {
                                        strsqlup1 = resumeContentForFind.Substring(intFlag2 + strA0105.Length,
                                                             resumeContentForFind.Length - intFlag2 - strA0105.Length).Replace("'", "''");
                                        if (strsqlup1.Length > 800)
                                        {
                                            strsqlup1 = strsqlup1.Substring(0, 800);
                                        }
                                    }
                                }
                                //语言能力
                                if (intAA10 > 0)
                                {
                                    int nextLabelIndex = 1000000;
                                    foreach (FlagItem Item in TxtFlags)
                                    {
                                        if (Item.Index > intAA10 && Item.Index < nextLabelIndex
                                            && Item.Value != strA0107)
                                        {
                                            nextLabelIndex = Item.Index;
                                        }

                                    }
                                    if (nextLabelIndex != 1000000 && nextLabelIndex - intAA10 - strFlag9.Length < resumeContentForFind.Length)
                                    {
                                        strsqlup2 = resumeContentForFind.Substring(intAA10 + strFlag9.Length,
                                                             nextLabelIndex - intAA10 - strFlag9.Length).Replace("'", "''");
                                    }
                                    else if (nextLabelIndex == 1000000)
                                    {
                                        strsqlup2 = resumeContentForFind.Substring(intAA10 + strFlag9.Length,
                                                             resumeContentForFind.Length - intAA10 - strFlag9.Length).Replace("'", "''");
                                        if (strsqlup2.Length > 100)
                                        {
                                            strsqlup2 = strsqlup2.Substring(0, 100);
                                        }
                                    }
                                }
                                // GetBeginWorkYear turns the work-history text into the value for
                                // A0201. With no work history, strup2 stays empty.
                                if (strsqlup1.Trim() != "")
                                {
                                    strup2 = clsGetBaseInfo.GetBeginWorkYear(strsqlup1);
                                }
                                // A0125 is set to the row's own ID, and A0201, A0110 (education)
                                // and F2 (language) are concatenated in. Work history goes into F1
                                // through the @strF2 parameter.
                                strCommand3 = "update ZPResumeInfo set A0125='"
                                                + intIDS + "',A0201='"
                                                + SqlText(strup2) + "',A0110='"
                                                + strA0110_F
                                                + "',F1=@strF2,F2='"
                                                + strsqlup2 + "' where ID=" + intIDS;
                                SqlCommand sq = new SqlCommand(strCommand3);
                                // Straight single quotes in the work-history text become the
                                // typographic ’ before the text is bound.
                                sq.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = strsqlup1.Replace("'", "’");
                                clsTHRDAL.ExecuteNonQuery(sq);
                                //这里处理是否存在简历内容正文。如果存在，则进行更新

                                strCommand3 = "delete from ZPResumeInfo_3 where ResumeID=" + intIDS;
                                // One command deletes any content row for this ID and inserts the
                                // full résumé. The text is bound as @Content with straight quotes
                                // turned into ’.
                                strCommand3 = strCommand3 + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + intIDS + ",@Content)";
                                sq = new SqlCommand(strCommand3);
                                sq.Parameters.Add("@Content", System.Data.SqlDbType.Text).Value = getTxt.Replace("'", "’");
                                clsTHRDAL.ExecuteNonQuery(sq);
                            }

                        }
                        catch
                        { }
                    }
                    else
                    {
                        boolResult = false;
                    }
                }
                catch
                {
                    boolResult = false;
                }
                return boolResult;//设OK
            }
            catch (Exception ee)
            {
                // Only the message is read. The failure reaches the caller as false.
                string strErr1 = ee.Message;
                return false;
            }

        }

        /// <summary>
        /// 智联招聘简历分析
        /// </summary>
        /// <param name="getTxt"></param>
        /// <param name="getUser"></param>
        /// <param name="MessageID"></param>
        /// <param name="ResumeName"></param>
        /// <param name="subject"></param>
        /// <param name="Date"></param>
        /// <returns></returns>
        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
            // This follows the same pipeline as the four-argument overload, with these
            // differences: a duplicate check after the birth date, MessageID and A0123
            // (ResumeName) columns, narrower phone and header fallbacks, and a concatenated
            // content insert. Parsing here is outside any try, so an exception before the insert
            // reaches the caller.
            GetBaseInfo clsGetBaseInfo = new GetBaseInfo();
            ClearHtml clsCH = new ClearHtml();
            string strRecord = "";
            string strsql = "";
            string strFlag1 = "基本信息";
            // Here strFlag2 is 求职意向 and the work-history header is strFlag3, the reverse of the
            // naming in the other overload.
            string strFlag2 = "求职意向";
            string strFlag5 = "自我评价";
            string strFlag6 = "项目经验";
            string strFlag7 = "教育经历";
            string strFlag8 = "证书";
            string strFlag9 = "语言能力";
            string strFlag10 = "IT技能";
            string strFlag11 = "培训经历";
            if (clsGetBaseInfo.GetMatchIndex(strFlag1, getTxt) < 0)
            {
                clsGetBaseInfo.GetMatchIndex("个人信息", getTxt);
            }
            //获取每一块的位置
            ArrayList TxtFlags = new ArrayList();
            string strA0101 = "姓名";
            string strA0104 = "性别";
            string strA0107 = "居住地";
            string strA0117 = "工作年限";
            string strA0125 = "户口";
            string strA0122 = "目前年薪";
            string strA0104_1 = "地址";
            string strA0107_1 = "邮编";
            string strA0107_2 = "家庭电话";
            string strA0107_3 = "移动电话";
            string strA0109 = "个人主页";
            string strA0107_5 = "公司电话";
            string strA0111 = "传呼机";
            string strA0130 = "证件类型";
            string strA0130_1 = "证件号";
            string strA0111_1 = "毕业学校";
            string strA0111_2 = "学历";
            string strA0107_4 = "联系电话";
            string strA0117_1 = "年龄";
            string strA0109_2 = "工作类型";
            string strA0111_3 = "教育程度";
            string strA0122_1 = "期望职位";
            string strA0122_3 = "期望薪资";
            string strA0122_4 = "期望工作地点";
            string strA0113 = "期望行业";
            string strA0101_1 = "职业专长";
            string strA0107_6 = "电子邮箱";
            string strA0107_7 = "电话";
            string strA0101_2 = "求职意向";
            string strA0MHRNE = "到岗所需时间";
            string strA0115 = "出生日期";
            string strA0107_8 = "现住址";
            string strA0111_5 = "专业";
            string strA0115A = "出生年月";
            string strA0115B = "出身年月";
            string strA0105 = "工作经验";
            string strA0111_4 = "学历以及专业";
            string strA0107_9 = "E-mail";
            string strA0101_3 = "原籍";
            string strA0125_1 = "政治面貌";
            string strA0125_2 = "民族";
            string strA0111_7 = "毕业院校";
            string strA0125_3 = "自我评价";
            string strA0111_6 = "教育背景";
            string strA0110 = "教育经历";
            string strA0101_4 = "项目经验";
            string strA0125_4 = "语言能力";
            string strA0107A = "现居住地";
            string strA0107_B = "手机";
            string strA0107_C = "Email";
            string strA0125_5 = "IT技能";
            string strA0107_D = "电子邮件";
            string strA0125_6 = "特长技能";
            string strA0101_5 = "籍贯";
            string strA0113_1 = "希望行业";
            string strA0122_5 = "目标地点";
            string strA0122_6 = "期望工资";
            string strA0122_7 = "目标职能";
            string strA0122_8 = "期望薪金";
            string strA0125_7 = "英语水平";
            string strA0125_8 = "技术特长";
            string strFlag3 = "工作经历";
            string strA0104_4 = "国籍";
            string strA0125_9 = "户口所在地";
            string strA0104_2 = "婚姻状况";
            string strA0125_10 = "教育培训";
            string strA0107_4B = "联系方式";
            string strP19 = "所在地区";
            string strA0116 = "健康状况";
            string strA0104_3 = "婚否";
            string strA0101_8 = "身高";
            string strA0101_7 = "户籍";
            string strA0117_2 = "希望职能";
            // The same date-range pattern limits where the work-history header is searched.
            int intFlag11 = clsGetBaseInfo.GetMatchIndex(@"[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}", getTxt);

            // Label positions are collected as in the other overload, with one difference: 国籍 is
            // not registered here.
            int intA0101 = clsGetBaseInfo.GetMatchIndex(strA0101, getTxt);
            TxtFlags.Add(new FlagItem(intA0101, strA0101));
            //性别
            int intA0104 = clsGetBaseInfo.GetMatchIndex(strA0104, getTxt);
            TxtFlags.Add(new FlagItem(intA0104, strA0104));
            //现住址
            int intA0107 = clsGetBaseInfo.GetMatchIndex(strA0107, getTxt);
            TxtFlags.Add(new FlagItem(intA0107, strA0107));
            //工作年限
            int intA0117 = clsGetBaseInfo.GetMatchIndex(strA0117, getTxt);
            TxtFlags.Add(new FlagItem(intA0117, strA0117));
            //户籍
            int intA0125 = clsGetBaseInfo.GetMatchIndex(strA0125, getTxt);
            TxtFlags.Add(new FlagItem(intA0125, strA0125));
            //目前年薪
            int intA0122 = clsGetBaseInfo.GetMatchIndex(strA0122, getTxt);
            TxtFlags.Add(new FlagItem(intA0122, strA0122));
            //户籍上住地
            int intA0104_1 = clsGetBaseInfo.GetMatchIndex(strA0104_1, getTxt);
            TxtFlags.Add(new FlagItem(intA0104_1, strA0104_1));
            //邮编
            int intA0107_1 = clsGetBaseInfo.GetMatchIndex(strA0107_1, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_1, strA0107_1));
            //移动电话
            int intA0107_3 = clsGetBaseInfo.GetMatchIndex(strA0107_3, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_3, strA0107_3));
            //家庭电话
            int intA0107_2 = clsGetBaseInfo.GetMatchIndex(strA0107_2, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_2, strA0107_2));
            //个人主页
            int intA0109 = clsGetBaseInfo.GetMatchIndex(strA0109, getTxt);
            TxtFlags.Add(new FlagItem(intA0109, strA0109));
            //公司电话
            int intA0107_5 = clsGetBaseInfo.GetMatchIndex(strA0107_5, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_5, strA0107_5));
            //传呼机
            int intA0111 = clsGetBaseInfo.GetMatchIndex(strA0111, getTxt);
            TxtFlags.Add(new FlagItem(intA0111, strA0111));
            //证件类型
            int intA0130 = clsGetBaseInfo.GetMatchIndex(strA0130, getTxt);
            TxtFlags.Add(new FlagItem(intA0130, strA0130));
            //证件号
            int intA0130_1 = clsGetBaseInfo.GetMatchIndex(strA0130_1, getTxt);
            TxtFlags.Add(new FlagItem(intA0130_1, strA0130_1));
            //教育机构
            int intA0111_1 = clsGetBaseInfo.GetMatchIndex(strA0111_1, getTxt);
            TxtFlags.Add(new FlagItem(intA0111_1, strA0111_1));
            //学历
            int intA0111_2 = clsGetBaseInfo.GetMatchIndex(strA0111_2, getTxt);
            TxtFlags.Add(new FlagItem(intA0111_2, strA0111_2));
            //联系电话
            int intA0107_4 = clsGetBaseInfo.GetMatchIndex(strA0107_4, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_4, strA0107_4));
            //年龄
            int intA0117_1 = clsGetBaseInfo.GetMatchIndex(strA0117_1, getTxt);
            TxtFlags.Add(new FlagItem(intA0117_1, strA0117_1));
            //工作类型
            int intA0109_2 = clsGetBaseInfo.GetMatchIndex(strA0109_2, getTxt);
            TxtFlags.Add(new FlagItem(intA0109_2, strA0109_2));
            //教育程度
            int intA0111_3 = clsGetBaseInfo.GetMatchIndex(strA0111_3, getTxt);
            TxtFlags.Add(new FlagItem(intA0111_3, strA0111_3));
            //期望职位
            int intA0122_1 = clsGetBaseInfo.GetMatchIndex(strA0122_1, getTxt);
            TxtFlags.Add(new FlagItem(intA0122_1, strA0122_1));
            //期望薪资
            int intA0122_3 = clsGetBaseInfo.GetMatchIndex(strA0122_3, getTxt);
            TxtFlags.Add(new FlagItem(intA0122_3, strA0122_3));
            //期望工作地点
            int intA0122_4 = clsGetBaseInfo.GetMatchIndex(strA0122_4, getTxt);
            TxtFlags.Add(new FlagItem(intA0122_4, strA0122_4));
            //期望行业
            int intA0113 = clsGetBaseInfo.GetMatchIndex(strA0113, getTxt);
            TxtFlags.Add(new FlagItem(intA0113, strA0113));
            //职业专长
            int intA0101_1 = clsGetBaseInfo.GetMatchIndex(strA0101_1, getTxt);
            TxtFlags.Add(new FlagItem(intA0101_1, strA0101_1));
            //电子邮件
            int intA0107_6 = clsGetBaseInfo.GetMatchIndex(strA0107_6, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_6, strA0107_6));
            //电话
            int intA0107_7 = clsGetBaseInfo.GetMatchIndex(strA0107_7, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_7, strA0107_7));
            //求职意向
            int intA0101_2 = clsGetBaseInfo.GetMatchIndex(strA0101_2, getTxt);
            TxtFlags.Add(new FlagItem(intA0101_2, strA0101_2));
            //到岗所需时间
            int intA0MHRNE = clsGetBaseInfo.GetMatchIndex(strA0MHRNE, getTxt);
            TxtFlags.Add(new FlagItem(intA0MHRNE, strA0MHRNE));
            //出生日期
            int intA0115 = clsGetBaseInfo.GetMatchIndex(strA0115, getTxt);
            TxtFlags.Add(new FlagItem(intA0115, strA0115));
            //现住址
            int intA0107_8 = clsGetBaseInfo.GetMatchIndex(strA0107_8, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_8, strA0107_8));

            int intA0111_5 = clsGetBaseInfo.GetMatchIndex(strA0111_5, getTxt);
            TxtFlags.Add(new FlagItem(intA0111_5, strA0111_5));

            int intA0115A = clsGetBaseInfo.GetMatchIndex(strA0115A, getTxt);
            TxtFlags.Add(new FlagItem(intA0115A, strA0115A));

            int intA0115B = clsGetBaseInfo.GetMatchIndex(strA0115B, getTxt);
            TxtFlags.Add(new FlagItem(intA0115B, strA0115B));
            int intA0111_4 = clsGetBaseInfo.GetMatchIndex(strA0111_4, getTxt);
            TxtFlags.Add(new FlagItem(intA0111_4, strA0111_4));

            int intA0107_9 = clsGetBaseInfo.GetMatchIndex(strA0107_9, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_9, strA0107_9));

            //原藉
            int intA0101_3 = clsGetBaseInfo.GetMatchIndex(strA0101_3, getTxt);
            TxtFlags.Add(new FlagItem(intA0101_3, strA0101_3));

            //政治面貌
            int intA0125_1 = clsGetBaseInfo.GetMatchIndex(strA0125_1, getTxt);
            TxtFlags.Add(new FlagItem(intA0125_1, strA0125_1));

            //民族
            int intA0125_2 = clsGetBaseInfo.GetMatchIndex(strA0125_2, getTxt);
            TxtFlags.Add(new FlagItem(intA0125_2, strA0125_2));

            //毕业院校
            int intA0111_7 = clsGetBaseInfo.GetMatchIndex(strA0111_7, getTxt);
            TxtFlags.Add(new FlagItem(intA0111_7, strA0111_7));

            //自我评价
            int intA0125_3 = clsGetBaseInfo.GetMatchIndex(strA0125_3, getTxt);
            TxtFlags.Add(new FlagItem(intA0125_3, strA0125_3));

            //教育背景
            int intA0111_6 = clsGetBaseInfo.GetMatchIndex(strA0111_6, getTxt);
            TxtFlags.Add(new FlagItem(intA0111_6, strA0111_6));

            //教育经历
            int intA0110 = clsGetBaseInfo.GetMatchIndex(strA0110, getTxt);
            TxtFlags.Add(new FlagItem(intA0110, strA0110));
            //项目经验
            int intA0101_4 = clsGetBaseInfo.GetMatchIndex(strA0101_4, getTxt);
            TxtFlags.Add(new FlagItem(intA0101_4, strA0101_4));

            //语言能力
            int intA0125_4 = clsGetBaseInfo.GetMatchIndex(strA0125_4, getTxt);
            TxtFlags.Add(new FlagItem(intA0125_4, strA0125_4));

            //现居住地
            int intA0107A = clsGetBaseInfo.GetMatchIndex(strA0107A, getTxt);
            TxtFlags.Add(new FlagItem(intA0107A, strA0107A));

            //手机
            int intA0107_B = clsGetBaseInfo.GetMatchIndex(strA0107_B, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_B, strA0107_B));

            // These are case-insensitive searches for Email and IT技能, as in the other overload.
            int intA0107_C = getTxt.ToLower().IndexOf("email");
            TxtFlags.Add(new FlagItem(intA0107_C, strA0107_C));
            int intA0125_5 = getTxt.ToLower().IndexOf("it技能");
            TxtFlags.Add(new FlagItem(intA0125_5, strA0125_5));
            int intA0107_D = clsGetBaseInfo.GetMatchIndex(strA0107_D, getTxt);
            TxtFlags.Add(new FlagItem(intA0107_D, strA0107_D));

            int intA0125_6 = clsGetBaseInfo.GetMatchIndex(strA0125_6, getTxt);
            TxtFlags.Add(new FlagItem(intA0125_6, strA0125_6));

            int intA0101_5 = clsGetBaseInfo.GetMatchIndex(strA0101_5, getTxt);
            TxtFlags.Add(new FlagItem(intA0101_5, strA0101_5));

            int intA0113_1 = clsGetBaseInfo.GetMatchIndex(strA0113_1, getTxt);
            TxtFlags.Add(new FlagItem(intA0113_1, strA0113_1));

            int intA0122_5 = clsGetBaseInfo.GetMatchIndex(strA0122_5, getTxt);
            TxtFlags.Add(new FlagItem(intA0122_5, strA0122_5));

            int intA0122_6 = clsGetBaseInfo.GetMatchIndex(strA0122_6, getTxt);
            TxtFlags.Add(new FlagItem(intA0122_6, strA0122_6));

            int intA0122_7 = clsGetBaseInfo.GetMatchIndex(strA0122_7, getTxt);
            TxtFlags.Add(new FlagItem(intA0122_7, strA0122_7));

            int intA0122_8 = clsGetBaseInfo.GetMatchIndex(strA0122_8, getTxt);
            TxtFlags.Add(new FlagItem(intA0122_8, strA0122_8));

            int intA0125_7 = clsGetBaseInfo.GetMatchIndex(strA0125_7, getTxt);
            TxtFlags.Add(new FlagItem(intA0125_7, strA0125_7));

            int intA0125_8 = clsGetBaseInfo.GetMatchIndex(strA0125_8, getTxt);
            TxtFlags.Add(new FlagItem(intA0125_8, strA0125_8));
            int intFlag1 = -1;
            int intFlag2 = -1;
            // Only 工作经历 and then 工作经验 are tried before the first date range. The alternative
            // headers are tried only after the insert, over the whole text.
            if (intFlag11 > 0)
            {
                intFlag1 = getTxt.Substring(0, intFlag11).LastIndexOf(strFlag3);
                if (intFlag1 == -1)
                {
                    intFlag1 = getTxt.Substring(0, intFlag11).LastIndexOf("工作经验");
                }
                intFlag2 = intFlag1;
            }
            if (intFlag1 == -1)
            {
                intFlag1 = getTxt.LastIndexOf(strFlag3);
            }
            // The header's four-character length is what the work-history slice later skips via
            // strFlag3.Length.
            TxtFlags.Add(new FlagItem(intFlag1, strFlag3));
            if (intFlag2 == -1)
            {
                if (intA0101_2 > 0)
                {
                    intFlag2 = getTxt.IndexOf(strA0105, intA0101_2);
                    TxtFlags.Add(new FlagItem(intFlag2, strA0105));
                }
                else
                {
                    intFlag2 = getTxt.LastIndexOf(strA0105);
                    TxtFlags.Add(new FlagItem(intFlag2, strA0105));
                }
            }

            int intA0104_4 = clsGetBaseInfo.GetMatchIndex(strA0104_4, getTxt);
            TxtFlags.Add(new FlagItem(intA0104_4, strA0104_4));

            int intA0125_9 = clsGetBaseInfo.GetMatchIndex(strA0125_9, getTxt);
            TxtFlags.Add(new FlagItem(intA0125_9, strA0125_9));

            int intA0104_2 = clsGetBaseInfo.GetMatchIndex(strA0104_2, getTxt);
            TxtFlags.Add(new FlagItem(intA0104_2, strA0104_2));

            int intA0125_10 = clsGetBaseInfo.GetMatchIndex(strA0125_10, getTxt);
            TxtFlags.Add(new FlagItem(intA0125_10, strA0125_10));

            int intA0106 = clsGetBaseInfo.GetMatchIndex(strA0107_4B, getTxt);
            TxtFlags.Add(new FlagItem(intA0106, strA0107_4B));

            int intA0108 = clsGetBaseInfo.GetMatchIndex(strP19, getTxt);
            TxtFlags.Add(new FlagItem(intA0108, strP19));

            int intA0112 = clsGetBaseInfo.GetMatchIndex(strA0116, getTxt);
            TxtFlags.Add(new FlagItem(intA0112, strA0116));

            int intA0104_3 = clsGetBaseInfo.GetMatchIndex(strA0104_3, getTxt);
            TxtFlags.Add(new FlagItem(intA0104_3, strA0104_3));

            int intA0101_8 = clsGetBaseInfo.GetMatchIndex(strA0101_8, getTxt);
            TxtFlags.Add(new FlagItem(intA0101_8, strA0101_8));

            int intA0101_7 = clsGetBaseInfo.GetMatchIndex(strA0101_7, getTxt);
            TxtFlags.Add(new FlagItem(intA0101_7, strA0101_7));

            int intA0117_2 = clsGetBaseInfo.GetMatchIndex(strA0117_2, getTxt);
            TxtFlags.Add(new FlagItem(intA0117_2, strA0117_2));

            // Gender uses the same first-match order: 男, then 女, then 先生, then 小姐.
            string strMen = "男";
            string strWoman = "女";
            int manFlag = clsGetBaseInfo.GetMatchIndex(strMen, getTxt);
            int womanFlag = clsGetBaseInfo.GetMatchIndex(strWoman, getTxt);
            string strA0104_5 = "";
            if (manFlag > 0)
            {
                strA0104_5 = strMen;
                intA0104 = manFlag - strA0104.Length;
            }
            else if (womanFlag > 0)
            {
                strA0104_5 = strWoman;
                intA0104 = womanFlag - strA0104.Length;
            }
            else if (clsGetBaseInfo.GetMatchIndex("先生", getTxt) > 0)
            {
                strA0104_5 = "男";
            }
            else if (clsGetBaseInfo.GetMatchIndex("小姐", getTxt) > 0)
            {
                strA0104_5 = "女";
            }
            //姓名
            string strA0101_9 = "";
            // The name slice uses the same nearest-later-label rule; its result feeds the
            // duplicate check.
            if (intA0101 >= 0)
            {
                int nextLabelIndex = 1000000;
                string strname = "";
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0101 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                        strname = Item.Value;
                    }
                }
                if (getTxt.Length > nextLabelIndex - intA0101 - strA0101.Length)
                {
                    strA0101_9 = getTxt.Substring(intA0101 + strA0101.Length, nextLabelIndex - intA0101 - strA0101.Length).Replace("：", "").Replace(":", "");
                }
                // Whichever label follows the name, it is cut to at most three characters; the
                // regex fallback of the other overload is not used.
                if (strA0101_9.Length > 3 && strname != strA0104)
                {
                    strA0101_9 = strA0101_9.Substring(0, 3);
                }
                else if (strA0101_9.Length > 3)
                {
                    strA0101_9 = strA0101_9.Substring(0, 3);
                }
            }
            string strA0125_A = "";
            //现住址
            string strA0112_B = "";
            // In this overload, each slice tests nextLabelIndex != 1000000 directly, so a value is
            // taken only when a later label exists.
            if (intA0107 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0107 && Item.Index < nextLabelIndex && Item.Value != strA0104_1)
                    {
                        nextLabelIndex = Item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    strA0112_B = getTxt.Substring(intA0107 + strA0107.Length, nextLabelIndex - intA0107 - strA0107.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (intA0107_8 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0107_8 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    strA0112_B = getTxt.Substring(intA0107_8 + strA0107_8.Length, nextLabelIndex - intA0107_8 - strA0107_8.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (strA0112_B.Length > 50)
            {
                strA0112_B = strA0112_B.Substring(0, 2);
            }
            //出生日期
            string strA0107_A1 = "";
            // The birth date uses the same priority list. It must be ready before the duplicate
            // check, which receives it.
            if (intA0115 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0115 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex != 1000000)
                {
                    strA0107_A1 = getTxt.Substring(intA0115 + strA0115.Length, nextLabelIndex - intA0115 - strA0115.Length).Replace("：", "").Replace(":", "");

                }
            }
            else if (intA0115A > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0115A && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex != 1000000)
                {
                    strA0107_A1 = getTxt.Substring(intA0115A + strA0115A.Length, nextLabelIndex - intA0115A - strA0115A.Length).Replace("：", "").Replace(":", "");

                }
            }
            else if (intA0115B > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0115B && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex != 1000000)
                {
                    strA0107_A1 = getTxt.Substring(intA0115B + strA0115B.Length, nextLabelIndex - intA0115B - strA0115B.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (intA0117_1 > 0)
            {
                Regex r1 = new Regex(@"年龄[：:]{0,1}[0-9]{2}");
                strA0107_A1 = r1.Match(getTxt).Groups[0].Value;
                if (strA0107_A1.Trim() != "")
                {
                    strA0107_A1 = strA0107_A1.Substring(strA0107_A1.Length - 2, 2);
                }
            }
            else
            {
                strA0107_A1 = clsGetBaseInfo.getBirthForOther(getTxt);
            }
            if (strA0107_A1.Length > 12)
            {
                strA0107_A1 = strA0107_A1.Substring(0, 12);
            }

            // 20150730 检测重复简历
            THRDAL clsTHRDAL = new THRDAL();
            // CheckSameResumeBy_A0101_A0102_A0103_Condition receives name, gender, birth date and
            // subject before anything is written. A positive ID marks the résumé as a duplicate
            // and ends the method with true, so no row is inserted. The local of the same name
            // hides the field, hence this.
            int SameResumeID = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(strA0101_9, strA0104_5, strA0107_A1, subject);

            if (SameResumeID > 0)
            {
                this.SameResume = true;
                this.SameResumeID = SameResumeID;
                return true;
            }

            //是否已婚
            string strA0125B = "";
            // Everything from here runs only for a résumé that passed the duplicate check.
            if (getTxt.IndexOf("未婚") > 0)
            {
                strA0125B = "未婚";
            }
            else if (getTxt.IndexOf("已婚") > 0)
            {
                strA0125B = "已婚";
            }
            // The email is located and its label stripped exactly as in the other overload.
            string strA0107_D1 = "";
            if (intA0101 > 0)
            {
                strA0107_D1 = clsGetBaseInfo.getEmail(getTxt.Substring(intA0101,
                                                                             getTxt.Length - intA0101));
            }
            else
            {
                strA0107_D1 = clsGetBaseInfo.getEmail(getTxt);
            }
            if (strA0107_D1 != "")
            {
                strA0107_D1 = strA0107_D1.ToLower();
                if (strA0107_D1.IndexOf("电子邮件") >= 0)
                {
                    int labelIndex = strA0107_D1.IndexOf("电子邮件");
                    strA0107_D1 = strA0107_D1.Substring(labelIndex + 4,
                                                                     strA0107_D1.Length - labelIndex - 4);
                }
                else if (strA0107_D1.IndexOf("邮箱") >= 0)
                {
                    int labelIndex = strA0107_D1.IndexOf("邮箱");
                    strA0107_D1 = strA0107_D1.Substring(labelIndex + 2,
                                                                     strA0107_D1.Length - labelIndex - 2);
                }
                else if (strA0107_D1.IndexOf("email") >= 0)
                {
                    int labelIndex = strA0107_D1.IndexOf("email");
                    strA0107_D1 = strA0107_D1.Substring(labelIndex + 5,
                                                                     strA0107_D1.Length - labelIndex - 5);
                }
                else if (strA0107_D1.IndexOf("e-mail") >= 0)
                {
                    int labelIndex = strA0107_D1.IndexOf("e-mail");
                    strA0107_D1 = strA0107_D1.Substring(labelIndex + 6,
                                                                     strA0107_D1.Length - labelIndex - 6);
                }
                if (strA0107_D1.Length > 100)
                {
                    strA0107_D1 = strA0107_D1.Substring(0, 100);
                }
            }

            //工作年限
            string strA0117_B = "";
            // Years of work: the GetnianxianJob patterns, then the 工作年限 slice, then the first
            // matching phrase from the list.
            strA0117_B = GetnianxianJob(getTxt);
            if (strA0117_B.Trim() == "" && intA0117 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0117 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex != 1000000)
                {
                    strA0117_B = getTxt.Substring(intA0117 + strA0117.Length, nextLabelIndex - intA0117 - strA0117.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (strA0117_B.Trim() == "")
            {
                string[] strCang = { "在读学生", "应届毕业生", "一年以上", "二年以上", "三年以上", "五年以上", "八年以上", "十年以上", "一年半", "一年", "二年半", "二年", "三年半", "三年", "四年半", "四年", "五年半", "五年", "半年", "1年以上", "2年以上", "3年以上" };
                for (int intJ = 0; intJ < strCang.Length; intJ++)
                {
                    if (clsGetBaseInfo.GetMatchIndex(strCang[intJ].ToString(), getTxt) > 0)
                    {
                        strA0117_B = strCang[intJ].Trim().ToString();
                        break;
                    }
                }
            }
            //目前年薪
            string strA0122_B = "";
            string strA0122_B1 = "";
            // The current salary is cut by the gap test and capped at 50 characters.
            if (intA0122 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0122 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex - intA0122 - strA0122.Length < getTxt.Length)
                {
                    strA0122_B1 = getTxt.Substring(intA0122 + strA0122.Length, nextLabelIndex - intA0122 - strA0122.Length).Replace("：", "").Replace(":", "");
                    if (strA0122_B1.Length > 50)
                    {
                        strA0122_B1 = strA0122_B1.Substring(0, 50);
                    }
                }
            }
            //教育经历
            string strA0110_F = "";
            // Education uses the same three-header order, the same excluded labels and the same
            // 400-character cap.
            if (intA0111_6 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0111_6 && Item.Index < nextLabelIndex
                            && Item.Value != strA0111_5
                            && Item.Value != strA0111_7)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex - intA0111_6 - strA0111_6.Length < getTxt.Length)
                {
                    strA0110_F = getTxt.Substring(intA0111_6 + strA0111_6.Length, nextLabelIndex - intA0111_6 - strA0111_6.Length).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    strA0110_F = getTxt.Substring(intA0111_6 + strA0111_6.Length, getTxt.Length - intA0111_6 - strA0111_6.Length).Replace("'", "''");
                    if (strA0110_F.Length > 400)
                    {
                        strA0110_F = strA0110_F.Substring(0, 400);
                    }

                }
            }
            else if (intA0110 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0110 && Item.Index < nextLabelIndex
                            && Item.Value != strA0111_5)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex - intA0110 - strA0110.Length < getTxt.Length)
                {
                    strA0110_F = getTxt.Substring(intA0110 + strA0110.Length, nextLabelIndex - intA0110 - strA0110.Length).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    strA0110_F = getTxt.Substring(intA0110 + strA0110.Length, getTxt.Length - intA0110 - strA0110.Length).Replace("'", "''");
                    if (strA0110_F.Length > 400)
                    {
                        strA0110_F = strA0110_F.Substring(0, 400);
                    }

                }
            }
            else if (intA0125_10 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0125_10 && Item.Index < nextLabelIndex
                            && Item.Value != strA0111_5)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex - intA0125_10 - strA0125_10.Length < getTxt.Length)
                {
                    strA0110_F = getTxt.Substring(intA0125_10 + strA0125_10.Length, nextLabelIndex - intA0125_10 - strA0125_10.Length).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    strA0110_F = getTxt.Substring(intA0125_10 + strA0125_10.Length, getTxt.Length - intA0125_10 - strA0125_10.Length).Replace("'", "''");
                    if (strA0110_F.Length > 400)
                    {
                        strA0110_F = strA0110_F.Substring(0, 400);
                    }

                }
            }
            strA0110_F = strA0110_F.Replace("'", "''");
            //学历
            string strA0111_7_Value = "";
            // Degree uses the same sources in the same order. A label slice over 20 characters is
            // dropped.
            if (strA0110_F != "")
            {
                strA0111_7_Value = clsGetBaseInfo.getXueLiWgx2(strA0110_F);
            }
            if (strA0111_7_Value == "" || strA0111_7_Value == "未填写")
            {
                strA0111_7_Value = clsGetBaseInfo.getXueLiWgx2(getTxt);
            }
            if (strA0111_7_Value == "" || strA0111_7_Value == "未填写")
            {
                if (intA0111_4 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0111_4 && Item.Index < nextLabelIndex && Item.Value != strA0111_5)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    // Here the 学历以及专业 slice uses the gap test, so with no later label nothing is
                    // taken.
                    if (nextLabelIndex - intA0111_4 - strA0111_4.Length < getTxt.Length)
                    {
                        strA0111_7_Value = getTxt.Substring(intA0111_4 + strA0111_4.Length, nextLabelIndex - intA0111_4 - strA0111_4.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (intA0111_2 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0111_2 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }
                    }
                    if (nextLabelIndex - intA0111_2 - strA0111_2.Length < getTxt.Length)
                    {
                        strA0111_7_Value = getTxt.Substring(intA0111_2 + strA0111_2.Length, nextLabelIndex - intA0111_2 - strA0111_2.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (strA0111_7_Value.Length > 20)
                {
                    strA0111_7_Value = "";
                }
            }
            //手机
            string strA0107_H = "";
            string strA0107_H1 = "";
            string strA0107_H2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // The 移动电话 slice is taken only when a later label exists; there is no rest-of-text
            // branch here.
            if (intA0107_3 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0107_3 && Item.Index < nextLabelIndex && Item.Value != strA0107_7)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex != 1000000)
                {
                    strA0107_H = getTxt.Substring(intA0107_3 + strA0107_3.Length, nextLabelIndex - intA0107_3 - strA0107_3.Length).Replace("：", "").Replace(":", "");
                }

            }
            // Other phone labels are tried only when 移动电话, 家庭电话 and 公司电话 are all absent. If any of
            // them is present but the mobile slice came out empty, the phone stays empty.
            if (intA0107_3 == -1 && intA0107_2 == -1 && intA0107_5 == -1)
            {
                if (intA0107_4 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0107_4 && Item.Index < nextLabelIndex && Item.Value != strA0107_7)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - intA0107_4 - strA0107_4.Length > getTxt.Length)
                    {
                        strA0107_H = getTxt.Substring(intA0107_4 + strA0107_4.Length, Math.Min(8, getTxt.Length - intA0107_4 - strA0107_4.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        strA0107_H = getTxt.Substring(intA0107_4 + strA0107_4.Length, nextLabelIndex - intA0107_4 - strA0107_4.Length).Replace("：", "").Replace(":", "");
                    }

                }
                else if (intA0107_7 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0107_7 && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - intA0107_7 - strA0107_7.Length > getTxt.Length)
                    {
                        strA0107_H = getTxt.Substring(intA0107_7 + strA0107_7.Length, Math.Min(8, getTxt.Length - intA0107_7 - strA0107_7.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        strA0107_H = getTxt.Substring(intA0107_7 + strA0107_7.Length, nextLabelIndex - intA0107_7 - strA0107_7.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (intA0107_B > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem Item in TxtFlags)
                    {
                        if (Item.Index > intA0107_B && Item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = Item.Index;
                        }

                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - intA0107_B - strA0107_B.Length > getTxt.Length)
                    {
                        strA0107_H = getTxt.Substring(intA0107_B + strA0107_B.Length, Math.Min(11, getTxt.Length - intA0107_B - strA0107_B.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        strA0107_H = getTxt.Substring(intA0107_B + strA0107_B.Length, nextLabelIndex - intA0107_B - strA0107_B.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (strA0107_H.Trim() == "")
                {
                    strA0107_H = Getphone51job(getTxt);
                }
                else if (strA0107_H.Length > 40)
                {
                    strA0107_H = strA0107_H.Substring(0, 30);
                }

            }
            // The character filter runs on every phone value here, whatever its length: each
            // character outside 0x00–0xFF and each ASCII letter is removed.
            strA0107_H = System.Text.RegularExpressions.Regex.Replace(strA0107_H, "[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");
            //原藉
            string strA0101_H = "";
            // Native place uses the same order: 户口所在地, then 户口 after 姓名, then 原籍, 籍贯 and 户籍.
            if (intA0125_9 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0125_9 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex == 1000000 || nextLabelIndex - intA0125_9 - strA0125_9.Length > getTxt.Length)
                {
                    strA0101_H = getTxt.Substring(intA0125_9 + strA0125_9.Length, Math.Min(4, getTxt.Length - intA0125_9 - strA0125_9.Length)).Replace("：", "").Replace(":", "");
                }
                else
                {
                    strA0101_H = getTxt.Substring(intA0125_9 + strA0125_9.Length, nextLabelIndex - intA0125_9 - strA0125_9.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (intA0125 > 0 && intA0125 > intA0101)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0125 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex != 1000000)
                {
                    strA0101_H = getTxt.Substring(intA0125 + strA0125.Length, nextLabelIndex - intA0125 - strA0125.Length).Replace("：", "").Replace(":", "");
                }

            }
            else if (intA0101_3 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0101_3 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex != 1000000)
                {
                    strA0101_H = getTxt.Substring(intA0101_3 + strA0101_3.Length, nextLabelIndex - intA0101_3 - strA0101_3.Length).Replace("：", "").Replace(":", "");
                }

            }
            else if (intA0101_5 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0101_5 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex != 1000000)
                {
                    strA0101_H = getTxt.Substring(intA0101_5 + strA0101_5.Length, nextLabelIndex - intA0101_5 - strA0101_5.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (intA0101_7 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0101_7 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }

                }
                if (nextLabelIndex != 1000000)
                {
                    strA0101_H = getTxt.Substring(intA0101_7 + strA0101_7.Length, nextLabelIndex - intA0101_7 - strA0101_7.Length).Replace("：", "").Replace(":", "");
                }

            }

            if (strA0101_H.Length > 100)
            {
                strA0101_H = strA0101_H.Substring(0, 2);
            }

            // 更新一些信息
            string strup1 = "'" + SqlText(strA0101_9) + "'" + "," + "'" + SqlText(strA0104_5) + "'" + "," + "'"
                                + SqlText(strA0107_A1) + "'" + "," + "'" + SqlText(strA0112_B) + "'" + "," + "'"
                                + SqlText(strA0122_B1) + "'" + ",'";
            // The fourteen personal values are assembled in the same column order as in the other
            // overload.
            strup1 = strup1 + "" + "'" + ",'" + SqlText(strA0107_D1) + "','" + SqlText(strA0107_H1) + "','" + strA0107_H2 + "','" + SqlText(strA0107_H) + "'";
            strsql = strup1 + ",'" + SqlText(strA0117_B) + "','" + SqlText(strA0101_H) + "'" + "," + "'" + SqlText(strA0125_A) + "'" + ",'" + SqlText(strA0111_7_Value) + "'";

            string strup2 = "";
            // 寻求职位 again stands in for a missing 目标职能 without being added to TxtFlags.
            if (intA0122_7 < 0)
            {
                intA0122_7 = clsGetBaseInfo.GetMatchIndex(@"寻求职位", getTxt);
            }
            string strA0112 = "";
            string strA0122_34 = "";
            string strA0122_65 = "";
            string strA0122_87 = "";
            // Intention values use the same labels, fallbacks and caps as the other overload.
            if (intA0113_1 > 0)
            {

                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0113_1 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    strA0112 = getTxt.Substring(intA0113_1 + strA0113_1.Length, nextLabelIndex - intA0113_1 - strA0113_1.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (intA0122_5 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0122_5 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    strA0122_34 = getTxt.Substring(intA0122_5 + strA0122_5.Length, nextLabelIndex - intA0122_5 - strA0122_5.Length).Replace("：", "").Replace(":", "");
                }

            }
            if (intA0122_6 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0122_6 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    strA0122_65 = getTxt.Substring(intA0122_6 + strA0122_6.Length, nextLabelIndex - intA0122_6 - strA0122_6.Length).Replace("：", "").Replace(":", "");
                }
                if (strA0122_65.Length > 20)
                {
                    strA0122_65 = strA0122_65.Substring(0, 20);
                }

            }
            if (intA0122_7 > 0)
            {

                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0122_7 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }
                }
                if (nextLabelIndex - intA0122_7 - strA0122_7.Length < getTxt.Length)
                {
                    strA0122_87 = getTxt.Substring(intA0122_7 + strA0122_7.Length, nextLabelIndex - intA0122_7 - strA0122_7.Length).Replace("：", "").Replace(":", "");
                }
                if (strA0122_87.Length > 100)
                {
                    strA0122_87 = strA0122_87.Substring(0, 100);
                }

            }
            if (intA0113_1 < 0 && intA0113 > 0)
            {

                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0113 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    strA0112 = getTxt.Substring(intA0113 + strA0113.Length, nextLabelIndex - intA0113 - strA0113.Length).Replace("：", "").Replace(":", "");
                }

            }
            if (intA0122_5 < 0 && intA0122_4 > 0)
            {

                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0122_4 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    strA0122_34 = getTxt.Substring(intA0122_4 + strA0122_4.Length, nextLabelIndex - intA0122_4 - strA0122_4.Length).Replace("：", "").Replace(":", "");
                }

            }
            if (strA0122_34.Length > 90)
            {
                strA0122_34 = strA0122_34.Substring(0, 2);
            }
            if (intA0122_7 < 0 && intA0122_1 > 0)
            {

                int nextLabelIndex = 1000000;
                foreach (FlagItem Item in TxtFlags)
                {
                    if (Item.Index > intA0122_1 && Item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = Item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    strA0122_87 = getTxt.Substring(intA0122_1 + strA0122_1.Length, nextLabelIndex - intA0122_1 - strA0122_1.Length).Replace("：", "").Replace(":", "");
                }

            }

            // 更新一些信息
            THRDAL clsTHRDALInsert = new THRDAL();
            // Exceptions are caught from here on; a failed insert or a Date that
            // Convert.ToDateTime cannot parse returns false.
            try
            {
                string getInput = "";
                getInput = getUser;
                strRecord = "";
                strup1 = strRecord;
                strup1 = strup1 + "'" + SqlText(strup2) + "','" + SqlText(strA0122_34) + "'";
                strup1 = strup1 + ",'" + SqlText(strA0112) + "','" + SqlText(strA0122_87) + "','" + SqlText(strA0122_65) + "'";
                strRecord = strup1 + "," + strsql + ",'" + SqlText(getInput) + "'";
                string strFields = "";
                strFields = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                strFields += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,MessageID,A0123,subject,OPDate,A0105 ";
                // These are 25 values in field order. The 20 built above come first (intention
                // values, strsql, operator), then MessageID, ResumeName for A0123, subject, the
                // parsed Date and marital status.
                string strCommand2 = "insert into ZPResumeInfo(" + strFields + ")values(" + strRecord + ",'" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','"
                            + SqlText(subject) + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + strA0125B + "'); select @@IDentity";  //执行完数据插入语句后马上将返回的最大ID号发回，这样可以继续操作该表
                object intIDS = clsTHRDALInsert.ExecuteScalar(strCommand2);
                if (intIDS != null)
                {
                    try
                    {
                        string strCommand3 = "";
                        // 求职意向 becomes an end marker here, so the work-history and language slices
                        // also stop at it.
                        int intA2 = clsGetBaseInfo.GetMatchIndex(strFlag2, getTxt);
                        TxtFlags.Add(new FlagItem(intA2, strFlag2));
                        int intAA1 = -1;
                        int intAA6 = -1;
                        int intAA7 = -1;
                        int intAA8 = -1;
                        int intAA9 = -1;
                        int intAA10 = -1;
                        int intAA11 = -1;

                        string resumeContentForFind = "";
                        resumeContentForFind = getTxt;
                        intAA1 = clsGetBaseInfo.GetMatchIndex(strFlag5, resumeContentForFind);
                        TxtFlags.Add(new FlagItem(intAA1, strFlag5));
                        intAA6 = clsGetBaseInfo.GetMatchIndex(strFlag6, resumeContentForFind);
                        TxtFlags.Add(new FlagItem(intAA6, strFlag6));
                        intAA7 = clsGetBaseInfo.GetMatchIndex(strFlag7, resumeContentForFind);
                        if (intAA7 < 0)
                        {
                            strFlag7 = "教育背景";
                            intAA7 = clsGetBaseInfo.GetMatchIndex(strFlag7, resumeContentForFind);
                            TxtFlags.Add(new FlagItem(intAA7, strFlag7));
                        }
                        else
                        {
                            TxtFlags.Add(new FlagItem(intAA7, strFlag7));
                        }
                        intAA8 = clsGetBaseInfo.GetMatchIndex(strFlag8, resumeContentForFind);
                        TxtFlags.Add(new FlagItem(intAA8, strFlag8));

                        // Without an education header, 语言能力 is searched over the whole text; this
                        // overload has no start based on 工作经验.
                        if (intAA7 > 0)
                        {
                            intAA10 = resumeContentForFind.IndexOf(strFlag9, intAA7);
                            TxtFlags.Add(new FlagItem(intAA10, strFlag9));

                        }
                        else
                        {
                            intAA10 = clsGetBaseInfo.GetMatchIndex(strFlag9, resumeContentForFind);
                            TxtFlags.Add(new FlagItem(intAA10, strFlag9));
                        }

                        intAA9 = clsGetBaseInfo.GetMatchIndex(strFlag10, resumeContentForFind);
                        TxtFlags.Add(new FlagItem(intAA9, strFlag10));
                        intAA11 = clsGetBaseInfo.GetMatchIndex(strFlag11, resumeContentForFind);
                        TxtFlags.Add(new FlagItem(intAA11, strFlag11));
                        string strsqlup1 = "";
                        string strsqlup2 = "";
                        if (intIDS != null)
                        {
                            //工作经历
                            if (intFlag1 > 0)
                            {
                                // The header slice matches the other overload and skips the four
                                // characters of strFlag3.
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem Item in TxtFlags)
                                {
                                    if (Item.Index > intFlag1 && Item.Index < nextLabelIndex
                                        && Item.Value != strA0107
                                        && Item.Value != strA0111_5)
                                    {
                                        nextLabelIndex = Item.Index;
                                    }

                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - intFlag1 - strFlag3.Length < resumeContentForFind.Length)
                                {
                                    strsqlup1 = resumeContentForFind.Substring(intFlag1 + strFlag3.Length,
                                                         nextLabelIndex - intFlag1 - strFlag3.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    strsqlup1 = resumeContentForFind.Substring(intFlag1 + strFlag3.Length,
                                                         resumeContentForFind.Length - intFlag1 - strFlag3.Length).Replace("'", "''");
                                    if (strsqlup1.Length > 800)
                                    {
                                        strsqlup1 = strsqlup1.Substring(0, 800);
                                    }
                                }
                            }
                            else
                            {
                                // Alternative headers are searched over the whole text, taking the
                                // last occurrence of the first one found past 0. This happens only
                                // when a date range exists and 工作经验 was not found either. Each
                                // header is four characters, matching the strA0105.Length used in
                                // the slice below.
                                if (intFlag11 > 0 && intFlag2 < 0)
                                {
                                    string[] strFlag20 = { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                                    for (int intKK = 0; intKK < 6; intKK++)
                                    {
                                        int intK1 = getTxt.LastIndexOf(strFlag20[intKK]);
                                        if (intK1 > 0)
                                        {
                                            intFlag2 = intK1;
                                            break;
                                        }
                                    }
                                }
                                if (intFlag2 > 0)
                                {
                                    int nextLabelIndex = 1000000;
                                    foreach (FlagItem Item in TxtFlags)
                                    {
                                        if (Item.Index > intFlag2 && Item.Index < nextLabelIndex
                                            && Item.Value != strA0107
                                            && Item.Value != strA0111_5)
                                        {
                                            nextLabelIndex = Item.Index;
                                        }

                                    }
                                    if (nextLabelIndex != 1000000 && nextLabelIndex - intFlag2 - strA0105.Length < resumeContentForFind.Length)
                                    {
                                        strsqlup1 = resumeContentForFind.Substring(intFlag2 + strA0105.Length,
                                                             nextLabelIndex - intFlag2 - strA0105.Length).Replace("'", "''");
                                    }
                                    else if (nextLabelIndex == 1000000)
                                    {
                                        strsqlup1 = resumeContentForFind.Substring(intFlag2 + strA0105.Length,
                                                             resumeContentForFind.Length - intFlag2 - strA0105.Length).Replace("'", "''");
                                        if (strsqlup1.Length > 800)
                                        {
                                            strsqlup1 = strsqlup1.Substring(0, 800);
                                        }
                                    }
                                }
                            }
                            //语言能力
                            if (intAA10 > 0)
                            {
                                // Language text is cut as in the other overload, capped at 100
                                // characters when no later label exists.
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem Item in TxtFlags)
                                {
                                    if (Item.Index > intAA10 && Item.Index < nextLabelIndex
                                        && Item.Value != strA0107)
                                    {
                                        nextLabelIndex = Item.Index;
                                    }

                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - intAA10 - strFlag9.Length < resumeContentForFind.Length)
                                {
                                    strsqlup2 = resumeContentForFind.Substring(intAA10 + strFlag9.Length,
                                                         nextLabelIndex - intAA10 - strFlag9.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    strsqlup2 = resumeContentForFind.Substring(intAA10 + strFlag9.Length,
                                                         resumeContentForFind.Length - intAA10 - strFlag9.Length).Replace("'", "''");
                                    if (strsqlup2.Length > 100)
                                    {
                                        strsqlup2 = strsqlup2.Substring(0, 100);
                                    }
                                }
                            }
                            // The starting work year comes from the work-history text, when there
                            // is any.
                            if (strsqlup1.Trim() != "")
                            {
                                strup2 = clsGetBaseInfo.GetBeginWorkYear(strsqlup1);
                            }
                            // This builds the same update as in the other overload: education and
                            // language are concatenated in, and work history is bound as @strF2.
                            strCommand3 = "update ZPResumeInfo set A0125='"
                                            + intIDS + "',A0201='"
                                            + SqlText(strup2) + "',A0110='"
                                            + strA0110_F
                                            + "',F1=@strF2,F2='"
                                            + strsqlup2 + "' where ID=" + intIDS;
                            SqlCommand sq = new SqlCommand(strCommand3);
                            sq.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = strsqlup1.Replace("'", "’");
                            clsTHRDAL.ExecuteNonQuery(sq);
                            //这里处理是否存在简历内容正文。如果存在，则进行更新

                            strCommand3 = "delete from ZPResumeInfo_3 where ResumeID=" + intIDS;
                            // The full text is concatenated into the insert with single quotes
                            // doubled, instead of being bound as a parameter, and the command runs
                            // through clsTHRDALInsert.
                            strCommand3 = strCommand3 + "  insert into ZPResumeInfo_3 (ResumeID,Content) values (" + intIDS + ",'" + getTxt.Replace("'", "''") + "')";

                            clsTHRDALInsert.ExecuteNonQuery(strCommand3);
                        }


                    }
                    catch (Exception ee)
                    {
                        // Errors from the update and content write are discarded. The row already
                        // exists, so the method still returns true.
                        string strErr = ee.Message;

                    }
                    return true;//设OK
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exp1)
            {
                string strErr = exp1.Message;
                return false;
            }
        }

        /// <summary>
        /// 取纯年限
        /// </summary>
        /// <param name="getTxt"></param>
        /// <returns></returns>
        private string GetnianxianJob(string getTxt)
        {
            // Returns the first years-of-work phrase found, trying three patterns in turn. First,
            // one or two digits or Chinese numerals followed by 年工作经验 returns the whole match, for
            // example 3年工作经验. Next, 工作年限, an optional colon, the count and an optional 年 returns
            // only the count, so 工作年限：5年 gives 5年. Otherwise the result is the graduation phrase
            // or an empty string.
            string strValue = "";
            ClearHtml clsClearHtml = new ClearHtml();
            Regex r = new Regex(@"[一二三四五六七八九十0-9]{1,2}年工作经验");

            strValue = r.Match(getTxt).Groups[0].Value;
            if (strValue.Trim() != "")
            {
                return strValue;
            }
            Regex r2 = new Regex(@"工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");
            strValue = r2.Match(getTxt).Groups[0].Value;
            if (strValue.Trim() != "")
            {
                return strValue.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }
            // A phrase such as 2012年7月毕业 is returned whole, so callers store it as the
            // years-of-work value.
            Regex r4 = new Regex(@"[0-9]{4}年[0-9]{1,2}月毕业");
            strValue = r4.Match(getTxt).Groups[0].Value;
            return strValue;
        }
        private string Getphone51job(string getTxt)
        {
            ClearHtml clsClearHtml = new ClearHtml();
            // Returns the first run of 11 or 12 digits anywhere in the text, or an empty string.
            // In a longer run of digits, the first 12 are taken.
            Regex r = new Regex(@"[0-9]{11,12}");

            return r.Match(getTxt).Groups[0].Value;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Null becomes an empty string and each single quote is doubled, so a'b becomes a''b
            // inside a quoted SQL literal.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
