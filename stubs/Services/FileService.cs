// Stand-in for a web server holding attachment files (the Url1 links that TelleLia.Emp.EmpDoc downloads):
// it serves the one file it holds at its path, and answers 404 for any other path. Test code only.
using System.Net;

namespace HrBLL.Tests.Services
{
    public class FileService : IntegrationHttpService
    {
        private readonly string _path;
        private readonly string _content;

        public FileService(string path, string content)
        {
            _path = path;
            _content = content;
        }

        protected override (int Status, string Json) Handle(HttpListenerRequest request, string body)
        {
            return request.Url.AbsolutePath == _path ? (200, _content) : (404, "");
        }
    }
}
