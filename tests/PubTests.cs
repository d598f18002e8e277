/*
 * Exercises the Pub, HRPublic and related services against a newly created SQLite database. Most
 * tests seed rows with TestDb.Exec, call a service, and check the returned values or the rows read
 * back through TestDb.Scalar. Several services cache what they read, so tests that change rows
 * afterwards call the matching ClearDictionary before reading again. The rest need no database: an
 * in-process HttpListener answers the HTTP helpers, and the hash and cipher helpers are checked
 * against fixed outputs or decrypted with the same key. The log writers are checked by reading the
 * files they produce.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MyHRDAL;
using TelleLia.Att;
using TelleLia.Authorize;
using TelleLia.Email;
using TelleLia.Email.Mail;
using TelleLia.HrControl;
using TelleLia.HrLog;
using TelleLia.M;
using TelleLia.Mss;
using TelleLia.Pub;
using TelleLia.Sms.StringFun;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>The Pub, HRPublic and small folders' services on a SQLite database made from db/.</summary>
    public class PubTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this constructor gives each test its own
        /// newly created database.
        /// </summary>
        public PubTests()
        {
            TestDb.Create();
        }

        [Fact]
        public void P4_PasswordRules_EachEnabledRuleNamesWhatIsMissing()
        {
            // The rule is enabled with a minimum of 8 and a maximum of 12 characters. It requires
            // a letter, an uppercase letter, a digit and a special character, but not a lowercase
            // letter.
            TestDb.Exec("insert into WebPasswordRule (EnableRule, MinLenth, NeedChar, NeedUpperCase, NeedLowerCase, NeedNumber, NeedSpecialChar, MaxLenth) values (1, 8, 1, 1, 0, 1, 1, 12)");
            // "Abcdef1#" is eight characters with a letter, an uppercase A, the digit 1 and #, so
            // every enabled rule passes and the result is empty.
            Assert.Equal("", PasswordStrengthChecker.CheckPasswordStrength("Abcdef1#"));
            // "abc" has letters, so the letter rule stays silent. The four failing rules each add
            // their message and a full-width semicolon, in the order length, uppercase, digit,
            // special.
            Assert.Equal("密码必须不少于 8 位；密码中需要有大写字母；密码中需要有数字；密码中需要有特殊符号；", PasswordStrengthChecker.CheckPasswordStrength("abc"));
            // "1234567890#12" is 13 characters with digits and # but no letter, so the letter and
            // uppercase messages appear and the maximum-length message comes last.
            Assert.Equal("密码中需要有字母；密码中需要有大写字母；密码必须少于 12 位；", PasswordStrengthChecker.CheckPasswordStrength("1234567890#12"));
            Assert.Equal(12, PasswordStrengthChecker.GetPasswordRule().MaxLenth);

            // With EnableRule set to 0 and the checker's dictionary cleared, the rule is read
            // again and no check applies, so even "abc" returns an empty string.
            TestDb.Exec("update WebPasswordRule set EnableRule = 0");
            PasswordStrengthChecker.ClearDictionary();
            Assert.Equal("", PasswordStrengthChecker.CheckPasswordStrength("abc"));
        }

        [Fact]
        public void P13_SystemParameter_IsInsertedThenUpdated()
        {
            // The first call adds the parameter row and the second changes its value, as the count
            // of one below confirms.
            Assert.True(WebParams.SetParamValueByName("MobileFieldName", "A0152"));
            Assert.True(WebParams.SetParamValueByName("MobileFieldName", "CellPhone"));
            Assert.Equal(1, TestDb.Scalar("select count(*) from WebParams where ParamName = 'MobileFieldName'"));
            Assert.Equal("CellPhone", WebParams.GetParamValueByName("MobileFieldName"));
            // A parameter with no row reads back as an empty string, not null.
            Assert.Equal("", WebParams.GetParamValueByName("NoSuchParam"));
        }

        [Fact]
        public void P19_Message_ReachesEachNamedReceiver_IsReadLoadedAndDeleted()
        {
            // The receiver list below names employee 1 by A0101 and employee 2 by A0190 code.
            // Employee 3 is not named, so only two map rows are expected.
            TestDb.Exec("insert into A01 (A0188, A0101, A0190) values (1, '张三', 'E001'), (2, '李四', 'E002'), (3, '王五', 'E003')");
            // An attachment row keyed -1 waits for a message, and sending is expected to re-key it
            // to the new MessageID.
            TestDb.Exec("insert into WebAttachMain (TableName, KeyFieldValue) values ('WebShortMessage', '-1')");
            HrMessage message = new HrMessage(THRDAL.ConnectString);
            Assert.True(message.SendMsg(1, "张三,E002", "通知", "It's done"));
            // The content holds an apostrophe, so the lookup doubles it in SQL. Finding the row
            // shows the text was stored unchanged.
            string messageId = (string)TestDb.Scalar("select MessageID from WebShortMessage where Content = 'It''s done'");
            // group_concat over the ordered subquery yields "1,2" only when exactly employees 1
            // and 2 received the message.
            Assert.Equal("1,2", TestDb.Scalar("select group_concat(A0188) from (select A0188 from WebMessageMap where MessageID = '" + messageId + "' order by A0188)"));
            Assert.Equal(messageId, TestDb.Scalar("select KeyFieldValue from WebAttachMain"));

            // ReadMsg and DeleteMsg take the map row id, not the message id, so the per-receiver
            // row for employee 2 is looked up first.
            int mapId = (int)TestDb.Scalar("select Mapid from WebMessageMap where A0188 = 2");
            message.ReadMsg(mapId);
            Assert.Equal(1, TestDb.Scalar("select ReadTag from WebMessageMap where Mapid = " + mapId));

            // A message row with id '7' is inserted directly so the loading constructor has a row
            // to read. The test only requires that loading does not throw.
            TestDb.Exec("insert into WebShortMessage (MessageID, A0188, Receiver, Title, Content) values ('7', 1, '李四', 't', 'c')");
            Assert.Null(Record.Exception(() => new HrMessage(7, THRDAL.ConnectString)));

            message.DeleteMsg(mapId);
            Assert.Equal(0, TestDb.Scalar("select count(*) from WebMessageMap where Mapid = " + mapId));
        }

        [Fact]
        public void P20_AutoPrompt_IsInsertedListedLoadedUpdatedAndDeleted()
        {
            string cs = THRDAL.ConnectString;
            // A notice with none of its fields set is refused by InsertAutoPrompt.
            Assert.False(new HrNotice(cs).InsertAutoPrompt());
            HrNotice notice = new HrNotice(cs) { PromptName = "合同到期", Receivers = "1,2", PromptContent = "请续签", PromptSql = "select A0188 from A01", A0188 = 5 };
            Assert.True(notice.InsertAutoPrompt());
            // Assert.Single checks that exactly one prompt is listed and returns it, which gives
            // the generated PromptId.
            int id = Assert.Single(HrNotice.GetAutoPromptList(cs)).PromptId;

            HrNotice loaded = new HrNotice(id, cs);
            // PromptCycle was never set, yet it loads as 3, while A0188 5 is stored as given.
            Assert.Equal(("合同到期", "1,2", 3, 5), (loaded.PromptName, loaded.Receivers, loaded.PromptCycle, loaded.A0188));
            loaded.PromptName = "试用期到期";
            loaded.PromptCycle = 2;
            Assert.True(loaded.UpdateAutoPrompt());
            // Two new instances reload from the database, so the check sees the stored update
            // rather than the edited object.
            Assert.Equal(("试用期到期", 2), (new HrNotice(id, cs).PromptName, new HrNotice(id, cs).PromptCycle));

            Assert.True(loaded.DeleteAutoPrompt(id));
            Assert.Empty(HrNotice.GetAutoPromptList(cs));
        }

        // SQL text held in a string literal reaches the database as written
        [Fact]
        public void P20_AutoPrompt_SqlTextIsStoredAsWritten()
        {
            // The prompt SQL is never run here. It is only stored and then compared character for
            // character.
            string sql = "select A0188 from A01 where isnull(A0141, getdate()) < dateadd(day,30,getdate())";
            Assert.True(new HrNotice(THRDAL.ConnectString) { PromptName = "合同到期", Receivers = "1", PromptContent = "请续签", PromptSql = sql }.InsertAutoPrompt());
            Assert.Equal(sql, TestDb.Scalar("select PromptSql from WebAutoPrompt"));
        }

        [Fact]
        public void P22_Modules_AreReadAndAMenuRowDeleted()
        {
            // Module 05 has null table, key, label and order values and only needs to appear in
            // the list. Module 03 carries the values checked below.
            TestDb.Exec("insert into WebModuleInfo (ModuleId, ModuleName, MainTable, KeyFields, Enus, Morder) values ('03', '人事管理', 'A01', 'A0188', 'Personnel', '2'), ('05', '考勤管理', null, null, null, null)");
            TestDb.Exec("insert into WebFuncFrame (Func_Code, ModuleID, Func_Name) values ('0301', '03', '员工档案')");
            HrModule module = new HrModule("03");
            // AnnexFields is not in the insert and reads as an empty string. The other values come
            // straight from the 03 row.
            Assert.Equal(("人事管理", "A01", "A0188", "", "Personnel"), (module.ModuleName, module.MainTable, module.KeyFields, module.AnnexFields, module.Enus));
            // The list is expected in ModuleId order, 03 then 05.
            Assert.Equal(new[] { "03", "05" }, Array.ConvertAll(HrModule.GetModuleList(), m => m.ModuleId));
            WebModule webModule = WebModuleList.GetWebModule("03");
            // WebModule exposes the Morder column as Moder, read here as the string "2".
            Assert.Equal(("人事管理", "2"), (webModule.ModuleName, webModule.Moder));
            // An unknown module id yields null rather than an exception.
            Assert.Null(WebModuleList.GetWebModule("09"));
            Assert.True(WebFuncFrame.Delete(new THRDAL(), "0301"));
            Assert.Equal(0, TestDb.Scalar("select count(*) from WebFuncFrame"));
        }

        [Fact]
        public void P23_Labels_ByLanguage_AndClearDictionaryDropsThem()
        {
            TestDb.Exec("insert into WebLangDetail (KeyName, zh_cn, en_us, zh_tw) values ('BTNOK', '确定', 'OK', '確定')");
            // "btnOk" still finds BTNOK, so keys match regardless of case, and "en-us" selects the
            // en_us column.
            Assert.Equal("OK", WebLangDetail.GetWebLang("btnOk", "en-us"));
            // A ResLoader built with null returns the zh_cn text.
            Assert.Equal("确定", new ResLoader(null).GetLangString("BtnOK"));
            // The image path is trimmed and lower-cased, and the language is put before its
            // extension: " Images/Function.gif" becomes "images/function.zh-cn.gif".
            Assert.Equal("images/function.zh-cn.gif", new ResLoader(null).GetImgName(" Images/Function.gif"));

            TestDb.Exec("update WebLangDetail set en_us = 'Confirm'");
            // The cached "OK" is still returned after the row changed. Only ClearDictionary makes
            // the next call read "Confirm".
            Assert.Equal("OK", WebLangDetail.GetWebLang("btnOk", "en-us"));
            WebLangDetail.ClearDictionary();
            Assert.Equal("Confirm", WebLangDetail.GetWebLang("btnOk", "en-us"));
        }

        [Fact]
        public void P24_ServiceSettings_AreReadWithTheLogInFallback()
        {
            TestDb.Exec("insert into ServiceParas (ParaName, LoginUserName, LoginPassword, EnableCalService, EnableRptService, ICCMenJinUrl) values ('默认', '', null, 1, 0, 'http://127.0.0.1:9/icc')");
            ServiceParas paras = ServiceParas.Get();
            // The empty LoginUserName is replaced by "Admin", and the integer flags 1 and 0 become
            // true and false.
            Assert.Equal((true, false, "Admin", "http://127.0.0.1:9/icc"), (paras.EnableCalService, paras.EnableRptService, paras.LoginUserName, paras.ICCMenJinUrl));
            // The null password is also replaced, and only its being non-empty is checked.
            Assert.False(string.IsNullOrEmpty(paras.LoginPassword));
        }

        [Fact]
        public void P25_GridRecordCountAndFrozenColumns_AreRead()
        {
            TestDb.Exec("insert into WebGridNumRecord (Func_Code, A0188, NumRecord) values ('F01', 7, '20')");
            TestDb.Exec("insert into WebGridFrozenColumnsCount (Func_Code, A0188, FrozenColumnsCount) values ('F01', 7, 2)");
            // NumRecord comes back as the stored string, while the frozen count comes back as an
            // int.
            Assert.Equal("20", GridClass.GetNumRecord("F01", "7"));
            Assert.Equal(2, GridClass.GetFrozenColumnsCount("F01", "7"));
            // With no row for F02, GetNumRecord returns null rather than an empty string.
            Assert.Null(GridClass.GetNumRecord("F02", "7"));
        }

        [Fact]
        public void P25_GridPageSize_IsSetThenReadBack()
        {
            GridClass.SetPageSize("F01", "7", 30);
            Assert.Equal(30, GridClass.GetPageSize("F01", "7"));
            // Setting the size again for the same function and user replaces 30, so 40 is read
            // back.
            GridClass.SetPageSize("F01", "7", 40);
            Assert.Equal(40, GridClass.GetPageSize("F01", "7"));
        }

        [Fact]
        public void P26_AttendanceParameters_AreReadById_AndOnlyEnabledByName()
        {
            TestDb.Exec("insert into K_Paras (ParamId, Param_Name, Date_Start, StartAtLastMonth, LeaveMode) values (1, '默认', 26, 1, 2)");
            TestDb.Exec("insert into KQParas (ParamID, ParaName, Enable, Issue, IsDaiQing, ShiftRecordLimits) values (3, '默认', 1, '2026', 1, 31), (4, '旧', 0, '2025', 0, 0)");
            AttPara para = AttParaList.GetAttPara(1);
            // CardMode is absent from the insert and reads as 0.
            Assert.Equal(("默认", 26, 1, 2, 0), (para.ParaName, para.DateStart, para.StartAtLastMonth, para.LeaveMode, para.CardMode));
            Assert.Null(AttParaList.GetAttPara(2));
            AttParas paras = AttParasList.GetAttPara("默认");
            // IsDaiQing 1 becomes true, and DaiQingCond, never inserted, defaults to "1=1".
            Assert.Equal((3, "2026", true, "1=1", 31), (paras.ParaId, paras.Issue, paras.IsDaiQing, paras.DaiQingCond, paras.ShiftRecordLimits));
            // The 旧 row exists but has Enable 0, so looking it up by name returns null.
            Assert.Null(AttParasList.GetAttPara("旧"));
        }

        [Fact]
        public void P27_SelfServiceEmployeeTypes_AreThoseWithRight_DefaultFromTheDepartment()
        {
            TestDb.Exec("insert into BM_KK (BM0000, MC0000) values ('01', '正式工'), ('02', '临时工'), ('03', '实习生'), ('99', '离职')");
            TestDb.Exec("insert into A01 (A0188, Dept_Code) values (5, '0101')");
            TestDb.Exec("insert into WebActorAssign (A0188, ActorID) values (5, 1)");
            // Actor 1, assigned to employee 5, holds right type 1 or 2 on 01, 02 and 99, and 0 on
            // 03.
            TestDb.Exec("insert into WebWorkerAssign (ActorID, BM, RightType) values (1, '01', 1), (1, '02', 2), (1, '03', 0), (1, '99', 1)");
            TestDb.Exec("insert into MssDefaultEmpClass (A0188, Dept_Code, GroupLBBH) values (null, '01', '03,02'), (null, '02', '01')");
            Dictionary<string, string> types = new Dictionary<string, string>();
            // The dictionary keeps 01 and 02, and 99 is absent despite its right. The returned
            // "02" matches department 01's list "03,02" with 03 dropped, because 03 has right type
            // 0.
            Assert.Equal(new[] { "02" }, EmpTypeInitClass.FillEmpType(types, "5", "zh-cn"));
            Assert.Equal(new[] { "01", "02" }, types.Keys);
            Assert.Equal("临时工", types["02"]);
        }

        [Fact]
        public void P29_Http_CallsReachALocalListener()
        {
            // Binding a TcpListener to port 0 lets the system pick a free port, which is read and
            // released so HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/api/";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // The background loop answers each request with "method:body:Authorization". When
                // the body is "fail", it answers with {"success":false} instead.
                Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context;
                        // GetContext throws once the listener stops, and that ends the loop and
                        // the task.
                        try { context = listener.GetContext(); } catch (Exception) { return; }
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        byte[] reply = Encoding.UTF8.GetBytes(body == "fail" ? "{\"success\":false}" : context.Request.HttpMethod + ":" + body + ":" + context.Request.Headers["Authorization"]);
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                });
                // The token "t1" arrives as "Bearer t1", and the UTF-8 body with 中 comes back
                // unchanged.
                Assert.Equal("POST:{\"a\":\"中\"}:Bearer t1", HttpHelper.Http("POST", url, "{\"a\":\"中\"}", true, "t1", true));
                Assert.Equal("GET::t2", HttpHelper.HttpGet(url, true, "t2"));
                // With a null token the Authorization part of the echo is empty, which gives
                // "PUT:x:".
                Assert.Equal("PUT:x:", Encoding.UTF8.GetString(HttpHelper.HttpBytes("PUT", url, "x", false, null, true)));
                // With the fourth argument true, a reply carrying "success":false becomes an empty
                // string. With it false, the same reply is returned as is.
                Assert.Equal("", HttpHelper.Http("POST", url, "fail", true, null, true));
                Assert.Equal("{\"success\":false}", HttpHelper.Http("POST", url, "fail", false, null, true));
                listener.Stop();
            }
            // With the listener stopped the request fails. A last argument of false makes Http
            // return an empty string, and true lets the exception escape.
            Assert.Equal("", HttpHelper.Http("GET", url, "", false, null, false));
            Assert.ThrowsAny<Exception>(() => HttpHelper.Http("GET", url, "", false, null, true));
        }

        [Fact]
        public void P30_HashesCiphersAndEncodings()
        {
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", TelleLia.Pub.MD5.Md5String("abc"));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", new TelleLia.Pub.MD5().HashString("abc"));
            // Md5String16 returns the middle 16 digits of the 32-digit digest above, positions 9
            // to 24.
            Assert.Equal("3CD24FB0D6963F7D", TelleLia.Pub.MD5.Md5String16("abc"));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Sha.Sha256String("abc"));

            using (System.Security.Cryptography.RSA key = System.Security.Cryptography.RSA.Create(1024))
            {
                // Encrypt takes the public key as .NET XML, and Encrypt2 takes it as Base64
                // SubjectPublicKeyInfo. Both return Base64.
                string viaXml = TelleLia.Pub.RSA.Encrypt("密码", key.ToXmlString(false));
                string viaPem = TelleLia.Pub.RSA.Encrypt2("密码", Convert.ToBase64String(key.ExportSubjectPublicKeyInfo()));
                foreach (string cipher in new[] { viaXml, viaPem })
                {
                    // Decrypting with the private key and PKCS#1 v1.5 padding, then reading UTF-8,
                    // must give the original text for both ciphertexts.
                    byte[] clear = key.Decrypt(Convert.FromBase64String(cipher), System.Security.Cryptography.RSAEncryptionPadding.Pkcs1);
                    Assert.Equal("密码", Encoding.UTF8.GetString(clear));
                }
            }

            DES des = new DES();
            string encrypted = des.EncryptString("短信内容", "12345678");
            // The DES output is upper-case hex byte pairs joined by dashes, and the same
            // 8-character key decrypts it.
            Assert.Matches("^[0-9A-F]{2}(-[0-9A-F]{2})+$", encrypted);
            Assert.Equal("短信内容", des.DecryptString(encrypted, "12345678"));
            BASE64 base64 = new BASE64();
            Assert.Equal("5Lit5paH", base64.EncryptString("中文"));
            Assert.Equal("中文", base64.DecryptString("5Lit5paH"));
            // Input that is not Base64 yields an empty string instead of an exception.
            Assert.Equal("", base64.DecryptString("not base64!"));
            // "=3D" becomes "=", the three bytes E4 B8 AD read as UTF-8 become 中, and plain
            // characters pass through.
            Assert.Equal("a=b中c", DecodeQP.ConvertHexContent("a=3Db=E4=B8=ADc", "utf-8"));
        }

        [Fact]
        public void P30_QuotedPrintable_DecodesCodePageText()
        {
            // The charset name picks the decoding, so four hex bytes read as GB2312 give two
            // characters.
            Assert.Equal("中文", DecodeQP.ConvertHexContent("=D6=D0=CE=C4", "gb2312"));
        }

        [Fact]
        public void P31_RegexHelpers_MatchWholeNamesOnly()
        {
            // Only the bare dept_code is prefixed with A01. and upper-cased. B01.DEPT_CODE keeps
            // its table, and DEPT_CODE2 is a different name.
            Assert.Equal(" A01.DEPT_CODE ='01' and B01.DEPT_CODE='0' and DEPT_CODE2=1", HrRegex.TransDept_code("dept_code='01' and B01.DEPT_CODE='0' and DEPT_CODE2=1"));
            // Matching ignores case but needs the whole name, so a0191 matches A0191 and A01910
            // does not.
            Assert.True(HrRegex.IsWholeMatch("select a0191 from A01", "A0191"));
            Assert.False(HrRegex.IsWholeMatch("select A01910 from A01", "A0191"));
            // The lookbehind skips a name that follows a dot, so X.A0191 stays and only the bare
            // A0191 is replaced.
            Assert.Equal("B.A0191 in (X.A0191)", HrRegex.ReplaceWholeMatch("A0191 in (X.A0191)", @"(?<!\.)A0191", "B.A0191"));
        }

        [Fact]
        public void P32_LogEntries_GoToTheLogFile()
        {
            // A fresh GUID makes each entry unique, so text from earlier runs cannot satisfy the
            // Contains checks.
            string tag = Guid.NewGuid().ToString("N");
            HrLogClass.WriteLog("w" + tag, "HrTest");
            MailLogClass.WriteLog("m" + tag);
            new HrEvent(1) { EventType = 2, ModuleId = "03", Message = "e" + tag }.LogHrEvent();
            // A blank message is also passed, and this call only has to not throw.
            new HrEvent(1) { Message = " " }.LogHrEvent();
            // All three writers append to Log/HrBLL.log under the application base directory, each
            // entry prefixed with its source name and a colon.
            string log = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Log", "HrBLL.log"));
            Assert.Contains("HrTest:w" + tag, log);
            Assert.Contains("HrMailLog:m" + tag, log);
            Assert.Contains("HrEvent:EventType：2 ModuleId：03 LogMessage：e" + tag, log);
        }

        [Fact]
        public void P32_AttackLog_GoesIntoTheHrLogAttackFolder()
        {
            // The current directory is process-wide, so it is moved into a temporary root/web and
            // restored in finally even if the write throws.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string current = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(Path.Combine(root, "web"));
            Directory.SetCurrentDirectory(Path.Combine(root, "web"));
            try
            {
                HrEvent.LogAttack2File("select 1");
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
            // The entry is expected under HRLOG beside web, one level above the working directory,
            // in a file named by today's date as yyyyMMdd.
            Assert.Contains("select 1", File.ReadAllText(Path.Combine(root, "HRLOG", "Attack", DateTime.Now.ToString("yyyyMMdd") + "_Attacklog.txt")));
        }

        [Fact]
        public void P33_DongleRead_FindsNoDongleAndAnswersZero()
        {
            uint hid = 0;
            // With no dongle attached, Read returns the string "0".
            Assert.Equal("0", new HrReadDog().Read(ref hid));
        }

        [Fact]
        public void P35_WeiXinSettings_AreReadOnce()
        {
            // The column A01WeixinIdField is read into the property spelled A01WeiXinIdFeild.
            TestDb.Exec("insert into WeiXin_Paras (ParaName, A01WeixinIdField) values ('默认', 'A0190')");
            TestDb.Exec("insert into WeiXin_Basic values ('http://127.0.0.1:9/wx', '1=1', 'A0191=''01''', '2026-01-01 08:30:00', '2026-01-01 17:30:00', 'corp1', 's')");
            Assert.Equal("A0190", WeiXinGlobal.WeiXinParam.A01WeiXinIdFeild);
            WeiXinBasic basic = WeiXinGlobal.WeiXinBasic;
            // The hours 8 and 17 come from the stored 08:30 and 17:30 date-times, and the doubled
            // quote was stored as A0191='01'.
            Assert.Equal(("corp1", "A0191='01'", 8, 17), (basic.CorpID, basic.UserCondition, basic.GoToWorkTime.Hour, basic.AfterWorkTime.Hour));
        }

        [Fact]
        public void P36_CachedSettings_AreReadAgainOnlyAfterClearDictionary()
        {
            TestDb.Exec("insert into WebParams (ParamName, ParamValue) values ('P', '1')");
            TestDb.Exec("insert into K_Paras (ParamId, Param_Name, Date_Start, StartAtLastMonth) values (1, 'a', 1, 0)");
            TestDb.Exec("insert into WeiXin_Paras (ParaName, A01WeixinIdField) values ('默认', 'A0190')");
            TestDb.Exec("insert into ServiceParas (ParaName, EnableSmsService) values ('默认', 0)");
            // The four values concatenate, for example "1" + 1 + "A0190" + False gives
            // "11A0190False".
            Func<string> read = () => WebParams.GetParamValueByName("P") + AttParaList.GetAttPara(1).DateStart + WeiXinGlobal.WeiXinParam.A01WeiXinIdFeild + ServiceParas.Get().EnableSmsService;
            Assert.Equal("11A0190False", read());
            TestDb.Exec("update WebParams set ParamValue = '2'; update K_Paras set Date_Start = 2; update WeiXin_Paras set A01WeixinIdField = 'A0188'; update ServiceParas set EnableSmsService = 1");
            // All four rows changed, yet the same text returns, so each value came from its cache.
            Assert.Equal("11A0190False", read());
            WebParams.ClearDictionary();
            AttParaList.ClearDictionary();
            WeiXinGlobal.ClearDictionary();
            ServiceParas.ClearDictionary();
            // After all four ClearDictionary calls, each value is read again: "2" + 2 + "A0188" +
            // True.
            Assert.Equal("22A0188True", read());
        }
    }
}
