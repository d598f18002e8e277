/*
 * Extracts candidate details from the plain-text form of a resume and saves them as a new
 * ZPResumeInfo row, with the whole text kept in ZPResumeInfo_3. Both Flag20Info overloads record
 * where each known field label sits in getTxt as FlagItem entries in arrBase. They then read each
 * field as the text between its label and the nearest later label, with colons removed. Name, sex,
 * birth text and subject go to a duplicate check before any write; a hit fills SameResume and
 * SameResumeID and returns true. Values pass through SqlText into one insert whose new identity
 * keys the follow-up writes, and GetName and GetnianxianJob are regex fallbacks.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using MyHRDAL;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// A caller reads SameResume and SameResumeID after Flag20Info returns true, to tell a detected
    /// duplicate from a fresh insert. Both overloads assign these two fields only on the duplicate
    /// path and do not touch them when a row is written.
    /// </summary>
    public class Flag20ResumeAnanlyMyChinaHrCom
    {
        /// <summary>
        /// 是否为重份简历，默认为false
        /// </summary>
        public bool SameResume = false;
        /// <summary>
        /// 重份简历原简历ID
        /// </summary>
        public int SameResumeID = 0;

        /// <summary>
        /// 中华英才网形式
        /// </summary>
        /// <param name="sourceHtml">原简历HTML</param>
        /// <param name="getTxt">原简历文本</param>
        /// <param name="getUser">用户名</param>
        /// <param name="getSubject">主题</param>
        /// <param name="getDate">简历更新时间</param>
        /// <returns>成功或失败</returns>
        public bool Flag20Info(string sourceHtml, string getTxt, string getUser, string getSubject, string getDate)
        {
            //基本信息
            GetBaseInfo baseinfo = new GetBaseInfo();
            ClearHtml ch = new ClearHtml();

            // This overload takes getDate as the resume's update time for OPDate and RKDate, and
            // uses the current time when it is empty. The steps run in a fixed order: label
            // positions, sex and name, the duplicate check, the remaining fields, then the insert.
            // Only the date and database steps sit inside the try block. An exception from the
            // text parsing before it is not caught here and reaches the caller.
            string resume = "";
            string getSql = "";
            // key1 is the basic-information heading. Its presence, or that of 个人信息, later decides
            // whether the work-experience phrase table runs.
            string key1 = "基本信息";
            string key2 = "求职意向";

            //====基本信息开始
            if (baseinfo.GetMatchIndex(key1, getTxt) < 0)
            {
                baseinfo.GetMatchIndex("个人信息", getTxt);
            }

            //获取基本信息数组排序,用于找出标识位置及内容
            //基本信息开始
            ArrayList arrBase = new ArrayList();

            //姓名
            string key = "姓名";
            // Each label in this list has its position added to arrBase, found or not. An entry
            // with a negative Index can never pass the fi.Index > start test used below, because
            // every read starts from a position of zero or more, so a missing label never acts as
            // a boundary. The order of the Add calls does not matter, since each boundary search
            // scans the whole list for the smallest later position.
            int iName = baseinfo.GetMatchIndex(key, getTxt);
            arrBase.Add(new FlagItem(iName, key));
            //性别
            string key4 = "性别";
            // The FlagItem stores the integer value of iSex at this moment. Reassigning iSex in
            // the sex step later does not change the boundary position kept in arrBase.
            int iSex = baseinfo.GetMatchIndex(key4, getTxt);
            arrBase.Add(new FlagItem(iSex, key4));
            //居住地
            string key5 = "居住地";
            int iCity = baseinfo.GetMatchIndex(key5, getTxt);
            arrBase.Add(new FlagItem(iCity, key5));
            //工作年限
            string key6 = "工作年限";
            // 工作年限 is read only as the last work-experience fallback, but its position also bounds
            // whatever field comes before it in the text.
            int iYear = baseinfo.GetMatchIndex(key6, getTxt);
            arrBase.Add(new FlagItem(iYear, key6));
            //户口
            string key7 = "户口";
            int iHuko = baseinfo.GetMatchIndex(key7, getTxt);
            arrBase.Add(new FlagItem(iHuko, key7));
            //目前年薪
            string key8 = "目前年薪";
            // Unlike most labels, the value after 目前年薪 ends at a currency word from the salary
            // table rather than at the next label.
            int iNian = baseinfo.GetMatchIndex(key8, getTxt);
            arrBase.Add(new FlagItem(iNian, key8));
            //地址
            string key9 = "地址";
            int iTel = baseinfo.GetMatchIndex(key9, getTxt);
            arrBase.Add(new FlagItem(iTel, key9));
            //邮编
            string key10 = "邮编";
            // Labels such as 邮编 and 地址 are looked up only so that they end the value of the label
            // before them; no value is read after them.
            int iZip = baseinfo.GetMatchIndex(key10, getTxt);
            arrBase.Add(new FlagItem(iZip, key10));
            //移动电话
            string key16 = "移动电话";
            int iMobTel = baseinfo.GetMatchIndex(key16, getTxt);
            // 移动电话, 家庭电话 and 公司电话 together decide the phone logic later: the 联系电话, 电话 and 手机
            // fallbacks run only when all three lookups return -1.
            arrBase.Add(new FlagItem(iMobTel, key16));
            //家庭电话
            string key11 = "家庭电话";
            int iHomeTel = baseinfo.GetMatchIndex(key11, getTxt);
            arrBase.Add(new FlagItem(iHomeTel, key11));
            //个人主页
            string key12 = "个人主页";
            int iUrl = baseinfo.GetMatchIndex(key12, getTxt);
            arrBase.Add(new FlagItem(iUrl, key12));
            //公司电话
            string key13 = "公司电话";
            int iCompTel = baseinfo.GetMatchIndex(key13, getTxt);
            arrBase.Add(new FlagItem(iCompTel, key13));
            //传呼机
            string key15 = "传呼机";
            int iPage = baseinfo.GetMatchIndex(key15, getTxt);
            arrBase.Add(new FlagItem(iPage, key15));
            //证件类型
            string key17 = "证件类型";
            int iIdType = baseinfo.GetMatchIndex(key17, getTxt);
            arrBase.Add(new FlagItem(iIdType, key17));
            //证件号
            string key18 = "证件号";
            int iIdCard = baseinfo.GetMatchIndex(key18, getTxt);
            arrBase.Add(new FlagItem(iIdCard, key18));
            //毕业学校
            string key19 = "毕业学校";
            int iSchool = baseinfo.GetMatchIndex(key19, getTxt);
            arrBase.Add(new FlagItem(iSchool, key19));
            //学历
            string key20 = "学历";
            // 学历 is also the start of 学历以及专业, so both labels can match at the same spot. An equal
            // position never counts as a later boundary, because the search needs a strictly
            // greater Index.
            int iEdu = baseinfo.GetMatchIndex(key20, getTxt);
            arrBase.Add(new FlagItem(iEdu, key20));
            //联系电话
            string key21 = "联系电话";
            int iTelMob = baseinfo.GetMatchIndex(key21, getTxt);
            arrBase.Add(new FlagItem(iTelMob, key21));
            //年龄
            string key22 = "年龄";
            int iAge = baseinfo.GetMatchIndex(key22, getTxt);
            arrBase.Add(new FlagItem(iAge, key22));
            //工作类型
            string key23 = "工作类型";
            int iJobType = baseinfo.GetMatchIndex(key23, getTxt);
            arrBase.Add(new FlagItem(iJobType, key23));
            //教育程度
            string key24 = "教育程度";
            int iEdu1 = baseinfo.GetMatchIndex(key24, getTxt);
            arrBase.Add(new FlagItem(iEdu1, key24));
            //期望职位
            string key25 = "期望职位";
            int iExJob = baseinfo.GetMatchIndex(key25, getTxt);
            arrBase.Add(new FlagItem(iExJob, key25));
            //期望薪资
            string key26 = "期望薪资";
            int iExSalary = baseinfo.GetMatchIndex(key26, getTxt);
            arrBase.Add(new FlagItem(iExSalary, key26));
            //期望工作地点
            string key27 = "期望工作地点";
            int iExPlace = baseinfo.GetMatchIndex(key27, getTxt);
            arrBase.Add(new FlagItem(iExPlace, key27));
            //期望行业
            string key28 = "期望行业";
            int iExXy = baseinfo.GetMatchIndex(key28, getTxt);
            arrBase.Add(new FlagItem(iExXy, key28));
            //职业专长
            string key29 = "职业专长";
            int iSpec = baseinfo.GetMatchIndex(key29, getTxt);
            arrBase.Add(new FlagItem(iSpec, key29));
            //电子邮箱
            string key30 = "电子邮箱";
            int iEmail = baseinfo.GetMatchIndex(key30, getTxt);
            arrBase.Add(new FlagItem(iEmail, key30));
            //电话
            string key31 = "电话";
            int iTel1 = baseinfo.GetMatchIndex(key31, getTxt);
            // 电话 is contained in 移动电话, 家庭电话, 公司电话 and 联系电话, so its match can fall inside one of
            // those labels. The 移动电话 and 联系电话 reads skip entries whose Value is 电话, so that such a
            // match does not cut their own value short.
            arrBase.Add(new FlagItem(iTel1, key31));
            //求职意向
            string key32 = "求职意向";
            int iExer = baseinfo.GetMatchIndex(key32, getTxt);
            arrBase.Add(new FlagItem(iExer, key32));
            //到岗所需时间
            string key33 = "到岗所需时间";
            int iCome = baseinfo.GetMatchIndex(key33, getTxt);
            arrBase.Add(new FlagItem(iCome, key33));
            //出生日期
            string key34 = "出生日期";
            // 出生日期, 出生年月 and 出身年月 are alternative labels for one field; only the first one found,
            // in that order, is read.
            int iBirth = baseinfo.GetMatchIndex(key34, getTxt);
            arrBase.Add(new FlagItem(iBirth, key34));
            //现住址
            string key35 = "现住址";
            int iLiveAddress = baseinfo.GetMatchIndex(key35, getTxt);
            arrBase.Add(new FlagItem(iLiveAddress, key35));
            //专业
            string key36 = "专业";
            int iSpecia = baseinfo.GetMatchIndex(key36, getTxt);
            // 专业 also occurs inside 学历以及专业. The education reads below skip entries whose Value is
            // 专业, so a match there does not end the captured text right after the label.
            arrBase.Add(new FlagItem(iSpecia, key36));
            //出生年月
            string key37 = "出生年月";
            int iBirth1 = baseinfo.GetMatchIndex(key37, getTxt);
            arrBase.Add(new FlagItem(iBirth1, key37));
            //出身年月
            string key38 = "出身年月";
            int iBirth2 = baseinfo.GetMatchIndex(key38, getTxt);
            arrBase.Add(new FlagItem(iBirth2, key38));
            //工作经验
            string key39 = "工作经验";
            int iWorkExp = baseinfo.GetMatchIndex(key39, getTxt);
            arrBase.Add(new FlagItem(iWorkExp, key39));
            //学历以及专业
            string key40 = "学历以及专业";
            int iEduAndSpe = baseinfo.GetMatchIndex(key40, getTxt);
            arrBase.Add(new FlagItem(iEduAndSpe, key40));
            //E-mail
            string key41 = "E-mail";
            int iEmail1 = baseinfo.GetMatchIndex(key41, getTxt);
            arrBase.Add(new FlagItem(iEmail1, key41));
            //原籍
            string key42 = "原籍";
            int iOldPlace = baseinfo.GetMatchIndex(key42, getTxt);
            arrBase.Add(new FlagItem(iOldPlace, key42));
            //政治面貌
            string key43 = "政治面貌";
            int iPolit = baseinfo.GetMatchIndex(key43, getTxt);
            arrBase.Add(new FlagItem(iPolit, key43));
            //民族
            string key44 = "民族";
            int iRace = baseinfo.GetMatchIndex(key44, getTxt);
            arrBase.Add(new FlagItem(iRace, key44));
            //毕业院校
            string key45 = "毕业院校";
            int iSchool1 = baseinfo.GetMatchIndex(key45, getTxt);
            arrBase.Add(new FlagItem(iSchool1, key45));
            //自我评价
            string key46 = "自我评价";
            // 自我评价 serves as a condition for the 工作经验 fallback, which is read only when this label
            // comes later in the text.
            int iMySelf = baseinfo.GetMatchIndex(key46, getTxt);
            arrBase.Add(new FlagItem(iMySelf, key46));
            //教育背景
            string key47 = "教育背景";
            int iEduBack = baseinfo.GetMatchIndex(key47, getTxt);
            arrBase.Add(new FlagItem(iEduBack, key47));
            //教育经历
            string key48 = "教育经历";
            int iEduTrain = baseinfo.GetMatchIndex(key48, getTxt);
            arrBase.Add(new FlagItem(iEduTrain, key48));
            //项目经验
            string key49 = "项目经验";
            int iPro = baseinfo.GetMatchIndex(key49, getTxt);
            arrBase.Add(new FlagItem(iPro, key49));
            //语言能力
            string key50 = "语言能力";
            int iLanguage = baseinfo.GetMatchIndex(key50, getTxt);
            arrBase.Add(new FlagItem(iLanguage, key50));
            //现居住地
            string key51 = "现居住地";
            int iNowAdd = baseinfo.GetMatchIndex(key51, getTxt);
            arrBase.Add(new FlagItem(iNowAdd, key51));
            //手机
            string key52 = "手机";
            int iMob = baseinfo.GetMatchIndex(key52, getTxt);
            arrBase.Add(new FlagItem(iMob, key52));


            //Email
            string key53 = "Email";
            // Email and IT技能 are found with IndexOf on a lowercased copy of the text instead of
            // GetMatchIndex, so any letter casing, such as EMAIL or It技能, gives a position.
            int iEmai = getTxt.ToLower().IndexOf("email");
            arrBase.Add(new FlagItem(iEmai, key53));
            //IT技能
            string key54 = "IT技能";
            int iIt = getTxt.ToLower().IndexOf("it技能");
            arrBase.Add(new FlagItem(iIt, key54));
            //电子邮件
            string key55 = "电子邮件";
            int iEmail2 = baseinfo.GetMatchIndex(key55, getTxt);
            arrBase.Add(new FlagItem(iEmail2, key55));
            //特长技能
            string key56 = "特长技能";
            int iSpeNew = baseinfo.GetMatchIndex(key56, getTxt);
            arrBase.Add(new FlagItem(iSpeNew, key56));
            //籍贯
            string key57 = "籍贯";
            int iOldPalceNew = baseinfo.GetMatchIndex(key57, getTxt);
            arrBase.Add(new FlagItem(iOldPalceNew, key57));
            //希望行业
            string key58 = "希望行业";
            int iExXyNew = baseinfo.GetMatchIndex(key58, getTxt);
            arrBase.Add(new FlagItem(iExXyNew, key58));
            //目标地点
            string key59 = "目标地点";
            int iTagPlace = baseinfo.GetMatchIndex(key59, getTxt);
            arrBase.Add(new FlagItem(iTagPlace, key59));
            //期望工资
            string key60 = "期望工资";
            int iMoney = baseinfo.GetMatchIndex(key60, getTxt);
            arrBase.Add(new FlagItem(iMoney, key60));
            //目标职能
            string key61 = "目标职能";
            int iTargetFun = baseinfo.GetMatchIndex(key61, getTxt);
            arrBase.Add(new FlagItem(iTargetFun, key61));
            //期望薪金
            string key62 = "期望薪金";
            int iHopeMon = baseinfo.GetMatchIndex(key62, getTxt);
            arrBase.Add(new FlagItem(iHopeMon, key62));
            //英语水平
            string key63 = "英语水平";
            int iEnHo = baseinfo.GetMatchIndex(key63, getTxt);
            arrBase.Add(new FlagItem(iEnHo, key63));
            //技术特长
            string key64 = "技术特长";
            int iTec = baseinfo.GetMatchIndex(key64, getTxt);
            arrBase.Add(new FlagItem(iTec, key64));
            //工作经历
            string key65 = "工作经历";
            int iWorkExpNew = baseinfo.GetMatchIndex(key65, getTxt);
            arrBase.Add(new FlagItem(iWorkExpNew, key65));
            //国籍
            string key66 = "国籍";
            int iCounrty = baseinfo.GetMatchIndex(key66, getTxt);
            arrBase.Add(new FlagItem(iCounrty, key66));
            //户口所在地
            string key67 = "户口所在地";
            // 户口所在地 starts with 户口. The household-registration read tries this longer label first,
            // so when both match at the same spot the value does not begin with 所在地.
            int iHukPlace = baseinfo.GetMatchIndex(key67, getTxt);
            arrBase.Add(new FlagItem(iHukPlace, key67));
            //期望薪水
            string key68 = "期望薪水";
            int iExHSalary = baseinfo.GetMatchIndex(key68, getTxt);
            arrBase.Add(new FlagItem(iExHSalary, key68));
            //目前薪水
            string key69 = "目前薪水";
            int iNowSalary = baseinfo.GetMatchIndex(key69, getTxt);
            arrBase.Add(new FlagItem(iNowSalary, key69));
            //期望从事行业
            string key70 = "期望从事行业";
            int iExIndustry = baseinfo.GetMatchIndex(key70, getTxt);
            arrBase.Add(new FlagItem(iExIndustry, key70));
            //期望从事职业
            string key71 = "期望从事职业";
            int iExBus = baseinfo.GetMatchIndex(key71, getTxt);
            arrBase.Add(new FlagItem(iExBus, key71));
            //期望工作地区
            string key72 = "期望工作地区";
            int iExExPlace = baseinfo.GetMatchIndex(key72, getTxt);
            arrBase.Add(new FlagItem(iExExPlace, key72));
            //教育培训
            string key73 = "教育培训";
            int iEduTraining = baseinfo.GetMatchIndex(key73, getTxt);
            arrBase.Add(new FlagItem(iEduTraining, key73));
            //意向工作性质
            string key74 = "意向工作性质";
            int iExWorkType = baseinfo.GetMatchIndex(key74, getTxt);
            arrBase.Add(new FlagItem(iExWorkType, key74));
            //语言水平
            string key75 = "语言水平";
            int iLanLeve = baseinfo.GetMatchIndex(key75, getTxt);
            arrBase.Add(new FlagItem(iLanLeve, key75));

            //--------------------------性别----------
            string sex1 = "男";
            string sex2 = "女";
            // 男 and 女 are searched across the whole of getTxt, not beside the 性别 label, so a match
            // inside any other field can decide the sex.
            int iSex1 = baseinfo.GetMatchIndex(sex1, getTxt);
            int iSex2 = baseinfo.GetMatchIndex(sex2, getTxt);
            string getSex = "";
            // The > 0 test treats a hit at position 0 as absent. When both characters are found, 男
            // is taken because it is tested first. When neither is found, getSex stays empty and
            // an empty string is stored and sent to the duplicate check.
            if (iSex1 > 0)
            {
                getSex = sex1;
                iSex = iSex1 - key4.Length;
            }
            else if (iSex2 > 0)
            {
                getSex = sex2;
                iSex = iSex2 - key4.Length;
            }

            //姓名获取

            string getName = "";
            // Unlike most reads here, a 姓名 label at position 0 is accepted. Without the label, the
            // name comes from GetName, which searches the raw HTML instead of the text.
            if (iName >= 0)
            {
                // nextLabelIndex starts at 1000000, meaning no later label has been seen yet; the
                // loop keeps the smallest Index greater than the label's own position. Example: 姓名
                // at 10 with other labels at 25 and 18 gives 18, so the value is
                // getTxt.Substring(12, 6) with colons stripped.
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iName && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // The read runs only if the text is longer than the computed length. While the
                // sentinel is still in place that length is close to a million, so for any
                // ordinary text a name with no later label stays empty instead of reaching
                // Substring.
                if (getTxt.Length > (nextLabelIndex - iName - key.Length))
                    getName = getTxt.Substring(iName + key.Length, nextLabelIndex - iName - key.Length).Replace("：", "").Replace(":", "");
            }
            else
            {
                getName = GetName(sourceHtml);
            }
            //------
            string getCurrAddress = "";
            string getTagPlace = "";
            // Place of residence comes from 居住地, or from 现住址 when 居住地 is missing. It is carried in
            // getTagPlace and ends up in column A0112.
            if (iCity > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iCity && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // This read needs some label in arrBase after 居住地. With only the sentinel, the
                // length runs past the end of getTxt and Substring throws
                // ArgumentOutOfRangeException. Most of the reads below have the same precondition.
                getTagPlace = getTxt.Substring(iCity + key5.Length, nextLabelIndex - iCity - key5.Length).Replace("：", "").Replace(":", "");
            }
            else if (iLiveAddress > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iLiveAddress && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getTagPlace = getTxt.Substring(iLiveAddress + key35.Length, nextLabelIndex - iLiveAddress - key35.Length).Replace("：", "").Replace(":", "");
            }

            //出生年月
            string getBirth = "";
            // Birth text comes from the first present label among 出生日期, 出生年月, 出身年月 and 年龄, in that
            // order. A resume that gives only an age therefore stores the age text as the birth
            // value, both in A0103 and in the duplicate check.
            if (iBirth > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iBirth && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // Example: 出生日期 at 30 with the next label at 45 gives Substring(34, 11), which is
                // the eleven characters between the two labels, with colons dropped afterwards.
                getBirth = getTxt.Substring(iBirth + key34.Length, nextLabelIndex - iBirth - key34.Length).Replace("：", "").Replace(":", "");
            }
            else if (iBirth1 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iBirth1 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getBirth = getTxt.Substring(iBirth1 + key37.Length, nextLabelIndex - iBirth1 - key37.Length).Replace("：", "").Replace(":", "");
            }
            else if (iBirth2 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iBirth2 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getBirth = getTxt.Substring(iBirth2 + key38.Length, nextLabelIndex - iBirth2 - key38.Length).Replace("：", "").Replace(":", "");
            }
            else if (iAge > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iAge && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getBirth = getTxt.Substring(iAge + key22.Length, nextLabelIndex - iAge - key22.Length).Replace("：", "").Replace(":", "");
            }

            // The duplicate check runs once name, sex and birth are known, and before any other
            // field is extracted. A positive result is taken as the ID of an existing resume. It
            // is recorded in the public fields and the method returns true without inserting, so
            // only SameResume tells the caller that no row was added.
            int sameResumeID = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(getName, getSex, getBirth, getSubject);
            if (sameResumeID > 0)
            {
                SameResume = true;
                SameResumeID = sameResumeID;
                return true;
            }

            //email
            string getEmail = baseinfo.getEmail(getTxt).ToString().Replace("移动电话", "").Replace("家庭电话", "").Replace("工作电话", "").Replace("联系电话", "").Replace("电话", "");


            //工作经验
            string getWorkExp = "";
            // GetnianxianJob gives a first value from regular expressions. In this overload the
            // phrase table below replaces it whenever a basic-information heading is found, even
            // if the regex already matched.
            getWorkExp = GetnianxianJob(getTxt);

            // The heading must sit after position 0 to count. Repeating these lookups here is what
            // gates the phrase table.
            if (baseinfo.GetMatchIndex(key1, getTxt) > 0 || baseinfo.GetMatchIndex("个人信息", getTxt) > 0)
            {
                string stu = "在读学生";
                string byworkyear = "应届毕业生";
                string workyear1 = "一年以上";
                string workyear6 = "二年以上";
                string workyear7 = "三年以上";
                string workyear2 = "五年以上";
                string workyear3 = "八年以上";
                string workyear4 = "十年以上";

                string workyear5 = "一年半";
                string workyear8 = "一年";
                string workyear9 = "二年半";
                string workyear10 = "二年";
                string workyear11 = "三年半";
                string workyear12 = "三年";
                string workyear13 = "四年半";
                string workyear14 = "四年";
                string workyear15 = "五年半";
                string workyear16 = "五年";
                string workyear17 = "半年";
                // Array order decides the winner, and the first phrase found anywhere in the text
                // is used, not one next to a label. Longer forms come before their prefixes. Text
                // containing 一年半 but none of the 以上 forms yields 一年半 rather than 一年, and 半年 is
                // checked last.
                string[] arrWork = new string[] { stu, byworkyear, workyear1, workyear6, workyear7, workyear2, workyear3, workyear4, workyear5, workyear8, workyear9, workyear10, workyear11, workyear12, workyear13, workyear14, workyear15, workyear16, workyear17 };
                for (int i = 0; i < arrWork.Length; i++)
                {
                    if (baseinfo.GetMatchIndex(arrWork[i].ToString(), getTxt) > 0)
                    {
                        getWorkExp = arrWork[i].Trim().ToString();
                        break;
                    }
                }
            }
            // Only when both the regex and the table produced nothing is the value read after a
            // label: 工作年限 first, otherwise 工作经验.
            if (getWorkExp.Trim() == "")
            {
                getWorkExp = "";
                if (iYear > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        if (fi.Index > iYear && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    getWorkExp = getTxt.Substring(iYear + key6.Length, nextLabelIndex - iYear - key6.Length).Replace("：", "").Replace(":", "");
                }
                else if (iWorkExp > 0 && iMySelf > iWorkExp)
                {
                    // The 工作经验 read requires 自我评价 later in the text. Since 自我评价 is in arrBase,
                    // this condition also guarantees a later boundary, so nextLabelIndex never
                    // stays at the sentinel here.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        if (fi.Index > iWorkExp && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    getWorkExp = getTxt.Substring(iWorkExp + key39.Length, nextLabelIndex - iWorkExp - key39.Length).Replace("：", "").Replace(":", "");
                }

            }

            //目前薪水
            string salary1 = "人民币";
            string salary2 = "港币";
            string salary3 = "美元";
            string salary4 = "日元";
            string salary5 = "欧元";
            string salary6 = "其他";
            string[] arrSalary = new string[] { salary1, salary2, salary3, salary4, salary5, salary6 };
            string getNowSalary = "''";
            string getNowSalaryType = "''";
            // When 目前年薪 is present, the currencies are tried in list order and the first one found
            // ends the amount; order is by list position, not by text position. Example: the label
            // at 40 and 人民币 at 50 give Substring(44, 6). The currency must lie after the label,
            // because one found earlier gives a negative length and Substring throws.
            if (iNian > 0)
            {
                for (int i = 0; i < arrSalary.Length; i++)
                {
                    int iSalary = baseinfo.GetMatchIndex(arrSalary[i].ToString(), getTxt);
                    if (iSalary > 0)
                    {
                        // The amount is trimmed before the colons are removed, so a space that
                        // sits after a colon stays in the stored value.
                        getNowSalary = getTxt.Substring(iNian + key8.Length, iSalary - iNian - key8.Length).Trim().ToString().Replace("：", "").Replace(":", "");
                        getNowSalaryType = arrSalary[i].ToString().Replace("：", "").Replace(":", "");
                        break;
                    }
                }
            }
            else if (iNowSalary > 0)
            {
                // 目前薪水 is the fallback when 目前年薪 is missing. Its read has a length guard, so when
                // no later label exists the salary keeps its earlier value.
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iNowSalary && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iNowSalary - key69.Length < getTxt.Length)
                    getNowSalary = getTxt.Substring(iNowSalary + key69.Length, nextLabelIndex - iNowSalary - key69.Length).Replace("：", "").Replace(":", "");
            }
            else
            {
                getNowSalary = "";
                getNowSalaryType = "";
            }
            getNowSalaryType = "";
            // getNowSalaryType, which is stored in A0110, is filled here with the text of the
            // first education heading found. It tries 教育背景, then 教育经历, then 教育培训, and cuts each
            // one at the next label other than 专业.
            if (iEduBack > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEduBack && fi.Index < nextLabelIndex && fi.Value != key36)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iEduBack - key47.Length < getTxt.Length)
                    getNowSalaryType = getTxt.Substring(iEduBack + key47.Length, nextLabelIndex - iEduBack - key47.Length).Replace("：", "").Replace(":", "");
            }
            else if (iEduTrain > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEduTrain && fi.Index < nextLabelIndex && fi.Value != key36)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iEduTrain - key48.Length < getTxt.Length)
                    getNowSalaryType = getTxt.Substring(iEduTrain + key48.Length, nextLabelIndex - iEduTrain - key48.Length).Replace("：", "").Replace(":", "");
            }
            else if (iEduTraining > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEduTraining && fi.Index < nextLabelIndex && fi.Value != key36)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iEduTraining - key73.Length < getTxt.Length)
                    getNowSalaryType = getTxt.Substring(iEduTraining + key73.Length, nextLabelIndex - iEduTraining - key73.Length).Replace("：", "").Replace(":", "");
            }
            //联系电话
            string getMob = "";
            string getMob1 = "";
            // getNowDate is the processing time and fills A0117. It is separate from getDate,
            // which fills OPDate and RKDate.
            string getNowDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // 移动电话 is read first, and its value ends at the next label other than 电话. Like the
            // other unguarded reads, it needs a later label to exist.
            if (iMobTel > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iMobTel && fi.Index < nextLabelIndex && fi.Value != key31)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getMob = getTxt.Substring(iMobTel + key16.Length, nextLabelIndex - iMobTel - key16.Length).Replace("：", "").Replace(":", "");
            }

            // The fallbacks run only when 移动电话, 家庭电话 and 公司电话 are all exactly -1. A resume with
            // 家庭电话 or 公司电话 but no 移动电话 therefore keeps getMob empty, because neither of those two
            // labels is read as a value.
            if (iMobTel == -1 && iHomeTel == -1 && iCompTel == -1)
            {
                // The fallback order is 联系电话, then 电话, then 手机, and the first label found after
                // position 0 wins.
                if (iTelMob > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        if (fi.Index > iTelMob && fi.Index < nextLabelIndex && fi.Value != key31)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    // When no later label exists, or the computed length exceeds the text, at most
                    // 11 characters after the label are taken. Example: 联系电话 at 100 in a
                    // 110-character text leaves 6 characters, so Math.Min(11, 6) takes 6 and
                    // Substring stays in range.
                    if (nextLabelIndex == 1000000 || nextLabelIndex - iTelMob - key21.Length > getTxt.Length)
                    {
                        getMob = getTxt.Substring(iTelMob + key21.Length, Math.Min(11, getTxt.Length - iTelMob - key21.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        getMob = getTxt.Substring(iTelMob + key21.Length, nextLabelIndex - iTelMob - key21.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (iTel1 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        // No Value filter is applied here, so any later label, including one that
                        // contains 电话 and matched after this point, ends the number.
                        if (fi.Index > iTel1 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - iTel1 - key31.Length > getTxt.Length)
                    {
                        getMob = getTxt.Substring(iTel1 + key31.Length, Math.Min(11, getTxt.Length - iTel1 - key31.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        getMob = getTxt.Substring(iTel1 + key31.Length, nextLabelIndex - iTel1 - key31.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (iMob > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        if (fi.Index > iMob && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - iMob - key52.Length > getTxt.Length)
                    {
                        getMob = getTxt.Substring(iMob + key52.Length, Math.Min(11, getTxt.Length - iMob - key52.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        getMob = getTxt.Substring(iMob + key52.Length, nextLabelIndex - iMob - key52.Length).Replace("：", "").Replace(":", "");
                    }
                }

            }
            //户口
            string getHkPlace = "";

            // Household registration is taken from the first present label among 户口所在地, 户口, 原籍 and
            // 籍贯, and the result goes to A0111.
            if (iHukPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iHukPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // Example: 户口所在地, five characters long, at 200 with the next label at 212 gives
                // Substring(205, 7).
                getHkPlace = getTxt.Substring(iHukPlace + key67.Length, nextLabelIndex - iHukPlace - key67.Length).Replace("：", "").Replace(":", "");
            }
            else if (iHuko > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iHuko && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getHkPlace = getTxt.Substring(iHuko + key7.Length, nextLabelIndex - iHuko - key7.Length).Replace("：", "").Replace(":", "");
            }
            else if (iOldPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iOldPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getHkPlace = getTxt.Substring(iOldPlace + key42.Length, nextLabelIndex - iOldPlace - key42.Length).Replace("：", "").Replace(":", "");
            }
            else if (iOldPalceNew > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iOldPalceNew && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getHkPlace = getTxt.Substring(iOldPalceNew + key57.Length, nextLabelIndex - iOldPalceNew - key57.Length).Replace("：", "").Replace(":", "");
            }
            //学历
            string getXl = "";
            string key78 = "教育经历";
            // getXueLi and getXueLiWgx1 are tried first. 未填写 and the empty string both count as no
            // result, and only then are the 学历 and 学历以及专业 labels read.
            getXl = baseinfo.getXueLi(getTxt, key78);
            if (getXl == "未填写" || getXl == "")
            {
                getXl = baseinfo.getXueLiWgx1(getTxt);
            }
            if ((getXl == "未填写" || getXl == "") && iEdu > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEdu && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iEdu - key20.Length < getTxt.Length)
                    getXl = getTxt.Substring(iEdu + key20.Length, nextLabelIndex - iEdu - key20.Length).Replace("：", "").Replace(":", "");
            }
            else if ((getXl == "未填写" || getXl == "") && iEduAndSpe > 0)
            {
                // 学历以及专业 is used only when the 学历 label is absent, because the branches are
                // exclusive. Its end ignores 专业; otherwise the 专业 inside the label itself could be
                // the nearest later position and leave the value empty.
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEduAndSpe && fi.Index < nextLabelIndex && fi.Value != key36)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getXl = getTxt.Substring(iEduAndSpe + key40.Length, nextLabelIndex - iEduAndSpe - key40.Length).Replace("：", "").Replace(":", "");
            }
            // The 14 values in getSql must stay in the order of their columns in the insert: name
            // A0101, sex A0102, birth A0103, getTagPlace A0112, getNowSalary A0109,
            // getNowSalaryType A0110, email A0122, getMob1 A0116, getNowDate A0117, getMob A0118,
            // work experience A0104, getHkPlace A0111, getCurrAddress A0125, getXl A0124. Adding
            // or moving a value means changing the column list in the same way.
            string getSql1 = "'" + SqlText(getName) + "','" + SqlText(getSex) + "','" + SqlText(getBirth) + "','" + SqlText(getTagPlace) + "','" + SqlText(getNowSalary) + "'";
            getSql1 += ",'" + SqlText(getNowSalaryType) + "','" + SqlText(getEmail) + "','" + SqlText(getMob1) + "','" + getNowDate + "','" + SqlText(getMob) + "'";
            getSql = getSql1 + ",'" + SqlText(getWorkExp) + "','" + SqlText(getHkPlace) + "','" + SqlText(getCurrAddress) + "','" + SqlText(getXl) + "'";
            baseinfo.GetMatchIndex(key2, getTxt);
            //===基本信息结束
            #region  求职意向

            //==========求职要求开始
            //意向工作性质
            string work1 = "全职";
            string work2 = "兼职";
            string work3 = "全/兼职";

            string getWorkType = "";
            string[] arrWorkType = new string[] { work1, work2, work3 };
            // The first work type found in the text wins, tried in the order 全职, 兼职, 全/兼职. A hit
            // at position 0 is ignored.
            for (int i = 0; i < arrWorkType.Length; i++)
            {
                if (baseinfo.GetMatchIndex(arrWorkType[i].ToString(), getTxt) > 0)
                {
                    getWorkType = arrWorkType[i].ToString();
                    break;
                }
            }
            // 寻求职位 stands in for 目标职能. Both are four characters long, so the later read that uses
            // key61.Length skips either label correctly. 寻求职位 is not in arrBase, so it never ends
            // another field.
            if (iTargetFun < 0)
            {
                iTargetFun = baseinfo.GetMatchIndex("寻求职位", getTxt);
            }
            //期望行业
            string getExIndustry3 = "";
            string getExDius2 = "";
            string getExSalary2 = "";
            string getExJob3 = "";
            // First pass over the job-intention fields: each field takes its preferred label, or a
            // second label when the first is missing. The pairs are 希望行业 or 期望从事行业, 目标地点 or
            // 期望工作地区, 期望工资 or 期望薪水, and 目标职能 (or 寻求职位) or 期望从事职业.
            if (iExXyNew > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExXyNew && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // Example: 希望行业 at 300 with the next label at 310 gives Substring(304, 6) as the
                // industry.
                getExIndustry3 = getTxt.Substring(iExXyNew + key58.Length, nextLabelIndex - iExXyNew - key58.Length).Replace("：", "").Replace(":", "");
            }
            else if (iExIndustry > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExIndustry && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExIndustry3 = getTxt.Substring(iExIndustry + key70.Length, nextLabelIndex - iExIndustry - key70.Length).Replace("：", "").Replace(":", "");
            }
            //期望工作地点
            if (iTagPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iTagPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExDius2 = getTxt.Substring(iTagPlace + key59.Length, nextLabelIndex - iTagPlace - key59.Length).Replace("：", "").Replace(":", "");
            }
            else if (iExExPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExExPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExDius2 = getTxt.Substring(iExExPlace + key72.Length, nextLabelIndex - iExExPlace - key72.Length).Replace("：", "").Replace(":", "");
            }
            //期望薪资
            if (iMoney > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iMoney && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExSalary2 = getTxt.Substring(iMoney + key60.Length, nextLabelIndex - iMoney - key60.Length).Replace("：", "").Replace(":", "");
            }
            else if (iExHSalary > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExHSalary && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExSalary2 = getTxt.Substring(iExHSalary + key68.Length, nextLabelIndex - iExHSalary - key68.Length).Replace("：", "").Replace(":", "");
            }
            //意向职位
            if (iTargetFun > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iTargetFun && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExJob3 = getTxt.Substring(iTargetFun + key61.Length, nextLabelIndex - iTargetFun - key61.Length).Replace("：", "").Replace(":", "");
            }
            else if (iExBus > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExBus && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExJob3 = getTxt.Substring(iExBus + key71.Length, nextLabelIndex - iExBus - key71.Length).Replace("：", "").Replace(":", "");
            }

            //期望行业
            if (iExXyNew < 0 && iExXy > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExXy && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExIndustry3 = getTxt.Substring(iExXy + key28.Length, nextLabelIndex - iExXy - key28.Length).Replace("：", "").Replace(":", "");
            }
            //期望工作地点
            if (iTagPlace < 0 && iExPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExDius2 = getTxt.Substring(iExPlace + key27.Length, nextLabelIndex - iExPlace - key27.Length).Replace("：", "").Replace(":", "");
            }

            //期望薪资
            if (iMoney < 0)
            {
                // Expected salary falls back to 期望薪资 and then to 期望薪金 only when 期望工资 is missing,
                // replacing any 期望薪水 value from the first pass.
                if (iExSalary > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {
                        if (fi.Index > iExSalary && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    getExSalary2 = getTxt.Substring(iExSalary + key26.Length, nextLabelIndex - iExSalary - key26.Length).Replace("：", "").Replace(":", "");
                }

                else if (iHopeMon > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {
                        if (fi.Index > iHopeMon && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    getExSalary2 = getTxt.Substring(iHopeMon + key62.Length, nextLabelIndex - iHopeMon - key62.Length).Replace("：", "").Replace(":", "");
                }
            }
            //意向职位
            if (iTargetFun < 0 && iExJob > 0)
            {
                // 期望职位 replaces the first-pass job value only when neither 目标职能 nor 寻求职位 was
                // found, because iTargetFun already holds the 寻求职位 lookup.
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExJob && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExJob3 = getTxt.Substring(iExJob + key25.Length, nextLabelIndex - iExJob - key25.Length).Replace("：", "").Replace(":", "");
            }
            #endregion


            //--------------
            THRDAL da = new THRDAL();
            try
            {
                string getUserName = "";

                getUserName = getUser;

                // An empty getDate means the current time. Any other value goes through
                // Convert.ToDateTime, and a string that cannot be parsed throws FormatException.
                // The catch below turns that into false before any insert runs.
                if (getDate == "")
                {
                    getDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    // Both dates are written as yyyy-MM-dd HH:mm:ss text inside the SQL literal.
                    getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                }

                resume = "";

                // getWorkType is the only value not passed through SqlText. It can only be empty
                // or one of the three fixed work-type words, none of which contains a quote.
                getSql1 = resume + "'" + getWorkType + "','" + SqlText(getExDius2) + "'";
                getSql1 = getSql1 + ",'" + SqlText(getExIndustry3) + "','" + SqlText(getExJob3) + "','" + SqlText(getExSalary2) + "'";
                // Final value order: five intention values for A0201 to A0205, the 14 basic
                // values, the user name twice for OPName and RKName, then subject and the
                // formatted date twice for OPDate and RKDate. That is 24 values, matching the 24
                // columns listed below.
                resume = getSql1 + "," + getSql + ",'" + SqlText(getUserName) + "','" + SqlText(getUserName) + "','" + SqlText(getSubject) + "','" + getDate + "','" + getDate + "'";
                string resume1 = "";

                resume1 = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                resume1 += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate";


                // Column names and values are joined into one statement, so the two lists must
                // grow or shrink together.
                resume1 = "insert into ZPResumeInfo(" + resume1 + ")values(" + resume + ")";
                // Appending select CAST(SCOPE_IDENTITY() AS int) in the same batch returns the
                // identity created by this insert's scope, not one created by a trigger or another
                // session.
                object objID = da.ExecuteScalar(resume1 + "; select CAST(SCOPE_IDENTITY() AS int)");
                // A null or DBNull result means no identity came back. The method then reports
                // failure and writes no content row.
                if (objID != null && objID != DBNull.Value)
                {
                    // Deleting first and then inserting leaves a single content row for this
                    // resume ID. The full text has its quotes doubled here because it does not go
                    // through SqlText.
                    resume1 = "delete from ZPResumeInfo_3 where ResumeID=" + objID.ToString();
                    resume1 = resume1 + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + objID.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                    da.ExecuteNonQuery(resume1);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Any exception in the date or database steps is reported as false, and the caller
                // gets no further detail.
                return false;
            }
        }

        /// <summary>
        /// Second overload for input that carries a message ID and a resume name. It parses like
        /// the five-argument version with these differences: the phrase table fills in only when
        /// the regex found no years, there is no 目前薪水 fallback, and education tries 学历以及专业 before
        /// 学历. MessageID and ResumeName go to the MessageID and A0123 columns, and Date is always
        /// parsed. After the insert, an update stores the work-experience and language sections.
        /// </summary>
        public bool Flag20Info(string sourceHtml, string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
            //基本信息
            GetBaseInfo baseinfo = new GetBaseInfo();
            ClearHtml ch = new ClearHtml();

            string resume = "";
            string getSql = "";
            string key1 = "基本信息";
            string key2 = "求职意向";
            // key3 to key10 name the resume sections. They are added to arrBase only after the
            // insert, where they bound the section texts saved by the update.
            string key3 = "自我评价";
            string key4 = "工作经验";
            string key5 = "项目经验";
            string key6 = "教育经历";
            string key7 = "证书";
            string key8 = "语言能力";
            string key9 = "IT技能";
            string key10 = "培训经历";

            //====基本信息开始
            if (baseinfo.GetMatchIndex(key1, getTxt) < 0)
            {
                baseinfo.GetMatchIndex("个人信息", getTxt);
            }

            //获取基本信息数组排序,用于找出标识位置及内容
            //基本信息开始
            ArrayList arrBase = new ArrayList();

            //姓名
            string key11 = "姓名";
            // The label lookups match the five-argument overload under different variable names;
            // key11 is 姓名, key12 is 性别, and so on through key82.
            int iName = baseinfo.GetMatchIndex(key11, getTxt);
            arrBase.Add(new FlagItem(iName, key11));
            //性别
            string key12 = "性别";
            int iSex = baseinfo.GetMatchIndex(key12, getTxt);
            arrBase.Add(new FlagItem(iSex, key12));
            //居住地
            string key13 = "居住地";
            int iCity = baseinfo.GetMatchIndex(key13, getTxt);
            arrBase.Add(new FlagItem(iCity, key13));
            //工作年限
            string key14 = "工作年限";
            int iYear = baseinfo.GetMatchIndex(key14, getTxt);
            arrBase.Add(new FlagItem(iYear, key14));
            //户口
            string key15 = "户口";
            int iHuko = baseinfo.GetMatchIndex(key15, getTxt);
            arrBase.Add(new FlagItem(iHuko, key15));
            //目前年薪
            string key16 = "目前年薪";
            int iNian = baseinfo.GetMatchIndex(key16, getTxt);
            arrBase.Add(new FlagItem(iNian, key16));
            //地址
            string key17 = "地址";
            int iTel = baseinfo.GetMatchIndex(key17, getTxt);
            arrBase.Add(new FlagItem(iTel, key17));
            //邮编
            string key18 = "邮编";
            int iZip = baseinfo.GetMatchIndex(key18, getTxt);
            arrBase.Add(new FlagItem(iZip, key18));
            //移动电话
            string key19 = "移动电话";
            int iMobTel = baseinfo.GetMatchIndex(key19, getTxt);
            arrBase.Add(new FlagItem(iMobTel, key19));
            //家庭电话
            string key20 = "家庭电话";
            int iHomeTel = baseinfo.GetMatchIndex(key20, getTxt);
            arrBase.Add(new FlagItem(iHomeTel, key20));
            //个人主页
            string key21 = "个人主页";
            int iUrl = baseinfo.GetMatchIndex(key21, getTxt);
            arrBase.Add(new FlagItem(iUrl, key21));
            //公司电话
            string key22 = "公司电话";
            int iCompTel = baseinfo.GetMatchIndex(key22, getTxt);
            arrBase.Add(new FlagItem(iCompTel, key22));
            //传呼机
            string key23 = "传呼机";
            int iPage = baseinfo.GetMatchIndex(key23, getTxt);
            arrBase.Add(new FlagItem(iPage, key23));
            //证件类型
            string key24 = "证件类型";
            int iIdType = baseinfo.GetMatchIndex(key24, getTxt);
            arrBase.Add(new FlagItem(iIdType, key24));
            //证件号
            string key25 = "证件号";
            int iIdCard = baseinfo.GetMatchIndex(key25, getTxt);
            arrBase.Add(new FlagItem(iIdCard, key25));
            //毕业学校
            string key26 = "毕业学校";
            int iSchool = baseinfo.GetMatchIndex(key26, getTxt);
            arrBase.Add(new FlagItem(iSchool, key26));
            //学历
            string key27 = "学历";
            int iEdu = baseinfo.GetMatchIndex(key27, getTxt);
            arrBase.Add(new FlagItem(iEdu, key27));
            //联系电话
            string key28 = "联系电话";
            int iTelMob = baseinfo.GetMatchIndex(key28, getTxt);
            arrBase.Add(new FlagItem(iTelMob, key28));
            //年龄
            string key29 = "年龄";
            int iAge = baseinfo.GetMatchIndex(key29, getTxt);
            arrBase.Add(new FlagItem(iAge, key29));
            //工作类型
            string key30 = "工作类型";
            int iJobType = baseinfo.GetMatchIndex(key30, getTxt);
            arrBase.Add(new FlagItem(iJobType, key30));
            //教育程度
            string key31 = "教育程度";
            int iEdu1 = baseinfo.GetMatchIndex(key31, getTxt);
            arrBase.Add(new FlagItem(iEdu1, key31));
            //期望职位
            string key32 = "期望职位";
            int iExJob = baseinfo.GetMatchIndex(key32, getTxt);
            arrBase.Add(new FlagItem(iExJob, key32));
            //期望薪资
            string key33 = "期望薪资";
            int iExSalary = baseinfo.GetMatchIndex(key33, getTxt);
            arrBase.Add(new FlagItem(iExSalary, key33));
            //期望工作地点
            string key34 = "期望工作地点";
            int iExPlace = baseinfo.GetMatchIndex(key34, getTxt);
            arrBase.Add(new FlagItem(iExPlace, key34));
            //期望行业
            string key35 = "期望行业";
            int iExXy = baseinfo.GetMatchIndex(key35, getTxt);
            arrBase.Add(new FlagItem(iExXy, key35));
            //职业专长
            string key36 = "职业专长";
            int iSpec = baseinfo.GetMatchIndex(key36, getTxt);
            arrBase.Add(new FlagItem(iSpec, key36));
            //电子邮箱
            string key37 = "电子邮箱";
            int iEmail = baseinfo.GetMatchIndex(key37, getTxt);
            arrBase.Add(new FlagItem(iEmail, key37));
            //电话
            string key38 = "电话";
            int iTel1 = baseinfo.GetMatchIndex(key38, getTxt);
            arrBase.Add(new FlagItem(iTel1, key38));
            //求职意向
            string key39 = "求职意向";
            int iExer = baseinfo.GetMatchIndex(key39, getTxt);
            arrBase.Add(new FlagItem(iExer, key39));
            //到岗所需时间
            string key40 = "到岗所需时间";
            int iCome = baseinfo.GetMatchIndex(key40, getTxt);
            arrBase.Add(new FlagItem(iCome, key40));
            //出生日期
            string key41 = "出生日期";
            int iBirth = baseinfo.GetMatchIndex(key41, getTxt);
            arrBase.Add(new FlagItem(iBirth, key41));
            //现住址
            string key42 = "现住址";
            int iLiveAddress = baseinfo.GetMatchIndex(key42, getTxt);
            arrBase.Add(new FlagItem(iLiveAddress, key42));
            //专业
            string key43 = "专业";
            int iSpecia = baseinfo.GetMatchIndex(key43, getTxt);
            arrBase.Add(new FlagItem(iSpecia, key43));
            //出生年月
            string key44 = "出生年月";
            int iBirth1 = baseinfo.GetMatchIndex(key44, getTxt);
            arrBase.Add(new FlagItem(iBirth1, key44));
            //出身年月
            string key45 = "出身年月";
            int iBirth2 = baseinfo.GetMatchIndex(key45, getTxt);
            arrBase.Add(new FlagItem(iBirth2, key45));
            //工作经验
            string key46 = "工作经验";
            int iWorkExp = baseinfo.GetMatchIndex(key46, getTxt);
            arrBase.Add(new FlagItem(iWorkExp, key46));
            //学历以及专业
            string key47 = "学历以及专业";
            int iEduAndSpe = baseinfo.GetMatchIndex(key47, getTxt);
            arrBase.Add(new FlagItem(iEduAndSpe, key47));
            //E-mail
            string key48 = "E-mail";
            int iEmail1 = baseinfo.GetMatchIndex(key48, getTxt);
            arrBase.Add(new FlagItem(iEmail1, key48));
            //原籍
            string key49 = "原籍";
            int iOldPlace = baseinfo.GetMatchIndex(key49, getTxt);
            arrBase.Add(new FlagItem(iOldPlace, key49));
            //政治面貌
            string key50 = "政治面貌";
            int iPolit = baseinfo.GetMatchIndex(key50, getTxt);
            arrBase.Add(new FlagItem(iPolit, key50));
            //民族
            string key51 = "民族";
            int iRace = baseinfo.GetMatchIndex(key51, getTxt);
            arrBase.Add(new FlagItem(iRace, key51));
            //毕业院校
            string key52 = "毕业院校";
            int iSchool1 = baseinfo.GetMatchIndex(key52, getTxt);
            arrBase.Add(new FlagItem(iSchool1, key52));
            //自我评价
            string key53 = "自我评价";
            int iMySelf = baseinfo.GetMatchIndex(key53, getTxt);
            arrBase.Add(new FlagItem(iMySelf, key53));
            //教育背景
            string key54 = "教育背景";
            int iEduBack = baseinfo.GetMatchIndex(key54, getTxt);
            arrBase.Add(new FlagItem(iEduBack, key54));
            //教育经历
            string key55 = "教育经历";
            int iEduTrain = baseinfo.GetMatchIndex(key55, getTxt);
            arrBase.Add(new FlagItem(iEduTrain, key55));
            //项目经验
            string key56 = "项目经验";
            int iPro = baseinfo.GetMatchIndex(key56, getTxt);
            arrBase.Add(new FlagItem(iPro, key56));
            //语言能力
            string key57 = "语言能力";
            int iLanguage = baseinfo.GetMatchIndex(key57, getTxt);
            arrBase.Add(new FlagItem(iLanguage, key57));
            //现居住地
            string key58 = "现居住地";
            int iNowAdd = baseinfo.GetMatchIndex(key58, getTxt);
            arrBase.Add(new FlagItem(iNowAdd, key58));
            //手机
            string key59 = "手机";
            int iMob = baseinfo.GetMatchIndex(key59, getTxt);
            arrBase.Add(new FlagItem(iMob, key59));


            //Email
            string key60 = "Email";
            int iEmai = getTxt.ToLower().IndexOf("email");
            arrBase.Add(new FlagItem(iEmai, key60));
            //IT技能
            string key61 = "IT技能";
            int iIt = getTxt.ToLower().IndexOf("it技能");
            arrBase.Add(new FlagItem(iIt, key61));
            //电子邮件
            string key62 = "电子邮件";
            int iEmail2 = baseinfo.GetMatchIndex(key62, getTxt);
            arrBase.Add(new FlagItem(iEmail2, key62));
            //特长技能
            string key63 = "特长技能";
            int iSpeNew = baseinfo.GetMatchIndex(key63, getTxt);
            arrBase.Add(new FlagItem(iSpeNew, key63));
            //籍贯
            string key64 = "籍贯";
            int iOldPalceNew = baseinfo.GetMatchIndex(key64, getTxt);
            arrBase.Add(new FlagItem(iOldPalceNew, key64));
            //希望行业
            string key65 = "希望行业";
            int iExXyNew = baseinfo.GetMatchIndex(key65, getTxt);
            arrBase.Add(new FlagItem(iExXyNew, key65));
            //目标地点
            string key66 = "目标地点";
            int iTagPlace = baseinfo.GetMatchIndex(key66, getTxt);
            arrBase.Add(new FlagItem(iTagPlace, key66));
            //期望工资
            string key67 = "期望工资";
            int iMoney = baseinfo.GetMatchIndex(key67, getTxt);
            arrBase.Add(new FlagItem(iMoney, key67));
            //目标职能
            string key68 = "目标职能";
            int iTargetFun = baseinfo.GetMatchIndex(key68, getTxt);
            arrBase.Add(new FlagItem(iTargetFun, key68));
            //期望薪金
            string key69 = "期望薪金";
            int iHopeMon = baseinfo.GetMatchIndex(key69, getTxt);
            arrBase.Add(new FlagItem(iHopeMon, key69));
            //英语水平
            string key70 = "英语水平";
            int iEnHo = baseinfo.GetMatchIndex(key70, getTxt);
            arrBase.Add(new FlagItem(iEnHo, key70));
            //技术特长
            string key71 = "技术特长";
            int iTec = baseinfo.GetMatchIndex(key71, getTxt);
            arrBase.Add(new FlagItem(iTec, key71));
            //工作经历
            string key72 = "工作经历";
            int iWorkExpNew = baseinfo.GetMatchIndex(key72, getTxt);
            arrBase.Add(new FlagItem(iWorkExpNew, key72));
            //国籍
            string key73 = "国籍";
            int iCounrty = baseinfo.GetMatchIndex(key73, getTxt);
            arrBase.Add(new FlagItem(iCounrty, key73));
            //户口所在地
            string key74 = "户口所在地";
            int iHukPlace = baseinfo.GetMatchIndex(key74, getTxt);
            arrBase.Add(new FlagItem(iHukPlace, key74));
            //期望薪水
            string key75 = "期望薪水";
            int iExHSalary = baseinfo.GetMatchIndex(key75, getTxt);
            arrBase.Add(new FlagItem(iExHSalary, key75));
            //目前薪水
            string key76 = "目前薪水";
            int iNowSalary = baseinfo.GetMatchIndex(key76, getTxt);
            arrBase.Add(new FlagItem(iNowSalary, key76));
            //期望从事行业
            string key77 = "期望从事行业";
            int iExIndustry = baseinfo.GetMatchIndex(key77, getTxt);
            arrBase.Add(new FlagItem(iExIndustry, key77));
            //期望从事职业
            string key78 = "期望从事职业";
            int iExBus = baseinfo.GetMatchIndex(key78, getTxt);
            arrBase.Add(new FlagItem(iExBus, key78));
            //期望工作地区
            string key79 = "期望工作地区";
            int iExExPlace = baseinfo.GetMatchIndex(key79, getTxt);
            arrBase.Add(new FlagItem(iExExPlace, key79));
            //教育培训
            string key80 = "教育培训";
            int iEduTraining = baseinfo.GetMatchIndex(key80, getTxt);
            arrBase.Add(new FlagItem(iEduTraining, key80));
            //意向工作性质
            string key81 = "意向工作性质";
            int iExWorkType = baseinfo.GetMatchIndex(key81, getTxt);
            arrBase.Add(new FlagItem(iExWorkType, key81));
            //语言水平
            string key82 = "语言水平";
            int iLanLeve = baseinfo.GetMatchIndex(key82, getTxt);
            arrBase.Add(new FlagItem(iLanLeve, key82));
            //--------------------------性别----------
            string sex1 = "男";
            string sex2 = "女";
            int iSex1 = baseinfo.GetMatchIndex(sex1, getTxt);
            int iSex2 = baseinfo.GetMatchIndex(sex2, getTxt);
            string getSex = "";
            // Same sex rule as in the other overload: a match at position 0 is ignored, and 男 is
            // preferred when both characters occur.
            if (iSex1 > 0)
            {
                getSex = sex1;
                iSex = iSex1 - key12.Length;
            }
            else if (iSex2 > 0)
            {
                getSex = sex2;
                iSex = iSex2 - key12.Length;
            }

            //姓名获取

            string getName = "";
            if (iName >= 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iName && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // Same guard: a 姓名 value with no later label is left empty rather than read.
                if (getTxt.Length > (nextLabelIndex - iName - key11.Length))
                    getName = getTxt.Substring(iName + key11.Length, nextLabelIndex - iName - key11.Length).Replace("：", "").Replace(":", "");
            }
            else
            {
                getName = GetName(sourceHtml);
            }
            //------
            string getCurrAddress = "";
            string getTagPlace = "";
            if (iCity > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iCity && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                // As in the other overload, this read needs a label after 居住地 in arrBase.
                getTagPlace = getTxt.Substring(iCity + key13.Length, nextLabelIndex - iCity - key13.Length).Replace("：", "").Replace(":", "");
            }
            else if (iLiveAddress > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iLiveAddress && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getTagPlace = getTxt.Substring(iLiveAddress + key42.Length, nextLabelIndex - iLiveAddress - key42.Length).Replace("：", "").Replace(":", "");
            }

            //出生年月
            string getBirth = "";
            // Birth text uses the same label order, ending with 年龄, and feeds both A0103 and the
            // duplicate check.
            if (iBirth > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iBirth && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getBirth = getTxt.Substring(iBirth + key41.Length, nextLabelIndex - iBirth - key41.Length).Replace("：", "").Replace(":", "");
            }
            else if (iBirth1 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iBirth1 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getBirth = getTxt.Substring(iBirth1 + key44.Length, nextLabelIndex - iBirth1 - key44.Length).Replace("：", "").Replace(":", "");
            }
            else if (iBirth2 > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iBirth2 && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getBirth = getTxt.Substring(iBirth2 + key45.Length, nextLabelIndex - iBirth2 - key45.Length).Replace("：", "").Replace(":", "");
            }
            else if (iAge > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iAge && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getBirth = getTxt.Substring(iAge + key29.Length, nextLabelIndex - iAge - key29.Length).Replace("：", "").Replace(":", "");
            }

            // updateDa is used only for the parameterized update after the insert; da runs the
            // insert and writes the content row.
            THRDAL updateDa = new THRDAL();
            // The duplicate check uses the subject parameter. A positive ID returns true with no
            // insert and no update.
            int sameResumeID = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(getName, getSex, getBirth, subject);
            if (sameResumeID > 0)
            {
                SameResume = true;
                SameResumeID = sameResumeID;
                return true;
            }
            //email
            string getEmail = baseinfo.getEmail(getTxt).ToString().Replace("移动电话", "").Replace("家庭电话", "").Replace("工作电话", "").Replace("联系电话", "").Replace("电话", "");


            //工作经验
            string getWorkExp = "";
            getWorkExp = GetnianxianJob(getTxt);
            // Here the phrase table is only a fallback. It runs when GetnianxianJob found nothing
            // and a basic-information heading is present after position 0.
            if (getWorkExp.Trim() == "")
            {
                string stu = "在读学生";
                string byworkyear = "应届毕业生";
                string workyear1 = "一年以上";
                string workyear6 = "二年以上";
                string workyear7 = "三年以上";
                string workyear2 = "五年以上";
                string workyear3 = "八年以上";
                string workyear4 = "十年以上";

                string workyear5 = "一年半";
                string workyear8 = "一年";
                string workyear9 = "二年半";
                string workyear10 = "二年";
                string workyear11 = "三年半";
                string workyear12 = "三年";
                string workyear13 = "四年半";
                string workyear14 = "四年";
                string workyear15 = "五年半";
                string workyear16 = "五年";
                string workyear17 = "半年";
                string[] arrWork = new string[] { stu, byworkyear, workyear1, workyear6, workyear7, workyear2, workyear3, workyear4, workyear5, workyear8, workyear9, workyear10, workyear11, workyear12, workyear13, workyear14, workyear15, workyear16, workyear17 };
                if (baseinfo.GetMatchIndex(key1, getTxt) > 0 || baseinfo.GetMatchIndex("个人信息", getTxt) > 0)
                {
                    for (int i = 0; i < arrWork.Length; i++)
                    {
                        if (baseinfo.GetMatchIndex(arrWork[i].ToString(), getTxt) > 0)
                        {
                            getWorkExp = arrWork[i].Trim().ToString();
                            break;
                        }
                    }
                }

            }
            if (getWorkExp.Trim() == "")
            {
                getWorkExp = "";
                // Same label fallback as the other overload: 工作年限 first, otherwise 工作经验 when 自我评价
                // follows it.
                if (iYear > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        if (fi.Index > iYear && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    getWorkExp = getTxt.Substring(iYear + key14.Length, nextLabelIndex - iYear - key14.Length).Replace("：", "").Replace(":", "");
                }
                else if (iWorkExp > 0 && iMySelf > iWorkExp)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        if (fi.Index > iWorkExp && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    getWorkExp = getTxt.Substring(iWorkExp + key46.Length, nextLabelIndex - iWorkExp - key46.Length).Replace("：", "").Replace(":", "");
                }


            }


            //目前薪水
            string salary1 = "人民币";
            string salary2 = "港币";
            string salary3 = "美元";
            string salary4 = "日元";
            string salary5 = "欧元";
            string salary6 = "其他";
            string[] arrSalary = new string[] { salary1, salary2, salary3, salary4, salary5, salary6 };
            string getNowSalary = "''";
            string getNowSalaryType = "''";
            // This overload has no 目前薪水 fallback, so without 目前年薪 the current salary is empty.
            if (iNian > 0)
            {
                for (int i = 0; i < arrSalary.Length; i++)
                {
                    int iSalary = baseinfo.GetMatchIndex(arrSalary[i].ToString(), getTxt);
                    if (iSalary > 0)
                    {
                        getNowSalary = getTxt.Substring(iNian + key16.Length, iSalary - iNian - key16.Length).Trim().ToString().Replace("：", "").Replace(":", "");
                        getNowSalaryType = arrSalary[i].ToString().Replace("：", "").Replace(":", "");
                        break;
                    }
                }
            }
            else
            {
                getNowSalary = "";
                getNowSalaryType = "";
            }
            getNowSalaryType = "";

            // As in the other overload, the first education heading found fills getNowSalaryType
            // for A0110, ignoring 专业 as a boundary.
            if (iEduBack > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEduBack && fi.Index < nextLabelIndex && fi.Value != key43)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iEduBack - key54.Length < getTxt.Length)
                    getNowSalaryType = getTxt.Substring(iEduBack + key54.Length, nextLabelIndex - iEduBack - key54.Length).Replace("：", "").Replace(":", "");
            }
            else if (iEduTrain > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEduTrain && fi.Index < nextLabelIndex && fi.Value != key43)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iEduTrain - key55.Length < getTxt.Length)
                    getNowSalaryType = getTxt.Substring(iEduTrain + key55.Length, nextLabelIndex - iEduTrain - key55.Length).Replace("：", "").Replace(":", "");
            }
            else if (iEduTraining > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEduTraining && fi.Index < nextLabelIndex && fi.Value != key43)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iEduTraining - key80.Length < getTxt.Length)
                    getNowSalaryType = getTxt.Substring(iEduTraining + key80.Length, nextLabelIndex - iEduTraining - key80.Length).Replace("：", "").Replace(":", "");
            }
            //联系电话
            string getMob = "";
            string getMob1 = "";
            // This local getDate is the processing time and goes to A0117; the Date parameter
            // fills OPDate and RKDate.
            string getDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            if (iMobTel > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iMobTel && fi.Index < nextLabelIndex && fi.Value != key38)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getMob = getTxt.Substring(iMobTel + key19.Length, nextLabelIndex - iMobTel - key19.Length).Replace("：", "").Replace(":", "");
            }

            // The fallbacks to 联系电话, 电话 and 手机 run only when 移动电话, 家庭电话 and 公司电话 are all -1.
            if (iMobTel == -1 && iHomeTel == -1 && iCompTel == -1)
            {
                if (iTelMob > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        if (fi.Index > iTelMob && fi.Index < nextLabelIndex && fi.Value != key38)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    // The same 11-character cap applies when 联系电话 has no later label.
                    if (nextLabelIndex == 1000000 || nextLabelIndex - iTelMob - key28.Length > getTxt.Length)
                    {
                        getMob = getTxt.Substring(iTelMob + key28.Length, Math.Min(11, getTxt.Length - iTelMob - key28.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        getMob = getTxt.Substring(iTelMob + key28.Length, nextLabelIndex - iTelMob - key28.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (iTel1 > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        if (fi.Index > iTel1 && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - iTel1 - key38.Length > getTxt.Length)
                    {
                        getMob = getTxt.Substring(iTel1 + key38.Length, Math.Min(11, getTxt.Length - iTel1 - key38.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        getMob = getTxt.Substring(iTel1 + key38.Length, nextLabelIndex - iTel1 - key38.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (iMob > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {

                        if (fi.Index > iMob && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    if (nextLabelIndex == 1000000 || nextLabelIndex - iMob - key59.Length > getTxt.Length)
                    {
                        getMob = getTxt.Substring(iMob + key59.Length, Math.Min(11, getTxt.Length - iMob - key59.Length)).Replace("：", "").Replace(":", "");
                    }
                    else
                    {
                        getMob = getTxt.Substring(iMob + key59.Length, nextLabelIndex - iMob - key59.Length).Replace("：", "").Replace(":", "");
                    }
                }

            }
            //户口
            string getHkPlace = "";

            // Household registration uses the same order: 户口所在地, 户口, 原籍, 籍贯.
            if (iHukPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iHukPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getHkPlace = getTxt.Substring(iHukPlace + key74.Length, nextLabelIndex - iHukPlace - key74.Length).Replace("：", "").Replace(":", "");
            }
            else if (iHuko > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iHuko && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getHkPlace = getTxt.Substring(iHuko + key15.Length, nextLabelIndex - iHuko - key15.Length).Replace("：", "").Replace(":", "");
            }
            else if (iOldPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iOldPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getHkPlace = getTxt.Substring(iOldPlace + key49.Length, nextLabelIndex - iOldPlace - key49.Length).Replace("：", "").Replace(":", "");
            }
            else if (iOldPalceNew > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iOldPalceNew && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getHkPlace = getTxt.Substring(iOldPalceNew + key64.Length, nextLabelIndex - iOldPalceNew - key64.Length).Replace("：", "").Replace(":", "");
            }
            //学历
            string getXl = "";
            string key83 = "教育经历";
            // Education is tried through getXueLiWgx with 教育经历, then with 教育背景, then through
            // getXueLiWgx1. 未填写 and the empty string count as no result.
            getXl = baseinfo.getXueLiWgx(getTxt, key83);

            if (getXl == "未填写" || getXl == "")
            {
                getXl = baseinfo.getXueLiWgx(getTxt, "教育背景");
                if (getXl == "未填写" || getXl == "")
                    getXl = baseinfo.getXueLiWgx1(getTxt);
            }


            // 学历以及专业 is read before 学历 in this overload. Both reads are guarded, so a label with
            // no later boundary leaves the value as the helpers returned it.
            if ((getXl == "未填写" || getXl == "") && iEduAndSpe > 0)

            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEduAndSpe && fi.Index < nextLabelIndex && fi.Value != key43)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iEduAndSpe - key47.Length < getTxt.Length)
                    getXl = getTxt.Substring(iEduAndSpe + key47.Length, nextLabelIndex - iEduAndSpe - key47.Length).Replace("：", "").Replace(":", "");
            }
            else if ((getXl == "未填写" || getXl == "") && iEdu > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iEdu && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                if (nextLabelIndex - iEdu - key27.Length < getTxt.Length)
                    getXl = getTxt.Substring(iEdu + key27.Length, nextLabelIndex - iEdu - key27.Length).Replace("：", "").Replace(":", "");
            }
            // Same 14-value order as in the other overload, mapped to A0101 through A0124. getDate
            // here is the local processing time.
            string getSql1 = "'" + SqlText(getName) + "','" + SqlText(getSex) + "','" + SqlText(getBirth) + "','" + SqlText(getTagPlace) + "','" + SqlText(getNowSalary) + "'";
            getSql1 += ",'" + SqlText(getNowSalaryType) + "','" + SqlText(getEmail) + "','" + SqlText(getMob1) + "','" + getDate + "','" + SqlText(getMob) + "'";
            getSql = getSql1 + ",'" + SqlText(getWorkExp) + "','" + SqlText(getHkPlace) + "','" + SqlText(getCurrAddress) + "','" + SqlText(getXl) + "'";
            baseinfo.GetMatchIndex(key2, getTxt);
            #region  求职意向

            //==========求职要求开始
            //意向工作性质
            string work1 = "全职";
            string work2 = "兼职";
            string work3 = "全/兼职";

            string getWorkType = "";
            string[] arrWorkType = new string[] { work1, work2, work3 };
            // The first work type found wins, in the order 全职, 兼职, 全/兼职.
            for (int i = 0; i < arrWorkType.Length; i++)
            {
                if (baseinfo.GetMatchIndex(arrWorkType[i].ToString(), getTxt) > 0)
                {
                    getWorkType = arrWorkType[i].ToString();
                    break;
                }
            }
            // 寻求职位 replaces a missing 目标职能. Both labels are four characters long, so key68.Length
            // fits either.
            if (iTargetFun < 0)
            {
                iTargetFun = baseinfo.GetMatchIndex("寻求职位", getTxt);
            }
            //期望行业
            string getExIndustry3 = "";
            string getExDius2 = "";
            string getExSalary2 = "";
            string getExJob3 = "";
            if (iExXyNew > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExXyNew && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExIndustry3 = getTxt.Substring(iExXyNew + key65.Length, nextLabelIndex - iExXyNew - key65.Length).Replace("：", "").Replace(":", "");
            }
            else if (iExIndustry > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExIndustry && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExIndustry3 = getTxt.Substring(iExIndustry + key77.Length, nextLabelIndex - iExIndustry - key77.Length).Replace("：", "").Replace(":", "");
            }
            //期望工作地点
            if (iTagPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iTagPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExDius2 = getTxt.Substring(iTagPlace + key66.Length, nextLabelIndex - iTagPlace - key66.Length).Replace("：", "").Replace(":", "");
            }
            else if (iExExPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExExPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExDius2 = getTxt.Substring(iExExPlace + key79.Length, nextLabelIndex - iExExPlace - key79.Length).Replace("：", "").Replace(":", "");
            }
            //期望薪资
            if (iMoney > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iMoney && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExSalary2 = getTxt.Substring(iMoney + key67.Length, nextLabelIndex - iMoney - key67.Length).Replace("：", "").Replace(":", "");
            }
            else if (iExHSalary > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExHSalary && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExSalary2 = getTxt.Substring(iExHSalary + key75.Length, nextLabelIndex - iExHSalary - key75.Length).Replace("：", "").Replace(":", "");
            }
            //意向职位
            if (iTargetFun > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iTargetFun && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExJob3 = getTxt.Substring(iTargetFun + key68.Length, nextLabelIndex - iTargetFun - key68.Length).Replace("：", "").Replace(":", "");
            }
            else if (iExBus > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExBus && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExJob3 = getTxt.Substring(iExBus + key78.Length, nextLabelIndex - iExBus - key78.Length).Replace("：", "").Replace(":", "");
            }

            //期望行业
            if (iExXyNew < 0 && iExXy > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExXy && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExIndustry3 = getTxt.Substring(iExXy + key35.Length, nextLabelIndex - iExXy - key35.Length).Replace("：", "").Replace(":", "");
            }
            //期望工作地点
            if (iTagPlace < 0 && iExPlace > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExPlace && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExDius2 = getTxt.Substring(iExPlace + key34.Length, nextLabelIndex - iExPlace - key34.Length).Replace("：", "").Replace(":", "");
            }
            //期望薪资
            if (iMoney < 0)
            {
                if (iExSalary > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {
                        if (fi.Index > iExSalary && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    getExSalary2 = getTxt.Substring(iExSalary + key33.Length, nextLabelIndex - iExSalary - key33.Length).Replace("：", "").Replace(":", "");
                }

                else if (iHopeMon > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem fi in arrBase)
                    {
                        if (fi.Index > iHopeMon && fi.Index < nextLabelIndex)
                        {
                            nextLabelIndex = fi.Index;
                        }
                    }
                    getExSalary2 = getTxt.Substring(iHopeMon + key69.Length, nextLabelIndex - iHopeMon - key69.Length).Replace("：", "").Replace(":", "");
                }
            }
            //意向职位
            if (iTargetFun < 0 && iExJob > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem fi in arrBase)
                {
                    if (fi.Index > iExJob && fi.Index < nextLabelIndex)
                    {
                        nextLabelIndex = fi.Index;
                    }
                }
                getExJob3 = getTxt.Substring(iExJob + key32.Length, nextLabelIndex - iExJob - key32.Length).Replace("：", "").Replace(":", "");
            }
            #endregion



            //--------------
            THRDAL da = new THRDAL();
            try
            {
                string getUserName = "";

                getUserName = getUser;

                resume = "";

                getSql1 = resume + "'" + getWorkType + "','" + SqlText(getExDius2) + "'";
                getSql1 = getSql1 + ",'" + SqlText(getExIndustry3) + "','" + SqlText(getExJob3) + "','" + SqlText(getExSalary2) + "'";
                // Unlike the other overload, the values stop after the two user names. MessageID,
                // ResumeName, subject and the two dates are appended in the insert statement
                // below.
                resume = getSql1 + "," + getSql + ",'" + SqlText(getUserName) + "','" + SqlText(getUserName) + "'";
                string resume1 = "";

                resume1 = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                // There are 26 columns here: the 24 of the other overload plus MessageID and
                // A0123, so the value list must also have 26 entries.
                resume1 += ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,MessageID,A0123,subject,OPDate,RKDate";


                // Date is parsed twice while the statement is built, before ExecuteScalar. A Date
                // string that cannot be parsed ends in the outer catch with false, and no row is
                // written.
                resume1 = "insert into ZPResumeInfo(" + resume1 + ")values(" + resume + ",'" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','" + SqlText(subject) + "','" + (Convert.ToDateTime(Date)).ToString("yyyy-MM-dd HH:mm:ss") + "','" + (Convert.ToDateTime(Date)).ToString("yyyy-MM-dd HH:mm:ss") + "')";
                object objID = da.ExecuteScalar(resume1 + "; select CAST(SCOPE_IDENTITY() AS int)");
                if (objID != null && objID != DBNull.Value)
                {
                    // ActAdd stays true, so once the main row exists the method returns true even
                    // when the inner catch absorbs a failure in the section update or the content
                    // row.
                    bool ActAdd = true;
                    try
                    {
                        resume1 = "";
                        // The section headings are added to arrBase here, so they also act as
                        // boundaries for the section reads below; 求职意向 is added first.
                        int iExSelfIntro = baseinfo.GetMatchIndex(key2, getTxt);
                        arrBase.Add(new FlagItem(iExSelfIntro, key2));

                        int iGood1 = -1;
                        int iGood2 = -1;
                        int iGood3 = -1;
                        int iGood4 = -1;
                        int iGood5 = -1;
                        int iGood6 = -1;
                        int iGood7 = -1;
                        int iGood8 = -1;

                        string getTxt11 = "";
                        getTxt11 = getTxt;
                        // getTxt11 refers to the same string as getTxt. Strings are immutable, so
                        // nothing done below can change the text saved in the content row.
                        iGood1 = baseinfo.GetMatchIndex(key3, getTxt11);
                        arrBase.Add(new FlagItem(iGood1, key3));
                        iGood2 = baseinfo.GetMatchIndex(key4, getTxt11);
                        arrBase.Add(new FlagItem(iGood2, key4));
                        iGood3 = baseinfo.GetMatchIndex(key5, getTxt11);
                        arrBase.Add(new FlagItem(iGood3, key5));
                        iGood4 = baseinfo.GetMatchIndex(key6, getTxt11);
                        // When 教育经历 is missing, the heading 教育背景 is looked up instead. key6 is
                        // reassigned so that key6.Length matches the heading actually found.
                        if (iGood4 < 0)
                        {
                            key6 = "教育背景";
                            iGood4 = baseinfo.GetMatchIndex(key6, getTxt11);
                            arrBase.Add(new FlagItem(iGood4, key6));
                        }
                        else
                        {
                            arrBase.Add(new FlagItem(iGood4, key6));
                        }
                        iGood5 = baseinfo.GetMatchIndex(key7, getTxt11);
                        arrBase.Add(new FlagItem(iGood5, key7));
                        iGood6 = baseinfo.GetMatchIndex(key8, getTxt11);
                        arrBase.Add(new FlagItem(iGood6, key8));
                        iGood7 = baseinfo.GetMatchIndex(key9, getTxt11);
                        arrBase.Add(new FlagItem(iGood7, key9));
                        iGood8 = baseinfo.GetMatchIndex(key10, getTxt11);
                        arrBase.Add(new FlagItem(iGood8, key10));

                        string intro1 = "";
                        string intro2 = "";

                        if (iGood4 > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem fi in arrBase)
                            {
                                if (fi.Index > iGood4 && fi.Index < nextLabelIndex && fi.Value != key13)
                                {
                                    nextLabelIndex = fi.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - iGood4 - key6.Length < getTxt11.Length)
                            {
                                getTxt11.Substring(iGood4 + key6.Length, nextLabelIndex - iGood4 - key6.Length).Replace("'", "''");
                            }
                        }
                        // intro1 is the 工作经验 section, taken from after the heading to the next
                        // label other than 居住地. It stays empty when no later label exists, so a
                        // 工作经验 section with nothing after it leaves F1 empty.
                        if (iGood2 > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem fi in arrBase)
                            {
                                if (fi.Index > iGood2 && fi.Index < nextLabelIndex && fi.Value != key13)
                                {
                                    nextLabelIndex = fi.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - iGood2 - key4.Length < getTxt11.Length)
                            {
                                intro1 = getTxt11.Substring(iGood2 + key4.Length, nextLabelIndex - iGood2 - key4.Length).Replace("'", "''");
                            }
                        }
                        // intro2 is the 语言能力 section, cut the same way. Its single quotes are
                        // doubled because it is placed inside the SQL string literal for F2.
                        if (iGood6 > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem fi in arrBase)
                            {
                                if (fi.Index > iGood6 && fi.Index < nextLabelIndex && fi.Value != key13)
                                {
                                    nextLabelIndex = fi.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - iGood6 - key8.Length < getTxt11.Length)
                            {
                                intro2 = getTxt11.Substring(iGood6 + key8.Length, nextLabelIndex - iGood6 - key8.Length).Replace("'", "''");
                            }
                        }

                        // A0125 is overwritten with the row's own ID. F2 is inlined, so it relies
                        // on the quote doubling done where intro2 is built above, while F1 goes through @strF2.
                        SqlCommand objCmd = new SqlCommand("update ZPResumeInfo set A0125='" + objID.ToString() + "',F1=@strF2,F2='" + intro2 + "' where ID=" + objID.ToString());


                        // F1 is bound as a Text parameter, so its value is not parsed as SQL. Its
                        // apostrophes are turned into ’ before binding.
                        objCmd.Parameters.Add("@strF2", SqlDbType.Text).Value = intro1.Replace("'", "’");

                        updateDa.ExecuteNonQuery(objCmd);

                        // The content row is written only after the update succeeds; an exception
                        // in the update skips it, but the method still returns true.
                        resume1 = "delete from ZPResumeInfo_3 where ResumeID=" + objID.ToString();
                        resume1 = resume1 + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + objID.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                        da.ExecuteNonQuery(resume1);
                    }
                    catch (Exception)
                    {
                    }
                    return ActAdd;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Errors while building or running the insert, including date parsing, return
                // false.
                return false;
            }


        }
        /// <summary>
        /// Prepares a value for a single-quoted SQL literal. Null becomes an empty string and each
        /// single quote is doubled, so a'b becomes a''b.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Name source used when getTxt has no 姓名 label. It takes the first span of class font10
        /// whose content is one to four characters above 0xFF, and passes that span through
        /// ch.parsehtml.
        /// </summary>
        private string GetName(string sourceHtml)
        {
            ClearHtml ch = new ClearHtml();
            string _getName = "";
            // The quotes around font10 are optional, so both class=font10 and class="font10"
            // match.
            Regex reg1 = new Regex(@"<span class=[""]{0,1}font10[""]{0,1}>[^\x00-\xff]{1,4}</span>");
            // The HTML is lowercased first so that tag and attribute case does not matter;
            // characters with no case, such as Chinese ones, are unaffected. With no match,
            // Groups[0].Value is empty and so is the returned name.
            _getName = reg1.Match(sourceHtml.ToLower()).Groups[0].Value;
            // Carriage returns left after ch.parsehtml are removed.
            _getName = Regex.Replace(ch.parsehtml(_getName), "\r", "");
            return _getName;
        }
        /// <summary>
        /// Tries three patterns in order and returns the first non-empty match, or an empty string
        /// when none matches.
        /// </summary>
        private string GetnianxianJob(string getTxt)
        {
            ClearHtml ch = new ClearHtml();
            string _getWorkExp = "";
            // Matches one or two Chinese numerals or digits followed by 年工作经验 and returns the
            // whole match; for example 十二年工作经验 and 3年工作经验 are both returned as they appear.
            Regex reg1 = new Regex(@"[一二三四五六七八九十0-9]{1,2}年工作经验");
            _getWorkExp = reg1.Match(getTxt).Groups[0].Value;
            if (_getWorkExp.Trim() != "")
            {
                return _getWorkExp;
            }
            // Second pattern: 工作年限, an optional colon of either width, and a number with an
            // optional 年. The label and colon are stripped, so 工作年限：5年 gives 5年.
            Regex reg2 = new Regex(@"工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");
            _getWorkExp = reg2.Match(getTxt).Groups[0].Value;
            if (_getWorkExp.Trim() != "")
            {
                return _getWorkExp.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }

            // Last resort: a graduation phrase made of four digits, 年, one or two digits and 月毕业,
            // returned whole. Callers keep it as the work-experience text unless the phrase table
            // replaces it.
            Regex reg3 = new Regex(@"[0-9]{4}年[0-9]{1,2}月毕业");
            _getWorkExp = reg3.Match(getTxt).Groups[0].Value;


            // An empty string here leaves the callers to try the phrase table and then the 工作年限
            // and 工作经验 labels.
            return _getWorkExp;
        }
    }
}
