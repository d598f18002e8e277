// Stand-in for the IDM log-in service that TelleLia.AD.LandedorLogin.QueryUser posts to. It checks the signed
// headers the way the code makes them (encodekey = SHA-256 hex of appuser + randomcode + timestamp + "{key}",
// sign = MD5 hex of body + "&" + key) and answers resultCode 1601 for a user and password it holds, 1602 otherwise.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace HrBLL.Tests.Services
{
    public class IdmService : IntegrationHttpService
    {
        private readonly string _appUser;
        private readonly string _appKey;
        private readonly Dictionary<string, string> _users;

        public IdmService(string appUser, string appKey, Dictionary<string, string> users)
        {
            _appUser = appUser;
            _appKey = appKey;
            _users = users;
        }

        private static string Hex(byte[] hash) { return string.Concat(hash.Select(b => b.ToString("x2"))); }

        protected override (int, string) Handle(HttpListenerRequest request, string body)
        {
            string encodekey = Hex(SHA256.HashData(Encoding.UTF8.GetBytes(request.Headers["appuser"] + request.Headers["randomcode"] + request.Headers["timestamp"] + "{" + _appKey + "}")));
            string sign = Hex(MD5.HashData(Encoding.UTF8.GetBytes(body + "&" + _appKey)));
            if (request.HttpMethod != "POST" || request.Headers["appuser"] != _appUser || request.Headers["appinfo"] != _appUser
                || request.Headers["encodekey"] != encodekey || request.Headers["sign"] != sign)
            {
                return (401, "{\"resultCode\":\"1603\",\"resultMsg\":\"bad signature\"}");
            }
            JObject login = JObject.Parse(body);
            bool ok = _users.TryGetValue((string)login["username"] ?? "", out string password) && password == (string)login["password"];
            return (200, ok ? "{\"resultCode\":\"1601\"}" : "{\"resultCode\":\"1602\"}");
        }
    }
}
