// Stand-in for a web server holding attachment files (the Url1 links that TelleLia.Emp.EmpDoc downloads, job E16):
// every GET answers 200 with the same text body. Test code only.
using System.Net;

namespace HrBLL.Tests.Services
{
    public class FileService : IntegrationHttpService
    {
        private readonly string _content;

        public FileService(string content)
        {
            _content = content;
        }

        protected override (int Status, string Json) Handle(HttpListenerRequest request, string body)
        {
            return (200, _content);
        }
    }
}
