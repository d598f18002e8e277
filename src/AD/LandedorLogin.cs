/*
 * Checks an account name and password against a remote identity service over HTTP, using a URL,
 * app user and app key read from a database row when the object is constructed. QueryUser builds a
 * JSON body and hands it to restPost, which signs the request and returns the raw response text.
 * The request is signed twice: a SHA-256 hex of app user, random code, timestamp and braced key,
 * and an MD5 hex of body plus key. Only a resultCode of "1601" counts as success, and any
 * exception also yields false.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Security.Cryptography;
using System.Data;
using MyHRDAL;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TelleLia.AD
{
    public class LandedorLogin
    {
        private string _idmUrl;
        private string _appUser;
        private string _appKey;

        public LandedorLogin()
        {
            // Loads the settings during construction, so a failing query or an empty result throws
            // from the constructor.
            GetIdmParas();
        }

        public bool QueryUser(string AdAccount, string Password)
        {
            try
            {
                // JsonConvert.ToString quotes and escapes each value, so quotes or backslashes in
                // the account or password keep the JSON valid.
                string strBody = "{" + "\"username\":" + JsonConvert.ToString(AdAccount) +
                    ",\"password\":" + JsonConvert.ToString(Password) + "}";
                string resulStr = this.restPost(_idmUrl, strBody);

                JObject jsonResult = (JObject)JsonConvert.DeserializeObject(resulStr);
                // A response without resultCode makes GetValue return null, and the ToString call
                // then throws; the catch turns that into false.
                if (jsonResult.GetValue("resultCode").ToString().Equals("1601")) //1601 成功
                    return true;
                else return false;
            }
            catch
            {
                // Network errors, non-OK status and unparsable or empty responses all end here, so
                // they look the same as a wrong password.
                return false;
            }
        }
        private string restPost(string uri, string body)
        {
            string reStr = string.Empty;

            // Fourteen digits of local time followed by a literal Z.
            string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss") + "Z";

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(new Uri(uri));
            req.Headers.Add("appuser", _appUser);
            string randomcode = GetRandomString(10);
            req.Headers.Add("randomcode", randomcode);
            req.Headers.Add("timestamp", timestamp);
            // The server must rebuild this same concatenation, key in braces, to match the
            // encodekey hash.
            string encodekeyStr = _appUser + randomcode + timestamp + "{" + _appKey + "}";

            string encodekey = SHA256EncryptString(encodekeyStr);
            req.Headers.Add("encodekey", encodekey);
            // The signature covers the exact body text, so the body must not change after this
            // point.
            string signStr = body + "&" + _appKey;

            string sign = Md5Encode(signStr);
            req.Headers.Add("sign", sign);
            req.Headers.Add("appinfo", _appUser);

            req.Method = "POST";
            req.ContentType = "application/json";
            // StreamWriter writes UTF-8 without a byte order mark by default, so this byte count
            // matches what is sent.
            req.ContentLength = Encoding.UTF8.GetByteCount(body);
            using (StreamWriter sw = new StreamWriter(req.GetRequestStream()))
            {
                sw.Write(body);
            }
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                if (resp.StatusCode != HttpStatusCode.OK)
                    throw new Exception(String.Format("Failed : HTTP error code : {0}",
                        resp.StatusCode));
                using (Stream stream = resp.GetResponseStream())
                {
                    // A null stream leaves the result empty, which QueryUser then treats as a
                    // failure.
                    if (stream != null)
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            reStr = sr.ReadToEnd();
                        }
                }
            }

            return reStr;
        }
        public static string GetRandomString(int length)
        {
            string seed = "abcdefghigklmnopqrstuvwxyzABCDEFGHIGKLMNOPQRSTUVWXYZ1234567890";
            var sb = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                // Returns 0 to 61, which covers every index of the 62-character seed.
                int number = RandomNumberGenerator.GetInt32(62);
                sb.Append(seed.ToCharArray()[number]);
            }
            return sb.ToString();
        }

        /// <summary>  
        /// SHA256函数  
        /// </summary>  
        /// <param name="data">原始字符串</param>  
        /// <returns>SHA256结果</returns>  
        private static string SHA256EncryptString(string data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            byte[] hash = SHA256.Create().ComputeHash(bytes);

            // Two lowercase hex digits per byte, giving 64 characters.
            return string.Join("", hash.Select(x => x.ToString("x2")));
        }

        public static string Md5Encode(string str)
        {
            byte[] bytes = Encoding.Default.GetBytes(str);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] bytes1 = md5.ComputeHash(bytes);

            // Gives 32 lowercase hex characters.
            return string.Join("", bytes1.Select(x => x.ToString("x2")));
        }

        private void GetIdmParas()
        {
            THRDAL hrdal = new THRDAL();
            string selSql = "SELECT IP ,UserID ,PassW FROM MIVIVAN_IFParas WHERE ParaName='IDMAUTH'";
            // Only the first row is used.
            DataTable dt = hrdal.ExecuteWithQuery(selSql).Tables[0];
            _idmUrl = dt.Rows[0]["IP"].ToString();
            _appUser = dt.Rows[0]["UserID"].ToString();
            _appKey = dt.Rows[0]["PassW"].ToString();
            hrdal.Close();
        }
    }
}
