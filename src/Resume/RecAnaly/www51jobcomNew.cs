/*
 * Parses the plain text of one resume into fields and stores it as a new row unless a matching
 * resume already exists. Each method first finds the positions of many Chinese section and field
 * labels and keeps each position, with its label, in one list. A field's value is then the text
 * from the end of its own label up to the nearest later label in that list. Several fields fall
 * back to regular expressions or helper lookups when their label is absent. The two Flag20Info
 * overloads then run a duplicate check, insert into ZPResumeInfo with concatenated SQL, read back
 * the new identity, update that row with values derived from the work-history text, and replace
 * the full text in ZPResumeInfo_3.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Data;


namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// When a duplicate check inside either Flag20Info overload reports a positive ID, the overload
    /// sets SameResume to true and SameResumeID to that ID, then returns true without writing
    /// anything. A caller can therefore only tell "duplicate found" from "row inserted" by reading
    /// these two fields after a true result.
    /// </summary>
    public class www51jobcomNew
    {
        //保存是否有相同的简历
        public bool SameResume = false;
        //保存相同的简历的ID
        public int SameResumeID = 0;
        /// <summary>
        /// 处理前程无忧详细简历信息
        /// </summary>
        /// <param name="getTxt">处理的文本</param>
        /// <param name="getUser">用户ID</param>
        /// <param name="getSubject">专业</param>
        /// <param name="getDate">邮箱接受时间</param>
        /// <param name="strA0101">姓名（按“姓名”切开之后，取关键字比较靠前的）</param>
        /// <param name="sourceHtml">简历源码</param>
        /// <returns></returns>
        public bool Flag20Info(string getTxt, string getUser, string getSubject, string getDate, string strA0101, string sourceHtml)
        {
            // The whole body sits in this try, so any exception during parsing or writing makes
            // the method return false. It returns true in two cases: when the duplicate check
            // finds a match, or when the insert yields an ID. The order of work is fixed. Labels
            // are located first, and only then are values cut and the duplicate test run. The
            // insert comes next, and the follow-up update uses the identity value the insert
            // returned.
            try
            {
                // result is only assigned inside the insert block below. Every path that reaches
                // the final return sets it first, either to true after a non-null insert ID or to
                // false on a null ID or an exception.
                bool result;//判断操作是否成功
                // GetMatchIndex, called on this helper, supplies most label positions. Throughout
                // the method a negative result is treated as "label not present", and many checks
                // also use "> 0", so a label found at index 0 counts as absent there.
                GetBaseInfo baseInfo = new GetBaseInfo();
                string _DefaultBase = "";//内容基础查询
                string _DefaultBaseValues = "";//内容基础数据
                // Holds one FlagItem for each label searched, built from its position and its
                // label text, in the order the searches run. To cut a field, the code scans this
                // whole list for the smallest Index greater than the field's own label position,
                // skipping some label texts where noted. An entry with -1 can never be chosen,
                // because every search needs an Index above a non-negative position. The same
                // label may appear twice (for example 求职意向 as a1 and b26), which does not change
                // the minimum found.
                ArrayList al = new ArrayList();//保存内部索引

                //求职意向
                string a1 = "求职意向";
                //自我评价
                string a2 = "自我评价";
                //工作经验
                string a3 = "工作经验";
                //项目经验
                string a4 = "项目经验";
                //教育经历
                string a5 = "教育经历";
                //证书
                string a6 = "证书";
                //语言能力
                string a7 = "语言能力";
                //IT技能
                string a8 = "IT技能";
                //培训经历
                string a9 = "培训经历";

                // Every section position starts at -1, meaning not found. a3Flag keeps -1 until it
                // is assigned after the 求职意向 search further down.
                int a1Flag = -1;
                int a2Flag = -1;
                int a3Flag = -1;
                int a4Flag = -1;
                int a5Flag = -1;
                int a6Flag = -1;
                int a7Flag = -1;
                int a8Flag = -1;
                int a9Flag = -1;

                // Each section heading's position is both a start point for its own text and a
                // stop point for any field that comes before it. This is why every position goes
                // into al as soon as it is found.
                a1Flag = baseInfo.GetMatchIndex(a1, getTxt);
                al.Add(new FlagItem(a1Flag, a1));

                a2Flag = baseInfo.GetMatchIndex(a2, getTxt);
                al.Add(new FlagItem(a2Flag, a2));

                a4Flag = baseInfo.GetMatchIndex(a4, getTxt);
                al.Add(new FlagItem(a4Flag, a4));

                a5Flag = baseInfo.GetMatchIndex(a5, getTxt);
                // When 教育经历 is missing, the heading 教育背景 is tried instead. Whichever one is used
                // goes into al under a5, so the later language search can start from it.
                if (a5Flag < 0)
                {
                    a5 = "教育背景";
                    a5Flag = baseInfo.GetMatchIndex(a5, getTxt);
                    al.Add(new FlagItem(a5Flag, a5));
                }
                else
                {
                    al.Add(new FlagItem(a5Flag, a5));
                }
                a6Flag = baseInfo.GetMatchIndex(a6, getTxt);
                al.Add(new FlagItem(a6Flag, a6));

                if (a5Flag > 0)
                {
                    // IndexOf with a start index finds the first 语言能力 at or after the education
                    // heading. A mention of it earlier in the text is therefore ignored. The
                    // result is -1 if none follows.
                    a7Flag = getTxt.IndexOf(a7, a5Flag);
                    al.Add(new FlagItem(a7Flag, a7));
                }
                else
                    if (a3Flag > 0)
                    {
                        a7Flag = getTxt.IndexOf(a7, a3Flag);
                        al.Add(new FlagItem(a7Flag, a7));
                    }
                    else
                    {
                        // With no usable earlier anchor, the language heading is looked up in the
                        // whole text like the other labels.
                        a7Flag = baseInfo.GetMatchIndex(a7, getTxt);
                        al.Add(new FlagItem(a7Flag, a7));
                    }

                // LastIndexOf takes the final occurrence of IT技能, so a mention in an earlier
                // section does not become this section's start.
                a8Flag = getTxt.LastIndexOf(a8);
                al.Add(new FlagItem(a8Flag, a8));

                a9Flag = baseInfo.GetMatchIndex(a9, getTxt);
                al.Add(new FlagItem(a9Flag, a9));

                if (a1Flag > 0)
                {
                    // 工作经验 is searched only from the 求职意向 position onward. Example: 求职意向 at 50 and
                    // 工作经验 at 20 and 120 gives a3Flag 120. With no 求职意向 at a position above 0, the
                    // lookup below is used on the whole text.
                    a3Flag = getTxt.IndexOf(a3, a1Flag);
                    al.Add(new FlagItem(a3Flag, a3));
                }
                else
                {
                    a3Flag = baseInfo.GetMatchIndex(a3, getTxt);
                    al.Add(new FlagItem(a3Flag, a3));
                }

                //姓名
                string b1 = "姓名";
                //性别
                string b2 = "性别";
                //居住地
                string b3 = "居住地";
                //工作年限
                string b4 = "工作年限";
                //户口
                string b5 = "户口";
                //目前年薪
                string b6 = "目前年薪";
                //地址
                string b7 = "地址";
                //邮编
                string b8 = "邮编";
                //家庭电话
                string b9 = "家庭电话";
                //手机
                string b10 = "手机";
                //个人主页
                string b11 = "个人主页";
                //公司电话
                string b12 = "公司电话";
                //证件类型
                string b13 = "证件类型";
                //证件号
                string b14 = "证件号";
                //毕业学校
                string b15 = "毕业学校";
                //学历
                string b16 = "学历";
                //联系电话
                string b17 = "联系电话";
                //工作类型
                string b18 = "工作类型";
                //教育程度
                string b19 = "教育程度";
                //期望职位
                string b20 = "期望职位";
                //期望薪水
                string b21 = "期望薪水";
                //期望工作地点
                string b22 = "期望工作地点";
                //期望行业
                string b23 = "期望行业";
                //职业专长
                string b24 = "职业专长";
                //电子邮箱
                string b25 = "电子邮箱";
                //求职意向
                string b26 = "求职意向";
                //到岗所需时间
                string b27 = "到岗所需时间";
                //出生日期
                string b28 = "出生日期";
                //工作经验
                string b29 = "工作经验";
                //政治面貌
                string b30 = "政治面貌";
                //民族
                string b31 = "民族";
                //教育背景
                string b32 = "教育背景";
                //教育经历
                string b33 = "教育经历";
                //电子邮件
                string b34 = "电子邮件";
                //特长技能
                string b35 = "特长技能";
                //希望行业
                string b36 = "希望行业";
                //目标地点
                string b37 = "目标地点";
                //期望工资
                string b38 = "期望工资";
                //目标职能
                string b39 = "目标职能";
                //期望薪金
                string b40 = "期望薪金";
                //技术特长
                string b41 = "技术特长";
                //工作经历
                string b42 = "工作经历";
                //国籍
                string b43 = "国籍";
                //婚姻状况
                string b44 = "婚姻状况";
                //婚否
                string b45 = "婚否";
                //身高
                string b46 = "身高";
                //希望职能
                string b47 = "希望职能";
                //期望月薪
                string b48 = "期望月薪：";
                //简历个人信息
                string b49 = "简历个人信息";
                //期望薪水
                string b50 = "期望薪水";
                //公司
                string b51 = "公司：";
                //职位
                string b52 = "职位：";
                //最高学历
                string b53 = "最高学历";
                //求职状态
                string b54 = "求职状态";
                //电话
                string b55 = "电话：";
                //所获奖项
                string b56 = "所获奖项";
                //地点
                string b57 = "地点：";
                //职能/职位
                string b58 = "职能/职位：";
                //行业
                string b59 = "行业：";
                //个人标签
                string b60 = "个人标签：";

                //姓名识别标识
                int b1Flag = -1;
                //性别
                int b2Flag = getTxt.IndexOf(b2);
                // 性别 is found with a plain IndexOf, so this is its first occurrence. This entry
                // keeps that position even if b2Flag is changed later by the gender logic.
                al.Add(new FlagItem(b2Flag, b2));
                //居住地
                int b3Flag = baseInfo.GetMatchIndex(b3, getTxt);
                // These label positions serve two purposes. They start their own fields, and they
                // end whatever field precedes them. A label that is never added to al cannot end a
                // neighbouring field, so its text ends up inside that field's value. To make a
                // field stop earlier, add the stopping label here.
                al.Add(new FlagItem(b3Flag, b3));
                //工作年限
                int b4Flag = baseInfo.GetMatchIndex(b4, getTxt);
                al.Add(new FlagItem(b4Flag, b4));
                //户口
                int b5Flag = baseInfo.GetMatchIndex(b5, getTxt);
                al.Add(new FlagItem(b5Flag, b5));
                //目前年薪
                int b6Flag = baseInfo.GetMatchIndex(b6, getTxt);
                al.Add(new FlagItem(b6Flag, b6));
                //地址
                int b7Flag = baseInfo.GetMatchIndex(b7, getTxt);
                al.Add(new FlagItem(b7Flag, b7));
                //邮编
                int b8Flag = baseInfo.GetMatchIndex(b8, getTxt);
                al.Add(new FlagItem(b8Flag, b8));
                //手机
                int b10Flag = baseInfo.GetMatchIndex(b10, getTxt);
                al.Add(new FlagItem(b10Flag, b10));
                //家庭电话
                int b9Flag = baseInfo.GetMatchIndex(b9, getTxt);
                al.Add(new FlagItem(b9Flag, b9));
                //个人主页
                int b11Flag = baseInfo.GetMatchIndex(b11, getTxt);
                al.Add(new FlagItem(b11Flag, b11));
                //公司电话
                int b12Flag = baseInfo.GetMatchIndex(b12, getTxt);
                al.Add(new FlagItem(b12Flag, b12));
                //证件类型
                int b13Flag = baseInfo.GetMatchIndex(b13, getTxt);
                al.Add(new FlagItem(b13Flag, b13));
                //证件号
                int b14Flag = baseInfo.GetMatchIndex(b14, getTxt);
                al.Add(new FlagItem(b14Flag, b14));
                //毕业学校
                int b15Flag = baseInfo.GetMatchIndex(b15, getTxt);
                al.Add(new FlagItem(b15Flag, b15));
                //学历
                int b16Flag = baseInfo.GetMatchIndex(b16, getTxt);
                al.Add(new FlagItem(b16Flag, b16));
                //联系电话
                int b17Flag = baseInfo.GetMatchIndex(b17, getTxt);
                al.Add(new FlagItem(b17Flag, b17));
                //工作类型
                int b18Flag = baseInfo.GetMatchIndex(b18, getTxt);
                al.Add(new FlagItem(b18Flag, b18));
                //教育程度
                int b19Flag = baseInfo.GetMatchIndex(b19, getTxt);
                al.Add(new FlagItem(b19Flag, b19));
                //期望职位
                int b20Flag = baseInfo.GetMatchIndex(b20, getTxt);
                al.Add(new FlagItem(b20Flag, b20));
                //期望薪水
                int b21Flag = baseInfo.GetMatchIndex(b21, getTxt);
                al.Add(new FlagItem(b21Flag, b21));
                //期望工作地点
                int b22Flag = baseInfo.GetMatchIndex(b22, getTxt);
                al.Add(new FlagItem(b22Flag, b22));
                //期望行业
                int b23Flag = baseInfo.GetMatchIndex(b23, getTxt);
                al.Add(new FlagItem(b23Flag, b23));
                //职业专长
                int b24Flag = baseInfo.GetMatchIndex(b24, getTxt);
                al.Add(new FlagItem(b24Flag, b24));
                //电子邮箱
                int b25Flag = baseInfo.GetMatchIndex(b25, getTxt);
                al.Add(new FlagItem(b25Flag, b25));
                //求职意向
                int b26Flag = baseInfo.GetMatchIndex(b26, getTxt);
                al.Add(new FlagItem(b26Flag, b26));
                //到岗所需时间
                int b27Flag = baseInfo.GetMatchIndex(b27, getTxt);
                al.Add(new FlagItem(b27Flag, b27));
                //出生日期
                int b28Flag = baseInfo.GetMatchIndex(b28, getTxt);
                al.Add(new FlagItem(b28Flag, b28));
                //政治面貌
                int b30Flag = baseInfo.GetMatchIndex(b30, getTxt);
                al.Add(new FlagItem(b30Flag, b30));
                //民族
                int b31Flag = baseInfo.GetMatchIndex(b31, getTxt);
                al.Add(new FlagItem(b31Flag, b31));
                //教育背景
                int b32Flag = baseInfo.GetMatchIndex(b32, getTxt);
                al.Add(new FlagItem(b32Flag, b32));
                //教育经历
                int b33Flag = baseInfo.GetMatchIndex(b33, getTxt);
                al.Add(new FlagItem(b33Flag, b33));
                //电子邮件
                int b34Flag = baseInfo.GetMatchIndex(b34, getTxt);
                al.Add(new FlagItem(b34Flag, b34));
                //特长技能
                int b35Flag = baseInfo.GetMatchIndex(b35, getTxt);
                al.Add(new FlagItem(b35Flag, b35));
                //希望行业
                int b36Flag = baseInfo.GetMatchIndex(b36, getTxt);
                al.Add(new FlagItem(b36Flag, b36));
                //目标地点
                int b37Flag = baseInfo.GetMatchIndex(b37, getTxt);
                al.Add(new FlagItem(b37Flag, b37));
                //期望工资
                int b38Flag = baseInfo.GetMatchIndex(b38, getTxt);
                al.Add(new FlagItem(b38Flag, b38));
                //目标职能
                int b39Flag = baseInfo.GetMatchIndex(b39, getTxt);
                al.Add(new FlagItem(b39Flag, b39));
                //期望薪金
                int b40Flag = baseInfo.GetMatchIndex(b40, getTxt);
                al.Add(new FlagItem(b40Flag, b40));
                //技术特长
                int b41Flag = baseInfo.GetMatchIndex(b41, getTxt);
                al.Add(new FlagItem(b41Flag, b41));
                //工作经历
                int b42Flag = baseInfo.GetMatchIndex(b42, getTxt);
                al.Add(new FlagItem(b42Flag, b42));
                //国籍
                int b43Flag = baseInfo.GetMatchIndex(b43, getTxt);
                al.Add(new FlagItem(b43Flag, b43));
                //婚姻状况
                int b44Flag = baseInfo.GetMatchIndex(b44, getTxt);
                al.Add(new FlagItem(b44Flag, b44));
                //婚否
                int b45Flag = baseInfo.GetMatchIndex(b45, getTxt);
                al.Add(new FlagItem(b45Flag, b45));
                //身高
                int b46Flag = baseInfo.GetMatchIndex(b46, getTxt);
                al.Add(new FlagItem(b46Flag, b46));
                //希望职能
                int b47Flag = baseInfo.GetMatchIndex(b47, getTxt);
                al.Add(new FlagItem(b47Flag, b47));
                //期望月薪
                int b48Flag = baseInfo.GetMatchIndex(b48, getTxt);
                // This label, like 公司：, 职位：, 电话：, 地点：, 职能/职位：, 行业： and 个人标签：, includes the
                // full-width colon. Only occurrences written with that colon are matched.
                al.Add(new FlagItem(b48Flag, b48));
                //简历个人信息
                int b49Flag = baseInfo.GetMatchIndex(b49, getTxt);
                al.Add(new FlagItem(b49Flag, b49));
                //薪水
                int b50Flag = baseInfo.GetMatchIndex(b50, getTxt);
                al.Add(new FlagItem(b50Flag, b50));
                //公司
                int b51Flag = baseInfo.GetMatchIndex(b51, getTxt);
                al.Add(new FlagItem(b51Flag, b51));
                //职位
                int b52Flag = baseInfo.GetMatchIndex(b52, getTxt);
                al.Add(new FlagItem(b52Flag, b52));
                //最高学历
                int b53Flag = baseInfo.GetMatchIndex(b53, getTxt);
                al.Add(new FlagItem(b53Flag, b53));
                //求职状态
                int b54Flag = baseInfo.GetMatchIndex(b54, getTxt);
                al.Add(new FlagItem(b54Flag, b54));
                //电话
                int b55Flag = baseInfo.GetMatchIndex(b55, getTxt);
                al.Add(new FlagItem(b55Flag, b55));
                //所获奖项
                int b56Flag = baseInfo.GetMatchIndex(b56, getTxt);
                al.Add(new FlagItem(b56Flag, b56));
                //地点
                int b57Flag = baseInfo.GetMatchIndex(b57, getTxt);
                al.Add(new FlagItem(b57Flag, b57));
                //职能/职位
                int b58Flag = baseInfo.GetMatchIndex(b58, getTxt);
                al.Add(new FlagItem(b58Flag, b58));


                int b59Flag = -1;
                if (b58Flag >= 0)
                {
                    // 行业： is searched only in the text after 职能/职位：, so the occurrence found is
                    // the one that follows it. Example: 职能/职位： at 10 (6 characters) and 行业： at
                    // offset 6 of the rest gives b59Flag = 6 + 10 + 6 = 22.
                    string str = getTxt.Substring(b58Flag + b58.Length);
                    b59Flag = baseInfo.GetMatchIndex(b59, str);
                    if (b59Flag >= 0)
                    {
                        b59Flag = b59Flag + b58Flag + b58.Length;
                    }
                    // The 行业： entry is added only when 职能/职位： exists. Otherwise b59Flag stays -1
                    // and no 行业： position can end other fields.
                    al.Add(new FlagItem(b59Flag, b59));
                }

                //个人标签
                int b60Flag = baseInfo.GetMatchIndex(b60, getTxt);
                al.Add(new FlagItem(b60Flag, b60));

                int b29Flag = -1;
                if (b26Flag > 0)
                {
                    // 工作经验 is tracked again under b29. It is searched from 求职意向 onward when that
                    // label lies after index 0, and otherwise the last occurrence in the text is
                    // taken.
                    b29Flag = getTxt.IndexOf(b29, b26Flag);
                    al.Add(new FlagItem(b29Flag, b29));
                }
                else
                {
                    b29Flag = getTxt.LastIndexOf(b29);
                    al.Add(new FlagItem(b29Flag, b29));
                }

                string c1 = "男";
                string c2 = "女";
                int c1Flag = baseInfo.GetMatchIndex(c1, getTxt);
                int c2Flag = baseInfo.GetMatchIndex(c2, getTxt);
                string A0107 = "";
                // The gender rule works as follows. If only one of 男 and 女 appears, at a position
                // above 0, it wins. If both appear, the earlier one wins. A single match at index
                // 0 counts for neither. If none of this decides the gender, the titles 先生 and 小姐
                // are tried in that order.
                if (c1Flag > 0 && c2Flag == -1)
                {
                    A0107 = c1;
                    // b2Flag is moved to two characters, the length of 性别, before the gender
                    // character, on the view that the label sits right before it. Example: 男 at 40
                    // gives 38. Only the local variable changes; the entry already in al keeps its
                    // position.
                    b2Flag = c1Flag - b2.Length;
                }
                else if (c2Flag > 0 && c1Flag == -1)
                {
                    A0107 = c2;
                    b2Flag = c2Flag - b2.Length;
                }
                else if (c1Flag != -1 && c2Flag != -1 && c1Flag < c2Flag)
                {
                    A0107 = "男";
                }
                else if (c1Flag != -1 && c2Flag != -1 && c2Flag < c1Flag)
                {
                    A0107 = "女";
                }
                else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
                {
                    A0107 = "男";
                }
                else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
                {
                    A0107 = "女";
                }

                string A0101 = "";
                if (!String.IsNullOrEmpty(strA0101))
                {
                    // A name passed in by the caller has any "(ID:digits)" suffix removed. For
                    // example "XX(ID:123456)" becomes "XX". A null or empty argument leaves A0101
                    // empty, so the fallbacks below run.
                    A0101 = Regex.Replace(strA0101, "\\(ID:[0-9]+\\)", "");
                }
                if (A0101.Length == 0 && b1Flag >= 0)
                {
                    int nextLabelIndex = 1000000;
                    string i = "";
                    foreach (FlagItem a in al)
                    {
                        // Records both the nearest later position and its label text. The text is
                        // compared with 性别 below to choose how the name is trimmed.
                        if (a.Index > b1Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                            i = a.Value;
                        }
                    }
                    // If no later label exists, nextLabelIndex stays 1000000. The length is then far
                    // past the text, so this guard skips the Substring.
                    if (getTxt.Length > nextLabelIndex - b1Flag - b1.Length)
                    {
                        A0101 = getTxt.Substring(b1Flag + b1.Length, nextLabelIndex - b1Flag - b1.Length).Replace("：", "").Replace(":", "");
                    }
                    // If the label after 姓名 is not 性别, a span longer than 3 characters is cut to
                    // its first 3. If the next label is 性别 but the span exceeds 30 characters, the
                    // value is recomputed with the pattern below. A span from 31 up to any length
                    // that is followed by 性别 is thus never kept as is.
                    if (A0101.Length > 3 && i != b2)
                    {
                        A0101 = A0101.Substring(0, 3);
                    }
                    else if (i == b2 && A0101.Length > 30)
                    {
                        // Matches 姓名, an optional full-width colon, 2 or 3 CJK characters, 性别, an
                        // optional colon, and one of 男 or 女. Groups[0] is the whole match, and it
                        // is empty when nothing matches.
                        Regex r = new Regex("姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                        A0101 = r.Match(getTxt).Groups[0].Value;
                        if (A0101.Trim() != "")
                        {
                            // Keeps only what comes before 性别 and removes 姓名 and the colon, which
                            // leaves the 2 or 3 CJK characters of the name.
                            A0101 = A0101.Substring(0, A0101.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                        }
                    }
                }
                if (A0101 == "")
                    A0101 = GetA0101(sourceHtml);
                if (A0101.Trim() == "" && b49Flag > 0 && b4Flag > 0 && b4Flag > b49Flag + 6)
                {
                    // The 6 added to the position is the length of 简历个人信息, so the span runs from
                    // just after that heading up to 工作年限. Example: heading at 10 and 工作年限 at 19
                    // gives Substring(16, 3). The check b4Flag > b49Flag + 6 keeps that length
                    // above zero.
                    A0101 = getTxt.Substring(b49Flag + 6, b4Flag - 6 - b49Flag);
                    if (A0101.Length > 20)
                    {
                        // A span longer than 20 characters is treated as not a bare name, and only
                        // its first 3 characters are kept.
                        A0101 = A0101.Substring(0, 3);
                    }
                }
                if (A0101.Trim() == "")
                {
                    // Looks for 6 or 7 CJK characters directly followed by 工作经验, a bar, a run of
                    // 男, 女 or commas, and another bar. The name is taken from the start of that
                    // match.
                    Regex r = new Regex("[\u4e00-\u9fa5]{6,7}工作经验\\|[男,女]+\\|");
                    string temp = r.Match(getTxt).Groups[0].Value;
                    if (temp.Trim() != "" && temp.Length > 5)
                    {
                        A0101 = temp.Substring(0, 3);
                        // The code chooses between the first 3 and the first 2 characters by
                        // checking them against the subject text. The 3-character form is kept if
                        // the subject contains it. Otherwise the 2-character form is kept if the
                        // subject contains that. If neither appears, it reverts to 3. Example:
                        // with subject containing "AB" but not "ABC", the result is "AB".
                        if (getSubject.IndexOf(A0101) < 0)
                        {
                            A0101 = temp.Substring(0, 2);
                            if (getSubject.IndexOf(A0101) < 0)
                            {
                                A0101 = temp.Substring(0, 3);
                            }
                        }
                    }
                    else
                    {
                        // This is a second form of the pattern. It allows commas and full-width
                        // colons and needs 9 or 10 such characters before 工作经验. The same 3-or-2
                        // choice against the subject follows.
                        r = new Regex("[\u4e00-\u9fa5,：]{9,10}工作经验\\|[男,女]+\\|");
                        temp = r.Match(getTxt).Groups[0].Value;
                        if (temp.Trim() != "" && temp.Length > 5)
                        {
                            A0101 = temp.Substring(0, 3);
                            if (getSubject.IndexOf(A0101) < 0)
                            {
                                A0101 = temp.Substring(0, 2);
                                if (getSubject.IndexOf(A0101) < 0)
                                {
                                    A0101 = temp.Substring(0, 3);
                                }
                            }
                        }
                        else
                        {
                            // Picks 2 or 3 CJK characters set between 简历个人信息 and 工作年限：, then
                            // removes both labels so only the name remains.
                            r = new Regex("简历个人信息[\u4e00-\u9fa5]{2,3}工作年限：");
                            A0101 = r.Match(getTxt).Groups[0].Value;
                            if (A0101.Trim() != "")
                            {
                                A0101 = A0101.Replace("简历个人信息", "").Replace("工作年限：", "");
                            }
                            if (A0101.Trim() == "")
                            {
                                // The last pattern fallback here is a 2 or 3 character run
                                // followed by 应届毕业生 and the same bar-and-gender form.
                                r = new Regex("[\u4e00-\u9fa5]{2,3}应届毕业生\\|[男,女]+\\|");
                                temp = r.Match(getTxt).Groups[0].Value;
                                if (temp.Trim() != "" && temp.Length > 5)
                                {
                                    A0101 = temp.Substring(0, 3);
                                    if (getSubject.IndexOf(A0101) < 0)
                                    {
                                        A0101 = temp.Substring(0, 2);
                                        if (getSubject.IndexOf(A0101) < 0)
                                        {
                                            A0101 = temp.Substring(0, 3);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (A0101.Trim() == "")
                {
                    // The final fallback takes 2 or 3 CJK characters directly before "(ID:" with 5
                    // to 20 digits, then removes the ID part.
                    Regex r = new Regex("[\u4e00-\u9fa5]{2,3}\\(ID:[0-9]{5,20}\\)");

                    A0101 = r.Match(getTxt).Groups[0].Value;
                    if (A0101.Trim() != "")
                    {
                        A0101 = Regex.Replace(A0101, "\\(ID:[0-9]{5,20}\\)", "");
                    }
                }
                // A0105 is not filled anywhere in this method. It is inserted as an empty string,
                // at the A0125 position of the column list.
                string A0105 = "";
                string A0107Birth = "";
                if (b28Flag > 0)
                {
                    // The birth date is the text from the end of 出生日期 up to the nearest later
                    // label. Example: label at 10 and next label at 25 gives Substring(14, 11),
                    // with any colons removed.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b28Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - b28Flag - b28.Length)
                    {
                        A0107Birth = getTxt.Substring(b28Flag + b28.Length, nextLabelIndex - b28Flag - b28.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else
                {
                    // With no 出生日期 at a position above 0, the helper extracts a birth date from
                    // the whole text in its own way.
                    A0107Birth = baseInfo.getBirthForOther(getTxt);
                }
                if (A0107Birth.Length > 20)
                {
                    // A value over 20 characters is taken to include more than the date, so only
                    // its first 10 characters are kept. A value of exactly 20 or less is left
                    // whole.
                    A0107Birth = A0107Birth.Substring(0, 10);
                }
                string aa6 = "";

                if (b1Flag > 0)
                {
                    // When 姓名 lies after index 0, the e-mail search starts there, so text before
                    // the name block is not searched.
                    aa6 = baseInfo.getEmail(getTxt.Substring(b1Flag, getTxt.Length - b1Flag));
                }
                else
                {
                    aa6 = baseInfo.getEmail(getTxt);
                }
                if (aa6 != "")
                {
                    // The value is lowercased and then anything up to and including the first
                    // 电子邮件, email or e-mail prefix is removed. Example: "email" at index 0 gives
                    // Substring(5), keeping everything after the prefix, including any colon.
                    // "e-mail" does not contain "email", so the order of the checks does not hide
                    // it.
                    aa6 = aa6.ToLower();
                    if (aa6.IndexOf("电子邮件") >= 0)
                    {

                        int email = aa6.IndexOf("电子邮件");
                        aa6 = aa6.Substring(email + 4, aa6.Length - email - 4);
                    }
                    else if (aa6.IndexOf("email") >= 0)
                    {
                        int email = aa6.IndexOf("email");
                        aa6 = aa6.Substring(email + 5, aa6.Length - email - 5);
                    }
                    else if (aa6.IndexOf("e-mail") >= 0)
                    {
                        int email = aa6.IndexOf("e-mail");
                        aa6 = aa6.Substring(email + 6, aa6.Length - email - 6);
                    }
                }

                //_DefaultBase查询，确定相同简历
                int sameResumeFlag = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(aa6, A0101, A0107, A0107Birth, getSubject);
                // The duplicate check runs on the e-mail, name, gender, birth date and subject. A
                // positive return value is taken as the ID of an existing resume. The method then
                // records it and returns true before any database write, so none of the parsing
                // below runs.
                if (sameResumeFlag > 0)
                {
                    SameResume = true;
                    SameResumeID = sameResumeFlag;
                    return true;
                }

                // This instance runs only the parameterised update after the insert. The insert
                // and the ZPResumeInfo_3 statements go through MyApply.
                MyHRDAL.THRDAL dal = new MyHRDAL.THRDAL();
                string A0104 = "";
                if (b3Flag > 0)
                {
                    //获取居住地
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        // Labels with the text 地址 are skipped as an end point, so an 地址 position
                        // never cuts the residence span short. The span runs on to the next other
                        // label instead.
                        if (a.Index > b3Flag && a.Index < nextLabelIndex && a.Value != "地址")
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (getTxt.Length > nextLabelIndex - b3Flag - b3.Length)
                    {
                        A0104 = getTxt.Substring(b3Flag + b3.Length, nextLabelIndex - b3Flag - b3.Length).Replace("：", "").Replace(":", "");
                    }
                }
                string A0117 = "";
                // Only a match above index 0 counts. 未婚 is checked before 已婚, so text containing
                // both records 未婚.
                if (getTxt.IndexOf("未婚") > 0)
                {
                    A0117 = "未婚";
                }
                else if (getTxt.IndexOf("已婚") > 0)
                {
                    A0117 = "已婚";
                }

                string A0111 = "";
                if (A0111.Trim() == "")
                {
                    //获取工作年限
                    if (b4Flag > 0)
                    {
                        // The years-of-work value is the span after 工作年限, taken only when some
                        // later label exists. A span longer than 10 characters is cut to its first
                        // 9.
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem a in al)
                        {
                            if (a.Index > b4Flag && a.Index < nextLabelIndex)
                            {
                                nextLabelIndex = a.Index;
                            }
                        }
                        if (nextLabelIndex != 1000000)
                        {
                            A0111 = getTxt.Substring(b4Flag + b4.Length, nextLabelIndex - b4Flag - b4.Length).Replace("：", "").Replace(":", "");
                        }
                        if (A0111.Length > 10)
                        {
                            A0111 = A0111.Substring(0, 9);
                        }
                    }
                }



                if (A0111.Trim() == "")
                {
                    //查询关键字
                    string strKey_Q1 = "在读学生";
                    string strKey_Q2 = "应届毕业生";
                    string strKey_Q3 = "一年以上";
                    string strKey_Q4 = "二年以上";
                    string strKey_Q5 = "三年以上";
                    string strKey_Q6 = "五年以上";
                    string strKey_Q7 = "八年以上";
                    string strKey_Q8 = "十年以上";

                    string strKey_Q9 = "一年半";
                    string strKey_Q10 = "一年";
                    string strKey_Q11 = "二年半";
                    string strKey_Q12 = "二年";
                    string strKey_Q13 = "三年半";
                    string strKey_Q14 = "三年";
                    string strKey_Q15 = "四年半";
                    string strKey_Q16 = "四年";
                    string strKey_Q17 = "五年半";
                    string strKey_Q18 = "五年";
                    string strKey_Q19 = "半年";
                    string strKey_Q20 = "1年以上";
                    string strKey_Q21 = "2年以上";
                    string strKey_Q22 = "3年以上";

                    // These keywords are tried in array order, and the first one found anywhere in
                    // the text above index 0 wins. Longer forms come before shorter ones, so "一年半"
                    // is tested before "一年". Text holding only "三年半" therefore yields "三年半" rather
                    // than stopping at a shorter key. A keyword inside some unrelated sentence
                    // still counts.
                    string[] QO = { strKey_Q1, strKey_Q2, strKey_Q3, strKey_Q4, strKey_Q5, strKey_Q6, strKey_Q7, strKey_Q8, strKey_Q9, strKey_Q10, strKey_Q11, strKey_Q12, strKey_Q13, strKey_Q14, strKey_Q15, strKey_Q16, strKey_Q17, strKey_Q18, strKey_Q19, strKey_Q20, strKey_Q21, strKey_Q22 };
                    for (int k = 0; k < QO.Length; k++)
                    {
                        if (baseInfo.GetMatchIndex(QO[k].ToString(), getTxt) > 0)
                        {
                            A0111 = QO[k].Trim().ToString();
                            break;
                        }
                    }
                }

                if (A0111.Trim() == "")
                {
                    // The last fallback uses three patterns tried in order: a "N年工作经验" phrase, a
                    // "工作年限" phrase, or a graduation year and month.
                    A0111 = GetnianxianJob(getTxt);
                }

                string A0112 = "";
                if (b6Flag > 0)
                {
                    //获取目前年薪
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b6Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    // The guard holds whenever a later label exists, since the computed length is
                    // then less than the text length. With no later label the large sentinel makes
                    // it fail, and A0112 stays empty. A kept value is cut to 9 characters.
                    if (nextLabelIndex - b6Flag - b6.Length < getTxt.Length)
                    {
                        A0112 = getTxt.Substring(b6Flag + b6.Length, nextLabelIndex - b6Flag - b6.Length).Replace("：", "").Replace(":", "");
                        if (A0112.Length > 9)
                        {
                            A0112 = A0112.Substring(0, 9);
                        }
                    }
                }

                string F2A0116 = "";//最高学历
                if (b32Flag > 0)
                {
                    //获取最高学历
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        // 专业 and 毕业院校 are skipped as end points, so the education span runs past
                        // them to the next other label.
                        if (a.Index > b32Flag && a.Index < nextLabelIndex && a.Value != "专业" && a.Value != "毕业院校")
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex - b32Flag - b32.Length < getTxt.Length)
                    {
                        F2A0116 = getTxt.Substring(b32Flag + b32.Length, nextLabelIndex - b32Flag - b32.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        // With no later label, the education value is the rest of the text, capped
                        // at 400 characters, with apostrophes doubled.
                        F2A0116 = getTxt.Substring(b32Flag + b32.Length, getTxt.Length - b32Flag - b32.Length).Replace("'", "''");
                        if (F2A0116.Length > 400)
                        {
                            F2A0116 = F2A0116.Substring(0, 400);
                        }
                    }
                }
                else if (b33Flag > 0)
                {
                    //获取教育经历
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b33Flag && a.Index < nextLabelIndex && a.Value != "专业")
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex - b33Flag - b33.Length < getTxt.Length)
                    {
                        F2A0116 = getTxt.Substring(b33Flag + b33.Length, nextLabelIndex - b33Flag - b33.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        F2A0116 = getTxt.Substring(b33Flag + b33.Length, getTxt.Length - b33Flag - b33.Length).Replace("'", "''");
                        if (F2A0116.Length > 400)
                        {
                            F2A0116 = F2A0116.Substring(0, 400);
                        }
                    }
                }

                // This value is placed between quotes in the insert without going through SqlText.
                // Doubling apostrophes here keeps it a single literal.
                F2A0116 = F2A0116.Replace("'", "''");

                string A0117Temp = "";
                if (F2A0116.Trim() != "")
                {
                    // The education level is derived from the education span first. If that gives
                    // nothing or "未填写", the whole text is used instead.
                    A0117Temp = baseInfo.getXueLiWgx2(F2A0116);
                }

                if (A0117Temp == "" || A0117Temp == "未填写")
                {
                    A0117Temp = baseInfo.getXueLiWgx2(getTxt);
                }

                string A0191 = "";//手机
                string A0184 = "";//身份证号

                // This is the parse time in "yyyy-MM-dd HH:mm:ss" form. By position it fills
                // column A0117 of the insert.
                string OPDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // The phone number is tried in this order: an 11-digit number tagged (手机) in half-
                // or full-width brackets, then the first run of 11 or 12 digits, and only then the
                // span after the 手机 label.
                A0191 = GetphoneZhaoPin1(getTxt);
                if (A0191.Trim() == "")
                {
                    A0191 = Getphone51job(getTxt);
                }
                if (b10Flag > 0 && A0191.Trim() == "")
                {
                    //获取手机
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        // Entries with the text 电话 are skipped as an end point for the mobile
                        // span.
                        if (a.Index > b10Flag && a.Index < nextLabelIndex && a.Value != "电话")
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex - b10Flag - b10.Length < getTxt.Length)
                    {
                        A0191 = getTxt.Substring(b10Flag + b10.Length, nextLabelIndex - b10Flag - b10.Length).Replace("：", "").Replace(":", "");
                    }
                    else if (nextLabelIndex == 1000000)
                    {
                        A0191 = getTxt.Substring(b10Flag + b10.Length, getTxt.Length - b10Flag - b10.Length).Replace("：", "").Replace(":", "");
                    }
                }
                // Removes each character outside the range \x00-\xff and each ASCII letter.
                // Digits, spaces and ASCII punctuation stay. For example, a value ending in a CJK
                // label keeps only its number part.
                A0191 = Regex.Replace(A0191, "[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");

                string F1 = "";//户口
                string F2 = "";//备注
                if (b5Flag > 0)
                {
                    //获取户口
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b5Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        // The household-registration value is the span after 户口, taken only when a
                        // later label exists. A span longer than 50 characters is treated as not a
                        // plain value and cut to 3.
                        F1 = getTxt.Substring(b5Flag + b5.Length, nextLabelIndex - b5Flag - b5.Length).Replace("：", "").Replace(":", "");
                    }
                    if (F1.Length > 50)
                    {
                        F1 = F1.Substring(0, 3);
                    }
                }


                //to append sql
                string _DefaultBase1 = "'" + SqlText(A0101) + "','" + A0107 + "','" + SqlText(A0107Birth) + "','" + SqlText(A0104) + "','" + SqlText(A0112) + "'";
                // These values are wrapped in quotes in a fixed order that must match the column
                // list of the insert below. Most go through SqlText. F2A0116 was escaped above,
                // and A0107, A0184 and OPDate are built in code.
                _DefaultBase1 = _DefaultBase1 + ",'" + F2A0116 + "','" + SqlText(aa6) + "','" + A0184 + "','" + OPDate + "','" + SqlText(A0191) + "'";
                // _DefaultBase now holds 14 quoted values, from name through education level. The
                // insert puts them in the columns A0101 through A0124 by position.
                _DefaultBase = _DefaultBase1 + ",'" + SqlText(A0111) + "','" + SqlText(F1) + "','" + A0105 + "','" + SqlText(A0117Temp) + "'";
                string A0201 = "";//参加工作时间
                if (b39Flag < 0)
                {
                    // If 目标职能 is absent, 寻求职位 is used as the start of the desired-function value.
                    // This position is not added to al, so it never ends another field.
                    b39Flag = baseInfo.GetMatchIndex("寻求职位", getTxt);
                }
                string A0203 = "";//期望行业
                string A0202 = "";//期望工作地点
                string A0205 = "";//期望薪水
                string A0204 = "";//期望职能
                if (b36Flag > 0)
                {
                    //获取期望行业
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        // The desired-industry value is the span after 希望行业, taken only when a
                        // later label exists.
                        if (a.Index > b36Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0203 = getTxt.Substring(b36Flag + b36.Length, nextLabelIndex - b36Flag - b36.Length).Replace("：", "").Replace(":", "");
                    }
                }

                if (b37Flag > 0)
                {
                    //获取期望工作地点
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        // The position of 地点： is skipped as an end point. If 地点： is found inside
                        // "目标地点：" two characters after 目标地点, stopping there would give an empty
                        // span. The result is cut to 10 characters.
                        if (a.Index > b37Flag && a.Index < nextLabelIndex && a.Index != b57Flag)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0202 = getTxt.Substring(b37Flag + b37.Length, nextLabelIndex - b37Flag - b37.Length).Replace("：", "").Replace(":", "");
                        if (A0202.Length > 10)
                        {
                            A0202 = A0202.Substring(0, 10);
                        }
                    }
                }
                else if (b57Flag > 0)
                {
                    // Used only when 目标地点 is absent. The span after 地点： is cut to 50 characters.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b57Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0202 = getTxt.Substring(b57Flag + b57.Length, nextLabelIndex - b57Flag - b57.Length).Replace("：", "").Replace(":", "");
                        if (A0202.Length > 50)
                        {
                            A0202 = A0202.Substring(0, 50);
                        }
                    }
                }
                if (b38Flag > 0)
                {
                    //获取期望工资
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b38Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    // Besides needing a later label, the span length must be above zero. Otherwise
                    // the salary stays empty instead of calling Substring with a non-positive
                    // length.
                    if (nextLabelIndex != 1000000 && nextLabelIndex - b38Flag - b38.Length > 0)
                    {
                        A0205 = getTxt.Substring(b38Flag + b38.Length, nextLabelIndex - b38Flag - b38.Length).Replace("：", "").Replace(":", "");
                    }
                }

                if (b39Flag > 0)
                {
                    //获取期望职能
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b39Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    // The span must be longer than zero and shorter than the text. With no later
                    // label, the sentinel makes the second test fail and A0204 stays empty.
                    if (nextLabelIndex - b39Flag - b39.Length > 0 && nextLabelIndex - b39Flag - b39.Length < getTxt.Length)
                    {
                        A0204 = getTxt.Substring(b39Flag + b39.Length, nextLabelIndex - b39Flag - b39.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (b58Flag > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        // Any label starting at or after the end of 职能/职位： can end this span,
                        // including 行业： found earlier in the text after it. Example: 职能/职位： at 10
                        // and 行业： at 22 gives Substring(16, 6).
                        if (a.Index >= b58Flag + b58.Length && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0204 = getTxt.Substring(b58Flag + b58.Length, nextLabelIndex - b58Flag - b58.Length).Replace("：", "").Replace(":", "");
                    }
                }

                // 期望行业 is used only when 希望行业 was not found at all (negative position). If 希望行业
                // sits at index 0, neither block fills A0203.
                if (b36Flag < 0 && b23Flag > 0)
                {
                    //期望行业
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b23Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - b23Flag - b23.Length > 0)
                    {
                        A0203 = getTxt.Substring(b23Flag + b23.Length, nextLabelIndex - b23Flag - b23.Length).Replace("：", "").Replace(":", "");
                    }
                }

                // When 目标地点 is absent, 期望工作地点 overwrites any value taken from 地点： above. Because
                // this block runs later, it has priority between those two.
                if (b37Flag < 0 && b22Flag > 0)
                {
                    //期望工作地点
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b22Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000 && nextLabelIndex - b22Flag - b22.Length > 0 && nextLabelIndex - b22Flag - b22.Length < getTxt.Length)
                    {
                        A0202 = getTxt.Substring(b22Flag + b22.Length, nextLabelIndex - b22Flag - b22.Length).Replace("：", "").Replace(":", "");
                        if (A0202.Length > 10)
                        {
                            A0202 = A0202.Substring(0, 10);
                        }
                    }
                }

                // If 期望工资 is not found at all, the code tries 期望薪水 and then 期望薪金, and the first
                // one present above index 0 is used.
                if (b38Flag < 0)
                {
                    if (b21Flag > 0)
                    {
                        //期望薪水
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem a in al)
                        {
                            if (a.Index > b21Flag && a.Index < nextLabelIndex)
                            {
                                nextLabelIndex = a.Index;
                            }
                        }
                        if (nextLabelIndex - b21Flag - b21.Length > 0 && nextLabelIndex - b21Flag - b21.Length < getTxt.Length)
                        {
                            A0205 = getTxt.Substring(b21Flag + b21.Length, nextLabelIndex - b21Flag - b21.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                    else if (b40Flag > 0)
                    {
                        //期望薪金
                        int nextLabelIndex = 1000000;
                        foreach (FlagItem a in al)
                        {
                            if (a.Index > b40Flag && a.Index < nextLabelIndex)
                            {
                                nextLabelIndex = a.Index;
                            }
                        }
                        if (nextLabelIndex - b40Flag - b40.Length > 0 && nextLabelIndex - b40Flag - b40.Length < getTxt.Length)
                        {
                            A0205 = getTxt.Substring(b40Flag + b40.Length, nextLabelIndex - b40Flag - b40.Length).Replace("：", "").Replace(":", "");
                        }
                    }
                }

                // When neither 目标职能 nor 寻求职位 was found, 期望职位 overwrites any value taken from
                // 职能/职位：.
                if (b39Flag < 0 && b20Flag > 0)
                {
                    //期望职位
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index >= b20Flag + b20.Length && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0204 = getTxt.Substring(b20Flag + b20.Length, nextLabelIndex - b20Flag - b20.Length).Replace("：", "").Replace(":", "");
                    }
                }

                // F4 and A0201 are inserted empty. Both are computed from the work-history text
                // after the insert and written by the update.
                string F4 = "";
                string employeeOffer = "";//职位
                if (b52Flag > 0 && b53Flag > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b52Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    // With no later label, or a span reaching past the text, up to 11 characters
                    // after 职位： are taken. Math.Min stops at the end of the text. Example: 3
                    // characters left gives a 3-character value.
                    if (nextLabelIndex == 1000000 || (nextLabelIndex - b52Flag - b52.Length) > getTxt.Length)
                    {
                        employeeOffer = (getTxt.Substring(b52Flag + b52.Length, Math.Min(11, getTxt.Length - b52Flag - b52.Length))).Replace("：", "").Replace(":", "").Replace("'", "''");
                    }
                    else
                    {
                        employeeOffer = (getTxt.Substring(b52Flag + b52.Length, nextLabelIndex - b52Flag - b52.Length)).Replace("：", "").Replace(":", "").Replace("'", "''");
                    }
                }

                //简要写入基础表
                MyHRDAL.THRDAL MyApply = new MyHRDAL.THRDAL();

                // Only errors from the insert onward are caught here and turned into a false
                // result. Errors in the follow-up steps are swallowed further in.
                try
                {
                    string adminId = "";
                    adminId = getUser;

                    if (getDate == "")
                    {
                        // An empty receive time is replaced by the current time. A non-empty one
                        // is parsed and reformatted, and unparseable text throws, which makes the
                        // result false.
                        getDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    _DefaultBaseValues = "";
                    _DefaultBase1 = _DefaultBaseValues;
                    _DefaultBase1 = _DefaultBase1 + "'" + A0201 + "','" + SqlText(A0202) + "'";
                    _DefaultBase1 = _DefaultBase1 + ",'" + SqlText(A0203) + "','" + SqlText(A0204) + "','" + SqlText(A0205) + "'";
                    // The values are the five desired-job values, then the 14 base values, then
                    // the user ID twice, the subject, the receive time twice, marital status, F4
                    // and the position text. That makes 27 in all, matching the 27 columns listed
                    // next.
                    _DefaultBaseValues = _DefaultBase1 + "," + _DefaultBase + ",'" + SqlText(adminId) + "','" + SqlText(adminId) + "','" + SqlText(getSubject) + "','" + getDate + "','" + getDate + "','" + A0117 + "','" + F4 + "','" + employeeOffer + "' ";

                    string tabelname = "";
                    tabelname = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                    // Columns are matched to values by position only, so local names and column
                    // names often differ. For example, residence A0104 fills column A0112, years
                    // of work A0111 fills A0104, and household registration F1 fills A0111.
                    // Changing either list means changing the other in step.
                    tabelname = tabelname + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,subject,OPDate,RKDate,A0105,F4,A0206";
                    // The statement batch inserts the row and then selects @@IDENTITY, the last
                    // identity value generated in the session. ExecuteScalar reads that value back
                    // as the new row's ID.
                    string sqlpic = string.Format("insert into ZPResumeInfo({0})values({1}); select @@IDentity", tabelname, _DefaultBaseValues);
                    object resumeId = MyApply.ExecuteScalar(sqlpic);
                    if (resumeId != null)
                    {
                        // The row is now stored, so result stays true even if the update or the
                        // full-text write below throws. Those errors are swallowed by the empty
                        // catch.
                        result = true;//数据插入基础表成功
                        try
                        {
                            string sql = "";
                            string F2A0129 = "";//工作经历
                            if (a3Flag > 0)
                            {
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem a in al)
                                {
                                    // Work-history text stops at the next label other than 居住地.
                                    // Without a later label it takes the rest of the text, capped
                                    // at 800 characters. Apostrophes are doubled in both cases.
                                    if (a.Index > a3Flag && a.Index < nextLabelIndex && a.Value != b3)
                                    {
                                        nextLabelIndex = a.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - a3Flag - a3.Length < getTxt.Length)
                                {
                                    F2A0129 = getTxt.Substring(a3Flag + a3.Length, nextLabelIndex - a3Flag - a3.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F2A0129 = getTxt.Substring(a3Flag + a3.Length, getTxt.Length - a3Flag - a3.Length).Replace("'", "''");
                                    if (F2A0129.Length > 800)
                                    {
                                        F2A0129 = F2A0129.Substring(0, 800);
                                    }

                                }
                            }
                            else if (b42Flag > 0)
                            {
                                // Used only when 工作经验 was not found after index 0. 工作经历 then
                                // starts the work-history span under the same rules.
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem a in al)
                                {
                                    if (a.Index > b42Flag && a.Index < nextLabelIndex && a.Value != b3)
                                    {
                                        nextLabelIndex = a.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - b42Flag - b42.Length < getTxt.Length)
                                {
                                    F2A0129 = getTxt.Substring(b42Flag + b42.Length, nextLabelIndex - b42Flag - b42.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F2A0129 = getTxt.Substring(b42Flag + b42.Length, getTxt.Length - b42Flag - b42.Length).Replace("'", "''");
                                    if (F2A0129.Length > 800)
                                    {
                                        F2A0129 = F2A0129.Substring(0, 800);
                                    }
                                }
                            }

                            //附加信息
                            {
                                // 附加信息 is added to al only at this point. It can end the
                                // language-ability span below, but it had no effect on the
                                // work-history span cut above.
                                int a10Flag = baseInfo.GetMatchIndex("附加信息", getTxt);
                                al.Add(new FlagItem(a10Flag, "附加信息"));
                            }
                            //语言能力
                            if (a7Flag > 0)
                            {
                                // The language text becomes F2. It ends at the next label other
                                // than 居住地, or runs to the text end with a cap of 100 characters.
                                // Apostrophes are doubled because it is written into a quoted
                                // literal.
                                int nextLabelIndex = 1000000;
                                foreach (FlagItem a in al)
                                {
                                    if (a.Index > a7Flag && a.Index < nextLabelIndex && a.Value != b3)
                                    {
                                        nextLabelIndex = a.Index;
                                    }
                                }
                                if (nextLabelIndex != 1000000 && nextLabelIndex - a7Flag - a7.Length < getTxt.Length)
                                {
                                    F2 = getTxt.Substring(a7Flag + a7.Length, nextLabelIndex - a7Flag - a7.Length).Replace("'", "''");
                                }
                                else if (nextLabelIndex == 1000000)
                                {
                                    F2 = getTxt.Substring(a7Flag + a7.Length, getTxt.Length - a7Flag - a7.Length).Replace("'", "''");
                                    if (F2.Length > 100)
                                    {
                                        F2 = F2.Substring(0, 100);
                                    }
                                }

                            }

                            if (F2A0129.Trim() != "")
                            {
                                // The work-start time and F4 are derived from the work-history
                                // text only when that text is not blank. Otherwise both keep the
                                // empty values already inserted.
                                A0201 = baseInfo.GetBeginWorkYearForBZ(F2A0129);
                                F4 = baseInfo.GetF4(F2A0129);
                            }
                            {
                                //更新基础表
                                System.Data.SqlClient.SqlCommand newSql1 = new System.Data.SqlClient.SqlCommand(@"update ZPResumeInfo set F4='" + F4.Replace("'", "''") + "',A0125='" + resumeId.ToString() + "',A0201='" + SqlText(A0201) + "',F1=@strF2,F2='" + F2 + "' where ID=" + resumeId.ToString());
                                // The work-history text goes into column F1 through a Text
                                // parameter rather than being concatenated. Its apostrophes are
                                // doubled at extraction and then turned into the typographic ’.
                                // The same update sets A0125 to the new row's ID.
                                newSql1.Parameters.Add("@strF2", SqlDbType.Text).Value = (F2A0129).Replace("'", "’");
                                dal.ExecuteNonQuery(newSql1);

                                // The delete and the insert go in one batch, so a row can have
                                // only one full-text record in ZPResumeInfo_3 after this step.
                                sql = "delete from ZPResumeInfo_3 where ResumeID=" + resumeId.ToString();
                                sql = sql + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + resumeId.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                                MyApply.ExecuteNonQuery(sql);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch
                {
                    // Reached when the insert or date parsing throws. The row may or may not
                    // exist, and the method reports false.
                    result = false;
                }

                return result;
            }
            catch (Exception ex)
            {
                // Catches any failure from parsing before the insert, such as a Substring with a
                // bad range, and returns false.
                return false;
            }
        }

        /// <summary>
        /// 处理简历
        /// </summary>
        /// <param name="getTxt">处理的文本</param>
        /// <param name="getUser">用户</param>
        /// <param name="MessageID">操作标识</param>
        /// <param name="ResumeName">简历名称</param>
        /// <param name="subject">专业</param>
        /// <param name="Date">接收简历的时间</param>
        /// <param name="strA0101">姓名</param>
        /// <returns></returns>
        public bool Flag20Info(string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date, string strA0101, string sourceHtml)
        {
            // This overload runs the same label scan and field cutting, but only the part from the
            // insert onward is inside a try. An exception raised while parsing, before that point,
            // reaches the caller. It adds a message ID and a resume name to the row. Its duplicate
            // check uses name, gender, birth date and subject but not e-mail. It returns true
            // after a non-null insert ID, even if the follow-up update fails.
            GetBaseInfo baseInfo = new GetBaseInfo();
            string _DefaultBase = "";//内容基础查询
            string _DefaultBaseValues = "";//内容基础数据
            // Same label list as in the other overload. A field ends at the smallest recorded
            // position above its own label's position.
            ArrayList al = new ArrayList();//保存内部索引

            //求职意向
            string a1 = "求职意向";
            //自我评价
            string a2 = "自我评价";
            //工作经验
            string a3 = "工作经验";
            //项目经验
            string a4 = "项目经验";
            //教育经历
            string a5 = "教育经历";
            //证书
            string a6 = "证书";
            //语言能力
            string a7 = "语言能力";
            //IT技能
            string a8 = "IT技能";
            //培训经历
            string a9 = "培训经历";

            int a1Flag = -1;
            int a2Flag = -1;
            int a3Flag = -1;
            int a4Flag = -1;
            int a5Flag = -1;
            int a6Flag = -1;
            int a7Flag = -1;
            int a8Flag = -1;
            int a9Flag = -1;

            a1Flag = baseInfo.GetMatchIndex(a1, getTxt);
            al.Add(new FlagItem(a1Flag, a1));

            a2Flag = baseInfo.GetMatchIndex(a2, getTxt);
            al.Add(new FlagItem(a2Flag, a2));

            a4Flag = baseInfo.GetMatchIndex(a4, getTxt);
            al.Add(new FlagItem(a4Flag, a4));

            a5Flag = baseInfo.GetMatchIndex(a5, getTxt);
            // Same fallback as the other overload: 教育背景 replaces 教育经历 when the latter is missing.
            if (a5Flag < 0)
            {
                a5 = "教育背景";
                a5Flag = baseInfo.GetMatchIndex(a5, getTxt);
                al.Add(new FlagItem(a5Flag, a5));
            }
            else
            {
                al.Add(new FlagItem(a5Flag, a5));
            }
            a6Flag = baseInfo.GetMatchIndex(a6, getTxt);
            al.Add(new FlagItem(a6Flag, a6));

            if (a5Flag > 0)
            {
                // 语言能力 is searched only at or after the education heading.
                a7Flag = getTxt.IndexOf(a7, a5Flag);
                al.Add(new FlagItem(a7Flag, a7));
            }
            else
                if (a3Flag > 0)
                {
                    a7Flag = getTxt.IndexOf(a7, a3Flag);
                    al.Add(new FlagItem(a7Flag, a7));
                }
                else
                {
                    a7Flag = baseInfo.GetMatchIndex(a7, getTxt);
                    al.Add(new FlagItem(a7Flag, a7));
                }

            // The last occurrence of IT技能 is used.
            a8Flag = getTxt.LastIndexOf(a8);
            al.Add(new FlagItem(a8Flag, a8));

            a9Flag = baseInfo.GetMatchIndex(a9, getTxt);
            al.Add(new FlagItem(a9Flag, a9));

            if (a1Flag > 0)
            {
                // 工作经验 is searched from 求职意向 onward when that label lies after index 0, and
                // otherwise in the whole text.
                a3Flag = getTxt.IndexOf(a3, a1Flag);
                al.Add(new FlagItem(a3Flag, a3));
            }
            else
            {
                a3Flag = baseInfo.GetMatchIndex(a3, getTxt);
                al.Add(new FlagItem(a3Flag, a3));
            }

            //姓名
            string b1 = "姓名";
            //性别
            string b2 = "性别";
            //居住地
            string b3 = "居住地";
            //工作年限
            string b4 = "工作年限";
            //户口
            string b5 = "户口";
            //目前年薪
            string b6 = "目前年薪";
            //地址
            string b7 = "地址";
            //邮编
            string b8 = "邮编";
            //家庭电话
            string b9 = "家庭电话";
            //手机
            string b10 = "手机";
            //个人主页
            string b11 = "个人主页";
            //公司电话
            string b12 = "公司电话";
            //证件类型
            string b13 = "证件类型";
            //证件号
            string b14 = "证件号";
            //毕业学校
            string b15 = "毕业学校";
            //学历
            string b16 = "学历";
            //联系电话
            string b17 = "联系电话";
            //工作类型
            string b18 = "工作类型";
            //教育程度
            string b19 = "教育程度";
            //期望职位
            string b20 = "期望职位";
            //期望薪水
            string b21 = "期望薪水";
            //期望工作地点
            string b22 = "期望工作地点";
            //期望行业
            string b23 = "期望行业";
            //职业专长
            string b24 = "职业专长";
            //电子邮箱
            string b25 = "电子邮箱";
            //求职意向
            string b26 = "求职意向";
            //到岗所需时间
            string b27 = "到岗所需时间";
            //出生日期
            string b28 = "出生日期";
            //工作经验
            string b29 = "工作经验";
            //政治面貌
            string b30 = "政治面貌";
            //民族
            string b31 = "民族";
            //教育背景
            string b32 = "教育背景";
            //教育经历
            string b33 = "教育经历";
            //电子邮件
            string b34 = "电子邮件";
            //特长技能
            string b35 = "特长技能";
            //希望行业
            string b36 = "希望行业";
            //目标地点
            string b37 = "目标地点";
            //期望工资
            string b38 = "期望工资";
            //目标职能
            string b39 = "目标职能";
            //期望薪金
            string b40 = "期望薪金";
            //技术特长
            string b41 = "技术特长";
            //工作经历
            string b42 = "工作经历";
            //国籍
            string b43 = "国籍";
            //婚姻状况
            string b44 = "婚姻状况";
            //婚否
            string b45 = "婚否";
            //身高
            string b46 = "身高";
            //希望职能
            string b47 = "希望职能";
            //期望月薪
            string b48 = "期望月薪：";
            //简历个人信息
            string b49 = "简历个人信息";
            //求职状态
            string b50 = "求职状态";
            //电话
            string b51 = "电话：";
            //所获奖项
            string b52 = "所获奖项";
            //地点
            string b53 = "地点：";
            //职能/职位
            string b54 = "职能/职位：";
            //行业
            string b55 = "行业：";
            //个人标签
            string b56 = "个人标签：";
            //手机
            string b57 = "手机：";
            //邮箱
            string b58 = "邮箱：";


            //姓名识别标识
            int b1Flag = -1;
            // Here 姓名 is located with IndexOf and added to al, so it can end fields before it and
            // start the name span below.
            b1Flag = getTxt.IndexOf(b1);
            al.Add(new FlagItem(b1Flag, b1));

            //性别
            int b2Flag = getTxt.IndexOf(b2);
            // The first occurrence of 性别. This entry keeps that position even if b2Flag changes
            // below.
            al.Add(new FlagItem(b2Flag, b2));
            //居住地
            int b3Flag = baseInfo.GetMatchIndex(b3, getTxt);
            // Each label added here can end the field before it. Text belonging to a label not
            // added becomes part of the preceding field.
            al.Add(new FlagItem(b3Flag, b3));
            //工作年限
            int b4Flag = baseInfo.GetMatchIndex(b4, getTxt);
            al.Add(new FlagItem(b4Flag, b4));
            //户口
            int b5Flag = baseInfo.GetMatchIndex(b5, getTxt);
            al.Add(new FlagItem(b5Flag, b5));
            //目前年薪
            int b6Flag = baseInfo.GetMatchIndex(b6, getTxt);
            al.Add(new FlagItem(b6Flag, b6));
            //地址
            int b7Flag = baseInfo.GetMatchIndex(b7, getTxt);
            al.Add(new FlagItem(b7Flag, b7));
            //邮编
            int b8Flag = baseInfo.GetMatchIndex(b8, getTxt);
            al.Add(new FlagItem(b8Flag, b8));
            //手机
            int b10Flag = baseInfo.GetMatchIndex(b10, getTxt);
            al.Add(new FlagItem(b10Flag, b10));
            //家庭电话
            int b9Flag = baseInfo.GetMatchIndex(b9, getTxt);
            al.Add(new FlagItem(b9Flag, b9));
            //个人主页
            int b11Flag = baseInfo.GetMatchIndex(b11, getTxt);
            al.Add(new FlagItem(b11Flag, b11));
            //公司电话
            int b12Flag = baseInfo.GetMatchIndex(b12, getTxt);
            al.Add(new FlagItem(b12Flag, b12));
            //证件类型
            int b13Flag = baseInfo.GetMatchIndex(b13, getTxt);
            al.Add(new FlagItem(b13Flag, b13));
            //证件号
            int b14Flag = baseInfo.GetMatchIndex(b14, getTxt);
            al.Add(new FlagItem(b14Flag, b14));
            //毕业学校
            int b15Flag = baseInfo.GetMatchIndex(b15, getTxt);
            al.Add(new FlagItem(b15Flag, b15));
            //学历
            int b16Flag = baseInfo.GetMatchIndex(b16, getTxt);
            al.Add(new FlagItem(b16Flag, b16));
            //联系电话
            int b17Flag = baseInfo.GetMatchIndex(b17, getTxt);
            al.Add(new FlagItem(b17Flag, b17));
            //工作类型
            int b18Flag = baseInfo.GetMatchIndex(b18, getTxt);
            al.Add(new FlagItem(b18Flag, b18));
            //教育程度
            int b19Flag = baseInfo.GetMatchIndex(b19, getTxt);
            al.Add(new FlagItem(b19Flag, b19));
            //期望职位
            int b20Flag = baseInfo.GetMatchIndex(b20, getTxt);
            al.Add(new FlagItem(b20Flag, b20));
            //期望薪水
            int b21Flag = baseInfo.GetMatchIndex(b21, getTxt);
            al.Add(new FlagItem(b21Flag, b21));
            //期望工作地点
            int b22Flag = baseInfo.GetMatchIndex(b22, getTxt);
            al.Add(new FlagItem(b22Flag, b22));
            //期望行业
            int b23Flag = baseInfo.GetMatchIndex(b23, getTxt);
            al.Add(new FlagItem(b23Flag, b23));
            //职业专长
            int b24Flag = baseInfo.GetMatchIndex(b24, getTxt);
            al.Add(new FlagItem(b24Flag, b24));
            //电子邮箱
            int b25Flag = baseInfo.GetMatchIndex(b25, getTxt);
            al.Add(new FlagItem(b25Flag, b25));
            //求职意向
            int b26Flag = baseInfo.GetMatchIndex(b26, getTxt);
            al.Add(new FlagItem(b26Flag, b26));
            //到岗所需时间
            int b27Flag = baseInfo.GetMatchIndex(b27, getTxt);
            al.Add(new FlagItem(b27Flag, b27));
            //出生日期
            int b28Flag = baseInfo.GetMatchIndex(b28, getTxt);
            al.Add(new FlagItem(b28Flag, b28));
            //政治面貌
            int b30Flag = baseInfo.GetMatchIndex(b30, getTxt);
            al.Add(new FlagItem(b30Flag, b30));
            //民族
            int b31Flag = baseInfo.GetMatchIndex(b31, getTxt);
            al.Add(new FlagItem(b31Flag, b31));
            //教育背景
            int b32Flag = baseInfo.GetMatchIndex(b32, getTxt);
            al.Add(new FlagItem(b32Flag, b32));
            //教育经历
            int b33Flag = baseInfo.GetMatchIndex(b33, getTxt);
            al.Add(new FlagItem(b33Flag, b33));
            //电子邮件
            int b34Flag = baseInfo.GetMatchIndex(b34, getTxt);
            al.Add(new FlagItem(b34Flag, b34));
            //特长技能
            int b35Flag = baseInfo.GetMatchIndex(b35, getTxt);
            al.Add(new FlagItem(b35Flag, b35));
            //希望行业
            int b36Flag = baseInfo.GetMatchIndex(b36, getTxt);
            al.Add(new FlagItem(b36Flag, b36));
            //目标地点
            int b37Flag = baseInfo.GetMatchIndex(b37, getTxt);
            al.Add(new FlagItem(b37Flag, b37));
            //期望工资
            int b38Flag = baseInfo.GetMatchIndex(b38, getTxt);
            al.Add(new FlagItem(b38Flag, b38));
            //目标职能
            int b39Flag = baseInfo.GetMatchIndex(b39, getTxt);
            al.Add(new FlagItem(b39Flag, b39));
            //期望薪金
            int b40Flag = baseInfo.GetMatchIndex(b40, getTxt);
            al.Add(new FlagItem(b40Flag, b40));
            //技术特长
            int b41Flag = baseInfo.GetMatchIndex(b41, getTxt);
            al.Add(new FlagItem(b41Flag, b41));
            //工作经历
            int b42Flag = baseInfo.GetMatchIndex(b42, getTxt);
            al.Add(new FlagItem(b42Flag, b42));
            //国籍
            int b43Flag = baseInfo.GetMatchIndex(b43, getTxt);
            al.Add(new FlagItem(b43Flag, b43));
            //婚姻状况
            int b44Flag = baseInfo.GetMatchIndex(b44, getTxt);
            al.Add(new FlagItem(b44Flag, b44));
            //婚否
            int b45Flag = baseInfo.GetMatchIndex(b45, getTxt);
            al.Add(new FlagItem(b45Flag, b45));
            //身高
            int b46Flag = baseInfo.GetMatchIndex(b46, getTxt);
            al.Add(new FlagItem(b46Flag, b46));
            //希望职能
            int b47Flag = baseInfo.GetMatchIndex(b47, getTxt);
            al.Add(new FlagItem(b47Flag, b47));
            //期望月薪
            int b48Flag = baseInfo.GetMatchIndex(b48, getTxt);
            // 期望月薪： includes the full-width colon, like the later labels 电话：, 地点：, 职能/职位：, 行业：,
            // 个人标签：, 手机： and 邮箱：.
            al.Add(new FlagItem(b48Flag, b48));
            //简历个人信息
            int b49Flag = baseInfo.GetMatchIndex(b49, getTxt);
            al.Add(new FlagItem(b49Flag, b49));
            //求职状态
            int b50Flag = baseInfo.GetMatchIndex(b50, getTxt);
            al.Add(new FlagItem(b50Flag, b50));
            //电话
            int b51Flag = baseInfo.GetMatchIndex(b51, getTxt);
            al.Add(new FlagItem(b51Flag, b51));
            //所获奖项
            int b52Flag = baseInfo.GetMatchIndex(b52, getTxt);
            al.Add(new FlagItem(b52Flag, b52));
            //地点
            int b53Flag = baseInfo.GetMatchIndex(b53, getTxt);
            al.Add(new FlagItem(b53Flag, b53));
            //职能/职位
            int b54Flag = baseInfo.GetMatchIndex(b54, getTxt);
            al.Add(new FlagItem(b54Flag, b54));


            int b55Flag = -1;
            if (b54Flag >= 0)
            {
                // 行业： is searched only after 职能/职位：, and the offset is added back. Example: 职能/职位：
                // at 10 and a match at 6 in the rest gives 22.
                string str = getTxt.Substring(b54Flag + b54.Length);
                b55Flag = baseInfo.GetMatchIndex(b55, str);
                if (b55Flag >= 0)
                {
                    b55Flag = b55Flag + b54Flag + b54.Length;
                }
                al.Add(new FlagItem(b55Flag, b55));
            }



            //个人标签
            int b56Flag = baseInfo.GetMatchIndex(b56, getTxt);
            al.Add(new FlagItem(b56Flag, b56));

            //手机
            int b57Flag = baseInfo.GetMatchIndex(b57, getTxt);
            // 手机： and 邮箱： are recorded only so they can end earlier fields. No value in this
            // method is cut from after them.
            al.Add(new FlagItem(b57Flag, b57));
            //邮箱
            int b58Flag = baseInfo.GetMatchIndex(b58, getTxt);
            al.Add(new FlagItem(b58Flag, b58));

            int b29Flag = -1;
            if (b26Flag > 0)
            {
                // 工作经验 under b29 is taken after 求职意向, or as the last occurrence in the text.
                b29Flag = getTxt.IndexOf(b29, b26Flag);
                al.Add(new FlagItem(b29Flag, b29));
            }
            else
            {
                b29Flag = getTxt.LastIndexOf(b29);
                al.Add(new FlagItem(b29Flag, b29));
            }

            string c1 = "男";
            string c2 = "女";
            int c1Flag = baseInfo.GetMatchIndex(c1, getTxt);
            int c2Flag = baseInfo.GetMatchIndex(c2, getTxt);
            string A0107 = "";
            // Same gender rule as the other overload. A single gender character counts only above
            // index 0, the earlier of the two wins when both appear, and then 先生 and 小姐 are tried.
            if (c1Flag > 0 && c2Flag == -1)
            {
                A0107 = c1;
                b2Flag = c1Flag - b2.Length;
            }
            else if (c2Flag > 0 && c1Flag == -1)
            {
                A0107 = c2;
                b2Flag = c2Flag - b2.Length;
            }
            else if (c1Flag != -1 && c2Flag != -1 && c1Flag < c2Flag)
            {
                A0107 = "男";
            }
            else if (c1Flag != -1 && c2Flag != -1 && c2Flag < c1Flag)
            {
                A0107 = "女";
            }
            else if (baseInfo.GetMatchIndex("先生", getTxt) > 0)
            {
                A0107 = "男";
            }
            else if (baseInfo.GetMatchIndex("小姐", getTxt) > 0)
            {
                A0107 = "女";
            }

            string A0101 = "";
            // 姓名 at any position, including index 0, starts the name span. The 简历个人信息 span and the
            // regex patterns are used only when 姓名 is absent.
            if (b1Flag >= 0)
            {
                //获取姓名
                int nextLabelIndex = 1000000;
                string i = "";
                foreach (FlagItem a in al)
                {
                    if (a.Index > b1Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                        i = a.Value;
                    }
                }
                // When this guard fails, A0101 stays empty, and the GetA0101 and ID-pattern
                // fallbacks below still run.
                if (getTxt.Length > nextLabelIndex - b1Flag - b1.Length)
                {
                    A0101 = getTxt.Substring(b1Flag + b1.Length, nextLabelIndex - b1Flag - b1.Length).Replace("：", "").Replace(":", "");
                }
                // If the next label is not 性别, the name is cut to 3 characters. If the next label
                // is 性别 and the span exceeds 30, the regex below, 姓名, 2–3 CJK, 性别, gender,
                // supplies the name.
                if (A0101.Length > 3 && i != b2)
                {
                    A0101 = A0101.Substring(0, 3);
                }
                else if (i == b2 && A0101.Length > 30)
                {
                    Regex r = new Regex("姓名[：]{0,1}[\u4e00-\u9fa5]{2,3}性别[：]{0,1}[男女]{1}");
                    A0101 = r.Match(getTxt).Groups[0].Value;
                    if (A0101.Trim() != "")
                    {
                        A0101 = A0101.Substring(0, A0101.IndexOf("性别")).Replace("姓名", "").Replace("：", "");
                    }
                }
            }
            else if (b49Flag > 0 && b4Flag > 0 && b4Flag > b49Flag + 6)
            {
                //获取姓名
                A0101 = getTxt.Substring(b49Flag + 6, b4Flag - 6 - b49Flag);
                if (A0101.Length > 20)
                {
                    A0101 = A0101.Substring(0, 3);
                }
            }
            else
            {
                // The same chain of patterns as the other overload. Each two-or-three-character
                // choice prefers the form the subject text contains.
                Regex r = new Regex("[\u4e00-\u9fa5]{6,7}工作经验\\|[男,女]+\\|");
                string temp = r.Match(getTxt).Groups[0].Value;
                if (temp.Trim() != "" && temp.Length > 5)
                {
                    A0101 = temp.Substring(0, 3);
                    if (subject.IndexOf(A0101) < 0)
                    {
                        A0101 = temp.Substring(0, 2);
                        if (subject.IndexOf(A0101) < 0)
                        {
                            A0101 = temp.Substring(0, 3);
                        }
                    }
                }
                else
                {
                    r = new Regex("[\u4e00-\u9fa5,：]{9,10}工作经验\\|[男,女]+\\|");
                    temp = r.Match(getTxt).Groups[0].Value;
                    if (temp.Trim() != "" && temp.Length > 5)
                    {
                        A0101 = temp.Substring(0, 3);
                        if (subject.IndexOf(A0101) < 0)
                        {
                            A0101 = temp.Substring(0, 2);
                            if (subject.IndexOf(A0101) < 0)
                            {
                                A0101 = temp.Substring(0, 3);
                            }
                        }
                    }
                    else
                    {
                        r = new Regex("简历个人信息[\u4e00-\u9fa5]{2,3}工作年限：");
                        A0101 = r.Match(getTxt).Groups[0].Value;
                        if (A0101.Trim() != "")
                        {
                            A0101 = A0101.Replace("简历个人信息", "").Replace("工作年限：", "");
                        }
                        if (A0101.Trim() == "")
                        {
                            r = new Regex("[\u4e00-\u9fa5]{2,3}应届毕业生\\|[男,女]+\\|");
                            temp = r.Match(getTxt).Groups[0].Value;
                            if (temp.Trim() != "" && temp.Length > 5)
                            {
                                A0101 = temp.Substring(0, 3);
                                if (subject.IndexOf(A0101) < 0)
                                {
                                    A0101 = temp.Substring(0, 2);
                                    if (subject.IndexOf(A0101) < 0)
                                    {
                                        A0101 = temp.Substring(0, 3);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (A0101 == "")
                A0101 = GetA0101(sourceHtml);
            if (A0101.Trim() == "")
            {
                // The last fallback is 2–3 CJK characters before "(ID:" with 5 to 20 digits, with
                // the ID part removed.
                Regex r = new Regex("[\u4e00-\u9fa5]{2,3}\\(ID:[0-9]{5,20}\\)");
                A0101 = r.Match(getTxt).Groups[0].Value;
                if (A0101.Trim() != "")
                {
                    A0101 = Regex.Replace(A0101, "\\(ID:[0-9]{5,20}\\)", "");
                }
            }
            string A0105 = "";
            string A0104 = "";
            if (b3Flag > 0)
            {
                //获取居住地
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    // 地址 entries are skipped as end points for the residence span.
                    if (a.Index > b3Flag && a.Index < nextLabelIndex && a.Value != b7)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (getTxt.Length > nextLabelIndex - b3Flag - b3.Length)
                {
                    A0104 = getTxt.Substring(b3Flag + b3.Length, nextLabelIndex - b3Flag - b3.Length).Replace("：", "").Replace(":", "");
                }
            }
            string A0107Birth = "";
            if (b28Flag > 0)
            {
                //获取出生日期
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    // Birth-date span after 出生日期. Example: label at 10 and next label at 25 gives
                    // Substring(14, 11). Values over 20 characters are cut to 10 below.
                    if (a.Index > b28Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (getTxt.Length > nextLabelIndex - b28Flag - b28.Length)
                {
                    A0107Birth = getTxt.Substring(b28Flag + b28.Length, nextLabelIndex - b28Flag - b28.Length).Replace("：", "").Replace(":", "");
                }
            }
            else
            {
                A0107Birth = baseInfo.getBirthForOther(getTxt);
            }
            if (A0107Birth.Length > 20)
            {
                A0107Birth = A0107Birth.Substring(0, 10);
            }

            // This instance runs only the parameterised update after the insert.
            MyHRDAL.THRDAL dal = new MyHRDAL.THRDAL();

            //_DefaultBase查询，确定相同简历
            int sameResumeFlag = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(A0101, A0107, A0107Birth, subject);
            // This duplicate check does not take the e-mail, and it runs before the marital,
            // e-mail and years extraction. A match returns true with SameResume set and skips all
            // of them.
            if (sameResumeFlag > 0)
            {
                SameResume = true;
                SameResumeID = sameResumeFlag;
                return true;
            }

            //婚否
            string A0117 = "";
            // Only a match above index 0 counts, and 未婚 takes precedence over 已婚.
            if (getTxt.IndexOf("未婚") > 0)
            {
                A0117 = "未婚";
            }
            else if (getTxt.IndexOf("已婚") > 0)
            {
                A0117 = "已婚";
            }
            string aa6 = "";

            if (b1Flag > 0)
            {
                // When 姓名 lies after index 0, the e-mail search starts there. Afterwards the value
                // is lowercased and any 电子邮件, email or e-mail prefix is removed, with
                // Substring(index + prefix length).
                aa6 = baseInfo.getEmail(getTxt.Substring(b1Flag, getTxt.Length - b1Flag));
            }
            else
            {
                aa6 = baseInfo.getEmail(getTxt);
            }
            if (aa6 != "")
            {
                aa6 = aa6.ToLower();
                if (aa6.IndexOf("电子邮件") >= 0)
                {

                    int email = aa6.IndexOf("电子邮件");
                    aa6 = aa6.Substring(email + 4, aa6.Length - email - 4);
                }
                else if (aa6.IndexOf("email") >= 0)
                {
                    int email = aa6.IndexOf("email");
                    aa6 = aa6.Substring(email + 5, aa6.Length - email - 5);
                }
                else if (aa6.IndexOf("e-mail") >= 0)
                {
                    int email = aa6.IndexOf("e-mail");
                    aa6 = aa6.Substring(email + 6, aa6.Length - email - 6);
                }
            }
            string A0111 = "";

            if (A0111.Trim() == "")
            {
                //获取工作年限
                if (b4Flag > 0)
                {
                    // The years-of-work value is taken only when a later label exists, and a value
                    // over 10 characters is cut to 9.
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b4Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0111 = getTxt.Substring(b4Flag + b4.Length, nextLabelIndex - b4Flag - b4.Length).Replace("：", "").Replace(":", "");
                    }
                    if (A0111.Length > 10)
                    {
                        A0111 = A0111.Substring(0, 9);
                    }
                }
            }

            if (A0111.Trim() == "")
            {
                //查询关键字
                string strKey_Q1 = "在读学生";
                string strKey_Q2 = "应届毕业生";
                string strKey_Q3 = "一年以上";
                string strKey_Q4 = "二年以上";
                string strKey_Q5 = "三年以上";
                string strKey_Q6 = "五年以上";
                string strKey_Q7 = "八年以上";
                string strKey_Q8 = "十年以上";

                string strKey_Q9 = "一年半";
                string strKey_Q10 = "一年";
                string strKey_Q11 = "二年半";
                string strKey_Q12 = "二年";
                string strKey_Q13 = "三年半";
                string strKey_Q14 = "三年";
                string strKey_Q15 = "四年半";
                string strKey_Q16 = "四年";
                string strKey_Q17 = "五年半";
                string strKey_Q18 = "五年";
                string strKey_Q19 = "半年";
                string strKey_Q20 = "1年以上";
                string strKey_Q21 = "2年以上";
                string strKey_Q22 = "3年以上";
                // Same ordered keyword list as the other overload. The first key found above index
                // 0 wins, with longer phrases tried before their shorter prefixes.
                string[] QO = { strKey_Q1, strKey_Q2, strKey_Q3, strKey_Q4, strKey_Q5, strKey_Q6, strKey_Q7, strKey_Q8, strKey_Q9, strKey_Q10, strKey_Q11, strKey_Q12, strKey_Q13, strKey_Q14, strKey_Q15, strKey_Q16, strKey_Q17, strKey_Q18, strKey_Q19, strKey_Q20, strKey_Q21, strKey_Q22 };
                for (int k = 0; k < QO.Length; k++)
                {
                    if (baseInfo.GetMatchIndex(QO[k].ToString(), getTxt) > 0)
                    {
                        A0111 = QO[k].Trim().ToString();
                        break;
                    }
                }
            }

            if (A0111.Trim() == "")
            {
                // Pattern fallback for years of work when neither the label nor any keyword gave a
                // value.
                A0111 = GetnianxianJob(getTxt);
            }

            string A0112 = "";
            if (b6Flag > 0)
            {
                //获取目前年薪
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b6Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                // The current annual salary is taken when a later label exists, and it is cut to 9
                // characters.
                if (nextLabelIndex - b6Flag - b6.Length < getTxt.Length)
                {
                    A0112 = getTxt.Substring(b6Flag + b6.Length, nextLabelIndex - b6Flag - b6.Length).Replace("：", "").Replace(":", "");
                    if (A0112.Length > 9)
                    {
                        A0112 = A0112.Substring(0, 9);
                    }
                }
            }

            string F2A0116 = "";//最高学历
            if (b32Flag > 0)
            {
                //获取最高学历
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    // 专业 and 毕业院校 are not treated as end points. With no later label, the rest of
                    // the text up to 400 characters is taken.
                    if (a.Index > b32Flag && a.Index < nextLabelIndex && a.Value != "专业" && a.Value != "毕业院校")
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex - b32Flag - b32.Length < getTxt.Length)
                {
                    F2A0116 = getTxt.Substring(b32Flag + b32.Length, nextLabelIndex - b32Flag - b32.Length).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    F2A0116 = getTxt.Substring(b32Flag + b32.Length, getTxt.Length - b32Flag - b32.Length).Replace("'", "''");
                    if (F2A0116.Length > 400)
                    {
                        F2A0116 = F2A0116.Substring(0, 400);
                    }
                }
            }
            else if (b33Flag > 0)
            {
                //获取教育经历
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b33Flag && a.Index < nextLabelIndex && a.Value != "专业")
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex - b33Flag - b33.Length < getTxt.Length)
                {
                    F2A0116 = getTxt.Substring(b33Flag + b33.Length, nextLabelIndex - b33Flag - b33.Length).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    F2A0116 = getTxt.Substring(b33Flag + b33.Length, getTxt.Length - b33Flag - b33.Length).Replace("'", "''");
                    if (F2A0116.Length > 400)
                    {
                        F2A0116 = F2A0116.Substring(0, 400);
                    }
                }
            }

            // F2A0116 goes into the insert without SqlText, so its apostrophes are doubled here.
            F2A0116 = F2A0116.Replace("'", "''");

            string A0117Temp = "";
            if (F2A0116.Trim() != "")
            {
                A0117Temp = baseInfo.getXueLiWgx2(F2A0116);
            }

            // The education level comes from the education span first, or from the whole text when
            // that is empty or "未填写".
            if (A0117Temp == "" || A0117Temp == "未填写")
            {
                A0117Temp = baseInfo.getXueLiWgx2(getTxt);
            }

            string A0191 = "";//手机
            string A0184 = "";//身份证号

            string OPDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            A0191 = GetphoneZhaoPin1(getTxt);
            // IsNullOrWhiteSpace also treats a null helper result as missing. The order is the
            // tagged (手机) number first, then any 11–12 digit run, then the 手机 label span.
            if (string.IsNullOrWhiteSpace(A0191))
            {
                A0191 = Getphone51job(getTxt);
            }
            if (b10Flag > 0 && string.IsNullOrWhiteSpace(A0191))
            {
                //获取手机
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b10Flag && a.Index < nextLabelIndex && a.Value != "电话")
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex - b10Flag - b10.Length < getTxt.Length)
                {
                    A0191 = getTxt.Substring(b10Flag + b10.Length, nextLabelIndex - b10Flag - b10.Length).Replace("：", "").Replace(":", "");
                }
                else if (nextLabelIndex == 1000000)
                {
                    A0191 = getTxt.Substring(b10Flag + b10.Length, getTxt.Length - b10Flag - b10.Length).Replace("：", "").Replace(":", "");
                }
            }
            // Removes each character above \xff and each ASCII letter. Digits and ASCII
            // punctuation remain.
            A0191 = Regex.Replace(A0191, "[^\x00-\xff]{0,1}[a-zA-Z]{0,1}", "");

            string F1 = "";//户口
            string F2 = "";//备注
            if (b5Flag > 0)
            {
                //获取户口
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b5Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    // The household-registration span is taken when a later label exists, and a
                    // value over 50 characters is cut to 3.
                    F1 = getTxt.Substring(b5Flag + b5.Length, nextLabelIndex - b5Flag - b5.Length).Replace("：", "").Replace(":", "");
                }
                if (F1.Length > 50)
                {
                    F1 = F1.Substring(0, 3);
                }
            }


            //to append sql
            string _DefaultBase1 = "'" + SqlText(A0101) + "','" + A0107 + "','" + SqlText(A0107Birth) + "','" + SqlText(A0104) + "','" + SqlText(A0112) + "'";
            _DefaultBase1 = _DefaultBase1 + ",'" + F2A0116 + "','" + SqlText(aa6) + "','" + A0184 + "','" + OPDate + "','" + SqlText(A0191) + "'";
            // The 14 base values, in the order the column list expects from A0101 on.
            _DefaultBase = _DefaultBase1 + ",'" + SqlText(A0111) + "','" + SqlText(F1) + "','" + A0105 + "','" + SqlText(A0117Temp) + "'";
            string A0201 = "";//参加工作时间
            if (b39Flag < 0)
            {
                // 寻求职位 stands in for a missing 目标职能 as the start of the desired-function span. It
                // is not added to al.
                b39Flag = baseInfo.GetMatchIndex("寻求职位", getTxt);
            }
            string A0203 = "";//期望行业
            string A0202 = "";//期望工作地点
            string A0205 = "";//期望薪水
            string A0204 = "";//期望职能
            if (b36Flag > 0)
            {
                //获取期望行业
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b36Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0203 = getTxt.Substring(b36Flag + b36.Length, nextLabelIndex - b36Flag - b36.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (b37Flag > 0)
            {
                //获取期望工作地点
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    // The 地点： position is skipped so it cannot end the 目标地点 span right after its
                    // own label. The value is cut to 10 characters.
                    if (a.Index > b37Flag && a.Index < nextLabelIndex && a.Index != b53Flag)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0202 = getTxt.Substring(b37Flag + b37.Length, nextLabelIndex - b37Flag - b37.Length).Replace("：", "").Replace(":", "");
                    if (A0202.Length > 10)
                    {
                        A0202 = A0202.Substring(0, 10);
                    }
                }
            }
            else if (b53Flag > 0)
            {
                // Used only without 目标地点. The span after 地点： is cut to 50 characters.
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b53Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0202 = getTxt.Substring(b53Flag + b53.Length, nextLabelIndex - b53Flag - b53.Length).Replace("：", "").Replace(":", "");
                    if (A0202.Length > 50)
                    {
                        A0202 = A0202.Substring(0, 50);
                    }
                }
            }
            if (b38Flag > 0)
            {
                //获取期望工资
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b38Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    // The expected salary after 期望工资 is taken only when some later label exists.
                    A0205 = getTxt.Substring(b38Flag + b38.Length, nextLabelIndex - b38Flag - b38.Length).Replace("：", "").Replace(":", "");
                }
            }
            if (b39Flag > 0)
            {
                //获取期望职能
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b39Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex - b39Flag - b39.Length > 0 && nextLabelIndex - b39Flag - b39.Length < getTxt.Length)
                {
                    A0204 = getTxt.Substring(b39Flag + b39.Length, nextLabelIndex - b39Flag - b39.Length).Replace("：", "").Replace(":", "");
                }
            }
            else if (b54Flag > 0)
            {
                // Used when neither 目标职能 nor 寻求职位 exists. Any label after the 职能/职位： position can
                // end it.
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b54Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex != 1000000)
                {
                    A0204 = getTxt.Substring(b54Flag + b54.Length, nextLabelIndex - b54Flag - b54.Length).Replace("：", "").Replace(":", "");
                }
            }
            // 期望行业 fills A0203 only when 希望行业 is absent.
            if (b36Flag < 0 && b23Flag > 0)
            {
                //期望行业
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b23Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex != 1000000 && nextLabelIndex - b23Flag - b23.Length > 0)
                {
                    A0203 = getTxt.Substring(b23Flag + b23.Length, nextLabelIndex - b23Flag - b23.Length).Replace("：", "").Replace(":", "");
                }
            }
            // When 目标地点 is absent, 期望工作地点 overwrites any 地点： value, cut to 10 characters.
            if (b37Flag < 0 && b22Flag > 0)
            {
                //期望工作地点
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    if (a.Index > b22Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex != 1000000 && nextLabelIndex - b22Flag - b22.Length > 0)
                {
                    A0202 = getTxt.Substring(b22Flag + b22.Length, nextLabelIndex - b22Flag - b22.Length).Replace("：", "").Replace(":", "");
                    if (A0202.Length > 10)
                    {
                        A0202 = A0202.Substring(0, 10);
                    }
                }
            }
            if (b38Flag < 0)
            {
                // With 期望工资 absent, 期望薪水 is used first and 期望薪金 second.
                if (b21Flag > 0)
                {
                    // 期望薪水
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b21Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex - b21Flag - b21.Length > 0 && nextLabelIndex - b21Flag - b21.Length < getTxt.Length)
                    {
                        A0205 = getTxt.Substring(b21Flag + b21.Length, nextLabelIndex - b21Flag - b21.Length).Replace("：", "").Replace(":", "");
                    }
                }
                else if (b40Flag > 0)
                {
                    // 期望薪金
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem a in al)
                    {
                        if (a.Index > b40Flag && a.Index < nextLabelIndex)
                        {
                            nextLabelIndex = a.Index;
                        }
                    }
                    if (nextLabelIndex - b40Flag - b40.Length > 0 && nextLabelIndex - b40Flag - b40.Length < getTxt.Length)
                    {
                        A0205 = getTxt.Substring(b40Flag + b40.Length, nextLabelIndex - b40Flag - b40.Length).Replace("：", "").Replace(":", "");
                    }
                }
            }
            if (b39Flag < 0 && b20Flag > 0)
            {
                //期望职位
                int nextLabelIndex = 1000000;
                foreach (FlagItem a in al)
                {
                    // 期望职位 overwrites the 职能/职位： value when no 目标职能 or 寻求职位 was found. A span of
                    // zero length is rejected.
                    if (a.Index > b20Flag && a.Index < nextLabelIndex)
                    {
                        nextLabelIndex = a.Index;
                    }
                }
                if (nextLabelIndex != 1000000 && nextLabelIndex - b20Flag - b20.Length > 0)
                {
                    A0204 = getTxt.Substring(b20Flag + b20.Length, nextLabelIndex - b20Flag - b20.Length).Replace("：", "").Replace(":", "");
                }
            }

            //简要写入基础表
            MyHRDAL.THRDAL MyApply = new MyHRDAL.THRDAL();

            // Only from here on are errors turned into a false return.
            try
            {
                string adminId = "";
                adminId = getUser;
                _DefaultBaseValues = "";
                _DefaultBase1 = _DefaultBaseValues;
                _DefaultBase1 = _DefaultBase1 + "'" + A0201 + "','" + SqlText(A0202) + "'";
                _DefaultBase1 = _DefaultBase1 + ",'" + SqlText(A0203) + "','" + SqlText(A0204) + "','" + SqlText(A0205) + "'";
                // Convert.ToDateTime on a null string gives DateTime.MinValue, while unparseable
                // text throws and leads to the false return. The 27 values end with the user ID
                // twice, the message ID, the resume name, the subject, the receive time twice, and
                // marital status.
                _DefaultBaseValues = _DefaultBase1 + "," + _DefaultBase + ",'" + SqlText(adminId) + "','" + SqlText(adminId) + "','" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','" + SqlText(subject) + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + A0117 + "' ";

                string tabelname = "";
                tabelname = "A0201,A0202,A0203,A0204,A0205,A0101,A0102,A0103";
                // Matching is positional here as well. MessageID and A0123 take the message ID and
                // the resume name, and A0105 takes marital status. The list must stay aligned with
                // the values above.
                tabelname = tabelname + ",A0112,A0109,A0110,A0122,A0116,A0117,A0118,A0104,A0111,A0125,A0124,OPName,RKName,MessageID,A0123,subject,OPDate,RKDate,A0105 ";
                string sqlpic = string.Format("insert into ZPResumeInfo({0})values({1}); select @@IDentity", tabelname, _DefaultBaseValues);

                // The batch inserts the row and selects @@IDENTITY, which ExecuteScalar reads back
                // as the new ID.
                object resumeId = MyApply.ExecuteScalar(sqlpic);
                if (resumeId != null)
                {
                    try
                    {
                        string sql = "";
                        string F2A0129 = "";//工作经历
                        if (a3Flag > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem a in al)
                            {
                                // Work-history text stops at the next label other than 居住地.
                                // Otherwise it runs to the text end, capped at 800 characters.
                                if (a.Index > a3Flag && a.Index < nextLabelIndex && a.Value != b3)
                                {
                                    nextLabelIndex = a.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - a3Flag - a3.Length < getTxt.Length)
                            {
                                F2A0129 = getTxt.Substring(a3Flag + a3.Length, nextLabelIndex - a3Flag - a3.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                F2A0129 = getTxt.Substring(a3Flag + a3.Length, getTxt.Length - a3Flag - a3.Length).Replace("'", "''");
                                if (F2A0129.Length > 800)
                                {
                                    F2A0129 = F2A0129.Substring(0, 800);
                                }
                            }
                        }
                        else if (b42Flag > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem a in al)
                            {
                                if (a.Index > b42Flag && a.Index < nextLabelIndex && a.Value != b3)
                                {
                                    nextLabelIndex = a.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - b42Flag - b42.Length < getTxt.Length)
                            {
                                F2A0129 = getTxt.Substring(b42Flag + b42.Length, nextLabelIndex - b42Flag - b42.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                F2A0129 = getTxt.Substring(b42Flag + b42.Length, getTxt.Length - b42Flag - b42.Length).Replace("'", "''");
                                if (F2A0129.Length > 800)
                                {
                                    F2A0129 = F2A0129.Substring(0, 800);
                                }
                            }
                        }

                        //附加信息
                        {
                            // 附加信息 is added only now, so it can end the language span but not the
                            // work-history span already cut.
                            int a10Flag = baseInfo.GetMatchIndex("附加信息", getTxt);
                            al.Add(new FlagItem(a10Flag, "附加信息"));
                        }
                        //语言能力
                        if (a7Flag > 0)
                        {
                            // The language text becomes F2 for the update, with apostrophes
                            // doubled. Without a later label it is capped at 100 characters.
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem a in al)
                            {
                                if (a.Index > a7Flag && a.Index < nextLabelIndex && a.Value != b3)
                                {
                                    nextLabelIndex = a.Index;
                                }
                            }
                            if (nextLabelIndex != 1000000 && nextLabelIndex - a7Flag - a7.Length < getTxt.Length)
                            {
                                F2 = getTxt.Substring(a7Flag + a7.Length, nextLabelIndex - a7Flag - a7.Length).Replace("'", "''");
                            }
                            else if (nextLabelIndex == 1000000)
                            {
                                F2 = getTxt.Substring(a7Flag + a7.Length, getTxt.Length - a7Flag - a7.Length).Replace("'", "''");
                                if (F2.Length > 100)
                                {
                                    F2 = F2.Substring(0, 100);
                                }
                            }
                        }
                        // F4 here only feeds the update. The insert in this overload has no F4
                        // column.
                        string F4 = "";
                        if (F2A0129.Trim() != "")
                        {
                            A0201 = baseInfo.GetBeginWorkYearForBZ(F2A0129);
                            F4 = baseInfo.GetF4(F2A0129);
                        }

                        // The update sets F4, A0125 to the new ID, the work-start time, and F2 as
                        // literals. The work-history text goes into column F1 through a Text
                        // parameter.
                        System.Data.SqlClient.SqlCommand newSql1 = new System.Data.SqlClient.SqlCommand(@"update ZPResumeInfo set F4='" + F4.Replace("'", "''") + "',A0125='" + resumeId.ToString() + "',A0201='" + SqlText(A0201) + "',F1=@strF2,F2='" + F2 + "' where ID=" + resumeId.ToString());
                        newSql1.Parameters.Add("@strF2", SqlDbType.Text).Value = (F2A0129).Replace("'", "’");
                        dal.ExecuteNonQuery(newSql1);

                        // Any earlier full-text row for this ID is deleted in the same batch that
                        // inserts the new one.
                        sql = "delete from ZPResumeInfo_3 where ResumeID=" + resumeId.ToString();
                        sql = sql + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + resumeId.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                        MyApply.ExecuteNonQuery(sql);
                    }
                    catch (Exception ex)
                    {
                    }
                    // The row exists at this point, so the method reports success even if the
                    // update or full-text write threw and was swallowed.
                    return true;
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
        /// <summary>
        /// 【姓名】根据简历源码，获取其中的姓名。
        /// </summary>
        /// <param name="sourceHtml"></param>
        /// <returns></returns>
        private string GetA0101(string sourceHtml)
        {
            // Captures the content of the first <strong> element, lazily, up to the nearest
            // </strong>. Since . does not match a newline here, an element whose content spans
            // lines is passed over. A null source makes Regex.Match throw.
            Regex rg = new Regex("<strong[^>]*>(.*?)</strong>");
            var match = rg.Match(sourceHtml);
            // This pattern has one capture group, so Groups.Count is 2 whether or not it matched.
            // With no match, group 1's value is empty and the method returns an empty string.
            if (match.Groups.Count < 2)
                return string.Empty;
            return match.Groups[1].Value;
        }
        /// <summary>
        /// 通过获取工作年限
        /// 获此表达式可以匹配 xx年工作经验、工作年限：，还有xx年xx月毕业，XX代表中英文及阿拉伯数字
        /// </summary>
        /// <param name="getTxt"></param>
        /// <returns></returns>
        private string GetnianxianJob(string getTxt)
        {
            string str_A0111 = "";
            // Tried first: one or two Chinese or Arabic digits, then 年工作经验. The whole match is
            // returned. For example, "3年工作经验" is returned as is.
            Regex rg = new Regex(@"[一二三四五六七八九十0-9]{1,2}年工作经验");
            str_A0111 = rg.Match(getTxt).Groups[0].Value;
            if (str_A0111.Trim() != "")
            {
                return str_A0111;
            }

            // Next: 工作年限, an optional colon of either width, one or two digits, and an optional 年.
            // Only the number part, with any 年, is returned. For example, "工作年限：5年" gives "5年".
            rg = new Regex(@"工作年限[:：]{0,1}[一二三四五六七八九十0-9]{1,2}[年]{0,1}");
            str_A0111 = rg.Match(getTxt).Groups[0].Value;
            if (str_A0111.Trim() != "")
            {
                return str_A0111.Replace("工作年限", "").Replace(":", "").Replace("：", "");
            }
            // The last resort is a four-digit year, then 年, one or two digits, and 月毕业. The whole
            // phrase is returned, or an empty string if nothing matches.
            rg = new Regex(@"[0-9]{4}年[0-9]{1,2}月毕业");
            return rg.Match(getTxt).Groups[0].Value;
        }
        /// <summary>
        /// 【手机号】根据51简历，获取其中的手机号码。
        /// </summary>
        /// <param name="getTxt"></param>
        /// <returns></returns>
        private string Getphone51job(string getTxt)
        {
            // Returns the first run of 11 or 12 digits, or an empty string. In a longer digit run,
            // only its first 12 digits are taken.
            Regex rg = new Regex(@"[0-9]{11,12}");
            return rg.Match(getTxt).Groups[0].Value;
        }
        /// <summary>
        /// 【手机号】根据智联招聘简历，获取其中的手机号码。
        /// </summary>
        /// <param name="getTxt"></param>
        /// <returns></returns>
        private string GetphoneZhaoPin1(string getTxt)
        {
            // Requires a 1, one of 3, 5, 6, 7 or 8, and nine more digits, followed directly by 手机
            // in half- or full-width brackets. The brackets and 手机 are then removed, leaving the
            // 11 digits, or an empty string when nothing matches.
            Regex rg = new Regex(@"1[35678]{1}[0-9]{9}[\(（]{1}手机[\)）]{1}");
            return rg.Match(getTxt).Groups[0].Value.Replace("(", "").Replace(")", "").Replace("（", "").Replace("）", "").Replace("手机", "");
        }
        /// <summary>
        /// 转义拼接到SQL语句中的文本
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles each apostrophe so the value stays one literal inside the single-quoted SQL
            // built above, and maps null to an empty string. Example: "a'b" becomes "a''b".
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
