// Stand-in for the BuYu CV-parsing service that TelleLia.Resume.BuYuResumeAnaly posts to. It parses
// nothing: it checks the account sent, then answers in the BuYuResumeResult shape built from what was sent. The
// file's "key=value" lines become the fields of data (digits as numbers), its text becomes original_text, an
// address the file names (chi_current_address=…, chi_expected_address=…, eng_…) becomes the one entry of its
// *_address_detail list, and every other list is empty.
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HrBLL.Tests.Services
{
    public class BuYuService : IntegrationHttpService
    {
        private static readonly string[] Lists = { "education_experience", "work_experience", "intern_experience", "project_experience", "training_experience" };
        private readonly string _user, _password;

        /// <summary>the file_name of the last parse asked for</summary>
        public string LastFileName { get; private set; }

        public BuYuService(string user, string password)
        {
            _user = user;
            _password = password;
        }

        protected override (int, string) Handle(HttpListenerRequest request, string body)
        {
            JObject req = JObject.Parse(body);
            LastFileName = (string)req["file_name"];
            if ((string)req["name"] != _user) return (200, "{\"error_code\":2}");
            if ((string)req["password"] != _password) return (200, "{\"error_code\":3}");
            string text = Encoding.UTF8.GetString(Convert.FromBase64String((string)req["file_content"]));
            JObject data = new JObject();
            foreach (Match m in Regex.Matches(text, @"^(\w+)=(.*?)\r?$", RegexOptions.Multiline))
            {
                string value = m.Groups[2].Value;
                data[m.Groups[1].Value] = Regex.IsMatch(value, "^[0-9]+$") ? (JToken)long.Parse(value) : value;
            }
            foreach (string list in Lists)
            {
                data[list + "_chi"] = new JArray();
                data[list + "_eng"] = new JArray();
            }
            foreach (string lang in new[] { "chi", "eng" })
            {
                foreach (string list in new[] { "skills", "current_address", "expected_address", "standard_job_industry", "standard_job_function" })
                {
                    JToken address = list.EndsWith("_address") ? data[lang + "_" + list] : null;
                    data[lang + "_" + list + "_detail"] = address == null ? new JArray() : new JArray(new JObject { ["address"] = address });
                }
            }
            return (200, new JObject { ["error_code"] = 1, ["original_text"] = text, ["data"] = data }.ToString(Formatting.None));
        }
    }
}
