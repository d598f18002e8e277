// Stand-in for the door-access platform that TelleLia.ThirdPart.ICCMenJin talks to. It hands out an RSA
// public key, issues a token when the user name, the password (encrypted with that key), client id and secret are
// right, and then wants "bearer <token>" on every other call: the swipe-record pages are served from the records it
// holds (pageNum/pageSize as sent); department and person calls are recorded and answered with a new id.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HrBLL.Tests.Services
{
    public class DoorAccessService : IntegrationHttpService
    {
        private readonly RSA _rsa = RSA.Create(2048);
        private readonly string _user, _password, _clientId, _clientSecret;
        private readonly List<JObject> _records;
        private int _nextId = 100;

        public string Token { get; } = Guid.NewGuid().ToString("N");
        public int TokensIssued { get; private set; }
        /// <summary>the pageNum of each swipe-record page asked for</summary>
        public List<int> PagesAsked { get; } = new List<int>();
        /// <summary>"METHOD path body" of each department or person call</summary>
        public List<string> Calls { get; } = new List<string>();

        public DoorAccessService(string user, string password, string clientId, string clientSecret, int swipeRecords)
        {
            _user = user;
            _password = password;
            _clientId = clientId;
            _clientSecret = clientSecret;
            _records = Enumerable.Range(1, swipeRecords).Select(i => new JObject
            {
                ["actionTime"] = "2026-12-01 08:" + (i % 60).ToString("00") + ":00", ["attendanceType"] = "1", ["bySimilarity"] = "0",
                ["cardNo"] = "C" + i, ["deptName"] = "Dept", ["orgName"] = "Org", ["personCode"] = "P" + i, ["personId"] = i.ToString(),
                ["personName"] = "Person " + i, ["reportTime"] = "2026-12-01 08:00:01", ["siteId"] = 1, ["siteName"] = "Gate"
            }).ToList();
        }

        protected override (int, string) Handle(HttpListenerRequest request, string body)
        {
            string path = request.Url.AbsolutePath;
            if (path == "/evo-apigw/evo-oauth/1.0.0/oauth/public-key")
            {
                return (200, "{\"code\":\"0\",\"data\":{\"publicKey\":\"" + Convert.ToBase64String(_rsa.ExportSubjectPublicKeyInfo()) + "\"}}");
            }
            if (path == "/evo-apigw/evo-oauth/1.0.0/oauth/extend/token")
            {
                JObject req = JObject.Parse(body);
                string password;
                try { password = Encoding.UTF8.GetString(_rsa.Decrypt(Convert.FromBase64String((string)req["password"]), RSAEncryptionPadding.Pkcs1)); }
                catch (Exception) { password = null; }
                bool ok = (string)req["grant_type"] == "password" && (string)req["username"] == _user && password == _password
                    && (string)req["client_id"] == _clientId && (string)req["client_secret"] == _clientSecret;
                if (ok) TokensIssued++;
                return ok ? (200, "{\"code\":\"0\",\"data\":{\"access_token\":\"" + Token + "\"}}") : (200, "{\"code\":\"1001\",\"errMsg\":\"login failed\"}");
            }
            if (!string.Equals(request.Headers["Authorization"], "bearer " + Token, StringComparison.OrdinalIgnoreCase))
            {
                return (401, "{\"code\":\"401\",\"success\":false,\"errMsg\":\"token\"}");
            }
            if (path == "/evo-apigw/evo-attendance/1.0.0/attendance/record/page")
            {
                JObject req = JObject.Parse(body);
                int pageNum = (int)req["pageNum"], pageSize = (int)req["pageSize"];
                lock (PagesAsked) PagesAsked.Add(pageNum);
                JObject data = new JObject
                {
                    ["currentPage"] = pageNum, ["pageSize"] = pageSize, ["totalRows"] = _records.Count,
                    ["totalPage"] = (_records.Count + pageSize - 1) / pageSize,
                    ["pageData"] = new JArray(_records.Skip((pageNum - 1) * pageSize).Take(pageSize))
                };
                return (200, new JObject { ["success"] = true, ["code"] = "0", ["data"] = data }.ToString(Formatting.None));
            }
            lock (Calls) Calls.Add(request.HttpMethod + " " + path + " " + body);
            return (200, "{\"success\":true,\"code\":\"0\",\"data\":{\"id\":" + _nextId++ + "}}");
        }
    }
}
