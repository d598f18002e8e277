/*
 * JSON response shapes made of code, message and data; ESignRspData takes data as string pairs,
 * while ESignRspFile takes each data key as a JSON array.
 */
using MyHRDAL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace TelleLia.ThirdPart
{
    public class ESignRspData
    {

        public string code { get; set; }

        public string message { get; set; }

        public Dictionary<string, string> data { get; set; }

    }

    public class ESignRspFile
    {

        public string code { get; set; }

        public string message { get; set; }

        public Dictionary<string, JArray> data { get; set; }

    }
}
