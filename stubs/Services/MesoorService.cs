// Stand-in for the Mesoor CV-parsing service that TelleLia.Resume.MesoorResumeAnaly posts the file to,
// cloud or local. It parses nothing: it answers in the MesoorResumeModel shape built from what was sent. The
// file's "key=value" lines become the fields of basic (birthday as {iso}); skill= and language= lines become one
// entry of skills and languages; a line named for a list or for expectation gives it as JSON; every other list
// is empty.
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HrBLL.Tests.Services
{
    public class MesoorService : IntegrationHttpService
    {
        /// <summary>the Authorization header of the last call, null when none was sent</summary>
        public string LastAuthorization { get; private set; }

        protected override (int, string) Handle(HttpListenerRequest request, string body)
        {
            LastAuthorization = request.Headers["Authorization"];
            JObject basic = new JObject { ["tags"] = new JArray() };
            JObject resume = new JObject { ["basic"] = basic };
            foreach (string list in new[] { "certificates", "educations", "projects", "interns", "works", "languages", "skills" })
            {
                resume[list] = new JArray();
            }
            resume["expectation"] = new JObject { ["industries"] = new JArray(), ["positions"] = new JArray(), ["locations"] = new JArray(), ["work_types"] = new JArray() };
            foreach (Match m in Regex.Matches(body, @"^(\w+)=(.*?)\r?$", RegexOptions.Multiline))
            {
                string key = m.Groups[1].Value, value = m.Groups[2].Value;
                if (key == "skill" || key == "language") ((JArray)resume[key + "s"]).Add(new JObject { ["name"] = value });
                else if (key == "birthday") basic[key] = new JObject { ["iso"] = value + "T00:00:00" };
                else if (resume[key] != null) resume[key] = JToken.Parse(value);
                else basic[key] = value;
            }
            return (200, resume.ToString(Formatting.None));
        }
    }
}
