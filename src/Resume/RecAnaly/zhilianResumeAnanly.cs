/*
 * Extracts a candidate's details from one job-board resume, given as raw HTML plus its plain text,
 * and stores them as a new ZPResumeInfo row. Each GetBaseInfo overload reads fixed headings and
 * phrases out of the text and asks AnalyMain whether the same person already has a resume. If not,
 * it inserts one row, reads back its identity, and then in a second batch updates that row with
 * section text and stores the full text in ZPResumeInfo_3. A section ends where the nearest later
 * heading starts, found from a list of heading positions. The regex helpers and Get51jobA0206
 * supply the phone, email and applied company/position values.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;
using MyHRDAL;
using System.Collections;

namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// Holds no state besides the two duplicate fields, so one instance can serve several calls,
    /// but those fields keep their last set values across calls because nothing here clears them.
    /// </summary>
    public class zhilianResumeAnanly
    {


        /// <summary>
        /// Set to true by either GetBaseInfo overload when AnalyMain reports an existing matching
        /// resume. In that case no row is inserted and the method still returns true, so callers
        /// must read this flag to tell the two outcomes apart.
        /// </summary>
        public bool SameResume = false;

        /// <summary>
        /// ID of the matching resume returned by the duplicate check; only meaningful while
        /// SameResume is true.
        /// </summary>
        public int SameResumeID = 0;


        /// <summary>
        /// 分析应聘公司及职位数据
        /// </summary>
        /// <param name="sourceHtml"></param>
        /// <param name="str1"></param>
        /// <param name="str2"></param>

        /// <param name="getSubject"></param>
        public void Get51jobA0206(string sourceHtml, ref string str1, ref string str2, string getSubject)
        {
            // Fills str1 with the applied company/department and str2 with the position, trying up
            // to four patterns in turn on the HTML. Every exception is swallowed, so on failure
            // str1 and str2 keep whatever was assigned before the failure, including the caller's
            // initial values.
            try
            {


                // Spaces, full-width spaces, one private-use character, &nbsp;, CR, LF and tabs
                // are all removed first, so the patterns below can require fields to sit directly
                // next to their separators. This is also why the table-cell patterns further down
                // spell tdclass and style without spaces.
                sourceHtml = Regex.Replace(sourceHtml, " ", "");
                sourceHtml = Regex.Replace(sourceHtml, "\u3000", "");
                sourceHtml = Regex.Replace(sourceHtml, "\uE5E5", "");
                sourceHtml = Regex.Replace(sourceHtml, "&nbsp;", "");
                sourceHtml = Regex.Replace(sourceHtml, "\r", "");
                sourceHtml = Regex.Replace(sourceHtml, @"\n", "");
                sourceHtml = Regex.Replace(sourceHtml, @"\t", "");



                // Whole text of the first pattern's match, or empty when it did not match.
                string getResult = "";

                // Start position of the first pattern's match. It stays 0 when nothing matched,
                // which makes the position comparison with the second pattern false in that case.
                int GetBeginIndex = 0;

                int GetBeginIndexB11 = 0;

                // Two characters drawn from 公司集团, a '|', a 2–50 character field, a second '|',
                // another 2–50 character field, then <br>. Example: 公司|销售部|销售经理<br>.
                string getReg = @"[公司集团]{2}\|[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)]{2,50}\|[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)]{2,50}<br>";

                // For subjects naming a .doc attachment, the heading may be followed by up to 50
                // extra characters before the first '|', and the characters <, > and = are allowed
                // inside fields. The match then ends at any '<' instead of <br>. IndexOf > 0 means
                // a .doc at the very start of the subject does not switch patterns.
                if (getSubject.IndexOf(".doc") > 0)
                {
                    getReg = @"[公司集团]{2}[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)<>=]{0,50}\|[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)<>=]{2,50}\|[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)<>=]{2,50}<";
                }


                Regex r = new Regex(getReg);

                // Groups[0] is the whole match; when nothing matches its Value is an empty string,
                // which the check below relies on.
                GroupCollection gc = r.Match(sourceHtml).Groups;

                getResult = gc[0].Value;



                if (getResult.Trim() != "")
                {

                    // parsehtml removes tags, so 公司|销售部|销售经理<br> becomes 公司|销售部|销售经理 and splits
                    // into three parts: str1 = 销售部, str2 = 销售经理. Part 0 holds only the heading and
                    // is skipped.
                    getResult = parsehtml(getResult);

                    GetBeginIndex = gc[0].Index;
                    string[] a = getResult.Split('|');

                    // Only parts 1 and 2 are used; further parts are ignored, and a two-part
                    // result sets only str1.
                    for (int i = 1; i < a.Length; i++)
                    {
                        switch (i)
                        {
                            case 1:
                                str1 = a[i].ToString();
                                break;
                            case 2:
                                // These removals matter only for leftovers parsehtml cannot strip,
                                // such as the trailing '<' from the .doc pattern, which has no
                                // closing '>'.
                                str2 = a[i].ToString().Replace("<br>", "").Replace("<", "");
                                break;
                        }
                    }
                }


                string getResultB11 = "";
                // Second pattern: the heading, an optional full-width parenthesis, then a single
                // '|' field ending in <br>. No allowed character is '|', so any match splits into
                // exactly two parts.
                getReg = @"[公司集团]{2}[\（\）]{0,1}\|[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)]{2,50}<br>";

                Regex rB11 = new Regex(getReg);

                gc = rB11.Match(sourceHtml).Groups;

                getResultB11 = gc[0].Value;

                if (getResultB11.Trim() != "")
                {


                    GetBeginIndexB11 = gc[0].Index;
                    string[] a = getResultB11.Split('|');

                    if (a.Length == 2)
                    {
                        // Unlike the first pattern, this value is not run through parsehtml; only
                        // the <br> is removed.
                        string getStr = a[1].ToString().Replace("<br>", "");

                        // The one-field form wins when it appears earlier in the HTML than the
                        // two-field form, or when str2 is still empty. Example: the two-field
                        // match at 120 and this match at 40 give str2 = this field and str1 = "".
                        if (GetBeginIndexB11 < GetBeginIndex || str2 == "")
                        {
                            str2 = getStr;
                            str1 = "";
                        }
                    }


                }


                // Fallback tried only when neither heading pattern produced a position; it looks
                // inside a td cell with class line150.
                if (str2 == "")
                {

                    // The cell prefix may hold up to 200 characters, tag characters included,
                    // followed by two '|'-separated fields ending in <br>. Part 0 (the cell text)
                    // is dropped, part 1 goes to str1 and part 2 to str2.
                    getReg = @"<tdclass='line150'style='width:462px;word-wrap:break-word'>[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)\<\>\'=%;]{2,200}\|[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)]{2,50}\|[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)]{2,50}<br>";

                    r = new Regex(getReg);

                    getResult = r.Match(sourceHtml).Groups[0].Value;
                    if (getResult.Trim() != "")
                    {

                        string[] a = getResult.Split('|');

                        for (int i = 1; i < a.Length; i++)
                        {

                            switch (i)
                            {

                                case 1:
                                    str1 = a[i].ToString();
                                    break;
                                case 2:
                                    // Only <br> is removed here; no tag stripping is applied to
                                    // this form.
                                    str2 = a[i].ToString().Replace("<br>", "");
                                    break;

                            }
                        }


                    }

                    // Last fallback: the same cell with a single '|' field. It sets only str2 and
                    // leaves str1 as the previous steps left it.
                    if (str2.Trim() == "")
                    {

                        getReg = @"<tdclass='line150'style='width:462px;word-wrap:break-word'>[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)\<\>\'=%;]{2,200}\|[\]~:：0-9a-zA-Z\u4e00-\u9fa5\（\）\-\/、.\(\)]{2,50}<br>";

                        r = new Regex(getReg);

                        getResult = r.Match(sourceHtml).Groups[0].Value;

                        if (getResult.Trim() != "")
                        {

                            string[] a = getResult.Split('|');

                            if (a.Length == 2)
                            {
                                str2 = a[1].ToString();
                            }

                        }

                    }
                    
                }

            }
            catch (Exception)
            {
 
            }
        }







        /// <summary>
        /// 获得基本信息
        /// </summary>
        /// <param name="sourceHtml"></param>
        /// <param name="getTxt"></param>
        public bool GetBaseInfo(string sourceHtml, string getTxt, string getUser, string getSubject, string getDate)
        {
            // Returns true when a row was inserted, even if the follow-up update failed, and also
            // when a duplicate was found. Returns false when the insert gives no ID or the insert
            // phase throws. getDate may be empty, meaning now; otherwise it must parse with
            // Convert.ToDateTime.
            GetBaseInfo getbase = new GetBaseInfo();

            string strSQLT = "";

            string strSQLC = "";
            //性别
            string A0102 = "";
            //姓名
            string A0101 = "";
            //出生日期
            string A0104 = "";
            //婚姻状况
            string A0103 = "";
            //户口
            string A0117 = "";
            //现居住地
            string A0122 = "";
            //手机
            string F14 = "";

            string strCurDate = "";

            string A0116 = "";
            //邮箱
            string F13 = "";

            // The name comes from the helper using both the HTML and the text, and is escaped
            // before it reaches SQL.
            A0101 = getbase.getName(sourceHtml, getTxt);

            string zp01 = "";

            string getInclMan = "男";
            string getInclWoman = "女";
            // Gender: a marker found alone sets the value; if both are found, the earlier one
            // wins. Example: 男 at 15 and 女 at 230 gives 男. The code treats -1 as absent, and the
            // first two tests need an index above 0, so a lone marker at position 0 leaves A0102
            // empty.
            int intMan = getbase.GetMatchIndex(getInclMan, getTxt);
            int intWoman = getbase.GetMatchIndex(getInclWoman, getTxt);

            if (intMan > 0 && intWoman == -1)
            {
                A0102 = getInclMan;
            }
            else if (intWoman > 0 && intMan == -1)
            {
                A0102 = getInclWoman;
            }
            else if (intMan != -1 && intWoman != -1 && intMan < intWoman)
            {
                A0102 = "男";
            }
            else if (intMan != -1 && intWoman != -1 && intWoman < intMan)
            {
                A0102 = "女";
            }

            string getInclUnmarried = "未婚";
            string getInclMarried = "已婚";
            string getInclSecret = "保密";
            // Marital status is chosen by fixed priority, not by position: 未婚 beats 已婚, which
            // beats 保密, whenever each is found past index 0.
            int intUnmarried = getbase.GetMatchIndex(getInclUnmarried, getTxt);
            int intMarried = getbase.GetMatchIndex(getInclMarried, getTxt);
            int intSecret = getbase.GetMatchIndex(getInclSecret, getTxt);

            if (intUnmarried > 0)
            {
                A0103 = getInclUnmarried;
            }
            else if (intMarried > 0)
            {
                A0103 = getInclMarried;
            }
            else if (intSecret > 0)
            {
                A0103 = getInclSecret;
            }

            // Two birth-date parsers are tried in turn; the second runs only when the first
            // returns blank.
            A0104 = getbase.getBirthForZhiLian(getTxt);

            if (A0104.Trim() == "")
            {

                A0104 = getbase.getBirthForZhiLianNew(getTxt);

            }

            // Email: the labelled E-mail: pattern in the text is tried first, then the helper on
            // the raw HTML.
            F13 = getZhaoPinEmail(getTxt);

            if (F13.Trim() == "")
            {
                F13 = getbase.getEmail(sourceHtml);
            }

            F13 = F13.Replace(".comC", ".com").Replace(".comS", ".com");

            // The duplicate check uses email, name, gender, birth date and subject, and runs
            // before any phone parsing or database write. A positive ID ends the method with
            // SameResume set and no row inserted.
            int getSameResumeID = AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition(F13, A0101, A0102, A0104, getSubject);

            if (getSameResumeID > 0)
            {
                SameResume = true;

                SameResumeID = getSameResumeID;

                return true;

            }

            // th is created here but used only for the A0203 code lookup after the insert.
            MyHRDAL.THRDAL th = new THRDAL();

            // Phone cascade, most specific first: a number followed by (手机), then by E-mail, then
            // preceded by 手机:, then followed by (Mobile). After those come any bare mobile-like
            // number in the HTML and finally in the text. Each step runs only if all earlier ones
            // returned blank, and every result holds only digits.
            F14 = GetphoneZhaoPin1(getTxt);

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin3(getTxt);
            }

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin4(getTxt);
            }

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin2(getTxt);
            }

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin(sourceHtml);
            }

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin(getTxt);
            }

            // Insert timestamp in a fixed sortable format; it is one of the base values written
            // with the row.
            DateTime getToday = System.DateTime.Now;
            strCurDate = getToday.ToString("yyyy-MM-dd HH:mm:ss");

            // Residence is the two characters right after 现居住于, or after 现居住地： when the first
            // label is absent.
            string getInclLocation = "现居住于";
            int intLocation = getbase.GetMatchIndex(getInclLocation, getTxt);

            if (intLocation > 0)
            {
                // Math.Min keeps Substring inside the text. Example: text length 20, label at 15
                // with length 4 leaves one character, so only that one is taken.
                A0122 = getTxt.Substring(intLocation + getInclLocation.Length, Math.Min(2, getTxt.Length - intLocation - getInclLocation.Length)).Trim();
            }
            else
            {
                getInclLocation = "现居住地：";
                intLocation = getbase.GetMatchIndex(getInclLocation, getTxt);

                if (intLocation > 0)
                {
                    A0122 = getTxt.Substring(intLocation + getInclLocation.Length, Math.Min(2, getTxt.Length - intLocation - getInclLocation.Length)).Trim();
                }
            }

            // Hukou uses the same two-character rule after 户口：.
            string getInclHukou = "户口：";
            int intHukou = getbase.GetMatchIndex(getInclHukou, getTxt);

            if (intHukou > 0)
            {
                A0117 = getTxt.Substring(intHukou + getInclHukou.Length, Math.Min(2, getTxt.Length - intHukou - getInclHukou.Length)).Trim();
            }

            string F12 = "";

            string getInclXueLi = "教育经历";

            // The education level is read by the helper starting from the 教育经历 heading.
            F12 = getbase.getXueLi(getTxt, getInclXueLi);

            // The twelve base values are built in fixed order. Free text goes through SqlEscape,
            // while gender, marital status and the timestamp come from fixed strings and the phone
            // holds only digits.
            strSQLT = "'" + SqlEscape(A0101) + "','" + A0102 + "','" + A0103 + "','" + SqlEscape(A0104) + "','" + F14 + "','" + strCurDate + "'";
            strSQLT += ",'" + A0116 + "','" + SqlEscape(A0122) + "','" + SqlEscape(A0117) + "','" + SqlEscape(F13) + "'";
            strSQLT += ",'" + zp01 + "','" + SqlEscape(F12) + "'";

            string strCond = "";


            // Each label below is recorded with its position as a FlagItem. A field's text can
            // then be cut from its label up to the nearest later label, whatever order the labels
            // appear in.
            System.Collections.ArrayList a = new System.Collections.ArrayList();

            string A02051 = "期望工作性质";

            string A0601 = "期望从事职业";

            string F4 = "期望从事行业";

            // 期望工作地区
            string InclFrom = "期望工作地区";

            // 期望月薪
            string getInclWage = "期望月薪";

            // 目前状况
            string getHasJob = "目前状况";

            //应聘机构
            string getInclBase = "应聘机构：";

            //工作地点
            string getInclBase1 = "工作地点：";

            string A0201 = "";

            string A0204 = "";

            string A0203 = "";

            string A0202 = "";

            int intWorkShiftType = getbase.GetMatchIndex(A02051, getTxt);

            a.Add(new FlagItem(intWorkShiftType, A02051));

            int intWorkJob = getbase.GetMatchIndex(A0601, getTxt);

            a.Add(new FlagItem(intWorkJob, A0601));

            int intWorkType = getbase.GetMatchIndex(F4, getTxt);

            a.Add(new FlagItem(intWorkType, F4));

            int InclFromPos = getbase.GetMatchIndex(InclFrom, getTxt);

            a.Add(new FlagItem(InclFromPos, InclFrom));

            int intWage = getbase.GetMatchIndex(getInclWage, getTxt);

            a.Add(new FlagItem(intWage, getInclWage));

            int getHasJobPos = getbase.GetMatchIndex(getHasJob, getTxt);

            a.Add(new FlagItem(getHasJobPos, getHasJob));

            // The applied-organization and work-place labels are recorded only in this overload;
            // they also bound the expected-area field.
            int intCondBase = getbase.GetMatchIndex(getInclBase, getTxt);

            a.Add(new FlagItem(intCondBase, getInclBase));

            int intCondBase1 = getbase.GetMatchIndex(getInclBase1, getTxt);

            a.Add(new FlagItem(intCondBase1, getInclBase1));

            //应聘公司
            string getCompany = string.Empty;

            // Company is the text between 应聘机构： and the nearest later heading; 1000000 marks 'no
            // later heading'. Extraction needs a later heading and a positive length. Example:
            // label at 50 (length 5) and next heading at 70 take 15 characters from index 55.
            if (intCondBase > 0)
            {
                int getContentIndex = 1000000;

                foreach (FlagItem MyItem in a)
                {
                    if (MyItem.Index > intCondBase && MyItem.Index < getContentIndex)
                    {
                        getContentIndex = MyItem.Index;
                    }
                }

                if (getContentIndex != 1000000 && getContentIndex - intCondBase - getInclBase.Length < getTxt.Length && getContentIndex - intCondBase - getInclBase.Length > 0)
                {
                    getCompany = getTxt.Substring(intCondBase + getInclBase.Length, getContentIndex - intCondBase - getInclBase.Length);
                }
            }

            // Expected area is the text from 期望工作地区 to the nearest later heading, with colons
            // removed.
            if (InclFromPos > 0)
            {
                int getContentIndex = 1000000;

                foreach (FlagItem MyItem in a)
                {
                    if (MyItem.Index > InclFromPos && MyItem.Index < getContentIndex)
                    {
                        getContentIndex = MyItem.Index;
                    }
                }

                // If no later heading exists, the index stays 1000000 and this length test fails
                // for any shorter text, leaving A0202 empty.
                if (getContentIndex != -10000 && getTxt.Length > getContentIndex - InclFromPos - InclFrom.Length)
                {

                    A0202 = getTxt.Substring(InclFromPos + InclFrom.Length, getContentIndex - InclFromPos - InclFrom.Length).Replace("：", "").Replace(":", "");
                    // Values longer than 100 characters keep their first 99.
                    if (A0202.Length > 100)
                    {
                        A0202 = A0202.Substring(0, 99);
                    }

                }
            }


            string A0219 = "";

            string E04 = "";

            // The applied company/department goes to A0219 and the position to E04. The called
            // method swallows its own exceptions, so they may come back empty.
            Get51jobA0206(sourceHtml, ref A0219, ref E04, getSubject);

            string A0221 = "";

            string a0221Cond1 = "1000元/月以下";
            string a0221Cond2 = "1000-2000元/月";
            string a0221Cond3 = "2001-4000元/月";
            string a0221Cond4 = "4001-6000元/月";
            string a0221Cond5 = "6001-8000元/月";
            string a0221Cond6 = "8001-10000元/月";
            string a0221Cond7 = "10001-15000元/月";
            string a0221Cond8 = "15000-25000元/月";
            string a0221Cond9 = "25000元/月以上";
            string a0221Cond10 = "保密";

            string[] a0221Cond = new string[]{a0221Cond1,a0221Cond2,a0221Cond3,a0221Cond4,a0221Cond5,
											 a0221Cond6,a0221Cond7,a0221Cond8,a0221Cond9,a0221Cond10};

            // Salary band: the first option in array order found past index 0 wins.
            for (int i = 0; i < a0221Cond.Length; i++)
            {
                int getIntA0140 = getbase.GetMatchIndex(a0221Cond[i], getTxt);
                if (getIntA0140 > 0)
                {
                    A0221 = a0221Cond[i].ToString();
                    break;
                }
            }



            string A0140 = "";

            string a0140Cond2 = "1年工作经验";

            string a0140Cond3 = "2年工作经验";

            string a0140Cond4 = "3年工作经验";

            string a0140Cond5 = "4年工作经验";

            string a0140Cond6 = "5年工作经验";

            string a0140Cond7 = "6年工作经验";

            string a0140Cond8 = "7年工作经验";

            string a0140Cond9 = "8年工作经验";


            string a0140Cond10 = "9年工作经验";


            string a0140Cond11 = "10年工作经验";

            string a0140Cond12 = "15年工作经验";

            string a0140Cond13 = "20年工作经验";

            string a0140Cond14 = "25年工作经验";

            string a0140Cond15 = "30年工作经验";

            string a0140Cond16 = "11年工作经验";

            string a0140Cond17 = "12年工作经验";

            string a0140Cond18 = "13年工作经验";

            string[] a0140Cond = new string[]{
											 a0140Cond16,a0140Cond17,a0140Cond18,
											 a0140Cond2,a0140Cond3,a0140Cond4,a0140Cond5,
											 a0140Cond6,a0140Cond7,a0140Cond8,a0140Cond9,
											 a0140Cond10,a0140Cond11,a0140Cond12,a0140Cond13,
											 a0140Cond14,a0140Cond15
                                             };

            // Experience: the first phrase in array order found past index 0 wins, and a shorter
            // phrase can sit inside a longer one (1年工作经验 is part of 11年工作经验). That is why 11 to 13
            // years are tested before 1 to 3 years.
            for (int i = 0; i < a0140Cond.Length; i++)
            {
                int getIntA0140 = getbase.GetMatchIndex(a0140Cond[i].ToString(), getTxt);
                if (getIntA0140 > 0)
                {
                    A0140 = a0140Cond[i].Trim().ToString();
                    break;
                }
            }

            // Descriptive categories are used only when no year count was found, with the same
            // first-match rule.
            if (A0140 == "")
            {

                string A01401Cond1 = "在读学生";

                string A01401Cond2 = "应届毕业生";

                string A01401Cond3 = "一年以上";

                string A01401Cond4 = "二年以上";

                string A01401Cond5 = "三年以上";

                string A01401Cond6 = "五年以上";

                string A01401Cond7 = "八年以上";

                string A01401Cond8 = "十年以上";

                string A01401Cond9 = "两年以下";

                string[] A01401Cond = new string[]{A01401Cond1,A01401Cond2,A01401Cond3,A01401Cond4,
											    A01401Cond5,A01401Cond6,A01401Cond7,A01401Cond8,
											    A01401Cond9};

                for (int i = 0; i < A01401Cond.Length; i++)
                {
                    int getIntA0140 = getbase.GetMatchIndex(A01401Cond[i].ToString(), getTxt);
                    if (getIntA0140 > 0)
                    {
                        A0140 = A01401Cond[i].Trim().ToString();
                        break;
                    }
                }
            }


            // 数据库连接
            try
            {

                MyHRDAL.THRDAL th1 = new THRDAL();

                string getOpration = "";

                getOpration = getUser;


                // An empty getDate means now. Otherwise the value is parsed and reformatted, and
                // an unparsable value throws into the outer catch, which returns false with
                // nothing written.
                if (getDate == "")
                {
                    getToday = System.DateTime.Now;
                    getDate = getToday.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    getToday = Convert.ToDateTime(getDate);
                    getDate = getToday.ToString("yyyy-MM-dd HH:mm:ss");
                }

                // A0201, A0204 and A0203 are still empty here and are filled by the update after
                // the insert; E04 holds the position from Get51jobA0206.
                strSQLC = "'" + A0201 + "','" + A0204 + "','" + A0203 + "','" + SqlEscape(A0202) + "','" + A0221 + "','" + SqlEscape(E04) + "'";

                // The operator name is written twice, for OPName and RKName, and getDate twice,
                // for OPDate and RKDate.
                strCond = strSQLC + "," + strSQLT + ",'" + SqlEscape(getOpration) + "','" + SqlEscape(getOpration) + "',";

                strCond += "'" + SqlEscape(getSubject) + "','" + getDate + "',";
                strCond += "'" + getDate + "','" + A0140 + "','" + SqlEscape(getCompany) + "'";

                string strValue = "";

                // Columns and values pair by position only: 6 work values, 12 base values, 2
                // operator names and 5 trailing values, 25 in all. For example, the third base
                // value, A0103, lands in column A0105, and the final experience and company values
                // land in A0104 and zp01. Any change to either list must keep both in step.
                string strSQL = "A0201,A0204,A0203,A0202,A0205,A0206";

                strSQL += ",A0101,A0102,A0105,A0103,A0118,A0117,A0116,A0112,A0111,A0122,A0125,A0124,OPName,";

                strSQL += "RKName,subject,OPDate,RKDate,A0104,zp01";

                strValue = "insert into ZPResumeInfo(" + strSQL;
                strValue += ") values(" + strCond;
                // The batch ends by selecting @@IDENTITY, and the code uses the scalar result as
                // the new row's ID; a null result is treated as failure.
                strValue += "); select @@IDentity";

                object getInt = th1.ExecuteScalar(strValue);

                if (getInt != null)
                {
                    try
                    {

                        #region 模块化
                        // Section headings for the second phase; all thirteen are recorded so that
                        // each section ends at whichever heading follows it.
                        string getContent1 = "求职意向";

                        string getContent2 = "自我评价";

                        string getContent3 = "工作经历";

                        string getContent4 = "项目经验";

                        string getContent5 = "教育经历";

                        string getContent6 = "证书";

                        string getContent7 = "语言能力";

                        string getContent8 = "IT技能";

                        string getContent9 = "培训经历";

                        string getContent10 = "专业技能";

                        string getContent11 = "特长职业目标";

                        string getContent12 = "在校情况";

                        string getContent13 = "实践经验";

                        string strSql = "";

                        // A fresh list replaces the one used for the expectation fields, so only
                        // section headings bound the sections below.
                        a = new System.Collections.ArrayList();

                        int getInclFrom1 = getbase.GetMatchIndex(getContent1, getTxt);

                        a.Add(new FlagItem(getInclFrom1, getContent1));

                        //------------------

                        int getInclFrom2 = -1;

                        int getInclFrom3 = -1;

                        int getInclFrom4 = -1;

                        int getInclFrom5 = -1;

                        int getInclFrom6 = -1;

                        int getInclFrom7 = -1;

                        int getInclFrom8 = -1;

                        string getTxtReal = "";

                        // getTxtReal is the same string as getTxt; both names are used below.
                        getTxtReal = getTxt;

                        getInclFrom2 = getbase.GetMatchIndex(getContent2, getTxtReal);

                        a.Add(new FlagItem(getInclFrom2, getContent2));

                        getInclFrom3 = getbase.GetMatchIndex(getContent3, getTxtReal);

                        a.Add(new FlagItem(getInclFrom3, getContent3));

                        getInclFrom4 = getbase.GetMatchIndex(getContent4, getTxtReal);

                        a.Add(new FlagItem(getInclFrom4, getContent4));

                        getInclFrom5 = getbase.GetMatchIndex(getContent5, getTxtReal);

                        a.Add(new FlagItem(getInclFrom5, getContent5));

                        getInclFrom6 = getbase.GetMatchIndex(getContent6, getTxtReal);

                        a.Add(new FlagItem(getInclFrom6, getContent6));

                        getInclFrom7 = getbase.GetMatchIndex(getContent7, getTxtReal);

                        a.Add(new FlagItem(getInclFrom7, getContent7));

                        getInclFrom8 = getbase.GetMatchIndex(getContent8, getTxtReal);

                        a.Add(new FlagItem(getInclFrom8, getContent8));

                        int getInclFrom9 = getbase.GetMatchIndex(getContent9, getTxtReal);

                        a.Add(new FlagItem(getInclFrom9, getContent9));

                        int getInclFrom10 = getbase.GetMatchIndex(getContent10, getTxtReal);

                        a.Add(new FlagItem(getInclFrom10, getContent10));

                        int getInclFrom11 = getbase.GetMatchIndex(getContent11, getTxtReal);

                        a.Add(new FlagItem(getInclFrom11, getContent11));

                        int getInclFrom12 = getbase.GetMatchIndex(getContent12, getTxtReal);

                        a.Add(new FlagItem(getInclFrom12, getContent12));

                        int getInclFrom13 = getbase.GetMatchIndex(getContent13, getTxtReal);

                        a.Add(new FlagItem(getInclFrom13, getContent13));

                        //--------------------

                        string strSQLUpite = "";

                        string strSQLUpite1 = "";

                        string strSQLUpite2 = "";

                        string A0314 = "";

                        string A02031 = "";

                        // Education section: the text between 教育经历 and the next heading, with
                        // quotes doubled.
                        if (getInclFrom5 > 0)
                        {

                            int getInclToIndex = 1000000;

                            foreach (FlagItem MyItem in a)
                            {
                                if (MyItem.Index > getInclFrom5 && MyItem.Index < getInclToIndex)
                                {
                                    getInclToIndex = MyItem.Index;
                                }
                            }

                            // When a later heading exists the section is cut up to it. When 教育经历
                            // is the last heading, the rest of the text is taken and capped at 400
                            // characters before quotes are doubled.
                            if (getInclToIndex != 1000000 && getInclToIndex - getInclFrom5 - getContent5.Length < getTxtReal.Length)
                            {
                                strSQLUpite = getTxtReal.Substring(getInclFrom5 + getContent5.Length, getInclToIndex - getInclFrom5 - getContent5.Length).Replace("'", "''");
                            }
                            else if (getInclToIndex == 1000000)
                            {
                                strSQLUpite = getTxt.Substring(getInclFrom5 + getContent5.Length, getTxt.Length - getInclFrom5 - getContent5.Length);

                                if (strSQLUpite.Length > 400)
                                {
                                    strSQLUpite = strSQLUpite.Substring(0, 400);
                                }

                                strSQLUpite = strSQLUpite.Replace("'", "''");
                            }
                        }


                        // Work-experience section, trimmed and taken only when another heading
                        // follows it. Its first three '|'-separated pieces feed A0314, E04 and
                        // A0203.
                        if (getInclFrom3 > 0)
                        {

                            int getInclToIndex = 1000000;

                            foreach (FlagItem MyItem in a)
                            {
                                if (MyItem.Index > getInclFrom3 && MyItem.Index < getInclToIndex)
                                {
                                    getInclToIndex = MyItem.Index;
                                }
                            }

                            if (getInclToIndex != 1000000 && getInclToIndex - getInclFrom3 - getContent3.Length < getTxtReal.Length)
                            {
                                strSQLUpite1 = getTxtReal.Substring(getInclFrom3 + getContent3.Length, getInclToIndex - getInclFrom3 - getContent3.Length).Replace("'", "''").Trim();
                            }

                            if (strSQLUpite1 != "")
                            {
                                string getTemp = strSQLUpite1;

                                int myIndex = getTemp.IndexOf("|");

                                // Each split needs a '|' past index 0 with at least two characters
                                // after it. Example: ABC：XYZ|销售部|市场营销经理|... gives the pieces
                                // ABC：XYZ, 销售部 and 市场营销经理.
                                if (myIndex > 0 && getTemp.Length > myIndex + 2)
                                {
                                    A0314 = getTemp.Substring(0, myIndex);

                                    // Piece one keeps what follows its last full-width colon, or
                                    // its last 至今 when there is no colon. The marker itself stays
                                    // in and is stripped later. Example: 2015.7-至今：ABC becomes
                                    // ：ABC.
                                    int startIndex = A0314.LastIndexOf("：");

                                    if (startIndex < 0)
                                    {
                                        startIndex = A0314.LastIndexOf("至今");
                                    }

                                    if (startIndex > 0 && startIndex < A0314.Length)
                                    {
                                        A0314 = A0314.Substring(startIndex, A0314.Length - startIndex).Replace("至今", "");
                                    }

                                    // Quotes were doubled for the whole section, so they are
                                    // undone before the cut to 90 characters and redone after it;
                                    // this keeps the cut from splitting a doubled quote.
                                    if (A0314.Length > 90)
                                    {
                                        A0314 = A0314.Replace("''", "'");
                                        A0314 = A0314.Substring(0, Math.Min(90, A0314.Length)).Replace("'", "''");
                                    }

                                    // getTemp drops piece one and its '|', so the next IndexOf
                                    // finds the end of piece two.
                                    getTemp = getTemp.Substring(myIndex + 1, getTemp.Length - myIndex - 1);

                                    myIndex = getTemp.IndexOf("|");

                                    if (myIndex > 0 && getTemp.Length > myIndex + 2)
                                    {
                                        // E04 is reused for piece two; its earlier value from
                                        // Get51jobA0206 was already written by the insert and is
                                        // not part of the update.
                                        E04 = getTemp.Substring(0, myIndex);

                                        getTemp = getTemp.Substring(myIndex + 1, getTemp.Length - myIndex - 1);

                                        myIndex = getTemp.IndexOf("|");

                                        if (myIndex > 0 && getTemp.Length > myIndex + 2)
                                        {
                                            A0203 = getTemp.Substring(0, myIndex);

                                            // A third piece shorter than six characters, or
                                            // holding ':' past index 0, is replaced by piece two.
                                            // Example: 经理 (two characters) becomes 销售部.
                                            if (A0203.Length < 6 || A0203.IndexOf(":") > 0)
                                            {
                                                A0203 = E04;
                                            }

                                            // A0204 always mirrors the chosen A0203 value.
                                            A0204 = A0203;

                                            if (A0203 != "")
                                            {
                                                // Looks up the code of a lookup row whose mc0000
                                                // text occurs inside A0203. A null or DBNull result
                                                // leaves A02031 empty.
                                                string firstSQL = "select bm0000 from bm_a0203_Find where '" + A0203 + "' like '%'+mc0000+'%'";

                                                object getInt2 = th.ExecuteScalar(firstSQL);

                                                if (!Convert.IsDBNull(getInt2) && getInt2 != null)
                                                {
                                                    A02031 = getInt2.ToString();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // When piece one gave nothing, GetF4 is tried on the work section and then
                        // on the whole text.
                        if (A0314.Trim() == "")
                        {
                            if (strSQLUpite1 != "")
                            {
                                A0314 = getbase.GetF4(strSQLUpite1);
                            }
                            if (A0314.Trim() == "")
                            {
                                A0314 = getbase.GetF4(getTxt);
                            }
                        }
                        else
                        {
                            // Otherwise date ranges such as 2015.7-2018.9 and full-width colons
                            // are removed, so ：2015.7-2018.9ABC becomes ABC.
                            A0314 = Regex.Replace(A0314, @"[0-9]{4}\.[0-9]{1,2}\-[0-9]{4}\.[0-9]{1,2}", "").Replace("：", "");
                        }

                        // Language section: same rules as education, but the tail case is capped
                        // at 200 characters.
                        if (getInclFrom7 > 0)
                        {

                            int getInclToIndex = 1000000;

                            foreach (FlagItem MyItem in a)
                            {
                                if (MyItem.Index > getInclFrom7 && MyItem.Index < getInclToIndex)
                                {
                                    getInclToIndex = MyItem.Index;
                                }
                            }

                            if (getInclToIndex != 1000000 && getInclToIndex - getInclFrom7 - getContent7.Length < getTxtReal.Length)
                            {
                                strSQLUpite2 = getTxtReal.Substring(getInclFrom7 + getContent7.Length, getInclToIndex - getInclFrom7 - getContent7.Length).Replace("'", "''");
                            }
                            else if (getInclToIndex == 1000000)
                            {
                                strSQLUpite2 = getTxt.Substring(getInclFrom7 + getContent7.Length, getTxt.Length - getInclFrom7 - getContent7.Length);

                                if (strSQLUpite2.Length > 200)
                                {
                                    strSQLUpite2 = strSQLUpite2.Substring(0, 200);
                                }

                                strSQLUpite2 = strSQLUpite2.Replace("'", "''");
                            }
                        }

                        // The start-of-work value comes from the work section only.
                        if (strSQLUpite1.Trim() != "")
                        {
                            A0201 = getbase.GetBeginWorkYearForBZ(strSQLUpite1);
                        }

                        // The update fills what the insert left empty. A0209 gets the
                        // company/department from Get51jobA0206, A0125 gets the new ID, and A0110,
                        // F1 and F2 hold the education, work and language text.
                        strSQLC = "update ZPResumeInfo set A0209='" + A0219.Replace("'", "''") + "',A0125='" + getInt.ToString() + "',A0201='" + A0201 + "',A0110='" + strSQLUpite + "',";

                        strSQLC += "F1='" + strSQLUpite1 + "',F2='" + strSQLUpite2 + "',F4='" + A0314 + "',A0203='" + A0203 + "',A02031='" + A02031 + "',A0204='" + A0204 + "' where ID=" + getInt.ToString();

                        // In the same batch, any existing ZPResumeInfo_3 row for this ID is
                        // deleted before the full text is added.
                        strSql = strSQLC + " delete from ZPResumeInfo_3 where ResumeID=" + getInt.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + getInt.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                        th1.ExecuteNonQuery(strSql);

                        #endregion

                    }
                    catch (Exception)
                    {

                    }


                    // The row already exists at this point, so the method reports success even if
                    // the update batch failed.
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
        /// 获得基本信息
        /// </summary>
        /// <param name="sourceHtml"></param>
        /// <param name="getTxt"></param>
        public bool GetBaseInfo(string sourceHtml, string getTxt, string getUser, string MessageID, string ResumeName, string subject, string Date)
        {
            // Same flow as the other overload, with these differences: it also stores MessageID,
            // ResumeName and the given date, the duplicate check omits email, and A0206 comes from
            // the work section. An empty or unparsable Date makes the insert phase return false.
            GetBaseInfo getbase = new GetBaseInfo();

            string strSQLT = "";

            string strSQLC = "";
            //性别
            string A0102 = "";
            //姓名
            string A0101 = "";
            //出生日期
            string A0104 = "";
            //婚姻状况
            string A0103 = "";
            //户口
            string A0117 = "";
            //现居住地
            string A0122 = "";
            //手机
            string F14 = "";

            string strCurDate = "";

            string A0116 = "";
            //邮箱
            string F13 = "";

            // This name helper also receives the subject.
            A0101 = getbase.getNameForZhaoPin(sourceHtml, getTxt, subject);

            string zp01 = "";

            string getInclMan = "男";
            string getInclWoman = "女";
            int intMan = getbase.GetMatchIndex(getInclMan, getTxt);
            int intWoman = getbase.GetMatchIndex(getInclWoman, getTxt);

            if (intMan > 0 && intWoman == -1)
            {
                A0102 = getInclMan;
            }
            else if (intWoman > 0 && intMan == -1)
            {
                A0102 = getInclWoman;
            }
            else if (intMan != -1 && intWoman != -1 && intMan < intWoman)
            {
                A0102 = "男";
            }
            else if (intMan != -1 && intWoman != -1 && intWoman < intMan)
            {
                A0102 = "女";
            }

            string getInclUnmarried = "未婚";
            string getInclMarried = "已婚";
            string getInclSecret = "保密";
            int intUnmarried = getbase.GetMatchIndex(getInclUnmarried, getTxt);
            int intMarried = getbase.GetMatchIndex(getInclMarried, getTxt);
            int intSecret = getbase.GetMatchIndex(getInclSecret, getTxt);

            if (intUnmarried > 0)
            {
                A0103 = getInclUnmarried;
            }
            else if (intMarried > 0)
            {
                A0103 = getInclMarried;
            }
            else if (intSecret > 0)
            {
                A0103 = getInclSecret;
            }

            A0104 = getbase.getBirthForZhiLian(getTxt);

            if (A0104.Trim() == "")
            {

                A0104 = getbase.getBirthForZhiLianNew(getTxt);

            }


            MyHRDAL.THRDAL th = new THRDAL();

            string firstSQL = "";

            // Duplicate check on name, gender, birth date and subject only, made before email and
            // phone are read.
            int getSameResumeID = AnalyMain.CheckSameResumeBy_A0101_A0102_A0103_Condition(A0101, A0102, A0104, subject);

            if (getSameResumeID > 0)
            {
                SameResume = true;
                SameResumeID = getSameResumeID;

                return true;
            }

            F13 = getZhaoPinEmail(getTxt).ToString();

            if (F13.Trim() == "")
            {

                F13 = getbase.getEmail(sourceHtml).ToString();
            }

            // Only the .comC suffix is trimmed here.
            F13 = F13.Replace(".comC", ".com");

            // Same phone cascade and order as the other overload.
            F14 = GetphoneZhaoPin1(getTxt);

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin3(getTxt);
            }

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin4(getTxt);
            }

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin2(getTxt);
            }

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin(sourceHtml);
            }

            if (F14.Trim() == "")
            {
                F14 = GetphoneZhaoPin(getTxt);
            }

            DateTime getToday = System.DateTime.Now;
            strCurDate = getToday.ToString("yyyy-MM-dd HH:mm:ss");

            string getInclLocation = "现居住于";
            int intLocation = getbase.GetMatchIndex(getInclLocation, getTxt);

            if (intLocation > 0)
            {
                A0122 = getTxt.Substring(intLocation + getInclLocation.Length, Math.Min(2, getTxt.Length - intLocation - getInclLocation.Length)).Trim();
            }
            else
            {
                getInclLocation = "现居住地：";
                intLocation = getbase.GetMatchIndex(getInclLocation, getTxt);

                if (intLocation > 0)
                {
                    A0122 = getTxt.Substring(intLocation + getInclLocation.Length, Math.Min(2, getTxt.Length - intLocation - getInclLocation.Length)).Trim();
                }
            }

            string getInclHukou = "户口：";
            int intHukou = getbase.GetMatchIndex(getInclHukou, getTxt);

            if (intHukou > 0)
            {
                A0117 = getTxt.Substring(intHukou + getInclHukou.Length, Math.Min(2, getTxt.Length - intHukou - getInclHukou.Length)).Trim();
            }

            string F12 = "";

            string getInclXueLi = "教育经历";

            F12 = getbase.getXueLi(getTxt, getInclXueLi);

            strSQLT = "'" + SqlEscape(A0101) + "','" + A0102 + "','" + A0103 + "','" + SqlEscape(A0104) + "','" + F14 + "','" + strCurDate + "'";
            strSQLT += ",'" + A0116 + "','" + SqlEscape(A0122) + "','" + SqlEscape(A0117) + "','" + SqlEscape(F13) + "'";
            strSQLT += ",'" + zp01 + "','" + SqlEscape(F12) + "'";

            string strCond = "";


            // The heading list lacks the applied-organization and work-place labels, so the
            // expected area ends at the next expectation heading.
            System.Collections.ArrayList a = new System.Collections.ArrayList();

            string A02051 = "期望工作性质";

            string A0601 = "期望从事职业";

            string F4 = "期望从事行业";

            // 期望工作地区
            string InclFrom = "期望工作地区";

            // 期望月薪
            string getInclWage = "期望月薪";

            // 目前状况
            string getHasJob = "目前状况";

            string A0201 = "";

            string A0204 = "";

            string A0203 = "";

            string A0202 = "";

            int intWorkShiftType = getbase.GetMatchIndex(A02051, getTxt);

            a.Add(new FlagItem(intWorkShiftType, A02051));

            int intWorkJob = getbase.GetMatchIndex(A0601, getTxt);

            a.Add(new FlagItem(intWorkJob, A0601));

            int intWorkType = getbase.GetMatchIndex(F4, getTxt);

            a.Add(new FlagItem(intWorkType, F4));

            int InclFromPos = getbase.GetMatchIndex(InclFrom, getTxt);

            a.Add(new FlagItem(InclFromPos, InclFrom));

            int intWage = getbase.GetMatchIndex(getInclWage, getTxt);

            a.Add(new FlagItem(intWage, getInclWage));

            int getHasJobPos = getbase.GetMatchIndex(getHasJob, getTxt);

            a.Add(new FlagItem(getHasJobPos, getHasJob));

            if (InclFromPos > 0)
            {
                int getContentIndex = 1000000;

                foreach (FlagItem MyItem in a)
                {
                    if (MyItem.Index > InclFromPos && MyItem.Index < getContentIndex)
                    {
                        getContentIndex = MyItem.Index;
                    }
                }

                // As in the other overload, a missing later heading leaves A0202 empty.
                if (getContentIndex != -10000 && getTxt.Length > getContentIndex - InclFromPos - InclFrom.Length)
                {

                    A0202 = getTxt.Substring(InclFromPos + InclFrom.Length, getContentIndex - InclFromPos - InclFrom.Length).Replace("：", "").Replace(":", "");
                    if (A0202.Length > 100)
                    {
                        A0202 = A0202.Substring(0, 99);
                    }

                }
            }

            // Empty in the insert; set later from piece two of the work section.
            string A0206 = "";

            string A0221 = "";

            string a0221Cond1 = "1000元/月以下";
            string a0221Cond2 = "1000-2000元/月";
            string a0221Cond3 = "2001-4000元/月";
            string a0221Cond4 = "4001-6000元/月";
            string a0221Cond5 = "6001-8000元/月";
            string a0221Cond6 = "8001-10000元/月";
            string a0221Cond7 = "10001-15000元/月";
            string a0221Cond8 = "15000-25000元/月";
            string a0221Cond9 = "25000元/月以上";
            string a0221Cond10 = "保密";

            string[] a0221Cond = new string[]{a0221Cond1,a0221Cond2,a0221Cond3,a0221Cond4,a0221Cond5,
											 a0221Cond6,a0221Cond7,a0221Cond8,a0221Cond9,a0221Cond10};

            for (int i = 0; i < a0221Cond.Length; i++)
            {
                int getIntA0140 = getbase.GetMatchIndex(a0221Cond[i], getTxt);
                if (getIntA0140 > 0)
                {
                    A0221 = a0221Cond[i].ToString();
                    break;
                }
            }



            string A0140 = "";

            string a0140Cond2 = "1年工作经验";

            string a0140Cond3 = "2年工作经验";

            string a0140Cond4 = "3年工作经验";

            string a0140Cond5 = "4年工作经验";

            string a0140Cond6 = "5年工作经验";

            string a0140Cond7 = "6年工作经验";

            string a0140Cond8 = "7年工作经验";

            string a0140Cond9 = "8年工作经验";


            string a0140Cond10 = "9年工作经验";


            string a0140Cond11 = "10年工作经验";

            string a0140Cond12 = "15年工作经验";

            string a0140Cond13 = "20年工作经验";

            string a0140Cond14 = "25年工作经验";

            string a0140Cond15 = "30年工作经验";

            string a0140Cond16 = "11年工作经验";

            string a0140Cond17 = "12年工作经验";

            string a0140Cond18 = "13年工作经验";

            string[] a0140Cond = new string[]{
											 a0140Cond16,a0140Cond17,a0140Cond18,
											 a0140Cond2,a0140Cond3,a0140Cond4,
											 a0140Cond5,a0140Cond6,a0140Cond7,
											 a0140Cond8,a0140Cond9,a0140Cond10,a0140Cond11,
											 a0140Cond12,a0140Cond13,a0140Cond14,
											 a0140Cond15};
            // Same order rule: 11 to 13 years are tested before the shorter phrases contained in
            // them.
            for (int i = 0; i < a0140Cond.Length; i++)
            {
                int getIntA0140 = getbase.GetMatchIndex(a0140Cond[i].ToString(), getTxt);
                if (getIntA0140 > 0)
                {
                    A0140 = a0140Cond[i].Trim().ToString();
                    break;
                }
            }

            if (A0140 == "")
            {

                string A01401Cond1 = "在读学生";

                string A01401Cond2 = "应届毕业生";

                string A01401Cond3 = "一年以上";

                string A01401Cond4 = "二年以上";

                string A01401Cond5 = "三年以上";

                string A01401Cond6 = "五年以上";

                string A01401Cond7 = "八年以上";

                string A01401Cond8 = "十年以上";

                string A01401Cond9 = "两年以下";

                string[] A01401Cond = new string[]{A01401Cond1,A01401Cond2,A01401Cond3,A01401Cond4,
											    A01401Cond5,A01401Cond6,A01401Cond7,A01401Cond8,
											    A01401Cond9};

                for (int i = 0; i < A01401Cond.Length; i++)
                {
                    int getIntA0140 = getbase.GetMatchIndex(A01401Cond[i].ToString(), getTxt);
                    if (getIntA0140 > 0)
                    {
                        A0140 = A01401Cond[i].Trim().ToString();
                        break;
                    }
                }
            }


            try
            {


                MyHRDAL.THRDAL th1 = new THRDAL();

                string getOpration = "";

                getOpration = getUser;


                // The work values and A0206 are still empty here; the update below fills them.
                strSQLC = "'" + A0201 + "','" + A0204 + "','" + A0203 + "','" + SqlEscape(A0202) + "','" + A0221 + "','" + A0206 + "'";

                strCond = strSQLC + "," + strSQLT + ",'" + SqlEscape(getOpration) + "','" + SqlEscape(getOpration) + "'";

                string strValue = "";

                string strSQL = "A0201,A0204,A0203,A0202,A0205,A0206";

                strSQL += ",A0101,A0102,A0105,A0103,A0118,A0117,A0116,A0112,A0111,A0122,A0125,A0124,OPName,";

                // 25 columns paired by position: 6 work values, 12 base values, 2 operator names,
                // then MessageID, ResumeName (into A0123), subject and the date twice.
                strSQL += "RKName,MessageID,A0123,subject,OPDate,RKDate";

                strValue = "insert into ZPResumeInfo(" + strSQL;
                strValue += ") values(" + strCond;
                strValue += ",'" + SqlEscape(MessageID) + "','" + SqlEscape(ResumeName) + "','" + SqlEscape(subject) + "','";
                // Date is parsed once per timestamp column; a failure throws into the outer catch
                // and returns false.
                strValue += Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','";
                strValue += Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss");
                strValue += "'); select @@IDentity";

                // As before, a null identity result makes the method return false.
                object getInt = th1.ExecuteScalar(strValue);

                if (getInt != null)
                {
                    try
                    {

                        #region 模块化
                        string getContent1 = "求职意向";

                        string getContent2 = "自我评价";

                        string getContent3 = "工作经历";

                        string getContent4 = "项目经验";

                        string getContent5 = "教育经历";

                        string getContent6 = "证书";

                        string getContent7 = "语言能力";

                        string getContent8 = "IT技能";

                        string getContent9 = "培训经历";

                        string getContent10 = "专业技能";

                        string getContent11 = "特长职业目标";

                        string getContent12 = "在校情况";

                        string getContent13 = "实践经验";

                        string strSql = "";

                        a = new System.Collections.ArrayList();

                        int getInclFrom1 = getbase.GetMatchIndex(getContent1, getTxt);

                        a.Add(new FlagItem(getInclFrom1, getContent1));



                        int getInclFrom2 = -1;

                        int getInclFrom3 = -1;

                        int getInclFrom4 = -1;

                        int getInclFrom5 = -1;

                        int getInclFrom6 = -1;

                        int getInclFrom7 = -1;

                        int getInclFrom8 = -1;

                        string getTxtReal = "";

                        getTxtReal = getTxt;

                        getInclFrom2 = getbase.GetMatchIndex(getContent2, getTxtReal);

                        a.Add(new FlagItem(getInclFrom2, getContent2));

                        getInclFrom3 = getbase.GetMatchIndex(getContent3, getTxtReal);

                        a.Add(new FlagItem(getInclFrom3, getContent3));

                        getInclFrom4 = getbase.GetMatchIndex(getContent4, getTxtReal);

                        a.Add(new FlagItem(getInclFrom4, getContent4));

                        getInclFrom5 = getbase.GetMatchIndex(getContent5, getTxtReal);

                        a.Add(new FlagItem(getInclFrom5, getContent5));

                        getInclFrom6 = getbase.GetMatchIndex(getContent6, getTxtReal);

                        a.Add(new FlagItem(getInclFrom6, getContent6));

                        getInclFrom7 = getbase.GetMatchIndex(getContent7, getTxtReal);

                        a.Add(new FlagItem(getInclFrom7, getContent7));

                        getInclFrom8 = getbase.GetMatchIndex(getContent8, getTxtReal);

                        a.Add(new FlagItem(getInclFrom8, getContent8));

                        int getInclFrom9 = getbase.GetMatchIndex(getContent9, getTxtReal);

                        a.Add(new FlagItem(getInclFrom9, getContent9));

                        int getInclFrom10 = getbase.GetMatchIndex(getContent10, getTxtReal);

                        a.Add(new FlagItem(getInclFrom10, getContent10));

                        int getInclFrom11 = getbase.GetMatchIndex(getContent11, getTxtReal);

                        a.Add(new FlagItem(getInclFrom11, getContent11));

                        int getInclFrom12 = getbase.GetMatchIndex(getContent12, getTxtReal);

                        a.Add(new FlagItem(getInclFrom12, getContent12));

                        int getInclFrom13 = getbase.GetMatchIndex(getContent13, getTxtReal);

                        a.Add(new FlagItem(getInclFrom13, getContent13));

                        //--------------------

                        string strSQLUpite = "";

                        string strSQLUpite1 = "";

                        string strSQLUpite2 = "";

                        string A0314 = "";

                        string A02031 = "";

                        // Education section, with the same 400-character tail cap as the other
                        // overload.
                        if (getInclFrom5 > 0)
                        {

                            int getInclToIndex = 1000000;

                            foreach (FlagItem MyItem in a)
                            {
                                if (MyItem.Index > getInclFrom5 && MyItem.Index < getInclToIndex)
                                {
                                    getInclToIndex = MyItem.Index;
                                }
                            }

                            if (getInclToIndex != 1000000 && getInclToIndex - getInclFrom5 - getContent5.Length < getTxtReal.Length)
                            {
                                strSQLUpite = getTxtReal.Substring(getInclFrom5 + getContent5.Length, getInclToIndex - getInclFrom5 - getContent5.Length).Replace("'", "''");
                            }
                            else if (getInclToIndex == 1000000)
                            {
                                strSQLUpite = getTxt.Substring(getInclFrom5 + getContent5.Length, getTxt.Length - getInclFrom5 - getContent5.Length);

                                if (strSQLUpite.Length > 400)
                                {
                                    strSQLUpite = strSQLUpite.Substring(0, 400);
                                }

                                strSQLUpite = strSQLUpite.Replace("'", "''");
                            }
                        }

                        if (getInclFrom3 > 0)
                        {


                            int getInclToIndex = 1000000;

                            foreach (FlagItem MyItem in a)
                            {
                                if (MyItem.Index > getInclFrom3 && MyItem.Index < getInclToIndex)
                                {
                                    getInclToIndex = MyItem.Index;
                                }
                            }

                            if (getInclToIndex != 1000000 && getInclToIndex - getInclFrom3 - getContent3.Length < getTxtReal.Length)
                            {
                                // Unlike the other overload, the work section is not trimmed here,
                                // so any leading whitespace stays in F1 and in piece one.
                                strSQLUpite1 = getTxtReal.Substring(getInclFrom3 + getContent3.Length, getInclToIndex - getInclFrom3 - getContent3.Length).Replace("'", "''");
                            }




                            if (strSQLUpite1 != "")
                            {
                                string getTemp = strSQLUpite1;

                                int myIndex = getTemp.IndexOf("|");

                                if (myIndex > 0 && getTemp.Length > myIndex + 2)
                                {

                                    A0314 = getTemp.Substring(0, myIndex);

                                    // Piece one keeps what follows its last full-width colon,
                                    // colon excluded, with no 至今 fallback and no later date
                                    // cleanup. Example: 公司：ABC gives ABC.
                                    int startIndex = A0314.LastIndexOf("：");

                                    if (startIndex > 0 && startIndex < A0314.Length)
                                    {
                                        A0314 = A0314.Substring(startIndex  + 1, A0314.Length - startIndex - 1);
                                    }


                                    if (A0314.Length > 90)
                                    {
                                        A0314 = A0314.Replace("''", "'");
                                        A0314 = A0314.Substring(0, Math.Min(90, A0314.Length)).Replace("'", "''");
                                    }

                                    getTemp = getTemp.Substring(myIndex + 1, getTemp.Length - myIndex - 1);

                                    myIndex = getTemp.IndexOf("|");

                                    if (myIndex > 0 && getTemp.Length > myIndex + 2)
                                    {
                                        // Piece two goes to A0206, which the update stores.
                                        A0206 = getTemp.Substring(0, myIndex);

                                        getTemp = getTemp.Substring(myIndex + 1, getTemp.Length - myIndex - 1);

                                        myIndex = getTemp.IndexOf("|");

                                        if (myIndex > 0 && getTemp.Length > myIndex + 2)
                                        {
                                            A0203 = getTemp.Substring(0, myIndex);

                                            // Same short-or-colon rule: the third piece is
                                            // replaced by A0206.
                                            if (A0203.Length < 6 || A0203.IndexOf(":")>0)
                                            {

                                                A0203 = A0206;
                                            }


                                            A0204 = A0203;

                                            if (A0203 != "")
                                            {
                                                // Same code lookup as the other overload, using the
                                                // th created before the insert.
                                                firstSQL = "select bm0000 from bm_a0203_Find where '" + A0203 + "' like '%'+mc0000+'%'";

                                                object getInt2 = th.ExecuteScalar(firstSQL);

                                                if (!Convert.IsDBNull(getInt2) && getInt2 != null)
                                                {
                                                    A02031 = getInt2.ToString();
                                                }
                                            }
                                        }
                                    }
                                }



                            }


                        }



                        // Language section, capped at 200 characters when it is the last heading.
                        if (getInclFrom7 > 0)
                        {

                            int getInclToIndex = 1000000;

                            foreach (FlagItem MyItem in a)
                            {
                                if (MyItem.Index > getInclFrom7 && MyItem.Index < getInclToIndex)
                                {
                                    getInclToIndex = MyItem.Index;
                                }
                            }

                            if (getInclToIndex != 1000000 && getInclToIndex - getInclFrom7 - getContent7.Length < getTxtReal.Length)
                            {
                                strSQLUpite2 = getTxtReal.Substring(getInclFrom7 + getContent7.Length, getInclToIndex - getInclFrom7 - getContent7.Length).Replace("'", "''");
                            }
                            else if (getInclToIndex == 1000000)
                            {
                                strSQLUpite2 = getTxt.Substring(getInclFrom7 + getContent7.Length, getTxt.Length - getInclFrom7 - getContent7.Length);

                                if (strSQLUpite2.Length > 200)
                                {
                                    strSQLUpite2 = strSQLUpite2.Substring(0, 200);
                                }

                                strSQLUpite2 = strSQLUpite2.Replace("'", "''");
                            }
                        }

                        if (strSQLUpite1.Trim() != "")
                        {
                            A0201 = getbase.GetBeginWorkYearForBZ(strSQLUpite1);
                        }

                        // Same update as the other overload, without A0209 and with A0206 added;
                        // A0314 is written without the GetF4 fallback.
                        strSQLC = "update ZPResumeInfo set A0125='" + getInt.ToString() + "',A0201='" + A0201 + "',A0110='" + strSQLUpite + "',F1='" + strSQLUpite1 + "',";
                        strSQLC += "F2='" + strSQLUpite2 + "',F4='" + A0314 + "',A0203='" + A0203 + "',A02031='" + A02031 + "',";
                        strSQLC += "A0206='" + A0206 + "',A0204='" + A0204 + "' where ID=" + getInt.ToString();

                        strSql = strSQLC + " delete from ZPResumeInfo_3 where ResumeID=" + getInt.ToString() + " insert into ZPResumeInfo_3 (ResumeID,Content) values (" + getInt.ToString() + ",'" + getTxt.Replace("'", "''") + "')";
                        th1.ExecuteNonQuery(strSql);

                        #endregion

                    }
                    catch (Exception)
                    {

                    }


                    // Success is reported once the row exists, whether or not the update batch
                    // succeeded.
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
        /// Last-resort phone: the first run of 11 digits starting with 1 followed by 3, 5, 6, 7 or
        /// 8, with no label needed. Empty when none is found.
        /// </summary>
        private string GetphoneZhaoPin(string getTxt)
        {
            ClearHtml ch = new ClearHtml();

            Regex r = new Regex(@"1[35678]{1}[0-9]{9}");
            return r.Match(getTxt).Groups[0].Value.Replace("(", "");
        }

        /// <summary>
        /// A number directly followed by 手机 in half- or full-width parentheses; the label and
        /// parentheses are removed, leaving the 11 digits.
        /// </summary>
        private string GetphoneZhaoPin1(string getTxt)
        {
            ClearHtml ch = new ClearHtml();

            Regex r = new Regex(@"1[35678]{1}[0-9]{9}[\(（]{1}手机[\)）]{1}");
            return r.Match(getTxt).Groups[0].Value.Replace("(", "").Replace(")", "").Replace("（", "").Replace("）", "").Replace("手机", "");
        }

        /// <summary>
        /// Same as the 手机 form, with the English label Mobile.
        /// </summary>
        private string GetphoneZhaoPin2(string getTxt)
        {
            ClearHtml ch = new ClearHtml();

            Regex r = new Regex(@"1[35678]{1}[0-9]{9}[\(（]{1}Mobile[\)）]{1}");
            return r.Match(getTxt).Groups[0].Value.Replace("(", "").Replace(")", "").Replace("（", "").Replace("）", "").Replace("Mobile", "");
        }

        /// <summary>
        /// A number directly followed by the E-mail label; the label is removed.
        /// </summary>
        private string GetphoneZhaoPin3(string getTxt)
        {
            ClearHtml ch = new ClearHtml();

            Regex r = new Regex(@"1[35678]{1}[0-9]{9}E-mail");
            return r.Match(getTxt).Groups[0].Value.Replace("E-mail", "");
        }

        /// <summary>
        /// A number after 手机 and a half- or full-width colon; the label and colon are removed.
        /// </summary>
        private string GetphoneZhaoPin4(string getTxt)
        {
            ClearHtml ch = new ClearHtml();

            Regex r = new Regex(@"手机[:：]{1}1[35678]{1}[0-9]{9}");
            return r.Match(getTxt).Groups[0].Value.Replace("手机", "").Replace(":", "").Replace("：", "");
        }

        public string getZhaoPinEmail(string html)
        {


            // Address after the literal E-mail: label with at most one space. The domain is dotted
            // labels or a bracketed dotted number, ending in 2–4 letters or 1–3 digits. The letter
            // range is what lets one extra letter stick to .com.
            Regex r = new Regex(@"E-mail:[ ]{0,1}([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([A-Za-z0-9-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)");

            // The label is removed and the result trimmed; empty when nothing matches.
            return Regex.Replace(r.Match(html).Groups[0].Value, "E-mail:", "").Trim();
        }


        public string parsehtml(string html)
        {
            // Strips tags first, then CR, LF, tabs, &nbsp;, brace blocks such as {...}, spaces,
            // full-width spaces, one private-use character and the 【 】 brackets. Example:
            // <b>公司</b> |【销售】 becomes 公司|销售.
            return Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(html, "<[^>]*>", ""), @"\r", ""), @"\n", ""), @"\t", ""), "&nbsp;", ""), "{[^}]*}", ""), " ", ""), "\u3000", ""), "\uE5E5", ""), "【", ""), "】", "");
        }


        private static string SqlEscape(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal and turns null into an
            // empty string, so callers need no null check.
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}
