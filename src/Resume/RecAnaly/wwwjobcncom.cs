/*
 * Parses the plain text of a label-based resume into database fields and stores them. Each
 * Flag20Info overload finds known headings and field labels, records their positions as FlagItem
 * markers in one list, and reads each field as the text between its label and the nearest
 * following marker. The markers must all be collected before any field is extracted, because each
 * extraction scans the whole list. Next the email, name, gender and age are checked against stored
 * resumes through AnalyMain. A match sets SameResume and SameResumeID and returns true without
 * writing. Otherwise a ZPResumeInfo row is inserted, the new ID is read back, section texts are
 * written with an update, and the raw text replaces any earlier copy in ZPResumeInfo_3.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using MyHRDAL;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// 解析工具
    /// </summary>
    public class wwwjobcncom
    {
        /// <summary>
        /// Set to true only on the duplicate path, together with SameResumeID, so a caller can tell
        /// a skipped duplicate from a new insert when Flag20Info returns true. Nothing in this
        /// class assigns false, so the value stays set on an instance that is used again.
        /// </summary>
        public Boolean SameResume;
        /// <summary>
        /// The ID of the already stored resume that the duplicate check returned. It is assigned
        /// only when that ID is greater than zero.
        /// </summary>
        public Int32 SameResumeID;

        /// <summary>
        /// 解析能力风格网样式简历
        /// </summary>
        /// <param name="getTxt"></param>
        /// <param name="getUser"></param>
        /// <param name="getSubject"></param>
        /// <param name="getDate"></param>
        /// <returns></returns>
        public Boolean Flag20Info(string getTxt, string getUser, string getSubject, string getDate)
        {
            // Any exception escaping the body ends in the catch at the bottom as false. Examples
            // are a null getTxt or a Substring whose computed start or length falls outside the
            // text.
            try
            {
                // The "▌" character is removed before any position is measured, so all later
                // indices refer to this cleaned text, and the cleaned text is what is stored in
                // ZPResumeInfo_3 at the end.
                getTxt = getTxt.Replace("▌", "");
                // Holds the result of the insert step. It is assigned on every path through the
                // insert try block before the method returns it.
                bool AnalyFlag;
                // GetBaseInfo supplies the label lookups and several field helpers. A negative
                // GetMatchIndex result is treated as "label absent", and most checks below also
                // require a position greater than zero.
                GetBaseInfo GetBaseInfo = new GetBaseInfo();
                //基本信息插入值
                string ColBaseValues = "";
                //数据库插入值字段
                string ColValues = "";

                //能力风格简历关键词
                string strFlag1 = "技能/爱好";
                // Section headings. Each one that is found becomes a marker, so a field that
                // precedes a heading ends where the heading begins.
                string strFlag2 = "发展方向";
                string strFlag3 = "自我评价";
                string strFlag4 = "工作经验";
                string strFlag5 = "实践经验/社团活动";
                string strFlag6 = "教育/培训";
                string strFlag7 = "教育背景";
                string strFlag8 = "技能/专长";
                string strFlag9 = "培训经历";
                string strFlag10 = "实践经验/社团活动";
                string strFlag11 = "证件信息";
                string strFlag12 = "其他要求";
                string strFlag13 = "最快到岗";

                //标记
                ArrayList _list = new ArrayList();

                //技能/爱好
                int Flag1Index = GetBaseInfo.GetMatchIndex(strFlag1, getTxt);
                // An absent label is still added, with a negative index. Every later search keeps
                // only markers whose index is greater than a non-negative start, so such entries
                // never end a field.
                _list.Add(new FlagItem(Flag1Index, strFlag1));
                //发展方向
                int Flag2Index = GetBaseInfo.GetMatchIndex(strFlag2, getTxt);
                _list.Add(new FlagItem(Flag2Index, strFlag2));


                // Section positions start at -1, so an unset section fails the > 0 tests used when
                // the sections are read after the insert.
                int Flag3Index = -1;
                int Flag4Index = -1;
                int Flag5Index = -1;
                int Flag6Index = -1;
                int Flag7Index = -1;
                int Flag8Index = -1;
                int Flag9Index = -1;
                string strChangeDetailedList = "";
                // strChangeDetailedList refers to the same cleaned text as getTxt, so section
                // positions found in one are valid substring offsets in the other.
                strChangeDetailedList = getTxt;


                //自我评价
                Flag3Index = GetBaseInfo.GetMatchIndex(strFlag3, strChangeDetailedList);
                _list.Add(new FlagItem(Flag3Index, strFlag3));

                //工作经验
                Flag4Index = GetBaseInfo.GetMatchIndex(strFlag4, strChangeDetailedList);
                _list.Add(new FlagItem(Flag4Index, strFlag4));

                //实践经验/社团活动
                Flag5Index = GetBaseInfo.GetMatchIndex(strFlag5, strChangeDetailedList);
                _list.Add(new FlagItem(Flag5Index, strFlag5));

                //教育/培训
                Flag6Index = GetBaseInfo.GetMatchIndex(strFlag6, strChangeDetailedList);
                // If "教育/培训" is missing, "教育背景" is used instead and strFlag6 is switched to match.
                // The education extraction skips strFlag6.Length characters: five for the first
                // heading, four for the fallback.
                if (Flag6Index < 0)
                {
                    strFlag6 = "教育背景";
                    Flag6Index = GetBaseInfo.GetMatchIndex(strFlag6, strChangeDetailedList);
                    //教育背景
                    _list.Add(new FlagItem(Flag6Index, strFlag6));
                }
                else
                {
                    //教育/培训
                    _list.Add(new FlagItem(Flag6Index, strFlag6));
                }
                //教育背景
                Flag7Index = GetBaseInfo.GetMatchIndex(strFlag7, strChangeDetailedList);
                // When the fallback was taken, "教育背景" is now in the list twice at the same
                // position. A duplicate does not change the nearest-following search, which only
                // keeps the smallest qualifying index.
                _list.Add(new FlagItem(Flag7Index, strFlag7));
                //技能/专长
                Flag8Index = strChangeDetailedList.LastIndexOf(strFlag8);
                _list.Add(new FlagItem(Flag8Index, strFlag8));

                //培训经历
                Flag9Index = GetBaseInfo.GetMatchIndex(strFlag9, strChangeDetailedList);
                _list.Add(new FlagItem(Flag9Index, strFlag9));


                // Field labels for the basic-information block. Some texts repeat ("户籍" twice,
                // "自我评价" also among the headings), and their markers share one position without
                // affecting the searches.
                string str基本信息3 = "姓名";
                string Flag4 = "性别";
                string str基本信息4 = "现所在地";
                string Flag5 = "户籍";
                string Flag6 = "目前年薪";
                string Flag7 = "邮编";
                string Flag8 = "家庭电话";
                string Flag9 = "移动电话";
                string Flag10 = "个人主页";
                string Flag11 = "公司电话";
                string Flag12 = "传呼机";
                string Flag13 = "证件类型";
                string Flag14 = "证件号";
                string str基本信息6 = "毕业学校";
                string Flag16 = "学历";
                string Flag17 = "联系电话";
                string Flag18 = "年龄";
                string Flag19 = "工作类型";
                string Flag20 = "教育程度";
                string Flag21 = "职业专长";
                string FlagEmailBox = "电子邮箱";
                string Flag22 = "电话";
                string Flag23 = "求职意向";
                string Flag24 = "到岗所需时间";
                string Flag25 = "学历以及专业";
                string Flag26 = "民族";
                string FlagSchool = "毕业院校";
                string FlagSelf = "自我评价";
                string Flag29 = "项目经验";
                string Flag30 = "更新日期";
                string Flag31 = "电子邮件";
                string Flag32 = "特长技能";
                string Flag33 = "希望行业";
                string Flag34 = "希望地区";
                string Flag35 = "待遇要求";
                string Flag36 = "希望岗位";
                string Flag37 = "技术特长";
                string Flag38 = "国籍";
                string Flag39 = "婚姻状况";
                string Flag40 = "教育培训";
                string Flag41 = "身高";
                string Flag42 = "户籍";
                string Flag43 = "希望职能";
                string Flag44 = "联系方式";
                string Flag45 = "健康状况";

                //姓名的位置
                int Flag1NameIndex = getTxt.IndexOf(str基本信息3);
                //加标记
                _list.Add(new FlagItem(Flag1NameIndex, str基本信息3));

                //性别的位置
                int Flag2SexIndex = getTxt.IndexOf(Flag4);

                //加标记
                _list.Add(new FlagItem(Flag2SexIndex, Flag4));

                //现所在地
                int Flag3IndexNow = GetBaseInfo.GetMatchIndex(str基本信息4, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag3IndexNow, str基本信息4));

                //户籍
                int Flag4IndexJG = GetBaseInfo.GetMatchIndex(Flag5, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag4IndexJG, Flag5));

                //目前年薪
                int Flag5IndexNX = GetBaseInfo.GetMatchIndex(Flag6, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag5IndexNX, Flag6));

                //邮编
                int Flag6IndexYZ = GetBaseInfo.GetMatchIndex(Flag7, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag6IndexYZ, Flag7));

                //移动电话
                int Flag7IndexYD = GetBaseInfo.GetMatchIndex(Flag9, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag7IndexYD, Flag9));

                //家庭电话
                int Flag8IndexJT = GetBaseInfo.GetMatchIndex(Flag8, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag8IndexJT, Flag8));

                //个人主页
                int Flag9IndexZY = GetBaseInfo.GetMatchIndex(Flag10, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag9IndexZY, Flag10));

                //公司电话
                int Flag10IndexDH = GetBaseInfo.GetMatchIndex(Flag11, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag10IndexDH, Flag11));

                //传呼机
                int Flag11IndexCH = GetBaseInfo.GetMatchIndex(Flag12, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag11IndexCH, Flag12));

                //证件类型
                int Flag12IndexZJ = GetBaseInfo.GetMatchIndex(Flag13, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag12IndexZJ, Flag13));

                //证件号
                int Flag13IndexZJ = GetBaseInfo.GetMatchIndex(Flag14, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag13IndexZJ, Flag14));

                //毕业学校
                int Flag16IndexXX = GetBaseInfo.GetMatchIndex(str基本信息6, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag16IndexXX, str基本信息6));

                //学历
                int Flag17IndexXL = GetBaseInfo.GetMatchIndex(Flag16, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag17IndexXL, Flag16));

                //联系电话
                int Flag18IndexLXDH = GetBaseInfo.GetMatchIndex(Flag17, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag18IndexLXDH, Flag17));

                //年龄
                int Flag19IndexNL = GetBaseInfo.GetMatchIndex(Flag18, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag19IndexNL, Flag18));

                //工作类型
                int Flag20IndexGZLX = GetBaseInfo.GetMatchIndex(Flag19, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag20IndexGZLX, Flag19));


                //教育程度
                int Flag21IndexJYCD = GetBaseInfo.GetMatchIndex(Flag20, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag21IndexJYCD, Flag20));

                //职业专长
                int Flag22IndexZYZC = GetBaseInfo.GetMatchIndex(Flag21, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag22IndexZYZC, Flag21));

                //电子邮箱
                int Flag23IndexDZYX = GetBaseInfo.GetMatchIndex(FlagEmailBox, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag23IndexDZYX, FlagEmailBox));

                //电话
                int Flag24IndexDH = GetBaseInfo.GetMatchIndex(Flag22, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag24IndexDH, Flag22));

                //求职意向
                int Flag25IndexQZYX = GetBaseInfo.GetMatchIndex(Flag23, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag25IndexQZYX, Flag23));

                //到岗所需时间
                int Flag26IndexDGSJ = GetBaseInfo.GetMatchIndex(Flag24, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag26IndexDGSJ, Flag24));

                //学历以及专业
                int Flag27IndexXLYJZY = GetBaseInfo.GetMatchIndex(Flag25, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag27IndexXLYJZY, Flag25));

                //其他要求
                int Flag28IndexQTYQ = GetBaseInfo.GetMatchIndex(strFlag12, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag28IndexQTYQ, strFlag12));

                //民族
                int Flag28IndexMZ = GetBaseInfo.GetMatchIndex(Flag26, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag28IndexMZ, Flag26));

                //毕业院校
                int Flag29IndexBYYX = GetBaseInfo.GetMatchIndex(FlagSchool, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag29IndexBYYX, FlagSchool));

                //自我评价
                int Flag30IndexZWPJ = GetBaseInfo.GetMatchIndex(FlagSelf, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag30IndexZWPJ, FlagSelf));

                //项目经验
                int Flag31IndexXMJY = GetBaseInfo.GetMatchIndex(Flag29, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag31IndexXMJY, Flag29));

                //email
                int Flag32IndexEmail = getTxt.ToLower().IndexOf("email");
                //加标记
                _list.Add(new FlagItem(Flag32IndexEmail, strFlag10));

                //it技能
                int Flag33Indexit = getTxt.ToLower().IndexOf("it技能");
                //加标记
                _list.Add(new FlagItem(Flag33Indexit, Flag30));

                //电子邮件
                int Flag34IndexDZYJ = GetBaseInfo.GetMatchIndex(Flag31, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag34IndexDZYJ, Flag31));

                //特长技能
                int Flag35IndexTCJN = GetBaseInfo.GetMatchIndex(Flag32, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag35IndexTCJN, Flag32));

                //希望行业
                int Flag36IndexXWHY = GetBaseInfo.GetMatchIndex(Flag33, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag36IndexXWHY, Flag33));

                //希望地区
                int Flag37IndexXWDQ = GetBaseInfo.GetMatchIndex(Flag34, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag37IndexXWDQ, Flag34));

                //待遇要求
                int Flag38IndexDYYQ = GetBaseInfo.GetMatchIndex(Flag35, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag38IndexDYYQ, Flag35));

                //期望岗位
                int Flag39IndexQWGW = GetBaseInfo.GetMatchIndex(Flag36, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag39IndexQWGW, Flag36));

                //技术特长
                int Flag40IndexJSTC = GetBaseInfo.GetMatchIndex(Flag37, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag40IndexJSTC, Flag37));

                //国籍
                int Flag41Indexgj = GetBaseInfo.GetMatchIndex(Flag38, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag41Indexgj, Flag38));

                //婚姻状况
                int Flag42IndexHYZK = GetBaseInfo.GetMatchIndex(Flag39, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag42IndexHYZK, Flag39));

                //教育培训
                int Flag43IndexPXJL = GetBaseInfo.GetMatchIndex(Flag40, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag43IndexPXJL, Flag40));

                //最快到岗
                int Flag44IndexZKDG = GetBaseInfo.GetMatchIndex(strFlag13, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag44IndexZKDG, strFlag13));

                //身高
                int Flag45IndexSG = GetBaseInfo.GetMatchIndex(Flag41, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag45IndexSG, Flag41));

                //户籍
                int Flag46IndexHJ = GetBaseInfo.GetMatchIndex(Flag42, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag46IndexHJ, Flag42));

                //希望职能
                int Flag47Indexxwzn = GetBaseInfo.GetMatchIndex(Flag43, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag47Indexxwzn, Flag43));

                //联系方式
                int Flag48IndexLXFS = GetBaseInfo.GetMatchIndex(Flag44, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag48IndexLXFS, Flag44));
                //证件信息
                int Flag49IndexZJXX = GetBaseInfo.GetMatchIndex(strFlag11, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag49IndexZJXX, strFlag11));
                //健康状况
                int Flag50IndexJKZK = GetBaseInfo.GetMatchIndex(Flag45, getTxt);
                //加标记
                _list.Add(new FlagItem(Flag50IndexJKZK, Flag45));
                //==
                string a = "男";
                string b = "女";
                int c = GetBaseInfo.GetMatchIndex(a, getTxt);
                int d = GetBaseInfo.GetMatchIndex(b, getTxt);
                string str性别5 = "";
                // Gender is "男" if that character occurs after position 0; otherwise "女" under the
                // same test; otherwise it stays empty. When both occur, "男" wins regardless of
                // order.
                if (c > 0)
                {
                    str性别5 = a;
                    Flag2SexIndex = c - Flag4.Length;
                }


                else if (d > 0)
                {
                    str性别5 = b;
                    Flag2SexIndex = d - Flag4.Length;
                }

                //姓名
                string str姓名2 = "";
                // First name source: two or three CJK characters directly before "的个人简历".
                System.Text.RegularExpressions.Regex SEXreg22 = new System.Text.RegularExpressions.Regex("[\\u4e00-\\u9fa5]{2,3}的个人简历");

                // Groups[0] is the whole match, or an empty string when the pattern does not
                // occur, so the Trim test below is enough to detect a miss.
                str姓名2 = SEXreg22.Match(getTxt).Groups[0].Value;

                if (str姓名2.Trim() != "")
                {
                    // Keeps only the characters before the suffix. For example, "某某的个人简历" gives
                    // "某某".
                    str姓名2 = str姓名2.Substring(0, str姓名2.IndexOf("的个人简历"));
                }

                // The label-based fallback runs only when the title pattern found nothing and a
                // "姓名" label exists. Here a label at position 0 counts, because the test is >= 0.
                if (str姓名2 == "" && Flag1NameIndex >= 0)
                {
                    // 1000000 is a sentinel for "no marker follows". The loop keeps the marker
                    // with the smallest index above the name label and records its text in strbao,
                    // which decides the trimming rule below.
                    int NameFlag1Index = 1000000;
                    string strbao = "";
                    foreach (FlagItem item in _list)
                    {
                        if (item.Index > Flag1NameIndex && item.Index < NameFlag1Index)
                        {
                            NameFlag1Index = item.Index;
                            strbao = item.Value;
                        }
                    }
                    // When no marker follows, the computed length is close to 1000000 and exceeds
                    // any ordinary text, so the name stays empty. Example: in "姓名：某某性别：男" the
                    // label is at 0 and "性别" at 5. The length is 5-0-2 = 3, which gives "：某某", and
                    // removing the colons leaves "某某".
                    if ((getTxt.Length) > (NameFlag1Index - Flag1NameIndex - str基本信息3.Length))
                    {
                        str姓名2 = getTxt.Substring(Flag1NameIndex + str基本信息3.Length, NameFlag1Index - Flag1NameIndex - str基本信息3.Length).Replace("：", "").Replace(":", "");
                    }
                    // A captured span over three characters is cut to its first three, unless the
                    // next marker is the gender label.
                    if ((str姓名2.Length > 3) && (strbao != "性别"))
                    {
                        str姓名2 = str姓名2.Substring(0, 3);
                    }

                    else if ((strbao == "性别") && (str姓名2.Length > 30))
                    {
                        // When the gender label follows but the span exceeds 30 characters, the
                        // name is re-read from the compact "姓名[：]XX性别[：]男/女" form. A span of 4 to
                        // 30 characters before the gender label is kept as captured.
                        Regex regText = new Regex(@"姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        str姓名2 = regText.Match(getTxt).Groups[0].Value; ;
                        if (str姓名2.Trim() != "")
                        {
                            // Cuts at "性别", then drops the "姓名" label and the full-width colon. An
                            // empty match leaves the name empty.
                            str姓名2 = str姓名2.Substring(0, str姓名2.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }


                //标记过滤开始
                //地址
                string strAddress = "";

                // Current location. Like most fields below, a label at position 0 is treated as
                // absent.
                if (Flag3IndexNow > 0)
                {
                    int NameFlag40Index = 1000000;
                    foreach (FlagItem item in _list)
                    {
                        // The nearest following marker ends the value. Markers whose text is "地址"
                        // are passed over.
                        if (item.Index > Flag3IndexNow && item.Index < NameFlag40Index && item.Value != "地址")
                        {
                            NameFlag40Index = item.Index;
                        }
                    }

                    //获取标记
                    if (getTxt.Length > (NameFlag40Index - Flag3IndexNow - str基本信息4.Length))
                    {
                        // Full-width and half-width colons are stripped from the captured span.
                        strAddress = getTxt.Substring(Flag3IndexNow + str基本信息4.Length, NameFlag40Index - Flag3IndexNow - str基本信息4.Length).Replace("：", "").Replace(":", "");
                        // A value longer than 20 characters is reduced to its first 6. Shorter
                        // values are kept whole.
                        if (strAddress.Length > 20)
                        {
                            strAddress = strAddress.Substring(0, 6);
                        }
                    }
                }

                //年龄
                string str年龄2 = "";
                // With an "年龄" label, the age is the two digits that follow it, with or without a
                // colon. For example, "年龄：28" matches, and the last two characters give "28". If
                // the pattern does not match, the age stays empty.
                if (Flag19IndexNL > 0)
                {
                    System.Text.RegularExpressions.Regex Areg = new System.Text.RegularExpressions.Regex("年龄[：:]{0,1}[0-9]{2}");
                    str年龄2 = Areg.Match(getTxt).Groups[0].Value;
                    if (str年龄2.Trim() != "")
                    {
                        str年龄2 = str年龄2.Substring(str年龄2.Length - 2, 2);
                    }
                }
                else
                {
                    // Without the label, the value comes from GetBaseInfo.getBirthForOther over
                    // the whole text.
                    str年龄2 = GetBaseInfo.getBirthForOther(getTxt);
                }
                // Whatever the source, a result longer than 20 characters is cut to its first 10.
                if (str年龄2.Length > 20)
                {
                    str年龄2 = str年龄2.Substring(0, 10);
                }


                // Email taken only from a "电子邮件：" line; empty when there is none.
                string A0117 = getEmail(getTxt);

                // Email, name, gender, age and subject are matched against stored resumes, and a
                // result above zero is the existing resume's ID.
                int intResumeID = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(A0117, str姓名2, str性别5, str年龄2, getSubject);
                if (intResumeID > 0)
                {

                    SameResume = true;
                    SameResumeID = intResumeID;
                    // The duplicate path returns true without touching the database. The return
                    // value alone therefore does not distinguish this case from a successful
                    // insert.
                    return true;
                }

                //插入数据库
                MyHRDAL.THRDAL DbHelpers = new MyHRDAL.THRDAL();
                //婚姻状况
                string A0127 = "";
                // Marital status is "未婚" if that phrase appears after position 0, otherwise "已婚"
                // under the same test. It is stored as the last value (A0105).
                if (getTxt.IndexOf("未婚") > 0)
                {
                    A0127 = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    A0127 = "已婚";
                }




                //年限/职位

                string strWorkDate5 = "";
                // Years of experience come first from GetnianxianJob. Only when that finds nothing
                // is the phrase list below tried.
                strWorkDate5 = GetnianxianJob(getTxt);
                if (strWorkDate5.Trim() == "")
                {
                    string strsl1 = "在读学生";
                    string strsl2 = "应届毕业生";
                    string strsl3 = "一年以上";
                    string strsl4 = "二年以上";
                    string strsl5 = "三年以上";
                    string strsl6 = "五年以上";
                    string strsl7 = "八年以上";
                    string strsl8 = "十年以上";
                    string strsl9 = "一年半";
                    string strsl10 = "一年";
                    string strsl11 = "二年半";
                    string strsl12 = "二年";
                    string strsl13 = "三年半";
                    string strsl14 = "三年";
                    string strsl15 = "四年半";
                    string strsl16 = "四年";
                    string strsl17 = "五年半";
                    string strsl18 = "五年";
                    string strsl19 = "半年";
                    string strsl20 = "1年以上";
                    string strsl21 = "2年以上";
                    string strsl22 = "3年以上";

                    // The first phrase found in array order wins, and longer phrases come before
                    // their shorter prefixes. For example, a text containing "一年半" fails "一年以上",
                    // then matches "一年半" at the ninth entry before "一年" at the tenth is tried.
                    string[] arrsl1 = { strsl1, strsl2, strsl3, strsl4, strsl5, strsl6, strsl7, strsl8, strsl9, strsl10, strsl11, strsl12, strsl13, strsl14, strsl15, strsl16, strsl17, strsl18, strsl19, strsl20, strsl21, strsl22 };
                    for (int i1 = 0; i1 < arrsl1.Length; i1++)
                    {
                        // A phrase at position 0 is not counted, because the test is > 0.
                        if (GetBaseInfo.GetMatchIndex(arrsl1[i1].ToString(), getTxt) > 0)
                        {
                            strWorkDate5 = arrsl1[i1].Trim().ToString();
                            break;
                        }
                    }
                }

                //目前年薪

                string strSalary5 = "";
                string strQiwang5 = "";
                // Current annual salary, read up to the nearest following marker.
                if (Flag5IndexNX > 0)
                {
                    int NameFlag100Index = 1000000;
                    foreach (FlagItem item in _list)
                    {
                        if (item.Index > Flag5IndexNX && item.Index < NameFlag100Index)
                        {
                            NameFlag100Index = item.Index;
                        }
                    }

                    // There is no sentinel test here. With no following marker, 1000000 minus the
                    // start minus 4 is not below the text length, so the salary stays empty.
                    if ((NameFlag100Index - Flag5IndexNX - Flag6.Length) < getTxt.Length)
                    {
                        strSalary5 = getTxt.Substring(Flag5IndexNX + Flag6.Length, NameFlag100Index - Flag5IndexNX - Flag6.Length).Replace("：", "").Replace(":", "");
                    }
                }

                //教育/培训
                strQiwang5 = "";
                // Education section, under whichever heading was chosen above.
                if (Flag6Index > 0)
                {
                    int NameFlag120Index = 1000000;

                    foreach (FlagItem item in _list)
                    {
                        // The current-location marker is skipped when looking for the end, so a
                        // location line inside the section does not cut it short.
                        if ((item.Index > Flag6Index) && (item.Index < NameFlag120Index) && (item.Value != str基本信息4))
                        {
                            NameFlag120Index = item.Index;
                        }
                    }
                    //120的位置
                    if ((NameFlag120Index != 1000000) && (NameFlag120Index - Flag6Index - strFlag6.Length < strChangeDetailedList.Length))
                    {
                        strQiwang5 = strChangeDetailedList.Substring(Flag6Index + strFlag6.Length, NameFlag120Index - Flag6Index - strFlag6.Length).Replace("'", "''");

                    }
                    else if ((NameFlag120Index == 1000000))
                    {
                        // When the section is the last marker, the rest of the text is taken,
                        // capped at 100 characters before the quotes are doubled.
                        strQiwang5 = strChangeDetailedList.Substring(Flag6Index + strFlag6.Length, strChangeDetailedList.Length - Flag6Index - strFlag6.Length);
                        if (strQiwang5.Length > 100)
                        {
                            strQiwang5 = strQiwang5.Substring(0, 100);
                        }
                        strQiwang5 = strQiwang5.Replace("'", "''");
                    }
                }

                //学历
                string XL = "";
                // An education level is derived only when a section text was found. Otherwise XL
                // stays empty.
                if (strQiwang5.Trim() != "")
                {
                    XL = GetBaseInfo.getXueLiWgxjobcn1(strQiwang5);
                }

                string strZhengJian5 = "";
                string strJianli5 = "";
                string strMobile5 = "";
                string Flag42NowAddress = "";

                // The phone number is found by GetBaseInfo.GetPhoneForClearTxt across the whole
                // text, not read from a labelled field.
                strMobile5 = GetBaseInfo.GetPhoneForClearTxt(getTxt);

                //另外增加的
                string strOtherCol = "";
                //户籍
                if (Flag4IndexJG > 0)
                {
                    // Household registration. "户籍" has two markers at the same position, which the
                    // smallest-index search ignores.
                    int NameFlag42Index = 1000000;

                    foreach (FlagItem item in _list)
                    {
                        if ((item.Index > Flag4IndexJG) && (item.Index < NameFlag42Index))
                        {
                            NameFlag42Index = item.Index;
                        }
                    }
                    // A value is taken only when a marker follows. Otherwise it stays empty.
                    if ((NameFlag42Index != 1000000))
                    {
                        Flag42NowAddress = getTxt.Substring(Flag4IndexJG + Flag5.Length, NameFlag42Index - Flag4IndexJG - Flag5.Length).Replace("：", "").Replace(":", "");
                    }
                }

                // Values are positional and must stay aligned with the column list at the insert.
                // In order they are name, gender, age, current location, salary, education text,
                // email, two empty values and phone. They fill A0101, A0102, A0103, A0112, A0109,
                // A0110, A0122, A0116, A0117 and A0118.
                ColValues = "'" + SqlText(str姓名2) + "','" + str性别5 + "','" + SqlText(str年龄2) + "','" + SqlText(strAddress) + "','" + SqlText(strSalary5) + "'";
                ColValues = ColValues + ",'" + strQiwang5 + "','" + SqlText(A0117) + "','" + strZhengJian5 + "','" + strJianli5 + "','" + SqlText(strMobile5) + "'";
                // ColBaseValues appends work years (A0104), household registration (A0111), an
                // empty value (A0125, later replaced by the row ID) and education level (A0124),
                // for 14 base values.
                ColBaseValues = ColValues + ",'" + SqlText(strWorkDate5) + "','" + SqlText(Flag42NowAddress) + "','" + strOtherCol + "','" + SqlText(XL) + "'";


                int NameFlag134Index = GetBaseInfo.GetMatchIndex(strFlag2, getTxt);
                string A0129 = "全职";
                string strJianZhi5 = "兼职";
                string strCheJian5 = "全/兼职";
                string str工作类型5 = "";
                // Job type is the first of 全职, 全/兼职 and 兼职 found after position 0. "全/兼职" is
                // checked before "兼职", so the combined form is not recorded as part-time, and it
                // does not contain "全职" as a substring.
                string[] arr = { A0129, strCheJian5, strJianZhi5 };

                for (int i = 0; i < arr.Length; i++)
                {
                    if (GetBaseInfo.GetMatchIndex(arr[i].ToString(), getTxt) > 0)
                    {
                        str工作类型5 = arr[i].ToString();
                        break;
                    }
                }

                // If "希望岗位" is missing, "寻求职位" is used instead. Both are four characters, so the
                // later Flag36.Length offset still skips exactly the heading.
                if (Flag39IndexQWGW < 0)
                {
                    Flag39IndexQWGW = GetBaseInfo.GetMatchIndex("寻求职位", getTxt);
                }

                string Flag32xwhy = "";
                string Flag33xwdq = "";
                string Flag34dygj = "";
                string Flag35gzqw = "";
                // Desired industry: text up to the nearest following marker, with colons stripped.
                // It stays empty when no marker follows.
                if (Flag36IndexXWHY > 0) {
                    int NameFlag136Index = 1000000;
                    foreach (FlagItem item in _list) {
                        if (item.Index > Flag36IndexXWHY && item.Index < NameFlag136Index) {
                            NameFlag136Index = item.Index;
                        }
                    }
                    if (NameFlag136Index != 1000000) {
                        Flag32xwhy = getTxt.Substring(Flag36IndexXWHY + Flag33.Length, NameFlag136Index - Flag36IndexXWHY - Flag33.Length).Replace("：", "").Replace(":", "");
                    }
                }

                // Desired region, by the same nearest-marker rule as the industry.
                if (Flag37IndexXWDQ > 0) {
                    int NameFlag137Index = 1000000;
                    foreach (FlagItem item in _list) {
                        if (item.Index > Flag37IndexXWDQ && item.Index < NameFlag137Index) {
                            NameFlag137Index = item.Index;
                        }
                    }
                    if (NameFlag137Index != 1000000) {
                        Flag33xwdq = getTxt.Substring(Flag37IndexXWDQ + Flag34.Length, NameFlag137Index - Flag37IndexXWDQ - Flag34.Length).Replace("：", "").Replace(":", "");
                    }
                }

                // Expected pay, by the same rule.
                if (Flag38IndexDYYQ > 0) {
                    int NameFlag138Index = 1000000;
                    foreach (FlagItem item in _list) {
                        if (item.Index > Flag38IndexDYYQ && item.Index < NameFlag138Index) {
                            NameFlag138Index = item.Index;
                        }
                    }
                    if (NameFlag138Index != 1000000) {
                        Flag34dygj = getTxt.Substring(Flag38IndexDYYQ + Flag35.Length, NameFlag138Index - Flag38IndexDYYQ - Flag35.Length).Replace("：", "").Replace(":", "");
                    }
                }

                // Desired position, from either heading chosen above.
                if (Flag39IndexQWGW > 0) {
                    int NameFlag139Index = 1000000;
                    foreach (FlagItem item in _list) {
                        if (item.Index > Flag39IndexQWGW && item.Index < NameFlag139Index) {
                            NameFlag139Index = item.Index;
                        }
                    }
                    // A length test is used instead of the sentinel test. With no following
                    // marker, the length check fails and the position stays empty.
                    if (NameFlag139Index - Flag39IndexQWGW - Flag36.Length < getTxt.Length) {
                        Flag35gzqw = getTxt.Substring(Flag39IndexQWGW + Flag36.Length, NameFlag139Index - Flag39IndexQWGW - Flag36.Length).Replace("：", "").Replace(":", "");
                        // When no desired industry was found, the desired position text is used
                        // for it as well.
                        if (Flag32xwhy == "") {
                            Flag32xwhy = Flag35gzqw;
                        }
                    }
                }

                #region 插入数据到数据库
                MyHRDAL.THRDAL DbHelper = new MyHRDAL.THRDAL();

                // Errors while building or running the insert set AnalyFlag to false here instead
                // of reaching the outer handler.
                try {
                    string A0187 = "";
                    A0187 = getUser;
                    // An empty date becomes the current time. A non-empty one is parsed and
                    // reformatted as "yyyy-MM-dd HH:mm:ss", and an unparseable one throws into the
                    // catch below.
                    if (getDate == "") {
                        getDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    } else {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }

                    ColValues = "";
                    // The final list is job type, region, industry, position and pay (A0201 to
                    // A0205), then the 14 base values, then the user twice (OPName, RKName),
                    // subject, the date twice (OPDate, RKDate) and marital status (A0105). That
                    // makes 25 values for the 25 columns.
                    ColValues = ColValues + "'" + str工作类型5 + "','" + SqlText(Flag33xwdq) + "'";
                    ColValues = ColValues + ",'" + SqlText(Flag32xwhy) + "','" + SqlText(Flag35gzqw) + "','" + SqlText(Flag34dygj) + "'";
                    ColValues = ColValues + "," + ColBaseValues + ",'" + SqlText(A0187) + "','" + SqlText(A0187) + "','" + SqlText(getSubject) + "','" + getDate + "','" + getDate + "','" + A0127 + "' ";

                    string ColNames_19 = "";
                    // Column order must match the value order above one for one. Adding a column
                    // means inserting its value at the same position.
                    ColNames_19 = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    ColNames_19 = ColNames_19 + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105";

                    // The batch ends with SCOPE_IDENTITY(), so the scalar result is the ID of the
                    // row inserted in the same statement.
                    string strSQL = "insert into ZPResumeInfo(" + ColNames_19 + ")values(" + ColValues + "); select SCOPE_IDENTITY()";
                    object idObj = DbHelper.ExecuteScalar(strSQL);
                    // A null or DBNull result counts as a failed insert, and the method returns
                    // false.
                    if (idObj != null && idObj != DBNull.Value) {
                        AnalyFlag = true;
                        // Errors in the follow-up writes are swallowed. Once the row exists, the
                        // method still returns true even if F1, F2, F4 or the raw text were not
                        // written.
                        try {
                            string SQLid = "";

                            string f1 = "";
                            string f2 = "";
                            string strNewF4 = "";

                            //工作经验
                            if (Flag4Index > 0) {
                                int NameFlag210Index = 1000000;
                                foreach (FlagItem item in _list) {
                                    if (item.Index > Flag4Index && item.Index < NameFlag210Index && item.Value != str基本信息4) {
                                        NameFlag210Index = item.Index;
                                    }
                                }
                                // Both the sentinel and the length test must pass to take the span
                                // up to the next marker.
                                if (NameFlag210Index != 1000000 && (NameFlag210Index - Flag4Index - strFlag4.Length < strChangeDetailedList.Length)) {
                                    f1 = strChangeDetailedList.Substring(Flag4Index + strFlag4.Length, NameFlag210Index - Flag4Index - strFlag4.Length).Replace("'", "''");
                                } else if (NameFlag210Index == 1000000) {
                                    f1 = strChangeDetailedList.Substring(Flag4Index + strFlag4.Length, strChangeDetailedList.Length - Flag4Index - strFlag4.Length);
                                    // When the section runs to the end of the text, it is capped
                                    // at 800 characters before quotes are doubled.
                                    if (f1.Length > 800) {
                                        f1 = f1.Substring(0, 800);
                                    }
                                    f1 = f1.Replace("'", "''");
                                }
                            }
                            //实践经验/社团活动
                            else if (Flag5Index > 0) {
                                // Practice/club fallback. It follows the same end-marker rule and
                                // the same 800-character cap as the work-experience branch.
                                int NameFlag220Index = 1000000;

                                foreach (FlagItem item in _list) {
                                    if (item.Index > Flag5Index && item.Index < NameFlag220Index && item.Value != str基本信息4) {
                                        NameFlag220Index = item.Index;
                                    }
                                }
                                if (NameFlag220Index != 1000000 && (NameFlag220Index - Flag5Index - strFlag5.Length < strChangeDetailedList.Length)) {
                                    f1 = strChangeDetailedList.Substring(Flag5Index + strFlag5.Length, NameFlag220Index - Flag5Index - strFlag5.Length).Replace("'", "''");
                                } else if (NameFlag220Index == 1000000) {
                                    f1 = strChangeDetailedList.Substring(Flag5Index + strFlag5.Length, strChangeDetailedList.Length - Flag5Index - strFlag5.Length);
                                    if (f1.Length > 800) {
                                        f1 = f1.Substring(0, 800);
                                    }
                                    f1 = f1.Replace("'", "''");
                                }
                            }

                            if (f1.Trim() != "") {
                                // F4 is derived from the quote-doubled F1 by
                                // GetBaseInfo.GetF4ForJobcn, and only when F1 has content.
                                // Otherwise F4 is written empty.
                                strNewF4 = GetBaseInfo.GetF4ForJobcn(f1);
                            }

                            //技能/专长
                            if (Flag8Index > 0) {
                                int NameFlag23Index = 1000000;

                                foreach (FlagItem item in _list) {
                                    if (item.Index > Flag8Index && item.Index < NameFlag23Index && item.Value != str基本信息4) {
                                        NameFlag23Index = item.Index;
                                    }
                                }
                                if ((NameFlag23Index != 1000000) && (NameFlag23Index - Flag8Index - strFlag8.Length < strChangeDetailedList.Length)) {
                                    f2 = strChangeDetailedList.Substring(Flag8Index + strFlag8.Length, NameFlag23Index - Flag8Index - strFlag8.Length).Replace("'", "''");
                                } else if ((NameFlag23Index == 1000000)) {
                                    f2 = strChangeDetailedList.Substring(Flag8Index + strFlag8.Length, strChangeDetailedList.Length - Flag8Index - strFlag8.Length);

                                    // When the skills section runs to the end of the text, it is
                                    // capped at 100 characters.
                                    if (f2.Length > 100) {
                                        f2 = f2.Substring(0, 100);
                                    }
                                    f2 = f2.Replace("'", "''");
                                }
                            }
                            //技能/爱好
                            else if (Flag1Index > 0) {
                                int NameFlag231Index = 1000000;
                                foreach (FlagItem item in _list) {
                                    if (item.Index > Flag1Index && item.Index < NameFlag231Index && item.Value != str基本信息4) {
                                        NameFlag231Index = item.Index;
                                    }
                                }
                                if (NameFlag231Index != 1000000 && NameFlag231Index - Flag1Index - strFlag1.Length < strChangeDetailedList.Length) {
                                    f2 = strChangeDetailedList.Substring(Flag1Index + strFlag1.Length, NameFlag231Index - Flag1Index - strFlag1.Length).Replace("'", "''");
                                } else if (NameFlag231Index == 1000000) {
                                    f2 = strChangeDetailedList.Substring(Flag1Index + strFlag1.Length, strChangeDetailedList.Length - Flag1Index - strFlag1.Length);

                                    if (f2.Length > 100) {
                                        f2 = f2.Substring(0, 100);
                                    }
                                    f2 = f2.Replace("'", "''");
                                }
                            }


                            // The update writes the current time into A0117, the new row ID into
                            // A0125 (replacing the empty value inserted there), and F1, F2 and F4.
                            // The row is matched by its ID.
                            SQLid = "update ZPResumeInfo set A0117='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',F4='" + strNewF4.Replace("'", "''") + "',A0125='" + idObj.ToString() + "',F1='" + f1 + "',F2='" + f2 + "' where ID=" + idObj.ToString();
                            DbHelpers.ExecuteNonQuery(SQLid);
                            //将原文插入数据库
                            SQLid = "delete from ZPResumeInfo_3 where ResumeID=" + idObj.ToString();
                            SQLid = SQLid + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + idObj.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                            DbHelper.ExecuteNonQuery(SQLid);
                        } catch (Exception) {

                        }
                    } else {
                        // No ID came back, so the insert is reported as failed.
                        AnalyFlag = false;
                    }
                } catch {
                    // An exception from the insert, such as an unparseable date, is reported as
                    // false.
                    AnalyFlag = false;

                }
                #endregion
                // True only when the insert returned an ID, whether or not the follow-up writes
                // succeeded.
                return AnalyFlag;
            }
            catch (Exception ex)
            {
                // Exceptions from the parsing steps before the insert end here as false.
                return false;
            }
        }
        /// <summary>
        /// 解析上传
        /// </summary>
        /// <param name="getTxt"></param>
        /// <param name="getUser"></param>
        /// <param name="MessageID"></param>
        /// <param name="ResumeName"></param>
        /// <param name="subject"></param>
        /// <param name="Date"></param>
        /// <returns></returns>
        public bool Flag20Info(string getTxt, string getUser, string MessageID
            , string ResumeName, string subject, string Date)
        {
            // This overload parses like the one above but does not remove "▌" first. It also
            // stores MessageID and ResumeName in extra columns, and it writes no education level,
            // no F4 and no A0117 timestamp.
            GetBaseInfo GetBaseInfo = new GetBaseInfo();
            ClearHtml dc = new ClearHtml();
            //基本信息插入值
            string ColBaseValues = "";
            //数据库插入值字段
            string ColValues = "";

            // As in the other overload, this is the same text as getTxt, so section offsets apply
            // to both.
            string strChangeDetailedList = "";

            //技能/爱好
            int Flag1Index = -1;
            //发展方向
            int Flag2Index = -1;
            //自我评价
            int Flag4Index = -1;
            //工作经验
            int Flag5Index = -1;
            //实践经验/社团活动
            int Flag6Index = -1;
            //教育/培训
            int Flag7Index = -1;
            //教育背景
            int Flag8Index = -1;
            //技能/专长
            int Flag9Index = -1;
            //培训经历
            int Flag10Index = -1;

            //能力风格简历关键词
            string strFlag1 = "技能/爱好";
            string strFlag2 = "发展方向";
            string strFlag3 = "自我评价";
            string strFlag4 = "工作经验";
            string strFlag5 = "实践经验/社团活动";
            string strFlag6 = "教育/培训";
            string strFlag7 = "教育背景";
            string strFlag8 = "技能/专长";
            string strFlag9 = "培训经历";
            string strFlag10 = "实践经验/社团活动";
            string strFlag11 = "证件信息";
            string strFlag12 = "其他要求";
            string strFlag13 = "最快到岗";
            //标记
            ArrayList _list = new ArrayList();

            //技能/爱好
            Flag1Index = GetBaseInfo.GetMatchIndex(strFlag1, getTxt);
            // The section variables are numbered differently from the other overload. Here
            // Flag4Index is self-evaluation, Flag5Index work experience, Flag6Index practice/club,
            // Flag7Index education, Flag9Index specialty skills and Flag10Index training.
            _list.Add(new FlagItem(Flag1Index, strFlag1));
            //发展方向
            Flag2Index = GetBaseInfo.GetMatchIndex(strFlag2, getTxt);
            _list.Add(new FlagItem(Flag2Index, strFlag2));


            strChangeDetailedList = getTxt;
            //自我评价
            Flag4Index = GetBaseInfo.GetMatchIndex(strFlag3, strChangeDetailedList);
            _list.Add(new FlagItem(Flag4Index, strFlag3));

            //工作经验
            Flag5Index = GetBaseInfo.GetMatchIndex(strFlag4, strChangeDetailedList);
            _list.Add(new FlagItem(Flag5Index, strFlag4));

            //实践经验/社团活动
            Flag6Index = GetBaseInfo.GetMatchIndex(strFlag5, strChangeDetailedList);
            _list.Add(new FlagItem(Flag6Index, strFlag5));

            //教育/培训
            Flag7Index = GetBaseInfo.GetMatchIndex(strFlag6, strChangeDetailedList);
            // Same education fallback as above. strFlag6 switches to the four-character heading so
            // the later offsets skip the right number of characters.
            if (Flag7Index < 0)
            {
                strFlag6 = "教育背景";
                Flag7Index = GetBaseInfo.GetMatchIndex(strFlag6, strChangeDetailedList);
                //教育背景
                _list.Add(new FlagItem(Flag7Index, strFlag6));
            }
            else
            {
                //教育/培训
                _list.Add(new FlagItem(Flag7Index, strFlag6));
            }
            //教育背景
            Flag8Index = GetBaseInfo.GetMatchIndex(strFlag7, strChangeDetailedList);
            _list.Add(new FlagItem(Flag8Index, strFlag7));
            //技能/专长
            Flag9Index = strChangeDetailedList.LastIndexOf(strFlag8);
            _list.Add(new FlagItem(Flag9Index, strFlag8));
            //培训经历
            Flag10Index = GetBaseInfo.GetMatchIndex(strFlag9, strChangeDetailedList);
            _list.Add(new FlagItem(Flag10Index, strFlag9));


            // Flag5 here is the current-location label. It is also the marker text that the
            // section extractions below skip when looking for their end.
            string Flag3 = "姓名";
            string Flag4 = "性别";
            string Flag5 = "现所在地";
            string flag5 = "户籍";
            string flag6 = "目前年薪";
            string flag7 = "邮编";
            string flag8 = "家庭电话";
            string flag9 = "移动电话";
            string flag10 = "个人主页";
            string flag11 = "公司电话";
            string flag12 = "传呼机";
            string flag13 = "证件类型";
            string flag14 = "证件号";
            string flag16 = "毕业学校";
            string flag17 = "学历";
            string flag18 = "联系电话";
            string flag19 = "年龄";
            string flag20 = "工作类型";
            string flag21 = "教育程度";
            string flag22 = "职业专长";
            string flagEmailBox = "电子邮箱";
            string flag23 = "电话";
            string flag25 = "求职意向";
            string flag26 = "到岗所需时间";
            string flag27 = "学历以及专业";
            string flag28 = "民族";
            string flagSchool = "毕业院校";
            string flagSelf = "自我评价";
            string flag29 = "项目经验";
            string flag30 = "更新日期";
            string flag31 = "电子邮件";
            string flag32 = "特长技能";
            string flag33 = "希望行业";
            string flag34 = "希望地区";
            string flag35 = "待遇要求";
            string flag36 = "希望岗位";
            string flag37 = "技术特长";
            string flag38 = "国籍";
            string flag39 = "婚姻状况";
            string flag40 = "教育培训";
            string flag41 = "身高";
            string flag42 = "户籍";
            string flag43 = "希望职能";
            string flag44 = "联系方式";
            string flag45 = "健康状况";

            //姓名的位置
            int FlagNameIndex = getTxt.IndexOf(Flag3);
            //加标记
            _list.Add(new FlagItem(FlagNameIndex, Flag3));

            //性别的位置
            int FlagSexIndex = getTxt.IndexOf(Flag4);
            //加标记
            _list.Add(new FlagItem(FlagSexIndex, Flag4));

            //现所在地
            int FlagNowIndex = GetBaseInfo.GetMatchIndex(Flag5, getTxt);
            //加标记
            _list.Add(new FlagItem(FlagNowIndex, Flag5));

            //户籍
            int flag5Index = GetBaseInfo.GetMatchIndex(flag5, getTxt);
            //加标记
            _list.Add(new FlagItem(flag5Index, flag5));

            //目前年薪
            int flag6Index = GetBaseInfo.GetMatchIndex(flag6, getTxt);
            //加标记
            _list.Add(new FlagItem(flag6Index, flag6));

            //邮编
            int flag7Index = GetBaseInfo.GetMatchIndex(flag7, getTxt);
            //加标记
            _list.Add(new FlagItem(flag7Index, flag7));

            //移动电话
            int flag9Index = GetBaseInfo.GetMatchIndex(flag9, getTxt);
            //加标记
            _list.Add(new FlagItem(flag9Index, flag9));

            //家庭电话
            int flag8Index = GetBaseInfo.GetMatchIndex(flag8, getTxt);
            //加标记
            _list.Add(new FlagItem(flag8Index, flag8));

            //个人主页
            int flag10Index = GetBaseInfo.GetMatchIndex(flag10, getTxt);
            //加标记
            _list.Add(new FlagItem(flag10Index, flag10));

            //公司电话
            int flag11Index = GetBaseInfo.GetMatchIndex(flag11, getTxt);
            //加标记
            _list.Add(new FlagItem(flag11Index, flag11));

            //传呼机
            int flag12Index = GetBaseInfo.GetMatchIndex(flag12, getTxt);
            //加标记
            _list.Add(new FlagItem(flag12Index, flag12));

            //证件类型
            int flag13Index = GetBaseInfo.GetMatchIndex(flag13, getTxt);
            //加标记
            _list.Add(new FlagItem(flag13Index, flag13));

            //证件号
            int flag14Index = GetBaseInfo.GetMatchIndex(flag14, getTxt);
            //加标记
            _list.Add(new FlagItem(flag14Index, flag14));

            //毕业学校
            int flag16Index = GetBaseInfo.GetMatchIndex(flag16, getTxt);
            //加标记
            _list.Add(new FlagItem(flag16Index, flag16));

            //学历
            int flag17Index = GetBaseInfo.GetMatchIndex(flag17, getTxt);
            //加标记
            _list.Add(new FlagItem(flag17Index, flag17));

            //联系电话
            int flag18Index = GetBaseInfo.GetMatchIndex(flag18, getTxt);
            //加标记
            _list.Add(new FlagItem(flag18Index, flag18));

            //年龄
            int flag19Index = GetBaseInfo.GetMatchIndex(flag19, getTxt);
            //加标记
            _list.Add(new FlagItem(flag19Index, flag19));

            //工作类型
            int flag20Index = GetBaseInfo.GetMatchIndex(flag20, getTxt);
            //加标记
            _list.Add(new FlagItem(flag20Index, flag20));


            //教育程度
            int flag21Index = GetBaseInfo.GetMatchIndex(flag21, getTxt);
            //加标记
            _list.Add(new FlagItem(flag21Index, flag21));

            //职业专长
            int flag22Index = GetBaseInfo.GetMatchIndex(flag22, getTxt);
            //加标记
            _list.Add(new FlagItem(flag22Index, flag22));

            //电子邮箱
            int flagEmailBoxIndex = GetBaseInfo.GetMatchIndex(flagEmailBox, getTxt);
            //加标记
            _list.Add(new FlagItem(flagEmailBoxIndex, flagEmailBox));

            //电话
            int flag23Index = GetBaseInfo.GetMatchIndex(flag23, getTxt);
            //加标记
            _list.Add(new FlagItem(flag23Index, flag23));

            //求职意向
            int flag25Index = GetBaseInfo.GetMatchIndex(flag25, getTxt);
            //加标记
            _list.Add(new FlagItem(flag25Index, flag25));

            //到岗所需时间
            int flag26Index = GetBaseInfo.GetMatchIndex(flag26, getTxt);
            //加标记
            _list.Add(new FlagItem(flag26Index, flag26));

            //学历以及专业
            int flag27Index = GetBaseInfo.GetMatchIndex(flag27, getTxt);
            //加标记
            _list.Add(new FlagItem(flag27Index, flag27));

            //其他要求
            int flag28Index = GetBaseInfo.GetMatchIndex(strFlag12, getTxt);
            //加标记
            _list.Add(new FlagItem(flag28Index, strFlag12));

            //民族
            int flag28Index2 = GetBaseInfo.GetMatchIndex(flag28, getTxt);
            //加标记
            _list.Add(new FlagItem(flag28Index2, flag28));

            //毕业院校
            int flag29Index = GetBaseInfo.GetMatchIndex(flagSchool, getTxt);
            //加标记
            _list.Add(new FlagItem(flag29Index, flagSchool));

            //自我评价
            int flag30Index = GetBaseInfo.GetMatchIndex(flagSelf, getTxt);
            //加标记
            _list.Add(new FlagItem(flag30Index, flagSelf));

            //项目经验
            int flag31Index = GetBaseInfo.GetMatchIndex(flag29, getTxt);
            //加标记
            _list.Add(new FlagItem(flag31Index, flag29));

            //email
            int flag32Index = getTxt.ToLower().IndexOf("email");
            //加标记
            _list.Add(new FlagItem(flag32Index, strFlag10));

            //it技能
            int flag33Index = getTxt.ToLower().IndexOf("it技能");
            //加标记
            _list.Add(new FlagItem(flag33Index, flag30));

            //电子邮件
            int flag34Index = GetBaseInfo.GetMatchIndex(flag31, getTxt);
            //加标记
            _list.Add(new FlagItem(flag34Index, flag31));

            //特长技能
            int flag35Index = GetBaseInfo.GetMatchIndex(flag32, getTxt);
            //加标记
            _list.Add(new FlagItem(flag35Index, flag32));

            //希望行业
            int flag36Index = GetBaseInfo.GetMatchIndex(flag33, getTxt);
            //加标记
            _list.Add(new FlagItem(flag36Index, flag33));

            //希望地区
            int flag37Index = GetBaseInfo.GetMatchIndex(flag34, getTxt);
            //加标记
            _list.Add(new FlagItem(flag37Index, flag34));

            //待遇要求
            int flag38Index = GetBaseInfo.GetMatchIndex(flag35, getTxt);
            //加标记
            _list.Add(new FlagItem(flag38Index, flag35));

            //期望岗位
            int flag39Index = GetBaseInfo.GetMatchIndex(flag36, getTxt);
            //加标记
            _list.Add(new FlagItem(flag39Index, flag36));

            //技术特长
            int flag40Index = GetBaseInfo.GetMatchIndex(flag37, getTxt);
            //加标记
            _list.Add(new FlagItem(flag40Index, flag37));

            //国籍
            int flag41Index = GetBaseInfo.GetMatchIndex(flag38, getTxt);
            //加标记
            _list.Add(new FlagItem(flag41Index, flag38));

            //婚姻状况
            int flag42Index = GetBaseInfo.GetMatchIndex(flag39, getTxt);
            //加标记
            _list.Add(new FlagItem(flag42Index, flag39));

            //教育培训
            int flag43Index = GetBaseInfo.GetMatchIndex(flag40, getTxt);
            //加标记
            _list.Add(new FlagItem(flag43Index, flag40));

            //最快到岗
            int flag44Index = GetBaseInfo.GetMatchIndex(strFlag13, getTxt);
            //加标记
            _list.Add(new FlagItem(flag44Index, strFlag13));

            //身高
            int flag45Index = GetBaseInfo.GetMatchIndex(flag41, getTxt);
            //加标记
            _list.Add(new FlagItem(flag45Index, flag41));

            //户籍
            int flag46Index = GetBaseInfo.GetMatchIndex(flag42, getTxt);
            //加标记
            _list.Add(new FlagItem(flag46Index, flag42));

            //希望职能
            int flag47Index = GetBaseInfo.GetMatchIndex(flag43, getTxt);
            //加标记
            _list.Add(new FlagItem(flag47Index, flag43));

            //联系方式
            int flag48Index = GetBaseInfo.GetMatchIndex(flag44, getTxt);
            //加标记
            _list.Add(new FlagItem(flag48Index, flag44));

            //证件信息
            int flag49Index = GetBaseInfo.GetMatchIndex(strFlag11, getTxt);
            //加标记
            _list.Add(new FlagItem(flag49Index, strFlag11));

            //健康状况
            int flag50Index = GetBaseInfo.GetMatchIndex(flag45, getTxt);
            //加标记
            _list.Add(new FlagItem(flag50Index, flag45));
            //==
            string a = "男";
            string b = "女";
            int c = GetBaseInfo.GetMatchIndex(a, getTxt);
            int d = GetBaseInfo.GetMatchIndex(b, getTxt);
            string Sex = "";
            // Gender follows the same rule as the other overload: "男" after position 0 first, then
            // "女".
            if (c > 0)
            {
                Sex = a;
                FlagSexIndex = c - Flag4.Length;
            }
            else if (d > 0)
            {
                Sex = b;
                FlagSexIndex = d - Flag4.Length;
            }

            //姓名
            string strXingming = "";
            System.Text.RegularExpressions.Regex SEXreg22 = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]{2,3}的个人简历");
            // The title pattern "XX的个人简历" is tried first. An empty Groups[0] means no match.
            strXingming = SEXreg22.Match(getTxt).Groups[0].Value;
            if (strXingming.Trim() != "")
            {
                strXingming = strXingming.Substring(0, strXingming.IndexOf("的个人简历"));
            }
            //当没有显示姓名标记的时候是
            if (strXingming == "" && FlagNameIndex >= 0)
            {
                // Sentinel for "no marker follows the name label". strbao keeps the text of the
                // nearest marker for the trimming rules below.
                int NameFlag26Index = 1000000;
                string strbao = "";
                foreach (FlagItem item in _list)
                {
                    if ((item.Index > FlagNameIndex) && (item.Index < NameFlag26Index))
                    {
                        NameFlag26Index = item.Index;
                        strbao = item.Value;
                    }
                }
                // With no following marker, the length is near 1000000 and the name stays empty.
                if ((getTxt.Length) > (NameFlag26Index - FlagNameIndex - Flag3.Length))
                {
                    strXingming = getTxt.Substring(FlagNameIndex + Flag3.Length, NameFlag26Index - FlagNameIndex - Flag3.Length).Replace("：", "").Replace(":", "");
                }
                //如果姓名超出了3个，则取3个
                if ((strXingming.Length > 3) && (strbao != "性别"))
                {
                    // Spans over three characters are cut to their first three unless the gender
                    // label follows.
                    strXingming = strXingming.Substring(0, 3);
                }
                // 下一个标记是性别
                //但是取得名字的长度大于 30 时，按：姓名：XXX性别：男 这种情况取
                else if ((strbao == "性别") && (strXingming.Length > 30))
                {
                    // Compact "姓名XX性别男" form, used only when the gender label follows and the span
                    // exceeds 30 characters.
                    Regex regText = new Regex(@"姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                    strXingming = regText.Match(getTxt).Groups[0].Value; ;
                    if (strXingming.Trim() != "")
                    {
                        strXingming = strXingming.Substring(0, strXingming.IndexOf("性别"))
                            .Replace("姓名", "").Replace("：", "");
                    }
                }
            }

            //标记过滤开始
            //地址
            string strAddress = "";
            // Current location is read up to the nearest marker. Over 20 characters it is reduced
            // to its first 6.
            if (FlagNowIndex > 0)
            {
                int NameFlag6Index = 1000000;
                foreach (FlagItem item in _list)
                {
                    if (item.Index > FlagNowIndex && item.Index < NameFlag6Index && item.Value != "地址")
                    {
                        NameFlag6Index = item.Index;
                    }
                }
                //获取标记
                if (getTxt.Length > (NameFlag6Index - FlagNowIndex - Flag5.Length))
                {
                    strAddress = getTxt.Substring(FlagNowIndex + Flag5.Length, NameFlag6Index - FlagNowIndex - Flag5.Length).Replace("：", "").Replace(":", "");
                    if (strAddress.Length > 20)
                    {
                        strAddress = strAddress.Substring(0, 6);
                    }
                }
            }

            //年龄
            string nianling = "";
            // Two digits after "年龄", or GetBaseInfo.getBirthForOther when there is no label.
            // Results over 20 characters are cut to 10.
            if (flag19Index > 0)
            {
                System.Text.RegularExpressions.Regex Areg = new System.Text.RegularExpressions.Regex(@"年龄[：:]{0,1}[0-9]{2}");
                nianling = Areg.Match(getTxt).Groups[0].Value;
                if (nianling.Trim() != "")
                {
                    nianling = nianling.Substring(nianling.Length - 2, 2);
                }
            }
            else
            {
                nianling = GetBaseInfo.getBirthForOther(getTxt);
            }
            if (nianling.Length > 20)
            {
                nianling = nianling.Substring(0, 10);
            }

            MyHRDAL.THRDAL DbHelpers = new MyHRDAL.THRDAL();

            // Email and the other identifying fields feed the duplicate check, just as in the
            // first overload.
            string A0117 = getEmail(getTxt);

            int intResumeID = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(A0117, strXingming, Sex, nianling, subject);
            if (intResumeID > 0)
            {
                SameResume = true;
                SameResumeID = intResumeID;
                // A duplicate returns true with no database writes.
                return true;
            }

            //插入数据库
            string A0127 = "";
            // "未婚" takes precedence over "已婚". A phrase at position 0 is ignored.
            if (getTxt.IndexOf("未婚") > 0)
            {
                A0127 = "未婚";
            }
            else if (getTxt.IndexOf("已婚") > 0)
            {
                A0127 = "已婚";
            }
            /*年限/职位*/
            string strWorkDate = "";
            // Experience comes from GetnianxianJob first and from the phrase list only when that
            // is empty.
            strWorkDate = GetnianxianJob(getTxt);
            if (strWorkDate.Trim().Length <= 0)
            {
                string strsl1 = "在读学生";
                string strsl2 = "应届毕业生";
                string strsl3 = "一年以上";
                string strsl4 = "二年以上";
                string strsl5 = "三年以上";
                string strsl6 = "五年以上";
                string strsl7 = "八年以上";
                string strsl8 = "十年以上";
                string strsl9 = "一年半";
                string strsl10 = "一年";
                string strsl11 = "二年半";
                string strsl12 = "二年";
                string strsl13 = "三年半";
                string strsl14 = "三年";
                string strsl15 = "四年半";
                string strsl16 = "四年";
                string strsl17 = "五年半";
                string strsl18 = "五年";
                string strsl19 = "半年";
                string strsl20 = "1年以上";
                string strsl21 = "2年以上";
                string strsl22 = "3年以上";

                // First match in array order, with longer phrases placed before their prefixes.
                string[] arrsl1 = { strsl1, strsl2, strsl3, strsl4, strsl5, strsl6, strsl7, strsl8, strsl9, strsl10, strsl11, strsl12, strsl13, strsl14, strsl15, strsl16, strsl17, strsl18, strsl19, strsl20, strsl21, strsl22 };
                for (int i1 = 0; i1 < arrsl1.Length; i1++)
                {
                    if (GetBaseInfo.GetMatchIndex(arrsl1[i1].ToString(), getTxt) > 0)
                    {
                        strWorkDate = arrsl1[i1].Trim().ToString();
                        break;
                    }
                }
            }
            //目前年薪
            string strSalary = "";
            string strQiwang = "";
            // Salary is read up to the nearest marker. With none following, the length test fails
            // and it stays empty.
            if (flag6Index > 0)
            {
                //目前年薪的值的位置
                int NameFlag10Index = 1000000;
                foreach (FlagItem item in _list)
                {
                    if (item.Index > flag6Index && item.Index < NameFlag10Index)
                    {
                        NameFlag10Index = item.Index;
                    }
                }
                if ((NameFlag10Index - flag6Index - flag6.Length) < getTxt.Length)
                {
                    strSalary = getTxt.Substring(flag6Index + flag6.Length, NameFlag10Index - flag6Index - flag6.Length).Replace("：", "").Replace(":", "");
                }
            }

            //教育/培训
            strQiwang = "";
            // Education section; the location marker does not end it.
            if (Flag7Index > 0)
            {
                int NameFlag120Index = 1000000;
                foreach (FlagItem item in _list)
                {
                    if (item.Index > Flag7Index && item.Index < NameFlag120Index && item.Value != Flag5)
                    {
                        NameFlag120Index = item.Index;
                    }
                }
                //120的位置
                if ((NameFlag120Index != 1000000) && (NameFlag120Index - Flag7Index - strFlag6.Length < strChangeDetailedList.Length))
                {
                    // The quotes in this value are already doubled, so it goes into the SQL
                    // without SqlText.
                    strQiwang = strChangeDetailedList.Substring(Flag7Index + strFlag6.Length, NameFlag120Index - Flag7Index - strFlag6.Length).Replace("'", "''");
                }
                else if ((NameFlag120Index == 1000000))
                {
                    // A section at the end of the text is capped at 100 characters.
                    strQiwang = strChangeDetailedList.Substring(Flag7Index + strFlag6.Length, strChangeDetailedList.Length - Flag7Index - strFlag6.Length);
                    if (strQiwang.Length > 100)
                    {
                        strQiwang = strQiwang.Substring(0, 100);
                    }
                    strQiwang = strQiwang.Replace("'", "''");
                }
            }

            //电话
            string highschool = "";
            string highschool1 = "";
            string highschool2 = "";
            string highschool3 = "";
            // The phone comes from GetPhoneForClearTxt over the whole text and is stored in A0118.
            highschool = GetBaseInfo.GetPhoneForClearTxt(getTxt);

            //户籍
            string Address = "";
            // Household registration; left empty when no marker follows.
            if (flag5Index > 0)
            {
                int NameFlag42Index = 1000000;
                foreach (FlagItem item in _list)
                {
                    if (item.Index > flag5Index && item.Index < NameFlag42Index)
                    {
                        NameFlag42Index = item.Index;
                    }
                }
                if ((NameFlag42Index != 1000000))
                {
                    Address = getTxt.Substring(flag5Index + flag5.Length, NameFlag42Index - flag5Index - flag5.Length).Replace("：", "").Replace(":", "");
                }
            }

            //另外增加的
            string strOtherCol = "";

            // Positional values, in the same order as the other overload. highschool1 and
            // highschool2 are empty and fill A0116 and A0117.
            ColValues = "'" + SqlText(strXingming) + "','" + Sex + "','" + SqlText(nianling) + "','" + SqlText(strAddress) + "','" + SqlText(strSalary) + "'";
            ColValues = ColValues + ",'" + strQiwang + "','" + SqlText(A0117) + "','" + highschool1 + "','" + highschool2 + "','" + SqlText(highschool) + "'";
            // The last base value (A0124) is always empty here because this overload derives no
            // education level.
            ColBaseValues = ColValues + ",'" + SqlText(strWorkDate) + "','" + SqlText(Address) + "','" + strOtherCol + "','" + highschool3 + "'";

            int NameFlag134Index = GetBaseInfo.GetMatchIndex(strFlag2, getTxt);
            string A0129 = "全职";
            string jianzhi = "兼职";
            string chejian = "全/兼职";
            string gzlx = "";
            string[] arr = { A0129, chejian, jianzhi };

            // Job type: the first of 全职, 全/兼职 and 兼职 found after position 0.
            for (int i = 0; i < arr.Length; i++)
            {
                if (GetBaseInfo.GetMatchIndex(arr[i].ToString(), getTxt) > 0)
                {
                    gzlx = arr[i].ToString();
                    break;
                }
            }


            // "寻求职位" replaces "希望岗位" when missing. Both are four characters, so the offset by
            // flag36.Length still fits.
            if (flag39Index < 0)
            {
                flag39Index = GetBaseInfo.GetMatchIndex("寻求职位", getTxt);
            }

            string Flag32xwhy = "";
            string Flag33xwdq = "";
            string Flag34dygj = "";
            string Flag35gzqw = "";
            //期望行业
            if (flag36Index > 0)
            {
                int NameFlag136Index = 1000000;

                foreach (FlagItem item in _list)
                {
                    if (item.Index > flag36Index && item.Index < NameFlag136Index)
                    {
                        NameFlag136Index = item.Index;
                    }
                }
                // The industry, region and pay fields require a following marker; otherwise they
                // stay empty.
                if (NameFlag136Index != 1000000)
                {
                    Flag32xwhy = getTxt.Substring(flag36Index + flag33.Length, NameFlag136Index - flag36Index - flag33.Length).Replace("：", "").Replace(":", "");
                }
            }
            //期望地区
            if (flag37Index > 0)
            {
                //除去标记后重新存值
                int NameFlag137Index = 1000000;

                foreach (FlagItem item in _list)
                {
                    if (item.Index > flag37Index && item.Index < NameFlag137Index)
                    {
                        NameFlag137Index = item.Index;
                    }
                }
                if (NameFlag137Index != 1000000)
                {
                    Flag33xwdq = getTxt.Substring(flag37Index + flag34.Length, NameFlag137Index - flag37Index - flag34.Length)
                        .Replace("：", "").Replace(":", "");
                }
            }
            //期待薪酬
            if (flag38Index > 0)
            {
                //除去标记后重新存值
                int NameFlag138Index = 1000000;
                foreach (FlagItem item in _list)
                {
                    if (item.Index > flag38Index && item.Index < NameFlag138Index)
                    {
                        NameFlag138Index = item.Index;
                    }
                }
                if (NameFlag138Index != 1000000)
                {
                    Flag34dygj = getTxt.Substring(flag38Index + flag35.Length, NameFlag138Index - flag38Index - flag35.Length).Replace("：", "").Replace(":", "");
                }
            }
            //期望岗位
            if (flag39Index > 0)
            {
                //除去标记后重新存值
                int NameFlag139Index = 1000000;

                foreach (FlagItem item in _list)
                {
                    if (item.Index > flag39Index && item.Index < NameFlag139Index)
                    {
                        NameFlag139Index = item.Index;
                    }
                }
                // The desired position uses the length test, and fills the industry when that is
                // empty.
                if (NameFlag139Index - flag39Index - flag36.Length < getTxt.Length)
                {
                    Flag35gzqw = getTxt.Substring(flag39Index + flag36.Length, NameFlag139Index - flag39Index - flag36.Length).Replace("：", "").Replace(":", "");
                    if (Flag32xwhy == "")
                    {
                        Flag32xwhy = Flag35gzqw;
                    }
                }
            }

            //插入数据到数据库
            MyHRDAL.THRDAL DbHelper = new MyHRDAL.THRDAL();

            try
            {
                string A0187 = "";

                A0187 = getUser;
                ColValues = "";
                ColValues = ColValues + "'" + gzlx + "','" + SqlText(Flag33xwdq) + "'";
                ColValues = ColValues + ",'" + SqlText(Flag32xwhy) + "','" + SqlText(Flag35gzqw) + "','" + SqlText(Flag34dygj) + "'";
                // The values so far are 5 preference fields, 14 base values and the user twice.
                // The insert statement below appends six more.
                ColValues = ColValues + "," + ColBaseValues + ",'" + SqlText(A0187) + "','" + SqlText(A0187) + "'";

                string ColNames = "";
                ColNames = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                // Columns match the values one for one. MessageID and A0123 (ResumeName) sit
                // between RKName and subject, for 27 columns in all.
                ColNames = ColNames + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,MessageID,A0123,subject,OPDate,RKDate,A0105 ";

                // Unlike the other overload, there is no default for an empty date.
                // Convert.ToDateTime on an empty or unparseable Date throws, and the catch returns
                // false.
                string strSQL = "insert into ZPResumeInfo(" + ColNames + ")values(" + ColValues + ",'" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','" + SqlText(subject) + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + A0127 + "'); select SCOPE_IDENTITY()";
                object idObj = DbHelper.ExecuteScalar(strSQL);
                // A null or DBNull identity means nothing was inserted.
                if (idObj != null && idObj != DBNull.Value)
                {
                    bool AnalyFlag = true;
                    // Errors in the follow-up writes are swallowed, so the method still returns
                    // true once the row exists.
                    try
                    {
                        string SQLid = "";

                        string f1 = "";
                        string f2 = "";

                        //工作经验
                        if (Flag5Index > 0)
                        {
                            // F1 comes from work experience, or from the practice/club section
                            // when work experience is missing. Each is capped at 800 characters
                            // when it runs to the end.
                            int NameFlag210Index = 1000000;
                            foreach (FlagItem item in _list)
                            {
                                if (item.Index > Flag5Index && item.Index < NameFlag210Index && item.Value != Flag5)
                                {
                                    NameFlag210Index = item.Index;
                                }
                            }

                            if (NameFlag210Index != 1000000 && (NameFlag210Index - Flag5Index - strFlag4.Length < strChangeDetailedList.Length))
                            {
                                f1 = strChangeDetailedList.Substring(Flag5Index + strFlag4.Length, NameFlag210Index - Flag5Index - strFlag4.Length).Replace("'", "''");
                            }
                            else if (NameFlag210Index == 1000000)
                            {
                                f1 = strChangeDetailedList.Substring(Flag5Index + strFlag4.Length, strChangeDetailedList.Length - Flag5Index - strFlag4.Length);
                                if (f1.Length > 800)
                                {
                                    f1 = f1.Substring(0, 800);
                                }
                                f1 = f1.Replace("'", "''");
                            }
                        }
                        //实践经验/社团活动
                        else if (Flag6Index > 0)
                        {
                            int NameFlag220Index = 1000000;
                            foreach (FlagItem item in _list)
                            {
                                if (item.Index > Flag6Index && item.Index < NameFlag220Index && item.Value != Flag5)
                                {
                                    NameFlag220Index = item.Index;
                                }
                            }

                            if (NameFlag220Index != 1000000 && (NameFlag220Index - Flag6Index - strFlag5.Length < strChangeDetailedList.Length))
                            {
                                f1 = strChangeDetailedList.Substring(Flag6Index + strFlag5.Length, NameFlag220Index - Flag6Index - strFlag5.Length).Replace("'", "''");
                            }
                            else if (NameFlag220Index == 1000000)
                            {
                                f1 = strChangeDetailedList.Substring(Flag6Index + strFlag5.Length, strChangeDetailedList.Length - Flag6Index - strFlag5.Length);
                                if (f1.Length > 800)
                                {
                                    f1 = f1.Substring(0, 800);
                                }
                                f1 = f1.Replace("'", "''");
                            }
                        }


                        //技能/专长
                        if (Flag9Index > 0)
                        {
                            // F2 comes from the specialty heading, or from the hobbies heading.
                            // Each is capped at 100 characters when it runs to the end.
                            int NameFlag23Index = 1000000;
                            foreach (FlagItem item in _list)
                            {
                                if (item.Index > Flag9Index && item.Index < NameFlag23Index && item.Value != Flag5)
                                {
                                    NameFlag23Index = item.Index;
                                }
                            }
                            //23的位置
                            if ((NameFlag23Index != 1000000) && (NameFlag23Index - Flag9Index - strFlag8.Length < strChangeDetailedList.Length))
                            {
                                f2 = strChangeDetailedList.Substring(Flag9Index + strFlag8.Length, NameFlag23Index - Flag9Index - strFlag8.Length).Replace("'", "''");
                            }
                            else if ((NameFlag23Index == 1000000))
                            {
                                f2 = strChangeDetailedList.Substring(Flag9Index + strFlag8.Length, strChangeDetailedList.Length - Flag9Index - strFlag8.Length);
                                if (f2.Length > 100)
                                {
                                    f2 = f2.Substring(0, 100);
                                }
                                f2 = f2.Replace("'", "''");
                            }

                        }//技能/爱好
                        else if (Flag1Index > 0)
                        {
                            int NameFlag231Index = 1000000;
                            foreach (FlagItem item in _list)
                            {
                                if (item.Index > Flag1Index && item.Index < NameFlag231Index && item.Value != Flag5)
                                {
                                    NameFlag231Index = item.Index;
                                }
                            }

                            if (NameFlag231Index != 1000000 && NameFlag231Index - Flag1Index - strFlag1.Length < strChangeDetailedList.Length)
                            {
                                f2 = strChangeDetailedList.Substring(Flag1Index + strFlag1.Length, NameFlag231Index - Flag1Index - strFlag1.Length).Replace("'", "''");
                            }
                            else if (NameFlag231Index == 1000000)
                            {
                                f2 = strChangeDetailedList.Substring(Flag1Index + strFlag1.Length, strChangeDetailedList.Length - Flag1Index - strFlag1.Length);
                                if (f2.Length > 100)
                                {
                                    f2 = f2.Substring(0, 100);
                                }
                                f2 = f2.Replace("'", "''");
                            }
                        }

                        // Only A0125 (set to the new ID), F1 and F2 are updated here.
                        SQLid = "update ZPResumeInfo set A0125='" + idObj.ToString() + "',F1='" + f1 + "',F2='" + f2 + "' where ID=" + idObj.ToString();
                        DbHelpers.ExecuteNonQuery(SQLid);
                        //将原文插入数据库
                        SQLid = "delete from ZPResumeInfo_3 where ResumeID=" + idObj.ToString();
                        // Delete-then-insert keeps one raw-text row per resume ID.
                        SQLid = SQLid + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + idObj.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                        DbHelper.ExecuteNonQuery(SQLid);
                    }
                    catch (Exception) { }

                    return AnalyFlag;
                }
                else
                {
                    return false;
                }
            }
            catch
            {

                return false;
            }
        }
        public string getEmail(string html)
        {
            string Email = "";
            System.Text.RegularExpressions.Regex reg50 = new System.Text.RegularExpressions.Regex(@"电子邮件：([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)");
            Email = reg50.Match(html).Groups[0].Value;
            return System.Text.RegularExpressions.Regex.Replace(Email, "电子邮件：", "").Trim();
        }

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlText(string value)
        {
            // Null becomes an empty string, and single quotes are doubled, so "O'Neil" becomes
            // "O''Neil". Values whose quotes were already doubled must not pass through here
            // again.
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 工作年限/工作经验/毕业时间

        /// <summary>
        /// 年限/职位
        /// </summary>
        /// <returns></returns>
        private string GetnianxianJob(string getTxt)
        {
            try
            {
                //清除字符
                ClearHtml myClass = new ClearHtml();
                string jingyan = "";
                // First form: "至今N年M月工作经验", with one or two digits for each number.
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"至今[0-9]{1,2}年[0-9]{1,2}月工作经验");
                jingyan = reg.Match(getTxt).Groups[0].Value;
                if (jingyan.Trim() == "")
                {
                    System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(@"[0-9]{4}年[0-9]{1,2}月毕业");
                    // If the first form is absent, the graduation form "YYYY年M月毕业" is returned
                    // whole, including "毕业". With neither form present, the result is empty.
                    jingyan = reg1.Match(getTxt).Groups[0].Value;
                }
                else
                {
                    int endstr = jingyan.IndexOf("年");
                    // Keeps the digits and "年" after "至今". For "至今5年3月工作经验", "年" is at index 3, so
                    // Substring(2, 2) gives "5年". For "至今10年..." it is at 4, which gives "10年".
                    jingyan = jingyan.Substring(2, endstr - 1);
                }
                return jingyan;
            }
            catch (Exception)
            {
                // Any exception yields an empty string, which sends the callers to their
                // phrase-list fallback.
                return "";

            }

        }

        #endregion
        private string Getphone51job(string getTxt)
        {
            //清除字符
            ClearHtml myClass = new ClearHtml();
            System.Text.RegularExpressions.Regex reg20 = new System.Text.RegularExpressions.Regex(@"[0-9]{11,12}");
            // Returns the first run of 11 or 12 consecutive digits, or an empty string if there is
            // none. A longer run yields its first 12 digits, because the quantifier is greedy.
            return reg20.Match(getTxt).Groups[0].Value;
        }

    }
}
