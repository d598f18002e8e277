/*
 * Pushes departments, people, attendance-group membership and freeze status from stored procedures
 * to an ICC gateway, then pulls attendance records back. SendData fetches one bearer token and
 * runs the steps in a fixed order: departments, people, group, freeze, cards. Each push step runs
 * a procedure for pending rows, builds one JSON body per row, sends it through DoSendData, and on
 * a response containing "code":"0" runs a matching _OK procedure with the row id. The card step
 * pages through records since ServiceParas.ICCMenJinBeginTime, inserts each one, and moves that
 * start time forward after the last page. Any exception stops the remaining steps, is logged and
 * is rethrown to the caller.
 */
using TelleLia.HrLog;
using TelleLia.Pub;
using MyHRDAL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace TelleLia.ThirdPart
{
    public class ICCMenJin
    {
        /// <summary>
        /// The opt flags choose which push and pull parts run; the freeze step runs on every call
        /// whatever the flags say.
        /// </summary>
        public static void SendData(ICCMenJinOpt opt)
        {
            try
            {
                // One token is obtained per call and passed to every step.
                var token = GetToken();
                SendOrg(token, opt);
                SendEmp(token, opt);
                SendEmpGroup(token, opt);
                SendEmpFreeze(token, opt);
                GetCard(token, opt);
            }
            catch (Exception ex)
            {
                // Both the outer and the inner exception messages go into a single log line before
                // the exception is rethrown.
                var msg = "错误1：" + ex.Message;
                if (ex.InnerException != null) { msg += "错误2：" + ex.InnerException.Message; }
                WriteLog(msg);
                throw ex;
            }
        }
        /// <summary>
        /// Logs in with two requests: a GET for the gateway public key, then a POST password grant
        /// whose password is encrypted with that key by RSA.Encrypt2. It returns data.access_token
        /// from the second response and throws if either response fails the code check or lacks the
        /// expected field.
        /// </summary>
        private static string GetToken()
        {
            WriteLog("获取Token");
            var sp = ServiceParas.Get();
            var url = sp.ICCMenJinUrl + "/evo-apigw/evo-oauth/1.0.0/oauth/public-key";
            var response = HttpHelper.Http("GET", url, "", false, null, true, "application/json", null);
            WriteLog("GetToken-publicKey-response:" + response);
            // Success is a plain substring test, so it only matches "code":"0" written with no
            // spaces; any other formatting counts as a failure.
            if (!response.Contains("\"code\":\"0\""))
            {
                throw new Exception("获取PublicKey失败");
            }
            var keyData = JObject.Parse(response)["data"];
            if (keyData == null)
            {
                throw new Exception("PublicKey内容无效");
            }
            var keyToken = keyData["publicKey"];
            if (keyToken == null)
            {
                throw new Exception("PublicKey内容无效");
            }
            var publicKey = keyToken.Value<string>();
            var passWord = RSA.Encrypt2(sp.ICCMenJinPassWord, publicKey);
            url = sp.ICCMenJinUrl + "/evo-apigw/evo-oauth/1.0.0/oauth/extend/token";
            // The request body carries the encrypted password, the client id and secret, and the
            // same public key that was used for the encryption.
            string data = "{\"grant_type\":\"password\",\"username\":\"" + sp.ICCMenJinUserName + "\",\"password\":\"" + passWord + "\",\"client_id\":\"" + sp.ICCMenJinClientId + "\",\"client_secret\":\"" + sp.ICCMenJinClientSecret + "\",\"public_key\":\"" + publicKey + "\"}";
            // Only the username and client id are written to this log line.
            WriteLog("GetToken-data:username=" + sp.ICCMenJinUserName + ",client_id=" + sp.ICCMenJinClientId);
            response = HttpHelper.Http("POST", url, data, false, null, true, "application/json", null);
            if (!response.Contains("\"code\":\"0\""))
            {
                // The token response is logged in full only on failure; on success the log records
                // just "ok".
                WriteLog("GetToken-response:" + response);
                throw new Exception("获取Token失败");
            }
            WriteLog("GetToken-response:ok");
            var tokenData = JObject.Parse(response)["data"];
            if (tokenData == null)
            {
                throw new Exception("Token内容无效");
            }
            var tokenValue = tokenData["access_token"];
            if (tokenValue == null)
            {
                throw new Exception("Token内容无效");
            }
            var token = tokenValue.Value<string>();
            return token;
        }

        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return true; //总是接受
        }

        /// <summary>
        /// Each of the three blocks is gated by its own flag and reads its own procedure, so add,
        /// edit and delete can be enabled independently.
        /// </summary>
        private static void SendOrg(string token, ICCMenJinOpt opt)
        {
            var sp = ServiceParas.Get();
            if (opt.SyncOrgAdd)
            {
                WriteLog("部门新增");
                var url = sp.ICCMenJinUrl + "/evo-apigw/evo-brm/1.0.0/department/add";
                var dt = GetData("CCIMenJin_Org_Add").Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    // A NULL parentId is written as the unquoted JSON literal null, and any other
                    // value as unquoted text; a row with parentId 7 gives "parentId":7.
                    var parentId = row["parentId"] == DBNull.Value ? "null" : row["parentId"].ToString();
                    // name and memo pass through Esc, so quotes and backslashes inside them are
                    // escaped instead of ending the JSON string.
                    var data = "{" + string.Format("\"parentId\":{0},\"name\":\"{1}\",", parentId, Esc(row["name"]))
                             + string.Format("\"memo\":\"{0}\",", Esc(row["memo"]))
                             + "\"depOperateLock\":{\"add\":0,\"delete\":0,\"update\":0,\"addPerson\":0},\"service\":\"evo-event\"}";
                    // For adds, DoSendData also reads the new department id from the response and
                    // passes it to the _OK procedure as a second argument.
                    DoSendData("POST", data, url, "CCIMenJin_Org_Add_OK", row["id"].ToString(), token);
                }
            }
            if (opt.SyncOrgEdit)
            {
                WriteLog("部门更新");
                var url = sp.ICCMenJinUrl + "/evo-apigw/evo-brm/1.0.0/department/update";
                var dt = GetData("CCIMenJin_Org_Edit").Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    var parentId = row["parentId"] == DBNull.Value ? "null" : row["parentId"].ToString();
                    // id and parentId are written unquoted, so these columns must hold numbers, or
                    // NULL for the parent.
                    var data = "{" + string.Format("\"id\":{0},\"parentId\":{1},\"name\":\"{2}\",", row["id"], parentId, Esc(row["name"]))
                             + string.Format("\"memo\":\"{0}\",", Esc(row["memo"]))
                             + "\"depOperateLock\":{\"add\":0,\"delete\":0,\"update\":0,\"addPerson\":0},\"service\":\"evo-event\"}";
                    DoSendData("PUT", data, url, "CCIMenJin_Org_Edit_OK", row["id"].ToString(), token);
                }

            }
            if (opt.SyncOrgDelete)
            {
                WriteLog("部门删除");
                var url = sp.ICCMenJinUrl + "/evo-apigw/evo-brm/1.0.0/department/delete";
                var dt = GetData("CCIMenJin_Org_Delete").Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    var data = "{" + string.Format("\"id\":{0},", row["id"])
                             + "\"service\":\"evo-event\"}";
                    // The delete is sent as an HTTP DELETE that still carries a JSON body with the
                    // id.
                    DoSendData("DELETE", data, url, "CCIMenJin_Org_Delete_OK", row["id"].ToString(), token);
                }

            }
        }

        /// <summary>
        /// The person add sends one request per row, bundling that person's cards and cars; edit
        /// and delete send only the person fields or the id.
        /// </summary>
        private static void SendEmp(string token, ICCMenJinOpt opt)
        {
            var sp = ServiceParas.Get();
            if (opt.SyncEmpAdd)
            {
                WriteLog("人员新增");
                var url = sp.ICCMenJinUrl + "/evo-apigw/evo-brm/1.2.0/person/subsystem/save-person-all";
                var dt = GetData("CCIMenJin_Emp_Add").Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    // Cards and cars come from two more procedures called with the person id, so
                    // each added person costs two extra queries.
                    var dtCards = GetData("CCIMenJin_Emp_Add_Cards", row["id"].ToString()).Tables[0];
                    var dtCars = GetData("CCIMenJin_Emp_Add_Cars", row["id"].ToString()).Tables[0];
                    // paperType, personType, sex, departmentId and departmentType are inserted
                    // unquoted, so they must hold numeric text; a DBNull there formats as empty
                    // and leaves a gap in the JSON.
                    var data = "{" + string.Format("\"id\":\"{0}\",", Esc(row["id"]))
                             + string.Format("\"name\":\"{0}\",\"code\":\"{1}\",", Esc(row["name"]), Esc(row["code"]))
                             + string.Format("\"paperType\":{0},\"paperNumber\":\"{1}\",", row["paperType"], Esc(row["paperNumber"]))
                             + string.Format("\"paperAddress\":\"{0}\",\"personType\":{1},", Esc(row["paperAddress"]), row["personType"])
                             + string.Format("\"phone\":\"{0}\",\"sex\":{1},", Esc(row["phone"]), row["sex"])
                             + string.Format("\"departmentList\":[{{\"departmentId\":{0},\"departmentType\":{1}}}],", row["departmentId"], row["departmentType"])
                             + "\"service\":\"" + sp.ICCMenJinService + "\",\"cards\":" + JsonConvert.SerializeObject(dtCards) + ",\"cars\":" + JsonConvert.SerializeObject(dtCars) + "}";
                    DoSendData("POST", data, url, "CCIMenJin_Emp_Add_OK", row["id"].ToString(), token);
                }
            }
            if (opt.SyncEmpEdit)
            {
                WriteLog("人员更新");
                var url = sp.ICCMenJinUrl + "/evo-apigw/evo-brm/1.2.0/person/subsystem/update";
                var dt = GetData("CCIMenJin_Emp_Edit").Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    var data = "{" + string.Format("\"id\":\"{0}\",", Esc(row["id"]))
                             + string.Format("\"name\":\"{0}\",\"code\":\"{1}\",", Esc(row["name"]), Esc(row["code"]))
                             + string.Format("\"paperType\":{0},\"paperNumber\":\"{1}\",", row["paperType"], Esc(row["paperNumber"]))
                             + string.Format("\"paperAddress\":\"{0}\",\"personType\":{1},", Esc(row["paperAddress"]), row["personType"])
                             + string.Format("\"phone\":\"{0}\",\"sex\":{1},", Esc(row["phone"]), row["sex"])
                             + string.Format("\"departmentList\":[{{\"departmentId\":{0},\"departmentType\":{1}}}],", row["departmentId"], row["departmentType"])
                             + "\"service\":\"" + sp.ICCMenJinService + "\"}";
                    DoSendData("PUT", data, url, "CCIMenJin_Emp_Edit_OK", row["id"].ToString(), token);
                }
            }
            if (opt.SyncEmpDelete)
            {
                WriteLog("人员删除");
                var url = sp.ICCMenJinUrl + "/evo-apigw/evo-brm/1.0.0/person/delete";
                var dt = GetData("CCIMenJin_Emp_Delete").Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    // Delete takes an ids array but is sent one id per request, using POST rather
                    // than DELETE.
                    var data = "{" + string.Format("\"ids\":[{0}],", row["id"])
                             + "\"service\":\"" + sp.ICCMenJinService + "\"}";
                    DoSendData("POST", data, url, "CCIMenJin_Emp_Delete_OK", row["id"].ToString(), token);
                }
            }
        }

        private static void SendEmpGroup(string token, ICCMenJinOpt opt)
        {
            if (opt.SyncEmpGroupEdit)
            {
                WriteLog("人员加入考勤组");
                var sp = ServiceParas.Get();
                var url = sp.ICCMenJinUrl + "/evo-apigw/evo-attendance/1.0.0/attendance/group/update";
                var dt = GetData("CCIMenJin_Emp_Group_Edit").Tables[0];
                foreach (DataRow row in dt.Rows)
                {
                    // The group id, name and comment are fixed in this body; each row adds a
                    // single person to that group in its own request.
                    var data = "{\"id\":\"4\",\"name\":\"考勤\",\"comment\":\"\",\"addPersons\":[" + string.Format("{0}", row["id"]) + "]}";
                    DoSendData("POST", data, url, "CCIMenJin_Emp_Group_Edit_OK", row["id"].ToString(), token);
                }
            }
        }

        /// <summary>
        /// Unlike the other steps, no opt flag gates this one, so the freeze procedure is read on
        /// every SendData call; each row's status value goes straight into the body.
        /// </summary>
        private static void SendEmpFreeze(string token, ICCMenJinOpt opt)
        {
            WriteLog("人员冻结解冻");
            var sp = ServiceParas.Get();
            var url = sp.ICCMenJinUrl + "/evo-apigw/evo-brm/1.2.0/person/freeze";
            var dt = GetData("CCIMenJin_Emp_Freeze").Tables[0];
            foreach (DataRow row in dt.Rows)
            {
                var data = "{" + string.Format("\"status\":{0},", row["status"]) + string.Format("\"ids\":[{0}]", row["id"]) + "}";
                DoSendData("POST", data, url, "CCIMenJin_Emp_Freeze_OK", row["id"].ToString(), token);
            }
        }

        /// <summary>
        /// Does nothing unless GetCardData is set and ICCMenJinBeginTime is non-empty; otherwise it
        /// requests records from that start time to now in pages of 20, beginning at page 1.
        /// </summary>
        private static void GetCard(string token, ICCMenJinOpt opt)
        {
            if (opt.GetCardData)
            {
                var sp = ServiceParas.Get();
                if (string.IsNullOrEmpty(sp.ICCMenJinBeginTime))
                {
                    return;
                }

                WriteLog(sp.ICCMenJinBeginTime);
                WriteLog("刷卡数据");
                // The end of the window is taken once here and kept for every page of this run.
                var now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                CardReq req = new CardReq();
                req.pageNum = 1;
                req.pageSize = 20;
                req.actionTimeAfter = sp.ICCMenJinBeginTime;
                req.actionTimeBefore = now;
                var url = sp.ICCMenJinUrl + "/evo-apigw/evo-attendance/1.0.0/attendance/record/page";

                DoSendCardData(req, url, "CCIMenJin_Card_OK", 1, token);
            }
        }

        /// <summary>
        /// Builds "Exec &lt;spName&gt;", optionally followed by the id as a quoted T-SQL literal
        /// with any single quote doubled; for example, id O'Brien becomes 'O''Brien'. A database
        /// error held in LastException is thrown, and callers read Tables[0] of the result.
        /// </summary>
        private static DataSet GetData(string spName, string id = "")
        {
            var sql = "Exec " + spName + " ";
            if (!string.IsNullOrEmpty(id))
            {
                sql += "'" + id.Replace("'", "''") + "'";
            }
            var dal = new THRDAL();
            var ds = dal.ExecuteWithQuery(sql);
            if (dal.LastException != null)
            {
                throw dal.LastException;
            }
            return ds;
        }

        /// <summary>
        /// 往ICCMenJin发送数据
        /// </summary>
        /// <param name="method">POST,PUT,PATCH,DELETE</param>
        /// <param name="data">json数据</param>
        /// <param name="url">url</param>
        /// <param name="okSP">如果发送成功，执行此SP</param>
        /// <returns></returns>
        private static string DoSendData(string method, string data, string url, string okSP, string id, string token)
        {
            // Every gateway call uses the token in a "bearer " Authorization header.
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                {"Authorization","bearer " + token}
            };
            WriteLog("Req:" + data);
            string response = HttpHelper.Http(method, url, data, false, null, true, "application/json", headers);
            WriteLog("Res:" + response);
            // With no okSP the method returns "0" after logging, without looking at the response.
            if (string.IsNullOrEmpty(okSP))
            {
                return "0";
            }
            // The return value is the original row id, or the new id from the gateway after a
            // successful department add.
            var newId = id;
            // When the response is not a success, the okay procedure is not run for this row.
            if (response.Contains("\"code\":\"0\""))
            {
                var sql = "Exec " + okSP + " '" + id.Replace("'", "''") + "'";
                // Only department adds take the id assigned by the gateway; for example, row id 12
                // with data.id 305 produces Exec CCIMenJin_Org_Add_OK '12','305' and returns
                // "305".
                if (okSP.EndsWith("Org_Add_OK"))
                {
                    var resultData = JObject.Parse(response)["data"];
                    if (resultData == null)
                    {
                        throw new Exception("内容无效");
                    }
                    var resultId = resultData["id"];
                    if (resultId == null)
                    {
                        throw new Exception("内容无效");
                    }
                    // Value<int> throws if data.id cannot be read as an integer, which aborts
                    // SendData.
                    var id1 = resultId.Value<int>().ToString();
                    newId = id1;
                    sql += ",'" + id1 + "'";
                }
                var dal = new THRDAL();
                // A failure in the okay procedure is only logged, so the run goes on to the next
                // row.
                if (!dal.ExecuteNonQuery(sql))
                {
                    WriteLog(sql + "出错：" + dal.LastException.Message);
                }
            }
            return newId;
        }

        /// <summary>
        /// Fetches one page, inserts each record through okSP, then either records the new start
        /// time after the last page or recurses for the next page. If the response code is not "0",
        /// nothing is inserted and the start time stays the same, so the next run asks for the same
        /// window again.
        /// </summary>
        private static void DoSendCardData(CardReq req, string url, string okSP, int pageNum, string token)
        {
            var data = JsonConvert.SerializeObject(req);
            Dictionary<string, string> headers = new Dictionary<string, string>
            {
                {"Authorization","bearer " + token}
            };
            WriteLog("Req:" + data);
            string response = HttpHelper.Http("POST", url, data, false, null, true, "application/json", headers);
            WriteLog("Rsp:" + response);
            var rsp = JsonConvert.DeserializeObject<CardRsp>(response);
            if (rsp.code == "0")
            {
                // The command and its twelve varchar(500) parameters are built once per page and
                // reused, with only the values reset for each record.
                THRCommand cmd = new THRCommand("Exec " + okSP + " @actionTime,@attendanceType,@bySimilarity,@cardNo,@deptName,@orgName,@personCode,@personId,@personName,@reportTime,@siteId,@siteName");
                cmd.Parameters.Add("@actionTime", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@attendanceType", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@bySimilarity", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@cardNo", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@deptName", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@orgName", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@personCode", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@personId", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@personName", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@reportTime", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@siteId", SqlDbType.VarChar, 500);
                cmd.Parameters.Add("@siteName", SqlDbType.VarChar, 500);
                var dal = new THRDAL();
                foreach (var item in rsp.data.pageData)
                {
                    cmd.Parameters["@actionTime"].Value = item.actionTime;
                    cmd.Parameters["@attendanceType"].Value = item.attendanceType;
                    cmd.Parameters["@bySimilarity"].Value = item.bySimilarity;
                    cmd.Parameters["@cardNo"].Value = item.cardNo;
                    cmd.Parameters["@deptName"].Value = item.deptName;
                    cmd.Parameters["@orgName"].Value = item.orgName;
                    cmd.Parameters["@personCode"].Value = item.personCode;
                    cmd.Parameters["@personId"].Value = item.personId;
                    cmd.Parameters["@personName"].Value = item.personName;
                    cmd.Parameters["@reportTime"].Value = item.reportTime;
                    cmd.Parameters["@siteId"].Value = item.siteId;
                    cmd.Parameters["@siteName"].Value = item.siteName;
                    dal.ExecuteNonQuery(cmd);
                    // A failed insert is logged with its action time and card number, and the loop
                    // moves on to the remaining records.
                    if (dal.LastException != null)
                    {
                        WriteLog("Exec " + okSP + " " + item.actionTime + "," + item.cardNo + "出错：" + dal.LastException.Message);
                    }
                }
                // This stops once the current page reaches totalPage; with totalPage 3 the pages
                // run 1, 2, 3 and stop at 3, and a result of 0 pages stops after page 1.
                if (rsp.data.totalPage <= pageNum)
                {
                    WriteLog(string.Format("页数已全部取到totalPage:{0},pageNum:{1}", rsp.data.totalPage,pageNum));
                    var sp = ServiceParas.Get();
                    // The new start is midnight of the current day, not the request time, so the
                    // next run asks again for records from earlier today. It is written both to
                    // the object from ServiceParas.Get and to the '默认' row of ServiceParas.
                    sp.ICCMenJinBeginTime = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
                    
                    THRCommand cmd1 = new THRCommand("Update ServiceParas Set ICCMenJinBeginTime=@ICCMenJinBeginTime Where ParaName='默认'");
                    cmd1.Parameters.Add("@ICCMenJinBeginTime", SqlDbType.VarChar, 500).Value = sp.ICCMenJinBeginTime;
                    dal.ExecuteNonQuery(cmd1);
                    if (dal.LastException != null)
                    {
                        WriteLog("Update ServiceParas出错："+dal.LastException.Message);
                    }
                   return;
                }
                else
                {
                    // req.pageNum and the pageNum argument both move up by one, so the body sent
                    // and the end check stay on the same page.
                    req.pageNum++;
                    DoSendCardData(req, url, "CCIMenJin_Card_OK", pageNum + 1, token);
                }
            }

        }


        private static string Esc(object value)
        {
            // JsonConvert.ToString returns a quoted, escaped JSON string, and the Substring
            // removes the outer quotes; a"b becomes a\"b. Null and DBNull become an empty string.
            var s = JsonConvert.ToString(Convert.ToString(value));
            return s.Substring(1, s.Length - 2);
        }

        /// <summary>
        /// Every log line from this class goes under the ICC门禁 category.
        /// </summary>
        private static void WriteLog(string strLog)
        {
            HrLogClass.WriteLog(strLog, "ICC门禁");
        }
    }



    /// <summary>
    /// Body of the attendance page request, serialised by Newtonsoft with the property names
    /// unchanged.
    /// </summary>
    public class CardReq
    {
        /// <summary>
        /// 第几页
        /// </summary>
        public int pageNum { get; set; }
        /// <summary>
        /// 默认20
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 考勤时间开始,如2022-09-01 00:00:00
        /// </summary>
        public string actionTimeAfter { get; set; }
        /// <summary>
        /// 考勤时间结束
        /// </summary>
        public string actionTimeBefore { get; set; }
    }
    /// <summary>
    /// Attendance page response; code "0" marks success, and data carries the page counts and the
    /// records.
    /// </summary>
    public class CardRsp
    {
        public bool success { get; set; }
        public string code { get; set; }
        public string errMsg { get; set; }
        public CardRspData data { get; set; }
    }
    public class CardRspData
    {
        public int currentPage { get; set; }
        public int pageSize { get; set; }
        public int totalPage { get; set; }
        public int totalRows { get; set; }
        public List<CardRspPageData> pageData { get; set; }

    }
    public class CardRspPageData
    {
        public string actionTime { get; set; }
        public string attendanceType { get; set; }
        public string bySimilarity { get; set; }
        public string cardNo { get; set; }
        public string deptName { get; set; }
        public string orgName { get; set; }
        public string personCode { get; set; }
        public string personId { get; set; }
        public string personName { get; set; }
        public string reportTime { get; set; }
        public int siteId { get; set; }
        public string siteName { get; set; }
    }


    /// <summary>
    /// Switches for the steps in SendData; the freeze step has no switch here.
    /// </summary>
    public class ICCMenJinOpt
    {
        public bool SyncOrgAdd { get; set; }
        public bool SyncOrgEdit { get; set; }
        public bool SyncOrgDelete { get; set; }
        public bool SyncEmpAdd { get; set; }
        public bool SyncEmpEdit { get; set; }
        public bool SyncEmpDelete { get; set; }
        public bool SyncEmpGroupEdit { get; set; }
        public bool GetCardData { get; set; }
    }
}
