/*
 * Extracts resume fields from plain text by finding Chinese field labels and taking each value as
 * the text between its label and the nearest later label, then stores the result as a new
 * ZPResumeInfo row. Both Flag20Info overloads run the same sequence: collect label positions into
 * one list, derive name, gender and birth, ask AnalyMain for a matching resume and stop early on a
 * match, derive the remaining fields, insert, update the new row with whole section texts, and
 * save the full text in ZPResumeInfo_3. SameResume and SameResumeID carry the duplicate result
 * back to callers.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using MyHRDAL;

namespace TelleLia.Resume.RecAnaly
{
	/// <summary>
	/// Each Flag20Info call builds its own label list, GetBaseInfo helper and data-access objects,
	/// so the two public fields are the only state an instance keeps between calls. Callers that
	/// reuse one instance for several resumes should read those fields right after each call.
	/// </summary>
	public class Flag20ResumeAnanlyForDoc
	{
        /// <summary>
        /// Written only on the duplicate path, which returns true without inserting anything. A
        /// true return therefore means either "stored" or "already present", and this flag tells
        /// the two apart. Nothing in this class sets it back to false, so it keeps its last written
        /// value across later calls on the same instance.
        /// </summary>
        public bool SameResume = false;
        /// <summary>
        /// The positive ID returned by the AnalyMain duplicate check. It is written together with
        /// SameResume and keeps its last value when a later call inserts a new row instead.
        /// </summary>
        public int SameResumeID = 0;

        /// <summary>
        /// 解析Word简历
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string getSubject, string getDate)
        {
            // Parses one document's text. getSubject serves twice: as the name source when no 姓名
            // label exists and as the stored subject. getDate fills both OPDate and RKDate, with
            // an empty string meaning now, and getUser fills both OPName and RKName. The outer try
            // turns any exception raised during parsing, including out-of-range Substring calls,
            // into false. Returns true when a row was inserted or a duplicate was found.
            try
            {
                // The code below treats a negative GetMatchIndex result as "label not found". Most
                // branches test for an index greater than zero, so a label sitting at the very
                // start of the text is handled as missing. The 姓名 check uses >= 0 instead.
                GetBaseInfo getbase = new GetBaseInfo();
                ClearHtml myClearHtml = new ClearHtml();
                // Later holds the fourteen quoted personal values. It is built once the personal
                // fields are final and then spliced into the middle of the insert's value list.
                string strTmp = "";
                string strSql1 = "";
                // Section headings. Several of them are searched again after the insert to cut out
                // long sections such as education, work and language. The personal-info heading is
                // looked up under 基本信息 first and 个人信息 second.
                string strFlag_个人信息 = "基本信息";
                string strFlag_求职意向 = "求职意向";
                string strFlag_自我评价 = "自我评价";
                string strFlag_工作经验 = "工作经验";
                string strFlag_项目经验 = "项目经验";
                string strFlag_教育经历 = "教育经历";
                string strFlag_证书 = "证书";
                string strFlag_语言能力 = "语言能力";
                string strFlag_IT技能 = "IT技能";
                string strFlag_培训经历 = "培训经历";
                if (getbase.GetMatchIndex(strFlag_个人信息, getTxt) < 0)
                {
                    getbase.GetMatchIndex("个人信息", getTxt);
                }
                // Every label lookup adds a FlagItem pairing the found index with the label text.
                // A field's value ends at the smallest index in this list that is greater than the
                // field's own label index. Adding a label here can therefore shorten any field
                // that precedes it in the text. Entries with negative indexes never qualify as an
                // end, because every slice starts from a non-negative label index.
                ArrayList arraylist = new ArrayList();

                // Labels searched in the text. Several are synonyms that act as fallbacks for one
                // output field. Some contain others: 户口所在地 contains 户口, 现居住地 contains 居住地, 学历以及专业
                // contains 专业 and 移动电话 contains 电话. This is why some slices below refuse certain
                // labels as their end point.
                string strFlag_姓名 = "姓名";
                string strFlag_性别 = "性别";
                string strFlag_居住地 = "居住地";
                string strFlag_工作年限 = "工作年限";
                string strFlag_户口 = "户口";
                string strFlag_目前年薪 = "目前年薪";
                string strFlag_地址 = "地址";
                string strFlag_邮编 = "邮编";
                string strFlag_家庭电话 = "家庭电话";
                string strFlag_移动电话 = "移动电话";
                string strFlag_个人主页 = "个人主页";
                string strFlag_公司电话 = "公司电话";
                string strFlag_传呼机 = "传呼机";
                string strFlag_证件类型 = "证件类型";
                string strFlag_证件号 = "证件号";
                string strFlag_毕业学校 = "毕业学校";
                string strFlag_学历 = "学历";
                string strFlag_联系电话 = "联系电话";
                string strFlag_年龄 = "年龄";
                string strFlag_工作类型 = "工作类型";
                string strFlag_教育程度 = "教育程度";
                string strFlag_期望职位 = "期望职位";
                string strFlag_期望薪资 = "期望薪资";
                string strFlag_期望工作地点 = "期望工作地点";
                string strFlag_期望行业 = "期望行业";
                string strFlag_职业专长 = "职业专长";
                string strFlag_电子邮箱 = "电子邮箱";
                string strFlag_电话 = "电话";
                string strFlag_到岗所需时间 = "到岗所需时间";
                string strFlag_出生日期 = "出生日期";
                string strFlag_现住址 = "现住址";
                string strFlag_专业 = "专业";
                string strFlag_出生年月 = "出生年月";
                string strFlag_出身年月 = "出身年月";
                string strFlag_学历以及专业 = "学历以及专业";
                string strFlag_E_mail = "E-mail";
                string strFlag_原籍 = "原籍";
                string strFlag_政治面貌 = "政治面貌";
                string strFlag_民族 = "民族";
                string strFlag_毕业院校 = "毕业院校";
                string strFlag_教育背景 = "教育背景";
                string strFlag_现居住地 = "现居住地";
                string strFlag_手机 = "手机";
                string strFlag_Email = "Email";
                string strFlag_电子邮件 = "电子邮件";
                string strFlag_特长技能 = "特长技能";
                string strFlag_籍贯 = "籍贯";
                string strFlag_希望行业 = "希望行业";
                string strFlag_目标地点 = "目标地点";
                string strFlag_期望工资 = "期望工资";
                string strFlag_目标职能 = "目标职能";
                string strFlag_期望薪金 = "期望薪金";
                string strFlag_英语水平 = "英语水平";
                string strFlag_技术特长 = "技术特长";
                string strFlag_工作经历 = "工作经历";
                string strFlag_国籍 = "国籍";
                string strFlag_户口所在地 = "户口所在地";
                string strFlag_婚姻状况 = "婚姻状况";
                string strFlag_教育培训 = "教育培训";
                string strFlag_婚否 = "婚否";
                string strFlag_身高 = "身高";
                string strFlag_户籍 = "户籍";
                string strFlag_希望职能 = "希望职能";
                string strFlag_联系方式 = "联系方式";
                string strFlag_所在地区 = "所在地区";
                string strFlag_健康状况 = "健康状况";
                string strFlag_通信地址 = "通信地址";

                // Each lookup stores the position GetMatchIndex reports for the label, and the
                // label text is kept so later loops can exclude particular labels by value. The
                // order of these additions does not affect slicing, because only the minimum
                // following index is used.
                int intFlagInfo_姓名 = getbase.GetMatchIndex(strFlag_姓名, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_姓名, strFlag_姓名));

                int intFlagInfo_性别 = getbase.GetMatchIndex(strFlag_性别, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_性别, strFlag_性别));

                int intFlagInfo_居住地 = getbase.GetMatchIndex(strFlag_居住地, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_居住地, strFlag_居住地));

                int intFlagInfo_工作年限 = getbase.GetMatchIndex(strFlag_工作年限, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_工作年限, strFlag_工作年限));

                int intFlagInfo_户口 = getbase.GetMatchIndex(strFlag_户口, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_户口, strFlag_户口));

                int intFlagInfo_目前年薪 = getbase.GetMatchIndex(strFlag_目前年薪, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_目前年薪, strFlag_目前年薪));

                // 地址 is recorded as a boundary, but the residence slices skip it as an end. The
                // two characters also appear inside longer text such as 通信地址.
                int intFlagInfo_地址 = getbase.GetMatchIndex(strFlag_地址, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_地址, strFlag_地址));

                int intFlagInfo_邮编 = getbase.GetMatchIndex(strFlag_邮编, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_邮编, strFlag_邮编));

                int intFlagInfo_移动电话 = getbase.GetMatchIndex(strFlag_移动电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_移动电话, strFlag_移动电话));

                int intFlagInfo_家庭电话 = getbase.GetMatchIndex(strFlag_家庭电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_家庭电话, strFlag_家庭电话));

                int intFlagInfo_个人主页 = getbase.GetMatchIndex(strFlag_个人主页, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_个人主页, strFlag_个人主页));

                int intFlagInfo_公司电话 = getbase.GetMatchIndex(strFlag_公司电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_公司电话, strFlag_公司电话));

                int intFlagInfo_传呼机 = getbase.GetMatchIndex(strFlag_传呼机, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_传呼机, strFlag_传呼机));

                int intFlagInfo_证件类型 = getbase.GetMatchIndex(strFlag_证件类型, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_证件类型, strFlag_证件类型));

                int intFlagInfo_证件号 = getbase.GetMatchIndex(strFlag_证件号, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_证件号, strFlag_证件号));

                int intFlagInfo_毕业学校 = getbase.GetMatchIndex(strFlag_毕业学校, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_毕业学校, strFlag_毕业学校));

                int intFlagInfo_学历 = getbase.GetMatchIndex(strFlag_学历, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_学历, strFlag_学历));

                int intFlagInfo_联系电话 = getbase.GetMatchIndex(strFlag_联系电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_联系电话, strFlag_联系电话));

                int intFlagInfo_年龄 = getbase.GetMatchIndex(strFlag_年龄, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_年龄, strFlag_年龄));

                int intFlagInfo_工作类型 = getbase.GetMatchIndex(strFlag_工作类型, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_工作类型, strFlag_工作类型));

                int intFlagInfo_教育程度 = getbase.GetMatchIndex(strFlag_教育程度, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_教育程度, strFlag_教育程度));

                int intFlagInfo_期望职位 = getbase.GetMatchIndex(strFlag_期望职位, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望职位, strFlag_期望职位));

                int intFlagInfo_期望薪资 = getbase.GetMatchIndex(strFlag_期望薪资, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望薪资, strFlag_期望薪资));

                int intFlagInfo_期望工作地点 = getbase.GetMatchIndex(strFlag_期望工作地点, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望工作地点, strFlag_期望工作地点));

                int intFlagInfo_期望行业 = getbase.GetMatchIndex(strFlag_期望行业, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望行业, strFlag_期望行业));

                int intFlagInfo_职业专长 = getbase.GetMatchIndex(strFlag_职业专长, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_职业专长, strFlag_职业专长));

                int intFlagInfo_电子邮箱 = getbase.GetMatchIndex(strFlag_电子邮箱, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_电子邮箱, strFlag_电子邮箱));

                // 电话 is a boundary for most fields. The 移动电话 and 联系电话 slices skip it: if it is
                // reported at its place inside those labels, its index lies two characters past
                // their start, which would give a negative slice length.
                int intFlagInfo_电话 = getbase.GetMatchIndex(strFlag_电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_电话, strFlag_电话));

                // The job-intention heading is both a boundary and an anchor. When found past
                // index 0, the 工作经验 search starts from here.
                int intFlagInfo_求职意向 = getbase.GetMatchIndex(strFlag_求职意向, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_求职意向, strFlag_求职意向));

                int intFlagInfo_到岗所需时间 = getbase.GetMatchIndex(strFlag_到岗所需时间, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_到岗所需时间, strFlag_到岗所需时间));

                int intFlagInfo_出生日期 = getbase.GetMatchIndex(strFlag_出生日期, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_出生日期, strFlag_出生日期));

                int intFlagInfo_现住址 = getbase.GetMatchIndex(strFlag_现住址, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_现住址, strFlag_现住址));

                // 专业 stays in the list as a boundary for most fields. The education slices and the
                // 学历以及专业 slice skip it. Within 学历以及专业 it sits at offset 4, so using it there would
                // make the slice length 4 - 6 = -2.
                int intFlagInfo_专业 = getbase.GetMatchIndex(strFlag_专业, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_专业, strFlag_专业));

                int intFlagInfo_出生年月 = getbase.GetMatchIndex(strFlag_出生年月, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_出生年月, strFlag_出生年月));

                int intFlagInfo_出身年月 = getbase.GetMatchIndex(strFlag_出身年月, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_出身年月, strFlag_出身年月));

                int intFlagInfo_学历以及专业 = getbase.GetMatchIndex(strFlag_学历以及专业, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_学历以及专业, strFlag_学历以及专业));

                int intFlagInfo_E_mail = getbase.GetMatchIndex(strFlag_E_mail, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_E_mail, strFlag_E_mail));

                int intFlagInfo_原籍 = getbase.GetMatchIndex(strFlag_原籍, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_原籍, strFlag_原籍));

                int intFlagInfo_政治面貌 = getbase.GetMatchIndex(strFlag_政治面貌, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_政治面貌, strFlag_政治面貌));

                int intFlagInfo_民族 = getbase.GetMatchIndex(strFlag_民族, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_民族, strFlag_民族));

                int intFlagInfo_毕业院校 = getbase.GetMatchIndex(strFlag_毕业院校, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_毕业院校, strFlag_毕业院校));

                // Besides being a boundary, this position gates the last work-years fallback,
                // which runs only when 自我评价 comes after the 工作经验 heading.
                int intFlagInfo_自我评价 = getbase.GetMatchIndex(strFlag_自我评价, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_自我评价, strFlag_自我评价));

                int intFlagInfo_教育背景 = getbase.GetMatchIndex(strFlag_教育背景, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_教育背景, strFlag_教育背景));

                int intFlagInfo_教育经历 = getbase.GetMatchIndex(strFlag_教育经历, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_教育经历, strFlag_教育经历));

                int intFlagInfo_项目经验 = getbase.GetMatchIndex(strFlag_项目经验, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_项目经验, strFlag_项目经验));

                int intFlagInfo_语言能力 = getbase.GetMatchIndex(strFlag_语言能力, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_语言能力, strFlag_语言能力));

                int intFlagInfo_现居住地 = getbase.GetMatchIndex(strFlag_现居住地, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_现居住地, strFlag_现居住地));

                int intFlagInfo_手机 = getbase.GetMatchIndex(strFlag_手机, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_手机, strFlag_手机));

                // Lower-casing the whole text makes this a case-insensitive search, so Email and
                // EMAIL both match. It uses IndexOf rather than GetMatchIndex. E-mail does not
                // match here because of its hyphen; it has its own lookup above.
                int intFlagInfo_Email = getTxt.ToLower().IndexOf("email");
                arraylist.Add(new FlagItem(intFlagInfo_Email, strFlag_Email));

                // The same lower-cased IndexOf search, so the IT skills heading is found whatever
                // the case of its Latin letters. The entry is stored under the upper-case label,
                // which matters only when excluding labels by value.
                int intFlagInfo_IT技能 = getTxt.ToLower().IndexOf("it技能");
                arraylist.Add(new FlagItem(intFlagInfo_IT技能, strFlag_IT技能));

                int intFlagInfo_电子邮件 = getbase.GetMatchIndex(strFlag_电子邮件, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_电子邮件, strFlag_电子邮件));

                int intFlagInfo_特长技能 = getbase.GetMatchIndex(strFlag_特长技能, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_特长技能, strFlag_特长技能));

                int intFlagInfo_籍贯 = getbase.GetMatchIndex(strFlag_籍贯, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_籍贯, strFlag_籍贯));

                int intFlagInfo_希望行业 = getbase.GetMatchIndex(strFlag_希望行业, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_希望行业, strFlag_希望行业));

                int intFlagInfo_目标地点 = getbase.GetMatchIndex(strFlag_目标地点, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_目标地点, strFlag_目标地点));

                int intFlagInfo_期望工资 = getbase.GetMatchIndex(strFlag_期望工资, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望工资, strFlag_期望工资));

                int intFlagInfo_目标职能 = getbase.GetMatchIndex(strFlag_目标职能, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_目标职能, strFlag_目标职能));

                int intFlagInfo_期望薪金 = getbase.GetMatchIndex(strFlag_期望薪金, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望薪金, strFlag_期望薪金));

                int intFlagInfo_英语水平 = getbase.GetMatchIndex(strFlag_英语水平, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_英语水平, strFlag_英语水平));

                int intFlagInfo_技术特长 = getbase.GetMatchIndex(strFlag_技术特长, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_技术特长, strFlag_技术特长));

                int intFlagInfo_工作经历 = getbase.GetMatchIndex(strFlag_工作经历, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_工作经历, strFlag_工作经历));

                int intFlagInfo_国籍 = getbase.GetMatchIndex(strFlag_国籍, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_国籍, strFlag_国籍));

                int intFlagInfo_户口所在地 = getbase.GetMatchIndex(strFlag_户口所在地, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_户口所在地, strFlag_户口所在地));

                int intFlagInfo_婚姻状况 = getbase.GetMatchIndex(strFlag_婚姻状况, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_婚姻状况, strFlag_婚姻状况));

                int intFlagInfo_教育培训 = getbase.GetMatchIndex(strFlag_教育培训, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_教育培训, strFlag_教育培训));

                int intFlagInfo_婚否 = getbase.GetMatchIndex(strFlag_婚否, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_婚否, strFlag_婚否));

                int intFlagInfo_身高 = getbase.GetMatchIndex(strFlag_身高, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_身高, strFlag_身高));

                int intFlagInfo_户籍 = getbase.GetMatchIndex(strFlag_户籍, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_户籍, strFlag_户籍));

                int intFlagInfo_希望职能 = getbase.GetMatchIndex(strFlag_希望职能, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_希望职能, strFlag_希望职能));

                int intFlagInfo_联系方式 = getbase.GetMatchIndex(strFlag_联系方式, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_联系方式, strFlag_联系方式));

                int intFlagInfo_所在地区 = getbase.GetMatchIndex(strFlag_所在地区, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_所在地区, strFlag_所在地区));

                int intFlagInfo_健康状况 = getbase.GetMatchIndex(strFlag_健康状况, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_健康状况, strFlag_健康状况));

                int intFlagInfo_通信地址 = getbase.GetMatchIndex(strFlag_通信地址, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_通信地址, strFlag_通信地址));

                // Work experience heading. When 求职意向 was found past index 0, the first 工作经验 at or
                // after it is used, so a mention inside the personal details above it is skipped.
                // Otherwise the last occurrence in the whole text is taken. The value is added as
                // a boundary and reused by the final work-years fallback.
                int temp工作经验 = -1;
                if (intFlagInfo_求职意向 > 0)
                {
                    temp工作经验 = getTxt.IndexOf(strFlag_工作经验, intFlagInfo_求职意向);
                    arraylist.Add(new FlagItem(temp工作经验, strFlag_工作经验));
                }
                else
                {
                    temp工作经验 = getTxt.LastIndexOf(strFlag_工作经验);
                    arraylist.Add(new FlagItem(temp工作经验, strFlag_工作经验));
                }

                // Gender is 男 when it is found past index 0, otherwise 女 under the same test.
                // Because 男 is tested first, a text containing both characters yields 男 regardless
                // of their order. The local 性别 index is then moved strFlag_性别.Length (2)
                // characters before the gender character: 男 at 40 gives 38. The FlagItem already
                // in the list keeps the label index found earlier.
                string strNan_func = "男";
                string strNv_func = "女";
                int intNan_func = getbase.GetMatchIndex(strNan_func, getTxt);
                int intNv_func = getbase.GetMatchIndex(strNv_func, getTxt);
                string func_性别 = "";
                if (intNan_func > 0)
                {
                    func_性别 = strNan_func;
                    intFlagInfo_性别 = intNan_func - strFlag_性别.Length;
                }
                else if (intNv_func > 0)
                {
                    func_性别 = strNv_func;
                    intFlagInfo_性别 = intNv_func - strFlag_性别.Length;
                }

                //姓名
                string func_姓名 = "";
                // Name: the text from the end of the 姓名 label to the nearest later label, with
                // full-width and ASCII colons removed. A value longer than 3 characters is cut to
                // its first 3 unless the label that ended it was 性别. For example, 姓名 at 0 and 手机
                // at 8 give '：ABCDE', then 'ABCDE', then 'ABC'.
                if (intFlagInfo_姓名 >= 0)
                {
                    int Min_姓名F = 1000000;
                    string Min_姓名Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_姓名 && item.Index < Min_姓名F)
                        {
                            Min_姓名F = item.Index;
                            Min_姓名Value = item.Value;
                        }
                    }
                    // The length test works against the 1000000 sentinel. With 姓名 at 10 and a
                    // later label at 18 the length is 18 - 10 - 2 = 6 and the slice proceeds. With
                    // no later label the length is about 999988, so any ordinary text fails the
                    // test and the name stays empty.
                    if (getTxt.Length > Min_姓名F - intFlagInfo_姓名 - strFlag_姓名.Length)
                        func_姓名 = getTxt.Substring(intFlagInfo_姓名 + strFlag_姓名.Length, Min_姓名F - intFlagInfo_姓名 - strFlag_姓名.Length).Replace("：", "").Replace(":", "");
                    if (func_姓名.Length > 3)
                    {
                        if (Min_姓名Value != strFlag_性别)
                        {
                            func_姓名 = func_姓名.Substring(0, 3);
                        }
                    }
                }
                else
                {
                    // Without a 姓名 label, the subject line is tried. It is lower-cased, .doc is
                    // removed and the result trimmed; it is used only if 2 or 3 characters remain.
                    // For example, 'abc.doc' gives 'abc', while a longer or shorter subject leaves
                    // the name empty.
                    string strSubject = getSubject.ToLower().Replace(".doc", "").Trim();
                    if (strSubject.Length == 2 || strSubject.Length == 3)
                    {
                        func_姓名 = strSubject;
                    }
                }

                string func_籍贯 = "";
                string func_现居住地 = "";
                // Current residence comes from the first of 居住地, 通信地址 and 现住址 found past index 0.
                // The first two refuse 地址 as an end so that the 地址 inside 通信地址, or another later
                // occurrence, does not cut the value short. func_籍贯 is declared here alongside it
                // and is written into the insert as it stands.
                if (intFlagInfo_居住地 > 0)
                {
                    int Min_居住地F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_居住地 && item.Index < Min_居住地F && item.Value != "地址")
                        {
                            Min_居住地F = item.Index;
                        }
                    }
                    if (getTxt.Length > Min_居住地F - intFlagInfo_居住地 - strFlag_居住地.Length)
                        func_现居住地 = getTxt.Substring(intFlagInfo_居住地 + strFlag_居住地.Length, Min_居住地F - intFlagInfo_居住地 - strFlag_居住地.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_通信地址 > 0)
                {
                    int Min_FlagF = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_通信地址 && item.Index < Min_FlagF && item.Value != "地址")
                        {
                            Min_FlagF = item.Index;
                        }
                    }
                    // This branch also requires a positive slice length. A following label that
                    // starts at or before the end of 通信地址 therefore produces no value rather than
                    // a Substring call with a zero or negative length.
                    if (getTxt.Length > Min_FlagF - intFlagInfo_通信地址 - strFlag_通信地址.Length && Min_FlagF - intFlagInfo_通信地址 - strFlag_通信地址.Length > 0)
                        func_现居住地 = getTxt.Substring(intFlagInfo_通信地址 + strFlag_通信地址.Length, Min_FlagF - intFlagInfo_通信地址 - strFlag_通信地址.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_现住址 > 0)
                {
                    // 现住址 has no excluded end label. Its slice is guarded only by the same length
                    // comparison against the sentinel as 居住地.
                    int Min_现住址F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_现住址 && item.Index < Min_现住址F)
                        {
                            Min_现住址F = item.Index;
                        }
                    }
                    if (getTxt.Length > Min_现住址F - intFlagInfo_现住址 - strFlag_现住址.Length)
                        func_现居住地 = getTxt.Substring(intFlagInfo_现住址 + strFlag_现住址.Length, Min_现住址F - intFlagInfo_现住址 - strFlag_现住址.Length).Replace("：", "").Replace(":", "");
                }

                string func_出生年月 = "";
                // Birth value chain: 出生日期, then 出生年月, then 出身年月, then 年龄. Each is sliced up to the
                // next label, and an age value lands in the birth field as written. Only when none
                // of these labels appears past index 0 does getBirthForOther scan the whole text.
                if (intFlagInfo_出生日期 > 0)
                {
                    int Min_出生日期F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_出生日期 && item.Index < Min_出生日期F)
                        {
                            Min_出生日期F = item.Index;
                        }
                    }
                    if (getTxt.Length > Min_出生日期F - intFlagInfo_出生日期 - strFlag_出生日期.Length)
                        func_出生年月 = getTxt.Substring(intFlagInfo_出生日期 + strFlag_出生日期.Length, Min_出生日期F - intFlagInfo_出生日期 - strFlag_出生日期.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_出生年月 > 0)
                {
                    int Min_出生年月F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_出生年月 && item.Index < Min_出生年月F)
                        {
                            Min_出生年月F = item.Index;
                        }
                    }
                    if (getTxt.Length > Min_出生年月F - intFlagInfo_出生年月 - strFlag_出生年月.Length)
                        func_出生年月 = getTxt.Substring(intFlagInfo_出生年月 + strFlag_出生年月.Length, Min_出生年月F - intFlagInfo_出生年月 - strFlag_出生年月.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_出身年月 > 0)
                {
                    int Min_出身年月F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_出身年月 && item.Index < Min_出身年月F)
                        {
                            Min_出身年月F = item.Index;
                        }
                    }
                    if (getTxt.Length > Min_出身年月F - intFlagInfo_出身年月 - strFlag_出身年月.Length)
                        func_出生年月 = getTxt.Substring(intFlagInfo_出身年月 + strFlag_出身年月.Length, Min_出身年月F - intFlagInfo_出身年月 - strFlag_出身年月.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_年龄 > 0)
                {
                    int Min_年龄F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_年龄 && item.Index < Min_年龄F)
                        {
                            Min_年龄F = item.Index;
                        }
                    }
                    if (getTxt.Length > Min_年龄F - intFlagInfo_年龄 - strFlag_年龄.Length)
                        func_出生年月 = getTxt.Substring(intFlagInfo_年龄 + strFlag_年龄.Length, Min_年龄F - intFlagInfo_年龄 - strFlag_年龄.Length).Replace("：", "").Replace(":", "");
                }
                else
                {
                    // Reached only when all four birth labels are missing or at index 0. The whole
                    // text is handed over because there is no label position to start from.
                    func_出生年月 = getbase.getBirthForOther(getTxt);
                }

                //get邮箱
                string func_邮箱 = "";
                // Email is searched only from the 姓名 label onward when that label is past index 0,
                // so anything resembling an address before the name section is ignored. Otherwise
                // the whole text is searched.
                if (intFlagInfo_姓名 > 0)
                {
                    func_邮箱 = getbase.getEmail(getTxt.Substring(intFlagInfo_姓名, getTxt.Length - intFlagInfo_姓名));
                }
                else
                {
                    func_邮箱 = getbase.getEmail(getTxt);
                }
                // The result is lower-cased, and everything up to and including a 电子邮件 or e-mail
                // marker is dropped, with 电子邮件 tested first. For example, a value starting with
                // 电子邮件 loses its first 4 characters, and one with e-mail at index 3 loses its
                // first 9 (3 + 6).
                if (func_邮箱 != "")
                {
                    func_邮箱 = func_邮箱.ToLower();
                    if (func_邮箱.IndexOf("电子邮件") >= 0)
                    {
                        int temp_Email = func_邮箱.IndexOf("电子邮件");
                        func_邮箱 = func_邮箱.Substring(temp_Email + 4, func_邮箱.Length - temp_Email - 4);
                    }
                    else if (func_邮箱.IndexOf("e-mail") >= 0)
                    {
                        int temp_Email = func_邮箱.IndexOf("e-mail");
                        func_邮箱 = func_邮箱.Substring(temp_Email + 6, func_邮箱.Length - temp_Email - 6);
                    }
                }

                // myRe2 is created before the duplicate check, but it is used only for the
                // parameterised update after the insert.
                THRDAL myRe2 = new THRDAL();
                // Duplicate check on email, name, gender, birth value and subject, so those five
                // must be final before this call. A positive ID means a matching resume exists.
                // The ID is recorded and the method returns true before anything is written, so
                // none of the later fields are computed for duplicates.
                int CheckSameResumeID = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(func_邮箱, func_姓名, func_性别, func_出生年月, getSubject);
                if (CheckSameResumeID > 0)
                {
                    SameResume = true;
                    SameResumeID = CheckSameResumeID;
                    return true;
                }

                //婚姻状况
                string func_职称 = "";
                // Marital status is held in func_职称 and written to column A0105. 未婚 is tested
                // before 已婚, and an occurrence at index 0 is ignored, as with most label tests
                // here.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    func_职称 = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    func_职称 = "已婚";
                }

                //工作年限
                string func_工作年限 = "";
                // Work years come from the first source that yields a non-blank value:
                // GetnianxianJob's regexes, then the text after the 工作年限 label, then a list of
                // fixed phrases, and finally the text after the 工作经验 heading.
                func_工作年限 = GetnianxianJob(getTxt);
                // The label slice runs only when the regexes found nothing. It needs a later
                // label, because the sentinel is tested directly rather than through a length
                // comparison.
                if (func_工作年限.Trim() == "" && intFlagInfo_工作年限 > 0)
                {
                    int Min_工作年限F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_工作年限 && item.Index < Min_工作年限F)
                        {
                            Min_工作年限F = item.Index;
                        }
                    }
                    if (Min_工作年限F != 1000000)
                        func_工作年限 = getTxt.Substring(intFlagInfo_工作年限 + strFlag_工作年限.Length, Min_工作年限F - intFlagInfo_工作年限 - strFlag_工作年限.Length).Replace("：", "").Replace(":", "");
                }
                if (func_工作年限.Trim() == "")
                {
                    string temp在读学生 = "在读学生";
                    string temp应届毕业生 = "应届毕业生";
                    string temp一年以上 = "一年以上";
                    string temp二年以上 = "二年以上";
                    string temp三年以上 = "三年以上";
                    string temp五年以上 = "五年以上";
                    string temp八年以上 = "八年以上";
                    string temp十年以上 = "十年以上";
                    string temp一年半 = "一年半";
                    string temp一年 = "一年";
                    string temp二年半 = "二年半";
                    string temp二年 = "二年";
                    string temp三年半 = "三年半";
                    string temp三年 = "三年";
                    string temp四年半 = "四年半";
                    string temp四年 = "四年";
                    string temp五年半 = "五年半";
                    string temp五年 = "五年";
                    string temp半年 = "半年";
                    string temp1年以上 = "1年以上";
                    string temp2年以上 = "2年以上";
                    string temp3年以上 = "3年以上";

                    // Phrases are tried in array order, and the first one found past index 0 wins.
                    // Longer forms come before the shorter ones they contain: 一年半 before 一年, 五年以上
                    // before 五年. 在读学生 and 应届毕业生 come first, so a text mentioning either is classed
                    // that way even if it also states a number of years.
                    string[] arr_工作年限_func = { temp在读学生, temp应届毕业生, temp一年以上, temp二年以上, temp三年以上, temp五年以上, temp八年以上,
													  temp十年以上,temp一年半,temp一年,temp二年半,temp二年,temp三年半,
													  temp三年,temp四年半,temp四年,temp五年半,temp五年,temp半年,
													  temp1年以上,temp2年以上,temp3年以上};
                    for (int i = 0; i < arr_工作年限_func.Length; i++)
                    {
                        int pos_工作年限_func = getbase.GetMatchIndex(arr_工作年限_func[i].ToString(), getTxt);
                        if (pos_工作年限_func > 0)
                        {
                            func_工作年限 = arr_工作年限_func[i].Trim().ToString();
                            break;
                        }
                    }
                }

                // Last fallback: the slice after the 工作经验 heading. It runs only when that heading
                // was found past index 0 and 自我评价 lies after it. The slice ends at the nearest
                // later label, which can be 自我评价 itself.
                if (func_工作年限.Trim() == "" && temp工作经验 > 0 && intFlagInfo_自我评价 > temp工作经验)
                {
                    int temp_Min_工作年限F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > temp工作经验 && item.Index < temp_Min_工作年限F)
                        {
                            temp_Min_工作年限F = item.Index;
                        }
                    }
                    if (temp_Min_工作年限F != 1000000)
                        func_工作年限 = getTxt.Substring(temp工作经验 + strFlag_工作经验.Length, temp_Min_工作年限F - temp工作经验 - strFlag_工作经验.Length).Replace("：", "").Replace(":", "");
                }

                //现在的年薪
                string func_现在的年薪 = "";
                string func_教育背景 = "";
                // Current annual salary, sliced after 目前年薪. func_教育背景 is declared here because the
                // education block below fills it.
                if (intFlagInfo_目前年薪 > 0)
                {
                    int Min_目前年薪F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_目前年薪 && item.Index < Min_目前年薪F)
                        {
                            Min_目前年薪F = item.Index;
                        }
                    }
                    // This comparison is the name slice's test written the other way round. When
                    // no later label exists, the sentinel makes it false for any text under about
                    // a million characters, and the salary stays empty.
                    if (Min_目前年薪F - intFlagInfo_目前年薪 - strFlag_目前年薪.Length < getTxt.Length)
                        func_现在的年薪 = getTxt.Substring(intFlagInfo_目前年薪 + strFlag_目前年薪.Length, Min_目前年薪F - intFlagInfo_目前年薪 - strFlag_目前年薪.Length).Replace("：", "").Replace(":", "");
                }

                //教育背景
                if (intFlagInfo_教育背景 > 0)
                {
                    // Education text comes from the first of 教育背景, 教育经历 and 教育培训 found past index
                    // 0. 专业 is never used as an end, so a 专业 line inside the education section
                    // stays part of the value. This value goes to A0110 at insert time but is
                    // replaced by the post-insert update.
                    int Min_教育背景F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_教育背景 && item.Index < Min_教育背景F && item.Value != "专业")
                        {
                            Min_教育背景F = item.Index;
                        }
                    }
                    if (Min_教育背景F - intFlagInfo_教育背景 - strFlag_教育背景.Length < getTxt.Length)
                        func_教育背景 = getTxt.Substring(intFlagInfo_教育背景 + strFlag_教育背景.Length, Min_教育背景F - intFlagInfo_教育背景 - strFlag_教育背景.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_教育经历 > 0)
                {
                    int Min_教育经历F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_教育经历 && item.Index < Min_教育经历F && item.Value != "专业")
                        {
                            Min_教育经历F = item.Index;
                        }
                    }
                    if (Min_教育经历F - intFlagInfo_教育经历 - strFlag_教育经历.Length < getTxt.Length)
                        func_教育背景 = getTxt.Substring(intFlagInfo_教育经历 + strFlag_教育经历.Length, Min_教育经历F - intFlagInfo_教育经历 - strFlag_教育经历.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_教育培训 > 0)
                {
                    int Min_教育培训F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_教育培训 && item.Index < Min_教育培训F && item.Value != "专业")
                        {
                            Min_教育培训F = item.Index;
                        }
                    }
                    if (Min_教育培训F - intFlagInfo_教育培训 - strFlag_教育培训.Length < getTxt.Length)
                        func_教育背景 = getTxt.Substring(intFlagInfo_教育培训 + strFlag_教育培训.Length, Min_教育培训F - intFlagInfo_教育培训 - strFlag_教育培训.Length).Replace("：", "").Replace(":", "");
                }

                //get手机
                string func_手机 = "";
                string func_家庭电话 = "";
                // Analysis timestamp in yyyy-MM-dd HH:mm:ss, inserted as column A0117. It is
                // concatenated without SqlText because its format contains no quotes.
                string func_分析时间 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Mobile number after 移动电话, refusing 电话 as an end. If a later label exists, the
                // slice stops there. Otherwise the rest of the text is taken: label at 50 in a
                // 70-character text gives the 16 characters from index 54.
                if (intFlagInfo_移动电话 > 0)
                {
                    int Min_移动电话F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_移动电话 && item.Index < Min_移动电话F && item.Value != "电话")
                        {
                            Min_移动电话F = item.Index;
                        }
                    }
                    if (Min_移动电话F - intFlagInfo_移动电话 - strFlag_移动电话.Length < getTxt.Length)
                        func_手机 = getTxt.Substring(intFlagInfo_移动电话 + strFlag_移动电话.Length, Min_移动电话F - intFlagInfo_移动电话 - strFlag_移动电话.Length).Replace("：", "").Replace(":", "");
                    else if (Min_移动电话F == 1000000)
                        func_手机 = getTxt.Substring(intFlagInfo_移动电话 + strFlag_移动电话.Length, getTxt.Length - intFlagInfo_移动电话 - strFlag_移动电话.Length).Replace("：", "").Replace(":", "");
                }
                // The other phone labels are tried only when 移动电话, 家庭电话 and 公司电话 are all reported
                // as exactly -1. The order is 联系电话, then 电话, then 手机, and only the first one found
                // past index 0 is used.
                if (intFlagInfo_移动电话 == -1 && intFlagInfo_家庭电话 == -1 && intFlagInfo_公司电话 == -1)
                {
                    if (intFlagInfo_联系电话 > 0)
                    {
                        int Min_联系电话F = 1000000;
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_联系电话 && item.Index < Min_联系电话F && item.Value != strFlag_电话)
                            {
                                Min_联系电话F = item.Index;
                            }
                        }
                        // With no later label, the value is capped at 11 characters or the rest of
                        // the text, whichever is shorter. For example, 联系电话 at 100 in a
                        // 110-character text gives Min(11, 110 - 100 - 4) = 6 characters. With a
                        // later label the slice ends there, however long it is.
                        if (Min_联系电话F == 1000000 || Min_联系电话F - intFlagInfo_联系电话 - strFlag_联系电话.Length > getTxt.Length)
                            func_手机 = getTxt.Substring(intFlagInfo_联系电话 + strFlag_联系电话.Length, Math.Min(11, getTxt.Length - intFlagInfo_联系电话 - strFlag_联系电话.Length)).Replace("：", "").Replace(":", "");
                        else
                            func_手机 = getTxt.Substring(intFlagInfo_联系电话 + strFlag_联系电话.Length, Min_联系电话F - intFlagInfo_联系电话 - strFlag_联系电话.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (intFlagInfo_电话 > 0)
                    {
                        int Min_电话F = 1000000;
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_电话 && item.Index < Min_电话F)
                            {
                                Min_电话F = item.Index;
                            }
                        }
                        if (Min_电话F == 1000000 || Min_电话F - intFlagInfo_电话 - strFlag_电话.Length > getTxt.Length)
                            func_手机 = getTxt.Substring(intFlagInfo_电话 + strFlag_电话.Length, Math.Min(11, getTxt.Length - intFlagInfo_电话 - strFlag_电话.Length)).Replace("：", "").Replace(":", "");
                        else
                            func_手机 = getTxt.Substring(intFlagInfo_电话 + strFlag_电话.Length, Min_电话F - intFlagInfo_电话 - strFlag_电话.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (intFlagInfo_手机 > 0)
                    {
                        int Min_手机F = 1000000;
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_手机 && item.Index < Min_手机F)
                            {
                                Min_手机F = item.Index;
                            }
                        }
                        if (Min_手机F == 1000000 || Min_手机F - intFlagInfo_手机 - strFlag_手机.Length > getTxt.Length)
                            func_手机 = getTxt.Substring(intFlagInfo_手机 + strFlag_手机.Length, Math.Min(11, getTxt.Length - intFlagInfo_手机 - strFlag_手机.Length)).Replace("：", "").Replace(":", "");
                        else
                            func_手机 = getTxt.Substring(intFlagInfo_手机 + strFlag_手机.Length, Min_手机F - intFlagInfo_手机 - strFlag_手机.Length).Replace("：", "").Replace(":", "");
                    }
                    // If every labelled attempt left the value blank, Getphone51job supplies the
                    // first run of 11 or 12 digits found anywhere in the text.
                    if (func_手机.Trim() == "")
                    {
                        func_手机 = Getphone51job(getTxt);
                    }
                }
                // Deletes every character outside 0x00–0xFF and every ASCII letter. Digits, spaces
                // and Latin-1 punctuation are kept. The pattern can also match an empty string,
                // which removes nothing. For example, '12-34 ab手机' becomes '12-34 '.
                func_手机 = System.Text.RegularExpressions.Regex.Replace(func_手机, "[^\\x00-\\xff]{0,1}[a-zA-Z]{0,1}", "");

                //获得户籍所在地
                string func_户口 = "";
                // Household registration: 户口所在地 first, then 户口, 原籍, 籍贯 and 户籍. Only the first
                // branch has a fallback when no later label exists; it keeps at most 4 characters
                // after the label. The other branches stay empty unless a later label ends their
                // slice.
                if (intFlagInfo_户口所在地 > 0)
                {
                    int Min_户口所在地F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_户口所在地 && item.Index < Min_户口所在地F)
                        {
                            Min_户口所在地F = item.Index;
                        }
                    }
                    // Example of the fallback: 户口所在地 at 20 in a 26-character text gives Min(4, 26
                    // - 20 - 5) = 1 character. With a later label inside range, the normal slice
                    // up to that label is used instead.
                    if (Min_户口所在地F == 1000000 || Min_户口所在地F - intFlagInfo_户口所在地 - strFlag_户口所在地.Length > getTxt.Length)
                        func_户口 = getTxt.Substring(intFlagInfo_户口所在地 + strFlag_户口所在地.Length, Math.Min(4, getTxt.Length - intFlagInfo_户口所在地 - strFlag_户口所在地.Length)).Replace("：", "").Replace(":", "");
                    else
                        func_户口 = getTxt.Substring(intFlagInfo_户口所在地 + strFlag_户口所在地.Length, Min_户口所在地F - intFlagInfo_户口所在地 - strFlag_户口所在地.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_户口 > 0)
                {
                    int Min_户口F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_户口 && item.Index < Min_户口F)
                        {
                            Min_户口F = item.Index;
                        }
                    }
                    // 户口 and 户口所在地 usually share a start index, so 户口所在地 never ends a 户口 slice.
                    // The 户口 slice instead ends at the next different label.
                    if (Min_户口F != 1000000)
                        func_户口 = getTxt.Substring(intFlagInfo_户口 + strFlag_户口.Length, Min_户口F - intFlagInfo_户口 - strFlag_户口.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_原籍 > 0)
                {
                    int Min_原籍F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_原籍 && item.Index < Min_原籍F)
                        {
                            Min_原籍F = item.Index;
                        }
                    }
                    if (Min_原籍F != 1000000)
                        func_户口 = getTxt.Substring(intFlagInfo_原籍 + strFlag_原籍.Length, Min_原籍F - intFlagInfo_原籍 - strFlag_原籍.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_籍贯 > 0)
                {
                    int Min_籍贯F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_籍贯 && item.Index < Min_籍贯F)
                        {
                            Min_籍贯F = item.Index;
                        }
                    }
                    if (Min_籍贯F != 1000000)
                        func_户口 = getTxt.Substring(intFlagInfo_籍贯 + strFlag_籍贯.Length, Min_籍贯F - intFlagInfo_籍贯 - strFlag_籍贯.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_户籍 > 0)
                {
                    int Min_户籍F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_户籍 && item.Index < Min_户籍F)
                        {
                            Min_户籍F = item.Index;
                        }
                    }
                    if (Min_户籍F != 1000000)
                        func_户口 = getTxt.Substring(intFlagInfo_户籍 + strFlag_户籍.Length, Min_户籍F - intFlagInfo_户籍 - strFlag_户籍.Length).Replace("：", "").Replace(":", "");
                }

                string strl_funcxueli = "";
                // Education level starts from getXueLiWgx2. Only the results '' and 未填写 enter the
                // switch's single block. That block slices after 学历以及专业, refusing 专业 as an end, or
                // else after 学历. Any other helper result passes through unchanged.
                strl_funcxueli = getbase.getXueLiWgx2(getTxt);
                switch (strl_funcxueli)
                {
                    case "":
                    case "未填写":
                    if (intFlagInfo_学历以及专业 > 0)
                    {
                        int Min_学历以及专业F = 1000000;
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_学历以及专业 && item.Index < Min_学历以及专业F && item.Value != strFlag_专业)
                            {
                                Min_学历以及专业F = item.Index;
                            }
                        }
                        if (Min_学历以及专业F != 1000000)
                            strl_funcxueli = getTxt.Substring(intFlagInfo_学历以及专业 + strFlag_学历以及专业.Length, Min_学历以及专业F - intFlagInfo_学历以及专业 - strFlag_学历以及专业.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (intFlagInfo_学历 > 0)
                    {
                        int Min_学历F = 1000000;
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_学历 && item.Index < Min_学历F)
                            {
                                Min_学历F = item.Index;
                            }
                        }
                        // The 学历 slice uses the length comparison. With no later label it stays at
                        // whatever getXueLiWgx2 returned.
                        if (Min_学历F - intFlagInfo_学历 - strFlag_学历.Length < getTxt.Length)
                            strl_funcxueli = getTxt.Substring(intFlagInfo_学历 + strFlag_学历.Length, Min_学历F - intFlagInfo_学历 - strFlag_学历.Length).Replace("：", "").Replace(":", "");
                    }
                        break;
                }

                // A slice that came out empty, or a value still equal to 未填写, is replaced by a
                // fresh getXueLiWgx2 call on the same text.
                if (strl_funcxueli == "" || strl_funcxueli == "未填写")
                {
                    strl_funcxueli = getbase.getXueLiWgx2(getTxt);
                }

                // Fourteen quoted values in fixed order, matching the fourteen columns from A0101
                // to A0124 in the insert's column list. This line covers name, gender, birth,
                // residence and salary. The next line adds education, email, home phone, analysis
                // time and mobile. Adding or removing a value requires the same change at the same
                // position in the column list.
                string strValue = "'" + SqlText(func_姓名) + "','" + SqlText(func_性别) + "','" + SqlText(func_出生年月) + "','" + SqlText(func_现居住地) + "','" + SqlText(func_现在的年薪) + "'";
                strValue = strValue + ",'" + SqlText(func_教育背景) + "','" + SqlText(func_邮箱) + "','" + SqlText(func_家庭电话) + "','" + func_分析时间 + "','" + SqlText(func_手机) + "'";

                // Completes the fourteen with work years (A0104), household (A0111), the 籍贯 value
                // (A0125) and education level (A0124). Every free-text value passes through
                // SqlText before being wrapped in quotes.
                strTmp = strValue + ",'" + SqlText(func_工作年限) + "','" + SqlText(func_户口) + "','" + SqlText(func_籍贯) + "','" + SqlText(strl_funcxueli) + "'";

                getbase.GetMatchIndex(strFlag_求职意向, getTxt);
                string strFlagInfo_全职 = "全职";
                string strFlagInfo_兼职 = "兼职";
                string strFlagInfo_全兼职 = "全/兼职";
                string strFlagInfo_工作类型 = "";
                // Work type is the first of 全职, 全/兼职 and 兼职 found past index 0. 全/兼职 is tested
                // before 兼职 because it contains 兼职. A text that mentions 全职 anywhere is classed 全职
                // first.
                string[] arr_工作类型_func = { strFlagInfo_全职, strFlagInfo_全兼职, strFlagInfo_兼职 };
                for (int i = 0; i < arr_工作类型_func.Length; i++)
                {
                    int pos_工作类型_func = getbase.GetMatchIndex(arr_工作类型_func[i].ToString(), getTxt);
                    if (pos_工作类型_func > 0)
                    {
                        strFlagInfo_工作类型 = arr_工作类型_func[i].ToString();
                        break;
                    }
                }

                // 寻求职位 stands in for a missing 目标职能 label. Both are 4 characters long, so the
                // slice below, which skips strFlag_目标职能.Length characters, still starts right
                // after whichever label was found. 寻求职位 is not in the label list, so it never ends
                // another field's slice.
                if (intFlagInfo_目标职能 < 0)
                {
                    intFlagInfo_目标职能 = getbase.GetMatchIndex("寻求职位", getTxt);
                }
                // Job-intention fields. The primary labels are 希望行业, 目标地点, 期望工资 and 目标职能. Each has
                // a synonym tried only when the primary index is negative: 期望行业, 期望工作地点, 期望薪资 then
                // 期望薪金, and 期望职位.
                string func_希望行业 = "";
                string func_目标地点 = "";
                string func_目标薪金 = "";
                string func_目标职能 = "";
                if (intFlagInfo_希望行业 > 0)
                {
                    int Min_希望行业F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_希望行业 && item.Index < Min_希望行业F)
                        {
                            Min_希望行业F = item.Index;
                        }
                    }
                    if (Min_希望行业F != 1000000)
                        func_希望行业 = getTxt.Substring(intFlagInfo_希望行业 + strFlag_希望行业.Length, Min_希望行业F - intFlagInfo_希望行业 - strFlag_希望行业.Length).Replace("：", "").Replace(":", "");
                }
                if (intFlagInfo_目标地点 > 0)
                {
                    int Min_目标地点F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_目标地点 && item.Index < Min_目标地点F)
                        {
                            Min_目标地点F = item.Index;
                        }
                    }
                    if (Min_目标地点F != 1000000)
                        func_目标地点 = getTxt.Substring(intFlagInfo_目标地点 + strFlag_目标地点.Length, Min_目标地点F - intFlagInfo_目标地点 - strFlag_目标地点.Length).Replace("：", "").Replace(":", "");
                }
                if (intFlagInfo_期望工资 > 0)
                {
                    int Min_期望工资F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_期望工资 && item.Index < Min_期望工资F)
                        {
                            Min_期望工资F = item.Index;
                        }
                    }
                    if (Min_期望工资F != 1000000)
                        func_目标薪金 = getTxt.Substring(intFlagInfo_期望工资 + strFlag_期望工资.Length, Min_期望工资F - intFlagInfo_期望工资 - strFlag_期望工资.Length).Replace("：", "").Replace(":", "");
                }
                if (intFlagInfo_目标职能 > 0)
                {
                    int Min_目标职能F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_目标职能 && item.Index < Min_目标职能F)
                        {
                            Min_目标职能F = item.Index;
                        }
                    }
                    if (Min_目标职能F - intFlagInfo_目标职能 - strFlag_目标职能.Length < getTxt.Length)
                        func_目标职能 = getTxt.Substring(intFlagInfo_目标职能 + strFlag_目标职能.Length, Min_目标职能F - intFlagInfo_目标职能 - strFlag_目标职能.Length).Replace("：", "").Replace(":", "");
                }
                // The industry fallback requires 希望行业 to be negative. A 希望行业 found exactly at
                // index 0 therefore blocks this branch while also yielding nothing itself.
                if (intFlagInfo_希望行业 < 0 && intFlagInfo_期望行业 > 0)
                {
                    int Min_期望行业F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_期望行业 && item.Index < Min_期望行业F)
                        {
                            Min_期望行业F = item.Index;
                        }
                    }
                    if (Min_期望行业F != 1000000)
                        func_希望行业 = getTxt.Substring(intFlagInfo_期望行业 + strFlag_期望行业.Length, Min_期望行业F - intFlagInfo_期望行业 - strFlag_期望行业.Length).Replace("：", "").Replace(":", "");
                }
                if (intFlagInfo_目标地点 < 0 && intFlagInfo_期望工作地点 > 0)
                {
                    int Min_期望工作地点F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_期望工作地点 && item.Index < Min_期望工作地点F)
                        {
                            Min_期望工作地点F = item.Index;
                        }
                    }
                    if (Min_期望工作地点F != 1000000)
                        func_目标地点 = getTxt.Substring(intFlagInfo_期望工作地点 + strFlag_期望工作地点.Length, Min_期望工作地点F - intFlagInfo_期望工作地点 - strFlag_期望工作地点.Length).Replace("：", "").Replace(":", "");
                }
                // Salary fallbacks run only when 期望工资 is negative. 期望薪资 is tried before 期望薪金, and
                // both use the length comparison, so each needs a later label to produce a value.
                if (intFlagInfo_期望工资 < 0)
                {
                    if (intFlagInfo_期望薪资 > 0)
                    {
                        int Min_期望薪资F = 1000000;
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_期望薪资 && item.Index < Min_期望薪资F)
                            {
                                Min_期望薪资F = item.Index;
                            }
                        }
                        if (Min_期望薪资F - intFlagInfo_期望薪资 - strFlag_期望薪资.Length < getTxt.Length)
                            func_目标薪金 = getTxt.Substring(intFlagInfo_期望薪资 + strFlag_期望薪资.Length, Min_期望薪资F - intFlagInfo_期望薪资 - strFlag_期望薪资.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (intFlagInfo_期望薪金 > 0)
                    {
                        int Min_期望薪金F = 1000000;
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_期望薪金 && item.Index < Min_期望薪金F)
                            {
                                Min_期望薪金F = item.Index;
                            }
                        }
                        if (Min_期望薪金F - intFlagInfo_期望薪金 - strFlag_期望薪金.Length < getTxt.Length)
                            func_目标薪金 = getTxt.Substring(intFlagInfo_期望薪金 + strFlag_期望薪金.Length, Min_期望薪金F - intFlagInfo_期望薪金 - strFlag_期望薪金.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Position fallback: 期望职位 is used only when neither 目标职能 nor 寻求职位 was found.
                if (intFlagInfo_目标职能 < 0 && intFlagInfo_期望职位 > 0)
                {
                    int Min_期望职位F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_期望职位 && item.Index < Min_期望职位F)
                        {
                            Min_期望职位F = item.Index;
                        }
                    }
                    if (Min_期望职位F != 1000000)
                        func_目标职能 = getTxt.Substring(intFlagInfo_期望职位 + strFlag_期望职位.Length, Min_期望职位F - intFlagInfo_期望职位 - strFlag_期望职位.Length).Replace("：", "").Replace(":", "");
                }
                // Everything from here to the end of the method runs inside this try, so an insert
                // failure or a bad date returns false instead of reaching the outer catch.
                THRDAL myRe = new THRDAL();
                try
                {
                    string user = "";
                    user = getUser;

                    // An empty getDate means now. Anything else is parsed by Convert.ToDateTime
                    // and reformatted, and a string it cannot parse throws into the catch below,
                    // returning false before any insert.
                    if (getDate == "")
                    {
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    // Value order: five job-intention values (A0201–A0205), the fourteen in
                    // strTmp, user twice (OPName, RKName), subject, the date twice (OPDate,
                    // RKDate) and marital status (A0105). That gives 25 values for the 25 columns
                    // listed next.
                    strSql1 = "";
                    strValue = strSql1;
                    strValue = strValue + "'" + strFlagInfo_工作类型 + "','" + SqlText(func_目标地点) + "'";
                    strValue = strValue + ",'" + SqlText(func_希望行业) + "','" + SqlText(func_目标职能) + "','" + SqlText(func_目标薪金) + "'";
                    strSql1 = strValue + "," + strTmp + ",'" + SqlText(user) + "','" + SqlText(user) + "','" + SqlText(getSubject) + "','" + getDate + "','" + getDate + "','" + func_职称 + "' ";

                    string strColumn = "";
                    // The column list must stay position-aligned with the value string built just
                    // above. Swapping two names here silently stores each value in the other's
                    // column.
                    strColumn = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    strColumn += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105";
                    // The batch ends with select @@IDentity, so the scalar read back is the last
                    // identity value SQL Server generated in the session. It is used below as the
                    // new row's ID.
                    string sqlStr = "insert into ZPResumeInfo(" + strColumn + ")values(" + strSql1 + "); select @@IDentity";
                    object a = myRe.ExecuteScalar(sqlStr);
                    // A null scalar means no ID came back. The method then returns false and skips
                    // the section texts and the full-text copy.
                    if (a != null)
                    {
                        // Second phase. Failures here are swallowed and the method still returns
                        // true, because the main row already exists. Section headings are located
                        // again and appended to the same list, so each section slice below ends at
                        // whichever label or heading follows it.
                        try
                        {
                            int intPos_求职意向 = getbase.GetMatchIndex(strFlag_求职意向, getTxt);
                            arraylist.Add(new FlagItem(intPos_求职意向, strFlag_求职意向));
                            int intProject = -1;
                            int intEducationBackGround = -1;
                            int intTraining = -1;
                            int intLanguage = -1;
                            int intChertificate = -1;
                            int intWork = -1;
                            int intITSkill = -1;
                            int intDesc = -1;
                            string strDesc = "";
                            strDesc = getTxt;

                            // Self-evaluation and project headings are added only as end markers;
                            // neither section is stored on its own.
                            intDesc = getbase.GetMatchIndex(strFlag_自我评价, strDesc);
                            arraylist.Add(new FlagItem(intDesc, strFlag_自我评价));

                            intProject = getbase.GetMatchIndex(strFlag_项目经验, strDesc);
                            arraylist.Add(new FlagItem(intProject, strFlag_项目经验));

                            // If 教育经历 is absent, the variable itself is switched to 教育背景. Both are
                            // 4 characters, so later arithmetic on strFlag_教育经历.Length is
                            // unchanged.
                            intEducationBackGround = getbase.GetMatchIndex(strFlag_教育经历, strDesc);
                            if (intEducationBackGround < 0)
                            {
                                strFlag_教育经历 = "教育背景";
                                intEducationBackGround = getbase.GetMatchIndex(strFlag_教育经历, strDesc);
                                arraylist.Add(new FlagItem(intEducationBackGround, strFlag_教育经历));
                            }
                            else
                            {
                                arraylist.Add(new FlagItem(intEducationBackGround, strFlag_教育经历));
                            }
                            // 证书 is added only as an end marker for the sections around it.
                            intChertificate = getbase.GetMatchIndex(strFlag_证书, strDesc);
                            arraylist.Add(new FlagItem(intChertificate, strFlag_证书));
                            // The language heading is searched from the education heading onward
                            // when one was found, so an earlier mention of 语言能力 is skipped.
                            // Otherwise the whole text is searched.
                            if (intEducationBackGround > 0)
                            {
                                intLanguage = strDesc.IndexOf(strFlag_语言能力, intEducationBackGround);
                                arraylist.Add(new FlagItem(intLanguage, strFlag_语言能力));
                            }
                            else
                            {
                                intLanguage = getbase.GetMatchIndex(strFlag_语言能力, strDesc);
                                arraylist.Add(new FlagItem(intLanguage, strFlag_语言能力));
                            }
                            // When 语言能力 is not found, the heading 外语/方言 is tried, and the variable
                            // changes with it. Later slices then skip 5 characters after the
                            // heading instead of 4.
                            if (intLanguage < 0)
                            {
                                strFlag_语言能力 = "外语/方言";
                                intLanguage = getbase.GetMatchIndex(strFlag_语言能力, strDesc);
                                arraylist.Add(new FlagItem(intLanguage, strFlag_语言能力));
                            }
                            intITSkill = getbase.GetMatchIndex(strFlag_IT技能, strDesc);
                            arraylist.Add(new FlagItem(intITSkill, strFlag_IT技能));

                            intTraining = getbase.GetMatchIndex(strFlag_培训经历, strDesc);
                            arraylist.Add(new FlagItem(intTraining, strFlag_培训经历));

                            // Work heading again: the first 工作经验 at or after 求职意向 when that is
                            // past index 0. Otherwise GetMatchIndex runs on the whole text, rather
                            // than taking the last occurrence as the parsing phase did.
                            if (intPos_求职意向 > 0)
                            {
                                intWork = strDesc.IndexOf(strFlag_工作经验, intPos_求职意向);
                                arraylist.Add(new FlagItem(intWork, strFlag_工作经验));
                            }
                            else
                            {
                                intWork = getbase.GetMatchIndex(strFlag_工作经验, strDesc);
                                arraylist.Add(new FlagItem(intWork, strFlag_工作经验));
                            }
                            string strEducationBackGround = "";
                            string strTraining = "";
                            string strWork = "";
                            // Education section: from after the heading to the nearest later label
                            // other than 居住地, taken only when such a label exists. Single quotes
                            // are doubled because the text is placed inside a quoted literal in
                            // the update.
                            if (intEducationBackGround > 0)
                            {
                                int Min_教育经历F = 1000000;
                                foreach (FlagItem item in arraylist)
                                {
                                    if (item.Index > intEducationBackGround && item.Index < Min_教育经历F && item.Value != strFlag_居住地)
                                    {
                                        Min_教育经历F = item.Index;
                                    }
                                }
                                // Requires a real end label. Unlike the language section,
                                // education gets no rest-of-text fallback.
                                if (Min_教育经历F != 1000000 && Min_教育经历F - intEducationBackGround - strFlag_教育经历.Length < strDesc.Length)
                                    strEducationBackGround = strDesc.Substring(intEducationBackGround + strFlag_教育经历.Length, Min_教育经历F - intEducationBackGround - strFlag_教育经历.Length).Replace("'", "''");
                            }
                            // Work section, cut the same way as education and passed to the update
                            // as a parameter rather than as a literal.
                            if (intWork > 0)
                            {
                                int Min_工作经验F = 1000000;
                                foreach (FlagItem item in arraylist)
                                {
                                    if (item.Index > intWork && item.Index < Min_工作经验F && item.Value != strFlag_居住地)
                                    {
                                        Min_工作经验F = item.Index;
                                    }
                                }
                                if (Min_工作经验F != 1000000 && Min_工作经验F - intWork - strFlag_工作经验.Length < strDesc.Length)
                                    strWork = strDesc.Substring(intWork + strFlag_工作经验.Length, Min_工作经验F - intWork - strFlag_工作经验.Length).Replace("'", "''");
                            }

                            // The language section goes into strTraining and from there into
                            // column F2. With a later label it ends there. With none it takes the
                            // rest of the text, and the truncation keeps the first 200 characters
                            // (350 remaining give 200).
                            if (intLanguage > 0)
                            {
                                int Min_语言能力F = 1000000;
                                foreach (FlagItem item in arraylist)
                                {
                                    if (item.Index > intLanguage && item.Index < Min_语言能力F && item.Value != strFlag_居住地)
                                    {
                                        Min_语言能力F = item.Index;
                                    }
                                }
                                if (Min_语言能力F != 1000000 && Min_语言能力F - intLanguage - strFlag_语言能力.Length < strDesc.Length)
                                    strTraining = strDesc.Substring(intLanguage + strFlag_语言能力.Length, Min_语言能力F - intLanguage - strFlag_语言能力.Length).Replace("'", "''");
                                else if (Min_语言能力F == 1000000)
                                {
                                    // getTxt and strDesc are the same string, so their lengths
                                    // agree and this slice runs exactly to the end of the text.
                                    strTraining = strDesc.Substring(intLanguage + strFlag_语言能力.Length, getTxt.Length - intLanguage - strFlag_语言能力.Length).Replace("'", "''");
                                    if (strTraining.Length > 200)
                                    {
                                        strTraining = strTraining.Substring(0, 200);//数据库支持长度是200
                                    }
                                }
                            }
                            SqlCommand s;
                            // Update of the new row. A0125, which held the 籍贯 value, is
                            // overwritten with the new ID. A0110 gets the education section,
                            // replacing the value inserted earlier even when this slice is empty.
                            // F1 gets the work section through @strF2, and F2 gets the language
                            // section.
                            s = new SqlCommand("update ZPResumeInfo set A0125='" + a.ToString() + "',A0110='" + strEducationBackGround + "',F1=@strF2,F2='" + strTraining + "' where ID=" + a.ToString());
                            // The parameter value is the work slice, whose quotes were already
                            // doubled, with each ' then replaced by ’.
                            s.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = strWork.Replace("'", "’");
                            myRe2.ExecuteNonQuery(s);

                            string sqlNewInto = "";
                            // The full text is stored under the new ID. Any ZPResumeInfo_3 rows
                            // for that ID are deleted first in the same batch, so only this copy
                            // remains afterwards.
                            sqlNewInto = "delete from ZPResumeInfo_3 where ResumeID=" + a.ToString();
                            sqlNewInto = sqlNewInto + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + a.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                            myRe.ExecuteNonQuery(sqlNewInto);
                        }
                        catch (Exception)
                        {
                        }
                        // Also reached when the inner try failed. True here means the main row was
                        // inserted, not that the section texts or the full-text copy were saved.
                        return true;
                    }
                    else
                    {
                        // No identity came back from the insert, so nothing after it ran.
                        return false;
                    }
                }
                catch
                {
                    // Any exception from date parsing, query building or the insert call ends here
                    // as false.
                    return false;
                }
            }
            catch (Exception)
            {
                // Catches exceptions raised during parsing and the duplicate check, such as a
                // Substring with a negative length, so this overload never throws to its caller.
                return false;
            }
        }

        /// <summary>
        /// 解析网站简历(外贸，hr99,51job企业库简历)
        /// </summary>
        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
                #region  ..

                // Parses resume text received with a message. MessageID, ResumeName (column
                // A0123), subject and Date are stored with the row, and getUser fills OPName only.
                // There is no outer try, so an exception while parsing, before the insert's try,
                // reaches the caller. The duplicate check ignores email, and there are no 通信地址,
                // subject-name or 外语/方言 fallbacks.
                string strSql1 = "";
                GetBaseInfo getbase = new GetBaseInfo();
                ClearHtml myClearHtml = new ClearHtml();

                #endregion
                string strTmp = "";
                string strFlag_个人信息 = "基本信息";
                string strFlag_求职意向 = "求职意向";
                string strFlag_自我评价 = "自我评价";
                string strFlag_工作经验 = "工作经验";
                string strFlag_项目经验 = "项目经验";
                string strFlag_教育经历 = "教育经历";
                string strFlag_证书 = "证书";
                string strFlag_语言能力 = "语言能力";
                string strFlag_IT技能 = "IT技能";
                string strFlag_培训经历 = "培训经历";
                // Unlike the getDate overload, the personal-info heading index is kept here. It
                // marks where the name fallback starts when no 姓名 label exists. 基本信息 and 个人信息 are
                // both 4 characters, so strFlag_个人信息.Length fits whichever was found.
                int intPos = getbase.GetMatchIndex(strFlag_个人信息, getTxt);
                if (intPos < 0)
                {
                    intPos = getbase.GetMatchIndex("个人信息", getTxt);
                }
                // Same label list mechanism: a field ends at the smallest recorded index greater
                // than its own label's index, and negative entries never qualify.
                ArrayList arraylist = new ArrayList();

                string strFlag_姓名 = "姓名";
                string strFlag_性别 = "性别";
                string strFlag_居住地 = "居住地";
                string strFlag_工作年限 = "工作年限";
                string strFlag_户口 = "户口";
                string strFlag_目前年薪 = "目前年薪";
                string strFlag_地址 = "地址";
                string strFlag_邮编 = "邮编";
                string strFlag_家庭电话 = "家庭电话";
                string strFlag_移动电话 = "移动电话";
                string strFlag_个人主页 = "个人主页";
                string strFlag_公司电话 = "公司电话";
                string strFlag_传呼机 = "传呼机";
                string strFlag_证件类型 = "证件类型";
                string strFlag_证件号 = "证件号";
                string strFlag_毕业学校 = "毕业学校";
                string strFlag_学历 = "学历";
                string strFlag_联系电话 = "联系电话";
                string strFlag_年龄 = "年龄";
                string strFlag_工作类型 = "工作类型";
                string strFlag_教育程度 = "教育程度";
                string strFlag_期望职位 = "期望职位";
                string strFlag_期望薪资 = "期望薪资";
                string strFlag_期望工作地点 = "期望工作地点";
                string strFlag_期望行业 = "期望行业";
                string strFlag_职业专长 = "职业专长";

                string strFlag_电子邮箱 = "电子邮箱";
                string strFlag_电话 = "电话";

                string strFlag_到岗所需时间 = "到岗所需时间";
                string strFlag_出生日期 = "出生日期";
                string strFlag_现住址 = "现住址";
                string strFlag_专业 = "专业";
                string strFlag_出生年月 = "出生年月";
                string strFlag_出身年月 = "出身年月";
                string strFlag_学历以及专业 = "学历以及专业";
                string strFlag_E_mail =  "E-mail";
                string strFlag_原籍 = "原籍";
                string strFlag_政治面貌 = "政治面貌";
                string strFlag_民族 = "民族";
                string strFlag_毕业院校 = "毕业院校";
                string strFlag_教育背景 = "教育背景";
                string strFlag_现居住地 = "现居住地";
                string strFlag_手机 = "手机";
                string strFlag_Email = "Email";
                string strFlag_电子邮件 = "电子邮件";
                string strFlag_特长技能 = "特长技能";
                string strFlag_籍贯 = "籍贯";
                string strFlag_希望行业 = "希望行业";
                string strFlag_目标地点 = "目标地点";
                string strFlag_期望工资 = "期望工资";
                string strFlag_目标职能 = "目标职能";
                string strFlag_期望薪金 = "期望薪金";
                string strFlag_英语水平 = "英语水平";
                string strFlag_技术特长 = "技术特长";
                string strFlag_工作经历 = "工作经历";
                string strFlag_国籍 = "国籍";
                string strFlag_户口所在地 = "户口所在地";
                string strFlag_婚姻状况 = "婚姻状况";
                string strFlag_教育培训 = "教育培训";

                string strFlag_联系方式 = "联系方式";
                string strFlag_所在地区 = "所在地区";
                string strFlag_健康状况 = "健康状况";
                string strFlag_婚否 = "婚否";
                string strFlag_身高 = "身高";
                string strFlag_户籍 = "户籍";
                string strFlag_希望职能 = "希望职能";

                // The lookups match the getDate overload except that 通信地址 is not searched. An
                // address under that label therefore neither fills residence nor ends another
                // field's slice.
                int intFlagInfo_姓名 = getbase.GetMatchIndex(strFlag_姓名, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_姓名, strFlag_姓名));

                int intFlagInfo_性别 = getbase.GetMatchIndex(strFlag_性别, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_性别, strFlag_性别));

                int intFlagInfo_居住地 = getbase.GetMatchIndex(strFlag_居住地, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_居住地, strFlag_居住地));

                int intFlagInfo_工作年限 = getbase.GetMatchIndex(strFlag_工作年限, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_工作年限, strFlag_工作年限));

                int intFlagInfo_户口 = getbase.GetMatchIndex(strFlag_户口, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_户口, strFlag_户口));

                int intFlagInfo_目前年薪 = getbase.GetMatchIndex(strFlag_目前年薪, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_目前年薪, strFlag_目前年薪));

                int intFlagInfo_地址 = getbase.GetMatchIndex(strFlag_地址, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_地址, strFlag_地址));

                int intFlagInfo_邮编 = getbase.GetMatchIndex(strFlag_邮编, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_邮编, strFlag_邮编));

                int intFlagInfo_移动电话 = getbase.GetMatchIndex(strFlag_移动电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_移动电话, strFlag_移动电话));

                int intFlagInfo_家庭电话 = getbase.GetMatchIndex(strFlag_家庭电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_家庭电话, strFlag_家庭电话));

                int intFlagInfo_个人主页 = getbase.GetMatchIndex(strFlag_个人主页, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_个人主页, strFlag_个人主页));

                int intFlagInfo_公司电话 = getbase.GetMatchIndex(strFlag_公司电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_公司电话, strFlag_公司电话));

                int intFlagInfo_传呼机 = getbase.GetMatchIndex(strFlag_传呼机, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_传呼机, strFlag_传呼机));

                int intFlagInfo_证件类型 = getbase.GetMatchIndex(strFlag_证件类型, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_证件类型, strFlag_证件类型));

                int intFlagInfo_证件号 = getbase.GetMatchIndex(strFlag_证件号, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_证件号, strFlag_证件号));

                int intFlagInfo_毕业学校 = getbase.GetMatchIndex(strFlag_毕业学校, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_毕业学校, strFlag_毕业学校));

                int intFlagInfo_学历 = getbase.GetMatchIndex(strFlag_学历, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_学历, strFlag_学历));

                int intFlagInfo_联系电话 = getbase.GetMatchIndex(strFlag_联系电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_联系电话, strFlag_联系电话));

                int intFlagInfo_年龄 = getbase.GetMatchIndex(strFlag_年龄, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_年龄, strFlag_年龄));

                int intFlagInfo_工作类型 = getbase.GetMatchIndex(strFlag_工作类型, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_工作类型, strFlag_工作类型));

                int intFlagInfo_教育程度 = getbase.GetMatchIndex(strFlag_教育程度, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_教育程度, strFlag_教育程度));

                int intFlagInfo_期望职位 = getbase.GetMatchIndex(strFlag_期望职位, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望职位, strFlag_期望职位));

                int intFlagInfo_期望薪资 = getbase.GetMatchIndex(strFlag_期望薪资, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望薪资, strFlag_期望薪资));

                int intFlagInfo_期望工作地点 = getbase.GetMatchIndex(strFlag_期望工作地点, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望工作地点, strFlag_期望工作地点));

                int intFlagInfo_期望行业 = getbase.GetMatchIndex(strFlag_期望行业, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望行业, strFlag_期望行业));

                int intFlagInfo_职业专长 = getbase.GetMatchIndex(strFlag_职业专长, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_职业专长, strFlag_职业专长));

                int intFlagInfo_电子邮箱 = getbase.GetMatchIndex(strFlag_电子邮箱, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_电子邮箱, strFlag_电子邮箱));

                int intFlagInfo_电话 = getbase.GetMatchIndex(strFlag_电话, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_电话, strFlag_电话));


                int intFlagInfo_求职意向 = getbase.GetMatchIndex(strFlag_求职意向, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_求职意向, strFlag_求职意向));

                int intFlagInfo_到岗所需时间 = getbase.GetMatchIndex(strFlag_到岗所需时间, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_到岗所需时间, strFlag_到岗所需时间));

                int intFlagInfo_出生日期 = getbase.GetMatchIndex(strFlag_出生日期, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_出生日期, strFlag_出生日期));

                int intFlagInfo_现住址 = getbase.GetMatchIndex(strFlag_现住址, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_现住址, strFlag_现住址));

                int intFlagInfo_专业 = getbase.GetMatchIndex(strFlag_专业, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_专业, strFlag_专业));

                int intFlagInfo_出生年月 = getbase.GetMatchIndex(strFlag_出生年月, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_出生年月, strFlag_出生年月));

                int intFlagInfo_出身年月 = getbase.GetMatchIndex(strFlag_出身年月, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_出身年月, strFlag_出身年月));

                int intFlagInfo_学历以及专业 = getbase.GetMatchIndex(strFlag_学历以及专业, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_学历以及专业, strFlag_学历以及专业));

                int intFlagInfo_E_mail = getbase.GetMatchIndex(strFlag_E_mail, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_E_mail, strFlag_E_mail));

                int intFlagInfo_原籍 = getbase.GetMatchIndex(strFlag_原籍, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_原籍, strFlag_原籍));

                int intFlagInfo_政治面貌 = getbase.GetMatchIndex(strFlag_政治面貌, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_政治面貌, strFlag_政治面貌));

                int intFlagInfo_民族 = getbase.GetMatchIndex(strFlag_民族, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_民族, strFlag_民族));

                int intFlagInfo_毕业院校 = getbase.GetMatchIndex(strFlag_毕业院校, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_毕业院校, strFlag_毕业院校));

                int intFlagInfo_自我评价 = getbase.GetMatchIndex(strFlag_自我评价, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_自我评价, strFlag_自我评价));

                int intFlagInfo_教育背景 = getbase.GetMatchIndex(strFlag_教育背景, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_教育背景, strFlag_教育背景));

                int intFlagInfo_教育经历 = getbase.GetMatchIndex(strFlag_教育经历, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_教育经历, strFlag_教育经历));

                int intFlagInfo_项目经验 = getbase.GetMatchIndex(strFlag_项目经验, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_项目经验, strFlag_项目经验));

                int intFlagInfo_语言能力 = getbase.GetMatchIndex(strFlag_语言能力, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_语言能力, strFlag_语言能力));

                int intFlagInfo_现居住地 = getbase.GetMatchIndex(strFlag_现居住地, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_现居住地, strFlag_现居住地));

                int intFlagInfo_手机 = getbase.GetMatchIndex(strFlag_手机, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_手机, strFlag_手机));

                // Case-insensitive IndexOf on the lower-cased text, so Email in any case is found.
                // E-mail is matched separately by its own lookup.
                int intFlagInfo_Email = getTxt.ToLower().IndexOf("email");
                arraylist.Add(new FlagItem(intFlagInfo_Email, strFlag_Email));

                int intFlagInfo_IT技能 = getTxt.ToLower().IndexOf("it技能"); //还要考虑小写it技能
                arraylist.Add(new FlagItem(intFlagInfo_IT技能, strFlag_IT技能));

                int intFlagInfo_电子邮件 = getbase.GetMatchIndex(strFlag_电子邮件, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_电子邮件, strFlag_电子邮件));

                int intFlagInfo_特长技能 = getbase.GetMatchIndex(strFlag_特长技能, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_特长技能, strFlag_特长技能));

                int intFlagInfo_籍贯 = getbase.GetMatchIndex(strFlag_籍贯, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_籍贯, strFlag_籍贯));

                int intFlagInfo_希望行业 = getbase.GetMatchIndex(strFlag_希望行业, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_希望行业, strFlag_希望行业));

                int intFlagInfo_目标地点 = getbase.GetMatchIndex(strFlag_目标地点, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_目标地点, strFlag_目标地点));

                int intFlagInfo_期望工资 = getbase.GetMatchIndex(strFlag_期望工资, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望工资, strFlag_期望工资));

                int intFlagInfo_目标职能 = getbase.GetMatchIndex(strFlag_目标职能, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_目标职能, strFlag_目标职能));

                int intFlagInfo_期望薪金 = getbase.GetMatchIndex(strFlag_期望薪金, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_期望薪金, strFlag_期望薪金));

                int intFlagInfo_英语水平 = getbase.GetMatchIndex(strFlag_英语水平, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_英语水平, strFlag_英语水平));

                int intFlagInfo_技术特长 = getbase.GetMatchIndex(strFlag_技术特长, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_技术特长, strFlag_技术特长));

                int intFlagInfo_工作经历 = getbase.GetMatchIndex(strFlag_工作经历, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_工作经历, strFlag_工作经历));

                int intFlagInfo_国籍 = getbase.GetMatchIndex(strFlag_国籍, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_国籍, strFlag_国籍));

                int intFlagInfo_户口所在地 = getbase.GetMatchIndex(strFlag_户口所在地, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_户口所在地, strFlag_户口所在地));

                int intFlagInfo_婚姻状况 = getbase.GetMatchIndex(strFlag_婚姻状况, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_婚姻状况, strFlag_婚姻状况));

                int intFlagInfo_教育培训 = getbase.GetMatchIndex(strFlag_教育培训, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_教育培训, strFlag_教育培训));


                int intFlagInfo_联系方式 = getbase.GetMatchIndex(strFlag_联系方式, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_联系方式, strFlag_联系方式));

                int intFlagInfo_所在地区 = getbase.GetMatchIndex(strFlag_所在地区, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_所在地区, strFlag_所在地区));

                int intFlagInfo_健康状况 = getbase.GetMatchIndex(strFlag_健康状况, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_健康状况, strFlag_健康状况));

                int intFlagInfo_婚否 = getbase.GetMatchIndex(strFlag_婚否, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_婚否, strFlag_婚否));

                int intFlagInfo_身高 = getbase.GetMatchIndex(strFlag_身高, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_身高, strFlag_身高));

                int intFlagInfo_户籍 = getbase.GetMatchIndex(strFlag_户籍, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_户籍, strFlag_户籍));

                int intFlagInfo_希望职能 = getbase.GetMatchIndex(strFlag_希望职能, getTxt);
                arraylist.Add(new FlagItem(intFlagInfo_希望职能, strFlag_希望职能));

                // When 求职意向 is past index 0, the first 工作经验 at or after it is used; otherwise the
                // last occurrence in the text. The position serves as a boundary and feeds the
                // final work-years fallback.
                int temp工作经验 = -1;
                if (intFlagInfo_求职意向 > 0)
                {
                    temp工作经验 = getTxt.IndexOf(strFlag_工作经验, intFlagInfo_求职意向);
                    arraylist.Add(new FlagItem(temp工作经验, strFlag_工作经验));
                }
                else
                {
                    temp工作经验 = getTxt.LastIndexOf(strFlag_工作经验);
                    arraylist.Add(new FlagItem(temp工作经验, strFlag_工作经验));
                }

                // 男 wins over 女 whenever it is found past index 0. Here the moved gender index
                // matters, because it bounds the name fallback below.
                string strNan_func = "男";
                string strNv_func = "女";
                int intNan_func = getbase.GetMatchIndex(strNan_func, getTxt);
                int intNv_func = getbase.GetMatchIndex(strNv_func, getTxt);
                string func_性别 = "";
                if (intNan_func > 0)
                {
                    func_性别 = strNan_func;
                    intFlagInfo_性别 = intNan_func - strFlag_性别.Length;  //如果有性别的时候,由以前的intNan-2改成 intNan-strFlag_性别.Length,主要是为了字段参数
                }
                else if (intNv_func > 0)
                {
                    func_性别 = strNv_func;
                    intFlagInfo_性别 = intNv_func - strFlag_性别.Length;
                }


                //姓名
                string func_姓名 = "";
                // Name slicing and the 3-character cut are the same as in the getDate overload. 姓名
                // at index 0 still counts as found here.
                if (intFlagInfo_姓名 >= 0)
                {
                    int Min_姓名F = 1000000;
                    string Min_姓名Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_姓名 && item.Index < Min_姓名F)
                        {
                            Min_姓名F = item.Index;
                            Min_姓名Value = item.Value;
                        }
                    }
                    if (getTxt.Length > Min_姓名F - intFlagInfo_姓名 - strFlag_姓名.Length)
                        func_姓名 = getTxt.Substring(intFlagInfo_姓名 + strFlag_姓名.Length, Min_姓名F - intFlagInfo_姓名 - strFlag_姓名.Length).Replace("：", "").Replace(":", "");
                    if (func_姓名.Length > 3)
                    {
                        if (Min_姓名Value != strFlag_性别)
                        {
                            func_姓名 = func_姓名.Substring(0, 3);
                        }
                    }
                }
                else if (intFlagInfo_性别 - intPos - strFlag_个人信息.Length - strFlag_性别.Length >= 0)
                {
                    func_姓名 = getTxt.Substring(intPos + strFlag_个人信息.Length, intFlagInfo_性别 - intPos - strFlag_个人信息.Length - strFlag_性别.Length).Trim().Replace("姓", "").Trim().Replace("名", "").Trim().Replace("性", "").Trim().Replace("别", "").Trim().Replace("：", "").Trim().Replace(":", "");
                }




                string func_籍贯 = "";
                string func_现居住地 = "";
                // Residence uses only 居住地, then 现住址. Both require a real later label because they
                // test the sentinel directly, and 居住地 still refuses 地址 as its end.
                if (intFlagInfo_居住地 > 0)
                {
                    int Min_居住地F = 1000000;
                    string Min_居住地Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_居住地 && item.Index < Min_居住地F && item.Value != "地址")
                        {
                            Min_居住地F = item.Index;
                            Min_居住地Value = item.Value;
                        }
                    }
                    if (Min_居住地F != 1000000)
                        func_现居住地 = getTxt.Substring(intFlagInfo_居住地 + strFlag_居住地.Length, Min_居住地F - intFlagInfo_居住地 - strFlag_居住地.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_现住址 > 0)
                {
                    int Min_现住址F = 1000000;
                    string Min_现住址Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_现住址 && item.Index < Min_现住址F)
                        {
                            Min_现住址F = item.Index;
                            Min_现住址Value = item.Value;
                        }
                    }
                    if (Min_现住址F != 1000000)
                        func_现居住地 = getTxt.Substring(intFlagInfo_现住址 + strFlag_现住址.Length, Min_现住址F - intFlagInfo_现住址 - strFlag_现住址.Length).Replace("：", "").Replace(":", "");
                }


                // The birth chain and order are the same as in the getDate overload. Each step
                // requires a real later label, and getBirthForOther runs only when all four labels
                // are missing or at index 0.
                string func_出生年月 = "";
                if (intFlagInfo_出生日期 > 0)
                {
                    int Min_出生日期F = 1000000;
                    string Min_出生日期Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_出生日期 && item.Index < Min_出生日期F)
                        {
                            Min_出生日期F = item.Index;
                            Min_出生日期Value = item.Value;
                        }
                    }
                    if (Min_出生日期F != 1000000)
                        func_出生年月 = getTxt.Substring(intFlagInfo_出生日期 + strFlag_出生日期.Length, Min_出生日期F - intFlagInfo_出生日期 - strFlag_出生日期.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_出生年月 > 0)
                {
                    int Min_出生年月F = 1000000;
                    string Min_出生年月Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_出生年月 && item.Index < Min_出生年月F)
                        {
                            Min_出生年月F = item.Index;
                            Min_出生年月Value = item.Value;
                        }
                    }
                    if (Min_出生年月F != 1000000)
                        func_出生年月 = getTxt.Substring(intFlagInfo_出生年月 + strFlag_出生年月.Length, Min_出生年月F - intFlagInfo_出生年月 - strFlag_出生年月.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_出身年月 > 0)
                {
                    int Min_出身年月F = 1000000;
                    string Min_出身年月Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_出身年月 && item.Index < Min_出身年月F)
                        {
                            Min_出身年月F = item.Index;
                            Min_出身年月Value = item.Value;
                        }
                    }
                    if (Min_出身年月F != 1000000)
                        func_出生年月 = getTxt.Substring(intFlagInfo_出身年月 + strFlag_出身年月.Length, Min_出身年月F - intFlagInfo_出身年月 - strFlag_出身年月.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_年龄 > 0)
                {
                    int Min_年龄F = 1000000;
                    string Min_年龄Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_年龄 && item.Index < Min_年龄F)
                        {
                            Min_年龄F = item.Index;
                            Min_年龄Value = item.Value;
                        }
                    }
                    if (Min_年龄F != 1000000)
                        func_出生年月 = getTxt.Substring(intFlagInfo_年龄 + strFlag_年龄.Length, Min_年龄F - intFlagInfo_年龄 - strFlag_年龄.Length).Replace("：", "").Replace(":", "");
                }
                else
                {
                    func_出生年月 = getbase.getBirthForOther(getTxt);
                }
                // Used only for the parameterised update after the insert. The string queries go
                // through myRe.
                THRDAL myRe2 = new THRDAL();

                // Duplicate check on name, gender, birth value and subject only. It runs before
                // email is extracted, so email plays no part. A match records the ID and returns
                // true with nothing written.
                int CheckSameResumeID= AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(func_姓名, func_性别, func_出生年月,subject);
                if (CheckSameResumeID > 0)
                {
                    SameResume = true;
                    SameResumeID = CheckSameResumeID;
                    return true;
                }

                //婚姻状况
                string func_职称 = "";
                // Marital status goes to column A0105. 未婚 is tested before 已婚, and a hit at index
                // 0 is ignored.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    func_职称 = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    func_职称 = "已婚";
                }




                //工作年限
                string func_工作年限 = "";
                // Same work-years sequence: regexes, the 工作年限 slice, the fixed phrase list, then
                // the 工作经验 slice.
                func_工作年限 = GetnianxianJob(getTxt);
                if (func_工作年限.Trim() == "" && intFlagInfo_工作年限 > 0)
                {
                    int Min_工作年限F = 1000000;
                    string Min_工作年限Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_工作年限 && item.Index < Min_工作年限F)
                        {
                            Min_工作年限F = item.Index;
                            Min_工作年限Value = item.Value;
                        }
                    }
                    if (Min_工作年限F != 1000000)
                        func_工作年限 = getTxt.Substring(intFlagInfo_工作年限 + strFlag_工作年限.Length, Min_工作年限F - intFlagInfo_工作年限 - strFlag_工作年限.Length).Replace("：", "").Replace(":", "");
                }
                // Array order decides ties, with longer phrases before the shorter ones they
                // contain and the student phrases first.
                if (func_工作年限.Trim() == "")
                {
                    string temp在读学生 = "在读学生";
                    string temp应届毕业生 = "应届毕业生";
                    string temp一年以上 = "一年以上";
                    string temp二年以上 = "二年以上";
                    string temp三年以上 = "三年以上";
                    string temp五年以上 = "五年以上";
                    string temp八年以上 = "八年以上";
                    string temp十年以上 = "十年以上";
                    string temp一年半 = "一年半";
                    string temp一年 = "一年";
                    string temp二年半 = "二年半";
                    string temp二年 = "二年";
                    string temp三年半 = "三年半";
                    string temp三年 = "三年";
                    string temp四年半 = "四年半";
                    string temp四年 = "四年";
                    string temp五年半 = "五年半";
                    string temp五年 = "五年";
                    string temp半年 = "半年";
                    string temp1年以上 = "1年以上";
                    string temp2年以上 = "2年以上";
                    string temp3年以上 = "3年以上";

                    string[] arr_工作年限_func = { temp在读学生, temp应届毕业生, temp一年以上, temp二年以上, temp三年以上, temp五年以上, temp八年以上,
													  temp十年以上,temp一年半,temp一年,temp二年半,temp二年,temp三年半,
													  temp三年,temp四年半,temp四年,temp五年半,temp五年,temp半年,
													  temp1年以上,temp2年以上,temp3年以上};
                    for (int i = 0; i < arr_工作年限_func.Length; i++)
                    {
                        int pos_工作年限_func = getbase.GetMatchIndex(arr_工作年限_func[i].ToString(), getTxt);
                        if (pos_工作年限_func > 0)
                        {
                            func_工作年限 = arr_工作年限_func[i].Trim().ToString();
                            break;
                        }

                    }
                }

                // Runs only when every earlier source was blank, the 工作经验 heading is past index 0
                // and 自我评价 comes after it.
                if (func_工作年限.Trim() == "" && temp工作经验 > 0 && intFlagInfo_自我评价 > temp工作经验)
                {
                    int temp_Min_工作年限F = 1000000;
                    string temp_Min_工作年限Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > temp工作经验 && item.Index < temp_Min_工作年限F)
                        {
                            temp_Min_工作年限F = item.Index;
                            temp_Min_工作年限Value = item.Value;
                        }
                    }
                    if (temp_Min_工作年限F != 1000000)
                        func_工作年限 = getTxt.Substring(temp工作经验 + strFlag_工作经验.Length, temp_Min_工作年限F - temp工作经验 - strFlag_工作经验.Length).Replace("：", "").Replace(":", "");
                   
                }

                //现在的年薪
                string func_现在的年薪 = "";
                string func_教育背景 = "";
                // The salary slice needs a later label in practice. The length comparison fails
                // for ordinary texts when only the sentinel remains.
                if (intFlagInfo_目前年薪 > 0)
                {
                    int Min_目前年薪F = 1000000;
                    string Min_目前年薪Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_目前年薪 && item.Index < Min_目前年薪F)
                        {
                            Min_目前年薪F = item.Index;
                            Min_目前年薪Value = item.Value;
                        }
                    }
                    if (Min_目前年薪F - intFlagInfo_目前年薪 - strFlag_目前年薪.Length < getTxt.Length)
                        func_现在的年薪 = getTxt.Substring(intFlagInfo_目前年薪 + strFlag_目前年薪.Length, Min_目前年薪F - intFlagInfo_目前年薪 - strFlag_目前年薪.Length).Replace("：", "").Replace(":", "");

                }

                //教育背景
                if (intFlagInfo_教育背景 > 0)
                {
                    // Education text comes from 教育背景, 教育经历 or 教育培训, whichever is found first in
                    // that order, with 专业 refused as an end. The post-insert update replaces this
                    // value in A0110.
                    int Min_教育背景F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_教育背景 && item.Index < Min_教育背景F && item.Value != "专业")
                        {
                            Min_教育背景F = item.Index;
                        }
                    }
                    if (Min_教育背景F - intFlagInfo_教育背景 - strFlag_教育背景.Length < getTxt.Length)
                        func_教育背景 = getTxt.Substring(intFlagInfo_教育背景 + strFlag_教育背景.Length, Min_教育背景F - intFlagInfo_教育背景 - strFlag_教育背景.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_教育经历 > 0)
                {
                    int Min_教育经历F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_教育经历 && item.Index < Min_教育经历F && item.Value != "专业")
                        {
                            Min_教育经历F = item.Index;
                        }
                    }
                    if (Min_教育经历F - intFlagInfo_教育经历 - strFlag_教育经历.Length < getTxt.Length)
                        func_教育背景 = getTxt.Substring(intFlagInfo_教育经历 + strFlag_教育经历.Length, Min_教育经历F - intFlagInfo_教育经历 - strFlag_教育经历.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_教育培训 > 0)
                {
                    int Min_教育培训F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_教育培训 && item.Index < Min_教育培训F && item.Value != "专业")
                        {
                            Min_教育培训F = item.Index;
                        }
                    }
                    if (Min_教育培训F - intFlagInfo_教育培训 - strFlag_教育培训.Length < getTxt.Length)
                        func_教育背景 = getTxt.Substring(intFlagInfo_教育培训 + strFlag_教育培训.Length, Min_教育培训F - intFlagInfo_教育培训 - strFlag_教育培训.Length).Replace("：", "").Replace(":", "");
                }
                 
                //获得户籍所在地
                string func_户口 = "";
                // Household order: 户口所在地 (with the 4-character fallback when no later label
                // exists), then 户口, 原籍, 籍贯 and 户籍, each of which needs a later label.
                if (intFlagInfo_户口所在地 > 0)
                {
                    int Min_户口所在地F = 1000000;
                    string Min_户口所在地Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_户口所在地 && item.Index < Min_户口所在地F)
                        {
                            Min_户口所在地F = item.Index;
                            Min_户口所在地Value = item.Value;
                        }
                    }
                    // With 户口所在地 at 20 in a 26-character text and no later label, Min(4, 26 - 20 -
                    // 5) keeps 1 character.
                    if (Min_户口所在地F == 1000000 || Min_户口所在地F - intFlagInfo_户口所在地 - strFlag_户口所在地.Length > getTxt.Length)
                        func_户口 = getTxt.Substring(intFlagInfo_户口所在地 + strFlag_户口所在地.Length, Math.Min(4, getTxt.Length - intFlagInfo_户口所在地 - strFlag_户口所在地.Length)).Replace("：", "").Replace(":", "");
                    else
                        func_户口 = getTxt.Substring(intFlagInfo_户口所在地 + strFlag_户口所在地.Length, Min_户口所在地F - intFlagInfo_户口所在地 - strFlag_户口所在地.Length).Replace("：", "").Replace(":", "");

                }
                else if (intFlagInfo_户口 > 0)
                {
                    int Min_户口F = 1000000;
                    string Min_户口Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_户口 && item.Index < Min_户口F)
                        {
                            Min_户口F = item.Index;
                            Min_户口Value = item.Value;
                        }
                    }
                    if (Min_户口F != 1000000)
                        func_户口 = getTxt.Substring(intFlagInfo_户口 + strFlag_户口.Length, Min_户口F - intFlagInfo_户口 - strFlag_户口.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_原籍 > 0)
                {
                    int Min_原籍F = 1000000;
                    string Min_原籍Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_原籍 && item.Index < Min_原籍F)
                        {
                            Min_原籍F = item.Index;
                            Min_原籍Value = item.Value;
                        }
                    }
                    if (Min_原籍F != 1000000)
                        func_户口 = getTxt.Substring(intFlagInfo_原籍 + strFlag_原籍.Length, Min_原籍F - intFlagInfo_原籍 - strFlag_原籍.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_籍贯 > 0)
                {
                    int Min_籍贯F = 1000000;
                    string Min_籍贯Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_籍贯 && item.Index < Min_籍贯F)
                        {
                            Min_籍贯F = item.Index;
                            Min_籍贯Value = item.Value;
                        }
                    }
                    if (Min_籍贯F != 1000000)
                        func_户口 = getTxt.Substring(intFlagInfo_籍贯 + strFlag_籍贯.Length, Min_籍贯F - intFlagInfo_籍贯 - strFlag_籍贯.Length).Replace("：", "").Replace(":", "");
                }
                else if (intFlagInfo_户籍 > 0)
                {
                    int Min_户籍F = 1000000;
                    string Min_户籍Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_户籍 && item.Index < Min_户籍F)
                        {
                            Min_户籍F = item.Index;
                            Min_户籍Value = item.Value;
                        }
                    }
                    if (Min_户籍F != 1000000)
                        func_户口 = getTxt.Substring(intFlagInfo_户籍 + strFlag_户籍.Length, Min_户籍F - intFlagInfo_户籍 - strFlag_户籍.Length).Replace("：", "").Replace(":", "");
                }

                //get邮箱
                string func_邮箱 = "";
                // Email is extracted after the duplicate check in this overload, so its value only
                // reaches the insert. The search starts at the 姓名 label when that is past index 0.
                if (intFlagInfo_姓名 > 0)
                {
                    func_邮箱 = getbase.getEmail(getTxt.Substring(intFlagInfo_姓名, getTxt.Length - intFlagInfo_姓名));
                }
                else
                {
                    func_邮箱 = getbase.getEmail(getTxt);

                }
                // Lower-cases the email and drops everything through a 电子邮件 marker (4 characters)
                // or, failing that, an e-mail marker (6 characters).
                if (func_邮箱 != "")
                {
                    func_邮箱 = func_邮箱.ToLower();
                    if (func_邮箱.IndexOf("电子邮件") >= 0)
                    {
                        int temp_Email = func_邮箱.IndexOf("电子邮件");
                        func_邮箱 = func_邮箱.Substring(temp_Email + 4, func_邮箱.Length - temp_Email - 4);
                    }
                    else if (func_邮箱.IndexOf("e-mail") >= 0)
                    {
                        int temp_Email = func_邮箱.IndexOf("e-mail");
                        func_邮箱 = func_邮箱.Substring(temp_Email + 6, func_邮箱.Length - temp_Email - 6);
                    }
                }
                //get手机
                string func_手机 = "";
                string func_家庭电话 = "";
                string func_分析时间 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Mobile after 移动电话, refusing 电话 as an end. It is taken only when a real later
                // label ends it; there is no rest-of-text fallback in this overload.
                if (intFlagInfo_移动电话 > 0)
                {
                    int Min_移动电话F = 1000000;
                    string Min_移动电话Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_移动电话 && item.Index < Min_移动电话F && item.Value != "电话")
                        {
                            Min_移动电话F = item.Index;
                            Min_移动电话Value = item.Value;
                        }
                    }
                    if (Min_移动电话F != 1000000)
                        func_手机 = getTxt.Substring(intFlagInfo_移动电话 + strFlag_移动电话.Length, Min_移动电话F - intFlagInfo_移动电话 - strFlag_移动电话.Length).Replace("：", "").Replace(":", "");
                }
                // Runs only when 移动电话, 家庭电话 and 公司电话 are all reported as exactly -1. Then 联系电话, 电话
                // and 手机 are tried in that order.
                if (intFlagInfo_移动电话 == -1 && intFlagInfo_家庭电话 == -1 && intFlagInfo_公司电话 == -1)
                {
                    if (intFlagInfo_联系电话 > 0)
                    {
                        int Min_联系电话F = 1000000;
                        string Min_联系电话Value = "";
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_联系电话 && item.Index < Min_联系电话F && item.Value != strFlag_电话)
                            {
                                Min_联系电话F = item.Index;
                                Min_联系电话Value = item.Value;
                            }
                        }
                        // With no usable later label, the value is capped at Min(11, characters
                        // remaining after the label). For example, 联系电话 at 100 in a 110-character
                        // text keeps 6.
                        if (Min_联系电话F == 1000000 || Min_联系电话F - intFlagInfo_联系电话 - strFlag_联系电话.Length > getTxt.Length)
                            func_手机 = getTxt.Substring(intFlagInfo_联系电话 + strFlag_联系电话.Length, Math.Min(11, getTxt.Length - intFlagInfo_联系电话 - strFlag_联系电话.Length)).Replace("：", "").Replace(":", "");
                        else
                            func_手机 = getTxt.Substring(intFlagInfo_联系电话 + strFlag_联系电话.Length, Min_联系电话F - intFlagInfo_联系电话 - strFlag_联系电话.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (intFlagInfo_电话 > 0)
                    {
                        int Min_电话F = 1000000;
                        string Min_电话Value = "";
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_电话 && item.Index < Min_电话F)
                            {
                                Min_电话F = item.Index;
                                Min_电话Value = item.Value;
                            }
                        }
                        if (Min_电话F == 1000000 || Min_电话F - intFlagInfo_电话 - strFlag_电话.Length > getTxt.Length)
                            func_手机 = getTxt.Substring(intFlagInfo_电话 + strFlag_电话.Length, Math.Min(11, getTxt.Length - intFlagInfo_电话 - strFlag_电话.Length)).Replace("：", "").Replace(":", "");
                        else
                            func_手机 = getTxt.Substring(intFlagInfo_电话 + strFlag_电话.Length, Min_电话F - intFlagInfo_电话 - strFlag_电话.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (intFlagInfo_手机 > 0)
                    {
                        int Min_手机F = 1000000;
                        string Min_手机Value = "";
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_手机 && item.Index < Min_手机F)
                            {
                                Min_手机F = item.Index;
                                Min_手机Value = item.Value;
                            }
                        }
                        if (Min_手机F == 1000000 || Min_手机F - intFlagInfo_手机 - strFlag_手机.Length > getTxt.Length)
                            func_手机 = getTxt.Substring(intFlagInfo_手机 + strFlag_手机.Length, Math.Min(11, getTxt.Length - intFlagInfo_手机 - strFlag_手机.Length)).Replace("：", "").Replace(":", "");
                        else
                            func_手机 = getTxt.Substring(intFlagInfo_手机 + strFlag_手机.Length, Min_手机F - intFlagInfo_手机 - strFlag_手机.Length).Replace("：", "").Replace(":", "");
                    }
                    // Blank after all labelled attempts: fall back to the first run of 11 or 12
                    // digits anywhere in the text.
                    if (func_手机.Trim() == "")
                    {
                        func_手机 = Getphone51job(getTxt);//处理51job简历的id
                    }
                }
                // Strips characters outside 0x00–0xFF and ASCII letters from the phone value,
                // leaving digits, spaces and Latin-1 punctuation.
                func_手机 = System.Text.RegularExpressions.Regex.Replace(func_手机, "[^\\x00-\\xff]{0,1}[a-zA-Z]{0,1}", "");



                string strl_funcxueli = "";
                // Education level as in the getDate overload: getXueLiWgx2 first, and slicing only
                // when it returns '' or 未填写.
                strl_funcxueli = getbase.getXueLiWgx2(getTxt);
                switch (strl_funcxueli)
                {
                    case "":
                    case "未填写":
                    if (intFlagInfo_学历以及专业 > 0)
                    {
                        int Min_学历以及专业F = 1000000;
                        string Min_学历以及专业Value = "";
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_学历以及专业 && item.Index < Min_学历以及专业F && item.Value != strFlag_专业)
                            {
                                Min_学历以及专业F = item.Index;
                                Min_学历以及专业Value = item.Value;
                            }
                        }
                        // This 学历以及专业 slice uses the length comparison instead of the sentinel
                        // test. The 专业 inside the label is still refused as an end, which keeps
                        // the length from going negative.
                        if (Min_学历以及专业F - intFlagInfo_学历以及专业 - strFlag_学历以及专业.Length < getTxt.Length)
                            strl_funcxueli = getTxt.Substring(intFlagInfo_学历以及专业 + strFlag_学历以及专业.Length, Min_学历以及专业F - intFlagInfo_学历以及专业 - strFlag_学历以及专业.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (intFlagInfo_学历 > 0)
                    {
                        int Min_学历F = 1000000;
                        string Min_学历Value = "";
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_学历 && item.Index < Min_学历F)
                            {
                                Min_学历F = item.Index;
                                Min_学历Value = item.Value;
                            }
                        }
                        if (Min_学历F - intFlagInfo_学历 - strFlag_学历.Length < getTxt.Length)
                            strl_funcxueli = getTxt.Substring(intFlagInfo_学历 + strFlag_学历.Length, Min_学历F - intFlagInfo_学历 - strFlag_学历.Length).Replace("：", "").Replace(":", "");
                    }
                        break;
                }

                // A blank or 未填写 value after slicing is replaced by another getXueLiWgx2 call on
                // the same text.
                if (strl_funcxueli == "" ||  strl_funcxueli=="未填写")
                {
                    strl_funcxueli = getbase.getXueLiWgx2(getTxt);
                }


                // The same fourteen values in the same order as the getDate overload, ending up in
                // A0101 through A0124. The order must match the column list.
                string strValue = "'" + SqlText(func_姓名) + "','" + SqlText(func_性别) + "','" + SqlText(func_出生年月) + "','" + SqlText(func_现居住地) + "','" + SqlText(func_现在的年薪) + "'";
                strValue = strValue + ",'" + SqlText(func_教育背景) + "','" + SqlText(func_邮箱) + "','" + SqlText(func_家庭电话) + "','" + func_分析时间 + "','" + SqlText(func_手机) + "'";
                
                strTmp = strValue + ",'" + SqlText(func_工作年限) + "','" + SqlText(func_户口) + "','" + SqlText(func_籍贯) + "','" + SqlText(strl_funcxueli) + "'";

                getbase.GetMatchIndex(strFlag_求职意向, getTxt);
                string strFlagInfo_全职 = "全职";
                string strFlagInfo_兼职 = "兼职";
                string strFlagInfo_全兼职 = "全/兼职";
                string strFlagInfo_工作类型 = "";
                // Work type is the first of 全职, 全/兼职 and 兼职 found past index 0. 全/兼职 precedes 兼职
                // because it contains it.
                string[] arr_工作类型_func = { strFlagInfo_全职, strFlagInfo_全兼职, strFlagInfo_兼职 };
                for (int i = 0; i < arr_工作类型_func.Length; i++)
                {
                    int pos_工作类型_func = getbase.GetMatchIndex(arr_工作类型_func[i].ToString(), getTxt);
                    if (pos_工作类型_func > 0)
                    {
                        strFlagInfo_工作类型 = arr_工作类型_func[i].ToString();
                        break;
                    }

                }

                // 寻求职位 replaces a missing 目标职能. Both are 4 characters, so the slice offset stays
                // correct.
                if (intFlagInfo_目标职能 < 0)
                {
                    intFlagInfo_目标职能 = getbase.GetMatchIndex("寻求职位", getTxt);
                }
                string func_希望行业 = "";
                string func_目标地点= "";
                string func_目标薪金 = "";
                string func_目标职能 = "";
                // Primary job-intention labels, each sliced to the next label. Their synonyms
                // below run only when the primary index is negative.
                if (intFlagInfo_希望行业 > 0)
                {
                    int Min_希望行业F = 1000000;
                    string Min_希望行业Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_希望行业 && item.Index < Min_希望行业F)
                        {
                            Min_希望行业F = item.Index;
                            Min_希望行业Value = item.Value;
                        }
                    }
                    if (Min_希望行业F != 1000000)
                        func_希望行业 = getTxt.Substring(intFlagInfo_希望行业 + strFlag_希望行业.Length, Min_希望行业F - intFlagInfo_希望行业 - strFlag_希望行业.Length).Replace("：", "").Replace(":", "");
                }
                if (intFlagInfo_目标地点 > 0)
                {
                    int Min_目标地点F = 1000000;
                    string Min_目标地点Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_目标地点 && item.Index < Min_目标地点F)
                        {
                            Min_目标地点F = item.Index;
                            Min_目标地点Value = item.Value;
                        }
                    }
                    if (Min_目标地点F != 1000000)
                        func_目标地点 = getTxt.Substring(intFlagInfo_目标地点 + strFlag_目标地点.Length, Min_目标地点F - intFlagInfo_目标地点 - strFlag_目标地点.Length).Replace("：", "").Replace(":", "");
                }
                if (intFlagInfo_期望工资 > 0)
                {
                    int Min_期望工资F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_期望工资 && item.Index < Min_期望工资F)
                        {
                            Min_期望工资F = item.Index;
                        }
                    }
                    if (Min_期望工资F != 1000000)
                        func_目标薪金 = getTxt.Substring(intFlagInfo_期望工资 + strFlag_期望工资.Length, Min_期望工资F - intFlagInfo_期望工资 - strFlag_期望工资.Length).Replace("：", "").Replace(":", "");
                }
                // The position slice uses the length comparison. With only the sentinel left it
                // stays empty in an ordinary text.
                if (intFlagInfo_目标职能 > 0)
                {
                    int Min_目标职能F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_目标职能 && item.Index < Min_目标职能F)
                        {
                            Min_目标职能F = item.Index;
                        }
                    }
                    if (Min_目标职能F - intFlagInfo_目标职能 - strFlag_目标职能.Length < getTxt.Length)
                        func_目标职能 = getTxt.Substring(intFlagInfo_目标职能 + strFlag_目标职能.Length, Min_目标职能F - intFlagInfo_目标职能 - strFlag_目标职能.Length).Replace("：", "").Replace(":", "");
                }
                if (intFlagInfo_希望行业 < 0 && intFlagInfo_期望行业 > 0)
                {
                    int Min_期望行业F = 1000000;
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_期望行业 && item.Index < Min_期望行业F)
                        {
                            Min_期望行业F = item.Index;
                        }
                    }
                    if (Min_期望行业F != 1000000)
                        func_希望行业 = getTxt.Substring(intFlagInfo_期望行业 + strFlag_期望行业.Length, Min_期望行业F - intFlagInfo_期望行业 - strFlag_期望行业.Length).Replace("：", "").Replace(":", "");
                }

                if (intFlagInfo_目标地点 < 0 && intFlagInfo_期望工作地点 > 0)
                {
                    int Min_期望工作地点F = 1000000;
                    string Min_期望工作地点Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_期望工作地点 && item.Index < Min_期望工作地点F)
                        {
                            Min_期望工作地点F = item.Index;
                            Min_期望工作地点Value = item.Value;
                        }
                    }
                    if (Min_期望工作地点F != 1000000)
                        func_目标地点 = getTxt.Substring(intFlagInfo_期望工作地点 + strFlag_期望工作地点.Length, Min_期望工作地点F - intFlagInfo_期望工作地点 - strFlag_期望工作地点.Length).Replace("：", "").Replace(":", "");
                }

                // Salary synonyms: 期望薪资, then 期望薪金, tried only when 期望工资 is negative. Each needs a
                // real later label.
                if (intFlagInfo_期望工资 < 0)
                {
                    if (intFlagInfo_期望薪资 > 0)
                    {
                        int Min_期望薪资F = 1000000;
                        string Min_期望薪资Value = "";
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_期望薪资 && item.Index < Min_期望薪资F)
                            {
                                Min_期望薪资F = item.Index;
                                Min_期望薪资Value = item.Value;
                            }
                        }
                        if (Min_期望薪资F != 1000000)
                            func_目标薪金 = getTxt.Substring(intFlagInfo_期望薪资 + strFlag_期望薪资.Length, Min_期望薪资F - intFlagInfo_期望薪资 - strFlag_期望薪资.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (intFlagInfo_期望薪金 > 0)
                    {
                        int Min_期望薪金F = 1000000;
                        string Min_期望薪金Value = "";
                        foreach (FlagItem item in arraylist)
                        {
                            if (item.Index > intFlagInfo_期望薪金 && item.Index < Min_期望薪金F)
                            {
                                Min_期望薪金F = item.Index;
                                Min_期望薪金Value = item.Value;
                            }
                        }
                        if (Min_期望薪金F != 1000000)
                            func_目标薪金 = getTxt.Substring(intFlagInfo_期望薪金 + strFlag_期望薪金.Length, Min_期望薪金F - intFlagInfo_期望薪金 - strFlag_期望薪金.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (intFlagInfo_目标职能 < 0 && intFlagInfo_期望职位 > 0)
                {
                    int Min_期望职位F = 1000000;
                    string Min_期望职位Value = "";
                    foreach (FlagItem item in arraylist)
                    {
                        if (item.Index > intFlagInfo_期望职位 && item.Index < Min_期望职位F)
                        {
                            Min_期望职位F = item.Index;
                            Min_期望职位Value = item.Value;
                        }
                    }
                    if (Min_期望职位F != 1000000)
                        func_目标职能 = getTxt.Substring(intFlagInfo_期望职位 + strFlag_期望职位.Length, Min_期望职位F - intFlagInfo_期望职位 - strFlag_期望职位.Length).Replace("：", "").Replace(":", "");
                }
                // Only the insert and everything after it are inside this try. Parsing exceptions
                // above are not caught in this overload.
                THRDAL myRe = new THRDAL();
                try
                {

                    string user = "";
                    user = getUser;

                    // Values: five job-intention fields, strTmp's fourteen, then user for OPName.
                    // MessageID, ResumeName, subject, the parsed Date and marital status are
                    // appended in the insert text itself, giving 25 values for 25 columns.
                    strSql1 = "";
                    strValue = strSql1;
                    strValue = strValue + "'" + strFlagInfo_工作类型 + "','" + SqlText(func_目标地点) + "'";
                    strValue = strValue + ",'" + SqlText(func_希望行业) + "','" + SqlText(func_目标职能) + "','" + SqlText(func_目标薪金) + "'";
                    strSql1 = strValue + "," + strTmp + ",'" + SqlText(user) + "'";

                    string strColumn = "";
                        // The column list differs from the getDate overload after OPName:
                        // MessageID, A0123 for ResumeName, subject, OPDate and A0105. There are no
                        // RKName or RKDate columns.
                        strColumn = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                        strColumn +=",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,MessageID,A0123,subject,OPDate,A0105 ";
                        // Date is parsed with Convert.ToDateTime. An empty or unparsable string
                        // throws inside this try, and the method returns false without inserting.
                        // MessageID, ResumeName and subject are quote-doubled through SqlText.
                        string sqlStr = "insert into ZPResumeInfo(" + strColumn + ")values(" + strSql1 + ",'" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','" + SqlText(subject) + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + func_职称 + "'); select @@IDentity";
                    object a = myRe.ExecuteScalar(sqlStr);
                    // A null identity skips the second phase and returns false.
                    if (a != null)
                    {
                        // Second phase: exceptions are swallowed and the method still returns
                        // true. Headings are re-found and added to the list so that section slices
                        // end at the next heading or label.
                        try
                        {
                            int intPos_求职意向 = getbase.GetMatchIndex(strFlag_求职意向, getTxt);
                            arraylist.Add(new FlagItem(intPos_求职意向, strFlag_求职意向));
                            int intProject = -1;
                            int intEducationBackGround = -1;
                            int intTraining = -1;
                            int intLanguage = -1;
                            int intChertificate = -1;
                            int intWork = -1;
                            int intITSkill = -1;
                            int intDesc = -1;
                            string strDesc = "";
                            strDesc = getTxt;

                            intDesc = getbase.GetMatchIndex(strFlag_自我评价, strDesc);
                            arraylist.Add(new FlagItem(intDesc, strFlag_自我评价));

                            intProject = getbase.GetMatchIndex(strFlag_项目经验, strDesc);
                            arraylist.Add(new FlagItem(intProject, strFlag_项目经验));

                            // Falls back to the 教育背景 heading. It has the same 4-character length,
                            // so later offsets still fit.
                            intEducationBackGround = getbase.GetMatchIndex(strFlag_教育经历, strDesc);
                            if (intEducationBackGround < 0)
                            {
                                strFlag_教育经历 = "教育背景";
                                intEducationBackGround = getbase.GetMatchIndex(strFlag_教育经历, strDesc);
                                arraylist.Add(new FlagItem(intEducationBackGround, strFlag_教育经历));
                            }
                            else
                            {
                                arraylist.Add(new FlagItem(intEducationBackGround, strFlag_教育经历));
                            }
                            intChertificate = getbase.GetMatchIndex(strFlag_证书, strDesc);
                            arraylist.Add(new FlagItem(intChertificate, strFlag_证书));
                            // The language heading is searched from the education heading when one
                            // exists. This overload has no 外语/方言 fallback, so a missing 语言能力
                            // leaves the language section empty.
                            if (intEducationBackGround > 0)
                            {
                                intLanguage = strDesc.IndexOf(strFlag_语言能力, intEducationBackGround);
                                arraylist.Add(new FlagItem(intLanguage, strFlag_语言能力));
                            }
                            else
                            {
                                intLanguage = getbase.GetMatchIndex(strFlag_语言能力, strDesc);
                                arraylist.Add(new FlagItem(intLanguage, strFlag_语言能力));
                            }
                            intITSkill = getbase.GetMatchIndex(strFlag_IT技能, strDesc);
                            arraylist.Add(new FlagItem(intITSkill, strFlag_IT技能));

                            intTraining = getbase.GetMatchIndex(strFlag_培训经历, strDesc);
                            arraylist.Add(new FlagItem(intTraining, strFlag_培训经历));

                            // The work heading is searched from 求职意向 when that is past index 0,
                            // otherwise through GetMatchIndex on the whole text.
                            if (intPos_求职意向 > 0)
                            {
                                intWork = strDesc.IndexOf(strFlag_工作经验, intPos_求职意向);
                                arraylist.Add(new FlagItem(intWork, strFlag_工作经验));
                            }
                            else
                            {
                                intWork = getbase.GetMatchIndex(strFlag_工作经验, strDesc);
                                arraylist.Add(new FlagItem(intWork, strFlag_工作经验));
                            }
                            string strEducationBackGround = "";
                            string strTraining = "";
                            string strWork = "";
                            // The education section needs a real end label. Its quotes are doubled
                            // for the literal in the update.
                            if (intEducationBackGround > 0)
                            {
                                int Min_教育经历F = 1000000;
                                string Min_教育经历Value = "";
                                foreach (FlagItem item in arraylist)
                                {
                                    if (item.Index > intEducationBackGround && item.Index < Min_教育经历F && item.Value != strFlag_居住地)
                                    {
                                        Min_教育经历F = item.Index;
                                        Min_教育经历Value = item.Value;
                                    }
                                }
                                if (Min_教育经历F != 1000000 && Min_教育经历F - intEducationBackGround - strFlag_教育经历.Length < strDesc.Length)
                                    strEducationBackGround = strDesc.Substring(intEducationBackGround + strFlag_教育经历.Length, Min_教育经历F - intEducationBackGround - strFlag_教育经历.Length).Replace("'", "''");
                            }
                            if (intWork > 0)
                            {
                                int Min_工作经验F = 1000000;
                                string Min_工作经验Value = "";
                                foreach (FlagItem item in arraylist)
                                {
                                    if (item.Index > intWork && item.Index < Min_工作经验F && item.Value != strFlag_居住地)
                                    {
                                        Min_工作经验F = item.Index;
                                        Min_工作经验Value = item.Value;
                                    }
                                }
                                if (Min_工作经验F != 1000000 && Min_工作经验F - intWork - strFlag_工作经验.Length < strDesc.Length)
                                    strWork = strDesc.Substring(intWork + strFlag_工作经验.Length, Min_工作经验F - intWork - strFlag_工作经验.Length).Replace("'", "''");
                            }


                            // The language section is stored in F2 only when a later label ends
                            // it. There is no rest-of-text fallback or 200-character cut in this
                            // overload.
                            if (intLanguage > 0)
                            {
                                int Min_语言能力F = 1000000;
                                string Min_语言能力Value = "";
                                foreach (FlagItem item in arraylist)
                                {
                                    if (item.Index > intLanguage && item.Index < Min_语言能力F && item.Value != strFlag_居住地)
                                    {
                                        Min_语言能力F = item.Index;
                                        Min_语言能力Value = item.Value;
                                    }
                                }
                                if (Min_语言能力F != 1000000 && Min_语言能力F - intLanguage - strFlag_语言能力.Length < strDesc.Length)
                                    strTraining = strDesc.Substring(intLanguage + strFlag_语言能力.Length, Min_语言能力F - intLanguage - strFlag_语言能力.Length).Replace("'", "''");
                            }
                            SqlCommand s;
                            // Same update as the getDate overload: A0125 becomes the new ID, A0110
                            // the education section, F1 the work section via @strF2, and F2 the
                            // language section.
                            s = new SqlCommand("update ZPResumeInfo set A0125='" + a.ToString() + "',A0110='" + strEducationBackGround + "',F1=@strF2,F2='" + strTraining + "' where ID=" + a.ToString());
                            s.Parameters.Add("@strF2", System.Data.SqlDbType.Text).Value = strWork.Replace("'", "’");
                            myRe2.ExecuteNonQuery(s);

                            string sqlNewInto = "";
                            // Replaces any stored full text for this ID with the current text,
                            // with quotes doubled for the literal.
                            sqlNewInto = "delete from ZPResumeInfo_3 where ResumeID=" + a.ToString();
                            sqlNewInto = sqlNewInto + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + a.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                            myRe.ExecuteNonQuery(sqlNewInto);
                        }
                        catch (Exception)
                        {
                        }
                        // True once the main row exists, whether or not the update and the
                        // full-text copy succeeded.
                        return true;
                    }
                    else
                    {
                        // No identity was returned, so no update or full-text copy was attempted.
                        return false;
                    }

                }
                catch
                {
                    // Covers date parsing and the insert call. Exceptions raised earlier in this
                    // overload are not caught here.
                    return false;
                }
        }
        /// <summary>
        /// Returns the first work-years phrase found by three regexes tried in order, or an empty
        /// string when none match, because a failed Match has an empty Groups[0].Value.
        /// </summary>
        private string GetnianxianJob(string getTxt)
        {
            //取得年限
            ClearHtml myClearHtml = new ClearHtml();
            string strWorkLong = "";
            // One or two of the numerals 一 to 十 or ASCII digits followed by 年工作经验. The whole match
            // is returned, e.g. 十二年工作经验 or 3年工作经验.
            Regex WorkLong = new Regex("[一二三四五六七八九十0-9]{1,2}年工作经验");
             
            strWorkLong = WorkLong.Match(getTxt).Groups[0].Value;
            if (strWorkLong.Trim() != "")
            {
                return strWorkLong;
            }

            // 工作年限, an optional colon of either width, one or two numerals and an optional 年.
            // Label and colons are removed from the result, so 工作年限：5年 gives 5年.
            Regex WorkLong2 = new Regex("工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");

            strWorkLong = WorkLong2.Match(getTxt).Groups[0].Value;
            if (strWorkLong.Trim() != "")
            {
                return strWorkLong.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }
            // Last resort: a graduation phrase of four digits, 年, one or two digits and 月毕业,
            // returned as matched. The caller stores it in the work-years field as it stands.
            Regex WorkLong3 = new Regex("[0-9]{4}年[0-9]{1,2}月毕业");
            return WorkLong3.Match(getTxt).Groups[0].Value;


        }
        /// <summary>
        /// Returns the first run of 11 or 12 ASCII digits in the text, or an empty string when
        /// there is none.
        /// </summary>
        private string Getphone51job(string getTxt)
        {
            ClearHtml myClearHtml = new ClearHtml();
            // [0-9] matches ASCII digits only. The quantifier is greedy, so a 13-digit run yields
            // its first 12 digits, while a 10-digit run is not matched. Spaces or hyphens break a
            // run, so a number written in groups is not found.
            Regex WorkLong = new Regex("[0-9]{11,12}");
           return WorkLong.Match(getTxt).Groups[0].Value;
            
        }
        /// <summary>
        /// Prepares a value for a single-quoted SQL literal: null becomes an empty string and each
        /// ' is doubled, e.g. it's becomes it''s. The caller adds the surrounding quotes.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
