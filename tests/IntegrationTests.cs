/*
 * Integration tests for the HR layer's outside links: directory log-in and directory sync, the IDM
 * password check, the token reader, the e-sign signing helpers, the door-access sender and the two
 * punch-card classes, all run against a test database. The constructor rebuilds the database
 * before every test. Each test seeds the settings rows it needs with TestDb.Exec and reads results
 * back with TestDb.Scalar. Directory tests first call StartSlapd, then DirectoryRow to write the
 * server path and service account. The HTTP tests start services from HrBLL.Tests.Services and
 * point a settings row at their Url, disposing them at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using HrBLL.Tests.Services;
using TelleLia.AD;
using TelleLia.ALDD.Class;
using TelleLia.Pub;
using TelleLia.ThirdPart;
using TelleLia.WxQy.Class;
using Xunit;

namespace HrBLL.Tests
{
    /// <summary>
    /// The directory, IDM, e-sign, door-access, DingTalk and WeChat Work links on a SQLite database from db/; the directory is Debian's slapd on 127.0.0.1:389,
    /// started by tests/ldap/start-slapd.sh; the IDM and door-access services are the stand-ins in stubs/Services.
    /// </summary>
    public class IntegrationTests
    {
        /// <summary>
        /// Distinguished name of the service account that DirectoryRow writes as Username. Its
        /// password, 'svc-pass', goes into the same row.
        /// </summary>
        private const string Svc = "cn=svc,dc=example,dc=test";

        /// <summary>
        /// xUnit makes a new instance for every test, so TestDb.Create runs before each one and no
        /// rows carry over between tests.
        /// </summary>
        public IntegrationTests()
        {
            TestDb.Create();
        }

        /// <summary>
        /// Runs start-slapd.sh with sh from the repository root. A non-zero exit fails the test and
        /// shows the script's error output.
        /// </summary>
        private static void StartSlapd()
        {
            Process p = Process.Start(new ProcessStartInfo("sh", Path.Combine(TestDb.Root, "tests", "ldap", "start-slapd.sh")) { RedirectStandardError = true });
            // Standard error is read to its end before WaitForExit, so the script cannot stall on
            // a full pipe while the test waits for it.
            string error = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, "slapd: " + error);
        }

        /// <summary>
        /// Writes the one WebLastUpdateLog row the directory code works from: ADName picks the
        /// directory kind ("AD" or "BELBELIX" here), ADPath the LDAP or LDAPS URL, and
        /// Username/Password the service account. OffLineA0191 is '离职', the A0191 value the
        /// UpdateDA test later uses to take a person out, and A0101 is the HrADNameField. The
        /// arguments are pasted into the SQL text between quotes.
        /// </summary>
        private static void DirectoryRow(string adName, string adPath)
        {
            TestDb.Exec("insert into WebLastUpdateLog(ADName,UpdateTime,ADPath,Username,Password,OffLineA0191,HrADNameField) values ('"
                + adName + "','1999-01-01','" + adPath + "','" + Svc + "','svc-pass','离职','A0101')");
        }

        // the service account finds the user by sAMAccountName under the ADPath's DC= parts, then the user binds
        [Theory]
        [InlineData("LDAP://127.0.0.1/DC=example,DC=test")]
        [InlineData("LDAP://127.0.0.1/OU=Staff,DC=example,DC=test")]
        public void Login2_RightPasswordOnly(string adPath)
        {
            // Runs once with the domain root and once with an OU as ADPath. Both paths must give
            // the same six answers.
            StartSlapd();
            DirectoryRow("AD", adPath);
            Assert.True(ADHelper.ADHelper.Login2("127.0.0.1", "zhangsan", "right-pass"));
            // A differently cased account name still logs in, so the account lookup ignores case.
            Assert.True(ADHelper.ADHelper.Login2("127.0.0.1", "ZhangSan", "right-pass"));
            Assert.False(ADHelper.ADHelper.Login2("127.0.0.1", "zhangsan", "wrong-pass"));
            // An empty password must fail. In LDAP a simple bind with an empty password counts as
            // an unauthenticated bind, so a bare bind result would not prove the password.
            Assert.False(ADHelper.ADHelper.Login2("127.0.0.1", "zhangsan", ""));
            // The right password of one account must not open another account.
            Assert.False(ADHelper.ADHelper.Login2("127.0.0.1", "lisi", "right-pass"));
            // A trailing * must not match the account through the search filter.
            Assert.False(ADHelper.ADHelper.Login2("127.0.0.1", "zhangsan*", "right-pass"));
        }

        // the directory form of log-in: the account's WebADServer row names a host without LDAP://, so HrUserFun.Login checks it through Login2
        [Fact]
        public void P1_AdLogIn_ChecksThePasswordInTheDirectory()
        {
            StartSlapd();
            DirectoryRow("AD", "LDAP://127.0.0.1/DC=example,DC=test");
            TestDb.Exec("insert into WebADServer (ADNo, ADServer, DefaultServer) values ('AD1', '127.0.0.1', 1)");
            // Person 8 has employee code E008, A0191 '01', and is linked to the directory account
            // and to server AD1.
            TestDb.Exec("insert into A01 (A0188, A0101, A0190, A0191, Deleted, ADAccountName, ADNo) values (8, '张三', 'E008', '01', 0, 'zhangsan', 'AD1')");
            // SelfHelpRange holds '01,', which contains the person's A0191 value '01'.
            TestDb.Exec("insert into WebParams (ParamName, ParamValue) values ('SelfHelpRange', '01,')");
            string name = "zhangsan";
            // On success Login returns the person's A0188 (8) and rewrites the ref name from the
            // account name to the employee code A0190.
            Assert.Equal(8, new HrUserFun(0).Login("1", "", ref name, "right-pass", false));
            Assert.Equal("E008", name);
            // The name is reset because the successful call above replaced it with E008.
            name = "zhangsan";
            // A wrong password makes Login return -1.
            Assert.Equal(-1, new HrUserFun(0).Login("1", "", ref name, "wrong-pass", false));
        }

        [Fact]
        public void Login2_LdapsPathUsesPort636()
        {
            // No directory server is started here; the only thing listening is a plain TCP
            // listener on the LDAPS port 636 of the loopback address.
            DirectoryRow("AD", "LDAPS://127.0.0.1/DC=example,DC=test");
            TcpListener listener = new TcpListener(IPAddress.Loopback, 636);
            listener.Start();
            try
            {
                // Login2 blocks until its connection ends, so it runs on a task while the test
                // accepts the connection.
                var login = System.Threading.Tasks.Task.Run(() => ADHelper.ADHelper.Login2("127.0.0.1", "zhangsan", "right-pass"));
                var accepted = listener.AcceptTcpClientAsync();
                // A connection arriving within 5 seconds shows that an LDAPS path dials port 636.
                Assert.True(accepted.Wait(5000));
                // the stand-in speaks no TLS and hangs up, so the log-in fails after connecting
                accepted.Result.Dispose();
                // Login2 must return within 10 seconds and report failure.
                Assert.True(login.Wait(10000));
                Assert.False(login.Result);
            }
            finally
            {
                // Stopping the listener in finally frees port 636 even when an assertion above
                // fails.
                listener.Stop();
            }
        }

        // a BELBELIX row: a new person is written to the directory and can then log in through it
        [Fact]
        public void UpdateDA_BelbelixRowWritesPeople()
        {
            StartSlapd();
            // The BELBELIX row's ADPath names the Staff OU as the container where people are
            // written.
            DirectoryRow("BELBELIX", "LDAP://127.0.0.1/ou=Staff,dc=example,dc=test");
            // A GUID-based name of 8 hex characters differs on each run, so the sync always has to
            // create a new entry.
            string account = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Person 7 is in state '在职', has an OPDate, an account name and the password p7 that
            // the sync writes to the directory.
            TestDb.Exec("insert into A01(A0188,A0101,A0191,Deleted,OPDate,ADAccountName,ADPassword) values (7,'王五','在职',0,'2026-01-01','" + account + "','p7')");
            // The first sync returns "更新成功！" and creates the entry, which can then bind with p7 on
            // the next line.
            Assert.Equal("更新成功！", ADHelper.ADHelper.UpdateDA(1));
            Assert.True(ADHelper.ADHelper.Login2("127.0.0.1", account, "p7"));
            // A second sync with no change returns "没有数据需要更新！", so rows already written are not
            // picked up again.
            Assert.Equal("没有数据需要更新！", ADHelper.ADHelper.UpdateDA(1));

            // Setting A0191 to the row's OffLineA0191 value and OPDate a day ahead makes the
            // person newer than the last sync. The next sync then acts on the change, and the
            // account can no longer bind.
            TestDb.Exec("update A01 set A0191='离职', OPDate=datetime('now','+1 day')");
            Assert.Equal("更新成功！", ADHelper.ADHelper.UpdateDA(1));
            Assert.False(ADHelper.ADHelper.Login2("127.0.0.1", account, "p7"));
        }

        // a user's directory path puts "/" between the server and the user's DN, as an OU's path does
        [Fact]
        public void GetUserPath_JoinsServerAndDn()
        {
            // The constructed object is discarded. Only its effect on the static server path,
            // which GetUserPath reads, is needed.
            new ADHelper.ADHelper("LDAP://dc.example.test", "EXAMPLE", "svc", "svc-pass");
            // The OU path "A/B" is reversed into OU=B,OU=A, so the last segment becomes the OU
            // nearest the user.
            Assert.Equal("LDAP://dc.example.test/CN=张三,OU=B,OU=A,DC=ExampleDomain,DC=example", ADHelper.ADHelper.GetUserPath("张三", "A/B"));
        }

        // the IDM service checks the signed headers and the user's password
        [Fact]
        public void IdmLogin_SignedRequestAndPassword()
        {
            // The service knows client "hr" with key "idm-key" and one user whose password holds a
            // double quote. This checks that the quote survives the request encoding.
            using (IdmService idm = new IdmService("hr", "idm-key", new Dictionary<string, string> { { "zhangsan", "pa\"ss" } }))
            {
                // The IDMAUTH row gives QueryUser the login URL, the client id (UserID) and the
                // signing key (PassW).
                TestDb.Exec("insert into MIVIVAN_IFParas(ParaName,IP,UserID,PassW) values ('IDMAUTH','" + idm.Url + "/login','hr','idm-key')");
                Assert.True(new LandedorLogin().QueryUser("zhangsan", "pa\"ss"));
                Assert.False(new LandedorLogin().QueryUser("zhangsan", "other"));
                // With a different stored key the headers are signed wrongly, so even the right
                // password is refused.
                TestDb.Exec("update MIVIVAN_IFParas set PassW='wrong-key'");
                Assert.False(new LandedorLogin().QueryUser("zhangsan", "pa\"ss"));
            }
        }

        // a token is 20 bytes, the user name, then SHA-1 of the token with its last 20 bytes set to the key
        [Fact]
        public void KKLogin_TokenLayoutAndKey()
        {
            // The key is the 20 bytes 50 to 69. The body is the bytes 1 to 20 followed by the
            // UTF-8 user name, and the token is Base64 of body + SHA-1(body + key).
            byte[] key = Enumerable.Range(50, 20).Select(i => (byte)i).ToArray();
            byte[] body = Enumerable.Range(1, 20).Select(i => (byte)i).Concat(Encoding.UTF8.GetBytes("zhangsan")).ToArray();
            string token = Convert.ToBase64String(body.Concat(SHA1.HashData(body.Concat(key).ToArray())).ToArray());

            // GetLogicName returns the bytes between the 20-byte prefix and the 20-byte hash, as
            // text.
            Assert.Equal("zhangsan", KKLogin.GetLogicName(token));
            // CompareKey takes the key as Base64, recomputes the hash and compares it with the
            // token's last 20 bytes.
            Assert.True(KKLogin.CompareKey(token, Convert.ToBase64String(key)));
            // Changing one key byte must change the hash and make the check fail.
            key[0]++;
            Assert.False(KKLogin.CompareKey(token, Convert.ToBase64String(key)));
        }

        // e-sign settings from the 默认 row; Content-MD5 and the HMAC-SHA256 signature of a known body and key
        [Fact]
        public void ESign_SettingsMd5AndSignature()
        {
            // ESignParas.Get reads the row named 默认. AppId and AppKey here feed the headers and
            // the signature checked below.
            TestDb.Exec("insert into ESignParas(ParaName,EnableESign,Url,AppId,AppKey,PsnAccount,HcmPCUrl) values ('默认',1,'http://127.0.0.1','app-1','test-app-key','','')");
            Assert.True(ESignParas.Get().EnableESign);

            // Content-MD5 is the Base64 of the body's MD5 digest. The expected value fits this
            // exact body text only.
            string md5 = ESignHelper.GetBodyContentMD5("{\"docs\":[{\"fileId\":\"f1\"}]}");
            Assert.Equal("4JkDgnGhdwoc10b4IIu4OQ==", md5);
            // The signature covers the request path and the Content-MD5 and is keyed by the row's
            // AppKey. Changing the key, path or body changes the expected value.
            string signature = ESignHelper.GetSignature("/v3/sign-flow/create-by-file", md5);
            Assert.Equal("8h2rvU19TfL6ZbWV7V3Hfh+egv8ctUpo6q0emMqIRI0=", signature);
            Dictionary<string, string> headers = ESignHelper.GetHeaders(signature, md5);
            Assert.Equal("app-1", headers["X-Tsign-Open-App-Id"]);
            Assert.Equal(md5, headers["Content-MD5"]);
        }

        /// <summary>
        /// Starts the door-access service with the given number of records and writes two
        /// ServiceParas rows: '旧' with a NULL URL and empty fields, and '默认' pointing at the
        /// service. The code under test has to pick the '默认' row. The caller disposes the service.
        /// </summary>
        private static DoorAccessService DoorAccess(int records)
        {
            DoorAccessService door = new DoorAccessService("admin", "door-pass", "cid", "csecret", records);
            TestDb.Exec("insert into ServiceParas(ParamID,ParaName,ICCMenJinUrl,ICCMenJinUserName,ICCMenJinPassWord,ICCMenJinClientId,ICCMenJinClientSecret,ICCMenJinService,ICCMenJinBeginTime) values (1,'旧',NULL,'','','','','',''),"
                + "(2,'默认','" + door.Url + "','admin','door-pass','cid','csecret','evo-brm','2026-12-01 00:00:00')");
            return door;
        }

        // door access: the token is fetched with the RSA-encrypted password; the data to send comes from stored procedures (SQL Server)
        [Fact]
        public void DoorAccess_TokenThenStoredProcedures()
        {
            using (DoorAccessService door = DoorAccess(0))
            {
                // With a wrong password SendData throws exactly System.Exception, and TokensIssued
                // stays 0.
                TestDb.Exec("update ServiceParas set ICCMenJinPassWord='wrong' where ParaName='默认'");
                Assert.Throws<Exception>(() => ICCMenJin.SendData(new ICCMenJinOpt()));
                Assert.Equal(0, door.TokensIssued);
                TestDb.Exec("update ServiceParas set ICCMenJinPassWord='door-pass' where ParaName='默认'");
                // ServiceParas keeps the settings it has read. The cache is cleared so the
                // corrected password is read again.
                ServiceParas.ClearDictionary();
                // With the right password a token is issued. The following step, which gets its
                // data from stored procedures, throws on this database before any data call
                // reaches the service, as the empty Calls list shows.
                Assert.ThrowsAny<Exception>(() => ICCMenJin.SendData(new ICCMenJinOpt { SyncOrgAdd = true }));
                Assert.Equal(1, door.TokensIssued);
                Assert.Empty(door.Calls);
            }
        }

        // DingTalk settings and the punch log
        [Fact]
        public void DingDing_SettingsAndLog()
        {
            // The row has no CheckDateTo and no SyncTimeType. The asserts below show their
            // defaults: an empty string and "1".
            TestDb.Exec("insert into DdAttCardBasic(ID,AppKey,AppSecret,CheckDateFrom,EnableAytoSync) values (1,'dk','ds','2026-12-01 08:30:00',1)");
            DingDingClass dd = new DingDingClass();
            var basic = dd.GetDdAttCardBasic();
            Assert.Equal("dk", basic.AppKey);
            Assert.Equal("2026-12-01 08:30:00", basic.CheckDateFrom);
            Assert.Equal("", basic.CheckDateTo);
            Assert.Equal("1", basic.SyncTimeType);

            // The arguments are the user list, code "0", message "ok", time, OpName "7" and
            // AcquisitionType "手动".
            dd.WriteLog("u1,u2", "0", "ok", "2026-12-01", "7", "手动");
            // ErrMsg is built as "userList:" + users + ",time:" + time + ",Msg:" + message.
            Assert.Equal("userList:u1,u2,time:2026-12-01,Msg:ok", TestDb.Scalar("select ErrMsg from DdAttCardlog where OpName='7' and AcquisitionType='手动'"));
        }

        // WeChat Work settings (defaults for empty fields) and the check-in log
        [Fact]
        public void WeiXin_SettingsAndLog()
        {
            // Fields not given in the row come back with defaults: OpenCheckinDataType 3 and
            // ToDaySyncTime1 "0".
            TestDb.Exec("insert into WxAttCardBasic(ID,CorpId,Secret,StartTime,EndTime) values (1,'corp1','s1','2026-12-01','2026-12-31')");
            WeiXinClass wx = new WeiXinClass();
            var basic = wx.GetWxAttCardBasic();
            Assert.Equal("corp1", basic.CorpId);
            Assert.Equal(3, basic.OpenCheckinDataType);
            Assert.Equal("0", basic.ToDaySyncTime1);

            // The error log row keeps the CorpId it was written with, so logs of different corps
            // stay apart.
            wx.WriteLog("u1", "999", "数据写入出错", "1764547200", "7", "1", "corp1");
            Assert.Equal("corp1", TestDb.Scalar("select CorpId from WxAttCardlog where ErrCode='999'"));
            // In a leap year, a range from the 31st to the last day of the next month gives false.
            // Moving the end one day further gives true.
            Assert.False(wx.CompareDate("2020-01-31", "2020-02-29"));
            Assert.True(wx.CompareDate("2020-01-31", "2020-03-01"));
        }

        // DingTalk and WeChat Work: IF NOT EXISTS … BEGIN insert … END stores each punch once
        [Fact]
        public void DingDingAndWeiXin_PunchesAreStoredOnce()
        {
            // The same punch is inserted twice through each class, with the same user, times and
            // corp. Each table must still hold one row.
            var dd = new List<TelleLia.ALDD.Dto.CardResultDtoInfo> { new TelleLia.ALDD.Dto.CardResultDtoInfo { userId = "u1", workDate = "1764547200000", userCheckTime = "1764577800000", sourceType = "APP" } };
            new DingDingClass().InsertDdCard(dd, "7");
            new DingDingClass().InsertDdCard(dd, "7");
            var wx = new List<TelleLia.WxQy.Dto.CardResultDtoInfo> { new TelleLia.WxQy.Dto.CardResultDtoInfo { userid = "u1", checkin_type = "上班打卡", checkin_time = 1764577800 } };
            new WeiXinClass().InsertWxCard(wx, "7", "corp1");
            new WeiXinClass().InsertWxCard(wx, "7", "corp1");
            Assert.Equal((1, 1), (TestDb.Scalar("select count(*) from Dd_Card where UserId='u1'"), TestDb.Scalar("select count(*) from Wx_Card where UserId='u1' and CorpId='corp1'")));
        }
    }
}
