/*
 * Holds an HTTP status code and body text together as one response.
 */
using System.Net;

namespace TelleLia.Pub
{
    public class ResponseResult
    {
        public HttpStatusCode Status { get; set; }
        public string Body { get; set; }
    }
}
