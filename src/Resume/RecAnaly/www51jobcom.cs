/*
 * Turns the plain text of a résumé, and in some overloads its HTML, into one new row of
 * ZPResumeInfo plus a copy of the whole text in ZPResumeInfo_3. Each Flag20Info variant first
 * records where dozens of Chinese labels occur, as FlagItem entries in an ArrayList. It then reads
 * a field as the text from the end of its label to the nearest label recorded after it, with regex
 * and keyword fallbacks when a label is missing. Name, sex, birth date and email, and in
 * Flag20Info1 also the phone, go to AnalyMain's duplicate checks before anything is written; a hit
 * sets SameResume and SameResumeID and returns true. Otherwise the values, mostly quote-doubled by
 * SqlText, are concatenated into one INSERT that returns the new identity, and a follow-up UPDATE
 * and ZPResumeInfo_3 write run in a try block whose failures leave the result true.
 */
namespace TelleLia.Resume.RecAnaly
{
    using MyHRDAL;
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Apart from SameResume and SameResumeID, all parsing state lives in locals of each call. The
    /// private helpers below supply industry names, phone numbers, work-year phrases, HTML-derived
    /// position fields and SQL quoting to the four public parsers.
    /// </summary>
    public class www51jobcom
    {
        /// <summary>
        /// Set to true only by the duplicate branches of the Flag20Info methods, which then return
        /// true without inserting anything. No method in this class sets it back to false, so a
        /// caller that reuses one instance has to clear it between résumés to read it per call.
        /// </summary>
        public bool SameResume;
        /// <summary>
        /// Id returned by whichever AnalyMain duplicate check matched; it is written only when that
        /// id is greater than 0, together with SameResume.
        /// </summary>
        public int SameResumeID;

        /// <summary>
        /// Parses getTxt by label positions, takes the name from the first &lt;strong&gt; span of
        /// sourceHtml or from text patterns, and takes the post (A0206) and A0209 from sourceHtml
        /// alone. Returns true for a duplicate, with SameResume set, or for a row whose INSERT
        /// returned an id. Returns false when that id is null or an exception escapes the inner
        /// handlers. An empty getDate stores the current time as both OPDate and RKDate.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string getSubject, string getDate, string sourceHtml)
        {
            // The catch at the end turns any exception not handled inside into false, for example
            // a Substring whose computed length is negative because a recorded label starts inside
            // the one being read.
            try
            {
                bool result;
                var baseInfo = new GetBaseInfo();
                var bizinfo = "";
                var values = "";
                // list holds one FlagItem per label search, found or not. Every field is read from
                // the end of its label to the smallest list position greater than the label's own,
                // so each label added here can shorten any field that used to run past it.
                var list = new ArrayList();
                var mark1 = "求职意向";
                var mark2 = "自我评价";
                var mark3 = "工作经验";
                var mark4 = "项目经验";
                var mark5 = "教育经历";
                var mark6 = "证书";
                var mark7 = "语言能力";
                var mark8 = "IT技能";
                var mark9 = "培训经历";
                // A position of -1 means not found. Nearly all later tests use > 0, so a label at
                // position 0 is treated the same as a missing one.
                var mark1Index = -1;
                var mark2Index = -1;
                var workMarkIndex = -1;
                var xiangmuIndex = -1;
                var jiaoyuIndex = -1;
                var jiaoyuIndex2 = -1;
                var mark7Index = -1;
                var skillIndex = -1;
                var mark9Index = -1;
                // Labels are added even when not found. A negative position never ends a field,
                // because the nearest-label search only accepts positions greater than a positive
                // label position.
                mark1Index = baseInfo.GetMatchIndex(mark1, getTxt);
                list.Add(new FlagItem(mark1Index, mark1));
                mark2Index = baseInfo.GetMatchIndex(mark2, getTxt);
                list.Add(new FlagItem(mark2Index, mark2));
                xiangmuIndex = baseInfo.GetMatchIndex(mark4, getTxt);
                list.Add(new FlagItem(xiangmuIndex, mark4));
                jiaoyuIndex = baseInfo.GetMatchIndex(mark5, getTxt);
                // When 教育经历 is absent, 教育背景 takes its place and mark5 is reassigned, so exactly
                // one entry for the education heading is added by this step.
                if (jiaoyuIndex < 0)
                {
                    mark5 = "教育背景";
                    jiaoyuIndex = baseInfo.GetMatchIndex(mark5, getTxt);
                    list.Add(new FlagItem(jiaoyuIndex, mark5));
                }
                else
                {
                    list.Add(new FlagItem(jiaoyuIndex, mark5));
                }
                // 证书 is only recorded as a boundary, so its position ends whatever field runs up
                // to a certificate section.
                jiaoyuIndex2 = baseInfo.GetMatchIndex(mark6, getTxt);
                list.Add(new FlagItem(jiaoyuIndex2, mark6));
                // 语言能力 is searched from the education heading onward, so a mention earlier in the
                // text is not taken; IndexOf returns -1 if the word occurs only before that
                // heading.
                if (jiaoyuIndex > 0)
                {
                    mark7Index = getTxt.IndexOf(mark7, jiaoyuIndex);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                else if (workMarkIndex > 0)
                {
                    mark7Index = getTxt.IndexOf(mark7, workMarkIndex);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                else
                {
                    // Without an education heading, GetMatchIndex searches the whole text for
                    // 语言能力.
                    mark7Index = baseInfo.GetMatchIndex(mark7, getTxt);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                // LastIndexOf takes the final occurrence of IT技能 as the boundary, so earlier
                // mentions of it do not end any field.
                skillIndex = getTxt.LastIndexOf(mark8);
                list.Add(new FlagItem(skillIndex, mark8));
                mark9Index = baseInfo.GetMatchIndex(mark9, getTxt);
                list.Add(new FlagItem(mark9Index, mark9));
                // 工作经验 is looked up only after 求职意向 when that heading exists, so an occurrence in
                // front of it is skipped; otherwise GetMatchIndex scans the whole text. This
                // position later starts the work-history text stored in F1.
                if (mark1Index > 0)
                {
                    workMarkIndex = getTxt.IndexOf(mark3, mark1Index);
                    list.Add(new FlagItem(workMarkIndex, mark3));
                }
                else
                {
                    workMarkIndex = baseInfo.GetMatchIndex(mark3, getTxt);
                    list.Add(new FlagItem(workMarkIndex, mark3));
                }
                // Field labels. Many serve only as boundaries in list; the rest are also read as
                // values further down.
                var mark15name = "姓名";
                var mark16sex = "性别";
                var mark17addr = "居住地";
                var mark18workyear = "工作年限";
                var mark19hukou = "户口";
                var mark20salary = "目前年薪";
                var mark3addr = "地址";
                var mark4post = "邮编";
                var mark5homephone = "家庭电话";
                var mark6phone = "移动电话";
                var mark7web = "个人主页";
                var mark27workphone = "公司电话";
                var mark2type = "证件类型";
                var mark3idno = "证件号";
                var mark4school = "毕业学校";
                var mark5xueli = "学历";
                var mark6cell = "联系电话";
                var mark17worktype = "工作类型";
                var mark18xueli = "教育程度";
                var mark7job = "期望职位";
                var mark8salary = "期望薪资";
                var mark9workaddr = "期望工作地点";
                var mark14expert = "期望行业";
                var mark15special = "职业专长";
                var mark16email = "电子邮箱";
                var mark22intent = "求职意向";
                var mark11workday = "到岗所需时间";
                var mark12birth = "出生日期";
                var mark14work = "工作经验";
                var mark15zhengzhi = "政治面貌";
                var mark16minzu = "民族";
                var mark26edu = "教育背景";
                var mark27work = "教育经历";
                var mark28email = "电子邮件";
                var mark29tec = "特长技能";
                var mark30industry = "希望行业";
                var mark31workaddr = "目标地点";
                var mark32salary = "期望工资";
                var mark33aim = "目标职能";
                var mark34salary = "期望薪金";
                var mark35tec = "技术特长";
                var mark36work = "工作经历";
                var mark37guojia = "国籍";
                var mark38hunyin = "婚姻状况";
                var mark39hunyin = "婚否";
                var mark40stature = "身高";
                var mark41aim = "希望职能";
                var mark42cell = "手机";
                // This header is 6 characters long; the code below skips it with the literal 6
                // rather than mark.Length, so changing the header text means changing those
                // literals too.
                var mark = "简历个人信息";
                var zhiweiIndexName = "职位：";
                var mark17xueli = "最高学历";
                var workingname = "公司：";
                var workIndustry = "所属行业：";
                var xueliname = "学历：";
                var xuexiaoname = "学校：";
                var xuexiaoindustry = "学校行业：";
                var monthsalary = "期望月薪：";
                var expsalary = "期望薪水";
                var quzhixiaoling = "求职状态";
                var nameIndex = -1;
                // The 性别 position is only a boundary in list; the sex value itself comes from
                // where 男 and 女 occur.
                var sexIndex = getTxt.IndexOf(mark16sex);
                list.Add(new FlagItem(sexIndex, mark16sex));
                // mark17Index (居住地) later starts the residence value, and mark18Index (工作年限)
                // starts the work-years value, ends the header-based name and, in one layout,
                // starts the email search.
                var mark17Index = baseInfo.GetMatchIndex(mark17addr, getTxt);
                list.Add(new FlagItem(mark17Index, mark17addr));
                var mark18Index = baseInfo.GetMatchIndex(mark18workyear, getTxt);
                list.Add(new FlagItem(mark18Index, mark18workyear));
                // 户口 starts the household-registration value read just before the INSERT.
                var HukouIndex = baseInfo.GetMatchIndex(mark19hukou, getTxt);
                list.Add(new FlagItem(HukouIndex, mark19hukou));
                // 目前年薪 starts the current annual salary value stored in A0109.
                var mark20Index = baseInfo.GetMatchIndex(mark20salary, getTxt);
                list.Add(new FlagItem(mark20Index, mark20salary));
                var mark3addrIndex = baseInfo.GetMatchIndex(mark3addr, getTxt);
                list.Add(new FlagItem(mark3addrIndex, mark3addr));
                var mark4postIndex = baseInfo.GetMatchIndex(mark4post, getTxt);
                list.Add(new FlagItem(mark4postIndex, mark4post));
                // The positions of 移动电话, 家庭电话 and 公司电话 decide whether the 手机 label may be used for
                // the phone; only the first of them is also read as a value.
                var mark6phoneIndex = baseInfo.GetMatchIndex(mark6phone, getTxt);
                list.Add(new FlagItem(mark6phoneIndex, mark6phone));
                var mark5homephoneIndex = baseInfo.GetMatchIndex(mark5homephone, getTxt);
                list.Add(new FlagItem(mark5homephoneIndex, mark5homephone));
                var mark7webIndex = baseInfo.GetMatchIndex(mark7web, getTxt);
                list.Add(new FlagItem(mark7webIndex, mark7web));
                var mark27workphoneIndex = baseInfo.GetMatchIndex(mark27workphone, getTxt);
                list.Add(new FlagItem(mark27workphoneIndex, mark27workphone));
                var mark2typeIndex = baseInfo.GetMatchIndex(mark2type, getTxt);
                list.Add(new FlagItem(mark2typeIndex, mark2type));
                var mark3idnoIndex = baseInfo.GetMatchIndex(mark3idno, getTxt);
                list.Add(new FlagItem(mark3idnoIndex, mark3idno));
                var mark4schoolIndex = baseInfo.GetMatchIndex(mark4school, getTxt);
                list.Add(new FlagItem(mark4schoolIndex, mark4school));
                var mark5xueliIndex = baseInfo.GetMatchIndex(mark5xueli, getTxt);
                list.Add(new FlagItem(mark5xueliIndex, mark5xueli));
                var mark6cellIndex = baseInfo.GetMatchIndex(mark6cell, getTxt);
                list.Add(new FlagItem(mark6cellIndex, mark6cell));
                var mark17worktypeIndex = baseInfo.GetMatchIndex(mark17worktype, getTxt);
                list.Add(new FlagItem(mark17worktypeIndex, mark17worktype));
                var mark18xueliIndex = baseInfo.GetMatchIndex(mark18xueli, getTxt);
                list.Add(new FlagItem(mark18xueliIndex, mark18xueli));
                // 期望职位 is the last choice for the desired function (A0204), used only when neither
                // 目标职能 nor 寻求职位 is found.
                var mark7jobIndex = baseInfo.GetMatchIndex(mark7job, getTxt);
                list.Add(new FlagItem(mark7jobIndex, mark7job));
                // 期望薪资 is the second choice for the expected salary, after 期望工资.
                var mark8salaryIndex = baseInfo.GetMatchIndex(mark8salary, getTxt);
                list.Add(new FlagItem(mark8salaryIndex, mark8salary));
                // 期望工作地点 is used for the target location only when 目标地点 is missing.
                var mark9workaddrIndex = baseInfo.GetMatchIndex(mark9workaddr, getTxt);
                list.Add(new FlagItem(mark9workaddrIndex, mark9workaddr));
                // 期望行业 replaces 希望行业 as the desired industry when the latter is missing.
                var mark14expertIndex = baseInfo.GetMatchIndex(mark14expert, getTxt);
                list.Add(new FlagItem(mark14expertIndex, mark14expert));
                var mark15specialIndex = baseInfo.GetMatchIndex(mark15special, getTxt);
                list.Add(new FlagItem(mark15specialIndex, mark15special));
                var mark16emailIndex = baseInfo.GetMatchIndex(mark16email, getTxt);
                list.Add(new FlagItem(mark16emailIndex, mark16email));
                // 求职意向 is added a second time; duplicate positions are harmless because the
                // nearest-label search uses a strict greater-than.
                var mark22intentIndex = baseInfo.GetMatchIndex(mark22intent, getTxt);
                list.Add(new FlagItem(mark22intentIndex, mark22intent));
                var mark11workdayIndex = baseInfo.GetMatchIndex(mark11workday, getTxt);
                list.Add(new FlagItem(mark11workdayIndex, mark11workday));
                // 出生日期 starts the birth-date value; when it is missing the GetBaseInfo birth
                // extractors take over.
                var mark12birthIndex = baseInfo.GetMatchIndex(mark12birth, getTxt);
                list.Add(new FlagItem(mark12birthIndex, mark12birth));
                var mark15zhengzhiIndex = baseInfo.GetMatchIndex(mark15zhengzhi, getTxt);
                list.Add(new FlagItem(mark15zhengzhiIndex, mark15zhengzhi));
                var mark16minzuIndex = baseInfo.GetMatchIndex(mark16minzu, getTxt);
                list.Add(new FlagItem(mark16minzuIndex, mark16minzu));
                // 教育背景 is the first choice for the education text; 教育经历, recorded just below, is
                // the second.
                var jihuaojiaoyuIndex = baseInfo.GetMatchIndex(mark26edu, getTxt);
                list.Add(new FlagItem(jihuaojiaoyuIndex, mark26edu));
                var mark27workIndex = baseInfo.GetMatchIndex(mark27work, getTxt);
                list.Add(new FlagItem(mark27workIndex, mark27work));
                var mark28emailIndex = baseInfo.GetMatchIndex(mark28email, getTxt);
                list.Add(new FlagItem(mark28emailIndex, mark28email));
                var mark29tecIndex = baseInfo.GetMatchIndex(mark29tec, getTxt);
                list.Add(new FlagItem(mark29tecIndex, mark29tec));
                // 希望行业 is the first choice for the desired industry (A0203) in the label layout.
                var mark30industryIndex = baseInfo.GetMatchIndex(mark30industry, getTxt);
                list.Add(new FlagItem(mark30industryIndex, mark30industry));
                // 目标地点 is the first choice for the target location (A0202).
                var mark31workaddrIndex = baseInfo.GetMatchIndex(mark31workaddr, getTxt);
                list.Add(new FlagItem(mark31workaddrIndex, mark31workaddr));
                // 期望工资 is the first choice for the expected salary (A0205).
                var mark32salaryIndex = baseInfo.GetMatchIndex(mark32salary, getTxt);
                list.Add(new FlagItem(mark32salaryIndex, mark32salary));
                // 目标职能 is the first choice for the desired function; if it is missing, 寻求职位 is
                // looked up later in its place.
                var mark33aimIndex = baseInfo.GetMatchIndex(mark33aim, getTxt);
                list.Add(new FlagItem(mark33aimIndex, mark33aim));
                // 期望薪金 is the third salary label, used only when neither 期望工资 nor 期望薪资 is found.
                var mark34salaryIndex = baseInfo.GetMatchIndex(mark34salary, getTxt);
                list.Add(new FlagItem(mark34salaryIndex, mark34salary));
                var mark35tecIndex = baseInfo.GetMatchIndex(mark35tec, getTxt);
                list.Add(new FlagItem(mark35tecIndex, mark35tec));
                // 工作经历 is the fallback heading for the work history when 工作经验 is missing.
                var mark36workIndex = baseInfo.GetMatchIndex(mark36work, getTxt);
                list.Add(new FlagItem(mark36workIndex, mark36work));
                var mark37guojiaIndex = baseInfo.GetMatchIndex(mark37guojia, getTxt);
                list.Add(new FlagItem(mark37guojiaIndex, mark37guojia));
                var mark38hunyinIndex = baseInfo.GetMatchIndex(mark38hunyin, getTxt);
                list.Add(new FlagItem(mark38hunyinIndex, mark38hunyin));
                var mark39hunyinIndex = baseInfo.GetMatchIndex(mark39hunyin, getTxt);
                list.Add(new FlagItem(mark39hunyinIndex, mark39hunyin));
                var mark40statureIndex = baseInfo.GetMatchIndex(mark40stature, getTxt);
                list.Add(new FlagItem(mark40statureIndex, mark40stature));
                var mark41aimIndex = baseInfo.GetMatchIndex(mark41aim, getTxt);
                list.Add(new FlagItem(mark41aimIndex, mark41aim));
                // 手机 is a last-resort phone label, read only when the other phone labels are all
                // absent.
                var mark42cellIndex = baseInfo.GetMatchIndex(mark42cell, getTxt);
                list.Add(new FlagItem(mark42cellIndex, mark42cell));
                // markIndex locates the 简历个人信息 header used by the header-based name fallback and
                // by the choice of where the email search starts.
                var markIndex = baseInfo.GetMatchIndex(mark, getTxt);
                list.Add(new FlagItem(markIndex, mark));
                // 职位： ends with a full-width colon, so it can also match inside 期望职位：, two
                // characters after that label's start; the read of 期望职位 below guards against that
                // overlap.
                var zhiweiIndexNameIndex = baseInfo.GetMatchIndex(zhiweiIndexName, getTxt);
                list.Add(new FlagItem(zhiweiIndexNameIndex, zhiweiIndexName));
                var mark17xueliIndex = baseInfo.GetMatchIndex(mark17xueli, getTxt);
                list.Add(new FlagItem(mark17xueliIndex, mark17xueli));
                var workingnameIndex = baseInfo.GetMatchIndex(workingname, getTxt);
                list.Add(new FlagItem(workingnameIndex, workingname));
                // 所属行业： decides which way industry and function are read, and it is skipped as a
                // boundary of the work-history text.
                var workIndustryIndex = baseInfo.GetMatchIndex(workIndustry, getTxt);
                list.Add(new FlagItem(workIndustryIndex, workIndustry));
                var xueliIndex = baseInfo.GetMatchIndex(xueliname, getTxt);
                list.Add(new FlagItem(xueliIndex, xueliname));
                var xuexiaoIndex = baseInfo.GetMatchIndex(xuexiaoname, getTxt);
                list.Add(new FlagItem(xuexiaoIndex, xuexiaoname));
                var xuexiaoindustryIndex = baseInfo.GetMatchIndex(xuexiaoindustry, getTxt);
                list.Add(new FlagItem(xuexiaoindustryIndex, xuexiaoindustry));
                var monthsalaryIndex = baseInfo.GetMatchIndex(monthsalary, getTxt);
                list.Add(new FlagItem(monthsalaryIndex, monthsalary));
                var expsalaryIndex = baseInfo.GetMatchIndex(expsalary, getTxt);
                list.Add(new FlagItem(expsalaryIndex, expsalary));
                var quzhixiaolingIndex = baseInfo.GetMatchIndex(quzhixiaoling, getTxt);
                list.Add(new FlagItem(quzhixiaolingIndex, quzhixiaoling));
                var zuijiaoyuIndex = -1;
                // 工作经验 is recorded once more: after 求职意向 when that exists, otherwise at its last
                // occurrence, which can differ from workMarkIndex.
                if (mark22intentIndex > 0)
                {
                    zuijiaoyuIndex = getTxt.IndexOf(mark14work, mark22intentIndex);
                    list.Add(new FlagItem(zuijiaoyuIndex, mark14work));
                }
                else
                {
                    zuijiaoyuIndex = getTxt.LastIndexOf(mark14work);
                    list.Add(new FlagItem(zuijiaoyuIndex, mark14work));
                }
                // The sex (strA0104, stored in column A0102) is decided from the positions of 男
                // and 女, with fallbacks to 先生 and 小姐.
                var strMan = "男";
                var strWoman = "女";
                var manIndex = baseInfo.GetMatchIndex(strMan, getTxt);
                var womanIndex = baseInfo.GetMatchIndex(strWoman, getTxt);
                var strA0104 = "";
                // 先生/女士 is 5 characters and itself contains 女, so when it is present, 男 and 女 are
                // searched only in the text after it. Those new positions are relative to that
                // tail; only their signs and order are used below.
                var salutationIndex = baseInfo.GetMatchIndex("先生/女士", getTxt);
                if ((salutationIndex > 0) && (getTxt.Length > (salutationIndex + 5)))
                {
                    manIndex = baseInfo.GetMatchIndex(strMan, getTxt.Substring(salutationIndex + 5, getTxt.Length - (salutationIndex + 5)));
                    womanIndex = baseInfo.GetMatchIndex(strWoman, getTxt.Substring(salutationIndex + 5, getTxt.Length - (salutationIndex + 5)));
                }
                // Cases in order: only 男 found at a positive position, only 女, both found with the
                // earlier one winning, then 先生 or 小姐 anywhere. Example: 男 at 40 and 女 at 90 gives
                // 男; with neither word nor salutation the value stays empty.
                if ((manIndex > 0) && (womanIndex == -1))
                {
                    strA0104 = strMan;
                    sexIndex = manIndex - mark16sex.Length;
                }
                else if ((womanIndex > 0) && (manIndex == -1))
                {
                    strA0104 = strWoman;
                    sexIndex = womanIndex - mark16sex.Length;
                }
                else if (((manIndex != -1) && (womanIndex != -1)) && (manIndex < womanIndex))
                {
                    strA0104 = "男";
                }
                else if (((manIndex != -1) && (womanIndex != -1)) && (womanIndex < manIndex))
                {
                    strA0104 = "女";
                }
                else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    strA0104 = "男";
                }
                else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    strA0104 = "女";
                }
                // The name (strA0101, column A0101) is built by a chain of fallbacks; each later
                // step runs only while the value is still empty or blank.
                var strA0101 = "";
                if (nameIndex >= 0)
                {
                    var nextLabelIndex = 1000000;
                    var nextMark = "";
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > nameIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                            nextMark = item.Value;
                        }
                    }
                    if (getTxt.Length > ((nextLabelIndex - nameIndex) - mark15name.Length))
                    {
                        strA0101 = getTxt.Substring(nameIndex + mark15name.Length, (nextLabelIndex - nameIndex) - mark15name.Length).Replace("：", "").Replace(":", "");
                    }
                    if ((strA0101.Length > 3) && (nextMark != "性别"))
                    {
                        strA0101 = strA0101.Substring(0, 3);
                    }
                    else if ((nextMark == "性别") && (strA0101.Length > 30))
                    {
                        var regex12 = new Regex("姓名[：]{0,1}[\\u4e00-\\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        strA0101 = regex12.Match(getTxt).Groups[0].Value;
                        if (strA0101.Trim() != "")
                        {
                            strA0101 = strA0101.Substring(0, strA0101.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                // The text of the first <strong> span of the raw HTML is tried next.
                if (strA0101 == "")
                {
                    strA0101 = GetA0101(sourceHtml);
                }
                // Takes the text between the 6-character 简历个人信息 header and the 工作年限 label.
                // Example: header at 10 and label at 19 give Substring(16, 3). A span over 20
                // characters is cut to its first 3.
                if (strA0101.Trim() == "" && (markIndex > 0 && mark18Index > 0) && (mark18Index > (markIndex + 6)))
                {
                    strA0101 = getTxt.Substring(markIndex + 6, (mark18Index - 6) - markIndex);
                    if (strA0101.Length > 20)
                    {
                        strA0101 = strA0101.Substring(0, 3);
                    }
                }
                // Pattern fallbacks on the plain text, each tried only when the previous one
                // matched nothing.
                if (strA0101.Trim() == "")
                {
                    // Leftmost matching makes the run cover the 7 CJK characters just before 工作经验
                    // (6 when only 6 are there), followed by |男| or |女|; a comma inside the
                    // brackets is also accepted by [男,女].
                    var regex13 = new Regex("[\\u4e00-\\u9fa5]{6,7}工作经验\\|[男,女]+\\|");
                    var name = regex13.Match(getTxt).Groups[0].Value;
                    // Any match of this pattern is at least 13 characters, so the length test
                    // always passes once something matched.
                    if ((name.Trim() != "") && (name.Length > 5))
                    {
                        // The name is first guessed as 3 characters, then as 2, keeping the first
                        // guess that appears in the subject.
                        strA0101 = name.Substring(0, 3);
                        if (getSubject.IndexOf(strA0101) < 0)
                        {
                            strA0101 = name.Substring(0, 2);
                            if (getSubject.IndexOf(strA0101) < 0)
                            {
                                // Neither guess appears in the subject: fall back to 3 characters,
                                // but drop the third when it is one of the numerals 一 to 八.
                                // Example: a run starting 甲乙三年以上 gives 甲乙 rather than 甲乙三.
                                strA0101 = name.Substring(0, 3);
                                var strNum = strA0101.Substring(2, 1);
                                switch (strNum)
                                {
                                    case "一":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "二":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "三":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "四":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "五":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "六":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "七":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "八":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Looser form: 9 or 10 characters that may include commas and full-width
                        // colons before 工作经验. Its 3-then-2 subject guess has no numeral trimming.
                        var regex14 = new Regex("[\\u4e00-\\u9fa5,：]{9,10}工作经验\\|[男,女]+\\|");
                        name = regex14.Match(getTxt).Groups[0].Value;
                        if ((name.Trim() != "") && (name.Length > 5))
                        {
                            strA0101 = name.Substring(0, 3);
                            if (getSubject.IndexOf(strA0101) < 0)
                            {
                                strA0101 = name.Substring(0, 2);
                                if (getSubject.IndexOf(strA0101) < 0)
                                {
                                    strA0101 = name.Substring(0, 3);
                                }
                            }
                        }
                        else
                        {
                            // The name standing alone between the 简历个人信息 header and 工作年限：, with
                            // header and label stripped off.
                            var regex15 = new Regex("简历个人信息[\\u4e00-\\u9fa5]{2,3}工作年限：");
                            strA0101 = regex15.Match(getTxt).Groups[0].Value;
                            if (strA0101.Trim() != "")
                            {
                                strA0101 = strA0101.Replace("简历个人信息", "").Replace("工作年限：", "");
                            }
                            if (strA0101.Trim() == "")
                            {
                                // Fresh-graduate form: 2 or 3 CJK characters before 应届毕业生|男| or
                                // 应届毕业生|女|; removing that suffix leaves the name.
                                var regex16 = new Regex("[\\u4e00-\\u9fa5]{2,3}应届毕业生\\|[男,女]+\\|");
                                name = regex16.Match(getTxt).Groups[0].Value;
                                if ((name.Trim() != "") && (name.Length > 5))
                                {
                                    strA0101 = name.Replace("应届毕业生|男|", "").Replace("应届毕业生|女|", "");
                                }
                            }
                            if (strA0101.Trim() == "")
                            {
                                // Bare form such as 甲乙丙|男|. The length test needs more than 5
                                // characters, so a 2-character name with one sex mark (甲乙|男|,
                                // exactly 5) is rejected.
                                var regex17 = new Regex("[\\u4e00-\\u9fa5]{2,3}\\|[男,女]+\\|");
                                name = regex17.Match(getTxt).Groups[0].Value;
                                if ((name.Trim() != "") && (name.Length > 5))
                                {
                                    strA0101 = name.Replace("|男|", "").Replace("|女|", "");
                                }
                            }
                        }
                    }
                }
                // a0125 stays empty in the INSERT; the UPDATE after it writes the new row id into
                // A0125.
                var a0125 = "";
                var strA0115 = "";
                // Birth date (A0103): the text from the end of 出生日期 to the next label, colons
                // removed. Without that label, getBirthFor51job is tried and then
                // getBirthForOther.
                if (mark12birthIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark12birthIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // With no later label nextLabelIndex keeps its 1000000 sentinel, this length
                    // exceeds any ordinary text, and the value stays empty. Example: label at 120
                    // in a 5000-character text gives 1000000 - 120 - 4 = 999876.
                    if (getTxt.Length > ((nextLabelIndex - mark12birthIndex) - mark12birth.Length))
                    {
                        strA0115 = getTxt.Substring(mark12birthIndex + mark12birth.Length, (nextLabelIndex - mark12birthIndex) - mark12birth.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else
                {
                    strA0115 = baseInfo.getBirthFor51job(getTxt);
                    if (strA0115.Trim() == "")
                    {
                        strA0115 = baseInfo.getBirthForOther(getTxt);
                    }
                }
                // Values longer than 20 characters are cut to their first 10; values of 11 to 20
                // characters are kept whole.
                if (strA0115.Length > 20)
                {
                    strA0115 = strA0115.Substring(0, 10);
                }
                // When the 简历个人信息 layout is detected (the same test as the header-based name
                // above), the email search starts at the 工作年限 label; otherwise getEmail scans the
                // whole text.
                var strA0122 = "";
                if (nameIndex > 0)
                {
                    strA0122 = baseInfo.getEmail(getTxt.Substring(nameIndex, getTxt.Length - nameIndex));
                }
                else if ((markIndex > 0 && mark18Index > 0) && (mark18Index > (markIndex + 6)))
                {
                    strA0122 = baseInfo.getEmail(getTxt.Substring(mark18Index, getTxt.Length - mark18Index));
                }
                else
                {
                    strA0122 = baseInfo.getEmail(getTxt);
                }
                // Address cleanup: lower-case it and drop the trailing d of .comd or .cnd.
                if (strA0122 != "")
                {
                    strA0122 = strA0122.ToLower().Replace(".comd", ".com").Replace(".cnd", ".cn");
                    if (strA0122.IndexOf("电子邮件") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("电子邮件");
                        strA0122 = strA0122.Substring(labelIndex + 4, (strA0122.Length - labelIndex) - 4);
                    }
                    else if (strA0122.IndexOf("email") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("email");
                        strA0122 = strA0122.Substring(labelIndex + 5, (strA0122.Length - labelIndex) - 5);
                    }
                    else if (strA0122.IndexOf("e-mail") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("e-mail");
                        strA0122 = strA0122.Substring(labelIndex + 6, (strA0122.Length - labelIndex) - 6);
                    }
                }
                // Duplicate check on the cleaned email, name, sex, birth date and subject, before
                // any write. A positive id ends the call with true and the id in SameResumeID, so
                // callers must read SameResume to tell a duplicate from an insert.
                var sameResumeId = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(strA0122, strA0101, strA0104, strA0115, getSubject);
                if (sameResumeId > 0)
                {
                    SameResume = true;
                    SameResumeID = sameResumeId;
                    return true;
                }
                // thrdal2 runs the industry-code lookups and the later parameterised UPDATE;
                // thrdal3 runs the INSERT and the ZPResumeInfo_3 write.
                var thrdal2 = new THRDAL();
                var sqlText = "";
                var residence = "";
                // Residence (A0112): the text after 居住地 up to the next label other than 地址, colons
                // removed; it stays empty when no later label exists.
                if (mark17Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark17Index) && (item.Index < nextLabelIndex)) && (item.Value != "地址"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > ((nextLabelIndex - mark17Index) - mark17addr.Length))
                    {
                        residence = getTxt.Substring(mark17Index + mark17addr.Length, (nextLabelIndex - mark17Index) - mark17addr.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Longer residences are cut to 10 characters here; the other overloads discard
                // values over 80 characters instead.
                if (residence.Length > 10)
                {
                    residence = residence.Substring(0, 10);
                }
                // Marital status (A0105) is a keyword test over the whole text: 未婚 wins when both
                // words occur, and an occurrence at position 0 is ignored.
                var marital = "";
                if (getTxt.IndexOf("未婚") > 0)
                {
                    marital = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    marital = "已婚";
                }
                var workYears = "";
                // Work years (column A0104) from the 工作年限 label, only when a later label bounds
                // it; a value of more than 10 characters is cut to its first 9.
                if ((workYears.Trim() == "") && (mark18Index > 0))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark18Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        workYears = getTxt.Substring(mark18Index + mark18workyear.Length, (nextLabelIndex - mark18Index) - mark18workyear.Length).Replace("：", "").Replace(":", "");
                    }
                    if (workYears.Length > 10)
                    {
                        workYears = workYears.Substring(0, 9);
                    }
                }
                // Keyword fallback: the first phrase in this order that occurs past position 0
                // wins, so longer phrases come before the shorter ones they contain. Example: a
                // text whose only such phrase is 三年半 skips 三年以上, 一年半, 一年, 二年半 and 二年 and stops at
                // 三年半 before 三年 is tried; 四年以上 has no entry and is caught by 四年.
                if (workYears.Trim() == "")
                {
                    string[] strArray = { "在读学生", "应届毕业生", "一年以上", "二年以上", "三年以上", "五年以上", "八年以上", "十年以上", "一年半", "一年", "二年半", "二年", "三年半", "三年", "四年半", "四年", "五年半", "五年", "半年", "1年以上", "2年以上", "3年以上" };
                    for (var intJobYear = 0; intJobYear < strArray.Length; intJobYear++)
                    {
                        if (baseInfo.GetMatchIndex(strArray[intJobYear].ToString(), getTxt) > 0)
                        {
                            workYears = strArray[intJobYear].Trim().ToString();
                            break;
                        }
                    }
                }
                if (workYears.Trim() == "")
                {
                    // Last resort: GetnianxianJob, which can return a graduation phrase instead of
                    // a duration.
                    workYears = GetnianxianJob(getTxt);
                }
                // Current annual salary (A0109) after 目前年薪, up to 9 characters; the <
                // getTxt.Length test fails for the 1000000 sentinel, so without a later label it
                // stays empty.
                var currentSalary = "";
                var eduText = "";
                if (mark20Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark20Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark20Index) - mark20salary.Length < getTxt.Length)
                    {
                        currentSalary = getTxt.Substring(mark20Index + mark20salary.Length, (nextLabelIndex - mark20Index) - mark20salary.Length).Replace("：", "").Replace(":", "");
                        if (currentSalary.Length > 9)
                        {
                            currentSalary = currentSalary.Substring(0, 9);
                        }
                    }
                }
                // Education text (A0110): 教育背景 is preferred over 教育经历; when no label follows, the
                // rest of the text is taken and capped at 400 characters.
                eduText = "";
                if (jihuaojiaoyuIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > jihuaojiaoyuIndex) && (item.Index < nextLabelIndex)) && ((item.Value != "专业") && (item.Value != "毕业院校")))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - jihuaojiaoyuIndex) - mark26edu.Length < getTxt.Length)
                    {
                        eduText = getTxt.Substring(jihuaojiaoyuIndex + mark26edu.Length, (nextLabelIndex - jihuaojiaoyuIndex) - mark26edu.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        eduText = getTxt.Substring(jihuaojiaoyuIndex + mark26edu.Length, (getTxt.Length - jihuaojiaoyuIndex) - mark26edu.Length).Replace("'", "''");
                        if (eduText.Length > 400)
                        {
                            eduText = eduText.Substring(0, 400);
                        }
                    }
                }
                else if (mark27workIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark27workIndex) && (item.Index < nextLabelIndex)) && (item.Value != "专业"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark27workIndex) - mark27work.Length < getTxt.Length)
                    {
                        eduText = getTxt.Substring(mark27workIndex + mark27work.Length, (nextLabelIndex - mark27workIndex) - mark27work.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        eduText = getTxt.Substring(mark27workIndex + mark27work.Length, (getTxt.Length - mark27workIndex) - mark27work.Length).Replace("'", "''");
                        if (eduText.Length > 400)
                        {
                            eduText = eduText.Substring(0, 400);
                        }
                    }
                }
                // eduText goes into the INSERT without SqlText, so its quotes are doubled here.
                eduText = eduText.Replace("'", "''");
                var xueli = "";
                // Education level (A0124) from the education text, or from the whole text when
                // that gives nothing or 未填写.
                if (eduText.Trim() != "")
                {
                    xueli = baseInfo.getXueLiWgx2(eduText);
                }
                if ((xueli == "") || (xueli == "未填写"))
                {
                    xueli = baseInfo.getXueLiWgx2(getTxt);
                }
                var a0206 = "";
                if (zhiweiIndexNameIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > zhiweiIndexNameIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // With no later label, the post is taken as up to 11 characters after 职位：,
                    // fewer when the text ends sooner.
                    if ((nextLabelIndex == 1000000) || ((nextLabelIndex - zhiweiIndexNameIndex) - zhiweiIndexName.Length > getTxt.Length))
                    {
                        a0206 = getTxt.Substring(zhiweiIndexNameIndex + zhiweiIndexName.Length, Math.Min(11, getTxt.Length - (zhiweiIndexNameIndex + zhiweiIndexName.Length))).Replace("：", "").Replace(":", "").Replace("'", "''");
                    }
                    else
                    {
                        a0206 = getTxt.Substring(zhiweiIndexNameIndex + zhiweiIndexName.Length, (nextLabelIndex - zhiweiIndexNameIndex) - zhiweiIndexName.Length).Replace("：", "").Replace(":", "").Replace("'", "''");
                    }
                }
                if (a0206.Length > 140)
                {
                    a0206 = a0206.Substring(0, 138);
                }
                // f4 goes into the INSERT empty; the UPDATE after it sets F4 from the work history
                // through GetF4.
                var f4 = "";
                var phone = "";
                var a0116 = "";
                // nowText fills A0117 with the parse time, independent of getDate.
                var nowText = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Phone sources in order: a number marked (手机), any mobile-style number, the 移动电话
                // label, then the 手机 label; each later source runs only while the phone is still
                // empty.
                phone = GetphoneZhaoPin1(getTxt);
                if (phone.Trim() == "")
                {
                    phone = Getphone51job(getTxt);
                }
                // 移动电话 label value up to the next label; without a later label the whole rest of
                // the text is taken, to be filtered below.
                if ((mark6phoneIndex > 0) && (phone.Trim() == ""))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark6phoneIndex) && (item.Index < nextLabelIndex)) && (item.Value != "电话"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark6phoneIndex) - mark6phone.Length < getTxt.Length)
                    {
                        phone = getTxt.Substring(mark6phoneIndex + mark6phone.Length, (nextLabelIndex - mark6phoneIndex) - mark6phone.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        phone = getTxt.Substring(mark6phoneIndex + mark6phone.Length, (getTxt.Length - mark6phoneIndex) - mark6phone.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // The 手机 label is read only when none of 移动电话, 家庭电话 or 公司电话 was found and no
                // number turned up yet.
                if ((((mark6phoneIndex == -1) && (mark5homephoneIndex == -1)) && (mark27workphoneIndex == -1)) && ((phone == "") && (mark42cellIndex > 0)))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark42cellIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // Without a later label at most 11 characters after 手机 are taken, Math.Min
                    // keeping the length inside the text. Example: 手机 at 500 in a 506-character
                    // text takes 506 - 500 - 2 = 4 characters.
                    if ((nextLabelIndex == 1000000) || ((nextLabelIndex - mark42cellIndex) - mark42cell.Length > getTxt.Length))
                    {
                        phone = getTxt.Substring(mark42cellIndex + mark42cell.Length, Math.Min(11, getTxt.Length - mark42cellIndex - mark42cell.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        phone = getTxt.Substring(mark42cellIndex + mark42cell.Length, (nextLabelIndex - mark42cellIndex) - mark42cell.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Removes every character outside U+0000–U+00FF and every ASCII letter, leaving
                // digits, punctuation and spaces; e.g. 电话:123-45 becomes :123-45. The phone is
                // stored in A0118.
                phone = Regex.Replace(phone, "[^\\x00-\\xff]{0,1}[a-zA-Z]{0,1}", "");
                var hukou = "";
                // Household registration (A0111) after 户口 up to the next label; a value over 50
                // characters keeps only its first 3.
                if (HukouIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > HukouIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        hukou = getTxt.Substring(HukouIndex + mark19hukou.Length, (nextLabelIndex - HukouIndex) - mark19hukou.Length).Replace("：", "").Replace(":", "");
                    }
                    if (hukou.Length > 50)
                    {
                        hukou = hukou.Substring(0, 3);
                    }
                }
                // bizinfo's 14 values match, by position only, these INSERT columns: name A0101,
                // sex A0102, birth A0103, residence A0112, current salary A0109, education text
                // A0110, email A0122, a0116 A0116, parse time A0117, phone A0118, work years
                // A0104, hukou A0111, a0125 A0125, education level A0124. The values not passed
                // through SqlText are fixed strings or already quote-doubled.
                var queryString = "'" + SqlText(strA0101) + "','" + strA0104 + "','" + SqlText(strA0115) + "','" + SqlText(residence) + "','" + SqlText(currentSalary) + "'";
                queryString = queryString + ",'" + eduText + "','" + SqlText(strA0122) + "','" + a0116 + "','" + nowText + "','" + SqlText(phone) + "'";
                bizinfo = queryString + ",'" + SqlText(workYears) + "','" + SqlText(hukou) + "','" + a0125 + "','" + SqlText(xueli) + "'";
                // a0201 goes into the INSERT empty; the UPDATE later fills A0201 from the work
                // history.
                var a0201 = "";
                // 目标职能 falls back to 寻求职位, also 4 characters, so mark33aim.Length still skips the
                // right amount. 寻求职位 is not added to list, so it ends no other field.
                if (mark33aimIndex < 0)
                {
                    mark33aimIndex = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                var a0203 = "";
                var a0202 = "";
                var a0205 = "";
                var a0204 = "";
                var a02031 = "";
                // 所属行业： past position 50 selects the block layout, where a 38-character window
                // starting at the label yields industry, function and post; otherwise the separate
                // industry and function labels are read.
                if (workIndustryIndex > 50)
                {
                    try
                    {
                        // The text must run at least 50 characters past the label, more than the
                        // 38 taken, so the window always fits.
                        if (getTxt.Length > (workIndustryIndex + 50))
                        {
                            var industryName = "";
                            var input = getTxt.Substring(workIndustryIndex, 38);
                            // GetA0203 returns where the first industry name from its fixed list
                            // occurs past position 0 of the window, position 0 being the label.
                            // Example: 所属行业：计算机软件… gives 5, so a0204 and a0206 become the
                            // remaining 38 - 10 = 28 characters.
                            var industryNameIndex = GetA0203(input, ref industryName);
                            if ((industryNameIndex > 0) && (industryNameIndex < input.Length))
                            {
                                a0203 = industryName;
                                a0204 = input.Substring(industryNameIndex + industryName.Length, input.Length - (industryNameIndex + industryName.Length));
                                a0206 = a0204;
                            }
                            else
                            {
                                // No listed industry name: the whole window, label included, fills
                                // industry, function and post.
                                a0203 = input;
                                a0204 = input;
                                a0206 = input;
                            }
                            // The code lookup runs only for a recognised name, so a raw window is
                            // stored without A02031.
                            if (industryName != "")
                            {
                                // Reverse LIKE: a row matches when its mc0000 occurs inside the
                                // name, so a row with mc0000 软件 matches 计算机软件. A non-null,
                                // non-DBNull scalar becomes the industry code A02031.
                                sqlText = "select bm0000 from bm_a0203_Find where '" + SqlText(industryName) + "' like '%'+mc0000+'%'";
                                var industryCode = thrdal2.ExecuteScalar(sqlText);
                                if (!Convert.IsDBNull(industryCode) && (industryCode != null))
                                {
                                    a02031 = industryCode.ToString();
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }
                else
                {
                    // Desired industry from 希望行业, only when a later label bounds it and the span
                    // is not empty.
                    if (mark30industryIndex > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark30industryIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        // The > 0 test rejects a next label that starts inside this one; the <
                        // getTxt.Length test rejects the sentinel.
                        if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark30industryIndex) - mark30industry.Length < getTxt.Length)) && ((nextLabelIndex - mark30industryIndex) - mark30industry.Length > 0))
                        {
                            a0203 = getTxt.Substring(mark30industryIndex + mark30industry.Length, (nextLabelIndex - mark30industryIndex) - mark30industry.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    // Desired function (A0204) from 目标职能 or 寻求职位, capped at 400 characters, with
                    // the same sentinel and overlap tests.
                    if (mark33aimIndex > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark33aimIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark33aimIndex) - mark33aim.Length < getTxt.Length)) && ((nextLabelIndex - mark33aimIndex) - mark33aim.Length > 0))
                        {
                            a0204 = getTxt.Substring(mark33aimIndex + mark33aim.Length, (nextLabelIndex - mark33aimIndex) - mark33aim.Length).Replace("：", "").Replace(":", "");
                            if (a0204.Length > 400)
                            {
                                a0204 = a0204.Substring(0, 400);
                            }
                        }
                    }
                    // 期望行业 is read only when 希望行业 is absent, so it never overrides a value found
                    // there.
                    if ((mark30industryIndex < 0) && (mark14expertIndex > 0))
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark14expertIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            a0203 = getTxt.Substring(mark14expertIndex + mark14expert.Length, (nextLabelIndex - mark14expertIndex) - mark14expert.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    // Industry code lookup for whichever industry text was found by the label
                    // layout.
                    if (a0203 != "")
                    {
                        sqlText = "select bm0000 from bm_a0203_Find where '" + SqlText(a0203) + "' like '%'+mc0000+'%'";
                        var industryCode = thrdal2.ExecuteScalar(sqlText);
                        if (!Convert.IsDBNull(industryCode) && (industryCode != null))
                        {
                            a02031 = industryCode.ToString();
                        }
                    }
                    // 期望职位 gives the function only when neither 目标职能 nor 寻求职位 exists. The > 0 test
                    // matters: 职位： is in list and can start 2 characters into 期望职位：, which would
                    // give a length of 2 - 4 = -2.
                    if ((mark33aimIndex < 0) && (mark7jobIndex > 0))
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark7jobIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark7jobIndex) - mark7job.Length > 0)) && (getTxt.Length > (mark7jobIndex + mark7job.Length)))
                        {
                            a0204 = getTxt.Substring(mark7jobIndex + mark7job.Length, (nextLabelIndex - mark7jobIndex) - mark7job.Length).Replace("：", "").Replace(":", "");
                            if (a0204.Length > 400)
                            {
                                a0204 = a0204.Substring(0, 400);
                            }
                        }
                    }
                }
                // Target location (A0202) from 目标地点, otherwise from 期望工作地点 below; both are cut to
                // 10 characters.
                if (mark31workaddrIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark31workaddrIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0202 = getTxt.Substring(mark31workaddrIndex + mark31workaddr.Length, (nextLabelIndex - mark31workaddrIndex) - mark31workaddr.Length).Replace("：", "").Replace(":", "");
                        if (a0202.Length > 10)
                        {
                            a0202 = a0202.Substring(0, 10);
                        }
                    }
                }
                // Expected salary (A0205): 期望工资 first, then 期望薪资, then 期望薪金, each up to the next
                // label.
                if (mark32salaryIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark32salaryIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark32salaryIndex) - mark32salary.Length < getTxt.Length)) && ((nextLabelIndex - mark32salaryIndex) - mark32salary.Length > 0))
                    {
                        a0205 = getTxt.Substring(mark32salaryIndex + mark32salary.Length, (nextLabelIndex - mark32salaryIndex) - mark32salary.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Runs only when 目标地点 is absent, so it never overrides that value.
                if ((mark31workaddrIndex < 0) && (mark9workaddrIndex > 0))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark9workaddrIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0202 = getTxt.Substring(mark9workaddrIndex + mark9workaddr.Length, (nextLabelIndex - mark9workaddrIndex) - mark9workaddr.Length).Replace("：", "").Replace(":", "");
                        if (a0202.Length > 10)
                        {
                            a0202 = a0202.Substring(0, 10);
                        }
                    }
                }
                // Salary fallbacks apply only when 期望工资 was not found at all; finding it with an
                // unusable span still blocks them.
                if (mark32salaryIndex < 0)
                {
                    if (mark8salaryIndex > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark8salaryIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        // No explicit sentinel test: with the 1000000 sentinel the span length
                        // exceeds any text shorter than about a million characters, so the <
                        // getTxt.Length test rejects it.
                        if (((nextLabelIndex - mark8salaryIndex) - mark8salary.Length < getTxt.Length) && ((nextLabelIndex - mark8salaryIndex) - mark8salary.Length > 0))
                        {
                            a0205 = getTxt.Substring(mark8salaryIndex + mark8salary.Length, (nextLabelIndex - mark8salaryIndex) - mark8salary.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (mark34salaryIndex > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark34salaryIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex - mark34salaryIndex) - mark34salary.Length < getTxt.Length) && ((nextLabelIndex - mark34salaryIndex) - mark34salary.Length > 0))
                        {
                            a0205 = getTxt.Substring(mark34salaryIndex + mark34salary.Length, (nextLabelIndex - mark34salaryIndex) - mark34salary.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                if (a0205.Length > 15)
                {
                    a0205 = a0205.Substring(0, 15);
                }
                // The post (A0206) and A0209 come only from the HTML from here on: Get51jobA0206
                // fills them from two adjacent <strong> spans, and both stay empty when that
                // pattern does not match.
                a0206 = "";
                var a0209 = "";
                Get51jobA0206(sourceHtml, ref a0209, ref a0206);
                var thrdal3 = new THRDAL();
                // Failures from here through the INSERT set result to false instead of reaching
                // the outer catch.
                try
                {
                    var opName = "";
                    opName = getUser;
                    // An empty getDate means now; anything else must parse with
                    // Convert.ToDateTime, and the normalised string fills OPDate and RKDate.
                    if (getDate == "")
                    {
                        getDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    values = "";
                    queryString = values;
                    // The first five values are a0201 to a0205 for columns A0201 to A0205; a0201
                    // is always empty at this point.
                    queryString = queryString + "'" + a0201 + "','" + SqlText(a0202) + "'";
                    queryString = queryString + ",'" + SqlText(a0203) + "','" + SqlText(a0204) + "','" + SqlText(a0205) + "'";
                    // Then bizinfo, the user for OPName and RKName, subject, getDate twice,
                    // marital status (A0105), post, F4 and industry code: 28 values for the 28
                    // columns listed below. Columns and values match only by position, so both
                    // strings must change together.
                    values = queryString + "," + bizinfo + ",'" + SqlText(opName) + "','" + SqlText(opName) + "','" + SqlText(getSubject) + "','" + getDate + "','" + getDate + "','" + marital + "','" + SqlText(a0206) + "','" + f4 + "','" + SqlText(a02031) + "' ";
                    var columns = "";
                    columns = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    columns = columns + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105,A0206,F4,A02031 ";
                    // The batch returns @@IDENTITY, the last identity value generated on the
                    // connection, as the new row id.
                    var commandText = "insert into ZPResumeInfo(" + columns + ")values(" + values + "); select @@IDentity";
                    var newResumeId = thrdal3.ExecuteScalar(commandText);
                    // A null scalar counts as a failed insert; any other value makes the result
                    // true, whatever happens in the follow-up steps.
                    if (newResumeId != null)
                    {
                        result = true;
                        // Follow-up writes for the new row; an exception here is swallowed and
                        // leaves result true, with the row as the INSERT left it.
                        try
                        {
                            var strSql = "";
                            var workText = "";
                            var languageText = "";
                            // Work history (F1) from 工作经验, else 工作经历, up to the next label; 居住地
                            // and 所属行业： are skipped as boundaries so such labels inside the
                            // section don't cut it short. Without a later label up to 800
                            // characters are taken.
                            if (workMarkIndex > 0)
                            {
                                var nextLabelIndex = 1000000;
                                foreach (FlagItem item in list)
                                {
                                    if (((item.Index > workMarkIndex) && (item.Index < nextLabelIndex)) && ((item.Value != mark17addr) && (item.Value != workIndustry)))
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if ((nextLabelIndex != 1000000) && ((nextLabelIndex - workMarkIndex) - mark3.Length < getTxt.Length))
                                {
                                    workText = getTxt.Substring(workMarkIndex + mark3.Length, (nextLabelIndex - workMarkIndex) - mark3.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    workText = getTxt.Substring(workMarkIndex + mark3.Length, (getTxt.Length - workMarkIndex) - mark3.Length).Replace("'", "''");
                                    if (workText.Length > 800)
                                    {
                                        workText = workText.Substring(0, 800);
                                    }
                                }
                            }
                            else if (mark36workIndex > 0)
                            {
                                var nextLabelIndex = 1000000;
                                foreach (FlagItem item in list)
                                {
                                    if (((item.Index > mark36workIndex) && (item.Index < nextLabelIndex)) && ((item.Value != mark17addr) && (item.Value != workIndustry)))
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark36workIndex) - mark36work.Length < getTxt.Length))
                                {
                                    workText = getTxt.Substring(mark36workIndex + mark36work.Length, (nextLabelIndex - mark36workIndex) - mark36work.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    workText = getTxt.Substring(mark36workIndex + mark36work.Length, (getTxt.Length - mark36workIndex) - mark36work.Length).Replace("'", "''");
                                    if (workText.Length > 800)
                                    {
                                        workText = workText.Substring(0, 800);
                                    }
                                }
                            }
                            // 附加信息 joins list only now, so it can end the language text but had no
                            // effect on any field read earlier.
                            var extraMark = "附加信息";
                            var extraIndex = baseInfo.GetMatchIndex(extraMark, getTxt);
                            list.Add(new FlagItem(extraIndex, extraMark));
                            // Language text (F2) from 语言能力 to the next label other than 居住地, or at
                            // most 100 characters of the tail. Its quotes are left alone because
                            // it goes in as a parameter.
                            if (mark7Index > 0)
                            {
                                var nextLabelIndex = 1000000;
                                foreach (FlagItem item in list)
                                {
                                    if (((item.Index > mark7Index) && (item.Index < nextLabelIndex)) && (item.Value != mark17addr))
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark7Index) - mark7.Length < getTxt.Length))
                                {
                                    languageText = getTxt.Substring(mark7Index + mark7.Length, (nextLabelIndex - mark7Index) - mark7.Length);
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    languageText = getTxt.Substring(mark7Index + mark7.Length, (getTxt.Length - mark7Index) - mark7.Length);
                                    if (languageText.Length > 100)
                                    {
                                        languageText = languageText.Substring(0, 100);
                                    }
                                }
                            }
                            // Work start year and F4 are derived from the work history only when
                            // there is one; otherwise a0201 and f4 stay empty.
                            if (workText.Trim() != "")
                            {
                                a0201 = baseInfo.GetBeginWorkYearForBZ(workText);
                                f4 = baseInfo.GetF4(workText);
                            }
                            // The new id is spliced in as text for A0125 and the WHERE clause; the
                            // text fields go in as parameters.
                            var cmd = new SqlCommand("update ZPResumeInfo set F4=@F4,A0209=@A0209,A0125='" + newResumeId.ToString() + "',A0201=@A0201,F1=@strF2,F2=@F2 where ID=" + newResumeId.ToString());
                            cmd.Parameters.Add("@strF2", SqlDbType.Text).Value = workText.Replace("'", "’");
                            // ?? "" turns a null from the helpers into an empty string before it
                            // becomes a parameter value.
                            cmd.Parameters.AddWithValue("@F4", f4 ?? "");
                            cmd.Parameters.AddWithValue("@A0209", a0209 ?? "");
                            cmd.Parameters.AddWithValue("@A0201", a0201 ?? "");
                            cmd.Parameters.AddWithValue("@F2", languageText);
                            thrdal2.ExecuteNonQuery(cmd);
                            // ZPResumeInfo_3 keeps the full text under the new id; both statements
                            // go in one batch with the delete first, so this code leaves at most
                            // one such row per id.
                            strSql = "delete from ZPResumeInfo_3 where ResumeID=" + newResumeId.ToString();
                            strSql = strSql + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + newResumeId.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                            thrdal3.ExecuteNonQuery(strSql);
                        }
                        catch (Exception) { }
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch
                {
                    // Date parsing or INSERT failures end here as false; no row was written in
                    // that case unless the INSERT itself succeeded before the failure.
                    result = false;
                }
                return result;
            }
            catch (Exception)
            {
                // Any exception outside the inner handlers comes from parsing before the INSERT,
                // so false here means nothing was written.
                return false;
            }
        }

        /// <summary>
        /// Overload for callers with a message id and a résumé name: there is no HTML input, the
        /// name starts from the 姓名 label, and the INSERT stores MessageID, ResumeName (as A0123),
        /// subject and Date (as OPDate) but no RKName, RKDate or A0209. The INSERT has no try of
        /// its own, so a null id, a Date that Convert.ToDateTime cannot parse, or any other
        /// exception gives false; a duplicate gives true with SameResume set.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
            bool result;
            try
            {
                bool inserted;
                var baseInfo = new GetBaseInfo();
                var bizinfo = "";
                var values = "";
                // Same label-position list as in the first overload: each field runs from the end
                // of its label to the nearest recorded position after it.
                var list = new ArrayList();
                var mark1 = "求职意向";
                var mark2 = "自我评价";
                var mark3 = "工作经验";
                var mark4 = "项目经验";
                var mark5 = "教育经历";
                var mark6 = "证书";
                var mark7 = "语言能力";
                var mark8 = "IT技能";
                var mark9 = "培训经历";
                // -1 marks a heading not found; tests below use > 0, so a heading at position 0
                // counts as missing too.
                var mark1Index = -1;
                var mark2Index = -1;
                var workMarkIndex = -1;
                var xiangmuIndex = -1;
                var jiaoyuIndex = -1;
                var jiaoyuIndex2 = -1;
                var mark7Index = -1;
                var skillIndex = -1;
                var mark9Index = -1;
                mark1Index = baseInfo.GetMatchIndex(mark1, getTxt);
                list.Add(new FlagItem(mark1Index, mark1));
                mark2Index = baseInfo.GetMatchIndex(mark2, getTxt);
                list.Add(new FlagItem(mark2Index, mark2));
                xiangmuIndex = baseInfo.GetMatchIndex(mark4, getTxt);
                list.Add(new FlagItem(xiangmuIndex, mark4));
                jiaoyuIndex = baseInfo.GetMatchIndex(mark5, getTxt);
                // 教育背景 replaces a missing 教育经历 heading, and mark5 follows it, so one education
                // heading is recorded here.
                if (jiaoyuIndex < 0)
                {
                    mark5 = "教育背景";
                    jiaoyuIndex = baseInfo.GetMatchIndex(mark5, getTxt);
                    list.Add(new FlagItem(jiaoyuIndex, mark5));
                }
                else
                {
                    list.Add(new FlagItem(jiaoyuIndex, mark5));
                }
                jiaoyuIndex2 = baseInfo.GetMatchIndex(mark6, getTxt);
                list.Add(new FlagItem(jiaoyuIndex2, mark6));
                // 语言能力 is searched only from the education heading onward; without that heading,
                // the whole text is searched.
                if (jiaoyuIndex > 0)
                {
                    mark7Index = getTxt.IndexOf(mark7, jiaoyuIndex);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                else if (workMarkIndex > 0)
                {
                    mark7Index = getTxt.IndexOf(mark7, workMarkIndex);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                else
                {
                    mark7Index = baseInfo.GetMatchIndex(mark7, getTxt);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                // The last occurrence of IT技能 is the boundary.
                skillIndex = getTxt.LastIndexOf(mark8);
                list.Add(new FlagItem(skillIndex, mark8));
                mark9Index = baseInfo.GetMatchIndex(mark9, getTxt);
                list.Add(new FlagItem(mark9Index, mark9));
                // 工作经验 is searched after 求职意向 when that heading exists, otherwise anywhere; this
                // position starts the work history in F1.
                if (mark1Index > 0)
                {
                    workMarkIndex = getTxt.IndexOf(mark3, mark1Index);
                    list.Add(new FlagItem(workMarkIndex, mark3));
                }
                else
                {
                    workMarkIndex = baseInfo.GetMatchIndex(mark3, getTxt);
                    list.Add(new FlagItem(workMarkIndex, mark3));
                }
                // Field labels. Here 姓名 is looked up and recorded, so the name is first read from
                // its label.
                var mark11name = "姓名";
                var mark12sex = "性别";
                var mark13addr = "居住地";
                var mark14workyear = "工作年限";
                var mark15hukou = "户口";
                var mark16salary = "目前年薪";
                var mark17addr = "地址";
                var mark18post = "邮编";
                var mark19homephone = "家庭电话";
                var mark20phone = "移动电话";
                var mark21web = "个人主页";
                var mark22workphone = "公司电话";
                var mark23type = "证件类型";
                var mark24 = "证件号";
                var mark25school = "毕业学校";
                var mark26xueli = "学历";
                var mark27cell = "联系电话";
                var mark28worktype = "工作类型";
                var mark29xueli = "教育程度";
                var mark30job = "期望职位";
                var mark31salary = "期望薪资";
                var mark32addr = "期望工作地点";
                var mark33hang = "期望行业";
                var mark34 = "职业专长";
                var mark35email = "电子邮箱";
                var mark36intent = "求职意向";
                var mark37less = "到岗所需时间";
                var mark38birth = "出生日期";
                var mark39work = "工作经验";
                var mark40zhengzhi = "政治面貌";
                var mark41minzu = "民族";
                var mark42edu = "教育背景";
                var mark43edu = "教育经历";
                var mark44email = "电子邮件";
                var mark45 = "特长技能";
                var mark46hang = "希望行业";
                var mark47addr = "目标地点";
                var mark48salary = "期望工资";
                var mark49goal = "目标职能";
                var mark50salary = "期望薪金";
                var mark51 = "技术特长";
                var mark52work = "工作经历";
                var mark53gj = "国籍";
                var mark54hy = "婚姻状况";
                var mark55hy = "婚否";
                var mark56sg = "身高";
                var mark57 = "希望职能";
                var mark58cell = "手机";
                // 简历个人信息 is 6 characters; the header-based name fallback skips it with a literal
                // 6.
                var mark59 = "简历个人信息";
                // 所属行业： selects the block layout for industry, function, post and F4, and it never
                // ends the work-history text.
                var mark60 = "所属行业：";
                var mark61 = "求职状态";
                // 姓名 is found with a plain IndexOf, the first occurrence, and recorded so that it
                // also ends the fields before it.
                var nameIndex = getTxt.IndexOf(mark11name);
                list.Add(new FlagItem(nameIndex, mark11name));
                var sexIndex = getTxt.IndexOf(mark12sex);
                list.Add(new FlagItem(sexIndex, mark12sex));
                var mark13Index = baseInfo.GetMatchIndex(mark13addr, getTxt);
                list.Add(new FlagItem(mark13Index, mark13addr));
                var mark14Index = baseInfo.GetMatchIndex(mark14workyear, getTxt);
                list.Add(new FlagItem(mark14Index, mark14workyear));
                var mark15Index = baseInfo.GetMatchIndex(mark15hukou, getTxt);
                list.Add(new FlagItem(mark15Index, mark15hukou));
                var mark16Index = baseInfo.GetMatchIndex(mark16salary, getTxt);
                list.Add(new FlagItem(mark16Index, mark16salary));
                var mark17Index = baseInfo.GetMatchIndex(mark17addr, getTxt);
                list.Add(new FlagItem(mark17Index, mark17addr));
                var mark18Index = baseInfo.GetMatchIndex(mark18post, getTxt);
                list.Add(new FlagItem(mark18Index, mark18post));
                var mark20Index = baseInfo.GetMatchIndex(mark20phone, getTxt);
                list.Add(new FlagItem(mark20Index, mark20phone));
                var mark19Index = baseInfo.GetMatchIndex(mark19homephone, getTxt);
                list.Add(new FlagItem(mark19Index, mark19homephone));
                var mark21Index = baseInfo.GetMatchIndex(mark21web, getTxt);
                list.Add(new FlagItem(mark21Index, mark21web));
                var mark22Index = baseInfo.GetMatchIndex(mark22workphone, getTxt);
                list.Add(new FlagItem(mark22Index, mark22workphone));
                var mark23Index = baseInfo.GetMatchIndex(mark23type, getTxt);
                list.Add(new FlagItem(mark23Index, mark23type));
                var mark24Index = baseInfo.GetMatchIndex(mark24, getTxt);
                list.Add(new FlagItem(mark24Index, mark24));
                var mark25Index = baseInfo.GetMatchIndex(mark25school, getTxt);
                list.Add(new FlagItem(mark25Index, mark25school));
                var mark26Index = baseInfo.GetMatchIndex(mark26xueli, getTxt);
                list.Add(new FlagItem(mark26Index, mark26xueli));
                var mark27Index = baseInfo.GetMatchIndex(mark27cell, getTxt);
                list.Add(new FlagItem(mark27Index, mark27cell));
                var mark28Index = baseInfo.GetMatchIndex(mark28worktype, getTxt);
                list.Add(new FlagItem(mark28Index, mark28worktype));
                var mark29Index = baseInfo.GetMatchIndex(mark29xueli, getTxt);
                list.Add(new FlagItem(mark29Index, mark29xueli));
                var mark30Index = baseInfo.GetMatchIndex(mark30job, getTxt);
                list.Add(new FlagItem(mark30Index, mark30job));
                var mark31Index = baseInfo.GetMatchIndex(mark31salary, getTxt);
                list.Add(new FlagItem(mark31Index, mark31salary));
                var mark32Index = baseInfo.GetMatchIndex(mark32addr, getTxt);
                list.Add(new FlagItem(mark32Index, mark32addr));
                var mark33Index = baseInfo.GetMatchIndex(mark33hang, getTxt);
                list.Add(new FlagItem(mark33Index, mark33hang));
                var mark34Index = baseInfo.GetMatchIndex(mark34, getTxt);
                list.Add(new FlagItem(mark34Index, mark34));
                var mark35Index = baseInfo.GetMatchIndex(mark35email, getTxt);
                list.Add(new FlagItem(mark35Index, mark35email));
                // 求职意向 is recorded twice; duplicate positions are harmless because the
                // nearest-label search is strictly greater-than.
                var mark36Index = baseInfo.GetMatchIndex(mark36intent, getTxt);
                list.Add(new FlagItem(mark36Index, mark36intent));
                var mark37Index = baseInfo.GetMatchIndex(mark37less, getTxt);
                list.Add(new FlagItem(mark37Index, mark37less));
                var mark38Index = baseInfo.GetMatchIndex(mark38birth, getTxt);
                list.Add(new FlagItem(mark38Index, mark38birth));
                var mark40Index = baseInfo.GetMatchIndex(mark40zhengzhi, getTxt);
                list.Add(new FlagItem(mark40Index, mark40zhengzhi));
                var mark41Index = baseInfo.GetMatchIndex(mark41minzu, getTxt);
                list.Add(new FlagItem(mark41Index, mark41minzu));
                // 教育背景 is the first choice for the education text, 教育经历 the second.
                var mark42Index = baseInfo.GetMatchIndex(mark42edu, getTxt);
                list.Add(new FlagItem(mark42Index, mark42edu));
                var mark43Index = baseInfo.GetMatchIndex(mark43edu, getTxt);
                list.Add(new FlagItem(mark43Index, mark43edu));
                var mark44Index = baseInfo.GetMatchIndex(mark44email, getTxt);
                list.Add(new FlagItem(mark44Index, mark44email));
                var mark45Index = baseInfo.GetMatchIndex(mark45, getTxt);
                list.Add(new FlagItem(mark45Index, mark45));
                var mark46Index = baseInfo.GetMatchIndex(mark46hang, getTxt);
                list.Add(new FlagItem(mark46Index, mark46hang));
                var mark47Index = baseInfo.GetMatchIndex(mark47addr, getTxt);
                list.Add(new FlagItem(mark47Index, mark47addr));
                var mark48Index = baseInfo.GetMatchIndex(mark48salary, getTxt);
                list.Add(new FlagItem(mark48Index, mark48salary));
                var mark49Index = baseInfo.GetMatchIndex(mark49goal, getTxt);
                list.Add(new FlagItem(mark49Index, mark49goal));
                var mark50Index = baseInfo.GetMatchIndex(mark50salary, getTxt);
                list.Add(new FlagItem(mark50Index, mark50salary));
                var mark51Index = baseInfo.GetMatchIndex(mark51, getTxt);
                list.Add(new FlagItem(mark51Index, mark51));
                var mark52Index = baseInfo.GetMatchIndex(mark52work, getTxt);
                list.Add(new FlagItem(mark52Index, mark52work));
                var mark53Index = baseInfo.GetMatchIndex(mark53gj, getTxt);
                list.Add(new FlagItem(mark53Index, mark53gj));
                var mark54Index = baseInfo.GetMatchIndex(mark54hy, getTxt);
                list.Add(new FlagItem(mark54Index, mark54hy));
                var mark55Index = baseInfo.GetMatchIndex(mark55hy, getTxt);
                list.Add(new FlagItem(mark55Index, mark55hy));
                var mark56Index = baseInfo.GetMatchIndex(mark56sg, getTxt);
                list.Add(new FlagItem(mark56Index, mark56sg));
                var mark57Index = baseInfo.GetMatchIndex(mark57, getTxt);
                list.Add(new FlagItem(mark57Index, mark57));
                // 手机 is the last-resort phone label.
                var mark58Index = baseInfo.GetMatchIndex(mark58cell, getTxt);
                list.Add(new FlagItem(mark58Index, mark58cell));
                var mark59Index = baseInfo.GetMatchIndex(mark59, getTxt);
                list.Add(new FlagItem(mark59Index, mark59));
                var mark60Index = baseInfo.GetMatchIndex(mark60, getTxt);
                list.Add(new FlagItem(mark60Index, mark60));
                var mark61Index = baseInfo.GetMatchIndex(mark61, getTxt);
                list.Add(new FlagItem(mark61Index, mark61));
                var mark39Index = -1;
                // 工作经验 is recorded again, after 求职意向 when present, otherwise at its last
                // occurrence.
                if (mark36Index > 0)
                {
                    mark39Index = getTxt.IndexOf(mark39work, mark36Index);
                    list.Add(new FlagItem(mark39Index, mark39work));
                }
                else
                {
                    mark39Index = getTxt.LastIndexOf(mark39work);
                    list.Add(new FlagItem(mark39Index, mark39work));
                }
                var strMan = "男";
                var strWoman = "女";
                // Sex from the positions of 男 and 女. There is no 先生/女士 step here, so the 女 inside
                // that salutation counts as a hit.
                var manIndex = baseInfo.GetMatchIndex(strMan, getTxt);
                var womanIndex = baseInfo.GetMatchIndex(strWoman, getTxt);
                var strA0104 = "";
                // Only one found at a positive position gives that one; both found gives the
                // earlier; neither gives 先生 or 小姐 anywhere, else empty.
                if ((manIndex > 0) && (womanIndex == -1))
                {
                    strA0104 = strMan;
                    sexIndex = manIndex - mark12sex.Length;
                }
                else if ((womanIndex > 0) && (manIndex == -1))
                {
                    strA0104 = strWoman;
                    sexIndex = womanIndex - mark12sex.Length;
                }
                else if (((manIndex != -1) && (womanIndex != -1)) && (manIndex < womanIndex))
                {
                    strA0104 = "男";
                }
                else if (((manIndex != -1) && (womanIndex != -1)) && (womanIndex < manIndex))
                {
                    strA0104 = "女";
                }
                else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    strA0104 = "男";
                }
                else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    strA0104 = "女";
                }
                var strA0101 = "";
                // Name from the 姓名 label: text up to the next label, colons removed. Example:
                // 姓名：甲乙丙丁 followed by 居住地 gives 甲乙丙丁, cut to 甲乙丙 because the next label is not 性别.
                if (nameIndex >= 0)
                {
                    var nextLabelIndex = 1000000;
                    var nextMark = "";
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > nameIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                            nextMark = item.Value;
                        }
                    }
                    // The 1000000 sentinel makes this test fail when no label follows, leaving the
                    // name empty for the fallbacks.
                    if (getTxt.Length > ((nextLabelIndex - nameIndex) - mark11name.Length))
                    {
                        strA0101 = getTxt.Substring(nameIndex + mark11name.Length, (nextLabelIndex - nameIndex) - mark11name.Length).Replace("：", "").Replace(":", "");
                    }
                    if ((strA0101.Length > 3) && (nextMark != "性别"))
                    {
                        strA0101 = strA0101.Substring(0, 3);
                    }
                    else if ((nextMark == "性别") && (strA0101.Length > 30))
                    {
                        // When 性别 is next, the value is kept whole up to 30 characters; a longer
                        // span is replaced by the 2–3 CJK characters this pattern finds between 姓名
                        // and 性别, or by an empty string.
                        var regex14 = new Regex("姓名[：]{0,1}[\\u4e00-\\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        strA0101 = regex14.Match(getTxt).Groups[0].Value;
                        if (strA0101.Trim() != "")
                        {
                            strA0101 = strA0101.Substring(0, strA0101.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                // Header fallback: the text between 简历个人信息 (6 characters) and 工作年限; over 20
                // characters only the first 3 are kept.
                if (strA0101.Trim() == "" && (mark59Index > 0 && mark14Index > 0) && (mark14Index > (mark59Index + 6)))
                {
                    strA0101 = getTxt.Substring(mark59Index + 6, (mark14Index - 6) - mark59Index);
                    if (strA0101.Length > 20)
                    {
                        strA0101 = strA0101.Substring(0, 3);
                    }
                }
                // Pattern fallbacks, each tried only when the previous one found nothing.
                if (strA0101.Trim() == "")
                {
                    // Covers the 6 or 7 CJK characters just before 工作经验|男| or 工作经验|女|.
                    var regex15 = new Regex("[\\u4e00-\\u9fa5]{6,7}工作经验\\|[男,女]+\\|");
                    var name = regex15.Match(getTxt).Groups[0].Value;
                    if ((name.Trim() != "") && (name.Length > 5))
                    {
                        strA0101 = name.Substring(0, 3);
                        if (subject.IndexOf(strA0101) < 0)
                        {
                            strA0101 = name.Substring(0, 2);
                            if (subject.IndexOf(strA0101) < 0)
                            {
                                // Neither the 3- nor the 2-character guess is in the subject: the
                                // 3-character guess is kept, with no numeral trimming in this
                                // overload.
                                strA0101 = name.Substring(0, 3);
                            }
                        }
                    }
                    else
                    {
                        // Looser form allowing commas and full-width colons among the 9 or 10
                        // characters before 工作经验.
                        var regex16 = new Regex("[\\u4e00-\\u9fa5,：]{9,10}工作经验\\|[男,女]+\\|");
                        name = regex16.Match(getTxt).Groups[0].Value;
                        if ((name.Trim() != "") && (name.Length > 5))
                        {
                            strA0101 = name.Substring(0, 3);
                            if (subject.IndexOf(strA0101) < 0)
                            {
                                strA0101 = name.Substring(0, 2);
                                if (subject.IndexOf(strA0101) < 0)
                                {
                                    strA0101 = name.Substring(0, 3);
                                }
                            }
                        }
                        else
                        {
                            // Name alone between the 简历个人信息 header and 工作年限：.
                            var regex17 = new Regex("简历个人信息[\\u4e00-\\u9fa5]{2,3}工作年限：");
                            strA0101 = regex17.Match(getTxt).Groups[0].Value;
                            if (strA0101.Trim() != "")
                            {
                                strA0101 = strA0101.Replace("简历个人信息", "").Replace("工作年限：", "");
                            }
                            else
                            {
                                // Fresh-graduate form, tried only when the header form found
                                // nothing; the 2 or 3 leading characters may include commas and
                                // full-width colons, which stay in the name.
                                var regex18 = new Regex("[\\u4e00-\\u9fa5,：]{2,3}应届毕业生\\|[男,女]+\\|");
                                name = regex18.Match(getTxt).Groups[0].Value;
                                if ((name.Trim() != "") && (name.Length > 5))
                                {
                                    strA0101 = name.Replace("应届毕业生|男|", "").Replace("应届毕业生|女|", "");
                                }
                            }
                        }
                    }
                }
                // a0125 is inserted empty; the UPDATE writes the new id into A0125.
                var a0125 = "";
                var residence = "";
                // Residence (A0112): text after 居住地 up to the next label other than 地址, colons
                // removed.
                if (mark13Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark13Index) && (item.Index < nextLabelIndex)) && (item.Value != "地址"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > ((nextLabelIndex - mark13Index) - mark13addr.Length))
                    {
                        residence = getTxt.Substring(mark13Index + mark13addr.Length, (nextLabelIndex - mark13Index) - mark13addr.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Over 80 characters the residence is dropped entirely rather than cut.
                if (residence.Length > 80)
                {
                    residence = "";
                }
                var strA0115 = "";
                // Birth date (A0103) from 出生日期 up to the next label, else from getBirthFor51job
                // and then getBirthForOther.
                if (mark38Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark38Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // Fails for the 1000000 sentinel, so a birth label with no label after it
                    // yields an empty value.
                    if (getTxt.Length > ((nextLabelIndex - mark38Index) - mark38birth.Length))
                    {
                        strA0115 = getTxt.Substring(mark38Index + mark38birth.Length, (nextLabelIndex - mark38Index) - mark38birth.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else
                {
                    strA0115 = baseInfo.getBirthFor51job(getTxt);
                    if (strA0115.Trim() == "")
                    {
                        strA0115 = baseInfo.getBirthForOther(getTxt);
                    }
                }
                // Over 20 characters only the first 10 are kept.
                if (strA0115.Length > 20)
                {
                    strA0115 = strA0115.Substring(0, 10);
                }
                var strA0122 = "";
                // The email search starts at the 姓名 label when it lies past position 0, so
                // addresses before the personal section are not considered.
                if (nameIndex > 0)
                {
                    strA0122 = baseInfo.getEmail(getTxt.Substring(nameIndex, getTxt.Length - nameIndex));
                }
                else
                {
                    strA0122 = baseInfo.getEmail(getTxt);
                }
                // Duplicate check before any write. It receives the email exactly as getEmail
                // returned it; lower-casing and label removal below change only the stored value.
                var sameResumeId = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(strA0122, strA0101, strA0104, strA0115, subject);
                if (sameResumeId > 0)
                {
                    SameResume = true;
                    SameResumeID = sameResumeId;
                    return true;
                }
                // thrdal2 runs the industry lookups and the UPDATE; thrdal3 runs the INSERT and
                // the ZPResumeInfo_3 write.
                var thrdal2 = new THRDAL();
                var sqlText = "";
                var marital = "";
                // Marital status (A0105): 未婚 wins over 已婚; an occurrence at position 0 is not
                // counted.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    marital = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    marital = "已婚";
                }
                if (strA0122 != "")
                {
                    // Lower-cased and stripped of a leading 电子邮件, email or e-mail label, the first
                    // found in that order; the .comd/.cnd correction of the first overload is not
                    // made here.
                    strA0122 = strA0122.ToLower();
                    if (strA0122.IndexOf("电子邮件") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("电子邮件");
                        strA0122 = strA0122.Substring(labelIndex + 4, (strA0122.Length - labelIndex) - 4);
                    }
                    else if (strA0122.IndexOf("email") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("email");
                        strA0122 = strA0122.Substring(labelIndex + 5, (strA0122.Length - labelIndex) - 5);
                    }
                    else if (strA0122.IndexOf("e-mail") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("e-mail");
                        strA0122 = strA0122.Substring(labelIndex + 6, (strA0122.Length - labelIndex) - 6);
                    }
                }
                var workYears = "";
                // Work years (A0104) from 工作年限 when a later label bounds it; more than 10
                // characters are cut to 9.
                if ((workYears.Trim() == "") && (mark14Index > 0))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark14Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        workYears = getTxt.Substring(mark14Index + mark14workyear.Length, (nextLabelIndex - mark14Index) - mark14workyear.Length).Replace("：", "").Replace(":", "");
                    }
                    if (workYears.Length > 10)
                    {
                        workYears = workYears.Substring(0, 9);
                    }
                }
                if (workYears.Trim() == "")
                {
                    // The first phrase in list order found past position 0 wins; longer phrases
                    // precede the shorter ones they contain, e.g. 一年半 is tried before 一年.
                    string[] strArray = { "在读学生", "应届毕业生", "一年以上", "二年以上", "三年以上", "五年以上", "八年以上", "十年以上", "一年半", "一年", "二年半", "二年", "三年半", "三年", "四年半", "四年", "五年半", "五年", "半年", "1年以上", "2年以上", "3年以上" };
                    for (var i = 0; i < strArray.Length; i++)
                    {
                        if (baseInfo.GetMatchIndex(strArray[i].ToString(), getTxt) > 0)
                        {
                            workYears = strArray[i].Trim().ToString();
                            break;
                        }
                    }
                }
                if (workYears.Trim() == "")
                {
                    // Numeric fallback through GetnianxianJob; it may return a graduation phrase.
                    workYears = GetnianxianJob(getTxt);
                }
                var currentSalary = "";
                var eduText = "";
                // Current annual salary (A0109) after 目前年薪, up to 9 characters, empty without a
                // later label.
                if (mark16Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark16Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark16Index) - mark16salary.Length < getTxt.Length)
                    {
                        currentSalary = getTxt.Substring(mark16Index + mark16salary.Length, (nextLabelIndex - mark16Index) - mark16salary.Length).Replace("：", "").Replace(":", "");
                        if (currentSalary.Length > 9)
                        {
                            currentSalary = currentSalary.Substring(0, 9);
                        }
                    }
                }
                eduText = "";
                // Education text (A0110): 教育背景 first, else 教育经历; the rest of the text, capped at
                // 400 characters, when no label follows.
                if (mark42Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark42Index) && (item.Index < nextLabelIndex)) && ((item.Value != "专业") && (item.Value != "毕业院校")))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark42Index) - mark42edu.Length < getTxt.Length)
                    {
                        eduText = getTxt.Substring(mark42Index + mark42edu.Length, (nextLabelIndex - mark42Index) - mark42edu.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        eduText = getTxt.Substring(mark42Index + mark42edu.Length, (getTxt.Length - mark42Index) - mark42edu.Length).Replace("'", "''");
                        if (eduText.Length > 400)
                        {
                            eduText = eduText.Substring(0, 400);
                        }
                    }
                }
                else if (mark43Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark43Index) && (item.Index < nextLabelIndex)) && (item.Value != "专业"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark43Index) - mark43edu.Length < getTxt.Length)
                    {
                        eduText = getTxt.Substring(mark43Index + mark43edu.Length, (nextLabelIndex - mark43Index) - mark43edu.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        eduText = getTxt.Substring(mark43Index + mark43edu.Length, (getTxt.Length - mark43Index) - mark43edu.Length).Replace("'", "''");
                        if (eduText.Length > 400)
                        {
                            eduText = eduText.Substring(0, 400);
                        }
                    }
                }
                // eduText is inserted without SqlText, hence the quote doubling here.
                eduText = eduText.Replace("'", "''");
                var xueli = "";
                if (eduText.Trim() != "")
                {
                    // Education level (A0124) from the education text, else from the whole text.
                    xueli = baseInfo.getXueLiWgx2(eduText);
                }
                if ((xueli == "") || (xueli == "未填写"))
                {
                    xueli = baseInfo.getXueLiWgx2(getTxt);
                }
                var phone = "";
                var a0116 = "";
                var nowText = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Phone: any mobile-style number first; this overload does not try the (手机)-marked
                // form.
                phone = Getphone51job(getTxt);
                // Then the 移动电话 label value, or the whole rest of the text when no label follows
                // it.
                if ((mark20Index > 0) && (phone.Trim() == ""))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark20Index) && (item.Index < nextLabelIndex)) && (item.Value != "电话"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark20Index) - mark20phone.Length < getTxt.Length)
                    {
                        phone = getTxt.Substring(mark20Index + mark20phone.Length, (nextLabelIndex - mark20Index) - mark20phone.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        phone = getTxt.Substring(mark20Index + mark20phone.Length, (getTxt.Length - mark20Index) - mark20phone.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // The 手机 label is read only when none of 移动电话, 家庭电话 and 公司电话 exists and no number
                // was found.
                if ((((mark20Index == -1) && (mark19Index == -1)) && (mark22Index == -1)) && ((phone == "") && (mark58Index > 0)))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark58Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // Without a later label, up to 11 characters after 手机 are taken, bounded by
                    // the end of the text.
                    if ((nextLabelIndex == 1000000) || ((nextLabelIndex - mark58Index) - mark58cell.Length > getTxt.Length))
                    {
                        phone = getTxt.Substring(mark58Index + mark58cell.Length, Math.Min(11, getTxt.Length - mark58Index - mark58cell.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        phone = getTxt.Substring(mark58Index + mark58cell.Length, (nextLabelIndex - mark58Index) - mark58cell.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Strips characters above U+00FF and ASCII letters; the result goes to A0118.
                phone = Regex.Replace(phone, "[^\\x00-\\xff]{0,1}[a-zA-Z]{0,1}", "");
                var hukou = "";
                // Household registration (A0111); over 50 characters keeps the first 3.
                if (mark15Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark15Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        hukou = getTxt.Substring(mark15Index + mark15hukou.Length, (nextLabelIndex - mark15Index) - mark15hukou.Length).Replace("：", "").Replace(":", "");
                    }
                    if (hukou.Length > 50)
                    {
                        hukou = hukou.Substring(0, 3);
                    }
                }
                // bizinfo has the same 14 values in the same column order as in the first
                // overload, name A0101 through education level A0124.
                var queryString = "'" + SqlText(strA0101) + "','" + strA0104 + "','" + SqlText(strA0115) + "','" + SqlText(residence) + "','" + SqlText(currentSalary) + "'";
                queryString = queryString + ",'" + eduText + "','" + SqlText(strA0122) + "','" + a0116 + "','" + nowText + "','" + SqlText(phone) + "'";
                bizinfo = queryString + ",'" + SqlText(workYears) + "','" + SqlText(hukou) + "','" + a0125 + "','" + SqlText(xueli) + "'";
                var a0201 = "";
                // 寻求职位 replaces a missing 目标职能; both are 4 characters, so mark49goal.Length still
                // fits.
                if (mark49Index < 0)
                {
                    mark49Index = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                var a0202 = "";
                var a0205 = "";
                var a0203 = "";
                var a0204 = "";
                var a0206 = "";
                var f4 = "";
                var a02031 = "";
                // 所属行业： past position 50: F4 is the text after the last full-width colon among the
                // 40 characters before the label. The threshold keeps mark60Index - 40 at 11 or
                // more. Example: if those 40 characters end with 公司：甲乙科技, F4 is 甲乙科技.
                if (mark60Index > 50)
                {
                    try
                    {
                        f4 = getTxt.Substring(mark60Index - 40, 40);
                        var colonIndex = f4.LastIndexOf("：");
                        // A colon at position 0 of the slice is ignored, and with no colon F4
                        // keeps all 40 characters.
                        if (colonIndex > 0)
                        {
                            f4 = f4.Substring(colonIndex + 1, (f4.Length - colonIndex) - 1);
                        }
                        // A 38-character window from the label needs at least 50 characters after
                        // it; industry, function and post come from that window.
                        if (getTxt.Length > (mark60Index + 50))
                        {
                            var industryName = "";
                            var input = getTxt.Substring(mark60Index, 38);
                            // A listed industry name past position 0 of the window splits it: the
                            // name is the industry, the rest of the window the function and the
                            // post.
                            var industryNameIndex = GetA0203(input, ref industryName);
                            if ((industryNameIndex > 0) && (industryNameIndex < input.Length))
                            {
                                a0203 = industryName;
                                a0204 = input.Substring(industryNameIndex + industryName.Length, input.Length - (industryNameIndex + industryName.Length));
                                a0206 = a0204;
                            }
                            else
                            {
                                // No listed name: the whole window, label included, fills all
                                // three fields.
                                a0203 = input;
                                a0204 = input;
                                a0206 = input;
                            }
                            if (industryName != "")
                            {
                                // Reverse LIKE lookup: a row matches when its mc0000 occurs in the
                                // name; a non-null, non-DBNull scalar becomes A02031.
                                sqlText = "select bm0000 from bm_a0203_Find where '" + SqlText(industryName) + "' like '%'+mc0000+'%'";
                                var industryCode = thrdal2.ExecuteScalar(sqlText);
                                if (!Convert.IsDBNull(industryCode) && (industryCode != null))
                                {
                                    a02031 = industryCode.ToString();
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }
                else
                {
                    // Separate labels: 希望行业 for the industry, when bounded by a later label and
                    // not empty.
                    if (mark46Index > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark46Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark46Index) - mark46hang.Length > 0)) && ((nextLabelIndex - mark46Index) - mark46hang.Length < getTxt.Length))
                        {
                            a0203 = getTxt.Substring(mark46Index + mark46hang.Length, (nextLabelIndex - mark46Index) - mark46hang.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    // 目标职能 or 寻求职位 for the function, at most 400 characters; the > 0 test rejects
                    // a label starting inside this one.
                    if (mark49Index > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark49Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex - mark49Index) - mark49goal.Length < getTxt.Length) && ((nextLabelIndex - mark49Index) - mark49goal.Length > 0))
                        {
                            a0204 = getTxt.Substring(mark49Index + mark49goal.Length, (nextLabelIndex - mark49Index) - mark49goal.Length).Replace("：", "").Replace(":", "");
                            if (a0204.Length > 400)
                            {
                                a0204 = a0204.Substring(0, 400);
                            }
                        }
                    }
                    // 期望行业 is read only if 希望行业 is missing.
                    if ((mark46Index < 0) && (mark33Index > 0))
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark33Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            a0203 = getTxt.Substring(mark33Index + mark33hang.Length, (nextLabelIndex - mark33Index) - mark33hang.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    // Industry code lookup for the label-based industry.
                    if (a0203 != "")
                    {
                        sqlText = "select bm0000 from bm_a0203_Find where '" + SqlText(a0203) + "' like '%'+mc0000+'%'";
                        var industryCode = thrdal2.ExecuteScalar(sqlText);
                        if (!Convert.IsDBNull(industryCode) && (industryCode != null))
                        {
                            a02031 = industryCode.ToString();
                        }
                    }
                    // 期望职位 only if neither 目标职能 nor 寻求职位 exists; 职位： is not recorded in this
                    // overload, so no overlap with it can shorten the span.
                    if ((mark49Index < 0) && (mark30Index > 0))
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark30Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            a0204 = getTxt.Substring(mark30Index + mark30job.Length, (nextLabelIndex - mark30Index) - mark30job.Length).Replace("：", "").Replace(":", "");
                            if (a0204.Length > 400)
                            {
                                a0204 = a0204.Substring(0, 400);
                            }
                        }
                    }
                }
                // The post here comes only from the industry window; over 140 characters it is cut
                // to 138.
                if (a0206.Length > 140)
                {
                    a0206 = a0206.Substring(0, 138);
                }
                // Expected salary (A0205) from 期望工资, bounded and non-empty; this overload sets no
                // length cap on it.
                if (mark48Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark48Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark48Index) - mark48salary.Length > 0)) && ((nextLabelIndex - mark48Index) - mark48salary.Length < getTxt.Length))
                    {
                        a0205 = getTxt.Substring(mark48Index + mark48salary.Length, (nextLabelIndex - mark48Index) - mark48salary.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Target location (A0202) from 目标地点, cut to 10 characters.
                if (mark47Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark47Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark47Index) - mark47addr.Length > 0)) && ((nextLabelIndex - mark47Index) - mark47addr.Length < getTxt.Length))
                    {
                        a0202 = getTxt.Substring(mark47Index + mark47addr.Length, (nextLabelIndex - mark47Index) - mark47addr.Length).Replace("：", "").Replace(":", "");
                        if (a0202.Length > 10)
                        {
                            a0202 = a0202.Substring(0, 10);
                        }
                    }
                }
                // 期望工作地点 is read only when 目标地点 is missing; here the sentinel test alone bounds
                // it.
                if ((mark47Index < 0) && (mark32Index > 0))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark32Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark32Index) - mark32addr.Length > 0))
                    {
                        a0202 = getTxt.Substring(mark32Index + mark32addr.Length, (nextLabelIndex - mark32Index) - mark32addr.Length).Replace("：", "").Replace(":", "");
                        if (a0202.Length > 10)
                        {
                            a0202 = a0202.Substring(0, 10);
                        }
                    }
                }
                // 期望薪资, then 期望薪金, only when 期望工资 is missing.
                if (mark48Index < 0)
                {
                    if (mark31Index > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark31Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex - mark31Index) - mark31salary.Length < getTxt.Length) && ((nextLabelIndex - mark31Index) - mark31salary.Length > 0))
                        {
                            a0205 = getTxt.Substring(mark31Index + mark31salary.Length, (nextLabelIndex - mark31Index) - mark31salary.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (mark50Index > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark50Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex - mark50Index) - mark50salary.Length < getTxt.Length) && ((nextLabelIndex - mark50Index) - mark50salary.Length > 0))
                        {
                            a0205 = getTxt.Substring(mark50Index + mark50salary.Length, (nextLabelIndex - mark50Index) - mark50salary.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                // The INSERT below runs inside the method's single try, so its failure returns
                // false through the final catch.
                var thrdal3 = new THRDAL();
                var opName = "";
                opName = getUser;
                values = "";
                queryString = values;
                // a0201 to a0205 first; a0201 is always empty here and the UPDATE fills it.
                queryString = queryString + "'" + a0201 + "','" + SqlText(a0202) + "'";
                queryString = queryString + ",'" + SqlText(a0203) + "','" + SqlText(a0204) + "','" + SqlText(a0205) + "'";
                // Then bizinfo and the user for OPName; the remaining values are appended in the
                // INSERT text below.
                values = queryString + "," + bizinfo + ",'" + SqlText(opName) + "'";
                var columns = "";
                columns = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                columns = columns + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,MessageID,A0123,subject,OPDate,A0105,A0206,F4,A02031 ";
                // MessageID, ResumeName as A0123, subject, Date as OPDate, marital status as
                // A0105, post, F4 and industry code complete 28 values for 28 columns. a0206 and
                // f4 are quote-doubled inline; Date must parse or the catch returns false.
                var commandText = "insert into ZPResumeInfo(" + columns + ")values(" + values + ",'" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','" + SqlText(subject) + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + marital + "','" + a0206.Replace("'", "''") + "','" + f4.Replace("'", "''") + "','" + SqlText(a02031) + "'); select @@IDentity";
                // @@IDENTITY of the INSERT is the new id; null means failure.
                var newResumeId = thrdal3.ExecuteScalar(commandText);
                if (newResumeId != null)
                {
                    inserted = true;
                    // Follow-up writes; exceptions here are swallowed and the result stays true.
                    try
                    {
                        var strSql = "";
                        var workText = "";
                        var languageText = "";
                        // Work history (F1) from 工作经验 or 工作经历, ignoring 居住地 and 所属行业： as
                        // boundaries; up to 800 characters when no label follows.
                        if (workMarkIndex > 0)
                        {
                            var nextLabelIndex = 1000000;
                            foreach (FlagItem item in list)
                            {
                                if (((item.Index > workMarkIndex) && (item.Index < nextLabelIndex)) && ((item.Value != mark13addr) && (item.Value != mark60)))
                                {
                                    nextLabelIndex = item.Index;
                                }
                            }
                            if ((nextLabelIndex != 1000000) && ((nextLabelIndex - workMarkIndex) - mark3.Length < getTxt.Length))
                            {
                                workText = getTxt.Substring(workMarkIndex + mark3.Length, (nextLabelIndex - workMarkIndex) - mark3.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                workText = getTxt.Substring(workMarkIndex + mark3.Length, (getTxt.Length - workMarkIndex) - mark3.Length).Replace("'", "''");
                                if (workText.Length > 800)
                                {
                                    workText = workText.Substring(0, 800);
                                }
                            }
                        }
                        else if (mark52Index > 0)
                        {
                            var nextLabelIndex = 1000000;
                            foreach (FlagItem item in list)
                            {
                                if (((item.Index > mark52Index) && (item.Index < nextLabelIndex)) && ((item.Value != mark13addr) && (item.Value != mark60)))
                                {
                                    nextLabelIndex = item.Index;
                                }
                            }
                            if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark52Index) - mark52work.Length < getTxt.Length))
                            {
                                workText = getTxt.Substring(mark52Index + mark52work.Length, (nextLabelIndex - mark52Index) - mark52work.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                workText = getTxt.Substring(mark52Index + mark52work.Length, (getTxt.Length - mark52Index) - mark52work.Length).Replace("'", "''");
                                if (workText.Length > 800)
                                {
                                    workText = workText.Substring(0, 800);
                                }
                            }
                        }
                        // 附加信息 is recorded only now, so it bounds the language text but nothing
                        // read before.
                        var extraMark = "附加信息";
                        var extraIndex = baseInfo.GetMatchIndex(extraMark, getTxt);
                        list.Add(new FlagItem(extraIndex, extraMark));
                        // Language text (F2) from 语言能力 to the next label other than 居住地, or up to
                        // 100 characters of the tail.
                        if (mark7Index > 0)
                        {
                            var nextLabelIndex = 1000000;
                            foreach (FlagItem item in list)
                            {
                                if (((item.Index > mark7Index) && (item.Index < nextLabelIndex)) && (item.Value != mark13addr))
                                {
                                    nextLabelIndex = item.Index;
                                }
                            }
                            if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark7Index) - mark7.Length < getTxt.Length))
                            {
                                languageText = getTxt.Substring(mark7Index + mark7.Length, (nextLabelIndex - mark7Index) - mark7.Length);
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                languageText = getTxt.Substring(mark7Index + mark7.Length, (getTxt.Length - mark7Index) - mark7.Length);
                                if (languageText.Length > 100)
                                {
                                    languageText = languageText.Substring(0, 100);
                                }
                            }
                        }
                        // Work start year (A0201) only when a work history was found.
                        if (workText.Trim() != "")
                        {
                            a0201 = baseInfo.GetBeginWorkYearForBZ(workText);
                        }
                        // Sets A0125 to the id, A0201, F1 and F2; unlike the first overload it
                        // writes neither F4 nor A0209, F4 having gone in with the INSERT.
                        var cmd = new SqlCommand("update ZPResumeInfo set A0125='" + newResumeId.ToString() + "',A0201=@A0201,F1=@strF2,F2=@F2 where ID=" + newResumeId.ToString());
                        cmd.Parameters.Add("@strF2", SqlDbType.Text).Value = workText.Replace("'", "’");
                        cmd.Parameters.AddWithValue("@A0201", a0201 ?? "");
                        cmd.Parameters.AddWithValue("@F2", languageText);
                        thrdal2.ExecuteNonQuery(cmd);
                        // Replaces any ZPResumeInfo_3 row for this id with the full text, in one
                        // batch.
                        strSql = "delete from ZPResumeInfo_3 where ResumeID=" + newResumeId.ToString();
                        strSql = strSql + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + newResumeId.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                        thrdal3.ExecuteNonQuery(strSql);
                    }
                    catch (Exception) { }
                }
                else
                {
                    inserted = false;
                }
                result = inserted;
            }
            catch (Exception)
            {
                // Any exception, including an unparseable Date or a negative Substring length
                // during parsing, returns false.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Same as the MessageID overload, plus sourceHtml: the name falls back to the first
        /// &lt;strong&gt; span of the HTML, the post (A0206) and A0209 come from two HTML patterns,
        /// and the INSERT also fills RKName and RKDate, from getUser and Date, and A0209. Returns
        /// true for a duplicate or an insert, false for a null id or any exception outside the
        /// follow-up writes.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date, string sourceHtml)
        {
            bool result;
            try
            {
                bool inserted;
                string a0209;
                var baseInfo = new GetBaseInfo();
                var bizinfo = "";
                var values = "";
                // Label-position list: each field runs from the end of its label to the nearest
                // recorded position after it; labels not found never act as boundaries.
                var list = new ArrayList();
                var mark1 = "求职意向";
                var mark2 = "自我评价";
                var mark3 = "工作经验";
                var mark4 = "项目经验";
                var mark5 = "教育经历";
                var mark6 = "证书";
                var mark7 = "语言能力";
                var mark8 = "IT技能";
                var mark9 = "培训经历";
                var mark1Index = -1;
                var mark2Index = -1;
                var workMarkIndex = -1;
                var xiangmuIndex = -1;
                var jiaoyuIndex = -1;
                var jiaoyuIndex2 = -1;
                var mark7Index = -1;
                var skillIndex = -1;
                var mark9Index = -1;
                mark1Index = baseInfo.GetMatchIndex(mark1, getTxt);
                list.Add(new FlagItem(mark1Index, mark1));
                mark2Index = baseInfo.GetMatchIndex(mark2, getTxt);
                list.Add(new FlagItem(mark2Index, mark2));
                xiangmuIndex = baseInfo.GetMatchIndex(mark4, getTxt);
                list.Add(new FlagItem(xiangmuIndex, mark4));
                jiaoyuIndex = baseInfo.GetMatchIndex(mark5, getTxt);
                // 教育背景 is used when 教育经历 is missing.
                if (jiaoyuIndex < 0)
                {
                    mark5 = "教育背景";
                    jiaoyuIndex = baseInfo.GetMatchIndex(mark5, getTxt);
                    list.Add(new FlagItem(jiaoyuIndex, mark5));
                }
                else
                {
                    list.Add(new FlagItem(jiaoyuIndex, mark5));
                }
                jiaoyuIndex2 = baseInfo.GetMatchIndex(mark6, getTxt);
                list.Add(new FlagItem(jiaoyuIndex2, mark6));
                // 语言能力 is searched from the education heading onward only.
                if (jiaoyuIndex > 0)
                {
                    mark7Index = getTxt.IndexOf(mark7, jiaoyuIndex);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                else if (workMarkIndex > 0)
                {
                    mark7Index = getTxt.IndexOf(mark7, workMarkIndex);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                else
                {
                    mark7Index = baseInfo.GetMatchIndex(mark7, getTxt);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                // The final occurrence of IT技能 is the boundary.
                skillIndex = getTxt.LastIndexOf(mark8);
                list.Add(new FlagItem(skillIndex, mark8));
                mark9Index = baseInfo.GetMatchIndex(mark9, getTxt);
                list.Add(new FlagItem(mark9Index, mark9));
                // 工作经验 after 求职意向 when present, otherwise anywhere.
                if (mark1Index > 0)
                {
                    workMarkIndex = getTxt.IndexOf(mark3, mark1Index);
                    list.Add(new FlagItem(workMarkIndex, mark3));
                }
                else
                {
                    workMarkIndex = baseInfo.GetMatchIndex(mark3, getTxt);
                    list.Add(new FlagItem(workMarkIndex, mark3));
                }
                var mark11name = "姓名";
                var mark12sex = "性别";
                var mark13addr = "居住地";
                var mark14workyear = "工作年限";
                var mark15hukou = "户口";
                var mark16salary = "目前年薪";
                var mark17addr = "地址";
                var mark18post = "邮编";
                var mark19homephone = "家庭电话";
                var mark20phone = "移动电话";
                var mark21web = "个人主页";
                var mark22workphone = "公司电话";
                var mark23type = "证件类型";
                var mark24 = "证件号";
                var mark25school = "毕业学校";
                var mark26xueli = "学历";
                var mark27cell = "联系电话";
                var mark28worktype = "工作类型";
                var mark29xueli = "教育程度";
                var mark30job = "期望职位";
                var mark31salary = "期望薪资";
                var mark32addr = "期望工作地点";
                var mark33hang = "期望行业";
                var mark34 = "职业专长";
                var mark35email = "电子邮箱";
                var mark36intent = "求职意向";
                var mark37less = "到岗所需时间";
                var mark38birth = "出生日期";
                var mark39work = "工作经验";
                var mark40zhengzhi = "政治面貌";
                var mark41minzu = "民族";
                var mark42edu = "教育背景";
                var mark43edu = "教育经历";
                var mark44email = "电子邮件";
                var mark45 = "特长技能";
                var mark46hang = "希望行业";
                var mark47addr = "目标地点";
                var mark48salary = "期望工资";
                var mark49goal = "目标职能";
                var mark50salary = "期望薪金";
                var mark51 = "技术特长";
                var mark52work = "工作经历";
                var mark53gj = "国籍";
                var mark54hy = "婚姻状况";
                var mark55hy = "婚否";
                var mark56sg = "身高";
                var mark57 = "希望职能";
                var mark58cell = "手机";
                // 6-character header, skipped by the literal 6 in the header-based name fallback.
                var mark59 = "简历个人信息";
                // 所属行业： selects the block layout and is ignored as a work-history boundary.
                var mark60 = "所属行业：";
                var mark61 = "求职状态";
                // 姓名 by plain IndexOf; it starts the name and ends the fields before it.
                var nameIndex = getTxt.IndexOf(mark11name);
                list.Add(new FlagItem(nameIndex, mark11name));
                var sexIndex = getTxt.IndexOf(mark12sex);
                list.Add(new FlagItem(sexIndex, mark12sex));
                var mark13Index = baseInfo.GetMatchIndex(mark13addr, getTxt);
                list.Add(new FlagItem(mark13Index, mark13addr));
                var mark14Index = baseInfo.GetMatchIndex(mark14workyear, getTxt);
                list.Add(new FlagItem(mark14Index, mark14workyear));
                var mark15Index = baseInfo.GetMatchIndex(mark15hukou, getTxt);
                list.Add(new FlagItem(mark15Index, mark15hukou));
                var mark16Index = baseInfo.GetMatchIndex(mark16salary, getTxt);
                list.Add(new FlagItem(mark16Index, mark16salary));
                var mark17Index = baseInfo.GetMatchIndex(mark17addr, getTxt);
                list.Add(new FlagItem(mark17Index, mark17addr));
                var mark18Index = baseInfo.GetMatchIndex(mark18post, getTxt);
                list.Add(new FlagItem(mark18Index, mark18post));
                var mark20Index = baseInfo.GetMatchIndex(mark20phone, getTxt);
                list.Add(new FlagItem(mark20Index, mark20phone));
                var mark19Index = baseInfo.GetMatchIndex(mark19homephone, getTxt);
                list.Add(new FlagItem(mark19Index, mark19homephone));
                var mark21Index = baseInfo.GetMatchIndex(mark21web, getTxt);
                list.Add(new FlagItem(mark21Index, mark21web));
                var mark22Index = baseInfo.GetMatchIndex(mark22workphone, getTxt);
                list.Add(new FlagItem(mark22Index, mark22workphone));
                var mark23Index = baseInfo.GetMatchIndex(mark23type, getTxt);
                list.Add(new FlagItem(mark23Index, mark23type));
                var mark24Index = baseInfo.GetMatchIndex(mark24, getTxt);
                list.Add(new FlagItem(mark24Index, mark24));
                var mark25Index = baseInfo.GetMatchIndex(mark25school, getTxt);
                list.Add(new FlagItem(mark25Index, mark25school));
                var mark26Index = baseInfo.GetMatchIndex(mark26xueli, getTxt);
                list.Add(new FlagItem(mark26Index, mark26xueli));
                var mark27Index = baseInfo.GetMatchIndex(mark27cell, getTxt);
                list.Add(new FlagItem(mark27Index, mark27cell));
                var mark28Index = baseInfo.GetMatchIndex(mark28worktype, getTxt);
                list.Add(new FlagItem(mark28Index, mark28worktype));
                var mark29Index = baseInfo.GetMatchIndex(mark29xueli, getTxt);
                list.Add(new FlagItem(mark29Index, mark29xueli));
                var mark30Index = baseInfo.GetMatchIndex(mark30job, getTxt);
                list.Add(new FlagItem(mark30Index, mark30job));
                var mark31Index = baseInfo.GetMatchIndex(mark31salary, getTxt);
                list.Add(new FlagItem(mark31Index, mark31salary));
                var mark32Index = baseInfo.GetMatchIndex(mark32addr, getTxt);
                list.Add(new FlagItem(mark32Index, mark32addr));
                var mark33Index = baseInfo.GetMatchIndex(mark33hang, getTxt);
                list.Add(new FlagItem(mark33Index, mark33hang));
                var mark34Index = baseInfo.GetMatchIndex(mark34, getTxt);
                list.Add(new FlagItem(mark34Index, mark34));
                var mark35Index = baseInfo.GetMatchIndex(mark35email, getTxt);
                list.Add(new FlagItem(mark35Index, mark35email));
                // 求职意向 is recorded twice; equal positions don't matter for the strict greater-than
                // search.
                var mark36Index = baseInfo.GetMatchIndex(mark36intent, getTxt);
                list.Add(new FlagItem(mark36Index, mark36intent));
                var mark37Index = baseInfo.GetMatchIndex(mark37less, getTxt);
                list.Add(new FlagItem(mark37Index, mark37less));
                var mark38Index = baseInfo.GetMatchIndex(mark38birth, getTxt);
                list.Add(new FlagItem(mark38Index, mark38birth));
                var mark40Index = baseInfo.GetMatchIndex(mark40zhengzhi, getTxt);
                list.Add(new FlagItem(mark40Index, mark40zhengzhi));
                var mark41Index = baseInfo.GetMatchIndex(mark41minzu, getTxt);
                list.Add(new FlagItem(mark41Index, mark41minzu));
                var mark42Index = baseInfo.GetMatchIndex(mark42edu, getTxt);
                list.Add(new FlagItem(mark42Index, mark42edu));
                var mark43Index = baseInfo.GetMatchIndex(mark43edu, getTxt);
                list.Add(new FlagItem(mark43Index, mark43edu));
                var mark44Index = baseInfo.GetMatchIndex(mark44email, getTxt);
                list.Add(new FlagItem(mark44Index, mark44email));
                var mark45Index = baseInfo.GetMatchIndex(mark45, getTxt);
                list.Add(new FlagItem(mark45Index, mark45));
                var mark46Index = baseInfo.GetMatchIndex(mark46hang, getTxt);
                list.Add(new FlagItem(mark46Index, mark46hang));
                var mark47Index = baseInfo.GetMatchIndex(mark47addr, getTxt);
                list.Add(new FlagItem(mark47Index, mark47addr));
                var mark48Index = baseInfo.GetMatchIndex(mark48salary, getTxt);
                list.Add(new FlagItem(mark48Index, mark48salary));
                var mark49Index = baseInfo.GetMatchIndex(mark49goal, getTxt);
                list.Add(new FlagItem(mark49Index, mark49goal));
                var mark50Index = baseInfo.GetMatchIndex(mark50salary, getTxt);
                list.Add(new FlagItem(mark50Index, mark50salary));
                var mark51Index = baseInfo.GetMatchIndex(mark51, getTxt);
                list.Add(new FlagItem(mark51Index, mark51));
                var mark52Index = baseInfo.GetMatchIndex(mark52work, getTxt);
                list.Add(new FlagItem(mark52Index, mark52work));
                var mark53Index = baseInfo.GetMatchIndex(mark53gj, getTxt);
                list.Add(new FlagItem(mark53Index, mark53gj));
                var mark54Index = baseInfo.GetMatchIndex(mark54hy, getTxt);
                list.Add(new FlagItem(mark54Index, mark54hy));
                var mark55Index = baseInfo.GetMatchIndex(mark55hy, getTxt);
                list.Add(new FlagItem(mark55Index, mark55hy));
                var mark56Index = baseInfo.GetMatchIndex(mark56sg, getTxt);
                list.Add(new FlagItem(mark56Index, mark56sg));
                var mark57Index = baseInfo.GetMatchIndex(mark57, getTxt);
                list.Add(new FlagItem(mark57Index, mark57));
                var mark58Index = baseInfo.GetMatchIndex(mark58cell, getTxt);
                list.Add(new FlagItem(mark58Index, mark58cell));
                var mark59Index = baseInfo.GetMatchIndex(mark59, getTxt);
                list.Add(new FlagItem(mark59Index, mark59));
                var mark60Index = baseInfo.GetMatchIndex(mark60, getTxt);
                list.Add(new FlagItem(mark60Index, mark60));
                var mark61Index = baseInfo.GetMatchIndex(mark61, getTxt);
                list.Add(new FlagItem(mark61Index, mark61));
                var mark39Index = -1;
                // 工作经验 again: after 求职意向, else its last occurrence.
                if (mark36Index > 0)
                {
                    mark39Index = getTxt.IndexOf(mark39work, mark36Index);
                    list.Add(new FlagItem(mark39Index, mark39work));
                }
                else
                {
                    mark39Index = getTxt.LastIndexOf(mark39work);
                    list.Add(new FlagItem(mark39Index, mark39work));
                }
                var strMan = "男";
                var strWoman = "女";
                // Sex from the 男 and 女 positions without a 先生/女士 step, so the 女 in that salutation
                // counts.
                var manIndex = baseInfo.GetMatchIndex(strMan, getTxt);
                var womanIndex = baseInfo.GetMatchIndex(strWoman, getTxt);
                var strA0104 = "";
                // Only one found, then the earlier of both, then 先生 or 小姐; empty if none applies.
                if ((manIndex > 0) && (womanIndex == -1))
                {
                    strA0104 = strMan;
                    sexIndex = manIndex - mark12sex.Length;
                }
                else if ((womanIndex > 0) && (manIndex == -1))
                {
                    strA0104 = strWoman;
                    sexIndex = womanIndex - mark12sex.Length;
                }
                else if (((manIndex != -1) && (womanIndex != -1)) && (manIndex < womanIndex))
                {
                    strA0104 = "男";
                }
                else if (((manIndex != -1) && (womanIndex != -1)) && (womanIndex < manIndex))
                {
                    strA0104 = "女";
                }
                else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    strA0104 = "男";
                }
                else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    strA0104 = "女";
                }
                var strA0101 = "";
                // Name from 姓名 up to the next label, colons removed; longer than 3 characters it
                // is cut to 3 unless 性别 follows.
                if (nameIndex >= 0)
                {
                    var nextLabelIndex = 1000000;
                    var nextMark = "";
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > nameIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                            nextMark = item.Value;
                        }
                    }
                    // No later label means the sentinel fails this test and the name stays empty.
                    if (getTxt.Length > ((nextLabelIndex - nameIndex) - mark11name.Length))
                    {
                        strA0101 = getTxt.Substring(nameIndex + mark11name.Length, (nextLabelIndex - nameIndex) - mark11name.Length).Replace("：", "").Replace(":", "");
                    }
                    if ((strA0101.Length > 3) && (nextMark != "性别"))
                    {
                        strA0101 = strA0101.Substring(0, 3);
                    }
                    else if ((nextMark == "性别") && (strA0101.Length > 30))
                    {
                        // 性别 next and a span over 30 characters: replaced by the 2–3 CJK
                        // characters this pattern finds between 姓名 and 性别, or empty.
                        var regex14 = new Regex("姓名[：]{0,1}[\\u4e00-\\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        strA0101 = regex14.Match(getTxt).Groups[0].Value;
                        if (strA0101.Trim() != "")
                        {
                            strA0101 = strA0101.Substring(0, strA0101.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                // Only an exactly empty name triggers the HTML fallback; a blank one goes on to
                // the checks below.
                if (strA0101 == "")
                {
                    strA0101 = GetA0101(sourceHtml);
                }
                // Between the 6-character 简历个人信息 header and 工作年限. Example: header at 30 and label
                // at 38 give Substring(36, 2).
                if (strA0101.Trim() == "" && (mark59Index > 0 && mark14Index > 0) && (mark14Index > (mark59Index + 6)))
                {
                    strA0101 = getTxt.Substring(mark59Index + 6, (mark14Index - 6) - mark59Index);
                    if (strA0101.Length > 20)
                    {
                        strA0101 = strA0101.Substring(0, 3);
                    }
                }
                // Text-pattern fallbacks on the plain text, in order.
                if (strA0101.Trim() == "")
                {
                    var regex15 = new Regex("[\\u4e00-\\u9fa5]{6,7}工作经验\\|[男,女]+\\|");
                    var name = regex15.Match(getTxt).Groups[0].Value;
                    if ((name.Trim() != "") && (name.Length > 5))
                    {
                        strA0101 = name.Substring(0, 3);
                        if (subject.IndexOf(strA0101) < 0)
                        {
                            strA0101 = name.Substring(0, 2);
                            if (subject.IndexOf(strA0101) < 0)
                            {
                                // Neither guess is in the subject: the 3-character one stays.
                                strA0101 = name.Substring(0, 3);
                            }
                        }
                    }
                    else
                    {
                        // Looser 9–10 character form with commas and full-width colons allowed.
                        var regex16 = new Regex("[\\u4e00-\\u9fa5,：]{9,10}工作经验\\|[男,女]+\\|");
                        name = regex16.Match(getTxt).Groups[0].Value;
                        if ((name.Trim() != "") && (name.Length > 5))
                        {
                            strA0101 = name.Substring(0, 3);
                            if (subject.IndexOf(strA0101) < 0)
                            {
                                strA0101 = name.Substring(0, 2);
                                if (subject.IndexOf(strA0101) < 0)
                                {
                                    strA0101 = name.Substring(0, 3);
                                }
                            }
                        }
                        else
                        {
                            // Header form 简历个人信息…工作年限：, with both stripped.
                            var regex17 = new Regex("简历个人信息[\\u4e00-\\u9fa5]{2,3}工作年限：");
                            strA0101 = regex17.Match(getTxt).Groups[0].Value;
                            if (strA0101.Trim() != "")
                            {
                                strA0101 = strA0101.Replace("简历个人信息", "").Replace("工作年限：", "");
                            }
                            else
                            {
                                // Fresh-graduate form, tried only when the header form found
                                // nothing.
                                var regex18 = new Regex("[\\u4e00-\\u9fa5,：]{2,3}应届毕业生\\|[男,女]+\\|");
                                name = regex18.Match(getTxt).Groups[0].Value;
                                if ((name.Trim() != "") && (name.Length > 5))
                                {
                                    strA0101 = name.Replace("应届毕业生|男|", "").Replace("应届毕业生|女|", "");
                                }
                            }
                        }
                    }
                }
                // Filled with the new id by the UPDATE.
                var a0125 = "";
                var residence = "";
                // Residence after 居住地, with 地址 not ending it.
                if (mark13Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark13Index) && (item.Index < nextLabelIndex)) && (item.Value != "地址"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > ((nextLabelIndex - mark13Index) - mark13addr.Length))
                    {
                        residence = getTxt.Substring(mark13Index + mark13addr.Length, (nextLabelIndex - mark13Index) - mark13addr.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Dropped entirely when over 80 characters.
                if (residence.Length > 80)
                {
                    residence = "";
                }
                var strA0115 = "";
                // Birth date from 出生日期, else the two GetBaseInfo extractors.
                if (mark38Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark38Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > ((nextLabelIndex - mark38Index) - mark38birth.Length))
                    {
                        strA0115 = getTxt.Substring(mark38Index + mark38birth.Length, (nextLabelIndex - mark38Index) - mark38birth.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else
                {
                    strA0115 = baseInfo.getBirthFor51job(getTxt);
                    if (strA0115.Trim() == "")
                    {
                        strA0115 = baseInfo.getBirthForOther(getTxt);
                    }
                }
                // Over 20 characters keeps the first 10.
                if (strA0115.Length > 20)
                {
                    strA0115 = strA0115.Substring(0, 10);
                }
                var strA0122 = "";
                // Email searched from the 姓名 label onward when that label is past position 0.
                if (nameIndex > 0)
                {
                    strA0122 = baseInfo.getEmail(getTxt.Substring(nameIndex, getTxt.Length - nameIndex));
                }
                else
                {
                    strA0122 = baseInfo.getEmail(getTxt);
                }
                // Duplicate check with the raw email; cleanup happens only after it.
                var sameResumeId = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(strA0122, strA0101, strA0104, strA0115, subject);
                if (sameResumeId > 0)
                {
                    SameResume = true;
                    SameResumeID = sameResumeId;
                    return true;
                }
                // thrdal2 serves the industry lookups and the UPDATE.
                var thrdal2 = new THRDAL();
                var sqlText = "";
                var marital = "";
                // Marital status keyword test, 未婚 first.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    marital = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    marital = "已婚";
                }
                if (strA0122 != "")
                {
                    // Lower-case and drop a leading email label; no .comd/.cnd correction here.
                    strA0122 = strA0122.ToLower();
                    if (strA0122.IndexOf("电子邮件") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("电子邮件");
                        strA0122 = strA0122.Substring(labelIndex + 4, (strA0122.Length - labelIndex) - 4);
                    }
                    else if (strA0122.IndexOf("email") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("email");
                        strA0122 = strA0122.Substring(labelIndex + 5, (strA0122.Length - labelIndex) - 5);
                    }
                    else if (strA0122.IndexOf("e-mail") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("e-mail");
                        strA0122 = strA0122.Substring(labelIndex + 6, (strA0122.Length - labelIndex) - 6);
                    }
                }
                var workYears = "";
                // Work years from 工作年限 with a bounding label, the first 9 characters when over 10.
                if ((workYears.Trim() == "") && (mark14Index > 0))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark14Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        workYears = getTxt.Substring(mark14Index + mark14workyear.Length, (nextLabelIndex - mark14Index) - mark14workyear.Length).Replace("：", "").Replace(":", "");
                    }
                    if (workYears.Length > 10)
                    {
                        workYears = workYears.Substring(0, 9);
                    }
                }
                if (workYears.Trim() == "")
                {
                    // Ordered keyword list; the first hit past position 0 wins.
                    string[] strArray = { "在读学生", "应届毕业生", "一年以上", "二年以上", "三年以上", "五年以上", "八年以上", "十年以上", "一年半", "一年", "二年半", "二年", "三年半", "三年", "四年半", "四年", "五年半", "五年", "半年", "1年以上", "2年以上", "3年以上" };
                    for (var i = 0; i < strArray.Length; i++)
                    {
                        if (baseInfo.GetMatchIndex(strArray[i].ToString(), getTxt) > 0)
                        {
                            workYears = strArray[i].Trim().ToString();
                            break;
                        }
                    }
                }
                if (workYears.Trim() == "")
                {
                    // GetnianxianJob as last resort.
                    workYears = GetnianxianJob(getTxt);
                }
                var currentSalary = "";
                var eduText = "";
                // Current salary, 9 characters at most, empty without a later label.
                if (mark16Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark16Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark16Index) - mark16salary.Length < getTxt.Length)
                    {
                        currentSalary = getTxt.Substring(mark16Index + mark16salary.Length, (nextLabelIndex - mark16Index) - mark16salary.Length).Replace("：", "").Replace(":", "");
                        if (currentSalary.Length > 9)
                        {
                            currentSalary = currentSalary.Substring(0, 9);
                        }
                    }
                }
                eduText = "";
                // Education text, 教育背景 preferred, with a 400-character cap on an unbounded tail.
                if (mark42Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark42Index) && (item.Index < nextLabelIndex)) && ((item.Value != "专业") && (item.Value != "毕业院校")))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark42Index) - mark42edu.Length < getTxt.Length)
                    {
                        eduText = getTxt.Substring(mark42Index + mark42edu.Length, (nextLabelIndex - mark42Index) - mark42edu.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        eduText = getTxt.Substring(mark42Index + mark42edu.Length, (getTxt.Length - mark42Index) - mark42edu.Length).Replace("'", "''");
                        if (eduText.Length > 400)
                        {
                            eduText = eduText.Substring(0, 400);
                        }
                    }
                }
                else if (mark43Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark43Index) && (item.Index < nextLabelIndex)) && (item.Value != "专业"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark43Index) - mark43edu.Length < getTxt.Length)
                    {
                        eduText = getTxt.Substring(mark43Index + mark43edu.Length, (nextLabelIndex - mark43Index) - mark43edu.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        eduText = getTxt.Substring(mark43Index + mark43edu.Length, (getTxt.Length - mark43Index) - mark43edu.Length).Replace("'", "''");
                        if (eduText.Length > 400)
                        {
                            eduText = eduText.Substring(0, 400);
                        }
                    }
                }
                // Quotes doubled because the INSERT embeds eduText directly.
                eduText = eduText.Replace("'", "''");
                var xueli = "";
                if (eduText.Trim() != "")
                {
                    // Education level, with the whole text as fallback.
                    xueli = baseInfo.getXueLiWgx2(eduText);
                }
                if ((xueli == "") || (xueli == "未填写"))
                {
                    xueli = baseInfo.getXueLiWgx2(getTxt);
                }
                var phone = "";
                var a0116 = "";
                var nowText = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Phone from any mobile-style number first, then the labels.
                phone = Getphone51job(getTxt);
                // 移动电话 label value; the whole tail when no label follows.
                if ((mark20Index > 0) && (phone.Trim() == ""))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark20Index) && (item.Index < nextLabelIndex)) && (item.Value != "电话"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark20Index) - mark20phone.Length < getTxt.Length)
                    {
                        phone = getTxt.Substring(mark20Index + mark20phone.Length, (nextLabelIndex - mark20Index) - mark20phone.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        phone = getTxt.Substring(mark20Index + mark20phone.Length, (getTxt.Length - mark20Index) - mark20phone.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // 手机 used only when all three other phone labels are missing.
                if ((((mark20Index == -1) && (mark19Index == -1)) && (mark22Index == -1)) && ((phone == "") && (mark58Index > 0)))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark58Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // At most 11 characters after 手机 when no label follows, bounded by the text
                    // end.
                    if ((nextLabelIndex == 1000000) || ((nextLabelIndex - mark58Index) - mark58cell.Length > getTxt.Length))
                    {
                        phone = getTxt.Substring(mark58Index + mark58cell.Length, Math.Min(11, getTxt.Length - mark58Index - mark58cell.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        phone = getTxt.Substring(mark58Index + mark58cell.Length, (nextLabelIndex - mark58Index) - mark58cell.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Non-Latin-1 characters and ASCII letters removed.
                phone = Regex.Replace(phone, "[^\\x00-\\xff]{0,1}[a-zA-Z]{0,1}", "");
                var hukou = "";
                // 户口 value; over 50 characters keeps 3.
                if (mark15Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark15Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        hukou = getTxt.Substring(mark15Index + mark15hukou.Length, (nextLabelIndex - mark15Index) - mark15hukou.Length).Replace("：", "").Replace(":", "");
                    }
                    if (hukou.Length > 50)
                    {
                        hukou = hukou.Substring(0, 3);
                    }
                }
                // Same 14 positional values as in the other overloads.
                var queryString = "'" + SqlText(strA0101) + "','" + strA0104 + "','" + SqlText(strA0115) + "','" + SqlText(residence) + "','" + SqlText(currentSalary) + "'";
                queryString = queryString + ",'" + eduText + "','" + SqlText(strA0122) + "','" + a0116 + "','" + nowText + "','" + SqlText(phone) + "'";
                bizinfo = queryString + ",'" + SqlText(workYears) + "','" + SqlText(hukou) + "','" + a0125 + "','" + SqlText(xueli) + "'";
                var a0201 = "";
                // 寻求职位 replaces a missing 目标职能, with the same length of 4.
                if (mark49Index < 0)
                {
                    mark49Index = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                var a0202 = "";
                var a0205 = "";
                var a0203 = "";
                var a0204 = "";
                var a0206 = "";
                var f4 = "";
                var a02031 = "";
                // Block layout: F4 from the 40 characters before 所属行业：, after their last
                // full-width colon; industry, function and post from the 38-character window.
                if (mark60Index > 50)
                {
                    try
                    {
                        // mark60Index > 50 keeps this start at 11 or more.
                        f4 = getTxt.Substring(mark60Index - 40, 40);
                        var colonIndex = f4.LastIndexOf("：");
                        if (colonIndex > 0)
                        {
                            f4 = f4.Substring(colonIndex + 1, (f4.Length - colonIndex) - 1);
                        }
                        // The window fits because the text runs at least 50 characters past the
                        // label.
                        if (getTxt.Length > (mark60Index + 50))
                        {
                            var industryName = "";
                            var input = getTxt.Substring(mark60Index, 38);
                            // GetA0203 picks the first listed industry name found in the window
                            // past position 0.
                            var industryNameIndex = GetA0203(input, ref industryName);
                            if ((industryNameIndex > 0) && (industryNameIndex < input.Length))
                            {
                                a0203 = industryName;
                                a0204 = input.Substring(industryNameIndex + industryName.Length, input.Length - (industryNameIndex + industryName.Length));
                                a0206 = a0204;
                            }
                            else
                            {
                                // No listed name: the raw window fills all three.
                                a0203 = input;
                                a0204 = input;
                                a0206 = input;
                            }
                            // Code lookup only for a recognised name.
                            if (industryName != "")
                            {
                                // Reverse LIKE: mc0000 contained in the name.
                                sqlText = "select bm0000 from bm_a0203_Find where '" + SqlText(industryName) + "' like '%'+mc0000+'%'";
                                var industryCode = thrdal2.ExecuteScalar(sqlText);
                                if (!Convert.IsDBNull(industryCode) && (industryCode != null))
                                {
                                    a02031 = industryCode.ToString();
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }
                else
                {
                    // Separate labels for industry and function when the block layout is absent.
                    if (mark46Index > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark46Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark46Index) - mark46hang.Length > 0)) && ((nextLabelIndex - mark46Index) - mark46hang.Length < getTxt.Length))
                        {
                            a0203 = getTxt.Substring(mark46Index + mark46hang.Length, (nextLabelIndex - mark46Index) - mark46hang.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    // 目标职能 or 寻求职位 for the function.
                    if (mark49Index > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark49Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        // Bounded by the label-overlap and sentinel tests; capped at 400
                        // characters.
                        if (((nextLabelIndex - mark49Index) - mark49goal.Length < getTxt.Length) && ((nextLabelIndex - mark49Index) - mark49goal.Length > 0))
                        {
                            a0204 = getTxt.Substring(mark49Index + mark49goal.Length, (nextLabelIndex - mark49Index) - mark49goal.Length).Replace("：", "").Replace(":", "");
                            if (a0204.Length > 400)
                            {
                                a0204 = a0204.Substring(0, 400);
                            }
                        }
                    }
                    // 期望行业 only when 希望行业 is missing.
                    if ((mark46Index < 0) && (mark33Index > 0))
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark33Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            a0203 = getTxt.Substring(mark33Index + mark33hang.Length, (nextLabelIndex - mark33Index) - mark33hang.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    // Industry code for the label-based industry.
                    if (a0203 != "")
                    {
                        sqlText = "select bm0000 from bm_a0203_Find where '" + SqlText(a0203) + "' like '%'+mc0000+'%'";
                        var industryCode = thrdal2.ExecuteScalar(sqlText);
                        if (!Convert.IsDBNull(industryCode) && (industryCode != null))
                        {
                            a02031 = industryCode.ToString();
                        }
                    }
                    // 期望职位 only when no 目标职能 or 寻求职位 exists; capped at 400.
                    if ((mark49Index < 0) && (mark30Index > 0))
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark30Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            a0204 = getTxt.Substring(mark30Index + mark30job.Length, (nextLabelIndex - mark30Index) - mark30job.Length).Replace("：", "").Replace(":", "");
                            if (a0204.Length > 400)
                            {
                                a0204 = a0204.Substring(0, 400);
                            }
                        }
                    }
                }
                // Any post found from the industry window is replaced: a0209 and a0206 are reset
                // and taken from the HTML, first from adjacent <strong> spans, then from the <b>
                // table-cell pair when the first gave no post.
                a0209 = "";
                a0206 = "";
                Get51jobA0206(sourceHtml, ref a0209, ref a0206);
                if (a0206.Trim() == "")
                {
                    Get51jobA0206_1(sourceHtml, ref a0209, ref a0206);
                }
                // Post cut to 138 characters when over 140.
                if (a0206.Length > 140)
                {
                    a0206 = a0206.Substring(0, 138);
                }
                // 期望工资 salary, with no cap in this overload.
                if (mark48Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark48Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark48Index) - mark48salary.Length > 0)) && ((nextLabelIndex - mark48Index) - mark48salary.Length < getTxt.Length))
                    {
                        a0205 = getTxt.Substring(mark48Index + mark48salary.Length, (nextLabelIndex - mark48Index) - mark48salary.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // 目标地点, else 期望工作地点 below; cut to 10.
                if (mark47Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark47Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark47Index) - mark47addr.Length > 0)) && ((nextLabelIndex - mark47Index) - mark47addr.Length < getTxt.Length))
                    {
                        a0202 = getTxt.Substring(mark47Index + mark47addr.Length, (nextLabelIndex - mark47Index) - mark47addr.Length).Replace("：", "").Replace(":", "");
                        if (a0202.Length > 10)
                        {
                            a0202 = a0202.Substring(0, 10);
                        }
                    }
                }
                // Only when 目标地点 is missing.
                if ((mark47Index < 0) && (mark32Index > 0))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark32Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark32Index) - mark32addr.Length > 0))
                    {
                        a0202 = getTxt.Substring(mark32Index + mark32addr.Length, (nextLabelIndex - mark32Index) - mark32addr.Length).Replace("：", "").Replace(":", "");
                        if (a0202.Length > 10)
                        {
                            a0202 = a0202.Substring(0, 10);
                        }
                    }
                }
                // Salary fallbacks only without 期望工资.
                if (mark48Index < 0)
                {
                    if (mark31Index > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark31Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex - mark31Index) - mark31salary.Length < getTxt.Length) && ((nextLabelIndex - mark31Index) - mark31salary.Length > 0))
                        {
                            a0205 = getTxt.Substring(mark31Index + mark31salary.Length, (nextLabelIndex - mark31Index) - mark31salary.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (mark50Index > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark50Index) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex - mark50Index) - mark50salary.Length < getTxt.Length) && ((nextLabelIndex - mark50Index) - mark50salary.Length > 0))
                        {
                            a0205 = getTxt.Substring(mark50Index + mark50salary.Length, (nextLabelIndex - mark50Index) - mark50salary.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                // The INSERT has no try of its own; a failure returns false through the final
                // catch.
                var thrdal3 = new THRDAL();
                var opName = "";
                opName = getUser;
                values = "";
                queryString = values;
                queryString = queryString + "'" + a0201 + "','" + SqlText(a0202) + "'";
                queryString = queryString + ",'" + SqlText(a0203) + "','" + SqlText(a0204) + "','" + SqlText(a0205) + "'";
                // opName fills both OPName and RKName.
                values = queryString + "," + bizinfo + ",'" + SqlText(opName) + "','" + SqlText(opName) + "'";
                var columns = "";
                columns = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                columns = columns + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,MessageID,A0123,subject,OPDate,RKDate,A0105,A0206,F4,A02031,A0209 ";
                // Date fills OPDate and RKDate; A0209 closes the list, giving 31 values for the 31
                // columns above. Column and value order must stay in step, and Date must parse.
                var commandText = "insert into ZPResumeInfo(" + columns + ")values(" + values + ",'" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','" + SqlText(subject) + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + marital + "','" + a0206.Replace("'", "''") + "','" + f4.Replace("'", "''") + "','" + SqlText(a02031) + "','" + a0209.Replace("'", "''") + "'); select @@IDentity";
                // @@IDENTITY gives the new id; null means failure.
                var newResumeId = thrdal3.ExecuteScalar(commandText);
                if (newResumeId != null)
                {
                    inserted = true;
                    // Follow-up writes; exceptions leave the result true.
                    try
                    {
                        var strSql = "";
                        var workText = "";
                        var languageText = "";
                        // Work history, 800-character cap when no label follows.
                        if (workMarkIndex > 0)
                        {
                            var nextLabelIndex = 1000000;
                            foreach (FlagItem item in list)
                            {
                                if (((item.Index > workMarkIndex) && (item.Index < nextLabelIndex)) && ((item.Value != mark13addr) && (item.Value != mark60)))
                                {
                                    nextLabelIndex = item.Index;
                                }
                            }
                            if ((nextLabelIndex != 1000000) && ((nextLabelIndex - workMarkIndex) - mark3.Length < getTxt.Length))
                            {
                                workText = getTxt.Substring(workMarkIndex + mark3.Length, (nextLabelIndex - workMarkIndex) - mark3.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                workText = getTxt.Substring(workMarkIndex + mark3.Length, (getTxt.Length - workMarkIndex) - mark3.Length).Replace("'", "''");
                                if (workText.Length > 800)
                                {
                                    workText = workText.Substring(0, 800);
                                }
                            }
                        }
                        else if (mark52Index > 0)
                        {
                            var nextLabelIndex = 1000000;
                            foreach (FlagItem item in list)
                            {
                                if (((item.Index > mark52Index) && (item.Index < nextLabelIndex)) && ((item.Value != mark13addr) && (item.Value != mark60)))
                                {
                                    nextLabelIndex = item.Index;
                                }
                            }
                            if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark52Index) - mark52work.Length < getTxt.Length))
                            {
                                workText = getTxt.Substring(mark52Index + mark52work.Length, (nextLabelIndex - mark52Index) - mark52work.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                workText = getTxt.Substring(mark52Index + mark52work.Length, (getTxt.Length - mark52Index) - mark52work.Length).Replace("'", "''");
                                if (workText.Length > 800)
                                {
                                    workText = workText.Substring(0, 800);
                                }
                            }
                        }
                        // 附加信息 only bounds the language text.
                        var extraMark = "附加信息";
                        var extraIndex = baseInfo.GetMatchIndex(extraMark, getTxt);
                        list.Add(new FlagItem(extraIndex, extraMark));
                        // Language text, at most 100 characters when no label follows.
                        if (mark7Index > 0)
                        {
                            var nextLabelIndex = 1000000;
                            foreach (FlagItem item in list)
                            {
                                if (((item.Index > mark7Index) && (item.Index < nextLabelIndex)) && (item.Value != mark13addr))
                                {
                                    nextLabelIndex = item.Index;
                                }
                            }
                            if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark7Index) - mark7.Length < getTxt.Length))
                            {
                                languageText = getTxt.Substring(mark7Index + mark7.Length, (nextLabelIndex - mark7Index) - mark7.Length);
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                languageText = getTxt.Substring(mark7Index + mark7.Length, (getTxt.Length - mark7Index) - mark7.Length);
                                if (languageText.Length > 100)
                                {
                                    languageText = languageText.Substring(0, 100);
                                }
                            }
                        }
                        // Work start year only when a work history exists.
                        if (workText.Trim() != "")
                        {
                            a0201 = baseInfo.GetBeginWorkYearForBZ(workText);
                        }
                        // A0125, A0201, F1 and F2 only; A0209 and F4 already went in with the
                        // INSERT.
                        var cmd = new SqlCommand("update ZPResumeInfo set A0125='" + newResumeId.ToString() + "',A0201=@A0201,F1=@strF2,F2=@F2 where ID=" + newResumeId.ToString());
                        cmd.Parameters.Add("@strF2", SqlDbType.Text).Value = workText.Replace("'", "’");
                        cmd.Parameters.AddWithValue("@A0201", a0201 ?? "");
                        cmd.Parameters.AddWithValue("@F2", languageText);
                        thrdal2.ExecuteNonQuery(cmd);
                        // The ZPResumeInfo_3 row for this id is replaced by the full text.
                        strSql = "delete from ZPResumeInfo_3 where ResumeID=" + newResumeId.ToString();
                        strSql = strSql + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + newResumeId.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                        thrdal3.ExecuteNonQuery(strSql);
                    }
                    catch (Exception) { }
                }
                else
                {
                    inserted = false;
                }
                result = inserted;
            }
            catch (Exception)
            {
                // Any escaped exception gives false.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// HTML-free variant of the first overload: the name starts from the 姓名 label, the post
        /// (A0206) from 职位：, and F4 from 公司： or the text before 所属行业：. The phone is extracted
        /// before the duplicate checks so a second check by phone (A0118) can run. Returns true for
        /// a duplicate or an insert, false for a null id or an exception outside the follow-up
        /// writes; an empty getDate means now.
        /// </summary>
        public bool Flag20Info1(string getTxt, string getUser, string getSubject, string getDate)
        {
            // An exception not handled inside returns false from the final catch.
            try
            {
                bool result;
                var baseInfo = new GetBaseInfo();
                var bizinfo = "";
                var values = "";
                // Label-position list; a field ends at the nearest recorded position after its
                // label.
                var list = new ArrayList();
                var mark1 = "求职意向";
                var mark2 = "自我评价";
                var mark3 = "工作经验";
                var mark4 = "项目经验";
                var mark5 = "教育经历";
                var mark6 = "证书";
                var mark7 = "语言能力";
                var mark8 = "IT技能";
                var mark9 = "培训经历";
                var mark1Index = -1;
                var mark2Index = -1;
                var workMarkIndex = -1;
                var xiangmuIndex = -1;
                var jiaoyuIndex = -1;
                var jiaoyuIndex2 = -1;
                var mark7Index = -1;
                var skillIndex = -1;
                var mark9Index = -1;
                mark1Index = baseInfo.GetMatchIndex(mark1, getTxt);
                list.Add(new FlagItem(mark1Index, mark1));
                mark2Index = baseInfo.GetMatchIndex(mark2, getTxt);
                list.Add(new FlagItem(mark2Index, mark2));
                xiangmuIndex = baseInfo.GetMatchIndex(mark4, getTxt);
                list.Add(new FlagItem(xiangmuIndex, mark4));
                jiaoyuIndex = baseInfo.GetMatchIndex(mark5, getTxt);
                // 教育背景 replaces a missing 教育经历.
                if (jiaoyuIndex < 0)
                {
                    mark5 = "教育背景";
                    jiaoyuIndex = baseInfo.GetMatchIndex(mark5, getTxt);
                    list.Add(new FlagItem(jiaoyuIndex, mark5));
                }
                else
                {
                    list.Add(new FlagItem(jiaoyuIndex, mark5));
                }
                jiaoyuIndex2 = baseInfo.GetMatchIndex(mark6, getTxt);
                list.Add(new FlagItem(jiaoyuIndex2, mark6));
                // 语言能力 searched from the education heading onward.
                if (jiaoyuIndex > 0)
                {
                    mark7Index = getTxt.IndexOf(mark7, jiaoyuIndex);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                else if (workMarkIndex > 0)
                {
                    mark7Index = getTxt.IndexOf(mark7, workMarkIndex);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                else
                {
                    mark7Index = baseInfo.GetMatchIndex(mark7, getTxt);
                    list.Add(new FlagItem(mark7Index, mark7));
                }
                // The final IT技能 occurrence is the boundary.
                skillIndex = getTxt.LastIndexOf(mark8);
                list.Add(new FlagItem(skillIndex, mark8));
                mark9Index = baseInfo.GetMatchIndex(mark9, getTxt);
                list.Add(new FlagItem(mark9Index, mark9));
                // 工作经验 after 求职意向 when present.
                if (mark1Index > 0)
                {
                    workMarkIndex = getTxt.IndexOf(mark3, mark1Index);
                    list.Add(new FlagItem(workMarkIndex, mark3));
                }
                else
                {
                    workMarkIndex = baseInfo.GetMatchIndex(mark3, getTxt);
                    list.Add(new FlagItem(workMarkIndex, mark3));
                }
                var mark15name = "姓名";
                var mark16sex = "性别";
                var mark17addr = "居住地";
                var mark18workyear = "工作年限";
                var mark19hukou = "户口";
                var mark20salary = "目前年薪";
                var mark3addr = "地址";
                var mark4post = "邮编";
                var mark5homephone = "家庭电话";
                var mark6phone = "移动电话";
                var mark7web = "个人主页";
                var mark27workphone = "公司电话";
                var mark2type = "证件类型";
                var mark3idno = "证件号";
                var mark4school = "毕业学校";
                var mark5xueli = "学历";
                var mark6cell = "联系电话";
                var mark17worktype = "工作类型";
                var mark18xueli = "教育程度";
                var mark7job = "期望职位";
                var mark8salary = "期望薪资";
                var mark9workaddr = "期望工作地点";
                var mark14expert = "期望行业";
                var mark15special = "职业专长";
                var mark16email = "电子邮箱";
                var mark22intent = "求职意向";
                var mark11workday = "到岗所需时间";
                var mark12birth = "出生日期";
                var mark14work = "工作经验";
                var mark15zhengzhi = "政治面貌";
                var mark16minzu = "民族";
                var mark26edu = "教育背景";
                var mark27work = "教育经历";
                var mark28email = "电子邮件";
                var mark29tec = "特长技能";
                var mark30industry = "希望行业";
                var mark31workaddr = "目标地点";
                var mark32salary = "期望工资";
                var mark33aim = "目标职能";
                var mark34salary = "期望薪金";
                var mark35tec = "技术特长";
                var mark36work = "工作经历";
                var mark37guojia = "国籍";
                var mark38hunyin = "婚姻状况";
                var mark39hunyin = "婚否";
                var mark40stature = "身高";
                var mark41aim = "希望职能";
                var mark42cell = "手机";
                // 6-character header skipped with a literal 6 in the name fallback.
                var mark = "简历个人信息";
                // 职位： starts the post and can lie 2 characters inside 期望职位：.
                var zhiweiIndexName = "职位：";
                var mark17xueli = "最高学历";
                // 公司： starts the F4 value.
                var workingname = "公司：";
                // 所属行业： selects the block layout.
                var workIndustry = "所属行业：";
                var xueliname = "学历：";
                var xuexiaoname = "学校：";
                var xuexiaoindustry = "学校行业：";
                var monthsalary = "期望月薪：";
                var expsalary = "期望薪水";
                var quzhixiaoling = "求职状态";
                // 姓名 by IndexOf, starting the name and ending earlier fields.
                var nameIndex = getTxt.IndexOf(mark15name);
                list.Add(new FlagItem(nameIndex, mark15name));
                var sexIndex = getTxt.IndexOf(mark16sex);
                list.Add(new FlagItem(sexIndex, mark16sex));
                var mark17Index = baseInfo.GetMatchIndex(mark17addr, getTxt);
                list.Add(new FlagItem(mark17Index, mark17addr));
                var mark18Index = baseInfo.GetMatchIndex(mark18workyear, getTxt);
                list.Add(new FlagItem(mark18Index, mark18workyear));
                var HukouIndex = baseInfo.GetMatchIndex(mark19hukou, getTxt);
                list.Add(new FlagItem(HukouIndex, mark19hukou));
                var mark20Index = baseInfo.GetMatchIndex(mark20salary, getTxt);
                list.Add(new FlagItem(mark20Index, mark20salary));
                var mark3addrIndex = baseInfo.GetMatchIndex(mark3addr, getTxt);
                list.Add(new FlagItem(mark3addrIndex, mark3addr));
                var mark4postIndex = baseInfo.GetMatchIndex(mark4post, getTxt);
                list.Add(new FlagItem(mark4postIndex, mark4post));
                var mark6phoneIndex = baseInfo.GetMatchIndex(mark6phone, getTxt);
                list.Add(new FlagItem(mark6phoneIndex, mark6phone));
                var mark5homephoneIndex = baseInfo.GetMatchIndex(mark5homephone, getTxt);
                list.Add(new FlagItem(mark5homephoneIndex, mark5homephone));
                var mark7webIndex = baseInfo.GetMatchIndex(mark7web, getTxt);
                list.Add(new FlagItem(mark7webIndex, mark7web));
                var mark27workphoneIndex = baseInfo.GetMatchIndex(mark27workphone, getTxt);
                list.Add(new FlagItem(mark27workphoneIndex, mark27workphone));
                var mark2typeIndex = baseInfo.GetMatchIndex(mark2type, getTxt);
                list.Add(new FlagItem(mark2typeIndex, mark2type));
                var mark3idnoIndex = baseInfo.GetMatchIndex(mark3idno, getTxt);
                list.Add(new FlagItem(mark3idnoIndex, mark3idno));
                var mark4schoolIndex = baseInfo.GetMatchIndex(mark4school, getTxt);
                list.Add(new FlagItem(mark4schoolIndex, mark4school));
                var mark5xueliIndex = baseInfo.GetMatchIndex(mark5xueli, getTxt);
                list.Add(new FlagItem(mark5xueliIndex, mark5xueli));
                var mark6cellIndex = baseInfo.GetMatchIndex(mark6cell, getTxt);
                list.Add(new FlagItem(mark6cellIndex, mark6cell));
                var mark17worktypeIndex = baseInfo.GetMatchIndex(mark17worktype, getTxt);
                list.Add(new FlagItem(mark17worktypeIndex, mark17worktype));
                var mark18xueliIndex = baseInfo.GetMatchIndex(mark18xueli, getTxt);
                list.Add(new FlagItem(mark18xueliIndex, mark18xueli));
                var mark7jobIndex = baseInfo.GetMatchIndex(mark7job, getTxt);
                list.Add(new FlagItem(mark7jobIndex, mark7job));
                var mark8salaryIndex = baseInfo.GetMatchIndex(mark8salary, getTxt);
                list.Add(new FlagItem(mark8salaryIndex, mark8salary));
                var mark9workaddrIndex = baseInfo.GetMatchIndex(mark9workaddr, getTxt);
                list.Add(new FlagItem(mark9workaddrIndex, mark9workaddr));
                var mark14expertIndex = baseInfo.GetMatchIndex(mark14expert, getTxt);
                list.Add(new FlagItem(mark14expertIndex, mark14expert));
                var mark15specialIndex = baseInfo.GetMatchIndex(mark15special, getTxt);
                list.Add(new FlagItem(mark15specialIndex, mark15special));
                var mark16emailIndex = baseInfo.GetMatchIndex(mark16email, getTxt);
                list.Add(new FlagItem(mark16emailIndex, mark16email));
                // 求职意向 recorded twice; harmless for the strict greater-than search.
                var mark22intentIndex = baseInfo.GetMatchIndex(mark22intent, getTxt);
                list.Add(new FlagItem(mark22intentIndex, mark22intent));
                var mark11workdayIndex = baseInfo.GetMatchIndex(mark11workday, getTxt);
                list.Add(new FlagItem(mark11workdayIndex, mark11workday));
                var mark12birthIndex = baseInfo.GetMatchIndex(mark12birth, getTxt);
                list.Add(new FlagItem(mark12birthIndex, mark12birth));
                var mark15zhengzhiIndex = baseInfo.GetMatchIndex(mark15zhengzhi, getTxt);
                list.Add(new FlagItem(mark15zhengzhiIndex, mark15zhengzhi));
                var mark16minzuIndex = baseInfo.GetMatchIndex(mark16minzu, getTxt);
                list.Add(new FlagItem(mark16minzuIndex, mark16minzu));
                var jihuaojiaoyuIndex = baseInfo.GetMatchIndex(mark26edu, getTxt);
                list.Add(new FlagItem(jihuaojiaoyuIndex, mark26edu));
                var mark27workIndex = baseInfo.GetMatchIndex(mark27work, getTxt);
                list.Add(new FlagItem(mark27workIndex, mark27work));
                var mark28emailIndex = baseInfo.GetMatchIndex(mark28email, getTxt);
                list.Add(new FlagItem(mark28emailIndex, mark28email));
                var mark29tecIndex = baseInfo.GetMatchIndex(mark29tec, getTxt);
                list.Add(new FlagItem(mark29tecIndex, mark29tec));
                var mark30industryIndex = baseInfo.GetMatchIndex(mark30industry, getTxt);
                list.Add(new FlagItem(mark30industryIndex, mark30industry));
                var mark31workaddrIndex = baseInfo.GetMatchIndex(mark31workaddr, getTxt);
                list.Add(new FlagItem(mark31workaddrIndex, mark31workaddr));
                var mark32salaryIndex = baseInfo.GetMatchIndex(mark32salary, getTxt);
                list.Add(new FlagItem(mark32salaryIndex, mark32salary));
                var mark33aimIndex = baseInfo.GetMatchIndex(mark33aim, getTxt);
                list.Add(new FlagItem(mark33aimIndex, mark33aim));
                var mark34salaryIndex = baseInfo.GetMatchIndex(mark34salary, getTxt);
                list.Add(new FlagItem(mark34salaryIndex, mark34salary));
                var mark35tecIndex = baseInfo.GetMatchIndex(mark35tec, getTxt);
                list.Add(new FlagItem(mark35tecIndex, mark35tec));
                var mark36workIndex = baseInfo.GetMatchIndex(mark36work, getTxt);
                list.Add(new FlagItem(mark36workIndex, mark36work));
                var mark37guojiaIndex = baseInfo.GetMatchIndex(mark37guojia, getTxt);
                list.Add(new FlagItem(mark37guojiaIndex, mark37guojia));
                var mark38hunyinIndex = baseInfo.GetMatchIndex(mark38hunyin, getTxt);
                list.Add(new FlagItem(mark38hunyinIndex, mark38hunyin));
                var mark39hunyinIndex = baseInfo.GetMatchIndex(mark39hunyin, getTxt);
                list.Add(new FlagItem(mark39hunyinIndex, mark39hunyin));
                var mark40statureIndex = baseInfo.GetMatchIndex(mark40stature, getTxt);
                list.Add(new FlagItem(mark40statureIndex, mark40stature));
                var mark41aimIndex = baseInfo.GetMatchIndex(mark41aim, getTxt);
                list.Add(new FlagItem(mark41aimIndex, mark41aim));
                var mark42cellIndex = baseInfo.GetMatchIndex(mark42cell, getTxt);
                list.Add(new FlagItem(mark42cellIndex, mark42cell));
                var markIndex = baseInfo.GetMatchIndex(mark, getTxt);
                list.Add(new FlagItem(markIndex, mark));
                var zhiweiIndexNameIndex = baseInfo.GetMatchIndex(zhiweiIndexName, getTxt);
                list.Add(new FlagItem(zhiweiIndexNameIndex, zhiweiIndexName));
                var mark17xueliIndex = baseInfo.GetMatchIndex(mark17xueli, getTxt);
                list.Add(new FlagItem(mark17xueliIndex, mark17xueli));
                var workingnameIndex = baseInfo.GetMatchIndex(workingname, getTxt);
                list.Add(new FlagItem(workingnameIndex, workingname));
                var workIndustryIndex = baseInfo.GetMatchIndex(workIndustry, getTxt);
                list.Add(new FlagItem(workIndustryIndex, workIndustry));
                var xueliIndex = baseInfo.GetMatchIndex(xueliname, getTxt);
                list.Add(new FlagItem(xueliIndex, xueliname));
                var xuexiaoIndex = baseInfo.GetMatchIndex(xuexiaoname, getTxt);
                list.Add(new FlagItem(xuexiaoIndex, xuexiaoname));
                var xuexiaoindustryIndex = baseInfo.GetMatchIndex(xuexiaoindustry, getTxt);
                list.Add(new FlagItem(xuexiaoindustryIndex, xuexiaoindustry));
                var monthsalaryIndex = baseInfo.GetMatchIndex(monthsalary, getTxt);
                list.Add(new FlagItem(monthsalaryIndex, monthsalary));
                var expsalaryIndex = baseInfo.GetMatchIndex(expsalary, getTxt);
                list.Add(new FlagItem(expsalaryIndex, expsalary));
                var quzhixiaolingIndex = baseInfo.GetMatchIndex(quzhixiaoling, getTxt);
                list.Add(new FlagItem(quzhixiaolingIndex, quzhixiaoling));
                var zuijiaoyuIndex = -1;
                // 工作经验 recorded again, after 求职意向 or at its last occurrence.
                if (mark22intentIndex > 0)
                {
                    zuijiaoyuIndex = getTxt.IndexOf(mark14work, mark22intentIndex);
                    list.Add(new FlagItem(zuijiaoyuIndex, mark14work));
                }
                else
                {
                    zuijiaoyuIndex = getTxt.LastIndexOf(mark14work);
                    list.Add(new FlagItem(zuijiaoyuIndex, mark14work));
                }
                var strMan = "男";
                var strWoman = "女";
                var manIndex = baseInfo.GetMatchIndex(strMan, getTxt);
                var womanIndex = baseInfo.GetMatchIndex(strWoman, getTxt);
                var strA0104 = "";
                // Skips past 先生/女士 (5 characters, containing 女) before searching 男 and 女, as the
                // first overload does.
                var salutationIndex = baseInfo.GetMatchIndex("先生/女士", getTxt);
                if ((salutationIndex > 0) && (getTxt.Length > (salutationIndex + 5)))
                {
                    manIndex = baseInfo.GetMatchIndex(strMan, getTxt.Substring(salutationIndex + 5, getTxt.Length - (salutationIndex + 5)));
                    womanIndex = baseInfo.GetMatchIndex(strWoman, getTxt.Substring(salutationIndex + 5, getTxt.Length - (salutationIndex + 5)));
                }
                // Decision order as in the first overload: only one, the earlier of both, then 先生
                // or 小姐.
                if ((manIndex > 0) && (womanIndex == -1))
                {
                    strA0104 = strMan;
                    sexIndex = manIndex - mark16sex.Length;
                }
                else if ((womanIndex > 0) && (manIndex == -1))
                {
                    strA0104 = strWoman;
                    sexIndex = womanIndex - mark16sex.Length;
                }
                else if (((manIndex != -1) && (womanIndex != -1)) && (manIndex < womanIndex))
                {
                    strA0104 = "男";
                }
                else if (((manIndex != -1) && (womanIndex != -1)) && (womanIndex < manIndex))
                {
                    strA0104 = "女";
                }
                else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    strA0104 = "男";
                }
                else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    strA0104 = "女";
                }
                var strA0101 = "";
                // Name from the 姓名 label up to the next label, colons removed; cut to 3 characters
                // unless 性别 follows.
                if (nameIndex >= 0)
                {
                    var nextLabelIndex = 1000000;
                    var nextMark = "";
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > nameIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                            nextMark = item.Value;
                        }
                    }
                    // The sentinel makes this fail when no label follows, leaving the name empty.
                    if (getTxt.Length > ((nextLabelIndex - nameIndex) - mark15name.Length))
                    {
                        strA0101 = getTxt.Substring(nameIndex + mark15name.Length, (nextLabelIndex - nameIndex) - mark15name.Length).Replace("：", "").Replace(":", "");
                    }
                    if ((strA0101.Length > 3) && (nextMark != "性别"))
                    {
                        strA0101 = strA0101.Substring(0, 3);
                    }
                    else if ((nextMark == "性别") && (strA0101.Length > 30))
                    {
                        // 性别 next and a span over 30: replaced by the 2–3 CJK characters between
                        // 姓名 and 性别, or empty.
                        var regex12 = new Regex("姓名[：]{0,1}[\\u4e00-\\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        strA0101 = regex12.Match(getTxt).Groups[0].Value;
                        if (strA0101.Trim() != "")
                        {
                            strA0101 = strA0101.Substring(0, strA0101.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                // Header fallback. Example: header at 50 and 工作年限 at 60 give Substring(56, 4).
                if (strA0101.Trim() == "" && (markIndex > 0 && mark18Index > 0) && (mark18Index > (markIndex + 6)))
                {
                    strA0101 = getTxt.Substring(markIndex + 6, (mark18Index - 6) - markIndex);
                    if (strA0101.Length > 20)
                    {
                        strA0101 = strA0101.Substring(0, 3);
                    }
                }
                // Pattern fallbacks, each only when the previous gave nothing.
                if (strA0101.Trim() == "")
                {
                    var regex13 = new Regex("[\\u4e00-\\u9fa5]{6,7}工作经验\\|[男,女]+\\|");
                    var name = regex13.Match(getTxt).Groups[0].Value;
                    if ((name.Trim() != "") && (name.Length > 5))
                    {
                        strA0101 = name.Substring(0, 3);
                        if (getSubject.IndexOf(strA0101) < 0)
                        {
                            strA0101 = name.Substring(0, 2);
                            if (getSubject.IndexOf(strA0101) < 0)
                            {
                                // Neither guess in the subject: 3 characters, with a trailing
                                // numeral 一 to 八 dropped.
                                strA0101 = name.Substring(0, 3);
                                var strNum = strA0101.Substring(2, 1);
                                switch (strNum)
                                {
                                    case "一":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "二":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "三":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "四":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "五":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "六":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "七":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                    case "八":
                                        strA0101 = strA0101.Substring(0, 2);
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Looser 9–10 character form; no numeral trimming.
                        var regex14 = new Regex("[\\u4e00-\\u9fa5,：]{9,10}工作经验\\|[男,女]+\\|");
                        name = regex14.Match(getTxt).Groups[0].Value;
                        if ((name.Trim() != "") && (name.Length > 5))
                        {
                            strA0101 = name.Substring(0, 3);
                            if (getSubject.IndexOf(strA0101) < 0)
                            {
                                strA0101 = name.Substring(0, 2);
                                if (getSubject.IndexOf(strA0101) < 0)
                                {
                                    strA0101 = name.Substring(0, 3);
                                }
                            }
                        }
                        else
                        {
                            // Header form between 简历个人信息 and 工作年限：.
                            var regex15 = new Regex("简历个人信息[\\u4e00-\\u9fa5]{2,3}工作年限：");
                            strA0101 = regex15.Match(getTxt).Groups[0].Value;
                            if (strA0101.Trim() != "")
                            {
                                strA0101 = strA0101.Replace("简历个人信息", "").Replace("工作年限：", "");
                            }
                            if (strA0101.Trim() == "")
                            {
                                // Fresh-graduate form; here the 3-then-2 subject guess is applied
                                // instead of removing the 应届毕业生 suffix.
                                var regex16 = new Regex("[\\u4e00-\\u9fa5]{2,3}应届毕业生\\|[男,女]+\\|");
                                name = regex16.Match(getTxt).Groups[0].Value;
                                if ((name.Trim() != "") && (name.Length > 5))
                                {
                                    strA0101 = name.Substring(0, 3);
                                    if (getSubject.IndexOf(strA0101) < 0)
                                    {
                                        strA0101 = name.Substring(0, 2);
                                        if (getSubject.IndexOf(strA0101) < 0)
                                        {
                                            strA0101 = name.Substring(0, 3);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // a0125 inserted empty; the UPDATE writes the id.
                var a0125 = "";
                var strA0115 = "";
                // Birth date from 出生日期; without it only getBirthForOther is tried in this variant.
                if (mark12birthIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark12birthIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > ((nextLabelIndex - mark12birthIndex) - mark12birth.Length))
                    {
                        strA0115 = getTxt.Substring(mark12birthIndex + mark12birth.Length, (nextLabelIndex - mark12birthIndex) - mark12birth.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else
                {
                    strA0115 = baseInfo.getBirthForOther(getTxt);
                }
                // Over 20 characters keeps 10.
                if (strA0115.Length > 20)
                {
                    strA0115 = strA0115.Substring(0, 10);
                }
                var strA0122 = "";
                // Email search from 姓名, else from 工作年限 in the header layout, else the whole text.
                if (nameIndex > 0)
                {
                    strA0122 = baseInfo.getEmail(getTxt.Substring(nameIndex, getTxt.Length - nameIndex));
                }
                else if ((markIndex > 0 && mark18Index > 0) && (mark18Index > (markIndex + 6)))
                {
                    strA0122 = baseInfo.getEmail(getTxt.Substring(mark18Index, getTxt.Length - mark18Index));
                }
                else
                {
                    strA0122 = baseInfo.getEmail(getTxt);
                }
                // Lower-case, .comd/.cnd correction, and leading label removal before the
                // duplicate checks.
                if (strA0122 != "")
                {
                    strA0122 = strA0122.ToLower().Replace(".comd", ".com").Replace(".cnd", ".cn");
                    if (strA0122.IndexOf("电子邮件") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("电子邮件");
                        strA0122 = strA0122.Substring(labelIndex + 4, (strA0122.Length - labelIndex) - 4);
                    }
                    else if (strA0122.IndexOf("email") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("email");
                        strA0122 = strA0122.Substring(labelIndex + 5, (strA0122.Length - labelIndex) - 5);
                    }
                    else if (strA0122.IndexOf("e-mail") >= 0)
                    {
                        var labelIndex = strA0122.IndexOf("e-mail");
                        strA0122 = strA0122.Substring(labelIndex + 6, (strA0122.Length - labelIndex) - 6);
                    }
                }
                var phone = "";
                // Phone sources: (手机)-marked number, any mobile-style number, 移动电话, then 手机.
                phone = GetphoneZhaoPin1(getTxt);
                if (phone.Trim() == "")
                {
                    phone = Getphone51job(getTxt);
                }
                // 移动电话 label value; whole tail when unbounded.
                if ((mark6phoneIndex > 0) && (phone.Trim() == ""))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark6phoneIndex) && (item.Index < nextLabelIndex)) && (item.Value != "电话"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark6phoneIndex) - mark6phone.Length < getTxt.Length)
                    {
                        phone = getTxt.Substring(mark6phoneIndex + mark6phone.Length, (nextLabelIndex - mark6phoneIndex) - mark6phone.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        phone = getTxt.Substring(mark6phoneIndex + mark6phone.Length, (getTxt.Length - mark6phoneIndex) - mark6phone.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // 手机 only when no other phone label exists and no number was found.
                if ((((mark6phoneIndex == -1) && (mark5homephoneIndex == -1)) && (mark27workphoneIndex == -1)) && ((phone == "") && (mark42cellIndex > 0)))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark42cellIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // At most 11 characters after 手机 when no label follows.
                    if ((nextLabelIndex == 1000000) || ((nextLabelIndex - mark42cellIndex) - mark42cell.Length > getTxt.Length))
                    {
                        phone = getTxt.Substring(mark42cellIndex + mark42cell.Length, Math.Min(11, getTxt.Length - mark42cellIndex - mark42cell.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        phone = getTxt.Substring(mark42cellIndex + mark42cell.Length, (nextLabelIndex - mark42cellIndex) - mark42cell.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Non-Latin-1 characters and ASCII letters removed before the phone is used in the
                // duplicate check.
                phone = Regex.Replace(phone, "[^\\x00-\\xff]{0,1}[a-zA-Z]{0,1}", "");
                var thrdal2 = new THRDAL();
                var sqlText = "";
                // First duplicate check, with the cleaned email, name, sex, birth date and
                // subject.
                var sameResumeId = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(strA0122, strA0101, strA0104, strA0115, getSubject);
                if (sameResumeId > 0)
                {
                    SameResume = true;
                    SameResumeID = sameResumeId;
                    return true;
                }
                // Second duplicate check by the phone, the value stored in A0118, and the subject;
                // it runs only when the first found nothing.
                sameResumeId = AnalyMain.CheckSameResumeBy_A0118(phone, getSubject);
                if (sameResumeId > 0)
                {
                    SameResume = true;
                    SameResumeID = sameResumeId;
                    return true;
                }
                // Residence after 居住地, 地址 not ending it.
                var residence = "";
                if (mark17Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark17Index) && (item.Index < nextLabelIndex)) && (item.Value != "地址"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > ((nextLabelIndex - mark17Index) - mark17addr.Length))
                    {
                        residence = getTxt.Substring(mark17Index + mark17addr.Length, (nextLabelIndex - mark17Index) - mark17addr.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Dropped entirely when over 80 characters.
                if (residence.Length > 80)
                {
                    residence = "";
                }
                var marital = "";
                // Marital status keyword test, 未婚 first.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    marital = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    marital = "已婚";
                }
                var workYears = "";
                // Work years from 工作年限; over 10 characters cut to 9.
                if ((workYears.Trim() == "") && (mark18Index > 0))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark18Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        workYears = getTxt.Substring(mark18Index + mark18workyear.Length, (nextLabelIndex - mark18Index) - mark18workyear.Length).Replace("：", "").Replace(":", "");
                    }
                    if (workYears.Length > 10)
                    {
                        workYears = workYears.Substring(0, 9);
                    }
                }
                if (workYears.Trim() == "")
                {
                    // Ordered keyword fallback; first hit past position 0 wins.
                    string[] strArray3 = { "在读学生", "应届毕业生", "一年以上", "二年以上", "三年以上", "五年以上", "八年以上", "十年以上", "一年半", "一年", "二年半", "二年", "三年半", "三年", "四年半", "四年", "五年半", "五年", "半年", "1年以上", "2年以上", "3年以上" };
                    for (var i = 0; i < strArray3.Length; i++)
                    {
                        if (baseInfo.GetMatchIndex(strArray3[i].ToString(), getTxt) > 0)
                        {
                            workYears = strArray3[i].Trim().ToString();
                            break;
                        }
                    }
                }
                if (workYears.Trim() == "")
                {
                    // GetnianxianJob last.
                    workYears = GetnianxianJob(getTxt);
                }
                var currentSalary = "";
                var eduText = "";
                // Current salary, 9 characters at most.
                if (mark20Index > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark20Index) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark20Index) - mark20salary.Length < getTxt.Length)
                    {
                        currentSalary = getTxt.Substring(mark20Index + mark20salary.Length, (nextLabelIndex - mark20Index) - mark20salary.Length).Replace("：", "").Replace(":", "");
                        if (currentSalary.Length > 9)
                        {
                            currentSalary = currentSalary.Substring(0, 9);
                        }
                    }
                }
                eduText = "";
                // Education text, 教育背景 first, 400-character cap on an unbounded tail.
                if (jihuaojiaoyuIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > jihuaojiaoyuIndex) && (item.Index < nextLabelIndex)) && ((item.Value != "专业") && (item.Value != "毕业院校")))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - jihuaojiaoyuIndex) - mark26edu.Length < getTxt.Length)
                    {
                        eduText = getTxt.Substring(jihuaojiaoyuIndex + mark26edu.Length, (nextLabelIndex - jihuaojiaoyuIndex) - mark26edu.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        eduText = getTxt.Substring(jihuaojiaoyuIndex + mark26edu.Length, (getTxt.Length - jihuaojiaoyuIndex) - mark26edu.Length).Replace("'", "''");
                        if (eduText.Length > 400)
                        {
                            eduText = eduText.Substring(0, 400);
                        }
                    }
                }
                else if (mark27workIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if (((item.Index > mark27workIndex) && (item.Index < nextLabelIndex)) && (item.Value != "专业"))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mark27workIndex) - mark27work.Length < getTxt.Length)
                    {
                        eduText = getTxt.Substring(mark27workIndex + mark27work.Length, (nextLabelIndex - mark27workIndex) - mark27work.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        eduText = getTxt.Substring(mark27workIndex + mark27work.Length, (getTxt.Length - mark27workIndex) - mark27work.Length).Replace("'", "''");
                        if (eduText.Length > 400)
                        {
                            eduText = eduText.Substring(0, 400);
                        }
                    }
                }
                // Quote doubling for the direct INSERT.
                eduText = eduText.Replace("'", "''");
                var xueli = "";
                if (eduText.Trim() != "")
                {
                    // Education level, whole-text fallback.
                    xueli = baseInfo.getXueLiWgx2(eduText);
                }
                if ((xueli == "") || (xueli == "未填写"))
                {
                    xueli = baseInfo.getXueLiWgx2(getTxt);
                }
                var a0206 = "";
                // The post from 职位： is kept here and inserted as A0206; there is no HTML source to
                // replace it.
                if (zhiweiIndexNameIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > zhiweiIndexNameIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // Example: 职位： at 200 in a 205-character text takes Min(11, 205 - 203) = 2
                    // characters.
                    if ((nextLabelIndex == 1000000) || ((nextLabelIndex - zhiweiIndexNameIndex) - zhiweiIndexName.Length > getTxt.Length))
                    {
                        a0206 = getTxt.Substring(zhiweiIndexNameIndex + zhiweiIndexName.Length, Math.Min(11, getTxt.Length - (zhiweiIndexNameIndex + zhiweiIndexName.Length))).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        a0206 = getTxt.Substring(zhiweiIndexNameIndex + zhiweiIndexName.Length, (nextLabelIndex - zhiweiIndexNameIndex) - zhiweiIndexName.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Over 140 characters cut to 138.
                if (a0206.Length > 140)
                {
                    a0206 = a0206.Substring(0, 138);
                }
                var f4 = "";
                // F4 from 公司：, up to the next label, or at most 11 characters when none follows.
                if (workingnameIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > workingnameIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // Same 11-character and end-of-text bound as for the post.
                    if ((nextLabelIndex == 1000000) || ((nextLabelIndex - workingnameIndex) - workingname.Length > getTxt.Length))
                    {
                        f4 = getTxt.Substring(workingnameIndex + workingname.Length, Math.Min(11, getTxt.Length - workingnameIndex - workingname.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        f4 = getTxt.Substring(workingnameIndex + workingname.Length, (nextLabelIndex - workingnameIndex) - workingname.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // F4 over 98 characters is cut to 96.
                if (f4.Length > 98)
                {
                    f4 = f4.Substring(0, 96);
                }
                var a0116 = "";
                var nowText = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                var hukou = "";
                // 户口 value; over 50 keeps 3.
                if (HukouIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > HukouIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        hukou = getTxt.Substring(HukouIndex + mark19hukou.Length, (nextLabelIndex - HukouIndex) - mark19hukou.Length).Replace("：", "").Replace(":", "");
                    }
                    if (hukou.Length > 50)
                    {
                        hukou = hukou.Substring(0, 3);
                    }
                }
                // Same 14 positional values as the other overloads.
                var queryString = "'" + SqlText(strA0101) + "','" + strA0104 + "','" + SqlText(strA0115) + "','" + SqlText(residence) + "','" + SqlText(currentSalary) + "'";
                queryString = queryString + ",'" + eduText + "','" + SqlText(strA0122) + "','" + a0116 + "','" + nowText + "','" + SqlText(phone) + "'";
                bizinfo = queryString + ",'" + SqlText(workYears) + "','" + SqlText(hukou) + "','" + a0125 + "','" + SqlText(xueli) + "'";
                var a0201 = "";
                // 寻求职位 replaces a missing 目标职能.
                if (mark33aimIndex < 0)
                {
                    mark33aimIndex = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                var a0203 = "";
                var a0202 = "";
                var a0205 = "";
                var a0204 = "";
                var prefixText = "";
                var a02031 = "";
                // Block layout when 所属行业： lies past position 50.
                if (workIndustryIndex > 50)
                {
                    try
                    {
                        // The text before 所属行业： replaces F4 only when 公司： gave nothing: the part
                        // after the last full-width colon among the 40 characters before the
                        // label.
                        if (f4.Trim() == "")
                        {
                            prefixText = getTxt.Substring(workIndustryIndex - 40, 40);
                            var colonIndex = prefixText.LastIndexOf("：");
                            if (colonIndex > 0)
                            {
                                prefixText = prefixText.Substring(colonIndex + 1, (prefixText.Length - colonIndex) - 1);
                            }
                            f4 = prefixText;
                        }
                        // The 38-character window needs 50 characters after the label.
                        if (getTxt.Length > (workIndustryIndex + 50))
                        {
                            var industryName = "";
                            var input = getTxt.Substring(workIndustryIndex, 38);
                            // First listed industry name past position 0 splits the window.
                            var industryNameIndex = GetA0203(input, ref industryName);
                            if ((industryNameIndex > 0) && (industryNameIndex < input.Length))
                            {
                                a0203 = industryName;
                                a0204 = input.Substring(industryNameIndex + industryName.Length, input.Length - (industryNameIndex + industryName.Length));
                                a0206 = a0204;
                            }
                            else
                            {
                                // No listed name: the raw window fills industry, function and
                                // post, replacing the post from 职位：.
                                a0203 = input;
                                a0204 = input;
                                a0206 = input;
                            }
                            if (industryName != "")
                            {
                                // Reverse LIKE code lookup.
                                sqlText = "select bm0000 from bm_a0203_Find where '" + SqlText(industryName) + "' like '%'+mc0000+'%'";
                                var industryCode = thrdal2.ExecuteScalar(sqlText);
                                if (!Convert.IsDBNull(industryCode) && (industryCode != null))
                                {
                                    a02031 = industryCode.ToString();
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }
                else
                {
                    // Separate industry and function labels.
                    if (mark30industryIndex > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark30industryIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark30industryIndex) - mark30industry.Length < getTxt.Length)) && ((nextLabelIndex - mark30industryIndex) - mark30industry.Length > 0))
                        {
                            a0203 = getTxt.Substring(mark30industryIndex + mark30industry.Length, (nextLabelIndex - mark30industryIndex) - mark30industry.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    if (mark33aimIndex > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark33aimIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        // Sentinel and overlap tests before reading 目标职能.
                        if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark33aimIndex) - mark33aim.Length < getTxt.Length)) && ((nextLabelIndex - mark33aimIndex) - mark33aim.Length > 0))
                        {
                            a0204 = getTxt.Substring(mark33aimIndex + mark33aim.Length, (nextLabelIndex - mark33aimIndex) - mark33aim.Length).Replace("：", "").Replace(":", "");
                            if (a0204.Length > 400)
                            {
                                a0204 = a0204.Substring(0, 400);
                            }
                        }
                    }
                    // 期望行业 only when 希望行业 is missing.
                    if ((mark30industryIndex < 0) && (mark14expertIndex > 0))
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark14expertIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            a0203 = getTxt.Substring(mark14expertIndex + mark14expert.Length, (nextLabelIndex - mark14expertIndex) - mark14expert.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    // Code lookup for the label-based industry.
                    if (a0203 != "")
                    {
                        sqlText = "select bm0000 from bm_a0203_Find where '" + SqlText(a0203) + "' like '%'+mc0000+'%'";
                        var industryCode = thrdal2.ExecuteScalar(sqlText);
                        if (!Convert.IsDBNull(industryCode) && (industryCode != null))
                        {
                            a02031 = industryCode.ToString();
                        }
                    }
                    // 期望职位 only without 目标职能 or 寻求职位.
                    if ((mark33aimIndex < 0) && (mark7jobIndex > 0))
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark7jobIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        // The > 0 test rejects 职位： found 2 characters into 期望职位：, which would give
                        // 2 - 4 = -2.
                        if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark7jobIndex) - mark7job.Length > 0)) && (getTxt.Length > (mark7jobIndex + mark7job.Length)))
                        {
                            a0204 = getTxt.Substring(mark7jobIndex + mark7job.Length, (nextLabelIndex - mark7jobIndex) - mark7job.Length).Replace("：", "").Replace(":", "");
                            if (a0204.Length > 400)
                            {
                                a0204 = a0204.Substring(0, 400);
                            }
                        }
                    }
                }
                // Target location from 目标地点, cut to 10.
                if (mark31workaddrIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark31workaddrIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0202 = getTxt.Substring(mark31workaddrIndex + mark31workaddr.Length, (nextLabelIndex - mark31workaddrIndex) - mark31workaddr.Length).Replace("：", "").Replace(":", "");
                        if (a0202.Length > 10)
                        {
                            a0202 = a0202.Substring(0, 10);
                        }
                    }
                }
                // 期望工资 salary.
                if (mark32salaryIndex > 0)
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark32salaryIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (((nextLabelIndex != 1000000) && ((nextLabelIndex - mark32salaryIndex) - mark32salary.Length < getTxt.Length)) && ((nextLabelIndex - mark32salaryIndex) - mark32salary.Length > 0))
                    {
                        a0205 = getTxt.Substring(mark32salaryIndex + mark32salary.Length, (nextLabelIndex - mark32salaryIndex) - mark32salary.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // 期望工作地点 only when 目标地点 is missing.
                if ((mark31workaddrIndex < 0) && (mark9workaddrIndex > 0))
                {
                    var nextLabelIndex = 1000000;
                    foreach (FlagItem item in list)
                    {
                        if ((item.Index > mark9workaddrIndex) && (item.Index < nextLabelIndex))
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        a0202 = getTxt.Substring(mark9workaddrIndex + mark9workaddr.Length, (nextLabelIndex - mark9workaddrIndex) - mark9workaddr.Length).Replace("：", "").Replace(":", "");
                        if (a0202.Length > 10)
                        {
                            a0202 = a0202.Substring(0, 10);
                        }
                    }
                }
                // 期望薪资 then 期望薪金 only without 期望工资.
                if (mark32salaryIndex < 0)
                {
                    if (mark8salaryIndex > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark8salaryIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        // The < getTxt.Length test also rejects the sentinel.
                        if (((nextLabelIndex - mark8salaryIndex) - mark8salary.Length < getTxt.Length) && ((nextLabelIndex - mark8salaryIndex) - mark8salary.Length > 0))
                        {
                            a0205 = getTxt.Substring(mark8salaryIndex + mark8salary.Length, (nextLabelIndex - mark8salaryIndex) - mark8salary.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (mark34salaryIndex > 0)
                    {
                        var nextLabelIndex = 1000000;
                        foreach (FlagItem item in list)
                        {
                            if ((item.Index > mark34salaryIndex) && (item.Index < nextLabelIndex))
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (((nextLabelIndex - mark34salaryIndex) - mark34salary.Length < getTxt.Length) && ((nextLabelIndex - mark34salaryIndex) - mark34salary.Length > 0))
                        {
                            a0205 = getTxt.Substring(mark34salaryIndex + mark34salary.Length, (nextLabelIndex - mark34salaryIndex) - mark34salary.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }
                // thrdal3 runs the INSERT and the ZPResumeInfo_3 write.
                var thrdal3 = new THRDAL();
                try
                {
                    var opName = "";
                    opName = getUser;
                    // Empty getDate means now; otherwise it must parse, and it fills OPDate and
                    // RKDate.
                    if (getDate == "")
                    {
                        getDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    values = "";
                    queryString = values;
                    queryString = queryString + "'" + a0201 + "','" + SqlText(a0202) + "'";
                    queryString = queryString + ",'" + SqlText(a0203) + "','" + SqlText(a0204) + "','" + SqlText(a0205) + "'";
                    // 28 values for the 28 columns below; post and F4 pass through SqlText here.
                    values = queryString + "," + bizinfo + ",'" + SqlText(opName) + "','" + SqlText(opName) + "','" + SqlText(getSubject) + "','" + getDate + "','" + getDate + "','" + marital + "','" + SqlText(a0206) + "','" + SqlText(f4) + "','" + SqlText(a02031) + "' ";
                    var columns = "";
                    columns = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    columns = columns + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105,A0206,F4,A02031 ";
                    // @@IDENTITY is the new id.
                    var commandText = "insert into ZPResumeInfo(" + columns + ")values(" + values + "); select @@IDentity";
                    var newResumeId = thrdal3.ExecuteScalar(commandText);
                    // Null id counts as failure; any other makes the result true.
                    if (newResumeId != null)
                    {
                        result = true;
                        // Follow-up writes; exceptions leave the result true.
                        try
                        {
                            var strSql = "";
                            var workText = "";
                            var languageText = "";
                            // Work history from 工作经验 or 工作经历, 800-character cap when unbounded.
                            if (workMarkIndex > 0)
                            {
                                var nextLabelIndex = 1000000;
                                foreach (FlagItem item in list)
                                {
                                    if (((item.Index > workMarkIndex) && (item.Index < nextLabelIndex)) && ((item.Value != mark17addr) && (item.Value != workIndustry)))
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if ((nextLabelIndex != 1000000) && ((nextLabelIndex - workMarkIndex) - mark3.Length < getTxt.Length))
                                {
                                    workText = getTxt.Substring(workMarkIndex + mark3.Length, (nextLabelIndex - workMarkIndex) - mark3.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    workText = getTxt.Substring(workMarkIndex + mark3.Length, (getTxt.Length - workMarkIndex) - mark3.Length).Replace("'", "''");
                                    if (workText.Length > 800)
                                    {
                                        workText = workText.Substring(0, 800);
                                    }
                                }
                            }
                            else if (mark36workIndex > 0)
                            {
                                var nextLabelIndex = 1000000;
                                foreach (FlagItem item in list)
                                {
                                    if (((item.Index > mark36workIndex) && (item.Index < nextLabelIndex)) && ((item.Value != mark17addr) && (item.Value != workIndustry)))
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark36workIndex) - mark36work.Length < getTxt.Length))
                                {
                                    workText = getTxt.Substring(mark36workIndex + mark36work.Length, (nextLabelIndex - mark36workIndex) - mark36work.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    workText = getTxt.Substring(mark36workIndex + mark36work.Length, (getTxt.Length - mark36workIndex) - mark36work.Length).Replace("'", "''");
                                    if (workText.Length > 800)
                                    {
                                        workText = workText.Substring(0, 800);
                                    }
                                }
                            }
                            // 附加信息 recorded only to bound the language text.
                            var extraMark = "附加信息";
                            var extraIndex = baseInfo.GetMatchIndex(extraMark, getTxt);
                            list.Add(new FlagItem(extraIndex, extraMark));
                            // Language text, at most 100 characters when unbounded.
                            if (mark7Index > 0)
                            {
                                var nextLabelIndex = 1000000;
                                foreach (FlagItem item in list)
                                {
                                    if (((item.Index > mark7Index) && (item.Index < nextLabelIndex)) && (item.Value != mark17addr))
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if ((nextLabelIndex != 1000000) && ((nextLabelIndex - mark7Index) - mark7.Length < getTxt.Length))
                                {
                                    languageText = getTxt.Substring(mark7Index + mark7.Length, (nextLabelIndex - mark7Index) - mark7.Length);
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    languageText = getTxt.Substring(mark7Index + mark7.Length, (getTxt.Length - mark7Index) - mark7.Length);
                                    if (languageText.Length > 100)
                                    {
                                        languageText = languageText.Substring(0, 100);
                                    }
                                }
                            }
                            // Only the work start year is derived here; F4 keeps the value already
                            // inserted.
                            if (workText.Trim() != "")
                            {
                                a0201 = baseInfo.GetBeginWorkYearForBZ(workText);
                            }
                            // Sets A0125, A0201, F1 and F2 for the new id.
                            var cmd = new SqlCommand("update ZPResumeInfo set A0125='" + newResumeId.ToString() + "',A0201=@A0201,F1=@strF2,F2=@F2 where ID=" + newResumeId.ToString());
                            cmd.Parameters.Add("@strF2", SqlDbType.Text).Value = workText.Replace("'", "’");
                            cmd.Parameters.AddWithValue("@A0201", a0201 ?? "");
                            cmd.Parameters.AddWithValue("@F2", languageText);
                            thrdal2.ExecuteNonQuery(cmd);
                            // ZPResumeInfo_3 row replaced with the full text.
                            strSql = "delete from ZPResumeInfo_3 where ResumeID=" + newResumeId.ToString();
                            strSql = strSql + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + newResumeId.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                            thrdal3.ExecuteNonQuery(strSql);
                        }
                        catch (Exception) { }
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch
                {
                    // Date parsing or INSERT failure gives false.
                    result = false;
                }
                return result;
            }
            catch (Exception)
            {
                // Parsing exceptions give false before any write.
                return false;
            }
        }

        /// <summary>
        /// Finds, after whitespace removal, the first pair of adjacent &lt;strong&gt; elements each
        /// holding 2–50 characters of CJK, Latin letters, digits and a few punctuation marks, and
        /// puts the first text in str1 and the second in str2. Both ref arguments are left
        /// unchanged when nothing matches or anything throws, so callers reset them first.
        /// </summary>
        public void Get51jobA0206(string sourceHtml, ref string str1, ref string str2)
        {
            try
            {
                // Spaces, ideographic spaces, &nbsp;, line breaks and tabs are removed first, so
                // tags separated by whitespace become adjacent and the pattern can match.
                sourceHtml = Regex.Replace(sourceHtml, " ", "");
                sourceHtml = Regex.Replace(sourceHtml, "\u3000", "");
                sourceHtml = Regex.Replace(sourceHtml, "\uE5E5", "");
                sourceHtml = Regex.Replace(sourceHtml, "&nbsp;", "");
                sourceHtml = Regex.Replace(sourceHtml, "\\r", "");
                sourceHtml = Regex.Replace(sourceHtml, "\\n", "");
                sourceHtml = Regex.Replace(sourceHtml, "\\t", "");

                string strValue = "";
                // Example: <strong>甲乙</strong><strong>工程师</strong> matches, giving str1 甲乙 and
                // str2 工程师. A pair with any other character inside, such as a tag or a semicolon,
                // is not matched.
                var r = new Regex("<strong>[\\]~:：0-9a-zA-Z\\u4e00-\\u9fa5\\（\\）\\-\\/、.\\(\\)，]{2,50}</strong><strong>[\\]~:：0-9a-zA-Z\\u4e00-\\u9fa5\\（\\）\\-\\/、.\\(\\)，]{2,50}</strong>");
                strValue = r.Match(sourceHtml).Groups[0].Value;
                if (strValue.Trim() != "")
                {
                    // index is where the first text ends; it is always above 0 for a match, which
                    // begins with <strong>.
                    int index = strValue.IndexOf("</strong>");
                    if (index > 0)
                    {
                        str1 = strValue.Substring(0, index).Replace("</strong>", "").Replace("<strong>", "");
                        // The tail still holds both closing tags and the second opening tag; the
                        // Replace calls strip them.
                        str2 = strValue.Substring(index, strValue.Length - index).Replace("</strong>", "").Replace("<strong>", "");
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Same idea for a table layout: a &lt;b&gt; element closing a cell, followed by a
        /// two-column cell whose &lt;b&gt; text is the second value. Refs are untouched when
        /// nothing matches.
        /// </summary>
        public void Get51jobA0206_1(string sourceHtml, ref string str1, ref string str2)
        {
            try {
                // Same stripping as in Get51jobA0206; removing spaces also turns <td colspan="2">
                // into <tdcolspan="2">, the form the pattern below expects.
                sourceHtml = Regex.Replace(sourceHtml, " ", "");
                sourceHtml = Regex.Replace(sourceHtml, "\u3000", "");
                sourceHtml = Regex.Replace(sourceHtml, "\uE5E5", "");
                sourceHtml = Regex.Replace(sourceHtml, "&nbsp;", "");
                sourceHtml = Regex.Replace(sourceHtml, "\\r", "");
                sourceHtml = Regex.Replace(sourceHtml, "\\n", "");
                sourceHtml = Regex.Replace(sourceHtml, "\\t", "");

                var strValue = "";
                // Example: <b>甲乙</b></td><tdcolspan="2"><b>工程师</b> matches, the first slice being
                // <b>甲乙 and the second the rest.
                var r = new Regex("<b>[\\]~:：0-9a-zA-Z\\u4e00-\\u9fa5\\（\\）\\-\\/、.\\(\\)，]{2,50}</b></td><tdcolspan=\\\"2\\\"><b>[\\]~:：0-9a-zA-Z\\u4e00-\\u9fa5\\（\\）\\-\\/、.\\(\\)，]{2,50}</b>");
                strValue = r.Match(sourceHtml).Groups[0].Value;
                if (strValue.Trim() != "") {
                    // Both slices still carry markup such as <b>, </b> and the cell tags;
                    // ClearHtml.parsehtml is applied to each slice to produce the stored text.
                    var clearHtml = new ClearHtml();
                    int strIndex = strValue.IndexOf("</b>");
                    // strIndex > 0 always holds for a match, which begins with <b>.
                    if (strIndex > 0) {
                        str1 = clearHtml.parsehtml(strValue.Substring(0, strIndex));
                        str2 = clearHtml.parsehtml(strValue.Substring(strIndex, strValue.Length - strIndex));
                    }
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Returns the text of the first &lt;strong&gt;…&lt;/strong&gt; span. The lazy .*? stops
        /// at the first closing tag, even with several tags on one line. Groups.Count is always 2 for this
        /// pattern, so no match yields an empty string rather than the early return.
        /// </summary>
        private string GetA0101(string sourceHtml)
        {
            // With default options . does not match a line break, so a <strong> span whose text
            // spans lines is skipped and a later single-line span may be returned instead; the
            // callers pass the raw HTML.
            var regex = new Regex("<strong[^>]*>(.*?)</strong>");
            var groups = regex.Match(sourceHtml).Groups;
            if (groups.Count < 2)
            {
                return string.Empty;
            }
            return groups[1].Value;
        }

        /// <summary>
        /// Returns the position in strFormat of the first name in this fixed list of 55 industry
        /// names that occurs past position 0, storing the name in strrefA0203. Names are tried in
        /// list order, so an earlier entry wins over one further left in the text. Callers treat
        /// only results greater than 0 as a hit.
        /// </summary>
        private int GetA0203(string strFormat, ref string strrefA0203)
        {
            var list = new ArrayList();
            list.Add("计算机软件");
            list.Add("计算机硬件");
            list.Add("计算机服务(系统、数据服务，维修)");
            list.Add("通信/电信/网络设备");
            list.Add("通信/电信运营、增值服务");
            list.Add("互联网/电子商务");
            list.Add("网络游戏");
            list.Add("电子技术/半导体/集成电路");
            list.Add("仪器仪表/工业自动化");
            list.Add("会计/审计");
            list.Add("金融/投资/证券");
            list.Add("银行");
            list.Add("保险");
            list.Add("贸易/进出口");
            list.Add("批发/零售");
            list.Add("快速消费品(食品,饮料,化妆品)");
            list.Add("服装/纺织/皮革");
            list.Add("家具/家电/工艺品/玩具");
            list.Add("办公用品及设备");
            list.Add("机械/设备/重工");
            list.Add("汽车及零配件");
            list.Add("制药/生物工程");
            list.Add("医疗/护理/保健/卫生");
            list.Add("医疗设备/器械");
            list.Add("广告");
            list.Add("公关/市场推广/会展");
            list.Add("影视/媒体/艺术");
            list.Add("文字媒体/出版");
            list.Add("印刷/包装/造纸");
            list.Add("房地产开发");
            list.Add("建筑与工程");
            list.Add("家居/室内设计/装潢");
            list.Add("物业管理/商业中心");
            list.Add("中介服务");
            list.Add("专业服务(咨询，人力资源)");
            list.Add("检测，认证");
            list.Add("法律");
            list.Add("教育/培训");
            list.Add("学术/科研");
            list.Add("餐饮业");
            list.Add("酒店/旅游");
            list.Add("娱乐/休闲/体育");
            list.Add("美容/保健");
            list.Add("生活服务");
            list.Add("交通/运输/物流");
            list.Add("航天/航空");
            list.Add("石油/化工/矿产/地质");
            list.Add("采掘业/冶炼");
            list.Add("电力/水利");
            list.Add("原材料和加工");
            list.Add("政府");
            list.Add("非盈利机构");
            list.Add("环保");
            list.Add("农业/渔业/林业");
            list.Add("多元化业务集团公司");
            var index = -1;
            foreach (string str in list)
            {
                index = strFormat.IndexOf(str);
                // Position 0 is rejected; in the callers that spot holds the 所属行业： label.
                if (index > 0)
                {
                    strrefA0203 = str;
                    return index;
                }
            }
            // Reached when no entry qualified: index holds the IndexOf result for the last entry,
            // 0 or -1, and strrefA0203 is unchanged.
            return index;
        }

        /// <summary>
        /// Work-years fallback with three patterns tried in order; the first match wins and an
        /// empty string means none matched.
        /// </summary>
        private string GetnianxianJob(string getTxt)
        {
            string strValue = "";
            // A 1–2 character numeral before 年工作经验, returned whole; e.g. 十二年工作经验 or 10年工作经验.
            var r = new Regex("[一二三四五六七八九十0-9]{1,2}年工作经验");
            strValue = r.Match(getTxt).Groups[0].Value;
            if (strValue.Trim() != "")
            {
                return strValue;
            }
            // 工作年限 with an optional colon, a numeral and an optional 年, returned without label and
            // colon: 工作年限：5年 gives 5年, 工作年限3 gives 3.
            var regex2 = new Regex("工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");
            strValue = regex2.Match(getTxt).Groups[0].Value;
            if (strValue.Trim() != "")
            {
                return strValue.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }
            // Otherwise a graduation phrase: a four-digit year, 年, a 1–2 digit month and 月毕业.
            var regex3 = new Regex("[0-9]{4}年[0-9]{1,2}月毕业");
            return regex3.Match(getTxt).Groups[0].Value;
        }

        /// <summary>
        /// Returns the first 11-digit run that begins with 1 and a second digit of 3, 5, 6, 7 or 8,
        /// or an empty string.
        /// </summary>
        private string Getphone51job(string getTxt)
        {
            var clearHtml = new ClearHtml();
            // There are no boundaries, so the match can sit inside a longer digit string.
            var r = new Regex("1[35678]{1}[0-9]{9}");
            return r.Match(getTxt).Groups[0].Value;
        }

        /// <summary>
        /// Like Getphone51job, but the number must be followed by 手机 in half- or full-width
        /// parentheses, which may be mixed; brackets and 手机 are removed, leaving the 11 digits, or
        /// an empty string.
        /// </summary>
        private string GetphoneZhaoPin1(string getTxt)
        {
            var clearHtml = new ClearHtml();
            // Example: eleven digits followed by （手机) still match because each bracket is chosen
            // separately.
            var r = new Regex("1[35678]{1}[0-9]{9}[\\(（]{1}手机[\\)）]{1}");
            return r.Match(getTxt).Groups[0].Value.Replace("(", "").Replace(")", "").Replace("（", "").Replace("）", "").Replace("手机", "");
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal: null becomes an empty string and each
        /// ' becomes '', e.g. it's becomes it''s.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
