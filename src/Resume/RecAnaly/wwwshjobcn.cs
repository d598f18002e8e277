/*
 * Parses the plain text of one résumé by finding known Chinese field labels, cutting each value
 * out of the text between its label and the next label found after it, and saving the result as a
 * new ZPResumeInfo row. Both Flag20Info overloads follow the same path. They record every label
 * position in a list of FlagItem entries, derive each field from that shared list, and run a
 * duplicate check that can end the call early through SameResume and SameResumeID. They then
 * insert the row, add section headers to the list to cut the work-experience and language text for
 * a follow-up update, and store a full-text copy in ZPResumeInfo_3. GetnianxianJob, Getphone51job
 * and SqlText are the regex and quoting helpers the two overloads share.
 */
using MyHRDAL;
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// www.shjob.cn格式简历格式匹配
    /// </summary>
    public class wwwshjobcn
    {
        /// <summary>
        /// Set to true only on the duplicate path of either Flag20Info overload, and nothing in
        /// this class sets it back to false. A true return from Flag20Info means either that a new
        /// row was inserted or that a duplicate was found, and this field is what tells the two
        /// apart, so a caller should read it right after the call that returned.
        /// </summary>
        public bool SameResume = false;
        /// <summary>
        /// Holds the positive ID from the duplicate lookup once a duplicate is found. It stays 0
        /// until then, and it is assigned together with SameResume.
        /// </summary>
        public int SameResumeID = 0;

        /// <summary>
        /// Parses getTxt and stores it as one résumé row. getUser fills both OPName and RKName, and
        /// getSubject fills the subject column and is also passed to the duplicate check. getDate
        /// fills OPDate and RKDate after reformatting, and a blank value means the current time.
        /// Returns true when a row was inserted or a duplicate was found. Returns false when the
        /// insert gave no ID or any step threw.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string getSubject, string getDate)
        {
            // Parsing and the insert both sit under this try. Any exception, such as a Substring
            // whose computed span runs past the end of getTxt, ends the call with false, and
            // nothing reaches the database if it happens before the insert.
            try
            {
                bool res;
                GetBaseInfo baseInfo = new GetBaseInfo();
                ClearHtml ch = new ClearHtml();

                #region "共用字段"
                // attach collects the fourteen personal values and attach2 the complete values
                // list of the insert. Both are comma-separated runs of quoted SQL literals, with
                // text passed through SqlText.
                string attach = "";
                string attach2 = "";
                #endregion
                #region "网站标记字段"
                // Section headings. 求职意向, 自我评价, 工作经验, 项目经验, 教育经历, 语言水平 and IT技能 are also field
                // labels below, so they are already in the list. 证书 and 培训经历 join the list only
                // after the insert, so they bound only the work-experience and language cuts. 基本信息
                // is only tested for presence and never added.
                string basicMark = "基本信息";
                string expectJobMark = "求职意向";
                string selfInfoMark = "自我评价";
                string jobMark = "工作经验";
                string programMark = "项目经验";
                string schoolMark = "教育经历";
                string credentials = "证书";
                string language = "语言水平";
                string computerLang = "IT技能";
                string train = "培训经历";
                #endregion
                #region "公共部分"
                if (baseInfo.GetMatchIndex(basicMark, getTxt) < 0)
                {
                    baseInfo.GetMatchIndex("个人信息", getTxt);
                }
                //简历记录位置的保存
                System.Collections.ArrayList list = new System.Collections.ArrayList();

                #endregion

                #region "个人基本信息部分"
                #region "个人基本信息字段"
                // Field labels. Each one is located in getTxt and added to the list as a FlagItem
                // of position and label. Every extracted value ends at the nearest recorded
                // position after its own label. Adding, removing or rewording a label here
                // therefore moves where neighbouring values are cut, not just the field it names.
                string perName = "姓名";
                string perSex = "性别";
                string perHome = "居住地";
                string workTime = "工作年限";
                string perRegister = "户口";
                string watch = "目前年薪";
                string perAddress = "地址";
                string perZip = "邮编";
                string perPhone = "家宅电话";
                string perMobile = "移动电话";
                string priPage = "个人主页";
                string compPhone = "公司电话";
                string pagerPhone = "传呼机";
                string ids = "证件类型";
                string idn = "证件号";
                string school = "毕业学校";
                string schoolCode = "学历";
                string tel = "联系电话";
                string age = "年龄";
                string workType = "工作类型";
                string schoolType = "教育程度";

                //期望工作
                string wantJob = "期望职位";
                string wantWage = "期望薪资";
                string wantArea = "期望工作地点";
                string wantTypeWork = "期望行业";
                string canS = "职业专长";

                //个人其他补录选项
                string emailStr = "电子邮箱";
                string homePhone = "家庭电话";
                string expectStr = "求职意向";
                string inWork = "到岗所需时间";
                string birthday = "出生日期";
                string address = "通讯地址";
                string job = "专业";
                string birth = "出生年月";
                string birth2 = "出身年月";
                string workStr = "工作经验";
                string eduStr = "学历以及专业";
                string emailAddress = "E-mail";
                string origPlace = "原籍";

                //政治面貌
                string political = "政治面貌";
                string perGraduate = "毕业院校";

                string selfEvaluation = "自我评价";
                string eduBack = "教育背景";
                string eduExper = "教育经历";
                string project = "项目经验";
                string lang = "语言水平";
                string currentAddress = "现居住地";
                string cellPhone = "手机";
                string Email = "Email";
                string ItSkill = "IT技能";
                string emailformat = "电子邮件";
                string skill = "特长技能";
                string origin = "籍贯";
                string expectType = "期望从事行业";
                string expectWorkArea = "要求工作地点";
                string expectWage = "期望工资";
                string expectStrType = "期望从事职业";
                string expectWageMonth = "期望月薪";
                string expectCompType = "期望企业类型";
                string techWkStr = "技术特长";
                string workStrExp = "工作经历";
                string national = "国籍";
                string residence = "户口所在地";
                string matrimo = "婚姻状况";
                string education = "教育培训";
                string contact = "联系方式";
                string addrArea = "所在地区";
                string healthy = "健康状况";
                string flagIsMatrimony = "婚否";
                string flagHeight = "身高";
                string flagresidence = "户籍";
                #endregion

                // Labels that are not found are still added, with their negative position. Each
                // scan below keeps only positions strictly greater than the starting label's
                // index, and that index is never negative when a scan runs. So these entries never
                // act as a boundary and do no harm to the list.
                int perNameNum = baseInfo.GetMatchIndex(perName, getTxt);
                list.Add(new FlagItem(perNameNum, perName));
                int perSexNum = baseInfo.GetMatchIndex(perSex, getTxt);
                list.Add(new FlagItem(perSexNum, perSex));
                int perHomeNum = baseInfo.GetMatchIndex(perHome, getTxt);
                list.Add(new FlagItem(perHomeNum, perHome));
                int workTimeNum = baseInfo.GetMatchIndex(workTime, getTxt);
                list.Add(new FlagItem(workTimeNum, workTime));
                int perRegisterNum = baseInfo.GetMatchIndex(perRegister, getTxt);
                list.Add(new FlagItem(perRegisterNum, perRegister));
                int watchNum = baseInfo.GetMatchIndex(watch, getTxt);
                list.Add(new FlagItem(watchNum, watch));
                int perAddressNum = baseInfo.GetMatchIndex(perAddress, getTxt);
                list.Add(new FlagItem(perAddressNum, perAddress));
                int perZipNum = baseInfo.GetMatchIndex(perZip, getTxt);
                list.Add(new FlagItem(perZipNum, perZip));
                int perMobileNum = baseInfo.GetMatchIndex(perMobile, getTxt);
                list.Add(new FlagItem(perMobileNum, perMobile));
                int perPhoneNum = baseInfo.GetMatchIndex(perPhone, getTxt);
                list.Add(new FlagItem(perPhoneNum, perPhone));

                int priPageNum = baseInfo.GetMatchIndex(priPage, getTxt);
                list.Add(new FlagItem(priPageNum, priPage));
                int compPhoneNum = baseInfo.GetMatchIndex(compPhone, getTxt);
                list.Add(new FlagItem(compPhoneNum, compPhone));
                int pagerPhoneNum = baseInfo.GetMatchIndex(pagerPhone, getTxt);
                list.Add(new FlagItem(pagerPhoneNum, pagerPhone));
                int idsNum = baseInfo.GetMatchIndex(ids, getTxt);
                list.Add(new FlagItem(idsNum, ids));
                int idnNum = baseInfo.GetMatchIndex(idn, getTxt);
                list.Add(new FlagItem(idnNum, idn));
                int schoolNum = baseInfo.GetMatchIndex(school, getTxt);
                list.Add(new FlagItem(schoolNum, school));
                int schoolCodeNum = baseInfo.GetMatchIndex(schoolCode, getTxt);
                list.Add(new FlagItem(schoolCodeNum, schoolCode));

                int telNum = baseInfo.GetMatchIndex(tel, getTxt);
                list.Add(new FlagItem(telNum, tel));
                int ageNum = baseInfo.GetMatchIndex(age, getTxt);
                list.Add(new FlagItem(ageNum, age));
                int workTypeNum = baseInfo.GetMatchIndex(workType, getTxt);
                list.Add(new FlagItem(workTypeNum, workType));
                int schoolTypeNum = baseInfo.GetMatchIndex(schoolType, getTxt);
                list.Add(new FlagItem(schoolTypeNum, schoolType));

                //期望工作
                int wantJobNum = baseInfo.GetMatchIndex(wantJob, getTxt);
                list.Add(new FlagItem(wantJobNum, wantJob));
                int wantWageNum = baseInfo.GetMatchIndex(wantWage, getTxt);
                list.Add(new FlagItem(wantWageNum, wantWage));
                int wantAreaNum = baseInfo.GetMatchIndex(wantArea, getTxt);
                list.Add(new FlagItem(wantAreaNum, wantArea));
                int wantTypeWorkNum = baseInfo.GetMatchIndex(wantTypeWork, getTxt);
                list.Add(new FlagItem(wantTypeWorkNum, wantTypeWork));
                int canSNum = baseInfo.GetMatchIndex(canS, getTxt);
                list.Add(new FlagItem(canSNum, canS));

                //增加个人信息
                int emailStrNum = baseInfo.GetMatchIndex(emailStr, getTxt);
                list.Add(new FlagItem(emailStrNum, emailStr));
                int homePhoneNum = baseInfo.GetMatchIndex(homePhone, getTxt);
                list.Add(new FlagItem(homePhoneNum, homePhone));
                int expectStrNum = baseInfo.GetMatchIndex(expectStr, getTxt);
                list.Add(new FlagItem(expectStrNum, expectStr));
                int inWorkNum = baseInfo.GetMatchIndex(inWork, getTxt);
                list.Add(new FlagItem(inWorkNum, inWork));
                int birthdayNum = baseInfo.GetMatchIndex(birthday, getTxt);
                list.Add(new FlagItem(birthdayNum, birthday));
                int addressNum = baseInfo.GetMatchIndex(address, getTxt);
                list.Add(new FlagItem(addressNum, address));
                int jobNum = baseInfo.GetMatchIndex(job, getTxt);
                list.Add(new FlagItem(jobNum, job));
                int birthNum = baseInfo.GetMatchIndex(birth, getTxt);
                list.Add(new FlagItem(birthNum, birth));
                int birth2Num = baseInfo.GetMatchIndex(birth2, getTxt);
                list.Add(new FlagItem(birth2Num, birth2));
                // The starting 0 is always overwritten by one of the two branches. The value that
                // matters is the IndexOf or LastIndexOf result, which is -1 when the word is
                // absent, and it later gates the last work-years fallback.
                int workStrNum = 0;
                // When the job-intention label sits past position 0, the search for 工作经验 starts at
                // that label, so occurrences before it are ignored. Otherwise the last occurrence
                // in the whole text is used. Either result is recorded in the list under 工作经验.
                if (expectStrNum > 0)
                {
                    workStrNum = getTxt.IndexOf(workStr, expectStrNum);
                    list.Add(new FlagItem(workStrNum, workStr));
                }
                else
                {
                    workStrNum = getTxt.LastIndexOf(workStr);
                    list.Add(new FlagItem(workStrNum, workStr));
                }
                // 学历以及专业 begins with 学历. When the first 学历 hit is the start of this longer label,
                // both entries share one position. Because every scan accepts only strictly
                // greater positions, neither entry then cuts the other's value at its own start.
                int eduStrNum = baseInfo.GetMatchIndex(eduStr, getTxt);
                list.Add(new FlagItem(eduStrNum, eduStr));
                int emailAddressNum = baseInfo.GetMatchIndex(emailAddress, getTxt);
                list.Add(new FlagItem(emailAddressNum, emailAddress));
                int origPlaceNum = baseInfo.GetMatchIndex(origPlace, getTxt);
                list.Add(new FlagItem(origPlaceNum, origPlace));
                //增加政治面貌
                int politicalNum = baseInfo.GetMatchIndex(political, getTxt);
                list.Add(new FlagItem(politicalNum, political));
                int perGraduateNum = baseInfo.GetMatchIndex(perGraduate, getTxt);
                list.Add(new FlagItem(perGraduateNum, perGraduate));
                int selfEvaluationNum = baseInfo.GetMatchIndex(selfEvaluation, getTxt);
                list.Add(new FlagItem(selfEvaluationNum, selfEvaluation));
                int eduBackNum = baseInfo.GetMatchIndex(eduBack, getTxt);
                list.Add(new FlagItem(eduBackNum, eduBack));
                int eduExperNum = baseInfo.GetMatchIndex(eduExper, getTxt);
                list.Add(new FlagItem(eduExperNum, eduExper));
                int projectNum = baseInfo.GetMatchIndex(project, getTxt);
                list.Add(new FlagItem(projectNum, project));
                int langNum = baseInfo.GetMatchIndex(lang, getTxt);
                list.Add(new FlagItem(langNum, lang));
                int currentAddressNum = baseInfo.GetMatchIndex(currentAddress, getTxt);
                list.Add(new FlagItem(currentAddressNum, currentAddress));
                int cellPhoneNum = baseInfo.GetMatchIndex(cellPhone, getTxt);
                list.Add(new FlagItem(cellPhoneNum, cellPhone));
                // Searched in a lower-cased copy of the text, so any capitalisation of the ASCII
                // word counts, and recorded under the label Email. IT技能 is located the same way,
                // so "IT技能" and "it技能" both produce an entry.
                int EmailNum = getTxt.ToLower().IndexOf("email");
                list.Add(new FlagItem(EmailNum, Email));
                int ItSkillNum = getTxt.ToLower().IndexOf("it技能");
                list.Add(new FlagItem(ItSkillNum, ItSkill));
                int emailformatNum = baseInfo.GetMatchIndex(emailformat, getTxt);
                list.Add(new FlagItem(emailformatNum, emailformat));
                int skillNum = baseInfo.GetMatchIndex(skill, getTxt);
                list.Add(new FlagItem(skillNum, skill));
                int originNum = baseInfo.GetMatchIndex(origin, getTxt);
                list.Add(new FlagItem(originNum, origin));
                int expectTypeNum = baseInfo.GetMatchIndex(expectType, getTxt);
                list.Add(new FlagItem(expectTypeNum, expectType));
                int expectWorkAreaNum = baseInfo.GetMatchIndex(expectWorkArea, getTxt);
                list.Add(new FlagItem(expectWorkAreaNum, expectWorkArea));
                int expectWageNum = baseInfo.GetMatchIndex(expectWage, getTxt);
                list.Add(new FlagItem(expectWageNum, expectWage));
                int expectStrTypeNum = baseInfo.GetMatchIndex(expectStrType, getTxt);
                list.Add(new FlagItem(expectStrTypeNum, expectStrType));
                int expectWageMonthNum = baseInfo.GetMatchIndex(expectWageMonth, getTxt);
                list.Add(new FlagItem(expectWageMonthNum, expectWageMonth));
                int expectCompTypeNum = baseInfo.GetMatchIndex(expectCompType, getTxt);
                list.Add(new FlagItem(expectCompTypeNum, expectCompType));
                int techWkStrNum = baseInfo.GetMatchIndex(techWkStr, getTxt);
                list.Add(new FlagItem(techWkStrNum, techWkStr));
                int workStrExpNum = baseInfo.GetMatchIndex(workStrExp, getTxt);
                list.Add(new FlagItem(workStrExpNum, workStrExp));
                int nationatlNum = baseInfo.GetMatchIndex(national, getTxt);
                list.Add(new FlagItem(nationatlNum, national));
                int residenceNum = baseInfo.GetMatchIndex(residence, getTxt);
                list.Add(new FlagItem(residenceNum, residence));
                int matrimoNum = baseInfo.GetMatchIndex(matrimo, getTxt);
                list.Add(new FlagItem(matrimoNum, matrimo));
                int educationNum = baseInfo.GetMatchIndex(education, getTxt);
                list.Add(new FlagItem(educationNum, education));
                int flagIsMatrimonyNum = baseInfo.GetMatchIndex(flagIsMatrimony, getTxt);
                list.Add(new FlagItem(flagIsMatrimonyNum, flagIsMatrimony));
                int flagHeightNum = baseInfo.GetMatchIndex(flagHeight, getTxt);
                list.Add(new FlagItem(flagHeightNum, flagHeight));
                int flagresidenceNum = baseInfo.GetMatchIndex(flagresidence, getTxt);
                list.Add(new FlagItem(flagresidenceNum, flagresidence));

                int contactNum = baseInfo.GetMatchIndex(contact, getTxt);
                list.Add(new FlagItem(contactNum, contact));
                int addrAreaNum = baseInfo.GetMatchIndex(addrArea, getTxt);
                list.Add(new FlagItem(addrAreaNum, addrArea));
                int healthyNum = baseInfo.GetMatchIndex(healthy, getTxt);
                list.Add(new FlagItem(healthyNum, healthy));
                #endregion

                #region "性别"
                string male = "男";
                string female = "女";
                // Sex is not read from the value after the 性别 label. The whole text is searched
                // for the single characters 男 and 女. A 男 found past position 0 wins even if 女
                // appears earlier, and a hit at position 0 is ignored like every other "> 0" test
                // here.
                int maleNum = baseInfo.GetMatchIndex(male, getTxt);
                int femaleNum = baseInfo.GetMatchIndex(female, getTxt);
                string sexStr = "";
                if (maleNum > 0)
                {
                    sexStr = male;
                }
                else if (femaleNum > 0)
                {
                    sexStr = female;
                }
                #endregion

                #region "姓名"
                string nameStr = "";
                // The only label test in this part that accepts position 0, so a text that starts
                // with 姓名 still yields a name. The other fields require their label to sit past
                // position 0.
                if (perNameNum >= 0)
                {
                    // 1000000 is a sentinel meaning that no later label was found. The loop keeps
                    // the smallest recorded position strictly greater than the name label's
                    // position. Example: in "姓名：AB性别：男" the name label is at 0 and 性别 at 5, so
                    // nextLabelIndex becomes 5. The cut is Substring(2, 3), which gives "：AB", and
                    // after the colons are removed the name is "AB".
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > perNameNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    // Compares the span length with the text length instead of testing the
                    // sentinel. When no later label exists, the span is about 1000000 characters,
                    // so for any text of ordinary length the test fails and the name stays empty
                    // instead of running to the end of the text.
                    if (getTxt.Length > nextLabelIndex - perNameNum - perName.Length)
                    {
                        nameStr = getTxt.Substring(perNameNum + perName.Length, nextLabelIndex - perNameNum - perName.Length).Replace("：", "").Replace(":", "");
                    }
                    // Keeps only the first three characters of whatever sits between the label and
                    // the next label, including any leading spaces or line breaks. Any full-width
                    // opening parenthesis left in those three characters is then removed.
                    if (nameStr.Length > 3)
                    {
                        nameStr = nameStr.Substring(0, 3);
                    }
                    nameStr = nameStr.Replace("（", "");
                }
                #endregion

                #region "居住地"
                // resumeNo is never assigned after this line. Column A0125 is therefore inserted
                // empty and is set to the new row's ID by the follow-up update.
                string resumeNo = "";
                string homeAddressStr = "";
                // 居住地 is preferred. 通讯地址 is used only when 居住地 is missing or sits at position 0.
                if (perHomeNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        // The bare 地址 label is never allowed to end the address. Its first hit
                        // could lie inside 通讯地址 or inside the address text itself. For the 通讯地址
                        // branch, that would place it two characters after the label and end the
                        // value at once, giving an empty address.
                        if (myItem.Index > perHomeNum && myItem.Index < nextLabelIndex && myItem.Value != "地址")
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    // Same span-length guard as for the name. Without a later label, the home
                    // address stays empty for any text shorter than about a million characters.
                    if (getTxt.Length > nextLabelIndex - perHomeNum - perHome.Length)
                    {
                        homeAddressStr = getTxt.Substring(perHomeNum + perHome.Length, nextLabelIndex - perHomeNum - perHome.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (addressNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > addressNum && myItem.Index < nextLabelIndex && myItem.Value != "地址")
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - addressNum - address.Length)
                    {
                        homeAddressStr = getTxt.Substring(addressNum + address.Length, nextLabelIndex - addressNum - address.Length).Replace("：", "").Replace(":", "");
                    }
                }
                #endregion

                #region "出生日期"
                // Birth is taken from the first label present past position 0, in this order:
                // 出生日期, 出生年月, the variant 出身年月, then 年龄. Each label's value is cut up to the next
                // recorded label with the same span-length guard as the name.
                string birthStr = "";
                if (birthdayNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > birthdayNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - birthdayNum - birthday.Length)
                    {
                        birthStr = getTxt.Substring(birthdayNum + birthday.Length, nextLabelIndex - birthdayNum - birthday.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (birthNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > birthNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - birthNum - birth.Length)
                    {
                        birthStr = getTxt.Substring(birthNum + birth.Length, nextLabelIndex - birthNum - birth.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (birth2Num > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > birth2Num && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - birth2Num - birth2.Length)
                    {
                        birthStr = getTxt.Substring(birth2Num + birth2.Length, nextLabelIndex - birth2Num - birth2.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (ageNum > 0)
                {
                    // When only 年龄 is present, the age text is stored in birthStr. It therefore
                    // feeds the duplicate check and column A0103 just as a birth date would.
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > ageNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - ageNum - age.Length)
                    {
                        birthStr = getTxt.Substring(ageNum + age.Length, nextLabelIndex - ageNum - age.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else
                {
                    // With none of the four labels present past position 0,
                    // baseInfo.getBirthForOther scans the whole text without a label, and its
                    // result is used as is.
                    birthStr = baseInfo.getBirthForOther(getTxt);
                }
                #endregion

                #region "自动查重,符合条件就退出解析并提示此人信息已经存在"

                // The value from getEmail serves as the phone key. The label words for mobile,
                // home, work and contact phone are stripped from it first, then the bare 电话. The
                // longer words go before 电话 because removing 电话 first would leave their leading
                // characters, such as 移动, behind.
                string mobile = baseInfo.getEmail(getTxt).ToString().Replace("移动电话", "").Replace("家庭电话", "").Replace("工作电话", "").Replace("联系电话", "").Replace("电话", "");
                // The duplicate lookup uses the phone key, name, sex, birth value and subject. It
                // runs before the remaining fields are parsed, so a duplicate skips all further
                // parsing and every database write.
                int CheckSameResumeID = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(mobile, nameStr, sexStr, birthStr, getSubject);
                // A positive ID means the résumé already exists. The instance fields record it,
                // and the method returns true without inserting anything, which is why callers
                // must check SameResume to tell this outcome from a successful insert.
                if (CheckSameResumeID > 0)
                {
                    this.SameResume = true;
                    this.SameResumeID = CheckSameResumeID;
                    return true;
                }

                #endregion

                #region "婚否字段"
                // Marital status comes from a plain search of the whole text, with 未婚 checked
                // before 已婚. The result is one of these two fixed words or an empty string, and it
                // is concatenated into the insert without SqlText.
                string getIsMatrimony = "";
                if (getTxt.IndexOf("未婚") > 0)
                {
                    getIsMatrimony = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    getIsMatrimony = "已婚";
                }
                #endregion

                #region "年限"
                string getnianxian = "";
                // Work years are tried from up to four sources, each only while the result is
                // still blank. The sources are the patterns in GetnianxianJob, the text after the
                // 工作年限 label, a fixed list of phrases, and finally the text after 工作经验.
                getnianxian = this.GetnianxianJob(getTxt);
                if (getnianxian.Trim() == "" && workTimeNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > workTimeNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    // This guard tests the sentinel directly: when no label follows 工作年限, nothing
                    // is read and the next fallback gets its chance.
                    if (nextLabelIndex != 1000000)
                    {
                        getnianxian = getTxt.Substring(workTimeNum + workTime.Length, nextLabelIndex - workTimeNum - workTime.Length).Replace("：", "").Replace(":", "");
                    }
                }

                if (getnianxian.Trim() == "")
                {
                    string a1 = "在读学生";
                    string a2 = "应届毕业生";
                    string a3 = "一年以上";
                    string a4 = "二年以上";
                    string a5 = "三年以上";
                    string a6 = "五年以上";
                    string a7 = "八年以上";
                    string a8 = "十年以上";
                    string a8b = "一年半";
                    string a8c = "一年";
                    string a8d = "二年半";
                    string a8e = "二年";
                    string a8f = "三年半";
                    string a8g = "三年";
                    string a8h = "四年半";
                    string a8i = "四年";
                    string a8j = "五年半";
                    string a8k = "五年";
                    string a8l = "半年";
                    // Phrases are tried in array order, and the first one found past position 0
                    // wins. Longer wordings come ahead of their prefixes, for example 一年以上 and 一年半
                    // before 一年, so a text holding 一年以上 yields 一年以上 rather than the shorter 一年.
                    string[] arr = new string[] { a1, a2, a3, a4, a5, a6, a7, a8, a8b, a8c, a8d, a8e, a8f, a8g, a8h, a8i, a8j, a8k, a8l };
                    // The phrase list is consulted only when a 基本信息 or 个人信息 heading appears past
                    // position 0, so texts without either heading skip straight to the last
                    // fallback.
                    if (baseInfo.GetMatchIndex(basicMark, getTxt) > 0 || baseInfo.GetMatchIndex("个人信息", getTxt) > 0)
                    {
                        for (int i = 0; i < arr.Length; i++)
                        {
                            if (baseInfo.GetMatchIndex(arr[i].ToString(), getTxt) > 0)
                            {
                                getnianxian = arr[i].Trim().ToString();
                                break;
                            }
                        }
                    }
                }

                // Last fallback: the text between 工作经验 and the next label. It is used only when
                // 自我评价 comes after 工作经验. If 自我评价 is missing, its index is negative and this test
                // fails, leaving the work years empty.
                if (getnianxian.Trim() == "" && workStrNum > 0 && selfEvaluationNum > workStrNum)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > workStrNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        getnianxian = getTxt.Substring(workStrNum + workStr.Length, nextLabelIndex - workStrNum - workStr.Length).Replace("：", "").Replace(":", "");
                    }
                }
                #endregion

                #region "年薪"
                string getNianxinq = "";
                string eduBackStr = "";
                // Current annual salary, cut from after 目前年薪 to the next recorded label.
                // eduBackStr is declared here and reset in the education block that follows.
                if (watchNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > watchNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    // The reverse form of the name guard, with the same effect: a cut happens only
                    // when the span is shorter than the text, so without a later label the salary
                    // stays empty.
                    if (nextLabelIndex - watchNum - watch.Length < getTxt.Length)
                    {
                        getNianxinq = getTxt.Substring(watchNum + watch.Length, nextLabelIndex - watchNum - watch.Length).Replace("：", "").Replace(":", "");
                    }
                }
                #endregion

                #region "教育背景"
                // Education background is read from 教育背景, then 教育经历, then 教育培训. 专业 is skipped as a
                // boundary so that a major listed inside the section stays part of the value
                // instead of cutting it short.
                eduBackStr = "";
                if (eduBackNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > eduBackNum && myItem.Index < nextLabelIndex && myItem.Value != "专业")
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex - eduBackNum - eduBack.Length < getTxt.Length)
                    {
                        eduBackStr = getTxt.Substring(eduBackNum + eduBack.Length, nextLabelIndex - eduBackNum - eduBack.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (eduExperNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > eduExperNum && myItem.Index < nextLabelIndex && myItem.Value != "专业")
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex - eduExperNum - eduExper.Length < getTxt.Length)
                    {
                        eduBackStr = getTxt.Substring(eduExperNum + eduExper.Length, nextLabelIndex - eduExperNum - eduExper.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (educationNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > educationNum && myItem.Index < nextLabelIndex && myItem.Value != "专业")
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex - educationNum - education.Length < getTxt.Length)
                    {
                        eduBackStr = getTxt.Substring(educationNum + education.Length, nextLabelIndex - educationNum - education.Length).Replace("：", "").Replace(":", "");
                    }
                }
                #endregion

                //联系电话
                string wantWageStr = "";
                // wantWageStr, declared just above, carries the phone number despite its name and
                // ends up in A0118. wantWageMonthStr is never reassigned, so A0116 is always
                // inserted empty. getStrType is the current time as "yyyy-MM-dd HH:mm:ss" and
                // fills A0117.
                string wantWageMonthStr = "";
                string getStrType = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // The phone comes first from the 移动电话 label. When a later label exists, the value
                // ends there. When none does, the else-if branch reads from the label to the end
                // of the text with no length cap.
                if (perMobileNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > perMobileNum && myItem.Index < nextLabelIndex && myItem.Value != "电话")
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex - perMobileNum - perMobile.Length < getTxt.Length)
                    {
                        wantWageStr = getTxt.Substring(perMobileNum + perMobile.Length, nextLabelIndex - perMobileNum - perMobile.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        wantWageStr = getTxt.Substring(perMobileNum + perMobile.Length, getTxt.Length - perMobileNum - perMobile.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // The other phone labels are consulted only when 移动电话, 家宅电话 and 公司电话 are all
                // absent (-1). If 家宅电话 or 公司电话 is present without 移动电话, neither block sets the
                // phone, and the Getphone51job fallback is skipped as well.
                if (perMobileNum == -1 && perPhoneNum == -1 && compPhoneNum == -1)
                {
                    // Order of preference inside the fallback: 联系电话, then 家庭电话, then 手机. Each
                    // branch is taken only when its label sits past position 0.
                    if (telNum > 0)
                    {
                        int nextLabelIndex = 1000000;

                        foreach (FlagItem myItem in list)
                        {
                            // 家庭电话 is not allowed to end the value after 联系电话, so a home number
                            // listed right after the contact number stays in the same value.
                            if (myItem.Index > telNum && myItem.Index < nextLabelIndex && myItem.Value != homePhone)
                            {
                                nextLabelIndex = myItem.Index;
                            }
                        }

                        // With no later label, the value is capped at eleven characters after the
                        // label. Example: with 联系电话 at index 100 and a text length of 110, the
                        // remaining length is 110 - 100 - 4 = 6, so Math.Min(11, 6) takes 6
                        // characters. A text that ends right after the label gives an empty string
                        // instead of an exception.
                        if (nextLabelIndex == 1000000 || nextLabelIndex - telNum - tel.Length > getTxt.Length)
                        {
                            wantWageStr = getTxt.Substring(telNum + tel.Length, Math.Min(11, getTxt.Length - telNum - tel.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            wantWageStr = getTxt.Substring(telNum + tel.Length, nextLabelIndex - telNum - tel.Length).Replace("：", "").Replace(":", "");
                        }
                    }

                    else if (homePhoneNum > 0)
                    {
                        // Same rule for 家庭电话, with no label excluded as a boundary, so any
                        // recorded label after it ends the number.
                        int nextLabelIndex = 1000000;

                        foreach (FlagItem myItem in list)
                        {
                            if (myItem.Index > homePhoneNum && myItem.Index < nextLabelIndex)
                            {
                                nextLabelIndex = myItem.Index;
                            }
                        }

                        if (nextLabelIndex == 1000000 || nextLabelIndex - homePhoneNum - homePhone.Length > getTxt.Length)
                        {
                            wantWageStr = getTxt.Substring(homePhoneNum + homePhone.Length, Math.Min(11, getTxt.Length - homePhoneNum - homePhone.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            wantWageStr = getTxt.Substring(homePhoneNum + homePhone.Length, nextLabelIndex - homePhoneNum - homePhone.Length).Replace("：", "").Replace(":", "");
                        }
                    }

                    else if (cellPhoneNum > 0)
                    {
                        int nextLabelIndex = 1000000;

                        foreach (FlagItem myItem in list)
                        {
                            if (myItem.Index > cellPhoneNum && myItem.Index < nextLabelIndex)
                            {
                                nextLabelIndex = myItem.Index;
                            }
                        }

                        if (nextLabelIndex == 1000000 || nextLabelIndex - cellPhoneNum - cellPhone.Length > getTxt.Length)
                        {
                            wantWageStr = getTxt.Substring(cellPhoneNum + cellPhone.Length, Math.Min(11, getTxt.Length - cellPhoneNum - cellPhone.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            wantWageStr = getTxt.Substring(cellPhoneNum + cellPhone.Length, nextLabelIndex - cellPhoneNum - cellPhone.Length).Replace("：", "").Replace(":", "");
                        }
                    }

                    // When the label branches found nothing, Getphone51job takes the first run of
                    // 11 or 12 digits anywhere in the text.
                    if (wantWageStr.Trim() == "")
                    {
                        wantWageStr = this.Getphone51job(getTxt);
                    }
                }
                // Each match is at most one character outside the range 0x00–0xFF followed by at
                // most one ASCII letter, and it is replaced with nothing. In effect, every such
                // character and every Latin letter is removed, while digits, spaces and ASCII
                // punctuation remain. Example: "Tel：0123-45" becomes "0123-45", because T, e, l
                // and the full-width colon are dropped.
                wantWageStr = Regex.Replace(wantWageStr, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");
                //户口所在地
                string wntWorkArea2Str = "";
                // Household registration is read from 户口所在地, then 户口, 原籍, 籍贯 and 户籍. The full
                // phrase is tried first. A 户口 entry at the same position as 户口所在地 is not strictly
                // greater, so it does not cut the longer label's value.
                if (residenceNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > residenceNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    // Only this first household branch has a fallback without a later label: it
                    // takes at most four characters after the label, or fewer when the text ends
                    // sooner.
                    if (nextLabelIndex == 1000000 || nextLabelIndex - residenceNum - residence.Length > getTxt.Length)
                    {
                        wntWorkArea2Str = getTxt.Substring(residenceNum + residence.Length, Math.Min(4, getTxt.Length - residenceNum - residence.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        wntWorkArea2Str = getTxt.Substring(residenceNum + residence.Length, nextLabelIndex - residenceNum - residence.Length).Replace("：", "").Replace(":", "");
                    }

                }
                else if (perRegisterNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > perRegisterNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    // The remaining household branches read only up to a later label and leave the
                    // value empty when none follows.
                    if (nextLabelIndex != 1000000)
                    {
                        wntWorkArea2Str = getTxt.Substring(perRegisterNum + perRegister.Length, nextLabelIndex - perRegisterNum - perRegister.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (origPlaceNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > origPlaceNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        wntWorkArea2Str = getTxt.Substring(origPlaceNum + origPlace.Length, nextLabelIndex - origPlaceNum - origPlace.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (originNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > originNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        wntWorkArea2Str = getTxt.Substring(originNum + origin.Length, nextLabelIndex - originNum - origin.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (flagresidenceNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > flagresidenceNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        wntWorkArea2Str = getTxt.Substring(flagresidenceNum + flagresidence.Length, nextLabelIndex - flagresidenceNum - flagresidence.Length).Replace("：", "").Replace(":", "");
                    }
                }
                //学历
                string gethighschool = "";
                // Education level comes first from baseInfo.getXueLiWgx2 on the whole text. The
                // 学历以及专业 and 学历 labels are read only when that call gives an empty string or 未填写.
                gethighschool = baseInfo.getXueLiWgx2(getTxt);
                switch (gethighschool)
                {
                    case "":
                    case "未填写":
                        if (eduStrNum > 0)
                        {
                            int nextLabelIndex = 1000000;

                            foreach (FlagItem myItem in list)
                            {
                                // 专业 is not allowed to end the value. When its first hit is the
                                // one inside 学历以及专业, four characters after the label's start, it
                                // would otherwise end the value at once and leave it empty.
                                if (myItem.Index > eduStrNum && myItem.Index < nextLabelIndex && myItem.Value != job)
                                {
                                    nextLabelIndex = myItem.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000)
                            {
                                gethighschool = getTxt.Substring(eduStrNum + eduStr.Length, nextLabelIndex - eduStrNum - eduStr.Length).Replace("：", "").Replace(":", "");
                            }
                        }
                        else if (schoolCodeNum > 0)
                        {
                            int nextLabelIndex = 1000000;

                            foreach (FlagItem myItem in list)
                            {
                                if (myItem.Index > schoolCodeNum && myItem.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = myItem.Index;
                                }
                            }
                            if (nextLabelIndex - schoolCodeNum - schoolCode.Length < getTxt.Length)
                            {
                                gethighschool = getTxt.Substring(schoolCodeNum + schoolCode.Length, nextLabelIndex - schoolCodeNum - schoolCode.Length).Replace("：", "").Replace(":", "");
                            }
                        }
                        break;
                }
                // If the label cuts still left an empty string or 未填写, getXueLiWgx2 is called once
                // more and its result is kept as it comes.
                if (gethighschool == "" || gethighschool == "未填写")
                {
                    gethighschool = baseInfo.getXueLiWgx2(getTxt);
                }
                // The fourteen personal values, in the exact order of columns A0101 to A0124 in
                // the column list further down. Each goes through SqlText, so a quote in the
                // résumé becomes a doubled quote inside its literal.
                attach = "'" + SqlText(nameStr) + "','" + SqlText(sexStr) + "','" + SqlText(birthStr) + "','" + SqlText(homeAddressStr) + "','" + SqlText(getNianxinq) + "'";
                attach = attach + ",'" + SqlText(eduBackStr) + "','" + SqlText(mobile) + "','" + SqlText(wantWageMonthStr) + "','" + SqlText(getStrType) + "','" + SqlText(wantWageStr) + "'";
                attach = attach + ",'" + SqlText(getnianxian) + "','" + SqlText(wntWorkArea2Str) + "','" + SqlText(resumeNo) + "','" + SqlText(gethighschool) + "'";

                #region "求职意向"
                baseInfo.GetMatchIndex(expectJobMark, getTxt);
                string fullTime = "全职";
                string partTime = "兼职";
                string fullOrPartTime = "全/兼职";
                string jobTypeStr = "";
                // Job type is the first of 全职, 全/兼职 and 兼职 found past position 0. 全/兼职 is tried
                // before 兼职 because 兼职 also occurs inside it. 全职 does not occur inside 全/兼职
                // because of the slash, so a plain 全职 anywhere wins outright.
                string[] jobTypes = new string[] { fullTime, fullOrPartTime, partTime };
                for (int i = 0; i < jobTypes.Length; i++)
                {
                    if (baseInfo.GetMatchIndex(jobTypes[i].ToString(), getTxt) > 0)
                    {
                        jobTypeStr = jobTypes[i].ToString();
                        break;
                    }
                }
                // 寻求职位 is used as the desired-position label when 期望从事职业 is absent. When found, it
                // takes over expectStrTypeNum, so the 期望职位 fallback further down no longer runs.
                if (expectStrTypeNum < 0)
                {
                    expectStrTypeNum = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                string expectTypeStr = "";
                string expectWorkAreaStr = "";
                string expectWageStr = "";
                string expectStrTypeStr = "";
                // Desired industry, work area, salary and position are first read from the 期望从事行业,
                // 要求工作地点, 期望工资 and 期望从事职业 labels. These four blocks leave the value empty when no
                // recorded label follows.
                if (expectTypeNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > expectTypeNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        expectTypeStr = getTxt.Substring(expectTypeNum + expectType.Length, nextLabelIndex - expectTypeNum - expectType.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (expectWorkAreaNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > expectWorkAreaNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        expectWorkAreaStr = getTxt.Substring(expectWorkAreaNum + expectWorkArea.Length, nextLabelIndex - expectWorkAreaNum - expectWorkArea.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (expectWageNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > expectWageNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        expectWageStr = getTxt.Substring(expectWageNum + expectWage.Length, nextLabelIndex - expectWageNum - expectWage.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (expectStrTypeNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > expectStrTypeNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex - expectStrTypeNum - expectStrType.Length < getTxt.Length)
                    {
                        expectStrTypeStr = getTxt.Substring(expectStrTypeNum + expectStrType.Length, nextLabelIndex - expectStrTypeNum - expectStrType.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Each fallback runs only when the primary label is absent (negative), not when it
                // was found but produced an empty value. A primary label at position 0 blocks both
                // the primary block and its fallback.
                if (expectTypeNum < 0 && wantTypeWorkNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > wantTypeWorkNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        expectTypeStr = getTxt.Substring(wantTypeWorkNum + wantTypeWork.Length, nextLabelIndex - wantTypeWorkNum - wantTypeWork.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (expectWorkAreaNum < 0 && wantAreaNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > wantAreaNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        expectWorkAreaStr = getTxt.Substring(wantAreaNum + wantArea.Length, nextLabelIndex - wantAreaNum - wantArea.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Salary falls back to 期望薪资, then to 期望月薪. These two blocks use the span-length
                // guard rather than the sentinel test, with the same result that nothing is read
                // without a later label.
                if (expectWageNum < 0)
                {
                    if (wantWageNum > 0)
                    {
                        int nextLabelIndex = 1000000;

                        foreach (FlagItem myItem in list)
                        {
                            if (myItem.Index > wantWageNum && myItem.Index < nextLabelIndex)
                            {
                                nextLabelIndex = myItem.Index;
                            }
                        }
                        if (nextLabelIndex - wantWageNum - wantWage.Length < getTxt.Length)
                        {
                            expectWageStr = getTxt.Substring(wantWageNum + wantWage.Length, nextLabelIndex - wantWageNum - wantWage.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (expectWageMonthNum > 0)
                    {
                        int nextLabelIndex = 1000000;

                        foreach (FlagItem myItem in list)
                        {
                            if (myItem.Index > expectWageMonthNum && myItem.Index < nextLabelIndex)
                            {
                                nextLabelIndex = myItem.Index;
                            }
                        }
                        if (nextLabelIndex - expectWageMonthNum - expectWageMonth.Length < getTxt.Length)
                        {
                            expectWageStr = getTxt.Substring(expectWageMonthNum + expectWageMonth.Length, nextLabelIndex - expectWageMonthNum - expectWageMonth.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                if (expectStrTypeNum < 0 && wantJobNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > wantJobNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        expectStrTypeStr = getTxt.Substring(wantJobNum + wantJob.Length, nextLabelIndex - wantJobNum - wantJob.Length).Replace("：", "").Replace(":", "");
                    }
                }
                #endregion

                // Data-access object for the insert and the follow-up batch. Both statements are
                // sent through this one instance.
                THRDAL _mydal = new THRDAL();
                try
                {
                    string user = "";
                    user = getUser;
                    // A blank getDate is replaced by the current time. Any other value is parsed
                    // with Convert.ToDateTime and rewritten as "yyyy-MM-dd HH:mm:ss". A value that
                    // does not parse throws before the insert, and the catch below returns false
                    // with no row written.
                    if (getDate == "")
                    {
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = System.Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    // The values list holds the five job-intention fields, the fourteen personal
                    // fields, the user twice, the subject, the date twice and marital status: 25
                    // values in all, matching the 25 column names below one for one.
                    attach2 = "";
                    attach2 = attach2 + "'" + SqlText(jobTypeStr) + "','" + SqlText(expectWorkAreaStr) + "'";
                    attach2 = attach2 + ",'" + SqlText(expectTypeStr) + "','" + SqlText(expectStrTypeStr) + "','" + SqlText(expectWageStr) + "'";
                    // The date has just been produced by a fixed format pattern, and the marital
                    // status is a fixed word or empty. These two are the values concatenated here
                    // without SqlText.
                    attach2 = attach2 + "," + attach + ",'" + SqlText(user) + "','" + SqlText(user) + "','" + SqlText(getSubject) + "','" + getDate + "','" + getDate + "','" + getIsMatrimony + "' ";
                    string strFieldBase = "";
                    // Columns are matched to values by position only. A0201 to A0205 take job
                    // type, work area, industry, position and salary, and A0101 onward follow
                    // attach. A new field needs its column and its value inserted at the same
                    // place in both lists.
                    strFieldBase = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    strFieldBase += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105";
                    // The trailing select @@IDentity returns the identity of the row just
                    // inserted, and ExecuteScalar hands it back as obj.
                    string strSql = "insert into ZPResumeInfo(" + strFieldBase + ")values(" + attach2 + "); select @@IDentity ";
                    object obj = _mydal.ExecuteScalar(strSql);
                    // A non-null result counts as success and sets res before the follow-up work
                    // runs, so a failure in that work does not change the return value.
                    if (obj != null)
                    {
                        res = true;
                        // Work experience, language text and the raw-text copy are secondary. An
                        // exception here is swallowed, and the inserted row keeps only the fields
                        // written by the insert.
                        try
                        {
                            string strSql_3 = "";
                            // Section headings now join the same list. From here on, each section
                            // ends at the next heading or field label, whichever comes first.
                            int expectJobNum2 = baseInfo.GetMatchIndex(expectJobMark, getTxt);
                            list.Add(new FlagItem(expectJobNum2, expectJobMark));
                            #region "判断字段监测"
                            // -1 is the same value used for "not found", so any heading that is
                            // not assigned later stays out of every boundary test.
                            int selfInfoNum2 = -1;
                            int jobMarkNum2 = -1;
                            int programNum2 = -1;
                            int schoolNum2 = -1;
                            int credentialsNum2 = -1;
                            int languageNum2 = -1;
                            int computerLangNum2 = -1;
                            int trainNum2 = -1;
                            string textBack = "";
                            // textBack is the same string as getTxt. All heading positions below
                            // are measured in it, so they are comparable with the earlier label
                            // positions.
                            textBack = getTxt;
                            selfInfoNum2 = baseInfo.GetMatchIndex(selfInfoMark, textBack);
                            list.Add(new FlagItem(selfInfoNum2, selfInfoMark));
                            programNum2 = baseInfo.GetMatchIndex(programMark, textBack);
                            list.Add(new FlagItem(programNum2, programMark));
                            // When 教育经历 is missing, 教育背景 is tried, and the position is recorded
                            // under whichever word was searched. The reassignment of schoolMark
                            // lasts only for this call.
                            schoolNum2 = baseInfo.GetMatchIndex(schoolMark, textBack);
                            if (schoolNum2 < 0)
                            {
                                schoolMark = "教育背景";
                                schoolNum2 = baseInfo.GetMatchIndex(schoolMark, textBack);
                                list.Add(new FlagItem(schoolNum2, schoolMark));
                            }
                            else
                            {
                                list.Add(new FlagItem(schoolNum2, schoolMark));
                            }
                            credentialsNum2 = baseInfo.GetMatchIndex(credentials, textBack);
                            list.Add(new FlagItem(credentialsNum2, credentials));
                            // When the education heading sits past position 0, the language
                            // heading is searched only from there onward, so an occurrence before
                            // the education section is ignored. IndexOf returns -1 when none
                            // follows.
                            if (schoolNum2 > 0)
                            {
                                languageNum2 = textBack.IndexOf(language, schoolNum2);
                                list.Add(new FlagItem(languageNum2, language));
                            }
                            else
                            {
                                languageNum2 = baseInfo.GetMatchIndex(language, textBack);
                                list.Add(new FlagItem(languageNum2, language));
                            }
                            // The last occurrence of IT技能 is taken, with a case-sensitive search,
                            // unlike the lower-cased search used when building the field labels.
                            computerLangNum2 = textBack.LastIndexOf(computerLang);
                            list.Add(new FlagItem(computerLangNum2, computerLang));
                            trainNum2 = baseInfo.GetMatchIndex(train, textBack);
                            list.Add(new FlagItem(trainNum2, train));
                            //认定工作经验，比较谨慎，防止错判
                            if (expectJobNum2 > 0)
                            {
                                // IndexOf starts at the job-intention heading, so the 工作经验 used
                                // for the section is the first one at or after that heading, or -1
                                // when there is none.
                                jobMarkNum2 = textBack.IndexOf(jobMark, expectJobNum2);
                                list.Add(new FlagItem(jobMarkNum2, jobMark));
                            }
                            else
                            {
                                jobMarkNum2 = baseInfo.GetMatchIndex(jobMark, textBack);
                                list.Add(new FlagItem(jobMarkNum2, jobMark));
                            }
                            #endregion

                            #region "工作经验"
                            string workExp1 = "";
                            string language1 = "";
                            // Work experience is cut under the 工作经验 heading found above. When that
                            // heading is missing or sits at position 0, 工作经历 is used instead.
                            if (jobMarkNum2 > 0)
                            {
                                int nextLabelIndex = 1000000;

                                foreach (FlagItem myItem in list)
                                {
                                    // 居住地 is never allowed to end the section, so a 居住地 occurring
                                    // inside a job entry stays part of the text.
                                    if (myItem.Index > jobMarkNum2 && myItem.Index < nextLabelIndex && myItem.Value != perHome)
                                    {
                                        nextLabelIndex = myItem.Index;
                                    }
                                }
                                // With a later label, the section ends there. With none, the
                                // section runs to the end of the text and is cut to 800
                                // characters. Quotes are doubled here because these values go into
                                // the update without SqlText.
                                if (nextLabelIndex != 1000000 && nextLabelIndex - jobMarkNum2 - jobMark.Length < textBack.Length)
                                {
                                    workExp1 = textBack.Substring(jobMarkNum2 + jobMark.Length, nextLabelIndex - jobMarkNum2 - jobMark.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    workExp1 = textBack.Substring(jobMarkNum2 + jobMark.Length, textBack.Length - jobMarkNum2 - jobMark.Length).Replace("'", "''");
                                    if (workExp1.Length > 800)
                                    {
                                        workExp1 = workExp1.Substring(0, 800);
                                    }
                                }
                            }
                            else if (workStrExpNum > 0)
                            {
                                int nextLabelIndex = 1000000;

                                foreach (FlagItem myItem in list)
                                {
                                    if (myItem.Index > workStrExpNum && myItem.Index < nextLabelIndex && myItem.Value != perHome)
                                    {
                                        nextLabelIndex = myItem.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - workStrExpNum - workStrExp.Length < textBack.Length)
                                {
                                    workExp1 = textBack.Substring(workStrExpNum + workStrExp.Length, nextLabelIndex - workStrExpNum - workStrExp.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    workExp1 = textBack.Substring(workStrExpNum + workStrExp.Length, textBack.Length - workStrExpNum - workStrExp.Length).Replace("'", "''");
                                    if (workExp1.Length > 800)
                                    {
                                        workExp1 = workExp1.Substring(0, 800);
                                    }
                                }
                            }
                            #endregion

                            #region "语言水平"
                            // 附加信息 is added as one more boundary, so the language section stops
                            // before an additional-information block.
                            string additionalInfo = "附加信息";
                            int additionalInfoNum = baseInfo.GetMatchIndex(additionalInfo, getTxt);
                            list.Add(new FlagItem(additionalInfoNum, additionalInfo));
                            // Same rules as for work experience, including the 居住地 exclusion, with
                            // a 100-character cap when the section runs to the end of the text.
                            if (languageNum2 > 0)
                            {
                                int nextLabelIndex = 1000000;

                                foreach (FlagItem myItem in list)
                                {
                                    if (myItem.Index > languageNum2 && myItem.Index < nextLabelIndex && myItem.Value != perHome)
                                    {
                                        nextLabelIndex = myItem.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - languageNum2 - language.Length < textBack.Length)
                                {
                                    language1 = textBack.Substring(languageNum2 + language.Length, nextLabelIndex - languageNum2 - language.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    language1 = textBack.Substring(languageNum2 + language.Length, textBack.Length - languageNum2 - language.Length).Replace("'", "''");
                                    if (language1.Length > 100)
                                    {
                                        language1 = language1.Substring(0, 100);
                                    }
                                }
                            }
                            #endregion
                            // Writes the new ID into A0125 and the work-experience and language
                            // text into F1 and F2 of the row just inserted.
                            strSql = "update ZPResumeInfo set A0125='" + obj.ToString() + "',F1='" + workExp1 + "',F2='" + language1 + "' where ID=" + obj.ToString();

                            // One batch holds three statements: the update, the removal of any
                            // existing ZPResumeInfo_3 row for this ID, and a fresh row holding the
                            // whole text with quotes doubled. ExecuteNonQuery sends them together.
                            strSql_3 = strSql + " delete from ZPResumeInfo_3 where ResumeID=" + obj.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + obj.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                            _mydal.ExecuteNonQuery(strSql_3);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // The insert gave no ID, so the call reports failure and no follow-up work
                        // is attempted.
                        res = false;
                    }
                }
                catch
                {
                    // Reached when the date conversion or the insert throws, so nothing was saved.
                    res = false;
                }
                return res;
            }
            catch (Exception)
            {
                // Reached when parsing itself throws, for example on a Substring whose span is out
                // of range, before any database work.
                return false;
            }
        }

        /// <summary>
        /// Same parsing as the overload above, with these differences. The caller also supplies
        /// MessageID and ResumeName, stored in MessageID and A0123, and a Date that must parse as a
        /// date. Parsing runs outside any try, so an exception there reaches the caller; only the
        /// database part is guarded. Returns true for a duplicate or an inserted row, false when no
        /// ID came back or the insert threw.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
            GetBaseInfo baseInfo = new GetBaseInfo();
            ClearHtml ch = new ClearHtml();

            #region "共用字段"
            string attach = "";
            string attach2 = "";
            #endregion
            #region "网站标记字段"
            string basicMark = "基本信息";
            string expectJobMark = "求职意向";
            string selfInfoMark = "自我评价";
            string jobMark = "工作经验";
            string programMark = "项目经验";
            string schoolMark = "教育经历";
            string credentials = "证书";
            string language = "语言水平";
            string computerLang = "IT技能";
            string train = "培训经历";
            #endregion
            #region "公共部分"
            if (baseInfo.GetMatchIndex(basicMark, getTxt) < 0)
            {
                baseInfo.GetMatchIndex("个人信息", getTxt);
            }
            //简历记录位置的保存
            System.Collections.ArrayList list = new System.Collections.ArrayList();

            #endregion

            #region "个人基本信息部分"
            #region "个人基本信息字段"
            string perName = "姓名";
            string perSex = "性别";
            string perHome = "居住地";
            string workTime = "工作年限";
            string perRegister = "户口";
            string watch = "目前年薪";
            string perAddress = "地址";
            string perZip = "邮编";
            string perPhone = "家宅电话";
            string perMobile = "移动电话";
            string priPage = "个人主页";
            string compPhone = "公司电话";
            string pagerPhone = "传呼机";
            string ids = "证件类型";
            string idn = "证件号";
            string school = "毕业学校";
            string schoolCode = "学历";
            string tel = "联系电话";
            string age = "年龄";
            string workType = "工作类型";
            string schoolType = "教育程度";

            //期望工作
            string wantJob = "期望职位";
            string wantWage = "期望薪资";
            string wantArea = "期望工作地点";
            string wantTypeWork = "期望行业";
            string canS = "职业专长";

            //个人其他补录选项
            string emailStr = "电子邮箱";
            string homePhone = "家庭电话";
            string expectStr = "求职意向";
            string inWork = "到岗所需时间";
            string birthday = "出生日期";
            string address = "通讯地址";
            string job = "专业";
            string birth = "出生年月";
            string birth2 = "出身年月";
            string workStr = "工作经验";
            string eduStr = "学历以及专业";
            string emailAddress = "E-mail";
            string origPlace = "原籍";

            //政治面貌
            string political = "政治面貌";
            string perGraduate = "毕业院校";

            string selfEvaluation = "自我评价";
            string eduBack = "教育背景";
            string eduExper = "教育经历";
            string project = "项目经验";
            string lang = "语言水平";
            string currentAddress = "现居住地";
            string cellPhone = "手机";
            string Email = "Email";
            string ItSkill = "IT技能";
            string emailformat = "电子邮件";
            string skill = "特长技能";
            string origin = "籍贯";
            string expectType = "期望从事行业";
            string expectWorkArea = "要求工作地点";
            string expectWage = "期望工资";
            string expectStrType = "期望从事职业";
            string expectWageMonth = "期望月薪";
            string expectCompType = "期望企业类型";
            string techWkStr = "技术特长";
            string workStrExp = "工作经历";
            string national = "国籍";
            string residence = "户口所在地";
            string matrimo = "婚姻状况";
            string education = "教育培训";
            string flagIsMatrimony = "婚否";
            string flagHeight = "身高";
            string flagresidence = "户籍";

            #region "20150604新加字段"
            string contact = "联系方式";
            string addrArea = "所在地区";
            string healthy = "健康状况";
            #endregion
            #endregion
            // Same label set and order as the overload above. The list again pairs every field
            // label with its position, and every cut below looks for its end in it.
            int perNameNum = baseInfo.GetMatchIndex(perName, getTxt);
            list.Add(new FlagItem(perNameNum, perName));
            int perSexNum = baseInfo.GetMatchIndex(perSex, getTxt);
            list.Add(new FlagItem(perSexNum, perSex));
            int perHomeNum = baseInfo.GetMatchIndex(perHome, getTxt);
            list.Add(new FlagItem(perHomeNum, perHome));
            int workTimeNum = baseInfo.GetMatchIndex(workTime, getTxt);
            list.Add(new FlagItem(workTimeNum, workTime));
            int perRegisterNum = baseInfo.GetMatchIndex(perRegister, getTxt);
            list.Add(new FlagItem(perRegisterNum, perRegister));
            int watchNum = baseInfo.GetMatchIndex(watch, getTxt);
            list.Add(new FlagItem(watchNum, watch));
            int perAddressNum = baseInfo.GetMatchIndex(perAddress, getTxt);
            list.Add(new FlagItem(perAddressNum, perAddress));
            int perZipNum = baseInfo.GetMatchIndex(perZip, getTxt);
            list.Add(new FlagItem(perZipNum, perZip));
            int perMobileNum = baseInfo.GetMatchIndex(perMobile, getTxt);
            list.Add(new FlagItem(perMobileNum, perMobile));
            int perPhoneNum = baseInfo.GetMatchIndex(perPhone, getTxt);
            list.Add(new FlagItem(perPhoneNum, perPhone));

            int priPageNum = baseInfo.GetMatchIndex(priPage, getTxt);
            list.Add(new FlagItem(priPageNum, priPage));
            int compPhoneNum = baseInfo.GetMatchIndex(compPhone, getTxt);
            list.Add(new FlagItem(compPhoneNum, compPhone));
            int pagerPhoneNum = baseInfo.GetMatchIndex(pagerPhone, getTxt);
            list.Add(new FlagItem(pagerPhoneNum, pagerPhone));
            int idsNum = baseInfo.GetMatchIndex(ids, getTxt);
            list.Add(new FlagItem(idsNum, ids));
            int idnNum = baseInfo.GetMatchIndex(idn, getTxt);
            list.Add(new FlagItem(idnNum, idn));
            int schoolNum = baseInfo.GetMatchIndex(school, getTxt);
            list.Add(new FlagItem(schoolNum, school));
            int schoolCodeNum = baseInfo.GetMatchIndex(schoolCode, getTxt);
            list.Add(new FlagItem(schoolCodeNum, schoolCode));

            int telNum = baseInfo.GetMatchIndex(tel, getTxt);
            list.Add(new FlagItem(telNum, tel));
            int ageNum = baseInfo.GetMatchIndex(age, getTxt);
            list.Add(new FlagItem(ageNum, age));
            int workTypeNum = baseInfo.GetMatchIndex(workType, getTxt);
            list.Add(new FlagItem(workTypeNum, workType));
            int schoolTypeNum = baseInfo.GetMatchIndex(schoolType, getTxt);
            list.Add(new FlagItem(schoolTypeNum, schoolType));

            //期望工作
            int wantJobNum = baseInfo.GetMatchIndex(wantJob, getTxt);
            list.Add(new FlagItem(wantJobNum, wantJob));
            int wantWageNum = baseInfo.GetMatchIndex(wantWage, getTxt);
            list.Add(new FlagItem(wantWageNum, wantWage));
            int wantAreaNum = baseInfo.GetMatchIndex(wantArea, getTxt);
            list.Add(new FlagItem(wantAreaNum, wantArea));
            int wantTypeWorkNum = baseInfo.GetMatchIndex(wantTypeWork, getTxt);
            list.Add(new FlagItem(wantTypeWorkNum, wantTypeWork));
            int canSNum = baseInfo.GetMatchIndex(canS, getTxt);
            list.Add(new FlagItem(canSNum, canS));

            //增加个人信息
            int emailStrNum = baseInfo.GetMatchIndex(emailStr, getTxt);
            list.Add(new FlagItem(emailStrNum, emailStr));
            int homePhoneNum = baseInfo.GetMatchIndex(homePhone, getTxt);
            list.Add(new FlagItem(homePhoneNum, homePhone));
            int expectStrNum = baseInfo.GetMatchIndex(expectStr, getTxt);
            list.Add(new FlagItem(expectStrNum, expectStr));
            int inWorkNum = baseInfo.GetMatchIndex(inWork, getTxt);
            list.Add(new FlagItem(inWorkNum, inWork));
            int birthdayNum = baseInfo.GetMatchIndex(birthday, getTxt);
            list.Add(new FlagItem(birthdayNum, birthday));
            int addressNum = baseInfo.GetMatchIndex(address, getTxt);
            list.Add(new FlagItem(addressNum, address));
            int jobNum = baseInfo.GetMatchIndex(job, getTxt);
            list.Add(new FlagItem(jobNum, job));
            int birthNum = baseInfo.GetMatchIndex(birth, getTxt);
            list.Add(new FlagItem(birthNum, birth));
            int birth2Num = baseInfo.GetMatchIndex(birth2, getTxt);
            list.Add(new FlagItem(birth2Num, birth2));
            int workStrNum = 0;
            // Same rule for 工作经验 as above: searched from the job-intention label when that sits
            // past position 0, otherwise the last occurrence.
            if (expectStrNum > 0)
            {
                workStrNum = getTxt.IndexOf(workStr, expectStrNum);
                list.Add(new FlagItem(workStrNum, workStr));
            }
            else
            {
                workStrNum = getTxt.LastIndexOf(workStr);
                list.Add(new FlagItem(workStrNum, workStr));
            }
            int eduStrNum = baseInfo.GetMatchIndex(eduStr, getTxt);
            list.Add(new FlagItem(eduStrNum, eduStr));
            int emailAddressNum = baseInfo.GetMatchIndex(emailAddress, getTxt);
            list.Add(new FlagItem(emailAddressNum, emailAddress));
            int origPlaceNum = baseInfo.GetMatchIndex(origPlace, getTxt);
            list.Add(new FlagItem(origPlaceNum, origPlace));
            //增加政治面貌
            int politicalNum = baseInfo.GetMatchIndex(political, getTxt);
            list.Add(new FlagItem(politicalNum, political));
            int perGraduateNum = baseInfo.GetMatchIndex(perGraduate, getTxt);
            list.Add(new FlagItem(perGraduateNum, perGraduate));
            int selfEvaluationNum = baseInfo.GetMatchIndex(selfEvaluation, getTxt);
            list.Add(new FlagItem(selfEvaluationNum, selfEvaluation));
            int eduBackNum = baseInfo.GetMatchIndex(eduBack, getTxt);
            list.Add(new FlagItem(eduBackNum, eduBack));
            int eduExperNum = baseInfo.GetMatchIndex(eduExper, getTxt);
            list.Add(new FlagItem(eduExperNum, eduExper));
            int projectNum = baseInfo.GetMatchIndex(project, getTxt);
            list.Add(new FlagItem(projectNum, project));
            int langNum = baseInfo.GetMatchIndex(lang, getTxt);
            list.Add(new FlagItem(langNum, lang));
            int currentAddressNum = baseInfo.GetMatchIndex(currentAddress, getTxt);
            list.Add(new FlagItem(currentAddressNum, currentAddress));
            int cellPhoneNum = baseInfo.GetMatchIndex(cellPhone, getTxt);
            list.Add(new FlagItem(cellPhoneNum, cellPhone));
            int EmailNum = getTxt.ToLower().IndexOf("email");
            list.Add(new FlagItem(EmailNum, Email));
            int ItSkillNum = getTxt.ToLower().IndexOf("it技能");
            list.Add(new FlagItem(ItSkillNum, ItSkill));
            int emailformatNum = baseInfo.GetMatchIndex(emailformat, getTxt);
            list.Add(new FlagItem(emailformatNum, emailformat));
            int skillNum = baseInfo.GetMatchIndex(skill, getTxt);
            list.Add(new FlagItem(skillNum, skill));
            int originNum = baseInfo.GetMatchIndex(origin, getTxt);
            list.Add(new FlagItem(originNum, origin));
            int expectTypeNum = baseInfo.GetMatchIndex(expectType, getTxt);
            list.Add(new FlagItem(expectTypeNum, expectType));
            int expectWorkAreaNum = baseInfo.GetMatchIndex(expectWorkArea, getTxt);
            list.Add(new FlagItem(expectWorkAreaNum, expectWorkArea));
            int expectWageNum = baseInfo.GetMatchIndex(expectWage, getTxt);
            list.Add(new FlagItem(expectWageNum, expectWage));
            int expectStrTypeNum = baseInfo.GetMatchIndex(expectStrType, getTxt);
            list.Add(new FlagItem(expectStrTypeNum, expectStrType));
            int expectWageMonthNum = baseInfo.GetMatchIndex(expectWageMonth, getTxt);
            list.Add(new FlagItem(expectWageMonthNum, expectWageMonth));
            int expectCompTypeNum = baseInfo.GetMatchIndex(expectCompType, getTxt);
            list.Add(new FlagItem(expectCompTypeNum, expectCompType));
            int techWkStrNum = baseInfo.GetMatchIndex(techWkStr, getTxt);
            list.Add(new FlagItem(techWkStrNum, techWkStr));
            int workStrExpNum = baseInfo.GetMatchIndex(workStrExp, getTxt);
            list.Add(new FlagItem(workStrExpNum, workStrExp));
            int nationatlNum = baseInfo.GetMatchIndex(national, getTxt);
            list.Add(new FlagItem(nationatlNum, national));
            int residenceNum = baseInfo.GetMatchIndex(residence, getTxt);
            list.Add(new FlagItem(residenceNum, residence));
            int matrimoNum = baseInfo.GetMatchIndex(matrimo, getTxt);
            list.Add(new FlagItem(matrimoNum, matrimo));
            int educationNum = baseInfo.GetMatchIndex(education, getTxt);
            list.Add(new FlagItem(educationNum, education));
            int flagIsMatrimonyNum = baseInfo.GetMatchIndex(flagIsMatrimony, getTxt);
            list.Add(new FlagItem(flagIsMatrimonyNum, flagIsMatrimony));
            int flagHeightNum = baseInfo.GetMatchIndex(flagHeight, getTxt);
            list.Add(new FlagItem(flagHeightNum, flagHeight));
            int flagresidenceNum = baseInfo.GetMatchIndex(flagresidence, getTxt);
            list.Add(new FlagItem(flagresidenceNum, flagresidence));

            int contactNum = baseInfo.GetMatchIndex(contact, getTxt);
            list.Add(new FlagItem(contactNum, contact));
            int addrAreaNum = baseInfo.GetMatchIndex(addrArea, getTxt);
            list.Add(new FlagItem(addrAreaNum, addrArea));
            int healthyNum = baseInfo.GetMatchIndex(healthy, getTxt);
            list.Add(new FlagItem(healthyNum, healthy));
            #endregion

            #region "性别"
            string male = "男";
            string female = "女";
            int maleNum = baseInfo.GetMatchIndex(male, getTxt);
            int femaleNum = baseInfo.GetMatchIndex(female, getTxt);
            string sexStr = "";
            if (maleNum > 0)
            {
                sexStr = male;
            }
            else if (femaleNum > 0)
            {
                sexStr = female;
            }
            #endregion

            #region "姓名"
            string nameStr = "";
            // The name follows the same rules as above: position 0 accepted, span-length guard, at
            // most three characters, and the full-width parenthesis removed.
            if (perNameNum >= 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > perNameNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (getTxt.Length > nextLabelIndex - perNameNum - perName.Length)
                {
                    nameStr = getTxt.Substring(perNameNum + perName.Length, nextLabelIndex - perNameNum - perName.Length).Replace("：", "").Replace(":", "");
                }
                if (nameStr.Length > 3)
                {
                    nameStr = nameStr.Substring(0, 3);
                }
                nameStr = nameStr.Replace("（", "");
            }
            #endregion

            #region "居住地"
            string resumeNo = "";
            string homeAddressStr = "";
            if (perHomeNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > perHomeNum && myItem.Index < nextLabelIndex && myItem.Value != "地址")
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                // In this overload, the address, birth and several other cuts test the sentinel
                // directly: without a later label, the value stays empty.
                if (nextLabelIndex != 1000000)
                {
                    homeAddressStr = getTxt.Substring(perHomeNum + perHome.Length, nextLabelIndex - perHomeNum - perHome.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (addressNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > addressNum && myItem.Index < nextLabelIndex && myItem.Value != "地址")
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    homeAddressStr = getTxt.Substring(addressNum + address.Length, nextLabelIndex - addressNum - address.Length).Replace("：", "").Replace(":", "");
                }
            }
            #endregion

            #region "出生日期"
            string birthStr = "";
            if (birthdayNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > birthdayNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    birthStr = getTxt.Substring(birthdayNum + birthday.Length, nextLabelIndex - birthdayNum - birthday.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (birthNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > birthNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    birthStr = getTxt.Substring(birthNum + birth.Length, nextLabelIndex - birthNum - birth.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (birth2Num > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > birth2Num && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    birthStr = getTxt.Substring(birth2Num + birth2.Length, nextLabelIndex - birth2Num - birth2.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (ageNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > ageNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    birthStr = getTxt.Substring(ageNum + age.Length, nextLabelIndex - ageNum - age.Length).Replace("：", "").Replace(":", "");
                }
            }
            else
            {
                birthStr = baseInfo.getBirthForOther(getTxt);
            }
            #endregion

            #region "自动查重,符合条件就退出解析并提示此人信息已经存在"

            // The duplicate check here leaves out the phone. Only name, sex, birth value and
            // subject are passed.
            int dt = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(nameStr, sexStr, birthStr, subject);
            if (dt > 0)
            {
                // Same early exit as above: the instance fields record the existing ID, and the
                // method returns true without inserting.
                this.SameResume = true;
                this.SameResumeID = dt;
                return true;
            }
            #endregion

            #region "婚否字段"
            string getIsMatrimony = "";
            if (getTxt.IndexOf("未婚") > 0)
            {
                getIsMatrimony = "未婚";
            }
            else if (getTxt.IndexOf("已婚") > 0)
            {
                getIsMatrimony = "已婚";
            }
            // The phone key is computed after the duplicate check, because here it is needed only
            // for column A0122.
            string mobile = baseInfo.getEmail(getTxt).ToString().Replace("移动电话", "").Replace("家庭电话", "").Replace("工作电话", "").Replace("联系电话", "").Replace("电话", "");
            #endregion

            #region "年限"
            string getnianxian = "";

            // Work years use the same four-step chain as above, each step tried only while the
            // result is still blank.
            getnianxian = this.GetnianxianJob(getTxt);
            if (getnianxian.Trim() == "" && workTimeNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > workTimeNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    getnianxian = getTxt.Substring(workTimeNum + workTime.Length, nextLabelIndex - workTimeNum - workTime.Length).Replace("：", "").Replace(":", "");
                }
            }

            if (getnianxian.Trim() == "")
            {
                string a1 = "在读学生";
                string a2 = "应届毕业生";
                string a3 = "一年以上";
                string a4 = "二年以上";
                string a5 = "三年以上";
                string a6 = "五年以上";
                string a7 = "八年以上";
                string a8 = "十年以上";
                string a8b = "一年半";
                string a8c = "一年";
                string a8d = "二年半";
                string a8e = "二年";
                string a8f = "三年半";
                string a8g = "三年";
                string a8h = "四年半";
                string a8i = "四年";
                string a8j = "五年半";
                string a8k = "五年";
                string a8l = "半年";
                string[] arr = new string[] { a1, a2, a3, a4, a5, a6, a7, a8, a8b, a8c, a8d, a8e, a8f, a8g, a8h, a8i, a8j, a8k, a8l };
                if (baseInfo.GetMatchIndex(basicMark, getTxt) > 0 || baseInfo.GetMatchIndex("个人信息", getTxt) > 0)
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (baseInfo.GetMatchIndex(arr[i].ToString(), getTxt) > 0)
                        {
                            getnianxian = arr[i].Trim().ToString();
                            break;
                        }
                    }
                }
            }

            if (getnianxian.Trim() == "" && workStrNum > 0 && selfEvaluationNum > workStrNum)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > workStrNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    getnianxian = getTxt.Substring(workStrNum + workStr.Length, nextLabelIndex - workStrNum - workStr.Length).Replace("：", "").Replace(":", "");
                }
            }
            #endregion

            #region "年薪"
            string getNianxinq = "";
            string eduBackStr = "";
            if (watchNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > watchNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                // The salary guard compares the span length with the text length, as in the other
                // overload, so without a later label nothing is read.
                if (nextLabelIndex - watchNum - watch.Length < getTxt.Length)
                {
                    getNianxinq = getTxt.Substring(watchNum + watch.Length, nextLabelIndex - watchNum - watch.Length).Replace("：", "").Replace(":", "");
                }
            }
            #endregion

            #region "教育背景"
            eduBackStr = "";
            if (eduBackNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > eduBackNum && myItem.Index < nextLabelIndex && myItem.Value != "专业")
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex - eduBackNum - eduBack.Length < getTxt.Length)
                {
                    eduBackStr = getTxt.Substring(eduBackNum + eduBack.Length, nextLabelIndex - eduBackNum - eduBack.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (eduExperNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > eduExperNum && myItem.Index < nextLabelIndex && myItem.Value != "专业")
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex - eduExperNum - eduExper.Length < getTxt.Length)
                {
                    eduBackStr = getTxt.Substring(eduExperNum + eduExper.Length, nextLabelIndex - eduExperNum - eduExper.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (educationNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > educationNum && myItem.Index < nextLabelIndex && myItem.Value != "专业")
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex - educationNum - education.Length < getTxt.Length)
                {
                    eduBackStr = getTxt.Substring(educationNum + education.Length, nextLabelIndex - educationNum - education.Length).Replace("：", "").Replace(":", "");
                }
            }
            #endregion

            //联系电话
            string wantWageStr = "";
            string wantWageMonthStr = "";
            string getStrType = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Here the mobile number needs a later label. Without one, it stays empty, since there
            // is no read to the end of the text.
            if (perMobileNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > perMobileNum && myItem.Index < nextLabelIndex && myItem.Value != "电话")
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    wantWageStr = getTxt.Substring(perMobileNum + perMobile.Length, nextLabelIndex - perMobileNum - perMobile.Length).Replace("：", "").Replace(":", "");
                }
            }
            // The fallback rules for 联系电话, 家庭电话 and 手机, with the eleven-character cap and the
            // Getphone51job search, are the same as above.
            if (perMobileNum == -1 && perPhoneNum == -1 && compPhoneNum == -1)
            {
                if (telNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > telNum && myItem.Index < nextLabelIndex && myItem.Value != homePhone)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }

                    if (nextLabelIndex == 1000000 || nextLabelIndex - telNum - tel.Length > getTxt.Length)
                    {
                        wantWageStr = getTxt.Substring(telNum + tel.Length, Math.Min(11, getTxt.Length - telNum - tel.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        wantWageStr = getTxt.Substring(telNum + tel.Length, nextLabelIndex - telNum - tel.Length).Replace("：", "").Replace(":", "");
                    }
                }

                else if (homePhoneNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > homePhoneNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }

                    if (nextLabelIndex == 1000000 || nextLabelIndex - homePhoneNum - homePhone.Length > getTxt.Length)
                    {
                        wantWageStr = getTxt.Substring(homePhoneNum + homePhone.Length, Math.Min(11, getTxt.Length - homePhoneNum - homePhone.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        wantWageStr = getTxt.Substring(homePhoneNum + homePhone.Length, nextLabelIndex - homePhoneNum - homePhone.Length).Replace("：", "").Replace(":", "");
                    }
                }

                else if (cellPhoneNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > cellPhoneNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }

                    if (nextLabelIndex == 1000000 || nextLabelIndex - cellPhoneNum - cellPhone.Length > getTxt.Length)
                    {
                        wantWageStr = getTxt.Substring(cellPhoneNum + cellPhone.Length, Math.Min(11, getTxt.Length - cellPhoneNum - cellPhone.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        wantWageStr = getTxt.Substring(cellPhoneNum + cellPhone.Length, nextLabelIndex - cellPhoneNum - cellPhone.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (wantWageStr.Trim() == "")
                {
                    wantWageStr = this.Getphone51job(getTxt);
                }
            }
            // Same cleanup as above: characters outside 0x00–0xFF and ASCII letters are removed
            // from the phone value.
            wantWageStr = Regex.Replace(wantWageStr, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");
            //户口所在地
            string wntWorkArea2Str = "";
            if (residenceNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > residenceNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                // As above, only 户口所在地 has the four-character fallback when no label follows.
                if (nextLabelIndex == 1000000 || nextLabelIndex - residenceNum - residence.Length > getTxt.Length)
                {
                    wntWorkArea2Str = getTxt.Substring(residenceNum + residence.Length, Math.Min(4, getTxt.Length - residenceNum - residence.Length)).Replace("：", "").Replace(":", "");
                }
                else
                {
                    wntWorkArea2Str = getTxt.Substring(residenceNum + residence.Length, nextLabelIndex - residenceNum - residence.Length).Replace("：", "").Replace(":", "");
                }

            }
            else if (perRegisterNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > perRegisterNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    wntWorkArea2Str = getTxt.Substring(perRegisterNum + perRegister.Length, nextLabelIndex - perRegisterNum - perRegister.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (origPlaceNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > origPlaceNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    wntWorkArea2Str = getTxt.Substring(origPlaceNum + origPlace.Length, nextLabelIndex - origPlaceNum - origPlace.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (originNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > originNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    wntWorkArea2Str = getTxt.Substring(originNum + origin.Length, nextLabelIndex - originNum - origin.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (flagresidenceNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > flagresidenceNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    wntWorkArea2Str = getTxt.Substring(flagresidenceNum + flagresidence.Length, nextLabelIndex - flagresidenceNum - flagresidence.Length).Replace("：", "").Replace(":", "");
                }
            }
            //学历
            string gethighschool = "";
            gethighschool = baseInfo.getXueLiWgx2(getTxt);
            switch (gethighschool)
            {
                case "":
                case "未填写":
                    if (eduStrNum > 0)
                    {
                        int nextLabelIndex = 1000000;

                        foreach (FlagItem myItem in list)
                        {
                            if (myItem.Index > eduStrNum && myItem.Index < nextLabelIndex && myItem.Value != job)
                            {
                                nextLabelIndex = myItem.Index;
                            }
                        }
                        // In this overload, the 学历以及专业 cut uses the span-length guard instead of
                        // the sentinel test. The outcome without a later label is the same empty
                        // value.
                        if (nextLabelIndex - eduStrNum - eduStr.Length < getTxt.Length)
                        {
                            gethighschool = getTxt.Substring(eduStrNum + eduStr.Length, nextLabelIndex - eduStrNum - eduStr.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (schoolCodeNum > 0)
                    {
                        int nextLabelIndex = 1000000;

                        foreach (FlagItem myItem in list)
                        {
                            if (myItem.Index > schoolCodeNum && myItem.Index < nextLabelIndex)
                            {
                                nextLabelIndex = myItem.Index;
                            }
                        }
                        if (nextLabelIndex - schoolCodeNum - schoolCode.Length < getTxt.Length)
                        {
                            gethighschool = getTxt.Substring(schoolCodeNum + schoolCode.Length, nextLabelIndex - schoolCodeNum - schoolCode.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    break;
            }
            if (gethighschool == "" || gethighschool == "未填写")
            {
                gethighschool = baseInfo.getXueLiWgx2(getTxt);
            }

            attach = "'" + SqlText(nameStr) + "','" + SqlText(sexStr) + "','" + SqlText(birthStr) + "','" + SqlText(homeAddressStr) + "','" + SqlText(getNianxinq) + "'";
            attach = attach + ",'" + SqlText(eduBackStr) + "','" + SqlText(mobile) + "','" + SqlText(wantWageMonthStr) + "','" + SqlText(getStrType) + "','" + SqlText(wantWageStr) + "'";
            attach = attach + ",'" + SqlText(getnianxian) + "','" + SqlText(wntWorkArea2Str) + "','" + SqlText(resumeNo) + "','" + SqlText(gethighschool) + "'";

            #region "求职意向"
            baseInfo.GetMatchIndex(expectJobMark, getTxt);
            string fullTime = "全职";
            string partTime = "兼职";
            string fullOrPartTime = "全/兼职";
            string jobTypeStr = "";
            string[] jobTypes = new string[] { fullTime, fullOrPartTime, partTime };
            for (int i = 0; i < jobTypes.Length; i++)
            {
                if (baseInfo.GetMatchIndex(jobTypes[i].ToString(), getTxt) > 0)
                {
                    jobTypeStr = jobTypes[i].ToString();
                    break;
                }
            }
            if (expectStrTypeNum < 0)
            {
                expectStrTypeNum = baseInfo.GetMatchIndex("寻求职位", getTxt);
            }
            string expectTypeStr = "";
            string expectWorkAreaStr = "";
            string expectWageStr = "";
            string expectStrTypeStr = "";
            if (expectTypeNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > expectTypeNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    expectTypeStr = getTxt.Substring(expectTypeNum + expectType.Length, nextLabelIndex - expectTypeNum - expectType.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (expectWorkAreaNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > expectWorkAreaNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    expectWorkAreaStr = getTxt.Substring(expectWorkAreaNum + expectWorkArea.Length, nextLabelIndex - expectWorkAreaNum - expectWorkArea.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (expectWageNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > expectWageNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    expectWageStr = getTxt.Substring(expectWageNum + expectWage.Length, nextLabelIndex - expectWageNum - expectWage.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (expectStrTypeNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > expectStrTypeNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex - expectStrTypeNum - expectStrType.Length < getTxt.Length)
                {
                    expectStrTypeStr = getTxt.Substring(expectStrTypeNum + expectStrType.Length, nextLabelIndex - expectStrTypeNum - expectStrType.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (expectTypeNum < 0 && wantTypeWorkNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > wantTypeWorkNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    expectTypeStr = getTxt.Substring(wantTypeWorkNum + wantTypeWork.Length, nextLabelIndex - wantTypeWorkNum - wantTypeWork.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (expectWorkAreaNum < 0 && wantAreaNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > wantAreaNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    expectWorkAreaStr = getTxt.Substring(wantAreaNum + wantArea.Length, nextLabelIndex - wantAreaNum - wantArea.Length).Replace("：", "").Replace(":", "");
                }
            }
            // Unlike the overload above, the 期望薪资 and 期望月薪 fallbacks here test the sentinel
            // directly.
            if (expectWageNum < 0)
            {
                if (wantWageNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > wantWageNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        expectWageStr = getTxt.Substring(wantWageNum + wantWage.Length, nextLabelIndex - wantWageNum - wantWage.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (expectWageMonthNum > 0)
                {
                    int nextLabelIndex = 1000000;

                    foreach (FlagItem myItem in list)
                    {
                        if (myItem.Index > expectWageMonthNum && myItem.Index < nextLabelIndex)
                        {
                            nextLabelIndex = myItem.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        expectWageStr = getTxt.Substring(expectWageMonthNum + expectWageMonth.Length, nextLabelIndex - expectWageMonthNum - expectWageMonth.Length).Replace("：", "").Replace(":", "");
                    }
                }
            }
            if (expectStrTypeNum < 0 && wantJobNum > 0)
            {
                int nextLabelIndex = 1000000;

                foreach (FlagItem myItem in list)
                {
                    if (myItem.Index > wantJobNum && myItem.Index < nextLabelIndex)
                    {
                        nextLabelIndex = myItem.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    expectStrTypeStr = getTxt.Substring(wantJobNum + wantJob.Length, nextLabelIndex - wantJobNum - wantJob.Length).Replace("：", "").Replace(":", "");
                }
            }
            #endregion

            // Data-access object for the insert and the follow-up batch.
            THRDAL _mydal = new THRDAL();
            try
            {
                string user = "";
                user = getUser;
                // These values stop after the user. MessageID, ResumeName, subject, the two dates
                // and marital status are appended in the insert statement itself.
                attach2 = "";
                attach2 = attach2 + "'" + SqlText(jobTypeStr) + "','" + SqlText(expectWorkAreaStr) + "'";
                attach2 = attach2 + ",'" + SqlText(expectTypeStr) + "','" + SqlText(expectStrTypeStr) + "','" + SqlText(expectWageStr) + "'";
                attach2 = attach2 + "," + attach + ",'" + SqlText(user) + "','" + SqlText(user) + "'";
                string strFieldBase = "";
                strFieldBase = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                // 27 columns: the 25 of the other overload, with MessageID and A0123 placed
                // between RKName and subject, in the same order as the values appended in the
                // statement.
                strFieldBase += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,MessageID,A0123,subject,OPDate,RKDate,A0105 ";
                // Date is parsed twice with Convert.ToDateTime and written as "yyyy-MM-dd
                // HH:mm:ss" to OPDate and RKDate. An empty or unparsable Date throws inside this
                // try, and the call returns false with no row.
                string strSql = "insert into ZPResumeInfo(" + strFieldBase + ")values(" + attach2 + ",'" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','" + SqlText(subject) + "','" + System.Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + System.Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + getIsMatrimony + "'); select @@IDentity";
                object obj = _mydal.ExecuteScalar(strSql);
                // Any non-null identity counts as success. From here, the method returns true
                // whatever the follow-up batch does.
                if (obj != null)
                {
                    try
                    {
                        string strSql_3 = "";
                        // Section headings join the list after the insert, as in the other
                        // overload, to bound the two sections cut below.
                        int expectJobNum2 = baseInfo.GetMatchIndex(expectJobMark, getTxt);
                        list.Add(new FlagItem(expectJobNum2, expectJobMark));
                        #region "判断字段监测"

                        int selfInfoNum2 = -1;
                        int jobMarkNum2 = -1;
                        int programNum2 = -1;
                        int schoolNum2 = -1;
                        int credentialsNum2 = -1;
                        int languageNum2 = -1;
                        int computerLangNum2 = -1;
                        int trainNum2 = -1;

                        string textBack = "";
                        textBack = getTxt;

                        selfInfoNum2 = baseInfo.GetMatchIndex(selfInfoMark, textBack);
                        list.Add(new FlagItem(selfInfoNum2, selfInfoMark));
                        programNum2 = baseInfo.GetMatchIndex(programMark, textBack);
                        list.Add(new FlagItem(programNum2, programMark));
                        schoolNum2 = baseInfo.GetMatchIndex(schoolMark, textBack);
                        if (schoolNum2 < 0)
                        {
                            schoolMark = "教育背景";
                            schoolNum2 = baseInfo.GetMatchIndex(schoolMark, textBack);
                            list.Add(new FlagItem(schoolNum2, schoolMark));
                        }
                        else
                        {
                            list.Add(new FlagItem(schoolNum2, schoolMark));
                        }
                        credentialsNum2 = baseInfo.GetMatchIndex(credentials, textBack);
                        list.Add(new FlagItem(credentialsNum2, credentials));
                        // Here the language heading is found with GetMatchIndex on the whole text,
                        // not only after the education heading.
                        languageNum2 = baseInfo.GetMatchIndex(language, textBack);
                        list.Add(new FlagItem(languageNum2, language));
                        // IT技能 is likewise found with GetMatchIndex here, not by its last
                        // occurrence.
                        computerLangNum2 = baseInfo.GetMatchIndex(computerLang, textBack);
                        list.Add(new FlagItem(computerLangNum2, computerLang));
                        trainNum2 = baseInfo.GetMatchIndex(train, textBack);
                        list.Add(new FlagItem(trainNum2, train));

                        if (expectJobNum2 > 0)
                        {
                            jobMarkNum2 = textBack.IndexOf(jobMark, expectJobNum2);
                            list.Add(new FlagItem(jobMarkNum2, jobMark));
                        }
                        else
                        {
                            jobMarkNum2 = baseInfo.GetMatchIndex(jobMark, textBack);
                            list.Add(new FlagItem(jobMarkNum2, jobMark));
                        }
                        #endregion

                        #region "工作经验"
                        string workExp2 = "";
                        string language2 = "";

                        // Only 工作经验 is tried, with no 工作经历 fallback.
                        if (jobMarkNum2 > 0)
                        {
                            int nextLabelIndex = 1000000;

                            foreach (FlagItem myItem in list)
                            {
                                if (myItem.Index > jobMarkNum2 && myItem.Index < nextLabelIndex && myItem.Value != perHome)
                                {
                                    nextLabelIndex = myItem.Index;
                                }
                            }
                            // Both sections need a later label. Without one they stay empty, and
                            // no length cap applies.
                            if (nextLabelIndex != 1000000 && nextLabelIndex - jobMarkNum2 - jobMark.Length < textBack.Length)
                            {
                                workExp2 = textBack.Substring(jobMarkNum2 + jobMark.Length, nextLabelIndex - jobMarkNum2 - jobMark.Length).Replace("'", "''");
                            }
                        }
                        if (languageNum2 > 0)
                        {
                            int nextLabelIndex = 1000000;

                            foreach (FlagItem myItem in list)
                            {
                                if (myItem.Index > languageNum2 && myItem.Index < nextLabelIndex && myItem.Value != perHome)
                                {
                                    nextLabelIndex = myItem.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - languageNum2 - language.Length < textBack.Length)
                            {
                                language2 = textBack.Substring(languageNum2 + language.Length, nextLabelIndex - languageNum2 - language.Length).Replace("'", "''");
                            }
                        }
                        #endregion

                        // Same update and raw-text batch as above: A0125 gets the new ID, F1 and
                        // F2 get the cut sections, and ZPResumeInfo_3 gets the whole text.
                        string strSql2 = "update ZPResumeInfo set A0125='" + obj.ToString() + "',F1='" + workExp2 + "',F2='" + language2 + "' where ID=" + obj.ToString();
                        strSql_3 = strSql2 + " delete from ZPResumeInfo_3 where ResumeID=" + obj.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + obj.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                        _mydal.ExecuteNonQuery(strSql_3);
                    }
                    catch (Exception)
                    {
                    }
                    // Returns true once the insert gave an ID, even if the follow-up batch threw
                    // and was swallowed.
                    return true;
                }
                // The insert gave no ID.
                return false;
            }
            catch
            {
                // Reached when the date conversion or the insert throws.
                return false;
            }
        }


        /// <summary>
        /// Finds work-years text with three patterns tried in order. It returns the first non-blank
        /// result, or an empty string when none matches.
        /// </summary>
        private string GetnianxianJob(string getTxt)
        {
            ClearHtml ch = new ClearHtml();

            string regStr = "";
            // Matches a one- or two-character count in Chinese numerals or digits followed by
            // 年工作经验, and returns the whole match, for example "10年工作经验" or "五年工作经验".
            Regex RE = new Regex(@"[一二三四五六七八九十0-9]{1,2}年工作经验");

            regStr = RE.Match(getTxt).Groups[0].Value;
            if (regStr.Trim() != "")
            { return regStr; }
            // Matches 工作年限, an optional ASCII or full-width colon, a one- or two-character count
            // and an optional 年. The label and colons are stripped, so "工作年限：5年" yields "5年". A
            // space between the label and the number prevents a match.
            Regex REY3 = new Regex(@"工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");
            regStr = REY3.Match(getTxt).Groups[0].Value;
            if (regStr.Trim() != "")
            {
                return regStr.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }
            // Matches graduation wording: four digits, 年, one or two digits, then 月毕业. It is
            // returned as is, or as an empty string when absent, so the work-years field can end
            // up holding a graduation date instead of a duration.
            Regex REY4 = new Regex(@"[0-9]{4}年[0-9]{1,2}月毕业");
            string str4 = REY4.Match(getTxt).Groups[0].Value;
            return str4;
        }

        /// <summary>
        /// Returns the first run of 11 or 12 digits in the text, or an empty string when there is
        /// none.
        /// </summary>
        private string Getphone51job(string getTxt)
        {
            ClearHtml ch = new ClearHtml();
            // The quantifier is greedy, so for a longer run of digits the first 12 of them are
            // returned.
            Regex RE = new Regex(@"[0-9]{11,12}");
            return RE.Match(getTxt).Groups[0].Value;
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal: null becomes an empty string and each
        /// single quote is doubled, so "a'b" becomes "a''b".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}
