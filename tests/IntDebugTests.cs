using System;
using Xunit;
using Xunit.Abstractions;
namespace HrBLL.Tests
{
    public class IntDebugTests
    {
        private readonly ITestOutputHelper _out;
        public IntDebugTests(ITestOutputHelper o) { _out = o; TestDb.Create(); }
        [Fact]
        public void Ldaps()
        {
            TestDb.Exec("insert into WebLastUpdateLog(ADName,UpdateTime,ADPath,Username,Password) values ('AD','1999-01-01','LDAPS://127.0.0.1/DC=example,DC=test','cn=svc,dc=example,dc=test','svc-pass')");
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 636); l.Start();
            var acc = l.AcceptTcpClientAsync();
            var t0 = DateTime.Now;
            var task = System.Threading.Tasks.Task.Run(() => ADHelper.ADHelper.Login2("127.0.0.1", "zhangsan", "right-pass"));
            _out.WriteLine("done=" + task.Wait(8000) + " accepted=" + acc.Wait(100) + " " + (DateTime.Now - t0));
            l.Stop();
        }
    }
}
