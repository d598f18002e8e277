/*
 * Pulls candidate details out of one resume, given both as HTML and as pipe-separated plain text,
 * and saves them to the database. Fields are found by locating known Chinese labels and headings
 * and slicing the text from a label to the nearest label after it, with a chain of
 * regular-expression fallbacks when a label is missing. Both GetBaseInfo overloads follow the same
 * path: collect label positions, derive name, sex, birth, email and phone, ask AnalyMain whether
 * the resume is already stored, insert one ZPResumeInfo row and read back its identity, then fill
 * long text sections through a parameterized update and store the full text in ZPResumeInfo_3.
 * Each insert's column list and its quoted values must stay aligned by position. The
 * duplicate-check result is left in the public SameResume and SameResumeID fields.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using MyHRDAL;
using System.Data;
using System.Data.SqlClient;
namespace TelleLia.Resume.RecAnaly
{
    /// <summary>
    /// Besides the two duplicate-check fields it holds no state; each call creates its own helpers,
    /// label lists and data-access objects.
    /// </summary>
    public  class chinaHrResumeAnaly
    {
        /// <summary>
        /// Either GetBaseInfo overload sets this to true when AnalyMain reports an existing resume.
        /// Nothing in this class sets it back to false, so an instance reused after a duplicate
        /// keeps reporting one.
        /// </summary>
        public bool SameResume = false;
        /// <summary>
        /// Holds the positive id returned by the duplicate check. It keeps its last value until
        /// another duplicate is found.
        /// </summary>
        public int SameResumeID = 0;
        /// <summary>
        /// Parses one resume and stores it. Returns true when a duplicate is found or when the row
        /// is inserted, and false when the insert yields no id or throws. getTxt is the plain text
        /// that every label search runs on. sourceHtml is used only by the heading, name-tag and
        /// birth-date fallbacks and by one phone search. getSubject feeds the duplicate check, the
        /// name fallback and the subject column. Failures in the follow-up update are swallowed
        /// after a successful insert, so true does not mean every field was filled.
        /// </summary>
        public bool GetBaseInfo(string sourceHtml, string getTxt, string getUser,
              string getSubject,   string getDate)
        {
            // GetBaseInfo supplies the label searches and field extractors used throughout, and
            // ClearHtml strips markup. Both are created fresh on every call.
            GetBaseInfo _GetBaseInfo = new GetBaseInfo();
            ClearHtml _ClearHtml = new ClearHtml();

            // This is filled only inside the 所属行业： branch further down and is stored in column
            // A0206.
            string move_jl_info = "";
            string _A0117 = "";

            // Matches a run of four pipe-separated fields; where it starts later marks the point a
            // phone search in the text begins. An unsuccessful Match reports Index 0, which is why
            // the later check requires a value above zero.
            Regex _Phone = new Regex(@"\|[\u4e00-\u9fa5,·,:,：,.,（,）,\-,0-9,A-Z]+\|[\u4e00-\u9fa5,·,0-9]+\|[\u4e00-\u9fa5,·,0-9,A-Z]+\|[\u4e00-\u9fa5,·,0-9]{2}");
            int SearchPhoneIndex = _Phone.Match(getTxt).Groups[0].Index;
            string flag_nan = "男";
            string flag_nv = "女";

            // Sex follows where 男 and 女 occur. If only one form is found above position zero, that
            // form wins; if both occur, the earlier one wins. For example, 女 at 12 and 男 at 30
            // gives 女. If neither appears, or only one appears and it sits at position zero, sex
            // stays empty.
            int index_nan = _GetBaseInfo.GetMatchIndex(flag_nan, getTxt);
            int index_nv = _GetBaseInfo.GetMatchIndex(flag_nv, getTxt);
            string sex = "";
            if (index_nan > 0 && index_nv == -1)
            {
                sex = flag_nan;
            }

            else if (index_nv > 0 && index_nan == -1)
            {
                sex = flag_nv;
            }

            else if (index_nan != -1 && index_nv != -1 && index_nan < index_nv)
            {
                sex = "男";
            }

            else if (index_nan != -1 && index_nv != -1 && index_nv < index_nan)
            {
                sex = "女";
            }

            // arr collects every label with its position, whether it was found or not. Each field
            // below is read as the text between its own label and the smallest arr position
            // greater than it. Adding or removing a label here therefore moves the end of every
            // neighbouring field.
            ArrayList arr = new ArrayList();

            // The flag_ strings are headings without a colon and the key_ strings are field labels
            // ending in a full-width colon. Both kinds go into arr only to serve as field
            // boundaries.
            string flag_job_goal = "职业概况/求职意向";
            string flag_Current_Industry = "现从事行业";
            string flag_Current_profession = "现从事职业";

            string flag_Current_Level = "现职位级别";
            string flag_Expected_salary = "期望薪水";
            string flag_salary = "目前薪水";

            string flag_Expected_Industry = "期望从事行业";
            string flag_Expected_profession = "期望从事职业";
            string flag_Expected_job_nature = "期望工作性质";

            string flag_Expected_Location = "期望工作地区";
            string flag_Days_To_Work = "到岗时间";
            string flag_haiWait_exper = "海外工作经历";

            string flag_experience = "工作经验";

            string key_industry = "所属行业：";
            string key_pos_cate = "职位类别：";
            string key_pos = "职位级别：";
            string key_cate = "公司性质：";
            string key_work_addr = "工作地点：";
            string key_work_class = "工作性质：";
            string key_phone = "手机：";
            string key_email = "电子邮箱：";

            string key_curr_address = "现居住城市：";
            string key_birth = "出生日期：";
            string key_age = "年龄：";
            string key_work_info = "工作职责和业绩：";
            string key_curr_live = "目前居住地：";
            string key_work_years = "工作年限：";

            #region
            int index_job_goal = _GetBaseInfo.GetMatchIndex(flag_job_goal, getTxt);
            arr.Add(new FlagItem(index_job_goal, flag_job_goal));

            int index_Current_Industry = _GetBaseInfo.GetMatchIndex(flag_Current_Industry, getTxt);
            arr.Add(new FlagItem(index_Current_Industry, flag_Current_Industry));

            int index_Current_profession = _GetBaseInfo.GetMatchIndex(flag_Current_profession, getTxt);
            arr.Add(new FlagItem(index_Current_profession, flag_Current_profession));

            int index_Current_Level = _GetBaseInfo.GetMatchIndex(flag_Current_Level, getTxt);
            arr.Add(new FlagItem(index_Current_Level, flag_Current_Level));

            int index_Expected_salary = _GetBaseInfo.GetMatchIndex(flag_Expected_salary, getTxt);
            arr.Add(new FlagItem(index_Expected_salary, flag_Expected_salary));

            int index_salary = _GetBaseInfo.GetMatchIndex(flag_salary, getTxt);
            arr.Add(new FlagItem(index_salary, flag_salary));

            int index_Expected_Industry = _GetBaseInfo.GetMatchIndex(flag_Expected_Industry, getTxt);
            arr.Add(new FlagItem(index_Expected_Industry, flag_Expected_Industry));

            int index_Expected_profession = _GetBaseInfo.GetMatchIndex(flag_Expected_profession, getTxt);
            arr.Add(new FlagItem(index_Expected_profession, flag_Expected_profession));

            int index_Expected_job_nature = _GetBaseInfo.GetMatchIndex(flag_Expected_job_nature, getTxt);
            arr.Add(new FlagItem(index_Expected_job_nature, flag_Expected_job_nature));

            int index_Expected_Location = _GetBaseInfo.GetMatchIndex(flag_Expected_Location, getTxt);
            arr.Add(new FlagItem(index_Expected_Location, flag_Expected_Location));

            int index_Days_To_Work = _GetBaseInfo.GetMatchIndex(flag_Days_To_Work, getTxt);
            arr.Add(new FlagItem(index_Days_To_Work, flag_Days_To_Work));

            int index_haiWait_exper = _GetBaseInfo.GetMatchIndex(flag_haiWait_exper, getTxt);
            arr.Add(new FlagItem(index_haiWait_exper, flag_haiWait_exper));

            // Looks for a date range such as 2005年3月-2008年6月. When one is found above position
            // zero, the experience heading is the last 工作经验 before it, so a mention of the word
            // further down the text does not count.
            int index_bir = _GetBaseInfo.GetMatchIndex(@"\d{4}[年./-]{1}\d{1,2}[月]{0,1}[-～至—]{1,2}\d{4}[年./-]{1}\d{1,2}[月]{0,1}", getTxt);
            int index_experienc1e = -1;
            if (index_bir > 0)
            {
                index_experienc1e = getTxt.Substring(0, index_bir).LastIndexOf(flag_experience);
            }

            // If there is no date range, or no 工作经验 before it, the last 工作经验 anywhere in the text
            // is used. The value stays -1 when the word is absent.
            if (index_experienc1e == -1)
            {
                index_experienc1e = getTxt.LastIndexOf(flag_experience);
            }
            arr.Add(new FlagItem(index_experienc1e, flag_experience));

            int index_industry = _GetBaseInfo.GetMatchIndex(key_industry, getTxt);
            arr.Add(new FlagItem(index_industry, key_industry));

            int index_pos_cate = _GetBaseInfo.GetMatchIndex(key_pos_cate, getTxt);
            arr.Add(new FlagItem(index_pos_cate, key_pos_cate));

            int index_pos = _GetBaseInfo.GetMatchIndex(key_pos, getTxt);
            arr.Add(new FlagItem(index_pos, key_pos));

            int index_cate = _GetBaseInfo.GetMatchIndex(key_cate, getTxt);
            arr.Add(new FlagItem(index_cate,key_cate));

            int index_work_addr = _GetBaseInfo.GetMatchIndex(key_work_addr, getTxt);
            arr.Add(new FlagItem(index_work_addr, key_work_addr));

            int index_work_class = _GetBaseInfo.GetMatchIndex(key_work_class, getTxt);
            arr.Add(new FlagItem(index_work_class, key_work_class));

            int index_key_phone = _GetBaseInfo.GetMatchIndex(key_phone, getTxt);
            arr.Add(new FlagItem(index_key_phone, key_phone));

            int index_key_email = _GetBaseInfo.GetMatchIndex(key_email, getTxt);
            arr.Add(new FlagItem(index_key_email, key_email));

            int index_key_curr_address = _GetBaseInfo.GetMatchIndex(key_curr_address, getTxt);
            arr.Add(new FlagItem(index_key_curr_address, key_curr_address));

            int index_key_birth = _GetBaseInfo.GetMatchIndex(key_birth, getTxt);
            arr.Add(new FlagItem(index_key_birth,key_birth));

            int index_key_age = _GetBaseInfo.GetMatchIndex(key_age, getTxt);
            arr.Add(new FlagItem(index_key_age,key_age));

            int index_key_work_info = _GetBaseInfo.GetMatchIndex(key_work_info, getTxt);
            arr.Add(new FlagItem(index_key_work_info, key_work_info));

            int index_key_curr_live = _GetBaseInfo.GetMatchIndex(key_curr_live, getTxt);
            arr.Add(new FlagItem(index_key_curr_live, key_curr_live));

            int index_key_work_years = _GetBaseInfo.GetMatchIndex(key_work_years, getTxt);
            arr.Add(new FlagItem(index_key_work_years, key_work_years));
            #endregion
            // A0101_ keeps the whole "name(sex/age)" match when one of the bracket patterns below
            // supplies the name, so that the age can serve as a birth fallback later. A0101_0
            // holds the name itself.
            string A0101_ = "";

            string A0101_0 = "";
            // The first name source is an H1 or H2 heading in the HTML up to a span. At each
            // position the alternatives are tried in order, and .* is greedy within one line, so
            // the match runs to the last span on that line.
            Regex _shouji2 = new Regex(@"<H1>.*<SPAN class=bas>|<H1>.*<SPAN|<h1>.*<span class=bas>|<h1>.*<span|<H2>.*<SPAN class=bas>|<H2>.*<SPAN|<h2>.*<span class=bas>|<h2>.*<span");
            A0101_0 = _shouji2.Match(sourceHtml).Groups[0].Value;
            // When no heading matched, looser patterns that allow attributes inside the tag are
            // tried. If those also fail, any H1 with a style attribute is taken up to the end of
            // its line.
            if (A0101_0.Trim() == "")
            {
                Regex _shouji3 = new Regex(@"<H1.*<SPAN class=bas>|<H1.*<SPAN|<h1>.*<span class=bas>|<h1.*<span|<H2.*<SPAN class=bas>|<H2>.*<SPAN|<h2.*<span class=bas>|<h2.*<span");
                A0101_0 = _shouji3.Match(sourceHtml).Groups[0].Value;
                if (A0101_0.Trim() == "")
                {
                    Regex _shouji4 = new Regex(@"<H1 style=.*|<h1 style=.*");
                    A0101_0 = _shouji4.Match(sourceHtml).Groups[0].Value;
                }
            }
            // The heading is converted to text by parsehtml, carriage returns are removed, the
            // result is upper-cased and any leftover "<SPAN" is dropped. Upper-casing also changes
            // any Latin letters in the name.
            A0101_0 = Regex.Replace(_ClearHtml.parsehtml(A0101_0), @"\r", "").ToUpper().Replace("<SPAN", "");

            // A result longer than 40 characters is treated like an empty one and replaced by the
            // fallbacks below.
            if (A0101_0.Length > 40 || A0101_0.Trim() == "")
            {
               // The second source is a <name> element whose line holds two or three Chinese
               // characters. The match requires CRLF line breaks and leading spaces exactly as
               // written.
               Regex _shouji5 = new Regex(@"<name>\r\n[ ]+[\u4e00-\u9fa5]{2,3}\r\n</name>");
                A0101_0= _shouji5.Match(sourceHtml).Groups[0].Value;
                if (A0101_0.Trim() == "")
                {
                  // The third source is two or three Chinese characters directly before 性别：男 or
                  // 性别：女 in the text. The leftmost match wins, so "北京张三性别：男" yields "京张三", and the
                  // rule below then drops the leading 京 to leave "张三".
                  Regex _shouji7 = new Regex(@"[\u4e00-\u9fa5]{2,3}性别：[男女]{1}");
                    A0101_0=_shouji7.Match(getTxt).Groups[0].Value;
                  if (A0101_0.Trim() != "")
                  {
                     A0101_0=A0101_0.Substring(0,A0101_0.IndexOf("性别："));
                     // The first character is removed only when it is 海, 京 or 州 and the result has
                     // more than two characters, so a two-character name is never shortened.
                     if (A0101_0.Length>2 && (A0101_0.Substring(0,1)=="海" || A0101_0.Substring(0,1)=="京" || A0101_0.Substring(0,1)=="州"))
                     {
                       A0101_0=A0101_0.Substring(1,A0101_0.Length-1);
                     }
                   }
                   else
                   {
                     // The fourth source is a run of Latin letters before 性别：, cut to at most 20
                     // characters.
                     Regex _shouji6 = new Regex(@"[a-zA-Z]+性别：[男女]{1}");
                       A0101_0=_shouji6.Match(getTxt).Groups[0].Value;
                     if (A0101_0.Trim() != "")
                     {
                         A0101_0=A0101_0.Substring(0,A0101_0.IndexOf("性别："));
                         if (A0101_0.Length>20)
                         {
                             A0101_0=A0101_0.Substring(0,20);
                         }
                     }
                   }
                }
                else
                {
                 // A <name> match is reduced to the bare characters by removing the tags, the CRLF
                 // pairs and every space.
                 A0101_0=A0101_0.Replace("<name>","").Replace("\r\n","").Replace(" ","").Replace("</name>","");
                }
            }
            if (A0101_0.Trim() == "")
            {
                // When every earlier source fails, the text is searched for a name followed by a
                // bracketed sex and age. ASCII or full-width brackets are accepted, with an
                // optional slash or comma, for example 李四（男/28岁）.
                Regex _shouji8 = new Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}[男女]{1}[/,]{0,1}[0-9]{2}岁[\)）]{1}");
                //对于不规则的匹配值 设定为名字为2～3位
                A0101_0=_shouji8.Match(getTxt).Groups[0].Value;
                if (A0101_0.Trim() != "")
                {
                    A0101_ = A0101_0;
                        // The name is cut at the full-width bracket if there is one, otherwise at
                        // the ASCII one. A0101_ keeps the full match so its age can be used later.
                        if (A0101_0.IndexOf("（") > 0)
                        {
                            A0101_0=A0101_0.Substring(0, A0101_0.IndexOf("（"));
                        }
                        else if (A0101_0.IndexOf("(") > 0)
                        {
                            A0101_0=A0101_0.Substring(0, A0101_0.IndexOf("("));
                        }
                }
                else
                {
                     // A name with a bracketed note before the gender and age bracket. The name
                     // is cut at the first bracket, ASCII or full-width.
                     Regex _shouji9 = new Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}.*[\)）]{1}[\(（]{1}[男女]{1}[,]{0,1}[0-9]{2}岁[\)）]{1}");
                     //不规则匹配值 处理名字后带括号说明的格式
                     A0101_0= _shouji9.Match(getTxt).Groups[0].Value;
                        if (A0101_0.Trim() != "")
                        {
                            A0101_ = A0101_0;
                            A0101_0=A0101_0.Substring(0, A0101_0.IndexOfAny(new char[] { '(', '（' }));
                            if (A0101_0.Length > 40)
                            {
                                A0101_0 = A0101_0.Substring(A0101_0.Length - 3, 3);
                            }
                        }
                        else
                        {
                            // The last text source is two or three Chinese characters before
                            // 简历编号：, with the label removed.
                            Regex _shouji10 = new Regex(@"[\u4e00-\u9fa5]{2,3}简历编号：");
                            A0101_0= _shouji10.Match(getTxt).Groups[0].Value;
                            if (A0101_0.Trim() != "")
                            {
                                A0101_0=A0101_0.Replace("简历编号：", "");
                            }
                        }
                }
            }
            if (A0101_0.Trim() == "")
            {
                // With no name found in the content, the subject is lower-cased and stripped of
                // ".doc". It is used only when exactly two or three characters remain: "王五.doc"
                // becomes "王五", while "简历-王五.doc" leaves five characters and is ignored.
                string subjectName = getSubject.ToLower().Replace(".doc", "").Trim();
                if (subjectName.Length == 2 || subjectName.Length == 3)
                {
                    A0101_0 = subjectName;
                }
            }
            else if (A0101_0.Trim().ToLower() == "top" && _A0117.Trim() != "" && getSubject.ToLower().IndexOf(".doc") > 0 && _A0117.Trim() != "" && _A0117.Length > 5)
            {
                A0101_0 = _A0117.Substring(0, 3);
                if (getSubject.IndexOf(A0101_0) < 0)
                {
                    A0101_0 = _A0117.Substring(0, 2);
                    if (getSubject.IndexOf(A0101_0) < 0)
                    {
                        A0101_0 = getSubject.Replace(".doc", "");
                    }
                }
            }

            A0101_0 = A0101_0.Trim();
            // A leading 日 is dropped when the trimmed name is longer than two characters, so "日王五"
            // becomes "王五".
            if (A0101_0.Length > 2 && A0101_0.Substring(0, 1) == "日")
            {
                A0101_0 = A0101_0.Substring(1, A0101_0.Length - 1);
            }

            // Birth value. When 出生日期： is present, the text up to the nearest later label is taken
            // and colons are removed. A result over 20 characters keeps only its first 5.
            string A0107_day = "";
            if (index_key_birth > 0)
            {
                // 1000000 means no later label. Only arr entries past this label can lower it, and
                // entries at -1 never qualify because the label itself is above zero.
                int nextLabelIndex = 1000000;
                foreach (FlagItem it in arr)
                {
                    if (it.Index > index_key_birth && it.Index < nextLabelIndex)
                    {
                        nextLabelIndex = it.Index;
                    }
                }

                if (nextLabelIndex != 1000000)
                {
                    // Example: with 出生日期： at 100 and the nearest later label at 115, the slice
                    // starts at 105 (the label is five characters long) and is 115 - 100 - 5 = 10
                    // characters long.
                    A0107_day = getTxt.Substring(index_key_birth + key_birth.Length, nextLabelIndex - index_key_birth - key_birth.Length).Replace("：", "").Replace(":", "");
                    if (A0107_day.Length > 20)
                    {
                        A0107_day = A0107_day.Substring(0, 5);
                    }
                }
            }

            // If that gives nothing, fallbacks run in order, each only while the value is still
            // empty: getBirthChinahr on the text, then the "NN岁" age from the bracket-name match,
            // then 出生日期： with a four-digit year in the HTML, then any year.month such as 1985.03
            // in the HTML.
            if (A0107_day.Trim() == "")
            {
                A0107_day = _GetBaseInfo.getBirthChinahr(getTxt);
            }
            if (A0101_ != "" && A0107_day == "")
            {
                Regex _shouji7 = new Regex(@"[0-9]{2}岁");
                A0107_day = _shouji7.Match(A0101_).Groups[0].Value;
            }
            if (A0107_day == "" || A0107_day == null)
            {
                // In this pattern the dot between year and month is unescaped, so any single
                // character may sit there, as in 1985-3 or 1985年3. parsehtml then strips markup
                // from the match.
                Regex _shouji6 = new Regex(@"出生日期：\d{4}.\d{1,2}");
                A0107_day = _shouji6.Match(sourceHtml).Groups[0].Value.Replace("出生日期：", "");
                A0107_day = _ClearHtml.parsehtml(A0107_day);
            }

            if (A0107_day.Trim() == "")
            {
                Regex _shouji5 = new Regex(@"[1][0-9]{3}\.[0-9]{2}");
                A0107_day = _shouji5.Match(sourceHtml).Groups[0].Value;
            }
            else if (A0107_day.Trim().Length > 20)
            {
                // A value still over 20 characters is cut at its first pipe if that pipe is past
                // position zero. Otherwise it is reduced to a year.month match with a one- or
                // two-digit month, or to empty when there is none.
                int index_ = A0107_day.IndexOf("|");
                if (index_ > 0)
                {
                    A0107_day = A0107_day.Substring(0, index_);
                }
                else
                {
                    Regex _shouji8 = new Regex(@"[1][0-9]{3}\.[0-9]{2}|[1][0-9]{3}\.[0-9]{1}");
                    A0107_day = _shouji8.Match(A0107_day).Groups[0].Value;
                }
            }

            string A0187A = _GetBaseInfo.getEmail(getTxt);
            if (A0187A != "")
            {
                A0187A = A0187A.ToLower().Replace(".comm", ".com");
                if (A0187A.IndexOf("e-mail") >= 0)
                {
                    int lenk = A0187A.IndexOf("e-mail");
                    A0187A = A0187A.Substring(lenk + 6, A0187A.Length - lenk - 6);
                }
                else if (A0187A.IndexOf("电子邮件") >= 0)
                {
                    int lenk = A0187A.IndexOf("电子邮件");
                    A0187A = A0187A.Substring(lenk + 4, A0187A.Length - lenk - 4);
                }
            }



            // This data-access object is reused below for the industry-code lookup.
            THRDAL A0117DAL = new THRDAL();
            string A0117Sql = "";
          
            // The duplicate check runs on the email and subject before the phone or any other
            // field is parsed. A positive id ends the call with true, and nothing is inserted.
            int k = AnalyMain.CheckSameResumeBy_A0122(A0187A, getSubject);
            if (k > 0)
            {
                SameResume = true;
                SameResumeID = k;
                return true;
            }
            string A0105_Mobile = "";
            // The phone is read from the label slice only when both 手机： and 电子邮箱： are present and
            // the email label comes later.
            if (index_key_phone > 0 && index_key_email>0 && index_key_email>index_key_phone)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem it in arr)
                {
                    if (it.Index > index_key_phone && it.Index < nextLabelIndex)
                    {
                        nextLabelIndex = it.Index;
                    }
                }

                if (nextLabelIndex != 1000000)
                {
                    // Example: with 手机： at 50 and the next label at 67, the slice starts at 53 and
                    // is 14 characters long. Colons are removed, and a slice over 20 characters is
                    // reduced to the first mobile number inside it.
                    A0105_Mobile = getTxt.Substring(index_key_phone + key_phone.Length, nextLabelIndex - index_key_phone - key_phone.Length).Replace("：", "").Replace(":", "");
                    if (A0105_Mobile.Length > 20)
                    {
                        A0105_Mobile = GetphoneChinaHR(A0105_Mobile);
                    }
                }
            }
            // Further phone fallbacks run in order, each only if the previous one gave nothing.
            // First comes 手机： followed by a number in the text. Next is a number after the
            // four-field run found by _Phone, searched in the text when there is no 所属行业： label
            // above zero and in the HTML otherwise. Last is a number anywhere in the text.
            if (A0105_Mobile.Trim() == "")
            {
                A0105_Mobile =GetphoneChinaHRMobile(getTxt);
            }

            if (A0105_Mobile.Trim() == "")
            {
                if (SearchPhoneIndex > 0 && getTxt.Length > SearchPhoneIndex && index_industry < 1)
                {
                    A0105_Mobile = GetphoneChinaHR(getTxt.Substring(SearchPhoneIndex, getTxt.Length - SearchPhoneIndex));
                }
                else
                {
                    A0105_Mobile = GetphoneChinaHR(sourceHtml);
                }
            }
            if (A0105_Mobile.Trim() == "")
            {
                A0105_Mobile = GetphoneChinaHR(getTxt);
            }

            string A0117_Tel = "";
            // OPDate holds the processing time. In the insert it lands in column A0117, while
            // getDate is written to the OPDate and RKDate columns.
            string OPDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string A0111_edu = "";
            if (move_jl_info.Length > 4)
            {
                A0111_edu = _GetBaseInfo.getXueLiForChinaHr(move_jl_info);
            }
            else//如果是只有础始信息
            {
                // The education level comes from getXueLiForChinaHr. An empty or 未填写 result is
                // retried with getXueLiWgx2, and pipes and backslashes are then removed.
                A0111_edu = _GetBaseInfo.getXueLiForChinaHr(getTxt);
                if (A0111_edu == "" || A0111_edu == "未填写")
                {
                    A0111_edu = _GetBaseInfo.getXueLiWgx2(getTxt);
                }

                A0111_edu = A0111_edu.Replace("|", "").Replace(@"\", "");
            }

            string A0115_Censusregister = "";
            // Location guess: a two-character degree word between pipes followed by two Chinese
            // characters keeps those last two characters, so "|硕士|上海" gives "上海".
            Regex _A0115 = new Regex(@"\|[本科硕大专博士中高技初]{2}\|[\u4e00-\u9fa5]{2}");
            A0115_Censusregister = _A0115.Match(getTxt).Groups[0].Value;
            if (A0115_Censusregister.Trim() != "")
            {
                A0115_Censusregister = A0115_Censusregister.Substring(A0115_Censusregister.Length - 2, 2);
            }

            // Without that pattern, the first two characters after 工作地点： are used.
            if (A0115_Censusregister == "" && index_work_addr > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem it in arr)
                {
                    if (it.Index > index_work_addr && it.Index < nextLabelIndex)
                    {
                        nextLabelIndex = it.Index;
                    }
                }

                if (nextLabelIndex != 1000000)
                {
                    A0115_Censusregister = getTxt.Substring(index_work_addr + key_work_addr.Length, nextLabelIndex - index_work_addr - key_work_addr.Length).Replace("：", "").Replace(":", "");
                    if (A0115_Censusregister.Length>2)
                    {
                        A0115_Censusregister = A0115_Censusregister.Substring(0,2);
                    }
                }
            }
            if (A0115_Censusregister == "" && index_key_curr_live > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem it in arr)
                {
                    if (it.Index > index_key_curr_live && it.Index < nextLabelIndex)
                    {
                        nextLabelIndex = it.Index;
                    }
                }

                // The last location source is the text after 目前居住地：. The extra length check skips
                // an empty or negative slice, and a slice over 11 characters is cut to 10.
                if (nextLabelIndex != 1000000 && nextLabelIndex-index_key_curr_live-key_curr_live.Length>0)
                {
                    A0115_Censusregister = getTxt.Substring(index_key_curr_live + key_curr_live.Length, nextLabelIndex - index_key_curr_live - key_curr_live.Length).Replace("：", "").Replace(":", "");
                    if (A0115_Censusregister.Length > 11)
                    {
                        A0115_Censusregister = A0115_Censusregister.Substring(0,10);
                    }
                }
            }
            string A0115_poor = "";
            // The 户口所在地 value is the text after the label up to the next pipe, with colons
            // removed. It is kept whole up to 20 characters and cut to 2 beyond that.
            int index_A0115k = getTxt.IndexOf("户口所在地");
            if (index_A0115k > 0)
            {
                int index_A0115k1 = getTxt.IndexOf("|", index_A0115k);
                if (index_A0115k1 > 0)
                {
                    A0115_poor = getTxt.Substring(index_A0115k, index_A0115k1 - index_A0115k).Replace("户口所在地", "").Replace("：", "");
                    if (A0115_poor.Length > 20)
                    {
                        A0115_poor = A0115_poor.Substring(0, 2);
                    }
                }
                else
                {
                    // With no pipe after the label, exactly three characters after it are taken
                    // and the colon is removed. "户口所在地：自我评价" gives "：自我" and then "自我", which is
                    // cleared, as is "政治". Substring throws if fewer than three characters follow
                    // the label.
                    A0115_poor = getTxt.Substring(index_A0115k + "户口所在地".Length, 3).Replace("：", "");
                    if (A0115_poor == "自我"||A0115_poor=="政治")
                    {
                        A0115_poor = "";
                    }
                }
            }
            string A0140 = "";
            if (move_jl_info.Length > 4)
            {
                Regex _A0140 = new Regex(@"\d{1,2}年[工作经验]{0,4}\|");
                A0140 =_A0140.Match(move_jl_info).Groups[0].Value.Replace("|", "");
            }
            else
            {
                // When the HTML contains 工作经验：, the text is searched for 工作经验：N年 and "N年" is kept,
                // so "工作经验：3年" gives "3年".
                string gjyear = "工作经验：";
                string gjreg = @"工作经验：\d{1,2}年";
                if (_GetBaseInfo.GetMatchIndex(gjyear, sourceHtml) > 0)
                {
                    Regex _GetWorkYear = new Regex(gjreg);
                    A0140 = _GetWorkYear.Match(getTxt).Groups[0].Value.Replace("工作经验：", "");
                }
                if (A0140 == "")
                {
                    string gjyear1 = "1年工作经验";
                    string gjyear2 = "2年工作经验";
                    string gjyear3 = "3年工作经验";
                    string gjyear4 = "4年工作经验";
                    string gjyear5 = "5年工作经验";
                    string gjyear6 = "6年工作经验";
                    string gjyear7 = "7年工作经验";
                    string gjyear8 = "8年工作经验";
                    string gjyear9 = "9年工作经验";
                    string gjyear10 = "10年工作经验";
                    string gjyear15 = "15年工作经验";
                    string gjyear20 = "20年工作经验";
                    string gjyear25 = "25年工作经验";
                    string gjyear30 = "30年工作经验";

                    string gjyear11 = "11年工作经验";
                    string gjyear12 = "12年工作经验";
                    string gjyear13 = "13年工作经验";

                    // The list is scanned in array order and the first phrase found wins. 11 to 13
                    // come before 1 because "11年工作经验" contains "1年工作经验" and would otherwise be
                    // read as one year.
                    string[] param = { gjyear11, gjyear12, gjyear13, gjyear1, gjyear2, gjyear3, gjyear4, gjyear5, gjyear6, gjyear7, gjyear8, gjyear9, gjyear10, gjyear15, gjyear20, gjyear25, gjyear30 };

                    for (int k1 = 0; k1 < param.Length; k1++)
                    {
                        if (_GetBaseInfo.GetMatchIndex(param[k1].ToString(), getTxt) >= 0)
                        {
                            A0140 = param[k1].Trim().ToString();
                            break;
                        }
                    }

                    if (A0140 == "")
                    {
                        // If no count of years is found, the first of these category phrases that
                        // appears in the text is stored as written, for example current student,
                        // new graduate, or more than a given number of years.
                        string gjyear1_ = "在读学生";
                        string gjyear2_ = "应届毕业生";
                        string gjyear3_ = "一年以上";
                        string gjyear4_ = "二年以上";
                        string gjyear5_ = "三年以上";
                        string gjyear6_ = "五年以上";
                        string gjyear7_ = "八年以上";
                        string gjyear8_ = "十年以上";
                        string gjyear9_ = "两年以下";
                       string[] param1 = { gjyear1_, gjyear2_, gjyear3_, gjyear4_, gjyear5_, gjyear6_, gjyear7_, gjyear8_, gjyear9_ };

                        for (int k1 = 0; k1 < param1.Length; k1++)
                        {
                            if (_GetBaseInfo.GetMatchIndex(param1[k1].ToString(), getTxt) >= 0)
                            {
                                A0140 = param1[k1].Trim().ToString();
                                break;
                            }
                        }
                    }

                }
            }
            string A0165_goal = "";

            string A0165_A016505 = "期望工作地区：";
            int index_A016505 = _GetBaseInfo.GetMatchIndex(A0165_A016505, getTxt);
            string A0165_Hope_diqy = "";
            if (index_A016505 > 0)
            {
                // Two characters after 期望工作地区： are kept. Math.Min keeps Substring inside the text
                // when the label sits near the end, which leaves one or zero characters.
                A0165_Hope_diqy = getTxt.Substring(index_A016505 + A0165_A016505.Length, Math.Min(2, getTxt.Length - index_A016505 - A0165_A016505.Length));
            }
            // The salary regex runs from 期望薪水 to the last digits followed by 元目 on the same line.
            // 目 is the first character of the 目前薪水 label, so "期望薪水：8000元目前薪水：6000元" yields "8000元"
            // once the label and 目 are removed.
            string A0197_Hope_salary_Regex = @"期望薪水.*\d{1,10}元目";
            string A0197_Hope_salary = "期望薪水：";
            string A0155_wage = "";
            if (_GetBaseInfo.GetMatchIndex(A0197_Hope_salary, getTxt) > 0)
            {
                Regex _regexA0197 = new Regex(A0197_Hope_salary_Regex);
                string outA0197str = _regexA0197.Match(getTxt).Groups[0].Value;
                A0155_wage = outA0197str.Replace("目", "");
                A0155_wage = outA0197str.Replace("期望薪水：", "").Replace("目", "");
            }

            // An empty result, or one over 100 characters, falls back to the slice after 期望薪水 up
            // to the next label. Anything longer than 30 characters is then cut to its first 29.
            if (A0155_wage.Trim() == "" || A0155_wage.Length > 100)
            {
                if (index_Expected_salary > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem it in arr)
                    {
                        if (it.Index > index_Expected_salary && it.Index < nextLabelIndex)
                        {
                            nextLabelIndex = it.Index;
                        }
                    }

                    if (nextLabelIndex != 1000000)
                    {
                        A0155_wage = getTxt.Substring(index_Expected_salary + flag_Expected_salary.Length, nextLabelIndex - index_Expected_salary - flag_Expected_salary.Length).Replace("：", "").Replace(":", "");
                    }
                }
            }
            if (A0155_wage.Length >30)
            {
                A0155_wage = A0155_wage.Substring(0, 29);
            }
            string A0195_present_salary = "";//现在的薪资
            if (index_salary > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem it in arr)
                {
                    if (it.Index > index_salary && it.Index < nextLabelIndex)
                    {
                        nextLabelIndex = it.Index;
                    }
                }

                if (nextLabelIndex != 1000000)
                {
                    A0195_present_salary = getTxt.Substring(index_salary + flag_salary.Length, nextLabelIndex - index_salary - flag_salary.Length).Replace("：", "").Replace(":", "");
                }
            }
            string A0107_Now_pos = "";//现职业类别
            string A0115_chy = "";
            string A0172_Recent_pos_A0172 = "";
            string move_Trade_advantage = "";
            // When there is a 所属行业： label, the current industry, an industry code, a free-text
            // span and the position category are read. Otherwise the expected industry and
            // expected profession fill the same variables.
            if (index_industry > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem it in arr)
                {
                    if (it.Index > index_industry && it.Index < nextLabelIndex)
                    {
                        nextLabelIndex = it.Index;
                    }
                }

                if (nextLabelIndex != 1000000)
                {
                    move_Trade_advantage = getTxt.Substring(index_industry + key_industry.Length, nextLabelIndex - index_industry - key_industry.Length).Replace("：", "").Replace(":", "").Replace("|", "").Trim();
                }

                if (move_Trade_advantage != "")
                {
                    // Looks up an industry code: rows of bm_a0203_Find whose mc0000 text occurs
                    // inside the extracted industry. ExecuteScalar returns the first column of the
                    // first row, and a null or DBNull result leaves the code empty. The extracted
                    // text is embedded as a quoted literal through SqlText.
                    A0117Sql = "select bm0000 from bm_a0203_Find where '" + SqlText(move_Trade_advantage) + "' like '%'+mc0000+'%'";
                    object move_Trade_advantageobj = A0117DAL.ExecuteScalar(A0117Sql);
                    if (!Convert.IsDBNull(move_Trade_advantageobj) && move_Trade_advantageobj != null)
                    {
                        A0172_Recent_pos_A0172 = move_Trade_advantageobj.ToString();
                    }

                }

                // nextLabelIndex still holds the label that follows 所属行业：. When 工作地点： comes after
                // it and 工作性质： after that, the text between that next label and 工作地点： is kept. It
                // is then cut to whatever follows its last 月, and "-至今" is removed.
                if (nextLabelIndex > 0 && index_work_addr > nextLabelIndex && index_work_class > index_work_addr)
                {
                    move_jl_info = getTxt.Substring(nextLabelIndex, index_work_addr - nextLabelIndex);
                    int index_move_jl_info = move_jl_info.LastIndexOf("月");
                    if (index_move_jl_info > 0)
                    {
                        move_jl_info = move_jl_info.Substring(index_move_jl_info + 1, move_jl_info.Length - index_move_jl_info - 1).Replace("-至今", "");
                    }
                }

                if (index_pos_cate > 0)
                {
                    // nextLabelIndex is reused, so it must be reset to the marker before this
                    // scan.
                    nextLabelIndex = 1000000;
                    foreach (FlagItem it in arr)
                    {
                        if (it.Index > index_pos_cate && it.Index < nextLabelIndex)
                        {
                            nextLabelIndex = it.Index;
                        }
                    }

                    if (nextLabelIndex != 1000000)
                    {
                        A0107_Now_pos = getTxt.Substring(index_pos_cate + key_pos_cate.Length, nextLabelIndex - index_pos_cate - key_pos_cate.Length).Replace("：", "").Replace(":", "").Replace("|", "");
                    }
                }
                // The experience heading moves to the last 工作经验 before 所属行业：, or to -1 if there is
                // none. The section parsing after the insert uses this value, not the one stored
                // in arr earlier.
                index_experienc1e = getTxt.Substring(0, index_industry).LastIndexOf("工作经验");
            }
            else
            {
                if (index_Expected_Industry > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem it in arr)
                    {
                        if (it.Index > index_Expected_Industry && it.Index < nextLabelIndex)
                        {
                            nextLabelIndex = it.Index;
                        }
                    }

                    if (nextLabelIndex != 1000000)
                    {
                        move_Trade_advantage = getTxt.Substring(index_Expected_Industry + flag_Expected_Industry.Length, nextLabelIndex - index_Expected_Industry - flag_Expected_Industry.Length).Replace("：", "").Replace(":", "");
                    }
                }
                if (index_Expected_profession > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem it in arr)
                    {
                        if (it.Index > index_Expected_profession && it.Index < nextLabelIndex)
                        {
                            nextLabelIndex = it.Index;
                        }
                    }

                    if (nextLabelIndex != 1000000)
                    {
                        A0107_Now_pos = getTxt.Substring(index_Expected_profession + flag_Expected_profession.Length, nextLabelIndex - index_Expected_profession - flag_Expected_profession.Length).Replace("：", "").Replace(":", "");
                        // The expected profession is capped at 499 characters.
                        if (A0107_Now_pos.Trim().Length > 499)
                        {
                            A0107_Now_pos = A0107_Now_pos.Substring(0, 499);
                        }
                    }
                }
            }

            string opuser = "";
            opuser = getUser;
            // An empty getDate becomes the current time. Any other value goes through
            // Convert.ToDateTime, which throws on unparsable text before the try block below is
            // reached.
            if (getDate == "")
            {
                getDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                getDate = Convert.ToDateTime(getDate).ToString("yyyy-MM-dd HH:mm:ss");
            }

            // Industry text longer than 60 characters is cut to 58.
            if (move_Trade_advantage.Length > 60)
            {
                move_Trade_advantage = move_Trade_advantage.Substring(0, 58);
            }

            string A0149 = "";
            // Values are joined as quoted literals, and each text value passes through SqlText so
            // its single quotes are doubled. sex, A0117_Tel, OPDate and getDate are added as they
            // are.
            string ZPResumeInfo = "'" + SqlText(A0101_0) + "','" + sex + "','" + SqlText(A0107_day) + "','" + SqlText(A0187A) + "','" + SqlText(A0105_Mobile) + "'";
            ZPResumeInfo = ZPResumeInfo + ",'" + A0117_Tel + "','" + OPDate + "','" + SqlText(A0111_edu) + "','" + SqlText(A0115_poor) + "','" + SqlText(A0140) + "'";

            A0149 = ZPResumeInfo + ",'" + SqlText(move_Trade_advantage) + "','" + SqlText(A0107_Now_pos) + "','" + SqlText(A0165_goal) + "','" + SqlText(A0165_Hope_diqy) + "','" + SqlText(A0155_wage) + "','" + SqlText(opuser) + "','" + SqlText(opuser) + "'";
            A0149 = A0149 + ",'" + SqlText(getSubject) + "','" + getDate + "','" + getDate + "','" + SqlText(move_jl_info.Trim()) + "','" + SqlText(A0115_Censusregister) + "','" + SqlText(A0115_chy) + "','" + SqlText(A0172_Recent_pos_A0172) + "'";

            // Columns pair with values by position: name A0101, sex A0102, birth A0103, email
            // A0122, mobile A0118, A0117_Tel A0116, processing time A0117, education A0124,
            // A0115_poor A0111, work years A0104, industry A0203, position A0204, A0165_goal
            // A0201, expected area A0202, expected wage A0205, the user for OPName and RKName,
            // subject, getDate for OPDate and RKDate, move_jl_info A0206, A0115_Censusregister
            // A0112, A0115_chy F4, industry code A02031. A change to either list needs the same
            // change to the other.
            string flagcolum = "A0101,A0102,A0103,A0122,A0118,A0116,A0117,A0124,A0111,A0104,A0203,A0204,A0201,A0202,A0205,OPName,RKName,subject,OPDate,RKDate,A0206,A0112,F4,A02031";
            string insertcmd = "";
            // The batch ends with select @@IDentity, so ExecuteScalar returns the new row's id.
            // The update and the content insert below are keyed on that id.
            insertcmd = "insert into ZPResumeInfo(" + flagcolum + ") values(" + A0149 + "); select @@IDentity";
            try
            {
                
                #region
                THRDAL A0152DAL = new THRDAL();
                object Resume_A0152DALobj = A0152DAL.ExecuteScalar(insertcmd);
                // A null id counts as failure. Once an id exists, the method returns true whatever
                // happens in the follow-up.
                if (Resume_A0152DALobj != null)
                {

                    #region
                    try
                    {
                        string flag_base = "基本资料";//基本资料
                        string flag_work_self = "自我评价/职业目标";//自我评价/职业目标
                        string flag_work_goal = "职业概况/求职意向";//职业概况/求职意向
                        string flag_edu = "教育背景";//教育背景
                        string flag_edu_train = "教育培训";//教育培训
                        string flag_itskill = "IT技能";//IT技能
                        string flag_skill = "职业技能与特长";//职业技能与特长
                        string flag_attachedResume = "附件简历";//附件简历
                        string flag_language = "语言及方言";//语言及方言
                        string flag_pastePram = "粘贴简历";//粘贴简历
                        string flag_attachedResume2 = "附件简历";
                        string flag_project = "项目管理经验";//项目管理经验
                        string flag_edu_train_exper = "培训经历";
                        string flag_school_exper = "在校期间信息";
                        string flag_einfo = "兴趣爱好";
                        string flag_englishInfo = "EnglishResume";
                        string flag_language2 = "外语及方言";//外语及方言
                        string flag_language1 = "外语/方言";//外语/方言

                        string flag_language3 = "语言水平";
                        string msg = "";

                        int index__base = -1; //基本资料
                        int index_work_self = -1; //自我评价/职业目标
                        int index_work_goal = -1; //职业概况/求职意向
                        int index_edu = -1; //教育背景
                        int index_edu_exper = -1; //教育培训
                        int index_skill = -1; //技能
                        int index_skill_exper = -1; //职业技能与特长
                        int index_AddResume = -1; //附件简历
                        int index_langExper = -1; //语言
                        int index_paste_exper = -1; //粘贴简历
                        int index_AddResume2 = -1; //附件简历
                        int index_project_manage = -1; //项目管理经验
                        int index_edu_train_exper = -1; //培训经历
                        int index_school_exper = -1; //在校期间信息
                        int index_einfo = -1; //兴趣爱好
                        int index_englishInfo = -1; //English
                        int index_language2 = -1;
                        int index_language1 = -1;
                        int index_language3 = -1;

                        //查询基本资料
                        arr = new ArrayList();
                        // The boundary list is rebuilt from section headings only, so each section
                        // now runs to the nearest following heading and the field labels used
                        // before the insert no longer limit it. 附件简历 is added twice at the same
                        // position, which does not change the nearest-heading result.
                        index__base = _GetBaseInfo.GetMatchIndex(flag_base, getTxt);
                        arr.Add(new FlagItem(index__base, flag_base));
                        index_work_self = _GetBaseInfo.GetMatchIndex(flag_work_self, getTxt);
                        arr.Add(new FlagItem(index_work_self, flag_work_self));
                        index_work_goal = _GetBaseInfo.GetMatchIndex(flag_work_goal, getTxt);
                        arr.Add(new FlagItem(index_work_goal, flag_work_goal));
                        index_edu = _GetBaseInfo.GetMatchIndex(flag_edu, getTxt);
                        arr.Add(new FlagItem(index_edu, flag_edu));
                        index_edu_exper = _GetBaseInfo.GetMatchIndex(flag_edu_train, getTxt);
                        arr.Add(new FlagItem(index_edu_exper, flag_edu_train));
                        index_skill = _GetBaseInfo.GetMatchIndex(flag_itskill, getTxt);
                        arr.Add(new FlagItem(index_skill, flag_itskill));
                        index_skill_exper = _GetBaseInfo.GetMatchIndex(flag_skill, getTxt);
                        arr.Add(new FlagItem(index_skill_exper, flag_skill));
                        index_AddResume = _GetBaseInfo.GetMatchIndex(flag_attachedResume, getTxt);
                        arr.Add(new FlagItem(index_AddResume, flag_attachedResume));
                        index_langExper = _GetBaseInfo.GetMatchIndex(flag_language, getTxt);
                        arr.Add(new FlagItem(index_langExper, flag_language));
                        index_paste_exper = _GetBaseInfo.GetMatchIndex(flag_pastePram, getTxt);
                        arr.Add(new FlagItem(index_paste_exper, flag_pastePram));
                        index_AddResume2 = _GetBaseInfo.GetMatchIndex(flag_attachedResume2, getTxt);
                        arr.Add(new FlagItem(index_AddResume2, flag_attachedResume2));
                        index_project_manage = _GetBaseInfo.GetMatchIndex(flag_project, getTxt);
                        arr.Add(new FlagItem(index_project_manage, flag_project));
                        index_edu_train_exper = _GetBaseInfo.GetMatchIndex(flag_edu_train_exper, getTxt);
                        arr.Add(new FlagItem(index_edu_train_exper, flag_edu_train_exper));
                        index_school_exper = _GetBaseInfo.GetMatchIndex(flag_school_exper, getTxt);
                        arr.Add(new FlagItem(index_school_exper, flag_school_exper));
                        index_einfo = _GetBaseInfo.GetMatchIndex(flag_einfo, getTxt);
                        arr.Add(new FlagItem(index_einfo, flag_einfo));
                        index_englishInfo = _GetBaseInfo.GetMatchIndex(flag_englishInfo, getTxt);
                        arr.Add(new FlagItem(index_englishInfo, flag_englishInfo));
                        index_language2 = _GetBaseInfo.GetMatchIndex(flag_language2, getTxt);
                        arr.Add(new FlagItem(index_language2, flag_language2));
                        index_language1 = _GetBaseInfo.GetMatchIndex(flag_language1, getTxt);
                        arr.Add(new FlagItem(index_language1, flag_language1));
                        index_language3 = _GetBaseInfo.GetMatchIndex(flag_language3, getTxt);
                        arr.Add(new FlagItem(index_language3, flag_language3));

                        string A0181 = "";
                        string A0187_P_exper = "";
                        string A0110_Special_Skills_info = "";
                        if (index_edu > 0)
                        {
                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_edu && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        // The education section runs from the end of 教育背景 to the next heading. If
                        // no heading follows, it runs to the end of the text and is cut to 400
                        // characters. 教育培训 is used the same way only when 教育背景 is missing.
                        if (nextLabelIndex != 1000000 && (nextLabelIndex - index_edu - flag_edu.Length) < getTxt.Length)
                        {
                            A0181 = getTxt.Substring(index_edu + flag_edu.Length, nextLabelIndex - index_edu - flag_edu.Length);
                        }
                        else if (nextLabelIndex == 1000000)//参考模糊匹配实现
                        {
                            A0181 = getTxt.Substring(index_edu + flag_edu.Length, getTxt.Length - index_edu - flag_edu.Length);
                            if (A0181.Length > 400)
                            {
                                A0181 = A0181.Substring(0, 400);
                            }
                        }

                    }
                    else if (index_edu_exper > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_edu_exper && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && (nextLabelIndex - index_edu_exper - flag_edu_train.Length) < getTxt.Length)
                        {
                            A0181 = getTxt.Substring(index_edu_exper + flag_edu_train.Length, nextLabelIndex - index_edu_exper - flag_edu_train.Length);
                        }
                        else if (nextLabelIndex == 1000000)  //参考模糊匹配实现
                        {
                            A0181 = getTxt.Substring(index_edu_exper + flag_edu_train.Length, getTxt.Length - index_edu_exper - flag_edu_train.Length);
                            if (A0181.Length > 400)
                            {
                                A0181 = A0181.Substring(0, 400);
                            }
                        }

                    }

                        // Experience text runs from the end of 工作经验 to the next heading, using
                        // whichever index_experienc1e was set before the insert, including the one
                        // moved before 所属行业：. Nothing is taken when no heading follows. Single
                        // quotes are doubled.
                        if (index_experienc1e > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_experienc1e && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && nextLabelIndex - index_experienc1e - flag_experience.Length < getTxt.Length)
                        {
                            A0187_P_exper = getTxt.Substring(index_experienc1e + flag_experience.Length, nextLabelIndex - index_experienc1e - flag_experience.Length).Replace("'", "''");
                        }
                    }

                    // Language text comes from the first heading found among 语言及方言, 外语及方言, 外语/方言
                    // and 语言水平. It runs to the next heading, or to the end of the text cut to 200
                    // characters.
                    if (index_langExper > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_langExper && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && (nextLabelIndex - index_langExper - flag_language.Length) < getTxt.Length)
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_langExper + flag_language.Length, nextLabelIndex - index_langExper - flag_language.Length);
                        }
                        else if (nextLabelIndex == 1000000)//参考模糊匹配实现
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_langExper + flag_language.Length, getTxt.Length - index_langExper - flag_language.Length);
                            if (A0110_Special_Skills_info.Length > 200)
                            {
                                A0110_Special_Skills_info = A0110_Special_Skills_info.Substring(0, 200);
                            }
                        }

                    }
                    else if (index_language2 > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_language2 && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && (nextLabelIndex - index_language2 - flag_language2.Length) < getTxt.Length)
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language2 + flag_language2.Length, nextLabelIndex - index_language2 - flag_language2.Length);
                        }
                        else if (nextLabelIndex == 1000000)//参考模糊匹配实现 
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language2 + flag_language2.Length, getTxt.Length - index_language2 - flag_language2.Length);
                            if (A0110_Special_Skills_info.Length > 200)
                            {
                                A0110_Special_Skills_info = A0110_Special_Skills_info.Substring(0, 200);
                            }
                        }

                    }
                    else if (index_language1 > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_language1 && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && nextLabelIndex - index_language1 - flag_language1.Length < getTxt.Length)
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language1 + flag_language1.Length, nextLabelIndex - index_language1 - flag_language1.Length);
                        }
                        else if (nextLabelIndex == 1000000)  //参考模糊匹配实现
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language1 + flag_language1.Length, getTxt.Length - index_language1 - flag_language1.Length);
                            if (A0110_Special_Skills_info.Length > 200)
                            {
                                A0110_Special_Skills_info = A0110_Special_Skills_info.Substring(0, 200);
                            }
                        }

                    }
                    else if (index_language3 > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_language3 && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && nextLabelIndex - index_language3 - flag_language3.Length < getTxt.Length)
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language3 + flag_language3.Length, nextLabelIndex - index_language3 - flag_language3.Length);
                        }
                        else if (nextLabelIndex == 1000000)  //参考模糊匹配实现
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language3 + flag_language3.Length, getTxt.Length - index_language3 - flag_language3.Length);
                            if (A0110_Special_Skills_info.Length > 200)
                            {
                                A0110_Special_Skills_info = A0110_Special_Skills_info.Substring(0, 200);
                            }
                        }

                    }
                        // The start-work year from GetBeginWorkYearForBZ is written to A0201 by
                        // the update, replacing the empty value inserted earlier.
                        if (A0187_P_exper.Trim() != "")
                        {
                            A0165_goal = _GetBaseInfo.GetBeginWorkYearForBZ(A0187_P_exper);
                        }
                   

                        // A0115_chy is still empty at this point. F4 therefore comes from
                        // GetF4ForChinaHR on the experience text when there is any, and on the
                        // whole text otherwise, again replacing the empty value inserted.
                        if (A0115_chy.Trim() == "" && A0187_P_exper.Trim() != "")
                        {
                            A0115_chy = _GetBaseInfo.GetF4ForChinaHR(A0187_P_exper);
                        }
                        else if (A0115_chy.Trim() == "")
                        {
                            A0115_chy = _GetBaseInfo.GetF4ForChinaHR(getTxt);
                        }

                        // The long texts are passed as parameters. Only the new id is
                        // concatenated, into both A0125 and the WHERE clause. F1 receives the
                        // experience text, F2 the language text and A0110 the education text.
                        string updateResumeInfo = "update ZPResumeInfo set F4=@F4,A0125='" + Resume_A0152DALobj.ToString() + "',A0201=@A0201,A0110=@A0110," +
                                                " F1=@strF2,F2=@F2 where ID=" + Resume_A0152DALobj.ToString();

                        SqlCommand sqlcmdaa = new SqlCommand(updateResumeInfo);
                        // @strF2 is typed explicitly as SqlDbType.Text. AddWithValue infers the
                        // type of the other parameters from their string values.
                        sqlcmdaa.Parameters.Add("@strF2", SqlDbType.Text).Value = A0187_P_exper.Replace("'", "’");
                        sqlcmdaa.Parameters.AddWithValue("@F4", A0115_chy ?? "");
                        sqlcmdaa.Parameters.AddWithValue("@A0201", A0165_goal ?? "");
                        sqlcmdaa.Parameters.AddWithValue("@A0110", A0181);
                        sqlcmdaa.Parameters.AddWithValue("@F2", A0110_Special_Skills_info);

                        A0152DAL.ExecuteNonQuery(sqlcmdaa);

                        // The delete and the insert run as one batch, so ZPResumeInfo_3 ends this
                        // step with a single row holding the full plain text for this id.
                        msg = "delete from ZPResumeInfo_3 where ResumeID="+Resume_A0152DALobj.ToString();
                        msg = msg + " insert into ZPResumeInfo_3 (ResumeID,Content) values(" + Resume_A0152DALobj.ToString() + ",@Content)";
                        SqlCommand contentCmd = new SqlCommand(msg);
                        contentCmd.Parameters.AddWithValue("@Content", getTxt);
                        A0152DAL.ExecuteNonQuery(contentCmd);
                        #endregion

                    }
                    catch (Exception)
                    {
                    }

                    // This is reached after the insert even if the follow-up threw, because that
                    // catch block is empty.
                    return true;
                }
                else
                {
                    return false;
                }
                #endregion

            }
            catch
            {
                // Any exception while building or running the insert ends in false.
                return false;
            }
        }

        /// <summary>
        /// Second entry point, for resumes that come with a message id, a resume name and a date.
        /// It follows the first overload with fewer sources. Its duplicate check also compares
        /// mobile, name, sex and birth. The phone comes only from number patterns, birth starts
        /// from getBirthChinahr, and the insert also stores MessageID, ResumeName, the current
        /// salary and the text span before 所属行业：. It returns true and false on the same terms as
        /// the other overload.
        /// </summary>
        public bool GetBaseInfo(string sourceHtml, string getTxt, string getUser,string MessageID,string ResumeName,
            string subject, string Date)
        {

            GetBaseInfo _GetBaseInfo = new GetBaseInfo();
            ClearHtml _ClearHtml = new ClearHtml();
            string move_jl_info = "";
            string A0117_Title_study = "";

            // Same four-field pattern as the first overload, except that digits are not allowed in
            // the first field.
            Regex _Phone = new Regex(@"\|[\u4e00-\u9fa5,·,:,：,.,（,）,\-,A-Z]+\|[\u4e00-\u9fa5,·,0-9]+\|[\u4e00-\u9fa5,·,0-9,A-Z]+\|[\u4e00-\u9fa5,·,0-9]{2}");
            int SearchPhoneIndex = _Phone.Match(getTxt).Groups[0].Index;

            string flag_nan = "男";
            string flag_nv = "女";

            // Same sex rule as before: a single form above position zero wins, otherwise the
            // earlier of the two.
            int index_nan = _GetBaseInfo.GetMatchIndex(flag_nan, getTxt);
            int index_nv = _GetBaseInfo.GetMatchIndex(flag_nv, getTxt);
            string sex = "";
            if (index_nan > 0 && index_nv == -1)
            {
                sex = flag_nan;
            }
            else if (index_nv > 0 && index_nan == -1)
            {
                sex = flag_nv;
            }
            else if (index_nan != -1 && index_nv != -1 && index_nan < index_nv)
            {
                sex = "男";
            }
            else if (index_nan != -1 && index_nv != -1 && index_nv < index_nan)
            {
                sex = "女";
            }
            #region 抽自原代码
            // This boundary list lacks the phone, email, birth, age, address, residence and
            // work-description labels of the first overload. Slices such as the expected salary
            // can therefore run further before meeting a next label.
            ArrayList arr = new ArrayList();

            string flag_job_goal = "职业概况/求职意向";
            string flag_hope_work_bus = "现从事行业";
            string flag_hope_work_kind = "现从事职业";
            string flag_jobLvel = "现职位级别";
            string flag_yqSalary = "期望薪水";
            string flag_jwSalary = "目前薪水";
            string flag_bus = "期望从事行业";
            string flag_kind = "期望从事职业";
            string flag_jobNature = "期望工作性质";
            string flag_area = "期望工作地区";
            string flag_daogang = "到岗时间";
            string flag_haiWait_exper = "海外工作经历";
            string flag_experience = "工作经验";
          
            string key_industry = "所属行业：";
            string key_pos_cate = "职位类别：";
            string key_pos = "职位级别：";
            string key_cate = "公司性质：";
            string key_work_addr = "工作地点：";
            string key_work_class = "工作性质：";

            int index_job_goal = _GetBaseInfo.GetMatchIndex(flag_job_goal, getTxt);
            arr.Add(new FlagItem(index_job_goal, flag_job_goal));

            int index_hope_work_bus = _GetBaseInfo.GetMatchIndex(flag_hope_work_bus, getTxt);
            arr.Add(new FlagItem(index_hope_work_bus, flag_hope_work_bus));

            int index_hope_work_kind = _GetBaseInfo.GetMatchIndex(flag_hope_work_kind, getTxt);
            arr.Add(new FlagItem(index_hope_work_kind, flag_hope_work_kind));

            int index_jobLvel = _GetBaseInfo.GetMatchIndex(flag_jobLvel, getTxt);
            arr.Add(new FlagItem(index_jobLvel, flag_jobLvel));

            int index_yqSalary = _GetBaseInfo.GetMatchIndex(flag_yqSalary, getTxt);
            arr.Add(new FlagItem(index_yqSalary, flag_yqSalary));

            int index_jwSalary = _GetBaseInfo.GetMatchIndex(flag_jwSalary, getTxt);
            arr.Add(new FlagItem(index_jwSalary, flag_jwSalary));

            int index_bus = _GetBaseInfo.GetMatchIndex(flag_bus, getTxt);
            arr.Add(new FlagItem(index_bus, flag_bus));

            int index_kind = _GetBaseInfo.GetMatchIndex(flag_kind, getTxt);
            arr.Add(new FlagItem(index_kind, flag_kind));

            int index_jobNature = _GetBaseInfo.GetMatchIndex(flag_jobNature, getTxt);
            arr.Add(new FlagItem(index_jobNature, flag_jobNature));

            int index_area = _GetBaseInfo.GetMatchIndex(flag_area, getTxt);
            arr.Add(new FlagItem(index_area, flag_area));

            int index_daogang = _GetBaseInfo.GetMatchIndex(flag_daogang, getTxt);
            arr.Add(new FlagItem(index_daogang, flag_daogang));

            int index_haiWait_exper = _GetBaseInfo.GetMatchIndex(flag_haiWait_exper, getTxt);
            arr.Add(new FlagItem(index_haiWait_exper, flag_haiWait_exper));

            int index_bir = _GetBaseInfo.GetMatchIndex(@"\d{4}[年./-]{1}\d{1,2}[月]{0,1}[-～至—]{1,2}\d{4}[年./-]{1}\d{1,2}[月]{0,1}", getTxt);
            int index_experienc1e = -1;
            if (index_bir > 0)
            {
                index_experienc1e = getTxt.Substring(0, index_bir).LastIndexOf(flag_experience);
            }

            if (index_experienc1e == -1)
            {
                index_experienc1e = getTxt.LastIndexOf(flag_experience);
            }
            arr.Add(new FlagItem(index_experienc1e, flag_experience));

            int index_industry = _GetBaseInfo.GetMatchIndex(key_industry, getTxt);
            arr.Add(new FlagItem(index_industry, key_industry));

            int index_pos_cate = _GetBaseInfo.GetMatchIndex(key_pos_cate, getTxt);
            arr.Add(new FlagItem(index_pos_cate, key_pos_cate));

            int index_pos = _GetBaseInfo.GetMatchIndex(key_pos, getTxt);
            arr.Add(new FlagItem(index_pos, key_pos));

            int index_cate = _GetBaseInfo.GetMatchIndex(key_cate, getTxt);
            arr.Add(new FlagItem(index_cate,key_cate));

            int index_work_addr = _GetBaseInfo.GetMatchIndex(key_work_addr, getTxt);
            arr.Add(new FlagItem(index_work_addr, key_work_addr));

            int index_work_class = _GetBaseInfo.GetMatchIndex(key_work_class, getTxt);
            arr.Add(new FlagItem(index_work_class, key_work_class));
            #endregion
            string A0101_ = "";

            string A0101_0 = "";
            // The name chain matches the first overload up to the bracket patterns. There is no
            // 简历编号 or subject fallback here.
            Regex _shouji2 = new Regex(@"<H1>.*<SPAN class=bas>|<H1>.*<SPAN|<h1>.*<span class=bas>|<h1>.*<span|<H2>.*<SPAN class=bas>|<H2>.*<SPAN|<h2>.*<span class=bas>|<h2>.*<span");
            A0101_0 = _shouji2.Match(sourceHtml).Groups[0].Value;
            if (A0101_0.Trim() == "")
            {
                Regex _shouji3 = new Regex(@"<H1.*<SPAN class=bas>|<H1.*<SPAN|<h1>.*<span class=bas>|<h1.*<span|<H2.*<SPAN class=bas>|<H2>.*<SPAN|<h2.*<span class=bas>|<h2.*<span");
                A0101_0 = _shouji3.Match(sourceHtml).Groups[0].Value;
                if (A0101_0.Trim() == "")
                {
                    Regex _shouji4 = new Regex(@"<H1 style=.*|<h1 style=.*");
                    A0101_0 = _shouji4.Match(sourceHtml).Groups[0].Value;
                }
            }
            A0101_0 = Regex.Replace(_ClearHtml.parsehtml(A0101_0), @"\r", "").ToUpper().Replace("<SPAN", "");

            if (A0101_0.Length > 40 || A0101_0.Trim() == "")
            {
               Regex _shouji5 = new Regex(@"<name>\r\n[ ]+[\u4e00-\u9fa5]{2,3}\r\n</name>");
                A0101_0= _shouji5.Match(sourceHtml).Groups[0].Value;
                if (A0101_0.Trim() == "")
                {
                  Regex _shouji7 = new Regex(@"[\u4e00-\u9fa5]{2,3}性别：[男女]{1}");
                    A0101_0=_shouji7.Match(getTxt).Groups[0].Value;
                  if (A0101_0.Trim() != "")
                  {
                     A0101_0=A0101_0.Substring(0,A0101_0.IndexOf("性别："));
                     if (A0101_0.Length>2 && (A0101_0.Substring(0,1)=="海" || A0101_0.Substring(0,1)=="京" || A0101_0.Substring(0,1)=="州"))
                     {
                       A0101_0=A0101_0.Substring(1,A0101_0.Length-1);
                     }
                   }
                   else
                   {
                     Regex _shouji6 = new Regex(@"[a-zA-Z]+性别：[男女]{1}");
                       A0101_0=_shouji6.Match(getTxt).Groups[0].Value;
                     if (A0101_0.Trim() != "")
                     {
                         A0101_0=A0101_0.Substring(0,A0101_0.IndexOf("性别："));
                         if (A0101_0.Length>20)
                         {
                             A0101_0=A0101_0.Substring(0,20);
                         }
                     }
                   }
                }
                else
                {
                 A0101_0=A0101_0.Replace("<name>","").Replace("\r\n","").Replace(" ","").Replace("</name>","");
                }
            }
            if (A0101_0.Trim() == "")
            {
                Regex _shouji8 = new Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}[男女]{1}[/,]{0,1}[0-9]{2}岁[\)）]{1}");
                //对于不规则的匹配值 设定为名字为2～3位
                A0101_0=_shouji8.Match(getTxt).Groups[0].Value;
                if (A0101_0.Trim() != "")
                {
                    A0101_ = A0101_0;
                        if (A0101_0.IndexOf("（") > 0)
                        {
                            A0101_0=A0101_0.Substring(0, A0101_0.IndexOf("（"));
                        }
                        else if (A0101_0.IndexOf("(") > 0)
                        {
                            A0101_0=A0101_0.Substring(0, A0101_0.IndexOf("("));
                        }
                }
                else
                {
                     Regex _shouji9 = new Regex(@"[\u4e00-\u9fa5]{2,3}[\(（]{1}.*[\)）]{1}[\(（]{1}[男女]{1}[,]{0,1}[0-9]{2}岁[\)）]{1}");
                     //不规则匹配值 处理名字后带括号说明的格式
                     A0101_0= _shouji9.Match(getTxt).Groups[0].Value;
                        if (A0101_0.Trim() != "")
                        {
                            A0101_ = A0101_0;
                            A0101_0=A0101_0.Substring(0, A0101_0.IndexOfAny(new char[] { '(', '（' }));
                            if (A0101_0.Length > 40)
                            {
                                A0101_0 = A0101_0.Substring(A0101_0.Length - 3, 3);
                            }
                        }
                }
            }

            // The test uses the trimmed name, and the first character of the untrimmed value is
            // then removed.
            if (A0101_0.Trim().Length > 2 && A0101_0.Trim().Substring(0, 1) == "日")
            {
                A0101_0 = A0101_0.Substring(1, A0101_0.Length - 1);
            }

            string A0107_day = "";
            // Birth starts with getBirthChinahr. The age from the bracket-name match, the HTML
            // 出生日期 pattern and a bare year.month in the HTML follow only while the value is empty.
            A0107_day = _GetBaseInfo.getBirthChinahr(getTxt);

            if (A0101_ != "" && A0107_day == "")
            {
                Regex _shouji7 = new Regex(@"[0-9]{2}岁");
                A0107_day = _shouji7.Match(A0101_).Groups[0].Value;
            }

            if (A0107_day == "" || A0107_day == null)
            {
                Regex _shouji6 = new Regex(@"出生日期：\d{4}.\d{1,2}");
                A0107_day = _shouji6.Match(sourceHtml).Groups[0].Value.Replace("出生日期：", "");
                A0107_day = _ClearHtml.parsehtml(A0107_day);
            }

            if (A0107_day.Trim() == "")
            {
                Regex _shouji5 = new Regex(@"[1][0-9]{3}\.[0-9]{2}");
                A0107_day = _shouji5.Match(sourceHtml).Groups[0].Value;
            }
            else if (A0107_day.Trim().Length > 20)
            {
                int index_ = A0107_day.IndexOf("|");
                if (index_ > 0)
                {
                    A0107_day = A0107_day.Substring(0, index_);
                }
                else
                {
                    Regex _shouji8 = new Regex(@"[1][0-9]{3}\.[0-9]{2}|[1][0-9]{3}\.[0-9]{1}");
                    A0107_day = _shouji8.Match(A0107_day).Groups[0].Value;
                }
            }

            string A0187A = _GetBaseInfo.getEmail(getTxt);
             
            // Same email clean-up as the first overload, without the ".comm" change.
            if (A0187A!="")
            {
                A0187A = A0187A.ToLower();
                if (A0187A.IndexOf("e-mail") >= 0)
                {
                    int lenk = A0187A.IndexOf("e-mail");
                    A0187A = A0187A.Substring(lenk + 6, A0187A.Length - lenk - 6);
                }
                else if (A0187A.IndexOf("电子邮件") >= 0)
                {
                    int lenk = A0187A.IndexOf("电子邮件");
                    A0187A = A0187A.Substring(lenk + 4, A0187A.Length - lenk - 4);
                }
               
            }
           
            string A0117_Mobile = "";
            // Phone: the first mobile-number pattern after the four-field run when there is no
            // 所属行业： label above zero, otherwise in the HTML, and finally anywhere in the text.
            if (SearchPhoneIndex > 0 && getTxt.Length > SearchPhoneIndex && index_industry < 1)
            {
                A0117_Mobile = GetphoneChinaHR(getTxt.Substring(SearchPhoneIndex, getTxt.Length - SearchPhoneIndex));
            }
            else
            {
                A0117_Mobile = GetphoneChinaHR(sourceHtml);
            }

            if (A0117_Mobile.Trim() == "")
            {
                A0117_Mobile = GetphoneChinaHR(getTxt);
            }
           

            THRDAL A0117DAL = new THRDAL();
            string A0117Sql = "";

           
            // The duplicate check receives email, mobile, name, sex, birth and subject, so it can
            // only run after all of them are parsed. A positive id returns true without inserting.
            int k = AnalyMain.CheckSameResumeBy_A0122AndA0118_A0101_A0102_A0103_Condition(A0187A,A0117_Mobile, A0101_0, sex, A0107_day, subject);
            if (k > 0)
            {
                SameResume = true;
                SameResumeID = k;
                return true;
            }
            // A0125 is inserted empty and set to the new id by the update below.
            string A0125 = "";
            DateTime dt = DateTime.Now;
            string OPDate = dt.ToString("yyyy-MM-dd HH:mm:ss");
            string A0111_edu = "";
            if (move_jl_info.Length > 4)
            {
                A0111_edu = _GetBaseInfo.getXueLiForChinaHr(move_jl_info);
            }
            else //如果是只有础始信息
            {
                A0111_edu = _GetBaseInfo.getXueLiForChinaHr(getTxt);
                if (A0111_edu == "" || A0111_edu == "未填写")
                {
                    A0111_edu = _GetBaseInfo.getXueLiWgx2(getTxt);
                }
                A0111_edu = A0111_edu.Replace("|", "").Replace(@"\", "");
            }
            string A0115_Censusregister = "";

            // Only the degree-pipe pattern is tried for the location here; there is no 工作地点 or
            // residence fallback.
            Regex _A0115 = new Regex(@"\|[本科硕大专博士中高技初]{2}\|[\u4e00-\u9fa5]{2}");
            A0115_Censusregister = _A0115.Match(getTxt).Groups[0].Value;
            if (A0115_Censusregister.Trim() != "")
            {
                A0115_Censusregister = A0115_Censusregister.Substring(A0115_Censusregister.Length - 2, 2);
            }
           
            string A0115_poor = "";
            int index_A0115k = getTxt.IndexOf("户口所在地");
            if (index_A0115k > 0)
            {
                int index_A0115k1 = getTxt.IndexOf("|", index_A0115k);
                if (index_A0115k1 > 0)
                {
                    A0115_poor = getTxt.Substring(index_A0115k, index_A0115k1 - index_A0115k).Replace("户口所在地", "").Replace("：", "");
                    if (A0115_poor.Length > 20)
                    {
                        A0115_poor = A0115_poor.Substring(0, 2);
                    }
                }
                else
                {
                    A0115_poor = getTxt.Substring(index_A0115k + "户口所在地".Length, 3).Replace("：", "");
                    if (A0115_poor == "自我" || A0115_poor=="政治")
                    {
                        A0115_poor = "";
                    }
                }
            }
            string A0140 = "";
            if (move_jl_info.Length > 4)
            {
                Regex _A0140 = new Regex(@"\d{1,2}年[工作经验]{0,4}\|");
                A0140 = _A0140.Match(move_jl_info).Groups[0].Value.Replace("|", "");
            }
            else
            {
                #region
                //|工作经验：3年| 如果进入此情况则默认以这个为标准
                string gjyear = "工作经验：";
                string gjreg = @"工作经验：\d{1,2}年";
               
                if (_GetBaseInfo.GetMatchIndex(gjyear, sourceHtml) > 0)
                {
                    Regex _GetWorkYear = new Regex(gjreg);
                    A0140 = _GetWorkYear.Match(getTxt).Groups[0].Value.Replace("工作经验：", "");
                }
                if (A0140 == "")
                {
                    string gjyear1 = "1年工作经验";
                    string gjyear2 = "2年工作经验";
                    string gjyear3 = "3年工作经验";
                    string gjyear4 = "4年工作经验";
                    string gjyear5 = "5年工作经验";
                    string gjyear6 = "6年工作经验";
                    string gjyear7 = "7年工作经验";
                    string gjyear8 = "8年工作经验";
                    string gjyear9 = "9年工作经验";
                    string gjyear10 = "10年工作经验";
                    string gjyear15 = "15年工作经验";
                    string gjyear20 = "20年工作经验";
                    string gjyear25 = "25年工作经验";
                    string gjyear30 = "30年工作经验";

                    string gjyear11 = "11年工作经验";
                    string gjyear12 = "12年工作经验";
                    string gjyear13 = "13年工作经验";

                    // Scanned in order and the first phrase found wins. 11 to 13 precede 1 for the
                    // same containment reason as in the first overload.
                    string[] param = { gjyear11, gjyear12, gjyear13, gjyear1, gjyear2, gjyear3, gjyear4, gjyear5, gjyear6, gjyear7, gjyear8, gjyear9, gjyear10, gjyear15, gjyear20, gjyear25, gjyear30 };

                    for (int k1 = 0; k1 < param.Length; k1++)
                    {
                        if (_GetBaseInfo.GetMatchIndex(param[k1].ToString(), getTxt) >= 0)
                        {
                            A0140 = param[k1].Trim().ToString();
                            break;
                        }
                    }

                    if (A0140 == "")
                    {
                        string gjyear1_ = "在读学生";
                        string gjyear2_ = "应届毕业生";
                        string gjyear3_ = "一年以上";
                        string gjyear4_ = "二年以上";
                        string gjyear5_ = "三年以上";
                        string gjyear6_ = "五年以上";
                        string gjyear7_ = "八年以上";
                        string gjyear8_ = "十年以上";
                        string gjyear9_ = "两年以下";
                        string[] param1 = { gjyear1_, gjyear2_, gjyear3_, gjyear4_, gjyear5_, gjyear6_, gjyear7_, gjyear8_, gjyear9_ };

                        for (int k1 = 0; k1 < param1.Length; k1++)
                        {
                            if (_GetBaseInfo.GetMatchIndex(param1[k1].ToString(), getTxt) >= 0)
                            {
                                A0140 = param1[k1].Trim().ToString();
                                break;
                            }
                        }
                    }
                }

                #endregion
            }

            string A0165_goal = "";

            string A0165_A016505 = "期望工作地区：";
            int index_A016505 = _GetBaseInfo.GetMatchIndex(A0165_A016505, getTxt);
            string A0165_Hope_diqy = "";
            if (index_A016505 > 0)
            {
                A0165_Hope_diqy = getTxt.Substring(index_A016505 + A0165_A016505.Length, Math.Min(2, getTxt.Length - index_A016505 - A0165_A016505.Length));
            }
            string A0197_Hope_salary_Regex = @"期望薪水.*\d{1,10}元目";
            string A0197_Hope_salary = "期望薪水：";
            string A0155_wage = "";
            if (_GetBaseInfo.GetMatchIndex(A0197_Hope_salary, getTxt) > 0)
            {
                Regex _regexA0197 = new Regex(A0197_Hope_salary_Regex);
                string outA0197str = _regexA0197.Match(getTxt).Groups[0].Value;
                A0155_wage = outA0197str.Replace("目", "");
                A0155_wage = outA0197str.Replace("期望薪水：", "").Replace("目", "");
            }
           

            if (A0155_wage.Trim() == "" || A0155_wage.Length > 100)
            {
                if (index_yqSalary > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem it in arr)
                    {
                        if (it.Index > index_yqSalary && it.Index < nextLabelIndex)
                        {
                            nextLabelIndex = it.Index;
                        }
                    }
                    if (nextLabelIndex != 1000000)
                    {
                        A0155_wage = getTxt.Substring(index_yqSalary + flag_yqSalary.Length, nextLabelIndex - index_yqSalary - flag_yqSalary.Length).Replace("：", "").Replace(":", "");
                    }
                }
            }
            if (A0155_wage.Length > 30)
            {
                A0155_wage = A0155_wage.Substring(0, 29);
            }

            // In this overload the current salary after 目前薪水 is written to column A0109.
            string A0195_present_salary = "";//现在的薪资
            
            if (index_jwSalary > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem it in arr)
                {
                    if (it.Index > index_jwSalary && it.Index < nextLabelIndex)
                    {
                        nextLabelIndex = it.Index;
                    }
                }

                if (nextLabelIndex != 1000000)
                {
                    A0195_present_salary = getTxt.Substring(index_jwSalary + flag_jwSalary.Length, nextLabelIndex - index_jwSalary - flag_jwSalary.Length).Replace("：", "").Replace(":", "");
                }
            }

            string A0107_Now_pos = "";//现在的职业类别
          
           
            string move_Trade_advantage = "";
            string A0172_Recent_pos_A0172 = "";
            A0117_Title_study = "";
            if (index_industry > 0)
            {
                int nextLabelIndex = 1000000;
                foreach (FlagItem it in arr)
                {
                    if (it.Index > index_industry && it.Index < nextLabelIndex)
                    {
                        nextLabelIndex = it.Index;
                    }
                }

                if (nextLabelIndex != 1000000)
                {
                    move_Trade_advantage = getTxt.Substring(index_industry + key_industry.Length, nextLabelIndex - index_industry - key_industry.Length).Replace("：", "").Replace(":", "").Replace("|", "");
                }

                if (move_Trade_advantage != "")
                {
                    // Same industry-code lookup as the first overload, embedding the industry text
                    // through SqlText.
                    A0117Sql = "select bm0000 from bm_a0203_Find where '" + SqlText(move_Trade_advantage) + "' like '%'+mc0000+'%'";
                    object move_Trade_advantageobj = A0117DAL.ExecuteScalar(A0117Sql);
                    if (!Convert.IsDBNull(move_Trade_advantageobj) && move_Trade_advantageobj != null)
                    {
                        A0172_Recent_pos_A0172 = move_Trade_advantageobj.ToString();
                    }
                }
               
                // Same span rule as the first overload: text between the label after 所属行业： and
                // 工作地点：, cut after its last 月, with "-至今" removed.
                if (nextLabelIndex > 0 && index_work_addr > nextLabelIndex && index_work_class > index_work_addr)
                {
                    move_jl_info = getTxt.Substring(nextLabelIndex, index_work_addr - nextLabelIndex);
                    int index_move_jl_info = move_jl_info.LastIndexOf("月");
                    if (index_move_jl_info > 0)
                    {
                        move_jl_info = move_jl_info.Substring(index_move_jl_info + 1, move_jl_info.Length - index_move_jl_info - 1).Replace("-至今", "");
                    }
                }
                if (index_pos_cate > 0)
                {
                    nextLabelIndex = 1000000;
                    foreach (FlagItem it in arr)
                    {
                        if (it.Index > index_pos_cate && it.Index < nextLabelIndex)
                        {
                            nextLabelIndex = it.Index;
                        }
                    }

                    if (nextLabelIndex != 1000000)
                    {
                        A0107_Now_pos = getTxt.Substring(index_pos_cate + key_pos_cate.Length, nextLabelIndex - index_pos_cate - key_pos_cate.Length).Replace("：", "").Replace(":", "").Replace("|", "");
                    }
                }

                // The span between the last 工作经验 before 所属行业： and the 所属行业： label itself is kept
                // as A0117_Title_study. Colons are removed, it is capped at 99 characters, and it
                // is stored in column F4.
                index_experienc1e = getTxt.Substring(0, index_industry).LastIndexOf("工作经验");
                A0117_Title_study = getTxt.Substring(index_experienc1e + flag_experience.Length, index_industry - index_experienc1e - flag_experience.Length).Replace("：", "").Replace(":", "");
                if (A0117_Title_study.Length > 99)
                {
                    A0117_Title_study = A0117_Title_study.Substring(0, 99);
                }

            }
            else
            {
                // Without 所属行业：, the expected industry and expected profession (capped at 499)
                // fill the same variables, as in the first overload.
                if (index_bus > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem it in arr)
                    {
                        if (it.Index > index_bus && it.Index < nextLabelIndex)
                        {
                            nextLabelIndex = it.Index;
                        }
                    }

                    if (nextLabelIndex != 1000000)
                    {
                        move_Trade_advantage = getTxt.Substring(index_bus + flag_bus.Length, nextLabelIndex - index_bus - flag_bus.Length).Replace("：", "").Replace(":", "");
                    }
                }

                if (index_kind > 0)
                {
                    int nextLabelIndex = 1000000;
                    foreach (FlagItem it in arr)
                    {
                        if (it.Index > index_kind && it.Index < nextLabelIndex)
                        {
                            nextLabelIndex = it.Index;
                        }
                    }

                    if (nextLabelIndex != 1000000)
                    {
                        A0107_Now_pos = getTxt.Substring(index_kind + flag_kind.Length, nextLabelIndex - index_kind - flag_kind.Length).Replace("：", "").Replace(":", "");
                        if (A0107_Now_pos.Trim().Length > 499)
                        {
                            A0107_Now_pos = A0107_Now_pos.Substring(0, 499);
                        }
                    }
                }
            }

            string OPName = "";
            OPName = getUser;

            if (move_Trade_advantage.Length > 60)
            {
                move_Trade_advantage = move_Trade_advantage.Substring(0, 58);
            }

            string A0149 = "";
            string ZPResumeInfo = "'" + SqlText(A0101_0) + "','" + sex + "','" + SqlText(A0107_day) + "','" + SqlText(A0187A) + "','" + SqlText(A0117_Mobile) + "'";
            ZPResumeInfo = ZPResumeInfo + ",'" + A0125 + "','" + OPDate + "','" + SqlText(A0111_edu) + "','" + SqlText(A0115_poor) + "','" + SqlText(A0140) + "'";
            A0149 = ZPResumeInfo + ",'" + SqlText(move_Trade_advantage) + "','" + SqlText(A0107_Now_pos) + "','" + SqlText(A0165_goal) + "','" + SqlText(A0165_Hope_diqy) + "','" + SqlText(A0155_wage) + "','" + SqlText(OPName) + "','" + SqlText(OPName) + "'";

            // The first 17 values come from A0149 in the same order as in the first overload. They
            // are followed by MessageID, ResumeName as A0123, subject, A0115_Censusregister as
            // A0112, current salary as A0109, Date twice for OPDate and RKDate, move_jl_info as
            // A0206, A0117_Title_study as F4 and the industry code as A02031, 27 values in all.
            string flagcolum = "A0101,A0102,A0103,A0122,A0118,A0116,A0117,A0124,A0111,A0104,A0203,A0204,A0201,A0202,A0205,OPName,RKName,MessageID,A0123,subject,A0112,A0109,OPDate,RKDate,A0206,F4,A02031 ";
            string insertcmd = "";
            // Date is converted without the empty check the first overload makes. Text that
            // Convert.ToDateTime cannot parse throws here, before the try block.
            insertcmd = "insert into ZPResumeInfo(" + flagcolum + ") values(" + A0149 + ",'" + SqlText(MessageID) + "','" + SqlText(ResumeName) + "','" + SqlText(subject) + "','" + SqlText(A0115_Censusregister) + "','" + SqlText(A0195_present_salary) + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + Convert.ToDateTime(Date).ToString("yyyy-MM-dd HH:mm:ss") + "','" + SqlText(move_jl_info) + "','" + SqlText(A0117_Title_study) + "','" + SqlText(A0172_Recent_pos_A0172) + "')";

            try
            {
                
                THRDAL A0152DAL = new THRDAL();
                // Appending the identity select makes ExecuteScalar return the id of the inserted
                // row.
                insertcmd = insertcmd + "; select @@IDentity";
                object Resume_A0152DALobj = A0152DAL.ExecuteScalar(insertcmd);
                if (Resume_A0152DALobj != null)
                {
                    try
                    {
                        string flag_base = "基本资料";//基本资料
                        string flag_work_self = "自我评价/职业目标";//自我评价/职业目标
                        string flag_work_goal = "职业概况/求职意向";//职业概况/求职意向
                        string flag_edu = "教育背景";//教育背景
                        string flag_edu_train = "教育培训";//教育培训
                        string flag_itskill = "IT技能";//IT技能
                        string flag_skill = "职业技能与特长";//职业技能与特长
                        string flag_attachedResume = "附件简历";//附件简历
                        string flag_language = "语言及方言";//语言及方言
                        string flag_pastePram = "粘贴简历";//粘贴简历
                        string flag_attachedResume2 = "附件简历";
                        string flag_project = "项目管理经验";//项目管理经验
                        string flag_edu_train_exper = "培训经历";
                        string flag_school_exper = "在校期间信息";
                        string flag_einfo = "兴趣爱好";
                        string flag_englishInfo = "EnglishResume";
                        string flag_language2 = "外语及方言";//外语及方言
                        string flag_language1 = "外语/方言";//外语/方言

                        string flag_language3 = "语言水平";
                        string msg = "";

                        int index__base = -1; //基本资料
                        int index_work_self = -1; //自我评价/职业目标
                        int index_work_goal = -1; //职业概况/求职意向
                        int index_edu = -1; //教育背景
                        int index_edu_exper = -1; //教育培训
                        int index_skill = -1; //技能
                        int index_skill_exper = -1; //职业技能与特长
                        int index_AddResume = -1; //附件简历
                        int index_langExper = -1; //语言
                        int index_paste_exper = -1; //粘贴简历
                        int index_AddResume2 = -1; //附件简历
                        int index_project_manage = -1; //项目管理经验
                        int index_edu_train_exper = -1; //培训经历
                        int index_school_exper = -1; //在校期间信息
                        int index_einfo = -1; //兴趣爱好
                        int index_englishInfo = -1; //English
                        int index_language2 = -1;
                        int index_language1 = -1;
                        int index_language3 = -1;

                        //查询基本资料
                        arr = new ArrayList();
                        // As in the first overload, only section headings bound the sections from
                        // here on.
                        index__base = _GetBaseInfo.GetMatchIndex(flag_base, getTxt);
                        arr.Add(new FlagItem(index__base, flag_base));
                        index_work_self = _GetBaseInfo.GetMatchIndex(flag_work_self, getTxt);
                        arr.Add(new FlagItem(index_work_self, flag_work_self));
                        index_work_goal = _GetBaseInfo.GetMatchIndex(flag_work_goal, getTxt);
                        arr.Add(new FlagItem(index_work_goal, flag_work_goal));
                        index_edu = _GetBaseInfo.GetMatchIndex(flag_edu, getTxt);
                        arr.Add(new FlagItem(index_edu, flag_edu));
                        index_edu_exper = _GetBaseInfo.GetMatchIndex(flag_edu_train, getTxt);
                        arr.Add(new FlagItem(index_edu_exper, flag_edu_train));
                        index_skill = _GetBaseInfo.GetMatchIndex(flag_itskill, getTxt);
                        arr.Add(new FlagItem(index_skill, flag_itskill));
                        index_skill_exper = _GetBaseInfo.GetMatchIndex(flag_skill, getTxt);
                        arr.Add(new FlagItem(index_skill_exper, flag_skill));
                        index_AddResume = _GetBaseInfo.GetMatchIndex(flag_attachedResume, getTxt);
                        arr.Add(new FlagItem(index_AddResume, flag_attachedResume));
                        index_langExper = _GetBaseInfo.GetMatchIndex(flag_language, getTxt);
                        arr.Add(new FlagItem(index_langExper, flag_language));
                        index_paste_exper = _GetBaseInfo.GetMatchIndex(flag_pastePram, getTxt);
                        arr.Add(new FlagItem(index_paste_exper, flag_pastePram));
                        index_AddResume2 = _GetBaseInfo.GetMatchIndex(flag_attachedResume2, getTxt);
                        arr.Add(new FlagItem(index_AddResume2, flag_attachedResume2));
                        index_project_manage = _GetBaseInfo.GetMatchIndex(flag_project, getTxt);
                        arr.Add(new FlagItem(index_project_manage, flag_project));
                        index_edu_train_exper = _GetBaseInfo.GetMatchIndex(flag_edu_train_exper, getTxt);
                        arr.Add(new FlagItem(index_edu_train_exper, flag_edu_train_exper));
                        index_school_exper = _GetBaseInfo.GetMatchIndex(flag_school_exper, getTxt);
                        arr.Add(new FlagItem(index_school_exper, flag_school_exper));
                        index_einfo = _GetBaseInfo.GetMatchIndex(flag_einfo, getTxt);
                        arr.Add(new FlagItem(index_einfo, flag_einfo));
                        index_englishInfo = _GetBaseInfo.GetMatchIndex(flag_englishInfo, getTxt);
                        arr.Add(new FlagItem(index_englishInfo, flag_englishInfo));
                        index_language2 = _GetBaseInfo.GetMatchIndex(flag_language2, getTxt);
                        arr.Add(new FlagItem(index_language2, flag_language2));
                        index_language1 = _GetBaseInfo.GetMatchIndex(flag_language1, getTxt);
                        arr.Add(new FlagItem(index_language1, flag_language1));
                        index_language3 = _GetBaseInfo.GetMatchIndex(flag_language3, getTxt);
                        arr.Add(new FlagItem(index_language3, flag_language3));

                        string A0181 = "";
                        string A0187_P_exper = "";
                        string A0110_Special_Skills_info = "";
                        // The education section comes from 教育背景, or from 教育培训 when that heading is
                        // missing, up to the next heading. If no heading follows, it runs to the
                        // end of the text, cut to 400 characters.
                        if (index_edu > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_edu && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && (nextLabelIndex - index_edu - flag_edu.Length)<getTxt.Length)
                        {
                            A0181 = getTxt.Substring(index_edu + flag_edu.Length, nextLabelIndex - index_edu - flag_edu.Length);
                        }
                        else if (nextLabelIndex == 1000000)//参考模糊匹配实现
                        {
                            A0181 = getTxt.Substring(index_edu + flag_edu.Length, getTxt.Length - index_edu - flag_edu.Length);
                            if (A0181.Length > 400)
                            {
                                A0181 = A0181.Substring(0, 400);
                            }
                        }

                    }
                    else if (index_edu_exper > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_edu_exper && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && (nextLabelIndex - index_edu_exper - flag_edu_train.Length)<getTxt.Length)
                        {
                            A0181 = getTxt.Substring(index_edu_exper + flag_edu_train.Length, nextLabelIndex - index_edu_exper - flag_edu_train.Length);
                        }
                        else if (nextLabelIndex == 1000000)  //参考模糊匹配实现
                        {
                            A0181 = getTxt.Substring(index_edu_exper + flag_edu_train.Length, getTxt.Length - index_edu_exper - flag_edu_train.Length);
                            if (A0181.Length > 400)
                            {
                                A0181 = A0181.Substring(0, 400);
                            }
                        }

                    }

                        // Experience text is taken from the heading index moved before 所属行业： when
                        // that label exists, otherwise from the one found before the insert.
                        if (index_experienc1e > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_experienc1e && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && nextLabelIndex - index_experienc1e - flag_experience.Length < getTxt.Length)
                        {
                            A0187_P_exper = getTxt.Substring(index_experienc1e + flag_experience.Length, nextLabelIndex - index_experienc1e - flag_experience.Length).Replace("'", "''");
                        }
                    }

                    // The first language heading found supplies the text: up to the next heading,
                    // or to the end cut to 200 characters.
                    if (index_langExper > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_langExper && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && (nextLabelIndex - index_langExper - flag_language.Length) < getTxt.Length)
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_langExper + flag_language.Length, nextLabelIndex - index_langExper - flag_language.Length);
                        }
                        else if (nextLabelIndex == 1000000)//参考模糊匹配实现
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_langExper + flag_language.Length, getTxt.Length - index_langExper - flag_language.Length);
                            if (A0110_Special_Skills_info.Length > 200)
                            {
                                A0110_Special_Skills_info = A0110_Special_Skills_info.Substring(0, 200);
                            }
                        }

                    }
                    else if (index_language2 > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_language2 && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && (nextLabelIndex - index_language2 - flag_language2.Length) < getTxt.Length)
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language2 + flag_language2.Length, nextLabelIndex - index_language2 - flag_language2.Length);
                        }
                        else if (nextLabelIndex == 1000000)//参考模糊匹配实现 
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language2 + flag_language2.Length, getTxt.Length - index_language2 - flag_language2.Length);
                            if (A0110_Special_Skills_info.Length > 200)
                            {
                                A0110_Special_Skills_info = A0110_Special_Skills_info.Substring(0, 200);
                            }
                        }

                    }
                    else if (index_language1 > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_language1 && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && nextLabelIndex - index_language1 - flag_language1.Length < getTxt.Length)
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language1 + flag_language1.Length, nextLabelIndex - index_language1 - flag_language1.Length);
                        }
                        else if (nextLabelIndex == 1000000)  //参考模糊匹配实现
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language1 + flag_language1.Length, getTxt.Length - index_language1 - flag_language1.Length);
                            if (A0110_Special_Skills_info.Length > 200)
                            {
                                A0110_Special_Skills_info = A0110_Special_Skills_info.Substring(0, 200);
                            }
                        }

                    }
                    else if (index_language3 > 0)
                        {

                            int nextLabelIndex = 1000000;
                            foreach (FlagItem it in arr)
                            {
                                if (it.Index > index_language3 && it.Index < nextLabelIndex)
                                {
                                    nextLabelIndex = it.Index;
                                }
                            }

                        if (nextLabelIndex != 1000000 && nextLabelIndex - index_language3 - flag_language3.Length < getTxt.Length)
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language3 + flag_language3.Length, nextLabelIndex - index_language3 - flag_language3.Length);
                        }
                        else if (nextLabelIndex == 1000000)  //参考模糊匹配实现
                        {
                            A0110_Special_Skills_info = getTxt.Substring(index_language3 + flag_language3.Length, getTxt.Length - index_language3 - flag_language3.Length);
                            if (A0110_Special_Skills_info.Length > 200)
                            {
                                A0110_Special_Skills_info = A0110_Special_Skills_info.Substring(0, 200);
                            }
                        }

                    }

                    // The start-work year goes to A0201 through the update, replacing the empty
                    // value inserted.
                    if (A0187_P_exper.Trim() != "")
                    {
                        A0165_goal = _GetBaseInfo.GetBeginWorkYearForBZ(A0187_P_exper);
                    }

                    // Unlike the first overload, F4 is not updated, so the A0117_Title_study
                    // inserted earlier stays. The new id is concatenated into A0125 and the WHERE
                    // clause.
                    SqlCommand sql1 = new SqlCommand("update ZPResumeInfo set A0125='" + Resume_A0152DALobj.ToString() + "',A0201=@A0201" +
                        ",A0110=@A0110,F1=@strF2,F2=@F2  where ID=" + Resume_A0152DALobj.ToString());

                    sql1.Parameters.Add("@strF2", SqlDbType.Text).Value = A0187_P_exper.Replace("'", "’");
                    sql1.Parameters.AddWithValue("@A0201", A0165_goal ?? "");
                    sql1.Parameters.AddWithValue("@A0110", A0181);
                    sql1.Parameters.AddWithValue("@F2", A0110_Special_Skills_info);
                    
                    A0152DAL.ExecuteNonQuery(sql1);

                    // Delete and insert run as one batch, leaving one ZPResumeInfo_3 row with the
                    // full plain text for this id.
                    msg = "delete from ZPResumeInfo_3 where ResumeID = " + Resume_A0152DALobj.ToString();
                    msg = msg + "  insert into ZPResumeInfo_3 (ResumeID,Content) values(" + Resume_A0152DALobj.ToString() + ",@Content)";
                    SqlCommand contentCmd = new SqlCommand(msg);
                    contentCmd.Parameters.AddWithValue("@Content", getTxt);
                    A0152DAL.ExecuteNonQuery(contentCmd);

                }
                    catch (Exception)
                    {
                    }
                    // True once the insert has produced an id, even if the follow-up update threw.
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch
            {
                // An exception while running the insert ends in false.
                return false;
            }



        }
        /// <summary>
        /// 得到163级别的手机字符串
        /// </summary>
        /// <param name="getTxt"></param>
        /// <returns></returns>
        private string GetphoneChinaHR(string getTxt)
        {
            ClearHtml _ClearHtml = new ClearHtml();
            // Returns the first 11-digit run that starts with 1 followed by 3, 5, 6, 7 or 8, or an
            // empty string when there is none. "电话13912345678" gives "13912345678". The pattern
            // has no boundaries, so digits inside a longer run can match.
            Regex _ChinaHR = new Regex(@"1[35678]{1}[0-9]{9}");
            return _ChinaHR.Match(getTxt).Groups[0].Value;
        }

        private string GetphoneChinaHRMobile(string getTxt)
        {
            ClearHtml _ClearHtml = new ClearHtml();
            // Uses the same number pattern, but only immediately after 手机：, and removes the label
            // from the result. Returns an empty string when absent.
            Regex _ChinaHR = new Regex(@"手机：1[35678]{1}[0-9]{9}");
            return _ChinaHR.Match(getTxt).Groups[0].Value.Replace("手机：","");
        }

        private static string SqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, so it's
            // becomes it''s. A null value becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }

}
