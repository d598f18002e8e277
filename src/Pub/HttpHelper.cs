/*
 * Sends HTTP requests and hands back the reply body. HttpGet uses HttpWebRequest and puts the
 * token into the Authorization header as given. HttpBytes and Http share one HttpClient flow: a
 * Bearer token, the caller's headers, Accept-Charset defaulting to utf-8, dispatch by verb,
 * blocking on each task, and gunzipping by hand when both sides name gzip. HttpBytes returns raw
 * bytes, and Http returns text and can blank replies that report "success":false. Failures in
 * those two are either rethrown, unwrapped to the inner exception when there is one, or swallowed
 * into an empty result.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace TelleLia.Pub
{
    public class HttpHelper
    {
        /// <summary>
        /// Returns null when requireHttp200 is set and the status is a non-200 success such as 204,
        /// or when there is no response stream. Error statuses make GetResponse throw WebException,
        /// and nothing here catches it.
        /// </summary>
        public static string HttpGet(string url, bool requireHttp200, string token)
        {
            string result = null;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Add("Authorization", token);
            }
            request.Accept = "*/*";
            request.KeepAlive = true;
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 5.0; Windows NT; DigExt)";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ProtocolVersion = new Version(1, 0);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                if (!requireHttp200 || response.StatusCode == HttpStatusCode.OK)
                {
                    using (Stream resStream = response.GetResponseStream())
                    {
                        if (resStream != null)
                        {
                            // With no encoding given, StreamReader decodes as UTF-8 unless a byte
                            // order mark says otherwise, whatever charset the reply declares.
                            using (StreamReader sr = new StreamReader(resStream))
                            {
                                result = sr.ReadToEnd();
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the body bytes whatever the status code is, gunzipped under the rule below.
        /// Returns an empty array when an exception is swallowed because throwError is false.
        /// </summary>
        public static byte[] HttpBytes(string method, string url, string data, bool requireHttp200, string token, bool throwError, string mediaType = "application/json", Dictionary<string, string> headers = null)
        {
            // This is outside the try, so a null data throws ArgumentNullException even when
            // throwError is false. The content is built for GET too, but GET never sends it.
            StringContent requestContent = new StringContent(data, Encoding.UTF8, mediaType);
            try
            {
                // By default the client disposes this handler along with itself when the using
                // block ends.
                HttpClientHandler handler = new HttpClientHandler();
                using (HttpClient client = new HttpClient(handler))
                {
                    if (!string.IsNullOrEmpty(token))
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    }
                    if (headers != null)
                    {
                        foreach (var item in headers)
                        {
                            client.DefaultRequestHeaders.TryAddWithoutValidation(item.Key, item.Value);
                        }
                    }
                    // The caller's headers are added first, so an Accept-Charset they pass wins
                    // and utf-8 is only a fallback.
                    if (!client.DefaultRequestHeaders.Contains("Accept-Charset"))
                    {
                        client.DefaultRequestHeaders.TryAddWithoutValidation("Accept-Charset", "utf-8");
                    }
                    Task<HttpResponseMessage> task = null;
                    // The verb is matched case-insensitively, so "delete" selects DELETE. DELETE
                    // goes through SendAsync with an HttpRequestMessage so that a request body can
                    // still be attached.
                    switch (method.ToUpper())
                    {
                        case "POST":
                            task = client.PostAsync(url, requestContent);
                            break;
                        case "PUT":
                            task = client.PutAsync(url, requestContent);
                            break;
                        case "DELETE":
                            HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Delete, url);
                            requestMessage.Content = requestContent;
                            task = client.SendAsync(requestMessage);
                            break;
                        case "GET":
                            task = client.GetAsync(url);
                            break;
                    }
                    // Decompression is decided by both the request and the reply. It happens only
                    // when the caller put gzip into Accept-Encoding through headers and the reply's
                    // Content-Encoding names gzip. The handler's automatic decompression stays off,
                    // so the body arrives compressed. A body that is not gzip makes GZipStream
                    // throw InvalidDataException.
                    if (client.DefaultRequestHeaders.AcceptEncoding.ToString().Contains("gzip") && task.Result.Content.Headers.ContentEncoding.Contains("gzip"))
                    {
                        // Wait blocks the calling thread until the whole compressed body is in
                        // memory.
                        var resultTask = task.Result.Content.ReadAsByteArrayAsync();
                        resultTask.Wait();
                        var buffers = resultTask.Result;
                        using (MemoryStream stream = new MemoryStream())
                        {
                            using (MemoryStream compressStream = new MemoryStream(buffers))
                            {
                                using (GZipStream zipStream = new GZipStream(compressStream, CompressionMode.Decompress))
                                {
                                    byte[] bytes = new byte[1024];
                                    int count = 0;
                                    // Copies the decompressed data 1024 bytes at a time until Read
                                    // returns 0 at the end of the gzip stream.
                                    while ((count = zipStream.Read(bytes, 0, bytes.Length)) > 0)
                                    {
                                        stream.Write(bytes, 0, count);
                                    }
                                    // Returning inside the using blocks still disposes all three
                                    // streams.
                                    return stream.ToArray();
                                }
                            }
                        }
                    }
                    else
                    {
                        // The body is passed through untouched, so it stays compressed if the
                        // server compressed it but the caller did not ask for gzip in
                        // Accept-Encoding.
                        var resultTask = task.Result.Content.ReadAsByteArrayAsync();
                        resultTask.Wait();
                        return resultTask.Result;
                    }
                }
            }
            catch (Exception ex)
            {
                if (throwError)
                {
                    // Blocking on Task.Result wraps failures in AggregateException. Unwrapping it
                    // one level rethrows the real cause, for example an HttpRequestException for
                    // an unreachable host.
                    throw ex.InnerException == null ? ex : ex.InnerException;
                }
            }
            // Reached only when an exception was caught and throwError is false.
            return new byte[0];
        }

        /// <summary>
        /// Same request flow as HttpBytes, but returns text. Here requireHttp200 does not look at
        /// the status code. Instead it blanks any body that carries the exact text "success":false.
        /// </summary>
        public static string Http(string method, string url, string data, bool requireHttp200, string token, bool throwError, string mediaType = "application/json", Dictionary<string, string> headers = null)
        {
            string result = string.Empty;
            StringContent requestContent = new StringContent(data, Encoding.UTF8, mediaType);
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                using (HttpClient client = new HttpClient(handler))
                {
                    if (!string.IsNullOrEmpty(token))
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                    }
                    if (headers != null)
                    {
                        foreach (var item in headers)
                        {
                            client.DefaultRequestHeaders.TryAddWithoutValidation(item.Key, item.Value);
                        }
                    }
                    if (!client.DefaultRequestHeaders.Contains("Accept-Charset"))
                    {
                        client.DefaultRequestHeaders.TryAddWithoutValidation("Accept-Charset", "utf-8");
                    }
                    Task<HttpResponseMessage> task = null;
                    switch (method.ToUpper())
                    {
                        case "POST":
                            task = client.PostAsync(url, requestContent);
                            break;
                        case "PUT":
                            task = client.PutAsync(url, requestContent);
                            break;
                        case "DELETE":
                            HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Delete, url);
                            requestMessage.Content = requestContent;
                            task = client.SendAsync(requestMessage);
                            break;
                        case "GET":
                            task = client.GetAsync(url);
                            break;
                    }
                    // Uses the same gzip rule as HttpBytes.
                    if (client.DefaultRequestHeaders.AcceptEncoding.ToString().Contains("gzip") && task.Result.Content.Headers.ContentEncoding.Contains("gzip"))
                    {
                        var resultTask = task.Result.Content.ReadAsByteArrayAsync();
                        resultTask.Wait();
                        var buffers = resultTask.Result;
                        using (MemoryStream stream = new MemoryStream())
                        {
                            using (MemoryStream compressStream = new MemoryStream(buffers))
                            {
                                using (GZipStream zipStream = new GZipStream(compressStream, CompressionMode.Decompress))
                                {
                                    byte[] bytes = new byte[1024];
                                    int count = 0;
                                    while ((count = zipStream.Read(bytes, 0, bytes.Length)) > 0)
                                    {
                                        stream.Write(bytes, 0, count);
                                    }
                                    // Decompressed bytes are decoded as UTF-8 whatever charset the
                                    // reply names.
                                    result = Encoding.UTF8.GetString(stream.ToArray());
                                }
                            }
                        }
                    }
                    else
                    {
                        // ReadAsStringAsync takes the charset from the reply's Content-Type
                        // header.
                        var resultTask = task.Result.Content.ReadAsStringAsync();
                        resultTask.Wait();
                        result = resultTask.Result;
                    }
                    // This is a plain substring test. {"success":false,"msg":"x"} returns "", but
                    // "success": false with a space does not match and is returned whole.
                    if (requireHttp200 && result.Contains("\"success\":false"))
                    {
                        return string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                if (throwError)
                {
                    // Unwraps AggregateException the same way as HttpBytes.
                    throw ex.InnerException == null ? ex : ex.InnerException;
                }
            }
            // string.Empty when an exception was swallowed, otherwise the decoded body.
            return result;
        }

        /// <summary>
        /// Posts text fields and byte-array files as multipart/form-data and returns the reply text
        /// whatever the status is. Nothing is caught, and failures from Result arrive wrapped in
        /// AggregateException.
        /// </summary>
        public static string PostMultipartFormData(string url, Dictionary<string, string> headers, NameValueCollection nameValueCollection, Dictionary<string, byte[]> fileCollection)
        {
            HttpClientHandler handler = new HttpClientHandler();
            using (HttpClient client = new HttpClient(handler))
            {
                foreach (var item in headers)
                {
                    // Add validates header names and values and throws on invalid ones, unlike the
                    // TryAddWithoutValidation used in Http.
                    client.DefaultRequestHeaders.Add(item.Key, item.Value);
                }
                using (MultipartFormDataContent formDataContent = new MultipartFormDataContent())
                {
                    foreach (string key in nameValueCollection.AllKeys)
                    {
                        // For a key added twice the indexer joins the values with commas, so
                        // Add("a","1") and Add("a","2") send "1,2". A key whose value is null
                        // makes GetBytes throw.
                        ByteArrayContent content = new ByteArrayContent(Encoding.UTF8.GetBytes(nameValueCollection[key]));
                        content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = key };
                        formDataContent.Add(content);
                    }
                    foreach (string key in fileCollection.Keys)
                    {
                        ByteArrayContent content = new ByteArrayContent(fileCollection[key]);
                        // The dictionary key serves as both the part name and the file name, and
                        // no per-part Content-Type is set.
                        content.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = key, FileName = key };
                        formDataContent.Add(content);
                    }
                    var task = client.PostAsync(url, formDataContent);
                    var resultTask = task.Result.Content.ReadAsStringAsync();
                    return resultTask.Result;
                }
            }
        }
    }
}
