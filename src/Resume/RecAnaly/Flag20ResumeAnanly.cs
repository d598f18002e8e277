/*
 * Turns the plain text of one résumé into a row of the ZPResumeInfo table, using fixed Chinese
 * field labels such as 姓名 (name) and 性别 (sex) to find each value. Each public entry point records
 * where every known label occurs as a FlagItem (position, label) in one list. A field's value is
 * the text between the end of its own label and the nearest later label in that list. Regex and
 * phrase fallbacks fill fields that have no label, and a duplicate check can end the run before
 * anything is written. On a new résumé the code inserts a row, reads back its identity, then runs
 * a follow-up UPDATE for the work and language sections and stores the full text in
 * ZPResumeInfo_3. The private helpers supply phone, work-years and job-title regexes and quote
 * escaping shared by all three entry points.
 */
using System;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// Holds three parsing entry points and their helpers; the only state kept between calls is the
    /// pair of duplicate-result fields below.
    /// </summary>
    public class Flag20ResumeAnanly
    {
        /// <summary>
        /// Set to true when the duplicate check in an entry point finds an existing résumé; no
        /// shown code sets it back to false, so a reused instance keeps true after an earlier
        /// duplicate hit.
        /// </summary>
        public bool SameResume = false;
        /// <summary>
        /// ID returned by the duplicate check (always greater than zero when set here); it is
        /// meaningful only while SameResume is true and, like that flag, is never reset in this
        /// class.
        /// </summary>
        public int SameResumeID = 0;

        /// <summary>
        /// Parses getTxt and saves it, returning true both when a new row was inserted and when a
        /// duplicate was found (then SameResume/SameResumeID say which). getSubject supplies
        /// fallback name text and the subject column, getDate the OPDATE/RKDate value (empty means
        /// now), getUser both operator columns; strSource is accepted but not read here.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string getSubject, string getDate, string strSource)
        {
            // Any exception raised while locating labels or cutting substrings, for example a
            // negative Substring length, lands in the outer catch and the method returns false
            // with nothing written.
            try
            {
                bool mResult = false;
                // A fresh GetBaseInfo is created per call, so no label positions or matches carry
                // over between résumés; every position below is an index into getTxt as passed in.
                GetBaseInfo baseInfo = new GetBaseInfo();
                string str = "";
                string str1 = "";
                // These section headings are only added to the label list after the insert
                // succeeds, where they serve as stop points for the work-experience and language
                // sections.
                string strBaseInfo = "基本信息";
                string strPerSelfAppr = "自我评价";
                string strProj = "项目经验";
                string strEduDesc = "教育经历";
                string strCertif = "证书";
                string strLangInfo = "语言能力";
                string strITProf = "IT技能";
                string strTrainInfo = "培训经历";
                // 基本信息 is tried first and 个人信息 only when it is not found; a negative result means
                // neither occurs.
                int posBas = baseInfo.GetMatchIndex(strBaseInfo, getTxt);
                if (posBas < 0)
                {
                    posBas = baseInfo.GetMatchIndex("个人信息", getTxt);
                }
                // Every FlagItem pairs a label with its index in getTxt, including -1 for labels
                // that are absent; a -1 entry can never be chosen as a stop point, because stop
                // points must lie after a field's own index, which is at least zero.
                System.Collections.ArrayList alKey = new System.Collections.ArrayList();

                // Label texts used both to find fields and as boundaries; several contain one
                // another (电话 inside 移动电话 and 联系电话, 专业 inside 学历以及专业), which is why some field
                // searches below skip specific labels as stop points.
                string strA0101 = "姓名";
                string strA0104 = "性别";
                string strA0117 = "居住地";
                string strA0194 = "工作年限";
                string strHK = "户口";
                string strA0184 = "目前年薪";
                string strSQA0180 = "地址";
                string strA0193 = "邮编";
                string strA0136 = "家庭电话";
                string strPhone = "移动电话";
                string strHomePage = "个人主页";
                string strA0127 = "公司电话";
                string strCall = "传呼机";
                string strA0178 = "证件类型";
                string strA0179 = "证件号";
                string strA0156 = "毕业学校";
                string strA0165 = "学历";
                string strDWPhone = "联系电话";
                string strA0107 = "年龄";
                string strGZ = "工作类型";
                string strFdegree = "教育程度";
                string strA0191 = "期望职位";
                string strYQH = "期望薪资";
                string strA0192 = "期望工作地点";
                string strA0195 = "期望行业";
                string strSpecJob = "职业专长";
                string strEmail = "电子邮箱";
                string strA0197 = "电话";
                string strHopeJob = "求职意向";
                string strA0128 = "到岗所需时间";
                string strA0151 = "出生日期";
                string strA0202 = "现住址";
                string strA0155 = "专业";
                string strA0108 = "出生年月";
                string strChusheng = "出身年月";
                string strGzjy = "工作经验";
                string strA0163 = "学历以及专业";
                string strA0199 = "E-mail";
                string strA0120 = "原籍";
                string strA0105 = "政治面貌";
                string strA0106 = "民族";
                string strA0166 = "毕业院校";
                string strPerSelfApp = "自我评价";
                string strEdudesc = "教育背景";
                string strConEdu = "教育经历";
                string strProje = "项目经验";
                string strLang3 = "语言能力";
                string strA0118 = "现居住地";
                string strMobilePhone = "手机";
                string strEmail2 = "Email";
                string strITProf1 = "IT技能";
                string strEmail3 = "电子邮件";
                string strTCJN = "特长技能";
                string strJG = "籍贯";
                string strXWhangye = "希望行业";
                string strXWdedidian = "目标地点";
                string strXWtime = "期望工资";
                string strXWzhineng = "目标职能";
                string strA0184a = "期望薪金";
                string strYingYu = "英语水平";
                string strTsJN = "技术特长";
                string strExperience = "工作经历";
                string strA0183 = "国籍";
                string strHukouDi = "户口所在地";
                string StrmarriageStaus = "婚姻状况";
                string strTrain = "教育培训";
                string strIsMarriage = "婚否";
                string strA0125 = "身高";
                string strHukou = "户籍";
                string strXWZhineng = "希望职能";
                string strLinkWay = "联系方式";
                string strA0115 = "所在地区";
                string strA0126 = "健康状况";
                // Labels ending in a full-width colon only match when the colon follows directly,
                // so 生日： and 生日 are not the same label.
                string strBirthDay = "生日：";
                string strCompanyRK = "公司：";
                string strJobName = "职位：";
                string strSchoorlRK = "学校：";
                string strSchoolTypeRK = "学校行业：";
                string strBearTimeRK = "期望月薪：";
                string strA0201a = "期望薪水";
                string strCompanyRK2 = "]公司：";
                string strNowSalary = "目前薪资";
                string strShiLi = "视力";
                string strProjExp = "项目经历";
                string strQWDD = "期望地点";
                string strQWNX = "期望年薪";
                string strZYFZ = "职业发展意向";
                string strSfz = "身份证";
                string strNowMonthSalary = "目前月薪：";
                string strWeight = "体重：";
                string strTalentName = "人才姓名：";
                string strCareerSummary = "目前职业概况：";
                string strPlace = "地点：";
                string strFuncJob = "职能/职位：";
                string strIndustry = "行业：";
                // The pattern describes a date range: a four-digit year starting with 1 or 2,
                // optional separator and month, one to three range characters such as -, ～ or 至,
                // then a second year of the same shape. Its index is used only to find the heading
                // that precedes the first dated entry.
                int posDateRange = baseInfo.GetMatchIndex("[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}", getTxt);
                // From here each label's first index is looked up and appended at once, so alKey
                // ends up holding every candidate boundary before any field is cut out.
                int posName = baseInfo.GetMatchIndex(strA0101, getTxt);
                alKey.Add(new FlagItem(posName, strA0101));
                int posSex = baseInfo.GetMatchIndex(strA0104, getTxt);
                alKey.Add(new FlagItem(posSex, strA0104));
                int posLive = baseInfo.GetMatchIndex(strA0117, getTxt);
                alKey.Add(new FlagItem(posLive, strA0117));
                int posWorkYear = baseInfo.GetMatchIndex(strA0194, getTxt);
                alKey.Add(new FlagItem(posWorkYear, strA0194));
                int posHK = baseInfo.GetMatchIndex(strHK, getTxt);
                alKey.Add(new FlagItem(posHK, strHK));
                int posYearSalary = baseInfo.GetMatchIndex(strA0184, getTxt);
                alKey.Add(new FlagItem(posYearSalary, strA0184));
                int posAddress = baseInfo.GetMatchIndex(strSQA0180, getTxt);
                alKey.Add(new FlagItem(posAddress, strSQA0180));
                int posPostCode = baseInfo.GetMatchIndex(strA0193, getTxt);
                alKey.Add(new FlagItem(posPostCode, strA0193));
                int posPhone = baseInfo.GetMatchIndex(strPhone, getTxt);
                alKey.Add(new FlagItem(posPhone, strPhone));
                int posHomePhone = baseInfo.GetMatchIndex(strA0136, getTxt);
                alKey.Add(new FlagItem(posHomePhone, strA0136));
                int posHomePage = baseInfo.GetMatchIndex(strHomePage, getTxt);
                alKey.Add(new FlagItem(posHomePage, strHomePage));
                int posCompanyPhone = baseInfo.GetMatchIndex(strA0127, getTxt);
                alKey.Add(new FlagItem(posCompanyPhone, strA0127));
                int posCall = baseInfo.GetMatchIndex(strCall, getTxt);
                alKey.Add(new FlagItem(posCall, strCall));

                int posCardType = baseInfo.GetMatchIndex(strA0178, getTxt);
                alKey.Add(new FlagItem(posCardType, strA0178));
                int posCardNo = baseInfo.GetMatchIndex(strA0179, getTxt);
                alKey.Add(new FlagItem(posCardNo, strA0179));
                int posSchoolName = baseInfo.GetMatchIndex(strA0156, getTxt);
                alKey.Add(new FlagItem(posSchoolName, strA0156));
                int posXL = baseInfo.GetMatchIndex(strA0165, getTxt);
                alKey.Add(new FlagItem(posXL, strA0165));
                int posDWPhone = baseInfo.GetMatchIndex(strDWPhone, getTxt);
                alKey.Add(new FlagItem(posDWPhone, strDWPhone));
                int posAge = baseInfo.GetMatchIndex(strA0107, getTxt);
                alKey.Add(new FlagItem(posAge, strA0107));
                int posGZ = baseInfo.GetMatchIndex(strGZ, getTxt);
                alKey.Add(new FlagItem(posGZ, strGZ));
                int posXLf = baseInfo.GetMatchIndex(strFdegree, getTxt);
                alKey.Add(new FlagItem(posXLf, strFdegree));
                int posQWZW = baseInfo.GetMatchIndex(strA0191, getTxt);
                alKey.Add(new FlagItem(posQWZW, strA0191));
                int posYQH = baseInfo.GetMatchIndex(strYQH, getTxt);
                alKey.Add(new FlagItem(posYQH, strYQH));
                int posQWGZDD = baseInfo.GetMatchIndex(strA0192, getTxt);
                alKey.Add(new FlagItem(posQWGZDD, strA0192));
                int posQWHY = baseInfo.GetMatchIndex(strA0195, getTxt);
                alKey.Add(new FlagItem(posQWHY, strA0195));
                int posZYZC = baseInfo.GetMatchIndex(strSpecJob, getTxt);
                alKey.Add(new FlagItem(posZYZC, strSpecJob));
                int posEmail = baseInfo.GetMatchIndex(strEmail, getTxt);
                alKey.Add(new FlagItem(posEmail, strEmail));
                int posA0197 = baseInfo.GetMatchIndex(strA0197, getTxt);
                alKey.Add(new FlagItem(posA0197, strA0197));
                int posQZYX = baseInfo.GetMatchIndex(strHopeJob, getTxt);
                alKey.Add(new FlagItem(posQZYX, strHopeJob));
                int posMatchTime = baseInfo.GetMatchIndex(strA0128, getTxt);
                alKey.Add(new FlagItem(posMatchTime, strA0128));
                int posBirthDay = baseInfo.GetMatchIndex(strA0151, getTxt);
                alKey.Add(new FlagItem(posBirthDay, strA0151));
                int posXZZ = baseInfo.GetMatchIndex(strA0202, getTxt);
                alKey.Add(new FlagItem(posXZZ, strA0202));
                int posMajor = baseInfo.GetMatchIndex(strA0155, getTxt);
                alKey.Add(new FlagItem(posMajor, strA0155));
                int posBirthYear = baseInfo.GetMatchIndex(strA0108, getTxt);
                alKey.Add(new FlagItem(posBirthYear, strA0108));
                int posCsyn = baseInfo.GetMatchIndex(strChusheng, getTxt);
                alKey.Add(new FlagItem(posCsyn, strChusheng));
                int posEduMajor = baseInfo.GetMatchIndex(strA0163, getTxt);
                alKey.Add(new FlagItem(posEduMajor, strA0163));
                int posEmail2 = baseInfo.GetMatchIndex(strA0199, getTxt);
                alKey.Add(new FlagItem(posEmail2, strA0199));
                int posYuanjia = baseInfo.GetMatchIndex(strA0120, getTxt);
                alKey.Add(new FlagItem(posYuanjia, strA0120));
                int posZzmm = baseInfo.GetMatchIndex(strA0105, getTxt);
                alKey.Add(new FlagItem(posZzmm, strA0105));
                int posMinzu = baseInfo.GetMatchIndex(strA0106, getTxt);
                alKey.Add(new FlagItem(posMinzu, strA0106));
                int posBysh = baseInfo.GetMatchIndex(strA0166, getTxt);
                alKey.Add(new FlagItem(posBysh, strA0166));
                int posZWPJ = baseInfo.GetMatchIndex(strPerSelfApp, getTxt);
                alKey.Add(new FlagItem(posZWPJ, strPerSelfApp));
                int posJyeduDesc = baseInfo.GetMatchIndex(strEdudesc, getTxt);
                alKey.Add(new FlagItem(posJyeduDesc, strEdudesc));
                int posyxjl = baseInfo.GetMatchIndex(strConEdu, getTxt);
                alKey.Add(new FlagItem(posyxjl, strConEdu));
                int posProje = baseInfo.GetMatchIndex(strProje, getTxt);
                alKey.Add(new FlagItem(posProje, strProje));
                int posYY = baseInfo.GetMatchIndex(strLang3, getTxt);
                alKey.Add(new FlagItem(posYY, strLang3));
                int posXZD = baseInfo.GetMatchIndex(strA0118, getTxt);
                alKey.Add(new FlagItem(posXZD, strA0118));
                int posMobilePhone = baseInfo.GetMatchIndex(strMobilePhone, getTxt);
                alKey.Add(new FlagItem(posMobilePhone, strMobilePhone));
                // Email and IT技能 are found with ToLower().IndexOf, so EMAIL, Email and It技能 all
                // count, unlike the labels looked up through GetMatchIndex.
                int posEmail21 = getTxt.ToLower().IndexOf("email");
                alKey.Add(new FlagItem(posEmail21, strEmail2));
                int posEmail3 = getTxt.ToLower().IndexOf("it技能");
                alKey.Add(new FlagItem(posEmail3, strITProf1));
                int posEmail31 = baseInfo.GetMatchIndex(strEmail3, getTxt);
                alKey.Add(new FlagItem(posEmail31, strEmail3));
                int posTCJN = baseInfo.GetMatchIndex(strTCJN, getTxt);
                alKey.Add(new FlagItem(posTCJN, strTCJN));
                int posJG = baseInfo.GetMatchIndex(strJG, getTxt);
                alKey.Add(new FlagItem(posJG, strJG));
                int posXWhangye = baseInfo.GetMatchIndex(strXWhangye, getTxt);
                alKey.Add(new FlagItem(posXWhangye, strXWhangye));
                int posXWdedidian = baseInfo.GetMatchIndex(strXWdedidian, getTxt);
                alKey.Add(new FlagItem(posXWdedidian, strXWdedidian));
                int posXWtime = baseInfo.GetMatchIndex(strXWtime, getTxt);
                alKey.Add(new FlagItem(posXWtime, strXWtime));
                int posXWzhineng = baseInfo.GetMatchIndex(strXWzhineng, getTxt);
                alKey.Add(new FlagItem(posXWzhineng, strXWzhineng));
                int posXWxj = baseInfo.GetMatchIndex(strA0184a, getTxt);
                alKey.Add(new FlagItem(posXWxj, strA0184a));
                int posYingYu = baseInfo.GetMatchIndex(strYingYu, getTxt);
                alKey.Add(new FlagItem(posYingYu, strYingYu));
                int posTsJN = baseInfo.GetMatchIndex(strTsJN, getTxt);
                alKey.Add(new FlagItem(posTsJN, strTsJN));
                // Both work-section positions start at -1 and are decided after the date-range
                // search; they are not put in alKey yet because their value depends on which
                // heading wins.
                int posWorkjj = -1;
                int posexp = -1;

                int posShiLi = baseInfo.GetMatchIndex(strShiLi, getTxt);
                alKey.Add(new FlagItem(posShiLi, strShiLi));
                int posProjExp = baseInfo.GetMatchIndex(strProjExp, getTxt);
                alKey.Add(new FlagItem(posProjExp, strProjExp));
                int posQWDD = baseInfo.GetMatchIndex(strQWDD, getTxt);
                alKey.Add(new FlagItem(posQWDD, strQWDD));
                int posQWNX = baseInfo.GetMatchIndex(strQWNX, getTxt);
                alKey.Add(new FlagItem(posQWNX, strQWNX));
                int posZYFZ = baseInfo.GetMatchIndex(strZYFZ, getTxt);
                alKey.Add(new FlagItem(posZYFZ, strZYFZ));
                int posSfz = baseInfo.GetMatchIndex(strSfz, getTxt);
                alKey.Add(new FlagItem(posSfz, strSfz));
                int posNowMonthSalary = baseInfo.GetMatchIndex(strNowMonthSalary, getTxt);
                alKey.Add(new FlagItem(posNowMonthSalary, strNowMonthSalary));
                int posWeight = baseInfo.GetMatchIndex(strWeight, getTxt);
                alKey.Add(new FlagItem(posWeight, strWeight));
                int posCareerSummary = baseInfo.GetMatchIndex(strCareerSummary, getTxt);
                alKey.Add(new FlagItem(posCareerSummary, strCareerSummary));
                int posTalentName = baseInfo.GetMatchIndex(strTalentName, getTxt);
                alKey.Add(new FlagItem(posTalentName, strTalentName));
                int posPlace = baseInfo.GetMatchIndex(strPlace, getTxt);
                alKey.Add(new FlagItem(posPlace, strPlace));
                int posFuncJob = baseInfo.GetMatchIndex(strFuncJob, getTxt);
                alKey.Add(new FlagItem(posFuncJob, strFuncJob));
                // 行业： is only looked for after 职能/职位： so an earlier unrelated 行业： is not used; the
                // match in the remainder is shifted back to whole-text coordinates. Example:
                // 职能/职位： at 100 (6 characters long) and 行业： at 5 in the remainder gives 100 + 6 +
                // 5 = 111.
                if (posFuncJob >= 0)
                {
                    string strAfterFuncJob = getTxt.Substring(posFuncJob + strFuncJob.Length);
                    int posIndustry = baseInfo.GetMatchIndex(strIndustry, strAfterFuncJob);
                    if (posIndustry >= 0)
                    {
                        posIndustry += posFuncJob + strFuncJob.Length;
                    }
                    // The shifted 行业： index is added even when it stays -1, in which case it never
                    // acts as a stop point.
                    alKey.Add(new FlagItem(posIndustry, strIndustry));
                }
                // When a date range exists past position zero, the work heading is the last 工作经历
                // that appears before that range, so a heading mentioned earlier in a summary is
                // passed over in favour of the one closest to the first dated entry.
                if (posDateRange > 0)
                {
                    posWorkjj = getTxt.Substring(0, posDateRange).LastIndexOf(strExperience);
                    if (posWorkjj == -1)
                    {
                        // 工作经验 is the second choice, again searched only in the text before the
                        // first date range.
                        posWorkjj = getTxt.Substring(0, posDateRange).LastIndexOf("工作经验");
                        if (posWorkjj == -1)
                        {
                            // All six alternative headings are four characters long, the same as
                            // 工作经历, so the later cut that skips strExperience.Length characters
                            // still starts right after whichever heading was found.
                            string[] sexp = { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                            for (int ij = 0; ij < 6; ij++)
                            {
                                int expij = getTxt.Substring(0, posDateRange).LastIndexOf(sexp[ij]);
                                // An alternative heading at index zero is ignored because of the >
                                // 0 test; the first heading in array order that occurs wins, not
                                // the one closest to the date.
                                if (expij > 0)
                                {
                                    posWorkjj = expij;
                                    break;
                                }
                            }
                        }
                    }
                    // posexp takes the same position, which stops the 工作经验 fallback below from
                    // running when a dated work heading was found.
                    posexp = posWorkjj;
                }
                // Without a dated heading, the last 工作经历 anywhere in the text is used; LastIndexOf
                // still returns -1 when the word is absent.
                if (posWorkjj == -1)
                {
                    posWorkjj = getTxt.LastIndexOf(strExperience);
                }
                // The chosen work heading becomes a boundary for every other field, so a field
                // placed before it stops at the heading instead of running into the work history.
                alKey.Add(new FlagItem(posWorkjj, strExperience));

                if (posexp == -1)
                {
                    // When a 求职意向 label exists past position zero, 工作经验 is searched from that
                    // label onward; otherwise its last occurrence in the whole text is used.
                    if (posQZYX > 0)
                    {
                        posexp = getTxt.IndexOf(strGzjy, posQZYX);
                        alKey.Add(new FlagItem(posexp, strGzjy));
                    }
                    else
                    {
                        posexp = getTxt.LastIndexOf(strGzjy);
                        alKey.Add(new FlagItem(posexp, strGzjy));
                    }
                }

                int posA0183 = baseInfo.GetMatchIndex(strA0183, getTxt);
                alKey.Add(new FlagItem(posA0183, strA0183));
                int posHukouDi = baseInfo.GetMatchIndex(strHukouDi, getTxt);
                alKey.Add(new FlagItem(posHukouDi, strHukouDi));
                int posmarriageStaus = baseInfo.GetMatchIndex(StrmarriageStaus, getTxt);
                alKey.Add(new FlagItem(posmarriageStaus, StrmarriageStaus));
                int posPXJY = baseInfo.GetMatchIndex(strTrain, getTxt);
                alKey.Add(new FlagItem(posPXJY, strTrain));
                int posIsMarriage = baseInfo.GetMatchIndex(strIsMarriage, getTxt);
                alKey.Add(new FlagItem(posIsMarriage, strIsMarriage));
                int posA0125 = baseInfo.GetMatchIndex(strA0125, getTxt);
                alKey.Add(new FlagItem(posA0125, strA0125));
                int posHukou = baseInfo.GetMatchIndex(strHukou, getTxt);
                alKey.Add(new FlagItem(posHukou, strHukou));
                int posXWZhineng = baseInfo.GetMatchIndex(strXWZhineng, getTxt);
                alKey.Add(new FlagItem(posXWZhineng, strXWZhineng));
                int posLinkWay = baseInfo.GetMatchIndex(strLinkWay, getTxt);
                alKey.Add(new FlagItem(posLinkWay, strLinkWay));
                int posQuyu = baseInfo.GetMatchIndex(strA0115, getTxt);
                alKey.Add(new FlagItem(posQuyu, strA0115));
                int posHealth = baseInfo.GetMatchIndex(strA0126, getTxt);
                alKey.Add(new FlagItem(posHealth, strA0126));
                int posBirthDay2 = baseInfo.GetMatchIndex(strBirthDay, getTxt);
                alKey.Add(new FlagItem(posBirthDay2, strBirthDay));
                int posCompanyRK = baseInfo.GetMatchIndex(strCompanyRK, getTxt);
                alKey.Add(new FlagItem(posCompanyRK, strCompanyRK));
                int posJobName = baseInfo.GetMatchIndex(strJobName, getTxt);
                alKey.Add(new FlagItem(posJobName, strJobName));
                int posSchoorlRK = baseInfo.GetMatchIndex(strSchoorlRK, getTxt);
                alKey.Add(new FlagItem(posSchoorlRK, strSchoorlRK));
                int posSchoolTypeRK = baseInfo.GetMatchIndex(strSchoolTypeRK, getTxt);
                alKey.Add(new FlagItem(posSchoolTypeRK, strSchoolTypeRK));
                int posBearTimeRK = baseInfo.GetMatchIndex(strBearTimeRK, getTxt);
                alKey.Add(new FlagItem(posBearTimeRK, strBearTimeRK));
                int posForecastRK = baseInfo.GetMatchIndex(strA0201a, getTxt);
                alKey.Add(new FlagItem(posForecastRK, strA0201a));
                int posCompanyRK2 = baseInfo.GetMatchIndex(strCompanyRK2, getTxt);
                alKey.Add(new FlagItem(posCompanyRK2, strCompanyRK2));
                int posNowSalary = baseInfo.GetMatchIndex(strNowSalary, getTxt);
                alKey.Add(new FlagItem(posNowSalary, strNowSalary));
                // Sex comes from the bare characters 男 and 女 anywhere in the text, not from the
                // text after the 性别 label.
                string strMan = "男";
                string strWoman = "女";
                int manIndex = baseInfo.GetMatchIndex(strMan, getTxt);
                int womanIndex = baseInfo.GetMatchIndex(strWoman, getTxt);
                string strSex = "";
                // Only one of the two characters present, and not at position zero, decides
                // directly; posSex is then moved to that index minus the label length of 2.
                if (manIndex > 0 && womanIndex == -1)
                {
                    strSex = strMan;
                    posSex = manIndex - strA0104.Length;
                }
                else if (womanIndex > 0 && manIndex == -1)
                {
                    strSex = strWoman;
                    posSex = womanIndex - strA0104.Length;
                }
                else if (manIndex != -1 && womanIndex != -1 && manIndex < womanIndex)
                {
                    strSex = "男";
                }
                else if (manIndex != -1 && womanIndex != -1 && womanIndex < manIndex)
                {
                    strSex = "女";
                }
                else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    strSex = "男";
                }
                else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    strSex = "女";
                }
                string a0101 = "";
                // A name label at any position, including zero, takes this branch; the value runs
                // from the end of 姓名 to the nearest later label.
                if (posName >= 0)
                {
                    // 1000000 is a sentinel meaning no later label was found; str3 records which
                    // label ended the name so the 性别 case can be handled below.
                    int nextLabelIndex = 1000000;
                    string str3 = "";
                    foreach (FlagItem key_searchName in alKey)
                    {
                        if (key_searchName.Index > posName && key_searchName.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchName.Index;
                            str3 = key_searchName.Value;
                        }
                    }
                    // With the sentinel left unchanged, the length works out near 1000000, which
                    // is longer than any realistic text, so the name stays empty instead of
                    // running to the end. Example: 姓名 at 10 and next label at 20 cut characters 12
                    // to 19 (length 8).
                    if (getTxt.Length > nextLabelIndex - posName - strA0101.Length)
                    {
                        // Both full-width and ASCII colons are removed, so 姓名：ABC and 姓名:ABC give
                        // the same value.
                        a0101 = getTxt.Substring(posName + strA0101.Length, nextLabelIndex - posName - strA0101.Length).Replace("：", "").Replace(":", "");
                    }
                    // Any value longer than three characters is cut to three unless the next label
                    // was 性别.
                    if (a0101.Length > 3 && str3 != "性别")
                    {
                        a0101 = a0101.Substring(0, 3);
                    }
                    else if (str3 == "性别" && a0101.Length > 30)
                    {
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        a0101 = regex.Match(getTxt).Groups[0].Value;
                        if (a0101.Trim() != "")
                        {
                            a0101 = a0101.Substring(0, a0101.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                else
                {
                    // No name label: the first run of three CJK characters in the body is kept
                    // only if the subject also contains it, which filters out headings that happen
                    // to start the text.
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{3}");
                    a0101 = regex.Match(getTxt).Groups[0].Value;
                    if (a0101.Trim() != "")
                    {
                        if (getSubject.IndexOf(a0101) < 0)
                        {
                            a0101 = "";
                        }
                    }
                    if (a0101 == "")
                    {
                        // Next try matches two or three CJK characters followed by a bracketed sex
                        // and age such as (男/25岁), keeping only the text before the opening
                        // bracket in full-width or ASCII form.
                        System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}[男女]{1}[/,]{0,1}[0-9]{2}岁[\)）]{1}");
                        a0101 = regex1.Match(getTxt).Groups[0].Value;
                        if (a0101.Trim() != "")
                        {
                            // The > 0 tests mean a match that begins with the bracket leaves the
                            // whole match as the name.
                            if (a0101.IndexOf("（") > 0)
                            {
                                a0101 = a0101.Substring(0, a0101.IndexOf("（"));
                            }
                            else if (a0101.IndexOf("(") > 0)
                            {
                                a0101 = a0101.Substring(0, a0101.IndexOf("("));
                            }
                        }
                    }
                    if (a0101 == "")
                    {
                        // Last try in this branch matches two or three CJK characters directly
                        // followed by 男 or 女 and a two-digit age ending in 岁, and keeps the
                        // characters before the sex.
                        System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}[男女]{1}[0-9]{2}岁");
                        a0101 = regex2.Match(getTxt).Groups[0].Value;
                        if (a0101.Trim() != "")
                        {
                            if (a0101.IndexOf("男") > 0)
                            {
                                a0101 = a0101.Substring(0, a0101.IndexOf("男"));
                            }
                            else if (a0101.IndexOf("女") > 0)
                            {
                                a0101 = a0101.Substring(0, a0101.IndexOf("女"));
                            }
                        }
                    }
                }
                // Still empty: three site-style patterns are tried in order, each a run of
                // characters followed by a fixed marker and a | separated sex field.
                if (string.IsNullOrEmpty(a0101))
                {
                    // This pattern is six or seven CJK characters, 工作经验, then |男| or |女|; the name
                    // is taken from the start of that run.
                    System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{6,7}工作经验\|[男,女]+\|");
                    string strM = rex.Match(getTxt).Groups[0].Value;
                    if (strM.Trim() != "" && strM.Length > 5)
                    {
                        // Candidates are tried against the subject in order: characters 0–2, 1–2,
                        // 0–1. When none of them is in the subject, the first three characters are
                        // used anyway.
                        a0101 = strM.Substring(0, 3);
                        if (getSubject.IndexOf(a0101) < 0)
                        {
                            a0101 = strM.Substring(1, 2);
                            if (getSubject.IndexOf(a0101) < 0)
                            {
                                a0101 = strM.Substring(0, 2);
                                if (getSubject.IndexOf(a0101) < 0)
                                {
                                    a0101 = strM.Substring(0, 3);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same candidate order, but the marker is 应届毕业生 after two or three CJK
                        // characters.
                        System.Text.RegularExpressions.Regex rex1 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}应届毕业生\|[男,女]+\|");
                        strM = rex1.Match(getTxt).Groups[0].Value;
                        if (strM.Trim() != "" && strM.Length > 5)
                        {
                            a0101 = strM.Substring(0, 3);
                            if (getSubject.IndexOf(a0101) < 0)
                            {
                                a0101 = strM.Substring(1, 2);
                                if (getSubject.IndexOf(a0101) < 0)
                                {
                                    a0101 = strM.Substring(0, 2);
                                    if (getSubject.IndexOf(a0101) < 0)
                                    {
                                        a0101 = strM.Substring(0, 3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Two or three CJK characters followed by 匹配度：; the test Length > 5
                            // holds for every match since the marker alone is four characters.
                            System.Text.RegularExpressions.Regex rex11 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}匹配度：");
                            strM = rex11.Match(getTxt).Groups[0].Value;
                            if (strM.Trim() != "" && strM.Length > 5)
                            {
                                a0101 = strM.Substring(0, 3);
                                if (getSubject.IndexOf(a0101) < 0)
                                {
                                    a0101 = strM.Substring(0, 2);
                                    if (getSubject.IndexOf(a0101) < 0)
                                    {
                                        a0101 = strM.Substring(0, 3);
                                    }
                                }
                            }
                        }
                    }
                    // Final fallback reads only the subject: a fixed set of single-character
                    // family names followed by two CJK characters, then by one.
                    if (string.IsNullOrEmpty(a0101))
                    {
                        System.Text.RegularExpressions.Regex regexx3 = new System.Text.RegularExpressions.Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{2}");
                        a0101 = regexx3.Match(getSubject).Groups[0].Value;
                        if (a0101.Trim() == "")
                        {
                            System.Text.RegularExpressions.Regex regexx2 = new System.Text.RegularExpressions.Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{1}");
                            a0101 = regexx2.Match(getSubject).Groups[0].Value;
                        }
                        // If even that fails and the subject is under 80 characters, the subject
                        // itself with .docx, .html and .doc removed becomes the name; .docx is
                        // removed before .doc so no stray x remains.
                        if (a0101.Trim() == "" && getSubject.Length < 80)
                        {
                            a0101 = getSubject.Replace(".docx", "").Replace(".html", "").Replace(".html", "").Replace(".doc", "");
                        }
                    }
                }
                string a0111 = "";
                string a0151 = "";
                // Birth text comes from the first label present, in order 出生日期, 出生年月, 出身年月, 生日： —
                // each only when found past position zero — and is cut to the next label with
                // colons removed.
                if (posBirthDay > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posBirthDay && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    // Same sentinel guard as for the name: without a later label nothing is
                    // extracted and a0151 stays empty.
                    if (getTxt.Length > nextLabelIndex - posBirthDay - strA0151.Length)
                    {
                        a0151 = getTxt.Substring(posBirthDay + strA0151.Length, nextLabelIndex - posBirthDay - strA0151.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posBirthYear > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posBirthYear && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posBirthYear - strA0108.Length)
                    {
                        a0151 = getTxt.Substring(posBirthYear + strA0108.Length, nextLabelIndex - posBirthYear - strA0108.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posCsyn > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posCsyn && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posCsyn - strChusheng.Length)
                    {
                        a0151 = getTxt.Substring(posCsyn + strChusheng.Length, nextLabelIndex - posCsyn - strChusheng.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posBirthDay2 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posBirthDay2 && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posBirthDay2 - strBirthDay.Length)
                    {
                        a0151 = getTxt.Substring(posBirthDay2 + strBirthDay.Length, nextLabelIndex - posBirthDay2 - strBirthDay.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posAge > 0)
                {
                    System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"年龄[：:]{0,1}[0-9]{2}");
                    a0151 = rex.Match(getTxt).Groups[0].Value;
                    if (a0151.Trim() != "")
                    {
                        a0151 = a0151.Substring(a0151.Length - 2, 2);
                    }
                }
                else
                {
                    // With no birth or age label, GetBaseInfo.getBirthForOther searches the whole
                    // text.
                    a0151 = baseInfo.getBirthForOther(getTxt);
                }
                // Values longer than 12 characters are cut to 12 so the column receives at most
                // that many characters.
                if (a0151.Length > 12)
                {
                    a0151 = a0151.Substring(0, 12);
                }
                string SQA0180 = "";
                // The mobile number is searched first from the name label onward, so numbers in
                // headers before the name are skipped; only a name label past position zero
                // narrows the search.
                if (posName > 0)
                {
                    SQA0180 = Getphone51job(getTxt.Substring(posName, getTxt.Length - posName));
                }
                if (SQA0180.Trim() == "")
                {
                    // If that fails, GetphoneZhaoPin1 looks for a number tied to 手机 or 电话, and
                    // only then is any qualifying number anywhere in the text taken.
                    SQA0180 = GetphoneZhaoPin1(getTxt);
                    if (SQA0180.Trim() == "")
                    {
                        SQA0180 = Getphone51job(getTxt);
                    }
                }
                string strMyEmail = "";
                // Email extraction follows the same narrowing: from the name label onward when it
                // lies past position zero, otherwise the whole text.
                if (posName > 0)
                {
                    strMyEmail = baseInfo.getEmail(getTxt.Substring(posName, getTxt.Length - posName));
                }
                else
                {
                    strMyEmail = baseInfo.getEmail(getTxt);
                }
                if (strMyEmail != "")
                {
                    // The address is lower-cased and a doubled m in .comm is reduced to .com
                    // before labels are stripped.
                    strMyEmail = strMyEmail.ToLower().Replace(".comm", ".com");
                    // Label text that the email extraction returned with the address is cut off:
                    // everything up to and including 电子邮件 (4 characters), else 邮箱 (2), else e-mail
                    // (6). Only the first of these that appears is removed.
                    if (strMyEmail.IndexOf("电子邮件") >= 0)
                    {
                        int pFindEmail = strMyEmail.IndexOf("电子邮件");
                        strMyEmail = strMyEmail.Substring(pFindEmail + 4, strMyEmail.Length - pFindEmail - 4);
                    }
                    else if (strMyEmail.IndexOf("邮箱") >= 0)
                    {
                        int pFindEmail = strMyEmail.IndexOf("邮箱");
                        strMyEmail = strMyEmail.Substring(pFindEmail + 2, strMyEmail.Length - pFindEmail - 2);
                    }
                    else if (strMyEmail.IndexOf("e-mail") >= 0)
                    {
                        int pFindEmail = strMyEmail.IndexOf("e-mail");
                        strMyEmail = strMyEmail.Substring(pFindEmail + 6, strMyEmail.Length - pFindEmail - 6);
                    }
                    // At most 100 characters of email are kept.
                    if (strMyEmail.Length > 100)
                    {
                        strMyEmail = strMyEmail.Substring(0, 100);
                    }
                }
                MyHRDAL.THRDAL hrdal1 = new MyHRDAL.THRDAL();
                // The duplicate check gets email, phone, name, sex, birth text and subject; a
                // result above zero is the ID of a matching résumé, and the method returns true
                // without inserting. This check must run after those six values are final and
                // before the insert.
                int m1 = AnalyMain.CheckSameResumeBy_A0122_A0118_A0101_A0102_A0103_Condition(strMyEmail, SQA0180, a0101, strSex, a0151, getSubject);
                if (m1 > 0)
                {
                    SameResume = true;
                    SameResumeID = m1;
                    return true;
                }
                string a0122 = "";
                // Marital status is a plain text search; 未婚 is checked first, so text containing
                // both words records 未婚, and a match at position zero is ignored.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    a0122 = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    a0122 = "已婚";
                }
                string a0112 = "";
                // Residence is cut after 居住地, skipping 地址 as a stop point because in 居住地址 the 地址
                // label starts inside the residence label and would give a negative length.
                if (posLive > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posLive && key_searchB.Index < nextLabelIndex && key_searchB.Value != "地址")
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posLive - strA0117.Length)
                    {
                        a0112 = getTxt.Substring(posLive + strA0117.Length, nextLabelIndex - posLive - strA0117.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posXZZ > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posXZZ && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posXZZ - strA0202.Length)
                    {
                        a0112 = getTxt.Substring(posXZZ + strA0202.Length, nextLabelIndex - posXZZ - strA0202.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // A residence longer than 50 characters usually means the cut ran into other text,
                // so only its first two characters are kept.
                if (a0112.Length > 50)
                {
                    a0112 = a0112.Substring(0, 2);
                }
                if (a0112.Trim() == "")
                {
                    // With no label-based residence, GetBaseInfo.GetA0112 searches the whole text.
                    a0112 = baseInfo.GetA0112(getTxt);
                }
                string A0177 = "";
                // Work experience is first read by GetnianxianJob's regexes; the label cut and the
                // phrase list below only run while it is still blank.
                A0177 = GetnianxianJob(getTxt);
                if (A0177.Trim() == "" && posWorkYear > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchWorkYears in alKey)
                    {
                        if (key_searchWorkYears.Index > posWorkYear && key_searchWorkYears.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchWorkYears.Index;
                        }
                    }
                    // Here the cut needs a real later label; with the sentinel still set nothing
                    // is taken. Values above 50 characters are cut to 49.
                    if (nextLabelIndex != 1000000)
                    {
                        A0177 = getTxt.Substring(posWorkYear + strA0194.Length, nextLabelIndex - posWorkYear - strA0194.Length).Replace("：", "").Replace(":", "");
                        if (A0177.Length > 50)
                        {
                            A0177 = A0177.Substring(0, 49);
                        }
                    }
                }
                if (A0177.Trim() == "")
                {
                    string strszds = "在读学生";
                    string strgrzd1 = "应届毕业生";
                    string strgrzd2 = "一年以上";
                    string strgrzd3 = "二年以上";
                    string strgrzd4 = "三年以上";
                    string strgrzd5 = "五年以上";
                    string strgrzd6 = "八年以上";
                    string strgrzd7 = "十年以上";
                    string strgrzd8 = "一年半";
                    string strgrzd9 = "一年";
                    string strgrzd10 = "二年半";
                    string strgrzd11 = "二年";
                    string strgrzd12 = "三年半";
                    string strgrzd13 = "三年";
                    string strgrzd14 = "四年半";
                    string strgrzd15 = "四年";
                    string strgrzd16 = "五年半";
                    string strgrzd17 = "五年";
                    string strgrzd18 = "半年";
                    string strgrzd19 = "1年以上";
                    string strgrzd20 = "2年以上";
                    string strgrzd21 = "3年以上";
                    // Phrases are tested in array order and the first one found past position zero
                    // wins, so longer phrases come before their prefixes. Example: text with 一年半
                    // is not matched by 一年以上 and is matched at 一年半 before the shorter 一年 is tried.
                    string[] menuitem = { strszds,
                                         strgrzd1,strgrzd2,strgrzd3,strgrzd4,strgrzd5,strgrzd6,strgrzd7,strgrzd8,strgrzd9,strgrzd10,
                                         strgrzd11,strgrzd12,strgrzd13,strgrzd14,strgrzd15,strgrzd16,strgrzd17,strgrzd18,strgrzd19,strgrzd20,strgrzd21
                    };
                    for (int ij = 0; ij < menuitem.Length; ij++)
                    {
                        if (baseInfo.GetMatchIndex(menuitem[ij].ToString(), getTxt) > 0)
                        {
                            A0177 = menuitem[ij].Trim().ToString();
                            break;
                        }
                    }
                }
                string a0109 = "";
                string strEdu = "";
                // Current annual salary is cut after 目前年薪 with the usual colon removal and limited
                // to 50 characters.
                if (posYearSalary > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchNH in alKey)
                    {
                        if (key_searchNH.Index > posYearSalary && key_searchNH.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchNH.Index;
                        }
                    }
                    if ((nextLabelIndex - posYearSalary - strA0184.Length) < getTxt.Length)
                    {
                        a0109 = getTxt.Substring(posYearSalary + strA0184.Length, nextLabelIndex - posYearSalary - strA0184.Length).Replace("：", "").Replace(":", "");
                        if (a0109.Length > 50)
                        {
                            a0109 = a0109.Substring(0, 50);
                        }
                    }
                }
                strEdu = "";
                // Education text comes from 教育背景, else 教育经历, else 教育培训, each only when found past
                // position zero.
                if (posJyeduDesc > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        // 专业 and 毕业院校 are skipped as stop points because they normally appear
                        // inside the education section and would cut it short.
                        if (key_searchB.Index > posJyeduDesc && key_searchB.Index < nextLabelIndex && key_searchB.Value != "专业" && key_searchB.Value != "毕业院校")
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (nextLabelIndex - posJyeduDesc - strEdudesc.Length < getTxt.Length)
                    {
                        strEdu = getTxt.Substring(posJyeduDesc + strEdudesc.Length, nextLabelIndex - posJyeduDesc - strEdudesc.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strEdu = getTxt.Substring(posJyeduDesc + strEdudesc.Length, getTxt.Length - posJyeduDesc - strEdudesc.Length).Replace("'", "''");
                        if (strEdu.Length > 400)
                        {
                            strEdu = strEdu.Substring(0, 400);
                        }
                    }
                }
                else if (posyxjl > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posyxjl && key_searchB.Index < nextLabelIndex && key_searchB.Value != "专业")
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (nextLabelIndex - posyxjl - strConEdu.Length < getTxt.Length)
                    {
                        strEdu = getTxt.Substring(posyxjl + strConEdu.Length, nextLabelIndex - posyxjl - strConEdu.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strEdu = getTxt.Substring(posyxjl + strConEdu.Length, getTxt.Length - posyxjl - strConEdu.Length).Replace("'", "''");
                        if (strEdu.Length > 400)
                        {
                            strEdu = strEdu.Substring(0, 400);
                        }
                    }
                }
                else if (posPXJY > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posPXJY && key_searchB.Index < nextLabelIndex && key_searchB.Value != "专业")
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (nextLabelIndex - posPXJY - strTrain.Length < getTxt.Length)
                    {
                        strEdu = getTxt.Substring(posPXJY + strTrain.Length, nextLabelIndex - posPXJY - strTrain.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strEdu = getTxt.Substring(posPXJY + strTrain.Length, getTxt.Length - posPXJY - strTrain.Length).Replace("'", "''");
                        if (strEdu.Length > 400)
                        {
                            strEdu = strEdu.Substring(0, 400);
                        }
                    }
                }
                // Quotes are doubled again here, on top of any doubling done in the branch above.
                strEdu = strEdu.Replace("'", "''");
                string SQA0165 = "";
                if (strEdu != "")
                {
                    // The education level is first derived by GetBaseInfo.getXueLiWgx2 from the
                    // education section, then from the whole text; 未填写 counts the same as empty.
                    SQA0165 = baseInfo.getXueLiWgx2(strEdu);
                }
                if (SQA0165 == "" || SQA0165 == "未填写")
                {
                    SQA0165 = baseInfo.getXueLiWgx2(getTxt);
                }
                // Only when both derivations fail are the 学历以及专业 and 学历 labels cut directly; 专业 is
                // not a stop point for the first because it sits inside that label.
                if (SQA0165 == "" || SQA0165 == "未填写")
                {
                    if (posEduMajor > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posEduMajor && key_searchfdgg.Index < nextLabelIndex && key_searchfdgg.Value != strA0155)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            SQA0165 = getTxt.Substring(posEduMajor + strA0163.Length, nextLabelIndex - posEduMajor - strA0163.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (posXL > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posXL && key_searchfdgg.Index < nextLabelIndex)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        if (nextLabelIndex - posXL - strA0165.Length < getTxt.Length)
                        {
                            SQA0165 = getTxt.Substring(posXL + strA0165.Length, nextLabelIndex - posXL - strA0165.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    // A label-based level longer than 20 characters is dropped, since it probably
                    // ran past the value.
                    if (SQA0165.Length > 20)
                    {
                        SQA0165 = "";
                    }
                }
                string WorkTime = "";
                // dateNow is fixed once here and used as one of the inserted values.
                string dateNow = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Only when no number was found by regex is the 移动电话 label cut; 电话 is skipped as a
                // stop point because it lies inside 移动电话 two characters in.
                if (posPhone > 0 && SQA0180.Trim() == "")
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posPhone && key_searchfdgg.Index < nextLabelIndex && key_searchfdgg.Value != "电话")
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if (nextLabelIndex - posPhone - strPhone.Length < getTxt.Length)
                    {
                        SQA0180 = getTxt.Substring(posPhone + strPhone.Length, nextLabelIndex - posPhone - strPhone.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        SQA0180 = getTxt.Substring(posPhone + strPhone.Length, getTxt.Length - posPhone - strPhone.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Still no phone: 联系电话, then 电话, then 手机 labels are tried in that order, and only
                // the first present is cut.
                if (SQA0180.Trim() == "")
                {
                    if (posDWPhone > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posDWPhone && key_searchfdgg.Index < nextLabelIndex && key_searchfdgg.Value != strA0197)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        // With no later label, or a length beyond the text, at most 8 characters
                        // after 联系电话 are taken; Math.Min keeps the length within the text.
                        if (nextLabelIndex == 1000000 || nextLabelIndex - posDWPhone - strDWPhone.Length > getTxt.Length)
                        {
                            SQA0180 = getTxt.Substring(posDWPhone + strDWPhone.Length, Math.Min(8, getTxt.Length - posDWPhone - strDWPhone.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            SQA0180 = getTxt.Substring(posDWPhone + strDWPhone.Length, nextLabelIndex - posDWPhone - strDWPhone.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (posA0197 > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posA0197 && key_searchfdgg.Index < nextLabelIndex)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        // The same 8-character limit applies after a plain 电话 label; the 手机 branch
                        // below takes 11.
                        if (nextLabelIndex == 1000000 || nextLabelIndex - posA0197 - strA0197.Length > getTxt.Length)
                        {
                            SQA0180 = getTxt.Substring(posA0197 + strA0197.Length, Math.Min(8, getTxt.Length - posA0197 - strA0197.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            SQA0180 = getTxt.Substring(posA0197 + strA0197.Length, nextLabelIndex - posA0197 - strA0197.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (posMobilePhone > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posMobilePhone && key_searchfdgg.Index < nextLabelIndex)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || nextLabelIndex - posMobilePhone - strMobilePhone.Length > getTxt.Length)
                        {
                            // Eleven characters are taken after 手机 when no later label limits the
                            // cut, or fewer if the text ends sooner.
                            SQA0180 = getTxt.Substring(posMobilePhone + strMobilePhone.Length, Math.Min(11, getTxt.Length - posMobilePhone - strMobilePhone.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            SQA0180 = getTxt.Substring(posMobilePhone + strMobilePhone.Length, nextLabelIndex - posMobilePhone - strMobilePhone.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                // Normalisation: over 20 characters starting with 1 keeps the first 11; over 20
                // otherwise is dropped.
                if (SQA0180.Length > 20 && SQA0180.Substring(0, 1) == "1")
                {
                    SQA0180 = SQA0180.Substring(0, 11);
                }
                else if (SQA0180.Length > 20)
                {
                    SQA0180 = "";
                }
                else
                {
                    // Short values lose every character outside the 0–255 range and every ASCII
                    // letter, while digits and punctuation such as - stay. Example: 138x（手机）
                    // becomes 138.
                    SQA0180 = System.Text.RegularExpressions.Regex.Replace(SQA0180, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");
                }
                string A0117 = "";
                // Household registration is cut after the first label present in order 户口所在地, 户口,
                // 原籍, 籍贯, 户籍; the 户口 label is used only when it follows the name label.
                if (posHukouDi > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchA0117 in alKey)
                    {
                        if (key_searchA0117.Index > posHukouDi && key_searchA0117.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchA0117.Index;
                        }
                    }
                    // For 户口所在地, a missing later label or a length outside 0 to the text length
                    // falls back to at most four characters after the label.
                    if (nextLabelIndex == 1000000 || nextLabelIndex - posHukouDi - strHukouDi.Length > getTxt.Length || nextLabelIndex - posHukouDi - strHukouDi.Length < 0)
                    {
                        A0117 = getTxt.Substring(posHukouDi + strHukouDi.Length, Math.Min(4, getTxt.Length - posHukouDi - strHukouDi.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        A0117 = getTxt.Substring(posHukouDi + strHukouDi.Length, nextLabelIndex - posHukouDi - strHukouDi.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posHK > 0 && posHK > posName)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchA0117 in alKey)
                    {
                        if (key_searchA0117.Index > posHK && key_searchA0117.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchA0117.Index;
                        }
                    }
                    // These fallbacks need a real later label; with the sentinel left unchanged
                    // A0117 stays empty.
                    if (nextLabelIndex != 1000000)
                    {
                        A0117 = getTxt.Substring(posHK + strHK.Length, nextLabelIndex - posHK - strHK.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posYuanjia > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchA0117 in alKey)
                    {
                        if (key_searchA0117.Index > posYuanjia && key_searchA0117.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchA0117.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0117 = getTxt.Substring(posYuanjia + strA0120.Length, nextLabelIndex - posYuanjia - strA0120.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posJG > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchA0117 in alKey)
                    {
                        if (key_searchA0117.Index > posJG && key_searchA0117.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchA0117.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0117 = getTxt.Substring(posJG + strJG.Length, nextLabelIndex - posJG - strJG.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posHukou > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchA0117 in alKey)
                    {
                        if (key_searchA0117.Index > posHukou && key_searchA0117.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchA0117.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0117 = getTxt.Substring(posHukou + strHukou.Length, nextLabelIndex - posHukou - strHukou.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // An implausibly long value over 100 characters is cut to its first two
                // characters.
                if (A0117.Length > 100)
                {
                    A0117 = A0117.Substring(0, 2);
                }
                // strValue and str hold the 14 personal values in fixed column order A0101, A0102,
                // A0103, A0112, A0109, A0110, A0122, A0116, A0117, A0118, A0104, A0111, A0125,
                // A0124; the column is chosen by position, so the email lands in A0122 and the
                // local A0177 in A0104.
                string strValue = "'" + a0101.Replace("'", "''") + "','" + strSex + "','" + EscapeSql(a0151) + "','" + EscapeSql(a0112) + "','" + EscapeSql(a0109) + "'";
                strValue = strValue + ",'','" + EscapeSql(strMyEmail) + "','" + WorkTime + "','" + dateNow + "','" + EscapeSql(SQA0180) + "'";
                // A0125 receives a0111, which is still empty here; the follow-up UPDATE later
                // writes the new row ID into that column.
                str = strValue + ",'" + EscapeSql(A0177) + "','" + A0117.Replace("'", "''") + "','" + a0111 + "','" + EscapeSql(SQA0165) + "'";
                string a0201 = "";
                // 寻求职位 stands in for 目标职能 when the latter is absent; it is not added to alKey, so
                // it never acts as a stop point.
                if (posXWzhineng < 0)
                {
                    posXWzhineng = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                string a0203 = "";
                string a0205 = "";
                string a0202 = "";
                // The desired location comes from 目标地点, else from 地点：, and only when a later label
                // ends it.
                if (posXWdedidian > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posXWdedidian && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0202 = getTxt.Substring(posXWdedidian + strXWdedidian.Length, nextLabelIndex - posXWdedidian - strXWdedidian.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posPlace > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posPlace && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0202 = getTxt.Substring(posPlace + strPlace.Length, nextLabelIndex - posPlace - strPlace.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // The desired salary comes from 期望工资, else from 期望月薪：, and is cut to 20
                // characters.
                if (posXWtime > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posXWtime && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0205 = getTxt.Substring(posXWtime + strXWtime.Length, nextLabelIndex - posXWtime - strXWtime.Length).Replace("：", "").Replace(":", "");
                    }
                    if (a0205.Length > 20)
                    {
                        a0205 = a0205.Substring(0, 20);
                    }
                }
                else if (posBearTimeRK > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posBearTimeRK && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0205 = getTxt.Substring(posBearTimeRK + strBearTimeRK.Length, nextLabelIndex - posBearTimeRK - strBearTimeRK.Length).Replace("：", "").Replace(":", "");
                    }
                    if (a0205.Length > 20)
                    {
                        a0205 = a0205.Substring(0, 20);
                    }
                }
                string a0204 = "";
                // The desired function is cut after 目标职能, or 寻求职位 found above, when the length
                // lies between zero and the text length.
                if (posXWzhineng > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posXWzhineng && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    // The range test rejects both the sentinel case and a later label that starts
                    // inside this one.
                    if (nextLabelIndex - posXWzhineng - strXWzhineng.Length > 0 && nextLabelIndex - posXWzhineng - strXWzhineng.Length < getTxt.Length)
                    {
                        a0204 = getTxt.Substring(posXWzhineng + strXWzhineng.Length, nextLabelIndex - posXWzhineng - strXWzhineng.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posFuncJob > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posFuncJob && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0204 = getTxt.Substring(posFuncJob + strFuncJob.Length, nextLabelIndex - posFuncJob - strFuncJob.Length).Replace("&#8195;", " ").Replace("：", "").Replace(":", "");
                    }
                }
                // 期望行业 is used only when 希望行业 is absent, and only when the cut length is positive;
                // the result is limited to 500 characters.
                if (posXWhangye < 0 && posQWHY > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posQWHY && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - posQWHY - strA0195.Length > 0)
                    {
                        a0203 = getTxt.Substring(posQWHY + strA0195.Length, nextLabelIndex - posQWHY - strA0195.Length).Replace("：", "").Replace(":", "");
                        if (a0203.Length > 500)
                        {
                            a0203 = a0203.Substring(0, 500);
                        }
                    }
                }
                // This second limit is reached only when a0203 is over 500, in which case it is
                // cut to 300.
                if (a0203.Length > 500)
                {
                    a0203 = a0203.Substring(0, 300);
                }
                // 期望工作地点 is used only when 目标地点 is absent; it may overwrite a location taken from
                // 地点：.
                if (posXWdedidian < 0 && posQWGZDD > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posQWGZDD && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - posQWGZDD - strA0192.Length > 0)
                    {
                        a0202 = getTxt.Substring(posQWGZDD + strA0192.Length, nextLabelIndex - posQWGZDD - strA0192.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // A location over 90 characters is reduced to its first two characters.
                if (a0202.Length > 90)
                {
                    a0202 = a0202.Substring(0, 2);
                }
                // 期望职位 is the last source for the desired function, used only while no 目标职能/寻求职位
                // position exists; the value is capped at 100 characters.
                if (posXWzhineng < 0 && posQWZW > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posQWZW && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - posQWZW - strA0191.Length > 0)
                    {
                        a0204 = getTxt.Substring(posQWZW + strA0191.Length, nextLabelIndex - posQWZW - strA0191.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (a0204.Length > 100)
                {
                    a0204 = a0204.Substring(0, 100);
                }
                string strCompany = "";
                // Company comes from ]公司： first, with 公司： skipped as a stop point because it
                // starts one character inside that label; square brackets are removed and the
                // result is capped at 99 characters.
                if (posCompanyRK2 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posCompanyRK2 && key_searchQwGz.Index < nextLabelIndex && key_searchQwGz.Value != strCompanyRK)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - posCompanyRK2 - strCompanyRK2.Length > 0)
                    {
                        strCompany = getTxt.Substring(posCompanyRK2 + strCompanyRK2.Length, nextLabelIndex - posCompanyRK2 - strCompanyRK2.Length).Replace("：", "").Replace("]", "");
                        if (strCompany.Length > 99)
                        {
                            strCompany = strCompany.Substring(0, 99);
                        }
                    }
                }
                else if (posCompanyRK > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posCompanyRK && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - posCompanyRK - strCompanyRK.Length > 0)
                    {
                        strCompany = getTxt.Substring(posCompanyRK + strCompanyRK.Length, nextLabelIndex - posCompanyRK - strCompanyRK.Length).Replace("：", "");
                        if (strCompany.Length > 99)
                        {
                            strCompany = strCompany.Substring(0, 99);
                        }
                    }
                }
                string strJob = "";
                // A job title longer than 10 characters is reduced to its first six characters
                // with 期望 removed.
                if (posJobName > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posJobName && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strJob = getTxt.Substring(posJobName + strJobName.Length, nextLabelIndex - posJobName - strJobName.Length).Replace("：", "");
                        if (strJob.Length > 10)
                        {
                            strJob = strJob.Substring(0, 6).Replace("期望", "");
                        }
                    }
                }
                else
                {
                    // Without a 职位： label, Get51jobA0206 looks for 职位 followed by 4–10 title
                    // characters and leaves strJob empty if none is found.
                    Get51jobA0206(getTxt, ref strJob);
                }
                string strIDNo = "";
                // The ID number is cut after 身份证 and capped at 18 characters.
                if (posSfz > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posSfz && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strIDNo = getTxt.Substring(posSfz + strSfz.Length, nextLabelIndex - posSfz - strSfz.Length).Replace("：", "");
                        if (strIDNo.Length > 18)
                        {
                            strIDNo = strIDNo.Substring(0, 18);
                        }
                    }
                }
                MyHRDAL.THRDAL hrdal = new MyHRDAL.THRDAL();
                // The inner try covers only the save; a failure here sets the result to false
                // instead of reaching the outer catch.
                try
                {
                    string strOP = "";
                    strOP = EscapeSql(getUser);
                    // An empty getDate means the current time; otherwise it is parsed and
                    // reformatted, and a string that cannot be parsed throws into the catch below,
                    // so nothing is saved.
                    if (getDate == "")
                    {
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    str1 = "";
                    strValue = str1;
                    strValue = strValue + "'" + EscapeSql(a0201) + "','" + EscapeSql(a0202) + "'";
                    strValue = strValue + ",'" + EscapeSql(a0203) + "','" + EscapeSql(a0204) + "','" + EscapeSql(a0205) + "'";
                    // The insert value list is built in column order: the five desired-job values,
                    // the 14 personal values, operator twice, subject, date twice, marital status,
                    // company, job and ID number — 28 values for 28 columns.
                    str1 = strValue + "," + str + ",'" + strOP + "','" + strOP + "','" + getSubject.Replace("'", "''") + "','" + getDate + "','" + getDate + "','" + a0122 + "','" + strCompany.Replace("'", "''") + "','" + strJob.Replace("'", "''") + "','" + EscapeSql(strIDNo) + "' ";
                    string strFiled = "";
                    strFiled = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    // The column list must stay aligned with the value list; adding a column means
                    // adding its value at the same position.
                    strFiled += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDATE,RKDate,A0105,F4,A0206,A0177 ";
                    // The batch ends with select @@IDentity so ExecuteScalar returns the new row's
                    // identity in the same round trip.
                    string sql = "insert into ZPResumeInfo(" + strFiled + ")values(" + str1 + "); select @@IDentity";
                    //保存简历
                    object menmberID = hrdal.ExecuteScalar(sql);
                    // A null result is treated as a failed insert; any non-null identity sets the
                    // result to true before the follow-up work.
                    if (!(menmberID == null))
                    {
                        mResult = true;
                        // Errors in the follow-up UPDATE or content insert are swallowed, so the
                        // method still returns true with a row that lacks those columns.
                        try
                        {
                            int exprience_posBa = -1;
                            int exprience_posXxjl = -1;
                            int ptrain_pos = -1;
                            int pqx_pos = -1;
                            int pyy_pos = -1;
                            int pjn_pos = -1;
                            int prez_pos = -1;
                            string exprience = "";
                            exprience = getTxt;
                            // Section headings are added to alKey only now, so they bound the work
                            // and language sections but played no part in the personal fields
                            // above.
                            exprience_posBa = baseInfo.GetMatchIndex(strPerSelfAppr, exprience);
                            alKey.Add(new FlagItem(exprience_posBa, strPerSelfAppr));
                            exprience_posXxjl = baseInfo.GetMatchIndex(strProj, exprience);
                            alKey.Add(new FlagItem(exprience_posXxjl, strProj));
                            ptrain_pos = baseInfo.GetMatchIndex(strEduDesc, exprience);
                            // When 教育经历 is missing, 教育背景 is used as the education heading; either
                            // way one entry is added.
                            if (ptrain_pos < 0)
                            {
                                strEduDesc = "教育背景";
                                ptrain_pos = baseInfo.GetMatchIndex(strEduDesc, exprience);
                                alKey.Add(new FlagItem(ptrain_pos, strEduDesc));
                            }
                            else
                            {
                                alKey.Add(new FlagItem(ptrain_pos, strEduDesc));
                            }
                            pqx_pos = baseInfo.GetMatchIndex(strCertif, exprience);
                            alKey.Add(new FlagItem(pqx_pos, strCertif));
                            // The language heading is searched from the education heading onward,
                            // else from the 工作经验 position, else anywhere, so an earlier mention
                            // such as in a summary is skipped.
                            if (ptrain_pos > 0)
                            {
                                pyy_pos = exprience.IndexOf(strLangInfo, ptrain_pos);
                                alKey.Add(new FlagItem(pyy_pos, strLangInfo));
                            }
                            else if (posexp > 0)
                            {
                                pyy_pos = exprience.IndexOf(strLangInfo, posexp);
                                alKey.Add(new FlagItem(pyy_pos, strLangInfo));
                            }
                            else
                            {
                                pyy_pos = baseInfo.GetMatchIndex(strLangInfo, exprience);
                                alKey.Add(new FlagItem(pyy_pos, strLangInfo));
                            }
                            pjn_pos = baseInfo.GetMatchIndex(strITProf, exprience);
                            alKey.Add(new FlagItem(pjn_pos, strITProf));
                            prez_pos = baseInfo.GetMatchIndex(strTrainInfo, exprience);
                            alKey.Add(new FlagItem(prez_pos, strTrainInfo));
                            string a0155 = "";
                            string a0156 = "";
                            // The work section runs from the work heading to the nearest later
                            // label, skipping 居住地 and 专业 since they can appear inside job entries.
                            if (posWorkjj > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem key_searWorkExp in alKey)
                                {
                                    if (key_searWorkExp.Index > posWorkjj && key_searWorkExp.Index < nextLabelIndex && key_searWorkExp.Value != strA0117 && key_searWorkExp.Value != strA0155)
                                    {
                                        nextLabelIndex = key_searWorkExp.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - posWorkjj - strExperience.Length < exprience.Length)
                                {
                                    a0155 = exprience.Substring(posWorkjj + strExperience.Length, nextLabelIndex - posWorkjj - strExperience.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    a0155 = exprience.Substring(posWorkjj + strExperience.Length, exprience.Length - posWorkjj - strExperience.Length).Replace("'", "''");
                                    if (a0155.Length > 800)
                                    {
                                        a0155 = a0155.Substring(0, 800);
                                    }
                                }
                            }
                            else if (posexp > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem key_searWorkExp in alKey)
                                {
                                    if (key_searWorkExp.Index > posexp && key_searWorkExp.Index < nextLabelIndex && key_searWorkExp.Value != strA0117 && key_searWorkExp.Value != strA0155)
                                    {
                                        nextLabelIndex = key_searWorkExp.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - posexp - strGzjy.Length < exprience.Length)
                                {
                                    a0155 = exprience.Substring(posexp + strGzjy.Length, nextLabelIndex - posexp - strGzjy.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    a0155 = exprience.Substring(posexp + strGzjy.Length, exprience.Length - posexp - strGzjy.Length).Replace("'", "''");
                                    if (a0155.Length > 800)
                                    {
                                        a0155 = a0155.Substring(0, 800);
                                    }
                                }
                            }
                            // The language section is cut the same way, skipping only 居住地, and is
                            // capped at 100 characters when it runs to the end.
                            if (pyy_pos > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem key_searEGdegree in alKey)
                                {
                                    if (key_searEGdegree.Index > pyy_pos && key_searEGdegree.Index < nextLabelIndex && key_searEGdegree.Value != strA0117)
                                    {
                                        nextLabelIndex = key_searEGdegree.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - pyy_pos - strLangInfo.Length < exprience.Length)
                                {
                                    a0156 = exprience.Substring(pyy_pos + strLangInfo.Length, nextLabelIndex - pyy_pos - strLangInfo.Length);
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    a0156 = exprience.Substring(pyy_pos + strLangInfo.Length, exprience.Length - pyy_pos - strLangInfo.Length);
                                    if (a0156.Length > 100)
                                    {
                                        a0156 = a0156.Substring(0, 100);
                                    }
                                }
                            }
                            // With work text available, GetBeginWorkYear derives the start year
                            // and GetF4 fills the company when no company label gave one.
                            if (a0155.Trim() != "")
                            {
                                a0201 = baseInfo.GetBeginWorkYear(a0155);
                                if (strCompany.Trim() == "")
                                {
                                    strCompany = baseInfo.GetF4(a0155);
                                }
                            }
                            // If the company is still blank, GetF4 searches the whole résumé.
                            if (strCompany.Trim() == "")
                            {
                                strCompany = baseInfo.GetF4(getTxt);
                            }
                            {
                                // The update writes the new ID into A0125 along with the start
                                // year, education text, company, work section (F1) and language
                                // section (F2); company, start year and both sections go in as
                                // parameters.
                                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("update ZPResumeInfo set F4=@F4,A0125='" + menmberID.ToString() + "',A0201=@A0201,A0110='" + strEdu + "',F1=@strF2,F2=@F2 where ID=" + menmberID.ToString());
                                // Straight quotes in the work section become typographic ’
                                // characters before the value is bound.
                                cmd.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = a0155.Replace("'", "’");
                                cmd.Parameters.AddWithValue("@F4", strCompany);
                                cmd.Parameters.AddWithValue("@A0201", a0201 ?? "");
                                cmd.Parameters.AddWithValue("@F2", a0156);
                                hrdal1.ExecuteNonQuery(cmd);
                                // Any previous content row for this ID is deleted before the full
                                // text is inserted, so each résumé keeps one ZPResumeInfo_3 row.
                                cmd = new System.Data.SqlClient.SqlCommand("delete from ZPResumeInfo_3 where ResumeID=" + menmberID.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + menmberID.ToString() + ",@Content)");
                                cmd.Parameters.Add("@Content", System.Data.SqlDbType.Text).Value = getTxt.Replace("'", "’");
                                hrdal1.ExecuteNonQuery(cmd);
                            }
                        }
                        catch (System.Exception)
                        {

                        }
                    }
                    else
                    {
                        mResult = false;
                    }
                }
                catch
                {
                    // An exception from parsing the date, building the insert or ExecuteScalar
                    // makes the method return false.
                    mResult = false;
                }
                return mResult;
            }
            catch (System.Exception ex)
            {
                // The exception is not logged or rethrown; callers only see false.
                return false;
            }
        }


        /// <summary>
        /// Overload for mail-sourced résumés that also saves MessageID, into the MessageID column,
        /// and ResumeName, into A0123. It uses fewer fallbacks: names can come from the subject,
        /// the phone number comes only from the regex, and the duplicate check uses name, sex,
        /// birth and subject only. It has no outer try, so an exception before the save block
        /// reaches the caller.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
            // ClearHtml rem is created but this method reads no member of it.
            GetBaseInfo baseInfo = new GetBaseInfo();
            ClearHtml rem = new ClearHtml();
            string str = "";
            string str1 = "";
            string strBaseInfo = "基本信息";
            string strQzyx = "求职意向";
            string strPerSelfAppr = "自我评价";
            string strProj = "项目经验";
            string strEduDesc = "教育经历";
            string strCertif = "证书";
            string strLangInfo = "语言能力";
            string strITProf = "IT技能";
            string strTrainInfo = "培训经历";
            int posBas = baseInfo.GetMatchIndex(strBaseInfo, getTxt);
            if (posBas < 0)
            {
                posBas = baseInfo.GetMatchIndex("个人信息", getTxt);
            }
            System.Collections.ArrayList alKey = new System.Collections.ArrayList();

            string strA0101 = "姓名";
            string strA0104 = "性别";
            string strA0117 = "居住地";
            string strA0194 = "工作年限";
            string strHK = "户口";
            string strA0184 = "目前年薪";
            string strSQA0180 = "地址";
            string strA0193 = "邮编";
            string strA0136 = "家庭电话";
            string strPhone = "移动电话";
            string strHomePage = "个人主页";
            string strA0127 = "公司电话";
            string strCall = "传呼机";
            string strA0178 = "证件类型";
            string strA0179 = "证件号";
            string strA0156 = "毕业学校";
            string strA0165 = "学历";
            string strDWPhone = "联系电话";
            string strA0107 = "年龄";
            string strGZ = "工作类型";
            string strFdegree = "教育程度";
            string strA0191 = "期望职位";
            string strYQH = "期望薪资";
            string strA0192 = "期望工作地点";
            string strA0195 = "期望行业";
            string strSpecJob = "职业专长";
            string strEmail = "电子邮箱";
            string strA0197 = "电话";
            string strHopeJob = "求职意向";
            string strA0128 = "到岗所需时间";
            string strA0151 = "出生日期";
            string strA0202 = "现住址";
            // 目前所在地 is an extra residence label found only in this overload.
            string strNowPlace = "目前所在地";
            string strA0155 = "专业";
            string strA0108 = "出生年月";
            string strChusheng = "出身年月";
            string strGzjy = "工作经验";
            string strA0163 = "学历以及专业";
            string strA0199 = "E-mail";
            string strA0120 = "原籍";
            string strA0105 = "政治面貌";
            string strA0106 = "民族";
            string strA0166 = "毕业院校";
            string strPerSelfApp = "自我评价";
            string strEdudesc = "教育背景";
            string strConEdu = "教育经历";
            string strProje = "项目经验";
            string strLang3 = "语言能力";
            string strA0118 = "现居住地";
            string strMobilePhone = "手机";
            string strEmail2 = "Email";
            string strITProf1 = "IT技能";
            string strEmail3 = "电子邮件";
            string strTCJN = "特长技能";
            string strJG = "籍贯";
            string strXWhangye = "希望行业";
            string strXWdedidian = "目标地点";
            string strXWtime = "期望工资";
            string strXWzhineng = "目标职能";
            string strA0184a = "期望薪金";
            string strYingYu = "英语水平";
            string strTsJN = "技术特长";
            string strExperience = "工作经历";
            string strA0183 = "国籍";
            string strHukouDi = "户口所在地";
            string StrmarriageStaus = "婚姻状况";
            string strTrain = "教育培训";
            string strLinkWay = "联系方式";
            string strA0115 = "所在地区";
            string strA0126 = "健康状况";
            string strIsMarriage = "婚否";
            string strA0125 = "身高";
            string strHukou = "户籍";
            string strXWZhineng = "希望职能";
            // Same date-range pattern as the first overload; here the alternative headings are
            // searched only after the insert.
            int posDateRange = baseInfo.GetMatchIndex("[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}", getTxt);
            int posName = baseInfo.GetMatchIndex(strA0101, getTxt);
            alKey.Add(new FlagItem(posName, strA0101));
            int posSex = baseInfo.GetMatchIndex(strA0104, getTxt);
            alKey.Add(new FlagItem(posSex, strA0104));
            int posLive = baseInfo.GetMatchIndex(strA0117, getTxt);
            alKey.Add(new FlagItem(posLive, strA0117));
            int posWorkYear = baseInfo.GetMatchIndex(strA0194, getTxt);
            alKey.Add(new FlagItem(posWorkYear, strA0194));
            int posHK = baseInfo.GetMatchIndex(strHK, getTxt);
            alKey.Add(new FlagItem(posHK, strHK));
            int posYearSalary = baseInfo.GetMatchIndex(strA0184, getTxt);
            alKey.Add(new FlagItem(posYearSalary, strA0184));
            int posAddress = baseInfo.GetMatchIndex(strSQA0180, getTxt);
            alKey.Add(new FlagItem(posAddress, strSQA0180));
            int posPostCode = baseInfo.GetMatchIndex(strA0193, getTxt);
            alKey.Add(new FlagItem(posPostCode, strA0193));
            int posPhone = baseInfo.GetMatchIndex(strPhone, getTxt);
            alKey.Add(new FlagItem(posPhone, strPhone));
            int posHomePhone = baseInfo.GetMatchIndex(strA0136, getTxt);
            alKey.Add(new FlagItem(posHomePhone, strA0136));
            int posHomePage = baseInfo.GetMatchIndex(strHomePage, getTxt);
            alKey.Add(new FlagItem(posHomePage, strHomePage));
            int posCompanyPhone = baseInfo.GetMatchIndex(strA0127, getTxt);
            alKey.Add(new FlagItem(posCompanyPhone, strA0127));
            int posCall = baseInfo.GetMatchIndex(strCall, getTxt);
            alKey.Add(new FlagItem(posCall, strCall));

            int posCardType = baseInfo.GetMatchIndex(strA0178, getTxt);
            alKey.Add(new FlagItem(posCardType, strA0178));
            int posCardNo = baseInfo.GetMatchIndex(strA0179, getTxt);
            alKey.Add(new FlagItem(posCardNo, strA0179));
            int posSchoolName = baseInfo.GetMatchIndex(strA0156, getTxt);
            alKey.Add(new FlagItem(posSchoolName, strA0156));
            int posXL = baseInfo.GetMatchIndex(strA0165, getTxt);
            alKey.Add(new FlagItem(posXL, strA0165));
            int posDWPhone = baseInfo.GetMatchIndex(strDWPhone, getTxt);
            alKey.Add(new FlagItem(posDWPhone, strDWPhone));
            int posAge = baseInfo.GetMatchIndex(strA0107, getTxt);
            alKey.Add(new FlagItem(posAge, strA0107));
            int posGZ = baseInfo.GetMatchIndex(strGZ, getTxt);
            alKey.Add(new FlagItem(posGZ, strGZ));
            int posXLf = baseInfo.GetMatchIndex(strFdegree, getTxt);
            alKey.Add(new FlagItem(posXLf, strFdegree));
            int posQWZW = baseInfo.GetMatchIndex(strA0191, getTxt);
            alKey.Add(new FlagItem(posQWZW, strA0191));
            int posYQH = baseInfo.GetMatchIndex(strYQH, getTxt);
            alKey.Add(new FlagItem(posYQH, strYQH));
            int posQWGZDD = baseInfo.GetMatchIndex(strA0192, getTxt);
            alKey.Add(new FlagItem(posQWGZDD, strA0192));
            int posQWHY = baseInfo.GetMatchIndex(strA0195, getTxt);
            alKey.Add(new FlagItem(posQWHY, strA0195));
            int posZYZC = baseInfo.GetMatchIndex(strSpecJob, getTxt);
            alKey.Add(new FlagItem(posZYZC, strSpecJob));
            int posEmail = baseInfo.GetMatchIndex(strEmail, getTxt);
            alKey.Add(new FlagItem(posEmail, strEmail));
            int posA0197 = baseInfo.GetMatchIndex(strA0197, getTxt);
            alKey.Add(new FlagItem(posA0197, strA0197));
            int posQZYX = baseInfo.GetMatchIndex(strHopeJob, getTxt);
            alKey.Add(new FlagItem(posQZYX, strHopeJob));
            int posMatchTime = baseInfo.GetMatchIndex(strA0128, getTxt);
            alKey.Add(new FlagItem(posMatchTime, strA0128));
            int posBirthDay = baseInfo.GetMatchIndex(strA0151, getTxt);
            alKey.Add(new FlagItem(posBirthDay, strA0151));
            int posXZZ = baseInfo.GetMatchIndex(strA0202, getTxt);
            alKey.Add(new FlagItem(posXZZ, strA0202));
            int posNowPlace = baseInfo.GetMatchIndex(strNowPlace, getTxt);
            alKey.Add(new FlagItem(posNowPlace, strNowPlace));
            int posMajor = baseInfo.GetMatchIndex(strA0155, getTxt);
            alKey.Add(new FlagItem(posMajor, strA0155));
            int posBirthYear = baseInfo.GetMatchIndex(strA0108, getTxt);
            alKey.Add(new FlagItem(posBirthYear, strA0108));
            int posCsyn = baseInfo.GetMatchIndex(strChusheng, getTxt);
            alKey.Add(new FlagItem(posCsyn, strChusheng));
            int posEduMajor = baseInfo.GetMatchIndex(strA0163, getTxt);
            alKey.Add(new FlagItem(posEduMajor, strA0163));
            int posEmail2 = baseInfo.GetMatchIndex(strA0199, getTxt);
            alKey.Add(new FlagItem(posEmail2, strA0199));
            int posYuanjia = baseInfo.GetMatchIndex(strA0120, getTxt);
            alKey.Add(new FlagItem(posYuanjia, strA0120));
            int posZzmm = baseInfo.GetMatchIndex(strA0105, getTxt);
            alKey.Add(new FlagItem(posZzmm, strA0105));
            int posMinzu = baseInfo.GetMatchIndex(strA0106, getTxt);
            alKey.Add(new FlagItem(posMinzu, strA0106));
            int posBysh = baseInfo.GetMatchIndex(strA0166, getTxt);
            alKey.Add(new FlagItem(posBysh, strA0166));
            int posZWPJ = baseInfo.GetMatchIndex(strPerSelfApp, getTxt);
            alKey.Add(new FlagItem(posZWPJ, strPerSelfApp));
            int posJyeduDesc = baseInfo.GetMatchIndex(strEdudesc, getTxt);
            alKey.Add(new FlagItem(posJyeduDesc, strEdudesc));
            int posyxjl = baseInfo.GetMatchIndex(strConEdu, getTxt);
            alKey.Add(new FlagItem(posyxjl, strConEdu));
            int posProje = baseInfo.GetMatchIndex(strProje, getTxt);
            alKey.Add(new FlagItem(posProje, strProje));
            int posYY = baseInfo.GetMatchIndex(strLang3, getTxt);
            alKey.Add(new FlagItem(posYY, strLang3));
            int posXZD = baseInfo.GetMatchIndex(strA0118, getTxt);
            alKey.Add(new FlagItem(posXZD, strA0118));
            int posMobilePhone = baseInfo.GetMatchIndex(strMobilePhone, getTxt);
            alKey.Add(new FlagItem(posMobilePhone, strMobilePhone));
            int posEmail21 = getTxt.ToLower().IndexOf("email");
            alKey.Add(new FlagItem(posEmail21, strEmail2));
            int posEmail3 = getTxt.ToLower().IndexOf("it技能");
            alKey.Add(new FlagItem(posEmail3, strITProf1));
            int posEmail31 = baseInfo.GetMatchIndex(strEmail3, getTxt);
            alKey.Add(new FlagItem(posEmail31, strEmail3));
            int posTCJN = baseInfo.GetMatchIndex(strTCJN, getTxt);
            alKey.Add(new FlagItem(posTCJN, strTCJN));
            int posJG = baseInfo.GetMatchIndex(strJG, getTxt);
            alKey.Add(new FlagItem(posJG, strJG));
            int posXWhangye = baseInfo.GetMatchIndex(strXWhangye, getTxt);
            alKey.Add(new FlagItem(posXWhangye, strXWhangye));
            int posXWdedidian = baseInfo.GetMatchIndex(strXWdedidian, getTxt);
            alKey.Add(new FlagItem(posXWdedidian, strXWdedidian));
            int posXWtime = baseInfo.GetMatchIndex(strXWtime, getTxt);
            alKey.Add(new FlagItem(posXWtime, strXWtime));
            int posXWzhineng = baseInfo.GetMatchIndex(strXWzhineng, getTxt);
            alKey.Add(new FlagItem(posXWzhineng, strXWzhineng));
            int posXWxj = baseInfo.GetMatchIndex(strA0184a, getTxt);
            alKey.Add(new FlagItem(posXWxj, strA0184a));
            int posYingYu = baseInfo.GetMatchIndex(strYingYu, getTxt);
            alKey.Add(new FlagItem(posYingYu, strYingYu));
            int posTsJN = baseInfo.GetMatchIndex(strTsJN, getTxt);
            alKey.Add(new FlagItem(posTsJN, strTsJN));
            int posWorkjj = -1;
            int posexp = -1;
            // Only 工作经历 and 工作经验 are looked for before the first date range; the six alternative
            // headings wait until the work section is cut.
            if (posDateRange > 0)
            {
                posWorkjj = getTxt.Substring(0, posDateRange).LastIndexOf(strExperience);
                if (posWorkjj == -1)
                {
                    posWorkjj = getTxt.Substring(0, posDateRange).LastIndexOf("工作经验");
                }
                posexp = posWorkjj;
            }
            if (posWorkjj == -1)
            {
                posWorkjj = getTxt.LastIndexOf(strExperience);
            }
            alKey.Add(new FlagItem(posWorkjj, strExperience));

            if (posexp == -1)
            {
                if (posQZYX > 0)
                {
                    posexp = getTxt.IndexOf(strGzjy, posQZYX);
                    alKey.Add(new FlagItem(posexp, strGzjy));
                }
                else
                {
                    posexp = getTxt.LastIndexOf(strGzjy);
                    alKey.Add(new FlagItem(posexp, strGzjy));
                }
            }

            int posA0183 = baseInfo.GetMatchIndex(strA0183, getTxt);
            alKey.Add(new FlagItem(posA0183, strA0183));
            int posHukouDi = baseInfo.GetMatchIndex(strHukouDi, getTxt);
            alKey.Add(new FlagItem(posHukouDi, strHukouDi));
            int posmarriageStaus = baseInfo.GetMatchIndex(StrmarriageStaus, getTxt);
            alKey.Add(new FlagItem(posmarriageStaus, StrmarriageStaus));
            int posPXJY = baseInfo.GetMatchIndex(strTrain, getTxt);
            alKey.Add(new FlagItem(posPXJY, strTrain));
            int posLinkWay = baseInfo.GetMatchIndex(strLinkWay, getTxt);
            alKey.Add(new FlagItem(posLinkWay, strLinkWay));
            int posQuyu = baseInfo.GetMatchIndex(strA0115, getTxt);
            alKey.Add(new FlagItem(posQuyu, strA0115));
            int posHealth = baseInfo.GetMatchIndex(strA0126, getTxt);
            alKey.Add(new FlagItem(posHealth, strA0126));
            int posIsMarriage = baseInfo.GetMatchIndex(strIsMarriage, getTxt);
            alKey.Add(new FlagItem(posIsMarriage, strIsMarriage));
            int posA0125 = baseInfo.GetMatchIndex(strA0125, getTxt);
            alKey.Add(new FlagItem(posA0125, strA0125));
            int posHukou = baseInfo.GetMatchIndex(strHukou, getTxt);
            alKey.Add(new FlagItem(posHukou, strHukou));
            int posXWZhineng = baseInfo.GetMatchIndex(strXWZhineng, getTxt);
            alKey.Add(new FlagItem(posXWZhineng, strXWZhineng));
            string strMan = "男";
            string strWoman = "女";
            int manIndex = baseInfo.GetMatchIndex(strMan, getTxt);
            int womanIndex = baseInfo.GetMatchIndex(strWoman, getTxt);
            string strSex = "";
            if (manIndex > 0 && womanIndex == -1)
            {
                strSex = strMan;
                posSex = manIndex - strA0104.Length;
            }
            else if (womanIndex > 0 && manIndex == -1)
            {
                strSex = strWoman;
                posSex = womanIndex - strA0104.Length;
            }
            else if (manIndex != -1 && womanIndex != -1 && manIndex < womanIndex)
            {
                strSex = "男";
            }
            else if (manIndex != -1 && womanIndex != -1 && womanIndex < manIndex)
            {
                strSex = "女";
            }
            else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
            {
                strSex = "男";
            }
            else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
            {
                strSex = "女";
            }
            string a0101 = "";
            // The cut matches the first overload, but any value over three characters is cut to
            // three whatever label follows, since both branches truncate.
            if (posName >= 0)
            {
                int nextLabelIndex = 1000000;
                string str3 = "";
                foreach (FlagItem key_searchName in alKey)
                {
                    if (key_searchName.Index > posName && key_searchName.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchName.Index;
                        str3 = key_searchName.Value;
                    }
                }
                if (getTxt.Length > nextLabelIndex - posName - strA0101.Length)
                {
                    a0101 = getTxt.Substring(posName + strA0101.Length, nextLabelIndex - posName - strA0101.Length).Replace("：", "").Replace(":", "");
                }
                if (a0101.Length > 3 && str3 != "性别")
                {
                    a0101 = a0101.Substring(0, 3);
                }
                else if (a0101.Length > 3)
                {
                    a0101 = a0101.Substring(0, 3);
                }
            }
            else
            {
                // Without a name label, a subject ending in 丁香人才 gives the text before its first
                // 申请; otherwise the second underscore-separated part is used when there are at
                // least three. Example: A_B_C gives B.
                if (subject.EndsWith("丁香人才"))
                {
                    a0101 = subject.Split(new string[] { "申请" }, StringSplitOptions.None)[0];
                }
                else
                {
                    string[] tmp0101 = subject.Split(new char[] { '_' }, StringSplitOptions.None);
                    if (tmp0101.Length > 2)
                    {
                        a0101 = tmp0101[1];
                    }
                }
            }
            string a0111 = "";
            string a0112 = "";
            // Residence needs a real later label here; with the sentinel still set a0112 stays
            // empty instead of relying on the text-length test.
            if (posLive > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchB in alKey)
                {
                    if (key_searchB.Index > posLive && key_searchB.Index < nextLabelIndex && key_searchB.Value != "地址")
                    {
                        nextLabelIndex = key_searchB.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    a0112 = getTxt.Substring(posLive + strA0117.Length, nextLabelIndex - posLive - strA0117.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (posXZZ > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchB in alKey)
                {
                    if (key_searchB.Index > posXZZ && key_searchB.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchB.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    a0112 = getTxt.Substring(posXZZ + strA0202.Length, nextLabelIndex - posXZZ - strA0202.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (posNowPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchB in alKey)
                {
                    if (key_searchB.Index > posNowPlace && key_searchB.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchB.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    a0112 = getTxt.Substring(posNowPlace + strNowPlace.Length, nextLabelIndex - posNowPlace - strNowPlace.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (a0112.Length > 50)
            {
                a0112 = a0112.Substring(0, 2);
            }
            string a0151 = "";
            // Birth follows the same label chain without the 生日： step, and each cut needs a later
            // label.
            if (posBirthDay > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchB in alKey)
                {
                    if (key_searchB.Index > posBirthDay && key_searchB.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchB.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    a0151 = getTxt.Substring(posBirthDay + strA0151.Length, nextLabelIndex - posBirthDay - strA0151.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (posBirthYear > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchB in alKey)
                {
                    if (key_searchB.Index > posBirthYear && key_searchB.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchB.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    a0151 = getTxt.Substring(posBirthYear + strA0108.Length, nextLabelIndex - posBirthYear - strA0108.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (posCsyn > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchB in alKey)
                {
                    if (key_searchB.Index > posCsyn && key_searchB.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchB.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    a0151 = getTxt.Substring(posCsyn + strChusheng.Length, nextLabelIndex - posCsyn - strChusheng.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (posAge > 0)
            {
                System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"年龄[：:]{0,1}[0-9]{2}");
                a0151 = rex.Match(getTxt).Groups[0].Value;
                if (a0151.Trim() != "")
                {
                    a0151 = a0151.Substring(a0151.Length - 2, 2);
                }
            }
            else
            {
                a0151 = baseInfo.getBirthForOther(getTxt);
            }
            if (a0151.Length > 12)
            {
                a0151 = a0151.Substring(0, 12);
            }
            string SQA0180 = "";
            // The mobile number comes only from the regex over the whole text, so any qualifying
            // number counts wherever it appears.
            SQA0180 = Getphone51job(getTxt);
            MyHRDAL.THRDAL hrdal1 = new MyHRDAL.THRDAL();
            // This duplicate check compares name, sex, birth text and subject only, and runs
            // before the email is even read.
            int m1 = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(a0101, strSex, a0151, subject);
            if (m1 > 0)
            {
                SameResume = true;
                SameResumeID = m1;
                return true;
            }
            string a0122 = "";
            if (getTxt.IndexOf("未婚") > 0)
            {
                a0122 = "未婚";
            }
            else if (getTxt.IndexOf("已婚") > 0)
            {
                a0122 = "已婚";
            }

            string strMyEmail = "";
            if (posName > 0)
            {
                strMyEmail = baseInfo.getEmail(getTxt.Substring(posName, getTxt.Length - posName));
            }
            else
            {
                strMyEmail = baseInfo.getEmail(getTxt);
            }
            if (strMyEmail != "")
            {
                // Unlike the other entry points, .comm is not corrected here; only lower-casing
                // and label stripping apply.
                strMyEmail = strMyEmail.ToLower();
                if (strMyEmail.IndexOf("电子邮件") >= 0)
                {
                    int pFindEmail = strMyEmail.IndexOf("电子邮件");
                    strMyEmail = strMyEmail.Substring(pFindEmail + 4, strMyEmail.Length - pFindEmail - 4);
                }
                else if (strMyEmail.IndexOf("邮箱") >= 0)
                {
                    int pFindEmail = strMyEmail.IndexOf("邮箱");
                    strMyEmail = strMyEmail.Substring(pFindEmail + 2, strMyEmail.Length - pFindEmail - 2);
                }
                else if (strMyEmail.IndexOf("e-mail") >= 0)
                {
                    int pFindEmail = strMyEmail.IndexOf("e-mail");
                    strMyEmail = strMyEmail.Substring(pFindEmail + 6, strMyEmail.Length - pFindEmail - 6);
                }
                if (strMyEmail.Length > 100)
                {
                    strMyEmail = strMyEmail.Substring(0, 100);
                }
            }
            string A0177 = "";
            A0177 = GetnianxianJob(getTxt);
            if (A0177.Trim() == "" && posWorkYear > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchWorkYears in alKey)
                {
                    if (key_searchWorkYears.Index > posWorkYear && key_searchWorkYears.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchWorkYears.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0177 = getTxt.Substring(posWorkYear + strA0194.Length, nextLabelIndex - posWorkYear - strA0194.Length).Replace("：", "").Replace(":", "");
                    if (A0177.Length > 50)
                    {
                        A0177 = A0177.Substring(0, 49);
                    }
                }
            }
            if (A0177.Trim() == "")
            {

                string strszds = "在读学生";
                string strgrzd1 = "应届毕业生";
                string strgrzd2 = "一年以上";
                string strgrzd3 = "二年以上";
                string strgrzd4 = "三年以上";
                string strgrzd5 = "五年以上";
                string strgrzd6 = "八年以上";
                string strgrzd7 = "十年以上";
                string strgrzd8 = "一年半";
                string strgrzd9 = "一年";
                string strgrzd10 = "二年半";
                string strgrzd11 = "二年";
                string strgrzd12 = "三年半";
                string strgrzd13 = "三年";
                string strgrzd14 = "四年半";
                string strgrzd15 = "四年";
                string strgrzd16 = "五年半";
                string strgrzd17 = "五年";
                string strgrzd18 = "半年";
                string strgrzd19 = "1年以上";
                string strgrzd20 = "2年以上";
                string strgrzd21 = "3年以上";
                string[] menuitem= { strszds, 
                                     strgrzd1,strgrzd2,strgrzd3,strgrzd4,strgrzd5,strgrzd6,strgrzd7,strgrzd8,strgrzd9,strgrzd10,
                                     strgrzd11,strgrzd12,strgrzd13,strgrzd14,strgrzd15,strgrzd16,strgrzd17,strgrzd18,strgrzd19,strgrzd20,strgrzd21
                };
                for (int ij = 0; ij < menuitem.Length; ij++)
                {
                    if (baseInfo.GetMatchIndex(menuitem[ij].ToString(), getTxt) > 0)
                    {
                        A0177 = menuitem[ij].Trim().ToString();
                        break;
                    }
                }
            }
            string a0109 = "";
            string strEdu = "";
            if (posYearSalary > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchNH in alKey)
                {
                    if (key_searchNH.Index > posYearSalary && key_searchNH.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchNH.Index;
                    }
                }
                if ((nextLabelIndex - posYearSalary - strA0184.Length) < getTxt.Length)
                {
                    a0109 = getTxt.Substring(posYearSalary + strA0184.Length, nextLabelIndex - posYearSalary - strA0184.Length).Replace("：", "").Replace(":", "");
                    if (a0109.Length > 50)
                    {
                        a0109 = a0109.Substring(0, 50);
                    }
                }
            }
            strEdu = "";
            if (posJyeduDesc > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchNH in alKey)
                {
                    if (key_searchNH.Index > posJyeduDesc && key_searchNH.Index < nextLabelIndex && key_searchNH.Value != "专业" && key_searchNH.Value != "毕业院校")
                    {
                        nextLabelIndex = key_searchNH.Index;
                    }
                }
                if ((nextLabelIndex - posJyeduDesc - strEdudesc.Length) < getTxt.Length)
                {
                    strEdu = getTxt.Substring(posJyeduDesc + strEdudesc.Length, nextLabelIndex - posJyeduDesc - strEdudesc.Length).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    strEdu = getTxt.Substring(posJyeduDesc + strEdudesc.Length, getTxt.Length - posJyeduDesc - strEdudesc.Length).Replace("'", "''");
                    if (strEdu.Length > 400)
                    {
                        strEdu = strEdu.Substring(0, 400);
                    }
                }
            }
            else if (posyxjl > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchNH in alKey)
                {
                    if (key_searchNH.Index > posyxjl && key_searchNH.Index < nextLabelIndex && key_searchNH.Value != "专业")
                    {
                        nextLabelIndex = key_searchNH.Index;
                    }
                }
                if ((nextLabelIndex - posyxjl - strConEdu.Length) < getTxt.Length)
                {
                    strEdu = getTxt.Substring(posyxjl + strConEdu.Length, nextLabelIndex - posyxjl - strConEdu.Length).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    strEdu = getTxt.Substring(posyxjl + strConEdu.Length, getTxt.Length - posyxjl - strConEdu.Length).Replace("'", "''");
                    if (strEdu.Length > 400)
                    {
                        strEdu = strEdu.Substring(0, 400);
                    }
                }
            }
            else if (posPXJY > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchNH in alKey)
                {
                    if (key_searchNH.Index > posPXJY && key_searchNH.Index < nextLabelIndex && key_searchNH.Value != "专业")
                    {
                        nextLabelIndex = key_searchNH.Index;
                    }
                }
                if ((nextLabelIndex - posPXJY - strTrain.Length) < getTxt.Length)
                {
                    strEdu = getTxt.Substring(posPXJY + strTrain.Length, nextLabelIndex - posPXJY - strTrain.Length).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    strEdu = getTxt.Substring(posPXJY + strTrain.Length, getTxt.Length - posPXJY - strTrain.Length).Replace("'", "''");
                    if (strEdu.Length > 400)
                    {
                        strEdu = strEdu.Substring(0, 400);
                    }
                }
            }
            strEdu = strEdu.Replace("'", "''");
            string SQA0165 = "";
            if (strEdu != "")
            {
                SQA0165 = baseInfo.getXueLiWgx2(strEdu);
            }
            if (SQA0165 == "" || SQA0165 == "未填写")
            {
                SQA0165 = baseInfo.getXueLiWgx2(getTxt);
            }
            if (SQA0165 == "" || SQA0165 == "未填写")
            {
                if (posEduMajor > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posEduMajor && key_searchfdgg.Index < nextLabelIndex && key_searchfdgg.Value != strA0155)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if ((nextLabelIndex - posEduMajor - strA0163.Length) < getTxt.Length)
                    {
                        SQA0165 = getTxt.Substring(posEduMajor + strA0163.Length, nextLabelIndex - posEduMajor - strA0163.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posXL > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posXL && key_searchfdgg.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if ((nextLabelIndex - posXL - strA0165.Length) < getTxt.Length)
                    {
                        SQA0165 = getTxt.Substring(posXL + strA0165.Length, nextLabelIndex - posXL - strA0165.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (SQA0165.Length > 20)
                {
                    SQA0165 = "";
                }
            }
            string WorkTime = "";
            string dateNow = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The 移动电话 label is cut only when the regex found nothing and a later label ends it.
            if (posPhone > 0 && SQA0180.Trim() == "")
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchfdgg in alKey)
                {
                    if (key_searchfdgg.Index > posPhone && key_searchfdgg.Index < nextLabelIndex && key_searchfdgg.Value != "电话")
                    {
                        nextLabelIndex = key_searchfdgg.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    SQA0180 = getTxt.Substring(posPhone + strPhone.Length, nextLabelIndex - posPhone - strPhone.Length).Replace("：", "").Replace(":", "");
                }
            }
            // The other phone labels are tried only if none of 移动电话, 家庭电话 or 公司电话 appears in the
            // text.
            if (posPhone == -1 && posHomePhone == -1 && posCompanyPhone == -1 && SQA0180.Trim() == "")
            {
                if (posDWPhone > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posDWPhone && key_searchfdgg.Index < nextLabelIndex && key_searchfdgg.Value != strA0197)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || (nextLabelIndex - posDWPhone - strDWPhone.Length) > getTxt.Length)
                    {
                        SQA0180 = getTxt.Substring(posDWPhone + strDWPhone.Length, Math.Min(8, getTxt.Length - posDWPhone - strDWPhone.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        SQA0180 = getTxt.Substring(posDWPhone + strDWPhone.Length, nextLabelIndex - posDWPhone - strDWPhone.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posA0197 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posA0197 && key_searchfdgg.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || (nextLabelIndex - posA0197 - strA0197.Length) > getTxt.Length)
                    {
                        SQA0180 = getTxt.Substring(posA0197 + strA0197.Length, Math.Min(8, getTxt.Length - posA0197 - strA0197.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        SQA0180 = getTxt.Substring(posA0197 + strA0197.Length, nextLabelIndex - posA0197 - strA0197.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posMobilePhone > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posMobilePhone && key_searchfdgg.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || (nextLabelIndex - posMobilePhone - strMobilePhone.Length) > getTxt.Length)
                    {
                        SQA0180 = getTxt.Substring(posMobilePhone + strMobilePhone.Length, Math.Min(11, getTxt.Length - posMobilePhone - strMobilePhone.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        SQA0180 = getTxt.Substring(posMobilePhone + strMobilePhone.Length, nextLabelIndex - posMobilePhone - strMobilePhone.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // A label-based number over 40 characters is cut to 30; the character filter below
                // then applies to every value regardless of length.
                if (SQA0180.Length > 40)
                {
                    SQA0180 = SQA0180.Substring(0, 30);
                }
            }
            // Every phone value, regex or label based, loses characters outside 0–255 and ASCII
            // letters here.
            SQA0180 = System.Text.RegularExpressions.Regex.Replace(SQA0180, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");
            string A0117 = "";
            if (posHukouDi > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchA0117 in alKey)
                {
                    if (key_searchA0117.Index > posHukouDi && key_searchA0117.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchA0117.Index;
                    }
                }
                if (nextLabelIndex == 1000000 || (nextLabelIndex - posHukouDi - strHukouDi.Length) > getTxt.Length || (nextLabelIndex - posHukouDi - strHukouDi.Length) < 0)
                {
                    A0117 = getTxt.Substring(posHukouDi + strHukouDi.Length, Math.Min(4, getTxt.Length - posHukouDi - strHukouDi.Length)).Replace("：", "").Replace(":", "");
                }
                else
                {
                    A0117 = getTxt.Substring(posHukouDi + strHukouDi.Length, nextLabelIndex - posHukouDi - strHukouDi.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (posHK > 0 && posHK > posName)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchA0117 in alKey)
                {
                    if (key_searchA0117.Index > posHK && key_searchA0117.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchA0117.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0117 = getTxt.Substring(posHK + strHK.Length, nextLabelIndex - posHK - strHK.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (posYuanjia > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchA0117 in alKey)
                {
                    if (key_searchA0117.Index > posYuanjia && key_searchA0117.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchA0117.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0117 = getTxt.Substring(posYuanjia + strA0120.Length, nextLabelIndex - posYuanjia - strA0120.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (posJG > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchA0117 in alKey)
                {
                    if (key_searchA0117.Index > posJG && key_searchA0117.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchA0117.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0117 = getTxt.Substring(posJG + strJG.Length, nextLabelIndex - posJG - strJG.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (posHukou > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchA0117 in alKey)
                {
                    if (key_searchA0117.Index > posHukou && key_searchA0117.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchA0117.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0117 = getTxt.Substring(posHukou + strHukou.Length, nextLabelIndex - posHukou - strHukou.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (A0117.Length > 100)
            {
                A0117 = A0117.Substring(0, 2);
            }
            string strValue = "'" + a0101.Replace("'", "''") + "','" + strSex + "','" + EscapeSql(a0151) + "','" + EscapeSql(a0112) + "','" + EscapeSql(a0109) + "'";
            strValue = strValue + ",'','" + EscapeSql(strMyEmail) + "','" + WorkTime + "','" + dateNow + "','" + EscapeSql(SQA0180) + "'";
            // Unlike the first overload, A0117 goes through EscapeSql; the 14 values keep the same
            // column order.
            str = strValue + ",'" + EscapeSql(A0177) + "','" + EscapeSql(A0117) + "','" + a0111 + "','" + EscapeSql(SQA0165) + "'";
            string a0201 = "";
            if (posXWzhineng < 0)
            {
                posXWzhineng = baseInfo.GetMatchIndex("寻求职位", getTxt);
            }
            string a0203 = "";
            string a0202 = "";
            string a0205 = "";
            string a0204 = "";
            // This overload fills the desired industry from 希望行业 as well as from 期望行业.
            if (posXWhangye > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchQwGz in alKey)
                {
                    if (key_searchQwGz.Index > posXWhangye && key_searchQwGz.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchQwGz.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    a0203 = getTxt.Substring(posXWhangye + strXWhangye.Length, nextLabelIndex - posXWhangye - strXWhangye.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (posXWdedidian > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchQwGz in alKey)
                {
                    if (key_searchQwGz.Index > posXWdedidian && key_searchQwGz.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchQwGz.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    a0202 = getTxt.Substring(posXWdedidian + strXWdedidian.Length, nextLabelIndex - posXWdedidian - strXWdedidian.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (posXWtime > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchQwGz in alKey)
                {
                    if (key_searchQwGz.Index > posXWtime && key_searchQwGz.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchQwGz.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    a0205 = getTxt.Substring(posXWtime + strXWtime.Length, nextLabelIndex - posXWtime - strXWtime.Length).Replace("：", "").Replace(":", "");
                }
                if (a0205.Length > 20)
                {
                    a0205 = a0205.Substring(0, 20);
                }
            }
            if (posXWzhineng > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchQwGz in alKey)
                {
                    if (key_searchQwGz.Index > posXWzhineng && key_searchQwGz.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchQwGz.Index;
                    }
                }
                if (nextLabelIndex - posXWzhineng - strXWzhineng.Length > 0 && nextLabelIndex - posXWzhineng - strXWzhineng.Length < getTxt.Length)
                {
                    a0204 = getTxt.Substring(posXWzhineng + strXWzhineng.Length, nextLabelIndex - posXWzhineng - strXWzhineng.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (posXWhangye < 0 && posQWHY > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchQwGz in alKey)
                {
                    if (key_searchQwGz.Index > posQWHY && key_searchQwGz.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchQwGz.Index;
                    }
                }
                if (nextLabelIndex != 1000000 && nextLabelIndex - posQWHY - strA0195.Length > 0)
                {
                    a0203 = getTxt.Substring(posQWHY + strA0195.Length, nextLabelIndex - posQWHY - strA0195.Length).Replace("：", "").Replace(":", "");
                    if (a0203.Length > 500)
                    {
                        a0203 = a0203.Substring(0, 500);
                    }
                }
            }
            if (a0203.Length > 500)
            {
                a0203 = a0203.Substring(0, 300);
            }
            if (posXWdedidian < 0 && posQWGZDD > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchQwGz in alKey)
                {
                    if (key_searchQwGz.Index > posQWGZDD && key_searchQwGz.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchQwGz.Index;
                    }
                }
                if (nextLabelIndex != 1000000 && nextLabelIndex - posQWGZDD - strA0192.Length > 0)
                {
                    a0202 = getTxt.Substring(posQWGZDD + strA0192.Length, nextLabelIndex - posQWGZDD - strA0192.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (a0202.Length > 90)
            {
                a0202 = a0202.Substring(0, 2);
            }
            if (posXWzhineng < 0 && posQWZW > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem key_searchQwGz in alKey)
                {
                    if (key_searchQwGz.Index > posQWZW && key_searchQwGz.Index < nextLabelIndex)
                    {
                        nextLabelIndex = key_searchQwGz.Index;
                    }
                }
                if (nextLabelIndex != 1000000 && nextLabelIndex - posQWZW - strA0191.Length > 0)
                {
                    a0204 = getTxt.Substring(posQWZW + strA0191.Length, nextLabelIndex - posQWZW - strA0191.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (a0204.Length > 100)
            {
                a0204 = a0204.Substring(0, 100);
            }
            MyHRDAL.THRDAL hrdal = new MyHRDAL.THRDAL();
            try
            {
                string strOP = "";
                strOP = EscapeSql(getUser);
                str1 = "";
                strValue = str1;
                strValue = strValue + "'" + EscapeSql(a0201) + "','" + EscapeSql(a0202) + "'";
                strValue = strValue + ",'" + EscapeSql(a0203) + "','" + EscapeSql(a0204) + "','" + EscapeSql(a0205) + "'";
                // str1 ends with the two operator values; the mail-specific values are appended
                // directly inside the SQL string below.
                str1 = strValue + "," + str + ",'" + strOP + "','" + strOP + "'";
                string strFiled = "";
                strFiled = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                strFiled += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,MessageID,A0123,subject,OPDate,RKDate,A0105 ";
                // Date is parsed twice for OPDate and RKDate; a value that does not parse throws
                // into the catch below and the method returns false.
                string sql = "insert into ZPResumeInfo(" + strFiled + ")values(" + str1 + ",'" + EscapeSql(MessageID) + "','" + EscapeSql(ResumeName) + "','" + EscapeSql(subject) + "','" + System.Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + System.Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + a0122 + "'); select @@IDentity";
                //保存简历
                object menmberID = hrdal.ExecuteScalar(sql);
                if (!(menmberID == null))
                {
                    try
                    {
                        // 求职意向 is added as a stop point after the insert so the work section
                        // cannot run into the job-intention block.
                        int posQzyxKey = baseInfo.GetMatchIndex(strQzyx, getTxt);
                        alKey.Add(new FlagItem(posQzyxKey, strQzyx));
                        int exprience_posBa = -1;
                        int exprience_posXxjl = -1;
                        int ptrain_pos = -1;
                        int pqx_pos = -1;
                        int pyy_pos = -1;
                        int pjn_pos = -1;
                        int prez_pos = -1;
                        string exprience = "";
                        exprience = getTxt;
                        exprience_posBa = baseInfo.GetMatchIndex(strPerSelfAppr, exprience);
                        alKey.Add(new FlagItem(exprience_posBa, strPerSelfAppr));
                        exprience_posXxjl = baseInfo.GetMatchIndex(strProj, exprience);
                        alKey.Add(new FlagItem(exprience_posXxjl, strProj));
                        ptrain_pos = baseInfo.GetMatchIndex(strEduDesc, exprience);
                        if (ptrain_pos < 0)
                        {
                            strEduDesc = "教育背景";
                            ptrain_pos = baseInfo.GetMatchIndex(strEduDesc, exprience);
                            alKey.Add(new FlagItem(ptrain_pos, strEduDesc));
                        }
                        else
                        {
                            alKey.Add(new FlagItem(ptrain_pos, strEduDesc));
                        }
                        pqx_pos = baseInfo.GetMatchIndex(strCertif, exprience);
                        alKey.Add(new FlagItem(pqx_pos, strCertif));
                        if (ptrain_pos > 0)
                        {
                            // The language heading is searched from the education heading onward,
                            // otherwise anywhere; there is no 工作经验 step in this overload.
                            pyy_pos = exprience.IndexOf(strLangInfo, ptrain_pos);
                            alKey.Add(new FlagItem(pyy_pos, strLangInfo));
                        }
                        else
                        {
                            pyy_pos = baseInfo.GetMatchIndex(strLangInfo, exprience);
                            alKey.Add(new FlagItem(pyy_pos, strLangInfo));
                        }
                        pjn_pos = baseInfo.GetMatchIndex(strITProf, exprience);
                        alKey.Add(new FlagItem(pjn_pos, strITProf));
                        prez_pos = baseInfo.GetMatchIndex(strTrainInfo, exprience);
                        alKey.Add(new FlagItem(prez_pos, strTrainInfo));

                        string a0155 = "";
                        string a0156 = "";
                        string strF4 = "";
                        if (posWorkjj > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem key_searWorkExp in alKey)
                            {
                                if (key_searWorkExp.Index > posWorkjj && key_searWorkExp.Index < nextLabelIndex && key_searWorkExp.Value != strA0117 && key_searWorkExp.Value != strA0155)
                                {
                                    nextLabelIndex = key_searWorkExp.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - posWorkjj - strExperience.Length < exprience.Length)
                            {
                                a0155 = exprience.Substring(posWorkjj + strExperience.Length, nextLabelIndex - posWorkjj - strExperience.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                a0155 = exprience.Substring(posWorkjj + strExperience.Length, exprience.Length - posWorkjj - strExperience.Length).Replace("'", "''");
                                if (a0155.Length > 800)
                                {
                                    a0155 = a0155.Substring(0, 800);
                                }
                            }
                        }
                        else
                        {
                            // The six alternative headings are searched over the whole text, last
                            // occurrence first, and only when a date range exists and no 工作经验
                            // position was found.
                            if (posDateRange > 0 && posexp < 0)
                            {
                                string[] sexp = { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                                for (int ij = 0; ij < 6; ij++)
                                {
                                    // Because this search is not limited to the text before the
                                    // date range, a heading after the work history can also be
                                    // chosen.
                                    int expij = getTxt.LastIndexOf(sexp[ij]);
                                    if (expij > 0)
                                    {
                                        posexp = expij;
                                        break;
                                    }
                                }
                            }
                            if (posexp > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem key_searWorkExp in alKey)
                                {
                                    if (key_searWorkExp.Index > posexp && key_searWorkExp.Index < nextLabelIndex && key_searWorkExp.Value != strA0117 && key_searWorkExp.Value != strA0155)
                                    {
                                        nextLabelIndex = key_searWorkExp.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - posexp - strGzjy.Length < exprience.Length)
                                {
                                    a0155 = exprience.Substring(posexp + strGzjy.Length, nextLabelIndex - posexp - strGzjy.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    a0155 = exprience.Substring(posexp + strGzjy.Length, exprience.Length - posexp - strGzjy.Length).Replace("'", "''");
                                    if (a0155.Length > 800)
                                    {
                                        a0155 = a0155.Substring(0, 800);
                                    }
                                }
                            }
                        }
                        if (pyy_pos > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem key_searEGdegree in alKey)
                            {
                                if (key_searEGdegree.Index > pyy_pos && key_searEGdegree.Index < nextLabelIndex && key_searEGdegree.Value != strA0117)
                                {
                                    nextLabelIndex = key_searEGdegree.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - pyy_pos - strLangInfo.Length < exprience.Length)
                            {
                                a0156 = exprience.Substring(pyy_pos + strLangInfo.Length, nextLabelIndex - pyy_pos - strLangInfo.Length);
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                a0156 = exprience.Substring(pyy_pos + strLangInfo.Length, exprience.Length - pyy_pos - strLangInfo.Length);
                                if (a0156.Length > 100)
                                {
                                    a0156 = a0156.Substring(0, 100);
                                }
                            }
                        }
                        if (a0155.Trim() != "")
                        {
                            a0201 = baseInfo.GetBeginWorkYear(a0155);
                            // The company column is always derived from the work section here,
                            // because this overload reads no company label.
                            strF4 = baseInfo.GetF4(a0155);
                        }
                        if (strF4.Trim() == "")
                        {
                            strF4 = baseInfo.GetF4(getTxt);
                        }
                        {
                            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("update ZPResumeInfo set F4=@F4,A0125='" + menmberID.ToString() + "',A0201=@A0201,A0110='" + strEdu + "',F1=@strF2,F2=@F2 where ID=" + menmberID.ToString());
                            cmd.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = a0155.Replace("'", "’");
                            cmd.Parameters.AddWithValue("@F4", strF4);
                            cmd.Parameters.AddWithValue("@A0201", a0201 ?? "");
                            cmd.Parameters.AddWithValue("@F2", a0156);
                            hrdal1.ExecuteNonQuery(cmd);
                            // The content row is written by concatenating the full text with
                            // doubled quotes through hrdal, not through a parameter.
                            sql = "delete from ZPResumeInfo_3 where ResumeID=" + menmberID.ToString();
                            sql = sql + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + menmberID.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                            hrdal.ExecuteNonQuery(sql);
                        }
                    }
                    catch (System.Exception)
                    {

                    }
                    // A non-null identity returns true even when the follow-up UPDATE or content
                    // insert failed and was swallowed.
                    return true;
                }
                // A null identity from ExecuteScalar means no row was created, so the method
                // returns false.
                return false;
            }
            catch
            {
                // An exception in the save block returns false; exceptions before that block are
                // not caught by this method.
                return false;
            }
        }

        /// <summary>
        /// Variant of the first overload with the same arguments and result rules. It adds the
        /// 姓名|个人电话 layout for the name, reads the company only from 公司：, keeps up to 140 characters
        /// of job title, and writes no ID number or follow-up company.
        /// </summary>
        public bool Flag20Info1(string getTxt, string getUser, string getSubject, string getDate, string strSource)
        {
            try
            {
                bool mResult = false;
                GetBaseInfo baseInfo = new GetBaseInfo();
                // Created but not used by this method.
                ClearHtml rem = new ClearHtml();
                string str = "";
                string str1 = "";
                string strBaseInfo = "基本信息";
                string strPerSelfAppr = "自我评价";
                string strProj = "项目经验";
                string strEduDesc = "教育经历";
                string strCertif = "证书";
                string strLangInfo = "语言能力";
                string strITProf = "IT技能";
                string strTrainInfo = "培训经历";
                int posBas = baseInfo.GetMatchIndex(strBaseInfo, getTxt);
                if (posBas < 0)
                {
                    posBas = baseInfo.GetMatchIndex("个人信息", getTxt);
                }
                System.Collections.ArrayList alKey = new System.Collections.ArrayList();

                string strA0101 = "姓名";
                string strA0104 = "性别";
                string strA0117 = "居住地";
                string strA0194 = "工作年限";
                string strHK = "户口";
                string strA0184 = "目前年薪";
                string strSQA0180 = "地址";
                string strA0193 = "邮编";
                string strA0136 = "家庭电话";
                string strPhone = "移动电话";
                string strHomePage = "个人主页";
                string strA0127 = "公司电话";
                string strCall = "传呼机";
                string strA0178 = "证件类型";
                string strA0179 = "证件号";
                string strA0156 = "毕业学校";
                string strA0165 = "学历";
                string strDWPhone = "联系电话";
                string strA0107 = "年龄";
                string strGZ = "工作类型";
                string strFdegree = "教育程度";
                string strA0191 = "期望职位";
                string strYQH = "期望薪资";
                string strA0192 = "期望工作地点";
                string strA0195 = "期望行业";
                string strSpecJob = "职业专长";
                string strEmail = "电子邮箱";
                string strA0197 = "电话";
                string strHopeJob = "求职意向";
                string strA0128 = "到岗所需时间";
                string strA0151 = "出生日期";
                string strA0202 = "现住址";
                string strA0155 = "专业";
                string strA0108 = "出生年月";
                string strChusheng = "出身年月";
                string strGzjy = "工作经验";
                string strA0163 = "学历以及专业";
                string strA0199 = "E-mail";
                string strA0120 = "原籍";
                string strA0105 = "政治面貌";
                string strA0106 = "民族";
                string strA0166 = "毕业院校";
                string strPerSelfApp = "自我评价";
                string strEdudesc = "教育背景";
                string strConEdu = "教育经历";
                string strProje = "项目经验";
                string strLang3 = "语言能力";
                string strA0118 = "现居住地";
                string strMobilePhone = "手机";
                string strEmail2 = "Email";
                string strITProf1 = "IT技能";
                string strEmail3 = "电子邮件";
                string strTCJN = "特长技能";
                string strJG = "籍贯";
                string strXWhangye = "希望行业";
                string strXWdedidian = "目标地点";
                string strXWtime = "期望工资";
                string strXWzhineng = "目标职能";
                string strA0184a = "期望薪金";
                string strYingYu = "英语水平";
                string strTsJN = "技术特长";
                string strExperience = "工作经历";
                string strA0183 = "国籍";
                string strHukouDi = "户口所在地";
                string StrmarriageStaus = "婚姻状况";
                string strTrain = "教育培训";
                string strIsMarriage = "婚否";
                string strA0125 = "身高";
                string strHukou = "户籍";
                string strXWZhineng = "希望职能";
                string strLinkWay = "联系方式";
                string strA0115 = "所在地区";
                string strA0126 = "健康状况";
                // The 生日：, 公司：, 职位： and 学校： style labels include the full-width colon, so they
                // only match when the colon follows directly.
                string strBirthDay = "生日：";
                string strCompanyRK = "公司：";
                string strJobName = "职位：";
                string strSchoorlRK = "学校：";
                string strSchoolTypeRK = "学校行业：";
                string strBearTimeRK = "期望月薪：";
                string strA0201a = "期望薪水";
                int posDateRange = baseInfo.GetMatchIndex("[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\\d{3}[年./-]{0,1}[．]{0,1}\\d{0,2}[月]{0,1}", getTxt);
                int posName = baseInfo.GetMatchIndex(strA0101, getTxt);
                alKey.Add(new FlagItem(posName, strA0101));
                int posSex = baseInfo.GetMatchIndex(strA0104, getTxt);
                alKey.Add(new FlagItem(posSex, strA0104));
                int posLive = baseInfo.GetMatchIndex(strA0117, getTxt);
                alKey.Add(new FlagItem(posLive, strA0117));
                int posWorkYear = baseInfo.GetMatchIndex(strA0194, getTxt);
                alKey.Add(new FlagItem(posWorkYear, strA0194));
                int posHK = baseInfo.GetMatchIndex(strHK, getTxt);
                alKey.Add(new FlagItem(posHK, strHK));
                int posYearSalary = baseInfo.GetMatchIndex(strA0184, getTxt);
                alKey.Add(new FlagItem(posYearSalary, strA0184));
                int posAddress = baseInfo.GetMatchIndex(strSQA0180, getTxt);
                alKey.Add(new FlagItem(posAddress, strSQA0180));
                int posPostCode = baseInfo.GetMatchIndex(strA0193, getTxt);
                alKey.Add(new FlagItem(posPostCode, strA0193));
                int posPhone = baseInfo.GetMatchIndex(strPhone, getTxt);
                alKey.Add(new FlagItem(posPhone, strPhone));
                int posHomePhone = baseInfo.GetMatchIndex(strA0136, getTxt);
                alKey.Add(new FlagItem(posHomePhone, strA0136));
                int posHomePage = baseInfo.GetMatchIndex(strHomePage, getTxt);
                alKey.Add(new FlagItem(posHomePage, strHomePage));
                int posCompanyPhone = baseInfo.GetMatchIndex(strA0127, getTxt);
                alKey.Add(new FlagItem(posCompanyPhone, strA0127));
                int posCall = baseInfo.GetMatchIndex(strCall, getTxt);
                alKey.Add(new FlagItem(posCall, strCall));

                int posCardType = baseInfo.GetMatchIndex(strA0178, getTxt);
                alKey.Add(new FlagItem(posCardType, strA0178));
                int posCardNo = baseInfo.GetMatchIndex(strA0179, getTxt);
                alKey.Add(new FlagItem(posCardNo, strA0179));
                int posSchoolName = baseInfo.GetMatchIndex(strA0156, getTxt);
                alKey.Add(new FlagItem(posSchoolName, strA0156));
                int posXL = baseInfo.GetMatchIndex(strA0165, getTxt);
                alKey.Add(new FlagItem(posXL, strA0165));
                int posDWPhone = baseInfo.GetMatchIndex(strDWPhone, getTxt);
                alKey.Add(new FlagItem(posDWPhone, strDWPhone));
                int posAge = baseInfo.GetMatchIndex(strA0107, getTxt);
                alKey.Add(new FlagItem(posAge, strA0107));
                int posGZ = baseInfo.GetMatchIndex(strGZ, getTxt);
                alKey.Add(new FlagItem(posGZ, strGZ));
                int posXLf = baseInfo.GetMatchIndex(strFdegree, getTxt);
                alKey.Add(new FlagItem(posXLf, strFdegree));
                int posQWZW = baseInfo.GetMatchIndex(strA0191, getTxt);
                alKey.Add(new FlagItem(posQWZW, strA0191));
                int posYQH = baseInfo.GetMatchIndex(strYQH, getTxt);
                alKey.Add(new FlagItem(posYQH, strYQH));
                int posQWGZDD = baseInfo.GetMatchIndex(strA0192, getTxt);
                alKey.Add(new FlagItem(posQWGZDD, strA0192));
                int posQWHY = baseInfo.GetMatchIndex(strA0195, getTxt);
                alKey.Add(new FlagItem(posQWHY, strA0195));
                int posZYZC = baseInfo.GetMatchIndex(strSpecJob, getTxt);
                alKey.Add(new FlagItem(posZYZC, strSpecJob));
                int posEmail = baseInfo.GetMatchIndex(strEmail, getTxt);
                alKey.Add(new FlagItem(posEmail, strEmail));
                int posA0197 = baseInfo.GetMatchIndex(strA0197, getTxt);
                alKey.Add(new FlagItem(posA0197, strA0197));
                int posQZYX = baseInfo.GetMatchIndex(strHopeJob, getTxt);
                alKey.Add(new FlagItem(posQZYX, strHopeJob));
                int posMatchTime = baseInfo.GetMatchIndex(strA0128, getTxt);
                alKey.Add(new FlagItem(posMatchTime, strA0128));
                int posBirthDay = baseInfo.GetMatchIndex(strA0151, getTxt);
                alKey.Add(new FlagItem(posBirthDay, strA0151));
                int posXZZ = baseInfo.GetMatchIndex(strA0202, getTxt);
                alKey.Add(new FlagItem(posXZZ, strA0202));
                int posMajor = baseInfo.GetMatchIndex(strA0155, getTxt);
                alKey.Add(new FlagItem(posMajor, strA0155));
                int posBirthYear = baseInfo.GetMatchIndex(strA0108, getTxt);
                alKey.Add(new FlagItem(posBirthYear, strA0108));
                int posCsyn = baseInfo.GetMatchIndex(strChusheng, getTxt);
                alKey.Add(new FlagItem(posCsyn, strChusheng));
                int posEduMajor = baseInfo.GetMatchIndex(strA0163, getTxt);
                alKey.Add(new FlagItem(posEduMajor, strA0163));
                int posEmail2 = baseInfo.GetMatchIndex(strA0199, getTxt);
                alKey.Add(new FlagItem(posEmail2, strA0199));
                int posYuanjia = baseInfo.GetMatchIndex(strA0120, getTxt);
                alKey.Add(new FlagItem(posYuanjia, strA0120));
                int posZzmm = baseInfo.GetMatchIndex(strA0105, getTxt);
                alKey.Add(new FlagItem(posZzmm, strA0105));
                int posMinzu = baseInfo.GetMatchIndex(strA0106, getTxt);
                alKey.Add(new FlagItem(posMinzu, strA0106));
                int posBysh = baseInfo.GetMatchIndex(strA0166, getTxt);
                alKey.Add(new FlagItem(posBysh, strA0166));
                int posZWPJ = baseInfo.GetMatchIndex(strPerSelfApp, getTxt);
                alKey.Add(new FlagItem(posZWPJ, strPerSelfApp));
                int posJyeduDesc = baseInfo.GetMatchIndex(strEdudesc, getTxt);
                alKey.Add(new FlagItem(posJyeduDesc, strEdudesc));
                int posyxjl = baseInfo.GetMatchIndex(strConEdu, getTxt);
                alKey.Add(new FlagItem(posyxjl, strConEdu));
                int posProje = baseInfo.GetMatchIndex(strProje, getTxt);
                alKey.Add(new FlagItem(posProje, strProje));
                int posYY = baseInfo.GetMatchIndex(strLang3, getTxt);
                alKey.Add(new FlagItem(posYY, strLang3));
                int posXZD = baseInfo.GetMatchIndex(strA0118, getTxt);
                alKey.Add(new FlagItem(posXZD, strA0118));
                int posMobilePhone = baseInfo.GetMatchIndex(strMobilePhone, getTxt);
                alKey.Add(new FlagItem(posMobilePhone, strMobilePhone));
                int posEmail21 = getTxt.ToLower().IndexOf("email");
                alKey.Add(new FlagItem(posEmail21, strEmail2));
                int posEmail3 = getTxt.ToLower().IndexOf("it技能");
                alKey.Add(new FlagItem(posEmail3, strITProf1));
                int posEmail31 = baseInfo.GetMatchIndex(strEmail3, getTxt);
                alKey.Add(new FlagItem(posEmail31, strEmail3));
                int posTCJN = baseInfo.GetMatchIndex(strTCJN, getTxt);
                alKey.Add(new FlagItem(posTCJN, strTCJN));
                int posJG = baseInfo.GetMatchIndex(strJG, getTxt);
                alKey.Add(new FlagItem(posJG, strJG));
                int posXWhangye = baseInfo.GetMatchIndex(strXWhangye, getTxt);
                alKey.Add(new FlagItem(posXWhangye, strXWhangye));
                int posXWdedidian = baseInfo.GetMatchIndex(strXWdedidian, getTxt);
                alKey.Add(new FlagItem(posXWdedidian, strXWdedidian));
                int posXWtime = baseInfo.GetMatchIndex(strXWtime, getTxt);
                alKey.Add(new FlagItem(posXWtime, strXWtime));
                int posXWzhineng = baseInfo.GetMatchIndex(strXWzhineng, getTxt);
                alKey.Add(new FlagItem(posXWzhineng, strXWzhineng));
                int posXWxj = baseInfo.GetMatchIndex(strA0184a, getTxt);
                alKey.Add(new FlagItem(posXWxj, strA0184a));
                int posYingYu = baseInfo.GetMatchIndex(strYingYu, getTxt);
                alKey.Add(new FlagItem(posYingYu, strYingYu));
                int posTsJN = baseInfo.GetMatchIndex(strTsJN, getTxt);
                alKey.Add(new FlagItem(posTsJN, strTsJN));
                int posWorkjj = -1;
                int posexp = -1;
                // The heading search before the first date range is the same as in the first
                // overload, including the six four-character alternatives.
                if (posDateRange > 0)
                {
                    posWorkjj = getTxt.Substring(0, posDateRange).LastIndexOf(strExperience);
                    if (posWorkjj == -1)
                    {
                        posWorkjj = getTxt.Substring(0, posDateRange).LastIndexOf("工作经验");
                        if (posWorkjj == -1)
                        {
                            string[] sexp = { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                            for (int ij = 0; ij < 6; ij++)
                            {
                                int expij = getTxt.Substring(0, posDateRange).LastIndexOf(sexp[ij]);
                                if (expij > 0)
                                {
                                    posWorkjj = expij;
                                    break;
                                }
                            }
                        }
                    }
                    posexp = posWorkjj;
                }
                if (posWorkjj == -1)
                {
                    posWorkjj = getTxt.LastIndexOf(strExperience);
                }
                alKey.Add(new FlagItem(posWorkjj, strExperience));

                if (posexp == -1)
                {
                    if (posQZYX > 0)
                    {
                        posexp = getTxt.IndexOf(strGzjy, posQZYX);
                        alKey.Add(new FlagItem(posexp, strGzjy));
                    }
                    else
                    {
                        posexp = getTxt.LastIndexOf(strGzjy);
                        alKey.Add(new FlagItem(posexp, strGzjy));
                    }
                }
                int posA0183 = baseInfo.GetMatchIndex(strA0183, getTxt);
                alKey.Add(new FlagItem(posA0183, strA0183));
                int posHukouDi = baseInfo.GetMatchIndex(strHukouDi, getTxt);
                alKey.Add(new FlagItem(posHukouDi, strHukouDi));
                int posmarriageStaus = baseInfo.GetMatchIndex(StrmarriageStaus, getTxt);
                alKey.Add(new FlagItem(posmarriageStaus, StrmarriageStaus));
                int posPXJY = baseInfo.GetMatchIndex(strTrain, getTxt);
                alKey.Add(new FlagItem(posPXJY, strTrain));
                int posIsMarriage = baseInfo.GetMatchIndex(strIsMarriage, getTxt);
                alKey.Add(new FlagItem(posIsMarriage, strIsMarriage));
                int posA0125 = baseInfo.GetMatchIndex(strA0125, getTxt);
                alKey.Add(new FlagItem(posA0125, strA0125));
                int posHukou = baseInfo.GetMatchIndex(strHukou, getTxt);
                alKey.Add(new FlagItem(posHukou, strHukou));
                int posXWZhineng = baseInfo.GetMatchIndex(strXWZhineng, getTxt);
                alKey.Add(new FlagItem(posXWZhineng, strXWZhineng));
                int posLinkWay = baseInfo.GetMatchIndex(strLinkWay, getTxt);
                alKey.Add(new FlagItem(posLinkWay, strLinkWay));
                int posQuyu = baseInfo.GetMatchIndex(strA0115, getTxt);
                alKey.Add(new FlagItem(posQuyu, strA0115));
                int posHealth = baseInfo.GetMatchIndex(strA0126, getTxt);
                alKey.Add(new FlagItem(posHealth, strA0126));
                int posBirthDay2 = baseInfo.GetMatchIndex(strBirthDay, getTxt);
                alKey.Add(new FlagItem(posBirthDay2, strBirthDay));
                int posCompanyRK = baseInfo.GetMatchIndex(strCompanyRK, getTxt);
                alKey.Add(new FlagItem(posCompanyRK, strCompanyRK));
                int posJobName = baseInfo.GetMatchIndex(strJobName, getTxt);
                alKey.Add(new FlagItem(posJobName, strJobName));
                int posSchoorlRK = baseInfo.GetMatchIndex(strSchoorlRK, getTxt);
                alKey.Add(new FlagItem(posSchoorlRK, strSchoorlRK));
                int posSchoolTypeRK = baseInfo.GetMatchIndex(strSchoolTypeRK, getTxt);
                alKey.Add(new FlagItem(posSchoolTypeRK, strSchoolTypeRK));
                int posBearTimeRK = baseInfo.GetMatchIndex(strBearTimeRK, getTxt);
                alKey.Add(new FlagItem(posBearTimeRK, strBearTimeRK));
                int posForecastRK = baseInfo.GetMatchIndex(strA0201a, getTxt);
                alKey.Add(new FlagItem(posForecastRK, strA0201a));
                string strMan = "男";
                string strWoman = "女";
                int manIndex = baseInfo.GetMatchIndex(strMan, getTxt);
                int womanIndex = baseInfo.GetMatchIndex(strWoman, getTxt);
                string strSex = "";
                if (manIndex > 0 && womanIndex == -1)
                {
                    strSex = strMan;
                    posSex = manIndex - strA0104.Length;
                }
                else if (womanIndex > 0 && manIndex == -1)
                {
                    strSex = strWoman;
                    posSex = womanIndex - strA0104.Length;
                }
                else if (manIndex != -1 && womanIndex != -1 && manIndex < womanIndex)
                {
                    strSex = "男";
                }
                else if (manIndex != -1 && womanIndex != -1 && womanIndex < manIndex)
                {
                    strSex = "女";
                }
                else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    strSex = "男";
                }
                else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    strSex = "女";
                }
                string a0101 = "";
                // 姓名|个人电话 marks a layout where the name follows that combined header; it is
                // checked before the ordinary name label.
                int posNum = getTxt.IndexOf("姓名|个人电话");
                if (posNum > 0)
                {
                    // The label is 7 characters long, so the three characters after it are taken
                    // and every digit 1 is removed, so a two-character name followed by a number
                    // starting with 1 loses that digit.
                    a0101 = getTxt.Substring(posNum + 7, 3).Replace("1", "").ToString();
                    // posName is set to -1 so the phone and email searches below scan the whole
                    // text and the 户口 branch is not limited by the name position.
                    posName = -1;
                }
                else if (posName >= 0)
                {
                    int nextLabelIndex = 1000000;
                    string str3 = "";
                    foreach (FlagItem key_searchName in alKey)
                    {
                        if (key_searchName.Index > posName && key_searchName.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchName.Index;
                            str3 = key_searchName.Value;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posName - strA0101.Length)
                    {
                        a0101 = getTxt.Substring(posName + strA0101.Length, nextLabelIndex - posName - strA0101.Length).Replace("：", "").Replace(":", "");
                    }
                    if (a0101.Length > 3 && str3 != "性别")
                    {
                        a0101 = a0101.Substring(0, 3);
                    }
                    else if (str3 == "性别" && a0101.Length > 30)
                    {
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        a0101 = regex.Match(getTxt).Groups[0].Value;
                        if (a0101.Trim() != "")
                        {
                            a0101 = a0101.Substring(0, a0101.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                else
                {
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{3}");
                    a0101 = regex.Match(getTxt).Groups[0].Value;
                    if (a0101.Trim() != "")
                    {
                        if (getSubject.IndexOf(a0101) < 0)
                        {
                            a0101 = "";
                        }
                    }
                    if (a0101 == "")
                    {
                        System.Text.RegularExpressions.Regex regex1 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}[男女]{1}[/,]{0,1}[0-9]{2}岁[\)）]{1}");
                        a0101 = regex1.Match(getTxt).Groups[0].Value;
                        if (a0101.Trim() != "")
                        {
                            if (a0101.IndexOf("（") > 0)
                            {
                                a0101 = a0101.Substring(0, a0101.IndexOf("（"));
                            }
                            else if (a0101.IndexOf("(") > 0)
                            {
                                a0101 = a0101.Substring(0, a0101.IndexOf("("));
                            }
                        }
                    }
                }
                // Trim is used here, so a name made only of spaces also triggers the fallback
                // patterns.
                if (a0101.Trim() == "")
                {
                    System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{6,7}工作经验\|[男,女]+\|");
                    string strM = rex.Match(getTxt).Groups[0].Value;
                    if (strM.Trim() != "" && strM.Length > 5)
                    {
                        a0101 = strM.Substring(0, 3);
                        if (getSubject.IndexOf(a0101) < 0)
                        {
                            a0101 = strM.Substring(1, 2);
                            if (getSubject.IndexOf(a0101) < 0)
                            {
                                a0101 = strM.Substring(0, 2);
                                if (getSubject.IndexOf(a0101) < 0)
                                {
                                    a0101 = strM.Substring(0, 3);
                                }
                            }
                        }
                    }
                    else
                    {
                        System.Text.RegularExpressions.Regex rex1 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}应届毕业生\|[男,女]+\|");
                        strM = rex1.Match(getTxt).Groups[0].Value;
                        if (strM.Trim() != "" && strM.Length > 5)
                        {
                            a0101 = strM.Substring(0, 3);
                            if (getSubject.IndexOf(a0101) < 0)
                            {
                                a0101 = strM.Substring(1, 2);
                                if (getSubject.IndexOf(a0101) < 0)
                                {
                                    a0101 = strM.Substring(0, 2);
                                    if (getSubject.IndexOf(a0101) < 0)
                                    {
                                        a0101 = strM.Substring(0, 3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            System.Text.RegularExpressions.Regex rex11 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}匹配度：");
                            strM = rex11.Match(getTxt).Groups[0].Value;
                            if (strM.Trim() != "" && strM.Length > 5)
                            {
                                a0101 = strM.Substring(0, 3);
                                if (getSubject.IndexOf(a0101) < 0)
                                {
                                    a0101 = strM.Substring(0, 2);
                                    if (getSubject.IndexOf(a0101) < 0)
                                    {
                                        a0101 = strM.Substring(0, 3);
                                    }
                                }
                            }
                        }
                    }
                    // The family-name patterns and the subject fallback are the same as in the
                    // first overload.
                    if (a0101.Trim() == "")
                    {
                        System.Text.RegularExpressions.Regex regexx3 = new System.Text.RegularExpressions.Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{2}");
                        a0101 = regexx3.Match(getSubject).Groups[0].Value;
                        if (a0101.Trim() == "")
                        {
                            System.Text.RegularExpressions.Regex regexx2 = new System.Text.RegularExpressions.Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{1}");
                            a0101 = regexx2.Match(getSubject).Groups[0].Value;
                        }
                        if (a0101.Trim() == "" && getSubject.Length < 80)
                        {
                            a0101 = getSubject.Replace(".docx", "").Replace(".html", "").Replace(".html", "").Replace(".doc", "");
                        }
                    }
                }
                string a0111 = "";
                string a0151 = "";
                if (posBirthDay > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posBirthDay && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posBirthDay - strA0151.Length)
                    {
                        a0151 = getTxt.Substring(posBirthDay + strA0151.Length, nextLabelIndex - posBirthDay - strA0151.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posBirthYear > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posBirthYear && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posBirthYear - strA0108.Length)
                    {
                        a0151 = getTxt.Substring(posBirthYear + strA0108.Length, nextLabelIndex - posBirthYear - strA0108.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posCsyn > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posCsyn && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posCsyn - strChusheng.Length)
                    {
                        a0151 = getTxt.Substring(posCsyn + strChusheng.Length, nextLabelIndex - posCsyn - strChusheng.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posBirthDay2 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posBirthDay2 && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posBirthDay2 - strBirthDay.Length)
                    {
                        a0151 = getTxt.Substring(posBirthDay2 + strBirthDay.Length, nextLabelIndex - posBirthDay2 - strBirthDay.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posAge > 0)
                {
                    System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"年龄[：:]{0,1}[0-9]{2}");
                    a0151 = rex.Match(getTxt).Groups[0].Value;
                    if (a0151.Trim() != "")
                    {
                        a0151 = a0151.Substring(a0151.Length - 2, 2);
                    }
                }
                else
                {
                    a0151 = baseInfo.getBirthForOther(getTxt);
                }
                if (a0151.Length > 12)
                {
                    a0151 = a0151.Substring(0, 12);
                }
                // With posName cleared by the combined-header branch, phone and email are always
                // searched in the whole text.
                string SQA0180 = "";
                if (posName > 0)
                {
                    SQA0180 = Getphone51job(getTxt.Substring(posName, getTxt.Length - posName));
                }
                if (SQA0180.Trim() == "")
                {
                    SQA0180 = GetphoneZhaoPin1(getTxt);
                    if (SQA0180.Trim() == "")
                    {
                        SQA0180 = Getphone51job(getTxt);
                    }
                }
                string strMyEmail = "";
                if (posName > 0)
                {
                    strMyEmail = baseInfo.getEmail(getTxt.Substring(posName, getTxt.Length - posName));
                }
                else
                {
                    strMyEmail = baseInfo.getEmail(getTxt);
                }
                if (strMyEmail != "")
                {
                    strMyEmail = strMyEmail.ToLower().Replace(".comm", ".com");
                    if (strMyEmail.IndexOf("电子邮件") >= 0)
                    {
                        int pFindEmail = strMyEmail.IndexOf("电子邮件");
                        strMyEmail = strMyEmail.Substring(pFindEmail + 4, strMyEmail.Length - pFindEmail - 4);
                    }
                    else if (strMyEmail.IndexOf("邮箱") >= 0)
                    {
                        int pFindEmail = strMyEmail.IndexOf("邮箱");
                        strMyEmail = strMyEmail.Substring(pFindEmail + 2, strMyEmail.Length - pFindEmail - 2);
                    }
                    else if (strMyEmail.IndexOf("e-mail") >= 0)
                    {
                        int pFindEmail = strMyEmail.IndexOf("e-mail");
                        strMyEmail = strMyEmail.Substring(pFindEmail + 6, strMyEmail.Length - pFindEmail - 6);
                    }
                    if (strMyEmail.Length > 100)
                    {
                        strMyEmail = strMyEmail.Substring(0, 100);
                    }
                }
                // The duplicate check uses the same six values as the first overload, so it must
                // follow the email and phone extraction.
                MyHRDAL.THRDAL hrdal1 = new MyHRDAL.THRDAL();
                int m1 = AnalyMain.CheckSameResumeBy_A0122_A0118_A0101_A0102_A0103_Condition(strMyEmail, SQA0180, a0101, strSex, a0151, getSubject);
                if (m1 > 0)
                {
                    SameResume = true;
                    SameResumeID = m1;
                    return true;
                }
                string a0122 = "";
                if (getTxt.IndexOf("未婚") > 0)
                {
                    a0122 = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    a0122 = "已婚";
                }
                string a0112 = "";
                if (posLive > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posLive && key_searchB.Index < nextLabelIndex && key_searchB.Value != "地址")
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posLive - strA0117.Length)
                    {
                        a0112 = getTxt.Substring(posLive + strA0117.Length, nextLabelIndex - posLive - strA0117.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posXZZ > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posXZZ && key_searchB.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - posXZZ - strA0202.Length)
                    {
                        a0112 = getTxt.Substring(posXZZ + strA0202.Length, nextLabelIndex - posXZZ - strA0202.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Residence has the same 50-character limit, after which only two characters are
                // kept.
                if (a0112.Length > 50)
                {
                    a0112 = a0112.Substring(0, 2);
                }
                string A0177 = "";
                A0177 = GetnianxianJob(getTxt);
                if (A0177.Trim() == "" && posWorkYear > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchWorkYears in alKey)
                    {
                        if (key_searchWorkYears.Index > posWorkYear && key_searchWorkYears.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchWorkYears.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0177 = getTxt.Substring(posWorkYear + strA0194.Length, nextLabelIndex - posWorkYear - strA0194.Length).Replace("：", "").Replace(":", "");
                        if (A0177.Length > 50)
                        {
                            A0177 = A0177.Substring(0, 49);
                        }
                    }
                }
                if (A0177.Trim() == "")
                {
                    string strszds = "在读学生";
                    string strgrzd1 = "应届毕业生";
                    string strgrzd2 = "一年以上";
                    string strgrzd3 = "二年以上";
                    string strgrzd4 = "三年以上";
                    string strgrzd5 = "五年以上";
                    string strgrzd6 = "八年以上";
                    string strgrzd7 = "十年以上";
                    string strgrzd8 = "一年半";
                    string strgrzd9 = "一年";
                    string strgrzd10 = "二年半";
                    string strgrzd11 = "二年";
                    string strgrzd12 = "三年半";
                    string strgrzd13 = "三年";
                    string strgrzd14 = "四年半";
                    string strgrzd15 = "四年";
                    string strgrzd16 = "五年半";
                    string strgrzd17 = "五年";
                    string strgrzd18 = "半年";
                    string strgrzd19 = "1年以上";
                    string strgrzd20 = "2年以上";
                    string strgrzd21 = "3年以上";
                    string[] menuitem = { strszds,
                                         strgrzd1,strgrzd2,strgrzd3,strgrzd4,strgrzd5,strgrzd6,strgrzd7,strgrzd8,strgrzd9,strgrzd10,
                                         strgrzd11,strgrzd12,strgrzd13,strgrzd14,strgrzd15,strgrzd16,strgrzd17,strgrzd18,strgrzd19,strgrzd20,strgrzd21
                    };
                    for (int ij = 0; ij < menuitem.Length; ij++)
                    {
                        if (baseInfo.GetMatchIndex(menuitem[ij].ToString(), getTxt) > 0)
                        {
                            A0177 = menuitem[ij].Trim().ToString();
                            break;
                        }
                    }
                }
                string a0109 = "";
                string strEdu = "";
                if (posYearSalary > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchNH in alKey)
                    {
                        if (key_searchNH.Index > posYearSalary && key_searchNH.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchNH.Index;
                        }
                    }
                    if ((nextLabelIndex - posYearSalary - strA0184.Length) < getTxt.Length)
                    {
                        a0109 = getTxt.Substring(posYearSalary + strA0184.Length, nextLabelIndex - posYearSalary - strA0184.Length).Replace("：", "").Replace(":", "");
                        if (a0109.Length > 50)
                        {
                            a0109 = a0109.Substring(0, 50);
                        }
                    }
                }
                strEdu = "";
                if (posJyeduDesc > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posJyeduDesc && key_searchB.Index < nextLabelIndex && key_searchB.Value != "专业" && key_searchB.Value != "毕业院校")
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if ((nextLabelIndex - posJyeduDesc - strEdudesc.Length) < getTxt.Length)
                    {
                        strEdu = getTxt.Substring(posJyeduDesc + strEdudesc.Length, nextLabelIndex - posJyeduDesc - strEdudesc.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strEdu = getTxt.Substring(posJyeduDesc + strEdudesc.Length, getTxt.Length - posJyeduDesc - strEdudesc.Length).Replace("'", "''");
                        if (strEdu.Length > 400)
                        {
                            strEdu = strEdu.Substring(0, 400);
                        }
                    }
                }
                else if (posyxjl > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posyxjl && key_searchB.Index < nextLabelIndex && key_searchB.Value != "专业")
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if ((nextLabelIndex - posyxjl - strConEdu.Length) < getTxt.Length)
                    {
                        strEdu = getTxt.Substring(posyxjl + strConEdu.Length, nextLabelIndex - posyxjl - strConEdu.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strEdu = getTxt.Substring(posyxjl + strConEdu.Length, getTxt.Length - posyxjl - strConEdu.Length).Replace("'", "''");
                        if (strEdu.Length > 400)
                        {
                            strEdu = strEdu.Substring(0, 400);
                        }
                    }
                }
                else if (posPXJY > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchB in alKey)
                    {
                        if (key_searchB.Index > posPXJY && key_searchB.Index < nextLabelIndex && key_searchB.Value != "专业")
                        {
                            nextLabelIndex = key_searchB.Index;
                        }
                    }
                    if ((nextLabelIndex - posPXJY - strTrain.Length) < getTxt.Length)
                    {
                        strEdu = getTxt.Substring(posPXJY + strTrain.Length, nextLabelIndex - posPXJY - strTrain.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        strEdu = getTxt.Substring(posPXJY + strTrain.Length, getTxt.Length - posPXJY - strTrain.Length).Replace("'", "''");
                        if (strEdu.Length > 400)
                        {
                            strEdu = strEdu.Substring(0, 400);
                        }
                    }
                }
                strEdu = strEdu.Replace("'", "''");
                string SQA0165 = "";
                if (strEdu != "")
                {
                    SQA0165 = baseInfo.getXueLiWgx2(strEdu);
                }
                if (SQA0165 == "" || SQA0165 == "未填写")
                {
                    SQA0165 = baseInfo.getXueLiWgx2(getTxt);
                }
                if (SQA0165 == "" || SQA0165 == "未填写")
                {
                    if (posEduMajor > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posEduMajor && key_searchfdgg.Index < nextLabelIndex && key_searchfdgg.Value != strA0155)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            SQA0165 = getTxt.Substring(posEduMajor + strA0163.Length, nextLabelIndex - posEduMajor - strA0163.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (posXL > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posXL && key_searchfdgg.Index < nextLabelIndex)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        if ((nextLabelIndex - posXL - strA0165.Length) < getTxt.Length)
                        {
                            SQA0165 = getTxt.Substring(posXL + strA0165.Length, nextLabelIndex - posXL - strA0165.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    if (SQA0165.Length > 20)
                    {
                        SQA0165 = "";
                    }
                }
                string WorkTime = "";
                string dateNow = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (posPhone > 0 && SQA0180.Trim() == "")
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posPhone && key_searchfdgg.Index < nextLabelIndex && key_searchfdgg.Value != "电话")
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if ((nextLabelIndex - posPhone - strPhone.Length) < getTxt.Length)
                    {
                        SQA0180 = getTxt.Substring(posPhone + strPhone.Length, nextLabelIndex - posPhone - strPhone.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        SQA0180 = getTxt.Substring(posPhone + strPhone.Length, getTxt.Length - posPhone - strPhone.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (SQA0180.Trim() == "")
                {
                    if (posDWPhone > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posDWPhone && key_searchfdgg.Index < nextLabelIndex && key_searchfdgg.Value != strA0197)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || (nextLabelIndex - posDWPhone - strDWPhone.Length) > getTxt.Length)
                        {
                            SQA0180 = getTxt.Substring(posDWPhone + strDWPhone.Length, Math.Min(8, getTxt.Length - posDWPhone - strDWPhone.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            SQA0180 = getTxt.Substring(posDWPhone + strDWPhone.Length, nextLabelIndex - posDWPhone - strDWPhone.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (posA0197 > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posA0197 && key_searchfdgg.Index < nextLabelIndex)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || (nextLabelIndex - posA0197 - strA0197.Length) > getTxt.Length)
                        {
                            SQA0180 = getTxt.Substring(posA0197 + strA0197.Length, Math.Min(8, getTxt.Length - posA0197 - strA0197.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            SQA0180 = getTxt.Substring(posA0197 + strA0197.Length, nextLabelIndex - posA0197 - strA0197.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (posMobilePhone > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem key_searchfdgg in alKey)
                        {
                            if (key_searchfdgg.Index > posMobilePhone && key_searchfdgg.Index < nextLabelIndex)
                            {
                                nextLabelIndex = key_searchfdgg.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || (nextLabelIndex - posMobilePhone - strMobilePhone.Length) > getTxt.Length)
                        {
                            SQA0180 = getTxt.Substring(posMobilePhone + strMobilePhone.Length, Math.Min(11, getTxt.Length - posMobilePhone - strMobilePhone.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            SQA0180 = getTxt.Substring(posMobilePhone + strMobilePhone.Length, nextLabelIndex - posMobilePhone - strMobilePhone.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                // Phone normalisation matches the first overload: over 20 characters starting with
                // 1 keeps 11, other long values are dropped, short ones lose non-Latin characters
                // and letters.
                if (SQA0180.Length > 20 && SQA0180.Substring(0, 1) == "1")
                {
                    SQA0180 = SQA0180.Substring(0, 11);
                }
                else if (SQA0180.Length > 20)
                {
                    SQA0180 = "";
                }
                else
                {
                    SQA0180 = System.Text.RegularExpressions.Regex.Replace(SQA0180, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");
                }
                string A0117 = "";
                if (posHukouDi > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posHukouDi && key_searchfdgg.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || (nextLabelIndex - posHukouDi - strHukouDi.Length) > getTxt.Length || (nextLabelIndex - posHukouDi - strHukouDi.Length) < 0)
                    {
                        A0117 = getTxt.Substring(posHukouDi + strHukouDi.Length, Math.Min(4, getTxt.Length - posHukouDi - strHukouDi.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        A0117 = getTxt.Substring(posHukouDi + strHukouDi.Length, nextLabelIndex - posHukouDi - strHukouDi.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posHK > 0 && posHK > posName)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posHK && key_searchfdgg.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0117 = getTxt.Substring(posHK + strHK.Length, nextLabelIndex - posHK - strHK.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posYuanjia > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posYuanjia && key_searchfdgg.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0117 = getTxt.Substring(posYuanjia + strA0120.Length, nextLabelIndex - posYuanjia - strA0120.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posJG > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posJG && key_searchfdgg.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0117 = getTxt.Substring(posJG + strJG.Length, nextLabelIndex - posJG - strJG.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (posHukou > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchfdgg in alKey)
                    {
                        if (key_searchfdgg.Index > posHukou && key_searchfdgg.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchfdgg.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0117 = getTxt.Substring(posHukou + strHukou.Length, nextLabelIndex - posHukou - strHukou.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (A0117.Length > 100)
                {
                    A0117 = A0117.Substring(0, 2);
                }

                // The value layout matches the first overload, so the same positional column
                // mapping applies.
                string strValue = "'" + a0101.Replace("'", "''") + "','" + strSex + "','" + EscapeSql(a0151) + "','" + EscapeSql(a0112) + "','" + EscapeSql(a0109) + "'";
                strValue = strValue + ",'','" + EscapeSql(strMyEmail) + "','" + WorkTime + "','" + dateNow + "','" + EscapeSql(SQA0180) + "'";
                str = strValue + ",'" + EscapeSql(A0177) + "','" + EscapeSql(A0117) + "','" + a0111 + "','" + EscapeSql(SQA0165) + "'";
                string a0201 = "";
                if (posXWzhineng < 0)
                {
                    posXWzhineng = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                string a0203 = "";
                string a0202 = "";
                string a0205 = "";
                string a0204 = "";
                if (posXWdedidian > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posXWdedidian && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0202 = getTxt.Substring(posXWdedidian + strXWdedidian.Length, nextLabelIndex - posXWdedidian - strXWdedidian.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (posXWtime > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posXWtime && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0205 = getTxt.Substring(posXWtime + strXWtime.Length, nextLabelIndex - posXWtime - strXWtime.Length).Replace("：", "").Replace(":", "");
                    }
                    if (a0205.Length > 20)
                    {
                        a0205 = a0205.Substring(0, 20);
                    }
                }
                else if (posBearTimeRK > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posBearTimeRK && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0205 = getTxt.Substring(posBearTimeRK + strBearTimeRK.Length, nextLabelIndex - posBearTimeRK - strBearTimeRK.Length).Replace("：", "").Replace(":", "");
                    }
                    if (a0205.Length > 20)
                    {
                        a0205 = a0205.Substring(0, 20);
                    }
                }
                if (posXWzhineng > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posXWzhineng && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex - posXWzhineng - strXWzhineng.Length > 0 && nextLabelIndex - posXWzhineng - strXWzhineng.Length < getTxt.Length)
                    {
                        a0204 = getTxt.Substring(posXWzhineng + strXWzhineng.Length, nextLabelIndex - posXWzhineng - strXWzhineng.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (posXWhangye < 0 && posQWHY > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posQWHY && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - posQWHY - strA0195.Length > 0)
                    {
                        a0203 = getTxt.Substring(posQWHY + strA0195.Length, nextLabelIndex - posQWHY - strA0195.Length).Replace("：", "").Replace(":", "");
                        if (a0203.Length > 500)
                        {
                            a0203 = a0203.Substring(0, 500);
                        }
                    }
                }
                if (a0203.Length > 500)
                {
                    a0203 = a0203.Substring(0, 300);
                }
                if (posXWdedidian < 0 && posQWGZDD > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posQWGZDD && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - posQWGZDD - strA0192.Length > 0)
                    {
                        a0202 = getTxt.Substring(posQWGZDD + strA0192.Length, nextLabelIndex - posQWGZDD - strA0192.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (a0202.Length > 90)
                {
                    a0202 = a0202.Substring(0, 2);
                }
                if (posXWzhineng < 0 && posQWZW > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posQWZW && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - posQWZW - strA0191.Length > 0)
                    {
                        a0204 = getTxt.Substring(posQWZW + strA0191.Length, nextLabelIndex - posQWZW - strA0191.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (a0204.Length > 100)
                {
                    a0204 = a0204.Substring(0, 100);
                }
                string strCompany = "";
                // Only 公司： is read for the company; there is no ]公司： form and no GetF4 fallback in
                // this method.
                if (posCompanyRK > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posCompanyRK && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - posCompanyRK - strCompanyRK.Length > 0)
                    {
                        strCompany = getTxt.Substring(posCompanyRK + strCompanyRK.Length, nextLabelIndex - posCompanyRK - strCompanyRK.Length).Replace("：", "");
                        if (strCompany.Length > 99)
                        {
                            strCompany = strCompany.Substring(0, 99);
                        }
                    }
                }
                string strJob = "";
                if (posJobName > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem key_searchQwGz in alKey)
                    {
                        if (key_searchQwGz.Index > posJobName && key_searchQwGz.Index < nextLabelIndex)
                        {
                            nextLabelIndex = key_searchQwGz.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        strJob = getTxt.Substring(posJobName + strJobName.Length, nextLabelIndex - posJobName - strJobName.Length).Replace("：", "");
                        // Job titles are kept up to 140 characters here, unlike the six-character
                        // cut in the first overload.
                        if (strJob.Length > 140)
                        {
                            strJob = strJob.Substring(0, 140);
                        }
                    }
                }
                MyHRDAL.THRDAL hrdal = new MyHRDAL.THRDAL();
                try
                {
                    string strOP = "";
                    strOP = EscapeSql(getUser);
                    if (getDate == "")
                    {
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    str1 = "";
                    strValue = str1;
                    strValue = strValue + "'" + EscapeSql(a0201) + "','" + EscapeSql(a0202) + "'";
                    strValue = strValue + ",'" + EscapeSql(a0203) + "','" + EscapeSql(a0204) + "','" + EscapeSql(a0205) + "'";
                    // The value list ends with company and job; there is no ID-number value,
                    // matching the 27 columns below.
                    str1 = strValue + "," + str + ",'" + strOP + "','" + strOP + "','" + getSubject.Replace("'", "''") + "','" + getDate + "','" + getDate + "','" + a0122 + "','" + strCompany.Replace("'", "''") + "','" + strJob.Replace("'", "''") + "' ";
                    string strFiled = "";
                    strFiled = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    strFiled += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105,F4,A0206 ";
                    // Same identity round trip as the other entry points; a null result gives
                    // false.
                    string sql = "insert into ZPResumeInfo(" + strFiled + ")values(" + str1 + "); select @@IDentity";
                    //保存简历
                    object menmberID = hrdal.ExecuteScalar(sql);
                    if (!(menmberID == null))
                    {
                        mResult = true;
                        try
                        {
                            int exprience_posBa = -1;
                            int exprience_posXxjl = -1;
                            int ptrain_pos = -1;
                            int pqx_pos = -1;
                            int pyy_pos = -1;
                            int pjn_pos = -1;
                            int prez_pos = -1;
                            string exprience = "";
                            exprience = getTxt;
                            exprience_posBa = baseInfo.GetMatchIndex(strPerSelfAppr, exprience);
                            alKey.Add(new FlagItem(exprience_posBa, strPerSelfAppr));
                            exprience_posXxjl = baseInfo.GetMatchIndex(strProj, exprience);
                            alKey.Add(new FlagItem(exprience_posXxjl, strProj));
                            ptrain_pos = baseInfo.GetMatchIndex(strEduDesc, exprience);
                            if (ptrain_pos < 0)
                            {
                                strEduDesc = "教育背景";
                                ptrain_pos = baseInfo.GetMatchIndex(strEduDesc, exprience);
                                alKey.Add(new FlagItem(ptrain_pos, strEduDesc));
                            }
                            else
                            {
                                alKey.Add(new FlagItem(ptrain_pos, strEduDesc));
                            }
                            pqx_pos = baseInfo.GetMatchIndex(strCertif, exprience);
                            alKey.Add(new FlagItem(pqx_pos, strCertif));
                            // Language heading search uses the same three-step order as the first
                            // overload.
                            if (ptrain_pos > 0)
                            {
                                pyy_pos = exprience.IndexOf(strLangInfo, ptrain_pos);
                                alKey.Add(new FlagItem(pyy_pos, strLangInfo));
                            }
                            else if (posexp > 0)
                            {
                                pyy_pos = exprience.IndexOf(strLangInfo, posexp);
                                alKey.Add(new FlagItem(pyy_pos, strLangInfo));
                            }
                            else
                            {
                                pyy_pos = baseInfo.GetMatchIndex(strLangInfo, exprience);
                                alKey.Add(new FlagItem(pyy_pos, strLangInfo));
                            }
                            pjn_pos = baseInfo.GetMatchIndex(strITProf, exprience);
                            alKey.Add(new FlagItem(pjn_pos, strITProf));
                            prez_pos = baseInfo.GetMatchIndex(strTrainInfo, exprience);
                            alKey.Add(new FlagItem(prez_pos, strTrainInfo));
                            string a0155 = "";
                            string a0156 = "";
                            if (posWorkjj > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem key_searWorkExp in alKey)
                                {
                                    if (key_searWorkExp.Index > posWorkjj && key_searWorkExp.Index < nextLabelIndex && key_searWorkExp.Value != strA0117 && key_searWorkExp.Value != strA0155)
                                    {
                                        nextLabelIndex = key_searWorkExp.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - posWorkjj - strExperience.Length < exprience.Length)
                                {
                                    a0155 = exprience.Substring(posWorkjj + strExperience.Length, nextLabelIndex - posWorkjj - strExperience.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    a0155 = exprience.Substring(posWorkjj + strExperience.Length, exprience.Length - posWorkjj - strExperience.Length).Replace("'", "''");
                                    if (a0155.Length > 800)
                                    {
                                        a0155 = a0155.Substring(0, 800);
                                    }
                                }
                            }
                            else if (posexp > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem key_searWorkExp in alKey)
                                {
                                    if (key_searWorkExp.Index > posexp && key_searWorkExp.Index < nextLabelIndex && key_searWorkExp.Value != strA0117 && key_searWorkExp.Value != strA0155)
                                    {
                                        nextLabelIndex = key_searWorkExp.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - posexp - strGzjy.Length < exprience.Length)
                                {
                                    a0155 = exprience.Substring(posexp + strGzjy.Length, nextLabelIndex - posexp - strGzjy.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    a0155 = exprience.Substring(posexp + strGzjy.Length, exprience.Length - posexp - strGzjy.Length).Replace("'", "''");
                                    if (a0155.Length > 800)
                                    {
                                        a0155 = a0155.Substring(0, 800);
                                    }
                                }
                            }
                            if (pyy_pos > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem key_searEGdegree in alKey)
                                {
                                    if (key_searEGdegree.Index > pyy_pos && key_searEGdegree.Index < nextLabelIndex && key_searEGdegree.Value != strA0117)
                                    {
                                        nextLabelIndex = key_searEGdegree.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - pyy_pos - strLangInfo.Length < exprience.Length)
                                {
                                    a0156 = exprience.Substring(pyy_pos + strLangInfo.Length, nextLabelIndex - pyy_pos - strLangInfo.Length);
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    a0156 = exprience.Substring(pyy_pos + strLangInfo.Length, exprience.Length - pyy_pos - strLangInfo.Length);
                                    if (a0156.Length > 100)
                                    {
                                        a0156 = a0156.Substring(0, 100);
                                    }
                                }
                            }
                            // Only the start year is derived from the work text; the company
                            // column is not updated in this method.
                            if (a0155.Trim() != "")
                            {
                                a0201 = baseInfo.GetBeginWorkYear(a0155);
                            }
                            {
                                // The update here sets A0125, A0201, A0110, F1 and F2 and leaves
                                // F4 as inserted.
                                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("update ZPResumeInfo set A0125='" + menmberID.ToString() + "',A0201=@A0201,A0110='" + strEdu + "',F1=@strF2,F2=@F2 where ID=" + menmberID.ToString());
                                cmd.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = a0155.Replace("'", "’");
                                cmd.Parameters.AddWithValue("@A0201", a0201 ?? "");
                                cmd.Parameters.AddWithValue("@F2", a0156);
                                hrdal1.ExecuteNonQuery(cmd);
                                // Content storage matches the first overload: delete any earlier
                                // row for the ID, then insert the full text through a parameter.
                                cmd = new System.Data.SqlClient.SqlCommand("delete from ZPResumeInfo_3 where ResumeID=" + menmberID.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + menmberID.ToString() + ",@Content)");
                                cmd.Parameters.Add("@Content", System.Data.SqlDbType.Text).Value = getTxt.Replace("'", "’");
                                hrdal1.ExecuteNonQuery(cmd);
                            }
                        }
                        catch (System.Exception)
                        {

                        }
                    }
                    else
                    {
                        mResult = false;
                    }
                }
                catch
                {
                    mResult = false;
                }
                // True when the insert returned an identity, false when the save block failed; a
                // duplicate returned true earlier.
                return mResult;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Writes a job title into str2 only when the text contains 职位 followed by 4–10 characters
        /// from letters, CJK characters, colons, brackets, dots, ~ or ]; otherwise the caller's
        /// value is left unchanged. Example: 职位：销售经理 gives ：销售经理, whose colon the caller does not
        /// strip.
        /// </summary>
        public void Get51jobA0206(string getTxt, ref string str2)
        {
            string strGQYJ = "";
            System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"职位[\]~:：a-zA-Z\u4e00-\u9fa5\（\）.\(\)]{4,10}");
            strGQYJ = rex.Match(getTxt).Groups[0].Value;
            if (strGQYJ.Trim() != "")
            {
                // Every occurrence of 职位 is removed from the match, not only the leading one.
                str2 = strGQYJ.Replace(@"职位", "");
            }
        }


        /// <summary>
        /// Returns the first of three forms found: a one- or two-character count followed by 年工作经验,
        /// returned whole; 工作年限 with an optional colon and count, returned without label and colon;
        /// or a four-digit year, month and 毕业. Example: 工作年限：5年 gives 5年; empty when none match.
        /// </summary>
        private string GetnianxianJob(string getTxt)
        {
            ClearHtml rem = new ClearHtml();
            string mResult = "";
            System.Text.RegularExpressions.Regex rex01 = new System.Text.RegularExpressions.Regex(@"[一二三四五六七八九十0-9]{1,2}年工作经验");
            mResult = rex01.Match(getTxt).Groups[0].Value;
            if (mResult.Trim() != "")
            {
                return mResult;
            }
            System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");
            mResult = rex.Match(getTxt).Groups[0].Value;
            if (mResult.Trim() != "")
            {
                return mResult.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }
            // The graduation form returns the whole match, so a graduation date can take the place
            // of a work-year value.
            System.Text.RegularExpressions.Regex rex1 = new System.Text.RegularExpressions.Regex(@"[0-9]{4}年[0-9]{1,2}月毕业");
            return rex1.Match(getTxt).Groups[0].Value;

        }

        /// <summary>
        /// Returns the first 11-digit run that starts with 1 followed by 3, 5, 6, 7 or 8, or an
        /// empty string; the run may sit inside a longer digit sequence since no boundaries are
        /// required.
        /// </summary>
        private string Getphone51job(string getTxt)
        {
            ClearHtml rem = new ClearHtml();
            System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"1[35678]{1}[0-9]{9}");
            string mResult = rex.Match(getTxt).Groups[0].Value;

            return mResult;
        }
        /// <summary>
        /// Tries three increasingly loose phone forms and stops at the first match: a number
        /// followed by (手机) in either bracket style, then 手机 with an optional colon before the
        /// number, then 电话 with an optional colon. Labels, colons and brackets are stripped so only
        /// the 11 digits remain; empty when none match.
        /// </summary>
        private string GetphoneZhaoPin1(string getTxt)
        {
            ClearHtml rem = new ClearHtml();
            string mResult = "";
            System.Text.RegularExpressions.Regex rex02 = new System.Text.RegularExpressions.Regex(@"1[35678]{1}[0-9]{9}[\(（]{1}手机[\)）]{1}");
            mResult = rex02.Match(getTxt).Groups[0].Value.Replace("(", "").Replace(")", "").Replace("（", "").Replace("）", "").Replace("手机","");
            if (mResult.Trim() == "")
            {
                System.Text.RegularExpressions.Regex rex03 = new System.Text.RegularExpressions.Regex(@"手机[：:]{0,1}1[35678]{1}[0-9]{9}");
                mResult = rex03.Match(getTxt).Groups[0].Value.Replace("：", "").Replace(":", "").Replace("手机","");
                if (mResult.Trim() == "") 
                {
                    System.Text.RegularExpressions.Regex rex04 = new System.Text.RegularExpressions.Regex(@"电话[：:]{0,1}1[35678]{1}[0-9]{9}");
                    mResult = rex04.Match(getTxt).Groups[0].Value.Replace("：", "").Replace(":", "").Replace("电话", ""); 
                }
            }
            return mResult;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string. Example: a'b becomes a''b.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
