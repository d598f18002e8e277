/*
 * Signs and sends HTTP requests for an electronic-signature service, and downloads files over
 * HTTP. A caller hashes the JSON body with GetBodyContentMD5 and signs method, accept, digest,
 * content type and URL with GetSignature. It then builds the header set with GetHeaders from that
 * signature and digest, and passes body and headers to HttpPost or HttpGet. The signed accept
 * value and content type must equal the Accept and Content-Type headers; this holds when both
 * sides keep their defaults. Both request methods overwrite process-wide ServicePointManager
 * settings on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace TelleLia.ThirdPart
{
    /// <summary>
    /// 电子签章Http请求帮助类
    /// </summary>
    public class ESignHelper
    {
        /// <summary>
        /// HTTP POST方式请求数据
        /// </summary>
        /// <param name="url">URL.</param>
        /// <param name="data">POST的数据</param>
        /// <param name="requireHttp200">true：HttpCode必须等于200才返回Body</param>
        public static string HttpPost(string url, string data, bool requireHttp200, Dictionary<string, string> headers)
        {
            string result = null;

            // These are static, process-wide settings, so each call also changes TLS and
            // certificate handling for every other request in the application.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            var bytes = Encoding.UTF8.GetBytes(data);

            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.KeepAlive = true;
            req.ProtocolVersion = new Version(1, 0);
            req.ContentLength = bytes.Length;

            // headers must not be null, since it is enumerated without a check; every entry is
            // copied as given, so the signature headers from GetHeaders reach the request
            // unchanged.
            foreach (var header in headers)
            {
                req.Headers.Add(header.Key, header.Value);
            }

            // The body must be written before GetResponse, and the ContentLength set above must
            // equal the number of bytes written here.
            using (var reqStream = req.GetRequestStream())
            {
                reqStream.Write(bytes, 0, bytes.Length);
            }

            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                // GetResponse throws a WebException for 4xx and 5xx codes, so this check only
                // turns other non-200 answers, such as 201 or 204, into a null result.
                if (requireHttp200 && resp.StatusCode != HttpStatusCode.OK)
                {
                    return result;
                }

                using (var responseStream = resp.GetResponseStream())
                {
                    // When no response stream is available the method returns null, just as when
                    // the status check fails.
                    if (responseStream != null)
                    {
                        using (StreamReader sr = new StreamReader(responseStream))
                        {
                            result = sr.ReadToEnd();
                        }
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// HTTP GET方式请求数据
        /// </summary>
        /// <param name="url">URL.</param>
        /// <param name="requireHttp200">true：HttpCode必须等于200才返回Body</param>
        public static string HttpGet(string url, bool requireHttp200, Dictionary<string, string> headers)
        {
            string result = null;

            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.KeepAlive = true;
            req.ProtocolVersion = new Version(1, 0);

            foreach (var header in headers)
            {
                req.Headers.Add(header.Key, header.Value);
            }


            // No body is written for GET; the same status rule applies, so a null result means a
            // non-200 status under requireHttp200 or no response stream.
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                if (requireHttp200 && resp.StatusCode != HttpStatusCode.OK)
                {
                    return result;
                }

                using (var responseStream = resp.GetResponseStream())
                {
                    if (responseStream != null)
                    {
                        using (StreamReader sr = new StreamReader(responseStream))
                        {
                            result = sr.ReadToEnd();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Both request methods install this as the certificate callback. A server certificate is
        /// accepted only when SslPolicyErrors reports no error at all, so a name mismatch or a
        /// broken chain fails the request.
        /// </summary>
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// 形成body 的MD5摘要值
        /// </summary>
        /// <param name="bodyData">MD5摘要的内容</param>
        /// <returns></returns>
        public static string GetBodyContentMD5(string bodyData)
        {
            string result = null;
            try
            {
                // The digest is Base64 encoded, not hex: the 16-byte MD5 output always gives a
                // 24-character string ending in "==".
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] bodyData_byte = Encoding.UTF8.GetBytes(bodyData);
                result = Convert.ToBase64String(md5.ComputeHash(bodyData_byte));
                return result;
            }
            catch (Exception)
            {
                // Any failure, such as a null bodyData making GetBytes throw, yields null instead
                // of an exception.
                return result;
            }
        }

        public static string GetSignature(string apiUrl, string contentMD5, string method = "POST", string contentType = "application/json; charset=utf-8")
        {
            //请求方法为post时，固定填写 */*
            var accept = "*/*";
            //请求Headers中Date字段值（忽略时，请填写为空字符串）
            var date = "";

            // 注：Get请求若无参数，Url也不要带"?"。
            var url = apiUrl;

            //待签名的消息构造
            StringBuilder sb = new StringBuilder();
            // Byte 10 decodes to a line feed, so the message is six fields joined by five "\n"
            // characters: method, accept, contentMD5, contentType, the empty date and url. With
            // the empty date, the text has an empty line between content type and URL. Any
            // difference in these fields from the real request gives a different HMAC.
            sb.Append(method).Append(UnicodeEncoding.UTF8.GetString(new byte[] { 10 })).Append(accept).Append(UnicodeEncoding.UTF8.GetString(new byte[] { 10 })).Append(
                contentMD5).Append(UnicodeEncoding.UTF8.GetString(new byte[] { 10 })).Append(contentType).Append(UnicodeEncoding.UTF8.GetString(new byte[] { 10 })).
                    Append(date).Append(UnicodeEncoding.UTF8.GetString(new byte[] { 10 })).Append(url);
            var signStr = sb.ToString();

            //使用开发者密钥对待签名的消息签名并转换为Base64编码。
            string result = string.Empty;
            // The HMAC key is the UTF-8 bytes of the configured AppKey value; the 32-byte
            // HMAC-SHA256 result becomes a 44-character Base64 string.
            var appSecret = ESignParas.Get().AppKey;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(appSecret)))
            {
                result = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(signStr)));
            }
            return result;
        }
        /// <summary>
        /// 获取请求Headers
        /// </summary>
        /// <param name="signature">签名</param>
        /// <param name="contentMD5">body的摘要值</param>
        /// <param name="contentType">body的类型</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetHeaders(string signature, string contentMD5, string contentType = "application/json; charset=utf-8")
        {
            // Content-Type here must be the same string given to GetSignature, because it is part
            // of the signed message.
            var headers = new Dictionary<string, string>() { { "X-Tsign-Open-App-Id", ESignParas.Get().AppId }, { "Content-Type", contentType } };

            // Gives milliseconds since the Unix epoch in UTC. Subtracting the Unspecified-kind
            // epoch value ignores Kind, which is why the local clock is converted to UTC first.
            // One second after the epoch gives "1000". The timestamp is not part of the signed
            // text, because GetSignature signs an empty date.
            var ts_offset = (DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0));
            var ts = (long)ts_offset.TotalMilliseconds;
            headers.Add("X-Tsign-Open-Ca-Timestamp", ts.ToString());
            headers.Add("Accept", "*/*");

            //填入签名
            headers.Add("X-Tsign-Open-Ca-Signature", signature);
            headers.Add("Content-MD5", contentMD5);
            headers.Add("X-Tsign-Open-Auth-Mode", "Signature");
            return headers;
        }

        /// <summary>
        /// 收到文件流
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static byte[] HttpFile(string url)
        {
            HttpWebResponse response = (HttpWebRequest.Create(url) as HttpWebRequest).GetResponse() as HttpWebResponse;
            Stream stream = response.GetResponseStream();
            // ContentLength is -1 when the server sends no Content-Length header; the body is then
            // copied to a MemoryStream until the stream ends.
            if (response.ContentLength < 0)
            {
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    response.Close();
                    return ms.ToArray();
                }
            }
            // Otherwise the buffer is sized to the announced length; a length of 0 gives an empty
            // array.
            byte[] buffer = new byte[(long)response.ContentLength];
            int bytesRead = 0;
            int totalRead = 0;
            // Read may return fewer bytes than asked for, so the loop keeps reading at offset
            // totalRead. Once the buffer is full the requested count is 0, Read returns 0 and the
            // loop ends. If the stream ends early, the unfilled tail of the buffer stays zero.
            do
            {
                bytesRead = stream.Read(buffer, totalRead, buffer.Length - totalRead);
                totalRead += bytesRead;
            } while (bytesRead > 0);
            response.Close();
            return buffer;
        }
    }
}
