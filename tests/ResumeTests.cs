/*
 * Tests resume import end to end against a fresh SQLite database that the constructor builds
 * through TestDb.Create. Each test feeds a file, a mail body, a report or a stub service's reply
 * into one of the parsers, then reads the stored rows back with SQL. Many assertions join several
 * ZPResumeInfo columns with '|' in one select, so a single comparison checks both the values and
 * which column each one went to. The BuYuResumeAnaly and MesoorResumeAnaly tests run against local
 * stub services. The static BuYuApiUrl is set before each of those parsers is created, and
 * disposing the stub ends the test.
 */
using System;
using System.IO;
using HrBLL.Tests.Services;
using TelleLia.Resume;
using TelleLia.Resume.RecAnaly;
using Xunit;

namespace HrBLL.Tests
{
    public class ResumeTests
    {
        /// <summary>
        /// Sample inputs sit in tests/resume under the root that TestDb.Root finds; every
        /// file-based test joins its file name onto this path.
        /// </summary>
        private static readonly string Data = Path.Combine(TestDb.Root, "tests", "resume");

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts on its own empty
        /// database; assertions such as a row count of exactly 1 rely on that.
        /// </summary>
        public ResumeTests()
        {
            TestDb.Create();
        }

        /// <summary>
        /// Reads one value from ZPResumeInfo for the rows matching where, 1=1 by default, which
        /// suits tests that hold a single resume. column may be an expression such as a '||'
        /// concatenation, and both arguments are pasted into the SQL text as given.
        /// </summary>
        private static object Col(string column, string where = "1=1")
        {
            return TestDb.Scalar("select " + column + " from ZPResumeInfo where " + where);
        }

        /// <summary>
        /// Each row is one sample page and the values its parse must yield. All three pages must be
        /// imported, including the one without a site name, while notes.txt in the next test is
        /// rejected.
        /// </summary>
        [Theory]
        [InlineData("51job.html", "王小明", "男", "13912345678", "wang.xm@example.com", "本科")]
        [InlineData("zhaopin.html", "李娜", "女", "13612345678", "li.na@example.com", "本科")]
        [InlineData("generic.html", "赵强", "男", "13812345678", "zhao.qiang@example.com", "硕士")]
        public void C1_ImportFile_DetectsTheSiteAndStoresNameSexPhoneEmailEducation(string file, string name, string sex, string phone, string email, string education)
        {
            Assert.True(new AnalyMain().ResumeAnalyMain(Path.Combine(Data, file), "hr"));

            // Exactly one row must be written; a parse that stored the resume twice would fail
            // here.
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("select count(*) from ZPResumeInfo")));
            // Five columns are joined in one select, so the text must read
            // name|sex|phone|email|education in column order A0101, A0102, A0118, A0122, A0124;
            // for example, the education value must land in A0124.
            Assert.Equal(name + "|" + sex + "|" + phone + "|" + email + "|" + education, Col("A0101||'|'||A0102||'|'||A0118||'|'||A0122||'|'||A0124"));
            // The side row in ZPResumeInfo_3 must carry the new resume's ID in ResumeID, which
            // links it to the main row.
            Assert.Equal(Col("ID"), TestDb.Scalar("select ResumeID from ZPResumeInfo_3"));
        }

        [Fact]
        public void C1_ImportFile_ASiteThatIsNotRecognisedIsNotImported()
        {
            AnalyMain main = new AnalyMain();
            // CheckFromWhere returns 0 for a source it does not recognise, and ResumeAnalyMain
            // then returns false without writing any row.
            Assert.Equal(0, main.CheckFromWhere(Path.Combine(Data, "notes.txt")));
            Assert.False(main.ResumeAnalyMain(Path.Combine(Data, "notes.txt"), "hr"));
            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("select count(*) from ZPResumeInfo")));
        }

        [Fact]
        public void C1_ImportFile_AJapaneseResumesNameIsTakenWholeUpToTheGenderLabel()
        {
            // In this input the name is followed directly by the gender label with no separator,
            // so the parser must end the name exactly at that label.
            Assert.True(new Flag20ResumeAnanlyForJ().Flag20Info("履歴書 氏名：山田太郎性別男■女□ 生年月日1990年5月1日", "hr", "履歴書", ""));

            Assert.Equal("山田太郎", Col("A0101"));
        }

        [Fact]
        public void C2_ImportMailBody_TheNewerChinaHrLayoutIsStoredWithTheMailsIdAndDate()
        {
            string html = File.ReadAllText(Path.Combine(Data, "chinahr.html"));
            // ResumeAnalyMainSource takes a mail body instead of a path, followed by the operator,
            // a message id, a file name, a title and a receive time. The message id goes to
            // MessageID, the file name to A0123 and the time to OPDate; the fifth argument is not
            // checked here.
            Assert.True(new AnalyMain().ResumeAnalyMainSource(html, "hr", "m1", "sunli.html", "ChinaHR-孙丽", "2026-12-01 10:00:00"));

            Assert.Equal("孙丽|女|1995-06-18|13712345678|sun.li@example.com|本科|m1|sunli.html", Col("A0101||'|'||A0102||'|'||A0103||'|'||A0118||'|'||A0122||'|'||A0124||'|'||MessageID||'|'||A0123"));
            // The time string comes back from OPDate as an equal DateTime, so it is stored as a
            // date value rather than as text.
            Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), Col("OPDate"));
            Assert.Equal(Col("ID"), TestDb.Scalar("select ResumeID from ZPResumeInfo_3"));
        }

        [Fact]
        public void C2_ImportMailBody_ZhaopinsNameInItsOwnElementIsTakenWithoutTheHeadingBeforeIt()
        {
            string html = File.ReadAllText(Path.Combine(Data, "zhaopin-mail.html"));
            // Here the name sits in its own element after a heading; A0101 must hold only the
            // name, with none of the heading text before it.
            Assert.True(new AnalyMain().ResumeAnalyMainSource(html, "hr", "m3", "liuyang.html", "Zhaopin.com 应聘 销售经理", "2026-12-01 10:00:00"));

            Assert.Equal("刘洋", Col("A0101"));
        }

        [Fact]
        public void C3_RecommendationReport_UpdatesTheResumeItBelongsTo_KeepingWhatTheReportLacks()
        {
            // Two resumes already exist. The report names only the first, so the second must stay
            // exactly as it was inserted.
            TestDb.Exec("insert into ZPResumeInfo (A0101, A0102, A0103, A0118, A0122) values ('李娜', '女', '1992年8月', '13000000000', 'old@example.com')");
            TestDb.Exec("insert into ZPResumeInfo (A0101, A0118) values ('赵强', '13812345678')");
            string report = "<html><body><div>智联招聘 推荐报告</div><div>姓名：李娜</div><div>女</div><div>13612345678(手机)</div>"
                + "<div>E-mail: li.na@example.com</div><div>教育经历</div><div>南开大学 本科</div></body></html>";

            // The report is applied to the resume whose ID is passed in; the ID is read by name so
            // that the intended row is the target.
            new AnalyMain().CheckFromWhereForTJReport(report, Col("ID", "A0101='李娜'").ToString());

            // Phone, email and education from the report overwrite or fill the stored values, so
            // 13000000000 becomes 13612345678. The birth value, which the report lacks, keeps what
            // was inserted.
            Assert.Equal("李娜|女|1992年8月|13612345678|li.na@example.com|本科", Col("A0101||'|'||A0102||'|'||A0103||'|'||A0118||'|'||A0122||'|'||A0124", "A0101='李娜'"));
            // The other resume's phone is untouched, which shows that the update is limited to the
            // passed ID.
            Assert.Equal("13812345678", Col("A0118", "A0101='赵强'"));
        }

        [Fact]
        public void C3_RecommendationReport_TheEmailEndsWhereTheAddressEnds()
        {
            TestDb.Exec("insert into ZPResumeInfo (A0101, A0122) values ('王芳', 'old@example.com')");
            // After the email line come further elements holding dates and a school; the stored
            // address must stop where the address ends and not run into the text that follows.
            string report = "<html><body><div>智联招聘 推荐报告</div><div>姓名：王芳</div><div>E-mail: wang.fang@newmail.cn</div>"
                + "<div>教育经历</div><div>2008.09-2012.06 武汉大学 本科</div></body></html>";

            new AnalyMain().CheckFromWhereForTJReport(report, Col("ID").ToString());

            Assert.Equal("wang.fang@newmail.cn", Col("A0122"));
        }

        [Fact]
        public void C4_BuYu_TheServicesResultIsStored_AndARefusedAccountIsLogged()
        {
            // The stub accepts only the user and password given here; leaving the using block
            // disposes it.
            using (BuYuService service = new BuYuService("buyu", "secret"))
            {
                // BuYuApiUrl is static, so it has to be pointed at this stub before the parser is
                // built, and it keeps that value after the test.
                BuYuResumeAnaly.BuYuApiUrl = service.Url + "/buyu-api/parse";
                BuYuResumeAnaly analy = new BuYuResumeAnaly("buyu", "secret");
                // The third argument is stored in Subject and, when the service refuses, it is
                // used as the FileName of the log row.
                Assert.True(analy.ResumeAnalyMain(Path.Combine(Data, "buyu.txt"), "hr", "周杰的简历"));

                // The service must receive the file's own name, not the subject text.
                Assert.Equal("buyu.txt", service.LastFileName);
                Assert.Equal("周杰|男|1991-02-03|13512345678|zhou.jie@example.com|本科|周杰的简历", Col("A0101||'|'||A0102||'|'||A0103||'|'||A0118||'|'||A0122||'|'||A0124||'|'||Subject"));
                // NewResumeID holds the ID of the row just written; the ZPResumeInfo_3 row whose
                // Content starts with the parsed name must refer to it.
                Assert.Equal((long)analy.NewResumeID, Convert.ToInt64(TestDb.Scalar("select ResumeID from ZPResumeInfo_3 where Content like 'name_chi=周杰%'")));

                // With a wrong password the call returns false, the service's refusal text is
                // written to ZPBuYuLog and no second resume is stored, so the count stays at 1.
                Assert.False(new BuYuResumeAnaly("buyu", "wrong").ResumeAnalyMain(Path.Combine(Data, "buyu.txt"), "hr", "周杰的简历"));
                Assert.Equal("密码错误", TestDb.Scalar("select Message from ZPBuYuLog where FileName='周杰的简历'"));
                Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("select count(*) from ZPResumeInfo")));
            }
        }

        [Fact]
        public void C4_BuYu_TheExpectedAddressIsStoredAsExpected_AndTheCurrentOneOnce()
        {
            using (BuYuService service = new BuYuService("buyu", "secret"))
            {
                BuYuResumeAnaly.BuYuApiUrl = service.Url + "/buyu-api/parse";
                Assert.True(new BuYuResumeAnaly("buyu", "secret").ResumeAnalyMain(Path.Combine(Data, "buyu.txt"), "hr", "周杰的简历"));

                // group_concat returns a single value per table; a duplicate address row would
                // show up as two comma-joined values and fail the comparison.
                Assert.Equal("上海市浦东新区", TestDb.Scalar("select group_concat(address) from chi_current_address_detail"));
                Assert.Equal("北京市海淀区", TestDb.Scalar("select group_concat(address) from chi_expected_address_detail"));
            }
        }

        [Fact]
        public void C5_Mesoor_TheCloudServiceIsCalledWithItsTokenAndItsResultIsStored()
        {
            using (MesoorService service = new MesoorService())
            {
                // The parser reads its endpoint and token from the ZPParas row; the cloud API is
                // on and the local API off, so the stub at service.Url is the one called.
                TestDb.Exec("insert into ZPParas (ParaName, EnableMesoorCloudApi, MesoorCloudApiUrl, MesoorCloudApiToken, EnableMesoorLocalApi, MesoorLocalApiUrl) values ('默认', 1, '" + service.Url + "/parse', 'tok', 0, '')");
                MesoorResumeAnaly analy = new MesoorResumeAnaly();
                Assert.True(analy.ResumeAnalyMain(Path.Combine(Data, "mesoor.txt"), "hr", "吴敏的简历"));

                // The token from ZPParas must reach the service as a Bearer Authorization header.
                Assert.Equal("Bearer tok", service.LastAuthorization);
                Assert.Equal("吴敏|女|1993-09-09|13212345678|wu.min@example.com|硕士", Col("A0101||'|'||A0102||'|'||A0103||'|'||A0118||'|'||A0122||'|'||A0124"));
                // Skills and languages go into their own tables, keyed by ZPResumeInfo_ID set to
                // the new resume's ID.
                Assert.Equal("Python", TestDb.Scalar("select Name from MesoorSkill where ZPResumeInfo_ID=" + analy.NewResumeID));
                Assert.Equal("英语", TestDb.Scalar("select Name from MesoorLanguage where ZPResumeInfo_ID=" + analy.NewResumeID));

                string ranges = Path.Combine(Path.GetTempPath(), "mesoor-ranges.txt");
                // A second input, written to a temp file, tests ranges. Each object with gte and
                // lte is stored as gte-lte, so {'gte':10000,'lte':15000} becomes 10000-15000. An
                // object with only gte keeps a trailing dash, so 3000 becomes 3000-.
                File.WriteAllText(ranges, "name=郑洁\nexpectation={'industries':[],'positions':[],'locations':[],'work_types':[],'salary':{'gte':10000,'lte':15000}}\n"
                    + "works=[{'industries':[],'company_size':{'gte':100,'lte':499},'salary':{'gte':8000,'lte':12000}}]\ninterns=[{'industries':[],'company_size':{'gte':20,'lte':99},'salary':{'gte':3000}}]\n");
                Assert.True(analy.ResumeAnalyMain(ranges, "hr", "郑洁的简历"));
                Assert.Equal("10000-15000", Col("A0205", "A0101='郑洁'"));
                Assert.Equal("100-499|8000-12000", TestDb.Scalar("select CompanySizeRange||'|'||SalaryRange from MesoorWork where ZPResumeInfo_ID=" + analy.NewResumeID));
                Assert.Equal("20-99|3000-", TestDb.Scalar("select CompanySizeRange||'|'||SalaryRange from MesoorIntern where ZPResumeInfo_ID=" + analy.NewResumeID));
            }
        }

        [Fact]
        public void C6_DuplicateCheck_ASecondImportOfThePersonIsCaught_UnlessRepeatsAreAllowed()
        {
            string file = Path.Combine(Data, "zhaopin.html");
            // The same file is imported twice. The second call still returns true, but it sets
            // SameResume and reports the first row's ID instead of inserting a new row.
            Assert.True(new AnalyMain().ResumeAnalyMain(file, "hr"));
            AnalyMain second = new AnalyMain();
            Assert.True(second.ResumeAnalyMain(file, "hr"));

            Assert.True(second.SameResume);
            Assert.Equal(Convert.ToInt32(Col("ID")), second.SameResumeID);
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("select count(*) from ZPResumeInfo")));

            // With ResumeAllowRepeat set in the default parameter row, the same file is stored
            // again, giving two rows.
            TestDb.Exec("insert into ZPParas (ParaName, ResumeAllowRepeat) values ('默认', 1)");
            Assert.True(new AnalyMain().ResumeAnalyMain(file, "hr"));
            Assert.Equal(2, Convert.ToInt32(TestDb.Scalar("select count(*) from ZPResumeInfo")));
        }

        [Fact]
        public void C6_DuplicateCheck_WithoutAnEmail_NameSexAndBirthMustAllMatch_AndAPartialSetIsNarrowedBySubject()
        {
            // The stored resume has an empty email, so the duplicate check has to rely on name,
            // sex and birth.
            TestDb.Exec("insert into ZPResumeInfo (A0101, A0102, A0103, A0122, Subject) values ('李娜', '女', '1992年8月', '', '应聘')");
            int id = Convert.ToInt32(Col("ID"));

            // The arguments are email, name, sex, birth and a subject. A full match of name, sex
            // and birth finds the row whatever the subject, and a different birth gives 0. When
            // only the name is given, the subject must match as well: the same subject finds the
            // row and another one gives 0.
            Assert.Equal(id, AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition("", "李娜", "女", "1992年8月", "其他"));
            Assert.Equal(0, AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition("", "李娜", "女", "1993年1月", "应聘"));
            Assert.Equal(id, AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition("", "李娜", "", "", "应聘"));
            Assert.Equal(0, AnalyMain.CheckSameResumeBy_A0122_A0101_A0102_A0103_Condition("", "李娜", "", "", "其他"));
        }

        [Fact]
        public void C7_TemplateParse_TheTemplateWhoseFlagsMatchCutsEachFieldBetweenItsMarks()
        {
            // The template applies when its Flag text appears in the page. Each item names a
            // target column plus the marks around the value, and the end mark &lt; stands for the
            // < that closes each paragraph.
            TestDb.Exec("insert into ZPResumeSourceSet (ID, Name, Flag, IsUsed) values (1, '求职登记表模板', '求职登记表', 1)");
            TestDb.Exec("insert into ZPReSrcSetItem (ZPResumeSourceSetID, ItemNo, ColName, Flag1, FlagEnd1) values (1, 1, 'A0101', '姓名：', '&lt;'), (1, 2, 'A0118', '手机：', '&lt;'), (1, 3, 'A0122', '邮箱：', '&lt;')");
            string html = "<html><body><h1>求职登记表</h1><p>姓名：陈 晨</p><p>手机：13312345678</p><p>邮箱：chen.chen@example.com</p></body></html>";

            ResumeAnaly analy = new ResumeAnaly();
            Assert.True(analy.ResumeParseMainSource(html, "hr", "m2", "form.html", "求职登记"), analy.LastException?.ToString());

            // The space inside the name on the page is removed before storing. The operator,
            // message id, file name and title fill OPName, MessageID, A0123 and Subject.
            Assert.Equal("陈晨|13312345678|chen.chen@example.com|hr|m2|form.html|求职登记", Col("A0101||'|'||A0118||'|'||A0122||'|'||OPName||'|'||MessageID||'|'||A0123||'|'||Subject"));
            // A page that contains no template's flag is not imported.
            Assert.False(new ResumeAnaly().ResumeParseMainSource("<p>无关内容</p>", "hr"));

            // With no end mark, Length1=40 limits the cut to 40 characters after the label. The
            // stored value must still equal the bare address, so markup that falls within those
            // characters is not kept.
            TestDb.Exec("update ZPReSrcSetItem set FlagEnd1=NULL, Length1=40 where ItemNo=3");
            Assert.True(new ResumeAnaly().ResumeParseMainSource("<h1>求职登记表</h1><p>姓名：周敏</p><p>手机：13312345679</p><p>邮箱：zhou.min@example.com</p>", "hr"));
            Assert.Equal("zhou.min@example.com", Col("A0122", "A0101='周敏'"));
        }

        [Fact]
        public void C7_TemplateParse_WithNoTemplateMatching_TheGeneralTemplateTakesTheFieldsInWhateverOrderTheyCome()
        {
            // An empty Flag marks the general template, which is used when no flagged template
            // matches. Its items are looked up independently, so the phone may come before the
            // name.
            TestDb.Exec("insert into ZPResumeSourceSet (ID, Name, Flag, IsUsed) values (1, '通用模板', '', 1)");
            TestDb.Exec("insert into ZPReSrcSetItem (ZPResumeSourceSetID, ItemNo, ColName, Flag1) values (1, 1, 'A0101', '姓名：'), (1, 2, 'A0118', '手机：')");

            Assert.True(new ResumeAnaly().ResumeParseMainSource("<p>简历</p><p>手机：13312345678</p><p>姓名：陈晨</p>", "hr"));

            Assert.Equal("陈晨|13312345678", Col("A0101||'|'||A0118"));
        }

        [Fact]
        public void C8_ResumeFileNames_AndTheUrlGoesOntoTheNewestResume()
        {
            // CreateResumeName gives today's yyMMdd followed by eight digits; GenFileName gives
            // fourteen digits.
            Assert.Matches("^" + DateTime.Now.ToString("yyMMdd") + "[0-9]{8}$", new newResumeName().CreateResumeName());
            Assert.Matches("^[0-9]{14}$", new ResumeNameClass().GenFileName());

            // With two resumes, only the one inserted later gets the URL in A0123; the earlier one
            // keeps NULL.
            TestDb.Exec("insert into ZPResumeInfo (A0101) values ('甲'), ('乙')");
            new insertResumeUrl().insertA01ResumeUrl("/resume/2612011000.html", "mail");
            Assert.Equal("/resume/2612011000.html", Col("A0123", "A0101='乙'"));
            Assert.Equal(DBNull.Value, Col("A0123", "A0101='甲'"));
        }
    }
}
