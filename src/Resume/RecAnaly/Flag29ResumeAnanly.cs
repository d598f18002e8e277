/*
 * Turns the plain text of one résumé into a row of ZPResumeInfo and a copy of the full text in
 * ZPResumeInfo_3, through three public entry points that share one technique. Each entry point
 * finds dozens of Chinese field labels in the text, stores each label and its position as a
 * FlagItem in one list, and reads a field's value as the text between the end of its label and the
 * nearest later label in that list. Before inserting, each entry point looks for a stored résumé
 * with matching identity fields; on a match it sets SameResume and SameResumeID and returns true
 * without writing anything. Once the insert returns an identity, a second pass adds section
 * headings to the list, cuts out the work-history and language sections, and updates the same row.
 * Failures in that second pass are swallowed, so the insert still counts as a success.
 */
using TelleLia;
using MyHRDAL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// Apart from the two duplicate-result fields, every working value lives in locals of each
    /// call: the label list, the GetBaseInfo helper and the THRDAL objects. One instance can
    /// therefore process résumés one after another, and the two fields always report the most
    /// recent duplicate this instance found.
    /// </summary>
    public class Flag29ResumeAnanly
    {
        /// <summary>
        /// Set to true by any entry point that finds a stored résumé matching the one being parsed.
        /// Nothing in this class sets it back to false, so once a duplicate is seen it stays true
        /// for later calls on the same instance.
        /// </summary>
        public bool SameResume = false;
        /// <summary>
        /// ID of the matching ZPResumeInfo row and 0 until a match is found. The first overload
        /// takes it from AnalyMain's return value. The other two methods parse it with int.Parse
        /// from the first column of their scalar query.
        /// </summary>
        public int SameResumeID = 0;
        /// <summary>
        /// Parses one résumé and stores it unless a matching record already exists. getUser goes
        /// into both OPName and RKName. getSubject goes into subject and is also used to confirm or
        /// supply the name. getDate goes into OPDate and RKDate, and an empty string means the
        /// current time. Returns true for a duplicate or for an insert that produced an identity.
        /// Returns false when the insert, or anything before it, throws.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string getSubject, string getDate, string strSource)
        {
            // All of the label scanning, and the many Substring calls whose bounds depend on where
            // labels happen to fall, run inside this try. An out-of-range slice therefore ends the
            // call with false rather than an exception.
            try
            {
                // Becomes true only when the insert returns a non-null identity. The duplicate
                // path returns true directly and never touches this flag.
                bool issucc = false;
                // GetBaseInfo supplies the label search GetMatchIndex and every field parser
                // called below. Throughout this method a negative GetMatchIndex result is treated
                // as "label absent", and most tests also treat position 0 as absent by requiring >
                // 0.
                GetBaseInfo cls_BaseInfo = new GetBaseInfo();
                ClearHtml cls_Ch = new ClearHtml();
                // These are comma-separated SQL literal fragments. ValueSQL first collects the
                // personal fields and is later reset and reused for the intention fields.
                // TxtTitleSQL keeps the personal block so that it can be spliced into the middle
                // of the final value list.
                string TxtTitleSQL = "";
                string ValueSQL = "";
                string StrBase = "基本信息";
                //要 匹配的中文词
                string strSelf = "自我评价";
                // These section headings are located only after the insert. At that point they are
                // added to the label list so that the work-history and language sections stop at
                // them. 证书 and 培训经历 appear nowhere in the earlier list, so they can end a section
                // only in that later pass.
                string strProject = "项目经验";
                string strEduExp = "教育经历";
                string strZS = "证书";
                string strYyNl = "语言能力";
                string strITJnStr = "IT技能";
                string strPxjlStr = "培训经历";
                //当没有基本信息时，检测姓名关键字
                if (cls_BaseInfo.GetMatchIndex(StrBase, getTxt) < 0)
                {
                    cls_BaseInfo.GetMatchIndex("个人信息", getTxt);
                }
                //定义存储关键字 的数组
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                //匹配 -姓名-
                string A0101Str = "姓名";
                //匹配 -性别-
                string A0102Str = "性别";
                //匹配 -居住地-
                string A0117Str = "居住地";
                //匹配 -工作年限-
                string A0165Str = "工作年限";
                //匹配 -户口-
                string A0177Str = "户口";
                //匹配 -目前年薪-
                string A0269Str = "目前年薪";
                //匹配 -地址-
                string A0115Str = "地址";
                //匹配 -邮编-
                string A0120Str = "邮编";
                //匹配 -家庭电话-
                string A0123Str = "家庭电话";
                //匹配 -移动电话-
                string A0113Str = "移动电话";
                //匹配 -个人主页-
                string A0130Str = "个人主页";
                //匹配 -公司电话-
                string A0128Str = "公司电话";
                //匹配 -传呼机-
                string A0127Str = "传呼机";
                //匹配 -证件类型-
                string A0185Str = "证件类型";
                //匹配 -证件号-
                string A0107Str = "证件号";
                //匹配 -毕业学校-
                string A0155Str = "毕业学校";
                //匹配 -学历-
                string A0134Str = "学历";
                //匹配 -联系电话-
                string A0115PhoneStr = "联系电话";
                //匹配 -年龄-
                string A0107ComNoStr = "年龄";
                //匹配 -工作类型-
                string F4Str = "工作类型";
                //匹配 -教育程度-
                string FlagEduStr = "教育程度";
                //匹配 -期望职位-
                string A0177ExaStr = "期望职位";
                //匹配 -期望薪资-
                string A0177WBStr = "期望薪资";
                //匹配 -期望工作地点-
                string A0177AreaStr = "期望工作地点";
                //匹配 -期望行业-
                string A0177EmpStr = "期望行业";
                //匹配 -职业专长-
                string A0177EmpExpStr = "职业专长";
                //匹配 -电子邮箱-
                string A0187AStr = "电子邮箱";
                //匹配 -电话-
                string A0187PhoneStr = "电话";
                //匹配 -求职意向-
                string F3Str = "求职意向";
                //匹配 -到岗所需时间-
                string daogang = "到岗所需时间";
                //匹配 -出生日期-
                string brithDate = "出生日期";
                // The labels from here on are also placed in the list even when no field is read
                // from them. Any of them can be the nearest later label that ends another field's
                // value, so removing one lets the preceding value run on into the next section.
                string xianzhuzhi = "现住址";
                string zhuanye = "专业";
                string chushengNianyue = "出生年月";
                // 出身年月 is a variant spelling of 出生年月. It is searched as its own label so that
                // either spelling starts a birth-date value and either one can act as a boundary.
                string chushenNianyue_02 = "出身年月";
                string workExp = "工作经验";
                // 学历以及专业 contains both 学历 and 专业, so those shorter labels can be recorded at
                // positions inside it. The education-level scan that uses this label therefore
                // ignores 专业 as a boundary.
                string xueweiProject = "学历以及专业";
                // E-mail is located through GetMatchIndex, while Email is found further down by a
                // lowercase IndexOf. The two entries let headings with different spelling and case
                // all act as boundaries.
                string emailStr = "E-mail";
                string Old_ancestralStr = "原籍";
                string politStr = "政治面貌";
                string edStr = "民族";
                string gradeSchoolStr = "毕业院校";
                string selEvaluationStr = "自我评价";
                string eduBegStr = "教育背景";
                string edExpStr = "教育经历";
                string proExpStr = "项目经验";
                string fovLanStr = "语言能力";
                string xianjuzhudiStr = "现居住地";
                string shoujihaoStr = "手机";
                string email2Str = "Email";
                string ITSkillsStr = "IT技能";
                string emailTitStr = "电子邮件";
                string specialitySkillsStr = "特长技能";
                string jiguanStr = "籍贯";
                string xiwangHyStr = "希望行业";
                string mubiaoDidanStr = "目标地点";
                string xiwangGzStr = "期望工资";
                string mubiaoZhinengStr = "目标职能";
                string xiwangXinjinStr = "期望薪金";
                string englishSPs = "英语水平";
                string techSpecialityStr = "技术特长";
                string workExpStr = "工作经历";
                string guojiStr = "国籍";
                string hukouDidanStr = "户口所在地";
                string HYStutusStr = "婚姻状况";
                string jyPxStr = "教育培训";
                string hunYStr = "婚否";
                string heightStr = "身高";
                string hukouStr = "户籍";
                string xiwangZnStr = "希望职能";
                string lianxifsStr = "联系方式";
                string suozaidqStr = "所在地区";
                string jiankStr = "健康状况";
                // Every label from here to 目前薪金： ends in a full-width colon, so 生日：, 公司：, 职位： and
                // the rest match only when that colon follows. 学校： and 学校行业： are used purely as
                // boundaries.
                string stBithdayStr = "生日：";
                string companyStr = "公司：";
                string positionStr = "职位：";
                string schoolStr = "学校：";
                string sctorSchoolStr = "学校行业：";
                string xiwangYxStr = "期望月薪：";
                string xiwangMonthStr = "期望薪水";
                // ]公司： is 公司： preceded by a closing square bracket. It is a separate form whose
                // company text is read first. The colon label 公司： starts one character later,
                // inside it, which is why the company scan below excludes 公司： when reading after
                // ]公司：.
                string PositionTitle = "]公司：";
                // 所任职位： and 目前薪金： serve here only as places where other values stop. No field in
                // this method is read from them.
                string WorkPositionTitle = "所任职位：";
                string wsalaryStr = "目前薪金：";
                //为了防止 出现性别 之后的 姓名 故检查 2开头的日期部分
                int strDate2Index = cls_BaseInfo.GetMatchIndex(@"[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}", getTxt);

                //20-1姓名
                int A0101Index = cls_BaseInfo.GetMatchIndex(A0101Str, getTxt);
                // Every label is added even when it was not found, so the list also holds entries
                // with negative positions. The nearest-label loops skip those entries, because
                // each loop accepts only positions strictly greater than the current label's
                // position.
                al.Add(new FlagItem(A0101Index, A0101Str));
                //20-2性别
                int A0102Index = cls_BaseInfo.GetMatchIndex(A0102Str, getTxt);
                // If a lone 男 or 女 is found later, A0102Index is moved, but this list entry keeps
                // the original 性别 position. Boundary searches therefore still stop at the real 性别
                // label.
                al.Add(new FlagItem(A0102Index, A0102Str));
                //20-3居住地
                int A0117Index = cls_BaseInfo.GetMatchIndex(A0117Str, getTxt);
                al.Add(new FlagItem(A0117Index, A0117Str));
                //20-4工作年限
                int A0165Index = cls_BaseInfo.GetMatchIndex(A0165Str, getTxt);
                al.Add(new FlagItem(A0165Index, A0165Str));
                //20-5户口
                int A0177Index = cls_BaseInfo.GetMatchIndex(A0177Str, getTxt);
                // 户口 is also the first two characters of 户口所在地. When only the longer label is
                // present, both entries can hold the same position. The hukou scan relies on its
                // strictly-greater comparison so that the two entries do not cut each other's
                // value short.
                al.Add(new FlagItem(A0177Index, A0177Str));
                //20-6目前年薪
                int A0269Index = cls_BaseInfo.GetMatchIndex(A0269Str, getTxt);
                al.Add(new FlagItem(A0269Index, A0269Str));
                //20-7地址
                int A0115Index = cls_BaseInfo.GetMatchIndex(A0115Str, getTxt);
                // 地址 also appears inside longer words such as 居住地址. The residence scan therefore
                // excludes this entry, because its position can fall inside the 居住地 label itself.
                al.Add(new FlagItem(A0115Index, A0115Str));
                //20-8邮编
                int A0120Index = cls_BaseInfo.GetMatchIndex(A0120Str, getTxt);
                al.Add(new FlagItem(A0120Index, A0120Str));
                //20-9移动电话
                int A0113Index = cls_BaseInfo.GetMatchIndex(A0113Str, getTxt);
                // 移动电话 is kept in addition to the bare 电话 entry further down. Either one can end
                // the preceding field, and this one is also the first label-based mobile-number
                // source.
                al.Add(new FlagItem(A0113Index, A0113Str));
                //20-10家庭电话
                int A0123Index = cls_BaseInfo.GetMatchIndex(A0123Str, getTxt);
                al.Add(new FlagItem(A0123Index, A0123Str));
                //20-11个人主页
                int A0130Index = cls_BaseInfo.GetMatchIndex(A0130Str, getTxt);
                al.Add(new FlagItem(A0130Index, A0130Str));
                //20-12公司电话
                int A0128Index = cls_BaseInfo.GetMatchIndex(A0128Str, getTxt);
                al.Add(new FlagItem(A0128Index, A0128Str));
                //20-13传呼机
                int A0127Index = cls_BaseInfo.GetMatchIndex(A0127Str, getTxt);
                al.Add(new FlagItem(A0127Index, A0127Str));
                //20-14证件类型
                int A0185Index = cls_BaseInfo.GetMatchIndex(A0185Str, getTxt);
                al.Add(new FlagItem(A0185Index, A0185Str));
                //20-15证件号
                int A0107Index = cls_BaseInfo.GetMatchIndex(A0107Str, getTxt);
                al.Add(new FlagItem(A0107Index, A0107Str));
                //20-16毕业学校
                int A0155Index = cls_BaseInfo.GetMatchIndex(A0155Str, getTxt);
                al.Add(new FlagItem(A0155Index, A0155Str));
                //20-17学历
                int A0134Index = cls_BaseInfo.GetMatchIndex(A0134Str, getTxt);
                // 学历 also occurs inside 学历以及专业. The level scan below reads after this label only
                // when 学历以及专业 is absent, so the longer heading wins when both exist.
                al.Add(new FlagItem(A0134Index, A0134Str));
                //20-18联系电话
                int A0115PhoneIndex = cls_BaseInfo.GetMatchIndex(A0115PhoneStr, getTxt);
                // 联系电话 ends in 电话, so the 电话 entry can share this label's text. The 联系电话 value
                // scan excludes 电话 for that reason.
                al.Add(new FlagItem(A0115PhoneIndex, A0115PhoneStr));
                //20-19年龄
                int A0107ComNoIndex = cls_BaseInfo.GetMatchIndex(A0107ComNoStr, getTxt);
                al.Add(new FlagItem(A0107ComNoIndex, A0107ComNoStr));
                //20-20工作类型
                int F4Index = cls_BaseInfo.GetMatchIndex(F4Str, getTxt);
                al.Add(new FlagItem(F4Index, F4Str));
                //20-21教育程度
                int FlagEduIndex = cls_BaseInfo.GetMatchIndex(FlagEduStr, getTxt);
                al.Add(new FlagItem(FlagEduIndex, FlagEduStr));
                //20-22期望职位
                int A0177ExaIndex = cls_BaseInfo.GetMatchIndex(A0177ExaStr, getTxt);
                al.Add(new FlagItem(A0177ExaIndex, A0177ExaStr));
                //20-23期望薪资
                int A0177WBIndex = cls_BaseInfo.GetMatchIndex(A0177WBStr, getTxt);
                al.Add(new FlagItem(A0177WBIndex, A0177WBStr));
                //20-24期望工作地点
                int A0177AreaIndex = cls_BaseInfo.GetMatchIndex(A0177AreaStr, getTxt);
                al.Add(new FlagItem(A0177AreaIndex, A0177AreaStr));
                //20-25期望行业
                int A0177EmpIndex = cls_BaseInfo.GetMatchIndex(A0177EmpStr, getTxt);
                al.Add(new FlagItem(A0177EmpIndex, A0177EmpStr));
                //20-26职业专长
                int A0177EmpExpIndex = cls_BaseInfo.GetMatchIndex(A0177EmpExpStr, getTxt);
                al.Add(new FlagItem(A0177EmpExpIndex, A0177EmpExpStr));
                //20-27电子邮箱
                int A0187AIndex = cls_BaseInfo.GetMatchIndex(A0187AStr, getTxt);
                al.Add(new FlagItem(A0187AIndex, A0187AStr));
                //20-28电话
                int A0187PhoneIndex = cls_BaseInfo.GetMatchIndex(A0187PhoneStr, getTxt);
                // 电话 is contained in 家庭电话, 移动电话, 公司电话 and 联系电话, so its recorded position can sit
                // inside one of those labels. The 移动电话 and 联系电话 scans exclude it. Otherwise their
                // span would start after the label end but stop before it, giving a negative
                // length.
                al.Add(new FlagItem(A0187PhoneIndex, A0187PhoneStr));
                //20-29求职意向
                int F3Index = cls_BaseInfo.GetMatchIndex(F3Str, getTxt);
                // F3Index also steers the 工作经验 search below. When an intention section exists,
                // that search looks only after it.
                al.Add(new FlagItem(F3Index, F3Str));
                //20-30到岗所需时间
                int daogangIndex = cls_BaseInfo.GetMatchIndex(daogang, getTxt);
                al.Add(new FlagItem(daogangIndex, daogang));
                //20-31出生日期
                int brithDateIndex = cls_BaseInfo.GetMatchIndex(brithDate, getTxt);
                // The birth-date labels are read in a fixed priority order further down. This one,
                // 出生日期, is tried first.
                al.Add(new FlagItem(brithDateIndex, brithDate));
                //20-32现住址
                int xianzhuzhiIndex = cls_BaseInfo.GetMatchIndex(xianzhuzhi, getTxt);
                // 现住址 is the second residence source. It is used only when no 居住地 label exists.
                al.Add(new FlagItem(xianzhuzhiIndex, xianzhuzhi));
                //20-32专业
                int zhuanyeIndex = cls_BaseInfo.GetMatchIndex(zhuanye, getTxt);
                // 专业 appears inside 学历以及专业 and inside most education sections. The education,
                // degree and work-history scans skip it as a boundary so that a 专业 line does not
                // end those sections early.
                al.Add(new FlagItem(zhuanyeIndex, zhuanye));
                //20-33出生年月
                int chushengNianyueIndex = cls_BaseInfo.GetMatchIndex(chushengNianyue, getTxt);
                al.Add(new FlagItem(chushengNianyueIndex, chushengNianyue));
                //20-34出生年月
                int chushenNianyue_02Index = cls_BaseInfo.GetMatchIndex(chushenNianyue_02, getTxt);
                al.Add(new FlagItem(chushenNianyue_02Index, chushenNianyue_02));
                //20-36学历以及专业
                int xueweiProjectIndex = cls_BaseInfo.GetMatchIndex(xueweiProject, getTxt);
                al.Add(new FlagItem(xueweiProjectIndex, xueweiProject));
                //20-37E-mail
                int emailStrIndex = cls_BaseInfo.GetMatchIndex(emailStr, getTxt);
                al.Add(new FlagItem(emailStrIndex, emailStr));
                //20-38原籍
                int Old_ancestralStrIndex = cls_BaseInfo.GetMatchIndex(Old_ancestralStr, getTxt);
                al.Add(new FlagItem(Old_ancestralStrIndex, Old_ancestralStr));
                //20-39政治面貌
                int politStrIndex = cls_BaseInfo.GetMatchIndex(politStr, getTxt);
                al.Add(new FlagItem(politStrIndex, politStr));
                //20-39民族
                int edStrIndex = cls_BaseInfo.GetMatchIndex(edStr, getTxt);
                al.Add(new FlagItem(edStrIndex, edStr));
                //20-40毕业院校
                int gradeSchoolStrIndex = cls_BaseInfo.GetMatchIndex(gradeSchoolStr, getTxt);
                al.Add(new FlagItem(gradeSchoolStrIndex, gradeSchoolStr));
                //20-41自我评价
                int selEvaluationStrIndex = cls_BaseInfo.GetMatchIndex(selEvaluationStr, getTxt);
                al.Add(new FlagItem(selEvaluationStrIndex, selEvaluationStr));
                //20-42教育背景
                int eduBegStrIndex = cls_BaseInfo.GetMatchIndex(eduBegStr, getTxt);
                al.Add(new FlagItem(eduBegStrIndex, eduBegStr));
                //20-43教育经历
                int edExpStrIndex = cls_BaseInfo.GetMatchIndex(edExpStr, getTxt);
                al.Add(new FlagItem(edExpStrIndex, edExpStr));
                //20-44项目经验
                int proExpStrIndex = cls_BaseInfo.GetMatchIndex(proExpStr, getTxt);
                al.Add(new FlagItem(proExpStrIndex, proExpStr));
                //20-45语言能力
                int fovLanIndex = cls_BaseInfo.GetMatchIndex(fovLanStr, getTxt);
                al.Add(new FlagItem(fovLanIndex, fovLanStr));
                //20-46现居住地
                int xianjuzhudiIndex = cls_BaseInfo.GetMatchIndex(xianjuzhudiStr, getTxt);
                al.Add(new FlagItem(xianjuzhudiIndex, xianjuzhudiStr));
                //20-47手机
                int shoujihaoIndex = cls_BaseInfo.GetMatchIndex(shoujihaoStr, getTxt);
                // 手机 is the last label-based phone fallback. When no later label follows it, at
                // most 11 characters after it are read.
                al.Add(new FlagItem(shoujihaoIndex, shoujihaoStr));
                //20-48Email
                int email2Index = getTxt.ToLower().IndexOf("email");
                al.Add(new FlagItem(email2Index, email2Str));
                //20-49IT技能
                int ITSkillsIndex = getTxt.ToLower().IndexOf("it技能");
                al.Add(new FlagItem(ITSkillsIndex, ITSkillsStr));
                //20-50电子邮件
                int emailTitIndex = cls_BaseInfo.GetMatchIndex(emailTitStr, getTxt);
                al.Add(new FlagItem(emailTitIndex, emailTitStr));
                //20-51特长技能
                int specialitySkillsIndex = cls_BaseInfo.GetMatchIndex(specialitySkillsStr, getTxt);
                al.Add(new FlagItem(specialitySkillsIndex, specialitySkillsStr));
                //20-51籍贯
                int jiguanIndex = cls_BaseInfo.GetMatchIndex(jiguanStr, getTxt);
                // 籍贯 is the fourth hukou source, after 户口所在地, 户口 and 原籍.
                al.Add(new FlagItem(jiguanIndex, jiguanStr));
                //20-52希望行业
                int xiwangHyIndex = cls_BaseInfo.GetMatchIndex(xiwangHyStr, getTxt);
                al.Add(new FlagItem(xiwangHyIndex, xiwangHyStr));
                //20-53目标地点
                int mubiaoDidanIndex = cls_BaseInfo.GetMatchIndex(mubiaoDidanStr, getTxt);
                // 目标地点 supplies the desired work location E03z9. 期望工作地点 is used only when this
                // label is absent.
                al.Add(new FlagItem(mubiaoDidanIndex, mubiaoDidanStr));
                //20-54期望工资
                int xiwangGzIndex = cls_BaseInfo.GetMatchIndex(xiwangGzStr, getTxt);
                al.Add(new FlagItem(xiwangGzIndex, xiwangGzStr));
                //20-55目标职能
                int mubiaoZhinengIndex = cls_BaseInfo.GetMatchIndex(mubiaoZhinengStr, getTxt);
                // 目标职能 supplies the intended function E03z1. When it is missing, 寻求职位 is searched
                // later in its place.
                al.Add(new FlagItem(mubiaoZhinengIndex, mubiaoZhinengStr));
                //20-56期望薪金
                int xiwangXinjinIndex = cls_BaseInfo.GetMatchIndex(xiwangXinjinStr, getTxt);
                al.Add(new FlagItem(xiwangXinjinIndex, xiwangXinjinStr));
                //20-57英语水平
                int englishSPsIndex = cls_BaseInfo.GetMatchIndex(englishSPs, getTxt);
                al.Add(new FlagItem(englishSPsIndex, englishSPs));
                //20-58技术特长
                int techSpecialityIndex = cls_BaseInfo.GetMatchIndex(techSpecialityStr, getTxt);
                al.Add(new FlagItem(techSpecialityIndex, techSpecialityStr));
                //20-59工作经历
                int workExpIndex = -1;
                int workExpBeginIndex = -1;
                // strDate2Index is the first match of a year-range pattern: a year starting with 1
                // or 2, an optional month, one to three dashes, tildes or 至, then a second such
                // date. Both 2010.03-2012.05 and 2010年3月至2012年5月 match. The heading closest before
                // that first range is taken as the start of the work history.
                if (strDate2Index > 0)
                {
                    //从日期2开头的日期位置 往前找 '工作经历'
                    workExpIndex = getTxt.Substring(0, strDate2Index).LastIndexOf(workExpStr);
                    // If 工作经历 does not appear before the first dated range, 工作经验 is tried next,
                    // then six alternative headings in array order. The first alternative with a
                    // hit wins, even if a later one lies closer to the date.
                    if (workExpIndex == -1)
                    {
                        workExpIndex = getTxt.Substring(0, strDate2Index).LastIndexOf("工作经验");
                        if (workExpIndex == -1)
                        {
                            string[] wkff = { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                            for (int im = 0; im < 6; im++)
                            {
                                int wkit = getTxt.Substring(0, strDate2Index).LastIndexOf(wkff[im]);
                                // The > 0 test passes over a heading at position 0, so an
                                // alternative that opens the text is never chosen.
                                if (wkit > 0)
                                {
                                    workExpIndex = wkit;
                                    break;
                                }
                            }
                        }
                    }
                    // The begin index is recorded even when it is still -1. That value sends the
                    // code into the 工作经验 fallback below.
                    workExpBeginIndex = workExpIndex;
                }
                // Without any dated range, or when no heading precedes it, the last 工作经历 anywhere
                // in the text becomes the work-history heading.
                if (workExpIndex == -1)
                {
                    workExpIndex = getTxt.LastIndexOf(workExpStr);
                }
                // This entry is added only after all searches finish, so the list holds the chosen
                // heading position rather than a raw first match.
                al.Add(new FlagItem(workExpIndex, workExpStr));
                //若workExpBeginIndex为-1，则从求职意向之后查找工作经验
                if (workExpBeginIndex == -1)
                {
                    // With an intention section, the first 工作经验 at or after it is taken. Otherwise
                    // the last 工作经验 in the text is taken. IndexOf with a start index cannot return
                    // an occurrence before F3Index.
                    if (F3Index > 0)
                    {
                        workExpBeginIndex = getTxt.IndexOf(workExp, F3Index);
                        al.Add(new FlagItem(workExpBeginIndex, workExp));
                    }
                    else
                    {
                        workExpBeginIndex = getTxt.LastIndexOf(workExp);
                        al.Add(new FlagItem(workExpBeginIndex, workExp));
                    }
                }
                //20-60国籍
                int guojiIndex = cls_BaseInfo.GetMatchIndex(guojiStr, getTxt);
                al.Add(new FlagItem(guojiIndex, guojiStr));
                //20-61户口所在地
                int hukouDidanIndex = cls_BaseInfo.GetMatchIndex(hukouDidanStr, getTxt);
                // 户口所在地 is the preferred hukou source. Its overlap with 户口 and with 所在地区 is
                // handled in the hukou scan.
                al.Add(new FlagItem(hukouDidanIndex, hukouDidanStr));
                //20-62婚姻状况
                int HYStutusIndex = cls_BaseInfo.GetMatchIndex(HYStutusStr, getTxt);
                al.Add(new FlagItem(HYStutusIndex, HYStutusStr));
                //20-63教育培训
                int jyPxIndex = cls_BaseInfo.GetMatchIndex(jyPxStr, getTxt);
                al.Add(new FlagItem(jyPxIndex, jyPxStr));
                //20-64婚否
                int hunYIndex = cls_BaseInfo.GetMatchIndex(hunYStr, getTxt);
                // 婚否 only acts as a boundary. Marital status itself comes from the words 未婚 or 已婚
                // anywhere in the text.
                al.Add(new FlagItem(hunYIndex, hunYStr));
                //20-65身高
                int heightIndex = cls_BaseInfo.GetMatchIndex(heightStr, getTxt);
                al.Add(new FlagItem(heightIndex, heightStr));
                //20-66户籍
                int hukouIndex = cls_BaseInfo.GetMatchIndex(hukouStr, getTxt);
                al.Add(new FlagItem(hukouIndex, hukouStr));
                //20-67希望职能
                int xiwangZnIndex = cls_BaseInfo.GetMatchIndex(xiwangZnStr, getTxt);
                al.Add(new FlagItem(xiwangZnIndex, xiwangZnStr));
                //20-68联系方式
                int lianxifsIndex = cls_BaseInfo.GetMatchIndex(lianxifsStr, getTxt);
                al.Add(new FlagItem(lianxifsIndex, lianxifsStr));
                //20-69所在地区
                int suozaidqIndex = cls_BaseInfo.GetMatchIndex(suozaidqStr, getTxt);
                al.Add(new FlagItem(suozaidqIndex, suozaidqStr));
                //20-70健康状况
                int jiankIndex = cls_BaseInfo.GetMatchIndex(jiankStr, getTxt);
                al.Add(new FlagItem(jiankIndex, jiankStr));
                //20-71生日
                int stBithdayIndex = cls_BaseInfo.GetMatchIndex(stBithdayStr, getTxt);
                // 生日： is the fourth birth-date source, used when none of the three birth labels
                // above was found.
                al.Add(new FlagItem(stBithdayIndex, stBithdayStr));
                //20-72公司
                int companyIndex = cls_BaseInfo.GetMatchIndex(companyStr, getTxt);
                // 公司： is the fallback company label, used when ]公司： is absent.
                al.Add(new FlagItem(companyIndex, companyStr));
                //20-73职位
                int positionIndex = cls_BaseInfo.GetMatchIndex(positionStr, getTxt);
                al.Add(new FlagItem(positionIndex, positionStr));
                //20-74学校
                int schoolIndex = cls_BaseInfo.GetMatchIndex(schoolStr, getTxt);
                al.Add(new FlagItem(schoolIndex, schoolStr));
                //20-75学校行业
                int sctorSchoolIndex = cls_BaseInfo.GetMatchIndex(sctorSchoolStr, getTxt);
                al.Add(new FlagItem(sctorSchoolIndex, sctorSchoolStr));
                //20-76期望月薪
                int xiwangYxIndex = cls_BaseInfo.GetMatchIndex(xiwangYxStr, getTxt);
                // 期望月薪： supplies the salary only when 期望工资 is missing.
                al.Add(new FlagItem(xiwangYxIndex, xiwangYxStr));
                //20-76期望薪水
                int xiwangMonthIndex = cls_BaseInfo.GetMatchIndex(xiwangMonthStr, getTxt);
                al.Add(new FlagItem(xiwangMonthIndex, xiwangMonthStr));
                //20-77]公司
                int PositionTitleIndex = cls_BaseInfo.GetMatchIndex(PositionTitle, getTxt);
                al.Add(new FlagItem(PositionTitleIndex, PositionTitle));
                //20-78所任职位
                int WorkPositionTitleIndex = cls_BaseInfo.GetMatchIndex(WorkPositionTitle, getTxt);
                al.Add(new FlagItem(WorkPositionTitleIndex, WorkPositionTitle));
                //20-76目前薪金
                int WSalaryIndex = cls_BaseInfo.GetMatchIndex(wsalaryStr, getTxt);
                al.Add(new FlagItem(WSalaryIndex, wsalaryStr));

                ////-----------------------------------抽取简历信息

                string Str_Male = "男";
                string Str_Female = "女";
                // Both sex characters are searched across the whole text, so a 男 or 女 inside any
                // other word also counts. The branches below choose between them by position.
                int Int_Male = cls_BaseInfo.GetMatchIndex(Str_Male, getTxt);
                int Int_Female = cls_BaseInfo.GetMatchIndex(Str_Female, getTxt);
                string Str_Sex = "";
                // A lone 男 or 女 decides the sex, and A0102Index is moved two characters before it,
                // as if a 性别 label stood there. For example, 男 at 40 gives A0102Index 38. That
                // position is where the phone and email searches below start.
                if (Int_Male > 0 && Int_Female == -1)
                {
                    Str_Sex = Str_Male;
                    A0102Index = Int_Male - A0102Str.Length;
                }
                else if (Int_Female > 0 && Int_Male == -1)
                {
                    Str_Sex = Str_Female;
                    A0102Index = Int_Female - A0102Str.Length;
                }
                else if (Int_Male != -1 && Int_Female != -1 && Int_Male < Int_Female)
                {
                    // When both characters occur, the earlier one wins. For example, 男 at 120 and
                    // 女 at 300 gives male. A0102Index is not moved in this case.
                    Str_Sex = "男";
                }
                else if (Int_Male != -1 && Int_Female != -1 && Int_Female < Int_Male)
                {
                    Str_Sex = "女";
                }
                else if (cls_BaseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    // 先生 and 小姐 are consulted when none of the position branches above applies.
                    // That includes texts with neither character and texts whose only 男 or 女 sits
                    // at position 0.
                    Str_Sex = "男";
                }
                else if (cls_BaseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    Str_Sex = "女";
                }

                //抽取姓名
                string A0101Txt = "";
                // With a 姓名 label, the name is the text up to the nearest later label, with colons
                // removed. For example, 姓名：ABC性别, with 姓名 at 0 and 性别 at 6, gives Substring(2, 4)
                // = ：ABC, which becomes ABC.
                if (A0101Index >= 0)
                {

                    // 1000000 is a sentinel meaning "no later label". With the sentinel in place,
                    // the length check below fails for any text shorter than about a million
                    // characters, so the name stays empty.
                    int nextLabelIndex = 1000000;
                    string Flag20_Value = "";
                    // The loop picks the smallest recorded position strictly after the label and
                    // remembers that label's text. The following trimming rule depends on which
                    // label came next.
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0101Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                            Flag20_Value = item.Value;
                        }
                    }

                    // This guards the Substring length. A later label always lies inside the text,
                    // so the check only rejects the sentinel case.
                    if (getTxt.Length > (nextLabelIndex - A0101Index - A0101Str.Length))
                    {
                        A0101Txt = getTxt.Substring(A0101Index + A0101Str.Length, (nextLabelIndex - A0101Index - A0101Str.Length)).Replace("：", "").Replace(":", "");
                    }
                    // The name is cut to three characters unless the next label is 性别. When 性别
                    // follows, up to 30 characters are kept as read, and a longer span is read
                    // again with a regex.
                    if (A0101Txt.Length > 3 && Flag20_Value != "性别")
                    {
                        A0101Txt = A0101Txt.Substring(0, 3);
                    }
                    else if (Flag20_Value == "性别" && A0101Txt.Length > 30)
                    {

                        // The pattern matches 姓名, an optional full-width colon, two or three CJK
                        // characters, 性别, an optional colon, and 男 or 女. When nothing matches, the
                        // name becomes empty.
                        Regex r = new Regex(@"姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        A0101Txt = r.Match(getTxt).Groups[0].Value;
                        if (A0101Txt.Trim() != "")
                        {
                            // The match is cut at 性别, and 姓名 and the colon are removed, leaving
                            // only the two or three characters between them.
                            A0101Txt = A0101Txt.Substring(0, A0101Txt.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                else
                {
                    // Without a 姓名 label, the first run of three CJK characters in the text is a
                    // candidate name.
                    Regex r3 = new Regex(@"[\u4e00-\u9fa5]{3}");
                    string ctname = r3.Match(getTxt).Groups[0].Value;
                    if (ctname.Trim() != "")
                    {
                        A0101Txt = ctname;
                        // The candidate is discarded unless the subject line contains it. This
                        // stops an arbitrary three-character phrase from the body being stored as
                        // a name.
                        if (getSubject.IndexOf(A0101Txt) < 0)
                        {
                            A0101Txt = "";
                        }
                    }
                    if (A0101Txt == "")
                    {
                        // Next the code looks for a name followed by a bracketed sex and age, such
                        // as ABC（男/28岁）, in either bracket style, and keeps the part before the
                        // opening bracket.
                        Regex r2 = new Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}[男女]{1}[/,]{0,1}[0-9]{2}岁[\)）]{1}");
                        A0101Txt = r2.Match(getTxt).Groups[0].Value;
                        if (A0101Txt.Trim() != "")
                        {
                            // The match always begins with two or three CJK characters, so the
                            // bracket sits at index 2 or 3 and the > 0 test always passes when a
                            // bracket is present.
                            if (A0101Txt.IndexOf("（") > 0)
                            {
                                A0101Txt = A0101Txt.Substring(0, A0101Txt.IndexOf("（"));
                            }
                            else if (A0101Txt.IndexOf("(") > 0)
                            {
                                A0101Txt = A0101Txt.Substring(0, A0101Txt.IndexOf("("));
                            }
                        }
                    }
                }
                //抽取名字 
                if (A0101Txt.Trim() == "")
                {
                    // These are last-resort patterns for résumés whose name line runs into other
                    // data. The first one expects six or seven CJK characters, then 工作经验|, then 男
                    // or 女 (the class also accepts a comma), then |. The name is assumed to sit at
                    // the start of the match.
                    Regex r = new Regex(@"[\u4e00-\u9fa5]{6,7}工作经验\|[男,女]+\|");
                    string nameMatch = r.Match(getTxt).Groups[0].Value;
                    if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                    {
                        // The code tries characters 0-2, then 1-2, then 0-1, and keeps the first
                        // candidate the subject contains. If none is found, characters 0-2 are
                        // restored. For example, a match starting XYZ with a subject containing
                        // only YZ gives YZ.
                        A0101Txt = nameMatch.Substring(0, 3);
                        if (getSubject.IndexOf(A0101Txt) < 0)
                        {
                            A0101Txt = nameMatch.Substring(1, 2);
                            if (getSubject.IndexOf(A0101Txt) < 0)
                            {
                                A0101Txt = nameMatch.Substring(0, 2);
                                if (getSubject.IndexOf(A0101Txt) < 0)
                                {
                                    A0101Txt = nameMatch.Substring(0, 3);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Same idea for graduate lines: two or three CJK characters directly
                        // before 应届毕业生|男|.
                        Regex r2 = new Regex(@"[\u4e00-\u9fa5]{2,3}应届毕业生\|[男,女]+\|");
                        nameMatch = r2.Match(getTxt).Groups[0].Value;
                        if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                        {
                            // With a two-character prefix, characters 0-2 include 应. The subject
                            // test then normally moves on. Characters 1-2 include 应 as well, and
                            // characters 0-1 give the bare two-character name.
                            A0101Txt = nameMatch.Substring(0, 3);
                            if (getSubject.IndexOf(A0101Txt) < 0)
                            {
                                A0101Txt = nameMatch.Substring(1, 2);
                                if (getSubject.IndexOf(A0101Txt) < 0)
                                {
                                    A0101Txt = nameMatch.Substring(0, 2);
                                    if (getSubject.IndexOf(A0101Txt) < 0)
                                    {
                                        A0101Txt = nameMatch.Substring(0, 3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The third pattern is a name directly before 匹配度：. Here only
                            // characters 0-2 and then 0-1 are tried.
                            Regex r3 = new Regex(@"[\u4e00-\u9fa5]{2,3}匹配度：");
                            nameMatch = r3.Match(getTxt).Groups[0].Value;
                            if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                            {
                                // For a two-character name, characters 0-2 end with 匹. Unless the
                                // subject contains those three characters, the two-character
                                // candidate is tried next.
                                A0101Txt = nameMatch.Substring(0, 3);
                                if (getSubject.IndexOf(A0101Txt) < 0)
                                {
                                    A0101Txt = nameMatch.Substring(0, 2);
                                    if (getSubject.IndexOf(A0101Txt) < 0)
                                    {
                                        A0101Txt = nameMatch.Substring(0, 3);
                                    }
                                }
                            }
                        }
                    }
                    // When every body pattern fails, the subject line is searched for a character
                    // from a fixed set of common surnames followed by two, then one, further CJK
                    // characters.
                    if (A0101Txt.Trim() == "")
                    {
                        Regex r4 = new Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{2}");
                        // The search runs on the subject rather than the body, and the leftmost
                        // match is used.
                        A0101Txt = r4.Match(getSubject).Groups[0].Value;
                        if (A0101Txt.Trim() == "")
                        {
                            Regex r5 = new Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{1}");
                            A0101Txt = r5.Match(getSubject).Groups[0].Value;
                        }
                        // As a last fallback, a subject shorter than 80 characters is taken whole
                        // as the name.
                        if (A0101Txt.Trim() == "" && getSubject.Length < 80)
                        {
                            // .docx is removed before .doc. Otherwise a name ending in .docx would
                            // keep a trailing x.
                            A0101Txt = getSubject.Replace(".docx", "").Replace(".html", "").Replace(".html", "").Replace(".doc", "");
                        }
                    }
                }


                //抽取年龄             
                string A0117TXT = "";
                string A0117TXT_02 = "";
                //出生年月
                if (brithDateIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > brithDateIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - brithDateIndex - brithDate.Length))
                    {
                        // As with the name, the value runs from the label end to the next label's
                        // start with colons removed. Without a later label, the length check
                        // leaves it empty.
                        A0117TXT_02 = getTxt.Substring(brithDateIndex + brithDate.Length, (nextLabelIndex - brithDateIndex - brithDate.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (chushengNianyueIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > chushengNianyueIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - chushengNianyueIndex - chushengNianyue.Length))
                    {
                        A0117TXT_02 = getTxt.Substring(chushengNianyueIndex + chushengNianyue.Length, (nextLabelIndex - chushengNianyueIndex - chushengNianyue.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (chushenNianyue_02Index > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > chushenNianyue_02Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - chushenNianyue_02Index - chushenNianyue_02.Length))
                    {
                        A0117TXT_02 = getTxt.Substring(chushenNianyue_02Index + chushenNianyue_02.Length, (nextLabelIndex - chushenNianyue_02Index - chushenNianyue_02.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (stBithdayIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > stBithdayIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - stBithdayIndex - stBithdayStr.Length))
                    {
                        A0117TXT_02 = getTxt.Substring(stBithdayIndex + stBithdayStr.Length, (nextLabelIndex - stBithdayIndex - stBithdayStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (A0107ComNoIndex > 0)
                {
                    // With only an age label, the code matches 年龄, an optional colon and two
                    // digits, and keeps the last two characters. For example, 年龄：28 gives 28.
                    Regex r = new Regex(@"年龄[：:]{0,1}[0-9]{2}");
                    A0117TXT_02 = r.Match(getTxt).Groups[0].Value;
                    if (A0117TXT_02.Trim() != "")
                    {
                        A0117TXT_02 = A0117TXT_02.Substring(A0117TXT_02.Length - 2, 2);
                    }

                }
                else
                {
                    // With no birth or age label at all, GetBaseInfo.getBirthForOther searches the
                    // raw text for a birth value.
                    A0117TXT_02 = cls_BaseInfo.getBirthForOther(getTxt);
                }

                // Birth text longer than 12 characters is cut to 12. 1990年05月12日 is 11 characters,
                // so it survives, while anything trailing beyond 12 characters is dropped.
                if (A0117TXT_02.Length > 12)
                {
                    A0117TXT_02 = A0117TXT_02.Substring(0, 12);
                }
                //判断是否为原简历
                string getphone = "";

                //添加手机号get
                if (A0102Index > 0)
                {
                    // The mobile number is searched only from the sex position onward, which skips
                    // numbers appearing before that point. With no sex position it stays empty
                    // here, and the label fallbacks further down apply.
                    getphone = Getphone51job(getTxt.Substring(A0102Index, getTxt.Length - A0102Index));
                }
                //添加email获取
                string getEmail = "";
                if (A0102Index > 0)
                {
                    // The email is searched from the same sex position. Without one, no email is
                    // extracted in this overload.
                    getEmail = cls_BaseInfo.getEmail(getTxt.Substring(A0102Index, getTxt.Length - A0102Index));
                }
                if (getEmail != "")
                {
                    // The email is lowercased so that the label checks below can compare against
                    // e-mail. A doubled m in .comm is reduced to .com.
                    getEmail = getEmail.ToLower().Replace(".comm", ".com");
                    if (getEmail.IndexOf("电子邮件") >= 0)
                    {
                        int emailindex = getEmail.IndexOf("电子邮件");
                        // If the extracted text still contains a label, only what follows it is
                        // kept: 4 characters are skipped for 电子邮件, 2 for 邮箱 and 6 for e-mail. Only
                        // the first label found in that order is stripped.
                        getEmail = getEmail.Substring(emailindex + 4, getEmail.Length - emailindex - 4);
                    }
                    else if (getEmail.IndexOf("邮箱") >= 0)
                    {
                        int emailindex = getEmail.IndexOf("邮箱");
                        getEmail = getEmail.Substring(emailindex + 2, getEmail.Length - emailindex - 2);
                    }
                    else if (getEmail.IndexOf("e-mail") >= 0)
                    {
                        int emailindex = getEmail.IndexOf("e-mail");
                        getEmail = getEmail.Substring(emailindex + 6, getEmail.Length - emailindex - 6);
                    }
                    // The email is cut to 100 characters so that an over-long extraction cannot
                    // run into the rest of the text.
                    if (getEmail.Length > 100)
                    {
                        getEmail = getEmail.Substring(0, 100);
                    }
                }
                //判断是否有新简历逻辑
                THRDAL cmdb = new THRDAL();
                // The duplicate check receives email, mobile, name, sex and birth text, which the
                // insert below stores in A0122, A0118, A0101, A0102 and A0103, plus the subject.
                // Any positive result is taken as the ID of an existing row.
                int sameID = AnalyMain.CheckSameResumeBy_A0122_A0118_A0101_A0102_A0103_Condition(getEmail, getphone, A0101Txt, Str_Sex, A0117TXT_02, getSubject);
                // A positive ID ends the call here. Nothing is inserted, and the caller reads
                // SameResumeID. Every later field is extracted only for new résumés.
                if (sameID > 0)
                {
                    SameResume = true;
                    SameResumeID = sameID;
                    return true;
                }

                //抽取婚否
                string F3 = "";
                // 未婚 is checked before 已婚, so a text containing both records 未婚. A hit at position
                // 0 is ignored.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    F3 = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    F3 = "已婚";
                }
                //抽取居住地
                string A0112TXT = "";
                // The residence is read after 居住地. 地址 is excluded as a boundary because, in text
                // such as 居住地址, 地址 starts inside the 居住地 label and would give a negative span.
                if (A0117Index > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0117Index && item.Index < nextLabelIndex && item.Value != "地址")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // Without a later label, the sentinel length makes this test fail and the
                    // residence stays empty. GetA0112 below then gets a chance.
                    if (getTxt.Length > (nextLabelIndex - A0117Index - A0117Str.Length))
                    {
                        A0112TXT = getTxt.Substring(A0117Index + A0117Str.Length, (nextLabelIndex - A0117Index - A0117Str.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (xianzhuzhiIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > xianzhuzhiIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - xianzhuzhiIndex - xianzhuzhi.Length))
                    {
                        A0112TXT = getTxt.Substring(xianzhuzhiIndex + xianzhuzhi.Length, (nextLabelIndex - xianzhuzhiIndex - xianzhuzhi.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // A residence span longer than 50 characters is reduced to its first two
                // characters.
                if (A0112TXT.Length > 50)
                {
                    A0112TXT = A0112TXT.Substring(0, 2);
                }
                // When neither residence label produced text, GetBaseInfo.GetA0112 extracts a
                // residence from the whole text.
                if (A0112TXT.Trim() == "")
                {
                    A0112TXT = cls_BaseInfo.GetA0112(getTxt);
                }

                //抽取工作年限
                string F21 = "";
                // Work years come first from the regular expressions in GetnianxianJob, and only
                // then from the 工作年限 label and the fixed phrase list.
                F21 = GetnianxianJob(getTxt);
                if (F21.Trim() == "")
                {
                    if (A0165Index > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {
                            if (item.Index > A0165Index && item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        // This label path needs a real later label. With none, F21 stays empty
                        // rather than reading to the end of the text.
                        if (nextLabelIndex != 1000000)
                        {
                            F21 = getTxt.Substring(A0165Index + A0165Str.Length, (nextLabelIndex - A0165Index - A0165Str.Length)).Replace("：", "").Replace(":", "");
                            // A span over 50 characters is cut to its first 49.
                            if (F21.Length > 50)
                            {
                                F21 = F21.Substring(0, 49);
                            }
                        }
                    }
                }
                if (F21.Trim() == "")
                {

                    // The phrases are checked in array order and the first one present wins. 一年以上
                    // is tested before 一年 and 三年半 before 三年, so text containing the longer phrase
                    // records the longer phrase.
                    string[] jbb = { "在读学生", "应届毕业生", "一年以上", "二年以上", "三年以上", "五年以上", "八年以上", "十年以上", "一年半", "一年", "二年半", "二年", "三年半", "三年", "四年半", "四年", "五年半", "五年", "半年", "1年以上", "2年以上", "3年以上" };
                    for (int im = 0; im < jbb.Length; im++)
                    {
                        // A phrase found only at position 0 is ignored. The stored value is the
                        // list entry itself, not the surrounding text.
                        if (cls_BaseInfo.GetMatchIndex(jbb[im].ToString(), getTxt) > 0)
                        {
                            F21 = jbb[im].Trim().ToString();
                            break;
                        }
                    }
                }

                string F16 = "";
                string F4 = "";
                //目前年薪
                if (A0269Index > 0)
                {
                    // The current annual salary (目前年薪) is read up to the next label and cut to 50
                    // characters. With no later label, the length check fails for ordinary texts
                    // and F16 stays empty.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0269Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - A0269Index - A0269Str.Length) < getTxt.Length)
                    {
                        F16 = getTxt.Substring(A0269Index + A0269Str.Length, (nextLabelIndex - A0269Index - A0269Str.Length)).Replace("：", "").Replace(":", "");
                        if (F16.Length > 50)
                        {
                            F16 = F16.Substring(0, 50);
                        }
                    }
                }
                //教育背景
                F4 = "";
                // The education section comes from 教育背景, else 教育经历, else 教育培训. Only the first
                // heading present is read, and the text becomes A0110 through the post-insert
                // update.
                if (eduBegStrIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        // 专业 and 毕业院校 are excluded so that these sub-headings inside the section
                        // do not end it. The section runs on to the next real heading.
                        if (item.Index > eduBegStrIndex && item.Index < nextLabelIndex && item.Value != "专业" && item.Value != "毕业院校")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // With a later label, the span between the two labels is taken. For example,
                    // 教育背景 at 500 and 项目经验 at 700 give Substring(504, 196). With no later label,
                    // the else branch takes the rest of the text, capped at 400 characters.
                    if ((nextLabelIndex - eduBegStrIndex - eduBegStr.Length) < getTxt.Length)
                    {
                        F4 = getTxt.Substring(eduBegStrIndex + eduBegStr.Length, (nextLabelIndex - eduBegStrIndex - eduBegStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        F4 = getTxt.Substring(eduBegStrIndex + eduBegStr.Length, (getTxt.Length - eduBegStrIndex - eduBegStr.Length)).Replace("'", "''");
                        if (F4.Length > 400)
                        {
                            F4 = F4.Substring(0, 400);
                        }
                    }

                }
                else if (edExpStrIndex > 0)
                {
                    // 教育经历 is used only when 教育背景 is absent. Here only 专业 is excluded, so 毕业院校
                    // still ends this section.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > edExpStrIndex && item.Index < nextLabelIndex && item.Value != "专业")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - edExpStrIndex - edExpStr.Length) < getTxt.Length)
                    {
                        F4 = getTxt.Substring(edExpStrIndex + edExpStr.Length, (nextLabelIndex - edExpStrIndex - edExpStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        F4 = getTxt.Substring(edExpStrIndex + edExpStr.Length, (getTxt.Length - edExpStrIndex - edExpStr.Length)).Replace("'", "''");
                        if (F4.Length > 400)
                        {
                            F4 = F4.Substring(0, 400);
                        }
                    }

                }
                else if (jyPxIndex > 0)
                {
                    // 教育培训 is the third education heading and uses the same single exclusion as
                    // 教育经历.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > jyPxIndex && item.Index < nextLabelIndex && item.Value != "专业")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - jyPxIndex - jyPxStr.Length) < getTxt.Length)
                    {
                        F4 = getTxt.Substring(jyPxIndex + jyPxStr.Length, (nextLabelIndex - jyPxIndex - jyPxStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        F4 = getTxt.Substring(jyPxIndex + jyPxStr.Length, (getTxt.Length - jyPxIndex - jyPxStr.Length)).Replace("'", "''");
                        if (F4.Length > 400)
                        {
                            F4 = F4.Substring(0, 400);
                        }
                    }

                }
                // Quotes are doubled because F4 is later concatenated as a literal into the update
                // statement's A0110 value.
                F4 = F4.Replace("'", "''");
                //抽取学历
                string F20ST = "";
                // The degree is first looked for inside the education section, then across the
                // whole text. The string 未填写 returned by getXueLiWgx2 is treated the same as no
                // result.
                if (F4 != "")
                {
                    F20ST = cls_BaseInfo.getXueLiWgx2(F4);
                }
                if (F20ST == "" || F20ST == "未填写")
                {
                    F20ST = cls_BaseInfo.getXueLiWgx2(getTxt);
                }
                if (F20ST == "" || F20ST == "未填写")
                {
                    // When the parser finds no degree, the code falls back to labels: 学历以及专业
                    // first, with 专业 excluded because it sits four characters inside that heading.
                    if (xueweiProjectIndex > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {
                            if (item.Index > xueweiProjectIndex && item.Index < nextLabelIndex && item.Value != zhuanye)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        // This label path needs a real later label. Without one, F20ST keeps the
                        // 未填写 or empty value from the parser.
                        if (nextLabelIndex != 1000000)
                        {
                            F20ST = getTxt.Substring(xueweiProjectIndex + xueweiProject.Length, (nextLabelIndex - xueweiProjectIndex - xueweiProject.Length)).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (A0134Index > 0)
                    {
                        // The bare 学历 label is used only when 学历以及专业 is absent. Its span is
                        // guarded by length rather than by requiring a later label.
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {

                            if (item.Index > A0134Index && item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if ((nextLabelIndex - A0134Index - A0134Str.Length) < getTxt.Length)
                        {
                            F20ST = getTxt.Substring(A0134Index + A0134Str.Length, (nextLabelIndex - A0134Index - A0134Str.Length)).Replace("：", "").Replace(":", "");
                        }
                    }
                    // A label-derived degree longer than 20 characters is discarded entirely
                    // rather than cut.
                    if (F20ST.Length > 20)
                    {
                        F20ST = "";
                    }
                }
                // A0116 is always inserted empty. A0111 holds the parse time and goes into column
                // A0117.
                string A0116 = "";
                string A0111 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // The 移动电话 label is used only when the mobile-number regex found nothing after the
                // sex position.
                if (A0113Index > 0 && getphone.Trim() == "")
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        // 电话 is excluded because its recorded position can lie inside 移动电话 itself,
                        // which would end the value before the label does.
                        if (item.Index > A0113Index && item.Index < nextLabelIndex && item.Value != "电话")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // With a later label, the span between labels is used. With none, the else
                    // branch reads to the end of the text, and the normalisation below then trims
                    // it.
                    if ((nextLabelIndex - A0113Index - A0113Str.Length) < getTxt.Length)
                    {
                        getphone = getTxt.Substring(A0113Index + A0113Str.Length, (nextLabelIndex - A0113Index - A0113Str.Length)).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        getphone = getTxt.Substring(A0113Index + A0113Str.Length, (getTxt.Length - A0113Index - A0113Str.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                if (getphone.Trim() == "")
                {
                    // Label fallbacks are tried in the order 联系电话, 电话, 手机. Only the first label
                    // present is read, even if its value turns out empty.
                    if (A0115PhoneIndex > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {

                            // 电话 is excluded for the same overlap reason, since 联系电话 ends with it.
                            if (item.Index > A0115PhoneIndex && item.Index < nextLabelIndex && item.Value != A0187PhoneStr)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        // Without a usable later label, at most 8 characters after the label are
                        // read. Math.Min keeps the slice inside the text. For example, 联系电话 at 100
                        // in a 105-character text reads Math.Min(8, 1) = 1 character.
                        if (nextLabelIndex == 1000000 || (nextLabelIndex - A0115PhoneIndex - A0115PhoneStr.Length) > getTxt.Length)
                        {
                            getphone = getTxt.Substring(A0115PhoneIndex + A0115PhoneStr.Length, Math.Min(8, getTxt.Length - A0115PhoneIndex - A0115PhoneStr.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            getphone = getTxt.Substring(A0115PhoneIndex + A0115PhoneStr.Length, (nextLabelIndex - A0115PhoneIndex - A0115PhoneStr.Length)).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (A0187PhoneIndex > 0)
                    {
                        // Bare 电话 is tried only when 联系电话 is absent. Because 电话 also ends 家庭电话 and
                        // 公司电话, its position may be inside one of those labels, and the value is
                        // whatever follows those two characters.
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {

                            if (item.Index > A0187PhoneIndex && item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || (nextLabelIndex - A0187PhoneIndex - A0187PhoneStr.Length) > getTxt.Length)
                        {
                            getphone = getTxt.Substring(A0187PhoneIndex + A0187PhoneStr.Length, Math.Min(8, getTxt.Length - A0187PhoneIndex - A0187PhoneStr.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            getphone = getTxt.Substring(A0187PhoneIndex + A0187PhoneStr.Length, (nextLabelIndex - A0187PhoneIndex - A0187PhoneStr.Length)).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (shoujihaoIndex > 0)
                    {
                        // 手机 is the last label source. Without a later label it reads up to 11
                        // characters, the length of a mainland mobile number.
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {

                            if (item.Index > shoujihaoIndex && item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || (nextLabelIndex - shoujihaoIndex - shoujihaoStr.Length) > getTxt.Length)
                        {
                            getphone = getTxt.Substring(shoujihaoIndex + shoujihaoStr.Length, Math.Min(11, getTxt.Length - shoujihaoIndex - shoujihaoStr.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            getphone = getTxt.Substring(shoujihaoIndex + shoujihaoStr.Length, (nextLabelIndex - shoujihaoIndex - shoujihaoStr.Length)).Replace("：", "").Replace(":", "");
                        }

                    }

                }

                // A value over 20 characters that starts with 1 keeps only its first 11
                // characters, such as a mobile number followed by a long tail. Any other value
                // over 20 characters is dropped.
                if (getphone.Length > 20 && getphone.Substring(0, 1) == "1")
                {
                    getphone = getphone.Substring(0, 11);
                }
                else if (getphone.Length > 20)
                {
                    getphone = "";
                }
                else
                {
                    // For values of 20 characters or fewer, the pattern removes every character
                    // above U+00FF and every Latin letter. Digits, spaces and ASCII punctuation
                    // remain. For example, a number followed by （手机） keeps only the digits and the
                    // empty result of the brackets' removal.
                    getphone = System.Text.RegularExpressions.Regex.Replace(getphone, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");
                }

                //抽取户口
                string B70 = "";
                // The hukou is read after 户口所在地 first. Other sources are used only when that label
                // is absent.
                if (hukouDidanIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > hukouDidanIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }

                    // The < 0 test covers a later label that starts inside 户口所在地. For example, in
                    // 户口所在地区 the 所在地区 entry starts two characters in, giving a span of -3. In that
                    // case, as with no later label, at most 4 characters are read.
                    if (nextLabelIndex == 1000000 || (nextLabelIndex - hukouDidanIndex - hukouDidanStr.Length) > getTxt.Length || (nextLabelIndex - hukouDidanIndex - hukouDidanStr.Length) < 0)
                    {
                        B70 = getTxt.Substring(hukouDidanIndex + hukouDidanStr.Length, Math.Min(4, getTxt.Length - hukouDidanIndex - hukouDidanStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        B70 = getTxt.Substring(hukouDidanIndex + hukouDidanStr.Length, (nextLabelIndex - hukouDidanIndex - hukouDidanStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (A0177Index > 0 && A0177Index > A0101Index)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0177Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        B70 = getTxt.Substring(A0177Index + A0177Str.Length, (nextLabelIndex - A0177Index - A0177Str.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (Old_ancestralStrIndex > 0)
                {
                    // 原籍, then 籍贯, then 户籍 are further hukou fallbacks. Each needs a real later
                    // label, or the value stays empty.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > Old_ancestralStrIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        B70 = getTxt.Substring(Old_ancestralStrIndex + Old_ancestralStr.Length, (nextLabelIndex - Old_ancestralStrIndex - Old_ancestralStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (jiguanIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > jiguanIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        B70 = getTxt.Substring(jiguanIndex + jiguanStr.Length, (nextLabelIndex - jiguanIndex - jiguanStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (hukouIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > hukouIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        B70 = getTxt.Substring(hukouIndex + hukouStr.Length, (nextLabelIndex - hukouIndex - hukouStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }


                // A hukou span over 100 characters is reduced to its first two characters.
                if (B70.Length > 100)
                {
                    B70 = B70.Substring(0, 2);
                }


                //生成将要插入的字段
                ValueSQL = "'" + A0101Txt.Replace("'", "''") + "','" + Str_Sex + "','" + A0117TXT_02.Replace("'", "''") + "','" + A0112TXT.Replace("'", "''") + "','" + F16.Replace("'", "''") + "'";
                // The second part of the personal block holds an empty A0110, then email, the
                // empty A0116, the parse time and the phone. Values without a Replace call are
                // either fixed strings or come from controlled sources.
                ValueSQL = ValueSQL + ",'','" + getEmail.Replace("'", "''") + "','" + A0116 + "','" + A0111 + "','" + getphone.Replace("'", "''") + "'";
                // TxtTitleSQL now holds 14 literals in the column order A0101 to A0124: name, sex,
                // birth, residence, current salary, empty A0110, email, A0116, parse time, phone,
                // work years (A0104), hukou (A0111), empty A0125 and degree (A0124).
                TxtTitleSQL = ValueSQL + ",'" + F21.Replace("'", "''") + "','" + B70.Replace("'", "''") + "','" + A0117TXT + "','" + F20ST.Replace("'", "''") + "'";



                // A0201 is inserted empty. The post-insert update fills it with the start-of-work
                // year that GetBeginWorkYear derives from the work-history text.
                string A0201 = "";
                // 寻求职位 replaces a missing 目标职能. From here on a positive mubiaoZhinengIndex may
                // refer to either heading.
                if (mubiaoZhinengIndex < 0)
                {
                    mubiaoZhinengIndex = cls_BaseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                string E03z1 = "";//意向
                string E03z9 = "";//工作地
                string str_seek = "";//薪金
                string F2 = "";//行业
                // The work location is read after 目标地点 only when a real later label exists.
                if (mubiaoDidanIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > mubiaoDidanIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        E03z9 = getTxt.Substring(mubiaoDidanIndex + mubiaoDidanStr.Length, (nextLabelIndex - mubiaoDidanIndex - mubiaoDidanStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // The expected salary comes from 期望工资, else from 期望月薪：, and is cut to 20
                // characters in either case.
                if (xiwangGzIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > xiwangGzIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        str_seek = getTxt.Substring(xiwangGzIndex + xiwangGzStr.Length, (nextLabelIndex - xiwangGzIndex - xiwangGzStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    if (str_seek.Length > 20)
                    {
                        str_seek = str_seek.Substring(0, 20);
                    }
                }
                else if (xiwangYxIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > xiwangYxIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        str_seek = getTxt.Substring(xiwangYxIndex + xiwangYxStr.Length, (nextLabelIndex - xiwangYxIndex - xiwangYxStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    if (str_seek.Length > 20)
                    {
                        str_seek = str_seek.Substring(0, 20);
                    }
                }
                // The intended function is read after 目标职能 or 寻求职位. The 寻求职位 position is not in
                // the label list, so it never ends another field's value.
                if (mubiaoZhinengIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > mubiaoZhinengIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    // The span must be positive and shorter than the text. This skips both a later
                    // label that starts inside this heading and the no-label sentinel case.
                    if ((nextLabelIndex - mubiaoZhinengIndex - mubiaoZhinengStr.Length) > 0 && (nextLabelIndex - mubiaoZhinengIndex - mubiaoZhinengStr.Length) < getTxt.Length)
                    {
                        E03z1 = getTxt.Substring(mubiaoZhinengIndex + mubiaoZhinengStr.Length, (nextLabelIndex - mubiaoZhinengIndex - mubiaoZhinengStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // The industry F2 is filled only from 期望行业, and only when no 希望行业 label exists.
                if (xiwangHyIndex < 0 && A0177EmpIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0177EmpIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && (nextLabelIndex - A0177EmpIndex - A0177EmpStr.Length) > 0)
                    {
                        F2 = getTxt.Substring(A0177EmpIndex + A0177EmpStr.Length, (nextLabelIndex - A0177EmpIndex - A0177EmpStr.Length)).Replace("：", "").Replace(":", "");
                        if (F2.Length > 500)
                        {
                            F2 = F2.Substring(0, 500);
                        }
                    }
                }
                //抽取行业
                if (F2.Length > 500)
                {
                    F2 = F2.Substring(0, 300);
                }
                // 期望工作地点 supplies the work location only when 目标地点 is absent.
                if (mubiaoDidanIndex < 0 && A0177AreaIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0177AreaIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && (nextLabelIndex - A0177AreaIndex - A0177AreaStr.Length) > 0)
                    {
                        E03z9 = getTxt.Substring(A0177AreaIndex + A0177AreaStr.Length, (nextLabelIndex - A0177AreaIndex - A0177AreaStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // A work location over 90 characters is reduced to its first two characters.
                if (E03z9.Length > 90)
                {
                    E03z9 = E03z9.Substring(0, 2);
                }
                // 期望职位 supplies the intended function only when neither 目标职能 nor 寻求职位 was found.
                if (mubiaoZhinengIndex < 0 && A0177ExaIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0177ExaIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && (nextLabelIndex - A0177ExaIndex - A0177ExaStr.Length) > 0)
                    {
                        E03z1 = getTxt.Substring(A0177ExaIndex + A0177ExaStr.Length, (nextLabelIndex - A0177ExaIndex - A0177ExaStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // Quotes are doubled here because E03z1, unlike its neighbours, is concatenated
                // into the insert without its own Replace call.
                E03z1 = E03z1.Replace("'", "''");
                if (E03z1.Length > 100)
                {
                    E03z1 = E03z1.Substring(0, 100);
                }
                string A1806 = "";
                // The company A1806 comes from ]公司： first. 公司： is excluded as a boundary because
                // it starts one character inside ]公司：, which would give a span of -3. Stray colons
                // and brackets are removed, and the value is cut to 99 characters.
                if (PositionTitleIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > PositionTitleIndex && item.Index < nextLabelIndex && item.Value != companyStr)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && (nextLabelIndex - PositionTitleIndex - PositionTitle.Length) > 0)
                    {
                        A1806 = getTxt.Substring(PositionTitleIndex + PositionTitle.Length, (nextLabelIndex - PositionTitleIndex - PositionTitle.Length)).Replace("：", "").Replace("]", "");
                        if (A1806.Length > 99)
                        {
                            A1806 = A1806.Substring(0, 99);
                        }
                    }
                }
                else if (companyIndex > 0)
                {
                    // Without ]公司：, the plain 公司： label is used. Only the full-width colon is
                    // removed here.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > companyIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && (nextLabelIndex - companyIndex - companyStr.Length) > 0)
                    {
                        A1806 = getTxt.Substring(companyIndex + companyStr.Length, (nextLabelIndex - companyIndex - companyStr.Length)).Replace("：", "");
                        if (A1806.Length > 99)
                        {
                            A1806 = A1806.Substring(0, 99);
                        }
                    }
                }
                string A1801 = "";
                // The position A1801 is read after 职位： and cut to 140 characters. Only a real
                // later label produces a value.
                if (positionIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > positionIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A1801 = getTxt.Substring(positionIndex + positionStr.Length, (nextLabelIndex - positionIndex - positionStr.Length)).Replace("：", "");

                        if (A1801.Length > 140)
                        {
                            A1801 = A1801.Substring(0, 140);
                        }
                    }
                }
                // A separate THRDAL runs the insert. The post-insert update and full-text copy use
                // cmdb from the duplicate step.
                THRDAL cmd = new THRDAL();
                try
                {
                    string A0100 = "";
                    A0100 = getUser;
                    // Dates are normalised to yyyy-MM-dd HH:mm:ss. An unparsable getDate makes
                    // Convert.ToDateTime throw, and the catch below turns that into false before
                    // any insert runs.
                    if (getDate == "")
                    {
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = System.Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    string FlagSQL = "";
                    // ValueSQL is cleared and rebuilt for the five intention literals that lead
                    // the value list.
                    ValueSQL = FlagSQL;
                    ValueSQL = ValueSQL + "'" + A0201 + "','" + E03z9.Replace("'", "''") + "'";
                    ValueSQL = ValueSQL + ",'" + F2.Replace("'", "''") + "','" + E03z1 + "','" + str_seek.Replace("'", "''") + "'";
                    // The final value order is the five intention literals (A0201 to A0205), the
                    // personal block, the user twice (OPName, RKName), the subject, the date twice
                    // (OPDate, RKDate), marital status (A0105), company (F4) and position (A0206).
                    // It must stay aligned with the column list below.
                    FlagSQL = ValueSQL + "," + TxtTitleSQL + ",'" + A0100.Replace("'", "''") + "','" + A0100.Replace("'", "''") + "','" + getSubject.Replace("'", "''") + "','" + getDate + "','" + getDate + "','" + F3 + "','" + A1806.Replace("'", "''") + "','" + A1801.Replace("'", "''") + "' ";
                    string T3113 = "";

                    // Column names are positional. Each one receives the literal at the same index
                    // in FlagSQL, 27 in total.
                    T3113 = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    T3113 += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105,F4,A0206 ";

                    // The batch inserts the row and then selects @@IDENTITY, whose value is the ID
                    // used by every later statement for this résumé.
                    string _T3113 = "insert into ZPResumeInfo(" + T3113 + ")values(" + FlagSQL + "); select @@IDentity";
                    object UserIDent = cmd.ExecuteScalar(_T3113);
                    // A null scalar leaves issucc false. The method then returns false without
                    // running the section pass.
                    if (UserIDent != null)
                    {
                        issucc = true;
                        // Failures from here on are swallowed. The row is already inserted, so the
                        // method still returns true, but F1, F2, F4, A0201 and the full-text copy
                        // may be left as inserted.
                        try
                        {
                            int E0134_Index = -1;
                            int E0130_Index = -1;
                            int E0122_Index = -1;
                            int E0127_Index = -1;
                            int E0104_Index = -1;
                            int E0110_Index = -1;
                            int E0116ZW_Index = -1;
                            string strHtm = "";
                            strHtm = getTxt;
                            // The post-insert pass adds section headings to the list. Most
                            // duplicate earlier entries and do not change the nearest-label
                            // result, but 证书 and 培训经历 are new boundaries for the work and language
                            // sections.
                            E0134_Index = cls_BaseInfo.GetMatchIndex(strSelf, strHtm);
                            al.Add(new FlagItem(E0134_Index, strSelf));
                            E0130_Index = cls_BaseInfo.GetMatchIndex(strProject, strHtm);
                            al.Add(new FlagItem(E0130_Index, strProject));

                            E0122_Index = cls_BaseInfo.GetMatchIndex(strEduExp, strHtm);
                            // 教育经历 is preferred. When it is missing, strEduExp itself is switched
                            // to 教育背景, so the list entry always names the heading actually
                            // searched.
                            if (E0122_Index < 0)
                            {
                                strEduExp = "教育背景";
                                E0122_Index = cls_BaseInfo.GetMatchIndex(strEduExp, strHtm);
                                al.Add(new FlagItem(E0122_Index, strEduExp));
                            }
                            else
                            {
                                al.Add(new FlagItem(E0122_Index, strEduExp));
                            }

                            E0127_Index = cls_BaseInfo.GetMatchIndex(strZS, strHtm);
                            al.Add(new FlagItem(E0127_Index, strZS));
                            // The language section is searched from the education heading, else
                            // from the work heading, else anywhere. IndexOf with a start index
                            // ignores mentions before those headings.
                            if (E0122_Index > 0)
                            {
                                E0104_Index = strHtm.IndexOf(strYyNl, E0122_Index);
                                al.Add(new FlagItem(E0104_Index, strYyNl));
                            }
                            else if (workExpBeginIndex > 0)
                            {
                                E0104_Index = strHtm.IndexOf(strYyNl, workExpBeginIndex);
                                al.Add(new FlagItem(E0104_Index, strYyNl));
                            }
                            else
                            {
                                E0104_Index = cls_BaseInfo.GetMatchIndex(strYyNl, strHtm);
                                al.Add(new FlagItem(E0104_Index, strYyNl));
                            }

                            E0110_Index = cls_BaseInfo.GetMatchIndex(strITJnStr, strHtm);
                            al.Add(new FlagItem(E0110_Index, strITJnStr));
                            E0116ZW_Index = cls_BaseInfo.GetMatchIndex(strPxjlStr, strHtm);
                            al.Add(new FlagItem(E0116ZW_Index, strPxjlStr));

                            string F22 = "";
                            string F23 = "";
                            System.Data.SqlClient.SqlCommand cmd3;
                            // The work-history text F1 runs from the chosen heading to the next
                            // label. Here 居住地 and 专业 are excluded so that personal lines inside
                            // the section do not end it.
                            if (workExpIndex > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem item in al)
                                {

                                    if (item.Index > workExpIndex && item.Index < nextLabelIndex && item.Value != A0117Str && item.Value != zhuanye)
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                // With a later label, the span between labels is taken. With none,
                                // the else branch takes the rest of the text, capped at 800
                                // characters.
                                if (nextLabelIndex != 1000000 && (nextLabelIndex - workExpIndex - workExpStr.Length) < strHtm.Length)
                                {
                                    F22 = strHtm.Substring(workExpIndex + workExpStr.Length, (nextLabelIndex - workExpIndex - workExpStr.Length)).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F22 = strHtm.Substring(workExpIndex + workExpStr.Length, (strHtm.Length - workExpIndex - workExpStr.Length)).Replace("'", "''");
                                    if (F22.Length > 800)
                                    {
                                        F22 = F22.Substring(0, 800);
                                    }
                                }
                            }
                            else if (workExpBeginIndex > 0)
                            {
                                // This is used when no heading before a dated range was chosen as
                                // workExpIndex. Every heading the begin index can point at is four
                                // characters long, so adding workExp.Length skips exactly the
                                // heading.
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem item in al)
                                {

                                    if (item.Index > workExpBeginIndex && item.Index < nextLabelIndex && item.Value != A0117Str && item.Value != zhuanye)
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                // This follows the same two-way rule as the dated heading: a span
                                // up to the next label, or the rest of the text capped at 800.
                                if (nextLabelIndex != 1000000 && (nextLabelIndex - workExpBeginIndex - workExp.Length) < strHtm.Length)
                                {
                                    F22 = strHtm.Substring(workExpBeginIndex + workExp.Length, (nextLabelIndex - workExpBeginIndex - workExp.Length)).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F22 = strHtm.Substring(workExpBeginIndex + workExp.Length, (strHtm.Length - workExpBeginIndex - workExp.Length)).Replace("'", "''");
                                    if (F22.Length > 800)
                                    {
                                        F22 = F22.Substring(0, 800);
                                    }

                                }
                            }
                            // The language text F2 is read after 语言能力 with only 居住地 excluded, and
                            // is capped at 100 characters when it runs to the end.
                            if (E0104_Index > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem item in al)
                                {
                                    if (item.Index > E0104_Index && item.Index < nextLabelIndex && item.Value != A0117Str)
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && (nextLabelIndex - E0104_Index - strYyNl.Length) < strHtm.Length)
                                {
                                    F23 = strHtm.Substring(E0104_Index + strYyNl.Length, (nextLabelIndex - E0104_Index - strYyNl.Length)).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F23 = strHtm.Substring(E0104_Index + strYyNl.Length, (strHtm.Length - E0104_Index - strYyNl.Length)).Replace("'", "''");
                                    if (F23.Length > 100)
                                    {
                                        F23 = F23.Substring(0, 100);
                                    }
                                }
                            }
                            // With work-history text, the start year A0201 is derived from it.
                            // When no company was found earlier, GetF4 also tries the work text
                            // first, then the whole résumé.
                            if (F22.Trim() != "")
                            {
                                A0201 = cls_BaseInfo.GetBeginWorkYear(F22);
                                if (A1806.Trim() == "")
                                {
                                    A1806 = cls_BaseInfo.GetF4(F22);
                                }
                            }
                            if (A1806.Trim() == "")
                            {
                                A1806 = cls_BaseInfo.GetF4(getTxt);
                            }
                            {
                                // The update targets the row just inserted. It sets F4 to the
                                // company, A0125 to the row's own ID, A0201 to the start year,
                                // A0110 to the education text, F1 to the work text and F2 to the
                                // language text.
                                cmd3 = new System.Data.SqlClient.SqlCommand("update ZPResumeInfo set F4='" + A1806.Replace("'", "''") + "',A0125='" + UserIDent.ToString() + "',A0201=@A0201,A0110='" + F4 + "',F1=@strF2,F2='" + F23 + "' where ID=" + UserIDent.ToString());
                                // A0201 is passed as a parameter, with ?? guarding a null result
                                // from GetBeginWorkYear by storing an empty string.
                                cmd3.Parameters.AddWithValue("@A0201", A0201 ?? "");
                                // In the work text, straight apostrophes are turned into the
                                // typographic ’ before storing. The value is sent as
                                // SqlDbType.Text so that long sections are not truncated by an
                                // inferred size.
                                cmd3.Parameters.Add("@strF2", SqlDbType.Text).Value = F22.Replace("'", "’");
                                cmdb.ExecuteNonQuery(cmd3);
                                // One batch deletes any earlier copy for this ID and then inserts
                                // the full raw text. This keeps exactly one ZPResumeInfo_3 row per
                                // résumé ID.
                                cmd3 = new System.Data.SqlClient.SqlCommand("delete from ZPResumeInfo_3 where ResumeID=" + UserIDent.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + UserIDent.ToString() + ",@Content)");
                                // The full text is also stored with straight apostrophes turned
                                // into ’.
                                cmd3.Parameters.Add("@Content", SqlDbType.Text).Value = getTxt.Replace("'", "’");
                                cmdb.ExecuteNonQuery(cmd3);
                            }
                        }
                        catch (Exception ex)
                        {
                        }

                    }

                }
                catch
                {
                    // Any failure in date parsing, SQL building or the insert itself gives false.
                    issucc = false;
                }

                return issucc;

            }
            catch (Exception ex)
            {
                // Any exception before the insert, such as an out-of-range slice during field
                // extraction, also gives false.
                return false;
            }
        }

        /// <summary>
        /// This variant is keyed by a mail message. MessageID goes into the MessageID column,
        /// ResumeName into A0123, subject into subject and Date into OPDate. Compared with the
        /// first overload, it adds 目前所在地, drops the colon labels, uses a simpler name rule, and
        /// checks for duplicates with its own queries. It returns true after any successful insert
        /// and false when the insert yields no identity or throws.
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
            // No try covers the work before the insert. An out-of-range Substring during
            // extraction propagates to the caller instead of returning false.
            GetBaseInfo cls_BaseInfo = new GetBaseInfo();
            ClearHtml cls_Ch = new ClearHtml();
            string TxtTitleSQL = "";
            string ValueSQL = "";
            string StrBase = "基本信息";
            //要 匹配的中文词
            string A0187ARei = "求职意向";
            string strSelf = "自我评价";
            string strProject = "项目经验";
            string strEduExp = "教育经历";
            string strZS = "证书";
            string strYyNl = "语言能力";
            string strITJnStr = "IT技能";
            string strPxjlStr = "培训经历";
            //当没有基本信息时，检测姓名关键字
            if (cls_BaseInfo.GetMatchIndex(StrBase, getTxt) < 0)
            {
                cls_BaseInfo.GetMatchIndex("个人信息", getTxt);
            }
            //定义存储关键字 的数组
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            //匹配 -姓名-
            string A0101Str = "姓名";
            //匹配 -性别-
            string A0102Str = "性别";
            //匹配 -居住地-
            string A0117Str = "居住地";
            //匹配 -工作年限-
            string A0165Str = "工作年限";
            //匹配 -户口-
            string A0177Str = "户口";
            //匹配 -目前年薪-
            string A0269Str = "目前年薪";
            //匹配 -地址-
            string A0115Str = "地址";
            //匹配 -邮编-
            string A0120Str = "邮编";
            //匹配 -家庭电话-
            string A0123Str = "家庭电话";
            //匹配 -移动电话-
            string A0113Str = "移动电话";
            //匹配 -个人主页-
            string A0130Str = "个人主页";
            //匹配 -公司电话-
            string A0128Str = "公司电话";
            //匹配 -传呼机-
            string A0127Str = "传呼机";
            //匹配 -证件类型-
            string A0185Str = "证件类型";
            //匹配 -证件号-
            string A0107Str = "证件号";
            //匹配 -毕业学校-
            string A0155Str = "毕业学校";
            //匹配 -学历-
            string A0134Str = "学历";
            //匹配 -联系电话-
            string A0115PhoneStr = "联系电话";
            //匹配 -年龄-
            string A0107ComNoStr = "年龄";
            //匹配 -工作类型-
            string F4Str = "工作类型";
            //匹配 -教育程度-
            string FlagEduStr = "教育程度";
            //匹配 -期望职位-
            string A0177ExaStr = "期望职位";
            //匹配 -期望薪资-
            string A0177WBStr = "期望薪资";
            //匹配 -期望工作地点-
            string A0177AreaStr = "期望工作地点";
            //匹配 -期望行业-
            string A0177EmpStr = "期望行业";
            //匹配 -职业专长-
            string A0177EmpExpStr = "职业专长";
            //匹配 -电子邮箱-
            string A0187AStr = "电子邮箱";
            //匹配 -电话-
            string A0187PhoneStr = "电话";
            //匹配 -求职意向-
            string F3Str = "求职意向";
            //匹配 -到岗所需时间-
            string daogang = "到岗所需时间";
            //匹配 -出生日期-
            string brithDate = "出生日期";
            string xianzhuzhi = "现住址";
            // 目前所在地 is the third residence source, after 居住地 and 现住址.
            string muqianSzdStr = "目前所在地";
            string zhuanye = "专业";
            string chushengNianyue = "出生年月";
            string chushenNianyue_02 = "出身年月";
            string workExp = "工作经验";
            string xueweiProject = "学历以及专业";
            string emailStr = "E-mail";
            string Old_ancestralStr = "原籍";
            string politStr = "政治面貌";
            string edStr = "民族";
            string gradeSchoolStr = "毕业院校";
            string selEvaluationStr = "自我评价";
            string eduBegStr = "教育背景";
            string edExpStr = "教育经历";
            string proExpStr = "项目经验";
            string fovLanStr = "语言能力";
            string xianjuzhudiStr = "现居住地";
            string shoujihaoStr = "手机";
            string email2Str = "Email";
            string ITSkillsStr = "IT技能";
            string emailTitStr = "电子邮件";
            string specialitySkillsStr = "特长技能";
            string jiguanStr = "籍贯";
            string xiwangHyStr = "希望行业";
            string mubiaoDidanStr = "目标地点";
            string xiwangGzStr = "期望工资";
            string mubiaoZhinengStr = "目标职能";
            string xiwangXinjinStr = "期望薪金";
            string englishSPs = "英语水平";
            string techSpecialityStr = "技术特长";
            string workExpStr = "工作经历";
            string guojiStr = "国籍";
            string hukouDidanStr = "户口所在地";
            string HYStutusStr = "婚姻状况";
            string jyPxStr = "教育培训";
            string lianxifsStr = "联系方式";
            string suozaidqStr = "所在地区";
            string jiankStr = "健康状况";
            string hunYStr = "婚否";
            string heightStr = "身高";
            string hukouStr = "户籍";
            string xiwangZnStr = "希望职能";

            //为了防止 出现性别 之后的 姓名 故检查 2开头的日期部分
            int strDate2Index = cls_BaseInfo.GetMatchIndex(@"[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}", getTxt);

            //20-1姓名
            int A0101Index = cls_BaseInfo.GetMatchIndex(A0101Str, getTxt);
            // List entries are built exactly as in the first overload. Only the label set differs,
            // so for the same text a field can end at a different place here than there.
            al.Add(new FlagItem(A0101Index, A0101Str));
            //20-2性别
            int A0102Index = cls_BaseInfo.GetMatchIndex(A0102Str, getTxt);
            al.Add(new FlagItem(A0102Index, A0102Str));
            //20-3居住地
            int A0117Index = cls_BaseInfo.GetMatchIndex(A0117Str, getTxt);
            al.Add(new FlagItem(A0117Index, A0117Str));
            //20-4工作年限
            int A0165Index = cls_BaseInfo.GetMatchIndex(A0165Str, getTxt);
            al.Add(new FlagItem(A0165Index, A0165Str));
            //20-5户口
            int A0177Index = cls_BaseInfo.GetMatchIndex(A0177Str, getTxt);
            al.Add(new FlagItem(A0177Index, A0177Str));
            //20-6目前年薪
            int A0269Index = cls_BaseInfo.GetMatchIndex(A0269Str, getTxt);
            al.Add(new FlagItem(A0269Index, A0269Str));
            //20-7地址
            int A0115Index = cls_BaseInfo.GetMatchIndex(A0115Str, getTxt);
            al.Add(new FlagItem(A0115Index, A0115Str));
            //20-8邮编
            int A0120Index = cls_BaseInfo.GetMatchIndex(A0120Str, getTxt);
            al.Add(new FlagItem(A0120Index, A0120Str));
            //20-9移动电话
            int A0113Index = cls_BaseInfo.GetMatchIndex(A0113Str, getTxt);
            al.Add(new FlagItem(A0113Index, A0113Str));
            //20-10家庭电话
            int A0123Index = cls_BaseInfo.GetMatchIndex(A0123Str, getTxt);
            al.Add(new FlagItem(A0123Index, A0123Str));
            //20-11个人主页
            int A0130Index = cls_BaseInfo.GetMatchIndex(A0130Str, getTxt);
            al.Add(new FlagItem(A0130Index, A0130Str));
            //20-12公司电话
            int A0128Index = cls_BaseInfo.GetMatchIndex(A0128Str, getTxt);
            al.Add(new FlagItem(A0128Index, A0128Str));
            //20-13传呼机
            int A0127Index = cls_BaseInfo.GetMatchIndex(A0127Str, getTxt);
            al.Add(new FlagItem(A0127Index, A0127Str));
            //20-14证件类型
            int A0185Index = cls_BaseInfo.GetMatchIndex(A0185Str, getTxt);
            al.Add(new FlagItem(A0185Index, A0185Str));
            //20-15证件号
            int A0107Index = cls_BaseInfo.GetMatchIndex(A0107Str, getTxt);
            al.Add(new FlagItem(A0107Index, A0107Str));
            //20-16毕业学校
            int A0155Index = cls_BaseInfo.GetMatchIndex(A0155Str, getTxt);
            al.Add(new FlagItem(A0155Index, A0155Str));
            //20-17学历
            int A0134Index = cls_BaseInfo.GetMatchIndex(A0134Str, getTxt);
            al.Add(new FlagItem(A0134Index, A0134Str));
            //20-18联系电话
            int A0115PhoneIndex = cls_BaseInfo.GetMatchIndex(A0115PhoneStr, getTxt);
            al.Add(new FlagItem(A0115PhoneIndex, A0115PhoneStr));
            //20-19年龄
            int A0107ComNoIndex = cls_BaseInfo.GetMatchIndex(A0107ComNoStr, getTxt);
            al.Add(new FlagItem(A0107ComNoIndex, A0107ComNoStr));
            //20-20工作类型
            int F4Index = cls_BaseInfo.GetMatchIndex(F4Str, getTxt);
            al.Add(new FlagItem(F4Index, F4Str));
            //20-21教育程度
            int FlagEduIndex = cls_BaseInfo.GetMatchIndex(FlagEduStr, getTxt);
            al.Add(new FlagItem(FlagEduIndex, FlagEduStr));
            //20-22期望职位
            int A0177ExaIndex = cls_BaseInfo.GetMatchIndex(A0177ExaStr, getTxt);
            al.Add(new FlagItem(A0177ExaIndex, A0177ExaStr));
            //20-23期望薪资
            int A0177WBIndex = cls_BaseInfo.GetMatchIndex(A0177WBStr, getTxt);
            al.Add(new FlagItem(A0177WBIndex, A0177WBStr));
            //20-24期望工作地点
            int A0177AreaIndex = cls_BaseInfo.GetMatchIndex(A0177AreaStr, getTxt);
            al.Add(new FlagItem(A0177AreaIndex, A0177AreaStr));
            //20-25期望行业
            int A0177EmpIndex = cls_BaseInfo.GetMatchIndex(A0177EmpStr, getTxt);
            al.Add(new FlagItem(A0177EmpIndex, A0177EmpStr));
            //20-26职业专长
            int A0177EmpExpIndex = cls_BaseInfo.GetMatchIndex(A0177EmpExpStr, getTxt);
            al.Add(new FlagItem(A0177EmpExpIndex, A0177EmpExpStr));
            //20-27电子邮箱
            int A0187AIndex = cls_BaseInfo.GetMatchIndex(A0187AStr, getTxt);
            al.Add(new FlagItem(A0187AIndex, A0187AStr));
            //20-28电话
            int A0187PhoneIndex = cls_BaseInfo.GetMatchIndex(A0187PhoneStr, getTxt);
            al.Add(new FlagItem(A0187PhoneIndex, A0187PhoneStr));
            //20-29求职意向
            int F3Index = cls_BaseInfo.GetMatchIndex(F3Str, getTxt);
            al.Add(new FlagItem(F3Index, F3Str));
            //20-30到岗所需时间
            int daogangIndex = cls_BaseInfo.GetMatchIndex(daogang, getTxt);
            al.Add(new FlagItem(daogangIndex, daogang));
            //20-31出生日期
            int brithDateIndex = cls_BaseInfo.GetMatchIndex(brithDate, getTxt);
            al.Add(new FlagItem(brithDateIndex, brithDate));
            //20-32现住址
            int xianzhuzhiIndex = cls_BaseInfo.GetMatchIndex(xianzhuzhi, getTxt);
            al.Add(new FlagItem(xianzhuzhiIndex, xianzhuzhi));
            //20-32目前所在地
            int muqianSzdIndex = cls_BaseInfo.GetMatchIndex(muqianSzdStr, getTxt);
            // 目前所在地 is placed in the list right after 现住址, so it also ends other values.
            al.Add(new FlagItem(muqianSzdIndex, muqianSzdStr));
            //20-32专业
            int zhuanyeIndex = cls_BaseInfo.GetMatchIndex(zhuanye, getTxt);
            al.Add(new FlagItem(zhuanyeIndex, zhuanye));
            //20-33出生年月
            int chushengNianyueIndex = cls_BaseInfo.GetMatchIndex(chushengNianyue, getTxt);
            al.Add(new FlagItem(chushengNianyueIndex, chushengNianyue));
            //20-34出生年月
            int chushenNianyue_02Index = cls_BaseInfo.GetMatchIndex(chushenNianyue_02, getTxt);
            al.Add(new FlagItem(chushenNianyue_02Index, chushenNianyue_02));
            //20-36学历以及专业
            int xueweiProjectIndex = cls_BaseInfo.GetMatchIndex(xueweiProject, getTxt);
            al.Add(new FlagItem(xueweiProjectIndex, xueweiProject));
            //20-37E-mail
            int emailStrIndex = cls_BaseInfo.GetMatchIndex(emailStr, getTxt);
            al.Add(new FlagItem(emailStrIndex, emailStr));
            //20-38原籍
            int Old_ancestralStrIndex = cls_BaseInfo.GetMatchIndex(Old_ancestralStr, getTxt);
            al.Add(new FlagItem(Old_ancestralStrIndex, Old_ancestralStr));
            //20-39政治面貌
            int politStrIndex = cls_BaseInfo.GetMatchIndex(politStr, getTxt);
            al.Add(new FlagItem(politStrIndex, politStr));
            //20-39民族
            int edStrIndex = cls_BaseInfo.GetMatchIndex(edStr, getTxt);
            al.Add(new FlagItem(edStrIndex, edStr));
            //20-40毕业院校
            int gradeSchoolStrIndex = cls_BaseInfo.GetMatchIndex(gradeSchoolStr, getTxt);
            al.Add(new FlagItem(gradeSchoolStrIndex, gradeSchoolStr));
            //20-41自我评价
            int selEvaluationStrIndex = cls_BaseInfo.GetMatchIndex(selEvaluationStr, getTxt);
            al.Add(new FlagItem(selEvaluationStrIndex, selEvaluationStr));
            //20-42教育背景
            int eduBegStrIndex = cls_BaseInfo.GetMatchIndex(eduBegStr, getTxt);
            al.Add(new FlagItem(eduBegStrIndex, eduBegStr));
            //20-43教育经历
            int edExpStrIndex = cls_BaseInfo.GetMatchIndex(edExpStr, getTxt);
            al.Add(new FlagItem(edExpStrIndex, edExpStr));
            //20-44项目经验
            int proExpStrIndex = cls_BaseInfo.GetMatchIndex(proExpStr, getTxt);
            al.Add(new FlagItem(proExpStrIndex, proExpStr));
            //20-45语言能力
            int fovLanIndex = cls_BaseInfo.GetMatchIndex(fovLanStr, getTxt);
            al.Add(new FlagItem(fovLanIndex, fovLanStr));
            //20-46现居住地
            int xianjuzhudiIndex = cls_BaseInfo.GetMatchIndex(xianjuzhudiStr, getTxt);
            al.Add(new FlagItem(xianjuzhudiIndex, xianjuzhudiStr));
            //20-47手机
            int shoujihaoIndex = cls_BaseInfo.GetMatchIndex(shoujihaoStr, getTxt);
            al.Add(new FlagItem(shoujihaoIndex, shoujihaoStr));
            //20-48Email
            int email2Index = getTxt.ToLower().IndexOf("email");
            al.Add(new FlagItem(email2Index, email2Str));
            //20-49IT技能
            int ITSkillsIndex = getTxt.ToLower().IndexOf("it技能");
            al.Add(new FlagItem(ITSkillsIndex, ITSkillsStr));
            //20-50电子邮件
            int emailTitIndex = cls_BaseInfo.GetMatchIndex(emailTitStr, getTxt);
            al.Add(new FlagItem(emailTitIndex, emailTitStr));
            //20-51特长技能
            int specialitySkillsIndex = cls_BaseInfo.GetMatchIndex(specialitySkillsStr, getTxt);
            al.Add(new FlagItem(specialitySkillsIndex, specialitySkillsStr));
            //20-51籍贯
            int jiguanIndex = cls_BaseInfo.GetMatchIndex(jiguanStr, getTxt);
            al.Add(new FlagItem(jiguanIndex, jiguanStr));
            //20-52希望行业
            int xiwangHyIndex = cls_BaseInfo.GetMatchIndex(xiwangHyStr, getTxt);
            al.Add(new FlagItem(xiwangHyIndex, xiwangHyStr));
            //20-53目标地点
            int mubiaoDidanIndex = cls_BaseInfo.GetMatchIndex(mubiaoDidanStr, getTxt);
            al.Add(new FlagItem(mubiaoDidanIndex, mubiaoDidanStr));
            //20-54期望工资
            int xiwangGzIndex = cls_BaseInfo.GetMatchIndex(xiwangGzStr, getTxt);
            al.Add(new FlagItem(xiwangGzIndex, xiwangGzStr));
            //20-55目标职能
            int mubiaoZhinengIndex = cls_BaseInfo.GetMatchIndex(mubiaoZhinengStr, getTxt);
            al.Add(new FlagItem(mubiaoZhinengIndex, mubiaoZhinengStr));
            //20-56期望薪金
            int xiwangXinjinIndex = cls_BaseInfo.GetMatchIndex(xiwangXinjinStr, getTxt);
            al.Add(new FlagItem(xiwangXinjinIndex, xiwangXinjinStr));
            //20-57英语水平
            int englishSPsIndex = cls_BaseInfo.GetMatchIndex(englishSPs, getTxt);
            al.Add(new FlagItem(englishSPsIndex, englishSPs));
            //20-58技术特长
            int techSpecialityIndex = cls_BaseInfo.GetMatchIndex(techSpecialityStr, getTxt);
            al.Add(new FlagItem(techSpecialityIndex, techSpecialityStr));
            //20-59工作经历
            int workExpIndex = -1;
            int workExpBeginIndex = -1;
            // Here only 工作经历 and then 工作经验 are tried before the first dated range. The six
            // alternative headings are searched after the insert, and then across the whole text.
            if (strDate2Index > 0)
            {
                //从日期2开头的日期位置 往前找 '工作经历'
                workExpIndex = getTxt.Substring(0, strDate2Index).LastIndexOf(workExpStr);
                if (workExpIndex == -1)
                {
                    workExpIndex = getTxt.Substring(0, strDate2Index).LastIndexOf("工作经验");

                }
                // The begin index copies the heading found before the date, or -1 when neither
                // heading precedes it.
                workExpBeginIndex = workExpIndex;
            }
            if (workExpIndex == -1)
            {
                workExpIndex = getTxt.LastIndexOf(workExpStr);
            }
            al.Add(new FlagItem(workExpIndex, workExpStr));
            //若workExpBeginIndex为-1，则从求职意向之后查找工作经验
            if (workExpBeginIndex == -1)
            {
                // The same rule as in the first overload applies: the first 工作经验 after the
                // intention section, else the last one in the text.
                if (F3Index > 0)
                {
                    workExpBeginIndex = getTxt.IndexOf(workExp, F3Index);
                    al.Add(new FlagItem(workExpBeginIndex, workExp));
                }
                else
                {
                    workExpBeginIndex = getTxt.LastIndexOf(workExp);
                    al.Add(new FlagItem(workExpBeginIndex, workExp));
                }
            }

            //20-60国籍
            int guojiIndex = cls_BaseInfo.GetMatchIndex(guojiStr, getTxt);
            al.Add(new FlagItem(guojiIndex, guojiStr));
            //20-61户口所在地
            int hukouDidanIndex = cls_BaseInfo.GetMatchIndex(hukouDidanStr, getTxt);
            al.Add(new FlagItem(hukouDidanIndex, hukouDidanStr));
            //20-62婚姻状况
            int HYStutusIndex = cls_BaseInfo.GetMatchIndex(HYStutusStr, getTxt);
            al.Add(new FlagItem(HYStutusIndex, HYStutusStr));
            //20-63教育培训
            int jyPxIndex = cls_BaseInfo.GetMatchIndex(jyPxStr, getTxt);
            al.Add(new FlagItem(jyPxIndex, jyPxStr));
            //20-68联系方式
            int lianxifsIndex = cls_BaseInfo.GetMatchIndex(lianxifsStr, getTxt);
            al.Add(new FlagItem(lianxifsIndex, lianxifsStr));
            //20-69所在地区
            int suozaidqIndex = cls_BaseInfo.GetMatchIndex(suozaidqStr, getTxt);
            al.Add(new FlagItem(suozaidqIndex, suozaidqStr));
            //20-70健康状况
            int jiankIndex = cls_BaseInfo.GetMatchIndex(jiankStr, getTxt);
            al.Add(new FlagItem(jiankIndex, jiankStr));
            //20-64婚否
            int hunYIndex = cls_BaseInfo.GetMatchIndex(hunYStr, getTxt);
            al.Add(new FlagItem(hunYIndex, hunYStr));
            //20-65身高
            int heightIndex = cls_BaseInfo.GetMatchIndex(heightStr, getTxt);
            al.Add(new FlagItem(heightIndex, heightStr));
            //20-66户籍
            int hukouIndex = cls_BaseInfo.GetMatchIndex(hukouStr, getTxt);
            al.Add(new FlagItem(hukouIndex, hukouStr));
            //20-67希望职能
            int xiwangZnIndex = cls_BaseInfo.GetMatchIndex(xiwangZnStr, getTxt);
            al.Add(new FlagItem(xiwangZnIndex, xiwangZnStr));

            //-----------------------------------抽取简历信息

            string Str_Male = "男";
            string Str_Female = "女";
            int Int_Male = cls_BaseInfo.GetMatchIndex(Str_Male, getTxt);
            int Int_Female = cls_BaseInfo.GetMatchIndex(Str_Female, getTxt);
            string Str_Sex = "";
            // The sex rules are identical to the first overload, including the adjusted
            // A0102Index.
            if (Int_Male > 0 && Int_Female == -1)
            {
                Str_Sex = Str_Male;
                A0102Index = Int_Male - A0102Str.Length;
            }
            else if (Int_Female > 0 && Int_Male == -1)
            {
                Str_Sex = Str_Female;
                A0102Index = Int_Female - A0102Str.Length;
            }
            else if (Int_Male != -1 && Int_Female != -1 && Int_Male < Int_Female)
            {
                Str_Sex = "男";
            }
            else if (Int_Male != -1 && Int_Female != -1 && Int_Female < Int_Male)
            {
                Str_Sex = "女";
            }
            else if (cls_BaseInfo.GetMatchIndex("先生", getTxt) > 0)
            {
                Str_Sex = "男";
            }
            else if (cls_BaseInfo.GetMatchIndex("小姐", getTxt) > 0)
            {
                Str_Sex = "女";
            }
            //抽取姓名
            string A0101Txt = "";
            // The name comes only from a 姓名 label here and is cut to at most three characters
            // whichever label follows. Without the label the name stays empty, and the duplicate
            // check falls back to a subject-based query.
            if (A0101Index >= 0)
            {

                int nextLabelIndex = 1000000;
                string Flag20_Value = "";
                foreach (FlagItem item in al)
                {
                    if (item.Index > A0101Index && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                        Flag20_Value = item.Value;
                    }
                }
                // The same guard as elsewhere: without a later label, the sentinel length keeps
                // the name empty.
                if (getTxt.Length > (nextLabelIndex - A0101Index - A0101Str.Length))
                {
                    A0101Txt = getTxt.Substring(A0101Index + A0101Str.Length, (nextLabelIndex - A0101Index - A0101Str.Length)).Replace("：", "").Replace(":", "");
                }
                if (A0101Txt.Length > 3 && Flag20_Value != "性别")
                {
                    A0101Txt = A0101Txt.Substring(0, 3);
                }
                else if (A0101Txt.Length > 3)
                {
                    A0101Txt = A0101Txt.Substring(0, 3);
                }
            }
            // A0117TXT is inserted empty into A0125, which the update later sets to the row's ID.
            string A0117TXT = "";
            //抽取居住地
            string A0112TXT = "";
            // The residence is read after 居住地 with 地址 excluded, and only when a real later label
            // exists.
            if (A0117Index > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > A0117Index && item.Index < nextLabelIndex && item.Value != "地址")
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0112TXT = getTxt.Substring(A0117Index + A0117Str.Length, (nextLabelIndex - A0117Index - A0117Str.Length)).Replace("：", "").Replace(":", "");
                }
            }
            else if (xianzhuzhiIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > xianzhuzhiIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0112TXT = getTxt.Substring(xianzhuzhiIndex + xianzhuzhi.Length, (nextLabelIndex - xianzhuzhiIndex - xianzhuzhi.Length)).Replace("：", "").Replace(":", "");
                }
            }
            else if (muqianSzdIndex > 0)
            {
                // 目前所在地 is consulted only when neither 居住地 nor 现住址 exists.
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > muqianSzdIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0112TXT = getTxt.Substring(muqianSzdIndex + muqianSzdStr.Length, (nextLabelIndex - muqianSzdIndex - muqianSzdStr.Length)).Replace("：", "").Replace(":", "");
                }
            }
            // As in the first overload, a residence over 50 characters keeps only its first two
            // characters. There is no GetA0112 fallback here.
            if (A0112TXT.Length > 50)
            {
                A0112TXT = A0112TXT.Substring(0, 2);
            }
            string A0117TXT_02 = "";
            //出生年月
            if (brithDateIndex > 0)
            {
                // The birth labels are tried in order, without 生日：. Each requires a real later
                // label.
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > brithDateIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0117TXT_02 = getTxt.Substring(brithDateIndex + brithDate.Length, (nextLabelIndex - brithDateIndex - brithDate.Length)).Replace("：", "").Replace(":", "");
                }
            }
            else if (chushengNianyueIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > chushengNianyueIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0117TXT_02 = getTxt.Substring(chushengNianyueIndex + chushengNianyue.Length, (nextLabelIndex - chushengNianyueIndex - chushengNianyue.Length)).Replace("：", "").Replace(":", "");
                }
            }
            else if (chushenNianyue_02Index > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > chushenNianyue_02Index && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0117TXT_02 = getTxt.Substring(chushenNianyue_02Index + chushenNianyue_02.Length, (nextLabelIndex - chushenNianyue_02Index - chushenNianyue_02.Length)).Replace("：", "").Replace(":", "");
                }
            }
            else if (A0107ComNoIndex > 0)
            {
                // With only an age label, the last two characters of 年龄, optional colon and two
                // digits become the value.
                Regex r = new Regex(@"年龄[：:]{0,1}[0-9]{2}");
                A0117TXT_02 = r.Match(getTxt).Groups[0].Value;
                if (A0117TXT_02.Trim() != "")
                {
                    A0117TXT_02 = A0117TXT_02.Substring(A0117TXT_02.Length - 2, 2);
                }
            }
            else
            {
                // With no birth or age label, getBirthForOther searches the whole text.
                A0117TXT_02 = cls_BaseInfo.getBirthForOther(getTxt);
            }

            // Birth text is cut to 12 characters, as in the first overload.
            if (A0117TXT_02.Length > 12)
            {
                A0117TXT_02 = A0117TXT_02.Substring(0, 12);
            }
            //判断是否为原简历
            string getphone = "";

            //添加手机号get

            getphone = Getphone51job(getTxt);


            // The mobile number here is the first pattern match anywhere in the text, not one
            // searched from the sex position.
            THRDAL cmdb = new THRDAL();
            // With name, sex and birth text all present, a match on those three columns marks a
            // duplicate. Otherwise a query keyed on the subject is used.
            if (A0101Txt.Trim() != "" && Str_Sex.Trim() != "" && A0117TXT_02.Trim() != "")
            {
                string cmds = "";
                // The values are compared for exact equality with the stored A0101, A0102 and
                // A0103, so a birth text that differs only in formatting does not match.
                cmds = "select ID from ZPResumeInfo where A0101='" + A0101Txt.Replace("'", "''") + "' and A0102='" + Str_Sex + "' and A0103='" + A0117TXT_02.Replace("'", "''") + "'";
                object obj = cmdb.ExecuteScalar(cmds);
                if (obj != null)
                {
                    SameResume = true;
                    // The first column of the first row returned is the stored ID.
                    SameResumeID = int.Parse(obj.ToString());
                    return true;
                }
            }
            else
            {
                // The subject must match exactly. Name, phone and birth text narrow the query only
                // when they are non-empty.
                string cmdssql = "";
                cmdssql = "select ID from ZPResumeInfo where subject='" + subject.Replace("'", "''") + "' ";
                if (A0101Txt != "")
                {
                    cmdssql = cmdssql + " and A0101='" + A0101Txt.Replace("'", "''") + "'";
                }
                if (getphone.Trim() != "")
                {
                    // The phone is trimmed but not quote-doubled. Getphone51job returns only
                    // digits, so it contains no quote.
                    cmdssql = cmdssql + " and A0118='" + getphone.Trim() + "'";
                }
                if (A0117TXT_02 != "")
                {
                    cmdssql = cmdssql + " and A0103='" + A0117TXT_02.Replace("'", "''") + "'";
                }
                // Any returned ID marks a duplicate. A null result means no stored résumé matched
                // and parsing continues.
                object objmd = cmdb.ExecuteScalar(cmdssql);
                if (objmd != null)
                {
                    SameResume = true;
                    SameResumeID = int.Parse(objmd.ToString());
                    return true;
                }
            }

            //抽取婚否
            string F3 = "";
            // Marital status is read only for new résumés, 未婚 before 已婚.
            if (getTxt.IndexOf("未婚") > 0)
            {
                F3 = "未婚";
            }
            else if (getTxt.IndexOf("已婚") > 0)
            {
                F3 = "已婚";
            }
            string getEmail = "";
            // The email is searched from the 姓名 label onward, or in the whole text when that label
            // is missing or at position 0.
            if (A0101Index > 0)
            {

                getEmail = cls_BaseInfo.getEmail(getTxt.Substring(A0101Index, getTxt.Length - A0101Index));
            }
            else
            {
                getEmail = cls_BaseInfo.getEmail(getTxt);
            }
            if (getEmail != "")
            {
                // Only lowercasing is applied here, without the .comm correction of the other
                // methods.
                getEmail = getEmail.ToLower();
                if (getEmail.IndexOf("电子邮件") >= 0)
                {
                    int emailindex = getEmail.IndexOf("电子邮件");
                    getEmail = getEmail.Substring(emailindex + 4, getEmail.Length - emailindex - 4);
                }
                else if (getEmail.IndexOf("邮箱") >= 0)
                {
                    int emailindex = getEmail.IndexOf("邮箱");
                    getEmail = getEmail.Substring(emailindex + 2, getEmail.Length - emailindex - 2);

                }
                else if (getEmail.IndexOf("e-mail") >= 0)
                {
                    int emailindex = getEmail.IndexOf("e-mail");
                    getEmail = getEmail.Substring(emailindex + 6, getEmail.Length - emailindex - 6);
                }
                if (getEmail.Length > 100)
                {
                    getEmail = getEmail.Substring(0, 100);
                }
            }
            //抽取工作年限
            string F21 = "";
            // Work years follow the same three-step order as the first overload.
            F21 = GetnianxianJob(getTxt);
            if (F21.Trim() == "")
            {
                if (A0165Index > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0165Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        F21 = getTxt.Substring(A0165Index + A0165Str.Length, (nextLabelIndex - A0165Index - A0165Str.Length)).Replace("：", "").Replace(":", "");
                        if (F21.Length > 50)
                        {
                            F21 = F21.Substring(0, 49);
                        }
                    }
                }
            }
            if (F21.Trim() == "")
            {

                string[] jbb = { "在读学生", "应届毕业生", "一年以上", "二年以上", "三年以上", "五年以上", "八年以上", "十年以上", "一年半", "一年", "二年半", "二年", "三年半", "三年", "四年半", "四年", "五年半", "五年", "半年", "1年以上", "2年以上", "3年以上" };
                for (int im = 0; im < jbb.Length; im++)
                {
                    if (cls_BaseInfo.GetMatchIndex(jbb[im].ToString(), getTxt) > 0)
                    {
                        F21 = jbb[im].Trim().ToString();
                        break;
                    }
                }
            }

            string F16 = "";
            string F4 = "";
            //目前年薪
            if (A0269Index > 0)
            {
                // The current salary rule is unchanged: read to the next label and cut to 50
                // characters.
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > A0269Index && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if ((nextLabelIndex - A0269Index - A0269Str.Length) < getTxt.Length)
                {
                    F16 = getTxt.Substring(A0269Index + A0269Str.Length, (nextLabelIndex - A0269Index - A0269Str.Length)).Replace("：", "").Replace(":", "");
                    if (F16.Length > 50)
                    {
                        F16 = F16.Substring(0, 50);
                    }
                }
            }
            //教育背景
            F4 = "";
            // The education section rules match the first overload: three headings in order and
            // the same exclusions.
            if (eduBegStrIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > eduBegStrIndex && item.Index < nextLabelIndex && item.Value != "专业" && item.Value != "毕业院校")
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if ((nextLabelIndex - eduBegStrIndex - eduBegStr.Length) < getTxt.Length)
                {
                    F4 = getTxt.Substring(eduBegStrIndex + eduBegStr.Length, (nextLabelIndex - eduBegStrIndex - eduBegStr.Length)).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    F4 = getTxt.Substring(eduBegStrIndex + eduBegStr.Length, (getTxt.Length - eduBegStrIndex - eduBegStr.Length)).Replace("'", "''");
                    if (F4.Length > 400)
                    {
                        F4 = F4.Substring(0, 400);
                    }
                }

            }
            else if (edExpStrIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {

                    if (item.Index > edExpStrIndex && item.Index < nextLabelIndex && item.Value != "专业")
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if ((nextLabelIndex - edExpStrIndex - edExpStr.Length) < getTxt.Length)
                {
                    F4 = getTxt.Substring(edExpStrIndex + edExpStr.Length, (nextLabelIndex - edExpStrIndex - edExpStr.Length)).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    F4 = getTxt.Substring(edExpStrIndex + edExpStr.Length, (getTxt.Length - edExpStrIndex - edExpStr.Length)).Replace("'", "''");
                    if (F4.Length > 400)
                    {
                        F4 = F4.Substring(0, 400);
                    }
                }

            }
            else if (jyPxIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {

                    if (item.Index > jyPxIndex && item.Index < nextLabelIndex && item.Value != "专业")
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if ((nextLabelIndex - jyPxIndex - jyPxStr.Length) < getTxt.Length)
                {
                    F4 = getTxt.Substring(jyPxIndex + jyPxStr.Length, (nextLabelIndex - jyPxIndex - jyPxStr.Length)).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    F4 = getTxt.Substring(jyPxIndex + jyPxStr.Length, (getTxt.Length - jyPxIndex - jyPxStr.Length)).Replace("'", "''");
                    if (F4.Length > 400)
                    {
                        F4 = F4.Substring(0, 400);
                    }
                }

            }
            // Quotes are doubled for the A0110 literal in the update statement.
            F4 = F4.Replace("'", "''");
            //抽取学历
            string F20ST = "";
            if (F4 != "")
            {
                // The degree comes from the education section first, then from the whole text.
                F20ST = cls_BaseInfo.getXueLiWgx2(F4);
            }
            if (F20ST == "" || F20ST == "未填写")
            {
                F20ST = cls_BaseInfo.getXueLiWgx2(getTxt);
            }
            if (F20ST == "" || F20ST == "未填写")
            {
                // Unlike the first overload, the 学历以及专业 span is guarded by length rather than by
                // requiring a real later label.
                if (xueweiProjectIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > xueweiProjectIndex && item.Index < nextLabelIndex && item.Value != zhuanye)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - xueweiProjectIndex - xueweiProject.Length) < getTxt.Length)
                    {
                        F20ST = getTxt.Substring(xueweiProjectIndex + xueweiProject.Length, (nextLabelIndex - xueweiProjectIndex - xueweiProject.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (A0134Index > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > A0134Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - A0134Index - A0134Str.Length) < getTxt.Length)
                    {
                        F20ST = getTxt.Substring(A0134Index + A0134Str.Length, (nextLabelIndex - A0134Index - A0134Str.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                if (F20ST.Length > 20)
                {
                    F20ST = "";
                }
            }
            string A0116 = "";
            string A0111 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The 移动电话 label is used only when the regex found nothing and a real later label
            // exists.
            if (A0113Index > 0 && getphone.Trim() == "")
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > A0113Index && item.Index < nextLabelIndex && item.Value != "电话")
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    getphone = getTxt.Substring(A0113Index + A0113Str.Length, (nextLabelIndex - A0113Index - A0113Str.Length)).Replace("：", "").Replace(":", "");
                }
            }
            // The contact-label fallbacks run only when none of 移动电话, 家庭电话 or 公司电话 was found at
            // all and the phone is still empty.
            if (A0113Index == -1 && A0123Index == -1 && A0128Index == -1 && getphone.Trim() == "")
            {
                if (A0115PhoneIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > A0115PhoneIndex && item.Index < nextLabelIndex && item.Value != A0187PhoneStr)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || (nextLabelIndex - A0115PhoneIndex - A0115PhoneStr.Length) > getTxt.Length)
                    {
                        getphone = getTxt.Substring(A0115PhoneIndex + A0115PhoneStr.Length, Math.Min(8, getTxt.Length - A0115PhoneIndex - A0115PhoneStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        getphone = getTxt.Substring(A0115PhoneIndex + A0115PhoneStr.Length, (nextLabelIndex - A0115PhoneIndex - A0115PhoneStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (A0187PhoneIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > A0187PhoneIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || (nextLabelIndex - A0187PhoneIndex - A0187PhoneStr.Length) > getTxt.Length)
                    {
                        getphone = getTxt.Substring(A0187PhoneIndex + A0187PhoneStr.Length, Math.Min(8, getTxt.Length - A0187PhoneIndex - A0187PhoneStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        getphone = getTxt.Substring(A0187PhoneIndex + A0187PhoneStr.Length, (nextLabelIndex - A0187PhoneIndex - A0187PhoneStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (shoujihaoIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > shoujihaoIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || (nextLabelIndex - shoujihaoIndex - shoujihaoStr.Length) > getTxt.Length)
                    {
                        getphone = getTxt.Substring(shoujihaoIndex + shoujihaoStr.Length, Math.Min(11, getTxt.Length - shoujihaoIndex - shoujihaoStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        getphone = getTxt.Substring(shoujihaoIndex + shoujihaoStr.Length, (nextLabelIndex - shoujihaoIndex - shoujihaoStr.Length)).Replace("：", "").Replace(":", "");
                    }

                }
                // A fallback phone over 40 characters is cut to its first 30. This overload has no
                // rule that keeps an 11-digit prefix.
                if (getphone.Length > 40)
                {
                    getphone = getphone.Substring(0, 30);
                }
            }
            // Non-Latin-1 characters and Latin letters are stripped from whatever phone value
            // exists, including one found by the regex.
            getphone = System.Text.RegularExpressions.Regex.Replace(getphone, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");

            //抽取户口

            string B70 = "";
            // The hukou rules follow the first overload, including the 4-character read when no
            // usable later label exists.
            if (hukouDidanIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > hukouDidanIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }

                if (nextLabelIndex == 1000000 || (nextLabelIndex - hukouDidanIndex - hukouDidanStr.Length) > getTxt.Length || (nextLabelIndex - hukouDidanIndex - hukouDidanStr.Length) < 0)
                {
                    B70 = getTxt.Substring(hukouDidanIndex + hukouDidanStr.Length, Math.Min(4, getTxt.Length - hukouDidanIndex - hukouDidanStr.Length)).Replace("：", "").Replace(":", "");
                }
                else
                {
                    B70 = getTxt.Substring(hukouDidanIndex + hukouDidanStr.Length, (nextLabelIndex - hukouDidanIndex - hukouDidanStr.Length)).Replace("：", "").Replace(":", "");
                }
            }
            else if (A0177Index > 0 && A0177Index > A0101Index)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > A0177Index && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    B70 = getTxt.Substring(A0177Index + A0177Str.Length, (nextLabelIndex - A0177Index - A0177Str.Length)).Replace("：", "").Replace(":", "");
                }
            }
            else if (Old_ancestralStrIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > Old_ancestralStrIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    B70 = getTxt.Substring(Old_ancestralStrIndex + Old_ancestralStr.Length, (nextLabelIndex - Old_ancestralStrIndex - Old_ancestralStr.Length)).Replace("：", "").Replace(":", "");
                }
            }
            else if (jiguanIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > jiguanIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    B70 = getTxt.Substring(jiguanIndex + jiguanStr.Length, (nextLabelIndex - jiguanIndex - jiguanStr.Length)).Replace("：", "").Replace(":", "");
                }
            }
            else if (hukouIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > hukouIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    B70 = getTxt.Substring(hukouIndex + hukouStr.Length, (nextLabelIndex - hukouIndex - hukouStr.Length)).Replace("：", "").Replace(":", "");
                }
            }


            if (B70.Length > 100)
            {
                B70 = B70.Substring(0, 2);
            }


            //生成将要插入的字段
            ValueSQL = "'" + A0101Txt.Replace("'", "''") + "','" + Str_Sex + "','" + A0117TXT_02.Replace("'", "''") + "','" + A0112TXT.Replace("'", "''") + "','" + F16.Replace("'", "''") + "'";
            // The personal literals are built the same way as in the first overload and in the
            // same column order.
            ValueSQL = ValueSQL + ",'','" + getEmail.Replace("'", "''") + "','" + A0116 + "','" + A0111 + "','" + getphone.Replace("'", "''") + "'";
            TxtTitleSQL = ValueSQL + ",'" + F21.Replace("'", "''") + "','" + B70.Replace("'", "''") + "','" + A0117TXT + "','" + F20ST.Replace("'", "''") + "'";



            // A0201 stays empty for the insert. The post-insert update fills it from the work
            // text.
            string A0201 = "";
            if (mubiaoZhinengIndex < 0)
            {
                mubiaoZhinengIndex = cls_BaseInfo.GetMatchIndex("寻求职位", getTxt);
            }
            string E03z1 = "";//意向
            string E03z9 = "";//工作地
            string str_seek = "";//薪金
            string F2 = "";//行业
            // This overload fills the industry F2 from 希望行业. The 期望行业 branch below runs only when
            // 希望行业 is absent.
            if (xiwangHyIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > xiwangHyIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    F2 = getTxt.Substring(xiwangHyIndex + xiwangHyStr.Length, (nextLabelIndex - xiwangHyIndex - xiwangHyStr.Length)).Replace("：", "").Replace(":", "");
                }
            }
            // The work location comes from 目标地点 when a real later label follows it.
            if (mubiaoDidanIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > mubiaoDidanIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    E03z9 = getTxt.Substring(mubiaoDidanIndex + mubiaoDidanStr.Length, (nextLabelIndex - mubiaoDidanIndex - mubiaoDidanStr.Length)).Replace("：", "").Replace(":", "");
                }
            }
            // The salary comes only from 期望工资, cut to 20 characters. There is no 期望月薪： fallback
            // here.
            if (xiwangGzIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > xiwangGzIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    str_seek = getTxt.Substring(xiwangGzIndex + xiwangGzStr.Length, (nextLabelIndex - xiwangGzIndex - xiwangGzStr.Length)).Replace("：", "").Replace(":", "");
                }
                if (str_seek.Length > 20)
                {
                    str_seek = str_seek.Substring(0, 20);
                }
            }
            // The function span must be positive and shorter than the text, as in the first
            // overload.
            if (mubiaoZhinengIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {

                    if (item.Index > mubiaoZhinengIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if ((nextLabelIndex - mubiaoZhinengIndex - mubiaoZhinengStr.Length) > 0 && (nextLabelIndex - mubiaoZhinengIndex - mubiaoZhinengStr.Length) < getTxt.Length)
                {
                    E03z1 = getTxt.Substring(mubiaoZhinengIndex + mubiaoZhinengStr.Length, (nextLabelIndex - mubiaoZhinengIndex - mubiaoZhinengStr.Length)).Replace("：", "").Replace(":", "");
                }
            }
            // 期望行业 is the industry source only when 希望行业 is missing. It is cut to 500 characters.
            if (xiwangHyIndex < 0 && A0177EmpIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > A0177EmpIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000 && (nextLabelIndex - A0177EmpIndex - A0177EmpStr.Length) > 0)
                {
                    F2 = getTxt.Substring(A0177EmpIndex + A0177EmpStr.Length, (nextLabelIndex - A0177EmpIndex - A0177EmpStr.Length)).Replace("：", "").Replace(":", "");
                    if (F2.Length > 500)
                    {
                        F2 = F2.Substring(0, 500);
                    }
                }
            }
            //抽取行业
            if (F2.Length > 500)
            {
                F2 = F2.Substring(0, 300);
            }
            // 期望工作地点 is used only when 目标地点 is absent.
            if (mubiaoDidanIndex < 0 && A0177AreaIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > A0177AreaIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000 && (nextLabelIndex - A0177AreaIndex - A0177AreaStr.Length) > 0)
                {
                    E03z9 = getTxt.Substring(A0177AreaIndex + A0177AreaStr.Length, (nextLabelIndex - A0177AreaIndex - A0177AreaStr.Length)).Replace("：", "").Replace(":", "");
                }
            }
            // A location over 90 characters keeps its first two characters.
            if (E03z9.Length > 90)
            {
                E03z9 = E03z9.Substring(0, 2);
            }
            // 期望职位 is used only when neither 目标职能 nor 寻求职位 was found.
            if (mubiaoZhinengIndex < 0 && A0177ExaIndex > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem item in al)
                {
                    if (item.Index > A0177ExaIndex && item.Index < nextLabelIndex)
                    {
                        nextLabelIndex = item.Index;
                    }
                }
                if (nextLabelIndex != 1000000 && (nextLabelIndex - A0177ExaIndex - A0177ExaStr.Length) > 0)
                {
                    E03z1 = getTxt.Substring(A0177ExaIndex + A0177ExaStr.Length, (nextLabelIndex - A0177ExaIndex - A0177ExaStr.Length)).Replace("：", "").Replace(":", "");
                }
            }
            // Quotes are doubled because E03z1 is concatenated into the insert without its own
            // Replace call.
            E03z1 = E03z1.Replace("'", "''");
            if (E03z1.Length > 100)
            {
                E03z1 = E03z1.Substring(0, 100);
            }


            // This is the start of the only try in this overload. Failures from here on return
            // false rather than propagating.
            THRDAL cmd = new THRDAL();
            try
            {
                string A0100 = "";
                A0100 = getUser;
                string FlagSQL = "";
                ValueSQL = FlagSQL;
                ValueSQL = ValueSQL + "'" + A0201 + "','" + E03z9.Replace("'", "''") + "'";
                ValueSQL = ValueSQL + ",'" + F2.Replace("'", "''") + "','" + E03z1 + "','" + str_seek.Replace("'", "''") + "'";
                // FlagSQL holds the five intention literals, the personal block and the user for
                // OPName. The remaining five values are appended in the insert statement itself.
                FlagSQL = ValueSQL + "," + TxtTitleSQL + ",'" + A0100.Replace("'", "''") + "'";
                string T3113 = "";

                T3113 = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                // The 25 columns end with OPName, MessageID, A0123, subject, OPDate and A0105. The
                // values built next must follow that order.
                T3113 += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,MessageID,A0123,subject,OPDate,A0105 ";

                // Date must parse with Convert.ToDateTime. An unparsable value throws here, before
                // the insert runs, and the catch returns false.
                string _T3113 = "insert into ZPResumeInfo(" + T3113 + ")values(" + FlagSQL + ",'" + MessageID.Replace("'", "''") + "','" + ResumeName.Replace("'", "''") + "','" + subject.Replace("'", "''") + "','" + System.Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + F3 + "'); select @@IDentity";
                object UserIDent = cmd.ExecuteScalar(_T3113);
                // Only a non-null identity leads to the section pass and a true result.
                if (UserIDent != null)
                {
                    // Errors in the section pass are swallowed, and true is still returned because
                    // the row exists.
                    try
                    {
                        string SQL_Interview = "";
                        // 求职意向 is added as a boundary for the sections read below.
                        int Inter_Index = cls_BaseInfo.GetMatchIndex(A0187ARei, getTxt);
                        al.Add(new FlagItem(Inter_Index, A0187ARei));
                        int E0134_Index = -1;
                        int E0130_Index = -1;
                        int E0122_Index = -1;
                        int E0127_Index = -1;
                        int E0104_Index = -1;
                        int E0110_Index = -1;
                        int E0116ZW_Index = -1;
                        string strHtm = "";
                        strHtm = getTxt;
                        E0134_Index = cls_BaseInfo.GetMatchIndex(strSelf, strHtm);
                        al.Add(new FlagItem(E0134_Index, strSelf));
                        E0130_Index = cls_BaseInfo.GetMatchIndex(strProject, strHtm);
                        al.Add(new FlagItem(E0130_Index, strProject));

                        // 教育经历 is preferred, else 教育背景. strEduExp is switched so that the list
                        // entry names the heading actually searched.
                        E0122_Index = cls_BaseInfo.GetMatchIndex(strEduExp, strHtm);
                        if (E0122_Index < 0)
                        {
                            strEduExp = "教育背景";
                            E0122_Index = cls_BaseInfo.GetMatchIndex(strEduExp, strHtm);
                            al.Add(new FlagItem(E0122_Index, strEduExp));
                        }
                        else
                        {
                            al.Add(new FlagItem(E0122_Index, strEduExp));
                        }

                        E0127_Index = cls_BaseInfo.GetMatchIndex(strZS, strHtm);
                        al.Add(new FlagItem(E0127_Index, strZS));
                        // The language section is searched from the education heading when one
                        // exists, otherwise anywhere. This overload has no work-heading start.
                        if (E0122_Index > 0)
                        {
                            E0104_Index = strHtm.IndexOf(strYyNl, E0122_Index);
                            al.Add(new FlagItem(E0104_Index, strYyNl));
                        }
                        else
                        {
                            E0104_Index = cls_BaseInfo.GetMatchIndex(strYyNl, strHtm);
                            al.Add(new FlagItem(E0104_Index, strYyNl));
                        }

                        E0110_Index = cls_BaseInfo.GetMatchIndex(strITJnStr, strHtm);
                        al.Add(new FlagItem(E0110_Index, strITJnStr));
                        E0116ZW_Index = cls_BaseInfo.GetMatchIndex(strPxjlStr, strHtm);
                        al.Add(new FlagItem(E0116ZW_Index, strPxjlStr));

                        string F22 = "";
                        string F23 = "";
                        // A0187A holds the company extracted after the insert. This overload has
                        // no company label, so only GetF4 supplies it.
                        string A0187A = "";
                        System.Data.SqlClient.SqlCommand cmd3;
                        // The work text runs from the chosen heading to the next label, excluding
                        // 居住地 and 专业, and is capped at 800 characters when it runs to the end.
                        if (workExpIndex > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem item in al)
                            {

                                if (item.Index > workExpIndex && item.Index < nextLabelIndex && item.Value != A0117Str && item.Value != zhuanye)
                                {
                                    nextLabelIndex = item.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && (nextLabelIndex - workExpIndex - workExpStr.Length) < strHtm.Length)
                            {
                                F22 = strHtm.Substring(workExpIndex + workExpStr.Length, (nextLabelIndex - workExpIndex - workExpStr.Length)).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                F22 = strHtm.Substring(workExpIndex + workExpStr.Length, (strHtm.Length - workExpIndex - workExpStr.Length)).Replace("'", "''");
                                if (F22.Length > 800)
                                {
                                    F22 = F22.Substring(0, 800);
                                }
                            }
                        }
                        else
                        {
                            // When dates exist but no heading was found, the six alternative
                            // headings are tried here in array order, each by its last occurrence
                            // anywhere in the text.
                            if (strDate2Index > 0 && workExpBeginIndex < 0)
                            {
                                string[] wkff = { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                                for (int im = 0; im < 6; im++)
                                {
                                    // LastIndexOf runs over the whole text, not only before the
                                    // first date. An occurrence at position 0 is ignored.
                                    int wkit = getTxt.LastIndexOf(wkff[im]);
                                    if (wkit > 0)
                                    {
                                        workExpBeginIndex = wkit;
                                        break;
                                    }
                                }
                            }
                            // Each candidate heading is four characters long, so adding
                            // workExp.Length skips exactly that heading.
                            if (workExpBeginIndex > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem item in al)
                                {

                                    if (item.Index > workExpBeginIndex && item.Index < nextLabelIndex && item.Value != A0117Str && item.Value != zhuanye)
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                // With a later label, the span between labels is taken. With none,
                                // the rest of the text is taken, capped at 800.
                                if (nextLabelIndex != 1000000 && (nextLabelIndex - workExpBeginIndex - workExp.Length) < strHtm.Length)
                                {
                                    F22 = strHtm.Substring(workExpBeginIndex + workExp.Length, (nextLabelIndex - workExpBeginIndex - workExp.Length)).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F22 = strHtm.Substring(workExpBeginIndex + workExp.Length, (strHtm.Length - workExpBeginIndex - workExp.Length)).Replace("'", "''");
                                    if (F22.Length > 800)
                                    {
                                        F22 = F22.Substring(0, 800);
                                    }

                                }
                            }
                        }

                        // The language text is read up to the next label with 居住地 excluded, and
                        // capped at 100 characters at the end of the text.
                        if (E0104_Index > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem item in al)
                            {
                                if (item.Index > E0104_Index && item.Index < nextLabelIndex && item.Value != A0117Str)
                                {
                                    nextLabelIndex = item.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && (nextLabelIndex - E0104_Index - strYyNl.Length) < strHtm.Length)
                            {
                                F23 = strHtm.Substring(E0104_Index + strYyNl.Length, (nextLabelIndex - E0104_Index - strYyNl.Length)).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                F23 = strHtm.Substring(E0104_Index + strYyNl.Length, (strHtm.Length - E0104_Index - strYyNl.Length)).Replace("'", "''");
                                if (F23.Length > 100)
                                {
                                    F23 = F23.Substring(0, 100);
                                }
                            }
                        }
                        if (F22.Trim() != "")
                        {
                            A0201 = cls_BaseInfo.GetBeginWorkYear(F22);
                            // Here the company is always taken from the work text when there is
                            // any, falling back to the whole résumé.
                            A0187A = cls_BaseInfo.GetF4(F22);
                        }
                        if (A0187A.Trim() == "")
                        {
                            A0187A = cls_BaseInfo.GetF4(getTxt);
                        }

                        {
                            // The update sets F4, A0125 (the row's own ID), A0201, A0110, F1 and
                            // F2 on the inserted row.
                            cmd3 = new System.Data.SqlClient.SqlCommand("update ZPResumeInfo set F4='" + A0187A.Replace("'", "''") + "',A0125='" + UserIDent.ToString() + "',A0201=@A0201,A0110='" + F4 + "',F1=@strF2,F2='" + F23 + "' where ID=" + UserIDent.ToString());
                            cmd3.Parameters.AddWithValue("@A0201", A0201 ?? "");
                            cmd3.Parameters.Add("@strF2", SqlDbType.Text).Value = F22.Replace("'", "’");
                            cmdb.ExecuteNonQuery(cmd3);
                            SQL_Interview = "delete from ZPResumeInfo_3 where ResumeID=" + UserIDent.ToString();
                            // One statement deletes the old copy and inserts the full text. Here
                            // the text is embedded as a literal with its quotes doubled, and no
                            // parameter is used.
                            SQL_Interview = SQL_Interview + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + UserIDent.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                            // The insert's THRDAL runs this batch. The update above used cmdb.
                            cmd.ExecuteNonQuery(SQL_Interview);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    // Reached after the section pass whether or not that pass succeeded.
                    return true;
                }
                // The insert returned no identity, so nothing more is written.
                return false;

            }
            catch
            {
                // Any exception in the insert block gives false, including an unparsable Date.
                return false;
            }


        }

        /// <summary>
        /// This variant takes the same parameters as the first overload. It adds a special 姓名|个人电话
        /// name form and more phone sources. Duplicate checks run as a chain of direct queries on
        /// email, name with sex and birth, email with phone, or subject, followed by a separate
        /// mobile-number query. Its insert omits RKName and RKDate, and its update leaves F4 as
        /// inserted.
        /// </summary>
        public bool Flag20Info1(string getTxt, string getUser, string getSubject, string getDate, string strSource)
        {
            // As in the first overload, an exception anywhere before the insert ends the call with
            // false.
            try
            {
                bool issucc = false;
                GetBaseInfo cls_BaseInfo = new GetBaseInfo();
                ClearHtml cls_Ch = new ClearHtml();
                string TxtTitleSQL = "";
                string ValueSQL = "";
                string StrBase = "基本信息";
                //要 匹配的中文词
                string strSelf = "自我评价";
                string strProject = "项目经验";
                string strEduExp = "教育经历";
                string strZS = "证书";
                string strYyNl = "语言能力";
                string strITJnStr = "IT技能";
                string strPxjlStr = "培训经历";
                //当没有基本信息时，检测姓名关键字
                if (cls_BaseInfo.GetMatchIndex(StrBase, getTxt) < 0)
                {
                    cls_BaseInfo.GetMatchIndex("个人信息", getTxt);
                }
                //定义存储关键字 的数组
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                // The labels match the first overload minus ]公司：, 所任职位： and 目前薪金：. With fewer
                // boundaries, some values can run further here.
                string A0101Str = "姓名";
                string A0102Str = "性别";
                string A0117Str = "居住地";
                string A0165Str = "工作年限";
                string A0177Str = "户口";
                string A0269Str = "目前年薪";
                string A0115Str = "地址";
                string A0120Str = "邮编";
                string A0123Str = "家庭电话";
                string A0113Str = "移动电话";
                string A0130Str = "个人主页";
                string A0128Str = "公司电话";
                string A0127Str = "传呼机";
                string A0185Str = "证件类型";
                string A0107Str = "证件号";
                string A0155Str = "毕业学校";
                string A0134Str = "学历";
                string A0115PhoneStr = "联系电话";
                string A0107ComNoStr = "年龄";
                string F4Str = "工作类型";
                string FlagEduStr = "教育程度";
                string A0177ExaStr = "期望职位";
                string A0177WBStr = "期望薪资";
                string A0177AreaStr = "期望工作地点";
                string A0177EmpStr = "期望行业";
                string A0177EmpExpStr = "职业专长";
                string A0187AStr = "电子邮箱";
                string A0187PhoneStr = "电话";
                string F3Str = "求职意向";
                string daogang = "到岗所需时间";
                string brithDate = "出生日期";
                string xianzhuzhi = "现住址";
                string zhuanye = "专业";
                string chushengNianyue = "出生年月";
                string chushenNianyue_02 = "出身年月";
                string workExp = "工作经验";
                string xueweiProject = "学历以及专业";
                string emailStr = "E-mail";
                string Old_ancestralStr = "原籍";
                string politStr = "政治面貌";
                string edStr = "民族";
                string gradeSchoolStr = "毕业院校";
                string selEvaluationStr = "自我评价";
                string eduBegStr = "教育背景";
                string edExpStr = "教育经历";
                string proExpStr = "项目经验";
                string fovLanStr = "语言能力";
                string xianjuzhudiStr = "现居住地";
                string shoujihaoStr = "手机";
                string email2Str = "Email";
                string ITSkillsStr = "IT技能";
                string emailTitStr = "电子邮件";
                string specialitySkillsStr = "特长技能";
                string jiguanStr = "籍贯";
                string xiwangHyStr = "希望行业";
                string mubiaoDidanStr = "目标地点";
                string xiwangGzStr = "期望工资";
                string mubiaoZhinengStr = "目标职能";
                string xiwangXinjinStr = "期望薪金";
                string englishSPs = "英语水平";
                string techSpecialityStr = "技术特长";
                string workExpStr = "工作经历";
                string guojiStr = "国籍";
                string hukouDidanStr = "户口所在地";
                string HYStutusStr = "婚姻状况";
                string jyPxStr = "教育培训";
                string hunYStr = "婚否";
                string heightStr = "身高";
                string hukouStr = "户籍";
                string xiwangZnStr = "希望职能";
                string lianxifsStr = "联系方式";
                string suozaidqStr = "所在地区";
                string jiankStr = "健康状况";
                string stBithdayStr = "生日：";
                string companyStr = "公司：";
                string positionStr = "职位：";
                string schoolStr = "学校：";
                string sctorSchoolStr = "学校行业：";
                string xiwangYxStr = "期望月薪：";
                string xiwangMonthStr = "期望薪水";
                //为了防止 出现性别 之后的 姓名 故检查 2开头的日期部分
                int strDate2Index = cls_BaseInfo.GetMatchIndex(@"[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}[-～至—~－]{1,3}[1-2]{1}\d{3}[年./-]{0,1}[．]{0,1}\d{0,2}[月]{0,1}", getTxt);

                // Entries are added in the same way, including labels that were not found. Only
                // positions above the current label count in the nearest-label loops.
                int A0101Index = cls_BaseInfo.GetMatchIndex(A0101Str, getTxt);
                al.Add(new FlagItem(A0101Index, A0101Str));
                int A0102Index = cls_BaseInfo.GetMatchIndex(A0102Str, getTxt);
                al.Add(new FlagItem(A0102Index, A0102Str));
                int A0117Index = cls_BaseInfo.GetMatchIndex(A0117Str, getTxt);
                al.Add(new FlagItem(A0117Index, A0117Str));
                int A0165Index = cls_BaseInfo.GetMatchIndex(A0165Str, getTxt);
                al.Add(new FlagItem(A0165Index, A0165Str));
                int A0177Index = cls_BaseInfo.GetMatchIndex(A0177Str, getTxt);
                al.Add(new FlagItem(A0177Index, A0177Str));
                int A0269Index = cls_BaseInfo.GetMatchIndex(A0269Str, getTxt);
                al.Add(new FlagItem(A0269Index, A0269Str));
                int A0115Index = cls_BaseInfo.GetMatchIndex(A0115Str, getTxt);
                al.Add(new FlagItem(A0115Index, A0115Str));
                int A0120Index = cls_BaseInfo.GetMatchIndex(A0120Str, getTxt);
                al.Add(new FlagItem(A0120Index, A0120Str));
                int A0113Index = cls_BaseInfo.GetMatchIndex(A0113Str, getTxt);
                al.Add(new FlagItem(A0113Index, A0113Str));
                int A0123Index = cls_BaseInfo.GetMatchIndex(A0123Str, getTxt);
                al.Add(new FlagItem(A0123Index, A0123Str));
                int A0130Index = cls_BaseInfo.GetMatchIndex(A0130Str, getTxt);
                al.Add(new FlagItem(A0130Index, A0130Str));
                int A0128Index = cls_BaseInfo.GetMatchIndex(A0128Str, getTxt);
                al.Add(new FlagItem(A0128Index, A0128Str));
                int A0127Index = cls_BaseInfo.GetMatchIndex(A0127Str, getTxt);
                al.Add(new FlagItem(A0127Index, A0127Str));
                int A0185Index = cls_BaseInfo.GetMatchIndex(A0185Str, getTxt);
                al.Add(new FlagItem(A0185Index, A0185Str));
                int A0107Index = cls_BaseInfo.GetMatchIndex(A0107Str, getTxt);
                al.Add(new FlagItem(A0107Index, A0107Str));
                int A0155Index = cls_BaseInfo.GetMatchIndex(A0155Str, getTxt);
                al.Add(new FlagItem(A0155Index, A0155Str));
                int A0134Index = cls_BaseInfo.GetMatchIndex(A0134Str, getTxt);
                al.Add(new FlagItem(A0134Index, A0134Str));
                int A0115PhoneIndex = cls_BaseInfo.GetMatchIndex(A0115PhoneStr, getTxt);
                al.Add(new FlagItem(A0115PhoneIndex, A0115PhoneStr));
                int A0107ComNoIndex = cls_BaseInfo.GetMatchIndex(A0107ComNoStr, getTxt);
                al.Add(new FlagItem(A0107ComNoIndex, A0107ComNoStr));
                int F4Index = cls_BaseInfo.GetMatchIndex(F4Str, getTxt);
                al.Add(new FlagItem(F4Index, F4Str));
                int FlagEduIndex = cls_BaseInfo.GetMatchIndex(FlagEduStr, getTxt);
                al.Add(new FlagItem(FlagEduIndex, FlagEduStr));
                int A0177ExaIndex = cls_BaseInfo.GetMatchIndex(A0177ExaStr, getTxt);
                al.Add(new FlagItem(A0177ExaIndex, A0177ExaStr));
                int A0177WBIndex = cls_BaseInfo.GetMatchIndex(A0177WBStr, getTxt);
                al.Add(new FlagItem(A0177WBIndex, A0177WBStr));
                int A0177AreaIndex = cls_BaseInfo.GetMatchIndex(A0177AreaStr, getTxt);
                al.Add(new FlagItem(A0177AreaIndex, A0177AreaStr));
                int A0177EmpIndex = cls_BaseInfo.GetMatchIndex(A0177EmpStr, getTxt);
                al.Add(new FlagItem(A0177EmpIndex, A0177EmpStr));
                int A0177EmpExpIndex = cls_BaseInfo.GetMatchIndex(A0177EmpExpStr, getTxt);
                al.Add(new FlagItem(A0177EmpExpIndex, A0177EmpExpStr));
                int A0187AIndex = cls_BaseInfo.GetMatchIndex(A0187AStr, getTxt);
                al.Add(new FlagItem(A0187AIndex, A0187AStr));
                int A0187PhoneIndex = cls_BaseInfo.GetMatchIndex(A0187PhoneStr, getTxt);
                al.Add(new FlagItem(A0187PhoneIndex, A0187PhoneStr));
                int F3Index = cls_BaseInfo.GetMatchIndex(F3Str, getTxt);
                al.Add(new FlagItem(F3Index, F3Str));
                int daogangIndex = cls_BaseInfo.GetMatchIndex(daogang, getTxt);
                al.Add(new FlagItem(daogangIndex, daogang));
                int brithDateIndex = cls_BaseInfo.GetMatchIndex(brithDate, getTxt);
                al.Add(new FlagItem(brithDateIndex, brithDate));
                int xianzhuzhiIndex = cls_BaseInfo.GetMatchIndex(xianzhuzhi, getTxt);
                al.Add(new FlagItem(xianzhuzhiIndex, xianzhuzhi));
                int zhuanyeIndex = cls_BaseInfo.GetMatchIndex(zhuanye, getTxt);
                al.Add(new FlagItem(zhuanyeIndex, zhuanye));
                int chushengNianyueIndex = cls_BaseInfo.GetMatchIndex(chushengNianyue, getTxt);
                al.Add(new FlagItem(chushengNianyueIndex, chushengNianyue));
                int chushenNianyue_02Index = cls_BaseInfo.GetMatchIndex(chushenNianyue_02, getTxt);
                al.Add(new FlagItem(chushenNianyue_02Index, chushenNianyue_02));
                int xueweiProjectIndex = cls_BaseInfo.GetMatchIndex(xueweiProject, getTxt);
                al.Add(new FlagItem(xueweiProjectIndex, xueweiProject));
                int emailStrIndex = cls_BaseInfo.GetMatchIndex(emailStr, getTxt);
                al.Add(new FlagItem(emailStrIndex, emailStr));
                int Old_ancestralStrIndex = cls_BaseInfo.GetMatchIndex(Old_ancestralStr, getTxt);
                al.Add(new FlagItem(Old_ancestralStrIndex, Old_ancestralStr));
                int politStrIndex = cls_BaseInfo.GetMatchIndex(politStr, getTxt);
                al.Add(new FlagItem(politStrIndex, politStr));
                int edStrIndex = cls_BaseInfo.GetMatchIndex(edStr, getTxt);
                al.Add(new FlagItem(edStrIndex, edStr));
                int gradeSchoolStrIndex = cls_BaseInfo.GetMatchIndex(gradeSchoolStr, getTxt);
                al.Add(new FlagItem(gradeSchoolStrIndex, gradeSchoolStr));
                int selEvaluationStrIndex = cls_BaseInfo.GetMatchIndex(selEvaluationStr, getTxt);
                al.Add(new FlagItem(selEvaluationStrIndex, selEvaluationStr));
                int eduBegStrIndex = cls_BaseInfo.GetMatchIndex(eduBegStr, getTxt);
                al.Add(new FlagItem(eduBegStrIndex, eduBegStr));
                int edExpStrIndex = cls_BaseInfo.GetMatchIndex(edExpStr, getTxt);
                al.Add(new FlagItem(edExpStrIndex, edExpStr));
                int proExpStrIndex = cls_BaseInfo.GetMatchIndex(proExpStr, getTxt);
                al.Add(new FlagItem(proExpStrIndex, proExpStr));
                int fovLanIndex = cls_BaseInfo.GetMatchIndex(fovLanStr, getTxt);
                al.Add(new FlagItem(fovLanIndex, fovLanStr));
                int xianjuzhudiIndex = cls_BaseInfo.GetMatchIndex(xianjuzhudiStr, getTxt);
                al.Add(new FlagItem(xianjuzhudiIndex, xianjuzhudiStr));
                int shoujihaoIndex = cls_BaseInfo.GetMatchIndex(shoujihaoStr, getTxt);
                al.Add(new FlagItem(shoujihaoIndex, shoujihaoStr));
                int email2Index = getTxt.ToLower().IndexOf("email");
                al.Add(new FlagItem(email2Index, email2Str));
                int ITSkillsIndex = getTxt.ToLower().IndexOf("it技能");
                al.Add(new FlagItem(ITSkillsIndex, ITSkillsStr));
                int emailTitIndex = cls_BaseInfo.GetMatchIndex(emailTitStr, getTxt);
                al.Add(new FlagItem(emailTitIndex, emailTitStr));
                int specialitySkillsIndex = cls_BaseInfo.GetMatchIndex(specialitySkillsStr, getTxt);
                al.Add(new FlagItem(specialitySkillsIndex, specialitySkillsStr));
                int jiguanIndex = cls_BaseInfo.GetMatchIndex(jiguanStr, getTxt);
                al.Add(new FlagItem(jiguanIndex, jiguanStr));
                int xiwangHyIndex = cls_BaseInfo.GetMatchIndex(xiwangHyStr, getTxt);
                al.Add(new FlagItem(xiwangHyIndex, xiwangHyStr));
                int mubiaoDidanIndex = cls_BaseInfo.GetMatchIndex(mubiaoDidanStr, getTxt);
                al.Add(new FlagItem(mubiaoDidanIndex, mubiaoDidanStr));
                int xiwangGzIndex = cls_BaseInfo.GetMatchIndex(xiwangGzStr, getTxt);
                al.Add(new FlagItem(xiwangGzIndex, xiwangGzStr));
                int mubiaoZhinengIndex = cls_BaseInfo.GetMatchIndex(mubiaoZhinengStr, getTxt);
                al.Add(new FlagItem(mubiaoZhinengIndex, mubiaoZhinengStr));
                int xiwangXinjinIndex = cls_BaseInfo.GetMatchIndex(xiwangXinjinStr, getTxt);
                al.Add(new FlagItem(xiwangXinjinIndex, xiwangXinjinStr));
                int englishSPsIndex = cls_BaseInfo.GetMatchIndex(englishSPs, getTxt);
                al.Add(new FlagItem(englishSPsIndex, englishSPs));
                int techSpecialityIndex = cls_BaseInfo.GetMatchIndex(techSpecialityStr, getTxt);
                al.Add(new FlagItem(techSpecialityIndex, techSpecialityStr));
                //工作经历
                int workExpIndex = -1;
                int workExpBeginIndex = -1;
                // The work heading is chosen before the first dated range exactly as in the first
                // overload, including the six alternative headings.
                if (strDate2Index > 0)
                {
                    //从日期2开头的日期位置 往前找 '工作经历'
                    workExpIndex = getTxt.Substring(0, strDate2Index).LastIndexOf(workExpStr);
                    if (workExpIndex == -1)
                    {
                        workExpIndex = getTxt.Substring(0, strDate2Index).LastIndexOf("工作经验");
                        if (workExpIndex == -1)
                        {
                            string[] wkff = { "工作背景", "工作履历", "工作情况", "工作简介", "主要经历", "工作简历" };
                            for (int im = 0; im < 6; im++)
                            {
                                int wkit = getTxt.Substring(0, strDate2Index).LastIndexOf(wkff[im]);
                                if (wkit > 0)
                                {
                                    workExpIndex = wkit;
                                    break;
                                }
                            }
                        }
                    }
                    workExpBeginIndex = workExpIndex;
                }
                if (workExpIndex == -1)
                {
                    workExpIndex = getTxt.LastIndexOf(workExpStr);
                }
                al.Add(new FlagItem(workExpIndex, workExpStr));
                //若workExpBeginIndex为-1，则从求职意向之后查找工作经验
                if (workExpBeginIndex == -1)
                {
                    if (F3Index > 0)
                    {
                        workExpBeginIndex = getTxt.IndexOf(workExp, F3Index);
                        al.Add(new FlagItem(workExpBeginIndex, workExp));
                    }
                    else
                    {
                        workExpBeginIndex = getTxt.LastIndexOf(workExp);
                        al.Add(new FlagItem(workExpBeginIndex, workExp));
                    }
                }
                int guojiIndex = cls_BaseInfo.GetMatchIndex(guojiStr, getTxt);
                al.Add(new FlagItem(guojiIndex, guojiStr));
                int hukouDidanIndex = cls_BaseInfo.GetMatchIndex(hukouDidanStr, getTxt);
                al.Add(new FlagItem(hukouDidanIndex, hukouDidanStr));
                int HYStutusIndex = cls_BaseInfo.GetMatchIndex(HYStutusStr, getTxt);
                al.Add(new FlagItem(HYStutusIndex, HYStutusStr));
                int jyPxIndex = cls_BaseInfo.GetMatchIndex(jyPxStr, getTxt);
                al.Add(new FlagItem(jyPxIndex, jyPxStr));
                int hunYIndex = cls_BaseInfo.GetMatchIndex(hunYStr, getTxt);
                al.Add(new FlagItem(hunYIndex, hunYStr));
                int heightIndex = cls_BaseInfo.GetMatchIndex(heightStr, getTxt);
                al.Add(new FlagItem(heightIndex, heightStr));
                int hukouIndex = cls_BaseInfo.GetMatchIndex(hukouStr, getTxt);
                al.Add(new FlagItem(hukouIndex, hukouStr));
                int xiwangZnIndex = cls_BaseInfo.GetMatchIndex(xiwangZnStr, getTxt);
                al.Add(new FlagItem(xiwangZnIndex, xiwangZnStr));
                int lianxifsIndex = cls_BaseInfo.GetMatchIndex(lianxifsStr, getTxt);
                al.Add(new FlagItem(lianxifsIndex, lianxifsStr));
                int suozaidqIndex = cls_BaseInfo.GetMatchIndex(suozaidqStr, getTxt);
                al.Add(new FlagItem(suozaidqIndex, suozaidqStr));
                int jiankIndex = cls_BaseInfo.GetMatchIndex(jiankStr, getTxt);
                al.Add(new FlagItem(jiankIndex, jiankStr));
                int stBithdayIndex = cls_BaseInfo.GetMatchIndex(stBithdayStr, getTxt);
                al.Add(new FlagItem(stBithdayIndex, stBithdayStr));
                int companyIndex = cls_BaseInfo.GetMatchIndex(companyStr, getTxt);
                al.Add(new FlagItem(companyIndex, companyStr));
                int positionIndex = cls_BaseInfo.GetMatchIndex(positionStr, getTxt);
                al.Add(new FlagItem(positionIndex, positionStr));
                int schoolIndex = cls_BaseInfo.GetMatchIndex(schoolStr, getTxt);
                al.Add(new FlagItem(schoolIndex, schoolStr));
                int sctorSchoolIndex = cls_BaseInfo.GetMatchIndex(sctorSchoolStr, getTxt);
                al.Add(new FlagItem(sctorSchoolIndex, sctorSchoolStr));
                int xiwangYxIndex = cls_BaseInfo.GetMatchIndex(xiwangYxStr, getTxt);
                al.Add(new FlagItem(xiwangYxIndex, xiwangYxStr));
                int xiwangMonthIndex = cls_BaseInfo.GetMatchIndex(xiwangMonthStr, getTxt);
                al.Add(new FlagItem(xiwangMonthIndex, xiwangMonthStr));

                ////-----------------------------------抽取简历信息

                string Str_Male = "男";
                string Str_Female = "女";
                int Int_Male = cls_BaseInfo.GetMatchIndex(Str_Male, getTxt);
                int Int_Female = cls_BaseInfo.GetMatchIndex(Str_Female, getTxt);
                string Str_Sex = "";
                // The sex rules are identical to the other methods.
                if (Int_Male > 0 && Int_Female == -1)
                {
                    Str_Sex = Str_Male;
                    A0102Index = Int_Male - A0102Str.Length;
                }
                else if (Int_Female > 0 && Int_Male == -1)
                {
                    Str_Sex = Str_Female;
                    A0102Index = Int_Female - A0102Str.Length;
                }
                else if (Int_Male != -1 && Int_Female != -1 && Int_Male < Int_Female)
                {
                    Str_Sex = "男";
                }
                else if (Int_Male != -1 && Int_Female != -1 && Int_Female < Int_Male)
                {
                    Str_Sex = "女";
                }
                else if (cls_BaseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    Str_Sex = "男";
                }
                else if (cls_BaseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    Str_Sex = "女";
                }

                //抽取姓名
                string A0101Txt = "";
                // This handles résumés where the name heading and the phone heading are run
                // together as 姓名|个人电话 and the values follow the headings.
                int ind_tel51 = getTxt.IndexOf("姓名|个人电话");
                if (ind_tel51 > 0)
                {
                    // The marker is 7 characters long, so the three characters after it are read
                    // and every digit 1 is removed. For example, marker at 50 reads characters 57
                    // to 59. A two-character name followed directly by a number starting with 1
                    // loses that digit.
                    A0101Txt = getTxt.Substring(ind_tel51 + 7, 3).Replace("1", "").ToString();
                    // Clearing A0101Index sends the later phone and email searches to the whole
                    // text. It also lets the 户口 hukou branch accept any position.
                    A0101Index = -1;
                }
                else if (A0101Index >= 0)
                {

                    // This is the normal 姓名 label path, identical to the first overload's
                    // including the 性别 regex case.
                    int nextLabelIndex = 1000000;
                    string Flag20_Value = "";
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0101Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                            Flag20_Value = item.Value;
                        }
                    }

                    if (getTxt.Length > (nextLabelIndex - A0101Index - A0101Str.Length))
                    {
                        A0101Txt = getTxt.Substring(A0101Index + A0101Str.Length, (nextLabelIndex - A0101Index - A0101Str.Length)).Replace("：", "").Replace(":", "");
                    }
                    // The name is cut to three characters unless 性别 follows. A span over 30
                    // characters before 性别 is read again with a regex.
                    if (A0101Txt.Length > 3 && Flag20_Value != "性别")
                    {
                        A0101Txt = A0101Txt.Substring(0, 3);
                    }
                    else if (Flag20_Value == "性别" && A0101Txt.Length > 30)
                    {

                        Regex r = new Regex(@"姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        A0101Txt = r.Match(getTxt).Groups[0].Value;
                        if (A0101Txt.Trim() != "")
                        {
                            A0101Txt = A0101Txt.Substring(0, A0101Txt.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                else
                {
                    // Without a label, the first three-character CJK run is a candidate, accepted
                    // only if the subject contains it. The bracketed sex-and-age pattern is tried
                    // next.
                    Regex r3 = new Regex(@"[\u4e00-\u9fa5]{3}");
                    string ctname = r3.Match(getTxt).Groups[0].Value;
                    if (ctname.Trim() != "")
                    {
                        A0101Txt = ctname;
                        if (getSubject.IndexOf(A0101Txt) < 0)
                        {
                            A0101Txt = "";
                        }
                    }
                    if (A0101Txt == "")
                    {
                        Regex r2 = new Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}[男女]{1}[/,]{0,1}[0-9]{2}岁[\)）]{1}");
                        A0101Txt = r2.Match(getTxt).Groups[0].Value;
                        if (A0101Txt.Trim() != "")
                        {
                            if (A0101Txt.IndexOf("（") > 0)
                            {
                                A0101Txt = A0101Txt.Substring(0, A0101Txt.IndexOf("（"));
                            }
                            else if (A0101Txt.IndexOf("(") > 0)
                            {
                                A0101Txt = A0101Txt.Substring(0, A0101Txt.IndexOf("("));
                            }
                        }
                    }
                }
                //抽取名字 
                if (A0101Txt.Trim() == "")
                {
                    // These are the same last-resort body patterns as the first overload, each
                    // checked against the subject.
                    Regex r = new Regex(@"[\u4e00-\u9fa5]{6,7}工作经验\|[男,女]+\|");
                    string nameMatch = r.Match(getTxt).Groups[0].Value;
                    if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                    {
                        A0101Txt = nameMatch.Substring(0, 3);
                        if (getSubject.IndexOf(A0101Txt) < 0)
                        {
                            A0101Txt = nameMatch.Substring(1, 2);
                            if (getSubject.IndexOf(A0101Txt) < 0)
                            {
                                A0101Txt = nameMatch.Substring(0, 2);
                                if (getSubject.IndexOf(A0101Txt) < 0)
                                {
                                    A0101Txt = nameMatch.Substring(0, 3);
                                }
                            }
                        }
                    }
                    else
                    {
                        Regex r2 = new Regex(@"[\u4e00-\u9fa5]{2,3}应届毕业生\|[男,女]+\|");
                        nameMatch = r2.Match(getTxt).Groups[0].Value;
                        if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                        {
                            A0101Txt = nameMatch.Substring(0, 3);
                            if (getSubject.IndexOf(A0101Txt) < 0)
                            {
                                A0101Txt = nameMatch.Substring(1, 2);
                                if (getSubject.IndexOf(A0101Txt) < 0)
                                {
                                    A0101Txt = nameMatch.Substring(0, 2);
                                    if (getSubject.IndexOf(A0101Txt) < 0)
                                    {
                                        A0101Txt = nameMatch.Substring(0, 3);
                                    }
                                }
                            }
                        }
                        else
                        {
                            Regex r3 = new Regex(@"[\u4e00-\u9fa5]{2,3}匹配度：");
                            nameMatch = r3.Match(getTxt).Groups[0].Value;
                            if (nameMatch.Trim() != "" && nameMatch.Length > 5)
                            {
                                A0101Txt = nameMatch.Substring(0, 3);
                                if (getSubject.IndexOf(A0101Txt) < 0)
                                {
                                    A0101Txt = nameMatch.Substring(0, 2);
                                    if (getSubject.IndexOf(A0101Txt) < 0)
                                    {
                                        A0101Txt = nameMatch.Substring(0, 3);
                                    }
                                }
                            }
                        }
                    }
                    if (A0101Txt.Trim() == "")
                    {
                        // Then surname-based matches in the subject, and finally a short subject
                        // used whole.
                        Regex r4 = new Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{2}");
                        A0101Txt = r4.Match(getSubject).Groups[0].Value;
                        if (A0101Txt.Trim() == "")
                        {
                            Regex r5 = new Regex(@"[李王张刘陈杨赵黄周吴徐孙胡朱高林何郭马罗梁宋郑谢韩唐冯于董萧曹袁邓许傅沈曾彭吕苏卢蒋蔡贾丁魏薛叶阎余潘杜戴夏钟汪田任姜范方石姚谭盛邹熊金陆郝孔白崔康毛邱秦江史]{1}[\u4e00-\u9fa5]{1}");
                            A0101Txt = r5.Match(getSubject).Groups[0].Value;
                        }
                        if (A0101Txt.Trim() == "" && getSubject.Length < 80)
                        {
                            A0101Txt = getSubject.Replace(".docx", "").Replace(".html", "").Replace(".html", "").Replace(".doc", "");
                        }
                    }
                }


                //抽取年龄             
                string A0117TXT = "";
                // A0117TXT stays empty. A0117TXT_02 takes birth or age text as in the first
                // overload, including the 生日： source.
                string A0117TXT_02 = "";
                //出生年月
                if (brithDateIndex > 0)
                {
                    // Birth labels are read in the same priority order, each up to the next label.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > brithDateIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - brithDateIndex - brithDate.Length))
                    {
                        A0117TXT_02 = getTxt.Substring(brithDateIndex + brithDate.Length, (nextLabelIndex - brithDateIndex - brithDate.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (chushengNianyueIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > chushengNianyueIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - chushengNianyueIndex - chushengNianyue.Length))
                    {
                        A0117TXT_02 = getTxt.Substring(chushengNianyueIndex + chushengNianyue.Length, (nextLabelIndex - chushengNianyueIndex - chushengNianyue.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (chushenNianyue_02Index > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > chushenNianyue_02Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - chushenNianyue_02Index - chushenNianyue_02.Length))
                    {
                        A0117TXT_02 = getTxt.Substring(chushenNianyue_02Index + chushenNianyue_02.Length, (nextLabelIndex - chushenNianyue_02Index - chushenNianyue_02.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (stBithdayIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > stBithdayIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - stBithdayIndex - stBithdayStr.Length))
                    {
                        A0117TXT_02 = getTxt.Substring(stBithdayIndex + stBithdayStr.Length, (nextLabelIndex - stBithdayIndex - stBithdayStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (A0107ComNoIndex > 0)
                {
                    Regex r = new Regex(@"年龄[：:]{0,1}[0-9]{2}");
                    A0117TXT_02 = r.Match(getTxt).Groups[0].Value;
                    if (A0117TXT_02.Trim() != "")
                    {
                        A0117TXT_02 = A0117TXT_02.Substring(A0117TXT_02.Length - 2, 2);
                    }

                }
                else
                {
                    A0117TXT_02 = cls_BaseInfo.getBirthForOther(getTxt);
                }

                // Birth text is cut to 12 characters.
                if (A0117TXT_02.Length > 12)
                {
                    A0117TXT_02 = A0117TXT_02.Substring(0, 12);
                }
                //判断是否为原简历
                string getphone = "";

                //添加手机号get
                if (A0101Index > 0)
                {
                    // The mobile regex runs from the name label onward when a name label exists.
                    getphone = Getphone51job(getTxt.Substring(A0101Index, getTxt.Length - A0101Index));
                }
                if (getphone.Trim() == "")
                {
                    // When that finds nothing, GetphoneZhaoPin1 looks for a number tied to a 手机 or
                    // 电话 heading, and the plain pattern over the whole text comes last.
                    getphone = GetphoneZhaoPin1(getTxt);
                    if (getphone.Trim() == "")
                    {
                        getphone = Getphone51job(getTxt);
                    }
                }
                //添加email获取
                string getEmail = "";
                // The email is searched from the name label, or in the whole text when the label
                // is missing or cleared.
                if (A0101Index > 0)
                {
                    getEmail = cls_BaseInfo.getEmail(getTxt.Substring(A0101Index, getTxt.Length - A0101Index));
                }
                else
                {
                    getEmail = cls_BaseInfo.getEmail(getTxt);
                }
                if (getEmail != "")
                {
                    // The email is lowercased, .comm is reduced to .com, and leading label text is
                    // stripped exactly as in the first overload.
                    getEmail = getEmail.ToLower().Replace(".comm", ".com");
                    if (getEmail.IndexOf("电子邮件") >= 0)
                    {
                        int emailindex = getEmail.IndexOf("电子邮件");
                        getEmail = getEmail.Substring(emailindex + 4, getEmail.Length - emailindex - 4);
                    }
                    else if (getEmail.IndexOf("邮箱") >= 0)
                    {
                        int emailindex = getEmail.IndexOf("邮箱");
                        getEmail = getEmail.Substring(emailindex + 2, getEmail.Length - emailindex - 2);
                    }
                    else if (getEmail.IndexOf("e-mail") >= 0)
                    {
                        int emailindex = getEmail.IndexOf("e-mail");
                        getEmail = getEmail.Substring(emailindex + 6, getEmail.Length - emailindex - 6);
                    }
                    if (getEmail.Length > 100)
                    {
                        getEmail = getEmail.Substring(0, 100);
                    }
                }
                //判断是否有新简历逻辑
                THRDAL cmdb = new THRDAL();
                // The duplicate branches are exclusive and tried in order: email with a name
                // label, email at a listed public mailbox domain, name with sex and birth, email
                // with phone, and otherwise subject. Only the first applicable branch runs its
                // query.
                if (getEmail.Trim() != "" && A0101Index > 0)
                {
                    string cmds = "";
                    // With a name label present, the email alone identifies a stored résumé
                    // through column A0122.
                    cmds = "select ID from ZPResumeInfo where A0122='" + getEmail.Replace("'", "''") + "'";
                    object obj = cmdb.ExecuteScalar(cmds);
                    if (obj != null)
                    {
                        SameResume = true;
                        SameResumeID = int.Parse(obj.ToString());
                        return true;
                    }
                }
                else if (getEmail.Trim() != "" && (getEmail.IndexOf("163.") > 0 || getEmail.IndexOf("126.") > 0 || getEmail.IndexOf("hotmail.") > 0 || getEmail.IndexOf("yahoo.") > 0 || getEmail.IndexOf("qq.com") > 0 || getEmail.IndexOf("sina.") > 0 || getEmail.IndexOf("sohu.") > 0 || getEmail.IndexOf("gmail.") > 0))
                {
                    // Without a name label, the email alone is still used when it contains one of
                    // the listed public mailbox domain fragments. The IndexOf > 0 tests require
                    // the fragment not to start the string.
                    string cmds = "";
                    cmds = "select ID from ZPResumeInfo where A0122='" + getEmail.Replace("'", "''") + "'";
                    object obj = cmdb.ExecuteScalar(cmds);
                    if (obj != null)
                    {
                        SameResume = true;
                        SameResumeID = int.Parse(obj.ToString());
                        return true;
                    }
                }
                else if (A0101Txt.Trim() != "" && Str_Sex.Trim() != "" && A0117TXT_02.Trim() != "")
                {
                    // The name, sex and birth text must all equal the stored A0101, A0102 and
                    // A0103 values.
                    string cmds = "";
                    cmds = "select ID from ZPResumeInfo where A0101='" + A0101Txt.Replace("'", "''") + "' and A0102='" + Str_Sex + "' and A0103='" + A0117TXT_02.Replace("'", "''") + "'";
                    object obj = cmdb.ExecuteScalar(cmds);
                    if (obj != null)
                    {
                        SameResume = true;
                        SameResumeID = int.Parse(obj.ToString());
                        return true;
                    }
                }
                else if (getEmail.Trim() != "" && getphone.Trim() != "")
                {
                    // Email and phone together must match A0122 and A0118.
                    string cmds = "";
                    cmds = "select ID from ZPResumeInfo where A0122='" + getEmail.Replace("'", "''") + "' and A0118='" + getphone.Trim().Replace("'", "''") + "'";
                    object obj = cmdb.ExecuteScalar(cmds);
                    if (obj != null)
                    {
                        SameResume = true;
                        SameResumeID = int.Parse(obj.ToString());
                        return true;
                    }
                }
                else
                {
                    // As a last branch, the exact subject is combined with whatever name, sex and
                    // phone are known.
                    THRDAL cmdb2 = new THRDAL();
                    string cmdssql = "";
                    cmdssql = "select ID from ZPResumeInfo where subject='" + getSubject.Replace("'", "''") + "' ";
                    if (A0101Txt != "")
                    {
                        cmdssql = cmdssql + " and A0101='" + A0101Txt.Replace("'", "''") + "'";
                    }
                    if (Str_Sex != "")
                    {
                        cmdssql = cmdssql + " and A0102='" + Str_Sex + "'";
                    }
                    if (getphone != "")
                    {
                        cmdssql = cmdssql + " and A0118='" + getphone.Replace("'", "''") + "'";
                    }
                    object objmd = cmdb2.ExecuteScalar(cmdssql);
                    if (objmd != null)
                    {
                        SameResumeID = int.Parse(objmd.ToString());
                        SameResume = true;
                        return true;
                    }
                }
                // This runs after whichever branch above found nothing. A phone of exactly 11
                // characters is matched alone against A0118.
                if (getphone.Trim() != "" && getphone.Trim().Length == 11)
                {
                    string cmds = "";
                    cmds = "select ID from ZPResumeInfo where A0118='" + getphone.Trim().Replace("'", "''") + "'";
                    object obj = cmdb.ExecuteScalar(cmds);
                    if (obj != null)
                    {
                        SameResume = true;
                        SameResumeID = int.Parse(obj.ToString());
                        return true;
                    }
                }

                //抽取婚否
                string F3 = "";
                // Marital status is read only for new résumés, 未婚 before 已婚, with position 0
                // ignored.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    F3 = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    F3 = "已婚";
                }
                //抽取居住地
                string A0112TXT = "";
                // The residence is read after 居住地, with 地址 excluded, else after 现住址. A missing
                // later label leaves it empty.
                if (A0117Index > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0117Index && item.Index < nextLabelIndex && item.Value != "地址")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - A0117Index - A0117Str.Length))
                    {
                        A0112TXT = getTxt.Substring(A0117Index + A0117Str.Length, (nextLabelIndex - A0117Index - A0117Str.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (xianzhuzhiIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > xianzhuzhiIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (getTxt.Length > (nextLabelIndex - xianzhuzhiIndex - xianzhuzhi.Length))
                    {
                        A0112TXT = getTxt.Substring(xianzhuzhiIndex + xianzhuzhi.Length, (nextLabelIndex - xianzhuzhiIndex - xianzhuzhi.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // A residence over 50 characters keeps its first two characters. There is no
                // GetA0112 fallback here.
                if (A0112TXT.Length > 50)
                {
                    A0112TXT = A0112TXT.Substring(0, 2);
                }

                //抽取工作年限
                string F21 = "";
                // Work years follow the same three-step order: regexes, the 工作年限 label, then the
                // phrase list.
                F21 = GetnianxianJob(getTxt);
                if (F21.Trim() == "")
                {
                    if (A0165Index > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {
                            if (item.Index > A0165Index && item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            F21 = getTxt.Substring(A0165Index + A0165Str.Length, (nextLabelIndex - A0165Index - A0165Str.Length)).Replace("：", "").Replace(":", "");
                            if (F21.Length > 50)
                            {
                                F21 = F21.Substring(0, 49);
                            }
                        }
                    }
                }
                if (F21.Trim() == "")
                {

                    string[] jbb = { "在读学生", "应届毕业生", "一年以上", "二年以上", "三年以上", "五年以上", "八年以上", "十年以上", "一年半", "一年", "二年半", "二年", "三年半", "三年", "四年半", "四年", "五年半", "五年", "半年", "1年以上", "2年以上", "3年以上" };
                    for (int im = 0; im < jbb.Length; im++)
                    {
                        if (cls_BaseInfo.GetMatchIndex(jbb[im].ToString(), getTxt) > 0)
                        {
                            F21 = jbb[im].Trim().ToString();
                            break;
                        }
                    }
                }

                string F16 = "";
                string F4 = "";
                //目前年薪
                if (A0269Index > 0)
                {
                    // The current salary is read after 目前年薪 and cut to 50 characters.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0269Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - A0269Index - A0269Str.Length) < getTxt.Length)
                    {
                        F16 = getTxt.Substring(A0269Index + A0269Str.Length, (nextLabelIndex - A0269Index - A0269Str.Length)).Replace("：", "").Replace(":", "");
                        if (F16.Length > 50)
                        {
                            F16 = F16.Substring(0, 50);
                        }
                    }
                }
                //教育背景
                F4 = "";
                // The education section comes from the first of 教育背景, 教育经历 and 教育培训, with the same
                // exclusions as the first overload.
                if (eduBegStrIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > eduBegStrIndex && item.Index < nextLabelIndex && item.Value != "专业" && item.Value != "毕业院校")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - eduBegStrIndex - eduBegStr.Length) < getTxt.Length)
                    {
                        F4 = getTxt.Substring(eduBegStrIndex + eduBegStr.Length, (nextLabelIndex - eduBegStrIndex - eduBegStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        F4 = getTxt.Substring(eduBegStrIndex + eduBegStr.Length, (getTxt.Length - eduBegStrIndex - eduBegStr.Length)).Replace("'", "''");
                        if (F4.Length > 400)
                        {
                            F4 = F4.Substring(0, 400);
                        }
                    }

                }
                else if (edExpStrIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > edExpStrIndex && item.Index < nextLabelIndex && item.Value != "专业")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - edExpStrIndex - edExpStr.Length) < getTxt.Length)
                    {
                        F4 = getTxt.Substring(edExpStrIndex + edExpStr.Length, (nextLabelIndex - edExpStrIndex - edExpStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        F4 = getTxt.Substring(edExpStrIndex + edExpStr.Length, (getTxt.Length - edExpStrIndex - edExpStr.Length)).Replace("'", "''");
                        if (F4.Length > 400)
                        {
                            F4 = F4.Substring(0, 400);
                        }
                    }

                }
                else if (jyPxIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > jyPxIndex && item.Index < nextLabelIndex && item.Value != "专业")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - jyPxIndex - jyPxStr.Length) < getTxt.Length)
                    {
                        F4 = getTxt.Substring(jyPxIndex + jyPxStr.Length, (nextLabelIndex - jyPxIndex - jyPxStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        F4 = getTxt.Substring(jyPxIndex + jyPxStr.Length, (getTxt.Length - jyPxIndex - jyPxStr.Length)).Replace("'", "''");
                        if (F4.Length > 400)
                        {
                            F4 = F4.Substring(0, 400);
                        }
                    }

                }
                // Quotes are doubled for the A0110 literal in the update.
                F4 = F4.Replace("'", "''");
                //抽取学历
                string F20ST = "";
                if (F4 != "")
                {
                    // The degree comes from the education text, then the whole text, then the
                    // labels, with label results over 20 characters discarded.
                    F20ST = cls_BaseInfo.getXueLiWgx2(F4);
                }
                if (F20ST == "" || F20ST == "未填写")
                {
                    F20ST = cls_BaseInfo.getXueLiWgx2(getTxt);
                }
                if (F20ST == "" || F20ST == "未填写")
                {
                    // Only a real later label yields a value after 学历以及专业.
                    if (xueweiProjectIndex > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {
                            if (item.Index > xueweiProjectIndex && item.Index < nextLabelIndex && item.Value != zhuanye)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            F20ST = getTxt.Substring(xueweiProjectIndex + xueweiProject.Length, (nextLabelIndex - xueweiProjectIndex - xueweiProject.Length)).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (A0134Index > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {

                            if (item.Index > A0134Index && item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if ((nextLabelIndex - A0134Index - A0134Str.Length) < getTxt.Length)
                        {
                            F20ST = getTxt.Substring(A0134Index + A0134Str.Length, (nextLabelIndex - A0134Index - A0134Str.Length)).Replace("：", "").Replace(":", "");
                        }
                    }
                    if (F20ST.Length > 20)
                    {
                        F20ST = "";
                    }
                }
                string A0116 = "";
                string A0111 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // The label-based phone sources are identical to the first overload's and are used
                // only when every regex source came back empty.
                if (A0113Index > 0 && getphone.Trim() == "")
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0113Index && item.Index < nextLabelIndex && item.Value != "电话")
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - A0113Index - A0113Str.Length) < getTxt.Length)
                    {
                        getphone = getTxt.Substring(A0113Index + A0113Str.Length, (nextLabelIndex - A0113Index - A0113Str.Length)).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        getphone = getTxt.Substring(A0113Index + A0113Str.Length, (getTxt.Length - A0113Index - A0113Str.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // The order is 联系电话, 电话, 手机. Without a later label, 8, 8 and 11 characters are
                // read respectively.
                if (getphone.Trim() == "")
                {
                    if (A0115PhoneIndex > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {

                            if (item.Index > A0115PhoneIndex && item.Index < nextLabelIndex && item.Value != A0187PhoneStr)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || (nextLabelIndex - A0115PhoneIndex - A0115PhoneStr.Length) > getTxt.Length)
                        {
                            getphone = getTxt.Substring(A0115PhoneIndex + A0115PhoneStr.Length, Math.Min(8, getTxt.Length - A0115PhoneIndex - A0115PhoneStr.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            getphone = getTxt.Substring(A0115PhoneIndex + A0115PhoneStr.Length, (nextLabelIndex - A0115PhoneIndex - A0115PhoneStr.Length)).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (A0187PhoneIndex > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {

                            if (item.Index > A0187PhoneIndex && item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || (nextLabelIndex - A0187PhoneIndex - A0187PhoneStr.Length) > getTxt.Length)
                        {
                            getphone = getTxt.Substring(A0187PhoneIndex + A0187PhoneStr.Length, Math.Min(8, getTxt.Length - A0187PhoneIndex - A0187PhoneStr.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            getphone = getTxt.Substring(A0187PhoneIndex + A0187PhoneStr.Length, (nextLabelIndex - A0187PhoneIndex - A0187PhoneStr.Length)).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (shoujihaoIndex > 0)
                    {
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem item in al)
                        {

                            if (item.Index > shoujihaoIndex && item.Index < nextLabelIndex)
                            {
                                nextLabelIndex = item.Index;
                            }
                        }
                        if (nextLabelIndex == 1000000 || (nextLabelIndex - shoujihaoIndex - shoujihaoStr.Length) > getTxt.Length)
                        {
                            getphone = getTxt.Substring(shoujihaoIndex + shoujihaoStr.Length, Math.Min(11, getTxt.Length - shoujihaoIndex - shoujihaoStr.Length)).Replace("：", "").Replace(":", "");
                        }
                        else
                        {
                            getphone = getTxt.Substring(shoujihaoIndex + shoujihaoStr.Length, (nextLabelIndex - shoujihaoIndex - shoujihaoStr.Length)).Replace("：", "").Replace(":", "");
                        }

                    }

                }

                // The same normalisation applies: the first 11 characters of a long value starting
                // with 1, an empty string for other long values, otherwise stripping of
                // non-Latin-1 characters and letters.
                if (getphone.Length > 20 && getphone.Substring(0, 1) == "1")
                {
                    getphone = getphone.Substring(0, 11);
                }
                else if (getphone.Length > 20)
                {
                    getphone = "";
                }
                else
                {
                    getphone = System.Text.RegularExpressions.Regex.Replace(getphone, @"[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");
                }

                //抽取户口
                string B70 = "";
                // The hukou order is 户口所在地, then 户口 after the name label, then 原籍, 籍贯 and 户籍.
                if (hukouDidanIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > hukouDidanIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }

                    if (nextLabelIndex == 1000000 || (nextLabelIndex - hukouDidanIndex - hukouDidanStr.Length) > getTxt.Length || (nextLabelIndex - hukouDidanIndex - hukouDidanStr.Length) < 0)
                    {
                        B70 = getTxt.Substring(hukouDidanIndex + hukouDidanStr.Length, Math.Min(4, getTxt.Length - hukouDidanIndex - hukouDidanStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        B70 = getTxt.Substring(hukouDidanIndex + hukouDidanStr.Length, (nextLabelIndex - hukouDidanIndex - hukouDidanStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (A0177Index > 0 && A0177Index > A0101Index)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0177Index && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        B70 = getTxt.Substring(A0177Index + A0177Str.Length, (nextLabelIndex - A0177Index - A0177Str.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (Old_ancestralStrIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > Old_ancestralStrIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        B70 = getTxt.Substring(Old_ancestralStrIndex + Old_ancestralStr.Length, (nextLabelIndex - Old_ancestralStrIndex - Old_ancestralStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (jiguanIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > jiguanIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        B70 = getTxt.Substring(jiguanIndex + jiguanStr.Length, (nextLabelIndex - jiguanIndex - jiguanStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                else if (hukouIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > hukouIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        B70 = getTxt.Substring(hukouIndex + hukouStr.Length, (nextLabelIndex - hukouIndex - hukouStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }


                if (B70.Length > 100)
                {
                    B70 = B70.Substring(0, 2);
                }


                //生成将要插入的字段
                ValueSQL = "'" + A0101Txt.Replace("'", "''") + "','" + Str_Sex + "','" + A0117TXT_02.Replace("'", "''") + "','" + A0112TXT.Replace("'", "''") + "','" + F16.Replace("'", "''") + "'";
                // The personal block uses the same 14-literal order as the other methods.
                ValueSQL = ValueSQL + ",'','" + getEmail.Replace("'", "''") + "','" + A0116 + "','" + A0111 + "','" + getphone.Replace("'", "''") + "'";
                // TxtTitleSQL ends with work years, hukou, the empty A0125 placeholder and the
                // degree.
                TxtTitleSQL = ValueSQL + ",'" + F21.Replace("'", "''") + "','" + B70.Replace("'", "''") + "','" + A0117TXT + "','" + F20ST.Replace("'", "''") + "'";



                // A0201 is filled only by the post-insert update.
                string A0201 = "";
                if (mubiaoZhinengIndex < 0)
                {
                    mubiaoZhinengIndex = cls_BaseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                string E03z1 = "";//意向
                string E03z9 = "";//工作地
                string str_seek = "";//薪金
                string F2 = "";//行业
                // The work location comes from 目标地点, falling back to 期望工作地点 below.
                if (mubiaoDidanIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > mubiaoDidanIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        E03z9 = getTxt.Substring(mubiaoDidanIndex + mubiaoDidanStr.Length, (nextLabelIndex - mubiaoDidanIndex - mubiaoDidanStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // The salary comes from 期望工资, else from 期望月薪：, cut to 20 characters.
                if (xiwangGzIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > xiwangGzIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        str_seek = getTxt.Substring(xiwangGzIndex + xiwangGzStr.Length, (nextLabelIndex - xiwangGzIndex - xiwangGzStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    if (str_seek.Length > 20)
                    {
                        str_seek = str_seek.Substring(0, 20);
                    }
                }
                else if (xiwangYxIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > xiwangYxIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        str_seek = getTxt.Substring(xiwangYxIndex + xiwangYxStr.Length, (nextLabelIndex - xiwangYxIndex - xiwangYxStr.Length)).Replace("：", "").Replace(":", "");
                    }
                    if (str_seek.Length > 20)
                    {
                        str_seek = str_seek.Substring(0, 20);
                    }
                }
                // The intended function comes from 目标职能 or 寻求职位, read only when the span is
                // positive and shorter than the text.
                if (mubiaoZhinengIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > mubiaoZhinengIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if ((nextLabelIndex - mubiaoZhinengIndex - mubiaoZhinengStr.Length) > 0 && (nextLabelIndex - mubiaoZhinengIndex - mubiaoZhinengStr.Length) < getTxt.Length)
                    {
                        E03z1 = getTxt.Substring(mubiaoZhinengIndex + mubiaoZhinengStr.Length, (nextLabelIndex - mubiaoZhinengIndex - mubiaoZhinengStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // The industry comes only from 期望行业 and only when no 希望行业 label exists.
                if (xiwangHyIndex < 0 && A0177EmpIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0177EmpIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && (nextLabelIndex - A0177EmpIndex - A0177EmpStr.Length) > 0)
                    {
                        F2 = getTxt.Substring(A0177EmpIndex + A0177EmpStr.Length, (nextLabelIndex - A0177EmpIndex - A0177EmpStr.Length)).Replace("：", "").Replace(":", "");
                        if (F2.Length > 500)
                        {
                            F2 = F2.Substring(0, 500);
                        }
                    }
                }
                //抽取行业
                if (F2.Length > 500)
                {
                    F2 = F2.Substring(0, 300);
                }
                // 期望工作地点 is used only when 目标地点 is absent. A location over 90 characters keeps its
                // first two characters.
                if (mubiaoDidanIndex < 0 && A0177AreaIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0177AreaIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && (nextLabelIndex - A0177AreaIndex - A0177AreaStr.Length) > 0)
                    {
                        E03z9 = getTxt.Substring(A0177AreaIndex + A0177AreaStr.Length, (nextLabelIndex - A0177AreaIndex - A0177AreaStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                if (E03z9.Length > 90)
                {
                    E03z9 = E03z9.Substring(0, 2);
                }
                // 期望职位 is used only when neither function heading was found.
                if (mubiaoZhinengIndex < 0 && A0177ExaIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {
                        if (item.Index > A0177ExaIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && (nextLabelIndex - A0177ExaIndex - A0177ExaStr.Length) > 0)
                    {
                        E03z1 = getTxt.Substring(A0177ExaIndex + A0177ExaStr.Length, (nextLabelIndex - A0177ExaIndex - A0177ExaStr.Length)).Replace("：", "").Replace(":", "");
                    }
                }
                // Quotes are doubled because E03z1 is concatenated into the insert as is.
                E03z1 = E03z1.Replace("'", "''");
                if (E03z1.Length > 100)
                {
                    E03z1 = E03z1.Substring(0, 100);
                }
                string A1806 = "";
                // The company comes only from 公司：. The value must lie before a real later label
                // and is cut to 99 characters.
                if (companyIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > companyIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && (nextLabelIndex - companyIndex - companyStr.Length) > 0)
                    {
                        A1806 = getTxt.Substring(companyIndex + companyStr.Length, (nextLabelIndex - companyIndex - companyStr.Length)).Replace("：", "");

                        if (A1806.Length > 99)
                        {
                            A1806 = A1806.Substring(0, 99);
                        }
                    }
                }
                string A1801 = "";
                // The position comes from 职位： up to a real later label, cut to 140 characters.
                if (positionIndex > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem item in al)
                    {

                        if (item.Index > positionIndex && item.Index < nextLabelIndex)
                        {
                            nextLabelIndex = item.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A1801 = getTxt.Substring(positionIndex + positionStr.Length, (nextLabelIndex - positionIndex - positionStr.Length)).Replace("：", "");

                        if (A1801.Length > 140)
                        {
                            A1801 = A1801.Substring(0, 140);
                        }
                    }
                }
                // A separate THRDAL runs the insert. cmdb from the duplicate step runs the update
                // and the full-text copy.
                THRDAL cmd = new THRDAL();
                try
                {
                    string A0100 = "";
                    A0100 = getUser;
                    // getDate is normalised to yyyy-MM-dd HH:mm:ss, with an empty value meaning
                    // now. An unparsable value throws and gives false.
                    if (getDate == "")
                    {
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = System.Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    string FlagSQL = "";
                    ValueSQL = FlagSQL;
                    ValueSQL = ValueSQL + "'" + A0201 + "','" + E03z9.Replace("'", "''") + "'";
                    ValueSQL = ValueSQL + ",'" + F2.Replace("'", "''") + "','" + E03z1 + "','" + str_seek.Replace("'", "''") + "'";
                    // After the personal block come the user (OPName), subject, date (OPDate),
                    // marital status (A0105), company (F4) and position (A0206).
                    FlagSQL = ValueSQL + "," + TxtTitleSQL + ",'" + A0100.Replace("'", "''") + "','" + getSubject.Replace("'", "''") + "','" + getDate + "','" + F3 + "','" + A1806.Replace("'", "''") + "','" + A1801.Replace("'", "''") + "' ";
                    string T3113 = "";

                    T3113 = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    // These are 25 columns. Unlike the first overload there are no RKName and
                    // RKDate, so the values above carry the user and the date once each.
                    T3113 += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,subject,OPDate,A0105,F4,A0206 ";

                    // The batch inserts the row and then selects @@IDENTITY as the new row's ID.
                    string _T3113 = "insert into ZPResumeInfo(" + T3113 + ")values(" + FlagSQL + "); select @@IDentity";
                    object UserIDent = cmd.ExecuteScalar(_T3113);
                    if (UserIDent != null)
                    {
                        // Success is fixed as soon as the identity is non-null. The section pass
                        // below cannot change the result.
                        issucc = true;
                        // Errors in the section pass are swallowed, leaving the inserted row
                        // without F1, F2 and the full-text copy.
                        try
                        {
                            int E0134_Index = -1;
                            int E0130_Index = -1;
                            int E0122_Index = -1;
                            int E0127_Index = -1;
                            int E0104_Index = -1;
                            int E0110_Index = -1;
                            int E0116ZW_Index = -1;
                            string strHtm = "";
                            strHtm = getTxt;
                            E0134_Index = cls_BaseInfo.GetMatchIndex(strSelf, strHtm);
                            al.Add(new FlagItem(E0134_Index, strSelf));
                            E0130_Index = cls_BaseInfo.GetMatchIndex(strProject, strHtm);
                            al.Add(new FlagItem(E0130_Index, strProject));

                            // 教育经历 is preferred, else 教育背景, with strEduExp switched to the heading
                            // searched.
                            E0122_Index = cls_BaseInfo.GetMatchIndex(strEduExp, strHtm);
                            if (E0122_Index < 0)
                            {
                                strEduExp = "教育背景";
                                E0122_Index = cls_BaseInfo.GetMatchIndex(strEduExp, strHtm);
                                al.Add(new FlagItem(E0122_Index, strEduExp));
                            }
                            else
                            {
                                al.Add(new FlagItem(E0122_Index, strEduExp));
                            }

                            E0127_Index = cls_BaseInfo.GetMatchIndex(strZS, strHtm);
                            al.Add(new FlagItem(E0127_Index, strZS));
                            // The language section is searched from the education heading, else
                            // from the work heading, else anywhere.
                            if (E0122_Index > 0)
                            {
                                E0104_Index = strHtm.IndexOf(strYyNl, E0122_Index);
                                al.Add(new FlagItem(E0104_Index, strYyNl));
                            }
                            else if (workExpBeginIndex > 0)
                            {
                                E0104_Index = strHtm.IndexOf(strYyNl, workExpBeginIndex);
                                al.Add(new FlagItem(E0104_Index, strYyNl));
                            }
                            else
                            {
                                E0104_Index = cls_BaseInfo.GetMatchIndex(strYyNl, strHtm);
                                al.Add(new FlagItem(E0104_Index, strYyNl));
                            }

                            E0110_Index = cls_BaseInfo.GetMatchIndex(strITJnStr, strHtm);
                            al.Add(new FlagItem(E0110_Index, strITJnStr));
                            E0116ZW_Index = cls_BaseInfo.GetMatchIndex(strPxjlStr, strHtm);
                            al.Add(new FlagItem(E0116ZW_Index, strPxjlStr));

                            string F22 = "";
                            string F23 = "";
                            System.Data.SqlClient.SqlCommand cmd3;
                            // The work text comes from the dated or fallback heading, excluding
                            // 居住地 and 专业, and is capped at 800 characters at the end of the text.
                            if (workExpIndex > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem item in al)
                                {

                                    if (item.Index > workExpIndex && item.Index < nextLabelIndex && item.Value != A0117Str && item.Value != zhuanye)
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && (nextLabelIndex - workExpIndex - workExpStr.Length) < strHtm.Length)
                                {
                                    F22 = strHtm.Substring(workExpIndex + workExpStr.Length, (nextLabelIndex - workExpIndex - workExpStr.Length)).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F22 = strHtm.Substring(workExpIndex + workExpStr.Length, (strHtm.Length - workExpIndex - workExpStr.Length)).Replace("'", "''");
                                    if (F22.Length > 800)
                                    {
                                        F22 = F22.Substring(0, 800);
                                    }
                                }
                            }
                            else if (workExpBeginIndex > 0)
                            {
                                // The begin index is used when no work heading was chosen. All
                                // possible headings are four characters long, so workExp.Length
                                // skips exactly the heading.
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem item in al)
                                {

                                    if (item.Index > workExpBeginIndex && item.Index < nextLabelIndex && item.Value != A0117Str && item.Value != zhuanye)
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && (nextLabelIndex - workExpBeginIndex - workExp.Length) < strHtm.Length)
                                {
                                    F22 = strHtm.Substring(workExpBeginIndex + workExp.Length, (nextLabelIndex - workExpBeginIndex - workExp.Length)).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F22 = strHtm.Substring(workExpBeginIndex + workExp.Length, (strHtm.Length - workExpBeginIndex - workExp.Length)).Replace("'", "''");
                                    if (F22.Length > 800)
                                    {
                                        F22 = F22.Substring(0, 800);
                                    }

                                }
                            }
                            // The language text is read up to the next label with 居住地 excluded,
                            // capped at 100 characters at the end.
                            if (E0104_Index > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem item in al)
                                {
                                    if (item.Index > E0104_Index && item.Index < nextLabelIndex && item.Value != A0117Str)
                                    {
                                        nextLabelIndex = item.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && (nextLabelIndex - E0104_Index - strYyNl.Length) < strHtm.Length)
                                {
                                    F23 = strHtm.Substring(E0104_Index + strYyNl.Length, (nextLabelIndex - E0104_Index - strYyNl.Length)).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F23 = strHtm.Substring(E0104_Index + strYyNl.Length, (strHtm.Length - E0104_Index - strYyNl.Length)).Replace("'", "''");
                                    if (F23.Length > 100)
                                    {
                                        F23 = F23.Substring(0, 100);
                                    }
                                }
                            }
                            // The start year is derived only when there is work text. This method
                            // does not re-derive the company after the insert.
                            if (F22.Trim() != "")
                            {
                                A0201 = cls_BaseInfo.GetBeginWorkYear(F22);
                            }
                            {
                                // The update sets A0125 to the row's own ID, plus A0201, A0110, F1
                                // and F2. F4 keeps the company inserted from 公司：.
                                cmd3 = new System.Data.SqlClient.SqlCommand("update ZPResumeInfo set A0125='" + UserIDent.ToString() + "',A0201=@A0201,A0110='" + F4 + "',F1=@strF2,F2='" + F23 + "' where ID=" + UserIDent.ToString());
                                cmd3.Parameters.AddWithValue("@A0201", A0201 ?? "");
                                cmd3.Parameters.Add("@strF2", SqlDbType.Text).Value = F22.Replace("'", "’");
                                cmdb.ExecuteNonQuery(cmd3);
                                // The old ZPResumeInfo_3 copy is deleted and the full text is
                                // inserted as a Text parameter, with apostrophes changed to ’.
                                cmd3 = new System.Data.SqlClient.SqlCommand("delete from ZPResumeInfo_3 where ResumeID=" + UserIDent.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + UserIDent.ToString() + ",@Content)");
                                cmd3.Parameters.Add("@Content", SqlDbType.Text).Value = getTxt.Replace("'", "’");
                                cmdb.ExecuteNonQuery(cmd3);
                            }
                        }
                        catch (Exception ex)
                        {
                        }

                    }

                }
                catch
                {
                    // A failure anywhere in date parsing or the insert gives false.
                    issucc = false;
                }

                return issucc;

            }
            catch (Exception ex)
            {
                // An exception during extraction, before the insert, also gives false.
                return false;
            }
        }

        /// <summary>
        /// Returns the first work-years phrase found by three patterns tried in order, or an empty
        /// string. Each pattern is a fallback for the one before, so a match of an earlier pattern
        /// always takes precedence.
        /// </summary>
        private string GetnianxianJob(string getTxt)
        {
            ClearHtml cls_Ch = new ClearHtml();
            string simpleBB = "";
            // The first pattern is one or two Chinese or Arabic numerals directly before 年工作经验.
            // For example, 3年工作经验 or 十年工作经验 is returned whole.
            Regex r2 = new Regex(@"[一二三四五六七八九十0-9]{1,2}年工作经验");
            simpleBB = r2.Match(getTxt).Groups[0].Value;
            if (simpleBB.Trim() != "")
            {
                // The whole match is returned, including 年工作经验.
                return simpleBB;
            }
            // The second pattern is the 工作年限 heading, an optional colon, one or two numerals and
            // an optional 年.
            r2 = new Regex(@"工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");
            simpleBB = r2.Match(getTxt).Groups[0].Value;
            if (simpleBB.Trim() != "")
            {
                // The heading and colons are removed. For example, 工作年限：5年 gives 5年.
                return simpleBB.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }
            // The last pattern is a graduation date such as 2015年7月毕业, returned whole. An empty
            // string means no pattern matched.
            r2 = new Regex(@"[0-9]{4}年[0-9]{1,2}月毕业");
            return r2.Match(getTxt).Groups[0].Value;
        }
        /// <summary>
        /// Returns the first mobile-number-shaped run in the text, or an empty string.
        /// </summary>
        private string Getphone51job(string getTxt)
        {
            ClearHtml cls_Ch = new ClearHtml();
            // The pattern is a 1, then one of 3, 5, 6, 7 or 8, then nine digits: 11 digits in all.
            // There are no boundary anchors, so the first 11 digits of a longer digit run also
            // match.
            Regex r2 = new Regex(@"1[35678]{1}[0-9]{9}");
            return r2.Match(getTxt).Groups[0].Value;
        }
        /// <summary>
        /// Looks for a mobile number explicitly tied to a phone heading, trying three shapes in
        /// order and returning the digits of the first hit or an empty string.
        /// </summary>
        private string GetphoneZhaoPin1(string getTxt)
        {
            ClearHtml cls_Ch = new ClearHtml();
            string phonestr = "";
            // The first shape is the number followed by 手机 in round brackets of either width.
            Regex r3 = new Regex(@"1[35678]{1}[0-9]{9}[\(（]{1}手机[\)）]{1}");
            // The brackets and 手机 are stripped, leaving the 11 digits.
            phonestr = r3.Match(getTxt).Groups[0].Value.Replace("(", "").Replace(")", "").Replace("（", "").Replace("）", "").Replace("手机", "");
            if (phonestr.Trim() == "")
            {
                // The second shape is 手机, an optional colon, then the number.
                r3 = new Regex(@"手机[：:]{0,1}1[35678]{1}[0-9]{9}");
                phonestr = r3.Match(getTxt).Groups[0].Value.Replace("：", "").Replace(":", "").Replace("手机", "");
                if (phonestr.Trim() == "")
                {
                    // The third shape is 电话, an optional colon, then the number. It is used only
                    // when neither 手机 form matched.
                    r3 = new Regex(@"电话[：:]{0,1}1[35678]{1}[0-9]{9}");
                    phonestr = r3.Match(getTxt).Groups[0].Value.Replace("：", "").Replace(":", "").Replace("电话", "");
                }
            }
            // The result is empty when none of the three shapes occurs in the text.
            return phonestr;
        }

    }
}
